/*
 * Helpers on TFunctions that turn a survey point's linked list of readings into per-round detail
 * lists, work out per-unit increments and totals for points whose readings carry several unit
 * entries, and answer small lookups over config arrays, tree nodes and fixed byte-array strings.
 * Each reading is matched to a survey round by GetTimesN, which scans the building's TTimesDate
 * list from its second node. ThisDays and TotalDays come from TwoDays, and per-round values are
 * filled only when the previous reading belongs to the round just before. Text fields are byte
 * arrays read through FromBytesToString, and CompareBytes compares them as strings. Buildings with
 * BuildingID 1 or 2 are tree nodes whose children hold further buildings, which the tree helpers
 * look through.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace Settlement10x
{
  internal partial class TFunctions
    {
        /// <summary>
        /// Writes ThisWY and TotalWY on one unit's TCXData entries and iThisDays, iTotalDays and
        /// TimesN on the readings that carry that unit. Readings without an entry for cUnitNum are
        /// skipped. cPrev is the reading being processed and cNext the previous one that carries
        /// the unit. Each entry checked is the one found on a reading chosen for having the unit,
        /// so cCXNext is never null. WY values of 99999990.0 or more never enter arithmetic;
        /// instead 99999999.0 is written.
        /// </summary>
        public void CalculateAUnitNumsZCZLDate(Building cB, SettlementPoints cCP, byte[] cUnitNum)
        {
            PointsData cNext ;
            // Start at the first reading that has an entry for the unit; if there is none the loop
            // body never runs.
            PointsData cPrev =  GetAUnitNumsZCZLPointsData(cCP.PNext,cUnitNum);
            // cNext begins equal to cPrev, so on the first pass the consecutive-round test below
            // can never hold and a first reading outside round 1 takes the fallback path.
            cNext = cPrev;
            TCXData cCXPrev, cCXNext;
            TTimesDate cTXTD = cB.BuildingTimesDate;
            int iTimesNPrev = GetTimesN(cPrev, cTXTD);
            for (; cPrev != null; cPrev = cPrev.Next)
            {
                // Re-searching from cPrev skips readings without this unit. On the first pass it
                // returns the same reading.
                cPrev = GetAUnitNumsZCZLPointsData(cPrev, cUnitNum);
                if (cPrev == null)
                    return;
                int iTimesNNext = GetTimesN(cPrev, cTXTD);
                // Store the round number on the reading itself. It is -1 when no round in the
                // times list matches the reading's date.
                cPrev.ThisData.TimesN = iTimesNNext;
                cCXNext = GetAUnitNumsZCZLCXData(cPrev.CXNext, cUnitNum);
                // A round-1 reading is the baseline: days and increments are zero unless its WY is
                // at or above the threshold, in which case both get 99999999.0.
                if (iTimesNNext == 1)
                {
                    cPrev.ThisData.iThisDays = 0;
                    cPrev.ThisData.iTotalDays = 0;
                    if (cCXNext.ThisData.WY < 99999990.0)
                    {
                        cCXNext.ThisData.ThisWY = 0;
                        cCXNext.ThisData.TotalWY = 0;
                    }
                    else
                    {
                        cCXNext.ThisData.ThisWY = 99999999.0;
                        cCXNext.ThisData.TotalWY = 99999999.0;
                    }
                }
                else//只算【第一次】以后的。【这里】
                {
                    // Unit entry on the previous reading that carries the unit. This reading need
                    // not be in the previous round.
                    cCXPrev = GetAUnitNumsZCZLCXData(cNext.CXNext, cUnitNum);
                    //如果任一数据是无效值。要特殊处理。该Data之前的必须都是无效值。之后不是
                    //合法的值
                    if (iTimesNPrev + 1 == iTimesNNext)//这一期的数据!!!!!!!!!!!
                    {
                        // Both readings usable: the increment is the plain difference and the
                        // total extends the previous total. E.g. previous WY 10.0 with TotalWY 3.0
                        // and current WY 12.5 give ThisWY 2.5 and TotalWY 5.5.
                        if (cCXNext.ThisData.WY < 99999990.0 && cCXPrev.ThisData.WY < 99999990.0)
                        {
                            cCXNext.ThisData.ThisWY = cCXNext.ThisData.WY - cCXPrev.ThisData.WY;
                            cCXNext.ThisData.TotalWY = cCXPrev.ThisData.TotalWY + cCXNext.ThisData.ThisWY;
                        }
                        else if (cCXNext.ThisData.WY < 99999990.0)
                        {
                            cCXNext.ThisData.ThisWY = 99999999.0;
                            // The previous value is unusable, so the total is measured from the
                            // earliest usable entry for this unit. Because the current WY passed
                            // the check, the search finds at least the current entry and cannot
                            // return null.
                            cCXPrev = GetTheZCZLUnitsFirstDate(cCP,cCXNext.ThisData.UnitNum);
                            cCXNext.ThisData.TotalWY = cCXNext.ThisData.WY - cCXPrev.ThisData.WY;
                        }
                        else
                        {
                            cCXNext.ThisData.ThisWY = 99999999.0;
                            cCXNext.ThisData.TotalWY = 99999999.0;
                        }
                    }
                    else 
                    {
                        // Rounds are not consecutive, so no increment is defined. The total is
                        // still taken against the unit's earliest usable WY when the current value
                        // is usable.
                        if (cCXNext.ThisData.WY < 99999990.0)
                        {
                            cCXNext.ThisData.ThisWY = 99999999.0;
                            cCXPrev = GetTheZCZLUnitsFirstDate(cCP,cCXNext.ThisData.UnitNum);
                            cCXNext.ThisData.TotalWY = cCXNext.ThisData.WY - cCXPrev.ThisData.WY;
                        }
                        else
                        {
                            cCXNext.ThisData.ThisWY = 99999999.0;
                            cCXNext.ThisData.TotalWY = 99999999.0;
                        }
                    }
                    // Days between this reading and the previous reading that carries the unit,
                    // with the current date passed first.
                    cPrev.ThisData.iThisDays = TwoDays(true, cPrev.ThisData.Year, cPrev.ThisData.Month, cPrev.ThisData.Day,
                            cPrev.ThisData.cHour, cPrev.ThisData.cMinute,
                            cNext.ThisData.Year, cNext.ThisData.Month, cNext.ThisData.Day,
                            cNext.ThisData.cHour, cNext.ThisData.cMinute);
                    // Days from the first real round (the node after the times-list head) to this
                    // reading.
                    cPrev.ThisData.iTotalDays = TwoDays(true,
                            cPrev.ThisData.Year, cPrev.ThisData.Month, cPrev.ThisData.Day,
                            cPrev.ThisData.cHour, cPrev.ThisData.cMinute,
                            cTXTD.Next.ThisTD.Year, cTXTD.Next.ThisTD.Month, cTXTD.Next.ThisTD.Day,
                            cTXTD.Next.ThisTD.cHour, cTXTD.Next.ThisTD.cMinute);
                }
                // Carry the current reading and round forward so the next matching reading
                // compares against them.
                cNext = cPrev;
                iTimesNPrev = iTimesNNext;
            }
            return;
        }
        /// <summary>
        /// Scans readings in list order and, inside each reading, its unit entries in order.
        /// Returns the first entry whose UnitNum matches and whose WY is below 99999990.0, or null
        /// if there is none. The inner break only leaves the entry loop, so the tc check is what
        /// stops the outer loop.
        /// </summary>
        public TCXData GetTheZCZLUnitsFirstDate(SettlementPoints cSP, byte[] cUnitNum)
        {
            PointsData pd;
            TCXData cp;
            TCXData tc = null;
            pd = cSP.PNext;
            for (; pd != null; pd = pd.Next)
            {
                cp = pd.CXNext;
                for (; cp != null; cp = cp.Next)
                {
                    if (CompareBytes(cp.ThisData.UnitNum, cUnitNum) == 0)
                        if (cp.ThisData.WY < 99999990.0)
                        {
                            tc = cp;
                            break;
                        }
                }
                if (tc != null)
                {
                    break;
                }
            }
            return tc;
        }
        /// <summary>
        /// Returns pPD itself or the first later reading that has any unit entry matching cUnitNum,
        /// or null when none does. Callers step with .Next and call again to visit only matching
        /// readings.
        /// </summary>
        public PointsData GetAUnitNumsZCZLPointsData(PointsData pPD, byte[] cUnitNum)
        {
            for (PointsData pd = pPD; pd != null; pd = pd.Next)
            {
                for (TCXData cp = pd.CXNext; cp != null; cp = cp.Next)
                {
                    if (CompareBytes(cp.ThisData.UnitNum, cUnitNum) == 0)
                        return pd;
                }
            }
            return null;
        }
        /// <summary>
        /// Walks the entry chain from pCD and returns the first entry whose UnitNum equals cUnitNum
        /// under CompareBytes, or null.
        /// </summary>
        public TCXData GetAUnitNumsZCZLCXData(TCXData pCD, byte[] cUnitNum)
        {
            for (TCXData cp = pCD; cp != null; cp = cp.Next)
            {
                if (CompareBytes(cp.ThisData.UnitNum, cUnitNum) == 0)
                    return cp;
            }
            return null;
        }

        /// <summary>
        /// Builds a detail list with an empty head node. Each reading of pData is copied into the
        /// node after the head, so callers read from .Next. Per-round fields (fThisSubS, fThisLoad,
        /// ThisDays, fHeightLast) are set only when the previous reading is in the round just
        /// before. Otherwise they keep the values the PointsDataDetail constructor gives them.
        /// Totals are set for every reading outside round 1.
        /// </summary>
        public PointsDataDetail GetPointsDataDetail16(PointsData pData, TTimesDate cTD)
        {
            PointsDataDetail pDataDetail;
            PointsDataDetail cDataDetail = new PointsDataDetail();
            pDataDetail = cDataDetail;
            PointsData pd;
            PointsData cPD = pData;
            PointsData cPrevPD = cPD;
            // cPD stays fixed on the first reading and serves as the load baseline. cPrevPD trails
            // one reading behind pd.
            double dTotalS; int iprevTimesN = GetTimesN(cPD, cTD);
            dTotalS = 0;
            pd = pData;
            for (; pd != null; pd = pd.Next)
            {
                int iTimesN = GetTimesN(pd, cTD);
                pDataDetail.Next = new PointsDataDetail();
                pDataDetail = pDataDetail.Next;
                pDataDetail.ThisData.TimesN = iTimesN;
                pDataDetail.ThisData.Year = pd.ThisData.Year;
                pDataDetail.ThisData.Month = pd.ThisData.Month;
                pDataDetail.ThisData.Day = pd.ThisData.Day;
                pDataDetail.ThisData.cHour = pd.ThisData.cHour;
                pDataDetail.ThisData.cMinute = pd.ThisData.cMinute;
                pDataDetail.ThisData.ymdhm = GetymdhmDouble(pd);
                pDataDetail.ThisData.fHeight = pd.ThisData.Height;
                pDataDetail.ThisData.fLoads = pd.ThisData.Loads;
                pDataDetail.ThisData.bThisS = pd.ThisData.bThisS;
                pDataDetail.ThisData.fThisS = pd.ThisData.ThisS;
                pDataDetail.ThisData.cState = FromBytesToString(pd.ThisData.cState);
                if (iTimesN == 1)
                {
                    pDataDetail.ThisData.fThisSubS = 0;
                    pDataDetail.ThisData.fThisLoad = 0;
                    pDataDetail.ThisData.ThisDays = 0;
                    pDataDetail.ThisData.fTotalS = 0;
                    pDataDetail.ThisData.fTotalLoad = 0;
                    pDataDetail.ThisData.TotalDays = 0;
                }
                else
                {
                    // Increment as current height minus previous height, or the reading's own
                    // ThisS when bThisS is set. E.g. previous 5.20 and current 5.17 give -0.03.
                    if ((iprevTimesN + 1) == iTimesN)
                    {
                        pDataDetail.ThisData.fHeightLast = cPrevPD.ThisData.Height;
                        if(pd.ThisData.bThisS)
                            pDataDetail.ThisData.fThisSubS = pd.ThisData.ThisS;
                        else
                            pDataDetail.ThisData.fThisSubS = pd.ThisData.Height - cPrevPD.ThisData.Height;
                        pDataDetail.ThisData.fThisLoad = pd.ThisData.Loads - cPrevPD.ThisData.Loads;
                        pDataDetail.ThisData.ThisDays = TwoDays(true, pd.ThisData.Year, pd.ThisData.Month, pd.ThisData.Day,
                                pd.ThisData.cHour, pd.ThisData.cMinute,
                                cPrevPD.ThisData.Year, cPrevPD.ThisData.Month, cPrevPD.ThisData.Day,
                                cPrevPD.ThisData.cHour, cPrevPD.ThisData.cMinute);
                    }
                    // The running total adds every reading outside round 1, even across a gap in
                    // rounds. On the first reading cPrevPD is the reading itself, so the height
                    // path adds 0.
                    if (pd.ThisData.bThisS)
                        dTotalS += pd.ThisData.ThisS;
                    else
                        dTotalS = dTotalS + pd.ThisData.Height - cPrevPD.ThisData.Height;

                    pDataDetail.ThisData.fTotalS = dTotalS;
                    // Load total is measured from the first reading in the list, not accumulated
                    // step by step.
                    pDataDetail.ThisData.fTotalLoad = pd.ThisData.Loads - cPD.ThisData.Loads;
                    pDataDetail.ThisData.TotalDays = TwoDays(
                            true,
                            pd.ThisData.Year, pd.ThisData.Month, pd.ThisData.Day,
                            pd.ThisData.cHour, pd.ThisData.cMinute,
                            cTD.Next.ThisTD.Year, cTD.Next.ThisTD.Month, cTD.Next.ThisTD.Day,
                            cTD.Next.ThisTD.cHour, cTD.Next.ThisTD.cMinute);
                }
                cPrevPD = pd;
                iprevTimesN = iTimesN;
            }
            return cDataDetail;
        }
        /// <summary>
        /// Same walk as GetPointsDataDetail16, but the values come from the readings' x and y
        /// fields. fHeight gets x and fHeightLast gets y for every reading. fThisLoad and
        /// fTotalLoad track changes in y, and Loads is only copied.
        /// </summary>
        public PointsDataDetail GetPointsDataDetail11_1(PointsData pData, TTimesDate cTD)
        {
            PointsDataDetail pDataDetail;
            PointsDataDetail cDataDetail = new PointsDataDetail();
            pDataDetail = cDataDetail;
            PointsData pd;
            PointsData cPD = pData;
            PointsData cPrevPD = cPD;
            double dTotalS;
            double dTotalLoadS;
            int iprevTimesN = GetTimesN(cPD, cTD);
            dTotalS = 0;
            dTotalLoadS = 0;
            pd = pData;
            for (; pd != null; pd = pd.Next)
            {
                int iTimesN = GetTimesN(pd, cTD);
                pDataDetail.Next = new PointsDataDetail();
                pDataDetail = pDataDetail.Next;
                pDataDetail.ThisData.TimesN = iTimesN;
                pDataDetail.ThisData.Year = pd.ThisData.Year;
                pDataDetail.ThisData.Month = pd.ThisData.Month;
                pDataDetail.ThisData.Day = pd.ThisData.Day;
                pDataDetail.ThisData.cHour = pd.ThisData.cHour;
                pDataDetail.ThisData.cMinute = pd.ThisData.cMinute;
                pDataDetail.ThisData.ymdhm = GetymdhmDouble(pd);
                pDataDetail.ThisData.fHeight = pd.ThisData.x;
                pDataDetail.ThisData.fHeightLast = pd.ThisData.y;
                pDataDetail.ThisData.fLoads = pd.ThisData.Loads;
                pDataDetail.ThisData.bThisS = pd.ThisData.bThisS;
                pDataDetail.ThisData.fThisS = pd.ThisData.ThisS;
                pDataDetail.ThisData.fThisDy = pd.ThisData.ThisDy;
                pDataDetail.ThisData.cState = FromBytesToString(pd.ThisData.cState);
                if (iTimesN == 1)
                {
                    pDataDetail.ThisData.fThisSubS = 0;
                    pDataDetail.ThisData.fThisLoad = 0;
                    pDataDetail.ThisData.ThisDays = 0;
                    pDataDetail.ThisData.fTotalS = 0;
                    pDataDetail.ThisData.fTotalLoad = 0;
                    pDataDetail.ThisData.TotalDays = 0;
                }
                else
                {
                    if ((iprevTimesN + 1) == iTimesN)
                    {
                        // With bThisS the stored ThisS and ThisDy are divided by 1000. Otherwise x
                        // and y are differenced against the previous reading, e.g. x 1.250 after
                        // 1.245 gives 0.005.
                        if (pd.ThisData.bThisS)
                        {
                            pDataDetail.ThisData.fThisSubS = pd.ThisData.ThisS / 1000.0;
                            pDataDetail.ThisData.fThisLoad = pd.ThisData.ThisDy / 1000.0;
                        }
                        else
                        {
                            pDataDetail.ThisData.fThisSubS = pd.ThisData.x - cPrevPD.ThisData.x;
                            pDataDetail.ThisData.fThisLoad = pd.ThisData.y - cPrevPD.ThisData.y;
                        }
                        pDataDetail.ThisData.ThisDays = TwoDays(true, pd.ThisData.Year, pd.ThisData.Month, pd.ThisData.Day,
                                pd.ThisData.cHour, pd.ThisData.cMinute,
                                cPrevPD.ThisData.Year, cPrevPD.ThisData.Month, cPrevPD.ThisData.Day,
                                cPrevPD.ThisData.cHour, cPrevPD.ThisData.cMinute);
                    }
                    // Both running totals grow from every reading outside round 1 in list order.
                    // The first reading adds zero on the difference path because cPrevPD is
                    // itself.
                    if (pd.ThisData.bThisS)
                    {
                        dTotalS += pd.ThisData.ThisS / 1000.0;
                        dTotalLoadS += pd.ThisData.ThisDy / 1000.0;
                    }
                    else
                    {
                        dTotalS = dTotalS + pd.ThisData.x - cPrevPD.ThisData.x;
                        dTotalLoadS = dTotalLoadS + pd.ThisData.y - cPrevPD.ThisData.y;
                    }
                    pDataDetail.ThisData.fTotalS = dTotalS;
                    pDataDetail.ThisData.fTotalLoad = dTotalLoadS;
                    pDataDetail.ThisData.TotalDays = TwoDays(
                            true,
                            pd.ThisData.Year, pd.ThisData.Month, pd.ThisData.Day,
                            pd.ThisData.cHour, pd.ThisData.cMinute,
                            cTD.Next.ThisTD.Year, cTD.Next.ThisTD.Month, cTD.Next.ThisTD.Day,
                            cTD.Next.ThisTD.cHour, cTD.Next.ThisTD.cMinute);
                }
                cPrevPD = pd;
                iprevTimesN = iTimesN;
            }
            return cDataDetail;
        }
        /// <summary>
        /// Same list building as GetPointsDataDetail16, with two differences. The height increment
        /// is previous minus current, so previous 5.20 and current 5.17 give +0.03. A stored ThisS
        /// is divided by 1000, so ThisS 3 gives 0.003. The head node is returned, with data
        /// starting at PLDHead.Next.
        /// </summary>
        public PointsDataDetail GetPointsDataDetail(PointsData pData, TTimesDate TD)
        {
            PointsDataDetail PLDHead = new PointsDataDetail();
            PointsDataDetail PD = PLDHead;
            PointsData cPointsData;
            PointsData pCurrentPD = pData;
            PointsData pPrevPD = pCurrentPD;
            double fTotalS; int prevTimesN = GetTimesN(pCurrentPD, TD);
            fTotalS = 0;
            cPointsData = pData;
            for (; cPointsData != null; cPointsData = cPointsData.Next)
            {
                int iTimesN = GetTimesN(cPointsData, TD);
                PD.Next = new PointsDataDetail();
                PD = PD.Next;
                PD.ThisData.TimesN = iTimesN;
                PD.ThisData.Year = cPointsData.ThisData.Year;
                PD.ThisData.Month = cPointsData.ThisData.Month;
                PD.ThisData.Day = cPointsData.ThisData.Day;
                PD.ThisData.cHour = cPointsData.ThisData.cHour;
                PD.ThisData.cMinute = cPointsData.ThisData.cMinute;
                PD.ThisData.ymdhm = GetymdhmDouble(cPointsData);
                PD.ThisData.fHeight = cPointsData.ThisData.Height;
                PD.ThisData.fLoads = cPointsData.ThisData.Loads;
                PD.ThisData.bThisS = cPointsData.ThisData.bThisS;
                PD.ThisData.fThisS = cPointsData.ThisData.ThisS;
                PD.ThisData.cState = FromBytesToString(cPointsData.ThisData.cState);
                
                if (iTimesN == 1)
                {
                    PD.ThisData.fThisSubS = 0;
                    PD.ThisData.fThisLoad = 0;
                    PD.ThisData.ThisDays = 0;
                    PD.ThisData.fTotalS = 0;
                    PD.ThisData.fTotalLoad = 0;
                    PD.ThisData.TotalDays = 0;
                }
                else
                {
                    if ((prevTimesN + 1) == iTimesN)
                    {
                        PD.ThisData.fHeightLast = pPrevPD.ThisData.Height;
                        if (cPointsData.ThisData.bThisS)
                            PD.ThisData.fThisSubS = cPointsData.ThisData.ThisS / 1000.0;
                        else
                            PD.ThisData.fThisSubS = pPrevPD.ThisData.Height - cPointsData.ThisData.Height;
                        PD.ThisData.fThisLoad = cPointsData.ThisData.Loads - pPrevPD.ThisData.Loads;
                        PD.ThisData.ThisDays = TwoDays(true, cPointsData.ThisData.Year, cPointsData.ThisData.Month, cPointsData.ThisData.Day,
                                cPointsData.ThisData.cHour, cPointsData.ThisData.cMinute,
                                pPrevPD.ThisData.Year, pPrevPD.ThisData.Month, pPrevPD.ThisData.Day,
                                pPrevPD.ThisData.cHour, pPrevPD.ThisData.cMinute);
                    }
                    if (cPointsData.ThisData.bThisS)
                        fTotalS += cPointsData.ThisData.ThisS / 1000.0;
                    else
                        fTotalS = fTotalS + pPrevPD.ThisData.Height - cPointsData.ThisData.Height;

                    PD.ThisData.fTotalS = fTotalS;
                    // Load total is relative to the first reading, pCurrentPD, which never moves.
                    PD.ThisData.fTotalLoad = cPointsData.ThisData.Loads - pCurrentPD.ThisData.Loads;
                    PD.ThisData.TotalDays = TwoDays(
                            true,
                            cPointsData.ThisData.Year, cPointsData.ThisData.Month, cPointsData.ThisData.Day,
                            cPointsData.ThisData.cHour, cPointsData.ThisData.cMinute,
                            TD.Next.ThisTD.Year, TD.Next.ThisTD.Month, TD.Next.ThisTD.Day,
                            TD.Next.ThisTD.cHour, TD.Next.ThisTD.cMinute);
                }
                pPrevPD = cPointsData;
                prevTimesN = iTimesN;
            }
            return PLDHead;
        }
        /// <summary>
        /// Builds a detail list for a point with PointsID 12 or 14 from values already stored on
        /// its readings, such as TimesN, iThisDays and iTotalDays. It computes nothing. For any
        /// other PointsID, PD stays null and only the empty head node comes back. Each reading's
        /// height fields come from one chosen unit entry.
        /// </summary>
        public PointsDataDetail GetPointsDataDetail1214(SettlementPoints SP, string cUNitNum,double fSD)
        {
            PointsDataDetail PDDHead;
            PointsDataDetail PDD;

            PointsData PD=null ;
            

            PDD = new PointsDataDetail();
            PDDHead = PDD;
            switch (SP.ThisData.PointsID)
            {
                case 12:
                    PD = SP.PNext;
                    break;
                case 14:
                    PD = SP.PNext;
                    break;
            }
            for (; PD != null; PD = PD.Next)
            {
                PDD.Next = new PointsDataDetail();
                PDD = PDD.Next;
                PDD.ThisData.TimesN = PD.ThisData.TimesN;
                PDD.ThisData.Year = PD.ThisData.Year;
                PDD.ThisData.Month = PD.ThisData.Month;
                PDD.ThisData.Day = PD.ThisData.Day;
                PDD.ThisData.cHour = PD.ThisData.cHour;
                PDD.ThisData.cMinute = PD.ThisData.cMinute;
                PDD.ThisData.ymdhm = GetymdhmDouble(PD);
                // Day counts are taken as stored, so for these points they must have been written
                // earlier, as CalculateAUnitNumsZCZLDate does per unit.
                PDD.ThisData.ThisDays = PD.ThisData.iThisDays;
                PDD.ThisData.TotalDays = PD.ThisData.iTotalDays;
                PDD.ThisData.fLoads = PD.ThisData.Loads;
                PDD.ThisData.cState = FromBytesToString(PD.ThisData.cState);
                TCXData TCXD;
                for (TCXD = PD.CXNext; TCXD != null; TCXD = TCXD.Next)
                {
                    // For PointsID 12 the entry is chosen by UnitNum text. For 14 it is chosen by
                    // SD within 0.1 of fSD, so with fSD 2.0 a value of 1.95 matches and 2.15 does
                    // not.
                    if ((SP.ThisData.PointsID == 12) && (FromBytesToString(TCXD.ThisData.UnitNum) == cUNitNum))
                    {
                        break;
                    }
                    if ((SP.ThisData.PointsID == 14) && (Math.Abs(TCXD.ThisData.SD - fSD) < 0.1))
                    {
                        break;
                    }
                }
                // If no entry matches, the height fields of this node keep their constructed
                // values.
                if (TCXD != null)
                {
                    PDD.ThisData.fHeight = TCXD.ThisData.WY;
                    PDD.ThisData.fThisSubS = TCXD.ThisData.ThisWY;
                    PDD.ThisData.fTotalS = TCXD.ThisData.TotalWY;
                    if (SP.ThisData.PointsID == 14)
                        PDD.ThisData.fTotalS = TCXD.ThisData.WY;//14表的水位是总水位不是总加权！！！！
                }
            }
            return PDDHead;
        }

        /// <summary>
        /// True when any node from pPD onward, including pPD itself, has a non-zero hour or minute.
        /// Returns false for null or an all-midnight list.
        /// </summary>
        public bool PointsShowHourAndMin(TTimesDate pPD)
        {
            for (; pPD != null; pPD = pPD.Next)
            {
                if (ShowHourAndMin(pPD.ThisTD.cHour, pPD.ThisTD.cMinute))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Same test over a TSettlementPointData list, starting with the node passed in.
        /// </summary>
        public bool PointsShowHourAndMin(TSettlementPointData pPD)
        {
            for (; pPD != null; pPD = pPD.Next)
            {
                if (ShowHourAndMin(pPD.ThisData.cHour, pPD.ThisData.cMinute))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Same test over a PointsData list, starting with the node passed in.
        /// </summary>
        public bool PointsShowHourAndMin(PointsData pPD)
        {
            for (; pPD != null; pPD = pPD.Next)
            {
                if (ShowHourAndMin(pPD.ThisData.cHour, pPD.ThisData.cMinute))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// True unless both hour and minute are zero, e.g. 0:30 gives true and 0:00 false.
        /// </summary>
        public bool ShowHourAndMin(int iH, int iM)
        {
            if (iH != 0 || iM != 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Finds the round whose date equals the reading's date by TwoDateTimesCmp returning 0,
        /// starting after TD's head node. Returns that round's TimesN, or -1 when pData is null or
        /// no round matches. TD itself must not be null.
        /// </summary>
        public int GetTimesN(PointsData pData, TTimesDate TD)
        {
            TTimesDate cTTD;
            int iTimesN = -1;
            cTTD = TD.Next;
            if (pData != null)
                for (; cTTD != null; cTTD = cTTD.Next)
                {
                    if (TwoDateTimesCmp(pData, cTTD) == 0)
                    {
                        iTimesN = cTTD.ThisTD.TimesN;
                        break;
                    }
                }
            return iTimesN;
        }
        #region MyRegion
        /// <summary>
        /// Looks up a report config by building and point ID in the first 15 slots of cfg.m_RpCfg.
        /// When none matches it claims the first slot whose RpID is 0, storing a new SysCfgRP
        /// there, so the call can change cfg. If every slot is taken it shows a message box and
        /// returns null. E.g. BuildingID 0 with RpPtID 100 searches for RpID 13 and point 0.
        /// </summary>
        public SysCfgRP GetRpSysConfig(SysConfig cfg, int BuildingID,int RpPtID)
        {
            if (RpPtID == 100)
                RpPtID = 0;
            SysCfgRP SRP;
            int BID = BuildingID;
            if (BID == 0)
                BID = 13;
            SRP = null;
            for (int Sx = 0; Sx < 15; Sx++)
            {
                if (cfg.m_RpCfg[Sx].ThisCfg.RpID == BID && cfg.m_RpCfg[Sx].ThisCfg.m_cRpPointID ==RpPtID)
                {
                    SRP = cfg.m_RpCfg[Sx];
                    break;
                }
            }
            if (SRP == null)
            {
                for (int Sx = 0; Sx < 15; Sx++)
                {
                    if (cfg.m_RpCfg[Sx].ThisCfg.RpID == 0)
                    {
                        cfg.m_RpCfg[Sx] = new SysCfgRP(BID, RpPtID);
                        SRP = cfg.m_RpCfg[Sx];
                        break;
                    }
                }
            }
            if (SRP == null)
                MessageBox.Show("系统报表配置出错。");
            return SRP;
        }
        #endregion
        /// <summary>
        /// Returns the first of 15 IQ config slots whose IqID equals the building ID, with 0 mapped
        /// to 13, or null. IqPtID does not affect the result, and no slot is created.
        /// </summary>
        public SysCfgIQ GetIqSysConfig(SysConfig cfg, int BuildingID,int IqPtID)
        {
            SysCfgIQ sIQ;
            int BID = BuildingID;
            if (BID == 0)
                BID = 13;
            sIQ = null;
            for (int Sx = 0; Sx < 15; Sx++)
            {
                if (cfg.m_IqCfg[Sx].ThisCfg.IqID == BID)
                {
                    sIQ = cfg.m_IqCfg[Sx];
                    break;
                }
            }
            return sIQ;
        }

        /// <summary>
        /// Accepts dates with three parts separated by '/', '.' or '-'. The separators are tried in
        /// that order, and anything else gives " 无" with a leading space. The text is then parsed
        /// by assigning it to DateTimePicker1.Text; an exception there also gives " 无". On success
        /// the date part is returned as a long date string in the current culture.
        /// </summary>
        public string SetJDDate(byte[] cJDDate)
        {
            string sJDDate = FromBytesToString(cJDDate);
            sJDDate = sJDDate.Trim();
            string[] sArray = sJDDate.Split('/');
            if (sArray.Length < 3)
                sArray = sJDDate.Split('.');
            if (sArray.Length < 3)
                sArray = sJDDate.Split('-');
            if (sArray.Length < 3)
            {
                return " 无";
            }
            else
            {
                try
                {
                    DateTimePicker1.Text = FromBytesToString(cJDDate);
                }
                catch (System.Exception)
                {
                    return " 无";
                }
                System.DateTime dtD = DateTimePicker1.Value;
                dtD = dtD.Date;
                return dtD.ToLongDateString();
            }
        }

        /// <summary>
        /// Strings shorter than 8 characters, or ones TestInputedDateTime (mode 5) rejects, give
        /// "无". Unlike SetJDDate this has no leading space. Valid ones are formatted by
        /// GetDateString2.
        /// </summary>
        public string GetJDDate(string sDate)
        {
            if (sDate.Length < 8)
            {
                return "无";
            }
            else
            {
                TTimesDate TD = TestInputedDateTime(sDate, null, null, 5);
                if (TD == null)
                    return "无";
                else
                    return GetDateString2(0,TD, 1);
            }
        }
        /// <summary>
        /// For a building with ID 1 or 2 returns cBL, otherwise cB itself. A null cB gives null
        /// whatever cBL is.
        /// </summary>
        public Building GetTCB(Building cB,Building cBL)
        {
            Building TCB = null;
            if (cB != null)
            {
                if ((cB.ThisData.BuildingID == 1) || (cB.ThisData.BuildingID == 2))
                    TCB = cBL;
                else
                    TCB = cB;
            }
            return TCB;
        }
        /// <summary>
        /// Node counterpart of GetTCB: the node's Tag must hold a Building. IDs 1 and 2 select
        /// BLNode, others BNode, and a null BNode gives null.
        /// </summary>
        public TreeNode GetTCBNode(TreeNode BNode,TreeNode BLNode)
        {
            TreeNode TCBNode = null;
            if (BNode != null)
            {
                Building TBD = (Building)BNode.Tag;
                if ((TBD.ThisData.BuildingID == 1) || (TBD.ThisData.BuildingID == 2))
                    TCBNode = BLNode;
                else
                    TCBNode = BNode;
            }
            return TCBNode;
        }
        /// <summary>
        /// Climbs from BNode to its level-1 ancestor. If that ancestor's building has ID 1 or 2 the
        /// ancestor is returned, otherwise PNode. With no BNode, PNode is returned, and a null
        /// PNode always gives null.
        /// </summary>
        public TreeNode GetPrjNode(TreeNode PNode, TreeNode BNode)
        {
            TreeNode PrjNode=null;
            if (PNode == null)
                return null;
            else
            {
                if (BNode == null)
                    PrjNode = PNode;
                else
                {
                    // Empty-body loop: only the parent steps run, stopping at the level-1
                    // ancestor.
                    for (; BNode.Level != 1; BNode = BNode.Parent)
                        ;
                    Building TBD = (Building)BNode.Tag;
                    if ((TBD.ThisData.BuildingID == 1) || (TBD.ThisData.BuildingID == 2))
                        PrjNode = BNode;
                    else
                        PrjNode = PNode;
                }
                return PrjNode;
            }
        }
        //查找第一个非层建筑节点
        public TreeNode GetFirstBNode(TreeNode PNode, TreeNode BNode)
        {
            // Same ancestor test as GetPrjNode, but it returns the first child of the chosen node,
            // which is null when that node has no children.
            TreeNode FirstBNode=null;
            if (PNode == null)
                return null;
            else
            {
                if (BNode == null)
                {
                    FirstBNode = PNode.FirstNode;
                }
                else
                {
                    //判断是否是层建筑
                    for (; BNode.Level != 1; BNode = BNode.Parent)
                        ;
                    Building TBD = (Building)BNode.Tag;
                    if ((TBD.ThisData.BuildingID == 1) || (TBD.ThisData.BuildingID == 2))
                        FirstBNode = BNode.FirstNode;
                    else
                        FirstBNode = PNode.FirstNode;
                }
                return FirstBNode;
            }
        }
        /// <summary>
        /// IDs match when equal, and 0 and 13 also count as the same. E.g. (0, 13) and (13, 0) give
        /// true, and (1, 2) gives false.
        /// </summary>
        public bool IsSameAp(Building cTCB, Building B)
        {
            if (cTCB.ThisData.BuildingID == B.ThisData.BuildingID)
                return true;
            else if (((cTCB.ThisData.BuildingID == 0) && (B.ThisData.BuildingID == 13))
                || ((cTCB.ThisData.BuildingID == 13) && (B.ThisData.BuildingID == 0)))
                return true;
            else
                return false;
        }
        /// <summary>
        /// Walks FirstBNode and its following siblings. For a building node with ID 1 or 2 it
        /// checks that node's direct children; otherwise it checks the node itself. For each
        /// building that IsSameAp matches with cTCB, it calls DelAPointsTimeDateFromB with the
        /// reading's time value and then PointsTimeDateREMOVE with the point and reading.
        /// </summary>
        public void DelAPointsTimeDateFromPrj(Building cTCB, TreeNode FirstBNode,SettlementPoints cCurrentPoint, PointsData cPD)
        {
            TreeNode TNode;

            for (TNode = FirstBNode; TNode != null; TNode = TNode.NextNode)
            {
                TreeNode TNodeF;
                Building TBD = (Building)TNode.Tag;
                if ((TBD.ThisData.BuildingID == 1) || (TBD.ThisData.BuildingID == 2))
                {
                    TNodeF = TNode.FirstNode;
                    for (; TNodeF != null; TNodeF = TNodeF.NextNode)
                    {
                        TBD = (Building)TNodeF.Tag;
                        if (IsSameAp(cTCB, TBD))
                        {
                            DelAPointsTimeDateFromB(TBD, GetymdhmDouble(cPD));
                            PointsTimeDateREMOVE(TBD, cCurrentPoint, cPD);
                        }
                    }
                }
                else
                {
                    if (IsSameAp(cTCB, TBD))
                    {
                        DelAPointsTimeDateFromB(TBD, GetymdhmDouble(cPD));
                        PointsTimeDateREMOVE(TBD, cCurrentPoint, cPD);
                    }
                }
            }
        }
        /// <summary>
        /// Returns the first direct child of cInNode whose Text equals sName exactly
        /// (case-sensitive), or null when cInNode is null or no child matches. Deeper nodes are not
        /// searched.
        /// </summary>
        public TreeNode GetANode(TreeNode cInNode, string sName)
        {
            TreeNode TNode = cInNode;
            if(TNode!=null)
                TNode = TNode.FirstNode;
            for (; TNode != null; TNode = TNode.NextNode)
            {
                if (TNode.Text == sName)
                {
                    break;
                }
            }
            return TNode;
        }

        /// <summary>
        /// Unless the head node's TimesN is 1, the next date is the head node's date plus
        /// DaysOfPerTime times the unit factor in minutes. E.g. 3 with a factor of 60 adds 180
        /// minutes. Otherwise "还没开始" is returned.
        /// </summary>
        public string GetBuildingNextDate(Building cB,int iKey)
        {
            TTimesDate TDNext, TDFirst;
            int iMins;
            string sNextDate = "还没开始";
            if (cB.BuildingTimesDate.ThisTD.TimesN-1 != 0)
            {
                iMins = cB.ThisData.DaysOfPerTime * (int)GetMinutesOfPrefictHCof(cB.ThisData.cUnitDaysOfPerTime);
                TDFirst = cB.BuildingTimesDate;
                TDNext = DateAddMinutes(iMins, cB.ThisData.cUnitDaysOfPerTime, TDFirst);
                sNextDate = GetDateString2(cB.ThisData.cUnitDaysOfPerTime,TDNext, iKey);
            }
            return sNextDate;
        }
        /// <summary>
        /// Divides the head node's ymdhm by TimesN - 2 when that is positive. E.g. 30 with TimesN 5
        /// gives 10, which GetDaysString formats. Smaller TimesN gives "--", so there is never a
        /// division by zero.
        /// </summary>
        public string GetBuildingMeanTimeDate(Building cB)
        {
            string sMeanTimeDate;
            if ((cB.BuildingTimesDate.ThisTD.TimesN  - 2) > 0)
                sMeanTimeDate = GetDaysString(cB.BuildingTimesDate.ThisTD.ymdhm / ((cB.BuildingTimesDate.ThisTD.TimesN - 2)), cB.ThisData.cUnitDaysOfPerTime);
            else
                sMeanTimeDate = "--";
            return sMeanTimeDate;
        }
        /// <summary>
        /// Truncates iDays to an int and lets DecodeDateString fill days, hours and minutes in
        /// iarray[0..2]. Only non-zero parts are joined, so a zero value gives an empty string.
        /// </summary>
        public string GetDaysString(double iDays,int iUnit)
        {
            int[] iarray= new int[3];
            string sTmpDays = "";
            DecodeDateString(iarray,(int)iDays,iUnit);
            if (iarray[0] != 0)
                sTmpDays = sTmpDays + iarray[0].ToString() + "天";
            if (iarray[1] != 0)
                sTmpDays = sTmpDays + iarray[1].ToString() + "小时";
            if (iarray[2] != 0)
                sTmpDays = sTmpDays + iarray[2].ToString() + "分钟";
            return sTmpDays;

        }
        /// <summary>
        /// Same as the unit overload, without a unit argument, but an all-zero result becomes "0天"
        /// instead of an empty string.
        /// </summary>
        public string GetDaysString(int iDays)
        {
            int[] iarray = new int[3];
            string sTmpDays = "";
            DecodeDateString(iarray, iDays);
            if (iarray[0] != 0)
                sTmpDays = sTmpDays + iarray[0].ToString() + "天";
            if (iarray[1] != 0)
                sTmpDays = sTmpDays + iarray[1].ToString() + "小时";
            if (iarray[2] != 0)
                sTmpDays = sTmpDays + iarray[2].ToString() + "分钟";
            if (string.IsNullOrEmpty(sTmpDays))
                sTmpDays = "0天";
            return sTmpDays;
        }

        /// <summary>
        /// Formats a reading's own date fields through the main overload.
        /// </summary>
        public string GetDateString(bool bShowHM, PointsData PD)
        {
            return GetDateString(bShowHM, PD.ThisData.Year, PD.ThisData.Month, PD.ThisData.Day,
                                PD.ThisData.cHour,PD.ThisData.cMinute);
        }
        /// <summary>
        /// iDate must hold year, month, day, hour and minute at indexes 0 to 4.
        /// </summary>
        public string GetDateString(bool bShowHM,int[] iDate)
        {
            return GetDateString(bShowHM, iDate[0], iDate[1], iDate[2], iDate[3], iDate[4]);
        }
        public string GetDateString(bool bShowHM, TTimesDate pD)
        {
            return GetDateString(bShowHM, pD.ThisTD.Year, pD.ThisTD.Month, pD.ThisTD.Day, pD.ThisTD.cHour, pD.ThisTD.cMinute);
        }
        /// <summary>
        /// Joins year, month and day with dots and appends " HH:mm" when bShowHM is set. Each part
        /// other than the year is left-padded to two digits, e.g. month 3 becomes "03".
        /// </summary>
        public string GetDateString(bool bShowHM, int iYear, int iMonth, int iDay, int iHour, int iMinute)
        {
            string sDate;
            if (bShowHM)
                sDate = iYear.ToString("g4") + "." + iMonth.ToString("g2").PadLeft(2, '0') + "." + iDay.ToString("g2").PadLeft(2, '0')
                    + " " + iHour.ToString("g2").PadLeft(2, '0') + ":" + iMinute.ToString("g2").PadLeft(2, '0');
            else
                sDate = iYear.ToString("g4") + "." + iMonth.ToString("g2").PadLeft(2, '0') + "." + iDay.ToString("g2").PadLeft(2, '0');
            return sDate;
        }
        /// <summary>
        /// Allocation already zeroes a byte array, and Initialize adds nothing for bytes, so the
        /// result is iNum zero bytes.
        /// </summary>
        public byte[] GetNewBytes(int iNum)
        {
            byte[] byt = new byte[iNum];
            byt.Initialize();
            return byt;
        }

        /// <summary>
        /// Any BuildingID below 3 (0, 1, 2 or negative) is looked up as 13. Returns the first of 15
        /// warning slots with that ItemID, or null.
        /// </summary>
        public WarningsData GetWarningsValueSysConfig(SysConfig cfg, int BuildingID)
        {
            WarningsData WD;
            int BID = BuildingID;
            if (BID < 3)
                BID = 13;
            WD = null;
            for (int Sx = 0; Sx < 15; Sx++)
            {
                if (cfg.m_Warnings[Sx].ThisCfg.ItemID == BID)
                {
                    WD = cfg.m_Warnings[Sx];
                    break;
                }
            }
            return WD;
        }
        #region 字符串与字节数组的转换
        /// <summary>
        /// Treats the first zero byte as the end of the text. That byte and every later byte are
        /// overwritten with spaces in the caller's array. The whole array is then decoded with
        /// Encoding.Default, whose code page depends on the runtime and system, and trimmed. E.g.
        /// bytes A, B, 0, C decode to "AB".
        /// </summary>
        public string FromBytesToString(byte[] by)
        {
            bool bt = false;
            for (int Sx = 0; Sx < by.Length; Sx++)
            {
                if (bt)
                    by[Sx] = 0x20;
                else if (by[Sx] == 0)
                {
                    by[Sx] = 0x20;
                    bt = true;
                }
            }
            string sTo = System.Text.Encoding.Default.GetString(by);
            return sTo.Trim();
        }
        /// <summary>
        /// Encodes with Encoding.Default and stores into the fixed-size cTo, with the truncation
        /// and terminator rules of CopyBytesToBytes.
        /// </summary>
        public void CopyStringToBytes(string sFrom, byte[] cTo)
        {
            byte[] by = System.Text.Encoding.Default.GetBytes(sFrom);
            CopyBytesToBytes(by, cTo);
        }
        public byte[] FromStringToBytes(string sFrom)
        {
            byte[] by = System.Text.Encoding.Default.GetBytes(sFrom);
            return by;
        }
        /// <summary>
        /// Copies as many bytes as fit and then writes one zero byte. After a short source the zero
        /// follows the copied bytes. When the source fills cTo the last byte is overwritten, so a
        /// 6-byte source into 4 bytes keeps 3. An empty source zeroes cTo[0], which needs cTo to
        /// have at least one byte.
        /// </summary>
        public void CopyBytesToBytes(byte[] cFrom,byte[] cTo)
        {
            int Sx;
            int iMin = cFrom.Length > cTo.Length ? cTo.Length : cFrom.Length;
            for (Sx = 0; Sx < iMin; Sx++)
            {
                cTo[Sx] = cFrom[Sx];
            }
            if (iMin == 0)
                cTo[0] = 0;
            else if (iMin >= cTo.Length)
                cTo[iMin - 1] = 0;
            else
                cTo[iMin] = 0;
        }
        /// <summary>
        /// Compares through FromBytesToString, so cTo is space-padded in place. string.CompareTo is
        /// culture-sensitive, and 0 means equal after trimming.
        /// </summary>
        public int CompareBytes(string sFrom, byte[] cTo)
        {
            string sTo = FromBytesToString(cTo);
            return sFrom.CompareTo(sTo);
        }
        public int CompareBytes(byte[] cFrom, string sTo)
        {
            string sFrom = FromBytesToString(cFrom);
            return sFrom.CompareTo(sTo);
        }
        /// <summary>
        /// Both arrays are converted, and rewritten, by FromBytesToString before the
        /// culture-sensitive string comparison.
        /// </summary>
        public int CompareBytes(byte[] cFrom, byte[] cTo)
        {
            string sFrom = FromBytesToString(cFrom);
            string sTo = FromBytesToString(cTo);
            return sFrom.CompareTo(sTo);
        }

        #endregion

        #region 树形结构的图标索引
        /// <summary>
        /// Maps a building or point type ID to a tree image index, giving 0 for any ID not listed.
        /// </summary>
        public int GetAImageIndex(int BuildOrPointID)
        {
            int iIndex = 0;
            switch (BuildOrPointID)
            {
                case 0:
                    iIndex = 2;//第一层 projects
                    break;
                case 1:
                    iIndex = 11;//层前建筑
                    break;
                case 2:
                    iIndex = 12;//层建筑
                    break;
                case 3:
                case 4:
                    iIndex = 4;//子工程与基础数据
                    break;
                case 11:
                    iIndex = 6;//沉降点
                    break;
                case 12:
                    iIndex = 10;//分层沉降点
                    break;
                case 13://桩基础
                    iIndex = 3;//子工程与基础数据
                    break;
                case 14:
                    iIndex = 9;//剖面点
                    break;
                case 15:
                    iIndex = 7;//电子式静力触探
                    break;
                case 16:
                    iIndex = 8;//深标点
                    break;
            }
            return iIndex;
        }
        #endregion
        #region 树型结构
        /// <summary>
        /// Climbs to the root project node, whose Tag must be a TSTProject. Its state image follows
        /// the four CanLogin/CanEdit combinations: both true gives 1, login only 2, edit only 3 and
        /// neither 4.
        /// </summary>
        public void SetProjectsImage(TreeNode cNode)
        {
            //设置工程图标
            for (; cNode.Level != 0; cNode = cNode.Parent)
                ;

            TSTProject TPRJ = (TSTProject)cNode.Tag;
            if (TPRJ.ThisPJ.CanLogin && TPRJ.ThisPJ.CanEdit)
                cNode.StateImageIndex = 1;
            else if (TPRJ.ThisPJ.CanLogin && (!TPRJ.ThisPJ.CanEdit))
                cNode.StateImageIndex = 2;
            else if ((!TPRJ.ThisPJ.CanLogin) && TPRJ.ThisPJ.CanEdit)
                cNode.StateImageIndex = 3;
            else if ((!TPRJ.ThisPJ.CanLogin) && (!TPRJ.ThisPJ.CanEdit))
                cNode.StateImageIndex = 4;
        }
        /// <summary>
        /// Clears the first 20 counters and then counts buildings by BuildingID and their points by
        /// PointsID, including points in layer buildings. A negative BuildingID counts every
        /// building, otherwise only those with that ID. Any ID used as an index must be below the
        /// array's length.
        /// </summary>
        public void GetTotalNumsOfProject(TSTProject cPJ, int BuildingID, int[] iTotalNum)
        {
            Building cB;
            int Sx;
            for (Sx = 0; Sx < 20; Sx++)
                iTotalNum[Sx] = 0;

            cB = cPJ.BNext;
            for (; cB != null; cB = cB.BNext)
            {
                if ((BuildingID < 0)|| (cB.ThisData.BuildingID == BuildingID))
                {
                    iTotalNum[cB.ThisData.BuildingID]++;
                    GetTotalNumsOfBuilding(cB,iTotalNum);
                    GetTotalNumsOfBuildingLayer(cB, iTotalNum);
                }
            }
        }
        /// <summary>
        /// Adds one to iTotalNum at each point's PointsID for every point in the building.
        /// </summary>
        public void GetTotalNumsOfBuilding(Building cB, int[] iTotalNum)
        {
            SettlementPoints cSP;
            cSP = cB.SNext;
            for (; cSP != null; cSP = cSP.Next)
            {
                iTotalNum[cSP.ThisData.PointsID]++;
            }
        }
        /// <summary>
        /// Counts the points of every layer building under cB. A layer building with ID 16 also
        /// adds one to slot 10.
        /// </summary>
        public void GetTotalNumsOfBuildingLayer(Building cB, int[] iTotalNum)
        {
            Building cBL;
            cBL = cB.NextLayers;
            for (; cBL!= null; cBL = cBL.BNext)
            {//深标点在层建筑
                GetTotalNumsOfBuilding(cBL, iTotalNum);
                if (cBL.ThisData.BuildingID == 16)
                    iTotalNum[10]++;//深标点为分层沉降点
            }
        }
        #endregion
    }
}
