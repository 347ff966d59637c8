/*
 * Builds a multi-period deformation report in the table ST_Tab_1 of RP_dataSet: five header rows,
 * then one row per selected point with four columns for each period from m_pTimesFromTD to
 * m_pTimesToTD, then column averages written back into header row 2. Point values come from
 * repeated GetPointsDataDetailOfATime16 calls, which refill the shared m_pDetailRES pair and set
 * m_iRepaired, while m_bAddedPoint is set alongside; these fields later decide the markers added
 * to the point name. Unless bExtral is true, the finished table is cut into blocks of 20 point
 * rows by 16 period columns. Each block goes onto a fresh copy of the template sheet, and the
 * workbook is saved to saveFileDialog1.FileName.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Settlement10x
{
    public partial class ReportTablesForm : Form
    {
        /// <summary>
        /// Returns true on every path; when bExtral is true it stops once the table and its
        /// averages are filled and touches no workbook.
        /// </summary>
        public bool SetSPWY_Tab_ZB_7(bool bExtral)
        {
            int k, i, j;
            int m_TabaleNums = 0;
            int iCol;
            int iDateTimeType, iDaysTimesType;
            SettlementPoints ThisStationStay;
            TTimesDate pTDate, pTimeSFrom;
            TreeNode pTCBNode;
            DataRow WorkRow;
            DataColumn WorkColumn;
            string str;
            double[] fTotalHeight = null;
            int[] iTotalDays = null;
            double x;
            PointsDataDetail pDetailThis = new PointsDataDetail();
            PointsDataDetail pDetailFormer = new PointsDataDetail();


            // Column 0 receives the point name and column 1 the start-period height; period groups
            // start at column 2.
            RP_dataSet.Tables["ST_Tab_1"].Clear();
            RP_dataSet.Tables["ST_Tab_1"].Columns.Clear();
            ST_Tab_1.Columns.Add();
            ST_Tab_1.Columns.Add();

            //添加标题行


            WorkRow = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            // Five fixed header rows, so point rows start at index 5: row 0 period numbers, row 1
            // period dates, row 2 averages, row 3 elapsed times, row 4 sign names.
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(WorkRow);
            WorkRow = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(WorkRow);
            WorkRow = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(WorkRow);
            WorkRow = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(WorkRow);
            WorkRow = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(WorkRow);

            //写时间
            iDateTimeType = m_pFun.GetDateTimeType(m_RpCfg, m_RpTCB.BuildingTimesDate);
            iDaysTimesType = m_pFun.GetTimesUnitType(m_RpCfg, m_RpTCB.BuildingTimesDate);
            iCol = 2;
            pTDate = m_pTimesFromTD;
            // pTimeSFrom trails one period behind pTDate, so row 3 holds the time since the
            // previous period and not since the start; the first period is measured from
            // m_pTimesSStartTD.
            pTimeSFrom = m_pTimesSStartTD;
            while (pTDate != null)
            {
                // The walk ends either on a period number past the end period or on reaching the
                // end node itself; the point loop below walks the same way so its columns line up
                // with these headers.
                if (pTDate.ThisTD.TimesN > m_pTimesToTD.ThisTD.TimesN) break;
                // Each period gets four columns, in order: cumulative settlement, per-period
                // deformation, cumulative deformation and average rate; with 3 periods the table
                // has 2 + 12 = 14 columns.
                WorkColumn = ST_Tab_1.Columns.Add();
                WorkColumn = ST_Tab_1.Columns.Add();
                WorkColumn = ST_Tab_1.Columns.Add();
                WorkColumn = ST_Tab_1.Columns.Add();

                RP_dataSet.Tables["ST_Tab_1"].Rows[0][iCol] = pTDate.ThisTD.TimesN.ToString();
                RP_dataSet.Tables["ST_Tab_1"].Rows[1][iCol] = m_pFun.GetTablesDateTime(pTDate, iDateTimeType);
                j = m_pFun.TwoDays(true, pTDate.ThisTD.Year, pTDate.ThisTD.Month, pTDate.ThisTD.Day, pTDate.ThisTD.cHour, pTDate.ThisTD.cMinute, pTimeSFrom.ThisTD.Year, pTimeSFrom.ThisTD.Month, pTimeSFrom.ThisTD.Day, pTimeSFrom.ThisTD.cHour, pTimeSFrom.ThisTD.cMinute);
                RP_dataSet.Tables["ST_Tab_1"].Rows[3][iCol] = m_pFun.GetTablesTimes(j, m_RpCfg, iDaysTimesType);
                RP_dataSet.Tables["ST_Tab_1"].Rows[4][iCol] = GetSignName(comboBoxLeft.SelectedIndex);
                iCol += 4;

                pTimeSFrom = pTDate;
                if (pTDate == m_pTimesToTD) break;
                else pTDate = pTDate.Next;
            }
            RP_dataSet.Tables["ST_Tab_1"].Rows[0][1] = m_pTimesSStartTD.ThisTD.TimesN.ToString();


            // Per column, fTotalHeight sums the raw values and iTotalDays counts how many points
            // contributed, for the averages placed in row 2.
            fTotalHeight = new double[RP_dataSet.Tables["ST_Tab_1"].Columns.Count];
            iTotalDays = new int[RP_dataSet.Tables["ST_Tab_1"].Columns.Count];




            for (i = 0; i < RP_dataSet.Tables["ST_Tab_1"].Columns.Count; i++)
            {
                fTotalHeight[i] = 0;
                iTotalDays[i] = 0;
            }

            pTCBNode = m_RpTCBNode.FirstNode;
            while (pTCBNode != null)
            {
                ThisStationStay = (SettlementPoints)pTCBNode.Tag;
                // A point is included when "all points" is ticked or its Checked value is 7;
                // label11 shows the point being processed as progress.
                if (checkBoxAllPoint.Checked == true || ThisStationStay.ThisData.Checked == 7)
                {
                    //添加点数据
                    label11.Text = pTCBNode.Text;
                    label11.Refresh();


                    WorkRow = RP_dataSet.Tables["ST_Tab_1"].NewRow();
                    RP_dataSet.Tables["ST_Tab_1"].Rows.Add(WorkRow);
                    m_bAddedPoint = false;//首期不为0


                    pTDate = m_pTimesFromTD;
                    iCol = 2;
                    while (pTDate != null)
                    {
                        if (pTDate.ThisTD.TimesN > m_pTimesToTD.ThisTD.TimesN) break;
                        //时间列


                        m_iRepaired = m_pFun.GetPointsDataDetailOfATime16(m_pDetailRES, m_pTimesSStartTD.ThisTD.ymdhm, pTDate.ThisTD.ymdhm, ThisStationStay, m_RpTCB.BuildingTimesDate);
                        pDetailThis = m_pDetailRES[1].Clone();
                        pDetailFormer = m_pDetailRES[0].Clone();
                        // fTotalS and fTotalLoad of the earlier record are zeroed before the pair
                        // goes to ChangeTwoPointsDataDetail_11, so whatever that call derives from
                        // them starts from zero.
                        pDetailFormer.ThisData.fTotalS = 0;
                        pDetailFormer.ThisData.fTotalLoad = 0;

                        m_pFun.ChangeTwoPointsDataDetail_11(pDetailFormer, pDetailThis, 0);//填报表才加断链
                        //累计下沉
                        str = "/";
                        // A value is shown only when the returned later record belongs to exactly
                        // this period; otherwise the cell keeps "/". Magnitudes of 99999990 or
                        // more are treated as missing and also leave "/".
                        if (m_pDetailRES[1].ThisData.TimesN == pTDate.ThisTD.TimesN)
                        {
                            if (Math.Abs(pDetailThis.ThisData.fHeight) < 99999990.0)
                            {

                                // Stored values are divided by 1000 before unit scaling, so a
                                // height of 1250 gives 1.25 before the unit factor and decimal
                                // count are applied.
                                str = m_pFun.MyFloatToStr00(pDetailThis.ThisData.fHeight / 1000.0, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                                // The point is flagged as added when its earlier record is not the
                                // report's start period; any one period setting the flag marks the
                                // name.
                                if (m_pDetailRES[0].ThisData.TimesN != m_pTimesSStartTD.ThisTD.TimesN) m_bAddedPoint = true;
                                fTotalHeight[iCol] = fTotalHeight[iCol] + pDetailThis.ThisData.fHeight;
                                iTotalDays[iCol]++;
                            }
                        }

                        WorkRow[iCol] = str;
                        //次变形值
                        str = "/";
                        if (m_pDetailRES[1].ThisData.TimesN == pTDate.ThisTD.TimesN)
                        {
                            // When bThisS is set, the per-period value is the magnitude
                            // sqrt(fThisS² + fThisDy²) taken from m_pDetailRES[1] and followed by
                            // the m_sRepairKH suffix; for example fThisS 3 and fThisDy 4 give 5,
                            // shown as 0.005 before unit scaling. Otherwise fThisSubS from the
                            // adjusted clone is used.
                            if (m_pDetailRES[1].ThisData.bThisS)
                            {
                                x = Math.Sqrt(m_pDetailRES[1].ThisData.fThisS * m_pDetailRES[1].ThisData.fThisS + m_pDetailRES[1].ThisData.fThisDy * m_pDetailRES[1].ThisData.fThisDy);

                                str = m_pFun.MyFloatToStr00(x / 1000.0, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                                str += m_sRepairKH;
                                fTotalHeight[iCol + 1] = fTotalHeight[iCol + 1] + x;
                                iTotalDays[iCol + 1] += 1;
                            }
                            else if (Math.Abs(pDetailThis.ThisData.fThisSubS) < 99999990.0)
                            {

                                str = m_pFun.MyFloatToStr00(pDetailThis.ThisData.fThisSubS / 1000.0, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                                fTotalHeight[iCol + 1] = fTotalHeight[iCol + 1] + pDetailThis.ThisData.fThisSubS;
                                iTotalDays[iCol + 1] += 1;
                            }
                        }

                        WorkRow[iCol + 1] = str;
                        str = "/";
                        //累计变形值
                        if (m_pDetailRES[1].ThisData.TimesN == pTDate.ThisTD.TimesN)
                        {
                            if (Math.Abs(pDetailThis.ThisData.fTotalS) < 99999990.0)
                            {

                                str = m_pFun.MyFloatToStr00(pDetailThis.ThisData.fTotalS / 1000.0, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                                fTotalHeight[iCol + 2] = fTotalHeight[iCol + 2] + pDetailThis.ThisData.fTotalS;
                                iTotalDays[iCol + 2]++;
                            }
                        }
                        WorkRow[iCol + 2] = str;
                        //平均变形速度
                        str = "/";
                        // The rate needs ThisDays above zero, which keeps the division defined;
                        // with zero days the cell stays "/".
                        if (m_pDetailRES[1].ThisData.TimesN == pTDate.ThisTD.TimesN && m_pDetailRES[1].ThisData.ThisDays > 0)
                        {
                            if (m_pDetailRES[1].ThisData.bThisS)
                            {
                                x = Math.Sqrt(m_pDetailRES[1].ThisData.fThisS * m_pDetailRES[1].ThisData.fThisS + m_pDetailRES[1].ThisData.fThisDy * m_pDetailRES[1].ThisData.fThisDy);
                                // The displayed rate is m_fSpeedEcof[0] × value / 1000 / ThisDays,
                                // for example 6 over 3 days with a coefficient of 1 gives 0.002.
                                // The running sum keeps only value / ThisDays, because the /1000
                                // and the coefficient are applied when the average is formatted.
                                str = m_pFun.MyFloatToStr00((m_fSpeedEcof[0]) * x / 1000.0 / m_pDetailRES[1].ThisData.ThisDays, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSpeedDot);
                                str += m_sRepairKH;
                                fTotalHeight[iCol + 3] = fTotalHeight[iCol + 3] + x / m_pDetailRES[1].ThisData.ThisDays;
                                iTotalDays[iCol + 3] += 1;
                            }
                            else if (Math.Abs(pDetailThis.ThisData.fThisSubS) < 99999990.0)
                            {
                                str = m_pFun.MyFloatToStr00((m_fSpeedEcof[0]) * pDetailThis.ThisData.fThisSubS / 1000.0 / m_pDetailRES[1].ThisData.ThisDays, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSpeedDot);
                                fTotalHeight[iCol + 3] = fTotalHeight[iCol + 3] + pDetailThis.ThisData.fThisSubS / m_pDetailRES[1].ThisData.ThisDays;
                                iTotalDays[iCol + 3] += 1;
                            }
                        }

                        WorkRow[iCol + 3] = str;

                        iCol += 4;
                        if (pTDate == m_pTimesToTD) break;
                        else pTDate = pTDate.Next;
                    }
                    //点名
                    str = SetBuildingPointName(pTCBNode);
                    // m_pDetailRES now holds the last period's result, so the bracketed period
                    // number comes from the earlier record of that final query; ymdhm equal to -1
                    // selects the m_cAdded text instead of "首期".
                    if (m_bAddedPoint == true)
                    {
                        if (m_pDetailRES[0].ThisData.ymdhm == -1)
                            str = str + "*" + m_cAdded + "(" + m_pDetailRES[0].ThisData.TimesN.ToString() + ")";
                        else str = str + "*首期(" + m_pDetailRES[0].ThisData.TimesN.ToString() + ")";
                    }

                    // The repair marker uses the count from the last period's query, as
                    // m_iRepaired is overwritten on every call.
                    if (m_iRepaired > 0)
                    {
                        str = str + "*" + m_sRepair + "(" + m_iRepaired.ToString() + ")";
                    }

                    WorkRow[0] = str;

                    // A second query with start and end both at the report start supplies column
                    // 1, the start-period height, counted into the column-1 average.
                    m_iRepaired = m_pFun.GetPointsDataDetailOfATime16(m_pDetailRES, m_pTimesSStartTD.ThisTD.ymdhm, m_pTimesSStartTD.ThisTD.ymdhm, ThisStationStay, m_RpTCB.BuildingTimesDate);
                    pDetailThis = m_pDetailRES[1].Clone();
                    pDetailFormer = m_pDetailRES[0].Clone();

                    pDetailFormer.ThisData.fTotalS = 0;
                    pDetailFormer.ThisData.fTotalLoad = 0;

                    m_pFun.ChangeTwoPointsDataDetail_11(pDetailFormer, pDetailThis, 0);//填报表才加断链
                    str = "/";
                    if (m_pDetailRES[1].ThisData.TimesN == m_pTimesSStartTD.ThisTD.TimesN) if (Math.Abs(pDetailThis.ThisData.fHeight) < 99999990.0)
                        {

                            str = m_pFun.MyFloatToStr00(pDetailThis.ThisData.fHeight / 1000.0, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                            fTotalHeight[1] = fTotalHeight[1] + pDetailThis.ThisData.fHeight;
                            iTotalDays[1]++;
                        }
                    WorkRow[1] = str;
                }
                pTCBNode = pTCBNode.NextNode;
            }//求均值
            // Averages convert to display units by dividing by 1000 after the mean; for example
            // heights 1200 and 1400 give 2600 / 2 / 1000 = 1.3. Columns with no contributions get
            // the sentinel 99999999.
            for (i = 0; i < RP_dataSet.Tables["ST_Tab_1"].Columns.Count; i++)
                if (iTotalDays[i] != 0)
                    fTotalHeight[i] = fTotalHeight[i] / iTotalDays[i] / 1000.0;
                else fTotalHeight[i] = 99999999.0;

            RP_dataSet.Tables["ST_Tab_1"].Rows[2][1] = m_pFun.MyFloatToStr00(fTotalHeight[1], m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
            // Walks the period groups in steps of four, matching the column layout built above.
            for (i = 2; i < RP_dataSet.Tables["ST_Tab_1"].Columns.Count; i = i + 4)
            {
                RP_dataSet.Tables["ST_Tab_1"].Rows[2][i] = m_pFun.MyFloatToStr00(fTotalHeight[i], m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                RP_dataSet.Tables["ST_Tab_1"].Rows[2][i + 1] = m_pFun.MyFloatToStr00(fTotalHeight[i + 1], m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                RP_dataSet.Tables["ST_Tab_1"].Rows[2][i + 2] = m_pFun.MyFloatToStr00(fTotalHeight[i + 2], m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                // Only the rate column checks the sentinel and prints "/" instead. Its unit factor
                // is multiplied by m_fSpeedEcof[0] here, because that coefficient was left out of
                // the sums.
                if (Math.Abs(fTotalHeight[i + 3]) < 99999990.0)
                    RP_dataSet.Tables["ST_Tab_1"].Rows[2][i + 3] = m_pFun.MyFloatToStr00(fTotalHeight[i + 3], m_fSpeedEcof[0] * m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSpeedDot);
                else
                    RP_dataSet.Tables["ST_Tab_1"].Rows[2][i + 3] = "/";
            }
            if (bExtral == true) return true;

            m_ExcelBook = m_pFun.GetBooks(m_Excel, saveFileDialog1.FileName);

            // Page count is passed the layout used below: data rows from index 5 in blocks of 20,
            // and period columns from index 2 in blocks of 16.
            m_iTotalPages = GetTotalPages(5, RP_dataSet.Tables["ST_Tab_1"].Rows.Count, 20, 2, RP_dataSet.Tables["ST_Tab_1"].Columns.Count, 16);
            // The outer loop steps over point rows 20 at a time and the inner loop over columns 16
            // at a time, so with 25 points and 5 periods (22 columns) it makes 2 × 2 = 4 sheets.
            // The do-while runs at least once even with no period columns.
            for (k = 5; k < RP_dataSet.Tables["ST_Tab_1"].Rows.Count; k = k + 20)
            {
                i = 2;
                do
                {
                    m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);

                    m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);

                    // m_TabaleNums counts every sheet across both loops, so page names and numbers
                    // run on through all row and column blocks.
                    m_TabaleNums++;
                    m_TabsSheet.Name = "第" + (m_TabaleNums).ToString() + "页";

                    AddTabelPages(m_TabsSheet, (m_TabaleNums).ToString(), m_iTotalPages.ToString(), "A1", "N1");
                    AddTabelTitle(m_TabsSheet, "A2", "R3");
                    AddTabelMeasureUnit(m_TabsSheet, "A32", "J32", true);
                    AddTabelDataUnit_SPWY_ZB_7(m_TabsSheet);

                    m_pFun.AddTabelString(m_TabsSheet, textBoxLeft.Text, "A30", "A30", 0/*非横向，自动缩进*/, false);
                    m_pFun.AddTabelString(m_TabsSheet, "(" + m_pFun.charTimesUnit[iDaysTimesType - 1] + "数)", "A29", "B29", 1/*纵向居中*/, false);
                    AddTabelMiddle(m_TabsSheet, "K32", "N32", true);
                    AddTabelRight(m_TabsSheet, "O32", "R32", true);

                    if (bRpNote.Checked)
                        m_pFun.AddTabelString(m_TabsSheet, comboBoxDataType.Text, "A31", "R31", 1/*纵向居中*/, true);

                    // Each sheet shows four period groups; header rows 0, 1 and 3 go to sheet rows
                    // 4, 5 and 29. Each group spans four cells, offset from i by 0, 4, 8 and 12.
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 0, i, "C4", "F4", "n");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 0, 4 + i, "G4", "J4", "n");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 0, 8 + i, "K4", "N4", "n");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 0, 12 + i, "O4", "R4", "n");

                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 1, i, "C5", "F5");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 1, 4 + i, "G5", "J5");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 1, 8 + i, "K5", "N5");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 1, 12 + i, "O5", "R5");

                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 3, i, "C29", "F29");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 3, 4 + i, "G29", "J29");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 3, 8 + i, "K29", "N29");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 3, 12 + i, "O29", "R29");

                    // The sign-name row is written only when both checkboxes are ticked, though
                    // row 4 was always filled.
                    if (ChBoxLeft.Checked == true && checkBoxLeft.Checked == true)
                    {
                        m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 4, i, "C30", "F30");
                        m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 4, 4 + i, "G30", "J30");
                        m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 4, 8 + i, "K30", "N30");
                        m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 4, 12 + i, "O30", "R30");
                    }


                    // The point rows in the block starting at k go to the sheet from row 8:
                    // columns 0 to 2 from sheet column 1, and this block's 16 period columns from
                    // sheet column 3.
                    m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 0, 2, k, k + 20, m_TabsSheet, 1, 8);
                    m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], i, i + 16, k, k + 20, m_TabsSheet, 3, 8);

                    // Averages from table row 2 go to sheet row 28, and the start period number
                    // goes to B6, on every sheet.
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 2, 1, "B28", "B28");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 0, 1, "B6", "B6", "n");
                    m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], i, i + 16, 2, 3, m_TabsSheet, 3, 28);
                    i = i + 16;
                } while (i < RP_dataSet.Tables["ST_Tab_1"].Columns.Count);
            }
            // The workbook is saved once, after all sheets for every row and column block have
            // been added.
            m_pFun.BookSaveAs(saveFileDialog1.FileName, m_ExcelBook);


            return true;
        }

    }
}
