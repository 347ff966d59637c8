/*
 * Shows the data behind deep-displacement plots in one tabbed window: one tab for each list entry
 * flagged for drawing, each with a grid that can be exported to an Excel workbook. The Shown
 * handler builds the tabs and links them through Tag, tab to grid and grid to data entry.
 * Selecting a tab copies those links into the current-tab, current-grid and current-entry fields
 * and re-renders. Every grid binds to the same single DataTable, so only the selected tab's rows
 * exist at any time, and each render clears and refills it. The map type picks a by-depth or
 * by-period layout, and saving selects every tab in turn so each is rendered before it is copied.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Drawing;
using Excel = Microsoft.Office.Interop.Excel;

namespace Settlement10x
{
    public class SCWY_MasssPointDataDetailForm : Form
    {
        /// <summary>
        /// Holds the single table SCWY_Table that every tab's grid is bound to, so a render for one
        /// tab replaces what any other grid would show.
        /// </summary>
        DataSet SCWY_MassdataSet;
        DataTable dataTable1;
        DataColumn dataColumn1;
        DataColumn dataColumn2;
        DataColumn dataColumn3;
        DataColumn dataColumn4;
        DataColumn dataColumn5;
        DataColumn dataColumn6;
        DataColumn dataColumn7;
        ContextMenuStrip contextMenuStrip1;
        ToolStripMenuItem SaveData;
        SaveFileDialog saveFileDialog1;
        ToolStripMenuItem SetDisplay;
        TabControl tabControl1;
        TabPage tabPage1;
        DataGridView dataGridView_SCWY;
        DataGridViewTextBoxColumn 深度DataGridViewTextBoxColumn;
        DataGridViewTextBoxColumn 累计时间DataGridViewTextBoxColumn;
        DataGridViewTextBoxColumn 水平位移DataGridViewTextBoxColumn;
        DataGridViewTextBoxColumn 本期位移DataGridViewTextBoxColumn;
        DataGridViewTextBoxColumn 累计位移DataGridViewTextBoxColumn;
        DataGridViewTextBoxColumn 本期位移速度DataGridViewTextBoxColumn;
        DataGridViewTextBoxColumn 累计位移速度DataGridViewTextBoxColumn;

        /// <summary>
        /// Used as the save dialog's title suffix and default file name.
        /// </summary>
        public string m_cDataFileName;
        public TMassPointsData m_pTMassPointData;               //深层位移数据集首指针
        public TMassPointsData m_MLoadsData;                    //深层位移荷载线的数据集首指针
        public SysConfig m_pSysconfig;
        /// <summary>
        /// Selects the layout in ShowST_PointDataDetail (0 by depth, 1 or 4 by period) and is
        /// passed unchanged when reading the load-line settings.
        /// </summary>
        public int m_iMapType;
        private Building m_cTCB;
        /// <summary>
        /// Baseline period number: Shown picks the last entry whose period is at or below it, and
        /// the by-period layouts start at the first reading at or above it.
        /// </summary>
        private int m_iStart;
        /// <summary>
        /// Inclusive period range of the rows shown by the by-period and load layouts; readings
        /// outside it still update the previous-reading values.
        /// </summary>
        private int m_iFrom;
        private int m_iTo;

        private IContainer components = null;

        /// <summary>
        /// m_Excel is kept between saves and passed back to GetExcel each time; it is quit only
        /// when the form closes.
        /// </summary>
        private Excel.Application m_Excel = null;
        private Excel.Workbook m_ExcelBook = null;

        public TSettlementData m_cSTPjsData = null;

        private SysCfgRP m_cRpCfg = null;
        /// <summary>
        /// Currently selected tab and its grid, set by tabControl1_SelectedIndexChanged and read by
        /// the render methods, SetDisplay_Click and SaveData_Click.
        /// </summary>
        private TabPage m_cTabPage = null;
        private DataGridView m_cGridView = null;

        private TMassPointsData m_CurrentMassPointData = null;  //当前测点数据集指针
        /// <summary>
        /// Baseline entry found in Shown; the by-depth layout measures cumulative values and
        /// elapsed days against it.
        /// </summary>
        private TMassPointsData m_pStartMassPointData = null;
        private TFunctions m_cFun = new TFunctions();

        public SCWY_MasssPointDataDetailForm(TSettlementData cSTPjsData, Building cTCB, SysConfig pSysconfig, TMassPointsData pTMassPointData, TMassPointsData MLoadsData, int iMapType, int iStart, int iFrom, int iTo)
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
            // Report settings are read before the controls exist; the render methods take units,
            // decimal counts and time types from them.
            m_cRpCfg = m_cFun.GetRpSysConfig(m_pSysconfig, 14, 0);
            InitializeComponent();  //设计器自动生成，其中含属性初始化
        }


        /// <summary>
        /// SaveDataClick() -- 保存表单数据
        /// </summary>
        private void SaveData_Click(object sender, EventArgs e)
        {
            Excel.Worksheet m_ExcelSheet = null;

            saveFileDialog1.DefaultExt = "xls";
            saveFileDialog1.Filter = "Excel文件(*.xls)|*.xls";
            saveFileDialog1.Title = "保存" + m_cDataFileName;
            saveFileDialog1.FileName = m_cDataFileName;

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // The helper's result replaces m_Excel; a null result abandons the save before
                // anything is written.
                m_Excel = m_cFun.GetExcel(m_Excel);
                if (m_Excel == null)
                    return;

                m_ExcelBook = m_cFun.GetBooks(m_Excel, saveFileDialog1.FileName);

                // Selecting tabs below re-renders the shared table, so the user's tab is
                // remembered and restored at the end.
                int iSelect = tabControl1.SelectedIndex;
                string strName;
                for (int i = tabControl1.TabPages.Count - 1; i > -1; i--)
                {
                    // Selecting the tab raises SelectedIndexChanged, which points m_cTabPage and
                    // m_cGridView at it and refills the shared table with its rows; without this
                    // each sheet would receive the previous tab's data.
                    tabControl1.SelectedIndex = i;
                    strName = m_cTabPage.Text;
                    // Excel does not allow colons in sheet names, so a tab named "A:1" becomes
                    // sheet "A_1".
                    strName = strName.Replace(':', '_');
                    m_ExcelSheet = m_cFun.GetSheet(m_ExcelBook, strName);

                    // The header is written at start position 1,1 and the cells at 1,2, so the
                    // data sits directly below the header.
                    m_cFun.SetSheetHeader(m_cGridView, 0, m_cGridView.ColumnCount, m_ExcelSheet, 1, 1, false);
                    m_cFun.SetSheetCells(m_cGridView, 0, m_cGridView.ColumnCount, 0, m_cGridView.RowCount, m_ExcelSheet, 1, 2, false, 0);
                }

                m_cFun.BookSaveAs(saveFileDialog1.FileName, m_ExcelBook);
                // Excel is left visible and running with the saved workbook.
                m_Excel.Visible = true;

                tabControl1.SelectedIndex = iSelect;
            }
        }


        /// <summary>
        /// ST_PointDataDetailForm_Shown() -- 建立表格
        /// </summary>
        private void ST_PointDataDetailForm_Shown(object sender, EventArgs e)
        {
            // Drops the designer's placeholder tab so only generated tabs remain.
            tabControl1.TabPages.Clear();

            // The list head is skipped and real entries start at MNext; each entry's
            // PNext.ThisData supplies its period and day, and its readings begin at PNext.Next.
            TMassPointsData CurMassPointData = m_pTMassPointData.MNext;
            while (CurMassPointData != null)
            {
                // Each qualifying entry overwrites the previous one, so the baseline is the last
                // one in list order; e.g. periods 1, 2, 3 with m_iStart 2 select the entry of
                // period 2.
                if (CurMassPointData.PNext.ThisData.TimesN <= m_iStart)
                    m_pStartMassPointData = CurMassPointData;

                if (CurMassPointData.drawLine == true)
                {
                    this.m_cTabPage = new TabPage(CurMassPointData.PointName);
                    this.m_cGridView = new DataGridView();
                    this.m_cTabPage.Controls.Add(this.m_cGridView);
                    tabControl1.Controls.Add(this.m_cTabPage);

                    // Each new grid binds to the same shared table, so column indexes 0 to 6 below
                    // refer to its seven columns.
                    this.m_cGridView.DataSource = SCWY_MassdataSet.Tables["SCWY_Table"];
                    this.m_cGridView.Dock = DockStyle.Fill;
                    this.m_cGridView.AllowUserToAddRows = false;
                    this.m_cGridView.AllowUserToDeleteRows = false;
                    this.m_cGridView.AllowUserToResizeRows = false;
                    this.m_cGridView.BackgroundColor = System.Drawing.Color.LightCyan;
                    this.m_cGridView.BorderStyle = BorderStyle.Fixed3D;
                    this.m_cGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
                    this.m_cGridView.RowHeadersWidth = 50;
                    this.m_cGridView.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                    this.m_cGridView.Columns[1].Width = 70;
                    this.m_cGridView.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;
                    this.m_cGridView.Columns[2].SortMode = DataGridViewColumnSortMode.Programmatic;
                    // Sort and row-number handlers are attached to each grid here, because these
                    // grids are built at run time rather than by the designer.
                    this.m_cGridView.SortCompare += new DataGridViewSortCompareEventHandler(dataGridView_ST_SortCompare);
                    this.m_cGridView.RowPostPaint += new DataGridViewRowPostPaintEventHandler(dataGridView_ST_RowPostPaint);

                    // Tag chain read by SelectedIndexChanged: tab to grid, grid to data entry.
                    this.m_cTabPage.Tag = this.m_cGridView;
                    // The load-line tab is bound to the separate load data set instead of its own
                    // list entry, and it hides the two speed columns that the load layout never
                    // fills.
                    if (CurMassPointData.PointName == "荷载线")
                    {
                        this.m_cGridView.Tag = m_MLoadsData;
                        this.m_cGridView.Columns[5].Visible = false;
                        this.m_cGridView.Columns[6].Visible = false;
                    }
                    else
                        this.m_cGridView.Tag = CurMassPointData;
                }

                CurMassPointData = CurMassPointData.MNext;
            }

            // The handler is also called directly, because setting an index that is already 0 need
            // not raise the event, and the first tab would stay empty.
            tabControl1.SelectedIndex = 0;
            tabControl1_SelectedIndexChanged(null, null);
        }


        /// <summary>
        /// Scans from the list start for the entry whose period is exactly one less than the
        /// current one; e.g. current period 5 finds period 4. It returns null for the baseline
        /// entry or when no match exists, and the by-depth layout then shows sentinels for the
        /// per-period values.
        /// </summary>
        private TMassPointsData GetTheFrontPointData()
        {
            if (m_CurrentMassPointData == m_pStartMassPointData)
                return null;

            TMassPointsData TheFrontPointData = m_pTMassPointData.MNext;
            while (TheFrontPointData != null)
            {
                if (TheFrontPointData.PNext.ThisData.TimesN + 1 == m_CurrentMassPointData.PNext.ThisData.TimesN)
                {
                    break;
                }

                TheFrontPointData = TheFrontPointData.MNext;
            }

            return TheFrontPointData;
        }


        /// <summary>
        /// ShowST_PointDataDetail() -- 绘图数据输出
        ///     iMapType = 0 沉降历时曲线类型
        ///     iMapType = 1 沉降散点图类型
        ///     iMapType = 4 沉降散点图类型（回弹）
        /// </summary>
        private void ShowST_PointDataDetail()
        {
            // Any other map type leaves the shared table unchanged.
            switch (m_iMapType)
            {
                case 0:
                    ShowST_PointDataDetail0();
                    break;
                case 1:
                case 4:
                    ShowST_PointDataDetail1();
                    break;
            }
        }


        /// <summary>
        /// ShowST_PointDataDetail0() -- 绘图数据输出
        ///     iMapType = 0 沉降历时曲线类型
        /// </summary>
        private void ShowST_PointDataDetail0()
        {
            TSettlementPointData pPointData, pFirstPointData;
            TSettlementPointData pFrontunderPointData = null; ;
            DataRow row = null;
            // One-element array so GetSpeedUnit can return the speed conversion factor along with
            // the unit text.
            double[] dSpeedRatio = new double[1];
            double dSettle;
            double dLSettle = 0.0;
            string strUnit;
            int iRow, iDateTimeType, iTimesUnitType;
            // By-depth layout: one row per reading of the current entry, compared with the
            // previous-period entry and with the baseline entry.
            TMassPointsData TheFrontPointData = GetTheFrontPointData();

            iDateTimeType = m_cFun.GetDateTimeType(m_cRpCfg, m_cTCB.BuildingTimesDate);
            iTimesUnitType = m_cFun.GetTimesUnitType(m_cRpCfg, m_cTCB.BuildingTimesDate);

            this.m_cGridView.ReadOnly = false;
            SCWY_MassdataSet.Tables["SCWY_Table"].Clear();

            // 绘表表头内容
            m_cGridView.TopLeftHeaderCell.Value = "行号";
            m_cGridView.Columns[0].HeaderText = "深度(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSDUnit] + ")";
            // The times-unit type is 1-based, hence the minus one when indexing the unit names.
            m_cGridView.Columns[1].HeaderText = "累计时间(" + m_cFun.charTimesUnit[iTimesUnitType - 1] + ")";
            m_cGridView.Columns[2].HeaderText = "深层位移(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpHeightUnit] + ")";
            m_cGridView.Columns[3].HeaderText = "本期位移(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
            m_cGridView.Columns[4].HeaderText = "累计位移(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
            strUnit = m_cFun.GetSpeedUnit(m_cRpCfg.ThisCfg.m_iRpSpeedUnit, m_cRpCfg.ThisCfg.m_iRpSettleUnit, dSpeedRatio);
            m_cGridView.Columns[5].HeaderText = "本期位移速度(" + strUnit + ")";
            m_cGridView.Columns[6].HeaderText = "累计位移速度(" + strUnit + ")";

            iRow = -1;
            // Days from the baseline entry to the current one; the same value fills every row's
            // elapsed-time cell and divides the cumulative speed.
            int iBuildDate = m_CurrentMassPointData.PNext.ThisData.Days - m_pStartMassPointData.PNext.ThisData.Days;
            int iFrontunderDate = 0;
            // The three reading lists are walked in step and matched by position, not by depth, so
            // row k compares the k-th reading of each entry.
            pFirstPointData = m_pStartMassPointData.PNext.Next;
            if (TheFrontPointData != null)
            {
                pFrontunderPointData = TheFrontPointData.PNext.Next;
                iFrontunderDate = m_CurrentMassPointData.PNext.ThisData.Days - TheFrontPointData.PNext.ThisData.Days;
            }

            //第一行
            pPointData = m_CurrentMassPointData.PNext.Next;
            while (pPointData != null)
            {
                row = SCWY_MassdataSet.Tables["SCWY_Table"].NewRow();
                SCWY_MassdataSet.Tables["SCWY_Table"].Rows.Add(row);
                iRow++;
                m_cGridView[0, iRow].Tag = pPointData;

                // Column 0 shows the reading's Loads value as the depth.
                row[0] = m_cFun.MyFloatToStr10(pPointData.ThisData.Loads, pPointData.ThisData.Loads, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSDUnit], m_cRpCfg.ThisCfg.m_iRpSDDot);
                row[1] = m_cFun.GetTablesTimes(iBuildDate, m_cRpCfg, iTimesUnitType);
                row[2] = m_cFun.MyFloatToStr10(pPointData.ThisData.Height, pPointData.ThisData.Height / 1000, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpHeightUnit], m_cRpCfg.ThisCfg.m_iRpHeightDot);
                // Without a previous-period entry, the sentinel 9.9999999e+7 is passed as both
                // values instead of a difference.
                if (pFrontunderPointData != null)
                {
                    // Change from the previous-period reading at the same position; e.g. heights
                    // 12.5 and 10.0 give 2.5, passed on as 0.0025 after division by 1000.
                    dLSettle = pPointData.ThisData.Height - pFrontunderPointData.ThisData.Height;
                    row[3] = m_cFun.MyFloatToStr10(pPointData.ThisData.Height, dLSettle / 1000, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSettleDot);
                }
                else
                    row[3] = m_cFun.MyFloatToStr10(9.9999999e+7, 9.9999999e+7, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSettleDot);
                row[4] = m_cFun.MyFloatToStr10(pPointData.ThisData.H, (pPointData.ThisData.Height - pFirstPointData.ThisData.Height) / 1000, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSettleDot);
                // With no previous entry, dLSettle is still 0 here, but iFrontunderDate is then
                // also 0, so the guard below writes the sentinel.
                dSettle = dSpeedRatio[0] * dLSettle;
                // Per-period speed is the ratio times the change divided by the day gap; e.g.
                // ratio 1, change 2.5 and 5 days give 0.5 before division by 1000.
                if (iFrontunderDate > 0)
                    row[5] = m_cFun.MyFloatToStr10(dSettle, dSettle / iFrontunderDate / 1000, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSpeedDot);
                else
                    row[5] = m_cFun.MyFloatToStr10(9.9999999e+7, 9.9999999e+7, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSpeedDot);
                // Cumulative speed uses the H values of the current and baseline readings over the
                // days since the baseline; zero days gives the sentinel.
                if (iBuildDate > 0)
                {
                    dSettle = dSpeedRatio[0] * (pPointData.ThisData.H - pFirstPointData.ThisData.H) / iBuildDate;
                    row[6] = m_cFun.MyFloatToStr10(dSettle, dSettle / 1000, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSpeedDot);
                }
                else
                    row[6] = m_cFun.MyFloatToStr10(9.9999999e+7, 9.9999999e+7, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSpeedDot);

                if (pFrontunderPointData != null)
                    pFrontunderPointData = pFrontunderPointData.Next;

                pFirstPointData = pFirstPointData.Next;
                pPointData = pPointData.Next;
            }

            // The grid is made read-only again once the table is refilled; every render unlocks it
            // first.
            this.m_cGridView.ReadOnly = true;
        }


        /// <summary>
        /// ShowST_PointDataDetail1() -- 绘图数据输出
        ///     iMapType = 1 沉降散点图类型
        /// </summary>
        private void ShowST_PointDataDetail1()
        {
            TSettlementPointData pPointData, pFirstPointData;
            DataRow row;
            double[] dSpeedRatio = new double[1];
            double dSettle, dLSettle;
            string strUnit;
            int iFirstDate, iFirstOffset;
            int iRow, iDateTimeType, iTimesUnitType;

            iDateTimeType = m_cFun.GetDateTimeType(m_cRpCfg, m_cTCB.BuildingTimesDate);
            iTimesUnitType = m_cFun.GetTimesUnitType(m_cRpCfg, m_cTCB.BuildingTimesDate);

            this.m_cGridView.ReadOnly = false;
            SCWY_MassdataSet.Tables["SCWY_Table"].Clear();

            // 绘表表头内容
            m_cGridView.TopLeftHeaderCell.Value = "行号";
            m_cGridView.Columns[0].HeaderText = "[期号] 观测日期";
            m_cGridView.Columns[1].HeaderText = "累计时间(" + m_cFun.charTimesUnit[iTimesUnitType - 1] + ")";
            m_cGridView.Columns[2].HeaderText = "深层位移(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpHeightUnit] + ")";
            m_cGridView.Columns[3].HeaderText = "本期位移(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
            m_cGridView.Columns[4].HeaderText = "累计位移(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
            strUnit = m_cFun.GetSpeedUnit(m_cRpCfg.ThisCfg.m_iRpSpeedUnit, m_cRpCfg.ThisCfg.m_iRpSettleUnit, dSpeedRatio);
            m_cGridView.Columns[5].HeaderText = "本期位移速度(" + strUnit + ")";
            m_cGridView.Columns[6].HeaderText = "累计位移速度(" + strUnit + ")";

            dLSettle = 0.0;
            iFirstDate = 0;
            iFirstOffset = -1;
            // Skips readings before m_iStart. The first reading at or above it becomes the
            // baseline and also the first previous reading, so its own row gets sentinels for the
            // per-period values. If no reading qualifies, pFirstPointData ends up null and no rows
            // are added.
            pFirstPointData = m_CurrentMassPointData.PNext.Next;
            while (pFirstPointData != null)
            {
                iFirstDate = pFirstPointData.ThisData.Days;
                iFirstOffset = pFirstPointData.ThisData.TimesN;
                if (pFirstPointData.ThisData.TimesN >= m_iStart)
                    break;

                pFirstPointData = pFirstPointData.Next;
            }

            //第一行
            iRow = -1;
            pPointData = pFirstPointData;
            while (pPointData != null)
            {
                // Only periods from m_iFrom to m_iTo inclusive become rows.
                if (pPointData.ThisData.TimesN >= m_iFrom && pPointData.ThisData.TimesN <= m_iTo)
                {
                    row = SCWY_MassdataSet.Tables["SCWY_Table"].NewRow();
                    SCWY_MassdataSet.Tables["SCWY_Table"].Rows.Add(row);
                    iRow++;
                    m_cGridView[0, iRow].Tag = pPointData;

                    row[0] = "[" + pPointData.ThisData.TimesN.ToString("d2") + "] " + m_cFun.GetTablesDateTime(pPointData, iDateTimeType);
                    row[1] = m_cFun.GetTablesTimes(pPointData.ThisData.Days - pFirstPointData.ThisData.Days, m_cRpCfg, iTimesUnitType);
                    row[2] = m_cFun.MyFloatToStr10(pPointData.ThisData.Height, pPointData.ThisData.Height / 1000, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpHeightUnit], m_cRpCfg.ThisCfg.m_iRpHeightDot);
                    // A per-period change appears only when this period directly follows the
                    // previous reading's; e.g. periods 3, 4, 6 give H4 − H3 for period 4 and the
                    // sentinel for period 6, since 6 − 4 = 2.
                    if (pPointData.ThisData.TimesN - iFirstOffset == 1)
                        row[3] = m_cFun.MyFloatToStr10(pPointData.ThisData.H, (pPointData.ThisData.H - dLSettle) / 1000, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSettleDot);
                    else
                        row[3] = m_cFun.MyFloatToStr10(9.9999999e+7, 9.9999999e+7, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSettleDot);
                    row[4] = m_cFun.MyFloatToStr10(pPointData.ThisData.H, (pPointData.ThisData.H - pFirstPointData.ThisData.H) / 1000, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSettleDot);

                    // The per-period speed also needs a non-zero day gap, which avoids dividing by
                    // zero.
                    if (pPointData.ThisData.TimesN - iFirstOffset == 1 && (pPointData.ThisData.Days - iFirstDate) != 0)
                    {
                        dSettle = dSpeedRatio[0] * (pPointData.ThisData.H - dLSettle) / (pPointData.ThisData.Days - iFirstDate);
                        row[5] = m_cFun.MyFloatToStr10(dSettle, dSettle / 1000, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSpeedDot);
                    }
                    else
                        row[5] = m_cFun.MyFloatToStr10(9.9999999e+7, 9.9999999e+7, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSpeedDot);
                    // Cumulative speed is measured against the baseline reading; readings on the
                    // baseline's day get the sentinel.
                    if (pPointData.ThisData.Days - pFirstPointData.ThisData.Days > 0)
                    {
                        dSettle = dSpeedRatio[0] * (pPointData.ThisData.H - pFirstPointData.ThisData.H) / (pPointData.ThisData.Days - pFirstPointData.ThisData.Days);
                        row[6] = m_cFun.MyFloatToStr10(dSettle, dSettle / 1000, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSpeedDot);
                    }
                    else
                        row[6] = m_cFun.MyFloatToStr10(9.9999999e+7, 9.9999999e+7, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSpeedDot);
                }

                // This reading becomes the previous reading for the next one, whether or not it
                // was shown.
                dLSettle = pPointData.ThisData.H;
                iFirstDate = pPointData.ThisData.Days;
                iFirstOffset = pPointData.ThisData.TimesN;

                pPointData = pPointData.Next;
            }

            this.m_cGridView.ReadOnly = true;
        }


        /// <summary>
        /// ShowLoad_PointDataDetail() -- 绘图数据输出
        /// </summary>
        private void ShowLoad_PointDataDetail()
        {
            TSettlementPointData pPointData, pFirstPointData;
            DataRow row;
            double dLSettle;
            int iFirstDate, iFirstOffset;
            int iRow, iDateTimeType, iTimesUnitType;

            // Reads the load-line drawing settings; when m_bLoadsLineTypeOnly is set, every load
            // value is shown with its sign flipped.
            TLineMapCfg pLineMap = m_cFun.GetALineMapCfg(m_pSysconfig, 16, m_iMapType);
            double LoadsLine = 1.0;
            if (pLineMap.ThisCfg.m_bLoadsLineTypeOnly)
                LoadsLine = -1.0;

            iDateTimeType = m_cFun.GetDateTimeType(m_cRpCfg, m_cTCB.BuildingTimesDate);
            iTimesUnitType = m_cFun.GetTimesUnitType(m_cRpCfg, m_cTCB.BuildingTimesDate);

            this.m_cGridView.ReadOnly = false;
            SCWY_MassdataSet.Tables["SCWY_Table"].Clear();

            // 绘表表头内容
            m_cGridView.TopLeftHeaderCell.Value = "行号";
            m_cGridView.Columns[0].HeaderText = "[期号] 观测日期";
            m_cGridView.Columns[1].HeaderText = "累计时间(" + m_cFun.charTimesUnit[iTimesUnitType - 1] + ")";
            m_cGridView.Columns[2].HeaderText = "荷载数";
            m_cGridView.Columns[3].HeaderText = "本期增加荷载数";
            m_cGridView.Columns[4].HeaderText = "累计荷载数";

            iFirstDate = 0;
            iFirstOffset = -1;
            dLSettle = 0.0;
            // Same baseline search as the by-period layout, except that the baseline's H is also
            // taken as the previous value.
            pFirstPointData = m_CurrentMassPointData.PNext.Next;
            while (pFirstPointData != null)
            {
                iFirstDate = pFirstPointData.ThisData.Days;
                iFirstOffset = pFirstPointData.ThisData.TimesN;
                dLSettle = pFirstPointData.ThisData.H;
                if (pFirstPointData.ThisData.TimesN >= m_iStart)
                    break;

                pFirstPointData = pFirstPointData.Next;
            }

            //第一行
            iRow = -1;
            pPointData = pFirstPointData;
            while (pPointData != null)
            {
                if (pPointData.ThisData.TimesN >= m_iFrom && pPointData.ThisData.TimesN <= m_iTo)
                {
                    row = SCWY_MassdataSet.Tables["SCWY_Table"].NewRow();
                    SCWY_MassdataSet.Tables["SCWY_Table"].Rows.Add(row);
                    iRow++;
                    m_cGridView[0, iRow].Tag = pPointData;

                    row[0] = "[" + pPointData.ThisData.TimesN.ToString("d2") + "] " + m_cFun.GetTablesDateTime(pPointData, iDateTimeType);
                    // Unlike the other layouts, column 1 shows the reading's own Days value, not a
                    // difference from the baseline.
                    row[1] = m_cFun.GetTablesTimes(pPointData.ThisData.Days, m_cRpCfg, iTimesUnitType);
                    // Loads use a fixed factor of 1.0 and three decimals instead of the report
                    // unit settings; e.g. H 20 with the sign flip shows -20.
                    row[2] = m_cFun.MyFloatToStr10(pPointData.ThisData.H, LoadsLine * pPointData.ThisData.H, 1.0, 3);
                    // The per-period load increase follows the same consecutive-period rule as the
                    // by-period layout.
                    if (pPointData.ThisData.TimesN - iFirstOffset == 1)
                        row[3] = m_cFun.MyFloatToStr10(pPointData.ThisData.H, LoadsLine * (pPointData.ThisData.H - dLSettle), 1.0, 3);
                    else
                        row[3] = m_cFun.MyFloatToStr10(9.9999999e+7, 9.9999999e+7, 1.0, 3);
                    row[4] = m_cFun.MyFloatToStr10(pPointData.ThisData.H, LoadsLine * (pPointData.ThisData.H - pFirstPointData.ThisData.H), 1.0, 3);
                }

                iFirstDate = pPointData.ThisData.Days;
                iFirstOffset = pPointData.ThisData.TimesN;
                dLSettle = pPointData.ThisData.H;

                pPointData = pPointData.Next;
            }

            this.m_cGridView.ReadOnly = true;
        }

        /// <summary>
        /// ST_PointDataDetailForm_FormClosing() -- 表单关闭程序
        /// </summary>
        private void ST_PointDataDetailForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Releases the shared table and hands m_Excel to the helper to quit, keeping the
            // reference it returns.
            SCWY_MassdataSet.Dispose();

            m_Excel = m_cFun.QuitExcel(m_Excel);
        }

        private void SetDisplay_Click(object sender, EventArgs e)
        {
            // A modal dialog receives m_cRpCfg; on OK the project data is flagged unsaved and the
            // current tab is redrawn with the new settings.
            TCustomIQTabDisplayForm MyDisplayForm = new TCustomIQTabDisplayForm(m_cRpCfg, null, 1);
            MyDisplayForm.ShowDialog();
            if (MyDisplayForm.DialogResult == DialogResult.OK)
            {
                m_cSTPjsData.bSTDataSaved = false;
                if (m_cTabPage.Text == "荷载线")
                    ShowLoad_PointDataDetail();
                else
                    ShowST_PointDataDetail();
            }
            // The dialog is disposed whether or not it was confirmed.
            MyDisplayForm.Dispose();
        }

        private void dataGridView_ST_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            // Draws a two-digit, 1-based row number right-aligned in the row header, 4 pixels
            // inside its edge; row index 0 shows "01" and index 99 shows "100".
            var rectangle = new Rectangle(e.RowBounds.Location.X, e.RowBounds.Location.Y, m_cGridView.RowHeadersWidth - 4, e.RowBounds.Height);
            TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString("d2"), m_cGridView.RowHeadersDefaultCellStyle.Font, rectangle, m_cGridView.RowHeadersDefaultCellStyle.ForeColor, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Guards against having no selection, such as index -1 when the tab list is empty.
            if (tabControl1.SelectedIndex >= tabControl1.TabCount || tabControl1.SelectedIndex < 0)
                return;
            // Mono also raises it when Shown adds a tab, before that tab's Tag holds its grid.
            if (tabControl1.TabPages[tabControl1.SelectedIndex].Tag == null) return;

            // Copies the Tag chain into the shared current fields before rendering, because the
            // render methods and saving read only those fields.
            m_cTabPage = tabControl1.TabPages[tabControl1.SelectedIndex];
            m_cGridView = (DataGridView)m_cTabPage.Tag;
            m_CurrentMassPointData = (TMassPointsData)m_cGridView.Tag;
            // The load-line tab is recognized by its text and gets the load layout.
            if (m_cTabPage.Text == "荷载线")
                ShowLoad_PointDataDetail();
            else
                ShowST_PointDataDetail();
        }

        private void dataGridView_ST_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            // Compares the two cells as doubles and marks the event handled so the grid's default
            // comparison is skipped.
            double cellValue1 = (double)e.CellValue1;
            double cellValue2 = (double)e.CellValue2;

            // Sort on the column value as usual
            e.SortResult = cellValue1.CompareTo(cellValue2);
            e.Handled = true;
        }

        //设计器自动生成，其中含属性初始化
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SCWY_MasssPointDataDetailForm));
            this.SCWY_MassdataSet = new System.Data.DataSet();
            this.dataTable1 = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dataColumn3 = new System.Data.DataColumn();
            this.dataColumn4 = new System.Data.DataColumn();
            this.dataColumn5 = new System.Data.DataColumn();
            this.dataColumn6 = new System.Data.DataColumn();
            this.dataColumn7 = new System.Data.DataColumn();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SaveData = new System.Windows.Forms.ToolStripMenuItem();
            this.SetDisplay = new System.Windows.Forms.ToolStripMenuItem();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.dataGridView_SCWY = new System.Windows.Forms.DataGridView();
            this.深度DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.累计时间DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.水平位移DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.本期位移DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.累计位移DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.本期位移速度DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.累计位移速度DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.SCWY_MassdataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_SCWY)).BeginInit();
            this.SuspendLayout();
            // 
            // SCWY_MassdataSet
            // 
            this.SCWY_MassdataSet.DataSetName = "NewDataSet";
            this.SCWY_MassdataSet.Tables.AddRange(new System.Data.DataTable[] {
            this.dataTable1});
            // 
            // dataTable1
            // 
            this.dataTable1.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2,
            this.dataColumn3,
            this.dataColumn4,
            this.dataColumn5,
            this.dataColumn6,
            this.dataColumn7});
            this.dataTable1.TableName = "SCWY_Table";
            // 
            // dataColumn1
            // 
            this.dataColumn1.ColumnName = "深度";
            // 
            // dataColumn2
            // 
            this.dataColumn2.ColumnName = "累计时间";
            // 
            // dataColumn3
            // 
            this.dataColumn3.Caption = "水平位移";
            this.dataColumn3.ColumnName = "水平位移";
            // 
            // dataColumn4
            // 
            this.dataColumn4.Caption = "本期位移";
            this.dataColumn4.ColumnName = "本期位移";
            // 
            // dataColumn5
            // 
            this.dataColumn5.ColumnName = "累计位移";
            // 
            // dataColumn6
            // 
            this.dataColumn6.Caption = "本期位移速度";
            this.dataColumn6.ColumnName = "本期位移速度";
            // 
            // dataColumn7
            // 
            this.dataColumn7.ColumnName = "累计位移速度";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SaveData,
            this.SetDisplay});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(197, 48);
            // 
            // SaveData
            // 
            this.SaveData.Name = "SaveData";
            this.SaveData.Size = new System.Drawing.Size(196, 22);
            this.SaveData.Text = "保存为Excel(*.xls)格式";
            this.SaveData.Click += new System.EventHandler(this.SaveData_Click);
            // 
            // SetDisplay
            // 
            this.SetDisplay.Name = "SetDisplay";
            this.SetDisplay.Size = new System.Drawing.Size(196, 22);
            this.SetDisplay.Text = "设置显示属性";
            this.SetDisplay.Click += new System.EventHandler(this.SetDisplay_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.ContextMenuStrip = this.contextMenuStrip1;
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(786, 417);
            this.tabControl1.TabIndex = 1;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.dataGridView_SCWY);
            this.tabPage1.Location = new System.Drawing.Point(4, 26);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(778, 387);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // dataGridView_SCWY
            // 
            this.dataGridView_SCWY.AllowUserToAddRows = false;
            this.dataGridView_SCWY.AllowUserToDeleteRows = false;
            this.dataGridView_SCWY.AllowUserToResizeRows = false;
            this.dataGridView_SCWY.AutoGenerateColumns = false;
            this.dataGridView_SCWY.BackgroundColor = System.Drawing.Color.LightCyan;
            this.dataGridView_SCWY.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView_SCWY.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView_SCWY.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_SCWY.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.深度DataGridViewTextBoxColumn,
            this.累计时间DataGridViewTextBoxColumn,
            this.水平位移DataGridViewTextBoxColumn,
            this.本期位移DataGridViewTextBoxColumn,
            this.累计位移DataGridViewTextBoxColumn,
            this.本期位移速度DataGridViewTextBoxColumn,
            this.累计位移速度DataGridViewTextBoxColumn});
            this.dataGridView_SCWY.ContextMenuStrip = this.contextMenuStrip1;
            this.dataGridView_SCWY.DataMember = "SCWY_Table";
            this.dataGridView_SCWY.DataSource = this.SCWY_MassdataSet;
            this.dataGridView_SCWY.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView_SCWY.Location = new System.Drawing.Point(3, 3);
            this.dataGridView_SCWY.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dataGridView_SCWY.Name = "dataGridView_SCWY";
            this.dataGridView_SCWY.RowHeadersWidth = 50;
            this.dataGridView_SCWY.RowTemplate.Height = 23;
            this.dataGridView_SCWY.Size = new System.Drawing.Size(772, 381);
            this.dataGridView_SCWY.TabIndex = 1;
            this.dataGridView_SCWY.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.dataGridView_ST_SortCompare);
            // 
            // 深度DataGridViewTextBoxColumn
            // 
            this.深度DataGridViewTextBoxColumn.DataPropertyName = "深度";
            this.深度DataGridViewTextBoxColumn.HeaderText = "深度";
            this.深度DataGridViewTextBoxColumn.Name = "深度DataGridViewTextBoxColumn";
            // 
            // 累计时间DataGridViewTextBoxColumn
            // 
            this.累计时间DataGridViewTextBoxColumn.DataPropertyName = "累计时间";
            this.累计时间DataGridViewTextBoxColumn.HeaderText = "累计时间";
            this.累计时间DataGridViewTextBoxColumn.Name = "累计时间DataGridViewTextBoxColumn";
            // 
            // 水平位移DataGridViewTextBoxColumn
            // 
            this.水平位移DataGridViewTextBoxColumn.DataPropertyName = "水平位移";
            this.水平位移DataGridViewTextBoxColumn.HeaderText = "水平位移";
            this.水平位移DataGridViewTextBoxColumn.Name = "水平位移DataGridViewTextBoxColumn";
            // 
            // 本期位移DataGridViewTextBoxColumn
            // 
            this.本期位移DataGridViewTextBoxColumn.DataPropertyName = "本期位移";
            this.本期位移DataGridViewTextBoxColumn.HeaderText = "本期位移";
            this.本期位移DataGridViewTextBoxColumn.Name = "本期位移DataGridViewTextBoxColumn";
            // 
            // 累计位移DataGridViewTextBoxColumn
            // 
            this.累计位移DataGridViewTextBoxColumn.DataPropertyName = "累计位移";
            this.累计位移DataGridViewTextBoxColumn.HeaderText = "累计位移";
            this.累计位移DataGridViewTextBoxColumn.Name = "累计位移DataGridViewTextBoxColumn";
            // 
            // 本期位移速度DataGridViewTextBoxColumn
            // 
            this.本期位移速度DataGridViewTextBoxColumn.DataPropertyName = "本期位移速度";
            this.本期位移速度DataGridViewTextBoxColumn.HeaderText = "本期位移速度";
            this.本期位移速度DataGridViewTextBoxColumn.Name = "本期位移速度DataGridViewTextBoxColumn";
            // 
            // 累计位移速度DataGridViewTextBoxColumn
            // 
            this.累计位移速度DataGridViewTextBoxColumn.DataPropertyName = "累计位移速度";
            this.累计位移速度DataGridViewTextBoxColumn.HeaderText = "累计位移速度";
            this.累计位移速度DataGridViewTextBoxColumn.Name = "累计位移速度DataGridViewTextBoxColumn";
            // 
            // SCWY_MasssPointDataDetailForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(786, 417);
            this.Controls.Add(this.tabControl1);
            this.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MinimizeBox = false;
            this.Name = "SCWY_MasssPointDataDetailForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "深层位移点原始绘图数据";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ST_PointDataDetailForm_FormClosing);
            this.Shown += new System.EventHandler(this.ST_PointDataDetailForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.SCWY_MassdataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_SCWY)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer-owned components, including the context menu, before the form
            // itself.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
