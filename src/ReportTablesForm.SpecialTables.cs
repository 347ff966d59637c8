/*
 * Builds settlement report tables as rows of strings in the shared DataTable "ST_Tab_1", then
 * pages those rows into copies of the template sheet m_XLTTabsSheet in an Excel workbook and saves
 * it under saveFileDialog1.FileName. SetST_Tab_4 makes one row per selected point per observation
 * epoch, from m_pTimesFromTD up to and including m_pTimesToTD. SetST_Tab_6 makes one row per
 * selected point comparing the start epoch m_pTimesSStartTD with m_pTimesToTD, plus a header row
 * and a row of average loads. Both read each point's records through
 * m_pFun.GetPointsDataDetailOfATime, which fills the shared m_pDetailRES and returns a count into
 * m_iRepaired. A cell whose value has a magnitude at or above 9.999999e+07 is treated as having no
 * data and shows "/".
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Settlement10x
{
    public partial class ReportTablesForm : System.Windows.Forms.Form 
    {
        #region 私有函数 =======================================================
        /// <summary>
        /// 填充变形测量成果表
        /// I、II、特殊表格
        /// </summary>
        private void SetST_Tab_4()
        {
            int i;
            int iPage = 0;
            int iDateTimesType;
            int iDateMonthType;
            SettlementPoints pnt;
            System.Windows.Forms.TreeNode PntNode;
            System.Data.DataRow drNew;
            string cSig = "";
            // The table is cleared of rows and columns first, so each call rebuilds it from
            // scratch with this method's own column count.
            RP_dataSet.Tables["ST_Tab_1"].Clear();
            RP_dataSet.Tables["ST_Tab_1"].Columns.Clear();
            for (i = 0; i < 9; i++) ST_Tab_1.Columns.Add();
            // Row 0 stays empty, and the paging loop below starts at index 1, so this row never
            // reaches a sheet.
            drNew = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(drNew);
            iDateTimesType = m_pFun.GetDateTimeType(m_RpCfg, this.m_RpTCB.BuildingTimesDate);
            // iDateMonthType is later used as charTimesUnit[iDateMonthType - 1], so this call must
            // return a value of 1 or more.
            iDateMonthType = m_pFun.GetTimesUnitType(m_RpCfg, this.m_RpTCB.BuildingTimesDate);
            // Walks the linked epoch list through Next; the break at the end stops after
            // m_pTimesToTD, and if that epoch is never met the walk runs to the end of the list.
            for (TTimesDate pTimesTD = m_pTimesFromTD; pTimesTD != null; pTimesTD = pTimesTD.Next)
            {
                // Each epoch first gets one row carrying only its date and two-digit epoch number
                // in column 0, for example "...(03)"; the first selected point then fills the rest
                // of that same row.
                drNew = RP_dataSet.Tables["ST_Tab_1"].NewRow();
                RP_dataSet.Tables["ST_Tab_1"].Rows.Add(drNew);
                drNew[0] = m_pFun.GetTablesDateTime(pTimesTD, iDateTimesType) + "(" + pTimesTD.ThisTD.TimesN.ToString("d2") + ")";
                // The child nodes of m_RpTCBNode are the points, and each node's Tag holds its
                // SettlementPoints object.
                PntNode = m_RpTCBNode.FirstNode;
                while (PntNode != null)
                {
                    pnt = (SettlementPoints)PntNode.Tag;
                    // A point is listed when the "all points" box is ticked or when its Checked
                    // field equals 7.
                    if (checkBoxAllPoint.Checked || pnt.ThisData.Checked == 7)
                    {
                        // Shows the current point name and repaints the label at once, because
                        // this loop runs on the UI thread.
                        label11.Text = PntNode.Text;
                        label11.Refresh();
                        // drNew is still the epoch's date row for the first listed point, and is
                        // null afterwards, so each later point in this epoch gets its own new row.
                        if (drNew == null)
                        {
                            drNew = RP_dataSet.Tables["ST_Tab_1"].NewRow();
                            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(drNew);
                        }
                        // Fills m_pDetailRES for the span from the start epoch to the current
                        // epoch. Index 1 is checked against the current epoch's TimesN and index 0
                        // against the start epoch.
                        m_iRepaired = m_pFun.GetPointsDataDetailOfATime(m_pDetailRES, m_pTimesSStartTD.ThisTD.ymdhm, pTimesTD.ThisTD.ymdhm, pnt.PNext, this.m_RpTCB.BuildingTimesDate);
                        cSig = "/";
                        // Values are shown only when m_pDetailRES[1] belongs to exactly this
                        // epoch; otherwise the point has no record here and the cell keeps "/".
                        if (m_pDetailRES[1].ThisData.TimesN == pTimesTD.ThisTD.TimesN)
                            if (System.Math.Abs(m_pDetailRES[1].ThisData.fLoads) < 9.999999e+07)
                                cSig = m_pDetailRES[1].ThisData.fLoads.ToString("f1");
                        // Column 1 holds the load, shown with one decimal.
                        drNew[1] = cSig;
                        cSig = SetBuildingPointName(PntNode);
                        drNew[2] = cSig;
                        drNew[3] = m_pFun.FromBytesToString(pnt.ThisData.PointsName2);
                        cSig = "/";
                        if (m_pDetailRES[1].ThisData.TimesN == pTimesTD.ThisTD.TimesN)
                            if (System.Math.Abs(m_pDetailRES[1].ThisData.fHeight) < 9.999999e+07)
                                cSig = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fHeight, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot);
                        // Column 4 holds the height, scaled by the configured height unit factor
                        // and rounded to the configured number of decimals.
                        drNew[4] = cSig;
                        cSig = "/";
                        if (m_pDetailRES[1].ThisData.TimesN == pTimesTD.ThisTD.TimesN)
                            if (m_pDetailRES[1].ThisData.bThisS)
                                cSig = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisS / 1000.0, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot) + m_sRepairKH;
                            else
                                if (System.Math.Abs(m_pDetailRES[1].ThisData.fThisSubS) < 9.999999e+07)
                                {
                                    // When bThisS is false, the interval settlement fThisSubS is
                                    // shown with the elapsed time in parentheses, formatted by
                                    // GetTablesTimes and followed by the time-unit character. When
                                    // bThisS is true, fThisS divided by 1000.0 is shown with the
                                    // m_sRepairKH suffix instead.
                                    cSig = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisSubS, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot) + "(" +
                                        m_pFun.GetTablesTimes(m_pDetailRES[1].ThisData.ThisDays, m_RpCfg, iDateMonthType) + m_pFun.charTimesUnit[iDateMonthType - 1] + ")";
                                }
                        drNew[5] = cSig;
                        cSig = "/";
                        if (m_pDetailRES[1].ThisData.TimesN == pTimesTD.ThisTD.TimesN)
                            if (System.Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 9.999999e+07)
                            {
                                // Column 6 holds the total settlement fTotalS, with the total
                                // elapsed time TotalDays in parentheses.
                                cSig = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fTotalS, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot) + "(" +
                                    m_pFun.GetTablesTimes(m_pDetailRES[1].ThisData.TotalDays, m_RpCfg, iDateMonthType) + m_pFun.charTimesUnit[iDateMonthType - 1] + ")";
                            }
                        drNew[6] = cSig;
                        cSig = "/";
                        if (m_pDetailRES[1].ThisData.TimesN == pTimesTD.ThisTD.TimesN)
                            if (System.Math.Abs(m_pDetailRES[1].ThisData.fThisSubS) < 9.999999e+07)
                                if (m_pDetailRES[1].ThisData.ThisDays > 0)
                                    cSig = m_pFun.MyFloatToStr00(m_fSpeedEcof[0] * m_pDetailRES[1].ThisData.fThisSubS / m_pDetailRES[1].ThisData.ThisDays, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSpeedDot);
                        // Column 7 holds the rate m_fSpeedEcof[0] * fThisSubS / ThisDays, left as
                        // "/" when ThisDays is 0 to avoid division by zero. With coefficient c, a
                        // change of 2.0 over 10 days gives 0.2·c before unit scaling.
                        drNew[7] = cSig;
                        // Column 8 is a remark and starts empty rather than "/".
                        cSig = "";
                        // When the earliest record is not the start epoch, the remark names that
                        // epoch. If its ymdhm is -1.0, m_cAdded is appended; otherwise the remark
                        // says the first epoch is epoch N.
                        if (m_pDetailRES[1].ThisData.TimesN == pTimesTD.ThisTD.TimesN)
                            if (System.Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 9.999999e+07)
                                if (m_pDetailRES[0].ThisData.TimesN != m_pTimesSStartTD.ThisTD.TimesN)
                                    if (m_pDetailRES[0].ThisData.ymdhm == -1.0)
                                        cSig = "第" + m_pDetailRES[0].ThisData.TimesN.ToString() + "期" + this.m_cAdded;
                                    else cSig = "首期为第" + m_pDetailRES[0].ThisData.TimesN.ToString() + "期";
                        // A positive m_iRepaired adds "*第N期" followed by m_sRepair to whatever
                        // remark is already there.
                        if (m_iRepaired > 0) cSig = cSig + "*第" + m_iRepaired.ToString() + "期" + this.m_sRepair;
                        drNew[8] = cSig;
                        // Clearing the row makes the next listed point of this epoch start a new
                        // row.
                        drNew = null;
                    }
                    PntNode = PntNode.NextNode;
                }
                if (pTimesTD == m_pTimesToTD)
                {
                    break;
                }
            }
            // The workbook is opened or created only after the table is complete; each page is
            // then a copy of the template sheet.
            m_ExcelBook = m_pFun.GetBooks(m_Excel, saveFileDialog1.FileName);

            // The page total is computed before the loop so every page can show "page x of y".
            m_iTotalPages = GetTotalPages(1, RP_dataSet.Tables["ST_Tab_1"].Rows.Count, 20, 1, 2, 12);
            // Data runs from row 1 in slices of 20 rows; for example, 45 rows give slices starting
            // at 1, 21 and 41.
            for (i = 1; i < RP_dataSet.Tables["ST_Tab_1"].Rows.Count; i += 20)
            {
                // The template copy is placed relative to the current last sheet, so pages follow
                // in order, and each is named "第N页".
                m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);
                m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);
                iPage++;
                m_TabsSheet.Name = "第" + iPage.ToString() + "页";

                // The cell ranges passed to these helpers match the layout of the template used
                // for this table type.
                AddTabelPages(m_TabsSheet, iPage.ToString(), this.m_iTotalPages.ToString(), "B1", "H1");
                AddTabelTitle(m_TabsSheet, "B2", "J2");
                AddTabelDate(m_TabsSheet, "B4", "E4", true);
                AddTabelMeasureUnit(m_TabsSheet, "F4", "J4", true);
                AddTabelDataUnit_ST4(m_TabsSheet);
                AddTabelNote(m_TabsSheet, "B27", "J27", true);
                AddTabelLeft(m_TabsSheet, "B28", "C28", true);
                AddTabelMiddle(m_TabsSheet, "E28", "F28", true);
                AddTabelRight(m_TabsSheet, "H28", "J28", true);
                //设置DataTable数据到Excel写入页内表格,静态
                m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 0, 9, i, i + 20, m_TabsSheet, 2, 7);
            }
            // Saving happens once, after all pages are written.
            m_pFun.BookSaveAs(saveFileDialog1.FileName, m_ExcelBook);
        }

        /// <summary>
        /// 填充特殊表格4,动态！
        /// </summary>
        private void SetST_Tab_6()
        {
            // Builds a start-to-end comparison table: the header row comes first, then a row of
            // averages, then one row per point.
            int i;
            int iPage = 0;
            int iD;
            int iDateTimesType;
            int iDateMonthType;
            SettlementPoints pnt;
            System.Windows.Forms.TreeNode PntNode;
            System.Data.DataRow drNew;
            string cSig = "";
            string cSigA = "";
            // Index 0 accumulates loads at the start epoch and index 1 at the end epoch; only
            // points whose record falls exactly on that epoch are counted.
            int[] iCount = { 0, 0 };
            double[] fHeiTotal = { 0, 0 };
            RP_dataSet.Tables["ST_Tab_1"].Clear();
            RP_dataSet.Tables["ST_Tab_1"].Columns.Clear();
            for (i = 0; i < 7; i++) ST_Tab_1.Columns.Add();
            // Row 0 takes the column headings and row 1 the average loads, so point rows begin at
            // index 2.
            drNew = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(drNew);
            drNew = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(drNew);
            iDateTimesType = m_pFun.GetDateTimeType(m_RpCfg, this.m_RpTCB.BuildingTimesDate);
            // iD is the elapsed time between the end and start epochs, as returned by TwoDays; it
            // is used only in the range description below.
            iD = m_pFun.TwoDays(true, m_pTimesToTD.ThisTD.Year, m_pTimesToTD.ThisTD.Month, m_pTimesToTD.ThisTD.Day, m_pTimesToTD.ThisTD.cHour, m_pTimesToTD.ThisTD.cMinute,
                m_pTimesSStartTD.ThisTD.Year, m_pTimesSStartTD.ThisTD.Month, m_pTimesSStartTD.ThisTD.Day, m_pTimesSStartTD.ThisTD.cHour, m_pTimesSStartTD.ThisTD.cMinute);
            iDateMonthType = m_pFun.GetTimesUnitType(m_RpCfg, this.m_RpTCB.BuildingTimesDate);
            // cSigA describes the range as start epoch and date, end epoch and date, and elapsed
            // time. It is written to D3:H3 on every page.
            cSigA = "第" + m_pTimesSStartTD.ThisTD.TimesN.ToString() + "期(" + m_pFun.GetTablesDateTime(m_pTimesSStartTD, iDateTimesType) + "),到第" +
                    m_pTimesToTD.ThisTD.TimesN.ToString() + "期(" + m_pFun.GetTablesDateTime(m_pTimesToTD, iDateTimesType) + "),"
                    + m_pFun.GetTablesTimes(iD, m_RpCfg, iDateMonthType) + m_pFun.charTimesUnit[iDateMonthType - 1] + ".";
            // The headings carry the epoch numbers padded to two characters and the unit names
            // chosen in the report configuration.
            RP_dataSet.Tables["ST_Tab_1"].Rows[0][2] = "第" + m_pTimesSStartTD.ThisTD.TimesN.ToString().PadLeft(2, ' ') + "期(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpHeightUnit] + ")";
            RP_dataSet.Tables["ST_Tab_1"].Rows[0][3] = "第" + m_pTimesToTD.ThisTD.TimesN.ToString().PadLeft(2, ' ') + "期(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpHeightUnit] + ")";
            RP_dataSet.Tables["ST_Tab_1"].Rows[0][4] = "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
            RP_dataSet.Tables["ST_Tab_1"].Rows[0][5] = "第" + m_pTimesToTD.ThisTD.TimesN.ToString().PadLeft(2, ' ') + "期(" + m_cSpeedUnit + ")";

            PntNode = m_RpTCBNode.FirstNode;
            while (PntNode != null)
            {
                pnt = (SettlementPoints)PntNode.Tag;
                if (checkBoxAllPoint.Checked || pnt.ThisData.Checked == 7)
                {
                    label11.Text = PntNode.Text;
                    label11.Refresh();
                    // Unlike SetST_Tab_4, every listed point always gets its own new row.
                    drNew = RP_dataSet.Tables["ST_Tab_1"].NewRow();
                    RP_dataSet.Tables["ST_Tab_1"].Rows.Add(drNew);
                    // A single call covers the whole span, so m_pDetailRES[0] is compared with the
                    // start epoch and m_pDetailRES[1] with the end epoch.
                    m_iRepaired = m_pFun.GetPointsDataDetailOfATime(m_pDetailRES, m_pTimesSStartTD.ThisTD.ymdhm, m_pTimesToTD.ThisTD.ymdhm, pnt.PNext, this.m_RpTCB.BuildingTimesDate);
                    cSig = SetBuildingPointName(PntNode);
                    drNew[0] = cSig;
                    drNew[1] = m_pFun.FromBytesToString(pnt.ThisData.PointsName2);

                    cSig = "/";
                    if (System.Math.Abs(m_pDetailRES[0].ThisData.fHeight) < 9.999999e+07)
                    {
                        cSig = m_pFun.MyFloatToStr00(m_pDetailRES[0].ThisData.fHeight, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot);
                        // When the point's first record is not at the start epoch, the epoch
                        // actually used is appended, for example "(第3期)".
                        if (m_pDetailRES[0].ThisData.TimesN != m_pTimesSStartTD.ThisTD.TimesN) cSig = cSig + "(第" + m_pDetailRES[0].ThisData.TimesN.ToString() + "期)";
                    }
                    drNew[2] = cSig;

                    cSig = "/";
                    if (System.Math.Abs(m_pDetailRES[1].ThisData.fHeight) < 9.999999e+07)
                    {
                        cSig = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fHeight, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot);
                        if (m_pDetailRES[1].ThisData.TimesN != m_pTimesToTD.ThisTD.TimesN) cSig = cSig + "(第" + m_pDetailRES[1].ThisData.TimesN.ToString() + "期)";

                    }
                    drNew[3] = cSig;

                    cSig = "/";
                    // Column 4 holds the total settlement without a time suffix; the time appears
                    // in the rate column instead.
                    if (System.Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 9.999999e+07)
                    {
                        cSig = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fTotalS, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                    }
                    drNew[4] = cSig;
                    cSig = "/";
                    if (System.Math.Abs(m_pDetailRES[1].ThisData.fThisSubS) < 9.999999e+07)
                        if (m_pDetailRES[1].ThisData.ThisDays > 0)
                        {
                            // The rate uses the same formula as in SetST_Tab_4, followed by the
                            // interval time and, when the last record is not the end epoch, by
                            // that epoch's number.
                            cSig = m_pFun.MyFloatToStr00(m_fSpeedEcof[0] * m_pDetailRES[1].ThisData.fThisSubS / m_pDetailRES[1].ThisData.ThisDays, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSpeedDot)
                                       + "(" + m_pFun.GetTablesTimes(m_pDetailRES[1].ThisData.ThisDays, m_RpCfg, iDateMonthType) + m_pFun.charTimesUnit[iDateMonthType - 1] + ")";
                            if (m_pDetailRES[1].ThisData.TimesN != m_pTimesToTD.ThisTD.TimesN) cSig = cSig + "(第" + m_pDetailRES[1].ThisData.TimesN.ToString() + "期)";
                        }
                    drNew[5] = cSig;
                    cSig = "";
                    // The remark gives the actual epoch span "第a-b期" whenever either end differs
                    // from the requested range.
                    if (m_pDetailRES[0].ThisData.TimesN != m_pTimesSStartTD.ThisTD.TimesN || m_pDetailRES[1].ThisData.TimesN != m_pTimesToTD.ThisTD.TimesN)
                        cSig = "第" + m_pDetailRES[0].ThisData.TimesN.ToString() + "-" + m_pDetailRES[1].ThisData.TimesN.ToString() + "期";
                    if (m_pDetailRES[0].ThisData.TimesN != m_pTimesSStartTD.ThisTD.TimesN)
                        if (m_pDetailRES[0].ThisData.ymdhm == -1.0)
                            cSig = cSig + "*第" + m_pDetailRES[0].ThisData.TimesN.ToString() + "期" + this.m_cAdded;
                    if (m_iRepaired > 0) cSig = cSig + "*第" + m_iRepaired.ToString() + "期" + this.m_sRepair;
                    drNew[6] = cSig;
                    // The averages skip points without a record exactly at that epoch, as well as
                    // loads marked as no data.
                    if (m_pDetailRES[0].ThisData.TimesN == m_pTimesSStartTD.ThisTD.TimesN)
                        if (System.Math.Abs(m_pDetailRES[0].ThisData.fLoads) < 9.999999e+07)
                        {
                            iCount[0]++;
                            fHeiTotal[0] = fHeiTotal[0] + m_pDetailRES[0].ThisData.fLoads;
                        }
                    if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)
                        if (System.Math.Abs(m_pDetailRES[1].ThisData.fLoads) < 9.999999e+07)
                        {
                            iCount[1]++;
                            fHeiTotal[1] = fHeiTotal[1] + m_pDetailRES[1].ThisData.fLoads;
                        }
                }
                PntNode = PntNode.NextNode;
            }
            // A zero count leaves the sum at 0, so the cell shows "0.000". For example, loads 10
            // and 12 from two points average to "11.000".
            for (i = 0; i < 2; i++) if (iCount[i] != 0) fHeiTotal[i] = fHeiTotal[i] / iCount[i];
            RP_dataSet.Tables["ST_Tab_1"].Rows[1][2] = fHeiTotal[0].ToString("f3");
            RP_dataSet.Tables["ST_Tab_1"].Rows[1][3] = fHeiTotal[1].ToString("f3");

            // The outline is drawn on the template sheet before any page is copied from it.
            DrawABuildingsOutline(comboBoxTableType.SelectedIndex, m_XLTTabsSheet, "I6", "I25");

            m_ExcelBook = m_pFun.GetBooks(m_Excel, saveFileDialog1.FileName);

            // Paging starts at row 2, skipping the header and averages rows.
            m_iTotalPages = GetTotalPages(2, RP_dataSet.Tables["ST_Tab_1"].Rows.Count, 20, 1, 2, 1);
            for (i = 2; i < RP_dataSet.Tables["ST_Tab_1"].Rows.Count; i += 20)
            {
                m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);
                m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);
                iPage++;
                m_TabsSheet.Name = "第" + iPage.ToString() + "页";

                AddTabelPages(m_TabsSheet, iPage.ToString(), this.m_iTotalPages.ToString(), "B1", "I1");
                AddTabelTitle(m_TabsSheet, "B2", "I2");
                AddTabelDate(m_TabsSheet, "B3", "C3", true);
                AddTabelMeasureUnit(m_TabsSheet, "I3", "I3", true);
                AddTabelDataUnit_ST2(m_TabsSheet);
                AddTabelNote(m_TabsSheet, "B27", "I27", true);
                AddTabelLeft(m_TabsSheet, "B28", "C28", true);
                AddTabelMiddle(m_TabsSheet, "E28", "F28", true);
                AddTabelRight(m_TabsSheet, "H28", "I28", true);
                m_pFun.AddTabelString(m_TabsSheet, cSigA, "D3", "H3", 0, false);
                // The header row and the averages row are written again on every page. The 20-row
                // slice of point data is written in two calls with different column ranges and
                // sheet offsets.
                m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 2, 6, 0, 1, m_TabsSheet, 4, 5);
                m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 0, 2, i, i + 20, m_TabsSheet, 2, 6);
                m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 2, 7, i, i + 20, m_TabsSheet, 4, 6);

                m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 2, 4, 1, 2, m_TabsSheet, 4, 26);
                // When m_bCanInsertMap is set, the building outline is inserted into each page.
                if (m_bCanInsertMap) InsertABuildingsOutline(m_TabsSheet);
            }
            m_pFun.BookSaveAs(saveFileDialog1.FileName, m_ExcelBook);
            // When m_bProgramMap is set, DeleteMap runs after the workbook has been saved.
            if (m_bProgramMap) DeleteMap();
        }
        #endregion 私有函数 =======================================================

    }
}
