/*
 * Fills the form's ST_Tab_1 DataTable with two header rows and one row per selected child point of
 * m_RpTCBNode, then copies it into pages of the Excel workbook built from the template sheet
 * m_XLTTabsSheet, 16 data rows per page, and saves the workbook. SetLF_Tab_2 builds five columns
 * and SetLF_Tab_3 builds six, adding a column for fTotalS on its own. Both read shared form state:
 * the start, end and last measurement records, m_pDetailRES (refilled per point by
 * GetPointsDataDetailOfATime16), and unit settings in m_RpCfg. They overwrite m_bAddedPoint,
 * m_iRepaired, m_ExcelBook, m_TabsSheet and m_iTotalPages. If the point named "长度" exists and is
 * selected, it gets a row reserved right after the headers.
 */
using System;
using System.Data.SqlTypes;
using System.Windows.Forms;
using System.Data;
using MySql.Data.MySqlClient;
using Excel = Microsoft.Office.Interop.Excel;

namespace Settlement10x
{
    public partial class  ReportTablesForm : Form
    {
        private void SetLF_Tab_2()
        {
            int i;
            int cc =0;
            int e;
            SettlementPoints pSettlePoint;
            DataRow pRow;
            DataRow pHeightRows = null;

            TreeNode pNode;
            string strText = "";

            // Both rows and columns are cleared, because the other report layouts reuse this table
            // with a different column count.
            this.RP_dataSet.Tables["ST_Tab_1"].Clear();
            this.RP_dataSet.Tables["ST_Tab_1"].Columns.Clear();

            // Column use in this layout: 0 point name, 1 height, 2 change for this period, 3
            // current length or width, 4 remarks.
            for (i = 0; i < 5; i++)
                ST_Tab_1.Columns.Add();

            // Rows 0 and 1 are header rows that hold the period captions. Point rows therefore
            // start at index 2, which is where the page loop below starts.
            pRow = this.RP_dataSet.Tables["ST_Tab_1"].NewRow();
            this.RP_dataSet.Tables["ST_Tab_1"].Rows.Add(pRow);

            pRow = this.RP_dataSet.Tables["ST_Tab_1"].NewRow();
            this.RP_dataSet.Tables["ST_Tab_1"].Rows.Add(pRow);

            // e selects the date-time format used by every GetTablesDateTime call in this method,
            // including the one in the remarks.
            e = m_pFun.GetDateTimeType(m_RpCfg, m_RpTCB.BuildingTimesDate);
            this.RP_dataSet.Tables["ST_Tab_1"].Rows[0][1] = m_pFun.GetTablesDateTime(m_pTimesSStartTD, e) + "(" +m_pTimesSStartTD.ThisTD.TimesN.ToString()+")";
            this.RP_dataSet.Tables["ST_Tab_1"].Rows[1][1] = m_pFun.GetTablesDateTime(m_pTimesToTD, e)+"("+m_pTimesToTD.ThisTD.TimesN.ToString()+")";
            
            // Without a previous measurement there is no "since last time" reference, so the
            // caption shows "/".
            if (m_pLastTimesData!=null)
                this.RP_dataSet.Tables["ST_Tab_1"].Rows[1][2] = "自" + m_pFun.GetTablesDateTime(m_pLastTimesData,e)+"("+m_pLastTimesData.ThisTD.TimesN.ToString()+")";
            else this.RP_dataSet.Tables["ST_Tab_1"].Rows[1][2] = "/";

            this.RP_dataSet.Tables["ST_Tab_1"].Rows[1][3] = "自" + m_pFun.GetTablesDateTime(m_pTimesSStartTD,e)+"("+m_pTimesSStartTD.ThisTD.TimesN.ToString()+")";


            // Reserving this row before the loop keeps the "长度" point at index 2, ahead of all
            // other points, whatever its position among the tree nodes.
            pSettlePoint = m_pFun.GetASettlementPoints(m_RpTCB, "长度");
            if (pSettlePoint != null)
            {
                // The selection rule is the same one used in the loop. A "长度" node that passes it
                // there finds pHeightRows already allocated.
                if (checkBoxAllPoint.Checked == true || pSettlePoint.ThisData.Checked==7)
                {

                    pHeightRows = this.RP_dataSet.Tables["ST_Tab_1"].NewRow();
                    this.RP_dataSet.Tables["ST_Tab_1"].Rows.Add(pHeightRows);
                }
            }

            // Only the direct children of m_RpTCBNode are visited, in tree order, and the table
            // rows follow that order.
            pNode = m_RpTCBNode.FirstNode;
            while (pNode != null)
            {
                pSettlePoint = (SettlementPoints)pNode.Tag;
                if (checkBoxAllPoint.Checked == true || pSettlePoint.ThisData.Checked==7)
                {
                    // The label shows which point is being processed. Refresh repaints it at once,
                    // because this loop does not return to the message loop until it ends.
                    label11.Text = pNode.Text;
                    label11.Refresh();
                    if (pNode.Text == "长度") pRow = pHeightRows;
                    else
                    {
                        pRow = this.RP_dataSet.Tables["ST_Tab_1"].NewRow();
                        this.RP_dataSet.Tables["ST_Tab_1"].Rows.Add(pRow);
                    }

                    m_bAddedPoint = false;
                    // Refills m_pDetailRES for this point across the start and end times. Below,
                    // slot 0 is read as the point's first record (TimesN -1 when there is none)
                    // and slot 1 as its latest record. The returned count is shown in the remarks
                    // as repairs.
                    m_iRepaired = m_pFun.GetPointsDataDetailOfATime16(m_pDetailRES, m_pTimesSStartTD.ThisTD.ymdhm,
                        m_pTimesToTD.ThisTD.ymdhm, pSettlePoint,m_RpTCB.BuildingTimesDate);

                    strText = SetBuildingPointName(pNode);
                    // Each value cell defaults to "/". It is replaced only when the data passes
                    // the checks before it.
                    pRow[0] = strText; strText = "/";

                    // Values are printed only when slot 1 is the end measurement itself, so a
                    // point not measured at that time shows "/". Magnitudes of 9.999999e7 or more
                    // are treated as no value. Height uses the height unit and decimal settings;
                    // the later columns use the settlement ones.
                    if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)
                        if (Math.Abs(m_pDetailRES[1].ThisData.fHeight) < 9.999999e7)
                        strText = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fHeight / 1000, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot);
                    pRow[1] = strText; strText = "/";

                    // This is a reference comparison: when start and end are the same record
                    // object there is no period change to show. A true bThisS prints fThisS with
                    // the m_sRepairKH suffix. Otherwise fThisSubS is printed if it is in range.
                    if (m_pTimesSStartTD != m_pTimesToTD)
                        if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)
                            if (m_pDetailRES[1].ThisData.bThisS==true)
                            {
                                strText = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisS / 1000,
                                    m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot)+m_sRepairKH;
                            }
                            else if (Math.Abs(m_pDetailRES[1].ThisData.fThisSubS) < 9.999999e7)
                            strText = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisSubS / 1000,
                                m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                    pRow[2] = strText; strText = "/";

