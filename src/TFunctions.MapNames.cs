/*
 * Builds map titles and draws the notes block under a map, either on a screen canvas or into a DXF
 * drawing. GetMapsName picks a title pattern from the map type and the configured naming style.
 * DrawingMapNameAndNotes draws an optional outline, a scale or contour-interval line, and then the
 * time-range, extreme-value and speed lines for building IDs 11 to 19. For each ID it first calls
 * GetTheMaxedMap, which scans the maps linked after the given one through Next and leaves the
 * merged period in m_iTotalStartHDay, m_iTotalToDay and m_iTotalDays. Those fields are only valid
 * after that call, so the call must come before any date text that reads them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Settlement10x
{
    partial class TFunctions
    {
        /// <summary>
        /// Chooses the title layout first by iMapType and then by m_iMapNameType. Project and
        /// building names are byte buffers turned into text by FromBytesToString. Map types 1, 2
        /// and 3 read pMapOfB.pBuilding without a null check, so they need a building to be set.
        /// </summary>
        public string GetMapsName(TMapOfBuilding pMapOfB)
        {
            string Mesg;
            // A single space is returned for any combination no case handles, such as map type 0
            // with naming style 4, or any map type other than -1 to 5.
            Mesg = " ";
            TMapOfBuilding TheMap;
            switch (pMapOfB.iMapType)
            {
                case -1:
                    Mesg = FromBytesToString(pMapOfB.pProject.ThisPJ.ProjectName) + "-工程总平面图";
                    break;
                case 0:
                    // For map type 0, when there is no building the building part is dropped.
                    // Otherwise the GetABuildingIDName text is joined straight to the map name
                    // with no separator between them.
                    switch (pMapOfB.CurveMapCfg.ThisCfg.m_iMapNameType)
                    {
                        case 0://工程名－楼名－曲线图类型
                            if (pMapOfB.pBuilding == null)
                                Mesg = FromBytesToString(pMapOfB.pProject.ThisPJ.ProjectName) + "-" + FromBytesToString(pMapOfB.CurveMapCfg.ThisCfg.m_cMapName);
                            else
                                Mesg = FromBytesToString(pMapOfB.pProject.ThisPJ.ProjectName) + "-" + GetABuildingIDName(pMapOfB.pBuilding.ThisData.BuildingID)
                                    + FromBytesToString(pMapOfB.CurveMapCfg.ThisCfg.m_cMapName);
                            break;
                        case 1://[工程名]－[楼名]－曲线图类型
                            if (pMapOfB.pBuilding == null)
                                Mesg = "[" + FromBytesToString(pMapOfB.pProject.ThisPJ.ProjectName) + "]-" + FromBytesToString(pMapOfB.CurveMapCfg.ThisCfg.m_cMapName);
                            else
                                Mesg = "[" + FromBytesToString(pMapOfB.pProject.ThisPJ.ProjectName) + "]-" + GetABuildingIDName(pMapOfB.pBuilding.ThisData.BuildingID)
                                    + FromBytesToString(pMapOfB.CurveMapCfg.ThisCfg.m_cMapName);
                            break;
                        case 2://楼名－曲线图类型
                            if (pMapOfB.pBuilding == null)
                                Mesg = FromBytesToString(pMapOfB.CurveMapCfg.ThisCfg.m_cMapName);
                            else
                                Mesg = GetABuildingIDName(pMapOfB.pBuilding.ThisData.BuildingID) + FromBytesToString(pMapOfB.CurveMapCfg.ThisCfg.m_cMapName);
                            break;
                        case 3://[楼名] - 曲线图类型
                            if (pMapOfB.pBuilding == null)
                                Mesg = FromBytesToString(pMapOfB.CurveMapCfg.ThisCfg.m_cMapName);
                            else
                                Mesg = "[" + GetABuildingIDName(pMapOfB.pBuilding.ThisData.BuildingID) + "]" + FromBytesToString(pMapOfB.CurveMapCfg.ThisCfg.m_cMapName);
                            break;
                    }
                    break;
                case 4:
                case 5:
                    // Types 4 and 5 never use a building name. Only styles 0 to 3 are handled, so
                    // styles 4 and 5 keep the single-space result.
                    switch (pMapOfB.CurveMapCfg.ThisCfg.m_iMapNameType)
                    {
                        case 0://工程名－曲线图类型
                            Mesg = FromBytesToString(pMapOfB.pProject.ThisPJ.ProjectName) + "-" + FromBytesToString(pMapOfB.CurveMapCfg.ThisCfg.m_cMapName);
                            break;
                        case 1://[工程名]－曲线图类型
                            Mesg = "[" + FromBytesToString(pMapOfB.pProject.ThisPJ.ProjectName) + "]-" + FromBytesToString(pMapOfB.CurveMapCfg.ThisCfg.m_cMapName);
                            break;
                        case 2://曲线图类型
                            Mesg = FromBytesToString(pMapOfB.CurveMapCfg.ThisCfg.m_cMapName);
                            break;
                        case 3://[曲线图类型]
                            Mesg = "[" + FromBytesToString(pMapOfB.CurveMapCfg.ThisCfg.m_cMapName) + "]";
                            break;
                    }
                    break;
                case 1:
                    string sType;
                    // Walks to the last map in the Next chain. With a chain of one map, TheMap
                    // stays pMapOfB, the buildings match and the fixed label is used.
                    TheMap = pMapOfB;
                    while (TheMap.Next != null) TheMap = TheMap.Next;
                    if (pMapOfB.pBuilding == TheMap.pBuilding)
                    {
                        sType = "沉降";
                    }
                    else
                    {
                        // When the last map belongs to another building, its building name becomes
                        // the type label. For ID 11 it also gets a point-type suffix from the
                        // map's point type and that building's point types.
                        sType = FromBytesToString(TheMap.pBuilding.ThisData.BuildingName);
                        if (TheMap.pBuilding.ThisData.BuildingID == 11)//测斜管
                            sType += "(" + GetWYType(pMapOfB.CurveMapCfg.ThisCfg.m_cPointType, GetBuildingsPointType(TheMap.pBuilding)) + ")";
                    }
                    // Here styles 4 and 5 leave out both the project and the building and keep
                    // only the type label and the map name.
                    switch (pMapOfB.CurveMapCfg.ThisCfg.m_iMapNameType)
                    {
                        case 0://工程名－楼名－曲线图类型
                            Mesg = FromBytesToString(pMapOfB.pProject.ThisPJ.ProjectName) + "-" + FromBytesToString(pMapOfB.pBuilding.ThisData.BuildingName)
                                + "-" + sType + "-" + FromBytesToString(pMapOfB.CurveMapCfg.ThisCfg.m_cMapName);
                            break;
                        case 1://[工程名]－[楼名]－曲线图类型
                            Mesg = "[" + FromBytesToString(pMapOfB.pProject.ThisPJ.ProjectName) + "]-[" + FromBytesToString(pMapOfB.pBuilding.ThisData.BuildingName)
                                + "]-[" + sType + "]-" + FromBytesToString(pMapOfB.CurveMapCfg.ThisCfg.m_cMapName);
                            break;
                        case 2://楼名－曲线图类型
                            Mesg = FromBytesToString(pMapOfB.pBuilding.ThisData.BuildingName)
                                + "-" + sType + "-" + FromBytesToString(pMapOfB.CurveMapCfg.ThisCfg.m_cMapName);
                            break;
                        case 3://[楼名] - 曲线图类型
                            Mesg = "[" + FromBytesToString(pMapOfB.pBuilding.ThisData.BuildingName) + "]-[" + sType + "]-"
                                + FromBytesToString(pMapOfB.CurveMapCfg.ThisCfg.m_cMapName);
                            break;
                        case 4://类型 - 曲线图类型
                            Mesg = sType + "-" + FromBytesToString(pMapOfB.CurveMapCfg.ThisCfg.m_cMapName);
                            break;
                        case 5://[类型] - 曲线图类型
                            Mesg = "[" + sType + "]-" + FromBytesToString(pMapOfB.CurveMapCfg.ThisCfg.m_cMapName);
                            break;
                    }
                    break;
                case 2:
                case 3:
                    // Types 2 and 3 follow the same pattern as type 1 but have no type label.
                    // Styles 4 and 5 give the bare map name, or the bare map name in brackets.
                    switch (pMapOfB.CurveMapCfg.ThisCfg.m_iMapNameType)
                    {
                        case 0://工程名－楼名－曲线图类型
                            Mesg = FromBytesToString(pMapOfB.pProject.ThisPJ.ProjectName) + "-" + FromBytesToString(pMapOfB.pBuilding.ThisData.BuildingName)
                                + "-" + FromBytesToString(pMapOfB.CurveMapCfg.ThisCfg.m_cMapName);
                            break;
                        case 1://[工程名]－[楼名]－曲线图类型
                            Mesg = "[" + FromBytesToString(pMapOfB.pProject.ThisPJ.ProjectName) + "]-[" + FromBytesToString(pMapOfB.pBuilding.ThisData.BuildingName)
                                + "]-" + FromBytesToString(pMapOfB.CurveMapCfg.ThisCfg.m_cMapName);
                            break;
                        case 2://楼名－曲线图类型
                            Mesg = FromBytesToString(pMapOfB.pBuilding.ThisData.BuildingName)
                                + "-" + FromBytesToString(pMapOfB.CurveMapCfg.ThisCfg.m_cMapName);
                            break;
                        case 3://[楼名] - 曲线图类型
                            Mesg = "[" + FromBytesToString(pMapOfB.pBuilding.ThisData.BuildingName) + "]-"
                                + FromBytesToString(pMapOfB.CurveMapCfg.ThisCfg.m_cMapName);
                            break;
                        case 4://曲线图类型
                            Mesg = FromBytesToString(pMapOfB.CurveMapCfg.ThisCfg.m_cMapName);
                            break;
                        case 5://[曲线图类型]
                            Mesg = "[" + FromBytesToString(pMapOfB.CurveMapCfg.ThisCfg.m_cMapName) + "]";
                            break;
                    }
                    break;
            }
            return Mesg;
        }
        /// <summary>
        /// ToCanvas selects the GDI canvas or the DXF writer. When iCof is 10, the contour interval
        /// iCurrentHint is shown divided by ten with one decimal. Every note line moves Y down by
        /// 1.2 note-font heights, so the order of the blocks below sets their vertical order.
        /// </summary>
        public void DrawingMapNameAndNotes(bool ToCanvas, TMapOfBuilding pMapOfB, int iCof)
        {
            bool bPrint;
            int i;
            int[] iStrings = new int[5];
            double x, y, X, Y;
            string sName = "", sAString = "", sTimes, sFromDate, sToDate;
            string MaxString, MinString;
            string MaxSpeedString, MinSpeedString, cType;
            string sHint = "";

            // Outline corners: left is iInnerLeft minus the left border, bottom is iInnerBottom
            // plus a border, and right is iInnerLeft plus the scaled X span plus the right border.
            // Top is iInnerBottom minus the scaled Y span minus a border, because screen Y grows
            // downward.
            if (pMapOfB.CurveMapCfg.ThisCfg.m_bOutLine)
            {
                m_pen.Color = Color.Black;
                m_pen.Width = pMapOfB.CurveMapCfg.ThisCfg.m_iOutLineWidth;
                x = pMapOfB.iInnerLeft - pMapOfB.fMinMapBorderX;
                y = pMapOfB.iInnerBottom + pMapOfB.fMaxMapBorderY;
                X = (pMapOfB.fMaxMapX - pMapOfB.fMinMapX) * pMapOfB.fMapScale + pMapOfB.iInnerLeft + pMapOfB.fMaxMapBorderX;
                Y = pMapOfB.iInnerBottom - (pMapOfB.fMaxMapY - pMapOfB.fMinMapY) * pMapOfB.fMapScale - pMapOfB.fMinMapBorderY;
                // MoveTo sets the start point and the four LineTo calls close the rectangle back
                // at (x, y).
                if (ToCanvas)
                {
                    MoveTo(x, y);
                    LineTo(pMapOfB.Canvas, x, Y);
                    LineTo(pMapOfB.Canvas, X, Y);
                    LineTo(pMapOfB.Canvas, X, y);
                    LineTo(pMapOfB.Canvas, x, y);

                }
                else DrawingADxfRect(pMapOfB.DXFR14Form, pMapOfB.iHeight, 0, x, y, x, Y, X, Y, X, y);
                // Restores the shared pen to width 1 so later drawing is not done with the outline
                // width.
                m_pen.Width = 1;
            }
            // Replaces the shared m_font with the note font from the map's configuration.
            m_font = new Font(FromBytesToString(pMapOfB.CurveMapCfg.ThisCfg.m_cNoteFontName), pMapOfB.CurveMapCfg.ThisCfg.m_iNoteFontSize);
            x = pMapOfB.iInnerLeft;
            // Notes start just under the map bottom. When point marks are shown, half the largest
            // mark size is added plus a 4-unit gap, so the notes clear marks drawn on the bottom
            // edge.
            if (pMapOfB.CurveMapCfg.ThisCfg.m_bPointsMark) Y = pMapOfB.iInnerBottom + GetMaxPointsMarkSize(pMapOfB) / 2.0 + 4;
            else Y = pMapOfB.iInnerBottom + 4;
            // Type 0 reserves one note line. Other types reserve one line for each kind of point
            // label (name, height, speed) that is turned on in any following map placed out of
            // border, ignoring building IDs 1 and 2.
            if (pMapOfB.iMapType == 0) Y += pMapOfB.iNoteFontHeight;
            else
            {
                i = 0;
                while (i < 5)
                    iStrings[i++] = 0;
                TMapOfBuilding TheMap = pMapOfB.Next;
                while (TheMap != null)
                {
                    if (TheMap.CurveMapCfg.ThisCfg.m_bPositionOutOfBorder)
                        if ((TheMap.pBuilding.ThisData.BuildingID != 1)
                            && (TheMap.pBuilding.ThisData.BuildingID != 2))
                        {
                            if (TheMap.CurveMapCfg.ThisCfg.m_bPointsName) iStrings[0]++;
                            if (TheMap.CurveMapCfg.ThisCfg.m_bPointsH) iStrings[1]++;
                            if (TheMap.CurveMapCfg.ThisCfg.m_bPointsSpeed) iStrings[2]++;
                        }
                    TheMap = TheMap.Next;
                }
                i = 0;
                while (i < 5)
                {
                    // Each slot counts maps, so three maps with names on still add only one line.
                    // Zero counts add nothing.
                    if (iStrings[i] > 0) Y += pMapOfB.iNoteFontHeight;
                    i++;
                }
            }
            // MaxString is empty here, so each text below starts with its leading space.
            MaxString = MinString = "";
            switch (pMapOfB.iMapType)
            {
                case -1:
                case 0:
                case 1:
                    // The scale denominator is 1000·DpiX/25.4/fMapScale rounded. For example, DpiX
                    // 96 and fMapScale 0.5 give 3779.53/0.5 = 7559.06, and adding 0.5 then
                    // truncating gives 1:7559. It is only shown on the canvas because it depends
                    // on the canvas DPI.
                    if (pMapOfB.CurveMapCfg.ThisCfg.m_bMapScale && ToCanvas)
                        sAString = MaxString + " 比例 1:" + ((int)(1000 * pMapOfB.Canvas.DpiX / 25.4 / pMapOfB.fMapScale + 0.5)).ToString();
                    else
                        sAString = MaxString;
                    break;
                case 2:
                case 4:
                    // With iCof 10 a hint of 25 shows as "2.5"; otherwise it shows as "25". Types
                    // 2 and 4 use the height unit, and types 3 and 5 below use the map's speed
                    // unit.
                    if (iCof == 10) sHint = ((double)pMapOfB.iCurrentHint / 10).ToString("f1");
                    else sHint = pMapOfB.iCurrentHint.ToString();
                    if (pMapOfB.CurveMapCfg.ThisCfg.m_bMapScale && ToCanvas)
                        sAString = MaxString + " 等值距:" + sHint + charUnit[pMapOfB.CurveMapCfg.ThisCfg.m_iHUnit]
                            + "   比例 1:"
                            + ((int)(1000 * pMapOfB.Canvas.DpiX / 25.4 / pMapOfB.fMapScale + 0.5)).ToString();
                    else
                        sAString = MaxString + " 等值距:" + sHint + charUnit[pMapOfB.CurveMapCfg.ThisCfg.m_iHUnit];
                    break;
                case 3:
                case 5:
                    if (iCof == 10) sHint = ((double)pMapOfB.iCurrentHint / 10).ToString("f1");
                    else sHint = pMapOfB.iCurrentHint.ToString();
                    if (pMapOfB.CurveMapCfg.ThisCfg.m_bMapScale && ToCanvas)
                        sAString = MaxString + " 等值距:" + sHint + pMapOfB.cSpeedUnit
                            + "   比例 1:"
                            + ((int)(1000 * pMapOfB.Canvas.DpiX / 25.4 / pMapOfB.fMapScale + 0.5)).ToString();
                    else
                        sAString = MaxString + " 等值距:" + sHint + pMapOfB.cSpeedUnit;
                    break;
            }
            // The DXF output flips Y as iHeight − Y and uses text height 8. The same conversion is
            // used for every note line below.
            if (ToCanvas)
                TextOutA(pMapOfB.Canvas, sAString, x, Y);
            else
                pMapOfB.DXFR14Form.TextToDxf(x, pMapOfB.iHeight - Y, 8, sAString);
            Y += (pMapOfB.iNoteFontHeight) * 1.2;
            // The project-wide map (type -1) shows only the scale line and none of the per-ID
            // statistics.
            if (pMapOfB.iMapType < 0) return;//工程总平面图不走这里
            // Handles building IDs 11 to 19 in order. IDs with no matching map are skipped without
            // moving Y.
            i = 11;
            while (i < 20)
            {
                TMapOfBuilding fMaxMap;

                // Besides finding the first matching map, this call fills m_iTotalStartHDay,
                // m_iTotalToDay and m_iTotalDays, which the next lines read.
                fMaxMap = GetTheMaxedMap(pMapOfB, i);
                if (fMaxMap == null)
                {
                    i++;
                    continue;
                }
                sTimes = GetDaysString(m_iTotalDays);
                // Both dates show hours and minutes if either the start or the end time calls for
                // them, so the two dates always use the same format.
                sFromDate = GetDateString(ShowHourAndMin(m_iTotalStartHDay[3], m_iTotalStartHDay[4])
                            || ShowHourAndMin(m_iTotalToDay[3], m_iTotalToDay[4]),
                            m_iTotalStartHDay);
                sToDate = GetDateString(ShowHourAndMin(m_iTotalStartHDay[3], m_iTotalStartHDay[4])
                    || ShowHourAndMin(m_iTotalToDay[3], m_iTotalToDay[4]),
                    m_iTotalToDay);
                bPrint = false;
                // The date range and the duration are printed as one line, or only one of them,
                // depending on the two flags. If neither flag is set, no line is printed and Y
                // does not change.
                if (fMaxMap.CurveMapCfg.ThisCfg.m_bTimesDate && fMaxMap.CurveMapCfg.ThisCfg.m_bTimesDays)
                {
                    sAString = GetABuildingIDItemUnit(i) + "计算:从" + sFromDate + ",到" + sToDate + ",监测历时" + sTimes + ".";
                    bPrint = true;
                }
                else if (fMaxMap.CurveMapCfg.ThisCfg.m_bTimesDate)
                {
                    sAString = GetABuildingIDItemUnit(i) + "计算:从" + sFromDate + ",到" + sToDate + ".";
                    bPrint = true;
                }
                else if (fMaxMap.CurveMapCfg.ThisCfg.m_bTimesDays)
                {
                    sAString = GetABuildingIDItemUnit(i) + "监测历时" + sTimes + ".";
                    bPrint = true;
                }
                if (bPrint)
                {
                    // Writes on the canvas or DXF form of the first matching map, not on pMapOfB,
                    // but at the shared x and Y.
                    if (ToCanvas) TextOutA(fMaxMap.Canvas, sAString, x, Y);
                    else fMaxMap.DXFR14Form.TextToDxf(x, fMaxMap.iHeight - Y, 8, sAString);
                    Y += (fMaxMap.iNoteFontHeight) * 1.2;
                }
                // Extremes are formatted with m_iHDot decimals and the configured height unit.
                // They are read from fMaxMap, whose records GetTheMaxedMap has just compared
                // across every matching map.
                MaxString = MyFloatToStr00(fMaxMap.TMap_MaxH.fValue, 1.0, fMaxMap.CurveMapCfg.ThisCfg.m_iHDot);
                MaxString = MaxString + charUnit[fMaxMap.CurveMapCfg.ThisCfg.m_iHUnit];
                MinString = MyFloatToStr00(fMaxMap.TMap_MinH.fValue, 1.0, fMaxMap.CurveMapCfg.ThisCfg.m_iHDot);
                MinString = MinString + charUnit[fMaxMap.CurveMapCfg.ThisCfg.m_iHUnit];
                bPrint = false;
                if (fMaxMap.CurveMapCfg.ThisCfg.m_bMaxH && fMaxMap.CurveMapCfg.ThisCfg.m_bMinH)
                {
                    sAString = GetABuildingIDItemUnit(i) + ":最大" + MaxString + "(" + fMaxMap.TMap_MaxH.cName + "),最小" + MinString + "(" + fMaxMap.TMap_MinH.cName + ")";
                    bPrint = true;
                }
                else if (fMaxMap.CurveMapCfg.ThisCfg.m_bMaxH)
                {
                    sAString = "最大" + GetABuildingIDItemUnit(i) + ":" + MaxString + "(" + fMaxMap.TMap_MaxH.cName + ")";
                    bPrint = true;
                }
                else if (fMaxMap.CurveMapCfg.ThisCfg.m_bMinH)
                {
                    sAString = "最小" + GetABuildingIDItemUnit(i) + ":" + MinString + "(" + fMaxMap.TMap_MinH.cName + ")";
                    bPrint = true;
                }
                if (bPrint)
                {
                    if (ToCanvas) TextOutA(fMaxMap.Canvas, sAString, x, Y);
                    else fMaxMap.DXFR14Form.TextToDxf(x, fMaxMap.iHeight - Y, 8, sAString);
                    Y += (fMaxMap.iNoteFontHeight) * 1.2;
                }

                bPrint = false;
                MaxSpeedString = MyFloatToStr00(fMaxMap.TMap_MaxHSpeed.fValue, 1.0, fMaxMap.CurveMapCfg.ThisCfg.m_iSpeedDot);
                MaxSpeedString = MaxSpeedString + fMaxMap.cSpeedUnit;
                MinSpeedString = MyFloatToStr00(fMaxMap.TMap_MinHSpeed.fValue, 1.0, fMaxMap.CurveMapCfg.ThisCfg.m_iSpeedDot);
                MinSpeedString = MinSpeedString + fMaxMap.cSpeedUnit;
                cType = GetABuildingIDItemUnit(i);
                // ID 12 gets an extra word in its speed label. The other IDs use the plain item
                // name.
                if (i == 12) cType += "变化";
                if (fMaxMap.CurveMapCfg.ThisCfg.m_bMaxSpeed && fMaxMap.CurveMapCfg.ThisCfg.m_bMinSpeed)
                {
                    sAString = cType + "速度:最大" + MaxSpeedString + "(" + fMaxMap.TMap_MaxHSpeed.cName + "),最小" + MinSpeedString + "(" + fMaxMap.TMap_MinHSpeed.cName + ")";
                    bPrint = true;
                }
                else if (fMaxMap.CurveMapCfg.ThisCfg.m_bMaxSpeed)
                {
                    sAString = "最大" + cType + "速度:" + MaxSpeedString + "(" + fMaxMap.TMap_MaxHSpeed.cName + ")";
                    bPrint = true;
                }
                else if (fMaxMap.CurveMapCfg.ThisCfg.m_bMinSpeed)
                {
                    sAString = "最小" + cType + "速度:" + MinSpeedString + "(" + fMaxMap.TMap_MinHSpeed.cName + ")";
                    bPrint = true;
                }
                if (bPrint)
                {
                    if (ToCanvas)
                        TextOutA(fMaxMap.Canvas, sAString, x, Y);
                    else
                        fMaxMap.DXFR14Form.TextToDxf(x, fMaxMap.iHeight - Y, 8, sAString);
                    Y += (fMaxMap.iNoteFontHeight) * 1.2;
                }

                // Per-building dates: if the overall range was not printed above, the full
                // from/to/duration line is printed first so the per-map lines below have a
                // heading.
                if (fMaxMap.CurveMapCfg.ThisCfg.m_bFromToDateOfBuildings)
                {
                    if (!fMaxMap.CurveMapCfg.ThisCfg.m_bTimesDate)
                    {
                        sTimes = GetDaysString(m_iTotalDays);
                        sFromDate = GetDateString(ShowHourAndMin(m_iTotalStartHDay[3], m_iTotalStartHDay[4])
                            || ShowHourAndMin(m_iTotalToDay[3], m_iTotalToDay[4]),
                            m_iTotalStartHDay);
                        sToDate = GetDateString(ShowHourAndMin(m_iTotalStartHDay[3], m_iTotalStartHDay[4])
                            || ShowHourAndMin(m_iTotalToDay[3], m_iTotalToDay[4]),
                            m_iTotalToDay);

                        sAString = GetABuildingIDItemUnit(i) + "计算:从" + sFromDate + ",到" + sToDate + ",监测历时" + sTimes + ".";
                        if (ToCanvas)
                            TextOutA(fMaxMap.Canvas, sAString, x, Y);
                        else
                            fMaxMap.DXFR14Form.TextToDxf(x, fMaxMap.iHeight - Y, 8, sAString);
                        Y += (fMaxMap.iNoteFontHeight) * 1.2;
                    }
                    sName = MaxSpeedString;
                    // Scans every map after pMapOfB again. sName keeps the name of the last map
                    // seen whose building ID is below 10, and that name is used as a prefix for
                    // entries with IDs above 10.
                    TMapOfBuilding TheMap = pMapOfB.Next;
                    while (TheMap != null)
                    {
                        if (TheMap.pBuilding.ThisData.BuildingID < 10)
                            sName = FromBytesToString(TheMap.pBuilding.ThisData.BuildingName);
                        // Only maps that have their own dates and belong to the current ID are
                        // listed. ID 0 counts as 13, the same rule GetTheMaxedMap uses.
                        if (TheMap.bWithDifferentDate
                            && (TheMap.pBuilding.ThisData.BuildingID == i
                            || (TheMap.pBuilding.ThisData.BuildingID == 0 && i == 13)))
                        {
                            if (TheMap.iMapType == 0//[0-单点沉降,4-坑外任意点沉降速率,5-任意点等累计...与时间关系曲线图]）
                                || TheMap.iMapType == 4
                                || TheMap.iMapType == 5)
                            {
                                // Uses this map's own period from iDays, iStartHDay and iToDay
                                // instead of the merged totals.
                                sTimes = GetDaysString(TheMap.iDays);
                                sFromDate = GetDateString(ShowHourAndMin(TheMap.iStartHDay[3], TheMap.iStartHDay[4])
                                        || ShowHourAndMin(TheMap.iToDay[3], TheMap.iToDay[4]),
                                        TheMap.iStartHDay);
                                sToDate = GetDateString(ShowHourAndMin(TheMap.iStartHDay[3], TheMap.iStartHDay[4])
                                    || ShowHourAndMin(TheMap.iToDay[3], TheMap.iToDay[4]),
                                    TheMap.iToDay);
                                // IDs above 10 are shown as "group name-own name"; the others show
                                // only their own name.
                                if (TheMap.pBuilding.ThisData.BuildingID > 10)
                                    sAString = sName + "-" + FromBytesToString(TheMap.pBuilding.ThisData.BuildingName) + ":" + GetABuildingIDItemUnit(i) + "计算从" + sFromDate + ",到" + sToDate + ",监测历时" + sTimes + ".";
                                else
                                    sAString = FromBytesToString(TheMap.pBuilding.ThisData.BuildingName) + ":" + GetABuildingIDItemUnit(i) + "计算从" + sFromDate + ",到" + sToDate + ",监测历时" + sTimes + ".";
                                if (ToCanvas)
                                    TextOutA(TheMap.Canvas, sAString, x, Y);
                                else
                                    TheMap.DXFR14Form.TextToDxf(x, TheMap.iHeight - Y, 8, sAString);
                                Y += (TheMap.iNoteFontHeight) * 1.2;
                            }
                            // Point-level dates are listed only when both iStartHTimes and
                            // iToTimes are non-zero.
                            if ((TheMap.iStartHTimes != 0)
                                && (TheMap.iToTimes != 0))
                            {
                                // Starts from pSettlementPoints.Next, so the list head itself is
                                // never printed.
                                TVertix TheVertix = TheMap.pSettlementPoints.Next;
                                while (TheVertix != null)
                                {
                                    // A zero in slot 0 skips the point. Slots 1–3 with 8–9 give
                                    // the from date, slots 4–6 with 10–11 give the to date, and
                                    // slot 7 gives the day count.
                                    if (TheVertix.iFromToDate[0] != 0)
                                    {
                                        sTimes = GetDaysString(TheVertix.iFromToDate[7]);
                                        sFromDate = GetDateString(ShowHourAndMin(TheVertix.iFromToDate[8], TheVertix.iFromToDate[9])
                                            || ShowHourAndMin(TheVertix.iFromToDate[10], TheVertix.iFromToDate[11]),
                                            TheVertix.iFromToDate[1],
                                            TheVertix.iFromToDate[2],
                                            TheVertix.iFromToDate[3],
                                            TheVertix.iFromToDate[8],
                                            TheVertix.iFromToDate[9]);
                                        sToDate = GetDateString(ShowHourAndMin(TheVertix.iFromToDate[8], TheVertix.iFromToDate[9])
                                            || ShowHourAndMin(TheVertix.iFromToDate[10], TheVertix.iFromToDate[11]),
                                            TheVertix.iFromToDate[4],
                                            TheVertix.iFromToDate[5],
                                            TheVertix.iFromToDate[6],
                                            TheVertix.iFromToDate[10],
                                            TheVertix.iFromToDate[11]);

                                        // The two leading spaces indent point lines under their
                                        // map's line.
                                        sAString = "  " + TheVertix.Name + ":" + GetABuildingIDItemUnit(i) + "计算从" + sFromDate + ",到" + sToDate + ",监测历时" + sTimes + ".";
                                        if (ToCanvas)
                                            TextOutA(TheMap.Canvas, sAString, x, Y);
                                        else
                                            TheMap.DXFR14Form.TextToDxf(x, TheMap.iHeight - Y, 8, sAString);
                                        Y += (TheMap.iNoteFontHeight) * 1.2;
                                    }
                                    TheVertix = TheVertix.Next;
                                }
                            }
                        }
                        TheMap = TheMap.Next;
                    }
                }
                i++;
            }
        }
        /// <summary>
        /// Scans the maps after pMapOfB and returns the first one whose building ID matches, or
        /// that has ID 0 when 13 is asked for. It returns null if none match. It also merges the
        /// period and the extremes of every matching map.
        /// </summary>
        public TMapOfBuilding GetTheMaxedMap(TMapOfBuilding pMapOfB, int BuildingID)
        {
            TMapOfBuilding TheMap, TMap;
            int i;
            // Clears the totals first, so when nothing matches, both dates stay zero and
            // m_iTotalDays becomes 0.
            for (i = 0; i < 5; i++)
            {
                m_iTotalStartHDay[i] = 0;
                m_iTotalToDay[i] = 0;
            }
            double d1, d2;
            d1 = d2 = 0;
            TheMap = null;
            TMap = pMapOfB.Next;
            while (TMap != null)
            {
                if ((TMap.pBuilding.ThisData.BuildingID == BuildingID)
                    || (TMap.pBuilding.ThisData.BuildingID == 0 && BuildingID == 13))
                {
                    // The first match seeds both bounds from its own dates, even when they are
                    // zero, and becomes the target for the merged extremes.
                    if (TheMap == null)
                    {
                        TheMap = TMap;
                        for (i = 0; i < 5; i++)
                        {
                            m_iTotalStartHDay[i] = TMap.iStartHDay[i];
                            m_iTotalToDay[i] = TMap.iToDay[i];
                        }
                        d1 = GetymdhmDouble(m_iTotalStartHDay);
                        d2 = GetymdhmDouble(m_iTotalToDay);
                    }
                    else
                    {
                        // Later maps widen the range. A non-zero start replaces d1 if d1 is still
                        // zero or the new start is earlier, and a non-zero end replaces d2 if d2
                        // is zero or the new end is later. Comparisons use TwoDoublesCmp with
                        // tolerance 0.5.
                        double X = GetymdhmDouble(TMap.iStartHDay);
                        if (TwoDoublesCmp(X, 0, 0.5) != 0)
                            if ((TwoDoublesCmp(d1, 0, 0.5) == 0) || (TwoDoublesCmp(X, d1, 0.5) < 0))
                            {
                                d1 = X;
                                for (i = 0; i < 5; i++)
                                    m_iTotalStartHDay[i] = TMap.iStartHDay[i];
                            }
                        X = GetymdhmDouble(TMap.iToDay);
                        if (TwoDoublesCmp(X, 0, 0.5) != 0)
                            if ((TwoDoublesCmp(d2, 0, 0.5) == 0) || (TwoDoublesCmp(X, d2, 0.5) > 0))
                            {
                                d2 = X;
                                for (i = 0; i < 5; i++)
                                    m_iTotalToDay[i] = TMap.iToDay[i];
                            }
                        // Values with magnitude at or above 9.999999e+07 are never merged. A
                        // larger maximum, a smaller minimum or a larger or smaller speed is passed
                        // to SetAMapNotes together with the first map's matching record. The first
                        // map's own values are not filtered this way.
                        if (Math.Abs(TMap.TMap_MaxH.fValue) < 9.999999e+07)
                            if (TMap.TMap_MaxH.fValue > TheMap.TMap_MaxH.fValue) SetAMapNotes(TheMap.TMap_MaxH, TMap.TMap_MaxH);
                        if (Math.Abs(TMap.TMap_MinH.fValue) < 9.999999e+07)
                            if (TMap.TMap_MinH.fValue < TheMap.TMap_MinH.fValue) SetAMapNotes(TheMap.TMap_MinH, TMap.TMap_MinH);
                        if (Math.Abs(TMap.TMap_MaxHSpeed.fValue) < 9.999999e+07)
                            if (TMap.TMap_MaxHSpeed.fValue > TheMap.TMap_MaxHSpeed.fValue) SetAMapNotes(TheMap.TMap_MaxHSpeed, TMap.TMap_MaxHSpeed);
                        if (Math.Abs(TMap.TMap_MinHSpeed.fValue) < 9.999999e+07)
                            if (TMap.TMap_MinHSpeed.fValue < TheMap.TMap_MinHSpeed.fValue) SetAMapNotes(TheMap.TMap_MinHSpeed, TMap.TMap_MinHSpeed);

                    }
                }
                TMap = TMap.Next;
            }
            // If either bound is still zero the duration is 0. Otherwise TwoDays gets the end date
            // and time and then the start date and time, each as year, month, day, hour and
            // minute.
            if (TwoDoublesCmp(d1, 0, 0.5) == 0 ||
                    TwoDoublesCmp(d2, 0, 0.5) == 0) m_iTotalDays = 0;
            else m_iTotalDays = TwoDays(true, m_iTotalToDay[0], m_iTotalToDay[1], m_iTotalToDay[2], m_iTotalToDay[3], m_iTotalToDay[4],
                        m_iTotalStartHDay[0], m_iTotalStartHDay[1], m_iTotalStartHDay[2], m_iTotalStartHDay[3], m_iTotalStartHDay[4]);
            return TheMap;
        }
    }
}
