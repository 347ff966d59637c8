/*
 * Draws point markers and a centred map title, either on a GDI+ canvas or as DXF entities, and
 * turns point dates into labels for combo boxes and tables. Each drawing method branches on
 * ToCanvas: the canvas path uses the MoveTo/LineTo/Ellipse helpers, and the DXF path passes the
 * same geometry to pMapOfB.DXFR14Form. The date methods walk linked lists through Next/PNext. They
 * pick a unit or format either from the report configuration or, when that is 0, from the data
 * itself. The table formatters share the scratch field m_pPubTD, and the drawing code changes the
 * shared m_brush, m_font and the canvas smoothing mode.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Settlement10x
{
    partial class TFunctions
    {
        /// <summary>
        /// Draws one marker of size msize centred on (i0, j0), with its shape chosen by PointsID.
        /// Circle shapes have radius msize, and square shapes span 2*msize per side. Marker IDs
        /// outside 0, 3 and 11 to 16 match no case and draw nothing, but the brush and smoothing
        /// mode are still reset.
        /// </summary>
        public void DrawPointsMark(bool ToCanvas, double i0, double j0, int msize, int dxfColor, TMapOfBuilding pMapOfB, int PointsID)
        {
            SmoothingMode SaveMode;

            // Only the circle cases raise smoothing to HighQuality, so the caller's mode is saved
            // here and put back after the switch.
            SaveMode = pMapOfB.Canvas.SmoothingMode;
  	        // m_brush stays white only while the marker is drawn; at the end it is set to black,
  	        // not back to whatever it was before.
  	        m_brush.Color = Color.White;
            switch (PointsID)
            {
                // A triangle with its apex msize above the centre. The base corners at
                // (±0.866·msize, +0.5·msize) also lie about msize from the centre, since 0.866² +
                // 0.5² ≈ 1.
                case 3 :
                    if (ToCanvas)
        	        {
                        // MoveTo takes no canvas and only sets the start point; each LineTo then
                        // draws on from the previous end, so the three edges close back at the
                        // apex.
                        MoveTo(i0, j0 - msize);
                        LineTo(pMapOfB.Canvas, i0 + msize * 0.866, j0 + msize * 0.5);
                        LineTo(pMapOfB.Canvas, i0 - msize * 0.866, j0 + msize * 0.5);
                        LineTo(pMapOfB.Canvas, i0, j0 - msize);
           	        }
                    else
        	        {
                        // The line calls get pMapOfB.iHeight together with the unmirrored canvas
                        // coordinates, unlike the circle calls below, which mirror y here.
                        pMapOfB.DXFR14Form.DrawingALineToDxf(pMapOfB.iHeight, dxfColor, i0, j0 - msize, i0 + msize * 0.866, j0 + msize * 0.5);
                        pMapOfB.DXFR14Form.DrawingALineToDxf(pMapOfB.iHeight, dxfColor, i0 + msize * 0.866, j0 + msize * 0.5, i0 - msize * 0.866, j0 + msize * 0.5);
                        pMapOfB.DXFR14Form.DrawingALineToDxf(pMapOfB.iHeight, dxfColor, i0 - msize * 0.866, j0 + msize * 0.5, i0, j0 - msize);
           	        }
        	        break;
                // A square with a "+" through its centre.
                case 11:
                    if (ToCanvas)
        	        {
                        MoveTo(i0 - msize, j0 - msize);
                        LineTo(pMapOfB.Canvas, i0 + msize, j0 - msize);
                        LineTo(pMapOfB.Canvas, i0 + msize, j0 + msize);
                        LineTo(pMapOfB.Canvas, i0 - msize, j0 + msize);
                        LineTo(pMapOfB.Canvas, i0 - msize, j0 - msize);
                        MoveTo(i0 - msize, j0);
                        LineTo(pMapOfB.Canvas, i0 + msize, j0);
                        MoveTo(i0, j0 - msize);
                        LineTo(pMapOfB.Canvas, i0, j0 + msize);
           	        }
                    else
        	        {
                        // The four corners are passed in the same order the canvas path walks
                        // them: top-left, top-right, bottom-right, bottom-left.
                        pMapOfB.DXFR14Form.DrawingADxfRect(pMapOfB.iHeight, dxfColor, i0 - msize, j0 - msize, i0 + msize, j0 - msize, i0 + msize, j0 + msize,
                            i0 - msize, j0 + msize);
                        pMapOfB.DXFR14Form.DrawingALineToDxf(pMapOfB.iHeight, dxfColor, i0 - msize, j0, i0 + msize, j0);
                        pMapOfB.DXFR14Form.DrawingALineToDxf(pMapOfB.iHeight, dxfColor, i0, j0 - msize, i0, j0 + msize);
           	        }
        	        break;
                // A square crossed by both diagonals.
                case 12:
                    if (ToCanvas)
        	        {
                        MoveTo(i0 - msize, j0 - msize);
                        LineTo(pMapOfB.Canvas, i0 + msize, j0 - msize);
                        LineTo(pMapOfB.Canvas, i0 + msize, j0 + msize);
                        LineTo(pMapOfB.Canvas, i0 - msize, j0 + msize);
                        LineTo(pMapOfB.Canvas, i0 - msize, j0 - msize);
                        MoveTo(i0 - msize, j0 - msize);
                        LineTo(pMapOfB.Canvas, i0 + msize, j0 + msize);
                        MoveTo(i0 - msize, j0 + msize);
                        LineTo(pMapOfB.Canvas, i0 + msize, j0 - msize);
           	        }
                    else
        	        {
                        pMapOfB.DXFR14Form.DrawingADxfRect(pMapOfB.iHeight, dxfColor, i0 - msize, j0 - msize, i0 + msize, j0 - msize, i0 + msize, j0 + msize,
                            i0 - msize, j0 + msize);
                        pMapOfB.DXFR14Form.DrawingALineToDxf(pMapOfB.iHeight, dxfColor, i0 - msize, j0 - msize, i0 + msize, j0 + msize);
                        pMapOfB.DXFR14Form.DrawingALineToDxf(pMapOfB.iHeight, dxfColor, i0 - msize, j0 + msize, i0 + msize, j0 - msize);
           	        }
        	        break;
                // IDs 0 and 13 share one shape: a filled circle with a "+" inside.
                case 0:
                case 13:
                    if (ToCanvas)
        	        {
                        pMapOfB.Canvas.SmoothingMode = SmoothingMode.HighQuality;
                        // The fill comes before the outline and the cross, so they are drawn on
                        // top of it.
                        FillEllipse(pMapOfB.Canvas, i0 - msize, j0 - msize, 2 * msize, 2 * msize);
                        Ellipse(pMapOfB.Canvas, i0 - msize, j0 - msize, 2 * msize, 2 * msize);
                        MoveTo(i0 - msize, j0);
                        LineTo(pMapOfB.Canvas, i0 + msize, j0);
                        MoveTo(i0, j0 - msize);
                        LineTo(pMapOfB.Canvas, i0, j0 + msize);
           	        }
                    else
        	        {
                        pMapOfB.DXFR14Form.DrawingALineToDxf(pMapOfB.iHeight, dxfColor, i0 - msize, j0, i0 + msize, j0);
                        pMapOfB.DXFR14Form.DrawingALineToDxf(pMapOfB.iHeight, dxfColor, i0, j0 - msize, i0, j0 + msize);
                        // Here the caller computes the mirrored y as iHeight - j0, while x stays
                        // unchanged.
                        pMapOfB.DXFR14Form.CircleToDxf(i0, pMapOfB.iHeight - j0, msize, dxfColor);
           	        }
        	        break;
                // A filled circle with an "X". Using 0.707·msize on each axis puts the diagonal
                // ends about msize from the centre, on the circle.
                case 14:
                    if (ToCanvas)
        	        {
                        pMapOfB.Canvas.SmoothingMode = SmoothingMode.HighQuality;
                        FillEllipse(pMapOfB.Canvas, i0 - msize, j0 - msize, 2 * msize, 2 * msize);
                        Ellipse(pMapOfB.Canvas, i0 - msize, j0 - msize, 2 * msize, 2 * msize);
                        MoveTo(i0 - msize * 0.707, j0 - msize * 0.707);
                        LineTo(pMapOfB.Canvas, i0 + msize * 0.707, j0 + msize * 0.707);
                        MoveTo(i0 - msize * 0.707, j0 + msize * 0.707);
                        LineTo(pMapOfB.Canvas, i0 + msize * 0.707, j0 - msize * 0.707);
           	        }
                    else
        	        {
                        pMapOfB.DXFR14Form.CircleToDxf(i0, pMapOfB.iHeight - j0, msize, dxfColor);
                        pMapOfB.DXFR14Form.DrawingALineToDxf(pMapOfB.iHeight, dxfColor, i0 - msize * 0.707, j0 - msize * 0.707, i0 + msize * 0.707, j0 + msize * 0.707);
                        // This diagonal runs in the opposite direction to the canvas one but
                        // covers the same segment.
                        pMapOfB.DXFR14Form.DrawingALineToDxf(pMapOfB.iHeight, dxfColor, i0 + msize * 0.707, j0 - msize * 0.707, i0 - msize * 0.707, j0 + msize * 0.707);
           	        }
        	        break;
                // A filled circle with a single horizontal bar.
                case 15:
                    if (ToCanvas)
        	        {
                        pMapOfB.Canvas.SmoothingMode = SmoothingMode.HighQuality;
                        FillEllipse(pMapOfB.Canvas, i0 - msize, j0 - msize, 2 * msize, 2 * msize);
                        Ellipse(pMapOfB.Canvas, i0 - msize, j0 - msize, 2 * msize, 2 * msize);
                        MoveTo(i0 - msize, j0);
                        LineTo(pMapOfB.Canvas, i0 + msize, j0);
           	        }
                    else
        	        {
                        pMapOfB.DXFR14Form.DrawingALineToDxf(pMapOfB.iHeight, dxfColor, i0 - msize, j0, i0 + msize, j0);
                        pMapOfB.DXFR14Form.CircleToDxf(i0, pMapOfB.iHeight - j0, msize, dxfColor);
           	        }
        	        break;
                // A square with a single vertical bar.
                case 16:
                    if (ToCanvas)
        	        {
                        MoveTo(i0 - msize, j0 - msize);
                        LineTo(pMapOfB.Canvas, i0 + msize, j0 - msize);
                        LineTo(pMapOfB.Canvas, i0 + msize, j0 + msize);
                        LineTo(pMapOfB.Canvas, i0 - msize, j0 + msize);
                        LineTo(pMapOfB.Canvas, i0 - msize, j0 - msize);
                        MoveTo(i0, j0 - msize);
                        LineTo(pMapOfB.Canvas, i0, j0 + msize);
           	        }
                    else
        	        {
                        pMapOfB.DXFR14Form.DrawingADxfRect(pMapOfB.iHeight, dxfColor, i0 - msize, j0 - msize, i0 + msize, j0 - msize, i0 + msize, j0 + msize,
                            i0 - msize, j0 + msize);
                        pMapOfB.DXFR14Form.DrawingALineToDxf(pMapOfB.iHeight, dxfColor, i0, j0 - msize, i0, j0 + msize);
           	        }
        	        break;
            }
            pMapOfB.Canvas.SmoothingMode = SaveMode;
  	        m_brush.Color = Color.Black;
        }

        /// <summary>
        /// Appends one item per PointsData node, starting at P.PNext, to each combo box that is not
        /// null. Existing items are kept, so calling it twice lists every date twice.
        /// </summary>
        public void AddTimesDatesToComboBox50(SettlementPoints P, ComboBox ComboBox1, ComboBox ComboBox2, ComboBox ComboBox3)
        {
            // With no data nodes, nothing is added and PointsShowHourAndMin is never called.
            if (P.PNext == null) return;
            PointsData PD = P.PNext;
            string s;

            // Whether hour and minute appear is decided once, from the head of the list, and then
            // holds for every label.
            bool bHourAndMin = PointsShowHourAndMin(P.PNext);
            while (PD != null)
            {
                s = ShowDateTimePD(bHourAndMin, PD);
                if (ComboBox1 != null)
                {
                    // Each box gets its own ComboBoxItem holding the same text and node, so a
                    // selection in any box leads back to the same PointsData.
                    ComboBoxItem item = new ComboBoxItem(s, PD);
                    ComboBox1.Items.Add(item);
                }
                if (ComboBox2 != null)
                {
                    ComboBoxItem item = new ComboBoxItem(s, PD);
                    ComboBox2.Items.Add(item);
                }

                if (ComboBox3 != null)
                {
                    ComboBoxItem item = new ComboBoxItem(s, PD);
                    ComboBox3.Items.Add(item);
                }
                PD = PD.Next;
            }
        }

        /// <summary>
        /// Lists the TTimesDate chain in up to two combo boxes. pTimesDate acts as a head node:
        /// listing starts at its Next, so the head itself never appears.
        /// </summary>
        public void AddTimesDatesToComboBox(TTimesDate pTimesDate, ComboBox ComboBox1, ComboBox ComboBox2)
        {
            if (pTimesDate == null) return;
            string s;
            TTimesDate pTD;

            // The hour/minute decision is made from the first real node and applies to the whole
            // list.
            bool bHourAndMin = PointsShowHourAndMin(pTimesDate.Next);
            pTD = pTimesDate.Next;
            while (pTD != null)
            {
                s = ShowDateTimePD(bHourAndMin, pTD);
                if (ComboBox1 != null)
                {
                    ComboBoxItem item = new ComboBoxItem(s, pTD);
                    ComboBox1.Items.Add(item);
                }
                if (ComboBox2 != null)
                {
                    ComboBoxItem item = new ComboBoxItem(s, pTD);
                    ComboBox2.Items.Add(item);
                }
                pTD = pTD.Next;
            }
        }

        /// <summary>
        /// Builds "TimesN:YYYY-MM-DD", adding "_HH:MM" when bShowHM is true. For example, TimesN 3
        /// on 2010-1-2 at 14:05 gives "03:2010-01-02_14:05". The "d2" and "d4" formats zero-pad but
        /// never shorten wider values.
        /// </summary>
        public string ShowDateTimePD(bool bShowHM, PointsData pPD)
        {
            string s;
            if (bShowHM)
                s = pPD.ThisData.TimesN.ToString("d2") + ":" + pPD.ThisData.Year.ToString("d4") + "-" + pPD.ThisData.Month.ToString("d2") +
                    "-" + pPD.ThisData.Day.ToString("d2") + "_" + pPD.ThisData.cHour.ToString("d2") + ":" + pPD.ThisData.cMinute.ToString("d2");
            else
                s = pPD.ThisData.TimesN.ToString("d2") + ":" + pPD.ThisData.Year.ToString("d4") + "-" + pPD.ThisData.Month.ToString("d2") +
                   "-" + pPD.ThisData.Day.ToString("d2");
            return s;
        }

        /// <summary>
        /// Gives the same text as the PointsData overload but reads the fields from ThisTD.
        /// </summary>
        public string ShowDateTimePD(bool bShowHM, TTimesDate pTD)
        {
            string s;
            if (bShowHM)
                s = pTD.ThisTD.TimesN.ToString("d2") + ":" + pTD.ThisTD.Year.ToString("d4") + "-" + pTD.ThisTD.Month.ToString("d2") +
                    "-" + pTD.ThisTD.Day.ToString("d2") + "_" + pTD.ThisTD.cHour.ToString("d2") + ":" + pTD.ThisTD.cMinute.ToString("d2");
            else
                s = pTD.ThisTD.TimesN.ToString("d2") + ":" + pTD.ThisTD.Year.ToString("d4") + "-" + pTD.ThisTD.Month.ToString("d2") +
                   "-" + pTD.ThisTD.Day.ToString("d2");

            return s;
        }

        /// <summary>
        /// Returns the configured unit type unless it is 0. In that case the type comes from the
        /// data: GetDateTimeUnit's 0, 1 or 2 becomes 1, 2 or 3, so the result is never 0.
        /// </summary>
        public int GetTimesUnitType(SysCfgRP pRpCfg, TTimesDate pTimeDate)
        {
            int UnitType = pRpCfg.ThisCfg.m_iRpTimesUnitType;
            if (pRpCfg.ThisCfg.m_iRpTimesUnitType == 0)
                UnitType = GetDateTimeUnit(pTimeDate) + 1;
            return UnitType;

        }
        /// <summary>
        /// A configured m_cDateTimeType other than 0 is returned as is. When it is 0, the finest
        /// time part in use picks the format: dates only give 4, hours give 2, and minutes give 1.
        /// </summary>
        public int GetDateTimeType(SysCfgRP pRpCfg, TTimesDate pTimeDate)
        {
            int DateTimeType = pRpCfg.ThisCfg.m_cDateTimeType;
            if (pRpCfg.ThisCfg.m_cDateTimeType == 0)
            {
                // GetDateTimeUnit only returns 0, 1 or 2, so in auto mode every case is covered.
                // Type 4 has no case of its own in GetTablesDateTime and falls to its
                // year-month-day default.
                switch (GetDateTimeUnit(pTimeDate))
                {
                    case 0:
                        DateTimeType = 4;
                        break;
                    case 1:
                        DateTimeType = 2;
                        break;
                    case 2:
                        DateTimeType = 1;
                        break;
                }
            }      
            return DateTimeType;
        }

        /// <summary>
        /// Scans the list after the head node pTimeDate, which must not be null. The result is 2 as
        /// soon as any node has a non-zero minute, else 1 if any node has a non-zero hour, else 0;
        /// an empty list gives 0.
        /// </summary>
        public int GetDateTimeUnit(TTimesDate pTimeDate)
        {
            TTimesDate pTD;
            int DateTimeUnit = 0;    // 0:年 1:时 2:分
            pTD = pTimeDate.Next;
            while (pTD != null)
            {
                // Finding an hour does not stop the scan, because a later node may still have
                // minutes and raise the result to 2.
                if (pTD.ThisTD.cHour != 0)
                    DateTimeUnit = 1;
                if (pTD.ThisTD.cMinute != 0)
                {
                    // Since 2 is the highest result, the loop can stop here.
                    DateTimeUnit = 2;
                    break;
                }
                pTD = pTD.Next;
            }
            return DateTimeUnit;
        }

        /// <summary>
        /// Turns a day count into text in the unit given by iRpTimesUnitType. That unit is a
        /// 1-based index into iDaysToDHM/fDaysToDHM, so it must be at least 1. Negative counts give
        /// "/".
        /// </summary>
        public string GetTablesTimes(int iDays, SysCfgRP pRpCfg, int iRpTimesUnitType)
        {
            string s = "/";
            if (iDays < 0) return s;
            // The branch tests the configured unit type, not the parameter. In auto mode (0) the
            // count is divided as integers and truncated; otherwise it is divided as a double and
            // formatted through MyFloatToStr10 with m_iRpTimesUnitDot passed in.
            if (pRpCfg.ThisCfg.m_iRpTimesUnitType == 0)
                s = (iDays / iDaysToDHM[iRpTimesUnitType - 1]).ToString();
            else
                s = MyFloatToStr10(1, (double)iDays / fDaysToDHM[iRpTimesUnitType - 1], 1, pRpCfg.ThisCfg.m_iRpTimesUnitDot);
            return s;
        }
        /// <summary>
        /// Copies the time fields of a detail record into the shared m_pPubTD and formats that copy
        /// with the TTimesDate overload. Points with Year 0 return "/" before m_pPubTD is touched.
        /// </summary>
        public string GetTablesDateTime(PointsDataDetail pPD, int iDateTimeType)
        {
            string s = "/";
            if (pPD.ThisData.Year == 0) return s;    // 作废点
            // m_pPubTD is overwritten on every call of these three overloads, so anything holding
            // a reference to it sees the latest copied date.
            m_pPubTD.ThisTD.TimesN = pPD.ThisData.TimesN;
            m_pPubTD.ThisTD.Year = pPD.ThisData.Year;
            m_pPubTD.ThisTD.Month = pPD.ThisData.Month;
            m_pPubTD.ThisTD.Day = pPD.ThisData.Day;
            m_pPubTD.ThisTD.cHour = pPD.ThisData.cHour;
            m_pPubTD.ThisTD.cMinute = pPD.ThisData.cMinute;

            s = GetTablesDateTime(m_pPubTD, iDateTimeType);
            return s;
        }
        /// <summary>
        /// Works the same way as the PointsDataDetail overload, reading from a
        /// TSettlementPointData.
        /// </summary>
        public string GetTablesDateTime(TSettlementPointData pPD, int iDateTimeType)
        {
            string s = "/";
            if (pPD.ThisData.Year == 0) return s;    // 作废点
            m_pPubTD.ThisTD.TimesN = pPD.ThisData.TimesN;
            m_pPubTD.ThisTD.Year = pPD.ThisData.Year;
            m_pPubTD.ThisTD.Month = pPD.ThisData.Month;
            m_pPubTD.ThisTD.Day = pPD.ThisData.Day;
            m_pPubTD.ThisTD.cHour = pPD.ThisData.cHour;
            m_pPubTD.ThisTD.cMinute = pPD.ThisData.cMinute;

            s = GetTablesDateTime(m_pPubTD, iDateTimeType);
            return s;
        }
        /// <summary>
        /// Works the same way as the PointsDataDetail overload, reading from a PointsData.
        /// </summary>
        public string GetTablesDateTime(PointsData pPD, int iDateTimeType)
        {
            string s = "/";
            if (pPD.ThisData.Year == 0) return s;    // 作废点
            m_pPubTD.ThisTD.TimesN = pPD.ThisData.TimesN;
            m_pPubTD.ThisTD.Year = pPD.ThisData.Year;
            m_pPubTD.ThisTD.Month = pPD.ThisData.Month;
            m_pPubTD.ThisTD.Day = pPD.ThisData.Day;
            m_pPubTD.ThisTD.cHour = pPD.ThisData.cHour;
            m_pPubTD.ThisTD.cMinute = pPD.ThisData.cMinute;

            s = GetTablesDateTime(m_pPubTD, iDateTimeType);
            return s;
        }

        /// <summary>
        /// Formats one date in the style chosen by iDateTimeType. It is also called directly, so
        /// Year 0 is checked again here. The traces below use 2010-1-2 14:05.
        /// </summary>
        public string GetTablesDateTime(TTimesDate pTD, int iDateTimeType)
        {
            string s = "/";
            if (pTD.ThisTD.Year == 0) return s;    // 作废点
            switch (iDateTimeType)
            {
                // For example, this gives "02日14时05分".
                case 1:     // 日时分;
                    s = pTD.ThisTD.Day.ToString("d2") + "日" + pTD.ThisTD.cHour.ToString("d2") + "时" + pTD.ThisTD.cMinute.ToString("d2") + "分";
                    break;
                case 2:     // 月日时;
                    s = pTD.ThisTD.Month.ToString("d2") + "月" + pTD.ThisTD.Day.ToString("d2") + "日" + pTD.ThisTD.cHour.ToString("d2") + "时";
                    break;
                case 3:     // 月日时分;
                    s = pTD.ThisTD.Month.ToString("d2") + "月" + pTD.ThisTD.Day.ToString("d2") + "日" + pTD.ThisTD.cHour.ToString("d2") + "时" + pTD.ThisTD.cMinute.ToString("d2") + "分";
                    break;
                // The default also catches 4, 0 and any value above 17. It gives "2010年01月02日",
                // because "d2" pads the month and day to two digits.
                default:    //  2010年1月2日 年月日;
                    s = pTD.ThisTD.Year.ToString("d4") + "年" + pTD.ThisTD.Month.ToString("d2") + "月" + pTD.ThisTD.Day.ToString("d2") + "日";
                    break;
                case 5:     // 2010年1月2日 年月日时;
                    s = pTD.ThisTD.Year.ToString("d4") + "年" + pTD.ThisTD.Month.ToString("d2") + "月" + pTD.ThisTD.Day.ToString("d2") + "日" + pTD.ThisTD.cHour.ToString("d2") + "时";
                    break;
                case 6:     // 2010年1月2日 年月日时分;
                    s = pTD.ThisTD.Year.ToString("d4") + "年" + pTD.ThisTD.Month.ToString("d2") + "月" + pTD.ThisTD.Day.ToString("d2") + "日" + pTD.ThisTD.cHour.ToString("d2") + "时" + pTD.ThisTD.cMinute.ToString("d2") + "分";
                    break;
                // For example, this gives "02_14:05".
                case 7:
                    s = pTD.ThisTD.Day.ToString("d2") + "_" + pTD.ThisTD.cHour.ToString("d2") + ":" + pTD.ThisTD.cMinute.ToString("d2");
                    break;
                case 8:
                    s = pTD.ThisTD.Month.ToString(".") + "月" + pTD.ThisTD.Day.ToString("d2") + "_" + pTD.ThisTD.cHour.ToString("d2");
                    break;
                case 9:
                    s = pTD.ThisTD.Month.ToString("d2") + "." + pTD.ThisTD.Day.ToString("d2") + "_" + pTD.ThisTD.cHour.ToString("d2") + ":" + pTD.ThisTD.cMinute.ToString("d2");
                    break;
                case 10:
                    // For example, this gives "2010.01.02".
                    s = pTD.ThisTD.Year.ToString("d4") + "." + pTD.ThisTD.Month.ToString("d2") + "." + pTD.ThisTD.Day.ToString("d2");
                    break;
                case 11:     // 2010.1.2 年月日时;
                    s = pTD.ThisTD.Year.ToString("d4") + "." + pTD.ThisTD.Month.ToString("d2") + "." + pTD.ThisTD.Day.ToString("d2") + "_" + pTD.ThisTD.cHour.ToString("d2");
                    break;
                case 12:     // 2010.1.2 年月日时分;
                    s = pTD.ThisTD.Year.ToString("d4") + "." + pTD.ThisTD.Month.ToString("d2") + "." + pTD.ThisTD.Day.ToString("d2") + "_" + pTD.ThisTD.cHour.ToString("d2") + ":" + pTD.ThisTD.cMinute.ToString("d2");
                    break;
                case 13:
                    s = pTD.ThisTD.Month.ToString(".") + "-" + pTD.ThisTD.Day.ToString("d2") + "_" + pTD.ThisTD.cHour.ToString("d2");
                    break;
                case 14:
                    s = pTD.ThisTD.Month.ToString("d2") + "-" + pTD.ThisTD.Day.ToString("d2") + "_" + pTD.ThisTD.cHour.ToString("d2") + ":" + pTD.ThisTD.cMinute.ToString("d2");
                    break;
                case 15:
                    // For example, this gives "2010-01-02". Cases 16 and 17 add "_14" and "_14:05"
                    // to it.
                    s = pTD.ThisTD.Year.ToString("d4") + "-" + pTD.ThisTD.Month.ToString("d2") + "-" + pTD.ThisTD.Day.ToString("d2");
                    break;
                case 16:     // 2010-1-2 年月日时;
                    s = pTD.ThisTD.Year.ToString("d4") + "-" + pTD.ThisTD.Month.ToString("d2") + "-" + pTD.ThisTD.Day.ToString("d2") + "_" + pTD.ThisTD.cHour.ToString("d2");
                    break;
                case 17:     // 2010-1-2 年月日时分;
                    s = pTD.ThisTD.Year.ToString("d4") + "-" + pTD.ThisTD.Month.ToString("d2") + "-" + pTD.ThisTD.Day.ToString("d2") + "_" + pTD.ThisTD.cHour.ToString("d2") + ":" + pTD.ThisTD.cMinute.ToString("d2");
                    break;
            }
            return s;
        }
 
        /// <summary>
        /// Writes the map name centred horizontally between the inner left and right edges, either
        /// on the canvas or into the DXF.
        /// </summary>
        public void DrawMapName(bool ToCanvas, TMapOfBuilding pMapOfB)
        {
            double x1;
            string s = GetMapsName(pMapOfB);

            // m_font is replaced on every call, built from the configured name bytes and size, and
            // is left set afterwards for later text output.
            m_font = new Font(FromBytesToString(pMapOfB.CurveMapCfg.ThisCfg.m_cNameFontName), (float)pMapOfB.CurveMapCfg.ThisCfg.m_iNameFontSize);
            m_fontSize = pMapOfB.Canvas.MeasureString(s, m_font);
            x1 = m_fontSize.Width;
            // The measured text width is removed from the inner span and the rest is halved. With
            // inner edges 100 and 700 and a width of 200, x1 = (100 + 700 - 200) / 2 = 300, so the
            // text covers 300 to 500.
            x1 = (pMapOfB.iInnerLeft + pMapOfB.iInnerRight - x1) / 2;
            // The DXF branch mirrors the same y through iHeight minus it and passes the constant
            // 12, not m_iNameFontSize, so its text size does not follow the configuration.
            if (ToCanvas)
                TextOutA(pMapOfB.Canvas, s, x1, pMapOfB.iInnerTop - pMapOfB.fMinMapBorderY + pMapOfB.iNameFontHeight);
            else
                pMapOfB.DXFR14Form.TextToDxf(x1, pMapOfB.iHeight - (pMapOfB.iInnerTop - pMapOfB.fMinMapBorderY + pMapOfB.iNameFontHeight), 12, s);
        }
    }
}
