/*
 * Builds two settlement result tables in the shared ST_Tab_1 table of RP_dataSet and writes them
 * into an Excel workbook, one sheet per page copied from the template m_XLTTabsSheet, then saves
 * the book under saveFileDialog1.FileName. SetST_Tab_7 puts one row per selected point, comparing
 * a start period with an end period. SetST_Tab_8 builds a matrix of one row per period against
 * three columns per point. Both read form state set up before the call: the period nodes
 * m_pTimesSStartTD, m_pTimesFromTD and m_pTimesToTD, the point tree under m_RpTCBNode, and
 * m_pDetailRES as filled by GetPointsDataDetailOfATime. GetTabHeader and SaveTabHeader store and
 * load the Strs member of TabHeaderStrings with BinaryFormatter.
 */
using System;
using System.Data.OleDb;
using System.Data;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using System.IO;
using MySql.Data.MySqlClient;

namespace Settlement10x
{
    public partial class ReportTablesForm : System.Windows.Forms.Form
    {
        #region "成果表制作部分"
        /// <summary>
        /// 指定最终显示数据的DataTable及其对应的文本值。
        /// </summary>
        private void SetST_Tab_7()
        {
            int i;
            int iPage = 0;
            int iTimesUnitType;
            SettlementPoints P;

            TreeNode N;
            DataRow dr;
            string Str;
            string cTimes;
            string cGC="";

            // Slot 0 collects loads for the start period and slot 1 for the end period; counts and
            // sums are turned into averages after the point loop.
            int[] iGZ;
            double[] fGC;
            iGZ = new int[2];
            fGC = new double[2];
            #region "设置列、行"
            // The table is emptied and rebuilt with eight columns: point name, second name, start
            // height, end height, total settlement, this-period settlement, rate and remarks
            // (indexes 0 to 7 as assigned below).
            RP_dataSet.Tables["ST_Tab_1"].Clear();
            RP_dataSet.Tables["ST_Tab_1"].Columns.Clear();
            for (i = 0; i < 8; i++) ST_Tab_1.Columns.Add();

            // Two fixed rows come first: row 0 holds the captions for columns 2 and 3, and row 1
            // later receives the mean loads. Point rows therefore start at index 2, which is why
            // the paging loop starts at 2.
            dr = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(dr);
            dr = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(dr);
            #endregion
            #region "计算历时天数"
            int iDatetimeType = m_pFun.GetDateTimeType(m_RpCfg, m_RpTCB.BuildingTimesDate);
            // The elapsed span runs from the start period's date to the end period's date and is
            // formatted by GetTablesTimes in the chosen time unit.
            int iTimesSpan = m_pFun.TwoDays(true,
                                m_pTimesToTD.ThisTD.Year, m_pTimesToTD.ThisTD.Month, m_pTimesToTD.ThisTD.Day, m_pTimesToTD.ThisTD.cHour, m_pTimesToTD.ThisTD.cMinute,
                                m_pTimesSStartTD.ThisTD.Year, m_pTimesSStartTD.ThisTD.Month, m_pTimesSStartTD.ThisTD.Day, m_pTimesSStartTD.ThisTD.cHour, m_pTimesSStartTD.ThisTD.cMinute);
            iTimesUnitType = m_pFun.GetTimesUnitType(m_RpCfg, m_RpTCB.BuildingTimesDate);
            // cGC is the span summary: start period and date, end period and date, then the
            // duration with its unit. charTimesUnit is indexed with iTimesUnitType - 1, so the
            // unit type counts from 1. The string is written into E3:I3 on every page.
            cGC = "第" +
                  m_pTimesSStartTD.ThisTD.TimesN.ToString() +
                  "期(" +
                  m_pFun.GetTablesDateTime(m_pTimesSStartTD, iDatetimeType) +
                  "),到第" +
                  m_pTimesToTD.ThisTD.TimesN.ToString() +
                  "期(" +
                  m_pFun.GetTablesDateTime(m_pTimesToTD, iDatetimeType) +
                  ")," +
                  m_pFun.GetTablesTimes(iTimesSpan, m_RpCfg, iTimesUnitType) +
                  m_pFun.charTimesUnit[iTimesUnitType - 1] + ".";
            dr = RP_dataSet.Tables["ST_Tab_1"].Rows[0];
            dr[2] = "第" + m_pTimesSStartTD.ThisTD.TimesN.ToString().PadLeft(2, ' ') +
                    "期(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpHeightUnit] + ")";
            // cTimes is kept because the same end-period label is also written into G4:H4 on each
            // page.
            cTimes = "第" + m_pTimesToTD.ThisTD.TimesN.ToString().PadLeft(2, ' ') + "期";
            RP_dataSet.Tables["ST_Tab_1"].Rows[0][3] = cTimes +
                    "(" +
                    m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpHeightUnit] +
                    ")";
            #endregion
            #region "设置每个观测点的数据"
            // Only the direct children of m_RpTCBNode are visited. A point is included when the
            // all-points box is ticked or its Checked value is 7.
            N = m_RpTCBNode.FirstNode;
            while (N != null)
            {
                P = (SettlementPoints)N.Tag;
                if (checkBoxAllPoint.Checked || P.ThisData.Checked == 7)
                {
                    // Refresh repaints the label at once, so it shows the point being processed
                    // while the loop runs.
                    label11.Text = N.Text; label11.Refresh();

                    dr = RP_dataSet.Tables["ST_Tab_1"].NewRow();
                    RP_dataSet.Tables["ST_Tab_1"].Rows.Add(dr);
                    // In everything below, m_pDetailRES[0] is compared against the start period
                    // and m_pDetailRES[1] against the end period. The return value goes into
                    // m_iRepaired, and a value above zero is printed as a period number in the
                    // remarks.
                    m_iRepaired = m_pFun.GetPointsDataDetailOfATime(m_pDetailRES, m_pTimesSStartTD.ThisTD.ymdhm, m_pTimesToTD.ThisTD.ymdhm, P.PNext, m_RpTCB.BuildingTimesDate);

                    Str = SetBuildingPointName(N);
                    dr[0] = Str;
                    dr[1] = m_pFun.FromBytesToString(P.ThisData.PointsName2);

                    Str = "/";
                    // A height whose magnitude reaches 9.999999e+07 is left as "/". When the
                    // record found belongs to a different period than the one requested, that
                    // period is appended to the value.
                    if (Math.Abs(m_pDetailRES[0].ThisData.fHeight) < 9.999999e+07)
                    {
                        Str = m_pFun.MyFloatToStr00(m_pDetailRES[0].ThisData.fHeight,
                                m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot);
                        if (m_pDetailRES[0].ThisData.TimesN != m_pTimesSStartTD.ThisTD.TimesN)
                            Str += "(第" + m_pDetailRES[0].ThisData.TimesN.ToString() + "期)";
                    }
                    dr[2] = Str;

                    Str = "/";
                    if (Math.Abs(m_pDetailRES[1].ThisData.fHeight) < 9.999999e+07)
                    {
                        Str = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fHeight,
                                m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot);
                        if (m_pDetailRES[1].ThisData.TimesN != m_pTimesToTD.ThisTD.TimesN)
                            Str += "(第" + m_pDetailRES[1].ThisData.TimesN.ToString() + "期)";
                    }
                    dr[3] = Str;

                    Str = "/";
                    // Total settlement comes from the end record and is converted with the
                    // settlement unit and decimals rather than the height ones.
                    if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 9.999999e+07)
                    {
                        Str = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fTotalS,
                            m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                    }
                    dr[4] = Str;

