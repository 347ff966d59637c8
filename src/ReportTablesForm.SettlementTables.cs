/*
 * Builds settlement report tables from the form's current selections and writes them as paged
 * Excel workbooks. GetAndSaveCFG copies the chosen start, from and to periods into the m_pTimes*
 * fields and stores the combo choices into m_RpCfg; the SetST_Tab_* methods then read those period
 * fields, so it must run first. Each SetST_Tab_* method rebuilds the dataset table ST_Tab_1 as two
 * header rows plus one row per selected point under m_RpTCBNode. Values come from
 * GetPointsDataDetailOfATime, which fills the shared m_pDetailRES pair: index 0 is the start side
 * and index 1 the end side. The table is then copied in 20-row blocks onto copies of a template
 * sheet, and the book is saved under saveFileDialog1's file name.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Microsoft.Win32;

namespace Settlement10x
{
    public partial class ReportTablesForm : Form
    {
        //获取设置并保存
        public void GetAndSaveCFG()
        {
            // Reused for each combo lookup; every item's Value holds a TTimesDate node from the
            // building's period list.
            ComboBoxItem cbTD;
            // When the building ID is 14, all four period references are cleared and the combo
            // boxes are not read; the config indices below are still saved either way.
            if (m_RpTCB.ThisData.BuildingID == 14)
            {
                m_pTimesSStartTD = null;
                m_pTimesFromTD = null;
                m_pLastTimesData = null;
                m_pTimesToTD = null;
            }
            else
            {
                //开始时间
                cbTD = (ComboBoxItem)CmBoxSS.Items[CmBoxSS.SelectedIndex];
                // Each lookup uses SelectedIndex directly, so each of the three combos needs a
                // selection here; an index of -1 would throw.
                m_pTimesSStartTD = (TTimesDate)cbTD.Value;
                //时段起始期
                cbTD = (ComboBoxItem)CmBoxTabS.Items[CmBoxTabS.SelectedIndex];
                m_pTimesFromTD = (TTimesDate)cbTD.Value;
                //时段终止期
                cbTD = (ComboBoxItem)CmBoxTabE.Items[CmBoxTabE.SelectedIndex];
                m_pTimesToTD = (TTimesDate)cbTD.Value;

                // m_pLastTimesData stays null unless the end index is past the start index;
                // otherwise it takes the end combo's item just before the selection. Example: SS
                // index 2, TabE index 5 gives the TabE item at index 4.
                m_pLastTimesData = null;
                if (CmBoxTabE.SelectedIndex > CmBoxSS.SelectedIndex)
                {
                    cbTD = (ComboBoxItem)CmBoxTabE.Items[CmBoxTabE.SelectedIndex - 1];
                    m_pLastTimesData = (TTimesDate)cbTD.Value;
                }
            }
            //表
            m_RpCfg.ThisCfg.m_iRpCurrentTable = comboBoxTableType.SelectedIndex + 1;
            // Indices are stored 1-based, so a selected index of 0 is saved as 1.
            m_RpCfg.ThisCfg.m_iRpSStart = CmBoxSS.SelectedIndex + 1;
            m_RpCfg.ThisCfg.m_iRpFromTime = CmBoxTabS.SelectedIndex + 1;
            m_RpCfg.ThisCfg.m_iRpToTime = CmBoxTabE.SelectedIndex + 1;
            //保存按类型表的设置
            int ind = comboBoxTableType.SelectedIndex;
            // Per-table options are written into the m_RpTables entry that matches the selected
            // table type, so each table type keeps its own settings; the combo's order must match
            // the order of m_RpTables.
            m_RpCfg.ThisCfg.m_RpTables[ind].m_bRpNote = bRpNote.Checked;
            m_RpCfg.ThisCfg.m_RpTables[ind].m_iRpNote = comboBoxDataType.SelectedIndex;
            m_RpCfg.ThisCfg.m_RpTables[ind].m_sRpTableName = TableName.Text;
            m_RpCfg.ThisCfg.m_RpTables[ind].m_bRpTableNameAddP = ChBoxAddP.Checked;
            m_RpCfg.ThisCfg.m_RpTables[ind].m_bRpTableNameAddBP = checkBoxAddBP.Checked;
            m_RpCfg.ThisCfg.m_RpTables[ind].m_bRpAddMap = checkBoxAddMap.Checked;
            m_RpCfg.ThisCfg.m_RpTables[ind].m_sRpMapName = textBoxMapName.Text;
            m_RpCfg.ThisCfg.m_RpTables[ind].m_bRpTablePageNum = checkBoxPages.Checked;
            m_RpCfg.ThisCfg.m_RpTables[ind].m_iRpPosition = comboBoxPage.SelectedIndex;
            m_RpCfg.ThisCfg.m_RpTables[ind].m_sRpTablePageName = textBoxPage.Text;
            m_RpCfg.ThisCfg.m_RpTables[ind].m_bRpViewUnit = ChBoxTabUnit.Checked;
            m_RpCfg.ThisCfg.m_RpTables[ind].m_iRpCurrentUnitName = CmBoxUnit.SelectedIndex;
            m_RpCfg.ThisCfg.m_RpTables[ind].m_sRpViewUnitName = textBoxUnit.Text;
            m_RpCfg.ThisCfg.m_RpTables[ind].m_bRpTableLeft = ChBoxLeft.Checked;
            m_RpCfg.ThisCfg.m_RpTables[ind].m_sRpTableLeftName = textBoxLeft.Text;
            m_RpCfg.ThisCfg.m_RpTables[ind].m_bAutoSignLeft = checkBoxLeft.Checked;
            m_RpCfg.ThisCfg.m_RpTables[ind].m_iAutoSignLeft = comboBoxLeft.SelectedIndex;
            m_RpCfg.ThisCfg.m_RpTables[ind].m_bRpTableMiddle = ChBoxMiddle.Checked;
            m_RpCfg.ThisCfg.m_RpTables[ind].m_sRpTableMiddleName = textBoxMiddle.Text;
            m_RpCfg.ThisCfg.m_RpTables[ind].m_bAutoSignMiddle = checkBoxMiddle.Checked;
            m_RpCfg.ThisCfg.m_RpTables[ind].m_iAutoSignMiddle = comboBoxMiddle.SelectedIndex;
            m_RpCfg.ThisCfg.m_RpTables[ind].m_bRpTableRight = ChBoxRight.Checked;
            m_RpCfg.ThisCfg.m_RpTables[ind].m_sRpTableRightName = textBoxRight.Text;
            m_RpCfg.ThisCfg.m_RpTables[ind].m_bAutoSignRight = checkBoxRight.Checked;
            m_RpCfg.ThisCfg.m_RpTables[ind].m_iAutoSignRight = comboBoxRight.SelectedIndex;
            m_RpCfg.ThisCfg.m_RpTables[ind].m_bRpAddBuildingName = ChBoxAddBName.Checked;
            m_RpCfg.ThisCfg.m_RpTables[ind].m_bRpTime = ChBoxTabTime.Checked;
            m_RpCfg.ThisCfg.m_RpTables[ind].m_bRpForAllPoints = checkBoxAllPoint.Checked;
            m_RpCfg.ThisCfg.m_RpTables[ind].m_bCheckBoxAllErrors = checkBoxAllErrors.Checked;
            // Clearing this flag marks the project data as having unsaved changes.
            m_cSTPjsData.bSTDataSaved = false;
        }
        /// <summary>
        /// Returns the tree node's text, or, when the add-building-name box is checked, the
        /// building node's text joined with a dash. Example: building "B1", point "P3" gives
        /// "B1-P3".
        /// </summary>
        private string SetBuildingPointName(TreeNode cNodeP)
        {
            string sSTR = cNodeP.Text;
            if(ChBoxAddBName.Checked) sSTR = m_RpTCBNode.Text + "-" + sSTR;
            return sSTR;
        }
        /// <summary>
        /// Builds a table with one height column per period from m_pTimesFromTD to m_pTimesToTD,
        /// with the point name in column 0. Pages are cut into blocks of 20 point rows by 8 period
        /// columns.
        /// </summary>
        private void SetST_Tab_1()
        {
            int i;
            int j, k;
            int bPage = 0;
            int RepairedSum, end_date_type;
            SettlementPoints pSPtmp;
            TTimesDate pTD;
            TreeNode pNode;
            DataRow dtTable;
            DataColumn dtColumn;
            String sSTR = "";
            // Clearing rows and columns lets each report build its own column layout in the same
            // table.
            RP_dataSet.Tables["ST_Tab_1"].Clear();
            RP_dataSet.Tables["ST_Tab_1"].Columns.Clear();
            // Column 0 holds point names. Columns are added through ST_Tab_1 while cells are
            // written through RP_dataSet.Tables["ST_Tab_1"]; indexing by j assumes both refer to
            // the same table.
            ST_Tab_1.Columns.Add();
            // Rows 0 and 1 are header rows: period date with number, then period label with height
            // unit. Point rows start at index 2.
            dtTable = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(dtTable);
            dtTable = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(dtTable);
            //处理日期
            end_date_type = m_pFun.GetDateTimeType(m_RpCfg, m_RpTCB.BuildingTimesDate);
            // Walks the period list from the from-period, adding one column per period. The break
            // comes after the to-period is filled, so that period is included. If the to-period is
            // never reached, the walk runs to the end of the list.
            pTD = m_pTimesFromTD;
            j = 0;
            while (pTD != null)
            {
                j++;
                dtColumn = ST_Tab_1.Columns.Add();
                RP_dataSet.Tables["ST_Tab_1"].Rows[0][j] = m_pFun.GetTablesDateTime(pTD, end_date_type) + "(" + pTD.ThisTD.TimesN.ToString() + ")";
                RP_dataSet.Tables["ST_Tab_1"].Rows[1][j] = "第" + pTD.ThisTD.TimesN.ToString().PadLeft(2, ' ') + "期(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpHeightUnit] + ")";
                if (pTD == m_pTimesToTD) break;
                pTD = pTD.Next;
            }
            // Only direct children of the building node are visited; each child's Tag must be a
            // SettlementPoints.
            pNode = m_RpTCBNode.FirstNode;
            while (pNode != null)
            {
                pSPtmp = (SettlementPoints)pNode.Tag;
                // A point is included when all-points is checked or its Checked value equals 7.
                if (checkBoxAllPoint.Checked || pSPtmp.ThisData.Checked == 7)
                {
                    // Showing and repainting the node name inside this loop gives visible progress
                    // while the loop keeps the UI thread busy.
                    label11.Text = pNode.Text;
                    label11.Refresh();
                    dtTable = RP_dataSet.Tables["ST_Tab_1"].NewRow();
                    RP_dataSet.Tables["ST_Tab_1"].Rows.Add(dtTable);
                    m_bAddedPoint = false;
                    RepairedSum = 0;
                    // The period walk is repeated per point so that column j lines up with the
                    // header columns built above.
                    pTD = m_pTimesFromTD;
                    j = 0;
                    while (pTD != null)
                    {
                        j++;
                        // Each call fetches the point's data between the start period and the
                        // current period into m_pDetailRES and returns a repaired-period number.
                        // That number is kept in the m_iRepaired field.
                        m_iRepaired = m_pFun.GetPointsDataDetailOfATime(m_pDetailRES, m_pTimesSStartTD.ThisTD.ymdhm, pTD.ThisTD.ymdhm, pSPtmp.PNext, m_RpTCB.BuildingTimesDate);
                        // RepairedSum keeps the last positive return value, not a total; it only
                        // decides whether the repair note is added below.
                        if (m_iRepaired > 0) RepairedSum = m_iRepaired;
                        // A cell shows "/" unless the end-side record belongs to exactly this
                        // period and its height is below the 9.999999e+07 magnitude, which is
                        // treated as no value.
                        sSTR = "/";
                        if (m_pDetailRES[1].ThisData.TimesN == pTD.ThisTD.TimesN)
                            if (Math.Abs(m_pDetailRES[1].ThisData.fHeight) < 9.999999e+07)
                            {
                                sSTR = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fHeight, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot);
                                // If the start-side record is not the chosen start period, the
                                // point counts as added later; bThisS appends the repair mark to
                                // the cell.
                                if (m_pDetailRES[0].ThisData.TimesN != m_pTimesSStartTD.ThisTD.TimesN) m_bAddedPoint = true;
                                if (m_pDetailRES[1].ThisData.bThisS) sSTR += m_sRepairKH;
                            }
                        dtTable[j] = sSTR;
                        if (pTD == m_pTimesToTD) break;
                        pTD = pTD.Next;
                    }
                    sSTR = SetBuildingPointName(pNode);
                    // These checks read m_pDetailRES as left by the last period's call. The added
                    // note shows the start-side period number when its ymdhm is -1.
                    if (m_bAddedPoint)
                        if (m_pDetailRES[0].ThisData.ymdhm == -1)
                            sSTR = sSTR + "*" + m_cAdded + "(" + m_pDetailRES[0].ThisData.TimesN.ToString() + ")";
                    // The number shown is m_iRepaired from the final call in the period loop,
                    // while RepairedSum only decides whether the note appears.
                    if (RepairedSum > 0)
                        sSTR = sSTR + "*" + m_sRepair + "(" + m_iRepaired.ToString() + ")";
                    dtTable[0] = sSTR;
                }
                pNode = pNode.NextNode;
            }
            m_ExcelBook = m_pFun.GetBooks(m_Excel, saveFileDialog1.FileName);
            // Arguments follow the loops below: data rows from 2 in blocks of 20, data columns
            // from 1 in blocks of 8. Example: 47 rows and 18 columns give i = 2, 22, 42 and j = 1,
            // 9, 17, so 9 sheets.
            m_iTotalPages = GetTotalPages(2, RP_dataSet.Tables["ST_Tab_1"].Rows.Count, 20, 1, RP_dataSet.Tables["ST_Tab_1"].Columns.Count, 8);
            // Row blocks form the outer loop, so all column blocks of one group of points come out
            // before the next group; pages are numbered in that order.
            for (i = 2; i < RP_dataSet.Tables["ST_Tab_1"].Rows.Count; i = i + 20)
            {
                for (j = 1; j < RP_dataSet.Tables["ST_Tab_1"].Columns.Count; j = j + 8)
                {
                    // Each page is a fresh copy of the template sheet placed after the current
                    // last sheet, and gets the header, date, unit, note and signature blocks at
                    // fixed cells.
                    m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);
                    m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);
                    bPage++;
                    m_TabsSheet.Name = "第" + bPage.ToString() + "页";
                    AddTabelPages(m_TabsSheet, bPage.ToString(), m_iTotalPages.ToString(), "B1", "H1");
                    AddTabelTitle(m_TabsSheet, "B2", "J2");
                    AddTabelDate(m_TabsSheet, "B4", "E4", true);
                    AddTabelMeasureUnit(m_TabsSheet, "F4", "J4", true);
                    AddTabelNote(m_TabsSheet, "B27", "J27", true);
                    AddTabelLeft(m_TabsSheet, "B28", "C28", true);
                    AddTabelMiddle(m_TabsSheet, "E28", "F28", true);
                    AddTabelRight(m_TabsSheet, "H28", "J28", true);
                    // The three copies place the header rows for this column block, the name
                    // column for this row block, and the data block for both. The first number
                    // pair selects table columns and the second selects rows.
                    m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], j, j + 8, 0, 2, m_TabsSheet, 3, 5);
                    m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 0, 1, i, i + 20, m_TabsSheet, 2, 7);
                    m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], j, j + 8, i, i + 20, m_TabsSheet, 3, 7);
                }
            }
            m_pFun.BookSaveAs(saveFileDialog1.FileName, m_ExcelBook);
        }
        /// <summary>
        /// Builds a summary table with one row per point and fixed columns. The columns are name,
        /// second name, start height, end height, total settlement, rate, and remarks. Header row 1
        /// holds average loads.
        /// </summary>
        private void SetST_Tab_2()
        {
            int i;
            int j = 0;
            int iUnitName, iTimeUnitName;
            int kBerfore, kNow;
            SettlementPoints pSPtmp;
            TreeNode pNode;
            DataRow dtTable;
            String sSTR = "";
            String sSTR3 = "";
            int[] ipAver = new int[2];
            double[] dAver = new double[2];
            RP_dataSet.Tables["ST_Tab_1"].Clear();
            RP_dataSet.Tables["ST_Tab_1"].Columns.Clear();
            // Seven fixed columns, indices 0 to 6, matching the cells written per point below.
            for (i = 0; i < 7; i++) ST_Tab_1.Columns.Add();
            dtTable = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(dtTable);
            dtTable = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(dtTable);
            //处理日期
            iUnitName = m_pFun.GetDateTimeType(m_RpCfg, m_RpTCB.BuildingTimesDate);
            // Computes a span from the end period's date parts and the start period's date parts.
            // GetTablesTimes then converts it into the span figure in the summary line.
            kBerfore = m_pFun.TwoDays(true, m_pTimesToTD.ThisTD.Year, m_pTimesToTD.ThisTD.Month, m_pTimesToTD.ThisTD.Day, m_pTimesToTD.ThisTD.cHour, m_pTimesToTD.ThisTD.cMinute, m_pTimesSStartTD.ThisTD.Year, m_pTimesSStartTD.ThisTD.Month, m_pTimesSStartTD.ThisTD.Day, m_pTimesSStartTD.ThisTD.cHour, m_pTimesSStartTD.ThisTD.cMinute);
            iTimeUnitName = m_pFun.GetTimesUnitType(m_RpCfg, m_RpTCB.BuildingTimesDate);
            // The summary line reads start period and date, end period and date, then the span
            // with its time unit. charTimesUnit is indexed by iTimeUnitName - 1, so that type is
            // 1-based.
            sSTR3 = "第" + m_pTimesSStartTD.ThisTD.TimesN.ToString() + "期(" + m_pFun.GetTablesDateTime(m_pTimesSStartTD, iUnitName) + "),"
                + "到第" + m_pTimesToTD.ThisTD.TimesN.ToString() + "期(" + m_pFun.GetTablesDateTime(m_pTimesToTD, iUnitName) + "),"+m_pFun.GetTablesTimes(kBerfore, m_RpCfg, iTimeUnitName)
                + m_pFun.charTimesUnit[iTimeUnitName - 1] + ".";
            // Only row 0 gets labels here; row 1 of columns 2 and 3 is filled with average loads
            // after the point loop.
            RP_dataSet.Tables["ST_Tab_1"].Rows[0][2] = "第" + m_pTimesSStartTD.ThisTD.TimesN.ToString().PadLeft(2, ' ') + "期(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpHeightUnit] + ")";
            RP_dataSet.Tables["ST_Tab_1"].Rows[0][3] = "第" + m_pTimesToTD.ThisTD.TimesN.ToString().PadLeft(2, ' ') + "期(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpHeightUnit] + ")";
            RP_dataSet.Tables["ST_Tab_1"].Rows[0][4] = "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
            RP_dataSet.Tables["ST_Tab_1"].Rows[0][5] = "第" + m_pTimesToTD.ThisTD.TimesN.ToString().PadLeft(2, ' ') + "期(" + m_cSpeedUnit + ")";
            pNode = m_RpTCBNode.FirstNode;
            while (pNode != null)
            {
                pSPtmp = (SettlementPoints)pNode.Tag;
                if (checkBoxAllPoint.Checked || pSPtmp.ThisData.Checked == 7)
                {
                    label11.Text = pNode.Text;
                    label11.Refresh();
                    dtTable = RP_dataSet.Tables["ST_Tab_1"].NewRow();
                    RP_dataSet.Tables["ST_Tab_1"].Rows.Add(dtTable);

                    // One call per point covers the whole start-to-end range. m_pDetailRES[0] and
                    // [1] then hold the records actually used at each end, which may come from
                    // other periods.
                    m_iRepaired = m_pFun.GetPointsDataDetailOfATime(m_pDetailRES, m_pTimesSStartTD.ThisTD.ymdhm, m_pTimesToTD.ThisTD.ymdhm, pSPtmp.PNext, m_RpTCB.BuildingTimesDate);
                    sSTR = SetBuildingPointName(pNode);
                    dtTable[0] = sSTR;
                    dtTable[1] = m_pFun.FromBytesToString(pSPtmp.ThisData.PointsName2);
                    sSTR = "/";
                    // Values at or above the 9.999999e+07 magnitude are treated as missing and
                    // shown as "/".
                    if (Math.Abs(m_pDetailRES[0].ThisData.fHeight) < 9.999999e+07)
                    {
                        sSTR = m_pFun.MyFloatToStr00(m_pDetailRES[0].ThisData.fHeight, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot);
                        // When the record used is not from the chosen period, its real period
                        // number is appended. For example, data from period 3 shows "(第3期)".
                        if (m_pDetailRES[0].ThisData.TimesN != m_pTimesSStartTD.ThisTD.TimesN) sSTR += "(第" + m_pDetailRES[0].ThisData.TimesN.ToString() + "期)";
                    }
                    dtTable[2] = sSTR;
                    sSTR = "/";
                    if (Math.Abs(m_pDetailRES[1].ThisData.fHeight) < 9.999999e+07)
                    {
                        sSTR = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fHeight, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot);
                        if (m_pDetailRES[1].ThisData.TimesN != m_pTimesToTD.ThisTD.TimesN) sSTR += "(第" + m_pDetailRES[1].ThisData.TimesN.ToString() + "期)";
                    }
                    dtTable[3] = sSTR;
                    sSTR = "/";
                    if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 9.999999e+07)
                    {
                        sSTR = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fTotalS, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                    }
                    dtTable[4] = sSTR;
                    sSTR = "/";
                    // Rate is the end-side sub-settlement divided by ThisDays, scaled by
                    // m_fSpeedEcof[0] and the settlement unit factor. The ThisDays > 0 check
                    // avoids dividing by zero. The interval and any differing period number follow
                    // the rate.
                    if (Math.Abs(m_pDetailRES[1].ThisData.fThisSubS) < 9.999999e+07 && m_pDetailRES[1].ThisData.ThisDays>0)
                    {
                        sSTR = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisSubS/m_pDetailRES[1].ThisData.ThisDays, m_fSpeedEcof[0] * m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSpeedDot);
                        sSTR = sSTR + "(" + m_pFun.GetTablesTimes(m_pDetailRES[1].ThisData.ThisDays, m_RpCfg, iTimeUnitName) +
                            m_pFun.charTimesUnit[iTimeUnitName - 1] + ")";
                        if (m_pDetailRES[1].ThisData.TimesN != m_pTimesToTD.ThisTD.TimesN) sSTR += "(第" + m_pDetailRES[1].ThisData.TimesN.ToString() + "期)";
                    }
                    dtTable[5] = sSTR;
                    sSTR = "";
                    // The remarks column gets the actual period range only when either end differs
                    // from the chosen periods. Example: data from periods 2 and 9 gives "第2-9期".
                    if (m_pDetailRES[0].ThisData.TimesN != m_pTimesSStartTD.ThisTD.TimesN
                        || m_pDetailRES[1].ThisData.TimesN != m_pTimesToTD.ThisTD.TimesN)
                        sSTR = "第" + m_pDetailRES[0].ThisData.TimesN.ToString() + "-" + m_pDetailRES[1].ThisData.TimesN.ToString() + "期";
                    // The added-point note appears only when the start side fell on another period
                    // and its ymdhm is -1.
                    if (m_pDetailRES[0].ThisData.TimesN != m_pTimesSStartTD.ThisTD.TimesN )
                        if (m_pDetailRES[0].ThisData.ymdhm == -1)
                            sSTR = sSTR + "*第" + m_pDetailRES[0].ThisData.TimesN.ToString() + "期" + m_cAdded;
                    // The repaired note uses the period number returned by this point's own call.
                    if (m_iRepaired > 0)
                        sSTR = sSTR + "*第" + m_iRepaired.ToString() + "期" + m_sRepair;
                    dtTable[6] = sSTR;
                    // Load averages count only points whose record comes from exactly the chosen
                    // period and whose load is below the missing-value magnitude. Example: loads
                    // 10 and 12 with one missing give count 2 and average 11.
                    if (m_pDetailRES[0].ThisData.TimesN == m_pTimesSStartTD.ThisTD.TimesN)
                        if (Math.Abs(m_pDetailRES[0].ThisData.fLoads) < 9.999999e+07)
                        {
                            ipAver[0]++;
                            dAver[0] = dAver[0] + m_pDetailRES[0].ThisData.fLoads;
                        }
                    if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)
                        if (Math.Abs(m_pDetailRES[1].ThisData.fLoads) < 9.999999e+07)
                        {
                            ipAver[1]++;
                            dAver[1] = dAver[1] + m_pDetailRES[1].ThisData.fLoads;
                        }
                }
                pNode = pNode.NextNode;
            }
            // A side with no counted points keeps 0 and prints as "0.000", without dividing.
            for (i = 0; i < 2; i++)
                if (ipAver[i] != 0)
                    dAver[i] = dAver[i] / ipAver[i];
            RP_dataSet.Tables["ST_Tab_1"].Rows[1][2] = dAver[0].ToString("f3");
            RP_dataSet.Tables["ST_Tab_1"].Rows[1][3] = dAver[1].ToString("f3");
            m_ExcelBook = m_pFun.GetBooks(m_Excel, saveFileDialog1.FileName);
            // Arguments follow the loop: point rows from 2 in blocks of 20, with a single column
            // block since every column fits on one sheet.
            m_iTotalPages = GetTotalPages(2, RP_dataSet.Tables["ST_Tab_1"].Rows.Count, 20, 1, 2, 1);
            for (i = 2; i < RP_dataSet.Tables["ST_Tab_1"].Rows.Count; i = i + 20)
            {
                m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);
                m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);
                // Here j serves only as the page counter, starting from its initial 0.
                j++;
                m_TabsSheet.Name = "第" + j.ToString() + "页";
                AddTabelPages(m_TabsSheet, j.ToString(), m_iTotalPages.ToString(), "B1", "F1");
                AddTabelTitle(m_TabsSheet, "B2", "H2");
                AddTabelDate(m_TabsSheet, "B3", "C3", true);
                AddTabelMeasureUnit(m_TabsSheet, "G3", "H3", true);
                AddTabelDataUnit_ST2(m_TabsSheet);
                AddTabelNote(m_TabsSheet, "B27", "H27", true);
                AddTabelLeft(m_TabsSheet, "B28", "C28", true);
                AddTabelMiddle(m_TabsSheet, "E28", "F28", true);
                AddTabelRight(m_TabsSheet, "G28", "H28", true);
                // The summary line built before the loop is repeated on every page.
                m_pFun.AddTabelString(m_TabsSheet, sSTR3, "D3", "F3", 0, false);
                m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 2, 6, 0, 1, m_TabsSheet, 4, 5);
                m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 0, 2, i, i + 20, m_TabsSheet, 2, 6);
                m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 2, 7, i, i + 20, m_TabsSheet, 4, 6);
                // The last copy puts the two average-load cells from header row 1 on each page,
                // apart from the point rows.
                m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 2, 4, 1, 2, m_TabsSheet, 4, 26);
            }
            m_pFun.BookSaveAs(saveFileDialog1.FileName, m_ExcelBook);
        }
        /// <summary>
        /// Works like SetST_Tab_1, but column 1 holds each point's second name, so period columns
        /// start at 2. Pages are cut into blocks of 20 rows by 7 period columns.
        /// </summary>
        private void SetST_Tab_3()
        {
            int i;
            int j, k;
            int bPage = 0;
            int RepairedSum, end_date_type;
            SettlementPoints pSPtmp;
            TTimesDate pTD;
            TreeNode pNode;
            DataRow dtTable;
            DataColumn dtColumn;
            String sSTR = "";
            RP_dataSet.Tables["ST_Tab_1"].Clear();
            RP_dataSet.Tables["ST_Tab_1"].Columns.Clear();
            // Two leading columns: point name and second name.
            ST_Tab_1.Columns.Add();
            ST_Tab_1.Columns.Add();
            dtTable = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(dtTable);
            dtTable = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(dtTable);
            //处理日期
            end_date_type = m_pFun.GetDateTimeType(m_RpCfg, m_RpTCB.BuildingTimesDate);
            pTD = m_pTimesFromTD;
            // Starts at 1 so the first period lands in column 2 after the increment.
            j = 1;
            while (pTD != null)
            {
                j++;
                dtColumn = ST_Tab_1.Columns.Add();
                RP_dataSet.Tables["ST_Tab_1"].Rows[0][j] = m_pFun.GetTablesDateTime(pTD, end_date_type) + "(" + pTD.ThisTD.TimesN.ToString() + ")";
                RP_dataSet.Tables["ST_Tab_1"].Rows[1][j] = "第" + pTD.ThisTD.TimesN.ToString().PadLeft(2, ' ') + "期(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpHeightUnit] + ")";
                if (pTD == m_pTimesToTD) break;
                pTD = pTD.Next;
            }
            pNode = m_RpTCBNode.FirstNode;
            while (pNode != null)
            {
                pSPtmp = (SettlementPoints)pNode.Tag;
                if (checkBoxAllPoint.Checked || pSPtmp.ThisData.Checked == 7)
                {
                    label11.Text = pNode.Text;
                    label11.Refresh();
                    dtTable = RP_dataSet.Tables["ST_Tab_1"].NewRow();
                    RP_dataSet.Tables["ST_Tab_1"].Rows.Add(dtTable);
                    m_bAddedPoint = false;
                    RepairedSum = 0;
                    pTD = m_pTimesFromTD;
                    // Reset to 1 for each point so the value columns line up with the header
                    // columns from 2 onward.
                    j = 1;
                    while (pTD != null)
                    {
                        j++;
                        m_iRepaired = m_pFun.GetPointsDataDetailOfATime(m_pDetailRES, m_pTimesSStartTD.ThisTD.ymdhm, pTD.ThisTD.ymdhm, pSPtmp.PNext, m_RpTCB.BuildingTimesDate);
                        if (m_iRepaired > 0) RepairedSum = m_iRepaired;
                        sSTR = "/";
                        if (m_pDetailRES[1].ThisData.TimesN == pTD.ThisTD.TimesN)
                            if (Math.Abs(m_pDetailRES[1].ThisData.fHeight) < 9.999999e+07)
                            {
                                sSTR = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fHeight, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot);
                                if (m_pDetailRES[0].ThisData.TimesN != m_pTimesSStartTD.ThisTD.TimesN) m_bAddedPoint = true;
                                if (m_pDetailRES[1].ThisData.bThisS) sSTR += m_sRepairKH;
                            }
                        dtTable[j] = sSTR;
                        if (pTD == m_pTimesToTD) break;
                        pTD = pTD.Next;
                    }
                    sSTR = SetBuildingPointName(pNode);
                    if (m_bAddedPoint)
                        if (m_pDetailRES[0].ThisData.ymdhm == -1)
                            sSTR = sSTR + "*" + m_cAdded + "(" + m_pDetailRES[0].ThisData.TimesN.ToString() + ")";
                    if (RepairedSum > 0)
                        sSTR = sSTR + "*" + m_sRepair + "(" + m_iRepaired.ToString() + ")";
                    dtTable[0] = sSTR;
                    // The second name is converted from the point's byte field.
                    dtTable[1] = m_pFun.FromBytesToString(pSPtmp.ThisData.PointsName2);
                }
                pNode = pNode.NextNode;
            }
            m_ExcelBook = m_pFun.GetBooks(m_Excel, saveFileDialog1.FileName);
            // Arguments follow the loops: rows from 2 in blocks of 20, columns from 2 in blocks of
            // 7.
            m_iTotalPages = GetTotalPages(2, RP_dataSet.Tables["ST_Tab_1"].Rows.Count, 20, 2, RP_dataSet.Tables["ST_Tab_1"].Columns.Count, 7);
            for (i = 2; i < RP_dataSet.Tables["ST_Tab_1"].Rows.Count; i = i + 20)
            {
                // Column blocks start at 2, so the two name columns are left out of the data block
                // and copied once per row block below.
                for (j = 2; j < RP_dataSet.Tables["ST_Tab_1"].Columns.Count; j = j + 7)
                {
                    m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);
                    m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);
                    bPage++;
                    m_TabsSheet.Name = "第" + bPage.ToString() + "页";
                    AddTabelPages(m_TabsSheet, bPage.ToString(), m_iTotalPages.ToString(), "B1", "H1");
                    AddTabelTitle(m_TabsSheet, "B2", "J2");
                    AddTabelDate(m_TabsSheet, "B4", "E4", true);
                    AddTabelMeasureUnit(m_TabsSheet, "F4", "J4", true);
                    AddTabelNote(m_TabsSheet, "B27", "J27", true);
                    AddTabelLeft(m_TabsSheet, "B28", "C28", true);
                    AddTabelMiddle(m_TabsSheet, "E28", "F28", true);
                    AddTabelRight(m_TabsSheet, "H28", "I28", true);
                    // Header and data blocks go to sheet column 4, while both name columns, table
                    // columns 0 and 1, are copied starting at sheet column 2.
                    m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], j, j + 7, 0, 2, m_TabsSheet, 4, 5);
                    m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 0, 2, i, i + 20, m_TabsSheet, 2, 7);
                    m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], j, j + 7, i, i + 20, m_TabsSheet, 4, 7);
                }
            }
            m_pFun.BookSaveAs(saveFileDialog1.FileName, m_ExcelBook);
        }
    }
}
