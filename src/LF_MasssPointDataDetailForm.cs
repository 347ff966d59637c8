/*
 * Shows the survey records of each crack point in its own tab, one row per observation period, and
 * can export all tabs to an Excel workbook. When the form is shown, one tab and grid are built per
 * node after the head of the mass-point list, and every grid is bound to the same LF_Table.
 * Selecting a tab clears that shared table and refills it from the tab's point, so only the
 * selected grid holds current rows. The tab named 荷载线 uses the load data and its own fill method.
 * Unit settings in m_cRpCfg drive headers and number formatting, and changing them refills the
 * current tab.
 */
using Excel = Microsoft.Office.Interop.Excel;
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Drawing;

namespace Settlement10x
{
    public partial class LF_MasssPointDataDetailForm : Form
    {
        /// <summary>
        /// Excel instance reused across exports; it is released through QuitExcel when the form
        /// closes.
        /// </summary>
        private Excel.Application m_Excel = null;
        private Excel.Workbook m_ExcelBook = null;
        /// <summary>
        /// Project data whose bSTDataSaved flag is cleared when display settings are changed.
        /// </summary>
        public TSettlementData m_cSTPjsData = null;
        /// <summary>
        /// Set by the caller, not the constructor; used as the dialog title suffix and default
        /// export file name.
        /// </summary>
        public string m_cDataFileName;
        /// <summary>
        /// m_pTMassPointData is a list head whose MNext chain gives one tab per node; m_MLoadsData
        /// replaces the node for the 荷载线 tab.
        /// </summary>
        public TMassPointsData m_pTMassPointData,m_MLoadsData;
        /// <summary>
        /// Report configuration holding the unit indices and decimal places used by both fill
        /// methods; the display settings dialog edits it in place.
        /// </summary>
        private SysCfgRP m_cRpCfg = null;
        public SysConfig m_pSysconfig;
        /// <summary>
        /// The selected tab and its grid. The tab handler sets them, and the export loop relies on
        /// that to reach each grid.
        /// </summary>
        private TabPage m_cTabPage = null;
        private DataGridView m_cGridView = null;
        private TFunctions m_cFun = new TFunctions();
        /// <summary>
        /// Point data of the selected tab, read from the grid's Tag; the fill methods walk its
        /// PNext list.
        /// </summary>
        private TMassPointsData m_CurrentMassPointData = null;
        /// <summary>
        /// Selects the header wording: 3 to 5 use plain crack captions, 6 uses average captions,
        /// and other values keep the previous headers.
        /// </summary>
        public int m_iMapType;
        private Building m_cTCB;
        /// <summary>
        /// m_iStart picks the base period that cumulative values are measured from; m_iFrom and
        /// m_iTo bound the period numbers that get a row.
        /// </summary>
        private int m_iStart, m_iFrom, m_iTo;

        public LF_MasssPointDataDetailForm(TSettlementData cSTPjsData, Building cTCB,
            SysConfig pSysconfig,TMassPointsData pTMassPointData, TMassPointsData MLoadsData,
            int iMapType, int iStart, int iFrom, int iTo)
        {
            m_cSTPjsData = cSTPjsData;
            m_pSysconfig = pSysconfig;
            m_pTMassPointData = pTMassPointData;
            m_MLoadsData = MLoadsData;
            m_cTCB = cTCB;
            m_iMapType = iMapType;
            m_iStart = iStart;
            m_iFrom = iFrom;
            m_iTo = iTo;
            // Loads the report configuration before InitializeComponent; nothing here reads it
            // until the form is shown.
            m_cRpCfg = m_cFun.GetRpSysConfig(m_pSysconfig, 16, 0);

            InitializeComponent();
        }