                    Str = "/";
                    // When bThisS is set, fThisS is divided by 1000.0 before unit conversion and
                    // then marked with m_sRepairKH. Otherwise fThisSubS is used unchanged. If
                    // neither applies, the cell stays "/".
                    if (m_pDetailRES[1].ThisData.bThisS)
                    {
                        Str = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisS / 1000.0,
                                m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                        Str += m_sRepairKH;
                    }
                    else if (Math.Abs(m_pDetailRES[1].ThisData.fThisSubS) < 9.999999e+07)
                        Str = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisSubS,
                                m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                    // The period note is appended whenever the end record's period differs from
                    // the requested one, even if the value is "/".
                    if (m_pDetailRES[1].ThisData.TimesN != m_pTimesToTD.ThisTD.TimesN)
                        Str += "(第" + m_pDetailRES[1].ThisData.TimesN.ToString() + "期)";
                    dr[5] = Str;

                    Str = "/";
                    // Rate is m_fSpeedEcof[0] × fThisSubS ÷ ThisDays. It needs ThisDays > 0, which
                    // keeps zero out of the divisor. For example, fThisSubS 2.0 over 10 days with
                    // a coefficient of 1 gives 0.2 before unit conversion, followed by the
                    // duration in brackets.
                    if (Math.Abs(m_pDetailRES[1].ThisData.fThisSubS) < 9.999999e+07 && m_pDetailRES[1].ThisData.ThisDays > 0)
                    {
                        Str = m_pFun.MyFloatToStr00(m_fSpeedEcof[0] * m_pDetailRES[1].ThisData.fThisSubS / m_pDetailRES[1].ThisData.ThisDays,
                            m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSpeedDot);
                        Str = Str + "(" +
                              m_pFun.GetTablesTimes(m_pDetailRES[1].ThisData.ThisDays, m_RpCfg, iTimesUnitType) +
                              m_pFun.charTimesUnit[iTimesUnitType - 1] + ")";
                        if (m_pDetailRES[1].ThisData.TimesN != m_pTimesToTD.ThisTD.TimesN)
                            Str += "(第" + m_pDetailRES[1].ThisData.TimesN.ToString() + "期)";
                    }
                    dr[6] = Str;

