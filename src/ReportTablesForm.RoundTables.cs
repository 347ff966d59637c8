/*
 * Builds two settlement-report workbooks from the points under the current tree node, each in two
 * phases. First it fills the in-memory table ST_Tab_1 with formatted strings. Then it copies a
 * template sheet once per page, writes the header strings and a 12-row slice of the table onto
 * each copy, and saves the workbook. SetST_Tab_9 gives one row per point for the target period
 * only. SetST_Tab_10 gives one row per point and three columns per period, across every period
 * from the "from" period to the "to" period.
 */
using System;
using System.Windows.Forms;
using System.Data;

namespace Settlement10x
{
    public partial class ReportTablesForm:Form
    {
        /// <summary>
        /// Returns false with nothing written if the header dialog is not confirmed, and true after
        /// the workbook has been saved.
        /// </summary>
        private bool SetST_Tab_9()
        {
            int iCc, iR;
            int iPageNum = 0;
            int iDateType;
            SettlementPoints SPoints;
            TreeNode tn;
            DataRow DR;
            string sValue = "";
            // Header strings are kept in a per-project/building file beside the executable, so
            // values typed into the dialog come back on the next run.
            string sH = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\" + m_pFun.GetFullName(m_RpCurrentProjectNode, m_RpCurrentBuildingNode, m_RpTCBNode, false) + "-报表C44.hed";
            TabHeaderStrings TabHeader = GetTabHeader(sH);
            // Fields 2, 6 and 7 are always overwritten from the current project, instrument and
            // date, whatever the saved file held; the dialog then lets the user edit them.
            TabHeader.Strs.String2 = m_RpCurrentProjectNode.Text;
            TabHeader.Strs.String6 = m_pFun.FromBytesToString(m_RpTCB.ThisData.Instrument);
            TabHeader.Strs.String7 = m_pFun.SetJDDate(m_RpTCB.ThisData.JDDate);
            C4_4HeaderForm f1 = new C4_4HeaderForm(TabHeader);
            if (f1.ShowDialog() != DialogResult.OK) return false;
            SaveTabHeader(sH, TabHeader);
            f1.Dispose();
            // Rows and columns are both cleared because SetST_Tab_10 reuses the same table with a
            // different column count.
            RP_dataSet.Tables["ST_Tab_1"].Clear();
            RP_dataSet.Tables["ST_Tab_1"].Columns.Clear();
            for (iCc = 0; iCc < 7; iCc++) ST_Tab_1.Columns.Add();
            // Row 0 stays empty as a placeholder, so point rows start at index 1; the paging loop
            // below starts at 1 to match.
            DR = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(DR);
            iDateType = m_pFun.GetDateTimeType(m_RpCfg, m_RpTCB.BuildingTimesDate);
            tn = m_RpTCBNode.FirstNode;
            while (tn != null)
            {
                SPoints = (SettlementPoints)tn.Tag;
                // A point is reported when every point is requested or when its Checked flag
                // equals 7.
                if (checkBoxAllPoint.Checked || SPoints.ThisData.Checked == 7)
                {
                    // Showing the point name and forcing a repaint gives visible progress while
                    // this loop blocks the UI thread.
                    label11.Text = tn.Text;
                    label11.Refresh();
                    DR = RP_dataSet.Tables["ST_Tab_1"].NewRow();
                    RP_dataSet.Tables["ST_Tab_1"].Rows.Add(DR);
                    // Fills m_pDetailRES for this point between the start and target periods:
                    // index 0 is read as the first record and index 1 as the record being
                    // reported. The returned count is kept and only used for the repair note in
                    // the remark column.
                    m_iRepaired = m_pFun.GetPointsDataDetailOfATime(m_pDetailRES, m_pTimesSStartTD.ThisTD.ymdhm,
                          m_pTimesToTD.ThisTD.ymdhm, SPoints.PNext, m_RpTCB.BuildingTimesDate);
                    m_bAddedPoint = false;
                            sValue = SetBuildingPointName(tn);
                            DR[0] = sValue; //点名
                            sValue = m_pFun.GetTablesDateTime(m_pTimesToTD, iDateType)
                             + "(" + m_pTimesToTD.ThisTD.TimesN.ToString() + ")";
                            DR[1] = sValue; //本期日期
                            sValue = "/";
                            // Load, elevation and this-period settlement are shown only when the
                            // record found belongs to the target period; otherwise the cell keeps
                            // "/". Any magnitude of 9.999999e+07 or more is also treated as no
                            // value.
                            if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)
                                if (Math.Abs(m_pDetailRES[1].ThisData.fLoads) < 9.999999e+07) sValue = m_pDetailRES[1].ThisData.fLoads.ToString("f1");
                            DR[2] = sValue;//荷载
                            sValue = "/";
                            if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)
                                if (Math.Abs(m_pDetailRES[1].ThisData.fHeight) < 9.999999e+07) sValue = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fHeight,
                                     m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot);
                            DR[3] = sValue;  //本期标高
                            sValue = "/";
                            if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)
                                if (m_pDetailRES[1].ThisData.bThisS)
                                {
                                    sValue = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisS / 1000.0, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                                    sValue = sValue + m_sRepairKH;
                                }
                                else
                                {
                                    if (Math.Abs(m_pDetailRES[1].ThisData.fThisSubS) < 9.999999e+07)
                                        sValue = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisSubS,
                                  m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                                }
                            DR[4] = sValue;  //本期下沉
                            sValue = "/";
                            // Unlike the columns above, cumulative settlement is shown even if the
                            // record comes from an earlier period. In that case the record's own
                            // date is appended in brackets so the reader can see it is older.
                            if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 9.999999e+07)
                            {
                                sValue = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fTotalS,
                                    m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                                if (m_pDetailRES[1].ThisData.TimesN != m_pTimesToTD.ThisTD.TimesN)
                                    sValue = sValue + "(" + m_pFun.GetTablesDateTime(m_pDetailRES[1], iDateType) + ")";
                            }
                            DR[5] = sValue; //累积下沉
                            sValue = "";
                            if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 9.999999e+07)
                            {
                                sValue = "首期" + m_pFun.GetTablesDateTime(m_pDetailRES[0], iDateType) + "(" + m_pDetailRES[0].ThisData.TimesN + ")";
                                // If the first record is not the start period and its ymdhm is
                                // -1.0, the remark is prefixed with the added-point marker.
                                if (m_pDetailRES[0].ThisData.TimesN != m_pTimesSStartTD.ThisTD.TimesN)
                                    if (m_pDetailRES[0].ThisData.ymdhm == -1.0)
                                        sValue = m_cAdded + "*首期" + m_pFun.GetTablesDateTime(m_pDetailRES[0], iDateType) + "(" + m_pDetailRES[0].ThisData.TimesN + ")";
                            }
                            // The repair count from GetPointsDataDetailOfATime is appended so the
                            // remark shows how many values were repaired.
                            if (m_iRepaired > 0)
                                sValue = sValue + "*" + m_sRepair + "(" + m_iRepaired.ToString() + ")";
                            DR[6] = sValue;  //备注
                }
                tn = tn.NextNode;
            }

            // The outline is drawn on the template sheet before any page is copied from it.
            DrawABuildingsOutline(comboBoxTableType.SelectedIndex, m_XLTTabsSheet, "B8", "H8");
            m_ExcelBook = m_pFun.GetBooks(m_Excel, saveFileDialog1.FileName);
            // Paging uses 12 point rows per sheet starting at row 1, the same values the loop
            // below steps with.
            m_iTotalPages = GetTotalPages(1, RP_dataSet.Tables["ST_Tab_1"].Rows.Count, 12, 1, 2, 12);
            // Example: 25 selected points give 26 rows, so iR takes 1, 13 and 25, which makes
            // three sheets, the last holding one point.
            for (iR = 1; iR < RP_dataSet.Tables["ST_Tab_1"].Rows.Count; iR += 12)
            {
                // Each page is a new copy of the template placed after the current last sheet, so
                // pages keep their order in the workbook.
                m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);
                m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);
                iPageNum++;
                m_TabsSheet.Name = "第" + iPageNum.ToString() + "页";
                AddTabelPages(m_TabsSheet, iPageNum.ToString(), m_iTotalPages.ToString(), "B1", "F1"); //第几页******************************
                m_pFun.AddTabelString(m_TabsSheet, TabHeader.Strs.String0, "G3", "H3", 0, false);
                m_pFun.AddTabelString(m_TabsSheet, TabHeader.Strs.String1, "G4", "H4", 0, false);
                m_pFun.AddTabelString(m_TabsSheet, TabHeader.Strs.String2, "C5", "D5", 0, false);
                m_pFun.AddTabelString(m_TabsSheet, TabHeader.Strs.String3, "C6", "D7", 0, false);
                m_pFun.AddTabelString(m_TabsSheet, TabHeader.Strs.String4, "F5", "F5", 0, false);
                m_pFun.AddTabelString(m_TabsSheet, TabHeader.Strs.String5, "F6", "F7", 0, false);
                m_pFun.AddTabelString(m_TabsSheet, TabHeader.Strs.String6, "H5", "H5", 0, false);
                m_pFun.AddTabelString(m_TabsSheet, TabHeader.Strs.String7, "H6", "H7", 0, false);
                AddTabelTitle(m_TabsSheet, "B3", "E4");
                AddTabelDate(m_TabsSheet, "B2", "D2", true);
                m_pFun.AddTabelString(m_TabsSheet, textBoxUnit.Text, "B23", "C23", 0, false);
                m_pFun.AddTabelString(m_TabsSheet, CmBoxUnit.Text, "D23", "G23", 0, false);
                AddTabelDataUnit_ST9(m_TabsSheet);
                AddTabelNote(m_TabsSheet, "B26", "H26", true);
                AddTabelLeft2(m_TabsSheet, "B24", "C24", "B25");
                AddTabelMiddle2(m_TabsSheet, "D24", "E24", "D25");
                AddTabelRight2(m_TabsSheet, "F24", "G24", "F25");

                // Copies columns 0 to 7 of rows iR to iR+12 into the sheet at the fixed offset (2,
                // 11), which sits below the header block.
                m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 0, 7, iR, iR + 12, m_TabsSheet, 2, 11);
                if (m_bCanInsertMap) InsertABuildingsOutline(m_TabsSheet);
            }
            // The map is deleted only after the save, because the pages above may still have
            // inserted it.
            m_pFun.BookSaveAs(saveFileDialog1.FileName, m_ExcelBook);
            if (m_bProgramMap) DeleteMap();
            return true;
        } // ST09报表

        /// <summary>
        /// Returns false if the header dialog is cancelled, and true after saving a workbook with
        /// one row per point and three columns per period.
        /// </summary>
        private bool SetST_Tab_10()
        {
            int iR, iCc;
            int iPageNum = 0;
            int iDateType;
            SettlementPoints SPoints;
            TTimesDate TD;
            TreeNode tn;
            DataRow DR;
            DataColumn DC;
            string sValue = "";
            string sH = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\" + m_pFun.GetFullName(m_RpCurrentProjectNode, m_RpCurrentBuildingNode, m_RpTCBNode, false) + "-报表TJ37.hed";
            TabHeaderStrings TabHeader = GetTabHeader(sH);
            TabHeader.Strs.String2 = m_RpCurrentProjectNode.Text;
            // Structure type, layer count and instrument come from the current building and
            // instrument, replacing whatever the saved header file held.
            TabHeader.Strs.String3 = m_pFun.FromBytesToString(m_RpCurrentBuilding.ThisData.StructType);
            TabHeader.Strs.String5 = m_RpCurrentBuilding.ThisData.Layers.ToString();
            TabHeader.Strs.String7 = m_pFun.FromBytesToString(m_RpTCB.ThisData.Instrument);

            TJ37HeaderForm f1 = new TJ37HeaderForm(TabHeader);
            if (f1.ShowDialog() != DialogResult.OK) return false;
            SaveTabHeader(sH, TabHeader);
            f1.Dispose();
            RP_dataSet.Tables["ST_Tab_1"].Clear();
            RP_dataSet.Tables["ST_Tab_1"].Columns.Clear();
            // Column 0 holds the point name; period columns are added below.
            ST_Tab_1.Columns.Add();
            // Rows 0, 1 and 2 are reserved for per-period dates, mean loads and the sign name, so
            // point rows start at index 3.
            DR = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(DR);
            DR = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(DR);
            DR = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(DR);
            // Adds three columns (elevation, this-period settlement, cumulative settlement) for
            // each period from m_pTimesFromTD up to and including m_pTimesToTD. The break comes
            // after the add so the "to" period is included; if it is never reached, the walk ends
            // at the end of the list.
            TD = m_pTimesFromTD;
            while (TD != null)
            {
                DC = ST_Tab_1.Columns.Add();
                DC = ST_Tab_1.Columns.Add();
                DC = ST_Tab_1.Columns.Add();
                if (TD == m_pTimesToTD) break;
                TD = TD.Next;
            }
            iDateType = m_pFun.GetDateTimeType(m_RpCfg, m_RpTCB.BuildingTimesDate);
            tn = m_RpTCBNode.FirstNode;
            while (tn != null)
            {
                SPoints = (SettlementPoints)tn.Tag;
                if (checkBoxAllPoint.Checked || SPoints.ThisData.Checked == 7)
                {
                    label11.Text = tn.Text;
                    label11.Refresh();
                    DR = RP_dataSet.Tables["ST_Tab_1"].NewRow();
                    RP_dataSet.Tables["ST_Tab_1"].Rows.Add(DR);
                    TD = m_pTimesFromTD;
                    iCc = 1;
                    // iCc starts at 1 and advances by 3, so period k (counting from 0) fills
                    // columns 1+3k to 3+3k.
                    while (TD != null)
                    {
                        // Rows 0 to 2 are filled inside the point loop, so they stay empty if no
                        // point is selected; otherwise they are written again with the same values
                        // for each point.
                        RP_dataSet.Tables["ST_Tab_1"].Rows[0][iCc] = m_pFun.GetTablesDateTime(TD, iDateType) + "(" + TD.ThisTD.TimesN.ToString() + ")";
                        RP_dataSet.Tables["ST_Tab_1"].Rows[1][iCc] = m_pFun.GetATimeMeanLoads(m_RpTCB, TD, checkBoxAllPoint.Checked).ToString("f1");
                        RP_dataSet.Tables["ST_Tab_1"].Rows[2][iCc] = GetSignName(comboBoxLeft.SelectedIndex);
                        // Called once per period with that period as the end time, so m_pDetailRES
                        // and m_iRepaired reflect the last period processed when the loop exits.
                        m_iRepaired = m_pFun.GetPointsDataDetailOfATime(m_pDetailRES, m_pTimesSStartTD.ThisTD.ymdhm,
                            TD.ThisTD.ymdhm, SPoints.PNext, m_RpTCB.BuildingTimesDate);
                        sValue = "/";
                        // All three values need the record to belong to this exact period;
                        // otherwise the cell shows "/". Values of 9.999999e+07 or more are
                        // likewise shown as "/".
                        if (m_pDetailRES[1].ThisData.TimesN == TD.ThisTD.TimesN)
                            if (Math.Abs(m_pDetailRES[1].ThisData.fHeight) < 9.999999e+07) sValue = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fHeight,
                                 m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot);
                        DR[iCc] = sValue;  //标高
                        sValue = "/";
                        if (m_pDetailRES[1].ThisData.TimesN == TD.ThisTD.TimesN)
                            if (m_pDetailRES[1].ThisData.bThisS)
                            {
                                sValue = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisS / 1000.0, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                                sValue = sValue + m_sRepairKH;
                            }
                            else
                            {
                                if(Math.Abs(m_pDetailRES[1].ThisData.fThisSubS) < 9.999999e+07)
                                sValue = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisSubS,
                                      m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                            }
                        DR[iCc + 1] = sValue;  //本期下沉
                        sValue = "/";
                        // Unlike SetST_Tab_9, cumulative settlement from an earlier period is not
                        // carried forward here; it also shows "/".
                        if (m_pDetailRES[1].ThisData.TimesN == TD.ThisTD.TimesN)
                            if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 9.999999e+07)
                            {
                                sValue = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fTotalS,
                                    m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                            }
                        DR[iCc + 2] = sValue; //累积下沉
                        iCc = iCc + 3;
                        if (TD == m_pTimesToTD) break;
                        TD = TD.Next;
                    }
                    sValue = SetBuildingPointName(tn);
                    // The added-point and repair marks go on the name cell and use the detail data
                    // and repair count from the last period in the loop, i.e. the "to" period.
                    if (m_pDetailRES[0].ThisData.TimesN != m_pTimesSStartTD.ThisTD.TimesN)
                        if (m_pDetailRES[0].ThisData.ymdhm == -1.0)
                            sValue = sValue + "*" + m_cAdded + "(" + m_pDetailRES[0].ThisData.TimesN + ")";
                    if (m_iRepaired > 0)
                        sValue = sValue + "*" + m_sRepair + "(" + m_iRepaired.ToString() + ")";
                    DR[0] = sValue;
                }
                tn = tn.NextNode;
            }
            DrawABuildingsOutline(comboBoxTableType.SelectedIndex, m_XLTTabsSheet, "C23", "N23");
            m_ExcelBook = m_pFun.GetBooks(m_Excel, saveFileDialog1.FileName);
            // Pages are counted from row 3 in 12-row blocks and from column 1 in 12-column blocks,
            // matching the nested loops below.
            m_iTotalPages = GetTotalPages(3, RP_dataSet.Tables["ST_Tab_1"].Rows.Count, 12, 1, RP_dataSet.Tables["ST_Tab_1"].Columns.Count, 12);
            // Every 12-row block of points is paired with every 12-column block of periods (four
            // periods of three columns each). Example: 5 periods give 16 columns, so iCc takes 1
            // and 13; 14 points give 17 rows, so iR takes 3 and 15; that makes four sheets, row
            // block first.
            for (iR = 3; iR < RP_dataSet.Tables["ST_Tab_1"].Rows.Count; iR += 12)
                for (iCc = 1; iCc < RP_dataSet.Tables["ST_Tab_1"].Columns.Count; iCc += 12)
                {
                    m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);
                    m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);
                    iPageNum++;
                    m_TabsSheet.Name = "第" + iPageNum.ToString() + "页";
                    AddTabelPages(m_TabsSheet, iPageNum.ToString(), m_iTotalPages.ToString(), "B1", "I1");
                    AddTabelTitle(m_TabsSheet, "B2", "N2");
                    m_pFun.AddTabelString(m_TabsSheet, TabHeader.Strs.String2, "B3", "N3", 1, false);
                    m_pFun.AddTabelString(m_TabsSheet, TabHeader.Strs.String3, "B4", "F4", 1, false);
                    m_pFun.AddTabelString(m_TabsSheet, TabHeader.Strs.String5, "G4", "I4", 1, false);
                    m_pFun.AddTabelString(m_TabsSheet, TabHeader.Strs.String7, "J4", "N4", 1, false);
                    m_pFun.AddTabelString(m_TabsSheet, TabHeader.Strs.String4, "B5", "N5", 1, false);
                    AddTabelMeasureUnit(m_TabsSheet, "B25", "F25", true);
                    AddTabelDataUnit_ST10(m_TabsSheet);
                    m_pFun.AddTabelString(m_TabsSheet, textBoxLeft.Text, "B22", "B22", 0, false);
                    AddTabelNote(m_TabsSheet, "B24", "N24", true);
                    AddTabelMiddle(m_TabsSheet, "G25", "J25", true);
                    AddTabelRight(m_TabsSheet, "K25", "N25", true);
                    // Date headers from row 0 go into four merged three-cell groups, one for each
                    // of the four periods on this page; load headers from row 1 follow in the same
                    // layout at row 21.
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 0, iCc, "C6", "E6");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 0, 3 + iCc, "F6", "H6");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 0, 6 + iCc, "I6", "K6");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 0, 9 + iCc, "L6", "N6");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 1, iCc, "C21", "E21");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 1, 3 + iCc, "F21", "H21");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 1, 6 + iCc, "I21", "K21");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 1, 9 + iCc, "L21", "N21");
                    // The sign-name row is written only when both left-side checkboxes are ticked.
                    if (ChBoxLeft.Checked && checkBoxLeft.Checked)
                    {
                        m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 2, iCc, "C22", "E22");
                        m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 2, 3 + iCc, "F22", "H22");
                        m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 2, 6 + iCc, "I22", "K22");
                        m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 2, 9 + iCc, "L22", "N22");
                    }
                    // Point names from column 0 go into sheet column 2, and the current 12-column
                    // block goes from column 3, both starting at sheet row 9.
                    m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 0, 1, iR, iR + 12, m_TabsSheet, 2, 9);
                    m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], iCc, iCc + 12, iR, iR + 12, m_TabsSheet, 3, 9);
                    if (m_bCanInsertMap) InsertABuildingsOutline(m_TabsSheet);
                }
            // Saved once after all pages exist; the program-created map is removed only after
            // that.
            m_pFun.BookSaveAs(saveFileDialog1.FileName, m_ExcelBook);
            if (m_bProgramMap) DeleteMap();
            return true;
        } // ST10报表

    }
}
