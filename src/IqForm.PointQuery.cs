/*
 * Computes how single monitoring points changed between a start and an end observation period, and
 * drives the text report for one building. DisplayBuildingsPointsIformation is the entry point: it
 * sets the sort-menu captions through SetMenuItemForSettlementPointIQ, runs a single-period or a
 * from–to calculation, then writes header lines into richTextBox1. The two point calculators fill
 * a linked list of statisData records headed by Pointsstatis. They work on clones of the requested
 * periods and afterwards compare them with the originals, either warning that the period moved or
 * abandoning the point. All warnings pass through three helpers that skip a message already
 * present as the box's second-to-last line.
 */
using System;
using System.Windows.Forms;

namespace Settlement10x
{
    public partial class IqForm : Form
    {
        /// <summary>
        /// 计算某工程的观测点起讫期变化值(只附带沉降信息)
        /// </summary>
        /// <param name="P"></param>
        /// <param name="B"></param>
        /// <param name="cB"></param>
        /// <param name="cBL"></param>
        private void CalculateSettlementPointsOneTime(SettlementPoints P, Building B, string cB, string cBL)
        {
            // iTimesN holds the period number of the result; fThisS1 and fThisS2 hold the period
            // change and the total change after unit scaling.
            int iTimesN;
            double fThisS1, fThisS2, fTmpS;
            statisData pThisNStaticRecord;
            // pTmp4 is the object the helper functions fill with the point's result; if PointsID
            // matches no case it stays freshly constructed.
            PointsDataDetail pTmp4 = new PointsDataDetail();
            // pTmp5 is used only by case 14, to keep the best result found so far.
            PointsDataDetail pTmp5 = new PointsDataDetail();

            // The working copies are cloned so that pTimesSStartTD and pTimesToTD still hold the
            // requested periods for the comparisons near the end of the method.
            TimesSStartTD = pTimesSStartTD.Clone();
            TimesFromTD = pTimesFromTD.Clone();
            TimesToTD = pTimesToTD.Clone();

            // A new list head replaces any earlier result; the single result record is linked
            // after it, and the head only copies its name.
            Pointsstatis = new statisData();

            //下一条记录...
            pThisNStaticRecord = Pointsstatis;
            pThisNStaticRecord.Next = new statisData();
            pThisNStaticRecord = pThisNStaticRecord.Next;

            // The record name joins the building, the cBL part and the point name with dots, e.g.
            // "B1.L2.P05".
            pThisNStaticRecord.PointsName = cB + "." + cBL + "." + m_pFun.FromBytesToString(P.ThisData.PointsName1);
            Pointsstatis.PointsName = pThisNStaticRecord.PointsName;
            // RequireTimes is set before any early return, so every exit path leaves it holding a
            // requested period number.
            RequireTimes = pTimesSStartTD.ThisTD.TimesN;

            // When the configuration limits the query to checked points, a point whose Checked
            // value is not 7 is reported and skipped; its record stays with only a name.
            if (m_IqCfg.ThisCfg.bIqPOnlyInquaryCheckedPoint && P.ThisData.Checked != 7)
            {
                ShowWarningNoData(m_pFun.FromBytesToString(P.ThisData.PointsName1), " " + "未选择.");
                return;
            }

            // A point with no data node is reported and skipped before any calculation.
            if (P.PNext == null)
            {
                ShowWarningNoData(m_pFun.FromBytesToString(P.ThisData.PointsName1), " " + "无" + m_pFun.GetABuildingIDName(m_iIqID) + "数据.");
                return;
            }

            // The point type selects how pTmp4 is filled; any ID not listed leaves pTmp4 empty and
            // the steps below then work with its default values.
            switch (P.ThisData.PointsID)
            {
                case 3: case 4: case 11: case 13: case 15:
                    // Passes both fallback settings, the start ones with false and the end ones
                    // with true, plus the configured point type; the result lands in pTmp4.
                    m_pFun.GetHOfTwoDay(P, pTmp4, TimesDate, TimesSStartTD, TimesToTD,
                        m_IqCfg.ThisCfg.iIqNoSStartCase, m_IqCfg.ThisCfg.iIqNoSStartDays, false,
                        m_IqCfg.ThisCfg.iIqNoToCase, m_IqCfg.ThisCfg.iIqNoToDays, true, m_IqCfg.ThisCfg.cIqPointType);

                    break;

                case 16:
                    // Case 16 makes the same call as the group above; it differs only later, where
                    // Height is derived from the total change instead of fHeight.
                    m_pFun.GetHOfTwoDay(P, pTmp4, TimesDate, TimesSStartTD, TimesToTD,
                        m_IqCfg.ThisCfg.iIqNoSStartCase, m_IqCfg.ThisCfg.iIqNoSStartDays, false,
                        m_IqCfg.ThisCfg.iIqNoToCase, m_IqCfg.ThisCfg.iIqNoToDays, true, m_IqCfg.ThisCfg.cIqPointType);

                    break;

                case 12:
                    PointsData pNextP1 = P.PNext;
                    if (pNextP1 != null)
                    {
                        // Looks up the entry named "平均" from the first data node; without it the
                        // call below is skipped and pTmp4 stays empty.
                        TCXData CXPoint1 = m_pFun.GetAZCZLData("平均", pNextP1);
                        if (CXPoint1 != null)                               //有数据才语句向下进行!'
                            m_pFun.GetZCZLorCXOfTwoDay(P, m_pFun.FromBytesToString(CXPoint1.ThisData.UnitNum), CXPoint1.ThisData.SD, pTmp4, TimesDate, TimesSStartTD, TimesToTD,
                                m_IqCfg.ThisCfg.iIqNoSStartCase, m_IqCfg.ThisCfg.iIqNoSStartDays, false,
                                m_IqCfg.ThisCfg.iIqNoToCase, m_IqCfg.ThisCfg.iIqNoToDays, true);
                    }
                    break;

                case 14:
                    // A TimesN of -1 marks that no entry has been kept yet.
                    pTmp5.ThisData.TimesN = -1;
                    PointsData pNextP2 = P.PNext;
                    TCXData CXPoint2 = null;
                    if (pNextP2 != null)
                        CXPoint2 = pNextP2.CXNext;

                    // Each entry in the CX list is evaluated, and the one with the largest
                    // absolute total change is kept.
                    for (; CXPoint2 != null; CXPoint2 = CXPoint2.Next)
                    {
                        m_pFun.GetZCZLorCXOfTwoDay(P, m_pFun.FromBytesToString(CXPoint2.ThisData.UnitNum), CXPoint2.ThisData.SD,
                            pTmp4, TimesDate, TimesSStartTD, TimesToTD,
                            m_IqCfg.ThisCfg.iIqNoSStartCase, m_IqCfg.ThisCfg.iIqNoSStartDays, false,
                            m_IqCfg.ThisCfg.iIqNoToCase, m_IqCfg.ThisCfg.iIqNoToDays, true);

                        // The first entry is always kept, even when its total is out of range. The
                        // same pTmp4 object is passed again on each pass, so a clone is kept
                        // rather than the reference.
                        if (pTmp5.ThisData.TimesN == -1)
                            pTmp5 = pTmp4.Clone();
                        else if (Math.Abs(pTmp4.ThisData.fTotalS) < 9.999999e+07)
                        {
                            // A kept total whose magnitude is above 9.999999e+07 is replaced by
                            // any in-range one; otherwise the larger magnitude wins. Totals 2.0,
                            // -5.0, 3.0 keep the -5.0 entry; totals 1e8 then 2.0 keep the 2.0
                            // entry.
                            if (Math.Abs(pTmp5.ThisData.fTotalS) > 9.999999e+07)
                                pTmp5 = pTmp4.Clone();
                            else if (Math.Abs(pTmp4.ThisData.fTotalS) > Math.Abs(pTmp5.ThisData.fTotalS))
                                pTmp5 = pTmp4.Clone();
                        }
                    }
                    // With an empty CX list pTmp5 still carries TimesN -1, and that result is used
                    // below.
                    pTmp4 = pTmp5.Clone();
                    break;
            }

            // Checks whether the working start period still matches the requested one, with 0.5
            // passed as the TwoDoublesCmp tolerance. A non-zero Year means another period was
            // used, which is reported, and the calculation continues. A zero Year means none was
            // found, so the point is abandoned and no values are filled.
            if (m_pFun.TwoDoublesCmp(TimesSStartTD.ThisTD.ymdhm, pTimesSStartTD.ThisTD.ymdhm, 0.5) != 0)
            {
                if (TimesSStartTD.ThisTD.Year != 0)
                    this.ShowWarningChanged("无" + m_pFun.GetABuildingIDName(m_iIqID) + "计算开始期 ", m_pFun.FromBytesToString(P.ThisData.PointsName1), pTimesSStartTD, TimesSStartTD);
                else
                {
                    this.ShowWarningReject("无" + m_pFun.GetABuildingIDName(m_iIqID) + "计算开始期 ", m_pFun.FromBytesToString(P.ThisData.PointsName1), pTimesSStartTD);
                    RequireTimes = pTimesSStartTD.ThisTD.TimesN;
                    return;
                }
            }

            // The same check for the end period. On rejection RequireTimes is reset to the
            // requested end period before the method returns.
            if (m_pFun.TwoDoublesCmp(TimesToTD.ThisTD.ymdhm, pTimesToTD.ThisTD.ymdhm, 0.5) != 0)
            {
                if (TimesToTD.ThisTD.Year != 0)
                    this.ShowWarningChanged("越界查询 ", m_pFun.FromBytesToString(P.ThisData.PointsName1), pTimesToTD, TimesToTD);
                else
                {
                    this.ShowWarningReject("越界查询 ", m_pFun.FromBytesToString(P.ThisData.PointsName1), pTimesToTD);
                    RequireTimes = pTimesToTD.ThisTD.TimesN;
                    return;
                }
            }

            // TimesN and fSD are read from the result before any range test, so they are stored
            // even when the change values are skipped.
            iTimesN = pTmp4.ThisData.TimesN;   //记录变化及速度...

            // For ID 16 Height is the total change plus the point's fData, scaled by the height
            // unit factor; e.g. 0.3 + 1.2 with a factor of 1000 gives 1500. If the total's
            // magnitude reaches the limit, Height keeps its default.
            if (P.ThisData.PointsID == 16)
            {
                if (Math.Abs(pTmp4.ThisData.fTotalS) < 9.999999e+07)
                    pThisNStaticRecord.Height = (pTmp4.ThisData.fTotalS + P.ThisData.fData) * m_pFun.fUnitParameter[m_IqCfg.ThisCfg.iIqHeightUnit];
            }
            else
                pThisNStaticRecord.Height = pTmp4.ThisData.fHeight * m_pFun.fUnitParameter[m_IqCfg.ThisCfg.iIqHeightUnit];

            fTmpS = pTmp4.ThisData.fSD;
            // The period change is used only when its magnitude is below 9.999999e+07. TimesS is
            // computed only for a positive day count, which avoids dividing by zero. Example:
            // -0.004 × 1000 = -4 over 8 days gives TimesS -0.5.
            if (Math.Abs(pTmp4.ThisData.fThisSubS) < 9.999999e+07)
            {
                fThisS1 = pTmp4.ThisData.fThisSubS * m_pFun.fUnitParameter[m_IqCfg.ThisCfg.iIqSettleUnit];
                pThisNStaticRecord.Days = pTmp4.ThisData.ThisDays;
                pThisNStaticRecord.TimesV = fThisS1;

                //单位时间沉降速度的变化...控制速度条目的排序变化...
                if (pTmp4.ThisData.ThisDays > 0)
                    pThisNStaticRecord.TimesS = fThisS1 / pThisNStaticRecord.Days;
            }

            // The total change gets the same range test. Speed is the scaled total divided by
            // TotalDays, e.g. 12 over 60 days gives 0.2, and is left unset when TotalDays is 0.
            if (Math.Abs(pTmp4.ThisData.fTotalS) < 9.999999e+07)
            {
                fThisS2 = pTmp4.ThisData.fTotalS * m_pFun.fUnitParameter[m_IqCfg.ThisCfg.iIqSettleUnit];
                pThisNStaticRecord.Volue = fThisS2;
                if (pTmp4.ThisData.TotalDays > 0)
                    pThisNStaticRecord.Speed = fThisS2 / pTmp4.ThisData.TotalDays;
            }

            pThisNStaticRecord.TimesN = iTimesN;
            pThisNStaticRecord.fSD = fTmpS;
            // SVFromTo records the working start and end period numbers actually used, e.g.
            // "(3,7)".
            pThisNStaticRecord.SVFromTo = "(" + TimesSStartTD.ThisTD.TimesN.ToString() + "," + TimesToTD.ThisTD.TimesN.ToString() + ")";
        }

