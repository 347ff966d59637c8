/*
 * Draws an unrolled profile of horizontal displacement along an ordered chain of survey points, on
 * screen, into a bitmap for saving or printing, or as DXF entities. Paint events drive the work:
 * TestCurrentNode checks the tree selection and the checked-point count, then pictureBox1_Paint
 * loads the period choices and the point sequence once. GetMaxMinHD, GetMapScale and SetMapForm
 * then fix the value range, the scales and the plot box before the grid, the polyline, the clicked
 * labels and the summary notes are drawn. Mouse handlers pan, zoom, catch segments for labels and
 * reorder points, sharing the pixel offsets, the scales and the cached chain OrderedSP. Menu
 * actions switch m_iCanvasType and repaint, so bitmap and DXF output reuse the same drawing
 * routines.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Settlement10x
{
    public class SPWY_ZhanKai1Form : Form
    {
        #region 变量
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.ComboBox comboBox2;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem MapRefresh;
        private System.Windows.Forms.ToolStripMenuItem SetMapScale;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem DisplayMap;
        private System.Windows.Forms.ToolStripMenuItem SetPointsOrder;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem MarkDistance;
        private System.Windows.Forms.ToolStripMenuItem MarkGradient;
        private System.Windows.Forms.ToolStripMenuItem MarkPointsError;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem PictureSaveToFile;
        private System.Windows.Forms.ToolStripMenuItem DXFR141;
        private System.Windows.Forms.ToolStripMenuItem PrintPicture;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem MapCfg;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.PrintPreviewDialog printPreviewDialog1;
        /// <summary>
        /// Pixel height of a capital H in the title font, and in the next field in the note font.
        /// GetNoteHeight sets both on every paint, and the margins, label offsets and hit boxes are
        /// measured in these units.
        /// </summary>
        private int m_iNameFontHeight;
        private int m_iNoteFontHeight;
        /// <summary>
        /// Axis captions built by GetNoteUnit: the rotated value-axis caption and the distance-axis
        /// caption, each carrying the configured unit text.
        /// </summary>
        private string m_cHUnit;
        private string m_cDUnit;
        /// <summary>
        /// Number of points whose Checked equals 7 at the last TestCurrentNode. A change in this
        /// number forces a reload. Whether it was at least 2 before a drop decides whether the
        /// too-few warning is shown.
        /// </summary>
        private int m_iMCurrentPointNum;
        /// <summary>
        /// True when the next paint must recompute the value range, the summary extremes and the
        /// per-point distance and value caches on the chain nodes. Pans and zooms clear it, so
        /// their repaints reuse those caches.
        /// </summary>
        private bool m_bReset = true;
        /// <summary>
        /// End-period index kept across a reload so that repopulating comboBox2 can restore the
        /// choice. -1 or an index out of range falls back to the last period.
        /// </summary>
        private int m_iToTimes = -1;
        /// <summary>
        /// Unit text and multiplier for rate notes, filled by GetSpeedUnit through a one-element
        /// array. The Titl pair below does the same for gradient notes.
        /// </summary>
        private string m_fSpeedUnit;
        private double m_fSpeedEcof;
        private string m_fTitlUnit;
        private double m_fTitlEcof;
        /// <summary>
        /// Value range of the plot in the configured display unit, with m_fMaxD as the summed chain
        /// length. GetMaxMinHD sets them and snaps m_fMinH down to a grid step.
        /// </summary>
        private double m_fMaxH;
        private double m_fMaxD;
        private double m_fMinH;
        private int m_iFormHeight;
        private int m_iFormWidth;
        /// <summary>
        /// Plot-box edges in pixels after the pan offset is subtracted. Every drawing and hit-test
        /// routine maps data to pixels through these edges.
        /// </summary>
        private int m_iInnerTop;
        private int m_iInnerBottom;
        private int m_iInnerRight;
        private int m_iInnerLeft;
        /// <summary>
        /// Pixels per display unit on the value axis. Zooming multiplies it by the same ratio as
        /// m_fDrawingScaleD, so the two axes keep their proportion.
        /// </summary>
        private double m_fDrawingScaleH;
        /// <summary>
        /// Pan offset in pixels, subtracted from the unpanned plot edges. Dragging and zooming
        /// change it, and the export handlers set it to zero while they render so that files start
        /// at the map origin.
        /// </summary>
        private int m_iDx = 0;
        private int m_iDy = 0;
        /// <summary>
        /// Plot-box edges before panning, set by SetMapForm from the margins, the outline width and
        /// the two scales.
        /// </summary>
        private int m_iMapInnerLeft;
        private int m_iMapInnerTop;
        private int m_iMapInnerRight;
        private int m_iMapInnerBottom;
        /// <summary>
        /// Last mouse position. A drag moves the view by the difference from it and then stores the
        /// new position.
        /// </summary>
        private int m_iMouseX;
        private int m_iMouseY;
        /// <summary>
        /// Names of the first pick (made by hovering) and the second pick (made while dragging) in
        /// reorder mode. ChangePointsOrder moves the first point to sit after the second.
        /// </summary>
        private string m_cSp1;
        private string m_cSp2;
        /// <summary>
        /// Shared project data. Its bSTDataSaved flag is cleared whenever this form changes a
        /// setting or a point sequence.
        /// </summary>
        public TSettlementData m_cSTPjsData = null;
        /// <summary>
        /// Head node of the ordered chain being plotted. The head holds no point and the chain
        /// starts at Next. Drawing stores the segment distance and the raw value on these nodes.
        /// </summary>
        private SettlementPoints OrderedSP = null;
        /// <summary>
        /// Distance, value and label quantity of the segment last caught under the mouse, all in
        /// data units. A click stores them as a label, which therefore follows later zooms and
        /// pans.
        /// </summary>
        private double m_fCatchedD;
        private double m_fCatchedH;
        private double m_fCatchedGH;
        /// <summary>
        /// End period used by the last GetAutoNoteItems run.
        /// </summary>
        private TTimesDate m_LastTD;
        /// <summary>
        /// Days between the start and end periods. It is the divisor for the rate notes.
        /// </summary>
        private int m_iZhTimesDays;
        /// <summary>
        /// Extremes over adjacent valid point pairs. The string fields below hold the names of the
        /// two points of each extreme pair. GetAutoNoteItems fills them and DrawingAutoNote prints
        /// them.
        /// </summary>
        private double m_fZhMaxGradient;
        private double m_fZhMinGradient;
        private double m_fZhMaxErrors;
        private double m_fZhMinErrors;
        private double m_fZhMaxSpeed;
        private double m_fZhMinSpeed;
        private string m_cZhMaxGradient1;
        private string m_cZhMaxGradient2;
        private string m_cZhMinGradient1;
        private string m_cZhMinGradient2;
        private string m_cZhMaxErrors1;
        private string m_cZhMaxErrors2;
        private string m_cZhMinErrors1;
        private string m_cZhMinErrors2;
        private string m_cZhMaxSpeed1;
        private string m_cZhMaxSpeed2;
        private string m_cZhMinSpeed1;
        private string m_cZhMinSpeed2;
        /// <summary>
        /// Title built by GetGradientMapName. It is also the default file name when saving and the
        /// document name when printing.
        /// </summary>
        private string m_cMapName;
        /// <summary>
        /// Node of a singly linked label list. d is the chain distance and h the display value
        /// where the label sits, and gh is the finished label text. Each list starts with an empty
        /// head node.
        /// </summary>
        public class GandE
        {
            public double d;
            public double h;
            public string gh;
            public GandE Next;
        };
        /// <summary>
        /// Heads of the clicked label lists. Null means no labels. Changing the periods, the point
        /// order or reloading resets both lists to null.
        /// </summary>
        private GandE m_pGradient = null;
        private GandE m_pErrors = null;
        /// <summary>
        /// Set by the catch routines when the mouse lies on a segment, so that the next left click
        /// may add a label.
        /// </summary>
        private bool m_bHaveGradientPoints = false;
        private bool m_bHaveErrorPoints = false;
        /// <summary>
        /// Selects the paint target: 0 draws to the screen, 1 to m_Bitmap, and 3 sends DXF entities
        /// through m_DXFR14Form.
        /// </summary>
        private int m_iCanvasType = 0;
        /// <summary>
        /// False makes the next paint refill the period lists, reparse the selected sequence, and
        /// reset the mode checks, the scale and the labels.
        /// </summary>
        public bool m_bHaveLoadedDate = false;
        private SysConfig m_pSysconfig = null;
        private TLineMapCfg m_pLineMapCfg = null;
        private TCommonMessage m_pCommonMessage = null;
        private TFunctions m_pFun = new TFunctions();
        /// <summary>
        /// Graphics in use for the current paint. In DXF mode text is still measured through it.
        /// </summary>
        private Graphics m_pCanvas = null;
        private Building m_cTCB = null;
        /// <summary>
        /// m_cTCB is resolved from the tree selection on each check. m_cBakTCB is the node this
        /// form first bound to, and a different node closes the form.
        /// </summary>
        private Building m_cBakTCB = null;
        /// <summary>
        /// Companion sketch window. While it exists, timer1 polls it and mouse moves tell it which
        /// segment is under the cursor.
        /// </summary>
        private TDraftMapForm m_cDraftMapForm = null;
        /// <summary>
        /// Screen-space pen position shared by the reversible line helpers RV_MoveTo and RV_LineTo.
        /// </summary>
        private Point m_p1 = Point.Empty;
        private Point m_p2 = Point.Empty;
        /// <summary>
        /// True between a press and a release in the picture box. The reorder picker uses it to
        /// tell the first pick from the second.
        /// </summary>
        private bool m_bMouseHaveDown = false;
        private TDXFR14Form m_DXFR14Form = null;
        /// <summary>
        /// Off-screen image used while saving or printing. It is created, painted into and disposed
        /// within one handler.
        /// </summary>
        private Bitmap m_Bitmap = null;
        /// <summary>
        /// Blocks comboBox3's change handler while its items are replaced in code.
        /// </summary>
        private bool m_bCanSelect = true;
        /// <summary>
        /// Set after the sequence editor has run, so that closing the form saves the sequences.
        /// </summary>
        private bool m_bZKTCganged = false;
        /// <summary>
        /// Last tree node seen. The building checks in TestCurrentNode run only when the current
        /// node differs from it.
        /// </summary>
        private TreeNode m_cCurrentNode;
        /// <summary>
        /// Corners of the reversible rectangle now on screen; a sum of zero means no rectangle is
        /// shown. A rectangle appears when drawn once and is erased by drawing it again at the same
        /// corners.
        /// </summary>
        private int m_iPerX1 = 0;
        private int m_iPerX2 = 0;
        private int m_iPerY1 = 0;
        private int m_iPerY2 = 0;
        private string m_cProjectName;
        private TSTProject m_cCurrentProject;
        /// <summary>
        /// Working clone of the bound building. The checked points, the period list and the
        /// selected sequence index are read from it.
        /// </summary>
        private Building m_aCurrentBuilding;
        /// <summary>
        /// Result of SetPointsOrderID for the parsed sequence. The period handlers do nothing while
        /// it is below 2.
        /// </summary>
        private int m_iPointNums = 0;
        private System.Windows.Forms.ComboBox comboBox3;
        private System.Windows.Forms.Label label1;
        private ToolStripMenuItem InputOrder;
        private ComboBoxItem m_comboBoxItem;
        /// <summary>
        /// Pixels per unit of chain distance. A value below 0.00001, such as the -1 set on reload,
        /// makes the next paint recompute the scale.
        /// </summary>
        private double m_fDrawingScaleD = -1;
        /// <summary>
        /// Reorder pick state. The first flag is set when hovering over a point name and the second
        /// when dragging onto another name. Both set at release triggers the reorder.
        /// </summary>
        private bool m_bHaveCatchedFirstPoints = false;
        private bool m_bHaveCatchedSecondPoints = false;
        /// <summary>
        /// Resolution of the current canvas. It turns millimetre map sizes into pixels and feeds
        /// the printed scale ratios.
        /// </summary>
        private double m_fDpiX;
        private double m_fDpiY;
        /// <summary>
        /// Handed to the sequence editor, and to SaveZKTOrders when the form closes.
        /// </summary>
        private ByteStrings512 m_cDelectedZKTString;
        #endregion

        #region 初始化和释放函数
        /// <summary>
        /// The shared message object must already hold CurrentProject, because its Cfg is read
        /// here. MouseWheel is wired here because InitializeComponent does not wire it. The
        /// line-map config and the point sequence are loaded later, in the Shown handler.
        /// </summary>
        public SPWY_ZhanKai1Form(TCommonMessage comg, string name)
        {
            InitializeComponent();
            this.pictureBox1.MouseWheel += new MouseEventHandler(pictureBox1_MouseWheel);
            m_pCommonMessage = comg;
            m_cProjectName = name;
            m_pSysconfig = m_pCommonMessage.CurrentProject.Cfg;
            m_cDelectedZKTString = new ByteStrings512();
            this.Cursor = new Cursor(this.GetType(), "CursorHand.cur");
            AdjustNoteBoxDis();
        }

        // 依次排列工具栏中的标签和下拉框
        private void AdjustNoteBoxDis()
        {
            // Each call places the second control after the first, which must already be in place,
            // so the order of the calls matters. The row then follows the real label widths rather
            // than the designer locations.
            m_pFun.AdjustToRight(label5, comboBox1);
            m_pFun.AdjustToRight(comboBox1, label2);
            m_pFun.AdjustToRight(label2, comboBox2);
            m_pFun.AdjustToRight(comboBox2, label3);
            m_pFun.AdjustToRight(label3, label1);
            m_pFun.AdjustToRight(label1, comboBox3);
        }

        /// <summary>
        /// Disposes only the designer components. m_Bitmap, m_DXFR14Form and the draft form are
        /// freed in their own handlers.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the toolbar panel docked at the top, the picture box filling the rest with the
        /// context menu attached, and the menu items, timer and dialogs, and wires their events.
        /// Once enabled, timer1 ticks every 200 ms.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SPWY_ZhanKai1Form));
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
            this.pictureBox1.Size = new System.Drawing.Size(859, 352);
            this.pictureBox1.TabIndex = 5;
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
            this.MarkPointsError.Text = "标注水平位移差";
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
            this.panel1.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(859, 30);
            this.panel1.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(513, 5);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(23, 17);
            this.label3.TabIndex = 8;
            this.label3.Text = "期.";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(311, 5);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(47, 17);
            this.label2.TabIndex = 7;
            this.label2.Text = "期,到第";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(49, 5);
            this.label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(107, 17);
            this.label5.TabIndex = 4;
            this.label5.Text = "水平位移计算从第:";
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.IntegralHeight = false;
            this.comboBox1.Location = new System.Drawing.Point(156, 3);
            this.comboBox1.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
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
            this.comboBox2.Location = new System.Drawing.Point(358, 3);
            this.comboBox2.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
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
            this.comboBox3.Location = new System.Drawing.Point(602, 3);
            this.comboBox3.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.comboBox3.MaxDropDownItems = 12;
            this.comboBox3.Name = "comboBox3";
            this.comboBox3.Size = new System.Drawing.Size(247, 20);
            this.comboBox3.TabIndex = 12;
            this.comboBox3.SelectedIndexChanged += new System.EventHandler(this.comboBox3_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(543, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 17);
            this.label1.TabIndex = 11;
            this.label1.Text = "测点序列:";
            // 
            // InputOrder
            // 
            this.InputOrder.Name = "InputOrder";
            this.InputOrder.Size = new System.Drawing.Size(247, 22);
            this.InputOrder.Text = "输入/编辑测点序列";
            this.InputOrder.Click += new System.EventHandler(this.InputOrder_Click);
            // 
            // SPWY_ZhanKai1Form
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(859, 382);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SPWY_ZhanKai1Form";
            this.Text = "展开图";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SPWY_ZhanKai1Form_FormClosing);
            this.Shown += new System.EventHandler(this.SPWY_ZhanKai1Form_Shown);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.SPWY_ZhanKai1Form_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region 检查treeview选择的节点，和节点中选择的测点序列
        /// <summary>
        /// On form repaints this only reruns the node check. When the check fails or closes the
        /// form, the map-type marker is not written.
        /// </summary>
        private void SPWY_ZhanKai1Form_Paint(object sender, PaintEventArgs e)
        {
            if (TestCurrentNode() == false) return;
            // Records the current map kind in the shared object. SetMapForm and pictureBox1_Paint
            // write the same value 7.
            m_pCommonMessage.iCurrentMapType = 7;
        }

        /// <summary>
        /// Returns true only when the form still matches the selected building and at least two
        /// points are checked. On a selection change it closes the form if the node is missing, has
        /// a BuildingID other than 11, has no period after the head, or differs from the node first
        /// bound. On first binding it clones the building and clears the point count and the load
        /// flag.
        /// </summary>
        private bool TestCurrentNode()
        {
            // 确认图形种类
            m_cTCB = m_pFun.GetTCB(m_pCommonMessage.CurrentBuilding, m_pCommonMessage.CurrentBuildingLayer);

            //  检查树上点的变化
            if (m_cCurrentNode != m_pCommonMessage.CurrentNode)
            {
                m_cCurrentNode = m_pCommonMessage.CurrentNode;
                m_cCurrentProject = m_pCommonMessage.CurrentProject;
                if (m_cTCB == null)
                {
                    this.Close();
                    return false;
                }
                // Any BuildingID other than 11 closes the form, so the test for greater than 10
                // below is true whenever it is reached.
                if (m_cTCB.ThisData.BuildingID != 11)
                {
                    this.Close();
                    return false;
                }
                if (m_cBakTCB == null)
                {
                    m_cBakTCB = m_cTCB;
                    m_aCurrentBuilding = m_cTCB.Clone();
                    if (m_cTCB.BuildingTimesDate.Next == null)
                    {
                        this.Close();
                        return false;
                    }
                    // The clone's ID is set to 0 and its ONext is taken from the live current
                    // building.
                    if (m_cTCB.ThisData.BuildingID > 10)
                    {
                        m_aCurrentBuilding.ThisData.BuildingID = 0;
                        m_aCurrentBuilding.ONext = m_pCommonMessage.CurrentBuilding.ONext;
                    }
                    m_iMCurrentPointNum = 0;
                    m_bHaveLoadedDate = false;
                }
                else
                {
                    if (m_cBakTCB != m_cTCB)
                    {
                        this.Close();
                        return false;
                    }
                }
            }

            // 检查选择的测点序列
            int n = 0;
            // Counts the clone's points whose Checked field equals 7.
            for (SettlementPoints pPoints = m_aCurrentBuilding.SNext; pPoints != null; pPoints = pPoints.Next)
            {
                if (pPoints.ThisData.Checked == 7) n++;
            }
            if (n < 2)
            {
                // The warning appears only on a drop from two or more points to fewer, so repeated
                // paints don't show it again. The picture box stays disabled until enough points
                // are checked.
                if (m_iMCurrentPointNum >= 2) MessageBox.Show("选择的测点太少(小于2)。");
                m_iMCurrentPointNum = n;
                pictureBox1.Enabled = false;
                return false;
            }
            else
            {
                // 测点个数变化，重新绘图
                if (n != m_iMCurrentPointNum) { m_iMCurrentPointNum = n; m_bHaveLoadedDate = false; }
                pictureBox1.Enabled = true;
                return true;
            }
        }
        #endregion

        #region 绘图主函数
        /// <summary>
        /// Redraws the whole map on each paint. With m_iCanvasType 1 it draws into m_Bitmap instead
        /// of the paint Graphics. With 3 it sends entities to DXF, while text is still measured on
        /// the screen Graphics.
        /// </summary>
        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            if (TestCurrentNode() == false) return;
            bool ToCanvas;
            int iw, ih;
            Graphics pCanvas = e.Graphics;
            // Bitmap rendering swaps in a Graphics over m_Bitmap, so the DPI read below and all
            // text measurements come from the bitmap.
            if (m_iCanvasType == 1) pCanvas = Graphics.FromImage(m_Bitmap);
            pCanvas.SmoothingMode = SmoothingMode.HighQuality;
            m_pCommonMessage.iCurrentMapType = 7;
            m_pCanvas = pCanvas;

            // 获取图形的大小和分辨率
            m_fDpiX = pCanvas.DpiX; m_fDpiY = pCanvas.DpiY;


            // Runs after a node change, a point-count change, a menu refresh, a config change or a
            // sequence switch. It rebuilds both period lists, restores the end period if it is
            // still valid, and clamps the stored start period to 1..count; a stored 9 with 6
            // periods becomes 1, which is index 0. Setting SelectedIndex fires the change
            // handlers, which mark a reset when their guards pass.
            if (m_bHaveLoadedDate == false)
            {
                // 获取期选择的表
                m_iToTimes = comboBox2.SelectedIndex;
                comboBox1.Items.Clear();
                comboBox2.Items.Clear();
                m_pFun.AddTimesDatesToComboBox(m_aCurrentBuilding.BuildingTimesDate, comboBox1, comboBox2);
                if (m_iToTimes >= 0 && m_iToTimes < comboBox2.Items.Count)
                    comboBox2.SelectedIndex = m_iToTimes;
                else
                    comboBox2.SelectedIndex = comboBox2.Items.Count - 1;

                if (m_pLineMapCfg.ThisCfg.m_iFromTime < 1 || m_pLineMapCfg.ThisCfg.m_iFromTime > comboBox1.Items.Count)
                    m_pLineMapCfg.ThisCfg.m_iFromTime = 1;
                comboBox1.SelectedIndex = m_pLineMapCfg.ThisCfg.m_iFromTime - 1;

                // 数据没有装入
                if (!GetSelectedPointsOrder())
                {
                    // An empty sequence leaves m_bHaveLoadedDate false, so the next paint tries
                    // again, and nothing is drawn on this one.
                    return;
                }
                m_bHaveLoadedDate = true;
                // 重新装入数据，选择项目归零
                SetPointsOrder.Checked = false;
                MarkGradient.Checked = false;
                MarkPointsError.Checked = false;
                // Distance marks follow the stored config flag. The other modes start switched off
                // and any clicked labels are dropped.
                MarkDistance.Checked = m_pLineMapCfg.ThisCfg.m_bPartLine;
                m_pErrors = null;
                m_pGradient = null;
                DisplayMap.Checked = false;
                // Forces GetMapScale on this paint, so the map is fitted to the newly loaded data.
                m_fDrawingScaleD = -1;
                m_bReset = true;
            }

            ToCanvas = true;
            // Case 3 turns off screen output, so every routine below writes DXF entities instead.
            // Case 0 resets m_pCanvas to the paint Graphics.
            switch (m_iCanvasType)
            {
                case 0:
                    m_pCanvas = pCanvas;
                    iw = pictureBox1.Width; ih = pictureBox1.Height;
                    break;
                case 1:
                    iw = m_Bitmap.Width; ih = m_Bitmap.Height;
                    break;
                case 2:
                    break;
                case 3:
                    iw = this.Width; ih = this.Height;
                    ToCanvas = false;
                    break;
            }

            // 绘图的x，y是相对于pictureBox1的相对于客户窗口的坐标

            m_pCanvas.Clear(Color.White);

            // Font heights come first because the margins and GetMapScale depend on them. The
            // range is recomputed only on reset, and the scale only when it has been invalidated,
            // so pans and zooms keep the current scale.
            GetNoteHeight();
            GetNoteUnit();

            if (m_bReset) GetMaxMinHD();

            // 获取绘图比例
            if (m_fDrawingScaleD < 0.00001) GetMapScale();

            // 确定绘图区域
            SetMapForm();

            // Panning shifts the plot box. For example, an unpanned left edge of 80 with m_iDx 30
            // gives 50, so the whole map moves 30 pixels left.
            m_iInnerLeft = m_iMapInnerLeft - m_iDx;
            m_iInnerRight = m_iMapInnerRight - m_iDx;
            m_iInnerTop = m_iMapInnerTop - m_iDy;
            m_iInnerBottom = m_iMapInnerBottom - m_iDy;
            // The drawing order puts the grid beneath the polyline, with the clicked labels and
            // the summary notes on top.
            DrawingMapLineAndGrid(ToCanvas);
            DrawingGradientLine(ToCanvas);
            DrawingGradientNote(ToCanvas);
            DrawingErrorNote(ToCanvas);

            // 自动打印标注
            DrawingAutoNote(ToCanvas);
            // Cleared so that later paints, such as those after a zoom or a drag, reuse the cached
            // distances and values.
            m_bReset = false;

        }
        /// <summary>
        /// Prints the title, centered over the map width, and a stack of note lines below the plot
        /// box, each 1.2 note heights under the previous one. A note is printed only when its text
        /// is longer than 8 characters, which skips the empty strings left by options that are off.
        /// In DXF mode y is flipped as the form Height minus y.
        /// </summary>
        private void DrawingAutoNote(bool ToCanvas)
        {
            m_comboBoxItem = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
            TTimesDate cTimes1 = (TTimesDate)m_comboBoxItem.Value;
            m_comboBoxItem = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
            TTimesDate cTimes2 = (TTimesDate)m_comboBoxItem.Value;

            // 重新生成标准行
            if (m_bReset) GetAutoNoteItems();


            // 绘图-打印标注
            double x, y, yy; string cNote, cDate1, cDate2, cDays;

            // 1. 图形名称
            if (m_pLineMapCfg.ThisCfg.m_bMapName)
            {
                GetGradientMapName();
                m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cNameFontName, m_pLineMapCfg.ThisCfg.m_iNameFontSize);
                m_pFun.m_fontSize = m_pCanvas.MeasureString(m_cMapName, m_pFun.m_font);
                // Centers the title. A map width of 756 pixels and a title 200 pixels wide give x
                // = 378 - 100 = 278, less the pan offset.
                x = m_pCommonMessage.iMapWidth / 2 - m_pFun.m_fontSize.Width / 2.0 - m_iDx;
                y = m_iNameFontHeight * 0.7 - m_iDy;
                if (ToCanvas)
                    m_pFun.TextOutA(m_pCanvas, x, y, m_cMapName);
                else
                    m_DXFR14Form.TextToDxf(x, this.Height - y, 12, m_cMapName);
            }

            m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cOtherFontName, m_pLineMapCfg.ThisCfg.m_iOtherFontSize);

            // 2.图形比例标注，日期等标注
            x = m_iInnerLeft;
            // With m_bMeanLoadsValue the distance labels and the unit caption take two rows below
            // the box, so the notes start at 2.8 note heights instead of 1.8.
            if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                y = m_iInnerBottom + m_iNoteFontHeight * 2.8;
            else
                y = m_iInnerBottom + m_iNoteFontHeight * 1.8;
            yy = m_iNoteFontHeight * 1.2;

            cNote = "";
            // Distance ratio = 1000 × dots per millimetre ÷ m_fDrawingScaleD, rounded. At 96 dpi
            // and 3.78 pixels per unit, 96 / 25.4 × 1000 / 3.78 ≈ 1000, shown as 1:1000. The value
            // ratio uses the vertical DPI, the unit factor and m_fDrawingScaleH, printed with one
            // decimal. This note is built only for screen or bitmap output.
            if (ToCanvas)
                if (m_pLineMapCfg.ThisCfg.m_bOutPutTimeScale && m_pLineMapCfg.ThisCfg.m_bOutPutHScale)
                    cNote = "距离比例 1:" + ((int)(1000.0 * m_fDpiX / 25.4 / m_fDrawingScaleD + 0.5)).ToString() + ";   水平位移比例 1:" +
                        (m_fDpiY / 25.4 * m_pFun.fScaleParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] / m_fDrawingScaleH).ToString("f1");
                else
                    if (m_pLineMapCfg.ThisCfg.m_bOutPutTimeScale)
                        cNote = "距离比例 1:" + ((int)(1000.0 * m_fDpiX / 25.4 / m_fDrawingScaleD + 0.5)).ToString();
                    else
                        if (m_pLineMapCfg.ThisCfg.m_bOutPutHScale)
                            cNote = "水平位移比例 1:" +
                                (m_fDpiY / 25.4 * m_pFun.fScaleParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] / m_fDrawingScaleH).ToString("f1");

            if (cNote.Length > 8)
            {
                if (ToCanvas) m_pFun.TextOutA(m_pCanvas, x, y, cNote);
                y += yy;
            }

            cNote = "";
            cDays = m_pFun.GetDaysString(m_iZhTimesDays);
            // Both dates include hour and minute when either period carries them, so the two ends
            // of the range are formatted alike.
            cDate1 = m_pFun.GetDateString(m_pFun.ShowHourAndMin(cTimes1.ThisTD.cHour, cTimes1.ThisTD.cMinute) ||
                m_pFun.ShowHourAndMin(cTimes2.ThisTD.cHour, cTimes2.ThisTD.cMinute), cTimes1);
            cDate2 = m_pFun.GetDateString(m_pFun.ShowHourAndMin(cTimes1.ThisTD.cHour, cTimes1.ThisTD.cMinute) ||
                m_pFun.ShowHourAndMin(cTimes2.ThisTD.cHour, cTimes2.ThisTD.cMinute), cTimes2);
            // The total count printed is the head period node's TimesN minus one.
            if (m_pLineMapCfg.ThisCfg.m_bWriteTimesOnMap && m_pLineMapCfg.ThisCfg.m_bH)
                cNote = "水平位移监测从" + cDate1 + "(第" + cTimes1.ThisTD.TimesN +
                    "期)到" + cDate2 + "(第" + cTimes2.ThisTD.TimesN + "期),累计" + (m_aCurrentBuilding.BuildingTimesDate.ThisTD.TimesN - 1) + "期,历时" + cDays + ".";
            else
                if (m_pLineMapCfg.ThisCfg.m_bWriteTimesOnMap)
                    cNote = "水平位移监测从" + cDate1 + "(第" + cTimes1.ThisTD.TimesN + "期)到" + cDate2 + "(第" + cTimes2.ThisTD.TimesN + "期),累计" + (m_aCurrentBuilding.BuildingTimesDate.ThisTD.TimesN - 1) + "期.";
                else
                    if (m_pLineMapCfg.ThisCfg.m_bH)
                        cNote = "水平位移监测历时" + cDays + ".";

            if (cNote.Length > 8)
            {
                if (ToCanvas) m_pFun.TextOutA(m_pCanvas, x, y, cNote);
                else m_DXFR14Form.TextToDxf(x, this.Height - y, 8, cNote);
                y += yy;
            }


            // 4. 斜率标注
            cNote = "";
            // Gradient extremes are scaled by the gradient factor and its configured decimals.
            // With both flags set, the maximum and the minimum share one line; m_bLastTimesH alone
            // prints only the minimum.
            cDate1 = m_pFun.MyFloatToStr00(m_fZhMaxGradient, m_fTitlEcof, m_pLineMapCfg.ThisCfg.m_iClinDot);
            cDate2 = m_pFun.MyFloatToStr00(m_fZhMinGradient, m_fTitlEcof, m_pLineMapCfg.ThisCfg.m_iClinDot);
            if (m_pLineMapCfg.ThisCfg.m_bMaxTimeH && m_pLineMapCfg.ThisCfg.m_bLastTimesH)
                cNote = "累计斜率:最大" + cDate1 + m_fTitlUnit + "(" + m_cZhMaxGradient1 + "," + m_cZhMaxGradient2 + "),最小" + cDate2 + m_fTitlUnit + "(" + m_cZhMinGradient1 + "," + m_cZhMinGradient2 + ").";
            else
                if (m_pLineMapCfg.ThisCfg.m_bMaxTimeH)
                    cNote = "最大累计斜率" + cDate1 + m_fTitlUnit + "(" + m_cZhMaxGradient1 + "," + m_cZhMaxGradient2 + ").";
                else
                    if (m_pLineMapCfg.ThisCfg.m_bLastTimesH)
                        cNote = "最小累计斜率" + cDate2 + m_fTitlUnit + "(" + m_cZhMinGradient1 + "," + m_cZhMinGradient2 + ").";
            if (cNote.Length > 8)
            {
                if (ToCanvas) m_pFun.TextOutA(m_pCanvas, x, y, cNote); else m_DXFR14Form.TextToDxf(x, this.Height - y, 8, cNote);
                y += yy;
            }
            cNote = "";
            // Differences are formatted with a factor of 1, so they print in the map's value unit.
            cDate1 = m_pFun.MyFloatToStr00(m_fZhMaxErrors, 1, m_pLineMapCfg.ThisCfg.m_iMapNoteTDot);
            cDate2 = m_pFun.MyFloatToStr00(m_fZhMinErrors, 1, m_pLineMapCfg.ThisCfg.m_iMapNoteTDot);
            if (m_pLineMapCfg.ThisCfg.m_bHSpeed && m_pLineMapCfg.ThisCfg.m_bMaxHSpeed)
                cNote = "累计水平位移差:最大" + cDate1 + m_pFun.charUnit[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] + "(" + m_cZhMaxErrors1 + "," + m_cZhMaxErrors2 + "),最小" + cDate2 + m_pFun.charUnit[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] + "(" + m_cZhMinErrors1 + "," + m_cZhMinErrors2 + ").";
            else
                if (m_pLineMapCfg.ThisCfg.m_bHSpeed)
                    cNote = "最大累计水平位移差:" + cDate1 + m_pFun.charUnit[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] + "(" + m_cZhMaxErrors1 + "," + m_cZhMaxErrors2 + ").";
                else
                    if (m_pLineMapCfg.ThisCfg.m_bMaxHSpeed)
                        cNote = "最小累计水平位移差:" + cDate2 + m_pFun.charUnit[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] + "(" + m_cZhMinErrors1 + "," + m_cZhMinErrors2 + ").";
            if (cNote.Length > 8)
            {
                if (ToCanvas) m_pFun.TextOutA(m_pCanvas, x, y, cNote); else m_DXFR14Form.TextToDxf(x, this.Height - y, 8, cNote);
                y += yy;
            }

            cNote = "";
            // Rate extremes use the speed factor and the speed decimals set by GetNoteUnit.
            cDate1 = m_pFun.MyFloatToStr00(m_fZhMaxSpeed, m_fSpeedEcof, m_pLineMapCfg.ThisCfg.m_iSpeedDot);
            cDate2 = m_pFun.MyFloatToStr00(m_fZhMinSpeed, m_fSpeedEcof, m_pLineMapCfg.ThisCfg.m_iSpeedDot);
            if (m_pLineMapCfg.ThisCfg.m_bMaxTimeHSpeed && m_pLineMapCfg.ThisCfg.m_bLastTimesHSpeed)
                cNote = "累计水平位移差变化速度:最大" + cDate1 + m_fSpeedUnit + "(" + m_cZhMaxSpeed1 + "," + m_cZhMaxSpeed2 + "),最小" + cDate2 + m_fSpeedUnit + "(" + m_cZhMinSpeed1 + "," + m_cZhMinSpeed2 + ").";
            else
                if (m_pLineMapCfg.ThisCfg.m_bMaxTimeHSpeed)
                    cNote = "最大累计水平位移差变化速度:" + cDate1 + m_fSpeedUnit + "(" + m_cZhMaxSpeed1 + "," + m_cZhMaxSpeed2 + ").";
                else
                    if (m_pLineMapCfg.ThisCfg.m_bLastTimesHSpeed)
                        cNote = "最小累计水平位移差变化速度:" + cDate2 + m_fSpeedUnit + "(" + m_cZhMinSpeed1 + "," + m_cZhMinSpeed2 + ").";
            if (cNote.Length > 8)
            {
                if (ToCanvas) m_pFun.TextOutA(m_pCanvas, x, y, cNote); else m_DXFR14Form.TextToDxf(x, this.Height - y, 8, cNote);
                y += yy;
            }


        }


        /// <summary>
        /// Builds m_cMapName from a subject part and the configured title, then appends the period
        /// range, for example (1-6). m_iMapNameType 0 to 5 choose the layout, with or without the
        /// project name and with or without brackets. Any other value keeps the previous name, and
        /// the range is appended to it again.
        /// </summary>
        private void GetGradientMapName()
        {
            // 获取基础名称
            string cSub;
            // For a BuildingID below 10 the subject takes a fixed suffix; otherwise it joins the
            // building name and the layer name.
            if (m_cTCB.ThisData.BuildingID < 10)
                cSub = m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuilding.ThisData.BuildingName) + "-" + "沉降";
            else
                cSub = m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuilding.ThisData.BuildingName) + "-" + m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuildingLayer.ThisData.BuildingName);
            cSub = cSub + "(" + m_pFun.GetWYType(m_pLineMapCfg.ThisCfg.m_cPointType, m_pFun.GetBuildingsPointType(m_pCommonMessage.CurrentBuildingLayer)) + ")";

            // 依据理论图形名称类型 i, 组合生成理论图形名称
            switch (m_pLineMapCfg.ThisCfg.m_iMapNameType)
            {
                case 0:
                    m_cMapName = m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) +
                        "-" + cSub + "-" + m_pFun.FromBytesToString(m_pLineMapCfg.ThisCfg.m_cMapName);
                    break;
                case 1:
                    m_cMapName = "[" + m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) +
                        "]-[" + cSub + "]-" + m_pFun.FromBytesToString(m_pLineMapCfg.ThisCfg.m_cMapName);
                    break;
                case 2:
                    m_cMapName = cSub + "-" + m_pFun.FromBytesToString(m_pLineMapCfg.ThisCfg.m_cMapName);
                    break;
                case 3:
                    m_cMapName = "[" + cSub + "]-" + m_pFun.FromBytesToString(m_pLineMapCfg.ThisCfg.m_cMapName);
                    break;
                case 4:
                    m_cMapName = m_pFun.FromBytesToString(m_pLineMapCfg.ThisCfg.m_cMapName);
                    break;
                case 5:
                    m_cMapName = "[" + m_pFun.FromBytesToString(m_pLineMapCfg.ThisCfg.m_cMapName) + "]";
                    break;
            }

            m_comboBoxItem = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
            TTimesDate cTimes1 = (TTimesDate)m_comboBoxItem.Value;
            m_comboBoxItem = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
            TTimesDate cTimes2 = (TTimesDate)m_comboBoxItem.Value;

            m_cMapName = m_cMapName + "(" + cTimes1.ThisTD.TimesN + "-" + cTimes2.ThisTD.TimesN + "期)";
        }

        /// <summary>
        /// Walks the ordered chain once. For each pair of adjacent points that both have a valid
        /// value, it updates the extremes of gradient, absolute difference and rate, together with
        /// the pair's names. A magnitude of 99999999 or more counts as missing, and a missing point
        /// breaks the pairing, so the next valid point starts afresh.
        /// </summary>
        private void GetAutoNoteItems()
        {
            SettlementPoints pPoints1, pPoints2;
            TTimesDate cTimes1, LTD;

            double H, oldH;
            double l;
            double TotalL;

            double gH;
            PointsDataDetail cInH = new PointsDataDetail();

            // Sentinel starting values. Any real pair replaces them. With fewer than two valid
            // adjacent points they stay as they are and are printed that way.
            m_fZhMaxGradient = -99999999;
            m_fZhMinGradient = 99999999;
            m_fZhMaxErrors = -99999999;
            m_fZhMinErrors = 99999999;
            m_fZhMaxSpeed = -99999999;
            m_fZhMinSpeed = 99999999;

            m_comboBoxItem = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
            cTimes1 = (TTimesDate)m_comboBoxItem.Value;
            m_comboBoxItem = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
            LTD = (TTimesDate)m_comboBoxItem.Value;
            m_LastTD = LTD;
            // Day span from the start period to the end period. Zero or a negative span makes each
            // rate -99.99.
            m_iZhTimesDays = m_pFun.TwoDays(true,
                LTD.ThisTD.Year, LTD.ThisTD.Month, LTD.ThisTD.Day, LTD.ThisTD.cHour, LTD.ThisTD.cMinute,
                cTimes1.ThisTD.Year, cTimes1.ThisTD.Month, cTimes1.ThisTD.Day, cTimes1.ThisTD.cHour, cTimes1.ThisTD.cMinute);

            // 根据选择的测点和时间段，生成正确的水平位移值H
            int i = 0, onlyOne = 0;
            TotalL = 0; H = 0; oldH = 0;
            pPoints1 = OrderedSP.Next;
            pPoints2 = pPoints1;
            while (pPoints1 != null)
            {
                // 计算当前点与前一点的距离平方 (x,y)
                l = (pPoints1.ThisData.x - pPoints2.ThisData.x) * (pPoints1.ThisData.x - pPoints2.ThisData.x) +
                    (pPoints1.ThisData.y - pPoints2.ThisData.y) * (pPoints1.ThisData.y - pPoints2.ThisData.y);
                // The first node is compared with itself, so its segment adds 0.
                TotalL += Math.Sqrt(l);

                // 计算当前点的求和水平位移值
                m_pFun.GetHOfTwoDay(pPoints1, cInH, m_aCurrentBuilding.BuildingTimesDate, cTimes1, LTD, 0, 0, false, 0, 0, false, m_pLineMapCfg.ThisCfg.m_cPointType);
                if (Math.Abs(cInH.ThisData.fTotalS) < 99999999)
                {
                    // Converts the raw total to the display unit: the configured unit factor ×
                    // fTotalS ÷ 1000.
                    H = m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] * cInH.ThisData.fTotalS / 1E3;
                    onlyOne = 1;

                    if (i != 0)
                    {
                        gH = 0;
                        // Gradient = 1000 × |ΔH| ÷ unit factor ÷ distance. This undoes the display
                        // conversion, so the result is |Δ fTotalS| per coordinate distance. For
                        // example, fTotalS values of 0.012 and 0.004 twenty units apart give
                        // 0.0004. l is the squared distance here, so the 0.001 guard tests the
                        // square, and coincident points give 0.
                        if (l > 0.001) gH = 1000.0 * Math.Abs(oldH - H) / m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] / Math.Sqrt(l);
                        if (gH > m_fZhMaxGradient)
                        {
                            m_cZhMaxGradient1 = m_pFun.FromBytesToString(pPoints2.ThisData.PointsName1);
                            m_cZhMaxGradient2 = m_pFun.FromBytesToString(pPoints1.ThisData.PointsName1);
                            m_fZhMaxGradient = gH;
                        }
                        if (gH < m_fZhMinGradient)
                        {
                            m_cZhMinGradient1 = m_pFun.FromBytesToString(pPoints2.ThisData.PointsName1);
                            m_cZhMinGradient2 = m_pFun.FromBytesToString(pPoints1.ThisData.PointsName1);
                            m_fZhMinGradient = gH;
                        }

                        // The difference is the absolute change in display units between the two
                        // points.
                        gH = Math.Abs(oldH - H);
                        if (gH > m_fZhMaxErrors)
                        {
                            m_cZhMaxErrors1 = m_pFun.FromBytesToString(pPoints2.ThisData.PointsName1);
                            m_cZhMaxErrors2 = m_pFun.FromBytesToString(pPoints1.ThisData.PointsName1);
                            m_fZhMaxErrors = gH;
                        }
                        if (gH < m_fZhMinErrors)
                        {
                            m_cZhMinErrors1 = m_pFun.FromBytesToString(pPoints2.ThisData.PointsName1);
                            m_cZhMinErrors2 = m_pFun.FromBytesToString(pPoints1.ThisData.PointsName1);
                            m_fZhMinErrors = gH;
                        }

                        if (m_iZhTimesDays <= 0)
                        {
                            MessageBox.Show("累计天数太小!"); gH = -99.99;
                        }
                        else
                            gH = Math.Abs(oldH - H) / m_iZhTimesDays;

                        if (gH > m_fZhMaxSpeed)
                        {
                            m_cZhMaxSpeed1 = m_pFun.FromBytesToString(pPoints2.ThisData.PointsName1);
                            m_cZhMaxSpeed2 = m_pFun.FromBytesToString(pPoints1.ThisData.PointsName1);
                            m_fZhMaxSpeed = gH;
                        }
                        if (gH < m_fZhMinSpeed)
                        {
                            m_cZhMinSpeed1 = m_pFun.FromBytesToString(pPoints2.ThisData.PointsName1);
                            m_cZhMinSpeed2 = m_pFun.FromBytesToString(pPoints1.ThisData.PointsName1);
                            m_fZhMinSpeed = gH;
                        }
                    }
                }
                else
                    onlyOne = 0;
                // oldH keeps the last valid value even after a missing point. Setting i from
                // onlyOne stops the missing point from pairing with the next one.
                oldH = H;
                i = onlyOne;
                pPoints2 = pPoints1;
                pPoints1 = pPoints1.Next;
            }
        }

        // 绘制水平位移分布线和分段距离，水平位移标注
        private void DrawingGradientLine(bool ToCanvas)
        {
            // For each point this places its name at its chain position, may draw a dimension
            // arrow with the length of the segment from the previous point, and, when the value is
            // valid, prints the value and draws a stake from the zero line, a dot and a line from
            // the previous valid point. i and j carry the previous pixel x and y; iW is the
            // previous name width plus 4.
            SettlementPoints pPoints1, pPoints2;      // 点指针
            PointsDataDetail cInH = new PointsDataDetail();

            double l;
            double TotalL;

            double currentH;
            bool haveCurrent;

            int i, j, k, l1, l2;
            int iNW, iW, iX;
            string cNote;
            int ColorfffMC;

            m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cOtherFontName, m_pLineMapCfg.ThisCfg.m_iOtherFontSize);
            m_pFun.m_pen = new Pen(Color.Black, 1);

            m_comboBoxItem = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
            TTimesDate cTimes1 = (TTimesDate)m_comboBoxItem.Value;
            m_comboBoxItem = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
            TTimesDate cTimes2 = (TTimesDate)m_comboBoxItem.Value;

            haveCurrent = false;

            int l0 = 0;
            ColorfffMC = 0;
            l2 = l1 = 0;
            i = j = 0;
            iW = 0;
            currentH = 0;
            TotalL = 0;
            pPoints1 = OrderedSP.Next;
            pPoints2 = pPoints1;

            while (pPoints1 != null)
            {
                // 计算当前点与前一点的距离 (x,y),绘图的两点之间的距离
                if (m_bReset)
                {
                    // On reset the segment length is computed and stored in the node's Dis. Later
                    // paints read Dis back, so the chain must not change without a reset.
                    l = Math.Sqrt((pPoints1.ThisData.x - pPoints2.ThisData.x) * (pPoints1.ThisData.x - pPoints2.ThisData.x) +
                        (pPoints1.ThisData.y - pPoints2.ThisData.y) * (pPoints1.ThisData.y - pPoints2.ThisData.y));
                    pPoints1.ThisData.Dis = l;
                }
                else
                {
                    l = pPoints1.ThisData.Dis;
                }
                TotalL += l;

                // 画点编号
                m_pFun.m_fontSize = m_pCanvas.MeasureString(m_pFun.FromBytesToString(pPoints1.ThisData.PointsName1), m_pFun.m_font);
                // x of a point = chain distance × m_fDrawingScaleD + left edge. For example, 25
                // units at 4 pixels per unit with the edge at 80 gives 180.
                l2 = (int)(TotalL * m_fDrawingScaleD + m_iInnerLeft);
                l0 = (int)m_pFun.m_fontSize.Width;
                // With m_bMeanLoadsValue the names sit 1.5 note heights above the box; otherwise
                // half a note height below it.
                if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                    k = (int)(m_iInnerTop - 1.5 * m_iNoteFontHeight);
                else
                    k = m_iInnerBottom + m_iNoteFontHeight / 2;

                if (ToCanvas)
                    m_pFun.TextOutA(m_pCanvas, l2 - l0 / 2, k, pPoints1.ThisData.PointsName1);
                else
                    m_DXFR14Form.TextToDxf(l2 - l0 / 2, this.Height - k, 8, pPoints1.ThisData.PointsName1);
                // The name width grows by 4, so an arrow tip stops short of the name text.
                l0 += 4;

                // 假如绘制分段距离
                if (i != 0 && j != 0)
                    if (m_pLineMapCfg.ThisCfg.m_bPartLine)
                    {
                        // Dimension marks start from the second point, because i and j are 0
                        // before it. Both ends get arrowheads 4 pixels deep, and the length text
                        // is centered between the names over the background color. The DXF branch
                        // leaves a gap in the line for the text instead.
                        m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cSettlementLineColor;
                        ColorfffMC = m_pFun.GetDXFColor(m_pLineMapCfg.ThisCfg.m_cSettlementLineColor);

                        k = (int)(k + m_iNoteFontHeight / 2.0);
                        cNote = m_pFun.MyFloatToStr00(l, 1, m_pLineMapCfg.ThisCfg.m_iMapNoteHDot);
                        m_pFun.m_fontSize = m_pCanvas.MeasureString(cNote, m_pFun.m_font);
                        iNW = (int)m_pFun.m_fontSize.Width;
                        if (ToCanvas)
                        {
                            m_pFun.MoveTo(i + iW / 2 + 4, k - 4);
                            m_pFun.LineTo(m_pCanvas, i + iW / 2, k);
                            m_pFun.LineTo(m_pCanvas, i + iW / 2 + 4, k + 4);
                            m_pFun.MoveTo(i + iW / 2, k);
                            m_pFun.LineTo(m_pCanvas, l2 - l0 / 2, k);
                            m_pFun.MoveTo(l2 - l0 / 2 - 4, k - 4);
                            m_pFun.LineTo(m_pCanvas, l2 - l0 / 2, k);
                            m_pFun.LineTo(m_pCanvas, l2 - l0 / 2 - 4, k + 4);
                            m_pFun.TextOutA(m_pCanvas, pictureBox1.BackColor, Color.Black, (i + l2 - iNW) / 2, k - m_iNoteFontHeight / 2, cNote);
                        }
                        else
                        {
                            m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, ColorfffMC, i + iW / 2 + 4, k - 4, i + iW / 2, k);
                            m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, ColorfffMC, i + iW / 2, k, i + iW / 2 + 4, k + 4);
                            m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, ColorfffMC, i + iW / 2, k, (i + l2 - iNW) / 2, k);
                            m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, ColorfffMC, (i + l2 + iNW) / 2, k, l2 - l0 / 2, k);
                            m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, ColorfffMC, l2 - l0 / 2 - 4, k - 4, l2 - l0 / 2, k);
                            m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, ColorfffMC, l2 - l0 / 2, k, l2 - l0 / 2 - 4, k + 4);
                            m_DXFR14Form.TextToDxf((i + l2 - iNW) / 2, this.Height - k + m_iNoteFontHeight / 2, 8, cNote);
                        }
                    }

                // 求的当前点的水平位移值 currentH
                if (m_bReset)
                {
                    // On reset the raw value between the two selected periods is cached in the
                    // node's H; other paints reuse that cached value.
                    m_pFun.GetHOfTwoDay(pPoints1, cInH, m_aCurrentBuilding.BuildingTimesDate, cTimes1, cTimes2, 0, 0, false, 0, 0, false, m_pLineMapCfg.ThisCfg.m_cPointType);
                    pPoints1.ThisData.H = cInH.ThisData.fTotalS; 
                }
                else
                {
                    cInH.ThisData.fTotalS = pPoints1.ThisData.H;
                }
                if (Math.Abs(cInH.ThisData.fTotalS) < 99999999)
                {
                    currentH = m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] * cInH.ThisData.fTotalS / 1E3;

                    l2 = (int)(TotalL * m_fDrawingScaleD + m_iInnerLeft);
                    l1 = FromHGetPixelJ(currentH);

                    // 画水平位移线
                    m_pFun.m_pen.Color = Color.Black;

                    // 画点的水平位移值
                    cNote = m_pFun.MyFloatToStr00(currentH, 1, m_pLineMapCfg.ThisCfg.m_iMapNoteTDot);
                    m_pFun.m_fontSize = m_pCanvas.MeasureString(cNote, m_pFun.m_font);
                    iNW = (int)m_pFun.m_fontSize.Width;
                    // The value label goes one mark size below the dot, or a mark size plus a note
                    // height above it, depending on the value's sign and the axis direction. With
                    // values growing upward, a positive value gets its label above the dot.
                    k = m_pLineMapCfg.ThisCfg.m_iPointMarksSize;
                    if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                    { if (currentH < 0.00001) k = -m_pLineMapCfg.ThisCfg.m_iPointMarksSize - m_iNoteFontHeight; }
                    else
                    {
                        if (!(currentH < 0.00001)) k = -m_pLineMapCfg.ThisCfg.m_iPointMarksSize - m_iNoteFontHeight;
                    }

                    // The first label starts right of its point and the last one ends at its
                    // point, which keeps the end labels inside the box; the others are centered on
                    // their points.
                    if (pPoints1 == OrderedSP.Next)
                        iX = l2 + 2;
                    else if (pPoints1.Next == null)
                            iX = l2 - iNW;
                        else
                            iX = l2 - iNW / 2;
                    if (ToCanvas)
                        m_pFun.TextOutA(m_pCanvas, pictureBox1.BackColor, Color.Black, iX, l1 + k, cNote);
                    else
                        m_DXFR14Form.TextToDxf(iX, this.Height - l1 - k, 8, cNote);


                    // 绘制水平位移桩
                    if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                    {
                        // The stake starts at the zero line when zero lies in range (m_fMinH below
                        // 0.05), and at the box edge otherwise.
                        if (m_fMinH < 0.05)
                            k = (int)(m_iInnerTop - m_fMinH * m_fDrawingScaleH);
                        else
                            k = m_iInnerTop;
                    }
                    else
                    {
                        if (m_fMinH < 0.05)
                            k = (int)(m_iInnerBottom + m_fMinH * m_fDrawingScaleH);
                        else
                            k = m_iInnerBottom;
                    }
                    m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cLoadsLineColor;
                    ColorfffMC = m_pFun.GetDXFColor(m_pLineMapCfg.ThisCfg.m_cLoadsLineColor);
                    if (ToCanvas)
                    {
                        m_pFun.MoveTo(l2, l1);
                        m_pFun.LineTo(m_pCanvas, l2, k);
                    }
                    else
                        m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, ColorfffMC, l2, l1, l2, k);

                    m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cPointMarksColor;
                    ColorfffMC = m_pFun.GetDXFColor(m_pLineMapCfg.ThisCfg.m_cPointMarksColor);
                    if (ToCanvas)
                    {
                        m_pFun.m_brush.Color = m_pLineMapCfg.ThisCfg.m_cPointMarksColor;
                        m_pFun.FillEllipse(m_pCanvas, l2 - m_pLineMapCfg.ThisCfg.m_iPointMarksSize / 2, l1 - m_pLineMapCfg.ThisCfg.m_iPointMarksSize / 2,
                            m_pLineMapCfg.ThisCfg.m_iPointMarksSize + 1, m_pLineMapCfg.ThisCfg.m_iPointMarksSize + 1);
                        m_pFun.m_brush.Color = Color.Black;
                    }
                    else
                        m_DXFR14Form.CircleToDxf(l2, this.Height - l1, m_pLineMapCfg.ThisCfg.m_iPointMarksSize / 2, ColorfffMC);

                    // 假如绘制连线，从第二个有效点开始绘制 
                    if (haveCurrent)
                    {
                        // Connecting lines run only between consecutive valid points. A missing
                        // value clears haveCurrent and breaks the line.
                        m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cSettlementLineColor;
                        ColorfffMC = m_pFun.GetDXFColor(m_pLineMapCfg.ThisCfg.m_cSettlementLineColor);
                        if (ToCanvas)
                        {
                            m_pFun.MoveTo(i, j);
                            m_pFun.LineTo(m_pCanvas, l2, l1);
                        }
                        else
                            m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, ColorfffMC, i, j, l2, l1);
                    }

                    // 每点的信息初始化
                    haveCurrent = true;
                }
                else
                    haveCurrent = false;
                // 继续循环
                i = l2;
                // l2 was already updated from the name position, so the next dimension arrow
                // starts at this point even when its value is missing; j keeps the last valid row.
                j = l1;
                pPoints2 = pPoints1;
                iW = l0;
                pPoints1 = pPoints1.Next;
            }
        }
        /// <summary>
        /// Maps a display value to a pixel row. With m_bMeanLoadsValue values grow downward from
        /// the top edge; otherwise they grow upward from the bottom. With minH -5, scale 4 and
        /// bottom 400, H = 3 gives 400 - 8 × 4 = 368.
        /// </summary>
        int FromHGetPixelJ(double H)
        {
            int p;
            if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                p = (int)(m_iInnerTop + (H - m_fMinH) * m_fDrawingScaleH);
            else
                p = (int)(m_iInnerBottom - (H - m_fMinH) * m_fDrawingScaleH);
            return p;
        }
        /// <summary>
        /// Inverse of FromHGetPixelJ, used for hit positions. With the same numbers, row 368 gives
        /// (400 - 368) / 4 - 5 = 3. The integer pixel difference is divided by a double, so
        /// fractions are kept.
        /// </summary>
        double FromPixelJGetH(int J)
        {
            double p;
            if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                p = (J - m_iInnerTop) / m_fDrawingScaleH + m_fMinH;
            else
                p = (m_iInnerBottom - J) / m_fDrawingScaleH + m_fMinH;
            return p;
        }

        // 打印水平位移差值
        private void DrawingErrorNote(bool ToCanvas)
        {
            // Each label sits 2 pixels right of its stored point and is centered vertically on it.
            // Positions are recomputed from data units on every paint, so labels follow pans and
            // zooms. The empty head node is skipped.
            if (m_pErrors == null) return;

            double x, y;
            GandE p = m_pErrors.Next;
            while (p != null)
            {
                x = p.d * m_fDrawingScaleD + m_iInnerLeft;
                y = FromHGetPixelJ(p.h);
                x = x + 2;
                m_pFun.m_fontSize = m_pCanvas.MeasureString(p.gh, m_pFun.m_font);
                y = y - m_pFun.m_fontSize.Height / 2;
                if (ToCanvas)
                    m_pFun.TextOutA(m_pCanvas, pictureBox1.BackColor, Color.Black, x, y, p.gh);
                else
                    m_DXFR14Form.TextToDxf(x, this.Height - y, 8, p.gh);
                p = p.Next;
            }
        }

        // 打印水平位移斜率
        private void DrawingGradientNote(bool ToCanvas)
        {
            // Same layout as DrawingErrorNote, applied to the gradient label list.
            if (m_pGradient == null) return;

            double x, y;
            GandE p = m_pGradient.Next;
            while (p != null)
            {
                x = p.d * m_fDrawingScaleD + m_iInnerLeft;
                y = FromHGetPixelJ(p.h);
                x = x + 2;
                m_pFun.m_fontSize = m_pCanvas.MeasureString(p.gh, m_pFun.m_font);
                y = y - m_pFun.m_fontSize.Height / 2;
                if (ToCanvas)
                    m_pFun.TextOutA(m_pCanvas, pictureBox1.BackColor, Color.Black, x, y, p.gh);
                else
                    m_DXFR14Form.TextToDxf(x, this.Height - y, 8, p.gh);
                p = p.Next;
            }
        }


        // 绘制方格坐标网络线和边框线
        private void DrawingMapLineAndGrid(bool ToCanvas)
        {
            m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cOtherFontName, m_pLineMapCfg.ThisCfg.m_iOtherFontSize);

            // 根据输入的图形宽度，确定图形的绘图界限
            m_pFun.m_pen.Color = Color.Black;
            int ColorfffMC;

            // The outer border spans the full map size and is shifted by the pan offset.
            if (m_pLineMapCfg.ThisCfg.m_bOutLine)
                m_pFun.DrawingMapBorder(ToCanvas, m_pCommonMessage.iMapWidth, m_pCommonMessage.iMapHeight, m_iDx, m_iDy,
                    m_pLineMapCfg.ThisCfg.m_iOutLineWidth, m_DXFR14Form, m_pCanvas, this.Height, 7);

            // 绘制网格
            m_pFun.m_pen.Width = 1;
            int x, w, iW;
            string cNote;
            // Horizontal lines start at m_fMinH and step by the value interval until they pass
            // m_fMaxH by up to one interval. For min -5, max 12.3 and interval 5, i is 22, which
            // gives rows labelled -5, 0, 5, 10 and 15.
            int k = (int)m_fMinH;
            int i = (int)(m_fMaxH - m_fMinH + m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever);

            // 画横线
            for (x = 0; x <= i; x += m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever)
            {
                if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                    w = (int)(m_iInnerTop + x * m_fDrawingScaleH);
                else
                    w = (int)(m_iInnerBottom - x * m_fDrawingScaleH);
                m_pFun.m_fontSize = m_pCanvas.MeasureString(k.ToString(), m_pFun.m_font);
                iW = (int)m_pFun.m_fontSize.Width;
                if (ToCanvas)
                {
                    m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cHGridLineColor;
                    // Without full grid lines only 4-pixel ticks are drawn inside both side edges.
                    // The number labels are placed on both sides in either case.
                    if (m_pLineMapCfg.ThisCfg.m_bHGrid)
                        DrawingHLine(m_pLineMapCfg.ThisCfg.m_iHGridLineType, w);
                    else
                    {
                        m_pFun.MoveTo(m_iInnerLeft, w);
                        m_pFun.LineTo(m_pCanvas, m_iInnerLeft + 4, w);
                        m_pFun.MoveTo(m_iInnerRight - 4, w);
                        m_pFun.LineTo(m_pCanvas, m_iInnerRight, w);
                    }
                    m_pFun.TextOutA(m_pCanvas, m_iInnerLeft - iW - 5, w - m_iNoteFontHeight / 2, k.ToString());
                    m_pFun.TextOutA(m_pCanvas, m_iInnerRight + 5, w - m_iNoteFontHeight / 2, k.ToString());
                }
                else
                {
                    ColorfffMC = m_pFun.GetDXFColor(m_pLineMapCfg.ThisCfg.m_cHGridLineColor);
                    if (m_pLineMapCfg.ThisCfg.m_bHGrid)
                        m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, ColorfffMC, m_iInnerLeft, w, m_iInnerRight, w);
                    else
                    {
                        m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, ColorfffMC, m_iInnerLeft, w, m_iInnerLeft + 4, w);
                        m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, ColorfffMC, m_iInnerRight - 4, w, m_iInnerRight, w);
                    }
                    m_DXFR14Form.TextToDxf(m_iInnerLeft - iW - 5, this.Height - w + m_iNoteFontHeight / 2, 8, k.ToString());
                    m_DXFR14Form.TextToDxf(m_iInnerRight + 5, this.Height - w + m_iNoteFontHeight / 2, 8, k.ToString());
                }
                k = k + (int)m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever;
            }
            m_pFun.m_fontSize = m_pCanvas.MeasureString(m_cHUnit, m_pFun.m_font);
            iW = (int)m_pFun.m_fontSize.Width;
            // The width of ten times the last label gives room for the rotated caption to clear
            // the numbers. iW then becomes the caption's centered y.
            m_pFun.m_fontSize = m_pCanvas.MeasureString((10 * k).ToString(), m_pFun.m_font);
            x = (int)m_pFun.m_fontSize.Width + 2;
            iW = (m_iInnerBottom + m_iInnerTop + iW) / 2;
            if (ToCanvas)
            {
                // The captions are rotated -90 degrees on screen (90 in DXF) and placed on both
                // sides.
                m_pFun.TextOutA(m_pCanvas, -90, m_iInnerLeft - x - 1.5 * m_iNoteFontHeight, iW, m_cHUnit);
                m_pFun.TextOutA(m_pCanvas, -90, m_iInnerRight + x + m_iNoteFontHeight / 2, iW, m_cHUnit);
            }
            else
            {
                m_DXFR14Form.TextWithRotationToDxf(m_iInnerLeft - x - 1.5 * m_iNoteFontHeight, this.Height - iW, 8, m_cHUnit, 90);
                m_DXFR14Form.TextWithRotationToDxf(m_iInnerRight + x + m_iNoteFontHeight / 2, this.Height - iW, 8, m_cHUnit, 90);
            }

            m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cOtherFontName, m_pLineMapCfg.ThisCfg.m_iOtherFontSize);

            // 画竖线
            k = 0;
            // Vertical lines run every m_iMapNoteHIntever distance units from 0 up to the chain
            // length. A length of 57.4 with a step of 10 gives lines at 0 through 50; the exact
            // length is printed separately at the right edge.
            i = (int)m_fMaxD + 1;
            for (x = 0; x < i; x += m_pLineMapCfg.ThisCfg.m_iMapNoteHIntever)
            {
                w = (int)(x * m_fDrawingScaleD + m_iInnerLeft);
                m_pFun.m_fontSize = m_pCanvas.MeasureString(k.ToString(), m_pFun.m_font);
                iW = (int)m_pFun.m_fontSize.Width;
                if (ToCanvas)
                {
                    m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cVGridLineColor;
                    // Ticks and distance labels go on the edge away from the point-name row.
                    if (m_pLineMapCfg.ThisCfg.m_bVGrid)
                        DrawingVLine(m_pLineMapCfg.ThisCfg.m_iVGridLineType, w);
                    else
                    {
                        if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                        {
                            m_pFun.MoveTo(w, m_iInnerBottom - 4);
                            m_pFun.LineTo(m_pCanvas, w, m_iInnerBottom);
                        }
                        else
                        {
                            m_pFun.MoveTo(w, m_iInnerTop);
                            m_pFun.LineTo(m_pCanvas, w, m_iInnerTop + 4);
                        }
                    }
                    if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                        m_pFun.TextOutA(m_pCanvas, w - iW / 2, m_iInnerBottom + 3, k.ToString());
                    else
                        m_pFun.TextOutA(m_pCanvas, w - iW / 2, m_iInnerTop - m_iNoteFontHeight * 1.2, k.ToString());
                }
                else
                {
                    ColorfffMC = m_pFun.GetDXFColor(m_pLineMapCfg.ThisCfg.m_cVGridLineColor);
                    if (m_pLineMapCfg.ThisCfg.m_bVGrid)
                        m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, ColorfffMC, w, m_iInnerTop, w, m_iInnerBottom);
                    else
                    {
                        if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                            m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, ColorfffMC, w, m_iInnerBottom - 4, w, m_iInnerBottom);
                        else
                            m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, ColorfffMC, w, m_iInnerTop, w, m_iInnerTop + 4);
                    }

                    if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                        m_DXFR14Form.TextToDxf(w - iW / 2, this.Height - m_iInnerBottom - 3, 8, k.ToString());
                    else
                        m_DXFR14Form.TextToDxf(w - iW / 2, this.Height - m_iInnerTop + m_iNoteFontHeight * 1.2, 8, k.ToString());
                }
                k = k + (int)m_pLineMapCfg.ThisCfg.m_iMapNoteHIntever;
            }

            // 套字符串
            cNote = m_pFun.MyFloatToStr00(m_fMaxD, 1, m_pLineMapCfg.ThisCfg.m_iMapNoteHDot);
            if (ToCanvas)
            {
                if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                {
                    m_pFun.TextOutA(m_pCanvas, m_iInnerRight, m_iInnerBottom + 3, cNote);
                    m_pFun.m_fontSize = m_pCanvas.MeasureString(m_cDUnit, m_pFun.m_font);
                    w = (int)m_pFun.m_fontSize.Width;
                    m_pFun.TextOutA(m_pCanvas, m_iInnerRight - w / 2, m_iInnerBottom + m_iNoteFontHeight + 3, m_cDUnit);
                    m_pFun.TextOutA(m_pCanvas, m_iInnerLeft - w / 2, m_iInnerBottom + m_iNoteFontHeight + 3, m_cDUnit);
                }
                else
                {
                    m_pFun.TextOutA(m_pCanvas, m_iInnerRight, m_iInnerTop - m_iNoteFontHeight * 1.2, cNote);
                    m_pFun.m_fontSize = m_pCanvas.MeasureString(m_cDUnit, m_pFun.m_font);
                    w = (int)m_pFun.m_fontSize.Width;
                    m_pFun.TextOutA(m_pCanvas, m_iInnerRight - w / 2, m_iInnerTop - m_iNoteFontHeight * 2.2, m_cDUnit);
                    m_pFun.TextOutA(m_pCanvas, m_iInnerLeft - w / 2, m_iInnerTop - m_iNoteFontHeight * 2.2, m_cDUnit);
                }
            }
            else
            {
                if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                {
                    m_DXFR14Form.TextToDxf(m_iInnerRight, this.Height - m_iInnerBottom - 3, 8, cNote);
                    m_pFun.m_fontSize = m_pCanvas.MeasureString(m_cDUnit, m_pFun.m_font);
                    w = (int)m_pFun.m_fontSize.Width;
                    m_DXFR14Form.TextToDxf(m_iInnerRight - w / 2, this.Height - m_iInnerBottom - m_iNoteFontHeight - 3, 8, m_cDUnit);
                    m_DXFR14Form.TextToDxf(m_iInnerLeft - w / 2, this.Height - m_iInnerBottom - m_iNoteFontHeight - 3, 8, m_cDUnit);
                }
                else
                {
                    m_DXFR14Form.TextToDxf(m_iInnerRight, this.Height - m_iInnerTop + m_iNoteFontHeight * 1.2, 8, cNote);
                    m_pFun.m_fontSize = m_pCanvas.MeasureString(m_cDUnit, m_pFun.m_font);
                    w = (int)m_pFun.m_fontSize.Width;
                    m_DXFR14Form.TextToDxf(m_iInnerRight - w / 2, this.Height - m_iInnerTop + m_iNoteFontHeight * 2.2, 8, m_cDUnit);
                    m_DXFR14Form.TextToDxf(m_iInnerLeft - w / 2, this.Height - m_iInnerTop + m_iNoteFontHeight * 2.2, 8, m_cDUnit);
                }
            }

            // 绘制绘图区边界
            m_pFun.m_pen.Color = Color.Black;
            if (ToCanvas)
            {
                m_pFun.MoveTo(m_iInnerLeft, m_iInnerTop);
                m_pFun.LineTo(m_pCanvas, m_iInnerRight, m_iInnerTop);
                m_pFun.LineTo(m_pCanvas, m_iInnerRight, m_iInnerBottom);
                m_pFun.LineTo(m_pCanvas, m_iInnerLeft, m_iInnerBottom);
                m_pFun.LineTo(m_pCanvas, m_iInnerLeft, m_iInnerTop);
            }
            else
                m_pFun.DrawingADxfRect(m_DXFR14Form, this.Height, 8, m_iInnerLeft, m_iInnerTop, m_iInnerRight, m_iInnerTop, m_iInnerRight, m_iInnerBottom,
                    m_iInnerLeft, m_iInnerBottom);

            // 绘制水平位移为0的时候的位置
            if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
            {
                // The zero-line row follows the same rule as the stake base. With top 60, min -5
                // and scale 4, and values growing downward, it lands at 80.
                if (m_fMinH < 0.05)
                    x = (int)(m_iInnerTop - m_fMinH * m_fDrawingScaleH);
                else
                    x = m_iInnerTop;
            }
            else
            {
                if (m_fMinH < 0.05)
                    x = (int)(m_iInnerBottom + m_fMinH * m_fDrawingScaleH);
                else
                    x = m_iInnerBottom;
            }
            m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cSettlementLineColor;
            if (ToCanvas)
            {
                m_pFun.MoveTo(m_iInnerLeft, x);
                m_pFun.LineTo(m_pCanvas, m_iInnerRight, x);
            }
            else
                m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, m_pFun.GetDXFColor(m_pLineMapCfg.ThisCfg.m_cSettlementLineColor), m_iInnerLeft, x, m_iInnerRight, x);
        }
        /// <summary>
        /// Type 0 draws a solid line and type 1 a dashed one. Any other value draws nothing.
        /// </summary>
        private void DrawingVLine(int TypeAndColor, int X)
        {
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
        /// Alternates 5-pixel dashes and gaps from top to bottom, then draws from the last pen
        /// position to the bottom. With top 60 it draws 60–65, skips 65–70 and draws 70–75.
        /// </summary>
        private void DrawingVDotLine(int X)
        {
            bool DrawLine = true;
            m_pFun.MoveTo(X, m_iInnerTop);
            for (int j = m_iInnerTop + 5; j < m_iInnerBottom + 1; j = j + 5)
                if (DrawLine)
                {
                    m_pFun.LineTo(m_pCanvas, X, j);
                    DrawLine = false;
                }
                else
                {
                    m_pFun.MoveTo(X, j);
                    DrawLine = true;
                }
            m_pFun.LineTo(m_pCanvas, X, m_iInnerBottom);
        }
        /// <summary>
        /// Same choice as DrawingVLine, for horizontal lines across the box.
        /// </summary>
        private void DrawingHLine(int TypeAndColor, int Y)
        {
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
        /// Horizontal version of DrawingVDotLine, stepping 5 pixels from left to right.
        /// </summary>
        private void DrawingHDotLine(int Y)
        {
            bool DrawLine = true;
            m_pFun.MoveTo(m_iInnerLeft, Y);
            for (int j = m_iInnerLeft + 5; j < m_iInnerRight + 1; j = j + 5)
                if (DrawLine)
                {
                    m_pFun.LineTo(m_pCanvas, j, Y);
                    DrawLine = false;
                }
                else
                {
                    m_pFun.MoveTo(j, Y);
                    DrawLine = true;
                }
            m_pFun.LineTo(m_pCanvas, m_iInnerRight, Y);
        }

        /// <summary>
        /// Recomputes the margins, then places the unpanned plot box. Top and left are margin plus
        /// outline. Height = m_fDrawingScaleH × (range + one interval) and width = m_fDrawingScaleD
        /// × m_fMaxD; for a range of -5 to 12.3 with interval 5 and scale 4, the height is 4 × 22.3
        /// = 89 pixels. Both scales are written back before FromScaleSetSize.
        /// </summary>
        private void SetMapForm()
        {
            m_pCommonMessage.iCurrentMapType = 7;
            // 设定宽度参数
            SetMapParameters();

            m_iMapInnerTop = (int)(m_pCommonMessage.fTopMargin + m_pLineMapCfg.ThisCfg.m_iOutLineWidth);
            m_iMapInnerBottom = (int)(m_iMapInnerTop + m_fDrawingScaleH * (m_fMaxH - m_fMinH + m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever));
            m_iMapInnerLeft = (int)(m_pCommonMessage.fLeftMargin + m_pLineMapCfg.ThisCfg.m_iOutLineWidth);
            m_iMapInnerRight = (int)(m_iMapInnerLeft + m_fDrawingScaleD * m_fMaxD);

            m_pCommonMessage.fMapScale = m_fDrawingScaleD;
            m_pCommonMessage.fHScale = m_fDrawingScaleH;

            m_pFun.FromScaleSetSize(m_pCommonMessage);
        }

        /// <summary>
        /// Counts the note rows under the box: bot starts at 1 and gains one for each enabled note
        /// group. Margins are sized from font heights; note height 12 with bot 3 gives a bottom
        /// margin of 12 × 4 + 12 × 0.6 = 55.2 plus the outline width. The left margin holds 3.5
        /// note heights plus the width of the largest value text.
        /// </summary>
        private void SetMapParameters()
        {
            int bot = 1;
            if (m_pLineMapCfg.ThisCfg.m_bOutPutTimeScale || m_pLineMapCfg.ThisCfg.m_bOutPutHScale) bot++;
            if (m_pLineMapCfg.ThisCfg.m_bWriteTimesOnMap) bot++;
            if (m_pLineMapCfg.ThisCfg.m_bH) bot++;
            if (m_pLineMapCfg.ThisCfg.m_bMaxTimeH || m_pLineMapCfg.ThisCfg.m_bLastTimesH) bot++;
            if (m_pLineMapCfg.ThisCfg.m_bMaxHSpeed || m_pLineMapCfg.ThisCfg.m_bHSpeed) bot++;
            if (m_pLineMapCfg.ThisCfg.m_bMaxTimeHSpeed || m_pLineMapCfg.ThisCfg.m_bLastTimesHSpeed) bot++;

            m_pCommonMessage.fTopMargin = 2 * m_iNameFontHeight + 1.2 * m_iNoteFontHeight + m_pLineMapCfg.ThisCfg.m_iOutLineWidth;
            m_pCommonMessage.fBottomMargin = m_iNoteFontHeight * (bot + 1) + m_iNoteFontHeight * 0.2 * bot + m_pLineMapCfg.ThisCfg.m_iOutLineWidth;
            m_pCommonMessage.fLeftMargin = m_iNoteFontHeight * 3.5 + m_pFun.TextSize(m_pCanvas, ((int)m_fMaxH).ToString(), 0) + m_pLineMapCfg.ThisCfg.m_iOutLineWidth;
            m_pCommonMessage.fRightMargin = m_pCommonMessage.fLeftMargin;
            m_pCommonMessage.fMaxMapWidth = m_fMaxD;
            m_pCommonMessage.fMaxMapHeight = m_fMaxD;

            // 水平位移范围
            m_pCommonMessage.fMaxH = m_fMaxH + m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever * 1.5;
            // The range handed on above is padded by 1.5 intervals over the maximum; the minimum
            // is passed unpadded.
            m_pCommonMessage.fMinH = m_fMinH;
        }

        /// <summary>
        /// Converts the configured map size from millimetres to pixels; 200 mm at 96 dpi gives 755.
        /// It sets the margins, calls FromSizeSetScale with modes 0 and 1, and reads the resulting
        /// fMapScale and fHScale back.
        /// </summary>
        private void GetMapScale()
        {
            m_pCommonMessage.iMapWidth = (int)(m_fDpiX * m_pLineMapCfg.ThisCfg.m_iMapWidth / 25.4);
            m_pCommonMessage.iMapHeight = (int)(m_fDpiY * m_pLineMapCfg.ThisCfg.m_iMapHeight / 25.4);

            // m_fDrawingScaleD 和 m_fDrawingScaleH比例尺都计算出来
            SetMapParameters();
            m_pFun.FromSizeSetScale(m_pCommonMessage, 0);
            m_pFun.FromSizeSetScale(m_pCommonMessage, 1);

            m_fDrawingScaleD = m_pCommonMessage.fMapScale;
            m_fDrawingScaleH = m_pCommonMessage.fHScale;
        }

        /// <summary>
        /// Scans the chain for valid values in display units and sums the segment lengths. It must
        /// run after the period combos are filled, because it reads both selections.
        /// </summary>
        private void GetMaxMinHD()
        {
            SettlementPoints pPoints1, pPoints2;
            double h;
            TTimesDate LTimesDate;

            PointsDataDetail cInH = new PointsDataDetail();

            m_fMinH = 99999999; m_fMaxH = -99999999;
            m_fMaxD = 0;

            m_comboBoxItem = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
            TTimesDate cTimes1 = (TTimesDate)m_comboBoxItem.Value;
            m_comboBoxItem = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
            LTimesDate = (TTimesDate)m_comboBoxItem.Value;

            pPoints1 = OrderedSP.Next;          
            pPoints2 = pPoints1;
            while (pPoints1 != null)
            {
                // 绘图的两点之间的距离, 求的最大值，最小值
                m_pFun.GetHOfTwoDay(pPoints1, cInH, m_aCurrentBuilding.BuildingTimesDate, cTimes1, LTimesDate, 0, 0, false, 0, 0, false, m_pLineMapCfg.ThisCfg.m_cPointType);

                if (Math.Abs(cInH.ThisData.fTotalS) < 99999999)
                {
                    cInH.ThisData.fTotalS = m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] * cInH.ThisData.fTotalS / 1E3;

                    if (cInH.ThisData.fTotalS > m_fMaxH) m_fMaxH = cInH.ThisData.fTotalS;
                    if (cInH.ThisData.fTotalS < m_fMinH) m_fMinH = cInH.ThisData.fTotalS;
                }
                // 计算当前点与前一点的距离 (x,y),绘图的两点之间的距离，单位"米"
                h = (pPoints1.ThisData.x - pPoints2.ThisData.x) * (pPoints1.ThisData.x - pPoints2.ThisData.x) +
                    (pPoints1.ThisData.y - pPoints2.ThisData.y) * (pPoints1.ThisData.y - pPoints2.ThisData.y);
                m_fMaxD = m_fMaxD + Math.Sqrt(h);

                pPoints2 = pPoints1;
                pPoints1 = pPoints1.Next;
            }
            // 最大最小值还没有求到，即没有值
            if (Math.Abs(m_fMaxH) > 99999998) m_fMaxH = m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever;
            if (Math.Abs(m_fMinH) > 99999998) m_fMinH = 0;
            if (m_fMaxD < 0.001) m_fMaxD = 1;

            int d;
            // Snaps m_fMinH to an interval multiple below it. With interval 5, a min of 12.3 gives
            // d = 2, decremented to 1, so 5; -3.2 gives d = 1, so -5; exactly 0 also becomes -5.
            if (m_fMinH > 0)
            {
                d = (int)(m_fMinH / m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever);
                if (d != 0) d--;
                m_fMinH = (int)(d) * m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever;
            }
            else
            {
                d = (int)(Math.Abs(m_fMinH) / m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever + 1);
                m_fMinH = (int)(-d) * m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever;
            }
        }

        /// <summary>
        /// r is a one-element output array. Each getter writes its factor into r[0], and the factor
        /// is copied out before the next call reuses r.
        /// </summary>
        private void GetNoteUnit()
        {
            double[] r = new double[1];
            m_cHUnit = m_pFun.GetWYType(m_pLineMapCfg.ThisCfg.m_cPointType, m_pFun.GetBuildingsPointType(m_pCommonMessage.CurrentBuildingLayer)) + "水平位移(" + m_pFun.charUnit[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] + ")";
            m_cDUnit = "距离(" + m_pFun.charUnit[m_pLineMapCfg.ThisCfg.m_iMapNoteHUnit] + ")";

            m_fSpeedUnit = m_pFun.GetSpeedUnit(m_pLineMapCfg.ThisCfg.m_iSpeedUnit, m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit, r);
            m_fSpeedEcof = r[0];
            m_fTitlUnit = m_pFun.GetTitlUnit(m_pLineMapCfg.ThisCfg.m_iClinUnit, r);
            m_fTitlEcof = r[0];
        }

        /// <summary>
        /// Measures H in each font with TextSize mode 1 and takes the absolute value. The note font
        /// is left selected.
        /// </summary>
        private void GetNoteHeight()
        {
            m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cNameFontName, m_pLineMapCfg.ThisCfg.m_iNameFontSize);
            m_iNameFontHeight = (int)Math.Abs(m_pFun.TextSize(m_pCanvas, "H", 1));
            m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cOtherFontName, m_pLineMapCfg.ThisCfg.m_iOtherFontSize);
            m_iNoteFontHeight = (int)Math.Abs(m_pFun.TextSize(m_pCanvas, "H", 1));
        }
        /// <summary>
        /// Parses comboBox3's text into OrderedSP and keeps the count from SetPointsOrderID.
        /// Returns false when the parse yields no points, so the paint stops early.
        /// </summary>
        private bool GetSelectedPointsOrder()
        {
            OrderedSP = m_pFun.GetPointsOrderFromString(true, comboBox3.Text.Trim(), true, m_aCurrentBuilding, m_pLineMapCfg);
           
            m_iPointNums = m_pFun.SetPointsOrderID(OrderedSP, 11, m_pFun.GetBuildingsPointType(m_aCurrentBuilding));
            if (OrderedSP.Next == null) return false;
            else return true;
        }

        /// <summary>
        /// Rebuilds OrderedSP. With m_bLoadsLine a temporary draft form supplies MapOfBHeader, from
        /// which m_pFun.GetPointsOrder derives the sequence. Otherwise, or when that yields
        /// nothing, every child of the building node whose Checked equals 7 is copied in tree
        /// order, with its coordinates rotated when the building has a rotation angle and origin.
        /// </summary>
        private bool GetPointsOrder()
        {
            TDraftMapForm tmpForm;
            SettlementPoints pPoints1, pPoints2, pPointM;
            double[] x = new double[1];
            double[] y = new double[1];

            tmpForm = null;
            if (m_pLineMapCfg.ThisCfg.m_bLoadsLine)
            {
                tmpForm = new TDraftMapForm(m_pLineMapCfg);
                tmpForm.OrderedSP = null;
                tmpForm.CurrentProject = m_cCurrentProject;
                tmpForm.CurrentBuilding = m_aCurrentBuilding;
                // The draft form is shown and repainted before MapOfBHeader is read, and it is
                // disposed right after.
                tmpForm.Show();
                tmpForm.pictureBox1.Refresh();
                OrderedSP = m_pFun.GetPointsOrder(true, 0, 0, true,
                        tmpForm.MapOfBHeader.Next, m_pLineMapCfg.ThisCfg.PointsID); // 获取水平位移线图点序列
                m_pFun.SetPointsOrderID(OrderedSP, 11, 0);
                tmpForm.Dispose();
            }
            else
            {
                OrderedSP = new SettlementPoints(11, 0);
                OrderedSP.Next = null;
            }
            if (OrderedSP.Next == null)            // 如果没有定义水平位移溯算线路
            {
                pPointM = OrderedSP;
                TreeNode cP = m_pFun.GetTCBNode(m_pCommonMessage.CurrentBuildingNode, m_pCommonMessage.CurrentBuildingLayerNode);
                //获取树节点
                cP = cP.FirstNode;
                while (cP != null)
                {
                    pPoints1 = (SettlementPoints)cP.Tag;
                    //选中的测点加入序列
                    if (pPoints1.ThisData.Checked == 7)
                    {
                        pPointM.Next = new SettlementPoints(11, 0);
                        pPointM = pPointM.Next;
                        m_pFun.CopyBytesToBytes(pPoints1.ThisData.PointsName1, pPointM.ThisData.PointsName1);
                        m_pFun.CopyBytesToBytes(pPoints1.ThisData.PointsName2, pPointM.ThisData.PointsName2);
                        pPointM.ThisData.x = pPoints1.ThisData.x;
                        pPointM.ThisData.y = pPoints1.ThisData.y;
                        if (m_aCurrentBuilding.ThisData.HaveRotationAngleAndX0Y0)
                        {
                            x[0] = pPointM.ThisData.x;
                            y[0] = pPointM.ThisData.y;
                            m_pFun.RotationTheCoords(x, y, 1, m_aCurrentBuilding);
                            pPointM.ThisData.x = x[0]; pPointM.ThisData.y = y[0];
                        }
                        pPointM.ThisData.MeasureNumber = pPoints1.ThisData.MeasureNumber;
                        pPointM.PNext = pPoints1.PNext;
                        pPointM.ThisData.PointsID = pPoints1.ThisData.PointsID;
                        pPointM.ThisData.PointsType = pPoints1.ThisData.PointsType;
                        pPointM.Next = null;
                    }
                    cP = cP.NextNode;
                }
                // 首点再加到末尾，形成闭合
                pPoints1 = OrderedSP.Next;
                // With no checked points this returns true with an empty chain; callers check for
                // the empty chain themselves.
                if (pPoints1 == null) return true;
                pPointM.Next = new SettlementPoints(11, 0);
                pPointM = pPointM.Next;
                m_pFun.CopyBytesToBytes(pPoints1.ThisData.PointsName1, pPointM.ThisData.PointsName1);
                m_pFun.CopyBytesToBytes(pPoints1.ThisData.PointsName2, pPointM.ThisData.PointsName2);
                pPointM.ThisData.x = pPoints1.ThisData.x;
                pPointM.ThisData.y = pPoints1.ThisData.y;
                pPointM.ThisData.MeasureNumber = pPoints1.ThisData.MeasureNumber;
                pPointM.PNext = pPoints1.PNext;
                pPointM.ThisData.PointsID = pPoints1.ThisData.PointsID;
                pPointM.ThisData.PointsType = pPoints1.ThisData.PointsType;
                pPointM.Next = null;
            }
            // Walks to the last node, keeping its predecessor in pPoints2. When the last name
            // equals the first node's name, the last node is unlinked.
            pPoints2 = null;
            pPoints1 = OrderedSP;
            while (pPoints1.Next != null)
            {
                pPoints2 = pPoints1;
                pPoints1 = pPoints1.Next;
            }
            // 末点与首点相同时，去掉末点
            if (pPoints2 != null &&
                m_pFun.CompareBytes(pPoints1.ThisData.PointsName1, OrderedSP.Next.ThisData.PointsName1) == 0)
                pPoints2.Next = null;

            return true;
        }
        #endregion

        #region 响应-改变 期数 comboBox1,comboBox2
        /// <summary>
        /// Does nothing with TimesN of 2 or less, or with fewer than 2 points. If the start index
        /// is not below the end index, the start snaps to 0, which re-enters this handler once. A
        /// changed start is stored 1-based in the config and marks the project unsaved. Labels are
        /// dropped and a full recompute is scheduled.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_aCurrentBuilding.BuildingTimesDate.ThisTD.TimesN <= 2) return;
            if (m_iPointNums < 2) return;
            // 修改起初期数的选择

            if (comboBox1.SelectedIndex > comboBox2.SelectedIndex - 1) comboBox1.SelectedIndex = 0;
            if (m_pLineMapCfg.ThisCfg.m_iFromTime != comboBox1.SelectedIndex + 1)
            {
                m_pLineMapCfg.ThisCfg.m_iFromTime = comboBox1.SelectedIndex + 1;
                m_cSTPjsData.bSTDataSaved = false;
            }
            m_pErrors = null;
            m_pGradient = null;
            m_bReset = true;
            pictureBox1.Invalidate();
        }

        /// <summary>
        /// If the end is not after the start it jumps to the last period; start 3 with end 2 moves
        /// the end to Count - 1. The end is not stored in the config; pictureBox1_Paint keeps it in
        /// m_iToTimes across reloads.
        /// </summary>
        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_aCurrentBuilding.BuildingTimesDate.ThisTD.TimesN <= 2) return;
            if (m_iPointNums < 2) return;
            // 修改终止期数的选择
            if (comboBox2.SelectedIndex < comboBox1.SelectedIndex + 1) comboBox2.SelectedIndex = comboBox2.Items.Count - 1;

            m_pErrors = null;
            m_pGradient = null;
            m_bReset = true;
            pictureBox1.Invalidate();
        }
        #endregion

        #region 操作 PictureBox1 的鼠标响应
        /// <summary>
        /// The press point is recorded first, for dragging and for the reorder picker. Then, on a
        /// left click after loading, a label is added for the active mode if that mode has a caught
        /// segment.
        /// </summary>
        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            m_bMouseHaveDown = true;
            m_iMouseX = e.X;
            m_iMouseY = e.Y;
            if (m_bHaveLoadedDate == false) return;
            if (e.Button != MouseButtons.Left) return;
            if (m_bHaveGradientPoints && MarkGradient.Checked) AddaGradient();
            if (m_bHaveErrorPoints && MarkPointsError.Checked) AddaError();
        }
        /// <summary>
        /// Builds a label from the last caught segment and inserts it right after the list head,
        /// creating the head on first use, so the list runs newest first. Refresh repaints at once.
        /// </summary>
        private void AddaError()
        {
            GandE gg = new GandE();
            gg.d = m_fCatchedD;
            gg.h = m_fCatchedH;
            gg.gh = m_pFun.MyFloatToStr00(m_fCatchedGH, 1, m_pLineMapCfg.ThisCfg.m_iMapNoteTDot);
            gg.Next = null;

            if (m_pErrors == null)
            {
                m_pErrors = new GandE();
                m_pErrors.Next = null;
            }
            gg.Next = m_pErrors.Next;
            m_pErrors.Next = gg;
            pictureBox1.Refresh();
        }
        /// <summary>
        /// Same insertion as AddaError. The text uses the gradient factor and decimals, followed by
        /// the unit text.
        /// </summary>
        private void AddaGradient()
        {
            GandE gg = new GandE();
            gg.d = m_fCatchedD;
            gg.h = m_fCatchedH;
            gg.gh = m_pFun.MyFloatToStr00(m_fCatchedGH, m_fTitlEcof, m_pLineMapCfg.ThisCfg.m_iClinDot);
            gg.gh += m_fTitlUnit;
            gg.Next = null;

            if (m_pGradient == null)
            {
                m_pGradient = new GandE();
                m_pGradient.Next = null;
            }
            gg.Next = m_pGradient.Next;
            m_pGradient.Next = gg;
            pictureBox1.Refresh();
        }

        /// <summary>
        /// A left drag with nothing picked pans the view. Moves under 2 pixels on both axes are
        /// ignored, so a click does not jitter the map. Any other move updates the stored position
        /// and runs the hit tests of the active mode and the draft-map highlighter.
        /// </summary>
        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            // Taking focus lets the picture box receive mouse-wheel events.
            pictureBox1.Focus();
            if (e.Button == MouseButtons.Left && !m_bHaveCatchedSecondPoints && !m_bHaveCatchedFirstPoints)
            {
                if (Math.Abs(e.X - m_iMouseX) < 2 && Math.Abs(e.Y - m_iMouseY) < 2) return;

                MouseDownAndDrag(1, e.X - m_iMouseX, e.Y - m_iMouseY, e.X, e.Y);

                m_iMouseX = e.X;
                m_iMouseY = e.Y;
            }
            else
            {
                // 搜寻点编号
                m_iMouseX = e.X;
                m_iMouseY = e.Y;

                if (SetPointsOrder.Checked) CatchPointsByName(e.X, e.Y);
                if (MarkGradient.Checked) CatchLineOfGradient(e.X, e.Y);
                if (MarkPointsError.Checked) CatchLineOfErrors(e.X, e.Y);
                if (m_cDraftMapForm != null) GetCurrentForDraftMap(e.X, e.Y);
            }
        }
        /// <summary>
        /// Recomputes each point's pixel position along the chain and stops at the first segment
        /// whose range, widened by 2 pixels, holds the cursor and whose line passes near it. Near
        /// means within 5 pixels for a vertical segment and within 25 for a flat or sloped one. The
        /// draft form gets the two end names, or empty names when nothing is hit, and repaints.
        /// </summary>
        private void GetCurrentForDraftMap(int x, int y)
        {
            SettlementPoints pPoints1, pPoints2;
            double l, TotalL;

            TTimesDate LTimesDate;
            m_comboBoxItem = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
            TTimesDate cTimes1 = (TTimesDate)m_comboBoxItem.Value;
            m_comboBoxItem = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
            LTimesDate = (TTimesDate)m_comboBoxItem.Value;

            bool bLinePoint = false;
            double currentH;

            int l1, l2;
            int j, tj;

            PointsDataDetail cInH = new PointsDataDetail();

            j = tj = 0;
            TotalL = 0;

            l2 = l1 = 0;
            pPoints1 = OrderedSP.Next;
            pPoints2 = pPoints1;
            while (pPoints1 != null)
            {
                // 计算当前点与前一点的距离 (x,y),绘图的两点之间的距离
                l = m_pFun.SDistance(pPoints1, pPoints2);
                TotalL += l;

                // 求的当前点的水平位移值 currentH
                m_pFun.GetHOfTwoDay(pPoints1, cInH, m_aCurrentBuilding.BuildingTimesDate, cTimes1, LTimesDate, 0, 0, false, 0, 0, false, m_pLineMapCfg.ThisCfg.m_cPointType);
                if (Math.Abs(cInH.ThisData.fTotalS) < 99999999)
                {
                    currentH = m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] * cInH.ThisData.fTotalS / 1E3;

                    l2 = (int)(TotalL * m_fDrawingScaleD + m_iInnerLeft);
                    l1 = FromHGetPixelJ(currentH);

                    if (x > j - 2 && x < l2 + 2 || x < j + 2 && x > l2 - 2)
                        if (y > tj - 2 && y < l1 + 2 || y < tj + 2 && y > l1 - 2)
                            if (j == l2)
                            {
                                if (Math.Abs(x - j) < 5) bLinePoint = true;
                            }
                            else
                                if (l1 == tj)
                                {
                                    if (Math.Abs(y - tj) < 25) bLinePoint = true;
                                }
                                else
                                {   // x1=j,y1=tj; x2=l2,y2=l1;
                                    // y + c is the cursor's vertical offset from the line through
                                    // (j, tj) and (l2, l1). From (100, 200) to (140, 180), a = 0.5
                                    // and b = -250; at x = 120 the line is at 190, so y = 195
                                    // gives |195 - 190| = 5, which is a hit.
                                    double a, b, c;
                                    a = (double)(tj - l1) / (double)(l2 - j);
                                    b = -tj - a * j;
                                    c = a * x + b;
                                    if (Math.Abs(y + c) < 25) bLinePoint = true;
                                }
                }
                else
                {
                    // A missing value resets the previous position to 0, so the next segment
                    // starts from pixel 0.
                    l2 = 0; l1 = 0;
                }
                if (bLinePoint)
                {
                    break;
                }
                j = l2;
                tj = l1;
                pPoints2 = pPoints1;
                pPoints1 = pPoints1.Next;
            }
            if (bLinePoint)
            {
                m_cDraftMapForm.cpName1 = m_pFun.FromBytesToString(pPoints2.ThisData.PointsName1);
                m_cDraftMapForm.cpName2 = m_pFun.FromBytesToString(pPoints1.ThisData.PointsName1);
            }
            else
            {
                m_cDraftMapForm.cpName1 = "";
                m_cDraftMapForm.cpName2 = "";
            }
            m_cDraftMapForm.pictureBox1.Refresh();
        }
        /// <summary>
        /// A reorder completes only when both picks exist. The flags are cleared before
        /// ChangePointsOrder, and m_bReset makes the next paint recompute the cached distances for
        /// the new order.
        /// </summary>
        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            m_bMouseHaveDown = false;
            if (m_bHaveCatchedSecondPoints && m_bHaveCatchedFirstPoints)
            {
                m_bHaveCatchedFirstPoints = false;
                m_bHaveCatchedSecondPoints = false;
                ChangePointsOrder();
                m_bReset = true;
            }
        }
        /// <summary>
        /// The wheel delta goes into the zoom branch as dy.
        /// </summary>
        private void pictureBox1_MouseWheel(object sender, MouseEventArgs e)
        {
            MouseDownAndDrag(2, 0, e.Delta, e.X, e.Y);
        }
        /// <summary>
        /// Mode 1 pans: the offset moves against the delta, so the map follows the mouse. Mode 2
        /// zooms about the cursor, changing the scale by dy / 500; a delta of 120 multiplies it by
        /// 0.76 and -120 by 1.24. When the map is outside the allowed size, the sign is forced so
        /// that a large map shrinks and a small one grows.
        /// </summary>
        private void MouseDownAndDrag(int MoveOrZoom, int dx, int dy, int mousex, int mousey)
        {
            switch (MoveOrZoom)
            {
                case 1:
                    m_iDx -= dx;
                    m_iDy -= dy;
                    break;
                case 2:
                    double oldm_fDrawingScaleD;
                    double p1, p2;
                    int p3, p4;
                    p1 = (mousex - m_iInnerLeft) / m_fDrawingScaleD;
                    p2 = (mousey - m_iInnerTop) / m_fDrawingScaleH;
                    if (m_pCommonMessage.iMapWidth > m_pFun.m_iMaxMapSize || m_pCommonMessage.iMapHeight > m_pFun.m_iMaxMapSize)
                        dy = Math.Abs(dy);
                    else
                        if (m_pCommonMessage.iMapWidth < m_pFun.m_iMinMapSize || m_pCommonMessage.iMapHeight < m_pFun.m_iMinMapSize)
                            dy = -Math.Abs(dy);

                    oldm_fDrawingScaleD = m_fDrawingScaleD;
                    // The distance scale is clamped at m_fMinMapScale, and the value scale is
                    // multiplied by the same ratio.
                    m_fDrawingScaleD -= dy / 500.0 * m_fDrawingScaleD;
                    if (m_fDrawingScaleD < m_pFun.m_fMinMapScale) m_fDrawingScaleD = m_pFun.m_fMinMapScale;
                    oldm_fDrawingScaleD = m_fDrawingScaleD / oldm_fDrawingScaleD;
                    m_fDrawingScaleH *= oldm_fDrawingScaleD;
                    // Keeps the data point under the cursor fixed. With the cursor at x 300, left
                    // edge 100 and old scale 4, p1 is 50 units. The new scale of 3.04 puts that
                    // point at 252, so m_iDx changes by -48, and the next left edge of 148 brings
                    // 50 units back to 300.
                    p3 = (int)(m_iInnerLeft + p1 * m_fDrawingScaleD);
                    p4 = (int)(m_iInnerTop + p2 * m_fDrawingScaleH);
                    m_iDx += p3 - mousex;
                    m_iDy += p4 - mousey;
                    break;
            }
            // Zooms and pans keep the cached values, so only the positions change on the repaint.
            m_bReset = false;
            pictureBox1.Invalidate();
        }
        /// <summary>
        /// Uses the segment test of GetCurrentForDraftMap, but skips segments that start at pixel 0
        /// and allows 60 pixels vertically in the range test. On a hit it stores the cursor's
        /// distance and value and the absolute difference of the two end values. It then moves the
        /// reversible marker: the old rectangle is drawn again to erase it, and a new 30 × 10
        /// rectangle is drawn 2 pixels right of the hit.
        /// </summary>
        private void CatchLineOfErrors(int x, int y)
        {
            SettlementPoints pPoints1, pPoints2;
            double l, TotalL;
            double currentH, oldH;

            m_bHaveErrorPoints = false;
            TTimesDate LTimesDate;
            m_comboBoxItem = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
            TTimesDate cTimes1 = (TTimesDate)m_comboBoxItem.Value;
            m_comboBoxItem = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
            LTimesDate = (TTimesDate)m_comboBoxItem.Value;

            int j, tj, l1, l2;
            string cNote;

            PointsDataDetail cInH = new PointsDataDetail();

            j = tj = l1 = l2 = 0;
            TotalL = 0;
            currentH = 0;
            oldH = 0;
            pPoints1 = OrderedSP.Next;
            pPoints2 = pPoints1;
            while (pPoints1 != null)
            {
                // 计算当前点与前一点的距离 (x,y),绘图的两点之间的距离
                l = Math.Sqrt((pPoints1.ThisData.x - pPoints2.ThisData.x) * (pPoints1.ThisData.x - pPoints2.ThisData.x) +
                    (pPoints1.ThisData.y - pPoints2.ThisData.y) * (pPoints1.ThisData.y - pPoints2.ThisData.y));
                TotalL += l;

                // 求的当前点的水平位移值 currentH
                m_pFun.GetHOfTwoDay(pPoints1, cInH, m_aCurrentBuilding.BuildingTimesDate, cTimes1, LTimesDate, 0, 0, false, 0, 0, false, m_pLineMapCfg.ThisCfg.m_cPointType);
                if (Math.Abs(cInH.ThisData.fTotalS) < 99999999)
                {
                    currentH = m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] * cInH.ThisData.fTotalS / 1E3;

                    l2 = (int)(TotalL * m_fDrawingScaleD + m_iInnerLeft);
                    l1 = FromHGetPixelJ(currentH);

                    if (j != 0 && tj != 0)
                    {
                        // 判断鼠标是否落在前一点与当前点的连线上
                        if (x > j - 2 && x < l2 + 2 || x < j + 2 && x > l2 - 2)
                            if (y > tj - 60 && y < l1 + 60 || y < tj + 60 && y > l1 - 60)
                                if (j == l2)
                                {
                                    if (Math.Abs(x - j) < 5)
                                    {
                                        m_bHaveErrorPoints = true;
                                        m_fCatchedD = (x - m_iInnerLeft) / m_fDrawingScaleD;
                                        m_fCatchedH = FromPixelJGetH(y);
                                        m_fCatchedGH = Math.Abs(oldH - currentH);
                                    }
                                }
                                else
                                    if (l1 == tj)
                                    {
                                        if (Math.Abs(y - tj) < 25)
                                        {
                                            m_bHaveErrorPoints = true;
                                            m_fCatchedD = (x - m_iInnerLeft) / m_fDrawingScaleD;
                                            m_fCatchedH = FromPixelJGetH(y);
                                            m_fCatchedGH = Math.Abs(oldH - currentH);
                                        }
                                    }
                                    else
                                    {   // x1=j,y1=tj; x2=l2,y2=l1;
                                        double a, b, c;
                                        a = (double)(tj - l1) / (double)(l2 - j);
                                        b = -tj - a * j;
                                        c = a * x + b;
                                        if (Math.Abs(y + c) < 25)
                                        {
                                            m_bHaveErrorPoints = true;
                                            m_fCatchedD = (x - m_iInnerLeft) / m_fDrawingScaleD;
                                            m_fCatchedH = FromPixelJGetH(y);
                                            m_fCatchedGH = Math.Abs(oldH - currentH);
                                        }
                                    }
                    }

                }
                else
                {
                    l2 = 0; l1 = 0;
                }
                if (m_bHaveErrorPoints)
                {
                    break;
                }
                // oldH updates even after a missing point. Because j and tj are then 0, the j test
                // skips the next segment.
                oldH = currentH;
                j = l2;
                tj = l1;
                pPoints2 = pPoints1;
                pPoints1 = pPoints1.Next;
            }
            if (m_bHaveErrorPoints)
            {
                if (m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2 != 0)
                {
                    RV_MoveTo(m_iPerX1, m_iPerY1); RV_LineTo(m_iPerX2, m_iPerY1); RV_LineTo(m_iPerX2, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY2); RV_LineTo(m_iPerX1, m_iPerY1);
                }

                l2 = (int)(m_fCatchedD * m_fDrawingScaleD + m_iInnerLeft);
                l1 = FromHGetPixelJ(m_fCatchedH);
                cNote = m_pFun.MyFloatToStr00(m_fCatchedGH, 1, m_pLineMapCfg.ThisCfg.m_iMapNoteTDot);

                m_iPerX1 = l2 + 2; m_iPerX2 = m_iPerX1 + 30; m_iPerY1 = l1 - 5; m_iPerY2 = m_iPerY1 + 10;
                if (m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2 != 0)
                {
                    RV_MoveTo(m_iPerX1, m_iPerY1); RV_LineTo(m_iPerX2, m_iPerY1); RV_LineTo(m_iPerX2, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY2); RV_LineTo(m_iPerX1, m_iPerY1);
                }
            }
            else
            {
                if (m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2 != 0)
                {
                    RV_MoveTo(m_iPerX1, m_iPerY1); RV_LineTo(m_iPerX2, m_iPerY1); RV_LineTo(m_iPerX2, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY2); RV_LineTo(m_iPerX1, m_iPerY1);
                }
                m_iPerX1 = 0; m_iPerX2 = 0; m_iPerY1 = 0; m_iPerY2 = 0;
            }
        }
        /// <summary>
        /// Hit-tests the point-name row. Each name gets a box 30 pixels wide and one note height
        /// high, centered on its chain position. Without the button down, a hit records the first
        /// name. With the button down, a hit on a different name records the second and flashes a
        /// frame.
        /// </summary>
        private void CatchPointsByName(int x, int y)
        {
            SettlementPoints pPoints1, pPoints2;
            double l, TotalL;
            int tj, jc, jc1, jc2, iwm;

            bool bLinePoint = false;
            if (m_bMouseHaveDown)
                m_bHaveCatchedSecondPoints = false;
            else
                m_bHaveCatchedFirstPoints = false;
            tj = jc = jc1 = jc2 = 0;

            // 测点位置显示
            TotalL = 0;
            pPoints1 = OrderedSP.Next;
            pPoints2 = pPoints1;
            while (pPoints1 != null)
            {
                // 计算当前点与前一点的距离 (x,y),绘图的两点之间的距离
                l = (pPoints1.ThisData.x - pPoints2.ThisData.x) * (pPoints1.ThisData.x - pPoints2.ThisData.x) + (pPoints1.ThisData.y - pPoints2.ThisData.y) * (pPoints1.ThisData.y - pPoints2.ThisData.y);
                TotalL += Math.Sqrt(l);

                jc1 = (int)(TotalL * m_fDrawingScaleD + m_iInnerLeft);
                iwm = 30;
                tj = jc1 - iwm / 2;
                if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                    jc = (int)(m_iInnerTop - 1.5 * m_iNoteFontHeight);
                else
                    jc = m_iInnerBottom + m_iNoteFontHeight / 2;
                jc1 = tj + iwm; jc2 = jc + m_iNoteFontHeight;
                if (x > tj && x < jc1 && y > jc && y < jc2)
                {
                    bLinePoint = true;
                    if (m_bMouseHaveDown)
                    {
                        m_cSp2 = m_pFun.FromBytesToString(pPoints1.ThisData.PointsName1);
                        if (m_cSp1 == m_cSp2) bLinePoint = false;
                        else
                        {
                            m_bHaveCatchedSecondPoints = true;
                            RV_MoveTo(tj, jc);
                            // m_p1 has just been set by RV_MoveTo to the screen position of the
                            // hit box's corner.
                            Rectangle r = new Rectangle(m_p1.X, m_p1.Y, 30, m_iNoteFontHeight);
                            ControlPaint.DrawReversibleFrame(r, Color.Green, FrameStyle.Thick);
                        }
                    }
                    else
                    {
                        m_cSp1 = m_pFun.FromBytesToString(pPoints1.ThisData.PointsName1);
                        m_bHaveCatchedFirstPoints = true;
                    }
                    break;
                }
                pPoints2 = pPoints1;
                pPoints1 = pPoints1.Next;
            }
            // While dragging, the follower frame moves only after the cursor has left it by more
            // than 5 pixels. It spans from 8 pixels left to 16 pixels right of the cursor across
            // the name row. Otherwise the frame outlines the hovered name, or is erased.
            if (m_bMouseHaveDown && (Math.Abs(m_iPerX1 - x) > 5 || Math.Abs(m_iPerY1 - y) > 5))
            {
                if (m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2 != 0)
                {
                    RV_MoveTo(m_iPerX1, m_iPerY1); RV_LineTo(m_iPerX2, m_iPerY1); RV_LineTo(m_iPerX2, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY2); RV_LineTo(m_iPerX1, m_iPerY1);
                }
                m_iPerX1 = x - 8; m_iPerX2 = x + 16; m_iPerY1 = jc; m_iPerY2 = jc2;
                if (m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2 != 0)
                {
                    RV_MoveTo(m_iPerX1, m_iPerY1); RV_LineTo(m_iPerX2, m_iPerY1); RV_LineTo(m_iPerX2, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY2); RV_LineTo(m_iPerX1, m_iPerY1);
                }
            }
            else
                if (bLinePoint)
                {
                    if (m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2 != 0)
                    {
                        RV_MoveTo(m_iPerX1, m_iPerY1); RV_LineTo(m_iPerX2, m_iPerY1); RV_LineTo(m_iPerX2, m_iPerY2);
                        RV_LineTo(m_iPerX1, m_iPerY2); RV_LineTo(m_iPerX1, m_iPerY1);
                    }
                    m_iPerX1 = tj; m_iPerX2 = jc1; m_iPerY1 = jc; m_iPerY2 = jc2;
                    if (m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2 != 0)
                    {
                        RV_MoveTo(m_iPerX1, m_iPerY1); RV_LineTo(m_iPerX2, m_iPerY1); RV_LineTo(m_iPerX2, m_iPerY2);
                        RV_LineTo(m_iPerX1, m_iPerY2); RV_LineTo(m_iPerX1, m_iPerY1);
                    }
                }
                else
                {
                    if (m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2 != 0)
                    {
                        RV_MoveTo(m_iPerX1, m_iPerY1); RV_LineTo(m_iPerX2, m_iPerY1); RV_LineTo(m_iPerX2, m_iPerY2);
                        RV_LineTo(m_iPerX1, m_iPerY2); RV_LineTo(m_iPerX1, m_iPerY1);
                    }
                    m_iPerX1 = 0; m_iPerX2 = 0; m_iPerY1 = 0; m_iPerY2 = 0;
                }
        }
        /// <summary>
        /// Uses the same segment test as CatchLineOfErrors. The caught value is |Δ(1000 × fTotalS)|
        /// divided by the segment length, taken as the root of the squared distance l. The guard is
        /// on l &gt; 0.001, so coincident points give 0.
        /// </summary>
        private void CatchLineOfGradient(int x, int y)
        {
            SettlementPoints pPoints1, pPoints2;
            double l, TotalL;
            double currentH, currentR, oldR;

            TTimesDate LTimesDate;
            m_comboBoxItem = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
            TTimesDate cTimes1 = (TTimesDate)m_comboBoxItem.Value;
            m_comboBoxItem = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
            LTimesDate = (TTimesDate)m_comboBoxItem.Value;

            int j, tj, l1, l2;
            string cNote;

            PointsDataDetail cInH = new PointsDataDetail();

            m_bHaveGradientPoints = false;

            j = tj = l1 = l2 = 0;
            TotalL = 0;
            currentR = 0;
            oldR = 0;
            pPoints1 = OrderedSP.Next;
            pPoints2 = pPoints1;
            while (pPoints1 != null)
            {
                // 计算当前点与前一点的距离平方 (x,y)
                l = (pPoints1.ThisData.x - pPoints2.ThisData.x) * (pPoints1.ThisData.x - pPoints2.ThisData.x) +
                    (pPoints1.ThisData.y - pPoints2.ThisData.y) * (pPoints1.ThisData.y - pPoints2.ThisData.y);
                TotalL += Math.Sqrt(l);

                // 求的当前点的水平位移值 currentH
                m_pFun.GetHOfTwoDay(pPoints1, cInH, m_aCurrentBuilding.BuildingTimesDate, cTimes1, LTimesDate, 0, 0, false, 0, 0, false, m_pLineMapCfg.ThisCfg.m_cPointType);
                if (Math.Abs(cInH.ThisData.fTotalS) < 99999999)
                {
                    currentH = m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] * cInH.ThisData.fTotalS / 1E3;
                    // currentR is the raw total × 1000 and does not depend on the display unit.
                    currentR = 1000 * cInH.ThisData.fTotalS;

                    l2 = (int)(TotalL * m_fDrawingScaleD + m_iInnerLeft);
                    l1 = FromHGetPixelJ(currentH);

                    if (j != 0 && tj != 0)
                    {
                        // 判断鼠标是否落在前一点与当前点的连线上
                        if (x > j - 2 && x < l2 + 2 || x < j + 2 && x > l2 - 2)
                            if (y > tj - 60 && y < l1 + 60 || y < tj + 60 && y > l1 - 60)
                                if (j == l2)
                                {
                                    if (Math.Abs(x - j) < 5)
                                    {
                                        m_bHaveGradientPoints = true;
                                        m_fCatchedD = (x - m_iInnerLeft) / m_fDrawingScaleD;
                                        m_fCatchedH = FromPixelJGetH(y);
                                        m_fCatchedGH = 0;
                                        if (l > 0.001) m_fCatchedGH = Math.Abs(oldR - currentR) / Math.Sqrt(l);
                                    }
                                }
                                else
                                    if (l1 == tj)
                                    {
                                        if (Math.Abs(y - tj) < 25)
                                        {
                                            m_bHaveGradientPoints = true;
                                            m_fCatchedD = (x - m_iInnerLeft) / m_fDrawingScaleD;
                                            m_fCatchedH = FromPixelJGetH(y);
                                            m_fCatchedGH = 0;
                                            if (l > 0.001) m_fCatchedGH = Math.Abs(oldR - currentR) / Math.Sqrt(l);
                                        }
                                    }
                                    else
                                    {   // x1=j,y1=tj; x2=l2,y2=l1;
                                        double a, b, c;
                                        a = (double)(tj - l1) / (double)(l2 - j);
                                        b = -tj - a * j;
                                        c = a * x + b;
                                        if (Math.Abs(y + c) < 25)
                                        {
                                            m_bHaveGradientPoints = true;
                                            m_fCatchedD = (x - m_iInnerLeft) / m_fDrawingScaleD;
                                            m_fCatchedH = FromPixelJGetH(y);
                                            m_fCatchedGH = 0;
                                            if (l > 0.001) m_fCatchedGH = Math.Abs(oldR - currentR) / Math.Sqrt(l);
                                        }
                                    }
                    }

                }
                else
                {
                    l2 = 0; l1 = 0;
                }
                if (m_bHaveGradientPoints)
                {
                    break;
                }
                oldR = currentR;
                j = l2;
                tj = l1;
                pPoints2 = pPoints1;
                pPoints1 = pPoints1.Next;
            }
            if (m_bHaveGradientPoints)
            {
                if (m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2 != 0)
                {
                    RV_MoveTo(m_iPerX1, m_iPerY1); RV_LineTo(m_iPerX2, m_iPerY1); RV_LineTo(m_iPerX2, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY2); RV_LineTo(m_iPerX1, m_iPerY1);
                }

                l2 = (int)(m_fCatchedD * m_fDrawingScaleD + m_iInnerLeft);
                l1 = FromHGetPixelJ(m_fCatchedH);
                cNote = m_pFun.MyFloatToStr00(m_fCatchedGH, m_fTitlEcof, m_pLineMapCfg.ThisCfg.m_iClinDot);
                cNote += m_fTitlUnit;

                m_iPerX1 = l2 + 2; m_iPerX2 = m_iPerX1 + 30; m_iPerY1 = l1 - 5; m_iPerY2 = m_iPerY1 + 10;
                if (m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2 != 0)
                {
                    RV_MoveTo(m_iPerX1, m_iPerY1); RV_LineTo(m_iPerX2, m_iPerY1); RV_LineTo(m_iPerX2, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY2); RV_LineTo(m_iPerX1, m_iPerY1);
                }
            }
            else
            {
                if (m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2 != 0)
                {
                    RV_MoveTo(m_iPerX1, m_iPerY1); RV_LineTo(m_iPerX2, m_iPerY1); RV_LineTo(m_iPerX2, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY2); RV_LineTo(m_iPerX1, m_iPerY1);
                }
                m_iPerX1 = 0; m_iPerX2 = 0; m_iPerY1 = 0; m_iPerY2 = 0;
            }
        }
        /// <summary>
        /// Moves the node named m_cSp1 so that it sits right after the node named m_cSp2, once both
        /// names are found in the chain. With m_bLoadsLineTypeOnly the last node is detached first,
        /// then refilled from the new first node and appended again. The draft form gets a copy of
        /// the new order, and the labels are cleared.
        /// </summary>
        private void ChangePointsOrder()
        {
            SettlementPoints pPoints1, pPoints2, pPoints3;
            SettlementPoints pP1 = null, pP2 = null;
            int ic;

            if (m_cSp1 == m_cSp2) return;

            ic = 0;
            pPoints1 = OrderedSP.Next;

            // 判断是否点都存在
            while (pPoints1 != null)
            {
                // ic counts matches of either name. Reaching 2 means both were seen; otherwise the
                // walk runs off the end and the method returns.
                if (m_pFun.CompareBytes(pPoints1.ThisData.PointsName1, m_cSp2) == 0) ic++;
                if (m_pFun.CompareBytes(pPoints1.ThisData.PointsName1, m_cSp1) == 0) ic++;
                if (ic == 2) break;
                pPoints1 = pPoints1.Next;
            }
            if (pPoints1 == null) return;

            if (m_pLineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
            {
                pP1 = OrderedSP;
                pP2 = OrderedSP.Next;
                while (pP2.Next != null)
                {
                    pP1 = pP2;
                    pP2 = pP2.Next;
                }
                pPoints3 = pP1.Next;
                pP1.Next = null;
            }

            // 前指针确定
            pPoints1 = OrderedSP;
            // Unlinks the m_cSp1 node by scanning the predecessors from the head.
            while (pPoints1 != null)
            {
                if (m_pFun.CompareBytes(pPoints1.Next.ThisData.PointsName1, m_cSp1) == 0)
                {
                    pP1 = pPoints1.Next;
                    pPoints1.Next = pP1.Next;
                    break;
                }
                pPoints1 = pPoints1.Next;
            }

            // 后指针确定
            pPoints2 = OrderedSP.Next;
            // Relinks it after m_cSp2. For A B C D, with m_cSp1 B and m_cSp2 D, the result is A C
            // D B.
            while (pPoints2 != null)
            {
                if (m_pFun.CompareBytes(pPoints2.ThisData.PointsName1, m_cSp2) == 0)
                {
                    pP1.Next = pPoints2.Next;
                    pPoints2.Next = pP1;
                    break;
                }
                pPoints2 = pPoints2.Next;
            }

            if (m_pLineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
            {
                pPoints1 = OrderedSP.Next;
                m_pFun.CopyBytesToBytes(pPoints1.ThisData.PointsName1, pP2.ThisData.PointsName1);
                pP2.ThisData.x = pPoints1.ThisData.x;
                pP2.ThisData.y = pPoints1.ThisData.y;
                pP2.PNext = pPoints1.PNext;
                pP2.ThisData.MeasureNumber = pPoints1.ThisData.MeasureNumber;
                pP2.ThisData.PointsID = pPoints1.ThisData.PointsID;
                pP2.ThisData.PointsType = pPoints1.ThisData.PointsType;
                pP2.ThisData.fData = pPoints1.ThisData.fData;
                pP2.Next = null;
                pPoints1 = OrderedSP.Next;
                while (pPoints1.Next != null)
                {
                    pPoints1 = pPoints1.Next;
                }
                pPoints1.Next = pP2;
            }

            if (m_cDraftMapForm != null) m_cDraftMapForm.OrderedSP = m_pFun.CopyOrderedSP(OrderedSP);
            // 重新绘图
            m_pErrors = null;
            m_pGradient = null;
            pictureBox1.Invalidate();
        }

        /// <summary>
        /// The point goes through RV_Point with the client rectangle, then through PointToScreen,
        /// because ControlPaint's reversible drawing works in screen coordinates.
        /// </summary>
        private void RV_MoveTo(double x, double y)
        {
            m_p1 = m_pFun.RV_Point(x, y, pictureBox1.ClientRectangle);
            m_p1 = pictureBox1.PointToScreen(m_p1);
        }
        /// <summary>
        /// Draws a reversible line from m_p1 and advances m_p1. Drawing the same line again
        /// restores the screen, which the rectangle erasing above relies on.
        /// </summary>
        private void RV_LineTo(double x, double y)
        {
            m_p2 = m_pFun.RV_Point(x, y, pictureBox1.ClientRectangle);
            m_p2 = pictureBox1.PointToScreen(m_p2);
            ControlPaint.DrawReversibleLine(m_p1, m_p2, Color.Red);
            m_p1 = m_p2;
        }

        #endregion

        #region 右键菜单
        /// <summary>
        /// Syncs the distance check with the config, and disables manual reordering while
        /// m_bLoadsLine is set.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            MarkDistance.Checked = m_pLineMapCfg.ThisCfg.m_bPartLine;
            SetPointsOrder.Enabled = !m_pLineMapCfg.ThisCfg.m_bLoadsLine;
        }

        /// <summary>
        /// Full reload plus a pan reset. Refresh repaints synchronously.
        /// </summary>
        private void MapRefresh_Click(object sender, EventArgs e)
        {
            m_bHaveLoadedDate = false;
            m_iDx = 0; m_iDy = 0;
            pictureBox1.Refresh();
        }
        /// <summary>
        /// Hands the current scales to the size dialog and, on OK, takes the adjusted scales back.
        /// m_fDrawingScaleD is then positive, so the paint keeps these scales instead of
        /// recomputing them.
        /// </summary>
        private void SetMapScale_Click(object sender, EventArgs e)
        {
            m_pCommonMessage.fMapScale = m_fDrawingScaleD;
            m_pCommonMessage.fHScale = m_fDrawingScaleH;
            m_pCommonMessage.fScaleParameterH = m_pFun.fScaleParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit];
            m_pCommonMessage.bLoadsLine = false;
            TAdjustMapSizeForm f = new TAdjustMapSizeForm(m_cMapName, "水平位移", 7, null, m_pCommonMessage, m_fDpiX, m_fDpiY);
            f.m_pLineMapCfg = m_pLineMapCfg;
            if (f.ShowDialog() == DialogResult.OK)
            {
                m_fDrawingScaleD = m_pCommonMessage.fMapScale;
                m_fDrawingScaleH = m_pCommonMessage.fHScale;
                pictureBox1.Refresh();
            }
            f.Dispose();
        }
        /// <summary>
        /// Creates the draft form once, with a copy of the chain, then shows it and starts polling
        /// it through timer1.
        /// </summary>
        private void DisplayMap_Click(object sender, EventArgs e)
        {
            if (m_cDraftMapForm == null)
            {
                m_cDraftMapForm = new TDraftMapForm(m_pLineMapCfg);
                m_cDraftMapForm.Text = "参考略图/选择水平位移测点序列:" + this.Text;
                m_cDraftMapForm.OrderedSP = m_pFun.CopyOrderedSP(OrderedSP);
                m_cDraftMapForm.CurrentProject = m_cCurrentProject;
                m_cDraftMapForm.CurrentBuilding = m_aCurrentBuilding;
            }
            m_cDraftMapForm.Show();
            timer1.Enabled = true;
        }
        /// <summary>
        /// The three interactive modes exclude each other: each click toggles its own mode and
        /// clears the other two.
        /// </summary>
        private void SetPointsOrder_Click(object sender, EventArgs e)
        {
            SetPointsOrder.Checked = !SetPointsOrder.Checked;
            MarkGradient.Checked = false;
            MarkPointsError.Checked = false;
        }
        /// <summary>
        /// Toggles the config flag itself, so the choice is kept in the config.
        /// </summary>
        private void MarkDistance_Click(object sender, EventArgs e)
        {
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

        /// <summary>
        /// After OK, rebuilds the default sequence. If the last combo item carries the default
        /// prefix, it is replaced while m_bCanSelect is false, so the change handler does not fire
        /// midway, and the selection is restored from CurrentZKT. The project is then marked
        /// unsaved and a reload is forced.
        /// </summary>
        private void MapCfg_Click(object sender, EventArgs e)
        {
            TGradientMapCfg1Form f = new TGradientMapCfg1Form(m_pSysconfig, 11);
            f.Text = "绘图配置";
            if (f.ShowDialog() == DialogResult.OK)
            {
                // 重新生成测点序列
                GetPointsOrder();
                string cZKTString = m_pFun.GetPointsOrderString(OrderedSP);
                if (comboBox3.Items[comboBox3.Items.Count - 1].ToString().Contains("默认:"))
                {
                    m_bCanSelect = false;
                    comboBox3.Items.RemoveAt(comboBox3.Items.Count - 1);
                    ComboBoxItem piComboBoxItem = new ComboBoxItem("默认:" + cZKTString, null);
                    comboBox3.Items.Add(piComboBoxItem);
                    comboBox3.SelectedIndex = m_aCurrentBuilding.ThisData.CurrentZKT;
                    m_bCanSelect = true;
                }

                m_cSTPjsData.bSTDataSaved = false;
                // 重新绘图
                m_bHaveLoadedDate = false;
                pictureBox1.Refresh();
            }
            f.Dispose();
        }

        /// <summary>
        /// On each tick, adopts an order picked in the draft form when m_bLoadsLine is set;
        /// otherwise it warns and discards the pick. Once the draft form reports closing, it is
        /// disposed and the timer stops.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (m_cDraftMapForm == null) return;
            if (m_cDraftMapForm.HaveSelectedAnOrder)
            {
                if (!m_pLineMapCfg.ThisCfg.m_bLoadsLine)
                {
                    m_cDraftMapForm.HaveSelectedAnOrder = false;
                    MessageBox.Show("自动排序:请在水平位移展开图(1)绘图配置中选择[自动排列测点序列].");
                    return;
                }
                // The draft form's reference is cleared after OrderedSP takes the chain, and
                // m_bReset recomputes the cached distances for the new chain.
                OrderedSP = m_cDraftMapForm.SelectedOrderedSP;
                m_cDraftMapForm.SelectedOrderedSP = null;
                m_bReset = true;
                pictureBox1.Refresh();
                m_cDraftMapForm.HaveSelectedAnOrder = false;
            }
            if (m_cDraftMapForm.cCloseDraftMapForm)
            {
                timer1.Enabled = false;
                m_cDraftMapForm.Dispose();
                m_cDraftMapForm = null;
            }
        }

        /// <summary>
        /// Disposes the draft form, saves the sequences if the editor has run, and copies the
        /// chosen sequence index from the clone back to the original building node.
        /// </summary>
        private void SPWY_ZhanKai1Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_cDraftMapForm != null)
            {
                timer1.Enabled = false;
                m_cDraftMapForm.Dispose();
                m_cDraftMapForm = null;
            }
            if (m_bZKTCganged)
            {
                //修改过测点序列要保存数据
                m_pFun.SaveZKTOrders(m_aCurrentBuilding, m_cBakTCB, m_cDelectedZKTString);
                m_cSTPjsData.bSTDataSaved = false;
            }
            if (m_cBakTCB != null) m_cBakTCB.ThisData.CurrentZKT = m_aCurrentBuilding.ThisData.CurrentZKT;
        }

        /// <summary>
        /// Renders the map at zero pan into a bitmap one pixel larger than the map size. It saves
        /// in the format given by the extension, with unknown extensions saved as PNG. The finally
        /// block restores the screen target and the pan and repaints. m_cMapName from the last
        /// paint gives the default file name.
        /// </summary>
        private void PictureSaveToFile_Click(object sender, EventArgs e)
        {
            int ox, oy;
            ox = m_iDx; oy = m_iDy;
            saveFileDialog1.DefaultExt = "png";
            saveFileDialog1.Filter = "BMP图形文件(*.bmp)|*.bmp|JPEG图形文件(*.jpeg)|*.jpeg|JPEG图形文件(*.jpg)|*.jpg|网络图形文件(*.png)|*.png";
            saveFileDialog1.Title = "保存图形文件";
            saveFileDialog1.FileName = m_cMapName + "_1";
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                m_Bitmap = m_pFun.GetABitmap(m_pCommonMessage.iMapWidth + 1, m_pCommonMessage.iMapHeight + 1);
                if (m_Bitmap == null) return;
                try
                {
                m_iCanvasType = 1;
                m_iDx = 0; m_iDy = 0;

                pictureBox1.Refresh();

                string fileExt = System.IO.Path.GetExtension(saveFileDialog1.FileName).ToLower();
                switch (fileExt)
                {
                    case ".bmp":
                        m_Bitmap.Save(saveFileDialog1.FileName, ImageFormat.Bmp);
                        break;
                    case ".jpg":
                    case ".jpeg":
                        m_Bitmap.Save(saveFileDialog1.FileName, ImageFormat.Jpeg);
                        break;
                    case ".png":
                        m_Bitmap.Save(saveFileDialog1.FileName, ImageFormat.Png);
                        break;
                    default:
                        m_Bitmap.Save(saveFileDialog1.FileName, ImageFormat.Png);
                        break;
                }

                }
                finally
                {
                m_iCanvasType = 0;
                m_iDx = ox; m_iDy = oy;
                
                pictureBox1.Refresh();
                m_Bitmap.Dispose(); m_Bitmap = null;
                }
            }
        }

        /// <summary>
        /// Draws the prepared bitmap at its own pixel size. Because OriginAtMargins is set, point
        /// 0, 0 is the margin corner of the page.
        /// </summary>
        private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            e.Graphics.DrawImage(m_Bitmap, 0, 0, m_Bitmap.Width, m_Bitmap.Height);
        }

        /// <summary>
        /// Renders once into m_Bitmap with the pan set to zero, restores the screen view, then
        /// previews a document whose page handler draws that bitmap. The bitmap must outlive the
        /// preview, so it is disposed only after ShowDialog returns.
        /// </summary>
        private void PrintPicture_Click(object sender, EventArgs e)
        {
            int ox, oy;
            ox = m_iDx; oy = m_iDy;

            m_Bitmap = m_pFun.GetABitmap(m_pCommonMessage.iMapWidth + 1, m_pCommonMessage.iMapHeight + 1);
            if (m_Bitmap == null) return;
            m_iCanvasType = 1;
            m_iDx = 0; m_iDy = 0;

            pictureBox1.Refresh();

            m_iCanvasType = 0;
            m_iDx = ox; m_iDy = oy;
            pictureBox1.Refresh();

            System.Drawing.Printing.PrintDocument m_printDocument = new System.Drawing.Printing.PrintDocument();
            m_printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(printDocument1_PrintPage);
            m_printDocument.OriginAtMargins = true;
            m_printDocument.DocumentName = m_cMapName;

            m_pFun.SetPageMargins(m_printDocument, m_Bitmap);
            printPreviewDialog1.Document = m_printDocument;
            printPreviewDialog1.ShowDialog();

            m_Bitmap.Dispose(); m_Bitmap = null;
            m_printDocument.Dispose();
        }
        /// <summary>
        /// Paints once with m_iCanvasType 3, so every routine writes entities with y flipped
        /// against the form height. It then restores the screen target and pan, repaints, and saves
        /// the file.
        /// </summary>
        private void DXFR141_Click(object sender, EventArgs e)
        {
            int ox, oy;
            ox = m_iDx; oy = m_iDy;
            saveFileDialog1.DefaultExt = "dxf";
            saveFileDialog1.Filter = "AutoCAD数据交换文件(*.dxf)|*.dxf";
            saveFileDialog1.Title = "存成 dxf 格式图形文件";
            saveFileDialog1.FileName = m_cMapName + "_1";

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                m_DXFR14Form = new TDXFR14Form();
                m_iCanvasType = 3;
                m_iDx = 0; m_iDy = 0;
                m_DXFR14Form.AdjustScale = 1;
                m_DXFR14Form.fOffsetX = 0; m_DXFR14Form.fOffsetY = 0;

                pictureBox1.Refresh();
                m_iCanvasType = 0;
                m_iDx = ox; m_iDy = oy;
                pictureBox1.Refresh();
                m_DXFR14Form.SaveToDxfFile(saveFileDialog1.FileName);
                m_DXFR14Form.Dispose();
                m_DXFR14Form = null;
            }

        }
        #endregion

        /// <summary>
        /// Continues even when TestCurrentNode fails for too few points, as long as a building
        /// clone exists and the form has not been closed. pictureBox1_Paint reads m_pLineMapCfg,
        /// which is set only here.
        /// </summary>
        private void SPWY_ZhanKai1Form_Shown(object sender, EventArgs e)
        {
            if (!TestCurrentNode() && (m_aCurrentBuilding == null || this.IsDisposed)) return;
            m_pLineMapCfg = m_pFun.GetALineMapCfg(m_pSysconfig, 11, 7);
            SetZKTCombox();
        }

        /// <summary>
        /// Builds the default sequence from the current settings and passes its text, the building
        /// and comboBox3 to InsertZKTStrings. While nothing is selected, the picture box stays
        /// disabled.
        /// </summary>
        private void SetZKTCombox()
        {
            GetPointsOrder();
            string cZKTString = m_pFun.GetPointsOrderString(OrderedSP);
            m_pFun.InsertZKTStrings(cZKTString, m_aCurrentBuilding, comboBox3);
            if (comboBox3.SelectedIndex < 0) pictureBox1.Enabled = false;
        }

        /// <summary>
        /// Clears m_bLoadsLine for a moment so that GetPointsOrder lists every checked point in
        /// tree order, gives that list to the editor, then restores the flag and the previous
        /// OrderedSP. After the dialog, whatever its result, the sequences are marked as changed,
        /// to be saved on close, and the combo is rebuilt.
        /// </summary>
        private void InputOrder_Click(object sender, EventArgs e)
        {
            TInputPointsOrderForm pf = new TInputPointsOrderForm(m_pLineMapCfg);
            pf.Text = InputOrder.Text + ":" + this.Text;

            SettlementPoints OrderedSPB = OrderedSP;
            bool bLoadsLine = m_pLineMapCfg.ThisCfg.m_bLoadsLine;
            m_pLineMapCfg.ThisCfg.m_bLoadsLine = false;
            GetPointsOrder(); // 获取全部点的序列

            pf.TotalOrderedSP = OrderedSP;
            m_pLineMapCfg.ThisCfg.m_bLoadsLine = bLoadsLine;
            OrderedSP = OrderedSPB;

            pf.CurrentProject = m_cCurrentProject;
            pf.CurrentBuilding = m_aCurrentBuilding;
            pf.m_cDelectedZKTString = m_cDelectedZKTString;
            for (int i = 0; i < comboBox3.Items.Count; i++)
                pf.comboBox1.Items.Add(comboBox3.Items[i].ToString());
            pf.ShowDialog();

            m_bZKTCganged = true;
            SetZKTCombox();
            pf.Dispose();
        }

        /// <summary>
        /// Switching sequence stores the new index on the clone, marks the project unsaved, and
        /// forces a reload, which reparses the selected text into OrderedSP.
        /// </summary>
        private void comboBox3_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!m_bCanSelect) return;
            pictureBox1.Enabled = true;
            m_cSTPjsData.bSTDataSaved = false;
            m_bHaveLoadedDate = false;
            m_aCurrentBuilding.ThisData.CurrentZKT = comboBox3.SelectedIndex;
            pictureBox1.Refresh();
        }
    }
}
