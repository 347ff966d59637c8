using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.IO;

namespace Settlement10x
{
    public partial class ST_ZhanKai1Form: Form
    {
        /// <summary>
        /// Node of a singly linked list of placed annotations. m_pGradient and m_pErrors each point
        /// to an empty head node, and the real entries start at its Next. The catch routines supply
        /// the position in chart units, and each paint turns it back into pixels, so a placed note
        /// follows later zoom and pan. The text is stored already formatted. AddaGradient and
        /// AddaError insert each new node right after the head, so the newest note is drawn first.
        /// </summary>
        public class GandE
        {
            public double d;
            public double h;
            public string gh;
            public GandE Next;
        }

        /// <summary>
        /// Shared helper for drawing, text and data lookups. It also holds the current font, pen,
        /// brush and last measured text size (m_font, m_pen, m_brush, m_fontSize). The routines
        /// here set these before each use and read m_fontSize right after each MeasureString.
        /// </summary>
        private TFunctions m_pFun = new TFunctions();
        /// <summary>
        /// Graphics used for all drawing and text measurement. Each paint sets it to the picture
        /// box graphics, or to a Graphics over m_Bitmap when m_iCanvasType is 1. In DXF mode it
        /// stays the screen graphics and is only used for measuring.
        /// </summary>
        private Graphics m_pCanvas = null;

        /// <summary>
        /// When true, the next paint recomputes the chart extents and summary statistics, and
        /// DrawingGradientLine refills the cached Dis and H of every point. Pan and zoom set it to
        /// false so those cached values are reused instead of queried again.
        /// </summary>
        private bool m_bReset = true;

        private int m_iNameFontHeight;
        private int m_iNoteFontHeight;

        /// <summary>
        /// m_cTCB is looked up again on every TestCurrentNode call. m_cBakTCB keeps the first
        /// object seen, so that a later tree selection that resolves to a different object closes
        /// the form.
        /// </summary>
        private Building m_cTCB = null;
        private Building m_cBakTCB = null;
        /// <summary>
        /// Index of the "to" period saved across a data reload, so clearing and refilling comboBox2
        /// can restore the user's choice when it is still in range.
        /// </summary>
        private int m_iToTimes = -1;
        /// <summary>
        /// Pan offsets in pixels. They are subtracted from the unpanned frame edges on each paint,
        /// so a larger m_iDx moves the whole chart left.
        /// </summary>
        private int m_iDx = 0;
        private int m_iDy = 0;

        public TSettlementData m_cSTPjsData = null;

        private string m_cHUnit;
        private string m_cDUnit;
        private string m_fSpeedUnit;
        private double m_fSpeedEcof;
        private string m_fTitlUnit;
        private double m_fTitlEcof;

        /// <summary>
        /// Chart extents in display units: largest and smallest settlement, with the minimum
        /// rounded outward to the grid interval by GetMaxMinHD, and the total length of the point
        /// chain.
        /// </summary>
        private double m_fMaxH;
        private double m_fMaxD;
        private double m_fMinH;

        /// <summary>
        /// Frame edges in picture box pixels after the pan offsets are subtracted. Every drawing
        /// and hit-test routine uses these, not the m_iMapInner* values.
        /// </summary>
        private int m_iFormHeight;
        private int m_iFormWidth;
        private int m_iInnerTop;
        private int m_iInnerBottom;
        private int m_iInnerRight;
        private int m_iInnerLeft;

        /// <summary>
        /// Pixels per unit of displayed settlement (H) and pixels per unit of chain distance (D). A
        /// D value below 1e-05, such as the initial -1, makes the next paint call GetMapScale.
        /// </summary>
        private double m_fDrawingScaleH;
        private double m_fDrawingScaleD = -1;

        /// <summary>
        /// Unpanned frame edges computed by SetMapForm from the margins and scales.
        /// </summary>
        private int m_iMapInnerLeft;
        private int m_iMapInnerTop;
        private int m_iMapInnerRight;
        private int m_iMapInnerBottom;

        private int m_iMouseX;
        private int m_iMouseY;

        /// <summary>
        /// Names of the label under the cursor when the drag started (first) and of the label it is
        /// dropped on (second). ChangePointsOrder moves the first point to sit after the second.
        /// </summary>
        private string m_cSp1;
        private string m_cSp2;
        private bool m_bHaveCatchedFirstPoints = false;
        private bool m_bHaveCatchedSecondPoints = false;
        private double m_fCatchedD;
        private double m_fCatchedH;
        private double m_fCatchedGH;

        /// <summary>
        /// Corners of the reversible frame now drawn on screen. All four being zero means no frame
        /// is drawn, and every erase step checks their sum before redrawing the same frame to
        /// remove it.
        /// </summary>
        private int m_iPerX1 = 0;
        private int m_iPerX2 = 0;
        private int m_iPerY1 = 0;
        private int m_iPerY2 = 0;

        /// <summary>
        /// Set by the catch routines when the cursor is over a segment. MouseDown reads them to
        /// decide whether a click places a gradient or difference note at the caught position.
        /// </summary>
        private bool m_bHaveGradientPoints = false;
        private GandE m_pGradient = null;
        private bool m_bHaveErrorPoints = false;
        private GandE m_pErrors = null;

        /// <summary>
        /// Reference map window. Once it exists, timer1 polls it and mouse moves send it the
        /// segment under the cursor.
        /// </summary>
        private TDraftMapForm m_cDraftMapForm = null;
        /// <summary>
        /// Head node of the point chain being drawn. Real points start at OrderedSP.Next, and their
        /// list order is the left-to-right order on the chart.
        /// </summary>
        private SettlementPoints OrderedSP=null;

        /// <summary>
        /// Render target used by pictureBox1_Paint: 0 draws to the screen, 1 to m_Bitmap, 3 to the
        /// DXF form with ToCanvas false.
        /// </summary>
        private int m_iCanvasType = 0;
        /// <summary>
        /// False forces the next paint to refill the period combo boxes, rebuild OrderedSP and
        /// reset annotations and scale. Several handlers clear it to request a full reload.
        /// </summary>
        public bool m_bHaveLoadedDate = false;

        /// <summary>
        /// Summary statistics over adjacent point pairs, filled by GetAutoNoteItems. The paired
        /// strings hold the names of the two points at each extreme.
        /// </summary>
        private TTimesDate m_LastTD;
        private int m_iZhTimesDays;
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
        /// Count of points with Checked equal to 7 at the last TestCurrentNode call. A change in
        /// this count forces a data reload.
        /// </summary>
        private int m_iMCurrentPointNum=0;
        private TreeNode m_cCurrentNode;
        private string m_cProjectName;
        private TSTProject m_cCurrentProject;
        private Building m_aCurrentBuilding;
        private SysConfig m_pSysconfig = null;
        private TLineMapCfg m_pLineMapCfg = null;

        /// <summary>
        /// Last screen points used by RV_MoveTo and RV_LineTo. RV_LineTo draws from m_p1 to m_p2
        /// and then moves m_p1 forward, which gives polyline behaviour.
        /// </summary>
        private Point m_p1 = Point.Empty;
        private Point m_p2 = Point.Empty;
        /// <summary>
        /// True between MouseDown and MouseUp. CatchPointsByName uses it to tell picking the first
        /// label from dropping onto the second.
        /// </summary>
        private bool m_bMouseHaveDown = false;

        /// <summary>
        /// Defaults until the first paint copies the real DPI from the Graphics. They convert paper
        /// millimetres to pixels and give the printed scale ratios.
        /// </summary>
        double m_fDpiX = 96;
        double m_fDpiY = 96;

        TDXFR14Form m_DXFR14Form = null;
        Bitmap m_Bitmap = null;
        private ComboBoxItem m_comboBoxItem=null;

        private TCommonMessage m_pCommonMessage = null;
        /// <summary>
        /// Cleared while MapCfg_Click rebuilds comboBox3, so the SelectedIndexChanged it triggers
        /// does not reload data midway.
        /// </summary>
        private bool m_bCanSelect = true;
        /// <summary>
        /// Set once the order input dialog has been used, so closing the form saves the order
        /// strings.
        /// </summary>
        private bool m_bZKTCganged = false;
        ByteStrings512 m_cDelectedZKTString ;
        /// <summary>
        /// Point count returned by SetPointsOrderID for the current order. The period combo
        /// handlers ignore changes while it is below 2.
        /// </summary>
        private int m_iPointNums = 0;

        public ST_ZhanKai1Form(TCommonMessage comg, string name)
        {
            InitializeComponent();
            // Zooming depends on this handler, and it is attached here in code, not in
            // InitializeComponent.
            pictureBox1.MouseWheel += new MouseEventHandler(pictureBox1_MouseWheel);
            m_pCommonMessage = comg;
            m_cProjectName = name;
            // The drawing configuration is loaded from this object later, in the Shown handler.
            m_pSysconfig = m_pCommonMessage.CurrentProject.Cfg;
            m_cDelectedZKTString=new ByteStrings512();
            // Loads the hand cursor from a resource embedded next to this form's type.
            this.Cursor = new System.Windows.Forms.Cursor(this.GetType(), "CursorHand.cur");
            AdjustNoteBoxDis();
        }

        /// <summary>
        /// Calls m_pFun.AdjustToRight for each adjacent pair of toolbar controls, in their
        /// left-to-right order, so the labels and combo boxes follow one another whatever width
        /// their text takes.
        /// </summary>
        private void AdjustNoteBoxDis()
        {
            m_pFun.AdjustToRight(label5,comboBox1);
            m_pFun.AdjustToRight(comboBox1,label2);
            m_pFun.AdjustToRight(label2,comboBox2);
            m_pFun.AdjustToRight(comboBox2,label3);
            m_pFun.AdjustToRight(label3,label1);
            m_pFun.AdjustToRight(label1,comboBox3);
        }

        /// <summary>
        /// Only records the map type while the selection is still valid; all drawing happens in the
        /// picture box handler.
        /// </summary>
        private void ST_ZhanKai1Form_Paint(object sender, PaintEventArgs e)
        {
            if (!TestCurrentNode()) return;

            m_pCommonMessage.iCurrentMapType = 7;
        }
        /// <summary>
        /// Checks that the form can still draw, and sets up the working building copy on first use.
        /// It returns false, and may close the form, when there is no object, when its BuildingID
        /// is not 0, 3 or 13, when it has no second period, or when the tree now points to a
        /// different object. It then counts points with Checked equal to 7 and disables the picture
        /// box if there are fewer than 2.
        /// </summary>
        private bool TestCurrentNode()
        {
            m_cTCB = m_pFun.GetTCB(m_pCommonMessage.CurrentBuilding, m_pCommonMessage.CurrentBuildingLayer);

            // The setup below runs only when the tree node reference has changed since the last
            // call.
            if (!(m_cCurrentNode == (TreeNode)m_pCommonMessage.CurrentNode))
            {
                m_cCurrentNode = m_pCommonMessage.CurrentNode;
                m_cCurrentProject = m_pCommonMessage.CurrentProject;

                if (m_cTCB == null)
                {
                    this.Close();
                    return false;
                }

                if (m_cTCB.ThisData.BuildingID != 0 &&
                    m_cTCB.ThisData.BuildingID != 3 &&
                    m_cTCB.ThisData.BuildingID != 13)
                {
                    this.Close();
                    return false;
                }

                // First valid selection: keep the original object and work on a clone. Later
                // changes such as CurrentZKT go to the clone and are copied back at close.
                if (m_cBakTCB == null)
                {
                    m_cBakTCB = m_cTCB;
                    m_aCurrentBuilding = m_cTCB.Clone();
                    if (m_cTCB.BuildingTimesDate.Next == null)
                    {
                        this.Close();
                        return false;
                    }
                    // For BuildingID above 10 the clone is treated as ID 0 and takes ONext from
                    // the current building instead of the layer.
                    if (m_cTCB.ThisData.BuildingID > 10)
                    {
                        m_aCurrentBuilding.ThisData.BuildingID = 0;
                        m_aCurrentBuilding.ONext = m_pCommonMessage.CurrentBuilding.ONext;
                    }
                    m_iMCurrentPointNum = 0;
                    m_bHaveLoadedDate = false;
                }
                else if (!ReferenceEquals(m_cBakTCB, m_cTCB))
                {
                    this.Close();
                    return false;
                }
            }

            // Counts the points marked for this chart; the check runs on every paint.
            int i=0;
            for (SettlementPoints p = m_aCurrentBuilding.SNext; p != null; p = p.Next)
            {
                if (p.ThisData.Checked == 7) i++;
            }

            if (i < 2)
            {
                // The warning shows only when the count drops from 2 or more. The stored count is
                // then updated, so later paints with too few points stay silent.
                if (m_iMCurrentPointNum >= 2 ) MessageBox.Show("选择的测点太少(小于2)。");
                m_iMCurrentPointNum = i;

                pictureBox1.Enabled = false;
                return false;
            }

            // A different number of marked points makes the next paint reload the data and rebuild
            // the order.
            if (i != m_iMCurrentPointNum)
            {
                m_iMCurrentPointNum = i;

                m_bHaveLoadedDate = false;
            }

            pictureBox1.Enabled = true;
            return true;
        }

        /// <summary>
        /// Main render pipeline, also reused for bitmap and DXF output by setting m_iCanvasType and
        /// calling Refresh. The order matters: validate, optionally reload the periods and order,
        /// clear, measure fonts and units, recompute extents if m_bReset, compute the scale if
        /// unset, lay out the frame, apply the pan offsets, draw the layers, then clear m_bReset.
        /// </summary>
        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            if (!TestCurrentNode()) return;

            Graphics cs = e.Graphics;
            // In bitmap mode everything is drawn onto m_Bitmap instead of the picture box, while
            // e.Graphics is left unused.
            if (m_iCanvasType == 1) cs = Graphics.FromImage(m_Bitmap);
            cs.SmoothingMode = SmoothingMode.HighQuality;

            int W, H;

            bool ToCanvas=true;

            m_pCommonMessage.iCurrentMapType = 7;
            m_pCanvas = cs;
            // The actual DPI of the target replaces the 96 defaults, so bitmap and screen output
            // each get correct millimetre conversions.
            m_fDpiX = cs.DpiX;
            m_fDpiY = cs.DpiY;

            // Reload step. It runs on the first paint and after anything clears m_bHaveLoadedDate.
            if (!m_bHaveLoadedDate)
            {
                // Keep the current "to" index before Clear, because Clear discards the selection.
                m_iToTimes = comboBox2.SelectedIndex ;
                comboBox1.Items.Clear();
                comboBox2.Items.Clear();
                m_pFun.AddTimesDatesToComboBox(m_aCurrentBuilding.BuildingTimesDate, comboBox1, comboBox2);
                // Falls back to the last period when the saved index is -1 or past the refilled
                // list. Setting SelectedIndex fires the combo handlers, which may also invalidate.
                if (m_iToTimes >= 0 && m_iToTimes < comboBox2.Items.Count ) comboBox2.SelectedIndex = m_iToTimes;
                else comboBox2.SelectedIndex = comboBox2.Items.Count - 1;
                // m_iFromTime is stored 1-based. An out-of-range value resets to 1, which selects
                // index 0.
                if (m_pLineMapCfg.ThisCfg.m_iFromTime < 1 || m_pLineMapCfg.ThisCfg.m_iFromTime > comboBox1.Items.Count) m_pLineMapCfg.ThisCfg.m_iFromTime = 1;
                comboBox1.SelectedIndex = m_pLineMapCfg.ThisCfg.m_iFromTime-1;
                // An empty order leaves m_bHaveLoadedDate false, so the next paint tries the
                // reload again.
                if (!GetSelectedPointsOrder())
                {
                    return;
                }

                m_bHaveLoadedDate = true;

                SetPointsOrder.Checked = false;
                MarkGradient.Checked = false;
                MarkPointsError.Checked = false;
                MarkDistance.Checked = m_pLineMapCfg.ThisCfg.m_bPartLine;

                m_pErrors = null;
                m_pGradient = null;

                DisplayMap.Checked =false;

                // A negative distance scale forces GetMapScale to recompute both scales from the
                // paper size.
                m_fDrawingScaleD = -1;
                m_bReset = true;
            }