        /// <summary>
        /// 计算某工程的观测点起讫期变化值(只附带沉降信息,不附带差异沉降信息)...
        /// 计算水平位移监测项目的水平位移值，分为X方向A方向B方向和综合X方向A方向B方向值...
        /// </summary>
        /// <param name="P"></param>
        /// <param name="B"></param>
        /// <param name="cB"></param>
        /// <param name="cBL"></param>
        private void CalculateSCWYSettlementPointsOneTime(SettlementPoints P, Building B, string cB, string cBL)
        {
            statisData pThisNStaticRecord;
            PointsDataDetail pTmp9 = new PointsDataDetail();

            TimesSStartTD = pTimesSStartTD.Clone();
            TimesFromTD = pTimesFromTD.Clone();
            TimesToTD = pTimesToTD.Clone();

            // Here the head record stays empty, and each CX entry appends its own record after it.
            Pointsstatis = new statisData();
            pThisNStaticRecord = Pointsstatis;
            Pointsstatis.PointsName = pThisNStaticRecord.PointsName;

            // RequireTimes is set before the no-data check, so the early return still leaves it
            // holding the requested start period.
            RequireTimes = pTimesSStartTD.ThisTD.TimesN;

            if (P.PNext == null)
            {
                ShowWarningNoData(m_pFun.FromBytesToString(P.ThisData.PointsName1), " 无" + m_pFun.GetABuildingIDName(m_iIqID) + "数据.");
                return;
            }
            else
            {
                // Every entry in the CX list gets its own record; nothing is picked or merged as
                // in case 14 of the method above. All entries are given the same working period
                // objects.
                PointsData pNextP = P.PNext;
                TCXData CXPoint = null;
                if (pNextP != null)
                    CXPoint = pNextP.CXNext;

                for (; CXPoint != null; CXPoint = CXPoint.Next)
                {
                    m_pFun.GetZCZLorCXOfTwoDay(P, m_pFun.FromBytesToString(CXPoint.ThisData.UnitNum), CXPoint.ThisData.SD, pTmp9,
                        TimesDate, TimesSStartTD, TimesToTD,
                        m_IqCfg.ThisCfg.iIqNoSStartCase, m_IqCfg.ThisCfg.iIqNoSStartDays, false,
                        m_IqCfg.ThisCfg.iIqNoToCase, m_IqCfg.ThisCfg.iIqNoToDays, true);
                    //下一条查询结果的记录...
                    pThisNStaticRecord.Next = new statisData();
                    // Each record is named after the point alone, so all records appended for one
                    // point carry the same name.
                    pThisNStaticRecord = pThisNStaticRecord.Next;
                    pThisNStaticRecord.PointsName = cB + "." + cBL + "." + m_pFun.FromBytesToString(P.ThisData.PointsName1);
                    pThisNStaticRecord.TimesN = pTmp9.ThisData.TimesN;
                    pThisNStaticRecord.Height = pTmp9.ThisData.fHeight * m_pFun.fUnitParameter[m_IqCfg.ThisCfg.iIqHeightUnit];
                    pThisNStaticRecord.fSD = pTmp9.ThisData.fSD;

                    // Same range and zero-day rules as the single-record method: a change whose
                    // magnitude reaches 9.999999e+07 leaves the record's change and speed fields
                    // at their defaults.
                    if (Math.Abs(pTmp9.ThisData.fThisSubS) < 9.999999e+07)
                    {
                        pThisNStaticRecord.Days = pTmp9.ThisData.ThisDays;
                        pThisNStaticRecord.TimesV = pTmp9.ThisData.fThisSubS * m_pFun.fUnitParameter[m_IqCfg.ThisCfg.iIqSettleUnit];
                        //单位时间水平位移速度的变化...控制速度条目的排序变化...
                        if (pTmp9.ThisData.ThisDays > 0)
                            pThisNStaticRecord.TimesS = pThisNStaticRecord.TimesV / pThisNStaticRecord.Days;
                    }
                    // Speed is computed from the already scaled Volue, so it uses the settle unit
                    // per day.
                    if (Math.Abs(pTmp9.ThisData.fTotalS) < 9.999999e+07)
                    {
                        pThisNStaticRecord.Volue = pTmp9.ThisData.fTotalS * m_pFun.fUnitParameter[m_IqCfg.ThisCfg.iIqSettleUnit];
                        if (pTmp9.ThisData.TotalDays > 0)
                            pThisNStaticRecord.Speed = pThisNStaticRecord.Volue / pTmp9.ThisData.TotalDays;
                    }
                    // Every record gets the same period pair, because the working periods are read
                    // after each call.
                    pThisNStaticRecord.SVFromTo = "(" + TimesSStartTD.ThisTD.TimesN.ToString() + "," + TimesToTD.ThisTD.TimesN.ToString() + ")";
                }
            }

            // The period checks run only after all records are built, so a rejection reports the
            // point but the records already appended stay in the list.
            if (m_pFun.TwoDoublesCmp(TimesSStartTD.ThisTD.ymdhm, pTimesSStartTD.ThisTD.ymdhm, 0.5) != 0)
            {
                if (TimesSStartTD.ThisTD.Year != 0)
                    this.ShowWarningChanged("无" + m_pFun.GetABuildingIDName(m_iIqID) + "计算开始期 ", m_pFun.FromBytesToString(P.ThisData.PointsName1), pTimesSStartTD, TimesSStartTD);
                else
                {
                    this.ShowWarningReject("无" + m_pFun.GetABuildingIDName(m_iIqID) + "计算开始期 ", m_pFun.FromBytesToString(P.ThisData.PointsName1), pTimesSStartTD);
                    RequireTimes = pTimesSStartTD.ThisTD.TimesN;
                    return;
                }
            }

            // On rejection of the end period RequireTimes is reset to the requested end period,
            // and the method then ends.
            if (m_pFun.TwoDoublesCmp(TimesToTD.ThisTD.ymdhm, pTimesToTD.ThisTD.ymdhm, 0.5) != 0)
            {
                if (TimesToTD.ThisTD.Year != 0)
                    this.ShowWarningChanged("越界查询 ", m_pFun.FromBytesToString(P.ThisData.PointsName1), pTimesToTD, TimesToTD);
                else
                {
                    this.ShowWarningReject("越界查询 ", m_pFun.FromBytesToString(P.ThisData.PointsName1), pTimesToTD);
                    RequireTimes = pTimesToTD.ThisTD.TimesN;
                }
            }
        }


