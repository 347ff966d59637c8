/*
 * Holds a report's time-range and part-time options. The constructor fills them with defaults
 * through InitCfgData.
 */
namespace Settlement10x
{
    public class ReportCfg
    {
        public TTimesDate FromTimes = new TTimesDate();
        public TTimesDate ToTimes = new TTimesDate();
        public int iNoFromTimes;
        public int iNoFromDays;
        public bool bToLastTime;
        public int iNoToTimes;
        public int iNoToDays;
        public int iMeanType;
        public bool bOnlyInputedPairs;
        public TTimesDate PartTimes1 = new TTimesDate();
        public TTimesDate PartTimes2 = new TTimesDate();
        public TTimesDate PartTimes3 = new TTimesDate();
        public bool bPJSPartTimes;
        public bool bUsePartTimes;
        public int iTimesNofPartTimes2;

        public ReportCfg()
        {
            InitCfgData();
        }

        /// <summary>
        /// Resets each int and bool setting. For the TTimesDate fields it only writes into the
        /// objects that already exist and never replaces them, so a clone that shares those objects
        /// sees the reset too.
        /// </summary>
        public void InitCfgData()
        {
            FromTimes.ThisTD.TimesN = 1;
            FromTimes.ThisTD.Year = 0;
            iNoFromTimes = 3;
            iNoFromDays = 0;
            ToTimes.ThisTD.TimesN = -1;
            ToTimes.ThisTD.Year = 0;
            iNoToTimes = 4;
            iNoToDays = 0;
            bToLastTime = true;
            iMeanType = 1;
            bOnlyInputedPairs = true;
            bPJSPartTimes = false;
            bUsePartTimes = true;
            PartTimes1.ThisTD.TimesN = -1;
            PartTimes2.ThisTD.TimesN = -1;
            PartTimes3.ThisTD.TimesN = -1;
            iTimesNofPartTimes2 = 3;
        }

        /// <summary>
        /// MemberwiseClone makes a shallow copy: FromTimes, ToTimes and the three PartTimes objects
        /// stay shared, so editing them through the copy also changes the original.
        /// </summary>
        public ReportCfg Clone()
        {
            return (ReportCfg)MemberwiseClone();
        }
    }
}