            switch (m_iCanvasType)
            {
                case 0:
                    m_pCanvas = cs;
                    W = pictureBox1.Width;
                    H = pictureBox1.Height;
                    break;
                case 1:
                    W = m_Bitmap.Width;
                    H = m_Bitmap.Height;
                    break;
                case 2:
                    break;
                case 3:
                    W = this.Width;
                    H = this.Height;
                    // DXF mode: drawing routines get ToCanvas false, so on screen the picture box
                    // ends up only cleared.
                    ToCanvas = false;
                    break;
            }

            m_pCanvas.Clear(Color.White);

            GetNoteHeight();
            GetNoteUnit();

            // Extents and the summary stats depend on the period pair and the order, so they are
            // recomputed only on reset. Pan and zoom keep the old values.
            if (m_bReset) GetMaxMinHD();
            if (m_fDrawingScaleD < 1e-05) GetMapScale();

            SetMapForm();
            // Subtracting the pan offsets from the unpanned frame gives the edges used for
            // drawing. For example, m_iDx = -40 moves everything 40 px right.
            m_iInnerLeft = m_iMapInnerLeft - m_iDx;
            m_iInnerRight = m_iMapInnerRight - m_iDx;
            m_iInnerTop = m_iMapInnerTop - m_iDy;
            m_iInnerBottom = m_iMapInnerBottom - m_iDy;

            // Layer order: grid and frame first, then the profile and labels, then user notes,
            // then the summary text, so later layers overdraw earlier ones.
            DrawingMapLineAndGrid(ToCanvas);
            DrawingGradientLine(ToCanvas);
            DrawingGradientNote(ToCanvas);
            DrawingErrorNote(ToCanvas);
            DrawingAutoNote(ToCanvas);
            // Cleared after drawing so that later paints reuse the cached per-point values until
            // something sets it again.
            m_bReset = false;
        }
        /// <summary>
        /// Writes the optional title and up to five summary lines below the frame. Each line is
        /// written only when longer than 8 characters, and Y advances only after a written line, so
        /// disabled lines leave no gap.
        /// </summary>
        private void DrawingAutoNote(bool ToCanvas)
        {
            m_comboBoxItem = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
            TTimesDate from = (TTimesDate)m_comboBoxItem.Value;
            m_comboBoxItem = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
            TTimesDate to = (TTimesDate)m_comboBoxItem.Value;
            // The statistics come from GetAutoNoteItems, which runs only on reset.
            if (m_bReset) GetAutoNoteItems();

            double X, Y, Y1;
            string ss, sf, st, sd;
            if (m_pLineMapCfg.ThisCfg.m_bMapName)
            {
                GetGradientMapName();
                m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cNameFontName, m_pLineMapCfg.ThisCfg.m_iNameFontSize);
                m_pFun.m_fontSize = m_pCanvas.MeasureString(m_cMapName, m_pFun.m_font);
                // Centres the title on the full map width, shifted by the pan offset. Its top sits
                // 0.7 of a title-font height down.
                X = m_pCommonMessage.iMapWidth / 2 - m_pFun.m_fontSize.Width / 2.0 - m_iDx;
                Y = m_iNameFontHeight * 0.7 - m_iDy;
                if(ToCanvas)
                    m_pFun.TextOutA(m_pCanvas, X, Y, m_cMapName);
                else
                    m_DXFR14Form.TextToDxf(X, this.Height - Y, 12, m_cMapName);
            }

