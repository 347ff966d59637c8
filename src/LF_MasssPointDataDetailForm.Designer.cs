namespace Settlement10x
{
    partial class LF_MasssPointDataDetailForm
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Data.DataSet LF_MassdataSet;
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
        private System.Windows.Forms.DataGridView dataGridView_LF;
        private System.Windows.Forms.DataGridViewTextBoxColumn 日期DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 累计时间DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 裂缝宽度DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 本期裂缝变化DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 累计裂缝变化DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 本期裂缝变化速度DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 累计裂缝变化速度DataGridViewTextBoxColumn;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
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
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LF_MasssPointDataDetailForm));
            this.LF_MassdataSet = new System.Data.DataSet();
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
            this.dataGridView_LF = new System.Windows.Forms.DataGridView();
            this.日期DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.累计时间DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.裂缝宽度DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.本期裂缝变化DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.累计裂缝变化DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.本期裂缝变化速度DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.累计裂缝变化速度DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.LF_MassdataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_LF)).BeginInit();
            this.SuspendLayout();
            // 
            // LF_MassdataSet
            // 
            this.LF_MassdataSet.DataSetName = "NewDataSet";
            this.LF_MassdataSet.Tables.AddRange(new System.Data.DataTable[] {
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
            this.dataColumn7.ColumnName = "累计裂缝变化速度";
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
            this.tabControl1.Size = new System.Drawing.Size(786, 595);
            this.tabControl1.TabIndex = 1;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.dataGridView_LF);
            this.tabPage1.Location = new System.Drawing.Point(4, 26);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(778, 565);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // dataGridView_LF
            // 
            this.dataGridView_LF.AllowUserToAddRows = false;
            this.dataGridView_LF.AllowUserToDeleteRows = false;
            this.dataGridView_LF.AllowUserToResizeRows = false;
            this.dataGridView_LF.AutoGenerateColumns = false;
            this.dataGridView_LF.BackgroundColor = System.Drawing.Color.LightCyan;
            this.dataGridView_LF.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView_LF.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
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
            this.dataGridView_LF.DataSource = this.LF_MassdataSet;
            this.dataGridView_LF.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView_LF.Location = new System.Drawing.Point(3, 3);
            this.dataGridView_LF.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dataGridView_LF.Name = "dataGridView_LF";
            this.dataGridView_LF.RowHeadersWidth = 50;
            this.dataGridView_LF.RowTemplate.Height = 23;
            this.dataGridView_LF.Size = new System.Drawing.Size(772, 559);
            this.dataGridView_LF.TabIndex = 1;
            this.dataGridView_LF.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.dataGridView_ST_SortCompare);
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
            // 裂缝宽度DataGridViewTextBoxColumn
            // 
            this.裂缝宽度DataGridViewTextBoxColumn.DataPropertyName = "裂缝宽度";
            this.裂缝宽度DataGridViewTextBoxColumn.HeaderText = "裂缝宽度";
            this.裂缝宽度DataGridViewTextBoxColumn.Name = "裂缝宽度DataGridViewTextBoxColumn";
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
            // LF_MasssPointDataDetailForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(786, 595);
            this.Controls.Add(this.tabControl1);
            this.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MinimizeBox = false;
            this.Name = "LF_MasssPointDataDetailForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "裂缝点原始绘图数据";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ST_PointDataDetailForm_FormClosing);
            this.Shown += new System.EventHandler(this.ST_PointDataDetailForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.LF_MassdataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_LF)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