        //显示警告信息过程...
        private void ShowWarningNoData(string cName, string cItem)
        {
            // The point name comes first, then the item text.
            string cStr = cName + cItem;
            // Nothing is written while the box holds fewer than two lines. A message equal to the
            // second-to-last line is not added again, so repeated calls do not stack copies.
            if (richTextBox1.Lines.Length > 1)
                if (richTextBox1.Lines[richTextBox1.Lines.Length - 2].ToString() != cStr)
                    m_pFun.AppendText(richTextBox1, cStr);
        }
        private void ShowWarningChanged(string cItem, string cName, TTimesDate T1, TTimesDate T2)
        {
            // Period numbers are padded to two digits ("d2": 3 becomes "03"), and the date of each
            // period is shown. The text is also kept in InquireString.
            InquireString = cItem + cName + " 的第" + T1.ThisTD.TimesN.ToString("d2") + "期(" + m_pFun.GetDateString(false, T1) + "), " +
                "现已自动转到第" + T2.ThisTD.TimesN.ToString("d2") + "期(" + m_pFun.GetDateString(false, T2) + ").";
            string cStr = InquireString;
            if (richTextBox1.Lines.Length > 1)
                if (richTextBox1.Lines[richTextBox1.Lines.Length - 2].ToString() != cStr)
                    m_pFun.AppendText(richTextBox1, cStr);
        }
        /// <summary>
        /// Builds the rejection text from the requested period only. It uses the same duplicate
        /// check as the other warning helpers.
        /// </summary>
        private void ShowWarningReject(string cItem, string cName, TTimesDate T1)
        {
            InquireString = cItem + cName + " 的第" + T1.ThisTD.TimesN.ToString("d2") + "期(" + m_pFun.GetDateString(false, T1) + ")" +
                ", 现已放弃对" + cName + " 的查询.";
            string cStr = InquireString;
            if (richTextBox1.Lines.Length > 1)
                if (richTextBox1.Lines[richTextBox1.Lines.Length - 2].ToString() != cStr)
                    m_pFun.AppendText(richTextBox1, cStr);
        }

