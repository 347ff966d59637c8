/*
 * Draws a time-based line map of displacement or settlement data for the building selected in the
 * shared tree. It can draw to the PictureBox, to an off-screen bitmap or to DXF output, and the
 * user can pan and zoom with the mouse. TestCurrentNode checks that the selected node still fits
 * m_iMapType. SetAndDrawLines then reloads data while m_bLoadFile is set, recomputes scales and
 * notes while m_bReset is set, and hands grid, note and data-line drawing to the TFunctions helper
 * m_pFun before drawing regression curves. Shared drawing state lives in m_MapParameters.
 * Regression results are rows of m_fFunctionsParamaters indexed by function number, and
 * m_iRegressDrawingList holds the row numbers that are drawn, with row 19 as the combined
 * function.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Settlement10x
{
    public partial class SPWY_LineMapForm : Form
    {
        #region 变量声明
        
        public TSettlementData m_cSTPjsData = null;                                   
        /// <summary>
        /// Selects what is loaded and validated: 0 is a single point named m_cPointName, 1 is a
        /// pair m_cErrorPointName1/m_cErrorPointName2, and 2 is a mean over the checked points of
        /// one building.
        /// </summary>
        public int m_iMapType = 0;                                                    
        
        private TLineMapCfg m_pLineMapCfg = null;                                        
        private int m_cCurrentPointType = 0;                                            
        private TSTProject m_cCurrentProject = null;                                    
        private Building m_cCurrentBuilding = null;                                         
        /// <summary>
        /// Building whose tree node is m_cTCBNode; TestCurrentNode closes the form when it is null
        /// or its BuildingID is not 11.
        /// </summary>
        private Building m_cTCB = null;                                             
        /// <summary>
        /// In mode 2, remembers the first building that was mapped; a later different m_cTCB makes
        /// TestCurrentNode close the form.
        /// </summary>
        private Building m_cMeanBakTCB = null;                                      
        private TreeNode m_cTCBNode = null;                                         
        /// <summary>
        /// On a reset redraw, picks m_iDxfNoteSize instead of m_iOldNoteSize as the other-text font
        /// size.
        /// </summary>
        private bool m_bDxfPaint = false;                                              
        private TreeNode m_cCurrentNode = null;                                        
        private TreeNode m_cCurrentProjectNode = null;                              
        private TreeNode m_cCurrentBuildingNode = null;                             
        private TSettlementPointData m_pPointData = null;                               
        /// <summary>
        /// Holds the canvas, scales, inner bounds, value ranges and note results that every m_pFun
        /// drawing helper reads and writes.
        /// </summary>
        private TMapParameters m_MapParameters = new TMapParameters();                  
        public string m_cPointName;                                                   
        public string m_cProjectName;                                                  
        public string m_cErrorPointName1;                                              
        public string m_cErrorPointName2;                                              
        /// <summary>
        /// While true, the next SetAndDrawLines reloads data for the current map type; in mode 2,
        /// TestCurrentNode sets it whenever the count of checked points changes.
        /// </summary>
        public bool m_bLoadFile;                                                       
        private bool m_bAdjustFormSize = false;                                         
        /// <summary>
        /// First regression index; cleared to 0 on every load and copied into iRegressStartTimes
        /// for the notes.
        /// </summary>
        private int m_iRegressStart = 0;                                                
        private int m_iRegressEnd = 0;                                                
        /// <summary>
        /// GetRegressNotes reads this point's Days, date fields and H, so it must be set before
        /// notes are drawn for a selected curve.
        /// </summary>
        private TSettlementPointData m_pRegressStartPoint = null;                       
        private TSettlementPointData m_pRegressEndPoint = null;                         
        private int m_iOldNoteSize;                                                    
        /// <summary>
        /// One row per regression function (20 rows). GetRegressNotes reads column 6 as M0, 12 as R
        /// and 13 as F, and the combined function uses column 6 as an inverse weight.
        /// </summary>
        private double[,] m_fFunctionsParamaters = new double[20, 15];                  
        /// <summary>
        /// Twenty slots; a negative slot is empty, otherwise it holds a row number of
        /// m_fFunctionsParamaters, and 19 marks the combined function.
        /// </summary>
        private int[] m_iRegressDrawingList = new int[20];                              
        private double[] RegressX0 = new double[20];                                   
        private double[] RegressY0 = new double[20];                                    
        private double[] m_fMeanY = new double[20];                                     
		/// <summary>
		/// Last mouse position in pixels; the curve hit tests measure their 4-pixel radius from
		/// this point.
		/// </summary>
		private int m_iMouseX;                  
		private int m_iMouseY;
        /// <summary>
        /// Passed to the note and data-line helpers; value 1 with part lines enabled also reserves
        /// space at the bottom of the plot.
        /// </summary>
        private int m_iDrawDirection = 1;                                              
        private double m_fMaxRegressH;                                                  
        private double m_fMinRegressH;                                                 
        private bool m_bRegressed;                                                     
        private int m_iRegressPointsNo;                                                
        /// <summary>
        /// Conversion factor for the predicted-speed calculations: the speed threshold and the
        /// solved date are divided by it, and the calculated speed is multiplied by it.
        /// </summary>
        private double m_fRegDays = 0.0006944444444444445;                              
        private double m_fPrefictSpeedCof;                                        
        private double m_fMinutesOfPrefictH;                   
        /// <summary>
        /// Selected regression row; loading sets it to -100, and any negative value suppresses the
        /// regression notes.
        /// </summary>
        private int m_iCurrentRegressCurve;                                           
        /// <summary>
        /// Filled by SetRegressFunctionName and used as the regression function name in the notes.
        /// </summary>
        private string m_cComboboxText;                                                
        private int m_iPolyEcof;                                                   
        private int m_iFourierEcof;                                                 
        private double m_fSpeedScaleH;                                            
        /// <summary>
        /// Day step used when sampling curves for hit testing, from m_iStartDrawingDays to
        /// m_iEndDrawingDays.
        /// </summary>
        private double m_fDrawingStep;                                               
        private int m_iStartDrawingDays;                                               
        private int m_iEndDrawingDays;                                                
        private double m_fMinSpeedH;                                                   
        /// <summary>
        /// Other-text font size used when m_bDxfPaint is set.
        /// </summary>
        private int m_iDxfNoteSize = 7;                                                
        private TOutLines m_Dxf = null;                                                
        private TOutLines m_DxfN = null;                                               
        private int m_iMCurrentPointNum;                                               
        /// <summary>
        /// 0 draws to pictureBox1, 1 to m_Bitmap, 2 keeps the previously set Canvas, 3 draws to DXF
        /// with on-canvas labels off.
        /// </summary>
        private int m_iCanvasType = 0;                                                 
        /// <summary>
        /// Pan offset in pixels, subtracted from the map inner bounds on every draw; positive
        /// values move the content left or up.
        /// </summary>
        private int m_iDx = 0;                                                          
        private int m_iDy = 0;                                                        
        private double[,] m_fNormalA = new double[15, 15];                              
        private double[] m_fPoly = new double[15];                                      
        private double[] m_fPolym = new double[15];                                     
        private double[] m_fFourier = new double[15];                                  
        private double[] m_fFourierm = new double[15];                                 
        /// <summary>
        /// Starts true so the first paint computes the date range, notes and scales.
        /// </summary>
        private bool m_bReset = true;                                               
        private string m_cMapName;                                                     
        private TInformationForm ShowInsertPForm = null;
        public SysConfig m_pSysconfig = null;                                           
        private TDXFR14Form m_DXFR14Form = null;                                        
        public TCommonMessage m_pCommonMessage = null;                                  
        private TFunctions m_pFun;                                                      
        private string m_cDataFileName;                                                 
        private string m_cSheetName;                                                   
        /// <summary>
        /// Screen DPI passed to GetMapScale when the initial scale is computed.
        /// </summary>
        private double m_fDpiX;                                                         
        private double m_fDpiY;                                                       
        private int m_iTimeUnit;                                                        
        private System.Drawing.Bitmap m_Bitmap = null;                                 

        private Panel panel1;
        private Label label7;
        private Label label3;
        private Label label2;
        private Label label77;
        private Label label1;
        private Label label4;
        private ComboBox comboBox6;
        private ComboBox comboBox4;
        private ComboBox comboBox3;
        private ComboBox comboBox1;
        private PictureBox pictureBox1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem ST_Refresh;
        private ToolStripMenuItem SetMapScale;
        private ToolStripMenuItem RegressInformation;
        private ToolStripMenuItem DeleteCurrentRegress;
        private ToolStripMenuItem OnlyDrawingCurrentRegress;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem ViewDataFile1;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem PictureSaveToFile;
        private ToolStripMenuItem DXFR141;
        private ToolStripMenuItem PrintPicture;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem MapCfg;
        private ToolStripSeparator toolStripSeparator2;
        private Button button1;
        private SaveFileDialog saveFileDialog1;
        private PrintPreviewDialog printPreviewDialog1;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region 函数声明
        /// <summary>
        /// Builds the controls, routes wheel zoom through the shared pan/zoom handler, marks both
        /// scales as unset, loads the hand cursor and lays out the toolbar.
        /// </summary>
        public SPWY_LineMapForm()
        {
            InitializeComponent();
            this.pictureBox1.MouseWheel += new MouseEventHandler(this.pictureBox1_MouseWheel);
            m_pFun = new TFunctions();
            // -1 is an unset marker: SetAndDrawLines treats any D scale below 1e-6 as unset, calls
            // GetMapScale and zeroes the pan offsets.
            m_MapParameters.fDrawingScaleD = -1d;
            m_MapParameters.fDrawingScaleT = -1d;
            // Cursor(Type, string) loads an embedded resource whose name is resolved against the
            // namespace of this form's type.
            Cursor = new Cursor(GetType(), "CursorHand.cur");
            AdjustNoteBoxDis();
        }
        /// <summary>
        /// Lines up the toolbar by pairing neighbouring controls in the order label4, comboBox6,
        /// label77, label1, comboBox3, label2, comboBox4, label3; label7/comboBox1 are a separate
        /// pair and button1 is paired with label2.
        /// </summary>
        private void AdjustNoteBoxDis()
        {
            m_pFun.AdjustToRight(label4, comboBox6);
            m_pFun.AdjustToRight(comboBox6, label77);
            m_pFun.AdjustToRight(label77, label1);
            m_pFun.AdjustToRight(label1, comboBox3);
            m_pFun.AdjustToRight(comboBox3, label2);
            m_pFun.AdjustToRight(label2, comboBox4);
            m_pFun.AdjustToRight(comboBox4, label3);
            m_pFun.AdjustToRight(label7, comboBox1);
            m_pFun.AdjustToRight(comboBox4, label3);
            m_pFun.AdjustToRight(label2, button1);

        }
        /// <summary>
        /// The wheel Delta becomes dy in zoom mode, so a positive delta shrinks the scale (zoom
        /// out) and a negative delta enlarges it.
        /// </summary>
        private void pictureBox1_MouseWheel(System.Object sender, MouseEventArgs e)
        {
            MouseDownAndDrag(2, 0, e.Delta, e.X, e.Y);
        }
        /// <summary>
        /// iMZ 1 pans by (dx, dy); iMZ 2 zooms by dy about the mouse point so that the data under
        /// the cursor stays put. Both set m_bReset, so the next paint recomputes notes, but they
        /// keep the current scale because it is above the unset threshold.
        /// </summary>
        private void MouseDownAndDrag(int iMZ, int dx, int dy, int mousex, int mousey)
        {
            m_bReset = true;
            switch (iMZ)
            {
                case 1:
                    // Offsets are subtracted from the inner bounds when drawing, so decreasing
                    // m_iDx by dx moves the content dx pixels in the drag direction.
                    m_iDx -= dx;
                    m_iDy -= dy;
                    pictureBox1.Invalidate();
                    break;
                case 2:
                    //放大倍数
                    int newMouseX;
                    int newMouseY;
                    double theDScale;
                    double thedx;
                    double thedy;
                    double tempT = 0;
                    // When only the load line is drawn, the load band height tempT shifts the
                    // vertical origin; it is added before converting mouse y to data units and
                    // removed after converting back.
                    if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine == true && m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly == true)
                        tempT = (m_MapParameters.iMaxT - m_MapParameters.iMinT) * m_MapParameters.fDrawingScaleT;

                    // Converts the mouse pixel to data units at the old scale so the same data
                    // point can be mapped back after rescaling.
                    thedx = (mousex - m_MapParameters.iInnerLeft) / m_MapParameters.fDrawingScaleD;
                    thedy = ((mousey - m_MapParameters.iInnerTop + tempT) / m_MapParameters.fDrawingScaleH);


                    // Size limits: if the map already exceeds the maximum size, dy is forced
                    // positive (zoom out only); if it is below the minimum, dy is forced negative
                    // (zoom in only).
                    if ((m_pCommonMessage.iMapWidth > m_pFun.m_iMaxMapSize) || (m_pCommonMessage.iMapHeight > m_pFun.m_iMaxMapSize))
                        dy = Math.Abs(dy);
                    else if ((m_pCommonMessage.iMapWidth < m_pFun.m_iMinMapSize) || (m_pCommonMessage.iMapHeight < m_pFun.m_iMinMapSize))
                        dy = -Math.Abs(dy);
                    theDScale = m_MapParameters.fDrawingScaleD;
                    // Each wheel notch of 120 changes the scale by 24%; for example a scale of 2.0
                    // becomes 1.52 with delta 120 and 2.48 with delta -120.
                    m_MapParameters.fDrawingScaleD = (m_MapParameters.fDrawingScaleD - (dy / 500.0d) * m_MapParameters.fDrawingScaleD);
                    if (m_MapParameters.fDrawingScaleD < m_pFun.m_fMinMapScale)
                        m_MapParameters.fDrawingScaleD = m_pFun.m_fMinMapScale;
                    // Ratio of the new to the old D scale, taken after the minimum clamp, so the H
                    // and load (T) scales zoom by exactly the same factor.
                    theDScale = m_MapParameters.fDrawingScaleD / theDScale;
                    m_MapParameters.fDrawingScaleH = m_MapParameters.fDrawingScaleH * theDScale;

                    if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine == true)
                        m_MapParameters.fDrawingScaleT = m_MapParameters.fDrawingScaleT * theDScale;
                    // Pixel position of the same data point at the new scale; the difference is
                    // added to the offset. For example, with iInnerLeft 100, mouse x 300 and scale
                    // 2 to 2.48, thedx is 100, newMouseX is 348, and m_iDx grows by 48, pulling
                    // that point back under the cursor.
                    newMouseX = (int)(m_MapParameters.iInnerLeft + thedx * m_MapParameters.fDrawingScaleD);
                    newMouseY = (int)(m_MapParameters.iInnerTop - tempT + thedy * m_MapParameters.fDrawingScaleH);
                    m_iDx = m_iDx + (newMouseX - mousex);
                    m_iDy = m_iDy + (newMouseY - mousey);
                    pictureBox1.Invalidate();
                    break;
            }
        }
        /// <summary>
        /// Hit-tests displacement curves first, then speed curves if speed regression is enabled,
        /// scanning the slots in order. The first curve within reach becomes current and the combo
        /// box follows it: row 19 selects the item with text "综合函数", any other row selects the slot
        /// index i. With no hit, the selection is left unchanged.
        /// </summary>
        private void CatchCurveLines()
        {
            int i;
            for (i = 0; i <= 19; i++)
            {
                if (m_iRegressDrawingList[i] >= 0)
                {
                    if (CatchRegressFunctionsCurve(m_iRegressDrawingList[i]) == true)
                    {
                        m_iCurrentRegressCurve = m_iRegressDrawingList[i];
                        if (m_iCurrentRegressCurve == 19)
                            comboBox1.SelectedIndex = comboBox1.Items.IndexOf("综合函数");
                        else comboBox1.SelectedIndex = i;
                        return;
                    }
                }
            }
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bRegressSettlementSpeedCurve == true)
            {
                for (i = 0; i <= 19; i++)
                {
                    if (m_iRegressDrawingList[i] >= 0)
                    {
                        if (CatchRegressFunctionsSpeedCurve(m_iRegressDrawingList[i]) == true)
                        {
                            m_iCurrentRegressCurve = m_iRegressDrawingList[i];
                            if (m_iCurrentRegressCurve == 19)
                                comboBox1.SelectedIndex = comboBox1.Items.IndexOf("综合函数");
                            else comboBox1.SelectedIndex = i;
                            return;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Samples the curve of row FunctionsN at each step of the drawing range;
        /// FromDaysGetCurveXY writes the pixel position into the one-element arrays. Returns true
        /// at the first sample closer than 4 pixels, e.g. mouse (200,150) and sample (203,152) give
        /// sqrt(9+4)≈3.6.
        /// </summary>
        private bool CatchRegressFunctionsCurve(int FunctionsN)
        {
            int x;
            double y;
            double[] toX = new double[1];
            double[] toY = new double[1];
            for (x = m_iStartDrawingDays; x <= m_iEndDrawingDays; x = (int)(x + m_fDrawingStep))
            {
                FromDaysGetCurveXY(FunctionsN, x, toX, toY);
                y = Math.Sqrt((m_iMouseX - toX[0]) * (m_iMouseX - toX[0]) + (m_iMouseY - toY[0]) * (m_iMouseY - toY[0]));
                if (y < 4) return true;
            }
            return false;
        }
        /// <summary>
        /// Same 4-pixel sampling test as CatchRegressFunctionsCurve, but against the speed curve
        /// positions from FromDaysGetSpeedCurveXY.
        /// </summary>
        private bool CatchRegressFunctionsSpeedCurve(int FunctionsN)
        {
            int x;
            double y;
            double[] toX = new double[1];
            double[] toY = new double[1];
            for (x = m_iStartDrawingDays; x <= m_iEndDrawingDays; x = (int)(x + m_fDrawingStep))
            {
                FromDaysGetSpeedCurveXY(FunctionsN, x, toX, toY);
                y = Math.Sqrt((m_iMouseX - toX[0]) * (m_iMouseX - toX[0]) + (m_iMouseY - toY[0]) * (m_iMouseY - toY[0]));
                if (y < 4) return true;
            }
            return false;
        }
        /// <summary>
        /// Returns true when the form may keep drawing; otherwise it closes the form and returns
        /// false. The project and building checks run only when the selected tree node differs from
        /// the one last seen, while the mode 2 point count below is checked on every call.
        /// </summary>
        private bool TestCurrentNode()
        {
            TreeNode theTreeNode;
            if (m_cCurrentNode != m_cTCBNode)
            {
                // Recorded first so that later calls with the same node skip straight to the final
                // checks.
                m_cCurrentNode = m_cTCBNode;
                m_cCurrentProject = m_pCommonMessage.CurrentProject;
                m_cCurrentProjectNode = m_pCommonMessage.CurrentProjectNode;
                m_cCurrentBuilding = m_pCommonMessage.CurrentBuilding;
                m_cCurrentBuildingNode = m_pCommonMessage.CurrentBuildingNode;

                if (m_cTCB == null)
                {
                    Close();
                    return false;
                }
                if (m_cTCB.ThisData.BuildingID == 11)
                {
                    switch (m_iMapType)
                    {
                        case 0:
                            {
                                // Mode 0: the point must be a child of the building node with text
                                // m_cPointName and StateImageIndex 7; a missing or unmarked point
                                // closes the form.
                                theTreeNode = m_cTCBNode.FirstNode;
                                while (theTreeNode != null)
                                {
                                    if (theTreeNode.Text == m_cPointName)
                                    {
                                        if (theTreeNode.StateImageIndex == 7)
                                        {
                                            m_cCurrentBuilding = m_cTCB;
                                            m_cCurrentBuildingNode = m_cTCBNode;
                                            return true;
                                        }
                                    }
                                    theTreeNode = theTreeNode.NextNode;
                                }
                                Close();
                                return false;
                            }
                        case 1:
                            {
                                TreeNode theTreeNode1;
                                TreeNode theTreeNode2;
                                // Mode 1: both named points must exist as children; either one
                                // missing closes the form.
                                theTreeNode1 = m_cTCBNode.FirstNode;
                                while (theTreeNode1 != null)
                                {
                                    if (theTreeNode1.Text == m_cErrorPointName1)
                                    {
                                        break;
                                    }
                                    theTreeNode1 = theTreeNode1.NextNode;
                                }
                                theTreeNode2 = m_cTCBNode.FirstNode;
                                while (theTreeNode2 != null)
                                {
                                    if (theTreeNode2.Text == m_cErrorPointName2)
                                    {
                                        break;
                                    }
                                    theTreeNode2 = theTreeNode2.NextNode;
                                }
                                if ((theTreeNode2 == null) || (theTreeNode1 == null))
                                {
                                    Close();
                                    return false;
                                }
                                // Both points carrying state 7 is enough; otherwise the pair must
                                // appear in the building's ENext list, in either order, with names
                                // converted from bytes.
                                if ((theTreeNode2.StateImageIndex == 7) && (theTreeNode1.StateImageIndex == 7))
                                {
                                    m_cCurrentBuilding = m_cTCB;
                                    m_cCurrentBuildingNode = m_cTCBNode;
                                    return true;
                                }
                                else
                                {	//检查是否是观测差值文件
                                    TErrorPairs MErrorPairs = m_cTCB.ENext;
                                    while (MErrorPairs != null)
                                    {
                                        if (((m_pFun.FromBytesToString(MErrorPairs.ThisPair.Point1) == m_cErrorPointName1) && (m_pFun.FromBytesToString(MErrorPairs.ThisPair.Point2) == m_cErrorPointName2))
                                         || ((m_pFun.FromBytesToString(MErrorPairs.ThisPair.Point1) == m_cErrorPointName2) && (m_pFun.FromBytesToString(MErrorPairs.ThisPair.Point2) == m_cErrorPointName1)))
                                        {
                                            m_cCurrentBuilding = m_cTCB;
                                            m_cCurrentBuildingNode = m_cTCBNode;
                                            return true;
                                        }
                                        MErrorPairs = MErrorPairs.Next;
                                    }
                                    Close();
                                    return false;
                                }
                            }
                        case 2:
                            {
                                // Mode 2: the first building seen is remembered and a load is
                                // forced with the point count reset to 0, so the count check below
                                // always triggers the first mean calculation.
                                if (m_cMeanBakTCB == null)
                                {
                                    m_cMeanBakTCB = m_cTCB;
                                    m_cCurrentBuilding = m_cTCB;
                                    m_cCurrentBuildingNode = m_cTCBNode;
                                    m_iMCurrentPointNum = 0;
                                    m_bLoadFile = true;
                                }
                                else
                                {
                                    if (m_cMeanBakTCB != m_cTCB)
                                    {
                                        Close();
                                        return false;
                                    }
                                }
                                // Unlike modes 0 and 1, mode 2 leaves the switch and falls through
                                // to the checked-point count below.
                                break;
                            }
                    }
                }
                else
                {
                    Close();
                    return false;
                }
            }
            if (m_iMapType == 2)
            {
                // Counts points with Checked equal to 7. Zero closes the form; a count different
                // from the last one sets m_bLoadFile so the next draw recomputes the mean.
                SettlementPoints MSPNext = m_cCurrentBuilding.SNext;
                int i = 0;
                while (MSPNext != null)
                {
                    if (MSPNext.ThisData.Checked == 7)
                        i = i + 1;
                    MSPNext = MSPNext.Next;
                }
                if (i == 0)
                {
                    Close();
                    return false;
                }
                if (i != m_iMCurrentPointNum)
                {
                    m_iMCurrentPointNum = i;
                    m_bLoadFile = true;
                }
            }
            return true;
        }
        /// <summary>
        /// Draws one frame in a fixed order: optional reload, canvas selection, white clear,
        /// recomputation of ranges and scales on reset, then grid, notes, point marks, data lines,
        /// load line, part lines, regression curves and finally the title and regression notes.
        /// </summary>
        private void SetAndDrawLines(Graphics Canvas)
        {
            int iMaxWidth;
            int iMaxHeight;
            double tt;
            bool bLineLabel;
            double[] fSpeedEcof = new double[1];
            if (m_bLoadFile == true)
            {
                // Map settings are applied before loading so the loaders and later helpers use the
                // current configuration.
                SetMapCfgs(Canvas);
                switch (m_iMapType)
                {
                    case 0:
                        {
                            // Each loader returns true on success, so m_bLoadFile stays true only
                            // on failure, and that closes the form below.
                            m_bLoadFile = !LoadPointFile();
                            break;
                        }
                    case 1:
                        {
                            m_bLoadFile = !LoadErrorPointFile();
                            break;
                        }
                    case 2:
                        {
                            m_bLoadFile = !GetOneBuildingsMean();
                            break;
                        }
                }
                if (m_bLoadFile == true)
                {
                    Close();
                    return;
                }
                SetUpDowns();
                m_pFun.CalCulateDays(m_pPointData, m_MapParameters);
                // After a load the scale is marked unset again, so the reset block refits the map
                // and zeroes the pan; the regression range and curve selection are cleared as
                // well.
                m_MapParameters.fDrawingScaleD = -1d;
                m_bLoadFile = false;
                m_iCurrentRegressCurve = -100;
                m_iRegressStart = 0;
                m_iRegressEnd = 0;
                m_bRegressed = false;
            }
            // On-canvas labels are drawn except in DXF mode (canvas type 3), which turns them off.
            bLineLabel = true;
            switch (this.m_iCanvasType)
            {
                case 0:
                    {
                        m_MapParameters.Canvas = Canvas;
                        iMaxWidth = pictureBox1.Width;
                        iMaxHeight = pictureBox1.Height;
                        break;
                    }
                case 1:
                    {
                        m_MapParameters.Canvas = Canvas;
                        iMaxWidth = this.m_Bitmap.Width;
                        iMaxHeight = this.m_Bitmap.Height;
                        break;
                    }
                case 2:
                    {
                        break;
                    }
                // DXF export measures the form instead of the picture box and hands the DXF form
                // and height to the helpers through m_MapParameters.
                case 3:
                    {
                        m_MapParameters.Canvas = Canvas;
                        iMaxWidth = this.Width;
                        iMaxHeight = this.Height;
                        m_MapParameters.DXFR14Form = m_DXFR14Form;
                        m_MapParameters.iHeight = this.Height;
                        bLineLabel = false;
                        break;
                    }
            }
            {
                m_MapParameters.Canvas.Clear(Color.White);
                // Reset block: recomputes the date span, settlement notes, note heights, unit and
                // data scale, and value ranges. If no valid date span is found, drawing stops
                // after the clear and leaves a blank canvas.
                if (m_bReset == true)
                {
                    if (m_bDxfPaint == true)
                    {
                        m_MapParameters.LineMapCfg.ThisCfg.m_iOtherFontSize = m_iDxfNoteSize;
                    }
                    else
                    {
                        m_MapParameters.LineMapCfg.ThisCfg.m_iOtherFontSize = m_iOldNoteSize;
                    }
                    if (m_pFun.GetFromDayAndToDay(m_MapParameters) == false)
                        return;

                    m_pFun.ResetSettlementNotes(m_MapParameters);
                    m_pFun.CalCulateSettlementNotesSPWY(m_pPointData, m_MapParameters, " ", m_cCurrentBuilding);
                    m_pFun.GetNoteHeight(m_MapParameters);
                    // Map type 1 (point pair) asks the unit helper for mode 1; the single-point
                    // and mean maps use mode 0.
                    if (m_iMapType == 1)
                        m_pFun.GetHNoteUnitandDatascaleSPWY(1, m_MapParameters);
                    else
                        m_pFun.GetHNoteUnitandDatascaleSPWY(0, m_MapParameters);
                    // Extreme marker values let GetMaxMinHAndDays widen the ranges from the data.
                    // With m_bDegsinMap they are seeded with the building's Layers and
                    // fMaxSettlement, so the axes always include those values.
                    m_MapParameters.iMaxH = -99999999.0d;
                    m_MapParameters.iMinH = 99999999.0d;
                    m_MapParameters.iMaxT = -99999999.0d;
                    m_MapParameters.iMinT = 99999999.0d;
                    if (m_MapParameters.LineMapCfg.ThisCfg.m_bDegsinMap == true)
                    {
                        m_MapParameters.iMaxT = m_cCurrentBuilding.ThisData.Layers;
                        m_MapParameters.iMinT = m_cCurrentBuilding.ThisData.Layers;
                        m_MapParameters.iMaxH = m_MapParameters.fMaxSettlement;
                        m_MapParameters.iMinH = m_MapParameters.fMaxSettlement;
                    }

                    m_pFun.GetMaxMinHAndDays(m_pPointData, m_MapParameters);
                    m_pFun.IntToGridMaxMinHTS(m_MapParameters, m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteHUnit);
                    // GetSpeedUnit returns the label and writes its factor into fSpeedEcof[0]. The
                    // same array is then reused by GetTitlUnit, so each factor is copied out right
                    // after its own call.
                    m_MapParameters.cSpeedUnit = m_pFun.GetSpeedUnit(m_MapParameters.LineMapCfg.ThisCfg.m_iSpeedUnit,
                        m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteHUnit, fSpeedEcof);
                    m_MapParameters.fSpeedEcof = fSpeedEcof[0];
                    m_MapParameters.cTitlUnit = m_pFun.GetTitlUnit(m_MapParameters.LineMapCfg.ThisCfg.m_iClinUnit, fSpeedEcof);
                    m_MapParameters.fTitlEcof = fSpeedEcof[0];

                    // Only an unset scale (constructor or fresh load) triggers fitting to the
                    // configured map size and DPI, which also resets the pan offsets to zero.
                    if (m_MapParameters.fDrawingScaleD < 1e-6)
                    {
                        m_pFun.GetMapScale(m_pLineMapCfg.ThisCfg.m_iMapWidth, m_pLineMapCfg.ThisCfg.m_iMapHeight, m_pCommonMessage, m_MapParameters, m_fDpiX, m_fDpiY);
                        m_iDx = 0;
                        m_iDy = 0;
                    }
                }
                SetMapForm();
                // Applies the pan offsets to the map's inner bounds; the scroll positions mirror
                // the same offsets.
                m_MapParameters.iInnerLeft = m_MapParameters.iMapInnerLeft - m_iDx;
                m_MapParameters.iInnerRight = m_MapParameters.iMapInnerRight - m_iDx;
                m_MapParameters.iInnerTop = m_MapParameters.iMapInnerTop - m_iDy;
                m_MapParameters.iInnerBottom = m_MapParameters.iMapInnerBottom - m_iDy;

                m_MapParameters.iHorzScrollBarPosition = m_iDx;
                m_MapParameters.iVertScrollBarPosition = m_iDy;

                m_pFun.DrawingMapLineAndGrid(bLineLabel, m_pCommonMessage, m_MapParameters);
                tt = 0;
                // With part lines and direction 1, the bottom edge is raised by 1.4 note-font
                // heights (e.g. 10 px gives 14 px) while notes, marks and data lines are drawn,
                // then restored for the later drawings.
                if (m_MapParameters.LineMapCfg.ThisCfg.m_bPartLine == true && m_iDrawDirection == 1)
                    tt = m_MapParameters.iNoteFontHeight * 1.4;
                m_MapParameters.iInnerBottom = m_MapParameters.iInnerBottom - (int)tt;
                m_pFun.DrawingMapNote(bLineLabel, m_iDrawDirection, m_pCommonMessage, m_MapParameters);
                DrawingPointMarks(bLineLabel);
                m_pFun.DrawingSettlementPointDataLines(bLineLabel, m_iDrawDirection, m_MapParameters.LineMapCfg.ThisCfg.m_iSettlementLineType,
                    m_MapParameters.LineMapCfg.ThisCfg.m_cSettlementLineColor, m_pPointData, m_MapParameters);
                m_MapParameters.iInnerBottom = m_MapParameters.iInnerBottom + (int)tt;
                if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine == true)
                {
                    DrawingLoadsLineInSettlementMap(bLineLabel);
                }
                if (m_MapParameters.LineMapCfg.ThisCfg.m_bPartLine == true)
                {
                    m_pFun.DrawingPartLineAndNote(bLineLabel, m_MapParameters);
                }
                if (m_MapParameters.LineMapCfg.ThisCfg.m_bRegressSettlement == true)
                {
                    // A missing start height aborts before the regression curves and the title are
                    // drawn.
                    if (m_pFun.GetTheStartH0(m_pPointData, m_MapParameters) == false)
                        return;
                    RegressExecute();
                    if (m_MapParameters.bHaveRegressed == true)
                    {
                        // The curve sampling range and step are recomputed only on reset, so pans
                        // reuse the range used for hit testing.
                        if (m_bReset == true)
                            GetDrawingRangeAndStep();
                        DrawRegressCurveLines(bLineLabel);
                    }
                }
                else
                {
                    m_MapParameters.bHaveRegressed = false;
                }
                // The regression selector is hidden whenever no regression result is available.
                if (m_MapParameters.bHaveRegressed == false)
                {
                    label7.Visible = false;
                    comboBox1.Visible = false;
                }
                DrawingSetSettlemenNote(bLineLabel);
                // Cleared after a full draw; MouseDownAndDrag and loading set reset again.
                m_bReset = false;
            }

        }
        /// <summary>
        /// Draws the centred map title above the plot when enabled, then hands the regression and
        /// settlement legend notes to the helper. The title's y position leaves room for the date
        /// labels along the top axis.
        /// </summary>
        private void DrawingSetSettlemenNote(bool ToCanvas)
        {   //绘制名称和说明性图形
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bMapName == true)
            {   //绘制名称
                GetSettlementMapName();
                double xx;
                double yy;
                double dydis = 1;
                // Date type 6 with interval 0 gets 1.5 times the rotated label height.
                if (m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteDateType == 6 && m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteDateIntever == 0)
                    dydis = 1.5;
                m_pFun.m_font = new System.Drawing.Font(m_pFun.FromBytesToString(m_MapParameters.LineMapCfg.ThisCfg.m_cOtherFontName), (float)m_MapParameters.LineMapCfg.ThisCfg.m_iOtherFontSize);
                // A sample date string is measured in the other-text font to estimate how tall the
                // rotated date labels are.
                m_pFun.m_fontSize = m_MapParameters.Canvas.MeasureString(".1999.99.99.", m_pFun.m_font);
                // Unrotated labels take the name font height plus 2.2 note heights. Rotated labels
                // take 1.5 name font heights plus width·sin(angle)·dydis, e.g. width 80 at 90°
                // with dydis 1.5 gives 120 pixels.
                if (m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteDateDirection == 0)
                    yy = m_MapParameters.iInnerTop - m_MapParameters.iNameFontHeight * 1.0d - (m_MapParameters.iNoteFontHeight * 2.2d);
                else
                    yy = m_MapParameters.iInnerTop - m_MapParameters.iNameFontHeight * 1.5d -
                        dydis * m_pFun.m_fontSize.Width * Math.Sin(m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteDateDirection * Math.PI / 180);
                // In load-only mode the title moves up past the load band, which sits above the
                // plot top.
                if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine == true && m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly == true) //如果绘制荷载线并且不绘制沉降线
                    yy -= (m_MapParameters.iMaxT - m_MapParameters.iMinT) * m_MapParameters.fDrawingScaleT;

                m_pFun.m_font = new System.Drawing.Font(m_pFun.FromBytesToString(m_MapParameters.LineMapCfg.ThisCfg.m_cNameFontName), (float)m_MapParameters.LineMapCfg.ThisCfg.m_iNameFontSize);
                m_pFun.m_fontSize = m_MapParameters.Canvas.MeasureString(m_cMapName, m_pFun.m_font);
                // Centres the title using its width measured in the name font.
                xx = (m_MapParameters.iInnerLeft + m_MapParameters.iInnerRight) / 2 - m_pFun.m_fontSize.Width / 2;
                if (ToCanvas == true)
                    m_pFun.TextOutA(m_MapParameters.Canvas, xx, yy, m_cMapName);
                else
                    m_DXFR14Form.TextToDxf(xx, m_MapParameters.iHeight - yy, 12, m_cMapName);
            }
            GetRegressNotes();
            // The regression notes are computed first, because the legend helper reads
            // bCanNoteRegress and the predicted values from m_MapParameters.
            m_MapParameters.iPointNo = 1;
            m_pFun.DrawingSetSettlemenNote(ToCanvas, m_iDrawDirection, m_MapParameters, m_iMapType, "大", "水平位移", "", "", 1000.0d);

        }
        /// <summary>
        /// Fills the regression values in m_MapParameters that the legend prints, only when a
        /// regression exists and a curve is selected. It copies the function name, index range, M0,
        /// R and F, then computes the date at which the predicted speed reaches the configured
        /// threshold, and the height, height change and speed at a configured time after the
        /// regression start point.
        /// </summary>
        private void GetRegressNotes()
        {   //拟合点注记
            m_MapParameters.bCanNoteRegress = false;
            if (m_MapParameters.bHaveRegressed == false || m_iCurrentRegressCurve < 0)
                return;
            m_MapParameters.bCanNoteRegress = true;
            SetRegressFunctionName(m_iCurrentRegressCurve);
            m_MapParameters.cRegressFunctionName = m_cComboboxText;
            m_MapParameters.iRegressStartTimes = m_iRegressStart;
            m_MapParameters.iRegressEndTimes = m_iRegressEnd;
            m_MapParameters.fRegressM0 = m_fFunctionsParamaters[m_iCurrentRegressCurve, 6];
            m_MapParameters.fRegressR = m_fFunctionsParamaters[m_iCurrentRegressCurve, 12];
            m_MapParameters.fRegressF = m_fFunctionsParamaters[m_iCurrentRegressCurve, 13];
            m_fPrefictSpeedCof = m_pFun.GetPrefictSpeedCof(m_MapParameters.LineMapCfg.ThisCfg.m_cPrefictSpeedType);

            // Row 19 solves with the weighted combination of all drawn functions; any other row
            // solves with that function alone.
            if (m_iCurrentRegressCurve == 19)
                m_MapParameters.fPrefictSpeedDate = GetALLFunctionsSpeedDate(m_MapParameters.LineMapCfg.ThisCfg.m_fPrefictSpeed * m_fPrefictSpeedCof / m_fRegDays);
            else m_MapParameters.fPrefictSpeedDate = GetFunctionsSpeedDate(m_MapParameters.LineMapCfg.ThisCfg.m_fPrefictSpeed * m_fPrefictSpeedCof / m_fRegDays, m_iCurrentRegressCurve);
            m_MapParameters.fPrefictSpeedDate = m_MapParameters.fPrefictSpeedDate / m_fRegDays; 
            m_MapParameters.bPrefictSpeedDateOk = false;
            string note;
            // The date is accepted only if it falls after the regression start point; otherwise
            // bPrefictSpeedDateOk stays false and iPrefictSpeedDate is not updated.
            if (m_MapParameters.fPrefictSpeedDate > m_pRegressStartPoint.ThisData.Days)
            {
                m_MapParameters.bPrefictSpeedDateOk = true;
                m_MapParameters.fPrefictSpeedDate = m_MapParameters.fPrefictSpeedDate - m_pRegressStartPoint.ThisData.Days;
                // GetDateNote100 is given the offset from the start point, and the resulting date
                // is read back from iCurrentDay, so iCurrentDay must first hold the start point's
                // date.
                m_MapParameters.iCurrentDay[0] = m_pRegressStartPoint.ThisData.Year;
                m_MapParameters.iCurrentDay[1] = m_pRegressStartPoint.ThisData.Month;
                m_MapParameters.iCurrentDay[2] = m_pRegressStartPoint.ThisData.Day;
                m_MapParameters.iCurrentDay[3] = m_pRegressStartPoint.ThisData.cHour;
                m_MapParameters.iCurrentDay[4] = m_pRegressStartPoint.ThisData.cMinute;
                note = m_pFun.GetDateNote100((int)m_MapParameters.fPrefictSpeedDate, m_MapParameters, m_iTimeUnit);
                m_MapParameters.iPrefictSpeedDate[0] = m_MapParameters.iCurrentDay[0];
                m_MapParameters.iPrefictSpeedDate[1] = m_MapParameters.iCurrentDay[1];
                m_MapParameters.iPrefictSpeedDate[2] = m_MapParameters.iCurrentDay[2];
                m_MapParameters.iPrefictSpeedDate[3] = m_MapParameters.iCurrentDay[3];
                m_MapParameters.iPrefictSpeedDate[4] = m_MapParameters.iCurrentDay[4];
            }
            // Time offset from the start point: the configured value times the coefficient for its
            // unit type.
            m_fMinutesOfPrefictH = m_MapParameters.LineMapCfg.ThisCfg.m_fPrefictH * m_pFun.GetMinutesOfPrefictHCof(m_MapParameters.LineMapCfg.ThisCfg.m_cPrefictHType);
            m_MapParameters.fCalculateDateH = m_fMinutesOfPrefictH + m_pRegressStartPoint.ThisData.Days;
            if (m_iCurrentRegressCurve == 19)
                m_MapParameters.fCalculateDateH = GetALLFunctionsY(m_MapParameters.fCalculateDateH);
            else m_MapParameters.fCalculateDateH = GetFunctionsY(m_MapParameters.fCalculateDateH, m_iCurrentRegressCurve);

            // Height change relative to the start point, whose own height is first reduced by the
            // initial height fh0.
            m_MapParameters.fCalculateDateDH = m_MapParameters.fCalculateDateH - (m_pRegressStartPoint.ThisData.H - m_MapParameters.fh0);
            m_MapParameters.fCalculateDateSpeed = m_fMinutesOfPrefictH + m_pRegressStartPoint.ThisData.Days;
            if (m_iCurrentRegressCurve == 19)
                m_MapParameters.fCalculateDateSpeed = GetALLFunctionsSpeedY(m_MapParameters.fCalculateDateSpeed);
            else m_MapParameters.fCalculateDateSpeed = GetFunctionsSpeedY(m_MapParameters.fCalculateDateSpeed, m_iCurrentRegressCurve);
            // The speed at the same moment is converted back by the same factor that the threshold
            // was divided by.
            m_MapParameters.fCalculateDateSpeed = m_MapParameters.fCalculateDateSpeed * m_fRegDays;
            // iCurrentDay is seeded again because the earlier GetDateNote100 call left it at the
            // predicted speed date.
            m_MapParameters.iCurrentDay[0] = m_pRegressStartPoint.ThisData.Year;
            m_MapParameters.iCurrentDay[1] = m_pRegressStartPoint.ThisData.Month;
            m_MapParameters.iCurrentDay[2] = m_pRegressStartPoint.ThisData.Day;
            m_MapParameters.iCurrentDay[3] = m_pRegressStartPoint.ThisData.cHour;
            m_MapParameters.iCurrentDay[4] = m_pRegressStartPoint.ThisData.cMinute;
            note = m_pFun.GetDateNote100((int)m_fMinutesOfPrefictH, m_MapParameters, m_iTimeUnit);
            m_MapParameters.iCalculateDate[0] = m_MapParameters.iCurrentDay[0];
            m_MapParameters.iCalculateDate[1] = m_MapParameters.iCurrentDay[1];
            m_MapParameters.iCalculateDate[2] = m_MapParameters.iCurrentDay[2];
            m_MapParameters.iCalculateDate[3] = m_MapParameters.iCurrentDay[3];
            m_MapParameters.iCalculateDate[4] = m_MapParameters.iCurrentDay[4];
        }
        /// <summary>
        /// Combines the per-function threshold dates, weighting each drawn function by 1/M0
        /// normalised to sum to 1. For example, M0 values 2 and 4 give weights 2/3 and 1/3, so
        /// dates 100 and 130 combine to 110. Slot 19 is skipped, and with no drawn functions the
        /// result is 0.
        /// </summary>
        private double GetALLFunctionsSpeedDate(double Speed)
        {   //综合法应力速率发散时间
            int i;
            double result;
            double M0 = 0;
            for (i = 0; i <= 18; i++)
            {
                if (m_iRegressDrawingList[i] >= 0)
                {
                    M0 = M0 + 1 / m_fFunctionsParamaters[m_iRegressDrawingList[i], 6];
                }
            }
            M0 = 1 / M0;
            result = 0;
            for (i = 0; i <= 18; i++)
            {
                if (m_iRegressDrawingList[i] >= 0)
                {
                    result = result + M0 / m_fFunctionsParamaters[m_iRegressDrawingList[i], 6] * GetFunctionsSpeedDate(Speed, m_iRegressDrawingList[i]);
                }
            }
            return result;
        }
        #endregion

    }
}
