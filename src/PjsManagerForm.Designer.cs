namespace Settlement10x
{
    partial class PjsManagerForm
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
            this.labelName = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.labelSetName = new System.Windows.Forms.Label();
            this.textBoxSetName = new System.Windows.Forms.TextBox();
            this.labelBuildUnit = new System.Windows.Forms.Label();
            this.textBoxBuildUnit = new System.Windows.Forms.TextBox();
            this.labelDesignUnit = new System.Windows.Forms.Label();
            this.textBoxDesignUnit = new System.Windows.Forms.TextBox();
            this.labelWorkers = new System.Windows.Forms.Label();
            this.textBoxWorkers = new System.Windows.Forms.TextBox();
            this.labelProjectID = new System.Windows.Forms.Label();
            this.textBoxProjectID = new System.Windows.Forms.TextBox();
            this.labelMeasureDate = new System.Windows.Forms.Label();
            this.textBoxMeasureDate = new System.Windows.Forms.TextBox();
            this.labelStatus = new System.Windows.Forms.Label();
            this.comboBoxStatus = new System.Windows.Forms.ComboBox();
            this.checkBoxLogin = new System.Windows.Forms.CheckBox();
            this.textBoxLoginPassword = new System.Windows.Forms.TextBox();
            this.checkBoxEdit = new System.Windows.Forms.CheckBox();
            this.textBoxEditPassword = new System.Windows.Forms.TextBox();
            this.textBoxDxf = new System.Windows.Forms.TextBox();
            this.buttonDxf = new System.Windows.Forms.Button();
            this.checkBoxDrawBackGround = new System.Windows.Forms.CheckBox();
            this.buttonColor = new System.Windows.Forms.Button();
            this.buttonColorOfBuilding = new System.Windows.Forms.Button();
            this.groupBoxHeader = new System.Windows.Forms.GroupBox();
            this.groupBoxPassword = new System.Windows.Forms.GroupBox();
            this.groupBoxBackGround = new System.Windows.Forms.GroupBox();
            this.labelPassword = new System.Windows.Forms.Label();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.buttonUnlock = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.groupBoxHeader.SuspendLayout();
            this.groupBoxPassword.SuspendLayout();
            this.groupBoxBackGround.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(12, 26);
            this.labelName.Name = "labelName";
            this.labelName.TabIndex = 1;
            this.labelName.Text = "工程名称:";
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(96, 22);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(300, 21);
            this.textBoxName.TabIndex = 2;
            // 
            // labelSetName
            // 
            this.labelSetName.AutoSize = true;
            this.labelSetName.Location = new System.Drawing.Point(12, 52);
            this.labelSetName.Name = "labelSetName";
            this.labelSetName.TabIndex = 3;
            this.labelSetName.Text = "工程地点:";
            // 
            // textBoxSetName
            // 
            this.textBoxSetName.Location = new System.Drawing.Point(96, 48);
            this.textBoxSetName.Name = "textBoxSetName";
            this.textBoxSetName.Size = new System.Drawing.Size(300, 21);
            this.textBoxSetName.TabIndex = 4;
            // 
            // labelBuildUnit
            // 
            this.labelBuildUnit.AutoSize = true;
            this.labelBuildUnit.Location = new System.Drawing.Point(12, 78);
            this.labelBuildUnit.Name = "labelBuildUnit";
            this.labelBuildUnit.TabIndex = 5;
            this.labelBuildUnit.Text = "建设单位:";
            // 
            // textBoxBuildUnit
            // 
            this.textBoxBuildUnit.Location = new System.Drawing.Point(96, 74);
            this.textBoxBuildUnit.Name = "textBoxBuildUnit";
            this.textBoxBuildUnit.Size = new System.Drawing.Size(300, 21);
            this.textBoxBuildUnit.TabIndex = 6;
            // 
            // labelDesignUnit
            // 
            this.labelDesignUnit.AutoSize = true;
            this.labelDesignUnit.Location = new System.Drawing.Point(12, 104);
            this.labelDesignUnit.Name = "labelDesignUnit";
            this.labelDesignUnit.TabIndex = 7;
            this.labelDesignUnit.Text = "设计单位:";
            // 
            // textBoxDesignUnit
            // 
            this.textBoxDesignUnit.Location = new System.Drawing.Point(96, 100);
            this.textBoxDesignUnit.Name = "textBoxDesignUnit";
            this.textBoxDesignUnit.Size = new System.Drawing.Size(300, 21);
            this.textBoxDesignUnit.TabIndex = 8;
            // 
            // labelWorkers
            // 
            this.labelWorkers.AutoSize = true;
            this.labelWorkers.Location = new System.Drawing.Point(12, 130);
            this.labelWorkers.Name = "labelWorkers";
            this.labelWorkers.TabIndex = 9;
            this.labelWorkers.Text = "项目负责人:";
            // 
            // textBoxWorkers
            // 
            this.textBoxWorkers.Location = new System.Drawing.Point(96, 126);
            this.textBoxWorkers.Name = "textBoxWorkers";
            this.textBoxWorkers.Size = new System.Drawing.Size(300, 21);
            this.textBoxWorkers.TabIndex = 10;
            // 
            // labelProjectID
            // 
            this.labelProjectID.AutoSize = true;
            this.labelProjectID.Location = new System.Drawing.Point(12, 156);
            this.labelProjectID.Name = "labelProjectID";
            this.labelProjectID.TabIndex = 11;
            this.labelProjectID.Text = "项目编号:";
            // 
            // textBoxProjectID
            // 
            this.textBoxProjectID.Location = new System.Drawing.Point(96, 152);
            this.textBoxProjectID.Name = "textBoxProjectID";
            this.textBoxProjectID.Size = new System.Drawing.Size(300, 21);
            this.textBoxProjectID.TabIndex = 12;
            // 
            // labelMeasureDate
            // 
            this.labelMeasureDate.AutoSize = true;
            this.labelMeasureDate.Location = new System.Drawing.Point(12, 182);
            this.labelMeasureDate.Name = "labelMeasureDate";
            this.labelMeasureDate.TabIndex = 13;
            this.labelMeasureDate.Text = "监测日期:";
            // 
            // textBoxMeasureDate
            // 
            this.textBoxMeasureDate.Location = new System.Drawing.Point(96, 178);
            this.textBoxMeasureDate.Name = "textBoxMeasureDate";
            this.textBoxMeasureDate.Size = new System.Drawing.Size(300, 21);
            this.textBoxMeasureDate.TabIndex = 14;
            // 
            // labelStatus
            // 
            this.labelStatus.AutoSize = true;
            this.labelStatus.Location = new System.Drawing.Point(12, 208);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.TabIndex = 15;
            this.labelStatus.Text = "监测状态:";
            // 
            // comboBoxStatus
            // 
            this.comboBoxStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxStatus.Items.AddRange(new object[] {
            "正在监测",
            "结束监测",
            "暂停监测"});
            this.comboBoxStatus.Location = new System.Drawing.Point(96, 204);
            this.comboBoxStatus.Name = "comboBoxStatus";
            this.comboBoxStatus.Size = new System.Drawing.Size(120, 20);
            this.comboBoxStatus.TabIndex = 16;
            // 
            // checkBoxLogin
            // 
            this.checkBoxLogin.AutoSize = true;
            this.checkBoxLogin.Location = new System.Drawing.Point(12, 22);
            this.checkBoxLogin.Name = "checkBoxLogin";
            this.checkBoxLogin.TabIndex = 17;
            this.checkBoxLogin.Text = "登录口令:";
            // 
            // textBoxLoginPassword
            // 
            this.textBoxLoginPassword.Location = new System.Drawing.Point(96, 20);
            this.textBoxLoginPassword.Name = "textBoxLoginPassword";
            this.textBoxLoginPassword.PasswordChar = '*';
            this.textBoxLoginPassword.Size = new System.Drawing.Size(150, 21);
            this.textBoxLoginPassword.TabIndex = 18;
            // 
            // checkBoxEdit
            // 
            this.checkBoxEdit.AutoSize = true;
            this.checkBoxEdit.Location = new System.Drawing.Point(12, 48);
            this.checkBoxEdit.Name = "checkBoxEdit";
            this.checkBoxEdit.TabIndex = 19;
            this.checkBoxEdit.Text = "修改口令:";
            // 
            // textBoxEditPassword
            // 
            this.textBoxEditPassword.Location = new System.Drawing.Point(96, 46);
            this.textBoxEditPassword.Name = "textBoxEditPassword";
            this.textBoxEditPassword.PasswordChar = '*';
            this.textBoxEditPassword.Size = new System.Drawing.Size(150, 21);
            this.textBoxEditPassword.TabIndex = 20;
            // 
            // textBoxDxf
            // 
            this.textBoxDxf.Location = new System.Drawing.Point(12, 20);
            this.textBoxDxf.Name = "textBoxDxf";
            this.textBoxDxf.Size = new System.Drawing.Size(300, 21);
            this.textBoxDxf.TabIndex = 21;
            // 
            // buttonDxf
            // 
            this.buttonDxf.Location = new System.Drawing.Point(321, 19);
            this.buttonDxf.Name = "buttonDxf";
            this.buttonDxf.Size = new System.Drawing.Size(75, 23);
            this.buttonDxf.TabIndex = 22;
            this.buttonDxf.Text = "浏览...";
            this.buttonDxf.UseVisualStyleBackColor = true;
            this.buttonDxf.Click += new System.EventHandler(this.buttonDxf_Click);
            // 
            // checkBoxDrawBackGround
            // 
            this.checkBoxDrawBackGround.AutoSize = true;
            this.checkBoxDrawBackGround.Location = new System.Drawing.Point(12, 50);
            this.checkBoxDrawBackGround.Name = "checkBoxDrawBackGround";
            this.checkBoxDrawBackGround.TabIndex = 23;
            this.checkBoxDrawBackGround.Text = "绘制工程背景图";
            // 
            // buttonColor
            // 
            this.buttonColor.Location = new System.Drawing.Point(130, 46);
            this.buttonColor.Name = "buttonColor";
            this.buttonColor.Size = new System.Drawing.Size(120, 23);
            this.buttonColor.TabIndex = 24;
            this.buttonColor.Text = "背景图颜色";
            this.buttonColor.Click += new System.EventHandler(this.buttonColor_Click);
            // 
            // buttonColorOfBuilding
            // 
            this.buttonColorOfBuilding.Location = new System.Drawing.Point(260, 46);
            this.buttonColorOfBuilding.Name = "buttonColorOfBuilding";
            this.buttonColorOfBuilding.Size = new System.Drawing.Size(136, 23);
            this.buttonColorOfBuilding.TabIndex = 25;
            this.buttonColorOfBuilding.Text = "建筑物背景图颜色";
            this.buttonColorOfBuilding.Click += new System.EventHandler(this.buttonColor_Click);
            // 
            // groupBoxHeader
            // 
            this.groupBoxHeader.Controls.Add(this.labelName);
            this.groupBoxHeader.Controls.Add(this.textBoxName);
            this.groupBoxHeader.Controls.Add(this.labelSetName);
            this.groupBoxHeader.Controls.Add(this.textBoxSetName);
            this.groupBoxHeader.Controls.Add(this.labelBuildUnit);
            this.groupBoxHeader.Controls.Add(this.textBoxBuildUnit);
            this.groupBoxHeader.Controls.Add(this.labelDesignUnit);
            this.groupBoxHeader.Controls.Add(this.textBoxDesignUnit);
            this.groupBoxHeader.Controls.Add(this.labelWorkers);
            this.groupBoxHeader.Controls.Add(this.textBoxWorkers);
            this.groupBoxHeader.Controls.Add(this.labelProjectID);
            this.groupBoxHeader.Controls.Add(this.textBoxProjectID);
            this.groupBoxHeader.Controls.Add(this.labelMeasureDate);
            this.groupBoxHeader.Controls.Add(this.textBoxMeasureDate);
            this.groupBoxHeader.Controls.Add(this.labelStatus);
            this.groupBoxHeader.Controls.Add(this.comboBoxStatus);
            this.groupBoxHeader.Location = new System.Drawing.Point(12, 8);
            this.groupBoxHeader.Name = "groupBoxHeader";
            this.groupBoxHeader.Size = new System.Drawing.Size(410, 236);
            this.groupBoxHeader.TabIndex = 26;
            this.groupBoxHeader.TabStop = false;
            this.groupBoxHeader.Text = "工程概况";
            // 
            // groupBoxPassword
            // 
            this.groupBoxPassword.Controls.Add(this.checkBoxLogin);
            this.groupBoxPassword.Controls.Add(this.textBoxLoginPassword);
            this.groupBoxPassword.Controls.Add(this.checkBoxEdit);
            this.groupBoxPassword.Controls.Add(this.textBoxEditPassword);
            this.groupBoxPassword.Location = new System.Drawing.Point(12, 250);
            this.groupBoxPassword.Name = "groupBoxPassword";
            this.groupBoxPassword.Size = new System.Drawing.Size(410, 78);
            this.groupBoxPassword.TabIndex = 27;
            this.groupBoxPassword.TabStop = false;
            this.groupBoxPassword.Text = "口令";
            // 
            // groupBoxBackGround
            // 
            this.groupBoxBackGround.Controls.Add(this.textBoxDxf);
            this.groupBoxBackGround.Controls.Add(this.buttonDxf);
            this.groupBoxBackGround.Controls.Add(this.checkBoxDrawBackGround);
            this.groupBoxBackGround.Controls.Add(this.buttonColor);
            this.groupBoxBackGround.Controls.Add(this.buttonColorOfBuilding);
            this.groupBoxBackGround.Location = new System.Drawing.Point(12, 334);
            this.groupBoxBackGround.Name = "groupBoxBackGround";
            this.groupBoxBackGround.Size = new System.Drawing.Size(410, 80);
            this.groupBoxBackGround.TabIndex = 28;
            this.groupBoxBackGround.TabStop = false;
            this.groupBoxBackGround.Text = "工程背景图(DXF)";
            // 
            // labelPassword
            // 
            this.labelPassword.AutoSize = true;
            this.labelPassword.Location = new System.Drawing.Point(12, 428);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.TabIndex = 29;
            this.labelPassword.Text = "口令:";
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Location = new System.Drawing.Point(50, 424);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.PasswordChar = '*';
            this.textBoxPassword.Size = new System.Drawing.Size(110, 21);
            this.textBoxPassword.TabIndex = 30;
            // 
            // buttonUnlock
            // 
            this.buttonUnlock.Location = new System.Drawing.Point(166, 423);
            this.buttonUnlock.Name = "buttonUnlock";
            this.buttonUnlock.Size = new System.Drawing.Size(60, 23);
            this.buttonUnlock.TabIndex = 31;
            this.buttonUnlock.Text = "解锁";
            this.buttonUnlock.UseVisualStyleBackColor = true;
            this.buttonUnlock.Click += new System.EventHandler(this.buttonUnlock_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(266, 423);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 32;
            this.button1.Text = "确定";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(347, 423);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 33;
            this.button2.Text = "取消";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "DXF 文件(*.dxf)|*.dxf";
            // 
            // PjsManagerForm
            // 
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(434, 457);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.buttonUnlock);
            this.Controls.Add(this.textBoxPassword);
            this.Controls.Add(this.labelPassword);
            this.Controls.Add(this.groupBoxBackGround);
            this.Controls.Add(this.groupBoxPassword);
            this.Controls.Add(this.groupBoxHeader);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PjsManagerForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "工程监测管理";
            this.groupBoxHeader.ResumeLayout(false);
            this.groupBoxHeader.PerformLayout();
            this.groupBoxPassword.ResumeLayout(false);
            this.groupBoxPassword.PerformLayout();
            this.groupBoxBackGround.ResumeLayout(false);
            this.groupBoxBackGround.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Label labelSetName;
        private System.Windows.Forms.TextBox textBoxSetName;
        private System.Windows.Forms.Label labelBuildUnit;
        private System.Windows.Forms.TextBox textBoxBuildUnit;
        private System.Windows.Forms.Label labelDesignUnit;
        private System.Windows.Forms.TextBox textBoxDesignUnit;
        private System.Windows.Forms.Label labelWorkers;
        private System.Windows.Forms.TextBox textBoxWorkers;
        private System.Windows.Forms.Label labelProjectID;
        private System.Windows.Forms.TextBox textBoxProjectID;
        private System.Windows.Forms.Label labelMeasureDate;
        private System.Windows.Forms.TextBox textBoxMeasureDate;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.ComboBox comboBoxStatus;
        private System.Windows.Forms.CheckBox checkBoxLogin;
        private System.Windows.Forms.TextBox textBoxLoginPassword;
        private System.Windows.Forms.CheckBox checkBoxEdit;
        private System.Windows.Forms.TextBox textBoxEditPassword;
        private System.Windows.Forms.TextBox textBoxDxf;
        private System.Windows.Forms.Button buttonDxf;
        private System.Windows.Forms.CheckBox checkBoxDrawBackGround;
        private System.Windows.Forms.Button buttonColor;
        private System.Windows.Forms.Button buttonColorOfBuilding;
        private System.Windows.Forms.GroupBox groupBoxHeader;
        private System.Windows.Forms.GroupBox groupBoxPassword;
        private System.Windows.Forms.GroupBox groupBoxBackGround;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.Button buttonUnlock;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.ColorDialog colorDialog1;
    }
}
