/*
 * Shows the recorded values of several points as tables, one tab per point, and can save every tab
 * to an Excel workbook. When the form is shown, one tab and grid are built for each node after the
 * head of the TMassPointsData list. Every grid binds to the same DataTable, so only the selected
 * tab holds current rows. Each tab change refills that table from the selected point's record
 * list, as level values or as load values. Saving selects each tab in turn so the table is
 * refilled before its sheet is written.
 */
using Excel = Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace Settlement10x
{
    public class SW_MasssPointDataDetailForm : System.Windows.Forms.Form
    {

        /// <summary>
        /// Holds the single table SW_Table that every tab's grid binds to; its rows are cleared and
        /// rebuilt whenever a tab is selected or the display settings change.
        /// </summary>
        private System.Data.DataSet SW_MassdataSet;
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
        /// <summary>
        /// Designer grid on tabPage1; the Shown handler clears all tab pages, so this grid is
        /// removed from the tab control before any data is loaded.
        /// </summary>
        private System.Windows.Forms.DataGridView dataGridView_ST;
        private System.Windows.Forms.DataGridViewTextBoxColumn 日期DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 累计时间DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 水位DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 本期水位变化DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 累计水位变化DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 本期水位变化速度DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 累计水位变化速度DataGridViewTextBoxColumn;

        /// <summary>
        /// Public; SaveData_Click appends it to the save dialog title and offers it as the default
        /// file name.
        /// </summary>
        public string m_cDataFileName;
        /// <summary>
        /// Head of the point list; the Shown handler starts at MNext, so the head node itself never
        /// gets a tab.
        /// </summary>
        public TMassPointsData m_pTMassPointData;
        /// <summary>
        /// Attached to the grid of the tab whose text is 荷载线, in place of that list node.
        /// </summary>
        public TMassPointsData m_MLoadsData;
        public SysConfig m_pSysconfig;
        /// <summary>
        /// Chooses the header texts in ShowST_PointDataDetail (3, 4 and 5 share one set, 6 has its
        /// own) and is passed to GetALineMapCfg in the load view.
        /// </summary>
        public int m_iMapType;
        private Building m_cTCB;
        /// <summary>
        /// The first record whose TimesN is at least this value becomes the baseline for cumulative
        /// time, cumulative change and cumulative speed.
        /// </summary>
        private int m_iStart;
        /// <summary>
        /// Together with m_iTo, the inclusive TimesN range of records that get a table row.
        /// </summary>
        private int m_iFrom;
        private int m_iTo;

        /// <summary>
        /// Passed as both values to MyFloatToStr10 wherever a per-period or speed value cannot be
        /// computed.
        /// </summary>
        private const double NO_EXISTENT = 9.9999999e+07;

        /// <summary>
        /// Releases the designer components container, which owns the context menu.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose ();
            }
            base.Dispose (disposing);
        }

        /// <summary>
        /// Defines the seven columns of SW_Table in the order that the Columns[0] to Columns[6] and
        /// cRow[2] to cRow[4] indexes below depend on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Settlement10x.SW_MasssPointDataDetailForm));
            this.SW_MassdataSet = new System.Data.DataSet();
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
            this.水位DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.本期水位变化DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.累计水位变化DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.本期水位变化速度DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.累计水位变化速度DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.SW_MassdataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_ST)).BeginInit();
            this.SuspendLayout();
            // 
            // SW_MassdataSet
            // 
            this.SW_MassdataSet.DataSetName = "NewDataSet";
            this.SW_MassdataSet.Tables.AddRange(new System.Data.DataTable[] {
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
            this.dataTable1.TableName = "SW_Table";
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
            this.dataColumn3.Caption = "水位";
            this.dataColumn3.ColumnName = "水位";
            // 
            // dataColumn4
            // 
            this.dataColumn4.ColumnName = "本期水位变化";
            // 
            // dataColumn5
            // 
            this.dataColumn5.ColumnName = "累计水位变化";
            // 
            // dataColumn6
            // 
            this.dataColumn6.Caption = "本期水位变化速度";
            this.dataColumn6.ColumnName = "本期水位变化速度";
            // 
            // dataColumn7
            // 
            this.dataColumn7.ColumnName = "累计水位变化速度";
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
            this.tabControl1.Size = new System.Drawing.Size(825, 411);
            this.tabControl1.TabIndex = 1;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.dataGridView_ST);
            this.tabPage1.Location = new System.Drawing.Point(4, 26);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(817, 381);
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
            this.水位DataGridViewTextBoxColumn,
            this.本期水位变化DataGridViewTextBoxColumn,
            this.累计水位变化DataGridViewTextBoxColumn,
            this.本期水位变化速度DataGridViewTextBoxColumn,
            this.累计水位变化速度DataGridViewTextBoxColumn});
            this.dataGridView_ST.ContextMenuStrip = this.contextMenuStrip1;
            this.dataGridView_ST.DataMember = "SW_Table";
            this.dataGridView_ST.DataSource = this.SW_MassdataSet;
            this.dataGridView_ST.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView_ST.Location = new System.Drawing.Point(3, 3);
            this.dataGridView_ST.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dataGridView_ST.Name = "dataGridView_ST";
            this.dataGridView_ST.RowHeadersWidth = 50;
            this.dataGridView_ST.RowTemplate.Height = 23;
            this.dataGridView_ST.Size = new System.Drawing.Size(811, 375);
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
            // 水位DataGridViewTextBoxColumn
            // 
            this.水位DataGridViewTextBoxColumn.DataPropertyName = "水位";
            this.水位DataGridViewTextBoxColumn.HeaderText = "水位";
            this.水位DataGridViewTextBoxColumn.Name = "水位DataGridViewTextBoxColumn";
            // 
            // 本期水位变化DataGridViewTextBoxColumn
            // 
            this.本期水位变化DataGridViewTextBoxColumn.DataPropertyName = "本期水位变化";
            this.本期水位变化DataGridViewTextBoxColumn.HeaderText = "本期水位变化";
            this.本期水位变化DataGridViewTextBoxColumn.Name = "本期水位变化DataGridViewTextBoxColumn";
            // 
            // 累计水位变化DataGridViewTextBoxColumn
            // 
            this.累计水位变化DataGridViewTextBoxColumn.DataPropertyName = "累计水位变化";
            this.累计水位变化DataGridViewTextBoxColumn.HeaderText = "累计水位变化";
            this.累计水位变化DataGridViewTextBoxColumn.Name = "累计水位变化DataGridViewTextBoxColumn";
            // 
            // 本期水位变化速度DataGridViewTextBoxColumn
            // 
            this.本期水位变化速度DataGridViewTextBoxColumn.DataPropertyName = "本期水位变化速度";
            this.本期水位变化速度DataGridViewTextBoxColumn.HeaderText = "本期水位变化速度";
            this.本期水位变化速度DataGridViewTextBoxColumn.Name = "本期水位变化速度DataGridViewTextBoxColumn";
            // 
            // 累计水位变化速度DataGridViewTextBoxColumn
            // 
            this.累计水位变化速度DataGridViewTextBoxColumn.DataPropertyName = "累计水位变化速度";
            this.累计水位变化速度DataGridViewTextBoxColumn.HeaderText = "累计水位变化速度";
            this.累计水位变化速度DataGridViewTextBoxColumn.Name = "累计水位变化速度DataGridViewTextBoxColumn";
            // 
            // SW_MasssPointDataDetailForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(825, 411);
            this.Controls.Add(this.tabControl1);
            this.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MinimizeBox = false;
            this.Name = "SW_MasssPointDataDetailForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "水位点原始绘图数据";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ST_PointDataDetailForm_FormClosing);
            this.Shown += new System.EventHandler(this.ST_PointDataDetailForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.SW_MassdataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_ST)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Container created in InitializeComponent and disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Kept across saves and passed back to GetExcel, so one Excel instance can be reused; it
        /// is released in the FormClosing handler.
        /// </summary>
        private Excel.Application m_Excel = null;
        private Excel.Workbook m_ExcelBook = null;

        /// <summary>
        /// Its bSTDataSaved flag is cleared when the display settings are changed through
        /// SetDisplay_Click.
        /// </summary>
        public TSettlementData m_cSTPjsData = null;
        /// <summary>
        /// Report settings used for units, decimal places and date and time formats; the display
        /// dialog edits this same object, so the next refill picks up its changes.
        /// </summary>
        private SysCfgRP m_cRpCfg = null;
        /// <summary>
        /// The selected tab, its grid and its point data are set together in
        /// tabControl1_SelectedIndexChanged and read by the fill methods and by SaveData_Click.
        /// </summary>
        private TabPage m_cTabPage = null;
        private DataGridView m_cGridView = null;
        private TMassPointsData m_CurrentMassPointData = null;

        /// <summary>
        /// Shared helper for formatting, configuration lookups and Excel access.
        /// </summary>
        private TFunctions m_cFun = new TFunctions ();
        #region 构造函数

        /// <summary>
        /// Stores the arguments and reads the report settings before building the controls; no rows
        /// are loaded until the Shown event.
        /// </summary>
        public SW_MasssPointDataDetailForm (TSettlementData cSTPjsData, Building cTCB,
                                       SysConfig pSysconfig, TMassPointsData pTMassPointData, TMassPointsData MLoadsData, int iMapType,
                                       int iStart, int iFrom, int iTo)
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

            m_cRpCfg = m_cFun.GetRpSysConfig (m_pSysconfig, 15, 0);
            InitializeComponent ();
        }
        #endregion

        /// <summary>
        /// Writes each tab to its own worksheet named after the tab text, then saves the workbook
        /// and shows Excel.
        /// </summary>
        private void SaveData_Click (object sender, EventArgs e)
        {
            Excel.Worksheet ExWs = null;

            saveFileDialog1.DefaultExt = "xls";
            saveFileDialog1.Filter = "Excel文件(*.xls)|*.xls";
            saveFileDialog1.Title = "保存" + m_cDataFileName;
            saveFileDialog1.FileName = m_cDataFileName;

            if (saveFileDialog1.ShowDialog () == DialogResult.OK) {
                m_Excel = m_cFun.GetExcel (m_Excel);
                // If no Excel instance could be obtained, returns without writing anything.
                if (m_Excel == null)
                    return;
                m_ExcelBook = m_cFun.GetBooks (m_Excel, saveFileDialog1.FileName);

                // Remembered because the loop below changes the selection.
                int iSelectedIndex = this.tabControl1.SelectedIndex;

                // Setting SelectedIndex raises SelectedIndexChanged, which refills the shared
                // table and updates m_cTabPage and m_cGridView; the sheet is therefore named and
                // filled from the tab just selected. When iTab is already selected no event fires,
                // and the table already holds that tab's rows.
                for (int iTab = this.tabControl1.TabPages.Count - 1; iTab > -1; iTab--) {
                    this.tabControl1.SelectedIndex = iTab;

                    ExWs = m_cFun.GetSheet (m_ExcelBook, m_cTabPage.Text);
                    // 填入表头
                    m_cFun.SetSheetHeader (m_cGridView,
                               0, m_cGridView.ColumnCount,
                               ExWs,
                               1,
                               1,
                               false);
                    // 填入数据
                    m_cFun.SetSheetCells (m_cGridView,
                              0, m_cGridView.ColumnCount,
                              0, m_cGridView.RowCount,
                              ExWs,
                              1,
                              2,
                              false, 0);
                }

                // Excel is made visible only after the workbook has been saved under the chosen
                // name.
                m_cFun.BookSaveAs (saveFileDialog1.FileName, m_ExcelBook);
                m_Excel.Visible = true;

                // Restoring the selection refills the shared table so the visible grid matches its
                // tab again.
                this.tabControl1.SelectedIndex = iSelectedIndex;
            }
        }

        /// <summary>
        /// Builds one tab per list node after the head, then loads the first tab.
        /// </summary>
        private void ST_PointDataDetailForm_Shown (object sender, EventArgs e)
        {
            TMassPointsData NowData;

            // Removes the designer tab so that only the generated tabs remain.
            this.tabControl1.TabPages.Clear ();
            for (NowData = m_pTMassPointData.MNext; NowData != null; NowData = NowData.MNext) {
                m_cTabPage = new System.Windows.Forms.TabPage (NowData.PointName);
                m_cGridView = new DataGridView ();
                m_cTabPage.Controls.Add (m_cGridView);
                this.tabControl1.Controls.Add (m_cTabPage);

                // All grids bind the same table, so the column indexes 0 to 6 used below follow
                // the table's column order.
                m_cGridView.DataSource = this.SW_MassdataSet.Tables["SW_Table"];
                m_cGridView.Dock = DockStyle.Fill;

                m_cGridView.AllowUserToAddRows = false;
                m_cGridView.AllowUserToDeleteRows = false;
                m_cGridView.AllowUserToResizeRows = false;

                m_cGridView.BackgroundColor = Color.LightCyan;                      //设置表格背景色
                m_cGridView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
                m_cGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
                m_cGridView.RowHeadersWidth = 50;

                m_cGridView.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                m_cGridView.Columns[1].Width = 70;
                m_cGridView.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;
                m_cGridView.Columns[2].SortMode = DataGridViewColumnSortMode.Programmatic;
                
                // RowPostPaint draws the row numbers in the row headers.
                m_cGridView.SortCompare += new DataGridViewSortCompareEventHandler (dataGridView_ST_SortCompare);

                m_cGridView.RowPostPaint += new DataGridViewRowPostPaintEventHandler (dataGridView_ST_RowPostPaint);

                // Tab Tag holds the grid and grid Tag holds the point data; SelectedIndexChanged
                // follows this chain. The Tag is set after the tab has been added, which is why
                // that handler checks it for null.
                m_cTabPage.Tag = m_cGridView;
                // The load view fills only columns 0 to 4, so the two speed columns are hidden on
                // this tab.
                if (NowData.PointName == "荷载线") {
                    m_cGridView.Tag = m_MLoadsData;
                    m_cGridView.Columns[5].Visible = false;
                    m_cGridView.Columns[6].Visible = false;
                }
                else
                    m_cGridView.Tag = NowData;
            }

            // The handler is called directly because setting the index to 0 raises no event when
            // it is already 0. With no nodes after the head there are no tabs, and the handler
            // returns at its range check.
            this.tabControl1.SelectedIndex = 0;
            tabControl1_SelectedIndexChanged (null, null);
        }

        /// <summary>
        /// Refills the shared table with level values for the selected point, limited to records
        /// with TimesN from m_iFrom to m_iTo.
        /// </summary>
        private void ShowST_PointDataDetail ()
        {
            TSettlementPointData NowData, LastData;
            DataRow cRow;
            // One-element array handed to GetSpeedUnit; element 0 is later the factor in both
            // speed values. For map types other than 3 to 6 it keeps its default 0.
            double[] fUnitPir = new double[1];
            double fvUnitPir;
            string speedUnit;
            int LastDay, PreTimesN;
            int i;
            int iDateTimeType = m_cFun.GetDateTimeType (m_cRpCfg, m_cTCB.BuildingTimesDate);
            int iTimesUnitType = m_cFun.GetTimesUnitType (m_cRpCfg, m_cTCB.BuildingTimesDate);

            // Opened for writing while the rows are built and set back to read-only at the end.
            m_cGridView.ReadOnly = false;
            this.SW_MassdataSet.Tables["SW_Table"].Clear ();
            m_cGridView.TopLeftHeaderCell.Value = "行号";
            m_cGridView.Columns[0].HeaderText = "[期号] 观测日期";
            // charTimesUnit is indexed with iTimesUnitType - 1, so the time unit type counts from
            // 1.
            m_cGridView.Columns[1].HeaderText = "累计时间(" + m_cFun.charTimesUnit[iTimesUnitType - 1] + ")";

            switch (m_iMapType) {
                case 3: // 水位点时态分布图
                case 4: // 水位点时程曲线图
                case 5: // 水位点测试数据柱状图
                    m_cGridView.Columns[2].HeaderText = "水 位(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpHeightUnit] + ")";
                    m_cGridView.Columns[3].HeaderText = "本期水位变化(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                    m_cGridView.Columns[4].HeaderText = "累计水位变化(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                    speedUnit = m_cFun.GetSpeedUnit (m_cRpCfg.ThisCfg.m_iRpSpeedUnit, m_cRpCfg.ThisCfg.m_iRpSettleUnit, fUnitPir);
                    m_cGridView.Columns[5].HeaderText = "本期水位变化速度(" + speedUnit + ")";
                    m_cGridView.Columns[6].HeaderText = "累计水位变化速度(" + speedUnit + ")";
                    break;
                case 6: // 区段平均水位变化
                    m_cGridView.Columns[2].HeaderText = "平均水位(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpHeightUnit] + ")";
                    m_cGridView.Columns[3].HeaderText = "本期平均水位变化(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                    m_cGridView.Columns[4].HeaderText = "平均累计水位变化(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                    speedUnit = m_cFun.GetSpeedUnit (m_cRpCfg.ThisCfg.m_iRpSpeedUnit, m_cRpCfg.ThisCfg.m_iRpSettleUnit, fUnitPir);
                    m_cGridView.Columns[5].HeaderText = "本期平均水位变化速度(" + speedUnit + ")";
                    m_cGridView.Columns[6].HeaderText = "平均累计水位变化速度(" + speedUnit + ")";
                    break;
            }

            // Finds the baseline: walks from PNext.Next and stops at the first record with TimesN
            // at least m_iStart, leaving LastDay and PreTimesN at that record's own values. If no
            // record qualifies, LastData ends null and no rows are added. Example: TimesN 1, 2, 3,
            // 5 and m_iStart 2 give the record with TimesN 2.
            LastDay = 0;
            PreTimesN = -1;
            LastData = m_CurrentMassPointData.PNext.Next;
            for (; LastData != null; LastData = LastData.Next) {
                LastDay = LastData.ThisData.Days;
                PreTimesN = LastData.ThisData.TimesN;
                if (LastData.ThisData.TimesN >= m_iStart)
                    break;
            }
            i = -1;
            // Every record from the baseline on is walked, but only those in the TimesN range get
            // a row. LastDay and PreTimesN are updated for all of them, so per-period values
            // always refer to the record just before, even when that record had no row.
            for (NowData = LastData; NowData != null; NowData = NowData.Next) {
                if (NowData.ThisData.TimesN >= m_iFrom && NowData.ThisData.TimesN <= m_iTo) {
                    cRow = this.SW_MassdataSet.Tables["SW_Table"].NewRow ();
                    this.SW_MassdataSet.Tables["SW_Table"].Rows.Add (cRow);

                    i++;

                    // Row i of the grid gets the same record as the table row just added, on the
                    // assumption that the grid keeps the table's row order.
                    m_cGridView[0, i].Tag = NowData;

                    // TimesN is padded to two digits, so 7 gives "[07] ".
                    cRow["日期"] = "[" + NowData.ThisData.TimesN.ToString ("d2") + "] " + m_cFun.GetTablesDateTime (NowData, iDateTimeType);
                    // 累计期间
                    cRow["累计时间"] = m_cFun.GetTablesTimes (NowData.ThisData.Days - LastData.ThisData.Days, m_cRpCfg, iTimesUnitType);
                    // 本期水位
                    cRow["水位"] = m_cFun.MyFloatToStr10 (NowData.ThisData.Height,
                                                  NowData.ThisData.Height / 1000,
                                                  m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpHeightUnit],
                                                  m_cRpCfg.ThisCfg.m_iRpHeightDot);
                    // 本期水位变化
                    if (NowData.ThisData.TimesN - PreTimesN == 1)
                        cRow["本期水位变化"] = m_cFun.MyFloatToStr10 (NowData.ThisData.ThisXY,
                                                              NowData.ThisData.ThisXY / 1000,
                                                              m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit],
                                                              m_cRpCfg.ThisCfg.m_iRpSettleDot);
                    else
                        cRow["本期水位变化"] = m_cFun.MyFloatToStr10 (NO_EXISTENT,
                                                              NO_EXISTENT,
                                                              m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit],
                                                              m_cRpCfg.ThisCfg.m_iRpSettleDot);
                    // 累计水位变化
                    cRow["累计水位变化"] = m_cFun.MyFloatToStr10 (NowData.ThisData.H,
                                                   (NowData.ThisData.H - LastData.ThisData.H) / 1000,
                                                   m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit],
                                                   m_cRpCfg.ThisCfg.m_iRpSettleDot);
                    // 本期水位变化速度
                    if (NowData.ThisData.TimesN - PreTimesN == 1 && (NowData.ThisData.Days - LastDay) != 0) {
                        fvUnitPir = fUnitPir[0] * NowData.ThisData.ThisXY / (NowData.ThisData.Days - LastDay);
                        cRow["本期水位变化速度"] = m_cFun.MyFloatToStr10 (fvUnitPir,
                                                                fvUnitPir / 1000,
                                                                m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit],
                                                                m_cRpCfg.ThisCfg.m_iRpSpeedDot);
                    }
                    else
                        cRow["本期水位变化速度"] = m_cFun.MyFloatToStr10 (NO_EXISTENT,
                                                              NO_EXISTENT,
                                                              m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit],
                                                              m_cRpCfg.ThisCfg.m_iRpSpeedDot);
                    // 累计水位变化速度
                    if (NowData.ThisData.Days - LastData.ThisData.Days > 0) {
                        fvUnitPir = fUnitPir[0] * (NowData.ThisData.H - LastData.ThisData.H) / (NowData.ThisData.Days - LastData.ThisData.Days);
                        cRow["累计水位变化速度"] = m_cFun.MyFloatToStr10 (fvUnitPir,
                                                              fvUnitPir / 1000,
                                                              m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit],
                                                              m_cRpCfg.ThisCfg.m_iRpSpeedDot);
                    }
                    else
                        cRow["累计水位变化速度"] = m_cFun.MyFloatToStr10 (NO_EXISTENT,
                                                              NO_EXISTENT,
                                                              m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit],
                                                              m_cRpCfg.ThisCfg.m_iRpSpeedDot);
                }

                LastDay = NowData.ThisData.Days;
                PreTimesN = NowData.ThisData.TimesN;
            }

            m_cGridView.ReadOnly = true;
        }

        /// <summary>
        /// Refills the shared table with load values for the selected tab. It uses the same
        /// baseline and range walk as the level view, fills columns 2 to 4 by index, and leaves the
        /// hidden speed columns empty.
        /// </summary>
        private void ShowLoad_PointDataDetail ()
        {
            TSettlementPointData NowData, LastData;
            DataRow cRow;
            double[] fUnitPir = new double[1];
            double fLastLoad = 0;
            int LastDay, PreTimesN;
            int i;
            TLineMapCfg TheLMC = m_cFun.GetALineMapCfg (m_pSysconfig, 15, m_iMapType);   // 读系统显示参数
            // Multiplies the second value passed to MyFloatToStr10 by -1 when the line map setting
            // m_bLoadsLineTypeOnly is set.
            double fParentheses = 1;
            if (TheLMC.ThisCfg.m_bLoadsLineTypeOnly)
                fParentheses = -1;
            int iDateTimeType = m_cFun.GetDateTimeType (m_cRpCfg, m_cTCB.BuildingTimesDate);
            int iTimeUnit = m_cFun.GetTimesUnitType (m_cRpCfg, m_cTCB.BuildingTimesDate);

            m_cGridView.ReadOnly = false;
            this.SW_MassdataSet.Tables["SW_Table"].Clear ();
            m_cGridView.TopLeftHeaderCell.Value = "行号";
            m_cGridView.Columns[0].HeaderText = "[期号] 观测日期";
            m_cGridView.Columns[1].HeaderText = "累计时间(" + m_cFun.charTimesUnit[iTimeUnit - 1] + ")";
            m_cGridView.Columns[2].HeaderText = "荷载数";
            m_cGridView.Columns[3].HeaderText = "本期增加荷载数";
            m_cGridView.Columns[4].HeaderText = "累计荷载数";

            LastDay = 0;
            PreTimesN = -1;
            LastData = m_CurrentMassPointData.PNext.Next;
            for (; LastData != null; LastData = LastData.Next) {
                LastDay = LastData.ThisData.Days;
                PreTimesN = LastData.ThisData.TimesN;
                // Tracks the previous record's load so that the per-period increase can be formed
                // as the current H minus the previous H.
                fLastLoad = LastData.ThisData.H;
                if (LastData.ThisData.TimesN >= m_iStart)
                    break;
            }
            i = -1;
            for (NowData = LastData; NowData != null; NowData = NowData.Next) {
                if (NowData.ThisData.TimesN >= m_iFrom && NowData.ThisData.TimesN <= m_iTo) {
                    cRow = this.SW_MassdataSet.Tables["SW_Table"].NewRow ();
                    this.SW_MassdataSet.Tables["SW_Table"].Rows.Add (cRow);

                    i++;

                    m_cGridView[0, i].Tag = NowData;

                    cRow["日期"] = "[" + NowData.ThisData.TimesN.ToString ("d2") + "] " + m_cFun.GetTablesDateTime (NowData, iDateTimeType);
                    // 累计期间
                    cRow["累计时间"] = m_cFun.GetTablesTimes (NowData.ThisData.Days - LastData.ThisData.Days, m_cRpCfg, iTimeUnit);
                    // 荷载数
                    cRow[2] = m_cFun.MyFloatToStr10 (NowData.ThisData.H,
                                                            fParentheses * NowData.ThisData.H,
                                                            1,
                                                            3);
                    // 本期增加荷载数
                    if (NowData.ThisData.TimesN - PreTimesN == 1)
                        cRow[3] = m_cFun.MyFloatToStr10 (NowData.ThisData.H,
                                                                fParentheses * (NowData.ThisData.H - fLastLoad),
                                                                1,
                                                                3);
                    else
                        cRow[3] = m_cFun.MyFloatToStr10 (NO_EXISTENT,
                                                                NO_EXISTENT,
                                                                1,
                                                                3);
                    // 累计荷载变化
                    cRow[4] = m_cFun.MyFloatToStr10 (NowData.ThisData.H,
                                                         fParentheses * (NowData.ThisData.H - LastData.ThisData.H),
                                                         1,
                                                         3);
                }

                // Updated for every record walked, shown or not, just like the level view.
                LastDay = NowData.ThisData.Days;
                PreTimesN = NowData.ThisData.TimesN;
                fLastLoad = NowData.ThisData.H;

            }

            m_cGridView.ReadOnly = true;
        }

        /// <summary>
        /// Releases the shared data set and the Excel instance; QuitExcel's return value replaces
        /// the stored reference.
        /// </summary>
        private void ST_PointDataDetailForm_FormClosing (object sender, FormClosingEventArgs e)
        {
            this.SW_MassdataSet.Dispose ();

            m_Excel = m_cFun.QuitExcel (m_Excel);
        }

        /// <summary>
        /// Opens the display settings dialog on m_cRpCfg. On OK, marks the project data unsaved and
        /// refills the selected tab so the new units and decimal places apply.
        /// </summary>
        private void SetDisplay_Click (object sender, EventArgs e)
        {
            TCustomIQTabDisplayForm cSTCIQTabDisplayForm = new TCustomIQTabDisplayForm (m_cRpCfg, null, 1);
            cSTCIQTabDisplayForm.ShowDialog ();
            if (cSTCIQTabDisplayForm.DialogResult == DialogResult.OK) {
                m_cSTPjsData.bSTDataSaved = false;
                tabControl1_SelectedIndexChanged (null, null);
            }
            cSTCIQTabDisplayForm.Dispose ();
        }

        /// <summary>
        /// Draws a one-based row number, two digits wide, right aligned in the row header less 4
        /// pixels, so row index 0 shows "01" and index 99 shows "100".
        /// </summary>
        private void dataGridView_ST_RowPostPaint (object sender, DataGridViewRowPostPaintEventArgs e)
        {
            Rectangle recRowHeader = new Rectangle (e.RowBounds.Location.X,
                                                    e.RowBounds.Location.Y,
                                                    m_cGridView.RowHeadersWidth - 4,
                                                    e.RowBounds.Height);
            TextRenderer.DrawText (e.Graphics,
                                   (e.RowIndex + 1).ToString ("d2"),
                                   m_cGridView.RowHeadersDefaultCellStyle.Font,
                                   recRowHeader,
                                   m_cGridView.RowHeadersDefaultCellStyle.ForeColor,
                                   TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
        }

        /// <summary>
        /// Central refresh: records the selected tab, its grid and its point data in the shared
        /// fields, then picks the fill method by tab text. Both SaveData_Click and SetDisplay_Click
        /// rely on it.
        /// </summary>
        private void tabControl1_SelectedIndexChanged (object sender, EventArgs e)
        {
            // Guards against the index -1 with no tab selected and against an index past the last
            // tab.
            if (this.tabControl1.SelectedIndex >= this.tabControl1.TabCount || this.tabControl1.SelectedIndex < 0)
                return;
            // Mono also raises it when Shown adds a tab, before that tab's Tag holds its grid.
            if (this.tabControl1.TabPages[this.tabControl1.SelectedIndex].Tag == null) return;

            m_cTabPage = this.tabControl1.TabPages[this.tabControl1.SelectedIndex];
            m_cGridView = (DataGridView)m_cTabPage.Tag;
            m_CurrentMassPointData = (TMassPointsData)m_cGridView.Tag;

            if (m_cTabPage.Text == "荷载线")
                ShowLoad_PointDataDetail ();
            else
                ShowST_PointDataDetail ();
        }

        /// <summary>
        /// Orders two cells by their values taken as Double and marks the comparison handled, so
        /// the grid's default comparison is skipped.
        /// </summary>
        private void dataGridView_ST_SortCompare (object sender, DataGridViewSortCompareEventArgs e)
        {
            double d1 = (Double)e.CellValue1;
            double d2 = (Double)e.CellValue2;

            e.SortResult = d1.CompareTo (d2);
            e.Handled = true;
        }
    }
}
