using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;
using MySql.Data.MySqlClient;
using System.Threading;
namespace Settlement10x
{
    public partial class MainForm : Form//是声明继承于Form类
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.Mainmenu = new System.Windows.Forms.MenuStrip();
            this.ProjectFileCommand = new System.Windows.Forms.ToolStripMenuItem();
            this.NewProject = new System.Windows.Forms.ToolStripMenuItem();
            this.OpenProject = new System.Windows.Forms.ToolStripMenuItem();
            this.RecentFilesItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.SaveProject = new System.Windows.Forms.ToolStripMenuItem();
            this.ProjectSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.ProjectDiv = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.LoadPointsData = new System.Windows.Forms.ToolStripMenuItem();
            this.LoadLeverData = new System.Windows.Forms.ToolStripMenuItem();
            this.LoadOtherPrjData = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.PrinterSet = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.Deform = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.FileMenuRegist = new System.Windows.Forms.ToolStripMenuItem();
            this.InputRegCode = new System.Windows.Forms.ToolStripMenuItem();
            this.InputUserName = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.SystemExitItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SysConfigCommand = new System.Windows.Forms.ToolStripMenuItem();
            this.LoadConfigItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DefaultCfg = new System.Windows.Forms.ToolStripMenuItem();
            this.SetTheDefaultLimitOfPoint = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator37 = new System.Windows.Forms.ToolStripSeparator();
            this.ProjectMapCfg = new System.Windows.Forms.ToolStripMenuItem();
            this.BuildingMapCfg = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator38 = new System.Windows.Forms.ToolStripSeparator();
            this.SPWY_CFG = new System.Windows.Forms.ToolStripMenuItem();
            this.MeanSPWYCfg = new System.Windows.Forms.ToolStripMenuItem();
            this.SPWYLineCFG = new System.Windows.Forms.ToolStripMenuItem();
            this.SPWYMassCFG = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator39 = new System.Windows.Forms.ToolStripSeparator();
            this.SPWY_MeanSpeedCFG = new System.Windows.Forms.ToolStripMenuItem();
            this.SPWY_PointSpeedCFG = new System.Windows.Forms.ToolStripMenuItem();
            this.SPWY_MassSpeedCFG = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator35 = new System.Windows.Forms.ToolStripSeparator();
            this.SPWYGradientMapCfg1 = new System.Windows.Forms.ToolStripMenuItem();
            this.SPWYGradientMapCfg2 = new System.Windows.Forms.ToolStripMenuItem();
            this.SCWY_CFG = new System.Windows.Forms.ToolStripMenuItem();
            this.SDWYLineCFG = new System.Windows.Forms.ToolStripMenuItem();
            this.SJWYLineCFG = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator40 = new System.Windows.Forms.ToolStripSeparator();
            this.SJWY_PointSpeedCFG = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator36 = new System.Windows.Forms.ToolStripSeparator();
            this.SCWYGradientMapCfg1 = new System.Windows.Forms.ToolStripMenuItem();
            this.SCWYGradientMapCfg2 = new System.Windows.Forms.ToolStripMenuItem();
            this.ST_CFG = new System.Windows.Forms.ToolStripMenuItem();
            this.BuildingMeanCfg = new System.Windows.Forms.ToolStripMenuItem();
            this.PointSettlementCfg = new System.Windows.Forms.ToolStripMenuItem();
            this.SettlementMass = new System.Windows.Forms.ToolStripMenuItem();
            this.PointSettlementErrorCfg = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator41 = new System.Windows.Forms.ToolStripSeparator();
            this.BuildingMeanSpeedCfg = new System.Windows.Forms.ToolStripMenuItem();
            this.PointSettlementSpeedCfg = new System.Windows.Forms.ToolStripMenuItem();
            this.SettlementMassSpeedCFG = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator42 = new System.Windows.Forms.ToolStripSeparator();
            this.EqSettlement = new System.Windows.Forms.ToolStripMenuItem();
            this.EqSettlementVelocity = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator43 = new System.Windows.Forms.ToolStripSeparator();
            this.AreaEqSettlement = new System.Windows.Forms.ToolStripMenuItem();
            this.AreaEqSettlementVelocity = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator44 = new System.Windows.Forms.ToolStripSeparator();
            this.GradientMapCfg1 = new System.Windows.Forms.ToolStripMenuItem();
            this.GradientMapCfg2 = new System.Windows.Forms.ToolStripMenuItem();
            this.SW_CFG = new System.Windows.Forms.ToolStripMenuItem();
            this.MeanSWCfg = new System.Windows.Forms.ToolStripMenuItem();
            this.SWLineCFG = new System.Windows.Forms.ToolStripMenuItem();
            this.SWMassLineCFG = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator45 = new System.Windows.Forms.ToolStripSeparator();
            this.SW_MeanSpeedCfg = new System.Windows.Forms.ToolStripMenuItem();
            this.SW_PointSpeedCfg = new System.Windows.Forms.ToolStripMenuItem();
            this.SW_MassSpeedCfg = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator34 = new System.Windows.Forms.ToolStripSeparator();
            this.SWGradientMapCfg1 = new System.Windows.Forms.ToolStripMenuItem();
            this.SWGradientMapCfg2 = new System.Windows.Forms.ToolStripMenuItem();
            this.ZCZL_CFG = new System.Windows.Forms.ToolStripMenuItem();
            this.MeanZCZLCfg = new System.Windows.Forms.ToolStripMenuItem();
            this.ZCZLLineCFG = new System.Windows.Forms.ToolStripMenuItem();
            this.ZCZLMassLineCFG = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator46 = new System.Windows.Forms.ToolStripSeparator();
            this.ZCZL_MeanSpeedCfg = new System.Windows.Forms.ToolStripMenuItem();
            this.ZCZL_PointSpeedCfg = new System.Windows.Forms.ToolStripMenuItem();
            this.ZCZL_MassSpeedCfg = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator33 = new System.Windows.Forms.ToolStripSeparator();
            this.ZCZLGradientMapCfg1 = new System.Windows.Forms.ToolStripMenuItem();
            this.ZCZLGradientMapCfg2 = new System.Windows.Forms.ToolStripMenuItem();
            this.LF_CFG = new System.Windows.Forms.ToolStripMenuItem();
            this.MeanLFCfg = new System.Windows.Forms.ToolStripMenuItem();
            this.LFLineCFG = new System.Windows.Forms.ToolStripMenuItem();
            this.LFMassLineCFG = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator47 = new System.Windows.Forms.ToolStripSeparator();
            this.LF_MeanSpeedCfg = new System.Windows.Forms.ToolStripMenuItem();
            this.LF_PointSpeedCfg = new System.Windows.Forms.ToolStripMenuItem();
            this.LF_MassSpeedCfg = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator32 = new System.Windows.Forms.ToolStripSeparator();
            this.LFGradientMapCfg1 = new System.Windows.Forms.ToolStripMenuItem();
            this.LFGradientMapCfg2 = new System.Windows.Forms.ToolStripMenuItem();
            this.PjsCommand = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemNewPrj = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator26 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuItemNewJK = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemNewB = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemAddP = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemAdd_ST = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemAdd_SPWY = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemAdd_SCWY = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemAdd_ZCZL = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemAdd_SW = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemAdd_LF = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator30 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuItemAdd_GZJD = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemAdd_JDGC = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator27 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuItemSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemUnSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator28 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuItemDelPrj = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemDelB = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemDelP = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator29 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuItemPastData = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemPast_ST = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemPast_ZBWY = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemPast_SPWY = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemPast_SCWY = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemPast_ZCZL = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemPast_SW = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemPast_LF = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemLoadData = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemLoadDLeversData = new System.Windows.Forms.ToolStripMenuItem();
            this.SettlementTools = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_SPWY = new System.Windows.Forms.ToolStripMenuItem();
            this.SPWY_Meam = new System.Windows.Forms.ToolStripMenuItem();
            this.SPWY_Line = new System.Windows.Forms.ToolStripMenuItem();
            this.SPWY_MassLine = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this.SPWY_MeanSpeed = new System.Windows.Forms.ToolStripMenuItem();
            this.SPWY_PointSpeed = new System.Windows.Forms.ToolStripMenuItem();
            this.SPWY_MassSpeed = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator51 = new System.Windows.Forms.ToolStripSeparator();
            this.SPWY_ZKT1 = new System.Windows.Forms.ToolStripMenuItem();
            this.SPWY_ZKT2 = new System.Windows.Forms.ToolStripMenuItem();
            this.SPWY_ZKT3 = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_SCWY = new System.Windows.Forms.ToolStripMenuItem();
            this.SCWY_SDWY = new System.Windows.Forms.ToolStripMenuItem();
            this.SCWY_SJWY = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            this.SCWY_SJWYSpeed = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator52 = new System.Windows.Forms.ToolStripSeparator();
            this.SCWY_ZKT1 = new System.Windows.Forms.ToolStripMenuItem();
            this.SCWY_ZKT2 = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_ST = new System.Windows.Forms.ToolStripMenuItem();
            this.ST_Meam = new System.Windows.Forms.ToolStripMenuItem();
            this.ST_Line = new System.Windows.Forms.ToolStripMenuItem();
            this.ST_MassLine = new System.Windows.Forms.ToolStripMenuItem();
            this.ST_ErrorLine = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
            this.ST_MeanSpeed = new System.Windows.Forms.ToolStripMenuItem();
            this.ST_SpeedLine = new System.Windows.Forms.ToolStripMenuItem();
            this.ST_MassSpeed = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
            this.ST_Contour = new System.Windows.Forms.ToolStripMenuItem();
            this.ST_SpeedContour = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator19 = new System.Windows.Forms.ToolStripSeparator();
            this.ST_AreoContour = new System.Windows.Forms.ToolStripMenuItem();
            this.ST_AreoSpeedContour = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator20 = new System.Windows.Forms.ToolStripSeparator();
            this.ST_ZKT1 = new System.Windows.Forms.ToolStripMenuItem();
            this.ST_ZKT2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator21 = new System.Windows.Forms.ToolStripSeparator();
            this.ST_Value = new System.Windows.Forms.ToolStripMenuItem();
            this.ST_Error = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_SW = new System.Windows.Forms.ToolStripMenuItem();
            this.SW_Mean = new System.Windows.Forms.ToolStripMenuItem();
            this.SW_Line = new System.Windows.Forms.ToolStripMenuItem();
            this.SW_MassLine = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator22 = new System.Windows.Forms.ToolStripSeparator();
            this.SW_MeanSpeed = new System.Windows.Forms.ToolStripMenuItem();
            this.SW_PointSpeed = new System.Windows.Forms.ToolStripMenuItem();
            this.SW_MassSpeed = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator50 = new System.Windows.Forms.ToolStripSeparator();
            this.SW_ZKT1 = new System.Windows.Forms.ToolStripMenuItem();
            this.SW_ZKT2 = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_ZCZL = new System.Windows.Forms.ToolStripMenuItem();
            this.ZCZL_Mean = new System.Windows.Forms.ToolStripMenuItem();
            this.ZCZL_Line = new System.Windows.Forms.ToolStripMenuItem();
            this.ZCZL_Mass = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator23 = new System.Windows.Forms.ToolStripSeparator();
            this.ZCZL_MeanSpeed = new System.Windows.Forms.ToolStripMenuItem();
            this.ZCZL_PointSpeed = new System.Windows.Forms.ToolStripMenuItem();
            this.ZCZL_MassSpeed = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator49 = new System.Windows.Forms.ToolStripSeparator();
            this.ZCZL_ZKT1 = new System.Windows.Forms.ToolStripMenuItem();
            this.ZCZL_ZKT2 = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_LF = new System.Windows.Forms.ToolStripMenuItem();
            this.LF_Mean = new System.Windows.Forms.ToolStripMenuItem();
            this.LF_Line = new System.Windows.Forms.ToolStripMenuItem();
            this.LF_Mass = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator24 = new System.Windows.Forms.ToolStripSeparator();
            this.LF_MeanSpeed = new System.Windows.Forms.ToolStripMenuItem();
            this.LF_PointSpeed = new System.Windows.Forms.ToolStripMenuItem();
            this.LF_MassSpeed = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator48 = new System.Windows.Forms.ToolStripSeparator();
            this.LF_ZKT1 = new System.Windows.Forms.ToolStripMenuItem();
            this.LF_ZKT2 = new System.Windows.Forms.ToolStripMenuItem();
            this.IQ_RPCommand = new System.Windows.Forms.ToolStripMenuItem();
            this.RP_Tab = new System.Windows.Forms.ToolStripMenuItem();
            this.IqItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ST_Report = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator25 = new System.Windows.Forms.ToolStripSeparator();
            this.PJSManager = new System.Windows.Forms.ToolStripMenuItem();
            this.PjsWindows = new System.Windows.Forms.ToolStripMenuItem();
            this.WinCD = new System.Windows.Forms.ToolStripMenuItem();
            this.WinHP = new System.Windows.Forms.ToolStripMenuItem();
            this.WinZP = new System.Windows.Forms.ToolStripMenuItem();
            this.Help = new System.Windows.Forms.ToolStripMenuItem();
            this.AboutThis = new System.Windows.Forms.ToolStripMenuItem();
            this.工程文件FToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MaintoolBar = new System.Windows.Forms.ToolStrip();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.SavePjs = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton22 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton23 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton24 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton5 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton6 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton7 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton8 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton9 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton10 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton11 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton12 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton13 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton14 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton15 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton16 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton17 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton18 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton19 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton20 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton21 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator31 = new System.Windows.Forms.ToolStripSeparator();
            this.MainimageList = new System.Windows.Forms.ImageList(this.components);
            this.MaintoolTip = new System.Windows.Forms.ToolTip(this.components);
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.Pjs_timer = new System.Windows.Forms.Timer(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.新工程NToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.Mainmenu.SuspendLayout();
            this.MaintoolBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // Mainmenu
            // 
            this.Mainmenu.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Mainmenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ProjectFileCommand,
            this.SysConfigCommand,
            this.PjsCommand,
            this.SettlementTools,
            this.IQ_RPCommand,
            this.PjsWindows,
            this.Help});
            this.Mainmenu.Location = new System.Drawing.Point(0, 0);
            this.Mainmenu.MdiWindowListItem = this.PjsWindows;
            this.Mainmenu.Name = "Mainmenu";
            this.Mainmenu.Padding = new System.Windows.Forms.Padding(6, 3, 0, 3);
            this.Mainmenu.Size = new System.Drawing.Size(1028, 27);
            this.Mainmenu.TabIndex = 0;
            this.Mainmenu.Text = "系统主菜单";
            this.Mainmenu.MouseHover += new System.EventHandler(this.Mainmenu_MouseHover);
            // 
            // ProjectFileCommand
            // 
            this.ProjectFileCommand.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.NewProject,
            this.OpenProject,
            this.RecentFilesItem,
            this.toolStripSeparator1,
            this.SaveProject,
            this.ProjectSaveAs,
            this.ProjectDiv,
            this.toolStripSeparator3,
            this.LoadPointsData,
            this.LoadLeverData,
            this.LoadOtherPrjData,
            this.toolStripSeparator4,
            this.PrinterSet,
            this.toolStripSeparator5,
            this.Deform,
            this.toolStripSeparator6,
            this.FileMenuRegist,
            this.toolStripSeparator7,
            this.SystemExitItem});
            this.ProjectFileCommand.Name = "ProjectFileCommand";
            this.ProjectFileCommand.Size = new System.Drawing.Size(82, 21);
            this.ProjectFileCommand.Text = "工程文件(&F)";
            this.ProjectFileCommand.DropDownOpening += new System.EventHandler(this.ProjectFileCommand_DropDownOpening);
            // 
            // NewProject
            // 
            this.NewProject.Image = global::Settlement10x.Properties.Resources._new;
            this.NewProject.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.NewProject.Name = "NewProject";
            this.NewProject.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.NewProject.Size = new System.Drawing.Size(217, 22);
            this.NewProject.Tag = "";
            this.NewProject.Text = "新工程(&N)";
            this.NewProject.Click += new System.EventHandler(this.新工程NToolStripMenuItem1_Click);
            // 
            // OpenProject
            // 
            this.OpenProject.Image = global::Settlement10x.Properties.Resources.open;
            this.OpenProject.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.OpenProject.Name = "OpenProject";
            this.OpenProject.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.OpenProject.Size = new System.Drawing.Size(217, 22);
            this.OpenProject.Text = "打开工程";
            this.OpenProject.ToolTipText = "打开工程";
            this.OpenProject.Click += new System.EventHandler(this.打开工程ToolStripMenuItem_Click);
            // 
            // RecentFilesItem
            // 
            this.RecentFilesItem.Name = "RecentFilesItem";
            this.RecentFilesItem.Size = new System.Drawing.Size(217, 22);
            this.RecentFilesItem.Text = "最近打开的工程...";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(214, 6);
            // 
            // SaveProject
            // 
            this.SaveProject.Image = global::Settlement10x.Properties.Resources.save;
            this.SaveProject.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SaveProject.Name = "SaveProject";
            this.SaveProject.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.SaveProject.Size = new System.Drawing.Size(217, 22);
            this.SaveProject.Text = "保存工程";
            this.SaveProject.ToolTipText = "保存工程";
            this.SaveProject.Click += new System.EventHandler(this.保存工程ToolStripMenuItem_Click);
            // 
            // ProjectSaveAs
            // 
            this.ProjectSaveAs.Name = "ProjectSaveAs";
            this.ProjectSaveAs.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.ProjectSaveAs.Size = new System.Drawing.Size(217, 22);
            this.ProjectSaveAs.Text = "工程另存为...";
            this.ProjectSaveAs.ToolTipText = "工程另存为...";
            this.ProjectSaveAs.Click += new System.EventHandler(this.工程另存为ToolStripMenuItem_Click);
            // 
            // ProjectDiv
            // 
            this.ProjectDiv.Name = "ProjectDiv";
            this.ProjectDiv.Size = new System.Drawing.Size(217, 22);
            this.ProjectDiv.Text = "工程拆分";
            this.ProjectDiv.Click += new System.EventHandler(this.ProjectDiv_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(214, 6);
            // 
            // LoadPointsData
            // 
            this.LoadPointsData.Name = "LoadPointsData";
            this.LoadPointsData.Size = new System.Drawing.Size(217, 22);
            this.LoadPointsData.Text = "导入工程沉降点数据...";
            this.LoadPointsData.ToolTipText = "导入工程沉降点数据...";
            this.LoadPointsData.Click += new System.EventHandler(this.导入工程沉降点数据ToolStripMenuItem_Click);
            // 
            // LoadLeverData
            // 
            this.LoadLeverData.Name = "LoadLeverData";
            this.LoadLeverData.Size = new System.Drawing.Size(217, 22);
            this.LoadLeverData.Text = "导入数字水准仪沉降数据...";
            this.LoadLeverData.Click += new System.EventHandler(this.LoadLeverData_Click);
            // 
            // LoadOtherPrjData
            // 
            this.LoadOtherPrjData.Name = "LoadOtherPrjData";
            this.LoadOtherPrjData.Size = new System.Drawing.Size(217, 22);
            this.LoadOtherPrjData.Text = "装载外部工程数据...";
            this.LoadOtherPrjData.ToolTipText = "装载外部工程数据...";
            this.LoadOtherPrjData.Click += new System.EventHandler(this.LoadOtherPrjData_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(214, 6);
            // 
            // PrinterSet
            // 
            this.PrinterSet.Name = "PrinterSet";
            this.PrinterSet.Size = new System.Drawing.Size(217, 22);
            this.PrinterSet.Text = "打印机设置`";
            this.PrinterSet.Click += new System.EventHandler(this.PrinterSet_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(214, 6);
            // 
            // Deform
            // 
            this.Deform.Name = "Deform";
            this.Deform.Size = new System.Drawing.Size(217, 22);
            this.Deform.Text = "工作基点稳定性分析";
            this.Deform.ToolTipText = "工作基点稳定性分析";
            this.Deform.Click += new System.EventHandler(this.工作基点稳定性分析ToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(214, 6);
            // 
            // FileMenuRegist
            // 
            this.FileMenuRegist.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.InputRegCode,
            this.InputUserName});
            this.FileMenuRegist.Name = "FileMenuRegist";
            this.FileMenuRegist.Size = new System.Drawing.Size(217, 22);
            this.FileMenuRegist.Text = "注册/用户名";
            this.FileMenuRegist.ToolTipText = "注册/修改用户名";
            this.FileMenuRegist.DropDownOpening += new System.EventHandler(this.FileMenuRegist_DropDownOpening);
            // 
            // InputRegCode
            // 
            this.InputRegCode.Name = "InputRegCode";
            this.InputRegCode.Size = new System.Drawing.Size(112, 22);
            this.InputRegCode.Text = "注册";
            this.InputRegCode.ToolTipText = "注册";
            this.InputRegCode.Click += new System.EventHandler(this.InputRegCode_Click);
            // 
            // InputUserName
            // 
            this.InputUserName.Name = "InputUserName";
            this.InputUserName.Size = new System.Drawing.Size(112, 22);
            this.InputUserName.Text = "用户名";
            this.InputUserName.ToolTipText = "修改用户名";
            this.InputUserName.Click += new System.EventHandler(this.InputUserName_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(214, 6);
            // 
            // SystemExitItem
            // 
            this.SystemExitItem.Name = "SystemExitItem";
            this.SystemExitItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            this.SystemExitItem.Size = new System.Drawing.Size(217, 22);
            this.SystemExitItem.Text = "退出系统";
            this.SystemExitItem.ToolTipText = "退出系统";
            this.SystemExitItem.Click += new System.EventHandler(this.退出系统xToolStripMenuItem_Click);
            // 
            // SysConfigCommand
            // 
            this.SysConfigCommand.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.LoadConfigItem,
            this.DefaultCfg,
            this.SetTheDefaultLimitOfPoint,
            this.toolStripSeparator37,
            this.ProjectMapCfg,
            this.BuildingMapCfg,
            this.toolStripSeparator38,
            this.SPWY_CFG,
            this.SCWY_CFG,
            this.ST_CFG,
            this.SW_CFG,
            this.ZCZL_CFG,
            this.LF_CFG});
            this.SysConfigCommand.Name = "SysConfigCommand";
            this.SysConfigCommand.Size = new System.Drawing.Size(84, 21);
            this.SysConfigCommand.Text = "系统配置(&C)";
            // 
            // LoadConfigItem
            // 
            this.LoadConfigItem.Name = "LoadConfigItem";
            this.LoadConfigItem.Size = new System.Drawing.Size(244, 22);
            this.LoadConfigItem.Text = "复用已有工程的配置参数";
            this.LoadConfigItem.Click += new System.EventHandler(this.LoadConfigItem_Click);
            // 
            // DefaultCfg
            // 
            this.DefaultCfg.Name = "DefaultCfg";
            this.DefaultCfg.Size = new System.Drawing.Size(244, 22);
            this.DefaultCfg.Text = "装入默认的配置参数";
            this.DefaultCfg.Click += new System.EventHandler(this.DefaultCfg_Click);
            // 
            // SetTheDefaultLimitOfPoint
            // 
            this.SetTheDefaultLimitOfPoint.Name = "SetTheDefaultLimitOfPoint";
            this.SetTheDefaultLimitOfPoint.Size = new System.Drawing.Size(244, 22);
            this.SetTheDefaultLimitOfPoint.Text = "设置默认的变形限差及报警参数";
            this.SetTheDefaultLimitOfPoint.Click += new System.EventHandler(this.SetTheDefaultLimitOfPoint_Click);
            // 
            // toolStripSeparator37
            // 
            this.toolStripSeparator37.Name = "toolStripSeparator37";
            this.toolStripSeparator37.Size = new System.Drawing.Size(241, 6);
            // 
            // ProjectMapCfg
            // 
            this.ProjectMapCfg.Image = ((System.Drawing.Image)(resources.GetObject("ProjectMapCfg.Image")));
            this.ProjectMapCfg.ImageTransparentColor = System.Drawing.Color.White;
            this.ProjectMapCfg.Name = "ProjectMapCfg";
            this.ProjectMapCfg.Size = new System.Drawing.Size(244, 22);
            this.ProjectMapCfg.Text = "工程总平面图绘图配置";
            this.ProjectMapCfg.Click += new System.EventHandler(this.ProjectMapCfg_Click);
            // 
            // BuildingMapCfg
            // 
            this.BuildingMapCfg.Image = ((System.Drawing.Image)(resources.GetObject("BuildingMapCfg.Image")));
            this.BuildingMapCfg.ImageTransparentColor = System.Drawing.Color.White;
            this.BuildingMapCfg.Name = "BuildingMapCfg";
            this.BuildingMapCfg.Size = new System.Drawing.Size(244, 22);
            this.BuildingMapCfg.Text = "建筑物轮廓图绘图配置";
            this.BuildingMapCfg.Click += new System.EventHandler(this.BuildingMapCfg_Click);
            // 
            // toolStripSeparator38
            // 
            this.toolStripSeparator38.Name = "toolStripSeparator38";
            this.toolStripSeparator38.Size = new System.Drawing.Size(241, 6);
            // 
            // SPWY_CFG
            // 
            this.SPWY_CFG.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MeanSPWYCfg,
            this.SPWYLineCFG,
            this.SPWYMassCFG,
            this.toolStripSeparator39,
            this.SPWY_MeanSpeedCFG,
            this.SPWY_PointSpeedCFG,
            this.SPWY_MassSpeedCFG,
            this.toolStripSeparator35,
            this.SPWYGradientMapCfg1,
            this.SPWYGradientMapCfg2});
            this.SPWY_CFG.Image = ((System.Drawing.Image)(resources.GetObject("SPWY_CFG.Image")));
            this.SPWY_CFG.ImageTransparentColor = System.Drawing.Color.White;
            this.SPWY_CFG.Name = "SPWY_CFG";
            this.SPWY_CFG.Size = new System.Drawing.Size(244, 22);
            this.SPWY_CFG.Text = "水平位移分析配置";
            // 
            // MeanSPWYCfg
            // 
            this.MeanSPWYCfg.Image = ((System.Drawing.Image)(resources.GetObject("MeanSPWYCfg.Image")));
            this.MeanSPWYCfg.ImageTransparentColor = System.Drawing.Color.White;
            this.MeanSPWYCfg.Name = "MeanSPWYCfg";
            this.MeanSPWYCfg.Size = new System.Drawing.Size(232, 22);
            this.MeanSPWYCfg.Text = "平均水平位移过程线绘图配置";
            this.MeanSPWYCfg.Click += new System.EventHandler(this.MeanSPWYCfg_Click);
            // 
            // SPWYLineCFG
            // 
            this.SPWYLineCFG.Image = ((System.Drawing.Image)(resources.GetObject("SPWYLineCFG.Image")));
            this.SPWYLineCFG.ImageTransparentColor = System.Drawing.Color.White;
            this.SPWYLineCFG.Name = "SPWYLineCFG";
            this.SPWYLineCFG.Size = new System.Drawing.Size(232, 22);
            this.SPWYLineCFG.Text = "水平位移过程线绘图配置";
            this.SPWYLineCFG.Click += new System.EventHandler(this.SPWYLineCFG_Click);
            // 
            // SPWYMassCFG
            // 
            this.SPWYMassCFG.Image = ((System.Drawing.Image)(resources.GetObject("SPWYMassCFG.Image")));
            this.SPWYMassCFG.ImageTransparentColor = System.Drawing.Color.White;
            this.SPWYMassCFG.Name = "SPWYMassCFG";
            this.SPWYMassCFG.Size = new System.Drawing.Size(232, 22);
            this.SPWYMassCFG.Text = "水平位移过程线组合绘图配置";
            this.SPWYMassCFG.Click += new System.EventHandler(this.SPWYMassCFG_Click);
            // 
            // toolStripSeparator39
            // 
            this.toolStripSeparator39.Name = "toolStripSeparator39";
            this.toolStripSeparator39.Size = new System.Drawing.Size(229, 6);
            // 
            // SPWY_MeanSpeedCFG
            // 
            this.SPWY_MeanSpeedCFG.Image = ((System.Drawing.Image)(resources.GetObject("SPWY_MeanSpeedCFG.Image")));
            this.SPWY_MeanSpeedCFG.ImageTransparentColor = System.Drawing.Color.White;
            this.SPWY_MeanSpeedCFG.Name = "SPWY_MeanSpeedCFG";
            this.SPWY_MeanSpeedCFG.Size = new System.Drawing.Size(232, 22);
            this.SPWY_MeanSpeedCFG.Text = "平均水平位移速度线绘图配置";
            this.SPWY_MeanSpeedCFG.Click += new System.EventHandler(this.SPWY_MeanSpeedCFG_Click);
            // 
            // SPWY_PointSpeedCFG
            // 
            this.SPWY_PointSpeedCFG.Image = ((System.Drawing.Image)(resources.GetObject("SPWY_PointSpeedCFG.Image")));
            this.SPWY_PointSpeedCFG.ImageTransparentColor = System.Drawing.Color.White;
            this.SPWY_PointSpeedCFG.Name = "SPWY_PointSpeedCFG";
            this.SPWY_PointSpeedCFG.Size = new System.Drawing.Size(232, 22);
            this.SPWY_PointSpeedCFG.Text = "水平位移速度线绘图配置";
            this.SPWY_PointSpeedCFG.Click += new System.EventHandler(this.SPWY_PointSpeedCFG_Click);
            // 
            // SPWY_MassSpeedCFG
            // 
            this.SPWY_MassSpeedCFG.Image = ((System.Drawing.Image)(resources.GetObject("SPWY_MassSpeedCFG.Image")));
            this.SPWY_MassSpeedCFG.ImageTransparentColor = System.Drawing.Color.White;
            this.SPWY_MassSpeedCFG.Name = "SPWY_MassSpeedCFG";
            this.SPWY_MassSpeedCFG.Size = new System.Drawing.Size(232, 22);
            this.SPWY_MassSpeedCFG.Text = "水平位移速度线组合绘图配置";
            this.SPWY_MassSpeedCFG.Click += new System.EventHandler(this.SPWY_MassSpeedCFG_Click);
            // 
            // toolStripSeparator35
            // 
            this.toolStripSeparator35.Name = "toolStripSeparator35";
            this.toolStripSeparator35.Size = new System.Drawing.Size(229, 6);
            // 
            // SPWYGradientMapCfg1
            // 
            this.SPWYGradientMapCfg1.Image = ((System.Drawing.Image)(resources.GetObject("SPWYGradientMapCfg1.Image")));
            this.SPWYGradientMapCfg1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SPWYGradientMapCfg1.Name = "SPWYGradientMapCfg1";
            this.SPWYGradientMapCfg1.Size = new System.Drawing.Size(232, 22);
            this.SPWYGradientMapCfg1.Text = "水平位移展开图(1)绘图配置";
            this.SPWYGradientMapCfg1.Click += new System.EventHandler(this.SPWYGradientMapCfg1_Click);
            // 
            // SPWYGradientMapCfg2
            // 
            this.SPWYGradientMapCfg2.Image = ((System.Drawing.Image)(resources.GetObject("SPWYGradientMapCfg2.Image")));
            this.SPWYGradientMapCfg2.ImageTransparentColor = System.Drawing.Color.White;
            this.SPWYGradientMapCfg2.Name = "SPWYGradientMapCfg2";
            this.SPWYGradientMapCfg2.Size = new System.Drawing.Size(232, 22);
            this.SPWYGradientMapCfg2.Text = "水平位移展开图(2)绘图配置";
            this.SPWYGradientMapCfg2.Click += new System.EventHandler(this.SPWYGradientMapCfg2_Click);
            // 
            // SCWY_CFG
            // 
            this.SCWY_CFG.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SDWYLineCFG,
            this.SJWYLineCFG,
            this.toolStripSeparator40,
            this.SJWY_PointSpeedCFG,
            this.toolStripSeparator36,
            this.SCWYGradientMapCfg1,
            this.SCWYGradientMapCfg2});
            this.SCWY_CFG.Image = ((System.Drawing.Image)(resources.GetObject("SCWY_CFG.Image")));
            this.SCWY_CFG.ImageTransparentColor = System.Drawing.Color.White;
            this.SCWY_CFG.Name = "SCWY_CFG";
            this.SCWY_CFG.Size = new System.Drawing.Size(244, 22);
            this.SCWY_CFG.Text = "深层位移分析配置";
            // 
            // SDWYLineCFG
            // 
            this.SDWYLineCFG.Image = ((System.Drawing.Image)(resources.GetObject("SDWYLineCFG.Image")));
            this.SDWYLineCFG.ImageTransparentColor = System.Drawing.Color.White;
            this.SDWYLineCFG.Name = "SDWYLineCFG";
            this.SDWYLineCFG.Size = new System.Drawing.Size(223, 22);
            this.SDWYLineCFG.Text = "深度-位移曲线绘图配置";
            this.SDWYLineCFG.Click += new System.EventHandler(this.SDWYLineCFG_Click);
            // 
            // SJWYLineCFG
            // 
            this.SJWYLineCFG.Image = ((System.Drawing.Image)(resources.GetObject("SJWYLineCFG.Image")));
            this.SJWYLineCFG.ImageTransparentColor = System.Drawing.Color.White;
            this.SJWYLineCFG.Name = "SJWYLineCFG";
            this.SJWYLineCFG.Size = new System.Drawing.Size(223, 22);
            this.SJWYLineCFG.Text = "时间-位移曲线绘图配置";
            this.SJWYLineCFG.Click += new System.EventHandler(this.SJWYLineCFG_Click);
            // 
            // toolStripSeparator40
            // 
            this.toolStripSeparator40.Name = "toolStripSeparator40";
            this.toolStripSeparator40.Size = new System.Drawing.Size(220, 6);
            // 
            // SJWY_PointSpeedCFG
            // 
            this.SJWY_PointSpeedCFG.Image = ((System.Drawing.Image)(resources.GetObject("SJWY_PointSpeedCFG.Image")));
            this.SJWY_PointSpeedCFG.ImageTransparentColor = System.Drawing.Color.White;
            this.SJWY_PointSpeedCFG.Name = "SJWY_PointSpeedCFG";
            this.SJWY_PointSpeedCFG.Size = new System.Drawing.Size(223, 22);
            this.SJWY_PointSpeedCFG.Text = "时间_位移速度线绘图配置";
            this.SJWY_PointSpeedCFG.Click += new System.EventHandler(this.SJWY_PointSpeedCFG_Click);
            // 
            // toolStripSeparator36
            // 
            this.toolStripSeparator36.Name = "toolStripSeparator36";
            this.toolStripSeparator36.Size = new System.Drawing.Size(220, 6);
            // 
            // SCWYGradientMapCfg1
            // 
            this.SCWYGradientMapCfg1.Image = ((System.Drawing.Image)(resources.GetObject("SCWYGradientMapCfg1.Image")));
            this.SCWYGradientMapCfg1.ImageTransparentColor = System.Drawing.Color.White;
            this.SCWYGradientMapCfg1.Name = "SCWYGradientMapCfg1";
            this.SCWYGradientMapCfg1.Size = new System.Drawing.Size(223, 22);
            this.SCWYGradientMapCfg1.Text = "深层位移展开图(1)绘图配置";
            this.SCWYGradientMapCfg1.Click += new System.EventHandler(this.SCWYGradientMapCfg1_Click);
            // 
            // SCWYGradientMapCfg2
            // 
            this.SCWYGradientMapCfg2.Image = ((System.Drawing.Image)(resources.GetObject("SCWYGradientMapCfg2.Image")));
            this.SCWYGradientMapCfg2.ImageTransparentColor = System.Drawing.Color.White;
            this.SCWYGradientMapCfg2.Name = "SCWYGradientMapCfg2";
            this.SCWYGradientMapCfg2.Size = new System.Drawing.Size(223, 22);
            this.SCWYGradientMapCfg2.Text = "深层位移展开图(2)绘图配置";
            this.SCWYGradientMapCfg2.Click += new System.EventHandler(this.SCWYGradientMapCfg2_Click);
            // 
            // ST_CFG
            // 
            this.ST_CFG.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BuildingMeanCfg,
            this.PointSettlementCfg,
            this.SettlementMass,
            this.PointSettlementErrorCfg,
            this.toolStripSeparator41,
            this.BuildingMeanSpeedCfg,
            this.PointSettlementSpeedCfg,
            this.SettlementMassSpeedCFG,
            this.toolStripSeparator42,
            this.EqSettlement,
            this.EqSettlementVelocity,
            this.toolStripSeparator43,
            this.AreaEqSettlement,
            this.AreaEqSettlementVelocity,
            this.toolStripSeparator44,
            this.GradientMapCfg1,
            this.GradientMapCfg2});
            this.ST_CFG.Image = ((System.Drawing.Image)(resources.GetObject("ST_CFG.Image")));
            this.ST_CFG.ImageTransparentColor = System.Drawing.Color.White;
            this.ST_CFG.Name = "ST_CFG";
            this.ST_CFG.Size = new System.Drawing.Size(244, 22);
            this.ST_CFG.Text = "沉降分析配置";
            // 
            // BuildingMeanCfg
            // 
            this.BuildingMeanCfg.Image = ((System.Drawing.Image)(resources.GetObject("BuildingMeanCfg.Image")));
            this.BuildingMeanCfg.ImageTransparentColor = System.Drawing.Color.White;
            this.BuildingMeanCfg.Name = "BuildingMeanCfg";
            this.BuildingMeanCfg.Size = new System.Drawing.Size(256, 22);
            this.BuildingMeanCfg.Text = "建筑物平均沉降过程线绘图配置";
            this.BuildingMeanCfg.Click += new System.EventHandler(this.BuildingMeanCfg_Click);
            // 
            // PointSettlementCfg
            // 
            this.PointSettlementCfg.Image = ((System.Drawing.Image)(resources.GetObject("PointSettlementCfg.Image")));
            this.PointSettlementCfg.ImageTransparentColor = System.Drawing.Color.White;
            this.PointSettlementCfg.Name = "PointSettlementCfg";
            this.PointSettlementCfg.Size = new System.Drawing.Size(256, 22);
            this.PointSettlementCfg.Text = "沉降点沉降过程线绘图配置";
            this.PointSettlementCfg.Click += new System.EventHandler(this.PointSettlementCfg_Click);
            // 
            // SettlementMass
            // 
            this.SettlementMass.Image = ((System.Drawing.Image)(resources.GetObject("SettlementMass.Image")));
            this.SettlementMass.ImageTransparentColor = System.Drawing.Color.White;
            this.SettlementMass.Name = "SettlementMass";
            this.SettlementMass.Size = new System.Drawing.Size(256, 22);
            this.SettlementMass.Text = "建筑物沉降过程线组合绘图配置";
            this.SettlementMass.Click += new System.EventHandler(this.SettlementMass_Click);
            // 
            // PointSettlementErrorCfg
            // 
            this.PointSettlementErrorCfg.Image = ((System.Drawing.Image)(resources.GetObject("PointSettlementErrorCfg.Image")));
            this.PointSettlementErrorCfg.ImageTransparentColor = System.Drawing.Color.White;
            this.PointSettlementErrorCfg.Name = "PointSettlementErrorCfg";
            this.PointSettlementErrorCfg.Size = new System.Drawing.Size(256, 22);
            this.PointSettlementErrorCfg.Text = "沉降点沉降差过程线绘图配置";
            this.PointSettlementErrorCfg.Click += new System.EventHandler(this.PointSettlementErrorCfg_Click);
            // 
            // toolStripSeparator41
            // 
            this.toolStripSeparator41.Name = "toolStripSeparator41";
            this.toolStripSeparator41.Size = new System.Drawing.Size(253, 6);
            // 
            // BuildingMeanSpeedCfg
            // 
            this.BuildingMeanSpeedCfg.Image = ((System.Drawing.Image)(resources.GetObject("BuildingMeanSpeedCfg.Image")));
            this.BuildingMeanSpeedCfg.ImageTransparentColor = System.Drawing.Color.White;
            this.BuildingMeanSpeedCfg.Name = "BuildingMeanSpeedCfg";
            this.BuildingMeanSpeedCfg.Size = new System.Drawing.Size(256, 22);
            this.BuildingMeanSpeedCfg.Text = "建筑物平均沉降速度线绘图配置";
            this.BuildingMeanSpeedCfg.Click += new System.EventHandler(this.BuildingMeanSpeedCfg_Click);
            // 
            // PointSettlementSpeedCfg
            // 
            this.PointSettlementSpeedCfg.Image = ((System.Drawing.Image)(resources.GetObject("PointSettlementSpeedCfg.Image")));
            this.PointSettlementSpeedCfg.ImageTransparentColor = System.Drawing.Color.White;
            this.PointSettlementSpeedCfg.Name = "PointSettlementSpeedCfg";
            this.PointSettlementSpeedCfg.Size = new System.Drawing.Size(256, 22);
            this.PointSettlementSpeedCfg.Text = "沉降点沉降速度线绘图配置";
            this.PointSettlementSpeedCfg.Click += new System.EventHandler(this.PointSettlementSpeedCfg_Click);
            // 
            // SettlementMassSpeedCFG
            // 
            this.SettlementMassSpeedCFG.Image = ((System.Drawing.Image)(resources.GetObject("SettlementMassSpeedCFG.Image")));
            this.SettlementMassSpeedCFG.ImageTransparentColor = System.Drawing.Color.White;
            this.SettlementMassSpeedCFG.Name = "SettlementMassSpeedCFG";
            this.SettlementMassSpeedCFG.Size = new System.Drawing.Size(256, 22);
            this.SettlementMassSpeedCFG.Text = "建筑物沉降速度线组合绘图配置";
            this.SettlementMassSpeedCFG.Click += new System.EventHandler(this.SettlementMassSpeedCFG_Click);
            // 
            // toolStripSeparator42
            // 
            this.toolStripSeparator42.Name = "toolStripSeparator42";
            this.toolStripSeparator42.Size = new System.Drawing.Size(253, 6);
            // 
            // EqSettlement
            // 
            this.EqSettlement.Image = ((System.Drawing.Image)(resources.GetObject("EqSettlement.Image")));
            this.EqSettlement.ImageTransparentColor = System.Drawing.Color.White;
            this.EqSettlement.Name = "EqSettlement";
            this.EqSettlement.Size = new System.Drawing.Size(256, 22);
            this.EqSettlement.Text = "建筑物等沉降曲线绘图配置";
            this.EqSettlement.Click += new System.EventHandler(this.EqSettlement_Click);
            // 
            // EqSettlementVelocity
            // 
            this.EqSettlementVelocity.Image = ((System.Drawing.Image)(resources.GetObject("EqSettlementVelocity.Image")));
            this.EqSettlementVelocity.ImageTransparentColor = System.Drawing.Color.White;
            this.EqSettlementVelocity.Name = "EqSettlementVelocity";
            this.EqSettlementVelocity.Size = new System.Drawing.Size(256, 22);
            this.EqSettlementVelocity.Text = "建筑物等沉降速度曲线绘图配置";
            this.EqSettlementVelocity.Click += new System.EventHandler(this.EqSettlementVelocity_Click);
            // 
            // toolStripSeparator43
            // 
            this.toolStripSeparator43.Name = "toolStripSeparator43";
            this.toolStripSeparator43.Size = new System.Drawing.Size(253, 6);
            // 
            // AreaEqSettlement
            // 
            this.AreaEqSettlement.Image = ((System.Drawing.Image)(resources.GetObject("AreaEqSettlement.Image")));
            this.AreaEqSettlement.ImageTransparentColor = System.Drawing.Color.White;
            this.AreaEqSettlement.Name = "AreaEqSettlement";
            this.AreaEqSettlement.Size = new System.Drawing.Size(256, 22);
            this.AreaEqSettlement.Text = "工程区域等沉降曲线绘图配置";
            this.AreaEqSettlement.Click += new System.EventHandler(this.AreaEqSettlement_Click);
            // 
            // AreaEqSettlementVelocity
            // 
            this.AreaEqSettlementVelocity.Image = ((System.Drawing.Image)(resources.GetObject("AreaEqSettlementVelocity.Image")));
            this.AreaEqSettlementVelocity.ImageTransparentColor = System.Drawing.Color.White;
            this.AreaEqSettlementVelocity.Name = "AreaEqSettlementVelocity";
            this.AreaEqSettlementVelocity.Size = new System.Drawing.Size(256, 22);
            this.AreaEqSettlementVelocity.Text = "工程区域等沉降速度曲线绘图配置";
            this.AreaEqSettlementVelocity.Click += new System.EventHandler(this.AreaEqSettlementVelocity_Click);
            // 
            // toolStripSeparator44
            // 
            this.toolStripSeparator44.Name = "toolStripSeparator44";
            this.toolStripSeparator44.Size = new System.Drawing.Size(253, 6);
            // 
            // GradientMapCfg1
            // 
            this.GradientMapCfg1.Image = ((System.Drawing.Image)(resources.GetObject("GradientMapCfg1.Image")));
            this.GradientMapCfg1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.GradientMapCfg1.Name = "GradientMapCfg1";
            this.GradientMapCfg1.Size = new System.Drawing.Size(256, 22);
            this.GradientMapCfg1.Text = "沉降展开图(1)绘图配置";
            this.GradientMapCfg1.Click += new System.EventHandler(this.GradientMapCfg1_Click);
            // 
            // GradientMapCfg2
            // 
            this.GradientMapCfg2.Image = ((System.Drawing.Image)(resources.GetObject("GradientMapCfg2.Image")));
            this.GradientMapCfg2.ImageTransparentColor = System.Drawing.Color.White;
            this.GradientMapCfg2.Name = "GradientMapCfg2";
            this.GradientMapCfg2.Size = new System.Drawing.Size(256, 22);
            this.GradientMapCfg2.Text = "沉降展开图(2)绘图配置";
            this.GradientMapCfg2.Click += new System.EventHandler(this.GradientMapCfg2_Click);
            // 
            // SW_CFG
            // 
            this.SW_CFG.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MeanSWCfg,
            this.SWLineCFG,
            this.SWMassLineCFG,
            this.toolStripSeparator45,
            this.SW_MeanSpeedCfg,
            this.SW_PointSpeedCfg,
            this.SW_MassSpeedCfg,
            this.toolStripSeparator34,
            this.SWGradientMapCfg1,
            this.SWGradientMapCfg2});
            this.SW_CFG.Image = ((System.Drawing.Image)(resources.GetObject("SW_CFG.Image")));
            this.SW_CFG.ImageTransparentColor = System.Drawing.Color.White;
            this.SW_CFG.Name = "SW_CFG";
            this.SW_CFG.Size = new System.Drawing.Size(244, 22);
            this.SW_CFG.Text = "水位分析配置";
            // 
            // MeanSWCfg
            // 
            this.MeanSWCfg.Image = ((System.Drawing.Image)(resources.GetObject("MeanSWCfg.Image")));
            this.MeanSWCfg.ImageTransparentColor = System.Drawing.Color.White;
            this.MeanSWCfg.Name = "MeanSWCfg";
            this.MeanSWCfg.Size = new System.Drawing.Size(232, 22);
            this.MeanSWCfg.Text = "平均水位变化过程线绘图配置";
            this.MeanSWCfg.Click += new System.EventHandler(this.MeanSWCfg_Click);
            // 
            // SWLineCFG
            // 
            this.SWLineCFG.Image = ((System.Drawing.Image)(resources.GetObject("SWLineCFG.Image")));
            this.SWLineCFG.ImageTransparentColor = System.Drawing.Color.White;
            this.SWLineCFG.Name = "SWLineCFG";
            this.SWLineCFG.Size = new System.Drawing.Size(232, 22);
            this.SWLineCFG.Text = "水位变化过程线绘图配置";
            this.SWLineCFG.Click += new System.EventHandler(this.SWLineCFG_Click);
            // 
            // SWMassLineCFG
            // 
            this.SWMassLineCFG.Image = ((System.Drawing.Image)(resources.GetObject("SWMassLineCFG.Image")));
            this.SWMassLineCFG.ImageTransparentColor = System.Drawing.Color.White;
            this.SWMassLineCFG.Name = "SWMassLineCFG";
            this.SWMassLineCFG.Size = new System.Drawing.Size(232, 22);
            this.SWMassLineCFG.Text = "水位变化过程线组合绘图配置";
            this.SWMassLineCFG.Click += new System.EventHandler(this.SWMassLineCFG_Click);
            // 
            // toolStripSeparator45
            // 
            this.toolStripSeparator45.Name = "toolStripSeparator45";
            this.toolStripSeparator45.Size = new System.Drawing.Size(229, 6);
            // 
            // SW_MeanSpeedCfg
            // 
            this.SW_MeanSpeedCfg.Image = ((System.Drawing.Image)(resources.GetObject("SW_MeanSpeedCfg.Image")));
            this.SW_MeanSpeedCfg.ImageTransparentColor = System.Drawing.Color.White;
            this.SW_MeanSpeedCfg.Name = "SW_MeanSpeedCfg";
            this.SW_MeanSpeedCfg.Size = new System.Drawing.Size(232, 22);
            this.SW_MeanSpeedCfg.Text = "平均水位变化速度线绘图配置";
            this.SW_MeanSpeedCfg.Click += new System.EventHandler(this.SW_MeanSpeedCfg_Click);
            // 
            // SW_PointSpeedCfg
            // 
            this.SW_PointSpeedCfg.Image = ((System.Drawing.Image)(resources.GetObject("SW_PointSpeedCfg.Image")));
            this.SW_PointSpeedCfg.ImageTransparentColor = System.Drawing.Color.White;
            this.SW_PointSpeedCfg.Name = "SW_PointSpeedCfg";
            this.SW_PointSpeedCfg.Size = new System.Drawing.Size(232, 22);
            this.SW_PointSpeedCfg.Text = "水位变化速度线绘图配置";
            this.SW_PointSpeedCfg.Click += new System.EventHandler(this.SW_PointSpeedCfg_Click);
            // 
            // SW_MassSpeedCfg
            // 
            this.SW_MassSpeedCfg.Image = ((System.Drawing.Image)(resources.GetObject("SW_MassSpeedCfg.Image")));
            this.SW_MassSpeedCfg.ImageTransparentColor = System.Drawing.Color.White;
            this.SW_MassSpeedCfg.Name = "SW_MassSpeedCfg";
            this.SW_MassSpeedCfg.Size = new System.Drawing.Size(232, 22);
            this.SW_MassSpeedCfg.Text = "水位变化速度线组合绘图配置";
            this.SW_MassSpeedCfg.Click += new System.EventHandler(this.SW_MassSpeedCfg_Click);
            // 
            // toolStripSeparator34
            // 
            this.toolStripSeparator34.Name = "toolStripSeparator34";
            this.toolStripSeparator34.Size = new System.Drawing.Size(229, 6);
            // 
            // SWGradientMapCfg1
            // 
            this.SWGradientMapCfg1.Image = ((System.Drawing.Image)(resources.GetObject("SWGradientMapCfg1.Image")));
            this.SWGradientMapCfg1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SWGradientMapCfg1.Name = "SWGradientMapCfg1";
            this.SWGradientMapCfg1.Size = new System.Drawing.Size(232, 22);
            this.SWGradientMapCfg1.Text = "水位变化展开图(1)绘图配置";
            this.SWGradientMapCfg1.Click += new System.EventHandler(this.SWGradientMapCfg1_Click);
            // 
            // SWGradientMapCfg2
            // 
            this.SWGradientMapCfg2.Image = ((System.Drawing.Image)(resources.GetObject("SWGradientMapCfg2.Image")));
            this.SWGradientMapCfg2.ImageTransparentColor = System.Drawing.Color.White;
            this.SWGradientMapCfg2.Name = "SWGradientMapCfg2";
            this.SWGradientMapCfg2.Size = new System.Drawing.Size(232, 22);
            this.SWGradientMapCfg2.Text = "水位变化展开图(2)绘图配置";
            this.SWGradientMapCfg2.Click += new System.EventHandler(this.SWGradientMapCfg2_Click);
            // 
            // ZCZL_CFG
            // 
            this.ZCZL_CFG.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MeanZCZLCfg,
            this.ZCZLLineCFG,
            this.ZCZLMassLineCFG,
            this.toolStripSeparator46,
            this.ZCZL_MeanSpeedCfg,
            this.ZCZL_PointSpeedCfg,
            this.ZCZL_MassSpeedCfg,
            this.toolStripSeparator33,
            this.ZCZLGradientMapCfg1,
            this.ZCZLGradientMapCfg2});
            this.ZCZL_CFG.Image = ((System.Drawing.Image)(resources.GetObject("ZCZL_CFG.Image")));
            this.ZCZL_CFG.ImageTransparentColor = System.Drawing.Color.White;
            this.ZCZL_CFG.Name = "ZCZL_CFG";
            this.ZCZL_CFG.Size = new System.Drawing.Size(244, 22);
            this.ZCZL_CFG.Text = "支撑轴力分析配置";
            // 
            // MeanZCZLCfg
            // 
            this.MeanZCZLCfg.Image = ((System.Drawing.Image)(resources.GetObject("MeanZCZLCfg.Image")));
            this.MeanZCZLCfg.ImageTransparentColor = System.Drawing.Color.White;
            this.MeanZCZLCfg.Name = "MeanZCZLCfg";
            this.MeanZCZLCfg.Size = new System.Drawing.Size(256, 22);
            this.MeanZCZLCfg.Text = "平均支撑轴力变化过程线绘图配置";
            this.MeanZCZLCfg.Click += new System.EventHandler(this.MeanZCZLCfg_Click);
            // 
            // ZCZLLineCFG
            // 
            this.ZCZLLineCFG.Image = ((System.Drawing.Image)(resources.GetObject("ZCZLLineCFG.Image")));
            this.ZCZLLineCFG.ImageTransparentColor = System.Drawing.Color.White;
            this.ZCZLLineCFG.Name = "ZCZLLineCFG";
            this.ZCZLLineCFG.Size = new System.Drawing.Size(256, 22);
            this.ZCZLLineCFG.Text = "支撑轴力变化过程线绘图配置";
            this.ZCZLLineCFG.Click += new System.EventHandler(this.ZCZLLineCFG_Click);
            // 
            // ZCZLMassLineCFG
            // 
            this.ZCZLMassLineCFG.Image = ((System.Drawing.Image)(resources.GetObject("ZCZLMassLineCFG.Image")));
            this.ZCZLMassLineCFG.ImageTransparentColor = System.Drawing.Color.White;
            this.ZCZLMassLineCFG.Name = "ZCZLMassLineCFG";
            this.ZCZLMassLineCFG.Size = new System.Drawing.Size(256, 22);
            this.ZCZLMassLineCFG.Text = "支撑轴力变化过程线组合绘图配置";
            this.ZCZLMassLineCFG.Click += new System.EventHandler(this.ZCZLMassLineCFG_Click);
            // 
            // toolStripSeparator46
            // 
            this.toolStripSeparator46.Name = "toolStripSeparator46";
            this.toolStripSeparator46.Size = new System.Drawing.Size(253, 6);
            // 
            // ZCZL_MeanSpeedCfg
            // 
            this.ZCZL_MeanSpeedCfg.Image = ((System.Drawing.Image)(resources.GetObject("ZCZL_MeanSpeedCfg.Image")));
            this.ZCZL_MeanSpeedCfg.ImageTransparentColor = System.Drawing.Color.White;
            this.ZCZL_MeanSpeedCfg.Name = "ZCZL_MeanSpeedCfg";
            this.ZCZL_MeanSpeedCfg.Size = new System.Drawing.Size(256, 22);
            this.ZCZL_MeanSpeedCfg.Text = "平均支撑轴力变化速度线绘图配置";
            this.ZCZL_MeanSpeedCfg.Click += new System.EventHandler(this.ZCZL_MeanSpeedCfg_Click);
            // 
            // ZCZL_PointSpeedCfg
            // 
            this.ZCZL_PointSpeedCfg.Image = ((System.Drawing.Image)(resources.GetObject("ZCZL_PointSpeedCfg.Image")));
            this.ZCZL_PointSpeedCfg.ImageTransparentColor = System.Drawing.Color.White;
            this.ZCZL_PointSpeedCfg.Name = "ZCZL_PointSpeedCfg";
            this.ZCZL_PointSpeedCfg.Size = new System.Drawing.Size(256, 22);
            this.ZCZL_PointSpeedCfg.Text = "支撑轴力变化速度线绘图配置";
            this.ZCZL_PointSpeedCfg.Click += new System.EventHandler(this.ZCZL_PointSpeedCfg_Click);
            // 
            // ZCZL_MassSpeedCfg
            // 
            this.ZCZL_MassSpeedCfg.Image = ((System.Drawing.Image)(resources.GetObject("ZCZL_MassSpeedCfg.Image")));
            this.ZCZL_MassSpeedCfg.ImageTransparentColor = System.Drawing.Color.White;
            this.ZCZL_MassSpeedCfg.Name = "ZCZL_MassSpeedCfg";
            this.ZCZL_MassSpeedCfg.Size = new System.Drawing.Size(256, 22);
            this.ZCZL_MassSpeedCfg.Text = "支撑轴力变化速度线组合绘图配置";
            this.ZCZL_MassSpeedCfg.Click += new System.EventHandler(this.ZCZL_MassSpeedCfg_Click);
            // 
            // toolStripSeparator33
            // 
            this.toolStripSeparator33.Name = "toolStripSeparator33";
            this.toolStripSeparator33.Size = new System.Drawing.Size(253, 6);
            // 
            // ZCZLGradientMapCfg1
            // 
            this.ZCZLGradientMapCfg1.Image = ((System.Drawing.Image)(resources.GetObject("ZCZLGradientMapCfg1.Image")));
            this.ZCZLGradientMapCfg1.ImageTransparentColor = System.Drawing.Color.White;
            this.ZCZLGradientMapCfg1.Name = "ZCZLGradientMapCfg1";
            this.ZCZLGradientMapCfg1.Size = new System.Drawing.Size(256, 22);
            this.ZCZLGradientMapCfg1.Text = "支撑轴力展开图(1)绘图配置";
            this.ZCZLGradientMapCfg1.Click += new System.EventHandler(this.ZCZLGradientMapCfg1_Click);
            // 
            // ZCZLGradientMapCfg2
            // 
            this.ZCZLGradientMapCfg2.Image = ((System.Drawing.Image)(resources.GetObject("ZCZLGradientMapCfg2.Image")));
            this.ZCZLGradientMapCfg2.ImageTransparentColor = System.Drawing.Color.White;
            this.ZCZLGradientMapCfg2.Name = "ZCZLGradientMapCfg2";
            this.ZCZLGradientMapCfg2.Size = new System.Drawing.Size(256, 22);
            this.ZCZLGradientMapCfg2.Text = "支撑轴力展开图(2)绘图配置";
            this.ZCZLGradientMapCfg2.Click += new System.EventHandler(this.ZCZLGradientMapCfg2_Click);
            // 
            // LF_CFG
            // 
            this.LF_CFG.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MeanLFCfg,
            this.LFLineCFG,
            this.LFMassLineCFG,
            this.toolStripSeparator47,
            this.LF_MeanSpeedCfg,
            this.LF_PointSpeedCfg,
            this.LF_MassSpeedCfg,
            this.toolStripSeparator32,
            this.LFGradientMapCfg1,
            this.LFGradientMapCfg2});
            this.LF_CFG.Image = ((System.Drawing.Image)(resources.GetObject("LF_CFG.Image")));
            this.LF_CFG.ImageTransparentColor = System.Drawing.Color.White;
            this.LF_CFG.Name = "LF_CFG";
            this.LF_CFG.Size = new System.Drawing.Size(244, 22);
            this.LF_CFG.Text = "裂缝分析配置";
            // 
            // MeanLFCfg
            // 
            this.MeanLFCfg.Image = ((System.Drawing.Image)(resources.GetObject("MeanLFCfg.Image")));
            this.MeanLFCfg.ImageTransparentColor = System.Drawing.Color.White;
            this.MeanLFCfg.Name = "MeanLFCfg";
            this.MeanLFCfg.Size = new System.Drawing.Size(232, 22);
            this.MeanLFCfg.Text = "平均裂缝变化过程线绘图配置";
            this.MeanLFCfg.Click += new System.EventHandler(this.MeanLFCfg_Click);
            // 
            // LFLineCFG
            // 
            this.LFLineCFG.Image = ((System.Drawing.Image)(resources.GetObject("LFLineCFG.Image")));
            this.LFLineCFG.ImageTransparentColor = System.Drawing.Color.White;
            this.LFLineCFG.Name = "LFLineCFG";
            this.LFLineCFG.Size = new System.Drawing.Size(232, 22);
            this.LFLineCFG.Text = "裂缝变化过程线绘图配置";
            this.LFLineCFG.Click += new System.EventHandler(this.LFLineCFG_Click);
            // 
            // LFMassLineCFG
            // 
            this.LFMassLineCFG.Image = ((System.Drawing.Image)(resources.GetObject("LFMassLineCFG.Image")));
            this.LFMassLineCFG.ImageTransparentColor = System.Drawing.Color.White;
            this.LFMassLineCFG.Name = "LFMassLineCFG";
            this.LFMassLineCFG.Size = new System.Drawing.Size(232, 22);
            this.LFMassLineCFG.Text = "裂缝变化过程线组合绘图配置";
            this.LFMassLineCFG.Click += new System.EventHandler(this.LFMassLineCFG_Click);
            // 
            // toolStripSeparator47
            // 
            this.toolStripSeparator47.Name = "toolStripSeparator47";
            this.toolStripSeparator47.Size = new System.Drawing.Size(229, 6);
            // 
            // LF_MeanSpeedCfg
            // 
            this.LF_MeanSpeedCfg.Image = ((System.Drawing.Image)(resources.GetObject("LF_MeanSpeedCfg.Image")));
            this.LF_MeanSpeedCfg.ImageTransparentColor = System.Drawing.Color.White;
            this.LF_MeanSpeedCfg.Name = "LF_MeanSpeedCfg";
            this.LF_MeanSpeedCfg.Size = new System.Drawing.Size(232, 22);
            this.LF_MeanSpeedCfg.Text = "平均裂缝变化速度线绘图配置";
            this.LF_MeanSpeedCfg.Click += new System.EventHandler(this.LF_MeanSpeedCfg_Click);
            // 
            // LF_PointSpeedCfg
            // 
            this.LF_PointSpeedCfg.Image = ((System.Drawing.Image)(resources.GetObject("LF_PointSpeedCfg.Image")));
            this.LF_PointSpeedCfg.ImageTransparentColor = System.Drawing.Color.White;
            this.LF_PointSpeedCfg.Name = "LF_PointSpeedCfg";
            this.LF_PointSpeedCfg.Size = new System.Drawing.Size(232, 22);
            this.LF_PointSpeedCfg.Text = "裂缝变化速度线绘图配置";
            this.LF_PointSpeedCfg.Click += new System.EventHandler(this.LF_PointSpeedCfg_Click);
            // 
            // LF_MassSpeedCfg
            // 
            this.LF_MassSpeedCfg.Image = ((System.Drawing.Image)(resources.GetObject("LF_MassSpeedCfg.Image")));
            this.LF_MassSpeedCfg.ImageTransparentColor = System.Drawing.Color.White;
            this.LF_MassSpeedCfg.Name = "LF_MassSpeedCfg";
            this.LF_MassSpeedCfg.Size = new System.Drawing.Size(232, 22);
            this.LF_MassSpeedCfg.Text = "裂缝变化速度线组合绘图配置";
            this.LF_MassSpeedCfg.Click += new System.EventHandler(this.LF_MassSpeedCfg_Click);
            // 
            // toolStripSeparator32
            // 
            this.toolStripSeparator32.Name = "toolStripSeparator32";
            this.toolStripSeparator32.Size = new System.Drawing.Size(229, 6);
            // 
            // LFGradientMapCfg1
            // 
            this.LFGradientMapCfg1.Image = ((System.Drawing.Image)(resources.GetObject("LFGradientMapCfg1.Image")));
            this.LFGradientMapCfg1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.LFGradientMapCfg1.Name = "LFGradientMapCfg1";
            this.LFGradientMapCfg1.Size = new System.Drawing.Size(232, 22);
            this.LFGradientMapCfg1.Text = "裂缝变化展开图(1)绘图配置";
            this.LFGradientMapCfg1.Click += new System.EventHandler(this.LFGradientMapCfg1_Click);
            // 
            // LFGradientMapCfg2
            // 
            this.LFGradientMapCfg2.Image = ((System.Drawing.Image)(resources.GetObject("LFGradientMapCfg2.Image")));
            this.LFGradientMapCfg2.ImageTransparentColor = System.Drawing.Color.White;
            this.LFGradientMapCfg2.Name = "LFGradientMapCfg2";
            this.LFGradientMapCfg2.Size = new System.Drawing.Size(232, 22);
            this.LFGradientMapCfg2.Text = "裂缝变化展开图(2)绘图配置";
            this.LFGradientMapCfg2.Click += new System.EventHandler(this.LFGradientMapCfg2_Click);
            // 
            // PjsCommand
            // 
            this.PjsCommand.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemNewPrj,
            this.toolStripSeparator26,
            this.MenuItemNewJK,
            this.MenuItemNewB,
            this.MenuItemAddP,
            this.toolStripSeparator27,
            this.MenuItemSelectAll,
            this.MenuItemUnSelect,
            this.toolStripSeparator28,
            this.MenuItemDelPrj,
            this.MenuItemDelB,
            this.MenuItemDelP,
            this.toolStripSeparator29,
            this.MenuItemPastData,
            this.MenuItemLoadData,
            this.MenuItemLoadDLeversData});
            this.PjsCommand.Name = "PjsCommand";
            this.PjsCommand.Size = new System.Drawing.Size(83, 21);
            this.PjsCommand.Text = "工程操作(&P)";
            this.PjsCommand.DropDownOpening += new System.EventHandler(this.PjsCommand_DropDownOpening);
            // 
            // MenuItemNewPrj
            // 
            this.MenuItemNewPrj.Name = "MenuItemNewPrj";
            this.MenuItemNewPrj.Size = new System.Drawing.Size(252, 22);
            this.MenuItemNewPrj.Text = "增加新工程";
            this.MenuItemNewPrj.Click += new System.EventHandler(this.MenuItemNewPrj_Click);
            // 
            // toolStripSeparator26
            // 
            this.toolStripSeparator26.Name = "toolStripSeparator26";
            this.toolStripSeparator26.Size = new System.Drawing.Size(249, 6);
            // 
            // MenuItemNewJK
            // 
            this.MenuItemNewJK.Name = "MenuItemNewJK";
            this.MenuItemNewJK.Size = new System.Drawing.Size(252, 22);
            this.MenuItemNewJK.Text = "增加基坑监测";
            this.MenuItemNewJK.Click += new System.EventHandler(this.MenuItemNewJK_Click);
            // 
            // MenuItemNewB
            // 
            this.MenuItemNewB.Name = "MenuItemNewB";
            this.MenuItemNewB.Size = new System.Drawing.Size(252, 22);
            this.MenuItemNewB.Text = "增加建筑物(工作基点、基点高差)";
            this.MenuItemNewB.Click += new System.EventHandler(this.MenuItemNewB_Click);
            // 
            // MenuItemAddP
            // 
            this.MenuItemAddP.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemAdd_ST,
            this.MenuItemAdd_SPWY,
            this.MenuItemAdd_SCWY,
            this.MenuItemAdd_ZCZL,
            this.MenuItemAdd_SW,
            this.MenuItemAdd_LF,
            this.toolStripSeparator30,
            this.MenuItemAdd_GZJD,
            this.MenuItemAdd_JDGC});
            this.MenuItemAddP.Name = "MenuItemAddP";
            this.MenuItemAddP.Size = new System.Drawing.Size(252, 22);
            this.MenuItemAddP.Text = "增加测点...";
            // 
            // MenuItemAdd_ST
            // 
            this.MenuItemAdd_ST.Name = "MenuItemAdd_ST";
            this.MenuItemAdd_ST.Size = new System.Drawing.Size(136, 22);
            this.MenuItemAdd_ST.Text = "沉降点";
            this.MenuItemAdd_ST.Click += new System.EventHandler(this.MenuItemAdd_ST_Click);
            // 
            // MenuItemAdd_SPWY
            // 
            this.MenuItemAdd_SPWY.Name = "MenuItemAdd_SPWY";
            this.MenuItemAdd_SPWY.Size = new System.Drawing.Size(136, 22);
            this.MenuItemAdd_SPWY.Text = "水平位移点";
            this.MenuItemAdd_SPWY.Click += new System.EventHandler(this.MenuItemAdd_SPWY_Click);
            // 
            // MenuItemAdd_SCWY
            // 
            this.MenuItemAdd_SCWY.Name = "MenuItemAdd_SCWY";
            this.MenuItemAdd_SCWY.Size = new System.Drawing.Size(136, 22);
            this.MenuItemAdd_SCWY.Text = "深层位移点";
            this.MenuItemAdd_SCWY.Click += new System.EventHandler(this.MenuItemAdd_SCWY_Click);
            // 
            // MenuItemAdd_ZCZL
            // 
            this.MenuItemAdd_ZCZL.Name = "MenuItemAdd_ZCZL";
            this.MenuItemAdd_ZCZL.Size = new System.Drawing.Size(136, 22);
            this.MenuItemAdd_ZCZL.Text = "支撑轴力点";
            this.MenuItemAdd_ZCZL.Click += new System.EventHandler(this.MenuItemAdd_ZCZL_Click);
            // 
            // MenuItemAdd_SW
            // 
            this.MenuItemAdd_SW.Name = "MenuItemAdd_SW";
            this.MenuItemAdd_SW.Size = new System.Drawing.Size(136, 22);
            this.MenuItemAdd_SW.Text = "水位测点";
            this.MenuItemAdd_SW.Click += new System.EventHandler(this.MenuItemAdd_SW_Click);
            // 
            // MenuItemAdd_LF
            // 
            this.MenuItemAdd_LF.Name = "MenuItemAdd_LF";
            this.MenuItemAdd_LF.Size = new System.Drawing.Size(136, 22);
            this.MenuItemAdd_LF.Text = "裂缝测点";
            this.MenuItemAdd_LF.Click += new System.EventHandler(this.MenuItemAdd_LF_Click);
            // 
            // toolStripSeparator30
            // 
            this.toolStripSeparator30.Name = "toolStripSeparator30";
            this.toolStripSeparator30.Size = new System.Drawing.Size(133, 6);
            // 
            // MenuItemAdd_GZJD
            // 
            this.MenuItemAdd_GZJD.Name = "MenuItemAdd_GZJD";
            this.MenuItemAdd_GZJD.Size = new System.Drawing.Size(136, 22);
            this.MenuItemAdd_GZJD.Text = "工作基点";
            this.MenuItemAdd_GZJD.Click += new System.EventHandler(this.MenuItemAdd_GZJD_Click);
            // 
            // MenuItemAdd_JDGC
            // 
            this.MenuItemAdd_JDGC.Name = "MenuItemAdd_JDGC";
            this.MenuItemAdd_JDGC.Size = new System.Drawing.Size(136, 22);
            this.MenuItemAdd_JDGC.Text = "基点高差";
            this.MenuItemAdd_JDGC.Click += new System.EventHandler(this.MenuItemAdd_JDGC_Click);
            // 
            // toolStripSeparator27
            // 
            this.toolStripSeparator27.Name = "toolStripSeparator27";
            this.toolStripSeparator27.Size = new System.Drawing.Size(249, 6);
            // 
            // MenuItemSelectAll
            // 
            this.MenuItemSelectAll.Name = "MenuItemSelectAll";
            this.MenuItemSelectAll.Size = new System.Drawing.Size(252, 22);
            this.MenuItemSelectAll.Text = "选择全部测点";
            this.MenuItemSelectAll.Click += new System.EventHandler(this.MenuItemSelectAll_Click);
            // 
            // MenuItemUnSelect
            // 
            this.MenuItemUnSelect.Name = "MenuItemUnSelect";
            this.MenuItemUnSelect.Size = new System.Drawing.Size(252, 22);
            this.MenuItemUnSelect.Text = "反选测点";
            this.MenuItemUnSelect.Click += new System.EventHandler(this.MenuItemUnSelect_Click);
            // 
            // toolStripSeparator28
            // 
            this.toolStripSeparator28.Name = "toolStripSeparator28";
            this.toolStripSeparator28.Size = new System.Drawing.Size(249, 6);
            // 
            // MenuItemDelPrj
            // 
            this.MenuItemDelPrj.Name = "MenuItemDelPrj";
            this.MenuItemDelPrj.Size = new System.Drawing.Size(252, 22);
            this.MenuItemDelPrj.Text = "删除工程";
            this.MenuItemDelPrj.Click += new System.EventHandler(this.MenuItemDelPrj_Click);
            // 
            // MenuItemDelB
            // 
            this.MenuItemDelB.Name = "MenuItemDelB";
            this.MenuItemDelB.Size = new System.Drawing.Size(252, 22);
            this.MenuItemDelB.Text = "删除建筑物(工作基点)";
            this.MenuItemDelB.Click += new System.EventHandler(this.MenuItemDelB_Click);
            // 
            // MenuItemDelP
            // 
            this.MenuItemDelP.Name = "MenuItemDelP";
            this.MenuItemDelP.Size = new System.Drawing.Size(252, 22);
            this.MenuItemDelP.Text = "删除测点";
            this.MenuItemDelP.Click += new System.EventHandler(this.MenuItemDelP_Click);
            // 
            // toolStripSeparator29
            // 
            this.toolStripSeparator29.Name = "toolStripSeparator29";
            this.toolStripSeparator29.Size = new System.Drawing.Size(249, 6);
            // 
            // MenuItemPastData
            // 
            this.MenuItemPastData.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemPast_ST,
            this.MenuItemPast_ZBWY,
            this.MenuItemPast_SPWY,
            this.MenuItemPast_SCWY,
            this.MenuItemPast_ZCZL,
            this.MenuItemPast_SW,
            this.MenuItemPast_LF});
            this.MenuItemPastData.Name = "MenuItemPastData";
            this.MenuItemPastData.Size = new System.Drawing.Size(252, 22);
            this.MenuItemPastData.Text = "粘贴输入建筑物/基坑变形数据";
            // 
            // MenuItemPast_ST
            // 
            this.MenuItemPast_ST.Name = "MenuItemPast_ST";
            this.MenuItemPast_ST.Size = new System.Drawing.Size(206, 22);
            this.MenuItemPast_ST.Text = "沉降/工作基点/基点高差";
            this.MenuItemPast_ST.Click += new System.EventHandler(this.MenuItemPast_ST_Click);
            // 
            // MenuItemPast_ZBWY
            // 
            this.MenuItemPast_ZBWY.Name = "MenuItemPast_ZBWY";
            this.MenuItemPast_ZBWY.Size = new System.Drawing.Size(206, 22);
            this.MenuItemPast_ZBWY.Text = "坐标水平位移";
            this.MenuItemPast_ZBWY.Click += new System.EventHandler(this.MenuItemPast_ZBWY_Click);
            // 
            // MenuItemPast_SPWY
            // 
            this.MenuItemPast_SPWY.Name = "MenuItemPast_SPWY";
            this.MenuItemPast_SPWY.Size = new System.Drawing.Size(206, 22);
            this.MenuItemPast_SPWY.Text = "距离水平位移";
            this.MenuItemPast_SPWY.Click += new System.EventHandler(this.MenuItemPast_SPWY_Click);
            // 
            // MenuItemPast_SCWY
            // 
            this.MenuItemPast_SCWY.Name = "MenuItemPast_SCWY";
            this.MenuItemPast_SCWY.Size = new System.Drawing.Size(206, 22);
            this.MenuItemPast_SCWY.Text = "深层位移";
            this.MenuItemPast_SCWY.Click += new System.EventHandler(this.MenuItemPast_SCWY_Click);
            // 
            // MenuItemPast_ZCZL
            // 
            this.MenuItemPast_ZCZL.Name = "MenuItemPast_ZCZL";
            this.MenuItemPast_ZCZL.Size = new System.Drawing.Size(206, 22);
            this.MenuItemPast_ZCZL.Text = "支撑轴力";
            this.MenuItemPast_ZCZL.Click += new System.EventHandler(this.MenuItemPast_ZCZL_Click);
            // 
            // MenuItemPast_SW
            // 
            this.MenuItemPast_SW.Name = "MenuItemPast_SW";
            this.MenuItemPast_SW.Size = new System.Drawing.Size(206, 22);
            this.MenuItemPast_SW.Text = "水位";
            this.MenuItemPast_SW.Click += new System.EventHandler(this.MenuItemPast_SW_Click);
            // 
            // MenuItemPast_LF
            // 
            this.MenuItemPast_LF.Name = "MenuItemPast_LF";
            this.MenuItemPast_LF.Size = new System.Drawing.Size(206, 22);
            this.MenuItemPast_LF.Text = "裂缝";
            this.MenuItemPast_LF.Click += new System.EventHandler(this.MenuItemPast_LF_Click);
            // 
            // MenuItemLoadData
            // 
            this.MenuItemLoadData.Name = "MenuItemLoadData";
            this.MenuItemLoadData.Size = new System.Drawing.Size(252, 22);
            this.MenuItemLoadData.Text = "导入工程沉降数据...";
            this.MenuItemLoadData.Click += new System.EventHandler(this.MenuItemLoadData_Click);
            // 
            // MenuItemLoadDLeversData
            // 
            this.MenuItemLoadDLeversData.Name = "MenuItemLoadDLeversData";
            this.MenuItemLoadDLeversData.Size = new System.Drawing.Size(252, 22);
            this.MenuItemLoadDLeversData.Text = "导入数字水准仪沉降数据...";
            this.MenuItemLoadDLeversData.Click += new System.EventHandler(this.MenuItemLoadDLeversData_Click);
            // 
            // SettlementTools
            // 
            this.SettlementTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItem_SPWY,
            this.MenuItem_SCWY,
            this.MenuItem_ST,
            this.MenuItem_SW,
            this.MenuItem_ZCZL,
            this.MenuItem_LF});
            this.SettlementTools.Name = "SettlementTools";
            this.SettlementTools.Size = new System.Drawing.Size(85, 21);
            this.SettlementTools.Text = "变形分析(&D)";
            this.SettlementTools.DropDownOpening += new System.EventHandler(this.SettlementTools_DropDownOpening);
            // 
            // MenuItem_SPWY
            // 
            this.MenuItem_SPWY.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SPWY_Meam,
            this.SPWY_Line,
            this.SPWY_MassLine,
            this.toolStripSeparator15,
            this.SPWY_MeanSpeed,
            this.SPWY_PointSpeed,
            this.SPWY_MassSpeed,
            this.toolStripSeparator51,
            this.SPWY_ZKT1,
            this.SPWY_ZKT2,
            this.SPWY_ZKT3});
            this.MenuItem_SPWY.Image = ((System.Drawing.Image)(resources.GetObject("MenuItem_SPWY.Image")));
            this.MenuItem_SPWY.ImageTransparentColor = System.Drawing.Color.White;
            this.MenuItem_SPWY.Name = "MenuItem_SPWY";
            this.MenuItem_SPWY.Size = new System.Drawing.Size(152, 22);
            this.MenuItem_SPWY.Text = "水平位移";
            // 
            // SPWY_Meam
            // 
            this.SPWY_Meam.Image = ((System.Drawing.Image)(resources.GetObject("SPWY_Meam.Image")));
            this.SPWY_Meam.ImageTransparentColor = System.Drawing.Color.White;
            this.SPWY_Meam.Name = "SPWY_Meam";
            this.SPWY_Meam.Size = new System.Drawing.Size(216, 22);
            this.SPWY_Meam.Text = "平均水平位移过程线";
            this.SPWY_Meam.Click += new System.EventHandler(this.SPWY_Meam_Click);
            // 
            // SPWY_Line
            // 
            this.SPWY_Line.Image = ((System.Drawing.Image)(resources.GetObject("SPWY_Line.Image")));
            this.SPWY_Line.ImageTransparentColor = System.Drawing.Color.White;
            this.SPWY_Line.Name = "SPWY_Line";
            this.SPWY_Line.Size = new System.Drawing.Size(216, 22);
            this.SPWY_Line.Text = "水平位移过程线";
            this.SPWY_Line.Click += new System.EventHandler(this.SPWY_Line_Click);
            // 
            // SPWY_MassLine
            // 
            this.SPWY_MassLine.Image = ((System.Drawing.Image)(resources.GetObject("SPWY_MassLine.Image")));
            this.SPWY_MassLine.ImageTransparentColor = System.Drawing.Color.White;
            this.SPWY_MassLine.Name = "SPWY_MassLine";
            this.SPWY_MassLine.Size = new System.Drawing.Size(216, 22);
            this.SPWY_MassLine.Text = "水平位移过程线组合";
            this.SPWY_MassLine.Click += new System.EventHandler(this.SPWY_MassLine_Click);
            // 
            // toolStripSeparator15
            // 
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            this.toolStripSeparator15.Size = new System.Drawing.Size(213, 6);
            // 
            // SPWY_MeanSpeed
            // 
            this.SPWY_MeanSpeed.Image = ((System.Drawing.Image)(resources.GetObject("SPWY_MeanSpeed.Image")));
            this.SPWY_MeanSpeed.ImageTransparentColor = System.Drawing.Color.White;
            this.SPWY_MeanSpeed.Name = "SPWY_MeanSpeed";
            this.SPWY_MeanSpeed.Size = new System.Drawing.Size(216, 22);
            this.SPWY_MeanSpeed.Text = "平均水平位移速度线";
            this.SPWY_MeanSpeed.Click += new System.EventHandler(this.SPWY_MeanSpeed_Click);
            // 
            // SPWY_PointSpeed
            // 
            this.SPWY_PointSpeed.Image = ((System.Drawing.Image)(resources.GetObject("SPWY_PointSpeed.Image")));
            this.SPWY_PointSpeed.ImageTransparentColor = System.Drawing.Color.White;
            this.SPWY_PointSpeed.Name = "SPWY_PointSpeed";
            this.SPWY_PointSpeed.Size = new System.Drawing.Size(216, 22);
            this.SPWY_PointSpeed.Text = "水平位移速度线";
            this.SPWY_PointSpeed.Click += new System.EventHandler(this.SPWY_PointSpeed_Click);
            // 
            // SPWY_MassSpeed
            // 
            this.SPWY_MassSpeed.Image = ((System.Drawing.Image)(resources.GetObject("SPWY_MassSpeed.Image")));
            this.SPWY_MassSpeed.ImageTransparentColor = System.Drawing.Color.White;
            this.SPWY_MassSpeed.Name = "SPWY_MassSpeed";
            this.SPWY_MassSpeed.Size = new System.Drawing.Size(216, 22);
            this.SPWY_MassSpeed.Text = "水平位移速度线组合";
            this.SPWY_MassSpeed.Click += new System.EventHandler(this.SPWY_MassSpeed_Click);
            // 
            // toolStripSeparator51
            // 
            this.toolStripSeparator51.Name = "toolStripSeparator51";
            this.toolStripSeparator51.Size = new System.Drawing.Size(213, 6);
            // 
            // SPWY_ZKT1
            // 
            this.SPWY_ZKT1.Image = ((System.Drawing.Image)(resources.GetObject("SPWY_ZKT1.Image")));
            this.SPWY_ZKT1.ImageTransparentColor = System.Drawing.Color.White;
            this.SPWY_ZKT1.Name = "SPWY_ZKT1";
            this.SPWY_ZKT1.Size = new System.Drawing.Size(216, 22);
            this.SPWY_ZKT1.Text = "水平位移展开图(1)";
            this.SPWY_ZKT1.Click += new System.EventHandler(this.SPWY_ZKT1_Click);
            // 
            // SPWY_ZKT2
            // 
            this.SPWY_ZKT2.Image = ((System.Drawing.Image)(resources.GetObject("SPWY_ZKT2.Image")));
            this.SPWY_ZKT2.ImageTransparentColor = System.Drawing.Color.White;
            this.SPWY_ZKT2.Name = "SPWY_ZKT2";
            this.SPWY_ZKT2.Size = new System.Drawing.Size(216, 22);
            this.SPWY_ZKT2.Text = "水平位移展开图(2)";
            this.SPWY_ZKT2.Click += new System.EventHandler(this.SPWY_ZKT2_Click);
            // 
            // SPWY_ZKT3
            // 
            this.SPWY_ZKT3.Name = "SPWY_ZKT3";
            this.SPWY_ZKT3.Size = new System.Drawing.Size(216, 22);
            this.SPWY_ZKT3.Text = "水平位移展开图(滑坡监测)";
            this.SPWY_ZKT3.Visible = false;
            this.SPWY_ZKT3.Click += new System.EventHandler(this.SPWY_ZKT3_Click);
            // 
            // MenuItem_SCWY
            // 
            this.MenuItem_SCWY.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SCWY_SDWY,
            this.SCWY_SJWY,
            this.toolStripSeparator16,
            this.SCWY_SJWYSpeed,
            this.toolStripSeparator52,
            this.SCWY_ZKT1,
            this.SCWY_ZKT2});
            this.MenuItem_SCWY.Image = ((System.Drawing.Image)(resources.GetObject("MenuItem_SCWY.Image")));
            this.MenuItem_SCWY.ImageTransparentColor = System.Drawing.Color.White;
            this.MenuItem_SCWY.Name = "MenuItem_SCWY";
            this.MenuItem_SCWY.Size = new System.Drawing.Size(152, 22);
            this.MenuItem_SCWY.Text = "深层位移";
            // 
            // SCWY_SDWY
            // 
            this.SCWY_SDWY.Image = ((System.Drawing.Image)(resources.GetObject("SCWY_SDWY.Image")));
            this.SCWY_SDWY.ImageTransparentColor = System.Drawing.Color.White;
            this.SCWY_SDWY.Name = "SCWY_SDWY";
            this.SCWY_SDWY.Size = new System.Drawing.Size(175, 22);
            this.SCWY_SDWY.Text = "深度-位移曲线图";
            this.SCWY_SDWY.Click += new System.EventHandler(this.SCWY_SDWY_Click);
            // 
            // SCWY_SJWY
            // 
            this.SCWY_SJWY.Image = ((System.Drawing.Image)(resources.GetObject("SCWY_SJWY.Image")));
            this.SCWY_SJWY.ImageTransparentColor = System.Drawing.Color.White;
            this.SCWY_SJWY.Name = "SCWY_SJWY";
            this.SCWY_SJWY.Size = new System.Drawing.Size(175, 22);
            this.SCWY_SJWY.Text = "时间-位移曲线图";
            this.SCWY_SJWY.Click += new System.EventHandler(this.SCWY_SJWY_Click);
            // 
            // toolStripSeparator16
            // 
            this.toolStripSeparator16.Name = "toolStripSeparator16";
            this.toolStripSeparator16.Size = new System.Drawing.Size(172, 6);
            // 
            // SCWY_SJWYSpeed
            // 
            this.SCWY_SJWYSpeed.Image = ((System.Drawing.Image)(resources.GetObject("SCWY_SJWYSpeed.Image")));
            this.SCWY_SJWYSpeed.ImageTransparentColor = System.Drawing.Color.White;
            this.SCWY_SJWYSpeed.Name = "SCWY_SJWYSpeed";
            this.SCWY_SJWYSpeed.Size = new System.Drawing.Size(175, 22);
            this.SCWY_SJWYSpeed.Text = "时间-位移速度线";
            this.SCWY_SJWYSpeed.Click += new System.EventHandler(this.SCWY_SJWYSpeed_Click);
            // 
            // toolStripSeparator52
            // 
            this.toolStripSeparator52.Name = "toolStripSeparator52";
            this.toolStripSeparator52.Size = new System.Drawing.Size(172, 6);
            // 
            // SCWY_ZKT1
            // 
            this.SCWY_ZKT1.Image = ((System.Drawing.Image)(resources.GetObject("SCWY_ZKT1.Image")));
            this.SCWY_ZKT1.ImageTransparentColor = System.Drawing.Color.White;
            this.SCWY_ZKT1.Name = "SCWY_ZKT1";
            this.SCWY_ZKT1.Size = new System.Drawing.Size(175, 22);
            this.SCWY_ZKT1.Text = "深层位移展开图(1)";
            this.SCWY_ZKT1.Click += new System.EventHandler(this.SCWY_ZKT1_Click);
            // 
            // SCWY_ZKT2
            // 
            this.SCWY_ZKT2.Image = ((System.Drawing.Image)(resources.GetObject("SCWY_ZKT2.Image")));
            this.SCWY_ZKT2.ImageTransparentColor = System.Drawing.Color.White;
            this.SCWY_ZKT2.Name = "SCWY_ZKT2";
            this.SCWY_ZKT2.Size = new System.Drawing.Size(175, 22);
            this.SCWY_ZKT2.Text = "深层位移展开图(2)";
            this.SCWY_ZKT2.Click += new System.EventHandler(this.SCWY_ZKT2_Click);
            // 
            // MenuItem_ST
            // 
            this.MenuItem_ST.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ST_Meam,
            this.ST_Line,
            this.ST_MassLine,
            this.ST_ErrorLine,
            this.toolStripSeparator17,
            this.ST_MeanSpeed,
            this.ST_SpeedLine,
            this.ST_MassSpeed,
            this.toolStripSeparator18,
            this.ST_Contour,
            this.ST_SpeedContour,
            this.toolStripSeparator19,
            this.ST_AreoContour,
            this.ST_AreoSpeedContour,
            this.toolStripSeparator20,
            this.ST_ZKT1,
            this.ST_ZKT2,
            this.toolStripSeparator21,
            this.ST_Value,
            this.ST_Error});
            this.MenuItem_ST.Image = ((System.Drawing.Image)(resources.GetObject("MenuItem_ST.Image")));
            this.MenuItem_ST.ImageTransparentColor = System.Drawing.Color.White;
            this.MenuItem_ST.Name = "MenuItem_ST";
            this.MenuItem_ST.Size = new System.Drawing.Size(152, 22);
            this.MenuItem_ST.Text = "沉降";
            // 
            // ST_Meam
            // 
            this.ST_Meam.Image = ((System.Drawing.Image)(resources.GetObject("ST_Meam.Image")));
            this.ST_Meam.ImageTransparentColor = System.Drawing.Color.White;
            this.ST_Meam.Name = "ST_Meam";
            this.ST_Meam.Size = new System.Drawing.Size(220, 22);
            this.ST_Meam.Text = "平均沉降过程线";
            this.ST_Meam.Click += new System.EventHandler(this.ST_Meam_Click);
            // 
            // ST_Line
            // 
            this.ST_Line.Image = ((System.Drawing.Image)(resources.GetObject("ST_Line.Image")));
            this.ST_Line.ImageTransparentColor = System.Drawing.Color.White;
            this.ST_Line.Name = "ST_Line";
            this.ST_Line.Size = new System.Drawing.Size(220, 22);
            this.ST_Line.Text = "沉降过程线";
            this.ST_Line.Click += new System.EventHandler(this.ST_Line_Click);
            // 
            // ST_MassLine
            // 
            this.ST_MassLine.Image = ((System.Drawing.Image)(resources.GetObject("ST_MassLine.Image")));
            this.ST_MassLine.ImageTransparentColor = System.Drawing.Color.White;
            this.ST_MassLine.Name = "ST_MassLine";
            this.ST_MassLine.Size = new System.Drawing.Size(220, 22);
            this.ST_MassLine.Text = "沉降过程线组合";
            this.ST_MassLine.Click += new System.EventHandler(this.ST_MassLine_Click);
            // 
            // ST_ErrorLine
            // 
            this.ST_ErrorLine.Image = ((System.Drawing.Image)(resources.GetObject("ST_ErrorLine.Image")));
            this.ST_ErrorLine.ImageTransparentColor = System.Drawing.Color.White;
            this.ST_ErrorLine.Name = "ST_ErrorLine";
            this.ST_ErrorLine.Size = new System.Drawing.Size(220, 22);
            this.ST_ErrorLine.Text = "沉降差过程线";
            this.ST_ErrorLine.Click += new System.EventHandler(this.ST_ErrorLine_Click);
            // 
            // toolStripSeparator17
            // 
            this.toolStripSeparator17.Name = "toolStripSeparator17";
            this.toolStripSeparator17.Size = new System.Drawing.Size(217, 6);
            // 
            // ST_MeanSpeed
            // 
            this.ST_MeanSpeed.Image = ((System.Drawing.Image)(resources.GetObject("ST_MeanSpeed.Image")));
            this.ST_MeanSpeed.ImageTransparentColor = System.Drawing.Color.White;
            this.ST_MeanSpeed.Name = "ST_MeanSpeed";
            this.ST_MeanSpeed.Size = new System.Drawing.Size(220, 22);
            this.ST_MeanSpeed.Text = "平均沉降速度线";
            this.ST_MeanSpeed.Click += new System.EventHandler(this.ST_MeanSpeed_Click);
            // 
            // ST_SpeedLine
            // 
            this.ST_SpeedLine.Image = ((System.Drawing.Image)(resources.GetObject("ST_SpeedLine.Image")));
            this.ST_SpeedLine.ImageTransparentColor = System.Drawing.Color.White;
            this.ST_SpeedLine.Name = "ST_SpeedLine";
            this.ST_SpeedLine.Size = new System.Drawing.Size(220, 22);
            this.ST_SpeedLine.Text = "沉降点沉降速度线";
            this.ST_SpeedLine.Click += new System.EventHandler(this.ST_SpeedLine_Click);
            // 
            // ST_MassSpeed
            // 
            this.ST_MassSpeed.Image = ((System.Drawing.Image)(resources.GetObject("ST_MassSpeed.Image")));
            this.ST_MassSpeed.ImageTransparentColor = System.Drawing.Color.White;
            this.ST_MassSpeed.Name = "ST_MassSpeed";
            this.ST_MassSpeed.Size = new System.Drawing.Size(220, 22);
            this.ST_MassSpeed.Text = "沉降速度线组合";
            this.ST_MassSpeed.Click += new System.EventHandler(this.ST_MassSpeed_Click);
            // 
            // toolStripSeparator18
            // 
            this.toolStripSeparator18.Name = "toolStripSeparator18";
            this.toolStripSeparator18.Size = new System.Drawing.Size(217, 6);
            // 
            // ST_Contour
            // 
            this.ST_Contour.Image = ((System.Drawing.Image)(resources.GetObject("ST_Contour.Image")));
            this.ST_Contour.ImageTransparentColor = System.Drawing.Color.White;
            this.ST_Contour.Name = "ST_Contour";
            this.ST_Contour.Size = new System.Drawing.Size(220, 22);
            this.ST_Contour.Text = "等沉降曲线图";
            this.ST_Contour.Click += new System.EventHandler(this.ST_Contour_Click);
            // 
            // ST_SpeedContour
            // 
            this.ST_SpeedContour.Image = ((System.Drawing.Image)(resources.GetObject("ST_SpeedContour.Image")));
            this.ST_SpeedContour.ImageTransparentColor = System.Drawing.Color.White;
            this.ST_SpeedContour.Name = "ST_SpeedContour";
            this.ST_SpeedContour.Size = new System.Drawing.Size(220, 22);
            this.ST_SpeedContour.Text = "等沉降速度曲线图";
            this.ST_SpeedContour.Click += new System.EventHandler(this.ST_SpeedContour_Click);
            // 
            // toolStripSeparator19
            // 
            this.toolStripSeparator19.Name = "toolStripSeparator19";
            this.toolStripSeparator19.Size = new System.Drawing.Size(217, 6);
            // 
            // ST_AreoContour
            // 
            this.ST_AreoContour.Image = ((System.Drawing.Image)(resources.GetObject("ST_AreoContour.Image")));
            this.ST_AreoContour.ImageTransparentColor = System.Drawing.Color.White;
            this.ST_AreoContour.Name = "ST_AreoContour";
            this.ST_AreoContour.Size = new System.Drawing.Size(220, 22);
            this.ST_AreoContour.Text = "工程区域等沉降曲线图";
            this.ST_AreoContour.Click += new System.EventHandler(this.ST_AreoContour_Click);
            // 
            // ST_AreoSpeedContour
            // 
            this.ST_AreoSpeedContour.Image = ((System.Drawing.Image)(resources.GetObject("ST_AreoSpeedContour.Image")));
            this.ST_AreoSpeedContour.ImageTransparentColor = System.Drawing.Color.White;
            this.ST_AreoSpeedContour.Name = "ST_AreoSpeedContour";
            this.ST_AreoSpeedContour.Size = new System.Drawing.Size(220, 22);
            this.ST_AreoSpeedContour.Text = "工程区域等沉降速度曲线图";
            this.ST_AreoSpeedContour.Click += new System.EventHandler(this.ST_AreoSpeedContour_Click);
            // 
            // toolStripSeparator20
            // 
            this.toolStripSeparator20.Name = "toolStripSeparator20";
            this.toolStripSeparator20.Size = new System.Drawing.Size(217, 6);
            // 
            // ST_ZKT1
            // 
            this.ST_ZKT1.Image = ((System.Drawing.Image)(resources.GetObject("ST_ZKT1.Image")));
            this.ST_ZKT1.ImageTransparentColor = System.Drawing.Color.White;
            this.ST_ZKT1.Name = "ST_ZKT1";
            this.ST_ZKT1.Size = new System.Drawing.Size(220, 22);
            this.ST_ZKT1.Text = "沉降展开图(1)";
            this.ST_ZKT1.Click += new System.EventHandler(this.ST_ZKT1_Click);
            // 
            // ST_ZKT2
            // 
            this.ST_ZKT2.Image = ((System.Drawing.Image)(resources.GetObject("ST_ZKT2.Image")));
            this.ST_ZKT2.ImageTransparentColor = System.Drawing.Color.White;
            this.ST_ZKT2.Name = "ST_ZKT2";
            this.ST_ZKT2.Size = new System.Drawing.Size(220, 22);
            this.ST_ZKT2.Text = "沉降展开图(2)";
            this.ST_ZKT2.Click += new System.EventHandler(this.ST_ZKT2_Click);
            // 
            // toolStripSeparator21
            // 
            this.toolStripSeparator21.Name = "toolStripSeparator21";
            this.toolStripSeparator21.Size = new System.Drawing.Size(217, 6);
            // 
            // ST_Value
            // 
            this.ST_Value.Image = ((System.Drawing.Image)(resources.GetObject("ST_Value.Image")));
            this.ST_Value.ImageTransparentColor = System.Drawing.Color.White;
            this.ST_Value.Name = "ST_Value";
            this.ST_Value.Size = new System.Drawing.Size(220, 22);
            this.ST_Value.Text = "沉降量统计分析";
            this.ST_Value.Click += new System.EventHandler(this.ST_Value_Click);
            // 
            // ST_Error
            // 
            this.ST_Error.Image = ((System.Drawing.Image)(resources.GetObject("ST_Error.Image")));
            this.ST_Error.ImageTransparentColor = System.Drawing.Color.White;
            this.ST_Error.Name = "ST_Error";
            this.ST_Error.Size = new System.Drawing.Size(220, 22);
            this.ST_Error.Text = "沉降差统计分析";
            this.ST_Error.Click += new System.EventHandler(this.ST_Error_Click);
            // 
            // MenuItem_SW
            // 
            this.MenuItem_SW.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SW_Mean,
            this.SW_Line,
            this.SW_MassLine,
            this.toolStripSeparator22,
            this.SW_MeanSpeed,
            this.SW_PointSpeed,
            this.SW_MassSpeed,
            this.toolStripSeparator50,
            this.SW_ZKT1,
            this.SW_ZKT2});
            this.MenuItem_SW.Image = ((System.Drawing.Image)(resources.GetObject("MenuItem_SW.Image")));
            this.MenuItem_SW.ImageTransparentColor = System.Drawing.Color.White;
            this.MenuItem_SW.Name = "MenuItem_SW";
            this.MenuItem_SW.Size = new System.Drawing.Size(152, 22);
            this.MenuItem_SW.Text = "水位";
            // 
            // SW_Mean
            // 
            this.SW_Mean.Image = ((System.Drawing.Image)(resources.GetObject("SW_Mean.Image")));
            this.SW_Mean.ImageTransparentColor = System.Drawing.Color.White;
            this.SW_Mean.Name = "SW_Mean";
            this.SW_Mean.Size = new System.Drawing.Size(184, 22);
            this.SW_Mean.Text = "平均水位变化过程线";
            this.SW_Mean.Click += new System.EventHandler(this.SW_Mean_Click);
            // 
            // SW_Line
            // 
            this.SW_Line.Image = ((System.Drawing.Image)(resources.GetObject("SW_Line.Image")));
            this.SW_Line.ImageTransparentColor = System.Drawing.Color.White;
            this.SW_Line.Name = "SW_Line";
            this.SW_Line.Size = new System.Drawing.Size(184, 22);
            this.SW_Line.Text = "水位变化过程线";
            this.SW_Line.Click += new System.EventHandler(this.SW_Line_Click);
            // 
            // SW_MassLine
            // 
            this.SW_MassLine.Image = ((System.Drawing.Image)(resources.GetObject("SW_MassLine.Image")));
            this.SW_MassLine.ImageTransparentColor = System.Drawing.Color.White;
            this.SW_MassLine.Name = "SW_MassLine";
            this.SW_MassLine.Size = new System.Drawing.Size(184, 22);
            this.SW_MassLine.Text = "水位变化过程线组合";
            this.SW_MassLine.Click += new System.EventHandler(this.SW_MassLine_Click);
            // 
            // toolStripSeparator22
            // 
            this.toolStripSeparator22.Name = "toolStripSeparator22";
            this.toolStripSeparator22.Size = new System.Drawing.Size(181, 6);
            // 
            // SW_MeanSpeed
            // 
            this.SW_MeanSpeed.Image = ((System.Drawing.Image)(resources.GetObject("SW_MeanSpeed.Image")));
            this.SW_MeanSpeed.ImageTransparentColor = System.Drawing.Color.White;
            this.SW_MeanSpeed.Name = "SW_MeanSpeed";
            this.SW_MeanSpeed.Size = new System.Drawing.Size(184, 22);
            this.SW_MeanSpeed.Text = "平均水位变化速度线";
            this.SW_MeanSpeed.Click += new System.EventHandler(this.SW_MeanSpeed_Click);
            // 
            // SW_PointSpeed
            // 
            this.SW_PointSpeed.Image = ((System.Drawing.Image)(resources.GetObject("SW_PointSpeed.Image")));
            this.SW_PointSpeed.ImageTransparentColor = System.Drawing.Color.White;
            this.SW_PointSpeed.Name = "SW_PointSpeed";
            this.SW_PointSpeed.Size = new System.Drawing.Size(184, 22);
            this.SW_PointSpeed.Text = "水位变化速度线";
            this.SW_PointSpeed.Click += new System.EventHandler(this.SW_PointSpeed_Click);
            // 
            // SW_MassSpeed
            // 
            this.SW_MassSpeed.Image = ((System.Drawing.Image)(resources.GetObject("SW_MassSpeed.Image")));
            this.SW_MassSpeed.ImageTransparentColor = System.Drawing.Color.White;
            this.SW_MassSpeed.Name = "SW_MassSpeed";
            this.SW_MassSpeed.Size = new System.Drawing.Size(184, 22);
            this.SW_MassSpeed.Text = "水位变化速度线组合";
            this.SW_MassSpeed.Click += new System.EventHandler(this.SW_MassSpeed_Click);
            // 
            // toolStripSeparator50
            // 
            this.toolStripSeparator50.Name = "toolStripSeparator50";
            this.toolStripSeparator50.Size = new System.Drawing.Size(181, 6);
            // 
            // SW_ZKT1
            // 
            this.SW_ZKT1.Image = ((System.Drawing.Image)(resources.GetObject("SW_ZKT1.Image")));
            this.SW_ZKT1.ImageTransparentColor = System.Drawing.Color.White;
            this.SW_ZKT1.Name = "SW_ZKT1";
            this.SW_ZKT1.Size = new System.Drawing.Size(184, 22);
            this.SW_ZKT1.Text = "水位变化展开图(1)";
            this.SW_ZKT1.Click += new System.EventHandler(this.SW_ZKT1_Click);
            // 
            // SW_ZKT2
            // 
            this.SW_ZKT2.Image = ((System.Drawing.Image)(resources.GetObject("SW_ZKT2.Image")));
            this.SW_ZKT2.ImageTransparentColor = System.Drawing.Color.White;
            this.SW_ZKT2.Name = "SW_ZKT2";
            this.SW_ZKT2.Size = new System.Drawing.Size(184, 22);
            this.SW_ZKT2.Text = "水位变化展开图(2)";
            this.SW_ZKT2.Click += new System.EventHandler(this.SW_ZKT2_Click);
            // 
            // MenuItem_ZCZL
            // 
            this.MenuItem_ZCZL.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ZCZL_Mean,
            this.ZCZL_Line,
            this.ZCZL_Mass,
            this.toolStripSeparator23,
            this.ZCZL_MeanSpeed,
            this.ZCZL_PointSpeed,
            this.ZCZL_MassSpeed,
            this.toolStripSeparator49,
            this.ZCZL_ZKT1,
            this.ZCZL_ZKT2});
            this.MenuItem_ZCZL.Image = ((System.Drawing.Image)(resources.GetObject("MenuItem_ZCZL.Image")));
            this.MenuItem_ZCZL.ImageTransparentColor = System.Drawing.Color.White;
            this.MenuItem_ZCZL.Name = "MenuItem_ZCZL";
            this.MenuItem_ZCZL.Size = new System.Drawing.Size(152, 22);
            this.MenuItem_ZCZL.Text = "支撑轴力";
            // 
            // ZCZL_Mean
            // 
            this.ZCZL_Mean.Image = ((System.Drawing.Image)(resources.GetObject("ZCZL_Mean.Image")));
            this.ZCZL_Mean.ImageTransparentColor = System.Drawing.Color.White;
            this.ZCZL_Mean.Name = "ZCZL_Mean";
            this.ZCZL_Mean.Size = new System.Drawing.Size(208, 22);
            this.ZCZL_Mean.Text = "平均支撑轴力变化过程线";
            this.ZCZL_Mean.Click += new System.EventHandler(this.ZCZL_Mean_Click);
            // 
            // ZCZL_Line
            // 
            this.ZCZL_Line.Image = ((System.Drawing.Image)(resources.GetObject("ZCZL_Line.Image")));
            this.ZCZL_Line.ImageTransparentColor = System.Drawing.Color.White;
            this.ZCZL_Line.Name = "ZCZL_Line";
            this.ZCZL_Line.Size = new System.Drawing.Size(208, 22);
            this.ZCZL_Line.Text = "支撑轴力变化过程线";
            this.ZCZL_Line.Click += new System.EventHandler(this.ZCZL_Line_Click);
            // 
            // ZCZL_Mass
            // 
            this.ZCZL_Mass.Image = ((System.Drawing.Image)(resources.GetObject("ZCZL_Mass.Image")));
            this.ZCZL_Mass.ImageTransparentColor = System.Drawing.Color.White;
            this.ZCZL_Mass.Name = "ZCZL_Mass";
            this.ZCZL_Mass.Size = new System.Drawing.Size(208, 22);
            this.ZCZL_Mass.Text = "支撑轴力变化过程线组合";
            this.ZCZL_Mass.Click += new System.EventHandler(this.ZCZL_Mass_Click);
            // 
            // toolStripSeparator23
            // 
            this.toolStripSeparator23.Name = "toolStripSeparator23";
            this.toolStripSeparator23.Size = new System.Drawing.Size(205, 6);
            // 
            // ZCZL_MeanSpeed
            // 
            this.ZCZL_MeanSpeed.Image = ((System.Drawing.Image)(resources.GetObject("ZCZL_MeanSpeed.Image")));
            this.ZCZL_MeanSpeed.ImageTransparentColor = System.Drawing.Color.White;
            this.ZCZL_MeanSpeed.Name = "ZCZL_MeanSpeed";
            this.ZCZL_MeanSpeed.Size = new System.Drawing.Size(208, 22);
            this.ZCZL_MeanSpeed.Text = "平均支撑轴力变化速度线";
            this.ZCZL_MeanSpeed.Click += new System.EventHandler(this.ZCZL_MeanSpeed_Click);
            // 
            // ZCZL_PointSpeed
            // 
            this.ZCZL_PointSpeed.Image = ((System.Drawing.Image)(resources.GetObject("ZCZL_PointSpeed.Image")));
            this.ZCZL_PointSpeed.ImageTransparentColor = System.Drawing.Color.White;
            this.ZCZL_PointSpeed.Name = "ZCZL_PointSpeed";
            this.ZCZL_PointSpeed.Size = new System.Drawing.Size(208, 22);
            this.ZCZL_PointSpeed.Text = "支撑轴力变化速度线";
            this.ZCZL_PointSpeed.Click += new System.EventHandler(this.ZCZL_PointSpeed_Click);
            // 
            // ZCZL_MassSpeed
            // 
            this.ZCZL_MassSpeed.Image = ((System.Drawing.Image)(resources.GetObject("ZCZL_MassSpeed.Image")));
            this.ZCZL_MassSpeed.ImageTransparentColor = System.Drawing.Color.White;
            this.ZCZL_MassSpeed.Name = "ZCZL_MassSpeed";
            this.ZCZL_MassSpeed.Size = new System.Drawing.Size(208, 22);
            this.ZCZL_MassSpeed.Text = "支撑轴力变化速度线组合";
            this.ZCZL_MassSpeed.Click += new System.EventHandler(this.ZCZL_MassSpeed_Click);
            // 
            // toolStripSeparator49
            // 
            this.toolStripSeparator49.Name = "toolStripSeparator49";
            this.toolStripSeparator49.Size = new System.Drawing.Size(205, 6);
            // 
            // ZCZL_ZKT1
            // 
            this.ZCZL_ZKT1.Image = ((System.Drawing.Image)(resources.GetObject("ZCZL_ZKT1.Image")));
            this.ZCZL_ZKT1.ImageTransparentColor = System.Drawing.Color.White;
            this.ZCZL_ZKT1.Name = "ZCZL_ZKT1";
            this.ZCZL_ZKT1.Size = new System.Drawing.Size(208, 22);
            this.ZCZL_ZKT1.Text = "支撑轴力展开图(1)";
            this.ZCZL_ZKT1.Click += new System.EventHandler(this.ZCZL_ZKT1_Click);
            // 
            // ZCZL_ZKT2
            // 
            this.ZCZL_ZKT2.Image = ((System.Drawing.Image)(resources.GetObject("ZCZL_ZKT2.Image")));
            this.ZCZL_ZKT2.ImageTransparentColor = System.Drawing.Color.White;
            this.ZCZL_ZKT2.Name = "ZCZL_ZKT2";
            this.ZCZL_ZKT2.Size = new System.Drawing.Size(208, 22);
            this.ZCZL_ZKT2.Text = "支撑轴力展开图(2)";
            this.ZCZL_ZKT2.Click += new System.EventHandler(this.ZCZL_ZKT2_Click);
            // 
            // MenuItem_LF
            // 
            this.MenuItem_LF.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.LF_Mean,
            this.LF_Line,
            this.LF_Mass,
            this.toolStripSeparator24,
            this.LF_MeanSpeed,
            this.LF_PointSpeed,
            this.LF_MassSpeed,
            this.toolStripSeparator48,
            this.LF_ZKT1,
            this.LF_ZKT2});
            this.MenuItem_LF.Image = ((System.Drawing.Image)(resources.GetObject("MenuItem_LF.Image")));
            this.MenuItem_LF.ImageTransparentColor = System.Drawing.Color.White;
            this.MenuItem_LF.Name = "MenuItem_LF";
            this.MenuItem_LF.Size = new System.Drawing.Size(152, 22);
            this.MenuItem_LF.Text = "裂缝";
            // 
            // LF_Mean
            // 
            this.LF_Mean.Image = ((System.Drawing.Image)(resources.GetObject("LF_Mean.Image")));
            this.LF_Mean.ImageTransparentColor = System.Drawing.Color.White;
            this.LF_Mean.Name = "LF_Mean";
            this.LF_Mean.Size = new System.Drawing.Size(184, 22);
            this.LF_Mean.Text = "平均裂缝变化过程线";
            this.LF_Mean.Click += new System.EventHandler(this.LF_Mean_Click);
            // 
            // LF_Line
            // 
            this.LF_Line.Image = ((System.Drawing.Image)(resources.GetObject("LF_Line.Image")));
            this.LF_Line.ImageTransparentColor = System.Drawing.Color.White;
            this.LF_Line.Name = "LF_Line";
            this.LF_Line.Size = new System.Drawing.Size(184, 22);
            this.LF_Line.Text = "裂缝变化过程线";
            this.LF_Line.Click += new System.EventHandler(this.LF_Line_Click);
            // 
            // LF_Mass
            // 
            this.LF_Mass.Image = ((System.Drawing.Image)(resources.GetObject("LF_Mass.Image")));
            this.LF_Mass.ImageTransparentColor = System.Drawing.Color.White;
            this.LF_Mass.Name = "LF_Mass";
            this.LF_Mass.Size = new System.Drawing.Size(184, 22);
            this.LF_Mass.Text = "裂缝变化过程线组合";
            this.LF_Mass.Click += new System.EventHandler(this.LF_Mass_Click);
            // 
            // toolStripSeparator24
            // 
            this.toolStripSeparator24.Name = "toolStripSeparator24";
            this.toolStripSeparator24.Size = new System.Drawing.Size(181, 6);
            // 
            // LF_MeanSpeed
            // 
            this.LF_MeanSpeed.Image = ((System.Drawing.Image)(resources.GetObject("LF_MeanSpeed.Image")));
            this.LF_MeanSpeed.Name = "LF_MeanSpeed";
            this.LF_MeanSpeed.Size = new System.Drawing.Size(184, 22);
            this.LF_MeanSpeed.Text = "平均裂缝变化速度线";
            this.LF_MeanSpeed.Click += new System.EventHandler(this.LF_MeanSpeed_Click);
            // 
            // LF_PointSpeed
            // 
            this.LF_PointSpeed.Image = ((System.Drawing.Image)(resources.GetObject("LF_PointSpeed.Image")));
            this.LF_PointSpeed.ImageTransparentColor = System.Drawing.Color.White;
            this.LF_PointSpeed.Name = "LF_PointSpeed";
            this.LF_PointSpeed.Size = new System.Drawing.Size(184, 22);
            this.LF_PointSpeed.Text = "裂缝变化速度线";
            this.LF_PointSpeed.Click += new System.EventHandler(this.LF_PointSpeed_Click);
            // 
            // LF_MassSpeed
            // 
            this.LF_MassSpeed.Image = ((System.Drawing.Image)(resources.GetObject("LF_MassSpeed.Image")));
            this.LF_MassSpeed.ImageTransparentColor = System.Drawing.Color.White;
            this.LF_MassSpeed.Name = "LF_MassSpeed";
            this.LF_MassSpeed.Size = new System.Drawing.Size(184, 22);
            this.LF_MassSpeed.Text = "裂缝变化速度线组合";
            this.LF_MassSpeed.Click += new System.EventHandler(this.LF_MassSpeed_Click);
            // 
            // toolStripSeparator48
            // 
            this.toolStripSeparator48.Name = "toolStripSeparator48";
            this.toolStripSeparator48.Size = new System.Drawing.Size(181, 6);
            // 
            // LF_ZKT1
            // 
            this.LF_ZKT1.Image = ((System.Drawing.Image)(resources.GetObject("LF_ZKT1.Image")));
            this.LF_ZKT1.ImageTransparentColor = System.Drawing.Color.White;
            this.LF_ZKT1.Name = "LF_ZKT1";
            this.LF_ZKT1.Size = new System.Drawing.Size(184, 22);
            this.LF_ZKT1.Text = "裂缝变化展开图(1)";
            this.LF_ZKT1.Click += new System.EventHandler(this.LF_ZKT1_Click);
            // 
            // LF_ZKT2
            // 
            this.LF_ZKT2.Image = ((System.Drawing.Image)(resources.GetObject("LF_ZKT2.Image")));
            this.LF_ZKT2.ImageTransparentColor = System.Drawing.Color.White;
            this.LF_ZKT2.Name = "LF_ZKT2";
            this.LF_ZKT2.Size = new System.Drawing.Size(184, 22);
            this.LF_ZKT2.Text = "裂缝变化展开图(2)";
            this.LF_ZKT2.Click += new System.EventHandler(this.LF_ZKY2_Click);
            // 
            // IQ_RPCommand
            // 
            this.IQ_RPCommand.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.RP_Tab,
            this.IqItem,
            this.ST_Report,
            this.toolStripSeparator25,
            this.PJSManager});
            this.IQ_RPCommand.Name = "IQ_RPCommand";
            this.IQ_RPCommand.Size = new System.Drawing.Size(73, 21);
            this.IQ_RPCommand.Text = "查询/报表";
            // 
            // RP_Tab
            // 
            this.RP_Tab.Image = ((System.Drawing.Image)(resources.GetObject("RP_Tab.Image")));
            this.RP_Tab.Name = "RP_Tab";
            this.RP_Tab.Size = new System.Drawing.Size(152, 22);
            this.RP_Tab.Text = "报表";
            this.RP_Tab.Click += new System.EventHandler(this.RP_Tab_Click);
            // 
            // IqItem
            // 
            this.IqItem.Image = ((System.Drawing.Image)(resources.GetObject("IqItem.Image")));
            this.IqItem.Name = "IqItem";
            this.IqItem.Size = new System.Drawing.Size(152, 22);
            this.IqItem.Text = "查询";
            this.IqItem.Click += new System.EventHandler(this.IqItem_Click);
            // 
            // ST_Report
            // 
            this.ST_Report.Name = "ST_Report";
            this.ST_Report.Size = new System.Drawing.Size(152, 22);
            this.ST_Report.Text = "变形分析报告";
            this.ST_Report.Click += new System.EventHandler(this.ST_Report_Click);
            // 
            // toolStripSeparator25
            // 
            this.toolStripSeparator25.Name = "toolStripSeparator25";
            this.toolStripSeparator25.Size = new System.Drawing.Size(149, 6);
            // 
            // PJSManager
            // 
            this.PJSManager.Name = "PJSManager";
            this.PJSManager.Size = new System.Drawing.Size(152, 22);
            this.PJSManager.Text = "工程监测管理";
            this.PJSManager.Click += new System.EventHandler(this.PJSManager_Click);
            // 
            // PjsWindows
            // 
            this.PjsWindows.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.WinCD,
            this.WinHP,
            this.WinZP});
            this.PjsWindows.Name = "PjsWindows";
            this.PjsWindows.Size = new System.Drawing.Size(44, 21);
            this.PjsWindows.Text = "窗口";
            // 
            // WinCD
            // 
            this.WinCD.Image = ((System.Drawing.Image)(resources.GetObject("WinCD.Image")));
            this.WinCD.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.WinCD.Name = "WinCD";
            this.WinCD.Size = new System.Drawing.Size(124, 22);
            this.WinCD.Text = "窗口层叠";
            this.WinCD.Click += new System.EventHandler(this.toolStripButton22_Click);
            // 
            // WinHP
            // 
            this.WinHP.Image = ((System.Drawing.Image)(resources.GetObject("WinHP.Image")));
            this.WinHP.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.WinHP.Name = "WinHP";
            this.WinHP.Size = new System.Drawing.Size(124, 22);
            this.WinHP.Text = "横向平铺";
            this.WinHP.Click += new System.EventHandler(this.toolStripButton23_Click);
            // 
            // WinZP
            // 
            this.WinZP.Image = ((System.Drawing.Image)(resources.GetObject("WinZP.Image")));
            this.WinZP.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.WinZP.Name = "WinZP";
            this.WinZP.Size = new System.Drawing.Size(124, 22);
            this.WinZP.Text = "纵向平铺";
            this.WinZP.Click += new System.EventHandler(this.toolStripButton24_Click);
            // 
            // Help
            // 
            this.Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AboutThis});
            this.Help.Name = "Help";
            this.Help.Size = new System.Drawing.Size(44, 21);
            this.Help.Text = "帮助";
            // 
            // AboutThis
            // 
            this.AboutThis.Name = "AboutThis";
            this.AboutThis.Size = new System.Drawing.Size(145, 22);
            this.AboutThis.Text = "关于本软件...";
            this.AboutThis.Click += new System.EventHandler(this.AboutThis_Click);
            // 
            // 工程文件FToolStripMenuItem
            // 
            this.工程文件FToolStripMenuItem.AutoToolTip = true;
            this.工程文件FToolStripMenuItem.Name = "工程文件FToolStripMenuItem";
            this.工程文件FToolStripMenuItem.Size = new System.Drawing.Size(103, 20);
            this.工程文件FToolStripMenuItem.Text = "工程文件(&F)";
            this.工程文件FToolStripMenuItem.ToolTipText = "操作工程文件";
            // 
            // MaintoolBar
            // 
            this.MaintoolBar.AllowDrop = true;
            this.MaintoolBar.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.MaintoolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton2,
            this.toolStripButton3,
            this.SavePjs,
            this.toolStripSeparator2,
            this.toolStripButton22,
            this.toolStripButton23,
            this.toolStripButton24,
            this.toolStripSeparator14,
            this.toolStripButton5,
            this.toolStripButton6,
            this.toolStripSeparator8,
            this.toolStripButton7,
            this.toolStripButton8,
            this.toolStripSeparator9,
            this.toolStripButton9,
            this.toolStripButton10,
            this.toolStripButton11,
            this.toolStripButton12,
            this.toolStripSeparator10,
            this.toolStripButton13,
            this.toolStripButton14,
            this.toolStripButton15,
            this.toolStripSeparator11,
            this.toolStripButton16,
            this.toolStripButton17,
            this.toolStripSeparator12,
            this.toolStripButton18,
            this.toolStripButton19,
            this.toolStripSeparator13,
            this.toolStripButton20,
            this.toolStripButton21,
            this.toolStripSeparator31});
            this.MaintoolBar.Location = new System.Drawing.Point(0, 27);
            this.MaintoolBar.Name = "MaintoolBar";
            this.MaintoolBar.Size = new System.Drawing.Size(1028, 25);
            this.MaintoolBar.TabIndex = 2;
            this.MaintoolBar.Text = "工具栏";
            this.MaintoolBar.MouseHover += new System.EventHandler(this.MaintoolBar_MouseHover);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.CheckOnClick = true;
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = global::Settlement10x.Properties.Resources._new;
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton2.Tag = "";
            this.toolStripButton2.Text = "新加工程";
            this.toolStripButton2.Click += new System.EventHandler(this.新工程NToolStripMenuItem1_Click);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton3.Image = global::Settlement10x.Properties.Resources.open;
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton3.Text = "打开工程";
            this.toolStripButton3.Click += new System.EventHandler(this.打开工程ToolStripMenuItem_Click);
            // 
            // SavePjs
            // 
            this.SavePjs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.SavePjs.Image = global::Settlement10x.Properties.Resources.save;
            this.SavePjs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SavePjs.Name = "SavePjs";
            this.SavePjs.Size = new System.Drawing.Size(23, 22);
            this.SavePjs.Text = "保存工程";
            this.SavePjs.Click += new System.EventHandler(this.保存工程ToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButton22
            // 
            this.toolStripButton22.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton22.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton22.Image")));
            this.toolStripButton22.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton22.Name = "toolStripButton22";
            this.toolStripButton22.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton22.Text = "窗口层叠`";
            this.toolStripButton22.Click += new System.EventHandler(this.toolStripButton22_Click);
            // 
            // toolStripButton23
            // 
            this.toolStripButton23.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton23.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton23.Image")));
            this.toolStripButton23.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton23.Name = "toolStripButton23";
            this.toolStripButton23.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton23.Text = "横向平铺";
            this.toolStripButton23.Click += new System.EventHandler(this.toolStripButton23_Click);
            // 
            // toolStripButton24
            // 
            this.toolStripButton24.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton24.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton24.Image")));
            this.toolStripButton24.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton24.Name = "toolStripButton24";
            this.toolStripButton24.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton24.Text = "纵向平铺";
            this.toolStripButton24.Click += new System.EventHandler(this.toolStripButton24_Click);
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            this.toolStripSeparator14.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButton5
            // 
            this.toolStripButton5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton5.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton5.Image")));
            this.toolStripButton5.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton5.Name = "toolStripButton5";
            this.toolStripButton5.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton5.Text = "查询";
            this.toolStripButton5.Click += new System.EventHandler(this.toolStripButton5_Click);
            // 
            // toolStripButton6
            // 
            this.toolStripButton6.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton6.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton6.Image")));
            this.toolStripButton6.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton6.Name = "toolStripButton6";
            this.toolStripButton6.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton6.Text = "报表";
            this.toolStripButton6.Click += new System.EventHandler(this.toolStripButton6_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButton7
            // 
            this.toolStripButton7.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton7.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton7.Image")));
            this.toolStripButton7.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButton7.Name = "toolStripButton7";
            this.toolStripButton7.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton7.Text = "沉降分析列表";
            this.toolStripButton7.Click += new System.EventHandler(this.toolStripButton7_Click);
            // 
            // toolStripButton8
            // 
            this.toolStripButton8.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton8.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton8.Image")));
            this.toolStripButton8.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButton8.Name = "toolStripButton8";
            this.toolStripButton8.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton8.Text = "沉降差分析列表";
            this.toolStripButton8.Click += new System.EventHandler(this.toolStripButton8_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButton9
            // 
            this.toolStripButton9.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton9.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton9.Image")));
            this.toolStripButton9.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButton9.Name = "toolStripButton9";
            this.toolStripButton9.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton9.Text = "平均变形过程线";
            this.toolStripButton9.Click += new System.EventHandler(this.toolStripButton9_Click);
            // 
            // toolStripButton10
            // 
            this.toolStripButton10.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton10.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton10.Image")));
            this.toolStripButton10.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButton10.Name = "toolStripButton10";
            this.toolStripButton10.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton10.Text = "变形过程线";
            this.toolStripButton10.Click += new System.EventHandler(this.toolStripButton10_Click);
            // 
            // toolStripButton11
            // 
            this.toolStripButton11.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton11.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton11.Image")));
            this.toolStripButton11.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton11.Name = "toolStripButton11";
            this.toolStripButton11.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton11.Text = "变形过程线组合";
            this.toolStripButton11.Click += new System.EventHandler(this.toolStripButton11_Click);
            // 
            // toolStripButton12
            // 
            this.toolStripButton12.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton12.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton12.Image")));
            this.toolStripButton12.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButton12.Name = "toolStripButton12";
            this.toolStripButton12.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton12.Text = "变形差过程线";
            this.toolStripButton12.Click += new System.EventHandler(this.toolStripButton12_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButton13
            // 
            this.toolStripButton13.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton13.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton13.Image")));
            this.toolStripButton13.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButton13.Name = "toolStripButton13";
            this.toolStripButton13.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton13.Text = "平均变形速度线";
            this.toolStripButton13.Click += new System.EventHandler(this.toolStripButton13_Click);
            // 
            // toolStripButton14
            // 
            this.toolStripButton14.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton14.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton14.Image")));
            this.toolStripButton14.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButton14.Name = "toolStripButton14";
            this.toolStripButton14.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton14.Text = "变形速度线";
            this.toolStripButton14.Click += new System.EventHandler(this.toolStripButton14_Click);
            // 
            // toolStripButton15
            // 
            this.toolStripButton15.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton15.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton15.Image")));
            this.toolStripButton15.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButton15.Name = "toolStripButton15";
            this.toolStripButton15.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton15.Text = "变形速度线组合";
            this.toolStripButton15.Click += new System.EventHandler(this.toolStripButton15_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButton16
            // 
            this.toolStripButton16.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton16.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton16.Image")));
            this.toolStripButton16.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButton16.Name = "toolStripButton16";
            this.toolStripButton16.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton16.Text = "等变形曲线图";
            this.toolStripButton16.Click += new System.EventHandler(this.toolStripButton16_Click);
            // 
            // toolStripButton17
            // 
            this.toolStripButton17.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton17.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton17.Image")));
            this.toolStripButton17.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton17.Name = "toolStripButton17";
            this.toolStripButton17.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton17.Text = "等变形速度曲线图";
            this.toolStripButton17.Click += new System.EventHandler(this.toolStripButton17_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButton18
            // 
            this.toolStripButton18.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton18.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton18.Image")));
            this.toolStripButton18.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButton18.Name = "toolStripButton18";
            this.toolStripButton18.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton18.Text = "区域等变形曲线图";
            this.toolStripButton18.Click += new System.EventHandler(this.toolStripButton18_Click);
            // 
            // toolStripButton19
            // 
            this.toolStripButton19.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton19.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton19.Image")));
            this.toolStripButton19.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButton19.Name = "toolStripButton19";
            this.toolStripButton19.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton19.Text = "区域等变形速度曲线图";
            this.toolStripButton19.Click += new System.EventHandler(this.toolStripButton19_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            this.toolStripSeparator13.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButton20
            // 
            this.toolStripButton20.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton20.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton20.Image")));
            this.toolStripButton20.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButton20.Name = "toolStripButton20";
            this.toolStripButton20.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton20.Text = "变形展开图1";
            this.toolStripButton20.Click += new System.EventHandler(this.toolStripButton20_Click);
            // 
            // toolStripButton21
            // 
            this.toolStripButton21.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton21.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton21.Image")));
            this.toolStripButton21.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButton21.Name = "toolStripButton21";
            this.toolStripButton21.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton21.Text = "变形展开图2";
            this.toolStripButton21.Click += new System.EventHandler(this.toolStripButton21_Click);
            // 
            // toolStripSeparator31
            // 
            this.toolStripSeparator31.Name = "toolStripSeparator31";
            this.toolStripSeparator31.Size = new System.Drawing.Size(6, 25);
            // 
            // MainimageList
            // 
            this.MainimageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("MainimageList.ImageStream")));
            this.MainimageList.TransparentColor = System.Drawing.Color.White;
            this.MainimageList.Images.SetKeyName(0, "new.bmp");
            this.MainimageList.Images.SetKeyName(1, "Line12 (2).bmp");
            this.MainimageList.Images.SetKeyName(2, "Line0 (2).bmp");
            this.MainimageList.Images.SetKeyName(3, "SCWY0.bmp");
            this.MainimageList.Images.SetKeyName(4, "SCWY1.bmp");
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.DefaultExt = "pjs10";
            this.openFileDialog1.Filter = "建筑变形分析(*.pjs10)|*.pjs10|建筑变形分析(*.pjs5)|*.pjs5|建筑变形分析(*.pjs)|*.pjs";
            this.openFileDialog1.Title = "指定打开建筑变形分析工程文件";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "pjs10";
            this.saveFileDialog1.Filter = "建筑变形分析(*.pjs10)|*.pjs10";
            this.saveFileDialog1.Title = "保存建筑变形分析工程文件";
            // 
            // Pjs_timer
            // 
            this.Pjs_timer.Interval = 500;
            this.Pjs_timer.Tick += new System.EventHandler(this.Pjs_timer_Tick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Orange;
            this.label1.Location = new System.Drawing.Point(643, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(82, 17);
            this.label1.TabIndex = 8;
            this.label1.Text = "ST10x 学习版";
            this.label1.Visible = false;
            // 
            // 新工程NToolStripMenuItem
            // 
            this.新工程NToolStripMenuItem.AutoToolTip = true;
            this.新工程NToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("新工程NToolStripMenuItem.Image")));
            this.新工程NToolStripMenuItem.Name = "新工程NToolStripMenuItem";
            this.新工程NToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.新工程NToolStripMenuItem.Text = "新工程(&N)";
            this.新工程NToolStripMenuItem.ToolTipText = "新建工程";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton1.Text = "toolStripButton1";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1028, 470);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.MaintoolBar);
            this.Controls.Add(this.Mainmenu);
            this.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.Mainmenu;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "建筑变形分析";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Mainmenu.ResumeLayout(false);
            this.Mainmenu.PerformLayout();
            this.MaintoolBar.ResumeLayout(false);
            this.MaintoolBar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MenuStrip Mainmenu;
        private System.Windows.Forms.ToolStripMenuItem ProjectFileCommand;
        private System.Windows.Forms.ToolStripMenuItem NewProject;
        private System.Windows.Forms.ToolStripMenuItem OpenProject;
        private System.Windows.Forms.ToolStripMenuItem RecentFilesItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem SaveProject;
        private System.Windows.Forms.ToolStripMenuItem ProjectSaveAs;
        private System.Windows.Forms.ToolStripMenuItem ProjectDiv;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem LoadPointsData;
        private System.Windows.Forms.ToolStripMenuItem LoadLeverData;
        private System.Windows.Forms.ToolStripMenuItem LoadOtherPrjData;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem PrinterSet;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem Deform;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem FileMenuRegist;
        private System.Windows.Forms.ToolStripMenuItem InputRegCode;
        private System.Windows.Forms.ToolStripMenuItem InputUserName;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem SystemExitItem;
        private System.Windows.Forms.ToolStripMenuItem SysConfigCommand;
        private System.Windows.Forms.ToolStripMenuItem LoadConfigItem;
        private System.Windows.Forms.ToolStripMenuItem DefaultCfg;
        private System.Windows.Forms.ToolStripMenuItem SetTheDefaultLimitOfPoint;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator37;
        private System.Windows.Forms.ToolStripMenuItem ProjectMapCfg;
        private System.Windows.Forms.ToolStripMenuItem BuildingMapCfg;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator38;
        private System.Windows.Forms.ToolStripMenuItem SPWY_CFG;
        private System.Windows.Forms.ToolStripMenuItem MeanSPWYCfg;
        private System.Windows.Forms.ToolStripMenuItem SPWYLineCFG;
        private System.Windows.Forms.ToolStripMenuItem SPWYMassCFG;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator39;
        private System.Windows.Forms.ToolStripMenuItem SPWY_MeanSpeedCFG;
        private System.Windows.Forms.ToolStripMenuItem SPWY_PointSpeedCFG;
        private System.Windows.Forms.ToolStripMenuItem SPWY_MassSpeedCFG;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator35;
        private System.Windows.Forms.ToolStripMenuItem SPWYGradientMapCfg1;
        private System.Windows.Forms.ToolStripMenuItem SPWYGradientMapCfg2;
        private System.Windows.Forms.ToolStripMenuItem SCWY_CFG;
        private System.Windows.Forms.ToolStripMenuItem SDWYLineCFG;
        private System.Windows.Forms.ToolStripMenuItem SJWYLineCFG;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator40;
        private System.Windows.Forms.ToolStripMenuItem SJWY_PointSpeedCFG;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator36;
        private System.Windows.Forms.ToolStripMenuItem SCWYGradientMapCfg1;
        private System.Windows.Forms.ToolStripMenuItem SCWYGradientMapCfg2;
        private System.Windows.Forms.ToolStripMenuItem ST_CFG;
        private System.Windows.Forms.ToolStripMenuItem BuildingMeanCfg;
        private System.Windows.Forms.ToolStripMenuItem PointSettlementCfg;
        private System.Windows.Forms.ToolStripMenuItem SettlementMass;
        private System.Windows.Forms.ToolStripMenuItem PointSettlementErrorCfg;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator41;
        private System.Windows.Forms.ToolStripMenuItem BuildingMeanSpeedCfg;
        private System.Windows.Forms.ToolStripMenuItem PointSettlementSpeedCfg;
        private System.Windows.Forms.ToolStripMenuItem SettlementMassSpeedCFG;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator42;
        private System.Windows.Forms.ToolStripMenuItem EqSettlement;
        private System.Windows.Forms.ToolStripMenuItem EqSettlementVelocity;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator43;
        private System.Windows.Forms.ToolStripMenuItem AreaEqSettlement;
        private System.Windows.Forms.ToolStripMenuItem AreaEqSettlementVelocity;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator44;
        private System.Windows.Forms.ToolStripMenuItem GradientMapCfg1;
        private System.Windows.Forms.ToolStripMenuItem GradientMapCfg2;
        private System.Windows.Forms.ToolStripMenuItem SW_CFG;
        private System.Windows.Forms.ToolStripMenuItem MeanSWCfg;
        private System.Windows.Forms.ToolStripMenuItem SWLineCFG;
        private System.Windows.Forms.ToolStripMenuItem SWMassLineCFG;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator45;
        private System.Windows.Forms.ToolStripMenuItem SW_MeanSpeedCfg;
        private System.Windows.Forms.ToolStripMenuItem SW_PointSpeedCfg;
        private System.Windows.Forms.ToolStripMenuItem SW_MassSpeedCfg;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator34;
        private System.Windows.Forms.ToolStripMenuItem SWGradientMapCfg1;
        private System.Windows.Forms.ToolStripMenuItem SWGradientMapCfg2;
        private System.Windows.Forms.ToolStripMenuItem ZCZL_CFG;
        private System.Windows.Forms.ToolStripMenuItem MeanZCZLCfg;
        private System.Windows.Forms.ToolStripMenuItem ZCZLLineCFG;
        private System.Windows.Forms.ToolStripMenuItem ZCZLMassLineCFG;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator46;
        private System.Windows.Forms.ToolStripMenuItem ZCZL_MeanSpeedCfg;
        private System.Windows.Forms.ToolStripMenuItem ZCZL_PointSpeedCfg;
        private System.Windows.Forms.ToolStripMenuItem ZCZL_MassSpeedCfg;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator33;
        private System.Windows.Forms.ToolStripMenuItem ZCZLGradientMapCfg1;
        private System.Windows.Forms.ToolStripMenuItem ZCZLGradientMapCfg2;
        private System.Windows.Forms.ToolStripMenuItem LF_CFG;
        private System.Windows.Forms.ToolStripMenuItem MeanLFCfg;
        private System.Windows.Forms.ToolStripMenuItem LFLineCFG;
        private System.Windows.Forms.ToolStripMenuItem LFMassLineCFG;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator47;
        private System.Windows.Forms.ToolStripMenuItem LF_MeanSpeedCfg;
        private System.Windows.Forms.ToolStripMenuItem LF_PointSpeedCfg;
        private System.Windows.Forms.ToolStripMenuItem LF_MassSpeedCfg;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator32;
        private System.Windows.Forms.ToolStripMenuItem LFGradientMapCfg1;
        private System.Windows.Forms.ToolStripMenuItem LFGradientMapCfg2;
        private System.Windows.Forms.ToolStripMenuItem PjsCommand;
        private System.Windows.Forms.ToolStripMenuItem MenuItemNewPrj;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator26;
        private System.Windows.Forms.ToolStripMenuItem MenuItemNewJK;
        private System.Windows.Forms.ToolStripMenuItem MenuItemNewB;
        private System.Windows.Forms.ToolStripMenuItem MenuItemAddP;
        private System.Windows.Forms.ToolStripMenuItem MenuItemAdd_ST;
        private System.Windows.Forms.ToolStripMenuItem MenuItemAdd_SPWY;
        private System.Windows.Forms.ToolStripMenuItem MenuItemAdd_SCWY;
        private System.Windows.Forms.ToolStripMenuItem MenuItemAdd_ZCZL;
        private System.Windows.Forms.ToolStripMenuItem MenuItemAdd_SW;
        private System.Windows.Forms.ToolStripMenuItem MenuItemAdd_LF;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator30;
        private System.Windows.Forms.ToolStripMenuItem MenuItemAdd_GZJD;
        private System.Windows.Forms.ToolStripMenuItem MenuItemAdd_JDGC;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator27;
        private System.Windows.Forms.ToolStripMenuItem MenuItemSelectAll;
        private System.Windows.Forms.ToolStripMenuItem MenuItemUnSelect;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator28;
        private System.Windows.Forms.ToolStripMenuItem MenuItemDelPrj;
        private System.Windows.Forms.ToolStripMenuItem MenuItemDelB;
        private System.Windows.Forms.ToolStripMenuItem MenuItemDelP;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator29;
        private System.Windows.Forms.ToolStripMenuItem MenuItemPastData;
        private System.Windows.Forms.ToolStripMenuItem MenuItemPast_ST;
        private System.Windows.Forms.ToolStripMenuItem MenuItemPast_ZBWY;
        private System.Windows.Forms.ToolStripMenuItem MenuItemPast_SPWY;
        private System.Windows.Forms.ToolStripMenuItem MenuItemPast_SCWY;
        private System.Windows.Forms.ToolStripMenuItem MenuItemPast_ZCZL;
        private System.Windows.Forms.ToolStripMenuItem MenuItemPast_SW;
        private System.Windows.Forms.ToolStripMenuItem MenuItemPast_LF;
        private System.Windows.Forms.ToolStripMenuItem MenuItemLoadData;
        private System.Windows.Forms.ToolStripMenuItem MenuItemLoadDLeversData;
        private System.Windows.Forms.ToolStripMenuItem SettlementTools;
        private System.Windows.Forms.ToolStripMenuItem MenuItem_SPWY;
        private System.Windows.Forms.ToolStripMenuItem SPWY_Meam;
        private System.Windows.Forms.ToolStripMenuItem SPWY_Line;
        private System.Windows.Forms.ToolStripMenuItem SPWY_MassLine;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator15;
        private System.Windows.Forms.ToolStripMenuItem SPWY_MeanSpeed;
        private System.Windows.Forms.ToolStripMenuItem SPWY_PointSpeed;
        private System.Windows.Forms.ToolStripMenuItem SPWY_MassSpeed;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator51;
        private System.Windows.Forms.ToolStripMenuItem SPWY_ZKT1;
        private System.Windows.Forms.ToolStripMenuItem SPWY_ZKT2;
        private System.Windows.Forms.ToolStripMenuItem SPWY_ZKT3;
        private System.Windows.Forms.ToolStripMenuItem MenuItem_SCWY;
        private System.Windows.Forms.ToolStripMenuItem SCWY_SDWY;
        private System.Windows.Forms.ToolStripMenuItem SCWY_SJWY;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator16;
        private System.Windows.Forms.ToolStripMenuItem SCWY_SJWYSpeed;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator52;
        private System.Windows.Forms.ToolStripMenuItem SCWY_ZKT1;
        private System.Windows.Forms.ToolStripMenuItem SCWY_ZKT2;
        private System.Windows.Forms.ToolStripMenuItem MenuItem_ST;
        private System.Windows.Forms.ToolStripMenuItem ST_Meam;
        private System.Windows.Forms.ToolStripMenuItem ST_Line;
        private System.Windows.Forms.ToolStripMenuItem ST_MassLine;
        private System.Windows.Forms.ToolStripMenuItem ST_ErrorLine;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator17;
        private System.Windows.Forms.ToolStripMenuItem ST_MeanSpeed;
        private System.Windows.Forms.ToolStripMenuItem ST_SpeedLine;
        private System.Windows.Forms.ToolStripMenuItem ST_MassSpeed;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator18;
        private System.Windows.Forms.ToolStripMenuItem ST_Contour;
        private System.Windows.Forms.ToolStripMenuItem ST_SpeedContour;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator19;
        private System.Windows.Forms.ToolStripMenuItem ST_AreoContour;
        private System.Windows.Forms.ToolStripMenuItem ST_AreoSpeedContour;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator20;
        private System.Windows.Forms.ToolStripMenuItem ST_ZKT1;
        private System.Windows.Forms.ToolStripMenuItem ST_ZKT2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator21;
        private System.Windows.Forms.ToolStripMenuItem ST_Value;
        private System.Windows.Forms.ToolStripMenuItem ST_Error;
        private System.Windows.Forms.ToolStripMenuItem MenuItem_SW;
        private System.Windows.Forms.ToolStripMenuItem SW_Mean;
        private System.Windows.Forms.ToolStripMenuItem SW_Line;
        private System.Windows.Forms.ToolStripMenuItem SW_MassLine;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator22;
        private System.Windows.Forms.ToolStripMenuItem SW_MeanSpeed;
        private System.Windows.Forms.ToolStripMenuItem SW_PointSpeed;
        private System.Windows.Forms.ToolStripMenuItem SW_MassSpeed;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator50;
        private System.Windows.Forms.ToolStripMenuItem SW_ZKT1;
        private System.Windows.Forms.ToolStripMenuItem SW_ZKT2;
        private System.Windows.Forms.ToolStripMenuItem MenuItem_ZCZL;
        private System.Windows.Forms.ToolStripMenuItem ZCZL_Mean;
        private System.Windows.Forms.ToolStripMenuItem ZCZL_Line;
        private System.Windows.Forms.ToolStripMenuItem ZCZL_Mass;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator23;
        private System.Windows.Forms.ToolStripMenuItem ZCZL_MeanSpeed;
        private System.Windows.Forms.ToolStripMenuItem ZCZL_PointSpeed;
        private System.Windows.Forms.ToolStripMenuItem ZCZL_MassSpeed;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator49;
        private System.Windows.Forms.ToolStripMenuItem ZCZL_ZKT1;
        private System.Windows.Forms.ToolStripMenuItem ZCZL_ZKT2;
        private System.Windows.Forms.ToolStripMenuItem MenuItem_LF;
        private System.Windows.Forms.ToolStripMenuItem LF_Mean;
        private System.Windows.Forms.ToolStripMenuItem LF_Line;
        private System.Windows.Forms.ToolStripMenuItem LF_Mass;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator24;
        private System.Windows.Forms.ToolStripMenuItem LF_MeanSpeed;
        private System.Windows.Forms.ToolStripMenuItem LF_PointSpeed;
        private System.Windows.Forms.ToolStripMenuItem LF_MassSpeed;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator48;
        private System.Windows.Forms.ToolStripMenuItem LF_ZKT1;
        private System.Windows.Forms.ToolStripMenuItem LF_ZKT2;
        private System.Windows.Forms.ToolStripMenuItem IQ_RPCommand;
        private System.Windows.Forms.ToolStripMenuItem RP_Tab;
        private System.Windows.Forms.ToolStripMenuItem IqItem;
        private System.Windows.Forms.ToolStripMenuItem ST_Report;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator25;
        private System.Windows.Forms.ToolStripMenuItem PJSManager;
        private System.Windows.Forms.ToolStripMenuItem PjsWindows;
        private System.Windows.Forms.ToolStripMenuItem WinCD;
        private System.Windows.Forms.ToolStripMenuItem WinHP;
        private System.Windows.Forms.ToolStripMenuItem WinZP;
        private System.Windows.Forms.ToolStripMenuItem Help;
        private System.Windows.Forms.ToolStripMenuItem AboutThis;
        private System.Windows.Forms.ToolStripMenuItem 工程文件FToolStripMenuItem;
        private System.Windows.Forms.ToolStrip MaintoolBar;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStripButton SavePjs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripButton22;
        private System.Windows.Forms.ToolStripButton toolStripButton23;
        private System.Windows.Forms.ToolStripButton toolStripButton24;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
        private System.Windows.Forms.ToolStripButton toolStripButton5;
        private System.Windows.Forms.ToolStripButton toolStripButton6;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripButton toolStripButton7;
        private System.Windows.Forms.ToolStripButton toolStripButton8;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripButton toolStripButton9;
        private System.Windows.Forms.ToolStripButton toolStripButton10;
        private System.Windows.Forms.ToolStripButton toolStripButton11;
        private System.Windows.Forms.ToolStripButton toolStripButton12;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripButton toolStripButton13;
        private System.Windows.Forms.ToolStripButton toolStripButton14;
        private System.Windows.Forms.ToolStripButton toolStripButton15;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripButton toolStripButton16;
        private System.Windows.Forms.ToolStripButton toolStripButton17;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripButton toolStripButton18;
        private System.Windows.Forms.ToolStripButton toolStripButton19;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
        private System.Windows.Forms.ToolStripButton toolStripButton20;
        private System.Windows.Forms.ToolStripButton toolStripButton21;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator31;
        private System.Windows.Forms.ImageList MainimageList;
        private System.Windows.Forms.ToolTip MaintoolTip;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.Timer Pjs_timer;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStripMenuItem 新工程NToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButton1;



    }
}
