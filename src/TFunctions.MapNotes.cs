/*
 * Draws the axis notes of a settlement map and the marks of each measured point, either onto a
 * GDI+ canvas or as DXF text, flipping y as MapPs.iHeight - y for DXF. DrawingMapNote lays out the
 * height-axis numbers, the optional load-count numbers above the plot, the date labels along the
 * top and the rotated side labels. It gets each date label from GetDateNote100 and places it with
 * DrawADateTextOnGrid. GetDateNote100 advances MapPs.iCurrentDay and MapPs.iCurrentDays on every
 * call, so labels must be requested left to right from a reset start. Rotations are set on the
 * canvas Transform and stay in force until reset, and DrawingMapNote resets it to identity before
 * returning.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Settlement10x {
    partial class TFunctions {
        /// <summary>
        /// iKey selects the direction of the height axis: 0 grows downward from iInnerTop, and any
        /// other value grows upward from iInnerBottom. MapPs.iInnerTop is lowered by the load-count
        /// band while the date labels are drawn and restored near the end, so every label drawn in
        /// between sits above that band.
        /// </summary>
        public void DrawingMapNote(bool ToCanvas, int iKey, TCommonMessage Cmg, TMapParameters MapPs) {
            int i;
            int j;
            int w;
            int x;
            int y;
            int z;
            int v = 0;
            string cd = " ";
            int iTU;
            TTimesDate CurrTimesDate;

            // One matrix is reused for every rotated label, and each use calls Reset first so
            // rotations never stack.
            Matrix matrix = new Matrix();
            PointF centerpoint;
            // Time unit of the current building's time scale (0, 1 or 2), which picks the label
            // format when the date type is 6.
            int iTimeUnit = GetDateTimeUnit(GetTCB(Cmg.CurrentBuilding, Cmg.CurrentBuildingLayer).BuildingTimesDate);

            m_font = new Font(FromBytesToString(MapPs.LineMapCfg.ThisCfg.m_cOtherFontName), MapPs.LineMapCfg.ThisCfg.m_iOtherFontSize);

            m_pen.Color = Color.Black;
            m_pen.Width = 1;

            // 高度轴坐标数字
            j = (int)(MapPs.iMaxH - MapPs.iMinH + 1);
            // Converts the lowest raw height into display units and rounds it. For example, with a
            // unit factor of 10 and iMinH = -300, the result is (int)(300 * 10 / 1000 + 0.5) = 3,
            // which the next line negates to -3.
            v = (int)(Math.Abs(MapPs.iMinH) * fUnitParameter[MapPs.LineMapCfg.ThisCfg.m_iMapNoteHUnit] / 1000 + 0.5);
            if (MapPs.iMinH < 0.00001) v = -v;
            // The step is the label interval converted back to raw units: with interval 1 and
            // factor 10 it is 1 * 1000 / 10 = 100. It is truncated to int, so the interval must
            // map to at least one raw unit for the loop to advance.
            for (i = 0; i < j; i += (int)(MapPs.LineMapCfg.ThisCfg.m_iMapNoteHIntever * 1000.0 / fUnitParameter[MapPs.LineMapCfg.ThisCfg.m_iMapNoteHUnit])) {
                if (iKey == 0)
                    y = (int)(i * MapPs.fDrawingScaleH + MapPs.iInnerTop);
                else
                    y = (int)(MapPs.iInnerBottom - i * MapPs.fDrawingScaleH);
                m_fontSize = MapPs.Canvas.MeasureString(v.ToString(), m_font);
                w = (int)m_fontSize.Width;
                // Right-aligns each number so it ends 3 pixels left of the plot border.
                x = MapPs.iInnerLeft - w - 3;
                // Labels are centred on their tick by rising half a font height. The one exception
                // is the first label when the load-count axis is shown; it stays below its tick so
                // it does not collide with the load-count label at the same y.
                if (i != 0 || !MapPs.LineMapCfg.ThisCfg.m_bLoadsLine || !MapPs.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                    y -= MapPs.iNoteFontHeight / 2;
                if (ToCanvas)
                    TextOutA(MapPs.Canvas, v.ToString(), x, y);
                else
                    MapPs.DXFR14Form.TextToDxf(x, MapPs.iHeight - y, 8, v.ToString());
                // v counts in display units while i counts in raw units, so the two stay in step
                // label by label.
                v += MapPs.LineMapCfg.ThisCfg.m_iMapNoteHIntever;
            }
            // 加载次数坐标数字
            iTU = 0;
            if (MapPs.LineMapCfg.ThisCfg.m_bLoadsLine && MapPs.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly) {
                // Pixel height of the load-count band stacked above iInnerTop. It is used to shift
                // iInnerTop and is undone at the end.
                iTU = (int)((MapPs.iMaxT - MapPs.iMinT) * MapPs.fDrawingScaleT);
                j = (int)(MapPs.iMaxT - MapPs.iMinT + 1);
                v = (int)MapPs.iMinT;
                for (i = 0; i < j; i += MapPs.LineMapCfg.ThisCfg.m_iMapNoteTIntever) {
                    // Load counts rise upward from iInnerTop, whatever the value of iKey.
                    y = (int)(MapPs.iInnerTop - i * MapPs.fDrawingScaleT);
                    m_fontSize = MapPs.Canvas.MeasureString(v.ToString(), m_font);
                    w = (int)m_fontSize.Width;
                    x = MapPs.iInnerLeft - w - 3;
                    // The first count rises a full font height so it clears the top height label,
                    // which was left below its tick above.
                    if (i == 0)
                        y -= MapPs.iNoteFontHeight;
                    else
                        y -= MapPs.iNoteFontHeight / 2;
                    if (ToCanvas)
                        TextOutA(MapPs.Canvas, v.ToString(), x, y);
                    else
                        MapPs.DXFR14Form.TextToDxf(x, MapPs.iHeight - y, 8, v.ToString());
                    v += MapPs.LineMapCfg.ThisCfg.m_iMapNoteTIntever;
                }
                // Moves the top border up past the load band so the date labels that follow are
                // drawn above it.
                MapPs.iInnerTop -= iTU;
            }
            // 边界线数字
            if (MapPs.LineMapCfg.ThisCfg.m_iMapNoteDateType != 6) {
                // Start-date label at the left border, built from the full iFromDay date. Type 6
                // skips it because its labels come from the measurement list.
                cd = GetDateString0(MapPs.LineMapCfg.ThisCfg.m_iMapNoteDateType, MapPs.iFromDay, iTimeUnit);
                if (MapPs.LineMapCfg.ThisCfg.m_iMapNoteDateDirection == 0) {
                    m_fontSize = MapPs.Canvas.MeasureString(cd, m_font);
                    w = (int)m_fontSize.Width;													// 字符串长度，以象素计
                    x = MapPs.iInnerLeft - w / 2;
                    // Horizontal text goes 2.2 font heights above the border, one row above the
                    // tick labels at 1.2, and is centred on iInnerLeft.
                    y = (int)(MapPs.iInnerTop - 2.2 * (MapPs.iNoteFontHeight));
                }
                else {
                    x = (int)(MapPs.iInnerLeft - 1.5 * (MapPs.iNoteFontHeight));
                    y = (int)(MapPs.iInnerTop - 1.2 * (MapPs.iNoteFontHeight));
                    centerpoint = new PointF(x, y);
                    matrix.Reset();
                    // The configured direction is negated for the canvas rotation but passed
                    // unchanged to the DXF writer.
                    matrix.RotateAt(-MapPs.LineMapCfg.ThisCfg.m_iMapNoteDateDirection, centerpoint);
                    MapPs.Canvas.Transform = matrix;
                }
                if (ToCanvas)
                    TextOutA(MapPs.Canvas, cd, x, y);
                else
                    MapPs.DXFR14Form.TextWithRotationToDxf(x, MapPs.iHeight - y, 8, cd, MapPs.LineMapCfg.ThisCfg.m_iMapNoteDateDirection);
            }

            // 绘制要显示的日期
            for (i = 0; i < 5; i++)
                MapPs.iCurrentDay[i] = MapPs.iFromDay[i];
            // iCurrentDay (year, month, day, hour, minute, in the order TwoDays receives them) and
            // iCurrentDays are the running state that GetDateNote100 advances. Both start at the
            // left edge.
            MapPs.iCurrentDays = MapPs.iDay0;
            if (MapPs.LineMapCfg.ThisCfg.m_iMapNoteDateType == 6) {
                // Type 6 puts one label at the offset of each measurement time in the linked list,
                // skipping its head node. Only entries whose TimesN lies in [iFromTimes, iToTimes]
                // are used.
                CurrTimesDate = MapPs.TimesDate.Next;
                while (CurrTimesDate != null) {
                    if (CurrTimesDate.ThisTD.TimesN >= MapPs.iFromTimes && CurrTimesDate.ThisTD.TimesN <= MapPs.iToTimes) {
                        MapPs.iCurrentDays = MapPs.iDay0;
                        // Offset of this measurement from the map start, used both as the x
                        // position and as the amount GetDateNote100 adds to the date.
                        j = TwoDays(true, CurrTimesDate.ThisTD.Year, CurrTimesDate.ThisTD.Month,
                                CurrTimesDate.ThisTD.Day, CurrTimesDate.ThisTD.cHour, CurrTimesDate.ThisTD.cMinute,
                                MapPs.iFromDay[0], MapPs.iFromDay[1], MapPs.iFromDay[2],
                                MapPs.iFromDay[3], MapPs.iFromDay[4]);
                        // The running date is reset for each entry so the label shows from-date
                        // plus this entry's offset, not a sum of earlier offsets.
                        MapPs.iCurrentDay[0] = MapPs.iFromDay[0];
                        MapPs.iCurrentDay[1] = MapPs.iFromDay[1];
                        MapPs.iCurrentDay[2] = MapPs.iFromDay[2];
                        MapPs.iCurrentDay[3] = MapPs.iFromDay[3];
                        MapPs.iCurrentDay[4] = MapPs.iFromDay[4];
                        cd = GetDateNote100(j, MapPs, iTimeUnit);
                        DrawADateTextOnGrid(ToCanvas, j, cd, MapPs);
                    }
                    CurrTimesDate = CurrTimesDate.Next;
                }
                // j now holds the offset of the last labelled measurement. If it ends before the
                // map's right edge, regular labels spaced z apart fill the rest, continuing from
                // the running date that the last entry left.
                if (j < (int)Cmg.fMaxMapWidth) {
                    z = (int)(GetMinutesOfPrefictHCof(MapPs.cUnitDaysOfPerTime) * MapPs.iDaysOfPerTime);
                    i = j + z;
                    while (i < (int)Cmg.fMaxMapWidth) {
                        cd = GetDateNote100(z, MapPs, iTimeUnit);
                        DrawADateTextOnGrid(ToCanvas, i, cd, MapPs);
                        i += z;
                    }
                    // After the loop, i is the first step at or past the edge, so the last label
                    // drawn was at i - z. Example: j = 1000, z = 500, width 2200 gives labels at
                    // 1500 and 2000, exits with i = 2500, and adds 2200 - 2500 + 500 = 200 minutes
                    // for the edge label.
                    cd = GetDateNote100((int)Cmg.fMaxMapWidth - i + z, MapPs, iTimeUnit);
                    DrawADateTextOnGrid(ToCanvas, (int)Cmg.fMaxMapWidth, cd, MapPs);
                }
            }
            else {
                // Label spacing in the same units as fMaxMapWidth: the type's factor times the
                // configured interval. Each GetDateNote100 call adds z to the running date, so the
                // labels show z, 2z and so on past the start.
                z = GetMapNoteDateInteverCof(MapPs.LineMapCfg.ThisCfg.m_iMapNoteDateType) * MapPs.LineMapCfg.ThisCfg.m_iMapNoteDateIntever;
                v = z;
                j = (int)Cmg.fMaxMapWidth;
                for (i = z; i < j; i += z) {
                    cd = GetDateNote100(z, MapPs, iTimeUnit);
                    DrawADateTextOnGrid(ToCanvas, i, cd, MapPs);
                    v += z;
                }
                // Relative types 5, 9 and 12 also print the start and end values at the two
                // borders, with a day, hour or minute suffix.
                if (MapPs.LineMapCfg.ThisCfg.m_iMapNoteDateType == 5 || MapPs.LineMapCfg.ThisCfg.m_iMapNoteDateType == 9 || MapPs.LineMapCfg.ThisCfg.m_iMapNoteDateType == 12) {
                    switch (MapPs.LineMapCfg.ThisCfg.m_iMapNoteDateType) {
                        case 5:
                            // iDay0 is treated as minutes here. For example, iDay0 = 2880 prints 2
                            // with the day suffix.
                            cd = (MapPs.iDay0 / 1440).ToString() + "(天)";
                            break;
                        case 9:
                            cd = (MapPs.iDay0 / 60).ToString() + "(小时)";
                            break;
                        case 12:
                            cd = MapPs.iDay0.ToString() + "(分钟)";
                            break;
                    }
                    if (MapPs.LineMapCfg.ThisCfg.m_iMapNoteDateDirection == 0) {
                        m_fontSize = MapPs.Canvas.MeasureString(cd, m_font);
                        y = (int)(MapPs.iInnerTop - 1.2 * (MapPs.iNoteFontHeight));
                        w = (int)m_fontSize.Width;													// 字符串长度，以象素计
                        // Horizontal relative labels start at the border rather than being centred
                        // on it.
                        x = MapPs.iInnerLeft;
                    }
                    else {
                        x = MapPs.iInnerLeft - MapPs.iNoteFontHeight / 2;
                        y = (int)(MapPs.iInnerTop - 1.2 * (MapPs.iNoteFontHeight));
                        centerpoint = new PointF(x, y);
                        matrix.Reset();
                        matrix.RotateAt(-MapPs.LineMapCfg.ThisCfg.m_iMapNoteDateDirection, centerpoint);
                        MapPs.Canvas.Transform = matrix;
                    }
                    if (ToCanvas)
                        TextOutA(MapPs.Canvas, cd, x, y);
                    else
                        MapPs.DXFR14Form.TextWithRotationToDxf(x, MapPs.iHeight - y, 8, cd, MapPs.LineMapCfg.ThisCfg.m_iMapNoteDateDirection);

                    switch (MapPs.LineMapCfg.ThisCfg.m_iMapNoteDateType) {
                        case 5:
                            // The end value is the start plus the full map width. For example,
                            // width 14400 and iDay0 = 2880 print (17280 / 1440) = 12 days.
                            cd = ((j + MapPs.iDay0) / 1440).ToString() + "(天)";
                            break;
                        case 9:
                            cd = ((j + MapPs.iDay0) / 60).ToString() + "(小时)";
                            break;
                        case 12:
                            cd = (j + MapPs.iDay0).ToString() + "(分钟)";
                            break;
                    }
                    if (MapPs.LineMapCfg.ThisCfg.m_iMapNoteDateDirection == 0) {
                        m_fontSize = MapPs.Canvas.MeasureString(cd, m_font);
                        y = (int)(MapPs.iInnerTop - 1.2 * (MapPs.iNoteFontHeight));
                        w = (int)m_fontSize.Width;													// 字符串长度，以象素计
                        x = MapPs.iInnerRight;
                    }
                    else {
                        x = MapPs.iInnerRight - MapPs.iNoteFontHeight / 2;
                        y = (int)(MapPs.iInnerTop - 1.2 * (MapPs.iNoteFontHeight));
                        centerpoint = new PointF(x, y);
                        matrix.Reset();
                        matrix.RotateAt(-MapPs.LineMapCfg.ThisCfg.m_iMapNoteDateDirection, centerpoint);
                        MapPs.Canvas.Transform = matrix;
                    }
                    if (ToCanvas)
                        TextOutA(MapPs.Canvas, cd, x, y);
                    else
                        MapPs.DXFR14Form.TextWithRotationToDxf(x, MapPs.iHeight - y, 8, cd, MapPs.LineMapCfg.ThisCfg.m_iMapNoteDateDirection);
                }

                // The string is not used. The call matters because it moves iCurrentDay to the
                // right edge for the end label below. The loop advanced the date by i - z in
                // total, and this adds width - i + z: width 5000 and z 1440 exit with i = 5760,
                // and 4320 + 680 = 5000.
                cd = GetDateNote100((int)Cmg.fMaxMapWidth - i + z, MapPs, iTimeUnit);

            } // End if m_iMapNoteDateType == 6

            // 边界线数字
            if (MapPs.LineMapCfg.ThisCfg.m_iMapNoteDateType != 6) {
                // End-date label at the right border, built from the running date that now stands
                // at the map's right edge.
                cd = GetDateString0(MapPs.LineMapCfg.ThisCfg.m_iMapNoteDateType, MapPs.iCurrentDay, iTimeUnit);
                if (MapPs.LineMapCfg.ThisCfg.m_iMapNoteDateDirection == 0) {
                    m_fontSize = MapPs.Canvas.MeasureString(cd, m_font);

                    w = (int)m_fontSize.Width;													// 字符串长度，以象素计
                    x = MapPs.iInnerRight - w / 2;
                    y = (int)(MapPs.iInnerTop - 2.2 * (MapPs.iNoteFontHeight));
                }
                else {
                    // Rotated end labels sit half a font height right of the border, mirroring the
                    // left label's offset.
                    x = MapPs.iInnerRight + MapPs.iNoteFontHeight / 2;
                    y = (int)(MapPs.iInnerTop - 1.2 * (MapPs.iNoteFontHeight));
                    centerpoint = new PointF(x, y);
                    matrix.Reset();
                    matrix.RotateAt(-MapPs.LineMapCfg.ThisCfg.m_iMapNoteDateDirection, centerpoint);
                    MapPs.Canvas.Transform = matrix;
                }
                if (ToCanvas)
                    TextOutA(MapPs.Canvas, cd, x, y);
                else
                    MapPs.DXFR14Form.TextWithRotationToDxf(x, MapPs.iHeight - y, 8, cd, MapPs.LineMapCfg.ThisCfg.m_iMapNoteDateDirection);
            }

            // Restores the border lowered for the load-count band, so the side labels below use
            // the height area only.
            MapPs.iInnerTop = MapPs.iInnerTop + iTU;
            // 左面标记实体荷载次数或间歇次数或实体荷载天数或状态号
            m_fontSize = MapPs.Canvas.MeasureString(MapPs.cTableLabel, m_font);
            w = (int)m_fontSize.Width;
            // The side label column stands 3.8 font heights left of the plot, clear of the
            // right-aligned height numbers.
            x = (int)(MapPs.iInnerLeft - 3.8 * m_fontSize.Height);
            // After a -90 degree turn the text runs upward from y, so starting w/2 below the
            // middle centres it on the height axis.
            y = (MapPs.iInnerBottom + MapPs.iInnerTop + w) / 2;
            centerpoint = new PointF(x, y);
            matrix.Reset();
            matrix.RotateAt(-90, centerpoint);
            MapPs.Canvas.Transform = matrix;
            if (ToCanvas)
                TextOutA(MapPs.Canvas, MapPs.cTableLabel, x, y);
            else
                MapPs.DXFR14Form.TextWithRotationToDxf(x, MapPs.iHeight - y, 8, MapPs.cTableLabel, 90);

            // 加载次数
            if (MapPs.LineMapCfg.ThisCfg.m_bLoadsLine && MapPs.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly) {
                m_fontSize = MapPs.Canvas.MeasureString(MapPs.cTUnit, m_font);
                w = (int)m_fontSize.Width;
                // Centres the load-count caption on the band between iInnerTop - iTU and
                // iInnerTop, reusing the x of the side label.
                y = MapPs.iInnerTop - iTU / 2 + w / 2;
                centerpoint = new PointF(x, y);
                matrix.Reset();
                matrix.RotateAt(-90, centerpoint);
                MapPs.Canvas.Transform = matrix;
                if (ToCanvas)
                    TextOutA(MapPs.Canvas, MapPs.cTUnit, x, y);
                else
                    MapPs.DXFR14Form.TextWithRotationToDxf(x, MapPs.iHeight - y, 8, MapPs.cTUnit, 90);
            }

            // Back to identity so later drawing on this canvas is not rotated.
            matrix.Reset();
            MapPs.Canvas.Transform = matrix;
        }

        // 在纵轴上绘制一个日期文字
        public void DrawADateTextOnGrid(bool ToCanvas, int iDate, string cd, TMapParameters MapPs) {
            int x;
            int y;
            int w;
            Matrix matrix = new Matrix();
            // iDate is an offset along the horizontal axis, scaled by fDrawingScaleD from the left
            // border.
            x = (int)(iDate * MapPs.fDrawingScaleD + MapPs.iInnerLeft);
            if (MapPs.LineMapCfg.ThisCfg.m_iMapNoteDateDirection == 0) {
                m_fontSize = MapPs.Canvas.MeasureString(cd, m_font);
                y = (int)(MapPs.iInnerTop - 1.2 * (MapPs.iNoteFontHeight));
                w = (int)m_fontSize.Width;																		// 字符串长度，以象素计
                x -= w / 2;
            }
            else {
                // Rotated labels move left half a font height so the turned text lines up with the
                // tick. The transform is left set for the caller to reset.
                x -= MapPs.iNoteFontHeight / 2;
                y = (int)(MapPs.iInnerTop - 1.2 * (MapPs.iNoteFontHeight));
                PointF centerpoint = new PointF(x, y);
                matrix.Reset();
                matrix.RotateAt(-MapPs.LineMapCfg.ThisCfg.m_iMapNoteDateDirection, centerpoint);
                MapPs.Canvas.Transform = matrix;
            }

            // This TextOutA overload takes the coordinates before the text.
            if (ToCanvas)
                TextOutA(MapPs.Canvas, x, y, cd);
            else
                MapPs.DXFR14Form.TextWithRotationToDxf(x, MapPs.iHeight - y, 8, cd, MapPs.LineMapCfg.ThisCfg.m_iMapNoteDateDirection);
        }

        public string GetDateNote100(int iMinutes, TMapParameters MapPs, int iTimeUnit) {
            string cd = " ";
            int i;

            // Advances the shared running date by iMinutes before formatting, so each call builds
            // on the previous one. The same date must not be requested twice.
            DateAddMinutes(iMinutes, 2, MapPs.iCurrentDay);
            i = MapPs.LineMapCfg.ThisCfg.m_iMapNoteDateType;
            switch (i) {
                case 0:
                    cd = MapPs.iCurrentDay[0].ToString("d4") + "." + MapPs.iCurrentDay[1].ToString("d2") + "." + MapPs.iCurrentDay[2].ToString("d2");
                    break;
                case 1:
                    cd = MapPs.iCurrentDay[0].ToString("d4") + "." + MapPs.iCurrentDay[1].ToString("d2");
                    break;
                case 2:
                    cd = MapPs.iCurrentDay[1].ToString("d2") + "." + MapPs.iCurrentDay[2].ToString("d2");
                    break;
                case 3:
                    cd = MapPs.iCurrentDay[0].ToString("d4");
                    break;
                case 4:
                    cd = MapPs.iCurrentDay[1].ToString("d2");
                    break;
                case 5:
                    // Types 5, 9 and 12 show an accumulated count rather than a calendar field.
                    // For types 5 and 9 it is divided by an entry of iDaysToDHM.
                    MapPs.iCurrentDays = MapPs.iCurrentDays + iMinutes;
                    cd = (MapPs.iCurrentDays / iDaysToDHM[0]).ToString();
                    break;
                case 6:
                    // Type 6 follows the building's time unit: unit 0 shows the date, unit 1 adds
                    // the hour, and unit 2 shows day, hour and minute.
                    switch (iTimeUnit) {
                        case 0:
                            cd = MapPs.iCurrentDay[0].ToString("d4") + "." + MapPs.iCurrentDay[1].ToString("d2") + "." + MapPs.iCurrentDay[2].ToString("d2");
                            break;
                        case 1:
                            cd = MapPs.iCurrentDay[1].ToString("d2") + "." + MapPs.iCurrentDay[2].ToString("d2") + "_" + MapPs.iCurrentDay[3].ToString("d2");
                            break;
                        case 2:
                            cd = MapPs.iCurrentDay[2].ToString("d2") + "_" + MapPs.iCurrentDay[3].ToString("d2") + ":" + MapPs.iCurrentDay[4].ToString("d2");
                            break;
                    }
                    break;
                case 7:
                    cd = MapPs.iCurrentDay[1].ToString("d2") + "." + MapPs.iCurrentDay[2].ToString("d2") + "_" + MapPs.iCurrentDay[3].ToString("d2");
                    break;
                case 8:
                    cd = MapPs.iCurrentDay[2].ToString("d2") + "_" + MapPs.iCurrentDay[3].ToString("d2");
                    break;
                case 9:
                    MapPs.iCurrentDays = MapPs.iCurrentDays + iMinutes;
                    cd = (MapPs.iCurrentDays / iDaysToDHM[1]).ToString();
                    break;
                case 10:
                    cd = MapPs.iCurrentDay[2].ToString("d2") + "_" + MapPs.iCurrentDay[3].ToString("d2") + ":" + MapPs.iCurrentDay[4].ToString("d2");
                    break;

                case 11:
                    cd = MapPs.iCurrentDay[3].ToString("d2") + ":" + MapPs.iCurrentDay[4].ToString("d2");
                    break;

                case 12:
                    MapPs.iCurrentDays = MapPs.iCurrentDays + iMinutes;
                    cd = MapPs.iCurrentDays.ToString();
                    break;
            } // End switch

            // Returns a single space when the type, or the time unit under type 6, matches no
            // case.
            return cd;
        }

        /*
        下标构造:
        GetDateString0(iMapNoteDateType . 单位/类型, iTimeUnit 时标中使用的单位)
        */
        public string GetDateString0(int iMapNoteDateType, int[] iDate, int iTimeUnit) {
            String cd = "";
            int i;
            i = iMapNoteDateType;
            // Builds the full date for a border label, with precision chosen by type: hour for 7
            // to 9, minute for 10 to 12, and day for any other type except 6. iDate must hold five
            // fields for the hour and minute cases.
            switch (i) {				// 根据数字类型进行选择
                case 7:
                case 8:
                case 9:
                    cd = iDate[0].ToString("d4") + "." + iDate[1].ToString("d2") + "." + iDate[2].ToString("d2") + "_" + iDate[3].ToString("d2");
                    break;
                case 10:
                case 11:
                case 12:
                    cd = iDate[0].ToString("d4") + "." + iDate[1].ToString("d2") + "." + iDate[2].ToString("d2") + "_" + iDate[3].ToString("d2") + ":" + iDate[4].ToString("d2");
                    break;
                // An unmatched time unit leaves the empty string.
                case 6:
                    switch (iTimeUnit) {
                        case 0:
                            cd = iDate[0].ToString("d4") + "." + iDate[1].ToString("d2") + "." + iDate[2].ToString("d2");
                            break;
                        case 1:
                            cd = iDate[0].ToString("d4") + "." + iDate[1].ToString("d2") + "." + iDate[2].ToString("d2") + "_" + iDate[3].ToString("d2");
                            break;
                        case 2:
                            cd = iDate[1].ToString("d2") + "." + iDate[2].ToString("d2") + "_" + iDate[3].ToString("d2") + ":" + iDate[4].ToString("d2");
                            break;
                    }
                    break;
                default:
                    cd = iDate[0].ToString("d4") + "." + iDate[1].ToString("d2") + "." + iDate[2].ToString("d2");
                    break;
            }

            return cd;
        }

        public void DrawingPointMarks(bool ToCanvas, int iKey, int iMarkType, int iDrawMarkExamples, string cPName, TSettlementPointData pPointData, TMapParameters MapPs) {
            double x, y, h0, h1, h2;
            int i, j;
            TSettlementPointData ThisPoint;
            int iP = 0;

            // -1 means no legend entry and the configured mark colour. Any other value is the
            // legend row index, and the pen keeps the colour already set.
            if (iDrawMarkExamples == -1)
                m_pen.Color = MapPs.LineMapCfg.ThisCfg.m_cPointMarksColor;
            if (!ToCanvas)
                iP = GetDXFColor(m_pen.Color);
            m_brush.Color = Color.Black;

            // The from and to dates as doubles, compared below with a tolerance of 0.5 so points
            // on either bound are drawn.
            h1 = GetymdhmDouble(MapPs.iFromDay);
            h2 = GetymdhmDouble(MapPs.iToDay);
            // Nothing is drawn when no start height is found. h0 is read from MapPs.fh0 right
            // after this call succeeds.
            if (!GetTheStartH0(pPointData, MapPs))
                return;
            // Heights are measured from this baseline so a point at h0 lands on the axis origin.
            h0 = MapPs.fh0 + MapPs.iMinH;
            ThisPoint = GetFirstPoint(pPointData, MapPs.TimesDate.Next, MapPs);
            i = MapPs.iDay0;
            while (ThisPoint != null) {
                if (TwoDoublesCmp(ThisPoint.ThisData.ymdhm, h1, 0.5) >= 0 && TwoDoublesCmp(ThisPoint.ThisData.ymdhm, h2, 0.5) <= 0) {
                    // Days is offset by iDay0 so the map's first day maps to iInnerLeft.
                    x = MapPs.iInnerLeft + (ThisPoint.ThisData.Days - i) * MapPs.fDrawingScaleD;
                    if (iKey == 0)
                        y = MapPs.iInnerTop + (ThisPoint.ThisData.H - h0) * MapPs.fDrawingScaleH;
                    else
                        y = MapPs.iInnerBottom - (ThisPoint.ThisData.H - h0) * MapPs.fDrawingScaleH;
                    DrawingAMark(ToCanvas, iP, iMarkType, x, y, MapPs.LineMapCfg.ThisCfg.m_iPointMarksSize, MapPs);
                }
                ThisPoint = ThisPoint.Next;
            }

            // A legend row is as tall as the larger of the font height and the mark size, so
            // neither overlaps the next row.
            j = MapPs.iNoteFontHeight;
            if (j < MapPs.LineMapCfg.ThisCfg.m_iPointMarksSize)
                j = MapPs.LineMapCfg.ThisCfg.m_iPointMarksSize;
            if (iDrawMarkExamples != -1) {
                m_fontSize = MapPs.Canvas.MeasureString("000", m_font);
                // The legend sits right of the plot past the width of three digits, with the
                // mark's centre half its size further on.
                x = MapPs.iInnerRight + m_fontSize.Width + MapPs.LineMapCfg.ThisCfg.m_iPointMarksSize / 2.0;
                y = MapPs.iInnerTop + (iDrawMarkExamples + 1) * j;
                DrawingAMark(ToCanvas, iP, iMarkType, x, y, MapPs.LineMapCfg.ThisCfg.m_iPointMarksSize, MapPs);
                m_fontSize = MapPs.Canvas.MeasureString("0", m_font);
                x = x + MapPs.LineMapCfg.ThisCfg.m_iPointMarksSize / 2.0 + m_fontSize.Width;
                // The name starts just past the mark and rises half a row to line up with it.
                y -= j / 2.0;
                if (ToCanvas)
                    TextOutA(MapPs.Canvas, x, y, cPName);
                else
                    MapPs.DXFR14Form.TextToDxf(x, MapPs.iHeight - y, 8, cPName);
            }
        }

        //-----------------------------------------------------
        public void Ellipse(Graphics gs, double x, double y, double w, double h) {
            // Any coordinate or size whose magnitude exceeds 655350 is replaced by 655350, which
            // keeps the int casts below in range.
            if (System.Math.Abs(x) > 655350) x = 655350;
            if (System.Math.Abs(y) > 655350) y = 655350;
            if (System.Math.Abs(w) > 655350) w = 655350;
            if (System.Math.Abs(h) > 655350) h = 655350;
            gs.DrawEllipse(m_pen, (int)x, (int)y, (int)w, (int)h);
       }
        public void FillEllipse(Graphics gs, double x, double y, double w, double h) {
            if (System.Math.Abs(x) > 655350) x = 655350;
            if (System.Math.Abs(y) > 655350) y = 655350;
            if (System.Math.Abs(w) > 655350) w = 655350;
            if (System.Math.Abs(h) > 655350) h = 655350;
            gs.FillEllipse(m_brush, (int)x, (int)y, (int)w, (int)h);
        }
    }
}
