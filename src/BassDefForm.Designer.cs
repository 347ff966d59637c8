namespace Settlement10x
{
    partial class BassDefForm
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

        #region Windows 窗体设计器生成的代码
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.numericUpDownM0 = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxRank = new System.Windows.Forms.ComboBox();
            this.radioButtonStation = new System.Windows.Forms.RadioButton();
            this.radioButtonRoad = new System.Windows.Forms.RadioButton();
            this.buttonAnalyse = new System.Windows.Forms.Button();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownM0)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.numericUpDownM0);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.comboBoxRank);
            this.groupBox1.Controls.Add(this.radioButtonStation);
            this.groupBox1.Controls.Add(this.radioButtonRoad);
            this.groupBox1.Controls.Add(this.buttonAnalyse);
            this.groupBox1.Location = new System.Drawing.Point(8, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(604, 78);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "分析参数";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 24);
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.Text = "单位权中误差 m0(mm):";
            // 
            // numericUpDownM0
            // 
            this.numericUpDownM0.DecimalPlaces = 2;
            this.numericUpDownM0.Increment = new decimal(new int[] { 5, 0, 0, 131072 });
            this.numericUpDownM0.Location = new System.Drawing.Point(140, 20);
            this.numericUpDownM0.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
            this.numericUpDownM0.Minimum = new decimal(new int[] { 1, 0, 0, 131072 });
            this.numericUpDownM0.Name = "numericUpDownM0";
            this.numericUpDownM0.Size = new System.Drawing.Size(70, 21);
            this.numericUpDownM0.TabIndex = 1;
            this.numericUpDownM0.Value = new decimal(new int[] { 3, 0, 0, 65536 });
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(230, 24);
            this.label2.Name = "label2";
            this.label2.TabIndex = 2;
            this.label2.Text = "监测等级:";
            // 
            // comboBoxRank
            // 
            this.comboBoxRank.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRank.Location = new System.Drawing.Point(296, 20);
            this.comboBoxRank.Name = "comboBoxRank";
            this.comboBoxRank.Size = new System.Drawing.Size(80, 20);
            this.comboBoxRank.TabIndex = 3;
            // 
            // radioButtonStation
            // 
            this.radioButtonStation.AutoSize = true;
            this.radioButtonStation.Location = new System.Drawing.Point(12, 50);
            this.radioButtonStation.Name = "radioButtonStation";
            this.radioButtonStation.TabIndex = 4;
            this.radioButtonStation.TabStop = true;
            this.radioButtonStation.Text = "n 为测站数";
            // 
            // radioButtonRoad
            // 
            this.radioButtonRoad.AutoSize = true;
            this.radioButtonRoad.Location = new System.Drawing.Point(140, 50);
            this.radioButtonRoad.Name = "radioButtonRoad";
            this.radioButtonRoad.TabIndex = 5;
            this.radioButtonRoad.Text = "n 为路线长度(km)";
            // 
            // buttonAnalyse
            // 
            this.buttonAnalyse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAnalyse.Location = new System.Drawing.Point(517, 19);
            this.buttonAnalyse.Name = "buttonAnalyse";
            this.buttonAnalyse.Size = new System.Drawing.Size(75, 25);
            this.buttonAnalyse.TabIndex = 6;
            this.buttonAnalyse.Text = "分析";
            this.buttonAnalyse.Click += new System.EventHandler(this.buttonAnalyse_Click);
            // 
            // richTextBox1
            // 
            this.richTextBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBox1.Location = new System.Drawing.Point(8, 94);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.Size = new System.Drawing.Size(604, 314);
            this.richTextBox1.TabIndex = 1;
            this.richTextBox1.Text = "";
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Location = new System.Drawing.Point(446, 416);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 25);
            this.button1.TabIndex = 2;
            this.button1.Text = "确定";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(537, 416);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 25);
            this.button2.TabIndex = 3;
            this.button2.Text = "取消";
            // 
            // BassDefForm
            // 
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(620, 449);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.groupBox1);
            this.MinimizeBox = false;
            this.Name = "BassDefForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "工作基点稳定性分析";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownM0)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numericUpDownM0;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBoxRank;
        private System.Windows.Forms.RadioButton radioButtonStation;
        private System.Windows.Forms.RadioButton radioButtonRoad;
        private System.Windows.Forms.Button buttonAnalyse;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
    }
}
