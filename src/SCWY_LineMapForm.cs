using System;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace Settlement10x
{
    /// <summary>
    /// 沉降水平位移画面。
    /// </summary>
    public class SCWY_LineMapForm : System.Windows.Forms.Form
    {
        #region 画面部品的生成
        /// <summary>
        /// Items of the context menu attached to pictureBox1; each item's Click handler is wired in
        /// InitializeComponent, and the separators only group them.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem MassRefresh;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem SetMapScale;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem DrawingNames;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem ViewDataFile1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem PictureSaveToFile;
        private System.Windows.Forms.ToolStripMenuItem DXFR141;
        private System.Windows.Forms.ToolStripMenuItem PrintPicture;
        private System.Windows.Forms.ToolStripMenuItem MapCfg;
        /// <summary>
        /// Top strip docked above the drawing. Going by its labels, comboBox6 picks the base period
        /// that displacement is measured from, comboBox3 the first drawn period, comboBox4 the
        /// last, and comboBox1 picks a curve whose colour panel2 shows and edits.
        /// </summary>
        private Panel panel1;
        private Button button1;
        private Panel panel2;//颜色
        private Label label7;
        private Label label10;
        private Label label4;
        private Label label5;
        private Label label8;
        private Label label66;
        private ComboBox comboBox6;
        private ComboBox comboBox4;
        private ComboBox comboBox3;
        private ComboBox comboBox1;

        ColorDialog colorDialog1;
        public System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.PrintPreviewDialog printPreviewDialog1;
        private System.ComponentModel.IContainer components = null;
        #endregion

        /// <summary>
        /// Node last seen by TestCurrentNode; only when m_pCommonMessage.CurrentNode differs from
        /// it does the form re-read the project and check the layer type.
        /// </summary>
        public TreeNode m_cCurrentNode = null;
        public TreeNode m_cTCBNode = null;

        #region 画面变量
        /// <summary>
        /// Sentinel head of the curve list: the head itself carries no data and the real curves
        /// start at MNext. Each curve's PNext chain starts with a header node (period date in map
        /// 0, depth in maps 1 and 4), and its measurements start at PNext.Next.
        /// </summary>
        public TMassPointsData m_pTMassPointData = null;   //当前工程的所有测线的所有测点的测量数据链表。
        /// <summary>
        /// In maps 1 and 4 this keeps the per-period list built by LoadPointFile, so
        /// SettlementLineMass can swap it into m_pTMassPointData for a moment and reuse the
        /// period-based date routines on it.
        /// </summary>
        private TMassPointsData m_pTMassPointData1 = null;   //当前工程的所有测线的所有测点的测量数据链表。为深度
        private TMassPointsData  m_MLoadsData=null;
        public TMapParameters m_MapParameters = new TMapParameters();
        public TSettlementData m_cSTPjsData = null;//桩基检测，所有的基桩检测数据；静载，静载检测数据
        /// <summary>
        /// SettlementLineMass reads this to pick the drawing target; export handlers set it to 1
        /// (bitmap) or 3 (DXF) around a Refresh and put it back to 0 afterwards.
        /// </summary>
        public int m_iCanvasType=0;           //绘图设备类型：0 Form; 1 Bitmap; 2 Printer; 3 DXF
        /// <summary>
        /// Pan offsets in pixels, subtracted from the map's inner edges on each draw. They are
        /// reset to zero when the scale is recomputed, on refresh, and during exports.
        /// </summary>
        private int m_iDx;      //画面水平移动值
        private int m_iDy;      //画面竖直移动值
        /// <summary>
        /// Set by the loaders to the number of curves left after pruning. When it is above 1 each
        /// marked curve gets its own increasing index for DrawingPointMarksSCWY; otherwise the
        /// index stays -1.
        /// </summary>
        private int m_iDrawMarkExamples;     //绘制测点标记的次数。
        /// <summary>
        /// True while the mouse is over, or dragging, a curve's name label; it stops left-drag
        /// panning and makes MouseMove move the label instead.
        /// </summary>
        private bool m_bCatchedName = false;
        /// <summary>
        /// Curve whose name label was hit by CatchSetSettlemenPointNames; the drag and rubber-band
        /// routines read and update its label anchor and end values.
        /// </summary>
        private TMassPointsData m_pMCurrentPoint=null;

        /// <summary>
        /// Title built by GetSettlementMapName; also used as the default file name for image and
        /// DXF export and as the print document name.
        /// </summary>
        private string m_cMapName;
        /// <summary>
        /// Measured size of the most recently drawn curve name, reused as the hit box and frame
        /// size for whichever label is caught.
        /// </summary>
        private float m_iNameWidth;
        private float m_iNameHeight;
        /// <summary>
        /// Setting m_iTextLeft equal to m_iTextWidth marks that no rubber-band frame is on screen,
        /// so DrawingSetSettlemenPointNamesTextRect only erases an old frame when the two differ.
        /// </summary>
        private int m_iTextLeft;
        private int m_iTextWidth;
        private int m_iTextTop;
        private int m_iTextHeight;
        /// <summary>
        /// Leader-line end points last drawn with reversible lines, kept so the next pass can draw
        /// the same line again and so erase it.
        /// </summary>
        private int m_iFromx;
        private int m_iFromy;
        private int m_iTox;
        private int m_iToy;

        /// <summary>
        /// Screen-space points for the reversible drawing helpers: RV_MoveTo sets m_p1, and
        /// RV_LineTo draws from m_p1 to m_p2 and then moves m_p1 to m_p2.
        /// </summary>
        private System.Drawing.Point m_p1 = System.Drawing.Point.Empty;
        private System.Drawing.Point m_p2 = System.Drawing.Point.Empty;

        /// <summary>
        /// Last mouse position, the anchor from which left-drag pan deltas are measured.
        /// </summary>
        private int m_iMouseX;
        private int m_iMouseY;

        private bool m_bAdjustFormSize;
        private bool m_bResetNamePosition;
        /// <summary>
        /// When false, the next SettlementLineMass rebuilds the curve lists from m_cCurrentPoint
        /// and resets the period selection; refresh, config changes, a new current node and a
        /// base-period change in map 4 clear it.
        /// </summary>
        public bool m_bHaveLoadedDate=false;
        private string m_cPointName ;
      
        /// <summary>
        /// DXF writer that exists only while DXF export runs; the drawing routines write to it when
        /// bToCanvas is false.
        /// </summary>
        private TDXFR14Form m_DXFR14Form=null;

        /// <summary>
        /// Shared helper that holds the pen, font, colour palette and unit tables and performs most
        /// scale, note and drawing work.
        /// </summary>
        private TFunctions m_pFun = new TFunctions();

        /// <summary>
        /// Re-fetched on every form Paint; it reaches m_MapParameters.LineMapCfg only when
        /// SetMapCfgs runs during a reload.
        /// </summary>
        public TLineMapCfg m_pLineMapCfg=null;

        public SysConfig m_pSysconfig;
        public TSTProject m_cCurrentProject = null;
        private Building m_cCurrentBuilding = null;
        public Building m_cTCB = null;
        /// <summary>
        /// Point whose data is drawn. It stays null until TestCurrentNode copies m_pNewPoint into
        /// it, and pictureBox1_Paint draws nothing while it is null.
        /// </summary>
        public SettlementPoints m_cCurrentPoint = null;
        private SettlementPoints m_pNewPoint = null;
        /// <summary>
        /// In map 0, the header node of the curve whose period equals the base period; found by
        /// GetFromDayAndToDay, and displacement is drawn relative to its chain.
        /// </summary>
        private TSettlementPointData m_pPointData0 = null;

        public TCommonMessage m_pCommonMessage;

        private string m_cDataFileName;
        private string m_cProjectName;

        /// <summary>
        /// The switches in this form handle 0, 1 and 4. Type 4 follows the time path of type 1 and
        /// temporarily puts scaled speed into H so the displacement drawing code draws speed.
        /// </summary>
        private int m_iMapType;      //-1 老的数据其他，0 深度位移图,1 时间位移图,2 时间速度图; 3 时间内应力图
        /// <summary>
        /// DPI of the Graphics used in the last picture paint, passed on to GetMapScale and the
        /// map-size dialog.
        /// </summary>
        public double m_fDpiX;
        public double m_fDpiY;
        /// <summary>
        /// 生成bitmap
        /// </summary>
        public Bitmap m_Bitmap = null;
        #endregion

        #region 画面生成
        /// <summary>
        /// Stores the message clone, project name, map type and the point to draw. The point
        /// becomes current only on the first paint, through TestCurrentNode, and the scales start
        /// at -1 so the first draw computes them with GetMapScale.
        /// </summary>
        public SCWY_LineMapForm(TCommonMessage ComMsag, string PjsName, int MapType,SettlementPoints SP)
        {
            InitializeComponent();
            // Cursor is loaded from the resource named CursorHand.cur that sits alongside this
            // form's type.
            this.Cursor = new Cursor(this.GetType(), "CursorHand.cur");

            // The wheel event is hooked here by hand and drives zooming through MouseDownAndDrag
            // mode 2.
            this.pictureBox1.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseWheel);

            m_pCommonMessage = ComMsag.Clone();
            m_cProjectName = PjsName;
            m_iMapType = MapType;
            m_pNewPoint = SP;

            // The line-map config for each draw is read from this project config in the form's
            // Paint.
            m_pSysconfig = m_pCommonMessage.CurrentProject.Cfg;

            
            // Negative scales mean "not yet computed"; SettlementLineMass treats a horizontal
            // scale below 0.000001 as a request to run GetMapScale.
            m_MapParameters.fDrawingScaleD = -1;
            m_MapParameters.fDrawingScaleT = -1;
            m_MapParameters.fSpeedEcof = 1;

            AdjustNoteBoxDis();
        }

        /// <summary>
        /// Runs m_pFun.AdjustToRight on neighbouring controls in left-to-right order: the period
        /// row from label66 to label10, then the colour row from label7 through comboBox1 to
        /// panel2.
        /// </summary>
        private void AdjustNoteBoxDis()
        {
            m_pFun.AdjustToRight(label66, comboBox6);
            m_pFun.AdjustToRight(comboBox6, label5);
            m_pFun.AdjustToRight(label5, label8);
            m_pFun.AdjustToRight(label8, comboBox3);
            m_pFun.AdjustToRight(comboBox3,label4);
            m_pFun.AdjustToRight(label4, comboBox4);
            m_pFun.AdjustToRight(comboBox4, label10);

            m_pFun.AdjustToRight(label7, comboBox1);
            m_pFun.AdjustToRight(comboBox1, panel2);
            // button1 is paired with label4, the label just before comboBox4, so it is laid out
            // against that label rather than after panel2.
            m_pFun.AdjustToRight(label4, button1);           
        }

        #region 释放资源
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only designer components are disposed here; the bitmap and DXF writer are disposed
            // by the export handlers that create them.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// Designer layout: panel1 docks at the top with the period and colour controls, and
        /// pictureBox1 fills the rest and carries the context menu. The picture's Paint and mouse
        /// events, the combo box changes, panel2's click and every menu item's Click are hooked
        /// here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SCWY_LineMapForm));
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
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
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
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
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
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.White;
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBox1.ContextMenuStrip = this.contextMenuStrip1;
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(0, 53);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(740, 339);
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
            this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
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
            this.panel1.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(740, 53);
            this.panel1.TabIndex = 3;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(560, 25);
            this.button1.Margin = new System.Windows.Forms.Padding(2);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(155, 22);
            this.button1.TabIndex = 12;
            this.button1.Text = "选择深度";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel2.Location = new System.Drawing.Point(252, 26);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(64, 20);
            this.panel2.TabIndex = 11;
            this.panel2.Click += new System.EventHandler(this.panel2_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label7.Location = new System.Drawing.Point(14, 30);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(83, 12);
            this.label7.TabIndex = 10;
            this.label7.Text = "        颜色:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label10.Location = new System.Drawing.Point(715, 6);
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
            this.label4.Location = new System.Drawing.Point(513, 6);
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
            this.label5.Location = new System.Drawing.Point(252, 6);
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
            this.label8.Location = new System.Drawing.Point(299, 6);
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
            this.label66.Location = new System.Drawing.Point(14, 6);
            this.label66.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label66.Name = "label66";
            this.label66.Size = new System.Drawing.Size(83, 12);
            this.label66.TabIndex = 4;
            this.label66.Text = "位移计算从第:";
            // 
            // comboBox6
            // 
            this.comboBox6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox6.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.comboBox6.FormattingEnabled = true;
            this.comboBox6.IntegralHeight = false;
            this.comboBox6.Location = new System.Drawing.Point(97, 3);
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
            this.comboBox4.Location = new System.Drawing.Point(560, 3);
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
            this.comboBox3.Location = new System.Drawing.Point(358, 3);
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
            this.comboBox1.Location = new System.Drawing.Point(97, 26);
            this.comboBox1.Margin = new System.Windows.Forms.Padding(2);
            this.comboBox1.MaxDropDownItems = 10;
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(155, 20);
            this.comboBox1.TabIndex = 0;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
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
            // SCWY_LineMapForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(740, 392);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "SCWY_LineMapForm";
            this.Text = "深层位移";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.SCWY_LineMapForm_Paint);
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion

        #region 画面显示
        /// <summary>
        /// Runs on each form paint. It refreshes the shared message's map type, the current layer
        /// node, the layer object m_cTCB and the line-map config for building ID 14, then hands
        /// drawing to pictureBox1 by invalidating it.
        /// </summary>
        public void SCWY_LineMapForm_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            
            m_pCommonMessage.iCurrentMapType = m_iMapType;

            // m_cTCB must be set before TestCurrentNode runs, because that method reads its
            // BuildingID.
            m_cTCBNode =m_pFun.GetTCBNode(m_pCommonMessage.CurrentBuildingNode, m_pCommonMessage.CurrentBuildingLayerNode);   //找到当前工作曲线图层。
            m_cTCB = m_pFun.GetTCB(m_pCommonMessage.CurrentBuilding, m_pCommonMessage.CurrentBuildingLayer);

            m_pLineMapCfg = m_pFun.GetALineMapCfg(m_pSysconfig, 14, m_iMapType);

            // A false result means the form has just been closed, so nothing else may touch it.
            if (!TestCurrentNode())
                return;

            pictureBox1.Invalidate();
        }

        /// <summary>
        /// Acts only when the shared current node has changed since the last call. It then re-reads
        /// the project, closes the form if the layer is not building type 14, and, if no point is
        /// current yet, adopts the constructor's point and asks for a reload. It returns false only
        /// after Close.
        /// </summary>
        private bool TestCurrentNode()
        {
            if (m_cCurrentNode != m_pCommonMessage.CurrentNode)
            {
                m_cCurrentNode = m_pCommonMessage.CurrentNode;
                m_cCurrentProject = m_pCommonMessage.CurrentProject;

                if (m_cTCB.ThisData.BuildingID != 14)
                {
                    Close();
                    return false;
                }

                // An existing current point is kept when the node changes; only the first change
                // supplies m_pNewPoint.
                if (m_cCurrentPoint == null)
                {
                    m_cCurrentPoint = m_pNewPoint;
                    m_bHaveLoadedDate = false;
                }
            }
            return true;
        }
        #endregion

        #region 成图
        /// <summary>
        /// Main drawing pipeline. It has four stages: optional reload of the lists, choice of
        /// canvas, per-map-type computation of dates, notes, units and ranges, then scale, layout
        /// and drawing. The order matters because each stage reads values in m_MapParameters
        /// written by the one before it.
        /// </summary>
        public void SettlementLineMass(System.Drawing.Graphics gs)
        {
            int iCanvasWidth, iCanvasHeight;
            bool bToCanvas;
            double[] fValue1 = new double[1];
            TMassPointsData pMassPointData;

            if (!m_bHaveLoadedDate)
            {
                // SetMapCfgs must run before loading, because the loaders read the line colour
                // from m_MapParameters.LineMapCfg to pick the first palette colour.
                SetMapCfgs();

                switch (m_iMapType)
                {
                    case 0:     //深层位移，深度
                        {
                            // Depth map: one curve per period, so the curve choice button selects
                            // periods.
                            m_bHaveLoadedDate = LoadPointFile();
                            button1.Text = "选择期次";
                            break;
                        }
                    case 1:     //深层位移，时间
                    case 4:     //深层位移速度，时间
                        {
                            // Time maps first build the per-period list and park it in
                            // m_pTMassPointData1, then build the per-depth list that is actually
                            // drawn. The loaded flag ends up as the result of the second load
                            // only.
                            m_bHaveLoadedDate = LoadPointFile();
                            m_pTMassPointData1 = m_pTMassPointData;
                            m_pTMassPointData = null;
                            m_bHaveLoadedDate = LoadPointFile1();
                            button1.Text = "选择深度";
                            break;
                        }
                }
                
                // A failed load has already called Close inside the loader; this stops drawing on
                // the closed form.
                if (!m_bHaveLoadedDate)
                {
                    this.Close();
                    return;
                }
                // SetUpDowns fills the period combo boxes and sets iStartHTimes, iFromTimes and
                // iToTimes, which the date routines below search for.
                SetUpDowns();

                // Clears label dragging, and the -1 scale makes the block further down recompute
                // the map scale and zero the pan for the new data.
                m_bResetNamePosition = true;       //重设置位置名
                m_iTextLeft = m_iTextWidth;

                m_MapParameters.fDrawingScaleD = -1;
                m_pMCurrentPoint = null;
            }

            // True draws with GDI+ on the Graphics; only the DXF canvas sets it false, so the
            // routines write to m_DXFR14Form instead.
            bToCanvas = true;

            // Screen and bitmap both draw on the Graphics passed in (pictureBox1_Paint hands over
            // a bitmap Graphics for type 1), and they differ only in the size reported.
            switch (m_iCanvasType)
            {
                case 0:
                    {
                        m_MapParameters.Canvas = gs;
                        iCanvasWidth = this.pictureBox1.Width;
                        iCanvasHeight = this.pictureBox1.Height;
                        
                        break;
                    }
                case 1:
                    {
                        m_MapParameters.Canvas = gs;
                        iCanvasWidth = this.m_Bitmap.Width;
                        iCanvasHeight = this.m_Bitmap.Height;

                        break;
                    }
                case 2:
                    {
                        break;
                    }
                // DXF output still keeps the screen Graphics as Canvas for text measuring, uses
                // the form size, and stores the form height so y values can be flipped with
                // iHeight minus y.
                case 3:
                    {
                        m_MapParameters.Canvas = gs;
                        iCanvasWidth = this.Width;
                        iCanvasHeight = this.Height;
                        m_MapParameters.DXFR14Form = m_DXFR14Form;
                        m_MapParameters.iHeight = this.Height;
                        bToCanvas = false;
                        break;
                    }
            }

            // Also runs for DXF output, where Canvas is the screen Graphics, so the screen is
            // blanked for that pass.
            m_MapParameters.Canvas.Clear(Color.White);

            switch (m_iMapType)
            {
                case 0:     //深层位移，深度
                    {
                        #region 过滤日期，得到第一次和最后一次的日期
                        // Stops without drawing when the base, first or last period has no
                        // matching curve, which leaves a blank canvas.
                        if (!GetFromDayAndToDay(m_MapParameters))
                            return;
                        #endregion

                        // Gives each period header its Days since the first period, used by the
                        // notes and the label code.
                        CalCulateDays();//算出每次观测到初始观测的时间天数

                        CalCulateSettlementNotesMassSCWY();

                        m_pFun.GetNoteHeight(m_MapParameters);

                        // GetSpeedUnit returns the unit text and writes the matching factor into
                        // fValue1[0]; the one-element array works as an output parameter.
                        m_MapParameters.cSpeedUnit = m_pFun.GetSpeedUnit(m_MapParameters.LineMapCfg.ThisCfg.m_iSpeedUnit, m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteHUnit, fValue1);
                        m_MapParameters.fSpeedEcof = fValue1[0];

                        // Works out the displacement and depth ranges for map 0.
                        GetMaxMinHandDays();

                        break;
                    }
                case 1:     //深层位移，时间
                case 4:     //深层位移速度，时间
                    {
                        #region 过滤日期，得到第一次和最后一次的日期
                        // Time maps look up the dates among the data nodes of the first depth
                        // curve, since in this list the periods are nodes, not curves.
                        if (!GetFromDayAndToDay1(m_MapParameters))
                            return;
                        #endregion

                        // Days and ymdhm are set on the per-depth nodes first. The per-period list
                        // is then swapped in so GetFromDayAndToDay can set m_pPointData0 and
                        // CalCulateDays can set header Days on it, and the drawn list is put back.
                        CalCulateDays1();
                        pMassPointData = m_pTMassPointData;
                        m_pTMassPointData = m_pTMassPointData1;
                        GetFromDayAndToDay(m_MapParameters);
                        CalCulateDays();
                        m_pTMassPointData = pMassPointData;

                        // Must run before DealwithThisSpeed and GetMaxMinHandDays1, because it
                        // stores Speed and ThisSpeed on each node in range.
                        CalCulateSettlementNotesMassSCWY1();
                        // With speed type 1 the per-period speed replaces the average speed in
                        // Speed, so the speed swap for map 4 draws per-period values.
                        if (m_MapParameters.LineMapCfg.ThisCfg.m_iSpeedType == 1)
                            DealwithThisSpeed();

                        m_pFun.GetNoteHeight(m_MapParameters);

                        m_MapParameters.cSpeedUnit = m_pFun.GetSpeedUnit(m_MapParameters.LineMapCfg.ThisCfg.m_iSpeedUnit, m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteHUnit, fValue1);
                        m_MapParameters.fSpeedEcof = fValue1[0];

                        GetMaxMinHandDays1();

                        break;
                    }
            }

            // Works out the horizontal note unit and data scale for this map type from the ranges
            // found above.
            m_pFun.GetHNoteUnitandDatascaleSCWY(m_iMapType, m_MapParameters);

            // For the speed map the speed range and speed grid interval stand in for displacement.
            // The interval is written into the shared config object, so it stays there after the
            // draw.
            if (m_iMapType == 4)
            {
                m_MapParameters.iMaxH = m_MapParameters.iMaxS; 
                m_MapParameters.iMinH =  m_MapParameters.iMinS;
                m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteHIntever = m_MapParameters.LineMapCfg.ThisCfg.m_iMapSpeedIntever; 
                // Puts scaled speed into H on every node; SwpBuffer(1) at the end of this method
                // restores it, so the two calls must stay paired with no return in between.
                SwpBuffer(0);
            }

            // A scale of -1 (fresh load, new base period, or just constructed) triggers a fit from
            // the configured map width and height and resets the pan.
            if (m_MapParameters.fDrawingScaleD < 0.000001)
            {
                m_pFun.GetMapScale(m_pLineMapCfg.ThisCfg.m_iMapWidth, m_pLineMapCfg.ThisCfg.m_iMapHeight, m_pCommonMessage, m_MapParameters, m_fDpiX, m_fDpiY);
                m_iDx = 0; m_iDy = 0;
            }

            // Works out the inner map rectangle at zero pan from the current scales and ranges.
            SetMapForm();

            // Pan moves the rectangle: a positive m_iDx shifts the whole map left by that many
            // pixels.
            m_MapParameters.iInnerLeft = m_MapParameters.iMapInnerLeft - m_iDx;
            m_MapParameters.iInnerRight = m_MapParameters.iMapInnerRight - m_iDx;
            m_MapParameters.iInnerTop = m_MapParameters.iMapInnerTop - m_iDy;
            m_MapParameters.iInnerBottom = m_MapParameters.iMapInnerBottom - m_iDy;
            m_MapParameters.iHorzScrollBarPosition = m_iDx;
            m_MapParameters.iVertScrollBarPosition = m_iDy;

            switch (m_iMapType)
            {
                case 0:     //深层位移，深度
                    {
                        // Depth map: grid and axes first, then notes, then point marks, then the
                        // curves drawn over them.
                        m_pFun.DrawingMapLineAndGridOfSCWY(bToCanvas, m_pCommonMessage, m_MapParameters);

                        m_pFun.DrawingMapNoteOfSCWY(bToCanvas,0, m_pCommonMessage, m_MapParameters);
                        DrawingPointMarks(bToCanvas);
                        DrawingSettlementLine(bToCanvas);

                        break;
                    }
                case 1:     //深层位移，时间
                case 4:     //深层位移速度，时间
                    {
                        // Time maps pass the drawn list to the grid and note routines, which need
                        // the per-depth nodes for the time axis.
                        m_pFun.DrawingMapLineAndGridOfSCWY1(bToCanvas, m_pCommonMessage, m_MapParameters, m_pTMassPointData);

                        m_pFun.DrawingMapNoteOfSCWY1(bToCanvas,m_pCommonMessage, m_MapParameters, m_pTMassPointData);
                        DrawingPointMarks1(bToCanvas);
                        DrawingSettlementLine1(bToCanvas);
                        break;
                    }               
            }

            // Curve name labels with leader lines are drawn only while the context-menu item is
            // checked.
            if (DrawingNames.Checked)
            {
                DrawingSetSettlemenPointNames(bToCanvas);
            }
            
            #region 图名等注记

            // Title and the helper's other note text go last, above the map's inner top edge.
            DrawingSetSettlemenNote(bToCanvas);

            #endregion

            if (m_iMapType == 4)
                SwpBuffer(1);
        }

        /// <summary>
        /// Copies ThisSpeed into Speed on every data node of every curve except the one named 荷载线.
        /// Header nodes are skipped by starting at PNext.Next.
        /// </summary>
        private void DealwithThisSpeed()
        {
            TMassPointsData pMassPoint;
            TSettlementPointData pStData;

            pMassPoint = m_pTMassPointData.MNext;
            while (pMassPoint != null)
            {
                if (pMassPoint.PointName != "荷载线")
                {
                    pStData = pMassPoint.PNext.Next;
                    while (pStData != null)
                    {
                        pStData.ThisData.Speed = pStData.ThisData.ThisSpeed;

                        pStData = pStData.Next;
                    }
                }
                pMassPoint = pMassPoint.MNext;
            }
        }

        /// <summary>
        /// Places the title centred over the inner map. Its height depends on how the date notes
        /// are written and on whether a separate load axis sits above the map.
        /// </summary>
        private void DrawingSetSettlemenNote(bool ToCanvas)
        {
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bMapName)
            {
                GetSettlementMapName();

                // The other-notes font is set before measuring the sample date string, so its size
                // matches the date notes drawn above the map.
                m_pFun.SetFont(m_MapParameters.LineMapCfg.ThisCfg.m_cOtherFontName, m_MapParameters.LineMapCfg.ThisCfg.m_iOtherFontSize);

                int leftm;
                int topm1;

                // Direction 0 leaves room for the name plus 2.2 note lines. Other directions leave
                // room for 1.5 name heights plus the vertical extent of the rotated sample date;
                // for example, at 90 degrees sin is 1 and the full text length is reserved.
                if (m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteDateDirection == 0)
                    topm1 = (int)(m_MapParameters.iInnerTop - m_MapParameters.iNameFontHeight * 1.0 - m_MapParameters.iNoteFontHeight * 2.2);
                else
                    topm1 = (int)(m_MapParameters.iInnerTop - m_MapParameters.iNameFontHeight * 1.5 - m_pFun.TextSize(m_MapParameters.Canvas, ".1999.99.99.", 0) * Math.Sin(m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteDateDirection * Math.PI / 180));
                // When the load line is drawn as its own axis above the map, the title moves up by
                // that axis height, (iMaxT − iMinT) × fDrawingScaleT pixels.
                if(m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine && m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                    topm1 -= (int) ( (m_MapParameters.iMaxT - m_MapParameters.iMinT) * m_MapParameters.fDrawingScaleT);

                // The name font is set last so the title's width is measured and drawn in it.
                m_pFun.SetFont(m_MapParameters.LineMapCfg.ThisCfg.m_cNameFontName, m_MapParameters.LineMapCfg.ThisCfg.m_iNameFontSize);

                // Centre of the inner rectangle minus half the title width; for example, inner
                // left 100, right 700 and title width 200 give 300.
                leftm = (int)((m_MapParameters.iInnerLeft + m_MapParameters.iInnerRight) / 2 - m_pFun.TextSize(m_MapParameters.Canvas, m_cMapName, 0) / 2.0);

                // DXF text is placed with y flipped against iHeight and uses text height 12.
                if (ToCanvas)
                    m_pFun.TextOutA(m_MapParameters.Canvas, leftm, topm1, m_cMapName);
                else
                    m_DXFR14Form.TextToDxf(leftm, m_MapParameters.iHeight - topm1, 12, m_cMapName);
            }

            // Remaining notes are drawn by the helper even when the title is switched off.
            m_pFun.DrawingSetSettlemenNoteSCWY(ToCanvas, m_MapParameters, m_iMapType);
        }

        /// <summary>
        /// Builds m_cMapName from the naming style in the config, the map kind and the period
        /// range.
        /// </summary>
        private void GetSettlementMapName()
        {
            string cItemName;
            // Speed titles say average speed unless speed type 1 (per-period speed) is chosen.
            string prStr1 = "平均";

            cItemName = "";

            if (m_MapParameters.LineMapCfg.ThisCfg.m_iSpeedType == 1)
                prStr1 = "本期";

            switch (m_iMapType)
            {
                case 0:     //深层位移，深度
                    {
                        cItemName = "深度-位移曲线图";
                        break;
                    }
                case 1:     //深层位移，时间
                    {
                        cItemName = "时间-位移曲线图";
                        break;
                    }
                case 4:     //深层位移速度，时间
                    {
                        cItemName = "时间-" + prStr1 + "位移速度曲线图";
                        break;
                    }
            }
            // The period range comes from the selected first and last periods; periods 2 to 7 add
            // "(2-7期)".
            cItemName += "(" + m_MapParameters.iFromTimes.ToString() + "-" + m_MapParameters.iToTimes.ToString() + "期)";

            // Styles 0 and 1 start with the project name, 2 and 3 start with the building, and 4
            // and 5 use only the point name; odd styles wrap each part in brackets.
            switch (m_MapParameters.LineMapCfg.ThisCfg.m_iMapNameType)
            {
                case 0:     //单位-工程-桩基层-桩号
                    {
                        m_cMapName = m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName)
                            + "-" + m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuilding.ThisData.BuildingName)
                            + "-" + m_pFun.FromBytesToString(m_cTCB.ThisData.BuildingName)
                            + "-" + m_pFun.FromBytesToString(m_cCurrentPoint.ThisData.PointsName1) + "-" + cItemName;
                        break;
                    }
                case 1:     //[工程]-[桩基层]-[桩号]
                    {
                        m_cMapName = "[" + m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName)
                            + "]-[" + m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuilding.ThisData.BuildingName)
                            + "]-[" + m_pFun.FromBytesToString(m_cTCB.ThisData.BuildingName)
                            + "]-[" + m_pFun.FromBytesToString(m_cCurrentPoint.ThisData.PointsName1) + "]-" + cItemName;
                        break;
                    }
                case 2:     //工程-桩基层-桩号
                    {
                        m_cMapName = m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuilding.ThisData.BuildingName)
                            + "-" + m_pFun.FromBytesToString(m_cTCB.ThisData.BuildingName)
                            + "-" + m_pFun.FromBytesToString(m_cCurrentPoint.ThisData.PointsName1) + "-" + cItemName;
                        break;
                    }
                case 3:     //[工程]-[桩基层]-[桩号]
                    {
                        m_cMapName = "[" + m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuilding.ThisData.BuildingName)
                            + "]-[" + m_pFun.FromBytesToString(m_cTCB.ThisData.BuildingName)
                            + "]-[" + m_pFun.FromBytesToString(m_cCurrentPoint.ThisData.PointsName1) + "]-" + cItemName;
                        break;
                    }
                case 4:     //桩号
                    {
                        m_cMapName = m_pFun.FromBytesToString(m_cCurrentPoint.ThisData.PointsName1) + "-" + cItemName;
                        break;
                    }
                case 5:     //[桩号]测线
                    {
                        m_cMapName = "[" + m_pFun.FromBytesToString(m_cCurrentPoint.ThisData.PointsName1) + "]-" + cItemName;
                        break;
                    }
            }
        }

        /// <summary>
        /// Draws one curve per period for map 0. A curve is drawn when it is selected and its
        /// header date lies between the first and last periods, compared with TwoDoublesCmp at
        /// tolerance 0.5. The base header m_pPointData0 is passed so values are drawn relative to
        /// the base period.
        /// </summary>
        private void DrawingSettlementLine(bool ToCanvas)
        {
            TMassPointsData pMassPointData;

            TSettlementPointData pStData;
            double fFromView;
            double fToView;
            int iMapType1;

            // Type 4 is mapped to 1 before the helper call, since by then H already holds speed.
            iMapType1 = m_iMapType;
            if (m_iMapType == 4)
                iMapType1 = 1;

            fFromView = m_pFun.GetymdhmDouble(m_MapParameters.iFromDay);
            fToView = m_pFun.GetymdhmDouble(m_MapParameters.iToDay);

            pMassPointData = m_pTMassPointData.MNext;
            while (pMassPointData != null)
            {
                pStData = pMassPointData.PNext;
                
                if ( m_pFun.TwoDoublesCmp(pStData.ThisData.ymdhm, fFromView, 0.5) >= 0
                    && m_pFun.TwoDoublesCmp(pStData.ThisData.ymdhm, fToView, 0.5) <= 0
                    && pMassPointData.drawLine)
                {
                    m_pFun.m_pen.Color = pMassPointData.cl;
                    
                    // The pen colour is set just before, because the helper draws with
                    // m_pFun.m_pen.
                    m_pFun.DrawingSettlementPointDataLinesSCWY(ToCanvas,iMapType1, m_MapParameters.LineMapCfg.ThisCfg.m_iSettlementLineType, pMassPointData.cl, pStData, m_pPointData0, m_MapParameters);
                }
                pMassPointData = pMassPointData.MNext;
            }
        }

        /// <summary>
        /// Draws one curve per depth for the time maps. There is no date filter here; the date
        /// range is applied inside the helper. The curve's own header is passed as both data and
        /// base.
        /// </summary>
        private void DrawingSettlementLine1(bool ToCanvas)
        {
            TMassPointsData pMassPointData;
            TSettlementPointData pStData;
            int iMapType1;

            iMapType1 = m_iMapType;
            if (m_iMapType == 4)
                iMapType1 = 1;

            pMassPointData = m_pTMassPointData.MNext;
            while (pMassPointData != null)
            {
                pStData = pMassPointData.PNext;
                
                if (pMassPointData.drawLine)
                {
                    m_pFun.m_pen.Color = pMassPointData.cl;
                    
                    // Passing the header twice makes each depth curve its own reference instead of
                    // using the base period's chain.
                    m_pFun.DrawingSettlementPointDataLinesSCWY(ToCanvas, iMapType1, m_MapParameters.LineMapCfg.ThisCfg.m_iSettlementLineType, pMassPointData.cl, pStData, pStData, m_MapParameters);
                }
                pMassPointData = pMassPointData.MNext;
            }
        }

        /// <summary>
        /// 沉降点标记
        /// </summary>
        private void DrawingPointMarks(bool ToCanvas)
        {
            // Draws point marks for map 0 when enabled in the config, with the same selection and
            // date filter as DrawingSettlementLine, so marks fall exactly on drawn curves.
            TMassPointsData pMassPointData;

            TSettlementPointData pStData;
            double fFromView, fToView;
            int i;
            int itype;

            // itype is the DXF colour number of the curve's colour, needed only when the marks go
            // to DXF.
            itype = 1;

            i = -1;

            if (m_MapParameters.LineMapCfg.ThisCfg.m_bPointMarks)
            {
                fFromView = m_pFun.GetymdhmDouble(m_MapParameters.iFromDay);
                fToView = m_pFun.GetymdhmDouble(m_MapParameters.iToDay);

                pMassPointData = m_pTMassPointData.MNext;
                while (pMassPointData != null)
                {
                    pStData = pMassPointData.PNext;
                    if ( m_pFun.TwoDoublesCmp(pStData.ThisData.ymdhm, fFromView, 0.5) >= 0
                        && m_pFun.TwoDoublesCmp(pStData.ThisData.ymdhm, fToView, 0.5) <= 0
                        && pMassPointData.drawLine)
                    {
                        m_pFun.m_pen.Color = pMassPointData.cl;
                        itype = m_pFun.GetDXFColor(pMassPointData.cl);

                        // i is raised before use, so with several curves the first marked curve
                        // gets index 0, the next 1, and so on; with one curve every mark uses
                        // index -1.
                        if (m_iDrawMarkExamples > 1) i++;
                        m_pFun.DrawingPointMarksSCWY(ToCanvas, m_iMapType, itype, pMassPointData.MarkType, i, pMassPointData.PointName, pStData, m_pPointData0, m_MapParameters);
                    }
                    pMassPointData = pMassPointData.MNext;
                }
            }
        }

        /// <summary>
        /// 沉降点标记
        /// </summary>
        private void DrawingPointMarks1(bool ToCanvas)
        {
            // Time-map version of DrawingPointMarks: no date filter, type 4 drawn as type 1, and
            // each curve's header used as its own base.
            TMassPointsData pMassPointData;
            TSettlementPointData pStData;
            int i;
            int itype;
            int iMapType1;

            iMapType1 = m_iMapType;
            if (m_iMapType == 4)
                iMapType1 = 1;

            itype = 1;

            i = -1;

            if (m_MapParameters.LineMapCfg.ThisCfg.m_bPointMarks)
            {
                pMassPointData = m_pTMassPointData.MNext;
                while (pMassPointData != null)
                {
                    pStData = pMassPointData.PNext;
                    if (pMassPointData.drawLine)
                    {
                        m_pFun.m_pen.Color = pMassPointData.cl;
                        itype = m_pFun.GetDXFColor(pMassPointData.cl);

                        if (m_iDrawMarkExamples > 1) i++;
                        m_pFun.DrawingPointMarksSCWY(ToCanvas, iMapType1, itype, pMassPointData.MarkType, i, pMassPointData.PointName, pStData, pStData, m_MapParameters);
                    }
                    pMassPointData = pMassPointData.MNext;
                }
            }
        }

        /// <summary>
        /// Lays out the inner map rectangle at zero pan, then publishes the scales to the shared
        /// message and lets FromScaleSetSize derive the map size from them. For example, top margin
        /// 40, fDrawingScaleH 2, depth range 0–30 and fMaxMapHeight 10 give inner top 40 and inner
        /// bottom 40 + 60 + 10 = 110.
        /// </summary>
        private void SetMapForm()
        {
            m_pFun.SetMapParameters(m_pCommonMessage, m_MapParameters);

            // With a separate load axis, the inner map starts below it by the load axis height.
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine && m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                m_MapParameters.iMapInnerTop = (int)(m_pCommonMessage.fTopMargin + m_MapParameters.fDrawingScaleT * (m_MapParameters.iMaxT - m_MapParameters.iMinT));
            else
                m_MapParameters.iMapInnerTop = (int)(m_pCommonMessage.fTopMargin);

            m_MapParameters.iMapInnerBottom = (int)(m_MapParameters.iMapInnerTop + m_MapParameters.fDrawingScaleH * (m_MapParameters.iMaxT - m_MapParameters.iMinT) + m_pCommonMessage.fMaxMapHeight);
            m_MapParameters.iMapInnerLeft = (int)m_pCommonMessage.fLeftMargin;
            // Width in pixels is fDrawingScaleD × fMaxMapWidth.
            m_MapParameters.iMapInnerRight = (int)(m_MapParameters.iMapInnerLeft + m_MapParameters.fDrawingScaleD * m_pCommonMessage.fMaxMapWidth);

            m_pCommonMessage.fMapScale = m_MapParameters.fDrawingScaleD;
            m_pCommonMessage.fHScale = m_MapParameters.fDrawingScaleH;
            m_pCommonMessage.fTScale = m_MapParameters.fDrawingScaleT;

            m_pFun.FromScaleSetSize(m_pCommonMessage);
        }

        /// <summary>
        /// Refills the three period combo boxes from the freshly loaded list and sets the initial
        /// base, first and last periods. The boxes are disabled while they change so their
        /// SelectedIndexChanged handlers return at once.
        /// </summary>
        private void SetUpDowns()
        {
            TSettlementPointData Point;
            TMassPointsData pMassPoint;
            string cs;

            comboBox6.Enabled = false;
            comboBox4.Enabled = false;
            comboBox3.Enabled = false;

            comboBox6.Items.Clear();
            comboBox3.Items.Clear();
            comboBox4.Items.Clear();

            ComboBoxItem com;

            switch (m_iMapType)
            {
                // Depth map: one item per period curve; each item's value is the curve's header
                // node, whose TimesN identifies the period.
                case 0:     //深层位移，深度
                    {
                        pMassPoint = m_pTMassPointData.MNext;
                        while (pMassPoint != null)
                        {
                            com = new ComboBoxItem(pMassPoint.PointName, pMassPoint.PNext);
                            comboBox3.Items.Add(com);
                            comboBox4.Items.Add(com);
                            comboBox6.Items.Add(com);

                            pMassPoint = pMassPoint.MNext;
                        }

                        break;
                    }
                // Time maps: one item per data node of the first depth curve, labelled with the
                // period number in two digits (period 5 shows as 05) and its date; all three boxes
                // share the same item objects.
                case 1:     //深层位移，时间
                case 4:     //深层位移速度，时间
                    {
                        Boolean bShowHourAndMin = m_pFun.PointsShowHourAndMin(m_cCurrentPoint.PNext);

                        pMassPoint = m_pTMassPointData.MNext;
                        Point = pMassPoint.PNext;
                        Point = Point.Next;
                        while (Point != null)
                        {
                            cs = Point.ThisData.TimesN.ToString("d2") + ":" + m_pFun.ShowDateTime(bShowHourAndMin, Point);
                            com = new ComboBoxItem(cs, Point);
                            comboBox3.Items.Add(com);
                            comboBox4.Items.Add(com);
                            comboBox6.Items.Add(com);

                            Point = Point.Next;
                        }

                        break;
                    }
            }

            // m_iFromTime is 1-based. For example, 3 with ten periods selects index 2, while 12
            // with ten periods is too large and falls back to the first item.
            if (m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime > comboBox6.Items.Count)
                comboBox6.SelectedIndex = 0;
            else
                comboBox6.SelectedIndex = m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime - 1;

            // The first drawn period starts at the base period and the last at the final period.
            comboBox3.SelectedIndex = comboBox6.SelectedIndex;
            comboBox4.SelectedIndex = comboBox6.Items.Count - 1;

            comboBox6.Enabled = true;
            comboBox4.Enabled = true;
            comboBox3.Enabled = true;

            // The period numbers are read back from the chosen nodes; GetFromDayAndToDay and
            // GetFromDayAndToDay1 search for these numbers.
            com = (ComboBoxItem)comboBox6.Items[comboBox6.SelectedIndex];
            Point = (TSettlementPointData)com.Value;
            m_MapParameters.iStartHTimes = Point.ThisData.TimesN;

            com = (ComboBoxItem)comboBox3.Items[comboBox3.SelectedIndex];
            Point = (TSettlementPointData)com.Value;
            m_MapParameters.iFromTimes = Point.ThisData.TimesN;

            com = (ComboBoxItem)comboBox4.Items[comboBox4.SelectedIndex];
            Point = (TSettlementPointData)com.Value;
            m_MapParameters.iToTimes = Point.ThisData.TimesN;
        }

        /// <summary>
        /// Copies the line-map config and the layer's survey settings into m_MapParameters, and
        /// clears TimesDate, before a reload.
        /// </summary>
        private void SetMapCfgs()
        {
            m_MapParameters.TimesDate = null;

            m_MapParameters.LineMapCfg = m_pLineMapCfg;
            
            m_MapParameters.iDaysOfPerTime = m_cTCB.ThisData.DaysOfPerTime;
            m_MapParameters.cUnitDaysOfPerTime = m_cTCB.ThisData.cUnitDaysOfPerTime;
            m_MapParameters.iMeasureTimes = m_cTCB.ThisData.MeasureTimes;
            m_MapParameters.fMaxSettlement = m_cTCB.ThisData.MaxSettlement;
            m_MapParameters.cPartLineNotes = m_pFun.FromBytesToString(m_cTCB.ThisData.PartLineNotes);   
        }

        /// <summary>
        /// Builds the per-depth list for the time maps from the point's periods (PNext chain) and
        /// their depth readings (CXNext chain), then prunes, fills comboBox1 and picks default
        /// curves. It returns false after closing the form when no usable curve remains.
        /// </summary>
        private bool LoadPointFile1()
        {
            int i, j, iMarkType;
            TSettlementPointData pPointData = null;

            // Resets the list; any earlier per-depth list is dropped from this field.
            m_pTMassPointData = new TMassPointsData();	//建立位移链表结构
            TMassPointsData pMassPointData = m_pTMassPointData;
            pMassPointData.PNext = null;
            pMassPointData.MNext = null;
            
            iMarkType = 0;
            i = 0;

            // Colours start at the palette entry equal to the configured line colour, or at entry
            // 0 when none of the 20 matches, and then cycle.
            for (i = 0; i < 20; i++)
                if (m_pFun.m_fColors[i] == m_MapParameters.LineMapCfg.ThisCfg.m_cSettlementLineColor)
                    break;
            if (i == 20)
                i = 0;

            PointsData ItemPoint = m_cCurrentPoint.PNext;
            TCXData pCXData;
            // First pass creates one curve for every depth reading of every period. For example, 5
            // periods with 10 depths give 50 curves, each holding only a header with its depth in
            // Loads.
            while (ItemPoint != null)
            {
                pCXData = ItemPoint.CXNext;
                while (pCXData != null)
                {
                    pMassPointData.MNext = new TMassPointsData();
                    pMassPointData = pMassPointData.MNext;
                    pMassPointData.PNext = null;
                    pMassPointData.MNext = null;

                    pMassPointData.PNext = new TSettlementPointData();
                    pPointData = pMassPointData.PNext;
                    pPointData.Next = null;

                    pPointData.ThisData.Loads = pCXData.ThisData.SD;
                    // Curve names are the depth with one decimal and a metre sign, e.g. 12 becomes
                    // "12.0m".
                    pMassPointData.PointName = pCXData.ThisData.SD.ToString("f1") + "m";

                    // Curves start unselected; only curves whose drawLine is set later are drawn.
                    pMassPointData.drawLine = false;
                    pMassPointData.drawname = false;
                    pMassPointData.MarkType = iMarkType;
                    // Mark types cycle through 21 values and colours through 20, so curves 21 and
                    // 22 reuse the first mark and first colour respectively.
                    iMarkType++;
                    iMarkType %= 21;
                    pMassPointData.Fromdays = pMassPointData.Todays = 0;
                    pMassPointData.cl = m_pFun.m_fColors[i];

                    i++;
                    i %= 20;

                    pCXData = pCXData.Next;
                }
                ItemPoint = ItemPoint.Next;
            }

            //添值
            ItemPoint = m_cCurrentPoint.PNext;
            // Second pass: each reading is appended to the first curve whose depth is within 0.01
            // of it. Duplicate curves for the same depth keep only their header and are dropped by
            // the pruning below, leaving one curve per distinct depth with nodes in period order.
            while (ItemPoint != null)
            {
                pCXData = ItemPoint.CXNext;
                while (pCXData != null)
                {
                    pMassPointData = m_pTMassPointData.MNext;
                    while (pMassPointData != null)
                    {
                        pPointData = pMassPointData.PNext;
                        if (Math.Abs(pPointData.ThisData.Loads - pCXData.ThisData.SD) < 0.01)
                            break;

                        pMassPointData = pMassPointData.MNext;
                    }

                    // Walks to the curve's tail so readings are appended in period order.
                    while (pPointData.Next != null)
                    {
                        pPointData = pPointData.Next;
                    }

                    pPointData.Next = new TSettlementPointData();
                    pPointData = pPointData.Next;
                    pPointData.Next = null;

                    pPointData.ThisData.TimesN = ItemPoint.ThisData.TimesN;
                    pPointData.ThisData.Year = ItemPoint.ThisData.Year;
                    pPointData.ThisData.Month = ItemPoint.ThisData.Month;
                    pPointData.ThisData.Day = ItemPoint.ThisData.Day;

                    pPointData.ThisData.cHour = ItemPoint.ThisData.cHour;
                    pPointData.ThisData.cMinute = ItemPoint.ThisData.cMinute;
                    // ymdhm is the numeric date form that the date filters compare with
                    // TwoDoublesCmp.
                    pPointData.ThisData.ymdhm = m_pFun.GetymdhmDouble(pPointData);

                    pPointData.ThisData.Loads = pCXData.ThisData.SD;
                    pPointData.ThisData.H = pCXData.ThisData.WY;
                    pPointData.ThisData.Height = pCXData.ThisData.WY;

                    pCXData = pCXData.Next;
                }
                ItemPoint = ItemPoint.Next;
            }

            #region 重要的一步，去除只有一个观测点或一个观测数据的测线
            // Removes each curve without a header, or with a header but no data node. j = 1 keeps
            // the walk on the same predecessor so the newly linked next curve is checked too.
            pMassPointData = m_pTMassPointData;
            TMassPointsData pMassPointData1;
            while (pMassPointData != null)
            {
                j = 0;
                if (pMassPointData.MNext != null)
                {
                    pMassPointData1 = pMassPointData.MNext;
                    pPointData = pMassPointData1.PNext;
                    if (pPointData == null)
                    {
                        pMassPointData.MNext = pMassPointData1.MNext;
                        j = 1;
                    }
                    else
                        if (pPointData.Next == null)
                        {
                            pMassPointData.MNext = pMassPointData1.MNext;
                            j = 1;
                        }
                }
                if (j == 0)
                    pMassPointData = pMassPointData.MNext;
            }
            #endregion

            // Nothing left to draw: the form is closed and the caller stops.
            if (m_pTMassPointData.MNext == null)
            {
                this.Close();
                return false;
            }

            // comboBox1 is disabled while it fills, so setting its index below does not run its
            // handler.
            comboBox1.Enabled = false;
            comboBox1.Items.Clear();
            m_iDrawMarkExamples = 0;    //如果只有一根线，则一定使用圆形标记（即，相同的符号绘制多次）
            pMassPointData = m_pTMassPointData.MNext;
            while (pMassPointData != null)
            {
                m_iDrawMarkExamples++;
                comboBox1.Items.Add(pMassPointData.PointName);

                pMassPointData = pMassPointData.MNext;
            }

            comboBox1.SelectedIndex = 0;
            // Shows the first curve's colour to match the first item selected in comboBox1.
            panel2.BackColor = m_pTMassPointData.MNext.cl;
            comboBox1.Enabled = true;
            m_pFun.SelectTheMaxWY(m_pTMassPointData, 3);

            return true;
        }

        /// <summary>
        /// Builds the per-period list: one curve per period named by its number and date, a header
        /// node carrying that date, and one data node per depth reading with H as displacement. It
        /// then prunes, fills comboBox1 and picks default curves, and returns false after closing
        /// the form if nothing is left.
        /// </summary>
        private bool LoadPointFile()
        {
            m_pTMassPointData = new TMassPointsData();	//建立位移链表结构
            int i, j, iMarkType;
            TSettlementPointData pPointData;
            TMassPointsData pMassPointData = m_pTMassPointData;
            pMassPointData.PNext = null;
            pMassPointData.MNext = null;
         
            Boolean bShowHourAndMin;

            TMassPointsData pMassPointData1;
            PointsData ItemPoint;
            TCXData pCXData;

            // Decides once whether period dates show hour and minute, so all curve names use the
            // same format.
            bShowHourAndMin = m_pFun.PointsShowHourAndMin(m_cCurrentPoint.PNext);
            iMarkType = 0;
            i = 0;

            for (i = 0; i < 20; i++)
                if (m_pFun.m_fColors[i] == m_MapParameters.LineMapCfg.ThisCfg.m_cSettlementLineColor)
                    break;
            if (i == 20)
                i = 0;

            ItemPoint = m_cCurrentPoint.PNext;
            while (ItemPoint != null)
            {
                pMassPointData.MNext = new TMassPointsData();
                pMassPointData = pMassPointData.MNext;
                pMassPointData.PNext = null;
                pMassPointData.MNext = null;

                // PointNoteName holds just the period number and is passed to the note routines;
                // PointName adds the date for display.
                pMassPointData.PointNoteName= ItemPoint.ThisData.TimesN.ToString();
                pMassPointData.PointName = pMassPointData.PointNoteName + ":" + m_pFun.ShowDateTime(bShowHourAndMin, ItemPoint);
                pMassPointData.drawname = false;
                pMassPointData.drawLine = false;
                pMassPointData.MarkType = iMarkType;
                iMarkType++;
                iMarkType %= 21;
                pMassPointData.Fromdays = pMassPointData.Todays = 0;
                pMassPointData.cl = m_pFun.m_fColors[i];

                i++;
                i %= 20;

                pMassPointData.PNext = new TSettlementPointData();
                pPointData = pMassPointData.PNext;
                pPointData.Next = null;

                pPointData.ThisData.TimesN = ItemPoint.ThisData.TimesN;
                pPointData.ThisData.Year = ItemPoint.ThisData.Year;
                pPointData.ThisData.Month = ItemPoint.ThisData.Month;
                pPointData.ThisData.Day = ItemPoint.ThisData.Day;
                pPointData.ThisData.cHour = ItemPoint.ThisData.cHour;
                pPointData.ThisData.cMinute = ItemPoint.ThisData.cMinute;
                pPointData.ThisData.ymdhm = m_pFun.GetymdhmDouble(pPointData);

                pCXData = ItemPoint.CXNext;
                while (pCXData != null)
                {
                    pPointData.Next = new TSettlementPointData();
                    pPointData = pPointData.Next;
                    pPointData.Next = null;

                    pPointData.ThisData.Loads = pCXData.ThisData.SD;
                    pPointData.ThisData.H = pCXData.ThisData.WY;
                    pPointData.ThisData.Height = pCXData.ThisData.WY;
                    // Speed starts at 0 on every depth node.
                    pPointData.ThisData.Speed = 0;

                    pCXData = pCXData.Next;
                }

                ItemPoint = ItemPoint.Next;
            }

            // The data view menu item is captioned from this window's title.
            ViewDataFile1.Text = this.Text + " 原始绘图数据";

            // Data file name for the data view: the layer's full name, the point name and the map
            // kind.
            switch (m_iMapType)
            {
                case 0:     //深层位移，深度
                    {
                        m_cDataFileName = m_pFun.GetFullName(m_pCommonMessage.CurrentProject, m_pCommonMessage.CurrentBuilding, m_cTCB, false) + "-" + m_pFun.FromBytesToString(m_pNewPoint.ThisData.PointsName1) + "(深度_位移)-绘图数据";
                        break;
                    }
                case 1:     //深层位移，时间
                case 4:     //深层位移速度，时间
                    {
                        m_cDataFileName = m_pFun.GetFullName(m_pCommonMessage.CurrentProject, m_pCommonMessage.CurrentBuilding, m_cTCB, false) + "-" + m_pFun.FromBytesToString(m_pNewPoint.ThisData.PointsName1) + "(时间_位移)-绘图数据";
                        break;
                    }
            }

            #region 重要的一步，去除只有一个观测点或一个观测数据的测线
            // Same pruning as in LoadPointFile1: periods with no depth readings are removed.
            pMassPointData = m_pTMassPointData;
            while (pMassPointData != null)
            {
                j = 0;
                if (pMassPointData.MNext != null)
                {
                    pMassPointData1 = pMassPointData.MNext;
                    pPointData = pMassPointData1.PNext;
                    if (pPointData == null)
                    {
                        pMassPointData.MNext = pMassPointData1.MNext;
                        j = 1;
                    }
                    else
                        if (pPointData.Next == null)
                        {
                            pMassPointData.MNext = pMassPointData1.MNext;
                            j = 1;
                        }
                }
                if (j == 0)
                pMassPointData = pMassPointData.MNext;
            }
            #endregion

            if (m_pTMassPointData.MNext == null)
            {
                this.Close();
                return false;
            }

            comboBox1.Enabled = false;
            comboBox1.Items.Clear();
            m_iDrawMarkExamples = 0;    //如果只有一根线，则一定使用圆形标记（即，相同的符号绘制多次）
            pMassPointData = m_pTMassPointData.MNext;
            while (pMassPointData != null)
            {
                m_iDrawMarkExamples++;
                comboBox1.Items.Add(pMassPointData.PointName);

                pMassPointData = pMassPointData.MNext;
            }

            comboBox1.SelectedIndex = 0;
            panel2.BackColor = m_pTMassPointData.MNext.cl;
            comboBox1.Enabled = true;
            m_pFun.SelectTheLastTimes(m_pTMassPointData, 3);

            return true;
        }
        #endregion

        #region 数据的处理过程
        /// <summary>
        /// 处理日期，前提按照时间的次序排列
        /// </summary>
        private bool GetFromDayAndToDay(TMapParameters MapPs)
        {
            // Fills the base, first and last date arrays (year, month, day, hour, minute) from the
            // curve headers whose period numbers match, and remembers the base header in
            // m_pPointData0. It returns false when any of the three periods is missing, which a
            // year of 0 reveals.
            int j;
            TMassPointsData pMassPointData;
            TSettlementPointData pPointData;

            //查找起始天
            for (j = 0; j < 5; j++)
            {
                MapPs.iStartHDay[j] = 0;
                MapPs.iFromDay[j] = 0;
                MapPs.iToDay[j] = 0;
            }

            pMassPointData = m_pTMassPointData.MNext;
            while (pMassPointData != null)
            {
                pPointData = pMassPointData.PNext;
                if (pPointData.ThisData.TimesN == MapPs.iStartHTimes)
                {
                    m_pPointData0 = pPointData;
                    MapPs.iStartHDay[0] = pPointData.ThisData.Year;
                    MapPs.iStartHDay[1] = pPointData.ThisData.Month;
                    MapPs.iStartHDay[2] = pPointData.ThisData.Day;
                    MapPs.iStartHDay[3] = pPointData.ThisData.cHour;
                    MapPs.iStartHDay[4] = pPointData.ThisData.cMinute;
                }

                if (pPointData.ThisData.TimesN == MapPs.iFromTimes)
                {
                    MapPs.iFromDay[0] = pPointData.ThisData.Year;
                    MapPs.iFromDay[1] = pPointData.ThisData.Month;
                    MapPs.iFromDay[2] = pPointData.ThisData.Day;
                    MapPs.iFromDay[3] = pPointData.ThisData.cHour;
                    MapPs.iFromDay[4] = pPointData.ThisData.cMinute;
                }

                if (pPointData.ThisData.TimesN == MapPs.iToTimes)
                {
                    MapPs.iToDay[0] = pPointData.ThisData.Year;
                    MapPs.iToDay[1] = pPointData.ThisData.Month;
                    MapPs.iToDay[2] = pPointData.ThisData.Day;
                    MapPs.iToDay[3] = pPointData.ThisData.cHour;
                    MapPs.iToDay[4] = pPointData.ThisData.cMinute;
                }

                pMassPointData = pMassPointData.MNext;
            }

            // Only the year is checked, since a matched period always writes a year from the data.
            if (MapPs.iFromDay[0] == 0 || MapPs.iToDay[0] == 0 || MapPs.iStartHDay[0] == 0)
                return false;

            return true;
        }

        /// <summary>
        /// 处理日期，前提按照时间的次序排列
        /// </summary>
        private bool GetFromDayAndToDay1(TMapParameters MapPs)
        {
            // Time-map version: searches the data nodes of the first depth curve for the three
            // period numbers instead of curve headers. It does not touch m_pPointData0.
            int j;
            TMassPointsData pMassPointData;
            TSettlementPointData pPointData;

            //查找起始天
            for (j = 0; j < 5; j++)
            {
                MapPs.iStartHDay[j] = 0;
                MapPs.iFromDay[j] = 0;
                MapPs.iToDay[j] = 0;
            }

            pMassPointData = m_pTMassPointData.MNext;
            pPointData = pMassPointData.PNext;
            pPointData = pPointData.Next;
            while (pPointData != null)
            {
                if (pPointData.ThisData.TimesN == MapPs.iStartHTimes)
                {
                    MapPs.iStartHDay[0] = pPointData.ThisData.Year;
                    MapPs.iStartHDay[1] = pPointData.ThisData.Month;
                    MapPs.iStartHDay[2] = pPointData.ThisData.Day;
                    MapPs.iStartHDay[3] = pPointData.ThisData.cHour;
                    MapPs.iStartHDay[4] = pPointData.ThisData.cMinute;
                }

                if (pPointData.ThisData.TimesN == MapPs.iFromTimes)
                {
                    MapPs.iFromDay[0] = pPointData.ThisData.Year;
                    MapPs.iFromDay[1] = pPointData.ThisData.Month;
                    MapPs.iFromDay[2] = pPointData.ThisData.Day;
                    MapPs.iFromDay[3] = pPointData.ThisData.cHour;
                    MapPs.iFromDay[4] = pPointData.ThisData.cMinute;
                }

                if (pPointData.ThisData.TimesN == MapPs.iToTimes)
                {
                    MapPs.iToDay[0] = pPointData.ThisData.Year;
                    MapPs.iToDay[1] = pPointData.ThisData.Month;
                    MapPs.iToDay[2] = pPointData.ThisData.Day;
                    MapPs.iToDay[3] = pPointData.ThisData.cHour;
                    MapPs.iToDay[4] = pPointData.ThisData.cMinute;
                }

                pPointData = pPointData.Next;
            }

            if (MapPs.iFromDay[0] == 0 || MapPs.iToDay[0] ==0 || MapPs.iStartHDay[0] == 0)
                return false;

            return true;
        }

        /// <summary>
        /// Gives each period header its Days relative to the first curve's header through
        /// m_pFun.TwoDays, so the first period is compared with itself.
        /// </summary>
        private void CalCulateDays()
        {
            TMassPointsData pMassPointData;
            TSettlementPointData pPointData, pPointData0;

            pMassPointData = m_pTMassPointData.MNext;
            pPointData0 = pMassPointData.PNext;
            while (pMassPointData != null)
            {
                pPointData = pMassPointData.PNext;

                pPointData.ThisData.Days = m_pFun.TwoDays(true, pPointData.ThisData.Year, pPointData.ThisData.Month, pPointData.ThisData.Day,
                    pPointData.ThisData.cHour, pPointData.ThisData.cMinute, pPointData0.ThisData.Year, pPointData0.ThisData.Month,
                    pPointData0.ThisData.Day ,pPointData0.ThisData.cHour, pPointData0.ThisData.cMinute);

                pMassPointData = pMassPointData.MNext;
            }
        }

        /// <summary>
        /// Works out Days and ymdhm for the first depth curve's data nodes relative to its first
        /// node, then copies them by position onto every other depth curve. Each other curve must
        /// have no more data nodes than the first and must list the same periods in the same order.
        /// </summary>
        private void CalCulateDays1()
        {
            TMassPointsData pMassPointData;
            TSettlementPointData pPointData, pPointData0;

            pMassPointData = m_pTMassPointData.MNext;
            pPointData = pMassPointData.PNext;
            pPointData = pPointData.Next;
            pPointData0 = pPointData;
            while (pPointData != null)
            {
                pPointData.ThisData.Days = m_pFun.TwoDays(true, pPointData.ThisData.Year, pPointData.ThisData.Month, pPointData.ThisData.Day,
                   pPointData.ThisData.cHour, pPointData.ThisData.cMinute, pPointData0.ThisData.Year, pPointData0.ThisData.Month,
                   pPointData0.ThisData.Day, pPointData0.ThisData.cHour, pPointData0.ThisData.cMinute);

                pPointData.ThisData.ymdhm = m_pFun.GetymdhmDouble(pPointData);
                pPointData = pPointData.Next;
            }

            pMassPointData = m_pTMassPointData.MNext;
            pPointData0 = pMassPointData.PNext;
            pPointData0 = pPointData0.Next;

            pMassPointData = m_pTMassPointData.MNext;
            pMassPointData = pMassPointData.MNext;
            while (pMassPointData != null)
            {
                pPointData0 = m_pTMassPointData.MNext.PNext;
                pPointData0 = pPointData0.Next;

                pPointData = pMassPointData.PNext;
                pPointData = pPointData.Next;
                while (pPointData != null)
                {
                    pPointData.ThisData.Days = pPointData0.ThisData.Days;
                    pPointData.ThisData.ymdhm = pPointData0.ThisData.ymdhm;
                    pPointData0 = pPointData0.Next;

                    pPointData = pPointData.Next;
                }

                pMassPointData = pMassPointData.MNext;
            }
        }

        /// <summary>
        /// 处理横坐标和备注
        /// </summary>
        private void CalCulateSettlementNotesMassSCWY()
        {
            // Works out the map-0 notes. For each period curve in the date range (and selected,
            // when the notes apply only to selected curves) it records notes against the base
            // period and, when the previous curve is exactly the preceding period, notes for that
            // single step.
            double fFromView, fToView;
            TMassPointsData pMassPointData;
            TSettlementPointData pPointData, pOld;

            // Clears the notes before recomputing them, so values from an earlier draw cannot
            // carry over.
            m_pFun.ResetSettlementNotes(m_MapParameters);

            // comboBox6 工作图需要从那期开始				// comboBox3 从那期开始		// comboBox4 到那期结束

            double fStartHD = m_pFun.GetymdhmDouble(m_MapParameters.iStartHDay);//用作初始阶段

            fFromView = m_pFun.GetymdhmDouble(m_MapParameters.iFromDay);
            fToView = m_pFun.GetymdhmDouble(m_MapParameters.iToDay);

            pMassPointData = m_pTMassPointData.MNext;
            // pOld starts as the first curve's own header, so the step test fails for that curve.
            pOld = pMassPointData.PNext;
            while (pMassPointData != null)
            {
                pPointData = pMassPointData.PNext;

                bool IfDraw = true;
                if (m_MapParameters.LineMapCfg.ThisCfg.m_bOnlyForSelected)
                    IfDraw = pMassPointData.drawLine;

                if (m_pFun.TwoDoublesCmp(pPointData.ThisData.ymdhm, fFromView,0.5) >= 0
                    && m_pFun.TwoDoublesCmp(pPointData.ThisData.ymdhm, fToView, 0.5) <= 0
                    && IfDraw)
                {
                    m_pFun.CalCulateSettlementNotesSCWY(pPointData, m_pPointData0, m_MapParameters, pMassPointData.PointNoteName);

                    // Step notes need consecutive period numbers; a gap, such as periods 3 and 5
                    // after pruning, skips them.
                    if(pOld.ThisData.TimesN +1 == pPointData.ThisData.TimesN)
                        m_pFun.CalCulateSettlementNotesSCWY1(pOld, pPointData, m_MapParameters, pMassPointData.PointNoteName);

                    // The two last-period notes are blanked for every curve in range and filled
                    // only for the curve at the last date, so they end up describing the last
                    // period's step from its predecessor.
                    m_pFun.SetAMapNotes(m_MapParameters.TMap_LastTimesH, 0, 0, " ", null, 0);
                    m_pFun.SetAMapNotes(m_MapParameters.TMap_LastTimesHSpeed, 0, 0, " ", null, 0);

                    if (m_pFun.TwoDoublesCmp(pPointData.ThisData.ymdhm, fToView, 0.5) == 0)
                        if (pOld.ThisData.TimesN + 1 == pPointData.ThisData.TimesN) 
                            m_pFun.CalCulateSettlementNotesSCWY2(pOld, pPointData, m_MapParameters, pMassPointData.PointNoteName);
                }

                pOld = pPointData;

                pMassPointData = pMassPointData.MNext;
            }
        }

        /// <summary>
        /// Works out the time-map notes and stores speeds on the nodes. Speed is displacement since
        /// the start divided by days since the start; ThisSpeed is the change from the previous
        /// period divided by the days between them. For example, H 12.0 at Days 30 with fh0 2.0 and
        /// iD0 10 gives displacement 10 and Speed 0.5.
        /// </summary>
        private void CalCulateSettlementNotesMassSCWY1()
        {
            TMassPointsData pMassPointData;
            TSettlementPointData pPointData;
            TSettlementPointData pOld = null;

            m_pFun.ResetSettlementNotes(m_MapParameters);

            string s;
            double fStartHD = m_pFun.GetymdhmDouble(m_MapParameters.iStartHDay);//用作初始阶段
            double fS1, fSpeed;

            double fFromView, fToView;
            fFromView = m_pFun.GetymdhmDouble(m_MapParameters.iFromDay);
            fToView = m_pFun.GetymdhmDouble(m_MapParameters.iToDay);

            pMassPointData = m_pTMassPointData.MNext;
            pPointData = pMassPointData.PNext;
            pPointData = pPointData.Next;

            // The first block records, for the first depth curve only, the displacement and speed
            // at the last date; it is skipped when GetTheStartH0 fails.
            if ( m_pFun.GetTheStartH0(pMassPointData.PNext,m_MapParameters))
            while (pPointData != null)
            {
                if (m_pFun.TwoDoublesCmp(pPointData.ThisData.ymdhm, fToView, 0.5) == 0)
                {
                    s = pPointData.ThisData.TimesN.ToString() + "," + pPointData.ThisData.Loads.ToString("f1") + "m";

                    fS1 = pPointData.ThisData.H - m_MapParameters.fh0;

                    m_pFun.SetAMapNotes(m_MapParameters.TMap_H, fS1, pPointData.ThisData.TimesN, s, pPointData, 0);

                    if (pPointData.ThisData.Days - m_MapParameters.iD0 > 0)
                    {
                        fSpeed = fS1 / (pPointData.ThisData.Days - m_MapParameters.iD0);
                        m_pFun.SetAMapNotes(m_MapParameters.TMap_HSpeed, fSpeed, pPointData.ThisData.TimesN, s, pPointData, 0);
                    }

                    break;
                }
                pPointData = pPointData.Next;
            }


            // Second block: every selected curve is scanned, keeping the largest displacement and
            // speed by absolute value, the largest single-period changes, and the last period's
            // change.
            pMassPointData = m_pTMassPointData.MNext;
            while (pMassPointData != null)
            {
                pPointData = pMassPointData.PNext;
                pPointData = pPointData.Next;

                bool IfDraw = true;
                if (m_MapParameters.LineMapCfg.ThisCfg.m_bOnlyForSelected)
                    IfDraw = pMassPointData.drawLine;

                if (IfDraw)
                {
                    // GetTheStartH0 sets the fh0 and iD0 start values for this curve; if it fails,
                    // all notes after this point are left unfilled.
                    if (!m_pFun.GetTheStartH0(pMassPointData.PNext, m_MapParameters))
                        return ;

                    while (pPointData != null)
                    {
                        if (m_pFun.TwoDoublesCmp(pPointData.ThisData.ymdhm, fFromView, 0.5) >= 0
                            && m_pFun.TwoDoublesCmp(pPointData.ThisData.ymdhm, fToView, 0.5) <= 0)
                        {
                            s = pPointData.ThisData.TimesN.ToString() + "," + pPointData.ThisData.Loads.ToString("f1") + "m";
                            fS1 = pPointData.ThisData.H - m_MapParameters.fh0;

                            if (Math.Abs(fS1) >= Math.Abs(m_MapParameters.TMap_MaxH.fValue))
                                m_pFun.SetAMapNotes(m_MapParameters.TMap_MaxH, fS1, pPointData.ThisData.TimesN, s, pPointData, 0);

                            // Speed is stored only after the start day; at the start itself the
                            // divisor would be zero.
                            if (pPointData.ThisData.Days - m_MapParameters.iD0 > 0)
                            {
                                fSpeed = fS1 / (pPointData.ThisData.Days - m_MapParameters.iD0);
                                pPointData.ThisData.Speed = fSpeed;

                                if (Math.Abs(fSpeed) >= Math.Abs(m_MapParameters.TMap_MaxHSpeed.fValue))
                                    m_pFun.SetAMapNotes(m_MapParameters.TMap_MaxHSpeed, fSpeed, pPointData.ThisData.TimesN, s, pPointData, 0);
                            }

                            // Reset so nodes without a consecutive predecessor show zero
                            // per-period speed.
                            pPointData.ThisData.ThisSpeed = 0;

                            // The first node in range is not compared with the node before it.
                            // pOld carries over from the previous curve's last node, and the
                            // period-number test rejects that pairing when a curve starts over at
                            // early periods.
                            if (pOld != null)
                                if (m_pFun.TwoDoublesCmp(pPointData.ThisData.ymdhm, fFromView, 0.5) > 0)
                                    if (pOld.ThisData.TimesN + 1 == pPointData.ThisData.TimesN)
                                    {
                                        fS1 = pPointData.ThisData.H - pOld.ThisData.H;
                                        if (Math.Abs(fS1) >= Math.Abs(m_MapParameters.TMap_MaxTimeH.fValue))
                                            m_pFun.SetAMapNotes(m_MapParameters.TMap_MaxTimeH, fS1, pPointData.ThisData.TimesN, s, pPointData, 0);
                                      
                                        fSpeed = fS1 / (pPointData.ThisData.Days - pOld.ThisData.Days);
                                        if (Math.Abs(fSpeed) >= Math.Abs(m_MapParameters.TMap_MaxTimeHSpeed.fValue))
                                            m_pFun.SetAMapNotes(m_MapParameters.TMap_MaxTimeHSpeed, fSpeed, pPointData.ThisData.TimesN, s, pPointData, 0);

                                        pPointData.ThisData.ThisSpeed = fSpeed;
                                    }

                            if (pOld != null)
                                if (m_pFun.TwoDoublesCmp(pPointData.ThisData.ymdhm, fToView, 0.5) == 0)
                                    if (pOld.ThisData.TimesN + 1 == pPointData.ThisData.TimesN)
                                    {
                                        fS1 = pPointData.ThisData.H - pOld.ThisData.H;
                                        if (Math.Abs(fS1) >= Math.Abs(m_MapParameters.TMap_LastTimesH.fValue))
                                            m_pFun.SetAMapNotes(m_MapParameters.TMap_LastTimesH, fS1, pPointData.ThisData.TimesN, s, pPointData, 0);

                                        fSpeed = fS1 / (pPointData.ThisData.Days - pOld.ThisData.Days);
                                        if (Math.Abs(fSpeed) >= Math.Abs(m_MapParameters.TMap_LastTimesHSpeed.fValue))
                                            m_pFun.SetAMapNotes(m_MapParameters.TMap_LastTimesHSpeed, fSpeed, pPointData.ThisData.TimesN, s, pPointData, 0);
                                    }
                        }
                        // pOld follows every node, in range or not, so the consecutive test always
                        // looks at the node just before in the same curve.
                        pOld = pPointData;

                        pPointData = pPointData.Next;
                    }
                }

                pMassPointData = pMassPointData.MNext;
            }
        }

        /// <summary>
        /// 横纵坐标单位 
        /// </summary>
        private void GetMaxMinHandDays()
        {
            // Depth-map ranges: iMaxH/iMinH span the displacement relative to the base period over
            // selected curves in range, and iMaxT/iMinT span the depths. The ±99999999 start
            // values mark "nothing found" and are replaced by defaults afterwards.
            m_MapParameters.iMaxH = -99999999;
            m_MapParameters.iMinH = 99999999;
            m_MapParameters.iMaxT = -99999999;
            m_MapParameters.iMinT = 99999999;
            m_MapParameters.iMaxS = -99999999;
            m_MapParameters.iMinS = 99999999;

            // Speed has no axis on the depth map, so its range is fixed at zero.
            m_MapParameters.iMaxS = 0;
            m_MapParameters.iMinS = 0;

            TMassPointsData pMassPointData;
            TSettlementPointData pPointData;
            double fFromView, fToView;

            fFromView = m_pFun.GetymdhmDouble(m_MapParameters.iFromDay);
            fToView = m_pFun.GetymdhmDouble(m_MapParameters.iToDay);

            pMassPointData = m_pTMassPointData.MNext;
            while (pMassPointData != null)
            {
                pPointData = pMassPointData.PNext;

                if ( m_pFun.TwoDoublesCmp(pPointData.ThisData.ymdhm, fFromView, 0.5) >= 0
                    && m_pFun.TwoDoublesCmp(pPointData.ThisData.ymdhm, fToView, 0.5) <= 0
                    && pMassPointData.drawLine)
                {
                    pPointData = pPointData.Next;

                    // Data nodes are paired with the base period's nodes by position, which needs
                    // the base period to have at least as many depth readings as each curve.
                    TSettlementPointData pStartData = m_pPointData0.Next;
                    while (pPointData != null)
                    {
                        if (pPointData.ThisData.H - pStartData.ThisData.H > m_MapParameters.iMaxH)
                            m_MapParameters.iMaxH = pPointData.ThisData.H - pStartData.ThisData.H;
                        if (pPointData.ThisData.H - pStartData.ThisData.H < m_MapParameters.iMinH)
                            m_MapParameters.iMinH = pPointData.ThisData.H - pStartData.ThisData.H;

                        if (pPointData.ThisData.Loads > m_MapParameters.iMaxT)
                            m_MapParameters.iMaxT = pPointData.ThisData.Loads;
                        if (pPointData.ThisData.Loads < m_MapParameters.iMinT)
                            m_MapParameters.iMinT = pPointData.ThisData.Loads;

                        pStartData = pStartData.Next;
                        pPointData = pPointData.Next;
                    }
                }

                pMassPointData = pMassPointData.MNext;
            }
            // Only values still at their start value exceed 99999990, so these defaults apply only
            // when no curve contributed: displacement 0–10 and depth 0–50.
            if (Math.Abs(m_MapParameters.iMaxH) > 99999990)
                m_MapParameters.iMaxH = 10;
            if (Math.Abs(m_MapParameters.iMinH) > 99999990)
                m_MapParameters.iMinH = 0;
            if (Math.Abs(m_MapParameters.iMaxT) > 99999990)
                m_MapParameters.iMaxT = 50;
            if (Math.Abs(m_MapParameters.iMinT) > 99999990)
                m_MapParameters.iMinT = 0;
            if (Math.Abs(m_MapParameters.iMaxS) > 99999990)
                m_MapParameters.iMaxS = 10;
            if (Math.Abs(m_MapParameters.iMinS) > 99999990)
                m_MapParameters.iMinS = 0;

            // Depths are converted to the chosen axis unit with the helper's factor table before
            // gridding.
            m_MapParameters.iMaxT *= m_pFun.fUnitParameter[m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteTUnit];
            m_MapParameters.iMinT *= m_pFun.fUnitParameter[m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteTUnit];
            double a = m_MapParameters.iMaxT;
            double b = m_MapParameters.iMinT;

            // IntToGridMaxMinHTS rounds the ranges to grid steps. The deepest depth is then put
            // back unrounded, so the depth axis ends exactly at the last reading while its start
            // keeps the gridded value.
            m_pFun.IntToGridMaxMinHTS(m_MapParameters, m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteHUnit);

            m_MapParameters.iMaxT = a;
        }

        /// <summary>
        /// Time-map ranges: displacement from each selected curve's start value fh0, and speed from
        /// Speed or, with speed type 1, ThisSpeed, both over the date range. The depth range is
        /// never scanned here, so iMaxT and iMinT always fall back to 50 and 0.
        /// </summary>
        private void GetMaxMinHandDays1()
        {
            m_MapParameters.iMaxH = -99999999;
            m_MapParameters.iMinH = 99999999;
            m_MapParameters.iMaxT = -99999999;
            m_MapParameters.iMinT = 99999999;
            m_MapParameters.iMaxS = -99999999;
            m_MapParameters.iMinS = 99999999;
 
            TMassPointsData pMassPointData;
            TSettlementPointData pPointData;
            double fFromView;
            double fToView;
            double ff;

            fFromView = m_pFun.GetymdhmDouble(m_MapParameters.iFromDay);
            fToView = m_pFun.GetymdhmDouble(m_MapParameters.iToDay);

            pMassPointData = m_pTMassPointData.MNext;
            while (pMassPointData != null)
            {
                if (pMassPointData.drawLine)
                {
                    // A curve whose start value cannot be found stops the scan of all later curves
                    // too.
                    if (!m_pFun.GetTheStartH0(pMassPointData.PNext, m_MapParameters))
                        break;

                    pPointData = pMassPointData.PNext;
                    pPointData = pPointData.Next;

                    while (pPointData != null)
                    {
                        if (m_pFun.TwoDoublesCmp(pPointData.ThisData.ymdhm, fFromView, 0.5) >= 0
                            && m_pFun.TwoDoublesCmp(pPointData.ThisData.ymdhm, fToView, 0.5) <= 0)
                        {
                            if (pPointData.ThisData.H - m_MapParameters.fh0 > m_MapParameters.iMaxH)
                                m_MapParameters.iMaxH = pPointData.ThisData.H - m_MapParameters.fh0;

                            if (pPointData.ThisData.H - m_MapParameters.fh0 < m_MapParameters.iMinH)
                                m_MapParameters.iMinH = pPointData.ThisData.H - m_MapParameters.fh0;

                            ff = pPointData.ThisData.Speed;
                            if (m_MapParameters.LineMapCfg.ThisCfg.m_iSpeedType == 1)
                                ff = pPointData.ThisData.ThisSpeed;
                            if (ff > m_MapParameters.iMaxS)
                                m_MapParameters.iMaxS = ff;
                            if (ff < m_MapParameters.iMinS)
                                m_MapParameters.iMinS = ff;
                        }

                        pPointData = pPointData.Next;
                    }
                }

                pMassPointData = pMassPointData.MNext;
            }

            // Speed limits are scaled into the chosen speed unit before gridding.
            m_MapParameters.iMaxS *= m_MapParameters.fSpeedEcof;
            m_MapParameters.iMinS *= m_MapParameters.fSpeedEcof;

            if (Math.Abs(m_MapParameters.iMaxH) > 99999990)
                m_MapParameters.iMaxH = 10;
            if (Math.Abs(m_MapParameters.iMinH) > 99999990)
                m_MapParameters.iMinH = 0;
            if (Math.Abs(m_MapParameters.iMaxT) > 99999990)
                m_MapParameters.iMaxT = 50;
            if (Math.Abs(m_MapParameters.iMinT) > 99999990)
                m_MapParameters.iMinT = 0;
            if (Math.Abs(m_MapParameters.iMaxS) > 99999990)
                m_MapParameters.iMaxS = 10;
            if (Math.Abs(m_MapParameters.iMinS) > 99999990)
                m_MapParameters.iMinS = 0;

            m_pFun.IntToGridMaxMinHTS(m_MapParameters, m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteHUnit);

        }
        #endregion

        #region 鼠标、按键等、comboBox等功能的开发

        /// <summary>
        /// Base-period change. The 1-based choice is saved in the config and the project is flagged
        /// unsaved. The first drawn period then follows the base, the last is reset to the end if
        /// it now lies before the first, and if any period changed the scale is recomputed and the
        /// map repainted.
        /// </summary>
        private void comboBox6_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (!comboBox6.Enabled)
                return;

            if (m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime != comboBox6.SelectedIndex + 1)
            {
                m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime = comboBox6.SelectedIndex + 1;
                m_cSTPjsData.bSTDataSaved = false;
            }

            // For the speed map a full reload is requested, which refills all three boxes and
            // restarts from the saved base period.
            if (m_iMapType == 4)
            {
                m_bHaveLoadedDate = false;
                pictureBox1.Invalidate();
                return;
            }

            // comboBox3 is moved while disabled, so its handler does not fire for this change.
            comboBox3.Enabled = false;
            comboBox3.SelectedIndex = comboBox6.SelectedIndex;
            comboBox3.Enabled = true;

            if (comboBox3.SelectedIndex > comboBox4.SelectedIndex)
            {
                comboBox4.Enabled = false;
                comboBox4.SelectedIndex = comboBox4.Items.Count -1;
                comboBox4.Enabled = true;
            }

            TSettlementPointData pPointData;
            int iStartHTimes, iFromTimes, iToTimes;

            ComboBoxItem com = (ComboBoxItem)comboBox6.Items[comboBox6.SelectedIndex];
            pPointData = (TSettlementPointData)com.Value;
            iStartHTimes = pPointData.ThisData.TimesN;

            com = (ComboBoxItem)comboBox3.Items[comboBox3.SelectedIndex];
            pPointData = (TSettlementPointData)com.Value;
            iFromTimes = pPointData.ThisData.TimesN;

            com = (ComboBoxItem)comboBox4.Items[comboBox4.SelectedIndex];
            pPointData = (TSettlementPointData)com.Value;
            iToTimes = pPointData.ThisData.TimesN;

            if (m_MapParameters.iStartHTimes != iStartHTimes
                || m_MapParameters.iFromTimes != iFromTimes
                || m_MapParameters.iToTimes != iToTimes)
            {
                m_MapParameters.iStartHTimes = iStartHTimes;
                m_MapParameters.iFromTimes = iFromTimes;
                m_MapParameters.iToTimes = iToTimes;

                // -1 makes the next draw fit the scale to the new period range and reset the pan.
                m_MapParameters.fDrawingScaleD = -1;
                m_bResetNamePosition = true;

                pictureBox1.Invalidate();
            }
        }

        /// <summary>
        /// First-period change. When the first period reaches or passes the last, the last is reset
        /// to the final period. Setting comboBox4 here runs its handler, which also repaints. The
        /// scale is kept, unlike on a base change.
        /// </summary>
        private void comboBox3_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (!comboBox3.Enabled)
                return;

            if (comboBox3.SelectedIndex >= comboBox4.SelectedIndex)
                comboBox4.SelectedIndex = comboBox4.Items.Count -1;

            TSettlementPointData pPointData;
            int iStartHTimes, iFromTimes, iToTimes;

            ComboBoxItem com = (ComboBoxItem)comboBox6.Items[comboBox6.SelectedIndex];
            pPointData = (TSettlementPointData)com.Value;
            iStartHTimes = pPointData.ThisData.TimesN;

            com = (ComboBoxItem)comboBox3.Items[comboBox3.SelectedIndex];
            pPointData = (TSettlementPointData)com.Value;
            iFromTimes = pPointData.ThisData.TimesN;

            com = (ComboBoxItem)comboBox4.Items[comboBox4.SelectedIndex];
            pPointData = (TSettlementPointData)com.Value;
            iToTimes = pPointData.ThisData.TimesN;

            if (m_MapParameters.iStartHTimes != iStartHTimes
                || m_MapParameters.iFromTimes != iFromTimes
                || m_MapParameters.iToTimes != iToTimes)
            {
                m_MapParameters.iStartHTimes = iStartHTimes;
                m_MapParameters.iFromTimes = iFromTimes;
                m_MapParameters.iToTimes = iToTimes;

                pictureBox1.Invalidate();
            }
        }

        /// <summary>
        /// Last-period change. If the chosen last period lies before the first or before the base,
        /// it jumps to the final period. That re-enters this handler once, and the second pass
        /// finds nothing to correct.
        /// </summary>
        private void comboBox4_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (!comboBox4.Enabled)
                return;

            if (comboBox3.SelectedIndex > comboBox4.SelectedIndex
                || comboBox4.SelectedIndex < comboBox6.SelectedIndex)
                comboBox4.SelectedIndex = comboBox4.Items.Count -1;

            TSettlementPointData pPointData;
            int iStartHTimes, iFromTimes, iToTimes;

            ComboBoxItem com = (ComboBoxItem)comboBox6.Items[comboBox6.SelectedIndex];
            pPointData = (TSettlementPointData)com.Value;
            iStartHTimes = pPointData.ThisData.TimesN;

            com = (ComboBoxItem)comboBox3.Items[comboBox3.SelectedIndex];
            pPointData = (TSettlementPointData)com.Value;
            iFromTimes = pPointData.ThisData.TimesN;

            com = (ComboBoxItem)comboBox4.Items[comboBox4.SelectedIndex];
            pPointData = (TSettlementPointData)com.Value;
            iToTimes = pPointData.ThisData.TimesN;

            if (m_MapParameters.iStartHTimes != iStartHTimes
                || m_MapParameters.iFromTimes != iFromTimes
                || m_MapParameters.iToTimes != iToTimes)
            {
                m_MapParameters.iStartHTimes = iStartHTimes;
                m_MapParameters.iFromTimes = iFromTimes;
                m_MapParameters.iToTimes = iToTimes;

                pictureBox1.Invalidate();
            }
        }

        /// <summary>
        /// Shows the colour of the curve chosen by name in comboBox1 and repaints.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (!comboBox1.Enabled)
                return;

            TMassPointsData pMassPointData;

            pMassPointData = m_pTMassPointData.MNext;
            while (pMassPointData != null)
            {
                if (pMassPointData.PointName == comboBox1.Text)
                {
                    panel2.BackColor = pMassPointData.cl;
                    break;
                }
                pMassPointData = pMassPointData.MNext;
            }

            // When the load line is enabled, the chosen curve is not the one named 荷载线, mean load
            // values are off and load data exists, the load data chain is passed through
            // m_pFun.DeletePointData.
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine)
                if (pMassPointData.PointName != "荷载线")
                    if (!m_MapParameters.LineMapCfg.ThisCfg.m_bMeanLoadsValue && m_MLoadsData != null)
                    {
                        m_MLoadsData.PNext = m_pFun.DeletePointData(m_MLoadsData.PNext);
                    }

            pictureBox1.Invalidate();
        }

        /// <summary>
        /// Lets the user recolour the curve chosen in comboBox1. A recoloured 荷载线 curve also saves
        /// its colour to the config; other curves keep the new colour only in the list, and a
        /// reload assigns palette colours again.
        /// </summary>
        private void panel2_Click(object sender, System.EventArgs e)
        {
            if (comboBox1.SelectedIndex < 0)
                return;

            colorDialog1.Color = panel2.BackColor;
            if (colorDialog1.ShowDialog() != DialogResult.OK)
                return;

            TMassPointsData pMassPointData;

            pMassPointData = m_pTMassPointData.MNext;
            while (pMassPointData != null)
            {
                if (pMassPointData.PointName == comboBox1.Text)
                    break;
                pMassPointData = pMassPointData.MNext;
            }
            if (pMassPointData == null)
                return ;

            if (pMassPointData.PointName == "荷载线")
                m_MapParameters.LineMapCfg.ThisCfg.m_cLoadsLineColor = colorDialog1.Color;

            panel2.BackColor = colorDialog1.Color;
            pMassPointData.cl = colorDialog1.Color;

            pictureBox1.Invalidate();
        }

        /// <summary>
        /// Remembers the press position as the start point for drag panning.
        /// </summary>
        private void pictureBox1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            m_iMouseX = e.X;
            m_iMouseY = e.Y;
        }

        /// <summary>
        /// The wheel delta is passed as dy; a positive delta (wheel forward) shrinks the scale.
        /// </summary>
        private void pictureBox1_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            MouseDownAndDrag(2, 0, e.Delta, e.X, e.Y);
        }

        /// <summary>
        /// 平移(1)或缩放(2)图形。
        /// </summary>
        private void MouseDownAndDrag(int MoveOrZoom, int dx, int dy, int mousex, int mousey)
        {
            // Mode 1 pans by subtracting the mouse movement from the offsets, so the map follows
            // the mouse. Mode 2 zooms all scales by 1 − dy/500 and shifts the pan so the data
            // point under the cursor stays under it. For example, dy 120 gives factor 0.76 and
            // −120 gives 1.24.
            switch (MoveOrZoom)
            {
                case 1:     //平移
                    {
                        m_iDx -= dx;
                        m_iDy -= dy;
                        pictureBox1.Invalidate();
                        break;
                    }
                case 2:     //缩放
                    {
                        double fRatio;
                        // The cursor position is turned into data units from the inner origin
                        // before the scale changes, to find where it lands afterwards.
                        double fMouseD = (mousex - m_MapParameters.iInnerLeft) / m_MapParameters.fDrawingScaleD;
                        double fMouseH = (mousey - m_MapParameters.iInnerTop) / m_MapParameters.fDrawingScaleH;

                        // When the map is already larger than the maximum or smaller than the
                        // minimum size, the direction is forced: positive dy (smaller) when too
                        // large, negative (larger) when too small.
                        if (m_pCommonMessage.iMapWidth > m_pFun.m_iMaxMapSize || m_pCommonMessage.iMapHeight > m_pFun.m_iMaxMapSize)
                            dy = Math.Abs(dy);
                        else if (m_pCommonMessage.iMapWidth < m_pFun.m_iMinMapSize || m_pCommonMessage.iMapHeight < m_pFun.m_iMinMapSize)
                            dy = -Math.Abs(dy);

                        fRatio = m_MapParameters.fDrawingScaleD;
                        m_MapParameters.fDrawingScaleD = m_MapParameters.fDrawingScaleD - dy / 500.0 * m_MapParameters.fDrawingScaleD;
                        // The horizontal scale never drops below the helper's minimum; the ratio
                        // is taken after clamping so the other scales follow the clamped value.
                        if (m_MapParameters.fDrawingScaleD < m_pFun.m_fMinMapScale)
                            m_MapParameters.fDrawingScaleD = m_pFun.m_fMinMapScale;
                        fRatio = m_MapParameters.fDrawingScaleD / fRatio;

                        m_MapParameters.fDrawingScaleH = m_MapParameters.fDrawingScaleH * fRatio;
                        // The load axis scale changes only when the load line is drawn; otherwise
                        // it keeps its value.
                        if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine)
                            m_MapParameters.fDrawingScaleT = m_MapParameters.fDrawingScaleT * fRatio;

                        int iNewX = (int)(m_MapParameters.iInnerLeft + fMouseD * m_MapParameters.fDrawingScaleD);
                        int iNewY = (int)(m_MapParameters.iInnerTop + fMouseH * m_MapParameters.fDrawingScaleH);
                        // Adding the difference between the point's new pixel and the cursor to
                        // the pan brings that point back under the cursor.
                        m_iDx += iNewX - mousex;
                        m_iDy += iNewY - mousey;

                        pictureBox1.Invalidate();
                        break;
                    }
            }
        }

        /// <summary>
        /// Handles left-drag panning and, while name labels are shown, label hover, catch and drag
        /// with rubber-band feedback.
        /// </summary>
        private void pictureBox1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The picture box takes focus so that wheel events reach it.
            if (!pictureBox1.Focused)
                pictureBox1.Focus();

            if (e.Button == MouseButtons.Left && !m_bCatchedName)     //抓图移动
            {
                // Moves under 2 pixels on both axes are ignored, so small jitter does not start a
                // repaint.
                if ((Math.Abs(e.X - m_iMouseX) < 2) && (Math.Abs(e.Y - m_iMouseY) < 2))
                    return;

                MouseDownAndDrag(1, e.X - m_iMouseX, e.Y - m_iMouseY, e.X, e.Y);

                // The anchor moves with each handled step, so the next delta counts only new
                // movement.
                m_iMouseX = e.X;
                m_iMouseY = e.Y;
                return;
            }

            if (DrawingNames.Checked)
            {
                // For the speed map the nodes are switched to speed values here as well, because
                // the catch and drag routines read H to place labels.
                if (m_iMapType == 4)
                    SwpBuffer(0);

                if (e.Button == MouseButtons.Left && m_bCatchedName)
                {
                    MoveingCatchSetSettlemenPointNames(e.X, e.Y);
                }
                else
                {
                    m_bCatchedName = CatchSetSettlemenPointNames(e.X, e.Y);
                }

                // Erases the previous rubber-band frame and line and, while a label is caught,
                // draws them at the new place.
                DrawingSetSettlemenPointNamesTextRect();

                if (m_iMapType == 4)
                    SwpBuffer(1);
            }
        }

        /// <summary>
        /// 鼠标抓住注记，移动注记。
        /// </summary>
        /// <param name="mx"></param>
        /// <param name="my"></param>
        /// <returns></returns>
        private bool CatchSetSettlemenPointNames(int mx, int my)
        {
            // Hit test for curve name labels. It rebuilds each selected curve's leader end from
            // its stored anchor and end values with the same formulas the label drawing uses, and
            // returns true with m_pMCurrentPoint set when the mouse is strictly inside the label
            // box there.
            int ix1, iy1, ix2, iy2;
            int RealWidth, RealHeight;

            TMassPointsData pMassPointData;

            pMassPointData = m_pTMassPointData.MNext;
            while (pMassPointData != null)
            {
                if (pMassPointData.drawLine)
                {

                    if (m_iMapType == 0)
                    {
                        // Depth map: x is displacement relative to the base period minus iMinH
                        // times the horizontal scale. y grows downward with depth stored ×100 in
                        // Fromdays, so 1250 means 12.5 before unit conversion.
                        ix1 = (int)(m_MapParameters.iInnerLeft + (pMassPointData.FromV - pMassPointData.FromVSD - m_MapParameters.iMinH) * m_MapParameters.fDrawingScaleD);
                        iy1 = (int)(m_MapParameters.iInnerTop + (pMassPointData.Fromdays / 100.0 * m_pFun.fUnitParameter[m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteTUnit] - m_MapParameters.iMinT) * m_MapParameters.fDrawingScaleH);
                        ix2 = (int)(m_MapParameters.iInnerLeft + (pMassPointData.ToV - pMassPointData.ToVSD - m_MapParameters.iMinH) * m_MapParameters.fDrawingScaleD);
                        iy2 = (int)(m_MapParameters.iInnerTop + (pMassPointData.Todays / 100.0 * m_pFun.fUnitParameter[m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteTUnit] - m_MapParameters.iMinT) * m_MapParameters.fDrawingScaleH);
                    }
                    else
                    {
                        // Time maps need the curve's start value and start day first; a failure
                        // ends the hit test with no catch.
                        if (!m_pFun.GetTheStartH0(pMassPointData.PNext, m_MapParameters))
                            return false;
                        if (!m_pFun.GetTheFromDay0(pMassPointData.PNext, m_MapParameters))
                            return false;

                        ix1 = (int)(m_MapParameters.iInnerLeft + (pMassPointData.FromV - m_MapParameters.fh0 - m_MapParameters.iMinH) * m_MapParameters.fDrawingScaleD);
                        // Time maps measure y upward from the inner bottom by days since iD0.
                        iy1 = (int)(m_MapParameters.iInnerBottom - (pMassPointData.Fromdays - m_MapParameters.iD0) * m_MapParameters.fDrawingScaleH);
                        ix2 = (int)(m_MapParameters.iInnerLeft + (pMassPointData.ToV - m_MapParameters.fh0 - m_MapParameters.iMinH) * m_MapParameters.fDrawingScaleD);
                        iy2 = (int)(m_MapParameters.iInnerBottom - (pMassPointData.Todays - m_MapParameters.iD0)* m_MapParameters.fDrawingScaleH);
                    }

                    // When the leader runs leftward, the label box sits left of its end point so
                    // the text ends at the line; it is always centred vertically on the end.
                    RealWidth = 0;
                    if (ix1 > ix2)
                        RealWidth = (int)m_iNameWidth;

                    RealHeight = (int)(m_iNameHeight / 2.0);

                    if (mx > ix2 - RealWidth && mx < ix2 - RealWidth + m_iNameWidth
                        && my > iy2 - RealHeight && my < iy2 - RealHeight + m_iNameHeight)
                    {
                        m_pMCurrentPoint = pMassPointData;
                        return true;
                    }
                }

                pMassPointData = pMassPointData.MNext;
            }
            return false;
        }

        /// <summary>
        /// Rubber-band feedback drawn with reversible (XOR) screen drawing: drawing the same line
        /// and frame a second time erases them. The previous line and frame are drawn again first
        /// to erase them, then, while a label is caught, the new ones are drawn and remembered.
        /// </summary>
        private void DrawingSetSettlemenPointNamesTextRect()
        {
            int ix1, iy1, ix2, iy2;
            int RealWidth, RealHeight;
            Rectangle t;
            System.Drawing.Size size = new System.Drawing.Size((int)m_iNameWidth, (int)m_iNameHeight);

            if (m_iTextLeft != m_iTextWidth)
            {
                RV_MoveTo(m_iFromx, m_iFromy);
                RV_LineTo(m_iTox, m_iToy);

                RV_MoveTo(m_iTextLeft, m_iTextTop);
                // The frame starts at m_p1, which RV_MoveTo has just set to the label's top-left
                // corner in screen coordinates.
                t = new System.Drawing.Rectangle(m_p1, size);

                ControlPaint.DrawReversibleFrame(t, Color.Red, FrameStyle.Thick);
            }

            if (m_bCatchedName)             //拖动
            {
                if (m_iMapType == 0)
                {
                    ix1 = (int)(m_MapParameters.iInnerLeft + (m_pMCurrentPoint.FromV - m_pMCurrentPoint.FromVSD - m_MapParameters.iMinH) * m_MapParameters.fDrawingScaleD);
                    iy1 = (int)(m_MapParameters.iInnerTop + (m_pMCurrentPoint.Fromdays / 100.0 * m_pFun.fUnitParameter[m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteTUnit] - m_MapParameters.iMinT) * m_MapParameters.fDrawingScaleH);
                    ix2 = (int)(m_MapParameters.iInnerLeft + (m_pMCurrentPoint.ToV - m_pMCurrentPoint.ToVSD - m_MapParameters.iMinH) * m_MapParameters.fDrawingScaleD);
                    iy2 = (int)(m_MapParameters.iInnerTop + (m_pMCurrentPoint.Todays / 100.0 * m_pFun.fUnitParameter[m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteTUnit] - m_MapParameters.iMinT) * m_MapParameters.fDrawingScaleH);
                }
                else
                {
                    ix1 = (int)(m_MapParameters.iInnerLeft + (m_pMCurrentPoint.FromV - m_MapParameters.fh0 - m_MapParameters.iMinH) * m_MapParameters.fDrawingScaleD);
                    iy1 = (int)(m_MapParameters.iInnerBottom - (m_pMCurrentPoint.Fromdays - m_MapParameters.iD0) * m_MapParameters.fDrawingScaleH);
                    ix2 = (int)(m_MapParameters.iInnerLeft + (m_pMCurrentPoint.ToV - m_MapParameters.fh0 - m_MapParameters.iMinH) * m_MapParameters.fDrawingScaleD);
                    iy2 = (int)(m_MapParameters.iInnerBottom - (m_pMCurrentPoint.Todays - m_MapParameters.iD0) * m_MapParameters.fDrawingScaleH);
                }

                RealWidth = 0;
                if (ix1 > ix2)
                    RealWidth = (int)m_iNameWidth;

                RealHeight = (int)(m_iNameHeight / 2.0);

                // The new label box and leader end points are saved so the next pass can erase
                // exactly what is drawn now.
                m_iTextLeft = ix2 - RealWidth;
                m_iTextTop = iy2 - RealHeight;
                m_iFromx = ix1;
                m_iFromy = iy1;
                m_iTox = ix2;
                m_iToy = iy2;

                RV_MoveTo(m_iFromx, m_iFromy);
                RV_LineTo(m_iTox, m_iToy);

                RV_MoveTo(m_iTextLeft, m_iTextTop);
                t = new System.Drawing.Rectangle(m_p1, size);
                ControlPaint.DrawReversibleFrame(t, Color.Red, FrameStyle.Thick);
            }            
            else
            {
                // No label caught: marks that no frame is on screen.
                m_iTextLeft = m_iTextWidth;

            }
        }

        /// <summary>
        /// Draws each selected curve's name with a leader line. A curve with no stored label
        /// position gets a default anchor: in the depth map the first reading at or below the
        /// shallowest depth from GetTheMinSD, in the time maps the reading at the last period.
        /// Labels that fall outside the inner map are reset so the next draw places them again.
        /// </summary>
        private void DrawingSetSettlemenPointNames(bool ToCanvas)
        {
            int ix1 = 0, iy1 = 0, ix2 = 0, iy2 = 0;
            int RealWidth, RealHeight;
            TMassPointsData pMassPointData;
            int iDXFColor;
            double fView;
            TSettlementPointData pPointData, pPointData0;
            double fTheMinSD;

            fView = m_pFun.GetymdhmDouble(m_MapParameters.iToDay);
            fTheMinSD = m_pFun.GetTheMinSD(m_cCurrentPoint);
            // Finds the base period's reading at the shallowest depth, used as the reference for a
            // default depth-map anchor.
            pPointData0 = m_pPointData0.Next;
            while (pPointData0 != null)
            {
                if (m_pFun.TwoDoublesCmp(pPointData0.ThisData.Loads, fTheMinSD, 0.5) >= 0)
                    break;

                pPointData0 = pPointData0.Next;
            }

            pMassPointData = m_pTMassPointData.MNext;
            while (pMassPointData != null)
            {
                if (pMassPointData.drawLine)
                {
                    m_pFun.m_pen.Color = pMassPointData.cl;

                    // Zero anchor and end mark a label not yet placed or reset; the default places
                    // both at the same point, so the leader starts with zero length.
                    if (pMassPointData.Fromdays == pMassPointData.Todays && pMassPointData.Fromdays == 0)
                    {
                        if (m_iMapType != 0)
                        {
                            if (!m_pFun.GetTheStartH0(pMassPointData.PNext, m_MapParameters))
                                return;
                            if (!m_pFun.GetTheFromDay0(pMassPointData.PNext, m_MapParameters))
                                return;
                        }

                        pPointData = pMassPointData.PNext;
                        pPointData = pPointData.Next;
                        while (pPointData != null)
                        {
                            if (m_iMapType == 0)
                            {
                                // Depth is stored ×100 as an integer; for example, 3.25 becomes
                                // 325.
                                pMassPointData.Todays = pMassPointData.Fromdays = (int)(pPointData.ThisData.Loads * 100);
                                pMassPointData.ToV = pMassPointData.FromV = pPointData.ThisData.H;

                                pMassPointData.ToVSD = pMassPointData.FromVSD = pPointData0.ThisData.H;
                                if ( !(m_pFun.TwoDoublesCmp(pPointData.ThisData.Loads, fTheMinSD, 0.5) < 0))
                                    break;
                            }
                            else
                            {
                                pMassPointData.Todays = pMassPointData.Fromdays = (int)(pPointData.ThisData.Days);
                                pMassPointData.ToV = pMassPointData.FromV = pPointData.ThisData.H;

                                if (!(m_pFun.TwoDoublesCmp(pPointData.ThisData.ymdhm, fView, 0.5) < 0))
                                    break;
                            }
                            pPointData = pPointData.Next;
                        }
                    }
                    if (m_iMapType == 0)
                    {
                        ix1 = (int)(m_MapParameters.iInnerLeft + (pMassPointData.FromV - pMassPointData.FromVSD - m_MapParameters.iMinH) * m_MapParameters.fDrawingScaleD);
                        iy1 = (int)(m_MapParameters.iInnerTop + (pMassPointData.Fromdays / 100.0 * m_pFun.fUnitParameter[m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteTUnit] - m_MapParameters.iMinT) * m_MapParameters.fDrawingScaleH);
                        ix2 = (int)(m_MapParameters.iInnerLeft + (pMassPointData.ToV - pMassPointData.ToVSD - m_MapParameters.iMinH) * m_MapParameters.fDrawingScaleD);
                        iy2 = (int)(m_MapParameters.iInnerTop + (pMassPointData.Todays / 100.0 * m_pFun.fUnitParameter[m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteTUnit] - m_MapParameters.iMinT) * m_MapParameters.fDrawingScaleH);
                    }
                    else
                    {
                        if (!m_pFun.GetTheStartH0(pMassPointData.PNext, m_MapParameters))
                            return;
                        if (!m_pFun.GetTheFromDay0(pMassPointData.PNext, m_MapParameters))
                            return;

                        ix1 = (int)(m_MapParameters.iInnerLeft + (pMassPointData.FromV - m_MapParameters.fh0 - m_MapParameters.iMinH) * m_MapParameters.fDrawingScaleD);
                        iy1 = (int)(m_MapParameters.iInnerBottom - (pMassPointData.Fromdays - m_MapParameters.iD0) * m_MapParameters.fDrawingScaleH);
                        ix2 = (int)(m_MapParameters.iInnerLeft + (pMassPointData.ToV - m_MapParameters.fh0 - m_MapParameters.iMinH) * m_MapParameters.fDrawingScaleD);
                        iy2 = (int)(m_MapParameters.iInnerBottom - (pMassPointData.Todays - m_MapParameters.iD0) * m_MapParameters.fDrawingScaleH);
                    }
                    // The name is measured with the helper's font; this size becomes the shared
                    // label size used by the hit test and the rubber band.
                    m_pFun.m_fontSize = m_MapParameters.Canvas.MeasureString(pMassPointData.PointName, m_pFun.m_font);
                    m_iNameWidth = m_pFun.m_fontSize.Width;
                    m_iNameHeight = m_pFun.m_fontSize.Height;
        
                    RealWidth = 0;
                    if (ix1 > ix2)
                        RealWidth = (int)m_iNameWidth;

                    RealHeight = (int)(m_iNameHeight / 2.0);

                    // Both leader ends must lie within the inner map with 5 pixels slack, and the
                    // label end must also leave room for the text width on the right; otherwise
                    // the label is reset.
                    if (!(ix1 > m_MapParameters.iInnerLeft - 5 && ix1 < m_MapParameters.iInnerRight + 5
                        && ix2 > m_MapParameters.iInnerLeft - 5 && ix2 < m_MapParameters.iInnerRight - m_iNameWidth + 5
                        && iy1 > m_MapParameters.iInnerTop - 5 && iy1 < m_MapParameters.iInnerBottom + 5
                        && iy2 > m_MapParameters.iInnerTop - 5 && iy2 < m_MapParameters.iInnerBottom + 5))
                    {
                        pMassPointData.Todays = pMassPointData.Fromdays = 0;
                        pMassPointData.ToV = pMassPointData.FromV = 0;
                    }
                    else
                        if (ToCanvas)
                        {
                            m_pFun.MoveTo(ix1, iy1);
                            m_pFun.LineTo(m_MapParameters.Canvas, ix2, iy2);
                            m_pFun.TextOutA(m_MapParameters.Canvas, ix2 - RealWidth, iy2 - RealHeight, pMassPointData.PointName);
                        }
                        else
                        {
                            // DXF output uses the curve's DXF colour for the leader and text
                            // height 8, with y flipped against iHeight.
                            iDXFColor = m_pFun.GetDXFColor(pMassPointData.cl);
                            m_pFun.DrawingALineToDxf(m_MapParameters.DXFR14Form, m_MapParameters.iHeight, iDXFColor, ix1, iy1, ix2, iy2);

                            m_DXFR14Form.TextToDxf(ix2, m_MapParameters.iHeight - (iy2 - m_iNameHeight), 8, pMassPointData.PointName);
                        }
                } // if (pMassPointData.drawLine)


            pMassPointData = pMassPointData.MNext;
            }
        }

        /// <summary>
        /// Turns a drawing position into screen coordinates through m_pFun.RV_Point and
        /// PointToScreen, since ControlPaint's reversible drawing works in screen coordinates.
        /// </summary>
        private void RV_MoveTo(double x, double y)
        {
            m_p1 = m_pFun.RV_Point(x, y, pictureBox1.ClientRectangle);

            // Convert to screen coordinates
            m_p1 = pictureBox1.PointToScreen(m_p1);
        }

        /// <summary>
        /// Draws a reversible line from m_p1 to the new point and advances m_p1, so calls chain
        /// like a pen.
        /// </summary>
        private void RV_LineTo(double x, double y)
        {
            m_p2 = m_pFun.RV_Point(x, y, pictureBox1.ClientRectangle);

            // Convert to screen coordinates
            m_p2 = pictureBox1.PointToScreen(m_p2);

            // Draw the rubber-band line
            ControlPaint.DrawReversibleLine(m_p1, m_p2, Color.Red);
            m_p1 = m_p2;
        }

        /// <summary>
        /// Moves the caught label. If the mouse is more than 20 pixels above or below the current
        /// anchor, the anchor jumps to the reading nearest the mouse on the vertical axis; the
        /// label end then follows the mouse, converted back to data values. For example, mouse y
        /// 100 below inner top, vertical scale 10, iMinT 0 and unit factor 1 give depth 10, stored
        /// as 1000.
        /// </summary>
        private void MoveingCatchSetSettlemenPointNames(int mx, int my)
        {
            int mmm, molds;
            TSettlementPointData molds1;
            TSettlementPointData molds3;

            molds3 = m_pPointData0.Next;
            if (m_iMapType == 0)
            {
                mmm = (int)(m_MapParameters.iInnerTop + (m_pMCurrentPoint.Fromdays / 100.0 * m_pFun.fUnitParameter[m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteTUnit] - m_MapParameters.iMinT) * m_MapParameters.fDrawingScaleH);
                // The inverse of the depth-map y formula: pixels to depth, divided by the unit
                // factor, times 100.
                molds = (int)(((my - m_MapParameters.iInnerTop) / m_MapParameters.fDrawingScaleH + m_MapParameters.iMinT) / m_pFun.fUnitParameter[m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteTUnit] * 100);
            }
            else
            {
                mmm = (int)(m_MapParameters.iInnerBottom - (m_pMCurrentPoint.Fromdays - m_MapParameters.iD0) * m_MapParameters.fDrawingScaleH);
                // Time maps turn mouse y into days counted back up from the inner bottom plus iD0.
                molds = (int)((m_MapParameters.iInnerBottom - my) / m_MapParameters.fDrawingScaleH + m_MapParameters.iD0);
            }

            if (Math.Abs(my - mmm) > 20)
            {
                molds1 = m_pMCurrentPoint.PNext;
                molds1 = molds1.Next;
                while (molds1 != null)
                {
                    if (m_iMapType == 0)
                    {
                        // Each reading replaces the anchor when it is closer to the mouse value
                        // than the current anchor, so the scan ends on the nearest reading.
                        if (Math.Abs(m_pMCurrentPoint.Fromdays - molds) > Math.Abs(molds1.ThisData.Loads * 100 - molds))
                        {
                            m_pMCurrentPoint.Fromdays = (int)(molds1.ThisData.Loads*100);
                            m_pMCurrentPoint.FromV = molds1.ThisData.H;
                            // The base period's reading at the new depth supplies FromVSD, keeping
                            // the anchor relative to the base.
                            molds3 = m_pPointData0.Next;
                            while (molds3 != null)
                            {
                                if (!(m_pFun.TwoDoublesCmp(molds3.ThisData.Loads, molds1.ThisData.Loads, 0.5) < 0))
                                    break;
                                molds3 = molds3.Next;
                            }
                            m_pMCurrentPoint.FromVSD = molds3.ThisData.H;
                        }
                    }
                    else
                    {
                        if (Math.Abs(m_pMCurrentPoint.Fromdays - molds) > Math.Abs(molds1.ThisData.Days - molds))
                        {
                            m_pMCurrentPoint.Fromdays = molds1.ThisData.Days;
                            m_pMCurrentPoint.FromV = molds1.ThisData.H;
                            // In time maps the search stops at the last period, so the anchor
                            // cannot move beyond the drawn range.
                            if (!(m_pFun.TwoDoublesCmp(molds1.ThisData.ymdhm, m_pFun.GetymdhmDouble(m_MapParameters.iToDay), 0.5) < 0))
                                break;
                        }
                    }
                    molds1 = molds1.Next;
                }
            }

            if (m_iMapType == 0)
            {
                // The label end reuses the base reading found for the anchor; when no re-snap
                // happened that is the base period's first depth reading.
                m_pMCurrentPoint.ToVSD = molds3.ThisData.H;
                m_pMCurrentPoint.ToV = (mx - m_MapParameters.iInnerLeft) / m_MapParameters.fDrawingScaleD + m_pMCurrentPoint.ToVSD + m_MapParameters.iMinH;
                m_pMCurrentPoint.Todays = (int)(((my - m_MapParameters.iInnerTop) / m_MapParameters.fDrawingScaleH + m_MapParameters.iMinT) / m_pFun.fUnitParameter[m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteTUnit] * 100);
            }
            else
            {
                if (!m_pFun.GetTheStartH0(m_pMCurrentPoint.PNext, m_MapParameters))
                    return;
                if (!m_pFun.GetTheFromDay0(m_pMCurrentPoint.PNext, m_MapParameters))
                    return;

                // Inverse of the time-map x formula, so the stored end value reproduces the mouse
                // x when drawn.
                m_pMCurrentPoint.ToV = (mx - m_MapParameters.iInnerLeft) / m_MapParameters.fDrawingScaleD + m_MapParameters.fh0 + m_MapParameters.iMinH;
                m_pMCurrentPoint.Todays = (int)((m_MapParameters.iInnerBottom - my) / m_MapParameters.fDrawingScaleH + m_MapParameters.iD0);
            }
        }


        /// <summary>
        /// Key 0 stores each data node's H in Buffer and replaces it with Speed × fSpeedEcof for
        /// every curve except 荷载线. It also zeroes fh0 in all twelve note records, so speed notes
        /// have no baseline. Key 1 restores H from Buffer but leaves the note baselines at zero, so
        /// calls must come in 0-then-1 pairs.
        /// </summary>
        private void SwpBuffer(int ikey)
        {
            TSettlementPointData pPointData;

            TMassPointsData pMassPointData;
            pMassPointData = m_pTMassPointData.MNext;
            while (pMassPointData != null)
            {
                if (pMassPointData.PointName !="荷载线")
                {
                    pPointData = pMassPointData.PNext.Next;
                    while (pPointData != null)
                    {
                        if (ikey == 0)
                        {
                            pPointData.ThisData.Buffer = pPointData.ThisData.H;

                            pPointData.ThisData.H = pPointData.ThisData.Speed * m_MapParameters.fSpeedEcof;
                        }
                        else
                            pPointData.ThisData.H = pPointData.ThisData.Buffer;

                        pPointData = pPointData.Next;
                    }
                }
                pMassPointData = pMassPointData.MNext;
            }

            if (ikey == 0)
            {
                m_MapParameters.TMap_H.fh0 = 0;
                m_MapParameters.TMap_MaxH.fh0 = 0;
                m_MapParameters.TMap_MaxTimeH.fh0 = 0;
                m_MapParameters.TMap_LastTimesH.fh0 = 0;

                m_MapParameters.TMap_HSpeed .fh0 = 0;
                m_MapParameters.TMap_MaxHSpeed.fh0 = 0;
                m_MapParameters.TMap_MaxTimeHSpeed.fh0 = 0;
                m_MapParameters.TMap_LastTimesHSpeed.fh0 = 0;

                m_MapParameters.TMap_HTitl.fh0 = 0;
                m_MapParameters.TMap_MaxHTitl.fh0 = 0;
                m_MapParameters.TMap_MaxTimeHTitl.fh0 = 0;
                m_MapParameters.TMap_LastTimesHTitl.fh0 = 0;

            }
        }
        #endregion

        #region 各个按钮功能的设置
        /// <summary>
        /// Requests a full reload and recentres the map on the next paint.
        /// </summary>
        private void MassRefresh_Click(object sender, System.EventArgs e)
        {
            m_bHaveLoadedDate = false;
            m_iDx = 0;
            m_iDy = 0;

            pictureBox1.Invalidate();
        }

         /// <summary>
        /// 设定图幅尺寸和比例尺图
        /// </summary>
        private void SetMapScale_Click(object sender, System.EventArgs e)
        {
            // Hands the current scales and layer settings to the map-size dialog through the
            // shared message. The same entry of fScaleParameter is used for both the H and T scale
            // parameters.
            TAdjustMapSizeForm Form = new TAdjustMapSizeForm(m_cMapName, "位移量", m_iMapType, null,m_pCommonMessage, m_fDpiX, m_fDpiY);
            m_pCommonMessage.fMapScale = m_MapParameters.fDrawingScaleD;
            m_pCommonMessage.fHScale = m_MapParameters.fDrawingScaleH;
            m_pCommonMessage.fTScale = m_MapParameters.fDrawingScaleT;
            m_pCommonMessage.fScaleParameterH = m_pFun.fScaleParameter[2];
            m_pCommonMessage.fScaleParameterT = m_pFun.fScaleParameter[2];

            // The dialog is told about a load axis only when the load line is drawn as its own
            // axis.
            m_pCommonMessage.bLoadsLine = m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine
                && m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly;

            Form.m_pLineMapCfg = m_pLineMapCfg;
            if (Form.ShowDialog() == DialogResult.OK)
            {
                m_MapParameters.fDrawingScaleD = m_pCommonMessage.fMapScale;
                m_MapParameters.fDrawingScaleH = m_pCommonMessage.fHScale;
                m_MapParameters.fDrawingScaleT = m_pCommonMessage.fTScale;
                // Map size is stored back into the config with rounding; for example, iMapWidth
                // 1200 gives (int)(25.4 × 1200 / 120 + 0.5) = 254.
                m_pLineMapCfg.ThisCfg.m_iMapWidth = (int)(25.4 * m_pCommonMessage.iMapWidth / 120.0 + 0.5);
                m_pLineMapCfg.ThisCfg.m_iMapHeight = (int)(25.4 * m_pCommonMessage.iMapHeight / 120.0 + 0.5);

                pictureBox1.Invalidate();
            }
            Form.Dispose();
        }

        private void DrawingNames_Click(object sender, System.EventArgs e)
        {
            // Toggles curve name labels; the repaint draws or drops them.
            DrawingNames.Checked = !DrawingNames.Checked;
            pictureBox1.Invalidate();
        }

        /// <summary>
        /// 察看原始数据
        /// </summary>
        private void ViewDataFile1_Click(object sender, System.EventArgs e)
        {
            // Opens the data view for the current list with the periods now chosen; the period
            // combo boxes must already be filled by a load.
            int iStartHTimes, iFromTimes, iToTimes;
            TSettlementPointData pPointData;

            ComboBoxItem com = (ComboBoxItem)comboBox6.Items[comboBox6.SelectedIndex];
            pPointData = (TSettlementPointData)com.Value;
            iStartHTimes = pPointData.ThisData.TimesN;

            com = (ComboBoxItem)comboBox3.Items[comboBox3.SelectedIndex];
            pPointData = (TSettlementPointData)com.Value;
            iFromTimes = pPointData.ThisData.TimesN;

            com = (ComboBoxItem)comboBox4.Items[comboBox4.SelectedIndex];
            pPointData = (TSettlementPointData)com.Value;
            iToTimes = pPointData.ThisData.TimesN;

            SCWY_MasssPointDataDetailForm DataView = new SCWY_MasssPointDataDetailForm(m_cSTPjsData, m_cTCB, m_pSysconfig, m_pTMassPointData, m_MLoadsData, m_iMapType,iStartHTimes, iFromTimes, iToTimes);
            DataView.Text = ViewDataFile1.Text;
            DataView.m_cDataFileName = m_cDataFileName;
            DataView.ShowDialog();
            DataView.Dispose();
        }

        /// <summary>
        /// 修改绘图配置
        /// </summary>
        private void MapCfg_Click(object sender, System.EventArgs e)
        {
            // Opens the config dialog on the config object in use, titled for the map type. On OK
            // the next paint reloads everything and the project is flagged unsaved.
            TSCWYLineMapCfgFrom Cfg = new TSCWYLineMapCfgFrom(m_MapParameters.LineMapCfg, m_iMapType);
            switch (m_iMapType)
            {
                case 0:     //深层位移，深度
                    {
                        Cfg.Text = "深度-位移曲线图 绘图配置";
                        break;
                    }
                case 1:     //深层位移，时间
                    {
                        Cfg.Text = "时间-位移曲线图 绘图配置";
                        break;
                    }
                case 4:     //深层位移速度，时间
                    {
                        Cfg.Text = "时间-位移速度曲线图 绘图配置";
                        break;
                    }
            }

            if (Cfg.ShowDialog() == DialogResult.OK)
            {
                m_bHaveLoadedDate = false;
                m_cSTPjsData.bSTDataSaved = false;
                pictureBox1.Invalidate();
            }
            Cfg.Dispose();
        }

        /// <summary>
        /// Opens the curve chooser on the current list, titled after the button (periods for the
        /// depth map, depths otherwise). On OK it only repaints, so changes the chooser made to the
        /// list show without a reload.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            SCWY_SelectForm Form = new SCWY_SelectForm(m_pTMassPointData, m_iMapType);
            Form.Text = button1.Text;
            if (Form.ShowDialog() == DialogResult.OK)
            {
                pictureBox1.Invalidate();
            }
           
            Form.Dispose();
        }

        /// <summary>
        /// 成图
        /// </summary>
        private void pictureBox1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Draws the map on every picture paint, or into m_Bitmap while image export or print
            // runs.
            System.Drawing.Graphics gs;
            gs = e.Graphics;

            // Under Mono a form covered by its controls gets no Paint of its own when first shown,
            // so the first picture paint runs the form's Paint itself.
            if (m_cCurrentPoint == null) SCWY_LineMapForm_Paint(sender, e);
            if (m_cCurrentPoint == null) return;

            // For bitmap export a Graphics on the bitmap replaces the screen Graphics, so the same
            // pipeline renders the file image.
            if (m_iCanvasType == 1)
                gs = System.Drawing.Graphics.FromImage(m_Bitmap);

            // HighSpeed smoothing favours drawing speed over anti-aliasing, since the map is
            // redrawn on every pan and zoom step.
            gs.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
            // DPI is taken from whichever Graphics is in use, so a fresh scale fit during export
            // uses the bitmap's DPI.
            m_fDpiX = gs.DpiX;
            m_fDpiY = gs.DpiY;


            this.SettlementLineMass(gs);
        }

        /// <summary>
        /// Ending a label drag repaints so the label is drawn properly where it was dropped and the
        /// rubber band disappears.
        /// </summary>
        private void pictureBox1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (this.DrawingNames.Checked)
            {
                if (e.Button == MouseButtons.Left)              //拖动
                 if(m_bCatchedName)
                    this.pictureBox1.Invalidate();
            }
        }

        /// <summary>
        /// 保存图形
        /// </summary>
        private void PictureSaveToFile_Click(object sender, System.EventArgs e)
        {
            // Renders the map into a bitmap one pixel larger than the map size, with the pan at
            // zero, by a synchronous Refresh, then saves it in the format matching the lower-cased
            // extension (PNG for any other). The finally block always returns to screen mode with
            // the old pan and frees the bitmap, even if saving fails.
            int mdx, mdy;

            mdx = m_iDx;
            mdy = m_iDy;

            saveFileDialog1.DefaultExt = "png";
            saveFileDialog1.Filter = "BMP图形文件(*.bmp)|*.bmp|JPEG图形文件(*.jpeg)|*.jpeg|JPEG图形文件(*.jpg)|*.jpg|网络图形文件(*.png)|*.png";
            saveFileDialog1.Title = "保存图形文件";
            saveFileDialog1.FileName = m_cMapName;

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                m_Bitmap = m_pFun.GetABitmap(m_pCommonMessage.iMapWidth + 1, m_pCommonMessage.iMapHeight + 1);
                if (m_Bitmap == null)
                    return;

                try
                {
                m_iCanvasType = 1;  //Bitmap
                m_iDx = 0;
                m_iDy = 0;
                pictureBox1.Refresh();
                switch (Path.GetExtension(saveFileDialog1.FileName).ToLower())
                {
                    case ".bmp":
                        m_Bitmap.Save(this.saveFileDialog1.FileName, System.Drawing.Imaging.ImageFormat.Bmp);
                        break;
                    case ".jpeg":
                    case ".jpg":
                        m_Bitmap.Save(this.saveFileDialog1.FileName, System.Drawing.Imaging.ImageFormat.Jpeg);
                        break;
                    case ".png":
                        m_Bitmap.Save(this.saveFileDialog1.FileName, System.Drawing.Imaging.ImageFormat.Png);
                        break;
                    default:
                        m_Bitmap.Save(this.saveFileDialog1.FileName, System.Drawing.Imaging.ImageFormat.Png);
                        break;
                }
                }
                finally
                {
                m_iCanvasType = 0;  //设置为屏幕
                m_iDx = mdx;
                m_iDy = mdy;
                pictureBox1.Refresh();

                m_Bitmap.Dispose();
                m_Bitmap = null;
                }
            }

        }

        /// <summary>
        /// Prints the rendered bitmap at its own pixel size; with OriginAtMargins set, position 0,0
        /// is the page margin corner.
        /// </summary>
        private void printDocument1_PrintPage(System.Object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            e.Graphics.DrawImage(m_Bitmap, 0, 0, m_Bitmap.Width, m_Bitmap.Height); 
        }

        /// <summary>
        /// 打印图形
        /// </summary>
        private void PrintPicture_Click(object sender, System.EventArgs e)
        {
            // Renders the map into a bitmap the same way as image save, redraws the screen, then
            // shows a print preview whose page handler draws that bitmap. The bitmap must stay
            // alive until the preview dialog closes and is freed only afterwards.
            int mdx, mdy;
            mdx = m_iDx;
            mdy = m_iDy;
            m_Bitmap = m_pFun.GetABitmap(m_pCommonMessage.iMapWidth + 1, m_pCommonMessage.iMapHeight + 1);
            if (m_Bitmap == null)
                return;

            m_iCanvasType = 1;  //Bitmap
            m_iDx = 0;
            m_iDy = 0;
            pictureBox1.Refresh();

            m_iCanvasType = 0;  //设置为屏幕
            m_iDx = mdx;
            m_iDy = mdy;
            pictureBox1.Refresh();

            PrintDocument Print1 = new PrintDocument();

            Print1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
            Print1.OriginAtMargins = true;
            Print1.DocumentName = m_cMapName;
            // Margins are set from the bitmap's size through the helper.
            m_pFun.SetPageMargins(Print1, m_Bitmap);

            printPreviewDialog1.Document = Print1;
            printPreviewDialog1.ShowDialog();

            m_Bitmap.Dispose();
            m_Bitmap = null;

            Print1.Dispose();
        }

        /// <summary>
        /// Exports the map as DXF: a new writer is created and the drawing is routed to it by a
        /// synchronous Refresh in canvas mode 3 with zero pan and unit scale, then screen mode and
        /// the pan are restored and the file is written.
        /// </summary>
        private void DXFR141_Click(object sender, System.EventArgs e)
        {
            int mdx, mdy;

            mdx = m_iDx;
            mdy = m_iDy;

            saveFileDialog1.DefaultExt = "dxf";
            saveFileDialog1.Filter = "AutoCAD数据交换文件(*.dxf)|*.dxf";
            saveFileDialog1.Title = "存成 dxf 格式图形文件";
            saveFileDialog1.FileName = m_cMapName;

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                m_DXFR14Form = new Settlement10x.TDXFR14Form();

                // Mode 3 makes SettlementLineMass set bToCanvas false and give the writer to
                // m_MapParameters, so every drawing routine writes DXF entities instead of pixels.
                m_iCanvasType = 3;  //DXF

                m_iDx = 0;
                m_iDy = 0;

                m_DXFR14Form.AdjustScale = 1;
                m_DXFR14Form.fOffsetX = 0;
                m_DXFR14Form.fOffsetY = 0;

                pictureBox1.Refresh();
                m_iCanvasType = 0;  //设置为屏幕
                m_iDx = mdx;
                m_iDy = mdy;
                pictureBox1.Refresh();

                // The file is written only after the screen has been redrawn; the writer is then
                // freed and the field cleared, so later paints cannot reach it.
                m_DXFR14Form.SaveToDxfFile(saveFileDialog1.FileName);
                m_DXFR14Form.Dispose();
                m_DXFR14Form = null;
            }
        }
        #endregion
    }
}
