/*
 * Draws, for one building layer, a chart that spreads an ordered chain of checked points along the
 * horizontal axis by cumulative plan distance and plots each point's axial-force value between two
 * chosen periods vertically, with grid, labels and summary notes. pictureBox1_Paint drives the
 * whole pipeline. TestCurrentNode validates the selection, and a reload step refills the period
 * combos and parses the point order from comboBox3. GetMaxMinHD, GetMapScale and SetMapForm then
 * fix the value range, the scales and the frame before the Drawing* methods render. The m_bReset
 * flag decides whether data are recomputed or cached distances and values are reused, and
 * m_iCanvasType sends the same pipeline to the screen, to a bitmap for saving or printing, or to a
 * DXF writer. Mouse handlers pan, zoom, reorder points by dragging their names and pin marks held
 * in GandE lists, while a timer polls a companion draft-map form for a chosen order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

namespace Settlement10x
{
    public class ZCZL_ZhanKai1Form : Form
    {
        private PictureBox pictureBox1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem MapRefresh;
        private ToolStripMenuItem SetMapScale;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem DisplayMap;
        private ToolStripMenuItem SetPointsOrder;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem MarkDistance;
        private ToolStripMenuItem MarkGradient;
        private ToolStripMenuItem MarkPointsError;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem PictureSaveToFile;
        private ToolStripMenuItem DXFR141;
        private ToolStripMenuItem PrintPicture;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem MapCfg;
        private Panel panel1;
        private Label label3;
        private Label label2;
        private Label label5;
        private ComboBox comboBox1;
        private ComboBox comboBox2;
        private System.Windows.Forms.Timer timer1;
        private SaveFileDialog saveFileDialog1;
        private PrintPreviewDialog printPreviewDialog1;
        private ComboBox comboBox3;
        private Label label1;
        private ToolStripMenuItem InputOrder;
        /// <summary>
        /// Designer container that owns timer1 and contextMenuStrip1, so Dispose releases both
        /// through it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// True when the cached per-point distances and values, the value range and the summary
        /// statistics must be recomputed on the next paint. Paint clears it at the end, and pan and
        /// zoom leave it false, so they redraw from the cached data without new lookups.
        /// </summary>
        bool m_bReset = true;
        /// <summary>
        /// Index of comboBox2 saved just before the period combos are refilled during a reload, so
        /// the chosen end period survives the refill; -1 until the first reload.
        /// </summary>
        private int m_iToTimes = -1;
        /// <summary>
        /// Pan offset in pixels that is subtracted from the map frame on every paint. Dragging and
        /// zooming change it; the refresh menu and the exports set it to zero.
        /// </summary>
        private int m_iDx = 0;
        private int m_iDy = 0;
        public TSettlementData m_cSTPjsData = null;
        /// <summary>
        /// Header node of the ordered point chain being charted. Real points start at
        /// OrderedSP.Next, and every drawing and hit-test walks the chain in this order.
        /// </summary>
        SettlementPoints OrderedSP = null;
        /// <summary>
        /// Pixels per unit of plan distance on the horizontal axis. A value below 0.00001, such as
        /// the initial -1, makes the next paint derive it from the configured sheet size.
        /// </summary>
        private double m_fDrawingScaleD = -1;
        /// <summary>
        /// Set while the mouse is over a point name with the button up (first) and over a different
        /// name with the button held (second). Both set at mouse-up triggers a reorder.
        /// </summary>
        private bool m_bHaveCatchedFirstPoints = false;
        private bool m_bHaveCatchedSecondPoints = false;
        /// <summary>
        /// Corners of the XOR rectangle currently shown on screen. All four at zero means none is
        /// shown, so the next draw has nothing to erase first.
        /// </summary>
        private int m_iPerX1 = 0;
        private int m_iPerX2 = 0;
        private int m_iPerY1 = 0;
        private int m_iPerY2 = 0;
        /// <summary>
        /// True when the last hover found a chart segment for a gradient mark; a left click then
        /// adds a mark.
        /// </summary>
        private bool m_bHaveGradientPoints = false;
        /// <summary>
        /// Header node of the gradient mark list; null means no marks. Changing periods or the
        /// point order clears it.
        /// </summary>
        GandE m_pGradient = null;
        private bool m_bHaveErrorPoints = false;
        /// <summary>
        /// Header node of the value-difference mark list, kept like m_pGradient.
        /// </summary>
        GandE m_pErrors = null;
        /// <summary>
        /// Paint target: 0 is the picture box, 1 is m_Bitmap for saving and printing, and 3 is the
        /// DXF writer, with the GDI+ drawing switched off.
        /// </summary>
        private int m_iCanvasType = 0;
        /// <summary>
        /// False forces the next paint to refill the period combos, reparse the point order and
        /// reset marks, checks and scale.
        /// </summary>
        public bool m_bHaveLoadedDate = false;
        SysConfig m_pSysconfig = null;
        TLineMapCfg m_pLineMapCfg = null;
        TCommonMessage m_pCommonMessage = null;
        TFunctions m_pFun = new TFunctions();
        Graphics m_pCanvas = null;
        /// <summary>
        /// Building layer looked up from the shared message on every validation. m_cBakTCB keeps
        /// the first one seen, and the form closes if a later lookup yields a different object.
        /// </summary>
        Building m_cTCB = null;
        Building m_cBakTCB = null;
        /// <summary>
        /// Count of checked points found at the last validation. A change forces a reload, and the
        /// count also decides when the too-few-points warning appears.
        /// </summary>
        int m_iMCurrentPointNum = 0;
        TreeNode m_cCurrentNode;
        private int m_iNameFontHeight;
        private int m_iNoteFontHeight;
        string m_cProjectName;
        TSTProject m_cCurrentProject;
        /// <summary>
        /// Result of Clone() on the layer. The chart reads its points and periods from this object.
        /// </summary>
        Building m_aCurrentBuilding;
        string m_cHUnit, m_cDUnit, m_fSpeedUnit;
        double m_fSpeedEcof;
        string m_fTitlUnit;
        double m_fTitlEcof;
        double m_fMaxH, m_fMaxD, m_fMinH;
        /// <summary>
        /// Map frame in pixels after the pan offset is subtracted; the m_iMapInner* fields hold the
        /// same frame before panning.
        /// </summary>
        private int m_iInnerTop, m_iInnerBottom, m_iInnerRight, m_iInnerLeft;
        double m_fDrawingScaleH;
        private int m_iMapInnerLeft, m_iMapInnerTop, m_iMapInnerRight, m_iMapInnerBottom;
        private int m_iMouseX, m_iMouseY;
        /// <summary>
        /// Names of the dragged point and the point it was dropped on, compared by
        /// ChangePointsOrder.
        /// </summary>
        string m_cSp1, m_cSp2;
        ComboBoxItem m_comboBoxItem;
        /// <summary>
        /// Last hit-test result: distance along the axis, value at the mouse row, and the
        /// difference or gradient of the segment under the mouse.
        /// </summary>
        double m_fCatchedD, m_fCatchedH, m_fCatchedGH;
        TTimesDate m_LastTD;
        int m_iZhTimesDays;
        /// <summary>
        /// Extremes of the summary notes, filled by GetAutoNoteItems from sentinels of ±99999999,
        /// with the names of the two points that bound each extreme segment.
        /// </summary>
        double m_fZhMaxGradient, m_fZhMinGradient, m_fZhMaxErrors, m_fZhMinErrors, m_fZhMaxSpeed, m_fZhMinSpeed;
        string m_cZhMaxGradient1, m_cZhMaxGradient2, m_cZhMinGradient1, m_cZhMinGradient2;
        string m_cZhMaxErrors1, m_cZhMaxErrors2, m_cZhMinErrors1, m_cZhMinErrors2;
        string m_cZhMaxSpeed1, m_cZhMaxSpeed2, m_cZhMinSpeed1, m_cZhMinSpeed2;
        string m_cMapName;
        TDraftMapForm m_cDraftMapForm = null;
        Point m_p1 = Point.Empty, m_p2 = Point.Empty;
        bool m_bMouseHaveDown = false;
        TDXFR14Form m_DXFR14Form = null;
        double m_fDpiX, m_fDpiY;
        /// <summary>
        /// Off-screen target while m_iCanvasType is 1. It is created just before the render and
        /// disposed after the save or print.
        /// </summary>
        Bitmap m_Bitmap = null;
        /// <summary>
        /// Cleared while code rebuilds comboBox3 items, so the change handler does not reload the
        /// chart.
        /// </summary>
        bool m_bCanSelect = true;
        /// <summary>
        /// Set once the order editor has been opened; closing the form then saves the point orders.
        /// </summary>
        bool m_bZKTCganged = false;
        /// <summary>
        /// Shared with the order editor and handed to SaveZKTOrders when the form closes.
        /// </summary>
        ByteStrings512 m_cDelectedZKTString;

        /// <summary>
        /// Disposes the designer container, which holds the timer and the context menu, before the
        /// base Form disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZCZL_ZhanKai1Form));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MapRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.SetMapScale = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.DisplayMap = new System.Windows.Forms.ToolStripMenuItem();
            this.SetPointsOrder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.MarkDistance = new System.Windows.Forms.ToolStripMenuItem();
            this.MarkGradient = new System.Windows.Forms.ToolStripMenuItem();
            this.MarkPointsError = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.PictureSaveToFile = new System.Windows.Forms.ToolStripMenuItem();
            this.DXFR141 = new System.Windows.Forms.ToolStripMenuItem();
            this.PrintPicture = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.MapCfg = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
            this.comboBox3 = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.InputOrder = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.White;
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBox1.ContextMenuStrip = this.contextMenuStrip1;
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(0, 30);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(899, 366);
            this.pictureBox1.TabIndex = 7;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
            this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MapRefresh,
            this.SetMapScale,
            this.toolStripSeparator2,
            this.InputOrder,
            this.DisplayMap,
            this.SetPointsOrder,
            this.toolStripSeparator3,
            this.MarkDistance,
            this.MarkGradient,
            this.MarkPointsError,
            this.toolStripSeparator4,
            this.PictureSaveToFile,
            this.DXFR141,
            this.PrintPicture,
            this.toolStripSeparator5,
            this.MapCfg});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(248, 292);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // MapRefresh
            // 
            this.MapRefresh.Name = "MapRefresh";
            this.MapRefresh.Size = new System.Drawing.Size(247, 22);
            this.MapRefresh.Text = "刷新";
            this.MapRefresh.Click += new System.EventHandler(this.MapRefresh_Click);
            // 
            // SetMapScale
            // 
            this.SetMapScale.Name = "SetMapScale";
            this.SetMapScale.Size = new System.Drawing.Size(247, 22);
            this.SetMapScale.Text = "设定图幅尺寸和比例尺";
            this.SetMapScale.Click += new System.EventHandler(this.SetMapScale_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(244, 6);
            // 
            // DisplayMap
            // 
            this.DisplayMap.Name = "DisplayMap";
            this.DisplayMap.Size = new System.Drawing.Size(247, 22);
            this.DisplayMap.Text = "显示参考略图/选择测点序列";
            this.DisplayMap.Click += new System.EventHandler(this.DisplayMap_Click);
            // 
            // SetPointsOrder
            // 
            this.SetPointsOrder.Name = "SetPointsOrder";
            this.SetPointsOrder.Size = new System.Drawing.Size(247, 22);
            this.SetPointsOrder.Text = "点序编排";
            this.SetPointsOrder.Click += new System.EventHandler(this.SetPointsOrder_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(244, 6);
            // 
            // MarkDistance
            // 
            this.MarkDistance.Name = "MarkDistance";
            this.MarkDistance.Size = new System.Drawing.Size(247, 22);
            this.MarkDistance.Text = "标注测点间距离";
            this.MarkDistance.Click += new System.EventHandler(this.MarkDistance_Click);
            // 
            // MarkGradient
            // 
            this.MarkGradient.Name = "MarkGradient";
            this.MarkGradient.Size = new System.Drawing.Size(247, 22);
            this.MarkGradient.Text = "标注斜率";
            this.MarkGradient.Visible = false;
            this.MarkGradient.Click += new System.EventHandler(this.MarkGradient_Click);
            // 
            // MarkPointsError
            // 
            this.MarkPointsError.Name = "MarkPointsError";
            this.MarkPointsError.Size = new System.Drawing.Size(247, 22);
            this.MarkPointsError.Text = "标注支撑轴力差";
            this.MarkPointsError.Click += new System.EventHandler(this.MarkPointsError_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(244, 6);
            // 
            // PictureSaveToFile
            // 
            this.PictureSaveToFile.Name = "PictureSaveToFile";
            this.PictureSaveToFile.Size = new System.Drawing.Size(247, 22);
            this.PictureSaveToFile.Text = "保存图形(Bmp,Jpg...格式)";
            this.PictureSaveToFile.Click += new System.EventHandler(this.PictureSaveToFile_Click);
            // 
            // DXFR141
            // 
            this.DXFR141.Name = "DXFR141";
            this.DXFR141.Size = new System.Drawing.Size(247, 22);
            this.DXFR141.Text = "保存图形(AutoCAD DXF 格式）";
            this.DXFR141.Click += new System.EventHandler(this.DXFR141_Click);
            // 
            // PrintPicture
            // 
            this.PrintPicture.Name = "PrintPicture";
            this.PrintPicture.Size = new System.Drawing.Size(247, 22);
            this.PrintPicture.Text = "打印图形";
            this.PrintPicture.Click += new System.EventHandler(this.PrintPicture_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(244, 6);
            // 
            // MapCfg
            // 
            this.MapCfg.Name = "MapCfg";
            this.MapCfg.Size = new System.Drawing.Size(247, 22);
            this.MapCfg.Text = "绘图配置";
            this.MapCfg.Click += new System.EventHandler(this.MapCfg_Click);
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.comboBox3);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.comboBox1);
            this.panel1.Controls.Add(this.comboBox2);
            this.panel1.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(899, 30);
            this.panel1.TabIndex = 6;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(527, 5);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(23, 17);
            this.label3.TabIndex = 8;
            this.label3.Text = "期.";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(325, 5);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(47, 17);
            this.label2.TabIndex = 7;
            this.label2.Text = "期,到第";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(63, 5);
            this.label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(107, 17);
            this.label5.TabIndex = 4;
            this.label5.Text = "支撑轴力计算从第:";
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.IntegralHeight = false;
            this.comboBox1.Location = new System.Drawing.Point(170, 3);
            this.comboBox1.Margin = new System.Windows.Forms.Padding(2);
            this.comboBox1.MaxDropDownItems = 12;
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(155, 20);
            this.comboBox1.TabIndex = 3;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // comboBox2
            // 
            this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox2.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.comboBox2.FormattingEnabled = true;
            this.comboBox2.IntegralHeight = false;
            this.comboBox2.Location = new System.Drawing.Point(372, 3);
            this.comboBox2.Margin = new System.Windows.Forms.Padding(2);
            this.comboBox2.MaxDropDownItems = 12;
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(155, 20);
            this.comboBox2.TabIndex = 2;
            this.comboBox2.SelectedIndexChanged += new System.EventHandler(this.comboBox2_SelectedIndexChanged);
            // 
            // timer1
            // 
            this.timer1.Interval = 200;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // printPreviewDialog1
            // 
            this.printPreviewDialog1.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.ClientSize = new System.Drawing.Size(400, 300);
            this.printPreviewDialog1.Enabled = true;
            this.printPreviewDialog1.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDialog1.Icon")));
            this.printPreviewDialog1.Name = "printPreviewDialog1";
            this.printPreviewDialog1.ShowIcon = false;
            this.printPreviewDialog1.UseAntiAlias = true;
            this.printPreviewDialog1.Visible = false;
            // 
            // comboBox3
            // 
            this.comboBox3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox3.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.comboBox3.FormattingEnabled = true;
            this.comboBox3.IntegralHeight = false;
            this.comboBox3.Location = new System.Drawing.Point(618, 3);
            this.comboBox3.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.comboBox3.MaxDropDownItems = 12;
            this.comboBox3.Name = "comboBox3";
            this.comboBox3.Size = new System.Drawing.Size(247, 20);
            this.comboBox3.TabIndex = 14;
            this.comboBox3.SelectedIndexChanged += new System.EventHandler(this.comboBox3_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(559, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 17);
            this.label1.TabIndex = 13;
            this.label1.Text = "测点序列:";
            // 
            // InputOrder
            // 
            this.InputOrder.Name = "InputOrder";
            this.InputOrder.Size = new System.Drawing.Size(247, 22);
            this.InputOrder.Text = "输入/编辑测点序列";
            this.InputOrder.Click += new System.EventHandler(this.InputOrder_Click);
            // 
            // ZCZL_ZhanKai1Form
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(899, 396);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ZCZL_ZhanKai1Form";
            this.Text = "支撑轴力展开图";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ZCZL_ZhanKai1Form_FormClosing);
            this.Shown += new System.EventHandler(this.ZCZL_ZhanKai1Form_Shown);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ZCZL_ZhanKai1Form_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        public ZCZL_ZhanKai1Form(TCommonMessage comg, string name)
        {
            // The designer has no MouseWheel hookup, so the wheel handler is attached here after
            // the controls exist.
            InitializeComponent();
            this.pictureBox1.MouseWheel += new MouseEventHandler(this.pictureBox1_MouseWheel);
            m_pCommonMessage = comg;
            m_cProjectName = name;
            m_pSysconfig = m_pCommonMessage.CurrentProject.Cfg;
            m_cDelectedZKTString = new ByteStrings512();
            // Loads the hand cursor from a resource stored next to this type; a missing resource
            // would fail construction.
            this.Cursor = new Cursor(this.GetType(), "CursorHand.cur");
            // Positions the header controls only after InitializeComponent has created them.
            AdjustNoteBoxDis();
        }
        void AdjustNoteBoxDis()
        {
            // Chains each control to the right of its predecessor, left to right, so longer label
            // text pushes the following controls along instead of overlapping them. The order of
            // calls matters because each call reads the position just set.
            m_pFun.AdjustToRight(label5, comboBox1);
            m_pFun.AdjustToRight(comboBox1, label2);
            m_pFun.AdjustToRight(label2, comboBox2);
            m_pFun.AdjustToRight(comboBox2, label3);
            m_pFun.AdjustToRight(label3, label1);
            m_pFun.AdjustToRight(label1, comboBox3);
        }
        private void ZCZL_ZhanKai1Form_Paint(object sender, PaintEventArgs e)
        {
            // The form-level paint only re-validates the selection, which may close the form, and
            // keeps the shared map type current; the chart itself is drawn in pictureBox1_Paint.
            if (!TestCurrentNode())
                return;
            m_pCommonMessage.iCurrentMapType = 7;
        }
        /// <summary>
        /// 测试当前测点是否可以绘制支撑轴力展开图
        /// </summary>
        /// <returns></returns>
        bool TestCurrentNode()
        {
            // Called from every paint and from Shown. The layer is fetched again each time, so a
            // change of current building or layer in the shared message is noticed at the next
            // paint.
            m_cTCB = m_pFun.GetTCB(m_pCommonMessage.CurrentBuilding, m_pCommonMessage.CurrentBuildingLayer);
            // The building checks run again only when the tree node changes; the same node skips
            // straight to counting points.
            if (m_cCurrentNode != m_pCommonMessage.CurrentNode)
            {
                m_cCurrentNode = m_pCommonMessage.CurrentNode;
                m_cCurrentProject = m_pCommonMessage.CurrentProject;
                if (m_cTCB == null)
                {
                    this.Close();
                    return false;
                }
                // Only layers whose BuildingID is 12 are charted; any other type closes the form.
                if (m_cTCB.ThisData.BuildingID != 12)
                {
                    this.Close();
                    return false;
                }
                // First time through, the layer is remembered and a working copy is made.
                if (m_cBakTCB == null)
                {
                    m_cBakTCB = m_cTCB;
                    m_aCurrentBuilding = m_cTCB.Clone();
                    //判断期数是否大于等于 2
                    if (m_cTCB.BuildingTimesDate.Next == null)
                    {
                        // A single period offers nothing to compare between two dates, so the form
                        // closes.
                        this.Close();
                        return false;
                    }
                    if (m_cTCB.ThisData.BuildingID > 10)
                    {
                        m_aCurrentBuilding.ThisData.BuildingID = 0;
                        m_aCurrentBuilding.ONext = m_pCommonMessage.CurrentBuilding.ONext;//指向当前建筑物,为了绘图配置中的比例尺能修改到原始数据中去
                    }
                    // Resetting the count and the load flag makes the point check below and the
                    // next paint start fresh.
                    m_iMCurrentPointNum = 0;
                    m_bHaveLoadedDate = false;
                }
                else
                {
                    if (m_cBakTCB != m_cTCB)
                    {
                        // The form stays bound to the first layer it saw; switching to another
                        // layer closes it.
                        this.Close();
                        return false;
                    }
                }
            }
            //有可能仅是测点被更改了
            int new_PointsNum2 = 0;
            // Counts the points on the working copy whose Checked value is 7; for example, three
            // such points give 3, which is enough to chart.
            for (SettlementPoints sp = m_aCurrentBuilding.SNext; sp != null; sp = sp.Next)
            {
                if (sp.ThisData.Checked == 7)
                {
                    new_PointsNum2++;
                }
            }
            // With fewer than two points the picture box is disabled. The message appears only on
            // the step from two or more points down, not on every repaint.
            if (new_PointsNum2 < 2)
            {
                if (m_iMCurrentPointNum >= 2) MessageBox.Show("选择的测点太少(小于2)。");
                m_iMCurrentPointNum = new_PointsNum2;
                this.pictureBox1.Enabled = false;
                return false;
            }
            else
            {
                // A changed count, such as checking a fourth point, forces a full reload at the
                // next paint.
                if (new_PointsNum2 != m_iMCurrentPointNum)
                {
                    m_iMCurrentPointNum = new_PointsNum2;
                    m_bHaveLoadedDate = false;
                }
                this.pictureBox1.Enabled = true;
                return true;
            }
        }
        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            if (!TestCurrentNode())
                return;
            Graphics ToCanvas = e.Graphics;
            // With canvas type 1 every drawing call goes into m_Bitmap instead of the screen.
            if (m_iCanvasType == 1) ToCanvas = Graphics.FromImage(m_Bitmap);
            ToCanvas.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            m_pCommonMessage.iCurrentMapType = 7;
            m_pCanvas = ToCanvas;
            // The DPI of the actual target feeds the millimetre-to-pixel conversion in GetMapScale
            // and the ratios in the scale note.
            m_fDpiX = ToCanvas.DpiX;
            m_fDpiY = ToCanvas.DpiY;
            if (!m_bHaveLoadedDate)
            {
                // The end period is captured before the combos are cleared, because Clear resets
                // SelectedIndex.
                m_iToTimes = comboBox2.SelectedIndex;
                comboBox1.Items.Clear();
                comboBox2.Items.Clear();
                m_pFun.AddTimesDatesToComboBox(m_aCurrentBuilding.BuildingTimesDate, comboBox1, comboBox2);
                // Example: an old end index of 4 is kept if the refilled list still has at least 5
                // items; otherwise the last period is chosen.
                if (m_iToTimes >= 0 && m_iToTimes < comboBox2.Items.Count)
                    comboBox2.SelectedIndex = m_iToTimes;
                else comboBox2.SelectedIndex = comboBox2.Items.Count - 1;
                // m_iFromTime is 1-based; a value below 1 or beyond the list falls back to the
                // first period.
                if (m_pLineMapCfg.ThisCfg.m_iFromTime < 1 || m_pLineMapCfg.ThisCfg.m_iFromTime > comboBox1.Items.Count)
                    m_pLineMapCfg.ThisCfg.m_iFromTime = 1;
                comboBox1.SelectedIndex = m_pLineMapCfg.ThisCfg.m_iFromTime - 1;
                // With no usable order, paint stops here and leaves m_bHaveLoadedDate false, so
                // the next paint retries.
                if (!GetSelectedPointsOrder())
                {
                    return;
                }
                m_bHaveLoadedDate = true;
                SetPointsOrder.Checked = false;//标注测点间斜率点标志
                MarkGradient.Checked = false;//标注测点间斜率标志
                MarkPointsError.Checked = false;//标注测点间支撑轴力差标志
                MarkDistance.Checked = m_pLineMapCfg.ThisCfg.m_bPartLine;
                m_pErrors = null;
                m_pGradient = null;
                DisplayMap.Checked = false;
                // -1 forces GetMapScale below, and m_bReset forces a full data pass, after a
                // reload.
                m_fDrawingScaleD = -1;
                m_bReset = true;
            }
            // dotline is passed to every Drawing* method as its ToCanvas flag: true draws with
            // GDI+, false (DXF export) writes to m_DXFR14Form instead.
            bool dotline = true;
            int width = 0; int height = 0;
            switch (m_iCanvasType)
            {
                case 0:
                    m_pCanvas = ToCanvas;
                    width = pictureBox1.Width;
                    height = pictureBox1.Height;
                    break;
                case 1:
                    width = m_Bitmap.Width;
                    height = m_Bitmap.Height;
                    break;
                case 2:
                    break;
                case 3:
                    width = this.Width;
                    height = this.Height;
                    dotline = false;
                    break;
            }
            // The clear runs for every target. In the DXF case it clears the screen graphics,
            // which are still used to measure text.
            m_pCanvas.Clear(Color.White);
            // The order of these calls matters. Font heights feed the margins in SetMapParameters,
            // GetMaxMinHD supplies the value range that sets the frame height, and the scales must
            // exist before SetMapForm builds the frame.
            GetNoteHeight();
            GetNoteUnit();
            if (m_bReset) GetMaxMinHD();
            if (m_fDrawingScaleD < 0.00001) GetMapScale();
            SetMapForm();
            // The pan offset shifts the frame; for example, a map left of 80 with m_iDx at 30
            // draws the frame from x 50.
            m_iInnerLeft = m_iMapInnerLeft - m_iDx;
            m_iInnerRight = m_iMapInnerRight - m_iDx;
            m_iInnerTop = m_iMapInnerTop - m_iDy;
            m_iInnerBottom = m_iMapInnerBottom - m_iDy;
            // Layers are drawn back to front: grid and frame, then the curve, the pinned marks and
            // finally the notes.
            DrawingMapLineAndGrid(dotline);
            DrawingGradientLine(dotline);
            DrawingGradientNote(dotline);
            DrawingErrorNote(dotline);
            DrawingAutoNote(dotline);
            m_bReset = false;
        }
        void DrawingAutoNote(bool ToCanvas)
        {
            m_comboBoxItem = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
            TTimesDate DiNTD = (TTimesDate)m_comboBoxItem.Value;
            m_comboBoxItem = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
            TTimesDate ToDiNTD = (TTimesDate)m_comboBoxItem.Value;

            double x, y, fontsize;
            string s, Dates1, Dates2, t;
            // Statistics are only recomputed on a reset; pan and zoom reuse the last values.
            if (m_bReset) GetAutoNoteItems();
            if (m_pLineMapCfg.ThisCfg.m_bMapName)
            {
                GetGradientMapName();
                m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cNameFontName, m_pLineMapCfg.ThisCfg.m_iNameFontSize);
                m_pFun.m_fontSize = m_pCanvas.MeasureString(m_cMapName, m_pFun.m_font);
                // Centres the title on the map width; for example, a map 1000 px wide and a title
                // 200 px wide put x at 400, minus the pan offset.
                x = m_pCommonMessage.iMapWidth / 2 - m_pFun.m_fontSize.Width / 2.0 - m_iDx;
                y = m_iNameFontHeight * 0.7 - m_iDy;
                if (ToCanvas)
                    m_pFun.TextOutA(m_pCanvas, x, y, m_cMapName);
                else m_DXFR14Form.TextToDxf(x, this.Height - y, 12, m_cMapName);
            }
            m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cOtherFontName, m_pLineMapCfg.ThisCfg.m_iOtherFontSize);
            x = m_iInnerLeft;
            // Notes start 2.8 note heights below the frame when m_bMeanLoadsValue is set, because
            // the distance labels then sit under the frame, and 1.8 heights below otherwise.
            if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                y = m_iInnerBottom + m_iNoteFontHeight * 2.8;
            else y = m_iInnerBottom + m_iNoteFontHeight * 1.8;
            fontsize = m_iNoteFontHeight * 1.2;
            s = "";
            if (ToCanvas)
            {
                // The scale ratio converts pixels per distance unit into a 1:n figure through
                // DPI/25.4 pixels per mm. Example: 96 dpi with 3.78 px per unit gives
                // 1000*3.78/3.78, about 1:1000. This line is only built for GDI+ targets, so in
                // DXF output s stays empty and nothing is written.
                if (m_pLineMapCfg.ThisCfg.m_bOutPutTimeScale && m_pLineMapCfg.ThisCfg.m_bOutPutHScale)
                {
                    s = "距离比例 1:" + ((int)(1000 * m_fDpiX / 25.4 / m_fDrawingScaleD + 0.5)).ToString()
                         + ";   支撑轴力比例 1:" + (m_fDpiY / 25.4 * m_pFun.fScaleParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] / m_fDrawingScaleH).ToString("f1");
                }
                else if (m_pLineMapCfg.ThisCfg.m_bOutPutTimeScale)
                {
                    s = "距离比例 1:" + ((int)(1000 * m_fDpiX / 25.4 / m_fDrawingScaleD + 0.5)).ToString();
                }
                else if (m_pLineMapCfg.ThisCfg.m_bOutPutHScale)
                {
                    s = "支撑轴力比例 1:" + (m_fDpiY / 25.4 * m_pFun.fScaleParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] / m_fDrawingScaleH).ToString("f1");
                }
            }
            // A line is written only when its text is longer than 8 characters, which skips the
            // empty string left when its flags are off. y then moves down by 1.2 note heights for
            // the next line.
            if (s.Length > 8)
            {
                if (ToCanvas)
                    m_pFun.TextOutA(m_pCanvas, x, y, s);
                y += fontsize;
            }
            s = "";
            // Both dates use the same format: hour and minute appear on both if either period
            // carries them.
            t = m_pFun.GetDaysString(m_iZhTimesDays);
            Dates1 = m_pFun.GetDateString(m_pFun.ShowHourAndMin(DiNTD.ThisTD.cHour, DiNTD.ThisTD.cMinute)
                     || m_pFun.ShowHourAndMin(ToDiNTD.ThisTD.cHour, ToDiNTD.ThisTD.cMinute), DiNTD);
            Dates2 = m_pFun.GetDateString(m_pFun.ShowHourAndMin(DiNTD.ThisTD.cHour, DiNTD.ThisTD.cMinute)
                     || m_pFun.ShowHourAndMin(ToDiNTD.ThisTD.cHour, ToDiNTD.ThisTD.cMinute), ToDiNTD);
            // The cumulative count is the TimesN of the head period record minus 1.
            if (m_pLineMapCfg.ThisCfg.m_bWriteTimesOnMap && m_pLineMapCfg.ThisCfg.m_bH)
                s = "支撑轴力监测从" + Dates1 + "(第" + DiNTD.ThisTD.TimesN.ToString() + "期)到" + Dates2 + "(第" + ToDiNTD.ThisTD.TimesN.ToString() +
                        "期),累计" + (m_aCurrentBuilding.BuildingTimesDate.ThisTD.TimesN - 1).ToString() + "期,历时" + t + ".";
            else if (m_pLineMapCfg.ThisCfg.m_bWriteTimesOnMap)
                s = "支撑轴力监测从" + Dates1 + "(第" + DiNTD.ThisTD.TimesN.ToString() + "期)到" + Dates2 + "(第" + ToDiNTD.ThisTD.TimesN.ToString() +
                        "期),累计" + (m_aCurrentBuilding.BuildingTimesDate.ThisTD.TimesN - 1).ToString() + "期.";
            else if (m_pLineMapCfg.ThisCfg.m_bH)
                s = "支撑轴力监测历时" + t + ".";
            if (s.Length > 8)
            {
                if (ToCanvas)
                    m_pFun.TextOutA(m_pCanvas, x, y, s);
                else m_DXFR14Form.TextToDxf(x, this.Height - y, 8, s);
                y += fontsize;
            }
            s = "";
            // Gradient extremes are controlled by m_bMaxTimeH (maximum) and m_bLastTimesH
            // (minimum) and are scaled by the tilt factor from GetNoteUnit.
            Dates1 = m_pFun.MyFloatToStr00(m_fZhMaxGradient, m_fTitlEcof, m_pLineMapCfg.ThisCfg.m_iClinDot);
            Dates2 = m_pFun.MyFloatToStr00(m_fZhMinGradient, m_fTitlEcof, m_pLineMapCfg.ThisCfg.m_iClinDot);
            if (m_pLineMapCfg.ThisCfg.m_bMaxTimeH && m_pLineMapCfg.ThisCfg.m_bLastTimesH)
                s = "累计斜率:最大" + Dates1 + m_fTitlUnit + "(" + m_cZhMaxGradient1 + "," + m_cZhMaxGradient2 +
                         "),最小" + Dates2 + m_fTitlUnit + "(" + m_cZhMinGradient1 + "," + m_cZhMinGradient2 + ").";
            else if (m_pLineMapCfg.ThisCfg.m_bMaxTimeH)
                s = "最大累计斜率" + Dates1 + m_fTitlUnit + "(" + m_cZhMaxGradient1 + "," + m_cZhMaxGradient2 + ").";
            else if (m_pLineMapCfg.ThisCfg.m_bLastTimesH)
                s = "最小累计斜率" + Dates2 + m_fTitlUnit + "(" + m_cZhMinGradient1 + "," + m_cZhMinGradient2 + ").";
            if (s.Length > 8)
            {
                if (ToCanvas)
                    m_pFun.TextOutA(m_pCanvas, x, y, s);
                else m_DXFR14Form.TextToDxf(x, this.Height - y, 8, s);
                y += fontsize;
            }
            s = "";
            // Difference extremes use factor 1 with the value unit, and are controlled by
            // m_bHSpeed (maximum) and m_bMaxHSpeed (minimum).
            Dates1 = m_pFun.MyFloatToStr00(m_fZhMaxErrors, 1, m_pLineMapCfg.ThisCfg.m_iMapNoteTDot);
            Dates2 = m_pFun.MyFloatToStr00(m_fZhMinErrors, 1, m_pLineMapCfg.ThisCfg.m_iMapNoteTDot);
            if (m_pLineMapCfg.ThisCfg.m_bHSpeed && m_pLineMapCfg.ThisCfg.m_bMaxHSpeed)
                s = "累计支撑轴力差:最大" + Dates1 + m_pFun.charUnit[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] + "(" + m_cZhMaxErrors1 + "," + m_cZhMaxErrors2 +
                         "),最小" + Dates2 + m_pFun.charUnit[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] + "(" + m_cZhMinErrors1 + "," + m_cZhMinErrors2 + ").";
            else if (m_pLineMapCfg.ThisCfg.m_bHSpeed)
                s = "最大累计支撑轴力差:" + Dates1 + m_pFun.charUnit[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] + "(" + m_cZhMaxErrors1 + "," + m_cZhMaxErrors2 + ").";
            else if (m_pLineMapCfg.ThisCfg.m_bMaxHSpeed)
                s = "最小累计支撑轴力差:" + Dates2 + m_pFun.charUnit[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] + "(" + m_cZhMinErrors1 + "," + m_cZhMinErrors2 + ").";
            if (s.Length > 8)
            {
                if (ToCanvas)
                    m_pFun.TextOutA(m_pCanvas, x, y, s);
                else m_DXFR14Form.TextToDxf(x, this.Height - y, 8, s);
                y += fontsize;
            }
            s = "";
            // Speed extremes are controlled by m_bMaxTimeHSpeed and m_bLastTimesHSpeed and are
            // scaled by the speed factor.
            Dates1 = m_pFun.MyFloatToStr00(m_fZhMaxSpeed, m_fSpeedEcof, m_pLineMapCfg.ThisCfg.m_iSpeedDot);
            Dates2 = m_pFun.MyFloatToStr00(m_fZhMinSpeed, m_fSpeedEcof, m_pLineMapCfg.ThisCfg.m_iSpeedDot);
            if (m_pLineMapCfg.ThisCfg.m_bMaxTimeHSpeed && m_pLineMapCfg.ThisCfg.m_bLastTimesHSpeed)
                s = "累计支撑轴力差变化速度:最大" + Dates1 + m_fSpeedUnit + "(" + m_cZhMaxSpeed1 + "," + m_cZhMaxSpeed2 +
                         "),最小" + Dates2 + m_fSpeedUnit + "(" + m_cZhMinSpeed1 + "," + m_cZhMinSpeed2 + ").";
            else if (m_pLineMapCfg.ThisCfg.m_bMaxTimeHSpeed)
                s = "最大累计支撑轴力差变化速度:" + Dates1 + m_fSpeedUnit + "(" + m_cZhMaxSpeed1 + "," + m_cZhMaxSpeed2 + ").";
            else if (m_pLineMapCfg.ThisCfg.m_bLastTimesHSpeed)
                s = "最小累计支撑轴力差变化速度:" + Dates2 + m_fSpeedUnit + "(" + m_cZhMinSpeed1 + "," + m_cZhMinSpeed2 + ").";
            if (s.Length > 8)
            {
                if (ToCanvas)
                    m_pFun.TextOutA(m_pCanvas, x, y, s);
                else m_DXFR14Form.TextToDxf(x, this.Height - y, 8, s);
                y += fontsize;
            }
        }

        void GetGradientMapName()
        {
            string s2;
            // Layers with BuildingID below 10 get a fixed suffix after the building name; the
            // others get the layer name.
            if (m_cTCB.ThisData.BuildingID < 10)
                s2 = m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuilding.ThisData.BuildingName) + "-沉降";
            else s2 = m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuilding.ThisData.BuildingName) + "-"
                       + m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuildingLayer.ThisData.BuildingName);
            // The six name styles combine project name, building part and configured title, with
            // or without brackets; for example, style 2 gives "part-title". Any other value leaves
            // the previous m_cMapName in place.
            switch (m_pLineMapCfg.ThisCfg.m_iMapNameType)
            {
                case 0:
                    m_cMapName = m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "-"
                                  + s2 + "-" + m_pFun.FromBytesToString(m_pLineMapCfg.ThisCfg.m_cMapName);
                    break;
                case 1:
                    m_cMapName = "[" + m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "]-["
                                  + s2 + "]-" + m_pFun.FromBytesToString(m_pLineMapCfg.ThisCfg.m_cMapName);
                    break;
                case 2:
                    m_cMapName = s2 + "-" + m_pFun.FromBytesToString(m_pLineMapCfg.ThisCfg.m_cMapName);
                    break;
                case 3:
                    m_cMapName = "[" + s2 + "]-" + m_pFun.FromBytesToString(m_pLineMapCfg.ThisCfg.m_cMapName);
                    break;
                case 4:
                    m_cMapName = m_pFun.FromBytesToString(m_pLineMapCfg.ThisCfg.m_cMapName);
                    break;
                case 5:
                    m_cMapName = "[" + m_pFun.FromBytesToString(m_pLineMapCfg.ThisCfg.m_cMapName) + "]";
                    break;
            }
            m_comboBoxItem = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
            TTimesDate DiNTD = (TTimesDate)m_comboBoxItem.Value;
            m_comboBoxItem = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
            TTimesDate ToDiNTD = (TTimesDate)m_comboBoxItem.Value;
            // Appends the period range, for example "(2-6期)" for periods 2 to 6.
            m_cMapName += "(" + DiNTD.ThisTD.TimesN.ToString() + "-" + ToDiNTD.ThisTD.TimesN.ToString() + "期)";
        }
        /// <summary>
        /// 统计获取自动标注的相关内容
        /// </summary>
        void GetAutoNoteItems()
        {
            // Walks the ordered chain and, for each pair of consecutive points that both have a
            // value, measures the plan distance, the gradient, the value difference and the change
            // per day. It keeps the largest and smallest of each, along with the two point names.
            SettlementPoints sp, sp1;
            TTimesDate dtd, ndtd;
            double x0, y0, Dl;
            double lastH = 0;
            double Math_Abs;
            int TN1, TN2;
            PointsDataDetail pspdd = new PointsDataDetail();
            // The sentinels lose against any real value, so the first valid pair sets both the
            // maximum and the minimum.
            m_fZhMaxGradient = -99999999;
            m_fZhMinGradient = 99999999;
            m_fZhMaxErrors = -99999999;
            m_fZhMinErrors = 99999999;
            m_fZhMaxSpeed = -99999999;
            m_fZhMinSpeed = 99999999;
            m_comboBoxItem = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
            dtd = (TTimesDate)m_comboBoxItem.Value;
            m_comboBoxItem = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
            ndtd = (TTimesDate)m_comboBoxItem.Value;
            m_LastTD = ndtd;
            // Day count between the two chosen periods, used as the divisor for the speeds.
            m_iZhTimesDays = m_pFun.TwoDays(true, ndtd.ThisTD.Year, ndtd.ThisTD.Month, ndtd.ThisTD.Day, ndtd.ThisTD.cHour, ndtd.ThisTD.cMinute,
                dtd.ThisTD.Year, dtd.ThisTD.Month, dtd.ThisTD.Day, dtd.ThisTD.cHour, dtd.ThisTD.cMinute);
            TN1 = TN2 = 0;
            x0 = y0 = 0;
            // sp1 starts equal to sp, so the first distance is zero.
            sp = OrderedSP.Next;
            sp1 = sp;
            for (; sp != null; sp = sp.Next)
            {
                Dl = (sp.ThisData.x - sp1.ThisData.x) * (sp.ThisData.x - sp1.ThisData.x) +
                      (sp.ThisData.y - sp1.ThisData.y) * (sp.ThisData.y - sp1.ThisData.y);
                x0 += Math.Sqrt(Dl);
                m_pFun.GetHOfTwoDay(sp, pspdd, m_aCurrentBuilding.BuildingTimesDate, dtd, ndtd, 0, 0, false, 0, 0, false, m_pLineMapCfg.ThisCfg.m_cPointType);
                // A value whose magnitude reaches 99999990 is treated as missing, and the point
                // then breaks the chain of pairs.
                if (Math.Abs(pspdd.ThisData.fTotalS) < 99999990)
                {
                    // fHeight is the value charted, so it replaces fTotalS before unit scaling.
                    pspdd.ThisData.fTotalS = pspdd.ThisData.fHeight;
                    y0 = m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] * pspdd.ThisData.fTotalS;
                    TN2 = 1;
                    // TN1 marks that the previous point had a value; a missing point in between
                    // resets it, so the next valid point starts a new chain.
                    if (TN1 != 0)
                    {
                        Math_Abs = 0;
                        // Gradient is 1000 times the raw value difference over the plan distance.
                        // Example: raw values 0.7 and 0.2 ten units apart give 1000*0.5/10 = 50.
                        // Distances of 0.001 or less give 0.
                        if (Dl > 0.001) Math_Abs = 1000 * Math.Abs(lastH - y0) / m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] / Math.Sqrt(Dl);
                        if (Math_Abs > m_fZhMaxGradient)
                        {
                            m_cZhMaxGradient1 = m_pFun.FromBytesToString(sp1.ThisData.PointsName1);
                            m_cZhMaxGradient2 = m_pFun.FromBytesToString(sp.ThisData.PointsName1);
                            m_fZhMaxGradient = Math_Abs;
                        }
                        if (Math_Abs < m_fZhMinGradient)
                        {
                            m_cZhMinGradient1 = m_pFun.FromBytesToString(sp1.ThisData.PointsName1);
                            m_cZhMinGradient2 = m_pFun.FromBytesToString(sp.ThisData.PointsName1);
                            m_fZhMinGradient = Math_Abs;
                        }
                        // The difference stays in display units, because y0 was already multiplied
                        // by the unit factor.
                        Math_Abs = Math.Abs(lastH - y0);
                        if (Math_Abs > m_fZhMaxErrors)
                        {
                            m_cZhMaxErrors1 = m_pFun.FromBytesToString(sp1.ThisData.PointsName1);
                            m_cZhMaxErrors2 = m_pFun.FromBytesToString(sp.ThisData.PointsName1);
                            m_fZhMaxErrors = Math_Abs;
                        }
                        if (Math_Abs < m_fZhMinErrors)
                        {
                            m_cZhMinErrors1 = m_pFun.FromBytesToString(sp1.ThisData.PointsName1);
                            m_cZhMinErrors2 = m_pFun.FromBytesToString(sp.ThisData.PointsName1);
                            m_fZhMinErrors = Math_Abs;
                        }
                        // With zero or negative days, each segment shows the message and records
                        // -99.99 as its speed; otherwise the speed is difference over days, for
                        // example 12/30 = 0.4.
                        if (!(m_iZhTimesDays > 0))
                        {
                            MessageBox.Show("累计天数太小!");
                            Math_Abs = -99.99;
                        }
                        else Math_Abs = Math.Abs(lastH - y0) / m_iZhTimesDays;

                        if (Math_Abs > m_fZhMaxSpeed)
                        {
                            m_cZhMaxSpeed1 = m_pFun.FromBytesToString(sp1.ThisData.PointsName1);
                            m_cZhMaxSpeed2 = m_pFun.FromBytesToString(sp.ThisData.PointsName1);
                            m_fZhMaxSpeed = Math_Abs;
                        }
                        if (Math_Abs < m_fZhMinSpeed)
                        {
                            m_cZhMinSpeed1 = m_pFun.FromBytesToString(sp1.ThisData.PointsName1);
                            m_cZhMinSpeed2 = m_pFun.FromBytesToString(sp.ThisData.PointsName1);
                            m_fZhMinSpeed = Math_Abs;
                        }
                    }
                }
                else TN2 = 0;
                // The carried values let the next point pair with this one.
                lastH = y0;
                TN1 = TN2;
                sp1 = sp;
            }
        }
        /// <summary>
        /// 绘制支撑轴力展开曲线图.
        /// </summary>
        /// <param name="ToCanvas"></param>
        private void DrawingGradientLine(bool ToCanvas)
        {
            // Lays each point out at its cumulative distance. It writes its name in a label row,
            // optionally draws a dimension arrow with the segment length between neighbouring
            // labels, then plots the value with a text label, a dot, a stem to the zero line and a
            // line to the previous valid point.
            SettlementPoints sp, sp1;
            TTimesDate dtd, ndtd;
            Double x0, y0, Dl;
            bool havelastH;
            int TJ, Jtn, offset;
            int x1x2, x, y, pixelY;
            int lastX, lastH;
            int lastTJ = 0;
            string edl;
            PointsDataDetail pspdd = new PointsDataDetail();
            m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cOtherFontName, m_pLineMapCfg.ThisCfg.m_iOtherFontSize);
            m_pFun.m_pen = new Pen(Color.Black, 1f);
            m_comboBoxItem = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
            dtd = (TTimesDate)m_comboBoxItem.Value;
            m_comboBoxItem = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
            ndtd = (TTimesDate)m_comboBoxItem.Value;
            havelastH = false;
            lastX = lastH = x1x2 = pixelY = 0;
            x0 = 0;
            sp = OrderedSP.Next;
            sp1 = sp;
            for (; sp != null; sp = sp.Next)
            {
                // On a reset, the segment length and the value are stored on the point itself (Dis
                // and H), so later pan and zoom paints skip the distance maths and the data
                // lookup.
                if (m_bReset)
                {
                    Dl = Math.Sqrt((sp.ThisData.x - sp1.ThisData.x) * (sp.ThisData.x - sp1.ThisData.x) +
                          (sp.ThisData.y - sp1.ThisData.y) * (sp.ThisData.y - sp1.ThisData.y));
                    sp.ThisData.Dis = Dl;
                }
                else
                    Dl = sp.ThisData.Dis;
                x0 += Dl;
                m_pFun.m_fontSize = m_pCanvas.MeasureString(m_pFun.FromBytesToString(sp.ThisData.PointsName1), m_pFun.m_font);
                // Example: a cumulative distance of 12.5 at 8 px per unit with a frame left of 60
                // gives x 160.
                x1x2 = (int)(x0 * m_fDrawingScaleD + m_iInnerLeft);
                TJ = (int)m_pFun.m_fontSize.Width;
                // Point names go 1.5 note heights above the frame when m_bMeanLoadsValue is set,
                // and half a note height below it otherwise.
                if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                    y = (int)(m_iInnerTop - 1.5 * m_iNoteFontHeight);
                else y = m_iInnerBottom + m_iNoteFontHeight / 2;
                if (ToCanvas)
                    m_pFun.TextOutA(m_pCanvas, x1x2 - TJ / 2, y, sp.ThisData.PointsName1);
                else m_DXFR14Form.TextToDxf(x1x2 - TJ / 2, this.Height - y, 8, sp.ThisData.PointsName1);
                // The label width plus 4 px becomes the gap the dimension arrow keeps from each
                // label.
                TJ += 4;
                // The arrow needs a previous point with non-zero pixel position, so the first
                // point never gets one.
                if (lastX != 0 && lastH != 0)
                    if (m_pLineMapCfg.ThisCfg.m_bPartLine)
                    {
                        m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cSettlementLineColor;
                        int dxfColor = m_pFun.GetDXFColor(m_pLineMapCfg.ThisCfg.m_cSettlementLineColor);
                        // The arrow runs half a note height lower, through the middle of the label
                        // row.
                        y = (int)(y + m_iNoteFontHeight / 2.0);
                        edl = m_pFun.MyFloatToStr00(Dl, 1, m_pLineMapCfg.ThisCfg.m_iMapNoteHDot);
                        m_pFun.m_fontSize = m_pCanvas.MeasureString(edl, m_pFun.m_font);
                        Jtn = (int)m_pFun.m_fontSize.Width;
                        if (ToCanvas)
                        {
                            m_pFun.MoveTo(lastX + lastTJ / 2 + 4, y - 4);
                            m_pFun.LineTo(m_pCanvas, lastX + lastTJ / 2, y);
                            m_pFun.LineTo(m_pCanvas, lastX + lastTJ / 2 + 4, y + 4);

                            m_pFun.MoveTo(lastX + lastTJ / 2, y);
                            m_pFun.LineTo(m_pCanvas, x1x2 - TJ / 2, y);
                            m_pFun.MoveTo(x1x2 - TJ / 2 - 4, y - 4);
                            m_pFun.LineTo(m_pCanvas, x1x2 - TJ / 2, y);
                            m_pFun.LineTo(m_pCanvas, x1x2 - TJ / 2 - 4, y + 4);
                            // The length text is centred between the two points on a
                            // background-coloured box; for example, x 100 and 180 with text 20 px
                            // wide put it at 130.
                            m_pFun.TextOutA(m_pCanvas, pictureBox1.BackColor, Color.Black, (lastX + x1x2 - Jtn)
                                            / 2, y - m_iNoteFontHeight / 2, edl);
                        }
                        else
                        {
                            m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, dxfColor, lastX + lastTJ / 2 + 4, y - 4, lastX + lastTJ / 2, y);
                            m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, dxfColor, lastX + lastTJ / 2, y, lastX + lastTJ / 2 + 4, y + 4);

                            // In DXF the shaft is split into two lines around the length text
                            // instead of covering it with a box.
                            m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, dxfColor, lastX + lastTJ / 2, y, (lastX + x1x2 - Jtn) / 2, y);
                            m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, dxfColor, (lastX + x1x2 + Jtn) / 2, y, x1x2 - TJ / 2, y);
                            m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, dxfColor, x1x2 - TJ / 2 - 4, y - 4, x1x2 - TJ / 2, y);
                            m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, dxfColor, x1x2 - TJ / 2, y, x1x2 - TJ / 2 - 4, y + 4);
                            m_DXFR14Form.TextToDxf((lastX + x1x2 - Jtn) / 2, this.Height - y + m_iNoteFontHeight / 2, 8, edl);
                        }
                    }
                if (m_bReset)
                {
                    m_pFun.GetHOfTwoDay(sp, pspdd, m_aCurrentBuilding.BuildingTimesDate, dtd, ndtd, 0, 0, false, 0, 0, false, m_pLineMapCfg.ThisCfg.m_cPointType);
                    sp.ThisData.H = pspdd.ThisData.fHeight;
                }
                else
                {
                    pspdd.ThisData.fTotalS = sp.ThisData.H;
                    pspdd.ThisData.fHeight = sp.ThisData.H;
                }
                // With cached data the stored H serves both as the validity test and as the value.
                if (Math.Abs(pspdd.ThisData.fTotalS) < 99999990)
                {
                    pspdd.ThisData.fTotalS = pspdd.ThisData.fHeight;
                    y0 = m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] * pspdd.ThisData.fTotalS;
                    x1x2 = (int)(x0 * m_fDrawingScaleD + m_iInnerLeft);
                    // The value is converted to a pixel row through the current minimum and scale,
                    // so the curve follows zoom without a new lookup.
                    pixelY = FromHGetPixelJ(y0);
                    m_pFun.m_pen.Color = Color.Black;
                    edl = m_pFun.MyFloatToStr00(y0, 1, m_pLineMapCfg.ThisCfg.m_iMapNoteTDot);
                    m_pFun.m_fontSize = m_pCanvas.MeasureString(edl, m_pFun.m_font);
                    Jtn = (int)m_pFun.m_fontSize.Width;
                    offset = m_pLineMapCfg.ThisCfg.m_iPointMarksSize;
                    // A positive offset puts the value text below the dot and a negative one above
                    // it. The text goes on the side away from the zero line, for either axis
                    // orientation.
                    if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue && y0 < 0.00001
                         || !m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue && !(y0 < 0.00001))
                        offset = -m_pLineMapCfg.ThisCfg.m_iPointMarksSize - m_iNoteFontHeight;
                    // The first label starts right of its dot and the last ends at it, so the end
                    // labels stay inside the frame; middle labels are centred.
                    if (sp == sp1)
                        x = x1x2 + 2;
                    else if (sp.Next == null)
                        x = x1x2 - Jtn;
                    else x = x1x2 - Jtn / 2;
                    if (ToCanvas)
                        m_pFun.TextOutA(m_pCanvas, pictureBox1.BackColor, Color.Black, x, pixelY + offset, edl);
                    else m_DXFR14Form.TextToDxf(x, this.Height - pixelY - offset, 8, edl);
                    // The stem ends on the zero row when the minimum is below 0.05, otherwise on
                    // the frame edge. Example: minimum -10, 3 px per unit and bottom 400 give row
                    // 370, which matches FromHGetPixelJ(0).
                    if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                    {
                        if (m_fMinH < 0.05)
                            x = (int)(m_iInnerTop - m_fMinH * m_fDrawingScaleH);
                        else x = m_iInnerTop;
                    }
                    else
                    {
                        if (m_fMinH < 0.05)
                            x = (int)(m_iInnerBottom + m_fMinH * m_fDrawingScaleH);
                        else x = m_iInnerBottom;
                    }
                    m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cLoadsLineColor;
                    int color2 = m_pFun.GetDXFColor(m_pLineMapCfg.ThisCfg.m_cLoadsLineColor);
                    if (ToCanvas)
                    {
                        m_pFun.MoveTo(x1x2, pixelY);
                        m_pFun.LineTo(m_pCanvas, x1x2, x);
                    }
                    else m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, color2, x1x2, pixelY, x1x2, x);
                    m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cPointMarksColor;
                    color2 = m_pFun.GetDXFColor(m_pLineMapCfg.ThisCfg.m_cPointMarksColor);
                    if (ToCanvas)
                    {
                        m_pFun.m_brush.Color = m_pLineMapCfg.ThisCfg.m_cPointMarksColor;
                        m_pFun.FillEllipse(m_pCanvas, x1x2 - m_pLineMapCfg.ThisCfg.m_iPointMarksSize / 2,
                                  pixelY - m_pLineMapCfg.ThisCfg.m_iPointMarksSize / 2, m_pLineMapCfg.ThisCfg.m_iPointMarksSize + 1,
                                  m_pLineMapCfg.ThisCfg.m_iPointMarksSize + 1);
                        m_pFun.m_brush.Color = Color.Black;
                    }
                    else m_DXFR14Form.CircleToDxf(x1x2, this.Height - pixelY, m_pLineMapCfg.ThisCfg.m_iPointMarksSize / 2, color2);
                    // Only consecutive points with values are joined; a missing value leaves a gap
                    // in the curve.
                    if (havelastH)
                    {
                        m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cSettlementLineColor;
                        color2 = m_pFun.GetDXFColor(m_pLineMapCfg.ThisCfg.m_cSettlementLineColor);
                        if (ToCanvas)
                        {
                            m_pFun.MoveTo(lastX, lastH);
                            m_pFun.LineTo(m_pCanvas, x1x2, pixelY);
                        }
                        else m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, color2, lastX, lastH, x1x2, pixelY);
                    }
                    havelastH = true;
                }
                else havelastH = false;
                // Position, row and label width are carried to the next point for its arrow and
                // connecting line.
                lastX = x1x2;
                lastH = pixelY;
                sp1 = sp;
                lastTJ = TJ;
            }
        }
        /// <summary>
        /// 将支撑轴力值换成画布上的象素点y坐标.
        /// </summary>
        /// <param name="H"></param>
        /// <returns></returns>
        private int FromHGetPixelJ(double H)
        {
            // Maps a value to a pixel row. Normally larger values rise from the frame bottom; with
            // m_bMeanLoadsValue they grow downward from the top. Example: bottom 400, minimum -20,
            // 2 px per unit, H 30 give 400 - 50*2 = 300.
            int Y;
            if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                Y = (int)(m_iInnerTop + (H - m_fMinH) * m_fDrawingScaleH);
            else Y = (int)(m_iInnerBottom - (H - m_fMinH) * m_fDrawingScaleH);
            return Y;
        }
        /// <summary>
        /// 将屏幕上象素点y值转变成支撑轴力的值.
        /// </summary>
        /// <param name="J"></param>
        /// <returns></returns>
        private double FromPixelJGetH(int J)
        {
            // Inverse of FromHGetPixelJ, used to turn the mouse row into a mark value. Example:
            // bottom 400, row 300, 2 px per unit, minimum -20 give 100/2 - 20 = 30.
            double H;
            if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
            {
                H = (J - m_iInnerTop) / m_fDrawingScaleH + m_fMinH;
            }
            else
            {
                H = (m_iInnerBottom - J) / m_fDrawingScaleH + m_fMinH;
            }
            return H;
        }
        /// <summary>
        /// 绘制误差标志线
        /// </summary>
        /// <param name="ToCanvas"></param>
        private void DrawingErrorNote(bool ToCanvas)
        {
            // Nothing is drawn until the first mark is added. Each mark's text starts 2 px right
            // of its distance and is vertically centred on its value row, so it follows zoom and
            // pan.
            if (m_pErrors == null) return;
            double x1x2, y;
            GandE gandE1 = m_pErrors.Next;
            for (; gandE1 != null; gandE1 = gandE1.Next)
            {
                x1x2 = gandE1.d * m_fDrawingScaleD + m_iInnerLeft;
                y = FromHGetPixelJ(gandE1.h);
                x1x2 += 2;
                m_pFun.m_fontSize = m_pCanvas.MeasureString(gandE1.gh, m_pFun.m_font);
                y -= m_pFun.m_fontSize.Height / 2.0;
                if (ToCanvas)
                    m_pFun.TextOutA(m_pCanvas, pictureBox1.BackColor, Color.Black, x1x2, y, gandE1.gh);
                else m_DXFR14Form.TextToDxf(x1x2, this.Height - y, 8, gandE1.gh);
            }
        }
        /// <summary>
        /// 绘制斜率标志线
        /// </summary>
        /// <param name="ToCanvas"></param>
        private void DrawingGradientNote(bool ToCanvas)
        {
            // Same layout as the difference marks, for the gradient texts.
            if (m_pGradient == null) return;
            double x1x2, y;
            GandE gandE1 = m_pGradient.Next;
            for (; gandE1 != null; gandE1 = gandE1.Next)
            {
                x1x2 = gandE1.d * m_fDrawingScaleD + m_iInnerLeft;
                y = FromHGetPixelJ(gandE1.h);
                x1x2 += 2;
                m_pFun.m_fontSize = m_pCanvas.MeasureString(gandE1.gh, m_pFun.m_font);
                y -= m_pFun.m_fontSize.Height / 2.0;
                if (ToCanvas) m_pFun.TextOutA(m_pCanvas, pictureBox1.BackColor, Color.Black, x1x2, y, gandE1.gh);
                else m_DXFR14Form.TextToDxf(x1x2, this.Height - y, 8, gandE1.gh);
            }
        }
        /// <summary>
        /// 绘制外框线、网格和支撑轴力坐标、距离竖坐标
        /// </summary>
        /// <param name="ToCanvas"></param>
        private void DrawingMapLineAndGrid(bool ToCanvas)
        {
            // Draws the optional sheet border, the value rows with labels on both sides, rotated
            // axis titles, the distance columns with labels, the frame rectangle and the zero
            // line.
            m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cOtherFontName, m_pLineMapCfg.ThisCfg.m_iOtherFontSize);
            m_pFun.m_pen.Color = Color.Black;
            if (m_pLineMapCfg.ThisCfg.m_bOutLine)
                m_pFun.DrawingMapBorder(ToCanvas, m_pCommonMessage.iMapWidth, m_pCommonMessage.iMapHeight, m_iDx, m_iDy
                     , m_pLineMapCfg.ThisCfg.m_iOutLineWidth, m_DXFR14Form, m_pCanvas, this.Height, 7);
            m_pFun.m_pen.Width = 1;
            int i, Jtn, Ltn;
            int x;
            // Rows run from the rounded minimum upward by the configured interval, one interval
            // beyond the range. Example: minimum -10, maximum 25 and interval 10 give rows for
            // -10, 0, 10, 20 and 30.
            int h = (int)m_fMinH;
            Ltn = (int)(m_fMaxH - m_fMinH + m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever);
            for (i = 0; i <= Ltn; i += m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever)
            {
                if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                    x = (int)(m_iInnerTop + i * m_fDrawingScaleH);
                else x = (int)(m_iInnerBottom - i * m_fDrawingScaleH);
                m_pFun.m_fontSize = m_pCanvas.MeasureString(h.ToString(), m_pFun.m_font);
                Jtn = (int)m_pFun.m_fontSize.Width;
                if (ToCanvas)
                {
                    m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cHGridLineColor;
                    // With the grid off, only 4 px ticks are drawn on each side of the frame.
                    if (m_pLineMapCfg.ThisCfg.m_bHGrid)
                        DrawingHLine(m_pLineMapCfg.ThisCfg.m_iHGridLineType, x);
                    else
                    {
                        m_pFun.MoveTo(m_iInnerLeft, x);
                        m_pFun.LineTo(m_pCanvas, m_iInnerLeft + 4, x);
                        m_pFun.MoveTo(m_iInnerRight - 4, x);
                        m_pFun.LineTo(m_pCanvas, m_iInnerRight, x);
                    }
                    m_pFun.TextOutA(m_pCanvas, m_iInnerLeft - Jtn - 5, x - m_iNoteFontHeight / 2, h.ToString());
                    m_pFun.TextOutA(m_pCanvas, m_iInnerRight + 5, x - m_iNoteFontHeight / 2, h.ToString());
                }
                else
                {
                    int dxfColor2 = m_pFun.GetDXFColor(m_pLineMapCfg.ThisCfg.m_cHGridLineColor);
                    if (m_pLineMapCfg.ThisCfg.m_bHGrid)
                        m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, dxfColor2, m_iInnerLeft, x, m_iInnerRight, x);
                    else
                    {
                        m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, dxfColor2, m_iInnerLeft, x, m_iInnerLeft + 4, x);
                        m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, dxfColor2, m_iInnerRight - 4, x, m_iInnerRight, x);
                    }
                    m_DXFR14Form.TextToDxf(m_iInnerLeft - Jtn - 5, this.Height - x + m_iNoteFontHeight / 2, 8, h.ToString());
                    m_DXFR14Form.TextToDxf(m_iInnerRight + 5, this.Height - x + m_iNoteFontHeight / 2, 8, h.ToString());
                }
                h += m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever;
            }
            m_pFun.m_fontSize = m_pCanvas.MeasureString(m_cHUnit, m_pFun.m_font);
            Jtn = (int)m_pFun.m_fontSize.Width;
            // The axis title is pushed out by the width of ten times the next row value plus 2 px,
            // which clears the row labels.
            m_pFun.m_fontSize = m_pCanvas.MeasureString((10 * h).ToString(), m_pFun.m_font);
            x = (int)(m_pFun.m_fontSize.Width + 2);
            // Centres the rotated title vertically: the midpoint of the frame plus half the title
            // length.
            Jtn = (m_iInnerBottom + m_iInnerTop + Jtn) / 2;
            if (ToCanvas)
            {
                m_pFun.TextOutA(m_pCanvas, -90, m_iInnerLeft - x - 1.5 * m_iNoteFontHeight, Jtn, m_cHUnit);
                m_pFun.TextOutA(m_pCanvas, -90, m_iInnerRight + x + m_iNoteFontHeight / 2, Jtn, m_cHUnit);
            }
            else
            {
                m_DXFR14Form.TextWithRotationToDxf(m_iInnerLeft - x - 1.5 * m_iNoteFontHeight, this.Height - Jtn, 8, m_cHUnit, 90);
                m_DXFR14Form.TextWithRotationToDxf(m_iInnerRight + x + m_iNoteFontHeight / 2, this.Height - Jtn, 8, m_cHUnit, 90);
            }
            m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cOtherFontName, m_pLineMapCfg.ThisCfg.m_iOtherFontSize);
            h = 0;
            // Columns start at 0 and step by the distance interval up to the whole-number part of
            // the maximum; for example, 57.3 with interval 10 gives 0 to 50. The exact maximum is
            // then printed at the right edge.
            Ltn = (int)m_fMaxD + 1;
            for (i = 0; i < Ltn; i += m_pLineMapCfg.ThisCfg.m_iMapNoteHIntever)
            {
                x = (int)(i * m_fDrawingScaleD + m_iInnerLeft);
                m_pFun.m_fontSize = m_pCanvas.MeasureString(h.ToString(), m_pFun.m_font);
                Jtn = (int)m_pFun.m_fontSize.Width;
                if (ToCanvas)
                {
                    m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cVGridLineColor;
                    if (m_pLineMapCfg.ThisCfg.m_bVGrid) DrawingVLine(m_pLineMapCfg.ThisCfg.m_iVGridLineType, x);
                    else
                    {
                        // Without the grid, the 4 px ticks sit on the frame side that carries the
                        // distance labels.
                        if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                        {
                            m_pFun.MoveTo(x, m_iInnerBottom - 4);
                            m_pFun.LineTo(m_pCanvas, x, m_iInnerBottom);
                        }
                        else
                        {
                            m_pFun.MoveTo(x, m_iInnerTop);
                            m_pFun.LineTo(m_pCanvas, x, m_iInnerTop + 4);
                        }
                    }
                    if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                        m_pFun.TextOutA(m_pCanvas, x - Jtn / 2, m_iInnerBottom + 3, h.ToString());
                    else m_pFun.TextOutA(m_pCanvas, x - Jtn / 2, m_iInnerTop - m_iNoteFontHeight * 1.2, h.ToString());
                }
                else
                {
                    int dxfColor2 = m_pFun.GetDXFColor(m_pLineMapCfg.ThisCfg.m_cVGridLineColor);
                    if (m_pLineMapCfg.ThisCfg.m_bVGrid)
                        m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, dxfColor2, x, m_iInnerTop, x, m_iInnerBottom);
                    else
                    {
                        if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                            m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, dxfColor2, x, m_iInnerBottom - 4, x, m_iInnerBottom);
                        else m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, dxfColor2, x, m_iInnerTop, x, m_iInnerTop + 4);
                    }
                    if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                        m_DXFR14Form.TextToDxf(x - Jtn / 2, this.Height - m_iInnerBottom - 3, 8, h.ToString());
                    else m_DXFR14Form.TextToDxf(x - Jtn / 2, this.Height - m_iInnerTop + m_iNoteFontHeight * 1.2, 8, h.ToString());
                }
                h += m_pLineMapCfg.ThisCfg.m_iMapNoteHIntever;
            }
            string scd = m_pFun.MyFloatToStr00(m_fMaxD, 1, m_pLineMapCfg.ThisCfg.m_iMapNoteHDot);
            if (ToCanvas)
            {
                if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                {
                    m_pFun.TextOutA(m_pCanvas, m_iInnerRight, m_iInnerBottom + 3, scd);
                    m_pFun.m_fontSize = m_pCanvas.MeasureString(m_cDUnit, m_pFun.m_font);
                    Jtn = (int)m_pFun.m_fontSize.Width;
                    m_pFun.TextOutA(m_pCanvas, m_iInnerRight - Jtn / 2, m_iInnerBottom + m_iNoteFontHeight + 3, m_cDUnit);
                    m_pFun.TextOutA(m_pCanvas, m_iInnerLeft - Jtn / 2, m_iInnerBottom + m_iNoteFontHeight + 3, m_cDUnit);
                }
                else
                {
                    m_pFun.TextOutA(m_pCanvas, m_iInnerRight, m_iInnerTop - m_iNoteFontHeight * 1.2, scd);
                    m_pFun.m_fontSize = m_pCanvas.MeasureString(m_cDUnit, m_pFun.m_font);
                    Jtn = (int)m_pFun.m_fontSize.Width;

                    m_pFun.TextOutA(m_pCanvas, m_iInnerRight - Jtn / 2, m_iInnerTop - m_iNoteFontHeight * 2.2, m_cDUnit);
                    m_pFun.TextOutA(m_pCanvas, m_iInnerLeft - Jtn / 2, m_iInnerTop - m_iNoteFontHeight * 2.2, m_cDUnit);
                }
            }
            else
            {
                if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                {
                    m_DXFR14Form.TextToDxf(m_iInnerRight, this.Height - m_iInnerBottom - 3, 8, scd);
                    m_pFun.m_fontSize = m_pCanvas.MeasureString(m_cDUnit, m_pFun.m_font);
                    Jtn = (int)m_pFun.m_fontSize.Width;
                    m_DXFR14Form.TextToDxf(m_iInnerRight - Jtn / 2, this.Height - m_iInnerBottom - m_iNoteFontHeight - 3, 8, m_cDUnit);
                    m_DXFR14Form.TextToDxf(m_iInnerLeft - Jtn / 2, this.Height - m_iInnerBottom - m_iNoteFontHeight - 3, 8, m_cDUnit);
                }
                else
                {
                    m_DXFR14Form.TextToDxf(m_iInnerRight, this.Height - m_iInnerTop + m_iNoteFontHeight * 1.2, 8, scd);
                    m_pFun.m_fontSize = m_pCanvas.MeasureString(m_cDUnit, m_pFun.m_font);
                    Jtn = (int)m_pFun.m_fontSize.Width;
                    m_DXFR14Form.TextToDxf(m_iInnerRight - Jtn / 2, this.Height - m_iInnerTop + m_iNoteFontHeight * 2.2, 8, m_cDUnit);
                    m_DXFR14Form.TextToDxf(m_iInnerLeft - Jtn / 2, this.Height - m_iInnerTop + m_iNoteFontHeight * 2.2, 8, m_cDUnit);
                }
            }
            //turn back to black brush and pen
            m_pFun.m_pen.Color = Color.Black;
            // The frame is drawn after the grid so that it stays on top.
            if (ToCanvas)
            {
                m_pFun.MoveTo(m_iInnerLeft, m_iInnerTop);
                m_pFun.LineTo(m_pCanvas, m_iInnerRight, m_iInnerTop);
                m_pFun.LineTo(m_pCanvas, m_iInnerRight, m_iInnerBottom);
                m_pFun.LineTo(m_pCanvas, m_iInnerLeft, m_iInnerBottom);
                m_pFun.LineTo(m_pCanvas, m_iInnerLeft, m_iInnerTop);
            }
            else m_pFun.DrawingADxfRect(m_DXFR14Form, this.Height, 8, m_iInnerLeft, m_iInnerTop,
                 m_iInnerRight, m_iInnerTop, m_iInnerRight, m_iInnerBottom, m_iInnerLeft, m_iInnerBottom);
            // Same zero-row rule as the stems in DrawingGradientLine, so the stems end on this
            // line.
            if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
            {
                if (m_fMinH < 0.05)
                    x = (int)(m_iInnerTop - m_fMinH * m_fDrawingScaleH);
                else x = m_iInnerTop;
            }
            else
            {
                if (m_fMinH < 0.05)
                    x = (int)(m_iInnerBottom + m_fMinH * m_fDrawingScaleH);
                else x = m_iInnerBottom;
            }
            m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cSettlementLineColor;
            if (ToCanvas)
            {
                m_pFun.MoveTo(m_iInnerLeft, x);
                m_pFun.LineTo(m_pCanvas, m_iInnerRight, x);
            }
            else m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, m_pFun.GetDXFColor(m_pLineMapCfg.ThisCfg.m_cSettlementLineColor),
                 m_iInnerLeft, x, m_iInnerRight, x);
        }
        /// <summary>
        /// 绘制竖线网格
        /// </summary>
        /// <param name="TypeAndColor"></param>
        /// <param name="X"></param>
        private void DrawingVLine(int TypeAndColor, int X)
        {
            // Type 0 draws a solid line and 1 a dashed one; any other type draws nothing.
            switch (TypeAndColor)
            {
                case 0:
                    m_pFun.MoveTo(X, m_iInnerTop);
                    m_pFun.LineTo(m_pCanvas, X, m_iInnerBottom);
                    break;
                case 1:
                    DrawingVDotLine(X);
                    break;
            }
        }

        /// <summary>
        /// 用虚线绘制竖线网格
        /// </summary>
        /// <param name="X"></param>
        private void DrawingVDotLine(int X)
        {
            // Alternates 5 px of line with 5 px of gap down the column. Example: from 100 to 120
            // it draws 100–105 and 110–115 and ends with a LineTo at 120.
            int x;
            bool dd = true;
            m_pFun.MoveTo(X, m_iInnerTop);
            for (x = m_iInnerTop + 5; x < m_iInnerBottom + 1; x += 5)
                if (dd)
                {
                    m_pFun.LineTo(m_pCanvas, X, x);
                    dd = false;
                }
                else
                {
                    m_pFun.MoveTo(X, x);
                    dd = true;
                }
            m_pFun.LineTo(m_pCanvas, X, m_iInnerBottom);
        }
        /// <summary>
        /// 绘制横行网格
        /// </summary>
        /// <param name="TypeAndColor"></param>
        /// <param name="Y"></param>
        private void DrawingHLine(int TypeAndColor, int Y)
        {
            // Row counterpart of DrawingVLine.
            switch (TypeAndColor)
            {
                case 0:
                    m_pFun.MoveTo(m_iInnerLeft, Y);
                    m_pFun.LineTo(m_pCanvas, m_iInnerRight, Y);
                    break;
                case 1:
                    DrawingHDotLine(Y);
                    break;
            }
        }
        /// <summary>
        /// 用虚线绘制横行网格
        /// </summary>
        /// <param name="Y"></param>
        private void DrawingHDotLine(int Y)
        {
            // Row counterpart of DrawingVDotLine, stepping 5 px to the right.
            int x;
            bool dd = true;
            m_pFun.MoveTo(m_iInnerLeft, Y);
            for (x = m_iInnerLeft + 5; x < m_iInnerRight + 1; x += 5)
                if (dd)
                {
                    m_pFun.LineTo(m_pCanvas, x, Y);
                    dd = false;
                }
                else
                {
                    m_pFun.MoveTo(x, Y);
                    dd = true;
                }
            m_pFun.LineTo(m_pCanvas, m_iInnerRight, Y);
        }

        private void SetMapForm()
        {//设置绘图范围参数
            m_pCommonMessage.iCurrentMapType = 7;
            // Margins must be current before the frame is placed.
            SetMapParameters();
            m_iMapInnerTop = (int)(m_pCommonMessage.fTopMargin + m_pLineMapCfg.ThisCfg.m_iOutLineWidth);
            // Frame height covers the value range plus one interval and width covers the whole
            // distance. Example: range -10 to 25, interval 10 and 3 px per unit give 135 px.
            m_iMapInnerBottom = (int)(m_iMapInnerTop + m_fDrawingScaleH * (m_fMaxH - m_fMinH + m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever));
            m_iMapInnerLeft = (int)(m_pCommonMessage.fLeftMargin + m_pLineMapCfg.ThisCfg.m_iOutLineWidth);
            m_iMapInnerRight = (int)(m_iMapInnerLeft + m_fDrawingScaleD * m_fMaxD);
            // Both scales are published to the shared message before FromScaleSetSize is called
            // with it.
            m_pCommonMessage.fMapScale = m_fDrawingScaleD;
            m_pCommonMessage.fHScale = m_fDrawingScaleH;
            m_pFun.FromScaleSetSize(m_pCommonMessage);
        }
        private void SetMapParameters()
        {
            // Counts one line for the title area plus one for each note group that is switched on.
            // The bottom margin then holds that many lines plus 0.2 of a note height between them;
            // for example, a note height of 12 and 4 lines give 60 + 9.6 plus the border width.
            int LineType = 1;
            if (m_pLineMapCfg.ThisCfg.m_bOutPutTimeScale || m_pLineMapCfg.ThisCfg.m_bOutPutHScale) LineType++;
            if (m_pLineMapCfg.ThisCfg.m_bWriteTimesOnMap) LineType++;
            if (m_pLineMapCfg.ThisCfg.m_bH) LineType++;
            if (m_pLineMapCfg.ThisCfg.m_bMaxTimeH || m_pLineMapCfg.ThisCfg.m_bLastTimesH) LineType++;
            if (m_pLineMapCfg.ThisCfg.m_bMaxHSpeed || m_pLineMapCfg.ThisCfg.m_bHSpeed) LineType++;
            if (m_pLineMapCfg.ThisCfg.m_bMaxTimeHSpeed || m_pLineMapCfg.ThisCfg.m_bLastTimesHSpeed) LineType++;
            m_pCommonMessage.fTopMargin = 2 * m_iNameFontHeight + 1.2 * m_iNoteFontHeight
                            + m_pLineMapCfg.ThisCfg.m_iOutLineWidth;
            m_pCommonMessage.fBottomMargin = m_iNoteFontHeight * (LineType + 1) + m_iNoteFontHeight * 0.2 * LineType
                            + m_pLineMapCfg.ThisCfg.m_iOutLineWidth;
            // The left margin is 3.5 note heights plus the width of the largest value label plus
            // the border; the right margin copies it.
            m_pCommonMessage.fLeftMargin = (m_iNoteFontHeight * 3.5 + m_pFun.TextSize(m_pCanvas, ((int)m_fMaxH).ToString(), 0) + m_pLineMapCfg.ThisCfg.m_iOutLineWidth);
            m_pCommonMessage.fRightMargin = m_pCommonMessage.fLeftMargin;
            m_pCommonMessage.fMaxMapWidth = m_fMaxD;
            m_pCommonMessage.fMaxMapHeight = m_fMaxD;
            m_pCommonMessage.fMaxH = m_fMaxH + m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever * 1.5;
            m_pCommonMessage.fMinH = m_fMinH;
        }
        /// <summary>
        /// 从用户要求的图幅尺寸和比例尺获取展开线波动图的长宽比例尺
        /// </summary>
        private void GetMapScale()
        {
            // Sheet size in millimetres becomes pixels at the target DPI; for example, 297 mm at
            // 96 dpi is 1122 px.
            m_pCommonMessage.iMapWidth = (int)(m_fDpiX * m_pLineMapCfg.ThisCfg.m_iMapWidth / 25.4);
            m_pCommonMessage.iMapHeight = (int)(m_fDpiY * m_pLineMapCfg.ThisCfg.m_iMapHeight / 25.4);
            SetMapParameters();
            // Scales are read back from the shared message after both FromSizeSetScale calls, for
            // distance (0) and value (1).
            m_pFun.FromSizeSetScale(m_pCommonMessage, 0);
            m_pFun.FromSizeSetScale(m_pCommonMessage, 1);
            m_fDrawingScaleD = m_pCommonMessage.fMapScale;
            m_fDrawingScaleH = m_pCommonMessage.fHScale;
        }
        /// <summary>
        /// 获取最小支撑轴力值、最大支撑轴力值和最大距离值
        /// </summary>
        private void GetMaxMinHD()
        {
            // Scans every point in order for the smallest and largest unit-scaled value, adds up
            // the plan length of the chain, then rounds the minimum down to a whole interval for
            // the axis.
            SettlementPoints sp, sp1;
            TTimesDate dtd, ndtd;
            Double x;
            PointsDataDetail pspdd = new PointsDataDetail();
            m_fMinH = 99999999;
            m_fMaxH = -99999999;
            m_fMaxD = 0;
            m_comboBoxItem = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
            dtd = (TTimesDate)m_comboBoxItem.Value;
            m_comboBoxItem = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
            ndtd = (TTimesDate)m_comboBoxItem.Value;
            sp = OrderedSP.Next;
            sp1 = sp;
            for (; sp != null; sp = sp.Next)
            {
                m_pFun.GetHOfTwoDay(sp, pspdd, m_aCurrentBuilding.BuildingTimesDate, dtd, ndtd, 0, 0, false, 0, 0, false, m_pLineMapCfg.ThisCfg.m_cPointType);
                if (Math.Abs(pspdd.ThisData.fTotalS) < 99999990)
                {
                    pspdd.ThisData.fTotalS = pspdd.ThisData.fHeight;
                    pspdd.ThisData.fTotalS = m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] * pspdd.ThisData.fTotalS;
                    if (pspdd.ThisData.fTotalS > m_fMaxH) m_fMaxH = pspdd.ThisData.fTotalS;
                    if (pspdd.ThisData.fTotalS < m_fMinH) m_fMinH = pspdd.ThisData.fTotalS;
                }
                x = (sp.ThisData.x - sp1.ThisData.x) * (sp.ThisData.x - sp1.ThisData.x) +
                      (sp.ThisData.y - sp1.ThisData.y) * (sp.ThisData.y - sp1.ThisData.y);
                m_fMaxD += Math.Sqrt(x);
                sp1 = sp;
            }
            // Without any valid value, the range falls back to 0 to one interval; a zero-length
            // chain is treated as length 1, so the distance scale never divides by zero.
            if (Math.Abs(m_fMaxH) > 99999980) m_fMaxH = m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever;
            if (Math.Abs(m_fMinH) > 99999980) m_fMinH = 0;
            if (m_fMaxD < 0.001) m_fMaxD = 1;
            int HI;
            // A positive minimum is rounded down and lowered by one interval unless it is below
            // one interval; for example, 37 with interval 10 gives 20 and 7 gives 0. A minimum of
            // zero or below drops to the next interval below; for example, -7 and 0 both give -10.
            if (m_fMinH > 0)
            {
                HI = (int)(m_fMinH / m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever);
                if (HI != 0) HI--;
                m_fMinH = HI * m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever;
            }
            else
            {
                HI = (int)(Math.Abs(m_fMinH) / m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever + 1);
                m_fMinH = -HI * m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever;
            }
        }
        /// <summary>
        /// 获取支撑轴力值文本、测距文本、斜率文本情况
        /// </summary>
        private void GetNoteUnit()
        {
            // The single-element array works as an out parameter: each Get*Unit call returns the
            // unit text and leaves its factor in element 0.
            double[] fspEcof = new double[1];
            m_cHUnit = "支撑轴力(" + m_pFun.charUnit[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] + ")";
            m_cDUnit = "距离(" + m_pFun.charUnit[m_pLineMapCfg.ThisCfg.m_iMapNoteHUnit] + ")";
            m_fSpeedUnit = m_pFun.GetSpeedUnit(m_pLineMapCfg.ThisCfg.m_iSpeedUnit, m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit, fspEcof);
            m_fSpeedEcof = fspEcof[0];
            m_fTitlUnit = m_pFun.GetTitlUnit(m_pLineMapCfg.ThisCfg.m_iClinUnit, fspEcof);
            m_fTitlEcof = fspEcof[0];
        }
        /// <summary>
        /// Both note heights are measured from "H" in the configured fonts. The margins and label
        /// offsets scale from these heights, so they must be taken before SetMapParameters runs.
        /// </summary>
        private void GetNoteHeight()
        {
            m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cNameFontName, m_pLineMapCfg.ThisCfg.m_iNameFontSize);
            m_iNameFontHeight = (int)Math.Abs(m_pFun.TextSize(m_pCanvas, "H", 1));
            m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cOtherFontName, m_pLineMapCfg.ThisCfg.m_iOtherFontSize);
            m_iNoteFontHeight = (int)Math.Abs(m_pFun.TextSize(m_pCanvas, "H", 1));
        }
        /// <summary>
        /// Number of points that SetPointsOrderID counted in the parsed order; the period handlers
        /// ignore changes while it is below 2.
        /// </summary>
        private int m_iPointNums = 0;
        /// <summary>
        /// 初始化画面,自动读取已有的沉降测点排列序列.
        /// </summary>
        private bool GetSelectedPointsOrder()
        {
            // Builds the order from the text of the selected comboBox3 entry. An empty result
            // makes paint stop and retry on the next paint.
            OrderedSP = m_pFun.GetPointsOrderFromString(true, comboBox3.Text.Trim(), true, m_aCurrentBuilding, m_pLineMapCfg);
            m_iPointNums = m_pFun.SetPointsOrderID(OrderedSP, 12, m_pFun.GetBuildingsPointType(m_aCurrentBuilding));
            if (OrderedSP.Next == null) return false;
            return true;
        }
        /// <summary>
        /// 获得测点的顺序序列
        /// </summary>
        private bool GetPointsOrder()
        {
            // Builds the default order. With automatic ordering on, it comes from a temporary
            // draft-map form; otherwise the list starts empty. An empty list is filled with every
            // checked point under the building tree node.
            TDraftMapForm tdm;
            SettlementPoints sp1, sp2;
            double[] tempx = new double[1];
            double[] tempy = new double[1];
            tdm = null;
            if (m_pLineMapCfg.ThisCfg.m_bLoadsLine)
            {
                // The draft form is shown and refreshed first, then its MapOfBHeader list is
                // passed to GetPointsOrder; the form is disposed right after.
                tdm = new TDraftMapForm(m_pLineMapCfg);
                tdm.OrderedSP = null;
                tdm.CurrentProject = m_cCurrentProject;
                tdm.CurrentBuilding = m_aCurrentBuilding;
                tdm.Show();
                tdm.pictureBox1.Refresh();
                OrderedSP = m_pFun.GetPointsOrder(true, 0, 0, true,
                              tdm.MapOfBHeader.Next, m_pLineMapCfg.ThisCfg.PointsID);
                m_pFun.SetPointsOrderID(OrderedSP, 12, 0);
                tdm.Dispose();
            }
            else
            {
                OrderedSP = new SettlementPoints(12, 0);
                OrderedSP.Next = null;
            }
            //查询是否不够两个点,就把当前建筑物钩选的所有测点排列起来
            if (OrderedSP.Next == null)
            {
                // Copies each checked tree point into a new node, with names, coordinates, measure
                // number, data link, ID and type.
                sp1 = OrderedSP;
                TreeNode tn = m_pFun.GetTCBNode(m_pCommonMessage.CurrentBuildingNode, m_pCommonMessage.CurrentBuildingLayerNode);
                tn = tn.FirstNode;
                for (; tn != null; tn = tn.NextNode)
                {
                    sp2 = (SettlementPoints)tn.Tag;
                    if (sp2.ThisData.Checked == 7)
                    {
                        sp1.Next = new SettlementPoints(12, 0);
                        sp1 = sp1.Next;
                        m_pFun.CopyBytesToBytes(sp2.ThisData.PointsName1, sp1.ThisData.PointsName1);
                        m_pFun.CopyBytesToBytes(sp2.ThisData.PointsName2, sp1.ThisData.PointsName2);
                        sp1.ThisData.x = sp2.ThisData.x;
                        sp1.ThisData.y = sp2.ThisData.y;
                        // Coordinates are rotated into the building's local frame when the
                        // building has a rotation angle and origin.
                        if (m_aCurrentBuilding.ThisData.HaveRotationAngleAndX0Y0)
                        {
                            tempx[0] = sp1.ThisData.x;
                            tempy[0] = sp1.ThisData.y;
                            m_pFun.RotationTheCoords(tempx, tempy, 1, m_aCurrentBuilding);
                            sp1.ThisData.x = tempx[0];
                            sp1.ThisData.y = tempy[0];
                        }
                        sp1.ThisData.MeasureNumber = sp2.ThisData.MeasureNumber;
                        sp1.PNext = sp2.PNext;
                        sp1.ThisData.PointsID = sp2.ThisData.PointsID;
                        sp1.ThisData.PointsType = sp2.ThisData.PointsType;
                        sp1.Next = null;
                    }
                }
                // With no checked points the empty list is returned; otherwise a copy of the first
                // point is appended after the last.
                sp2 = OrderedSP.Next;
                if (sp2 == null) return true;
                sp1.Next = new SettlementPoints(12, 0);
                sp1 = sp1.Next;
                m_pFun.CopyBytesToBytes(sp2.ThisData.PointsName1, sp1.ThisData.PointsName1);
                m_pFun.CopyBytesToBytes(sp2.ThisData.PointsName2, sp1.ThisData.PointsName2);
                sp1.ThisData.x = sp2.ThisData.x;
                sp1.ThisData.y = sp2.ThisData.y;
                sp1.ThisData.MeasureNumber = sp2.ThisData.MeasureNumber;
                sp1.PNext = sp2.PNext;
                sp1.ThisData.PointsID = sp2.ThisData.PointsID;
                sp1.ThisData.PointsType = sp2.ThisData.PointsType;
                sp1.Next = null;
            }
            //将重复的去掉
            sp2 = null;
            // Finds the last node and the one before it. If the last has the same name as the
            // first, it is unlinked, so the order does not end where it began.
            sp1 = OrderedSP;
            for (; sp1.Next != null; sp1 = sp1.Next)
            {
                sp2 = sp1;
            }
            if (sp2 != null)
                if (m_pFun.CompareBytes(sp1.ThisData.PointsName1, OrderedSP.Next.ThisData.PointsName1) == 0)
                {
                    sp2.Next = null;
                }
            return true;
        }
        /// <summary>
        /// 期数1选择
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changes are ignored while the head period count is 2 or less, or fewer than two
            // points are ordered.
            if (m_aCurrentBuilding.BuildingTimesDate.ThisTD.TimesN <= 2)
                return;
            if (m_iPointNums < 2) return;
            // The start must lie before the end; otherwise it jumps to the first period. For
            // example, end index 3 with start 5 resets the start to 0. Setting SelectedIndex
            // raises this handler once more, and that nested call passes the check.
            if (comboBox1.SelectedIndex > comboBox2.SelectedIndex - 1)
                comboBox1.SelectedIndex = 0;
            // The 1-based start is written to the shared configuration, and the project is marked
            // unsaved only when it changes.
            if (m_pLineMapCfg.ThisCfg.m_iFromTime != comboBox1.SelectedIndex + 1)
            {
                m_pLineMapCfg.ThisCfg.m_iFromTime = comboBox1.SelectedIndex + 1;
                m_cSTPjsData.bSTDataSaved = false;
            }
            // Marks belong to the old period pair, so they are dropped and the data recomputed.
            m_pErrors = null;
            m_pGradient = null;
            m_bReset = true;
            this.pictureBox1.Invalidate();
        }
        /// <summary>
        /// 期数2选择
        /// </summary>
        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_aCurrentBuilding.BuildingTimesDate.ThisTD.TimesN <= 2)
                return;
            if (m_iPointNums < 2) return;
            // An end at or before the start jumps to the last period.
            if (comboBox2.SelectedIndex < comboBox1.SelectedIndex + 1)
                comboBox2.SelectedIndex = comboBox2.Items.Count - 1;
            m_pErrors = null;
            m_pGradient = null;
            m_bReset = true;
            this.pictureBox1.Invalidate();
        }
        /// <summary>
        /// 支撑轴力展开图Dialog图形鼠标按下过程
        /// </summary>
        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            // The press position is recorded even before data exist, so a drag starting here pans
            // from the right point.
            m_bMouseHaveDown = true;
            m_iMouseX = e.X;
            m_iMouseY = e.Y;
            if (!m_bHaveLoadedDate) return;
            if (e.Button != MouseButtons.Left) return;
            // A click pins a mark only when the last hover found a segment and the matching menu
            // mode is checked.
            if (m_bHaveGradientPoints && MarkGradient.Checked) AddaGradient();
            if (m_bHaveErrorPoints && MarkPointsError.Checked) AddaError();
        }
        void AddaError()
        {
            // Captures the last hover result as a new mark, with its text formatted with the value
            // decimals.
            GandE gandE1 = new GandE();
            gandE1.d = m_fCatchedD;
            gandE1.h = m_fCatchedH;
            gandE1.gh = m_pFun.MyFloatToStr00(m_fCatchedGH, 1, m_pLineMapCfg.ThisCfg.m_iMapNoteTDot);
            gandE1.Next = null;
            if (m_pErrors == null)
            {
                m_pErrors = new GandE();
                m_pErrors.Next = null;
            }
            // New marks are pushed just after the header node; the header is created lazily on the
            // first mark.
            gandE1.Next = m_pErrors.Next;
            m_pErrors.Next = gandE1;
            // Refresh repaints at once, so the new mark appears before the next mouse event.
            pictureBox1.Refresh();
        }
        void AddaGradient()
        {
            GandE gandE1 = new GandE();
            gandE1.d = m_fCatchedD;
            gandE1.h = m_fCatchedH;
            // Gradient text uses the tilt factor and decimals and has the tilt unit appended.
            gandE1.gh = m_pFun.MyFloatToStr00(m_fCatchedGH, m_fTitlEcof, m_pLineMapCfg.ThisCfg.m_iClinDot);
            gandE1.gh += m_fTitlUnit;
            gandE1.Next = null;
            if (m_pGradient == null)
            {
                m_pGradient = new GandE();
                m_pGradient.Next = null;
            }
            gandE1.Next = m_pGradient.Next;
            m_pGradient.Next = gandE1;
            pictureBox1.Refresh();
        }
        /// <summary>
        /// 支撑轴力展开图Dialog图形鼠标移动过程, 通过该过程重新调整测点排列
        /// </summary>
        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            // Dragging with the left button pans, unless a point name was caught on hover. In that
            // case, and whenever no button is held, the move runs the hit-tests of the active
            // modes. Moves under 2 px in either direction are ignored.
            pictureBox1.Focus();
            if (e.Button == MouseButtons.Left && (!m_bHaveCatchedSecondPoints && !m_bHaveCatchedFirstPoints))
            {
                if (Math.Abs(e.X - m_iMouseX) < 2 && Math.Abs(e.Y - m_iMouseY) < 2)
                    return;
                // Passes the mouse delta; MouseDownAndDrag subtracts it from the offset, so the
                // drawing follows the mouse.
                MouseDownAndDrag(1, e.X - m_iMouseX, e.Y - m_iMouseY, e.X, e.Y);
                m_iMouseX = e.X;
                m_iMouseY = e.Y;
            }
            else
            {
                m_iMouseX = e.X;
                m_iMouseY = e.Y;
                // Catching a name on hover is what turns the following left drag into a reorder
                // instead of a pan.
                if (SetPointsOrder.Checked) CatchPointsByName(e.X, e.Y);
                if (MarkGradient.Checked) CatchLineOfGradient(e.X, e.Y);
                if (MarkPointsError.Checked) CatchLineOfErrors(e.X, e.Y);
                if (m_cDraftMapForm != null) GetCurrentForDraftMap(e.X, e.Y);
            }
        }

        private void GetCurrentForDraftMap(int x, int y)
        {
            // Finds the chart segment under the mouse and shows the names of its two end points on
            // the draft map, or clears them when none is found.
            SettlementPoints sp, sp1;
            TTimesDate dtd, ndtd;
            double x0, dl, k, b1, ny;
            bool bFind = false;
            PointsDataDetail pspdd = new PointsDataDetail();
            bFind = false;
            m_comboBoxItem = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
            dtd = (TTimesDate)m_comboBoxItem.Value;
            m_comboBoxItem = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
            ndtd = (TTimesDate)m_comboBoxItem.Value;
            int TJ, Jtn, x1, y1;
            Jtn = TJ = x1 = y1 = 0;
            x0 = 0;
            sp = OrderedSP.Next;
            sp1 = sp;
            for (; sp != null; sp = sp.Next)
            {
                dl = m_pFun.SDistance(sp, sp1);
                x0 += dl;
                m_pFun.GetHOfTwoDay(sp, pspdd, m_aCurrentBuilding.BuildingTimesDate, dtd, ndtd, 0, 0, false, 0, 0, false, m_pLineMapCfg.ThisCfg.m_cPointType);
                if (Math.Abs(pspdd.ThisData.fTotalS) < 99999990)
                {
                    pspdd.ThisData.fTotalS = pspdd.ThisData.fHeight;
                    pspdd.ThisData.fTotalS = m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] * pspdd.ThisData.fTotalS;
                    x1 = (int)(x0 * m_fDrawingScaleD + m_iInnerLeft);
                    y1 = FromHGetPixelJ(pspdd.ThisData.fTotalS);
                    // The mouse must lie within 2 px of the segment's horizontal span and its
                    // vertical span before the distance test.
                    if ((x > Jtn - 2 && x < x1 + 2)
                        || (x < Jtn + 2 && x > x1 - 2))
                        if ((y > TJ - 2 && y < y1 + 2)
                            || (y < TJ + 2 && y > y1 - 2))
                            if (Jtn == x1)
                            {
                                if (Math.Abs(x - Jtn) < 5)
                                    bFind = true;
                            }
                            else if (y1 == TJ)
                            {
                                if (Math.Abs(y - TJ) < 25)
                                    bFind = true;
                            }
                            else
                            {
                                // k is the negated slope. ny = k*x - TJ - k*Jtn equals minus the
                                // segment's row at x, so y + ny is the vertical pixel gap.
                                // Example: ends (0,100) and (100,200) at x 50 give a line row of
                                // 150, and y 160 gives a gap of 10, which counts as a hit.
                                k = (TJ - y1) / (double)(x1 - Jtn);
                                b1 = -TJ - k * Jtn;
                                ny = k * x + b1;
                                if (Math.Abs(y + ny) < 25)
                                    bFind = true;
                            }
                }
                else
                {
                    x1 = 0;
                    y1 = 0;
                }
                if (bFind)
                {
                    break;
                }
                TJ = y1;
                Jtn = x1;
                sp1 = sp;
            }
            // The loop breaks on a hit, so sp1 and sp are still the two ends of the segment found.
            if (bFind)
            {
                m_cDraftMapForm.cpName1 = m_pFun.FromBytesToString(sp1.ThisData.PointsName1);
                m_cDraftMapForm.cpName2 = m_pFun.FromBytesToString(sp.ThisData.PointsName1);
            }
            else
            {
                m_cDraftMapForm.cpName1 = "";
                m_cDraftMapForm.cpName2 = "";
            }
            m_cDraftMapForm.pictureBox1.Refresh();
        }

        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            m_bMouseHaveDown = false;
            // A reorder happens only when the button is released over a second name after starting
            // on the first; both flags are cleared first.
            if (m_bHaveCatchedSecondPoints && m_bHaveCatchedFirstPoints)
            {
                m_bHaveCatchedFirstPoints = false;
                m_bHaveCatchedSecondPoints = false;
                ChangePointsOrder();
                m_bReset = true;
            }
        }

        private void pictureBox1_MouseWheel(object sender, MouseEventArgs e)
        {
            // The wheel delta acts as a vertical step for zooming; for example, one notch up gives
            // 120.
            MouseDownAndDrag(2, 0, e.Delta, e.X, e.Y);
        }
        /// <summary>
        /// 鼠标拖动和滚动调整缩放比例(绘制图称)
        /// </summary>
        /// <param name="MoveOrZoom"></param>
        /// <param name="dx"></param>
        /// <param name="dy"></param>
        private void MouseDownAndDrag(int MoveOrZoom, int dx, int dy, int mousex, int mousey)
        {
            // Mode 1 pans by the pixel delta. Mode 2 zooms both scales by the same ratio and
            // shifts the offset so the point under the mouse stays in place. m_bReset is cleared,
            // so the repaint reuses the cached data.
            double oldDrawingScaleD;
            double Cx, Cy;
            int ix, iy;
            switch (MoveOrZoom)
            {
                case 1:
                    m_iDx -= dx;
                    m_iDy -= dy;
                    break;
                case 2:
                    Cx = (mousex - m_iInnerLeft) / m_fDrawingScaleD;
                    Cy = (mousey - m_iInnerTop) / m_fDrawingScaleH;
                    // When the sheet is already larger than the allowed maximum the step is forced
                    // positive, which shrinks it; below the minimum it is forced negative, which
                    // grows it.
                    if (m_pCommonMessage.iMapWidth > m_pFun.m_iMaxMapSize || m_pCommonMessage.iMapHeight > m_pFun.m_iMaxMapSize)
                        dy = Math.Abs(dy);
                    else if (m_pCommonMessage.iMapWidth < m_pFun.m_iMinMapSize || m_pCommonMessage.iMapHeight < m_pFun.m_iMinMapSize)
                        dy = -Math.Abs(dy);
                    oldDrawingScaleD = m_fDrawingScaleD;
                    // The scale changes by delta/500 of itself; for example, a delta of 120
                    // multiplies it by 0.76 and -120 by 1.24. It is kept at or above the helper's
                    // minimum scale.
                    m_fDrawingScaleD -= (dy / 500.0) * m_fDrawingScaleD;
                    if (m_fDrawingScaleD < m_pFun.m_fMinMapScale) m_fDrawingScaleD = m_pFun.m_fMinMapScale;
                    oldDrawingScaleD = m_fDrawingScaleD / oldDrawingScaleD;
                    m_fDrawingScaleH *= oldDrawingScaleD;
                    // Where the anchored chart point lands after the zoom; the difference to the
                    // mouse moves the offset so the point returns under the cursor.
                    ix = (int)(m_iInnerLeft + Cx * m_fDrawingScaleD);
                    iy = (int)(m_iInnerTop + Cy * m_fDrawingScaleH);
                    m_iDx += ix - mousex;
                    m_iDy += iy - mousey;
                    break;
            }
            m_bReset = false;
            pictureBox1.Invalidate();//刷新
        }
        /// <summary>
        /// 选择支撑轴力误差标志线位置
        /// </summary>
        private void CatchLineOfErrors(int x, int y)
        {
            // Same segment search as for gradients, but it stores the absolute value difference
            // between the segment ends and highlights the hit with a small XOR box.
            SettlementPoints sp, sp1;
            TTimesDate dtd, ndtd;
            double x0, y0, dl;
            double lasteH = 0, k, b1, ny;
            int x1, y1, x2, y2;
            string s;
            PointsDataDetail pspdd = new PointsDataDetail();
            m_bHaveErrorPoints = false;
            m_comboBoxItem = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
            dtd = (TTimesDate)m_comboBoxItem.Value;
            m_comboBoxItem = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
            ndtd = (TTimesDate)m_comboBoxItem.Value;
            x1 = x2 = y1 = y2 = 0;
            y0 = x0 = 0;
            lasteH = 0;
            sp = OrderedSP.Next;
            sp1 = sp;
            for (; sp != null; sp = sp.Next)
            {
                dl = (sp.ThisData.x - sp1.ThisData.x) * (sp.ThisData.x - sp1.ThisData.x) +
                      (sp.ThisData.y - sp1.ThisData.y) * (sp.ThisData.y - sp1.ThisData.y);
                x0 += Math.Sqrt(dl);
                m_pFun.GetHOfTwoDay(sp, pspdd, m_aCurrentBuilding.BuildingTimesDate, dtd, ndtd, 0, 0, false, 0, 0, false, m_pLineMapCfg.ThisCfg.m_cPointType);
                if (Math.Abs(pspdd.ThisData.fTotalS) < 99999990)
                {
                    pspdd.ThisData.fTotalS = pspdd.ThisData.fHeight;
                    y0 = m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] * pspdd.ThisData.fTotalS;
                    x2 = (int)(x0 * m_fDrawingScaleD + m_iInnerLeft);
                    y2 = FromHGetPixelJ(y0);
                    // A segment exists only when the previous point produced a non-zero pixel
                    // position.
                    if (x1 != 0 && y1 != 0)
                    {
                        // The mouse must be within 2 px of the segment horizontally and 60 px
                        // vertically before the closer tests.
                        if ((x > x1 - 2 && x < x2 + 2)
                            || (x < x1 + 2 && x > x2 - 2))
                            if ((y > y1 - 60 && y < y2 + 60)
                                || (y < y1 + 60 && y > y2 - 60))
                                if (x1 == x2)
                                {
                                    // A vertical segment needs the mouse within 5 px of its
                                    // column, a flat one within 25 px of its row, and a sloped one
                                    // within 25 px vertically of the line, using the same
                                    // negated-slope form as GetCurrentForDraftMap.
                                    if (Math.Abs(x - x1) < 5)
                                    {
                                        m_bHaveErrorPoints = true;
                                        m_fCatchedD = (x - m_iInnerLeft) / m_fDrawingScaleD;
                                        m_fCatchedH = FromPixelJGetH(y);
                                        m_fCatchedGH = Math.Abs(lasteH - y0);
                                    }
                                }
                                else if (y2 == y1)
                                {
                                    if (Math.Abs(y - y1) < 25)
                                    {
                                        m_bHaveErrorPoints = true;
                                        m_fCatchedD = (x - m_iInnerLeft) / m_fDrawingScaleD;
                                        m_fCatchedH = FromPixelJGetH(y);
                                        m_fCatchedGH = Math.Abs(lasteH - y0);
                                    }
                                }
                                else
                                {
                                    k = (y1 - y2) / (double)(x2 - x1);
                                    b1 = -y1 - k * x1;
                                    ny = k * x + b1;
                                    if (Math.Abs(y + ny) < 25)
                                    {
                                        m_bHaveErrorPoints = true;
                                        m_fCatchedD = (x - m_iInnerLeft) / m_fDrawingScaleD;
                                        m_fCatchedH = FromPixelJGetH(y);
                                        m_fCatchedGH = Math.Abs(lasteH - y0);
                                        break;
                                    }
                                }
                    }
                }
                else
                {
                    x2 = 0;
                    y2 = 0;
                }
                if (m_bHaveErrorPoints)
                {
                    break;
                }
                lasteH = y0;
                x1 = x2;
                y1 = y2;
                sp1 = sp;
            }
            if (m_bHaveErrorPoints)
            {
                // Redrawing the previous XOR box erases it before the new one is drawn.
                if ((m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2) != 0)
                {
                    RV_MoveTo(m_iPerX1, m_iPerY1);
                    RV_LineTo(m_iPerX2, m_iPerY1);
                    RV_LineTo(m_iPerX2, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY1);
                }
                x1 = (int)(m_fCatchedD * m_fDrawingScaleD + m_iInnerLeft);
                y1 = FromHGetPixelJ(m_fCatchedH);
                s = m_pFun.MyFloatToStr00(m_fCatchedGH, 1, m_pLineMapCfg.ThisCfg.m_iMapNoteTDot);
                // The highlight is a 30 by 10 px box just right of the caught position.
                m_iPerX1 = x1 + 2;
                m_iPerX2 = m_iPerX1 + 30;
                m_iPerY1 = y1 - 5;
                m_iPerY2 = m_iPerY1 + 10;
                if ((m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2) != 0)
                {
                    RV_MoveTo(m_iPerX1, m_iPerY1);
                    RV_LineTo(m_iPerX2, m_iPerY1);
                    RV_LineTo(m_iPerX2, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY1);
                }
            }
            else
            {
                // Without a hit, the old box is erased and the corners zeroed, so nothing is left
                // to erase next time.
                if ((m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2) != 0)
                {
                    RV_MoveTo(m_iPerX1, m_iPerY1);
                    RV_LineTo(m_iPerX2, m_iPerY1);
                    RV_LineTo(m_iPerX2, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY1);
                }
                m_iPerX1 = 0;
                m_iPerX2 = 0;
                m_iPerY1 = 0;
                m_iPerY2 = 0;
            }
        }

        /// <summary>
        /// 选择测点名称，以便测点更换位置用
        /// </summary>
        private void CatchPointsByName(int x, int y)
        {
            SettlementPoints sp, sp1;
            Double dl, x0;
            int Jtn, Rtn, x1, x2;
            bool havefound = false;
            // Only the flag for the current phase is cleared: second with the button held, first
            // without.
            if (m_bMouseHaveDown) m_bHaveCatchedSecondPoints = false;
            else m_bHaveCatchedFirstPoints = false;
            x1 = x2 = Jtn = Rtn = 0;
            x0 = 0;
            sp = OrderedSP.Next;
            sp1 = sp;
            for (; sp != null; sp = sp.Next)
            {
                dl = (sp.ThisData.x - sp1.ThisData.x) * (sp.ThisData.x - sp1.ThisData.x) +
                      (sp.ThisData.y - sp1.ThisData.y) * (sp.ThisData.y - sp1.ThisData.y);
                x0 += Math.Sqrt(dl);
                x2 = (int)(x0 * m_fDrawingScaleD + m_iInnerLeft);
                // Each name's hit box is 30 px wide, centred on the point, and one note height
                // tall in the label row. Example: a point at x 160 gives 145 to 175.
                int tj = 30;
                Jtn = x2 - tj / 2;
                if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                    Rtn = (int)(m_iInnerTop - 1.5 * m_iNoteFontHeight);
                else Rtn = m_iInnerBottom + m_iNoteFontHeight / 2;
                x2 = Jtn + tj;
                x1 = Rtn + m_iNoteFontHeight;
                if (x > Jtn && x < x2 && y > Rtn && y < x1)
                {
                    havefound = true;
                    if (m_bMouseHaveDown)
                    {
                        m_cSp2 = m_pFun.FromBytesToString(sp.ThisData.PointsName1);
                        // Dropping a point on its own name is not a catch.
                        if (m_cSp1 == m_cSp2) havefound = false;
                        else
                        {
                            m_bHaveCatchedSecondPoints = true;
                            RV_MoveTo(Jtn, Rtn);
                            // A thick green XOR frame marks the target label, placed at the screen
                            // point set by RV_MoveTo.
                            Rectangle myRect = new Rectangle(m_p1.X, m_p1.Y, 30, m_iNoteFontHeight);
                            ControlPaint.DrawReversibleFrame(myRect, Color.Green, FrameStyle.Thick);
                        }
                    }
                    else
                    {
                        m_cSp1 = m_pFun.FromBytesToString(sp.ThisData.PointsName1);
                        m_bHaveCatchedFirstPoints = true;
                    }
                    break;
                }
                sp1 = sp;
            }
            // While dragging and after the mouse has moved more than 5 px from the box corner, a
            // 24 px box follows the cursor along the label row.
            if (m_bMouseHaveDown && (Math.Abs(m_iPerX1 - x) > 5
                 || Math.Abs(m_iPerY1 - y) > 5))//鼠标移动才需要重画
            {
                if ((m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2) != 0)
                {
                    RV_MoveTo(m_iPerX1, m_iPerY1);
                    RV_LineTo(m_iPerX2, m_iPerY1);
                    RV_LineTo(m_iPerX2, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY1);
                }
                m_iPerX1 = x - 8;
                m_iPerX2 = x + 16;
                m_iPerY1 = Rtn;
                m_iPerY2 = x1;
                if ((m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2) != 0)
                {
                    RV_MoveTo(m_iPerX1, m_iPerY1);
                    RV_LineTo(m_iPerX2, m_iPerY1);
                    RV_LineTo(m_iPerX2, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY1);
                }
            }
            else
            {
                // Without a drag, a hovered name is boxed exactly; otherwise the box is erased.
                if (havefound)
                {
                    if ((m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2) != 0)
                    {
                        RV_MoveTo(m_iPerX1, m_iPerY1);
                        RV_LineTo(m_iPerX2, m_iPerY1);
                        RV_LineTo(m_iPerX2, m_iPerY2);
                        RV_LineTo(m_iPerX1, m_iPerY2);
                        RV_LineTo(m_iPerX1, m_iPerY1);
                    }
                    m_iPerX1 = Jtn;
                    m_iPerX2 = x2;
                    m_iPerY1 = Rtn;
                    m_iPerY2 = x1;
                    if ((m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2) != 0)
                    {
                        RV_MoveTo(m_iPerX1, m_iPerY1);
                        RV_LineTo(m_iPerX2, m_iPerY1);
                        RV_LineTo(m_iPerX2, m_iPerY2);
                        RV_LineTo(m_iPerX1, m_iPerY2);
                        RV_LineTo(m_iPerX1, m_iPerY1);
                    }
                }
                else
                {
                    if ((m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2) != 0)
                    {
                        RV_MoveTo(m_iPerX1, m_iPerY1);
                        RV_LineTo(m_iPerX2, m_iPerY1);
                        RV_LineTo(m_iPerX2, m_iPerY2);
                        RV_LineTo(m_iPerX1, m_iPerY2);
                        RV_LineTo(m_iPerX1, m_iPerY1);
                    }
                    m_iPerX1 = 0;
                    m_iPerX2 = 0;
                    m_iPerY1 = 0;
                    m_iPerY2 = 0;
                }
            }
        }
        /// <summary>
        /// 选择斜率标志线位置
        /// </summary>
        private void CatchLineOfGradient(int x, int y)
        {
            // Finds the segment under the mouse and stores the gradient between its two ends for a
            // possible gradient mark.
            SettlementPoints sp, sp1;
            TTimesDate dtd, ndtd;
            double x0, y0, dl;
            double lasteH = 0, curH = 0, k, b1, ny;
            int x1, y1, x2, y2;
            string s;
            PointsDataDetail pspdd = new PointsDataDetail();
            m_bHaveGradientPoints = false;
            m_comboBoxItem = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
            dtd = (TTimesDate)m_comboBoxItem.Value;
            m_comboBoxItem = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
            ndtd = (TTimesDate)m_comboBoxItem.Value;
            x1 = x2 = y1 = y2 = 0;
            y0 = x0 = 0;
            lasteH = 0;
            sp = OrderedSP.Next;
            sp1 = sp;
            for (; sp != null; sp = sp.Next)
            {
                dl = (sp.ThisData.x - sp1.ThisData.x) * (sp.ThisData.x - sp1.ThisData.x) +
                      (sp.ThisData.y - sp1.ThisData.y) * (sp.ThisData.y - sp1.ThisData.y);
                x0 += Math.Sqrt(dl);
                m_pFun.GetHOfTwoDay(sp, pspdd, m_aCurrentBuilding.BuildingTimesDate, dtd, ndtd, 0, 0, false, 0, 0, false, m_pLineMapCfg.ThisCfg.m_cPointType);
                if (Math.Abs(pspdd.ThisData.fTotalS) < 99999990)
                {
                    pspdd.ThisData.fTotalS = pspdd.ThisData.fHeight;
                    y0 = m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] * pspdd.ThisData.fTotalS;
                    // Gradient uses raw values times 1000 rather than display units. Example: raw
                    // 0.5 and 0.2 six units apart give 300/6 = 50.
                    curH = 1000 * pspdd.ThisData.fTotalS;
                    x2 = (int)(x0 * m_fDrawingScaleD + m_iInnerLeft);
                    y2 = FromHGetPixelJ(y0);
                    if (x1 != 0 && y1 != 0)
                    {
                        if ((x > x1 - 2 && x < x2 + 2)
                            || (x < x1 + 2 && x > x2 - 2))
                            if ((y > y1 - 60 && y < y2 + 60)
                                || (y < y1 + 60 && y > y2 - 60))
                                if (x1 == x2)
                                {
                                    if (Math.Abs(x - x1) < 5)
                                    {
                                        m_bHaveGradientPoints = true;
                                        m_fCatchedD = (x - m_iInnerLeft) / m_fDrawingScaleD;
                                        m_fCatchedH = FromPixelJGetH(y);
                                        m_fCatchedGH = 0;
                                        if (dl > 0.001) m_fCatchedGH = Math.Abs(lasteH - curH) / Math.Sqrt(dl);
                                    }
                                }
                                else if (y2 == y1)
                                {
                                    if (Math.Abs(y - y1) < 25)
                                    {
                                        m_bHaveGradientPoints = true;
                                        m_fCatchedD = (x - m_iInnerLeft) / m_fDrawingScaleD;
                                        m_fCatchedH = FromPixelJGetH(y);
                                        m_fCatchedGH = 0;
                                        if (dl > 0.001) m_fCatchedGH = Math.Abs(lasteH - curH) / Math.Sqrt(dl);
                                    }
                                }
                                else
                                {
                                    k = (y1 - y2) / (double)(x2 - x1);
                                    b1 = -y1 - k * x1;
                                    ny = k * x + b1;
                                    if (Math.Abs(y + ny) < 25)
                                    {
                                        m_bHaveGradientPoints = true;
                                        m_fCatchedD = (x - m_iInnerLeft) / m_fDrawingScaleD;
                                        m_fCatchedH = FromPixelJGetH(y);
                                        m_fCatchedGH = 0;
                                        if (dl > 0.001) m_fCatchedGH = Math.Abs(lasteH - curH) / Math.Sqrt(dl);
                                        break;
                                    }
                                }
                    }
                }
                else
                {
                    x2 = 0;
                    y2 = 0;
                }
                if (m_bHaveGradientPoints)
                {
                    break;
                }
                lasteH = curH;
                x1 = x2;
                y1 = y2;
                sp1 = sp;
            }
            if (m_bHaveGradientPoints)
            {
                if ((m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2) != 0)
                {
                    RV_MoveTo(m_iPerX1, m_iPerY1);
                    RV_LineTo(m_iPerX2, m_iPerY1);
                    RV_LineTo(m_iPerX2, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY1);
                }
                x1 = (int)(m_fCatchedD * m_fDrawingScaleD + m_iInnerLeft);
                y1 = FromHGetPixelJ(m_fCatchedH);
                s = m_pFun.MyFloatToStr00(m_fCatchedGH, m_fTitlEcof, m_pLineMapCfg.ThisCfg.m_iClinDot);
                s += m_fTitlUnit;
                m_iPerX1 = x1 + 2;
                m_iPerX2 = m_iPerX1 + 30;
                m_iPerY1 = y1 - 5;
                m_iPerY2 = m_iPerY1 + 10;
                if ((m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2) != 0)
                {
                    RV_MoveTo(m_iPerX1, m_iPerY1);
                    RV_LineTo(m_iPerX2, m_iPerY1);
                    RV_LineTo(m_iPerX2, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY1);
                }
            }
            else
            {
                if ((m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2) != 0)
                {
                    RV_MoveTo(m_iPerX1, m_iPerY1);
                    RV_LineTo(m_iPerX2, m_iPerY1);
                    RV_LineTo(m_iPerX2, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY1);
                }
                m_iPerX1 = 0;
                m_iPerX2 = 0;
                m_iPerY1 = 0;
                m_iPerY2 = 0;
            }
        }

        /// <summary>
        /// 调整测点顺序的程序
        /// </summary>
        private void ChangePointsOrder()
        {
            // Moves the point named m_cSp1 to just after the point named m_cSp2. Example: A,B,C,D
            // with B dropped on D gives A,C,D,B.
            SettlementPoints sp1;
            SettlementPoints sp2 = null, sp3 = null;
            if (m_cSp1 == m_cSp2) return;
            int havefound = 0;
            sp1 = OrderedSP.Next;
            // Both names must be found in the chain; otherwise nothing changes.
            for (; sp1 != null; sp1 = sp1.Next)
            {
                if (m_pFun.CompareBytes(sp1.ThisData.PointsName1, m_cSp2) == 0) havefound++;
                if (m_pFun.CompareBytes(sp1.ThisData.PointsName1, m_cSp1) == 0) havefound++;
                if (havefound == 2) break;
            }
            if (sp1 == null) return;
            // In this mode the last node is detached before the move and later rewritten as a copy
            // of the new first point, so the chain ends on its start.
            if (m_pLineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
            {
                sp2 = OrderedSP;
                sp1 = OrderedSP.Next;
                for (; sp1.Next != null; sp1 = sp1.Next)
                {
                    sp2 = sp1;
                }
                sp3 = sp2.Next;
                sp2.Next = null;
            }

            // Unlinks the dragged node, keeping it in sp2 for reinsertion.
            sp1 = OrderedSP;
            for (; sp1 != null; sp1 = sp1.Next)
            {
                if (m_pFun.CompareBytes(sp1.Next.ThisData.PointsName1, m_cSp1) == 0)
                {
                    sp2 = sp1.Next;
                    sp1.Next = sp2.Next;
                    break;
                }
            }
            // Reinserts the dragged node directly after the target.
            sp1 = OrderedSP.Next;
            for (; sp1 != null; sp1 = sp1.Next)
            {
                if (m_pFun.CompareBytes(sp1.ThisData.PointsName1, m_cSp2) == 0)
                {
                    sp2.Next = sp1.Next;
                    sp1.Next = sp2;
                    break;
                }
            }

            if (m_pLineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
            {
                sp1 = OrderedSP.Next;
                m_pFun.CopyBytesToBytes(sp1.ThisData.PointsName1, sp3.ThisData.PointsName1);
                sp3.ThisData.x = sp1.ThisData.x;
                sp3.ThisData.y = sp1.ThisData.y;
                sp3.PNext = sp1.PNext;
                sp3.ThisData.MeasureNumber = sp1.ThisData.MeasureNumber;
                sp3.ThisData.PointsID = sp1.ThisData.PointsID;
                sp3.ThisData.PointsType = sp1.ThisData.PointsType;
                sp3.ThisData.fData = sp1.ThisData.fData;
                sp3.Next = null;
                sp1 = OrderedSP.Next;
                for (; sp1.Next != null; sp1 = sp1.Next)
                {
                }
                sp1.Next = sp3;
            }

            // The draft map gets a copy of the order, so its edits do not alter this chain.
            if (m_cDraftMapForm != null) m_cDraftMapForm.OrderedSP = m_pFun.CopyOrderedSP(OrderedSP);
            m_pErrors = null;
            m_pGradient = null;
            pictureBox1.Invalidate();
        }
        /// <summary>
        /// 设置反色线的起点
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        private void RV_MoveTo(double x, double y)
        {
            // RV_Point receives the client rectangle, and the result is converted to screen
            // coordinates because ControlPaint reversible drawing works in screen space. Drawing
            // the same line twice restores the screen, which is how the boxes are erased.
            m_p1 = m_pFun.RV_Point(x, y, pictureBox1.ClientRectangle);
            m_p1 = pictureBox1.PointToScreen(m_p1);
        }
        /// <summary>
        /// 从当前起点绘制反色线到指定点,并将该点作为新的起点
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        private void RV_LineTo(double x, double y)
        {
            // Each segment continues from the previous end, so a MoveTo and four LineTo calls
            // outline a box.
            m_p2 = m_pFun.RV_Point(x, y, pictureBox1.ClientRectangle);
            m_p2 = pictureBox1.PointToScreen(m_p2);
            ControlPaint.DrawReversibleLine(m_p1, m_p2, Color.Red);
            m_p1 = m_p2;
        }
        /// <summary>
        /// 鼠标右键，绘图配置。
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            // Menu state is synced each time the menu opens, and manual reordering is disabled
            // while automatic ordering is on.
            MarkDistance.Checked = m_pLineMapCfg.ThisCfg.m_bPartLine;
            SetPointsOrder.Enabled = !m_pLineMapCfg.ThisCfg.m_bLoadsLine;
        }

        private void MapRefresh_Click(object sender, EventArgs e)
        {
            // Forces a full reload and removes the pan.
            m_bHaveLoadedDate = false;
            m_iDx = 0;
            m_iDy = 0;
            pictureBox1.Refresh();
        }

        private void SetMapScale_Click(object sender, EventArgs e)
        {
            // The current scales are handed to the size dialog, and they are adopted only when it
            // returns OK.
            m_pCommonMessage.fMapScale = m_fDrawingScaleD;
            m_pCommonMessage.fHScale = m_fDrawingScaleH;
            m_pCommonMessage.fScaleParameterH = m_pFun.fScaleParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit];
            m_pCommonMessage.bLoadsLine = false;
            TAdjustMapSizeForm tamf = new TAdjustMapSizeForm(m_cMapName, "支撑轴力",7, null, m_pCommonMessage, m_fDpiX, m_fDpiY);
            tamf.m_pLineMapCfg = m_pLineMapCfg;
            if (tamf.ShowDialog() == DialogResult.OK)
            {
                m_fDrawingScaleD = m_pCommonMessage.fMapScale;
                m_fDrawingScaleH = m_pCommonMessage.fHScale;
                pictureBox1.Refresh();
            }
            tamf.Dispose();
        }

        private void DisplayMap_Click(object sender, EventArgs e)
        {
            // The draft form is created once, holds a copy of the order and stays alive between
            // uses; the timer then polls it.
            if (m_cDraftMapForm == null)
            {
                m_cDraftMapForm = new TDraftMapForm(m_pLineMapCfg);
                m_cDraftMapForm.Text = "参考略图/选择支撑轴力测点序列:" + this.Text;
                m_cDraftMapForm.OrderedSP = m_pFun.CopyOrderedSP(OrderedSP);
                m_cDraftMapForm.CurrentProject = m_cCurrentProject;
                m_cDraftMapForm.CurrentBuilding = m_aCurrentBuilding;
            }
            m_cDraftMapForm.Show();
            timer1.Enabled = true;
        }

        private void SetPointsOrder_Click(object sender, EventArgs e)
        {
            // Reorder, gradient and difference modes are mutually exclusive: turning one on clears
            // the others.
            SetPointsOrder.Checked = !SetPointsOrder.Checked;
            MarkGradient.Checked = false;
            MarkPointsError.Checked = false;
        }

        private void MarkDistance_Click(object sender, EventArgs e)
        {
            // The dimension arrows follow the configuration flag, which is why the menu check is
            // reset from it when the menu opens.
            m_pLineMapCfg.ThisCfg.m_bPartLine = !m_pLineMapCfg.ThisCfg.m_bPartLine;
            MarkDistance.Checked = m_pLineMapCfg.ThisCfg.m_bPartLine;
            pictureBox1.Refresh();
        }

        private void MarkGradient_Click(object sender, EventArgs e)
        {
            SetPointsOrder.Checked = false;
            MarkGradient.Checked = !MarkGradient.Checked;
            MarkPointsError.Checked = false;
        }

        private void MarkPointsError_Click(object sender, EventArgs e)
        {
            SetPointsOrder.Checked = false;
            MarkGradient.Checked = false;
            MarkPointsError.Checked = !MarkPointsError.Checked;
        }

        private void MapCfg_Click(object sender, EventArgs e)
        {
            // After the configuration is accepted, the default order is rebuilt.
            TGradientMapCfg1Form tgm = new TGradientMapCfg1Form(m_pSysconfig, 12);
            tgm.Text = "绘图配置";
            if (tgm.ShowDialog() == DialogResult.OK)
            {
                GetPointsOrder();
                string s = m_pFun.GetPointsOrderString(OrderedSP);
                // If the last comboBox3 item is the default entry, it is replaced with the new
                // default order. m_bCanSelect stays false during the swap so the handler does not
                // reload.
                if (comboBox3.Items[comboBox3.Items.Count - 1].ToString().Contains("默认:"))
                {
                    m_bCanSelect = false;
                    comboBox3.Items.RemoveAt(comboBox3.Items.Count - 1);
                    ComboBoxItem comboBoxItem = new ComboBoxItem("默认:" + s, null);
                    comboBox3.Items.Add(comboBoxItem);
                    comboBox3.SelectedIndex = m_aCurrentBuilding.ThisData.CurrentZKT;
                    m_bCanSelect = true;
                }
                m_cSTPjsData.bSTDataSaved = false;
                m_bHaveLoadedDate = false;
                pictureBox1.Refresh();
            }
            tgm.Dispose();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Runs every 200 ms while the draft form exists.
            if (m_cDraftMapForm == null) return;
            if (m_cDraftMapForm.HaveSelectedAnOrder)
            {
                // An order picked on the draft map is rejected while automatic ordering is off,
                // and the selection flag is cleared.
                if (!m_pLineMapCfg.ThisCfg.m_bLoadsLine)
                {
                    m_cDraftMapForm.HaveSelectedAnOrder = false;
                    MessageBox.Show("自动排序:请在支撑轴力展开图(1)绘图配置中选择[自动排列测点序列].");
                    return;
                }
                // The picked order replaces the chain, and a reset repaint recomputes the
                // distances and values.
                OrderedSP = m_cDraftMapForm.SelectedOrderedSP;
                m_cDraftMapForm.SelectedOrderedSP = null;
                m_bReset = true;
                pictureBox1.Refresh();
                m_cDraftMapForm.HaveSelectedAnOrder = false;
            }
            // The draft form signals closing through a flag; the timer then stops and disposes it.
            if (m_cDraftMapForm.cCloseDraftMapForm)
            {
                timer1.Enabled = false;
                m_cDraftMapForm.Dispose();
                m_cDraftMapForm = null;
            }
        }

        private void ZCZL_ZhanKai1Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The companion form is closed with this one.
            if (m_cDraftMapForm != null)
            {
                timer1.Enabled = false;
                m_cDraftMapForm.Dispose();
                m_cDraftMapForm = null;
            }
            if (m_bZKTCganged)//保存支撑轴力测点序列.
            {
                // Point orders are saved only after the order editor has been used.
                m_pFun.SaveZKTOrders(m_aCurrentBuilding, m_cBakTCB, m_cDelectedZKTString);
                m_cSTPjsData.bSTDataSaved = false;
            }
            // The selected order index is copied back to the original layer.
            if (m_cBakTCB != null && m_aCurrentBuilding != null)
                m_cBakTCB.ThisData.CurrentZKT = m_aCurrentBuilding.ThisData.CurrentZKT;
        }

        #region 绘制图形文档
        //保存建模图形
        private void PictureSaveToFile_Click(object sender, EventArgs e)
        {
            // Renders the chart into a bitmap at the map size with no pan, then saves it in the
            // format chosen by the file extension.
            int oldDx = m_iDx;
            int oldDy = m_iDy;
            saveFileDialog1.DefaultExt = "png";//默认文件扩展名
            saveFileDialog1.Filter = "BMP图形文件(*.bmp)|*.bmp|JPEG图形文件(*.jpeg)|*.jpeg|JPEG图形文件(*.jpg)|*.jpg|网络图形文件(*.png)|*.png";
            saveFileDialog1.Title = "保存图形文件";
            saveFileDialog1.FileName = m_cMapName + "_1";
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                m_Bitmap = m_pFun.GetABitmap(m_pCommonMessage.iMapWidth + 1, m_pCommonMessage.iMapHeight + 1);
                if (m_Bitmap == null) return;
                try
                {
                // Refresh paints synchronously, so the bitmap is complete when Save runs.
                m_iCanvasType = 1;
                m_iDx = 0;
                m_iDy = 0;
                pictureBox1.Refresh();
                string fileExt = Path.GetExtension(saveFileDialog1.FileName).ToLower();
                switch (fileExt)
                {
                    case ".bmp":
                        m_Bitmap.Save(saveFileDialog1.FileName, System.Drawing.Imaging.ImageFormat.Bmp);
                        break;
                    case ".jpeg":
                    case ".jpg":
                        m_Bitmap.Save(saveFileDialog1.FileName, System.Drawing.Imaging.ImageFormat.Jpeg);
                        break;
                    case ".png":
                        m_Bitmap.Save(saveFileDialog1.FileName, System.Drawing.Imaging.ImageFormat.Png);
                        break;
                    // Any other extension is saved as PNG.
                    default:
                        m_Bitmap.Save(saveFileDialog1.FileName, System.Drawing.Imaging.ImageFormat.Png);
                        break;
                }
                }
                finally
                {
                // The screen state is restored and the bitmap released even when saving throws.
                m_iCanvasType = 0;
                m_iDx = oldDx;
                m_iDy = oldDy;
                pictureBox1.Refresh();
                m_Bitmap.Dispose();
                m_Bitmap = null;
                }
            }
        }

        private void printDocument1_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Draws the pre-rendered bitmap at its pixel size at the page origin; margins come
            // from SetPageMargins.
            e.Graphics.DrawImage(m_Bitmap, 0, 0, m_Bitmap.Width, m_Bitmap.Height);
        }

        //打印图形
        private void PrintPicture_Click(object sender, EventArgs e)
        {
            // Renders into a bitmap like the save command, restores the screen view, then previews
            // and prints the bitmap.
            int oldDx = m_iDx;
            int oldDy = m_iDy;
            m_Bitmap = m_pFun.GetABitmap(m_pCommonMessage.iMapWidth + 1, m_pCommonMessage.iMapHeight + 1);
            if (m_Bitmap == null) return;
            m_iCanvasType = 1;
            m_iDx = 0;
            m_iDy = 0;
            pictureBox1.Refresh();
            m_iCanvasType = 0;
            m_iDx = oldDx;
            m_iDy = oldDy;
            pictureBox1.Refresh();
            PrintDocument pd = new PrintDocument();
            pd.PrintPage += new PrintPageEventHandler(this.printDocument1_PrintPage);
            pd.OriginAtMargins = true;
            pd.DocumentName = m_cMapName;
            m_pFun.SetPageMargins(pd, m_Bitmap);
            printPreviewDialog1.Document = pd;
            printPreviewDialog1.ShowDialog();
            // The modal preview has closed by now, so the bitmap it used can be disposed.
            m_Bitmap.Dispose();
            m_Bitmap = null;
            pd.Dispose();
        }

        private void DXFR141_Click(object sender, EventArgs e)
        {
            int oldDx = m_iDx;
            int oldDy = m_iDy;
            saveFileDialog1.DefaultExt = "dxf";//默认文件扩展名
            saveFileDialog1.Filter = "AutoCAD数据交换文件(*.dxf)|*.dxf";
            saveFileDialog1.Title = "存成 dxf 格式图形文件";
            saveFileDialog1.FileName = m_cMapName + "_1";
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // A fresh writer collects the DXF entities during a synchronous repaint with
                // canvas type 3, after which the screen view is restored and the file written.
                m_DXFR14Form = new TDXFR14Form();
                m_iCanvasType = 3;
                m_iDx = 0;
                m_iDy = 0;
                m_DXFR14Form.AdjustScale = 1;
                m_DXFR14Form.fOffsetX = 0;
                m_DXFR14Form.fOffsetY = 0;
                pictureBox1.Refresh();
                m_iCanvasType = 0;
                m_iDx = oldDx;
                m_iDy = oldDy;
                pictureBox1.Refresh();
                m_DXFR14Form.SaveToDxfFile(saveFileDialog1.FileName);
                m_DXFR14Form.Dispose();
                m_DXFR14Form = null;
            }
        }
        #endregion

        private void ZCZL_ZhanKai1Form_Shown(object sender, EventArgs e)
        {
            // The setup continues when the validation passes, or when it fails while the form is
            // still open with a working copy.
            if (!TestCurrentNode() && (m_aCurrentBuilding == null || this.IsDisposed)) return;
            // Paint reads the line-map configuration, which is loaded here, before the order combo
            // is filled.
            m_pLineMapCfg = m_pFun.GetALineMapCfg(m_pSysconfig, 12, 7);
            SetZKTCombox();
        }

        void SetZKTCombox()
        {
            // The default order is turned into text and inserted among the building's stored
            // orders in comboBox3. No selection leaves the chart disabled.
            GetPointsOrder();
            string s = m_pFun.GetPointsOrderString(OrderedSP);
            m_pFun.InsertZKTStrings(s, m_aCurrentBuilding, comboBox3);
            if (comboBox3.SelectedIndex < 0) pictureBox1.Enabled = false;
        }

        private void InputOrder_Click(object sender, EventArgs e)
        {
            // The editor needs every checked point, so automatic ordering is switched off while
            // GetPointsOrder builds that full list. The flag and the previous order are then
            // restored.
            TInputPointsOrderForm f = new TInputPointsOrderForm(m_pLineMapCfg);
            f.Text = InputOrder.Text + ":" + this.Text;
            SettlementPoints oldOSP = OrderedSP;
            bool bIsLoadsOrder = m_pLineMapCfg.ThisCfg.m_bLoadsLine;
            m_pLineMapCfg.ThisCfg.m_bLoadsLine = false;
            GetPointsOrder();
            f.TotalOrderedSP = OrderedSP;
            m_pLineMapCfg.ThisCfg.m_bLoadsLine = bIsLoadsOrder;
            OrderedSP = oldOSP;
            f.CurrentProject = m_cCurrentProject;
            f.CurrentBuilding = m_aCurrentBuilding;
            f.m_cDelectedZKTString = m_cDelectedZKTString;
            for (int i = 0; i < comboBox3.Items.Count; i++) f.comboBox1.Items.Add(comboBox3.Items[i].ToString());
            f.ShowDialog();
            // The orders count as changed even if the dialog was cancelled, so they are saved on
            // close.
            m_bZKTCganged = true;
            SetZKTCombox();
            f.Dispose();
        }

        private void comboBox3_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignored while code rebuilds the items.
            if (!m_bCanSelect) return;
            pictureBox1.Enabled = true;
            m_cSTPjsData.bSTDataSaved = false;
            m_bHaveLoadedDate = false;
            // The chosen index becomes the layer's current order and is copied back to the
            // original when the form closes; the reload reparses the selected text.
            m_aCurrentBuilding.ThisData.CurrentZKT = comboBox3.SelectedIndex;
            pictureBox1.Refresh();
        }

        /// <summary>
        /// Node of a singly linked mark list whose first node is an empty header. d is the distance
        /// along the axis, h the value row, and gh the text drawn.
        /// </summary>
        public class GandE
        {
            public double d;
            public double h;
            public string gh;
            public GandE Next;
        }
    }
}
