namespace Settlement10x
{
    partial class ZCZL_PointDataDetailForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZCZL_PointDataDetailForm));
            this.ZCZL_dataSet = new System.Data.DataSet();
            this.dataTable1 = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dataColumn3 = new System.Data.DataColumn();
            this.dataColumn4 = new System.Data.DataColumn();
            this.dataColumn5 = new System.Data.DataColumn();
            this.dataColumn6 = new System.Data.DataColumn();
            this.dataColumn7 = new System.Data.DataColumn();
            this.dataGridView_ZCZL = new System.Windows.Forms.DataGridView();
            this.日期DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.累计时间DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.支撑轴力DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.本期支撑轴力变化DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.累计支撑轴力变化DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.本期支撑轴力变化速度DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.累计支撑轴力变化速度DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SaveData = new System.Windows.Forms.ToolStripMenuItem();
            this.SetDisplay = new System.Windows.Forms.ToolStripMenuItem();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.ZCZL_dataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_ZCZL)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ZCZL_dataSet
            // 
            this.ZCZL_dataSet.DataSetName = "NewDataSet";
            this.ZCZL_dataSet.Tables.AddRange(new System.Data.DataTable[] {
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
            this.dataColumn4.Caption = "本期支撑轴力变化";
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
            this.dataColumn7.Caption = "累计支撑轴力变化速度";
            this.dataColumn7.ColumnName = "累计支撑轴力变化速度";
            // 
            // dataGridView_ZCZL
            // 
            this.dataGridView_ZCZL.AllowUserToAddRows = false;
            this.dataGridView_ZCZL.AllowUserToDeleteRows = false;
            this.dataGridView_ZCZL.AllowUserToResizeRows = false;
            this.dataGridView_ZCZL.AutoGenerateColumns = false;
            this.dataGridView_ZCZL.BackgroundColor = System.Drawing.Color.LightCyan;
            this.dataGridView_ZCZL.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView_ZCZL.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView_ZCZL.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_ZCZL.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.日期DataGridViewTextBoxColumn,
            this.累计时间DataGridViewTextBoxColumn,
            this.支撑轴力DataGridViewTextBoxColumn,
            this.本期支撑轴力变化DataGridViewTextBoxColumn,
            this.累计支撑轴力变化DataGridViewTextBoxColumn,
            this.本期支撑轴力变化速度DataGridViewTextBoxColumn,
            this.累计支撑轴力变化速度DataGridViewTextBoxColumn});
            this.dataGridView_ZCZL.ContextMenuStrip = this.contextMenuStrip1;
            this.dataGridView_ZCZL.DataMember = "ZCZL_Table";
            this.dataGridView_ZCZL.DataSource = this.ZCZL_dataSet;
            this.dataGridView_ZCZL.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView_ZCZL.Location = new System.Drawing.Point(0, 0);
            this.dataGridView_ZCZL.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dataGridView_ZCZL.Name = "dataGridView_ZCZL";
            this.dataGridView_ZCZL.RowHeadersWidth = 50;
            this.dataGridView_ZCZL.RowTemplate.Height = 23;
            this.dataGridView_ZCZL.Size = new System.Drawing.Size(725, 420);
            this.dataGridView_ZCZL.TabIndex = 0;
            this.dataGridView_ZCZL.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.dataGridView_ST_RowPostPaint);
            this.dataGridView_ZCZL.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.dataGridView_ST_SortCompare);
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
            // 支撑轴力DataGridViewTextBoxColumn
            // 
            this.支撑轴力DataGridViewTextBoxColumn.DataPropertyName = "支撑轴力";
            this.支撑轴力DataGridViewTextBoxColumn.FillWeight = 70F;
            this.支撑轴力DataGridViewTextBoxColumn.HeaderText = "支撑轴力";
            this.支撑轴力DataGridViewTextBoxColumn.Name = "支撑轴力DataGridViewTextBoxColumn";
            this.支撑轴力DataGridViewTextBoxColumn.Width = 70;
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
            // ZCZL_PointDataDetailForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(725, 420);
            this.Controls.Add(this.dataGridView_ZCZL);
            this.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MinimizeBox = false;
            this.Name = "ZCZL_PointDataDetailForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "支撑轴力点原始绘图数据";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ST_PointDataDetailForm_FormClosing);
            this.Shown += new System.EventHandler(this.ST_PointDataDetailForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.ZCZL_dataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_ZCZL)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Data.DataSet ZCZL_dataSet;
        private System.Data.DataTable dataTable1;
        private System.Data.DataColumn dataColumn1;
        private System.Data.DataColumn dataColumn2;
        private System.Data.DataColumn dataColumn3;
        private System.Data.DataColumn dataColumn4;
        private System.Data.DataColumn dataColumn5;
        private System.Data.DataColumn dataColumn6;
        private System.Data.DataColumn dataColumn7;
        private System.Windows.Forms.DataGridView dataGridView_ZCZL;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem SaveData;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.ToolStripMenuItem SetDisplay;
        private System.Windows.Forms.DataGridViewTextBoxColumn 日期DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 累计时间DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 支撑轴力DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 本期支撑轴力变化DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 累计支撑轴力变化DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 本期支撑轴力变化速度DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 累计支撑轴力变化速度DataGridViewTextBoxColumn;
    }
}
