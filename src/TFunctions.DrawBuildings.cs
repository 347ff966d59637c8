/*
 * Lays out and draws a settlement map held as a linked list of building entries, and picks each
 * building's start and end observation times. SetFromDayAndToDayOfBuildingByCFG50 finds the
 * configured start and end entries in a map's time list. GetTDSAndTDE then snaps them to the
 * building's own times list, and SelectFromCase decides which neighbour is used when no time
 * matches. DrawBuildings lets GetScaleToDrawBuildings recompute extents, margins and scale as
 * iDealWithScale asks, then sets per-building state and draws outlines, names and marks. It
 * finally sets iDealWithScale to -1 so later redraws reuse that layout. The pixel margins in
 * iInnerLeft, iInnerTop and the border fields are shared by the scale pass, the drawing steps and
 * the DXF offset step.
 */
using System;
using System.Windows.Forms;

using System.Drawing;
using System.Drawing.Drawing2D;

namespace Settlement10x
{
    partial class TFunctions
    {
     
    /// <summary>
    /// Returns false, before touching any field, for building IDs 1, 2 and 4, and false with the
    /// date fields zeroed when no time can be found; otherwise it returns true. Each date array has
    /// five slots: year, month, day, hour and minute.
    /// </summary>
    public bool SetFromDayAndToDayOfBuildingByCFG50(TMapOfBuilding pMapOfB)
    {
        int ii;
        TTimesDate TDS = new TTimesDate();
        TTimesDate TDE = new TTimesDate();
        if (pMapOfB.pBuilding.ThisData.BuildingID ==4 || pMapOfB.pBuilding.ThisData.BuildingID ==1 || pMapOfB.pBuilding.ThisData.BuildingID ==2)
            return false;
        // Index 0 of each array is the year, and a zero year is read below as "not found".
        for (ii = 0; ii < 5; ii++)
        {
            pMapOfB.iStartHDay[ii] = 0;
            pMapOfB.iToDay[ii] = 0;
        }
        pMapOfB.iDays = 0;
        pMapOfB.iStartHTimes = 0;
        pMapOfB.iToTimes = 0;
        pMapOfB.bWithDifferentDate = false;
        // The list head only holds the list: entries start at Next, so a head without Next means
        // there are no times at all.
        if (pMapOfB.TimesDate == null)
            return false;
        if (pMapOfB.TimesDate.Next == null)
            return false;
        TTimesDate nTD = pMapOfB.TimesDate.Next;
        while (nTD != null)
        {
            // Both checks run on every entry, so one entry can be both start and end. When several
            // entries carry the same TimesN, the last one wins.
            if (nTD.ThisTD.TimesN == pMapOfB.CurveMapCfg.ThisCfg.m_iFromTime)
            {
                pMapOfB.iStartHDay[0] = nTD.ThisTD.Year;
                pMapOfB.iStartHDay[1] = nTD.ThisTD.Month;
                pMapOfB.iStartHDay[2] = nTD.ThisTD.Day;
                pMapOfB.iStartHDay[3] = nTD.ThisTD.cHour;
                pMapOfB.iStartHDay[4] = nTD.ThisTD.cMinute;
                pMapOfB.iStartHTimes = nTD.ThisTD.TimesN;
            }
            if (nTD.ThisTD.TimesN == pMapOfB.CurveMapCfg.ThisCfg.m_iToTime)
            {
                pMapOfB.iToDay[0] = nTD.ThisTD.Year;
                pMapOfB.iToDay[1] = nTD.ThisTD.Month;
                pMapOfB.iToDay[2] = nTD.ThisTD.Day;
                pMapOfB.iToDay[3] = nTD.ThisTD.cHour;
                pMapOfB.iToDay[4] = nTD.ThisTD.cMinute;
                pMapOfB.iToTimes = nTD.ThisTD.TimesN;
            }
            nTD = nTD.Next;
        }
        // No entry had the configured start TimesN, so the first entry of the list becomes the
        // start.
        if (pMapOfB.iStartHDay[0] == 0)
        {
            nTD = pMapOfB.TimesDate.Next;
            pMapOfB.iStartHDay[0] = nTD.ThisTD.Year;
            pMapOfB.iStartHDay[1] = nTD.ThisTD.Month;
            pMapOfB.iStartHDay[2] = nTD.ThisTD.Day;
            pMapOfB.iStartHDay[3] = nTD.ThisTD.cHour;
            pMapOfB.iStartHDay[4] = nTD.ThisTD.cMinute;
            pMapOfB.iStartHTimes = nTD.ThisTD.TimesN;
        }
        // The last entry becomes the end when the configured end was not found or when m_bToTheEnd
        // asks to run to the end. The walk stops on the entry whose Next is null.
        if (pMapOfB.iToDay[0] == 0 || pMapOfB.CurveMapCfg.ThisCfg.m_bToTheEnd)
        {
            nTD = pMapOfB.TimesDate.Next;
            while (nTD.Next != null)
                nTD = nTD.Next;
            pMapOfB.iToDay[0] = nTD.ThisTD.Year;
            pMapOfB.iToDay[1] = nTD.ThisTD.Month;
            pMapOfB.iToDay[2] = nTD.ThisTD.Day;
            pMapOfB.iToDay[3] = nTD.ThisTD.cHour;
            pMapOfB.iToDay[4] = nTD.ThisTD.cMinute;
            pMapOfB.iToTimes = nTD.ThisTD.TimesN;
        }
        // This is reached with a zero year only if the first or last entry itself holds year 0.
        if (pMapOfB.iToDay[0] == 0 || pMapOfB.iStartHDay[0] == 0)
            return false;
        // iDays is taken from the map's own dates before the snapping below, so it does not follow
        // any shift made by GetTDSAndTDE. The end date is passed first, then the start date.
        pMapOfB.iDays = TwoDays(true, pMapOfB.iToDay[0], pMapOfB.iToDay[1], pMapOfB.iToDay[2], pMapOfB.iToDay[3],pMapOfB.iToDay[4], 
                pMapOfB.iStartHDay[0], pMapOfB.iStartHDay[1], pMapOfB.iStartHDay[2], pMapOfB.iStartHDay[3],pMapOfB.iStartHDay[4]);

        // These ymdhm values are kept so the snapped times can be compared with them afterwards.
        double ymdhmStart = GetymdhmDouble(pMapOfB.iStartHDay);
        double ymdhmTo = GetymdhmDouble(pMapOfB.iToDay);

        TDS.ThisTD.Year = pMapOfB.iStartHDay[0]; TDS.ThisTD.Month = pMapOfB.iStartHDay[1];
        TDS.ThisTD.Day = pMapOfB.iStartHDay[2]; TDS.ThisTD.cHour = pMapOfB.iStartHDay[3]; TDS.ThisTD.cMinute = pMapOfB.iStartHDay[4];
        TDS.ThisTD.TimesN = pMapOfB.iStartHTimes; TDS.ThisTD.ymdhm = ymdhmStart;
        TDE.ThisTD.Year = pMapOfB.iToDay[0]; TDE.ThisTD.Month = pMapOfB.iToDay[1];
        TDE.ThisTD.Day = pMapOfB.iToDay[2]; TDE.ThisTD.cHour = pMapOfB.iToDay[3]; TDE.ThisTD.cMinute = pMapOfB.iToDay[4];
        TDE.ThisTD.TimesN = pMapOfB.iToTimes; TDE.ThisTD.ymdhm = ymdhmTo;
        // TDS and TDE go in holding the map's dates. They come back holding the matching or
        // neighbouring entries of the building's own times list, or all zeros when none qualifies.
        // The bool result is not read here, so zeros are copied back as they are.
        GetTDSAndTDE(pMapOfB.pBuilding.BuildingTimesDate, TDS, TDE, pMapOfB.CurveMapCfg.ThisCfg.m_iNoStartCase, pMapOfB.CurveMapCfg.ThisCfg.m_iNoStartDays, pMapOfB.CurveMapCfg.ThisCfg.m_iNoEndCase, pMapOfB.CurveMapCfg.ThisCfg.m_iNoEndDays);
        pMapOfB.iStartHDay[0] = TDS.ThisTD.Year; pMapOfB.iStartHDay[1] = TDS.ThisTD.Month;
        pMapOfB.iStartHDay[2] = TDS.ThisTD.Day; pMapOfB.iStartHDay[3] = TDS.ThisTD.cHour; pMapOfB.iStartHDay[4] = TDS.ThisTD.cMinute;
        pMapOfB.iStartHTimes = TDS.ThisTD.TimesN; 
        pMapOfB.iToDay[0] = TDE.ThisTD.Year; pMapOfB.iToDay[1] = TDE.ThisTD.Month;
        pMapOfB.iToDay[2] = TDE.ThisTD.Day; pMapOfB.iToDay[3] = TDE.ThisTD.cHour; pMapOfB.iToDay[4] = TDE.ThisTD.cMinute;
        pMapOfB.iToTimes = TDE.ThisTD.TimesN; 
        // If a snapped time differs from the map time under the 0.5 tolerance of TwoDoublesCmp,
        // the building is marked as having different dates. GetScaleToDrawBuildings can count that
        // as an extra note line.
        if (TwoDoublesCmp(TDS.ThisTD.ymdhm, ymdhmStart, 0.5) != 0 || TwoDoublesCmp(TDE.ThisTD.ymdhm, ymdhmTo, 0.5) != 0)
            pMapOfB.bWithDifferentDate = true;
        return true;
    }