        private void SaveData_Click(object sender, EventArgs e)
        {
            Excel.Worksheet pWorksheet = null;

            saveFileDialog1.DefaultExt = "xls";
            saveFileDialog1.Filter = "Excel文件(*.xls)|*.xls";
            //设定保存文件的默认名字
            saveFileDialog1.Title = "保存" + m_cDataFileName;
            saveFileDialog1.FileName = m_cDataFileName;
            // Cancelling the dialog leaves Excel and the workbook untouched.
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                m_Excel = m_cFun.GetExcel(m_Excel);

                // Export stops if no Excel instance could be obtained.
                if (m_Excel == null) return;
                m_ExcelBook = m_cFun.GetBooks(m_Excel, saveFileDialog1.FileName);
                // Remembers the selected tab so it can be reselected after the loop has visited
                // every tab.
                int index = tabControl1.SelectedIndex;
                for (int i = tabControl1.TabPages.Count - 1; i > -1; i--)
                {
                    // Setting SelectedIndex raises the tab handler, which repoints m_cTabPage and
                    // m_cGridView and refills the shared table for tab i. If i is already
                    // selected, no event fires, but those fields already refer to that tab.
                    tabControl1.SelectedIndex = i;
                    pWorksheet = m_cFun.GetSheet(m_ExcelBook, m_cTabPage.Text);
                    // Writes headers to row 1, then the grid cells from row 2, into a sheet named
                    // after the tab.
                    m_cFun.SetSheetHeader(m_cGridView, 0, m_cGridView.ColumnCount, pWorksheet, 1, 1, false);
                    m_cFun.SetSheetCells(m_cGridView, 0, m_cGridView.ColumnCount, 0, m_cGridView.RowCount, pWorksheet, 1, 2, false, 0);
                }
                m_cFun.BookSaveAs(saveFileDialog1.FileName, m_ExcelBook);
                // Leaves the saved workbook open in a visible Excel window.
                m_Excel.Visible = true;
                tabControl1.SelectedIndex = index;
            }
        }

        private void ST_PointDataDetailForm_Shown(object sender, EventArgs e)
        {
            // Drops the designer's placeholder tab so only point tabs remain.
            tabControl1.TabPages.Clear();
            // Starts at MNext, so the list head gets no tab of its own.
            for (TMassPointsData pMassPointData = m_pTMassPointData.MNext; pMassPointData != null;
                pMassPointData = pMassPointData.MNext)
            {
                m_cTabPage = new TabPage(pMassPointData.PointName);
                m_cGridView = new DataGridView();

                m_cTabPage.Controls.Add(m_cGridView);
                tabControl1.Controls.Add(m_cTabPage);

                // Every grid binds to the same table, so switching tabs must refill it; the
                // selection handler does this.
                m_cGridView.DataSource = this.LF_MassdataSet.Tables["LF_Table"];
                m_cGridView.Dock = DockStyle.Fill;
                m_cGridView.AllowUserToAddRows = false;
                m_cGridView.AllowUserToDeleteRows = false;
                m_cGridView.AllowUserToResizeRows = false;
                m_cGridView.BackgroundColor = Color.LightCyan;
                m_cGridView.BorderStyle = BorderStyle.Fixed3D;
                m_cGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
                m_cGridView.RowHeadersWidth = 50;
                // Columns are addressed by position in LF_Table order: 0 date, 1 cumulative time,
                // 2 width or load count, 3 and 4 period and cumulative change, 5 and 6 speeds.
                m_cGridView.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                m_cGridView.Columns[1].Width = 80;
                m_cGridView.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;
                m_cGridView.Columns[2].SortMode = DataGridViewColumnSortMode.Programmatic;
                // Column 2 sorts programmatically and column 1 does not sort; sorting goes through
                // the shared double comparison.
                m_cGridView.SortCompare += new DataGridViewSortCompareEventHandler(dataGridView_ST_SortCompare);
                m_cGridView.RowPostPaint += new DataGridViewRowPostPaintEventHandler(dataGridView_ST_RowPostPaint);

                // The tab's Tag holds its grid and the grid's Tag holds its data; the selection
                // handler follows this chain.
                m_cTabPage.Tag = m_cGridView;
                // The load tab shows no speeds, so columns 5 and 6 are hidden and its grid carries
                // the load data.
                if (pMassPointData.PointName == "荷载线")
                {
                    m_cGridView.Tag = m_MLoadsData;
                    m_cGridView.Columns[5].Visible = false;
                    m_cGridView.Columns[6].Visible = false;
                }
                else m_cGridView.Tag = pMassPointData;
            }
            tabControl1.SelectedIndex = 0;
            // Called directly because setting index 0 raises no event when tab 0 is already
            // selected, so the first tab would otherwise stay empty.
            tabControl1_SelectedIndexChanged(null, null);
        }

