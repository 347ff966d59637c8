/*
 * Builds the mean-settlement observation report as Excel pages, in a table layout coded 13 and a
 * longer-page variant coded 14. Each method first fills the DataTable "ST_Tab_1": three header
 * rows, then one row per selected point node, and three columns per observation time from
 * m_pTimesFromTD to m_pTimesToTD. It then copies the template sheet m_XLTTabsSheet once per page,
 * writes headers, footers and a block of table cells onto each copy, and saves the workbook to
 * saveFileDialog1.FileName. Both methods reuse the shared fields m_pDetailRES and m_iRepaired for
 * each point/time lookup.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Excel=Microsoft.Office.Interop.Excel;
using Settlement10x;

namespace Settlement10x
{
    public partial class ReportTablesForm : Form
    {
        #region 报表-编码为13的表格
        //设置编码为13的表格
        //编码为13：平均沉降量观测成果表
        private bool SetST_Tab_13()
        {
            string s="";
            int i,j;
            int k;

            SettlementPoints PE;
            TTimesDate TD;            
            System.Windows.Forms.TreeNode TN;
            DataRow tRow;
            DataColumn tCol;
            string sTime ="";

            // Empties the table, then adds the leading column and three fixed rows. Row 0 holds
            // the time labels, row 1 the mean loads and row 2 the sign name, so point rows start
            // at index 3.
            RP_dataSet.Tables["ST_Tab_1"].Clear();
            RP_dataSet.Tables["ST_Tab_1"].Columns.Clear();
            ST_Tab_1.Columns.Add();
            tRow = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(tRow);
            tRow = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(tRow);
            tRow = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(tRow);

            // Adds three columns per time, with the end time included. With times T1..T3 the table
            // gets 1 + 9 = 10 columns. If m_pTimesToTD is never reached, columns are added up to
            // the end of the Next chain.
            TD = m_pTimesFromTD;
            while (TD != null)
            {
                tCol = ST_Tab_1.Columns.Add();
                tCol = ST_Tab_1.Columns.Add();
                tCol = ST_Tab_1.Columns.Add();
                if (ReferenceEquals(TD, m_pTimesToTD))
                    break;
                TD = TD.Next;
            }

            // k is the date format type used by every time label below. It is reused as the page
            // counter once the table is filled.
            k = m_pFun.GetDateTimeType(m_RpCfg, m_RpTCB.BuildingTimesDate);
            // Walks the point nodes under m_RpTCBNode. A point is skipped unless "all points" is
            // checked or its Checked value is 7.
            TN = m_RpTCBNode.FirstNode;
            while (TN != null)
            {
                PE = (SettlementPoints)TN.Tag;
                if (!(checkBoxAllPoint.Checked || (PE.ThisData.Checked == 7)))
                {
                    TN = TN.NextNode;
                    continue;  //如果不是全部点 则 继续循环...
                }                
                // Refresh repaints the progress label at once, because this loop runs without
                // yielding to the UI.
                label11.Text = TN.Text;
                label11.Refresh();
                tRow = RP_dataSet.Tables["ST_Tab_1"].NewRow();
                RP_dataSet.Tables["ST_Tab_1"].Rows.Add(tRow);

                // j is the first of the three columns for the current time: height at j, this-time
                // settlement at j+1, total settlement at j+2. Time 1 uses 1–3, time 2 uses 4–6.
                TD = m_pTimesFromTD;
                j = 1;
                while (TD != null)
                {
                    // The header rows are rewritten for every point with the same values, so they
                    // stay empty if no point passes the filter.
                    sTime = m_pFun.GetTablesDateTime(TD, k) + "(" + TD.ThisTD.TimesN.ToString() + ")";
                    RP_dataSet.Tables["ST_Tab_1"].Rows[0][j] = sTime;

                    //先计算本次的 实际荷载                                         
                    RP_dataSet.Tables["ST_Tab_1"].Rows[1][j] = m_pFun.GetATimeMeanLoads(m_RpTCB, TD, checkBoxAllPoint.Checked).ToString("f1");
                    RP_dataSet.Tables["ST_Tab_1"].Rows[2][j] = GetSignName(comboBoxLeft.SelectedIndex);

                    // Fills m_pDetailRES for this point between the start time and TD and returns
                    // a count stored in m_iRepaired. Element 1 is used only when its TimesN equals
                    // this time's TimesN.
                    m_iRepaired = m_pFun.GetPointsDataDetailOfATime(m_pDetailRES, m_pTimesSStartTD.ThisTD.ymdhm, TD.ThisTD.ymdhm, PE.PNext, m_RpTCB.BuildingTimesDate);
                    // "/" is written when the point has no record for this time or the value's
                    // magnitude is 1e8 or more.
                    s = "/";
                    if (m_pDetailRES[1].ThisData.TimesN == TD.ThisTD.TimesN)
                        if (Math.Abs(m_pDetailRES[1].ThisData.fHeight) < 1e8)
                            s = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fHeight, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot);
                    tRow[j] = s;

                    s = "/";
                    if (m_pDetailRES[1].ThisData.TimesN == TD.ThisTD.TimesN)
                        if (m_pDetailRES[1].ThisData.bThisS)
                        {
                            // When bThisS is set, fThisS is divided by 1000 before unit conversion
                            // and m_sRepairKH is appended. Otherwise fThisSubS is shown, under the
                            // same 1e8 limit.
                            s = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisS / 1000, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                            s += m_sRepairKH;
                        }
                        else if (Math.Abs(m_pDetailRES[1].ThisData.fThisSubS) < 1e8)
                            s = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisSubS, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                    tRow[j + 1] = s;

                    s = "/";
                    if (m_pDetailRES[1].ThisData.TimesN == TD.ThisTD.TimesN)
                        if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 1e8)
                        {
                            s = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fTotalS, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                        }
                    tRow[j + 2] = s;

                    // Stops after writing m_pTimesToTD so the column range matches the one built
                    // above. j advances only when another time follows.
                    if (ReferenceEquals(TD, m_pTimesToTD))
                        break;
                    TD = TD.Next;
                    j += 3;
                }
                // The row label uses m_pDetailRES and m_iRepaired as left by the last time
                // processed, that is the end time.
                s = SetBuildingPointName(TN);

                // The m_cAdded marker is appended only when the first detail record is not at the
                // start time and its ymdhm is -1, giving for example "name*<m_cAdded>(5)".
                if (m_pDetailRES[0].ThisData.TimesN != m_pTimesSStartTD.ThisTD.TimesN)
                {
                    if (m_pDetailRES[0].ThisData.ymdhm == -1)
                        s = s + "*" + m_cAdded + "(" + m_pDetailRES[0].ThisData.TimesN.ToString() + ")";
                }
                // A positive count adds m_sRepair with the count, and it can follow the added
                // marker.
                if (m_iRepaired > 0)
                {
                    s = s + "*" + m_sRepair + "(" + m_iRepaired.ToString() + ")";
                }
                tRow[0] = s;

                TN = TN.NextNode;
            }
            // The outline is drawn on the template before any copy is made, so each page copied
            // from it carries it.
            DrawABuildingsOutline(comboBoxTableType.SelectedIndex,m_XLTTabsSheet,"C22","N22");
            m_ExcelBook = m_pFun.GetBooks(m_Excel, saveFileDialog1.FileName);
            // Pages hold 12 point rows and 12 data columns, that is four times, from row 3 and
            // column 1.
            m_iTotalPages = GetTotalPages(3, RP_dataSet.Tables["ST_Tab_1"].Rows.Count, 12, 1, RP_dataSet.Tables["ST_Tab_1"].Columns.Count, 12);
            k = 0;
            // Rows form the outer loop, so all column blocks of one row block come before the
            // next. Example: 30 points (rows 3–32) and 5 times (columns 1–15) give i = 3, 15, 27
            // and j = 1, 13, which is 6 sheets.
            for (i = 3; i < RP_dataSet.Tables["ST_Tab_1"].Rows.Count; i += 12)
            {
                for (j = 1; j < RP_dataSet.Tables["ST_Tab_1"].Columns.Count; j += 12)
                {
                    // Each page is a fresh copy of the template taken relative to the current last
                    // sheet. It is named "第k页" with k counting from 1.
                    m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);
                    m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);
                    k += 1;
                    m_TabsSheet.Name = "第" + k.ToString() + "页";
                    AddTabelPages(m_TabsSheet, k.ToString(), m_iTotalPages.ToString(), "B1", "I1");
                    AddTabelTitle(m_TabsSheet, "B2", "N2");
                    m_pFun.AddTabelString(m_TabsSheet, m_RpCurrentProjectNode.Text, "B3", "N3", 1, false);
                    m_pFun.AddTabelString(m_TabsSheet, m_pFun.FromBytesToString(m_RpCurrentBuilding.ThisData.StructType), "B4", "F4", 1, false);
                    m_pFun.AddTabelString(m_TabsSheet, m_RpCurrentBuilding.ThisData.Layers.ToString(), "G4", "I4", 1, false);
                    m_pFun.AddTabelString(m_TabsSheet, m_pFun.FromBytesToString(m_RpTCB.ThisData.Instrument), "J4", "N4", 1, false);
                    AddTabelMeasureUnit(m_TabsSheet, "B24", "F24", true);
                    AddTabelDataUnit_ST13(m_TabsSheet);
                    m_pFun.AddTabelString(m_TabsSheet, textBoxLeft.Text, "B21", "B21", 0, false);
                    AddTabelNote(m_TabsSheet, "B23", "K23", true);
                    AddTabelMiddle(m_TabsSheet, "G24", "J24", true);
                    AddTabelRight(m_TabsSheet, "K24", "N24", true); 
                    // The four time groups of this column block go into the merged header cells of
                    // row 5, at columns j, j+3, j+6 and j+9.
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 0, j, "C5", "E5");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 0, 3 + j, "F5", "H5");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 0, 6 + j, "I5", "K5");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 0, 9 + j, "L5", "N5");

                    // The mean loads from table row 1 go into sheet row 20 under the matching time
                    // groups.
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 1, j, "C20", "E20");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 1, 3 + j, "F20", "H20");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 1, 6 + j, "I20", "K20");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 1, 9 + j, "L20", "N20");

                    // The sign row is written only when both left-side checkboxes are ticked, and
                    // the text from textBoxLeft always goes to B21.
                    if (ChBoxLeft.Checked && checkBoxLeft.Checked)
                    {
                        m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 2, j, "C21", "E21");
                        m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 2, 3 + j, "F21", "H21");
                        m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 2, 6 + j, "I21", "K21");
                        m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 2, 9 + j, "L21", "N21");
                    }

                    // The first call writes the label column for table rows i to i+12. The second
                    // writes data columns j to j+12 for the same rows, with the sheet arguments
                    // (2, 8) and (3, 8) placing them on the page.
                    m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 0, 1, i, i + 12, m_TabsSheet, 2, 8);
                    m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], j, j + 12, i, i + 12, m_TabsSheet, 3, 8);

                    // When the map can be inserted, it goes onto each page separately.
                    if (m_bCanInsertMap) InsertABuildingsOutline(m_TabsSheet);
                }
            }
            // Saves the whole workbook once, after all pages exist. DeleteMap runs only when
            // m_bProgramMap is set.
            m_pFun.BookSaveAs(saveFileDialog1.FileName, m_ExcelBook);
            if (m_bProgramMap) DeleteMap();                        
            return true;                    
        }
        #endregion


        #region 报表-编码为14的表格
        //设置编码为14的表格 计算和表格的设置
        //编码为14：平均沉降量观测成果表
        private bool SetST_Tab_14()
        {
            // Builds the same table as SetST_Tab_13, but pages hold 25 point rows, the footer sits
            // lower (rows 33–36) and no building outline is drawn or inserted.
            string s = "";
            int i, j;
            int k;

            SettlementPoints PE;
            TTimesDate TD;            
            System.Windows.Forms.TreeNode TN;
            DataRow tRow;
            DataColumn tCol;
            string sTime = "";

            RP_dataSet.Tables["ST_Tab_1"].Clear();
            RP_dataSet.Tables["ST_Tab_1"].Columns.Clear();
            ST_Tab_1.Columns.Add();
            tRow = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(tRow);
            tRow = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(tRow);
            tRow = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(tRow);

            TD = m_pTimesFromTD;
            while (TD != null)
            {
                tCol = ST_Tab_1.Columns.Add();
                tCol = ST_Tab_1.Columns.Add();
                tCol = ST_Tab_1.Columns.Add();
                if (ReferenceEquals(TD, m_pTimesToTD))
                    break;
                TD = TD.Next;
            }

            k = m_pFun.GetDateTimeType(m_RpCfg, m_RpTCB.BuildingTimesDate);
            TN = m_RpTCBNode.FirstNode;
            while (TN != null)
            {
                PE = (SettlementPoints)TN.Tag;
                if (!(checkBoxAllPoint.Checked || (PE.ThisData.Checked == 7)))
                {
                    TN = TN.NextNode;
                    continue; //如果不是全部点 则 继续循环...
                }                
                label11.Text = TN.Text;
                label11.Refresh();
                tRow = RP_dataSet.Tables["ST_Tab_1"].NewRow();
                RP_dataSet.Tables["ST_Tab_1"].Rows.Add(tRow);

                TD = m_pTimesFromTD;
                j = 1;
                while (TD != null)
                {
                    sTime = m_pFun.GetTablesDateTime(TD, k) + "(" + TD.ThisTD.TimesN.ToString() + ")";
                    RP_dataSet.Tables["ST_Tab_1"].Rows[0][j] = sTime;

                    //先计算本次的 实际荷载                                         
                    RP_dataSet.Tables["ST_Tab_1"].Rows[1][j] = m_pFun.GetATimeMeanLoads(m_RpTCB, TD, checkBoxAllPoint.Checked).ToString("f1");
                    RP_dataSet.Tables["ST_Tab_1"].Rows[2][j] = GetSignName(comboBoxLeft.SelectedIndex);

                    // As in code 13, this call overwrites m_pDetailRES for each time. The label
                    // built after the loop therefore reflects the end time.
                    m_iRepaired = m_pFun.GetPointsDataDetailOfATime(m_pDetailRES, m_pTimesSStartTD.ThisTD.ymdhm, TD.ThisTD.ymdhm, PE.PNext, m_RpTCB.BuildingTimesDate);
                    s = "/";
                    if (m_pDetailRES[1].ThisData.TimesN == TD.ThisTD.TimesN)
                        if (Math.Abs(m_pDetailRES[1].ThisData.fHeight) < 1e8)
                            s = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fHeight, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot);
                    tRow[j] = s;

                    s = "/";
                    if (m_pDetailRES[1].ThisData.TimesN == TD.ThisTD.TimesN)
                        if (m_pDetailRES[1].ThisData.bThisS)
                        {
                            s = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisS / 1000, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                            s += m_sRepairKH;
                        }
                        else if (Math.Abs(m_pDetailRES[1].ThisData.fThisSubS) < 1e8)
                            s = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisSubS, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                    tRow[j + 1] = s;

                    s = "/";
                    if (m_pDetailRES[1].ThisData.TimesN == TD.ThisTD.TimesN)
                        if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 1e8)
                        {
                            s = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fTotalS, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                        }
                    tRow[j + 2] = s;

                    if (ReferenceEquals(TD, m_pTimesToTD))
                        break;
                    TD = TD.Next;
                    j += 3;
                }

                s = SetBuildingPointName(TN);

                if (m_pDetailRES[0].ThisData.TimesN != m_pTimesSStartTD.ThisTD.TimesN)
                {
                    if (m_pDetailRES[0].ThisData.ymdhm == -1)
                        s = s + "*" + m_cAdded + "(" + m_pDetailRES[0].ThisData.TimesN.ToString() + ")";
                }
                if (m_iRepaired > 0)
                {
                    s = s + "*" + m_sRepair + "(" + m_iRepaired.ToString() + ")";
                }
                tRow[0] = s;

                TN = TN.NextNode;
            }
            // No DrawABuildingsOutline call comes before copying, so pages from this method carry
            // only what the template already holds.
            m_ExcelBook = m_pFun.GetBooks(m_Excel, saveFileDialog1.FileName);
            // Row blocks are 25 points here. With 30 points, i takes 3 and 28, so two row blocks
            // are made for each column block.
            m_iTotalPages = GetTotalPages(3, RP_dataSet.Tables["ST_Tab_1"].Rows.Count, 25, 1, RP_dataSet.Tables["ST_Tab_1"].Columns.Count, 12);
            k = 0;
            // For i = 28 the block asks for rows 28–53, although the table only reaches row 32.
            for (i = 3; i < RP_dataSet.Tables["ST_Tab_1"].Rows.Count; i += 25)
            {
                for (j = 1; j < RP_dataSet.Tables["ST_Tab_1"].Columns.Count; j += 12)
                {
                    m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);
                    m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);
                    k += 1;
                    m_TabsSheet.Name = "第" + k.ToString() + "页";
                    AddTabelPages(m_TabsSheet, k.ToString(), m_iTotalPages.ToString(), "B1", "I1");
                    AddTabelTitle(m_TabsSheet, "B2", "N2");
                    m_pFun.AddTabelString(m_TabsSheet, m_RpCurrentProjectNode.Text, "B3", "N3", 1, false);
                    m_pFun.AddTabelString(m_TabsSheet, m_pFun.FromBytesToString(m_RpCurrentBuilding.ThisData.StructType), "B4", "F4", 1, false);
                    m_pFun.AddTabelString(m_TabsSheet, m_RpCurrentBuilding.ThisData.Layers.ToString(), "G4", "I4", 1, false);
                    m_pFun.AddTabelString(m_TabsSheet, m_pFun.FromBytesToString(m_RpTCB.ThisData.Instrument), "J4", "N4", 1, false);
                    // Footer and summary cells move down to match the 25-row body: loads in row
                    // 33, the sign row and text in row 34, the note in row 35 and the signature
                    // fields in row 36.
                    AddTabelMeasureUnit(m_TabsSheet, "B36", "F36", true);
                    AddTabelDataUnit_ST13(m_TabsSheet);
                    m_pFun.AddTabelString(m_TabsSheet, textBoxLeft.Text, "B34", "B34", 0, false);
                    AddTabelNote(m_TabsSheet, "B35", "N35", true);
                    AddTabelMiddle(m_TabsSheet, "G36", "J36", true);
                    AddTabelRight(m_TabsSheet, "K36", "N36", true); 
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 0, j, "C5", "E5");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 0, 3 + j, "F5", "H5");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 0, 6 + j, "I5", "K5");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 0, 9 + j, "L5", "N5");

                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 1, j, "C33", "E33");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 1, 3 + j, "F33", "H33");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 1, 6 + j, "I33", "K33");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 1, 9 + j, "L33", "N33");

                    if (ChBoxLeft.Checked && checkBoxLeft.Checked)
                    {
                        m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 2, j, "C34", "E34");
                        m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 2, 3 + j, "F34", "H34");
                        m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 2, 6 + j, "I34", "K34");
                        m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 2, 9 + j, "L34", "N34");
                    }

                    // The data placement is the same as code 13, but over a 25-row slice starting
                    // at table row i.
                    m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 0, 1, i, i + 25, m_TabsSheet, 2, 8);
                    m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], j, j + 12, i, i + 25, m_TabsSheet, 3, 8);
                }
            }
            // Saves without DeleteMap, since this variant never inserts a map.
            m_pFun.BookSaveAs(saveFileDialog1.FileName, m_ExcelBook);
             
            // Returns true in every case that reaches this point.
            return true;
        }
        #endregion
    }
}