    /// <summary>
    /// Walks pTimesDate from Next once. For each of pTDS and pTDE it tracks the last entry equal
    /// within tolerance 0.5, the last entry earlier and the first entry later. In a list sorted by
    /// ymdhm the last two are the nearest neighbours on each side. pTDS and pTDE are overwritten in
    /// place, and the result is false when either ends unmatched.
    /// </summary>
    public bool GetTDSAndTDE(TTimesDate pTimesDate,TTimesDate pTDS,TTimesDate pTDE,int iNoStartCase,int iNoStartDays,int iNoEndCase,int iNoEndDays)
    {
        TTimesDate pNow;
        TTimesDate pTDSD = null;//与开始时间相等
        TTimesDate pTDSF = null;
        TTimesDate pTDSE = null;
        TTimesDate pTDED = null;
        TTimesDate pTDEF = null;
        TTimesDate pTDEE = null;

        pNow = pTimesDate.Next;
        while (pNow != null)
        {
            // A later equal entry replaces an earlier one. The null check keeps only the first
            // entry found to be later.
            if (TwoDoublesCmp(pNow.ThisTD.ymdhm, pTDS.ThisTD.ymdhm, 0.5) == 0)
                pTDSD = pNow;
            else if (TwoDoublesCmp(pNow.ThisTD.ymdhm, pTDS.ThisTD.ymdhm, 0.5) < 0)
                pTDSE = pNow;
            else
            {
                if (pTDSF == null)
                    pTDSF = pNow;
            }
            if (TwoDoublesCmp(pNow.ThisTD.ymdhm, pTDE.ThisTD.ymdhm, 0.5) == 0)
                pTDED = pNow;
            else if (TwoDoublesCmp(pNow.ThisTD.ymdhm, pTDE.ThisTD.ymdhm, 0.5) < 0)
                pTDEE = pNow;
            else
            {
                if (pTDEF == null)
                    pTDEF = pNow;
            }
            pNow = pNow.Next;
        }
        // The earlier neighbour goes into the pTDF slot of SelectFromCase and the later one into
        // the pTDE slot. Result 1 therefore picks the earlier entry and result 2 the later one,
        // while 0 leaves the start unmatched.
        if (pTDSD == null)
        {
            switch(SelectFromCase(1,pTDS ,null,null,pTDSE,pTDSF, iNoStartCase, iNoStartDays))
            {
                case 1:
                    pTDSD = pTDSE;
                    break;
                case 2:
                    pTDSD = pTDSF;
                    break;
            }
        }
        if (pTDED == null)
        {
            switch(SelectFromCase(1,pTDE ,null,null,pTDEE,pTDEF, iNoEndCase, iNoEndDays))
            {
                case 1:
                    pTDED = pTDEE;
                    break;
                case 2:
                    pTDED = pTDEF;
                    break;
            }
        }
        if (pTDSD != null)
        {
            pTDS.ThisTD.TimesN = pTDSD.ThisTD.TimesN;
            pTDS.ThisTD.Year = pTDSD.ThisTD.Year;  pTDS.ThisTD.Month = pTDSD.ThisTD.Month; pTDS.ThisTD.Day = pTDSD.ThisTD.Day;
            pTDS.ThisTD.cHour = pTDSD.ThisTD.cHour;  pTDS.ThisTD.cMinute = pTDSD.ThisTD.cMinute; pTDS.ThisTD.ymdhm = pTDSD.ThisTD.ymdhm;
        }
        else
        {
            // An unmatched start is written as all zeros, ymdhm included, so the caller sees year
            // 0.
            pTDS.ThisTD.TimesN = 0;
            pTDS.ThisTD.Year = 0; pTDS.ThisTD.Month = 0; pTDS.ThisTD.Day = 0;
            pTDS.ThisTD.cHour = 0; pTDS.ThisTD.cMinute = 0; pTDS.ThisTD.ymdhm = 0;
        }
        if (pTDED != null)
        {
            pTDE.ThisTD.TimesN = pTDED.ThisTD.TimesN;
            pTDE.ThisTD.Year = pTDED.ThisTD.Year;  pTDE.ThisTD.Month = pTDED.ThisTD.Month; pTDE.ThisTD.Day = pTDED.ThisTD.Day;
            pTDE.ThisTD.cHour = pTDED.ThisTD.cHour;  pTDE.ThisTD.cMinute = pTDED.ThisTD.cMinute; pTDE.ThisTD.ymdhm = pTDED.ThisTD.ymdhm;
        }
        else
        {
            pTDE.ThisTD.TimesN = 0;
            pTDE.ThisTD.Year = 0; pTDE.ThisTD.Month = 0; pTDE.ThisTD.Day = 0;
            pTDE.ThisTD.cHour = 0; pTDE.ThisTD.cMinute = 0; pTDE.ThisTD.ymdhm = 0;
        }
        if (pTDSD == null || pTDED == null)
            return false;
        return true;
    }
    //iKey=0-   检查源于pTD的日期与源于pDetailF和pDetailE的日期的距离是否小于iNoDays天，
    //            pDetailF或pDetailE为null或年月日都为0,则不对其进行检查。
    //             Result=0,距离小于等于iNoDays，  =1,与前者近         =2,与后者近
    //iKey=1-   若pTD的年月日都为0,返回0，
    //              否则如果pTD的日期与源于pTDF和pTDE的日期的距离都小于iNoDays天,返回0
    //              否则返回与离pTD近的日期 Result=1,与前者近   =2,与后者近
    public int SelectFromCase(int iKey,TTimesDate pTD, PointsDataDetail pDetailF, PointsDataDetail pDetailE,TTimesDate pTDF,
        TTimesDate pTDE, int iNoCase, int iNoDays)
    {
        int LL = 0;
        int DayF;
        int DayE;
        // A year of 0 means an unset date, which is what GetTDSAndTDE writes for an unmatched
        // time, so no neighbour is chosen.
        if (pTD.ThisTD.Year == 0)
            return 0;
        // iNoCase values 0, 1 and 2 are returned directly as the answer. Any value outside 0 to 7
        // falls through with LL still 0.
        switch (iNoCase)
        {
            case 0:
            case 1:
            case 2:
                LL = iNoCase;
                break;
            // Prefers the former neighbour and falls back to 2 when it is null. With both
            // neighbours null the answer is still 2, so the caller takes a null entry.
            case 3://前者
                LL = 2;
                if (iKey == 0)
                {
                    if (pDetailF != null)
                        LL = 1;
                }
                else
                {
                    if (pTDF != null)
                        LL = 1;
                }
                break;
            // Mirrors case 3: prefers the latter neighbour and falls back to 1.
            case 4://后者
                LL = 1;
                if (iKey == 0)
                {
                    if (pDetailE != null)
                        LL = 2;
                }
                else
                {
                    if (pTDE != null)
                        LL = 2;
                }
                break;
            case 5://相邻者5天
            case 6://相邻者2天
            case 7://相邻者1天
                // DayF is the distance from the former date to pTD, and DayE the distance from pTD
                // to the latter. Both use the same argument order as the iDays call, end date
                // first. Only positive values count, so a null neighbour or one on the wrong side
                // is ignored.
                DayF = 0;
                DayE = 0;
                if (iKey == 0)
                {
                    if (pDetailF != null)
                    { //两点差矢量
                        DayF = TwoDays(true, pTD.ThisTD.Year, pTD.ThisTD.Month, pTD.ThisTD.Day, pTD.ThisTD.cHour, pTD.ThisTD.cMinute,
                                      pDetailF.ThisData.Year, pDetailF.ThisData.Month, pDetailF.ThisData.Day, pDetailF.ThisData.cHour, pDetailF.ThisData.cMinute);
                    }
                    if (pDetailE != null)
                    {
                        DayE = TwoDays(true, pDetailE.ThisData.Year, pDetailE.ThisData.Month, pDetailE.ThisData.Day, pDetailE.ThisData.cHour, pDetailE.ThisData.cMinute,
                                   pTD.ThisTD.Year, pTD.ThisTD.Month, pTD.ThisTD.Day, pTD.ThisTD.cHour, pTD.ThisTD.cMinute);
                    }
                }
                else
                {
                    if (pTDF != null)
                    { //两点差矢量
                        DayF = TwoDays(true, pTD.ThisTD.Year, pTD.ThisTD.Month, pTD.ThisTD.Day, pTD.ThisTD.cHour, pTD.ThisTD.cMinute,
                                      pTDF.ThisTD.Year, pTDF.ThisTD.Month, pTDF.ThisTD.Day, pTDF.ThisTD.cHour, pTDF.ThisTD.cMinute);
                    }
                    if (pTDE != null)
                    {
                        DayE = TwoDays(true, pTDE.ThisTD.Year, pTDE.ThisTD.Month, pTDE.ThisTD.Day, pTDE.ThisTD.cHour, pTDE.ThisTD.cMinute,
                                   pTD.ThisTD.Year, pTD.ThisTD.Month, pTD.ThisTD.Day, pTD.ThisTD.cHour, pTD.ThisTD.cMinute);
                    }
                }
                // The nearer positive distance wins, and a tie keeps the former. For DayF 3 and
                // DayE 2 the answer is 2 with Ddd 2; for DayF 2 and DayE 2 it is 1.
                LL = 0;
                int Ddd = 0;
                if (DayF > 0)
                {
                    LL = 1; Ddd = DayF;
                }
                if (DayE > 0)
                    if (LL == 0) { LL = 2; Ddd = DayE; }
                    else
                    {
                        if (DayE < DayF)
                        {
                            LL = 2; 
                            Ddd = DayE;
                        }
                    }
                // The limit is iNoDays times iDaysToDHM at index 0, 1 or 2 for cases 5, 6 and 7.
                // With Ddd 2 and a limit of 1 the answer drops to 0, so no neighbour is used.
                if (Ddd > ((int)(iNoDays) * iDaysToDHM[iNoCase - 5])) 
                    LL = 0;

                break;
        }
        return LL;
    }
    /// <summary>
    /// Draws the whole map either to the canvas or, with ToCanvas false, with offsets set on
    /// DXFR14Form. pMapOfPjs is the list head that holds the shared scale and margins, and the
    /// buildings follow from Next.
    /// </summary>
    public void DrawBuildings(bool ToCanvas, bool bClear, int Mw, int Mh, bool Deleted, bool Rotation, bool DrawAllPoints, bool bBackGround, TMapOfBuilding pMapOfPjs, TVertix pPositionPoints, int iCof)
    {//iCof-书写的符号的高度与字体的比例
        TMapOfBuilding pNow;
        TMapOfBuilding pToNow;
        TTriangle pNowTriangle = null;

        if(bClear)
            pMapOfPjs.Canvas.Clear(Color.White);
        // Background drawing uses the unrotated layout, and the same rule holds inside
        // GetScaleToDrawBuildings.
        if (bBackGround)
            Rotation = false;
        // A scale of almost zero means there is no usable layout yet, so a full recompute in mode
        // 0 is forced.
        if (pMapOfPjs.fMapScale < 0.0000001)
            pMapOfPjs.iDealWithScale = 0;
        // An iDealWithScale below 0 reuses the previous extents, margins and scale.
        if (pMapOfPjs.iDealWithScale >= 0)
            GetScaleToDrawBuildings(Mw, Mh, Rotation, DrawAllPoints, bBackGround, pMapOfPjs);
        AdjustDrawingRect(Mw, Mh, pMapOfPjs, !bBackGround);
        if (!ToCanvas)
        {

            pMapOfPjs.DXFR14Form.AdjustScale = pMapOfPjs.fMapScale;
            pMapOfPjs.DXFR14Form.fOffsetX = 0;
            pMapOfPjs.DXFR14Form.fOffsetY = 0;
            // The offsets are the map coordinates at pixel 0. With fMinMapX 1000, iInnerLeft 50
            // and scale 0.5, fOffsetX is 1000 - 100 = 900. The Y offset is taken from the bottom
            // margin, iHeight minus iInnerBottom.
            pMapOfPjs.DXFR14Form.fOffsetX = pMapOfPjs.fMinMapX - ((float)(pMapOfPjs.iInnerLeft) / pMapOfPjs.fMapScale);
            pMapOfPjs.DXFR14Form.fOffsetY = pMapOfPjs.fMinMapY - ((float)(pMapOfPjs.iHeight - pMapOfPjs.iInnerBottom) / pMapOfPjs.fMapScale);
        }
        // SEtMapOfBuildings runs for every building before any drawing, so the background and the
        // marks see all building state already set.
        pNow = pMapOfPjs.Next;
        while (pNow != null)
        {
            SEtMapOfBuildings(pMapOfPjs,pNow);
            pNow = pNow.Next;
        }
        if (bBackGround)
            DrawingTheBackGround(ToCanvas,pMapOfPjs);
        // pToNow starts at the first entry, so entries that come before any building with ID under
        // 4 still get an origin.
        pNow = pMapOfPjs.Next;
        pToNow = pNow;
        while (pNow != null)
        {
            // Entries with IDs 0 to 3 draw an outline and a name. Their triangle net and origin
            // are kept for the entries that follow.
            if (pNow.pBuilding.ThisData.BuildingID < 4)
            {
                pToNow = pNow;
                pNowTriangle = pNow.pTriangleNetOfBuilding;
                if (pNow.CurveMapCfg.ThisCfg.m_bDrawBuildingOutLine)
                    DrawingTheBorderOfBuilding(ToCanvas,pNow);
                if (pNow.CurveMapCfg.ThisCfg.m_bDrawBuildingName)
                    DrawingNameInBuilding(ToCanvas,pNow);
            }
            // Every entry except IDs 1 and 2 draws its settlement marks with the origin and
            // triangle net of the latest entry whose ID is under 4. The triangle net is still null
            // if no such entry came first.
            if (pNow.pBuilding.ThisData.BuildingID != 1 && pNow.pBuilding.ThisData.BuildingID != 2)
            {
                pNow.fX0 = pToNow.fX0;
                pNow.fY0 = pToNow.fY0;
                DrawingSettlementNameAndMarks(ToCanvas, pNow, pNowTriangle, pPositionPoints);
            }
            pNow = pNow.Next;
        }
        // Deleting comes after all drawing, because the marks loop above still reads the triangle
        // nets and point lists.
        if (Deleted)
        {
            pNow = pMapOfPjs.Next;
            while (pNow != null)
            {
                pNow.pTriangleNetOfBuilding = DeleteTriangles(pNow.pTriangleNetOfBuilding);
                pNow.pBorderOfBuilding = DeleteVertixes(pNow.pBorderOfBuilding);
                pNow.pSettlementPoints = DeleteVertixes(pNow.pSettlementPoints);
                pNow = pNow.Next;
            }
        }
        DrawingMapNameAndNotes(ToCanvas, pMapOfPjs, iCof);
        // The direction mark sits to the right of the inner area by fMaxMapBorderX minus 30, and
        // inside the top margin. GetScaleToDrawBuildings keeps that margin at 56 or more when
        // m_bYMark is set.
        if (pMapOfPjs.CurveMapCfg.ThisCfg.m_bYMark)
            DrawingCoordDirectionMark( ToCanvas,
                pMapOfPjs.iInnerRight + pMapOfPjs.fMaxMapBorderX - 30 ,
                pMapOfPjs.iInnerTop - (pMapOfPjs.fMinMapBorderY - 45) / 2 - 28, Rotation, pMapOfPjs);
        // Later calls skip the scale pass until iDealWithScale is set to 0 or above again, or
        // until fMapScale drops under 1e-7.
        pMapOfPjs.iDealWithScale = -1;
    }
    /// <summary>
    /// Fills one note with its value, time number, name, point data and fh0 value.
    /// </summary>
    public void SetAMapNotes(TMapNotes MapNotes, double v, int t,string n,TSettlementPointData p,double h)
    {
        MapNotes.fValue = v; MapNotes.iTimes = t; MapNotes.cName = n; MapNotes.PData = p;MapNotes.fh0 = h;
    }
    public void SetAMapNotes(TMapNotes To,TMapNotes From)
    {
        To.fValue = From.fValue; To.cName = From.cName; To.iTimes = From.iTimes; To.PData = From.PData;To.fh0 = From.fh0;
    }
    /// <summary>
    /// Mode 0 or 1 of iDealWithScale rebuilds the map and building extents; mode 0 or 2 rebuilds
    /// the margins and scale. The margins, in pixels, are ss2 at left and right, hh2 at the top and
    /// hh at the bottom.
    /// </summary>
    public void GetScaleToDrawBuildings(int Mw, int Mh, bool Rotation, bool DrawAllPoints, bool bBackGround, TMapOfBuilding pMapOfPjs)
    {//bDrawAllPoints=true   在设置比例尺时沉降面的状态不影响高程的计算
        //bBackGround = true     同Rotation=false
        int ss, ss2, hh, hh2;
        int[] iiii = new int[20];
        TMapOfBuilding cNow;
        double dX, dY;
        string s;
        TVertix cVer;

        if (pMapOfPjs.iDealWithScale == 0 || pMapOfPjs.iDealWithScale == 1)
        {//极限范围与比例
            // The map extents start at sentinels of plus and minus 99999999. A value still beyond
            // 99999990 after the loop is treated below as never set.
            pMapOfPjs.fMinMapX = 99999999.0; pMapOfPjs.fMaxMapX = -99999999.0;
            pMapOfPjs.fMinMapY = 99999999.0; pMapOfPjs.fMaxMapY = -99999999.0;
            pMapOfPjs.fY0 = 0;pMapOfPjs.fX0 = 0;
            cNow = pMapOfPjs.Next;
            while (cNow != null)
            {
                cNow.fMinMapX = 99999999.0; cNow.fMaxMapX = -99999999.0;
                cNow.fMinMapY = 99999999.0; cNow.fMaxMapY = -99999999.0;
                // Max notes start at -99999999 and min notes at 99999999, so the first real value
                // replaces them.
                SetAMapNotes(cNow.TMap_MaxH,-99999999.0, 0," ", null, 0);
                SetAMapNotes(cNow.TMap_MinH,99999999.0, 0, " ", null, 0);
                SetAMapNotes(cNow.TMap_MaxHSpeed, -99999999.0, 0, " ", null, 0);
                SetAMapNotes(cNow.TMap_MinHSpeed, 99999999.0, 0, " ", null, 0);
                cNow.fMinH = 99999999.0; cNow.fMaxH = -99999999.0;
                // GetSpeedUnit returns the unit text and writes the speed factor into this
                // one-element array, which is then copied into fSpeedEcof.
                double[] xxx = new double[1];
                if (cNow.pBuilding.ThisData.BuildingID != 1 && cNow.pBuilding.ThisData.BuildingID != 2)
                {
                    cNow.cSpeedUnit = GetSpeedUnit(cNow.CurveMapCfg.ThisCfg.m_iSpeedUnit, cNow.CurveMapCfg.ThisCfg.m_iHUnit, xxx);
                    cNow.fSpeedEcof = xxx[0];
                }
                ReSetDrawBuildings(Rotation, DrawAllPoints, bBackGround, cNow, pMapOfPjs);
                cNow = cNow.Next;
            }
            // When there is a background and any extent is still at its sentinel, the extents come
            // from the first layer entity's position data: x and y as maximum, u and v as minimum.
            // This happens only when the DXF map has entries.
            if (bBackGround && (
                System.Math.Abs(pMapOfPjs.fMinMapX) > 99999990.0 || System.Math.Abs(pMapOfPjs.fMaxMapX) > 99999990.0 ||
                System.Math.Abs(pMapOfPjs.fMinMapY) > 99999990.0 || System.Math.Abs(pMapOfPjs.fMaxMapY) > 99999990.0))
                if (pMapOfPjs.pProject.pDxfMap.Next != null)
                {
                    pMapOfPjs.fMaxMapX = pMapOfPjs.pProject.pDxfMap.LayerEntities.PositionData.ThisData.x;
                    pMapOfPjs.fMaxMapY = pMapOfPjs.pProject.pDxfMap.LayerEntities.PositionData.ThisData.y;
                    pMapOfPjs.fMinMapX = pMapOfPjs.pProject.pDxfMap.LayerEntities.PositionData.ThisData.u;
                    pMapOfPjs.fMinMapY = pMapOfPjs.pProject.pDxfMap.LayerEntities.PositionData.ThisData.v;
                }
        }
        if (pMapOfPjs.iDealWithScale == 0 || pMapOfPjs.iDealWithScale == 2)
        {
            // The base margin, used for all sides, is the largest point mark plus the name font
            // size. The outline width is added, and the left, right and bottom margins then start
            // equal to the top one.
            ss = GetMaxPointsMarkSize(pMapOfPjs) + pMapOfPjs.CurveMapCfg.ThisCfg.m_iNameFontSize;
            ss2 = ss; hh2 = ss2; hh = ss2;
            if (pMapOfPjs.CurveMapCfg.ThisCfg.m_bOutLine)
                hh2 = hh2 + pMapOfPjs.CurveMapCfg.ThisCfg.m_iOutLineWidth;
            ss2 = hh2; hh = hh2;
            // Font heights are measured on a short sample string. m_font is left holding the note
            // font, which the width pass below measures with.
            m_font = new Font(FromBytesToString(pMapOfPjs.CurveMapCfg.ThisCfg.m_cNameFontName), ((float)(pMapOfPjs.CurveMapCfg.ThisCfg.m_iNameFontSize)));
            m_fontSize = pMapOfPjs.Canvas.MeasureString("字体", m_font);
            pMapOfPjs.iNameFontHeight = ((int)System.Math.Abs(m_fontSize.Height));
            // The top margin gains 2.5 name-font heights for the map title, and the bottom gains
            // 1.2 note-font heights for the scale line. Each applies when that item is shown or
            // the map type is 0.
            if (pMapOfPjs.CurveMapCfg.ThisCfg.m_bMapName || pMapOfPjs.iMapType == 0)
                hh2 = hh2 + (int)(2.5 * pMapOfPjs.iNameFontHeight);

            m_font = new Font(FromBytesToString(pMapOfPjs.CurveMapCfg.ThisCfg.m_cNoteFontName), ((float)(pMapOfPjs.CurveMapCfg.ThisCfg.m_iNoteFontSize)));
            m_fontSize = pMapOfPjs.Canvas.MeasureString("字体", m_font);
            pMapOfPjs.iNoteFontHeight = ((int)System.Math.Abs(m_fontSize.Height));
            if (pMapOfPjs.CurveMapCfg.ThisCfg.m_bMapScale || pMapOfPjs.iMapType == 0)
                hh = hh + (int)(1.2 * pMapOfPjs.iNoteFontHeight);
            // Each kind of point label placed outside the border (names, heights, speeds) adds one
            // note row to both top and bottom, however many buildings ask for it. Names on two
            // buildings and speeds on one give 2 rows.
            if (pMapOfPjs.iMapType >= 0)
            {//先估计图下面点坐标所占用的高度
                int iiii0 = 0;
                int iihP = 0;
                int iispsp = 0;
                cNow = pMapOfPjs.Next;
                while (cNow != null)
                {
                    if (cNow.pBuilding.ThisData.BuildingID != 1 && cNow.pBuilding.ThisData.BuildingID != 2)
                        if (cNow.CurveMapCfg.ThisCfg.m_bPositionOutOfBorder)
                        {
                            if (cNow.CurveMapCfg.ThisCfg.m_bPointsName)
                                iiii0++;
                            if (cNow.CurveMapCfg.ThisCfg.m_bPointsH)
                                iihP++;
                            if (cNow.CurveMapCfg.ThisCfg.m_bPointsSpeed)
                                iispsp++;
                        }
                    cNow = cNow.Next;
                }
                if (iiii0 > 0)
                    iiii0 = 1;
                if (iihP > 0)
                    iiii0++;
                if (iispsp > 0)
                    iiii0++;
                hh = hh + iiii0 * pMapOfPjs.iNoteFontHeight;
                hh2 = hh2 + iiii0 * pMapOfPjs.iNoteFontHeight;

                iiii0 = 0;
                for (int iM = 0; iM < 20; iM++)
                    iiii[iM] = 0;
                cNow = pMapOfPjs.Next;
                while (cNow != null)
                {
                    // Counts note lines per BuildingID in iiii: one each for the date or days
                    // line, the height line and the speed line, so at most 3 per building.
                    // BuildingID must be under 20 to index the array.
                    if (cNow.pBuilding.ThisData.BuildingID != 1 && cNow.pBuilding.ThisData.BuildingID != 2)
                        if (cNow.pSettlementPoints.Next != null)
                        {
                            if (cNow.CurveMapCfg.ThisCfg.m_bTimesDate || cNow.CurveMapCfg.ThisCfg.m_bTimesDays)
                                iiii[cNow.pBuilding.ThisData.BuildingID] = iiii[cNow.pBuilding.ThisData.BuildingID] + 1;
                            if (cNow.CurveMapCfg.ThisCfg.m_bMaxH || cNow.CurveMapCfg.ThisCfg.m_bMinH)
                                iiii[cNow.pBuilding.ThisData.BuildingID] = iiii[cNow.pBuilding.ThisData.BuildingID] + 1;
                            if (cNow.CurveMapCfg.ThisCfg.m_bMaxSpeed || cNow.CurveMapCfg.ThisCfg.m_bMinSpeed)
                                iiii[cNow.pBuilding.ThisData.BuildingID] = iiii[cNow.pBuilding.ThisData.BuildingID] + 1;
                        }
                    cNow = cNow.Next;
                }
                // Bucket 13 is merged into bucket 0, and each bucket counts at most 3 lines.
                // Buckets of 5 and 2 give 3 + 2 = 5 lines, so hh grows by 1.2 × 5.5 = 6.6 note
                // heights.
                iiii0 = 0; iiii[0] = iiii[0] + iiii[13]; iiii[13] = 0;
                for (iihP = 0; iihP < 20; iihP++)
                    if (iiii[iihP] > 3)
                        iiii0 = iiii0 + 3;
                    else
                        iiii0 = iiii0 + iiii[iihP];
                hh = hh + (int)(1.2 * (iiii0 + 0.5) * pMapOfPjs.iNoteFontHeight);
                cNow = pMapOfPjs.Next;
                // A building showing from-to dates adds one line when its dates were shifted and
                // its map type is 0, 4 or 5. It adds one more per settlement point with a from-to
                // year, but only when both its start and end TimesN are nonzero.
                while (cNow != null)
                {
                    iiii0 = 0;
                    if (cNow.pBuilding.ThisData.BuildingID != 1 && cNow.pBuilding.ThisData.BuildingID != 2)
                        if (cNow.CurveMapCfg.ThisCfg.m_bFromToDateOfBuildings)
                        {
                            if (cNow.bWithDifferentDate)
                                if (cNow.iMapType == 0 || cNow.iMapType == 4 || cNow.iMapType == 5)
                                    iiii0++;
                            if (cNow.iStartHTimes != 0 && cNow.iToTimes != 0)
                            {
                                cVer = cNow.pSettlementPoints.Next;
                                while (cVer != null)
                                {
                                    if (cVer.iFromToDate[0] != 0)
                                        iiii0++;
                                    cVer = cVer.Next;
                                }
                            }

                            hh = hh + (int)(1.2 * iiii0 * pMapOfPjs.iNoteFontHeight);
                        }
                    cNow = cNow.Next;
                }
                // Each building with labels outside the border widens the side margin by its
                // widest label plus 2 pixels. The candidates are the max height with "S:", the max
                // speed with its unit, and the name taken from the max-height note.
                cNow = pMapOfPjs.Next;
                while (cNow != null)
                {//预计宽度
                    if (cNow.pBuilding.ThisData.BuildingID != 1 && cNow.pBuilding.ThisData.BuildingID != 2)
                        if (cNow.CurveMapCfg.ThisCfg.m_bPositionOutOfBorder)
                        {
                            iiii0 = 0;
                            if (cNow.CurveMapCfg.ThisCfg.m_bPointsH)
                            {
                                s = MyFloatToStr00(cNow.TMap_MaxH.fValue, 1, cNow.CurveMapCfg.ThisCfg.m_iHDot);
                                s = s + "S:";
                                m_fontSize = pMapOfPjs.Canvas.MeasureString(s, m_font);
                                if (m_fontSize.Width > iiii0) iiii0 = (int)(m_fontSize.Width);
                            }
                            if (cNow.CurveMapCfg.ThisCfg.m_bPointsSpeed)
                            {
                                s = MyFloatToStr00(cNow.TMap_MaxHSpeed.fValue, 1, cNow.CurveMapCfg.ThisCfg.m_iSpeedDot);
                                s = s + cNow.cSpeedUnit;
                                m_fontSize = pMapOfPjs.Canvas.MeasureString(s, m_font);
                                if (m_fontSize.Width > iiii0) iiii0 = (int)(m_fontSize.Width);
                            }
                            if (cNow.CurveMapCfg.ThisCfg.m_bPointsName)
                            {
                                // A max height still at its sentinel has no name to measure, so
                                // the width of five spaces is used instead.
                                if (System.Math.Abs(cNow.TMap_MaxH.fValue) > 99999990.0)
                                {
                                    m_fontSize = pMapOfPjs.Canvas.MeasureString("     ", m_font);
                                    if (m_fontSize.Width > iiii0) iiii0 = (int)(m_fontSize.Width);
                                }
                                else
                                {
                                    m_fontSize = pMapOfPjs.Canvas.MeasureString(cNow.TMap_MaxH.cName, m_font);
                                    if (m_fontSize.Width > iiii0) iiii0 = (int)(m_fontSize.Width);
                                }
                            }
                            ss2 = ss2 + iiii0 + 2;
                        }
                    cNow = cNow.Next;
                }
            }
            // The direction mark drawn by DrawBuildings needs a top margin of at least 56 pixels.
            if (pMapOfPjs.CurveMapCfg.ThisCfg.m_bYMark)
                if (hh2 < 56)
                    hh2 = 56;
            pMapOfPjs.fMinMapBorderX = ss2; pMapOfPjs.fMaxMapBorderX = ss2;
            pMapOfPjs.fMinMapBorderY = hh2; pMapOfPjs.fMaxMapBorderY = hh;
            pMapOfPjs.iInnerLeft = ss2; pMapOfPjs.iInnerRight = Mw - pMapOfPjs.iInnerLeft;
            pMapOfPjs.iInnerTop = hh2; pMapOfPjs.iInnerBottom = Mh - hh;


            // A flat extent under 0.0001 would divide by almost zero, so the inner size divided by
            // 100 is used as the scale instead.
            if (System.Math.Abs(pMapOfPjs.fMaxMapX - pMapOfPjs.fMinMapX) < 0.0001)
                dX = (pMapOfPjs.iInnerRight - pMapOfPjs.iInnerLeft) / 100.0;
            else
                dX = (double)(pMapOfPjs.iInnerRight - pMapOfPjs.iInnerLeft) / (pMapOfPjs.fMaxMapX - pMapOfPjs.fMinMapX);

            if (System.Math.Abs(pMapOfPjs.fMaxMapY - pMapOfPjs.fMinMapY) < 0.0001)
                dY = (pMapOfPjs.iInnerBottom - pMapOfPjs.iInnerTop) / 100.0;
            else
                dY = (double)(pMapOfPjs.iInnerBottom - pMapOfPjs.iInnerTop) / (pMapOfPjs.fMaxMapY - pMapOfPjs.fMinMapY);
            // The smaller of the two axis scales keeps the map inside both directions. An inner
            // area of 800 by 600 pixels over extents of 400 by 500 gives 2 and 1.2, so 1.2 is
            // used. The lowest scale allowed is 0.001.
            pMapOfPjs.fMapScale = dX; if (dX > dY) pMapOfPjs.fMapScale = dY;
            if (pMapOfPjs.fMapScale < 0.001) pMapOfPjs.fMapScale = 0.001;
            pMapOfPjs.iHorzScrollBarPosition = 0; pMapOfPjs.iVertScrollBarPosition = 0;
            // The inner right and bottom edges are pulled in to the map's drawn size. With scale
            // 1.2 and an X extent of 400, iInnerRight becomes iInnerLeft + 480.
            hh = (int)((pMapOfPjs.fMaxMapX - pMapOfPjs.fMinMapX) * pMapOfPjs.fMapScale);
            pMapOfPjs.iInnerLeft = ss2; pMapOfPjs.iInnerRight = hh + pMapOfPjs.iInnerLeft;
            hh = (int)((pMapOfPjs.fMaxMapY - pMapOfPjs.fMinMapY) * pMapOfPjs.fMapScale);
            pMapOfPjs.iInnerTop = hh2; pMapOfPjs.iInnerBottom = hh + pMapOfPjs.iInnerTop;
        }

    }



    }

}
