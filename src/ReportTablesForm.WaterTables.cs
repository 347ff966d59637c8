/*
 * Fills the shared ST_Tab_1 table of RP_dataSet with one row of formatted text per selected
 * settlement point. It then copies that table, page by page, into sheets cloned from
 * m_XLTTabsSheet and saves the workbook under the name chosen in saveFileDialog1. Each method
 * walks the children of m_RpTCBNode in order and refills m_pDetailRES for each point through
 * GetPointsDataDetailOfATime16, covering the start to end period. Index 0 of m_pDetailRES feeds
 * the first-period values and index 1 the latest ones, and any value whose magnitude reaches
 * 1.0E+08 is written as "/". SetSW_Tab_2 writes five columns under two date header rows.
 * SetSW_Tab_3 and SetSW_Tab_4 write a nine-column table that differs in rows per page, the
 * first-period note and the building outline picture.
 */
namespace Settlement10x
{
    using MySql.Data.MySqlClient;
    using System;
    using System.Data;
    using System.Windows.Forms;
    using Excel = Microsoft.Office.Interop.Excel;

    /// <summary>
    /// 报表表格输出
    /// </summary>
    public partial class ReportTablesForm : Form
    {
        /// <summary>
        /// 生成水准表
        /// </summary>
        private void SetSW_Tab_2()
        {
            // Builds the multi-point table. Rows 0 and 1 carry the start and end period labels,
            // every later row is one point, and pages hold 16 points each. m_pTimesSStartTD and
            // m_pTimesToTD are dereferenced without checks, so both must be set before the call;
            // m_pLastTimesData may be null.
            int num = 0;
            int num3 = 0;
            SettlementPoints tag = null;
            TreeNode nextNode = this.m_RpTCBNode.FirstNode;
            string str = "";
            // Clearing both rows and columns lets every report type reuse the same table; this
            // method rebuilds it with five columns.
            this.RP_dataSet.Tables["ST_Tab_1"].Clear();
            this.RP_dataSet.Tables["ST_Tab_1"].Columns.Clear();
            for (num = 0; num < 5; num++)
            {
                this.ST_Tab_1.Columns.Add();
            }
            // Two header rows are added before any point row, so point data begins at row index 2,
            // which GetTotalPages and the paging loop below both rely on.
            DataRow row = this.RP_dataSet.Tables["ST_Tab_1"].NewRow();
            this.RP_dataSet.Tables["ST_Tab_1"].Rows.Add(row);
            row = this.RP_dataSet.Tables["ST_Tab_1"].NewRow();
            this.RP_dataSet.Tables["ST_Tab_1"].Rows.Add(row);
            // iSecond is the date style passed to every GetTablesDateTime call in this method, so
            // all dates on the sheet share one format.
            int iSecond = this.m_pFun.GetDateTimeType(this.m_RpCfg, this.m_RpTCB.BuildingTimesDate);
            //--起始日期
            this.RP_dataSet.Tables["ST_Tab_1"].Rows[0][1] = this.m_pFun.GetTablesDateTime(this.m_pTimesSStartTD, iSecond) + "(" + this.m_pTimesSStartTD.ThisTD.TimesN.ToString() + ")";
            //--终止日期
            this.RP_dataSet.Tables["ST_Tab_1"].Rows[1][1] = this.m_pFun.GetTablesDateTime(this.m_pTimesToTD, iSecond) + "(" + this.m_pTimesToTD.ThisTD.TimesN.ToString() + ")";
            // Row 1 column 2 names the period that the per-period settlement is compared from;
            // with no previous period it shows a slash instead.
            if (this.m_pLastTimesData != null)
            {
                this.RP_dataSet.Tables["ST_Tab_1"].Rows[1][2] = "自" + this.m_pFun.GetTablesDateTime(this.m_pLastTimesData, iSecond) + "(" + this.m_pLastTimesData.ThisTD.TimesN.ToString() + ")";
            }
            else
            {
                this.RP_dataSet.Tables["ST_Tab_1"].Rows[1][2] = "/";
            }
            // Row 1 column 3 always names the start period, since the cumulative column is counted
            // from it.
            this.RP_dataSet.Tables["ST_Tab_1"].Rows[1][3] = "自" + this.m_pFun.GetTablesDateTime(this.m_pTimesSStartTD, iSecond) + "(" + this.m_pTimesSStartTD.ThisTD.TimesN.ToString() + ")";


            // Visits sibling nodes from the first child of m_RpTCBNode; each node's Tag is cast to
            // SettlementPoints, so a node carrying any other Tag type throws here.
            while (nextNode != null)
            {
                //取得节点
                tag = (SettlementPoints)nextNode.Tag;
                // A point is reported when the all-points box is ticked or its Checked field
                // equals 7; any other point adds no row at all.
                if (this.checkBoxAllPoint.Checked || tag.ThisData.Checked == 7)
                {
                    //显示正在处理的点名
                    this.label11.Text = nextNode.Text;
                    // Refresh repaints the label at once so the current point name shows while
                    // this loop keeps the UI thread busy.
                    this.label11.Refresh();
                    //添加空行
                    row = this.RP_dataSet.Tables["ST_Tab_1"].NewRow();
                    // The row is attached to the table before its cells are set; the assignments
                    // below still land in the table because they write into this same attached row
                    // object.
                    this.RP_dataSet.Tables["ST_Tab_1"].Rows.Add(row);

                    // Per-point state: m_bAddedPoint is reset before the lookup, and m_iRepaired
                    // keeps the lookup's return value, which the note shows when above zero.
                    this.m_bAddedPoint = false;
                    this.m_iRepaired = this.m_pFun.GetPointsDataDetailOfATime16(this.m_pDetailRES, this.m_pTimesSStartTD.ThisTD.ymdhm, this.m_pTimesToTD.ThisTD.ymdhm, tag, this.m_RpTCB.BuildingTimesDate);
                    //点名
                    str = this.SetBuildingPointName(nextNode);
                    row[0] = str;
                    //本期高程
                    str = "/";
                    // Height is shown only when the latest record belongs to the end period and
                    // its magnitude is below 1.0E+08; a point not measured in the end period shows
                    // a slash.
                    if (((ulong)this.m_pDetailRES[1].ThisData.TimesN) == ((ulong)this.m_pTimesToTD.ThisTD.TimesN))
                        if (Math.Abs((double)this.m_pDetailRES[1].ThisData.fHeight) < 1.0E+08)
                            str = this.m_pFun.MyFloatToStr00(this.m_pDetailRES[1].ThisData.fHeight, this.m_pFun.fUnitParameter[this.m_RpCfg.ThisCfg.m_iRpHeightUnit], this.m_RpCfg.ThisCfg.m_iRpHeightDot);
                    row[1] = str;

                    //本次沉降
                    str = "/";
                    //和上期比较
                    if (!ReferenceEquals(this.m_pTimesSStartTD, this.m_pTimesToTD))
                        if (((ulong)this.m_pDetailRES[1].ThisData.TimesN) == ((ulong)this.m_pTimesToTD.ThisTD.TimesN))
                            if (this.m_pDetailRES[1].ThisData.bThisS)
                            {
                                str = this.m_pFun.MyFloatToStr00(this.m_pDetailRES[1].ThisData.fThisS / 1000, this.m_pFun.fUnitParameter[this.m_RpCfg.ThisCfg.m_iRpSettleUnit], this.m_RpCfg.ThisCfg.m_iRpSettleDot);
                                str = str + this.m_sRepairKH;
                            }
                            else if (Math.Abs(this.m_pDetailRES[1].ThisData.fThisSubS) < 1.0E+08)
                                str = this.m_pFun.MyFloatToStr00(this.m_pDetailRES[1].ThisData.fThisSubS, this.m_pFun.fUnitParameter[this.m_RpCfg.ThisCfg.m_iRpSettleUnit], this.m_RpCfg.ThisCfg.m_iRpSettleDot);
                    row[2] = str;
                    //--最近累计
                    str = "/";
                    // Cumulative settlement uses the same end-period and magnitude checks as the
                    // height column, so both columns go blank together for a point missing from
                    // the end period.
                    if (((ulong)this.m_pDetailRES[1].ThisData.TimesN) == ((ulong)this.m_pTimesToTD.ThisTD.TimesN))
                        if (Math.Abs(this.m_pDetailRES[1].ThisData.fTotalS) < 1.0E+08)
                        {
                            str = this.m_pFun.MyFloatToStr00(this.m_pDetailRES[1].ThisData.fTotalS, this.m_pFun.fUnitParameter[this.m_RpCfg.ThisCfg.m_iRpSettleUnit], this.m_RpCfg.ThisCfg.m_iRpSettleDot);
                        }
                    row[3] = str;
                    //--注释
                    //--输出孔口高程
                    str = "孔口高程:" + this.m_pFun.MyFloatToStr00(tag.ThisData.fData, this.m_pFun.fUnitParameter[this.m_RpCfg.ThisCfg.m_iRpHeightUnit], this.m_RpCfg.ThisCfg.m_iRpHeightDot) + "(" + this.m_pFun.charUnit[this.m_RpCfg.ThisCfg.m_iRpHeightUnit] + ") ";
                    //--加了新点
                    if (Math.Abs(this.m_pDetailRES[1].ThisData.fTotalS) < 1.0E+08)
                        if (!((ulong)this.m_pDetailRES[0].ThisData.TimesN == (ulong)this.m_pTimesSStartTD.ThisTD.TimesN))
                            str = str + "*" + this.m_cAdded + "*首期" + this.m_pFun.GetTablesDateTime(this.m_pDetailRES[0], iSecond) + "(" + this.m_pDetailRES[0].ThisData.TimesN.ToString() + ")";
                    //--更换组件
                    if (this.m_iRepaired > 0)
                        str = str + "*" + this.m_sRepair + "(" + this.m_iRepaired.ToString() + ")";
                    // The note joins several parts. It starts with the collar height and its unit
                    // symbol. It adds the m_cAdded marker and the first period's date and number
                    // when the first record's period differs from the start period and a
                    // cumulative value exists. It ends with the repair count when m_iRepaired is
                    // above zero.
                    row[4] = str;
                }
                // Only siblings are followed, so nodes nested under a point are never visited.
                nextNode = nextNode.NextNode;
            }
            //--绘制建筑物轮廓图
            this.DrawABuildingsOutline(this.comboBoxTableType.SelectedIndex, this.m_XLTTabsSheet, "A7", "F7");
            // The outline has just been drawn on the template sheet, before any page is copied
            // from it; GetBooks returns the workbook tied to the chosen file name.
            this.m_ExcelBook = this.m_pFun.GetBooks(this.m_Excel, this.saveFileDialog1.FileName);
            num3 = 0;
            // The page count uses the same first data row (2) and page size (16) as the loop
            // below; the remaining arguments go to GetTotalPages as they stand.
            this.m_iTotalPages = this.GetTotalPages(2, this.RP_dataSet.Tables["ST_Tab_1"].Rows.Count, 16, 1, 2, 12);
            // Each pass covers 16 point rows starting at num. Example: 35 table rows hold points
            // at indices 2 to 34, so num takes 2, 18 and 34, giving three sheets, the last with
            // one point. With no selected point Count is 2, the loop never runs and no page is
            // added before saving.
            for (num = 2; num < this.RP_dataSet.Tables["ST_Tab_1"].Rows.Count; num += 16)
            {
                // Each page is a copy of the template sheet; the current last sheet is passed in
                // alongside the book for placing the copy.
                this.m_TabsSheet = this.m_pFun.GetTheLastSheet(this.m_ExcelBook);
                this.m_TabsSheet = this.m_pFun.GetTabsSheetCopy(this.m_XLTTabsSheet, this.m_TabsSheet, this.m_ExcelBook);
                num3++;
                // Sheet names count from 1 and match the page number given to AddTabelPages.
                this.m_TabsSheet.Name = "第" + num3.ToString() + "页";
                this.AddTabelPages(this.m_TabsSheet, num3.ToString(), this.m_iTotalPages.ToString(), "A1", "D1");
                this.AddTabelTitle(this.m_TabsSheet, "A2", "F2");
                this.AddTabelDate(this.m_TabsSheet, "D3", "F3", true);
                this.AddTabelMeasureUnit(this.m_TabsSheet, "A26", "E26", true);
                this.AddTabelDataUnit_SW2(this.m_TabsSheet);
                this.AddTabelNote(this.m_TabsSheet, "A29", "F29", true);
                this.AddTabelLeft2(this.m_TabsSheet, "A27", "B27", "A28");
                this.AddTabelRight2(this.m_TabsSheet, "C27", "E27", "C28");
                // Project name, instrument text and the date taken from m_RpTCB go into B4, D4 and
                // F4 of every page.
                this.m_pFun.AddTabelString(this.m_TabsSheet, this.m_RpCurrentProjectNode.Text, "B4", "B4", 0, false);
                this.m_pFun.AddTabelString(this.m_TabsSheet, this.m_pFun.FromBytesToString(this.m_RpTCB.ThisData.Instrument), "D4", "D4", 0, false);
                this.m_pFun.AddTabelString(this.m_TabsSheet, this.m_pFun.SetJDDate(this.m_RpTCB.ThisData.JDDate), "F4", "F4", 0, false);
                // Header rows go to fixed cells: row 0 column 1 is placed at sheet column 2 row 5,
                // and row 1 columns 1 to 3 at sheet column 2 row 9.
                this.m_pFun.SetDataSetTableToSheetCells(this.RP_dataSet.Tables["ST_Tab_1"], 1, 2, 0, 1, this.m_TabsSheet, 2, 5);
                this.m_pFun.SetDataSetTableToSheetCells(this.RP_dataSet.Tables["ST_Tab_1"], 1, 4, 1, 2, this.m_TabsSheet, 2, 9);
                // Point rows for this page: columns 0 to 3 start at sheet column 1 row 10, while
                // the note column 4 is placed separately from sheet column 6, so sheet column 5 is
                // not written by these calls.
                this.m_pFun.SetDataSetTableToSheetCells(this.RP_dataSet.Tables["ST_Tab_1"], 0, 4, num, num + 16, this.m_TabsSheet, 1, 10);
                this.m_pFun.SetDataSetTableToSheetCells(this.RP_dataSet.Tables["ST_Tab_1"], 4, 5, num, num + 16, this.m_TabsSheet, 6, 10);
                // The outline picture is inserted on a page only when m_bCanInsertMap is set.
                if (this.m_bCanInsertMap)
                    this.InsertABuildingsOutline(this.m_TabsSheet);
            }
            // The workbook is saved once after all pages are made; DeleteMap runs afterwards only
            // when m_bProgramMap is set.
            this.m_pFun.BookSaveAs(this.saveFileDialog1.FileName, this.m_ExcelBook);
            if (this.m_bProgramMap)
                this.DeleteMap();
        }


