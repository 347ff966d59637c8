/*
 * Date and time helpers for buildings of monitoring points: they keep each building's sorted list
 * of reading times, compare and pack dates, turn minute counts into text, and project finish
 * dates. A building's BuildingTimesDate is a head node, and the nodes after it hold distinct
 * reading times in ascending order. GetBuildingsTimeDate and the ADD and REMOVE methods insert or
 * unlink nodes and set the head's TimesN to 1. OrderBuildingsTimeDate then renumbers the nodes and
 * writes a summary into the head. The Last and DegFinish methods walk projects, layers and these
 * lists, and keep the string of the largest value. Date arithmetic goes through the shared pickers
 * pDateTimePicker0 and pDateTimePicker1, whose values each call overwrites; SetDateTimePicker
 * keeps its chosen route in iDateTimePickerFormat across calls.
 */
using System;
using System.Windows.Forms;

namespace Settlement10x
{
    partial class TFunctions
    {
        /// <summary>
        /// Builds a one-line summary: the label and total for iID, then label and point count for
        /// each of types 11 to 15 with a positive count, then two entries for type 16 when its
        /// count is positive (one read from index 10, one from index 16), then the sum of indices
        /// 11 to 19 as the overall point count. iTotalNum needs at least 20 elements. Example: iID
        /// 2 with 3 at index 11 and 4 at index 13 lists those two and a total of 7.
        /// </summary>
        public string GetTotalNumsString(int iID, int[] iTotalNum)
        {
            int i, nAllPointers;
            string me;

            me = "" + GetABuildingIDName(iID) + "总数:" + iTotalNum[iID].ToString() + ",其中";
            for (i = 11; i < 16; i++)
            {
                if (iTotalNum[i] > 0) me = "" + me + "," + GetABuildingIDName(i) + "测点:" + iTotalNum[i];
            }
            if (iTotalNum[16] > 0)
            {
                me = "" + me + "," + GetABuildingIDName(16) + "数:" + iTotalNum[10];
                me = "" + me + "," + GetABuildingIDName(16) + "测点:" + iTotalNum[16];
            }
            nAllPointers = 0;
            for (i = 11; i < 20; i++) nAllPointers += iTotalNum[i];
            me = me + ",监测点总数:" + nAllPointers;
            return me;
        }
        /// <summary>
        /// Maps a type ID to its display label. IDs 0 and 13 share one label, and IDs with no case
        /// (5 to 9, above 16, negative) keep the fallback text set on the first line.
        /// </summary>
        public string GetABuildingIDName(int BuildingID)
        {
            string tString = "未定义";
            switch (BuildingID)
            {
                case 0:
                    tString = "沉降";
                    break;
                case 1:
                    tString = "建筑物";
                    break;
                case 2:
                    tString = "基坑";
                    break;
                case 3:
                    tString = "工作基点";
                    break;
                case 4:
                    tString = "基点高差";
                    break;
                case 10:
                    tString = "坐标位移";
                    break;
                case 11:
                    tString = "水平位移";
                    break;
                case 12:
                    tString = "支撑轴力";
                    break;
                case 13:
                    tString = "沉降";
                    break;
                case 14:
                    tString = "深层位移";
                    break;
                case 15:
                    tString = "水位";
                    break;
                case 16:
                    tString = "裂缝";
                    break;
            }
            return tString;
        }
        /// <summary>
        /// Covers the same ID set as GetABuildingIDName but returns the wording for the measured
        /// quantity; unlisted IDs get the same fallback text.
        /// </summary>
        public string GetABuildingIDItemUnit(int BuildingID)
        {
            string tString = "未定义";
            switch (BuildingID)
            {
                case 0:
                    tString = "沉降";
                    break;
                case 1:
                    tString = "建筑物变形";
                    break;
                case 2:
                    tString = "基坑变形";
                    break;
                case 3:
                    tString = "沉降";
                    break;
                case 4:
                    tString = "高差变化";
                    break;
                case 10:
                    tString = "坐标位移";
                    break;
                case 11:
                    tString = "水平位移";
                    break;
                case 12:
                    tString = "支撑轴力";
                    break;
                case 13:
                    tString = "沉降";
                    break;
                case 14:
                    tString = "深层位移";
                    break;
                case 15:
                    tString = "水位变化";
                    break;
                case 16:
                    tString = "开裂";
                    break;
            }
            return tString;
        }
        /// <summary>
        /// Returns the minutes in one interval unit: 30 * 48 = 1440 (a day) for 0 and any unlisted
        /// value, 30 * 2 = 60 (an hour) for 1, and 1 for 2. The same unit codes pick the day, hour
        /// or minute form in DecodeDateString and GetDateString2.
        /// </summary>
        public double GetMinutesOfPrefictHCof(int iType)
        {
            double dout = 1.0f;    //分钟, 两次测量之间间隔时间单位

            switch (iType)
            {  //分钟, 两次测量之间间隔时间单位
                case 0:
                default:
                    dout = 30 * 48;
                    break;
                case 1:
                    dout = 30 * 2;
                    break;
                case 2:
                    dout = 1;
                    break;
            }
            return dout;
        }
        /// <summary>
        /// Splits a minute count into whole days, hours and minutes in iDHM[0..2] by integer
        /// division. Example: 1530 gives 1 day (1440), and the remaining 90 give 1 hour and 30
        /// minutes. iDHM needs at least three elements. Negative input truncates toward zero, so
        /// -90 gives 0, -1, -30.
        /// </summary>
        public void DecodeDateString(int[] iDHM, int iMinutes)
        {
            iDHM[0] = (iMinutes / 1440);
            int Cd = (iMinutes - iDHM[0] * 1440);
            iDHM[1] = (Cd / 60);
            iDHM[2] = (Cd - iDHM[1] * 60);
        }
        /// <summary>
        /// Unit-aware split used for display. The default (day unit) rounds to the nearest whole
        /// day: 2200 minutes is 1.53 days, and adding 0.5 then truncating gives 2. Unit 1 truncates
        /// the days and rounds the remainder to hours, so 1530 gives 1 day and 90 / 60 + 0.5 = 2
        /// hours. Unit 2 is the exact split of the two-argument overload.
        /// </summary>
        public void DecodeDateString(int[] iDHM, int iMinutes, int iUnit)
        {
            switch (iUnit)
            {
              default :
                  iDHM[0] = (int)(iMinutes / 1440.0 + 0.5); 
                  iDHM[1] = 0; 
                  iDHM[2] = 0; 
                  break;
              case 1 :
                  iDHM[0] = (iMinutes / 1440);
                  { int Cd = (iMinutes - iDHM[0] * 1440); iDHM[1] = (int)(Cd / 60.0 + 0.5);iDHM[2] = 0;}
                break;
              case 2 :
                  iDHM[0] = (iMinutes / 1440);
                  { int Cd = (iMinutes - iDHM[0] * 1440); iDHM[1] = (Cd / 60); iDHM[2] = (Cd - iDHM[1] * 60);}
                  break;
            }
        }
        /// <summary>
        /// Adds iMinutes to pTD's date by loading it into pDateTimePicker1 and reading back the
        /// DateTime sum, so month lengths, leap years and rollovers come from DateTime. Returns a
        /// fresh TTimesDate whose ymdhm is not filled here. If the picker rejects the date, the
        /// fresh object comes back with its fields as constructed. pDateTimePicker1 keeps the new
        /// value, replacing whatever TwoDays left there.
        /// </summary>
        public TTimesDate DateAddMinutes(int iMinutes, int iUnit, TTimesDate pTD)
        {
            DateTime Cdt;
            TTimesDate pTDout = new TTimesDate();

            if (!SetDateTimePicker(pDateTimePicker1, pTD.ThisTD.Year, pTD.ThisTD.Month, pTD.ThisTD.Day, pTD.ThisTD.cHour, pTD.ThisTD.cMinute)) return pTDout;
            Cdt = pDateTimePicker1.Value.AddMinutes(iMinutes);
            pTDout.ThisTD.Year = Cdt.Year;
            pTDout.ThisTD.Month = Cdt.Month;
            pTDout.ThisTD.Day = Cdt.Day;
            pTDout.ThisTD.cHour = Cdt.Hour;
            pTDout.ThisTD.cMinute = Cdt.Minute;
            return pTDout;
        }
        /// <summary>
        /// Array form of the same addition: iDate holds year, month, day, hour and minute in
        /// elements 0 to 4 and is updated in place. A rejected date leaves it untouched. Example:
        /// 23:50 plus 20 minutes rolls to 00:10 of the next day.
        /// </summary>
        public void DateAddMinutes(int iMinutes, int iUnit, int[] iDate)
        {
            DateTime Cdt;

            if (!SetDateTimePicker(pDateTimePicker1, iDate[0], iDate[1], iDate[2], iDate[3], iDate[4])) return;
            Cdt = pDateTimePicker1.Value.AddMinutes(iMinutes);
            iDate[0] = Cdt.Year;
            iDate[1] = Cdt.Month;
            iDate[2] = Cdt.Day;
            iDate[3] = Cdt.Hour;
            iDate[4] = Cdt.Minute;
        }
        /// <summary>
        /// Renders iDays, which goes to the split as a minute count, as day, hour and minute parts
        /// with their suffixes and leaves out zero parts. Example: unit 2 and 1530 gives 1 day, 1
        /// hour and 30 minutes. A count of zero, or one that rounds to all zeros, returns an empty
        /// string.
        /// </summary>
        public string GetDaysString(int iDays, int iUnit)
        {
            int[] iDHM = new int[3];
            string me = "";
            DecodeDateString(iDHM, iDays, iUnit);
            if (iDHM[0] != 0) me = "" + me + iDHM[0].ToString() + "天";
            if (iDHM[1] != 0) me = "" + me + iDHM[1].ToString() + "小时";
            if (iDHM[2] != 0) me = "" + me + iDHM[2].ToString() + "分钟";
            return me;
        }
        /// <summary>
        /// Projects when a building finishes: the remaining span is (MeasureTimes - 1) intervals of
        /// DaysOfPerTime units, converted to minutes. Example: 5 measurements every 7 units of unit
        /// 0 give 4 * 7 * 1440 = 40320 minutes. With no dated node after the head, the text is
        /// relative (the span plus a suffix, or the dash placeholder for 0) and fymdhm[0] gets the
        /// minute count. Otherwise the span is added to the first node's date, and fymdhm[0] gets
        /// that date's packed value.
        /// </summary>
        public string GetBuildingDegFinishDate(Building cB, double[] fymdhm, int iKey)
        {
            TTimesDate lNext, clDate;
            int iMinutes = (cB.ThisData.MeasureTimes - 1) * cB.ThisData.DaysOfPerTime *
                (int)GetMinutesOfPrefictHCof(cB.ThisData.cUnitDaysOfPerTime);
            // A MeasureTimes of 0 makes the product negative; the clamp keeps the span at zero or
            // more.
            if (iMinutes < 0) iMinutes = 0;
            string tString;
            if (iMinutes == 0) tString = "  ----"; else tString = "" + GetDaysString(iMinutes, cB.ThisData.cUnitDaysOfPerTime) + "以后";
            if (fymdhm != null) fymdhm[0] = iMinutes;
            // Next is the earliest reading time, because PointsTimeDateADD keeps the list
            // ascending.
            if (cB.BuildingTimesDate.Next != null)
            {
                lNext = cB.BuildingTimesDate.Next;
                clDate = DateAddMinutes(iMinutes, cB.ThisData.cUnitDaysOfPerTime, lNext);
                if (fymdhm != null)
                {
                    // DateAddMinutes does not fill ymdhm, so it is packed here before it is copied
                    // out.
                    SetymdhmDouble(clDate);
                    fymdhm[0] = clDate.ThisTD.ymdhm;
                }
                tString = GetDateString2(cB.ThisData.cUnitDaysOfPerTime, clDate, iKey);
            }
            return tString;
        }
        /// <summary>
        /// Finds the latest projected finish across a project's buildings. Type 0 is projected
        /// directly and types 1 and 2 through their layers. Other types leave fymdhm unchanged, so
        /// they cannot beat the current best. The comparison is strict with a 0.5 tolerance, so the
        /// first of equal values keeps its string. With no candidate the result is the dash
        /// placeholder and idate[0] is -1, and any value of 0 or more beats that start.
        /// </summary>
        public string GetProjectDegFinishDate(TSTProject cP, double[] idate, int iKey)
        {
            Building cB;
            string outstr = "", tString;

            double[] fymdhm = new double[1];
            double[] iTet = new double[1];

            tString = "  ----";
            outstr = "  ----";
            iTet[0] = -1;
            for (cB = cP.BNext; cB != null; cB = cB.BNext)
            {
                switch (cB.ThisData.BuildingID)
                {
                    case 0:
                        outstr = GetBuildingDegFinishDate(cB, fymdhm, iKey);
                        break;
                    case 1:
                    case 2:
                        outstr = GetBuildingLayerDegFinishDate(cB, fymdhm, iKey);
                        break;
                }
                if (TwoDoublesCmp(fymdhm[0], iTet[0], 0.5) > 0) { iTet[0] = fymdhm[0]; tString = outstr; }
            }
            if (idate != null) idate[0] = iTet[0];
            return tString;
        }
        /// <summary>
        /// Runs the same maximum search over the layer list hanging from cB.NextLayers, projecting
        /// each layer as a single building. An empty layer list returns the placeholder and -1.
        /// </summary>
        public string GetBuildingLayerDegFinishDate(Building cB, double[] idate, int iKey)
        {
            Building cb1;
            string outstr = "", tString;

            double[] fymdhm = new double[1];
            double[] iTet = new double[1];

            tString = "  ----";
            outstr = "  ----";
            iTet[0] = -1;
            for (cb1 = cB.NextLayers; cb1 != null; cb1 = cb1.BNext)
            {
                outstr = GetBuildingDegFinishDate(cb1, fymdhm, iKey);
                if (TwoDoublesCmp(fymdhm[0], iTet[0], 0.5) > 0) { iTet[0] = fymdhm[0]; tString = outstr; }
            }
            if (idate != null) idate[0] = iTet[0];
            return tString;
        }
        /// <summary>
        /// Finds the latest reading time across a project's buildings, chosen the same way as in
        /// GetProjectDegFinishDate but on packed dates from GetBuildingLastDate. A building that
        /// has not started reports 0, which still beats the -1 start. So a project whose buildings
        /// all lack readings returns the not-started text with 0; only a project with no buildings
        /// returns the placeholder and -1.
        /// </summary>
        public string GetProjectLastDate(TSTProject cP, double[] fymdhm, int iKey)
        {
            Building cB;
            string outstr = "", tString;

            double[] iTet = new double[1];
            double[] iTm = new double[1];

            outstr = "  ----";

            tString = "  ----";
            iTm[0] = -1;
            for (cB = cP.BNext; cB != null; cB = cB.BNext)
            {
                switch (cB.ThisData.BuildingID)
                {
                    case 0:
                        tString = GetBuildingLastDate(cB, iTet, iKey);
                        break;
                    case 1:
                    case 2:
                        tString = GetBuildingLayerLastDate(cB, iTet, iKey);
                        break;
                }
                if (TwoDoublesCmp(iTet[0], iTm[0], 0.5) > 0)
                {
                    iTm[0] = iTet[0];
                    outstr = tString;
                }
            }
            if (fymdhm != null) fymdhm[0] = iTm[0];
            return outstr;
        }
        /// <summary>
        /// Layer version of the latest-reading search: it compares each layer's last time and keeps
        /// the string of the largest.
        /// </summary>
        public string GetBuildingLayerLastDate(Building cB, double[] fymdhm, int iKey)
        {
            Building cb1;
            string tString;

            double[] iTet = new double[1];
            double[] iTm = new double[1];

            string outstr = "  ----";

            tString = "  ----";
            iTm[0] = -1;
            for (cb1 = cB.NextLayers; cb1 != null; cb1 = cb1.BNext)
            {
                tString = GetBuildingLastDate(cb1, iTet, iKey);
                if (TwoDoublesCmp(iTet[0], iTm[0], 0.5) > 0)
                {
                    iTm[0] = iTet[0];
                    outstr = tString;
                }
            }
            if (fymdhm != null) fymdhm[0] = iTm[0];
            return outstr;
        }
        /// <summary>
        /// The tail of the time list is the latest time because the list is ascending. The head
        /// must exist, since its Next is read. If the head is also the tail (no dated nodes), the
        /// not-started text is returned and fymdhm[0] stays 0.
        /// </summary>
        public string GetBuildingLastDate(Building cB, double[] fymdhm, int iKey)
        {
            TTimesDate tLocTD;
            string outstr = "还没开始";

            if (fymdhm != null) fymdhm[0] = 0;
            // The loop has an empty body; it only moves tLocTD to the last node.
            for (tLocTD = cB.BuildingTimesDate; tLocTD.Next != null; tLocTD = tLocTD.Next) ;
            if (tLocTD != cB.BuildingTimesDate)
            {
                if (fymdhm != null) fymdhm[0] = tLocTD.ThisTD.ymdhm;
                outstr = GetDateString2(cB.ThisData.cUnitDaysOfPerTime, tLocTD, iKey);
            }
            return outstr;
        }
        /// <summary>
        /// Formats an int[] date (year, month, day, hour, minute) with separators from charYMDHM,
        /// indexed [field, iKey], where field 0 to 4 follows year to minute. Unit 1 stops at the
        /// hour, and unit 2 stops at the minute with all five separators. Any other unit stops at
        /// the day.
        /// </summary>
        public string GetDateString2(int iDaysUnit, int[] iDate, int iKey)
        {
            string outstr;
            switch (iDaysUnit)
            {
              default :
                  // With a "_" day separator the year is padded to four digits and nothing follows
                  // the day. Otherwise the year gets PadLeft(2) and the day separator is appended;
                  // PadLeft only pads, so a four-digit year still prints in full.
                  if (charYMDHM[2, iKey] == "_")
                  outstr = "" + Convert.ToString(iDate[0], 10).PadLeft(4, '0') + charYMDHM[0, iKey] + Convert.ToString(iDate[1], 10).PadLeft(2, '0') + charYMDHM[1, iKey] + Convert.ToString(iDate[2], 10).PadLeft(2, '0');
                    else
                  outstr = "" + Convert.ToString(iDate[0], 10).PadLeft(2, '0') + charYMDHM[0, iKey] + Convert.ToString(iDate[1], 10).PadLeft(2, '0') + charYMDHM[1, iKey] + Convert.ToString(iDate[2], 10).PadLeft(2, '0') + charYMDHM[2, iKey];
                break;
                case 1:
                  // Example: separators "-", "-", " ", ":" give a four-digit year, dash, two-digit
                  // month, dash, two-digit day, space and two-digit hour, with no trailing colon.
                  if (charYMDHM[3, iKey] == ":")
                  outstr = "" + Convert.ToString(iDate[0], 10).PadLeft(4, '0') + charYMDHM[0, iKey] + Convert.ToString(iDate[1], 10).PadLeft(2, '0') + charYMDHM[1, iKey] + Convert.ToString(iDate[2], 10).PadLeft(2, '0') + charYMDHM[2, iKey] + Convert.ToString(iDate[3], 10).PadLeft(2, '0');
                    else
                  outstr = "" + Convert.ToString(iDate[0], 10).PadLeft(4, '0') + charYMDHM[0, iKey] + Convert.ToString(iDate[1], 10).PadLeft(2, '0') + charYMDHM[1, iKey] + Convert.ToString(iDate[2], 10).PadLeft(2, '0') + charYMDHM[2, iKey] + Convert.ToString(iDate[3], 10).PadLeft(2, '0') + charYMDHM[3, iKey];
                break;
                 case 2:
                  outstr = "" + Convert.ToString(iDate[0], 10).PadLeft(4, '0') + charYMDHM[0, iKey] + Convert.ToString(iDate[1], 10).PadLeft(2, '0') + charYMDHM[1, iKey] + Convert.ToString(iDate[2], 10).PadLeft(2, '0') + charYMDHM[2, iKey] + Convert.ToString(iDate[3], 10).PadLeft(2, '0') + charYMDHM[3, iKey] + Convert.ToString(iDate[4], 10).PadLeft(2, '0') + charYMDHM[4, iKey];
                  break;
            }
            return outstr;
        }
        /// <summary>
        /// Uses the same layout as the int[] overload but reads from pTD.ThisTD; keep the two in
        /// step when a format changes.
        /// </summary>
        public string GetDateString2(int iDaysUnit, TTimesDate pTD, int iKey)
        {
            string outstr;
            switch (iDaysUnit)
            {
                default :
                   if (charYMDHM[2, iKey] == "_")
                   outstr = "" + Convert.ToString(pTD.ThisTD.Year, 10).PadLeft(4, '0') + charYMDHM[0, iKey] + Convert.ToString(pTD.ThisTD.Month, 10).PadLeft(2, '0') + charYMDHM[1, iKey] + Convert.ToString(pTD.ThisTD.Day,10).PadLeft(2,'0');
                     else
                  outstr = "" + Convert.ToString(pTD.ThisTD.Year, 10).PadLeft(4, '0') + charYMDHM[0, iKey] + Convert.ToString(pTD.ThisTD.Month, 10).PadLeft(2, '0') + charYMDHM[1, iKey] + Convert.ToString(pTD.ThisTD.Day,10).PadLeft(2,'0') + charYMDHM[2, iKey];
                   break;
                case 1:
                  if (charYMDHM[3, iKey] == ":")
                  outstr = "" + Convert.ToString(pTD.ThisTD.Year, 10).PadLeft(4, '0') + charYMDHM[0, iKey] + Convert.ToString(pTD.ThisTD.Month, 10).PadLeft(2, '0') + charYMDHM[1, iKey] + Convert.ToString(pTD.ThisTD.Day,10).PadLeft(2,'0') + charYMDHM[2, iKey] + Convert.ToString(pTD.ThisTD.cHour,10).PadLeft(2,'0');
                    else
                  outstr = "" + Convert.ToString(pTD.ThisTD.Year, 10).PadLeft(4, '0') + charYMDHM[0, iKey] + Convert.ToString(pTD.ThisTD.Month, 10).PadLeft(2, '0') + charYMDHM[1, iKey] + Convert.ToString(pTD.ThisTD.Day,10).PadLeft(2,'0') + charYMDHM[2, iKey] + Convert.ToString(pTD.ThisTD.cHour,10).PadLeft(2,'0') + charYMDHM[3, iKey];
                break;
                case 2:
                  outstr = "" + Convert.ToString(pTD.ThisTD.Year, 10).PadLeft(4, '0') + charYMDHM[0, iKey] + Convert.ToString(pTD.ThisTD.Month, 10).PadLeft(2, '0') + charYMDHM[1, iKey] + Convert.ToString(pTD.ThisTD.Day,10).PadLeft(2,'0') + charYMDHM[2, iKey] + Convert.ToString(pTD.ThisTD.cHour,10).PadLeft(2,'0') + charYMDHM[3, iKey] + Convert.ToString(pTD.ThisTD.cMinute,10).PadLeft(2,'0') + charYMDHM[4, iKey];
                  break;
            }
            return outstr;
        }
        /// <summary>
        /// Returns the building's time list, first creating a head node when it is missing. The new
        /// head has zero date fields and TimesN 1, the flag that asks OrderBuildingsTimeDate to
        /// renumber. Then every reading of every point is merged in. Merging again adds nothing,
        /// because equal times are not duplicated.
        /// </summary>
        public TTimesDate GetBuildingsTimeDate(Building cB)
        {
            SettlementPoints pSP;

            if (cB.BuildingTimesDate == null)
            {
                cB.BuildingTimesDate = new TTimesDate();
                cB.BuildingTimesDate.ThisTD.TimesN = 1;
                cB.BuildingTimesDate.ThisTD.Year = 0;
                cB.BuildingTimesDate.ThisTD.Month = 0;
                cB.BuildingTimesDate.ThisTD.Day = 0;
                cB.BuildingTimesDate.ThisTD.cHour = 0;
                cB.BuildingTimesDate.ThisTD.cMinute = 0;
                cB.BuildingTimesDate.ThisTD.ymdhm = 0;
                cB.BuildingTimesDate.Next = null;

            }
            for (pSP = cB.SNext; pSP != null; pSP = pSP.Next)
            {
                RepairBuildingsTimeDateADD(cB, pSP.PNext);
            }
            return cB.BuildingTimesDate;
        }
        /// <summary>
        /// Merges one point's readings into the building list and skips readings with Year 0 as
        /// undated. tTD carries the node returned by the previous insert as the start of the next
        /// search, so the list stays sorted when the readings come in ascending time. If any insert
        /// set the flag, the list is renumbered once at the end.
        /// </summary>
        public void RepairBuildingsTimeDateADD(Building cB, PointsData cPD)
        {
            TTimesDate tTD = cB.BuildingTimesDate;
            while (cPD != null)
            {
                if (cPD.ThisData.Year != 0)
                    tTD = PointsTimeDateADD(cB, tTD, cPD);
                cPD = cPD.Next;
            }
            if (cB.BuildingTimesDate.ThisTD.TimesN == 1) OrderBuildingsTimeDate(cB);
        }
        /// <summary>
        /// Finds where cPD's time belongs after cLTD. The walk moves forward while the node's time
        /// is earlier, stops before the first later node, and stops without inserting on an equal
        /// time. Returns the new node, or on a duplicate the node before the equal one, so the
        /// caller can continue from there.
        /// </summary>
        public TTimesDate PointsTimeDateADD(Building cB, TTimesDate cLTD, PointsData cPD)
        {
            int i;
            bool bIsNew = true;

            for (TTimesDate tTD = cLTD.Next; tTD != null; tTD = tTD.Next)
            {
                i = TwoDateTimesCmp(cPD, tTD);
                if (i == 0)
                {
                    bIsNew = false;
                    break;
                }
                else if (i < 0)
                {        //插入
                    break;
                }
                cLTD = tTD;

            }
            if (bIsNew)
            {
                TTimesDate tPD = new TTimesDate();
                tPD.ThisTD.Year = cPD.ThisData.Year;
                tPD.ThisTD.Month = cPD.ThisData.Month;
                tPD.ThisTD.Day = cPD.ThisData.Day;
                tPD.ThisTD.cHour = cPD.ThisData.cHour;
                tPD.ThisTD.cMinute = cPD.ThisData.cMinute;
                SetymdhmDouble(tPD);
                // Linking after cLTD keeps the order: cLTD is earlier than the new time, and its
                // old Next is later or null.
                tPD.Next = cLTD.Next;
                cLTD.Next = tPD;
                cLTD = cLTD.Next;
                cB.BuildingTimesDate.ThisTD.TimesN = 1;  //让cB知道ttimesdate有更新，标记一下
            }
            return cLTD;
        }
        /// <summary>
        /// Renumbers the dated nodes 1, 2, 3 and so on in TimesN and turns the head into a summary.
        /// Its TimesN becomes node count + 1, its date fields copy the last node, and its ymdhm
        /// becomes the last node's packed date. Example: three nodes give head TimesN 4. With no
        /// nodes the head ends with TimesN 1, so it stays flagged.
        /// </summary>
        public void OrderBuildingsTimeDate(Building cB)
        {
            TTimesDate cD0, cD1;
            // Starting the head at 0 makes the first dated node number 1.
            cB.BuildingTimesDate.ThisTD.TimesN = 0;
            cD0 = cB.BuildingTimesDate;
            cD1 = cD0.Next;

            while (cD1 != null)
            {
                cD1.ThisTD.TimesN = cD0.ThisTD.TimesN + 1;
                cD0 = cD1;
                cD1 = cD1.Next;
            }
            cB.BuildingTimesDate.ThisTD.TimesN = cD0.ThisTD.TimesN + 1;
            cB.BuildingTimesDate.ThisTD.Year = cD0.ThisTD.Year;
            cB.BuildingTimesDate.ThisTD.Month = cD0.ThisTD.Month;
            cB.BuildingTimesDate.ThisTD.Day = cD0.ThisTD.Day;
            cB.BuildingTimesDate.ThisTD.cHour = cD0.ThisTD.cHour;
            cB.BuildingTimesDate.ThisTD.cMinute = cD0.ThisTD.cMinute;
            cB.BuildingTimesDate.ThisTD.ymdhm = cD0.ThisTD.ymdhm;

            //再次更新建筑物初始时间
            if (cB.BuildingTimesDate.ThisTD.TimesN > 2)
            {
                // TimesN above 2 means at least two dated nodes; cD0 is the last node and cD1 the
                // first. When their packed values differ, the head's ymdhm becomes the minutes
                // from first to last, clamped at 0.
                cD1 = cB.BuildingTimesDate.Next;
                if (TwoDoublesCmp(cD0.ThisTD.ymdhm, cD1.ThisTD.ymdhm, 0.5) != 0)
                    cB.BuildingTimesDate.ThisTD.ymdhm = TwoDays(true, cD0.ThisTD.Year, cD0.ThisTD.Month, cD0.ThisTD.Day, cD0.ThisTD.cHour, cD0.ThisTD.cMinute,
                        cD1.ThisTD.Year, cD1.ThisTD.Month, cD1.ThisTD.Day, cD1.ThisTD.cHour, cD1.ThisTD.cMinute);
            }
        }
        /// <summary>
        /// Passes each of cSP's readings to PointsTimeDateREMOVE, so the building list drops every
        /// time of these readings that no other point shares. The readings themselves stay linked
        /// to cSP.
        /// </summary>
        public void RepairBuildingsTimeDateREMOVE(Building cB, SettlementPoints cSP)
        {
            PointsData cPD;

            for (cPD = cSP.PNext; cPD != null; cPD = cPD.Next)
            {
                PointsTimeDateREMOVE(cB, cSP, cPD);
            }
        }
        /// <summary>
        /// Removes from each point of the building the first reading whose packed time is within
        /// 0.5 of ymdhm, which means the same minute. The building's time list is not touched here.
        /// </summary>
        public void DelAPointsTimeDateFromB(Building cB, double ymdhm)
        {
                SettlementPoints cSP;
                for (cSP = cB.SNext; cSP != null; cSP = cSP.Next)
                {
                    DelAPointsTimeDateFromP(cSP, ymdhm);
                }
        }
        /// <summary>
        /// Unlinks the first matching reading from cSP's list. A match at the front moves PNext;
        /// otherwise cPD stays one step behind so it can bypass the match. With no match the list
        /// is unchanged, and an empty list returns at once.
        /// </summary>
        public void DelAPointsTimeDateFromP(SettlementPoints cSP, double ymdhm)
        {
            PointsData cPD = cSP.PNext;
            if (cPD == null) return;
            if (TwoDoublesCmp(GetymdhmDouble(cPD), ymdhm,0.5) == 0)
            {
                cPD = cSP.PNext;
                cSP.PNext = cPD.Next;
                return;
            }
            while (cPD.Next != null)
            {
                if (TwoDoublesCmp(GetymdhmDouble(cPD.Next), ymdhm, 0.5) == 0)
                {
                    cPD.Next = cPD.Next.Next;
                    return;
                }
                cPD = cPD.Next;
            }
        }