                    // Remarks begin with the actual period range when either end record differs
                    // from the requested period.
                    Str = "";
                    if ((m_pDetailRES[0].ThisData.TimesN != m_pTimesSStartTD.ThisTD.TimesN) || (m_pDetailRES[1].ThisData.TimesN != m_pTimesToTD.ThisTD.TimesN))
                        Str = "第" + m_pDetailRES[0].ThisData.TimesN.ToString() + "-" + m_pDetailRES[1].ThisData.TimesN.ToString() + "期";

                    // A start record from another period with ymdhm equal to -1 adds the m_cAdded
                    // marker. A repaired period number adds the m_sRepair marker.
                    if (m_pDetailRES[0].ThisData.TimesN != m_pTimesSStartTD.ThisTD.TimesN)
                        if (m_pDetailRES[0].ThisData.ymdhm == -1)
                            Str += "*第" + m_pDetailRES[0].ThisData.TimesN.ToString() + "期" + m_cAdded;
                    if (m_iRepaired > 0)
                        Str += "*第" + m_iRepaired.ToString() + "期" + m_sRepair;
                    dr[7] = Str;

                    // Loads count toward the average only when the record is from exactly the
                    // requested period and lies below the threshold.
                    if (m_pDetailRES[0].ThisData.TimesN == m_pTimesSStartTD.ThisTD.TimesN)
                        if (Math.Abs(m_pDetailRES[0].ThisData.fLoads) < 9.999999e+07)
                        {
                            iGZ[0]++;
                            fGC[0] += m_pDetailRES[0].ThisData.fLoads;
                        }
                    if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)
                        if (Math.Abs(m_pDetailRES[1].ThisData.fLoads) < 9.999999e+07)
                        {
                            iGZ[1]++;
                            fGC[1] = fGC[1] + m_pDetailRES[1].ThisData.fLoads;
                        }
                }
                N = N.NextNode;
            }
            // Sums become averages only where at least one load was counted; otherwise the value
            // stays 0 and prints as "0.000". For example, loads 10 and 14 give 12.000.
            for (i = 0; i < 2; i++) if (iGZ[i] != 0) fGC[i] = fGC[i] / iGZ[i];
            RP_dataSet.Tables["ST_Tab_1"].Rows[1][2] = fGC[0].ToString("f3");
            RP_dataSet.Tables["ST_Tab_1"].Rows[1][3] = fGC[1].ToString("f3");
            #endregion
            #region "输出报表"
            // The building outline is drawn onto the template sheet before any page sheets are
            // made from it.
            this.DrawABuildingsOutline(this.comboBoxTableType.SelectedIndex, m_XLTTabsSheet, "J6", "J25");
            m_ExcelBook = m_pFun.GetBooks(m_Excel, saveFileDialog1.FileName);
            // The page total is computed before the loop so that every page can show "page x of
            // total".
            m_iTotalPages = GetTotalPages(2, RP_dataSet.Tables["ST_Tab_1"].Rows.Count, 20, 1, 2, 16);
            // Each pass takes 20 point rows. For example, 45 points make Rows.Count 47, so i runs
            // 2, 22 and 42, giving three pages.
            for (i = 2; i < RP_dataSet.Tables["ST_Tab_1"].Rows.Count; i += 20)
            {
                #region "每一页的输出"
                // Each page is a new sheet returned by GetTabsSheetCopy from the template, with
                // the book's last sheet passed in, and it is then renamed by page number.
                m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);
                m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);

                iPage++;
                m_TabsSheet.Name = "第" + iPage.ToString() + "页";
                AddTabelPages(m_TabsSheet, iPage.ToString(), m_iTotalPages.ToString(), "B1", "J1");
                AddTabelTitle(m_TabsSheet, "B2", "J2");
                AddTabelDate(m_TabsSheet, "B3", "D3", true);
                AddTabelMeasureUnit(m_TabsSheet, "J3", "J3", true);
                AddTabelDataUnit_ST7(m_TabsSheet);
                AddTabelNote(m_TabsSheet, "B27", "J27", true);
                AddTabelLeft(m_TabsSheet, "B28", "D28", true);
                AddTabelMiddle(m_TabsSheet, "E28", "G28", true);
                AddTabelRight(m_TabsSheet, "I28", "J28", true);
                m_pFun.AddTabelString(m_TabsSheet, cGC, "E3", "I3",0,false);
                m_pFun.AddTabelString(m_TabsSheet, cTimes, "G4", "H4",0,false);

                // Three writes go to every page: the row-0 captions of columns 2 to 3, this page's
                // slice of point rows i to i+20 across all eight columns, and the row-1 mean
                // loads.
                m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 2, 4, 0, 1, m_TabsSheet, 4, 5);
                m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 0, 8, i, i + 20, m_TabsSheet, 2, 6);
                m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 2, 4, 1, 2, m_TabsSheet, 4, 26);

                if(m_bCanInsertMap) InsertABuildingsOutline(m_TabsSheet);
                #endregion
            }
            // The book is saved once after all pages are built. The generated map is deleted
            // afterwards only when m_bProgramMap is set.
            m_pFun.BookSaveAs(saveFileDialog1.FileName, m_ExcelBook);
            if(m_bProgramMap) DeleteMap();
            #endregion
        }

        private void SetST_Tab_8()
        {
            int i,j;
            int iPage=0;
            int iDatetimeType;
            int iTimesUnitType;
            SettlementPoints P;

            TreeNode N;
            DataRow dr;
            string Str;
            string cRepair;
            bool bFirstChanged;

            #region("设置列、行")
            // The three fixed columns are 0 for mean load, 1 for period number and 2 for date. Row
            // 0 holds the point captions, and period rows start at index 1.
            RP_dataSet.Tables["ST_Tab_1"].Clear();
            RP_dataSet.Tables["ST_Tab_1"].Columns.Clear();
            ST_Tab_1.Columns.Add();ST_Tab_1.Columns.Add();ST_Tab_1.Columns.Add();

            dr = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(dr);
            iDatetimeType = m_pFun.GetDateTimeType(m_RpCfg, m_RpTCB.BuildingTimesDate);
            iTimesUnitType = m_pFun.GetTimesUnitType(m_RpCfg, m_RpTCB.BuildingTimesDate);
            // One row is added per period from m_pTimesFromTD through m_pTimesToTD. If
            // m_pTimesToTD is never met, the loop runs to the end of the list.
            TTimesDate pTD = m_pTimesFromTD;
            while (pTD != null)
            {
                dr = RP_dataSet.Tables["ST_Tab_1"].NewRow();
                RP_dataSet.Tables["ST_Tab_1"].Rows.Add(dr);
                dr[1] = pTD.ThisTD.TimesN.ToString();
                dr[2] = m_pFun.GetTablesDateTime(pTD, iDatetimeType);
                // The mean load for the period takes the all-points box, so it depends on the same
                // selection switch as the point loop.
                dr[0] = m_pFun.GetATimeMeanLoads(m_RpTCB, pTD, checkBoxAllPoint.Checked).ToString("f1");
                if (pTD == m_pTimesToTD) break;
                pTD = pTD.Next;
            }
            #endregion
            #region("设置每个观测点的数据")
            j = 0;N = m_RpTCBNode.FirstNode;
            while (N != null)
            {
                P = (SettlementPoints)N.Tag;
                if (checkBoxAllPoint.Checked || P.ThisData.Checked == 7)
                {
                    label11.Text = N.Text; label11.Refresh();
                    // Each selected point gets three new columns. j starts at 3, so the first
                    // point uses columns 3 to 5 (height, this settlement and total settlement).
                    ST_Tab_1.Columns.Add();ST_Tab_1.Columns.Add();ST_Tab_1.Columns.Add();
                    i = 1;j = j + 3;cRepair = "";
                    bFirstChanged = false;
                    pTD = m_pTimesFromTD;
                    // This loop must visit the same periods as the row-building loop, because it
                    // fills Rows[i] in order from 1. Both loops use the same start and the same
                    // break on m_pTimesToTD.
                    while (pTD != null)
                    {
                        // Each call asks for the start period against the current period. Cells
                        // are filled only when the record found is from that exact period;
                        // otherwise they stay "/".
                        m_iRepaired = m_pFun.GetPointsDataDetailOfATime(m_pDetailRES, m_pTimesSStartTD.ThisTD.ymdhm, pTD.ThisTD.ymdhm, P.PNext, m_RpTCB.BuildingTimesDate);

                        dr = RP_dataSet.Tables["ST_Tab_1"].Rows[i];i++;
                        Str = "/";
                        if (m_pDetailRES[1].ThisData.TimesN == pTD.ThisTD.TimesN)
                            if (Math.Abs(m_pDetailRES[1].ThisData.fHeight) < 9.999999e+07)
                            {
                                Str = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fHeight,
                                        m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit],
                                        m_RpCfg.ThisCfg.m_iRpHeightDot);
                                // bFirstChanged records that the start record for this point comes
                                // from a period other than the requested start period.
                                if (m_pDetailRES[0].ThisData.TimesN != m_pTimesSStartTD.ThisTD.TimesN) bFirstChanged = true;
                            }
                        dr[j] = Str;

                        Str = "/";
                        if (m_pDetailRES[1].ThisData.TimesN == pTD.ThisTD.TimesN)
                            if (m_pDetailRES[1].ThisData.bThisS)
                            {
                                Str = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisS / 1000.0,
                                        m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit],
                                        m_RpCfg.ThisCfg.m_iRpSettleDot);
                                Str +=m_sRepairKH;
                                // Each repaired period adds a marker to cRepair, and cRepair is
                                // appended to the point caption after the loop.
                                cRepair += ("*" + m_sRepair + "(" + m_pDetailRES[1].ThisData.TimesN.ToString() + ")");
                            }
                            else if (Math.Abs(m_pDetailRES[1].ThisData.fThisSubS) < 9.999999e+07)
                                Str = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisSubS,
                                    m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit],
                                    m_RpCfg.ThisCfg.m_iRpSettleDot);

                        dr[j + 1] = Str;

                        Str = "/";
                        if (m_pDetailRES[1].ThisData.TimesN == pTD.ThisTD.TimesN) 
                            if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 9.999999e+07) 
                            {
                                Str = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fTotalS,
                                        m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit],
                                        m_RpCfg.ThisCfg.m_iRpSettleDot);
                            }
                        dr[j + 2] = Str;
                        if (pTD == m_pTimesToTD) break;
                        pTD = pTD.Next;
                    }
                    // The caption uses m_pDetailRES[0] as left by the last call in the period
                    // loop.
                    Str = SetBuildingPointName(N);
                    if (bFirstChanged)
                    {
                        if (m_pDetailRES[0].ThisData.ymdhm == -1)
                        {
                            Str += "*" + m_cAdded + "*首期" + 
                                    m_pFun.GetTablesDateTime(m_pDetailRES[0], iDatetimeType) + 
                                    "(" + m_pDetailRES[0].ThisData.TimesN.ToString() + ")";
                        }
                        else
                        {
                            Str += "*首期" + 
                                    m_pFun.GetTablesDateTime(m_pDetailRES[0], iDatetimeType) + 
                                    "(" + m_pDetailRES[0].ThisData.TimesN.ToString() + ")";
                        }
                    }
                    Str += cRepair;
                    // The caption goes into row 0 at the point's first column, where the page
                    // writer reads it for the header cells.
                    RP_dataSet.Tables["ST_Tab_1"].Rows[0][j] = Str;
                }
                N = N.NextNode;
            }
            #endregion
            #region"输出报表"
            m_ExcelBook = m_pFun.GetBooks(m_Excel, saveFileDialog1.FileName);
            // Pages split the point columns into blocks of 12 (four points) from column 3, and the
            // period rows into blocks of 20 from row 1. For example, 6 points and 25 periods make
            // 21 columns and 26 rows, so j takes 3 and 15 and i takes 1 and 21, giving four pages.
            // The column block is the outer loop.
            m_iTotalPages = this.GetTotalPages(3, RP_dataSet.Tables["ST_Tab_1"].Columns.Count, 12, 1, RP_dataSet.Tables["ST_Tab_1"].Rows.Count, 20);
            for (j = 3; j < RP_dataSet.Tables["ST_Tab_1"].Columns.Count; j += 12)
            #region"每页"
                for (i = 1; i < RP_dataSet.Tables["ST_Tab_1"].Rows.Count; i += 20)
                {
                    m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);
                    m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);

                    iPage++;
                    m_TabsSheet.Name = "第" + iPage.ToString() + "页";
                    AddTabelPages(m_TabsSheet, iPage.ToString(), m_iTotalPages.ToString(), "B1", "N1");
                    AddTabelTitle(m_TabsSheet, "B2", "Q2");
                    // The current project node's text is written into E3:L3.
                    m_pFun.AddTabelString(m_TabsSheet, m_RpCurrentProjectNode.Text, "E3", "L3", 0, false);
                    AddTabelMeasureUnit(m_TabsSheet, "M3", "Q3", true);
                    AddTabelDataUnit_ST8(m_TabsSheet);
                    AddTabelNote(m_TabsSheet, "B30", "Q30", true);
                    AddTabelLeft(m_TabsSheet, "C31", "E31", true);
                    AddTabelMiddle(m_TabsSheet, "H31", "J31", true);
                    AddTabelRight(m_TabsSheet, "L31", "N31", true);

                    // The captions of the four points in this column block are read from row 0 at
                    // j, j+3, j+6 and j+9 and placed into four header ranges.
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 0, j, "E4", "G4");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 0, j + 3, "H4", "J4");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 0, j + 6, "K4", "M4");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 0, j + 9, "N4", "P4");
                    // Period number with date, mean load, and the block's twelve point columns are
                    // written as three separate calls over the same row slice i to i+20.
                    m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 1, 3, i, i + 20, m_TabsSheet, 2, 10);
                    m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 0, 1, i, i + 20, m_TabsSheet, 17, 10);
                    m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], j, j + 12, i, i + 20, m_TabsSheet, 5, 10);
                }
            #endregion
            // Unlike SetST_Tab_7, this table draws no building outline and deletes no map before
            // or after saving.
            m_pFun.BookSaveAs(saveFileDialog1.FileName, m_ExcelBook);
            #endregion
        }
        #endregion

        #region "Tab头信息项目"
        /// <summary>
        /// 获得表头文件信息。
        /// </summary>
        /// <param name="cFileName"></param>
        /// <returns></returns>
        private TabHeaderStrings GetTabHeader(string cFileName)
        {
            // A missing file gives a default-constructed header. Otherwise only Strs is replaced
            // from the file, and the other members keep their defaults.
            TabHeaderStrings pTabStr = new TabHeaderStrings();
            if (File.Exists(cFileName))
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter b = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                FileStream fs = new FileStream(cFileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                pTabStr.Strs = (TabStrings)b.Deserialize(fs);
                fs.Close();
            }
            else
            {
                // This branch returns a fresh default instance, the same as the one created above.
                pTabStr = new TabHeaderStrings();
            }
            return pTabStr;
        }

        /// <summary>
        /// 将表头信息保存
        /// </summary>
        /// <param name="cFileName"></param>
        /// <param name="Str"></param>
        private void SaveTabHeader(string cFileName, TabHeaderStrings Str)
        {
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter b = 
                new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            // FileMode.Create overwrites any existing file, and FileShare.None blocks other access
            // while writing. Only Strs is written, which matches what GetTabHeader reads back.
            FileStream fs = new FileStream(cFileName, FileMode.Create, FileAccess.Write, FileShare.None);
            b.Serialize(fs, Str.Strs);
            fs.Close();
        }
        #endregion

    }
}