        /// <summary>
        /// Sets the captions of the five sort menu items and the five column titles in IqItem from
        /// the query type; cItem is appended to every caption.
        /// </summary>
        private void SetMenuItemForSettlementPointIQ(string cItem)
        {
            int _iIqID = m_iIqID;
            // A current building with BuildingID 4 forces case 4, whatever m_iIqID holds. Query
            // types not listed leave all captions and titles unchanged.
            if (IqCurrentBuilding != null)
                if (IqCurrentBuilding.ThisData.BuildingID == 4)
                    _iIqID = 4;
            switch (_iIqID)
            {
                case 4:
                    iHeight.Text = "按基点高差递减排序" + cItem;
                    TimeV1.Text = "按本期基点高差变化量递减排序" + cItem;
                    TimeS1.Text = "按本期基点高差变化速度递减排序" + cItem;
                    AllV1.Text = "按累计基点高差变化量递减排序" + cItem;
                    AllS1.Text = "按累计基点高差变化速度递减排序" + cItem;
                    // In every case IqItem[0] uses the height unit, IqItem[1] and IqItem[3] the
                    // settle unit, and IqItem[2] and IqItem[4] cSpeedUnit. The two per-period
                    // columns also append the time unit.
                    IqItem[0] = "基点高差(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqHeightUnit] + ")";
                    IqItem[1] = "本期变化量(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ")" + "(" + m_pFun.charTimesUnit[iTimesUnit] + ")";
                    IqItem[2] = "本期变化速度(" + cSpeedUnit + ")" + "(" + m_pFun.charTimesUnit[iTimesUnit] + ")";
                    IqItem[3] = "累计变化量(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ")";
                    IqItem[4] = "累计变化速度(" + cSpeedUnit + ")";
                    break;

