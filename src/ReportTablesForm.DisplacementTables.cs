/*
 * Builds two Excel settlement reports for the points under the current building node. Each method
 * first fills the shared table "ST_Tab_1" with header rows and one text row per selected point,
 * then copies the template sheet m_XLTTabsSheet once per page and writes slices of the table into
 * it. Point values come from GetPointsDataDetailOfATime16, which fills m_pDetailRES and returns a
 * repair count. Both methods depend on m_pTimesSStartTD and m_pTimesToTD, and SetSPWY_Tab_7 also
 * on m_pTimesFromTD, being set before the call, and both save to saveFileDialog1.FileName.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;
using MySql.Data.MySqlClient;
using Excel = Microsoft.Office.Interop.Excel;

namespace Settlement10x
{
    public partial class ReportTablesForm : Form
    {
        /// <summary>
        /// Builds the single-epoch table: per point the height at m_pTimesToTD, the settlement for
        /// that epoch, the total settlement and a note, with 16 points per sheet. Returns false
        /// only if the header dialog is cancelled.
        /// </summary>
        private Boolean SetSPWY_Tab_2()
        {
            int i, j;
            int iSheetPage = 0;
            int xlRows, xlCell;

            SettlementPoints pTmpTD;
            DataRow dr;
            TreeNode pTmpNode;
            string sTmp = "";
            // The header file sits next to the executable and is named from the project, building
            // and node, so each building keeps its own saved header text.
            string TabsString = Path.GetDirectoryName(Application.ExecutablePath) + "\\" +
                m_pFun.GetFullName(m_RpCurrentProjectNode, m_RpCurrentBuildingNode, m_RpTCBNode, false) + "-报表SPWY2.hed";
            TabHeaderStrings uTitles = GetTabHeader(TabsString);

            // These three strings are overwritten from the current data on every run, so values
            // saved in the header file for them never survive; the other strings come back as the
            // user last saved them.
            uTitles.Strs.String0 = m_RpCurrentProjectNode.Text;
            uTitles.Strs.String2 = m_pFun.FromBytesToString(m_RpTCB.ThisData.Instrument);
            uTitles.Strs.String5 = m_pFun.SetJDDate(m_RpTCB.ThisData.JDDate);
           
            SPWY_2HeaderForm pSPWY_2HeaderForm = new SPWY_2HeaderForm(uTitles);
            if (pSPWY_2HeaderForm.ShowDialog() != System.Windows.Forms.DialogResult.OK) return false;

            // The header is saved only after the dialog returns OK, so a cancelled edit leaves the
            // file unchanged.
            SaveTabHeader(TabsString, uTitles);
            pSPWY_2HeaderForm.Dispose();
            
            // Columns are cleared as well as rows because the other report rebuilds the same table
            // with a different width; the five columns are name, height, this settlement, total
            // settlement and note.
            RP_dataSet.Tables["ST_Tab_1"].Clear();
            RP_dataSet.Tables["ST_Tab_1"].Columns.Clear();
            for (i = 0; i < 5; i++) ST_Tab_1.Columns.Add();
       
            // Rows 0 and 1 are header rows for the start and end epochs, so point rows begin at
            // index 2.
            dr = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(dr);
            dr = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(dr);
            
            xlRows = m_pFun.GetDateTimeType(m_RpCfg, m_RpTCB.BuildingTimesDate);

            // Each epoch label is its formatted date followed by its epoch number in brackets,
            // with the date style from GetDateTimeType.
            RP_dataSet.Tables["ST_Tab_1"].Rows[0][1] = m_pFun.GetTablesDateTime(m_pTimesSStartTD, xlRows) + "(" + m_pTimesSStartTD.ThisTD.TimesN.ToString() + ")";
            RP_dataSet.Tables["ST_Tab_1"].Rows[1][1] = m_pFun.GetTablesDateTime(m_pTimesToTD, xlRows) + "(" + m_pTimesToTD.ThisTD.TimesN.ToString() + ")";
            // With no previous epoch the header shows "/" in the third cell.
            if (m_pLastTimesData != null)
                RP_dataSet.Tables["ST_Tab_1"].Rows[1][2] = "自" + m_pFun.GetTablesDateTime(m_pLastTimesData, xlRows) + "(" + m_pLastTimesData.ThisTD.TimesN.ToString() + ")";
            else RP_dataSet.Tables["ST_Tab_1"].Rows[1][2] = "/";
            pTmpNode = m_RpTCBNode.FirstNode;
            while (pTmpNode != null)
            {
                pTmpTD = (SettlementPoints)pTmpNode.Tag;
                // A point is included when "all points" is ticked or when its Checked field is
                // exactly 7.
                if (checkBoxAllPoint.Checked || pTmpTD.ThisData.Checked == 7)
                {
                    // The label is refreshed per point so the name shows while the loop keeps the
                    // UI thread busy.
                    label11.Text = pTmpNode.Text;
                    label11.Refresh();
                    dr = RP_dataSet.Tables["ST_Tab_1"].NewRow();
                    RP_dataSet.Tables["ST_Tab_1"].Rows.Add(dr);
                    m_bAddedPoint = false;
                    // Detail index 0 holds the point's first epoch within the range and index 1
                    // its latest up to m_pTimesToTD; the return value is the repair count used in
                    // the note.
                    m_iRepaired = m_pFun.GetPointsDataDetailOfATime16(m_pDetailRES,
                            m_pTimesSStartTD.ThisTD.ymdhm, m_pTimesToTD.ThisTD.ymdhm, pTmpTD, m_RpTCB.BuildingTimesDate);

                    sTmp = SetBuildingPointName(pTmpNode);
                    dr[0] = sTmp;
                    sTmp = "/";
                    // A value is shown only if the latest detail belongs to the end epoch itself
                    // and its magnitude is below 9.999999E+7; otherwise the cell keeps "/". Values
                    // are divided by 1000 before the configured unit factor and decimals are
                    // applied.
                    if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)
                        if (Math.Abs(m_pDetailRES[1].ThisData.fHeight) < 9.999999E+7)
                            sTmp = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fHeight / 1000,
                                m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot);
                    dr[1] = sTmp;
                    sTmp = "/";
                    // When start and end epochs are the same object there is no interval, so this
                    // settlement stays "/".
                    if (m_pTimesSStartTD != m_pTimesToTD)
                        if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)
                            if (m_pDetailRES[1].ThisData.bThisS)
                            {
                                sTmp = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisS / 1000,
                                    m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                                sTmp += m_sRepairKH;
                            }
                            else if (Math.Abs(m_pDetailRES[1].ThisData.fThisSubS) < 9.999999E+7)
                                sTmp = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisSubS / 1000,
                                    m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                    dr[2] = sTmp;
                    sTmp = "/";
                    if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)
                        if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 9.999999E+7)
                            sTmp = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fTotalS / 1000,
                                m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                    dr[3] = sTmp;
                    sTmp = "";
                    // The first-epoch note is added when the point has a valid total but its first
                    // epoch differs from the report's start epoch, meaning it was added after the
                    // start.
                    if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 9.999999E+7)
                        if (m_pDetailRES[0].ThisData.TimesN != m_pTimesSStartTD.ThisTD.TimesN)
                            sTmp += "*" + m_cAdded + "*首期" + m_pFun.GetTablesDateTime(m_pDetailRES[0], xlRows) +
                                "(" + m_pDetailRES[0].ThisData.TimesN.ToString() + ")";
                    // A positive repair count appends the repair text with the count in brackets;
                    // a zero count adds nothing, so the note can stay empty.
                    if (m_iRepaired > 0)
                        sTmp += "*" + m_sRepair + "(" + m_iRepaired.ToString() + ")";
                    dr[4] = sTmp;
                }
                pTmpNode = pTmpNode.NextNode;
            }

            // Draws the outline on the template before any copy is made, so every page copied
            // below carries it.
            DrawABuildingsOutline((int)comboBoxTableType.SelectedIndex, m_XLTTabsSheet, "A9", "G9");

            m_ExcelBook = m_pFun.GetBooks(m_Excel, saveFileDialog1.FileName);
            // Rows 0 and 1 are headers, so the point rows counted from index 2 are split into
            // pages of 16.
            m_iTotalPages = GetTotalPages(2, RP_dataSet.Tables["ST_Tab_1"].Rows.Count, 16, 1, 2, 16);
            // Each pass writes rows i to i+15; with 20 points the table has 22 rows, so pages
            // start at rows 2 and 18 and the second page gets rows 18 to 21. The upper bound i+16
            // is passed even when it passes the row count.
            for (i = 2; i < RP_dataSet.Tables["ST_Tab_1"].Rows.Count; i += 16)
            {
                // Each page is a fresh copy of the template placed after the last sheet, so pages
                // appear in order.
                m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);
                m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);

                iSheetPage++;
                m_TabsSheet.Name = "第" + iSheetPage.ToString() + "页";
                AddTabelPages(m_TabsSheet, iSheetPage.ToString(), m_iTotalPages.ToString(), "A1", "F1");
                AddTabelTitle(m_TabsSheet, "A2", "G2");
                AddTabelDate(m_TabsSheet, "D3", "G3", true);
                AddTabelMeasureUnit(m_TabsSheet, "A28", "E28", true);
                AddTabelDataUnit_SPWY2(m_TabsSheet);
                AddTabelNote(m_TabsSheet, "A31", "G31", true);
                AddTabelLeft2(m_TabsSheet, "A29", "C29", "A30");
                AddTabelRight2(m_TabsSheet, "D29", "E29", "D30");
                m_pFun.AddTabelString(m_TabsSheet, m_RpCurrentProjectNode.Text, "B4", "B5", 0, false);
                m_pFun.AddTabelString(m_TabsSheet, uTitles.Strs.String1, "D4", "E5", 0, false);
                m_pFun.AddTabelString(m_TabsSheet, m_pFun.FromBytesToString(m_RpTCB.ThisData.Instrument), "G4", "G5", 0, false);
                m_pFun.AddTabelString(m_TabsSheet, uTitles.Strs.String4, "D6", "E6", 0, false);
                m_pFun.AddTabelString(m_TabsSheet, m_pFun.SetJDDate(m_RpTCB.ThisData.JDDate), "G6", "G6", 0, false);
                // The two epoch header cells go into fixed cells on every page: the start epoch
                // from row 0 column 1 and the end epoch and previous-epoch text from row 1 columns
                // 1 and 2.
                m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 1, 2, 0, 1, m_TabsSheet, 2, 7);
                m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 1, 3, 1, 2, m_TabsSheet, 2, 11);
                // Point columns 0 to 2, column 3 and column 4 are written separately to sheet
                // columns 1, 5 and 7, leaving the sheet column between them for the MaxSettlement
                // value written to F12.
                m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 0, 3, i, i + 16, m_TabsSheet, 1, 12);
                m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 3, 4, i, i + 16, m_TabsSheet, 5, 12);
                m_pFun.AddTabelString(m_TabsSheet, m_pFun.MyFloatToStr00(m_RpTCB.ThisData.MaxSettlement / 1000,
                    m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot), "F12", "F12", 0, false);
                m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 4, 5, i, i + 16, m_TabsSheet, 7, 12);
                if (m_bCanInsertMap) InsertABuildingsOutline(m_TabsSheet);
            }
            // The workbook is saved once after all pages are added.
            m_pFun.BookSaveAs(saveFileDialog1.FileName, m_ExcelBook);
            // The outline map is removed after saving when m_bProgramMap is set.
            if (m_bProgramMap) DeleteMap(); 
            return true;
        }

        /// <summary>
        /// Builds the multi-epoch table: for each epoch from m_pTimesFromTD to m_pTimesToTD, four
        /// columns per point of height, this settlement, total settlement and speed, plus an
        /// average row. With bExtral true it stops after filling the table and writes no workbook.
        /// </summary>
        public Boolean SetSPWY_Tab_7(Boolean bExtral)
        {
            int i, j, xlCol;
            int iSheetPage = 0;
            int xlRows, xlCell, xlTmp, xlDateType, xlTimesType;

            SettlementPoints pTmpTD;
            TTimesDate pTimesTD, pFirstTimesTD;
            TreeNode pTmpNode;
            DataColumn dcolumn;
            DataRow dr;
            string sTmp = "";
            double[] fCountSpeed = null;
            int[] iCountSpeed = null;

            // Columns 0 and 1 hold point name and start-epoch height; each epoch then adds four
            // columns from index 2.
            RP_dataSet.Tables["ST_Tab_1"].Clear();
            RP_dataSet.Tables["ST_Tab_1"].Columns.Clear();
            ST_Tab_1.Columns.Add();
            ST_Tab_1.Columns.Add();

            // Rows 0 to 4 are headers: epoch number, date, average, interval since the previous
            // epoch and the sign name chosen in comboBoxLeft; point rows start at index 5.
            dr = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(dr);
            dr = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(dr);
            dr = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(dr);
            dr = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(dr);
            dr = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(dr);
            xlDateType = m_pFun.GetDateTimeType(m_RpCfg, m_RpTCB.BuildingTimesDate);
            xlTimesType = m_pFun.GetTimesUnitType(m_RpCfg, m_RpTCB.BuildingTimesDate);
            xlCol = 2;
            pTimesTD = m_pTimesFromTD;
            pFirstTimesTD = m_pTimesSStartTD;
            // The walk follows Next links and stops at m_pTimesToTD or at the first epoch whose
            // number exceeds it. For example, From epoch 3 to To epoch 5 gives columns 2-5, 6-9
            // and 10-13, so 14 columns in all.
            while (pTimesTD != null)
            {
                if (pTimesTD.ThisTD.TimesN > m_pTimesToTD.ThisTD.TimesN) break;
                dcolumn = ST_Tab_1.Columns.Add();
                dcolumn = ST_Tab_1.Columns.Add();
                dcolumn = ST_Tab_1.Columns.Add();
                dcolumn = ST_Tab_1.Columns.Add();
                RP_dataSet.Tables["ST_Tab_1"].Rows[0][xlCol] = pTimesTD.ThisTD.TimesN.ToString();
                RP_dataSet.Tables["ST_Tab_1"].Rows[1][xlCol] = m_pFun.GetTablesDateTime(pTimesTD, xlDateType);
                // The interval is measured from the previous listed epoch; for the first listed
                // epoch it is measured from m_pTimesSStartTD.
                j = m_pFun.TwoDays(true, pTimesTD.ThisTD.Year, pTimesTD.ThisTD.Month, pTimesTD.ThisTD.Day, pTimesTD.ThisTD.cHour, pTimesTD.ThisTD.cMinute,
                    pFirstTimesTD.ThisTD.Year, pFirstTimesTD.ThisTD.Month, pFirstTimesTD.ThisTD.Day, pFirstTimesTD.ThisTD.cHour, pFirstTimesTD.ThisTD.cMinute);
                RP_dataSet.Tables["ST_Tab_1"].Rows[3][xlCol] = m_pFun.GetTablesTimes(j, m_RpCfg, xlTimesType);
                RP_dataSet.Tables["ST_Tab_1"].Rows[4][xlCol] = GetSignName((int)comboBoxLeft.SelectedIndex);
                xlCol += 4;
                // Only here does pFirstTimesTD advance, so each interval is between consecutive
                // epochs in the walk.
                pFirstTimesTD = pTimesTD;

                if (pTimesTD == m_pTimesToTD) break;
                pTimesTD = pTimesTD.Next;
            }
            // Row 0 column 1 labels the start-epoch height column with the start epoch number.
            RP_dataSet.Tables["ST_Tab_1"].Rows[0][1] = m_pTimesSStartTD.ThisTD.TimesN.ToString();
            // The arrays hold a running sum and a count per table column so each column can be
            // averaged over the points that had a value.
            fCountSpeed = new double[RP_dataSet.Tables["ST_Tab_1"].Columns.Count];
            iCountSpeed = new int[RP_dataSet.Tables["ST_Tab_1"].Columns.Count];
            for (xlCol = 0; xlCol < RP_dataSet.Tables["ST_Tab_1"].Columns.Count; xlCol++)
            {
                fCountSpeed[xlCol] = 0;
                iCountSpeed[xlCol] = 0;
            }
      
            pTmpNode = m_RpTCBNode.FirstNode;
            while (pTmpNode != null)
            {
                pTmpTD = (SettlementPoints)pTmpNode.Tag;
                // The same walk as the header loop is repeated per point, so point values land in
                // the same four-column groups as the header cells.
                if (checkBoxAllPoint.Checked || pTmpTD.ThisData.Checked == 7)
                {
                    label11.Text = pTmpNode.Text;
                    label11.Refresh();
                    dr = RP_dataSet.Tables["ST_Tab_1"].NewRow();
                    RP_dataSet.Tables["ST_Tab_1"].Rows.Add(dr);
                    m_bAddedPoint = false;
                    pTimesTD = m_pTimesFromTD;
                    xlCol = 2;
                    while (pTimesTD != null)
                    {
                        if (pTimesTD.ThisTD.TimesN > m_pTimesToTD.ThisTD.TimesN) break;
                        
                        // Each epoch is queried from the report start to that epoch, so index 1 is
                        // the point's latest data up to that epoch.
                        m_iRepaired = m_pFun.GetPointsDataDetailOfATime16(m_pDetailRES,
                            m_pTimesSStartTD.ThisTD.ymdhm, pTimesTD.ThisTD.ymdhm, pTmpTD, m_RpTCB.BuildingTimesDate);
                        sTmp = "/";
                        if (m_pDetailRES[1].ThisData.TimesN == pTimesTD.ThisTD.TimesN)
                            if (Math.Abs(m_pDetailRES[1].ThisData.fHeight) < 9.999999E+7)
                            {
                                sTmp = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fHeight / 1000,
                                    m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot);
                                // m_bAddedPoint is set once any epoch shows that the point's first
                                // data is not at the start epoch; it is only read after the walk,
                                // for the name note.
                                if (m_pDetailRES[0].ThisData.TimesN != m_pTimesSStartTD.ThisTD.TimesN)
                                    m_bAddedPoint = true;
                                fCountSpeed[xlCol] = fCountSpeed[xlCol] + m_pDetailRES[1].ThisData.fHeight; iCountSpeed[xlCol]++;
                            }
                        dr[xlCol] = sTmp;
                        sTmp = "/";
                        // Both branches show fThisSubS; the bThisS branch skips the magnitude
                        // check and appends the repair marker.
                        if (m_pDetailRES[1].ThisData.TimesN == pTimesTD.ThisTD.TimesN)
                            if (m_pDetailRES[1].ThisData.bThisS)
                            {
                                sTmp = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisSubS / 1000,
                                    m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                                sTmp += m_sRepairKH;
                                fCountSpeed[xlCol + 1] = fCountSpeed[xlCol + 1] + m_pDetailRES[1].ThisData.fThisSubS; iCountSpeed[xlCol + 1] += 1;
                            }
                            else if (Math.Abs(m_pDetailRES[1].ThisData.fThisSubS) < 9.999999E+7)
                            {
                                sTmp = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisSubS / 1000,
                                    m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                                fCountSpeed[xlCol + 1] = fCountSpeed[xlCol + 1] + m_pDetailRES[1].ThisData.fThisSubS; iCountSpeed[xlCol + 1] += 1;
                            }
                        dr[xlCol + 1] = sTmp;
                        sTmp = "/";
                        if (m_pDetailRES[1].ThisData.TimesN == pTimesTD.ThisTD.TimesN)
                            if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 9.999999E+7)
                            {
                                sTmp = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fTotalS / 1000,
                                    m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                                fCountSpeed[xlCol + 2] = fCountSpeed[xlCol + 2] + m_pDetailRES[1].ThisData.fTotalS; iCountSpeed[xlCol + 2]++;
                            }
                        dr[xlCol + 2] = sTmp;
                        sTmp = "/";
                        // Speed needs a positive ThisDays to divide by; the shown value is scaled
                        // by m_fSpeedEcof[0] and divided by 1000, while the sum keeps only
                        // fThisSubS per day, with both factors applied when the average is
                        // formatted.
                        if (m_pDetailRES[1].ThisData.TimesN == pTimesTD.ThisTD.TimesN)
                            if (Math.Abs(m_pDetailRES[1].ThisData.fThisSubS) < 9.999999E+7 &&
                                m_pDetailRES[1].ThisData.ThisDays > 0)
                            {
                                sTmp = m_pFun.MyFloatToStr00(m_fSpeedEcof[0] * m_pDetailRES[1].ThisData.fThisSubS / 1000 / m_pDetailRES[1].ThisData.ThisDays,
                                    m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSpeedDot);
                                fCountSpeed[xlCol + 3] = fCountSpeed[xlCol + 3] + m_pDetailRES[1].ThisData.fThisSubS / m_pDetailRES[1].ThisData.ThisDays;
                                iCountSpeed[xlCol + 3]++;
                            }
                        dr[xlCol + 3] = sTmp;
                        xlCol += 4;

                        if (pTimesTD == m_pTimesToTD) break;
                        pTimesTD = pTimesTD.Next;
                    }
                    sTmp = SetBuildingPointName(pTmpNode);
                    // The name note uses m_pDetailRES and m_iRepaired left by the last epoch
                    // query: a first-epoch ymdhm of -1 gives the m_cAdded text, otherwise the
                    // first-epoch text, each with the epoch number.
                    if (m_bAddedPoint)
                        if (m_pDetailRES[0].ThisData.ymdhm == -1)
                            sTmp += "*" + m_cAdded + "(" + m_pDetailRES[0].ThisData.TimesN.ToString() + ")";
                        else sTmp += "*首期(" + m_pDetailRES[0].ThisData.TimesN.ToString() + ")";
                    if (m_iRepaired > 0) sTmp += "*" + m_sRepair + "(" + m_iRepaired.ToString() + ")";
                    dr[0] = sTmp;
                    // A separate query from start to start gives the height at the start epoch for
                    // column 1.
                    m_iRepaired = m_pFun.GetPointsDataDetailOfATime16(m_pDetailRES,
                        m_pTimesSStartTD.ThisTD.ymdhm, m_pTimesSStartTD.ThisTD.ymdhm, pTmpTD, m_RpTCB.BuildingTimesDate);
                    sTmp = "/";
                    if (m_pDetailRES[1].ThisData.TimesN == m_pTimesSStartTD.ThisTD.TimesN)
                        if (Math.Abs(m_pDetailRES[1].ThisData.fHeight) < 9.999999E+7)
                        {
                            sTmp = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fHeight / 1000,
                                m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot);
                            fCountSpeed[1] = fCountSpeed[1] + m_pDetailRES[1].ThisData.fHeight; iCountSpeed[1]++;
                        }
                    dr[1] = sTmp;
        
                }
                pTmpNode = pTmpNode.NextNode;
            }
            // Each sum becomes a per-point average divided by 1000; a column with no values gets
            // 9.9999999E7. For example speed sums of 3 and 5 over two points give 8 / 1000 / 2 =
            // 0.004 before the speed factor is applied.
            for (xlCol = 0; xlCol < RP_dataSet.Tables["ST_Tab_1"].Columns.Count; xlCol++)
                if (iCountSpeed[xlCol] != 0) fCountSpeed[xlCol] = fCountSpeed[xlCol] / 1000 / iCountSpeed[xlCol];
                else fCountSpeed[xlCol] = 9.9999999E7;

            // Row 2 holds the averages; column 1 is the average start height.
            RP_dataSet.Tables["ST_Tab_1"].Rows[2][1] = m_pFun.MyFloatToStr00(fCountSpeed[1], m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot);
            for (xlCol = 2; xlCol < RP_dataSet.Tables["ST_Tab_1"].Columns.Count; xlCol += 4)
            {
                RP_dataSet.Tables["ST_Tab_1"].Rows[2][xlCol] = m_pFun.MyFloatToStr00(fCountSpeed[xlCol], m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot);
                RP_dataSet.Tables["ST_Tab_1"].Rows[2][xlCol + 1] = m_pFun.MyFloatToStr00(fCountSpeed[xlCol + 1], m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                RP_dataSet.Tables["ST_Tab_1"].Rows[2][xlCol + 2] = m_pFun.MyFloatToStr00(fCountSpeed[xlCol + 2], m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                // A speed average at or above 9.999999E+7, which includes columns that had no
                // values, is shown as "/".
                if (Math.Abs(fCountSpeed[xlCol + 3]) < 9.999999E+7)
                    RP_dataSet.Tables["ST_Tab_1"].Rows[2][xlCol + 3] = m_pFun.MyFloatToStr00(fCountSpeed[xlCol + 3], m_fSpeedEcof[0] * m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSpeedDot);
                else RP_dataSet.Tables["ST_Tab_1"].Rows[2][xlCol + 3] = "/";
            }
            
            // With bExtral the filled table is left in place and no workbook is opened.
            if (bExtral) return true;

            m_ExcelBook = m_pFun.GetBooks(m_Excel, saveFileDialog1.FileName);
            // Pages are counted over point rows from index 5 in blocks of 20 and over epoch
            // columns from index 2 in blocks of 16.
            m_iTotalPages = GetTotalPages(5, RP_dataSet.Tables["ST_Tab_1"].Rows.Count, 20, 2, RP_dataSet.Tables["ST_Tab_1"].Columns.Count, 16);
            // The outer loop takes 20 point rows at a time and the inner loop 16 columns, which is
            // four epochs, so each row block gets one sheet per four epochs. With 45 points and 6
            // epochs that is 3 row blocks by 2 column blocks, 6 sheets.
            for (i = 5; i < RP_dataSet.Tables["ST_Tab_1"].Rows.Count; i += 20)
            {
                // j is the table column of the first epoch on this sheet and steps by 16 until it
                // reaches the column count.
                j = 2;
                do
                {
                    m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);
                    m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);

                    iSheetPage++;
                    m_TabsSheet.Name = "第" + iSheetPage.ToString() + "页";
                    AddTabelPages(m_TabsSheet, iSheetPage.ToString(), m_iTotalPages.ToString(), "A1", "N1");
                    AddTabelTitle(m_TabsSheet, "A2", "R3");
                    AddTabelMeasureUnit(m_TabsSheet, "A32", "J32", true);
                    AddTabelDataUnit_SPWY7(m_TabsSheet);
                    m_pFun.AddTabelString(m_TabsSheet, textBoxLeft.Text, "A30", "A30", 0, false);
                    // The times-unit text is indexed by xlTimesType - 1, so that type must be at
                    // least 1.
                    m_pFun.AddTabelString(m_TabsSheet, "(" + m_pFun.charTimesUnit[xlTimesType - 1] + "数)", "A29", "B29", 1, false);
                    AddTabelMiddle(m_TabsSheet, "K32", "N32", true);
                    AddTabelRight(m_TabsSheet, "O32", "R32", true);
                    if (bRpNote.Checked)
                        m_pFun.AddTabelString(m_TabsSheet, comboBoxDataType.Text, "A31", "R31", 1, true);

                    // Each epoch's header cells go to a four-cell range (C:F, G:J, K:N, O:R) for
                    // the four epochs starting at column j; row 0 gives epoch numbers, row 1 dates
                    // and row 3 intervals.
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 0, j, "C4", "F4", "n");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 0, j + 4, "G4", "J4", "n");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 0, j + 8, "K4", "N4", "n");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 0, j + 12, "O4", "R4", "n");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 1, j, "C5", "F5");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 1, j + 4, "G5", "J5");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 1, j + 8, "K5", "N5");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 1, j + 12, "O5", "R5");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 3, j, "C29", "F29");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 3, j + 4, "G29", "J29");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 3, j + 8, "K29", "N29");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 3, j + 12, "O29", "R29");
                    // Sign names from row 4 are written only when both left-side checkboxes are
                    // ticked.
                    if (ChBoxLeft.Checked && checkBoxLeft.Checked)
                    {
                        m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 4, j, "C30", "F30");
                        m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 4, j + 4, "G30", "J30");
                        m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 4, j + 8, "K30", "N30");
                        m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 4, j + 12, "O30", "R30");
                    }
                    // Name and start height go to sheet column 1 and the current epoch block to
                    // sheet column 3, both from sheet row 8.
                    m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 0, 2, i, i + 20, m_TabsSheet, 1, 8);
                    m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], j, j + 16, i, i + 20, m_TabsSheet, 3, 8);
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 2, 1, "B28", "B28");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 0, 1, "B6", "B6", "n");
                    // The averages row is written to sheet row 28 for this sheet's epoch block,
                    // with the start-height average at B28.
                    m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], j, j + 16, 2, 3, m_TabsSheet, 3, 28);
                    j += 16;
                } while (j < RP_dataSet.Tables["ST_Tab_1"].Columns.Count);
            }
            m_pFun.BookSaveAs(saveFileDialog1.FileName, m_ExcelBook);
            return true;
        }

    }
}
