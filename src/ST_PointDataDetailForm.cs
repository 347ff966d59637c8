/*
 * Shows, in a read-only grid, the per-period observation data behind one settlement point's plot,
 * and can export that grid to an Excel workbook. The constructor stores the point's linked list,
 * the period bounds and a report configuration. The table is filled when the form is shown, and
 * again after the display-settings dialog returns OK. Rows go into a DataTable the grid is bound
 * to, and the first cell of each row keeps its list node in Tag. The Excel application is kept in
 * a field across exports and is quit when the form closes.
 */
using Excel = Microsoft.Office.Interop.Excel;
namespace Settlement10x
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    public class ST_PointDataDetailForm : Form
    {
        /// <summary>
        /// Public and not assigned in this class; SaveData_Click uses it for the dialog title, the
        /// default file name and the text passed to SetSheetTitel.
        /// </summary>
        public string m_cDataFileName;
        /// <summary>
        /// Public and not assigned here; it names the worksheet requested from GetSheet on export.
        /// </summary>
        public string m_cSheetName;
        /// <summary>
        /// Its bSTDataSaved flag is cleared whenever the display settings change.
        /// </summary>
        public TSettlementData m_cSTPjsData = null;
        private System.Windows.Forms.DataGridViewTextBoxColumn 本期沉降DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 本期沉降速度DataGridViewTextBoxColumn;
        /// <summary>
        /// Only its BuildingTimesDate is read, to choose the date format and the time unit.
        /// </summary>
        private Building m_cTCB;
        private TFunctions m_cFun = new TFunctions();
        /// <summary>
        /// Held across exports so that GetExcel is given the previous instance; QuitExcel's return
        /// replaces it on closing.
        /// </summary>
        private Excel.Application m_Excel = null;
        private Excel.Workbook m_ExcelBook = null;
        /// <summary>
        /// m_iFrom..m_iTo, inclusive, limit which period numbers (TimesN) get a row, while m_iStart
        /// picks the base period that all cumulative values are measured from.
        /// </summary>
        private int m_iFrom;
        /// <summary>
        /// Chooses the header wording for columns 2 to 6 (0, 1 or 2); any other value leaves the
        /// designer headers in place.
        /// </summary>
        public int m_iMapType;
        private int m_iStart;
        private int m_iTo;
        /// <summary>
        /// Report configuration from GetRpSysConfig; it supplies units and decimal places, and
        /// SetDisplay edits it.
        /// </summary>
        private SysCfgRP m_cRpCfg = null;
        public SysConfig m_pSysconfig;
        /// <summary>
        /// Head of the list walked in ShowST_PointDataDetail; the walk starts at its Next, so this
        /// node never gets a row of its own.
        /// </summary>
        public TSettlementPointData m_pPointData;
        private System.Windows.Forms.DataGridViewTextBoxColumn 日期DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 累计沉降DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 累计沉降速度DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 累计时间DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 高程DataGridViewTextBoxColumn;
        private IContainer components = null;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.DataGridView dataGridView_ST;
        private System.Data.DataColumn dataColumn1;
        private System.Data.DataColumn dataColumn2;
        private System.Data.DataColumn dataColumn3;
        private System.Data.DataColumn dataColumn4;
        private System.Data.DataColumn dataColumn5;
        private System.Data.DataColumn dataColumn6;
        private System.Data.DataColumn dataColumn7;
        private System.Data.DataTable dataTable1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Data.DataSet ST_dataSet;
        private System.Windows.Forms.ToolStripMenuItem SaveData;
        private System.Windows.Forms.ToolStripMenuItem SetDisplay;

        /// <summary>
        /// Reads the configuration before InitializeComponent builds the controls; no data is
        /// loaded here.
        /// </summary>
        public ST_PointDataDetailForm(TSettlementData cSTPjsData, Building cTCB, SysConfig pSysconfig, TSettlementPointData pPointData, int iMapType, int iStart, int iFrom, int iTo)
        {
            this.m_cSTPjsData = cSTPjsData;
            this.m_pSysconfig = pSysconfig;
            this.m_pPointData = pPointData;
            this.m_cTCB = cTCB;
            this.m_iMapType = iMapType;
            this.m_iStart = iStart;
            this.m_iFrom = iFrom;
            this.m_iTo = iTo;
            this.m_cRpCfg = this.m_cFun.GetRpSysConfig(this.m_pSysconfig, 13, 0);
            this.InitializeComponent();
        }

        /// <summary>
        /// Paints a one-based row number into the row header, right-aligned and centred vertically,
        /// padded to two digits: index 0 shows "01" and index 99 shows "100". The drawing area is 4
        /// pixels narrower than the header.
        /// </summary>
        private void dataGridView_ST_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            Rectangle rectangle = new Rectangle(e.RowBounds.Location.X, e.RowBounds.Location.Y, this.dataGridView_ST.RowHeadersWidth - 4, e.RowBounds.Height);
            TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString("d2"), this.dataGridView_ST.RowHeadersDefaultCellStyle.Font, rectangle, this.dataGridView_ST.RowHeadersDefaultCellStyle.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
        }

        /// <summary>
        /// Replaces the grid's default comparison: both cell values are unboxed as double and
        /// compared numerically, and Handled makes the grid use this result. Column 1 is set
        /// NotSortable, so sorting never starts from it.
        /// </summary>
        private void dataGridView_ST_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            double num = (double) e.CellValue1;
            double num2 = (double) e.CellValue2;
            e.SortResult = num.CompareTo(num2);
            e.Handled = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AutoGenerateColumns is off, and the seven grid columns bind to the ST_Table columns
        /// through DataPropertyName by name. Renaming a DataColumn without its grid column breaks
        /// that column's binding. ShowST_PointDataDetail overwrites the header text set here for
        /// map types 0 to 2.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            ComponentResourceManager manager = new ComponentResourceManager(typeof(ST_PointDataDetailForm));
            this.ST_dataSet = new System.Data.DataSet();
            this.dataTable1 = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dataColumn3 = new System.Data.DataColumn();
            this.dataColumn4 = new System.Data.DataColumn();
            this.dataColumn5 = new System.Data.DataColumn();
            this.dataColumn6 = new System.Data.DataColumn();
            this.dataColumn7 = new System.Data.DataColumn();
            this.dataGridView_ST = new System.Windows.Forms.DataGridView();
            this.日期DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.累计时间DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.高程DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.本期沉降DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.累计沉降DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.本期沉降速度DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.累计沉降速度DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SaveData = new System.Windows.Forms.ToolStripMenuItem();
            this.SetDisplay = new System.Windows.Forms.ToolStripMenuItem();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            ((ISupportInitialize) this.ST_dataSet).BeginInit();
            ((ISupportInitialize) this.dataTable1).BeginInit();
            ((ISupportInitialize) this.dataGridView_ST).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            base.SuspendLayout();
            this.ST_dataSet.DataSetName = "NewDataSet";
            this.ST_dataSet.Tables.AddRange(new System.Data.DataTable[] { this.dataTable1 });
            this.dataTable1.Columns.AddRange(new System.Data.DataColumn[] { this.dataColumn1, this.dataColumn2, this.dataColumn3, this.dataColumn4, this.dataColumn5, this.dataColumn6, this.dataColumn7 });
            this.dataTable1.TableName = "ST_Table";
            this.dataColumn1.ColumnName = "日期";
            this.dataColumn2.ColumnName = "累计时间";
            this.dataColumn3.ColumnName = "高程";
            this.dataColumn4.ColumnName = "本期沉降";
            this.dataColumn5.ColumnName = "累计沉降";
            this.dataColumn6.Caption = "本期沉降速度";
            this.dataColumn6.ColumnName = "本期沉降速度";
            this.dataColumn7.ColumnName = "累计沉降速度";
            this.dataGridView_ST.AllowUserToAddRows = false;
            this.dataGridView_ST.AllowUserToDeleteRows = false;
            this.dataGridView_ST.AllowUserToResizeRows = false;
            this.dataGridView_ST.AutoGenerateColumns = false;
            this.dataGridView_ST.BackgroundColor = Color.LightCyan;
            this.dataGridView_ST.BorderStyle = BorderStyle.Fixed3D;
            style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            style.BackColor = SystemColors.Control;
            style.Font = new Font("Microsoft YaHei", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            style.ForeColor = SystemColors.WindowText;
            style.SelectionBackColor = SystemColors.Highlight;
            style.SelectionForeColor = SystemColors.HighlightText;
            style.WrapMode = DataGridViewTriState.True;
            this.dataGridView_ST.ColumnHeadersDefaultCellStyle = style;
            this.dataGridView_ST.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_ST.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.日期DataGridViewTextBoxColumn, this.累计时间DataGridViewTextBoxColumn, this.高程DataGridViewTextBoxColumn, this.本期沉降DataGridViewTextBoxColumn, this.累计沉降DataGridViewTextBoxColumn, this.本期沉降速度DataGridViewTextBoxColumn, this.累计沉降速度DataGridViewTextBoxColumn });
            this.dataGridView_ST.ContextMenuStrip = this.contextMenuStrip1;
            this.dataGridView_ST.DataMember = "ST_Table";
            this.dataGridView_ST.DataSource = this.ST_dataSet;
            this.dataGridView_ST.Dock = DockStyle.Fill;
            this.dataGridView_ST.Location = new Point(0, 0);
            this.dataGridView_ST.Margin = new Padding(3, 4, 3, 4);
            this.dataGridView_ST.Name = "dataGridView_ST";
            this.dataGridView_ST.RowHeadersWidth = 50;
            this.dataGridView_ST.RowTemplate.Height = 0x17;
            this.dataGridView_ST.Size = new Size(740, 401);
            this.dataGridView_ST.TabIndex = 0;
            this.dataGridView_ST.RowPostPaint += new DataGridViewRowPostPaintEventHandler(this.dataGridView_ST_RowPostPaint);
            this.dataGridView_ST.SortCompare += new DataGridViewSortCompareEventHandler(this.dataGridView_ST_SortCompare);
            this.日期DataGridViewTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.日期DataGridViewTextBoxColumn.DataPropertyName = "日期";
            this.日期DataGridViewTextBoxColumn.HeaderText = "日期";
            this.日期DataGridViewTextBoxColumn.Name = "日期DataGridViewTextBoxColumn";
            this.日期DataGridViewTextBoxColumn.Width = 0x39;
            this.累计时间DataGridViewTextBoxColumn.DataPropertyName = "累计时间";
            this.累计时间DataGridViewTextBoxColumn.FillWeight = 70f;
            this.累计时间DataGridViewTextBoxColumn.HeaderText = "累计时间";
            this.累计时间DataGridViewTextBoxColumn.Name = "累计时间DataGridViewTextBoxColumn";
            this.累计时间DataGridViewTextBoxColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.累计时间DataGridViewTextBoxColumn.Width = 70;
            this.高程DataGridViewTextBoxColumn.DataPropertyName = "高程";
            this.高程DataGridViewTextBoxColumn.HeaderText = "高程";
            this.高程DataGridViewTextBoxColumn.Name = "高程DataGridViewTextBoxColumn";
            this.本期沉降DataGridViewTextBoxColumn.DataPropertyName = "本期沉降";
            this.本期沉降DataGridViewTextBoxColumn.HeaderText = "本期沉降";
            this.本期沉降DataGridViewTextBoxColumn.Name = "本期沉降DataGridViewTextBoxColumn";
            this.累计沉降DataGridViewTextBoxColumn.DataPropertyName = "累计沉降";
            this.累计沉降DataGridViewTextBoxColumn.HeaderText = "累计沉降";
            this.累计沉降DataGridViewTextBoxColumn.Name = "累计沉降DataGridViewTextBoxColumn";
            this.本期沉降速度DataGridViewTextBoxColumn.DataPropertyName = "本期沉降速度";
            this.本期沉降速度DataGridViewTextBoxColumn.HeaderText = "本期沉降速度";
            this.本期沉降速度DataGridViewTextBoxColumn.Name = "本期沉降速度DataGridViewTextBoxColumn";
            this.累计沉降速度DataGridViewTextBoxColumn.DataPropertyName = "累计沉降速度";
            this.累计沉降速度DataGridViewTextBoxColumn.HeaderText = "累计沉降速度";
            this.累计沉降速度DataGridViewTextBoxColumn.Name = "累计沉降速度DataGridViewTextBoxColumn";
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] { this.SaveData, this.SetDisplay });
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new Size(0xc5, 70);
            this.SaveData.Name = "SaveData";
            this.SaveData.Size = new Size(0xc4, 0x16);
            this.SaveData.Text = "保存为Excel(*.xls)格式";
            this.SaveData.Click += new EventHandler(this.SaveData_Click);
            this.SetDisplay.Name = "SetDisplay";
            this.SetDisplay.Size = new Size(0xc4, 0x16);
            this.SetDisplay.Text = "设置显示属性";
            this.SetDisplay.Click += new EventHandler(this.SetDisplay_Click);
            this.AutoScaleDimensions = new SizeF(7f, 17f);
            this.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(740, 401);
            base.Controls.Add(this.dataGridView_ST);
            this.Font = new Font("Microsoft YaHei", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            base.Icon = (Icon) manager.GetObject("$this.Icon");
            base.Margin = new Padding(3, 4, 3, 4);
            base.MinimizeBox = false;
            base.Name = "ST_PointDataDetailForm";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "沉降点原始绘图数据";
            base.FormClosing += new FormClosingEventHandler(this.ST_PointDataDetailForm_FormClosing);
            base.Shown += new EventHandler(this.ST_PointDataDetailForm_Shown);
            ((ISupportInitialize) this.ST_dataSet).EndInit();
            ((ISupportInitialize) this.dataTable1).EndInit();
            ((ISupportInitialize) this.dataGridView_ST).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Exports what the grid currently shows: SetSheetTitel, then the column headers, then
        /// every row across all columns. The workbook is then saved under the chosen path and Excel
        /// is made visible. Nothing is written if the dialog is cancelled.
        /// </summary>
        private void SaveData_Click(object sender, EventArgs e)
        {
            this.saveFileDialog1.DefaultExt = "xls";
            this.saveFileDialog1.Filter = "Excel文件(*.xls)|*.xls";
            this.saveFileDialog1.Title = "保存" + this.m_cDataFileName;
            this.saveFileDialog1.FileName = this.m_cDataFileName;
            if (this.saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // A null result from GetExcel skips the whole export.
                this.m_Excel = this.m_cFun.GetExcel(this.m_Excel);
                if (this.m_Excel != null)
                {
                    this.m_ExcelBook = this.m_cFun.GetBooks(this.m_Excel, this.saveFileDialog1.FileName);
                    Excel.Worksheet pSheet = this.m_cFun.GetSheet(this.m_ExcelBook, this.m_cSheetName);
                    this.m_cFun.SetSheetTitel(this.dataGridView_ST, 0, this.dataGridView_ST.ColumnCount, this.m_cDataFileName, pSheet, 1, 1, false, Excel.XlHAlign.xlHAlignCenter);
                    this.m_cFun.SetSheetHeader(this.dataGridView_ST, 0, this.dataGridView_ST.ColumnCount, pSheet, 1, 2, false);
                    this.m_cFun.SetSheetCells(this.dataGridView_ST, 0, this.dataGridView_ST.ColumnCount, 0, this.dataGridView_ST.RowCount, pSheet, 1, 3, false, 0);
                    this.m_cFun.BookSaveAs(this.saveFileDialog1.FileName, this.m_ExcelBook);
                    this.m_Excel.Visible = true;
                }
            }
        }

        /// <summary>
        /// Edits m_cRpCfg through the display-settings dialog. On OK the table is rebuilt with the
        /// new units and formats, and the project's saved flag is cleared. The dialog is disposed
        /// on either result.
        /// </summary>
        private void SetDisplay_Click(object sender, EventArgs e)
        {
            TCustomIQTabDisplayForm form = new TCustomIQTabDisplayForm(this.m_cRpCfg, null, 1);
            form.ShowDialog();
            if (form.DialogResult == DialogResult.OK)
            {
                this.m_cSTPjsData.bSTDataSaved = false;
                this.ShowST_PointDataDetail();
            }
            form.Dispose();
        }

        /// <summary>
        /// Rebuilds ST_Table from the point's linked list. Column 0 holds "[period] date", 1 the
        /// day span since the base period, 2 the height, 3 this period's settlement, 4 the
        /// settlement accumulated since the base, 5 this period's speed and 6 the cumulative speed.
        /// Settlement and speed values are passed to MyFloatToStr10 with a second argument divided
        /// by 1000. The grid is editable only while it is being filled.
        /// </summary>
        private void ShowST_PointDataDetail()
        {
            TSettlementPointData pPrev;
            TSettlementPointData thisData;
            DataRow row;
            // speedParameter[0] starts at 0 and can change only through GetSpeedUnit. GetSpeedUnit
            // is called only for map types 0 to 2, and every speed below is scaled by this factor.
            double[] speedParameter = new double[1];
            double num2;
            string str;
            int dateTimeType = this.m_cFun.GetDateTimeType(this.m_cRpCfg, this.m_cTCB.BuildingTimesDate);
            int timesUnitType = this.m_cFun.GetTimesUnitType(this.m_cRpCfg, this.m_cTCB.BuildingTimesDate);
            this.dataGridView_ST.ReadOnly = false;
            this.ST_dataSet.Tables["ST_Table"].Clear();
            this.dataGridView_ST.TopLeftHeaderCell.Value = "行号";
            this.dataGridView_ST.Columns[0].HeaderText = "[期号] 观测日期";
            // timesUnitType is one-based here: a value of 1 selects charTimesUnit[0].
            this.dataGridView_ST.Columns[1].HeaderText = "累计时间(" + this.m_cFun.charTimesUnit[timesUnitType - 1] + ")";
            switch (this.m_iMapType)
            {
                case 0:
                    this.dataGridView_ST.Columns[2].HeaderText = "高  程(" + this.m_cFun.charUnit[this.m_cRpCfg.ThisCfg.m_iRpHeightUnit] + ")";
                    this.dataGridView_ST.Columns[3].HeaderText = "本期沉降量(" + this.m_cFun.charUnit[this.m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                    this.dataGridView_ST.Columns[4].HeaderText = "累计沉降量(" + this.m_cFun.charUnit[this.m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                    str = this.m_cFun.GetSpeedUnit(this.m_cRpCfg.ThisCfg.m_iRpSpeedUnit, this.m_cRpCfg.ThisCfg.m_iRpSettleUnit, speedParameter);
                    this.dataGridView_ST.Columns[5].HeaderText = "本期沉降速度(" + str + ")";
                    this.dataGridView_ST.Columns[6].HeaderText = "累计沉降速度(" + str + ")";
                    break;

                case 1:
                    this.dataGridView_ST.Columns[2].HeaderText = "高  差(" + this.m_cFun.charUnit[this.m_cRpCfg.ThisCfg.m_iRpHeightUnit] + ")";
                    this.dataGridView_ST.Columns[3].HeaderText = "本期沉降差(" + this.m_cFun.charUnit[this.m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                    this.dataGridView_ST.Columns[4].HeaderText = "累计沉降差(" + this.m_cFun.charUnit[this.m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                    str = this.m_cFun.GetSpeedUnit(this.m_cRpCfg.ThisCfg.m_iRpSpeedUnit, this.m_cRpCfg.ThisCfg.m_iRpSettleUnit, speedParameter);
                    this.dataGridView_ST.Columns[5].HeaderText = "本期沉降差速度(" + str + ")";
                    this.dataGridView_ST.Columns[6].HeaderText = "累计沉降差速度(" + str + ")";
                    break;

                case 2:
                    this.dataGridView_ST.Columns[2].HeaderText = "平均高程(" + this.m_cFun.charUnit[this.m_cRpCfg.ThisCfg.m_iRpHeightUnit] + ")";
                    this.dataGridView_ST.Columns[3].HeaderText = "本期平均沉降量(" + this.m_cFun.charUnit[this.m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                    this.dataGridView_ST.Columns[4].HeaderText = "平均累计沉降量(" + this.m_cFun.charUnit[this.m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                    str = this.m_cFun.GetSpeedUnit(this.m_cRpCfg.ThisCfg.m_iRpSpeedUnit, this.m_cRpCfg.ThisCfg.m_iRpSettleUnit, speedParameter);
                    this.dataGridView_ST.Columns[5].HeaderText = "本期平均沉降速度(" + str + ")";
                    this.dataGridView_ST.Columns[6].HeaderText = "平均累计沉降速度(" + str + ")";
                    break;
            }
            double num = 0.0;
            int times = 0;
            int timesN = -1;
            // Finds the base node whose TimesN equals m_iStart. If none matches, pPrev ends as
            // null, the next loop never runs and the table stays empty.
            for (pPrev = this.m_pPointData.Next; pPrev != null; pPrev = pPrev.Next)
            {
                // times and timesN end up as the base node's own values, so the base row compares
                // with itself and shows no per-period values; later rows compare with the node
                // just before them, even when that node is outside m_iFrom..m_iTo.
                times = pPrev.ThisData.Days;
                timesN = pPrev.ThisData.TimesN;
                if (pPrev.ThisData.TimesN == this.m_iStart)
                {
                    break;
                }
            }
            // Tracks the grid row index apart from the list position, because nodes outside the
            // range add no row.
            int num7 = -1;
            // Walks from the base node to the end of the list. Nodes outside m_iFrom..m_iTo add no
            // row, but they still update num, times and timesN at the bottom of the loop.
            for (thisData = pPrev; thisData != null; thisData = thisData.Next)
            {
                if ((thisData.ThisData.TimesN >= this.m_iFrom) && (thisData.ThisData.TimesN <= this.m_iTo))
                {
                    row = this.ST_dataSet.Tables["ST_Table"].NewRow();
                    this.ST_dataSet.Tables["ST_Table"].Rows.Add(row);
                    num7++;
                    // This relies on the row already being in the bound table, so the matching
                    // grid row exists at index num7.
                    this.dataGridView_ST[0, num7].Tag = thisData;
                    row[0] = "[" + thisData.ThisData.TimesN.ToString("d2") + "] " + this.m_cFun.GetTablesDateTime(thisData, dateTimeType);
                    // For example, a base Days of 10 and this node's Days of 40 give 30, which
                    // GetTablesTimes formats in the configured unit.
                    row[1] = this.m_cFun.GetTablesTimes(thisData.ThisData.Days - pPrev.ThisData.Days, this.m_cRpCfg, timesUnitType);
                    row[2] = this.m_cFun.MyFloatToStr10(thisData.ThisData.Height, thisData.ThisData.Height, this.m_cFun.fUnitParameter[this.m_cRpCfg.ThisCfg.m_iRpHeightUnit], this.m_cRpCfg.ThisCfg.m_iRpHeightDot);
                    // A period flagged bThisS, other than the first shown and the base, is marked
                    // "*" and its settlement is recomputed as H minus the previous node's H rather
                    // than read from ThisXY. H is divided by 1000 for the second argument, as with
                    // ThisXY below.
                    if (thisData.ThisData.bThisS && (thisData.ThisData.TimesN != this.m_iFrom) && (thisData != pPrev))
                    {
                        row[3] = "* " + this.m_cFun.MyFloatToStr10(thisData.ThisData.H, (thisData.ThisData.H - num) / 1000.0, this.m_cFun.fUnitParameter[this.m_cRpCfg.ThisCfg.m_iRpSettleUnit], this.m_cRpCfg.ThisCfg.m_iRpSettleDot);
                    }
                    else if (thisData.ThisData.TimesN - timesN == 1)
                    {
                        row[3] = this.m_cFun.MyFloatToStr10(thisData.ThisData.ThisXY, thisData.ThisData.ThisXY / 1000.0, this.m_cFun.fUnitParameter[this.m_cRpCfg.ThisCfg.m_iRpSettleUnit], this.m_cRpCfg.ThisCfg.m_iRpSettleDot);
                    }
                    else
                    {
                        row[3] = this.m_cFun.MyFloatToStr10(99999999.0, 99999999.0, this.m_cFun.fUnitParameter[this.m_cRpCfg.ThisCfg.m_iRpSettleUnit], this.m_cRpCfg.ThisCfg.m_iRpSettleDot);
                    }
                    // Cumulative settlement is H minus the base node's H, so the base row itself
                    // gets 0.
                    row[4] = this.m_cFun.MyFloatToStr10(thisData.ThisData.H, (thisData.ThisData.H - pPrev.ThisData.H) / 1000.0, this.m_cFun.fUnitParameter[this.m_cRpCfg.ThisCfg.m_iRpSettleUnit], this.m_cRpCfg.ThisCfg.m_iRpSettleDot);
                    if (thisData.ThisData.bThisS && (thisData.ThisData.TimesN != this.m_iFrom) && (thisData != pPrev))
                    {
                        // Uses the same H difference as column 3, divided by the day gap to the
                        // previous node.
                        num2 = (speedParameter[0] * (thisData.ThisData.H - num)) / ((double) (thisData.ThisData.Days - times));
                        row[5] = "* " + this.m_cFun.MyFloatToStr10(num2, num2 / 1000.0, this.m_cFun.fUnitParameter[this.m_cRpCfg.ThisCfg.m_iRpSettleUnit], this.m_cRpCfg.ThisCfg.m_iRpSpeedDot);
                    }
                    else if ((thisData.ThisData.TimesN - timesN == 1) && (thisData.ThisData.Days - times != 0))
                    {
                        // Speed is speedParameter[0] times ThisXY over the day gap to the previous
                        // node: ThisXY 2.0 over 4 days with a factor of 1 gives 0.5. A zero day
                        // gap falls through to the fixed value.
                        num2 = (speedParameter[0] * thisData.ThisData.ThisXY) / ((double) (thisData.ThisData.Days - times));
                        row[5] = this.m_cFun.MyFloatToStr10(num2, num2 / 1000.0, this.m_cFun.fUnitParameter[this.m_cRpCfg.ThisCfg.m_iRpSettleUnit], this.m_cRpCfg.ThisCfg.m_iRpSpeedDot);
                    }
                    else
                    {
                        row[5] = this.m_cFun.MyFloatToStr10(99999999.0, 99999999.0, this.m_cFun.fUnitParameter[this.m_cRpCfg.ThisCfg.m_iRpSettleUnit], this.m_cRpCfg.ThisCfg.m_iRpSpeedDot);
                    }
                    // Cumulative speed needs a positive day span from the base. The base row,
                    // whose span is 0, takes the fixed value.
                    if ((thisData.ThisData.Days - pPrev.ThisData.Days) > 0)
                    {
                        // For example, H 6.0 above the base over 30 days with a factor of 1 gives
                        // 0.2.
                        num2 = (speedParameter[0] * (thisData.ThisData.H - pPrev.ThisData.H)) / ((double) (thisData.ThisData.Days - pPrev.ThisData.Days));
                        row[6] = this.m_cFun.MyFloatToStr10(num2, num2 / 1000.0, this.m_cFun.fUnitParameter[this.m_cRpCfg.ThisCfg.m_iRpSettleUnit], this.m_cRpCfg.ThisCfg.m_iRpSpeedDot);
                    }
                    else
                    {
                        row[6] = this.m_cFun.MyFloatToStr10(99999999.0, 99999999.0, this.m_cFun.fUnitParameter[this.m_cRpCfg.ThisCfg.m_iRpSettleUnit], this.m_cRpCfg.ThisCfg.m_iRpSpeedDot);
                    }
                }
                num = thisData.ThisData.H;
                times = thisData.ThisData.Days;
                timesN = thisData.ThisData.TimesN;
            }
            this.dataGridView_ST.ReadOnly = true;
        }

        /// <summary>
        /// Disposes the data set and releases the Excel instance kept for exports.
        /// </summary>
        private void ST_PointDataDetailForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.ST_dataSet.Dispose();
            this.m_Excel = this.m_cFun.QuitExcel(this.m_Excel);
        }

        /// <summary>
        /// The table is first filled here, once the form is on screen.
        /// </summary>
        private void ST_PointDataDetailForm_Shown(object sender, EventArgs e)
        {
            this.ShowST_PointDataDetail();
        }
    }
}