        /// <summary>
        /// A building time is removed only when no point other than cSP has a reading at the same
        /// time. Points are matched by PointsName1. Each other point's scan stops at its first
        /// reading later than cPD.
        /// </summary>
        public void PointsTimeDateREMOVE(Building cB, SettlementPoints cSP, PointsData cPD)
        {
            int i;
            // bIsNew stays true while no other point has a reading at cPD's time; true then means
            // the building time may be removed.
            bool bIsNew = true;
            SettlementPoints cSPT;
            TTimesDate tP0, tP1;

            for (cSPT = cB.SNext; cSPT != null; cSPT = cSPT.Next)
            {
                if (CompareBytes(cSPT.ThisData.PointsName1, cSP.ThisData.PointsName1) != 0)
                {
                    for (PointsData cPDT = cSPT.PNext; cPDT != null; cPDT = cPDT.Next)
                    {
                        i = TwoDateTimesCmp(cPDT, cPD);
                        if (i == 0)
                        {
                            bIsNew = false;
                            break;
                        }
                        else if (i > 0)
                        {
                            break;
                        }
                    }
                }
                if (!bIsNew) break;
            }
            if (bIsNew)
            {
                // Unlinks the first node equal to cPD's time. tP0 walks one step behind, starting
                // from the head, so the first dated node can be removed too. The flag below is set
                // even when no node matched.
                tP0 = cB.BuildingTimesDate;
                tP1 = tP0.Next;
                while (tP1 != null)
                {
                    if (TwoDateTimesCmp(cPD, tP1) == 0)
                    {
                        tP0.Next = tP1.Next;
                        break;
                    }
                    tP0 = tP1;
                    tP1 = tP1.Next;
                }
                cB.BuildingTimesDate.ThisTD.TimesN = 1;
            }
            // Renumbers when this call or an earlier one left the flag set.
            if (cB.BuildingTimesDate.ThisTD.TimesN == 1) OrderBuildingsTimeDate(cB);
        }
        /// <summary>
        /// These overloads unpack year, month, day, hour and minute from the two records and hand
        /// them to the field-by-field comparison, so each mix of record types compares the same
        /// way.
        /// </summary>
        public int TwoDateTimesCmp(TTimesDate cpD1, TTimesDate cpD2)
        {
            return TwoDateTimesCmp(cpD1.ThisTD.Year, cpD1.ThisTD.Month, cpD1.ThisTD.Day, cpD1.ThisTD.cHour, cpD1.ThisTD.cMinute,
                cpD2.ThisTD.Year, cpD2.ThisTD.Month, cpD2.ThisTD.Day, cpD2.ThisTD.cHour, cpD2.ThisTD.cMinute);
        }
        public int TwoDateTimesCmp(TTimesDate cpD1, PointsData cpD2)
        {
            return TwoDateTimesCmp(cpD1.ThisTD.Year, cpD1.ThisTD.Month, cpD1.ThisTD.Day, cpD1.ThisTD.cHour, cpD1.ThisTD.cMinute,
                cpD2.ThisData.Year, cpD2.ThisData.Month, cpD2.ThisData.Day, cpD2.ThisData.cHour, cpD2.ThisData.cMinute);
        }