            m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cOtherFontName, m_pLineMapCfg.ThisCfg.m_iOtherFontSize);
            X = m_iInnerLeft;
            // With m_bMeanLoadsValue the distance tick labels and units sit under the frame, so
            // the notes start one extra line lower (2.8 rather than 1.8 note heights).
            if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue) Y = m_iInnerBottom + m_iNoteFontHeight * 2.8;
            else Y = m_iInnerBottom + m_iNoteFontHeight * 1.8;
            Y1 = m_iNoteFontHeight * 1.2;
            ss = "";
            // The scale line is built only for screen and bitmap output. In DXF mode ss stays
            // empty, the line is skipped and Y does not advance.
            if(ToCanvas)
            {
                // The distance ratio is 1000·dpiX/25.4 divided by the pixel scale, rounded. At 96
                // dpi and m_fDrawingScaleD = 3.78, 1000·96/25.4/3.78 ≈ 999.9, which gives
                // "1:1000". The settlement ratio uses dpiY/25.4 times the unit's scale parameter
                // over m_fDrawingScaleH, shown to one decimal.
                if (m_pLineMapCfg.ThisCfg.m_bOutPutTimeScale && m_pLineMapCfg.ThisCfg.m_bOutPutHScale)
                    ss = "距离比例 1:" + ((int)(1000 * m_fDpiX / 25.4 / m_fDrawingScaleD + 0.5)).ToString() + ";   沉降量比例 1:" + (m_fDpiY / 25.4 * m_pFun.fScaleParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] / m_fDrawingScaleH).ToString("f1");
                else if (m_pLineMapCfg.ThisCfg.m_bOutPutTimeScale)
                    ss = "距离比例 1:" + ((int)(1000 * m_fDpiX / 25.4 / m_fDrawingScaleD + 0.5)).ToString();
                else if (m_pLineMapCfg.ThisCfg.m_bOutPutHScale)
                    ss = "沉降量比例 1:" + (m_fDpiY / 25.4 * m_pFun.fScaleParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] / m_fDrawingScaleH).ToString("f1");
            }
            if (ss.Length > 8)
            {
                if (ToCanvas)
                    m_pFun.TextOutA(m_pCanvas, X, Y, ss);
                Y += Y1;
            }

            ss = "";
            st = m_pFun.GetDaysString(m_iZhTimesDays);
            // Hours and minutes are shown for both dates if either end of the period has them, so
            // the two dates use the same format.
            sf = m_pFun.GetDateString(m_pFun.ShowHourAndMin(from.ThisTD.cHour, from.ThisTD.cMinute) || m_pFun.ShowHourAndMin(to.ThisTD.cHour, to.ThisTD.cMinute), from);
            sd = m_pFun.GetDateString(m_pFun.ShowHourAndMin(from.ThisTD.cHour, from.ThisTD.cMinute) || m_pFun.ShowHourAndMin(to.ThisTD.cHour, to.ThisTD.cMinute), to);
            // The cumulative count uses the TimesN of the head period node minus 1. The
            // elapsed-time text comes from m_iZhTimesDays.
            if (m_pLineMapCfg.ThisCfg.m_bWriteTimesOnMap && m_pLineMapCfg.ThisCfg.m_bH)
                ss = "沉降监测从" + sf + "(第" + from.ThisTD.TimesN.ToString() + "期)到" +
                     sd + "(第" + to.ThisTD.TimesN.ToString() + "期),累计" + (m_aCurrentBuilding.BuildingTimesDate.ThisTD.TimesN - 1).ToString() + "期,历时" + st + ".";
            else if (m_pLineMapCfg.ThisCfg.m_bWriteTimesOnMap)
                ss = "沉降监测从" + sf + "(第" + from.ThisTD.TimesN.ToString() + "期)到" +
                     sd + "(第" + to.ThisTD.TimesN.ToString() + "期),累计" + (m_aCurrentBuilding.BuildingTimesDate.ThisTD.TimesN - 1).ToString() + "期.";
            else if (m_pLineMapCfg.ThisCfg.m_bH)
                ss = "沉降监测历时" + st + ".";

            if (ss.Length > 8)
            {
                if (ToCanvas) m_pFun.TextOutA(m_pCanvas, X, Y, ss); else m_DXFR14Form.TextToDxf(X, this.Height - Y, 8, ss);
                Y += Y1;
            }

            ss = "";
            // Gradient values are scaled by the tilt unit factor and get the tilt unit text.
            // Settlement differences below use factor 1 because they are already in display units.
            st = m_pFun.MyFloatToStr00(m_fZhMaxGradient, m_fTitlEcof, m_pLineMapCfg.ThisCfg.m_iClinDot);
            sf = m_pFun.MyFloatToStr00(m_fZhMinGradient, m_fTitlEcof, m_pLineMapCfg.ThisCfg.m_iClinDot);
            if (m_pLineMapCfg.ThisCfg.m_bMaxTimeH && m_pLineMapCfg.ThisCfg.m_bLastTimesH)
                ss = "累计斜率:最大" + st + m_fTitlUnit + "(" + m_cZhMaxGradient1 + "～" + m_cZhMaxGradient2 + "),最小" + sf + m_fTitlUnit + "(" + m_cZhMinGradient1 + "～" + m_cZhMinGradient2 + ").";
            else if (m_pLineMapCfg.ThisCfg.m_bMaxTimeH)
                ss = "最大累计斜率" + st + m_fTitlUnit + "(" + m_cZhMaxGradient1 + "～" + m_cZhMaxGradient2 + ").";
            else if (m_pLineMapCfg.ThisCfg.m_bLastTimesH)
                ss = "最小累计斜率" + sf + m_fTitlUnit + "(" + m_cZhMinGradient1 + "～" + m_cZhMinGradient2 + ").";

            if (ss.Length > 8)
            {
                if (ToCanvas) m_pFun.TextOutA(m_pCanvas, X, Y, ss); else m_DXFR14Form.TextToDxf(X, this.Height - Y, 8, ss);
                Y += Y1;
            }

            ss = "";
            st = m_pFun.MyFloatToStr00(m_fZhMaxErrors, 1.0, m_pLineMapCfg.ThisCfg.m_iMapNoteTDot);
            sf = m_pFun.MyFloatToStr00(m_fZhMinErrors, 1.0, m_pLineMapCfg.ThisCfg.m_iMapNoteTDot);
            if (m_pLineMapCfg.ThisCfg.m_bHSpeed && m_pLineMapCfg.ThisCfg.m_bMaxHSpeed)
                ss = "累计沉降差:最大" + st + m_pFun.charUnit[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] + "(" + m_cZhMaxErrors1 + "～" + m_cZhMaxErrors2 + "),最小" + sf + m_pFun.charUnit[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] + "(" + m_cZhMinErrors1 + "～" + m_cZhMinErrors2 + ").";
            else if(m_pLineMapCfg.ThisCfg.m_bHSpeed)
                ss = "最大累计沉降差:" + st + m_pFun.charUnit[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] + "(" + m_cZhMaxErrors1 + "～" + m_cZhMaxErrors2 + ").";
            else if (m_pLineMapCfg.ThisCfg.m_bMaxHSpeed)
                ss = "最小累计沉降差:" + sf + m_pFun.charUnit[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] + "(" + m_cZhMinErrors1 + "～" + m_cZhMinErrors2 + ").";

            if (ss.Length > 8)
            {
                if (ToCanvas) m_pFun.TextOutA(m_pCanvas, X, Y, ss); else m_DXFR14Form.TextToDxf(X, this.Height - Y, 8, ss);
                Y += Y1;
            }

            ss = "";
            st = m_pFun.MyFloatToStr00(m_fZhMaxSpeed, m_fSpeedEcof, m_pLineMapCfg.ThisCfg.m_iSpeedDot);
            sf = m_pFun.MyFloatToStr00(m_fZhMinSpeed, m_fSpeedEcof, m_pLineMapCfg.ThisCfg.m_iSpeedDot);
            if (m_pLineMapCfg.ThisCfg.m_bMaxTimeHSpeed && m_pLineMapCfg.ThisCfg.m_bLastTimesHSpeed)
                ss = "累计沉降差速度:最大" + st + m_fSpeedUnit + "(" + m_cZhMaxSpeed1 + "～" + m_cZhMaxSpeed2 + "),最小" + sf + m_fSpeedUnit + "(" + m_cZhMinSpeed1 + "～" + m_cZhMinSpeed2 + ").";
            else if (m_pLineMapCfg.ThisCfg.m_bMaxTimeHSpeed)
                ss = "最大累计沉降差速度:" + st + m_fSpeedUnit + "(" + m_cZhMaxSpeed1 + "～" + m_cZhMaxSpeed2 + ").";
            else if (m_pLineMapCfg.ThisCfg.m_bLastTimesHSpeed)
                ss = "最小累计沉降差速度:" + sf + m_fSpeedUnit + "(" + m_cZhMinSpeed1 + "～" + m_cZhMinSpeed2 + ").";

            if (ss.Length > 8)
            {
                if (ToCanvas) m_pFun.TextOutA(m_pCanvas, X, Y, ss); else m_DXFR14Form.TextToDxf(X, this.Height - Y, 8, ss);
                Y += Y1;
            }
        }
        /// <summary>
        /// Builds m_cMapName from the project, building or layer name and configured title in one
        /// of six layouts, then appends the period range. For example, layout 2 with building "B1",
        /// title "X" and periods 1 to 5 gives "B1-沉降-X(1-5期)".
        /// </summary>
        private void GetGradientMapName()
        {
            string ss;

            // IDs below 10 use the building name with a fixed suffix; higher IDs append the layer
            // name instead.
            if (m_cTCB.ThisData.BuildingID < 10) 
                ss = m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuilding.ThisData.BuildingName) + "-沉降"; 
            else 
                ss = m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuilding.ThisData.BuildingName) + "-" + m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuildingLayer.ThisData.BuildingName);
            // Any layout number outside 0 to 5 keeps the previous m_cMapName, and the period range
            // is still appended to it.
            switch (m_pLineMapCfg.ThisCfg.m_iMapNameType)
            {
                case 0:
                    m_cMapName = m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "-" + ss + "-" + m_pFun.FromBytesToString(m_pLineMapCfg.ThisCfg.m_cMapName);
                    break;
                case 1:
                    m_cMapName = "[" + m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "]-[" + ss + "]-" + m_pFun.FromBytesToString(m_pLineMapCfg.ThisCfg.m_cMapName);
                    break;
                case 2:
                    m_cMapName = ss + "-" + m_pFun.FromBytesToString(m_pLineMapCfg.ThisCfg.m_cMapName);
                    break;
                case 3:
                    m_cMapName = "[" + ss + "]-" + m_pFun.FromBytesToString(m_pLineMapCfg.ThisCfg.m_cMapName);
                    break;
                case 4:
                    m_cMapName = m_pFun.FromBytesToString(m_pLineMapCfg.ThisCfg.m_cMapName); 
                    break;
                case 5:
                    m_cMapName = "[" + m_pFun.FromBytesToString(m_pLineMapCfg.ThisCfg.m_cMapName) + "]"; 
                    break;
                default: break;
            }
            m_comboBoxItem = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
            TTimesDate ThisTimes = (TTimesDate)m_comboBoxItem.Value;
            m_comboBoxItem = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
            TTimesDate ToTimes = (TTimesDate)m_comboBoxItem.Value;
            m_cMapName += "(" + ThisTimes.ThisTD.TimesN.ToString() + "-" + ToTimes.ThisTD.TimesN.ToString() + "期)";
        }

        /// <summary>
        /// Scans adjacent pairs in OrderedSP to find the largest and smallest gradient, settlement
        /// difference and difference per day, along with the names of each pair. A pair counts only
        /// when both points have data, so a point with no data breaks the chain at that spot.
        /// </summary>
        private void GetAutoNoteItems()
        {
            SettlementPoints pStart, p, tp;
            TTimesDate fTD, tTD;
            double dist, L;
            double Hnd = 0;
            double JXnd;
            int Ok, tOk;
            PointsDataDetail pDataDetail = new PointsDataDetail();

            // The start values are beyond any real result, so the first compared pair sets both
            // the maximum and the minimum.
            m_fZhMaxGradient = -9.9999999e+07;
            m_fZhMinGradient = 9.9999999e+07;
            m_fZhMaxErrors = -9.9999999e+07;
            m_fZhMinErrors = 9.9999999e+07;
            m_fZhMaxSpeed = -9.9999999e+07;
            m_fZhMinSpeed = 9.9999999e+07;

            m_comboBoxItem = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
            fTD = (TTimesDate)m_comboBoxItem.Value;
            m_comboBoxItem = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
            tTD = (TTimesDate)m_comboBoxItem.Value;
            m_LastTD = tTD;
            // Elapsed time between the two periods, used as the divisor for the per-day rate.
            m_iZhTimesDays = m_pFun.TwoDays(true, tTD.ThisTD.Year, tTD.ThisTD.Month, tTD.ThisTD.Day, tTD.ThisTD.cHour, tTD.ThisTD.cMinute, fTD.ThisTD.Year, fTD.ThisTD.Month, fTD.ThisTD.Day, fTD.ThisTD.cHour, fTD.ThisTD.cMinute);
            Ok = 0;
            tOk= 0;
            JXnd = 0;
            pStart = OrderedSP.Next;
            tp = pStart;
            for (p = pStart; p != null; p = p.Next)
            {
                // Squared distance to the previous point. On the first pass tp is p, so it is 0,
                // and no pair is compared then because Ok is still 0.
                dist = (p.ThisData.x - tp.ThisData.x) * (p.ThisData.x - tp.ThisData.x) + (p.ThisData.y - tp.ThisData.y) * (p.ThisData.y - tp.ThisData.y);
                m_pFun.GetHOfTwoDay(p, pDataDetail, m_aCurrentBuilding.BuildingTimesDate, fTD, tTD, 0, 0, false, 0, 0, false, m_pLineMapCfg.ThisCfg.m_cPointType);
                // GetHOfTwoDay leaves a value of magnitude 9.999999e+07 or more when a point has
                // no usable data; such points set tOk to 0.
                if (Math.Abs(pDataDetail.ThisData.fTotalS) < 9.999999e+07)
                {
                    Hnd = m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] * pDataDetail.ThisData.fTotalS;
                    tOk = 1;

                    // Ok says the previous point had data, which is needed to compare a pair.
                    if(Ok != 0)
                    {
                        L = 0;
                        // Undoes the display unit factor so the gradient uses the raw settlement
                        // difference times 1000 over the segment length. For raw values 0.010 and
                        // 0.025, 10 apart: 1000·0.015/10 = 1.5. Segments shorter than about 0.03
                        // (squared length 0.001 or less) give 0.
                        if (dist > 0.001) L = 1000 * Math.Abs(JXnd - Hnd) / m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] / Math.Sqrt(dist);
                        if (L > m_fZhMaxGradient)
                        {
                            m_cZhMaxGradient1 = m_pFun.FromBytesToString(tp.ThisData.PointsName1);
                            m_cZhMaxGradient2 = m_pFun.FromBytesToString(p.ThisData.PointsName1);
                            m_fZhMaxGradient = L;
                        }
                        if (L < m_fZhMinGradient)
                        {
                            m_cZhMinGradient1 = m_pFun.FromBytesToString(tp.ThisData.PointsName1);
                            m_cZhMinGradient2 = m_pFun.FromBytesToString(p.ThisData.PointsName1);
                            m_fZhMinGradient = L;
                        }

                        // Absolute settlement difference in display units.
                        L = Math.Abs(JXnd - Hnd);
                        if (L > m_fZhMaxErrors)
                        {
                            m_cZhMaxErrors1 = m_pFun.FromBytesToString(tp.ThisData.PointsName1);
                            m_cZhMaxErrors2 = m_pFun.FromBytesToString(p.ThisData.PointsName1);
                            m_fZhMaxErrors = L;
                        }
                        if (L < m_fZhMinErrors)
                        {
                            m_cZhMinErrors1 = m_pFun.FromBytesToString(tp.ThisData.PointsName1);
                            m_cZhMinErrors2 = m_pFun.FromBytesToString(p.ThisData.PointsName1);
                            m_fZhMinErrors = L;
                        }

                        // With zero or negative elapsed days a message is shown for each compared
                        // pair, and -99.99 is used as the rate.
                        if (m_iZhTimesDays > 0) L = Math.Abs(JXnd - Hnd) / m_iZhTimesDays;
                        else
                        {
                            MessageBox.Show("累计天数太小!");
                            L = -99.99;
                        }
                        if (L > m_fZhMaxSpeed)
                        {
                            m_cZhMaxSpeed1 = m_pFun.FromBytesToString(tp.ThisData.PointsName1);
                            m_cZhMaxSpeed2 = m_pFun.FromBytesToString(p.ThisData.PointsName1);
                            m_fZhMaxSpeed = L;
                        }
                        if (L < m_fZhMinSpeed)
                        {
                            m_cZhMinSpeed1 = m_pFun.FromBytesToString(tp.ThisData.PointsName1);
                            m_cZhMinSpeed2 = m_pFun.FromBytesToString(p.ThisData.PointsName1);
                            m_fZhMinSpeed = L;
                        }
                    }
                }
                else tOk = 0;
                // Hnd keeps the last valid value even past a point without data, but Ok is 0
                // there, so it is not compared.
                JXnd = Hnd;
                Ok = tOk;
                tp = p;
            }
        }

        /// <summary>
        /// Draws the profile: for each point in order, its name label, optionally the segment
        /// distance with arrows, its settlement value label, a stem to the baseline, a filled
        /// marker and a line from the previous valid point. The same steps go to screen or DXF.
        /// Distances and settlements are computed and cached on the point only when m_bReset is
        /// true, and read from the cache otherwise.
        /// </summary>
        private void DrawingGradientLine(bool ToCanvas)
        {
            SettlementPoints pStart, p, tp;
            TTimesDate fTD, tTD;
            double dist, L, V0;
            bool Ok;
            int iDist, iDistText, tDistText, Vx0, Vx1, Vy1, Wt, ThisLineHigh;
            int iOldOrderDist = 0;
            string ss;
            PointsDataDetail pDataDetail = new PointsDataDetail();
            int zColor;

            m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cOtherFontName, m_pLineMapCfg.ThisCfg.m_iOtherFontSize);
            m_pFun.m_pen = new Pen(Color.Black,1);

            m_comboBoxItem = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
            fTD = (TTimesDate)m_comboBoxItem.Value;
            m_comboBoxItem = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
            tTD = (TTimesDate)m_comboBoxItem.Value;

            Ok = false;
            Vx0 = 0;
            Vx1 = 0;
            Vy1 = 0;
            L = 0;
            iDist = 0;
            pStart = OrderedSP.Next;
            tp = pStart;
            for (p = pStart; p != null; p = p.Next)
            {
                // Caches the segment length in p.ThisData.Dis so pan and zoom repaints avoid the
                // square root. The first point gets 0 because tp starts as p.
                if (m_bReset)
                {
                    dist = Math.Sqrt((p.ThisData.x - tp.ThisData.x) * (p.ThisData.x - tp.ThisData.x) + (p.ThisData.y - tp.ThisData.y) * (p.ThisData.y - tp.ThisData.y));
                    p.ThisData.Dis = dist;
                }
                else
                {
                    dist = p.ThisData.Dis;
                }
                L += dist;

                m_pFun.m_fontSize = m_pCanvas.MeasureString(m_pFun.FromBytesToString(p.ThisData.PointsName1), m_pFun.m_font);

                // Pixel x of the point: cumulative chain distance times the scale, from the
                // frame's left edge.
                iDist = (int)(L * m_fDrawingScaleD + m_iInnerLeft);
                iDistText = (int)m_pFun.m_fontSize.Width;
                // Name labels go above the frame when m_bMeanLoadsValue is set and below it
                // otherwise, opposite the distance axis labels.
                if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue) Wt = (int)(m_iInnerTop - 1.5 * m_iNoteFontHeight);
                else Wt = m_iInnerBottom + m_iNoteFontHeight / 2;
                if (ToCanvas) m_pFun.TextOutA(m_pCanvas, iDist - iDistText / 2, Wt, p.ThisData.PointsName1);
                else m_DXFR14Form.TextToDxf(iDist - iDistText / 2, this.Height - Wt, 8, p.ThisData.PointsName1);
                // Adds a 4 px gap so the distance arrows stop short of the label text.
                iDistText += 4;
                // Vx1 and Vy1 are still 0 only before the first point, so the distance annotation
                // starts with the second point.
                if (Vx1 != 0 && Vy1 != 0)
                {
                    if (m_pLineMapCfg.ThisCfg.m_bPartLine)
                    {
                        m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cSettlementLineColor;
                        zColor = m_pFun.GetDXFColor(m_pLineMapCfg.ThisCfg.m_cSettlementLineColor);
                        // The distance annotation sits half a note height below the label's top,
                        // on the label row.
                        Wt = (int)(Wt + m_iNoteFontHeight / 2.0);
                        ss = m_pFun.MyFloatToStr00(dist, 1, m_pLineMapCfg.ThisCfg.m_iMapNoteHDot);
                        m_pFun.m_fontSize = m_pCanvas.MeasureString(ss, m_pFun.m_font);
                        tDistText = (int)m_pFun.m_fontSize.Width;
                        if (ToCanvas)
                        {
                            // Draws an arrow from the right edge of the previous label to the left
                            // edge of the current one, with 4 px arrowheads at both ends.
                            // iOldOrderDist holds the previous label width plus 4.
                            m_pFun.MoveTo(Vx1 + iOldOrderDist / 2 + 4, Wt - 4);
                            m_pFun.LineTo(m_pCanvas, Vx1 + iOldOrderDist / 2, Wt);
                            m_pFun.LineTo(m_pCanvas, Vx1 + iOldOrderDist / 2 + 4, Wt + 4);
                            m_pFun.MoveTo(Vx1 + iOldOrderDist / 2, Wt);
                            m_pFun.LineTo(m_pCanvas, iDist - iDistText / 2, Wt);
                            m_pFun.MoveTo(iDist - iDistText / 2 - 4, Wt - 4);
                            m_pFun.LineTo(m_pCanvas, iDist - iDistText / 2, Wt);
                            m_pFun.LineTo(m_pCanvas, iDist - iDistText / 2 - 4, Wt + 4);
                            // On screen one line is drawn and the distance text is written over
                            // its middle with the picture box background colour passed in.
                            m_pFun.TextOutA(m_pCanvas, pictureBox1.BackColor, Color.Black, (Vx1 + iDist - tDistText) / 2, Wt - m_iNoteFontHeight / 2, ss);
                        }
                        else
                        {
                            m_pFun.DrawingALineToDxf(m_DXFR14Form,this.Height,zColor, Vx1 + iOldOrderDist / 2 + 4, Wt - 4, Vx1 + iOldOrderDist / 2, Wt);
                            m_pFun.DrawingALineToDxf(m_DXFR14Form,this.Height,zColor, Vx1 + iOldOrderDist / 2, Wt, Vx1 + iOldOrderDist / 2 + 4, Wt + 4);
                            // The DXF branch splits the shaft into two pieces that leave a gap of
                            // the text width for the distance value.
                            m_pFun.DrawingALineToDxf(m_DXFR14Form,this.Height,zColor, Vx1 + iOldOrderDist / 2, Wt, (Vx1 + iDist - tDistText) / 2, Wt);
                            m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, zColor, (Vx1 + iDist + tDistText) / 2, Wt, iDist - iDistText / 2, Wt);
                            m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, zColor, iDist - iDistText / 2 - 4, Wt - 4, iDist - iDistText / 2, Wt);
                            m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, zColor, iDist - iDistText / 2, Wt, iDist - iDistText / 2 - 4, Wt + 4);
                            m_DXFR14Form.TextToDxf((Vx1 + iDist - tDistText) / 2, this.Height - (Wt - m_iNoteFontHeight / 2), 8, ss);
                        }
                    }
                }

                // Settlement is queried again only on reset; otherwise the raw value cached in
                // p.ThisData.H is used.
                if (m_bReset)
                {
                    m_pFun.GetHOfTwoDay(p, pDataDetail, m_aCurrentBuilding.BuildingTimesDate, fTD, tTD, 0, 0, false, 0, 0, false, m_pLineMapCfg.ThisCfg.m_cPointType);
                    p.ThisData.H = pDataDetail.ThisData.fTotalS;
                }
                else
                {
                    pDataDetail.ThisData.fTotalS = p.ThisData.H;
                }

                // Points without usable data get no marker and no connecting line, and Ok turns
                // false, so the next valid point does not join across the gap.
                if (Math.Abs(pDataDetail.ThisData.fTotalS) < 9.999999e+07)
                {
                    V0 = m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] * pDataDetail.ThisData.fTotalS;
                    iDist = (int)(L * m_fDrawingScaleD + m_iInnerLeft);
                    Vx0 = FromHGetPixelJ(V0);
                    m_pFun.m_pen.Color = Color.Black;
                    ss = m_pFun.MyFloatToStr00(V0, 1, m_pLineMapCfg.ThisCfg.m_iMapNoteTDot);
                    m_pFun.m_fontSize = m_pCanvas.MeasureString(ss, m_pFun.m_font);
                    tDistText = (int)m_pFun.m_fontSize.Width;
                    ThisLineHigh = m_pLineMapCfg.ThisCfg.m_iPointMarksSize;
                    // The value label goes on the side of the marker away from the zero line:
                    // above when the point lies above it and below otherwise. The offset is the
                    // marker size, plus the text height when the label goes above.
                    if ((m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue && V0 < 1e-05) || (!m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue && V0 >= 1e-05)) ThisLineHigh = -m_pLineMapCfg.ThisCfg.m_iPointMarksSize - m_iNoteFontHeight;
                    // Value text starts right of the first marker, ends at the last marker, and is
                    // centred on the others, so the end labels stay inside the frame.
                    if(p == tp) Wt = iDist + 2;
                    else if(p.Next == null) Wt = iDist - tDistText;
                    else Wt = iDist - tDistText / 2;
                    if (ToCanvas) m_pFun.TextOutA(m_pCanvas, pictureBox1.BackColor, Color.Black, Wt, Vx0 + ThisLineHigh, ss);
                    else m_DXFR14Form.TextToDxf(Wt, this.Height - Vx0 - ThisLineHigh, 8, ss);

                    // The stem runs to the zero line when m_fMinH is below 0.05; otherwise it runs
                    // to the frame edge that marks m_fMinH.
                    if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                    {
                        if(m_fMinH < 0.05) Wt = (int)(m_iInnerTop - m_fMinH * m_fDrawingScaleH);
                        else Wt = m_iInnerTop;
                    }
                    else
                    {
                        if(m_fMinH < 0.05) Wt = (int)(m_iInnerBottom + m_fMinH * m_fDrawingScaleH);
                        else Wt = m_iInnerBottom;
                    }
                    m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cLoadsLineColor;
                    zColor = m_pFun.GetDXFColor(m_pLineMapCfg.ThisCfg.m_cLoadsLineColor);
                    if (ToCanvas)
                    {
                        m_pFun.MoveTo(iDist, Vx0);
                        m_pFun.LineTo(m_pCanvas, iDist, Wt);
                    }
                    else m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, zColor, iDist, Vx0, iDist, Wt);
                    m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cPointMarksColor;
                    zColor = m_pFun.GetDXFColor(m_pLineMapCfg.ThisCfg.m_cPointMarksColor);
                    if (ToCanvas)
                    {
                        m_pFun.m_brush.Color = m_pLineMapCfg.ThisCfg.m_cPointMarksColor;
                        m_pFun.FillEllipse(m_pCanvas,iDist - m_pLineMapCfg.ThisCfg.m_iPointMarksSize / 2,Vx0 - m_pLineMapCfg.ThisCfg.m_iPointMarksSize / 2, m_pLineMapCfg.ThisCfg.m_iPointMarksSize + 1, m_pLineMapCfg.ThisCfg.m_iPointMarksSize + 1);
                        m_pFun.m_brush.Color = Color.Black;
                    }
                    else m_DXFR14Form.CircleToDxf(iDist, this.Height - Vx0, m_pLineMapCfg.ThisCfg.m_iPointMarksSize / 2, zColor);
                    // Joins the previous valid point to this one.
                    if (Ok != false)
                    {
                        m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cSettlementLineColor;
                        zColor = m_pFun.GetDXFColor(m_pLineMapCfg.ThisCfg.m_cSettlementLineColor);
                        if (ToCanvas)
                        {
                            m_pFun.MoveTo(Vx1, Vy1);
                            m_pFun.LineTo(m_pCanvas, iDist, Vx0);
                        }
                        else m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, zColor, Vx1, Vy1, iDist, Vx0);
                    }
                    Ok = true;
                }
                else Ok = false;
                // Vy1 keeps the last valid pixel y when this point had no data, and Vx1 always
                // takes this point's x.
                Vx1 = iDist;
                Vy1 = Vx0;
                tp = p;
                // Previous label width plus 4, used to start the next arrow.
                iOldOrderDist = iDistText;
            }
        }

        /// <summary>
        /// Converts a settlement value to a pixel row. With m_bMeanLoadsValue, values grow downward
        /// from the top edge; otherwise they grow upward from the bottom edge. For bottom 400,
        /// minimum -10, scale 5 and H = 6: 400 − 16·5 = 320.
        /// </summary>
        int FromHGetPixelJ(double H)
        {
            int J;

            if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue) J = (int)(m_iInnerTop + (H - m_fMinH) * m_fDrawingScaleH);
            else J = (int)(m_iInnerBottom - (H - m_fMinH) * m_fDrawingScaleH);
            return J;
        }
        /// <summary>
        /// Inverse of FromHGetPixelJ, used to store a caught position in settlement units.
        /// </summary>
        double FromPixelJGetH(int J)
        {
            double H;

            if(m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue) H = (J - m_iInnerTop) / m_fDrawingScaleH + m_fMinH;
            else H = (m_iInnerBottom - J) / m_fDrawingScaleH + m_fMinH;
            return H;
        }

        /// <summary>
        /// Draws each placed difference note at its stored position converted with the current
        /// scale, 2 px right of the point and centred vertically on it.
        /// </summary>
        private void DrawingErrorNote(bool ToCanvas)
        {
            if (m_pErrors == null) return;

            double x, y;
            for (GandE t = m_pErrors.Next; t != null; t = t.Next)
            {
                x = t.d * m_fDrawingScaleD+m_iInnerLeft;
                y = FromHGetPixelJ(t.h);
                x += 2;
                m_pFun.m_fontSize = m_pCanvas.MeasureString(t.gh, m_pFun.m_font);
                y -= m_pFun.m_fontSize.Height / 2.0;
                if(ToCanvas) m_pFun.TextOutA(m_pCanvas,pictureBox1.BackColor,Color.Black,x, y, t.gh);
                else m_DXFR14Form.TextToDxf(x,this.Height - y,8, t.gh);
            }
        }
        private void DrawingGradientNote(bool ToCanvas)
        {
            if (m_pGradient == null) return;

            double x, y;
            for (GandE t = m_pGradient.Next; t != null; t = t.Next)
            {
                x = t.d * m_fDrawingScaleD+m_iInnerLeft;
                y = FromHGetPixelJ(t.h);
                x += 2;
                m_pFun.m_fontSize = m_pCanvas.MeasureString(t.gh, m_pFun.m_font);
                y -= m_pFun.m_fontSize.Height / 2.0;
                if(ToCanvas) m_pFun.TextOutA(m_pCanvas, pictureBox1.BackColor, Color.Black, x, y, t.gh);
                else m_DXFR14Form.TextToDxf(x,this.Height - y,8, t.gh);
            }
        }

        /// <summary>
        /// Draws the optional outer border, the horizontal settlement grid with labels on both
        /// sides, the rotated settlement unit text, the vertical distance ticks and labels, the
        /// total distance, the frame and the zero line.
        /// </summary>
        private void DrawingMapLineAndGrid(bool ToCanvas)
        {
            m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cOtherFontName, m_pLineMapCfg.ThisCfg.m_iOtherFontSize);

            m_pFun.m_pen.Color = Color.Black;
            if(m_pLineMapCfg.ThisCfg.m_bOutLine) m_pFun.DrawingMapBorder(ToCanvas,m_pCommonMessage.iMapWidth,m_pCommonMessage.iMapHeight,m_iDx,m_iDy, m_pLineMapCfg.ThisCfg.m_iOutLineWidth,m_DXFR14Form,m_pCanvas,this.Height, 7 );

            m_pFun.m_pen.Width = 1;
            int i,j,n, k, JXKD, jxWt;
            int zColor;
            i = (int)m_fMinH;
            // Runs one grid step past the range so the lines fit the frame height set in
            // SetMapForm. For minimum -10, maximum 12 and step 5, n = 27 and lines are drawn at
            // -10, -5 … 15.
            n = (int)(m_fMaxH - m_fMinH + m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever);
            for (j = 0; j <= n; j += m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever)
            {
                // Grid rows advance from the same edge FromHGetPixelJ uses, so labels line up with
                // the plotted values.
                if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue) k= (int)(m_iInnerTop + j * m_fDrawingScaleH);
                else k = (int)(m_iInnerBottom - j * m_fDrawingScaleH);
                m_pFun.m_fontSize = m_pCanvas.MeasureString(i.ToString(),m_pFun.m_font );
                JXKD= (int)m_pFun.m_fontSize.Width;
                if (ToCanvas)
                {
                    m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cHGridLineColor;
                    // Without a full grid line, only 4 px ticks are drawn inside both frame edges.
                    if(m_pLineMapCfg.ThisCfg.m_bHGrid)DrawingHLine(m_pLineMapCfg.ThisCfg.m_iHGridLineType,k);
                    else 
                    {
                        m_pFun.MoveTo(m_iInnerLeft,k);
                        m_pFun.LineTo(m_pCanvas,m_iInnerLeft+4,k);
                        m_pFun.MoveTo(m_iInnerRight-4,k);
                        m_pFun.LineTo(m_pCanvas,m_iInnerRight,k);
                    }
                    m_pFun.TextOutA(m_pCanvas, m_iInnerLeft - JXKD - 5, k - m_iNoteFontHeight / 2, i.ToString());
                    m_pFun.TextOutA(m_pCanvas, m_iInnerRight + 5, k - m_iNoteFontHeight / 2, i.ToString());
                }
                else
                {
                    zColor = m_pFun.GetDXFColor(m_pLineMapCfg.ThisCfg.m_cHGridLineColor);
                    if (m_pLineMapCfg.ThisCfg.m_bHGrid) m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, zColor, m_iInnerLeft, k, m_iInnerRight, k);
                    else
                    {
                        m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, zColor, m_iInnerLeft, k, m_iInnerLeft + 4, k);
                        m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, zColor, m_iInnerRight - 4, k, m_iInnerRight, k);
                    }
                    m_DXFR14Form.TextToDxf(m_iInnerLeft - JXKD - 5, this.Height - k+m_iNoteFontHeight/2, 8, i.ToString());
                    m_DXFR14Form.TextToDxf(m_iInnerRight + 5, this.Height - k+m_iNoteFontHeight/2, 8, i.ToString());
                }
                i += m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever;
            }
            m_pFun.m_fontSize = m_pCanvas.MeasureString(m_cHUnit, m_pFun.m_font);
            JXKD = (int)(m_pFun.m_fontSize.Width);
            // After the loop, i is one step past the last label. The width of 10·i, plus 2, serves
            // as clearance between the frame and the rotated unit text.
            m_pFun.m_fontSize = m_pCanvas.MeasureString((10 * i).ToString(), m_pFun.m_font);
            k = (int)(m_pFun.m_fontSize.Width + 2);
            jxWt = (m_iInnerBottom + m_iInnerTop + JXKD) / 2;
            if (ToCanvas)
            {
                // Screen text is rotated -90 degrees and DXF text 90 degrees, because DXF y runs
                // upward and every DXF y here is flipped as this.Height − y.
                m_pFun.TextOutA(m_pCanvas, -90, m_iInnerLeft - k - 1.5 * m_iNoteFontHeight, jxWt, m_cHUnit);
                m_pFun.TextOutA(m_pCanvas, -90, m_iInnerRight + k + m_iNoteFontHeight / 2, jxWt, m_cHUnit);
            }
            else
            {
                m_DXFR14Form.TextWithRotationToDxf(m_iInnerLeft - k - 1.5 * m_iNoteFontHeight, this.Height - jxWt, 8, m_cHUnit, 90);
                m_DXFR14Form.TextWithRotationToDxf(m_iInnerRight + k + m_iNoteFontHeight / 2, this.Height - jxWt, 8, m_cHUnit, 90);
            }

            m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cOtherFontName, m_pLineMapCfg.ThisCfg.m_iOtherFontSize);
            i = 0;
            // Ticks run from 0 while below (int)m_fMaxD + 1. For a length of 47.3 and a step of 10
            // they are 0 … 40, and the exact total is written separately at the right edge.
            n = (int)m_fMaxD + 1;
            for (j = 0; j < n; j += m_pLineMapCfg.ThisCfg.m_iMapNoteHIntever)
            {
                k= (int)(j * m_fDrawingScaleD + m_iInnerLeft);
                m_pFun.m_fontSize = m_pCanvas.MeasureString(i.ToString(),m_pFun.m_font );
                JXKD= (int)m_pFun.m_fontSize.Width;
                if (ToCanvas)
                {
                    m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cVGridLineColor;
                    if(m_pLineMapCfg.ThisCfg.m_bVGrid)DrawingVLine(m_pLineMapCfg.ThisCfg.m_iVGridLineType,k);
                    else 
                    {
                        // Short ticks point into the frame from the edge that carries the distance
                        // labels.
                        if(m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                        {
                            m_pFun.MoveTo(k,m_iInnerBottom-4);
                            m_pFun.LineTo(m_pCanvas,k,m_iInnerBottom);
                        }
                        else
                        {
                            m_pFun.MoveTo(k,m_iInnerTop);
                            m_pFun.LineTo(m_pCanvas,k,m_iInnerTop+4);
                        }
                    }
                    if(m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                        m_pFun.TextOutA(m_pCanvas, k - JXKD / 2, m_iInnerBottom + 3, i.ToString());
                    else
                        m_pFun.TextOutA(m_pCanvas, k - JXKD / 2, m_iInnerTop - m_iNoteFontHeight * 1.2, i.ToString());
                }
                else
                {
                    zColor = m_pFun.GetDXFColor(m_pLineMapCfg.ThisCfg.m_cVGridLineColor);
                    if (m_pLineMapCfg.ThisCfg.m_bVGrid) m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, zColor, k, m_iInnerTop, k, m_iInnerBottom);
                    else
                    {
                        if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue) m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, zColor, k, m_iInnerBottom - 4, k, m_iInnerBottom);
                        else m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, zColor, k, m_iInnerTop, k, m_iInnerTop + 4);
                    }
                    if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue) m_DXFR14Form.TextToDxf(k - JXKD / 2, this.Height - m_iInnerBottom - 3, 8, i.ToString());
                    else m_DXFR14Form.TextToDxf(k - JXKD / 2, this.Height - m_iInnerTop + m_iNoteFontHeight * 1.2, 8, i.ToString());
                }
                i += m_pLineMapCfg.ThisCfg.m_iMapNoteHIntever;
            }
            // Total chain length, written at the right frame edge, with the distance unit text
            // under or over both frame corners.
            string s = m_pFun.MyFloatToStr00(m_fMaxD, 1, m_pLineMapCfg.ThisCfg.m_iMapNoteHDot);
            if (ToCanvas)
            {
                if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                {
                    m_pFun.TextOutA(m_pCanvas, m_iInnerRight, m_iInnerBottom + 3,s);
                    m_pFun.m_fontSize = m_pCanvas.MeasureString(m_cDUnit, m_pFun.m_font);
                    JXKD = (int)m_pFun.m_fontSize.Width;
                    m_pFun.TextOutA(m_pCanvas,m_iInnerRight - JXKD / 2, m_iInnerBottom + m_iNoteFontHeight + 3, m_cDUnit);
                    m_pFun.TextOutA(m_pCanvas,m_iInnerLeft - JXKD / 2, m_iInnerBottom + m_iNoteFontHeight + 3, m_cDUnit);
                }
                else
                {
                    m_pFun.TextOutA(m_pCanvas, m_iInnerRight, m_iInnerTop - m_iNoteFontHeight * 1.2, s);
                    m_pFun.m_fontSize = m_pCanvas.MeasureString(m_cDUnit, m_pFun.m_font);
                    JXKD = (int)m_pFun.m_fontSize.Width;
                    m_pFun.TextOutA(m_pCanvas, m_iInnerRight - JXKD / 2, m_iInnerTop - m_iNoteFontHeight * 2.2, m_cDUnit);
                    m_pFun.TextOutA(m_pCanvas, m_iInnerLeft - JXKD / 2, m_iInnerTop - m_iNoteFontHeight * 2.2, m_cDUnit);
                }
            }
            else
            {
                if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                {
                    m_DXFR14Form.TextToDxf(m_iInnerRight, this.Height - m_iInnerBottom - 3, 8, s);
                    m_pFun.m_fontSize = m_pCanvas.MeasureString(m_cDUnit, m_pFun.m_font);
                    JXKD = (int)m_pFun.m_fontSize.Width;
                    m_DXFR14Form.TextToDxf(m_iInnerRight - JXKD / 2, this.Height - m_iInnerBottom - m_iNoteFontHeight - 3, 8, m_cDUnit);
                    m_DXFR14Form.TextToDxf(m_iInnerLeft - JXKD / 2, this.Height - m_iInnerBottom - m_iNoteFontHeight - 3, 8, m_cDUnit);
                }
                else
                {
                    m_DXFR14Form.TextToDxf(m_iInnerRight, this.Height - m_iInnerTop + m_iNoteFontHeight * 1.2, 8, s);
                    m_pFun.m_fontSize = m_pCanvas.MeasureString(m_cDUnit, m_pFun.m_font);
                    JXKD = (int)m_pFun.m_fontSize.Width;
                    m_DXFR14Form.TextToDxf(m_iInnerRight - JXKD / 2, this.Height - m_iInnerTop + m_iNoteFontHeight * 2.2, 8, m_cDUnit);
                    m_DXFR14Form.TextToDxf(m_iInnerLeft - JXKD / 2, this.Height - m_iInnerTop + m_iNoteFontHeight * 2.2, 8, m_cDUnit);
                }
            }

            m_pFun.m_pen.Color = Color.Black;
            if (ToCanvas)
            {
                m_pFun.MoveTo(m_iInnerLeft, m_iInnerTop);
                m_pFun.LineTo(m_pCanvas, m_iInnerRight, m_iInnerTop);
                m_pFun.LineTo(m_pCanvas, m_iInnerRight, m_iInnerBottom);
                m_pFun.LineTo(m_pCanvas, m_iInnerLeft, m_iInnerBottom);
                m_pFun.LineTo(m_pCanvas, m_iInnerLeft, m_iInnerTop);
            }
            else m_pFun.DrawingADxfRect(m_DXFR14Form, this.Height, 8,m_iInnerLeft,m_iInnerTop, m_iInnerRight,m_iInnerTop, m_iInnerRight,m_iInnerBottom, m_iInnerLeft,m_iInnerBottom);

            // Zero line: the row for settlement 0 when m_fMinH is below 0.05, otherwise the frame
            // edge.
            if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
            {
                if (m_fMinH < 0.05) JXKD = (int)(m_iInnerTop - m_fMinH * m_fDrawingScaleH);
                else JXKD = m_iInnerTop;
            }
            else
            {
                if (m_fMinH < 0.05) JXKD = (int)(m_iInnerBottom + m_fMinH * m_fDrawingScaleH);
                else JXKD = m_iInnerBottom;
            }
            m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cSettlementLineColor;
            if (ToCanvas)
            {
                m_pFun.MoveTo(m_iInnerLeft, JXKD);
                m_pFun.LineTo(m_pCanvas, m_iInnerRight, JXKD);
            }
            else m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height,m_pFun.GetDXFColor(m_pLineMapCfg.ThisCfg.m_cSettlementLineColor), m_iInnerLeft, JXKD, m_iInnerRight, JXKD);
        }
        /// <summary>
        /// Line type 0 draws a solid line; type 1 draws a dotted one. Other values draw nothing.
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
        /// Alternates 5 px drawn and 5 px skipped steps down the frame. For top 100 and bottom 120
        /// it draws 100–105 and 110–115 and then closes to 120.
        /// </summary>
        private void DrawingVDotLine(int X)
        {
            int i;
            bool Ok = true;
            m_pFun.MoveTo(X, m_iInnerTop);
            for (i = m_iInnerTop + 5; i < m_iInnerBottom + 1; i += 5)
                if (Ok)
                {
                    m_pFun.LineTo(m_pCanvas, X, i);
                    Ok = false;
                }
                else
                {
                    m_pFun.MoveTo(X, i);
                    Ok = true;
                }
            m_pFun.LineTo(m_pCanvas, X, m_iInnerBottom);

        }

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
        /// Horizontal counterpart of DrawingVDotLine, stepping 5 px from left to right.
        /// </summary>
        private void DrawingHDotLine(int Y)
        {
            int i;
            bool Ok = true;
            m_pFun.MoveTo(m_iInnerLeft, Y);
            for (i = m_iInnerLeft + 5; i < m_iInnerRight + 1; i += 5)
                if (Ok)
                {
                    m_pFun.LineTo(m_pCanvas, i, Y);
                    Ok = false;
                }
                else
                {
                    m_pFun.MoveTo(i, Y);
                    Ok = true;
                }
            m_pFun.LineTo(m_pCanvas, m_iInnerRight, Y);
        }
        /// <summary>
        /// Computes the unpanned frame from the margins and scales, then hands the scales back so
        /// the shared message object can update the map size.
        /// </summary>
        private void SetMapForm()
        {
            m_pCommonMessage.iCurrentMapType = 7;

            SetMapParameters();

            m_iMapInnerTop = (int)(m_pCommonMessage.fTopMargin + m_pLineMapCfg.ThisCfg.m_iOutLineWidth);
            // The height covers the settlement range plus one grid step, the same span the grid
            // loop draws.
            m_iMapInnerBottom = (int)(m_iMapInnerTop + m_fDrawingScaleH * (m_fMaxH - m_fMinH + m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever));

            m_iMapInnerLeft = (int)(m_pCommonMessage.fLeftMargin + m_pLineMapCfg.ThisCfg.m_iOutLineWidth);
            m_iMapInnerRight = (int)(m_iMapInnerLeft + m_fDrawingScaleD * m_fMaxD);

            m_pCommonMessage.fMapScale = m_fDrawingScaleD;
            m_pCommonMessage.fHScale = m_fDrawingScaleH;
            m_pFun.FromScaleSetSize(m_pCommonMessage);
        }
        /// <summary>
        /// Sets the four margins and value ranges in the shared message object from the font
        /// heights and the enabled note lines.
        /// </summary>
        private void SetMapParameters()
        {
            int ii;

            // ii counts the summary lines below the frame, plus one for the frame's own labels.
            // With every option on it reaches 7.
            ii = 1;
            if (m_pLineMapCfg.ThisCfg.m_bOutPutTimeScale || m_pLineMapCfg.ThisCfg.m_bOutPutHScale) ii++;
            if (m_pLineMapCfg.ThisCfg.m_bWriteTimesOnMap) ii++;
            if (m_pLineMapCfg.ThisCfg.m_bH) ii++;
            if (m_pLineMapCfg.ThisCfg.m_bMaxTimeH || m_pLineMapCfg.ThisCfg.m_bLastTimesH) ii++;
            if (m_pLineMapCfg.ThisCfg.m_bMaxHSpeed || m_pLineMapCfg.ThisCfg.m_bHSpeed) ii++;
            if (m_pLineMapCfg.ThisCfg.m_bMaxTimeHSpeed || m_pLineMapCfg.ThisCfg.m_bLastTimesHSpeed) ii++;

            m_pCommonMessage.fTopMargin = 2 * m_iNameFontHeight + m_iNoteFontHeight * 1.2 + m_pLineMapCfg.ThisCfg.m_iOutLineWidth;
            // Each note line takes 1.2 note heights, with one extra height. For a 12 px font, ii =
            // 3 and a 2 px outline: 48 + 7.2 + 2 = 57.2.
            m_pCommonMessage.fBottomMargin = m_iNoteFontHeight * (ii+1) + m_iNoteFontHeight * 0.2 * ii + m_pLineMapCfg.ThisCfg.m_iOutLineWidth;

            // Leaves room for 3.5 note heights plus the widest settlement label. The right margin
            // mirrors it for the labels on that side.
            m_pCommonMessage.fLeftMargin = m_iNoteFontHeight * 3.5 + m_pFun.TextSize(m_pCanvas, ( (int)m_fMaxH ).ToString(), 0) + m_pLineMapCfg.ThisCfg.m_iOutLineWidth;
            m_pCommonMessage.fRightMargin = m_pCommonMessage.fLeftMargin;

            m_pCommonMessage.fMaxMapWidth = m_fMaxD;
            m_pCommonMessage.fMaxMapHeight = m_fMaxD;

            m_pCommonMessage.fMaxH = m_fMaxH + m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever * 1.5;
            m_pCommonMessage.fMinH = m_fMinH;
        }
        /// <summary>
        /// Converts the configured paper size from millimetres to pixels, then has the helper
        /// derive both scales to fit. For example, 297 mm at 96 dpi is 1122 px.
        /// </summary>
        private void GetMapScale()
        {
            m_pCommonMessage.iMapWidth = (int)( m_fDpiX * m_pLineMapCfg.ThisCfg.m_iMapWidth / 25.4);
            m_pCommonMessage.iMapHeight = (int)(m_fDpiY * m_pLineMapCfg.ThisCfg.m_iMapHeight / 25.4);
            SetMapParameters();

            m_pFun.FromSizeSetScale(m_pCommonMessage, 0);
            m_pFun.FromSizeSetScale(m_pCommonMessage, 1);

            m_fDrawingScaleD = m_pCommonMessage.fMapScale;
            m_fDrawingScaleH = m_pCommonMessage.fHScale;

        }
        /// <summary>
        /// Finds the settlement range and the total chain length for the chosen periods and order.
        /// It then pads the minimum outward to a multiple of the grid step.
        /// </summary>
        private void GetMaxMinHD()
        {
            SettlementPoints pStart, p,tp;
            TTimesDate fTD, tTD;
            double dist;
            PointsDataDetail pDataDetail = new PointsDataDetail();

            m_fMinH = 9.9999999e+07;
            m_fMaxH = -9.9999999e+07;
            m_fMaxD = 0;

            m_comboBoxItem = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
            fTD = (TTimesDate)m_comboBoxItem.Value;
            m_comboBoxItem = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
            tTD = (TTimesDate)m_comboBoxItem.Value;

            pStart = OrderedSP.Next;
            tp = pStart;
            for (p = pStart; p != null; p = p.Next)
            {
                m_pFun.GetHOfTwoDay(p, pDataDetail, m_aCurrentBuilding.BuildingTimesDate, fTD, tTD, 0, 0, false, 0, 0, false, m_pLineMapCfg.ThisCfg.m_cPointType);
                if (Math.Abs(pDataDetail.ThisData.fTotalS) < 9.999999e+07)
                {
                    // Converts to display units before comparing, so the extents match the plotted
                    // values.
                    pDataDetail.ThisData.fTotalS = m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] * pDataDetail.ThisData.fTotalS;
                    if (pDataDetail.ThisData.fTotalS > m_fMaxH)
                        m_fMaxH = pDataDetail.ThisData.fTotalS;
                    if (pDataDetail.ThisData.fTotalS < m_fMinH)
                        m_fMinH = pDataDetail.ThisData.fTotalS;
                }

                // The length is summed for every point, including those without data, so x
                // positions stay tied to the real geometry.
                dist = Math.Sqrt((p.ThisData.x - tp.ThisData.x) * (p.ThisData.x - tp.ThisData.x) + (p.ThisData.y - tp.ThisData.y) * (p.ThisData.y - tp.ThisData.y));
                m_fMaxD += dist;
                tp = p;
            }

            // With no usable data at all, the range falls back to 0 through one grid step.
            if (Math.Abs(m_fMaxH) > 9.999998e+07) m_fMaxH = m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever;
            if (Math.Abs(m_fMinH) > 9.999998e+07) m_fMinH = 0;
            if (m_fMaxD < 0.001) m_fMaxD = 1;

            int ii;
            // A positive minimum drops one step below its multiple, and a zero or negative one
            // goes one step past its magnitude. With step 5: 12 gives 5, 3 gives 0, -7 gives -10,
            // 0 gives -5.
            if (m_fMinH > 0)
            {
                ii = (int)(m_fMinH / m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever);
                if (ii != 0) ii--;
                m_fMinH = ii * m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever;
            }
            else
            {
                ii = (int)(Math.Abs(m_fMinH) / m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever + 1.0);
                m_fMinH = -ii * m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever;
            }
        }
        /// <summary>
        /// Builds the axis unit captions and fetches the speed and tilt unit texts. Their
        /// conversion factors come back through the one-element array f.
        /// </summary>
        private void GetNoteUnit()
        {
            double[] f = new double[1];
            m_cHUnit = "沉降量(" + m_pFun.charUnit[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] + ")";
            m_cDUnit = "距离(" + m_pFun.charUnit[m_pLineMapCfg.ThisCfg.m_iMapNoteHUnit] + ")";
            m_fSpeedUnit = m_pFun.GetSpeedUnit(m_pLineMapCfg.ThisCfg.m_iSpeedUnit, m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit, f);
            m_fSpeedEcof = f[0];
            m_fTitlUnit = m_pFun.GetTitlUnit(m_pLineMapCfg.ThisCfg.m_iClinUnit, f);
            m_fTitlEcof = f[0];
        }
        /// <summary>
        /// Measures the height of "H" in the title font and in the note font. All layout spacing
        /// uses these two heights, and the note font stays selected afterwards.
        /// </summary>
        private void GetNoteHeight()
        {
            m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cNameFontName, m_pLineMapCfg.ThisCfg.m_iNameFontSize);
            m_iNameFontHeight =(int)Math.Abs(m_pFun.TextSize(m_pCanvas, "H", 1));
            m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cOtherFontName, m_pLineMapCfg.ThisCfg.m_iOtherFontSize);
            m_iNoteFontHeight = (int)Math.Abs(m_pFun.TextSize(m_pCanvas, "H", 1));
        }


        /// <summary>
        /// Builds OrderedSP from the text of the selected order entry. It returns false when the
        /// result is empty, so the paint stops before drawing.
        /// </summary>
        private bool GetSelectedPointsOrder()
        {
            OrderedSP = m_pFun.GetPointsOrderFromString(true, comboBox3.Text.Trim(), true, m_aCurrentBuilding, m_pLineMapCfg);
            m_iPointNums = m_pFun.SetPointsOrderID(OrderedSP, 13, m_pFun.GetBuildingsPointType(m_aCurrentBuilding));
            if (OrderedSP.Next == null) return false;
            else return true;
        }
        /// <summary>
        /// Builds a default order: from the reference map when automatic ordering is set, otherwise
        /// from the tree's marked points in tree order. It always returns true.
        /// </summary>
        private bool GetPointsOrder()
        {
            TDraftMapForm tmf;
            SettlementPoints tsp, q;
            double[] X = new double[1];
            double[] Y = new double[1];

            // The reference form is shown and refreshed before its MapOfBHeader list is read, and
            // it is disposed straight after.
            if (m_pLineMapCfg.ThisCfg.m_bLoadsLine)
            {
                tmf = new TDraftMapForm(m_pLineMapCfg);
                tmf.OrderedSP = null;
                tmf.CurrentProject = m_cCurrentProject;
                tmf.CurrentBuilding = m_aCurrentBuilding;
                tmf.Show();
                tmf.pictureBox1.Refresh();

                OrderedSP = m_pFun.GetPointsOrder(true, 0, 0, true, tmf.MapOfBHeader.Next, m_pLineMapCfg.ThisCfg.PointsID);
                m_pFun.SetPointsOrderID(OrderedSP, 13, m_pFun.GetBuildingsPointType(m_aCurrentBuilding));
                tmf.Dispose();
            }
            else
            {
                // Empty head node, so the tree fallback below runs.
                OrderedSP = new SettlementPoints(13, 0);
                OrderedSP.Next = null;
            }

            if (OrderedSP.Next == null)
            {
                q = OrderedSP;
                for (TreeNode t = m_pFun.GetTCBNode(m_pCommonMessage.CurrentBuildingNode, m_pCommonMessage.CurrentBuildingLayerNode).FirstNode; t != null; t = t.NextNode)
                {
                    tsp = (SettlementPoints)t.Tag;
                    if (tsp.ThisData.Checked == 7)
                    {
                        q.Next = new SettlementPoints(13, 0);
                        q = q.Next;
                        m_pFun.CopyBytesToBytes(tsp.ThisData.PointsName1, q.ThisData.PointsName1);
                        m_pFun.CopyBytesToBytes(tsp.ThisData.PointsName2, q.ThisData.PointsName2);
                        q.ThisData.x = tsp.ThisData.x;
                        q.ThisData.y = tsp.ThisData.y;
                        // Rotated buildings get their coordinates turned into the building frame,
                        // so distances match the plotted layout.
                        if (m_aCurrentBuilding.ThisData.HaveRotationAngleAndX0Y0)
                        {
                            X[0] = q.ThisData.x;
                            Y[0] = q.ThisData.y;
                            m_pFun.RotationTheCoords(X, Y, 1,m_aCurrentBuilding);
                            q.ThisData.x = X[0];
                            q.ThisData.y = Y[0];
                        }
                        q.ThisData.MeasureNumber = tsp.ThisData.MeasureNumber;
                        q.PNext = tsp.PNext;
                        q.ThisData.PointsID = tsp.ThisData.PointsID;
                        q.Next = null;
                    }
                }
                // Copies the first point to the end of the list.
                if (OrderedSP.Next == null) return true;
                tsp = OrderedSP.Next;
                q.Next = new SettlementPoints(13, 0);
                q = q.Next;
                m_pFun.CopyBytesToBytes(tsp.ThisData.PointsName1, q.ThisData.PointsName1);
                m_pFun.CopyBytesToBytes(tsp.ThisData.PointsName2, q.ThisData.PointsName2);
                q.ThisData.x = tsp.ThisData.x;
                q.ThisData.y = tsp.ThisData.y;
                q.ThisData.MeasureNumber = tsp.ThisData.MeasureNumber;
                q.PNext = tsp.PNext;
                q.ThisData.PointsID = tsp.ThisData.PointsID;
                q.Next = null;
            }

            // Walks to the last node while tsp trails one behind. If the last name equals the
            // first, the last node is dropped, so the appended copy and any such repeat are
            // removed.
            tsp = null;
            q = OrderedSP;
            for (; q.Next != null; q = q.Next)
            {
                tsp = q;
            }
            if (tsp != null)
                if (m_pFun.CompareBytes(q.ThisData.PointsName1, OrderedSP.Next.ThisData.PointsName1) == 0)
                {
                    tsp.Next = null;
                }
            return true;
        }

        /// <summary>
        /// Keeps "from" before "to" by resetting an invalid choice to the first period, stores the
        /// 1-based choice in the configuration, and forces a full redraw. Changes are ignored when
        /// TimesN is 2 or less or fewer than 2 points are ordered.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_aCurrentBuilding.BuildingTimesDate.ThisTD.TimesN <= 2) return;
            if (m_iPointNums < 2) return;

            // Setting SelectedIndex here runs this handler again with index 0, which passes the
            // check whenever "to" is at least 1.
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
        /// A "to" not after "from" jumps to the last period. Placed notes are cleared because their
        /// values belong to the old periods.
        /// </summary>
        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_aCurrentBuilding.BuildingTimesDate.ThisTD.TimesN <= 2) return;
            if (m_iPointNums < 2) return;

            if (comboBox2.SelectedIndex < comboBox1.SelectedIndex + 1) comboBox2.SelectedIndex = comboBox2.Items.Count - 1;
            m_pErrors = null;
            m_pGradient = null;
            m_bReset = true;
            pictureBox1.Invalidate();
        }

        /// <summary>
        /// The position is recorded for every button so dragging can measure movement from here.
        /// </summary>
        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            m_bMouseHaveDown = true;
            m_iMouseX = e.X;
            m_iMouseY = e.Y;

            if (!m_bHaveLoadedDate) return;
            if (e.Button != MouseButtons.Left) return;

            // A click only places a note while the matching mode is on and the last mouse move
            // caught a segment.
            if (m_bHaveGradientPoints && MarkGradient.Checked) AddaGradient();
            if (m_bHaveErrorPoints && MarkPointsError.Checked) AddaError();
        }
        /// <summary>
        /// Prepends a difference note at the caught position after the list head, creating the head
        /// on first use. Refresh repaints at once and clears the reversible frame.
        /// </summary>
        private void AddaError()
        {
            GandE t = new GandE();
            t.d = m_fCatchedD;
            t.h = m_fCatchedH;
            t.gh = m_pFun.MyFloatToStr00(m_fCatchedGH, 1, m_pLineMapCfg.ThisCfg.m_iMapNoteTDot);
            t.Next = null;
            if (m_pErrors == null)
            {
                m_pErrors = new GandE();
                m_pErrors.Next = null;
            }
            t.Next = m_pErrors.Next;
            m_pErrors.Next = t;
            pictureBox1.Refresh();
        }
        /// <summary>
        /// Same as AddaError, but the text uses the tilt factor, precision and unit.
        /// </summary>
        private void AddaGradient()
        {
            GandE t = new GandE();
            t.d = m_fCatchedD;
            t.h = m_fCatchedH;
            t.gh = m_pFun.MyFloatToStr00(m_fCatchedGH, m_fTitlEcof, m_pLineMapCfg.ThisCfg.m_iClinDot);
            t.gh += m_fTitlUnit;
            t.Next = null;
            if (m_pGradient == null)
            {
                m_pGradient = new GandE();
                m_pGradient.Next = null;
            }
            t.Next = m_pGradient.Next;
            m_pGradient.Next = t;
            pictureBox1.Refresh();
        }

        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            pictureBox1.Focus();
            // Pans only while no label was caught. Dragging from a name label is left for
            // reordering.
            if (e.Button == MouseButtons.Left && !m_bHaveCatchedSecondPoints && !m_bHaveCatchedFirstPoints)
            {
                // Moves under 2 px in both axes are ignored to avoid constant repaints.
                if (Math.Abs(e.X - m_iMouseX) < 2 && Math.Abs(e.Y - m_iMouseY) < 2) return;
                MouseDownAndDrag(1, e.X - m_iMouseX, e.Y - m_iMouseY, e.X, e.Y);
                m_iMouseX = e.X;
                m_iMouseY = e.Y;
            }
            else
            {
                // Hover: each enabled mode hit-tests the cursor, and the reference map is told the
                // segment under it.
                m_iMouseX = e.X;
                m_iMouseY = e.Y;
                if (SetPointsOrder.Checked) CatchPointsByName(e.X, e.Y);
                if (MarkGradient.Checked) CatchLineOfGradient(e.X, e.Y);
                if (MarkPointsError.Checked) CatchLineOfErrors(e.X, e.Y);
                if (m_cDraftMapForm != null) GetCurrentForDraftMap(e.X, e.Y);
            }
        }

        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            m_bMouseHaveDown = false;
            if (m_bHaveCatchedSecondPoints && m_bHaveCatchedFirstPoints)
            {
                m_bHaveCatchedFirstPoints = false;
                m_bHaveCatchedSecondPoints = false;
                // Both labels were caught, so the drop reorders the chain. m_bReset is set after
                // the call but still applies, because Invalidate only queues the paint.
                ChangePointsOrder();
                m_bReset = true;
            }
        }

        /// <summary>
        /// Zooms with the wheel delta as the step, keeping the point under the cursor fixed.
        /// </summary>
        private void pictureBox1_MouseWheel(object sender, MouseEventArgs e)
        {
            MouseDownAndDrag(2, 0, e.Delta, e.X, e.Y);
        }
        private void MouseDownAndDrag(int MoveOrZoom, int dx, int dy, int mousex, int mousey)
        {
            switch (MoveOrZoom)
            {
                case 1://mouse left,then move
                    // Subtracting the drag from the offsets moves the chart with the mouse. A 10
                    // px drag to the right lowers m_iDx by 10 and so raises every x by 10.
                    m_iDx -= dx;
                    m_iDy -= dy;
                    break;
                case 2://mouse wheel,then zoom in or zoom out
                    double tx, ty, temp;

                    // Chart position under the cursor, kept so the view can be shifted back under
                    // the cursor after scaling.
                    tx = (mousex - m_iInnerLeft) / m_fDrawingScaleD;
                    ty = (mousey - m_iInnerTop) / m_fDrawingScaleH;
                    // Past the maximum map size only shrinking is allowed, and below the minimum
                    // only growing.
                    if (m_pCommonMessage.iMapWidth > m_pFun.m_iMaxMapSize || m_pCommonMessage.iMapHeight > m_pFun.m_iMaxMapSize) dy = Math.Abs(dy);
                    else if (m_pCommonMessage.iMapWidth < m_pFun.m_iMinMapSize || m_pCommonMessage.iMapHeight < m_pFun.m_iMinMapSize) dy = -Math.Abs(dy);
                    temp = m_fDrawingScaleD;
                    // Each delta of 500 changes the scale by 100%. A delta of 120 gives 0.76 times
                    // the scale, and -120 gives 1.24 times, never going below m_fMinMapScale.
                    m_fDrawingScaleD = m_fDrawingScaleD - dy / 500.0 * m_fDrawingScaleD;
                    if (m_fDrawingScaleD < m_pFun.m_fMinMapScale) m_fDrawingScaleD = m_pFun.m_fMinMapScale;
                    temp = m_fDrawingScaleD / temp;
                    // Scaling H by the same ratio keeps the aspect of the profile.
                    m_fDrawingScaleH *= temp;

                    int x, y;
                    // Moves the pan offsets by the amount the held point would move, so it stays
                    // under the cursor.
                    x = (int)(m_iInnerLeft + tx * m_fDrawingScaleD);
                    y = (int)(m_iInnerTop + ty * m_fDrawingScaleH);
                    m_iDx += x - mousex;
                    m_iDy += y - mousey;
                    break;
            }
            // Zoom and pan keep the cached per-point values and statistics.
            m_bReset = false;
            pictureBox1.Invalidate();
        }
        /// <summary>
        /// Finds the profile segment near the cursor. It stores the cursor position in chart units
        /// and the absolute settlement difference of that segment, then moves the reversible
        /// preview frame to it or erases it.
        /// </summary>
        private void CatchLineOfErrors(int x, int y)
        {
            SettlementPoints pStart, p, tp;
            TTimesDate fTD, tTD;
            double dist, L;
            double V0 = 0;
            double Hnd;
            double kxx, bxx, jxx;
            int iDist, iOldOrderDist, Vx0, Vy0;
            string s;
            PointsDataDetail pDataDetail = new PointsDataDetail();

            m_bHaveErrorPoints = false;

            m_comboBoxItem = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
            fTD = (TTimesDate)m_comboBoxItem.Value;
            m_comboBoxItem = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
            tTD = (TTimesDate)m_comboBoxItem.Value;

            Vx0 = 0;
            Vy0 = 0;
            iDist = 0;
            iOldOrderDist = 0;
            L = 0;
            Hnd = 0;
            pStart = OrderedSP.Next;
            tp = pStart;
            // Same walk as the drawing code, so pixel positions match what is on screen.
            for (p = pStart; p != null; p = p.Next)
            {
                dist = (p.ThisData.x - tp.ThisData.x) * (p.ThisData.x - tp.ThisData.x) + (p.ThisData.y - tp.ThisData.y) * (p.ThisData.y - tp.ThisData.y);
                L += Math.Sqrt(dist);

                m_pFun.GetHOfTwoDay(p, pDataDetail, m_aCurrentBuilding.BuildingTimesDate, fTD, tTD, 0, 0, false, 0, 0, false, m_pLineMapCfg.ThisCfg.m_cPointType);
                if (Math.Abs(pDataDetail.ThisData.fTotalS) < 9.999999e+07)
                {
                    V0 = m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] * pDataDetail.ThisData.fTotalS;
                    iDist = (int)(L * m_fDrawingScaleD + m_iInnerLeft);
                    Vx0 = FromHGetPixelJ(V0);

                    // A point without data sets iDist and Vx0 to 0, so a segment counts only when
                    // the previous point had data.
                    if (iOldOrderDist != 0 && Vy0 != 0)
                    {
                        // Quick bounding test: within 2 px of the segment's x span, and within 60
                        // px of the rows of both ends.
                        if (x > iOldOrderDist - 2 && x < iDist + 2 || x < iOldOrderDist + 2 && x > iDist - 2)
                            if (y > Vy0 - 60 && y < Vx0 + 60 || y < Vy0 + 60 && y > Vx0 - 60)
                            {
                                // A segment with both ends in the same column is caught within 5
                                // px horizontally, avoiding a division by zero.
                                if (iDist == iOldOrderDist)
                                {
                                    if (Math.Abs(x - iOldOrderDist) < 5)
                                    {
                                        m_bHaveErrorPoints = true;
                                        m_fCatchedD = (x - m_iInnerLeft) / m_fDrawingScaleD;
                                        m_fCatchedH = FromPixelJGetH(y);
                                        m_fCatchedGH = Math.Abs(Hnd - V0);
                                        break;
                                    }
                                }
                                else if (Vx0 == Vy0)
                                {
                                    if (Math.Abs(y - Vy0) < 25)
                                    {
                                        m_bHaveErrorPoints = true;
                                        m_fCatchedD = (x - m_iInnerLeft) / m_fDrawingScaleD;
                                        m_fCatchedH = FromPixelJGetH(y);
                                        m_fCatchedGH = Math.Abs(Hnd - V0);
                                        break;
                                    }
                                }
                                else
                                {
                                    // −jxx equals the segment's pixel y at x, so the test accepts
                                    // a cursor within 25 px of the line. For (100,200) to
                                    // (200,100) at x = 150: kxx = 1, bxx = -300, jxx = -150, so y
                                    // = 160 passes.
                                    kxx = (double)(Vy0 - Vx0) / (double)(iDist - iOldOrderDist);
                                    bxx = (double)(-Vy0 - kxx * iOldOrderDist);
                                    jxx = kxx * x + bxx;
                                    if (Math.Abs(y + jxx) < 25)
                                    {
                                        m_bHaveErrorPoints = true;
                                        m_fCatchedD = (x - m_iInnerLeft) / m_fDrawingScaleD;
                                        m_fCatchedH = FromPixelJGetH(y);
                                        m_fCatchedGH = Math.Abs(Hnd - V0);
                                        break;
                                    }
                                }
                            }
                    }
                }
                else
                {
                    iDist = 0;
                    Vx0 = 0;
                }
                // The previous value and position carry forward for the next pair.
                Hnd = V0;
                iOldOrderDist = iDist;
                Vy0 = Vx0;

                tp = p;
            }
            if (m_bHaveErrorPoints)
            {
                // Erases the old frame by drawing it again; reversible lines cancel when drawn
                // twice.
                if (m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2 != 0)
                {
                    RV_MoveTo(m_iPerX1, m_iPerY1);
                    RV_LineTo(m_iPerX2, m_iPerY1);
                    RV_LineTo(m_iPerX2, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY1);
                }
                iDist = (int)(m_fCatchedD * m_fDrawingScaleD + m_iInnerLeft);
                Vx0 = FromHGetPixelJ(m_fCatchedH);
                s = m_pFun.MyFloatToStr00(m_fCatchedGH, 1, m_pLineMapCfg.ThisCfg.m_iMapNoteTDot);

                // A 30 by 10 px preview box starts 2 px right of the caught point.
                m_iPerX1 = iDist + 2;
                m_iPerX2 = m_iPerX1 + 30;
                m_iPerY1 = Vx0 - 5;
                m_iPerY2 = m_iPerY1 + 10;
                if (m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2 != 0)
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
                // No hit: erase any frame and zero the corners to record that none is drawn.
                if (m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2 != 0)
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
        /// Hit-tests the cursor against the name labels, each a box 30 px wide centred on its point
        /// and one note height tall on the label row. Without the button held, a hit records the
        /// first label. With it held, a hit on a different label records the drop target. The
        /// reversible frame follows the cursor or the hit label.
        /// </summary>
        private void CatchPointsByName(int x, int y)
        {
            SettlementPoints pStart, p, tp;
            double dist;
            double L;
            int xx1, yy1, xx2, yy2, xx3;
            bool Ok = false;

            // Only the flag for the current phase is cleared, so the first catch survives while
            // the button is held.
            if (m_bMouseHaveDown) m_bHaveCatchedSecondPoints = false;
            else m_bHaveCatchedFirstPoints = false;

            xx3 = 0;
            yy2 = 0;
            yy1 = 0;
            xx1 = 0;
            L = 0;
            pStart = OrderedSP.Next;
            tp = pStart;
            for (p = pStart; p != null; p = p.Next)
            {
                dist = Math.Sqrt((p.ThisData.x - tp.ThisData.x) * (p.ThisData.x - tp.ThisData.x) + (p.ThisData.y - tp.ThisData.y) * (p.ThisData.y - tp.ThisData.y));
                L += dist;

                // Same cumulative distance as the name labels drawn in DrawingGradientLine.
                xx1 = (int)(L * m_fDrawingScaleD + m_iInnerLeft);
                xx2 = 30;
                xx3 = xx1 - xx2 / 2;
                if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue) yy1 = (int)(m_iInnerTop - 1.5 * m_iNoteFontHeight);
                else yy1 = m_iInnerBottom + m_iNoteFontHeight / 2;
                xx1 = xx3 + xx2;
                yy2 = yy1 + m_iNoteFontHeight;
                if (x > xx3 && x < xx1 && y > yy1 && y < yy2)
                {
                    Ok = true;
                    if (m_bMouseHaveDown)
                    {
                        m_cSp2 = m_pFun.FromBytesToString(p.ThisData.PointsName1);
                        // Dropping onto the same label does not count.
                        if (m_cSp1 == m_cSp2) Ok = false;
                        else
                        {
                            m_bHaveCatchedSecondPoints = true;
                            RV_MoveTo(xx3, yy1);
                            // Marks the target with a thick green reversible frame at the screen
                            // point just set by RV_MoveTo.
                            Rectangle r1 = new Rectangle(m_p1.X, m_p1.Y, 30, m_iNoteFontHeight);
                            ControlPaint.DrawReversibleFrame(r1, Color.Green, FrameStyle.Thick);
                        }
		            }
		            else
		            {
			            m_cSp1 = m_pFun.FromBytesToString(p.ThisData.PointsName1);
			            m_bHaveCatchedFirstPoints = true;
		            }
                    break;
                }
                tp = p;
            }
            // While dragging, the frame follows the cursor along the label row once it strays more
            // than 5 px from the last box.
            if (m_bMouseHaveDown && (Math.Abs(m_iPerX1 - x) > 5 || Math.Abs(m_iPerY1 - y) > 5))
            {
                if (m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2 != 0)
                {
                    RV_MoveTo(m_iPerX1, m_iPerY1);
                    RV_LineTo(m_iPerX2, m_iPerY1);
                    RV_LineTo(m_iPerX2, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY1);
                }
                m_iPerX1 = x - 8;
                m_iPerX2 = x + 16;
                m_iPerY1 = yy1;
                m_iPerY2 = yy2;
                if (m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2 != 0)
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
                // Not dragging: frame the hit label, or erase the frame when nothing is hit.
                if (Ok)
                {
                    if (m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2 != 0)
                    {
                        RV_MoveTo(m_iPerX1, m_iPerY1);
                        RV_LineTo(m_iPerX2, m_iPerY1);
                        RV_LineTo(m_iPerX2, m_iPerY2);
                        RV_LineTo(m_iPerX1, m_iPerY2);
                        RV_LineTo(m_iPerX1, m_iPerY1);
                    }
                    m_iPerX1 = xx3;
                    m_iPerX2 = xx1;
                    m_iPerY1 = yy1;
                    m_iPerY2 = yy2;
                    if (m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2 != 0)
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
                    if (m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2 != 0)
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
        /// Like CatchLineOfErrors, but the caught value is the segment gradient. It is built from
        /// raw settlement times 1000 over the segment length, the same formula as the summary
        /// statistics.
        /// </summary>
        private void CatchLineOfGradient(int x, int y)
        {
            SettlementPoints pStart, p,tp;
            TTimesDate fTD, tTD;
            double dist,L,V0;
            double Hnd = 0;
            double Hdnd;
            double kxx,bxx,jxx;
            int iDist,iOldOrderDist,Vx0,Vy0;
            string s;
            PointsDataDetail pDataDetail = new PointsDataDetail();

            m_bHaveGradientPoints = false;

            m_comboBoxItem = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
            fTD = (TTimesDate)m_comboBoxItem.Value;
            m_comboBoxItem = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
            tTD = (TTimesDate)m_comboBoxItem.Value;

            Vx0 = 0;
            Vy0 = 0;
            iDist = 0;
            iOldOrderDist = 0;
            L=0;
            Hdnd = 0;
            pStart = OrderedSP.Next;
            tp = pStart;
            for (p = pStart; p != null; p = p.Next)
            {
                dist = (p.ThisData.x - tp.ThisData.x) * (p.ThisData.x - tp.ThisData.x) + (p.ThisData.y - tp.ThisData.y) * (p.ThisData.y - tp.ThisData.y);
                L += Math.Sqrt(dist);

                m_pFun.GetHOfTwoDay(p, pDataDetail, m_aCurrentBuilding.BuildingTimesDate, fTD, tTD, 0, 0, false, 0, 0, false, m_pLineMapCfg.ThisCfg.m_cPointType);
                if (Math.Abs(pDataDetail.ThisData.fTotalS) < 9.999999e+07)
                {
                    V0 = m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] * pDataDetail.ThisData.fTotalS;
                    // Raw settlement times 1000, independent of the display unit.
                    Hnd = 1000 * pDataDetail.ThisData.fTotalS;
                    iDist = (int)(L * m_fDrawingScaleD + m_iInnerLeft);
                    Vx0 = FromHGetPixelJ(V0);

                    if (iOldOrderDist != 0 && Vy0 != 0)
                    {
                        if (x > iOldOrderDist - 2 && x < iDist + 2 || x < iOldOrderDist + 2 && x > iDist - 2)
                            if (y > Vy0 - 60 && y < Vx0 + 60 || y < Vy0 + 60 && y > Vx0 - 60)
                            {
                                if (iDist == iOldOrderDist)
                                {
                                    if (Math.Abs(x - iOldOrderDist) < 5)
                                    {
                                        m_bHaveGradientPoints = true;
                                        m_fCatchedD = (x -m_iInnerLeft)/ m_fDrawingScaleD;
                                        m_fCatchedH = FromPixelJGetH(y);
                                        m_fCatchedGH = 0;
                                        // dist is the squared segment length here, so its root is
                                        // the length. For 0.010 and 0.025 over 10: 15/10 = 1.5.
                                        if (dist > 0.001) m_fCatchedGH = Math.Abs(Hdnd - Hnd) / Math.Sqrt(dist);
                                        break;
                                    }
                                }
                                else if (Vx0 == Vy0)
                                {
                                    if (Math.Abs(y - Vy0) < 25)
                                    {
                                        m_bHaveGradientPoints = true;
                                        m_fCatchedD = (x -m_iInnerLeft)/ m_fDrawingScaleD;
                                        m_fCatchedH = FromPixelJGetH(y);
                                        m_fCatchedGH = 0;
                                        if (dist > 0.001) m_fCatchedGH = Math.Abs(Hdnd - Hnd) / Math.Sqrt(dist);
                                        break;
                                    }
                                }
                                else
                                {
                                    kxx = (double)(Vy0 - Vx0) / (double)(iDist - iOldOrderDist);
                                    bxx = (double)(-Vy0 - kxx * iOldOrderDist);
                                    jxx = kxx * x + bxx;
                                    if (Math.Abs(y + jxx) < 25)
                                    {
                                        m_bHaveGradientPoints = true;
                                        m_fCatchedD = (x -m_iInnerLeft)/ m_fDrawingScaleD;
                                        m_fCatchedH = FromPixelJGetH(y);
                                        m_fCatchedGH = 0;
                                        if (dist > 0.001) m_fCatchedGH = Math.Abs(Hdnd - Hnd) / Math.Sqrt(dist);
                                        break;
                                    }
                                }
                            }
                    }
                }
                else
                {
                    iDist = 0;
                    Vx0 = 0;
                }
                // Hdnd keeps the previous point's value for the next pair.
                Hdnd = Hnd;
                iOldOrderDist = iDist;
                Vy0 = Vx0;

                tp = p;
            }
            if (m_bHaveGradientPoints)
            {
                if (m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2 != 0)
                {
                    RV_MoveTo(m_iPerX1, m_iPerY1);
                    RV_LineTo(m_iPerX2, m_iPerY1);
                    RV_LineTo(m_iPerX2, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY1);
                }
                iDist = (int)(m_fCatchedD * m_fDrawingScaleD + m_iInnerLeft);
                Vx0 = FromHGetPixelJ(m_fCatchedH);
                s = m_pFun.MyFloatToStr00(m_fCatchedGH, m_fTitlEcof, m_pLineMapCfg.ThisCfg.m_iClinDot);
                s += m_fTitlUnit;

                m_iPerX1 = iDist + 2;
                m_iPerX2 = m_iPerX1 + 30;
                m_iPerY1 = Vx0 - 5;
                m_iPerY2 = m_iPerY1 + 10;
                if (m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2 != 0)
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
                if (m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2 != 0)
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
        /// Moves the point named m_cSp1 to sit right after the one named m_cSp2, if both are in the
        /// chain. In closed-loop mode the trailing repeat of the first point is detached first and
        /// then rebuilt from the new first point.
        /// </summary>
        private void ChangePointsOrder()
        {
            SettlementPoints p;
            SettlementPoints pp = null;
            int ii;
            SettlementPoints qq=null;

	        // Dropping a label on itself changes nothing.
	        if (m_cSp1 == m_cSp2) return;

            ii = 0;
            // Counts name matches until both are found. If the walk runs off the end, p is null
            // and the move is cancelled.
            for (p = OrderedSP.Next; p != null; p = p.Next)
            {
                if (m_pFun.CompareBytes(p.ThisData.PointsName1, m_cSp2) == 0) ii++;
                if (m_pFun.CompareBytes(p.ThisData.PointsName1, m_cSp1) == 0) ii++;
                if (ii == 2)
                {
                    break;
                }
            }
            if (p == null) return;

            // Example with A B C D A′: dragging B onto D gives A C D B, and A′ becomes a fresh
            // copy of A appended at the end.
            if (m_pLineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
            {
                pp = OrderedSP;
                for (p = OrderedSP.Next; p.Next != null; p = p.Next)
                {
                    pp = p;
                }
                qq = pp.Next;
                pp.Next = null;
            }

            // Unlinks the moved node, starting from the head so the first real point can be moved
            // too.
            for (p = OrderedSP; p != null; p = p.Next)
            {
                if (m_pFun.CompareBytes(p.Next.ThisData.PointsName1, m_cSp1) == 0)
                {
                    pp = p.Next;
                    p.Next = pp.Next;
                    break;
                }
            }
            for (p = OrderedSP.Next; p != null; p = p.Next)
            {
                if (m_pFun.CompareBytes(p.ThisData.PointsName1, m_cSp2) == 0)
                {
                    pp.Next = p.Next;
                    p.Next = pp;
                    break;
                }
            }

            // Refills the detached tail node from the current first point, so the loop closes on
            // it again.
            if (m_pLineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
            {
                p = OrderedSP.Next;
                m_pFun.CopyBytesToBytes(p.ThisData.PointsName1,qq.ThisData.PointsName1);
                qq.ThisData.x = p.ThisData.x;
                qq.ThisData.y = p.ThisData.y;
                qq.PNext = p.PNext;
                qq.ThisData.MeasureNumber = p.ThisData.MeasureNumber;
                qq.ThisData.PointsID = p.ThisData.PointsID;
                qq.ThisData.PointsType = p.ThisData.PointsType;
                qq.ThisData.fData = p.ThisData.fData;
                qq.Next = null;

                p = OrderedSP.Next;
                for (; p.Next != null; p = p.Next) { }
                p.Next = qq;
            }

            // The reference map gets its own copy, so edits there do not alter this chain.
            if (m_cDraftMapForm != null) m_cDraftMapForm.OrderedSP = m_pFun.CopyOrderedSP(OrderedSP);
            m_pErrors = null;
            m_pGradient = null;
            pictureBox1.Invalidate();
        }
        /// <summary>
        /// Converts chart pixels to screen coordinates, because ControlPaint reversible drawing
        /// works on the screen, not on the control.
        /// </summary>
        private void RV_MoveTo(double x, double y)
        {
            m_p1 = m_pFun.RV_Point(x, y, pictureBox1.ClientRectangle);
            m_p1 = pictureBox1.PointToScreen(m_p1);
        }
        /// <summary>
        /// Draws a red reversible segment. Drawing the same path again erases it.
        /// </summary>
        private void RV_LineTo(double x, double y)
        {
            m_p2 = m_pFun.RV_Point(x, y, pictureBox1.ClientRectangle);
            m_p2 = pictureBox1.PointToScreen(m_p2);
            ControlPaint.DrawReversibleLine(m_p1, m_p2, Color.Red);
            m_p1 = m_p2;
        }

        /// <summary>
        /// Syncs the menu with the configuration. Manual reordering is disabled while automatic
        /// ordering is on.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            MarkDistance.Checked = m_pLineMapCfg.ThisCfg.m_bPartLine;
            SetPointsOrder.Enabled = !m_pLineMapCfg.ThisCfg.m_bLoadsLine;
        }

        /// <summary>
        /// Full reload, with the pan reset to the origin.
        /// </summary>
        private void MapRefresh_Click(object sender, EventArgs e)
        {
            m_bHaveLoadedDate = false;
            m_iDx = 0;
            m_iDy = 0;
            pictureBox1.Refresh();
        }
        /// <summary>
        /// Passes the current scales to the size dialog and adopts its values on OK; on cancel the
        /// view is kept.
        /// </summary>
        private void SetMapScale_Click(object sender, EventArgs e)
        {
            m_pCommonMessage.fMapScale = m_fDrawingScaleD;
            m_pCommonMessage.fHScale = m_fDrawingScaleH;
            m_pCommonMessage.fScaleParameterH = m_pFun.fScaleParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit];
            m_pCommonMessage.bLoadsLine = false;
            TAdjustMapSizeForm f = new TAdjustMapSizeForm(m_cMapName, "沉降量", 7, null, m_pCommonMessage, m_fDpiX, m_fDpiY);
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
        /// Creates the reference map once and reuses it, then starts the 200 ms poll that picks up
        /// its selections.
        /// </summary>
        private void DisplayMap_Click(object sender, EventArgs e)
        {
            if (m_cDraftMapForm == null)
            {
                m_cDraftMapForm = new TDraftMapForm(m_pLineMapCfg);
                m_cDraftMapForm.Text = "参考略图/选择测点序列:" + this.Text;
                m_cDraftMapForm.OrderedSP = m_pFun.CopyOrderedSP(OrderedSP);
                m_cDraftMapForm.CurrentProject = m_cCurrentProject;
                m_cDraftMapForm.CurrentBuilding = m_aCurrentBuilding;
            }
            m_cDraftMapForm.Show();

            timer1.Enabled = true;
        }
        /// <summary>
        /// The three mouse modes exclude each other, and this handler toggles its own.
        /// </summary>
        private void SetPointsOrder_Click(object sender, EventArgs e)
        {
            SetPointsOrder.Checked = !SetPointsOrder.Checked;
            MarkGradient.Checked = false;
            MarkPointsError.Checked = false;
        }
        /// <summary>
        /// Toggles distance labels in the stored configuration itself, so the choice persists.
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
        /// After OK, rebuilds the default order. It replaces the default entry when it is last in
        /// comboBox3, marks the data as unsaved and forces a reload.
        /// </summary>
        private void MapCfg_Click(object sender, EventArgs e)
        {
            TGradientMapCfg1Form f = new TGradientMapCfg1Form(m_pSysconfig, 13);
            f.Text = "绘图配置";
            if (f.ShowDialog() == DialogResult.OK)
            {
                GetPointsOrder();
                string s =  m_pFun.GetPointsOrderString(OrderedSP);
                if (comboBox3.Items[comboBox3.Items.Count - 1].ToString().Contains("默认:"))
                {
                    // Keeps comboBox3_SelectedIndexChanged from reloading while the item is
                    // swapped; the reload happens below.
                    m_bCanSelect = false;
                    comboBox3.Items.RemoveAt(comboBox3.Items.Count - 1);
                    ComboBoxItem c1 = new ComboBoxItem("默认:" + s, null);
                    comboBox3.Items.Add(c1);
                    comboBox3.SelectedIndex = m_aCurrentBuilding.ThisData.CurrentZKT;
                    m_bCanSelect = true;
                }

                m_cSTPjsData.bSTDataSaved = false;
                m_bHaveLoadedDate = false;
                pictureBox1.Refresh();
            }

            f.Dispose();
        }

        /// <summary>
        /// Polls the reference map: takes over an order picked there, and disposes the map once it
        /// reports closing.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (m_cDraftMapForm == null) return;
            if (m_cDraftMapForm.HaveSelectedAnOrder)
            {
                // A picked order is only accepted while automatic ordering is on; otherwise the
                // flag is cleared and the user is told.
                if (!m_pLineMapCfg.ThisCfg.m_bLoadsLine)
                {
                    m_cDraftMapForm.HaveSelectedAnOrder = false;
                    MessageBox.Show("自动排序:请在沉降展开图(1)绘图配置中选择[自动排列沉降点序列].");
                    return;
                }
                // The map's selected list is used directly, and the map's reference is cleared.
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
        /// Finds the segment under the cursor with the same geometry as the catch routines, but
        /// with a 2 px vertical margin, and sends the names of its end points to the reference map
        /// for highlighting. The map is refreshed on every mouse move.
        /// </summary>
        private void GetCurrentForDraftMap(int x, int y)
        {
            SettlementPoints pStart, p, tp;
            TTimesDate fTD, tTD;
            double dist, L, V0;
            double kxx, bxx, jxx;
            int iDist, iOldOrderDist, Vx0, Vy0;
            bool Ok;
            PointsDataDetail pDataDetail = new PointsDataDetail();

            Ok = false;

            m_comboBoxItem = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
            fTD = (TTimesDate)m_comboBoxItem.Value;
            m_comboBoxItem = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
            tTD = (TTimesDate)m_comboBoxItem.Value;

            Vx0 = 0;
            Vy0 = 0;
            iDist = 0;
            iOldOrderDist = 0;
            L = 0;
            pStart = OrderedSP.Next;
            tp = pStart;
            for (p = pStart; p != null; p = p.Next)
            {
                dist = m_pFun.SDistance(p,tp);
                L += dist;

                m_pFun.GetHOfTwoDay(p, pDataDetail, m_aCurrentBuilding.BuildingTimesDate, fTD, tTD, 0, 0, false, 0, 0, false, m_pLineMapCfg.ThisCfg.m_cPointType);
                if (Math.Abs(pDataDetail.ThisData.fTotalS) < 9.999999e+07)
                {
                    V0 = m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] * pDataDetail.ThisData.fTotalS;
                    iDist = (int)(L * m_fDrawingScaleD + m_iInnerLeft);
                    Vx0 = FromHGetPixelJ(V0);

                    if (x > iOldOrderDist - 2 && x < iDist + 2 || x < iOldOrderDist + 2 && x > iDist - 2)
                        if (y > Vy0 - 2 && y < Vx0 + 2 || y < Vy0 + 2 && y > Vx0 - 2)
                        {
                            if (iDist == iOldOrderDist)
                            {
                                if (Math.Abs(x - iOldOrderDist) < 5) Ok = true;
                            }
                            else if (Vx0 == Vy0)
                            {
                                if (Math.Abs(y - Vy0) < 25) Ok = true;
                            }
                            else
                            {
                                kxx = (double)(Vy0 - Vx0) / (double)(iDist - iOldOrderDist);
                                bxx = (double)(-Vy0 - kxx * iOldOrderDist);
                                jxx = kxx * x + bxx;
                                if (Math.Abs(y + jxx) < 25) Ok = true;
                            }
                        }
                }
                else
                {
                    iDist = 0;
                    Vx0 = 0;
                }
                // On a hit the loop stops with tp and p as the segment's two end points.
                if (Ok) break;
                iOldOrderDist = iDist;
                Vy0 = Vx0;

                tp = p;
            }
            if (Ok)
            {
                m_cDraftMapForm.cpName1 = m_pFun.FromBytesToString(tp.ThisData.PointsName1);
                m_cDraftMapForm.cpName2 = m_pFun.FromBytesToString(p.ThisData.PointsName1);
            }
            else
            {
                m_cDraftMapForm.cpName1 = "";
                m_cDraftMapForm.cpName2 = "";
            }
            m_cDraftMapForm.pictureBox1.Refresh();
        }

        /// <summary>
        /// Disposes the reference map, saves the order strings if they were edited, and copies the
        /// selected order index back from the working clone to the original object.
        /// </summary>
        private void ST_ZhanKai1Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_cDraftMapForm != null)
            {
                timer1.Enabled = false;
                m_cDraftMapForm.Dispose();
                m_cDraftMapForm = null;
            }
            if (m_bZKTCganged)
            {
                m_pFun.SaveZKTOrders(m_aCurrentBuilding, m_cBakTCB,m_cDelectedZKTString);
                m_cSTPjsData.bSTDataSaved = false;
            }
            if (m_cBakTCB != null) m_cBakTCB.ThisData.CurrentZKT = m_aCurrentBuilding.ThisData.CurrentZKT;
        }

        /// <summary>
        /// Renders the chart at full map size into a bitmap with the pan removed, then saves it in
        /// the format chosen by extension; PNG is the fallback. The finally block restores screen
        /// mode and pan and frees the bitmap, even if the save fails.
        /// </summary>
        private void PictureSaveToFile_Click(object sender, EventArgs e)
        {
            int tiDx = m_iDx;
            int tiDy = m_iDy;
            saveFileDialog1.DefaultExt = "png";
            saveFileDialog1.Filter = "BMP图形文件(*.bmp)|*.bmp|JPEG图形文件(*.jpeg)|*.jpeg|JPEG图形文件(*.jpg)|*.jpg|网络图形文件(*.png)|*.png";
            saveFileDialog1.Title = "保存图形文件";
            saveFileDialog1.FileName = m_cMapName + "_1";
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // One extra pixel each way so edge lines at the full width and height fit.
                m_Bitmap = m_pFun.GetABitmap(m_pCommonMessage.iMapWidth + 1, m_pCommonMessage.iMapHeight + 1);
                if (m_Bitmap == null) return;
                try
                {
                // Refresh paints at once, so the bitmap is complete when the switch below runs.
                m_iCanvasType = 1;
                m_iDx = 0;
                m_iDy = 0;
                pictureBox1.Refresh();

                string sExtension = Path.GetExtension(saveFileDialog1.FileName).ToLower();
                switch (sExtension)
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
                m_iDx = tiDx;
                m_iDy = tiDy;
                pictureBox1.Refresh();
                m_Bitmap.Dispose();
                m_Bitmap = null;
                }
            }
        }

        /// <summary>
        /// Draws the bitmap prepared by PrintPicture_Click at the margin origin, because
        /// OriginAtMargins is set.
        /// </summary>
        private void printDocument1_PrintPage(object sender, PrintPageEventArgs e)
        {
            e.Graphics.DrawImage(m_Bitmap, 0, 0, m_Bitmap.Width,m_Bitmap.Height);
        }
        /// <summary>
        /// Renders a bitmap the same way as saving, restores the screen view, then previews it for
        /// printing. The bitmap must stay alive until the preview closes, because PrintPage reads
        /// it.
        /// </summary>
        private void PrintPicture_Click(object sender, EventArgs e)
        {
            int tiDx = m_iDx;
            int tiDy = m_iDy;

            m_Bitmap = m_pFun.GetABitmap(m_pCommonMessage.iMapWidth + 1, m_pCommonMessage.iMapHeight + 1);
            if (m_Bitmap == null) return;
            m_iCanvasType = 1;
            m_iDx = 0;
            m_iDy = 0;
            pictureBox1.Refresh();

            m_iCanvasType = 0;
            m_iDx = tiDx;
            m_iDy = tiDy;
            pictureBox1.Refresh();

           PrintDocument aDoc = new PrintDocument();
            aDoc.PrintPage += new PrintPageEventHandler(printDocument1_PrintPage);
            aDoc.OriginAtMargins = true;
            aDoc.DocumentName = m_cMapName;
            m_pFun.SetPageMargins(aDoc,m_Bitmap);
            printPreviewDialog1.Document = aDoc;
            printPreviewDialog1.ShowDialog();
            m_Bitmap.Dispose();
            m_Bitmap = null;
            aDoc.Dispose();
        }

        /// <summary>
        /// Runs one paint in DXF mode to collect the drawing into a new DXF form, repaints the
        /// screen, which that pass left blank, then writes and frees the form.
        /// </summary>
        private void DXFR141_Click(object sender, EventArgs e)
        {
            int tiDx = m_iDx;
            int tiDy = m_iDy;            
            saveFileDialog1.DefaultExt = "dxf";
            saveFileDialog1.Filter = "AutoCAD数据交换文件(*.dxf)|*.dxf";
            saveFileDialog1.Title = "存成 dxf 格式图形文件";
            saveFileDialog1.FileName = m_cMapName + "_1";
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                m_DXFR14Form = new TDXFR14Form();
                m_iCanvasType = 3;
                m_iDx = 0;
                m_iDy = 0;
                // Unit scale and zero offset keep DXF coordinates equal to the chart pixels.
                m_DXFR14Form.AdjustScale = 1.0;
                m_DXFR14Form.fOffsetX = 0;
                m_DXFR14Form.fOffsetY = 0;
                pictureBox1.Refresh();

                m_iCanvasType = 0;
                m_iDx = tiDx;
                m_iDy = tiDy;
                pictureBox1.Refresh();
                m_DXFR14Form.SaveToDxfFile(saveFileDialog1.FileName);
                m_DXFR14Form.Dispose();
                m_DXFR14Form = null;
            }
        }

        /// <summary>
        /// Loads the line-map configuration that the paint path reads, then fills the order combo
        /// box.
        /// </summary>
        private void ST_ZhanKai1Form_Shown(object sender, EventArgs e)
        {
            // Stops only if the check fails and there is no working building or the form was
            // already closed. With fewer than two points it still loads the configuration.
            if (!TestCurrentNode() && (m_aCurrentBuilding == null || this.IsDisposed)) return;
            m_pLineMapCfg = m_pFun.GetALineMapCfg(m_pSysconfig, 13, 7);
            SetZKTCombox();
        }

        /// <summary>
        /// Builds the default order string and lets the helper insert it with the saved orders into
        /// comboBox3. With nothing selected the picture box stays disabled.
        /// </summary>
        private void SetZKTCombox()
        {
            GetPointsOrder();
            string s = m_pFun.GetPointsOrderString(OrderedSP);

            m_pFun.InsertZKTStrings(s, m_aCurrentBuilding, comboBox3);
            if (comboBox3.SelectedIndex < 0) pictureBox1.Enabled = false;
        }

        /// <summary>
        /// Opens the order editor with the full list of marked points. Automatic ordering is turned
        /// off just for that build, and the flag and the current chain are then restored.
        /// Afterwards the orders are marked for saving at close and comboBox3 is rebuilt.
        /// </summary>
        private void InputOrder_Click(object sender, EventArgs e)
        {
            TInputPointsOrderForm toF = new TInputPointsOrderForm(m_pLineMapCfg);
            toF.Text = InputOrder.Text + ":" + this.Text;
            SettlementPoints p = OrderedSP;
            bool xx = m_pLineMapCfg.ThisCfg.m_bLoadsLine;
            m_pLineMapCfg.ThisCfg.m_bLoadsLine = false;
            GetPointsOrder();
            toF.TotalOrderedSP = OrderedSP;
            m_pLineMapCfg.ThisCfg.m_bLoadsLine = xx;
            OrderedSP = p;
            toF.CurrentProject = m_cCurrentProject;
            toF.CurrentBuilding = m_aCurrentBuilding;
            toF.m_cDelectedZKTString = m_cDelectedZKTString;
            for (int i = 0; i < comboBox3.Items.Count; i++) toF.comboBox1.Items.Add(comboBox3.Items[i].ToString());
            toF.ShowDialog();
            m_bZKTCganged = true;
            SetZKTCombox();
            toF.Dispose();
        }

        /// <summary>
        /// Selecting an order stores its index on the working building and forces a full reload
        /// that rebuilds OrderedSP from the chosen text.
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
