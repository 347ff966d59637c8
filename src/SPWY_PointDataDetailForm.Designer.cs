namespace Settlement10x
{
    partial class SPWY_PointDataDetailForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.SPWY_dataSet = new System.Data.DataSet();
            this.dataTable1 = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dataColumn3 = new System.Data.DataColumn();
            this.dataColumn4 = new System.Data.DataColumn();
            this.dataColumn5 = new System.Data.DataColumn();
            this.dataColumn6 = new System.Data.DataColumn();
            this.dataColumn7 = new System.Data.DataColumn();
            this.dataGridView_SPWY = new System.Windows.Forms.DataGridView();
            this.日期DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.累计时间DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.距离DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.本期水平位移DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.累计水平位移DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.本期水平位移速度DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.累计水平位移速度DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SaveData = new System.Windows.Forms.ToolStripMenuItem();
            this.SetDisplay = new System.Windows.Forms.ToolStripMenuItem();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.SPWY_dataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_SPWY)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // SPWY_dataSet
            // 
            this.SPWY_dataSet.DataSetName = "NewDataSet";
            this.SPWY_dataSet.Tables.AddRange(new System.Data.DataTable[] {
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
            this.dataTable1.TableName = "SPWY_Table";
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
            this.dataColumn3.ColumnName = "距离";
            // 
            // dataColumn4
            // 
            this.dataColumn4.ColumnName = "本期水平位移";
            // 
            // dataColumn5
            // 
            this.dataColumn5.ColumnName = "累计水平位移";
            // 
            // dataColumn6
            // 
            this.dataColumn6.Caption = "本期水平位移速度";
            this.dataColumn6.ColumnName = "本期水平位移速度";
            // 
            // dataColumn7
            // 
            this.dataColumn7.Caption = "累计水平位移速度";
            this.dataColumn7.ColumnName = "累计水平位移速度";
            // 
            // dataGridView_SPWY
            // 
            this.dataGridView_SPWY.AllowUserToAddRows = false;
            this.dataGridView_SPWY.AllowUserToDeleteRows = false;
            this.dataGridView_SPWY.AllowUserToResizeRows = false;
            this.dataGridView_SPWY.AutoGenerateColumns = false;
            this.dataGridView_SPWY.BackgroundColor = System.Drawing.Color.LightCyan;
            this.dataGridView_SPWY.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView_SPWY.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView_SPWY.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_SPWY.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.日期DataGridViewTextBoxColumn,
            this.累计时间DataGridViewTextBoxColumn,
            this.距离DataGridViewTextBoxColumn,
            this.本期水平位移DataGridViewTextBoxColumn,
            this.累计水平位移DataGridViewTextBoxColumn,
            this.本期水平位移速度DataGridViewTextBoxColumn,
            this.累计水平位移速度DataGridViewTextBoxColumn});
            this.dataGridView_SPWY.ContextMenuStrip = this.contextMenuStrip1;
            this.dataGridView_SPWY.DataMember = "SPWY_Table";
            this.dataGridView_SPWY.DataSource = this.SPWY_dataSet;
            this.dataGridView_SPWY.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView_SPWY.Location = new System.Drawing.Point(0, 0);
            this.dataGridView_SPWY.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dataGridView_SPWY.Name = "dataGridView_SPWY";
            this.dataGridView_SPWY.RowHeadersWidth = 50;
            this.dataGridView_SPWY.RowTemplate.Height = 23;
            this.dataGridView_SPWY.Size = new System.Drawing.Size(749, 403);
            this.dataGridView_SPWY.TabIndex = 0;
            this.dataGridView_SPWY.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.dataGridView_ST_RowPostPaint);
            this.dataGridView_SPWY.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.dataGridView_ST_SortCompare);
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
            this.累计时间DataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.累计时间DataGridViewTextBoxColumn.DataPropertyName = "累计时间";
            this.累计时间DataGridViewTextBoxColumn.HeaderText = "累计时间";
            this.累计时间DataGridViewTextBoxColumn.Name = "累计时间DataGridViewTextBoxColumn";
            this.累计时间DataGridViewTextBoxColumn.Width = 64;
            // 
            // 距离DataGridViewTextBoxColumn
            // 
            this.距离DataGridViewTextBoxColumn.DataPropertyName = "距离";
            this.距离DataGridViewTextBoxColumn.FillWeight = 70F;
            this.距离DataGridViewTextBoxColumn.HeaderText = "距离";
            this.距离DataGridViewTextBoxColumn.Name = "距离DataGridViewTextBoxColumn";
            this.距离DataGridViewTextBoxColumn.Width = 70;
            // 
            // 本期水平位移DataGridViewTextBoxColumn
            // 
            this.本期水平位移DataGridViewTextBoxColumn.DataPropertyName = "本期水平位移";
            this.本期水平位移DataGridViewTextBoxColumn.HeaderText = "本期水平位移";
            this.本期水平位移DataGridViewTextBoxColumn.Name = "本期水平位移DataGridViewTextBoxColumn";
            // 
            // 累计水平位移DataGridViewTextBoxColumn
            // 
            this.累计水平位移DataGridViewTextBoxColumn.DataPropertyName = "累计水平位移";
            this.累计水平位移DataGridViewTextBoxColumn.HeaderText = "累计水平位移";
            this.累计水平位移DataGridViewTextBoxColumn.Name = "累计水平位移DataGridViewTextBoxColumn";
            // 
            // 本期水平位移速度DataGridViewTextBoxColumn
            // 
            this.本期水平位移速度DataGridViewTextBoxColumn.DataPropertyName = "本期水平位移速度";
            this.本期水平位移速度DataGridViewTextBoxColumn.HeaderText = "本期水平位移速度";
            this.本期水平位移速度DataGridViewTextBoxColumn.Name = "本期水平位移速度DataGridViewTextBoxColumn";
            // 
            // 累计水平位移速度DataGridViewTextBoxColumn
            // 
            this.累计水平位移速度DataGridViewTextBoxColumn.DataPropertyName = "累计水平位移速度";
            this.累计水平位移速度DataGridViewTextBoxColumn.HeaderText = "累计水平位移速度";
            this.累计水平位移速度DataGridViewTextBoxColumn.Name = "累计水平位移速度DataGridViewTextBoxColumn";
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
            // SPWY_PointDataDetailForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(749, 403);
            this.Controls.Add(this.dataGridView_SPWY);
            this.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MinimizeBox = false;
            this.Name = "SPWY_PointDataDetailForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "水平位移点原始绘图数据";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ST_PointDataDetailForm_FormClosing);
            this.Shown += new System.EventHandler(this.ST_PointDataDetailForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.SPWY_dataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_SPWY)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Data.DataSet SPWY_dataSet;
        private System.Data.DataTable dataTable1;
        private System.Data.DataColumn dataColumn1;
        private System.Data.DataColumn dataColumn2;
        private System.Data.DataColumn dataColumn3;
        private System.Data.DataColumn dataColumn4;
        private System.Data.DataColumn dataColumn5;
        private System.Data.DataColumn dataColumn6;
        private System.Data.DataColumn dataColumn7;
        private System.Windows.Forms.DataGridView dataGridView_SPWY;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem SaveData;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.ToolStripMenuItem SetDisplay;
        private System.Windows.Forms.DataGridViewTextBoxColumn 日期DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 累计时间DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 距离DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 本期水平位移DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 累计水平位移DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 本期水平位移速度DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 累计水平位移速度DataGridViewTextBoxColumn;

    }
}
