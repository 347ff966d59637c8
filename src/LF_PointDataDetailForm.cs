/*
 * Shows one crack point's observation history in a grid and can export it to Excel. After the form
 * is shown, ShowST_PointDataDetail walks the point's linked list of observations and takes the
 * node for period m_iStart as the baseline. It adds a row for each node whose period lies between
 * m_iFrom and m_iTo: per-period values are computed against the preceding node and cumulative
 * values against the baseline. Column units and decimals come from the report configuration
 * fetched in the constructor, and the settings menu edits that configuration and rebuilds the
 * table. The Excel instance opened by the export is kept in a field and quit when the form closes.
 */
using Excel = Microsoft.Office.Interop.Excel;
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;

namespace Settlement10x
{
    //变形点原始绘图数据对话框类
    public class LF_PointDataDetailForm :Form
    {
        //控件
        private System.ComponentModel.IContainer components = null;
        private System.Data.DataSet LF_dataSet;
        private System.Data.DataTable dataTable1;
        private System.Data.DataColumn dataColumn1;
        private System.Data.DataColumn dataColumn2;
        private System.Data.DataColumn dataColumn3;
        private System.Data.DataColumn dataColumn4;
        private System.Data.DataColumn dataColumn5;
        private System.Data.DataColumn dataColumn6;
        private System.Data.DataColumn dataColumn7;
        private System.Windows.Forms.DataGridView dataGridView_LF;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem SaveData;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.ToolStripMenuItem SetDisplay;
        private System.Windows.Forms.DataGridViewTextBoxColumn 日期DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 累计时间DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 裂缝宽度DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 本期裂缝变化DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 累计裂缝变化DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 本期裂缝变化速度DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 累计裂缝变化速度DataGridViewTextBoxColumn;

        //参数
        public string m_cDataFileName;                      //数据文件名
        /// <summary>
        /// Worksheet name passed to GetSheet; like m_cDataFileName, the caller sets it and only the
        /// export reads it.
        /// </summary>
        public string m_cSheetName;                         //表格名称
        /// <summary>
        /// Kept in a field so the same instance is passed back to GetExcel on a later export and to
        /// QuitExcel in FormClosing.
        /// </summary>
        private Excel.Application m_Excel = null;           //EXCEL
        private Excel.Workbook m_ExcelBook = null;          //EXCEL章
        public TSettlementPointData m_pPointData;           //裂缝点数据
        public SysConfig m_pSysconfig;                      //系统参数
        public TSettlementData m_cSTPjsData = null;         //地表点数据
        private SysCfgRP m_cRpCfg = null;                   //报表格式设置
        private TFunctions m_cFun = new TFunctions();       //函数类
        public int m_iMapType;                              //绘图类型
        private Building m_cTCB;                            //楼
        /// <summary>
        /// Period number of the baseline observation: cumulative time, change and speed in every
        /// row are measured from this node, while m_iFrom and m_iTo only decide which nodes get a
        /// row.
        /// </summary>
        private int m_iStart;                               //起始观测期
        private int m_iFrom;                                //起始观测期
        private int m_iTo;                                  //终止观测期

        //构造函数
        public LF_PointDataDetailForm(TSettlementData cSTPjsData, Building cTCB, SysConfig pSysconfig, 
            TSettlementPointData pPointData, int iMapType, int iStart,int iFrom,int iTo)
        {
            m_cSTPjsData = cSTPjsData;
            m_pSysconfig = pSysconfig;
            m_pPointData = pPointData;
            m_cTCB = cTCB;
            m_iMapType = iMapType;
            m_iStart = iStart;
            m_iFrom = iFrom;
            m_iTo = iTo;
            // The report format settings are read before InitializeComponent and later edited in
            // place by the display settings dialog; the grid itself is filled only when the form
            // is shown.
            m_cRpCfg = m_cFun.GetRpSysConfig(m_pSysconfig, 16, 0);
            InitializeComponent();
        }

