/*
 * Draws, in a picture box, a map of one building's checked points in a chosen order, with each
 * point's offset between two chosen periods drawn as a scaled vector from the point, plus a second
 * curve labelled 沉降曲线, segment notes and scale lines. Each paint checks the bound building through
 * TestCurrentNode and loads the periods, map data and point order when m_bHaveLoadedDate is false.
 * It then lays out the map from the extent and scale and runs DrawingMap, DrawingGradientLineST,
 * DrawingGradientLine and DrawingAutoNote in that order. The two line passes share m_pGandLine,
 * m_bReset and cached displacements, and each reads the segment flags the pass before it left. The
 * same paint can target the screen, a bitmap or a DXF collector, chosen by m_iCanvasType, so
 * saving, printing and DXF export set that field, repaint synchronously and then restore it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Settlement10x
{
    public partial class ZBWY_DisFormHP : Form
    {
        // 测点情况
        TCurveMapCfg m_pCurveMapCfg;
        /// <summary>
        /// Head of the segment list left by the last line pass. Its first node is an empty
        /// sentinel, and the segments follow from the last pair back to the first. Getdrawing reads
        /// it to carry each pair's flags and label positions into the next pass; CatchLines, the
        /// mark handlers, DrawingAll_Click and UnDrawingAll_Click walk it. It is null before the
        /// first pass and after a period change.
        /// </summary>
        GandLine m_pGandLine;

        /// <summary>
        /// Font heights in layout pixels, measured by GetNoteHeight on the current canvas and
        /// divided by fCofForPrinter. SetMapParameters builds every margin from them, so they must
        /// be measured before the layout.
        /// </summary>
        int m_iNameFontHeight;    // 测点名字体大小
        int m_iNoteFontHeight;    // 一般文字字体大小

        // 注记的单位
        string m_cHUnit;    // 沉降的单位
        string m_cDUnit;    // dd距离
        string m_fSpeedUnit;  // 速率
        /// <summary>
        /// Coefficient that GetSpeedUnit hands back with the speed label. m_fTitlEcof below does
        /// the same for the slope label and is passed to MyFloatToStr00 for every slope note.
        /// </summary>
        double m_fSpeedEcof;
        string m_fTitlUnit;    // 坡度
        double m_fTitlEcof;

        /// <summary>
        /// Largest and smallest note values. The second line pass tracks vector lengths in them,
        /// GetMaxMinHD fills them from the data, and SetMapParameters sizes the side margins from
        /// m_fMaxH. m_fMaxD is the path length GetMaxMinHD sums.
        /// </summary>
        double m_fMaxH;
        double m_fMaxD;

        double m_fMinH;
        /// <summary>
        /// Inner rectangle after scrolling: each edge is the matching m_iMapInner value minus m_iDx
        /// or m_iDy. DrawingMap, the note layout and the inverse mapping in the mark handlers all
        /// read these.
        /// </summary>
        int m_iInnerTop;
        int m_iInnerBottom;
        int m_iInnerRight;
        int m_iInnerLeft;

        /// <summary>
        /// Inner rectangle before scrolling. SetMapForm sets it from the margins plus the extent
        /// times the scale plus 15 pixels.
        /// </summary>
        int m_iMapInnerLeft;
        int m_iMapInnerTop;
        int m_iMapInnerRight;
        int m_iMapInnerBottom;

        /// <summary>
        /// End points of the segment CatchLines last outlined. They are kept so the same reversible
        /// line can be drawn a second time to erase it.
        /// </summary>
        int m_ii1, m_ij1, m_ii2, m_ij2;
        /// <summary>
        /// Mouse position from the last MouseDown or MouseMove. A drag pans by the change from it,
        /// and the mark handlers turn it into a label position.
        /// </summary>
        int m_iMouseX, m_iMouseY;
        /// <summary>
        /// Scratch label positions. Getdrawing sets them from a matched segment, and the line
        /// passes copy them into the new segment. When nothing matches, they keep the last match's
        /// values.
        /// </summary>
        double m_fgx;       // 注记的位置
        double m_fgy;
        double m_fex;
        double m_fey;

        // 注记
        private bool m_bReset = true;


        /// <summary>
        /// To-period used by the last GetAutoNoteItems() run. When it changes, the one-time message
        /// about too few days can show again; comboBox1_SelectedIndexChanged clears it so the
        /// message can show again after a from-period change.
        /// </summary>
        private TTimesDate m_LastTD;

        /// <summary>
        /// Days from the from-period to the to-period, as TwoDays returns them. Rates divide by
        /// this value and are skipped, or set to -99.99 in GetAutoNoteItems(), when it is not
        /// positive.
        /// </summary>
        int m_iZhTimesDays;
        /// <summary>
        /// Running extremes of slope, neighbour difference and rate, each stored with the names of
        /// the pair that set it. Every line pass and GetAutoNoteItems() restart them at plus or
        /// minus 99999999.
        /// </summary>
        double m_fZhMaxGradient;
        double m_fZhMinGradient;
        double m_fZhMaxErrors;
        double m_fZhMinErrors;
        double m_fZhMaxSpeed;
        double m_fZhMinSpeed;
        string m_cZhMaxGradient1;
        string m_cZhMaxGradient2;
        string m_cZhMinGradient1;
        string m_cZhMinGradient2;
        string m_cZhMaxErrors1;
        string m_cZhMaxErrors2;
        string m_cZhMinErrors1;
        string m_cZhMinErrors2;
        string m_cZhMaxSpeed1;
        string m_cZhMaxSpeed2;
        string m_cZhMinSpeed1;
        string m_cZhMinSpeed2;

        // 位移图的注记
        string m_cMapName;

        /// <summary>
        /// Map extent copied from m_MapOfBuilding by GetMaxMinXY at each paint. SetMapForm,
        /// SetMapParameters and the mark handlers' inverse mapping read it.
        /// </summary>
        double m_fMinMapX;
        double m_fMaxMapX;
        double m_fMinMapY;
        double m_fMaxMapY;
        // The extent the displaced tips need. It becomes the map's extent once a paint is done, so
        // that the paint keeps one origin and the next one makes room for the tips.
        double m_fNextMinMapX, m_fNextMaxMapX, m_fNextMinMapY, m_fNextMaxMapY;
        double m_fY0;
        double m_fX0;


        /// <summary>
        /// To-period index saved across a reload so the refilled list keeps the user's choice. It
        /// is -1 until the first load.
        /// </summary>
        int m_iToTimes = -1;
        /// <summary>
        /// Number of points with Checked equal to 7 that the last TestCurrentNode counted. A change
        /// forces a reload, and the value decides whether the too-few message shows.
        /// </summary>
        int m_iMCurrentPointNum;
        /// <summary>
        /// Tree node the form last synced with. TestCurrentNode rebinds only when the shared
        /// current node differs from it.
        /// </summary>
        System.Windows.Forms.TreeNode m_cCurrentNode;
        string m_cProjectName;
        TSTProject m_cCurrentProject;
        /// <summary>
        /// Clone made by TestCurrentNode from the bound building. The orders, the line passes and
        /// the per-point caches work on it, and FormClosing copies its CurrentZKT back to the
        /// original.
        /// </summary>
        Building m_aCurrentBuilding;

        ComboBoxItem m_comboBoxItem;

        /// <summary>
        /// Resolution of the paint target, read at each paint. GetMapScale converts the configured
        /// map size in millimetres to pixels with it, and DrawingAutoNote uses it for the scale
        /// text.
        /// </summary>
        double m_fDpiX;
        double m_fDpiY;
        // 从图上删除了的正矢图
        ByteStrings512 m_cDelectedZKTString;

        /// <summary>
        /// Head sentinel of a cache of two-component displacements keyed by point name and period
        /// number. SetXY fills it and GetXY reads it in the all-periods mode.
        /// </summary>
        TVertix m_XYBuffer = new TVertix();
        // 地图数据
        TMapOfBuilding m_MapOfBuilding = null;

        /// <summary>
        /// Paint target: 0 is the screen, 1 the bitmap in m_Bitmap, and 3 the DXF collector. Only
        /// the save, print and DXF handlers change it, and each sets it back to 0 after one
        /// synchronous repaint.
        /// </summary>
        private int m_iCanvasType = 0;
        /// <summary>
        /// Scroll offset in pixels, subtracted from every inner edge. Dragging changes it; saving,
        /// printing and DXF export set it to zero for their repaint and then restore it.
        /// </summary>
        int m_iDx = 0;
        int m_iDy = 0;

        /// <summary>
        /// Shared data holder whose bSTDataSaved flag is cleared whenever the period, order or
        /// configuration changes. It is public and must be assigned before those handlers run.
        /// </summary>
        public TSettlementData m_cSTPjsData = null;

        // 略图窗口
        private TDraftMapForm m_cDraftMapForm = null;

        /// <summary>
        /// TimesDate is the building's period list, set on load and read by the period handlers.
        /// OrderedSP is the head node of the chosen point order, and its Next is the first point.
        /// </summary>
        TTimesDate TimesDate = null;
         SettlementPoints OrderedSP = null;

        double m_fDrawingScaleH = 0.1;// 位移图的纵横比例
        double m_fDrawingScaleD = -1; // 位移图的比例尺
        /// <summary>
        /// Rectangle of the reversible outline CatchLines last drew. All four at 0 means none is on
        /// screen, so every handler that repaints sets them back to 0.
        /// </summary>
        int m_iPerX1 = 0;
        int m_iPerX2 = 0;
        int m_iPerY1 = 0;
        int m_iPerY2 = 0;
        /// <summary>
        /// Segment CatchLines picked last. The context menu and the mark handlers act on it.
        /// </summary>
        GandLine m_pCatchedLine = null;

        // 是否已经读入数据并计算了
        public bool m_bHaveLoadedDate = false;

        SysConfig m_pSysconfig = null;  
        private TLineMapCfg m_pLineMapCfg = null;// 位移边线面板及图Config （参数）
        private TCommonMessage m_pCommonMessage = null;
        TFunctions m_pFun = new TFunctions();

        /// <summary>
        /// m_cTCB is looked up again on every TestCurrentNode call. m_cBakTCB is the building the
        /// form first bound, and finding a different one later closes the form.
        /// </summary>
        Building m_cTCB = null;
        Building m_cBakTCB = null;

        /// <summary>
        /// Pen position in screen coordinates shared by RV_MoveTo and RV_LineTo.
        /// </summary>
        System.Drawing.Point m_p1 = System.Drawing.Point.Empty;
        System.Drawing.Point m_p2 = System.Drawing.Point.Empty;
        // DXF图形输出对话框
        TDXFR14Form m_DXFR14Form = null;
        /// <summary>
        /// Target of a bitmap paint. It exists only during a save or print and is disposed
        /// afterwards.
        /// </summary>
        private Bitmap m_Bitmap = null;
        /// <summary>
        /// Cleared while MapCfg_Click rewrites the sequence list, so comboBox3_SelectedIndexChanged
        /// ignores that change.
        /// </summary>
        bool m_bCanSelect = true;
        /// <summary>
        /// Set once the order dialog has run, so that FormClosing saves the orders.
        /// </summary>
        bool m_bZKTCganged = false;
        /// <summary>
        /// Point count that SetPointsOrderID returns for the chosen order. The period handlers do
        /// nothing while it is below 2.
        /// </summary>
        int m_iPointNums = 0;
        /// <summary>
        /// MouseWheel is wired here rather than in InitializeComponent. The constructor takes the
        /// project's configuration from the shared message object and turns off several curve-map
        /// options. The line configuration the paint needs, m_pLineMapCfg, is created later, in
        /// ZBWY_DisForm_Shown.
        /// </summary>
        public ZBWY_DisFormHP(TCommonMessage comg,  string name)
        {
            InitializeComponent();
            pictureBox1.MouseWheel += new MouseEventHandler(this.pictureBox1_MouseWheel);

            m_pCommonMessage = comg;
            m_cProjectName = name;
            m_pSysconfig = m_pCommonMessage.CurrentProject.Cfg;

            m_cDelectedZKTString = new ByteStrings512();

            // 选项
            m_pCurveMapCfg = new TCurveMapCfg(1, 11);
            m_pCurveMapCfg.ThisCfg.m_bMapName = false;
            m_pCurveMapCfg.ThisCfg.m_bMapScale = false;
            m_pCurveMapCfg.ThisCfg.m_bTimesDate = false;
            m_pCurveMapCfg.ThisCfg.m_bTimesDays = false;
            m_pCurveMapCfg.ThisCfg.m_bPositionOutOfBorder = false;
            m_pCurveMapCfg.ThisCfg.m_bMaxH = false;
            m_pCurveMapCfg.ThisCfg.m_bMaxSpeed = false;
            m_pCurveMapCfg.ThisCfg.m_bFromToDateOfBuildings = false;
            m_pCurveMapCfg.ThisCfg.m_iNoStartCase = 3;
            m_pCurveMapCfg.ThisCfg.m_iNoEndCase = 4;
            m_pCurveMapCfg.ThisCfg.m_iPointsMarkSize = 8;

            m_MapOfBuilding = new TMapOfBuilding();
            // Loads the cursor from the resource named CursorHand.cur, found through this type's
            // assembly and namespace.
            this.Cursor = new Cursor(this.GetType(), "CursorHand.cur");
            AdjustNoteBoxDis();
        }
        /// <summary>
        /// Places the top panel's controls left to right, starting from label5, so each one follows
        /// the measured width of the control before it. checkBox1 is set directly 10 pixels to the
        /// right of label3.
        /// </summary>
        private void AdjustNoteBoxDis() 
        {
            m_pFun.AdjustToRight(label5, comboBox1);
            m_pFun.AdjustToRight(comboBox1, label2);
            m_pFun.AdjustToRight(label2, comboBox2);
            m_pFun.AdjustToRight(comboBox2, label3);
            checkBox1.Left = label3.Right + 10;
            m_pFun.AdjustToRight(checkBox1, label1);
            m_pFun.AdjustToRight(label1, comboBox3);
        }
        /// <summary>
        /// The form's own paint only rechecks the bound building; the picture box does all the
        /// drawing. A failed check may already have closed the form.
        /// </summary>
        private void SPWY_DisForm_Paint(object sender, PaintEventArgs e)
        {
            m_pCommonMessage.iCurrentMapType = 8;
            if (!TestCurrentNode()) { ; }
        }
        /// <summary>
        /// Binds the form to the shared current building on the first call, and checks on every
        /// call that the selection is still usable. It closes the form when there is no building,
        /// its ID is not 11, its point type is not 1, it has no period after the head, or a
        /// different building is selected later. It then counts points in the clone whose Checked
        /// is 7. Fewer than 2 disables the picture box and returns false; a changed count clears
        /// m_bHaveLoadedDate so the next paint reloads.
        /// </summary>
        private bool TestCurrentNode()
        {
            m_cTCB = m_pFun.GetTCB(m_pCommonMessage.CurrentBuilding, m_pCommonMessage.CurrentBuildingLayer);
            if (m_cCurrentNode != m_pCommonMessage.CurrentNode)
            {
                m_cCurrentNode = m_pCommonMessage.CurrentNode;
                m_cCurrentProject = m_pCommonMessage.CurrentProject;
                if (m_cTCB == null)
                {
                    this.Close(); return false;
                }

                if (m_cTCB.ThisData.BuildingID != 11) { this.Close(); return false; }
                if (m_pFun.GetBuildingsPointType(m_cTCB) != 1) 
                {
                    MessageBox.Show("本功能要求观测坐标的水平位移点。");
                    this.Close(); return false ;
                }           
                // Only the first binding clones. Later calls with the same building keep the clone
                // and everything cached in it.
                if (m_cBakTCB == null)
                {
                    m_cBakTCB = m_cTCB;
                    m_aCurrentBuilding = m_cTCB.Clone();
                    
                    if (m_cTCB.BuildingTimesDate.Next == null)
                    {
                        this.Close();
                        return false;
                    }

                    if (m_cTCB.ThisData.BuildingID > 10)
                    {
                        m_aCurrentBuilding.ThisData.BuildingID = 0;
                        m_aCurrentBuilding.ONext = m_pCommonMessage.CurrentBuilding.ONext;
                    }

                    m_iMCurrentPointNum = 0;
                    m_bHaveLoadedDate = false;
                }
                else if (m_cBakTCB != m_cTCB)
                {
                    this.Close(); return false;
                }
            }

            int i = 0; 
            for (SettlementPoints p = m_aCurrentBuilding.SNext; p != null; p = p.Next)
            {
                if (p.ThisData.Checked == 7) i++;
            }
            // The message shows only when the count drops from 2 or more, so repeated paints with
            // too few points show nothing.
            if (i < 2)
            {
                if (m_iMCurrentPointNum >= 2) MessageBox.Show("选择的测点太少(小于2)。");
                m_iMCurrentPointNum = i;
                pictureBox1.Enabled = false;
                return false;
            }

            if (i != m_iMCurrentPointNum)
            {
                m_iMCurrentPointNum = i;
                m_bHaveLoadedDate = false;
            }
            pictureBox1.Enabled = true;
            return true;
       }
        /// <summary>
        /// Draws one complete picture on the current target. On the first paint after a reload, it
        /// refills the period lists, rebuilds the map data and the point order, and resets the
        /// scale and segment state. It then measures fonts and units, takes the extent, computes a
        /// scale if none is set, lays out the map, and runs the four drawing steps. Finally it
        /// hands the extent, widened by the tips, to m_MapOfBuilding.
        /// </summary>
        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            int iWidth;
            int iHeight;
            bool  bBitmap = true;
            // With no sequence chosen there is nothing to draw: none yet when, under Mono,
            // TestCurrentNode in Shown paints the disabled picture at once, before Shown has created
            // the configuration and the sequences, and none when no point was checked.
            if (comboBox3.SelectedIndex < 0) return;
            Graphics g = e.Graphics;
            // For bitmap output, all drawing goes to a Graphics on m_Bitmap instead of the screen.
            if (m_iCanvasType == 1) g = Graphics.FromImage(m_Bitmap);

            m_pCommonMessage.iCurrentMapType = 8;

            m_MapOfBuilding.Canvas = g;
            // DPI is read from the actual target, so the scale text and GetMapScale follow
            // whichever bitmap or screen is being drawn.
            m_fDpiX = g.DpiX;
            m_fDpiY = g.DpiY;

            if (!m_bHaveLoadedDate)
            {
                // TimesDate must be set before the lists are refilled: assigning SelectedIndex
                // below raises the period handlers, and they read TimesDate.
                TimesDate = m_aCurrentBuilding.BuildingTimesDate;
                // Keeps the chosen to-period across the refill. Out of range, it falls back to the
                // last period.
                m_iToTimes = comboBox2.SelectedIndex;
                comboBox1.Items.Clear();
                comboBox2.Items.Clear();
                m_pFun.AddTimesDatesToComboBox(m_aCurrentBuilding.BuildingTimesDate, comboBox1, comboBox2);
                if (m_iToTimes >= 0 && m_iToTimes < comboBox2.Items.Count)
                    comboBox2.SelectedIndex = m_iToTimes;
                else comboBox2.SelectedIndex = comboBox2.Items.Count - 1;

                // The from-period is stored 1-based; outside 1 to the list length it becomes 1.
                // Example: m_iFromTime 9 with 6 items gives 1, that is, index 0.
                if (m_pLineMapCfg.ThisCfg.m_iFromTime < 1 || m_pLineMapCfg.ThisCfg.m_iFromTime > comboBox1.Items.Count) m_pLineMapCfg.ThisCfg.m_iFromTime = 1;
                comboBox1.SelectedIndex = m_pLineMapCfg.ThisCfg.m_iFromTime - 1;
                // The checkbox mirrors the configuration but is disabled, so the all-periods mode
                // cannot be switched from this panel.
                checkBox1.Checked = m_pLineMapCfg.ThisCfg.m_bDrawAll;
                checkBox1.Enabled = false;

                // 数据准备
                m_MapOfBuilding.Canvas = g;
                m_MapOfBuilding.pProject = m_cCurrentProject;
                m_MapOfBuilding.pBuilding = m_aCurrentBuilding;
                m_MapOfBuilding.CurveMapCfg = m_pCurveMapCfg;
                m_MapOfBuilding.TimesDate = m_aCurrentBuilding.BuildingTimesDate;

                // Prepares the map data in this order: period range, building border, extent, a
                // fresh triangle net over the border, then the points for the chosen sequence. A
                // net whose status is below 1 closes the form.
                m_pFun.SetFromDayAndToDayOfBuildingByCFG(m_MapOfBuilding, 1, m_MapOfBuilding.TimesDate.ThisTD.TimesN - 1, false);
                m_pFun.GetTheBorderOfBuilding(false, m_MapOfBuilding);
                m_pFun.GetMaxMinXYOfBuilding(false, false, false, m_MapOfBuilding);

                m_pFun.DeleteTriangles(m_MapOfBuilding.pTriangleNetOfBuilding);
                m_MapOfBuilding.pTriangleNetOfBuilding = m_pFun.BuildTriangleNet(m_MapOfBuilding.pBorderOfBuilding, m_MapOfBuilding.pBorderOfBuilding);

                m_pFun.DealwithTriangleNetOfBuilding(m_MapOfBuilding);
                if (m_MapOfBuilding.pTriangleNetOfBuilding.m_iStatus < 1) { this.Close(); return; };
                m_MapOfBuilding.pSettlementPoints = m_pFun.DeleteVertixes(m_MapOfBuilding.pSettlementPoints);
                m_pFun.GetSettlementPoints(false, false, m_MapOfBuilding, comboBox3.Text.Trim(), true);
                // An empty order leaves m_bHaveLoadedDate false, so the next paint tries the whole
                // load again.
                if (!GetSelectedPointsOrder())
                {
                    return;
                }

                m_bHaveLoadedDate = true;
                m_pGandLine = null;
                m_iPerX1 = 0;
                m_iPerX2 = 0;
                m_iPerY1 = 0;
                m_iPerY2 = 0;
                // A negative scale makes the code below compute a new one from the configured map
                // size.
                m_fDrawingScaleD = -1;
                m_bReset = true;
            }

            // bBitmap selects canvas drawing or DXF output. Only canvas type 3 sets it false,
            // which routes every drawing call to m_DXFR14Form.
            bBitmap = true;
            switch (m_iCanvasType)
            {
                case 0:
                    m_MapOfBuilding.Canvas = g;
                    iWidth = this.Width;
                    iHeight = this.Height;
                    break;
                case 1:
                    iWidth = m_Bitmap.Width;
                    iHeight = m_Bitmap.Height;
                    break;
                    case 3:
                        iWidth = this.Width;
                        iHeight = this.Height;
                        bBitmap = false;
                        break;
            }
            // The target is cleared to white only when fCofForPrinter equals 1 within 1e-5.
            if (Math.Abs(m_MapOfBuilding.fCofForPrinter - 1) <= 0.00001) m_MapOfBuilding.Canvas.Clear(System.Drawing.Color.White);
            // Nothing is drawn unless the order holds at least one point.
            if (OrderedSP == null) return;
            if (OrderedSP.Next == null) return;

            // Font heights must be measured before the units and the layout, because
            // SetMapParameters builds the margins from them.
            GetNoteHeight();
            GetNoteUnit();
            GetMaxMinXY();

            // The scale is kept from paint to paint; only a reload, or a scale at or below 1e-5,
            // recomputes it.
            if (m_fDrawingScaleD < 0.00001) GetMapScale();

            SetMapForm();
            // Example: a map inner left of 60 with m_iDx 20 makes the drawing start at x 40.
            m_iInnerLeft = m_iMapInnerLeft - m_iDx;
            m_iInnerRight = m_iMapInnerRight - m_iDx;
            m_iInnerTop = m_iMapInnerTop - m_iDy;
            m_iInnerBottom = m_iMapInnerBottom - m_iDy;

            // m_bReset is set to true before each line pass so that each one recomputes its values
            // from the data. The passes share m_pGandLine, and the second reads the segment flags
            // the first left.
            DrawingMap(bBitmap);
            m_bReset = true;
            DrawingGradientLineST(bBitmap);
            m_bReset = true;
            DrawingGradientLine(bBitmap);
            DrawingAutoNote(bBitmap);
            m_MapOfBuilding.fMinMapX = m_fNextMinMapX;
            m_MapOfBuilding.fMaxMapX = m_fNextMaxMapX;
            m_MapOfBuilding.fMinMapY = m_fNextMinMapY;
            m_MapOfBuilding.fMaxMapY = m_fNextMaxMapY;
            // MouseDownAndDrag also sets this false before it repaints; the paint sets it back to
            // true before each line pass.
            m_bReset = false;
        }

        /// <summary>
        /// Stores one point's two displacement components for one period in m_XYBuffer, keyed by
        /// point name and DetResX's TimesN. An existing entry is overwritten; otherwise a new entry
        /// goes right after the head. The list therefore holds at most one entry per name and
        /// period.
        /// </summary>
        private void SetXY(string PName, PointsDataDetail DetResX, PointsDataDetail DetResY)
        {
            TVertix pVert = m_XYBuffer.Next;
            while (pVert != null)
            {
                if (PName == pVert.Name && DetResX.ThisData.TimesN == pVert.no)
                {
                    pVert.x = DetResX.ThisData.fTotalS;
                    pVert.y = DetResY.ThisData.fTotalS;
                    break;
                }
                pVert = pVert.Next;
            }

            if (pVert == null)
            {
                pVert = new TVertix();
                pVert.Name = PName;
                pVert.no = DetResX.ThisData.TimesN;
                pVert.x = DetResX.ThisData.fTotalS;
                pVert.y = DetResY.ThisData.fTotalS;
                pVert.Next = m_XYBuffer.Next;
                m_XYBuffer.Next = pVert;
            }
        }
        /// <summary>
        /// Looks up the pair SetXY stored for this name and DetResX's TimesN, which the caller must
        /// set first. Both outputs start at 99999999, so a miss is out of range and the callers
        /// skip the point.
        /// </summary>
        private void GetXY(string PName, PointsDataDetail DetResX, PointsDataDetail DetResY)
        {
            TVertix pVert = m_XYBuffer.Next;
            DetResX.ThisData.fTotalS = 99999999.0;
            DetResY.ThisData.fTotalS = 99999999.0;
            while (pVert != null)
            {
                if (PName == pVert.Name && DetResX.ThisData.TimesN == pVert.no)
                {
                    DetResX.ThisData.fTotalS =  pVert.x;
                    DetResY.ThisData.fTotalS = pVert.y;
                    return;
                }
                pVert = pVert.Next;
            }
        }
        /// <summary>
        /// 画一张位移展开图（即沉降曲线图）
        /// </summary>
        private void DrawingGradientLineST(bool ToCanvas)
        {
            // For each point in the order, draws a path from its map position to a tip. In the
            // all-periods mode, the tip steps through each period after the from-period, adding
            // the two GetHOfTwoDay components, times m_fDrawingScaleH, to x and y. Otherwise, the
            // point of the same name in the building found for 13 supplies one value, times 1000,
            // which moves the tip down the map. Each drawn point after the first also adds a
            // segment to a new list, and that list becomes m_pGandLine.
            double x0, y0, fx = 0, fy = 0, x1, y1;


            // 计算方位单位等
            SettlementPoints p0 = null, pj = null, pk = null;
            TTimesDate tj, tk, tf;
            double dx, fH = 0;
            bool Drawing;
            bool DrawingG;
            bool DrawingE;
            double x=0, y=0, xx=0, yy=0;
            double h = 0;

            // 画DX向量
            double[] dX_H = new double[4];
            double[] dY_H = new double[4];

            GandLine LL, pLL;

            PointsDataDetail pHOfTFTO = new PointsDataDetail();
            PointsDataDetail pHOfTFTO2 = new PointsDataDetail();
            TVertix pVert = new TVertix();
            THLineData pLines = new THLineData();
            pLines.Next = null;
            THLineData pPerLines = pLines;

            System.Windows.Forms.TreeNode pRn = null;
            Building pJ = null;

            // The second curve reads from the building on the node GetBuildingNode returns for 13;
            // pJ stays null when there is none.
            pRn = m_pFun.GetBuildingNode(m_cCurrentNode, 13);
            if (pRn != null) pJ = (Building)pRn.Tag;

            int iHeight = pictureBox1.Height;

            // Half the configured mark size. It is used as the mark radius and, times 1.6, as the
            // chevron size.
            double fPointMarkerSize = m_pLineMapCfg.ThisCfg.m_iPointMarksSize / 2;

            pLL = null;

            m_fMinH = 99999999.0;
            m_fMaxH = -99999999.0;

            m_fZhMaxGradient = -99999999.0;
            m_fZhMinGradient = 99999999.0;
            m_fZhMaxErrors = -99999999.0;
            m_fZhMinErrors = 99999999.0;
            m_fZhMaxSpeed = -99999999.0;
            m_fZhMinSpeed = 99999999.0;

            m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cOtherFontName, m_pLineMapCfg.ThisCfg.m_iOtherFontSize);
            m_pFun.m_pen = new Pen(System.Drawing.Color.Black, 1F);

            // tj is the from-period and tk the to-period, taken from the two lists; both lists
            // must have a selection.
            m_comboBoxItem = (ComboBoxItem)(comboBox1.Items[comboBox1.SelectedIndex]);
            tj = (TTimesDate)m_comboBoxItem.Value;

            m_comboBoxItem = (ComboBoxItem)(comboBox2.Items[comboBox2.SelectedIndex]);
            tk = (TTimesDate)m_comboBoxItem.Value;
            // Day span from tj to tk, used for the rates in GetAutoNoteItems(GandLine).
            m_iZhTimesDays = m_pFun.TwoDays(true,
                                                tk.ThisTD.Year, tk.ThisTD.Month, tk.ThisTD.Day, tk.ThisTD.cHour, tk.ThisTD.cMinute,
                                                tj.ThisTD.Year, tj.ThisTD.Month, tj.ThisTD.Day, tj.ThisTD.cHour, tj.ThisTD.cMinute);
            pVert.no = 1;
            pVert.VertixID = 11;

            // 从沉降画起

            p0 = null;
            pj = OrderedSP.Next;
            while (pj != null)
            {
                m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cLoadsLineColor;
                // 画 起 始 线
                x1 = (pj.ThisData.x - m_MapOfBuilding.fMinMapX) * m_MapOfBuilding.fMapScale + m_MapOfBuilding.iInnerLeft;
                y1 = m_MapOfBuilding.iInnerBottom - (pj.ThisData.y - m_MapOfBuilding.fMinMapY) * m_MapOfBuilding.fMapScale;
                m_pFun.MoveTo(x1 * m_MapOfBuilding.fCofForPrinter,
                                    y1 * m_MapOfBuilding.fCofForPrinter);
                x0 = x1;
                y0 = y1;
                // All-periods mode: tf runs from the period after tj up to and including tk,
                // drawing one leg per period so the tip's whole path shows.
                if (m_pLineMapCfg.ThisCfg.m_bDrawAll)
                {
                    tf = tj.Next;
                    while (tf != tk.Next)
                    {
                        // On reset, both components are read relative to tj and cached under tf's
                        // period number. Otherwise the cache supplies them by that number.
                        if (m_bReset)
                        {
                            m_pFun.GetHOfTwoDay(pj, pHOfTFTO,
                                                    m_aCurrentBuilding.BuildingTimesDate, tj, tf,
                                                    0, 0, false, 0, 0, false, 1);
                            m_pFun.GetHOfTwoDay(pj, pHOfTFTO2,
                                                    m_aCurrentBuilding.BuildingTimesDate, tj, tf,
                                                    0, 0, false, 0, 0, false, 2);

                            SetXY(m_pFun.FromBytesToString(pj.ThisData.PointsName1), pHOfTFTO, pHOfTFTO2);

                        }
                        else
                        {
                            pHOfTFTO.ThisData.TimesN = tf.ThisTD.TimesN;
                            GetXY(m_pFun.FromBytesToString(pj.ThisData.PointsName1), pHOfTFTO, pHOfTFTO2);

                        }

                        // A period without data, whose magnitude is 99999990 or more, draws
                        // nothing and leaves the pen at the last tip, so the next leg starts
                        // there.
                        if (Math.Abs(pHOfTFTO.ThisData.fTotalS) < 99999990.0 &&
                             Math.Abs(pHOfTFTO2.ThisData.fTotalS) < 99999990.0)
                        {
                            pVert.x = pj.ThisData.x + pHOfTFTO.ThisData.fTotalS * m_fDrawingScaleH;
                            pVert.y = pj.ThisData.y + pHOfTFTO2.ThisData.fTotalS * m_fDrawingScaleH;
                            // Each tip widens the extent that the next paint lays out.
                            SetMaxMinXY(pVert.x, pVert.y);

                            // 坐标转换
                            fx = (pVert.x - m_MapOfBuilding.fMinMapX) * m_MapOfBuilding.fMapScale + m_MapOfBuilding.iInnerLeft;
                            fy = m_MapOfBuilding.iInnerBottom - (pVert.y - m_MapOfBuilding.fMinMapY) * m_MapOfBuilding.fMapScale;

                            if (ToCanvas) m_pFun.LineTo(m_MapOfBuilding.Canvas,
                                                fx * m_MapOfBuilding.fCofForPrinter,
                                                fy * m_MapOfBuilding.fCofForPrinter);
                            else
                            {
                                int iColor = ((int)m_pFun.GetDXFColor(m_pFun.m_pen.Color));
                                m_pFun.DrawingALineToDxf(m_DXFR14Form, iHeight, iColor, x0, y0, fx, fy);
                            }
                            // 绘制DX方向
                            if (DrawDirc.Checked)
                            {
                                // GetPoints4 works with y pointing up, so pixel y is negated going
                                // in and coming out. The chevron is drawn at the leg's midpoint,
                                // pointing toward the tip.
                                GetPoints4(x0, -y0, fx, -fy, 1.6 * fPointMarkerSize, dX_H, dY_H);
                                
                                dY_H[0] = -dY_H[0];
                                dY_H[1] = -dY_H[1];
                                dY_H[2] = -dY_H[2];
                                if (ToCanvas)
                                {
                                    m_pFun.MoveTo(dX_H[0] * m_MapOfBuilding.fCofForPrinter,
                                                dY_H[0] * m_MapOfBuilding.fCofForPrinter);
                                    m_pFun.LineTo(m_MapOfBuilding.Canvas,
                                                dX_H[1] * m_MapOfBuilding.fCofForPrinter,
                                                dY_H[1] * m_MapOfBuilding.fCofForPrinter);
                                    m_pFun.LineTo(m_MapOfBuilding.Canvas,
                                                dX_H[2] * m_MapOfBuilding.fCofForPrinter,
                                                dY_H[2] * m_MapOfBuilding.fCofForPrinter);
                                }
                                else
                                {
                                    int iColor = ((int)m_pFun.GetDXFColor(m_pFun.m_pen.Color));
                                    m_pFun.DrawingALineToDxf(m_DXFR14Form, iHeight, iColor, dX_H[0], dY_H[0], dX_H[1], dY_H[1]);
                                    m_pFun.DrawingALineToDxf(m_DXFR14Form, iHeight, iColor, dX_H[1], dY_H[1], dX_H[2], dY_H[2]);
                                }
                            }
                            // 绘制点记号

                            if (tf == tk) m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cPointMarksColor;
                            // A mark drawn when tf equals tk has just switched to the mark colour;
                            // earlier periods keep the line colour.
                            int iColor2 = ((int)m_pFun.GetDXFColor(m_pFun.m_pen.Color));
                            m_pFun.DrawPointsMark(ToCanvas, fx, fy, (int)fPointMarkerSize, iColor2, m_MapOfBuilding, pVert.VertixID);

                            // The pen moves to the mark, so the next leg starts at this tip.
                            m_pFun.MoveTo(fx * m_MapOfBuilding.fCofForPrinter,
                                                fy * m_MapOfBuilding.fCofForPrinter);
                            x0 = fx;
                            y0 = fy;
                        }
                        tf = tf.Next;
                    }
                }
                else
                {
                    // The point is matched by name in the building taken from that node.
                    pk = m_pFun.GetASettlementPoints(pJ, m_pFun.FromBytesToString(pj.ThisData.PointsName1));

                    if (pk != null)
                        if (m_bReset)
                        {
                            // On reset, the value from tj to tk is read with a last argument of 0,
                            // multiplied by 1000 and kept in the point's Dis. Otherwise Dis
                            // supplies it.
                            m_pFun.GetHOfTwoDay(pk, pHOfTFTO2, pJ.BuildingTimesDate, tj, tk, 0, 0, false, 0, 0, false, 0);
                            pHOfTFTO2.ThisData.fTotalS = pHOfTFTO2.ThisData.fTotalS * 1000;
                            // 先计算标注，不计算就没了的
                            pj.ThisData.Dis = pHOfTFTO2.ThisData.fTotalS;
                        }
                        else  
                            pHOfTFTO2.ThisData.fTotalS = pj.ThisData.Dis ;






                    if (Math.Abs(pHOfTFTO2.ThisData.fTotalS) < 99999990.0)
                    {
                        pVert.x = pj.ThisData.x;
                        // For positive values the tip lies below the point, by the value times
                        // m_fDrawingScaleH in map units.
                        pVert.y = pj.ThisData.y - pHOfTFTO2.ThisData.fTotalS * m_fDrawingScaleH;
                        // 坐标转换
                        fx = (pVert.x - m_MapOfBuilding.fMinMapX) * m_MapOfBuilding.fMapScale + m_MapOfBuilding.iInnerLeft;
                        fy = m_MapOfBuilding.iInnerBottom - (pVert.y - m_MapOfBuilding.fMinMapY) * m_MapOfBuilding.fMapScale;

                        // Each tip is appended to pLines in map coordinates, and the chain goes to
                        // DrawAHimetLine at the end.
                        pPerLines.Next = new THLineData();
                        pPerLines = pPerLines.Next;

                        pPerLines.x1 = pVert.x;
                        pPerLines.y1 = pVert.y;
                        pPerLines.Next = null;

                        if (ToCanvas) m_pFun.LineTo(m_MapOfBuilding.Canvas,
                                            fx * m_MapOfBuilding.fCofForPrinter,
                                            fy * m_MapOfBuilding.fCofForPrinter);
                        else
                        {
                            int iColor = ((int)m_pFun.GetDXFColor(m_pFun.m_pen.Color));
                            m_pFun.DrawingALineToDxf(m_DXFR14Form, iHeight, iColor, x1, y1, fx, fy);
                        }
                        // 绘制DX方向
                        if (DrawDirc.Checked)
                        {
                            GetPoints4(x0, -y0, fx, -fy, 1.6 * fPointMarkerSize, dX_H, dY_H);
                           
                            dY_H[0] = -dY_H[0];
                            dY_H[1] = -dY_H[1];
                            dY_H[2] = -dY_H[2];
                            if (ToCanvas)
                            {
                                m_pFun.MoveTo(dX_H[0] * m_MapOfBuilding.fCofForPrinter,
                                            dY_H[0] * m_MapOfBuilding.fCofForPrinter);
                                m_pFun.LineTo(m_MapOfBuilding.Canvas,
                                            dX_H[1] * m_MapOfBuilding.fCofForPrinter,
                                            dY_H[1] * m_MapOfBuilding.fCofForPrinter);
                                m_pFun.LineTo(m_MapOfBuilding.Canvas,
                                            dX_H[2] * m_MapOfBuilding.fCofForPrinter,
                                            dY_H[2] * m_MapOfBuilding.fCofForPrinter);
                            }
                            else
                            {
                                int iColor = ((int)m_pFun.GetDXFColor(m_pFun.m_pen.Color));
                                m_pFun.DrawingALineToDxf(m_DXFR14Form, iHeight, iColor, dX_H[0], dY_H[0], dX_H[1], dY_H[1]);
                                m_pFun.DrawingALineToDxf(m_DXFR14Form, iHeight, iColor, dX_H[1], dY_H[1], dX_H[2], dY_H[2]);
                            }

                            m_pFun.MoveTo(fx * m_MapOfBuilding.fCofForPrinter,
                                            fy * m_MapOfBuilding.fCofForPrinter);
                        }
                        m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cPointMarksColor;
                        int iColor2 = ((int)m_pFun.GetDXFColor(m_pFun.m_pen.Color));
                        m_pFun.DrawPointsMark(ToCanvas, fx, fy, (int)fPointMarkerSize, iColor2, m_MapOfBuilding, 13);
                    }
                }
                // 绘制注记
                if (Math.Abs(pHOfTFTO2.ThisData.fTotalS) < 99999990.0)
                {
                    // Converts to the note unit. fTotalS was already multiplied by 1000 here, so
                    // fH is that value times the unit factor over 1000.
                    fH = pHOfTFTO2.ThisData.fTotalS * m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteHUnit] / 1000;

                    // The note goes beside the tip, on the side away from the point.
                    DrawingXY(ToCanvas, (int)x1, (int)y1, (int)fx, (int)fy, fH);

                    // A segment needs an earlier point with data, so the first such point starts
                    // none.
                    if (p0 != null)
                    {
                        // A distance below 0.0001 is replaced by 1, so the slope division stays
                        // finite.
                        dx = m_pFun.SDistance(pj, p0);
                        if (dx < 0.0001) dx = 1;


                        // The pair's flags carry over from the previous list. A new pair is drawn,
                        // with both notes off.
                        Drawing = Getdrawing(m_pFun.FromBytesToString(pj.ThisData.PointsName1),
                                                        m_pFun.FromBytesToString(p0.ThisData.PointsName1), 0);
                        DrawingG = Getdrawing(m_pFun.FromBytesToString(pj.ThisData.PointsName1),
                                                        m_pFun.FromBytesToString(p0.ThisData.PointsName1), 1);
                        DrawingE = Getdrawing(m_pFun.FromBytesToString(pj.ThisData.PointsName1),
                                                        m_pFun.FromBytesToString(p0.ThisData.PointsName1), 2);

                        LL = new GandLine();
                        LL.i1 = (int)fx; LL.j1 = (int)fy;
                        // The segment joins this tip to the previous tip in pixels, and CatchLines
                        // hit-tests against it.
                        LL.i2 = (int)xx; LL.j2 = (int)yy;
                        // e is the absolute difference between neighbours in the note unit. g
                        // divides out the unit factor and the distance, in ‰ as GetAutoNoteItems()
                        // gives it. Example: 6 and 2 mm with unit factor 1000 and 4 m apart give e
                        // = 4 and g = 1.
                        LL.e = Math.Abs(fH - h) ;
                        LL.g = 1000.0 * LL.e / m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteHUnit] / dx;

                        LL.Drawing = Drawing;
                        LL.DrawingG = DrawingG;
                        LL.gg = m_pFun.MyFloatToStr00(LL.g, m_fTitlEcof, m_pLineMapCfg.ThisCfg.m_iClinDot);
                        LL.gg += m_fTitlUnit;
                        LL.DrawingE = DrawingE;
                        LL.ee = m_pFun.MyFloatToStr00(LL.e, 1, m_pLineMapCfg.ThisCfg.m_iMapNoteHDot);

                        LL.sp1 = m_pFun.FromBytesToString(pj.ThisData.PointsName1);
                        // sp2 starts out null, so += leaves just the name.
                        LL.sp2 += m_pFun.FromBytesToString(p0.ThisData.PointsName1);

                        // Label positions come from the matched earlier segment, through
                        // Getdrawing.
                        LL.gx = m_fgx; LL.gy = m_fgy;
                        LL.ex = m_fex; LL.ey = m_fey;
                        LL.Next = null;

                        m_pFun.m_pen.Color = System.Drawing.Color.Black;
                        // The list gets its empty head with the first segment, and each new
                        // segment goes right after the head, so the list runs from the last pair
                        // back to the first.
                        if (pLL == null)
                        {
                            pLL = new GandLine();
                            pLL.Next = null;
                        }
                        LL.Next = pLL.Next;
                        pLL.Next = LL;

                        // Each new segment updates the slope, difference and rate extremes
                        // straight away.
                        GetAutoNoteItems(LL);
                    }
                    // 画出第一条线后，第二条线就可以用了。
                    x = x1;
                    y = y1;
                    xx = fx;
                    yy = fy;
                    h = fH;
                    p0 = pj;
                }
                pj = pj.Next;
            }
            // The label goes at the last computed tip; if no point had data, fx and fy are still
            // 0.
            if (ToCanvas) m_pFun.TextOutA(m_MapOfBuilding.Canvas, fx + 5, fy - 8, "沉降曲线");
            else m_DXFR14Form.TextToDxf(fx + 5, iHeight - (fy - 8), 8, "沉降曲线");
              // The new list replaces the one that Getdrawing read during this pass.
              m_pGandLine = null;
                m_pGandLine = pLL;

              // 4 / fMapScale is the map length that 4 pixels span. Example: at 2 pixels per map
              // unit, it is 2.
              m_pFun.DrawAHimetLine(pLines, 1, 10, 0.9, false, 4 / m_MapOfBuilding.fMapScale, m_MapOfBuilding,
                                    ToCanvas, (int)m_pFun.GetDXFColor(m_pFun.m_pen.Color), 0, 0, false, null);
            return;
        }
        /// <summary>
        /// Draws each point's displacement vector: the two GetHOfTwoDay components, times
        /// m_fDrawingScaleH, are added to the point's x and y, either per period or once from tj to
        /// tk. Notes and segments use the vector's length in the note unit, and m_fMaxH and m_fMinH
        /// track that length. Apart from this, it follows DrawingGradientLineST's steps, and it
        /// ends by replacing m_pGandLine with its own list.
        /// </summary>
        private void DrawingGradientLine(bool ToCanvas)
        {
            double x0, y0, fx = 0, fy = 0, x1, y1;


            // 计算方位单位等
            SettlementPoints p0 = null, pj = null;
            TTimesDate tj, tk, tf;
            double dx, fH = 0;
            bool Drawing;
            bool DrawingG;
            bool DrawingE;
            double x = 0, y = 0, xx = 0, yy = 0;
            double h = 0;

            // 画DX向量
            double[] dX_H = new double[4];
            double[] dY_H = new double[4];

            GandLine LL, pLL=null;

            PointsDataDetail pHOfTFTO = new PointsDataDetail();
            PointsDataDetail pHOfTFTO2 = new PointsDataDetail();
            TVertix pVert = new TVertix();
            THLineData pLines = new THLineData();
            pLines.Next = null;
            THLineData pPerLines = pLines;

            int iHeight = pictureBox1.Height;

            double fPointMarkerSize = m_pLineMapCfg.ThisCfg.m_iPointMarksSize / 2;

            LL = null;

            m_fMinH = 99999999.0;
            m_fMaxH = -99999999.0;

            m_fZhMaxGradient = -99999999.0;
            m_fZhMinGradient = 99999999.0;
            m_fZhMaxErrors = -99999999.0;
            m_fZhMinErrors = 99999999.0;
            m_fZhMaxSpeed = -99999999.0;
            m_fZhMinSpeed = 99999999.0;

            m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cOtherFontName, m_pLineMapCfg.ThisCfg.m_iOtherFontSize);
            m_pFun.m_pen = new Pen(System.Drawing.Color.Black, 1F);

            m_comboBoxItem = (ComboBoxItem)(comboBox1.Items[comboBox1.SelectedIndex]);
            tj = (TTimesDate)m_comboBoxItem.Value;

            m_comboBoxItem = (ComboBoxItem)(comboBox2.Items[comboBox2.SelectedIndex]);
            tk = (TTimesDate)m_comboBoxItem.Value;
            // The rates in this pass use the same day span, recomputed from the two lists.
            m_iZhTimesDays = m_pFun.TwoDays(true,
                                                tk.ThisTD.Year, tk.ThisTD.Month, tk.ThisTD.Day, tk.ThisTD.cHour, tk.ThisTD.cMinute,
                                                tj.ThisTD.Year, tj.ThisTD.Month, tj.ThisTD.Day, tj.ThisTD.cHour, tj.ThisTD.cMinute);
            pVert.no = 1;
            pVert.VertixID = 11;

            p0 = null;
            pj = OrderedSP.Next;
            while (pj != null)
            {
                m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cLoadsLineColor;
                // 画 起 始 线
                x1 = (pj.ThisData.x - m_MapOfBuilding.fMinMapX) * m_MapOfBuilding.fMapScale + m_MapOfBuilding.iInnerLeft;
                y1 = m_MapOfBuilding.iInnerBottom - (pj.ThisData.y - m_MapOfBuilding.fMinMapY) * m_MapOfBuilding.fMapScale;
                m_pFun.MoveTo(x1 * m_MapOfBuilding.fCofForPrinter,
                                    y1 * m_MapOfBuilding.fCofForPrinter);

                x0 = x1;
                y0 = y1;
                // All-periods mode, as in the other pass: the legs follow the tip from period to
                // period up to tk.
                if (m_pLineMapCfg.ThisCfg.m_bDrawAll)
                {
                    tf = tj.Next;
                    while (tf != tk.Next)
                    {
                        if (m_bReset)
                        {
                            m_pFun.GetHOfTwoDay(pj, pHOfTFTO,
                                                    m_aCurrentBuilding.BuildingTimesDate, tj, tf,
                                                    0, 0, false, 0, 0, false, 1);
                            m_pFun.GetHOfTwoDay(pj, pHOfTFTO2,
                                                    m_aCurrentBuilding.BuildingTimesDate, tj, tf,
                                                    0, 0, false, 0, 0, false, 2);

                            // Caches under the same name-and-period keys as the other pass, so
                            // both passes share m_XYBuffer.
                            SetXY(m_pFun.FromBytesToString(pj.ThisData.PointsName1), pHOfTFTO, pHOfTFTO2);

                        }
                        else
                        {
                            pHOfTFTO.ThisData.TimesN = tf.ThisTD.TimesN;
                            GetXY(m_pFun.FromBytesToString(pj.ThisData.PointsName1), pHOfTFTO, pHOfTFTO2);

                        }

                        // Both components must be in range, or the period is skipped and the pen
                        // stays at the last tip.
                        if (Math.Abs(pHOfTFTO.ThisData.fTotalS) < 99999990.0 &&
                             Math.Abs(pHOfTFTO2.ThisData.fTotalS) < 99999990.0)
                        {
                            pVert.x = pj.ThisData.x + pHOfTFTO.ThisData.fTotalS * m_fDrawingScaleH;
                            pVert.y = pj.ThisData.y + pHOfTFTO2.ThisData.fTotalS * m_fDrawingScaleH;
                            SetMaxMinXY(pVert.x, pVert.y);

                            // 坐标转换
                            fx = (pVert.x - m_MapOfBuilding.fMinMapX) * m_MapOfBuilding.fMapScale + m_MapOfBuilding.iInnerLeft;
                            fy = m_MapOfBuilding.iInnerBottom - (pVert.y - m_MapOfBuilding.fMinMapY) * m_MapOfBuilding.fMapScale;

                            if (ToCanvas) m_pFun.LineTo(m_MapOfBuilding.Canvas,
                                                fx * m_MapOfBuilding.fCofForPrinter,
                                                fy * m_MapOfBuilding.fCofForPrinter);
                            else
                            {
                                int iColor = ((int)m_pFun.GetDXFColor(m_pFun.m_pen.Color));
                                m_pFun.DrawingALineToDxf(m_DXFR14Form, iHeight, iColor, x0, y0, fx, fy);
                            }
                            // 绘制DX方向
                            if (DrawDirc.Checked)
                            {
                                GetPoints4(x0, -y0, fx, -fy, 1.6 * fPointMarkerSize, dX_H, dY_H);
                               
                                dY_H[0] = -dY_H[0];
                                dY_H[1] = -dY_H[1];
                                dY_H[2] = -dY_H[2];
                                if (ToCanvas)
                                {
                                    m_pFun.MoveTo(dX_H[0] * m_MapOfBuilding.fCofForPrinter,
                                                dY_H[0] * m_MapOfBuilding.fCofForPrinter);
                                    m_pFun.LineTo(m_MapOfBuilding.Canvas,
                                                dX_H[1] * m_MapOfBuilding.fCofForPrinter,
                                                dY_H[1] * m_MapOfBuilding.fCofForPrinter);
                                    m_pFun.LineTo(m_MapOfBuilding.Canvas,
                                                dX_H[2] * m_MapOfBuilding.fCofForPrinter,
                                                dY_H[2] * m_MapOfBuilding.fCofForPrinter);
                                }
                                else
                                {
                                    int iColor = ((int)m_pFun.GetDXFColor(m_pFun.m_pen.Color));
                                    m_pFun.DrawingALineToDxf(m_DXFR14Form, iHeight, iColor, dX_H[0], dY_H[0], dX_H[1], dY_H[1]);
                                    m_pFun.DrawingALineToDxf(m_DXFR14Form, iHeight, iColor, dX_H[1], dY_H[1], dX_H[2], dY_H[2]);
                                }
                            }
                            // 绘制点记号

                            if (tf == tk) m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cPointMarksColor;
                            int iColor2 = ((int)m_pFun.GetDXFColor(m_pFun.m_pen.Color));
                            m_pFun.DrawPointsMark(ToCanvas, fx, fy, (int)fPointMarkerSize, iColor2, m_MapOfBuilding, pVert.VertixID);

                            m_pFun.MoveTo(fx * m_MapOfBuilding.fCofForPrinter,
                                                fy * m_MapOfBuilding.fCofForPrinter);
                            x0 = fx;
                            y0 = fy;
                        }
                        tf = tf.Next;
                    }
                }
                else
                {
                    // On reset, both components from tj to tk are read and kept in the point's H
                    // and Dis; otherwise those fields supply them. This overwrites the Dis that
                    // DrawingGradientLineST stored.
                    if (m_bReset)
                    {
                        m_pFun.GetHOfTwoDay(pj, pHOfTFTO,
                                                m_aCurrentBuilding.BuildingTimesDate, tj, tk,
                                                0, 0, false, 0, 0, false, 1);
                        m_pFun.GetHOfTwoDay(pj, pHOfTFTO2,
                                                m_aCurrentBuilding.BuildingTimesDate, tj, tk,
                                                0, 0, false, 0, 0, false, 2);

                        pj.ThisData.H = pHOfTFTO.ThisData.fTotalS;
                        pj.ThisData.Dis = pHOfTFTO2.ThisData.fTotalS;
                    }
                    else
                    {
                        pHOfTFTO.ThisData.fTotalS = pj.ThisData.H;
                        pHOfTFTO2.ThisData.fTotalS = pj.ThisData.Dis;

                    }
                    if (Math.Abs(pHOfTFTO.ThisData.fTotalS) < 99999990.0 &&
                        Math.Abs(pHOfTFTO2.ThisData.fTotalS) < 99999990.0)
                    {
                        pVert.x = pj.ThisData.x + pHOfTFTO.ThisData.fTotalS * m_fDrawingScaleH;
                        // Example: a point at (10, 20) with components 5 and -3 and
                        // m_fDrawingScaleH 0.1 has its tip at (10.5, 19.7).
                        pVert.y = pj.ThisData.y + pHOfTFTO2.ThisData.fTotalS * m_fDrawingScaleH;
                        SetMaxMinXY(pVert.x, pVert.y);
                        // 坐标转换
                        fx = (pVert.x - m_MapOfBuilding.fMinMapX) * m_MapOfBuilding.fMapScale + m_MapOfBuilding.iInnerLeft;
                        fy = m_MapOfBuilding.iInnerBottom - (pVert.y - m_MapOfBuilding.fMinMapY) * m_MapOfBuilding.fMapScale;

                        // Tips are collected in map coordinates for DrawAHimetLine, as in the
                        // other pass.
                        pPerLines.Next = new THLineData();
                        pPerLines = pPerLines.Next;

                        pPerLines.x1 = pVert.x;
                        pPerLines.y1 = pVert.y;
                        pPerLines.Next = null;

                        if (ToCanvas) m_pFun.LineTo(m_MapOfBuilding.Canvas,
                                            fx * m_MapOfBuilding.fCofForPrinter,
                                            fy * m_MapOfBuilding.fCofForPrinter);
                        else
                        {
                            int iColor = ((int)m_pFun.GetDXFColor(m_pFun.m_pen.Color));
                            m_pFun.DrawingALineToDxf(m_DXFR14Form, iHeight, iColor, x1, y1, fx, fy);
                        }
                        // 绘制DX方向
                        if (DrawDirc.Checked)
                        {
                            // The chevron sits halfway from the point to the tip, pointing at the
                            // tip.
                            GetPoints4(x0, -y0, fx, -fy, 1.6 * fPointMarkerSize, dX_H, dY_H);
                          
                            dY_H[0] = -dY_H[0];
                            dY_H[1] = -dY_H[1];
                            dY_H[2] = -dY_H[2];
                            if (ToCanvas)
                            {
                                m_pFun.MoveTo(dX_H[0] * m_MapOfBuilding.fCofForPrinter,
                                            dY_H[0] * m_MapOfBuilding.fCofForPrinter);
                                m_pFun.LineTo(m_MapOfBuilding.Canvas,
                                            dX_H[1] * m_MapOfBuilding.fCofForPrinter,
                                            dY_H[1] * m_MapOfBuilding.fCofForPrinter);
                                m_pFun.LineTo(m_MapOfBuilding.Canvas,
                                            dX_H[2] * m_MapOfBuilding.fCofForPrinter,
                                            dY_H[2] * m_MapOfBuilding.fCofForPrinter);
                            }
                            else
                            {
                                int iColor = ((int)m_pFun.GetDXFColor(m_pFun.m_pen.Color));
                                m_pFun.DrawingALineToDxf(m_DXFR14Form, iHeight, iColor, dX_H[0], dY_H[0], dX_H[1], dY_H[1]);
                                m_pFun.DrawingALineToDxf(m_DXFR14Form, iHeight, iColor, dX_H[1], dY_H[1], dX_H[2], dY_H[2]);
                            }
                            m_pFun.MoveTo(fx * m_MapOfBuilding.fCofForPrinter,
                                            fy * m_MapOfBuilding.fCofForPrinter);
                        }
                        // In this mode the mark always takes the mark colour.
                        m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cPointMarksColor;
                        int iColor2 = ((int)m_pFun.GetDXFColor(m_pFun.m_pen.Color));
                        m_pFun.DrawPointsMark(ToCanvas, fx, fy, (int)fPointMarkerSize, iColor2, m_MapOfBuilding, pVert.VertixID);
                    }
                }
                // 绘制注记
                if (Math.Abs(pHOfTFTO.ThisData.fTotalS) < 99999990.0 &&
                    Math.Abs(pHOfTFTO2.ThisData.fTotalS) < 99999990.0)
                {
                    // fH is the vector's length in the note unit. Example: components 3 and 4 give
                    // 5, times the unit factor over 1000.
                    fH = Math.Sqrt(pHOfTFTO.ThisData.fTotalS * pHOfTFTO.ThisData.fTotalS +
                                    pHOfTFTO2.ThisData.fTotalS * pHOfTFTO2.ThisData.fTotalS) * m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteHUnit] / 1000;
                    // Only this pass tracks the lengths in m_fMaxH and m_fMinH.
                    if (fH > m_fMaxH) m_fMaxH = fH;
                    if (fH < m_fMinH) m_fMinH = fH;
                    DrawingXY(ToCanvas, (int)x1, (int)y1, (int)fx, (int)fy, fH);

                    if (p0 != null)
                    {
                        dx = m_pFun.SDistance(pj, p0);
                        if (dx < 0.0001) dx = 1;


                        Drawing = Getdrawing(m_pFun.FromBytesToString(pj.ThisData.PointsName1),
                                                        m_pFun.FromBytesToString(p0.ThisData.PointsName1), 0);
                        DrawingG = Getdrawing(m_pFun.FromBytesToString(pj.ThisData.PointsName1),
                                                        m_pFun.FromBytesToString(p0.ThisData.PointsName1), 1);
                        DrawingE = Getdrawing(m_pFun.FromBytesToString(pj.ThisData.PointsName1),
                                                        m_pFun.FromBytesToString(p0.ThisData.PointsName1), 2);

                        LL = new GandLine();
                        LL.i1 = (int)fx; LL.j1 = (int)fy;
                        LL.i2 = (int)xx; LL.j2 = (int)yy;
                        // e compares the two neighbours' lengths; their directions do not enter
                        // into it.
                        LL.e = Math.Abs(fH - h);
                        // Same slope rule as the other pass. Example: lengths 6 and 2 with unit
                        // factor 1000 and 4 m apart give e 4 and g 1.
                        LL.g = 1000.0 * LL.e / m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteHUnit] / dx;

                        LL.Drawing = Drawing;
                        LL.DrawingG = DrawingG;

                        LL.gg = m_pFun.MyFloatToStr00(LL.g, m_fTitlEcof, m_pLineMapCfg.ThisCfg.m_iClinDot);
                        LL.gg += m_fTitlUnit;
                        LL.DrawingE = DrawingE;

                        LL.ee = m_pFun.MyFloatToStr00(LL.e, 1, m_pLineMapCfg.ThisCfg.m_iMapNoteHDot);

                        LL.sp1 = m_pFun.FromBytesToString(pj.ThisData.PointsName1);
                        LL.sp2 += m_pFun.FromBytesToString(p0.ThisData.PointsName1);

                        LL.gx = m_fgx; LL.gy = m_fgy;
                        LL.ex = m_fex; LL.ey = m_fey;
                        LL.Next = null;

                        m_pFun.m_pen.Color = System.Drawing.Color.Black;
                        if (pLL == null)
                        {
                            pLL = new GandLine();
                            pLL.Next = null;
                        }
                        // Inserted right after the head, so this list also runs from the last pair
                        // back to the first.
                        LL.Next = pLL.Next;
                        pLL.Next = LL;

                        GetAutoNoteItems(LL);
                    }
                    // 画出第一条线后，第二条线就可以用了。
                    x = x1;
                    y = y1;
                    xx = fx;
                    yy = fy;
                    h = fH;
                    p0 = pj;
                }
                pj = pj.Next;
            }
            // The label goes at the last tip drawn, or at 0, 0 if no point had data.
            if (ToCanvas) m_pFun.TextOutA(m_MapOfBuilding.Canvas, fx + 5, fy - 8, "位移曲线");
            else m_DXFR14Form.TextToDxf(fx + 5, iHeight - (fy - 8), 8, "位移曲线");
            // From here on, Getdrawing, CatchLines and the menu read this pass's list.
            m_pGandLine = null;
            m_pGandLine = pLL;

            m_pFun.DrawAHimetLine(pLines, 1, 10, 0.9, false, 4 / m_MapOfBuilding.fMapScale, m_MapOfBuilding,
                                    ToCanvas, (int)m_pFun.GetDXFColor(m_pFun.m_pen.Color), 0, 0, false, null);
            return;
        }
        /// <summary>
        /// Fills x and y with four points at distance fSize from the midpoint of (x1,y1)-(x2,y2): 0
        /// and 2 to either side, 1 and 3 along the segment, with 1 arranged to be the one nearer
        /// (x2,y2). Drawing 0-1-2 gives a chevron pointing toward the second point. Example: (0,0)
        /// to (10,0) with size 2 gives (5,-2), (7,0), (5,2) and (3,0).
        /// </summary>
        private void GetPoints4(double x1, double y1, double x2, double y2, double fSize, double[] x, double[] y)
        {
            double xi = (x1 + x2) / 2, yi = (y1 + y2) / 2;
            double a1 = x2 - x1;
            double b1 = y2 - y1;
            double a, b, c, d;

            // Near-vertical and near-horizontal segments, within 0.001, are set directly. This
            // also keeps the slope divisions below away from zero.
            if (Math.Abs(a1) < 0.001)
            {
                x[0] = xi - fSize; y[0] = yi;
                x[1] = xi; y[1] = yi - fSize;
                x[2] = xi + fSize; y[2] = yi;
                x[3] = xi; y[3] = yi + fSize;
            }
            else if (Math.Abs(b1) < 0.001)
            {
                x[0] = xi; y[0] = yi - fSize;
                x[1] = xi - fSize; y[1] = yi;
                x[2] = xi; y[2] = yi + fSize;
                x[3] = xi + fSize; y[3] = yi;
            }
            else
            {
                // a is the segment's slope and d its intercept; c is the intercept of the
                // perpendicular through the midpoint. Each point lies where that perpendicular
                // meets a parallel shifted vertically by fSize times sqrt(1+a²), which is fSize
                // measured square to the line.
                a = b1 / a1;
                b = Math.Sqrt(1 + a * a);

                d = yi - a * xi;
                c = yi + xi / a;
                x[0] = a * (c - fSize * b - d) / (1 + a * a);
                y[0] = fSize * b + a * x[0] + d;

                b = -b;
                x[2] = a * (c - fSize * b - d) / (1 + a * a);
                y[2] = fSize * b + a * x[2] + d;

                // The same construction with the perpendicular slope gives the two points along
                // the segment.
                a = -1 / a;
                b = Math.Sqrt(1 + a * a);

                d = yi - a * xi;
                c = yi + xi / a;
                x[1] = a * (c - fSize * b - d) / (1 + a * a);
                y[1] = fSize * b + a * x[1] + d;

                b = -b;
                x[3] = a * (c - fSize * b - d) / (1 + a * a);
                y[3] = fSize * b + a * x[3] + d;
            }
            // Swaps 1 and 3 when 3 is nearer the second end, so that 1 always is.
            d = m_pFun.DS(x[1], y[1], 0, x2, y2, 0);
            c = m_pFun.DS(x[3], y[3], 0, x2, y2, 0);

            if (c < d)
            {
                d = x[1]; x[1] = x[3]; x[3] = d;
                d = y[1]; y[1] = y[3]; y[3] = d;
            }
        }

        /// <summary>
        /// Writes fxy beside the tip (i1,j1), placed by the main direction from (i0,j0). A mostly
        /// horizontal vector puts the text to the right or left of the tip; a mostly vertical one
        /// centres it below or above. The gap is 4 pixels plus the mark radius. Example: radius 4
        /// and a tip at (100,50) reached moving right put the text's left edge at 108, half a font
        /// height above 50.
        /// </summary>
        private void DrawingXY(bool ToCanvas, int i0, int j0, int i1, int j1, double fxy)
        {
            string cxy;
            int x, y, l;
            int r = (int)(m_pLineMapCfg.ThisCfg.m_iPointMarksSize / 2.0);
            cxy = m_pFun.MyFloatToStr00(fxy, 1, m_pLineMapCfg.ThisCfg.m_iMapNoteHDot);

            // l is the text width in layout pixels, the measured width divided by fCofForPrinter.
            l = (int)(m_pFun.TextSize(m_MapOfBuilding.Canvas, cxy, 0) / m_MapOfBuilding.fCofForPrinter);
            if (Math.Abs(i1 - i0) > Math.Abs(j1 - j0))
            {
                if (i1 > i0)
                {
                    x = i1 + 4 + r;
                    y = j1 - m_iNoteFontHeight / 2;
                }
                else
                {
                    x = i1 - 4 - r - l;
                    y = j1 - m_iNoteFontHeight / 2;
                }
            }
            else
            {
                if (j1 > j0)
                {
                    x = i1 - l / 2;
                    y = j1 + 4 + r;
                }
                else
                {
                    x = i1 - l / 2;
                    y = j1 - 4 - r - m_iNoteFontHeight;
                }

            }
            // DXF text gets y measured from the picture's bottom, 2 pixels lower.
            if (ToCanvas) m_pFun.TextOutA(m_MapOfBuilding.Canvas, this.pictureBox1.BackColor, System.Drawing.Color.Black, x * m_MapOfBuilding.fCofForPrinter, y * m_MapOfBuilding.fCofForPrinter, cxy);
            else m_DXFR14Form.TextToDxf(x, pictureBox1.Height - (y + 2), 8, cxy);
        }

        /// <summary>
        /// This only grows the extent the next paint lays out; GetMaxMinXY starts it from the map's
        /// extent at each paint.
        /// </summary>
        private void SetMaxMinXY(double x, double y)
        {
            if (m_fNextMinMapX > x) m_fNextMinMapX = x;
            if (m_fNextMaxMapX < x) m_fNextMaxMapX = x;
            if (m_fNextMinMapY > y) m_fNextMinMapY = y;
            if (m_fNextMaxMapY < y) m_fNextMaxMapY = y;
        }
        /// <summary>
        /// Folds one segment into the running extremes, each kept with the pair that set it; on a
        /// tie the earlier pair stays. The rate is e over m_iZhTimesDays and is skipped when the
        /// span is not positive. Example: e 4 over 20 days gives 0.2.
        /// </summary>
        private void GetAutoNoteItems(GandLine pGd)
        {
            if (pGd.g > m_fZhMaxGradient)
            {
                m_cZhMaxGradient1 = pGd.sp1;
                m_cZhMaxGradient2 = pGd.sp2;
                m_fZhMaxGradient = pGd.g;
            }
            if (pGd.g < m_fZhMinGradient)
            {
                m_cZhMinGradient1 = pGd.sp1;
                m_cZhMinGradient2 = pGd.sp2;
                m_fZhMinGradient = pGd.g;
            }
            if (pGd.e > m_fZhMaxErrors)
            {
                m_cZhMaxErrors1 = pGd.sp1;
                m_cZhMaxErrors2 = pGd.sp2;
                m_fZhMaxErrors = pGd.e;
            }
            if (pGd.e < m_fZhMinErrors)
            {
                m_cZhMinErrors1 = pGd.sp1;
                m_cZhMinErrors2 = pGd.sp2;
                m_fZhMinErrors = pGd.e;
            }
            if (m_iZhTimesDays > 0)
            {
                double ff;
                ff = pGd.e / m_iZhTimesDays;
                if (ff > m_fZhMaxSpeed)
                {
                    m_cZhMaxSpeed1 = pGd.sp1;
                    m_cZhMaxSpeed2 = pGd.sp2;
                    m_fZhMaxSpeed = ff;
                }
                if (ff < m_fZhMinSpeed)
                {
                    m_cZhMinSpeed1 = pGd.sp1;
                    m_cZhMinSpeed2 = pGd.sp2;
                    m_fZhMinSpeed = ff;
                }
            }
        }

        /// <summary>
        /// Returns one flag of the pair sp1, sp2 from the list in m_pGandLine, matching the pair in
        /// either order: key 0 is the line flag, 1 the slope note and 2 the difference note. A
        /// match also copies its label positions into m_fgx to m_fey. With no list or no match, the
        /// line is drawn (true) and the notes are off (false); any other key returns false.
        /// </summary>
        private bool Getdrawing(string sp1, string sp2, int key)
        {
            if (m_pGandLine == null)
            {
                switch (key)
                {
                    case 0:
                        return true;
                    case 1:
                    case 2:
                        return false;
                    default:
                        return false;
                }
            }
            GandLine pNext;
            pNext = m_pGandLine.Next;
            while (pNext != null)
            {
                if ((sp1 == pNext.sp1 && sp2 == pNext.sp2) ||
                       (sp2 == pNext.sp1 && sp1 == pNext.sp2))
                {
                    m_fgx = pNext.gx; m_fgy = pNext.gy;
                    m_fex = pNext.ex; m_fey = pNext.ey;
                    switch (key)
                    {
                        case 0:
                            return pNext.Drawing;
                        case 1:
                            return pNext.DrawingG;
                        case 2:
                            return pNext.DrawingE;
                        default:
                            break;
                    }
                }
                pNext = pNext.Next;
            }

            switch (key)
            {
                case 0:
                    return true;
                case 1:
                case 2:
                    return false;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Writes the notes around the map: an optional title centred on the map width, a unit line
        /// under the inner bottom, and the scale line when enabled. When m_bReset is set, it first
        /// recomputes the extremes over the whole order through GetAutoNoteItems().
        /// </summary>
        private void DrawingAutoNote(bool ToCanvas)
        {
            string dd, tt1, tt2, s4;
            double x, y;

            m_comboBoxItem = (ComboBoxItem)(comboBox1.Items[comboBox1.SelectedIndex]);
            TTimesDate t1 = (TTimesDate)m_comboBoxItem.Value;

            m_comboBoxItem = (ComboBoxItem)(comboBox2.Items[comboBox2.SelectedIndex]);
            TTimesDate t2 = (TTimesDate)m_comboBoxItem.Value;

            if (m_bReset) GetAutoNoteItems();

            // 绘图名注记
            if (m_pLineMapCfg.ThisCfg.m_bMapName == true)
            {
                GetGradientMapName();
                m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cNameFontName,
                                   m_pLineMapCfg.ThisCfg.m_iNameFontSize);
                // Example: a map 1000 pixels wide, a title 300 pixels wide and no scroll put the
                // title at x 350.
                x = m_pCommonMessage.iMapWidth / 2 -
                        m_pFun.TextSize(m_MapOfBuilding.Canvas, m_cMapName, 0)
                        / 2 / m_MapOfBuilding.fCofForPrinter - m_iDx;
                y = m_iNameFontHeight * 0.7 - m_iDy;
                if (ToCanvas) m_pFun.TextOutA(m_MapOfBuilding.Canvas, x * m_MapOfBuilding.fCofForPrinter, y * m_MapOfBuilding.fCofForPrinter, m_cMapName);
                else m_DXFR14Form.TextToDxf(x, pictureBox1.Height - y, 12, m_cMapName);
            }
            m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cOtherFontName, m_pLineMapCfg.ThisCfg.m_iOtherFontSize);

            x = m_iInnerLeft - m_pFun.TextSize(m_MapOfBuilding.Canvas, m_cHUnit, 0) / 2 / m_MapOfBuilding.fCofForPrinter;
            // Note lines start 1.3 font heights below the inner bottom and step down 1.2 heights
            // each.
            y = m_iInnerBottom + m_iNoteFontHeight * 1.3;
            x = x * m_MapOfBuilding.fCofForPrinter;
            y = y * m_MapOfBuilding.fCofForPrinter;
            double i = m_iNoteFontHeight * 1.2 * m_MapOfBuilding.fCofForPrinter;

            dd = "略图单位:m , 位移及沉降单位:" + m_pFun.charUnit[m_pLineMapCfg.ThisCfg.m_iMapNoteHUnit];
            if (ToCanvas)m_pFun.TextOutA(m_MapOfBuilding.Canvas, x, y, dd);
            else m_DXFR14Form.TextToDxf(x, pictureBox1.Height - y, 8, dd);
            y = y + i;

            dd = "";
            // The scale text is written only to the screen or bitmap; for DXF, dd stays empty and
            // the line is skipped.
            if (ToCanvas)
            {
                // The map scale is 1:N, where N is the real pixels per metre, 1000·dpi/25.4, over
                // the drawing's pixels per metre, rounded. Example: 96 dpi and a scale of 3.78
                // pixels per metre give about 1:1000.
                if (m_pLineMapCfg.ThisCfg.m_bOutPutTimeScale == true && m_pLineMapCfg.ThisCfg.m_bOutPutHScale == true)
                    dd = "略图比例 1:" + ((int)(1000 * m_fDpiX / 25.4 / m_fDrawingScaleD + 0.5)).ToString() +
                            ",   位移及沉降比例 1:" + (m_fDpiY / 25.4 * m_pFun.fScaleParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteHUnit] / m_fDrawingScaleH).ToString("f1");
                else
                {
                    if (m_pLineMapCfg.ThisCfg.m_bOutPutTimeScale == true)
                        dd = "略图比例 1:" + ((int)(1000 * m_fDpiX / 25.4 / m_fDrawingScaleD + 0.5)).ToString();
                    else if (m_pLineMapCfg.ThisCfg.m_bOutPutHScale == true)
                        dd = "位移及沉降比例 1:" + (m_fDpiY / 25.4 * m_pFun.fScaleParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteHUnit] / m_fDrawingScaleH).ToString("f1");
                }
            }

            // Only a text longer than 8 characters is written and takes a line, so an empty one
            // leaves no gap.
            if (dd.Length > 8)
            {
                if (ToCanvas)m_pFun.TextOutA(m_MapOfBuilding.Canvas, x, y, dd);
                y = y + i;
            }


            dd = "";
            s4 = m_pFun.GetDaysString(m_iZhTimesDays);

            // 时间
            tt1 = m_pFun.GetDateString(m_pFun.ShowHourAndMin(t1.ThisTD.cHour, t1.ThisTD.cMinute) ||
                                                m_pFun.ShowHourAndMin(t2.ThisTD.cHour, t2.ThisTD.cMinute), t1);
            // Both date strings use the same flag, true when ShowHourAndMin holds for either end,
            // so the two dates share one format.
            tt2 = m_pFun.GetDateString(m_pFun.ShowHourAndMin(t1.ThisTD.cHour, t1.ThisTD.cMinute) ||
                                    m_pFun.ShowHourAndMin(t2.ThisTD.cHour, t2.ThisTD.cMinute), t2);

        }

        /// <summary>
        /// Builds m_cMapName from the building name (joined with the layer name when the ID is 10
        /// or more), the point type text and the configured name style 0 to 5. Any other style
        /// leaves m_cMapName as it was before the period suffix is appended. Example: periods 1 and
        /// 5 end the name with (1-5期).
        /// </summary>
        private void GetGradientMapName()
        {
            string s1, s2;
            s1 = "";
            if (m_cTCB.ThisData.BuildingID < 10) s1 = m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuilding.ThisData.BuildingName) + "-沉降";
            else s1 = m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuilding.ThisData.BuildingName) + "-"
                        + m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuildingLayer.ThisData.BuildingName);
          
            s1 = s1 + "(" + m_pFun.GetWYType(0,m_pFun.GetBuildingsPointType(m_pCommonMessage.CurrentBuildingLayer)) + ")";
            switch (m_pLineMapCfg.ThisCfg.m_iMapNameType)
            {
                case 0:
                    m_cMapName = m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "-" + s1 + "-观测点位移与沉降综合曲线图";
                    break;
                case 1:
                    m_cMapName = "[" + m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "]-[" + s1 + "]-观测点位移与沉降综合曲线图";
                    break;
                case 2:
                    m_cMapName = s1 + "-观测点位移与沉降综合曲线图";
                    break;
                case 3:
                    m_cMapName = "[" + s1 + "]-观测点位移与沉降综合曲线图";
                    break;
                case 4:
                    m_cMapName = "观测点位移与沉降综合曲线图";
                    break;
                case 5:
                    m_cMapName = "[观测点位移与沉降综合曲线图]";
                    break;
            }
            TTimesDate tj;
            TTimesDate tk;

            m_comboBoxItem = (ComboBoxItem)(comboBox1.Items[comboBox1.SelectedIndex]);
            tj = (TTimesDate)m_comboBoxItem.Value;

            m_comboBoxItem = (ComboBoxItem)(comboBox2.Items[comboBox2.SelectedIndex]);
            tk = (TTimesDate)m_comboBoxItem.Value;

            m_cMapName = m_cMapName + "(" + tj.ThisTD.TimesN.ToString() + "-" + tk.ThisTD.TimesN.ToString() + "期)";
        }

        // 略图窗口重画时,参数没有的重新计算
        private void GetAutoNoteItems()
        {
            // 计算方位单位等
            SettlementPoints p0, pj;
            // Walks the order with pj as the previous point and p0 as the current one, reading
            // each value from tj to tk for the configured point type. A pair counts only when both
            // points have data; n records whether the previous point had any. Slope is 1000 times
            // the absolute difference, over the unit factor and the distance, and is 0 when the
            // squared distance is 0.001 or less. Difference and rate follow the same rules as in
            // GetAutoNoteItems(GandLine).
            TTimesDate tj, tk;
            double h, hl, lf = 0;
            double fH = 0, h0;
            int l;
            int n;


            PointsDataDetail pHOfTFTO = new PointsDataDetail();

            m_fZhMaxGradient = -99999999.0;
            m_fZhMinGradient = 99999999.0;
            m_fZhMaxErrors = -99999999.0;
            m_fZhMinErrors = 99999999.0;
            m_fZhMaxSpeed = -99999999.0;
            m_fZhMinSpeed = 99999999.0;

            m_comboBoxItem = (ComboBoxItem)(comboBox1.Items[comboBox1.SelectedIndex]);
            tj = (TTimesDate)m_comboBoxItem.Value;

            m_comboBoxItem = (ComboBoxItem)(comboBox2.Items[comboBox2.SelectedIndex]);
            tk = (TTimesDate)m_comboBoxItem.Value;
            // The too-few-days message is armed only when tk differs from the last run's, so
            // repaints with the same periods do not show it again.
            bool bWarnDays = m_LastTD != tk;
            m_LastTD = tk;

            m_iZhTimesDays = m_pFun.TwoDays(true,
                                                tk.ThisTD.Year, tk.ThisTD.Month, tk.ThisTD.Day, tk.ThisTD.cHour, tk.ThisTD.cMinute,
                                                tj.ThisTD.Year, tj.ThisTD.Month, tj.ThisTD.Day, tj.ThisTD.cHour, tj.ThisTD.cMinute);

            n = 0;
            hl = 0; lf = 0;
            p0 = OrderedSP.Next;
            pj = p0;
            while (p0 != null)
            {
                h0 = (p0.ThisData.x - pj.ThisData.x) * (p0.ThisData.x - pj.ThisData.x) +
                            (p0.ThisData.y - pj.ThisData.y) * (p0.ThisData.y - pj.ThisData.y);
                hl = hl + Math.Sqrt(h0);

                m_pFun.GetHOfTwoDay(p0, pHOfTFTO,
                                       m_aCurrentBuilding.BuildingTimesDate, tj, tk,
                                       0, 0, false, 0, 0, false, m_pLineMapCfg.ThisCfg.m_cPointType);
                if (Math.Abs(pHOfTFTO.ThisData.fTotalS) < 99999990.0)
                {
                    fH = m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteHUnit] * pHOfTFTO.ThisData.fTotalS / 1000;
                    l = 1;
                    if (n != 0)
                    {
                        h = 0;
                        // Example: values 3 and 7 with unit factor 1000, 2 m apart, give
                        // 1000·4/1000/2 = 2.
                        if (h0 > 0.001) h = 1000 * Math.Abs(lf - fH) / m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteHUnit] / Math.Sqrt(h0);
                        if (h > m_fZhMaxGradient)
                        {
                            m_cZhMaxGradient1 = m_pFun.FromBytesToString(pj.ThisData.PointsName1);
                            m_cZhMaxGradient2 = m_pFun.FromBytesToString(p0.ThisData.PointsName1);
                            m_fZhMaxGradient = h;
                        }
                        if (h < m_fZhMinGradient)
                        {
                            m_cZhMinGradient1 = m_pFun.FromBytesToString(pj.ThisData.PointsName1);
                            m_cZhMinGradient2 = m_pFun.FromBytesToString(p0.ThisData.PointsName1);
                            m_fZhMinGradient = h;
                        }

                        h = Math.Abs(lf - fH);
                        if (h > m_fZhMaxErrors)
                        {
                            m_cZhMaxErrors1 = m_pFun.FromBytesToString(pj.ThisData.PointsName1);
                            m_cZhMaxErrors2 = m_pFun.FromBytesToString(p0.ThisData.PointsName1);
                            m_fZhMaxErrors = h;
                        }
                        if (h < m_fZhMinErrors)
                        {
                            m_cZhMinErrors1 = m_pFun.FromBytesToString(pj.ThisData.PointsName1);
                            m_cZhMinErrors2 = m_pFun.FromBytesToString(p0.ThisData.PointsName1);
                            m_fZhMinErrors = h;
                        }
                        if (m_iZhTimesDays > 0)
                            h = Math.Abs(lf - fH) / m_iZhTimesDays;
                        else
                        {
                            // A span of zero or negative days shows a message once for a new span
                            // and records -99.99 as the rate.
                            if (bWarnDays) MessageBox.Show("累计天数太小!");
                            bWarnDays = false;
                            h = -99.99;
                        }
                        if (h > m_fZhMaxSpeed)
                        {
                            m_cZhMaxSpeed1 = m_pFun.FromBytesToString(pj.ThisData.PointsName1);
                            m_cZhMaxSpeed2 = m_pFun.FromBytesToString(p0.ThisData.PointsName1);
                            m_fZhMaxSpeed = h;
                        }
                        if (h < m_fZhMinSpeed)
                        {
                            m_cZhMinSpeed1 = m_pFun.FromBytesToString(pj.ThisData.PointsName1);
                            m_cZhMinSpeed2 = m_pFun.FromBytesToString(p0.ThisData.PointsName1);
                            m_fZhMinSpeed = h;
                        }
                    }
                }
                else l = 0;

                // lf takes fH even when this point had no data, but n is then 0, so the next point
                // does not pair with it.
                lf = fH;
                n = l;
                pj = p0;
                p0 = p0.Next;
            }
        }

        // 图幅缩放
        private void DrawingMap(bool Tocanvas)
        {
            // Copies the scale, rectangles, scroll and DXF target into m_MapOfBuilding, which the
            // library drawing calls read. The inner left moves 8 pixels right and the inner bottom
            // 7 pixels up, in both the scrolled and the unscrolled rectangle.
            m_MapOfBuilding.fMapScale = m_fDrawingScaleD;
            m_MapOfBuilding.iHeight = pictureBox1.Height;
            m_MapOfBuilding.DXFR14Form = m_DXFR14Form;

            m_MapOfBuilding.iInnerLeft = m_iInnerLeft + 8;
            m_MapOfBuilding.iInnerRight = m_iInnerRight;
            m_MapOfBuilding.iInnerTop = m_iInnerTop;
            m_MapOfBuilding.iInnerBottom = m_iInnerBottom - 7;
            m_MapOfBuilding.iMapInnerLeft = m_iMapInnerLeft + 8;
            m_MapOfBuilding.iMapInnerRight = m_iMapInnerRight;
            m_MapOfBuilding.iMapInnerTop = m_iMapInnerTop;
            m_MapOfBuilding.iMapInnerBottom = m_iMapInnerBottom - 7;

            m_MapOfBuilding.iHorzScrollBarPosition = m_iDx;
            m_MapOfBuilding.iVertScrollBarPosition = m_iDy;

            // The border follows the full map size and the scroll.
            if (m_pLineMapCfg.ThisCfg.m_bOutLine == true)
            {
                m_pFun.m_pen.Color = System.Drawing.Color.Black;
                m_pFun.DrawingMapBorder(Tocanvas,
                                        m_pCommonMessage.iMapWidth,
                                        m_pCommonMessage.iMapHeight,
                                        m_iDx,
                                        m_iDy,
                                        m_pLineMapCfg.ThisCfg.m_iOutLineWidth,
                                        m_DXFR14Form,
                                        m_MapOfBuilding.Canvas,
                                        m_MapOfBuilding.iHeight, 7);

            }
            // The building border is drawn 2 pixels wide; the pen then goes back to 1 for the
            // marks.
            m_pFun.m_pen.Width = 2;
            // 建筑物的范围
            m_pFun.DrawingTheBorderOfBuilding(Tocanvas, m_MapOfBuilding);
            m_pFun.m_pen.Width = 1;

            // 沉降 点的方向
            m_MapOfBuilding.CurveMapCfg.ThisCfg.m_cPointsMarkColor = m_pLineMapCfg.ThisCfg.m_cLoadsLineColor;
            m_MapOfBuilding.CurveMapCfg.ThisCfg.m_iPointsMarkSize = m_pLineMapCfg.ThisCfg.m_iPointMarksSize;
            m_pFun.DrawingSettlementNameAndMarks(Tocanvas, m_MapOfBuilding,
                                                    m_MapOfBuilding.pTriangleNetOfBuilding, null);

            // 智能化坐标方向标记
            m_pCurveMapCfg.ThisCfg.m_bYMark = m_pLineMapCfg.ThisCfg.m_bYMark;

            m_pCurveMapCfg.ThisCfg.m_iYMarkLineWidth = m_pLineMapCfg.ThisCfg.m_iPartLineType;
            // The direction mark sits 40 pixels in from the map's right edge and 30 down from its
            // top, moving with the scroll.
            if (m_pLineMapCfg.ThisCfg.m_bYMark == true)
                m_pFun.DrawingCoordDirectionMark(Tocanvas, m_pCommonMessage.iMapWidth - m_iDx - 40, 30 - m_iDy, true, m_MapOfBuilding);
            m_pFun.m_pen.Color = System.Drawing.Color.Black;
        }

        /// <summary>
        /// Places the unscrolled inner rectangle: each edge margin plus half the outline width,
        /// then the extent times the scale plus 15 pixels. Example: top margin 40 and outline 2
        /// give top 41; a height of 50 m at 3 pixels per metre gives bottom 41 + 150 + 15 = 206.
        /// The scale is then handed to FromScaleSetSize.
        /// </summary>
        private void SetMapForm()
        {
            m_pCommonMessage.iCurrentMapType = 8;
            SetMapParameters();
            m_iMapInnerTop = (int)(m_pCommonMessage.fTopMargin + m_pLineMapCfg.ThisCfg.m_iOutLineWidth / 2);
            m_iMapInnerBottom = (int)(m_iMapInnerTop + m_fDrawingScaleD * (m_fMaxMapY - m_fMinMapY) + 15);
            m_iMapInnerLeft = (int)(m_pCommonMessage.fLeftMargin + m_pLineMapCfg.ThisCfg.m_iOutLineWidth / 2);
            m_iMapInnerRight = (int)(m_iMapInnerLeft + m_fDrawingScaleD * (m_fMaxMapX - m_fMinMapX) + 15);
            m_pCommonMessage.fMapScale = m_fDrawingScaleD;
            m_pFun.FromScaleSetSize(m_pCommonMessage);
        }
        /// <summary>
        /// Converts the configured map size in millimetres to pixels and lets FromSizeSetScale
        /// choose a scale, passing 0 when the extent is narrower than it is tall and 1 otherwise.
        /// Example: 297 mm at 96 dpi gives 1122 pixels. Both sizes use the horizontal DPI.
        /// </summary>
        private void GetMapScale()
        {
            m_pCommonMessage.iMapWidth = (int)(m_fDpiX * m_pLineMapCfg.ThisCfg.m_iMapWidth / 25.4);
            m_pCommonMessage.iMapHeight = (int)(m_fDpiX * m_pLineMapCfg.ThisCfg.m_iMapHeight / 25.4);
            SetMapParameters();
            if (m_pCommonMessage.fMaxMapWidth < m_pCommonMessage.fMaxMapHeight)
                m_pFun.FromSizeSetScale(m_pCommonMessage, 0);
            else
                m_pFun.FromSizeSetScale(m_pCommonMessage, 1);
            m_fDrawingScaleD = m_pCommonMessage.fMapScale;
        }

        /// <summary>
        /// Sets the margins from the font heights and the enabled notes. iNote starts at 1 and goes
        /// up by one for each enabled pair of options. The bottom margin is iNote + 1 note heights
        /// plus 0.3 of a height per note; example: iNote 3 and a height of 12 give 48 + 10.8, plus
        /// the outline width. The side margins are the width of m_fMaxH times 100000 written as an
        /// integer, so 1.5 reserves the width of 150000.
        /// </summary>
        private void SetMapParameters()
        {
            int iNote = 1;
            if (m_pLineMapCfg.ThisCfg.m_bOutPutTimeScale == true || m_pLineMapCfg.ThisCfg.m_bOutPutHScale == true) iNote = iNote + 1;
            if (m_pLineMapCfg.ThisCfg.m_bWriteTimesOnMap == true || m_pLineMapCfg.ThisCfg.m_bH == true) iNote = iNote + 1;
            if (m_pLineMapCfg.ThisCfg.m_bMaxTimeH == true || m_pLineMapCfg.ThisCfg.m_bLastTimesH == true) iNote = iNote + 1;
            if (m_pLineMapCfg.ThisCfg.m_bHSpeed == true || m_pLineMapCfg.ThisCfg.m_bMaxHSpeed == true) iNote = iNote + 1;
            if (m_pLineMapCfg.ThisCfg.m_bMaxTimeHSpeed == true || m_pLineMapCfg.ThisCfg.m_bLastTimesHSpeed == true) iNote = iNote + 1;
        
            // 上
            m_pCommonMessage.fTopMargin = 2 * m_iNameFontHeight + m_iNoteFontHeight + m_pLineMapCfg.ThisCfg.m_iOutLineWidth;
            // 下
            m_pCommonMessage.fBottomMargin = m_iNoteFontHeight * (iNote + 1) + m_iNoteFontHeight * 0.3 * iNote + m_pLineMapCfg.ThisCfg.m_iOutLineWidth;
            // 左右
            m_pCommonMessage.fLeftMargin = (int)(m_pFun.TextSize(m_MapOfBuilding.Canvas, ((int)(m_fMaxH * 100000)).ToString(), 0) / m_MapOfBuilding.fCofForPrinter + m_pLineMapCfg.ThisCfg.m_iOutLineWidth);
            m_pCommonMessage.fRightMargin = m_pCommonMessage.fLeftMargin;
            m_pCommonMessage.fMaxMapWidth = m_fMaxMapX - m_fMinMapX;
            m_pCommonMessage.fMaxMapHeight = m_fMaxMapY - m_fMinMapY;

            m_pCommonMessage.fMaxH = 0;
            m_pCommonMessage.fMinH = 0;
        }

        /// <summary>
        /// Builds OrderedSP from the chosen sequence's text and numbers it through
        /// SetPointsOrderID. Returns false when the order holds no points.
        /// </summary>
        bool GetSelectedPointsOrder() 
        {
            OrderedSP = m_pFun.GetPointsOrderFromString(true, comboBox3.Text.Trim(), true,
                                                                     m_aCurrentBuilding, m_pLineMapCfg);
            m_iPointNums = m_pFun.SetPointsOrderID(OrderedSP, 11, m_pFun.GetBuildingsPointType(m_aCurrentBuilding));
            if (OrderedSP.Next == null) return false; else return true ;
            
            
        }
        /// <summary>
        /// Builds the default order. With m_bLoadsLine set, a draft map form is shown and
        /// refreshed, the order is read from its MapOfBHeader, and the form is disposed. Otherwise,
        /// or when that yields nothing, each child node of the building node whose point has
        /// Checked 7 is copied in tree order, and the first point is copied again at the end, so A,
        /// B, C becomes A, B, C, A. It returns true in every case.
        /// </summary>
        bool GetPointsOrder()
        {
            TDraftMapForm measureForm = null;
            if (m_pLineMapCfg.ThisCfg.m_bLoadsLine)
            {
                measureForm = new TDraftMapForm(m_pLineMapCfg);
                measureForm.OrderedSP = null;
                measureForm.CurrentProject = m_cCurrentProject;
                measureForm.CurrentBuilding = m_aCurrentBuilding;
                measureForm.Show();
                measureForm.pictureBox1.Refresh();
                OrderedSP = m_pFun.GetPointsOrder(true, 0,0,true, measureForm.MapOfBHeader.Next, m_pLineMapCfg.ThisCfg.PointsID);
                m_pFun.SetPointsOrderID(OrderedSP, 11, 1);
                measureForm.Dispose();
            }
            else
            {
                OrderedSP = new SettlementPoints(11, 1);
                OrderedSP.Next = null;
            }

            if (OrderedSP.Next == null)
            {
                SettlementPoints mMP1, mMP2;
                mMP1 = OrderedSP;

                System.Windows.Forms.TreeNode tn = m_pFun.GetTCBNode(m_pCommonMessage.CurrentBuildingNode, m_pCommonMessage.CurrentBuildingLayerNode);
                tn = tn.FirstNode;
                while (tn != null)
                {
                    mMP2 = (SettlementPoints)tn.Tag;
                    if (mMP2.ThisData.Checked == 7)
                    
                    {
                        mMP1.Next = new SettlementPoints(11, 1);
                        mMP1 = mMP1.Next;

                        m_pFun.CopyBytesToBytes(mMP2.ThisData.PointsName1, mMP1.ThisData.PointsName1);
                        m_pFun.CopyBytesToBytes(mMP2.ThisData.PointsName2, mMP1.ThisData.PointsName2);
                        mMP1.ThisData.x = mMP2.ThisData.x;
                        mMP1.ThisData.y = mMP2.ThisData.y;
                        mMP1.ThisData.MeasureNumber = mMP2.ThisData.MeasureNumber;
                        mMP1.ThisData.PointsID = mMP2.ThisData.PointsID;
                        mMP1.ThisData.PointsType= mMP2.ThisData.PointsType;
                        mMP1.PNext = mMP2.PNext;
                        mMP1.ThisData.PointsType = mMP2.ThisData.PointsType;
                        mMP1.ThisData.fData = mMP2.ThisData.fData;
                        mMP1.Next = null;
                    }
                    tn = tn.NextNode;
                }
                // The closing copy needs at least one checked point. With none, OrderedSP.Next
                // is null here and the sequence stays empty.
                mMP2 = OrderedSP.Next;
                if (mMP2 == null) return true;
                mMP1.Next = new SettlementPoints(11, 1);
                mMP1 = mMP1.Next;

                m_pFun.CopyBytesToBytes(mMP2.ThisData.PointsName1, mMP1.ThisData.PointsName1);
                m_pFun.CopyBytesToBytes(mMP2.ThisData.PointsName2, mMP1.ThisData.PointsName2);
                mMP1.ThisData.x = mMP2.ThisData.x;
                mMP1.ThisData.y = mMP2.ThisData.y;
                mMP1.ThisData.MeasureNumber = mMP2.ThisData.MeasureNumber;
                mMP1.ThisData.PointsID = mMP2.ThisData.PointsID;
                mMP1.PNext = mMP2.PNext;
                mMP1.ThisData.PointsType = mMP2.ThisData.PointsType;
                mMP1.ThisData.fData = mMP2.ThisData.fData;
                mMP1.Next = null;
            }
            return true;
        }
        
        /// <summary>
        /// Snapshots the map extent into local fields, which then drive the layout and the scale
        /// labels, and into the extent the tips of this paint widen.
        /// </summary>
        private void GetMaxMinXY()
        {
            m_fMinMapX = m_fNextMinMapX = m_MapOfBuilding.fMinMapX;
            m_fMaxMapX = m_fNextMaxMapX = m_MapOfBuilding.fMaxMapX;
            m_fMinMapY = m_fNextMinMapY = m_MapOfBuilding.fMinMapY;
            m_fMaxMapY = m_fNextMaxMapY = m_MapOfBuilding.fMaxMapY;
            m_fY0 = m_MapOfBuilding.fY0;
            m_fX0 = m_MapOfBuilding.fX0;
        }
        /// <summary>
        /// 注记单位
        /// </summary>
        private void GetNoteUnit()
        {
            // xx is a one-slot buffer that each helper writes its coefficient into; the value is
            // copied out before the next call reuses the slot.
            double[] xx = new double[1];

            m_cHUnit = "水平位移(" + m_pFun.charUnit[m_pLineMapCfg.ThisCfg.m_iMapNoteHUnit] + ")";
            m_cDUnit = "距离(" + m_pFun.charUnit[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] + ")";

            m_fSpeedUnit = m_pFun.GetSpeedUnit(m_pLineMapCfg.ThisCfg.m_iSpeedUnit, m_pLineMapCfg.ThisCfg.m_iMapNoteHUnit, xx);
            m_fSpeedEcof = xx[0];

            m_fTitlUnit = m_pFun.GetTitlUnit(m_pLineMapCfg.ThisCfg.m_iClinUnit, xx);
            m_fTitlEcof = xx[0];
        }
        /// <summary>
        /// Measures the letter H in each font on the current canvas and divides by fCofForPrinter,
        /// giving heights in layout pixels. It leaves the other font selected and passes the note
        /// height to m_MapOfBuilding.
        /// </summary>
        private void GetNoteHeight()
        {
            m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cNameFontName, m_pLineMapCfg.ThisCfg.m_iNameFontSize);
            m_iNameFontHeight = (int)(Math.Abs(m_pFun.TextSize(m_MapOfBuilding.Canvas, "H", 1)) / m_MapOfBuilding.fCofForPrinter);
            m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cOtherFontName, m_pLineMapCfg.ThisCfg.m_iOtherFontSize);
            m_iNoteFontHeight = (int)(Math.Abs(m_pFun.TextSize(m_MapOfBuilding.Canvas, "H", 1)) / m_MapOfBuilding.fCofForPrinter);
            m_MapOfBuilding.iNoteFontHeight = m_iNoteFontHeight;
        }


        /// <summary>
        /// Scans the order for the largest and smallest value between the chosen periods in the
        /// note unit, and sums the path length into m_fMaxD. A maximum below 0.001 becomes 1, so
        /// the margin sizing never works from a tiny or negative maximum.
        /// </summary>
        private void GetMaxMinHD()
        {
            SettlementPoints p0, pj;
            TTimesDate tj, tk;
            double h;

            PointsDataDetail pDetail = new PointsDataDetail();

            m_fMinH = 99999999.0;
            m_fMaxH = -99999999.0;
            m_fMaxD=0;

            m_comboBoxItem = (ComboBoxItem)(comboBox1.Items[comboBox1.SelectedIndex]);
            tj = (TTimesDate)m_comboBoxItem.Value;

            m_comboBoxItem = (ComboBoxItem)(comboBox2.Items[comboBox2.SelectedIndex]);
            tk = (TTimesDate)m_comboBoxItem.Value;
            p0 = OrderedSP.Next;
            
            pj = p0;
            while (p0 != null)
            {
                m_pFun.GetHOfTwoDay(p0, pDetail, m_aCurrentBuilding.BuildingTimesDate, tj, tk,
                                        0, 0, false, 0, 0, false, m_pLineMapCfg.ThisCfg.m_cPointType);
                if (Math.Abs(pDetail.ThisData.fTotalS) < 99999990.0)
                {
                    pDetail.ThisData.fTotalS = m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteHUnit] * pDetail.ThisData.fTotalS / 1000;
                    if (pDetail.ThisData.fTotalS > m_fMaxH) m_fMaxH = pDetail.ThisData.fTotalS;
                    if (pDetail.ThisData.fTotalS < m_fMinH) m_fMinH = pDetail.ThisData.fTotalS;
                }

                h = (p0.ThisData.x - pj.ThisData.x) * (p0.ThisData.x - pj.ThisData.x) +
                            (p0.ThisData.y - pj.ThisData.y) * (p0.ThisData.y - pj.ThisData.y);
                m_fMaxD = m_fMaxD + Math.Sqrt(h);

                pj = p0;
                p0 = p0.Next;
            }
            if (m_fMaxH < 0.001) m_fMaxH = 1;
        }

        private void pictureBox1_MouseWheel(object sender, MouseEventArgs e)
        {
            // The wheel zooms: Delta goes in as dy.
            MouseDownAndDrag(2,0, e.Delta);
        }

        /// <summary>
        /// Mode 1 pans by subtracting the pixel move from the scroll offset. Mode 2 zooms by dy/800
        /// of the current scale, a positive dy shrinking it. Example: scale 2 and dy 120 give 2 −
        /// 0.3 = 1.7, and the displacement scale follows by the same ratio, 0.85. Above the maximum
        /// map size dy is forced positive, below the minimum it is forced negative, and the scale
        /// never drops below m_fMinMapScale. Both modes clear the outline and repaint.
        /// </summary>
        private void MouseDownAndDrag(int MoveOrZoom, int dx, int dy)
        {
            switch (MoveOrZoom)
            {
                // 移图
                case 1:
                    m_iDx -= dx;
                    m_iDy -= dy;
                    break;
                // 缩放
                case 2:
                    if (m_pCommonMessage.iMapWidth > m_pFun.m_iMaxMapSize || m_pCommonMessage.iMapHeight > m_pFun.m_iMaxMapSize)
                        dy = Math.Abs(dy);
                    else
                        if (m_pCommonMessage.iMapWidth < m_pFun.m_iMinMapSize || m_pCommonMessage.iMapHeight < m_pFun.m_iMinMapSize)
                        dy = -Math.Abs(dy);
                    double fo =m_fDrawingScaleD;
                    m_fDrawingScaleD -= (double)dy / 800 * m_fDrawingScaleD;
                    if (m_fDrawingScaleD < m_pFun.m_fMinMapScale) m_fDrawingScaleD = m_pFun.m_fMinMapScale;
                    fo = m_fDrawingScaleD / fo;
                    m_fDrawingScaleH *= fo;

                    break;
            }
            m_iPerX1 = 0;
            m_iPerX2 = 0;
            m_iPerY1 = 0;
            m_iPerY2 = 0;
            m_bReset = false; 
            this.pictureBox1.Refresh();
        }

        /// <summary>
        /// Keeps the from-period before the to-period and saves it, 1-based, in the configuration.
        /// A from index not below the to index resets to 0; example: to index 3 with from 4 gives
        /// 0. That assignment raises this handler again. With fewer than 2 points, nothing happens.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (TimesDate.ThisTD.TimesN <= 2) // 只有一期数据
                return;
            if (m_iPointNums < 2) return;
            if (comboBox1.SelectedIndex > comboBox2.SelectedIndex - 1) comboBox1.SelectedIndex = 0;

            if (m_pLineMapCfg.ThisCfg.m_iFromTime != comboBox1.SelectedIndex+1)
            {
                
                m_pLineMapCfg.ThisCfg.m_iFromTime = comboBox1.SelectedIndex+1;
                m_cSTPjsData.bSTDataSaved = false;
            }
            // Clears the segment list, the warning memory and the outline, and asks for a repaint
            // that recomputes everything.
            m_pGandLine = null;
            m_LastTD = null;
            m_iPerX1 = 0;
            m_iPerX2 = 0;
            m_iPerY1 = 0;
            m_iPerY2 = 0;
            m_bReset = true;
            this.pictureBox1.Invalidate();
        }

        /// <summary>
        /// Keeps the to-period after the from-period: a choice at or before the from-period jumps
        /// to the last period, which raises this handler once more.
        /// </summary>
        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (TimesDate.ThisTD.TimesN <= 2) // 只有一期数据
                return;
            if (m_iPointNums < 2) return;
            if (comboBox2.SelectedIndex < (comboBox1.SelectedIndex + 1)) comboBox2.SelectedIndex = comboBox2.Items.Count - 1;

            m_pGandLine = null;
            m_iPerX1 = 0;
            m_iPerX2 = 0;
            m_iPerY1 = 0;
            m_iPerY2 = 0;
            m_bReset = true;
            this.pictureBox1.Invalidate();
        }

        /// <summary>
        /// Takes focus on every move so the picture box receives wheel events. A left drag pans by
        /// the change since the last position but ignores moves under 2 pixels on both axes;
        /// example: (100,100) to (101,101) does nothing and keeps the old position.
        /// </summary>
        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            if (!this.pictureBox1.Focused) this.pictureBox1.Focus();
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                if ((Math.Abs(e.X - m_iMouseX) < 2) && (Math.Abs(e.Y - m_iMouseY) < 2))
                    return;

                // 改变图形位置
                MouseDownAndDrag(1,e.X - m_iMouseX, e.Y - m_iMouseY);

                m_iMouseX = e.X;
                m_iMouseY = e.Y;
            }
            else
            {
                m_iMouseX = e.X;
                m_iMouseY = e.Y;
            }
        }
        /// <summary>
        /// 略图窗口显示选择的位移图
        /// </summary>
        private void GetCurrentForDraftMap(int x, int y)
        {
            // Looks up the picked segment's two points by name in the order and passes their names
            // to the draft map form, or passes empty names when nothing is picked, then repaints
            // that form.
            if (m_pCatchedLine != null)
            {
                // 指向的两点
                SettlementPoints p1, p2;

                p2 = null;
                p1 = null;
                SettlementPoints pSP = OrderedSP.Next;
                while (pSP != null)
                {
                    if (m_pFun.FromBytesToString(pSP.ThisData.PointsName1) == m_pCatchedLine.sp1)
                        p1 = pSP;
                    if (m_pFun.FromBytesToString(pSP.ThisData.PointsName1) == m_pCatchedLine.sp2)
                        p2 = pSP;
                    pSP = pSP.Next;
                }

                m_cDraftMapForm.cpName1 = m_pFun.FromBytesToString(p1.ThisData.PointsName1);
                m_cDraftMapForm.cpName2 = m_pFun.FromBytesToString(p2.ThisData.PointsName1);
            }
            else
            {
                m_cDraftMapForm.cpName1 = "";
                m_cDraftMapForm.cpName2 = "";
            }
            m_cDraftMapForm.pictureBox1.Refresh();
        }
        /// <summary>
        /// 捕获线
        /// </summary>
        private void CatchLines(int x, int y)
        {
            // 捕获框
            m_pCatchedLine = null;
            // Picks the first segment in m_pGandLine whose box strictly contains (x,y); a box
            // narrower than 40 pixels on an axis grows by 20 on each side of that axis. Example: a
            // segment from x 100 to 110 accepts x from 81 to 129. m_pGandLine must not be null.
            int i1, j1, i2, j2;
            GandLine pLines;
            pLines = m_pGandLine.Next;
            while (pLines != null)
            {

                if (pLines.i1 > pLines.i2)
                {
                    i1 = pLines.i1;
                    i2 = pLines.i2;
                }
                else
                {
                    i2 = pLines.i1;
                    i1 = pLines.i2;
                }
                if (pLines.j1 > pLines.j2)
                {
                    j1 = pLines.j1;
                    j2 = pLines.j2;
                }
                else
                {
                    j2 = pLines.j1;
                    j1 = pLines.j2;
                }
                // 范围
                if (i1 - i2 < 40)
                {
                    i1 = i1 + 20; i2 = i2 - 20;
                }
                if (j1 - j2 < 40)
                {
                    j1 = j1 + 20; j2 = j2 - 20;
                }

                if (x < i1 && x > i2 && y > j2 && y < j1)
                {
                    m_pCatchedLine = pLines;
                    break;
                }
                pLines = pLines.Next;
            }

            if (m_pCatchedLine != null)
            {
                // Reversible lines invert the screen, so drawing the old outline and segment again
                // removes them before the new ones are drawn.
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
                m_ii1 = m_pCatchedLine.i1; m_ij1 = m_pCatchedLine.j1;
                m_ii2 = m_pCatchedLine.i2; m_ij2 = m_pCatchedLine.j2;

                // The outline box starts at the cursor and is 35 pixels wide and one note font
                // height tall.
                m_iPerX1 = x;
                m_iPerX2 = x + 35;
                m_iPerY1 = y;
                m_iPerY2 = y + m_iNoteFontHeight;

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
                // All zero records that no outline is on screen.
                m_iPerX1 = 0;
                m_iPerX2 = 0;
                m_iPerY1 = 0;
                m_iPerY2 = 0;
            }

        }
        /// <summary>
        /// RV_Point maps the point into the picture's client rectangle, and PointToScreen turns it
        /// into the screen coordinates that ControlPaint.DrawReversibleLine expects.
        /// </summary>
        private void RV_MoveTo(double x, double y)
        {
            m_p1 = m_pFun.RV_Point(x, y, this.pictureBox1.ClientRectangle);
            m_p1 = pictureBox1.PointToScreen(m_p1);
        }
        /// <summary>
        /// Each call draws from the last point and makes its own end the next start.
        /// </summary>
        private void RV_LineTo(double x, double y)
        {
            m_p2 = m_pFun.RV_Point(x, y, this.pictureBox1.ClientRectangle);
            m_p2 = pictureBox1.PointToScreen(m_p2);
            ControlPaint.DrawReversibleLine(m_p1, m_p2, System.Drawing.Color.Red);
            m_p1 = m_p2;
        }

        /// <summary>
        /// Records the press point that the first drag move is measured from.
        /// </summary>
        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            m_iMouseX = e.X;
            m_iMouseY = e.Y;
        }

        /// <summary>
        /// Forces a full reload and clears the scroll; the reload also sets the scale to be
        /// recomputed.
        /// </summary>
        private void MapRefresh_Click(object sender, EventArgs e)
        {
            m_bHaveLoadedDate = false;
            m_iDx = 0;
            m_iDy = 0;
            this.pictureBox1.Refresh();
        }

        /// <summary>
        /// Hands both scales and the unit's scale factor to the sizing dialog through the shared
        /// message object. On OK, both scales are read back from it and the map repaints.
        /// </summary>
        private void SetMapScale_Click(object sender, EventArgs e)
        {
            m_pCommonMessage.fMapScale = m_fDrawingScaleD;
            m_pCommonMessage.fHScale = m_fDrawingScaleH;
            m_pCommonMessage.fScaleParameterH = m_pFun.fScaleParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteHUnit];
            m_pCommonMessage.bLoadsLine = false;

            TAdjustMapSizeForm adjust = new TAdjustMapSizeForm(m_cMapName, "水平位移", 8, null, m_pCommonMessage, m_fDpiX, m_fDpiY);
            adjust.m_pLineMapCfg = m_pLineMapCfg;
            if (adjust.ShowDialog() == DialogResult.OK)
            {
                m_fDrawingScaleD = m_pCommonMessage.fMapScale;
                m_fDrawingScaleH = m_pCommonMessage.fHScale;
                this.pictureBox1.Refresh();
            }
            adjust.Dispose();
        }

        /// <summary>
        /// Creates the draft map window once, with its own copy of the order, and starts the timer
        /// that disposes the window after it reports being closed.
        /// </summary>
        private void DisplayMap_Click(object sender, EventArgs e)
        {
            // 创建一个窗口，显示整个图形
            if (m_cDraftMapForm == null)
            {


                m_cDraftMapForm = new TDraftMapForm(m_pLineMapCfg);
                m_cDraftMapForm.Text = DisplayMap.Text + ":" + this.Text; 
                m_cDraftMapForm.OrderedSP = m_pFun.CopyOrderedSP(OrderedSP);
                m_cDraftMapForm.CurrentProject = m_cCurrentProject;
                m_cDraftMapForm.CurrentBuilding = m_aCurrentBuilding;
            }
            m_cDraftMapForm.Show();
            timer1.Enabled = true;
        }

        /// <summary>
        /// Toggles the menu check and stores it as m_bPartLine; the context menu reads it back from
        /// the configuration each time it opens.
        /// </summary>
        private void DrawingSize_Click(object sender, EventArgs e)
        {
            DrawingSize.Checked = !DrawingSize.Checked;
            m_pLineMapCfg.ThisCfg.m_bPartLine = DrawingSize.Checked;
            this.pictureBox1.Refresh();
        }

        /// <summary>
        /// Toggles the slope note of the picked segment. When switched on, the note goes at the
        /// last mouse position, mapped back to map units; example: mouse x 140, inner left 40,
        /// scale 2 and minimum x 100 give 150.
        /// </summary>
        private void MarkGradient_Click(object sender, EventArgs e)
        {
            if (m_pCatchedLine != null)
            {
                m_pCatchedLine.DrawingG = !m_pCatchedLine.DrawingG;
                if (m_pCatchedLine.DrawingG == true)
                {
                    m_pCatchedLine.gx = (m_iMouseX - m_iInnerLeft) / m_fDrawingScaleD + m_fMinMapX;
                    m_pCatchedLine.gy = (m_iInnerBottom - m_iMouseY) / m_fDrawingScaleD + m_fMinMapY;
                }
                this.pictureBox1.Refresh();
            }
        }

        /// <summary>
        /// Same as MarkGradient_Click, for the difference note.
        /// </summary>
        private void MarkPointsError_Click(object sender, EventArgs e)
        {
            if (m_pCatchedLine != null)
            {
                m_pCatchedLine.DrawingE = !m_pCatchedLine.DrawingE;
                if (m_pCatchedLine.DrawingE == true)
                {
                    m_pCatchedLine.ex = (m_iMouseX - m_iInnerLeft) / m_fDrawingScaleD + m_fMinMapX;
                    m_pCatchedLine.ey = (m_iInnerBottom - m_iMouseY) / m_fDrawingScaleD + m_fMinMapY;
                }
                this.pictureBox1.Refresh();
            }
        }

        /// <summary>
        /// Toggles whether the picked segment is drawn; the next pass picks the flag up through
        /// Getdrawing.
        /// </summary>
        private void UnDrawing_Click(object sender, EventArgs e)
        {
            if (m_pCatchedLine != null)
            {
                m_pCatchedLine.Drawing = !m_pCatchedLine.Drawing;
                this.pictureBox1.Refresh();
            }
        }
        // 弹出绘图配置框,如果点击了确定按钮,重新生成位移展开图
        private void MapCfg_Click(object sender, EventArgs e)
        {
            // On OK, rebuilds the default order. When the last entry of the sequence list contains
            // 默认:, that entry is replaced with the new order text and CurrentZKT is reselected
            // while selection events are ignored. The data is then marked unsaved and reloaded.
            TGradientMapCfg2Form mapcfg = new TGradientMapCfg2Form(m_pSysconfig, 11);
            mapcfg.Text = "绘图配置";
            if (mapcfg.ShowDialog() == DialogResult.OK)
            {
                GetPointsOrder();
                string str = m_pFun.GetPointsOrderString(OrderedSP);

                if (comboBox3.Items[comboBox3.Items.Count-1].ToString().Contains("默认:"))
                {
                    m_bCanSelect = false;
                    comboBox3.Items.RemoveAt(comboBox3.Items.Count - 1);
                    ComboBoxItem comboBoxItem = new ComboBoxItem("默认:" + str, null);
                    comboBox3.Items.Add(comboBoxItem);
                    comboBox3.SelectedIndex = m_aCurrentBuilding.ThisData.CurrentZKT;
                    m_bCanSelect = true;
                }
                m_cSTPjsData.bSTDataSaved = false;
                m_bHaveLoadedDate = false;
                pictureBox1.Refresh();
            }
            mapcfg.Dispose();
        }

        private void pictureBox1_DoubleClick(object sender, EventArgs e)
        {
            this.pictureBox1.Refresh();
        }

        /// <summary>
        /// Counts drawn and hidden segments to enable the show-all and hide-all items. Each is
        /// disabled when it would change nothing, and both are disabled when there are no segments.
        /// The items for the picked segment are enabled and labelled from its flags; the note items
        /// are off while its line is hidden or nothing is picked.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            GandLine pLines;
            int i1 = 0, i2 = 0, i=0;
            if (m_pGandLine != null)
            {
                pLines = m_pGandLine.Next;
                while (pLines != null)
                {
                    if (pLines.Drawing == true) i1 = i1 + 1; else i2 = i2 + 1;
                    i++;
                    pLines = pLines.Next;
                }
            }
            if (i2 == i) UnDrawingAll.Enabled = false; else UnDrawingAll.Enabled = true;
            if (i1 == i) DrawingAll.Enabled = false; else DrawingAll.Enabled = true;
            
            
            DrawingSize.Checked = m_pLineMapCfg.ThisCfg.m_bPartLine;

            if (m_pCatchedLine != null)
            {
                UnDrawing.Enabled = true;
                if (m_pCatchedLine.Drawing == true)
                {
                    UnDrawing.Text = "取消当前水平位移展开线";

                    MarkGradient.Enabled = true;
                    if (m_pCatchedLine.DrawingG) MarkGradient.Text = "取消当前斜率注记";
                    else MarkGradient.Text = "添加当前斜率注记";

                    MarkPointsError.Enabled = true;
                    if (m_pCatchedLine.DrawingE) MarkPointsError.Text = "取消当前水平位移差注记";
                    else MarkPointsError.Text = "添加当前水平位移差注记";
                }
                else
                {
                    UnDrawing.Text = "恢复当前水平位移展开线";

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

        /// <summary>
        /// Polls every 200 ms. Once the draft form sets cCloseDraftMapForm, the timer stops and the
        /// form is disposed.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (m_cDraftMapForm == null) return;
            if (m_cDraftMapForm.cCloseDraftMapForm)
            {
                timer1.Enabled = false;
                m_cDraftMapForm.Dispose();
                m_cDraftMapForm = null;
            }
        }

        // 关闭时
        private void SPWY_DisForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stops the timer and disposes the draft window along with this form.
            if (m_cDraftMapForm != null)
            {
                timer1.Enabled = false;
                m_cDraftMapForm.Dispose();
                m_cDraftMapForm = null;
            }

            // Saves the edited orders and the deleted ones only if the order dialog has run.
            if (m_bZKTCganged)
            {
                m_pFun.SaveZKTOrders(m_aCurrentBuilding, m_cBakTCB, m_cDelectedZKTString);
                m_cSTPjsData.bSTDataSaved = false;
            }
            // Writes the chosen sequence index back to the building the form first bound.
            if (m_cBakTCB != null) m_cBakTCB.ThisData.CurrentZKT = m_aCurrentBuilding.ThisData.CurrentZKT;
        }

        /// <summary>
        /// m_pLineMapCfg exists only after Shown, hence the null check.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (m_pLineMapCfg != null)
            {
                m_pLineMapCfg.ThisCfg.m_bDrawAll = checkBox1.Checked;
            }
            m_bReset = true;
            this.pictureBox1.Refresh();
        }

        /// <summary>
        /// Toggles the direction chevrons that both line passes draw.
        /// </summary>
        private void DrawDirc_Click(object sender, EventArgs e)
        {
            DrawDirc.Checked = !DrawDirc.Checked;
            this.pictureBox1.Refresh();
        }

        /// <summary>
        /// Hides every segment; the next paint carries the flags over through Getdrawing.
        /// m_pGandLine must not be null.
        /// </summary>
        private void UnDrawingAll_Click(object sender, EventArgs e)
        {
            GandLine pLines=m_pGandLine.Next;
            while (pLines!=null)
            {
                pLines.Drawing = false;
                pLines = pLines.Next;
            }
            this.pictureBox1.Refresh();
        }

        /// <summary>
        /// Renders the whole unscrolled map into a bitmap one pixel larger than the map size, then
        /// saves it in the format its extension names, or as PNG for any other extension. Refresh
        /// paints at once, so the bitmap is complete before Save. The finally block restores the
        /// screen target and the scroll, repaints, and disposes the bitmap even when saving throws.
        /// </summary>
        private void PictureSaveToFile_Click(object sender, EventArgs e)
        {
            int d, b;
            b = m_iDx;
            d = m_iDy;
            saveFileDialog1.DefaultExt = "png";
            saveFileDialog1.Filter = "BMP图形文件(*.bmp)|*.bmp|" +
                                     "JPEG图形文件(*.jpeg)|*.jpeg|" +
                                     "JPEG图形文件(*.jpg)|*.jpg|" +
                                     "网络图形文件(*.png)|*.png";
            saveFileDialog1.Title = "保存图形文件";
            saveFileDialog1.FileName =  m_cMapName + "_2";
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                m_Bitmap = m_pFun.GetABitmap(m_pCommonMessage.iMapWidth + 1, m_pCommonMessage.iMapHeight + 1);
                if (m_Bitmap == null) return;
                try
                {
                m_iCanvasType = 1;
                m_iDx = 0; m_iDy = 0;
                this.pictureBox1.Refresh();
                switch (System.IO.Path.GetExtension(saveFileDialog1.FileName).ToLower())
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
                    default:
                        m_Bitmap.Save(saveFileDialog1.FileName, System.Drawing.Imaging.ImageFormat.Png);
                        break;
                }

                }
                finally
                {
                m_iCanvasType = 0;
                m_iDx = b; m_iDy = d;
                this.pictureBox1.Refresh();
                m_Bitmap.Dispose(); m_Bitmap = null;
                }
                
            }
        }

        /// <summary>
        /// Shows every segment; m_pGandLine must not be null.
        /// </summary>
        private void DrawingAll_Click(object sender, EventArgs e)
        {
            GandLine pLines = m_pGandLine.Next;
            while (pLines != null)
            {
                pLines.Drawing = true;
                pLines = pLines.Next;
            }
            this.pictureBox1.Refresh();
        }

     

        /// <summary>
        /// Draws the prepared bitmap at its own size; with OriginAtMargins set, 0,0 is the margin
        /// corner of the page.
        /// </summary>
        private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            e.Graphics.DrawImage(m_Bitmap, 0, 0, m_Bitmap.Width, m_Bitmap.Height);
       }

        /// <summary>
        /// Renders the map into a bitmap as the save does, restores the screen view, then previews
        /// a document whose page handler draws that bitmap. The bitmap has to stay alive until the
        /// modal preview closes, because printing reads it; only after that is it disposed.
        /// </summary>
        private void PrintPicture_Click(object sender, EventArgs e)
        {
            // 窗口
            int d, b;
            b = m_iDx;
            d = m_iDy;

            m_Bitmap = m_pFun.GetABitmap(m_pCommonMessage.iMapWidth + 1, m_pCommonMessage.iMapHeight + 1);
            if (m_Bitmap == null) return;
            m_iCanvasType = 1;
            m_iDx = 0; m_iDy = 0;
            this.pictureBox1.Refresh();
            m_iCanvasType = 0;
            m_iDx = b; m_iDy = d;
            this.pictureBox1.Refresh();

            System.Drawing.Printing.PrintDocument printDocument1 = new System.Drawing.Printing.PrintDocument();
            printDocument1.PrintPage +=new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);

            printDocument1.OriginAtMargins = true;
            printDocument1.DocumentName =  m_cMapName;

            m_pFun.SetPageMargins(printDocument1, m_Bitmap);

            printPreviewDialog1.Document = printDocument1;
            printPreviewDialog1.ShowDialog();


            m_Bitmap.Dispose(); m_Bitmap = null;
            printDocument1.Dispose();
        }

        /// <summary>
        /// Collects the drawing into a new DXF collector through one unscrolled repaint with canvas
        /// type 3, restores the screen view, then writes the file and disposes the collector.
        /// </summary>
        private void DXFR141_Click(object sender, EventArgs e)
        {

            int iDx, iDy;
            iDx = m_iDx;
            iDy = m_iDy;
            saveFileDialog1.DefaultExt = "dxf";
            saveFileDialog1.Filter = "AutoCAD数据交换文件(*.dxf)|*.dxf";
            saveFileDialog1.Title = "存成 dxf 格式图形文件";
            saveFileDialog1.FileName = m_cMapName + "_2";
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                m_DXFR14Form = new TDXFR14Form();
                m_iCanvasType = 3;
                m_iDx = 0; m_iDy = 0;
                m_DXFR14Form.AdjustScale = 1;
                m_DXFR14Form.fOffsetX = 0;
                m_DXFR14Form.fOffsetY = 0;
                this.pictureBox1.Refresh();

                m_iCanvasType = 0;
                m_iDx = iDx; m_iDy = iDy;
                this.pictureBox1.Refresh();


                m_DXFR14Form.SaveToDxfFile(saveFileDialog1.FileName);
                m_DXFR14Form.Dispose();
                m_DXFR14Form = null;
            }
        }

        /// <summary>
        /// Binds and checks the building, and stops only when nothing was bound or the form has
        /// been closed; too few checked points do not stop it. It then creates the line
        /// configuration, which the paint and the handlers need, and fills the sequence list.
        /// </summary>
        private void ZBWY_DisForm_Shown(object sender, EventArgs e)
        {
            if (!TestCurrentNode() && (m_aCurrentBuilding == null || this.IsDisposed)) return;
            m_pLineMapCfg = new TLineMapCfg(8, 11);
            m_pLineMapCfg.ThisCfg.m_bDrawAll = false;
            m_pLineMapCfg.ThisCfg.m_bOutPutTimeScale = true;
            m_pLineMapCfg.ThisCfg.m_bOutPutHScale = true;
            
            SetZKTCombox();
        }
        /// <summary>
        /// Builds the default order text and lets InsertZKTStrings fill the sequence list for the
        /// building. With no selection, the picture stays disabled.
        /// </summary>
        private void SetZKTCombox()
        {
            GetPointsOrder();
            string s1 = m_pFun.GetPointsOrderString(OrderedSP);
            m_pFun.InsertZKTStrings(s1, m_aCurrentBuilding, comboBox3);
            if (comboBox3.SelectedIndex < 0) pictureBox1.Enabled = false;

           
        }

        /// <summary>
        /// Gives the order dialog the full list of checked points by running GetPointsOrder with
        /// m_bLoadsLine off, then restores the flag and the previous OrderedSP. Once the dialog
        /// closes, whichever way, the orders count as changed and the sequence list is rebuilt.
        /// </summary>
        private void InputOrder_Click(object sender, EventArgs e)
        {
            TInputPointsOrderForm mForm = new TInputPointsOrderForm(m_pLineMapCfg);

            mForm.Text = InputOrder.Text + ":" + this.Text;
            
            SettlementPoints r0 = OrderedSP;

            bool bk = m_pLineMapCfg.ThisCfg.m_bLoadsLine;

            m_pLineMapCfg.ThisCfg.m_bLoadsLine = false;
            GetPointsOrder();

            mForm.TotalOrderedSP = OrderedSP;

            m_pLineMapCfg.ThisCfg.m_bLoadsLine = bk;
            
            OrderedSP = r0;

            mForm.CurrentProject = m_cCurrentProject;
            mForm.CurrentBuilding = m_aCurrentBuilding;
            
            mForm.m_cDelectedZKTString = m_cDelectedZKTString;
            for (int i = 0; i < comboBox3.Items.Count; i++) mForm.comboBox1.Items.Add(comboBox3.Items[i].ToString());
            
            mForm.ShowDialog();

            m_bZKTCganged = true;

            SetZKTCombox();

            mForm.Dispose();
        }

        /// <summary>
        /// Stores the chosen sequence index in the building and forces a reload with that order.
        /// The change is ignored while m_bCanSelect is false.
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
