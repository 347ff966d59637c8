/*
 * Builds two settlement reports in the ST_Tab_1 data table and writes them page by page into an
 * Excel workbook made from copies of a template sheet. It also has a small helper that formats a
 * pair of SD values. Both report methods walk the child nodes of m_RpTCBNode and cast each Tag to
 * SettlementPoints. For each point they query m_pDetailRES through GetPointsDataDetailOfATime16
 * and format numbers with MyFloatToStr00, using the configured unit factor and decimal places.
 * They share form state: the table, m_pDetailRES and m_iRepaired (both overwritten by every
 * query), the epoch markers m_pTimesSStartTD, m_pTimesFromTD and m_pTimesToTD, and the workbook
 * fields. The table is filled completely before paging starts, because page counts and column
 * blocks come from its final size.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Settlement10x
{
    public partial class ReportTablesForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Fills ST_Tab_1 for the single target epoch m_pTimesToTD and writes it to Excel. Each
        /// point gets a seven-column block: name, height, cumulative value, change this epoch,
        /// speed this epoch, total settlement and total speed. A cell with no data shows "/". The
        /// node titled 长度 fills columns 0–6 of row 1. Every other point fills columns 7–13. The
        /// first such point shares row 1, and each later one gets a new row. Column 14 collects
        /// notes from every point written into that row.
        /// </summary>
        private void SetLF_Tab_4()
        {
            int i, j = 0, iDateTimeType, k, i1;
            SettlementPoints pPoint;
            DataRow pRow;
            DataRow pRowDh = null;
            TreeNode pNode;
            string s1 = "";

            // Rows and columns are cleared so the table is rebuilt from nothing on each call,
            // since SetLF_Tab_5 reuses it with a different column layout.
            RP_dataSet.Tables["ST_Tab_1"].Clear();
            RP_dataSet.Tables["ST_Tab_1"].Columns.Clear();

            //加列
            for (i = 0; i < 15; i++)
                ST_Tab_1.Columns.Add();
            // Row 0 stays blank. The paging loop below starts at row 1, so this row is never part
            // of a page slice.
            pRow = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(pRow);

            // The date format type is chosen once here, and every date text in this method uses
            // it.
            iDateTimeType = m_pFun.GetDateTimeType(m_RpCfg, m_RpTCB.BuildingTimesDate);

            // pRowDh is row 1, the shared row: the 长度 node and the first other point both write
            // into it.
            pRowDh = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(pRowDh);

            pNode = m_RpTCBNode.FirstNode;
            while (pNode != null)
            {
                pPoint = (SettlementPoints)pNode.Tag;

                // A point is included when the all-points box is ticked or its Checked value
                // equals 7. Other nodes add no row and no notes.
                if (checkBoxAllPoint.Checked || (pPoint.ThisData.Checked == 7))
                {
                    // Setting the label and calling Refresh repaints it inside this long loop, so
                    // the current point name is visible while the table is built.
                    label11.Text = pNode.Text;
                    label11.Refresh();
                    pRow = pRowDh;
                    // k is the column where this point's block starts: 0 for the 长度 node and 7 for
                    // all others.
                    if (pNode.Text == "长度")
                        k = 0;
                    else
                    {
                        //判断有几期本工程施工，以确定本行其他数据的位置
                        k = 7;
                        // Column 7 of the shared row is the name cell of the first non-长度 point.
                        // Once it is filled, each further point gets a fresh row. Example: 长度 plus
                        // three other points give row 1 (长度 and the first point), row 2 and row 3.
                        s1 = pRow[7].ToString();
                        if (!string.IsNullOrEmpty(s1))
                        {
                            pRow = RP_dataSet.Tables["ST_Tab_1"].NewRow();
                            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(pRow);
                        }
                    }
                    m_bAddedPoint = false;
                    // Fills m_pDetailRES for this point between the start epoch and the target
                    // epoch. Index 1 is the reading reported below, and its date is appended when
                    // its epoch is not the target. Index 0 is checked against the start epoch for
                    // the notes. The return value is kept in m_iRepaired and reported in the notes
                    // column.
                    m_iRepaired = m_pFun.GetPointsDataDetailOfATime16(m_pDetailRES,
                    m_pTimesSStartTD.ThisTD.ymdhm, m_pTimesToTD.ThisTD.ymdhm, pPoint,
                    m_RpTCB.BuildingTimesDate);

                    
                    s1 = SetBuildingPointName(pNode);
                    pRow[k] = (object)s1;

                    // j is always 0 here, so i1 equals k and the six value cells follow the name
                    // at offsets 1 to 6.
                    j = 0;
                    i1 = k + j;

                    // Height is printed only when the reading belongs to the target epoch itself.
                    // A magnitude of 99999999 or more counts as no data. Each value is divided by
                    // 1000 before MyFloatToStr00 applies the unit factor and the decimal count.
                    s1 = "/";
                    if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)
                        if (Math.Abs(m_pDetailRES[1].ThisData.fHeight) < 99999999.0)
                            s1 = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fHeight / 1000.0,
                                m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit],
                                m_RpCfg.ThisCfg.m_iRpHeightDot);
                    pRow[i1 + 1] = (object)s1;

                    // Unlike height, the cumulative value is shown even when the reading comes
                    // from an earlier epoch; that epoch's date is then appended in brackets. For
                    // 长度 the height is shown in settlement units. For other points the value is
                    // fTotalS plus the point's own fData. Example: fTotalS 12000 and fData 500
                    // give 12.5 before the unit factor.
                    s1 = "/";
                    if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 99999999.0)
                    {
                        if (pNode.Text == "长度")
                            s1 = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fHeight / 1000.0,
                                m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit],
                                m_RpCfg.ThisCfg.m_iRpSettleDot);
                        else
                            s1 = m_pFun.MyFloatToStr00((m_pDetailRES[1].ThisData.fTotalS + pPoint.ThisData.fData) / 1000.0,
                                m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit],
                                m_RpCfg.ThisCfg.m_iRpSettleDot);
                        if (m_pDetailRES[1].ThisData.TimesN != m_pTimesToTD.ThisTD.TimesN)
                            s1 += "(" + m_pFun.GetTablesDateTime(m_pDetailRES[1], iDateTimeType) + ")";
                    }
                    pRow[i1 + 2] = (object)s1;

                    // When bThisS is set, fThisS is shown followed by m_sRepairKH. Otherwise
                    // fThisSubS is shown if it is within range. Both need the reading to belong to
                    // the target epoch.
                    s1 = "/";
                    if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)
                        if (m_pDetailRES[1].ThisData.bThisS)
                        {
                            s1 = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisS / 1000.0,
                                m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit],
                                m_RpCfg.ThisCfg.m_iRpSettleDot);
                            s1 += m_sRepairKH;
                        }
                        else if (Math.Abs(m_pDetailRES[1].ThisData.fThisSubS) < 99999999.0)
                            s1 = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisSubS / 1000.0,
                                m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit],
                                m_RpCfg.ThisCfg.m_iRpSettleDot);
                    pRow[i1 + 3] = (object)s1;

                    // Speed this epoch is m_fSpeedEcof[0] × fThisSubS / ThisDays / 1000. A
                    // positive ThisDays is required, so there is never a division by zero.
                    // Example: coefficient 1, fThisSubS 3000 and 10 days give 0.3 before the unit
                    // factor.
                    s1 = "/";
                    if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)
                        if (Math.Abs(m_pDetailRES[1].ThisData.fThisSubS) < 99999999.0 && m_pDetailRES[1].ThisData.ThisDays > 0)
                        {
                            s1 = m_pFun.MyFloatToStr00(m_fSpeedEcof[0] * m_pDetailRES[1].ThisData.fThisSubS / m_pDetailRES[1].ThisData.ThisDays / 1000.0,
                                m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit],
                                m_RpCfg.ThisCfg.m_iRpSpeedDot);
                        }
                    pRow[i1 + 4] = (object)s1;

                    // Total settlement uses fTotalS alone, without fData. Like the cumulative
                    // value, it carries the reading's date when that reading is not from the
                    // target epoch.
                    s1 = "/";
                    if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 99999999.0)
                    {
                        s1 = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fTotalS / 1000.0,
                                m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit],
                                m_RpCfg.ThisCfg.m_iRpSettleDot);
                        if (m_pDetailRES[1].ThisData.TimesN != m_pTimesToTD.ThisTD.TimesN)
                            s1 += "(" + m_pFun.GetTablesDateTime(m_pDetailRES[1], iDateTimeType) + ")";
                    }
                    pRow[i1 + 5] = (object)s1;
                    // Total speed divides fTotalS by TotalDays and is shown only when TotalDays is
                    // positive.
                    s1 = "/";
                    if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 99999999.0 && m_pDetailRES[1].ThisData.TotalDays > 0)
                    {
                        s1 = m_pFun.MyFloatToStr00(m_fSpeedEcof[0] * m_pDetailRES[1].ThisData.fTotalS / m_pDetailRES[1].ThisData.TotalDays / 1000.0,
                                m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit],
                                m_RpCfg.ThisCfg.m_iRpSpeedDot);
                        if (m_pDetailRES[1].ThisData.TimesN != m_pTimesToTD.ThisTD.TimesN)
                            s1 += "(" + m_pFun.GetTablesDateTime(m_pDetailRES[1], iDateTimeType) + ")";
                    }
                    pRow[i1 + 6] = (object)s1;

                    // The note starts empty, so a point with nothing to report adds nothing to
                    // column 14. The note is built only when fTotalS is in range.
                    s1 = "";
                    if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 99999999.0)
                    {
                        // When the point's first reading is not at the start epoch, the note gives
                        // m_cAdded, a 长度 or 宽度 first-epoch label, and the date and epoch number of
                        // that first reading.
                        if (m_pDetailRES[0].ThisData.TimesN != m_pTimesSStartTD.ThisTD.TimesN)
                        {
                            if (pNode.Text == "长度")
                            {
                                s1 += "*" + m_cAdded + "*长度首期" + m_pFun.GetTablesDateTime(
                                    m_pDetailRES[0], iDateTimeType)
                                  + "(" + m_pDetailRES[0].ThisData.TimesN.ToString() + ")";
                            }
                            else
                            {
                                s1 += "*" + m_cAdded + "*宽度首期" + m_pFun.GetTablesDateTime(
                                    m_pDetailRES[0], iDateTimeType)
                                  + "(" + m_pDetailRES[0].ThisData.TimesN.ToString() + ")";
                            }
                        }
                    }
                    // The repaired count from the query above is added with m_sRepair whenever it
                    // is positive.
                    if (m_iRepaired > 0)
                        s1 += "*" + m_sRepair + "(" + m_iRepaired.ToString() + ")";

                    // Notes are appended to what column 14 already holds. In the shared row, the
                    // notes of 长度 and of the first other point therefore end up joined.
                    pRow[14] = (object)(pRow[14].ToString() + s1);
                }
                pNode = pNode.NextNode; 
            }
            DrawABuildingsOutline(comboBoxTableType.SelectedIndex, m_XLTTabsSheet, "A11", "G26");


            m_ExcelBook = m_pFun.GetBooks(m_Excel, saveFileDialog1.FileName);

            // The arguments 1 and 18 match the start row and the step of the page loop below, so
            // the printed total agrees with the number of sheets made.
            m_iTotalPages = GetTotalPages(1, RP_dataSet.Tables["ST_Tab_1"].Rows.Count,
                18, 1, 2, 16);

            // Each pass makes one sheet from the template for up to 18 table rows starting at i. j
            // is left at 0 by the point loop and now counts pages for the sheet names 第1页, 第2页 and
            // so on. Example: 21 rows give passes at i = 1 and i = 19, so two sheets.
            for (i = 1; i < RP_dataSet.Tables["ST_Tab_1"].Rows.Count; i += 18)
            {
                // The current last sheet is fetched before each copy, so every new page is made
                // against the latest sheet in the workbook.
                m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);
                m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);
                j++;
                m_TabsSheet.Name = "第" + j.ToString() + "页";
                AddTabelPages(m_TabsSheet, j.ToString(), m_iTotalPages.ToString(), "A1", "M1");
                // Passes the placeholder "n" and the target epoch number for the title range
                // A3:O3.
                m_pFun.ReplaceCellString(m_TabsSheet, "A3", "O3", "n", m_pTimesToTD.ThisTD.TimesN.ToString());
                m_pFun.AddTabelString(m_TabsSheet, m_pFun.GetTablesDateTime(m_pTimesToTD, iDateTimeType),
                    "A6", "H6", 1, false);
                AddTabelTitle(m_TabsSheet, "A2", "O2");
                AddTabelMeasureUnit(m_TabsSheet, "H30", "O30", true);
                AddTabelDataUnit_LF4(m_TabsSheet);
                AddTabelNote(m_TabsSheet, "A29", "O29", true);
                AddTabelLeft(m_TabsSheet, "A5", "D5", true);
                AddTabelMiddle(m_TabsSheet, "E5", "H5", true);
                AddTabelRight(m_TabsSheet, "I5", "O5", true);
                m_pFun.AddTabelString(m_TabsSheet, m_RpCurrentProjectNode.Text, "A4", "H4", 1, false);
                // The first call passes columns 0–7 with rows 1–2, so the 长度 block from row 1 is
                // placed on every page. The second call passes columns 7–15 of the current 18-row
                // slice, so each page also shows its own group of points.
                m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"],
                    0, 7, 1, 2, m_TabsSheet, 1, 10);
                m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"],
                    7, 15, i, i + 18, m_TabsSheet, 8, 10);
                // The building outline drawn above is inserted into each page only when
                // m_bCanInsertMap is set.
                if (m_bCanInsertMap)
                    InsertABuildingsOutline(m_TabsSheet);
            }
            // The workbook is saved once, after all pages exist. The map made by the program is
            // deleted afterwards only when m_bProgramMap is set.
            m_pFun.BookSaveAs(saveFileDialog1.FileName, m_ExcelBook);
            if (m_bProgramMap)
                DeleteMap();
        }

        /// <summary>
        /// 计算沉降值
        /// </summary>
        /// <param name="bExtral">为true时只计算数据，不生成表格</param>
        /// <returns></returns>
        public bool SetLF_Tab_5(bool bExtral)
        {
            // Builds one row per selected point, with four columns for each epoch from
            // m_pTimesFromTD up to m_pTimesToTD: cumulative value, change this epoch, total
            // settlement and speed. Column 0 holds the name and notes; column 1 holds the value at
            // the start epoch. Rows 0–4 are headers: epoch number, date, column averages, elapsed
            // time since the previous epoch, and a sign label. Point rows begin at row 5. Both
            // branches return true.
            int i, j, k = 0;
            int iDateTimeType, iTimesUnitType;
            SettlementPoints pPoint;
            TTimesDate pTimesStartTimes;
            DataRow pRow;
            DataColumn pColumn;
            TreeNode pNode;
            string s1;
            int[] iDayPoint = null;
            double[] fMaxPoint = null;

            RP_dataSet.Tables["ST_Tab_1"].Clear();
            RP_dataSet.Tables["ST_Tab_1"].Columns.Clear();

            // Columns 0 and 1 come first. The epoch loop then adds four at a time from index 2, so
            // epoch n's block starts at column 2 + 4n.
            ST_Tab_1.Columns.Add();
            ST_Tab_1.Columns.Add();

            // Five header rows are added before any point row. The paging loop starts at row 5
            // because of this.
            pRow = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(pRow);
            pRow = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(pRow);
            pRow = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(pRow);
            pRow = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(pRow);
            pRow = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(pRow);
            iDateTimeType = m_pFun.GetDateTimeType(m_RpCfg, m_RpTCB.BuildingTimesDate);
            // The time unit type chosen here sets the elapsed-time text in row 3 and the unit
            // label written at A29.
            iTimesUnitType = m_pFun.GetTimesUnitType(m_RpCfg, m_RpTCB.BuildingTimesDate);
            k = 2;
            // The walk follows Next from m_pTimesFromTD. It stops at the first epoch whose number
            // exceeds the target's, or right after the target node itself. The point loop repeats
            // exactly the same walk, so its column blocks line up with these headers.
            TTimesDate pTime = m_pTimesFromTD;
            pTimesStartTimes = m_pTimesSStartTD;
            while (pTime != null)
            {
                if (pTime.ThisTD.TimesN > m_pTimesToTD.ThisTD.TimesN)
                {
                    break;
                }
                pColumn = ST_Tab_1.Columns.Add();
                pColumn = ST_Tab_1.Columns.Add();
                pColumn = ST_Tab_1.Columns.Add();
                pColumn = ST_Tab_1.Columns.Add();
                RP_dataSet.Tables["ST_Tab_1"].Rows[0][k] = (object)pTime.ThisTD.TimesN.ToString();
                RP_dataSet.Tables["ST_Tab_1"].Rows[1][k] =
                    (object)m_pFun.GetTablesDateTime(pTime, iDateTimeType);
                // TwoDays compares this epoch with the previous one (m_pTimesSStartTD for the
                // first), and GetTablesTimes turns the result into the row 3 text. Row 3, like the
                // number and date rows, is written only in the first column of each block.
                i = m_pFun.TwoDays(true, pTime.ThisTD.Year, pTime.ThisTD.Month,
                    pTime.ThisTD.Day, pTime.ThisTD.cHour, pTime.ThisTD.cMinute,
                    pTimesStartTimes.ThisTD.Year, pTimesStartTimes.ThisTD.Month,
                    pTimesStartTimes.ThisTD.Day, pTimesStartTimes.ThisTD.cHour,
                    pTimesStartTimes.ThisTD.cMinute);

                RP_dataSet.Tables["ST_Tab_1"].Rows[3][k] =
                    (object)m_pFun.GetTablesTimes(i, m_RpCfg, iTimesUnitType);
                RP_dataSet.Tables["ST_Tab_1"].Rows[4][k] =
                    (object)GetSignName(comboBoxLeft.SelectedIndex); 
                k += 4;
                // Moving pTimesStartTimes forward makes each elapsed value measure the gap from
                // the previous epoch rather than from the start.
                pTimesStartTimes = pTime;
                if (pTime == m_pTimesToTD)
                {
                    break;
                }
                pTime = pTime.Next;
            }
            // The start-epoch column is labelled with its own epoch number in row 0.
            RP_dataSet.Tables["ST_Tab_1"].Rows[0][1] = (object)m_pTimesSStartTD.ThisTD.TimesN.ToString();

            // The sum array fMaxPoint and the count array iDayPoint have one slot per table
            // column, indexed like the table. Each column's average is its sum divided by its
            // count. The k >= 2 test always holds here, because two columns are added before the
            // epoch loop.
            k = ST_Tab_1.Columns.Count;
            iDayPoint = new int[k];
            if (k >= 2)     //不可能有一个列
            {
                fMaxPoint = new double[k];
                for (j = 0; j < k; j++)
                {
                    fMaxPoint[j] = 0;
                    iDayPoint[j] = 0;
                }
            }
            pNode = m_RpTCBNode.FirstNode;
            while (pNode != null)
            {
                pPoint = (SettlementPoints)pNode.Tag;

                if (checkBoxAllPoint.Checked || (pPoint.ThisData.Checked == 7))
                {
                    label11.Text = pNode.Text;
                    label11.Refresh();
                    // Each selected point gets its own row after the headers, in tree order.
                    pRow = RP_dataSet.Tables["ST_Tab_1"].NewRow();
                    RP_dataSet.Tables["ST_Tab_1"].Rows.Add(pRow);


                    pTime = m_pTimesFromTD;
                    k = 2;
                    m_bAddedPoint = false;
                    while (pTime != null)
                    {
                        if (pTime.ThisTD.TimesN > m_pTimesToTD.ThisTD.TimesN)
                        {
                            break;
                        }

                        // Each epoch queries the detail from the start epoch up to this epoch,
                        // overwriting m_pDetailRES and m_iRepaired. A cell gets a value only when
                        // index 1 belongs to this very epoch; otherwise it shows "/".
                        m_iRepaired = m_pFun.GetPointsDataDetailOfATime16(m_pDetailRES,
                            m_pTimesSStartTD.ThisTD.ymdhm, pTime.ThisTD.ymdhm, pPoint,
                            m_RpTCB.BuildingTimesDate);
                        // The first column of each block matches SetLF_Tab_4: height for 长度,
                        // otherwise fTotalS plus fData. m_bAddedPoint is set when the point's
                        // first reading is not at the start epoch.
                        s1 = "/";
                        if (m_pDetailRES[1].ThisData.TimesN == pTime.ThisTD.TimesN)
                            if (pNode.Text == "长度")
                            {
                                if (Math.Abs(m_pDetailRES[1].ThisData.fHeight) < 99999999.0)
                                {
                                    s1 = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fHeight / 1000.0,
                                        m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit],
                                        m_RpCfg.ThisCfg.m_iRpSettleDot);
                                    if (m_pDetailRES[0].ThisData.TimesN != m_pTimesSStartTD.ThisTD.TimesN)
                                        m_bAddedPoint = true;
                                }
                            }
                            else
                            {
                                if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 99999999.0)
                                {
                                    s1 = m_pFun.MyFloatToStr00((m_pDetailRES[1].ThisData.fTotalS + pPoint.ThisData.fData) / 1000.0,
                                        m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit],
                                        m_RpCfg.ThisCfg.m_iRpSettleDot);
                                    if (m_pDetailRES[0].ThisData.TimesN != m_pTimesSStartTD.ThisTD.TimesN)
                                        m_bAddedPoint = true;
                                    // Only non-长度 points feed the sums, so the row 2 averages
                                    // never include the length node. Example: two points at 12000
                                    // and 14000 add up to 26000 with count 2, which later becomes
                                    // 13.
                                    fMaxPoint[k] += m_pDetailRES[1].ThisData.fTotalS + pPoint.ThisData.fData;
                                    iDayPoint[k]++;
                                }
                            }
                        pRow[k] = (object)s1;

                        s1 = "/";
                        // The change column shows fThisS with the repair marker when bThisS is
                        // set, otherwise fThisSubS. Whichever is shown is also the value added to
                        // the sum.
                        if (m_pDetailRES[1].ThisData.TimesN == pTime.ThisTD.TimesN)
                            if (m_pDetailRES[1].ThisData.bThisS)
                            {
                                s1 = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisS / 1000.0,
                                    m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit],
                                    m_RpCfg.ThisCfg.m_iRpSettleDot);
                                s1 += m_sRepairKH;
                                if (pNode.Text != "长度")
                                {
                                    fMaxPoint[k + 1] += m_pDetailRES[1].ThisData.fThisS;
                                    iDayPoint[k + 1]++;
                                }

                            }
                            else if (Math.Abs(m_pDetailRES[1].ThisData.fThisSubS) < 99999999.0)
                            {
                                s1 = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisSubS / 1000.0,
                                    m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit],
                                    m_RpCfg.ThisCfg.m_iRpSettleDot);
                                if (pNode.Text != "长度")
                                {
                                    fMaxPoint[k + 1] += m_pDetailRES[1].ThisData.fThisSubS;
                                    iDayPoint[k + 1]++;
                                }

                            }
                        pRow[k + 1] = (object)s1;

                        s1 = "/";
                        if (m_pDetailRES[1].ThisData.TimesN == pTime.ThisTD.TimesN)
                            if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 99999999.0)
                            {
                                s1 = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fTotalS / 1000.0,
                                    m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit],
                                    m_RpCfg.ThisCfg.m_iRpSettleDot);
                                if (pNode.Text != "长度")
                                {
                                    fMaxPoint[k + 2] += m_pDetailRES[1].ThisData.fTotalS;
                                    iDayPoint[k + 2]++;
                                }

                            }
                        pRow[k + 2] = (object)s1;

                        s1 = "/";
                        if (m_pDetailRES[1].ThisData.TimesN == pTime.ThisTD.TimesN)
                            if (Math.Abs(m_pDetailRES[1].ThisData.fThisSubS) < 99999999.0 && m_pDetailRES[1].ThisData.ThisDays > 0)
                            {
                                // The sum at k + 3 stores fThisSubS / ThisDays without the
                                // coefficient or the 1000 divisor. Both are applied when row 2 is
                                // formatted, so the average stays on the same scale as the cells.
                                s1 = m_pFun.MyFloatToStr00(m_fSpeedEcof[0] * m_pDetailRES[1].ThisData.fThisSubS / 1000.0 / m_pDetailRES[1].ThisData.ThisDays,
                                    m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit],
                                    m_RpCfg.ThisCfg.m_iRpSpeedDot);
                                if (pNode.Text != "长度")
                                {
                                    fMaxPoint[k + 3] += m_pDetailRES[1].ThisData.fThisSubS / m_pDetailRES[1].ThisData.ThisDays;
                                    iDayPoint[k + 3]++;
                                }

                            }
                        pRow[k + 3] = (object)s1;
                        // k advances by four per epoch, matching the header loop, so this row's
                        // cells fall under the right headers.
                        k += 4;
                        if (pTime == m_pTimesToTD)
                        {
                            break;
                        }
                        pTime = pTime.Next;
                    }

                    // The name is built after the epoch loop, so its notes use m_pDetailRES and
                    // m_iRepaired from the last epoch queried. It must be built before the
                    // start-epoch query below overwrites them. When the first reading's ymdhm is
                    // -1, m_cAdded is used; otherwise a first-epoch label is used. Either way the
                    // label carries that reading's epoch number.
                    s1 = SetBuildingPointName(pNode);
                    if (m_bAddedPoint)
                    {
                        if (m_pDetailRES[0].ThisData.ymdhm == -1)
                            s1 += "*" + m_cAdded + "(" + m_pDetailRES[0].ThisData.TimesN.ToString() + ")";
                        else
                            s1 += "*首期(" + m_pDetailRES[0].ThisData.TimesN.ToString() + ")";
                    }
                    if (m_iRepaired > 0)
                        s1 += "*" + m_sRepair + "(" + m_iRepaired.ToString() + ")";
                    pRow[0] = s1;

                    // Querying from the start epoch to itself fills column 1. Its return value is
                    // not stored, so m_iRepaired keeps the value already written into the notes.
                    m_pFun.GetPointsDataDetailOfATime16(m_pDetailRES,
                        m_pTimesSStartTD.ThisTD.ymdhm, m_pTimesSStartTD.ThisTD.ymdhm, pPoint,
                        m_RpTCB.BuildingTimesDate);
                    s1 = "/";
                        if (m_pDetailRES[1].ThisData.TimesN == m_pTimesSStartTD.ThisTD.TimesN)
                            if (pNode.Text == "长度")
                            {
                                if (Math.Abs(m_pDetailRES[1].ThisData.fHeight) < 99999999.0)
                                    s1 = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fHeight / 1000.0,
                                        m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit],
                                        m_RpCfg.ThisCfg.m_iRpSettleDot);
                            }
                            else
                            {
                                if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 99999999.0)
                                {
                                    s1 = m_pFun.MyFloatToStr00((m_pDetailRES[1].ThisData.fTotalS + pPoint.ThisData.fData) / 1000.0,
                                        m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit],
                                        m_RpCfg.ThisCfg.m_iRpSettleDot);
                                    fMaxPoint[1] += m_pDetailRES[1].ThisData.fTotalS + pPoint.ThisData.fData;
                                    iDayPoint[1]++;
                                }
                            }

                    pRow[1] = (object)s1;
                }

                pNode = pNode.NextNode;
            }

            // Turns each sum into an average on the display scale by dividing by 1000 and by the
            // count. A column with no contributions gets 99999999, the same magnitude treated as
            // no data elsewhere.
            for (k = 0; k < ST_Tab_1.Columns.Count; k++)
                if (iDayPoint[k] != 0)
                    fMaxPoint[k] = fMaxPoint[k] / 1000.0 / iDayPoint[k];
                else
                    fMaxPoint[k] = 99999999;
            RP_dataSet.Tables["ST_Tab_1"].Rows[2][1] = (object)m_pFun.MyFloatToStr00(fMaxPoint[1],
                                    m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit],
                                    m_RpCfg.ThisCfg.m_iRpSettleDot);
            k = 2;
            // Row 2 is filled block by block. The first three columns use settlement formatting.
            // The speed column multiplies the unit factor by m_fSpeedEcof[0] and shows "/" when
            // there was no data. Example: per-point rates of 300 and 500 give 800 / 1000 / 2 = 0.4
            // before those factors.
            while (k < ST_Tab_1.Columns.Count)
            {
                RP_dataSet.Tables["ST_Tab_1"].Rows[2][k] = (object)m_pFun.MyFloatToStr00(fMaxPoint[k],
                                    m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit],
                                    m_RpCfg.ThisCfg.m_iRpSettleDot);
                RP_dataSet.Tables["ST_Tab_1"].Rows[2][k + 1] = (object)m_pFun.MyFloatToStr00(fMaxPoint[k + 1],
                                    m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit],
                                    m_RpCfg.ThisCfg.m_iRpSettleDot);
                RP_dataSet.Tables["ST_Tab_1"].Rows[2][k + 2] = (object)m_pFun.MyFloatToStr00(fMaxPoint[k + 2],
                                    m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit],
                                    m_RpCfg.ThisCfg.m_iRpSettleDot);
                if (Math.Abs(fMaxPoint[k + 3]) < 99999999.0)
                    RP_dataSet.Tables["ST_Tab_1"].Rows[2][k + 3] = (object)m_pFun.MyFloatToStr00(fMaxPoint[k + 3],
                                    m_fSpeedEcof[0] * m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit],
                                    m_RpCfg.ThisCfg.m_iRpSpeedDot);
                else
                    RP_dataSet.Tables["ST_Tab_1"].Rows[2][k + 3] = (object)"/";
                k += 4;
            }
            
            // When bExtral is true, the table is left filled for the caller and no workbook is
            // touched.
            if (!bExtral)
            {
                m_ExcelBook = m_pFun.GetBooks(m_Excel, saveFileDialog1.FileName);


                // The arguments give first data row 5, 20 rows per page, the column count and
                // blocks of 16. These match the two loops below.
                m_iTotalPages = GetTotalPages(5, RP_dataSet.Tables["ST_Tab_1"].Rows.Count,
                    20, 2, RP_dataSet.Tables["ST_Tab_1"].Columns.Count, 16);
                k = 0;
                // The outer loop takes 20 point rows at a time. The inner do-while takes 16
                // columns (four epochs) at a time from column 2. One sheet is made for each pair,
                // and k numbers the sheets across all pairs. Example: 6 epochs give 26 columns, so
                // j = 2 and j = 18. 30 points give 35 rows, so i = 5 and i = 25. That makes four
                // sheets.
                for (i = 5; i < RP_dataSet.Tables["ST_Tab_1"].Rows.Count; i += 20)
                {
                    // j restarts at 2 for every row slice, so each slice repeats every epoch
                    // block.
                    j = 2;
                //一张表表现4次观测的值,所以还要循环
                    do
                    {
                        m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);
                        m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);
                        k++;
                        m_TabsSheet.Name = "第" + k.ToString() + "页";
                        AddTabelPages(m_TabsSheet, k.ToString(), m_iTotalPages.ToString(), "A1", "N1");
                        AddTabelTitle(m_TabsSheet, "A2", "R3");
                        AddTabelMeasureUnit(m_TabsSheet, "A32", "J32", true);
                        AddTabelDataUnit_LF5(m_TabsSheet);
                        m_pFun.AddTabelString(m_TabsSheet, textBoxLeft.Text, "A30", "A30", 0, false);
                        m_pFun.AddTabelString(m_TabsSheet, "(" + m_pFun.charTimesUnit[iTimesUnitType - 1] + "数)", "A29", "B29", 1, false);
                        AddTabelMiddle(m_TabsSheet, "K32", "N32", true);
                        AddTabelRight(m_TabsSheet, "O32", "R32", true);
                        if (bRpNote.Checked)
                            m_pFun.AddTabelString(m_TabsSheet, comboBoxDataType.Text, "A31", "R31", 1, true);

                        // The header rows 0, 1 and 3 are written at the first column of each of
                        // the four epoch blocks on this sheet, into sheet columns C, G, K and O.
                        m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"],
                            0, j, "C4", "F4", "n");
                        m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"],
                            0, 4 + j, "G4", "J4", "n");
                        m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"],
                            0, 8 + j, "K4", "N4", "n");
                        m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"],
                            0, 12 + j, "O4", "R4", "n");

                        m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"],
                            1, j, "C5", "F5");
                        m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"],
                            1, 4 + j, "G5", "J5");
                        m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"],
                            1, 8 + j, "K5", "N5");
                        m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"],
                            1, 12 + j, "O5", "R5");

                        m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"],
                            3, j, "C29", "F29");
                        m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"],
                            3, 4 + j, "G29", "J29");
                        m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"],
                            3, 8 + j, "K29", "N29");
                        m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"],
                            3, 12 + j, "O29", "R29");

                        // The sign row is written only when both ChBoxLeft and checkBoxLeft are
                        // ticked.
                        if (ChBoxLeft.Checked && checkBoxLeft.Checked)
                        {

                            m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"],
                                4, j, "C30", "F30");
                            m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"],
                                4, 4 + j, "G30", "J30");
                            m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"],
                                4, 8 + j, "K30", "N30");
                            m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"],
                                4, 12 + j, "O30", "R30");
                        }
                        // Columns 0–1 (name and start value) are repeated on every sheet, next to
                        // the 16 columns of the current block for the same 20 rows.
                        m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"],
                            0, 2, i, i + 20, m_TabsSheet, 1, 8 );
                        m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"],
                            j, j + 16, i, i + 20, m_TabsSheet, 3, 8 );

                        // The start column's average goes to B28 and its epoch number to B6. The
                        // block's averages from row 2 go into sheet row 28.
                        m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"],
                            2, 1, "B28", "B28");
                        m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"],
                            0, 1, "B6", "B6", "n");

                        m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"],
                            j, j + 16, 2, 3, m_TabsSheet, 3, 28 );

                        // The do-while runs at least once, so a table with only columns 0 and 1
                        // still gets one sheet per row slice.
                        j += 16;
                    }while (j < RP_dataSet.Tables["ST_Tab_1"].Columns.Count);
                }
                m_pFun.BookSaveAs(saveFileDialog1.FileName, m_ExcelBook);
                return true;
            }
            else
                return true;
        }

        /// <summary>
        /// Builds a bracketed label from the SD values of two TCXData, each rounded to a whole
        /// number by "f0". When both are given and differ by less than 0.5, only the first is
        /// shown; otherwise both are shown as a range. Example: 3 and 5 give "(3-5)", while 3.2 and
        /// 3.6 give "(3)". When only one is given, that one is shown alone. When both are null, the
        /// result is an empty string.
        /// </summary>
        private string UnitNumsString(TCXData pTimesLastCDP, TCXData pTimesToCDP)
        {
            string s;

            s = "";
            if (pTimesLastCDP != null && pTimesToCDP != null)
            {
                if (Math.Abs(pTimesLastCDP.ThisData.SD - pTimesToCDP.ThisData.SD) < 0.5)
                    s = "(" + pTimesLastCDP.ThisData.SD.ToString("f0") + ")";
                else
                    s = "(" + pTimesLastCDP.ThisData.SD.ToString("f0") + "-"
                        + pTimesToCDP.ThisData.SD.ToString("f0") + ")";
            }
            else
            {
                if (pTimesLastCDP != null)
                    s = "(" + pTimesLastCDP.ThisData.SD.ToString("f0") + ")";
                if (pTimesToCDP != null)
                    s = "(" + pTimesToCDP.ThisData.SD.ToString("f0") + ")";
            }
            return s;
        }
    }
}