        //释放资源
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //初始化控件
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle headerStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LF_PointDataDetailForm));
            this.LF_dataSet = new System.Data.DataSet();
            this.dataTable1 = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dataColumn3 = new System.Data.DataColumn();
            this.dataColumn4 = new System.Data.DataColumn();
            this.dataColumn5 = new System.Data.DataColumn();
            this.dataColumn6 = new System.Data.DataColumn();
            this.dataColumn7 = new System.Data.DataColumn();
            this.dataGridView_LF = new System.Windows.Forms.DataGridView();
            this.日期DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.累计时间DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.裂缝宽度DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.本期裂缝变化DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.累计裂缝变化DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.本期裂缝变化速度DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.累计裂缝变化速度DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SaveData = new System.Windows.Forms.ToolStripMenuItem();
            this.SetDisplay = new System.Windows.Forms.ToolStripMenuItem();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.LF_dataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_LF)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // LF_dataSet
            // 
            this.LF_dataSet.DataSetName = "NewDataSet";
            this.LF_dataSet.Tables.AddRange(new System.Data.DataTable[] {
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
            this.dataTable1.TableName = "LF_Table";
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
            this.dataColumn3.ColumnName = "裂缝宽度";
            // 
            // dataColumn4
            // 
            this.dataColumn4.Caption = "本期裂缝变化";
            this.dataColumn4.ColumnName = "本期裂缝变化";
            // 
            // dataColumn5
            // 
            this.dataColumn5.ColumnName = "累计裂缝变化";
            // 
            // dataColumn6
            // 
            this.dataColumn6.Caption = "本期裂缝变化速度";
            this.dataColumn6.ColumnName = "本期裂缝变化速度";
            // 
            // dataColumn7
            // 
            this.dataColumn7.Caption = "累计裂缝变化速度";
            this.dataColumn7.ColumnName = "累计裂缝变化速度";
            // 
            // dataGridView_LF
            // 
            this.dataGridView_LF.AllowUserToAddRows = false;
            this.dataGridView_LF.AllowUserToDeleteRows = false;
            this.dataGridView_LF.AllowUserToResizeRows = false;
            this.dataGridView_LF.AutoGenerateColumns = false;
            this.dataGridView_LF.BackgroundColor = System.Drawing.Color.LightCyan;
            this.dataGridView_LF.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            headerStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            headerStyle.BackColor = System.Drawing.SystemColors.Control;
            headerStyle.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            headerStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            headerStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            headerStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            headerStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView_LF.ColumnHeadersDefaultCellStyle = headerStyle;
            this.dataGridView_LF.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_LF.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.日期DataGridViewTextBoxColumn,
            this.累计时间DataGridViewTextBoxColumn,
            this.裂缝宽度DataGridViewTextBoxColumn,
            this.本期裂缝变化DataGridViewTextBoxColumn,
            this.累计裂缝变化DataGridViewTextBoxColumn,
            this.本期裂缝变化速度DataGridViewTextBoxColumn,
            this.累计裂缝变化速度DataGridViewTextBoxColumn});
            this.dataGridView_LF.ContextMenuStrip = this.contextMenuStrip1;
            this.dataGridView_LF.DataMember = "LF_Table";
            this.dataGridView_LF.DataSource = this.LF_dataSet;
            this.dataGridView_LF.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView_LF.Location = new System.Drawing.Point(0, 0);
            this.dataGridView_LF.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dataGridView_LF.Name = "dataGridView_LF";
            this.dataGridView_LF.RowHeadersWidth = 50;
            this.dataGridView_LF.RowTemplate.Height = 23;
            this.dataGridView_LF.Size = new System.Drawing.Size(744, 595);
            this.dataGridView_LF.TabIndex = 0;
            this.dataGridView_LF.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.dataGridView_ST_RowPostPaint);
            this.dataGridView_LF.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.dataGridView_ST_SortCompare);
            // 
            // 日期DataGridViewTextBoxColumn
            // 
            this.日期DataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.日期DataGridViewTextBoxColumn.DataPropertyName = "日期";
            this.日期DataGridViewTextBoxColumn.HeaderText = "日期";
            this.日期DataGridViewTextBoxColumn.Name = "日期DataGridViewTextBoxColumn";
            this.日期DataGridViewTextBoxColumn.Width = 53;
            // 
            // 累计时间DataGridViewTextBoxColumn
            // 
            this.累计时间DataGridViewTextBoxColumn.DataPropertyName = "累计时间";
            this.累计时间DataGridViewTextBoxColumn.FillWeight = 70F;
            this.累计时间DataGridViewTextBoxColumn.HeaderText = "累计时间";
            this.累计时间DataGridViewTextBoxColumn.Name = "累计时间DataGridViewTextBoxColumn";
            this.累计时间DataGridViewTextBoxColumn.Width = 70;
            // 
            // 裂缝宽度DataGridViewTextBoxColumn
            // 
            this.裂缝宽度DataGridViewTextBoxColumn.DataPropertyName = "裂缝宽度";
            this.裂缝宽度DataGridViewTextBoxColumn.FillWeight = 70F;
            this.裂缝宽度DataGridViewTextBoxColumn.HeaderText = "裂缝宽度";
            this.裂缝宽度DataGridViewTextBoxColumn.Name = "裂缝宽度DataGridViewTextBoxColumn";
            this.裂缝宽度DataGridViewTextBoxColumn.Width = 70;
            // 
            // 本期裂缝变化DataGridViewTextBoxColumn
            // 
            this.本期裂缝变化DataGridViewTextBoxColumn.DataPropertyName = "本期裂缝变化";
            this.本期裂缝变化DataGridViewTextBoxColumn.HeaderText = "本期裂缝变化";
            this.本期裂缝变化DataGridViewTextBoxColumn.Name = "本期裂缝变化DataGridViewTextBoxColumn";
            // 
            // 累计裂缝变化DataGridViewTextBoxColumn
            // 
            this.累计裂缝变化DataGridViewTextBoxColumn.DataPropertyName = "累计裂缝变化";
            this.累计裂缝变化DataGridViewTextBoxColumn.HeaderText = "累计裂缝变化";
            this.累计裂缝变化DataGridViewTextBoxColumn.Name = "累计裂缝变化DataGridViewTextBoxColumn";
            // 
            // 本期裂缝变化速度DataGridViewTextBoxColumn
            // 
            this.本期裂缝变化速度DataGridViewTextBoxColumn.DataPropertyName = "本期裂缝变化速度";
            this.本期裂缝变化速度DataGridViewTextBoxColumn.HeaderText = "本期裂缝变化速度";
            this.本期裂缝变化速度DataGridViewTextBoxColumn.Name = "本期裂缝变化速度DataGridViewTextBoxColumn";
            // 
            // 累计裂缝变化速度DataGridViewTextBoxColumn
            // 
            this.累计裂缝变化速度DataGridViewTextBoxColumn.DataPropertyName = "累计裂缝变化速度";
            this.累计裂缝变化速度DataGridViewTextBoxColumn.HeaderText = "累计裂缝变化速度";
            this.累计裂缝变化速度DataGridViewTextBoxColumn.Name = "累计裂缝变化速度DataGridViewTextBoxColumn";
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
            // LF_PointDataDetailForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(744, 595);
            this.Controls.Add(this.dataGridView_LF);
            this.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MinimizeBox = false;
            this.Name = "LF_PointDataDetailForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "裂缝点原始绘图数据";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ST_PointDataDetailForm_FormClosing);
            this.Shown += new System.EventHandler(this.ST_PointDataDetailForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.LF_dataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_LF)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        //点击“保存为Excel(*.xls)格式”菜单项
        private void SaveData_Click(object sender, EventArgs e)
        {
            saveFileDialog1.DefaultExt = "xls";
            saveFileDialog1.Filter = "Excel文件(*.xls)|*.xls";
            saveFileDialog1.Title = "保存" + m_cDataFileName;
            saveFileDialog1.FileName = m_cDataFileName;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // Returns without writing anything if no Excel instance is available.
                m_Excel = m_cFun.GetExcel(m_Excel);
                if (m_Excel == null) return;
                m_ExcelBook = m_cFun.GetBooks(m_Excel, saveFileDialog1.FileName);
                Excel.Worksheet m_ExcelSheet = m_cFun.GetSheet(m_ExcelBook, m_cSheetName);
                // Title, column headers and data rows are written with the last position argument
                // rising 1, 2, 3, so they follow one another; the data cover all grid columns and
                // all RowCount rows starting at index 0.
                m_cFun.SetSheetTitel(dataGridView_LF, 0, dataGridView_LF.ColumnCount, m_cDataFileName,
                    m_ExcelSheet, 1, 1, false, Excel.XlHAlign.xlHAlignCenter);
                m_cFun.SetSheetHeader(dataGridView_LF, 0, dataGridView_LF.ColumnCount,
                    m_ExcelSheet, 1, 2, false);
                m_cFun.SetSheetCells(dataGridView_LF, 0, dataGridView_LF.ColumnCount,
                    0, dataGridView_LF.RowCount, m_ExcelSheet, 1, 3, false, 0);
                m_cFun.BookSaveAs(saveFileDialog1.FileName, m_ExcelBook);
                // The workbook is saved first, and only then is Excel made visible so the user
                // sees the exported file.
                m_Excel.Visible = true;
            }
        }

        //显示后刷新
        private void ST_PointDataDetailForm_Shown(object sender, EventArgs e)
        {
            // Rows are filled on Shown rather than in the constructor, so the grid and its columns
            // already exist when rows are added.
            ShowST_PointDataDetail();
        }

        //显示沉降点原始绘图数据
        private void ShowST_PointDataDetail()
        {
            TSettlementPointData pPointData;        //裂缝点数据
            DataRow dr;
            // One-element array that GetSpeedUnit fills with the multiplier applied to every speed
            // below; it stays 0 if m_iMapType is not 0, 1 or 2.
            double[] dSpeedUnit = new double[1];    //单位
            double tmpVar;
            string s;
            int iDay = 0;
            int iTimesN = -1;
            int iNumber;                            //行数
            int iGetNumber = m_cFun.GetDateTimeType(m_cRpCfg, m_cTCB.BuildingTimesDate);
            int iGetNumbers = m_cFun.GetTimesUnitType(m_cRpCfg, m_cTCB.BuildingTimesDate);

            //显示数据
            dataGridView_LF.ReadOnly = false;
            LF_dataSet.Tables["LF_Table"].Clear();   //清除表格
            dataGridView_LF.TopLeftHeaderCell.Value = "行号";
            dataGridView_LF.Columns[0].HeaderText = "[期号] 观测日期";
            // Indexes charTimesUnit with iGetNumbers - 1, so GetTimesUnitType is expected to
            // return at least 1.
            dataGridView_LF.Columns[1].HeaderText = "累计时间(" + m_cFun.charTimesUnit[iGetNumbers-1] + ")";
            // Only the column headings depend on the map type: 0 labels crack width and change, 1
            // height and settlement difference, and 2 average crack width. The row values are
            // computed the same way in every case.
            switch (m_iMapType)
            {
                case 0:
                    dataGridView_LF.Columns[2].HeaderText = "裂缝宽度(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpHeightUnit] + ")";
                    dataGridView_LF.Columns[3].HeaderText = "本期裂缝变化(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                    dataGridView_LF.Columns[4].HeaderText = "累计裂缝变化(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                    s = m_cFun.GetSpeedUnit(m_cRpCfg.ThisCfg.m_iRpSpeedUnit, m_cRpCfg.ThisCfg.m_iRpSettleUnit, dSpeedUnit);
                    dataGridView_LF.Columns[5].HeaderText = "本期裂缝变化速度(" + s + ")";
                    dataGridView_LF.Columns[6].HeaderText = "累计裂缝变化速度(" + s + ")";
                    break;
                case 1:
                    dataGridView_LF.Columns[2].HeaderText = "高  差(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpHeightUnit] + ")";
                    dataGridView_LF.Columns[3].HeaderText = "本期沉降差(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                    dataGridView_LF.Columns[4].HeaderText = "累计沉降差(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                    s = m_cFun.GetSpeedUnit(m_cRpCfg.ThisCfg.m_iRpSpeedUnit, m_cRpCfg.ThisCfg.m_iRpSettleUnit, dSpeedUnit);
                    dataGridView_LF.Columns[5].HeaderText = "本期沉降差速度(" + s + ")";
                    dataGridView_LF.Columns[6].HeaderText = "累计沉降差速度(" + s + ")";
                    break;
                case 2:
                    dataGridView_LF.Columns[2].HeaderText = "平均裂缝宽度(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpHeightUnit] + ")";
                    dataGridView_LF.Columns[3].HeaderText = "本期平均裂缝变化(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                    dataGridView_LF.Columns[4].HeaderText = "平均累计裂缝变化(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                    s = m_cFun.GetSpeedUnit(m_cRpCfg.ThisCfg.m_iRpSpeedUnit, m_cRpCfg.ThisCfg.m_iRpSettleUnit, dSpeedUnit);
                    dataGridView_LF.Columns[5].HeaderText = "本期平均裂缝变化速度(" + s + ")";
                    dataGridView_LF.Columns[6].HeaderText = "平均累计裂缝变化速度(" + s + ")";
                    break;
            }
            iNumber = -1;
            iDay = 0;
            iTimesN = -1;
            // The walk starts at Next, not at m_pPointData itself. iDay and iTimesN are taken
            // before the match test, so after the break they equal the baseline node's own day and
            // period. If no node has period m_iStart, pPointData ends as null and the table stays
            // empty.
            pPointData = m_pPointData.Next;
            while (pPointData != null)
            {
                iDay = pPointData.ThisData.Days;
                iTimesN = pPointData.ThisData.TimesN;
                if (pPointData.ThisData.TimesN == m_iStart)
                {
                    break;
                }
                pPointData = pPointData.Next;
            }
            // Starts at the baseline rather than the list head, so periods before m_iStart never
            // produce rows, even if they fall between m_iFrom and m_iTo.
            TSettlementPointData pExplain1 = pPointData;
            while (pExplain1 != null)
            {
                if (pExplain1.ThisData.TimesN >= m_iFrom && pExplain1.ThisData.TimesN <= m_iTo)
                {
                    dr = LF_dataSet.Tables["LF_Table"].NewRow();
                    LF_dataSet.Tables["LF_Table"].Rows.Add(dr);
                    iNumber++;
                    // Through the data binding, the new DataRow already appears as grid row
                    // iNumber, so the observation node can be attached to that row's first cell as
                    // its Tag; iNumber starts at -1 and counts the rows added.
                    dataGridView_LF[0, iNumber].Tag = pExplain1;
                    dr[0] = "[" + pExplain1.ThisData.TimesN.ToString("d2") + "] "+m_cFun.GetTablesDateTime(pExplain1, iGetNumber);
                    // Cumulative time is measured from the baseline's Days, so the baseline row
                    // passes a difference of 0.
                    dr[1] = m_cFun.GetTablesTimes(pExplain1.ThisData.Days - pPointData.ThisData.Days, m_cRpCfg, iGetNumbers); 
                    dr[2] = m_cFun.MyFloatToStr10(pExplain1.ThisData.Height, pExplain1.ThisData.Height / 1000.0,
                        m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpHeightUnit], m_cRpCfg.ThisCfg.m_iRpHeightDot);
                    // Per-period change is shown only if this node directly follows the previous
                    // one in period number. For the baseline row the difference is 0, and for a
                    // gap (period 4 followed by 6) it is 2, so in both cases the sentinel
                    // 99999999.0 is passed instead.
                    if (pExplain1.ThisData.TimesN - iTimesN == 1)
                        //本期沉降
                        dr[3] = m_cFun.MyFloatToStr10(pExplain1.ThisData.ThisXY, pExplain1.ThisData.ThisXY / 1000.0,
                            m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit],
                            m_cRpCfg.ThisCfg.m_iRpSettleDot);
                    else dr[3] = m_cFun.MyFloatToStr10(99999999.0, 99999999.0,
                        m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSettleDot);
                    //累计沉降
                    dr[4] = m_cFun.MyFloatToStr10(pExplain1.ThisData.H, (pExplain1.ThisData.H - pPointData.ThisData.H) / 1000.0,
                        m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit],
                        m_cRpCfg.ThisCfg.m_iRpSettleDot);
                    //本期沉降速度
                    if (pExplain1.ThisData.TimesN - iTimesN == 1 && (pExplain1.ThisData.Days - iDay) != 0)
                    {
                        // Example: previous node on day 10, this node on day 17, ThisXY 2.0 and a
                        // unit factor of 1 give 2.0 / 7 ≈ 0.286. The nonzero day test above
                        // prevents division by zero when two periods share a date.
                        tmpVar = dSpeedUnit[0] * pExplain1.ThisData.ThisXY / (pExplain1.ThisData.Days - iDay);
                        dr[5]= m_cFun.MyFloatToStr10(tmpVar, tmpVar / 1000,
                            m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSpeedDot);
                    }
                    else dr[5] = m_cFun.MyFloatToStr10(99999999.0, 99999999.0,
                        m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSpeedDot);
                    //累计沉降速度
                    if (pExplain1.ThisData.Days - pPointData.ThisData.Days > 0)
                    {
                        // Average rate since the baseline: H 5.0 against a baseline H of 2.0 over
                        // 14 days gives 3.0 / 14 ≈ 0.214 times the unit factor. The baseline row
                        // has a day difference of 0 and gets the sentinel.
                        tmpVar = dSpeedUnit[0] * (pExplain1.ThisData.H - pPointData.ThisData.H) / (pExplain1.ThisData.Days - pPointData.ThisData.Days);
                        dr[6]=m_cFun.MyFloatToStr10(tmpVar,tmpVar/1000,
                            m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit],
                            m_cRpCfg.ThisCfg.m_iRpSpeedDot);
                    }
                    else dr[6] = m_cFun.MyFloatToStr10(99999999.0, 99999999.0,
                        m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSpeedDot);
                }
                // These are updated for every node, inside the range or not, so iDay and iTimesN
                // always describe the node directly before the next one examined.
                iDay = pExplain1.ThisData.Days;
                iTimesN = pExplain1.ThisData.TimesN;
                pExplain1 = pExplain1.Next;
            }
            dataGridView_LF.ReadOnly = true;
        }

        //关闭
        private void ST_PointDataDetailForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Releases the data set and quits any Excel instance the export opened; the value
            // returned by QuitExcel replaces the field.
            LF_dataSet.Dispose();
            m_Excel = m_cFun.QuitExcel(m_Excel);
        }

        //点击“设置显示属性”菜单项
        private void SetDisplay_Click(object sender, EventArgs e)
        {
            TCustomIQTabDisplayForm sdfm = new TCustomIQTabDisplayForm(m_cRpCfg, null, 1);
            sdfm.ShowDialog();
            // The dialog edits m_cRpCfg. On OK, the shared settlement data is marked as unsaved
            // and the table is rebuilt with the new units and decimals.
            if (sdfm.DialogResult == DialogResult.OK)
            {
                m_cSTPjsData.bSTDataSaved = false;
                ShowST_PointDataDetail();
            }
            sdfm.Dispose();
        }

        //绘制行首行号
        private void dataGridView_ST_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            // Row headers are otherwise blank, so the row number is drawn here: 1-based, at least
            // two digits, right-aligned, and kept 4 pixels inside the header's right edge.
            Rectangle rectangle = new Rectangle(e.RowBounds.Location.X, e.RowBounds.Location.Y,
            dataGridView_LF.RowHeadersWidth - 4, e.RowBounds.Height);
            TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString("d2"),
            dataGridView_LF.RowHeadersDefaultCellStyle.Font,
            rectangle, dataGridView_LF.RowHeadersDefaultCellStyle.ForeColor,
            TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
        }

        //数字排序比较
        private void dataGridView_ST_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            // Both cell values are unboxed as double and compared numerically, and setting Handled
            // makes the grid use this result.
            double d1 = (double)e.CellValue1;
            double d2 = (double)e.CellValue2;
            e.SortResult = d1.CompareTo(d2);
            e.Handled = true; //处理完毕，不需要进行处理
        }
    }
}
