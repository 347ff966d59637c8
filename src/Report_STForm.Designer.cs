namespace Settlement10x
{
    partial class Report_STForm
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Report_STForm));
            this.ProjectTreeView = new System.Windows.Forms.TreeView();
            this.PjsimageList = new System.Windows.Forms.ImageList(this.components);
            this.StateimageList = new System.Windows.Forms.ImageList(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxDot = new System.Windows.Forms.TextBox();
            this.buttonDot = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // ProjectTreeView
            // 
            this.ProjectTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ProjectTreeView.HideSelection = false;
            this.ProjectTreeView.ImageIndex = 0;
            this.ProjectTreeView.ImageList = this.PjsimageList;
            this.ProjectTreeView.Location = new System.Drawing.Point(8, 8);
            this.ProjectTreeView.Name = "ProjectTreeView";
            this.ProjectTreeView.SelectedImageIndex = 0;
            this.ProjectTreeView.Size = new System.Drawing.Size(404, 300);
            this.ProjectTreeView.StateImageList = this.StateimageList;
            this.ProjectTreeView.TabIndex = 0;
            this.ProjectTreeView.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.ProjectTreeView_NodeMouseClick);
            // 
            // PjsimageList
            // 
            this.PjsimageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("PjsimageList.ImageStream")));
            this.PjsimageList.TransparentColor = System.Drawing.Color.White;
            // 
            // StateimageList
            // 
            this.StateimageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("StateimageList.ImageStream")));
            this.StateimageList.TransparentColor = System.Drawing.Color.White;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 320);
            this.label1.Name = "label1";
            this.label1.TabIndex = 1;
            this.label1.Text = "报告模板:";
            // 
            // textBoxDot
            // 
            this.textBoxDot.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxDot.Location = new System.Drawing.Point(72, 316);
            this.textBoxDot.Name = "textBoxDot";
            this.textBoxDot.Size = new System.Drawing.Size(259, 21);
            this.textBoxDot.TabIndex = 2;
            // 
            // buttonDot
            // 
            this.buttonDot.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDot.Location = new System.Drawing.Point(337, 315);
            this.buttonDot.Name = "buttonDot";
            this.buttonDot.Size = new System.Drawing.Size(75, 23);
            this.buttonDot.TabIndex = 3;
            this.buttonDot.Text = "浏览...";
            this.buttonDot.Click += new System.EventHandler(this.buttonDot_Click);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Location = new System.Drawing.Point(256, 348);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 25);
            this.button1.TabIndex = 4;
            this.button1.Text = "生成报告";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(337, 348);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 25);
            this.button2.TabIndex = 5;
            this.button2.Text = "关闭";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "Word 模板(*.dot;*.doc)|*.dot;*.doc|所有文件(*.*)|*.*";
            // 
            // Report_STForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(420, 381);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.buttonDot);
            this.Controls.Add(this.textBoxDot);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ProjectTreeView);
            this.MinimizeBox = false;
            this.Name = "Report_STForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "变形分析报告";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.TreeView ProjectTreeView;
        private System.Windows.Forms.ImageList PjsimageList;
        private System.Windows.Forms.ImageList StateimageList;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxDot;
        private System.Windows.Forms.Button buttonDot;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
    }
}
