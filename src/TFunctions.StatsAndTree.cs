/*
 * Turns each measuring point's per-period records into windowed totals and collects building-wide
 * statistics from them. It also sizes bitmaps and print margins, draws a building outline, fills a
 * project TreeView, and drives Word through COM. The two window methods fetch a point's detail
 * list, locate the first and last nodes that fall inside [lFrom, lTo], write clones into a
 * two-slot result array, and then free the list. GetSTMaxMinData calls the window method for each
 * selected point and each period, and the pair-error methods run GetOnePairErrorsPointData and
 * GetHOfTwoDayFromMean for each point pair. Both fold their results into TMapNotes that the caller
 * supplies, comparing absolute values against whatever fValue or fh0 each note already holds. The
 * tree builders nest projects, buildings, layers and points, and normalise every Checked value as
 * they go.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using Word = Microsoft.Office.Interop.Word;


namespace Settlement10x
{
    partial class TFunctions
    {
        #region CDataOne data deal functions

        /// <summary>
        /// 得到之间的时间差
        /// </summary>
        /// <param name="pDetailRES">返回的结果</param>
        /// <param name="lFrom">开始年月日分秒 %4d%02d%02d%02d%02d</param>
        /// <param name="lTo">结束年月日分秒 %4d%02d%02d%02d%02d</param>
        public int GetPointsDataDetailOfATime(PointsDataDetail[] pDetailRES, double lFrom, double lTo, PointsData pData, TTimesDate TD)
        {
            PointsDataDetail tempDetail = new PointsDataDetail();//把数据全读过来
            PointsDataDetail pDetailFrom, pDetailTo, tempDetail2;
            int ulReturnParam = 0;

            // Both result slots are reset before any search, so a window with no matching record
            // returns them in their initialised state. The caller must pass an array with at least
            // two non-null elements.
            pDetailRES[0].InitPointsDataDetail();
            pDetailRES[1].InitPointsDataDetail();

            tempDetail.Next = null;
            // The returned node acts as a list head: records start at tempDetail.Next, and the
            // head's Next is freed at the end through DeleteDataDetail.
            tempDetail = GetPointsDataDetail(pData, TD);

            //找到从这个时间开始的节点
            tempDetail2 = tempDetail.Next;
            // Stops at the first record whose ymdhm compares at or after lFrom under TwoDoublesCmp
            // with a 0.5 tolerance. The walk relies on the list being ordered by time; if no
            // record qualifies, tempDetail2 ends null.
            for (; tempDetail2 != null; tempDetail2 = tempDetail2.Next)
            {
                if (TwoDoublesCmp(tempDetail2.ThisData.ymdhm, lFrom, 0.5) >= 0) break;
            }
            pDetailFrom = tempDetail2;
            // The end search starts at the first in-window record. If that record already lies
            // past lTo, the window is empty and pDetailTo is cleared, so the next loop never runs.
            pDetailTo = pDetailFrom;
            if (pDetailTo != null)
                if (TwoDoublesCmp(pDetailTo.ThisData.ymdhm, lTo, 0.5) > 0) pDetailTo = null;

            //找到lTo这个时间结束的节点
            tempDetail2 = pDetailTo;
            // Advances pDetailTo while records stay at or before lTo and breaks at the first later
            // record, so pDetailTo ends on the last record in the window.
            for (; tempDetail2 != null; tempDetail2 = tempDetail2.Next)
            {
                // The return value is the TimesN of the last in-window record, other than the
                // start record, whose bThisS is set. Example: in-window periods 3, 4 and 5 with
                // bThisS true on 4 and false on 5 return 4. A window holding only its start record
                // returns 0.
                if (tempDetail2 != pDetailFrom)
                    if (TwoDoublesCmp(tempDetail2.ThisData.ymdhm, lTo, 0.5) <= 0)
                        if (tempDetail2.ThisData.bThisS)
                            ulReturnParam = tempDetail2.ThisData.TimesN;//期数

                if (TwoDoublesCmp(tempDetail2.ThisData.ymdhm, lTo, 0.5) <= 0)
                    pDetailTo = tempDetail2;
                else break;
            }
            if (pDetailFrom != null)
            {
                // The start record is dropped when it lies past lTo; in that case pDetailTo was
                // also cleared above, so both slots stay initialised.
                if (TwoDoublesCmp(pDetailFrom.ThisData.ymdhm, lTo, 0.5) > 0) pDetailFrom = null;
                else pDetailRES[0] = pDetailFrom.Clone();
            }
            if (pDetailTo != null)
            {
                pDetailRES[1] = pDetailTo.Clone();
                if (pDetailFrom != null)
                {
                    // Totals become the change across the window. Example: a start fTotalS of 12.0
                    // and an end of 20.5 give 8.5, and TotalDays is differenced the same way.
                    pDetailRES[1].ThisData.fTotalS = pDetailTo.ThisData.fTotalS - pDetailFrom.ThisData.fTotalS;
                    pDetailRES[1].ThisData.TotalDays = pDetailTo.ThisData.TotalDays - pDetailFrom.ThisData.TotalDays;
                    // A ymdhm of -1 in slot 0 marks a window that starts at the point's very first
                    // record.
                    if (pDetailFrom == tempDetail.Next) pDetailRES[0].ThisData.ymdhm = -1;
                }
                else
                {
                    pDetailRES[1].ThisData.fTotalS = 99999999;
                    pDetailRES[1].ThisData.TotalDays = 0;
                }
                // Start and end are the same record, so the window holds one observation and no
                // interval. Totals are zeroed, fThisSubS gets the 99999999 marker, and bThisS is
                // cleared.
                if (pDetailFrom == pDetailTo)
                {//不足一次
                    // Callers such as GetSTMaxMinData ignore a result whose |fTotalS| is not below
                    // 99999990, so 99999999 acts as a "no value" marker.
                    pDetailRES[1].ThisData.fThisSubS = 99999999;
                    pDetailRES[1].ThisData.ThisDays = 0;
                    pDetailRES[1].ThisData.fTotalS = 0;
                    pDetailRES[1].ThisData.TotalDays = 0;
                    pDetailRES[1].ThisData.bThisS = false;
                }
            }
            //清除内存
            tempDetail.Next = DeleteDataDetail(tempDetail.Next);
            return ulReturnParam;
        }


        //得到似的时间内的变化(当点为16时是荷载)
        public int GetPointsDataDetailOfATime16(PointsDataDetail[] pDetailRES, double lFrom, double lTo, SettlementPoints pSP, TTimesDate TD)
        {
            PointsDataDetail tempDetail, pDetailFrom, pDetailTo, tempDetail2;
            int ulReturnParam = 0;

            // Same window logic as GetPointsDataDetailOfATime, but it takes the point itself so
            // that the reader can be chosen from the point's kind.
            pDetailRES[0].InitPointsDataDetail();
            pDetailRES[1].InitPointsDataDetail();

            // Points with PointsID 11 and PointsType 1 are read through GetPointsDataDetail11_1;
            // every other point is read through GetPointsDataDetail16.
            if (pSP.ThisData.PointsID == 11 && pSP.ThisData.PointsType == 1)
                tempDetail = GetPointsDataDetail11_1(pSP.PNext, TD);//把数据全读过来
            else
                tempDetail = GetPointsDataDetail16(pSP.PNext, TD);//把数据全读过来

            //找到从这个时间开始的节点
            tempDetail2 = tempDetail.Next;
            for (; tempDetail2 != null; tempDetail2 = tempDetail2.Next)
            {
                if (TwoDoublesCmp(tempDetail2.ThisData.ymdhm, lFrom, 0.5) >= 0) break;
            }
            pDetailFrom = tempDetail2;
            pDetailTo = pDetailFrom;
            if (pDetailTo != null)
                if (TwoDoublesCmp(pDetailTo.ThisData.ymdhm, lTo, 0.5) > 0) pDetailTo = null;

            //找到lTo这个时间结束的节点
            tempDetail2 = pDetailTo;
            for (; tempDetail2 != null; tempDetail2 = tempDetail2.Next)
            {
                // As in the other window method, the result is the TimesN of the last in-window
                // record after the start whose bThisS is set, or 0 if there is none.
                if (tempDetail2 != pDetailFrom)
                    if (TwoDoublesCmp(tempDetail2.ThisData.ymdhm, lTo, 0.5) <= 0)
                        if (tempDetail2.ThisData.bThisS)
                            ulReturnParam = tempDetail2.ThisData.TimesN;//期数

                if (TwoDoublesCmp(tempDetail2.ThisData.ymdhm, lTo, 0.5) <= 0)
                    pDetailTo = tempDetail2;
                else break;
            }
            if (pDetailFrom != null)
            {
                if (TwoDoublesCmp(pDetailFrom.ThisData.ymdhm, lTo, 0.5) > 0) pDetailFrom = null;
                else pDetailRES[0] = pDetailFrom.Clone();
            }
            if (pDetailTo != null)
            {
                pDetailRES[1] = pDetailTo.Clone();
                if (pDetailFrom != null)
                {
                    // For the 11/1 kind, the load totals are also differenced between the end and
                    // start records, alongside settlement and days. Example: a start fTotalLoad of
                    // 30 and an end of 45 give 15.
                    if (pSP.ThisData.PointsID == 11 && pSP.ThisData.PointsType == 1)
                    {
                        pDetailRES[1].ThisData.fHeight = pDetailTo.ThisData.fHeight;
                        pDetailRES[1].ThisData.fThisSubS = pDetailTo.ThisData.fThisSubS;
                        pDetailRES[1].ThisData.fTotalS = pDetailTo.ThisData.fTotalS - pDetailFrom.ThisData.fTotalS;

                        pDetailRES[1].ThisData.fHeightLast = pDetailTo.ThisData.fHeightLast;
                        pDetailRES[1].ThisData.fThisLoad = pDetailTo.ThisData.fThisLoad;
                        pDetailRES[1].ThisData.fTotalLoad = pDetailTo.ThisData.fTotalLoad - pDetailFrom.ThisData.fTotalLoad;

                        pDetailRES[1].ThisData.ThisDays = pDetailTo.ThisData.ThisDays;
                        pDetailRES[1].ThisData.TotalDays = pDetailTo.ThisData.TotalDays - pDetailFrom.ThisData.TotalDays;
                    }
                    else
                    {
                        pDetailRES[1].ThisData.fTotalS = pDetailTo.ThisData.fTotalS - pDetailFrom.ThisData.fTotalS;
                        pDetailRES[1].ThisData.TotalDays = pDetailTo.ThisData.TotalDays - pDetailFrom.ThisData.TotalDays;
                    }
                    // The -1 ymdhm marker again flags a window that begins at the point's first
                    // record.
                    if (pDetailFrom == tempDetail.Next) pDetailRES[0].ThisData.ymdhm = -1;
                }
                else
                {
                    pDetailRES[1].ThisData.fTotalS = 99999999;
                    pDetailRES[1].ThisData.fTotalLoad = 99999999;
                    pDetailRES[1].ThisData.TotalDays = 0;
                }
                if (pDetailFrom == pDetailTo)
                {//不足一次
                    pDetailRES[1].ThisData.fThisSubS = 99999999;
                    pDetailRES[1].ThisData.fTotalS = 0;
                    // Load fields get the no-value marker and zero only for the 11/1 kind; other
                    // kinds have only their settlement and day fields reset.
                    if (pSP.ThisData.PointsID == 11 && pSP.ThisData.PointsType == 1)
                    {
                        pDetailRES[1].ThisData.fThisLoad = 99999999;
                        pDetailRES[1].ThisData.fTotalLoad = 0;
                    }
                    pDetailRES[1].ThisData.ThisDays = 0;
                    pDetailRES[1].ThisData.TotalDays = 0;
                    pDetailRES[1].ThisData.bThisS = false;
                }
            }

            //清除内存
            tempDetail.Next = DeleteDataDetail(tempDetail.Next);
            return ulReturnParam;
        }

        #endregion

        #region TStatistics data

        /// <summary>
        /// Averages Loads over the points considered: all points, or only those whose Checked is 7.
        /// Each point contributes its first record whose date matches cTD within 0.5. Example:
        /// matching loads of 10 and 14 give 12; no match at all returns 0.
        /// </summary>
        public double GetATimeMeanLoads(Building cTCB, TTimesDate cTD, bool bAllPoints)
        {
            SettlementPoints pSP;
            PointsData pData;
            int iHE = 0;
            double retValue = 0;

            pSP = cTCB.SNext;
            for (; pSP != null; pSP = pSP.Next)
            {//比较每一期时间的总沉降量
                if (bAllPoints || pSP.ThisData.Checked == 7)
                {
                    pData = pSP.PNext;
                    for (; pData != null; pData = pData.Next)
                    {
                        // The break after a match keeps any one point from being counted twice for
                        // the same date.
                        if (TwoDoublesCmp(GetymdhmDouble(pData), cTD.ThisTD.ymdhm, 0.5) == 0)
                        {
                            retValue += pData.ThisData.Loads;
                            iHE++;
                            break;
                        }
                    }
                }
            }
            if (iHE != 0) retValue = retValue / iHE;
            return retValue;
        }

        /// <summary>
        /// Counts the points that the statistics methods in this code would visit for the same
        /// bAllPoints flag.
        /// </summary>
        public int GetRealPointNum(Building cTCB, bool bAllPoints)
        {
            int iHE = 0;
            SettlementPoints pSP = cTCB.SNext;
            for (; pSP != null; pSP = pSP.Next)
            {
                if (pSP.ThisData.Checked == 7 || bAllPoints) iHE++;
            }
            return iHE;
        }


        /// <summary>
        /// 设置一个TIMES的记录信息
        /// </summary>
        public void SetNoteTimes(TTimesDate cTime, PointsDataDetail pDetail)
        {
            // Copies only the period number and date/time fields into cTime's record; every other
            // field of cTime is left unchanged. cTime must be non-null.
            cTime.ThisTD.TimesN = pDetail.ThisData.TimesN;
            cTime.ThisTD.Year = pDetail.ThisData.Year;
            cTime.ThisTD.Month = pDetail.ThisData.Month;
            cTime.ThisTD.Day = pDetail.ThisData.Day;
            cTime.ThisTD.cHour = pDetail.ThisData.cHour;
            cTime.ThisTD.cMinute = pDetail.ThisData.cMinute;
            cTime.ThisTD.ymdhm = pDetail.ThisData.ymdhm;
        }

        /// <summary>
        /// For each considered point, computes its cumulative change from the start period to every
        /// period up to pTimesToTD. cMax keeps the largest |fTotalS| seen at any period. cLastMax,
        /// cLastMin and cMean use only the final period.
        /// </summary>
        public void GetSTMaxMinData(Building cTCB, bool bAllPoints, 
                                    TTimesDate pTimesSStartTD, TTimesDate pTimesToTD, 
                                    TMapNotes cLastMax, TMapNotes cLastMin, TMapNotes cMax, TMapNotes cMean)
        {
            SettlementPoints pSP = cTCB.SNext;
            TTimesDate pTimesTD;
            PointsDataDetail[] tempDetail = new PointsDataDetail[2];
            tempDetail[0] = new PointsDataDetail();
            tempDetail[1] = new PointsDataDetail();

            // cMean's period and dates are set here, but its fValue and fh0 are added to without a
            // reset. The caller's starting values therefore take part in the mean.
            cMean.iTimes = pTimesToTD.ThisTD.TimesN;
            cMean.tFrom = pTimesSStartTD.Clone();
            cMean.tTo = pTimesToTD.Clone();
            if (bAllPoints)
                cMean.cName = "全部点";
            else
                cMean.cName = "典型点";

            // The start and end records found for each point are reused through the same
            // two-element array on every call.
            for (; pSP != null; pSP = pSP.Next)
            {//比较每一期时间的总沉降量
                if (pSP.ThisData.Checked == 7 || bAllPoints)
                {
                    for (pTimesTD = pTimesSStartTD; pTimesTD != null; pTimesTD = pTimesTD.Next)
                    {
                        // Each call reads the point's full detail list and frees it again. The
                        // cost therefore grows with the number of points times the number of
                        // periods walked.
                        GetPointsDataDetailOfATime(tempDetail, pTimesSStartTD.ThisTD.ymdhm, pTimesTD.ThisTD.ymdhm,
                                                    pSP.PNext, cTCB.BuildingTimesDate);
                        // Skips windows that carry the 99999999 marker, such as a window with only
                        // one observation, where fTotalS is zeroed instead.
                        if (System.Math.Abs(tempDetail[1].ThisData.fTotalS) < 99999990)
                        {
                            // Comparisons use absolute values, so a large rise can be recorded as
                            // the maximum just as a large drop can. The note's initial fValue is
                            // the first threshold.
                            if (System.Math.Abs(tempDetail[1].ThisData.fTotalS) > System.Math.Abs(cMax.fValue))
                            {
                                cMax.iTimes = tempDetail[1].ThisData.TimesN;
                                SetNoteTimes(cMax.tFrom, tempDetail[0]);
                                SetNoteTimes(cMax.tTo, tempDetail[1]);
                                cMax.cName = FromBytesToString(pSP.ThisData.PointsName1);
                                cMax.fValue = tempDetail[1].ThisData.fTotalS;
                            }
                            if (pTimesTD == pTimesToTD)
                            {//比较最后一期数据发现
                                // 平均值
                                if (tempDetail[0].ThisData.TimesN == pTimesSStartTD.ThisTD.TimesN
                                    && tempDetail[1].ThisData.TimesN == pTimesToTD.ThisTD.TimesN)
                                {//起、止期数相同
                                    cMean.fValue = cMean.fValue + tempDetail[1].ThisData.fTotalS;
                                    cMean.fh0 = cMean.fh0 + 1;
                                }
                                // 沉降最大
                                if (System.Math.Abs(tempDetail[1].ThisData.fTotalS) > System.Math.Abs(cLastMax.fValue))
                                {
                                    cLastMax.iTimes = tempDetail[1].ThisData.TimesN;
                                    SetNoteTimes(cLastMax.tFrom, tempDetail[0]);
                                    SetNoteTimes(cLastMax.tTo, tempDetail[1]);
                                    cLastMax.cName = FromBytesToString(pSP.ThisData.PointsName1);
                                    cLastMax.fValue = tempDetail[1].ThisData.fTotalS;
                                }
                                // 沉降最小(也有可能升高)
                                if (System.Math.Abs(tempDetail[1].ThisData.fTotalS) < System.Math.Abs(cLastMin.fValue))
                                {
                                    cLastMin.iTimes = tempDetail[1].ThisData.TimesN;
                                    SetNoteTimes(cLastMin.tFrom, tempDetail[0]);
                                    SetNoteTimes(cLastMin.tTo, tempDetail[1]);
                                    cLastMin.cName = FromBytesToString(pSP.ThisData.PointsName1);
                                    cLastMin.fValue = tempDetail[1].ThisData.fTotalS;
                                }
                            }
                        }
                        // Stops at the end period. If pTimesToTD is not reachable from the start
                        // through Next, the walk runs to the end of the list and the final-period
                        // branch never runs.
                        if (pTimesTD == pTimesToTD)
                        {
                            break;
                        }
                    }
                }
            }
            // fh0 serves as a count held in a double; the 0.5 test means at least one point was
            // added. Example: totals of 4 and 6 from two points give a mean of 5.
            if (cMean.fh0 > 0.5) cMean.fValue = cMean.fValue / cMean.fh0;
        }


        /// <summary>
        /// 统计误差数据曲线
        /// </summary>
        /// <param name="cLastMaxE">最大误差</param>
        /// <param name="cLastMinE">最小误差</param>
        /// <param name="cMaxXL">最大相邻差</param>
        /// <param name="cMinXL">最小相邻差</param>
        public int GetSTMaxMinErrorsData(Building cTCB, bool bAllPoints, ReportCfg reportCfg,
                                        TTimesDate pTimesSStartTD, TTimesDate pTimesToTD, TMapNotes cLastMaxE, TMapNotes cLastMinE,
                                        TMapNotes cMaxXL, TMapNotes cMinXL)
        {
            TErrorPairs pSep;
            SettlementPoints pSP1, pSP2;
            int iAN = 0;

            // When the flag is clear, every unordered pair of selected points is compared, starting
            // each inner walk at pSP1.Next so that a pair is never counted twice. Otherwise only
            // the stored error pairs whose two names both resolve to points are used. The return
            // value is the number of pairs compared.
            if (!reportCfg.bOnlyInputedPairs)
            {
                pSP1 = cTCB.SNext;
                for (; pSP1 != null; pSP1 = pSP1.Next)
                {
                    if (bAllPoints || pSP1.ThisData.Checked == 7)
                    {
                        pSP2 = pSP1.Next;
                        for (; pSP2 != null; pSP2 = pSP2.Next)
                        {
                            if (bAllPoints || pSP2.ThisData.Checked == 7)
                            {
                                GetSTOnePairLastMaxMinErrorsData(cTCB, pSP1, pSP2, reportCfg,
                                                                    pTimesSStartTD, pTimesToTD, cLastMaxE, cLastMinE, cMaxXL, cMinXL);
                                iAN++;
                            }
                        }
                    }
                }
            }
            else
            {
                // In this mode, pairs whose names do not resolve to points, or whose points are
                // not selected, are skipped and not counted in the return value.
                pSep = cTCB.ENext;
                for (; pSep != null; pSep = pSep.Next)
                {
                    pSP1 = GetASettlementPoints(cTCB, FromBytesToString(pSep.ThisPair.Point1));
                    pSP2 = GetASettlementPoints(cTCB, FromBytesToString(pSep.ThisPair.Point2));
                    if (pSP1 != null && pSP2 != null)
                        if ((bAllPoints || pSP1.ThisData.Checked == 7)
                              && (bAllPoints || pSP2.ThisData.Checked == 7))
                        {
                            GetSTOnePairLastMaxMinErrorsData(cTCB, pSP1, pSP2, reportCfg,
                                                                    pTimesSStartTD, pTimesToTD, cLastMaxE, cLastMinE, cMaxXL, cMinXL);
                            iAN++;
                        }
                }
            }
            return iAN;
        }

        //统计一对点
        public void GetSTOnePairLastMaxMinErrorsData(Building cTCB, SettlementPoints SP1, SettlementPoints SP2, ReportCfg reportCfg,
                                                    TTimesDate pTimesSStartTD, TTimesDate pTimesToTD, TMapNotes cLastMaxE, TMapNotes cLastMinE,
                                                    TMapNotes cMaxXL, TMapNotes cMinXL)
        {
            double fJJ, fJJX;
            TSettlementPointData cErrorsData;
            // Working copies of the period bounds are passed to GetHOfTwoDayFromMean. The values
            // they hold afterwards label the notes, and the caller's own objects are never passed
            // to that call.
            TTimesDate pTimesSubSTD = pTimesSStartTD.Clone();
            TTimesDate pTimesToSubTD = pTimesToTD.Clone();
            PointsDataDetail delta = new PointsDataDetail();

            // fJJ is DS of the two points' x and y with zero third arguments. fJJX keeps that
            // value because fJJ is later overwritten by the ratio.
            fJJ = DS(SP1.ThisData.x, SP1.ThisData.y, 0, SP2.ThisData.x, SP2.ThisData.y, 0);
            fJJX = fJJ;

            // Builds the pair's differential series with iSettleUnit 0. GetHOfTwoDayFromMean then
            // reduces that series into delta, using the report's start and end settings.
            cErrorsData = GetOnePairErrorsPointData(SP1, SP2, cTCB, 0);
            GetHOfTwoDayFromMean(cErrorsData, delta, cTCB.BuildingTimesDate, pTimesSubSTD, pTimesToSubTD,
                                                        reportCfg.iNoFromTimes, reportCfg.iNoFromDays, reportCfg.bToLastTime, reportCfg.iNoToTimes, reportCfg.iNoToDays);
            #region 误差统计
            // A delta carrying the no-value marker leaves all four notes untouched.
            if (Math.Abs(delta.ThisData.fTotalS) < 99999990)
            {
                if (Math.Abs(delta.ThisData.fTotalS) > Math.Abs(cLastMaxE.fValue))
                {
                    cLastMaxE.fValue = delta.ThisData.fTotalS;
                    // fh0 holds delta divided by fJJ, or 99999999 when fJJ is not above 0.00001.
                    // Example: a delta of 6 with fJJ of 20 gives 0.3.
                    if (fJJ > 0.00001)
                        cLastMaxE.fh0 = delta.ThisData.fTotalS / fJJ;
                    else cLastMaxE.fh0 = 99999999;
                    cLastMaxE.iTimes = pTimesToSubTD.ThisTD.TimesN;
                    cLastMaxE.tFrom = pTimesSubSTD.Clone();
                    cLastMaxE.tTo = pTimesToSubTD.Clone();
                    cLastMaxE.cName = FromBytesToString(SP1.ThisData.PointsName1) + "～" + FromBytesToString(SP2.ThisData.PointsName1);
                }
                if (Math.Abs(delta.ThisData.fTotalS) < Math.Abs(cLastMinE.fValue))
                {
                    cLastMinE.fValue = delta.ThisData.fTotalS;
                    if (fJJ > 0.00001)
                        cLastMinE.fh0 = delta.ThisData.fTotalS / fJJ;
                    else cLastMinE.fh0 = 99999999;
                    cLastMinE.iTimes = pTimesToSubTD.ThisTD.TimesN;
                    cLastMinE.tFrom = pTimesSubSTD.Clone();
                    cLastMinE.tTo = pTimesToSubTD.Clone();
                    cLastMinE.cName = FromBytesToString(SP1.ThisData.PointsName1) + "～" + FromBytesToString(SP2.ThisData.PointsName1);
                }
                // The XL notes are ranked by the ratio in fh0, not by the raw delta, and only
                // pairs with fJJ above 0.00001 take part. fSD records the unscaled fJJX.
                if (fJJ > 0.00001)
                {
                    fJJ = delta.ThisData.fTotalS / fJJ;
                    if (Math.Abs(fJJ) > Math.Abs(cMaxXL.fh0))
                    {
                        cMaxXL.fValue = delta.ThisData.fTotalS;
                        cMaxXL.fh0 = fJJ;
                        cMaxXL.fSD = fJJX;
                        cMaxXL.iTimes = pTimesToSubTD.ThisTD.TimesN;
                        cMaxXL.tFrom = pTimesSubSTD.Clone();
                        cMaxXL.tTo = pTimesToSubTD.Clone();
                        cMaxXL.cName = FromBytesToString(SP1.ThisData.PointsName1) + "～" + FromBytesToString(SP2.ThisData.PointsName1);
                    }
                    // As with the other minimum notes, cMinXL is only replaced if its starting fh0
                    // is larger in magnitude than the ratio being tested.
                    if (Math.Abs(fJJ) < Math.Abs(cMinXL.fh0))
                    {
                        cMinXL.fValue = delta.ThisData.fTotalS;
                        cMinXL.fh0 = fJJ;
                        cMinXL.fSD = fJJX;
                        cMinXL.iTimes = pTimesToSubTD.ThisTD.TimesN;
                        cMinXL.tFrom = pTimesSubSTD.Clone();
                        cMinXL.tTo = pTimesToSubTD.Clone();
                        cMinXL.cName = FromBytesToString(SP1.ThisData.PointsName1) + "～" + FromBytesToString(SP2.ThisData.PointsName1);
                    }
                }
            }
            #endregion
        }

        //得到两点的误差数据(点间沉降差)
        public TSettlementPointData GetOnePairErrorsPointData(SettlementPoints P1, SettlementPoints P2, Building B, int iSettleUnit)
        {
            PointsDataDetail cDetail1 = null, cDetail2 = null;
            // The returned object is a head whose Next is the difference series. Next stays null
            // when no series can be built.
            TSettlementPointData pSettleData = new TSettlementPointData();
            pSettleData.Next = null;
            // Only P1's kind is tested here; when P1 is an 11/1 point, an empty head is returned
            // without reading either point.
            if (P1.ThisData.PointsID == 11 && P1.ThisData.PointsType == 1)
            {//1级土压力点
                return pSettleData;
            }
            // Building types that are not listed, or listed with a bare break, leave both details
            // null, which also yields an empty head.
            switch (B.ThisData.BuildingID)
            {
                case 0://	标准
                case 3://	街沥青/管道
                case 4://	隧道表面
                case 13://土层
                    cDetail1 = GetPointsDataDetail(P1.PNext, B.BuildingTimesDate);
                    cDetail2 = GetPointsDataDetail(P2.PNext, B.BuildingTimesDate);
                    break;
                case 11://	压力表
                case 15://	深层水平位移
                case 16://	围护结构测斜
                    cDetail1 = GetPointsDataDetail16(P1.PNext, B.BuildingTimesDate);
                    cDetail2 = GetPointsDataDetail16(P2.PNext, B.BuildingTimesDate);
                    break;
                case 1:     //	地表分层
                    break;
                case 2:     //	地下分层
                    break;
                case 12:    //	分层沉降
                    break;
                case 14:    //	桥梁
                    break;
            }
            if (cDetail1 == null || cDetail2 == null) return pSettleData;

            // The series is built from the two record lists, which are then freed. The returned
            // head must not rely on those lists.
            pSettleData.Next = FromDataDetailToTSettlementPointDataError(cDetail1.Next, cDetail2.Next, iSettleUnit);
            cDetail1.Next = DeleteDataDetail(cDetail1.Next);
            cDetail2.Next = DeleteDataDetail(cDetail2.Next);
            return pSettleData;
        }

        #endregion

        #region Bitmap functions

        /// <summary>
        /// Returns null after showing a message if the bitmap cannot be created, so callers must
        /// check the result before drawing.
        /// </summary>
        public Bitmap GetABitmap(int iWidth, int iHeight)
        {
            Bitmap Image1 = null;
            try
            {
                Image1 = new Bitmap(iWidth, iHeight);
                // Windows gives a new bitmap the screen's resolution, which SetPageMargins divides by; Mono gives it 0.
                using (Graphics g = Graphics.FromHwnd(IntPtr.Zero)) Image1.SetResolution(g.DpiX, g.DpiY);
            }
            catch (Exception e)
            {
                // The message reports the requested width and height together with the exception
                // text.
                MessageBox.Show("图形尺寸太大. 宽：" + iWidth.ToString() + "," + "高：" + iHeight.ToString() + e.Message);
                Image1 = null;
            }
            return Image1;
        }

        /// <summary>
        /// Compares the bitmap's printed size with the paper size and offers to switch orientation
        /// when their shapes disagree. It then centres the image through equal left/right and
        /// top/bottom margins.
        /// </summary>
        public void SetPageMargins(PrintDocument printDocument, Bitmap bitmap)
        {
            int iLeft, iTop;
            int iBmpWidth, iBmpWidth2;
            System.Drawing.Size iSize;

            // Get the physical dimensions of the page.
            iSize = GetPageSize(printDocument);

            //打印位置
            iBmpWidth = (int)(100 * bitmap.Width / bitmap.HorizontalResolution);//象素宽度
            // Pixels are converted to hundredths of an inch, the unit PaperSize uses. Example:
            // 1700 pixels at 96 dpi give 1770 after truncation.
            iBmpWidth2 = (int)(100 * bitmap.Height / bitmap.VerticalResolution);//象素高度

            // Orientation is suggested only when one is wider than tall and the other is taller
            // than wide; a square image or page never triggers the prompt.
            if ((iBmpWidth - iBmpWidth2 > 0 && iSize.Width - iSize.Height < 0)
                || (iBmpWidth - iBmpWidth2 < 0 && iSize.Width - iSize.Height > 0))
            {
                if (printDocument.DefaultPageSettings.Landscape)
                {
                    if (MessageBox.Show("根据图形尺寸,建议竖排打印纸，竖排吗?", "打印信息",
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                        printDocument.DefaultPageSettings.Landscape = false;
                }
                else
                {
                    if (MessageBox.Show("根据图形尺寸,建议横排打印纸，横排吗?", "打印信息",
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                        printDocument.DefaultPageSettings.Landscape = true;
                }
                // The page size is read again because the user may have changed the orientation in
                // the prompt above.
                iSize = GetPageSize(printDocument);
            }

            // Margins are half the spare space, clamped at 0. Example: a page 850 wide with an
            // image 1770 wide gives a negative value, so the left and right margins become 0.
            iLeft = (iSize.Width - iBmpWidth) / 2;
            if (iLeft < 0)
                iLeft = 0;
            iTop = (iSize.Height - iBmpWidth2) / 2;
            if (iTop < 0)
                iTop = 0;
            printDocument.DefaultPageSettings.Margins = new Margins(iLeft, iLeft, iTop, iTop);
        }
        /// <summary>
        /// In landscape the paper's width and height are swapped, so the returned size matches the
        /// page as it is printed.
        /// </summary>
        public System.Drawing.Size GetPageSize(PrintDocument printDocument)
        {
            System.Drawing.Size iSize;

            iSize = new System.Drawing.Size();
            if (printDocument.DefaultPageSettings.Landscape)
            {
                iSize.Height = printDocument.DefaultPageSettings.PaperSize.Width;
                iSize.Width = printDocument.DefaultPageSettings.PaperSize.Height;

            }
            else
            {
                iSize.Width = printDocument.DefaultPageSettings.PaperSize.Width;
                iSize.Height = printDocument.DefaultPageSettings.PaperSize.Height;
            }
            return iSize;
        }

        /// <summary>
        /// Returns the first name that does not yet exist, trying sOrgFileName plus sExt, then with
        /// "_1", "_2" and so on appended before the extension. Example: if a.bmp exists, a_1.bmp is
        /// tried next.
        /// </summary>
        public string GetANewFileName(string sOrgFileName, string sExt)
        {
            int iI = 0;
            string bmpFileName = sOrgFileName;
            while (true)
            {
                bmpFileName += sExt;
                if (File.Exists(bmpFileName))
                {
                    iI++;
                    bmpFileName = sOrgFileName + "_" + iI.ToString();
                }
                else break;
            }
            return bmpFileName;
        }

        //	重绘一个建筑物的轮廓图,需要先打开
        public bool DrawABuildingsOutlineToBitmap(Bitmap pBitmap, TSTProject cPjs, Building cBui, Building cTCB)
        {
            // picMap is the head node that carries the canvas and height; the nodes chained after
            // it are the buildings that DrawBuildings renders.
            TMapOfBuilding picMap = new TMapOfBuilding();

            // With no outline data, a message is shown and false is returned before anything is
            // drawn on the bitmap.
            if (cBui.ONext == null)
            {
                MessageBox.Show("无轮廓图数据!");
                return false;
            }

            TMapOfBuilding picMap2 = new TMapOfBuilding();
            picMap.Next = picMap2;
            picMap2.pBuilding = cBui;
            picMap2.pProject = cPjs;
            picMap2.TimesDate = cBui.BuildingTimesDate;
            picMap2.iMapType = (int)SetMapType.MapTypeBuildingOutline;
            //获取图形配置信息
            picMap2.CurveMapCfg = GetCurveMapCfg(cPjs.Cfg, cTCB.ThisData.BuildingID, (int)SetMapType.MapTypeBuildingOutline);

            picMap.Canvas = Graphics.FromImage(pBitmap);
            picMap.pProject = cPjs;
            picMap.pBuilding = cBui;
            picMap.iHeight = pBitmap.Height;
            picMap.iDealWithScale = 0;//原比例

            //为画图配置信息
            TCurveMapCfg sCMCfg = picMap2.CurveMapCfg.Clone();
            picMap2.CurveMapCfg = sCMCfg;
            sCMCfg.ThisCfg.m_bMapName = false;
            sCMCfg.ThisCfg.m_bMapScale = false;
            sCMCfg.ThisCfg.m_bTimesDate = false;
            sCMCfg.ThisCfg.m_bTimesDays = false;

            sCMCfg.ThisCfg.m_bPositionOutOfBorder = false;
            sCMCfg.ThisCfg.m_bPointsName = true;
            sCMCfg.ThisCfg.m_bPointsH = false;
            sCMCfg.ThisCfg.m_bPointsSpeed = false;
            sCMCfg.ThisCfg.m_bMaxH = false;
            sCMCfg.ThisCfg.m_bMaxSpeed = false;
            sCMCfg.ThisCfg.m_bMinH = false;
            sCMCfg.ThisCfg.m_bMinSpeed = false;
            sCMCfg.ThisCfg.m_bDrawBuildingName = true;
            sCMCfg.ThisCfg.m_bDrawScaleInBuildingMap = true;
            sCMCfg.ThisCfg.m_iNoStartCase = 3;
            sCMCfg.ThisCfg.m_iNoEndCase = 4;
            sCMCfg.ThisCfg.m_bFromToDateOfBuildings = false;//禁止
            sCMCfg.ThisCfg.m_bYMark = false;
            picMap.CurveMapCfg = sCMCfg;
            picMap.Next.CurveMapCfg = sCMCfg;

            picMap.iMapType = (int)SetMapType.MapTypeBuildingOutline;
            picMap.Next.iMapType = (int)SetMapType.MapTypeBuildingOutline;
            picMap.Next.TimesDate = cBui.BuildingTimesDate;
            // When the drawn building differs from cTCB, cTCB is appended as a second outline node
            // with the same configuration.
            if (cBui != cTCB)
            {//地下分层
                picMap2.Next = new TMapOfBuilding();
                picMap2 = picMap2.Next;
                picMap2.pProject = cPjs;
                picMap2.pBuilding = cTCB;
                picMap2.TimesDate = cTCB.BuildingTimesDate;
                picMap2.iMapType = (int)SetMapType.MapTypeBuildingOutline;
                picMap2.CurveMapCfg = sCMCfg;
            }

            // Project-level dates are set before each node's day range is derived from its
            // configuration.
            SetTimesDateOfProjects(picMap, false);
            //设置天数
            picMap2 = picMap.Next;
            for (; picMap2 != null; picMap2 = picMap2.Next)
            {
                SetFromDayAndToDayOfBuildingByCFG50(picMap2);
            }
            // The flags follow the inline note: no sorting, drawing mode, a single outline, and
            // the setting used when printing is off.
            DrawBuildings(true, true,
                            pBitmap.Width, pBitmap.Height,
                            false, true, true, false,	//不排序，是绘图，仅一幅轮廓图，打印时关闭
                            picMap
                            , null
                            , (int)CurveMapType.cmt_BuildingOutline
                            );
            return true;
        }


        /// <summary>
        /// Returns the matched building's name when sSName is a point in the building named sBName,
        /// and an empty string otherwise, including when no building has that name.
        /// </summary>
        public string PointInBuilding(TSTProject cTpjs, string sBName, string sSName)
        {
            string sBuildingName = "";
            Building cLB;
            SettlementPoints cSP;
            Building cTpm = cTpjs.BNext;
            for (; cTpm != null; cTpm = cTpm.BNext)
            {
                if (FromBytesToString(cTpm.ThisData.BuildingName) == sBName)
                {
                    break;
                }
            }
            if (cTpm == null) return sBuildingName;

            // For layered buildings and pits, only sublayers of the settlement-layer type are
            // searched; points held directly by the building are not checked.
            if (cTpm.ThisData.BuildingID == (int)SetBuildingType.BT_LayeredBuilding
                || cTpm.ThisData.BuildingID == (int)SetBuildingType.BT_LayeredPit)
            {
                cLB = cTpm.NextLayers;
                for (; cLB != null; cLB = cLB.BNext)
                {
                    if (cLB.ThisData.BuildingID == (int)SetBuildingType.BT_SettlementLayer)
                    {
                        cSP = cLB.SNext;
                        for (; cSP != null; cSP = cSP.Next)
                        {
                            if (FromBytesToString(cSP.ThisData.PointsName1) == sSName)
                            {
                                sBuildingName = FromBytesToString(cTpm.ThisData.BuildingName);
                                break;
                            }
                        }
                        // Stops scanning further layers once a match has set the name.
                        if (!string.IsNullOrEmpty(sBuildingName))
                        {
                            break;
                        }
                    }
                }
            }
            else
            {
                cSP = cTpm.SNext;
                for (; cSP != null; cSP = cSP.Next)
                {
                    if (FromBytesToString(cSP.ThisData.PointsName1) == sSName)
                    {
                        sBuildingName = FromBytesToString(cTpm.ThisData.BuildingName);
                        break;
                    }
                }
            }
            return sBuildingName;
        }

        #endregion

        #region object functions

        /// <summary>
        /// Rebuilds the whole tree from the project list, one root node per project, with its
        /// buildings, layers and points below it. The view stays disabled during the rebuild.
        /// </summary>
        public void BuildProjectsTree(TreeView PjsTreeView, TSettlementData cSTPjsData, int iKey)
        {
            TSTProject cSTPjs;
            TreeNode tempNode = null, rootTreeNode = null;
            PjsTreeView.Enabled = false;
            PjsTreeView.Nodes.Clear();

            cSTPjs = cSTPjsData.PNext;
            for (; cSTPjs != null; cSTPjs = cSTPjs.PNext)
            {
                tempNode = new TreeNode(FromBytesToString(cSTPjs.ThisPJ.ProjectName));
                tempNode.Tag = cSTPjs;
                PjsTreeView.Nodes.Add(tempNode);//加入树思维图根
                tempNode.ImageIndex = (int)SetImageIndex.II_Project;
                if (rootTreeNode == null) rootTreeNode = tempNode;

                // Login and edit rights are reset on every rebuild: each is granted exactly when
                // the project has no password of that kind.
                cSTPjs.ThisPJ.CanLogin = !cSTPjs.ThisPJ.HaveLoginPassword;
                cSTPjs.ThisPJ.CanEdit = !cSTPjs.ThisPJ.HaveEditPassword;
                SetProjectsImage(tempNode);
                BuildAProject(tempNode, cSTPjs, iKey);
            }
            PjsTreeView.SelectedNode = null;
            PjsTreeView.Enabled = true;
            PjsTreeView.Sort();
            // rootTreeNode is the first project added, which after Sort may not be the first node
            // shown.
            PjsTreeView.SelectedNode = rootTreeNode;
        }

        public void BuildAProject(TreeNode cNode, TSTProject cPjs, int iKey)
        {
            TreeNode tempNode;
            Building cBui = cPjs.BNext;
            for (; cBui != null; cBui = cBui.BNext)
            {
                // Filtering by iKey: cmt_None adds every building, 13 adds buildings with
                // BuildingID below 4, and 11 adds only layered buildings and pits. Any other key
                // adds no building here.
                if (iKey == (int)CurveMapType.cmt_None
                        || (iKey == 13 && cBui.ThisData.BuildingID < 4)
                        || (iKey == 11 && (cBui.ThisData.BuildingID == (int)SetBuildingType.BT_LayeredBuilding
                                           || cBui.ThisData.BuildingID == (int)SetBuildingType.BT_LayeredPit)))
                {

                    tempNode = new TreeNode(FromBytesToString(cBui.ThisData.BuildingName));
                    tempNode.Tag = cBui;
                    cNode.Nodes.Add(tempNode);//加入树思维图根

                    tempNode.ImageIndex = GetAImageIndex(cBui.ThisData.BuildingID);
                    // Checked values whose magnitude is 5 through 7 are kept and anything else
                    // becomes 5. The value is then used directly as the tree state image index.
                    if (Math.Abs(cBui.ThisData.Checked) < 5 || Math.Abs(cBui.ThisData.Checked) > 7)
                        cBui.ThisData.Checked = 5;
                    tempNode.StateImageIndex = cBui.ThisData.Checked;
                    if (cBui.ThisData.BuildingID == (int)SetBuildingType.BT_LayeredBuilding
                        || cBui.ThisData.BuildingID == (int)SetBuildingType.BT_LayeredPit)
                    {//多层建筑物
                        // The same iKey is passed down, so with key 11 only layers whose
                        // BuildingID is 11 appear under a layered building.
                        BuildALayersProject(tempNode, cBui, iKey);
                    }
                    else BuildABuilding(tempNode, cBui);
                }
            }
        }
        public void BuildALayersProject(TreeNode cNodeB, Building LB, int iKey)
        {
            for (Building Lm = LB.NextLayers; Lm != null; Lm = Lm.BNext)
            {
                // A layer is added when the key is cmt_None or equals the layer's BuildingID. Its
                // points are always added in full.
                if (iKey == (int)CurveMapType.cmt_None || iKey == Lm.ThisData.BuildingID)
                {
                    TreeNode treeNode = new TreeNode(FromBytesToString(Lm.ThisData.BuildingName));
                    treeNode.Tag = Lm;
                    cNodeB.Nodes.Add(treeNode);//加入树思维图根
                    treeNode.ImageIndex = GetAImageIndex(Lm.ThisData.BuildingID);
                    if (Math.Abs(Lm.ThisData.Checked) < 5 || Math.Abs(Lm.ThisData.Checked) > 7)
                        Lm.ThisData.Checked = 5;
                    treeNode.StateImageIndex = Lm.ThisData.Checked;
                    BuildABuilding(treeNode, Lm);
                }
            }
        }

        //建立建筑物是指分层的地下部分
        public void BuildABuilding(TreeNode cNodeB, Building B)
        {
            SettlementPoints cSP;
            TreeNode treeNode;
            for (cSP = B.SNext; cSP != null; cSP = cSP.Next)
            {
                treeNode = new TreeNode(FromBytesToString(cSP.ThisData.PointsName1));
                treeNode.Tag = cSP;
                cNodeB.Nodes.Add(treeNode);//加入树思维图根
                // Point icons come from the point's PointsID, passed to the same image lookup that
                // buildings use with BuildingID.
                treeNode.ImageIndex = GetAImageIndex(cSP.ThisData.PointsID);
                if (Math.Abs(cSP.ThisData.Checked) < 5 || Math.Abs(cSP.ThisData.Checked) > 7)
                    cSP.ThisData.Checked = 5;
                treeNode.StateImageIndex = cSP.ThisData.Checked;
            }
        }

        #endregion

        #region word 
        /// <summary>
        /// Creates an application when none is given, and returns null after a message if that
        /// fails. Callers keep the returned reference, which may be a different instance from the
        /// one passed in.
        /// </summary>
        public Word.Application GetWord(Word.Application word)
        {//创建Word
            if (word == null)
            {
                try
                {
                    word = new Word.Application();
                }
                catch (Exception e)
                {
                    MessageBox.Show("启动 Word 出错。(请安装 Word)" + e.Message);
                    return null;
                }
            }
            try
            {
                // A failure when setting Visible is treated as a stale instance: it is quit and
                // released, and a new application is started and shown.
                word.Visible = true;
            }
            catch (Exception)
            {
                QuitWord(word);
                word = new Word.Application();
                word.Visible = true;
            }
            return word;
        }//GetWord

        /// <summary>
        /// Always returns null, so callers can write word = QuitWord(word) to drop their reference.
        /// Errors from Quit or the release are ignored.
        /// </summary>
        public Word.Application QuitWord(Word.Application word)
        {//退出Word
            if (word != null)
            {
                try
                {
                    // m_objOpt is passed for all three Quit arguments. ReleaseComObject and the
                    // forced collection then let the COM object go.
                    word.Application.Quit(ref m_objOpt, ref m_objOpt, ref m_objOpt);//退出;
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(word);
                }
                catch (Exception)
                {
                }
                GC.Collect();//强制收集;
            }
            return null;
        }//QuitWord

        // Copy doc from cDotFileName to the new document
        public Word._Document CopyDocumentDot(Word.Application word, string cDotFileName)
        {
            // Opens the template read-only, adds a blank document, and copies the template's first
            // section into it through the clipboard. This replaces whatever the clipboard held.
            Word._Document cDocTemplate, word_cDoc;
            try
            {
                object oDotFileName = cDotFileName;
                object oReadOnly = true;
                cDocTemplate = word.Documents.Open(ref oDotFileName,
                    ref m_objOpt, ref oReadOnly, ref m_objOpt, ref m_objOpt, ref m_objOpt,
                    ref m_objOpt, ref m_objOpt, ref m_objOpt, ref m_objOpt, ref m_objOpt,
                    ref m_objOpt, ref m_objOpt, ref m_objOpt, ref m_objOpt, ref m_objOpt);

                word_cDoc = word.Documents.Add(ref m_objOpt, ref m_objOpt, ref m_objOpt, ref m_objOpt);
                cDocTemplate.Select();

                cDocTemplate.Sections[1].Range.Copy();
                // Only section 1 is pasted, so content in any later sections of the template is
                // not carried over.
                word_cDoc.Sections[1].Range.PasteAndFormat(Word.WdRecoveryType.wdPasteDefault);

                cDocTemplate.Close(ref m_objOpt, ref m_objOpt, ref m_objOpt);
            }
            catch (Exception e)
            {
                // On any failure, a message is shown and null is returned; callers must check the
                // result before using the document.
                word_cDoc = null;
                MessageBox.Show("打开模板时出错！请检查Office2003/2007是否安装正确。。" + e.Message);
            }
            return word_cDoc;
        }

        #endregion
    }
}
