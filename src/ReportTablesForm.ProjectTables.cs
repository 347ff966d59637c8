/*
 * Fills the ST_Tab_1 table of RP_dataSet with settlement-point results and writes it, page by
 * page, into copies of a template Excel sheet, then saves the workbook under the save dialog's
 * file name. Both methods walk the child nodes of m_RpTCBNode and keep every point when
 * checkBoxAllPoint is ticked, otherwise only points whose Checked equals 7. For each kept point
 * they call GetPointsDataDetailOfATime, which fills m_pDetailRES and returns the count later
 * printed with m_sRepair; index 0 supplies the first-reading fields and index 1 the reading at the
 * queried epoch. SetST_Tab_17 writes one nine-column row per point for the single epoch
 * m_pTimesToTD. SetST_Tab_18 writes five columns per epoch from m_pTimesFromTD to m_pTimesToTD,
 * plus six header rows that include column means.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace Settlement10x
{
    public partial class ReportTablesForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// 构建项目报表，第8类报表：
        /// 工程沉降点观测总成果表于报表(有限条件,日期之间，横向表格)
        /// 单次观测的数据
        /// </summary>
        /// <returns></returns>
        private bool SetST_Tab_17()
        {
            int i;
            int iPage = 0;
            TreeNode pNode;
            SettlementPoints pSp;
            // The table is emptied of rows and columns first, so leftovers from a previously built
            // report type cannot mix into this layout.
            RP_dataSet.Tables["ST_Tab_1"].Clear();
            RP_dataSet.Tables["ST_Tab_1"].Columns.Clear();
            // Columns are added through the ST_Tab_1 field, while later writes go through
            // RP_dataSet.Tables["ST_Tab_1"]. The writes to indices 0 through 8 rely on both naming
            // the same table with exactly these nine columns.
            for (i = 0; i < 9; i++)
                ST_Tab_1.Columns.Add();
            DataRow pRow;
            // Row 0 is left blank on purpose. The paging loop below starts at row 1, so this row
            // never reaches a sheet.
            pRow = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(pRow);
            // iTD selects the date format that GetTablesDateTime uses for the total-settlement
            // suffix, the first-epoch note and the page header.
            int iTD = m_pFun.GetDateTimeType(m_RpCfg, m_RpTCB.BuildingTimesDate);
            pNode = m_RpTCBNode.FirstNode;
            while (pNode != null)
            {
                pSp = (SettlementPoints)pNode.Tag;
                // A point is reported either because all points are requested or because its
                // Checked value is 7. Any other value skips the node without adding a row.
                if (checkBoxAllPoint.Checked == true || pSp.ThisData.Checked == 7)
                {
                    // The label is refreshed for each point so the form shows progress during the
                    // long Excel build.
                    label11.Text = pNode.Text;
                    label11.Refresh();
                    pRow = RP_dataSet.Tables["ST_Tab_1"].NewRow();
                    RP_dataSet.Tables["ST_Tab_1"].Rows.Add(pRow);
                    // The query spans the start epoch to the target epoch. Its return value is
                    // kept in m_iRepaired and decides the repair note in column 8.
                    m_iRepaired = m_pFun.GetPointsDataDetailOfATime(m_pDetailRES, m_pTimesSStartTD.ThisTD.ymdhm, m_pTimesToTD.ThisTD.ymdhm, pSp.PNext, m_RpTCB.BuildingTimesDate);
                    // Cleared for each point. SetST_Tab_17 itself never reads this flag
                    // afterwards.
                    m_bAddedPoint = false;
                    pRow[0] = SetBuildingPointName(pNode);
                    // Each column starts as "/" and is overwritten only when a usable value
                    // exists. This way a point with no reading at the target epoch still prints a
                    // complete row.
                    pRow[2] = "/";
                    // The current height is shown only when the latest reading belongs exactly to
                    // the target epoch. If the point was last measured earlier, column 2 stays
                    // "/".
                    if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)
                    {
                        if (Math.Abs(m_pDetailRES[1].ThisData.fHeight) < 9.999999e+07)
                        {
                            pRow[2] = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fHeight,
                                m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot);
                        }
                    }
                    pRow[3] = "/";
                    // Unlike column 2, the last height has no epoch-match condition. It prints
                    // whenever its magnitude is below the threshold.
                    if (Math.Abs(m_pDetailRES[1].ThisData.fHeightLast) < 9.999999e+07)
                    {
                        pRow[3] = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fHeightLast,
                            m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot);
                    }
                    pRow[4] = "/";
                    if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)
                    {
                        // Two paths feed the period settlement. With bThisS set, fThisS is divided
                        // by 1000 and marked with m_sRepairKH. Otherwise the raw fThisSubS is
                        // used, if its magnitude is below the threshold.
                        if (m_pDetailRES[1].ThisData.bThisS == true)
                        {
                            pRow[4] = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisS/1000,
                                m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                            pRow[4] += m_sRepairKH;
                        }
                        else if (Math.Abs(m_pDetailRES[1].ThisData.fThisSubS) < 9.999999e+07)
                        {
                            pRow[4] = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisSubS,
                                m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                        }
                    }
                    pRow[5] = "/";
                    if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)
                    {
                        // Period speed is settlement per day, scaled by m_fSpeedEcof[0]. For
                        // example, fThisSubS 3.0 over ThisDays 15 gives 0.2 times the coefficient
                        // before unit scaling. A zero day count leaves "/" and avoids dividing by
                        // zero.
                        if (Math.Abs(m_pDetailRES[1].ThisData.fThisSubS) < 9.999999e+07 && m_pDetailRES[1].ThisData.ThisDays > 0)
                        {
                            pRow[5] = m_pFun.MyFloatToStr00(m_fSpeedEcof[0] * m_pDetailRES[1].ThisData.fThisSubS / m_pDetailRES[1].ThisData.ThisDays,
                                m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSpeedDot);
                        }
                    }
                    pRow[6] = "/";
                    if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 9.999999e+07)
                    {
                        pRow[6] = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fTotalS,
                            m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                        // When the latest reading predates the target epoch, its date is appended
                        // in parentheses. The total then shows which observation it comes from.
                        if (m_pDetailRES[1].ThisData.TimesN != m_pTimesToTD.ThisTD.TimesN)
                            pRow[6] += "(" + m_pFun.GetTablesDateTime(m_pDetailRES[1], iTD) + ")";
                    }
                    pRow[7] = "/";
                    // Total speed follows the same rule as period speed, but uses the total
                    // settlement and TotalDays since the first reading.
                    if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 9.999999e+07 && m_pDetailRES[1].ThisData.TotalDays > 0)
                    {
                        pRow[7] = m_pFun.MyFloatToStr00(m_fSpeedEcof[0] * m_pDetailRES[1].ThisData.fTotalS / m_pDetailRES[1].ThisData.TotalDays,
                            m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSpeedDot);
                    }
                    pRow[8] = "";
                    // The remark column notes a first reading only when it is not at the report's
                    // start epoch. The note gives that reading's date and epoch number.
                    if (m_pDetailRES[0].ThisData.TimesN != m_pTimesSStartTD.ThisTD.TimesN)
                    {
                        if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 9.999999e+07)
                        {
                            pRow[8] = "首期" + m_pFun.GetTablesDateTime(m_pDetailRES[0], iTD) +
                                "(" + m_pDetailRES[0].ThisData.TimesN.ToString() + ")";
                            // A first-reading ymdhm of -1 switches the note to the m_cAdded form.
                            if (m_pDetailRES[0].ThisData.ymdhm == -1)
                            {
                                pRow[8] = m_cAdded + "*首期" + m_pFun.GetTablesDateTime(m_pDetailRES[0], iTD) +
                                "(" + m_pDetailRES[0].ThisData.TimesN.ToString() + ")";
                            }
                        }
                    }
                    // The repair note is appended after any first-epoch note, so both can appear
                    // in one cell.
                    if (m_iRepaired > 0)
                    {
                        pRow[8] += "*" + m_sRepair + "(" + m_iRepaired.ToString()+")";
                    }
                    // Column 1 holds the height from the first reading (index 0). It is filled
                    // last, but its column position does not depend on that order.
                    pRow[1] = "/";
                    if (Math.Abs(m_pDetailRES[0].ThisData.fHeight) < 9.999999e+07)
                    {
                        pRow[1] = m_pFun.MyFloatToStr00(m_pDetailRES[0].ThisData.fHeight,
                            m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot);
                    }
                }
                pNode = pNode.NextNode;
            }

            // The outline is drawn on the template sheet range A22:I34 before any page copy is
            // made from that template.
            DrawABuildingsOutline(comboBoxTableType.SelectedIndex, m_XLTTabsSheet, "A22", "I34");

            m_ExcelBook = m_pFun.GetBooks(m_Excel, saveFileDialog1.FileName);
            // The total page count is computed before the loop, so every page can print "page n of
            // total".
            m_iTotalPages = GetTotalPages(1, RP_dataSet.Tables["ST_Tab_1"].Rows.Count, 12,
                1, 2, 16);
            // Each pass takes 12 data rows starting at row 1. For example, 30 points give 31 rows,
            // so i takes the values 1, 13 and 25, which makes three sheets.
            for (i=1;i<RP_dataSet.Tables["ST_Tab_1"].Rows.Count;i+=12)
            {
                // Each page is a fresh copy of m_XLTTabsSheet, made relative to the workbook's
                // current last sheet. The copy is then filled.
                m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);
                // 拷贝模板
                m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);
                iPage++;
                m_TabsSheet.Name = "第" + iPage.ToString() + "页";
                AddTabelPages(m_TabsSheet, iPage.ToString(), m_iTotalPages.ToString(), "A1", "G1");
                m_pFun.AddTabelString(m_TabsSheet, m_RpCurrentProjectNode.Text, "A4", "G4",1,false);
                // The "n" placeholder in A3:I3 becomes the target epoch number, and the one in B8
                // becomes the start epoch number (next step but one).
                m_pFun.ReplaceCellString(m_TabsSheet, "A3", "I3", "n", m_pTimesToTD.ThisTD.TimesN.ToString());
                m_pFun.AddTabelString(m_TabsSheet, m_pFun.GetTablesDateTime(m_pTimesToTD, iTD), "A7", "I7", 1, false);
                m_pFun.ReplaceCellString(m_TabsSheet, "B8", "B8", "n", m_pTimesSStartTD.ThisTD.TimesN.ToString());
                AddTabelTitle(m_TabsSheet, "A2", "I2");
                AddTabelMeasureUnit(m_TabsSheet, "E37", "I37", true);
                AddTabelDataUnit_ST16(m_TabsSheet);
                AddTabelNote(m_TabsSheet, "A36", "I36", true);
                AddTabelLeft(m_TabsSheet, "A6", "D6", true);
                AddTabelMiddle(m_TabsSheet, "E6", "G6", true);
                AddTabelRight(m_TabsSheet, "H6", "I6", true);
                // The page takes table columns 0 to 9 for the rows from i to i+12, placed from
                // sheet column 1, row 10.
                m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 0, 9, i, i+12, m_TabsSheet, 1, 10);
                if(m_bCanInsertMap == true)
                    InsertABuildingsOutline(m_TabsSheet);
            }
            // The workbook is saved after all pages are built. The program-generated map is
            // deleted only afterwards, when m_bProgramMap is set.
            m_pFun.BookSaveAs(saveFileDialog1.FileName, m_ExcelBook);
            if (m_bProgramMap == true)
                DeleteMap();
            return (true);
        }

        /// <summary>
        /// 构建项目报表，第9类报表：
        /// 工程沉降点观特征值表(有限条件,日期之间，横向表格)
        /// 采用平均值表格
        /// </summary>
        /// <returns></returns>
        private bool SetST_Tab_18()
        {
            int i,j,k;
            int iPage = 0;
            TreeNode pNode;
            SettlementPoints pSp;
            TTimesDate pTime,pLastTime;
            DataRow pRow;
            DataColumn pColumn;
            string name = "";
            // fMean and iSum hold per-column sums and reading counts. They are sized only after
            // all epoch columns exist, so their indices match the table's columns.
            double[] fMean = null;
            int[] iSum = null;
            RP_dataSet.Tables["ST_Tab_1"].Clear();
            RP_dataSet.Tables["ST_Tab_1"].Columns.Clear();
            ST_Tab_1.Columns.Add();
            ST_Tab_1.Columns.Add();
            // Six header rows are created. Row 0 holds epoch numbers, row 1 dates, row 2 column
            // means, row 3 the interval from the previous epoch, row 4 the sign name and row 5 the
            // mean loads. Point rows start at index 6.
            pRow = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(pRow);
            pRow = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(pRow);
            pRow = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(pRow);
            pRow = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(pRow);
            pRow = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(pRow);
            pRow = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(pRow);
            int iTD = m_pFun.GetDateTimeType(m_RpCfg, m_RpTCB.BuildingTimesDate);
            // iUnit chooses the time unit for the interval row. It also indexes charTimesUnit as
            // iUnit-1 on every page, so it is expected to be at least 1.
            int iUnit = m_pFun.GetTimesUnitType(m_RpCfg, m_RpTCB.BuildingTimesDate);
            // Columns 0 and 1 are the point name and the start-epoch height. Epoch groups begin at
            // column 2, and each group takes five columns.
            k=2;

            pTime = m_pTimesFromTD;
            pLastTime = m_pTimesSStartTD;
            // The walk starts at m_pTimesFromTD and stops either after m_pTimesToTD or on an epoch
            // numbered past it. The second check also ends the walk if the list is left without
            // passing m_pTimesToTD.
            while (pTime != null)
            {
                if (pTime.ThisTD.TimesN > m_pTimesToTD.ThisTD.TimesN)
                {
                    break;
                }
                pColumn = ST_Tab_1.Columns.Add();
                pColumn = ST_Tab_1.Columns.Add();
                pColumn = ST_Tab_1.Columns.Add();
                pColumn = ST_Tab_1.Columns.Add();
                pColumn = ST_Tab_1.Columns.Add();
                // Header values go only into the first column of each five-column group. The
                // per-page code reads them at j, j+5, j+10 and j+15.
                RP_dataSet.Tables["ST_Tab_1"].Rows[0][k] = pTime.ThisTD.TimesN.ToString();
                RP_dataSet.Tables["ST_Tab_1"].Rows[1][k] = m_pFun.GetTablesDateTime(pTime,iTD);
                // The interval is measured from the previous listed epoch. For the first group it
                // is measured from m_pTimesSStartTD, because pLastTime starts there.
                j = m_pFun.TwoDays(true, pTime.ThisTD.Year, pTime.ThisTD.Month, pTime.ThisTD.Day,pTime.ThisTD.cHour,
                    pTime.ThisTD.cMinute, pLastTime.ThisTD.Year, pLastTime.ThisTD.Month, pLastTime.ThisTD.Day,
                    pLastTime.ThisTD.cHour, pLastTime.ThisTD.cMinute);
                RP_dataSet.Tables["ST_Tab_1"].Rows[3][k]=m_pFun.GetTablesTimes(j,m_RpCfg,iUnit);
                RP_dataSet.Tables["ST_Tab_1"].Rows[4][k] = GetSignName(comboBoxLeft.SelectedIndex);
                RP_dataSet.Tables["ST_Tab_1"].Rows[5][k] = m_pFun.GetATimeMeanLoads(m_RpTCB, pTime, checkBoxAllPoint.Checked).ToString("f1");
                k += 5;
                // pLastTime moves forward only after the interval is written, so each group's
                // interval spans exactly one step of the list.
                pLastTime = pTime;
                if (pTime == m_pTimesToTD)
                {
                    break;
                }
                pTime = pTime.Next;
            }
            // Column 1 is the start-epoch column, so it receives the start epoch's date and number
            // in rows 1 and 0.
            RP_dataSet.Tables["ST_Tab_1"].Rows[1][1] = m_pFun.GetTablesDateTime(m_pTimesSStartTD, iTD);
            RP_dataSet.Tables["ST_Tab_1"].Rows[0][1] = m_pTimesSStartTD.ThisTD.TimesN.ToString();

            fMean = new double[RP_dataSet.Tables["ST_Tab_1"].Columns.Count];
            iSum = new int[RP_dataSet.Tables["ST_Tab_1"].Columns.Count];
            for (i=0; i<RP_dataSet.Tables["ST_Tab_1"].Columns.Count; i++)
            {
                fMean[i] = 0.0;
                iSum[i] = 0;
            }

            pNode = m_RpTCBNode.FirstNode;
            while (pNode != null)
            {
                pSp = (SettlementPoints)pNode.Tag;
                if (checkBoxAllPoint.Checked == true || pSp.ThisData.Checked == 7)
                {
                    label11.Text = pNode.Text;
                    label11.Refresh();
                    pRow = RP_dataSet.Tables["ST_Tab_1"].NewRow();
                    RP_dataSet.Tables["ST_Tab_1"].Rows.Add(pRow);
                    m_bAddedPoint = false;
                    // This epoch walk must match the header walk above: the same start, the same
                    // stop tests and the same k steps. Only then does each point's value land
                    // under its epoch's header.
                    pTime = m_pTimesFromTD;
                    k = 2;
                    while (pTime != null)
                    {
                        if (pTime.ThisTD.TimesN > m_pTimesToTD.ThisTD.TimesN)
                        {
                            break;
                        }
                        // Each epoch is queried separately over the range from the start epoch to
                        // that epoch. m_iRepaired and m_pDetailRES therefore end up holding the
                        // results of the last epoch queried.
                        m_iRepaired = m_pFun.GetPointsDataDetailOfATime(m_pDetailRES, m_pTimesSStartTD.ThisTD.ymdhm, pTime.ThisTD.ymdhm, pSp.PNext, m_RpTCB.BuildingTimesDate);
                        name = "/";
                        // A value is taken only when the returned reading belongs to this exact
                        // epoch. An earlier reading would otherwise be repeated under a later
                        // epoch.
                        if (m_pDetailRES[1].ThisData.TimesN == pTime.ThisTD.TimesN)
                        {
                            if (Math.Abs(m_pDetailRES[1].ThisData.fHeight) < 9.999999e+07)
                            {
                                name = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fHeight,
                                    m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot);
                                // A height at this epoch whose first reading is not at the start
                                // epoch marks the point, so its name later gets a first-reading
                                // note.
                                if (m_pDetailRES[0].ThisData.TimesN != m_pTimesSStartTD.ThisTD.TimesN)
                                    m_bAddedPoint = true;
                                // Means are summed from raw values, and the unit factor is applied
                                // once at formatting time. iSum counts only the cells that
                                // actually hold a value, so "/" cells do not dilute the mean.
                                fMean[k] += m_pDetailRES[1].ThisData.fHeight;
                                iSum[k]++;
                            }
                        }
                        pRow[k] = name;
                        name = "/";
                        if (m_pDetailRES[1].ThisData.TimesN == pTime.ThisTD.TimesN)
                        {
                            if (m_pDetailRES[1].ThisData.bThisS == true)
                            {
                                // Repaired period settlement is stored scaled by 1000, so it is
                                // divided back here. The mean adds it without the unit factor,
                                // like the raw fThisSubS of the other path, so one column's sums
                                // share one scale.
                                name = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisS / 1000,
                                    m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                                name += m_sRepairKH;
                                fMean[k + 1] += m_pDetailRES[1].ThisData.fThisS / 1000;
                                iSum[k + 1] += 1;
                            }
                            else if (Math.Abs(m_pDetailRES[1].ThisData.fThisSubS) < 9.999999e+07)
                            {
                                name = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisSubS,
                                    m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                                fMean[k + 1] += m_pDetailRES[1].ThisData.fThisSubS;
                                iSum[k + 1] += 1;
                            }
                        }
                        pRow[k + 1] = name;
                        name = "/";
                        if (m_pDetailRES[1].ThisData.TimesN == pTime.ThisTD.TimesN)
                        {
                            if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 9.999999e+07)
                            {
                                name = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fTotalS,
                                    m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                                fMean[k + 2] += m_pDetailRES[1].ThisData.fTotalS;
                                iSum[k+2]++;
                            }
                        }
                        pRow[k + 2] = name;
                        name = "/";
                        if (m_pDetailRES[1].ThisData.TimesN == pTime.ThisTD.TimesN)
                        {
                            if (Math.Abs(m_pDetailRES[1].ThisData.fThisSubS) < 9.999999e+07 && m_pDetailRES[1].ThisData.ThisDays > 0)
                            {
                                name = m_pFun.MyFloatToStr00(m_fSpeedEcof[0] * m_pDetailRES[1].ThisData.fThisSubS / m_pDetailRES[1].ThisData.ThisDays,
                                    m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSpeedDot);
                                // The speed sum leaves out m_fSpeedEcof[0]. That coefficient is
                                // applied together with the unit factor when the mean is formatted
                                // below.
                                fMean[k + 3] += m_pDetailRES[1].ThisData.fThisSubS/m_pDetailRES[1].ThisData.ThisDays;
                                iSum[k + 3]++;
                            }
                        }
                        pRow[k + 3] = name;
                        name = "/";
                        if (m_pDetailRES[1].ThisData.TimesN == pTime.ThisTD.TimesN)
                        {
                            if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 9.999999e+07 && m_pDetailRES[1].ThisData.TotalDays > 0)
                            {
                                name = m_pFun.MyFloatToStr00(m_fSpeedEcof[0] * m_pDetailRES[1].ThisData.fTotalS / m_pDetailRES[1].ThisData.TotalDays,
                                    m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSpeedDot);
                                fMean[k + 4] += m_pDetailRES[1].ThisData.fTotalS/m_pDetailRES[1].ThisData.TotalDays;
                                iSum[k + 4]++;
                            }
                        }
                        pRow[k + 4] = name;
                        k += 5;
                        if (pTime == m_pTimesToTD)
                        {
                            break;
                        }
                        pTime = pTime.Next;
                    }
                    // The name is built before the start-epoch query below. That query overwrites
                    // m_pDetailRES, and the first-reading note depends on m_pDetailRES[0] from the
                    // last epoch's query.
                    name = SetBuildingPointName(pNode);
                    if (m_bAddedPoint == true)
                    {
                        // A first-reading ymdhm of -1 uses the m_cAdded note. Otherwise the note
                        // is the first-epoch marker, with that reading's epoch number in both
                        // cases.
                        if (m_pDetailRES[0].ThisData.ymdhm == -1)
                            name += "*" + m_cAdded + "(" + m_pDetailRES[0].ThisData.TimesN.ToString() + ")";
                        else
                            name += "*首期(" + m_pDetailRES[0].ThisData.TimesN.ToString() + ")";
                    }
                    if (m_iRepaired > 0)
                    {
                        name += "*" + m_sRepair + "(" + m_iRepaired.ToString() + ")";
                    }
                    pRow[0] = name;
                    // Querying from the start epoch to itself yields the point's start-epoch
                    // reading for column 1. The return value is discarded, so m_iRepaired keeps
                    // the last epoch's count.
                    m_pFun.GetPointsDataDetailOfATime(m_pDetailRES, m_pTimesSStartTD.ThisTD.ymdhm, m_pTimesSStartTD.ThisTD.ymdhm, pSp.PNext, m_RpTCB.BuildingTimesDate);
                    name = "/";
                    if (m_pDetailRES[1].ThisData.TimesN == m_pTimesSStartTD.ThisTD.TimesN)
                    {
                        if (Math.Abs(m_pDetailRES[1].ThisData.fHeight) < 9.999999e+07)
                        {
                            name = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fHeight,
                                   m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot);
                            fMean[1] += m_pDetailRES[1].ThisData.fHeight;
                            iSum[1]++;
                        }
                    }
                    pRow[1] = name;
                }
                pNode = pNode.NextNode;
            }

            // A column with no readings gets 9.9999999e+07 instead of a division by zero. The
            // speed columns below then print "/" for it.
            for (i = 0; i < RP_dataSet.Tables["ST_Tab_1"].Columns.Count; i++)
            {
                if (iSum[i] != 0)
                    fMean[i] /= iSum[i];
                else
                    fMean[i] = 9.9999999e+07;
            }
            RP_dataSet.Tables["ST_Tab_1"].Rows[2][1] = m_pFun.MyFloatToStr00(fMean[1],
                m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot);
            // The mean-loads row for column 1 is computed separately, because the header walk
            // began at m_pTimesFromTD rather than at the start epoch.
            RP_dataSet.Tables["ST_Tab_1"].Rows[5][1]=m_pFun.GetATimeMeanLoads(m_RpTCB,m_pTimesSStartTD,
                checkBoxAllPoint.Checked).ToString("f1");
            // Mean formatting follows the five-column group layout: height, period settlement,
            // total settlement, then the two speeds. The speeds are scaled by m_fSpeedEcof[0]
            // times the unit factor.
            for (i=2; i<RP_dataSet.Tables["ST_Tab_1"].Columns.Count; i+=5)
            {
                RP_dataSet.Tables["ST_Tab_1"].Rows[2][i] = m_pFun.MyFloatToStr00(fMean[i],
                    m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot);
                RP_dataSet.Tables["ST_Tab_1"].Rows[2][i + 1] = m_pFun.MyFloatToStr00(fMean[i + 1],
                    m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                RP_dataSet.Tables["ST_Tab_1"].Rows[2][i + 2] = m_pFun.MyFloatToStr00(fMean[i + 2],
                    m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                RP_dataSet.Tables["ST_Tab_1"].Rows[2][i + 3] = "/";
                if(Math.Abs(fMean[i+3])<9.999999e+07)
                    RP_dataSet.Tables["ST_Tab_1"].Rows[2][i + 3] = m_pFun.MyFloatToStr00(fMean[i + 3],
                        m_fSpeedEcof[0] * m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSpeedDot);
                RP_dataSet.Tables["ST_Tab_1"].Rows[2][i + 4] = "/";
                if(Math.Abs(fMean[i+4])<9.999999e+07)
                    RP_dataSet.Tables["ST_Tab_1"].Rows[2][i + 4] = m_pFun.MyFloatToStr00(fMean[i + 4],
                        m_fSpeedEcof[0] * m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSpeedDot);
            }

            m_ExcelBook = m_pFun.GetBooks(m_Excel, saveFileDialog1.FileName);
            // The page count covers both directions: blocks of 18 point rows starting at row 6,
            // and blocks of 20 columns starting at column 2.
            m_iTotalPages = GetTotalPages(6, RP_dataSet.Tables["ST_Tab_1"].Rows.Count, 18,
                2, RP_dataSet.Tables["ST_Tab_1"].Columns.Count, 20);
            // The outer loop steps through point rows, and the inner loop steps through epoch
            // columns. For example, 40 points (46 rows) and 7 epochs (37 columns) give i values 6,
            // 24 and 42 and j values 2 and 22, which makes six sheets.
            for (i=6; i<RP_dataSet.Tables["ST_Tab_1"].Rows.Count; i+=18)
            {
                // A do-while is used so that each row block gets at least one sheet, even when the
                // table has no epoch columns beyond column 2.
                j = 2;
                do
                {
                    m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);
                    // 拷贝模板
                    m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);
                    iPage++;
                    m_TabsSheet.Name = "第" + iPage.ToString() + "页";
                    AddTabelPages(m_TabsSheet, iPage.ToString(), m_iTotalPages.ToString(), "A2", "R2");
                    AddTabelTitle(m_TabsSheet, "A1", "V1");
                    m_pFun.AddTabelString(m_TabsSheet, m_RpCurrentProjectNode.Text, "B3", "G3", 0, false);
                    m_pFun.AddTabelString(m_TabsSheet, m_pFun.FromBytesToString(m_RpTCB.ThisData.Instrument), "B4", "G4", 0, false);
                    m_pFun.AddTabelString(m_TabsSheet, textBoxUnit.Text, "N3", "O3", 0, false);
                    m_pFun.AddTabelString(m_TabsSheet, CmBoxUnit.Text, "P3", "V3", 0, false);
                    AddTabelDataUnit_ST18(m_TabsSheet);
                    // The label under the interval row names the time unit, chosen by iUnit.
                    m_pFun.AddTabelString(m_TabsSheet, "(" + m_pFun.charTimesUnit[iUnit-1] + "数)", "A29", "B29", 1, false);
                    m_pFun.AddTabelString(m_TabsSheet, textBoxLeft.Text, "A30", "A30", 0, false);
                    if (bRpNote.Checked == true)
                        m_pFun.AddTabelString(m_TabsSheet, comboBoxDataType.Text, "A31", "V31", 1, true);
                    // Each sheet shows four epoch groups. Their epoch numbers replace the "n"
                    // placeholders in C7, H7, M7 and R7.
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 0, j, "C7", "C7", "n");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 0, 5+j, "H7", "H7", "n");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 0, 10 + j, "M7", "M7", "n");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 0, 15 + j, "R7", "R7", "n");

                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 1, j, "C5", "G5");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 1, 5 + j, "H5", "L5");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 1, 10 + j, "M5", "Q5");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 1, 15 + j, "R5", "V5");

                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 3, j, "C29", "G29");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 3, 5 + j, "H29", "L29");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 3, 10 + j, "M29", "Q29");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 3, 15 + j, "R29", "V29");
                    // The sign-name row is written only when both left-side check boxes are
                    // ticked. Otherwise A30's row keeps the template content apart from
                    // textBoxLeft's text.
                    if(ChBoxLeft.Checked == true && checkBoxLeft.Checked == true)
                    {
                        m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 4, j, "C30", "G30");
                        m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 4, 5 + j, "H30", "L30");
                        m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 4, 10 + j, "M30", "Q30");
                        m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 4, 15 + j, "R30", "V30");
                    }
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 5, j, "C6", "G6");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 5, 5 + j, "H6", "L6");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 5, 10 + j, "M6", "Q6");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 5, 15 + j, "R6", "V6");

                    // The name and start-height columns (0 to 2) are repeated on every sheet of a
                    // row block, so each column slice can be read on its own.
                    m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 0, 2,
                        i, i + 18, m_TabsSheet, 1, 10);
                    // The epoch columns from j to j+20 for the current 18 rows are written from
                    // sheet column 3, row 10.
                    m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], j, j + 20,
                        i, i+ 18, m_TabsSheet, 3, 10);
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 2, 1, "B28", "B28");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 5, 1, "B6", "B6");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 1, 1, "B5", "B5");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 0, 1, "B7", "B7", "n");
                    // The means from header row 2 for the current column slice go to sheet row 28,
                    // beneath the point rows.
                    m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], j, j + 20,2, 3, m_TabsSheet, 3, 28);
                    j += 20;
                } while (j < RP_dataSet.Tables["ST_Tab_1"].Columns.Count);
            }
            // The workbook is saved once, after all row blocks and column slices have been
            // written.
            m_pFun.BookSaveAs(saveFileDialog1.FileName, m_ExcelBook);
            return (true);
        }
    }
}