        public int TwoDateTimesCmp(PointsData cpD1, PointsData cpD2)
        {
            return TwoDateTimesCmp(cpD1.ThisData.Year, cpD1.ThisData.Month, cpD1.ThisData.Day, cpD1.ThisData.cHour, cpD1.ThisData.cMinute,
                cpD2.ThisData.Year, cpD2.ThisData.Month, cpD2.ThisData.Day, cpD2.ThisData.cHour, cpD2.ThisData.cMinute);
        }

        public int TwoDateTimesCmp(PointsData cpD1, TTimesDate cpD2)
        {
            return TwoDateTimesCmp(cpD1.ThisData.Year, cpD1.ThisData.Month, cpD1.ThisData.Day, cpD1.ThisData.cHour, cpD1.ThisData.cMinute,
                cpD2.ThisTD.Year, cpD2.ThisTD.Month, cpD2.ThisTD.Day, cpD2.ThisTD.cHour, cpD2.ThisTD.cMinute);
        }

        public int TwoDateTimesCmp(TSettlementPointData cpD1, TTimesDate cpD2)
        {
            return TwoDateTimesCmp(cpD1.ThisData.Year, cpD1.ThisData.Month, cpD1.ThisData.Day, cpD1.ThisData.cHour, cpD1.ThisData.cMinute,
                cpD2.ThisTD.Year, cpD2.ThisTD.Month, cpD2.ThisTD.Day, cpD2.ThisTD.cHour, cpD2.ThisTD.cMinute);
        }

