namespace Settlement10x
{
    partial class ST_PJSForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ST_PJSForm));
            this.ProjectTreeView = new System.Windows.Forms.TreeView();
            this.PjsimageList = new System.Windows.Forms.ImageList(this.components);
            this.StateimageList = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // ProjectTreeView
            // 
            this.ProjectTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ProjectTreeView.HideSelection = false;
            this.ProjectTreeView.ImageIndex = 0;
            this.ProjectTreeView.ImageList = this.PjsimageList;
            this.ProjectTreeView.Location = new System.Drawing.Point(0, 0);
            this.ProjectTreeView.Name = "ProjectTreeView";
            this.ProjectTreeView.SelectedImageIndex = 0;
            this.ProjectTreeView.Size = new System.Drawing.Size(214, 380);
            this.ProjectTreeView.StateImageList = this.StateimageList;
            this.ProjectTreeView.TabIndex = 0;
            this.ProjectTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.ProjectTreeView_AfterSelect);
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
            // ST_PJSForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(214, 380);
            this.ControlBox = false;
            this.Controls.Add(this.ProjectTreeView);
            this.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ST_PJSForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "工程";
            this.ResumeLayout(false);
        }

        internal System.Windows.Forms.TreeView ProjectTreeView;
        private System.Windows.Forms.ImageList PjsimageList;
        private System.Windows.Forms.ImageList StateimageList;
    }
}