        /// <summary>
        /// 生成单点水准表
        /// </summary>
        private bool SetSW_Tab_3()
        {
            // Builds the nine-column single-point table at 25 points per page. Unlike SetSW_Tab_2
            // it has one empty leading row instead of two header rows, draws no outline and puts
            // the end period number and date in each page header. It returns true after saving; no
            // path returns false.
            int num = 0;
            int num3 = 0;
            SettlementPoints g;
            TreeNode node;
            string j = "";
            // Same reset of the shared table, rebuilt here with nine columns.
            this.RP_dataSet.Tables["ST_Tab_1"].Clear();
            this.RP_dataSet.Tables["ST_Tab_1"].Columns.Clear();
            for (num = 0; num < 9; num++)
            {
                this.ST_Tab_1.Columns.Add();
            }
            //--added the first row is null
            DataRow t = this.RP_dataSet.Tables["ST_Tab_1"].NewRow();
            // Row 0 stays empty, so point rows start at index 1, matching both the loop start and
            // the first argument of GetTotalPages.
            this.RP_dataSet.Tables["ST_Tab_1"].Rows.Add(t);
            int iSecond = this.m_pFun.GetDateTimeType(this.m_RpCfg, this.m_RpTCB.BuildingTimesDate);

            //--get cycle node of                
            node = this.m_RpTCBNode.FirstNode;
            while (node != null)
            {
                //取得节点
                g = (SettlementPoints)node.Tag;
                // Same selection rule: all points when the box is ticked, otherwise only points
                // whose Checked equals 7.
                if (this.checkBoxAllPoint.Checked || g.ThisData.Checked == 7)
                {
                    //显示正在处理的点名
                    this.label11.Text = node.Text;
                    this.label11.Refresh();
                    //添加空行
                    t = this.RP_dataSet.Tables["ST_Tab_1"].NewRow();
                    this.RP_dataSet.Tables["ST_Tab_1"].Rows.Add(t);

                    // Refills m_pDetailRES for this point; index 0 feeds column 1 and the note,
                    // and index 1 feeds the current, previous and cumulative columns.
                    this.m_iRepaired = this.m_pFun.GetPointsDataDetailOfATime16(this.m_pDetailRES, this.m_pTimesSStartTD.ThisTD.ymdhm, this.m_pTimesToTD.ThisTD.ymdhm, g, this.m_RpTCB.BuildingTimesDate);
                    this.m_bAddedPoint = false;
                    //点名
                    j = this.SetBuildingPointName(node);
                    t[0] = j;
                    //本次高差
                    j = "/";
                    // Column 2 needs the latest record to fall in the end period and its height to
                    // be below 1.0E+08 in magnitude.
                    if (((ulong)this.m_pDetailRES[1].ThisData.TimesN) == ((ulong)this.m_pTimesToTD.ThisTD.TimesN))
                        if (Math.Abs((double)this.m_pDetailRES[1].ThisData.fHeight) < 1.0E+08)
                            j = this.m_pFun.MyFloatToStr00(this.m_pDetailRES[1].ThisData.fHeight, this.m_pFun.fUnitParameter[this.m_RpCfg.ThisCfg.m_iRpHeightUnit], this.m_RpCfg.ThisCfg.m_iRpHeightDot);
                    t[2] = j;

                    //上期高差
                    j = "/";
                    // Column 3 has no period check: it shows whenever fHeightLast is below 1.0E+08
                    // in magnitude, even for a point missing from the end period.
                    if (Math.Abs((double)this.m_pDetailRES[1].ThisData.fHeightLast) < 1.0E+08)
                        j = this.m_pFun.MyFloatToStr00(this.m_pDetailRES[1].ThisData.fHeightLast, this.m_pFun.fUnitParameter[this.m_RpCfg.ThisCfg.m_iRpHeightUnit], this.m_RpCfg.ThisCfg.m_iRpHeightDot);
                    t[3] = j;

                    //--本次沉降量
                    j = "/";
                    // Same rule as the multi-point table: fThisS divided by 1000 plus m_sRepairKH
                    // when bThisS is set, otherwise fThisSubS.
                    if (((ulong)this.m_pDetailRES[1].ThisData.TimesN) == ((ulong)this.m_pTimesToTD.ThisTD.TimesN))
                        if (this.m_pDetailRES[1].ThisData.bThisS)
                        {
                            j = this.m_pFun.MyFloatToStr00(this.m_pDetailRES[1].ThisData.fThisS/ 1000, this.m_pFun.fUnitParameter[this.m_RpCfg.ThisCfg.m_iRpSettleUnit], this.m_RpCfg.ThisCfg.m_iRpSettleDot);
                            j = j + this.m_sRepairKH;
                        }
                        else if (Math.Abs(this.m_pDetailRES[1].ThisData.fThisSubS) < 1.0E+08)
                            j = this.m_pFun.MyFloatToStr00(this.m_pDetailRES[1].ThisData.fThisSubS, this.m_pFun.fUnitParameter[this.m_RpCfg.ThisCfg.m_iRpSettleUnit], this.m_RpCfg.ThisCfg.m_iRpSettleDot);
                    t[4] = j;

                    //--本次沉降期比
                    j = "/";
                    // Per-period rate is m_fSpeedEcof[0] times fThisSubS divided by ThisDays,
                    // computed only when ThisDays is positive, so no division by zero occurs.
                    // Example: 3.0 over 6 days with a coefficient of 1 gives 0.5 before unit
                    // scaling, formatted with m_iRpSpeedDot decimals.
                    if (((ulong)this.m_pDetailRES[1].ThisData.TimesN) == ((ulong)this.m_pTimesToTD.ThisTD.TimesN))
                        if (Math.Abs(this.m_pDetailRES[1].ThisData.fThisSubS) < 1.0E+08)
                            if (this.m_pDetailRES[1].ThisData.ThisDays > 0)
                            {
                                j = this.m_pFun.MyFloatToStr00(this.m_fSpeedEcof[0] * this.m_pDetailRES[1].ThisData.fThisSubS / ((double)this.m_pDetailRES[1].ThisData.ThisDays), this.m_pFun.fUnitParameter[this.m_RpCfg.ThisCfg.m_iRpSettleUnit], this.m_RpCfg.ThisCfg.m_iRpSpeedDot);
                            }
                    t[5] = j;

                    //--最近累计沉降量
                    j = "/";
                    // Cumulative settlement shows even when the latest record is older than the
                    // end period; in that case that record's date is appended in parentheses.
                    if (Math.Abs((double)this.m_pDetailRES[1].ThisData.fTotalS) < 1.0E+08)
                    {
                        j = this.m_pFun.MyFloatToStr00(this.m_pDetailRES[1].ThisData.fTotalS, this.m_pFun.fUnitParameter[this.m_RpCfg.ThisCfg.m_iRpSettleUnit], this.m_RpCfg.ThisCfg.m_iRpSettleDot);
                        if (!((ulong)this.m_pDetailRES[1].ThisData.TimesN == (ulong)this.m_pTimesToTD.ThisTD.TimesN))
                            j = j + "(" + this.m_pFun.GetTablesDateTime(this.m_pDetailRES[1], iSecond) + ")";
                    }
                    t[6] = j;

                    //--最近累计速度
                    j = "/";
                    // Cumulative rate divides fTotalS by TotalDays only when TotalDays is
                    // positive; a zero or negative day count leaves a slash.
                    if (Math.Abs((double)this.m_pDetailRES[1].ThisData.fTotalS) < 1.0E+08)
                        if (this.m_pDetailRES[1].ThisData.TotalDays > 0)
                        {
                            j = this.m_pFun.MyFloatToStr00(this.m_fSpeedEcof[0] * this.m_pDetailRES[1].ThisData.fTotalS / ((double)this.m_pDetailRES[1].ThisData.TotalDays), this.m_pFun.fUnitParameter[this.m_RpCfg.ThisCfg.m_iRpSettleUnit], this.m_RpCfg.ThisCfg.m_iRpSpeedDot);
                        }
                    t[7] = j;

                    //--注释
                    j = "";
                    j = "孔口高程:" + this.m_pFun.MyFloatToStr00(g.ThisData.fData, this.m_pFun.fUnitParameter[this.m_RpCfg.ThisCfg.m_iRpHeightUnit], this.m_RpCfg.ThisCfg.m_iRpHeightDot) + "(" + this.m_pFun.charUnit[this.m_RpCfg.ThisCfg.m_iRpHeightUnit] + ") ";
                    // The first-period text is added when the first record's period differs from
                    // the start period and a cumulative value exists; the m_cAdded marker is
                    // included only when that record's ymdhm equals -1.0.
                    if (!((ulong)this.m_pDetailRES[0].ThisData.TimesN == (ulong)this.m_pTimesSStartTD.ThisTD.TimesN))
                        if (Math.Abs(this.m_pDetailRES[1].ThisData.fTotalS) < 1.0E+08)
                        {
                            if (this.m_pDetailRES[0].ThisData.ymdhm == -1.0)
                                j = j + "*" + this.m_cAdded + "*首期" + this.m_pFun.GetTablesDateTime(this.m_pDetailRES[0], iSecond) + "(" + this.m_pDetailRES[0].ThisData.TimesN.ToString() + ")";
                            else
                                j = j + "*首期" + this.m_pFun.GetTablesDateTime(this.m_pDetailRES[0], iSecond) + "(" + this.m_pDetailRES[0].ThisData.TimesN.ToString() + ")";
                        }
                    // The repair count is appended after any first-period text.
                    if (this.m_iRepaired > 0)
                        j = j + "*" + this.m_sRepair + "(" + this.m_iRepaired.ToString() + ")";
                    t[8] = j;

                    // Column 1 is filled last, from the first record's height, with the same
                    // magnitude check.
                    j = "/";
                    if (Math.Abs((double)this.m_pDetailRES[0].ThisData.fHeight) < 1.0E+08)
                    {
                        j = this.m_pFun.MyFloatToStr00(this.m_pDetailRES[0].ThisData.fHeight, this.m_pFun.fUnitParameter[this.m_RpCfg.ThisCfg.m_iRpHeightUnit], this.m_RpCfg.ThisCfg.m_iRpHeightDot);
                    }
                    t[1] = j;
                }
                node = node.NextNode;
            }

            // Point rows are complete before the workbook is opened, so no Excel work happens
            // during the data pass.
            this.m_ExcelBook = this.m_pFun.GetBooks(this.m_Excel, this.saveFileDialog1.FileName);
            num3 = 0;
            // 25 rows per page starting at row 1. Example: 51 rows hold 50 points, so num takes 1
            // and 26, giving two full sheets.
            this.m_iTotalPages = this.GetTotalPages(1, this.RP_dataSet.Tables["ST_Tab_1"].Rows.Count, 25, 1, 2, 12);
            for (num = 1; num < this.RP_dataSet.Tables["ST_Tab_1"].Rows.Count; num += 25)
            {
                this.m_TabsSheet = this.m_pFun.GetTheLastSheet(this.m_ExcelBook);
                this.m_TabsSheet = this.m_pFun.GetTabsSheetCopy(this.m_XLTTabsSheet, this.m_TabsSheet, this.m_ExcelBook);

                ///--EA4SW1_打印页码
                num3++;
                this.m_TabsSheet.Name = "第" + num3.ToString() + "页";
                // Each page receives its page number, the project name in A4:G4, the end period
                // number put in place of n within A3:I3, and the end date in A7:I7.
                this.AddTabelPages(this.m_TabsSheet, num3.ToString(), this.m_iTotalPages.ToString(), "A1", "G1");
                ///--EA4SW1_项目名称
                this.m_pFun.AddTabelString(this.m_TabsSheet, this.m_RpCurrentProjectNode.Text, "A4", "G4", 1, false);
                ///--EA4SW1_日期
                this.m_pFun.ReplaceCellString(this.m_TabsSheet, "A3", "I3", "n", this.m_pTimesToTD.ThisTD.TimesN.ToString());
                this.m_pFun.AddTabelString(this.m_TabsSheet, this.m_pFun.GetTablesDateTime(this.m_pTimesToTD, iSecond), "A7", "I7", 1, false);

                // Title, units, note and the left, middle and right header texts go to fixed
                // cells, so any change to the template layout must be matched in these addresses.
                this.AddTabelTitle(this.m_TabsSheet, "A2", "I2");
                this.AddTabelMeasureUnit(this.m_TabsSheet, "E37", "I37", true);
                this.AddTabelDataUnit_ST16(this.m_TabsSheet);
                this.AddTabelNote(this.m_TabsSheet, "A36", "I36", true);
                this.AddTabelLeft(this.m_TabsSheet, "A6", "D6", true);
                this.AddTabelMiddle(this.m_TabsSheet, "E6", "G6", true);
                this.AddTabelRight(this.m_TabsSheet, "H6", "I6", true);
                // All nine columns of up to 25 rows from num go to the sheet starting at column 1,
                // row 10.
                this.m_pFun.SetDataSetTableToSheetCells(this.RP_dataSet.Tables["ST_Tab_1"], 0, 9, num, num + 25, this.m_TabsSheet, 1, 10);
            }
            // Saved once after the last page.
            this.m_pFun.BookSaveAs(this.saveFileDialog1.FileName, this.m_ExcelBook);
            return true;
        }
        /// <summary>
        /// 生成单点水准
        /// </summary>
        private bool SetSW_Tab_4()
        {
            // Same nine-column single-point table as SetSW_Tab_3, but with 12 points per page, an
            // outline drawn on the template and optionally inserted on each page, and a different
            // first-period note. Returns true after saving; no path returns false.
            int num = 0;
            int num3 = 0;
            SettlementPoints tag = null;
            DataRow row;
            TreeNode nextNode;
            string str = "";
            this.RP_dataSet.Tables["ST_Tab_1"].Clear();
            this.RP_dataSet.Tables["ST_Tab_1"].Columns.Clear();
            // Nine columns, as in SetSW_Tab_3.
            for (num = 0; num < 9; num++)
            {
                this.ST_Tab_1.Columns.Add();
            }
            //--added the first row is null
            row = this.RP_dataSet.Tables["ST_Tab_1"].NewRow();
            // Empty row 0, so points start at index 1.
            this.RP_dataSet.Tables["ST_Tab_1"].Rows.Add(row);
            int iSecond = this.m_pFun.GetDateTimeType(this.m_RpCfg, this.m_RpTCB.BuildingTimesDate);
            nextNode = this.m_RpTCBNode.FirstNode;
            while (nextNode != null)
            {
                //取得节点
                tag = (SettlementPoints)nextNode.Tag;
                if (this.checkBoxAllPoint.Checked || tag.ThisData.Checked == 7)
                {
                    //显示正在处理的点名
                    this.label11.Text = nextNode.Text;
                    this.label11.Refresh();
                    //添加空行
                    row = this.RP_dataSet.Tables["ST_Tab_1"].NewRow();
                    this.RP_dataSet.Tables["ST_Tab_1"].Rows.Add(row);

                    // Refills m_pDetailRES for this point before any column is written.
                    this.m_iRepaired = this.m_pFun.GetPointsDataDetailOfATime16(this.m_pDetailRES, this.m_pTimesSStartTD.ThisTD.ymdhm, this.m_pTimesToTD.ThisTD.ymdhm, tag, this.m_RpTCB.BuildingTimesDate);
                    this.m_bAddedPoint = false;
                    //点名
                    str = this.SetBuildingPointName(nextNode);
                    row[0] = str;
                    //本次高差
                    str = "/";
                    if (((ulong)this.m_pDetailRES[1].ThisData.TimesN) == ((ulong)this.m_pTimesToTD.ThisTD.TimesN))
                        if (Math.Abs((double)this.m_pDetailRES[1].ThisData.fHeight) < 1.0E+08)
                            str = this.m_pFun.MyFloatToStr00(this.m_pDetailRES[1].ThisData.fHeight, this.m_pFun.fUnitParameter[this.m_RpCfg.ThisCfg.m_iRpHeightUnit], this.m_RpCfg.ThisCfg.m_iRpHeightDot);
                    row[2] = str;
                    //上期高差
                    str = "/";
                    // Previous value is shown whenever fHeightLast passes the magnitude check,
                    // with no period check.
                    if (Math.Abs((double)this.m_pDetailRES[1].ThisData.fHeightLast) < 1.0E+08)
                        str = this.m_pFun.MyFloatToStr00(this.m_pDetailRES[1].ThisData.fHeightLast, this.m_pFun.fUnitParameter[this.m_RpCfg.ThisCfg.m_iRpHeightUnit], this.m_RpCfg.ThisCfg.m_iRpHeightDot);
                    row[3] = str;
                    //--本次沉降量
                    str = "/";
                    // fThisS over 1000 plus m_sRepairKH when bThisS is set, otherwise fThisSubS.
                    if (((ulong)this.m_pDetailRES[1].ThisData.TimesN) == ((ulong)this.m_pTimesToTD.ThisTD.TimesN))
                        if (this.m_pDetailRES[1].ThisData.bThisS)
                        {
                            str = this.m_pFun.MyFloatToStr00(this.m_pDetailRES[1].ThisData.fThisS / 1000, this.m_pFun.fUnitParameter[this.m_RpCfg.ThisCfg.m_iRpSettleUnit], this.m_RpCfg.ThisCfg.m_iRpSettleDot);
                            str = str + this.m_sRepairKH;
                        }
                        else if (Math.Abs(this.m_pDetailRES[1].ThisData.fThisSubS) < 1.0E+08)
                            str = this.m_pFun.MyFloatToStr00(this.m_pDetailRES[1].ThisData.fThisSubS, this.m_pFun.fUnitParameter[this.m_RpCfg.ThisCfg.m_iRpSettleUnit], this.m_RpCfg.ThisCfg.m_iRpSettleDot);
                    row[4] = str;
                    //--本次沉降期比
                    str = "/";
                    // Rate uses ThisDays only when it is positive.
                    if (((ulong)this.m_pDetailRES[1].ThisData.TimesN) == ((ulong)this.m_pTimesToTD.ThisTD.TimesN))
                        if (Math.Abs(this.m_pDetailRES[1].ThisData.fThisSubS) < 1.0E+08)
                            if (this.m_pDetailRES[1].ThisData.ThisDays > 0)
                            {
                                str = this.m_pFun.MyFloatToStr00(this.m_fSpeedEcof[0] * this.m_pDetailRES[1].ThisData.fThisSubS / ((double)this.m_pDetailRES[1].ThisData.ThisDays), this.m_pFun.fUnitParameter[this.m_RpCfg.ThisCfg.m_iRpSettleUnit], this.m_RpCfg.ThisCfg.m_iRpSpeedDot);
                            }
                    row[5] = str;
                    //--最近累计沉降量
                    str = "/";
                    // An older latest record gets its date appended in parentheses.
                    if (Math.Abs((double)this.m_pDetailRES[1].ThisData.fTotalS) < 1.0E+08)
                    {
                        str = this.m_pFun.MyFloatToStr00(this.m_pDetailRES[1].ThisData.fTotalS, this.m_pFun.fUnitParameter[this.m_RpCfg.ThisCfg.m_iRpSettleUnit], this.m_RpCfg.ThisCfg.m_iRpSettleDot);
                        if (!((ulong)this.m_pDetailRES[1].ThisData.TimesN == (ulong)this.m_pTimesToTD.ThisTD.TimesN))
                            str = str + "(" + this.m_pFun.GetTablesDateTime(this.m_pDetailRES[1], iSecond) + ")";
                    }
                    row[6] = str;
                    //--最近累计速度
                    str = "/";
                    // Cumulative rate is computed only when TotalDays is positive.
                    if (Math.Abs((double)this.m_pDetailRES[1].ThisData.fTotalS) < 1.0E+08)
                        if (this.m_pDetailRES[1].ThisData.TotalDays > 0)
                        {
                            str = this.m_pFun.MyFloatToStr00(this.m_fSpeedEcof[0] * this.m_pDetailRES[1].ThisData.fTotalS / ((double)this.m_pDetailRES[1].ThisData.TotalDays), this.m_pFun.fUnitParameter[this.m_RpCfg.ThisCfg.m_iRpSettleUnit], this.m_RpCfg.ThisCfg.m_iRpSpeedDot);
                        }
                    row[7] = str;
                    //--注释
                    str = "";
                    //--输出孔口高程
                    str = "孔口高程:" + this.m_pFun.MyFloatToStr00(tag.ThisData.fData, this.m_pFun.fUnitParameter[this.m_RpCfg.ThisCfg.m_iRpHeightUnit], this.m_RpCfg.ThisCfg.m_iRpHeightDot) + "(" + this.m_pFun.charUnit[this.m_RpCfg.ThisCfg.m_iRpHeightUnit] + ") ";
                    //--加了新点
                    if (!((ulong)this.m_pDetailRES[0].ThisData.TimesN == (ulong)this.m_pTimesSStartTD.ThisTD.TimesN))
                        if (Math.Abs(this.m_pDetailRES[1].ThisData.fTotalS) < 1.0E+08)
                        {
                            // In this method the first-period text replaces the collar-height note
                            // rather than following it. When ymdhm equals -1.0 it is replaced
                            // again by a version starting with m_cAdded.
                            str = "首期" + this.m_pFun.GetTablesDateTime(this.m_pDetailRES[0], iSecond) + "(" + this.m_pDetailRES[0].ThisData.TimesN.ToString() + ")";
                            if (this.m_pDetailRES[0].ThisData.ymdhm == -1.0)
                                str = this.m_cAdded + "*首期" + this.m_pFun.GetTablesDateTime(this.m_pDetailRES[0], iSecond) + "(" + this.m_pDetailRES[0].ThisData.TimesN.ToString() + ")";
                        }
                    //--更换组件
                    if (this.m_iRepaired > 0)
                        str = str + "*" + this.m_sRepair + "(" + this.m_iRepaired.ToString() + ")";
                    // The repair count is appended to whichever note text is in place.
                    row[8] = str;
                    //--第1期高差
                    str = "/";
                    // Column 1 comes from the first record's height, subject to the magnitude
                    // check.
                    if (Math.Abs((double)this.m_pDetailRES[0].ThisData.fHeight) < 1.0E+08)
                    {
                        str = this.m_pFun.MyFloatToStr00(this.m_pDetailRES[0].ThisData.fHeight, this.m_pFun.fUnitParameter[this.m_RpCfg.ThisCfg.m_iRpHeightUnit], this.m_RpCfg.ThisCfg.m_iRpHeightDot);
                    }
                    row[1] = str;
                }
                nextNode = nextNode.NextNode;
            }
            //--绘制建筑物轮廓图
            this.DrawABuildingsOutline(this.comboBoxTableType.SelectedIndex, this.m_XLTTabsSheet, "A22", "I34");
            // The outline has just been drawn onto the template in A22:I34, before any page is
            // copied from it.
            this.m_ExcelBook = this.m_pFun.GetBooks(this.m_Excel, this.saveFileDialog1.FileName);
            num3 = 0;
            // 12 rows per page from row 1. Example: 30 rows hold 29 points, so num takes 1, 13 and
            // 25, giving sheets with 12, 12 and 5 points.
            this.m_iTotalPages = this.GetTotalPages(1, this.RP_dataSet.Tables["ST_Tab_1"].Rows.Count, 12, 1, 2, 16);
            for (num = 1; num < this.RP_dataSet.Tables["ST_Tab_1"].Rows.Count; num += 12)
            {
                this.m_TabsSheet = this.m_pFun.GetTheLastSheet(this.m_ExcelBook);
                this.m_TabsSheet = this.m_pFun.GetTabsSheetCopy(this.m_XLTTabsSheet, this.m_TabsSheet, this.m_ExcelBook);
                num3++;
                this.m_TabsSheet.Name = "第" + num3.ToString() + "页";
                // Header cells match SetSW_Tab_3: page number, project name, end period number in
                // A3:I3 and end date in A7:I7.
                this.AddTabelPages(this.m_TabsSheet, num3.ToString(), this.m_iTotalPages.ToString(), "A1", "G1");
                this.m_pFun.AddTabelString(this.m_TabsSheet, this.m_RpCurrentProjectNode.Text, "A4", "G4", 1, false);
                this.m_pFun.ReplaceCellString(this.m_TabsSheet, "A3", "I3", "n", this.m_pTimesToTD.ThisTD.TimesN.ToString());
                this.m_pFun.AddTabelString(this.m_TabsSheet, this.m_pFun.GetTablesDateTime(this.m_pTimesToTD, iSecond), "A7", "I7", 1, false);
                this.AddTabelTitle(this.m_TabsSheet, "A2", "I2");
                this.AddTabelMeasureUnit(this.m_TabsSheet, "E37", "I37", true);
                this.AddTabelDataUnit_ST16(this.m_TabsSheet);
                this.AddTabelNote(this.m_TabsSheet, "A36", "I36", true);
                this.AddTabelLeft(this.m_TabsSheet, "A6", "D6", true);
                this.AddTabelMiddle(this.m_TabsSheet, "E6", "G6", true);
                this.AddTabelRight(this.m_TabsSheet, "H6", "I6", true);
                // Nine columns of up to 12 rows from num, placed from sheet column 1, row 10.
                this.m_pFun.SetDataSetTableToSheetCells(this.RP_dataSet.Tables["ST_Tab_1"], 0, 9, num, num + 12, this.m_TabsSheet, 1, 10);
                // Picture inserted per page only when m_bCanInsertMap is set.
                if (this.m_bCanInsertMap)
                    this.InsertABuildingsOutline(this.m_TabsSheet);
            }
            // Save first; DeleteMap runs afterwards only when m_bProgramMap is set.
            this.m_pFun.BookSaveAs(this.saveFileDialog1.FileName, this.m_ExcelBook);
            if (this.m_bProgramMap)
                this.DeleteMap();
            return true;
        }
    }
}
