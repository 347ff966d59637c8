/*
 * Loads and draws the time history of one strut axial-force point, the difference between two
 * points, or the mean of one building's checked points, chosen by m_iMapType. TestCurrentNode
 * checks that the tree selection still matches what the form was opened for; it closes the form if
 * not, and sets m_bLoadFile when the data must be loaded again. SetAndDrawLines then reads the
 * data if m_bLoadFile is set, works out the scale and notes only while m_bReset is true, and calls
 * the drawing helpers in a fixed order. The shared state is m_MapParameters, m_pPointData and the
 * pan offsets m_iDx/m_iDy.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Settlement10x
{
    public partial class ZCZL_LineMapForm : Form
    {
        /// <summary>
        /// Any value other than 0, 1 or 2 matches no case in either switch, so SetAndDrawLines
        /// leaves m_bLoadFile true after SetMapCfgs and closes the form.
        /// </summary>
        public int m_iMapType;                  // 0是单个点、1是两点差、2是本建筑物平均
        public string m_cPointName;
        public string m_cProjectName;
        public string m_cErrorPointName1;
        public string m_cErrorPointName2;
        /// <summary>
        /// While true, the next SetAndDrawLines call loads the data again; it is cleared only after
        /// a load succeeds.
        /// </summary>
        public bool m_bLoadFile;

        public SysConfig m_pSysconfig;
        public TCommonMessage m_pCommonMessage;
        public TSettlementData m_cSTPjsData = null;

        private TLineMapCfg m_pLineMapCfg = null;
        private TFunctions m_pFun;

        private TSTProject m_cCurrentProject = null;
        private string m_cDataFileName;
        private string m_cSheetName;

        private bool m_bDxfPaint = false;
        private TreeNode m_cCurrentNode;
        private TreeNode m_cCurrentProjectNode;
        private Building m_cCurrentBuilding = null;
        private TreeNode m_cCurrentBuildingNode;

        /// <summary>
        /// TestCurrentNode closes the form when this is null or its BuildingID is not 12.
        /// </summary>
        private Building m_cTCB = null;                 // 得到当前建筑物指针
        /// <summary>
        /// Mean mode binds here on its first check; a different m_cTCB later closes the form.
        /// </summary>
        private Building m_cMeanBakTCB = null;          // 整体均值用
        /// <summary>
        /// Compared with m_cCurrentNode to detect that the tree selection has changed.
        /// </summary>
        private TreeNode m_cTCBNode = null;
        private TSettlementPointData m_pPointData = null;

        private TMapParameters m_MapParameters = new TMapParameters();

        private int m_iOldNoteSize;
        private int m_iDxfNoteSize = 7;
        private int m_iMouseX;
        private int m_iMouseY;
        /// <summary>
        /// Number of points with Checked == 7 used for the last mean; a different count forces a
        /// reload.
        /// </summary>
        private int m_iMCurrentPointNum = 0;
        private int m_iCanvasType = 0;                  // 0: picturebox 1,bitmap 2 printer 3 dxfR14
        /// <summary>
        /// Pan offsets subtracted from the inner map bounds on every draw; zeroed whenever the
        /// scale is computed again.
        /// </summary>
        private int m_iDx = 0;
        private int m_iDy = 0;

        private int m_iRegressStart = 0;
        private int m_iRegressEnd = 0;
        private TSettlementPointData m_pRegressStartPoint = null;
        private TSettlementPointData m_pRegressEndPoint = null;
        private double m_fMaxRegressH;
        private double m_fMinRegressH;
        private bool m_bRegressed;
        private int m_iRegressPointsNo;
        private double[,] m_fFunctionsParamaters = new double[20, 15];
        private int[] m_iRegressDrawingList = new int[20];
        private int m_iTimeUnit;
        private int m_iDrawDirection = 1;               // 图可视方向：0为时间变大，1为时间变小，但方向均指向右边
        /// <summary>
        /// 1/1440 of a day is one minute, about 0.000694 days.
        /// </summary>
        private double m_fRegDays = 1.0 / 1440;         // 回归计算的时间间隔，为了按分钟整
        private double m_fPrefictSpeedCof;
        private double m_fMinutesOfPrefictH;

        private double[] RegressX0 = new double[20];
        private double[] RegressY0 = new double[20];
        private double[] m_fMeanY = new double[20];
        private int m_iCurrentRegressCurve;
        private string m_cComboboxText;
        private int m_iPolyEcof;
        private int m_iFourierEcof;
        private double m_fSpeedScaleH;
        private double m_fDrawingStep;
        private int m_iStartDrawingDays;
        private int m_iEndDrawingDays;
        private double m_fMinSpeedH;

        private double m_fDpiX;
        private double m_fDpiY;

        /// <summary>
        /// While true, SetAndDrawLines recomputes the font size, notes, scales and regression
        /// range; it is cleared only at the end of a complete draw, so an early return leaves it
        /// set and the next paint retries.
        /// </summary>
        private bool m_bReset = true;
        private double[,] m_fNormalA = new double[15, 15];
        private double[] m_fPoly = new double[15];
        private double[] m_fPolym = new double[15];
        private double[] m_fFourier = new double[15];
        private double[] m_fFourierm = new double[15];

        private TOutLines m_Dxf;
        private TOutLines m_DxfN;
        private string m_cMapName;

        private TInformationForm ShowInsertPForm = null;
        private TDXFR14Form m_DXFR14Form = null;
        private Bitmap m_Bitmap = null;

        public ZCZL_LineMapForm()
        {
            InitializeComponent();

            pictureBox1.MouseWheel += new MouseEventHandler(pictureBox1_MouseWheel);

            m_pFun = new TFunctions();
            // A negative scale makes the first reset pass compute it through GetMapScale, whose
            // condition is a scale below 0.000001.
            m_MapParameters.fDrawingScaleD = -1;
            m_MapParameters.fDrawingScaleT = -1;

            // Loads the cursor from a resource embedded in this form's assembly.
            Cursor = new Cursor(GetType(), "CursorHand.cur");
            AdjustNoteBoxDis();
        }

        /// <summary>
        /// Each pair's right control becomes the left control of the next pair, so the calls chain
        /// across label4 to label3 in order; label7/comboBox1 and label2/button1 are separate
        /// pairs.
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
            m_pFun.AdjustToRight(label2, button1);
        }

        //----------------------------------------------------
        // 检查树中选中的建筑物和点是否仍是本图所画的, 否则关闭本窗口
        //----------------------------------------------------
        private bool TestCurrentNode()
        {
            // Validation runs only when the building node differs from the cached one; otherwise
            // only the mean-count check below runs.
            if (m_cCurrentNode != m_cTCBNode)
            {
                // The cache is updated before any Close, so a later call with the same node skips
                // these checks.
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

                // 支撑轴力层
                if (m_cTCB.ThisData.BuildingID != 12)
                {
                    Close();
                    return false;
                }

                TreeNode ChildNode;
                switch (m_iMapType)
                {
                    case 0:                 // 点自己, 要选中
                        // The point must be a child of the building node with the same text and
                        // StateImageIndex 7.
                        for (ChildNode = m_cTCBNode.FirstNode; ChildNode != null; ChildNode = ChildNode.NextNode)
                        {
                            if (ChildNode.Text == m_cPointName && ChildNode.StateImageIndex == 7)
                            {
                                m_cCurrentBuilding = m_cTCB;
                                m_cCurrentBuildingNode = m_cTCBNode;
                                return true;
                            }
                        }
                        Close();
                        return false;
                    case 1:                 // 两点差
                        TreeNode ChildNode2 = null;
                        // Each loop leaves its variable null when no child has the name, which the
                        // check below catches.
                        for (ChildNode = m_cTCBNode.FirstNode; ChildNode != null; ChildNode = ChildNode.NextNode)
                            if (ChildNode.Text == m_cErrorPointName1) break;
                        for (ChildNode2 = m_cTCBNode.FirstNode; ChildNode2 != null; ChildNode2 = ChildNode2.NextNode)
                            if (ChildNode2.Text == m_cErrorPointName2) break;

                        if (ChildNode == null || ChildNode2 == null)
                        {
                            Close();
                            return false;
                        }
                        if (ChildNode.StateImageIndex == 7 && ChildNode2.StateImageIndex == 7)
                        {
                            m_cCurrentBuilding = m_cTCB;
                            m_cCurrentBuildingNode = m_cTCBNode;
                            return true;
                        }
                        // 两点不都选中时, 点对中有这两点也可以
                        for (TErrorPairs epairs = m_cTCB.ENext; epairs != null; epairs = epairs.Next)
                        {
                            string p1 = m_pFun.FromBytesToString(epairs.ThisPair.Point1);
                            string p2 = m_pFun.FromBytesToString(epairs.ThisPair.Point2);
                            if ((p1 == m_cErrorPointName1 && p2 == m_cErrorPointName2) || (p1 == m_cErrorPointName2 && p2 == m_cErrorPointName1))
                            {
                                m_cCurrentBuilding = m_cTCB;
                                m_cCurrentBuildingNode = m_cTCBNode;
                                return true;
                            }
                        }
                        Close();
                        return false;
                    case 2:                 // 平均值, 只绑定第一次进入的建筑物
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
                        // Falls through to the mean-count check below.
                        break;
                }
            }

            // Example: the mean used 5 checked points and the user unchecks one, so iNum is 4,
            // differs from 5, and the data is loaded again; 0 checked points closes the form.
            if (m_iMapType == 2)        // 平均点数是否变动了
            {
                int iNum = 0;
                for (SettlementPoints sp = m_cCurrentBuilding.SNext; sp != null; sp = sp.Next)
                    if (sp.ThisData.Checked == 7) iNum++;
                if (iNum == 0)
                {
                    Close();
                    return false;
                }
                if (iNum != m_iMCurrentPointNum)
                {
                    m_iMCurrentPointNum = iNum;
                    m_bLoadFile = true;
                }
            }
            return true;
        }

        //----------------------------------------------------
        // 支撑轴力变化过程线画线程序
        //----------------------------------------------------
        private void SetAndDrawLines(Graphics Canvas)
        {
            if (m_bLoadFile)
            {
                SetMapCfgs(Canvas);
                switch (m_iMapType)
                {
                    case 0:
                        // The loaders return true on success, so negating them leaves m_bLoadFile
                        // true only on failure, which closes the form below.
                        m_bLoadFile = !LoadPointFile();
                        break;
                    case 1:
                        m_bLoadFile = !LoadErrorPointFile();
                        break;
                    case 2:
                        m_bLoadFile = !GetOneBuildingsMean();
                        break;
                }
                if (m_bLoadFile)
                {
                    Close();
                    return;
                }

                SetUpDowns();
                m_pFun.CalCulateDays(m_pPointData, m_MapParameters);

                // Forces GetMapScale to run again, but only on a pass where m_bReset is true,
                // because the scale block sits inside it.
                m_MapParameters.fDrawingScaleD = -1;
                m_bLoadFile = false;
                m_iCurrentRegressCurve = -100;
                m_iRegressStart = 0;
                m_iRegressEnd = 0;
                m_bRegressed = false;
            }

            // Only the DXF case turns off direct canvas drawing; case 2 keeps whatever Canvas was
            // set before, and Clear below runs for every type.
            bool bToCanvas = true;
            switch (m_iCanvasType)
            {
                case 0:
                case 1:
                    m_MapParameters.Canvas = Canvas;
                    break;
                case 2:
                    break;
                case 3:                 // 输出到DXFR14文件
                    m_MapParameters.Canvas = Canvas;
                    m_MapParameters.DXFR14Form = m_DXFR14Form;
                    m_MapParameters.iHeight = Height;
                    bToCanvas = false;
                    break;
            }

            m_MapParameters.Canvas.Clear(Color.White);

            //计算比例尺, 以后不再计算
            if (m_bReset)
            {
                // DXF output uses the fixed note size of 7; screen and bitmap output restore the
                // saved size.
                if (m_bDxfPaint)
                    m_MapParameters.LineMapCfg.ThisCfg.m_iOtherFontSize = m_iDxfNoteSize;
                else
                    m_MapParameters.LineMapCfg.ThisCfg.m_iOtherFontSize = m_iOldNoteSize;

                // Returning here leaves m_bReset true, so the whole setup is tried again on the
                // next paint.
                if (!m_pFun.GetFromDayAndToDay(m_MapParameters))
                    return;

                m_pFun.ResetSettlementNotes(m_MapParameters);
                m_pFun.CalCulateSettlementNotesZCZL(m_pPointData, m_MapParameters, " ");
                m_pFun.GetNoteHeight(m_MapParameters);

                // Only the two-point difference map passes 1 to the unit and scale routine; the
                // other types pass 0.
                if (m_iMapType == 1)
                    m_pFun.GetHNoteUnitandDatascaleZCZL(1, m_MapParameters);
                else
                    m_pFun.GetHNoteUnitandDatascaleZCZL(0, m_MapParameters);

                // The ±999999 seeds are replaced by the first data values; with the design line
                // on, the range is seeded with Layers and fMaxSettlement so that those values stay
                // inside it.
                m_MapParameters.iMaxH = -999999.0;
                m_MapParameters.iMinH = 999999.0;
                m_MapParameters.iMaxT = -999999.0;
                m_MapParameters.iMinT = 999999.0;
                if (m_MapParameters.LineMapCfg.ThisCfg.m_bDegsinMap)    // 设计线要比较设计值
                {
                    m_MapParameters.iMaxT = m_cCurrentBuilding.ThisData.Layers;
                    m_MapParameters.iMinT = m_cCurrentBuilding.ThisData.Layers;
                    m_MapParameters.iMaxH = m_MapParameters.fMaxSettlement;
                    m_MapParameters.iMinH = m_MapParameters.fMaxSettlement;
                }
                m_pFun.GetMaxMinHAndDays(m_pPointData, m_MapParameters);
                // 轴力以kN存放, 网格按系数为1000的单位(2)取整, 速度单位为 kN/时间
                m_pFun.IntToGridMaxMinHTS(m_MapParameters, 2);

                // One-element array used as an output slot for the coefficient; it is reused for
                // both the speed unit and the tilt unit.
                double[] fEcof = new double[1];
                m_MapParameters.cSpeedUnit = m_pFun.GetSpeedUnit(m_MapParameters.LineMapCfg.ThisCfg.m_iSpeedUnit, 3, fEcof);
                m_MapParameters.fSpeedEcof = fEcof[0];
                m_MapParameters.cTitlUnit = m_pFun.GetTitlUnit(m_MapParameters.LineMapCfg.ThisCfg.m_iClinUnit, fEcof);
                m_MapParameters.fTitlEcof = fEcof[0];

                if (m_MapParameters.fDrawingScaleD < 0.000001)
                {
                    m_pFun.GetMapScale(m_pLineMapCfg.ThisCfg.m_iMapWidth, m_pLineMapCfg.ThisCfg.m_iMapHeight, m_pCommonMessage,
                                        m_MapParameters, m_fDpiX, m_fDpiY);
                    m_iDx = 0;
                    m_iDy = 0;
                }
            }

            SetMapForm();

            // 平移后的绘图范围
            m_MapParameters.iInnerLeft = m_MapParameters.iMapInnerLeft - m_iDx;
            m_MapParameters.iInnerRight = m_MapParameters.iMapInnerRight - m_iDx;
            m_MapParameters.iInnerTop = m_MapParameters.iMapInnerTop - m_iDy;
            m_MapParameters.iInnerBottom = m_MapParameters.iMapInnerBottom - m_iDy;
            m_MapParameters.iHorzScrollBarPosition = m_iDx;
            m_MapParameters.iVertScrollBarPosition = m_iDy;

            // 轴力的坐标注记不换算单位(系数1000的单位2)
            int iHUnit = m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteHUnit;
            m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteHUnit = 2;
            m_pFun.DrawingMapLineAndGrid(bToCanvas, m_pCommonMessage, m_MapParameters);

            // 节点线地面上的注记要抹掉节点线
            double fNW = 0;
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bPartLine && m_iDrawDirection == 1)
                fNW = m_MapParameters.iNoteFontHeight * 1.4;
            m_MapParameters.iInnerBottom -= (int)fNW;
            m_pFun.DrawingMapNote(bToCanvas, m_iDrawDirection, m_pCommonMessage, m_MapParameters);
            m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteHUnit = iHUnit;
            DrawingPointMarks(bToCanvas);
            m_pFun.DrawingSettlementPointDataLines(bToCanvas, m_iDrawDirection, m_MapParameters.LineMapCfg.ThisCfg.m_iSettlementLineType,
                                                    m_MapParameters.LineMapCfg.ThisCfg.m_cSettlementLineColor, m_pPointData, m_MapParameters);
            m_MapParameters.iInnerBottom += (int)fNW;
            // 荷载曲线
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine)
                DrawingLoadsLineInSettlementMap(bToCanvas);

            if (m_MapParameters.LineMapCfg.ThisCfg.m_bPartLine)
                m_pFun.DrawingPartLineAndNote(bToCanvas, m_MapParameters);

            // 回归曲线
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bRegressSettlement)
            {
                // If this fails, the method returns before the set notes are drawn and before
                // m_bReset is cleared.
                if (!m_pFun.GetTheStartH0(m_pPointData, m_MapParameters))
                    return;
                RegressExecute();
                if (m_MapParameters.bHaveRegressed)
                {
                    // The drawing range and step are computed only on a reset pass; later redraws
                    // reuse them.
                    if (m_bReset)
                        GetDrawingRangeAndStep();
                    DrawRegressCurveLines(bToCanvas);
                }
            }
            else
                m_MapParameters.bHaveRegressed = false;

            // Hides the curve selector whenever no regression was drawn, including when regression
            // is switched off.
            if (!m_MapParameters.bHaveRegressed)
            {
                label7.Visible = false;
                comboBox1.Visible = false;
            }

            DrawingSetSettlemenNote(bToCanvas);
            // Reached only after a complete draw, so later paints reuse the scale and only pan and
            // draw.
            m_bReset = false;
        }
    }
}
