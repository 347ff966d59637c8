/*
 * Draws strut axial force (支撑轴力) time charts for one building layer in a window. Map type 3 plots
 * the value history of every checked point, 4 their change speed, 5 the speed of one chosen point
 * and 6 the speed of the layer mean. On the first paint, or after anything clears
 * m_bHaveLoadedDate, a loader builds a dummy-headed list of series, each with its own dummy-headed
 * point list and with an optional 荷载线 load-line entry always last, and SetUpDowns fills the period
 * combo boxes. Every paint then runs SettlementLineMass, which fills the shared m_MapParameters
 * step by step and hands it to TFunctions helpers; speed maps put speed into H with SwpBuffer(0)
 * before drawing and restore it with SwpBuffer(1) afterwards. Wheel and drag change the scales and
 * pan offsets, and curve labels can be caught and dragged with XOR feedback. Bitmap, print and DXF
 * export reuse the same paint path by switching m_iCanvasType and clearing the pan offsets around
 * a synchronous Refresh.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

namespace Settlement10x
{
    public class ZCZL_MassLineForm : Form
    {
        /// <summary>
        /// Helper that does the actual drawing, scaling, date and string conversion; several of its
        /// calls here also rely on its shared m_pen, m_font and m_fontSize, which this form sets
        /// just before drawing lines or text.
        /// </summary>
        TFunctions m_pFun = new TFunctions();

        /// <summary>
        /// Set by the caller: 3 and 4 load every checked point through LoadPointFile, 5 one point
        /// through LoadPointData, 6 the layer mean through GetOneBuildingsMean; every type except 3
        /// draws speed by swapping it into H with SwpBuffer.
        /// </summary>
        public int m_iMapType;                              // 地图类型(指向做哪种类型的图)

        /// <summary>
        /// While false, the next SettlementLineMass reloads config, series lists and period combos;
        /// the refresh menu, the config dialog, a change in the number of checked points and, for
        /// type 6, a new start period set it back to false.
        /// </summary>
        public Boolean m_bHaveLoadedDate;
        public String m_cProjectName;

        /// <summary>
        /// Passed to GetALineMapCfg to fetch this map type's line-chart settings, and on to the
        /// data detail dialog.
        /// </summary>
        public SysConfig m_pSysconfig;

        /// <summary>
        /// State shared with the rest of the program: the selected tree nodes read by
        /// TestCurrentNode, the margins and map sizes read by SetMapForm, and the scale values
        /// exchanged with the map size dialog. The first paint reads it, so it must be set before
        /// the form is shown.
        /// </summary>
        public TCommonMessage m_pCommonMessage;

        /// <summary>
        /// Refreshed from m_pCommonMessage whenever the selected tree node changes; its project
        /// name goes into map titles.
        /// </summary>
        private TSTProject m_cCurrentProject;                //全局指针
        private Building m_cTCB = null;                     //根据节点地址判定这是哪栋建筑物
        /// <summary>
        /// Layer this form was first bound to; once set, a selection that resolves to another layer
        /// closes the form.
        /// </summary>
        private Building m_cBakTCB = null;
        /// <summary>
        /// Layer whose checked points and measurement dates are drawn; set once, together with
        /// m_cBakTCB.
        /// </summary>
        private Building m_cCurrentBuilding;
        /// <summary>
        /// Set by the caller; map type 5 needs it, since LoadPointData returns false and the form
        /// closes when it is null.
        /// </summary>
        public SettlementPoints m_cCurrentPoint;
        /// <summary>
        /// Its bSTDataSaved flag is cleared whenever a setting kept in the project changes, so it
        /// must be set before comboBox6 or the config dialog is used.
        /// </summary>
        public TSettlementData m_cSTPjsData = null;

        private TreeNode m_cTCBNode = null;
        private TreeNode m_cCurrentNode = null;                           //节点
        private TreeNode m_cCurrentBuildingNode;
 
        /// <summary>
        /// Dummy head of the series list; real series start at MNext, and the 荷载线 load-line entry,
        /// when present, is the last one, which is why several loops stop at it with break.
        /// </summary>
        private TMassPointsData m_pTMassPointData = null;
        /// <summary>
        /// The 荷载线 entry appended by PreLoadsPointer; its point list is built lazily by SetLoads
        /// and dropped by comboBox1_SelectedIndexChanged so it can be rebuilt from another series.
        /// </summary>
        private TMassPointsData m_MLoadsData = null;
        
        /// <summary>
        /// Single mutable parameter block shared by every TFunctions drawing call; each paint fills
        /// it in a fixed order, and its scale fields hold values below 0.000001 to mean not yet
        /// computed.
        /// </summary>
        private TMapParameters m_MapParameters = new TMapParameters();

        /// <summary>
        /// Never changed in this class; it is passed to the helpers and, being 1, makes a part line
        /// reserve space under the frame.
        /// </summary>
        private Int32 m_iDrawDirection = 1;
        
        /// <summary>
        /// Left holding the name of the last labelled value series counted in
        /// DrawingSetSettlemenNote.
        /// </summary>
        private String m_cPointName;
        /// <summary>
        /// Title built by GetSettlementMapName; also the default export file name and the print job
        /// name.
        /// </summary>
        private String m_cMapName;
        /// <summary>
        /// Name handed to the data detail dialog, built by each loader from project, building and
        /// layer.
        /// </summary>
        private String m_cDataFileName;

        /// <summary>
        /// True while a curve label is under the mouse; a left drag then moves that label instead
        /// of panning the map.
        /// </summary>
        private Boolean m_bCatchedName = false;

        /// <summary>
        /// Series whose label CatchSetSettlemenPointNames caught; cleared on reload because the
        /// list it points into is rebuilt.
        /// </summary>
        private TMassPointsData m_pMCurrentPoint = null;           // 选中的点
        /// <summary>
        /// Number of checked points seen by the last TestCurrentNode; a different count forces a
        /// reload.
        /// </summary>
        private Int32 m_iMCurrentPointNum;

        /// <summary>
        /// Only 0, 1 and 3 are set in this class, each export switching to its type just for one
        /// synchronous Refresh and back to 0.
        /// </summary>
        private int m_iCanvasType;                        // 0:显示器 1:位图 2:打印机 3:DXF文件
        /// <summary>
        /// Report window filled by GetOneSectionMeanData in map type 6 and shown by button1; a
        /// previous one is disposed before a new one is created.
        /// </summary>
        private TInformationForm ShowInsertPForm = null;

        /// <summary>
        /// Pan offsets subtracted from the frame edges on each paint, changed by drag and wheel,
        /// and reset to 0 when the scale is recomputed or an export renders.
        /// </summary>
        private int m_iDx;                              // 图形偏移量(pixel)
        private int m_iDy;
        /// <summary>
        /// Screen points for reversible XOR drawing; m_p1 is the pen position RV_LineTo draws from
        /// and then advances.
        /// </summary>
        private Point m_p1, m_p2;

        /// <summary>
        /// Vector drawing target, set only while DXF export renders.
        /// </summary>
        private TDXFR14Form m_DXFR14Form = null;

        /// <summary>
        /// Off-screen drawing target, alive only during bitmap save or print.
        /// </summary>
        private Bitmap m_Bitmap = null;

        /// <summary>
        /// Box of the label drawn in XOR; left equal to right means nothing is on screen, so the
        /// next XOR pass has nothing to erase.
        /// </summary>
        private int m_iTextLeft = 0, m_iTextRight = 0, m_iTextTop = 0, m_iTextBottom = 0;// 矩形
        /// <summary>
        /// Ends of the XOR leader line last drawn, kept so the next pass can draw it again to erase
        /// it.
        /// </summary>
        private int m_iFromx, m_iFromy, m_iTox, m_iToy;

        /// <summary>
        /// False while SetUpDowns refills the period combos, so comboBox6_SelectedIndexChanged
        /// ignores the events that refill raises.
        /// </summary>
        private bool Reload = false;
        /// <summary>
        /// Last mouse position, used for drag deltas and the 2-pixel dead zone.
        /// </summary>
        private int m_iMouseX=0;
        private int m_iMouseY=0;

        /// <summary>
        /// LoadPointFile sets it to the series count and the single-series loaders to 0; only above
        /// 1 does DrawingPointMarks pass a running example index.
        /// </summary>
        private int m_iDrawMarkExamples = 0;            // 画点示例的测点数

        /// <summary>
        /// Resolution of the last painted surface, passed to GetMapScale and to the map size
        /// dialog.
        /// </summary>
        private double m_fDpiX, m_fDpiY;

        /// <summary>
        /// Builds the controls, attaches the wheel handler, marks all scales as uncomputed and lays
        /// out the toolbar; configuration and data wait for the first paint.
        /// </summary>
        public ZCZL_MassLineForm()
        {
            InitializeComponent();

            // Wheel zoom goes through MouseDownAndDrag mode 2; pictureBox1_MouseMove gives the box
            // focus so it receives wheel events.
            pictureBox1.MouseWheel += new MouseEventHandler(pictureBox1_MouseWheel);

            // Negative day and load scales make the first SettlementLineMass call GetMapScale;
            // reloads and period changes set -1 again for the same effect.
            m_MapParameters.fDrawingScaleD = -1;
            m_MapParameters.fDrawingScaleT = -1;

            m_MapParameters.fSpeedEcof = 1;

            // Assigned by SetMapCfgs when data is first loaded.
            m_MapParameters.LineMapCfg = null;

            // Loads the cursor from a resource stored next to this type's namespace.
            this.Cursor = new Cursor(this.GetType(), "CursorHand.cur");
            AdjustNoteBoxDis();
        }

        /// <summary>
        /// Lines up the toolbar pair by pair with AdjustToRight, left to right along each row: the
        /// first row holds the start, from and to period combos with their labels, the second the
        /// series combo and colour swatch; button1 is paired with label4 as comboBox4 is.
        /// </summary>
        private void AdjustNoteBoxDis()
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

        /// <summary>
        /// The form draws nothing itself: it publishes its map type, checks that the selection
        /// still fits, then repaints the picture box where the chart is drawn.
        /// </summary>
        private void ZCZL_MassLineFrom_Paint(object sender, PaintEventArgs e)
        {
            m_pCommonMessage.iCurrentMapType = m_iMapType;
            if (!TestCurrentNode())
                return;

            pictureBox1.Invalidate();
        }

        /// <summary>
        /// Returns whether drawing may go on. A grid edit in progress only skips the paint.
        /// Otherwise the layer for the current selection is recomputed and, when the selected node
        /// has changed, the form closes for no layer, a BuildingID other than 12 or a layer other
        /// than the one it was first bound to. It also closes when no point of the layer has
        /// Checked 7, and marks data for reload when that count changes.
        /// </summary>
        private Boolean TestCurrentNode()          // testing current node
        {
            // Skips without closing, so drawing resumes once the edit ends.
            if (m_pCommonMessage.StringGridOnEniting)
                 return false;

            m_cTCBNode = m_pFun.GetTCBNode(m_pCommonMessage.CurrentBuildingNode, m_pCommonMessage.CurrentBuildingLayerNode);
            m_cTCB = m_pFun.GetTCB(m_pCommonMessage.CurrentBuilding, m_pCommonMessage.CurrentBuildingLayer);

            // Reference comparison: full validation runs only when a different tree node is
            // selected.
            if (m_cCurrentNode != m_pCommonMessage.CurrentNode)
            {
                m_cCurrentNode = m_pCommonMessage.CurrentNode;
                m_cCurrentProject = m_pCommonMessage.CurrentProject;

                if (m_cTCB == null)
                {
                    this.Close();
                    return false;
                }
                // 12 is also the building type SetMapCfgs passes to GetALineMapCfg.
                if (m_cTCB.ThisData.BuildingID != 12)
                {
                    this.Close();
                    return false;
                }
                // First binding: remember the layer and start with no points counted and nothing
                // loaded.
                if (m_cBakTCB == null)
                {
                    m_cBakTCB = m_cTCB;

                    m_cCurrentBuilding = m_cTCB;
                    m_cCurrentBuildingNode = m_cTCBNode;

                    m_iMCurrentPointNum = 0;
                    m_bHaveLoadedDate = false;
                }
                else
                {
                    // Selection moved to another layer: this window closes rather than switching.
                    if (m_cBakTCB != m_cTCB)
                    {
                        this.Close();
                        return false;
                    }
                }
            }

            // Counted from the layer's own list on every paint, so checking or unchecking a point
            // is noticed; 3 checked points becoming 4 sets m_bHaveLoadedDate false and the next
            // draw reloads.
            int iMPointNum = 0;
            for (SettlementPoints pSP = m_cCurrentBuilding.SNext; pSP != null; pSP = pSP.Next)
            {
                if (pSP.ThisData.Checked == 7)
                    iMPointNum++;
            }
            if (iMPointNum == 0)
            {
                this.Close();
                return false;
            }

            if (iMPointNum != m_iMCurrentPointNum)
            {
                m_iMCurrentPointNum = iMPointNum;
                m_bHaveLoadedDate = false;
            }
            return true;
        }
  
        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            Graphics gs = e.Graphics;
            // Under Mono a form covered by its controls gets no Paint of its own when first shown,
            // so the first picture paint runs the form's TestCurrentNode itself.
            if (m_cCurrentBuilding == null && !TestCurrentNode()) return;
            // Bitmap export: PictureSaveToFile and PrintPicture call Refresh with canvas type 1,
            // and this paint then draws into m_Bitmap instead of the screen.
            if (m_iCanvasType == 1)
                gs = Graphics.FromImage(m_Bitmap);

            gs.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;

            // Stored for GetMapScale and the map size dialog, which need the resolution of the
            // surface being drawn.
            m_fDpiX = gs.DpiX;
            m_fDpiY = gs.DpiY;

            SettlementLineMass(gs);
        }

        //绘出ζi-ti之间的关系曲线.
        private void SettlementLineMass(Graphics gs)
        {
            // Whole drawing pipeline in a fixed order: reload when needed, pick the canvas,
            // compute day range, day counts and notes, derive value ranges and grid, put speeds
            // into H for speed maps, compute the scale if unset and the frame minus the pan, then
            // draw grid, axis notes, marks, curves, labels, load line, part line and title, and
            // finally restore H. Each step reads m_MapParameters fields filled by the steps before
            // it.
            Int32 x, y;
            Boolean bRec;

            // One-element array used as an out parameter for the coefficient GetSpeedUnit returns.
            Double[] fSpeedEcof = new Double[1];

            // Reload path, run on the first paint and after anything clears m_bHaveLoadedDate.
            if (!m_bHaveLoadedDate)
            {
                // Must come first: the loaders read colours and the load-line switch from the
                // LineMapCfg set here.
                SetMapCfgs();
                switch (m_iMapType)
                {
                    // Types 3 and 4 load every checked point and show the checkbox, checked when
                    // the config does not draw all times.
                    case 3:
                        m_bHaveLoadedDate = LoadPointFile();
                        checkBox1.Visible = true;
                        checkBox1.Checked = !m_MapParameters.LineMapCfg.ThisCfg.m_bDrawAllTimes;
                        break;
                    case 4:
                        m_bHaveLoadedDate = LoadPointFile();
                        checkBox1.Visible = true;
                        checkBox1.Checked = !m_MapParameters.LineMapCfg.ThisCfg.m_bDrawAllTimes;
                        break;
                    // Type 5 loads only m_cCurrentPoint; type 6 loads the layer mean.
                    case 5:
                        m_bHaveLoadedDate = LoadPointData();
                        break;
                    case 6:
                        m_bHaveLoadedDate = GetOneBuildingsMean();
                        break;
                }

                // Also reached for a map type outside 3 to 6, where no loader runs and the flag
                // stays false.
                if (!m_bHaveLoadedDate)
                {
                    this.Close();
                    return;
                }

                // 确定组合图的Times数
                SetUpDowns();

                // Fresh lists: no label box on screen, scale to be recomputed, and the caught
                // series forgotten since it pointed into the old list.
                m_iTextLeft = m_iTextRight;
                m_MapParameters.fDrawingScaleD = -1;
                m_pMCurrentPoint = null;
            }

            // bRec true draws on a Graphics; the DXF case sets it false so each helper sends its
            // output to m_DXFR14Form, with iHeight used to flip y as the TextToDxf calls here do.
            bRec = true;
            switch (m_iCanvasType)
            {
                case 0:
                    m_MapParameters.Canvas = gs;
                    x = this.Width;
                    y = this.Height;
                    break;
                case 1:          // 位图文件
                    m_MapParameters.Canvas = gs;
                    x = m_Bitmap.Width;
                    y = m_Bitmap.Height;
                    break;
                case 2:               // 打印机
                    break;
                case 3:              // 矢量图文件
                    m_MapParameters.Canvas = gs;
                    x = this.Width;
                    y = this.Height;
                    m_MapParameters.DXFR14Form = m_DXFR14Form;
                    m_MapParameters.iHeight = this.Height;
                    bRec = false;
                    break;
            }

            // Cleared before the date check, so a failed range leaves a blank white picture.
            m_MapParameters.Canvas.Clear(Color.White);
            if (!m_pFun.GetFromDayAndToDay(m_MapParameters))
                return;

            // 计算天数
            CalCulateDays();
            // Runs after CalCulateDays has set the day counts of every value series.
            CalCulateSettlementNotesMassZCZL();

            // Speed type 1, titled 本期 in GetSettlementMapName, replaces each Speed with ThisSpeed
            // before ranges are taken.
            if (m_MapParameters.LineMapCfg.ThisCfg.m_iSpeedType == 1)
                DealwithThisSpeed();

            // Font heights come first; the speed coefficient must be stored before
            // GetMaxMinHandDays, which uses it for the design speed limit.
            m_pFun.GetNoteHeight(m_MapParameters);
            m_MapParameters.cSpeedUnit = m_pFun.GetSpeedUnit(
                m_MapParameters.LineMapCfg.ThisCfg.m_iSpeedUnit, 3, fSpeedEcof);
            m_MapParameters.fSpeedEcof = fSpeedEcof[0];
            GetMaxMinHandDays();

            // Type 3 keeps the value axis. Speed maps take the speed range as the H range and the
            // speed interval as the H note interval, then SwpBuffer(0) puts the scaled speeds into
            // H, so the rest of the pass treats speed like any value.
            if (m_iMapType == 3)
                m_pFun.GetHNoteUnitandDatascaleZCZL(0, m_MapParameters);
            else
            {
                m_pFun.GetHNoteUnitandDatascaleZCZL(2, m_MapParameters);
                m_MapParameters.iMaxH = m_MapParameters.iMaxS;
                m_MapParameters.iMinH = m_MapParameters.iMinS;
                m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteHIntever =
                    m_MapParameters.LineMapCfg.ThisCfg.m_iMapSpeedIntever;

                SwpBuffer(0);
            }

            // Scale is recomputed only when unset, as after a reload, a period change or the
            // initial -1; the pan is dropped too so the new chart starts at the origin.
            if (m_MapParameters.fDrawingScaleD < 0.000001)
            {
                m_pFun.GetMapScale(m_MapParameters.LineMapCfg.ThisCfg.m_iMapWidth,
                    m_MapParameters.LineMapCfg.ThisCfg.m_iMapHeight, 
                    m_pCommonMessage, m_MapParameters , m_fDpiX , m_fDpiY);
                m_iDx = 0;
                m_iDy = 0;
            }
            // Frame edges in map space; the next lines shift them by the pan.
            SetMapForm();

            // An inner left of 80 with m_iDx 30 gives 50, so the whole chart moves 30 pixels left.
            m_MapParameters.iInnerLeft = m_MapParameters.iMapInnerLeft - m_iDx;
            m_MapParameters.iInnerRight = m_MapParameters.iMapInnerRight - m_iDx;
            m_MapParameters.iInnerTop = m_MapParameters.iMapInnerTop - m_iDy;
            m_MapParameters.iInnerBottom = m_MapParameters.iMapInnerBottom - m_iDy;

            // Helpers receive the pan as scrollbar positions.
            m_MapParameters.iHorzScrollBarPosition = m_iDx;
            m_MapParameters.iVertScrollBarPosition = m_iDy;

            // Note unit 2 is in force for grid and axis notes and 3 for the rest of the pass; both
            // values are read by TFunctions.
            m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteHUnit = 2;
            m_pFun.DrawingMapLineAndGrid(bRec, m_pCommonMessage, m_MapParameters);

            // With a part line and draw direction 1, 1.4 note-font heights stay free under the
            // frame: a 12-pixel font lifts the bottom by 16 pixels while notes, marks, curves,
            // labels and the load line are drawn, and the bottom is restored before the part line
            // uses the full frame.
            Double iHesi = 0;
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bPartLine && m_iDrawDirection == 1)
                iHesi = m_MapParameters.iNoteFontHeight * 1.4;

            m_MapParameters.iInnerBottom -= (int)iHesi;
            m_pFun.DrawingMapNote(bRec, m_iDrawDirection, m_pCommonMessage, m_MapParameters);
            m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteHUnit = 3;

            // Marks come first so the curves are drawn over them.
            DrawingPointMarks(bRec);
            DrawingSettlementLine(bRec);

            if (DrawingNames.Checked)
                DrawingSetSettlemenPointNames(bRec);

            if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine)
                DrawingLoadsLineInSettlementMap(bRec);

            m_MapParameters.iInnerBottom += (int)iHesi;
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bPartLine)
                 m_pFun.DrawingPartLineAndNote(bRec , m_MapParameters);

            DrawingSetSettlemenNote(bRec);

            // Pairs with SwpBuffer(0) above; H gets the saved values back.
            if (m_iMapType != 3)
                SwpBuffer(1);
        }

        //处理速度图时的本期速度值
        private void DealwithThisSpeed()
        {
            // For every value series, from the first point of the drawing period onward, Speed is
            // overwritten with ThisSpeed; the overwrite lasts until the series list is reloaded.
            for (TMassPointsData pMPD = m_pTMassPointData.MNext; pMPD != null; pMPD = pMPD.MNext)
            {
                if (pMPD.PointName == "荷载线")
                    continue;

                TSettlementPointData pSPtD = m_pFun.GetFirstPoint(pMPD.PNext, m_MapParameters.TimesDate.Next, m_MapParameters);
                TSettlementPointData pSPtDbak = pSPtD;

                for (; pSPtD != null; pSPtD = pSPtD.Next)
                {
                    pSPtD.ThisData.Speed = pSPtD.ThisData.ThisSpeed;
                }
            }
        }

        /// <summary>
        /// Draws the title above the frame when configured, then the note block through the helper;
        /// the count of labelled value series decides whether the title says 组合 and is passed on as
        /// iPointNo.
        /// </summary>
        private void DrawingSetSettlemenNote(Boolean ToCanvas)       //绘制注记信息
        {
            Int32 i, stepy;
            Int32 n = 0;

            Double fN;
            // Counts value series whose label is on, skipping the load line.
            for (TMassPointsData pMPD = m_pTMassPointData.MNext; pMPD != null; pMPD = pMPD.MNext)
            {
                if (pMPD.drawname && pMPD.PointName != "荷载线")
                {
                    n++;
                    m_cPointName = pMPD.PointName;
                }
            }

            if (m_MapParameters.LineMapCfg.ThisCfg.m_bMapName)
            {
                GetSettlementMapName(n);

                // Date type 6 with interval 0 allows 1.5 times the rotated date width, every other
                // case once.
                fN = 1;
                if (m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteDateType == 6 &&
                    m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteDateIntever == 0)
                    fN = 1.5;

                m_pFun.SetFont(m_MapParameters.LineMapCfg.ThisCfg.m_cOtherFontName, m_MapParameters.LineMapCfg.ThisCfg.m_iOtherFontSize);
                // A sample date string measured in the other font gives the width of one date
                // label.
                m_pFun.m_fontSize = m_MapParameters.Canvas.MeasureString(".1999.99.99.", m_pFun.m_font);
                // Horizontal date labels put the title one name-font height plus 2.2 note heights
                // above the frame; rotated labels use 1.5 name heights plus the date width times
                // the sine of the angle, so a 60-pixel date at 30 degrees adds 30 pixels.
                if (m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteDateDirection == 0)
                    stepy = (int)(m_MapParameters.iInnerTop - m_MapParameters.iNameFontHeight * 1.0 - m_MapParameters.iNoteFontHeight * 2.2);
                else
                    stepy = (int)(m_MapParameters.iInnerTop - m_MapParameters.iNameFontHeight * 1.5 -
                        fN * m_pFun.m_fontSize.Width * Math.Sin(m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteDateDirection * 3.1415926 / 180));
                // With the load line stacked above the frame, the title also moves up by that
                // band's height.
                if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine && m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                    stepy -= (int)((m_MapParameters.iMaxT - m_MapParameters.iMinT) * m_MapParameters.fDrawingScaleT);

                m_pFun.SetFont(m_MapParameters.LineMapCfg.ThisCfg.m_cNameFontName,
                    m_MapParameters.LineMapCfg.ThisCfg.m_iNameFontSize);
                m_pFun.m_fontSize = m_MapParameters.Canvas.MeasureString(m_cMapName, m_pFun.m_font);
                // Horizontally centred on the frame.
                i = (int)((m_MapParameters.iInnerLeft + m_MapParameters.iInnerRight) / 2 - m_pFun.m_fontSize.Width/2);

                // DXF y grows upward, so text goes in at iHeight minus the screen y.
                if (ToCanvas)
                    m_pFun.TextOutA(m_MapParameters.Canvas, i, stepy, m_cMapName);
                else
                     m_DXFR14Form.TextToDxf(i, m_MapParameters.iHeight - stepy, 12, m_cMapName);
            }

            // The helper gets the labelled series count and the text pieces for this chart.
            m_MapParameters.iPointNo = n;
            m_pFun.DrawingSetSettlemenNote(ToCanvas,
                                                    m_iDrawDirection,
                                                    m_MapParameters,
                                                    m_iMapType,
                                                    "大", "支撑轴力", "变化", "", 1);
        }

        /// <summary>
        /// Builds m_cMapName from the chart kind and the configured name type. The period is shown
        /// with the 1-based indexes of comboBox3 and comboBox4; type 5 inserts the point name and
        /// accepts name types 0 to 5, other types 0 to 3, where 0 and 1 add the project name and
        /// odd types wrap parts in brackets. Type 3 with two labelled series and name type 2 gives
        /// parent-layer-支撑轴力变化过程线组合(1-10期). An unhandled name type leaves the previous title.
        /// </summary>
        private void GetSettlementMapName(Int32 pn)
        {
            Int32 yBegin, yEnd;
            String cSpeedType = "";
            String cLinesCName;
            String cBName;
            String cSettlement = "(平均)";

            // Speed type 1 labels speeds 本期, any other type 平均.
            if (m_MapParameters.LineMapCfg.ThisCfg.m_iSpeedType == 1)
                cSettlement = "(本期)";

            // Combo indexes are 0-based; the title shows 1-based period numbers.
            yBegin = comboBox3.SelectedIndex + 1;
            yEnd = comboBox4.SelectedIndex + 1;

            if (m_MapParameters.LineMapCfg.ThisCfg.m_bDegsinMap)
                cLinesCName = "监测线";
            else
                cLinesCName = "线";

            // Parent building name and layer name, joined by a dash.
            cBName = m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuilding.ThisData.BuildingName)+
                    "-" + m_pFun.FromBytesToString(m_cCurrentBuilding.ThisData.BuildingName);
            switch (m_iMapType)
            {
                case 3:
                    cSpeedType = "支撑轴力变化过程" +  cLinesCName;
                    if (pn != 1)
                        cSpeedType += "组合";
                    break;
                case 4:
                    cSpeedType = "支撑轴力变化速度" + cSettlement + cLinesCName;
                    if (pn != 1)
                        cSpeedType += "组合";
                    break;
                case 5:
                    cSpeedType = "测点支撑轴力变化速度" + cSettlement + cLinesCName;
                    break;
                case 6:
                    cSpeedType = "平均支撑轴力变化速度" + cSettlement + cLinesCName; 
                    break;
            }

            if (m_iMapType == 5)
            {
                switch (m_MapParameters.LineMapCfg.ThisCfg.m_iMapNameType)
                {
                    case 0:
                        m_cMapName = m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) +
                            "-" + cBName +
                            "-" + m_pFun.FromBytesToString(m_cCurrentPoint.ThisData.PointsName1) +
                            "-" + cSpeedType + "(" + yBegin.ToString() +
                            "-" + yEnd.ToString() + "期)";
                        break;
                    case 1:
                        m_cMapName = "[" +
                            m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) +
                            "]-[" + cBName +
                            "]-[" + m_pFun.FromBytesToString(m_cCurrentPoint.ThisData.PointsName1) +
                            "]-" + cSpeedType + "(" + yBegin.ToString() +
                            "-" + yEnd.ToString() + "期)";
                        break;
                    case 2:
                        m_cMapName = cBName +
                            "-" + m_pFun.FromBytesToString(m_cCurrentPoint.ThisData.PointsName1) +
                            "-" + cSpeedType + "(" + yBegin.ToString() +
                            "-" + yEnd.ToString() + "期)";
                        break;
                    case 3:
                        m_cMapName = "[" + cBName + "]-[" +
                            m_pFun.FromBytesToString(m_cCurrentPoint.ThisData.PointsName1) + "]-" + cSpeedType + "(" + yBegin.ToString() +
                            "-" + yEnd.ToString() + "期)";
                        break;
                    case 4:
                        m_cMapName = m_pFun.FromBytesToString(m_cCurrentPoint.ThisData.PointsName1) + "-"
                            + cSpeedType + "(" + yBegin.ToString() + "-" + yEnd.ToString() + "期)";
                        break;
                    case 5:
                        m_cMapName = "[" + m_pFun.FromBytesToString(m_cCurrentPoint.ThisData.PointsName1) + "]-"
                            + cSpeedType + "(" + yBegin.ToString() + "-" + yEnd.ToString() + "期)";
                        break;
                }
            }
            else
            {
                switch (m_MapParameters.LineMapCfg.ThisCfg.m_iMapNameType)
                {
                    case 0:
                        m_cMapName = m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "-" + cBName +
                            "-" + cSpeedType + "(" + yBegin.ToString() +
                            "-" + yEnd.ToString() + "期)";
                        break;
                    case 1:
                        m_cMapName = "[" + m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) +
                            "]-[" + cBName +
                            "]-" + cSpeedType + "(" + yBegin.ToString() +
                            "-" + yEnd.ToString() + "期)";
                        break;
                    case 2:
                        m_cMapName = cBName +
                            "-" + cSpeedType + "(" + yBegin.ToString() +
                            "-" + yEnd.ToString() + "期)";
                        break;
                    case 3:
                        m_cMapName = "[" + cBName + "]-" +
                            cSpeedType + "(" + yBegin.ToString() +
                            "-" + yEnd.ToString() + "期)";
                        break;
                }
            }
        }

        /// <summary>
        /// Draws each labelled curve's name at the end of a leader line. A label with no stored
        /// position (both days 0) is seeded at the first point at or after the end date, or at the
        /// last point. Stored day and value pairs become pixels with the same formulas as the
        /// curves, so labels follow zoom and pan. A leader leaving the frame by more than 5 pixels
        /// is not drawn and its position is cleared, so it is seeded again next time.
        /// </summary>
        private void DrawingSetSettlemenPointNames(Boolean ToCanvas)
        {
            Int32 x1, y1, x2, y2;
            Int32 j;
            Double fCof;

            TSettlementPointData pSDTs;
            Int32 iLeftAlign, iTopAlign, iDay0;
            Double fv0;
            Boolean btest;
            Int32 iDrawLoadsLineOnlyLines = 0;

            // Stacked load line: the allowed area reaches above the frame by the band height.
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine &&
             m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                iDrawLoadsLineOnlyLines = (Int32)((m_MapParameters.iMaxT - m_MapParameters.iMinT) * m_MapParameters.fDrawingScaleT);

            for (TMassPointsData pMPD = m_pTMassPointData.MNext; pMPD != null; pMPD = pMPD.MNext)
            {
                if (pMPD.drawname)
                {
                    m_pFun.m_pen.Color = pMPD.cl;

                    if (pMPD.Fromdays == pMPD.Todays && pMPD.Fromdays == 0)
                    {
                        // Skips the dummy head, then stops at the first point at or after the end
                        // date or at the last point.
                        pSDTs = pMPD.PNext;
                        pSDTs = pSDTs.Next;
                        for (; pSDTs.Next != null; pSDTs = pSDTs.Next)
                        {
                            if (m_pFun.TwoDoublesCmp(pSDTs.ThisData.ymdhm, m_pFun.GetymdhmDouble(m_MapParameters.iToDay), 0.5) >= 0)
                                break;
                        }

                        pMPD.Fromdays = pMPD.Todays = pSDTs.ThisData.Days;
                        pMPD.FromV = pMPD.ToV = pSDTs.ThisData.H;
                    }

                    pSDTs = pMPD.PNext;
                    // GetTheStartH0 sets fh0 and must succeed before values can be placed.
                    btest = m_pFun.GetTheStartH0(pSDTs , m_MapParameters);

                    pSDTs = m_pFun.GetFirstPoint(pSDTs, m_MapParameters.TimesDate.Next, m_MapParameters);
                                        
                    {
                        if (pSDTs == null || !btest)
                            continue;


                        iDay0 = m_MapParameters.iDay0;
                        // Load line: stacked mode measures from -iMinT on the T scale, its values
                        // having been negated by SetLoads; overlay mode measures from the first
                        // drawn load. Value series measure from fh0 plus the axis minimum on the H
                        // scale.
                        if (pMPD.PointName == "荷载线")
                        {
                            fCof = m_MapParameters.fDrawingScaleT;
                            if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                                fv0 = -m_MapParameters.iMinT;
                            else
                                fv0 = pSDTs.ThisData.H;
                        }
                        else
                        {
                            fCof = m_MapParameters.fDrawingScaleH;
                            fv0 = m_MapParameters.fh0 + m_MapParameters.iMinH;

                        }

                        // Stacked loads grow downward from the frame top, so y adds; everything
                        // else grows upward from the bottom: bottom 400, value 12, fv0 2 and scale
                        // 5 give y 350.
                        if (pMPD.PointName == "荷载线" && m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                        {
                            x1 = (Int32)(m_MapParameters.iInnerLeft + (pMPD.Fromdays - iDay0) *
                                         m_MapParameters.fDrawingScaleD);
                            y1 = (Int32)(m_MapParameters.iInnerTop + (pMPD.FromV - fv0) * fCof);
                            x2 = (Int32)(m_MapParameters.iInnerLeft + (pMPD.Todays - iDay0) *
                                        m_MapParameters.fDrawingScaleD);
                            y2 = (Int32)(m_MapParameters.iInnerTop + (pMPD.ToV - fv0) * fCof);
                        }
                        else
                        {
                            x1 = (Int32)(m_MapParameters.iInnerLeft + (pMPD.Fromdays - iDay0) *
                                         m_MapParameters.fDrawingScaleD);
                            y1 = (Int32)(m_MapParameters.iInnerBottom - (pMPD.FromV - fv0) * fCof);
                            x2 = (Int32)(m_MapParameters.iInnerLeft + (pMPD.Todays - iDay0) *
                                        m_MapParameters.fDrawingScaleD);
                            y2 = (Int32)(m_MapParameters.iInnerBottom - (pMPD.ToV - fv0) * fCof);
                        }

                        m_pFun.m_fontSize = m_MapParameters.Canvas.MeasureString(pMPD.PointName, m_pFun.m_font);

                        // Text sits left of the end when the leader runs leftward and above it
                        // when the leader runs upward.
                        if (x1 > x2)
                            iLeftAlign = (Int32)m_pFun.m_fontSize.Width;
                        else
                            iLeftAlign = 0;

                        if (y2 < y1)
                            iTopAlign = (Int32)m_pFun.m_fontSize.Height;
                        else
                            iTopAlign = 0;

                        // Both ends must lie inside the frame with 5 pixels of slack.
                        if (x1 > m_MapParameters.iInnerLeft - 5 && x1 < m_MapParameters.iInnerRight + 5 &&
                            x2 > m_MapParameters.iInnerLeft - 5 && x2 < m_MapParameters.iInnerRight + 5 &&
                            y1 > m_MapParameters.iInnerTop - iDrawLoadsLineOnlyLines - 5 && y1 < m_MapParameters.iInnerBottom + 5 &&
                            y2 > m_MapParameters.iInnerTop - iDrawLoadsLineOnlyLines - 5 && y2 < m_MapParameters.iInnerBottom + 5)
                        {
                            if (ToCanvas)
                            {
                                m_pFun.MoveTo(x1, y1);
                                m_pFun.LineTo(m_MapParameters.Canvas, x2 , y2);
                                m_pFun.TextOutA(m_MapParameters.Canvas, x2 - iLeftAlign , y2 - iTopAlign, pMPD.PointName);
                            }
                            else
                            {
                                j = m_pFun.GetDXFColor(pMPD.cl);
                                m_pFun.DrawingALineToDxf(m_MapParameters.DXFR14Form,
                                                        m_MapParameters.iHeight, j , x1 , y1 , x2, y2);
                                m_DXFR14Form.TextToDxf(x2 - iLeftAlign, m_MapParameters.iHeight - (y2 - iTopAlign), 8, pMPD.PointName);
                            }
                        }
                        else
                        {
                            // Out of view: forget the position so it is seeded afresh on the next
                            // paint.
                            pMPD.Todays = pMPD.Fromdays = 0;
                            pMPD.ToV = pMPD.FromV = 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws the load line and its labels on the right edge. The sign fAVt is -1 in stacked
        /// mode, matching the negated values SetLoads stores there. When the T range is not flat,
        /// the H minimum and H scale are swapped for load values, the generic curve helper draws
        /// the list, and both are restored; overlay mode also writes the top value beside the frame
        /// at its height, then the bottom value and the unit text 荷载数 at the frame bottom.
        /// </summary>
        private void DrawingLoadsLineInSettlementMap(Boolean ToCanvas)
        {
            Int32 y;
            Double fCof;
            Double fLoadsMax = 0;
            Double fLoadsMin, fv0, fAVt, fHt;

            if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                 fAVt = -1;
            else
                fAVt = 1;

            // Builds the load list lazily, in case GetMaxMinHandDays has not already done so.
            if (m_MLoadsData.PNext == null)
                SetLoads(fAVt);

            // Without a start value no load line is drawn.
            if (!m_pFun.GetTheStartH0(m_MLoadsData.PNext, m_MapParameters))
                return;
            fv0 = m_MapParameters.fh0;

            double iDTs0, iDTs1;
            bool btest;
            iDTs0 = m_pFun.GetymdhmDouble(m_MapParameters.iFromDay);
            iDTs1 = m_pFun.GetymdhmDouble(m_MapParameters.iToDay);
            // -100 marks that no in-range point has been seen; the first in-range point sets the
            // minimum from Loads and the last one sets the maximum from H.
            fLoadsMin = -100;
            TSettlementPointData pTemp1 = m_MLoadsData.PNext;
            pTemp1 = pTemp1.Next;
            for (; pTemp1 != null; pTemp1 = pTemp1.Next)
            {
                btest = (m_pFun.TwoDoublesCmp(pTemp1.ThisData.ymdhm, iDTs0, 0.5) >= 0)
                    && (m_pFun.TwoDoublesCmp(pTemp1.ThisData.ymdhm, iDTs1, 0.5) <= 0);
                if (btest)
                {
                    if (fLoadsMin == -100)
                        fLoadsMin = pTemp1.ThisData.Loads;

                    fLoadsMax = pTemp1.ThisData.H;
                }
            }

            String cFlow;
            // Flat T range: only the bottom label is written, using the range minimum.
            if (Math.Abs(m_MapParameters.iMaxT - m_MapParameters.iMinT) < 0.001)
            {
                fLoadsMin = m_MapParameters.iMinT;
            }
            else 
            {
                m_MLoadsData.drawname = true;
                fCof = m_MapParameters.fDrawingScaleH;
                fHt = m_MapParameters.iMinH;

                // Re-bases the H axis so the helper's value-to-pixel formula works on loads:
                // stacked mode uses -iMinT, overlay mode the first in-range load, each minus fh0.
                if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                    m_MapParameters.iMinH = -m_MapParameters.iMinT - fv0;
                else
                    m_MapParameters.iMinH = fLoadsMin - fv0;
                // The helper scales by fDrawingScaleH, so the T scale stands in for it until
                // restored below.
                m_MapParameters.fDrawingScaleH = m_MapParameters.fDrawingScaleT;
                // Mode 0 draws the stacked band, 1 the overlay; the two assignments after it
                // restore the H scale and minimum for later drawing.
                if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                    m_pFun.DrawingSettlementPointDataLines(ToCanvas,
                        0, m_MapParameters.LineMapCfg.ThisCfg.m_iLoadsLineType,
                        m_MLoadsData.cl, m_MLoadsData.PNext, m_MapParameters);
                else
                    m_pFun.DrawingSettlementPointDataLines(ToCanvas,
                        1, m_MapParameters.LineMapCfg.ThisCfg.m_iLoadsLineType,
                        m_MLoadsData.cl, m_MLoadsData.PNext, m_MapParameters);

                m_MapParameters.fDrawingScaleH = fCof;
                m_MapParameters.iMinH = fHt;
 
                if (!m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                {
                    m_pFun.m_font = new Font(
                        m_pFun.FromBytesToString(
                        m_MapParameters.LineMapCfg.ThisCfg.m_cOtherFontName),
                        (float)m_MapParameters.LineMapCfg.ThisCfg.m_iOtherFontSize);

                    cFlow = m_pFun.MyFloatToStr00((fAVt * fLoadsMax), 1,
                        m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteTDot);

                    // Top label height: the load span above the bottom at T scale, raised by half
                    // a note height to centre the text.
                    y = (int)(m_MapParameters.iInnerBottom - (fLoadsMax - fLoadsMin) *
                            m_MapParameters.fDrawingScaleT - m_MapParameters.iNoteFontHeight / 2);

                    if (ToCanvas)
                        m_pFun.TextOutA(m_MapParameters.Canvas, m_MapParameters.iInnerRight + 3, y, cFlow);
                    else
                        m_DXFR14Form.TextToDxf(m_MapParameters.iInnerRight + 3, m_MapParameters.iHeight - y, 8, cFlow);
                }
            }

            if (!m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
            {
                cFlow = m_pFun.MyFloatToStr00((fAVt * fLoadsMin), 1,
                    m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteTDot);
                // Minimum label centred on the frame bottom, the unit text half a note height
                // below it.
                y = m_MapParameters.iInnerBottom - m_MapParameters.iNoteFontHeight / 2;
                if (ToCanvas)
                    m_pFun.TextOutA(m_MapParameters.Canvas, m_MapParameters.iInnerRight + 3, y, cFlow);
                else
                    m_DXFR14Form.TextToDxf(m_MapParameters.iInnerRight + 3, m_MapParameters.iHeight - y, 8, cFlow);

                y = m_MapParameters.iInnerBottom + m_MapParameters.iNoteFontHeight / 2;
                if (ToCanvas)
                    m_pFun.TextOutA(m_MapParameters.Canvas, m_MapParameters.iInnerRight + 3, y, "(荷载数)");
                else
                    m_DXFR14Form.TextToDxf(m_MapParameters.iInnerRight + 3, m_MapParameters.iHeight - y, 8, "(荷载数)");
            }
        }

        /// <summary>
        /// Draws every value series in its own colour with the configured line type; stops at the
        /// load-line entry, which is last and drawn by DrawingLoadsLineInSettlementMap.
        /// </summary>
        private void DrawingSettlementLine(Boolean ToCanvas)
        {
            for (TMassPointsData pMPD = m_pTMassPointData.MNext; pMPD != null; pMPD = pMPD.MNext)
            {
                if (pMPD.PointName == "荷载线")
                    break;

                m_pFun.m_pen.Color = pMPD.cl;
                m_pFun.DrawingSettlementPointDataLines(ToCanvas,
                        m_iDrawDirection, m_MapParameters.LineMapCfg.ThisCfg.m_iSettlementLineType,
                         pMPD.cl, pMPD.PNext, m_MapParameters);
            }
        }

        /// <summary>
        /// When point marks are on, draws each value series' mark type; the example index stays -1
        /// unless more than one series was loaded, then counts 0, 1, 2 along the list.
        /// </summary>
        private void DrawingPointMarks(Boolean ToCanvas)
        {
            TMassPointsData pMPD;
            Int32 iMP = -1;
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bPointMarks)
            {
                pMPD = m_pTMassPointData.MNext;
                for (; pMPD != null; pMPD = pMPD.MNext)
                {
                    if (pMPD.PointName == "荷载线")
                    {
                        break;
                    }

                    m_pFun.m_pen.Color = pMPD.cl;
                    if (m_iDrawMarkExamples > 1)
                        iMP++;

                    m_pFun.DrawingPointMarks(ToCanvas,
                            m_iDrawDirection, pMPD.MarkType, iMP ,
                            pMPD.PointName,
                            pMPD.PNext, m_MapParameters);
                }
            }
        }

        /// <summary>
        /// Sets the frame from margins and scales and publishes the scales. Top is the top margin
        /// plus the load band height when the load line is stacked: margin 40, T range 0 to 20 and
        /// T scale 2 give 80. Bottom adds the H span in pixels and fMaxMapHeight; right adds
        /// fMaxMapWidth days in pixels. FromScaleSetSize then works from the published scales.
        /// </summary>
        private void SetMapForm()
        {
            m_pFun.SetMapParameters(m_pCommonMessage, m_MapParameters);

            if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine &&
                m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                m_MapParameters.iMapInnerTop = (int)(m_pCommonMessage.fTopMargin +
                            m_MapParameters.fDrawingScaleT * (m_MapParameters.iMaxT - m_MapParameters.iMinT));
            else
                m_MapParameters.iMapInnerTop = (int)m_pCommonMessage.fTopMargin;
            m_MapParameters.iMapInnerBottom = (int)(m_MapParameters.iMapInnerTop +
                  m_MapParameters.fDrawingScaleH * (m_MapParameters.iMaxH - m_MapParameters.iMinH)
                  + m_pCommonMessage.fMaxMapHeight);
            m_MapParameters.iMapInnerLeft = (int)m_pCommonMessage.fLeftMargin;
            m_MapParameters.iMapInnerRight = (int)(m_MapParameters.iMapInnerLeft +
                 m_MapParameters.fDrawingScaleD * m_pCommonMessage.fMaxMapWidth);

            m_pCommonMessage.fMapScale = m_MapParameters.fDrawingScaleD;
            m_pCommonMessage.fHScale = m_MapParameters.fDrawingScaleH;
            m_pCommonMessage.fTScale = m_MapParameters.fDrawingScaleT;

            m_pFun.FromScaleSetSize(m_pCommonMessage);
        }

        /// <summary>
        /// Starts from reversed extremes, max -999999 and min 999999, so any real value replaces
        /// them; design maps start at the design limits so those always fit. Each value series
        /// widens the ranges through the helper, the result is rounded to grid steps, and with a
        /// load line GetMaxMinT widens the T range once the load list exists.
        /// </summary>
        private void GetMaxMinHandDays()
        {
            TMassPointsData pMPD;

            m_MapParameters.iMaxH = -999999;
            m_MapParameters.iMinH = 999999;
            m_MapParameters.iMaxT = -999999;
            m_MapParameters.iMinT = 999999;
            m_MapParameters.iMaxS = -999999;
            m_MapParameters.iMinS = 999999;

            if (m_MapParameters.LineMapCfg.ThisCfg.m_bDegsinMap)
            {
                m_MapParameters.iMaxH = m_MapParameters.fMaxSettlement;
                m_MapParameters.iMinH = m_MapParameters.fMaxSettlement;
                // Uses fSpeedEcof, so GetSpeedUnit must already have run this paint.
                m_MapParameters.iMaxS = m_cCurrentBuilding.ThisData.MaxSettlementSpeed/144000.0 *
                    m_MapParameters.fSpeedEcof;
                m_MapParameters.iMinS = m_MapParameters.iMaxS;
            }

            pMPD = m_pTMassPointData.MNext;
            for (; pMPD != null; pMPD = pMPD.MNext)
            {
                if (pMPD.PointName == "荷载线")
                    continue;

                m_pFun.GetMaxMinHAndDays(pMPD.PNext, m_MapParameters);
            }

            m_pFun.IntToGridMaxMinHTS(m_MapParameters, 2);

            if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine)
            {
                // Stacked mode builds negated loads, overlay mode plain ones.
                if (m_MLoadsData.PNext == null)
                    if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                        SetLoads(-1);
                    else
                        SetLoads(1);

                // Design maps seed the T range with the layer count.
                if (m_MapParameters.LineMapCfg.ThisCfg.m_bDegsinMap)
                {
                    m_MapParameters.iMaxT = m_cCurrentBuilding.ThisData.Layers;
                    m_MapParameters.iMinT = m_cCurrentBuilding.ThisData.Layers;
                }

                GetMaxMinT(m_MLoadsData.PNext, m_MapParameters);
            }
        }

         // 生成荷载线数据
         private void SetLoads(double fCof)
        {
            // Builds the load-line point list with values multiplied by fCof, -1 in stacked mode.
            // With mean loads on, each layer date gets one point holding the average Loads of
            // every value series with a point on that date: 10 and 14 give 12, or -12 with fCof
            // -1; dates no series has are skipped. Otherwise the series named in comboBox1 is
            // copied point by point; when none matches, nothing is built and drawname stays false.
            Int32 iTimesN=0;
            Int32 i;
            double fLoadsV;

            TSettlementPointData pTemp;
            TSettlementPointData pTemp1;
            TMassPointsData pMPD;

            if (m_MapParameters.LineMapCfg.ThisCfg.m_bMeanLoadsValue)
            {
                m_MLoadsData.drawname = false;
                m_MLoadsData.PNext = new TSettlementPointData();
                pTemp1 = m_MLoadsData.PNext;
                pTemp1.Next = null;
 
                TTimesDate pTD = m_cCurrentBuilding.BuildingTimesDate.Next;
                for (; pTD != null; pTD = pTD.Next)
                {
                    i = 0;
                    fLoadsV = 0;

                    pMPD = m_pTMassPointData.MNext;
                    for (; pMPD != null; pMPD = pMPD.MNext)
                    {
                        if (pMPD.PointName == "荷载线")
                            continue;
                        pTemp = pMPD.PNext;
                        pTemp = pTemp.Next;
                        for (; pTemp != null; pTemp = pTemp.Next)
                        {
                            // Dates match when TwoDoublesCmp with tolerance 0.5 returns 0; each
                            // series adds at most one point per date, and the last match supplies
                            // the day count.
                            if (m_pFun.TwoDoublesCmp(pTemp.ThisData.ymdhm, pTD.ThisTD.ymdhm, 0.5) == 0)
                            {
                                i++;
                                fLoadsV += pTemp.ThisData.Loads;
                                iTimesN = pTemp.ThisData.Days;
                                break;
                            }
                        }
                    }

                    if (i != 0)
                    {
                        fLoadsV /= i;
                        pTemp1.Next = new TSettlementPointData();
                        pTemp1 = pTemp1.Next;
                        pTemp1.Next = null;
                        pTemp1.ThisData.Year = pTD.ThisTD.Year;
                        pTemp1.ThisData.Month = pTD.ThisTD.Month;
                        pTemp1.ThisData.Day = pTD.ThisTD.Day;
                        pTemp1.ThisData.cHour = pTD.ThisTD.cHour;
                        pTemp1.ThisData.cMinute = pTD.ThisTD.cMinute;
                        pTemp1.ThisData.ymdhm = pTD.ThisTD.ymdhm;
                        pTemp1.ThisData.TimesN = pTD.ThisTD.TimesN;

                        pTemp1.ThisData.Days = iTimesN;
                        pTemp1.ThisData.H = fCof * fLoadsV;
                        pTemp1.ThisData.Loads = fCof * fLoadsV;
                    }
                }
            }
            else
            {
                pTemp = null;
                m_MLoadsData.drawname = false;
                pMPD = m_pTMassPointData.MNext;
                for (; pMPD != null; pMPD = pMPD.MNext)
                {
                    // The last series with a matching name wins.
                    if (pMPD.PointName == comboBox1.Text)
                        pTemp = pMPD.PNext;
                }

                if (pTemp == null)
                    return;

                m_MLoadsData.PNext = new TSettlementPointData();
                pTemp1 = m_MLoadsData.PNext;
                pTemp1.Next = null;

                // Head node copies the source head's date fields; values start with the next node.
                pTemp1.ThisData.Year = pTemp.ThisData.Year;
                pTemp1.ThisData.Month = pTemp.ThisData.Month;
                pTemp1.ThisData.Day = pTemp.ThisData.Day;
                pTemp1.ThisData.cHour = pTemp.ThisData.cHour;
                pTemp1.ThisData.cMinute = pTemp.ThisData.cMinute;
                pTemp1.ThisData.Days = pTemp.ThisData.Days;
                pTemp1.ThisData.ymdhm = pTemp.ThisData.ymdhm;
                pTemp1.ThisData.TimesN = pTemp.ThisData.TimesN;

                pTemp = pTemp.Next;
                for (; pTemp != null; pTemp = pTemp.Next)
                {
                    pTemp1.Next = new TSettlementPointData();
                    pTemp1 = pTemp1.Next;
                    pTemp1.Next = null;

                    pTemp1.ThisData.Year = pTemp.ThisData.Year;
                    pTemp1.ThisData.Month = pTemp.ThisData.Month;
                    pTemp1.ThisData.Day = pTemp.ThisData.Day;
                    pTemp1.ThisData.cHour = pTemp.ThisData.cHour;
                    pTemp1.ThisData.cMinute = pTemp.ThisData.cMinute;
                    pTemp1.ThisData.Days = pTemp.ThisData.Days;
                   
                    pTemp1.ThisData.H = fCof * pTemp.ThisData.Loads;
                    pTemp1.ThisData.Loads = fCof * pTemp.ThisData.Loads;

                    pTemp1.ThisData.ymdhm = pTemp.ThisData.ymdhm;
                    pTemp1.ThisData.TimesN = pTemp.ThisData.TimesN;
                }
            }
            m_MLoadsData.drawname = true;
        }

        /// <summary>
        /// Widens the T range in MapPs with the signed loads inside the drawing dates, then rounds
        /// it outward to multiples of the T note interval. With interval 5 a maximum of 12.3
        /// becomes 15 and -7 becomes -5; a minimum of 3 becomes 0 and -7 becomes -10; values within
        /// 0.0001 of zero become 0. Without a start value the range is the layer count down to 0,
        /// and a range that collapses to a point becomes 0 to one interval.
        /// </summary>
        private void GetMaxMinT(TSettlementPointData pPointData, TMapParameters MapPs)
        {
            Boolean bMax, bMin;
            Int32 iN;
            double fMax, fMin;
            double bDay0;
            double bDayn;
            double fSymbol;
            TSettlementPointData pTemp;

            if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                fSymbol = -1;
            else
                fSymbol = 1;

            fMax = MapPs.iMaxT;
            fMin = MapPs.iMinT;
            bMax = bMin = false;
            {
                if (m_pFun.GetTheStartH0(pPointData, MapPs))
                {
                    pTemp = m_pFun.GetFirstPoint(pPointData, MapPs.TimesDate.Next, MapPs);
                    bDay0 = m_pFun.GetymdhmDouble(MapPs.iFromDay);
                    bDayn = m_pFun.GetymdhmDouble(MapPs.iToDay);

                    for (; pTemp != null; pTemp = pTemp.Next)
                    {
                        if (m_pFun.TwoDoublesCmp(pTemp.ThisData.ymdhm, bDay0, 0.5) >= 0 &&
                            m_pFun.TwoDoublesCmp(pTemp.ThisData.ymdhm, bDayn, 0.5) <= 0)
                        {
                            if (fSymbol * pTemp.ThisData.Loads > fMax)
                            {
                                fMax = fSymbol * pTemp.ThisData.Loads;
                                bMax = true;
                            }

                            if (fSymbol * pTemp.ThisData.Loads < fMin)
                            {
                                fMin = fSymbol * pTemp.ThisData.Loads;
                                bMin = true;
                            }
                        }
                    }
                }
                else
                {
                    fMax = m_cCurrentBuilding.ThisData.Layers;
                    fMin = 0;
                    bMax = true;
                    bMin = true;
                }

                if (bMax)
                {
                    iN = (Int32)(Math.Abs(fMax) / MapPs.LineMapCfg.ThisCfg.m_iMapNoteTIntever);
                    if (Math.Abs(fMax) < 0.0001)
                        MapPs.iMaxT = 0;
                    else if (fMax > 0)
                        MapPs.iMaxT = (iN + 1) * MapPs.LineMapCfg.ThisCfg.m_iMapNoteTIntever;
                    else
                        MapPs.iMaxT = (-iN) * MapPs.LineMapCfg.ThisCfg.m_iMapNoteTIntever;
                }

                if (bMin)
                {
                    iN = (Int32)(Math.Abs(fMin) / MapPs.LineMapCfg.ThisCfg.m_iMapNoteTIntever);
                    if (Math.Abs(fMin) < 0.0001)
                        MapPs.iMinT = 0;
                    else if (fMin > 0)
                        MapPs.iMinT = iN * MapPs.LineMapCfg.ThisCfg.m_iMapNoteTIntever;
                    else
                        MapPs.iMinT = -(iN + 1) * MapPs.LineMapCfg.ThisCfg.m_iMapNoteTIntever;
                }

                if ((bMax || bMin) && Math.Abs(MapPs.iMaxT - MapPs.iMinT) < 0.00001)
                {
                    MapPs.iMaxT = MapPs.LineMapCfg.ThisCfg.m_iMapNoteTIntever;
                    MapPs.iMinT = 0;
                }
            }
        }

        /// <summary>
        /// For each value series the helper computes its notes into m_MapParameters; the note with
        /// the largest absolute value of each of four kinds is kept, ties going to the later
        /// series, and copied back at the end when its iTimes is not zero. Every value series'
        /// label is switched on here as well.
        /// </summary>
        private void CalCulateSettlementNotesMassZCZL()
        {
            TMassPointsData pMPD;
            TMapNotes SMax, SMaxSpeed, bMax, bMaxSpeed;
            
            SMax = new TMapNotes();
            SMaxSpeed = new TMapNotes();
            bMax = new TMapNotes();
            bMaxSpeed = new TMapNotes();

            m_pFun.SetAMapNotes(SMax, 0, 0, " ", null, 0);
            m_pFun.SetAMapNotes(SMaxSpeed, 0, 0, " ", null, 0);
            m_pFun.SetAMapNotes(bMax, 0, 0, " ", null, 0);
            m_pFun.SetAMapNotes(bMaxSpeed, 0, 0, " ", null, 0);
            // Clears the shared note records before series are compared.
            m_pFun.ResetSettlementNotes(m_MapParameters);

            pMPD = m_pTMassPointData.MNext;
            for (; pMPD != null; pMPD = pMPD.MNext)
            {
                if (pMPD.PointName == "荷载线")
                    continue;

                pMPD.drawname = true;
                if (!m_pFun.CalCulateSettlementNotesZCZL(pMPD.PNext, m_MapParameters, pMPD.PointName))
                    continue;

                if (Math.Abs(m_MapParameters.TMap_H.fValue) >= Math.Abs(SMax.fValue))
                    m_pFun.SetAMapNotes(SMax, m_MapParameters.TMap_H);

                if (Math.Abs(m_MapParameters.TMap_LastTimesH.fValue) >= Math.Abs(bMax.fValue))
                    m_pFun.SetAMapNotes(bMax, m_MapParameters.TMap_LastTimesH);

                if (Math.Abs(m_MapParameters.TMap_HSpeed.fValue) >= Math.Abs(SMaxSpeed.fValue))
                    m_pFun.SetAMapNotes(SMaxSpeed, m_MapParameters.TMap_HSpeed);


                if (Math.Abs(m_MapParameters.TMap_LastTimesHSpeed.fValue) >= Math.Abs(bMaxSpeed.fValue))
                    m_pFun.SetAMapNotes(bMaxSpeed, m_MapParameters.TMap_LastTimesHSpeed);                
            }


            if (SMax.iTimes != 0)
                m_pFun.SetAMapNotes(m_MapParameters.TMap_H, SMax);

            if (bMax.iTimes != 0)
                m_pFun.SetAMapNotes(m_MapParameters.TMap_LastTimesH, bMax);

            if (SMaxSpeed.iTimes != 0)
                m_pFun.SetAMapNotes(m_MapParameters.TMap_HSpeed, SMaxSpeed);

            if (bMaxSpeed.iTimes != 0)
                m_pFun.SetAMapNotes(m_MapParameters.TMap_LastTimesHSpeed, bMaxSpeed);
        }

        // 为ΔH0,ΔHn计算天数
        private void CalCulateDays()
        {
            // Day counts for each value series; stops at the load-line entry.
            for (TMassPointsData pMPD = m_pTMassPointData.MNext; pMPD != null; pMPD = pMPD.MNext)
            {
                if (pMPD.PointName == "荷载线")
                    break;
                m_pFun.CalCulateDays(pMPD.PNext, m_MapParameters);
            }
        }

        /// <summary>
        /// Copies the layer's settings into m_MapParameters and fetches the line-chart config for
        /// building type 12 and this map type.
        /// </summary>
        private void SetMapCfgs()
        {
            m_MapParameters.TimesDate = m_cCurrentBuilding.BuildingTimesDate;

            m_MapParameters.LineMapCfg = m_pFun.GetALineMapCfg(m_pSysconfig, 12, m_iMapType);

            m_MapParameters.iDaysOfPerTime = m_cCurrentBuilding.ThisData.DaysOfPerTime;
            m_MapParameters.cUnitDaysOfPerTime = m_cCurrentBuilding.ThisData.cUnitDaysOfPerTime;
            m_MapParameters.iMeasureTimes = m_cCurrentBuilding.ThisData.MeasureTimes;
            m_MapParameters.fMaxSettlement =m_cCurrentBuilding.ThisData.MaxSettlement;
            m_MapParameters.cPartLineNotes = m_pFun.FromBytesToString(m_cCurrentBuilding.ThisData.PartLineNotes);
        }

        /// <summary>
        /// Appends the 荷载线 entry at the list tail with no points and the configured load colour,
        /// and adds it to comboBox1 so its colour can be picked; the walk starts at MNext, so at
        /// least one series must exist.
        /// </summary>
        private void PreLoadsPointer()
        {
            TMassPointsData pTemp;

            pTemp = m_pTMassPointData.MNext;
            for (; pTemp.MNext != null; pTemp = pTemp.MNext)
            {
            }

            pTemp.MNext = new TMassPointsData();
            pTemp = pTemp.MNext;
            pTemp.PNext = null;
            pTemp.MNext = null;
            pTemp.PointName = "荷载线";
            pTemp.drawname = true;
            pTemp.Fromdays = pTemp.Todays = 0;
            pTemp.cl = m_MapParameters.LineMapCfg.ThisCfg.m_cLoadsLineColor;

            m_MLoadsData = pTemp;
            comboBox1.Items.Add("荷载线");
        }

        /// <summary>
        /// Rebuilds the series list from the layer node's tree children whose point has Checked 7.
        /// Colours cycle through the 20-entry table from the configured line colour (index 18 gives
        /// 18, 19, 0, 1), starting at 0 if it is absent; mark types cycle 0 to 20. Series without
        /// points are unlinked and the form closes if none remains. The series combo is then filled
        /// and its first entry selected, which fires comboBox1_SelectedIndexChanged.
        /// </summary>
        private Boolean LoadPointFile()
        {
            Int32 i;
            Int32 iType;
            Int32 j = 0;

            TreeNode Node1;
            TSettlementPointData pTemp1;

            TMassPointsData pMp;
            TMassPointsData pNMp;

            SettlementPoints pSP;

            PointsDataDetail pDetailFirst = new PointsDataDetail();

            Node1 = m_cTCBNode;
            m_pTMassPointData = new TMassPointsData();

            pMp = m_pTMassPointData;
            pMp.PNext = null;
            pMp.MNext = null;
            iType = 0;
            i = 0;
            for (; i < 20; i++)
                if (m_pFun.m_fColors[i] == m_MapParameters.LineMapCfg.ThisCfg.m_cSettlementLineColor)
                    break;
            if (i == 20)
                i = 0;

            Node1 = m_cTCBNode;
            Node1 = Node1.FirstNode;
            for (; Node1 != null; Node1 = Node1.NextNode)
            {
                pSP = (SettlementPoints)Node1.Tag;
                if (pSP.ThisData.Checked != 7)
                    continue;

                pMp.MNext = new TMassPointsData();
                pMp = pMp.MNext;

                pMp.PNext = null;
                pMp.MNext = null;

                pMp.PointName = m_pFun.FromBytesToString(pSP.ThisData.PointsName1);
                pMp.drawname = true;
                pMp.MarkType = iType;
                iType++;
                iType %= 21;

                pMp.Fromdays = pMp.Todays = 0;
                pMp.cl = m_pFun.m_fColors[i];
                i++;
                i %= 20;

                pMp.PNext = new TSettlementPointData();
                pTemp1 = pMp.PNext;
                pTemp1.Next = null;

                // Detail records are converted to chart points, then released.
                pDetailFirst.Next = null;
                pDetailFirst = m_pFun.GetPointsDataDetail1214(pSP, "平均", 0);

                pTemp1.Next = m_pFun.FromDataDetailToTSettlementPointDataZCZL(pDetailFirst.Next, 0);
                pDetailFirst.Next = m_pFun.DeleteDataDetail(pDetailFirst.Next);
            }
            ViewDataFile1.Text = "查看:" + m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuilding.ThisData.BuildingName) + "-" +
                m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuildingLayer.ThisData.BuildingName) +
                " 支撑轴力过程线组合图原始绘图数据";
            m_cDataFileName = m_pFun.GetFullName(
                  m_pCommonMessage.CurrentProject,
                  m_pCommonMessage.CurrentBuilding,
                  m_cTCB, false);
            m_cDataFileName += "-支撑轴力组合图-绘图数据";

            // Unlinks series with no data; after a removal pMp stays put so the new successor is
            // checked too.
            pMp = m_pTMassPointData;
            while (pMp != null)
            {
                j = 0;
                if (pMp.MNext != null)
                {
                    pNMp = pMp.MNext;
                    pTemp1 = pNMp.PNext;
                    if (pTemp1 == null)
                    {
                        pMp.MNext = pNMp.MNext;
                        j = 1;
                    }
                    else if (pTemp1.Next == null)
                    {
                        pMp.MNext = pNMp.MNext;
                        j = 1;
                    }
                }

                if (j == 0)
                    pMp = pMp.MNext;
            }

            if (m_pTMassPointData.MNext == null)
            {
                this.Close();
                return false;
            }

            comboBox1.Items.Clear();
            m_iDrawMarkExamples = 0;

            pMp = m_pTMassPointData.MNext;
            for (; pMp != null; pMp = pMp.MNext)
            {
                m_iDrawMarkExamples++;
                comboBox1.Items.Add( pMp.PointName);                
            }

            if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine)
                PreLoadsPointer();

            comboBox1.SelectedIndex = 0;
            panel2.BackColor = m_pTMassPointData.MNext.cl;

            return true;
        }

        /// <summary>
        /// Builds a one-series list for m_cCurrentPoint with the configured line colour and its
        /// label off, closing the form if the point has no data; the load-line entry and the combo
        /// follow as in LoadPointFile.
        /// </summary>
        private Boolean LoadPointData()
        {
            TSettlementPointData pTemp;

            PointsDataDetail pDetailFirst = null;

            comboBox1.Items.Clear();

            m_pTMassPointData = new TMassPointsData();
            TMassPointsData pMp = m_pTMassPointData;

            pMp.PNext = null;
            pMp.MNext = null;

            if (m_cCurrentPoint == null)
                return false;

            pMp.MNext = new TMassPointsData();
            pMp = pMp.MNext;
            pMp.PNext = null;
            pMp.MNext = null;

            pMp.PointName = m_pFun.FromBytesToString(m_cCurrentPoint.ThisData.PointsName1);
            pMp.pSP = m_cCurrentPoint;
            pMp.drawname = false;
            pMp.MarkType = 0;

            pMp.Fromdays = pMp.Todays = 0;
            pMp.cl = m_MapParameters.LineMapCfg.ThisCfg.m_cSettlementLineColor;

            pMp.PNext = new TSettlementPointData();
            pTemp = pMp.PNext;
            pTemp.Next = null;

            pDetailFirst = m_pFun.GetPointsDataDetail1214(m_cCurrentPoint, "平均", 0);
            pTemp.Next = m_pFun.FromDataDetailToTSettlementPointDataZCZL(pDetailFirst.Next, 0);
            pDetailFirst.Next = m_pFun.DeleteDataDetail(pDetailFirst.Next);

            

            if (pTemp.Next == null)
            {
                this.Close();
                return false;
            }

            comboBox1.Items.Add(m_pFun.FromBytesToString(m_cCurrentPoint.ThisData.PointsName1));
            m_iDrawMarkExamples = 0;

            if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine)
                PreLoadsPointer();

            comboBox1.SelectedIndex = 0;

            ViewDataFile1.Text = "查看:支撑轴力测点 " + m_pFun.FromBytesToString(
                m_cCurrentPoint.ThisData.PointsName1) +
                " 支撑轴力变化速度线原始绘图数据";
            m_cDataFileName = m_pFun.GetFullName(
                    m_pCommonMessage.CurrentProject,
                    m_pCommonMessage.CurrentBuilding,
                    m_cTCB, false);
            m_cDataFileName = m_cDataFileName + "-" +
                m_pFun.FromBytesToString(m_cCurrentPoint.ThisData.PointsName1) +
                "-支撑轴力变化速度线-绘图数据";

            return true;
        }

        /// <summary>
        /// Builds a one-series list from the layer mean. GetOneSectionMeanData writes a text report
        /// into a new ShowInsertPForm, whose second-to-last line becomes the button1 caption, so
        /// the report needs at least two lines. Mean type is forced to 1 and the start period comes
        /// from the config, which comboBox6 updates.
        /// </summary>
        private Boolean GetOneBuildingsMean()
        {
            comboBox1.Items.Clear();

            m_pTMassPointData = new TMassPointsData();
            TMassPointsData pMp = m_pTMassPointData;
            TSettlementPointData pTemp;

            pMp.PNext = null;
            pMp.MNext = null;

            pMp.MNext = new TMassPointsData();
            pMp = pMp.MNext;
            pMp.PNext = null;
            pMp.MNext = null;

            pMp.PointName = m_pFun.FromBytesToString(m_cCurrentBuilding.ThisData.BuildingName);
            pMp.drawname = false;
            pMp.MarkType = 0;
            pMp.Fromdays = pMp.Todays = 0;
            pMp.cl = m_MapParameters.LineMapCfg.ThisCfg.m_cSettlementLineColor;

            pMp.PNext = new TSettlementPointData();
            pTemp = pMp.PNext;
            pTemp.Next = null;

            if (ShowInsertPForm != null)
                ShowInsertPForm.Dispose();

            ShowInsertPForm = new TInformationForm();

            m_MapParameters.LineMapCfg.ThisCfg.m_iMeanType = 1;
            pTemp.Next = m_pFun.GetOneSectionMeanData(
                m_cCurrentBuilding, m_MapParameters.LineMapCfg.ThisCfg.m_iMeanType,
                m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime, false, 0, 0, ShowInsertPForm.richTextBox1, true);

            TSettlementPointData pSPD = pTemp.Next;
            for (; pSPD != null; pSPD = pSPD.Next)
            {
                // Mean data holds its value in Height, while the chart reads H.
                pSPD.ThisData.H = pSPD.ThisData.Height;
            }

            button1.Text = ShowInsertPForm.richTextBox1.Lines[ShowInsertPForm.richTextBox1.Lines.Length - 2];
            if (pTemp.Next != null)
            {
                button1.Visible = true;
                // First point's day count is set to 0.
                pTemp.Next.ThisData.Days = 0;
            }

            if (pTemp.Next == null)
            {
                this.Close();
                return false;
            }

            comboBox1.Items.Add(m_pFun.FromBytesToString(m_cCurrentBuilding.ThisData.BuildingName));
            m_iDrawMarkExamples = 0;

            if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine)
                PreLoadsPointer();

            comboBox1.SelectedIndex = 0;

            ViewDataFile1.Text = "查看:" + m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuilding.ThisData.BuildingName) + "-" +
                m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuildingLayer.ThisData.BuildingName) +
                " 平均支撑轴力变化速度线原始绘图数据";
            m_cDataFileName = m_pFun.GetFullName(
                 m_pCommonMessage.CurrentProject,
                 m_pCommonMessage.CurrentBuilding,
                 m_cTCB, false);
            m_cDataFileName +=  "-平均支撑轴力变化速度线-绘图数据";
            return true;
        }

        /// <summary>
        /// Key 0 saves each value point's H in Buffer and writes Speed times the unit coefficient
        /// into H; key 1 puts the saved H back. Calls must alternate, since two key-0 calls in a
        /// row would overwrite the saved value with speed. Key 0 also zeroes the base value of
        /// every note record, so speeds are measured from zero.
        /// </summary>
        private void SwpBuffer(int ikey)
        {
            TSettlementPointData pTemp;
            for (TMassPointsData pMp = m_pTMassPointData.MNext; pMp != null; pMp = pMp.MNext)
            {
                if (pMp.PointName == "荷载线")
                    continue;

                pTemp = pMp.PNext.Next;
                for (; pTemp != null; pTemp = pTemp.Next)
                {
                    if (ikey == 0)
                    {
                        pTemp.ThisData.Buffer = pTemp.ThisData.H;
                        pTemp.ThisData.H = pTemp.ThisData.Speed * m_MapParameters.fSpeedEcof;
                    }
                    else
                    {
                        pTemp.ThisData.H = pTemp.ThisData.Buffer;
                    }
                }
            }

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
                m_MapParameters.TMap_MaxHTitl.fh0 =0;
                m_MapParameters.TMap_MaxTimeHTitl.fh0 = 0;
                m_MapParameters.TMap_LastTimesHTitl.fh0 = 0;
            }
        }

        /// <summary>
        /// Refills the start, from and to period combos from the layer dates. The earliest first
        /// period among value series bounds the start: with 10 dates and series starting at periods
        /// 3 and 5, a configured start of 2 or 12 selects period 3 and 6 selects period 6; design
        /// maps always take that earliest period and lock the start combo. From follows start, to
        /// takes the last date, and the three 1-based indexes go into m_MapParameters.
        /// </summary>
        private void SetUpDowns()
        {
            Reload = false;

            comboBox6.Items.Clear();
            comboBox3.Items.Clear();
            comboBox4.Items.Clear();
            comboBox6.Enabled = false;
            comboBox3.Enabled = false;
            comboBox4.Enabled = false;

            m_pFun.AddTimesDatesToComboBox(m_cCurrentBuilding.BuildingTimesDate, comboBox3, comboBox4);
            m_pFun.AddTimesDatesToComboBox(m_cCurrentBuilding.BuildingTimesDate, comboBox6, null);

            TSettlementPointData pTemp;
            TMassPointsData pMpa;
            Int32 iEDegsinN = comboBox6.Items.Count;
            
            pMpa = m_pTMassPointData.MNext;
            for (; pMpa != null; pMpa = pMpa.MNext)
            {
                pTemp = pMpa.PNext;
                if (pMpa.PointName == "荷载线")
                    continue;
                if (pTemp.Next != null)
                    if (pTemp.Next.ThisData.TimesN < iEDegsinN)
                        iEDegsinN = pTemp.Next.ThisData.TimesN;
            }

            if (m_MapParameters.LineMapCfg.ThisCfg.m_bDegsinMap)
                comboBox6.SelectedIndex = iEDegsinN - 1;
            else
                if (m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime > comboBox6.Items.Count)
                    comboBox6.SelectedIndex = iEDegsinN - 1;
                else
                    if (m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime < iEDegsinN)
                        comboBox6.SelectedIndex = iEDegsinN - 1;
                    else
                        comboBox6.SelectedIndex = m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime - 1;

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

        private void pictureBox1_MouseWheel(object sender, MouseEventArgs e)
        {
            MouseDownAndDrag(2, 0, e.Delta, e.X, e.Y);
        }

        /// <summary>
        /// Mode 1 pans: offsets are subtracted, so dragging 10 pixels right lowers m_iDx by 10 and
        /// the chart follows the mouse. Mode 2 zooms around the mouse: the data position under it
        /// is taken, the day scale is multiplied by 1 - delta/500 (120 gives 0.76, -120 gives 1.24)
        /// but kept at least m_fMinMapScale, the H scale, and with a load line the T scale, follow
        /// by the same ratio, and the offset shifts so that position stays under the mouse.
        /// </summary>
        private void MouseDownAndDrag(int iMZ, int dx, int dy, int mousex, int mousey)
        {
            switch (iMZ)
            {
                case 1:
                    m_iDx -= dx;
                    m_iDy -= dy;
                    pictureBox1.Invalidate();
                    break;
                case 2:
                    double bh;
                    double xx, yy;
                    int xback, yback;
                    double fHx = 0 ;
                    // With the stacked load band, the band height is added back when converting to
                    // and from data position.
                    if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine && m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                        fHx = (m_MapParameters.iMaxT - m_MapParameters.iMinT) * m_MapParameters.fDrawingScaleT;

                    xx = (mousex - m_MapParameters.iInnerLeft) / m_MapParameters.fDrawingScaleD;
                    yy = (mousey - m_MapParameters.iInnerTop + fHx) / m_MapParameters.fDrawingScaleH;

                    // A map already too large forces shrinking and one too small forces growing,
                    // whatever the wheel direction.
                    if (m_pCommonMessage.iMapWidth > m_pFun.m_iMaxMapSize || m_pCommonMessage.iMapHeight > m_pFun.m_iMaxMapSize)
                    {
                        dy = Math.Abs(dy);
                    }
                    else if (m_pCommonMessage.iMapWidth < m_pFun.m_iMinMapSize || m_pCommonMessage.iMapHeight < m_pFun.m_iMinMapSize)
                    {
                        dy = -Math.Abs(dy);
                    }

                    bh = m_MapParameters.fDrawingScaleD;
                    m_MapParameters.fDrawingScaleD = m_MapParameters.fDrawingScaleD - dy / 500.0 * m_MapParameters.fDrawingScaleD;
                    if (m_MapParameters.fDrawingScaleD < m_pFun.m_fMinMapScale)
                        m_MapParameters.fDrawingScaleD = m_pFun.m_fMinMapScale;
                   

                    bh = m_MapParameters.fDrawingScaleD / bh;
                    m_MapParameters.fDrawingScaleH *= bh;
                    if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine)
                        m_MapParameters.fDrawingScaleT *= bh;

                    xback = (Int32)(m_MapParameters.iInnerLeft + xx * m_MapParameters.fDrawingScaleD);
                    yback = (Int32)(m_MapParameters.iInnerTop - fHx + yy * m_MapParameters.fDrawingScaleH);

                    // A point landing 12 pixels right of the mouse after zooming raises m_iDx by
                    // 12, pulling it back under the mouse.
                    m_iDx += xback - mousex;
                    m_iDy += yback - mousey;

                    pictureBox1.Invalidate();
                    break;
            }
        }

        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Repaints after a drag so the XOR feedback is replaced by a normal draw.
        /// </summary>
        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
                pictureBox1.Invalidate();
        }

        /// <summary>
        /// Focus lets the box receive wheel events. A left drag pans unless a label is caught,
        /// ignoring moves under 2 pixels; otherwise hovering catches a label and a left drag moves
        /// the caught one, with XOR feedback. Speed maps swap speeds into H around that work so
        /// positions match the drawn curves.
        /// </summary>
        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            if (!pictureBox1.Focused)
                pictureBox1.Focus();

            if (e.Button == MouseButtons.Left && !m_bCatchedName)
            {
                if (Math.Abs(e.X - m_iMouseX) < 2 && Math.Abs(e.Y - m_iMouseY) < 2)
                    return;
                 MouseDownAndDrag(1, e.X - m_iMouseX, e.Y - m_iMouseY, e.X, e.Y);
                m_iMouseX = e.X;
                m_iMouseY = e.Y;
            }
            else
            {
                m_iMouseX = e.X;
                m_iMouseY = e.Y;

                if (DrawingNames.Checked)
                {
                    if (m_iMapType != 3)
                        SwpBuffer(0);
                    if (e.Button == MouseButtons.Left && m_bCatchedName)
                    {
                        MoveingCatchSetSettlemenPointNames(e.X, e.Y);
                    }
                    else
                        m_bCatchedName = CatchSetSettlemenPointNames(e.X, e.Y);
                    DrawingSetSettlemenPointNamesTextRect();
                    if (m_iMapType != 3)
                        SwpBuffer(1);
                }
            }
        }

        /// <summary>
        /// Erases the previous XOR leader and frame by drawing them again; then, when a label is
        /// caught, recomputes its leader from the stored positions with the drawing formulas, draws
        /// it in XOR and remembers its ends for the next erase. With nothing caught it records that
        /// no box is on screen. The frame is a fixed 40 by 12 pixels at the label corner.
        /// </summary>
        private void DrawingSetSettlemenPointNamesTextRect()
        {
            Int32 x1, y1, x2, y2;

            Double fCof, fH;

            TSettlementPointData pTemp;

            Int32 iDC, iL, iHB, iHE;
            Double fv0;
            Boolean btest;

            Rectangle rect;
            Size sz = new Size(40, 12);

            if (m_iTextLeft != m_iTextRight)
            {
                RV_MoveTo(m_iFromx, m_iFromy);
                RV_LineTo(m_iTox, m_iToy);
                RV_MoveTo(m_iTextLeft, m_iTextTop);
                rect = new Rectangle(m_p1, sz);
                ControlPaint.DrawReversibleFrame(rect, Color.Red, FrameStyle.Thick);
            }

            if (m_bCatchedName)
            {
                pTemp = m_pMCurrentPoint.PNext;
                btest = m_pFun.GetTheStartH0(pTemp, m_MapParameters);

                pTemp = m_pFun.GetFirstPoint(pTemp , m_MapParameters.TimesDate.Next, m_MapParameters);

              
                if (pTemp == null || !btest)
                    return;

                iDC = m_MapParameters.iDay0;
                if (m_pMCurrentPoint.PointName == "荷载线")
                {
                    fCof = m_MapParameters.fDrawingScaleT;
                    if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                        fv0 = -m_MapParameters.iMinT;
                    else
                        fv0 = pTemp.ThisData.H;
                }
                else
                {
                    fCof = m_MapParameters.fDrawingScaleH;
                    fv0 = m_MapParameters.fh0 + m_MapParameters.iMinH;
                }

                if (m_pMCurrentPoint.PointName == "荷载线" && m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                {
                    x1 = (Int32)(m_MapParameters.iInnerLeft + (m_pMCurrentPoint.Fromdays - iDC) * m_MapParameters.fDrawingScaleD);
                    y1 = (Int32)(m_MapParameters.iInnerTop + (m_pMCurrentPoint.FromV - fv0) * fCof);
                    x2 = (Int32)(m_MapParameters.iInnerLeft + (m_pMCurrentPoint.Todays - iDC) * m_MapParameters.fDrawingScaleD);
                    y2 = (Int32)(m_MapParameters.iInnerTop + (m_pMCurrentPoint.ToV - fv0) * fCof);
                }
                else
                {
                    x1 = (Int32)(m_MapParameters.iInnerLeft + (m_pMCurrentPoint.Fromdays - iDC) * m_MapParameters.fDrawingScaleD);
                    y1 = (Int32)(m_MapParameters.iInnerBottom - (m_pMCurrentPoint.FromV - fv0) * fCof);
                    x2 = (Int32)(m_MapParameters.iInnerLeft + (m_pMCurrentPoint.Todays - iDC) * m_MapParameters.fDrawingScaleD);
                    y2 = (Int32)(m_MapParameters.iInnerBottom - (m_pMCurrentPoint.ToV - fv0) * fCof);
                }

                iL = 30;
                iHB = 10;

                if (x1 > x2)
                    iHE = iL;
                else
                    iHE = 0;

                if (y1 > y2)
                    fH = iHB;
                else
                    fH = 0;

                m_iTextLeft = x2 - iHE;
                m_iTextRight = x2 - iHE + iL;
                m_iTextTop = y2 - (Int32)fH;
                m_iTextBottom = y2 - (Int32)fH + iHB;
                m_iFromx = x1; m_iFromy = y1; m_iTox = x2; m_iToy = y2;
                RV_MoveTo(m_iFromx, m_iFromy);
                RV_LineTo(m_iTox, m_iToy);
                RV_MoveTo(m_iTextLeft, m_iTextTop);
                rect = new Rectangle(m_p1, sz);
                ControlPaint.DrawReversibleFrame(rect, Color.Red, FrameStyle.Thick);
            }
            else
            {
                m_iTextLeft = m_iTextRight;
            }
        }

        /// <summary>
        /// Hit test for curve labels, walking the list in order so the first hit wins. Positions
        /// are seeded and converted as in DrawingSetSettlemenPointNames; the hit box is 30 by 10
        /// pixels, placed left of the end when the leader runs left and above it when it runs up. A
        /// hit stores the series in m_pMCurrentPoint.
        /// </summary>
        private Boolean CatchSetSettlemenPointNames(int mx, int my)
        {
            Int32 x1, y1, x2, y2;

            Double fCof, fh;
            TSettlementPointData pTemp;
            TMassPointsData pMp;

            Int32 iDC, iHE, iL, iHB;
            Double fv0;
            Boolean btest;

            pMp = m_pTMassPointData.MNext;
            for (; pMp != null; pMp = pMp.MNext)
            {
                if (pMp.drawname)
                {
                    if (pMp.Fromdays == pMp.Todays && pMp.Fromdays == 0)
                    {
                        pTemp = pMp.PNext;
                        pTemp = pTemp.Next;
                        for (; pTemp.Next != null; pTemp = pTemp.Next)
                        {
                            if (m_pFun.TwoDoublesCmp(pTemp.ThisData.ymdhm, m_pFun.GetymdhmDouble(m_MapParameters.iToDay), 0.5) >= 0)
                                break;
                        }
                        pMp.Fromdays = pMp.Todays = pTemp.ThisData.Days;
                        pMp.FromV = pMp.ToV = pTemp.ThisData.H;
                    }

                    pTemp = pMp.PNext;
                    btest = m_pFun.GetTheStartH0(pTemp, m_MapParameters);

                    pTemp = m_pFun.GetFirstPoint(pTemp, m_MapParameters.TimesDate.Next, m_MapParameters);

                    if (pTemp != null && btest)
                    {
                        iDC = m_MapParameters.iDay0;
                        if (pMp.PointName == "荷载线")
                        {
                            fCof = m_MapParameters.fDrawingScaleT;
                            if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                                fv0 = -m_MapParameters.iMinT;
                            else
                                fv0 = pTemp.ThisData.H;
                        }
                        else
                        {
                            fCof = m_MapParameters.fDrawingScaleH;
                            fv0 = m_MapParameters.fh0 + m_MapParameters.iMinH;
                        }

                        if (pMp.PointName == "荷载线" && m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                        {
                            x1 = (Int32)(m_MapParameters.iInnerLeft + (pMp.Fromdays - iDC) * m_MapParameters.fDrawingScaleD);
                            y1 = (Int32)(m_MapParameters.iInnerTop + (pMp.FromV - fv0) * fCof);
                            x2 = (Int32)(m_MapParameters.iInnerLeft + (pMp.Todays - iDC) * m_MapParameters.fDrawingScaleD);
                            y2 = (Int32)(m_MapParameters.iInnerTop + (pMp.ToV - fv0) * fCof);
                        }
                        else
                        {
                            x1 = (Int32)(m_MapParameters.iInnerLeft + (pMp.Fromdays - iDC) * m_MapParameters.fDrawingScaleD);
                            y1 = (Int32)(m_MapParameters.iInnerBottom - (pMp.FromV - fv0) * fCof);
                            x2 = (Int32)(m_MapParameters.iInnerLeft + (pMp.Todays - iDC) * m_MapParameters.fDrawingScaleD);
                            y2 = (Int32)(m_MapParameters.iInnerBottom - (pMp.ToV - fv0) * fCof);
                        }

                        iL = 30;
                        iHB = 10;

                        if (x1 > x2)
                            iHE = iL;
                        else
                            iHE = 0;

                        if (y1 > y2)
                            fh = iHB;
                        else
                            fh = 0;

                        if (mx > x2 - iHE && mx < x2 - iHE + iL && my > y2 - fh && my < y2 - fh + iHB)
                        {
                            m_pMCurrentPoint = pMp;

                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Moves the caught label to the mouse. When the mouse is more than 20 pixels from the
        /// leader start, the start jumps to the data point whose day is nearest the mouse day,
        /// scanning up to the end date. The end is the mouse converted back to day and value, the
        /// inverse of the drawing formula: with left 50, day scale 2 and first day 100, x 150 gives
        /// day 150.
        /// </summary>
        private void MoveingCatchSetSettlemenPointNames(int mx, int my)
        {
            Int32 x1;

            Double fCof;

            TSettlementPointData pTemp;

            Int32 iDC, fHe;
            Double fv0;

            pTemp = m_pMCurrentPoint.PNext;
            if (!m_pFun.GetTheStartH0(pTemp, m_MapParameters))
                return;

            pTemp = m_pFun.GetFirstPoint(pTemp, m_MapParameters.TimesDate.Next, m_MapParameters);

            iDC = m_MapParameters.iDay0;

            if (m_pMCurrentPoint.PointName == "荷载线")
            {
                fCof = m_MapParameters.fDrawingScaleT;
                if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                    fv0 = -m_MapParameters.iMinT;
                else
                    fv0 = pTemp.ThisData.H;
            }
            else
            {
                fCof = m_MapParameters.fDrawingScaleH;
                fv0 = m_MapParameters.fh0 + m_MapParameters.iMinH;
            }

            x1 = (Int32)(m_MapParameters.iInnerLeft + (m_pMCurrentPoint.Fromdays - iDC) * m_MapParameters.fDrawingScaleD);

            if (Math.Abs(mx - x1) > 20)
            {
                fHe = (Int32)((mx - m_MapParameters.iInnerLeft) / m_MapParameters.fDrawingScaleD + iDC);
                for (; pTemp != null; pTemp = pTemp.Next)
                {
                    if (Math.Abs(m_pMCurrentPoint.Fromdays - fHe) > Math.Abs(fHe - pTemp.ThisData.Days))
                    {
                        m_pMCurrentPoint.Fromdays = pTemp.ThisData.Days;
                        m_pMCurrentPoint.FromV = pTemp.ThisData.H;
                    }

                    if (m_pFun.TwoDoublesCmp(pTemp.ThisData.ymdhm, m_pFun.GetymdhmDouble(m_MapParameters.iToDay), 0.5) >= 0)
                        break;
                }
            }

            m_pMCurrentPoint.Todays = (int)((mx - m_MapParameters.iInnerLeft) / m_MapParameters.fDrawingScaleD + iDC);

            if (m_pMCurrentPoint.PointName == "荷载线" && m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                m_pMCurrentPoint.ToV = (my - m_MapParameters.iInnerTop) / fCof + fv0;
            else
                m_pMCurrentPoint.ToV = (m_MapParameters.iInnerBottom - my) / fCof + fv0;
        }

        /// <summary>
        /// Start period changed by the user. Type 6 reloads because its mean data depends on the
        /// start; a new start is stored in the config and the project marked unsaved. From follows
        /// start, to moves to the last date unless it is after from, and any change of the three
        /// periods resets the scale. Setting comboBox3 here also runs its own handler.
        /// </summary>
        private void comboBox6_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!Reload)
                return;
            if (m_iMapType == 6)
            {
                m_bHaveLoadedDate = false;
             
            }
            if (m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime != comboBox6.SelectedIndex +1)
            {
                m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime = comboBox6.SelectedIndex + 1;
                m_cSTPjsData.bSTDataSaved = false;
            }
            comboBox3.SelectedIndex = comboBox6.SelectedIndex;

            if (comboBox3.SelectedIndex >= comboBox4.SelectedIndex)
                 comboBox4.SelectedIndex = comboBox4.Items.Count - 1;

            if (m_MapParameters.iStartHTimes != comboBox6.SelectedIndex + 1 ||
                m_MapParameters.iFromTimes != comboBox3.SelectedIndex + 1 ||
                m_MapParameters.iToTimes != comboBox4.SelectedIndex + 1)
            {
                m_MapParameters.iStartHTimes = comboBox6.SelectedIndex + 1;
                m_MapParameters.iFromTimes = comboBox3.SelectedIndex + 1;
                m_MapParameters.iToTimes = comboBox4.SelectedIndex + 1;
                m_MapParameters.fDrawingScaleD = -1;
            }

            // Invalidating the form runs its paint check before the picture repaints.
            this.Invalidate();
        }

        /// <summary>
        /// From changed: to moves to the last date unless it is after from; a change in any period
        /// resets the scale and repaints.
        /// </summary>
        private void comboBox3_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBox3.SelectedIndex >= comboBox4.SelectedIndex)
                 comboBox4.SelectedIndex = comboBox4.Items.Count - 1;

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

        /// <summary>
        /// To changed: a to before from or before start moves to the last date; then the same
        /// update as the other period combos.
        /// </summary>
        private void comboBox4_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBox3.SelectedIndex > comboBox4.SelectedIndex || 
                comboBox4.SelectedIndex < comboBox6.SelectedIndex)
                comboBox4.SelectedIndex = comboBox4.Items.Count - 1;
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

        /// <summary>
        /// Shows the selected series' colour. In single-series load mode, choosing a value series
        /// drops the load list so SetLoads rebuilds it from that series on the next paint.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {

            TMassPointsData pMp = m_pTMassPointData.MNext;
            for (; pMp != null; pMp = pMp.MNext)
            {
                if (pMp.PointName == comboBox1.Text)
                {
                    panel2.BackColor = pMp.cl;
                    break;
                }
            }

            if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine)
            {
                if (pMp != null && pMp.PointName != "荷载线")
                    if (!m_MapParameters.LineMapCfg.ThisCfg.m_bMeanLoadsValue)
                        m_MLoadsData.PNext = m_pFun.DeletePointData(m_MLoadsData.PNext);
            }

            this.Invalidate();
        }

        /// <summary>
        /// Lets the user recolour the selected series; for the load line the colour is also stored
        /// in the config so a rebuilt entry keeps it.
        /// </summary>
        private void panel2_Click(object sender, EventArgs e)
        {
            if (comboBox1.SelectedIndex < 0)
            {
                MessageBox.Show("请选择测点.");
                return;
            }

            TMassPointsData pMp = m_pTMassPointData.MNext;
            for (; pMp != null; pMp = pMp.MNext)
            {
                if (pMp.PointName == comboBox1.Text)
                {
                    break;
                }
            }

            if (pMp == null)
                return;

            colorDialog1.Color = pMp.cl;
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                if (pMp.PointName == "荷载线")
                    m_MapParameters.LineMapCfg.ThisCfg.m_cLoadsLineColor = colorDialog1.Color;
                pMp.cl = colorDialog1.Color;
                panel2.BackColor = colorDialog1.Color;

                pictureBox1.Invalidate();
            }
        }

        /// <summary>
        /// Forces a full reload and clears the pan.
        /// </summary>
        private void MassRefresh_Click(object sender, EventArgs e)
        {
            m_bHaveLoadedDate = false;

            m_iDx = 0;
            m_iDy = 0;

            pictureBox1.Invalidate();
        }

        /// <summary>
        /// Publishes the current scales, the scale parameter at index 2 for both H and T, and
        /// whether the load band is stacked, then opens the map size dialog; on OK the scales it
        /// wrote back are used and, being positive, are not recomputed on the next paint.
        /// </summary>
        private void SetMapScale_Click(object sender, EventArgs e)
        {
            TAdjustMapSizeForm AdjustMapsizeform = new TAdjustMapSizeForm(m_cMapName, "轴力变化" , m_iMapType, null, m_pCommonMessage , m_fDpiX , m_fDpiY);
            m_pCommonMessage.fMapScale = m_MapParameters.fDrawingScaleD;
            m_pCommonMessage.fHScale = m_MapParameters.fDrawingScaleH;
            m_pCommonMessage.fTScale = m_MapParameters.fDrawingScaleT;

            m_pCommonMessage.fScaleParameterH = m_pFun.fScaleParameter[2] ;
            m_pCommonMessage.fScaleParameterT = m_pFun.fScaleParameter[2] ;
            
            m_pCommonMessage.bLoadsLine = m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine &&
                   m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly;

            AdjustMapsizeform.m_pLineMapCfg = m_MapParameters.LineMapCfg;

            if (AdjustMapsizeform.ShowDialog() == DialogResult.OK)
            {
                m_MapParameters.fDrawingScaleD = m_pCommonMessage.fMapScale;
                m_MapParameters.fDrawingScaleH = m_pCommonMessage.fHScale;
                m_MapParameters.fDrawingScaleT = m_pCommonMessage.fTScale;

                pictureBox1.Invalidate();
            }

            AdjustMapsizeform.Dispose();
        }

        /// <summary>
        /// Toggles labels; mouse label handling is active only while this is checked.
        /// </summary>
        private void DrawingNames_Click(object sender, EventArgs e)
        {
            DrawingNames.Checked = !DrawingNames.Checked;
            pictureBox1.Invalidate();
        }

        /// <summary>
        /// Opens the raw data dialog for the current series and periods. Its title is the part
        /// after ':' in the menu text each loader sets, and the period numbers come from the dates
        /// stored in the three combos, so all three need a selection.
        /// </summary>
        private void ViewDataFile1_Click(object sender, EventArgs e)
        {
            String cs = ViewDataFile1.Text;
            String[] cArray;
            cArray = cs.Split(':');

            TTimesDate pStartDate;
            TTimesDate pMeanDate;
            TTimesDate pEndDate;

            ComboBoxItem pTempItem;

            pTempItem = (ComboBoxItem)comboBox6.Items[comboBox6.SelectedIndex];
            pStartDate = (TTimesDate)pTempItem.Value;
            pTempItem = (ComboBoxItem)comboBox3.Items[comboBox3.SelectedIndex];
            pMeanDate = (TTimesDate)pTempItem.Value;
            pTempItem = (ComboBoxItem)comboBox4.Items[comboBox4.SelectedIndex];
            pEndDate = (TTimesDate)pTempItem.Value;

            ZCZL_MasssPointDataDetailForm pSPDataDetail = new ZCZL_MasssPointDataDetailForm(
                m_cSTPjsData, m_cTCB, m_pSysconfig, m_pTMassPointData, m_MLoadsData
                , m_iMapType, pStartDate.ThisTD.TimesN, pMeanDate.ThisTD.TimesN, pEndDate.ThisTD.TimesN);
            pSPDataDetail.Text = cArray[1];
            pSPDataDetail.m_cDataFileName = m_cDataFileName;

            pSPDataDetail.ShowDialog();
            pSPDataDetail.Dispose();
        }

        /// <summary>
        /// On OK the config was edited in place: reload everything and mark the project unsaved.
        /// </summary>
        private void MapCfg_Click(object sender, EventArgs e)
        {
            TZCZLLineMapCfgFrom messageForm = new TZCZLLineMapCfgFrom(m_MapParameters.LineMapCfg, m_iMapType);

            messageForm.Text = "绘图配置";
            if (messageForm.ShowDialog() == DialogResult.OK)
            {
                m_bHaveLoadedDate = false;
                m_cSTPjsData.bSTDataSaved = false;
                pictureBox1.Invalidate();
            }

            messageForm.Dispose();
        }

        /// <summary>
        /// Converts a map point to screen coordinates, which ControlPaint's reversible drawing
        /// expects.
        /// </summary>
        private void RV_MoveTo(double x, double y)
        {
            m_p1 = m_pFun.RV_Point(x, y, pictureBox1.ClientRectangle);
            m_p1 = pictureBox1.PointToScreen(m_p1);
        }

        /// <summary>
        /// Draws an XOR line, which drawing again restores; the pen then moves to the end.
        /// </summary>
        private void RV_LineTo(double x, double y)
        {
            m_p2 = m_pFun.RV_Point(x, y, pictureBox1.ClientRectangle);
            m_p2 = pictureBox1.PointToScreen(m_p2);
            ControlPaint.DrawReversibleLine(m_p1, m_p2, Color.Red);
            m_p1 = m_p2;
        }

        /// <summary>
        /// Renders the chart into a bitmap one pixel larger than the map size each way and saves it
        /// by extension, PNG for any other. Canvas type 1 and zero pan hold only for the
        /// synchronous Refresh; the finally block restores them, repaints the screen and releases
        /// the bitmap even when saving throws.
        /// </summary>
        private void PictureSaveToFile_Click(object sender, EventArgs e)
        {
            int iDx = m_iDx;
            int iDy = m_iDy;

            saveFileDialog1.DefaultExt = "png";
            saveFileDialog1.Filter = "BMP图形文件(*.bmp)|*.bmp" +
                                     "|JPEG图形文件(*.jpeg)|*.jpeg" +
                                     "|JPEG图形文件(*.jpg)|*.jpg" +
                                     "|网络图形文件(*.png)|*.png";
            saveFileDialog1.Title = "保存图形文件";
            saveFileDialog1.FileName = m_cMapName;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                m_Bitmap = m_pFun.GetABitmap(m_pCommonMessage.iMapWidth + 1, m_pCommonMessage.iMapHeight + 1);
                if (m_Bitmap == null)
                    return;

                try
                {
                m_iCanvasType = 1;

                m_iDx = 0;
                m_iDy = 0;

                pictureBox1.Refresh();

                switch (Path.GetExtension(saveFileDialog1.FileName).ToLower())
                {
                    case ".bmp" :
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
                m_iCanvasType = 0;
                m_iDx = iDx;
                m_iDy = iDy;
                pictureBox1.Refresh();
                
                m_Bitmap.Dispose();
                m_Bitmap = null;
                }
            }
        }

        /// <summary>
        /// Prints the prepared bitmap at the page origin, which OriginAtMargins places at the
        /// margins.
        /// </summary>
        private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            e.Graphics.DrawImage(m_Bitmap, 0, 0, m_Bitmap.Width, m_Bitmap.Height);
        }

        /// <summary>
        /// Renders the chart into a bitmap as saving does, restores the screen view, shows a print
        /// preview of that bitmap with margins set from its size, then releases bitmap and
        /// document.
        /// </summary>
        private void PrintPicture_Click(object sender, EventArgs e)
        {
            int iDx = m_iDx;
            int iDy = m_iDy;

            m_Bitmap = m_pFun.GetABitmap(m_pCommonMessage.iMapWidth + 1, m_pCommonMessage.iMapHeight + 1);
            if (m_Bitmap == null)
                return;

            m_iCanvasType = 1;

            m_iDx = 0;
            m_iDy = 0;
            pictureBox1.Refresh();            

            m_iCanvasType = 0;
            m_iDx = iDx;
            m_iDy = iDy;
            pictureBox1.Refresh();

            PrintDocument printDocument1 = new PrintDocument();

            printDocument1.PrintPage += new PrintPageEventHandler(printDocument1_PrintPage);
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
        /// Renders once with canvas type 3 so each drawing step writes into a new DXF form at scale
        /// 1 and zero offset, restores the screen view, then saves the DXF and releases the form.
        /// </summary>
        private void DXFR141_Click(object sender, EventArgs e)
        {
            int iDx = m_iDx;
            int iDy = m_iDy;

            saveFileDialog1.DefaultExt = "dxf";
            saveFileDialog1.Filter = "AutoCAD数据交换文件(*.dxf)|*.dxf";
            saveFileDialog1.Title = "存成 dxf 格式图形文件";
            saveFileDialog1.FileName = m_cMapName;

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                m_DXFR14Form = new TDXFR14Form();
                m_iCanvasType = 3;

                m_iDx = 0;
                m_iDy = 0;

                m_DXFR14Form.AdjustScale = 1;
                m_DXFR14Form.fOffsetX = 0;
                m_DXFR14Form.fOffsetY = 0;

                pictureBox1.Refresh();

                m_iCanvasType = 0;
                m_iDx = iDx;
                m_iDy = iDy;
                pictureBox1.Refresh();

                m_DXFR14Form.SaveToDxfFile( saveFileDialog1.FileName);

                m_DXFR14Form.Dispose();
                m_DXFR14Form = null;
            }
        }

        /// <summary>
        /// Shows the mean report from GetOneBuildingsMean, titled by its first line.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            ShowInsertPForm.Text = ShowInsertPForm.richTextBox1.Lines[0];
            ShowInsertPForm.ShowDialog();
        }

        /// <summary>
        /// Checked means strictly from the start period, stored in the config as not drawing all
        /// times.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            m_MapParameters.LineMapCfg.ThisCfg.m_bDrawAllTimes = !checkBox1.Checked;
            this.Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a two-row toolbar docked at the top with period combos, series combo,
        /// colour swatch, mean report button and start checkbox, and the chart box filling the rest
        /// with a context menu for refresh, scale, labels, raw data, export, print and config.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZCZL_MassLineForm));
            this.panel1 = new Panel();
            this.checkBox1 = new CheckBox();
            this.button1 = new Button();
            this.panel2 = new Panel();
            this.label7 = new Label();
            this.label10 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label8 = new Label();
            this.label66 = new Label();
            this.comboBox6 = new ComboBox();
            this.comboBox4 = new ComboBox();
            this.comboBox3 = new ComboBox();
            this.comboBox1 = new ComboBox();
            this.pictureBox1 = new PictureBox();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.MassRefresh = new ToolStripMenuItem();
            this.SetMapScale = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.DrawingNames = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.ViewDataFile1 = new ToolStripMenuItem();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.PictureSaveToFile = new ToolStripMenuItem();
            this.DXFR141 = new ToolStripMenuItem();
            this.PrintPicture = new ToolStripMenuItem();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.MapCfg = new ToolStripMenuItem();
            this.colorDialog1 = new ColorDialog();
            this.saveFileDialog1 = new SaveFileDialog();
            this.printPreviewDialog1 = new PrintPreviewDialog();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.BackColor = Color.FromArgb(192, 255, 255);
            this.panel1.BorderStyle = BorderStyle.Fixed3D;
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
            this.panel1.Cursor = Cursors.Arrow;
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Font = new Font("SimSun", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.panel1.Location = new Point(0, 0);
            this.panel1.Margin = new Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(776, 54);
            this.panel1.TabIndex = 2;
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Checked = true;
            this.checkBox1.CheckState = CheckState.Checked;
            this.checkBox1.Location = new Point(383, 27);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new Size(120, 16);
            this.checkBox1.TabIndex = 14;
            this.checkBox1.Text = "严格按开始期绘图";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.Visible = false;
            this.checkBox1.CheckedChanged += new EventHandler(this.checkBox1_CheckedChanged);
            // 
            // button1
            // 
            this.button1.Location = new Point(585, 24);
            this.button1.Name = "button1";
            this.button1.Size = new Size(155, 23);
            this.button1.TabIndex = 12;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // panel2
            // 
            this.panel2.BorderStyle = BorderStyle.Fixed3D;
            this.panel2.Location = new Point(277, 25);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(64, 20);
            this.panel2.TabIndex = 11;
            this.panel2.Click += new EventHandler(this.panel2_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(15, 29);
            this.label7.Name = "label7";
            this.label7.Size = new Size(107, 12);
            this.label7.TabIndex = 10;
            this.label7.Text = "            颜色:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new Point(740, 6);
            this.label10.Margin = new Padding(2, 0, 2, 0);
            this.label10.Name = "label10";
            this.label10.Size = new Size(23, 12);
            this.label10.TabIndex = 8;
            this.label10.Text = "期.";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(538, 6);
            this.label4.Margin = new Padding(2, 0, 2, 0);
            this.label4.Name = "label4";
            this.label4.Size = new Size(47, 12);
            this.label4.TabIndex = 7;
            this.label4.Text = "期,到第";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(277, 6);
            this.label5.Margin = new Padding(2, 0, 2, 0);
            this.label5.Name = "label5";
            this.label5.Size = new Size(47, 12);
            this.label5.TabIndex = 6;
            this.label5.Text = "期开始.";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(324, 6);
            this.label8.Margin = new Padding(2, 0, 2, 0);
            this.label8.Name = "label8";
            this.label8.Size = new Size(59, 12);
            this.label8.TabIndex = 5;
            this.label8.Text = "绘图从第:";
            // 
            // label66
            // 
            this.label66.AutoSize = true;
            this.label66.Location = new Point(15, 6);
            this.label66.Margin = new Padding(2, 0, 2, 0);
            this.label66.Name = "label66";
            this.label66.Size = new Size(107, 12);
            this.label66.TabIndex = 4;
            this.label66.Text = "支撑轴力计算从第:";
            // 
            // comboBox6
            // 
            this.comboBox6.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox6.Font = new Font("SimSun", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.comboBox6.FormattingEnabled = true;
            this.comboBox6.IntegralHeight = false;
            this.comboBox6.Location = new Point(122, 2);
            this.comboBox6.Margin = new Padding(2);
            this.comboBox6.MaxDropDownItems = 10;
            this.comboBox6.Name = "comboBox6";
            this.comboBox6.Size = new Size(155, 20);
            this.comboBox6.TabIndex = 3;
            this.comboBox6.SelectedIndexChanged += new EventHandler(this.comboBox6_SelectedIndexChanged);
            // 
            // comboBox4
            // 
            this.comboBox4.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox4.Font = new Font("SimSun", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.comboBox4.FormattingEnabled = true;
            this.comboBox4.IntegralHeight = false;
            this.comboBox4.Location = new Point(585, 2);
            this.comboBox4.Margin = new Padding(2);
            this.comboBox4.MaxDropDownItems = 10;
            this.comboBox4.Name = "comboBox4";
            this.comboBox4.Size = new Size(155, 20);
            this.comboBox4.TabIndex = 2;
            this.comboBox4.SelectedIndexChanged += new EventHandler(this.comboBox4_SelectedIndexChanged);
            // 
            // comboBox3
            // 
            this.comboBox3.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox3.Font = new Font("SimSun", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.comboBox3.FormattingEnabled = true;
            this.comboBox3.IntegralHeight = false;
            this.comboBox3.Location = new Point(383, 2);
            this.comboBox3.Margin = new Padding(2);
            this.comboBox3.MaxDropDownItems = 10;
            this.comboBox3.Name = "comboBox3";
            this.comboBox3.Size = new Size(155, 20);
            this.comboBox3.TabIndex = 1;
            this.comboBox3.SelectedIndexChanged += new EventHandler(this.comboBox3_SelectedIndexChanged);
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.Font = new Font("SimSun", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.IntegralHeight = false;
            this.comboBox1.Location = new Point(122, 25);
            this.comboBox1.Margin = new Padding(2);
            this.comboBox1.MaxDropDownItems = 10;
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new Size(155, 20);
            this.comboBox1.TabIndex = 0;
            this.comboBox1.SelectedIndexChanged += new EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = Color.White;
            this.pictureBox1.BorderStyle = BorderStyle.Fixed3D;
            this.pictureBox1.ContextMenuStrip = this.contextMenuStrip1;
            this.pictureBox1.Dock = DockStyle.Fill;
            this.pictureBox1.Location = new Point(0, 54);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(776, 342);
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Paint += new PaintEventHandler(this.pictureBox1_Paint);
            this.pictureBox1.MouseMove += new MouseEventHandler(this.pictureBox1_MouseMove);
            this.pictureBox1.MouseUp += new MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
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
            this.contextMenuStrip1.Size = new Size(248, 226);
            // 
            // MassRefresh
            // 
            this.MassRefresh.Name = "MassRefresh";
            this.MassRefresh.Size = new Size(247, 22);
            this.MassRefresh.Text = "刷新";
            this.MassRefresh.Click += new EventHandler(this.MassRefresh_Click);
            // 
            // SetMapScale
            // 
            this.SetMapScale.Name = "SetMapScale";
            this.SetMapScale.Size = new Size(247, 22);
            this.SetMapScale.Text = "设定图幅尺寸和比例尺";
            this.SetMapScale.Click += new EventHandler(this.SetMapScale_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(244, 6);
            // 
            // DrawingNames
            // 
            this.DrawingNames.Name = "DrawingNames";
            this.DrawingNames.Size = new Size(247, 22);
            this.DrawingNames.Text = "注记曲线名";
            this.DrawingNames.Click += new EventHandler(this.DrawingNames_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(244, 6);
            // 
            // ViewDataFile1
            // 
            this.ViewDataFile1.Name = "ViewDataFile1";
            this.ViewDataFile1.Size = new Size(247, 22);
            this.ViewDataFile1.Text = "察看原始数据";
            this.ViewDataFile1.Click += new EventHandler(this.ViewDataFile1_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(244, 6);
            // 
            // PictureSaveToFile
            // 
            this.PictureSaveToFile.Name = "PictureSaveToFile";
            this.PictureSaveToFile.Size = new Size(247, 22);
            this.PictureSaveToFile.Text = "保存图形(Bmp,Jpg...格式)";
            this.PictureSaveToFile.Click += new EventHandler(this.PictureSaveToFile_Click);
            // 
            // DXFR141
            // 
            this.DXFR141.Name = "DXFR141";
            this.DXFR141.Size = new Size(247, 22);
            this.DXFR141.Text = "保存图形(AutoCAD DXF 格式）";
            this.DXFR141.Click += new EventHandler(this.DXFR141_Click);
            // 
            // PrintPicture
            // 
            this.PrintPicture.Name = "PrintPicture";
            this.PrintPicture.Size = new Size(247, 22);
            this.PrintPicture.Text = "打印图形";
            this.PrintPicture.Click += new EventHandler(this.PrintPicture_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new Size(244, 6);
            // 
            // MapCfg
            // 
            this.MapCfg.Name = "MapCfg";
            this.MapCfg.Size = new Size(247, 22);
            this.MapCfg.Text = "绘图配置";
            this.MapCfg.Click += new EventHandler(this.MapCfg_Click);
            // 
            // printPreviewDialog1
            // 
            this.printPreviewDialog1.AutoScrollMargin = new Size(0, 0);
            this.printPreviewDialog1.AutoScrollMinSize = new Size(0, 0);
            this.printPreviewDialog1.ClientSize = new Size(400, 300);
            this.printPreviewDialog1.Enabled = true;
            this.printPreviewDialog1.Icon = ((Icon)(resources.GetObject("printPreviewDialog1.Icon")));
            this.printPreviewDialog1.Name = "printPreviewDialog1";
            this.printPreviewDialog1.ShowIcon = false;
            this.printPreviewDialog1.UseAntiAlias = true;
            this.printPreviewDialog1.Visible = false;
            // 
            // ZCZL_MassLineForm
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.ClientSize = new Size(776, 396);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.panel1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new Padding(2);
            this.Name = "ZCZL_MassLineForm";
            this.Text = "支撑轴力变化过程线";
            this.Paint += new PaintEventHandler(this.ZCZL_MassLineFrom_Paint);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components = null;
        private Panel panel1;
        /// <summary>
        /// Colour swatch of the selected series; clicking it opens the colour dialog.
        /// </summary>
        private Panel panel2;
        private Label label7;
        private Label label10;
        private Label label4;
        private Label label5;
        private Label label8;
        private Label label66;
        /// <summary>
        /// Start period; its index plus 1 becomes iStartHTimes.
        /// </summary>
        private ComboBox comboBox6;
        /// <summary>
        /// To period of the drawing range.
        /// </summary>
        private ComboBox comboBox4;
        /// <summary>
        /// From period of the drawing range.
        /// </summary>
        private ComboBox comboBox3;
        /// <summary>
        /// Series selector used for colour changes and as the single-series load source.
        /// </summary>
        private ComboBox comboBox1;
        private PictureBox pictureBox1;
        private ColorDialog colorDialog1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem MassRefresh;
        private ToolStripMenuItem SetMapScale;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem DrawingNames;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem ViewDataFile1;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem PictureSaveToFile;
        private ToolStripMenuItem DXFR141;
        private ToolStripMenuItem PrintPicture;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem MapCfg;
        /// <summary>
        /// Mean report button, made visible only after GetOneBuildingsMean gets data.
        /// </summary>
        private Button button1;
        private SaveFileDialog saveFileDialog1;
        private PrintPreviewDialog printPreviewDialog1;
        /// <summary>
        /// Strict start period switch, made visible only for map types 3 and 4.
        /// </summary>
        private CheckBox checkBox1;
    }
}