                    // For the "长度" point the current fHeight is printed. For other points the
                    // cumulative change is added to the base value fData: for example, fTotalS 1.5
                    // and fData 200 give 201.5, which is divided by 1000 to 0.2015 and then scaled
                    // to the settlement unit.
                    if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)
                        if (pNode.Text == "长度")
                        {
                            if (Math.Abs(m_pDetailRES[1].ThisData.fHeight) < 9.999999e7) strText = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fHeight/1000, 
                                m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                        }
                        else if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 9.999999e7) strText = m_pFun.MyFloatToStr00((m_pDetailRES[1].ThisData.fTotalS+
                            pSettlePoint.ThisData.fData) /1000, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                    pRow[3] = strText; strText = "";

                    // The remarks open with the initial value, but only if a first record exists:
                    // the first record's height for "长度", and the point's fData for the others,
                    // followed by the unit label.
                    if (m_pDetailRES[0].ThisData.TimesN != -1)
                        if (pNode.Text == "长度")
                            strText = "初始长度" + m_pFun.MyFloatToStr00(m_pDetailRES[0].ThisData.fHeight / 1000,
                                m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot) +
                                "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit]+")";
                        else
                            strText = "初始宽度" + m_pFun.MyFloatToStr00(pSettlePoint.ThisData.fData / 1000,
                                m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot) +
                                "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit]+")";

                    // A point whose first record is not the report's start period is marked with
                    // m_cAdded, followed by that record's time and number. This check is guarded
                    // only by the fTotalS range, not by TimesN being -1.
                    if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 9.999999e7)
                        if (m_pDetailRES[0].ThisData.TimesN != m_pTimesSStartTD.ThisTD.TimesN)
                            strText = strText + "*" + this.m_cAdded + "*首期" + m_pFun.GetTablesDateTime(m_pDetailRES[0], e)+"("+m_pDetailRES[0].ThisData.TimesN.ToString()+")";

                    if (m_iRepaired > 0)
                        strText = strText + "*" + this.m_sRepair + "(" + m_iRepaired.ToString() + ")";

                    pRow[4] = strText;
                }

                pNode = pNode.NextNode;
            }


            // The outline is drawn on the template before any page is copied from it.
            DrawABuildingsOutline(comboBoxTableType.SelectedIndex, this.m_XLTTabsSheet, "A7", "F7");
            m_ExcelBook = m_pFun.GetBooks(m_Excel, this.saveFileDialog1.FileName);

            // The page count is shown as the page total in each sheet header.
            m_iTotalPages = this.GetTotalPages(2, this.RP_dataSet.Tables["ST_Tab_1"].Rows.Count, 16, 1, 2, 12);

            // Each pass prints rows i to i+16. For example, 2 header rows and 35 point rows give i
            // = 2, 18 and 34, so three pages, the last with 3 rows. If no point is selected the
            // loop does not run, and the workbook is saved with no pages added.
            for (i = 2; i < this.RP_dataSet.Tables["ST_Tab_1"].Rows.Count; i += 16)
            {
                // Each page is a fresh copy of the template, placed after the current last sheet.
                m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);
                m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);

                cc++;
                m_TabsSheet.Name = "第" + cc.ToString() + "页";

                this.AddTabelPages(m_TabsSheet, cc.ToString(), m_iTotalPages.ToString(), "A1", "D1");
                this.AddTabelTitle(m_TabsSheet, "A2", "F2");
                this.AddTabelDate(m_TabsSheet, "D3", "F3", true);
                this.AddTabelMeasureUnit(m_TabsSheet, "A26", "E26", true);
                // The column caption shows both quantities only when the "长度" row was reserved.
                if (pHeightRows == null)
                    m_TabsSheet.Cells[8, 4] = "宽度";
                else m_TabsSheet.Cells[8, 4] = "长度/宽度";
                    this.AddTabelDataUnit_LF2(m_TabsSheet);
                this.AddTabelNote(m_TabsSheet, "A29", "F29", true);
                this.AddTabelLeft2(m_TabsSheet, "A27", "B27", "A28");
                this.AddTabelRight2(m_TabsSheet, "C27", "E27", "C28");

               
                m_pFun.AddTabelString(m_TabsSheet,m_RpCurrentProjectNode.Text, "B4", "B4", 0, false);
                m_pFun.AddTabelString(m_TabsSheet,m_pFun.FromBytesToString(m_RpTCB.ThisData.Instrument), "D4", "D4", 0, false);
                m_pFun.AddTabelString(m_TabsSheet, m_pFun.SetJDDate(m_RpTCB.ThisData.JDDate), "F4", "F4", 0, false);

                // The first two calls copy the header captions from rows 0 and 1. The next two
                // copy this page's slice of point rows: columns 0–3 go to one block, and the
                // remarks column goes to its own position.
                m_pFun.SetDataSetTableToSheetCells(this.RP_dataSet.Tables["ST_Tab_1"], 1, 2, 0, 1, m_TabsSheet, 2, 5);
                m_pFun.SetDataSetTableToSheetCells(this.RP_dataSet.Tables["ST_Tab_1"], 1, 4, 1, 2, m_TabsSheet, 2, 9);
               
                m_pFun.SetDataSetTableToSheetCells(this.RP_dataSet.Tables["ST_Tab_1"], 0, 4, i, i + 16, m_TabsSheet, 1, 10);
                m_pFun.SetDataSetTableToSheetCells(this.RP_dataSet.Tables["ST_Tab_1"], 4, 5, i, i + 16, m_TabsSheet, 6, 10);

                if (this.m_bCanInsertMap == true)
                    this.InsertABuildingsOutline(m_TabsSheet);
            }

            // The book is saved once, after all pages exist. Only then is the generated map
            // removed, when m_bProgramMap is set.
            m_pFun.BookSaveAs(this.saveFileDialog1.FileName, this.m_ExcelBook);
            if (this.m_bProgramMap == true)
                this.DeleteMap();
        }
        /// <summary>
        /// Builds the six-column form of the same report. Column 3 holds the cumulative change
        /// fTotalS, column 4 the current length or width, and column 5 the remarks.
        /// </summary>
        private void SetLF_Tab_3()
        {
            int i;
            int cc = 0;
            int e;
            SettlementPoints pSettlePoint;
            DataRow pRow;
            DataRow pHeightRows = null;

            TreeNode pNode;
            string strText = "";

            this.RP_dataSet.Tables["ST_Tab_1"].Clear();
            this.RP_dataSet.Tables["ST_Tab_1"].Columns.Clear();

            // Six columns: one more than SetLF_Tab_2, for the separate cumulative-change value.
            for (i = 0; i < 6; i++)
                ST_Tab_1.Columns.Add();

            pRow = this.RP_dataSet.Tables["ST_Tab_1"].NewRow();
            this.RP_dataSet.Tables["ST_Tab_1"].Rows.Add(pRow);

            pRow = this.RP_dataSet.Tables["ST_Tab_1"].NewRow();
            this.RP_dataSet.Tables["ST_Tab_1"].Rows.Add(pRow);

            e = m_pFun.GetDateTimeType(m_RpCfg, m_RpTCB.BuildingTimesDate);
            this.RP_dataSet.Tables["ST_Tab_1"].Rows[0][1] = m_pFun.GetTablesDateTime(m_pTimesSStartTD, e) + "(" + m_pTimesSStartTD.ThisTD.TimesN.ToString() + ")";
            this.RP_dataSet.Tables["ST_Tab_1"].Rows[1][1] = m_pFun.GetTablesDateTime(m_pTimesToTD, e) + "(" + m_pTimesToTD.ThisTD.TimesN.ToString() + ")";

            if (m_pLastTimesData != null)
                this.RP_dataSet.Tables["ST_Tab_1"].Rows[1][2] = "自" + m_pFun.GetTablesDateTime(m_pLastTimesData, e) + "(" + m_pLastTimesData.ThisTD.TimesN.ToString() + ")";
            else this.RP_dataSet.Tables["ST_Tab_1"].Rows[1][2] = "/";

            this.RP_dataSet.Tables["ST_Tab_1"].Rows[1][3] = "自" + m_pFun.GetTablesDateTime(m_pTimesSStartTD, e) + "(" + m_pTimesSStartTD.ThisTD.TimesN.ToString() + ")";


            // As in SetLF_Tab_2, the selected "长度" point gets row index 2 before any other point
            // is added.
            pSettlePoint = m_pFun.GetASettlementPoints(m_RpTCB, "长度");
            if (pSettlePoint != null)
            {
                if (checkBoxAllPoint.Checked == true || pSettlePoint.ThisData.Checked==7)
                {

                    pHeightRows = this.RP_dataSet.Tables["ST_Tab_1"].NewRow();
                    this.RP_dataSet.Tables["ST_Tab_1"].Rows.Add(pHeightRows);
                }
            }

            pNode = m_RpTCBNode.FirstNode;
            while (pNode != null)
            {
                pSettlePoint = (SettlementPoints)pNode.Tag;
                if (checkBoxAllPoint.Checked == true || pSettlePoint.ThisData.Checked==7)
                {
                    label11.Text = pNode.Text;
                    label11.Refresh();
                    // The "长度" node writes into the reserved row; every other selected node
                    // appends a new one.
                    if (pNode.Text == "长度") pRow = pHeightRows;
                    else
                    {
                        pRow = this.RP_dataSet.Tables["ST_Tab_1"].NewRow();
                        this.RP_dataSet.Tables["ST_Tab_1"].Rows.Add(pRow);
                    }

                    m_bAddedPoint = false;
                    m_iRepaired = m_pFun.GetPointsDataDetailOfATime16(m_pDetailRES, m_pTimesSStartTD.ThisTD.ymdhm,
                        m_pTimesToTD.ThisTD.ymdhm, pSettlePoint, m_RpTCB.BuildingTimesDate);

                    strText = SetBuildingPointName(pNode);
                    pRow[0] = strText; strText = "/";

                    if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)
                        if (Math.Abs(m_pDetailRES[1].ThisData.fHeight) < 9.999999e7)
                            strText = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fHeight / 1000, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot);
                    pRow[1] = strText; strText = "/";

                    // Period change: empty unless start and end are different records and slot 1
                    // is the end measurement. A true bThisS uses fThisS plus the m_sRepairKH
                    // suffix; otherwise fThisSubS is used.
                    if (m_pTimesSStartTD != m_pTimesToTD)
                        if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)
                            if (m_pDetailRES[1].ThisData.bThisS == true)
                            {
                                strText = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisS / 1000,
                                    m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot) + m_sRepairKH;
                            }
                            else if (Math.Abs(m_pDetailRES[1].ThisData.fThisSubS) < 9.999999e7)
                                strText = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisSubS / 1000,
                                    m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                    pRow[2] = strText; strText = "/";

                    // The cumulative change is printed on its own here, without the base value
                    // fData, scaled from thousandths by the settlement unit.
                    if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)
                        if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 9.999999e7)
                            strText = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fTotalS / 1000, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                    pRow[3] = strText; strText = "/";

                    // The current length or width goes in column 4. "长度" prints fHeight, and other
                    // points print fTotalS + fData. Both branches are guarded by the fTotalS
                    // range.
                    if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)
                        if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 9.999999e7)
                            if (pNode.Text == "长度")
                                strText = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fHeight / 1000, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                            else strText = m_pFun.MyFloatToStr00((m_pDetailRES[1].ThisData.fTotalS + pSettlePoint.ThisData.fData) / 1000, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);

                    pRow[4] = strText; strText = "";

                    // Remarks follow the same rules as SetLF_Tab_2: initial value, the m_cAdded
                    // mark when the first record is not the start period, and the repair count.
                    if (m_pDetailRES[0].ThisData.TimesN != -1)
                        if (pNode.Text == "长度")
                            strText = "初始长度" + m_pFun.MyFloatToStr00(m_pDetailRES[0].ThisData.fHeight / 1000,
                                m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot) +
                                "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                        else
                            strText = "初始宽度" + m_pFun.MyFloatToStr00(pSettlePoint.ThisData.fData / 1000,
                                m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot) +
                                "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";

                    if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 9.999999e7)
                        if (m_pDetailRES[0].ThisData.TimesN != m_pTimesSStartTD.ThisTD.TimesN)
                            strText = strText + "*" + this.m_cAdded + "*首期" + m_pFun.GetTablesDateTime(m_pDetailRES[0], e) + "(" + m_pDetailRES[0].ThisData.TimesN.ToString() + ")";

                    if (m_iRepaired > 0)
                        strText = strText + "*" + this.m_sRepair + "(" + m_iRepaired.ToString() + ")";

                    pRow[5] = strText;
                }

                pNode = pNode.NextNode;
            }


            DrawABuildingsOutline(comboBoxTableType.SelectedIndex, this.m_XLTTabsSheet, "A7", "F7");
            m_ExcelBook = m_pFun.GetBooks(m_Excel, this.saveFileDialog1.FileName);

            // Same page arithmetic as SetLF_Tab_2: 16 point rows per page, starting after the two
            // header rows.
            m_iTotalPages = this.GetTotalPages(2, this.RP_dataSet.Tables["ST_Tab_1"].Rows.Count, 16, 1, 2, 12);

            for (i = 2; i < this.RP_dataSet.Tables["ST_Tab_1"].Rows.Count; i += 16)
            {
                m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);
                m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);

                cc++;
                m_TabsSheet.Name = "第" + cc.ToString() + "页";

                this.AddTabelPages(m_TabsSheet, cc.ToString(), m_iTotalPages.ToString(), "A1", "D1");
                this.AddTabelTitle(m_TabsSheet, "A2", "F2");
                this.AddTabelDate(m_TabsSheet, "D3", "F3", true);
                this.AddTabelMeasureUnit(m_TabsSheet, "A26", "E26", true);
                // The width caption sits one column further right than in SetLF_Tab_2, because of
                // the extra column.
                if (pHeightRows == null)
                    m_TabsSheet.Cells[8, 5] = "宽度";
                else m_TabsSheet.Cells[8, 5] = "长度/宽度";
                this.AddTabelDataUnit_LF3(m_TabsSheet);
                this.AddTabelNote(m_TabsSheet, "A29", "F29", true);
                this.AddTabelLeft2(m_TabsSheet, "A27", "B27", "A28");
                this.AddTabelRight2(m_TabsSheet, "C27", "E27", "C28");


                m_pFun.AddTabelString(m_TabsSheet, m_RpCurrentProjectNode.Text, "B4", "B4", 0, false);
                m_pFun.AddTabelString(m_TabsSheet, m_pFun.FromBytesToString(m_RpTCB.ThisData.Instrument), "D4", "D4", 0, false);
                m_pFun.AddTabelString(m_TabsSheet, m_pFun.SetJDDate(m_RpTCB.ThisData.JDDate), "F4", "F4", 0, false);

                m_pFun.SetDataSetTableToSheetCells(this.RP_dataSet.Tables["ST_Tab_1"], 1, 2, 0, 1, m_TabsSheet, 2, 5);
                m_pFun.SetDataSetTableToSheetCells(this.RP_dataSet.Tables["ST_Tab_1"], 1, 4, 1, 2, m_TabsSheet, 2, 9);

                // All six columns of this page's row slice are copied in a single call, remarks
                // included.
                m_pFun.SetDataSetTableToSheetCells(this.RP_dataSet.Tables["ST_Tab_1"], 0, 6, i, i + 16, m_TabsSheet, 1, 10);

                if (this.m_bCanInsertMap == true)
                    this.InsertABuildingsOutline(m_TabsSheet);
            }

            // Saved once after every page is built. DeleteMap runs only when m_bProgramMap is set.
            m_pFun.BookSaveAs(this.saveFileDialog1.FileName, this.m_ExcelBook);
            if (this.m_bProgramMap == true)
                this.DeleteMap();
        }
    }
}