        public int TwoDateTimesCmp(TTimesDate cpD1, TSettlementPointData cpD2)
        {
            return TwoDateTimesCmp(cpD1.ThisTD.Year, cpD1.ThisTD.Month, cpD1.ThisTD.Day, cpD1.ThisTD.cHour, cpD1.ThisTD.cMinute,
                cpD2.ThisData.Year, cpD2.ThisData.Month, cpD2.ThisData.Day, cpD2.ThisData.cHour, cpD2.ThisData.cMinute);
        }

        public int TwoDateTimesCmp(PointsDataDetail cpD1, TTimesDate cpD2)
        {
            return TwoDateTimesCmp(cpD1.ThisData.Year, cpD1.ThisData.Month, cpD1.ThisData.Day, cpD1.ThisData.cHour, cpD1.ThisData.cMinute,
                cpD2.ThisTD.Year, cpD2.ThisTD.Month, cpD2.ThisTD.Day, cpD2.ThisTD.cHour, cpD2.ThisTD.cMinute);
        }

        public int TwoDateTimesCmp(TTimesDate cpD1, PointsDataDetail cpD2)
        {
            return TwoDateTimesCmp(cpD1.ThisTD.Year, cpD1.ThisTD.Month, cpD1.ThisTD.Day, cpD1.ThisTD.cHour, cpD1.ThisTD.cMinute,
                cpD2.ThisData.Year, cpD2.ThisData.Month, cpD2.ThisData.Day, cpD2.ThisData.cHour, cpD2.ThisData.cMinute);
        }
        /// <summary>
        /// Three-way compare with a tolerance, where a difference below fLimt counts as equal.
        /// Callers pass 0.5 on packed dates or minute counts, whose distinct values differ by at
        /// least 1, so it acts as an exact integer compare that ignores floating error.
        /// </summary>
        public int TwoDoublesCmp(double fd1, double fd2, double fLimt)
        {
            if (Math.Abs(fd1 - fd2) < fLimt) return 0;
            else if (fd1 > fd2) return 1;
            else return -1;
        }
        /// <summary>
        /// Packs a date into one number with two decimal digits each for month, day, hour and
        /// minute below the year. Example: hour 14 and minute 5 add 1405, day 9 adds 90000, and
        /// month 6 adds 6000000. Numeric order matches date order while each field stays below 100,
        /// and the integers involved are exact in a double.
        /// </summary>
        public double GetymdhmDouble(int iYear, int iMonth, int iDay, int cHour, int cMinute)
        {
            return (iYear * 100000000.0 + iMonth * 1000000.0 + iDay * 10000.0 + cHour * 100.0 + cMinute);
        }
        public void SetymdhmDouble(TTimesDate cpD)
        {
            cpD.ThisTD.ymdhm = GetymdhmDouble(cpD.ThisTD.Year, cpD.ThisTD.Month, cpD.ThisTD.Day, cpD.ThisTD.cHour, cpD.ThisTD.cMinute);
        }
        public double GetymdhmDouble(PointsData cpD)
        {
            return GetymdhmDouble(cpD.ThisData.Year, cpD.ThisData.Month, cpD.ThisData.Day, cpD.ThisData.cHour, cpD.ThisData.cMinute);
        }
        public double GetymdhmDouble(TSettlementPointData cpD)
        {
            return GetymdhmDouble(cpD.ThisData.Year, cpD.ThisData.Month, cpD.ThisData.Day, cpD.ThisData.cHour, cpD.ThisData.cMinute);
        }
        public double GetymdhmDouble(int[] iD)
        {
            return GetymdhmDouble(iD[0], iD[1], iD[2], iD[3], iD[4]);
        }
        public int TwoIntCmp(int iN1, int iN2)
        {
            if (iN1 > iN2) return 1;
            else if (iN1 < iN2) return -1;
            else return 0;
        }
        /// <summary>
        /// Compares year, then month, day, hour and minute, and returns the first non-zero result;
        /// 1 means the first date is later. Records with all fields zero sort before any real date.
        /// </summary>
        public int TwoDateTimesCmp(int iYear1, int iMonth1, int iDay1, int cHour1, int cMinute1,
            int iYear2, int iMonth2, int iDay2, int cHour2, int cMinute2)
        {
            int i = TwoIntCmp(iYear1, iYear2);
            if (i != 0) return i;
            i = TwoIntCmp(iMonth1, iMonth2);
            if (i != 0) return i;
            i = TwoIntCmp(iDay1, iDay2);
            if (i != 0) return i;
            i = TwoIntCmp(cHour1, cHour2);
            if (i != 0) return i;
            i = TwoIntCmp(cMinute1, cMinute2);
            if (i != 0) return i;
            return 0;
        }
        /// <summary>
        /// iDateTimePickerFormat remembers which way of setting the picker worked. 0 means untried,
        /// 1 means Value, 2 means Text with '/' separators. When both fail it goes back to 0, so
        /// the next call probes both routes again. At 3 a call returns false with no message.
        /// </summary>
        public bool SetDateTimePicker(DateTimePicker pDTPicker, int iYear, int iMonth, int iDay, int iHour, int icMinute)
        {
            string tString;

            // The route is a field on the class, so a choice made in one call applies to every
            // picker and every later call.
            switch (iDateTimePickerFormat)
            {
                case 0:
                    tString = "" + iYear.ToString() + "-" + iMonth.ToString() + "-" + iDay.ToString() + " " + iHour.ToString() + ":" + icMinute.ToString() + ":0";
                    iDateTimePickerFormat = 1;
                    try
                    {
                        // The DateTime constructor throws for impossible fields, such as month 0
                        // or day 31 of a 30-day month. The picker's Value setter throws outside
                        // its MinDate and MaxDate. Either failure sends the call to the text
                        // route.
                        pDTPicker.Value = new System.DateTime(iYear, iMonth, iDay, iHour, icMinute, 0);
                    }
                    catch (Exception)
                    {
                        // The route switches to 2 before the attempt, so a success here keeps the
                        // text route for later calls.
                        iDateTimePickerFormat = 2;
                        tString = "" + iYear.ToString() + "/" + iMonth.ToString() + "/" + iDay.ToString() + " " + iHour.ToString() + ":" + icMinute.ToString() + ":0";
                        try
                        {
                            pDTPicker.Text = tString;
                        }
                        catch (Exception tt)
                        {
                            // A failure shows a message box to the user, and the caller gets
                            // false.
                            MessageBox.Show("日期出错! " + tt.Message);
                            iDateTimePickerFormat = 0;
                            return false;
                        }
                    }
                    break;
                case 1:
                    try
                    {
                        pDTPicker.Value = new System.DateTime(iYear, iMonth, iDay, iHour, icMinute, 0);
                    }
                    catch (Exception tt)
                    {
                        MessageBox.Show("日期出错! " + tt.Message);
                        iDateTimePickerFormat = 0;
                        return false;
                    }
                    break;
                case 2:
                    tString = "" + iYear.ToString() + "/" + iMonth.ToString() + "/" + iDay.ToString() + " " + iHour.ToString() + ":" + icMinute.ToString() + ":0";
                    try
                    {
                        pDTPicker.Text = tString;
                    }
                    catch (Exception tt)
                    {
                        MessageBox.Show("日期出错! " + tt.Message);
                        iDateTimePickerFormat = 0;
                        return false;
                    }
                    break;
                case 3:
                    return false;
            }
            return true;
        }
        public int TwoDays(bool bZero, TTimesDate tTo, TTimesDate tFrom)
        {
            return TwoDays(bZero, tTo.ThisTD.Year, tTo.ThisTD.Month, tTo.ThisTD.Day, tTo.ThisTD.cHour, tTo.ThisTD.cMinute,
    tFrom.ThisTD.Year, tFrom.ThisTD.Month, tFrom.ThisTD.Day, tFrom.ThisTD.cHour, tFrom.ThisTD.cMinute);
        }
        /// <summary>
        /// Returns the minutes from the second date (Year1 and so on) to the first (Year2 and so
        /// on): the time-of-day difference plus whole calendar days times 1440. Both shared pickers
        /// are overwritten with the two midnights. Example: 08:30 to 07:00 three days later gives
        /// 420 - 510 = -90, plus 3 * 1440, which is 4230. With bZero a negative result becomes 0.
        /// </summary>
        public int TwoDays(bool bZero, int Year2, int Month2, int Day2, int Hour2, int Minute2,
           int Year1, int Month1, int Day1, int Hour1, int Minute1)
        {
            int id;
            string tst;
            string[] uts;
            long ss1, ss2;

            // The time-of-day difference may be negative; the day count added below corrects it.
            int iMin0 = (Hour2 * 60 + Minute2)- (Hour1 * 60 + Minute1);

            ss1 = Year1 * 10000 + Month1 * 100 + Day1;
            ss2 = Year2 * 10000 + Month2 * 100 + Day2;
            // The dates are packed as yyyymmdd integers only for this range check. Anything not
            // above 19001231 or above 29991231 returns 0, as does a date a picker rejects.
            if (ss1 > 29991231 || ss1 <= 19001231 || ss2 > 29991231 || ss2 <= 19001231) return 0;
            if (!SetDateTimePicker(pDateTimePicker0, Year1, Month1, Day1, 0, 0)) return 0;
            if (!SetDateTimePicker(pDateTimePicker1, Year2, Month2, Day2, 0, 0)) return 0;
            // Subtracting two midnights gives whole days, and TimeSpan.ToString prints them as
            // "d.hh:mm:ss", or "hh:mm:ss" for zero days. The piece before the first colon
            // therefore carries the signed day count with zero hours.
            tst = (pDateTimePicker1.Value.Date - pDateTimePicker0.Value.Date).ToString();
            tst = tst.Trim();
            uts = tst.Split(':');
            id = (int)Convert.ToDouble(uts[0]);
            iMin0 += id * 24 * 60;
            if (bZero && iMin0 < 0) iMin0 = 0;
            return iMin0;
        }
    }
}
