/*
 * Draws water-level change curves, or change-speed curves, for the points of one building layer in
 * a picture box, with an optional loads line, and lets the user pan, zoom, move curve labels,
 * recolor curves and export the chart. Painting the form invalidates the picture box. The picture
 * box's Paint handler calls SettlementLineMass, which on first use or after a reset loads the
 * curves into the TMassPointsData chain headed by m_pTMassPointData and fills the period combo
 * boxes. It then works out ranges and scales in the shared m_MapParameters and draws through the
 * m_pFun helper. m_iCanvasType sends the same drawing path to the screen, to a bitmap for saving
 * or printing, or to a DXF form. For every map type other than 3, SwpBuffer(0) swaps each point's
 * H for its speed before the curves are drawn, and SwpBuffer(1) swaps it back afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Settlement10x
{
    /// <summary>
    /// The owner must assign m_pCommonMessage before the first paint, because the Paint handlers
    /// read it at once. m_pSysconfig and m_cSTPjsData must also be set before loading, and
    /// m_cCurrentPoint must be set when m_iMapType is 5.
    /// </summary>
    public class SW_MassLineForm : Form
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel panel1;
        protected System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label8;
        protected System.Windows.Forms.Label label66;
        protected System.Windows.Forms.ComboBox comboBox6;
        protected System.Windows.Forms.ComboBox comboBox4;
        protected System.Windows.Forms.ComboBox comboBox3;
        protected System.Windows.Forms.ComboBox comboBox1;
        protected System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem MassRefresh;
        private System.Windows.Forms.ToolStripMenuItem SetMapScale;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        protected System.Windows.Forms.ToolStripMenuItem DrawingNames;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        protected System.Windows.Forms.ToolStripMenuItem ViewDataFile1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem PictureSaveToFile;
        private System.Windows.Forms.ToolStripMenuItem DXFR141;
        private System.Windows.Forms.ToolStripMenuItem PrintPicture;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem MapCfg;
        private System.Windows.Forms.ColorDialog colorDialog1;
        protected System.Windows.Forms.Button button1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.PrintPreviewDialog printPreviewDialog1;
        protected System.Windows.Forms.CheckBox checkBox1;

        /// <summary>
        /// Shared drawing and data helper that holds the pen, the font, the 20-entry colour table
        /// and the scale limits used throughout this form.
        /// </summary>
        private protected TFunctions m_pFun = new TFunctions();
        /// <summary>
        /// Layer found for the current tree selection. TestCurrentNode refreshes it on every call.
        /// </summary>
        protected Building m_cTCB = null;
        /// <summary>
        /// First layer this form was bound to. If a later selection resolves to a different layer,
        /// the form closes instead of rebinding.
        /// </summary>
        protected Building m_cBakTCB = null;
        public TSettlementData m_cSTPjsData = null;
        
        /// <summary>
        /// Header of the curve chain. The header itself carries no data: MNext leads to one entry
        /// per curve, and the loads-line entry, when there is one, is appended last.
        /// </summary>
        protected TMassPointsData m_pTMassPointData = null;
        /// <summary>
        /// Points at the loads-line entry inside the curve chain. Its PNext stays null until
        /// SetLoads builds the list on demand.
        /// </summary>
        protected TMassPointsData m_MLoadsData = null;
        /// <summary>
        /// Shared state for one drawing pass: ranges, scales, inner box, canvas and the line-map
        /// configuration. Almost every method here reads it or changes it.
        /// </summary>
        protected TMapParameters m_MapParameters = new TMapParameters();

        /// <summary>
        /// Last tree node seen by TestCurrentNode. The project and layer are rechecked only when
        /// the selection differs from this.
        /// </summary>
        protected TreeNode m_cCurrentNode = null;

        /// <summary>
        /// Drawing direction passed to the line, mark and note helpers. When it is 1 and part lines
        /// are on, extra space is reserved below the plot.
        /// </summary>
        protected int m_iDrawDirection = 1;
        /// <summary>
        /// True while the mouse is over a curve label that is being dragged. It switches MouseMove
        /// from panning to moving the label.
        /// </summary>
        private bool m_bCatchedName = false;

        /// <summary>
        /// Curve whose label was last hit-tested. SettlementLineMass clears it after every reload.
        /// </summary>
        protected TMassPointsData m_pMCurrentPoint = null;
        /// <summary>
        /// Number of points with Checked equal to 7 at the last check. A change in this count
        /// forces the data to be reloaded.
        /// </summary>
        protected int m_iMCurrentPointNum = 0;
        


        //输出位图窗体相关变量
        protected int m_iCanvasType = 0;
        /// <summary>
        /// Information form that GetOneBuildingsMean fills with a text report. button1 opens it.
        /// </summary>
        protected TInformationForm ShowInsertPForm = null;
        /// <summary>
        /// Pan offsets in pixels. They are subtracted from the map's inner box on each paint, and
        /// they are zeroed whenever the scale is recomputed or the chart is exported.
        /// </summary>
        protected int m_iDx = 0;
        protected int m_iDy = 0;
        /// <summary>
        /// Start and end of the reversible line, in screen coordinates, shared by RV_MoveTo and
        /// RV_LineTo.
        /// </summary>
        Point m_p1 = Point.Empty;
        Point m_p2 = Point.Empty;

        //用来存放 DXF 文件
        protected TDXFR14Form m_DXFR14Form = null;

        //用来存放 Bitmap 格式图形，以便打印
        protected Bitmap m_Bitmap = null;
        //基本量定义
        private bool Reload = false;
        /// <summary>
        /// 工作状态:0:常态1:仅仅绘图2:绘图完毕并且处理消息
        /// </summary>
        public int m_iMapType;
        /// <summary>
        /// Public state set by the owning code. It is read here only through the members below.
        /// </summary>
        public string m_cProjectName;
        public bool m_bHaveLoadedDate;
        public SysConfig m_pSysconfig;
        public TCommonMessage m_pCommonMessage;
        //
        protected TSTProject m_cCurrentProject;
        /// <summary>
        /// Layer whose points and periods are plotted. It is set once, on first binding, to the
        /// same object as m_cBakTCB.
        /// </summary>
        protected Building m_cCurrentBuilding;
        /// <summary>
        /// Single point plotted when m_iMapType is 5. LoadPointData fails without it.
        /// </summary>
        public SettlementPoints m_cCurrentPoint;

        /// <summary>
        /// Tree node of the layer. LoadPointFile walks its child nodes, whose Tag values are
        /// SettlementPoints.
        /// </summary>
        protected TreeNode m_cTCBNode;
        protected TreeNode m_cCurrentBuildingNode;
        /// <summary>
        /// Ends up holding the name of the last labelled non-loads curve after
        /// DrawingSetSettlemenNote has run.
        /// </summary>
        protected String m_cPointName;
        /// <summary>
        /// Chart title built by GetSettlementMapName. It is reused as the default file name for
        /// saving and as the print document name.
        /// </summary>
        protected String m_cMapName;
        /// <summary>
        /// Base name offered when the raw drawing data is viewed. Each load method sets it.
        /// </summary>
        protected String m_cDataFileName;


        //绘图名称的定位
        protected int m_iTextLeft, m_iTextRight;
        /// <summary>
        /// Bounds of the captured label frame. While m_iTextLeft equals m_iTextRight, no reversible
        /// frame is currently drawn on screen.
        /// </summary>
        private int m_iTextTop, m_iTextBottom;
        /// <summary>
        /// Start and end of the captured label's leader line, in map pixels, kept so the reversible
        /// drawing can be erased by drawing it again.
        /// </summary>
        private int m_iFromx, m_iFromy;
        private int m_iTox, m_iToy;
        //鼠标放大缩小拖动视图
        private int m_iMouseX, m_iMouseY;

        /// <summary>
        /// Number of curves loaded by LoadPointFile. The single-curve loaders set it to 0. Values
        /// above 1 make DrawingPointMarks pass a running index.
        /// </summary>
        protected int m_iDrawMarkExamples;


        /// <summary>
        /// DPI of the last paint target. It is passed to the map-scale calculation and to the scale
        /// dialog.
        /// </summary>
        protected double m_fDpiX;
        protected double m_fDpiY;
        /// <summary>
        /// 根据当前节点状态显示工作状态 m_iMapType
        /// </summary>
        public SW_MassLineForm()
        {
            // The designer code below has to run first, because the event hook and the label
            // layout that follow use its controls.
            InitializeComponent();
            //初始化
            pictureBox1.MouseWheel += new MouseEventHandler(pictureBox1_MouseWheel);

            // A negative scale tells SettlementLineMass to compute the scales again on the first
            // draw.
            m_MapParameters.fDrawingScaleD = -1;
            m_MapParameters.fDrawingScaleT = -1;
            m_MapParameters.fSpeedEcof = 1;
            m_MapParameters.LineMapCfg = null;
            // Cursor is read from an embedded resource named CursorHand.cur, found by this type's
            // namespace.
            Cursor=new Cursor(GetType(), "CursorHand.cur");
            // Lays the top-panel labels and combo boxes out side by side after the designer
            // positions are set.
            AdjustNoteBoxDis();//调整注记框的位置
        }

        /// <summary>
        /// Standard designer dispose: it releases the components container, which owns the context
        /// menu.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 窗体设计器生成的代码
        /// <summary>
        /// Builds the top panel (period and colour controls) and the picture box with its context
        /// menu. It also wires the handlers for the combo boxes, the colour swatch, painting and
        /// mouse moves, and the menu items.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SW_MassLineForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.button1 = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label66 = new System.Windows.Forms.Label();
            this.comboBox6 = new System.Windows.Forms.ComboBox();
            this.comboBox4 = new System.Windows.Forms.ComboBox();
            this.comboBox3 = new System.Windows.Forms.ComboBox();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MassRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.SetMapScale = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.DrawingNames = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.ViewDataFile1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.PictureSaveToFile = new System.Windows.Forms.ToolStripMenuItem();
            this.DXFR141 = new System.Windows.Forms.ToolStripMenuItem();
            this.PrintPicture = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.MapCfg = new System.Windows.Forms.ToolStripMenuItem();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.checkBox1);
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.label10);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.label8);
            this.panel1.Controls.Add(this.label66);
            this.panel1.Controls.Add(this.comboBox6);
            this.panel1.Controls.Add(this.comboBox4);
            this.panel1.Controls.Add(this.comboBox3);
            this.panel1.Controls.Add(this.comboBox1);
            this.panel1.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(739, 55);
            this.panel1.TabIndex = 2;
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Checked = true;
            this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox1.Location = new System.Drawing.Point(357, 28);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(120, 16);
            this.checkBox1.TabIndex = 15;
            this.checkBox1.Text = "严格按开始期绘图";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.Visible = false;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(559, 25);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(155, 23);
            this.button1.TabIndex = 12;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel2.Location = new System.Drawing.Point(251, 26);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(64, 20);
            this.panel2.TabIndex = 11;
            this.panel2.Click += new System.EventHandler(this.panel2_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label7.Location = new System.Drawing.Point(13, 30);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(83, 12);
            this.label7.TabIndex = 10;
            this.label7.Text = "        颜色:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label10.Location = new System.Drawing.Point(714, 6);
            this.label10.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(23, 12);
            this.label10.TabIndex = 8;
            this.label10.Text = "期.";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.Location = new System.Drawing.Point(512, 6);
            this.label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(47, 12);
            this.label4.TabIndex = 7;
            this.label4.Text = "期,到第";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label5.Location = new System.Drawing.Point(251, 6);
            this.label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(47, 12);
            this.label5.TabIndex = 6;
            this.label5.Text = "期开始.";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label8.Location = new System.Drawing.Point(298, 6);
            this.label8.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(59, 12);
            this.label8.TabIndex = 5;
            this.label8.Text = "绘图从第:";
            // 
            // label66
            // 
            this.label66.AutoSize = true;
            this.label66.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label66.Location = new System.Drawing.Point(13, 6);
            this.label66.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label66.Name = "label66";
            this.label66.Size = new System.Drawing.Size(83, 12);
            this.label66.TabIndex = 4;
            this.label66.Text = "水位计算从第:";
            // 
            // comboBox6
            // 
            this.comboBox6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox6.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.comboBox6.FormattingEnabled = true;
            this.comboBox6.IntegralHeight = false;
            this.comboBox6.Location = new System.Drawing.Point(96, 3);
            this.comboBox6.Margin = new System.Windows.Forms.Padding(2);
            this.comboBox6.MaxDropDownItems = 10;
            this.comboBox6.Name = "comboBox6";
            this.comboBox6.Size = new System.Drawing.Size(155, 20);
            this.comboBox6.TabIndex = 3;
            this.comboBox6.SelectedIndexChanged += new System.EventHandler(this.comboBox6_SelectedIndexChanged);
            // 
            // comboBox4
            // 
            this.comboBox4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox4.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.comboBox4.FormattingEnabled = true;
            this.comboBox4.IntegralHeight = false;
            this.comboBox4.Location = new System.Drawing.Point(559, 3);
            this.comboBox4.Margin = new System.Windows.Forms.Padding(2);
            this.comboBox4.MaxDropDownItems = 10;
            this.comboBox4.Name = "comboBox4";
            this.comboBox4.Size = new System.Drawing.Size(155, 20);
            this.comboBox4.TabIndex = 2;
            this.comboBox4.SelectedIndexChanged += new System.EventHandler(this.comboBox4_SelectedIndexChanged);
            // 
            // comboBox3
            // 
            this.comboBox3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox3.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.comboBox3.FormattingEnabled = true;
            this.comboBox3.IntegralHeight = false;
            this.comboBox3.Location = new System.Drawing.Point(357, 3);
            this.comboBox3.Margin = new System.Windows.Forms.Padding(2);
            this.comboBox3.MaxDropDownItems = 10;
            this.comboBox3.Name = "comboBox3";
            this.comboBox3.Size = new System.Drawing.Size(155, 20);
            this.comboBox3.TabIndex = 1;
            this.comboBox3.SelectedIndexChanged += new System.EventHandler(this.comboBox3_SelectedIndexChanged);
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.IntegralHeight = false;
            this.comboBox1.Location = new System.Drawing.Point(96, 26);
            this.comboBox1.Margin = new System.Windows.Forms.Padding(2);
            this.comboBox1.MaxDropDownItems = 10;
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(155, 20);
            this.comboBox1.TabIndex = 0;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.White;
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBox1.ContextMenuStrip = this.contextMenuStrip1;
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(0, 55);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(739, 329);
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
            this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
            this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MassRefresh,
            this.SetMapScale,
            this.toolStripSeparator1,
            this.DrawingNames,
            this.toolStripSeparator2,
            this.ViewDataFile1,
            this.toolStripSeparator3,
            this.PictureSaveToFile,
            this.DXFR141,
            this.PrintPicture,
            this.toolStripSeparator4,
            this.MapCfg});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(248, 226);
            // 
            // MassRefresh
            // 
            this.MassRefresh.Name = "MassRefresh";
            this.MassRefresh.Size = new System.Drawing.Size(247, 22);
            this.MassRefresh.Text = "刷新";
            this.MassRefresh.Click += new System.EventHandler(this.MassRefresh_Click);
            // 
            // SetMapScale
            // 
            this.SetMapScale.Name = "SetMapScale";
            this.SetMapScale.Size = new System.Drawing.Size(247, 22);
            this.SetMapScale.Text = "设定图幅尺寸和比例尺";
            this.SetMapScale.Click += new System.EventHandler(this.SetMapScale_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(244, 6);
            // 
            // DrawingNames
            // 
            this.DrawingNames.Name = "DrawingNames";
            this.DrawingNames.Size = new System.Drawing.Size(247, 22);
            this.DrawingNames.Text = "注记曲线名";
            this.DrawingNames.Click += new System.EventHandler(this.DrawingNames_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(244, 6);
            // 
            // ViewDataFile1
            // 
            this.ViewDataFile1.Name = "ViewDataFile1";
            this.ViewDataFile1.Size = new System.Drawing.Size(247, 22);
            this.ViewDataFile1.Text = "察看原始数据";
            this.ViewDataFile1.Click += new System.EventHandler(this.ViewDataFile1_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(244, 6);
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
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(244, 6);
            // 
            // MapCfg
            // 
            this.MapCfg.Name = "MapCfg";
            this.MapCfg.Size = new System.Drawing.Size(247, 22);
            this.MapCfg.Text = "绘图配置";
            this.MapCfg.Click += new System.EventHandler(this.MapCfg_Click);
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
            // SW_MassLineForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(739, 384);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MinimizeBox = false;
            this.Name = "SW_MassLineForm";
            this.Text = "水位变化过程线";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.SW_MassLineFrom_Paint);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region 寸按调度
        /// <summary>
        /// Each call places its second control to the right of the first. The order therefore
        /// matters: every control is positioned from where the previous one ended. Two rows are
        /// built, the period row and the colour row. button1 is then aligned to label4 rather than
        /// to the end of a row.
        /// </summary>
        private void AdjustNoteBoxDis()//调整注记框的位置
        {
            
            m_pFun.AdjustToRight(label66, comboBox6);
            m_pFun.AdjustToRight(comboBox6, label5);
            m_pFun.AdjustToRight(label5, label8);
            m_pFun.AdjustToRight(label8, comboBox3);
            m_pFun.AdjustToRight(comboBox3, label4);
            m_pFun.AdjustToRight(label4, comboBox4);
            m_pFun.AdjustToRight(comboBox4, label10);

            m_pFun.AdjustToRight(label7, comboBox1);
            m_pFun.AdjustToRight(comboBox1, panel2);
            m_pFun.AdjustToRight(label4, button1);
        }
        #endregion

        private void SW_MassLineFrom_Paint(object sender, PaintEventArgs e)
        {
            // Publishes this window's map type in the shared message object before any checks, so
            // other code sees which chart is active.
            m_pCommonMessage.iCurrentMapType = m_iMapType;
            if (!TestCurrentNode()) return;  //一切条件不成熟，滚蛋
            // Every repaint of the form also repaints the chart, so handlers that call
            // this.Invalidate redraw the picture box as well.
            pictureBox1.Invalidate();
        }
        #region 条件测试
        /// <summary>
        /// Binds the form to a layer and decides whether it may keep drawing. It returns false,
        /// after closing the form, when the layer is missing, has a BuildingID other than 15,
        /// differs from the layer first bound, or has no point with Checked equal to 7.
        /// </summary>
        protected virtual bool TestCurrentNode()
        {
            //检验绘图测点绘图数据文件存在于否???
            m_cTCBNode = m_pFun.GetTCBNode(m_pCommonMessage.CurrentBuildingNode, m_pCommonMessage.CurrentBuildingLayerNode);
            m_cTCB = m_pFun.GetTCB(m_pCommonMessage.CurrentBuilding, m_pCommonMessage.CurrentBuildingLayer);

            // The layer-binding checks run only when the selected tree node has changed. After
            // that, only the point count is checked again.
            if (m_cCurrentNode != m_pCommonMessage.CurrentNode)
            {
                m_cCurrentNode = m_pCommonMessage.CurrentNode;
                m_cCurrentProject = m_pCommonMessage.CurrentProject;
                if (m_cTCB == null) { Close(); return false; }
                if (m_cTCB.ThisData.BuildingID != 15) { Close(); return false; }
                // On the first binding, the layer is recorded as both the backup and the current
                // building, and a data load is forced.
                if (m_cBakTCB == null)
                {
                    m_cBakTCB = m_cTCB;
                    m_cCurrentBuilding = m_cTCB;        //承载物体
                    m_cCurrentBuildingNode = m_cTCBNode;//承载节点
                    m_iMCurrentPointNum = 0;
                    m_bHaveLoadedDate = false;
                }
                else if (m_cBakTCB != m_cTCB)
                {
                    // The form stays tied to the first layer it showed. If the selection moves to
                    // another layer, this window closes.
                    Close(); return false;
                }
            }
            // Counts the points with Checked equal to 7 in the layer's point list. If the count
            // changes, for example when the user ticks another point, m_bHaveLoadedDate is cleared
            // so the next draw reloads.
            int pn = 0;
            for (SettlementPoints p = m_cCurrentBuilding.SNext; p != null; p = p.Next)
            {
                if (p.ThisData.Checked == 7) pn++;
            }
            if (pn == 0) { Close(); return false; }
            if (pn != m_iMCurrentPointNum)
            {
                m_iMCurrentPointNum = pn;
                m_bHaveLoadedDate = false;
            }
            return true;

            
        }
        #endregion

        #region 绘图
        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {

            Graphics g = e.Graphics;
            // Under Mono a form covered by its controls gets no Paint of its own when first shown,
            // so the first picture paint runs the form's TestCurrentNode itself.
            if (m_cCurrentBuilding == null && !TestCurrentNode()) return;

            // When exporting to a bitmap, drawing goes into m_Bitmap instead of onto the screen
            // surface this event supplied.
            if (m_iCanvasType == 1) g = Graphics.FromImage(m_Bitmap);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;

            // The DPI is taken from the actual target, screen or bitmap, so the map-scale
            // calculation uses the right pixel density.
            m_fDpiX = g.DpiX;
            m_fDpiY = g.DpiY;

            SettlementLineMass(g);
        }
        /// <summary>
        /// Runs one full drawing pass. It reloads the data if needed, picks the output target,
        /// finds the period range and the speeds, sets the value ranges and scales, positions the
        /// inner box with the pan offsets, and then draws the grid, axis notes, marks, curves,
        /// labels, loads line, part lines and title. The order matters: each step reads values the
        /// earlier steps left in m_MapParameters.
        /// </summary>
        protected virtual void SettlementLineMass(Graphics gs)
        {
            int stw, uph;
            bool VCanvas;
            double fth;
            double[] fofset = new double[1];
            //------------------------------------------
            if (!m_bHaveLoadedDate)
            {
                // The configuration is fetched before loading, because the loaders read colours
                // and the loads-line flag from it.
                SetMapCfgs();
                switch (m_iMapType)
                {
                    case 3:
                        {
                            m_bHaveLoadedDate = LoadPointFile();
                            checkBox1.Visible = true;
                            // The check box shows the inverse of m_bDrawAllTimes. Its handler
                            // writes the inverse back, so the two stay in step.
                            checkBox1.Checked = !m_MapParameters.LineMapCfg.ThisCfg.m_bDrawAllTimes;
                        }
                        break;
                    case 4:
                        {
                            m_bHaveLoadedDate = LoadPointFile();
                            checkBox1.Visible = true;
                            checkBox1.Checked = !m_MapParameters.LineMapCfg.ThisCfg.m_bDrawAllTimes;
                        }
                        break;
                    // Map types 5 and 6 each produce a single curve: one measuring point, or the
                    // layer mean.
                    case 5: m_bHaveLoadedDate = LoadPointData(); break;
                    case 6: m_bHaveLoadedDate = GetOneBuildingsMean(); break;
                }
                // If a loader fails, the window closes and nothing is drawn.
                if (!m_bHaveLoadedDate) { Close(); return; }
                SetUpDowns();
                // Equal left and right mark "no label frame drawn", so the next mouse move does
                // not try to erase a stale frame.
                m_iTextLeft = m_iTextRight;
                // A fresh load always forces the scales to be recomputed and the pan to be reset
                // further down.
                m_MapParameters.fDrawingScaleD = -1;
                m_pMCurrentPoint = null;
            }
            //确定绘图目标 gs 是 Canvas ，还是 BitMap 还是 矢量图
            //如果使用 gs ， gs 直接代表屏幕输出
            //如果使用 BitMap ， gs=Graphics.FromImage(BitMap) 
            VCanvas = true; //电子图版
            // Case 2 leaves Canvas unchanged from the previous pass. Case 3 still sets Canvas to
            // the screen graphics, because text sizes are measured on Canvas even when the output
            // goes to DXF.
            switch (m_iCanvasType)
            {
                case 0:
                    m_MapParameters.Canvas = gs;
                    stw = this.Width;
                    uph = this.Height;
                    break;
                case 1:
                    m_MapParameters.Canvas = gs;
                    stw = m_Bitmap.Width;
                    uph = m_Bitmap.Height;
                    break;
                case 2:
                    break;
                case 3:
                    {
                        m_MapParameters.Canvas = gs;
                        stw = this.Width;
                        uph = this.Height;
                        m_MapParameters.DXFR14Form = m_DXFR14Form;
                        m_MapParameters.iHeight = this.Height;
                        // With VCanvas false, the drawing helpers write entities to the DXF form
                        // instead of painting. y values are flipped there using iHeight.
                        VCanvas = false;        //这是主要标志，指明是矢量电子图版
                    }
                    break;
            }
            // Clears the canvas. When exporting to a bitmap, this gives the file a white
            // background.
            m_MapParameters.Canvas.Clear(Color.White);
            //测试起始与终止日期，即根据期次设定起始日期与终止日期
            if (!m_pFun.GetFromDayAndToDay(m_MapParameters)) return;
            //计算每一个时段的水位变化速度
            CalCulateDays();
            //计算最大水位变化与最大水位变化速度
            CalCulateSettlementNotesMassSW();
            //处理 平均 速度 或 本期速度
            if (m_MapParameters.LineMapCfg.ThisCfg.m_iSpeedType == 1) DealwithThisSpeed();
            //计算水位注记的间隔
            m_pFun.GetNoteHeight(m_MapParameters);
            //计算速度单位
            m_MapParameters.cSpeedUnit = m_pFun.GetSpeedUnit(
                m_MapParameters.LineMapCfg.ThisCfg.m_iSpeedUnit,
                m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteHUnit,
                fofset);
            // GetSpeedUnit returns the unit text and writes the speed factor into the one-element
            // array. That factor later multiplies each speed, in SwpBuffer and in the design-speed
            // bound.
            m_MapParameters.fSpeedEcof = fofset[0];
            //GetMaxMinHandDays : 
            GetMaxMinHandDays();
            //比例尺判定
            if (m_iMapType == 3)
                m_pFun.GetHNoteUnitandDatascaleSW(0, m_MapParameters); //用 水位 计算比例尺系数
            else
                m_pFun.GetHNoteUnitandDatascaleSW(2, m_MapParameters);
            #region 速度情况下，根据速度计算比例尺系数
            // For speed maps the vertical axis shows speed. The H range is replaced by the speed
            // range, the speed grid interval is used, and each point's H is swapped for its scaled
            // speed. SwpBuffer(1) at the end of this method undoes the swap, so the two calls must
            // stay paired.
            if (m_iMapType != 3)
            {
                //重新计算
                m_MapParameters.iMaxH = m_MapParameters.iMaxS;
                m_MapParameters.iMinH = m_MapParameters.iMinS;
                //速度线注记
                m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteHIntever = m_MapParameters.LineMapCfg.ThisCfg.m_iMapSpeedIntever;
                SwpBuffer(0);
            }
            #endregion
            #region 图幅比例尺 :
            // The scales are recomputed only while fDrawingScaleD is negative (after a load, a
            // period change or a refresh). Zooming and the scale dialog keep their scales across
            // paints.
            if (m_MapParameters.fDrawingScaleD < 0.000001)
            {
                m_pFun.GetMapScale(m_MapParameters.LineMapCfg.ThisCfg.m_iMapWidth, m_MapParameters.LineMapCfg.ThisCfg.m_iMapHeight,
                    m_pCommonMessage, m_MapParameters, m_fDpiX, m_fDpiY);

                m_iDx = 0; m_iDy = 0;
            }
            //必须有图幅比例尺:
            SetMapForm();
            #endregion
            //
            m_MapParameters.iInnerLeft = m_MapParameters.iMapInnerLeft - m_iDx;
            // Panning shifts the whole inner box. For example, a map inner left of 60 with m_iDx
            // of 25 draws the plot's left edge at 35.
            m_MapParameters.iInnerRight = m_MapParameters.iMapInnerRight - m_iDx;
            m_MapParameters.iInnerTop = m_MapParameters.iMapInnerTop - m_iDy;
            m_MapParameters.iInnerBottom = m_MapParameters.iMapInnerBottom - m_iDy;
            m_MapParameters.iHorzScrollBarPosition = m_iDx;
            m_MapParameters.iVertScrollBarPosition = m_iDy;

            m_pFun.DrawingMapLineAndGrid(VCanvas, m_pCommonMessage, m_MapParameters);

            fth = 0;
            // Reserves 1.4 note-font heights under the plot for part-line notes. The value is
            // taken off iInnerBottom only while the axis notes, curves and labels are drawn, and
            // added back before the part lines themselves are drawn.
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bPartLine && m_iDrawDirection == 1) fth = m_MapParameters.iNoteFontHeight * 1.4;
            //

            m_MapParameters.iInnerBottom = m_MapParameters.iInnerBottom - (int)fth;
            m_pFun.DrawingMapNote(VCanvas, m_iDrawDirection, m_pCommonMessage, m_MapParameters);

            // Marks are drawn first, then curves, then labels, so labels end up on top. Labels
            // appear only while the context-menu item is ticked.
            DrawingPointMarks(VCanvas);
            DrawingSettlementLine(VCanvas);
            if (DrawingNames.Checked) DrawingSetSettlemenPointNames(VCanvas);
            //荷载线:
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine) DrawingLoadsLineInSettlementMap(VCanvas);
            //
            m_MapParameters.iInnerBottom = m_MapParameters.iInnerBottom + (int)fth;
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bPartLine) m_pFun.DrawingPartLineAndNote(VCanvas, m_MapParameters);
            // The title and value notes come last, using the counts and names gathered during this
            // pass.
            DrawingSetSettlemenNote(VCanvas);

            // Restores the water-level values saved by SwpBuffer(0), so later hit-testing and the
            // next pass start from H again.
            if (m_iMapType != 3) SwpBuffer(1);

        }
        #region 专用子程序
        /// <summary>
        /// Replaces each non-loads curve's Speed with ThisSpeed, starting from the first point the
        /// helper selects for the period range. Speed is overwritten in place, so it keeps the
        /// per-period values until the data is next loaded or recalculated.
        /// </summary>
        protected void DealwithThisSpeed()
        {
            TSettlementPointData pb;
            //水位数据转换为本期速度数据
            for (TMassPointsData mp = m_pTMassPointData.MNext; mp != null; mp = mp.MNext)
            {
                if (mp.PointName != "荷载线")
                {
                    pb = m_pFun.GetFirstPoint(mp.PNext, m_MapParameters.TimesDate.Next, m_MapParameters);
                    for (; pb != null; pb = pb.Next)
                    {
                        pb.ThisData.Speed = pb.ThisData.ThisSpeed;
                    }
                }
            }
        }
        /// <summary>
        /// Counts the curves that have labels, places and draws the chart title above the plot when
        /// the configuration asks for one, and then hands the count to the shared helper, which
        /// draws the value notes.
        /// </summary>
        protected virtual void DrawingSetSettlemenNote(bool ToCanvas)
        {
            int x, y;
            int pn = 0;
            double fth;
            for (TMassPointsData mpd = m_pTMassPointData.MNext; mpd != null; mpd = mpd.MNext)
            {
                if (mpd.drawname && mpd.PointName != "荷载线")
                {
                    pn++;
                    m_cPointName = mpd.PointName;
                }

            }
            // The title sits above the inner top. With horizontal date labels, it is raised by one
            // name-font height plus 2.2 note heights. With rotated date labels, it is raised by
            // the rotated height of a sample date string instead. For example, at 90 degrees with
            // a sample width of 60 and fth of 1, y becomes top minus 1.5 name heights minus 60.
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bMapName)
            {
                GetSettlementMapName(pn);
                fth = 1;
                // fth becomes 1.5 when date type is 6 and the date interval is 0. The 1.5 factor
                // leaves more vertical room for those labels.
                if (m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteDateType == 6 &&
                    m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteDateIntever == 0) fth = 1.5;
                m_pFun.SetFont(
                    m_MapParameters.LineMapCfg.ThisCfg.m_cOtherFontName,
                    m_MapParameters.LineMapCfg.ThisCfg.m_iOtherFontSize);
                m_pFun.m_fontSize = m_MapParameters.Canvas.MeasureString(".1999.99.99.", m_pFun.m_font);
                if (m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteDateDirection == 0)
                    y = (int)(m_MapParameters.iInnerTop - m_MapParameters.iNameFontHeight * 1.0 - m_MapParameters.iNoteFontHeight * 2.2);
                else
                    y = (int)(m_MapParameters.iInnerTop - m_MapParameters.iNameFontHeight * 1.5 -
                        fth * m_pFun.m_fontSize.Width *
                        Math.Sin(m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteDateDirection * 3.1415926 / 180));
                // When the loads line is drawn in its own band above the plot, the title moves up
                // by that band's pixel height as well.
                if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine && m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                    y = (int)(y - (m_MapParameters.iMaxT - m_MapParameters.iMinT) * m_MapParameters.fDrawingScaleT);
                m_pFun.SetFont(
                    m_MapParameters.LineMapCfg.ThisCfg.m_cNameFontName,
                    m_MapParameters.LineMapCfg.ThisCfg.m_iNameFontSize);

                m_pFun.m_fontSize = m_MapParameters.Canvas.MeasureString(m_cMapName, m_pFun.m_font);
                // Centres the title horizontally over the inner box, using the width measured with
                // the name font.
                x = (int)((m_MapParameters.iInnerLeft + m_MapParameters.iInnerRight) / 2 - m_pFun.m_fontSize.Width / 2);
                if (ToCanvas)
                    m_pFun.TextOutA(m_MapParameters.Canvas, x, y, m_cMapName);
                else
                    m_DXFR14Form.TextToDxf(x, m_MapParameters.iHeight - y, 12, m_cMapName);
            }
            m_MapParameters.iPointNo = pn;
            // The string arguments are label words passed to the shared note routine. 1000 is
            // passed as given.
            m_pFun.DrawingSetSettlemenNote(ToCanvas, m_iDrawDirection, m_MapParameters, m_iMapType, "高", "水位", "变化", "", 1000);
        }
        /// <summary>
        /// Builds m_cMapName from the name style, the map type and the period range. For example,
        /// map type 4, speed type 1 and no design line with two labelled curves give the curve part
        /// "水位变化速度(本期)线组合", followed by "(3-9期)" when periods 3 to 9 are selected.
        /// </summary>
        protected virtual void GetSettlementMapName(int pn)
        {
            int s1, s2;
            String needpartcolor = "";
            String CurrentPointName;

            String whatmean = "(平均)";

            if (m_MapParameters.LineMapCfg.ThisCfg.m_iSpeedType == 1) whatmean = "(本期)";
            //---------------------------------------------------   
            s1 = comboBox3.SelectedIndex + 1;
            s2 = comboBox4.SelectedIndex + 1;
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bDegsinMap)
            {
                needpartcolor = "监测线";
            }
            else needpartcolor = "线";
            // Joins the building name held in the shared message with the current layer's name,
            // separated by a dash.
            CurrentPointName = m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuilding.ThisData.BuildingName) + "-"
                + m_pFun.FromBytesToString(m_cCurrentBuilding.ThisData.BuildingName);
            switch (m_iMapType)
            {
                case 3:
                    needpartcolor = "水位变化过程" + needpartcolor;
                    if (pn != 1) needpartcolor += "组合";
                    break;
                case 4:
                    needpartcolor = "水位变化速度" + whatmean + needpartcolor;
                    if (pn != 1) needpartcolor += "组合";
                    break;
                case 5:
                    needpartcolor = "测点水位变化速度" + whatmean + needpartcolor;
                    break;
                case 6:
                    needpartcolor = "平均水位变化速度" + whatmean + needpartcolor;

                    break;

            }
            // Only the single-point map (type 5) adds the point name. It has six name styles; the
            // other maps handle styles 0 to 3, and any other style leaves m_cMapName as it was.
            if (m_iMapType == 5)
            {
                switch (m_MapParameters.LineMapCfg.ThisCfg.m_iMapNameType)
                {
                    case 0: m_cMapName = m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "-"
                        + CurrentPointName + "-" + m_pFun.FromBytesToString(m_cCurrentPoint.ThisData.PointsName1)
                        + "-" + needpartcolor + "(" + s1.ToString() + "-" + s2.ToString() + "期)";

                        break;

                    case 1: m_cMapName = "[" + m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "]-"
                        + "[" + CurrentPointName + "]-" + "[" + m_pFun.FromBytesToString(m_cCurrentPoint.ThisData.PointsName1)
                        + "]-" + needpartcolor + "(" + s1.ToString() + "-" + s2.ToString() + "期)";

                        break;

                    case 2: m_cMapName = CurrentPointName + "-" + m_pFun.FromBytesToString(m_cCurrentPoint.ThisData.PointsName1)
                        + "-" + needpartcolor + "(" + s1.ToString() + "-" + s2.ToString() + "期)";

                        break;

                    case 3: m_cMapName = "[" + CurrentPointName + "]-[" + m_pFun.FromBytesToString(m_cCurrentPoint.ThisData.PointsName1)
                        + "]-" + needpartcolor + "(" + s1.ToString() + "-" + s2.ToString() + "期)";

                        break;

                    case 4: m_cMapName = m_pFun.FromBytesToString(m_cCurrentPoint.ThisData.PointsName1)
                        + "-" + needpartcolor + "(" + s1.ToString() + "-" + s2.ToString() + "期)";

                        break;

                    case 5: m_cMapName = "[" + m_pFun.FromBytesToString(m_cCurrentPoint.ThisData.PointsName1)
                        + "]-" + needpartcolor + "(" + s1.ToString() + "-" + s2.ToString() + "期)";

                        break;
                }

            }
            else
            {
                switch (m_MapParameters.LineMapCfg.ThisCfg.m_iMapNameType)
                {
                    case 0: m_cMapName = m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "-"
                        + CurrentPointName + "-" + needpartcolor + "(" + s1.ToString() + "-" + s2.ToString() + "期)";

                        break;

                    case 1: m_cMapName = "[" + m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "]-"
                        + "[" + CurrentPointName + "]-" + needpartcolor + "(" + s1.ToString() + "-" + s2.ToString() + "期)";

                        break;

                    case 2: m_cMapName = CurrentPointName + "-" + needpartcolor + "(" + s1.ToString() + "-" + s2.ToString() + "期)";

                        break;

                    case 3: m_cMapName = "[" + CurrentPointName + "]-" + needpartcolor + "(" + s1.ToString() + "-" + s2.ToString() + "期)";

                        break;
                }

            }
        }
        /// <summary>
        /// Draws a leader line and a name for each labelled curve, either on the canvas or into the
        /// DXF form. Each curve keeps its own leader from (Fromdays, FromV) to (Todays, ToV) in day
        /// and value units, so labels stay put while the view is panned or zoomed.
        /// </summary>
        protected void DrawingSetSettlemenPointNames(bool ToCanvas)
        {
            int x1, y1, x2, y2, xft, r;
            int textleft = 0;
            int loadstop = 0;
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine && m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                loadstop = (int)((m_MapParameters.iMaxT - m_MapParameters.iMinT) * m_MapParameters.fDrawingScaleT);
            double fth2;
            int iday0;
            double fth;
            bool strth;
            TSettlementPointData pb;
            //开始绘图
            for (TMassPointsData mpd = m_pTMassPointData.MNext; mpd != null; mpd = mpd.MNext)
            {
                if (mpd.drawname)
                {
                    m_pFun.m_pen.Color = mpd.cl;

                    // A leader that is zero at both ends has not been placed yet. It is anchored
                    // at the first data point on or after the end date, or at the last point if
                    // none qualifies, so it starts as a zero-length line.
                    if (mpd.Fromdays == mpd.Todays && mpd.Fromdays == 0)
                    {
                        pb = mpd.PNext;
                        pb = pb.Next;
                        
                        // The loop stops on the last node, so pb never becomes null here. This
                        // relies on the list having at least one data node.
                        for (; pb.Next != null; pb = pb.Next)
                        {
                            if (m_pFun.TwoDoublesCmp(pb.ThisData.ymdhm, m_pFun.GetymdhmDouble(m_MapParameters.iToDay), 0.5) >= 0)
                            {
                                break;
                            }
                        }
                        mpd.Todays = mpd.Fromdays = pb.ThisData.Days;
                        mpd.ToV = mpd.FromV = pb.ThisData.H;
                    }
                    pb = mpd.PNext;
                    strth = m_pFun.GetTheStartH0(pb, m_MapParameters);
                    pb = m_pFun.GetFirstPoint(pb, m_MapParameters.TimesDate.Next, m_MapParameters);
                    if (pb != null && strth)//该 Pb 不是原毛 Pb 而是下一个有毫毛数据的 Pb
                    {

                        iday0 = m_MapParameters.iDay0;

                        // The loads line uses the T scale. In loads-only mode its axis runs
                        // downward from the inner top, offset by −iMinT. Water-level curves use
                        // the H scale, measured up from the inner bottom relative to the start
                        // value fh0 plus iMinH.
                        if (mpd.PointName == "荷载线")
                        {
                            fth2 = m_MapParameters.fDrawingScaleT;
                            if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly) fth = -m_MapParameters.iMinT; else fth = pb.ThisData.H;
                        }
                        else
                        {
                            fth2 = m_MapParameters.fDrawingScaleH;
                            fth = m_MapParameters.fh0 + m_MapParameters.iMinH;
                        }

                        if (mpd.PointName == "荷载线" && m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                        {
                            x1 = (int)(m_MapParameters.iInnerLeft + (mpd.Fromdays - iday0) * m_MapParameters.fDrawingScaleD);
                            y1 = (int)(m_MapParameters.iInnerTop + (mpd.FromV - fth) * fth2);
                            x2 = (int)(m_MapParameters.iInnerLeft + (mpd.Todays - iday0) * m_MapParameters.fDrawingScaleD);
                            y2 = (int)(m_MapParameters.iInnerTop + (mpd.ToV - fth) * fth2);
                        }
                        else
                        {

                            x1 = (int)(m_MapParameters.iInnerLeft + (mpd.Fromdays - iday0) * m_MapParameters.fDrawingScaleD);
                            y1 = (int)(m_MapParameters.iInnerBottom - (mpd.FromV - fth) * fth2);
                            x2 = (int)(m_MapParameters.iInnerLeft + (mpd.Todays - iday0) * m_MapParameters.fDrawingScaleD);
                            y2 = (int)(m_MapParameters.iInnerBottom - (mpd.ToV - fth) * fth2);
                        }


                        m_pFun.m_fontSize = m_MapParameters.Canvas.MeasureString(mpd.PointName, m_pFun.m_font);

                        // The name is placed beyond the leader's end. If the leader points left,
                        // the name shifts left by its width; if it points up, it shifts up by its
                        // height.
                        if (x1 > x2) textleft = (int)(m_pFun.m_fontSize.Width); else textleft = 0;
                        if (y2 < y1) xft = (int)(m_pFun.m_fontSize.Height); else xft = 0;
                        // Draws only when both ends lie within the inner box, with a 5-pixel
                        // margin. In loads-only mode the top limit is extended by the height of
                        // the loads band.
                        if (x1 > m_MapParameters.iInnerLeft - 5 && x1 < m_MapParameters.iInnerRight + 5
                            && x2 > m_MapParameters.iInnerLeft - 5 && x2 < m_MapParameters.iInnerRight + 5
                            && y1 > m_MapParameters.iInnerTop - loadstop - 5 && y1 < m_MapParameters.iInnerBottom + 5
                            && y2 > m_MapParameters.iInnerTop - loadstop - 5 && y2 < m_MapParameters.iInnerBottom + 5)//垂直裁剪
                        {
                            if (ToCanvas)
                            {
                                m_pFun.MoveTo(x1, y1);
                                m_pFun.LineTo(m_MapParameters.Canvas, x2, y2);
                                m_pFun.TextOutA(m_MapParameters.Canvas, x2 - textleft, y2 - xft, mpd.PointName);
                            }
                            else
                            {
                                r = m_pFun.GetDXFColor(mpd.cl);
                                m_pFun.DrawingALineToDxf(m_MapParameters.DXFR14Form, m_MapParameters.iHeight, r, x1, y1, x2, y2);
                                m_DXFR14Form.TextToDxf(x2 - textleft, m_MapParameters.iHeight - (y2 - xft), 8, mpd.PointName);
                            }
                        }
                        else
                        {
                            // A leader that falls outside the box is reset to zero, so the next
                            // paint anchors it again at the end date.
                            mpd.Todays = mpd.Fromdays = 0;
                            mpd.ToV = mpd.FromV = 0;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Draws the loads line over the chart and labels it at the right edge. The loads list is
        /// built on first use. The H scale and iMinH are swapped for the T values while the shared
        /// line routine runs, so loads land on their own axis, and both are restored afterwards.
        /// </summary>
        protected void DrawingLoadsLineInSettlementMap(bool ToCanvas)
        {
            int ix;
            double fth = 0, fy;
            double fofset;
            double fth4, fth5, fth6;
            //
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly) fofset = -1; else fofset = 1;
            if (m_MLoadsData.PNext == null) SetLoads(fofset);
            if (!m_pFun.GetTheStartH0(m_MLoadsData.PNext, m_MapParameters)) return;
            fy = m_MapParameters.fh0;
            //    
            double lday = m_pFun.GetymdhmDouble(m_MapParameters.iFromDay);
            double rday = m_pFun.GetymdhmDouble(m_MapParameters.iToDay);
            fth5 = -100;
            // Within the date range, fth5 keeps the first loads value and fth keeps the last H
            // value. −100 marks "no value seen yet".
            for (TSettlementPointData pt = m_MLoadsData.PNext.Next; pt != null; pt = pt.Next)
            {
                if (
                    (m_pFun.TwoDoublesCmp(pt.ThisData.ymdhm, lday, 0.5) >= 0)
                    && (m_pFun.TwoDoublesCmp(pt.ThisData.ymdhm, rday, 0.5) <= 0)
                    )
                {
                    if (fth5 == -100) fth5 = pt.ThisData.Loads;
                    fth = pt.ThisData.H;
                }

            }
            // When the T range is flat there is nothing to scale, so the line is skipped and only
            // the base label is written.
            if (Math.Abs(m_MapParameters.iMaxT - m_MapParameters.iMinT) < 0.001) //如果坐标都在同一高度上!
            {
                fth5 = m_MapParameters.iMinT;
            }
            else
            {
                m_MLoadsData.drawname = true;
                fth4 = m_MapParameters.fDrawingScaleH;
                fth6 = m_MapParameters.iMinH;
                // Setting iMinH to the base loads value minus fy makes the drawing routine's H
                // offset line up with the loads base, because that routine measures values against
                // fh0 plus iMinH.
                if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                    m_MapParameters.iMinH = -m_MapParameters.iMinT - fy;
                else
                    m_MapParameters.iMinH = fth5 - fy;
                m_MapParameters.fDrawingScaleH = m_MapParameters.fDrawingScaleT;

                if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                    m_pFun.DrawingSettlementPointDataLines(
                        ToCanvas,
                        0,
                        m_MapParameters.LineMapCfg.ThisCfg.m_iLoadsLineType,
                        m_MLoadsData.cl,
                        m_MLoadsData.PNext,
                        m_MapParameters);
                else
                    m_pFun.DrawingSettlementPointDataLines(
                        ToCanvas,
                        1,
                        m_MapParameters.LineMapCfg.ThisCfg.m_iLoadsLineType,
                        m_MLoadsData.cl,
                        m_MLoadsData.PNext,
                        m_MapParameters);

                m_MapParameters.fDrawingScaleH = fth4;
                m_MapParameters.iMinH = fth6;
                if (!m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                {
                    m_pFun.m_font = new Font(m_pFun.FromBytesToString(m_MapParameters.LineMapCfg.ThisCfg.m_cOtherFontName),
                        (float)m_MapParameters.LineMapCfg.ThisCfg.m_iOtherFontSize);
                    String str2 = m_pFun.MyFloatToStr00(fofset * fth, 1, m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteTDot);
                    // Puts the last value beside the curve end. For example, with inner bottom
                    // 500, fth 12, fth5 2, T scale 10 and note height 14, the text top is at 500 −
                    // 100 − 7 = 393.
                    ix = (int)(m_MapParameters.iInnerBottom - (fth - fth5) * m_MapParameters.fDrawingScaleT - m_MapParameters.iNoteFontHeight / 2);
                    if (ToCanvas)
                        m_pFun.TextOutA(m_MapParameters.Canvas, m_MapParameters.iInnerRight + 3, ix, str2);
                    else
                        m_DXFR14Form.TextToDxf(m_MapParameters.iInnerRight + 3, m_MapParameters.iHeight - ix, 8, str2);

                }

            }
            // Outside loads-only mode, the base loads value is written at the plot bottom with the
            // unit label below it.
            if (!m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
            {
                String str = m_pFun.MyFloatToStr00(fofset * fth5, 1, m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteTDot);
                ix = m_MapParameters.iInnerBottom - m_MapParameters.iNoteFontHeight / 2;
                if (ToCanvas)
                    m_pFun.TextOutA(m_MapParameters.Canvas, m_MapParameters.iInnerRight + 3, ix, str);
                else
                    m_DXFR14Form.TextToDxf(m_MapParameters.iInnerRight + 3, m_MapParameters.iHeight - ix, 8, str);


                ix = m_MapParameters.iInnerBottom + m_MapParameters.iNoteFontHeight / 2;

                if (ToCanvas)
                    m_pFun.TextOutA(m_MapParameters.Canvas, m_MapParameters.iInnerRight + 3, ix, "(荷载数)");
                else
                    m_DXFR14Form.TextToDxf(m_MapParameters.iInnerRight + 3, m_MapParameters.iHeight - ix, 8, "(荷载数)");
            }
        }
        /// <summary>
        /// Draws each water-level curve in its own colour. The loop stops at the loads-line entry,
        /// which PreLoadsPointer appends after the water-level curves.
        /// </summary>
        protected void DrawingSettlementLine(bool ToCanvas)
        {

            for (TMassPointsData mpd = m_pTMassPointData.MNext; mpd != null; mpd = mpd.MNext)
            {
                if (mpd.PointName == "荷载线") break;
                m_pFun.m_pen.Color = mpd.cl;
                m_pFun.DrawingSettlementPointDataLines(
                    ToCanvas,
                    m_iDrawDirection,
                    m_MapParameters.LineMapCfg.ThisCfg.m_iSettlementLineType,
                    mpd.cl,
                    mpd.PNext,
                    m_MapParameters);
            }
        }
        /// <summary>
        /// Draws point marks for each water-level curve when marks are enabled. n stays −1 for
        /// single-curve maps; with more than one curve, it counts 0, 1, 2 and so on, and the helper
        /// receives it with the mark type.
        /// </summary>
        protected void DrawingPointMarks(bool ToCanvas)
        {
            TMassPointsData mpd;

            int n = -1;

            if (m_MapParameters.LineMapCfg.ThisCfg.m_bPointMarks)
            {
                mpd = m_pTMassPointData.MNext;
                for (; mpd != null; mpd = mpd.MNext)
                {
                    if (mpd.PointName == "荷载线") break;
                    m_pFun.m_pen.Color = mpd.cl;
                    if (m_iDrawMarkExamples > 1) n++;
                    m_pFun.DrawingPointMarks(ToCanvas, m_iDrawDirection, mpd.MarkType, n, mpd.PointName, mpd.PNext, m_MapParameters);

                }

            }

        }
        /// <summary>
        /// Derives the inner box in map pixels from the margins and scales, and then pushes the
        /// scales back into the shared message. For example, a left margin of 60, a day scale of 3
        /// and a maximum map width of 200 give an inner right of 660.
        /// </summary>
        protected void SetMapForm()
        {
            m_pFun.SetMapParameters(m_pCommonMessage, m_MapParameters);
            // In loads-only mode, the loads band is stacked above the plot, so the inner top moves
            // down by the band's height.
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine && m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                m_MapParameters.iMapInnerTop = (int)(m_pCommonMessage.fTopMargin + m_MapParameters.fDrawingScaleT * (m_MapParameters.iMaxT - m_MapParameters.iMinT));
            else m_MapParameters.iMapInnerTop = (int)m_pCommonMessage.fTopMargin;
            m_MapParameters.iMapInnerBottom = (int)(m_MapParameters.iMapInnerTop +
                m_MapParameters.fDrawingScaleH * (m_MapParameters.iMaxH - m_MapParameters.iMinH) +
                m_pCommonMessage.fMaxMapHeight);
            m_MapParameters.iMapInnerLeft = (int)m_pCommonMessage.fLeftMargin;
            m_MapParameters.iMapInnerRight = (int)(m_MapParameters.iMapInnerLeft +
                m_MapParameters.fDrawingScaleD * m_pCommonMessage.fMaxMapWidth);

            m_pCommonMessage.fMapScale = m_MapParameters.fDrawingScaleD;
            m_pCommonMessage.fHScale = m_MapParameters.fDrawingScaleH;
            m_pCommonMessage.fTScale = m_MapParameters.fDrawingScaleT;
            m_pFun.FromScaleSetSize(m_pCommonMessage);
        }
        /// <summary>
        /// Resets the H, T and speed ranges to the ±999999 sentinels, so the first value found
        /// replaces them. It then gathers the ranges of every water-level curve and rounds them to
        /// grid steps. When the loads line is on, it also builds the loads data and sets the loads
        /// range.
        /// </summary>
        protected void GetMaxMinHandDays()
        {
            m_MapParameters.iMaxH = -999999;
            m_MapParameters.iMinH = 999999;

            m_MapParameters.iMaxT = -999999;
            m_MapParameters.iMinT = 999999;

            m_MapParameters.iMaxS = -999999;
            m_MapParameters.iMinS = 999999;

            // With the design line on, the speed range is seeded with the layer's design speed,
            // divided by 144000 and multiplied by the speed factor, so the range always covers it.
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bDegsinMap)
            {
                m_MapParameters.iMaxS = m_cCurrentBuilding.ThisData.MaxSettlementSpeed / 144000 * m_MapParameters.fSpeedEcof;
                m_MapParameters.iMinS = m_MapParameters.iMaxS;
            }

            for (TMassPointsData mpd = m_pTMassPointData.MNext; mpd != null; mpd = mpd.MNext)
            {
                if (mpd.PointName != "荷载线") m_pFun.GetMaxMinHAndDays(mpd.PNext, m_MapParameters);
            }
            m_pFun.IntToGridMaxMinHTS(m_MapParameters, m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteHUnit);
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine)
            {
                if (m_MLoadsData.PNext == null)
                {
                    if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                        SetLoads(-1);
                    else
                        SetLoads(1);
                }

                if (m_MapParameters.LineMapCfg.ThisCfg.m_bDegsinMap)
                {

                    // With the design line on, the T range is seeded with the layer count, so the
                    // loads axis covers it.
                    m_MapParameters.iMaxT = m_cCurrentBuilding.ThisData.Layers;
                    m_MapParameters.iMinT = m_cCurrentBuilding.ThisData.Layers;
                }

                GetMaxMinT(m_MLoadsData.PNext, m_MapParameters);

            }

        }
        /// <summary>
        /// Builds the loads-line point list in m_MLoadsData, multiplying every value by fCof (−1 in
        /// loads-only mode). Mean mode averages the loads of all curves per period; otherwise the
        /// list is copied from the curve named in comboBox1. drawname is false while the list is
        /// built and true at the end, except after the early return.
        /// </summary>
        private void SetLoads(double fCof)
        {
            int iday = 0;
            int ix;
            double fch;
            TSettlementPointData pt, pt2;
            TMassPointsData mp;

            TTimesDate td;
            //先处理时间问题
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bMeanLoadsValue)
            {
                m_MLoadsData.drawname = false;
                m_MLoadsData.PNext = new TSettlementPointData();
                pt2 = m_MLoadsData.PNext;
                pt2.Next = null;
                // For each period of the layer, the loads of each curve with a point at that time
                // (within 0.5 in ymdhm) are averaged. For example, loads of 4 and 6 give 5, stored
                // as −5 when fCof is −1. Days is taken from the last curve that matched, and
                // periods with no match are skipped.
                for (td = m_cCurrentBuilding.BuildingTimesDate.Next; td != null; td = td.Next)
                {
                    ix = 0;
                    fch = 0;
                    mp = m_pTMassPointData.MNext;
                    for (; mp != null; mp = mp.MNext)
                    {
                        if (mp.PointName != "荷载线")
                        {
                            pt = mp.PNext;
                            pt = pt.Next;
                            for (; pt != null; pt = pt.Next)
                            {
                                if (m_pFun.TwoDoublesCmp(pt.ThisData.ymdhm, td.ThisTD.ymdhm, 0.5) == 0)
                                {
                                    ix++;
                                    fch += pt.ThisData.Loads;
                                    iday = pt.ThisData.Days;
                                    break;
                                }
                            }
                        }
                    }
                    if (ix != 0)
                    {
                        fch = fch / ix;
                        pt2.Next = new TSettlementPointData();
                        pt2 = pt2.Next;
                        pt2.Next = null;
                        pt2.ThisData.Year = td.ThisTD.Year;
                        pt2.ThisData.Month = td.ThisTD.Month;
                        pt2.ThisData.Day = td.ThisTD.Day;
                        pt2.ThisData.cHour = td.ThisTD.cHour;
                        pt2.ThisData.cMinute = td.ThisTD.cMinute;
                        pt2.ThisData.ymdhm = td.ThisTD.ymdhm;
                        pt2.ThisData.TimesN = td.ThisTD.TimesN;
                        pt2.ThisData.Days = iday;
                        pt2.ThisData.H = fCof * fch;
                        pt2.ThisData.Loads = fCof * fch;

                    }
                }
            }
            else
            {
                pt = null;
                m_MLoadsData.drawname = false;
                mp = m_pTMassPointData.MNext;
                for (; mp != null; mp = mp.MNext)
                {
                    // The last curve whose name equals the combo text wins. If none matches, the
                    // method returns and leaves PNext null.
                    if (mp.PointName == comboBox1.Text) pt = mp.PNext;

                }
                if (pt == null) return;
                m_MLoadsData.PNext = new TSettlementPointData();
                pt2 = m_MLoadsData.PNext;
                pt2.Next = null;
                // The header node takes only the date fields of the source header. H and Loads are
                // filled from the following nodes.
                pt2.ThisData.Year = pt.ThisData.Year;
                pt2.ThisData.Month = pt.ThisData.Month;
                pt2.ThisData.Day = pt.ThisData.Day;
                pt2.ThisData.cHour = pt.ThisData.cHour;
                pt2.ThisData.cMinute = pt.ThisData.cMinute;
                pt2.ThisData.Days = pt.ThisData.Days;
                pt2.ThisData.ymdhm = pt.ThisData.ymdhm;
                pt2.ThisData.TimesN = pt.ThisData.TimesN;


                pt = pt.Next;
                for (; pt != null; pt = pt.Next)
                {


                    pt2.Next = new TSettlementPointData();

                    pt2 = pt2.Next;
                    pt2.Next = null;
                    pt2.ThisData.Year = pt.ThisData.Year;
                    pt2.ThisData.Month = pt.ThisData.Month;
                    pt2.ThisData.Day = pt.ThisData.Day;
                    pt2.ThisData.cHour = pt.ThisData.cHour;
                    pt2.ThisData.cMinute = pt.ThisData.cMinute;
                    pt2.ThisData.Days = pt.ThisData.Days;
                    pt2.ThisData.H = fCof * pt.ThisData.Loads;
                    pt2.ThisData.Loads = fCof * pt.ThisData.Loads;
                    pt2.ThisData.ymdhm = pt.ThisData.ymdhm;
                    pt2.ThisData.TimesN = pt.ThisData.TimesN;

                }

            }
            m_MLoadsData.drawname = true;


        }
        /// <summary>
        /// Finds the loads range within the selected dates and rounds it outward to the loads note
        /// interval, writing iMaxT and iMinT. If no start value is found, it falls back to the
        /// range from 0 to the layer count.
        /// </summary>
        private void GetMaxMinT(TSettlementPointData pPointData, TMapParameters MapPs)
        {
            TSettlementPointData pd;
            int tintever;
            double ym1, ym2, t1, t2, fch;
            bool strht, endht;
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly) fch = -1;
            else fch = 1;
            // The scan starts from the current iMaxT and iMinT, so values already seeded (such as
            // the layer count) can only widen the range.
            t1 = MapPs.iMaxT;
            t2 = MapPs.iMinT;
            strht = endht = false;
            if (m_pFun.GetTheStartH0(pPointData, MapPs))
            {
                pd = m_pFun.GetFirstPoint(pPointData, MapPs.TimesDate.Next, MapPs);
                ym1 = m_pFun.GetymdhmDouble(MapPs.iFromDay);
                ym2 = m_pFun.GetymdhmDouble(MapPs.iToDay);
                for (; pd != null; pd = pd.Next)
                {
                    if (
                        (m_pFun.TwoDoublesCmp(pd.ThisData.ymdhm, ym1, 0.5) >= 0)
                        && (m_pFun.TwoDoublesCmp(pd.ThisData.ymdhm, ym2, 0.5) <= 0)
                        )
                    {


                        if (fch * pd.ThisData.Loads > t1)
                        {
                            t1 = fch * pd.ThisData.Loads;
                            endht = true;
                        }
                        if (fch * pd.ThisData.Loads < t2)
                        {
                            t2 = fch * pd.ThisData.Loads;
                            strht = true;
                        }
                    }
                }
            }
            else
            {
                t1 = m_cCurrentBuilding.ThisData.Layers;
                t2 = 0;
                endht = true;
                strht = true;
            }

            if (endht)
            {
                // Rounds away from zero on the outer side. With an interval of 5: a maximum of 12
                // gives 15, a maximum of −12 gives −10, a minimum of −12 gives −15, and a minimum
                // of 7 gives 5.
                tintever = (int)(Math.Abs(t1) / MapPs.LineMapCfg.ThisCfg.m_iMapNoteTIntever);
                if (Math.Abs(t1) < 0.0001) MapPs.iMaxT = 0;
                else if (t1 > 0) MapPs.iMaxT = (tintever + 1) * MapPs.LineMapCfg.ThisCfg.m_iMapNoteTIntever;
                else MapPs.iMaxT = -tintever * MapPs.LineMapCfg.ThisCfg.m_iMapNoteTIntever;
            }
            if (strht)
            {
                tintever = (int)(Math.Abs(t2) / MapPs.LineMapCfg.ThisCfg.m_iMapNoteTIntever);
                if (Math.Abs(t2) < 0.0001) MapPs.iMinT = 0;
                else if (t2 > 0) MapPs.iMinT = tintever * MapPs.LineMapCfg.ThisCfg.m_iMapNoteTIntever;
                else MapPs.iMinT = -(tintever + 1) * MapPs.LineMapCfg.ThisCfg.m_iMapNoteTIntever;
            }
            // A range that collapses to a single value is widened to run from 0 to one interval,
            // so the T scale never divides by zero.
            if (endht || strht) if (Math.Abs(MapPs.iMaxT - MapPs.iMinT) < 0.00001)
                {
                    MapPs.iMaxT = MapPs.LineMapCfg.ThisCfg.m_iMapNoteTIntever;
                    MapPs.iMinT = 0;
                }



        }
        /// <summary>
        /// For each water-level curve, the helper fills the TMap notes with that curve's extremes:
        /// level change, last-period change and both speeds. The largest absolute value of each is
        /// kept across curves and written back. This also sets drawname on every water-level curve,
        /// so labels are shown on each pass.
        /// </summary>
        private void CalCulateSettlementNotesMassSW()
        {
            TMassPointsData mpd;
            TMapNotes maxH, maxHt, maxHs, maxHst;
            maxH = new TMapNotes();
            maxHs = new TMapNotes();
            maxHt = new TMapNotes();
            maxHst = new TMapNotes();
            m_pFun.SetAMapNotes(maxH, 0, 0, " ", null, 0);
            m_pFun.SetAMapNotes(maxHs, 0, 0, " ", null, 0);
            m_pFun.SetAMapNotes(maxHt, 0, 0, " ", null, 0);
            m_pFun.SetAMapNotes(maxHst, 0, 0, " ", null, 0);
            m_pFun.ResetSettlementNotes(m_MapParameters);
            //获取最大水位变化量与最大上次丰水位变化量
            mpd = m_pTMassPointData.MNext;
            for (; mpd != null; mpd = mpd.MNext)
            {
                if (mpd.PointName != "荷载线")
                {
                    mpd.drawname = true;
                    if (m_pFun.CalCulateSettlementNotesSW(mpd.PNext, m_MapParameters, mpd.PointName))
                    {
                        if (Math.Abs(m_MapParameters.TMap_H.fValue) > Math.Abs(maxH.fValue)) m_pFun.SetAMapNotes(maxH, m_MapParameters.TMap_H);
                        if (Math.Abs(m_MapParameters.TMap_LastTimesH.fValue) > Math.Abs(maxHt.fValue)) m_pFun.SetAMapNotes(maxHt, m_MapParameters.TMap_LastTimesH);
                        if (Math.Abs(m_MapParameters.TMap_HSpeed.fValue) > Math.Abs(maxHs.fValue)) m_pFun.SetAMapNotes(maxHs, m_MapParameters.TMap_HSpeed);
                        if (Math.Abs(m_MapParameters.TMap_LastTimesHSpeed.fValue) > Math.Abs(maxHst.fValue)) m_pFun.SetAMapNotes(maxHst, m_MapParameters.TMap_LastTimesHSpeed);
                    }
                }
            }
            //以测点为单位，检索最大值
            if (maxH.iTimes != 0) m_pFun.SetAMapNotes(m_MapParameters.TMap_H, maxH);
            //
            if (maxHt.iTimes != 0) m_pFun.SetAMapNotes(m_MapParameters.TMap_LastTimesH, maxHt);
            //
            if (maxHs.iTimes != 0) m_pFun.SetAMapNotes(m_MapParameters.TMap_HSpeed, maxHs);
            //
            if (maxHst.iTimes != 0) m_pFun.SetAMapNotes(m_MapParameters.TMap_LastTimesHSpeed, maxHst);
        }
        /// <summary>
        /// Lets the helper work out each water-level curve's day numbers and the speed of each
        /// period. The loop stops at the loads-line entry.
        /// </summary>
        protected void CalCulateDays()
        {
            for (TMassPointsData mpd = m_pTMassPointData.MNext; mpd != null; mpd = mpd.MNext)
            {
                if (mpd.PointName == "荷载线") break;
                m_pFun.CalCulateDays(mpd.PNext, m_MapParameters);
            }//计算日期
        }
        /// <summary>
        /// Copies the layer's periods, timing and limits into the drawing parameters, and fetches
        /// the line-map configuration for this map type. The configuration is shared through
        /// m_pSysconfig, so the colour and period edits made here change it directly.
        /// </summary>
        protected virtual void SetMapCfgs()
        {
            m_MapParameters.TimesDate = m_cCurrentBuilding.BuildingTimesDate;
            m_MapParameters.LineMapCfg = m_pFun.GetALineMapCfg(m_pSysconfig, 15, m_iMapType);
            m_MapParameters.iDaysOfPerTime = m_cCurrentBuilding.ThisData.DaysOfPerTime;
            m_MapParameters.cUnitDaysOfPerTime = m_cCurrentBuilding.ThisData.cUnitDaysOfPerTime;
            m_MapParameters.iMeasureTimes = m_cCurrentBuilding.ThisData.MeasureTimes;
            m_MapParameters.fMaxSettlement = m_cCurrentBuilding.ThisData.MaxSettlement;//
            m_MapParameters.cPartLineNotes = m_pFun.FromBytesToString(m_cCurrentBuilding.ThisData.PartLineNotes);
        }
        /// <summary>
        /// Appends the loads-line entry at the tail of the curve chain, with a null data list, and
        /// adds its name to comboBox1 so its colour can be chosen. There must already be at least
        /// one curve; the loaders call this only after checking.
        /// </summary>
        protected void PreLoadsPointer()
        {
            TMassPointsData mp = m_pTMassPointData.MNext;
            for (; mp.MNext != null;mp=mp.MNext )
            {

            }
            
            mp.MNext = new TMassPointsData();
            mp = mp.MNext;
            mp.PNext = null;
            mp.MNext = null;
            mp.PointName = "荷载线";
            mp.drawname = true;
            mp.Fromdays = mp.Todays = 0;
            mp.cl = m_MapParameters.LineMapCfg.ThisCfg.m_cLoadsLineColor;
            m_MLoadsData = mp;
            comboBox1.Items.Add("荷载线");
        }
        /// <summary>
        /// Builds one curve for each point node under the layer node whose Checked value is 7.
        /// Curves without data are dropped, the curve names fill comboBox1, and the loads entry is
        /// added when it is enabled. It returns false, after closing the form, when no curve is
        /// left.
        /// </summary>
        protected virtual bool LoadPointFile()
        {
            int cmarktype = 0;
            int n, i;
            TSettlementPointData xtd;
            TMassPointsData mp, mp2;
            SettlementPoints sp;
            PointsDataDetail pdg = new PointsDataDetail();
            TreeNode tn = m_cTCBNode;
            m_pTMassPointData = new TMassPointsData();
            mp = m_pTMassPointData; mp.PNext = null; mp.MNext = null;
            cmarktype = 0;
            i = 0;
            // Colours start at the configured line colour's position in the 20-colour table, or at
            // 0 if that colour is not in it, and wrap around. Mark types cycle through 0 to 20.
            for (; i < 20; i++)
            {
                if (m_pFun.m_fColors[i] == m_MapParameters.LineMapCfg.ThisCfg.m_cSettlementLineColor) break;
            }
            if (i == 20) i = 0;
            tn = m_cTCBNode;
            tn = tn.FirstNode;
            for (; tn != null; tn = tn.NextNode)
            {
                sp = (SettlementPoints)tn.Tag;
                if (sp.ThisData.Checked == 7)
                {
                    mp.MNext = new TMassPointsData();
                    mp = mp.MNext; mp.PNext = null; mp.MNext = null;
                    mp.PointName = m_pFun.FromBytesToString(sp.ThisData.PointsName1);
                    mp.drawname = true;
                    mp.MarkType = cmarktype;
                    cmarktype++;
                    cmarktype %= 21;
                    mp.Fromdays = mp.Todays = 0;
                    mp.cl = m_pFun.m_fColors[i];
                    i++;
                    i %= 20;
                    mp.PNext = new TSettlementPointData();
                    xtd = mp.PNext;
                    xtd.Next = null;

                    pdg = m_pFun.GetPointsDataDetail16(sp.PNext, m_cCurrentBuilding.BuildingTimesDate);
                    xtd.Next = m_pFun.FromDataDetailToTSettlementPointDataZCZL(pdg.Next, 2);
                    // The intermediate detail list is released as soon as it has been converted to
                    // plotting nodes.
                    pdg.Next = m_pFun.DeleteDataDetail(pdg.Next);

                }
            }
            ViewDataFile1.Text = "查看:" + m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuilding.ThisData.BuildingName) + "-" +
                m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuildingLayer.ThisData.BuildingName) + " 水位变化过程线组合图原始绘图数据";
            m_cDataFileName = m_pFun.GetFullName(
                m_pCommonMessage.CurrentProject,
                m_pCommonMessage.CurrentBuilding,
                m_cTCB, false);
            m_cDataFileName += "-水位变化组合图-绘图数据";
            mp = m_pTMassPointData;
            // Unlinks each curve whose list is missing or holds only its header. The cursor
            // advances only when nothing was removed, so runs of empty curves are all dropped.
            while (mp != null)
            {
                n = 0;
                if (mp.MNext != null)
                {
                    mp2 = mp.MNext;
                    xtd = mp2.PNext;
                    if (xtd == null)
                    {
                        mp.MNext = mp2.MNext;
                        n = 1;
                    }
                    else if (xtd.Next == null)
                    {
                        mp.MNext = mp2.MNext;
                        n = 1;
                    }
                }
                if (n == 0) mp = mp.MNext;
            }
            if (m_pTMassPointData.MNext == null) { Close(); return false; }
            //------------------------------
            comboBox1.Items.Clear();

            m_iDrawMarkExamples = 0;
            mp = m_pTMassPointData.MNext;
            for (; mp != null; mp = mp.MNext)
            {
                m_iDrawMarkExamples++;
                comboBox1.Items.Add(mp.PointName);
            }
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine) PreLoadsPointer();

            // Selecting index 0 raises comboBox1's handler, which sets the colour swatch (and
            // discards any loads list).
            comboBox1.SelectedIndex = 0;
            panel2.BackColor = m_pTMassPointData.MNext.cl;
            return true;
        }
        /// <summary>
        /// Loads the single point in m_cCurrentPoint as one curve with no label. It returns false
        /// when the point is missing or has no data; only the no-data case closes the form.
        /// </summary>
        protected virtual bool LoadPointData()
        {
            TSettlementPointData xtd;
            PointsDataDetail pdg = null;
            comboBox1.Items.Clear();
            m_pTMassPointData = new TMassPointsData();
            TMassPointsData mp = m_pTMassPointData;
            mp.PNext = null; mp.MNext = null;
            if (m_cCurrentPoint == null) return false;
            mp.MNext = new TMassPointsData();
            mp = mp.MNext; mp.PNext = null; mp.MNext = null;
            mp.PointName = m_pFun.FromBytesToString(m_cCurrentPoint.ThisData.PointsName1); mp.pSP = m_cCurrentPoint;
            mp.drawname = false; mp.MarkType = 0; mp.Fromdays = mp.Todays = 0;
            mp.cl = m_MapParameters.LineMapCfg.ThisCfg.m_cSettlementLineColor;
            mp.PNext = new TSettlementPointData();
            xtd = mp.PNext;
            xtd.Next = null;

            pdg = m_pFun.GetPointsDataDetail16(m_cCurrentPoint.PNext, m_cCurrentBuilding.BuildingTimesDate);
            xtd.Next = m_pFun.FromDataDetailToTSettlementPointDataZCZL(pdg.Next, 2);
            pdg.Next = m_pFun.DeleteDataDetail(pdg.Next);


            if (xtd.Next == null) { Close(); return false; }
            comboBox1.Items.Add(m_pFun.FromBytesToString(m_cCurrentPoint.ThisData.PointsName1));
            m_iDrawMarkExamples = 0;
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine) PreLoadsPointer();
            comboBox1.SelectedIndex = 0;
            ViewDataFile1.Text = "查看:水位测点 " + m_pFun.FromBytesToString(m_cCurrentPoint.ThisData.PointsName1) + " 水位变化速度线原始绘图数据";
            m_cDataFileName = m_pFun.GetFullName(
                m_pCommonMessage.CurrentProject,
                m_pCommonMessage.CurrentBuilding,
                m_cTCB, false);
            m_cDataFileName = m_cDataFileName + "-" + m_pFun.FromBytesToString(m_cCurrentPoint.ThisData.PointsName1) + "-水位变化速度线-绘图数据";
            return true;
        }
        /// <summary>
        /// Builds one curve holding the layer's mean values from the configured start period, and
        /// fills ShowInsertPForm with the helper's text report. The mean type in the shared
        /// configuration is set to 1 first.
        /// </summary>
        protected virtual bool GetOneBuildingsMean()
        {
            comboBox1.Items.Clear();
            m_pTMassPointData = new TMassPointsData();
            TMassPointsData mp = m_pTMassPointData;
            mp.PNext = null; mp.MNext = null;
            mp.MNext = new TMassPointsData();
            mp = mp.MNext;
            mp.PNext = null; mp.MNext = null;
            mp.PointName = m_pFun.FromBytesToString(m_cCurrentBuilding.ThisData.BuildingName);
            mp.drawname = false; mp.MarkType = 0; mp.Fromdays = mp.Todays = 0;
            mp.cl = m_MapParameters.LineMapCfg.ThisCfg.m_cSettlementLineColor;
            mp.PNext = new TSettlementPointData();
            TSettlementPointData xtd = mp.PNext;
            xtd.Next = null;

            if (ShowInsertPForm != null) ShowInsertPForm.Dispose();
            ShowInsertPForm = new TInformationForm();
            m_MapParameters.LineMapCfg.ThisCfg.m_iMeanType = 1;
            xtd.Next = m_pFun.GetOneSectionMeanData(m_cCurrentBuilding,
                m_MapParameters.LineMapCfg.ThisCfg.m_iMeanType, m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime,
                false, 0, 0,
                ShowInsertPForm.richTextBox1, true);
            TSettlementPointData pd = xtd.Next;
            for (; pd != null; pd = pd.Next)
            {
                // Scales the mean results by the third unit factor. H is taken from Buffer, then
                // Buffer and Speed are cleared for the later speed swap.
                pd.ThisData.Height *= m_pFun.fUnitParameter[2];
                pd.ThisData.H = pd.ThisData.Buffer * m_pFun.fUnitParameter[2];
                pd.ThisData.ThisXY *= m_pFun.fUnitParameter[2];
                pd.ThisData.Buffer = 0;
                pd.ThisData.Speed = 0;
            }
            // The button caption is the second-to-last line of the report. The button becomes
            // visible only when mean data was produced.
            button1.Text = ShowInsertPForm.richTextBox1.Lines[ShowInsertPForm.richTextBox1.Lines.Length - 2];
            if (xtd.Next != null)
            {
                button1.Visible = true;
                //索引值归 0 (复原)
                xtd.Next.ThisData.Days = 0;
            }
            if (xtd.Next == null) { Close(); return false; }
            comboBox1.Items.Add(m_pFun.FromBytesToString(m_cCurrentBuilding.ThisData.BuildingName));
            m_iDrawMarkExamples = 0;
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine) PreLoadsPointer();
            comboBox1.SelectedIndex = 0;

            ViewDataFile1.Text = "查看:" + m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuilding.ThisData.BuildingName) + "-" +
                m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuildingLayer.ThisData.BuildingName) + " 平均水位变化速度线原始绘图数据";
            m_cDataFileName = m_pFun.GetFullName(
                m_pCommonMessage.CurrentProject,
                m_pCommonMessage.CurrentBuilding,
                m_cTCB, false);
            m_cDataFileName += "-平均水位变化速度线-绘图数据";
            return true;
        }
        /// <summary>
        /// ikey=0:水位存入缓冲区并换成速度; ikey=1:从缓冲区复原水位
        /// </summary>
        protected void SwpBuffer(int ikey)
        {
            // Each SwpBuffer(0) must be followed by SwpBuffer(1) before it is called again, or
            // Buffer will be overwritten with speeds and the levels lost. For example, H 12.5 with
            // a speed of 0.3 and a factor of 1000 becomes H 300, with Buffer holding 12.5.
            TSettlementPointData pd;
            TMassPointsData mp = m_pTMassPointData.MNext;
            for (; mp != null; mp = mp.MNext)
            {
                if (mp.PointName != "荷载线")
                {
                    pd = mp.PNext.Next;
                    for (; pd != null; pd = pd.Next)
                    {
                        if (ikey == 0)
                        {
                            pd.ThisData.Buffer = pd.ThisData.H;
                            pd.ThisData.H = pd.ThisData.Speed * m_MapParameters.fSpeedEcof;
                        }
                        else pd.ThisData.H = pd.ThisData.Buffer;
                    }
                }
            }
            // The fh0 start values of the note records are zeroed so that speed notes are measured
            // from zero.
            if (ikey == 0)
            {
                m_MapParameters.TMap_H.fh0 = 0;
                m_MapParameters.TMap_MaxH.fh0 = 0;
                m_MapParameters.TMap_MaxTimeH.fh0 = 0;
                m_MapParameters.TMap_LastTimesH.fh0 = 0;
                m_MapParameters.TMap_HSpeed.fh0 = 0;
                m_MapParameters.TMap_MaxHSpeed.fh0 = 0;
                m_MapParameters.TMap_MaxTimeHSpeed.fh0 = 0;
                m_MapParameters.TMap_LastTimesHSpeed.fh0 = 0;
                m_MapParameters.TMap_HTitl.fh0 = 0;
                m_MapParameters.TMap_MaxHTitl.fh0 = 0;
                m_MapParameters.TMap_MaxTimeHTitl.fh0 = 0;
                m_MapParameters.TMap_LastTimesHTitl.fh0 = 0;
            }
        }
        /// <summary>
        /// Refills the three period combo boxes from the layer's periods and picks defaults. The
        /// start-level period begins at the earliest period with data, or at the configured period
        /// when that is valid. The range runs from that start to the last period. The chosen
        /// periods are copied into m_MapParameters.
        /// </summary>
        protected void SetUpDowns()
        {
            // Reload false stops comboBox6's handler from saving settings while the boxes are
            // refilled. The comboBox3 and comboBox4 handlers are not gated, so the index
            // assignments below already run them.
            Reload = false;
            comboBox6.Items.Clear();
            comboBox3.Items.Clear();
            comboBox4.Items.Clear();
            comboBox6.Enabled = false;
            comboBox3.Enabled = false;
            comboBox4.Enabled = false;
            m_pFun.AddTimesDatesToComboBox(m_cCurrentBuilding.BuildingTimesDate, comboBox3, comboBox4);
            m_pFun.AddTimesDatesToComboBox(m_cCurrentBuilding.BuildingTimesDate, comboBox6, null);
            TSettlementPointData pd;
            //各测点最早的开始期次
            int firsttimes = comboBox6.Items.Count;
            for (TMassPointsData mp = m_pTMassPointData.MNext; mp != null; mp = mp.MNext)
            {
                pd = mp.PNext;
                if (mp.PointName != "荷载线" && pd.Next != null && pd.Next.ThisData.TimesN < firsttimes)
                    firsttimes = pd.Next.ThisData.TimesN;
            }
            // Example: with 10 periods, data starting at period 3 and a configured start of 2,
            // index 2 (period 3) is chosen. With the design line on, the earliest period is always
            // used and the box is disabled.
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bDegsinMap) comboBox6.SelectedIndex = firsttimes - 1;
            else if (m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime > comboBox6.Items.Count) comboBox6.SelectedIndex = firsttimes - 1;
            else if (m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime < firsttimes) comboBox6.SelectedIndex = firsttimes - 1;
            else comboBox6.SelectedIndex = m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime - 1;
            comboBox3.SelectedIndex = comboBox6.SelectedIndex;
            comboBox4.SelectedIndex = comboBox6.Items.Count - 1;
            comboBox4.Enabled = true;
            comboBox6.Enabled = !m_MapParameters.LineMapCfg.ThisCfg.m_bDegsinMap;
            comboBox3.Enabled = true;
            m_MapParameters.iStartHTimes = comboBox6.SelectedIndex + 1;
            m_MapParameters.iFromTimes = comboBox3.SelectedIndex + 1;
            m_MapParameters.iToTimes = comboBox4.SelectedIndex + 1;
            Reload = true;
        }

        #endregion
        #endregion
        #region 视图编辑
        private void pictureBox1_MouseWheel(object sender, MouseEventArgs e)
        {
            MouseDownAndDrag(2, 0, e.Delta, e.X, e.Y);
        }
        /// <summary>
        /// Case 1 pans by the mouse movement. Case 2 zooms around the cursor: the scale is
        /// multiplied by 1 − delta/500, so a wheel delta of 120 gives 0.76 and −120 gives 1.24. The
        /// pan offsets are then adjusted so the map point under the cursor stays put.
        /// </summary>
        private void MouseDownAndDrag(int iMZ, int dx, int dy, int mousex, int mousey)
        {

            switch (iMZ)
            {
                case 1://拖动视图
                    // Subtracting the mouse delta from the offsets, which are in turn subtracted
                    // from the inner box, moves the chart with the mouse.
                    m_iDx -= dx;
                    m_iDy -= dy;
                    pictureBox1.Invalidate();
                    break;
                case 2://放大缩小视图
                    double fth, fx, fy;
                    int ix1, ix2;
                    double fth2 = 0;
                    if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine && m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly) fth2 = (m_MapParameters.iMaxT - m_MapParameters.iMinT) * m_MapParameters.fDrawingScaleT;
                    // Converts the cursor to map units before the scale changes, so the same point
                    // can be placed again afterwards.
                    fx = (mousex - m_MapParameters.iInnerLeft) / m_MapParameters.fDrawingScaleD;
                    fy = (mousey - m_MapParameters.iInnerTop + fth2) / m_MapParameters.fDrawingScaleH;
                    // When the map is already larger than the maximum size, the wheel can only
                    // shrink it. When it is below the minimum size, the wheel can only enlarge it.
                    if (m_pCommonMessage.iMapWidth > m_pFun.m_iMaxMapSize || m_pCommonMessage.iMapHeight > m_pFun.m_iMaxMapSize)
                        dy = Math.Abs(dy);
                    else if (m_pCommonMessage.iMapWidth < m_pFun.m_iMinMapSize || m_pCommonMessage.iMapHeight < m_pFun.m_iMinMapSize)
                        dy = -Math.Abs(dy);
                    fth = m_MapParameters.fDrawingScaleD;
                    m_MapParameters.fDrawingScaleD = m_MapParameters.fDrawingScaleD - dy / 500.0 * m_MapParameters.fDrawingScaleD;
                    if (m_MapParameters.fDrawingScaleD < m_pFun.m_fMinMapScale) m_MapParameters.fDrawingScaleD = m_pFun.m_fMinMapScale;
                    fth = m_MapParameters.fDrawingScaleD / fth;
                    // The value scale, and the loads scale when the loads line is on, follow the
                    // same ratio as the day scale, so the aspect is kept.
                    m_MapParameters.fDrawingScaleH = m_MapParameters.fDrawingScaleH * fth;
                    if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine) m_MapParameters.fDrawingScaleT = m_MapParameters.fDrawingScaleT * fth;

                    ix1 = (int)(m_MapParameters.iInnerLeft + fx * m_MapParameters.fDrawingScaleD);
                    ix2 = (int)(m_MapParameters.iInnerTop - fth2 + fy * m_MapParameters.fDrawingScaleH);


                    m_iDx += ix1 - mousex;
                    m_iDy += ix2 - mousey;
                    pictureBox1.Invalidate();
                    break;
            }



        }
        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)//鼠标左键
        {


        }

        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing the left button repaints, which clears any reversible frame left on
            // screen.
            if (e.Button == MouseButtons.Left) pictureBox1.Invalidate();
        }


        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            // The picture box takes focus on hover, so that wheel events reach it.
            if (!pictureBox1.Focused) pictureBox1.Focus();

            //进行拖动编辑
            if (e.Button == MouseButtons.Left && !m_bCatchedName)
            {
                // Movements under 2 pixels on both axes are ignored, so a click does not jitter
                // the view.
                if (Math.Abs(e.X - m_iMouseX) < 2 && Math.Abs(e.Y - m_iMouseY) < 2) return;
                MouseDownAndDrag(1, e.X - m_iMouseX, e.Y - m_iMouseY, e.X, e.Y);
                m_iMouseX = e.X; m_iMouseY = e.Y;
            }
            else
            {
                m_iMouseX = e.X; m_iMouseY = e.Y;
                //移动注记名称编辑
                if (DrawingNames.Checked)//曲线名
                {
                    // For speed maps the curves' H values are switched to speeds while labels are
                    // hit-tested or moved, and switched back at the end of this block. This
                    // matches the values the label positions were drawn with.
                    if (m_iMapType != 3) SwpBuffer(0);
                    if (e.Button == MouseButtons.Left && m_bCatchedName) MoveingCatchSetSettlemenPointNames(e.X, e.Y);
                    else m_bCatchedName = CatchSetSettlemenPointNames(e.X, e.Y);
                    DrawingSetSettlemenPointNamesTextRect();
                    if (m_iMapType != 3) SwpBuffer(1);
                }
            }

        }
        /// <summary>
        /// Uses reversible (XOR) drawing in screen coordinates. The frame from the last call is
        /// drawn again to erase it, then the captured leader and a 40×12 frame at its label are
        /// drawn. With no capture, the bounds are collapsed so nothing is erased next time.
        /// </summary>
        private void DrawingSetSettlemenPointNamesTextRect()
        {

            //绘制被捕获的线
            Size sizetext = new Size(40, 12);
            // Drawing the same reversible line and frame again restores the pixels under them. The
            // stored positions must therefore not change between the two drawings.
            if (m_iTextLeft != m_iTextRight)
            {
                RV_MoveTo(m_iFromx, m_iFromy);
                RV_LineTo(m_iTox, m_iToy);
                RV_MoveTo(m_iTextLeft, m_iTextTop);
                Rectangle r = new Rectangle(m_p1, sizetext);
                ControlPaint.DrawReversibleFrame(
                    r, Color.Red, FrameStyle.Thick);
            }

            //注记名称被捕获
            if (m_bCatchedName)
            {
                //计算线的小端点
                TSettlementPointData pd = m_pMCurrentPoint.PNext;
                bool strht = m_pFun.GetTheStartH0(pd, m_MapParameters);
                pd = m_pFun.GetFirstPoint(pd, m_MapParameters.TimesDate.Next, m_MapParameters);
                if (pd != null && strht)
                {
                    double fth;
                    int iday0 = m_MapParameters.iDay0;
                    double fth2;
                    if (m_pMCurrentPoint.PointName == "荷载线")
                    {
                        fth = m_MapParameters.fDrawingScaleT;
                        if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly) fth2 = -m_MapParameters.iMinT; else fth2 = pd.ThisData.H;
                    }
                    else
                    {
                        fth = m_MapParameters.fDrawingScaleH;
                        fth2 = m_MapParameters.fh0 + m_MapParameters.iMinH;
                    }
                    if (m_pMCurrentPoint.PointName == "荷载线" && m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                    {
                        m_iFromx = (int)(m_MapParameters.iInnerLeft + (m_pMCurrentPoint.Fromdays - iday0) * m_MapParameters.fDrawingScaleD);
                        m_iFromy = (int)(m_MapParameters.iInnerTop + (m_pMCurrentPoint.FromV - fth2) * fth);
                        m_iTox = (int)(m_MapParameters.iInnerLeft + (m_pMCurrentPoint.Todays - iday0) * m_MapParameters.fDrawingScaleD);
                        m_iToy = (int)(m_MapParameters.iInnerTop + (m_pMCurrentPoint.ToV - fth2) * fth);
                    }
                    else
                    {
                        m_iFromx = (int)(m_MapParameters.iInnerLeft + (m_pMCurrentPoint.Fromdays - iday0) * m_MapParameters.fDrawingScaleD);
                        m_iFromy = (int)(m_MapParameters.iInnerBottom - (m_pMCurrentPoint.FromV - fth2) * fth);
                        m_iTox = (int)(m_MapParameters.iInnerLeft + (m_pMCurrentPoint.Todays - iday0) * m_MapParameters.fDrawingScaleD);
                        m_iToy = (int)(m_MapParameters.iInnerBottom - (m_pMCurrentPoint.ToV - fth2) * fth);
                    }
                    // The label box here is 30×10 pixels, offset like the drawn name: left of the
                    // end when the leader points left, above it when it points up.
                    int textwidth = 30;
                    int textheight = 10;
                    int ix1, ix2;
                    if (m_iFromx > m_iTox) ix1 = textwidth; else ix1 = 0;
                    if (m_iToy < m_iFromy) ix2 = textheight; else ix2 = 0;
                    m_iTextLeft = m_iTox - ix1;
                    m_iTextRight = m_iTox - ix1 + textwidth;
                    m_iTextTop = m_iToy - ix2;
                    m_iTextBottom = m_iToy - ix2 + textheight;
                    //绘制捕获的线
                    RV_MoveTo(m_iFromx, m_iFromy);
                    RV_LineTo(m_iTox, m_iToy);
                    RV_MoveTo(m_iTextLeft, m_iTextTop);
                    Rectangle r = new Rectangle(m_p1, sizetext);
                    ControlPaint.DrawReversibleFrame(
                        r, Color.Red, FrameStyle.Thick);
                }

            }
            else
            {
                m_iTextLeft = m_iTextRight;
            }
        }
        /// <summary>
        /// Returns true for the first labelled curve whose 30×10 label box at the leader's end
        /// contains the mouse, and stores that curve in m_pMCurrentPoint. It uses the same
        /// placement as DrawingSetSettlemenPointNames and anchors unplaced leaders the same way.
        /// </summary>
        private bool CatchSetSettlemenPointNames(int mx, int my)
        {
            TSettlementPointData pd;
            int x, y;
            int ii, i3, ixft, iyft;
            double fth4, fth;
            bool strht;

            for (TMassPointsData mpd = m_pTMassPointData.MNext; mpd != null; mpd = mpd.MNext)
            {
                if (mpd.drawname)
                {
                    if (mpd.Fromdays == mpd.Todays && mpd.Fromdays == 0)
                    {

                        pd = mpd.PNext;
                        pd = pd.Next;
                        
                        for (; pd.Next != null; pd = pd.Next)
                        {
                            if (m_pFun.TwoDoublesCmp(pd.ThisData.ymdhm, m_pFun.GetymdhmDouble(m_MapParameters.iToDay), 0.5) >= 0)
                            {
                                break;
                            }
                        }
                        mpd.Fromdays = mpd.Todays = pd.ThisData.Days;
                        mpd.FromV = mpd.ToV = pd.ThisData.H;
                    }
                    pd = mpd.PNext;
                    strht = m_pFun.GetTheStartH0(pd, m_MapParameters);
                    pd = m_pFun.GetFirstPoint(pd, m_MapParameters.TimesDate.Next, m_MapParameters);
                    if (pd != null && strht)
                    {

                        ii = m_MapParameters.iDay0;


                        if (mpd.PointName == "荷载线")
                        {
                            fth4 = m_MapParameters.fDrawingScaleT;
                            if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly) fth = -m_MapParameters.iMinT; else fth = pd.ThisData.H;
                        }
                        else
                        {
                            fth4 = m_MapParameters.fDrawingScaleH;
                            fth = m_MapParameters.fh0 + m_MapParameters.iMinH;
                        }

                        if (mpd.PointName == "荷载线" && m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                        {
                            x = (int)(m_MapParameters.iInnerLeft + (mpd.Fromdays - ii) * m_MapParameters.fDrawingScaleD);
                            y = (int)(m_MapParameters.iInnerTop + (mpd.FromV - fth) * fth4);
                            i3 = (int)(m_MapParameters.iInnerLeft + (mpd.Todays - ii) * m_MapParameters.fDrawingScaleD);
                            iyft = (int)(m_MapParameters.iInnerTop + (mpd.ToV - fth) * fth4);


                        }
                        else
                        {

                            x = (int)(m_MapParameters.iInnerLeft + (mpd.Fromdays - ii) * m_MapParameters.fDrawingScaleD);
                            y = (int)(m_MapParameters.iInnerBottom - (mpd.FromV - fth) * fth4);
                            i3 = (int)(m_MapParameters.iInnerLeft + (mpd.Todays - ii) * m_MapParameters.fDrawingScaleD);
                            iyft = (int)(m_MapParameters.iInnerBottom - (mpd.ToV - fth) * fth4);
                        }
                        //
                        ii = 30;
                        ixft = 10;
                        if (x > i3) fth = ii; else fth = 0;
                        if (iyft < y) fth4 = ixft; else fth4 = 0;
                        //----------------------------------------
                        if (mx > i3 - fth && mx < i3 - fth + ii && my > iyft - fth4 && my < iyft - fth4 + ixft)
                        {
                            m_pMCurrentPoint = mpd;
                            return true;
                        }
                    }
                }

            }
            return false;

        }

        /// <summary>
        /// Moves the captured label's leader end to the mouse by inverting the screen mapping. The
        /// end day and value follow the pointer. For example, with inner left 60, a day scale of 2,
        /// iday0 100 and a mouse x of 160, Todays becomes 150.
        /// </summary>
        private void MoveingCatchSetSettlemenPointNames(int mx, int my)
        {
            TSettlementPointData pd = m_pMCurrentPoint.PNext;
            if (!m_pFun.GetTheStartH0(pd, m_MapParameters)) return;
            pd = m_pFun.GetFirstPoint(pd, m_MapParameters.TimesDate.Next, m_MapParameters);
            double fth; int iday0 = m_MapParameters.iDay0, ix; double fth3;
            if (m_pMCurrentPoint.PointName == "荷载线")
            {
                fth = m_MapParameters.fDrawingScaleT;
                if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly) fth3 = -m_MapParameters.iMinT; else fth3 = pd.ThisData.H;
            }
            else
            {
                fth = m_MapParameters.fDrawingScaleH;
                fth3 = m_MapParameters.fh0 + m_MapParameters.iMinH;
            }
            ix = (int)(m_MapParameters.iInnerLeft + (m_pMCurrentPoint.Fromdays - iday0) * m_MapParameters.fDrawingScaleD);
            // When the mouse is more than 20 pixels from the leader's start, the start is moved to
            // the data point nearest the mouse day, scanning up to the end date. Each nearer point
            // replaces the start.
            if (Math.Abs(mx - ix) > 20)
            {
                ix = (int)((mx - m_MapParameters.iInnerLeft) / m_MapParameters.fDrawingScaleD + iday0);
                for (; pd != null; pd = pd.Next)
                {
                    if (Math.Abs(m_pMCurrentPoint.Fromdays - ix) > Math.Abs(ix - pd.ThisData.Days))
                    {
                        m_pMCurrentPoint.Fromdays = pd.ThisData.Days;
                        m_pMCurrentPoint.FromV = pd.ThisData.H;
                    }

                    if (m_pFun.TwoDoublesCmp(pd.ThisData.ymdhm, m_pFun.GetymdhmDouble(m_MapParameters.iToDay), 0.5) >= 0)
                    {
                        break;
                    }
                }
            }

            m_pMCurrentPoint.Todays = (int)((mx - m_MapParameters.iInnerLeft) / m_MapParameters.fDrawingScaleD + iday0);
            if (m_pMCurrentPoint.PointName == "荷载线" && m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                m_pMCurrentPoint.ToV = (my - m_MapParameters.iInnerTop) / fth + fth3;
            else
                m_pMCurrentPoint.ToV = (m_MapParameters.iInnerBottom - my) / fth + fth3;
        }
        #endregion
        #region 期次调整控件编辑
        private void comboBox6_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignored while SetUpDowns refills the boxes.
            if (!Reload) return;
            // The mean curve is computed from the start period, so changing it for map type 6
            // forces a reload.
            if (m_iMapType == 6)
            {
                m_bHaveLoadedDate = false;
            }
            if (m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime != comboBox6.SelectedIndex + 1)
            {
                // The new start period is stored in the shared configuration, and the project is
                // marked unsaved.
                m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime = comboBox6.SelectedIndex + 1;
                m_cSTPjsData.bSTDataSaved = false;
            }
            comboBox3.SelectedIndex = comboBox6.SelectedIndex;
            // The display range begins at the new start period. If the end would not be after it,
            // the end jumps to the last period.
            if (comboBox3.SelectedIndex >= comboBox4.SelectedIndex) comboBox4.SelectedIndex = comboBox4.Items.Count - 1;
            if (m_MapParameters.iStartHTimes != comboBox6.SelectedIndex + 1 ||
                m_MapParameters.iFromTimes != comboBox3.SelectedIndex + 1 ||
                m_MapParameters.iToTimes != comboBox4.SelectedIndex + 1)
            {
                m_MapParameters.iStartHTimes = comboBox6.SelectedIndex + 1;
                m_MapParameters.iFromTimes = comboBox3.SelectedIndex + 1;
                m_MapParameters.iToTimes = comboBox4.SelectedIndex + 1;
                // Any change in the periods forces new scales on the next paint.
                m_MapParameters.fDrawingScaleD = -1;
            }
            this.Invalidate();
        }
        private void comboBox3_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A start at or after the end pushes the end to the last period. Setting that index
            // raises comboBox4's handler too.
            if (comboBox3.SelectedIndex >= comboBox4.SelectedIndex) comboBox4.SelectedIndex = comboBox4.Items.Count - 1;
            if (m_MapParameters.iStartHTimes != comboBox6.SelectedIndex + 1 ||
                m_MapParameters.iFromTimes != comboBox3.SelectedIndex + 1 ||
                m_MapParameters.iToTimes != comboBox4.SelectedIndex + 1)
            {
                m_MapParameters.iStartHTimes = comboBox6.SelectedIndex + 1;
                m_MapParameters.iFromTimes = comboBox3.SelectedIndex + 1;
                m_MapParameters.iToTimes = comboBox4.SelectedIndex + 1;
                m_MapParameters.fDrawingScaleD = -1;
                this.Invalidate();
            }

        }

        private void comboBox4_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An end before the range start or before the start-level period is reset to the last
            // period.
            if (comboBox3.SelectedIndex > comboBox4.SelectedIndex || comboBox4.SelectedIndex < comboBox6.SelectedIndex) comboBox4.SelectedIndex = comboBox4.Items.Count - 1;
            if (m_MapParameters.iStartHTimes != comboBox6.SelectedIndex + 1 ||
                m_MapParameters.iFromTimes != comboBox3.SelectedIndex + 1 ||
                m_MapParameters.iToTimes != comboBox4.SelectedIndex + 1)
            {
                m_MapParameters.iStartHTimes = comboBox6.SelectedIndex + 1;
                m_MapParameters.iFromTimes = comboBox3.SelectedIndex + 1;
                m_MapParameters.iToTimes = comboBox4.SelectedIndex + 1;
                m_MapParameters.fDrawingScaleD = -1;
                this.Invalidate();
            }
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Shows the selected curve's colour in the swatch. If nothing matches, mp ends as
            // null.
            TMassPointsData mp = m_pTMassPointData.MNext;
            for (; mp != null; mp = mp.MNext)
            {
                if (mp.PointName == comboBox1.Text)
                {
                    panel2.BackColor = mp.cl;
                    break;
                }
            }
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine)
                if (mp != null && mp.PointName != "荷载线")//不在这里设定就不会复位!!!!!
                    if (!m_MapParameters.LineMapCfg.ThisCfg.m_bMeanLoadsValue)
                        m_MLoadsData.PNext = m_pFun.DeletePointData(m_MLoadsData.PNext);
            this.Invalidate();
        }

        private void panel2_Click(object sender, EventArgs e)
        {
            if (comboBox1.SelectedIndex < 0) { MessageBox.Show("请选择测点."); return; }
            TMassPointsData mp = m_pTMassPointData.MNext;
            for (; mp != null; mp = mp.MNext)
            {
                if (mp.PointName == comboBox1.Text) { break; }
            }
            if (mp == null) return;
            colorDialog1.Color = mp.cl;
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                // A new loads-line colour is also written to the shared configuration, so
                // PreLoadsPointer uses it after the next reload.
                if (mp.PointName == "荷载线") m_MapParameters.LineMapCfg.ThisCfg.m_cLoadsLineColor = colorDialog1.Color;
                mp.cl = colorDialog1.Color;
                panel2.BackColor = colorDialog1.Color;
                pictureBox1.Invalidate();
            }
        }
        #endregion
        #region 各项菜单命令相应控制
        /// <summary>
        /// Forces a full reload and recomputes the scales, with the pan reset to the origin.
        /// </summary>
        private void MassRefresh_Click(object sender, EventArgs e)
        {
            m_bHaveLoadedDate = false;
            m_iDx = 0; m_iDy = 0;
            pictureBox1.Invalidate();
        }

        /// <summary>
        /// Opens the map-size dialog with the current scales. The dialog writes its results into
        /// the shared message, and they are copied back only on OK.
        /// </summary>
        protected virtual void SetMapScale_Click(object sender, EventArgs e)
        {
            TAdjustMapSizeForm f = new TAdjustMapSizeForm(m_cMapName, "水位变化", m_iMapType, null, m_pCommonMessage, m_fDpiX, m_fDpiY);
            m_pCommonMessage.fMapScale = m_MapParameters.fDrawingScaleD;
            m_pCommonMessage.fHScale = m_MapParameters.fDrawingScaleH;
            m_pCommonMessage.fTScale = m_MapParameters.fDrawingScaleT;

            //以下两行保证两比例尺相等!
            m_pCommonMessage.fScaleParameterH = m_pFun.fScaleParameter[2];
            m_pCommonMessage.fScaleParameterT = m_pFun.fScaleParameter[2];

            m_pCommonMessage.bLoadsLine = m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine && m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly;
            f.m_pLineMapCfg = m_MapParameters.LineMapCfg;
            if (f.ShowDialog() == DialogResult.OK)
            {
                m_MapParameters.fDrawingScaleD = m_pCommonMessage.fMapScale;
                m_MapParameters.fDrawingScaleH = m_pCommonMessage.fHScale;
                m_MapParameters.fDrawingScaleT = m_pCommonMessage.fTScale;
                pictureBox1.Invalidate();
            }
            f.Dispose();
        }

        protected void DrawingNames_Click(object sender, EventArgs e)
        {
            DrawingNames.Checked = !DrawingNames.Checked;
            pictureBox1.Invalidate();
        }

        /// <summary>
        /// Opens the raw-data view for the loaded curves and loads list. The window title is the
        /// menu text after the colon. The TimesN values come from the period items selected in the
        /// three combo boxes.
        /// </summary>
        protected virtual void ViewDataFile1_Click(object sender, EventArgs e)
        {
            String str = ViewDataFile1.Text;
            String[] strs;
            TTimesDate td, td1, td2;
            ComboBoxItem cbi;
            SW_MasssPointDataDetailForm f;
            char[] chh = new char[1];
            chh[0] = ':';
            strs = str.Split(chh);
            cbi = (ComboBoxItem)comboBox6.Items[comboBox6.SelectedIndex];
            td = (TTimesDate)cbi.Value;
            cbi = (ComboBoxItem)comboBox3.Items[comboBox3.SelectedIndex];
            td1 = (TTimesDate)cbi.Value;
            cbi = (ComboBoxItem)comboBox4.Items[comboBox4.SelectedIndex];
            td2 = (TTimesDate)cbi.Value;
            f = new SW_MasssPointDataDetailForm(m_cSTPjsData, m_cTCB, m_pSysconfig, m_pTMassPointData,
                m_MLoadsData, m_iMapType, td.ThisTD.TimesN, td1.ThisTD.TimesN, td2.ThisTD.TimesN);
            f.Text = strs[1];
            f.m_cDataFileName = m_cDataFileName;
            f.ShowDialog();
            f.Dispose();
        }

        protected virtual void MapCfg_Click(object sender, EventArgs e)
        {
            // The dialog edits the shared configuration object directly. On OK the data is
            // reloaded and the project is marked unsaved.
            TSWLineMapCfgFrom f = new TSWLineMapCfgFrom(m_MapParameters.LineMapCfg, m_iMapType);
            f.Text = "绘图配置";
            if (f.ShowDialog() == DialogResult.OK)
            {
                m_bHaveLoadedDate = false;
                m_cSTPjsData.bSTDataSaved = false;
                pictureBox1.Invalidate();
            }
            f.Dispose();
        }

        #region 绘图绘制封装
        /// <summary>
        /// Converts a map point to picture-box client coordinates, then to screen coordinates,
        /// because ControlPaint's reversible drawing works on the screen.
        /// </summary>
        private void RV_MoveTo(double x, double y)
        {
            m_p1 = m_pFun.RV_Point(x, y, pictureBox1.ClientRectangle);
            m_p1 = pictureBox1.PointToScreen(m_p1);
        }

        private void RV_LineTo(double x, double y)
        {
            // Draws from the last point to this one and makes the end the new start, so successive
            // calls draw a connected path.
            m_p2 = m_pFun.RV_Point(x, y, pictureBox1.ClientRectangle);
            m_p2 = pictureBox1.PointToScreen(m_p2);
            ControlPaint.DrawReversibleLine(m_p1, m_p2, Color.Red);
            m_p1 = m_p2;
        }
        #endregion

        /// <summary>
        /// Renders the chart into a bitmap of the map size plus one pixel, with the pan zeroed.
        /// Refresh paints synchronously, so the bitmap is complete before it is saved. The
        /// extension picks the format, and unknown extensions save as PNG. The finally block
        /// restores the screen canvas and the pan, and frees the bitmap.
        /// </summary>
        private void PictureSaveToFile_Click(object sender, EventArgs e)
        {
            int ix, iy;
            ix = m_iDx; iy = m_iDy;
            saveFileDialog1.DefaultExt = "png";
            saveFileDialog1.Filter = "BMP图形文件(*.bmp)|*.bmp|JPEG图形文件(*.jpeg)|*.jpeg|JPEG图形文件(*.jpg)|*.jpg|网络图形文件(*.png)|*.png";
            saveFileDialog1.Title = "保存图形文件";

            saveFileDialog1.FileName = m_cMapName;

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                //调整图片大小
                m_Bitmap = m_pFun.GetABitmap((int)(m_pCommonMessage.iMapWidth+1), (int)(m_pCommonMessage.iMapHeight+1));
                if (m_Bitmap == null)
                    return;
                try
                {
                m_iCanvasType = 1;
                m_iDx = 0; m_iDy = 0;//让视图回到原始位置
                pictureBox1.Refresh();

                //判断文件类型
                switch (Path.GetExtension(saveFileDialog1.FileName).ToLower())
                {
                    case ".jpg":
                    case ".jpeg":
                        m_Bitmap.Save(saveFileDialog1.FileName, System.Drawing.Imaging.ImageFormat.Jpeg);
                        break;
                    case ".png":
                        m_Bitmap.Save(saveFileDialog1.FileName, System.Drawing.Imaging.ImageFormat.Png);
                        break;
                    case ".bmp":
                        m_Bitmap.Save(saveFileDialog1.FileName, System.Drawing.Imaging.ImageFormat.Bmp);
                        break;
                    default:
                        m_Bitmap.Save(saveFileDialog1.FileName, System.Drawing.Imaging.ImageFormat.Png);
                        break;
                }
                }
                finally
                {
                m_iCanvasType = 0;
                m_iDx = ix; m_iDy = iy;
                pictureBox1.Refresh();
                m_Bitmap.Dispose();
                m_Bitmap = null;
                }
            }
        }
        /// <summary>
        /// Prints the bitmap at its own pixel size from the page origin, which sits at the margins
        /// because OriginAtMargins is set.
        /// </summary>
        private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            e.Graphics.DrawImage(m_Bitmap, 0, 0, m_Bitmap.Width, m_Bitmap.Height);
        }
        /// <summary>
        /// Renders the chart into a bitmap the same way as saving does, restores the screen view,
        /// and then shows a print preview. The bitmap must stay alive until the preview dialog
        /// closes, because PrintPage reads it.
        /// </summary>
        private void PrintPicture_Click(object sender, EventArgs e)
        {
            int ix, iy;
            ix = m_iDx; iy = m_iDy;
            m_Bitmap = m_pFun.GetABitmap((int)(m_pCommonMessage.iMapWidth+1), (int)(m_pCommonMessage.iMapHeight+1));
            if (m_Bitmap == null)
                return;
            m_iCanvasType = 1;
            m_iDx = 0; m_iDy = 0;//让视图回到原始位置
            pictureBox1.Refresh();
            m_iCanvasType = 0;
            m_iDx = ix; m_iDy = iy;
            pictureBox1.Refresh();
            //-----------------------------打印
            System.Drawing.Printing.PrintDocument printDocument1 = new System.Drawing.Printing.PrintDocument();
            printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(printDocument1_PrintPage);
            //使用 OriginAtMargins 改变坐标原点
            printDocument1.OriginAtMargins = true;
            printDocument1.DocumentName = m_cMapName;
            m_pFun.SetPageMargins(printDocument1, m_Bitmap);
            printPreviewDialog1.Document = printDocument1;

            printPreviewDialog1.ShowDialog();
            m_Bitmap.Dispose();
            m_Bitmap = null;

            printDocument1.Dispose();
        }

        /// <summary>
        /// Renders the chart through the DXF path (canvas type 3) with the pan zeroed and a scale
        /// of 1. It then restores the screen view and writes the collected entities to the chosen
        /// file.
        /// </summary>
        private void DXFR141_Click(object sender, EventArgs e)
        {
            int ix, iy;
            ix = m_iDx; iy = m_iDy;
            saveFileDialog1.DefaultExt = "dxf";
            saveFileDialog1.Filter = "AutoCAD数据交换文件(*.dxf)|*.dxf";
            saveFileDialog1.Title = "存成 dxf 格式图形文件";
            saveFileDialog1.FileName = m_cMapName;

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                m_DXFR14Form = new TDXFR14Form();
                m_iCanvasType = 3;
                m_iDx = 0; m_iDy = 0;
                m_DXFR14Form.AdjustScale = 1;
                m_DXFR14Form.fOffsetX = 0;
                m_DXFR14Form.fOffsetY = 0;
                pictureBox1.Refresh();
                m_iCanvasType = 0;
                m_iDx = ix; m_iDy = iy;
                pictureBox1.Refresh();
                m_DXFR14Form.SaveToDxfFile(saveFileDialog1.FileName);
                m_DXFR14Form.Dispose();
                m_DXFR14Form = null;

            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // The report's first line becomes the window title.
            ShowInsertPForm.Text = ShowInsertPForm.richTextBox1.Lines[0];
            ShowInsertPForm.ShowDialog();
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            // Ticked means m_bDrawAllTimes is false. The form repaint redraws with the new
            // setting.
            m_MapParameters.LineMapCfg.ThisCfg.m_bDrawAllTimes = !checkBox1.Checked;
            this.Invalidate();
        }
        #endregion

    }
}
