/*
 * Shows the settlement records of several mass points, one tab per point plus an optional load
 * tab, over an inclusive range of observation numbers, and exports every tab to an Excel workbook.
 * All grids are bound to a single shared DataTable, so only the selected tab's rows exist at any
 * time; selecting a tab refills that table. The Shown handler builds the tabs, then
 * SelectedIndexChanged stores the selected page, grid and point data in fields and chooses
 * ShowLoad_PointDataDetail or ShowST_PointDataDetail by the tab caption. Saving and display
 * settings rely on those fields, and saving selects each tab in turn so the table holds that tab's
 * rows before it is written.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using Excel = Microsoft.Office.Interop.Excel;

namespace Settlement10x
{
    /// <summary>
    /// ST_MasssPointDataDetailForm 的摘要说明。
    /// </summary>
    public class ST_MasssPointDataDetailForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Holds the one table "ST_Table" with seven columns that every grid created in Shown binds
        /// to, so refilling it changes what any of those grids would show.
        /// </summary>
        private System.Data.DataSet ST_MassdataSet;
        private System.Data.DataTable dataTable1;
        private System.Data.DataColumn dataColumn1;
        private System.Data.DataColumn dataColumn2;
        private System.Data.DataColumn dataColumn3;
        private System.Data.DataColumn dataColumn4;
        private System.Data.DataColumn dataColumn5;
        private System.Data.DataColumn dataColumn6;
        private System.Data.DataColumn dataColumn7;

        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Used for the save dialog's title and default file name; nothing in this form assigns it.
        /// </summary>
        public string m_cDataFileName;    // 数据文件名称
        /// <summary>
        /// Kept across saves so GetExcel can receive the previous instance and QuitExcel can
        /// release it when the form closes.
        /// </summary>
        private Excel.Application m_Excel = null;
        private Excel.Workbook m_ExcelBook = null;

        /// <summary>
        /// Only its bSTDataSaved flag is touched here, cleared after display settings change.
        /// </summary>
        public TSettlementData m_cSTPjsData = null;   // 工程项目数据
        /// <summary>
        /// Head of the mass-point list; Shown starts from MNext, so the head node itself never gets
        /// a tab.
        /// </summary>
        public TMassPointsData m_pTMassPointData; //质点数据
        public TMassPointsData m_MLoadsData;      // 荷载数据
        public SysConfig m_pSysconfig;     // 系统配置参数
        /// <summary>
        /// Chooses the header texts in ShowST_PointDataDetail and is passed to GetALineMapCfg for
        /// the load tab.
        /// </summary>
        public int m_iMapType;             // 图形序号

        private Building m_cTCB;           // 楼房基本信息

        /// <summary>
        /// Report settings supplying units, decimal places and date and time formats; the settings
        /// dialog edits this object directly.
        /// </summary>
        private SysCfgRP m_cRpCfg = null;  // 报表配置参数

        private int m_iStart;              // 本期序号
        /// <summary>
        /// m_iFrom and m_iTo bound, inclusively, the observation numbers (TimesN) that get a row.
        /// </summary>
        private int m_iFrom;
        private int m_iTo;

        /// <summary>
        /// m_cTabPage and m_cGridView point to the selected tab and its grid once
        /// SelectedIndexChanged has run; during Shown they briefly point to the page being built.
        /// </summary>
        private System.Windows.Forms.TabPage m_cTabPage = null;
        private System.Windows.Forms.DataGridView m_cGridView = null;

        /// <summary>
        /// Data behind the selected grid, read from that grid's Tag; its PNext.Next is the first
        /// record the Show methods walk.
        /// </summary>
        private TMassPointsData m_CurrentMassPointData = null;   // 当前质点数据

        private TFunctions m_cFun = new TFunctions();

        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem SaveData;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.ToolStripMenuItem SetDisplay;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.DataGridView dataGridView_ST;
        private System.Windows.Forms.DataGridViewTextBoxColumn 日期DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 累计时间DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 高程DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 本期沉降DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 累计沉降DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 本期沉降速度DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 累计沉降速度DataGridViewTextBoxColumn;


        /// <summary>
        /// Stores the project, building, configuration and both data lists, then fetches the report
        /// configuration before InitializeComponent so it is ready when the tabs are first filled.
        /// </summary>
        public ST_MasssPointDataDetailForm(TSettlementData cSTPjsData, Building cTCB, SysConfig pSysconfig, TMassPointsData pTMassPointData, TMassPointsData MLoadsData, int iMapType, int iStart, int iFrom, int iTo)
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

            m_cRpCfg = m_cFun.GetRpSysConfig(m_pSysconfig, 13, 0);

            InitializeComponent();
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ST_MasssPointDataDetailForm));
            this.ST_MassdataSet = new System.Data.DataSet();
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
            this.dataGridView_ST = new System.Windows.Forms.DataGridView();
            this.日期DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.累计时间DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.高程DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.本期沉降DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.累计沉降DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.本期沉降速度DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.累计沉降速度DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.ST_MassdataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_ST)).BeginInit();
            this.SuspendLayout();
            // 
            // ST_MassdataSet
            // 
            this.ST_MassdataSet.DataSetName = "NewDataSet";
            this.ST_MassdataSet.Tables.AddRange(new System.Data.DataTable[] {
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
            this.dataTable1.TableName = "ST_Table";
            // 
            // dataColumn1
            // 
            this.dataColumn1.ColumnName = "日期";
            // 
            // dataColumn2
            // 
            this.dataColumn2.ColumnName = "累计时间";
            // 
            // dataColumn3
            // 
            this.dataColumn3.ColumnName = "高程";
            // 
            // dataColumn4
            // 
            this.dataColumn4.ColumnName = "本期沉降";
            // 
            // dataColumn5
            // 
            this.dataColumn5.ColumnName = "累计沉降";
            // 
            // dataColumn6
            // 
            this.dataColumn6.Caption = "本期沉降速度";
            this.dataColumn6.ColumnName = "本期沉降速度";
            // 
            // dataColumn7
            // 
            this.dataColumn7.ColumnName = "累计沉降速度";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SaveData,
            this.SetDisplay});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(197, 70);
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
            this.tabControl1.Size = new System.Drawing.Size(752, 420);
            this.tabControl1.TabIndex = 1;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.dataGridView_ST);
            this.tabPage1.Location = new System.Drawing.Point(4, 26);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(744, 390);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // dataGridView_ST
            // 
            this.dataGridView_ST.AllowUserToAddRows = false;
            this.dataGridView_ST.AllowUserToDeleteRows = false;
            this.dataGridView_ST.AllowUserToResizeRows = false;
            this.dataGridView_ST.AutoGenerateColumns = false;
            this.dataGridView_ST.BackgroundColor = System.Drawing.Color.LightCyan;
            this.dataGridView_ST.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView_ST.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView_ST.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_ST.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.日期DataGridViewTextBoxColumn,
            this.累计时间DataGridViewTextBoxColumn,
            this.高程DataGridViewTextBoxColumn,
            this.本期沉降DataGridViewTextBoxColumn,
            this.累计沉降DataGridViewTextBoxColumn,
            this.本期沉降速度DataGridViewTextBoxColumn,
            this.累计沉降速度DataGridViewTextBoxColumn});
            this.dataGridView_ST.ContextMenuStrip = this.contextMenuStrip1;
            this.dataGridView_ST.DataMember = "ST_Table";
            this.dataGridView_ST.DataSource = this.ST_MassdataSet;
            this.dataGridView_ST.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView_ST.Location = new System.Drawing.Point(3, 3);
            this.dataGridView_ST.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dataGridView_ST.Name = "dataGridView_ST";
            this.dataGridView_ST.RowHeadersWidth = 50;
            this.dataGridView_ST.RowTemplate.Height = 23;
            this.dataGridView_ST.Size = new System.Drawing.Size(738, 384);
            this.dataGridView_ST.TabIndex = 1;
            this.dataGridView_ST.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.dataGridView_ST_SortCompare);
            // 
            // 日期DataGridViewTextBoxColumn
            // 
            this.日期DataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.日期DataGridViewTextBoxColumn.DataPropertyName = "日期";
            this.日期DataGridViewTextBoxColumn.HeaderText = "日期";
            this.日期DataGridViewTextBoxColumn.Name = "日期DataGridViewTextBoxColumn";
            this.日期DataGridViewTextBoxColumn.Width = 57;
            // 
            // 累计时间DataGridViewTextBoxColumn
            // 
            this.累计时间DataGridViewTextBoxColumn.DataPropertyName = "累计时间";
            this.累计时间DataGridViewTextBoxColumn.FillWeight = 70F;
            this.累计时间DataGridViewTextBoxColumn.HeaderText = "累计时间";
            this.累计时间DataGridViewTextBoxColumn.Name = "累计时间DataGridViewTextBoxColumn";
            this.累计时间DataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.累计时间DataGridViewTextBoxColumn.Width = 70;
            // 
            // 高程DataGridViewTextBoxColumn
            // 
            this.高程DataGridViewTextBoxColumn.DataPropertyName = "高程";
            this.高程DataGridViewTextBoxColumn.HeaderText = "高程";
            this.高程DataGridViewTextBoxColumn.Name = "高程DataGridViewTextBoxColumn";
            // 
            // 本期沉降DataGridViewTextBoxColumn
            // 
            this.本期沉降DataGridViewTextBoxColumn.DataPropertyName = "本期沉降";
            this.本期沉降DataGridViewTextBoxColumn.HeaderText = "本期沉降";
            this.本期沉降DataGridViewTextBoxColumn.Name = "本期沉降DataGridViewTextBoxColumn";
            // 
            // 累计沉降DataGridViewTextBoxColumn
            // 
            this.累计沉降DataGridViewTextBoxColumn.DataPropertyName = "累计沉降";
            this.累计沉降DataGridViewTextBoxColumn.HeaderText = "累计沉降";
            this.累计沉降DataGridViewTextBoxColumn.Name = "累计沉降DataGridViewTextBoxColumn";
            // 
            // 本期沉降速度DataGridViewTextBoxColumn
            // 
            this.本期沉降速度DataGridViewTextBoxColumn.DataPropertyName = "本期沉降速度";
            this.本期沉降速度DataGridViewTextBoxColumn.HeaderText = "本期沉降速度";
            this.本期沉降速度DataGridViewTextBoxColumn.Name = "本期沉降速度DataGridViewTextBoxColumn";
            // 
            // 累计沉降速度DataGridViewTextBoxColumn
            // 
            this.累计沉降速度DataGridViewTextBoxColumn.DataPropertyName = "累计沉降速度";
            this.累计沉降速度DataGridViewTextBoxColumn.HeaderText = "累计沉降速度";
            this.累计沉降速度DataGridViewTextBoxColumn.Name = "累计沉降速度DataGridViewTextBoxColumn";
            // 
            // ST_MasssPointDataDetailForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(752, 420);
            this.Controls.Add(this.tabControl1);
            this.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MinimizeBox = false;
            this.Name = "ST_MasssPointDataDetailForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "沉降点原始绘图数据";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ST_PointDataDetailForm_FormClosing);
            this.Shown += new System.EventHandler(this.ST_PointDataDetailForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.ST_MassdataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_ST)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion


        /// <summary>
        /// Writes one worksheet per tab, named after the tab caption, with column headers in row 1
        /// and data from row 2, then saves the workbook under the chosen name and leaves Excel
        /// visible.
        /// </summary>
        private void SaveData_Click(object sender, System.EventArgs e)
        {
            Excel.Worksheet m_ExcelSheet = null;
            saveFileDialog1.DefaultExt = "xls";
            saveFileDialog1.Filter = "Excel文件(*.xls)|*.xls";
            saveFileDialog1.Title = "保存" + m_cDataFileName;
            saveFileDialog1.FileName = m_cDataFileName;

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // GetExcel is handed the cached instance and returns the one to use; a null result
                // abandons the save before any workbook is opened.
                m_Excel = m_cFun.GetExcel(m_Excel);
                if (m_Excel == null) return;

                m_ExcelBook = m_cFun.GetBooks(m_Excel, saveFileDialog1.FileName);

                int iIndex = tabControl1.SelectedIndex;
                // Walks the tabs from last to first.
                for (int i = tabControl1.TabPages.Count - 1; i > -1; i--)
                {
                    // Setting SelectedIndex raises SelectedIndexChanged, which repoints m_cTabPage
                    // and m_cGridView and refills the shared table; without it every sheet would
                    // get the same page's rows. Setting the index already selected raises no
                    // event, but the fields then already describe that page.
                    tabControl1.SelectedIndex = i;
                    m_ExcelSheet = m_cFun.GetSheet(m_ExcelBook, m_cTabPage.Text);

                    m_cFun.SetSheetHeader(m_cGridView, 0, m_cGridView.ColumnCount, m_ExcelSheet, 1, 1, false);  // 设置列头

                    m_cFun.SetSheetCells(m_cGridView, 0, m_cGridView.ColumnCount, 0, m_cGridView.RowCount, m_ExcelSheet, 1, 2, false, 0);
                }

                m_cFun.BookSaveAs(saveFileDialog1.FileName, m_ExcelBook);

                m_Excel.Visible = true;

                // Restoring the earlier tab refills the table with that tab's rows again.
                tabControl1.SelectedIndex = iIndex;
            }
        }

        /// <summary>
        /// Replaces the designer tab with one tab per mass point after the head node, each holding
        /// a new grid bound to the shared table; the tab's Tag holds its grid and the grid's Tag
        /// holds its data, which SelectedIndexChanged reads back.
        /// </summary>
        private void ST_PointDataDetailForm_Shown(object sender, System.EventArgs e)
        {
            tabControl1.TabPages.Clear();

            TMassPointsData pMassPointData = m_pTMassPointData.MNext;
            for (; pMassPointData != null; pMassPointData = pMassPointData.MNext)
            {
                m_cTabPage = new TabPage(pMassPointData.PointName);
                m_cGridView = new DataGridView();
                m_cTabPage.Controls.Add(m_cGridView);
                tabControl1.Controls.Add(m_cTabPage);

                m_cGridView.DataSource = ST_MassdataSet.Tables["ST_Table"];
                m_cGridView.Dock = DockStyle.Fill;
                m_cGridView.AllowUserToAddRows = false;
                m_cGridView.AllowUserToDeleteRows = false;
                m_cGridView.AllowUserToResizeRows = false;
                m_cGridView.BackgroundColor = Color.LightCyan;
                m_cGridView.BorderStyle = BorderStyle.Fixed3D;
                m_cGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
                m_cGridView.RowHeadersWidth = 50;
                // The grid's columns come from the bound table, so indexes 0 to 6 follow the
                // table's column order: date, elapsed time, height, period settlement, cumulative
                // settlement, period speed, cumulative speed.
                m_cGridView.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                m_cGridView.Columns[1].Width = 70;
                m_cGridView.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;
                // Column 2 sorts only when sorted from code; the shared SortCompare handler
                // compares cell values as doubles.
                m_cGridView.Columns[2].SortMode = DataGridViewColumnSortMode.Programmatic;
                m_cGridView.SortCompare += new DataGridViewSortCompareEventHandler(this.dataGridView_ST_SortCompare);
                m_cGridView.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.dataGridView_ST_RowPostPaint);

                m_cTabPage.Tag = m_cGridView;

                // The tab captioned "荷载线" shows the load data instead of its own node, and hides
                // both speed columns, which the load view never fills.
                if (pMassPointData.PointName == "荷载线")
                {
                    m_cGridView.Tag = m_MLoadsData;
                    m_cGridView.Columns[5].Visible = false;
                    m_cGridView.Columns[6].Visible = false;
                }
                else
                    m_cGridView.Tag = pMassPointData;
            }
            // Called directly as well, since setting SelectedIndex to a value it already has
            // raises no event.
            tabControl1.SelectedIndex = 0;
            tabControl1_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// Fills the shared table from the current point's records: it first finds the start record
        /// (the first with TimesN at least m_iStart), then adds a row for each later record whose
        /// TimesN lies in the range m_iFrom to m_iTo. Cumulative values are measured from the start
        /// record, and period values from the record just before, even if that record has no row.
        /// </summary>
        private void ShowST_PointDataDetail()
        {
            TSettlementPointData pSTPointData = null;
            TSettlementPointData pStartPointData = null;
            DataRow row;
            double[] dUnitP = new double[1];
            double dStart;
            double dLastST;
            string cSTUnit;
            int iOldTimesN;
            int iOldDays;
            int iN;

            int iDateType = m_cFun.GetDateTimeType(m_cRpCfg, m_cTCB.BuildingTimesDate);
            int iTimesUnitType = m_cFun.GetTimesUnitType(m_cRpCfg, m_cTCB.BuildingTimesDate);

            // The grid is writable while rows are added and cells are tagged, and made read-only
            // again at the end.
            m_cGridView.ReadOnly = false;
            ST_MassdataSet.Tables["ST_Table"].Clear();

            m_cGridView.TopLeftHeaderCell.Value = "行号";

            m_cGridView.Columns[0].HeaderText = "[期号] 观测日期";
            m_cGridView.Columns[1].HeaderText = "累计时间(" + m_cFun.charTimesUnit[iTimesUnitType - 1] + ")";

            // Only map types 3 to 6 set the headers of columns 2 to 6 and fill dUnitP; any other
            // value leaves those headers as they were and dUnitP[0] at 0, so every speed computed
            // below is 0.
            switch (m_iMapType)
            {
                case 3:
                case 4:
                case 5:
                    m_cGridView.Columns[2].HeaderText = "高  程(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpHeightUnit] + ")";
                    m_cGridView.Columns[3].HeaderText = "本期沉降量(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                    m_cGridView.Columns[4].HeaderText = "累计沉降量(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                    // GetSpeedUnit returns the speed unit text and writes the speed factor into
                    // dUnitP[0], which scales every speed below.
                    cSTUnit = m_cFun.GetSpeedUnit(m_cRpCfg.ThisCfg.m_iRpSpeedUnit, m_cRpCfg.ThisCfg.m_iRpSettleUnit, dUnitP);
                    m_cGridView.Columns[5].HeaderText = "本期沉降速度(" + cSTUnit + ")";
                    m_cGridView.Columns[6].HeaderText = "累计沉降速度(" + cSTUnit + ")";
                    break;
                case 6: // 平均沉降线
                    m_cGridView.Columns[2].HeaderText = "平均高程(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpHeightUnit] + ")";
                    m_cGridView.Columns[3].HeaderText = "本期平均沉降量(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                    m_cGridView.Columns[4].HeaderText = "平均累计沉降量(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                    cSTUnit = m_cFun.GetSpeedUnit(m_cRpCfg.ThisCfg.m_iRpSpeedUnit, m_cRpCfg.ThisCfg.m_iRpSettleUnit, dUnitP);
                    m_cGridView.Columns[5].HeaderText = "本期平均沉降速度(" + cSTUnit + ")";
                    m_cGridView.Columns[6].HeaderText = "平均累计沉降速度(" + cSTUnit + ")";
                    break;
            }

            iOldTimesN = -1;
            iOldDays = 0;

            // Each visited record, the start record included, is copied into iOldTimesN and
            // iOldDays, so the start record's own period values fall to the fixed value below.
            // Example: with m_iStart 3 and records 1, 2, 3, 4, the walk stops at 3 with iOldTimesN
            // 3; record 3 then differs by 0 and gets the fixed value, while record 4 differs by 1
            // and gets its ThisXY. If no record reaches m_iStart, the start is null and no rows
            // are added.
            pSTPointData = m_CurrentMassPointData.PNext.Next;
            for (; pSTPointData != null; pSTPointData = pSTPointData.Next)
            {
                iOldTimesN = pSTPointData.ThisData.TimesN;
                iOldDays = pSTPointData.ThisData.Days;

                if (pSTPointData.ThisData.TimesN >= m_iStart)
                {
                    break;
                }
            }
            pStartPointData = pSTPointData;

            dLastST = 0.0;
            iN = -1;
            for (; pSTPointData != null; pSTPointData = pSTPointData.Next)
            {
                if (pSTPointData.ThisData.TimesN >= m_iFrom && pSTPointData.ThisData.TimesN <= m_iTo)
                {
                    row = ST_MassdataSet.Tables["ST_Table"].NewRow();
                    ST_MassdataSet.Tables["ST_Table"].Rows.Add(row);


                    iN++;
                    // Adding the row to the bound table has already created grid row iN, so its
                    // first cell can carry the source record.
                    m_cGridView[0, iN].Tag = pSTPointData;

                    row[0] = "[" + pSTPointData.ThisData.TimesN.ToString("d2") + "] " + m_cFun.GetTablesDateTime(pSTPointData, iDateType);
                    // Elapsed time is counted in days from the start record, so the start row
                    // shows zero.
                    row[1] = m_cFun.GetTablesTimes(pSTPointData.ThisData.Days - pStartPointData.ThisData.Days, m_cRpCfg, iTimesUnitType);

                    row[2] = m_cFun.MyFloatToStr10(pSTPointData.ThisData.Height, pSTPointData.ThisData.Height,
                                                       m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpHeightUnit],
                                                       m_cRpCfg.ThisCfg.m_iRpHeightDot);

                    // A record flagged bThisS that follows a lower observation number gets "* "
                    // and a change measured against the previous record's H instead of its stored
                    // ThisXY.
                    if (pSTPointData.ThisData.bThisS && pSTPointData.ThisData.TimesN > iOldTimesN)
                    {
                        row[3] = "* " + m_cFun.MyFloatToStr10(pSTPointData.ThisData.H, (pSTPointData.ThisData.H - dLastST) / 1000.0,
                                                              m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit],
                                                              m_cRpCfg.ThisCfg.m_iRpSettleDot);
                    }
                    else if (pSTPointData.ThisData.TimesN - iOldTimesN == 1)
                        row[3] = m_cFun.MyFloatToStr10(pSTPointData.ThisData.ThisXY, pSTPointData.ThisData.ThisXY / 1000.0,
                                                       m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSettleDot);
                    else
                        row[3] = m_cFun.MyFloatToStr10(99999999.0, 99999999.0,
                                                       m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSettleDot);

                    row[4] = m_cFun.MyFloatToStr10(pSTPointData.ThisData.H, (pSTPointData.ThisData.H - pStartPointData.ThisData.H) / 1000.0,
                                                   m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSettleDot);

                    if (pSTPointData.ThisData.bThisS && pSTPointData.ThisData.TimesN > iOldTimesN)
                    {
                        // Period speed is the scaled change divided by the days since the previous
                        // record. Example: a change of 6 over 12 days gives dUnitP[0] * 0.5.
                        dStart = dUnitP[0] * (pSTPointData.ThisData.H - dLastST) / (pSTPointData.ThisData.Days - iOldDays);
                        row[5] = "* " + m_cFun.MyFloatToStr10(dStart, dStart / 1000.0,
                                      m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit],
                                      m_cRpCfg.ThisCfg.m_iRpSpeedDot);
                    }
                    else if (pSTPointData.ThisData.TimesN - iOldTimesN == 1 && (pSTPointData.ThisData.Days - iOldDays) != 0)
                    {
                        dStart = dUnitP[0] * pSTPointData.ThisData.ThisXY / (pSTPointData.ThisData.Days - iOldDays);
                        row[5] = m_cFun.MyFloatToStr10(dStart, dStart / 1000.0,
                                      m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit],
                                      m_cRpCfg.ThisCfg.m_iRpSpeedDot);
                    }
                    else
                        row[5] = m_cFun.MyFloatToStr10(99999999.0, 99999999.0,
                                                       m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSpeedDot);

                    // The start row, and any record on the same day as the start, spans 0 days, so
                    // its cumulative speed is the fixed value. Example: H going from 100 to 112
                    // over 30 days gives dUnitP[0] * 12 / 30 = dUnitP[0] * 0.4.
                    if ((pSTPointData.ThisData.Days - pStartPointData.ThisData.Days) > 0)
                    {
                        dStart = dUnitP[0] * (pSTPointData.ThisData.H - pStartPointData.ThisData.H) / (pSTPointData.ThisData.Days - pStartPointData.ThisData.Days);
                        row[6] = m_cFun.MyFloatToStr10(dStart, dStart / 1000.0,
                                      m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit],
                                      m_cRpCfg.ThisCfg.m_iRpSpeedDot);
                    }
                    else
                        row[6] = m_cFun.MyFloatToStr10(99999999.0, 99999999.0,
                                                       m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSpeedDot);
                }

                // Updated for every record in the list, including those outside the range, so the
                // next row compares with its true predecessor.
                dLastST = pSTPointData.ThisData.H;
                iOldDays = pSTPointData.ThisData.Days;
                iOldTimesN = pSTPointData.ThisData.TimesN;
            }

            m_cGridView.ReadOnly = true;
        }

        /// <summary>
        /// Same walk as ShowST_PointDataDetail, over load records, filling only columns 0 to 4:
        /// load, change since the previous record and change since the start record, each with
        /// factor 1.0 and three decimals.
        /// </summary>
        private void ShowLoad_PointDataDetail()
        {
            TSettlementPointData pSTPointData;
            TSettlementPointData pStartPointData;
            DataRow row;
            double[] dUnitP = new double[1];
            double dStart;
            int iOldTimesN;
            int iOldDays;
            // 荷载
            TLineMapCfg pLineMapCfg = m_cFun.GetALineMapCfg(m_pSysconfig, 13, m_iMapType);
            // dFlagP flips the sign of every shown load value when the line configuration sets
            // m_bLoadsLineTypeOnly; the first argument passed to MyFloatToStr10 keeps its own
            // sign.
            double dFlagP = 1.0;
            if (pLineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                dFlagP = -1.0;

            int iDateType = m_cFun.GetDateTimeType(m_cRpCfg, m_cTCB.BuildingTimesDate);
            int iTimesUnitType = m_cFun.GetTimesUnitType(m_cRpCfg, m_cTCB.BuildingTimesDate);

            m_cGridView.ReadOnly = false;
            ST_MassdataSet.Tables["ST_Table"].Clear();

            m_cGridView.TopLeftHeaderCell.Value = "行号";

            m_cGridView.Columns[0].HeaderText = "[期号] 观测日期";
            m_cGridView.Columns[1].HeaderText = "累计时间(" + m_cFun.charTimesUnit[iTimesUnitType - 1] + ")";
            m_cGridView.Columns[2].HeaderText = "荷载数";
            m_cGridView.Columns[3].HeaderText = "本期增加荷载数";
            m_cGridView.Columns[4].HeaderText = "累计荷载数"; 

            iOldDays = 0;
            iOldTimesN = -1;
            dStart = 0.0;

            pSTPointData = m_CurrentMassPointData.PNext.Next;
            for (; pSTPointData != null; pSTPointData = pSTPointData.Next)
            {
                iOldDays = pSTPointData.ThisData.Days;
                iOldTimesN = pSTPointData.ThisData.TimesN;
                // dStart carries the previous record's H; the start record's own H ends up here,
                // so its period change is compared against itself.
                dStart = pSTPointData.ThisData.H;

                if (pSTPointData.ThisData.TimesN >= m_iStart)
                {
                    break;
                }
            }
            pStartPointData = pSTPointData;

            int iN = -1;
            for (; pSTPointData != null; pSTPointData = pSTPointData.Next)
            {
                if (pSTPointData.ThisData.TimesN >= m_iFrom && pSTPointData.ThisData.TimesN <= m_iTo)
                {
                    row = ST_MassdataSet.Tables["ST_Table"].NewRow();
                    ST_MassdataSet.Tables["ST_Table"].Rows.Add(row);

                    iN++;
                    m_cGridView[0, iN].Tag = pSTPointData;

                    row[0] = "[" + pSTPointData.ThisData.TimesN.ToString("d2") + "] " + m_cFun.GetTablesDateTime(pSTPointData, iDateType);
                    row[1] = m_cFun.GetTablesTimes(pSTPointData.ThisData.Days - pStartPointData.ThisData.Days, m_cRpCfg, iTimesUnitType);

                    row[2] = m_cFun.MyFloatToStr10(pSTPointData.ThisData.H, dFlagP * pSTPointData.ThisData.H, 1.0, 3);

                    // A period change appears only when TimesN follows the previous record by
                    // exactly 1; otherwise the fixed value is shown.
                    if (pSTPointData.ThisData.TimesN - iOldTimesN == 1)
                        row[3] = m_cFun.MyFloatToStr10(pSTPointData.ThisData.H, dFlagP * (pSTPointData.ThisData.H - dStart), 1.0, 3);
                    else
                        row[3] = m_cFun.MyFloatToStr10(99999999.0, 99999999.0, 1.0, 3);

                    row[4] = m_cFun.MyFloatToStr10(pSTPointData.ThisData.H, dFlagP * (pSTPointData.ThisData.H - pStartPointData.ThisData.H), 1.0, 3);
                }

                iOldDays = pSTPointData.ThisData.Days;
                iOldTimesN = pSTPointData.ThisData.TimesN;
                dStart = pSTPointData.ThisData.H;
            }

            m_cGridView.ReadOnly = true;
        }

        private void ST_PointDataDetailForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // QuitExcel receives the cached instance and its result replaces the field.
            ST_MassdataSet.Dispose();
            m_Excel = m_cFun.QuitExcel(m_Excel);
        }

        private void SetDisplay_Click(object sender, System.EventArgs e)
        {
            // The dialog is given the report configuration object itself; on OK the project is
            // marked unsaved and the selected tab is refilled with the new units and formats.
            TCustomIQTabDisplayForm cCustomTabForm = new TCustomIQTabDisplayForm(m_cRpCfg, null, 1);
            cCustomTabForm.ShowDialog();
            if (cCustomTabForm.DialogResult == DialogResult.OK)
            {
                m_cSTPjsData.bSTDataSaved = false;
                if (m_cTabPage.Text == "荷载线")
                    this.ShowLoad_PointDataDetail();
                else
                    this.ShowST_PointDataDetail();
            }
            cCustomTabForm.Dispose();
        }

        /// <summary>
        /// Draws the 1-based row number in two-digit form, right-aligned in the row header and kept
        /// 4 pixels from its edge. Row index 0 shows "01", and index 99 shows "100". Width, font
        /// and colour come from the selected grid.
        /// </summary>
        private void dataGridView_ST_RowPostPaint(object sender, System.Windows.Forms.DataGridViewRowPostPaintEventArgs e)
        {
            System.Drawing.Rectangle headerBounds = new System.Drawing.Rectangle(
                    e.RowBounds.Location.X,
                    e.RowBounds.Location.Y,
                    m_cGridView.RowHeadersWidth - 4,
                    e.RowBounds.Height);

            System.Windows.Forms.TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString("d2"),
                m_cGridView.RowHeadersDefaultCellStyle.Font,
                headerBounds, m_cGridView.RowHeadersDefaultCellStyle.ForeColor,
                TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
        }

        private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Guards against an index with no page, such as while Shown is clearing and rebuilding
            // the tabs.
            if (tabControl1.SelectedIndex >= tabControl1.TabCount || tabControl1.SelectedIndex < 0)
                return;
            // Mono also raises it when Shown adds a tab, before that tab's Tag holds its grid.
            if (tabControl1.TabPages[tabControl1.SelectedIndex].Tag == null) return;

            m_cTabPage = tabControl1.TabPages[tabControl1.SelectedIndex];
            m_cGridView = (DataGridView)m_cTabPage.Tag;
            m_CurrentMassPointData = (TMassPointsData)m_cGridView.Tag;
            // The caption alone decides between the load view and the settlement view, matching
            // the choice made in Shown.
            if (m_cTabPage.Text == "荷载线")
                ShowLoad_PointDataDetail();
            else
                ShowST_PointDataDetail();
        }

        /// <summary>
        /// Casts both cell values to double and compares them numerically, marking the event
        /// handled so the grid does not apply its default comparison.
        /// </summary>
        private void dataGridView_ST_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            double tempValue1 = (double)e.CellValue1;
            double tempValue2 = (double)e.CellValue2;
            e.SortResult = tempValue1.CompareTo(tempValue2);
            e.Handled = true;
        }
    }
}
