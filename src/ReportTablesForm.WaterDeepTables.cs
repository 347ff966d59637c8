/*
 * Builds horizontal-displacement summary reports. Each method fills the shared DataTable
 * "ST_Tab_1" in RP_dataSet, then copies its cells page by page onto copies of the template sheet
 * m_XLTTabsSheet in the workbook named by saveFileDialog1. SetSW_Tab_1 lays out one row per
 * selected point and three columns per observation period from m_pTimesFromTD to m_pTimesToTD. The
 * three SetSCWY methods instead take a start and an end period from CmBoxSS and CmBoxTabE and
 * write one row per entry of the paired CXNext lists. Each method clears and rebuilds the table's
 * rows and columns, so the table holds only the last report built.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace Settlement10x
{
    public partial class ReportTablesForm : System.Windows.Forms.Form
    {
        #region 水平位移观测结果汇总表
        /// <summary>
        /// 水平位移观测结果汇总表
        /// </summary>
        private bool SetSW_Tab_1()
        {
            // Builds the point-by-period summary. Table column 0 holds point labels, and each
            // period from m_pTimesFromTD up to and including m_pTimesToTD owns three adjacent
            // columns. The method returns true whenever it reaches its end.
            int Row, Col;
            int iPages = 0;
            int iTime;
            SettlementPoints thisPoint;
            TTimesDate pTimesDate;
            System.Windows.Forms.TreeNode levelNode;
            System.Data.DataRow r;
            System.Data.DataColumn col;
            string sData = "";
            //清空DataTable
            RP_dataSet.Tables["ST_Tab_1"].Clear();
            RP_dataSet.Tables["ST_Tab_1"].Columns.Clear();
            // Column 0 is reserved for the point labels and for nothing else in the data rows.
            ST_Tab_1.Columns.Add();
            //第一行元素周期
            r = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(r);
            //第二行平均荷载G(kN/m2)
            r = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(r);
            //第三行周围地面平均升降
            r = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(r);
            pTimesDate = m_pTimesFromTD;
            // Adds three columns per period. The walk stops after m_pTimesToTD is handled, or at
            // the end of the list if m_pTimesToTD is never met. Example: five periods give 1 + 5 ×
            // 3 = 16 columns.
            for (; pTimesDate != null; pTimesDate = pTimesDate.Next)
            {
                col = ST_Tab_1.Columns.Add();
                col = ST_Tab_1.Columns.Add();
                col = ST_Tab_1.Columns.Add();
                if (pTimesDate == m_pTimesToTD)
                {
                    break;
                }
            }
            // The date-time display type is worked out once here and reused for every period label
            // below.
            iTime = m_pFun.GetDateTimeType(m_RpCfg, m_RpTCB.BuildingTimesDate);
            //从最上面一个节点开始
            levelNode = m_RpTCBNode.FirstNode;
            for (; levelNode != null; levelNode = levelNode.NextNode)
            {
                thisPoint = (SettlementPoints)levelNode.Tag;
                if (checkBoxAllPoint.Checked || thisPoint.ThisData.Checked == 7)
                {
                    // Refresh repaints the label at once, since this loop does not return to the
                    // message loop until the whole report is built.
                    label11.Text = levelNode.Text;
                    label11.Refresh();
                    r = RP_dataSet.Tables["ST_Tab_1"].NewRow();
                    RP_dataSet.Tables["ST_Tab_1"].Rows.Add(r);
                    // The period walk restarts from m_pTimesFromTD for every point and must stop
                    // at the same period as the column-adding walk above, or the columns would not
                    // match.
                    pTimesDate = m_pTimesFromTD;
                    Col = 1;
                    for (; pTimesDate != null; pTimesDate = pTimesDate.Next)
                    {
                        // The three header rows are rewritten with the same values for every
                        // point. They are therefore filled only when at least one point passes the
                        // filter; with no passing point they stay empty.
                        RP_dataSet.Tables["ST_Tab_1"].Rows[0][Col] = m_pFun.GetTablesDateTime(pTimesDate, iTime) + "(" + pTimesDate.ThisTD.TimesN.ToString() + ")";
                        RP_dataSet.Tables["ST_Tab_1"].Rows[1][Col] = m_pFun.GetATimeMeanLoads(m_RpTCB, pTimesDate, checkBoxAllPoint.Checked).ToString("f1");
                        RP_dataSet.Tables["ST_Tab_1"].Rows[2][Col] = GetSignName(comboBoxLeft.SelectedIndex);
                        // Loads this point's details for the period into m_pDetailRES, measured
                        // from m_pTimesSStartTD. The returned count is kept in m_iRepaired for the
                        // label marker, and index 1 is then read as the record for this period.
                        m_iRepaired = m_pFun.GetPointsDataDetailOfATime16(m_pDetailRES, m_pTimesSStartTD.ThisTD.ymdhm, pTimesDate.ThisTD.ymdhm, thisPoint, m_RpTCB.BuildingTimesDate);
                        // Each of the three values is written only when the record at index 1
                        // belongs to this period (same TimesN) and its magnitude is below
                        // 99999999; otherwise the cell shows "/". A NaN value also fails the
                        // comparison and shows "/".
                        sData = "/";
                        if (m_pDetailRES[1].ThisData.TimesN == pTimesDate.ThisTD.TimesN)
                            if (Math.Abs(m_pDetailRES[1].ThisData.fHeight) < 99999999)
                                sData = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fHeight, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot);
                        // Col, Col+1 and Col+2 hold fHeight, fThisSubS and fTotalS. Height uses
                        // the height unit and decimal settings, the other two use the settlement
                        // settings.
                        r[Col] = sData;
                        sData = "/";
                        if (m_pDetailRES[1].ThisData.TimesN == pTimesDate.ThisTD.TimesN)
                            if (Math.Abs(m_pDetailRES[1].ThisData.fThisSubS) < 99999999)
                                sData = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisSubS, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                        r[Col + 1] = sData;
                        sData = "/";
                        if (m_pDetailRES[1].ThisData.TimesN == pTimesDate.ThisTD.TimesN)
                            if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 99999999)
                                sData = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fTotalS, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                        r[Col + 2] = sData;
                        // Col advances 1, 4, 7, ..., in step with the three columns added per
                        // period above.
                        Col += 3;
                        if (pTimesDate == m_pTimesToTD)
                        {
                            break;
                        }
                    }
                    // The label gets a "*" marker with m_cAdded and a period number when the
                    // record at index 0 is not the start period and its ymdhm is -1. It gets a
                    // second marker with m_sRepair and the count when m_iRepaired is positive.
                    // Both can appear together.
                    sData = SetBuildingPointName(levelNode);
                    if (m_pDetailRES[0].ThisData.TimesN != m_pTimesSStartTD.ThisTD.TimesN)
                        if (m_pDetailRES[0].ThisData.ymdhm == -1)
                            sData = sData + "*" + m_cAdded + "(" + m_pDetailRES[0].ThisData.TimesN.ToString() + ")";
                    if (m_iRepaired > 0)
                        sData = sData + "*" + m_sRepair + "(" + m_iRepaired.ToString() + ")";
                    r[0] = sData;
                }
            }

            // The outline is drawn on the template sheet before any page copies are made from it.
            DrawABuildingsOutline(comboBoxTableType.SelectedIndex, m_XLTTabsSheet, "B23", "M23");
            m_ExcelBook = m_pFun.GetBooks(m_Excel, saveFileDialog1.FileName);
            // The arguments mirror the loops below: data rows from index 3 in bands of 12, and
            // data columns from index 1 in bands of 12.
            m_iTotalPages = GetTotalPages(3, RP_dataSet.Tables["ST_Tab_1"].Rows.Count, 12, 1, RP_dataSet.Tables["ST_Tab_1"].Columns.Count, 12);

            // Rows go in bands of 12 points, and inside each band the columns go in bands of 12,
            // i.e. four periods. Sheets for one row band therefore follow each other across the
            // periods. Example: 30 points and 5 periods give 33 rows and 16 columns, so Row = 3,
            // 15, 27 and Col = 1, 13, which makes six sheets.
            for (Row = 3; Row < RP_dataSet.Tables["ST_Tab_1"].Rows.Count; Row += 12)
            {
                for (Col = 1; Col < RP_dataSet.Tables["ST_Tab_1"].Columns.Count; Col += 12)
                {
                    // Each page is a fresh copy of the template, made together with the book's
                    // current last sheet, and is named "第n页" with the running page number n.
                    m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);
                    m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);
                    iPages++;
                    m_TabsSheet.Name = "第" + iPages.ToString() + "页";
                    AddTabelPages(m_TabsSheet, iPages.ToString(), m_iTotalPages.ToString(), "A1", "H1");
                    m_pFun.AddTabelString(m_TabsSheet, m_RpCurrentProjectNode.Text, "A4", "M4", 1, false);
                    m_pFun.AddTabelString(m_TabsSheet, m_pFun.FromBytesToString(m_RpCurrentBuilding.ThisData.StructType), "A5", "E5", 1, false);
                    m_pFun.AddTabelString(m_TabsSheet, m_pFun.FromBytesToString(m_RpTCB.ThisData.Instrument), "I5", "M5", 1, false);
                    AddTabelTitle(m_TabsSheet, "A2", "M2");
                    AddTabelDate(m_TabsSheet, "H3", "M3", true);
                    AddTabelMeasureUnit(m_TabsSheet, "A26", "H26", true);
                    AddTabelDataUnit_SW1(m_TabsSheet);
                    AddTabelNote(m_TabsSheet, "A25", "M25", true);
                    m_pFun.AddTabelString(m_TabsSheet, textBoxLeft.Text, "A22", "A22", 0, false);
                    AddTabelRight(m_TabsSheet, "I26", "M26", true);
                    // Header rows 0 and 1 go to sheet rows 6 and 21 in four three-cell ranges
                    // (B–D, E–G, H–J, K–M), taken from Col, Col+3, Col+6 and Col+9, one per period
                    // of this column band.
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 0, Col, "B6", "D6");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 0, 3 + Col, "E6", "G6");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 0, 6 + Col, "H6", "J6");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 0, 9 + Col, "K6", "M6");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 1, Col, "B21", "D21");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 1, 3 + Col, "E21", "G21");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 1, 6 + Col, "H21", "J21");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 1, 9 + Col, "K21", "M21");
                    // The sign row is written only when both left check boxes are ticked.
                    if (ChBoxLeft.Checked && checkBoxLeft.Checked)
                    {
                        m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 2, Col, "B22", "D22");
                        m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 2, 3 + Col, "E22", "G22");
                        m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 2, 6 + Col, "H22", "J22");
                        m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 2, 9 + Col, "K22", "M22");
                    }
                    // Point labels from column 0 land in sheet column 1, and the band's twelve
                    // data columns in sheet columns 2 onward. Both start at sheet row 9.
                    m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 0, 1, Row, Row + 12, m_TabsSheet, 1, 9);
                    m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], Col, Col + 12, Row, Row + 12, m_TabsSheet, 2, 9);
                    if (m_bCanInsertMap)
                        InsertABuildingsOutline(m_TabsSheet);
                }
            }
            // The book is saved once, after every page has been added; DeleteMap follows only when
            // m_bProgramMap is set.
            m_pFun.BookSaveAs(saveFileDialog1.FileName, m_ExcelBook);
            if (m_bProgramMap)
                DeleteMap();
            return true;
        }
        #endregion
        #region 水平位移观测结果汇总表
        private void SetSCWY_Tab_1()
        {
            // Builds a one-point table between two chosen periods, one row per entry of the paired
            // CX lists. Its six columns are SD, start WY, end WY, end WY minus ThisWY, ThisWY, and
            // a rate.
            int Row;
            int Col;
            int iPges = 0;
            int iTime;
            ComboBoxItem oItem;
            PointsData pSPD;
            PointsData pEPD;
            TCXData pSCX;
            TCXData pECX;
            System.Data.DataRow r;
            string sData = "";
            //清空DataTable
            RP_dataSet.Tables["ST_Tab_1"].Clear();
            RP_dataSet.Tables["ST_Tab_1"].Columns.Clear();
            Col = 0;
            // Row 0 is a header whose columns 1 and 2 carry the start and end period labels; data
            // rows start at index 1.
            for (; Col < 6; Col++)
                ST_Tab_1.Columns.Add();
            r = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(r);

            iTime = m_pFun.GetDateTimeType(m_RpCfg, m_RpTCB.BuildingTimesDate);
            // The start and end PointsData come from the selected combo items, so both combo boxes
            // need a selection (SelectedIndex of at least 0).
            oItem = (ComboBoxItem)CmBoxSS.Items[CmBoxSS.SelectedIndex];
            pSPD = (PointsData)oItem.Value;
            oItem = (ComboBoxItem)CmBoxTabE.Items[CmBoxTabE.SelectedIndex];
            pEPD = (PointsData)oItem.Value;
            RP_dataSet.Tables["ST_Tab_1"].Rows[0][1] = m_pFun.GetTablesDateTime(pSPD, iTime) + "(" + pSPD.ThisData.TimesN.ToString() + ")";
            RP_dataSet.Tables["ST_Tab_1"].Rows[0][2] = m_pFun.GetTablesDateTime(pEPD, iTime) + "(" + pEPD.ThisData.TimesN.ToString() + ")";
            // CalculateThisWY is called before the walk, and the columns below read ThisWY from
            // the end list's entries after that call.
            m_pFun.CalculateThisWY(m_RpTCB.BuildingTimesDate, m_RpCurrentPoint, pSPD, pEPD);
            // The start and end node lists are walked in step, and the loop ends when either list
            // runs out.
            pSCX = pSPD.CXNext;
            pECX = pEPD.CXNext;
            while (pECX != null && pSCX != null)
            {
                r = RP_dataSet.Tables["ST_Tab_1"].NewRow();
                RP_dataSet.Tables["ST_Tab_1"].Rows.Add(r);
                sData = "/";
                // SD is written as stored, while every WY-based value below is divided by 1000
                // before the unit factor is applied.
                if (Math.Abs(pECX.ThisData.SD) < 99999999)
                    sData = m_pFun.MyFloatToStr00(pECX.ThisData.SD, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSDUnit], m_RpCfg.ThisCfg.m_iRpSDDot);
                r[0] = sData;
                sData = "/";
                if (Math.Abs(pSCX.ThisData.WY) < 99999999)
                    sData = m_pFun.MyFloatToStr00(pSCX.ThisData.WY / 1000, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot);
                r[1] = sData;
                sData = "/";
                if (Math.Abs(pECX.ThisData.WY) < 99999999)
                    sData = m_pFun.MyFloatToStr00(pECX.ThisData.WY / 1000, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot);
                r[2] = sData;
                sData = "/";
                // Columns 3 to 5 stay "/" when the same period is chosen as start and end.
                if (pSPD != pEPD)
                    if ((Math.Abs(pECX.ThisData.WY) < 99999999) && (Math.Abs(pECX.ThisData.ThisWY) < 99999999))
                        sData = m_pFun.MyFloatToStr00((pECX.ThisData.WY - pECX.ThisData.ThisWY) / 1000, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot);
                r[3] = sData;
                sData = "/";
                if (pSPD != pEPD)
                    if (Math.Abs(pECX.ThisData.ThisWY) < 99999999)
                        sData = m_pFun.MyFloatToStr00(pECX.ThisData.ThisWY / 1000, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                r[4] = sData;
                sData = "/";
                // The rate is ThisWY / (1000 × iThisDays), scaled by m_fSpeedEcof[0] times the
                // settlement unit factor. Example: ThisWY 2.5 with iThisDays 5 gives 2.5 / 5000 =
                // 0.0005 before that scale.
                if (pSPD != pEPD)
                    if (Math.Abs(pECX.ThisData.ThisWY) < 99999999)
                        sData = m_pFun.MyFloatToStr00(pECX.ThisData.ThisWY / (1000 * pEPD.ThisData.iThisDays), m_fSpeedEcof[0] * m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSpeedDot);
                r[5] = sData;
                pSCX = pSCX.Next;//起始
                pECX = pECX.Next;//本次
            }
            m_ExcelBook = m_pFun.GetBooks(m_Excel, saveFileDialog1.FileName);
            m_iTotalPages = GetTotalPages(1, RP_dataSet.Tables["ST_Tab_1"].Rows.Count, 49,1, 2, 12);
            // Each sheet takes 49 data rows starting at index 1, and the header is written again
            // on every sheet. Example: 100 entries give 101 rows, so Row = 1, 50, 99 makes three
            // sheets.
            for (Row = 1; Row < RP_dataSet.Tables["ST_Tab_1"].Rows.Count; Row = Row + 49)
            {
                m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);
                m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);
                iPges++;
                m_TabsSheet.Name = "第" + iPges.ToString() + "页";
                AddTabelPages(m_TabsSheet, iPges.ToString(), m_iTotalPages.ToString(),"A1","E1");
                AddTabelTitle(m_TabsSheet, "A2", "F2");
                AddTabelDate(m_TabsSheet, "E3", "F3", true);
                AddTabelMeasureUnit(m_TabsSheet, "A3", "D3", true);
                AddTabelDataUnit_SCWY1(m_TabsSheet);
                AddTabelNote(m_TabsSheet, "A57", "F57", true);
                AddTabelLeft(m_TabsSheet, "A58", "B58", true);
                AddTabelMiddle(m_TabsSheet, "C58", "D58", true);
                AddTabelRight(m_TabsSheet, "E58", "F58", true);
                m_pFun.AddTabelString(m_TabsSheet, m_RpCurrentProjectNode.Text, "B4", "B4", 0, false);
                m_pFun.AddTabelString(m_TabsSheet, m_pFun.FromBytesToString(m_RpTCB.ThisData.Instrument), "D4", "D4", 0, false);            
                m_pFun.AddTabelString(m_TabsSheet, SetBuildingPointName(m_RpCurrentPointNode), "F4", "F4", 0, false);            
                // Header columns 1 and 2 of row 0 go to sheet columns 2 and 3 on row 6; the data
                // band fills sheet columns 1–6 from row 8.
                m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 1, 2, 0, 1, m_TabsSheet, 2, 6);       
                m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 2, 3, 0, 1, m_TabsSheet, 3, 6);    
                m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 0, 6, Row, Row + 49, m_TabsSheet,1, 8);            
            }
            m_pFun.BookSaveAs(saveFileDialog1.FileName, m_ExcelBook);
        }
        #endregion
        #region 水平位移观测结果汇总表
        private void SetSCWY_Tab_2()
        {
            // Builds a five-column table with two header rows. The columns are SD, end WY, end WY
            // minus ThisWY, ThisWY, and end WY minus start WY, and the headers include the period
            // just before the end.
            int Row;
            int Col;
            int iPges = 0;
            int iTime;
            ComboBoxItem oItem;
            PointsData pSPD = null;
            PointsData pSPBD = null;
            PointsData pEPD = null;
            TCXData pSCX;
            TCXData pECX;
            System.Data.DataRow r;
            string sData = "";
            //清空DataTable
            RP_dataSet.Tables["ST_Tab_1"].Clear();
            RP_dataSet.Tables["ST_Tab_1"].Columns.Clear();
            Col = 0;
            for (; Col < 5; Col++)
                ST_Tab_1.Columns.Add();
            r = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(r);
            // With two header rows, data starts at index 2, which is why the paging loop begins at
            // Row = 2.
            r = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(r);
            iTime = m_pFun.GetDateTimeType(m_RpCfg, m_RpTCB.BuildingTimesDate);
            oItem = (ComboBoxItem)CmBoxSS.Items[CmBoxSS.SelectedIndex];
            pSPD = (PointsData)oItem.Value;
            oItem = (ComboBoxItem)CmBoxTabE.Items[CmBoxTabE.SelectedIndex];
            pEPD = (PointsData)oItem.Value;
            // When start and end differ, the item just before the end selection in CmBoxTabE is
            // taken as the preceding period pSPBD, so the end's SelectedIndex must then be at
            // least 1. When they are equal, pSPBD stays null and row 1 column 2 becomes "/".
            if (pSPD != pEPD)
            {
                oItem = (ComboBoxItem)CmBoxTabE.Items[CmBoxTabE.SelectedIndex-1];
                pSPBD = (PointsData)oItem.Value;
            }
            // "自" prefixes the start-based labels in row 0 and in row 1 column 3; row 1 column 1
            // holds the end label without it.
            RP_dataSet.Tables["ST_Tab_1"].Rows[0][1] ="自"+ m_pFun.GetTablesDateTime(pSPD, iTime) + "(" + pSPD.ThisData.TimesN.ToString() + ")";
            RP_dataSet.Tables["ST_Tab_1"].Rows[0][2] = "自" + m_pFun.GetTablesDateTime(pEPD, iTime) + "(" + pEPD.ThisData.TimesN.ToString() + ")";
            RP_dataSet.Tables["ST_Tab_1"].Rows[1][1] = m_pFun.GetTablesDateTime(pEPD, iTime) + "(" + pEPD.ThisData.TimesN.ToString() + ")";
            if (pSPBD!=null)
            RP_dataSet.Tables["ST_Tab_1"].Rows[1][2] = m_pFun.GetTablesDateTime(pSPBD, iTime) + "(" + pSPBD.ThisData.TimesN.ToString() + ")";
            else
                RP_dataSet.Tables["ST_Tab_1"].Rows[1][2] = "/";
            RP_dataSet.Tables["ST_Tab_1"].Rows[1][3] = "自" + m_pFun.GetTablesDateTime(pSPD, iTime) + "(" + pSPD.ThisData.TimesN.ToString() + ")";
            m_pFun.CalculateThisWY(m_RpTCB.BuildingTimesDate, m_RpCurrentPoint, pSPD, pEPD);
            pSCX = pSPD.CXNext;//起始
            pECX = pEPD.CXNext;//本次
            while (pECX != null && pSCX != null)
            {
                r = RP_dataSet.Tables["ST_Tab_1"].NewRow();
                RP_dataSet.Tables["ST_Tab_1"].Rows.Add(r);
                sData = "/";
                if (Math.Abs(pECX.ThisData.SD) < 99999999)
                    sData = m_pFun.MyFloatToStr00(pECX.ThisData.SD, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSDUnit], m_RpCfg.ThisCfg.m_iRpSDDot);
                r[0] = sData;
                sData = "/";
                if (Math.Abs(pECX.ThisData.WY) < 99999999)
                    sData = m_pFun.MyFloatToStr00(pECX.ThisData.WY / 1000, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot);
                r[1] = sData;
                sData = "/";
                // Columns 2 and 3 are written only when start and end differ and the values pass
                // the 99999999 magnitude test.
                if (pSPD != pEPD)
                    if ((Math.Abs(pECX.ThisData.WY) < 99999999) && (Math.Abs(pECX.ThisData.ThisWY) < 99999999))
                        sData = m_pFun.MyFloatToStr00((pECX.ThisData.WY - pECX.ThisData.ThisWY) / 1000, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot);
                r[2] = sData;
                sData = "/";
                if (pSPD != pEPD)
                    if (Math.Abs(pECX.ThisData.ThisWY) < 99999999)
                        sData = m_pFun.MyFloatToStr00(pECX.ThisData.ThisWY / 1000, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                r[3] = sData;
                sData = "/";
                // Column 4 is the start-to-end change, divided by 1000 after subtraction, and it
                // is not gated on pSPD != pEPD. When both periods are the same, both lists are the
                // same entries, so finite values give zero. Example: end WY 12.0 and start WY 4.5
                // give 7.5 / 1000 = 0.0075.
                if (Math.Abs(pECX.ThisData.WY-pSCX.ThisData.WY) < 99999999)
                    sData = m_pFun.MyFloatToStr00((pECX.ThisData.WY - pSCX.ThisData.WY) / 1000, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                r[4] = sData;
                pSCX = pSCX.Next;//起始
                pECX = pECX.Next;//本次
            }
            // The outline is drawn on the template region A7:G7 before page copies are made.
            DrawABuildingsOutline(comboBoxTableType.SelectedIndex, m_XLTTabsSheet, "A7", "G7");
            m_ExcelBook = m_pFun.GetBooks(m_Excel, saveFileDialog1.FileName);
            // Each sheet takes 25 data rows starting at index 2.
            m_iTotalPages = GetTotalPages(2, RP_dataSet.Tables["ST_Tab_1"].Rows.Count, 25, 1, 2, 12);
            for (Row = 2; Row < RP_dataSet.Tables["ST_Tab_1"].Rows.Count; Row = Row + 25)
            {
                m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);
                m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);
                iPges++;
                m_TabsSheet.Name = "第" + iPges.ToString() + "页";
                AddTabelPages(m_TabsSheet, iPges.ToString(), m_iTotalPages.ToString(),"A1","D1");
                AddTabelTitle(m_TabsSheet, "A2", "G2");
                AddTabelDate(m_TabsSheet, "D3", "G3", true);
                AddTabelMeasureUnit(m_TabsSheet, "A36", "E36", true);
                AddTabelDataUnit_SCWY2(m_TabsSheet);
                AddTabelNote(m_TabsSheet, "A39", "G39", true);
                AddTabelLeft2(m_TabsSheet, "A37", "C37", "A38");
                AddTabelRight2(m_TabsSheet, "D37", "E37", "D38");
                m_pFun.AddTabelString(m_TabsSheet, m_RpCurrentProjectNode.Text, "B4", "B4", 0, false);
                m_pFun.AddTabelString(m_TabsSheet, SetBuildingPointName(m_RpCurrentPointNode), "E4", "E4", 0, false);            
                m_pFun.AddTabelString(m_TabsSheet, m_pFun.FromBytesToString(m_RpTCB.ThisData.Instrument), "G4", "G4", 0, false);
                m_pFun.AddTabelString(m_TabsSheet, m_pFun.SetJDDate(m_RpTCB.ThisData.JDDate), "G5", "G5", 0, false);            
                // Row 0 header cells go to sheet row 5 at columns 2 and 4. Row 1 columns 1–3 go to
                // row 10 at columns 2, 3 and 6. Data columns 0–2 go to sheet columns 1–3, column 3
                // to column 4 and column 4 to column 6, from row 11.
                m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 1, 2, 0, 1, m_TabsSheet, 2, 5);       
                m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 2, 3, 0, 1, m_TabsSheet, 4, 5);
                m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 1, 2, 1, 2, m_TabsSheet, 2, 10);
                m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 2, 3, 1, 2, m_TabsSheet, 3, 10);       
                m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 3, 4, 1, 2, m_TabsSheet, 6, 10);                   
                m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 0, 3, Row, Row + 25, m_TabsSheet, 1, 11);
                m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 3, 4, Row, Row + 25, m_TabsSheet, 4, 11);       
                m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 4, 5, Row, Row + 25, m_TabsSheet, 6, 11);
                if (m_bCanInsertMap)
                    InsertABuildingsOutline(m_TabsSheet);
            }
            m_pFun.BookSaveAs(saveFileDialog1.FileName, m_ExcelBook);
            if (m_bProgramMap)
                DeleteMap();
        }
        #endregion
        #region 水平位移观测结果汇总表
        private void SetSCWY_Tab_3()
        {
            // Builds a four-column table of SD, ThisWY, start-to-end change, and average rate over
            // the days between the two periods. pSPBD is used only for the chart drawn by
            // DrawASCWYline.
            int Row;
            int iPges = 0;
            int iTime;
            ComboBoxItem oItem;
            PointsData pSPD = null;
            PointsData pSPBD = null;
            PointsData pEPD = null;
            TCXData pSCX;
            TCXData pECX;
            System.Data.DataRow r;
            string sData = "";
            //清空DataTable
            RP_dataSet.Tables["ST_Tab_1"].Clear();
            RP_dataSet.Tables["ST_Tab_1"].Columns.Clear();
            // Row serves here as a column counter before it is reused for paging.
            Row = 0;
            for (; Row < 4; Row++)
                ST_Tab_1.Columns.Add();
            // Row 0 is added but not filled. Paging starts at index 1, so it is never written to a
            // sheet.
            r = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(r);
            iTime = m_pFun.GetDateTimeType(m_RpCfg, m_RpTCB.BuildingTimesDate);
            oItem = (ComboBoxItem)CmBoxSS.Items[CmBoxSS.SelectedIndex];
            pSPD = (PointsData)oItem.Value;
            oItem = (ComboBoxItem)CmBoxTabE.Items[CmBoxTabE.SelectedIndex];
            pEPD = (PointsData)oItem.Value;
            if (pSPD != pEPD)
            {
                oItem = (ComboBoxItem)CmBoxTabE.Items[CmBoxTabE.SelectedIndex - 1];
                pSPBD = (PointsData)oItem.Value;
            }
            m_pFun.CalculateThisWY(m_RpTCB.BuildingTimesDate, m_RpCurrentPoint, pSPD, pEPD);
            pSCX = pSPD.CXNext;//起始
            pECX = pEPD.CXNext;//本次
            while (pECX != null && pSCX != null)
            {
                r = RP_dataSet.Tables["ST_Tab_1"].NewRow();
                RP_dataSet.Tables["ST_Tab_1"].Rows.Add(r);
                sData = "/";
                if (Math.Abs(pECX.ThisData.SD) < 99999999)
                    sData = m_pFun.MyFloatToStr00(pECX.ThisData.SD, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSDUnit], m_RpCfg.ThisCfg.m_iRpSDDot);
                r[0] = sData;
                sData = "/";
                // Column 1 is "/" when start and end are the same period or when ThisWY fails the
                // magnitude test.
                if (pSPD != pEPD)
                    if (Math.Abs(pECX.ThisData.ThisWY) < 99999999)
                        sData = m_pFun.MyFloatToStr00(pECX.ThisData.ThisWY / 1000, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                r[1] = sData;
                sData = "/";
                // Column 2 is formatted with no magnitude test, so the "/" set just before is
                // always replaced.
                sData = m_pFun.MyFloatToStr00((pECX.ThisData.WY - pSCX.ThisData.WY) / 1000, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                r[2] = sData;
                sData = "/";
                // The rate uses the iTotalDays difference between end and start and is written
                // only when that difference is positive, so equal periods show "/". Example: a
                // change of 6 over 3 days gives 6 / 3 / 1000 = 0.002 before the m_fSpeedEcof[0]
                // and unit scale.
                if (pEPD.ThisData.iTotalDays - pSPD.ThisData.iTotalDays > 0)
                    sData = m_pFun.MyFloatToStr00(m_fSpeedEcof[0] * (pECX.ThisData.WY - pSCX.ThisData.WY) / (pEPD.ThisData.iTotalDays - pSPD.ThisData.iTotalDays) / 1000, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSpeedDot);
                r[3] = sData;
                pSCX = pSCX.Next;//起始
                pECX = pECX.Next;//本次
            }
            // The chart is drawn on the template region E7:H41 from the start, preceding and end
            // periods before any page copies are made.
            DrawASCWYline(pSPD, pSPBD, pEPD, 0, comboBoxTableType.SelectedIndex, m_XLTTabsSheet, "E7", "H41");
            m_ExcelBook = m_pFun.GetBooks(m_Excel, saveFileDialog1.FileName);
            // Each sheet takes 34 data rows starting at index 1.
            m_iTotalPages = GetTotalPages(1, RP_dataSet.Tables["ST_Tab_1"].Rows.Count, 34, 1, 2, 12);
            for (Row = 1; Row < RP_dataSet.Tables["ST_Tab_1"].Rows.Count; Row = Row + 34)
            {
                m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);
                m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);
                iPges++;
                m_TabsSheet.Name = "第" + iPges.ToString() + "页";
                AddTabelPages(m_TabsSheet, iPges.ToString(), m_iTotalPages.ToString(), "A1", "F1");
                sData = SetBuildingPointName(m_RpCurrentPointNode);
                m_pFun.AddTabelString(m_TabsSheet, sData, "A3", "C3", 1, false);
                m_pFun.AddTabelString(m_TabsSheet, m_RpCurrentProjectNode.Text, "A4", "E4", 1, false);
                // Passes the text "n" and the end period's number to ReplaceCellString for range
                // D3:H3.
                m_pFun.ReplaceCellString(m_TabsSheet, "D3", "H3", "n", pEPD.ThisData.TimesN.ToString());
                m_pFun.AddTabelString(m_TabsSheet, m_pFun.GetTablesDateTime(pEPD, iTime), "A6", "E6", 1, false);
                AddTabelTitle(m_TabsSheet, "A2", "H2");
                AddTabelMeasureUnit(m_TabsSheet, "D44", "H44", true);
                AddTabelDataUnit_SCWY3(m_TabsSheet);
                AddTabelNote(m_TabsSheet, "A43", "H43", true);
                AddTabelLeft(m_TabsSheet, "A5", "C5", true);
                AddTabelMiddle(m_TabsSheet, "D5", "E5", true);
                AddTabelRight(m_TabsSheet, "F5", "H5", true);
                // All four data columns go to sheet columns 1–4 from row 8.
                m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 0, 4, Row, Row + 34, m_TabsSheet, 1, 8);
                if (m_bCanInsertMap)
                    InsertABuildingsOutline(m_TabsSheet);
            }
            // The book is saved after the last page; DeleteMap follows only when m_bProgramMap is
            // set.
            m_pFun.BookSaveAs(saveFileDialog1.FileName, m_ExcelBook);
            if (m_bProgramMap)
                DeleteMap();
        }
        #endregion
    }
}
