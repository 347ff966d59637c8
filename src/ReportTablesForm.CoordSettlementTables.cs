/*
 * Two report builders fill the shared DataTable ST_Tab_1 with one row per selected child of
 * m_RpTCBNode, then page the rows into copies of the Excel template sheet m_XLTTabsSheet. For each
 * point, columns 0–4 come from a displacement record fetched into m_pDetailRES and adjusted
 * through cloned details. Columns 5–8 come from the building's settlement point with the same
 * text, fetched afterwards into the same m_pDetailRES array, and column 9 collects notes from both
 * fetches. SetSPWY_Tab_ZB_5 prints 25 rows per page; SetSPWY_Tab_ZB_6 prints 12 and adds a
 * building outline to the template and, when m_bCanInsertMap is set, to each page. Both save the
 * workbook to the file chosen in saveFileDialog1.
 */
using System;
using System.Data;
using System.Windows.Forms;


using Excel = Microsoft.Office.Interop.Excel;

namespace Settlement10x
{
    public partial class ReportTablesForm : Form
    {
        //直线型水平位移-沉降统计表
        //			(表号统4)(//SPWYTab 5)
        //No Prompt
        //----/////////////////////////////////////
        private bool SetSPWY_Tab_ZB_5()
        {
            // Builds the statistics table without a drawing, 25 rows per page; rcn is the
            // DataTable row where the current page starts and ts counts the sheets created so far.
            int rcn;
            //插入多页表时Excel文件自动增加表的数量
            int ts = 0;

            int i;
            int p_dateType;
            SettlementPoints yPoints = null;
            SettlementPoints yNextPoints = null;
            TreeNode pn = null;
            TreeNode BuildingNode = null;
            DataRow r;
            double fs = 0.0; //整理点的边长 

            //物体编号
            string sNameMatch = "";
            string s = "";
            string sNote = "";
            PointsDataDetail DataDetail = new PointsDataDetail();
            PointsDataDetail DetailShow = new PointsDataDetail();
            Building pBuilding = null;

            // Settlement columns 5 to 8 take their units and decimals from this configuration,
            // while displacement columns 1 to 4 use m_RpCfg, so the two halves of a row can be
            // printed in different units.
            SysCfgRP sysParam = m_pFun.GetRpSysConfig(m_cfg, 13, 0);

            //速度单位
            double[] fSpeedEcof = new double[1];
            // Only the factor written into fSpeedEcof[0] is used afterwards, as the multiplier for
            // the settlement speed in column 8; the returned unit text is not placed on the sheet
            // in this method.
            string sSpeedUnit = m_pFun.GetSpeedUnit(sysParam.ThisCfg.m_iRpSpeedUnit,
                sysParam.ThisCfg.m_iRpSettleUnit, fSpeedEcof);

            // Both rows and columns are cleared and ten unnamed columns are added, one per sheet
            // column written later: name, four displacement values, four settlement values and a
            // note.
            RP_dataSet.Tables["ST_Tab_1"].Clear();
            RP_dataSet.Tables["ST_Tab_1"].Columns.Clear();
            for (i = 0; i < 10; i++)
                ST_Tab_1.Columns.Add();

            // A blank first row goes in before any point; the paging loop starts at index 1, so
            // this row is never printed.
            r = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(r);

            p_dateType = m_pFun.GetDateTimeType(m_RpCfg, m_RpTCB.BuildingTimesDate);

            //BuildingNode
            BuildingNode = m_pFun.GetBuildingNode(m_RpTCBNode, 13);
            // pBuilding stays null when no building node is found; it is used below for the
            // settlement lookup and for the building's period dates.
            if (BuildingNode != null)
                pBuilding = (Building)(BuildingNode.Tag);
            // Only the direct children of m_RpTCBNode are visited, in tree order, so row order on
            // the sheets follows the tree.
            pn = m_RpTCBNode.FirstNode;
            while (pn != null)
            {
                // A point gets a row when the all-points box is ticked or its Checked value equals
                // 7; other points leave no row at all.
                yPoints = (SettlementPoints)pn.Tag;
                //沉降点
                if (this.checkBoxAllPoint.Checked || yPoints.ThisData.Checked == 7)
                {
                    // Refresh repaints the label immediately, so the point being processed is
                    // shown while this loop holds the UI thread.
                    label11.Text = pn.Text;
                    label11.Refresh();
                    r = RP_dataSet.Tables["ST_Tab_1"].NewRow();
                    RP_dataSet.Tables["ST_Tab_1"].Rows.Add(r);

                    m_bAddedPoint = false;

                    // Fills the shared m_pDetailRES array; the code below compares [0] with the
                    // start period and [1] with the end period, and the returned repair count
                    // feeds the note.
                    m_iRepaired = m_pFun.GetPointsDataDetailOfATime16(m_pDetailRES,
                        m_pTimesSStartTD.ThisTD.ymdhm, m_pTimesToTD.ThisTD.ymdhm,
                        yPoints, m_RpTCB.BuildingTimesDate);

                    //重测切换无初期值
                    //所向位移直接利用当前和前次

                    DetailShow = m_pDetailRES[1].Clone();
                    // Copies are taken so the shared array keeps its values: DataDetail gets
                    // zeroed totals and is passed with DetailShow to ChangeTwoPointsDataDetail_11,
                    // and columns 1 to 4 then read DetailShow.
                    DataDetail = m_pDetailRES[0].Clone();
                    DataDetail.ThisData.fTotalS = 0.0;
                    DataDetail.ThisData.fTotalLoad = 0.0;
                    m_pFun.ChangeTwoPointsDataDetail_11(DataDetail, DetailShow, 0);

                    sNameMatch = SetBuildingPointName(pn);
                    // Column 0 holds the point name built from the tree node.
                    r[0 + 0] = sNameMatch;

                    // Every cell starts as "/" and is replaced only when its conditions hold, so a
                    // missing period or a value whose magnitude reaches 9.999999e+07 prints as
                    // "/".
                    s = "/";
                    // Column 1 is filled only when the latest record belongs to the end period;
                    // the value is divided by 1000 and then scaled by the factor for the
                    // configured settlement unit.
                    if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)
                        if (Math.Abs(DetailShow.ThisData.fHeight) < 9.999999e+07)
                            s = m_pFun.MyFloatToStr00(DetailShow.ThisData.fHeight / 1000.0,
                                m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit],
                                m_RpCfg.ThisCfg.m_iRpSettleDot);
                    r[0 + 1] = s;

                    s = "/";
                    // Column 2, the change for this period, stays "/" when the start and end
                    // period objects are the same or when the point has no record in the end
                    // period.
                    if (m_pTimesSStartTD != m_pTimesToTD)
                        if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)
                            if (m_pDetailRES[1].ThisData.bThisS)
                            {
                                // With bThisS set, the printed value is the length of the vector
                                // (fThisS, fThisDy): 3000 and 4000 give 5000, which becomes 5
                                // after the /1000 step and before unit scaling. The m_sRepairKH
                                // marker is then appended.
                                fs = Math.Sqrt(m_pDetailRES[1].ThisData.fThisS * m_pDetailRES[1].ThisData.fThisS
                                    + m_pDetailRES[1].ThisData.fThisDy * m_pDetailRES[1].ThisData.fThisDy);
                                s = m_pFun.MyFloatToStr00(fs / 1000.0,
                                    m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit],
                                    m_RpCfg.ThisCfg.m_iRpSettleDot);
                                s += m_sRepairKH;
                            }
                            else
                            {
                                // Without bThisS, DetailShow's fThisSubS is printed instead, with
                                // no repair marker.
                                if (Math.Abs(DetailShow.ThisData.fThisSubS) < 9.999999e+07)
                                    s = m_pFun.MyFloatToStr00(DetailShow.ThisData.fThisSubS / 1000.0,
                                        m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit],
                                        m_RpCfg.ThisCfg.m_iRpSettleDot);
                            }

                    r[0 + 2] = s;

                    s = "/";
                    // Column 3, the total, needs a record (TimesN not -1). If that record is older
                    // than the end period, its own period number follows the value in brackets; a
                    // total last measured in period 7 ends in "(7)".
                    if (m_pDetailRES[1].ThisData.TimesN != -1)
                        if (Math.Abs(DetailShow.ThisData.fTotalS) < 9.999999e+07)
                        {
                            s = m_pFun.MyFloatToStr00(DetailShow.ThisData.fTotalS / 1000.0,
                                m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit],
                                m_RpCfg.ThisCfg.m_iRpSettleDot);

                            if (m_pDetailRES[1].ThisData.TimesN != m_pTimesToTD.ThisTD.TimesN)
                                s = s + "(" + m_pDetailRES[1].ThisData.TimesN.ToString() + ")";
                        }
                    r[0 + 3] = s;

                    // Column 4 is the displacement speed: total divided by TotalDays, times
                    // m_fSpeedEcof[0], then /1000. With TotalDays at 0 or below it stays "/", so
                    // no division by zero occurs. A total of 20 over 10 days gives 2 times the
                    // factor before the /1000.
                    s = "/";
                    if (Math.Abs(DetailShow.ThisData.fTotalS) < 9.999999e+07)
                        if (DetailShow.ThisData.TotalDays > 0)
                        {
                            s = m_pFun.MyFloatToStr00(m_fSpeedEcof[0] * DetailShow.ThisData.fTotalS / DetailShow.ThisData.TotalDays / 1000.0,
                                m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit],
                                m_RpCfg.ThisCfg.m_iRpSpeedDot);

                            if (m_pDetailRES[1].ThisData.TimesN != m_pTimesToTD.ThisTD.TimesN)
                                s = s + "(" + m_pDetailRES[1].ThisData.TimesN.ToString() + ")";
                        }
                    r[0 + 4] = s;

                    // The note is rebuilt for each row and its entries are joined with "*". A
                    // displacement first-period marker is added when the start record is not from
                    // the chosen start period, and a repair count is added when the fetch reported
                    // repairs.
                    sNote = "";
                    if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 9.999999e+07)
                        if (m_pDetailRES[0].ThisData.TimesN != m_pTimesSStartTD.ThisTD.TimesN)
                            sNote += "*" + m_cAdded + "*位移首期(" + m_pDetailRES[0].ThisData.TimesN.ToString() + ")";
                    if (m_iRepaired > 0)
                        sNote += "*" + m_sRepair + "(" + m_iRepaired.ToString() + ")";

                    //是否具有相应的沉降点
                    yNextPoints = m_pFun.GetASettlementPoints(pBuilding, pn.Text);
                    // Everything taken from m_pDetailRES for the displacement point must be read
                    // by this point, because the settlement fetch below overwrites the same array
                    // and m_iRepaired.
                    if (yNextPoints == null)
                    {
                        //没有沉降点
                        sNote += "*无沉降点";
                        // With no matching settlement point, the note gets the no-settlement
                        // marker and all four settlement columns show "/".
                        r[0 + 9] = sNote;

                        r[0 + 5] = "/";
                        r[0 + 6] = "/";
                        r[0 + 7] = "/";
                        r[0 + 8] = "/";
                    }
                    else
                    {
                        // If a matching settlement point exists but is neither selected nor
                        // covered by the all-points box, columns 5 to 9 of this row stay unset, so
                        // the note built above is not written.
                        if (this.checkBoxAllPoint.Checked || yNextPoints.ThisData.Checked == 7)
                        {
                            // Fetches settlement data for yNextPoints.PNext using the building's
                            // period dates. This reuses m_pDetailRES and replaces m_iRepaired with
                            // this point's repair count.
                            m_iRepaired = m_pFun.GetPointsDataDetailOfATime(m_pDetailRES,
                                m_pTimesSStartTD.ThisTD.ymdhm, m_pTimesToTD.ThisTD.ymdhm,
                                yNextPoints.PNext, pBuilding.BuildingTimesDate);

                            m_bAddedPoint = false;

                            s = "/";

                            // Column 5 prints the height without the /1000 step, using the height
                            // unit and decimals from sysParam.
                            if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)
                                if (Math.Abs(m_pDetailRES[1].ThisData.fHeight) < 9.999999e+07)
                                    s = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fHeight,
                                        m_pFun.fUnitParameter[sysParam.ThisCfg.m_iRpHeightUnit],
                                        sysParam.ThisCfg.m_iRpHeightDot);
                            r[0 + 5] = s;

                            s = "/";
                            // Column 6 uses the gate of column 2, but with bThisS it prints fThisS
                            // / 1000 alone rather than a vector length. Otherwise it prints
                            // fThisSubS without dividing by 1000.
                            if (m_pTimesSStartTD != m_pTimesToTD)
                                if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)
                                    if (m_pDetailRES[1].ThisData.bThisS)
                                    {
                                        s = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisS / 1000.0,
                                            m_pFun.fUnitParameter[sysParam.ThisCfg.m_iRpSettleUnit],
                                            sysParam.ThisCfg.m_iRpSettleDot);
                                        s += m_sRepairKH;
                                    }
                                    else
                                    {
                                        if (Math.Abs(m_pDetailRES[1].ThisData.fThisSubS) < 9.999999e+07)
                                            s = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisSubS,
                                                m_pFun.fUnitParameter[sysParam.ThisCfg.m_iRpSettleUnit],
                                                sysParam.ThisCfg.m_iRpSettleDot);
                                    }

                            r[0 + 6] = s;

                            s = "/";
                            // Column 7 prints the settlement total with the same bracketed period
                            // number as column 3. It has no TimesN != -1 test and no /1000 step.
                            if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 9.999999e+07)
                            {
                                s = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fTotalS,
                                    m_pFun.fUnitParameter[sysParam.ThisCfg.m_iRpSettleUnit],
                                    sysParam.ThisCfg.m_iRpSettleDot);

                                if (m_pDetailRES[1].ThisData.TimesN != m_pTimesToTD.ThisTD.TimesN)
                                    s = s + "(" + m_pDetailRES[1].ThisData.TimesN.ToString() + ")";
                            }
                            r[0 + 7] = s;

                            s = "/";
                            // Column 8 is the settlement speed, fTotalS / TotalDays times
                            // fSpeedEcof[0]. The gate checks fThisSubS against the bound and
                            // requires TotalDays above 0.
                            if (Math.Abs(m_pDetailRES[1].ThisData.fThisSubS) < 9.999999e+07)
                                if (m_pDetailRES[1].ThisData.TotalDays > 0)
                                {
                                    s = m_pFun.MyFloatToStr00(fSpeedEcof[0] * m_pDetailRES[1].ThisData.fTotalS / m_pDetailRES[1].ThisData.TotalDays,
                                        m_pFun.fUnitParameter[sysParam.ThisCfg.m_iRpSettleUnit],
                                        sysParam.ThisCfg.m_iRpSpeedDot);

                                    if (m_pDetailRES[1].ThisData.TimesN != m_pTimesToTD.ThisTD.TimesN)
                                        s = s + "(" + m_pDetailRES[1].ThisData.TimesN.ToString() + ")";
                                }
                            r[0 + 8] = s;

                            // The settlement first-period marker is added only when the start
                            // record is not from the chosen start period and its ymdhm is exactly
                            // -1.0.
                            if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 9.999999e+07)
                            {
                                if (m_pDetailRES[0].ThisData.TimesN != m_pTimesSStartTD.ThisTD.TimesN)
                                    if (m_pDetailRES[0].ThisData.ymdhm == -1.0)
                                        sNote += "*" + m_cAdded + "*沉降首期(" + m_pDetailRES[0].ThisData.TimesN.ToString() + ")";
                            }
                            if (m_iRepaired > 0)
                                sNote += "*" + m_sRepair + "(" + m_iRepaired.ToString() + ")";

                            // Column 9 receives the note with both displacement and settlement
                            // entries.
                            r[0 + 9] = sNote;
                        }
                    }
                }
                // Moves on to the next sibling; the loop ends after the last child.
                pn = pn.NextNode;
            }

            // Gets the workbook for the file chosen in saveFileDialog1; m_ExcelBook and
            // m_TabsSheet are form fields that the helpers below also use.
            m_ExcelBook = m_pFun.GetBooks(m_Excel, saveFileDialog1.FileName);
            // Total page count for the page footer, derived from the row count with 25 rows per
            // page; the other arguments are passed as given.
            m_iTotalPages = GetTotalPages(1, RP_dataSet.Tables["ST_Tab_1"].Rows.Count,
                25, 1, 2, 16);

            // Each pass prints one page starting at row rcn. With 60 selected points the table has
            // 61 rows, so rcn takes 1, 26 and 51, and three sheets are created.
            for (rcn = 1; rcn < RP_dataSet.Tables["ST_Tab_1"].Rows.Count; rcn += 25)
            {
                m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);

                // A new page is copied from the template m_XLTTabsSheet, placed relative to the
                // current last sheet, so pages are added in order.
                m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);

                ts += 1;
                // The sheet is named after its page number, so the second page is named 第2页.
                m_TabsSheet.Name = "第" + ts.ToString() + "页";

                // Page ts of m_iTotalPages goes in B1:H1, and the project name goes in A4:G4.
                AddTabelPages(m_TabsSheet, ts.ToString(), m_iTotalPages.ToString(), "B1", "H1");
                m_pFun.AddTabelString(m_TabsSheet,
                    m_RpCurrentProjectNode.Text,
                    "A4", "G4", 1, false);

                // Title in row 2, then the placeholder "n" in A3:J3 is replaced by the end period
                // number, and the period date goes in A7:J7.
                AddTabelTitle(m_TabsSheet, "A2", "J2");

                //替换第二行
                m_pFun.ReplaceCellString(m_TabsSheet, "A3", "J3", "n",
                    m_pTimesToTD.ThisTD.TimesN.ToString());

                //编号/观测日期/期/观测周期
                m_pFun.AddTabelString(m_TabsSheet,
                    m_pFun.GetTablesDateTime(m_pTimesToTD, p_dateType),
                    "A7", "J7", 1, false);

                // The unit and signature at row 37, and the three header blocks on row 6, are
                // fixed cells of the 25-row template.
                AddTabelMeasureUnit(m_TabsSheet, "E37", "J37", true);

                AddTabelDataUnit_SPWY_ZB_5(m_TabsSheet);
                AddTabelLeft(m_TabsSheet, "A6", "D6", true);
                AddTabelMiddle(m_TabsSheet, "E6", "G6", true);
                AddTabelRight(m_TabsSheet, "H6", "J6", true);
                m_pFun.AddTabelString(m_TabsSheet, GetSignName(0), "A37", "D37", 1, false);
                // Copies the ten DataTable columns for rows rcn to rcn + 25 into sheet columns 1
                // to 10; SetDataSetTableToSheetCells decides where the block starts on the sheet.
                m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 0, 10,
                    rcn, rcn + 25, m_TabsSheet, 1, 10);
            }
            // The book is saved once, after all pages exist; the map is then deleted when
            // m_bProgramMap is set.
            m_pFun.BookSaveAs(saveFileDialog1.FileName, m_ExcelBook);
            if (m_bProgramMap)
                DeleteMap();
            // Returns true whenever the method finishes; no failure inside the helpers is turned
            // into false here.
            return true;
        }

        //++++++++++++++++++++++++++++++++++++++++++++++++++++++++
        //直线型水平位移-沉降统计表(带建筑物简图)
        //No Prompt
        //----/////////////////////////////////////
        private bool SetSPWY_Tab_ZB_6()
        {
            // Produces the same rows as the 25-row table but pages them 12 at a time, with a
            // building outline on the template and, when allowed, on each page.
            int rcn;
            //插入多页表时Excel文件自动增加表的数量
            int ts = 0;

            int i;
            int p_dateType;
            SettlementPoints yPoints = null;
            SettlementPoints yNextPoints = null;
            TreeNode pn = null;
            TreeNode BuildingNode = null;
            DataRow r;
            double fs = 0.0; //整理点的边长 

            //物体编号
            string sNameMatch = "";
            string s = "";
            string sNote = "";
            PointsDataDetail DataDetail = new PointsDataDetail();
            PointsDataDetail DetailShow = new PointsDataDetail();
            Building pBuilding = null;

            // The same configuration split applies: sysParam formats the settlement half and
            // m_RpCfg formats the displacement half.
            SysCfgRP sysParam = m_pFun.GetRpSysConfig(m_cfg, 13, 0);

            //速度单位
            double[] fSpeedEcof = new double[1];
            string sSpeedUnit = m_pFun.GetSpeedUnit(sysParam.ThisCfg.m_iRpSpeedUnit,
                sysParam.ThisCfg.m_iRpSettleUnit, fSpeedEcof);

            // ST_Tab_1 is shared with the other table builders, so it is reset here to ten columns
            // plus a blank row 0.
            RP_dataSet.Tables["ST_Tab_1"].Clear();
            RP_dataSet.Tables["ST_Tab_1"].Columns.Clear();
            for (i = 0; i < 10; i++)
                ST_Tab_1.Columns.Add();

            r = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(r);

            p_dateType = m_pFun.GetDateTimeType(m_RpCfg, m_RpTCB.BuildingTimesDate);

            //BuildingNode
            BuildingNode = m_pFun.GetBuildingNode(m_RpTCBNode, 13);
            if (BuildingNode != null)
                pBuilding = (Building)(BuildingNode.Tag);
            pn = m_RpTCBNode.FirstNode;
            while (pn != null)
            {
                // Same selection rule: the all-points box, or Checked equal to 7.
                yPoints = (SettlementPoints)pn.Tag;
                //沉降点
                if (this.checkBoxAllPoint.Checked || yPoints.ThisData.Checked == 7)
                {
                    label11.Text = pn.Text;
                    label11.Refresh();
                    r = RP_dataSet.Tables["ST_Tab_1"].NewRow();
                    RP_dataSet.Tables["ST_Tab_1"].Rows.Add(r);

                    m_bAddedPoint = false;

                    // First fetch, for the displacement point; m_pDetailRES and m_iRepaired
                    // describe this point until the settlement fetch replaces them.
                    m_iRepaired = m_pFun.GetPointsDataDetailOfATime16(m_pDetailRES,
                        m_pTimesSStartTD.ThisTD.ymdhm, m_pTimesToTD.ThisTD.ymdhm,
                        yPoints, m_RpTCB.BuildingTimesDate);

                    //重测切换无初期值
                    //所向位移直接利用当前和前次

                    DetailShow = m_pDetailRES[1].Clone();
                    // DataDetail starts from the start record with zeroed totals; after
                    // ChangeTwoPointsDataDetail_11, DetailShow supplies columns 1 to 4.
                    DataDetail = m_pDetailRES[0].Clone();
                    DataDetail.ThisData.fTotalS = 0.0;
                    DataDetail.ThisData.fTotalLoad = 0.0;
                    m_pFun.ChangeTwoPointsDataDetail_11(DataDetail, DetailShow, 0);

                    sNameMatch = SetBuildingPointName(pn);
                    r[0 + 0] = sNameMatch;

                    s = "/";
                    if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)
                        if (Math.Abs(DetailShow.ThisData.fHeight) < 9.999999e+07)
                            s = m_pFun.MyFloatToStr00(DetailShow.ThisData.fHeight / 1000.0,
                                m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit],
                                m_RpCfg.ThisCfg.m_iRpSettleDot);
                    r[0 + 1] = s;

                    s = "/";
                    if (m_pTimesSStartTD != m_pTimesToTD)
                        if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)
                            if (m_pDetailRES[1].ThisData.bThisS)
                            {
                                // Vector length again: fThisS 6 and fThisDy 8 give 10 before the
                                // /1000 step and unit scaling.
                                fs = Math.Sqrt(m_pDetailRES[1].ThisData.fThisS * m_pDetailRES[1].ThisData.fThisS
                                    + m_pDetailRES[1].ThisData.fThisDy * m_pDetailRES[1].ThisData.fThisDy);
                                s = m_pFun.MyFloatToStr00(fs / 1000.0,
                                    m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit],
                                    m_RpCfg.ThisCfg.m_iRpSettleDot);
                                s += m_sRepairKH;
                            }
                            else
                            {
                                if (Math.Abs(DetailShow.ThisData.fThisSubS) < 9.999999e+07)
                                    s = m_pFun.MyFloatToStr00(DetailShow.ThisData.fThisSubS / 1000.0,
                                        m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit],
                                        m_RpCfg.ThisCfg.m_iRpSettleDot);
                            }

                    r[0 + 2] = s;

                    s = "/";
                    // The total uses the same bracket rule: a record from a period earlier than
                    // m_pTimesToTD shows its own period number after the value.
                    if (m_pDetailRES[1].ThisData.TimesN != -1)
                        if (Math.Abs(DetailShow.ThisData.fTotalS) < 9.999999e+07)
                        {
                            s = m_pFun.MyFloatToStr00(DetailShow.ThisData.fTotalS / 1000.0,
                                m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit],
                                m_RpCfg.ThisCfg.m_iRpSettleDot);

                            if (m_pDetailRES[1].ThisData.TimesN != m_pTimesToTD.ThisTD.TimesN)
                                s = s + "(" + m_pDetailRES[1].ThisData.TimesN.ToString() + ")";
                        }
                    r[0 + 3] = s;

                    s = "/";
                    if (Math.Abs(DetailShow.ThisData.fTotalS) < 9.999999e+07)
                        if (DetailShow.ThisData.TotalDays > 0)
                        {
                            // The speed divides by TotalDays only when it is positive; the
                            // m_fSpeedEcof[0] factor is applied before the /1000 step.
                            s = m_pFun.MyFloatToStr00(m_fSpeedEcof[0] * DetailShow.ThisData.fTotalS / DetailShow.ThisData.TotalDays / 1000.0,
                                m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit],
                                m_RpCfg.ThisCfg.m_iRpSpeedDot);

                            if (m_pDetailRES[1].ThisData.TimesN != m_pTimesToTD.ThisTD.TimesN)
                                s = s + "(" + m_pDetailRES[1].ThisData.TimesN.ToString() + ")";
                        }
                    r[0 + 4] = s;

                    sNote = "";
                    if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 9.999999e+07)
                        if (m_pDetailRES[0].ThisData.TimesN != m_pTimesSStartTD.ThisTD.TimesN)
                            sNote += "*" + m_cAdded + "*位移首期(" + m_pDetailRES[0].ThisData.TimesN.ToString() + ")";
                    if (m_iRepaired > 0)
                        sNote += "*" + m_sRepair + "(" + m_iRepaired.ToString() + ")";

                    //是否具有相应的沉降点
                    yNextPoints = m_pFun.GetASettlementPoints(pBuilding, pn.Text);
                    // Lookup uses the node's display text; a point without a counterpart gets only
                    // slashes in columns 5 to 8.
                    if (yNextPoints == null)
                    {
                        //没有沉降点
                        sNote += "*无沉降点";
                        r[0 + 9] = sNote;

                        r[0 + 5] = "/";
                        r[0 + 6] = "/";
                        r[0 + 7] = "/";
                        r[0 + 8] = "/";
                    }
                    else
                    {
                        if (this.checkBoxAllPoint.Checked || yNextPoints.ThisData.Checked == 7)
                        {
                            // Second fetch, overwriting the displacement results; columns 5 to 9
                            // and the settlement notes read only these new values.
                            m_iRepaired = m_pFun.GetPointsDataDetailOfATime(m_pDetailRES,
                                m_pTimesSStartTD.ThisTD.ymdhm, m_pTimesToTD.ThisTD.ymdhm,
                                yNextPoints.PNext, pBuilding.BuildingTimesDate);

                            m_bAddedPoint = false;

                            s = "/";

                            if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)
                                if (Math.Abs(m_pDetailRES[1].ThisData.fHeight) < 9.999999e+07)
                                    s = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fHeight,
                                        m_pFun.fUnitParameter[sysParam.ThisCfg.m_iRpHeightUnit],
                                        sysParam.ThisCfg.m_iRpHeightDot);
                            r[0 + 5] = s;

                            s = "/";
                            if (m_pTimesSStartTD != m_pTimesToTD)
                                if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)
                                    if (m_pDetailRES[1].ThisData.bThisS)
                                    {
                                        s = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisS / 1000.0,
                                            m_pFun.fUnitParameter[sysParam.ThisCfg.m_iRpSettleUnit],
                                            sysParam.ThisCfg.m_iRpSettleDot);
                                        s += m_sRepairKH;
                                    }
                                    else
                                    {
                                        if (Math.Abs(m_pDetailRES[1].ThisData.fThisSubS) < 9.999999e+07)
                                            s = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisSubS,
                                                m_pFun.fUnitParameter[sysParam.ThisCfg.m_iRpSettleUnit],
                                                sysParam.ThisCfg.m_iRpSettleDot);
                                    }

                            r[0 + 6] = s;

                            s = "/";
                            if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 9.999999e+07)
                            {
                                s = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fTotalS,
                                    m_pFun.fUnitParameter[sysParam.ThisCfg.m_iRpSettleUnit],
                                    sysParam.ThisCfg.m_iRpSettleDot);

                                if (m_pDetailRES[1].ThisData.TimesN != m_pTimesToTD.ThisTD.TimesN)
                                    s = s + "(" + m_pDetailRES[1].ThisData.TimesN.ToString() + ")";
                            }
                            r[0 + 7] = s;

                            s = "/";
                            // Again the gate tests fThisSubS, while the printed speed is computed
                            // from fTotalS.
                            if (Math.Abs(m_pDetailRES[1].ThisData.fThisSubS) < 9.999999e+07)
                                if (m_pDetailRES[1].ThisData.TotalDays > 0)
                                {
                                    s = m_pFun.MyFloatToStr00(fSpeedEcof[0] * m_pDetailRES[1].ThisData.fTotalS / m_pDetailRES[1].ThisData.TotalDays,
                                        m_pFun.fUnitParameter[sysParam.ThisCfg.m_iRpSettleUnit],
                                        sysParam.ThisCfg.m_iRpSpeedDot);

                                    if (m_pDetailRES[1].ThisData.TimesN != m_pTimesToTD.ThisTD.TimesN)
                                        s = s + "(" + m_pDetailRES[1].ThisData.TimesN.ToString() + ")";
                                }
                            r[0 + 8] = s;

                            if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 9.999999e+07)
                            {
                                if (m_pDetailRES[0].ThisData.TimesN != m_pTimesSStartTD.ThisTD.TimesN)
                                    if (m_pDetailRES[0].ThisData.ymdhm == -1.0)
                                        sNote += "*" + m_cAdded + "*沉降首期(" + m_pDetailRES[0].ThisData.TimesN.ToString() + ")";
                            }
                            if (m_iRepaired > 0)
                                sNote += "*" + m_sRepair + "(" + m_iRepaired.ToString() + ")";

                            r[0 + 9] = sNote;
                        }
                    }
                }
                pn = pn.NextNode;
            }

            // The outline for the selected table type is drawn on the template sheet in A22:J22
            // before any page is copied from it.
            DrawABuildingsOutline(comboBoxTableType.SelectedIndex,
                m_XLTTabsSheet, "A22", "J22");

            m_ExcelBook = m_pFun.GetBooks(m_Excel, saveFileDialog1.FileName);

            // 12 rows per page here, matching the rcn step below; the unit and signature move up
            // to row 25.
            m_iTotalPages = GetTotalPages(1, RP_dataSet.Tables["ST_Tab_1"].Rows.Count,
                12, 1, 2, 16);

            // With 30 selected points the table has 31 rows, so rcn takes 1, 13 and 25, giving
            // three sheets.
            for (rcn = 1; rcn < RP_dataSet.Tables["ST_Tab_1"].Rows.Count; rcn += 12)
            {
                m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);

                m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);

                ts += 1;
                m_TabsSheet.Name = "第" + ts.ToString() + "页";

                AddTabelPages(m_TabsSheet, ts.ToString(), m_iTotalPages.ToString(), "B1", "H1");
                m_pFun.AddTabelString(m_TabsSheet,
                    m_RpCurrentProjectNode.Text,
                    "A4", "G4", 1, false);

                AddTabelTitle(m_TabsSheet, "A2", "J2");

                //替换第二行
                m_pFun.ReplaceCellString(m_TabsSheet, "A3", "J3", "n",
                    m_pTimesToTD.ThisTD.TimesN.ToString());

                //编号/观测日期/期/观测周期
                m_pFun.AddTabelString(m_TabsSheet,
                    m_pFun.GetTablesDateTime(m_pTimesToTD, p_dateType),
                    "A7", "J7", 1, false);

                // In this template, the measure unit and signature sit at row 25 instead of row
                // 37.
                AddTabelMeasureUnit(m_TabsSheet, "E25", "J25", true);

                // Uses the same data-unit helper as the 25-row table.
                AddTabelDataUnit_SPWY_ZB_5(m_TabsSheet);
                AddTabelLeft(m_TabsSheet, "A6", "D6", true);
                AddTabelMiddle(m_TabsSheet, "E6", "G6", true);
                AddTabelRight(m_TabsSheet, "H6", "J6", true);
                m_pFun.AddTabelString(m_TabsSheet, GetSignName(0), "A25", "D25", 1, false);
                m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 0, 10,
                    rcn, rcn + 12, m_TabsSheet, 1, 10);
                // When m_bCanInsertMap is set, the outline is also inserted into each copied page
                // after its data is written.
                if (this.m_bCanInsertMap)
                    InsertABuildingsOutline(m_TabsSheet);
            }
            // Saved after the last page; the map is removed afterwards when m_bProgramMap is set,
            // and the method returns true.
            m_pFun.BookSaveAs(saveFileDialog1.FileName, m_ExcelBook);
            if (m_bProgramMap)
                DeleteMap();
            return true;
        }

    }
}
