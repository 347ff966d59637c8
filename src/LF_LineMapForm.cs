/*
 * Draws a line map of monitoring data for one building tree node. The data is a single point, a
 * pair of points, or the mean of the building's checked points. It can be drawn to a picture box,
 * a bitmap or a DXF drawing, using the shared TFunctions helper. TestCurrentNode checks that the
 * bound node still fits the map type and closes the form if not. SetAndDrawLines then reloads data
 * when m_bLoadFile is set and recomputes scales and notes while m_bReset is true. It draws grid,
 * notes, data lines, optional load and part lines and regression curves. GetRegressNotes and
 * DrawingSetSettlemenNote fill m_MapParameters with title and prediction values for the final note
 * drawing, so call order matters.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.SqlTypes;
using MySql.Data.MySqlClient;

namespace Settlement10x
{
    public partial class LF_LineMapForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Selects the data source: 0 is the single point m_cPointName, 1 is the pair
        /// m_cErrorPointName1/m_cErrorPointName2, and 2 is the mean of the building's checked
        /// points. TestCurrentNode and SetAndDrawLines both switch on it.
        /// </summary>
        public int m_iMapType;
        public string m_cPointName;
        public string m_cProjectName;
        public string m_cErrorPointName1;
        public string m_cErrorPointName2;
        /// <summary>
        /// While true, SetAndDrawLines reloads the data before drawing. A successful load clears
        /// it, while a failed load leaves it true and closes the form.
        /// </summary>
        public bool m_bLoadFile;
        public bool m_bSave = false;
        public SysConfig m_pSysconfig;
        public TCommonMessage m_pCommonMessage;
        public TSettlementData m_cSTPjsData = null;

        TFunctions m_pFun;
        private TLineMapCfg m_pLineMapCfg = null;

        string m_cDataFileName;
        string m_cSheetName;

        TSTProject m_cCurrentProject = null;
        Building m_cCurrentBuilding = null;
        TreeNode m_cCurrentNode;
        TreeNode m_cCurrentProjectNode;
        TreeNode m_cCurrentBuildingNode;

        int m_iOldNoteSize;
        int m_iMouseX;
        int m_iMouseY;

        double m_fMaxRegressH;
        double m_fMinRegressH;
        bool m_bRegressed;
        int m_iRegressPointsNo;
        double m_fPrefictSpeedCof;
        double m_fMinutesOfPrefictH;
        /// <summary>
        /// Index of the regression curve whose notes are shown. After every reload it is set to
        /// -100, and any negative value makes GetRegressNotes skip the regression notes. The value
        /// 19 selects the weighted combination of all drawn curves.
        /// </summary>
        int m_iCurrentRegressCurve;
        string m_cComboboxText;

        int m_iPolyEcof;
        int m_iFourierEcof;

        double m_fSpeedScaleH;
        double m_fDrawingStep;
        int m_iStartDrawingDays;
        int m_iEndDrawingDays;

        double m_fMinSpeedH;
        TOutLines m_Dxf;
        TOutLines m_DxfN;
        string m_cMapName;
        double m_fDpiX;
        double m_fDpiY;
        int m_iTimeUnit;

        /// <summary>
        /// Building bound to m_cTCBNode. TestCurrentNode closes the form when it is null or when
        /// its BuildingID is not 16.
        /// </summary>
        Building m_cTCB = null;
        /// <summary>
        /// Building remembered the first time TestCurrentNode runs for map type 2. If m_cTCB later
        /// differs from it, the form closes.
        /// </summary>
        Building m_cMeanBakTCB = null;
        TreeNode m_cTCBNode = null;
        /// <summary>
        /// When scales are recomputed, true selects m_iDxfNoteSize instead of m_iOldNoteSize as the
        /// other-font size.
        /// </summary>
        bool m_bDxfPaint = false;
        /// <summary>
        /// Passed to the TFunctions drawing calls. When it is 1 and part lines are on,
        /// SetAndDrawLines reserves space at the bottom of the inner area.
        /// </summary>
        int m_iDrawDirection = 1;

        TSettlementPointData m_pPointData = null;
        /// <summary>
        /// Shared drawing state passed to every TFunctions call: canvas, scales, inner rectangle,
        /// max/min ranges and the regression note values.
        /// </summary>
        TMapParameters m_MapParameters = new TMapParameters();

        Boolean m_bAdjustFormSize = false;
        int m_iRegressStart = 0;
        int m_iRegressEnd = 0;
        TSettlementPointData m_pRegressStartPoint = null;
        TSettlementPointData m_pRegressEndPoint = null;
        /// <summary>
        /// One row per regression curve. GetRegressNotes reads column 6 as M0, 12 as R and 13 as F,
        /// and GetALLFunctionsSpeedDate uses column 6 as the inverse weight.
        /// </summary>
        double[,] m_fFunctionsParamaters = new double[20, 15];
        /// <summary>
        /// Curve indexes to combine for curve 19. GetALLFunctionsSpeedDate scans only the first 19
        /// entries and skips any that are negative.
        /// </summary>
        int[] m_iRegressDrawingList = new int[20];

        double[] RegressX0 = new double[20];
        double[] RegressY0 = new double[20];
        double[] m_fMeanY = new double[20];
        /// <summary>
        /// Holds 1/1440. GetRegressNotes divides a target speed by it and later multiplies the
        /// evaluated speed by it, so those values are scaled by 1440 in each direction.
        /// </summary>
        double m_fRegDays = (double)((double)1 / (double)1440);

        //Dxf
        int m_iDxfNoteSize = 7;
        /// <summary>
        /// Number of checked points in the building at the last type 2 load. When the count
        /// changes, TestCurrentNode requests a reload.
        /// </summary>
        int m_iMCurrentPointNum = 0;

        /// <summary>
        /// Only type 3 sets newbmp to false, which makes the drawing helpers and
        /// DrawingSetSettlemenNote write to the DXF form. Type 2 leaves the canvas and sizes
        /// untouched.
        /// </summary>
        int m_iCanvasType = 0;	// 0: picturebox 1,bitmap 2 printer 3 dxfR14	
        /// <summary>
        /// Scroll offsets subtracted from the map's inner rectangle on every draw. Both are reset
        /// to 0 whenever the map scale is recomputed.
        /// </summary>
        int m_iDx = 0;
        int m_iDy = 0;
        double m_fLF = 0;

        private double[,] m_fNormalA = new double[15, 15];
        double[] m_fPoly = new double[15];
        double[] m_fPolym = new double[15];
        double[] m_fFourier = new double[15];
        double[] m_fFourierm = new double[15];

        /// <summary>
        /// While true, the next SetAndDrawLines recomputes date range, notes, max/min values, units
        /// and possibly the scale. It is cleared only at the end of a complete draw, so an early
        /// return keeps it set.
        /// </summary>
        private bool m_bReset = true;

        TInformationForm ShowInsertPForm = null;
        TDXFR14Form m_DXFR14Form = null;
        Bitmap m_Bitmap = null;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox comboBox6;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label77;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox comboBox4;
        private System.Windows.Forms.ComboBox comboBox3;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem ST_Refresh;
        private System.Windows.Forms.ToolStripMenuItem SetMapScale;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem RegressInformation;
        private System.Windows.Forms.ToolStripMenuItem DeleteCurrentRegress;
        private System.Windows.Forms.ToolStripMenuItem OnlyDrawingCurrentRegress;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem ViewDataFile1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem PictureSaveToFile;
        private System.Windows.Forms.ToolStripMenuItem DXFR141;
        private System.Windows.Forms.ToolStripMenuItem PrintPicture;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem MapCfg;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.PrintPreviewDialog printPreviewDialog1;
        private System.ComponentModel.IContainer components = null;
        public LF_LineMapForm()
        {
            // Designer setup must run first, because the wheel handler and the layout calls below
            // use controls it creates.
            InitializeComponent();

            // The wheel event is attached here in code rather than through the designer setup.
            pictureBox1.MouseWheel += new System.Windows.Forms.MouseEventHandler(pictureBox1_MouseWheel);

            m_pFun = new TFunctions();
            // Negative scales mark "not yet computed". SetAndDrawLines calls GetMapScale when
            // fDrawingScaleD is below 0.000001.
            m_MapParameters.fDrawingScaleD = -1;
            m_MapParameters.fDrawingScaleT = -1;

            // Loads the hand cursor from a resource found through the form's own type.
            this.Cursor = new System.Windows.Forms.Cursor(this.GetType(), "CursorHand.cur");
            AdjustNoteBoxDis();
        }
        /// <summary>
        /// Chains each control to the right of the one before it, so the note controls line up in
        /// one row: label4, comboBox6, label77, label1, comboBox3, label2, comboBox4, label3. The
        /// order of calls matters because each position depends on the previous control.
        /// </summary>
        private void AdjustNoteBoxDis()
        {
            // ---- Ini Notes Box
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

        //----------------------------------------------------
        // Objects : 1 变形线画线程序
        //----------------------------------------------------
        private Boolean TestCurrentNode()
        {
            // Rebinding happens only when the bound node differs from the last one checked. The
            // current project and building are then taken from m_pCommonMessage.
            if (m_cCurrentNode != m_cTCBNode)
            {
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

                if (m_cTCB.ThisData.BuildingID != 16)
                {
                    Close();
                    return false;
                }

                switch (m_iMapType)
                {
                    case 0:
                        // Single point: the form stays open only if a child with the same text as
                        // m_cPointName is found with StateImageIndex 7. The first matching text
                        // that also has state 7 wins.
                        TreeNode ChildNode = m_cTCBNode.FirstNode;
                        while (ChildNode != null)
                        {
                            String cPointName = ChildNode.Text;
                            if (cPointName == m_cPointName && ChildNode.StateImageIndex == 7)
                            {
                                m_cCurrentBuilding = m_cTCB;
                                m_cCurrentBuildingNode = m_cTCBNode;
                                return true;
                            }

                            ChildNode = ChildNode.NextNode;
                        }
                        Close();
                        return false;
                    case 1:
                        // The first loop stops at the first child named m_cErrorPointName1, and
                        // the second at the first child named m_cErrorPointName2. A null result
                        // means the name was not found.
                        ChildNode = m_cTCBNode.FirstNode;
                        while (ChildNode != null)
                        {
                            String cPointName = ChildNode.Text;
                            if (cPointName == m_cErrorPointName1)
                                break;
                            ChildNode = ChildNode.NextNode;
                        }

                        TreeNode ChildNode2 = m_cTCBNode.FirstNode;
                        while (ChildNode2 != null)
                        {
                            String cPointName2 = ChildNode2.Text;
                            if (cPointName2 == m_cErrorPointName2)
                                break;
                            ChildNode2 = ChildNode2.NextNode;
                        }

                        if (ChildNode2 == null || ChildNode == null)
                        {
                            Close();
                            return false;
                        }

                        // If both points are marked with state 7, they are accepted directly,
                        // without consulting the building's pair list.
                        if (ChildNode2.StateImageIndex == 7 && ChildNode.StateImageIndex == 7)
                        {
                            m_cCurrentBuilding = m_cTCB;
                            m_cCurrentBuildingNode = m_cTCBNode;
                            return true;
                        }

                        // Otherwise the pair must be listed in the building's error pair chain, in
                        // either order. For example, a stored pair (B, A) matches names A and B.
                        TErrorPairs epairs = m_cTCB.ENext;
                        while (epairs != null)
                        {
                            if (((m_pFun.FromBytesToString(epairs.ThisPair.Point1) == m_cErrorPointName1)
                                && (m_pFun.FromBytesToString(epairs.ThisPair.Point2) == m_cErrorPointName2))
                                || ((m_pFun.FromBytesToString(epairs.ThisPair.Point1) == m_cErrorPointName2)
                                && (m_pFun.FromBytesToString(epairs.ThisPair.Point2) == m_cErrorPointName1)))
                            {
                                m_cCurrentBuilding = m_cTCB;
                                m_cCurrentBuildingNode = m_cTCBNode;
                                return true;
                            }

                            epairs = epairs.Next;
                        }
                        Close();
                        return false;
                    case 2:
                        // The first check for type 2 locks the form to this building and forces a
                        // load with the count reset to 0. The count check below then sets the real
                        // count.
                        if (m_cMeanBakTCB == null)
                        {
                            m_cMeanBakTCB = m_cTCB;
                            m_cCurrentBuilding = m_cTCB;
                            m_cCurrentBuildingNode = m_cTCBNode;

                            m_iMCurrentPointNum = 0;
                            m_bLoadFile = true;
                        }
                        else if (m_cMeanBakTCB != m_cTCB)
                        {
                            Close();
                            return false;
                        }

                        break;

                }
            }

            // This runs on every call for type 2, even when the node is unchanged, so checking or
            // unchecking points triggers a reload. For example, going from 3 checked points to 4
            // sets m_bLoadFile.
            if (m_iMapType == 2)
            {
                int nNumber = 0;
                SettlementPoints sp = m_cCurrentBuilding.SNext;
                while (sp != null)
                {
                    if (sp.ThisData.Checked == 7)
                        nNumber++;
                    sp = sp.Next;
                }
                if (nNumber == 0)
                {
                    Close();
                    return false;
                }
                if (nNumber != m_iMCurrentPointNum)
                {
                    m_iMCurrentPointNum = nNumber;
                    m_bLoadFile = true;
                }
            }
            return true;
        }
        //----------------------------------------------------
        // Objects : 1 变形线画线程序
        //----------------------------------------------------
        private void SetAndDrawLines(Graphics Canvas)
        {
            if (m_bLoadFile == true)
            {
                // The map configuration is applied before loading. Each loader returns true on
                // success, and the negation leaves m_bLoadFile true only on failure.
                SetMapCfgs(Canvas);
                switch (m_iMapType)
                {
                    case 0:
                        m_bLoadFile = !LoadPointFile(); //00
                        break;
                    case 1:
                        m_bLoadFile = !LoadErrorPointFile(); //11
                        break;
                    case 2:
                        m_bLoadFile = !GetOneBuildingsMean(); //22
                        break;
                }

                if (m_bLoadFile == true)
                {
                    Close();
                    return;
                }

                // After a reload, the days are recalculated and the scale is forced back to "not
                // computed". The regression range, state and selected curve are also cleared, so
                // the old regression does not carry over to new data.
                SetUpDowns();

                //计算时间和点列值
                m_pFun.CalCulateDays(m_pPointData, m_MapParameters);

                m_MapParameters.fDrawingScaleD = -1;
                m_bLoadFile = false;
                m_iCurrentRegressCurve = -100;

                m_iRegressStart = 0;
                m_iRegressEnd = 0;
                m_bRegressed = false;
            }

            bool newbmp = true;
            int iCanvasWidth = 0;
            int iCanvasHeight = 0;

            switch (m_iCanvasType)
            {
                case 0:
                    m_MapParameters.Canvas = Canvas;
                    iCanvasWidth = pictureBox1.Width;
                    iCanvasHeight = pictureBox1.Height;
                    break;
                case 1:
                    m_MapParameters.Canvas = Canvas;
                    iCanvasWidth = m_Bitmap.Width;
                    iCanvasHeight = m_Bitmap.Height;
                    break;
                case 2:
                    break;
                case 3:
                    m_MapParameters.Canvas = Canvas;
                    iCanvasWidth = this.Width;
                    iCanvasHeight = this.Height;
                    m_MapParameters.DXFR14Form = m_DXFR14Form;
                    m_MapParameters.iHeight = this.Height;
                    newbmp = false;
                    break;
            }

            // The canvas cleared here is whatever m_MapParameters.Canvas holds, which for type 2
            // is the one left by an earlier draw.
            m_MapParameters.Canvas.Clear(Color.White);

            //计算比例尺, 以后不再计算
            if (m_bReset == true)
            {
                if (m_bDxfPaint == true)
                    m_MapParameters.LineMapCfg.ThisCfg.m_iOtherFontSize = m_iDxfNoteSize;
                else
                    m_MapParameters.LineMapCfg.ThisCfg.m_iOtherFontSize = m_iOldNoteSize;

                // A false result stops drawing before anything else is computed, and m_bReset
                // stays true for the next attempt.
                if (m_pFun.GetFromDayAndToDay(m_MapParameters) == false)
                    return;

                m_pFun.ResetSettlementNotes(m_MapParameters);
                m_pFun.CalCulateSettlementNotesLF(m_pPointData, m_MapParameters, " ", m_fLF);
                m_pFun.GetNoteHeight(m_MapParameters);

                if (m_iMapType == 1)
                    m_pFun.GetHNoteUnitandDatascaleLF(1, m_MapParameters);
                else
                    m_pFun.GetHNoteUnitandDatascaleLF(0, m_MapParameters);

                // Seeds max/min with out-of-range values so GetMaxMinHAndDays can widen them from
                // the data. With temperatures shown, T starts at the building's Layers value and H
                // at fMaxSettlement, so both ranges already include those values.
                m_MapParameters.iMaxH = -999999.0;
                m_MapParameters.iMinH = 999999.0;
                m_MapParameters.iMaxT = -999999.0;
                m_MapParameters.iMinT = 999999.0;
                if (m_MapParameters.LineMapCfg.ThisCfg.m_bDegsinMap == true)// 温度曲线在图中显示
                {
                    m_MapParameters.iMaxT = m_cCurrentBuilding.ThisData.Layers;
                    m_MapParameters.iMinT = m_cCurrentBuilding.ThisData.Layers;
                    m_MapParameters.iMaxH = m_MapParameters.fMaxSettlement;
                    m_MapParameters.iMinH = m_MapParameters.fMaxSettlement;
                }
                m_pFun.GetMaxMinHAndDays(m_pPointData, m_MapParameters);
                m_pFun.IntToGridMaxMinHTS(m_MapParameters, m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteHUnit);

                // GetSpeedUnit and GetTitlUnit return their unit text and pass back a scale factor
                // through this one-element array. The factor is read immediately after each call,
                // before the array is reused.
                double[] fEcof = new double[1];
                m_MapParameters.cSpeedUnit = m_pFun.GetSpeedUnit(m_MapParameters.LineMapCfg.ThisCfg.m_iSpeedUnit, m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteHUnit, fEcof);
                m_MapParameters.fSpeedEcof = fEcof[0];
                m_MapParameters.cTitlUnit = m_pFun.GetTitlUnit(m_MapParameters.LineMapCfg.ThisCfg.m_iClinUnit, fEcof);
                m_MapParameters.fTitlEcof = fEcof[0];

                // This is true only when the scale was reset to -1, either by the constructor or
                // after a reload. A fresh scale also resets the pan offsets.
                if (m_MapParameters.fDrawingScaleD < 0.000001)
                {
                    m_pFun.GetMapScale(m_pLineMapCfg.ThisCfg.m_iMapWidth, m_pLineMapCfg.ThisCfg.m_iMapHeight, m_pCommonMessage,
                                        m_MapParameters, m_fDpiX, m_fDpiY);
                    m_iDx = 0;
                    m_iDy = 0;
                }
            }

            SetMapForm();

            // The inner rectangle is moved by the pan offsets every time, so scrolling needs no
            // recomputation of scale.
            m_MapParameters.iInnerLeft = m_MapParameters.iMapInnerLeft - m_iDx;
            m_MapParameters.iInnerRight = m_MapParameters.iMapInnerRight - m_iDx;
            m_MapParameters.iInnerTop = m_MapParameters.iMapInnerTop - m_iDy;
            m_MapParameters.iInnerBottom = m_MapParameters.iMapInnerBottom - m_iDy;
            m_MapParameters.iHorzScrollBarPosition = m_iDx;
            m_MapParameters.iVertScrollBarPosition = m_iDy;

            m_pFun.DrawingMapLineAndGrid(newbmp, m_pCommonMessage, m_MapParameters);

            double fNW = 0;
            // With part lines on and direction 1, the bottom is lifted by 1.4 note font heights.
            // Notes, point marks and data lines therefore stay above the part-line labels, and the
            // bottom is restored right after them. For example, a 10-pixel note height lifts it by
            // 14 pixels.
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bPartLine && m_iDrawDirection == 1)
                fNW = m_MapParameters.iNoteFontHeight * 1.4;

            // 节点线地面上的注记要抹掉节点线
            m_MapParameters.iInnerBottom = m_MapParameters.iInnerBottom - (int)fNW;
            m_pFun.DrawingMapNote(newbmp, m_iDrawDirection, m_pCommonMessage, m_MapParameters);
            DrawingPointMarks(newbmp);
            m_pFun.DrawingSettlementPointDataLines(newbmp, m_iDrawDirection, m_MapParameters.LineMapCfg.ThisCfg.m_iSettlementLineType,
                                                    m_MapParameters.LineMapCfg.ThisCfg.m_cSettlementLineColor, m_pPointData, m_MapParameters);
            
            m_MapParameters.iInnerBottom = m_MapParameters.iInnerBottom + (int)fNW;
            // 荷载曲线
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine == true)
                DrawingLoadsLineInSettlementMap(newbmp);

            if (m_MapParameters.LineMapCfg.ThisCfg.m_bPartLine == true)
                m_pFun.DrawingPartLineAndNote(newbmp, m_MapParameters);

            if (m_MapParameters.LineMapCfg.ThisCfg.m_bRegressSettlement == true)
            {
                // The regression needs the start height from GetTheStartH0. If that fails, the
                // rest is skipped and m_bReset stays true.
                if (m_pFun.GetTheStartH0(m_pPointData, m_MapParameters) == false)
                    return;
                RegressExecute();

                if (m_MapParameters.bHaveRegressed == true)
                {
                    // The regression drawing range and step are recomputed only together with the
                    // scale.
                    if (m_bReset == true)
                        GetDrawingRangeAndStep();
                    DrawRegressCurveLines(newbmp);
                }
            }
            else
                m_MapParameters.bHaveRegressed = false;

            // Without a regression, the curve selector and its label are hidden.
            if (m_MapParameters.bHaveRegressed == false)
            {
                label7.Visible = false;
                comboBox1.Visible = false;
            }

            DrawingSetSettlemenNote(newbmp);
            // Subsequent repaints reuse the scales and notes computed above until something sets
            // m_bReset again.
            m_bReset = false;
        }

        //----------------------------------------------------
        // Objects : 1 变形线画线Form
        //----------------------------------------------------
        private void DrawingSetSettlemenNote(Boolean ToCanvas)
        {
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bMapName == true)
            {
                GetSettlementMapName();
                double tx, ty;
                // Date type 6 with interval 0 makes the rotated date labels wider, so the title is
                // lifted 1.5 times further.
                double fNx = 1;
                if (m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteDateType == 6 && m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteDateIntever == 0)
                    fNx = 1.5;

                m_pFun.m_font = new Font(m_pFun.FromBytesToString(m_MapParameters.LineMapCfg.ThisCfg.m_cOtherFontName),
                                          m_MapParameters.LineMapCfg.ThisCfg.m_iOtherFontSize);
                // The sample date string's width stands in for the date label length when working
                // out how far rotated labels reach above the map.
                m_pFun.m_fontSize = m_MapParameters.Canvas.MeasureString(".1999.99.99.", m_pFun.m_font);
                // For horizontal labels the title sits one name height plus 2.2 note heights above
                // the inner top. For a label angle in degrees, it also rises by the label width
                // times the sine of that angle; at 90° the full width is used, and at 30° half of
                // it.
                if (m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteDateDirection == 0)
                    ty = m_MapParameters.iInnerTop - m_MapParameters.iNameFontHeight * 1.0 - m_MapParameters.iNoteFontHeight * 2.2;
                else
                    ty = m_MapParameters.iInnerTop - m_MapParameters.iNameFontHeight * 1.5
                        - fNx * m_pFun.m_fontSize.Width * Math.Sin(m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteDateDirection * Math.PI / 180.0);

                // When only the load line type is drawn, the load curve occupies (iMaxT - iMinT) *
                // fDrawingScaleT above the map, so the title moves up by that amount.
                if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine == true && m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                    ty -= (m_MapParameters.iMaxT - m_MapParameters.iMinT) * m_MapParameters.fDrawingScaleT;

                m_pFun.m_font = new Font(m_pFun.FromBytesToString(m_MapParameters.LineMapCfg.ThisCfg.m_cNameFontName), m_MapParameters.LineMapCfg.ThisCfg.m_iNameFontSize);
                m_pFun.m_fontSize = m_MapParameters.Canvas.MeasureString(m_cMapName, m_pFun.m_font);
                // Centres the title horizontally on the inner rectangle using its measured width.
                tx = (m_MapParameters.iInnerLeft + m_MapParameters.iInnerRight) / 2 - m_pFun.m_fontSize.Width / 2;
                if (ToCanvas)
                    m_pFun.TextOutA(m_MapParameters.Canvas, tx, ty, m_cMapName);
                else
                    m_DXFR14Form.TextToDxf(tx, m_MapParameters.iHeight - ty, 12, m_cMapName);
            }

            // Regression note values must be in m_MapParameters before the shared note drawing
            // reads them.
            GetRegressNotes();
            m_MapParameters.iPointNo = 1;
            // Numbering starts at 1, and fixed label strings plus the factor 1000 are passed to
            // the shared note routine.
            m_pFun.DrawingSetSettlemenNote(ToCanvas, m_iDrawDirection, m_MapParameters,
                                                    m_iMapType, "大", "裂缝", "变化", "宽度", 1000);
        }

        //----------------------------------------------------
        // Objects : 1 获取回归曲线的注记
        //----------------------------------------------------
        private void GetRegressNotes()
        {
            m_MapParameters.bCanNoteRegress = false;
            // Notes appear only when a regression exists and a curve is selected. The -100 set
            // after a reload therefore hides them.
            if (m_MapParameters.bHaveRegressed == false || m_iCurrentRegressCurve < 0)
                return;
            m_MapParameters.bCanNoteRegress = true;

            //Regress Notes
            SetRegressFunctionName(m_iCurrentRegressCurve);
            m_MapParameters.cRegressFunctionName = m_cComboboxText;
            m_MapParameters.iRegressStartTimes = m_iRegressStart;
            m_MapParameters.iRegressEndTimes = m_iRegressEnd;
            m_MapParameters.fRegressM0 = m_fFunctionsParamaters[m_iCurrentRegressCurve, 6];
            m_MapParameters.fRegressR = m_fFunctionsParamaters[m_iCurrentRegressCurve, 12];
            m_MapParameters.fRegressF = m_fFunctionsParamaters[m_iCurrentRegressCurve, 13];

            //Prefict speed
            m_fPrefictSpeedCof = m_pFun.GetPrefictSpeedCof(m_MapParameters.LineMapCfg.ThisCfg.m_cPrefictSpeedType);
            // The target speed from the configuration is scaled by its type factor and divided by
            // m_fRegDays, which means multiplied by 1440. Curve 19 uses the weighted combination
            // of all drawn curves, and any other index uses only that curve.
            if (m_iCurrentRegressCurve == 19)
                m_MapParameters.fPrefictSpeedDate = GetALLFunctionsSpeedDate(m_MapParameters.LineMapCfg.ThisCfg.m_fPrefictSpeed
                                                                             * m_fPrefictSpeedCof / m_fRegDays);
            else
                m_MapParameters.fPrefictSpeedDate = GetFunctionsSpeedDate(m_MapParameters.LineMapCfg.ThisCfg.m_fPrefictSpeed
                                                                             * m_fPrefictSpeedCof / m_fRegDays, m_iCurrentRegressCurve);
            m_MapParameters.fPrefictSpeedDate = m_MapParameters.fPrefictSpeedDate / m_fRegDays;

            m_MapParameters.bPrefictSpeedDateOk = false;
            String cDate;
            // A predicted date not after the regression start point is treated as invalid, and no
            // date is filled in. Otherwise it becomes an offset from the start point.
            if (m_MapParameters.fPrefictSpeedDate > m_pRegressStartPoint.ThisData.Days)
            {
                m_MapParameters.bPrefictSpeedDateOk = true;
                m_MapParameters.fPrefictSpeedDate = m_MapParameters.fPrefictSpeedDate - m_pRegressStartPoint.ThisData.Days;

                // iCurrentDay is seeded with the start point's date and time. The values it holds
                // after GetDateNote100 returns are copied as the predicted speed date.
                m_MapParameters.iCurrentDay[0] = m_pRegressStartPoint.ThisData.Year;
                m_MapParameters.iCurrentDay[1] = m_pRegressStartPoint.ThisData.Month;
                m_MapParameters.iCurrentDay[2] = m_pRegressStartPoint.ThisData.Day;
                m_MapParameters.iCurrentDay[3] = m_pRegressStartPoint.ThisData.cHour;
                m_MapParameters.iCurrentDay[4] = m_pRegressStartPoint.ThisData.cMinute;

                cDate = m_pFun.GetDateNote100((int)m_MapParameters.fPrefictSpeedDate, m_MapParameters, m_iTimeUnit);
                m_MapParameters.iPrefictSpeedDate[0] = m_MapParameters.iCurrentDay[0];
                m_MapParameters.iPrefictSpeedDate[1] = m_MapParameters.iCurrentDay[1];
                m_MapParameters.iPrefictSpeedDate[2] = m_MapParameters.iCurrentDay[2];
                m_MapParameters.iPrefictSpeedDate[3] = m_MapParameters.iCurrentDay[3];
                m_MapParameters.iPrefictSpeedDate[4] = m_MapParameters.iCurrentDay[4];
            }

            //Prefict settlement
            m_fMinutesOfPrefictH = m_MapParameters.LineMapCfg.ThisCfg.m_fPrefictH
                                    * m_pFun.GetMinutesOfPrefictHCof(m_MapParameters.LineMapCfg.ThisCfg.m_cPrefictHType);
            m_MapParameters.fCalculateDateH = m_fMinutesOfPrefictH + m_pRegressStartPoint.ThisData.Days;
            if (m_iCurrentRegressCurve == 19)
                m_MapParameters.fCalculateDateH = GetALLFunctionsY(m_MapParameters.fCalculateDateH);
            else
                m_MapParameters.fCalculateDateH = GetFunctionsY(m_MapParameters.fCalculateDateH, m_iCurrentRegressCurve);
            // The change at the prediction time is the curve value minus the start point's offset
            // from the base height fh0.
            m_MapParameters.fCalculateDateDH = m_MapParameters.fCalculateDateH - (m_pRegressStartPoint.ThisData.H - m_MapParameters.fh0);

            m_MapParameters.fCalculateDateSpeed = m_fMinutesOfPrefictH + m_pRegressStartPoint.ThisData.Days;
            if (m_iCurrentRegressCurve == 19)
                m_MapParameters.fCalculateDateSpeed = GetALLFunctionsSpeedY(m_MapParameters.fCalculateDateSpeed);
            else
                m_MapParameters.fCalculateDateSpeed = GetFunctionsSpeedY(m_MapParameters.fCalculateDateSpeed, m_iCurrentRegressCurve);

            // The speed at the same time is scaled back by m_fRegDays, which divides it by 1440.
            m_MapParameters.fCalculateDateSpeed = m_MapParameters.fCalculateDateSpeed * m_fRegDays;
            // The date is rebuilt from the start point again, because iCurrentDay may have been
            // used for the speed date above.
            m_MapParameters.iCurrentDay[0] = m_pRegressStartPoint.ThisData.Year;
            m_MapParameters.iCurrentDay[1] = m_pRegressStartPoint.ThisData.Month;
            m_MapParameters.iCurrentDay[2] = m_pRegressStartPoint.ThisData.Day;
            m_MapParameters.iCurrentDay[3] = m_pRegressStartPoint.ThisData.cHour;
            m_MapParameters.iCurrentDay[4] = m_pRegressStartPoint.ThisData.cMinute;
            cDate = m_pFun.GetDateNote100((int)m_fMinutesOfPrefictH, m_MapParameters, m_iTimeUnit);
            m_MapParameters.iCalculateDate[0] = m_MapParameters.iCurrentDay[0];
            m_MapParameters.iCalculateDate[1] = m_MapParameters.iCurrentDay[1];
            m_MapParameters.iCalculateDate[2] = m_MapParameters.iCurrentDay[2];
            m_MapParameters.iCalculateDate[3] = m_MapParameters.iCurrentDay[3];
            m_MapParameters.iCalculateDate[4] = m_MapParameters.iCurrentDay[4];
        }

        /// <summary>
        /// Combines the dates from each drawn curve into a weighted mean, with each curve's weight
        /// proportional to 1/M0 from column 6.
        /// </summary>
        private double GetALLFunctionsSpeedDate(double Speed)
        {
            double tmp;
            double sum = 0;
            int i;
            // Sums 1/M0 over the listed curves. For example, M0 values 2 and 6 give 0.5 + 0.1667 =
            // 0.6667, so the normalising factor is 1.5.
            for (i = 0; i < 19; i++)
            {
                if (m_iRegressDrawingList[i] >= 0)
                    sum += 1 / m_fFunctionsParamaters[m_iRegressDrawingList[i], 6];
            }

            sum = 1 / sum;
            tmp = 0;
            // Each curve's date is weighted by factor/M0, and the weights add up to 1. In the
            // example the weights are 0.75 and 0.25. With no entry of 0 or above, the factor is
            // infinite, nothing is added, and 0 is returned.
            for (i = 0; i < 19; i++)
                if (m_iRegressDrawingList[i] >= 0)
                    tmp += sum / m_fFunctionsParamaters[m_iRegressDrawingList[i], 6]
                           * GetFunctionsSpeedDate(Speed, m_iRegressDrawingList[i]);
            return tmp;
        }
    }
}