                case 10:
                    // Case 10 builds its captions from the current text of comboBox9, so they
                    // follow whatever is selected there at the moment of the call.
                    iHeight.Text = "按" + comboBox9.Text + "观测值递减排序" + cItem;
                    TimeV1.Text = "按本期" + comboBox9.Text + "位移量递减排序" + cItem;
                    TimeS1.Text = "按本期" + comboBox9.Text + "位移速度递减排序" + cItem;
                    AllV1.Text = "按累计" + comboBox9.Text + "位移量递减排序" + cItem;
                    AllS1.Text = "按累计" + comboBox9.Text + "位移速度递减排序" + cItem;
                    IqItem[0] = comboBox9.Text + "观测值(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqHeightUnit] + ")";
                    IqItem[1] = "本期" + comboBox9.Text + "位移量(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ")" + "(" + m_pFun.charTimesUnit[iTimesUnit] + ")";
                    IqItem[2] = "本期" + comboBox9.Text + "位移速度(" + cSpeedUnit + ")" + "(" + m_pFun.charTimesUnit[iTimesUnit] + ")";
                    IqItem[3] = "累计" + comboBox9.Text + "位移量(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ")";
                    IqItem[4] = "累计" + comboBox9.Text + "位移速度(" + cSpeedUnit + ")";
                    break;

                case 11:
                    iHeight.Text = "按水平位移观测值递减排序" + cItem;
                    TimeV1.Text = "按本期水平位移量递减排序" + cItem;
                    TimeS1.Text = "按本期水平位移速度递减排序" + cItem;
                    AllV1.Text = "按累计水平位移量递减排序" + cItem;
                    AllS1.Text = "按累计水平位移速度递减排序" + cItem;
                    IqItem[0] = "水平位移观测值(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqHeightUnit] + ")";
                    IqItem[1] = "本期水平位移量(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ")" + "(" + m_pFun.charTimesUnit[iTimesUnit] + ")";
                    IqItem[2] = "本期水平位移速度(" + cSpeedUnit + ")" + "(" + m_pFun.charTimesUnit[iTimesUnit] + ")";
                    IqItem[3] = "累计水平位移量(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ")";
                    IqItem[4] = "累计水平位移速度(" + cSpeedUnit + ")";
                    break;

                case 12:
                    iHeight.Text = "按支撑轴力递减排序" + cItem;
                    TimeV1.Text = "按本期变化量递减排序" + cItem;
                    TimeS1.Text = "按本期变化速度递减排序" + cItem;
                    AllV1.Text = "按累计变化量递减排序" + cItem;
                    AllS1.Text = "按累计变化速度递减排序" + cItem;
                    IqItem[0] = "支撑轴力(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqHeightUnit] + ")";
                    IqItem[1] = "本期变化量(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ")" + "(" + m_pFun.charTimesUnit[iTimesUnit] + ")";
                    IqItem[2] = "本期变化速度(" + cSpeedUnit + ")" + "(" + m_pFun.charTimesUnit[iTimesUnit] + ")";
                    IqItem[3] = "累计变化量(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ")";
                    IqItem[4] = "累计变化速度(" + cSpeedUnit + ")";
                    break;

                case 13:
                    iHeight.Text = "按高程递减排序" + cItem;
                    TimeV1.Text = "按本期沉降量递减排序" + cItem;
                    TimeS1.Text = "按本期沉降速度递减排序" + cItem;
                    AllV1.Text = "按累计沉降量递减排序" + cItem;
                    AllS1.Text = "按累计沉降速度递减排序" + cItem;
                    IqItem[0] = "高 程(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqHeightUnit] + ")";
                    IqItem[1] = "本期沉降量(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ")" + "(" + m_pFun.charTimesUnit[iTimesUnit] + ")";
                    IqItem[2] = "本期沉降速度(" + cSpeedUnit + ")" + "(" + m_pFun.charTimesUnit[iTimesUnit] + ")";
                    IqItem[3] = "累计沉降量(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ")";
                    IqItem[4] = "累计沉降速度(" + cSpeedUnit + ")";
                    break;

                case 14:
                    iHeight.Text = "按深层位移递减排序" + cItem;
                    TimeV1.Text = "按本期位移量递减排序" + cItem;
                    TimeS1.Text = "按本期位移速度递减排序" + cItem;
                    AllV1.Text = "按累计位移量递减排序" + cItem;
                    AllS1.Text = "按累计位移速度递减排序" + cItem;
                    IqItem[0] = "深层位移(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqHeightUnit] + ")";
                    IqItem[1] = "本期位移量(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ")" + "(" + m_pFun.charTimesUnit[iTimesUnit] + ")";
                    IqItem[2] = "本期位移速度(" + cSpeedUnit + ")" + "(" + m_pFun.charTimesUnit[iTimesUnit] + ")";
                    IqItem[3] = "累计位移量(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ")";
                    IqItem[4] = "累计位移速度(" + cSpeedUnit + ")";
                    break;

                case 15:
                    iHeight.Text = "按水位递减排序" + cItem;
                    TimeV1.Text = "按本期水位变化量递减排序" + cItem;
                    TimeS1.Text = "按本期水位变化速度递减排序" + cItem;
                    AllV1.Text = "按累计水位变化量递减排序" + cItem;
                    AllS1.Text = "按累计水位变化速度递减排序" + cItem;
                    IqItem[0] = "水 位(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqHeightUnit] + ")";
                    IqItem[1] = "本期水位变化量(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ")" + "(" + m_pFun.charTimesUnit[iTimesUnit] + ")";
                    IqItem[2] = "本期水位变化速度(" + cSpeedUnit + ")" + "(" + m_pFun.charTimesUnit[iTimesUnit] + ")";
                    IqItem[3] = "累计水位变化量(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ")";
                    IqItem[4] = "累计水位变化速度(" + cSpeedUnit + ")";
                    break;

                case 16:
                    iHeight.Text = "按裂缝宽度递减排序" + cItem;
                    TimeV1.Text = "按本期裂缝变化量递减排序" + cItem;
                    TimeS1.Text = "按本期裂缝变化速度递减排序" + cItem;
                    AllV1.Text = "按累计裂缝变化量递减排序" + cItem;
                    AllS1.Text = "按累计裂缝变化速度递减排序" + cItem;
                    IqItem[0] = "裂缝宽度(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqHeightUnit] + ")";
                    IqItem[1] = "本期裂缝变化量(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ")" + "(" + m_pFun.charTimesUnit[iTimesUnit] + ")";
                    IqItem[2] = "本期裂缝变化速度(" + cSpeedUnit + ")" + "(" + m_pFun.charTimesUnit[iTimesUnit] + ")";
                    IqItem[3] = "累计裂缝变化量(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ")";
                    IqItem[4] = "累计裂缝变化速度(" + cSpeedUnit + ")";
                    break;
            }

            // Enabled states come from the configuration. All items are unchecked first, so at
            // most one ends up checked below.
            iHeight.Enabled = m_IqCfg.ThisCfg.bIqPHeignt;
            TimeV1.Enabled =  m_IqCfg.ThisCfg.bIqPTVolue;
            TimeS1.Enabled =  m_IqCfg.ThisCfg.bIqPTSpeed;
            AllV1.Enabled =  m_IqCfg.ThisCfg.bIqPAVolue;
            AllS1.Enabled =  m_IqCfg.ThisCfg.bIqPASpeed;
            iHeight.Checked = false;
            TimeV1.Checked = false;
            TimeS1.Checked = false;
            AllV1.Checked = false;
            AllS1.Checked = false;

            // ShowItemKey mirrors the enabled state of each item in the same order as IqItem.
            ShowItemKey[0] = iHeight.Enabled;
            ShowItemKey[1] = TimeV1.Enabled;
            ShowItemKey[2] = TimeS1.Enabled;
            ShowItemKey[3] = AllV1.Enabled;
            ShowItemKey[4] = AllS1.Enabled;
            // ShowState 0 to 4 checks the matching item even when that item is disabled.
            switch (ShowState)
            {
                case 0:                               //按高度递减排序...
                    iHeight.Checked = true;
                    break;
                case 1:                              //本期变化量递减排序...
                    TimeV1.Checked = true;
                    break;
                case 2:                             //本期变化速度递减排序...
                    TimeS1.Checked = true;
                    break;
                case 3:                             //累计变化量递减排序...
                    AllV1.Checked = true;
                    break;
                case 4:                             //累计变化速度递减排序...
                    AllS1.Checked = true;
                    break;
                // For any other ShowState the first enabled item in the order AllV1, TimeS1,
                // AllS1, TimeV1, iHeight is checked and ShowState updated. If none is enabled,
                // nothing is checked and ShowState keeps its value.
                default:
                    if (AllV1.Enabled)
                    {
                        AllV1.Checked = true;
                        ShowState = 3;
                    }
                    else if (TimeS1.Enabled)
                    {
                        TimeS1.Checked = true;
                        ShowState = 2;
                    }
                    else if (AllS1.Enabled)
                    {
                        AllS1.Checked = true;
                        ShowState = 4;
                    }
                    else if (TimeV1.Enabled)
                    {
                        TimeV1.Checked = true;
                        ShowState = 1;
                    }
                    else if (iHeight.Enabled)
                    {
                        iHeight.Checked = true;
                        ShowState = 0;
                    }
                    break;
            }
        }

        private void DisplayBuildingsPointsIformation(Building B, string cB, string cBL)
        {
            // m_cxyName is cleared on each call and filled only for BuildingID 11 whose point type
            // is 1; the empty or filled value is appended to the report either way.
            m_cxyName = "";
            if (B.ThisData.BuildingID == 11)
                if (m_pFun.GetBuildingsPointType(B) == 1)
                    m_cxyName = "坐标位移方向选择:" + m_pFun.GetWYType(m_IqCfg.ThisCfg.cIqPointType, 1);

            // The calculators read TimesDate, so it must be set from the building before either
            // branch runs.
            TimesDate = B.BuildingTimesDate;
            // Equal from and to period numbers choose the single-period branch, which sets
            // WhichShow 0. Otherwise the range branch runs with the "(主查询)" caption suffix and
            // sets WhichShow 1.
            if (pTimesFromTD.ThisTD.TimesN == pTimesToTD.ThisTD.TimesN)
            {
                // Captions are set before the calculation and before the detail display.
                SetMenuItemForSettlementPointIQ(" ");
                CalculateBuildingPointsOneTime(B, cB, cBL);
                WhichShow = 0;
                // A blank line separates this report from earlier output.
                m_pFun.AppendText(richTextBox1, "");
                // The two building names compared here get a heading built from that name; any
                // other building gets a heading built from the query type name.
                if (m_pFun.FromBytesToString(IqCurrentBuilding.ThisData.BuildingName) == "工作基点" ||
                    m_pFun.FromBytesToString(IqCurrentBuilding.ThisData.BuildingName) == "基点高差")
                    m_pFun.AppendText(richTextBox1, m_pFun.FromBytesToString(IqCurrentBuilding.ThisData.BuildingName) + "查询结果:");
                else
                    m_pFun.AppendText(richTextBox1, "建筑物" + m_pFun.GetABuildingIDName(m_iIqID) + "点查询结果:");

                m_pFun.AppendText(richTextBox1, ThisTateString);
                // The name line joins the project name, cB and cBL with dots.
                InquireString = "名称:" + m_pFun.FromBytesToString(IqCurrentProject.ThisPJ.ProjectName) + "." + cB + "." + cBL;
                m_pFun.AppendText(richTextBox1, InquireString);

                m_pFun.AppendText(richTextBox1, m_cxyName);
                // The query range is written after the header lines and before the detail rows.
                WriteIqRange();

                ShowPointsDetailIformation();
            }
            else
            {
                // The range branch writes the same header lines as the single-period branch. Only
                // the calculation, WhichShow, the heading wording and the detail display differ.
                SetMenuItemForSettlementPointIQ("(主查询)");
                CalculateBuildingsSettlementPointsFromTo(B, cB, cBL);
                WhichShow = 1;
                m_pFun.AppendText(richTextBox1, "");
                if (m_pFun.FromBytesToString(IqCurrentBuilding.ThisData.BuildingName) == "工作基点" ||
                    m_pFun.FromBytesToString(IqCurrentBuilding.ThisData.BuildingName) == "基点高差")
                    m_pFun.AppendText(richTextBox1, m_pFun.FromBytesToString(IqCurrentBuilding.ThisData.BuildingName) + "查询结果:");
                else
                    m_pFun.AppendText(richTextBox1, m_pFun.GetABuildingIDName(m_iIqID) + "点查询结果:");

                m_pFun.AppendText(richTextBox1, ThisTateString);
                InquireString = "名称:" + m_pFun.FromBytesToString(IqCurrentProject.ThisPJ.ProjectName) + "." + cB + "." + cBL;
                m_pFun.AppendText(richTextBox1, InquireString);

                m_pFun.AppendText(richTextBox1, m_cxyName);
                WriteIqRange();

                ShowBuildingsPointsDetailIformationFromTo();
            }
        }
    }
}
