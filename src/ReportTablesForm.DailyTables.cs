/*
 * Builds two paged Excel reports. Each row pairs a chosen point under the current report node with
 * the settlement point of the same name in a building found under that node. Both methods first
 * fill the shared ST_Tab_1 table with a blank headline row and then one ten-column row per
 * reported point. They then copy a template sheet once per page, fill its header and footer cells,
 * write a slice of rows into each copy, and save the workbook under the save dialog's file name.
 * The shared m_pDetailRES buffer and m_iRepaired are overwritten by every data fetch, so each
 * column is formatted right after the fetch it belongs to.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using System.Data.OleDb;
using Microsoft.Office.Core;
namespace Settlement10x
{
    public partial class ReportTablesForm : Form
    {
        /// <summary>
        /// Fills ST_Tab_1 and writes it out at 25 rows per sheet. Column 0 holds the point name, 1
        /// to 4 the point's own values, 5 to 8 the matched settlement point's values and 9 a
        /// remark. Values that are missing, out of range or from the wrong period appear as "/".
        /// Every path returns true.
        /// </summary>
        private bool SetSPWY_Tab_JL_5()
        {
            int k = 0;
            int i, iDateType;
            SettlementPoints pSP, pNext;
            System.Windows.Forms.TreeNode pNode;
            System.Windows.Forms.TreeNode pLQNode = null;
            System.Data.DataRow drNew;
            string str;
            string sRemark = "";

            Building pLQ = null;

            // Columns 5 to 8 take their units and decimal places from this config, while columns 1
            // to 4 use m_RpCfg.
            SysCfgRP cfgHeight = m_pFun.GetRpSysConfig(m_cfg, 13, 0);
            double[] dSpeed_Ecof = new double[1];
            // The one-element array lets GetSpeedUnit hand back a coefficient in element 0. Only
            // the speed in column 8 uses it; column 4 multiplies by m_fSpeedEcof instead.
            string speed_unit = m_pFun.GetSpeedUnit(cfgHeight.ThisCfg.m_iRpSpeedUnit, cfgHeight.ThisCfg.m_iRpSettleUnit, dSpeed_Ecof);

            // Clearing the rows and columns and then adding ten unnamed columns resets the table,
            // so rows from an earlier report do not carry over.
            RP_dataSet.Tables["ST_Tab_1"].Clear();
            RP_dataSet.Tables["ST_Tab_1"].Columns.Clear();
            for (i = 0; i < 10; i++) ST_Tab_1.Columns.Add();

            // Row 0 stays blank as the headline row, which is why the paging loop below starts at
            // row 1.
            drNew = RP_dataSet.Tables["ST_Tab_1"].NewRow();// Headline
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(drNew);

            iDateType = m_pFun.GetDateTimeType(m_RpCfg, m_RpTCB.BuildingTimesDate);

            // The building found here supplies the settlement points paired by name with each
            // point below. If no node is found, pLQ stays null.
            pLQNode = m_pFun.GetBuildingNode(m_RpTCBNode, 13);
            if (pLQNode != null) pLQ = (Building)pLQNode.Tag;

            // Walks only the direct children of the report node, in tree order, and that order
            // becomes the row order of the report.
            pNode = m_RpTCBNode.FirstNode;
            while (pNode != null)
            {
                pSP = (SettlementPoints)pNode.Tag;
                // A point gets a row when the all-points box is ticked or its Checked value equals
                // 7.
                if (checkBoxAllPoint.Checked == true || pSP.ThisData.Checked == 7)
                {
                    // Shows the current point name and repaints the label at once, so the form
                    // shows progress while the loop runs.
                    label11.Text = pNode.Text;
                    label11.Refresh();

                    drNew = RP_dataSet.Tables["ST_Tab_1"].NewRow();// Sp-Yw
                    RP_dataSet.Tables["ST_Tab_1"].Rows.Add(drNew);
                    m_bAddedPoint = false;
                    // Fills m_pDetailRES for the range from the start period to the end period.
                    // Index 1 is checked against the end period and index 0 against the start
                    // period below, and the returned count feeds the repair remark.
                    m_iRepaired = m_pFun.GetPointsDataDetailOfATime16(m_pDetailRES,
                        m_pTimesSStartTD.ThisTD.ymdhm, m_pTimesToTD.ThisTD.ymdhm, pSP, m_RpTCB.BuildingTimesDate);

                    str = SetBuildingPointName(pNode);
                    drNew[0] = str;

                    str = "/";
                    // Height is printed only when the index 1 record belongs to the end period
                    // itself and its magnitude is below the bound; otherwise the cell keeps "/".
                    if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)
                        if (Math.Abs(m_pDetailRES[1].ThisData.fHeight) < 9.999999e+07)
                            str = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fHeight / 1000d,
                                m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                    drNew[1] = str;

                    str = "/";
                    // The per-period change needs distinct start and end period objects and a
                    // record from the end period. When bThisS is set, fThisS is printed with the
                    // m_sRepairKH suffix; otherwise fThisSubS is printed if it is within the
                    // bound.
                    if (m_pTimesSStartTD != m_pTimesToTD)
                        if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)
                            if (m_pDetailRES[1].ThisData.bThisS)
                            {
                                str = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisS / 1000d,
                                    m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                                str += m_sRepairKH;
                            }
                            else
                                if (Math.Abs(m_pDetailRES[1].ThisData.fThisSubS) < 9.999999e+07)
                                    str = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisSubS / 1000d,
                                        m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                    drNew[2] = str;

                    str = "/";
                    // A TimesN of -1 keeps "/". When the record comes from an earlier period, its
                    // number is appended: with end period 8 and last data in period 6 the cell
                    // reads like "12.3(6)".
                    if (m_pDetailRES[1].ThisData.TimesN != -1)
                        if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 9.999999e+07)
                        {
                            str = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fTotalS / 1000d,
                                m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                            if (m_pDetailRES[1].ThisData.TimesN != m_pTimesToTD.ThisTD.TimesN)
                                str = str + "(" + m_pDetailRES[1].ThisData.TimesN.ToString() + ")";
                        }
                    drNew[3] = str;

                    str = "/";
                    // Speed is the cumulative value divided by elapsed days, and TotalDays must be
                    // positive to avoid dividing by zero. For fTotalS 12, TotalDays 4 and a
                    // coefficient of 1 this gives 3, which is then divided by 1000 before unit
                    // scaling.
                    if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 9.999999e+07
                        && m_pDetailRES[1].ThisData.TotalDays > 0)
                    {
                        str = m_pFun.MyFloatToStr00(m_fSpeedEcof[0] * m_pDetailRES[1].ThisData.fTotalS / m_pDetailRES[1].ThisData.TotalDays / 1000d,
                            m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSpeedDot);
                        if (m_pDetailRES[1].ThisData.TimesN != m_pTimesToTD.ThisTD.TimesN)
                            str = str + "(" + m_pDetailRES[1].ThisData.TimesN.ToString() + ")";
                    }
                    drNew[4] = str;

                    // The remark is reset for every point. The first-period marker is added only
                    // when the index 0 record is not from the chosen start period.
                    sRemark = "";
                    if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 9.999999e+07)
                        if (m_pDetailRES[0].ThisData.TimesN != m_pTimesSStartTD.ThisTD.TimesN)
                            sRemark = sRemark + "*" + m_cAdded + "*位移首期(" + m_pDetailRES[0].ThisData.TimesN.ToString() + ")";
                    // This uses the repair count from the first fetch, so it must be appended
                    // before the second fetch overwrites m_iRepaired.
                    if (m_iRepaired > 0) sRemark = sRemark + "*" + m_sRepair + "(" + m_iRepaired.ToString() + ")";
                    // Looks up the settlement point whose node text matches this point's node text
                    // in the building found above.
                    pNext = m_pFun.GetASettlementPoints(pLQ, pNode.Text);

                    // Without a match, columns 5 to 8 get "/" and the remark ends with the
                    // missing-point marker.
                    if (pNext == null)
                    {
                        sRemark = sRemark + "*无沉降点";
                        drNew[9] = sRemark;
                        drNew[5] = "/";
                        drNew[6] = "/";
                        drNew[7] = "/";
                        drNew[8] = "/";
                    }
                    else
                        if (checkBoxAllPoint.Checked == true || pNext.ThisData.Checked == 7)
                        {
                            // This second fetch overwrites m_pDetailRES and m_iRepaired. The
                            // columns above are already written, and every check below reads the
                            // matched point's data.
                            m_iRepaired = m_pFun.GetPointsDataDetailOfATime(m_pDetailRES, m_pTimesSStartTD.ThisTD.ymdhm, m_pTimesToTD.ThisTD.ymdhm, pNext.PNext, pLQ.BuildingTimesDate);
                            m_bAddedPoint = false;

                            str = "/";
                            // Unlike column 1, this height is not divided by 1000 and uses
                            // cfgHeight's height unit and decimal places.
                            if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)
                                if (Math.Abs(m_pDetailRES[1].ThisData.fHeight) < 9.999999e+07)
                                    str = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fHeight,
                                        m_pFun.fUnitParameter[cfgHeight.ThisCfg.m_iRpHeightUnit], cfgHeight.ThisCfg.m_iRpHeightDot);
                            drNew[5] = str;

                            str = "/";
                            // Follows the same rule as column 2 but with cfgHeight settings; only
                            // the fThisS branch is divided by 1000.
                            if (m_pTimesSStartTD != m_pTimesToTD)
                                if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)
                                    if (m_pDetailRES[1].ThisData.bThisS)
                                    {
                                        str = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisS / 1000d,
                                            m_pFun.fUnitParameter[cfgHeight.ThisCfg.m_iRpSettleUnit], cfgHeight.ThisCfg.m_iRpSettleDot);
                                        str += m_sRepairKH;
                                    }
                                    else
                                        if (Math.Abs(m_pDetailRES[1].ThisData.fThisSubS) < 9.999999e+07)
                                            str = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisSubS,
                                                m_pFun.fUnitParameter[cfgHeight.ThisCfg.m_iRpSettleUnit], cfgHeight.ThisCfg.m_iRpSettleDot);
                            drNew[6] = str;

                            str = "/";
                            // Unlike column 3, there is no TimesN check for -1 here: only the
                            // magnitude bound decides whether a value appears, with the "(n)"
                            // suffix for an older period.
                            if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 9.999999e+07)
                            {
                                str = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fTotalS,
                                    m_pFun.fUnitParameter[cfgHeight.ThisCfg.m_iRpSettleUnit], cfgHeight.ThisCfg.m_iRpSettleDot);
                                if (m_pDetailRES[1].ThisData.TimesN != m_pTimesToTD.ThisTD.TimesN)
                                    str = str + "(" + m_pDetailRES[1].ThisData.TimesN.ToString() + ")";
                            }
                            drNew[7] = str;

                            str = "/";
                            // Uses the coefficient from GetSpeedUnit and no division by 1000. For
                            // fTotalS 12, TotalDays 4 and a coefficient of 0.5, the value is 1.5
                            // before unit scaling.
                            if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 9.999999e+07
                                && m_pDetailRES[1].ThisData.TotalDays > 0)
                            {
                                str = m_pFun.MyFloatToStr00(dSpeed_Ecof[0] * m_pDetailRES[1].ThisData.fTotalS / m_pDetailRES[1].ThisData.TotalDays,
                                    m_pFun.fUnitParameter[cfgHeight.ThisCfg.m_iRpSettleUnit], cfgHeight.ThisCfg.m_iRpSpeedDot);
                                if (m_pDetailRES[1].ThisData.TimesN != m_pTimesToTD.ThisTD.TimesN)
                                    str = str + "(" + m_pDetailRES[1].ThisData.TimesN.ToString() + ")";
                            }
                            drNew[8] = str;

                            // The marker here also needs the index 0 record's ymdhm to equal -1, a
                            // stricter test than the one for the first half of the row.
                            if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 9.999999e+07)
                            {
                                if (m_pDetailRES[0].ThisData.TimesN != m_pTimesSStartTD.ThisTD.TimesN)
                                    if (m_pDetailRES[0].ThisData.ymdhm == -1d)
                                        sRemark = sRemark + "*" + m_cAdded + "*沉降首期(" + m_pDetailRES[0].ThisData.TimesN.ToString() + ")";
                            }
                            if (m_iRepaired > 0) sRemark = sRemark + "*" + m_sRepair + "(" + m_iRepaired.ToString() + ")";
                            // The remark combines the markers from both fetches, each prefixed
                            // with "*", in fetch order.
                            drNew[9] = sRemark;
                        }
                }

                pNode = pNode.NextNode;
            }

            // The workbook obtained here receives every page and is saved under the same file name
            // at the end.
            m_ExcelBook = m_pFun.GetBooks(m_Excel, saveFileDialog1.FileName);
            // The page total uses the same 25-row page size as the loop, so the "page k of n"
            // labels match the number of sheets made.
            m_iTotalPages = GetTotalPages(1, RP_dataSet.Tables["ST_Tab_1"].Rows.Count, 25, 1, 2, 16);// Headline

            // Pages start at rows 1, 26, 51 and so on. A headline plus 60 points is 61 rows, which
            // makes three sheets.
            for (i = 1; i < RP_dataSet.Tables["ST_Tab_1"].Rows.Count; i = i + 25)
            {
                // Each page is a fresh copy of the template sheet placed after the current last
                // sheet, so the sheets keep page order.
                m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);
                m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);

                k++;
                // Sheet names carry the counter k, which is 1 for the first copy.
                m_TabsSheet.Name = "第" + k.ToString() + "页";
                AddTabelPages(m_TabsSheet, k.ToString(), m_iTotalPages.ToString(), "B1", "H1");
                m_pFun.AddTabelString(m_TabsSheet, m_RpCurrentProjectNode.Text, "A4", "G4", 1, false);

                AddTabelTitle(m_TabsSheet, "A2", "J2");
                // Replaces the "n" text in the title range with the end period number.
                m_pFun.ReplaceCellString(m_TabsSheet, "A3", "J3", "n", m_pTimesToTD.ThisTD.TimesN.ToString());
                m_pFun.AddTabelString(m_TabsSheet, m_pFun.GetTablesDateTime(m_pTimesToTD, iDateType), "A7", "J7", 1, false);

                AddTabelMeasureUnit(m_TabsSheet, "E37", "J37", true);
                AddTabelDataUnit_SPWY_JL_5(m_TabsSheet);
                AddTabelNote(m_TabsSheet, "A36", "J36", true);
                AddTabelLeft(m_TabsSheet, "A6", "D6", true);
                AddTabelMiddle(m_TabsSheet, "E6", "G6", true);
                AddTabelRight(m_TabsSheet, "H6", "J6", true);
                m_pFun.AddTabelString(m_TabsSheet, GetSignName(0), "A37", "D37", 1, false);

                // Hands table columns 0 to 9 and the row bounds i and i + 25 to
                // SetDataSetTableToSheetCells, which writes that slice into the copied sheet.
                m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"],
                    0, 10, i, i + 25, m_TabsSheet, 1, 10);
            }

            m_pFun.BookSaveAs(saveFileDialog1.FileName, m_ExcelBook);

            // The map cleanup runs only after the workbook has been saved.
            if (m_bProgramMap) DeleteMap();

            return true;
        }

        /// <summary>
        /// Produces the same ten-column table as SetSPWY_Tab_JL_5 but pages it at 12 rows and can
        /// add a building outline to each sheet. Footer text moves up to rows 24 and 25 to fit the
        /// shorter page. Every path returns true.
        /// </summary>
        private bool SetSPWY_Tab_JL_6()
        {
            int k = 0;
            int i, iDateType;
            SettlementPoints pSP, pNext;
            System.Windows.Forms.TreeNode pNode;
            System.Windows.Forms.TreeNode pLQNode = null;
            System.Data.DataRow drNew;
            string str;
            string sRemark = "";

            Building pLQ = null;

            // As in the first report, columns 5 to 8 use this config and columns 1 to 4 use
            // m_RpCfg.
            SysCfgRP cfgHeight = m_pFun.GetRpSysConfig(m_cfg, 13, 0);
            double[] dSpeed_Ecof = new double[1];
            string speed_unit = m_pFun.GetSpeedUnit(cfgHeight.ThisCfg.m_iRpSpeedUnit, cfgHeight.ThisCfg.m_iRpSettleUnit, dSpeed_Ecof);

            RP_dataSet.Tables["ST_Tab_1"].Clear();
            RP_dataSet.Tables["ST_Tab_1"].Columns.Clear();
            for (i = 0; i < 10; i++) ST_Tab_1.Columns.Add();
            // The blank row 0 is why the paging loop below starts at index 1.
            drNew = RP_dataSet.Tables["ST_Tab_1"].NewRow();// Headline
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(drNew);
            iDateType = m_pFun.GetDateTimeType(m_RpCfg, m_RpTCB.BuildingTimesDate);
            pLQNode = m_pFun.GetBuildingNode(m_RpTCBNode, 13);
            if (pLQNode != null) pLQ = (Building)pLQNode.Tag;

            pNode = m_RpTCBNode.FirstNode;
            while (pNode != null)
            {
                pSP = (SettlementPoints)pNode.Tag;
                // Uses the same selection rule as the first report: a ticked all-points box, or a
                // Checked value equal to 7.
                if (checkBoxAllPoint.Checked == true || pSP.ThisData.Checked == 7)
                {
                    label11.Text = pNode.Text;
                    label11.Refresh();

                    drNew = RP_dataSet.Tables["ST_Tab_1"].NewRow();// Sp-Yw
                    RP_dataSet.Tables["ST_Tab_1"].Rows.Add(drNew);
                    m_bAddedPoint = false;
                    // Index 1 of the filled buffer drives the end-period columns, and index 0
                    // drives the first-period remark.
                    m_iRepaired = m_pFun.GetPointsDataDetailOfATime16(m_pDetailRES, m_pTimesSStartTD.ThisTD.ymdhm,
                        m_pTimesToTD.ThisTD.ymdhm, pSP, m_RpTCB.BuildingTimesDate);
                    str = SetBuildingPointName(pNode);
                    drNew[0] = str;

                    str = "/";
                    if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)
                        if (Math.Abs(m_pDetailRES[1].ThisData.fHeight) < 9.999999e+07)
                            str = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fHeight / 1000d,
                                m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                    drNew[1] = str;

                    str = "/";
                    // Stays "/" when start and end are the same period object or the latest record
                    // is from an earlier period.
                    if (m_pTimesSStartTD != m_pTimesToTD)
                        if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)
                            if (m_pDetailRES[1].ThisData.bThisS)
                            {
                                str = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisS / 1000d,
                                    m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                                str += m_sRepairKH;
                            }
                            else if (Math.Abs(m_pDetailRES[1].ThisData.fThisSubS) < 9.999999e+07)
                                str = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisSubS / 1000d,
                                    m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                    drNew[2] = str;

                    str = "/";
                    // With end period 8 and data only up to period 5, the cell shows the
                    // cumulative value followed by "(5)".
                    if (m_pDetailRES[1].ThisData.TimesN != -1)
                        if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 9.999999e+07)
                        {
                            str = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fTotalS / 1000d,
                                m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                            if (m_pDetailRES[1].ThisData.TimesN != m_pTimesToTD.ThisTD.TimesN)
                                str = str + "(" + m_pDetailRES[1].ThisData.TimesN.ToString() + ")";
                        }
                    drNew[3] = str;

                    str = "/";
                    // A TotalDays of zero or less keeps "/" and avoids dividing by zero.
                    if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 9.999999e+07
                        && m_pDetailRES[1].ThisData.TotalDays > 0)
                    {
                        str = m_pFun.MyFloatToStr00(m_fSpeedEcof[0] * m_pDetailRES[1].ThisData.fTotalS / m_pDetailRES[1].ThisData.TotalDays / 1000d,
                            m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSpeedDot);
                        if (m_pDetailRES[1].ThisData.TimesN != m_pTimesToTD.ThisTD.TimesN)
                            str = str + "(" + m_pDetailRES[1].ThisData.TimesN.ToString() + ")";
                    }
                    drNew[4] = str;

                    sRemark = "";
                    if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 9.999999e+07)
                        if (m_pDetailRES[0].ThisData.TimesN != m_pTimesSStartTD.ThisTD.TimesN)
                            sRemark = sRemark + "*" + m_cAdded + "*位移首期(" + m_pDetailRES[0].ThisData.TimesN.ToString() + ")";
                    // Must come before the second fetch, which replaces m_iRepaired with the
                    // matched point's repair count.
                    if (m_iRepaired > 0) sRemark = sRemark + "*" + m_sRepair + "(" + m_iRepaired.ToString() + ")";
                    pNext = m_pFun.GetASettlementPoints(pLQ, pNode.Text);

                    if (pNext == null)
                    {
                        sRemark = sRemark + "*无沉降点";
                        drNew[9] = sRemark;
                        drNew[5] = "/";
                        drNew[6] = "/";
                        drNew[7] = "/";
                        drNew[8] = "/";
                    }
                    else
                        if (checkBoxAllPoint.Checked == true || pNext.ThisData.Checked == 7)
                        {
                            // Overwrites m_pDetailRES with the matched point's data. Every column
                            // from here on reads that data, not the first point's.
                            m_iRepaired = m_pFun.GetPointsDataDetailOfATime(m_pDetailRES, m_pTimesSStartTD.ThisTD.ymdhm, m_pTimesToTD.ThisTD.ymdhm, pNext.PNext,
                                pLQ.BuildingTimesDate);
                            m_bAddedPoint = false;

                            str = "/";
                            if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)
                                if (Math.Abs(m_pDetailRES[1].ThisData.fHeight) < 9.999999e+07)
                                    str = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fHeight,
                                        m_pFun.fUnitParameter[cfgHeight.ThisCfg.m_iRpHeightUnit], cfgHeight.ThisCfg.m_iRpHeightDot);
                            drNew[5] = str;

                            str = "/";
                            if (m_pTimesSStartTD != m_pTimesToTD)
                                if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)
                                    if (m_pDetailRES[1].ThisData.bThisS)
                                    {
                                        str = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisS / 1000d,
                                            m_pFun.fUnitParameter[cfgHeight.ThisCfg.m_iRpSettleUnit], cfgHeight.ThisCfg.m_iRpSettleDot);
                                        str += m_sRepairKH;
                                    }
                                    else
                                        if (Math.Abs(m_pDetailRES[1].ThisData.fThisSubS) < 9.999999e+07)
                                            str = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisSubS,
                                                m_pFun.fUnitParameter[cfgHeight.ThisCfg.m_iRpSettleUnit], cfgHeight.ThisCfg.m_iRpSettleDot);
                            drNew[6] = str;

                            str = "/";
                            // Only the magnitude bound gates this cell; an older period adds the
                            // "(n)" suffix.
                            if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 9.999999e+07)
                            {
                                str = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fTotalS,
                                    m_pFun.fUnitParameter[cfgHeight.ThisCfg.m_iRpSettleUnit], cfgHeight.ThisCfg.m_iRpSettleDot);
                                if (m_pDetailRES[1].ThisData.TimesN != m_pTimesToTD.ThisTD.TimesN)
                                    str = str + "(" + m_pDetailRES[1].ThisData.TimesN.ToString() + ")";
                            }
                            drNew[7] = str;

                            str = "/";
                            if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 9.999999e+07
                                && m_pDetailRES[1].ThisData.TotalDays > 0)
                            {
                                str = m_pFun.MyFloatToStr00(dSpeed_Ecof[0] * m_pDetailRES[1].ThisData.fTotalS / m_pDetailRES[1].ThisData.TotalDays,
                                    m_pFun.fUnitParameter[cfgHeight.ThisCfg.m_iRpSettleUnit], cfgHeight.ThisCfg.m_iRpSpeedDot);
                                if (m_pDetailRES[1].ThisData.TimesN != m_pTimesToTD.ThisTD.TimesN)
                                    str = str + "(" + m_pDetailRES[1].ThisData.TimesN.ToString() + ")";
                            }
                            drNew[8] = str;

                            if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 9.999999e+07)
                            {
                                // Needs both an index 0 period other than the start period and an
                                // index 0 ymdhm of -1.
                                if (m_pDetailRES[0].ThisData.TimesN != m_pTimesSStartTD.ThisTD.TimesN)
                                    if (m_pDetailRES[0].ThisData.ymdhm == -1d)
                                        sRemark = sRemark + "*" + m_cAdded + "*沉降首期(" + m_pDetailRES[0].ThisData.TimesN.ToString() + ")";
                            }
                            if (m_iRepaired > 0) sRemark = sRemark + "*" + m_sRepair + "(" + m_iRepaired.ToString() + ")";
                            drNew[9] = sRemark;
                        }
                }

                pNode = pNode.NextNode;
            }

            // The outline routine is given the template sheet and range A22:J22 before any page
            // copy is made.
            DrawABuildingsOutline(comboBoxTableType.SelectedIndex, m_XLTTabsSheet, "A22", "J22");// map

            m_ExcelBook = m_pFun.GetBooks(m_Excel, saveFileDialog1.FileName);
            // With 12-row pages, a headline plus 30 points is 31 rows, so pages start at rows 1,
            // 13 and 25, giving three sheets.
            m_iTotalPages = GetTotalPages(1, RP_dataSet.Tables["ST_Tab_1"].Rows.Count, 12, 1, 2, 16);// Headline

            for (i = 1; i < RP_dataSet.Tables["ST_Tab_1"].Rows.Count; i = i + 12)
            {
                m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);
                m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);

                k++;
                m_TabsSheet.Name = "第" + k.ToString() + "页";
                AddTabelPages(m_TabsSheet, k.ToString(), m_iTotalPages.ToString(), "B1", "H1");
                m_pFun.AddTabelString(m_TabsSheet, m_RpCurrentProjectNode.Text, "A4", "G4", 1, false);

                AddTabelTitle(m_TabsSheet, "A2", "J2");
                m_pFun.ReplaceCellString(m_TabsSheet, "A3", "J3", "n", m_pTimesToTD.ThisTD.TimesN.ToString());
                m_pFun.AddTabelString(m_TabsSheet, m_pFun.GetTablesDateTime(m_pTimesToTD, iDateType), "A7", "J7", 1, false);

                // Footer cells sit at rows 24 and 25 rather than 36 and 37, matching the shorter
                // page.
                AddTabelMeasureUnit(m_TabsSheet, "E25", "J25", true);
                // Reuses the first report's data-unit routine, because both tables share the same
                // ten columns.
                AddTabelDataUnit_SPWY_JL_5(m_TabsSheet);
                AddTabelNote(m_TabsSheet, "A24", "J24", true);
                AddTabelLeft(m_TabsSheet, "A6", "D6", true);
                AddTabelMiddle(m_TabsSheet, "E6", "G6", true);
                AddTabelRight(m_TabsSheet, "H6", "J6", true);
                m_pFun.AddTabelString(m_TabsSheet, GetSignName(0), "A25", "D25", 1, false);

                m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"],
                    0, 10, i, i + 12, m_TabsSheet, 1, 10);
                // The outline image is added only when m_bCanInsertMap is set, after the page's
                // rows are written.
                if (m_bCanInsertMap) InsertABuildingsOutline(m_TabsSheet);// map
            }

            m_pFun.BookSaveAs(saveFileDialog1.FileName, m_ExcelBook);

            // As in the first report, the map cleanup happens only after the save, and only when
            // m_bProgramMap is set.
            if (m_bProgramMap) DeleteMap();

            return true;
        }
    }
}
