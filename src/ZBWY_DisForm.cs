using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Settlement10x
{
    /// <summary>
    /// 偏移展开图对话框 
    /// </summary>
    public class ZBWY_DisForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem DisplayMap;
        private System.Windows.Forms.ToolStripMenuItem DrawingSize;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem MarkGradient;
        private System.Windows.Forms.ToolStripMenuItem MarkPointsError;
        private System.Windows.Forms.ToolStripMenuItem UnDrawing;
        private System.Windows.Forms.ToolStripMenuItem SetMapScale;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem PictureSaveToFile;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem MapCfg;
        private Panel panel1;
        private Label label3;
        private Label label2;
        /// <summary>
        /// Start period box; each item is a ComboBoxItem whose Value is a TTimesDate, and its
        /// 1-based index is saved in the line map config as m_iFromTime.
        /// </summary>
        private ComboBox comboBox1;
        /// <summary>
        /// End period box; its handler keeps it after the start period.
        /// </summary>
        private ComboBox comboBox2;
        private Label label5;
        /// <summary>
        /// Polls the draft map form for its close request, every 200 ms as set in the designer
        /// code.
        /// </summary>
        private Timer timer1;
        /// <summary>
        /// Draw-all switch, mirrored in the config's m_bDrawAll; when on, each point's line runs
        /// through the tips of all periods in the range.
        /// </summary>
        private CheckBox checkBox1;
        private System.Windows.Forms.ToolStripMenuItem MapRefresh;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem DrawDirc;
        private System.Windows.Forms.ToolStripMenuItem UnDrawingAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem DrawingAll;
        private SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.ToolStripMenuItem DXFR141;
        private System.Windows.Forms.ToolStripMenuItem PrintPicture;
        private PrintPreviewDialog printPreviewDialog1;
        private Label label1;
        /// <summary>
        /// Point sequence box; its text is parsed into OrderedSP and its index is kept as the
        /// structure's CurrentZKT.
        /// </summary>
        private ComboBox comboBox3;
        private ToolStripMenuItem InputOrder;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// One segment between two consecutive points that had values, as it was drawn: pixel ends,
        /// values, note texts and positions, and the user's toggles. Records form a list behind a
        /// header node, newest first, and the next draw looks them up by the two point names.
        /// </summary>
        private class GandLine
        {
            /// <summary>
            /// Whether the segment's base and tip lines are drawn; its two notes are drawn only
            /// when this is on as well.
            /// </summary>
            public bool Drawing;
            /// <summary>
            /// Pixel ends of the segment: i1, j1 the current point's tip, i2, j2 the previous
            /// point's tip; CatchLines hit-tests against the box they span.
            /// </summary>
            public int i1;
            public int j1;
            public int i2;
            public int j2;
            /// <summary>
            /// Gradient in ‰, from e and the sketch distance of the two points.
            /// </summary>
            public double g;
            /// <summary>
            /// Absolute difference of the two points' note values.
            /// </summary>
            public double e;
            /// <summary>
            /// sp1 names the current point, sp2 the previous one; Getdrawing matches them in either
            /// order.
            /// </summary>
            public string sp1;
            public string sp2;
            /// <summary>
            /// DrawingG switches the gradient note on, DrawingE the difference note.
            /// </summary>
            public bool DrawingG;
            /// <summary>
            /// Note positions are kept in sketch coordinates, so they move with the map on pan and
            /// zoom.
            /// </summary>
            public double gx;
            public double gy;
            /// <summary>
            /// gg and ee are the formatted note texts.
            /// </summary>
            public string gg;
            public bool DrawingE;
            public double ex;
            public double ey;
            public string ee;
            public GandLine Next;
        }

        /// <summary>
        /// Map settings handed to m_MapOfBuilding for the shared map routines; the constructor
        /// presets several of their flags.
        /// </summary>
        private TCurveMapCfg m_pCurveMapCfg;
        /// <summary>
        /// Segment list of the last draw; Getdrawing reads the toggles from it, the menu handlers
        /// edit it, and it is dropped on a reload and whenever a period changes.
        /// </summary>
        private GandLine m_pGandLine;
        private int m_iNameFontHeight;
        private int m_iNoteFontHeight;
        private string m_cHUnit;
        private string m_cDUnit;
        private string m_fSpeedUnit;
        private double m_fSpeedEcof;
        private string m_fTitlUnit;
        private double m_fTitlEcof;
        /// <summary>
        /// True: the next draw reads values afresh and recomputes the notes; false: it reuses the
        /// cached values in the points' H and Dis fields and in m_XYBuffer. Each picture paint ends
        /// by setting it false.
        /// </summary>
        private bool m_bReset = true;
        /// <summary>
        /// Range of note values of the last draw; m_fMaxH also sizes the side margins in
        /// SetMapParameters.
        /// </summary>
        private double m_fMaxH;
        private double m_fMaxD;
        private double m_fMinH;
        /// <summary>
        /// Inner map box of the current paint, shifted by the pan offsets.
        /// </summary>
        private int m_iInnerTop;
        private int m_iInnerBottom;
        private int m_iInnerRight;
        private int m_iInnerLeft;
        /// <summary>
        /// End period index kept across a refill of the period boxes.
        /// </summary>
        private int m_iToTimes = -1;
        /// <summary>
        /// Inner map box at zero pan, from SetMapForm.
        /// </summary>
        private int m_iMapInnerLeft;
        private int m_iMapInnerTop;
        private int m_iMapInnerRight;
        private int m_iMapInnerBottom;
        /// <summary>
        /// Pixel ends of the caught segment, kept so its red marker line can be drawn again to
        /// erase it.
        /// </summary>
        private int m_ii1;
        private int m_ij1;
        private int m_ii2;
        private int m_ij2;
        /// <summary>
        /// Last mouse position: start of a drag and the place where a newly switched-on note goes.
        /// </summary>
        private int m_iMouseX;
        private int m_iMouseY;
        /// <summary>
        /// Note positions handed from Getdrawing to the new segment record.
        /// </summary>
        private double m_fgx;
        private double m_fgy;
        private double m_fex;
        private double m_fey;
        private TTimesDate m_LastTD;
        /// <summary>
        /// Days between the start and end period, from TwoDays with hours and minutes.
        /// </summary>
        private int m_iZhTimesDays;
        /// <summary>
        /// Extremes of gradient, difference and speed, each with the names of the point pair that
        /// gave it, for the summary notes.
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
        private string m_cMapName;
        /// <summary>
        /// Extent used to lay out the current paint.
        /// </summary>
        private double m_fMinMapX;
        private double m_fMaxMapX;
        private double m_fMinMapY;
        private double m_fMaxMapY;
        // The extent the displaced tips need. It becomes the map's extent once a paint is done, so
        // that the paint keeps one origin and the next one makes room for the tips.
        private double m_fNextMinMapX, m_fNextMaxMapX, m_fNextMinMapY, m_fNextMaxMapY;
        private double m_fY0;
        private double m_fX0;
        /// <summary>
        /// Drawing target: 0 screen, 1 m_Bitmap, 3 DXF.
        /// </summary>
        private int m_iCanvasType = 0;
        /// <summary>
        /// Pan offsets in pixels, subtracted from the layout.
        /// </summary>
        private int m_iDx = 0;
        private int m_iDy = 0;
        /// <summary>
        /// Corners of the hover box currently on screen; all zero means none is drawn.
        /// </summary>
        private int m_iPerX1 = 0;
        private int m_iPerX2 = 0;
        private int m_iPerY1 = 0;
        private int m_iPerY2 = 0;
        /// <summary>
        /// Segment under the mouse, or null; the menu handlers act on it.
        /// </summary>
        private GandLine m_pCatchedLine = null;

        /// <summary>
        /// Checked points counted by the last TestCurrentNode.
        /// </summary>
        private int m_iMCurrentPointNum;
        private System.Windows.Forms.TreeNode m_cCurrentNode;
        private string m_cProjectName;
        private TSTProject m_cCurrentProject;
        /// <summary>
        /// Clone of the bound structure; everything is drawn from it.
        /// </summary>
        private Building m_aCurrentBuilding;
        private ComboBoxItem m_comboBoxItem;
        private double m_fDpiX;
        private double m_fDpiY;
        /// <summary>
        /// Shared with the input form and passed to SaveZKTOrders on closing.
        /// </summary>
        private ByteStrings512 m_cDelectedZKTString;
        /// <summary>
        /// False makes the next picture paint reload periods, map context, triangle net and point
        /// order.
        /// </summary>
        public bool m_bHaveLoadedDate = false;
        private SysConfig m_pSysconfig = null;
        private TLineMapCfg m_pLineMapCfg = null;
        private TCommonMessage m_pCommonMessage = null;
        private TFunctions m_pFun = new TFunctions();
        /// <summary>
        /// Structure for the current node, fetched on every TestCurrentNode.
        /// </summary>
        private Building m_cTCB = null;
        /// <summary>
        /// First structure bound; a later, different one closes the form.
        /// </summary>
        private Building m_cBakTCB = null;
        private TMapOfBuilding m_MapOfBuilding = null;
        /// <summary>
        /// Header node of the per-period X/Y cache used in draw-all mode.
        /// </summary>
        private TVertix m_XYBuffer = new TVertix();
        /// <summary>
        /// Ends of the last reversible line, in screen coordinates.
        /// </summary>
        private System.Drawing.Point m_p1 = System.Drawing.Point.Empty;
        private System.Drawing.Point m_p2 = System.Drawing.Point.Empty;
        private TDraftMapForm m_cDraftMapForm = null;
        public TSettlementData m_cSTPjsData = null;
        private TTimesDate TimesDate = null;
        /// <summary>
        /// Sketch metres per unit of offset value; zooming scales it by the same ratio as
        /// m_fDrawingScaleD.
        /// </summary>
        private double m_fDrawingScaleH = 0.1;
        /// <summary>
        /// Pixels per sketch metre; a negative value makes the next paint fit it with GetMapScale.
        /// </summary>
        private double m_fDrawingScaleD = -1;
        private TDXFR14Form m_DXFR14Form = null;
        /// <summary>
        /// Off-screen target while saving or printing; null otherwise.
        /// </summary>
        private System.Drawing.Bitmap m_Bitmap = null;
        /// <summary>
        /// False while comboBox3 is changed from code, so its handler ignores the change.
        /// </summary>
        private bool m_bCanSelect = true;
        /// <summary>
        /// Set once the input form has run; closing then saves the sequences.
        /// </summary>
        private bool m_bZKTCganged = false;
        /// <summary>
        /// Point count from SetPointsOrderID; the period boxes ignore changes while it is below 2.
        /// </summary>
        private int m_iPointNums = 0;
        /// <summary>
        /// The kind drawn (BuildingID, as Open_ZKT_2 numbers them): 11 horizontal displacement, 12
        /// strut force, 13 settlement, 14 deep displacement, 15 water level, 16 cracks. Coordinate
        /// points (11 with PointsType 1) are drawn as X/Y vectors; every other kind has one value a
        /// point, drawn as an offset on the sketch. m_cKind is its name in the texts.
        /// </summary>
        private int m_iID = 11;
        private string m_cKind = "水平位移";

        /// <summary>
        /// Header node of the ordered points; the first point is OrderedSP.Next.
        /// </summary>
        private SettlementPoints OrderedSP = null; //排序过的沉降点

        /// <summary>
        /// Opens the form for kind 11.
        /// </summary>
        public ZBWY_DisForm(TCommonMessage comg, string name)
            : this(comg, name, 11)
        {
        }

        /// <summary>
        /// The 展开图(2) of kind iID, for the *_DisForm classes.
        /// </summary>
        protected ZBWY_DisForm(TCommonMessage comg, string name, int iID)
        {
            // The kind and its name must be known before the texts below are adapted.
            m_iID = iID;
            m_cKind = m_pFun.GetABuildingIDName(iID);
            InitializeComponent();
            // Every menu text and label5 swap '水平位移' for the kind's name; the Opening handler
            // builds its changing texts from m_cKind as well.
            foreach (ToolStripItem pItem in contextMenuStrip1.Items)
                pItem.Text = pItem.Text.Replace("水平位移", m_cKind);
            label5.Text = label5.Text.Replace("水平位移", m_cKind);

            // MouseWheel is wired here rather than in the designer code.
            pictureBox1.MouseWheel
                += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseWheel);
            m_pCommonMessage = comg;
            m_cProjectName = name;
            // The project config is used later to fetch the line map config in Shown and by the
            // config dialog.
            m_pSysconfig = m_pCommonMessage.CurrentProject.Cfg;
            m_cDelectedZKTString = new ByteStrings512();
            // Map settings for kind m_iID; the flags below are preset for the shared map routines.
            m_pCurveMapCfg = new TCurveMapCfg(1, m_iID);
            m_pCurveMapCfg.ThisCfg.m_bMapName = false;//图名
            m_pCurveMapCfg.ThisCfg.m_bMapScale = false;//比例尺
            m_pCurveMapCfg.ThisCfg.m_bTimesDate = false;//期日
            m_pCurveMapCfg.ThisCfg.m_bTimesDays = false;
            m_pCurveMapCfg.ThisCfg.m_bPositionOutOfBorder = true;//超过位置边值
            m_pCurveMapCfg.ThisCfg.m_bMaxH = false;//最大测值
            m_pCurveMapCfg.ThisCfg.m_bMaxSpeed = false;
            m_pCurveMapCfg.ThisCfg.m_bFromToDateOfBuildings = false;
            m_pCurveMapCfg.ThisCfg.m_iNoStartCase = 3;//期次色变
            m_pCurveMapCfg.ThisCfg.m_iNoEndCase = 4;
            m_pCurveMapCfg.ThisCfg.m_iPointsMarkSize = 8;

            // Map context that the reload fills and every drawing routine draws through.
            m_MapOfBuilding = new TMapOfBuilding();
            // The cursor comes from the CursorHand.cur resource found through this type.
            this.Cursor = new System.Windows.Forms.Cursor(GetType(), "CursorHand.cur");

            // The panel controls are laid out again because label5's text, and with it its width,
            // changed.
            AdjustNoteBoxDis();

        }

        private void AdjustNoteBoxDis()
        {
            // Chains each control right after the one before it; checkBox1 is placed 10 pixels
            // after label3 by hand.
            m_pFun.AdjustToRight(label5, comboBox1);
            m_pFun.AdjustToRight(comboBox1, label2);
            m_pFun.AdjustToRight(label2, comboBox2);
            m_pFun.AdjustToRight(comboBox2, label3);
            checkBox1.Left = label3.Right + 10;

            m_pFun.AdjustToRight(checkBox1, label1);
            m_pFun.AdjustToRight(label1, comboBox3);
            
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 清理所有正在使用的资源。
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
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZBWY_DisForm));
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MapRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.SetMapScale = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.DisplayMap = new System.Windows.Forms.ToolStripMenuItem();
            this.DrawingSize = new System.Windows.Forms.ToolStripMenuItem();
            this.DrawDirc = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.MarkGradient = new System.Windows.Forms.ToolStripMenuItem();
            this.MarkPointsError = new System.Windows.Forms.ToolStripMenuItem();
            this.UnDrawing = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.DrawingAll = new System.Windows.Forms.ToolStripMenuItem();
            this.UnDrawingAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.PictureSaveToFile = new System.Windows.Forms.ToolStripMenuItem();
            this.DXFR141 = new System.Windows.Forms.ToolStripMenuItem();
            this.PrintPicture = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.MapCfg = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
            this.comboBox3 = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.InputOrder = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MapRefresh,
            this.SetMapScale,
            this.toolStripSeparator2,
            this.InputOrder,
            this.DisplayMap,
            this.DrawingSize,
            this.DrawDirc,
            this.toolStripSeparator3,
            this.MarkGradient,
            this.MarkPointsError,
            this.UnDrawing,
            this.toolStripSeparator4,
            this.DrawingAll,
            this.UnDrawingAll,
            this.toolStripSeparator1,
            this.PictureSaveToFile,
            this.DXFR141,
            this.PrintPicture,
            this.toolStripSeparator5,
            this.MapCfg});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(248, 364);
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
            this.DisplayMap.Text = "显示参考略图";
            this.DisplayMap.Click += new System.EventHandler(this.DisplayMap_Click);
            // 
            // DrawingSize
            // 
            this.DrawingSize.Name = "DrawingSize";
            this.DrawingSize.Size = new System.Drawing.Size(247, 22);
            this.DrawingSize.Text = "标注测点之间距离";
            this.DrawingSize.Click += new System.EventHandler(this.DrawingSize_Click);
            // 
            // DrawDirc
            // 
            this.DrawDirc.Checked = true;
            this.DrawDirc.CheckState = System.Windows.Forms.CheckState.Checked;
            this.DrawDirc.Name = "DrawDirc";
            this.DrawDirc.Size = new System.Drawing.Size(247, 22);
            this.DrawDirc.Text = "标注监测点位移方向";
            this.DrawDirc.Click += new System.EventHandler(this.DrawDirc_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(244, 6);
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
            // UnDrawing
            // 
            this.UnDrawing.Name = "UnDrawing";
            this.UnDrawing.Size = new System.Drawing.Size(247, 22);
            this.UnDrawing.Text = "取消当前展开线";
            this.UnDrawing.Click += new System.EventHandler(this.UnDrawing_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(244, 6);
            // 
            // DrawingAll
            // 
            this.DrawingAll.Name = "DrawingAll";
            this.DrawingAll.Size = new System.Drawing.Size(247, 22);
            this.DrawingAll.Text = "显示 所有水平位移展开线";
            this.DrawingAll.Click += new System.EventHandler(this.DrawingAll_Click);
            // 
            // UnDrawingAll
            // 
            this.UnDrawingAll.Name = "UnDrawingAll";
            this.UnDrawingAll.Size = new System.Drawing.Size(247, 22);
            this.UnDrawingAll.Text = "取消 所有水平位移展开线";
            this.UnDrawingAll.Click += new System.EventHandler(this.UnDrawingAll_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(244, 6);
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
            this.panel1.Controls.Add(this.checkBox1);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.comboBox1);
            this.panel1.Controls.Add(this.comboBox2);
            this.panel1.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(932, 29);
            this.panel1.TabIndex = 6;
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(529, 4);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(84, 16);
            this.checkBox1.TabIndex = 9;
            this.checkBox1.Text = "位移过程线";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label3.Location = new System.Drawing.Point(502, 6);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(23, 12);
            this.label3.TabIndex = 8;
            this.label3.Text = "期.";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new System.Drawing.Point(300, 6);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(47, 12);
            this.label2.TabIndex = 7;
            this.label2.Text = "期,到第";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label5.Location = new System.Drawing.Point(38, 6);
            this.label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(107, 12);
            this.label5.TabIndex = 4;
            this.label5.Text = "水平位移计算从第:";
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.IntegralHeight = false;
            this.comboBox1.Location = new System.Drawing.Point(145, 2);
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
            this.comboBox2.Location = new System.Drawing.Point(347, 2);
            this.comboBox2.Margin = new System.Windows.Forms.Padding(2);
            this.comboBox2.MaxDropDownItems = 12;
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(155, 20);
            this.comboBox2.TabIndex = 2;
            this.comboBox2.SelectedIndexChanged += new System.EventHandler(this.comboBox2_SelectedIndexChanged);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.White;
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBox1.ContextMenuStrip = this.contextMenuStrip1;
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(0, 29);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(932, 360);
            this.pictureBox1.TabIndex = 7;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
            this.pictureBox1.DoubleClick += new System.EventHandler(this.pictureBox1_DoubleClick);
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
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
            this.comboBox3.Location = new System.Drawing.Point(678, 2);
            this.comboBox3.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.comboBox3.MaxDropDownItems = 12;
            this.comboBox3.Name = "comboBox3";
            this.comboBox3.Size = new System.Drawing.Size(247, 20);
            this.comboBox3.TabIndex = 16;
            this.comboBox3.SelectedIndexChanged += new System.EventHandler(this.comboBox3_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(619, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 12);
            this.label1.TabIndex = 15;
            this.label1.Text = "测点序列:";
            // 
            // InputOrder
            // 
            this.InputOrder.Name = "InputOrder";
            this.InputOrder.Size = new System.Drawing.Size(247, 22);
            this.InputOrder.Text = "输入/编辑测点序列";
            this.InputOrder.Click += new System.EventHandler(this.InputOrder_Click);
            // 
            // ZBWY_DisForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(932, 389);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "ZBWY_DisForm";
            this.Text = "水平位移";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SPWY_DisForm_FormClosing);
            this.Shown += new System.EventHandler(this.ZBWY_DisForm_Shown);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.SPWY_DisForm_Paint);
            this.contextMenuStrip1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private void SPWY_DisForm_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // The shared message object is told the current map type on each form paint.
            m_pCommonMessage.iCurrentMapType = 8;//水平位移
            // A form paint is where a changed tree selection is noticed; TestCurrentNode may close
            // the form here.
            if (!TestCurrentNode())
            {
                return;
            }
        }

        /// <summary>
        /// Returns false, and may close the form, when the current structure is missing, its type
        /// id is not the form's kind (settlement also takes 0 and 3), it has fewer than two survey
        /// periods, or a different structure is selected after the first one was bound. It also returns false when fewer than two points are
        /// checked (Checked == 7), because at least two points are needed to form a segment.
        /// </summary>
        private bool TestCurrentNode()
        {

            //获取建筑物(岩土体）
            m_cTCB = m_pFun.GetTCB(m_pCommonMessage.CurrentBuilding, m_pCommonMessage.CurrentBuildingLayer);
            // The structure is checked again only when the tree node changed; otherwise only the
            // checked points are counted.
            if (m_cCurrentNode != m_pCommonMessage.CurrentNode)
            {
                m_cCurrentNode = m_pCommonMessage.CurrentNode;
                m_cCurrentProject = m_pCommonMessage.CurrentProject;
                if (m_cTCB == null)
                {
                    Close();
                    return false;
                }
                if (m_cTCB.ThisData.BuildingID != m_iID && !(m_iID == 13 && (m_cTCB.ThisData.BuildingID == 0 || m_cTCB.ThisData.BuildingID == 3)))
                {
                    Close();
                    return false;
                }
                // The first structure seen is bound: m_cBakTCB remembers it and m_aCurrentBuilding
                // becomes a Clone of it. Changes to the clone's CurrentZKT go back to the original
                // only on closing.
                if (m_cBakTCB == null)
                {
                    m_cBakTCB = m_cTCB;
                    m_aCurrentBuilding = (Building)m_cTCB.Clone();
                    if (m_cTCB.BuildingTimesDate.Next == null)
                    {
                        Close();
                        return false;
                    }
                    // m_cTCB, fetched again on every call, keeps its real id for the kind check
                    // above; only the clone is relabelled.
                    if (m_cTCB.ThisData.BuildingID > 10)//岩土=沉降
                    {
                        m_aCurrentBuilding.ThisData.BuildingID = 0;//沉降，重新构造表头
                        m_aCurrentBuilding.ONext = m_pCommonMessage.CurrentBuilding.ONext;
                    }
                    // A count of 0 keeps the too-few message from showing on the first check, and
                    // m_bHaveLoadedDate false makes the next picture paint load everything.
                    m_iMCurrentPointNum = 0;
                    m_bHaveLoadedDate = false;
                }
                else if (m_cBakTCB != m_cTCB)
                {
                    Close();
                    return false;
                }
            }

            int j = 0;
            for (SettlementPoints pPoint = m_aCurrentBuilding.SNext; pPoint != null; pPoint = pPoint.Next)
            {
                if (pPoint.ThisData.Checked == 7)
                    j++;
            }

            if (j < 2)
            {
                // The message appears only when the count falls from two or more to below two, so
                // repaints with the same few points stay quiet; the picture stays disabled until
                // enough points are checked again.
                if (m_iMCurrentPointNum >= 2)
                    MessageBox.Show("选择的测点太少(小于2)。");
                m_iMCurrentPointNum = j;
                pictureBox1.Enabled = false;
                return false;
            }
            // A different number of checked points forces the next picture paint to reload
            // periods, map context and sequence.
            if (j != m_iMCurrentPointNum)
            {
                m_iMCurrentPointNum = j;
                m_bHaveLoadedDate = false;
            }
            pictureBox1.Enabled = true;

            return true;
        }

        /// <summary>
        /// 窗体重绘
        /// </summary>
        private void pictureBox1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            int iMapWidth, iMapHeight;
            // With no sequence chosen there is nothing to draw: none yet when, under Mono,
            // TestCurrentNode in Shown paints the disabled picture at once, before Shown has loaded
            // the configuration and the sequences, and none when no point was checked.
            if (comboBox3.SelectedIndex < 0) return;
            // In bitmap mode the whole drawing goes into m_Bitmap's Graphics and the event's
            // Graphics is left alone; PictureSaveToFile and PrintPicture set that mode around a
            // Refresh.
            System.Drawing.Graphics g = e.Graphics;
            if (m_iCanvasType == 1)
                g = System.Drawing.Graphics.FromImage(m_Bitmap);
            m_pCommonMessage.iCurrentMapType = 8;
            m_MapOfBuilding.Canvas = g;
            // The DPI of whichever surface is drawn on feeds GetMapScale's millimetre-to-pixel
            // step and the scale texts in DrawingAutoNote.
            m_fDpiX = g.DpiX;
            m_fDpiY = g.DpiY;

            if (!m_bHaveLoadedDate)
            {
                // TimesDate must be set before the boxes are refilled, because setting
                // SelectedIndex below raises the selection handlers, and they read
                // TimesDate.ThisTD.TimesN first.
                TimesDate = m_aCurrentBuilding.BuildingTimesDate;

                // The end period's index survives the refill while it is still in range; otherwise
                // the last period is taken.
                m_iToTimes = comboBox2.SelectedIndex;
                comboBox1.Items.Clear();
                comboBox2.Items.Clear();
                m_pFun.AddTimesDatesToComboBox(m_aCurrentBuilding.BuildingTimesDate, comboBox1, comboBox2);
                if (m_iToTimes >= 0 && m_iToTimes < comboBox2.Items.Count)
                    comboBox2.SelectedIndex = m_iToTimes;
                else
                    comboBox2.SelectedIndex = comboBox2.Items.Count - 1;

                // The start comes from the saved 1-based m_iFromTime, reset to 1 when out of
                // range. Example: 6 periods listed and m_iFromTime 9 give m_iFromTime 1 and
                // comboBox1 index 0.
                if (m_pLineMapCfg.ThisCfg.m_iFromTime < 1 || m_pLineMapCfg.ThisCfg.m_iFromTime > comboBox1.Items.Count)
                    m_pLineMapCfg.ThisCfg.m_iFromTime = 1;
                comboBox1.SelectedIndex = m_pLineMapCfg.ThisCfg.m_iFromTime - 1;
                checkBox1.Checked = m_pLineMapCfg.ThisCfg.m_bDrawAll;
                //生成地图上下文
                m_MapOfBuilding.Canvas = g;
                m_MapOfBuilding.pProject = m_cCurrentProject;
                m_MapOfBuilding.pBuilding = m_aCurrentBuilding;
                m_MapOfBuilding.CurveMapCfg = m_pCurveMapCfg;
                m_MapOfBuilding.TimesDate = m_aCurrentBuilding.BuildingTimesDate;
                // The range runs from period 1 to the header's TimesN − 1, the same count the
                // notes report as all periods.
                m_pFun.SetFromDayAndToDayOfBuildingByCFG(m_MapOfBuilding, 1, m_MapOfBuilding.TimesDate.ThisTD.TimesN - 1, false);//设置最大/最小日
                // Border and extent land in m_MapOfBuilding (fMinMapX and the like), which
                // GetMaxMinXY copies at the start of every paint.
                m_pFun.GetTheBorderOfBuilding(false, m_MapOfBuilding);
                m_pFun.GetMaxMinXYOfBuilding(false, false, false, m_MapOfBuilding);//MAP
                //重做三角网
                m_pFun.DeleteTriangles(m_MapOfBuilding.pTriangleNetOfBuilding);
                m_MapOfBuilding.pTriangleNetOfBuilding = m_pFun.BuildTriangleNet(m_MapOfBuilding.pBorderOfBuilding, m_MapOfBuilding.pBorderOfBuilding);
                m_pFun.DealwithTriangleNetOfBuilding(m_MapOfBuilding);
                // A net status below 1 after processing closes the form.
                if (m_MapOfBuilding.pTriangleNetOfBuilding.m_iStatus < 1)
                {
                    Close();
                    return;
                }
                // Earlier vertices are dropped, and GetSettlementPoints refills them for the
                // sequence text in comboBox3.
                m_MapOfBuilding.pSettlementPoints = m_pFun.DeleteVertixes(m_MapOfBuilding.pSettlementPoints);
                m_pFun.GetSettlementPoints(false, false, m_MapOfBuilding,comboBox3.Text.Trim(), true);//沉降

                // With an empty ordered list the method returns with m_bHaveLoadedDate still
                // false, so every later paint tries the whole load again.
                if (!GetSelectedPointsOrder())
                {
                    return;
                }
                // After a load every cache starts over. The segment list, and with it the
                // per-segment toggles, is dropped; no hover box is assumed on screen; a negative
                // m_fDrawingScaleD makes GetMapScale fit the map anew; and m_bReset makes the
                // values be read again.
                m_bHaveLoadedDate = true;
                m_pGandLine = null;
                m_iPerX1 = 0;
                m_iPerX2 = 0;
                m_iPerY1 = 0;
                m_iPerY2 = 0;
                m_fDrawingScaleD = -1;
                m_bReset = true;
            }

            // bl is true for screen and bitmap and false only for DXF, where the drawing methods
            // write DXF entities instead of using the canvas.
            bool bl = true;
            switch (m_iCanvasType)
            {
                case 0://pictrebox1
                    m_MapOfBuilding.Canvas = g;
                    iMapWidth = Width;
                    iMapHeight = Height;
                    break;
                case 1://point
                    iMapWidth = m_Bitmap.Width;
                    iMapHeight = m_Bitmap.Height;
                    break;
                case 3://DXFR14

                    iMapWidth = Width;
                    iMapHeight = Height;
                    bl = false;
                    break;
            }
            // The canvas is cleared only when fCofForPrinter is 1 within 0.00001; with any other
            // factor the surface is drawn on as it is.
            if (Math.Abs(m_MapOfBuilding.fCofForPrinter - 1) <= 0.00001)
                m_MapOfBuilding.Canvas.Clear(System.Drawing.Color.White);
            // Without ordered points the cleared picture stays blank.
            if (OrderedSP == null)
                return;
            if (OrderedSP.Next == null)
                return;

            // Order matters. Font heights feed the margins, units feed the note texts, and
            // GetMaxMinXY must run before GetMapScale and SetMapForm, which size the map from the
            // extent. The scale is fitted only while it is unset (below 0.00001), so zoom and
            // SetMapScale keep their own.
            GetNoteHeight();

            GetNoteUnit();

            GetMaxMinXY();
            if (m_fDrawingScaleD < 0.00001)
                GetMapScale();

            // SetMapForm fixes the inner box at zero pan, and the pan offsets then shift it.
            // Example: m_iMapInnerLeft 60 with m_iDx 25 starts the box at x 35.
            SetMapForm();
            m_iInnerLeft = m_iMapInnerLeft - m_iDx;
            m_iInnerRight = m_iMapInnerRight - m_iDx;
            m_iInnerTop = m_iMapInnerTop - m_iDy;
            m_iInnerBottom = m_iMapInnerBottom - m_iDy;
            //绘制地图
            DrawingMap(bl);

            //绘制偏移过程线
            DrawingGradientLine(bl);

            //绘制附注
            DrawingAutoNote(bl);
            // Example of the handover: a sketch from x 0 to 50 with a tip at 52 gives fMaxMapX 52
            // for the next paint, whose box grows by 2 × m_fDrawingScaleD pixels. m_bReset then
            // turns false, so pans and zooms reuse the values just read.
            m_MapOfBuilding.fMinMapX = m_fNextMinMapX;
            m_MapOfBuilding.fMaxMapX = m_fNextMaxMapX;
            m_MapOfBuilding.fMinMapY = m_fNextMinMapY;
            m_MapOfBuilding.fMaxMapY = m_fNextMaxMapY;
            m_bReset = false;
        }
        /// <summary>
        /// Caches one point's X and Y offsets for one period in m_XYBuffer, keyed by name and
        /// DetResX.ThisData.TimesN. An entry with that key is overwritten; otherwise a new one goes
        /// in right after the header node. Lookups walk the whole list.
        /// </summary>
        private void SetXY(string PName, PointsDataDetail DetResX, PointsDataDetail DetResY)
        {
            TVertix tVertix = m_XYBuffer.Next;
            for (; tVertix != null; tVertix = tVertix.Next)
            {
                if (PName == tVertix.Name)
                {
                    if (DetResX.ThisData.TimesN == tVertix.no)
                    {
                        tVertix.x = DetResX.ThisData.fTotalS;
                        tVertix.y = DetResY.ThisData.fTotalS;
                        break;
                    }
                }
            }
            if (tVertix == null)
            {
                tVertix = new TVertix();
                tVertix.Name = PName;
                tVertix.no = DetResX.ThisData.TimesN;
                tVertix.x = DetResX.ThisData.fTotalS;
                tVertix.y = DetResY.ThisData.fTotalS;
                tVertix.Next = m_XYBuffer.Next;
                m_XYBuffer.Next = tVertix;
            }
        }

        /// <summary>
        /// Reads back what SetXY stored for the name and DetResX.ThisData.TimesN, which the caller
        /// sets first. Both totals start at 99999999, so a key never stored leaves them there and
        /// DrawingGradientLine skips that period.
        /// </summary>
        private void GetXY(string PName, PointsDataDetail DetResX, PointsDataDetail DetResY)
        {
            TVertix tVertix = m_XYBuffer.Next;
            DetResX.ThisData.fTotalS = 99999999.0;
            DetResY.ThisData.fTotalS = 99999999.0;
            for (; tVertix != null; tVertix = tVertix.Next)
            {
                if (PName == tVertix.Name)
                {
                    if (DetResX.ThisData.TimesN == tVertix.no)
                    {
                        DetResX.ThisData.fTotalS = tVertix.x;
                        DetResY.ThisData.fTotalS = tVertix.y;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The change of point p from t1 to t2 as DrawingGradientLine places it. Coordinate points
        /// give their X and Y totals. Any other point gives one value: dX 0 and dY its note value
        /// back in mm (fScaleParameter), negated, so that like the settlement of ZBWY_DisFormHP a
        /// positive value is drawn below the point. Both keep t2's TimesN for SetXY.
        /// </summary>
        private void GetDisOfTwoDay(SettlementPoints p, PointsDataDetail dX, PointsDataDetail dY, TTimesDate t1, TTimesDate t2)
        {
            if (m_iID == 11 && p.ThisData.PointsType == 1)
            {
                m_pFun.GetHOfTwoDay(p, dX, m_aCurrentBuilding.BuildingTimesDate, t1, t2, 0, 0, false, 0, 0, false, 1);
                m_pFun.GetHOfTwoDay(p, dY, m_aCurrentBuilding.BuildingTimesDate, t1, t2, 0, 0, false, 0, 0, false, 2);
                return;
            }
            GetHOfTwoDay(p, dY, t1, t2, m_pLineMapCfg.ThisCfg.m_cPointType);
            dX.ThisData = dY.ThisData;
            // Only a real value is rescaled; the 99999999 marker passes through, so callers skip
            // the point.
            if (Math.Abs(dY.ThisData.fTotalS) < 99999999.0)
            {
                int u = m_pLineMapCfg.ThisCfg.m_iMapNoteHUnit;
                dX.ThisData.fTotalS = 0;
                // dX is zeroed, so the offset runs straight up or down. Example: with
                // fUnitParameter[u] = a and fScaleParameter[u] = b, a value of 3 becomes
                // −3ab/1000, and DrawingGradientLine undoes it as −dY / b = 3a/1000, the note
                // value.
                dY.ThisData.fTotalS = -m_pFun.fUnitParameter[u] * dY.ThisData.fTotalS / 1000.0 * m_pFun.fScaleParameter[u];
            }
        }

        /// <summary>
        /// GetHOfTwoDay of the form's kind, the value its ZhanKai1 form takes, in the scale the
        /// notes take (fUnitParameter × value / 1000, as for horizontal displacement). Settlement
        /// (its change) and strut force and water level (their reading, fHeight), which those forms
        /// take as fUnitParameter × value, are multiplied by 1000. A deep displacement point gives
        /// the change of the depth that changed most, as GetSettlementPoints gives it on a plan.
        /// </summary>
        private void GetHOfTwoDay(SettlementPoints p, PointsDataDetail d, TTimesDate t1, TTimesDate t2, int cPointType)
        {
            // For deep displacement each depth record of the first PNext is read between t1 and
            // t2, and the value of largest magnitude is kept. pRes is reused for every depth; if
            // no depth gives a value below 9.999999E7, d stays as InitPointsDataDetail left it.
            if (m_iID == 14)
            {
                PointsDataDetail pRes = new PointsDataDetail();
                bool bFound = false;
                d.InitPointsDataDetail();
                for (TCXData cx = (p.PNext == null) ? null : p.PNext.CXNext; cx != null; cx = cx.Next)
                {
                    m_pFun.GetZCZLorCXOfTwoDay(p, "", cx.ThisData.SD, pRes, m_aCurrentBuilding.BuildingTimesDate, t1, t2, 0, 0, false, 0, 0, false);
                    if (Math.Abs(pRes.ThisData.fTotalS) < 9.999999E7 && (!bFound || Math.Abs(pRes.ThisData.fTotalS) > Math.Abs(d.ThisData.fTotalS)))
                    {
                        d.ThisData = pRes.ThisData;
                        bFound = true;
                    }
                }
            }
            else
                m_pFun.GetHOfTwoDay(p, d, m_aCurrentBuilding.BuildingTimesDate, t1, t2, 0, 0, false, 0, 0, false, cPointType);
            // Strut force and water level take their reading fHeight, settlement its change
            // fTotalS; either is multiplied by 1000 into fTotalS, and only when fTotalS holds a
            // value.
            if ((m_iID == 12 || m_iID == 13 || m_iID == 15) && Math.Abs(d.ThisData.fTotalS) < 99999999.0)
                d.ThisData.fTotalS = ((m_iID == 13) ? d.ThisData.fTotalS : d.ThisData.fHeight) * 1000.0;
        }

        /// <summary>
        /// 绘制偏移过程线
        /// </summary>
        private void DrawingGradientLine(bool ToCanvas)
        {
            SettlementPoints pPoint, bPoint;
            TTimesDate tTD1, tTD2, BakTTD2;

            double dbD;
            double bH = 0;
            bool bLoad, bDrawingMarks, PointDrawing;
            double x4 = 0.0, y4 = 0, x6 = 0, y6 = 0, dbH1;
            double X = 0, Y = 0;
            double bx, by;
            double x1, y1, dbW;
            string sData;
            double dbX;
            double[] bxm = new double[4], bym = new double[4];
            GandLine pGandLine, pNewGandLine;
            int iHeight, iColor;

            PointsDataDetail MDetailX = new PointsDataDetail();
            PointsDataDetail MDetailY = new PointsDataDetail();
            TVertix tmpV1 = new TVertix();

            // iHeight is the picture's height; DXF output flips y against it.
            iHeight = pictureBox1.Height;
            // dbX is half the configured mark size; it sizes the marks and, times 1.6, the arrow
            // heads.
            dbX = m_pLineMapCfg.ThisCfg.m_iPointMarksSize / 2;




            pGandLine = null;

            // Ranges and extremes restart on each draw; the value loop and
            // GetAutoNoteItems(GandLine) fill them again.
            m_fMinH = 99999999.0;
            m_fMaxH = -99999999.0;


            m_fZhMaxGradient = -99999999.0;
            m_fZhMinGradient = 99999999.0;
            m_fZhMaxErrors = -99999999.0;
            m_fZhMinErrors = 99999999.0;
            m_fZhMaxSpeed = -99999999.0;
            m_fZhMinSpeed = 99999999.0;

            m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cOtherFontName, (int)m_pLineMapCfg.ThisCfg.m_iOtherFontSize);
            m_pFun.m_pen = new System.Drawing.Pen(
                System.Drawing.Color.Black,
                1
                );


            // The two selected periods bound every offset; their Value objects are cast to
            // TTimesDate.
            m_comboBoxItem = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
            tTD1 = (TTimesDate)m_comboBoxItem.Value;
            m_comboBoxItem = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
            tTD2 = (TTimesDate)m_comboBoxItem.Value;
            // m_iZhTimesDays is the span in days between the two periods; GetAutoNoteItems divides
            // differences by it for the speed notes.
            m_iZhTimesDays = m_pFun.TwoDays(true,
                tTD2.ThisTD.Year, tTD2.ThisTD.Month, tTD2.ThisTD.Day, tTD2.ThisTD.cHour, tTD2.ThisTD.cMinute,
                tTD1.ThisTD.Year, tTD1.ThisTD.Month, tTD1.ThisTD.Day, tTD1.ThisTD.cHour, tTD1.ThisTD.cMinute);


            // tmpV1 carries the kind id to DrawPointsMark and holds each tip in sketch
            // coordinates.
            tmpV1.no = 1; tmpV1.VertixID = m_iID;

            // bPoint trails as the last point that had a value, so a point without data is left
            // out of the segments and its neighbours join directly.
            bPoint = null; pPoint = OrderedSP.Next;
            for (; pPoint != null; pPoint = pPoint.Next)
            {

                //此点画点
                m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cLoadsLineColor;
                // Sketch to pixel: x1 = (x − fMinMapX) × fMapScale + iInnerLeft, and y is flipped
                // from iInnerBottom. Example: x 12, fMinMapX 10, fMapScale 4 and iInnerLeft 58
                // give x1 66.
                x1 = (pPoint.ThisData.x - m_MapOfBuilding.fMinMapX) * m_MapOfBuilding.fMapScale + m_MapOfBuilding.iInnerLeft;
                y1 = m_MapOfBuilding.iInnerBottom - (pPoint.ThisData.y - m_MapOfBuilding.fMinMapY) * m_MapOfBuilding.fMapScale;
                //移动至本点
                m_pFun.MoveTo(x1 * m_MapOfBuilding.fCofForPrinter, y1 * m_MapOfBuilding.fCofForPrinter);
                bx = x1; by = y1;

                // In draw-all mode the line runs from the point through the tip of every period
                // after the start, up to the end period.
                if (m_pLineMapCfg.ThisCfg.m_bDrawAll)
                {
                    //循环绘制所有段
                    BakTTD2 = tTD1.Next;
                    // The loop starts at tTD1.Next and stops after tTD2, so it relies on tTD2
                    // following tTD1 in the list, which the period-box handlers keep.
                    for (; BakTTD2 != (tTD2.Next); BakTTD2 = BakTTD2.Next)
                    {

                        // With m_bReset set, fresh values are read and cached per period;
                        // otherwise the cache is read, which needs the TimesN key set first.
                        if (m_bReset)
                        {
                            GetDisOfTwoDay(pPoint, MDetailX, MDetailY, tTD1, BakTTD2);
                            SetXY(m_pFun.FromBytesToString(pPoint.ThisData.PointsName1), MDetailX, MDetailY);
                        }
                        else
                        {
                            MDetailX.ThisData.TimesN = BakTTD2.ThisTD.TimesN;
                            GetXY(m_pFun.FromBytesToString(pPoint.ThisData.PointsName1), MDetailX, MDetailY);
                        }

                        // A period without a value leaves bx, by and the pen where they were, so
                        // the next drawn period joins the last drawn tip.
                        if (Math.Abs(MDetailX.ThisData.fTotalS) < 99999999.0000 && Math.Abs(MDetailY.ThisData.fTotalS) < 99999999.0000)
                        {

                            // Tip in sketch coordinates is the point plus offset ×
                            // m_fDrawingScaleH. Example: point (100, 50), offsets 4 and −2 and
                            // m_fDrawingScaleH 0.1 give (100.4, 49.8).
                            tmpV1.x = pPoint.ThisData.x + MDetailX.ThisData.fTotalS * m_fDrawingScaleH;
                            tmpV1.y = pPoint.ThisData.y + MDetailY.ThisData.fTotalS * m_fDrawingScaleH;

                            // Each tip widens the extent the next paint lays out.
                            SetMaxMinXY(tmpV1.x, tmpV1.y);

                            x4 = (tmpV1.x - m_MapOfBuilding.fMinMapX) * m_MapOfBuilding.fMapScale + m_MapOfBuilding.iInnerLeft;
                            y4 = m_MapOfBuilding.iInnerBottom - (tmpV1.y - m_MapOfBuilding.fMinMapY) * m_MapOfBuilding.fMapScale;
                            //连线
                            if (ToCanvas)
                                m_pFun.LineTo(m_MapOfBuilding.Canvas, x4 * m_MapOfBuilding.fCofForPrinter, y4 * m_MapOfBuilding.fCofForPrinter);
                            else
                            {
                                iColor = m_pFun.GetDXFColor(m_pFun.m_pen.Color);
                                // DXF lines take unscaled pixel coordinates and iHeight for the
                                // flip, starting at the previous tip bx, by.
                                m_pFun.DrawingALineToDxf(m_DXFR14Form, iHeight, iColor, bx, by, x4, y4);
                            }
                            //画箭头
                            if (DrawDirc.Checked)
                            {
                                // GetPoints4 works with y upward, so y is negated going in and the
                                // three points used are negated back; points 0, 1 and 2 form a
                                // chevron at the middle of the step, pointing to the new tip.
                                GetPoints4(bx, -by, x4, -y4, 1.6 * dbX, bxm, bym);
                                bym[0] = -bym[0]; bym[1] = -bym[1]; bym[2] = -bym[2];
                                if (ToCanvas)
                                {
                                    m_pFun.MoveTo(bxm[0] * m_MapOfBuilding.fCofForPrinter, bym[0] * m_MapOfBuilding.fCofForPrinter);
                                    m_pFun.LineTo(m_MapOfBuilding.Canvas, bxm[1] * m_MapOfBuilding.fCofForPrinter, bym[1] * m_MapOfBuilding.fCofForPrinter);
                                    m_pFun.LineTo(m_MapOfBuilding.Canvas, bxm[2] * m_MapOfBuilding.fCofForPrinter, bym[2] * m_MapOfBuilding.fCofForPrinter);
                                }
                                else
                                {
                                    iColor = m_pFun.GetDXFColor(m_pFun.m_pen.Color);
                                    m_pFun.DrawingALineToDxf(m_DXFR14Form, iHeight, iColor, bxm[0], bym[0], bxm[1], bym[1]);
                                    m_pFun.DrawingALineToDxf(m_DXFR14Form, iHeight, iColor, bxm[1], bym[1], bxm[2], bym[2]);
                                }
                            }
                            //画点
                            if (BakTTD2 == tTD2)//当前点
                                m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cPointMarksColor;
                            // By here the pen holds the mark colour only at the end period;
                            // earlier tips keep the loads line colour set at the top of the point
                            // loop.
                            iColor = m_pFun.GetDXFColor(m_pFun.m_pen.Color);
                            m_pFun.DrawPointsMark(ToCanvas, x4, y4, (int)dbX, iColor, m_MapOfBuilding, tmpV1.VertixID);

                            // The pen moves to the tip, so the next period's line starts from it.
                            m_pFun.MoveTo(x4 * m_MapOfBuilding.fCofForPrinter, y4 * m_MapOfBuilding.fCofForPrinter);
                            bx = x4; by = y4;
                        }
                    }
                }
                else
                {

                    // In single mode the two offsets are cached in the point's H and Dis fields,
                    // which pans and zooms read back.
                    if (m_bReset)
                    {
                        GetDisOfTwoDay(pPoint, MDetailX, MDetailY, tTD1, tTD2);
                        pPoint.ThisData.H = MDetailX.ThisData.fTotalS; pPoint.ThisData.Dis = MDetailY.ThisData.fTotalS;
                    }
                    else
                    {
                        MDetailX.ThisData.fTotalS = pPoint.ThisData.H;
                        MDetailY.ThisData.fTotalS = pPoint.ThisData.Dis;
                    }

                    if (Math.Abs(MDetailX.ThisData.fTotalS) < 99999999 &&
                        Math.Abs(MDetailY.ThisData.fTotalS) < 99999999.0000)
                    {

                        tmpV1.x = pPoint.ThisData.x + MDetailX.ThisData.fTotalS * m_fDrawingScaleH;
                        tmpV1.y = pPoint.ThisData.y + MDetailY.ThisData.fTotalS * m_fDrawingScaleH;
                        SetMaxMinXY(tmpV1.x, tmpV1.y);

                        x4 = (tmpV1.x - m_MapOfBuilding.fMinMapX) * m_MapOfBuilding.fMapScale + m_MapOfBuilding.iInnerLeft;
                        y4 = m_MapOfBuilding.iInnerBottom - (tmpV1.y - m_MapOfBuilding.fMinMapY) * m_MapOfBuilding.fMapScale;
                        //连线
                        if (ToCanvas)
                            m_pFun.LineTo(m_MapOfBuilding.Canvas, x4 * m_MapOfBuilding.fCofForPrinter, y4 * m_MapOfBuilding.fCofForPrinter);
                        else
                        {
                            iColor = m_pFun.GetDXFColor(m_pFun.m_pen.Color);
                            // The DXF line starts at the point's pixel position x1, y1, the same
                            // place the canvas pen was moved to.
                            m_pFun.DrawingALineToDxf(m_DXFR14Form, iHeight, iColor, x1, y1, x4, y4);
                        }
                        //画箭头
                        if (DrawDirc.Checked)
                        {
                            GetPoints4(bx, -by, x4, -y4, 1.6 * dbX, bxm, bym);
                            bym[0] = -bym[0]; bym[1] = -bym[1]; bym[2] = -bym[2];
                            if (ToCanvas)
                            {
                                m_pFun.MoveTo(bxm[0] * m_MapOfBuilding.fCofForPrinter, bym[0] * m_MapOfBuilding.fCofForPrinter);
                                m_pFun.LineTo(m_MapOfBuilding.Canvas, bxm[1] * m_MapOfBuilding.fCofForPrinter, bym[1] * m_MapOfBuilding.fCofForPrinter);
                                m_pFun.LineTo(m_MapOfBuilding.Canvas, bxm[2] * m_MapOfBuilding.fCofForPrinter, bym[2] * m_MapOfBuilding.fCofForPrinter);
                            }
                            else
                            {
                                iColor = m_pFun.GetDXFColor(m_pFun.m_pen.Color);
                                m_pFun.DrawingALineToDxf(m_DXFR14Form, iHeight, iColor, bxm[0], bym[0], bxm[1], bym[1]);
                                m_pFun.DrawingALineToDxf(m_DXFR14Form, iHeight, iColor, bxm[1], bym[1], bxm[2], bym[2]);
                            }
                            // Drawing the arrow moved the pen, so it is set back to the tip.
                            m_pFun.MoveTo(x4 * m_MapOfBuilding.fCofForPrinter, y4 * m_MapOfBuilding.fCofForPrinter);
                        }
                        //画点
                        m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cPointMarksColor;
                        iColor = m_pFun.GetDXFColor(m_pFun.m_pen.Color);
                        m_pFun.DrawPointsMark(ToCanvas, x4, y4, (int)dbX, iColor, m_MapOfBuilding, tmpV1.VertixID);
                    }

                }
                // MDetailX and MDetailY now hold this point's end value. In draw-all mode that is
                // the last period of the loop, which may be the no-value marker; the point then
                // gets no label and no segment.
                if (Math.Abs(MDetailX.ThisData.fTotalS) < 99999999.0000 && Math.Abs(MDetailY.ThisData.fTotalS) < 99999999.0000)
                {
                    // Example for a coordinate point: X 3 and Y 4 give a change of length 5, times
                    // fUnitParameter / 1000 for the note.
                    if (m_iID == 11 && pPoint.ThisData.PointsType == 1)
                        dbH1 = Math.Sqrt(MDetailX.ThisData.fTotalS * MDetailX.ThisData.fTotalS + MDetailY.ThisData.fTotalS * MDetailY.ThisData.fTotalS) * m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteHUnit] / 1000.00;
                    else//一个测值: 偏移量还原为注记单位
                        dbH1 = -MDetailY.ThisData.fTotalS / m_pFun.fScaleParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteHUnit];



                    // m_fMaxH also sizes the side margins of the next layout in SetMapParameters.
                    if (dbH1 > m_fMaxH)
                        m_fMaxH = dbH1;
                    if (dbH1 < m_fMinH)
                        m_fMinH = dbH1;
                    //标注测值
                    DrawingXY(ToCanvas, (int)x1, (int)y1, (int)x4, (int)y4, dbH1);


                    // A segment needs a previous point that had a value.
                    if (bPoint != null)
                    {
                        // dbD is the sketch distance between the two points; below 0.0001 it is
                        // taken as 1, so the gradient never divides by a near-zero distance.
                        dbD = m_pFun.SDistance(pPoint, bPoint);
                        if (dbD < 0.0001) dbD = 1;




                        // The three flags come from the segment list of the previous draw, matched
                        // by the two names in either order; a pair not found gets its lines drawn
                        // and both notes off. A match also loads its note positions into m_fgx,
                        // m_fgy, m_fex and m_fey.
                        bDrawingMarks = Getdrawing(m_pFun.FromBytesToString(pPoint.ThisData.PointsName1), m_pFun.FromBytesToString(bPoint.ThisData.PointsName1), 0);
                        PointDrawing = Getdrawing(m_pFun.FromBytesToString(pPoint.ThisData.PointsName1), m_pFun.FromBytesToString(bPoint.ThisData.PointsName1), 1);
                        bLoad = Getdrawing(m_pFun.FromBytesToString(pPoint.ThisData.PointsName1), m_pFun.FromBytesToString(bPoint.ThisData.PointsName1), 2);

                        // A drawn segment joins the two base points (x1, y1 to x6, y6) and the two
                        // tips (x4, y4 to X, Y).
                        if (bDrawingMarks)
                        {
                            //画部分线
                            if (ToCanvas)
                            {
                                m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cSettlementLineColor;
                                m_pFun.MoveTo(x1 * m_MapOfBuilding.fCofForPrinter, y1 * m_MapOfBuilding.fCofForPrinter);
                                m_pFun.LineTo(m_MapOfBuilding.Canvas, x6 * m_MapOfBuilding.fCofForPrinter, y6 * m_MapOfBuilding.fCofForPrinter);
                                m_pFun.MoveTo(x4 * m_MapOfBuilding.fCofForPrinter, y4 * m_MapOfBuilding.fCofForPrinter);
                                m_pFun.LineTo(m_MapOfBuilding.Canvas, X * m_MapOfBuilding.fCofForPrinter, Y * m_MapOfBuilding.fCofForPrinter);
                            }
                            else
                            {
                                iColor = m_pFun.GetDXFColor(m_pFun.m_pen.Color);
                                m_pFun.DrawingALineToDxf(m_DXFR14Form, iHeight, iColor, x1, y1, x6, y6);
                                m_pFun.DrawingALineToDxf(m_DXFR14Form, iHeight, iColor, x4, y4, X, Y);
                            }
                        }



                        // The new record keeps the tips' pixel ends for CatchLines and the toggles
                        // just read, so they carry into the next draw.
                        pNewGandLine = new GandLine();
                        pNewGandLine.i1 = (int)x4; pNewGandLine.j1 = (int)y4; pNewGandLine.i2 = (int)X; pNewGandLine.j2 = (int)Y;
                        // e is the unsigned difference of the two note values. Example: 2.5 here
                        // and −1.0 at the previous point give 3.5.
                        pNewGandLine.e = Math.Abs(dbH1 - bH);

                        // Gradient in ‰ = 1000 × difference converted back by the unit factor,
                        // divided by the sketch distance in metres (as GetAutoNoteItems()).
                        pNewGandLine.g = 1000.0 * pNewGandLine.e / m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteHUnit] / dbD;
                        pNewGandLine.Drawing = bDrawingMarks;
                        pNewGandLine.DrawingG = PointDrawing;
                        // gg formats g with m_fTitlEcof and the slope unit. Example: e 3.5,
                        // fUnitParameter 1 and dbD 10 give g 350 before that factor.
                        pNewGandLine.gg = m_pFun.MyFloatToStr00(pNewGandLine.g, m_fTitlEcof, m_pLineMapCfg.ThisCfg.m_iClinDot);
                        pNewGandLine.gg += m_fTitlUnit;
                        pNewGandLine.DrawingE = bLoad;
                        pNewGandLine.ee = m_pFun.MyFloatToStr00(pNewGandLine.e, 1.0, m_pLineMapCfg.ThisCfg.m_iMapNoteHDot);
                        pNewGandLine.sp1 = m_pFun.FromBytesToString(pPoint.ThisData.PointsName1);
                        pNewGandLine.sp2 += m_pFun.FromBytesToString(bPoint.ThisData.PointsName1);
                        // Note positions are whatever Getdrawing last loaded; they are read only
                        // when the matching toggle is on, and MarkGradient_Click and
                        // MarkPointsError_Click set them when switching a note on.
                        pNewGandLine.gx = m_fgx;
                        pNewGandLine.gy = m_fgy;
                        pNewGandLine.ex = m_fex;
                        pNewGandLine.ey = m_fey;
                        pNewGandLine.Next = null;



                        m_pFun.m_pen.Color = System.Drawing.Color.Black;
                        if (pNewGandLine.DrawingG && bDrawingMarks)
                        {
                            // The note is placed with the form's own extent and inner box, the
                            // inverse of the conversion in MarkGradient_Click, so it stays at the
                            // same sketch spot when the map is panned.
                            bx = (pNewGandLine.gx - m_fMinMapX) * m_fDrawingScaleD + m_iInnerLeft;
                            by = m_iInnerBottom - (pNewGandLine.gy - m_fMinMapY) * m_fDrawingScaleD;
                            if (ToCanvas)
                                m_pFun.TextOutA(m_MapOfBuilding.Canvas, bx * m_MapOfBuilding.fCofForPrinter, by * m_MapOfBuilding.fCofForPrinter, pNewGandLine.gg);
                            else
                                m_DXFR14Form.TextToDxf(bx, iHeight - by, 8, pNewGandLine.gg);
                        }
                        if (pNewGandLine.DrawingE && bDrawingMarks)
                        {
                            bx = (pNewGandLine.ex - m_fMinMapX) * m_fDrawingScaleD + m_iInnerLeft;
                            by = m_iInnerBottom - (pNewGandLine.ey - m_fMinMapY) * m_fDrawingScaleD;
                            if (ToCanvas)
                                m_pFun.TextOutA(m_MapOfBuilding.Canvas, bx * m_MapOfBuilding.fCofForPrinter, by * m_MapOfBuilding.fCofForPrinter, pNewGandLine.ee);
                            else
                                m_DXFR14Form.TextToDxf(bx, iHeight - by, 8, pNewGandLine.ee);
                        }

                        // The list gets its header node with the first segment; new records go
                        // right after it, so the list runs newest first.
                        if (pGandLine == null)
                        {
                            pGandLine = new GandLine();
                            pGandLine.Next = null;
                        }
                        pNewGandLine.Next = pGandLine.Next;
                        pGandLine.Next = pNewGandLine;


                        // Extremes for the notes are updated per segment here; DrawingAutoNote
                        // replaces them with a pass over all points when m_bReset is set.
                        GetAutoNoteItems(pNewGandLine);
                        // With distances on, a hidden segment still gets its base line, so the
                        // label has a line to sit on; the distance is centred on the midpoint of
                        // the two base points.
                        if (DrawingSize.Checked)
                        {
                            if (!bDrawingMarks)
                            {
                                if (ToCanvas)
                                {
                                    m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cSettlementLineColor;
                                    m_pFun.MoveTo(x1 * m_MapOfBuilding.fCofForPrinter, y1 * m_MapOfBuilding.fCofForPrinter);
                                    m_pFun.LineTo(m_MapOfBuilding.Canvas, x6 * m_MapOfBuilding.fCofForPrinter, y6 * m_MapOfBuilding.fCofForPrinter);
                                }
                                else
                                {
                                    iColor = m_pFun.GetDXFColor(m_pFun.m_pen.Color);
                                    m_pFun.DrawingALineToDxf(m_DXFR14Form, iHeight, iColor, x1, y1, x6, y6);
                                }
                            }
                            m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cSettlementLineColor;
                            iColor = m_pFun.GetDXFColor(m_pFun.m_pen.Color);
                            sData = m_pFun.MyFloatToStr00(dbD, 1.0, m_pLineMapCfg.ThisCfg.m_iMapNoteTDot);
                            // Text width is divided by fCofForPrinter to get layout pixels, since
                            // positions are multiplied by it again when drawn.
                            dbW = m_pFun.TextSize(m_MapOfBuilding.Canvas, sData, 0) / m_MapOfBuilding.fCofForPrinter;
                            if (ToCanvas)
                                m_pFun.TextOutA(
                               m_MapOfBuilding.Canvas,
                               ((x1 + x6) / 2.0 - dbW / 2) * m_MapOfBuilding.fCofForPrinter,
                               ((y1 + y6) / 2.0 - m_iNoteFontHeight / 2) * m_MapOfBuilding.fCofForPrinter,
                               sData);
                            else
                                m_DXFR14Form.TextToDxf((x1 + x6) / 2.0 - dbW / 2 + 5.0, iHeight - ((y1 + y6) / 2.0 - m_iNoteFontHeight / 3.0), 8, sData);
                        }
                    }

                    // The current point becomes the previous one only when it had a value.
                    x6 = x1; y6 = y1; X = x4; Y = y4;
                    bH = dbH1;
                    bPoint = pPoint;

                }

            }
            // The new list replaces the old one that the toggles above were read from.
            m_pGandLine = null;
            m_pGandLine = pGandLine;
        }
        /*
         * x1,y1    start point
         * x2,y2    end point
         * drawing x,y
         */
        private void GetPoints4(double x1, double y1, double x2, double y2, double fSize, double[] x, double[] y)
        {
            // Fills four points at distance fSize around the midpoint of the segment: 0 and 2 on
            // the perpendicular, 1 and 3 along the segment, with 1 swapped to be the one nearer
            // the end point. Example: (0, 0) to (10, 0) with fSize 2 gives 0 = (5, −2), 1 = (7,
            // 0), 2 = (5, 2), 3 = (3, 0).
            double fx = (x1 + x2) / 2, fy = (y1 + y2) / 2;
            double dx, dy;
            double k, b, g, h;

            dx = x2 - x1; dy = y2 - y1;
            // Nearly vertical or horizontal segments (a difference under 0.001) take fixed
            // offsets, which also keeps the slope k finite below.
            if (Math.Abs(dx) < 0.001)
            {
                x[0] = fx - fSize; y[0] = fy;
                x[1] = fx; y[1] = fy - fSize;
                x[2] = fx + fSize; y[2] = fy;
                x[3] = fx; y[3] = fy + fSize;
            }
            else if (Math.Abs(dy) < 0.001)
            {
                x[0] = fx; y[0] = fy - fSize;
                x[1] = fx - fSize; y[1] = fy;
                x[2] = fx; y[2] = fy + fSize;
                x[3] = fx + fSize; y[3] = fy;
            }
            else
            {
                // General case: b is the intercept of the segment's line through the midpoint and
                // g that of its perpendicular. Each point is where a line parallel at distance
                // fSize (vertical shift fSize·h, h = √(1+k²)) meets the other line, first with
                // slope k, then with −1/k.
                k = dy / dx; h = Math.Sqrt(1 + k * k);
                b = fy - k * fx; g = fy + fx / k;
                x[0] = k * (g - fSize * h - b) / (1 + k * k); y[0] = fSize * h + k * x[0] + b;
                h = -h; x[2] = k * (g - fSize * h - b) / (1 + k * k); y[2] = fSize * h + k * x[2] + b;
                k = -1 / k; h = Math.Sqrt(1 + k * k);
                b = fy - k * fx; g = fy + fx / k;
                x[1] = k * (g - fSize * h - b) / (1 + k * k); y[1] = fSize * h + k * x[1] + b;
                h = -h; x[3] = k * (g - fSize * h - b) / (1 + k * k); y[3] = fSize * h + k * x[3] + b;
            }
            // DS measures the distance to the end point; the nearer of points 1 and 3 becomes
            // point 1, the chevron's tip.
            k = m_pFun.DS(x[1], y[1], 0, x2, y2, 0); h = m_pFun.DS(x[3], y[3], 0, x2, y2, 0);
            if (h < k)
            {
                k = x[1]; x[1] = x[3]; x[3] = k;
                k = y[1]; y[1] = y[3]; y[3] = k;
            }
            return;
        }
        /// <summary>
        /// 标注测值
        /// </summary>
        private void DrawingXY(bool ToCanvas, int i0, int j0, int i1, int j1, double fxy)
        {
            string s;
            int xx, yy, w;
            // dxy is half the mark size, so the label clears the mark by 4 pixels.
            int dxy = (int)(m_pLineMapCfg.ThisCfg.m_iPointMarksSize / 2);
            s = m_pFun.MyFloatToStr00(fxy, 1, m_pLineMapCfg.ThisCfg.m_iMapNoteHDot);

            w = (int)(m_pFun.TextSize(m_MapOfBuilding.Canvas, s, 0) / m_MapOfBuilding.fCofForPrinter);
            // The label side follows the main direction of the offset: right or left of the tip
            // and centred on it for a mostly horizontal offset, below or above for a mostly
            // vertical one. Example: point (100, 100) and tip (130, 110) put the text right of the
            // tip, from x 134 + dxy.
            if (Math.Abs(i1 - i0) > Math.Abs(j1 - j0))
            {
                if (i1 > i0)
                {
                    xx = i1 + 4 + dxy; yy = j1 - m_iNoteFontHeight / 2;
                }
                else
                {
                    xx = i1 - 4 - dxy - w; yy = j1 - m_iNoteFontHeight / 2;
                }
            }
            else
            {
                if (j1 > j0)
                {
                    xx = i1 - w / 2; yy = j1 + 4 + dxy;
                }
                else
                {
                    xx = i1 - w / 2; yy = j1 - 4 - dxy - m_iNoteFontHeight;
                }
            }

            // On screen the text is drawn over the picture's background colour; in DXF y is
            // flipped against the picture height with a 2-pixel shift.
            if (ToCanvas)
                m_pFun.TextOutA(m_MapOfBuilding.Canvas, this.pictureBox1.BackColor, Color.Black, xx * m_MapOfBuilding.fCofForPrinter, yy * m_MapOfBuilding.fCofForPrinter, s);


            else

                m_DXFR14Form.TextToDxf(xx, pictureBox1.Height - (yy + 2), 8, s);

        }

        /// <summary>
        /// Only ever widens the extent the next paint lays out; it never shrinks it back.
        /// </summary>
        private void SetMaxMinXY(double x, double y)
        {
            if (m_fNextMinMapX > x) m_fNextMinMapX = x;
            if (m_fNextMaxMapX < x) m_fNextMaxMapX = x;
            if (m_fNextMinMapY > y) m_fNextMinMapY = y;
            if (m_fNextMaxMapY < y) m_fNextMaxMapY = y;
        }

        private void GetAutoNoteItems(GandLine pGd)
        {
            // A segment replaces an extreme only when strictly beyond it, so on ties the first
            // segment met keeps the names.
            if (pGd.g > m_fZhMaxGradient)
            {
                m_cZhMaxGradient1 = pGd.sp1; m_cZhMaxGradient2 = pGd.sp2; m_fZhMaxGradient = pGd.g;
            }
            if (pGd.g < m_fZhMinGradient)
            {
                m_cZhMinGradient1 = pGd.sp1; m_cZhMinGradient2 = pGd.sp2; m_fZhMinGradient = pGd.g;
            }
            if (pGd.e > m_fZhMaxErrors)
            {
                m_cZhMaxErrors1 = pGd.sp1; m_cZhMaxErrors2 = pGd.sp2; m_fZhMaxErrors = pGd.e;
            }
            if (pGd.e < m_fZhMinErrors)
            {
                m_cZhMinErrors1 = pGd.sp1; m_cZhMinErrors2 = pGd.sp2; m_fZhMinErrors = pGd.e;
            }
            // Speeds are per day and are taken only when the span is positive.
            if (m_iZhTimesDays > 0)
            {
                double dbZhSpeed = pGd.e / m_iZhTimesDays;
                if (dbZhSpeed > m_fZhMaxSpeed)
                {
                    m_cZhMaxSpeed1 = pGd.sp1; m_cZhMaxSpeed2 = pGd.sp2; m_fZhMaxSpeed = dbZhSpeed;
                }
                if (dbZhSpeed < m_fZhMinSpeed)
                {
                    m_cZhMinSpeed1 = pGd.sp1; m_cZhMinSpeed2 = pGd.sp2; m_fZhMinSpeed = dbZhSpeed;
                }
            }
        }
        /// <summary>
        /// 获取该直线段，是否绘制下列项目
        /// </summary>
        /// <param name="sp1">线段端点1 </param>
        /// <param name="sp2">线段端点2</param>
        /// <param name="key">0:展开线，1:斜率注记,2:累计沉降注记</param>
        /// <returns></returns>
        private bool Getdrawing(string sp1, string sp2, int key)
        {
            GandLine pd;
            // Without a previous list every segment is drawn and no note is shown.
            if (m_pGandLine == null)
                switch (key)
                {
                    case 0:
                        return true;
                    case 1:
                    case 2:
                        return false;
                }
            // Names match in either order, so the same pair found from either end gives the same
            // toggles.
            for (pd = m_pGandLine.Next; pd != null; pd = pd.Next)
            {
                if ((sp1 == pd.sp1 && sp2 == pd.sp2) || (sp2 == pd.sp1 && sp1 == pd.sp2))
                {
                    m_fgx = pd.gx;
                    m_fgy = pd.gy;
                    m_fex = pd.ex;
                    m_fey = pd.ey;
                    switch (key)
                    {
                        case 0:
                            return pd.Drawing;
                        case 1:
                            return pd.DrawingG;
                        case 2:
                            return pd.DrawingE;
                    }
                }
            }
            switch (key)
            {
                case 0:
                    return true;
                case 1:
                case 2:
                    return false;
            }
            // Keys other than 0, 1 and 2 return false.
            return false;
        }
        /// <summary>
        /// 绘制地图附介绍
        /// </summary>
        private void DrawingAutoNote(bool ToCanvas)
        {
            // Lines go top to bottom below the map, each dd lower than the last. A line is written
            // only when its text is longer than 8 characters, so a group whose flags are all off
            // takes no line.
            m_comboBoxItem = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
            TTimesDate tTD1 = (TTimesDate)m_comboBoxItem.Value;
            m_comboBoxItem = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
            TTimesDate tTD2 = (TTimesDate)m_comboBoxItem.Value;


            double ii, jj;
            string s, s1, ss, s2;

            // With fresh values, the extremes gathered per segment are replaced by
            // GetAutoNoteItems(), a pass over all consecutive ordered points whatever their
            // toggles.
            if (m_bReset) GetAutoNoteItems();

            if (m_pLineMapCfg.ThisCfg.m_bMapName)
            {
                //附注说明:图名
                GetGradientMapName();

                m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cNameFontName, (int)m_pLineMapCfg.ThisCfg.m_iNameFontSize);

                // The title is centred on the map width iMapWidth and moves with the pan offsets.
                ii = m_pCommonMessage.iMapWidth / 2 - m_pFun.TextSize(m_MapOfBuilding.Canvas, m_cMapName, 0) / 2.0 / m_MapOfBuilding.fCofForPrinter - m_iDx;
                jj = m_iNameFontHeight * 0.7 - m_iDy;
                if (ToCanvas)
                    m_pFun.TextOutA(m_MapOfBuilding.Canvas, ii * m_MapOfBuilding.fCofForPrinter, jj * m_MapOfBuilding.fCofForPrinter, m_cMapName);
                else
                    m_DXFR14Form.TextToDxf(ii, pictureBox1.Height - jj, 12, m_cMapName);
            }

            m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cOtherFontName, (int)m_pLineMapCfg.ThisCfg.m_iOtherFontSize);
            //附注说明:单位
            ii = m_iInnerLeft - m_pFun.TextSize(m_MapOfBuilding.Canvas, m_cHUnit, 0) / 2.0 / m_MapOfBuilding.fCofForPrinter;
            // The unit line sits 1.3 note heights below the inner box, starting half the unit
            // text's width left of the box's left edge.
            jj = m_iInnerBottom + m_iNoteFontHeight * 1.3;
            ii = ii * m_MapOfBuilding.fCofForPrinter; jj = jj * m_MapOfBuilding.fCofForPrinter;
            double dd;
            // dd, 1.2 note heights, is the line step; ii and jj are already multiplied by
            // fCofForPrinter here, so the text calls below take them as they are.
            dd = m_iNoteFontHeight * 1.2 * m_MapOfBuilding.fCofForPrinter;


            s = "略图单位:m , " + m_cKind + "单位:" + m_pFun.charUnit[m_pLineMapCfg.ThisCfg.m_iMapNoteHUnit];
            if (ToCanvas)
                m_pFun.TextOutA(m_MapOfBuilding.Canvas, ii, jj, s);
            else
                m_DXFR14Form.TextToDxf(ii, pictureBox1.Height - jj, 8, s);


            jj += dd;

            s = "";
            // The scale line is written on screen and bitmap only; for DXF s stays empty and the
            // length check skips it.
            if (ToCanvas)
            {
                // The sketch scale 1:N has N = 1000 × (DpiX / 25.4) / m_fDrawingScaleD, rounded.
                // Example: 96 DPI and 3.78 pixels per metre give 1:1000.
                if (m_pLineMapCfg.ThisCfg.m_bOutPutTimeScale && m_pLineMapCfg.ThisCfg.m_bOutPutHScale)
                    s = "略图比例 1:" + ((int)(1000.00 * (m_fDpiX / 25.4) / m_fDrawingScaleD + 0.5)).ToString() + ",   " + m_cKind + "比例 1:" + (m_fDpiY / 25.4 * m_pFun.fScaleParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteHUnit] / m_fDrawingScaleH).ToString("f1");
                else if (m_pLineMapCfg.ThisCfg.m_bOutPutTimeScale)
                    s = "略图比例 1:" + ((int)(1000.00 * (m_fDpiX / 25.4) / m_fDrawingScaleD + 0.5)).ToString();
                else if (m_pLineMapCfg.ThisCfg.m_bOutPutHScale)
                    s = m_cKind + "比例 1:" + (m_fDpiY / 25.4 * m_pFun.fScaleParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteHUnit] / m_fDrawingScaleH).ToString("f1");
            }
            if (s.Length > 8)
            {
                if (ToCanvas)
                    m_pFun.TextOutA(m_MapOfBuilding.Canvas, ii, jj, s);
                jj += dd;
            }
            s = "";


            // Hours and minutes show in both dates when either period has them.
            ss = m_pFun.GetDaysString(m_iZhTimesDays);
            s1 = m_pFun.GetDateString(m_pFun.ShowHourAndMin(tTD1.ThisTD.cHour, tTD1.ThisTD.cMinute) || m_pFun.ShowHourAndMin(tTD2.ThisTD.cHour, tTD2.ThisTD.cMinute), tTD1);
            s2 = m_pFun.GetDateString(m_pFun.ShowHourAndMin(tTD1.ThisTD.cHour, tTD1.ThisTD.cMinute) || m_pFun.ShowHourAndMin(tTD2.ThisTD.cHour, tTD2.ThisTD.cMinute), tTD2);
            // The total period count is the header's TimesN − 1.
            if (m_pLineMapCfg.ThisCfg.m_bWriteTimesOnMap && m_pLineMapCfg.ThisCfg.m_bH)
                s = m_cKind + "监测从" + s1 + "(第" + tTD1.ThisTD.TimesN + "期)到" + s2 + "(第" + tTD2.ThisTD.TimesN + "期),累计" + (m_aCurrentBuilding.BuildingTimesDate.ThisTD.TimesN - 1) + "期,历时" + ss + ".";
            else if (m_pLineMapCfg.ThisCfg.m_bWriteTimesOnMap)
                s = m_cKind + "监测从" + s1 + "(第" + tTD1.ThisTD.TimesN + "期)到" + s2 + "(第" + tTD2.ThisTD.TimesN + "期),累计" + (m_aCurrentBuilding.BuildingTimesDate.ThisTD.TimesN - 1) + "期.";
            else if (m_pLineMapCfg.ThisCfg.m_bH)
                s = m_cKind + "监测历时" + ss + ".";
            if (s.Length > 8)
            {
                if (ToCanvas)
                    m_pFun.TextOutA(m_MapOfBuilding.Canvas, ii, jj, s);
                else
                    m_DXFR14Form.TextToDxf(ii, pictureBox1.Height - jj, 8, s);
                jj += dd;
            }



            //附注说明:累计斜率
            s = "";
            // Gradients print with m_fTitlEcof and the slope unit, differences with factor 1 in
            // the note unit, and speeds with m_fSpeedEcof and the speed unit.
            s1 = m_pFun.MyFloatToStr00(m_fZhMaxGradient, m_fTitlEcof, (int)m_pLineMapCfg.ThisCfg.m_iClinDot);
            s2 = m_pFun.MyFloatToStr00(m_fZhMinGradient, m_fTitlEcof, (int)m_pLineMapCfg.ThisCfg.m_iClinDot);
            if (m_pLineMapCfg.ThisCfg.m_bMaxTimeH && m_pLineMapCfg.ThisCfg.m_bLastTimesH)
                s = "累计斜率:最大" + s1 + m_fTitlUnit + "(" + m_cZhMaxGradient1 + "," + m_cZhMaxGradient2 + "),最小" + s2 + m_fTitlUnit + "(" + m_cZhMinGradient1 + "," + m_cZhMinGradient2 + ").";
            else if (m_pLineMapCfg.ThisCfg.m_bMaxTimeH)
                s = "最大累计斜率" + s1 + m_fTitlUnit + "(" + m_cZhMaxGradient1 + "," + m_cZhMaxGradient2 + ").";
            else if (m_pLineMapCfg.ThisCfg.m_bLastTimesH)
                s = "最小累计斜率" + s2 + m_fTitlUnit + "(" + m_cZhMinGradient1 + "," + m_cZhMinGradient2 + ").";
            if (s.Length > 8)
            {
                if (ToCanvas)
                    m_pFun.TextOutA(m_MapOfBuilding.Canvas, ii, jj, s);
                else
                    m_DXFR14Form.TextToDxf(ii, pictureBox1.Height - jj, 8, s);
                jj += dd;
            }

            //附注说明:累计水平位移差
            s = "";
            s1 = m_pFun.MyFloatToStr00(m_fZhMaxErrors, 1, (int)m_pLineMapCfg.ThisCfg.m_iMapNoteHDot);
            s2 = m_pFun.MyFloatToStr00(m_fZhMinErrors, 1, (int)m_pLineMapCfg.ThisCfg.m_iMapNoteHDot);


            if (m_pLineMapCfg.ThisCfg.m_bHSpeed && m_pLineMapCfg.ThisCfg.m_bMaxHSpeed)
                s = "累计" + m_cKind + "差:最大" + s1 + m_pFun.charUnit[m_pLineMapCfg.ThisCfg.m_iMapNoteHUnit] + "(" + m_cZhMaxErrors1 + "," + m_cZhMaxErrors2 + "),最小" + s2 + m_pFun.charUnit[m_pLineMapCfg.ThisCfg.m_iMapNoteHUnit] + "(" + m_cZhMinErrors1 + "," + m_cZhMinErrors2 + ").";
            else if (m_pLineMapCfg.ThisCfg.m_bHSpeed)
                s = "最大累计" + m_cKind + "差:" + s1 + m_pFun.charUnit[m_pLineMapCfg.ThisCfg.m_iMapNoteHUnit] + "(" + m_cZhMaxErrors1 + "," + m_cZhMaxErrors2 + ").";
            else if (m_pLineMapCfg.ThisCfg.m_bMaxHSpeed)
                s = "最小累计" + m_cKind + "差:" + s2 + m_pFun.charUnit[m_pLineMapCfg.ThisCfg.m_iMapNoteHUnit] + "(" + m_cZhMinErrors1 + "," + m_cZhMinErrors2 + ").";
            if (s.Length > 8)
            {
                if (ToCanvas)
                    m_pFun.TextOutA(m_MapOfBuilding.Canvas, ii, jj, s);
                else
                    m_DXFR14Form.TextToDxf(ii, pictureBox1.Height - jj, 8, s);
                jj += dd;
            }


            //附注说明:累计水平位移差速度
            s = "";
            // When no pair gave a speed, the extremes still hold their ±99999999 start values and
            // are printed as such.
            s1 = m_pFun.MyFloatToStr00(m_fZhMaxSpeed, m_fSpeedEcof, (int)m_pLineMapCfg.ThisCfg.m_iSpeedDot);
            s2 = m_pFun.MyFloatToStr00(m_fZhMinSpeed, m_fSpeedEcof, (int)m_pLineMapCfg.ThisCfg.m_iSpeedDot);
            if (m_pLineMapCfg.ThisCfg.m_bMaxTimeHSpeed && m_pLineMapCfg.ThisCfg.m_bLastTimesHSpeed)
                s = "累计" + m_cKind + "差速度:最大" + s1 + m_fSpeedUnit + "(" + m_cZhMaxSpeed1 + "," + m_cZhMaxSpeed2 + "),最小" + s2 + m_fSpeedUnit + "(" + m_cZhMinSpeed1 + "," + m_cZhMinSpeed2 + ").";
            else if (m_pLineMapCfg.ThisCfg.m_bMaxTimeHSpeed)
                s = "最大累计" + m_cKind + "差速度:" + s1 + m_fSpeedUnit + "(" + m_cZhMaxSpeed1 + "," + m_cZhMaxSpeed2 + ").";
            else if (m_pLineMapCfg.ThisCfg.m_bLastTimesHSpeed)
                s = "最小累计" + m_cKind + "差速度:" + s2 + m_fSpeedUnit + "(" + m_cZhMinSpeed1 + "," + m_cZhMinSpeed2 + ").";
            if (s.Length > 8)
            {
                if (ToCanvas)
                    m_pFun.TextOutA(m_MapOfBuilding.Canvas, ii, jj, s);
                else
                    m_DXFR14Form.TextToDxf(ii, pictureBox1.Height - jj, 8, s);
                jj += dd;
            }
        }

        /// <summary>
        /// 绘制地图附介绍:得到图名
        /// </summary>
        private void GetGradientMapName()
        {
            string s;
            // Ids below 10 name the structure with '-沉降'; other ids add the layer's name.
            if (m_cTCB.ThisData.BuildingID < 10)
                s = m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuilding.ThisData.BuildingName) + "-" + "沉降";
            else
                s = m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuilding.ThisData.BuildingName) + "-"
                + m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuildingLayer.ThisData.BuildingName);
            // Kind 11 adds the displacement type of the layer's points.
            if (m_iID == 11)
                s += "(" + m_pFun.GetWYType(0, m_pFun.GetBuildingsPointType(m_pCommonMessage.CurrentBuildingLayer)) + ")";

            TTimesDate ttd1, ttd2;
            // m_iMapNameType picks how project, structure and configured name are joined; types 0
            // to 5 are handled.
            switch (m_pLineMapCfg.ThisCfg.m_iMapNameType)
            {
                case 0:
                    m_cMapName
                     = m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "-"
                     + s + "-" + m_pFun.FromBytesToString(m_pLineMapCfg.ThisCfg.m_cMapName);
                    break;
                case 1:
                    m_cMapName
                     = "[" + m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "]-"
                       + "[" + s + "]-" + m_pFun.FromBytesToString(m_pLineMapCfg.ThisCfg.m_cMapName);
                    break;
                case 2:
                    m_cMapName = s + "-" + m_pFun.FromBytesToString(m_pLineMapCfg.ThisCfg.m_cMapName);
                    break;
                case 3:
                    m_cMapName = "[" + s + "]-" + m_pFun.FromBytesToString(m_pLineMapCfg.ThisCfg.m_cMapName);
                    break;
                case 4:
                    m_cMapName = m_pFun.FromBytesToString(m_pLineMapCfg.ThisCfg.m_cMapName);
                    break;
                case 5:
                    m_cMapName = "[" + m_pFun.FromBytesToString(m_pLineMapCfg.ThisCfg.m_cMapName) + "]";
                    break;
            }

            // The period range is appended, for example '(1-5期)' for periods 1 and 5.
            m_comboBoxItem = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
            ttd1 = (TTimesDate)m_comboBoxItem.Value;
            m_comboBoxItem = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
            ttd2 = (TTimesDate)m_comboBoxItem.Value;

            m_cMapName = m_cMapName + "(" + ttd1.ThisTD.TimesN.ToString()
                + "-" + ttd2.ThisTD.TimesN.ToString() + "期)";
        }


        /// <summary>
        /// 重计算所有的附介绍和略图绘制项目
        /// </summary>
        private void GetAutoNoteItems()
        {
            SettlementPoints pPoint, bPoint;
            TTimesDate tTD1, tTD2;
            double dbH, dbSumD, dbValue;
            double dbH1 = 0;
            double dbBakH = 0;
            int ii, bak_ii;
            PointsDataDetail Data = new PointsDataDetail();
            // Extremes start at ±99999999, so the first pair with values sets them.
            m_fZhMaxGradient = -99999999.0;
            m_fZhMinGradient = 99999999.0;
            m_fZhMaxErrors = -99999999.0;
            m_fZhMinErrors = 99999999.0;
            m_fZhMaxSpeed = -99999999.0;
            m_fZhMinSpeed = 99999999.0;



            m_comboBoxItem = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
            tTD1 = (TTimesDate)m_comboBoxItem.Value;
            m_comboBoxItem = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
            tTD2 = (TTimesDate)m_comboBoxItem.Value;
            m_LastTD = tTD2;
            m_iZhTimesDays = m_pFun.TwoDays(true,
                tTD2.ThisTD.Year, tTD2.ThisTD.Month, tTD2.ThisTD.Day, tTD2.ThisTD.cHour, tTD2.ThisTD.cMinute,
                tTD1.ThisTD.Year, tTD1.ThisTD.Month, tTD1.ThisTD.Day, tTD1.ThisTD.cHour, tTD1.ThisTD.cMinute);

            // pPoint trails bPoint. On the first pass both are the first point, giving distance 0,
            // and bak_ii 0 keeps that pass out of the extremes.
            bak_ii = ii = 0; dbSumD = 0.0; dbBakH = 0.0;
            bPoint = OrderedSP.Next;
            pPoint = bPoint;
            for (; bPoint != null; bPoint = bPoint.Next)
            {
                // dbH is the squared distance; its root adds to dbSumD and divides the gradient
                // below.
                dbH = (bPoint.ThisData.x - pPoint.ThisData.x) *
                    (bPoint.ThisData.x - pPoint.ThisData.x) +
                    (bPoint.ThisData.y - pPoint.ThisData.y) *
                    (bPoint.ThisData.y - pPoint.ThisData.y);
                dbSumD += Math.Sqrt(dbH);

                // Values use the form's kind through GetHOfTwoDay above and are converted to note
                // units.
                GetHOfTwoDay(bPoint, Data, tTD1, tTD2, m_pLineMapCfg.ThisCfg.m_cPointType);
                if (Math.Abs(Data.ThisData.fTotalS) < 99999999.0000)
                {
                    dbH1 = m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteHUnit] * Data.ThisData.fTotalS / 1000.00;
                    ii = 1;
                    // Only pairs where both points have a value count; a point without one sets ii
                    // to 0, so the pair after it is skipped too.
                    if (bak_ii != 0)
                    {
                        dbValue = 0.0;
                        // Gradient in ‰ as in DrawingGradientLine, but 0 when the squared distance
                        // is 0.001 or less, that is for points under about 0.032 m apart.
                        if (dbH > 0.001) dbValue = 1000.00 * Math.Abs(dbBakH - dbH1) / m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteHUnit] / Math.Sqrt(dbH);
                        if (dbValue > m_fZhMaxGradient)
                        {
                            m_cZhMaxGradient1 = m_pFun.FromBytesToString(pPoint.ThisData.PointsName1); m_cZhMaxGradient2 = m_pFun.FromBytesToString(bPoint.ThisData.PointsName1); m_fZhMaxGradient = dbValue;
                        }
                        if (dbValue < m_fZhMinGradient)
                        {
                            m_cZhMinGradient1 = m_pFun.FromBytesToString(pPoint.ThisData.PointsName1); m_cZhMinGradient2 = m_pFun.FromBytesToString(bPoint.ThisData.PointsName1); m_fZhMinGradient = dbValue;
                        }
                        dbValue = Math.Abs(dbBakH - dbH1);
                        if (dbValue > m_fZhMaxErrors)
                        {
                            m_cZhMaxErrors1 = m_pFun.FromBytesToString(pPoint.ThisData.PointsName1); m_cZhMaxErrors2 = m_pFun.FromBytesToString(bPoint.ThisData.PointsName1); m_fZhMaxErrors = dbValue;
                        }
                        if (dbValue < m_fZhMinErrors)
                        {
                            m_cZhMinErrors1 = m_pFun.FromBytesToString(pPoint.ThisData.PointsName1); m_cZhMinErrors2 = m_pFun.FromBytesToString(bPoint.ThisData.PointsName1); m_fZhMinErrors = dbValue;
                        }
                        // A span of 0 days or less shows a message for every pair and counts the
                        // speed as −99.99.
                        if (m_iZhTimesDays <= 0)
                        {
                            MessageBox.Show("累计天数太小!"); dbValue = -99.99;
                        }
                        else dbValue = Math.Abs(dbBakH - dbH1) / m_iZhTimesDays;
                        if (dbValue > m_fZhMaxSpeed)
                        {
                            m_cZhMaxSpeed1 = m_pFun.FromBytesToString(pPoint.ThisData.PointsName1); m_cZhMaxSpeed2 = m_pFun.FromBytesToString(bPoint.ThisData.PointsName1); m_fZhMaxSpeed = dbValue;
                        }
                        if (dbValue < m_fZhMinSpeed)
                        {
                            m_cZhMinSpeed1 = m_pFun.FromBytesToString(pPoint.ThisData.PointsName1); m_cZhMinSpeed2 = m_pFun.FromBytesToString(bPoint.ThisData.PointsName1); m_fZhMinSpeed = dbValue;
                        }
                    }
                }
                else ii = 0;
                // dbBakH keeps the last value read, even past a point without one; bak_ii decides
                // whether it is used.
                dbBakH = dbH1; bak_ii = ii; pPoint = bPoint;
            }
        }


        /// <summary>
        /// 绘制地图
        /// </summary>
        private void DrawingMap(bool ToCanvas)
        {
            // Copies the layout into m_MapOfBuilding for the shared drawing routines; the sketch's
            // inner box is inset 8 pixels on the left and 7 at the bottom from the form's.
            m_MapOfBuilding.fMapScale = m_fDrawingScaleD;
            m_MapOfBuilding.iHeight = pictureBox1.Height;
            m_MapOfBuilding.DXFR14Form = m_DXFR14Form;
            m_MapOfBuilding.iInnerLeft = m_iInnerLeft + 8; m_MapOfBuilding.iInnerRight = m_iInnerRight;
            m_MapOfBuilding.iInnerTop = m_iInnerTop; m_MapOfBuilding.iInnerBottom = m_iInnerBottom - 7;
            m_MapOfBuilding.iMapInnerLeft = m_iMapInnerLeft + 8; m_MapOfBuilding.iMapInnerRight = m_iMapInnerRight;
            m_MapOfBuilding.iMapInnerTop = m_iMapInnerTop; m_MapOfBuilding.iMapInnerBottom = m_iMapInnerBottom - 7;
            // The pan offsets go along as the scroll positions.
            m_MapOfBuilding.iHorzScrollBarPosition = m_iDx; m_MapOfBuilding.iVertScrollBarPosition = m_iDy;
            // The frame is drawn around the whole map size with the configured outline width.
            if (m_pLineMapCfg.ThisCfg.m_bOutLine)
            {
                m_pFun.m_pen.Color = System.Drawing.Color.Black;
                m_pFun.DrawingMapBorder(ToCanvas,
                    m_pCommonMessage.iMapWidth, m_pCommonMessage.iMapHeight, m_iDx, m_iDy, (int)m_pLineMapCfg.ThisCfg.m_iOutLineWidth,
                    m_DXFR14Form, m_MapOfBuilding.Canvas, m_MapOfBuilding.iHeight,
                    7);
            }
            // Pen width is 2 for the structure border and goes back to 1 afterwards.
            m_pFun.m_pen.Width = 2;
            m_pFun.DrawingTheBorderOfBuilding(ToCanvas, m_MapOfBuilding);
            m_pFun.m_pen.Width = 1;
            // Sketch point marks use the loads line colour and the configured mark size, the same
            // as the base marks in DrawingGradientLine.
            m_MapOfBuilding.CurveMapCfg.ThisCfg.m_cPointsMarkColor = m_pLineMapCfg.ThisCfg.m_cLoadsLineColor;
            m_MapOfBuilding.CurveMapCfg.ThisCfg.m_iPointsMarkSize = m_pLineMapCfg.ThisCfg.m_iPointMarksSize;
            m_pFun.DrawingSettlementNameAndMarks(ToCanvas, m_MapOfBuilding, m_MapOfBuilding.pTriangleNetOfBuilding, null);

            //绘制坐标指向
            m_pCurveMapCfg.ThisCfg.m_bYMark = m_pLineMapCfg.ThisCfg.m_bYMark;
            m_pCurveMapCfg.ThisCfg.m_iYMarkLineWidth = m_pLineMapCfg.ThisCfg.m_iPartLineType;
            // The coordinate direction mark sits 40 pixels left of the map's right edge and 30
            // below its top, and moves with the pan.
            if (m_pLineMapCfg.ThisCfg.m_bYMark)
                m_pFun.DrawingCoordDirectionMark(ToCanvas,
                    m_pCommonMessage.iMapWidth - m_iDx - 40, 30 - m_iDy, true, m_MapOfBuilding);

            m_pFun.m_pen.Color = System.Drawing.Color.Black;
        }
        /// <summary>
        /// 设置地图边距
        /// </summary>
        private void SetMapForm()
        {
            // Margins come first, because the inner box starts at them.
            m_pCommonMessage.iCurrentMapType = 8;
            SetMapParameters();

            // Example: top margin 50, outline 2 and an extent 40 m high at 5 pixels per metre give
            // top 51 and bottom 51 + 200 + 15 = 266.
            m_iMapInnerTop = (int)(m_pCommonMessage.fTopMargin + m_pLineMapCfg.ThisCfg.m_iOutLineWidth/2);
            m_iMapInnerBottom = (int)(m_iMapInnerTop + m_fDrawingScaleD * (m_fMaxMapY - m_fMinMapY) + 15);
            m_iMapInnerLeft = (int)(m_pCommonMessage.fLeftMargin + m_pLineMapCfg.ThisCfg.m_iOutLineWidth/2);
            m_iMapInnerRight = (int)(m_iMapInnerLeft + m_fDrawingScaleD * (m_fMaxMapX - m_fMinMapX) + 15);

            m_pCommonMessage.fMapScale = m_fDrawingScaleD;
            // FromScaleSetSize gets the scale through the shared message object, along with the
            // margins just set.
            m_pFun.FromScaleSetSize(m_pCommonMessage);
        }
        /// <summary>
        /// 设置地图边距:根据比例尺设置
        /// </summary>
        private void GetMapScale()
        {
            // The configured map size in millimetres becomes pixels as DPI × mm / 25.4, with DpiX
            // for both. Example: 200 mm at 96 DPI gives 755.
            m_pCommonMessage.iMapWidth = ((int)(m_fDpiX * m_pLineMapCfg.ThisCfg.m_iMapWidth / 25.4));
            m_pCommonMessage.iMapHeight =((int)( m_fDpiX * m_pLineMapCfg.ThisCfg.m_iMapHeight / 25.4));
            SetMapParameters();


            // FromSizeSetScale gets mode 0 when the extent is taller than wide and 1 otherwise;
            // the fitted scale is read back from fMapScale.
            if (m_pCommonMessage.fMaxMapWidth < m_pCommonMessage.fMaxMapHeight)
                m_pFun.FromSizeSetScale(m_pCommonMessage, 0);
            else
                m_pFun.FromSizeSetScale(m_pCommonMessage, 1);
            m_fDrawingScaleD = m_pCommonMessage.fMapScale;
        }

        /// <summary>
        /// 设置比例尺
        /// </summary>
        private void SetMapParameters()
        {
            // ii counts note lines: 1 for the units plus one per note group with any flag on.
            // Example: note height 12, outline 2 and three lines give a bottom margin of 48 + 10.8
            // + 2 = 60.8.
            int ii = 1;

            if (m_pLineMapCfg.ThisCfg.m_bOutPutTimeScale || m_pLineMapCfg.ThisCfg.m_bOutPutHScale)
                ii++;
            if (m_pLineMapCfg.ThisCfg.m_bWriteTimesOnMap || m_pLineMapCfg.ThisCfg.m_bH)
                ii++;
            if (m_pLineMapCfg.ThisCfg.m_bMaxTimeH || m_pLineMapCfg.ThisCfg.m_bLastTimesH)
                ii++;
            if (m_pLineMapCfg.ThisCfg.m_bHSpeed || m_pLineMapCfg.ThisCfg.m_bMaxHSpeed)
                ii++;
            if (m_pLineMapCfg.ThisCfg.m_bMaxTimeHSpeed || m_pLineMapCfg.ThisCfg.m_bLastTimesHSpeed)
                ii++;

            // Top room is two title heights and one note height, plus the outline.
            m_pCommonMessage.fTopMargin = 2 * m_iNameFontHeight + m_iNoteFontHeight + m_pLineMapCfg.ThisCfg.m_iOutLineWidth;
            m_pCommonMessage.fBottomMargin = m_iNoteFontHeight * (ii + 1) + m_iNoteFontHeight * 0.3 * ii + m_pLineMapCfg.ThisCfg.m_iOutLineWidth;

            // Left and right margins are the width of (int)(m_fMaxH × 100000) as text plus the
            // outline, so they follow the largest value of the previous draw.
            m_pCommonMessage.fLeftMargin =(int)(m_pFun.TextSize(m_MapOfBuilding.Canvas, ((int)(m_fMaxH * 100000)).ToString(), 0) / m_MapOfBuilding.fCofForPrinter + m_pLineMapCfg.ThisCfg.m_iOutLineWidth);
            m_pCommonMessage.fRightMargin = m_pCommonMessage.fLeftMargin;

            // The extent sizes feed FromSizeSetScale in GetMapScale.
            m_pCommonMessage.fMaxMapWidth = m_fMaxMapX - m_fMinMapX;
            m_pCommonMessage.fMaxMapHeight = m_fMaxMapY - m_fMinMapY;

            m_pCommonMessage.fMaxH = 0.0;
            m_pCommonMessage.fMinH = 0.0;

        }
        /// <summary>
        /// 排序沉降点
        /// </summary>
        private bool GetSelectedPointsOrder()
        {
            // The order comes from comboBox3's text; SetPointsOrderID's result goes into
            // m_iPointNums, which the period-box handlers require to be 2 or more.
            OrderedSP = m_pFun.GetPointsOrderFromString(true, comboBox3.Text.Trim(), true, m_aCurrentBuilding, m_pLineMapCfg);
            m_iPointNums = m_pFun.SetPointsOrderID(OrderedSP, m_iID, m_pFun.GetBuildingsPointType(m_aCurrentBuilding));
            if (OrderedSP.Next == null) return false; else
                return true;
        }
        /// <summary>
        /// 排序测点
        /// </summary>
        private bool GetPointsOrder()
        {
            TDraftMapForm thisDraftMap = null; ;
            // With m_bLoadsLine on, a TDraftMapForm is shown and refreshed so its MapOfBHeader
            // list can be ordered, and is then disposed.
            if (m_pLineMapCfg.ThisCfg.m_bLoadsLine)
            {
                thisDraftMap = new TDraftMapForm(m_pLineMapCfg);
                thisDraftMap.OrderedSP = null;
                thisDraftMap.CurrentProject = m_cCurrentProject;
                thisDraftMap.CurrentBuilding = m_aCurrentBuilding;
                thisDraftMap.Show(); thisDraftMap.pictureBox1.Refresh();
                OrderedSP = m_pFun.GetPointsOrder(true, 0, 0, true, thisDraftMap.MapOfBHeader.Next, m_pLineMapCfg.ThisCfg.PointsID);
                m_pFun.SetPointsOrderID(OrderedSP, 11, 1);
                thisDraftMap.Dispose();
            }
            else
            {

                // Otherwise the list is a bare header node.
                OrderedSP = new SettlementPoints(11, 1);
                OrderedSP.Next = null;
            }
            // An empty list is built from the structure's tree children that are checked (Checked
            // == 7), in tree order.
            if (OrderedSP.Next == null)
            {
                SettlementPoints pPoint, aPoint; ;
                pPoint = OrderedSP;
                TreeNode cTNode = m_pFun.GetTCBNode(m_pCommonMessage.CurrentBuildingNode, m_pCommonMessage.CurrentBuildingLayerNode);

                cTNode = cTNode.FirstNode;
                for (; cTNode != null; cTNode = cTNode.NextNode)
                {
                    aPoint = (SettlementPoints)cTNode.Tag;
                    if (aPoint.ThisData.Checked == 7)
                    {
                        pPoint.Next = new SettlementPoints(11, 1);
                        pPoint = pPoint.Next;
                        m_pFun.CopyBytesToBytes(aPoint.ThisData.PointsName1, pPoint.ThisData.PointsName1);
                        m_pFun.CopyBytesToBytes(aPoint.ThisData.PointsName2, pPoint.ThisData.PointsName2);
                        pPoint.ThisData.x = aPoint.ThisData.x;
                        pPoint.ThisData.y = aPoint.ThisData.y;
                        pPoint.ThisData.MeasureNumber = aPoint.ThisData.MeasureNumber;
                        pPoint.ThisData.PointsID = aPoint.ThisData.PointsID;
                        pPoint.ThisData.PointsType = aPoint.ThisData.PointsType;
                        pPoint.PNext = aPoint.PNext;
                        pPoint.ThisData.PointsType = aPoint.ThisData.PointsType;
                        pPoint.ThisData.fData = aPoint.ThisData.fData;
                        pPoint.Next = null;
                    }
                }
                // If no point is checked, the sequence stays empty.
                aPoint = OrderedSP.Next;
                if (aPoint == null) return true;
                // The first point is appended once more, so the sequence closes on itself.
                // Example: A, B and C checked give A, B, C, A.
                pPoint.Next = new SettlementPoints(11,
                   1);
                pPoint = pPoint.Next;
                m_pFun.CopyBytesToBytes(aPoint.ThisData.PointsName1, pPoint.ThisData.PointsName1);
                m_pFun.CopyBytesToBytes(aPoint.ThisData.PointsName2, pPoint.ThisData.PointsName2);
                pPoint.ThisData.x = aPoint.ThisData.x;
                pPoint.ThisData.y = aPoint.ThisData.y;
                pPoint.ThisData.MeasureNumber = aPoint.ThisData.MeasureNumber;
                pPoint.ThisData.PointsID = aPoint.ThisData.PointsID;
                pPoint.PNext = aPoint.PNext;
                pPoint.ThisData.PointsType = aPoint.ThisData.PointsType;
                pPoint.ThisData.fData = aPoint.ThisData.fData;
                pPoint.Next = null;
            }
            return true;
        }
        /// <summary>
        /// 获取最大x,y和Y0,X0
        /// </summary>
        private void GetMaxMinXY()
        {
            // The map's extent, widened by the previous paint's tips, becomes this paint's layout
            // extent and the start of the next one.
            m_fMinMapX = m_fNextMinMapX = m_MapOfBuilding.fMinMapX;
            m_fMaxMapX = m_fNextMaxMapX = m_MapOfBuilding.fMaxMapX;
            m_fMinMapY = m_fNextMinMapY = m_MapOfBuilding.fMinMapY;
            m_fMaxMapY = m_fNextMaxMapY = m_MapOfBuilding.fMaxMapY;
            m_fY0 = m_MapOfBuilding.fY0;
            m_fX0 = m_MapOfBuilding.fX0;
        }
        /// <summary>
        /// 得到绘图的单位系数等
        /// </summary>
        private void GetNoteUnit()
        {
            // ED is a one-slot array that the helpers fill with the conversion factor for their
            // unit.
            double[] ED = new double[1];
            
            m_cHUnit = m_cKind + "(" + m_pFun.charUnit[m_pLineMapCfg.ThisCfg.m_iMapNoteHUnit] + ")";
            m_cDUnit = "距离(" + m_pFun.charUnit[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] + ")";
            m_fSpeedUnit = m_pFun.GetSpeedUnit(
                m_pLineMapCfg.ThisCfg.m_iSpeedUnit,
                m_pLineMapCfg.ThisCfg.m_iMapNoteHUnit, ED);
            m_fSpeedEcof = ED[0];
            m_fTitlUnit = m_pFun.GetTitlUnit(
                m_pLineMapCfg.ThisCfg.m_iClinUnit, ED);
            m_fTitlEcof = ED[0];
        }
        /// <summary>
        /// 得到绘图的文字高度
        /// </summary>
        private void GetNoteHeight()
        {

            m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cNameFontName, (int)m_pLineMapCfg.ThisCfg.m_iNameFontSize);
            // Heights are the height of 'H' in each font, in layout pixels after dividing by
            // fCofForPrinter; the note height is also handed to m_MapOfBuilding.
            m_iNameFontHeight = (int)(Math.Abs(m_pFun.TextSize(m_MapOfBuilding.Canvas, "H", 1)) / m_MapOfBuilding.fCofForPrinter);

            m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cOtherFontName, (int)m_pLineMapCfg.ThisCfg.m_iOtherFontSize);
            m_iNoteFontHeight = (int)(Math.Abs(m_pFun.TextSize(m_MapOfBuilding.Canvas, "H", 1)) / m_MapOfBuilding.fCofForPrinter);
            m_MapOfBuilding.iNoteFontHeight = m_iNoteFontHeight;
        }
        /// <summary>
        /// 计算最大水平位移
        /// </summary>
        private void GetMaxMinHD()
        {
            SettlementPoints pPoint, bPoint;
            TTimesDate tTD1, tTD2;
            PointsDataDetail Data = new PointsDataDetail();

            double H;

            // Gives the range of note values over the ordered points and m_fMaxD, the summed
            // distance along the sequence.
            m_fMinH = 99999999.0;
            m_fMaxH = -99999999.0;
            m_fMaxD = 0.0;
            m_comboBoxItem = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
            tTD1 = (TTimesDate)m_comboBoxItem.Value;
            m_comboBoxItem = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
            tTD2 = (TTimesDate)m_comboBoxItem.Value;
            bPoint = OrderedSP.Next;
            pPoint = bPoint;
            for (; bPoint != null; bPoint = bPoint.Next)
            {

                m_pFun.GetHOfTwoDay(bPoint, Data, m_aCurrentBuilding.BuildingTimesDate, tTD1, tTD2, 0, 0, false, 0, 0, false, m_pLineMapCfg.ThisCfg.m_cPointType);
                if (Math.Abs(Data.ThisData.fTotalS) < 99999999.0000)
                {
                    Data.ThisData.fTotalS = m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteHUnit] * Data.ThisData.fTotalS / 1000.00;

                    if (Data.ThisData.fTotalS > m_fMaxH)
                        m_fMaxH = Data.ThisData.fTotalS;
                    if (Data.ThisData.fTotalS < m_fMinH)
                        m_fMinH = Data.ThisData.fTotalS;
                }

                H = (bPoint.ThisData.x - pPoint.ThisData.x) *
                    (bPoint.ThisData.x - pPoint.ThisData.x) +
                    (bPoint.ThisData.y - pPoint.ThisData.y) *
                    (bPoint.ThisData.y - pPoint.ThisData.y);
                m_fMaxD = m_fMaxD + Math.Sqrt(H);
                pPoint = bPoint;
            }
            // An m_fMaxH below 0.001 is raised to 1.
            if (m_fMaxH < 0.001)
                m_fMaxH = 1;
        }


        #region 鼠标事件
        /// <summary>
        /// 自定义鼠标滚动事件:放大或缩小比例尺
        /// </summary>
        private void pictureBox1_MouseWheel(
           object sender, MouseEventArgs e)
        {

            // The wheel delta goes in as the zoom amount.
            MouseDownAndDrag(2, 0, e.Delta);
        }
        /// <summary>
        /// Map的鼠标的拖动事件
        /// </summary>
        /// <param name="MoveOrZoom">type : 1点=2放大或缩小</param>
        /// <param name="dx">伸展：x</param>
        /// <param name="dy">            :y:Zoom</param>
        private void MouseDownAndDrag(int MoveOrZoom, int dx, int dy)
        {
            switch (MoveOrZoom)
            {
                case 1://伸展
                    // Pan offsets are subtracted in the layout, so dragging 10 pixels right lowers
                    // m_iDx by 10 and moves the map 10 pixels right.
                    m_iDx = m_iDx - dx; m_iDy = m_iDy - dy;
                    break;
                case 2://放大缩小
                    // Past the maximum map size only zooming out is allowed, below the minimum
                    // only zooming in.
                    if (m_pCommonMessage.iMapWidth > m_pFun.m_iMaxMapSize || m_pCommonMessage.iMapHeight > m_pFun.m_iMaxMapSize)
                        dy = Math.Abs(dy);
                    else if (m_pCommonMessage.iMapWidth < m_pFun.m_iMinMapSize || m_pCommonMessage.iMapHeight < m_pFun.m_iMinMapSize)
                        dy = -Math.Abs(dy);
                    double dbH = m_fDrawingScaleD;
                    // Example: a wheel delta of 120 multiplies the scale by 0.85 and −120 by 1.15;
                    // the result is kept at or above m_fMinMapScale.
                    m_fDrawingScaleD = m_fDrawingScaleD - (double)dy / 800 * m_fDrawingScaleD;
                    if (m_fDrawingScaleD < m_pFun.m_fMinMapScale)
                        m_fDrawingScaleD = m_pFun.m_fMinMapScale;

                    // The offset scale changes by the same ratio as the sketch scale.
                    dbH = m_fDrawingScaleD / dbH;
                    m_fDrawingScaleH = m_fDrawingScaleH * dbH;

                    break;
            }
            // The repaint wipes the hover box, so its corners are forgotten.
            m_iPerX1 = 0;
            m_iPerX2 = 0;
            m_iPerY1 = 0;
            m_iPerY2 = 0;
            // m_bReset false makes the paint reuse cached values and only relay out.
            m_bReset = false;
            pictureBox1.Refresh();
        }
        #endregion

        /// <summary>
        /// 修改组合框1状态
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Nothing happens with two periods or fewer, or with fewer than two ordered points;
            // during the first load m_iPointNums is still 0, so the refill in pictureBox1_Paint
            // passes through quietly.
            if (TimesDate.ThisTD.TimesN <= 2) return;
            if (m_iPointNums < 2) return;
            // A start not before the end falls back to the first period; setting SelectedIndex
            // raises this handler again, which then goes on.
            if (comboBox1.SelectedIndex > comboBox2.SelectedIndex - 1)
                comboBox1.SelectedIndex = 0;
           
            // The 1-based start is saved in the config, and the project marked unsaved, only when
            // it changed.
            if (m_pLineMapCfg.ThisCfg.m_iFromTime != (comboBox1.SelectedIndex + 1))
            {
                m_pLineMapCfg.ThisCfg.m_iFromTime = comboBox1.SelectedIndex + 1;
                m_cSTPjsData.bSTDataSaved = false;
            }
            // Dropping the segment list clears the per-segment toggles; m_bReset makes the next
            // paint read values for the new range.
            m_pGandLine = null;
            m_iPerX1 = 0;
            m_iPerX2 = 0;
            m_iPerY1 = 0;
            m_iPerY2 = 0;
            m_bReset = true;
            pictureBox1.Invalidate();
        }
        /// <summary>
        /// 修改组合框2状态
        /// </summary>
        private void comboBox2_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (TimesDate.ThisTD.TimesN <= 2) return;
            if (m_iPointNums < 2) return;
            
            // An end not after the start jumps to the last period.
            if (comboBox2.SelectedIndex < comboBox1.SelectedIndex + 1)
                comboBox2.SelectedIndex = comboBox2.Items.Count - 1;

            m_pGandLine = null;
            m_iPerX1 = 0;
            m_iPerX2 = 0;
            m_iPerY1 = 0;
            m_iPerY2 = 0;
            m_bReset = true;
            pictureBox1.Invalidate();
        }
        /// <summary>
        /// 鼠标按下
        /// 当鼠标按住左键，在pictureBox上移动，实现pictureBox的矩形框拖动和放缩变化
        /// </summary>
        private void pictureBox1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Focus lets the picture receive wheel events.
            if (!pictureBox1.Focused)
                pictureBox1.Focus();
            if (e.Button == MouseButtons.Left)
            {
                // Moves under 2 pixels in both directions are ignored.
                if (Math.Abs(e.X - m_iMouseX) < 2 && Math.Abs(e.Y - m_iMouseY) < 2) return;
                MouseDownAndDrag(1, e.X - m_iMouseX, e.Y - m_iMouseY);
                m_iMouseX = e.X;
                m_iMouseY = e.Y;
            }
            else
            {
                // Without the left button, the position is kept for the menu handlers and used to
                // catch a segment.
                m_iMouseX = e.X; m_iMouseY = e.Y;
                if (m_pGandLine != null)
                    CatchLines(e.X, e.Y);
                if (m_cDraftMapForm != null)
                    GetCurrentForDraftMap(e.X, e.Y);
            }
        }

        private void GetCurrentForDraftMap(int x, int y)
        {
            // Sends the caught segment's two point names to the draft map, or empty names when
            // none is caught, and repaints the draft map.
            if (m_pCatchedLine != null)
            {
                SettlementPoints pPoint;
                SettlementPoints pPoint1 = null, pPoint2 = null;
                // Points are found by name in OrderedSP; the closing copy of the first point has
                // the same name, so either match gives the same name.
                pPoint = OrderedSP.Next;
                for (; pPoint != null; pPoint = pPoint.Next)
                {
                    if (m_pFun.FromBytesToString(pPoint.ThisData.PointsName1) == m_pCatchedLine.sp1)
                        pPoint1 = pPoint;
                    if (m_pFun.FromBytesToString(pPoint.ThisData.PointsName1) == m_pCatchedLine.sp2)
                        pPoint2 = pPoint;
                }
                m_cDraftMapForm.cpName1 = m_pFun.FromBytesToString(pPoint1.ThisData.PointsName1);
                m_cDraftMapForm.cpName2 = m_pFun.FromBytesToString(pPoint2.ThisData.PointsName1);
            }
            else
            {
                m_cDraftMapForm.cpName1 = "";
                m_cDraftMapForm.cpName2 = "";
            }
            m_cDraftMapForm.pictureBox1.Refresh();
        }

        #region pictureBox1的菜单项

        private void CatchLines(int x, int y)
        {

            // Hit-tests the mouse against each segment's tip-to-tip box and marks the first hit
            // with a red box and line drawn reversibly.
            m_pCatchedLine = null;
            int i1, i2, j1, j2;
            GandLine pGd;

            for (pGd = m_pGandLine.Next; pGd != null; pGd = pGd.Next)
            {
                // After ordering, i1 and j1 hold the larger ends.
                if (pGd.i1 > pGd.i2)//水平
                {
                    i1 = pGd.i1; i2 = pGd.i2;
                }
                else
                {
                    i2 = pGd.i1; i1 = pGd.i2;
                }
                if (pGd.j1 > pGd.j2)//水平
                {
                    j1 = pGd.j1; j2 = pGd.j2;
                }
                else
                {
                    j2 = pGd.j1; j1 = pGd.j2;
                }
                // Boxes narrower than 40 pixels grow by 20 on each side. Example: ends at x 100
                // and 103 give the range 80 to 123.
                if (i1 - i2 < 40)
                {
                    i1 += 20; i2 -= 20;
                }
                if (j1 - j2 < 40)
                {
                    j1 += 20; j2 -= 20;
                }
                // The comparisons are strict, so a mouse on the box edge misses.
                if (x < i1 && x > i2 && y > j2 && y < j1)
                {
                    m_pCatchedLine = pGd;
                    break;
                }
            }
            if (m_pCatchedLine != null)
            {
                // Reversible lines undo themselves when drawn twice, so the old box and line are
                // drawn again to erase them before the new ones; all-zero corners mean nothing is
                // on screen.
                if (m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2 != 0)
                {
                    RV_MoveTo(m_iPerX1, m_iPerY1);
                    RV_LineTo(m_iPerX2, m_iPerY1);
                    RV_LineTo(m_iPerX2, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY1);
                    RV_MoveTo(m_ii1, m_ij1);
                    RV_LineTo(m_ii2, m_ij2);
                }
                m_ii1 = m_pCatchedLine.i1; m_ij1 = m_pCatchedLine.j1; m_ii2 = m_pCatchedLine.i2; m_ij2 = m_pCatchedLine.j2;
                // The box is 35 pixels wide and one note height tall, placed at the mouse.
                m_iPerX1 = x; m_iPerX2 = x + 35; m_iPerY1 = y; m_iPerY2 = y + m_iNoteFontHeight;
                RV_MoveTo(m_iPerX1, m_iPerY1);
                RV_LineTo(m_iPerX2, m_iPerY1);
                RV_LineTo(m_iPerX2, m_iPerY2);
                RV_LineTo(m_iPerX1, m_iPerY2);
                RV_LineTo(m_iPerX1, m_iPerY1);
                RV_MoveTo(m_ii1, m_ij1);
                RV_LineTo(m_ii2, m_ij2);
            }
            else
            {
                // With nothing caught, the old marks are erased and the corners zeroed.
                if (m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2 != 0)
                {
                    RV_MoveTo(m_iPerX1, m_iPerY1);
                    RV_LineTo(m_iPerX2, m_iPerY1);
                    RV_LineTo(m_iPerX2, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY1);
                    RV_MoveTo(m_ii1, m_ij1);
                    RV_LineTo(m_ii2, m_ij2);
                }
                m_iPerX1 = 0; m_iPerX2 = 0; m_iPerY1 = 0; m_iPerY2 = 0;
            }
        }

        private void RV_MoveTo(double x, double y)
        {
            // Client coordinates go through RV_Point and then to screen coordinates, which
            // ControlPaint.DrawReversibleLine takes.
            m_p1 = m_pFun.RV_Point(x, y, pictureBox1.ClientRectangle);
            m_p1 = pictureBox1.PointToScreen(m_p1);
        }
        private void RV_LineTo(double x, double y)
        {
            m_p2 = m_pFun.RV_Point(x, y, pictureBox1.ClientRectangle);
            m_p2 = pictureBox1.PointToScreen(m_p2);
            // Draws the line reversibly in red and continues from its end.
            ControlPaint.DrawReversibleLine(m_p1, m_p2, Color.Red);
            m_p1 = m_p2;
        }

        private void pictureBox1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Start of a drag.
            m_iMouseX = e.X; m_iMouseY = e.Y;
        }

        /// <summary>
        /// 刷新地图
        /// </summary>
        private void MapRefresh_Click(object sender, System.EventArgs e)
        {
            // Forces a full reload on the next paint and resets the pan.
            m_bHaveLoadedDate = false;
            m_iDx = 0;
            m_iDy = 0;
            pictureBox1.Refresh();
        }


        /// <summary>
        /// 设置地图比例尺
        /// </summary>
        private void SetMapScale_Click(object sender, System.EventArgs e)
        {
            // The dialog gets both scales and the note unit's scale factor through the shared
            // message object and writes them back there; they are read back only on OK.
            m_pCommonMessage.fMapScale = m_fDrawingScaleD;
            m_pCommonMessage.fHScale = m_fDrawingScaleH;
            m_pCommonMessage.fScaleParameterH = m_pFun.fScaleParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteHUnit];
            m_pCommonMessage.bLoadsLine = false;
            TAdjustMapSizeForm cAdjustMapSizeForm = new
           TAdjustMapSizeForm(m_cMapName, m_cKind, 8, null, m_pCommonMessage, m_fDpiX, m_fDpiY);
            cAdjustMapSizeForm.m_pLineMapCfg = m_pLineMapCfg;
            if (cAdjustMapSizeForm.ShowDialog() == DialogResult.OK)
            {
                m_fDrawingScaleD = m_pCommonMessage.fMapScale;
                m_fDrawingScaleH = m_pCommonMessage.fHScale;
                pictureBox1.Refresh();
            }
            cAdjustMapSizeForm.Dispose();
        }
        /// <summary>
        /// 显示略图
        /// </summary>
        private void DisplayMap_Click(object sender, System.EventArgs e)
        {
            // The draft map is made once and gets a copy of the ordered list; the timer polls for
            // its close request.
            if (m_cDraftMapForm == null)
            {
                m_cDraftMapForm = new TDraftMapForm(m_pLineMapCfg);
                m_cDraftMapForm.Text = this.DisplayMap.Text + ":" + this.Text;
                m_cDraftMapForm.OrderedSP = m_pFun.CopyOrderedSP(OrderedSP);
                m_cDraftMapForm.CurrentProject = m_cCurrentProject;
                m_cDraftMapForm.CurrentBuilding = m_aCurrentBuilding;
            }
            m_cDraftMapForm.Show();
            this.timer1.Enabled = true;
        }
        /// <summary>
        /// 绘制测点之间的距离:开关
        /// </summary>
        private void DrawingSize_Click(object sender, System.EventArgs e)
        {
            this.DrawingSize.Checked = !this.DrawingSize.Checked;
            // The state is kept in the config's m_bPartLine, which the menu's Opening reads back.
            m_pLineMapCfg.ThisCfg.m_bPartLine = this.DrawingSize.Checked;
            pictureBox1.Refresh();
        }
        /// <summary>
        /// 标注斜率
        /// </summary>
        private void MarkGradient_Click(object sender, System.EventArgs e)
        {
            // Acts on the segment caught by the last hover; switching the note on puts it at the
            // last recorded mouse position.
            if (m_pCatchedLine != null)
            {
                m_pCatchedLine.DrawingG = !m_pCatchedLine.DrawingG;
                if (m_pCatchedLine.DrawingG)
                {
                    // Pixel to sketch coordinates, the inverse of the placement in
                    // DrawingGradientLine. Example: mouse x 160, m_iInnerLeft 60, scale 5 and
                    // m_fMinMapX 10 give gx 30.
                    m_pCatchedLine.gx = (m_iMouseX - m_iInnerLeft) / m_fDrawingScaleD + m_fMinMapX;
                    m_pCatchedLine.gy = (m_iInnerBottom - m_iMouseY) / m_fDrawingScaleD + m_fMinMapY;
                }
                pictureBox1.Refresh();
            }
        }
        /// <summary>
        /// 标注水平位移差
        /// </summary>
        private void MarkPointsError_Click(object sender, System.EventArgs e)
        {
            if (m_pCatchedLine != null)
            {
                // Same as the gradient note, for the difference note at ex, ey.
                m_pCatchedLine.DrawingE = !m_pCatchedLine.DrawingE;
                if (m_pCatchedLine.DrawingE)
                {
                    m_pCatchedLine.ex = (m_iMouseX - m_iInnerLeft) / m_fDrawingScaleD + m_fMinMapX;
                    m_pCatchedLine.ey = (m_iInnerBottom - m_iMouseY) / m_fDrawingScaleD + m_fMinMapY;
                }
                pictureBox1.Refresh();
            }
        }
        /// <summary>
        /// 取消当前展开线
        /// </summary>
        private void UnDrawing_Click(object sender, System.EventArgs e)
        {
            if (m_pCatchedLine != null)
            {
                // Toggles whether the caught segment's lines are drawn; the notes of a hidden
                // segment are not drawn either.
                m_pCatchedLine.Drawing = !m_pCatchedLine.Drawing;
                pictureBox1.Refresh();
            }
        }

        /// <summary>
        /// 设置绘图配置
        /// </summary>
        private void MapCfg_Click(object sender, System.EventArgs e)
        {
            // The config dialog edits the system config for this kind.
            TGradientMapCfg2Form sysconfigform = new
                 TGradientMapCfg2Form(m_pSysconfig, m_iID);
            sysconfigform.Text = "绘图配置";
            if (sysconfigform.ShowDialog() == DialogResult.OK)
            {
                // After OK the default sequence is rebuilt. When the last sequence item is the
                // default one, it is replaced and the saved selection restored with m_bCanSelect
                // off, so comboBox3's handler stays quiet.
                GetPointsOrder();
                string sZkt = m_pFun.GetPointsOrderString(OrderedSP);
                if (comboBox3.Items[comboBox3.Items.Count-1].ToString().Contains("默认:"))
                {
                    m_bCanSelect = false;
                    comboBox3.Items.RemoveAt(comboBox3.Items.Count - 1);
                    ComboBoxItem pComboBoxItem1 = new ComboBoxItem("默认:" +
                  sZkt, null);
                    comboBox3.Items.Add(pComboBoxItem1);
                    comboBox3.SelectedIndex = m_aCurrentBuilding.ThisData.CurrentZKT;
                    m_bCanSelect = true;
                }
                // Marks the project unsaved and reloads on the next paint.
                m_cSTPjsData.bSTDataSaved = false;
                m_bHaveLoadedDate = false; pictureBox1.Refresh();
            }
            sysconfigform.Dispose();
        }


        #endregion
        #region 双击鼠标刷新图形
        private void pictureBox1_DoubleClick(object sender, EventArgs e)
        {

            pictureBox1.Refresh();
        }
        #endregion


        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            GandLine pGd;
            // Counts drawn and hidden segments of the last draw; with no list, both counts and the
            // total are 0, which disables both all-items below.
            int iNums = 0;
            int iDraw = 0; int iNotDraw = 0;
            if (m_pGandLine != null)
            {
                pGd = m_pGandLine.Next;
                for (; pGd != null; pGd = pGd.Next)
                {
                    if (pGd.Drawing)
                        iDraw++;
                    else
                        iNotDraw++;
                    iNums++;
                }
            }
            if (iNotDraw == iNums)
                UnDrawingAll.Enabled = false;
            else
                UnDrawingAll.Enabled = true;
            if (iDraw == iNums)
                DrawingAll.Enabled = false;
            else
                DrawingAll.Enabled = true;
            // The distance item's check is synced from the config.
            this.DrawingSize.Checked = m_pLineMapCfg.ThisCfg.m_bPartLine;
            // Item texts and states follow the caught segment; notes can be toggled only on a
            // drawn segment.
            if (m_pCatchedLine != null)
            {
                UnDrawing.Enabled = true;

                if (m_pCatchedLine.Drawing)
                {
                    UnDrawing.Text = "取消当前" + m_cKind + "展开线";
                    MarkGradient.Enabled = true;
                    if (m_pCatchedLine.DrawingG)
                        MarkGradient.Text = "取消当前斜率注记";
                    else
                        MarkGradient.Text = "添加当前斜率注记";
                    MarkPointsError.Enabled = true;
                    if (m_pCatchedLine.DrawingE)
                        MarkPointsError.Text = "取消当前" + m_cKind + "差注记";
                    else
                        MarkPointsError.Text = "添加当前" + m_cKind + "差注记";
                }
                else
                {
                    UnDrawing.Text = "恢复当前" + m_cKind + "展开线";
                    MarkGradient.Enabled = false;
                    MarkPointsError.Enabled = false;
                }
            }
            else
            {
                UnDrawing.Enabled = false;
                MarkGradient.Enabled = false;
                MarkPointsError.Enabled = false;
            }
        }

        private void timer1_Tick(object sender, System.EventArgs e)
        {
            // Disposes the draft map once it reports that it is closing, and stops polling.
            if (m_cDraftMapForm == null) return;
            if (m_cDraftMapForm.cCloseDraftMapForm)
            {
                timer1.Enabled = false;
                m_cDraftMapForm.Dispose(); m_cDraftMapForm = null;
            }
        }

        private void SPWY_DisForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Closing disposes the draft map, saves sequence changes made through the input form,
            // and writes the selected sequence index back to the structure first bound.
            if (m_cDraftMapForm != null)
            {
                timer1.Enabled = false;
                m_cDraftMapForm.Dispose(); m_cDraftMapForm = null;
            }
            if (m_bZKTCganged)
            {
                m_pFun.SaveZKTOrders(m_aCurrentBuilding, m_cBakTCB, m_cDelectedZKTString);
                m_cSTPjsData.bSTDataSaved = false;
            }
            if (m_cBakTCB != null) m_cBakTCB.ThisData.CurrentZKT = m_aCurrentBuilding.ThisData.CurrentZKT;
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (m_pLineMapCfg != null)
            {
                // The draw-all choice is saved in the config, and values are read again for the
                // new mode.
                m_pLineMapCfg.ThisCfg.m_bDrawAll = checkBox1.Checked;
            }
            m_bReset = true;
            pictureBox1.Refresh();
        }

        private void DrawDirc_Click(object sender, EventArgs e)
        {
            DrawDirc.Checked = !DrawDirc.Checked;
            pictureBox1.Refresh();
        }

        private void UnDrawingAll_Click(object sender, EventArgs e)
        {
            // The Opening handler disables this item unless at least one segment is drawn, so
            // m_pGandLine holds a list here.
            for (GandLine pGd = m_pGandLine.Next; pGd != null; pGd = pGd.Next)
            {
                pGd.Drawing = false;

            }
            pictureBox1.Refresh();
        }

        private void PictureSaveToFile_Click(object sender, EventArgs e)
        {
            // Pan offsets are saved so the map can be drawn unpanned into the bitmap and put back
            // afterwards.
            int i = m_iDx, j = m_iDy;
            saveFileDialog1.DefaultExt = "png";
            saveFileDialog1.Filter = "BMP图形文件(*.bmp)|*.bmp|JPEG图形文件(*.jpeg)|*.jpeg|JPEG图形文件(*.jpg)|*.jpg|网络图形文件(*.png)|*.png";
            saveFileDialog1.Title = "保存图形文件";
            saveFileDialog1.FileName = this.m_cMapName + "_2";
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // The bitmap is one pixel larger than the map size each way; a null result stops
                // here.
                m_Bitmap = m_pFun.GetABitmap(m_pCommonMessage.iMapWidth + 1, m_pCommonMessage.iMapHeight + 1);
                if (m_Bitmap == null) return;//没有内存
                try
                {
                // Refresh runs pictureBox1_Paint, which draws into m_Bitmap in mode 1.
                m_iCanvasType = 1; m_iDx = 0; m_iDy = 0; pictureBox1.Refresh();
                // The extension picks the format; anything unknown is saved as PNG.
                switch (System.IO.Path.GetExtension(saveFileDialog1.FileName).ToLower())
                {
                    case ".bmp":
                        m_Bitmap.Save(saveFileDialog1.FileName, ImageFormat.Bmp);
                        break;
                    case ".jpeg":
                    case ".jpg":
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
                // Screen mode and pan are restored and the bitmap released even when saving
                // throws.
                m_iCanvasType = 0; m_iDx = i; m_iDy = j; pictureBox1.Refresh();
                m_Bitmap.Dispose(); m_Bitmap = null;
                }
            }
        }

        private void DrawingAll_Click(object sender, EventArgs e)
        {
            // The Opening handler enables this item only when some segment is hidden; note toggles
            // are left as they are.
            for (GandLine pGd = m_pGandLine.Next; pGd != null; pGd = pGd.Next)
            {
                pGd.Drawing = true;

            }
            pictureBox1.Refresh();
        }


        private void printDocument1_PrintPage(object sender, PrintPageEventArgs e)
        {
            // The rendered bitmap is drawn at full size from the page origin, which
            // OriginAtMargins puts at the margin corner.
            e.Graphics.DrawImage(m_Bitmap, 0, 0, m_Bitmap.Width, m_Bitmap.Height);
        }
        private void PrintPicture_Click(object sender, EventArgs e)
        {
            int i = m_iDx, j = m_iDy;

            // Renders into a bitmap as PictureSaveToFile does, then repaints the screen before the
            // preview.
            m_Bitmap = m_pFun.GetABitmap(m_pCommonMessage.iMapWidth + 1, m_pCommonMessage.iMapHeight + 1);
            if (m_Bitmap == null) return;
            m_iCanvasType = 1; m_iDx = 0; m_iDy = 0;
            pictureBox1.Refresh();
            m_iCanvasType = 0; m_iDx = i; m_iDy = j;
            pictureBox1.Refresh();


            System.Drawing.Printing.PrintDocument tmpprt = new System.Drawing.Printing.PrintDocument();
            tmpprt.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
            tmpprt.OriginAtMargins = true;
            tmpprt.DocumentName = m_cMapName;

            m_pFun.SetPageMargins(tmpprt, m_Bitmap);

            printPreviewDialog1.Document = tmpprt;
            printPreviewDialog1.ShowDialog();
            // The bitmap lives until the preview dialog closes, since PrintPage draws from it.
            m_Bitmap.Dispose(); m_Bitmap = null;
            tmpprt.Dispose();
        }



        private void DXFR141_Click(object sender, EventArgs e)
        {
            int i = m_iDx, j = m_iDy;
            saveFileDialog1.DefaultExt = "dxf";
            saveFileDialog1.Filter = "AutoCAD数据交换文件(*.dxf)|*.dxf";
            saveFileDialog1.Title = "存成 dxf 格式图形文件";
            saveFileDialog1.FileName = this.m_cMapName + "_2";
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                m_DXFR14Form = new TDXFR14Form();
                m_iCanvasType = 3; m_iDx = 0; m_iDy = 0;

                // The DXF form takes scale 1 and no offset; the paint in mode 3 then writes into
                // it.
                m_DXFR14Form.AdjustScale = 1; m_DXFR14Form.fOffsetX = 0; m_DXFR14Form.fOffsetY = 0;
                pictureBox1.Refresh();
                m_iCanvasType = 0; m_iDx = i; m_iDy = j;
                pictureBox1.Refresh();

                // The file is written after the screen has been repainted, and the DXF form is
                // then released.
                m_DXFR14Form.SaveToDxfFile(saveFileDialog1.FileName);
                m_DXFR14Form.Dispose(); m_DXFR14Form = null;
            }
        }

        private void ZBWY_DisForm_Shown(object sender, EventArgs e)
        {
            // Loading goes on when TestCurrentNode failed only for lack of checked points, so
            // config and sequences are there once points are checked; it stops when no structure
            // was bound or the form was closed.
            if (!TestCurrentNode() && (m_aCurrentBuilding == null || this.IsDisposed)) return;

            // The line map config for this kind and map type 8 must exist before any picture paint
            // can get past its sequence check.
            m_pLineMapCfg = m_pFun.GetALineMapCfg(m_pSysconfig, m_iID, 8);
            SetZKTCombox();

        }

        private void SetZKTCombox()
        {
            // The default sequence is built from the current settings and put into comboBox3 with
            // the saved ones; InsertZKTStrings decides the selection.
            GetPointsOrder();
            string sZkt= m_pFun.GetPointsOrderString(OrderedSP);
            m_pFun.InsertZKTStrings(sZkt, m_aCurrentBuilding, comboBox3);
            if (comboBox3.SelectedIndex < 0) 
                pictureBox1.Enabled = false;
        }

        private void InputOrder_Click(object sender, EventArgs e)
        {
            TInputPointsOrderForm inputpointsform = new TInputPointsOrderForm(m_pLineMapCfg);
            inputpointsform.Text = InputOrder.Text + ":" + this.Text;
            // OrderedSP and m_bLoadsLine are saved, because GetPointsOrder with m_bLoadsLine off
            // is run only to hand the input form the list of all checked points.
            SettlementPoints oldOSP = OrderedSP;
            bool bLoadsLine = m_pLineMapCfg.ThisCfg.m_bLoadsLine;
            m_pLineMapCfg.ThisCfg.m_bLoadsLine = false;           
            GetPointsOrder();
            inputpointsform.TotalOrderedSP = OrderedSP;            
            m_pLineMapCfg.ThisCfg.m_bLoadsLine  = bLoadsLine ;
            OrderedSP = oldOSP;
            inputpointsform.CurrentProject = m_cCurrentProject;
            inputpointsform.CurrentBuilding = m_aCurrentBuilding;
            inputpointsform.m_cDelectedZKTString = m_cDelectedZKTString;
            for (int i = 0; i < comboBox3.Items.Count; i++)
                inputpointsform.comboBox1.Items.Add(comboBox3.Items[i].ToString());
           
            inputpointsform.ShowDialog();
            // Sequences count as changed after the dialog whatever its result, so closing saves
            // them.
            m_bZKTCganged = true;
            SetZKTCombox();
            inputpointsform.Dispose();
        }

        private void comboBox3_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignores changes made while MapCfg_Click swaps the default item.
            if (!m_bCanSelect) return;
            pictureBox1.Enabled = true;
            m_cSTPjsData.bSTDataSaved = false;
            m_bHaveLoadedDate = false;
            // The chosen index is kept on the clone and copied to the original structure on
            // closing; the next paint reloads with it.
            m_aCurrentBuilding.ThisData.CurrentZKT = comboBox3.SelectedIndex;
            pictureBox1.Refresh();
        }
    }
}
