/*
 * Shows the raw plotted series for a chain of points, with one tab per node after the head of
 * m_pTMassPointData. Each tab has its own grid, but every grid binds to the one shared
 * "ZCZL_Table", so only the selected tab's grid holds meaningful rows. Selecting a tab sets
 * m_cTabPage, m_cGridView and m_CurrentMassPointData from the Tag chain, then refills the table:
 * ShowLoad_PointDataDetail runs for the "荷载线" tab and ShowST_PointDataDetail for any other. The
 * Excel export reaches each tab by switching the selection, so each grid is refilled before it is
 * written to its own sheet.
 */
using Excel = Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Data;
using MySql.Data.MySqlClient;

namespace Settlement10x
{
    public class ZCZL_MasssPointDataDetailForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Stores the caller's objects and the three period numbers, then loads the report
        /// configuration before the designer controls are built.
        /// </summary>
        public ZCZL_MasssPointDataDetailForm(TSettlementData cSTPjsData, Building cTCB, SysConfig pSysconfig, TMassPointsData pTMassPointData, TMassPointsData MLoadsData, int iMapType, int iStart, int iFrom, int iTo)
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
            // Both fill methods and the display dialog use this one configuration object, so
            // column units and decimal places follow whatever it holds when a tab is refilled.
            m_cRpCfg = m_cFun.GetRpSysConfig(m_pSysconfig, 12, 0);
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZCZL_MasssPointDataDetailForm));
            this.ZCZL_MassdataSet = new System.Data.DataSet();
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
            this.支撑轴力DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.本期支撑轴力变化DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.累计支撑轴力变化DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.本期支撑轴力变化速度DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.累计支撑轴力变化速度DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.ZCZL_MassdataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_ST)).BeginInit();
            this.SuspendLayout();
            // 
            // ZCZL_MassdataSet
            // 
            this.ZCZL_MassdataSet.DataSetName = "NewDataSet";
            this.ZCZL_MassdataSet.Tables.AddRange(new System.Data.DataTable[] {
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
            this.dataTable1.TableName = "ZCZL_Table";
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
            this.dataColumn3.ColumnName = "支撑轴力";
            // 
            // dataColumn4
            // 
            this.dataColumn4.ColumnName = "本期支撑轴力变化";
            // 
            // dataColumn5
            // 
            this.dataColumn5.ColumnName = "累计支撑轴力变化";
            // 
            // dataColumn6
            // 
            this.dataColumn6.Caption = "本期支撑轴力变化速度";
            this.dataColumn6.ColumnName = "本期支撑轴力变化速度";
            // 
            // dataColumn7
            // 
            this.dataColumn7.ColumnName = "累计支撑轴力变化速度";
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
            this.tabControl1.Size = new System.Drawing.Size(808, 407);
            this.tabControl1.TabIndex = 1;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.dataGridView_ST);
            this.tabPage1.Location = new System.Drawing.Point(4, 26);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(800, 377);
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
            this.支撑轴力DataGridViewTextBoxColumn,
            this.本期支撑轴力变化DataGridViewTextBoxColumn,
            this.累计支撑轴力变化DataGridViewTextBoxColumn,
            this.本期支撑轴力变化速度DataGridViewTextBoxColumn,
            this.累计支撑轴力变化速度DataGridViewTextBoxColumn});
            this.dataGridView_ST.ContextMenuStrip = this.contextMenuStrip1;
            this.dataGridView_ST.DataMember = "ZCZL_Table";
            this.dataGridView_ST.DataSource = this.ZCZL_MassdataSet;
            this.dataGridView_ST.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView_ST.Location = new System.Drawing.Point(3, 3);
            this.dataGridView_ST.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dataGridView_ST.Name = "dataGridView_ST";
            this.dataGridView_ST.RowHeadersWidth = 50;
            this.dataGridView_ST.RowTemplate.Height = 23;
            this.dataGridView_ST.Size = new System.Drawing.Size(794, 371);
            this.dataGridView_ST.TabIndex = 1;
            this.dataGridView_ST.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.dataGridView_ST_SortCompare);
            // 
            // 日期DataGridViewTextBoxColumn
            // 
            this.日期DataGridViewTextBoxColumn.DataPropertyName = "日期";
            this.日期DataGridViewTextBoxColumn.HeaderText = "日期";
            this.日期DataGridViewTextBoxColumn.Name = "日期DataGridViewTextBoxColumn";
            // 
            // 累计时间DataGridViewTextBoxColumn
            // 
            this.累计时间DataGridViewTextBoxColumn.DataPropertyName = "累计时间";
            this.累计时间DataGridViewTextBoxColumn.HeaderText = "累计时间";
            this.累计时间DataGridViewTextBoxColumn.Name = "累计时间DataGridViewTextBoxColumn";
            // 
            // 支撑轴力DataGridViewTextBoxColumn
            // 
            this.支撑轴力DataGridViewTextBoxColumn.DataPropertyName = "支撑轴力";
            this.支撑轴力DataGridViewTextBoxColumn.HeaderText = "支撑轴力";
            this.支撑轴力DataGridViewTextBoxColumn.Name = "支撑轴力DataGridViewTextBoxColumn";
            // 
            // 本期支撑轴力变化DataGridViewTextBoxColumn
            // 
            this.本期支撑轴力变化DataGridViewTextBoxColumn.DataPropertyName = "本期支撑轴力变化";
            this.本期支撑轴力变化DataGridViewTextBoxColumn.HeaderText = "本期支撑轴力变化";
            this.本期支撑轴力变化DataGridViewTextBoxColumn.Name = "本期支撑轴力变化DataGridViewTextBoxColumn";
            // 
            // 累计支撑轴力变化DataGridViewTextBoxColumn
            // 
            this.累计支撑轴力变化DataGridViewTextBoxColumn.DataPropertyName = "累计支撑轴力变化";
            this.累计支撑轴力变化DataGridViewTextBoxColumn.HeaderText = "累计支撑轴力变化";
            this.累计支撑轴力变化DataGridViewTextBoxColumn.Name = "累计支撑轴力变化DataGridViewTextBoxColumn";
            // 
            // 本期支撑轴力变化速度DataGridViewTextBoxColumn
            // 
            this.本期支撑轴力变化速度DataGridViewTextBoxColumn.DataPropertyName = "本期支撑轴力变化速度";
            this.本期支撑轴力变化速度DataGridViewTextBoxColumn.HeaderText = "本期支撑轴力变化速度";
            this.本期支撑轴力变化速度DataGridViewTextBoxColumn.Name = "本期支撑轴力变化速度DataGridViewTextBoxColumn";
            // 
            // 累计支撑轴力变化速度DataGridViewTextBoxColumn
            // 
            this.累计支撑轴力变化速度DataGridViewTextBoxColumn.DataPropertyName = "累计支撑轴力变化速度";
            this.累计支撑轴力变化速度DataGridViewTextBoxColumn.HeaderText = "累计支撑轴力变化速度";
            this.累计支撑轴力变化速度DataGridViewTextBoxColumn.Name = "累计支撑轴力变化速度DataGridViewTextBoxColumn";
            // 
            // ZCZL_MasssPointDataDetailForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(808, 407);
            this.Controls.Add(this.tabControl1);
            this.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MinimizeBox = false;
            this.Name = "ZCZL_MasssPointDataDetailForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "支撑轴力点原始绘图数据";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ST_PointDataDetailForm_FormClosing);
            this.Shown += new System.EventHandler(this.ST_PointDataDetailForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.ZCZL_MassdataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_ST)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion


        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Kept for the form's lifetime, so a later save passes the existing instance back to
        /// GetExcel; the instance is released through QuitExcel when the form closes.
        /// </summary>
        private Excel.Application m_Excel = null;
        private Excel.Workbook m_ExcelBook = null;

        public TSettlementData m_cSTPjsData = null;
        /// <summary>
        /// Used as both the save dialog's title suffix and its default file name; nothing in this
        /// form assigns it.
        /// </summary>
        public string m_cDataFileName;
        public TMassPointsData m_pTMassPointData;
        public TMassPointsData m_MLoadsData;
        public SysConfig m_pSysconfig;
        public int m_iMapType;
        private Building m_cTCB;

        /// <summary>
        /// Period number (TimesN) that selects the baseline record; elapsed time and cumulative
        /// change are measured from that record.
        /// </summary>
        private int m_iStart;
        /// <summary>
        /// Inclusive period range of rows shown; records outside it are still walked so that gap
        /// checks see every record.
        /// </summary>
        private int m_iFrom;
        private int m_iTo;
        private SysCfgRP m_cRpCfg = null;
        private System.Data.DataSet ZCZL_MassdataSet;
        private System.Data.DataTable dataTable1;
        private System.Data.DataColumn dataColumn1;
        private System.Data.DataColumn dataColumn2;
        private System.Data.DataColumn dataColumn3;
        private System.Data.DataColumn dataColumn4;
        private System.Data.DataColumn dataColumn5;
        private System.Data.DataColumn dataColumn6;
        private System.Data.DataColumn dataColumn7;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem SaveData;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.ToolStripMenuItem SetDisplay;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.DataGridView dataGridView_ST;
        /// <summary>
        /// These three track the selected tab and are replaced on every selection change; while
        /// Shown builds the tabs, they briefly point at the most recently created page and grid.
        /// </summary>
        private System.Windows.Forms.TabPage m_cTabPage = null;
        private System.Windows.Forms.DataGridView m_cGridView = null;
        private TMassPointsData m_CurrentMassPointData = null;
        private System.Windows.Forms.DataGridViewTextBoxColumn 日期DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 累计时间DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 支撑轴力DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 本期支撑轴力变化DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 累计支撑轴力变化DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 本期支撑轴力变化速度DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 累计支撑轴力变化速度DataGridViewTextBoxColumn;
        private TFunctions m_cFun = new TFunctions();

        /// <summary>
        /// Writes every tab to its own sheet of one workbook, using the header in row 1 and the
        /// data from row 2, then saves and shows Excel.
        /// </summary>
        private void SaveData_Click(object sender, System.EventArgs e)
        {
            Excel.Worksheet sheet = null;

            saveFileDialog1.DefaultExt = "xls";
            saveFileDialog1.Filter = "Excel文件(*.xls)|*.xls";
            saveFileDialog1.Title = "保存" + m_cDataFileName;
            saveFileDialog1.FileName = m_cDataFileName;
            if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                m_Excel = m_cFun.GetExcel(m_Excel);
                // If no Excel instance could be obtained, the export stops before any workbook is
                // touched.
                if (m_Excel == null)
                   return;
                m_ExcelBook = m_cFun.GetBooks(m_Excel, saveFileDialog1.FileName);

                // Saved so that the user's tab can be reselected, and refilled, after the loop has
                // visited the others.
                int nSelectIndex = tabControl1.SelectedIndex;

                // Runs from the last tab to the first; each SelectedIndex assignment fires the
                // selection handler, which points m_cTabPage and m_cGridView at that tab and
                // refills the shared table before the sheet is written. When i already equals the
                // selected index, no event fires, but those fields already refer to that tab.
                for (int i = tabControl1.TabPages.Count - 1; i > -1; i--)
                {
                    tabControl1.SelectedIndex = i;

                    // The sheet is named after the tab text, which is the point name.
                    sheet = m_cFun.GetSheet(m_ExcelBook, m_cTabPage.Text);

                    m_cFun.SetSheetHeader(m_cGridView, 0, m_cGridView.ColumnCount, sheet, 1, 1, false);
                    m_cFun.SetSheetCells(m_cGridView, 0, m_cGridView.ColumnCount, 0, m_cGridView.RowCount, sheet, 1, 2, false, 0);
                }
                m_cFun.BookSaveAs(saveFileDialog1.FileName, m_ExcelBook);

                m_Excel.Visible = true;

                // Reselecting the saved tab refills the shared table with that tab's rows again.
                tabControl1.SelectedIndex = nSelectIndex;
            }
        }

        /// <summary>
        /// Replaces the designer's placeholder tab with one tab per point, then fills the first
        /// tab.
        /// </summary>
        private void ST_PointDataDetailForm_Shown(object sender, System.EventArgs e)
        {
            // Removes tabPage1 and its designer grid, so only the generated tabs remain.
            tabControl1.TabPages.Clear();

            // The head node is skipped; tabs start at its MNext. With an empty chain no tab is
            // made, and the handler call below returns at its range check.
            for (TMassPointsData PointData = m_pTMassPointData.MNext; PointData != null; PointData = PointData.MNext)
            {
                m_cTabPage = new System.Windows.Forms.TabPage(PointData.PointName);
                m_cGridView = new System.Windows.Forms.DataGridView();
                m_cTabPage.Controls.Add(m_cGridView);
                tabControl1.Controls.Add(m_cTabPage);
                // 
                // m_cGridView
                // 
                m_cGridView.DataSource = ZCZL_MassdataSet.Tables["ZCZL_Table"];
                m_cGridView.Dock = System.Windows.Forms.DockStyle.Fill;
                m_cGridView.AllowUserToAddRows = false;
                m_cGridView.AllowUserToDeleteRows = false;
                m_cGridView.AllowUserToResizeRows = false;
                m_cGridView.BackgroundColor = System.Drawing.Color.LightCyan;
                m_cGridView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
                m_cGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
                m_cGridView.RowHeadersWidth = 50;
                m_cGridView.Columns[0].AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
                m_cGridView.Columns[1].Width = 70;
                m_cGridView.Columns[1].SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
                // Only column 2 sorts programmatically, through dataGridView_ST_SortCompare;
                // column 1 cannot be sorted.
                m_cGridView.Columns[2].SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
                m_cGridView.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.dataGridView_ST_SortCompare);
                m_cGridView.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.dataGridView_ST_RowPostPaint);

                // The Tag chain runs from the page to its grid and from the grid to its data; the
                // selection handler reads it back in that order.
                m_cTabPage.Tag = m_cGridView;

                // The "荷载线" tab reads m_MLoadsData instead of its own node. Its columns 5 and 6
                // are hidden because ShowLoad_PointDataDetail writes nothing to them.
                if (PointData.PointName == "荷载线")
                {
                    m_cGridView.Tag = m_MLoadsData;
                    m_cGridView.Columns[5].Visible = false;
                    m_cGridView.Columns[6].Visible = false;
                }
                else
                    m_cGridView.Tag = PointData;
            }

            // Setting index 0 raises no event if 0 is already selected, so the handler is called
            // directly to fill the first tab.
            tabControl1.SelectedIndex = 0;
            tabControl1_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// Rebuilds the shared table for the current point, with one row per record in the
        /// m_iFrom..m_iTo range, and each change and speed measured against the baseline or the
        /// preceding record.
        /// </summary>
        private void ShowST_PointDataDetail()
        {
            TSettlementPointData cTmp;
            TSettlementPointData PrevData = null;
            System.Data.DataRow newRow;
            // Holds the speed scale factor that GetSpeedUnit writes into element 0. It starts at
            // 0.0 and is set only in the switch cases below.
            double[] UnitP = new double[1];

            double dS;
            string strSpeedUnit;

            int iDateTime, iTimeUnit;

            int iPrevDay, iPrevXY;

            int m;

            iDateTime = m_cFun.GetDateTimeType(m_cRpCfg, m_cTCB.BuildingTimesDate);
            iTimeUnit = m_cFun.GetTimesUnitType(m_cRpCfg, m_cTCB.BuildingTimesDate);

            // The grid is unlocked while rows are written and locked again at the end.
            m_cGridView.ReadOnly = false;

            ZCZL_MassdataSet.Tables["ZCZL_Table"].Clear();

            m_cGridView.TopLeftHeaderCell.Value = "行号";
            m_cGridView.Columns[0].HeaderText = "[期号] 观测日期";
            // charTimesUnit is indexed by the time unit type minus one, so that type counts from
            // 1.
            m_cGridView.Columns[1].HeaderText = "累计时间(" + m_cFun.charTimesUnit[iTimeUnit - 1] + ")";
            // Cases 3 to 5 label single values and case 6 labels averages; any other map type
            // keeps the previous header texts.
            switch (m_iMapType)
            {
                case 3:
                case 4:
                case 5:
                    m_cGridView.Columns[2].HeaderText = "支撑轴力(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpHeightUnit] + ")";
                    m_cGridView.Columns[3].HeaderText = "本期支撑轴力变化(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                    m_cGridView.Columns[4].HeaderText = "累计支撑轴力变化(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                    strSpeedUnit = m_cFun.GetSpeedUnit(m_cRpCfg.ThisCfg.m_iRpSpeedUnit, m_cRpCfg.ThisCfg.m_iRpSettleUnit, UnitP);
                    m_cGridView.Columns[5].HeaderText = "本期支撑轴力变化速度(" + strSpeedUnit + ")";
                    m_cGridView.Columns[6].HeaderText = "累计支撑轴力变化速度(" + strSpeedUnit + ")";
                    break;
                case 6:
                    m_cGridView.Columns[2].HeaderText = "平均支撑轴力(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpHeightUnit] + ")";
                    m_cGridView.Columns[3].HeaderText = "本期平均支撑轴力变化(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                    m_cGridView.Columns[4].HeaderText = "平均累计支撑轴力变化(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                    strSpeedUnit = m_cFun.GetSpeedUnit(m_cRpCfg.ThisCfg.m_iRpSpeedUnit, m_cRpCfg.ThisCfg.m_iRpSettleUnit, UnitP);
                    m_cGridView.Columns[5].HeaderText = "本期平均支撑轴力变化速度(" + strSpeedUnit + ")";
                    m_cGridView.Columns[6].HeaderText = "平均累计支撑轴力变化速度(" + strSpeedUnit + ")";
                    break;
            }

            // Walks from the node after PNext, tracking each record's day and period, and stops at
            // the first record whose TimesN is at least m_iStart. For periods 1,2,3,4 with
            // m_iStart = 2, it stops on period 2, and iPrevXY becomes 2. If no record qualifies,
            // PrevData ends null and no rows are added.
            iPrevDay = 0; iPrevXY = -1; PrevData = m_CurrentMassPointData.PNext.Next;
            for (; PrevData != null; PrevData = PrevData.Next)
            {
                iPrevDay = PrevData.ThisData.Days;
                iPrevXY = PrevData.ThisData.TimesN;
                if (PrevData.ThisData.TimesN >= m_iStart) break;
            }

            // m counts added rows. Each row is added to the bound table before its cells are
            // tagged, so grid row m exists when m_cGridView[0, m] is used.
            m = -1;
            cTmp = PrevData;
            for (; cTmp != null; cTmp = cTmp.Next)
            {
                if (cTmp.ThisData.TimesN >= m_iFrom && cTmp.ThisData.TimesN <= m_iTo)
                {
                    newRow = ZCZL_MassdataSet.Tables["ZCZL_Table"].NewRow();
                    ZCZL_MassdataSet.Tables["ZCZL_Table"].Rows.Add(newRow);

                    m++;
                    m_cGridView[0, m].Tag = cTmp;

                    //Row[0]
                    newRow[0] = "[" + cTmp.ThisData.TimesN.ToString("d2") + "] " + m_cFun.GetTablesDateTime(cTmp, iDateTime);
                    //Row[1]
                    newRow[1] = m_cFun.GetTablesTimes(cTmp.ThisData.Days - PrevData.ThisData.Days, m_cRpCfg, iTimeUnit);
                    //Row[2]
                    newRow[2] = m_cFun.MyFloatToStr10(cTmp.ThisData.Height, cTmp.ThisData.Height, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpHeightUnit], m_cRpCfg.ThisCfg.m_iRpHeightDot);

                    // The per-period change is shown only when this record's period directly
                    // follows the previously walked record's period. The baseline itself gives a
                    // difference of 0, and a jump from period 3 to 5 gives 2. In both cases the
                    // fixed 9.9999999E+7 value is formatted instead.
                    if (cTmp.ThisData.TimesN - iPrevXY == 1)
                        //Row[3]
                        newRow[3] = m_cFun.MyFloatToStr10(cTmp.ThisData.ThisXY, cTmp.ThisData.ThisXY, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSettleDot);
                    else
                        newRow[3] = m_cFun.MyFloatToStr10(9.9999999E+7, 9.9999999E+7, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSettleDot);

                    //Row[4]
                    newRow[4] = m_cFun.MyFloatToStr10(cTmp.ThisData.H, cTmp.ThisData.H - PrevData.ThisData.H, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSettleDot);

                    // Current speed is UnitP[0] * ThisXY / days since the previous record. For
                    // example, ThisXY 0.6 over days 10 to 13 with UnitP[0] = 1 gives 0.2. A zero
                    // day gap takes the fixed value instead of dividing.
                    if (cTmp.ThisData.TimesN - iPrevXY == 1 && (cTmp.ThisData.Days - iPrevDay) != 0)
                    {
                        dS = UnitP[0] * cTmp.ThisData.ThisXY / (cTmp.ThisData.Days - iPrevDay);
                        //Row[5]
                        newRow[5] = m_cFun.MyFloatToStr10(dS, dS, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSpeedDot);
                    }
                    else
                        newRow[5] = m_cFun.MyFloatToStr10(9.9999999E+7, 9.9999999E+7, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSpeedDot);

                    // Cumulative speed divides the change since the baseline by the days since the
                    // baseline. It needs a strictly positive span, so the baseline row always gets
                    // the fixed value.
                    if (cTmp.ThisData.Days - PrevData.ThisData.Days > 0)
                    {
                        dS = UnitP[0] * (cTmp.ThisData.H - PrevData.ThisData.H) / (cTmp.ThisData.Days - PrevData.ThisData.Days);
                        //Row[6]
                        newRow[6] = m_cFun.MyFloatToStr10(dS, dS, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSpeedDot);
                    }
                    else
                        newRow[6] = m_cFun.MyFloatToStr10(9.9999999E+7, 9.9999999E+7, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSpeedDot);
                }

                // Updated for every record walked, including those outside the range, so the next
                // gap check compares against the immediately preceding record in the list, not the
                // previous displayed row.
                iPrevDay = cTmp.ThisData.Days;
                iPrevXY = cTmp.ThisData.TimesN;
            }
            m_cGridView.ReadOnly = true;
        }

        /// <summary>
        /// Fills the shared table for the load tab. Columns 2 to 4 hold the load count, its
        /// per-period increase and its increase since the baseline, formatted with a unit factor of
        /// 1 and 3 decimals.
        /// </summary>
        private void ShowLoad_PointDataDetail()
        {
            TSettlementPointData cTmp;
            TSettlementPointData PrevData = null;
            System.Data.DataRow newRow;
            double[] UnitP = new double[1];

            double dPrevH;

            int iPrevDay, iPrevXY;

            int i;

            int m;
            int n;

            TLineMapCfg cLineMapCfg = m_cFun.GetALineMapCfg(m_pSysconfig, 12, m_iMapType);
            // prevH is a sign multiplier, not a previous value: it is 1 normally and -1 when
            // m_bLoadsLineTypeOnly is set. It flips the signed values passed to MyFloatToStr10.
            double prevH = 1;
            if (cLineMapCfg.ThisCfg.m_bLoadsLineTypeOnly) prevH = -1;

            // m and n are the date format and time unit types here; this method counts rows with
            // i.
            m = m_cFun.GetDateTimeType(m_cRpCfg, m_cTCB.BuildingTimesDate);
            n = m_cFun.GetTimesUnitType(m_cRpCfg, m_cTCB.BuildingTimesDate);

            m_cGridView.ReadOnly = false;

            ZCZL_MassdataSet.Tables["ZCZL_Table"].Clear();

            m_cGridView.TopLeftHeaderCell.Value = "行号";
            m_cGridView.Columns[0].HeaderText = "[期号] 观测日期";
            m_cGridView.Columns[1].HeaderText = "累计时间(" + m_cFun.charTimesUnit[n - 1] + ")";
            m_cGridView.Columns[2].HeaderText = "荷载数";
            m_cGridView.Columns[3].HeaderText = "本期增加荷载数";
            m_cGridView.Columns[4].HeaderText = "累计荷载数";

            // dPrevH follows the H of the last walked record and drives the per-period increase.
            iPrevDay = 0; iPrevXY = -1; dPrevH = 0;
            PrevData = m_CurrentMassPointData.PNext.Next;
            for (; PrevData != null; PrevData = PrevData.Next)
            {
                iPrevDay = PrevData.ThisData.Days;
                iPrevXY = PrevData.ThisData.TimesN;
                dPrevH = PrevData.ThisData.H;
                if (PrevData.ThisData.TimesN >= m_iStart) break;
            }

            i = -1;
            cTmp = PrevData;
            for (; cTmp != null; cTmp = cTmp.Next)
            {
                if (cTmp.ThisData.TimesN >= m_iFrom && cTmp.ThisData.TimesN <= m_iTo)
                {
                    newRow = ZCZL_MassdataSet.Tables["ZCZL_Table"].NewRow();
                    ZCZL_MassdataSet.Tables["ZCZL_Table"].Rows.Add(newRow);

                    i++;
                    m_cGridView[0, i].Tag = cTmp;

                    //Row[0]
                    newRow[0] = "[" + cTmp.ThisData.TimesN.ToString("d2") + "] " + m_cFun.GetTablesDateTime(cTmp, m);
                    //Row[1]
                    newRow[1] = m_cFun.GetTablesTimes(cTmp.ThisData.Days - PrevData.ThisData.Days, m_cRpCfg, n);
                    //Row[2]
                    newRow[2] = m_cFun.MyFloatToStr10(cTmp.ThisData.H, prevH * cTmp.ThisData.H, 1, 3);

                    // The increase is (H - previous H) * prevH when the periods are consecutive.
                    // For example, H 120 after 100 with prevH = -1 gives -20. A period gap formats
                    // the fixed value.
                    if (cTmp.ThisData.TimesN - iPrevXY == 1)
                        //Row[3]
                        newRow[3] = m_cFun.MyFloatToStr10(cTmp.ThisData.H, prevH * (cTmp.ThisData.H - dPrevH), 1, 3);
                    else
                        newRow[3] = m_cFun.MyFloatToStr10(9.9999999E+7, 9.9999999E+7, 1, 3);

                    //Row[4]
                    newRow[4] = m_cFun.MyFloatToStr10(cTmp.ThisData.H, prevH * (cTmp.ThisData.H - PrevData.ThisData.H), 1, 3);
                }
                // Updated for each record walked, whether or not it is displayed, matching
                // ShowST_PointDataDetail.
                iPrevDay = cTmp.ThisData.Days;
                iPrevXY = cTmp.ThisData.TimesN;
                dPrevH = cTmp.ThisData.H;
            }
            m_cGridView.ReadOnly = true;
        }

        /// <summary>
        /// Disposes the data set and hands the Excel instance to QuitExcel, storing what it returns
        /// back into m_Excel.
        /// </summary>
        private void ST_PointDataDetailForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            ZCZL_MassdataSet.Dispose();
            m_Excel = m_cFun.QuitExcel(m_Excel);
        }

        /// <summary>
        /// Opens the display settings dialog on the shared report configuration and redraws only
        /// the current tab after OK.
        /// </summary>
        private void SetDisplay_Click(object sender, System.EventArgs e)
        {
            TCustomIQTabDisplayForm cCustomIQTabDisplayForm = new TCustomIQTabDisplayForm(m_cRpCfg, null, 1);
            cCustomIQTabDisplayForm.ShowDialog();

            if (cCustomIQTabDisplayForm.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                // Clears the settlement data's saved flag after the settings are accepted.
                m_cSTPjsData.bSTDataSaved = false;

                // The tab text picks the fill method, as in the selection handler.
                if (m_cTabPage.Text == "荷载线")
                    this.ShowLoad_PointDataDetail();
                else
                    this.ShowST_PointDataDetail();
            }
            cCustomIQTabDisplayForm.Dispose();
        }

        /// <summary>
        /// Paints a two-digit, 1-based row number right-aligned in each row header, using the
        /// current grid's header font and colour. The width minus 4 keeps the text off the header's
        /// edge.
        /// </summary>
        private void dataGridView_ST_RowPostPaint(object sender, System.Windows.Forms.DataGridViewRowPostPaintEventArgs e)
        {
            // Create a rectangle using the DataGridView's row bounds and the row header's width. 
            System.Drawing.Rectangle rectangle = new System.Drawing.Rectangle(e.RowBounds.Location.X, e.RowBounds.Location.Y, m_cGridView.RowHeadersWidth - 4, e.RowBounds.Height);

            // Draw the text on the header of each row, centered by using the DataGridView's current header font and text color. 
            System.Windows.Forms.TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString("d2"), m_cGridView.RowHeadersDefaultCellStyle.Font,
                rectangle, m_cGridView.RowHeadersDefaultCellStyle.ForeColor, System.Windows.Forms.TextFormatFlags.Right | System.Windows.Forms.TextFormatFlags.VerticalCenter);

        }

        private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Returns when no valid tab is selected, for example while the tab collection is empty
            // or being cleared.
            if (tabControl1.SelectedIndex >= tabControl1.TabCount || tabControl1.SelectedIndex < 0) return;
            // Mono also raises it when Shown adds a tab, before that tab's Tag holds its grid.
            if (tabControl1.TabPages[tabControl1.SelectedIndex].Tag == null) return;
            m_cTabPage = tabControl1.TabPages[tabControl1.SelectedIndex];

            // Casts follow the Tag chain set in the Shown handler; the load tab's grid Tag is
            // m_MLoadsData.
            m_cGridView = (System.Windows.Forms.DataGridView)m_cTabPage.Tag;
            m_CurrentMassPointData = (TMassPointsData)m_cGridView.Tag;
            if (m_cTabPage.Text == "荷载线")
                ShowLoad_PointDataDetail();
            else
                ShowST_PointDataDetail();
        }

        /// <summary>
        /// Unboxes both cell values as double and compares them numerically. Setting Handled stops
        /// the grid's default comparison from running.
        /// </summary>
        private void dataGridView_ST_SortCompare(object sender, System.Windows.Forms.DataGridViewSortCompareEventArgs e)
        {
            double dS1 = (double)e.CellValue1;
            double dS2 = (double)e.CellValue2;

            e.SortResult = dS1.CompareTo(dS2);

            e.Handled = true;
        }
    }
}