        private void ShowST_PointDataDetail()
        {
            TSettlementPointData pSTPointData, pLastPointData;
            DataRow bRow;
            double[] Vv = new double[1];
            double VC;
            string UnitStr;
            int iLastDays, iLastIndex, index;

            // The date format and the time unit both come from the report configuration and the
            // building's dates.
            int iDataTimeType = m_cFun.GetDateTimeType(m_cRpCfg, m_cTCB.BuildingTimesDate);
            int iDataTimesType = m_cFun.GetTimesUnitType(m_cRpCfg, m_cTCB.BuildingTimesDate);

            // Reopened for writing while rows and cell Tags are set; read-only again at the end.
            m_cGridView.ReadOnly = false;

            this.LF_MassdataSet.Tables["LF_Table"].Clear();
            m_cGridView.TopLeftHeaderCell.Value = "行号";
            m_cGridView.Columns[0].HeaderText = "[期号] 观测日期";
            m_cGridView.Columns[1].HeaderText = "累计时间(" + m_cFun.charTimesUnit[iDataTimesType - 1] + ")";
            // Vv[0] is later used as the speed scale factor. It starts at 0, and only the
            // GetSpeedUnit calls in the cases below receive it.
            switch (m_iMapType)
            {
                case 3:
                case 4:
                case 5:
                    m_cGridView.Columns[2].HeaderText = "裂缝宽度(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpHeightUnit] + ")";
                    m_cGridView.Columns[3].HeaderText = "本期裂缝变化(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                    m_cGridView.Columns[4].HeaderText = "累计裂缝变化(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                    UnitStr = m_cFun.GetSpeedUnit(m_cRpCfg.ThisCfg.m_iRpSpeedUnit, m_cRpCfg.ThisCfg.m_iRpSettleUnit, Vv);
                    m_cGridView.Columns[5].HeaderText = "本期裂缝变化速度(" + UnitStr + ")";
                    m_cGridView.Columns[6].HeaderText = "累计裂缝变化速度(" + UnitStr + ")";
                    break;
                case 6:
                    m_cGridView.Columns[2].HeaderText = "平均裂缝宽度(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpHeightUnit] + ")";
                    m_cGridView.Columns[3].HeaderText = "本期平均裂缝变化(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                    m_cGridView.Columns[4].HeaderText = "平均累计裂缝变化(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                    UnitStr = m_cFun.GetSpeedUnit(m_cRpCfg.ThisCfg.m_iRpSpeedUnit, m_cRpCfg.ThisCfg.m_iRpSettleUnit, Vv);
                    m_cGridView.Columns[5].HeaderText = "本期平均裂缝变化速度(" + UnitStr + ")";
                    m_cGridView.Columns[6].HeaderText = "平均累计裂缝变化速度(" + UnitStr + ")";
                    break;
            }
            iLastDays = 0; iLastIndex = -1;
            // Skips the list head and walks to the first record whose period is at least m_iStart;
            // that record is the base for cumulative values. If none qualifies, pLastPointData
            // ends null and no rows are added.
            pLastPointData = m_CurrentMassPointData.PNext.Next;
            for (; pLastPointData != null; pLastPointData = pLastPointData.Next)
            {
                iLastDays = pLastPointData.ThisData.Days; iLastIndex = pLastPointData.ThisData.TimesN;
                if (pLastPointData.ThisData.TimesN >= m_iStart) break;
            }
            // Counts added rows, so it matches the grid row of each new table row after the Clear
            // above.
            index = -1;
            pSTPointData = pLastPointData;
            // Starts at the base record itself. Its own row has a period difference of 0 to
            // iLastIndex and 0 elapsed days, so its period change and both speeds show the
            // 99999999 value.
            for (; pSTPointData != null; pSTPointData = pSTPointData.Next)
            {
                if (pSTPointData.ThisData.TimesN >= m_iFrom && pSTPointData.ThisData.TimesN <= m_iTo)
                {
                    // The row is added before the cell Tag is set, because the bound grid only has
                    // a row at index once the table row exists.
                    bRow = this.LF_MassdataSet.Tables["LF_Table"].NewRow();
                    this.LF_MassdataSet.Tables["LF_Table"].Rows.Add(bRow);
                    index++;
                    m_cGridView[0, index].Tag = pSTPointData;
                    bRow[0] = "[" + pSTPointData.ThisData.TimesN.ToString("d2") + "] " + m_cFun.GetTablesDateTime(pSTPointData, iDataTimeType);

                    // Cumulative time counts days since the base record, for example 25 when the
                    // record is at day 40 and the base at day 15.
                    bRow[1] = m_cFun.GetTablesTimes(pSTPointData.ThisData.Days - pLastPointData.ThisData.Days, m_cRpCfg, iDataTimesType);
                    bRow[2] = m_cFun.MyFloatToStr10(pSTPointData.ThisData.Height, (pSTPointData.ThisData.Height) / 1000d,
                        m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpHeightUnit], m_cRpCfg.ThisCfg.m_iRpHeightDot);

                    // The period change is shown only when this record directly follows the
                    // previous record in the list by period number. For example, after period 4,
                    // period 5 shows ThisXY while period 7 shows 99999999.
                    if (pSTPointData.ThisData.TimesN - iLastIndex ==1 ) bRow[3] = m_cFun.MyFloatToStr10(pSTPointData.ThisData.ThisXY, pSTPointData.ThisData.ThisXY / 1000d,
                        m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSettleDot);
                    else bRow[3] = m_cFun.MyFloatToStr10(99999999d, 99999999d,
                        m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSettleDot);

                    // Cumulative change is the height difference from the base record, passed
                    // divided by 1000 together with the settle unit factor and decimal places.
                    bRow[4] = m_cFun.MyFloatToStr10(pSTPointData.ThisData.H, (pSTPointData.ThisData.H - pLastPointData.ThisData.H) / 1000d,
                        m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSettleDot);
                    // The period speed needs consecutive periods and a nonzero day gap. For
                    // example, ThisXY 0.6 over days 10 to 13 with Vv[0] 1 gives 0.2.
                    if (pSTPointData.ThisData.TimesN - iLastIndex == 1 && (pSTPointData.ThisData.Days - iLastDays) != 0)
                    {
                        VC = Vv[0] * pSTPointData.ThisData.ThisXY / (pSTPointData.ThisData.Days - iLastDays);
                        bRow[5] = m_cFun.MyFloatToStr10(VC, VC / 1000d, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSpeedDot);
                    }
                    else bRow[5] = m_cFun.MyFloatToStr10(99999999d, 99999999d, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSpeedDot);
                    // The cumulative speed is the change since the base divided by days since the
                    // base. When no day has passed, as on the base row, 99999999 is shown instead.
                    if (pSTPointData.ThisData.Days - pLastPointData.ThisData.Days > 0)
                    {
                        VC = Vv[0] * (pSTPointData.ThisData.H - pLastPointData.ThisData.H) / (pSTPointData.ThisData.Days - pLastPointData.ThisData.Days);
                        bRow[6] = m_cFun.MyFloatToStr10(VC, VC / 1000d, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSpeedDot);
                    }
                    else bRow[6] = m_cFun.MyFloatToStr10(99999999d, 99999999d, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSpeedDot);
                }
                // Updated for every record, including those outside m_iFrom to m_iTo, so the
                // consecutive-period test always compares with the immediately preceding record.
                iLastDays = pSTPointData.ThisData.Days;
                iLastIndex = pSTPointData.ThisData.TimesN;
            }
            m_cGridView.ReadOnly = true;
        }

        private void ShowLoad_PointDataDetail()
        {
            TSettlementPointData pSTPointData, pLastPointData;
            DataRow bRow;
            double[] Vv = new double[1];
            double VC;
            int iLastDays, iLastIndex,index;

            // Load line settings for map type 16; when only the load line type is set, every shown
            // load value is negated.
            TLineMapCfg pLine = m_cFun.GetALineMapCfg(m_pSysconfig, 16, m_iMapType);
            double iflag = 1;
            if (pLine.ThisCfg.m_bLoadsLineTypeOnly) iflag = -1;

            int iDataTimeType = m_cFun.GetDateTimeType(m_cRpCfg, m_cTCB.BuildingTimesDate);
            int iDataTimesType = m_cFun.GetTimesUnitType(m_cRpCfg, m_cTCB.BuildingTimesDate);

            m_cGridView.ReadOnly = false;

            this.LF_MassdataSet.Tables["LF_Table"].Clear();
            m_cGridView.TopLeftHeaderCell.Value = "行号";
            m_cGridView.Columns[0].HeaderText = "[期号] 观测日期";
            m_cGridView.Columns[1].HeaderText = "累计时间(" + m_cFun.charTimesUnit[iDataTimesType - 1] + ")";
            // Columns 5 and 6 keep their old headers here; they are hidden on this tab.
            m_cGridView.Columns[2].HeaderText = "荷载数";
            m_cGridView.Columns[3].HeaderText = "本期增加荷载数";
            m_cGridView.Columns[4].HeaderText = "累计荷载数";
            iLastDays = 0; iLastIndex = -1;
            VC = 0;
            pLastPointData = m_CurrentMassPointData.PNext.Next;
            for (; pLastPointData != null; pLastPointData = pLastPointData.Next)
            {
                iLastDays = pLastPointData.ThisData.Days; iLastIndex = pLastPointData.ThisData.TimesN;
                // VC tracks the H of the previous record, starting from the base record, so the
                // period increase is H minus the prior H.
                VC = pLastPointData.ThisData.H;
                if (pLastPointData.ThisData.TimesN >= m_iStart) break;
            }
            index = -1;
            pSTPointData = pLastPointData;
            for (; pSTPointData != null; pSTPointData = pSTPointData.Next)
            {
                if (pSTPointData.ThisData.TimesN >= m_iFrom && pSTPointData.ThisData.TimesN <= m_iTo)
                {
                    bRow = this.LF_MassdataSet.Tables["LF_Table"].NewRow();
                    this.LF_MassdataSet.Tables["LF_Table"].Rows.Add(bRow);
                    index++;
                    m_cGridView[0, index].Tag = pSTPointData;
                    bRow[0] = "[" + pSTPointData.ThisData.TimesN.ToString("d2") + "] " + m_cFun.GetTablesDateTime(pSTPointData, iDataTimeType);

                    bRow[1] = m_cFun.GetTablesTimes(pSTPointData.ThisData.Days - pLastPointData.ThisData.Days, m_cRpCfg, iDataTimesType);
                    // Load counts use a unit factor of 1 and 3 decimals, independent of the report
                    // unit settings.
                    bRow[2] = m_cFun.MyFloatToStr10(pSTPointData.ThisData.H, iflag * pSTPointData.ThisData.H, 1, 3);

                    // The increase is shown only for consecutive periods. For example, H 12 after
                    // a prior H of 9 shows 3, or -3 when negated.
                    if (pSTPointData.ThisData.TimesN - iLastIndex == 1) 
                        bRow[3] = m_cFun.MyFloatToStr10(pSTPointData.ThisData.H, iflag * (pSTPointData.ThisData.H-VC), 1, 3);
                    else bRow[3] = m_cFun.MyFloatToStr10(99999999d, 99999999d, 1, 3);

                    // Cumulative load is measured from the base record's H.
                    bRow[4] = m_cFun.MyFloatToStr10(pSTPointData.ThisData.H, iflag * (pSTPointData.ThisData.H - pLastPointData.ThisData.H), 1, 3);
                }
                iLastDays = pSTPointData.ThisData.Days;
                iLastIndex = pSTPointData.ThisData.TimesN;
                // Updated for every record, including those outside the row range, so the next
                // increase is measured from the immediately preceding record.
                VC = pSTPointData.ThisData.H;
            }
            m_cGridView.ReadOnly = true;
        }

        private void ST_PointDataDetailForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Disposes the table set shared by all tabs, then quits any Excel instance opened for
            // export.
            this.LF_MassdataSet.Dispose();
            m_Excel = m_cFun.QuitExcel(m_Excel);
        }

        private void SetDisplay_Click(object sender, EventArgs e)
        {
            // Edits m_cRpCfg in place; on OK the project is marked unsaved and only the selected
            // tab is rebuilt with the new units.
            TCustomIQTabDisplayForm pform = new TCustomIQTabDisplayForm(m_cRpCfg, null, 1);
            pform.ShowDialog();
            if (pform.DialogResult == DialogResult.OK)
            {
                m_cSTPjsData.bSTDataSaved = false;
                if (m_cTabPage.Text == "荷载线") ShowLoad_PointDataDetail();
                else ShowST_PointDataDetail();
            }
            pform.Dispose();
        }

        private void dataGridView_ST_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            // The number area spans the row header width minus 4 pixels, so the right-aligned text
            // clears the header edge.
            Rectangle rectangle = new Rectangle(e.RowBounds.Location.X,
                e.RowBounds.Location.Y,
                m_cGridView.RowHeadersWidth - 4,
                e.RowBounds.Height);
            // Draws the one-based row number with at least two digits, so index 0 shows 01 and
            // index 99 shows 100.
            TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString("d2"),
                m_cGridView.RowHeadersDefaultCellStyle.Font,
                rectangle,
                m_cGridView.RowHeadersDefaultCellStyle.ForeColor,
                TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skips indices outside the tab range, such as -1 while TabPages.Clear empties the
            // control.
            if (tabControl1.SelectedIndex >= tabControl1.TabCount || tabControl1.SelectedIndex < 0) return;
            // Mono also raises it when Shown adds a tab, before that tab's Tag holds its grid.
            if (tabControl1.TabPages[tabControl1.SelectedIndex].Tag == null) return;
            // Refreshes the shared selection fields that the export loop and the settings dialog
            // rely on, then refills the shared table for this tab.
            m_cTabPage = tabControl1.TabPages[tabControl1.SelectedIndex];
            m_cGridView = (DataGridView)m_cTabPage.Tag;
            m_CurrentMassPointData = (TMassPointsData)m_cGridView.Tag;
            if (m_cTabPage.Text == "荷载线") ShowLoad_PointDataDetail();
            else ShowST_PointDataDetail();
        }

        private void dataGridView_ST_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            // Both cell values are cast to double and compared numerically. Setting Handled stops
            // the grid from also running its default comparison.
            double d1 = (double)e.CellValue1;
            double d2 = (double)e.CellValue2;
            e.SortResult = d1.CompareTo(d2);
            e.Handled = true;
        }
    }
}
