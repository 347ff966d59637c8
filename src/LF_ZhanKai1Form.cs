/*
 * Draws an unrolled profile of crack-meter readings for the checked points of one building. The
 * horizontal axis is the cumulative distance between consecutive points of an ordered sequence;
 * the vertical axis is each point's change between two chosen periods; a grid, point names,
 * distance arrows and summary notes are added. pictureBox1_Paint is the only renderer:
 * m_iCanvasType sends its output to the screen, into m_Bitmap for saving or printing, or (with
 * ToCanvas false) to a DXF writer, and the export handlers set the type, call Refresh and set it
 * back. OrderedSP holds the sequence and the scale and pan fields place it. m_bReset chooses
 * between recomputing ranges, distances and totals and reusing the values cached on the points.
 * Mouse handlers pan, zoom around the cursor, drag point names to reorder, and drop gradient or
 * difference labels on hovered segments, showing XOR frames as hover feedback.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.IO;
using System.Drawing.Drawing2D;

namespace Settlement10x
{
    public partial class LF_ZhanKai1Form : Form
    {

        /// <summary>
        /// Pixel heights of a capital H in the title font and in the note font, measured again on
        /// every paint by GetNoteHeight; all margins, row spacings and label offsets are multiples
        /// of these.
        /// </summary>
        private int m_iNameFontHeight = 0;
        private int m_iNoteFontHeight = 0;
        /// <summary>
        /// Axis captions plus speed and tilt unit texts with their conversion coefficients, rebuilt
        /// on each paint by GetNoteUnit from the configured unit indices.
        /// </summary>
        private string m_cHUnit;
        private string m_cDUnit;
        private string m_fSpeedUnit;
        private double m_fSpeedEcof;
        private string m_fTitlUnit;
        private double m_fTitlEcof;
        /// <summary>
        /// True makes the next paint recompute value range, per-point distances and totals, and the
        /// summary extremes. It is cleared at the end of every paint, and pan and zoom set it false
        /// so they reuse the cached values stored on the points.
        /// </summary>
        private bool m_bReset = true;
        /// <summary>
        /// Value range in display units and total path length, set by GetMaxMinHD; m_fMinH is
        /// rounded down to a multiple of the value grid interval before use.
        /// </summary>
        private double m_fMaxH;
        private double m_fMaxD;
        private double m_fMinH;
        private int m_iFormHeight;
        private int m_iFormWidth;
        /// <summary>
        /// End-period index kept across a reload so the selection survives the combo being cleared
        /// and refilled; -1 means nothing is remembered yet.
        /// </summary>
        private int m_iToTimes = -1;
        /// <summary>
        /// Plot frame edges in picture box pixels after panning, i.e. the m_iMapInner* values minus
        /// m_iDx or m_iDy; drawing and all hit tests use these.
        /// </summary>
        private int m_iInnerTop;
        private int m_iInnerBottom;
        private int m_iInnerRight;
        private int m_iInnerLeft;
        /// <summary>
        /// Pan offsets subtracted from the frame edges. Dragging and wheel zoom change them, and
        /// exports set them to zero for the duration of the export pass.
        /// </summary>
        private int m_iDx = 0;
        private int m_iDy = 0;
        /// <summary>
        /// Pixels per value unit on the vertical axis; wheel zoom multiplies it by the same factor
        /// as m_fDrawingScaleD so the aspect ratio is kept.
        /// </summary>
        private double m_fDrawingScaleH;
        /// <summary>
        /// Unpanned plot frame computed by SetMapForm from margins, outline width, scales and
        /// ranges.
        /// </summary>
        private int m_iMapInnerLeft;
        private int m_iMapInnerTop;
        private int m_iMapInnerRight;
        private int m_iMapInnerBottom;
        /// <summary>
        /// Last mouse position; drag deltas are measured from it, and it is updated after every
        /// applied drag step.
        /// </summary>
        private int m_iMouseX;
        private int m_iMouseY;
        /// <summary>
        /// Names of the point being dragged and of the point it is dropped on; ChangePointsOrder
        /// moves the first so it follows the second.
        /// </summary>
        private string m_cSp1;
        private string m_cSp2;
        /// <summary>
        /// Project data holder; this form only clears its bSTDataSaved flag when settings or orders
        /// change, so it must be assigned before those handlers run.
        /// </summary>
        public TSettlementData m_cSTPjsData = null;
        private TFunctions m_pFun = new TFunctions();
        /// <summary>
        /// Head node of the sequence being drawn; the head carries no point and every walk starts
        /// at OrderedSP.Next.
        /// </summary>
        private SettlementPoints OrderedSP = null;
        /// <summary>
        /// Distance, value and gradient or difference found by the last hover hit test; a left
        /// click copies them into a new label through AddaGradient or AddaError.
        /// </summary>
        private double m_fCatchedD = 0;
        private double m_fCatchedH = 0;
        private double m_fCatchedGH = 0;
        /// <summary>
        /// Graphics of the current paint pass; during DXF export it is still used for text
        /// measurement.
        /// </summary>
        private Graphics m_pCanvas = null;
        /// <summary>
        /// m_cTCB is looked up again on every TestCurrentNode call, m_cBakTCB keeps the building
        /// first accepted, and m_aCurrentBuilding is a clone of it on which drawing and order edits
        /// work.
        /// </summary>
        private Building m_cTCB = null;
        private Building m_cBakTCB = null;
        /// <summary>
        /// Pixels per distance unit. Any value below 0.00001, such as the starting -1, makes the
        /// next paint derive it from the configured paper size.
        /// </summary>
        private double m_fDrawingScaleD = -1;
        /// <summary>
        /// Reorder state: the first flag is set while a point name is hovered with no button down,
        /// the second while dragging over a different name; both true at mouse up trigger the
        /// reorder, and the first blocks panning during the drag.
        /// </summary>
        private bool m_bHaveCatchedFirstPoints = false;
        private bool m_bHaveCatchedSecondPoints = false;
        /// <summary>
        /// Corners of the XOR hover frame now on screen. All four summing to zero means no frame is
        /// drawn; a frame is erased by drawing it again at the same corners.
        /// </summary>
        private int m_iPerX1 = 0;
        private int m_iPerX2 = 0;
        private int m_iPerY1 = 0;
        private int m_iPerY2 = 0;
        /// <summary>
        /// Open sketch-map window, if any; while it exists the timer polls it and mouse moves
        /// highlight the hovered segment in it.
        /// </summary>
        private TDraftMapForm m_cDraftMapForm = null;
        /// <summary>
        /// Screen-space pen position and line end used by RV_MoveTo and RV_LineTo.
        /// </summary>
        private Point m_p1 = Point.Empty;
        private Point m_p2 = Point.Empty;
        /// <summary>
        /// Tracks the left press between MouseDown and MouseUp; CatchPointsByName uses it to tell
        /// the first catch from the second.
        /// </summary>
        private bool m_bMouseHaveDown = false;
        /// <summary>
        /// Set by the hover hit tests when the cursor lies on a profile segment; clicks add a label
        /// only while it is true.
        /// </summary>
        private bool m_bHaveGradientPoints = false;
        /// <summary>
        /// Dummy-headed lists of placed gradient and difference labels, newest first. Null means
        /// none; they are cleared whenever periods or order change, since the stored values would
        /// no longer match.
        /// </summary>
        private LF_ZhanKai1Form.GandE m_pGradient = null;
        private bool m_bHaveErrorPoints = false;
        private LF_ZhanKai1Form.GandE m_pErrors = null;
        /// <summary>
        /// Paint target read by pictureBox1_Paint: 0 draws to the screen, 1 into m_Bitmap, 3 to the
        /// DXF writer.
        /// </summary>
        private int m_iCanvasType = 0;
        /// <summary>
        /// False makes the next paint refill the period combos, re-read the order from comboBox3
        /// and reset modes, labels, scale and caches.
        /// </summary>
        public bool m_bHaveLoadedDate = false;
        private SysConfig m_pSysconfig = null;
        private TLineMapCfg m_pLineMapCfg = null;
        private TDXFR14Form m_DXFR14Form = null;
        /// <summary>
        /// Off-screen image that exists only while saving or printing.
        /// </summary>
        private Bitmap m_Bitmap = null;
        private TCommonMessage m_pCommonMessage = null;

        private TTimesDate m_LastTD;
        /// <summary>
        /// Days between the two chosen periods, used as the divisor of the change speed.
        /// </summary>
        private int m_iZhTimesDays = 0;
        /// <summary>
        /// Summary extremes over adjacent valid point pairs; the matching string fields hold the
        /// two point names of the pair where each extreme occurs. All are filled by
        /// GetAutoNoteItems.
        /// </summary>
        private double m_fZhMaxGradient=0;
        private double m_fZhMinGradient=0;
        private double m_fZhMaxErrors=0;
        private double m_fZhMinErrors=0;
        private double m_fZhMaxSpeed=0;
        private double m_fZhMinSpeed=0;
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
        /// Count of checked points seen by the last TestCurrentNode; a different count forces a
        /// reload.
        /// </summary>
        private int m_iMCurrentPointNum = 0;
        /// <summary>
        /// Tree node that was selected when the building was last validated; comparing against it
        /// detects a new selection.
        /// </summary>
        private TreeNode m_cCurrentNode = null;
        private string m_cProjectName;
        private TSTProject m_cCurrentProject;
        private Building m_aCurrentBuilding;
        private ComboBoxItem m_comboBoxItem;
        /// <summary>
        /// Resolution of the current Graphics, read on every paint; it converts millimetres of
        /// paper to pixels and pixels back to scale ratios.
        /// </summary>
        private double m_fDpiX = 0;
        private double m_fDpiY = 0;
        /// <summary>
        /// Shared with the order input dialog and passed to SaveZKTOrders when the form closes.
        /// </summary>
        private ByteStrings512 m_cDelectedZKTString = null;

        public LF_ZhanKai1Form(TCommonMessage comg, string name)
        {
            InitializeComponent();
            // InitializeComponent wires no MouseWheel handler, so it is added here; the picture
            // box receives wheel events only while focused, which pictureBox1_MouseMove ensures.
            this.pictureBox1.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseWheel);
            m_pCommonMessage = comg;
            m_cProjectName = name;
            // The configuration comes from the project current at construction; nothing in this
            // class reassigns it later.
            m_pSysconfig = m_pCommonMessage.CurrentProject.Cfg;
            m_cDelectedZKTString = new ByteStrings512();
            // Loads the cursor from the embedded resource named CursorHand.cur, looked up relative
            // to this form's type.
            this.Cursor = new System.Windows.Forms.Cursor(this.GetType(), "CursorHand.cur");
            // Must run after InitializeComponent because it repositions the header controls
            // created there.
            AdjustNoteBoxDis();
        }
        /// <summary>
        /// Lays out the header row by passing each neighbouring pair, from label5 through
        /// comboBox3, to m_pFun.AdjustToRight in the order the controls appear on screen.
        /// </summary>
        private void AdjustNoteBoxDis()
        {
            m_pFun.AdjustToRight(label5, comboBox1);
            m_pFun.AdjustToRight(comboBox1, label2);
            m_pFun.AdjustToRight(label2, comboBox2);
            m_pFun.AdjustToRight(comboBox2, label3);
            m_pFun.AdjustToRight(label3, label1);
            m_pFun.AdjustToRight(label1, comboBox3);
        }
        private void SW_ZhanKai1Form_Paint(object sender, PaintEventArgs e)
        {
            // Form-level paint draws nothing; it only revalidates the selection, which may close
            // the form, and records this map type in the shared message.
            if (!TestCurrentNode()) return;
            m_pCommonMessage.iCurrentMapType = (int)MapTypeNum.LF_ZhanKai;
        }
        
        /// <summary>
        /// Returns true when the selected building can be drawn with at least two checked points.
        /// On a new tree selection it checks the building, clones it on first use and closes the
        /// form if the building differs from the first one accepted.
        /// </summary>
        private bool TestCurrentNode()
        {
            // Resolved again on every call so that a change of building or layer in the shared
            // message is noticed below.
            m_cTCB = m_pFun.GetTCB(m_pCommonMessage.CurrentBuilding, m_pCommonMessage.CurrentBuildingLayer);
            // The checks inside run only when the tree selection has moved; otherwise the existing
            // clone stays in use.
            if (m_cCurrentNode != m_pCommonMessage.CurrentNode)
            {
                m_cCurrentNode = m_pCommonMessage.CurrentNode;
                m_cCurrentProject = m_pCommonMessage.CurrentProject;
                if (m_cTCB == null) { Close(); return false; }
                // Only buildings with BuildingID 16 are drawn by this form; any other selection
                // closes it.
                if (m_cTCB.ThisData.BuildingID != 16) { Close(); return false; }
                if (m_cBakTCB == null)
                {
                    m_cBakTCB = m_cTCB;
                    // Works on a clone so that the ID change below and later order edits do not
                    // touch the shared building object.
                    m_aCurrentBuilding = m_cTCB.Clone();
                    // Without a second period record there is nothing to compare, so the form
                    // closes.
                    if (m_cTCB.BuildingTimesDate.Next == null) { this.Close(); return false; }
                    // Since BuildingID 16 passed above, this branch always runs: the clone gets ID
                    // 0 and the ONext list of the selected building.
                    if (m_cTCB.ThisData.BuildingID > 10) { m_aCurrentBuilding.ThisData.BuildingID = 0; m_aCurrentBuilding.ONext = m_pCommonMessage.CurrentBuilding.ONext; }
                    m_iMCurrentPointNum = 0;
                    m_bHaveLoadedDate = false;
                }
                else
                    if (m_cBakTCB != m_cTCB) { Close(); return false; }
            }
            // Counts points whose Checked value equals 7 in the clone; only those points take part
            // in the profile.
            int z = 0;
            for (SettlementPoints P = m_aCurrentBuilding.SNext; P != null; P = P.Next)
            {
                if (P.ThisData.Checked == 7) z++;
            }
            // Fewer than two points cannot form a segment. The message appears only when the count
            // drops from two or more, e.g. 3 to 1; later paints with 1 stay silent because
            // m_iMCurrentPointNum is already 1.
            if (z < 2)
            {
                if (m_iMCurrentPointNum >= 2) System.Windows.Forms.MessageBox.Show("选择的测点太少(小于2)。");
                m_iMCurrentPointNum = z;
                pictureBox1.Enabled = false;
                return false;
            }
            // A different count, e.g. 4 to 5 after another point was checked, forces a reload of
            // periods and order on the next paint.
            if (z != m_iMCurrentPointNum)
            {
                m_iMCurrentPointNum = z;
                m_bHaveLoadedDate = false;
            }
            pictureBox1.Enabled = true;
            return true;
        }

        /// <summary>
        /// Renders the whole map in a fixed order where each step uses fields set by the previous
        /// ones, for screen, bitmap or DXF output depending on m_iCanvasType.
        /// </summary>
        private void pictureBox1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            int z, H;
            bool ToCanvas;

            if (!TestCurrentNode()) return;
            Graphics g = e.Graphics;
            // For bitmap export the drawing goes into m_Bitmap instead of the control, so m_Bitmap
            // must exist before Refresh is called with type 1.
            if (m_iCanvasType == 1) g = Graphics.FromImage(m_Bitmap);
            g.SmoothingMode = SmoothingMode.HighQuality;
            m_pCommonMessage.iCurrentMapType = (int)MapTypeNum.LF_ZhanKai;
            m_pCanvas = g;

            // Taken from the actual target, so scales and ratio texts match the output device.
            m_fDpiX = g.DpiX;
            m_fDpiY = g.DpiY;

            // Reload block: runs after start-up, a refresh, a config change, a new order selection
            // or a change in the number of checked points.
            if (!m_bHaveLoadedDate)
            {
                // The end selection is saved before clearing and restored if the new list is long
                // enough; e.g. index 4 is kept when 6 items come back, but with only 3 items the
                // last one is chosen.
                m_iToTimes = comboBox2.SelectedIndex;
                comboBox1.Items.Clear();
                comboBox2.Items.Clear();

                m_pFun.AddTimesDatesToComboBox(m_aCurrentBuilding.BuildingTimesDate, comboBox1, comboBox2);
                if (m_iToTimes >= 0 && m_iToTimes < comboBox2.Items.Count) comboBox2.SelectedIndex = m_iToTimes;
                else comboBox2.SelectedIndex = (comboBox2.Items.Count - 1);
                // m_iFromTime is 1-based in the config; an out-of-range value such as 0, or 9 with
                // 6 items, becomes 1, which selects index 0. Setting SelectedIndex raises the
                // change handlers, which return early while TimesN <= 2 or fewer than two points
                // are numbered.
                if (m_pLineMapCfg.ThisCfg.m_iFromTime < 1 || m_pLineMapCfg.ThisCfg.m_iFromTime > comboBox1.Items.Count) m_pLineMapCfg.ThisCfg.m_iFromTime = 1;
                comboBox1.SelectedIndex = m_pLineMapCfg.ThisCfg.m_iFromTime - 1;

                // An empty order leaves m_bHaveLoadedDate false, so every later paint retries the
                // load and nothing is drawn in the meantime.
                if (!GetSelectedPointsOrder()) { return; }
                m_bHaveLoadedDate = true;

                // Modes and placed labels are reset because they refer to the previous order or
                // periods; MarkDistance follows the saved m_bPartLine option.
                SetPointsOrder.Checked = false;
                MarkGradient.Checked = false;
                MarkPointsError.Checked = false;
                MarkDistance.Checked = m_pLineMapCfg.ThisCfg.m_bPartLine;
                m_pErrors = null;
                m_pGradient = null;
                DisplayMap.Checked = false;

                // reset
                m_fDrawingScaleD = -1;
                // Makes the next steps derive the scale from paper size again and recompute all
                // ranges and caches.
                m_bReset = true;
            }

            ToCanvas = true;

            // z and H are only written here; case 3 sends geometry to the DXF writer while
            // m_pCanvas stays available for text measurement.
            switch (m_iCanvasType)
            {
                case 0:
                    m_pCanvas = g;
                    z = pictureBox1.Width;
                    H = pictureBox1.Height;
                    break;
                case 1:
                    z = m_Bitmap.Width;
                    H = m_Bitmap.Height;
                    break;
                case 2:
                    break;
                case 3:
                    z = this.Width;
                    H = this.Height;
                    ToCanvas = false;
                    break;
            }

            m_pCanvas.Clear(Color.White);

            // Font heights feed the margins, ranges feed the scale, and scale plus ranges feed
            // SetMapForm, so these calls must keep this order.
            GetNoteHeight();
            GetNoteUnit();
            if (m_bReset) GetMaxMinHD();
            // Also true after MapRefresh or a reload, since both set m_fDrawingScaleD to -1.
            if (m_fDrawingScaleD < 0.00001) GetMapScale();

            SetMapForm();

            // Pan is applied after SetMapForm so the frame moves while margins stay fixed;
            // dragging right by 10 px lowers m_iDx by 10 and moves both horizontal edges 10 px
            // right.
            m_iInnerLeft = m_iMapInnerLeft - m_iDx;
            m_iInnerRight = m_iMapInnerRight - m_iDx;
            m_iInnerTop = m_iMapInnerTop - m_iDy;
            m_iInnerBottom = m_iMapInnerBottom - m_iDy;
            // Grid and frame first, then profile, placed labels and notes on top;
            // DrawingGradientLine also refreshes the distance and total cached on each point while
            // m_bReset is true.
            DrawingMapLineAndGrid(ToCanvas);
            DrawingGradientLine(ToCanvas);
            DrawingGradientNote(ToCanvas);
            DrawingErrorNote(ToCanvas);
            DrawingAutoNote(ToCanvas);

            // Cleared only after every drawing step of this pass has seen the reset.
            m_bReset = false;
        }

        /// <summary>
        /// Writes the title and the summary note rows under the plot; each row is built only when
        /// its options are set and adds one row height when written.
        /// </summary>
        private void DrawingAutoNote(bool ToCanvas)
        {
            m_comboBoxItem = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
            TTimesDate FirstTD = (TTimesDate)m_comboBoxItem.Value;
            m_comboBoxItem = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
            TTimesDate LastTD = (TTimesDate)m_comboBoxItem.Value;

            // Extremes are recomputed only on a reset; pan and zoom reuse the values from the last
            // reset.
            if (m_bReset) GetAutoNoteItems();

            double x, y, H;
            string str, dateString1, dateString2, daysString;
            if (m_pLineMapCfg.ThisCfg.m_bMapName)
            {
                GetGradientMapName();
                m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cNameFontName, m_pLineMapCfg.ThisCfg.m_iNameFontSize);
                m_pFun.m_fontSize = m_pCanvas.MeasureString(m_cMapName, m_pFun.m_font);
                // Centred on the full map width rather than on the plot frame; e.g. width 1000 and
                // text width 200 give x = 400 before the pan offset.
                x = m_pCommonMessage.iMapWidth / 2 - m_pFun.m_fontSize.Width / 2 - m_iDx;
                y = ((double)m_iNameFontHeight) * 0.7 - m_iDy;
                if (ToCanvas) m_pFun.TextOutA(m_pCanvas, x, y, m_cMapName);
                else this.m_DXFR14Form.TextToDxf(x, this.Height - y, 12, m_cMapName);
            }
            m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cOtherFontName, m_pLineMapCfg.ThisCfg.m_iOtherFontSize);
            // Notes start below the frame. With m_bMeanLoadsValue the distance ticks and unit
            // caption occupy the rows under the frame, so the first note row moves one font height
            // further down than in the other layout, where point names sit there.
            x = m_iInnerLeft;
            if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue) y = m_iInnerBottom + m_iNoteFontHeight * 2.8;
            else y = m_iInnerBottom + m_iNoteFontHeight * 1.8;
            // Row pitch of 1.2 font heights; every written row advances y by this amount.
            H = m_iNoteFontHeight * 1.2;

            // Ratio texts: 1000 × dpi / 25.4 / pixels-per-unit, rounded; at 96 dpi and
            // m_fDrawingScaleD 0.5 this gives 3779.5 / 0.5 → 1:7559. This row is only built for
            // the screen and bitmap, so DXF output gets no scale row and skips its space.
            str = "";
            if (ToCanvas)
                if (m_pLineMapCfg.ThisCfg.m_bOutPutTimeScale && m_pLineMapCfg.ThisCfg.m_bOutPutHScale)
                    str = ("距离比例 1:" + ((int)(1000 * m_fDpiX / 25.4 / m_fDrawingScaleD + 0.5)).ToString() + ";   裂缝宽度比例 1:" + (m_fDpiY / 25.4 * m_pFun.fScaleParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] / m_fDrawingScaleH).ToString("f1"));
                else if (m_pLineMapCfg.ThisCfg.m_bOutPutTimeScale)
                    str = ("距离比例 1:" + ((int)(1000 * m_fDpiX / 25.4 / m_fDrawingScaleD + 0.5)).ToString());
                else if (m_pLineMapCfg.ThisCfg.m_bOutPutHScale)
                    str = "裂缝宽度比例 1:" + (m_fDpiY / 25.4 * m_pFun.fScaleParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] / m_fDrawingScaleH).ToString("f1");

            // An empty string fails this length test, so disabled rows take no vertical space.
            if (str.Length > 8)
            {
                if (ToCanvas) m_pFun.TextOutA(m_pCanvas, x, y, str);
                y += H;
            }

            str = "";
            daysString = m_pFun.GetDaysString(m_iZhTimesDays);
            // One flag, true if ShowHourAndMin holds for either period, is passed for both dates
            // so they are formatted alike.
            dateString1 = m_pFun.GetDateString(m_pFun.ShowHourAndMin(FirstTD.ThisTD.cHour, FirstTD.ThisTD.cMinute) || m_pFun.ShowHourAndMin(LastTD.ThisTD.cHour, LastTD.ThisTD.cMinute), FirstTD);
            dateString2 = m_pFun.GetDateString(m_pFun.ShowHourAndMin(FirstTD.ThisTD.cHour, FirstTD.ThisTD.cMinute) || m_pFun.ShowHourAndMin(LastTD.ThisTD.cHour, LastTD.ThisTD.cMinute), LastTD);
            // The period total comes from the head record of the building's period list minus one,
            // not from the two chosen periods.
            if (m_pLineMapCfg.ThisCfg.m_bWriteTimesOnMap && m_pLineMapCfg.ThisCfg.m_bH)
                str = "裂缝变化监测从" + dateString1 + "(第" + (FirstTD.ThisTD.TimesN.ToString()) + "期)到" + dateString2 + "(第" + (LastTD.ThisTD.TimesN.ToString()) + "期),累计" + (m_aCurrentBuilding.BuildingTimesDate.ThisTD.TimesN - 1).ToString() + "期,历时" + daysString + ".";
            else if (m_pLineMapCfg.ThisCfg.m_bWriteTimesOnMap)
                str = "裂缝变化监测从" + dateString1 + "(第" + (FirstTD.ThisTD.TimesN.ToString()) + "期)到" + dateString2 + "(第" + (LastTD.ThisTD.TimesN.ToString()) + "期),累计" + (m_aCurrentBuilding.BuildingTimesDate.ThisTD.TimesN - 1).ToString() + "期.";
            else if (m_pLineMapCfg.ThisCfg.m_bH)
                str = "裂缝变化监测历时" + daysString + ".";
            if (str.Length > 8)
            {
                if (ToCanvas) m_pFun.TextOutA(m_pCanvas, x, y, str);
                else this.m_DXFR14Form.TextToDxf(x, this.Height - y, 8, str);
                y += H;
            }

            str = "";
            // Tilt extremes are scaled by the tilt unit coefficient and shown with the configured
            // tilt decimals and unit text.
            dateString1 = m_pFun.MyFloatToStr00(m_fZhMaxGradient, m_fTitlEcof, m_pLineMapCfg.ThisCfg.m_iClinDot);
            dateString2 = m_pFun.MyFloatToStr00(m_fZhMinGradient, m_fTitlEcof, m_pLineMapCfg.ThisCfg.m_iClinDot);
            if (m_pLineMapCfg.ThisCfg.m_bMaxTimeH && m_pLineMapCfg.ThisCfg.m_bLastTimesH) 
                str = "累计斜率:最大" + dateString1 + m_fTitlUnit + "(" + m_cZhMaxGradient1 + "," + m_cZhMaxGradient2 + "),最小" + dateString2 + m_fTitlUnit + "(" + m_cZhMinGradient1 + "," + m_cZhMinGradient2 + ").";
            else if (m_pLineMapCfg.ThisCfg.m_bMaxTimeH)
                str = "最大累计斜率" + dateString1 + m_fTitlUnit + "(" + m_cZhMaxGradient1 + "," + m_cZhMaxGradient2 + ").";
            else if (m_pLineMapCfg.ThisCfg.m_bLastTimesH)
                str = "最小累计斜率" + dateString2 + m_fTitlUnit + "(" + m_cZhMinGradient1 + "," + m_cZhMinGradient2 + ").";
            if (str.Length > 8)
            {
                if (ToCanvas) m_pFun.TextOutA(m_pCanvas, x, y, str);
                else this.m_DXFR14Form.TextToDxf(x, this.Height - y, 8, str);
                y += H;
            }

            str = "";
            // Differences use coefficient 1 because GetAutoNoteItems already holds them in the
            // display unit of the value axis.
            dateString1 = m_pFun.MyFloatToStr00(m_fZhMaxErrors, 1, m_pLineMapCfg.ThisCfg.m_iMapNoteTDot);
            dateString2 = m_pFun.MyFloatToStr00(m_fZhMinErrors, 1, m_pLineMapCfg.ThisCfg.m_iMapNoteTDot);
            if (m_pLineMapCfg.ThisCfg.m_bHSpeed && m_pLineMapCfg.ThisCfg.m_bMaxHSpeed) 
                str = "累计裂缝宽度差:最大" + dateString1 + m_pFun.charUnit[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] + "(" + m_cZhMaxErrors1 + "," + m_cZhMaxErrors2 + "),最小" + dateString2 + m_pFun.charUnit[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] + "(" + m_cZhMinErrors1 + "," + m_cZhMinErrors2 + ").";
            else if (m_pLineMapCfg.ThisCfg.m_bHSpeed)
                str = "最大累计裂缝宽度差:" +  dateString1 + m_pFun.charUnit[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] + "(" + m_cZhMaxErrors1 + "," + m_cZhMaxErrors2 + ").";
            else if (m_pLineMapCfg.ThisCfg.m_bMaxHSpeed)
                str = "最小累计裂缝宽度差:" + dateString2 + m_pFun.charUnit[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] + "(" + m_cZhMinErrors1 + "," + m_cZhMinErrors2 + ").";
            if (str.Length > 8)
            {
                if (ToCanvas) m_pFun.TextOutA(m_pCanvas, x, y, str);
                else this.m_DXFR14Form.TextToDxf(x, this.Height - y, 8, str);
                y += H;
            }

            str = "";
            // Speeds are scaled by the speed unit coefficient obtained in GetNoteUnit.
            dateString1 = m_pFun.MyFloatToStr00(m_fZhMaxSpeed, m_fSpeedEcof, m_pLineMapCfg.ThisCfg.m_iSpeedDot);
            dateString2 = m_pFun.MyFloatToStr00(m_fZhMinSpeed, m_fSpeedEcof, m_pLineMapCfg.ThisCfg.m_iSpeedDot);

            if (m_pLineMapCfg.ThisCfg.m_bMaxTimeHSpeed && m_pLineMapCfg.ThisCfg.m_bLastTimesHSpeed) 
                str = "累计裂缝宽度差变化速度:最大" + dateString1 + m_fSpeedUnit + "(" + m_cZhMaxSpeed1 + "," + m_cZhMaxSpeed2 + "),最小" + dateString2 + m_fSpeedUnit + "(" + m_cZhMinSpeed1 + "," + m_cZhMinSpeed2 + ").";
            else if (m_pLineMapCfg.ThisCfg.m_bMaxTimeHSpeed)
                str = "最大累计裂缝宽度差变化速度:" + dateString1 + m_fSpeedUnit + "(" + m_cZhMaxSpeed1 + "," + m_cZhMaxSpeed2 + ").";
            else if (m_pLineMapCfg.ThisCfg.m_bLastTimesHSpeed)
                str = "最小累计裂缝宽度差变化速度:" +  dateString2 + m_fSpeedUnit + "(" + m_cZhMinSpeed1 + "," + m_cZhMinSpeed2 + ").";
            if (str.Length > 8)
            {
                if (ToCanvas) m_pFun.TextOutA(m_pCanvas, x, y, str);
                else this.m_DXFR14Form.TextToDxf(x, this.Height - y, 8, str);
                y += H;
            }

        }
        /// <summary>
        /// Builds m_cMapName from project, building and layer names and the configured title
        /// according to m_iMapNameType 0 to 5 (with or without project name, with or without
        /// brackets), then appends both period numbers in parentheses.
        /// </summary>
        private void GetGradientMapName()
        {
            string cTitlName;
            // For the BuildingID 16 that TestCurrentNode accepts, the second form is used:
            // building name, a dash and the layer name.
            if (m_cTCB.ThisData.BuildingID < 10) cTitlName = m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuilding.ThisData.BuildingName) + "-沉降";
            else cTitlName = m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuilding.ThisData.BuildingName) + "-" + m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuildingLayer.ThisData.BuildingName);

            TTimesDate FirstTD;
            TTimesDate LastTD;
            m_comboBoxItem = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
            FirstTD = (TTimesDate)m_comboBoxItem.Value;
            m_comboBoxItem = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
            LastTD = (TTimesDate)m_comboBoxItem.Value;
            switch (m_pLineMapCfg.ThisCfg.m_iMapNameType)
            {
                case 0:
                    m_cMapName = m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "-" + cTitlName + "-" + m_pFun.FromBytesToString(m_pLineMapCfg.ThisCfg.m_cMapName);
                    break;
                case 1:
                    m_cMapName = "[" + m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "]-[" + cTitlName + "]-" + m_pFun.FromBytesToString(m_pLineMapCfg.ThisCfg.m_cMapName);
                    break;
                case 2:
                    m_cMapName = cTitlName + "-" + m_pFun.FromBytesToString(m_pLineMapCfg.ThisCfg.m_cMapName);
                    break;
                case 3:
                    m_cMapName = "[" + cTitlName + "]-" + m_pFun.FromBytesToString(m_pLineMapCfg.ThisCfg.m_cMapName);
                    break;
                case 4:
                    m_cMapName = m_pFun.FromBytesToString(m_pLineMapCfg.ThisCfg.m_cMapName) ;
                    break;
                case 5:
                    m_cMapName = "[" + m_pFun.FromBytesToString(m_pLineMapCfg.ThisCfg.m_cMapName) + "]";
                    break;
            }
            m_cMapName = m_cMapName + "(" + FirstTD.ThisTD.TimesN.ToString() + "-" + LastTD.ThisTD.TimesN.ToString() + "期)";
        }
        /// <summary>
        /// Walks adjacent point pairs and records, for pairs where both ends have valid totals, the
        /// largest and smallest gradient, difference and change speed along with the names of the
        /// pair.
        /// </summary>
        private void GetAutoNoteItems()
        {
            SettlementPoints P, bP;
            TTimesDate FirstTD;
            TTimesDate LastTD;
            double cD, D;
            double ch = 0;
            double gradientStandard, ff;
            int foundmaybe, foundtrue;
            PointsDataDetail cpdd = new PointsDataDetail();

            // Opposite extreme start values, so the first compared pair sets both maximum and
            // minimum. If no valid adjacent pair exists, the values stay at these starts and the
            // name strings keep whatever they held before.
            m_fZhMaxGradient = -9.9999999e+07;
            m_fZhMinGradient = 9.9999999e+07;
            m_fZhMaxErrors = -9.9999999e+07;
            m_fZhMinErrors = 9.9999999e+07;
            m_fZhMaxSpeed = -9.9999999e+07;
            m_fZhMinSpeed = 9.9999999e+07;

            m_comboBoxItem = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
            FirstTD = (TTimesDate)m_comboBoxItem.Value;
            m_comboBoxItem = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
            LastTD = (TTimesDate)m_comboBoxItem.Value;
            m_LastTD = LastTD;
            // Day span between the two chosen periods including hour and minute, used below as the
            // speed divisor.
            m_iZhTimesDays = m_pFun.TwoDays(true, (int)LastTD.ThisTD.Year, (int)LastTD.ThisTD.Month, (int)LastTD.ThisTD.Day, (int)LastTD.ThisTD.cHour, (int)LastTD.ThisTD.cMinute, (int)FirstTD.ThisTD.Year, (int)FirstTD.ThisTD.Month, (int)FirstTD.ThisTD.Day, (int)FirstTD.ThisTD.cHour, (int)FirstTD.ThisTD.cMinute);

            foundmaybe = foundtrue = 0;
            D = 0;
            gradientStandard = 0;
            bP = null;
            // bP starts equal to P, so the first step adds zero distance and the first point has
            // nothing to compare with.
            for (P = OrderedSP.Next, bP = P; P != null; P = P.Next)
            {
                // Squared plan distance between this point and the previous one; its root is the
                // segment length used for the gradient.
                cD = (P.ThisData.x - bP.ThisData.x) * (P.ThisData.x - bP.ThisData.x) + (P.ThisData.y - bP.ThisData.y) * (P.ThisData.y - bP.ThisData.y);
                D += Math.Sqrt(cD);
                m_pFun.GetHOfTwoDay(P, cpdd, m_aCurrentBuilding.BuildingTimesDate, FirstTD, LastTD, 0, 0, false, 0, 0, false, m_pLineMapCfg.ThisCfg.m_cPointType);
                // Totals of this magnitude or more are treated as unusable: the point is not
                // plotted and breaks comparison for the pairs on both sides.
                if (Math.Abs(cpdd.ThisData.fTotalS) < 9.999999e+07)
                {
                    // Adds the point's fData offset, then converts to the display unit; ch is the
                    // value plotted for this point.
                    cpdd.ThisData.fTotalS += P.ThisData.fData;
                    ch = m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] * cpdd.ThisData.fTotalS / 1000;
                    foundtrue = 1;
                    // A pair is compared only when the previous point was valid too, so foundmaybe
                    // carries that point's validity into this step.
                    if (foundmaybe != 0)
                    {
                        ff = 0;
                        // Gradient: 1000 × |Δvalue| / unit factor / length. E.g. values 0.20 and
                        // 0.50 with unit factor 1 and points 2 apart give 1000 × 0.30 / 2 = 150;
                        // coincident points leave 0.
                        if (cD > 0.001)
                            ff = 1000 * Math.Abs(gradientStandard - ch) / m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] / Math.Sqrt(cD);
                        if (ff > m_fZhMaxGradient)
                        {
                            m_cZhMaxGradient1 = m_pFun.FromBytesToString(bP.ThisData.PointsName1);
                            m_cZhMaxGradient2 = m_pFun.FromBytesToString(P.ThisData.PointsName1);
                            m_fZhMaxGradient = ff;
                        }
                        if (ff < m_fZhMinGradient)
                        {
                            m_cZhMinGradient1 = m_pFun.FromBytesToString(bP.ThisData.PointsName1);
                            m_cZhMinGradient2 = m_pFun.FromBytesToString(P.ThisData.PointsName1);
                            m_fZhMinGradient = ff;
                        }
                        ff = Math.Abs(gradientStandard - ch);
                        if (ff > m_fZhMaxErrors)
                        {
                            m_cZhMaxErrors1 = m_pFun.FromBytesToString(bP.ThisData.PointsName1);
                            m_cZhMaxErrors2 = m_pFun.FromBytesToString(P.ThisData.PointsName1);
                            m_fZhMaxErrors = ff;
                        }
                        if (ff < m_fZhMinErrors)
                        {
                            m_cZhMinErrors1 = m_pFun.FromBytesToString(bP.ThisData.PointsName1);
                            m_cZhMinErrors2 = m_pFun.FromBytesToString(P.ThisData.PointsName1);
                            m_fZhMinErrors = ff;
                        }
                        // A zero or negative span shows the message for every compared pair and
                        // stores -99.99, which then becomes the minimum speed.
                        if (m_iZhTimesDays <= 0)
                        {
                            System.Windows.Forms.MessageBox.Show("累计天数太小!");
                            ff = -99.99;
                        }
                        else
                            ff = (double)Math.Abs(gradientStandard - ch) / m_iZhTimesDays;
                        if (ff > m_fZhMaxSpeed)
                        {
                            m_cZhMaxSpeed1 = m_pFun.FromBytesToString(bP.ThisData.PointsName1);
                            m_cZhMaxSpeed2 = m_pFun.FromBytesToString(P.ThisData.PointsName1);
                            m_fZhMaxSpeed = ff;
                        }
                        if (ff < m_fZhMinSpeed)
                        {
                            m_cZhMinSpeed1 = m_pFun.FromBytesToString(bP.ThisData.PointsName1);
                            m_cZhMinSpeed2 = m_pFun.FromBytesToString(P.ThisData.PointsName1);
                            m_fZhMinSpeed = ff;
                        }
                    }
                }
                else foundtrue = 0;
                // After an invalid point ch keeps its last valid value, but foundmaybe is 0 then,
                // so that stale value is never compared.
                gradientStandard = ch;
                foundmaybe = foundtrue;
                bP = P;
            }
        }
        /// <summary>
        /// Draws point names, optional distance arrows between names, and for each valid point a
        /// stem to the zero line, a round mark, a value label and the segment from the previous
        /// valid point.
        /// </summary>
        private void DrawingGradientLine(bool ToCanvas)
        {
            SettlementPoints P, bP;
            TTimesDate FirstTD;
            TTimesDate LastTD;
            double D;
            double ch;
            bool foundmaybe;
            int H, pD, nx, ny, cx, cy, maxX, dHH, dHHH, dx2, dcd;
            int dx = 0;
            string str;
            int color;
            PointsDataDetail cpdd = new PointsDataDetail();
            m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cOtherFontName, m_pLineMapCfg.ThisCfg.m_iOtherFontSize);
            m_pFun.m_pen = new Pen(Color.Black, 1);
            m_comboBoxItem = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
            FirstTD = (TTimesDate)m_comboBoxItem.Value;
            m_comboBoxItem = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
            LastTD = (TTimesDate)m_comboBoxItem.Value;
            foundmaybe = false;
            dHHH = dHH = cx = cy = maxX = nx = ny = H = 0;
            D = 0;
            bP = null;
            // bP starts equal to P, so the first point sits at the left frame edge.
            for (P = OrderedSP.Next, bP = P; P != null; P = P.Next)
            {
                // On reset the segment length is computed and cached on the point; pan and zoom
                // passes read the cached Dis instead.
                if (m_bReset)
                {
                    ch = Math.Sqrt((P.ThisData.x - bP.ThisData.x) * (P.ThisData.x - bP.ThisData.x) + (P.ThisData.y - bP.ThisData.y) * (P.ThisData.y - bP.ThisData.y));
                    P.ThisData.Dis = ch;
                }
                else
                    ch = P.ThisData.Dis;
                D += ch;
                m_pFun.m_fontSize = m_pCanvas.MeasureString(m_pFun.FromBytesToString(P.ThisData.PointsName1), m_pFun.m_font);
                // Horizontal pixel of this point: cumulative distance times scale plus the panned
                // left edge.
                cx = (int)(D * m_fDrawingScaleD + m_iInnerLeft);
                pD = (int)m_pFun.m_fontSize.Width;
                // Names go above the frame with m_bMeanLoadsValue and below it otherwise, the side
                // where the value axis starts.
                if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue) dcd = (int)(m_iInnerTop - 1.5 * m_iNoteFontHeight);
                else dcd = m_iInnerBottom + m_iNoteFontHeight / 2;
                if (ToCanvas)
                    m_pFun.TextOutA(m_pCanvas, (double)(cx - pD / 2), (double)dcd, P.ThisData.PointsName1);
                else
                    this.m_DXFR14Form.TextToDxf((double)(cx - pD / 2), (double)(this.Height - dcd), 8, P.ThisData.PointsName1);
                // Widened by 4 so arrows stop 2 px short of each name; saved in dx for the next
                // point.
                pD += 4;
                // maxX and cy are both 0 at the first point, so the first name gets no arrow. The
                // arrow runs from the right edge of the previous name to the left edge of this
                // one; names 40 px wide at x 100 and 200 give heads at 122 and 178.
                if (maxX != 0 && cy != 0)
                    if (m_pLineMapCfg.ThisCfg.m_bPartLine)
                    {
                        m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cSettlementLineColor;
                        color = m_pFun.GetDXFColor(m_pLineMapCfg.ThisCfg.m_cSettlementLineColor);
                        // Moves to the vertical middle of the name row, where the arrow shaft
                        // runs.
                        dcd = (int)(dcd + m_iNoteFontHeight / 2d);
                        str = m_pFun.MyFloatToStr00(ch, 1, m_pLineMapCfg.ThisCfg.m_iMapNoteHDot);
                        m_pFun.m_fontSize = m_pCanvas.MeasureString(str, m_pFun.m_font);
                        dx2 = (int)m_pFun.m_fontSize.Width;
                        if (ToCanvas)
                        {
                            m_pFun.MoveTo(maxX + dx / 2 + 4, dcd - 4);
                            m_pFun.LineTo(m_pCanvas, maxX + dx / 2, dcd);
                            m_pFun.LineTo(m_pCanvas, maxX + dx / 2 + 4, dcd + 4);

                            m_pFun.MoveTo(maxX + dx / 2, dcd);
                            m_pFun.LineTo(m_pCanvas, cx - pD / 2, dcd);
                            m_pFun.MoveTo(cx - pD / 2 - 4, dcd - 4);
                            m_pFun.LineTo(m_pCanvas, cx - pD / 2, dcd);
                            m_pFun.LineTo(m_pCanvas, cx - pD / 2 - 4, dcd + 4);
                            // The length label is centred between the two columns; a 30 px text
                            // between 100 and 200 starts at (100 + 200 − 30) / 2 = 135.
                            m_pFun.TextOutA(m_pCanvas, pictureBox1.BackColor, Color.Black, (double)((maxX + cx - dx2) / 2), (double)(dcd - m_iNoteFontHeight / 2), str);
                        }
                        else
                        {
                            m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, color, maxX + dx / 2 + 4, dcd - 4, maxX + dx / 2, dcd);
                            m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, color, maxX + dx / 2, dcd, maxX + dx / 2 + 4, dcd + 4);

                            // In DXF the shaft is split into two lines around the label, leaving a
                            // gap of the text width.
                            m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, color, maxX + dx / 2, dcd, (maxX + cx - dx2) / 2, dcd);
                            m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, color, (maxX + cx + dx2) / 2, dcd, cx - pD / 2, dcd);
                            m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, color, cx - pD / 2 - 4, dcd - 4, cx - pD / 2, dcd);
                            m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, color, cx - pD / 2, dcd, cx - pD / 2 - 4, dcd + 4);
                            this.m_DXFR14Form.TextToDxf((double)((maxX + cx - dx2) / 2), (double)(this.Height - dcd + m_iNoteFontHeight / 2), 8, str);
                        }
                    }
                // On reset the total between the two periods is fetched and cached in
                // P.ThisData.H; otherwise the cache feeds the same test below.
                if (m_bReset)
                {
                    m_pFun.GetHOfTwoDay(P, cpdd, m_aCurrentBuilding.BuildingTimesDate, FirstTD, LastTD, 0, 0, false, 0, 0, false, m_pLineMapCfg.ThisCfg.m_cPointType);
                    P.ThisData.H = cpdd.ThisData.fTotalS;
                }
                else
                {
                    cpdd.ThisData.fTotalS = P.ThisData.H;
                }
                if (Math.Abs(cpdd.ThisData.fTotalS) < 9.999999e+07)
                {
                    cpdd.ThisData.fTotalS += P.ThisData.fData;
                    // Same conversion as GetMaxMinHD, so the point lands inside the range the
                    // frame was sized for.
                    ch = m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] * cpdd.ThisData.fTotalS / 1000;
                    cx = (int)(D * m_fDrawingScaleD + m_iInnerLeft);
                    nx = FromHGetPixelJ(ch);
                    m_pFun.m_pen.Color = Color.Black;
                    str = m_pFun.MyFloatToStr00(ch, 1, m_pLineMapCfg.ThisCfg.m_iMapNoteTDot);
                    m_pFun.m_fontSize = m_pCanvas.MeasureString(str, m_pFun.m_font);
                    dx2 = (int)m_pFun.m_fontSize.Width;
                    dHH = m_pLineMapCfg.ThisCfg.m_iPointMarksSize;
                    // The label goes on the far side of the point: in the normal layout 0.3 gets
                    // dHH = −(mark + font height), above the point, while −0.2 gets +mark size,
                    // below it; the inverted layout mirrors this.
                    if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue && ch < 0.00001 || !m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue && ch >= 0.00001) dHH = -m_pLineMapCfg.ThisCfg.m_iPointMarksSize - m_iNoteFontHeight;
                    // First point's label starts right of its mark, last point's ends at its mark,
                    // others are centred, so end labels stay inside the frame.
                    if (bP == P)
                        dcd = cx + 2;
                    else if (P.Next == null)
                        dcd = cx - dx2;
                    else
                        dcd = cx - dx2 / 2;
                    if (ToCanvas)
                        m_pFun.TextOutA(m_pCanvas, pictureBox1.BackColor, Color.Black, (double)dcd, (double)(nx + dHH), str);
                    else this.m_DXFR14Form.TextToDxf((double)dcd, (double)(this.Height - nx - dHH), 8, str);
                    // Zero-line pixel: with m_fMinH −4, scale 10 and bottom 300 it is 300 − 40 =
                    // 260, matching FromHGetPixelJ(0). A positive m_fMinH puts zero outside the
                    // frame, so the stem stops at the frame edge instead.
                    if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                    {
                        if (m_fMinH < 0.05) dcd = (int)(m_iInnerTop - m_fMinH * m_fDrawingScaleH);
                        else dcd = m_iInnerTop;
                    }
                    else
                    {
                        if (m_fMinH < 0.05) dcd = ((int)(m_iInnerBottom + m_fMinH * m_fDrawingScaleH));
                        else dcd = m_iInnerBottom;
                    }
                    m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cLoadsLineColor;
                    color = m_pFun.GetDXFColor(m_pLineMapCfg.ThisCfg.m_cLoadsLineColor);
                    // Stem from the point to the zero line in the configured load line colour.
                    if (ToCanvas)
                    {
                        m_pFun.MoveTo(cx, nx);
                        m_pFun.LineTo(m_pCanvas, cx, dcd);
                    }
                    else
                        m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, color, cx, nx, cx, dcd);
                    m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cPointMarksColor;
                    color = m_pFun.GetDXFColor(m_pLineMapCfg.ThisCfg.m_cPointMarksColor);
                    // Round mark of m_iPointMarksSize + 1 pixels centred on the point; the shared
                    // brush is set back to black afterwards for later text.
                    if (ToCanvas)
                    {
                        m_pFun.m_brush.Color = m_pLineMapCfg.ThisCfg.m_cPointMarksColor;
                        m_pFun.FillEllipse(m_pCanvas, cx - m_pLineMapCfg.ThisCfg.m_iPointMarksSize / 2, nx - m_pLineMapCfg.ThisCfg.m_iPointMarksSize / 2, m_pLineMapCfg.ThisCfg.m_iPointMarksSize + 1, m_pLineMapCfg.ThisCfg.m_iPointMarksSize + 1);
                        m_pFun.m_brush.Color = Color.Black;
                    }
                    else
                        this.m_DXFR14Form.CircleToDxf(cx, this.Height - nx, m_pLineMapCfg.ThisCfg.m_iPointMarksSize / 2, color);
                    // Joins this point to the previous one only if that one was valid, so an
                    // invalid point leaves a gap on both sides.
                    if (foundmaybe)
                    {
                        m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cSettlementLineColor;
                        color = m_pFun.GetDXFColor(m_pLineMapCfg.ThisCfg.m_cSettlementLineColor);
                        if (ToCanvas)
                        {
                            m_pFun.MoveTo(maxX, cy);
                            m_pFun.LineTo(m_pCanvas, cx, nx);
                        }
                        else
                            m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, color, maxX, cy, cx, nx);
                    }
                    foundmaybe = true;
                }
                else foundmaybe = false;
                // maxX and dx feed the next arrow even after an invalid point; only foundmaybe
                // decides whether a profile segment is drawn.
                maxX = cx;
                cy = nx;
                bP = P;
                dx = pD;
            }
        }
        /// <summary>
        /// Maps a value to a pixel row. With top 50, bottom 350, m_fMinH −4 and scale 10, H = 2
        /// gives 350 − 60 = 290 normally and 50 + 60 = 110 with the inverted layout.
        /// </summary>
        private int FromHGetPixelJ(double H)
        {
            int cy;
            if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue) cy = (int)(m_iInnerTop + (H - m_fMinH) * m_fDrawingScaleH);
            else cy = (int)(m_iInnerBottom - (H - m_fMinH) * m_fDrawingScaleH);
            return cy;
        }
        /// <summary>
        /// Inverse of FromHGetPixelJ: row 290 in the normal layout gives (350 − 290) / 10 − 4 = 2.
        /// </summary>
        private double FromPixelJGetH(int J)
        {
            double H;
            if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue) H = ((J - m_iInnerTop)) / m_fDrawingScaleH + m_fMinH;
            else H = (m_iInnerBottom - J) / m_fDrawingScaleH + m_fMinH;
            return H;
        }
        /// <summary>
        /// Labels store data-space positions and are converted with the current scale on each
        /// paint, so they follow pan and zoom; each starts 2 px right of its point and is centred
        /// vertically on it.
        /// </summary>
        private void DrawingErrorNote(bool ToCanvas)
        {
            if (m_pErrors == null) return;
            double nx, ny;
            LF_ZhanKai1Form.GandE tP = m_pErrors.Next;
            for (; tP != null; tP = tP.Next)
            {
                nx = tP.d * m_fDrawingScaleD + m_iInnerLeft;
                ny = FromHGetPixelJ(tP.h);
                nx += 2;
                m_pFun.m_fontSize = m_pCanvas.MeasureString(tP.gh, m_pFun.m_font);
                ny -= m_pFun.m_fontSize.Height / 2;
                if (ToCanvas)
                    m_pFun.TextOutA(m_pCanvas, pictureBox1.BackColor, Color.Black, nx, ny, tP.gh);
                else
                    this.m_DXFR14Form.TextToDxf(nx, this.Height - ny, 8, tP.gh);
            }
        }
        /// <summary>
        /// Same placement as DrawingErrorNote for the gradient list; each label's text already
        /// carries the tilt unit.
        /// </summary>
        private void DrawingGradientNote(bool ToCanvas)
        {
            if (m_pGradient == null) return;
            double nx, ny;
            LF_ZhanKai1Form.GandE tP = m_pGradient.Next;
            for (; tP != null; tP = tP.Next)
            {
                nx = tP.d * m_fDrawingScaleD + m_iInnerLeft;
                ny = FromHGetPixelJ(tP.h);
                nx += 2;
                m_pFun.m_fontSize = m_pCanvas.MeasureString(tP.gh, m_pFun.m_font);
                ny -= m_pFun.m_fontSize.Height / 2;
                if (ToCanvas)
                    m_pFun.TextOutA(m_pCanvas, pictureBox1.BackColor, Color.Black, nx, ny, tP.gh);
                else
                    this.m_DXFR14Form.TextToDxf(nx, this.Height - ny, 8, tP.gh);
            }
        }

        /// <summary>
        /// Draws the optional border, value grid with labels on both sides, rotated value captions,
        /// distance ticks with labels, total length, distance captions, the frame and the zero
        /// line.
        /// </summary>
        private void DrawingMapLineAndGrid(bool ToCanvas)
        {
            m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cOtherFontName, m_pLineMapCfg.ThisCfg.m_iOtherFontSize);
            m_pFun.m_pen.Color = Color.Black;
            if (m_pLineMapCfg.ThisCfg.m_bOutLine)
                m_pFun.DrawingMapBorder(ToCanvas, m_pCommonMessage.iMapWidth, m_pCommonMessage.iMapHeight, m_iDx, m_iDy, m_pLineMapCfg.ThisCfg.m_iOutLineWidth, m_DXFR14Form, m_pCanvas, this.Height, 7);
            m_pFun.m_pen.Width = 1;
            int z, R, f, nx;
            // Tick labels start at the rounded minimum and rise by one interval per row.
            int dcd = (int)m_fMinH;

            // Row count spans the range plus one interval, the same height SetMapForm gives the
            // frame; m_fMinH −4, m_fMaxH 5.3 and interval 2 give f = 11, rows at z 0, 2 … 10
            // labelled −4 … 6.
            f = (int)(m_fMaxH - m_fMinH + m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever);
            for (z = 0; z <= f; z += m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever)
            {
                if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                    nx = (int)(m_iInnerTop + z * m_fDrawingScaleH);
                else
                    nx = (int)(m_iInnerBottom - z * m_fDrawingScaleH);

                m_pFun.m_fontSize = m_pCanvas.MeasureString(dcd.ToString(), m_pFun.m_font);
                R = (int)m_pFun.m_fontSize.Width;

                if (ToCanvas)
                {
                    m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cHGridLineColor;
                    // With the grid option a full line is drawn in the chosen style; without it
                    // only 4 px ticks at both frame edges.
                    if (m_pLineMapCfg.ThisCfg.m_bHGrid)
                        DrawingHLine(m_pLineMapCfg.ThisCfg.m_iHGridLineType, nx);
                    else
                    {
                        m_pFun.MoveTo(m_iInnerLeft, nx);
                        m_pFun.LineTo(m_pCanvas, m_iInnerLeft + 4, nx);

                        m_pFun.MoveTo(m_iInnerRight - 4, nx);
                        m_pFun.LineTo(m_pCanvas, m_iInnerRight, nx);
                    }

                    // The label is right-aligned 5 px left of the frame and repeated 5 px right of
                    // it.
                    m_pFun.TextOutA(m_pCanvas, (double)(m_iInnerLeft - R - 5), (double)(nx - m_iNoteFontHeight / 2), dcd.ToString());
                    m_pFun.TextOutA(m_pCanvas, (double)(m_iInnerRight + 5), (double)(nx - m_iNoteFontHeight / 2), dcd.ToString());
                }

                else
                {
                    int color = m_pFun.GetDXFColor(m_pLineMapCfg.ThisCfg.m_cHGridLineColor);
                    if (m_pLineMapCfg.ThisCfg.m_bHGrid)
                        m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, color, m_iInnerLeft, nx, m_iInnerRight, nx);
                    else
                    {
                        m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, color, m_iInnerLeft, nx, m_iInnerLeft + 4, nx);
                        m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, color, m_iInnerRight - 4, nx, m_iInnerRight, nx);
                    }

                    // DXF positions are mirrored as Height − y, as everywhere in this class,
                    // because the DXF y axis points the other way.
                    this.m_DXFR14Form.TextToDxf((double)(m_iInnerLeft - R - 5), (double)(this.Height - nx + m_iNoteFontHeight / 2), 8, dcd.ToString());
                    this.m_DXFR14Form.TextToDxf((double)(m_iInnerRight + 5), (double)(this.Height - nx + m_iNoteFontHeight / 2), 8, dcd.ToString());
                }

                dcd += m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever;
            }

            m_pFun.m_fontSize = m_pCanvas.MeasureString(m_cHUnit, m_pFun.m_font);
            R = (int)m_pFun.m_fontSize.Width;
            // Ten times the value after the last row adds one digit, a width that clears every
            // tick label, so the rotated caption sits beyond the numbers.
            m_pFun.m_fontSize = m_pCanvas.MeasureString((10 * dcd).ToString(), m_pFun.m_font);
            nx = (int)(m_pFun.m_fontSize.Width + 2);
            // Frame midpoint plus half the caption width, used as the anchor for the text drawn
            // rotated by −90 below.
            R = (int)((m_iInnerBottom + m_iInnerTop + R) / 2);
            if (ToCanvas)
            {
                m_pFun.TextOutA(m_pCanvas, -90, m_iInnerLeft - nx - 1.5 * m_iNoteFontHeight, R, m_cHUnit);
                m_pFun.TextOutA(m_pCanvas, -90, m_iInnerRight + nx + m_iNoteFontHeight / 2, R, m_cHUnit);
            }
            else
            {
                this.m_DXFR14Form.TextWithRotationToDxf((double)(m_iInnerLeft - nx - 1.5 * m_iNoteFontHeight), (double)(this.Height - R), 8, m_cHUnit, 90);
                this.m_DXFR14Form.TextWithRotationToDxf((double)(m_iInnerRight + nx + m_iNoteFontHeight / 2), (double)(this.Height - R), 8, m_cHUnit, 90);
            }
            m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cOtherFontName, m_pLineMapCfg.ThisCfg.m_iOtherFontSize);

            dcd = 0;
            // Distance ticks run from 0 up to the whole part of the total length; with length 23.6
            // and interval 5 they sit at 0, 5, 10, 15 and 20.
            f = (int)m_fMaxD + 1;
            for (z = 0; z < f; z += m_pLineMapCfg.ThisCfg.m_iMapNoteHIntever)
            {
                nx = (int)(z * m_fDrawingScaleD + m_iInnerLeft);
                m_pFun.m_fontSize = m_pCanvas.MeasureString(dcd.ToString(), m_pFun.m_font);
                R = (int)m_pFun.m_fontSize.Width;
                if (ToCanvas)
                {
                    m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cVGridLineColor;
                    if (m_pLineMapCfg.ThisCfg.m_bVGrid)
                        DrawingVLine(m_pLineMapCfg.ThisCfg.m_iVGridLineType, nx);
                    else
                    {
                        // Without a grid, short ticks go on the frame side opposite the point
                        // names.
                        if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                        {
                            m_pFun.MoveTo(nx, m_iInnerBottom - 4);
                            m_pFun.LineTo(m_pCanvas, nx, m_iInnerBottom);
                        }
                        else
                        {
                            m_pFun.MoveTo(nx, m_iInnerTop);
                            m_pFun.LineTo(m_pCanvas, nx, m_iInnerTop + 4);
                        }
                    }

                    if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue) m_pFun.TextOutA(m_pCanvas, (double)(nx - R / 2), (double)(m_iInnerBottom + 3), dcd.ToString());
                    else m_pFun.TextOutA(m_pCanvas, (double)(nx - R / 2), (double)(m_iInnerTop - m_iNoteFontHeight * 1.2), dcd.ToString());
                }
                else
                {
                    int color = m_pFun.GetDXFColor(m_pLineMapCfg.ThisCfg.m_cVGridLineColor);
                    if (m_pLineMapCfg.ThisCfg.m_bVGrid) m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, color, nx, m_iInnerTop, nx, m_iInnerBottom);
                    else
                    {
                        if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue) m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, color, nx, m_iInnerBottom - 4, nx, m_iInnerBottom);
                        else m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, color, nx, m_iInnerTop, nx, m_iInnerTop + 4);
                    }

                    if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                        this.m_DXFR14Form.TextToDxf((double)(nx - R / 2), (double)(this.Height - m_iInnerBottom - 3), 8, dcd.ToString());
                    else
                        this.m_DXFR14Form.TextToDxf((double)(nx - R / 2), this.Height - m_iInnerTop + m_iNoteFontHeight * 1.2, 8, dcd.ToString());
                }

                dcd += m_pLineMapCfg.ThisCfg.m_iMapNoteHIntever;
            }

            // The exact total length is written at the right end of the distance axis, since the
            // last tick usually falls short of it.
            string ff;
            ff = m_pFun.MyFloatToStr00(m_fMaxD, 1, m_pLineMapCfg.ThisCfg.m_iMapNoteHDot);
            if (ToCanvas)
            {
                if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                {
                    m_pFun.TextOutA(m_pCanvas, m_iInnerRight, (double)(m_iInnerBottom + 3), ff);
                    m_pFun.m_fontSize = m_pCanvas.MeasureString(m_cDUnit, m_pFun.m_font);
                    R = (int)m_pFun.m_fontSize.Width;
                    m_pFun.TextOutA(m_pCanvas, (double)(m_iInnerRight - R / 2), (double)(m_iInnerBottom + m_iNoteFontHeight + 3), m_cDUnit);
                    m_pFun.TextOutA(m_pCanvas, (double)(m_iInnerLeft - R / 2), (double)(m_iInnerBottom + m_iNoteFontHeight + 3), m_cDUnit);
                }
                else
                {
                    m_pFun.TextOutA(m_pCanvas, m_iInnerRight, (double)(m_iInnerTop - m_iNoteFontHeight * 1.2), ff);
                    m_pFun.m_fontSize = m_pCanvas.MeasureString(m_cDUnit, m_pFun.m_font);
                    R = (int)m_pFun.m_fontSize.Width;
                    m_pFun.TextOutA(m_pCanvas, (double)(m_iInnerRight - R / 2), (double)(m_iInnerTop - m_iNoteFontHeight * 2.2), m_cDUnit);
                    m_pFun.TextOutA(m_pCanvas, (double)(m_iInnerLeft - R / 2), (double)(m_iInnerTop - m_iNoteFontHeight * 2.2), m_cDUnit);
                }
            }
            else
            {
                if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                {
                    this.m_DXFR14Form.TextToDxf((double)m_iInnerRight, (double)(this.Height - m_iInnerBottom - 3), 8, ff);
                    m_pFun.m_fontSize = m_pCanvas.MeasureString(m_cDUnit, m_pFun.m_font);
                    R = (int)m_pFun.m_fontSize.Width;
                    this.m_DXFR14Form.TextToDxf((double)(m_iInnerRight - R / 2), (double)(this.Height - m_iInnerBottom - m_iNoteFontHeight - 3), 8, m_cDUnit);
                    this.m_DXFR14Form.TextToDxf((double)(m_iInnerLeft - R / 2), (double)(this.Height - m_iInnerBottom - m_iNoteFontHeight - 3), 8, m_cDUnit);
                }
                else
                {
                    this.m_DXFR14Form.TextToDxf((double)m_iInnerRight, this.Height - m_iInnerTop + m_iNoteFontHeight * 1.2, 8, ff);
                    m_pFun.m_fontSize = m_pCanvas.MeasureString(m_cDUnit, m_pFun.m_font);
                    R = (int)m_pFun.m_fontSize.Width;
                    this.m_DXFR14Form.TextToDxf((double)(m_iInnerRight - R / 2), this.Height - m_iInnerTop + m_iNoteFontHeight * 2.2, 8, m_cDUnit);
                    this.m_DXFR14Form.TextToDxf((double)(m_iInnerLeft - R / 2), this.Height - m_iInnerTop + m_iNoteFontHeight * 2.2, 8, m_cDUnit);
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
            else
                m_pFun.DrawingADxfRect(m_DXFR14Form, this.Height, 8, m_iInnerLeft, m_iInnerTop, m_iInnerRight, m_iInnerTop, m_iInnerRight, m_iInnerBottom, m_iInnerLeft, m_iInnerBottom);
            // Same zero-line rule as the stems in DrawingGradientLine, so stems end exactly on
            // this line.
            if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
            {
                if (m_fMinH < 0.05) dcd = (int)(m_iInnerTop - m_fMinH * m_fDrawingScaleH);
                else dcd = m_iInnerTop;
            }
            else
            {
                if (m_fMinH < 0.05) dcd = (int)(m_iInnerBottom + m_fMinH * m_fDrawingScaleH);
                else dcd = m_iInnerBottom;
            }
            m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cSettlementLineColor;
            if (ToCanvas)
            {
                m_pFun.MoveTo(m_iInnerLeft, dcd);
                m_pFun.LineTo(m_pCanvas, m_iInnerRight, dcd);
            }
            else
                m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, m_pFun.GetDXFColor(m_pLineMapCfg.ThisCfg.m_cSettlementLineColor), m_iInnerLeft, dcd, m_iInnerRight, dcd);
        }

        /// <summary>
        /// TypeAndColor 0 draws a solid line, 1 a dotted one; any other value draws nothing.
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
        /// Alternates 5 px dashes and gaps from top to bottom; with top 10 and bottom 30 it draws
        /// 10–15 and 20–25, then a zero-length step to 30.
        /// </summary>
        private void DrawingVDotLine(int X)
        {
            int y; bool cbD = true;
            m_pFun.MoveTo(X, m_iInnerTop);
            for (y = m_iInnerTop + 5; y < (m_iInnerBottom + 1); y = y + 5)
            {
                if (cbD)
                {
                    m_pFun.LineTo(m_pCanvas, X, y);
                    cbD = false;
                }
                else
                {
                    m_pFun.MoveTo(X, y);
                    cbD = true;
                }
            }
            m_pFun.LineTo(m_pCanvas, X, m_iInnerBottom);
        }

        /// <summary>
        /// Horizontal counterpart of DrawingVLine: 0 solid, 1 dotted, other values draw nothing.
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
        /// Alternates 5 px dashes and gaps from the left frame edge to the right one.
        /// </summary>
        private void DrawingHDotLine(int Y)
        {
            int cx; bool cbD = true;
            m_pFun.MoveTo(m_iInnerLeft, Y);
            for (cx = m_iInnerLeft + 5; cx < (m_iInnerRight + 1); cx = cx + 5)
            {
                if (cbD)
                {
                    m_pFun.LineTo(m_pCanvas, cx, Y);
                    cbD = false;
                }
                else
                {
                    m_pFun.MoveTo(cx, Y);
                    cbD = true;
                }
            }
            m_pFun.LineTo(m_pCanvas, m_iInnerRight, Y);
        }

        /// <summary>
        /// Computes margins and then the unpanned frame: with top margin 58, outline 2, scale 10,
        /// range −4 to 5.3 and interval 2, the frame spans 60 to 60 + 10 × 11.3 = 173; width is
        /// scale times total length.
        /// </summary>
        private void SetMapForm()
        {
            m_pCommonMessage.iCurrentMapType = (int)MapTypeNum.LF_ZhanKai;
            SetMapParameters();
            m_iMapInnerTop = (int)(m_pCommonMessage.fTopMargin + m_pLineMapCfg.ThisCfg.m_iOutLineWidth);
            m_iMapInnerBottom = (int)(m_iMapInnerTop + m_fDrawingScaleH * (m_fMaxH - m_fMinH + m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever));
            m_iMapInnerLeft = (int)(m_pCommonMessage.fLeftMargin + m_pLineMapCfg.ThisCfg.m_iOutLineWidth);
            m_iMapInnerRight = (int)(m_iMapInnerLeft + m_fDrawingScaleD * m_fMaxD);
            m_pCommonMessage.fMapScale = m_fDrawingScaleD;
            m_pCommonMessage.fHScale = m_fDrawingScaleH;
            // The scales are copied into the shared message before FromScaleSetSize reads them.
            m_pFun.FromScaleSetSize(m_pCommonMessage);
        }
        /// <summary>
        /// Counts the note rows and sets the four margins in the shared message. With note height
        /// 12, title height 16, outline 2 and three note options on (p = 4): top 32 + 14.4 + 2 =
        /// 48.4, bottom 60 + 9.6 + 2 = 71.6.
        /// </summary>
        private void SetMapParameters()
        {
            int p = 1;
            if (m_pLineMapCfg.ThisCfg.m_bOutPutTimeScale || m_pLineMapCfg.ThisCfg.m_bOutPutHScale) p++;
            if (m_pLineMapCfg.ThisCfg.m_bWriteTimesOnMap) p++;
            if (m_pLineMapCfg.ThisCfg.m_bH) p++;
            if (m_pLineMapCfg.ThisCfg.m_bMaxTimeH || m_pLineMapCfg.ThisCfg.m_bLastTimesH) p++;
            if (m_pLineMapCfg.ThisCfg.m_bMaxHSpeed || m_pLineMapCfg.ThisCfg.m_bHSpeed) p++;
            if (m_pLineMapCfg.ThisCfg.m_bMaxTimeHSpeed || m_pLineMapCfg.ThisCfg.m_bLastTimesHSpeed) p++;
            m_pCommonMessage.fTopMargin = 2 * m_iNameFontHeight + 1.2 * m_iNoteFontHeight + m_pLineMapCfg.ThisCfg.m_iOutLineWidth;
            m_pCommonMessage.fBottomMargin = m_iNoteFontHeight * (p + 1) + m_iNoteFontHeight * 0.2 * p + m_pLineMapCfg.ThisCfg.m_iOutLineWidth;
            // Left margin leaves 3.5 font heights for caption and spacing plus the width of the
            // largest value label; the right margin mirrors it.
            m_pCommonMessage.fLeftMargin = m_iNoteFontHeight * 3.5 + m_pFun.TextSize(m_pCanvas, ((int)m_fMaxH).ToString(), 0) + m_pLineMapCfg.ThisCfg.m_iOutLineWidth;
            m_pCommonMessage.fRightMargin = m_pCommonMessage.fLeftMargin;
            m_pCommonMessage.fMaxMapWidth = m_fMaxD;
            m_pCommonMessage.fMaxMapHeight = m_fMaxD;
            // Half an interval is added above the frame's own extra interval in the range passed
            // on.
            m_pCommonMessage.fMaxH = m_fMaxH + 1.5 * m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever;
            m_pCommonMessage.fMinH = m_fMinH;
        }
        /// <summary>
        /// Converts the configured paper size in millimetres to pixels (96 dpi and 297 mm give 1122
        /// px), then lets FromSizeSetScale derive both scales. It needs the DPI from the current
        /// paint, so it only runs inside pictureBox1_Paint.
        /// </summary>
        private void GetMapScale()
        {
            m_pCommonMessage.iMapWidth = (int)(m_fDpiX * m_pLineMapCfg.ThisCfg.m_iMapWidth / 25.4);
            m_pCommonMessage.iMapHeight = (int)(m_fDpiY * m_pLineMapCfg.ThisCfg.m_iMapHeight / 25.4);
            // Margins must be current before the scales are derived from the space left inside
            // them.
            SetMapParameters();
            m_pFun.FromSizeSetScale(m_pCommonMessage, 0);
            m_pFun.FromSizeSetScale(m_pCommonMessage, 1);
            m_fDrawingScaleD = m_pCommonMessage.fMapScale;
            m_fDrawingScaleH = m_pCommonMessage.fHScale;
        }

        /// <summary>
        /// Sets value range and total path length over all points and rounds the minimum down to
        /// the grid interval so the first row label is a whole multiple.
        /// </summary>
        private void GetMaxMinHD()
        {
            SettlementPoints P, bP;
            TTimesDate FirstTD;
            TTimesDate LastTD;
            double cD;
            PointsDataDetail cpdd = new PointsDataDetail();
            m_fMinH = 9.9999999e+07;
            m_fMaxH = -9.9999999e+07;
            m_fMaxD = 0;
            m_comboBoxItem = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
            FirstTD = (TTimesDate)m_comboBoxItem.Value;
            m_comboBoxItem = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
            LastTD = (TTimesDate)m_comboBoxItem.Value;
            bP = null;
            for (P = OrderedSP.Next, bP = P; P != null; P = P.Next)
            {
                m_pFun.GetHOfTwoDay(P, cpdd, m_aCurrentBuilding.BuildingTimesDate, FirstTD, LastTD, 0, 0, false, 0, 0, false, m_pLineMapCfg.ThisCfg.m_cPointType);
                if (Math.Abs(cpdd.ThisData.fTotalS) < 9.999999e+07)
                {
                    cpdd.ThisData.fTotalS += P.ThisData.fData;
                    // Converted like the plotted values so range and points use the same unit.
                    cpdd.ThisData.fTotalS = m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] * cpdd.ThisData.fTotalS / 1000;
                    if (cpdd.ThisData.fTotalS > m_fMaxH) m_fMaxH = cpdd.ThisData.fTotalS;
                    if (cpdd.ThisData.fTotalS < m_fMinH) m_fMinH = cpdd.ThisData.fTotalS;
                }
                cD = (P.ThisData.x - bP.ThisData.x) * (P.ThisData.x - bP.ThisData.x) + (P.ThisData.y - bP.ThisData.y) * (P.ThisData.y - bP.ThisData.y);
                m_fMaxD += Math.Sqrt(cD);
                bP = P;
            }
            // With no valid point both extremes stay at their starting values; maximum then
            // becomes one interval and minimum 0, which the rounding below turns into minus one
            // interval.
            if (Math.Abs(m_fMaxH) > 9.999998e+07) m_fMaxH = m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever;
            if (Math.Abs(m_fMinH) > 9.999998e+07) m_fMinH = 0;
            // A single point or coincident points give zero length; 1 keeps the frame from having
            // zero width.
            if (m_fMaxD < 0.001) m_fMaxD = 1;
            int dcd;
            // Positive minimum: one interval below its floor, except when the floor is 0; 7.3 with
            // interval 2 gives 3 → 2 → 4, and 1.5 gives 0. Zero or negative: one interval past the
            // magnitude, so −3.1 becomes −4 and 0 becomes −2.
            if (m_fMinH > 0)
            {
                dcd = (int)(m_fMinH / m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever);
                if (dcd != 0) dcd--;
                m_fMinH = dcd * m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever;
            }
            else
            {
                dcd = (int)(Math.Abs(m_fMinH) / m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever + 1);
                m_fMinH = -dcd * m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever;
            }
        }
        private void GetNoteUnit()
        {
            // One-element array used as an out slot; each Get…Unit call writes its coefficient
            // into nh[0], which is read right after that call before the next overwrites it.
            double[] nh = new Double[1];
            m_cHUnit = "裂缝变化(" + m_pFun.charUnit[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] + ")";
            m_cDUnit = "距离(" + m_pFun.charUnit[m_pLineMapCfg.ThisCfg.m_iMapNoteHUnit] + ")";
            m_fSpeedUnit = m_pFun.GetSpeedUnit(m_pLineMapCfg.ThisCfg.m_iSpeedUnit, m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit, nh);
            m_fSpeedEcof = nh[0];
            m_fTitlUnit = m_pFun.GetTitlUnit(m_pLineMapCfg.ThisCfg.m_iClinUnit, nh);
            m_fTitlEcof = nh[0];
        }
        /// <summary>
        /// Measures H in the title font, then in the note font; the note font stays selected on
        /// return for the drawing that follows.
        /// </summary>
        private void GetNoteHeight()
        {
            m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cNameFontName, m_pLineMapCfg.ThisCfg.m_iNameFontSize); m_iNameFontHeight = (int)Math.Abs(m_pFun.TextSize(m_pCanvas, "H", 1));
            m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cOtherFontName, m_pLineMapCfg.ThisCfg.m_iOtherFontSize); m_iNoteFontHeight = (int)Math.Abs(m_pFun.TextSize(m_pCanvas, "H", 1));
        }
        /// <summary>
        /// Parses the text of comboBox3 into OrderedSP and numbers its points; false when the order
        /// is empty, which keeps the reload pending.
        /// </summary>
        private bool GetSelectedPointsOrder()
        {
            OrderedSP = m_pFun.GetPointsOrderFromString(true,comboBox3.Text.Trim(),true, m_aCurrentBuilding, m_pLineMapCfg);
            // The count returned here guards the period combo handlers, which ignore changes with
            // fewer than two points.
            m_iPointNums = m_pFun.SetPointsOrderID(OrderedSP, (int)DataType.Crackmeter, m_pFun.GetBuildingsPointType(m_aCurrentBuilding));
            if (OrderedSP.Next == null) return false;
            else return true;
        }
        /// <summary>
        /// Builds the default order: from the sketch map when automatic ordering is configured,
        /// otherwise, or when that yields nothing, from the checked points in tree order. A
        /// trailing repeat of the first point is removed at the end. Always returns true.
        /// </summary>
        private bool GetPointsOrder()
        {
            TDraftMapForm m_cDraftMapForm;
            SettlementPoints P;
            SettlementPoints bP = null;
            double[] x = new Double[1];
            double[] y = new Double[1];
            if (m_pLineMapCfg.ThisCfg.m_bLoadsLine)
            {
                m_cDraftMapForm = new TDraftMapForm(m_pLineMapCfg);
                m_cDraftMapForm.OrderedSP = null;
                m_cDraftMapForm.CurrentProject = m_cCurrentProject;
                m_cDraftMapForm.CurrentBuilding = m_aCurrentBuilding;
                // The sketch form is shown and refreshed before its MapOfBHeader list is read,
                // then disposed right after.
                m_cDraftMapForm.Show();
                m_cDraftMapForm.pictureBox1.Refresh();
                OrderedSP = m_pFun.GetPointsOrder(true,0,0, true, m_cDraftMapForm.MapOfBHeader.Next, m_pLineMapCfg.ThisCfg.PointsID);
                m_pFun.SetPointsOrderID(OrderedSP, (int)DataType.Crackmeter, m_pFun.GetBuildingsPointType(m_aCurrentBuilding));
                m_cDraftMapForm.Dispose();
            }
            else
            {
                OrderedSP = new SettlementPoints((int)DataType.Crackmeter, 0);
                OrderedSP.Next = null;
            }
            // Fallback when no order came from the sketch map: copies each point with Checked 7,
            // in the order of the layer's tree nodes.
            if (OrderedSP.Next == null)
            {
                bP = OrderedSP;
                TreeNode tdpt = m_pFun.GetTCBNode(m_pCommonMessage.CurrentBuildingNode, m_pCommonMessage.CurrentBuildingLayerNode);
                for (tdpt = tdpt.FirstNode; tdpt!= null; tdpt = tdpt.NextNode)
                {
                    P = (SettlementPoints)tdpt.Tag;
                    if (P.ThisData.Checked == 7)
                    {
                        bP.Next = new SettlementPoints((int)DataType.Crackmeter, 0);
                        bP = bP.Next;
                        m_pFun.CopyBytesToBytes(P.ThisData.PointsName1, bP.ThisData.PointsName1);
                        m_pFun.CopyBytesToBytes(P.ThisData.PointsName2, bP.ThisData.PointsName2);
                        bP.ThisData.x = P.ThisData.x;
                        bP.ThisData.y = P.ThisData.y;
                        // Coordinates are rotated into the building's frame when it defines a
                        // rotation angle and origin.
                        if (m_aCurrentBuilding.ThisData.HaveRotationAngleAndX0Y0)
                        {
                            x[0] = bP.ThisData.x; y[0] = bP.ThisData.y;
                            m_pFun.RotationTheCoords(x, y, 1, m_aCurrentBuilding);
                            bP.ThisData.x = x[0];
                            bP.ThisData.y = y[0];
                        }
                        bP.ThisData.MeasureNumber = P.ThisData.MeasureNumber;
                        bP.PNext = P.PNext;
                        bP.ThisData.PointsID = P.ThisData.PointsID;
                        bP.ThisData.PointsType = P.ThisData.PointsType;
                        bP.ThisData.fData = P.ThisData.fData;
                        bP.Next = null;
                    }
                }
                // Appends a copy of the first point, closing the chain into a loop. This copy is
                // not rotated, unlike the copies made inside the loop above. With no checked
                // point the sequence stays empty.
                P = OrderedSP.Next;
                if (P == null) return true;
                bP.Next = new SettlementPoints((int)DataType.Crackmeter, 0);
                bP = bP.Next;
                m_pFun.CopyBytesToBytes(P.ThisData.PointsName1, bP.ThisData.PointsName1);
                m_pFun.CopyBytesToBytes(P.ThisData.PointsName2, bP.ThisData.PointsName2);
                bP.ThisData.x = P.ThisData.x;
                bP.ThisData.y = P.ThisData.y;
                bP.ThisData.MeasureNumber = P.ThisData.MeasureNumber;
                bP.PNext = P.PNext;
                bP.ThisData.PointsID = P.ThisData.PointsID;
                bP.ThisData.PointsType = P.ThisData.PointsType;
                bP.ThisData.fData = P.ThisData.fData;
                bP.Next = null;
            }
            // Finds the last node and its predecessor; if the last name repeats the first, the
            // last node is dropped, so A, B, C, A becomes A, B, C.
            P = null;
            for (bP = OrderedSP; bP.Next != null; bP = bP.Next) { P = bP; }
            if (P != null)
                if (m_pFun.CompareBytes(bP.ThisData.PointsName1, OrderedSP.Next.ThisData.PointsName1) == 0)
                {
                    P.Next = null; // 是多余的测点,删除
                }
            return true;
        }
        /// <summary>
        /// Applies a new start period: it must lie before the end period, otherwise the start
        /// resets to the first period. The choice is saved 1-based in the config and forces a full
        /// redraw.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignored with two or fewer periods, or with fewer than two numbered points.
            if (m_aCurrentBuilding.BuildingTimesDate.ThisTD.TimesN <= 2) return;
            if (this.m_iPointNums < 2) return;
            // E.g. with the end at index 3, picking 5 resets the start to 0; setting SelectedIndex
            // raises this handler again, and that call passes since 0 is below 3.
            if (comboBox1.SelectedIndex > (comboBox2.SelectedIndex - 1)) comboBox1.SelectedIndex = 0;
            if (m_pLineMapCfg.ThisCfg.m_iFromTime != (comboBox1.SelectedIndex + 1))
            {
                m_pLineMapCfg.ThisCfg.m_iFromTime = (comboBox1.SelectedIndex + 1);
                // Only a real change marks project data as unsaved.
                m_cSTPjsData.bSTDataSaved = false;
            }
            // Placed labels refer to the old periods, so they are dropped before the redraw.
            m_pErrors = null;
            m_pGradient = null;
            m_bReset = true;
            pictureBox1.Invalidate();
        }
        /// <summary>
        /// Applies a new end period, which must come after the start; otherwise the last period is
        /// chosen. Labels are dropped and the map redrawn.
        /// </summary>
        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_aCurrentBuilding.BuildingTimesDate.ThisTD.TimesN <= 2) return;
            if (this.m_iPointNums < 2) return;
            // E.g. with the start at index 2, picking 1 jumps to the last item.
            if (comboBox2.SelectedIndex < (comboBox1.SelectedIndex + 1)) comboBox2.SelectedIndex = (comboBox2.Items.Count - 1);
            m_pErrors = null;
            m_pGradient = null;
            m_bReset = true;
            pictureBox1.Invalidate();
        }
        /// <summary>
        /// Records the press for dragging and reordering, then on a left click adds a label at the
        /// last hovered segment if a labelling mode is on.
        /// </summary>
        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            // Recorded before the guards so drag deltas and CatchPointsByName always see the
            // press.
            m_bMouseHaveDown = true;
            m_iMouseX = e.X; m_iMouseY = e.Y;
            if (!m_bHaveLoadedDate) return;
            if (e.Button != MouseButtons.Left) return;
            // Only one mode can be checked at a time, so at most one label is added per click.
            if (m_bHaveGradientPoints && MarkGradient.Checked)
            {
                AddaGradient();
            }
            if (m_bHaveErrorPoints && MarkPointsError.Checked)
            {
                AddaError();
            }
        }
        /// <summary>
        /// Adds a difference label at the last hovered position, formatted with the value-axis
        /// decimals.
        /// </summary>
        private void AddaError()
        {
            LF_ZhanKai1Form.GandE tp = new LF_ZhanKai1Form.GandE();
            tp.d = m_fCatchedD;
            tp.h = m_fCatchedH;
            tp.gh = m_pFun.MyFloatToStr00(m_fCatchedGH, 1, m_pLineMapCfg.ThisCfg.m_iMapNoteTDot);
            tp.Next = null;
            if (m_pErrors == null)
            {
                m_pErrors = new LF_ZhanKai1Form.GandE();
                m_pErrors.Next = null;
            }
            // Inserted right after the dummy head, so the newest label comes first.
            tp.Next = m_pErrors.Next;
            m_pErrors.Next = tp;
            // Refresh repaints at once, so the new label shows before the next mouse event.
            pictureBox1.Refresh();
        }
        /// <summary>
        /// Adds a gradient label at the last hovered position, scaled by the tilt coefficient and
        /// followed by the tilt unit.
        /// </summary>
        private void AddaGradient()
        {
            LF_ZhanKai1Form.GandE tp = new LF_ZhanKai1Form.GandE();
            tp.d = m_fCatchedD;
            tp.h = m_fCatchedH;
            tp.gh = m_pFun.MyFloatToStr00(m_fCatchedGH, m_fTitlEcof, m_pLineMapCfg.ThisCfg.m_iClinDot);
            tp.gh += m_fTitlUnit;
            tp.Next = null;
            if (m_pGradient == null)
            {
                m_pGradient = new LF_ZhanKai1Form.GandE();
                m_pGradient.Next = null;
            }
            tp.Next = m_pGradient.Next;
            m_pGradient.Next = tp;
            pictureBox1.Refresh();
        }

        /// <summary>
        /// Pans while the left button drags over empty plot; otherwise runs the hit tests of the
        /// active mode and of the sketch map.
        /// </summary>
        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            // Focus makes the picture box receive wheel events.
            pictureBox1.Focus();
            // Panning is blocked once a point name has been caught, so dragging a name reorders
            // instead of moving the map.
            if (e.Button == MouseButtons.Left && !m_bHaveCatchedSecondPoints && !m_bHaveCatchedFirstPoints)
            {
                // Moves under 2 px in both directions are ignored and not consumed, so slow drags
                // accumulate until they pass the threshold.
                if (Math.Abs(e.X - m_iMouseX) < 2 && Math.Abs(e.Y - m_iMouseY) < 2) return;
                MouseDownAndDrag(1, e.X - m_iMouseX, e.Y - m_iMouseY, e.X, e.Y);
                m_iMouseX = e.X;
                m_iMouseY = e.Y;
            }
            else
            {
                m_iMouseX = e.X;
                m_iMouseY = e.Y;
                // Hover tests run with the button up and also during a name drag, which is how the
                // second name is caught.
                if (SetPointsOrder.Checked) CatchPointsByName(e.X, e.Y);
                if (MarkGradient.Checked) CatchLineOfGradient(e.X, e.Y);
                if (MarkPointsError.Checked) CatchLineOfErrors(e.X, e.Y);
                if (m_cDraftMapForm != null) GetCurrentForDraftMap(e.X, e.Y);
            }
        }
        /// <summary>
        /// Ends the press; if a name was dragged onto another name the order is changed.
        /// </summary>
        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            m_bMouseHaveDown = false;
            if (m_bHaveCatchedSecondPoints && m_bHaveCatchedFirstPoints)
            {
                m_bHaveCatchedFirstPoints = false;
                m_bHaveCatchedSecondPoints = false;
                ChangePointsOrder();
                // Set after ChangePointsOrder's Invalidate; the paint it queues runs later and
                // therefore sees the reset and recomputes distances.
                m_bReset = true;
            }
        }
        /// <summary>
        /// Wheel delta drives zoom around the cursor position.
        /// </summary>
        private void pictureBox1_MouseWheel(object sender, MouseEventArgs e)
        {
            MouseDownAndDrag(2, 0, e.Delta, e.X, e.Y);
        }
        /// <summary>
        /// Case 1 pans by the mouse delta; case 2 zooms both scales by one factor around the
        /// cursor. Both repaint without a reset, so the values cached on the points are reused.
        /// </summary>
        private void MouseDownAndDrag(int MoveOrZoom, int dx, int dy, int mousex, int mousey)
        {
            switch (MoveOrZoom)
            {
                case 1:
                    // Subtracting the delta moves the content with the mouse; a 10 px move right
                    // lowers m_iDx by 10.
                    m_iDx = m_iDx - dx;
                    m_iDy = m_iDy - dy;
                    break;
                case 2:
                    double fd;
                    // Data-space coordinates under the cursor, used afterwards to put that spot
                    // back under the cursor.
                    double xfd = ((double)(mousex - m_iInnerLeft)) / m_fDrawingScaleD, yfd = ((double)(mousey - m_iInnerTop)) / m_fDrawingScaleH;
                    // Beyond the size limits the direction is forced: an oversized map can only
                    // shrink and an undersized one only grow, whatever the wheel direction.
                    if (m_pCommonMessage.iMapWidth > m_pFun.m_iMaxMapSize || m_pCommonMessage.iMapHeight > m_pFun.m_iMaxMapSize)
                        dy = Math.Abs(dy);
                    else if (m_pCommonMessage.iMapWidth < m_pFun.m_iMinMapSize || m_pCommonMessage.iMapHeight < m_pFun.m_iMinMapSize)
                        dy = -Math.Abs(dy);

                    fd = m_fDrawingScaleD;
                    // Each 500 units of delta change the scale by 100 %; delta 120 at scale 2.0
                    // gives 2.0 − 0.24 × 2.0 = 1.52, never below m_fMinMapScale.
                    m_fDrawingScaleD = m_fDrawingScaleD - (double)dy / 500.0 * m_fDrawingScaleD;
                    if (m_fDrawingScaleD < m_pFun.m_fMinMapScale) m_fDrawingScaleD = m_pFun.m_fMinMapScale;
                    fd = m_fDrawingScaleD / fd;
                    // The vertical scale gets the same ratio, here 0.76, so the aspect ratio is
                    // kept.
                    m_fDrawingScaleH = m_fDrawingScaleH * fd;
                    int x = (int)(m_iInnerLeft + xfd * m_fDrawingScaleD);
                    int y = (int)(m_iInnerTop + yfd * m_fDrawingScaleH);
                    // Shifts the pan so the anchored spot returns under the cursor: mouse at 300,
                    // left edge 100, old scale 2 puts 100 units there; at 1.52 it would land at
                    // 252, so m_iDx drops by 48 and the edge moves to 148.
                    m_iDx += x - mousex;
                    m_iDy += y - mousey;
                    break;
            }
            m_bReset = false;
            pictureBox1.Invalidate();
        }
        /// <summary>
        /// Hover test for difference labels: finds the first segment between two valid points that
        /// lies near the cursor, stores the cursor's data position and the segment's |Δvalue|, and
        /// moves the XOR marker frame to it.
        /// </summary>
        private void CatchLineOfErrors(int x, int y)
        {
            SettlementPoints P, bP;
            TTimesDate FirstTD;
            TTimesDate LastTD;
            double nx, cD;
            double ch = 0;
            double gradientStandard;
            double ff, lineB, lineY;
            int cy, maxX, dx2, dx3;
            string ddh;
            bool foundmaybe;
            PointsDataDetail cpdd = new PointsDataDetail();
            m_bHaveErrorPoints = false;
            m_comboBoxItem = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
            FirstTD = (TTimesDate)m_comboBoxItem.Value;
            m_comboBoxItem = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
            LastTD = (TTimesDate)m_comboBoxItem.Value;
            foundmaybe = false;
            dx3 = dx2 = cy = maxX = 0;
            cD = 0;
            gradientStandard = 0;
            bP = null;
            for (P = OrderedSP.Next, bP = P; P != null; P = P.Next)
            {
                nx = (P.ThisData.x - bP.ThisData.x) * (P.ThisData.x - bP.ThisData.x) + (P.ThisData.y - bP.ThisData.y) * (P.ThisData.y - bP.ThisData.y);
                cD += Math.Sqrt(nx);
                m_pFun.GetHOfTwoDay(P, cpdd, m_aCurrentBuilding.BuildingTimesDate, FirstTD, LastTD, 0, 0, false, 0, 0, false, m_pLineMapCfg.ThisCfg.m_cPointType);
                if (Math.Abs(cpdd.ThisData.fTotalS) < 9.999999e+07)
                {
                    cpdd.ThisData.fTotalS += P.ThisData.fData;
                    ch = m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] * cpdd.ThisData.fTotalS / 1000;
                    dx2 = (int)(cD * m_fDrawingScaleD + m_iInnerLeft);
                    dx3 = FromHGetPixelJ(ch);
                    // The previous point must be valid and plotted; invalid points set their
                    // pixels to 0 below, which fails the maxX and cy tests for both neighbouring
                    // pairs.
                    if (foundmaybe && maxX != 0 && cy != 0 && !m_bHaveErrorPoints)
                    {
                        // Coarse box: within 2 px horizontally and 60 px vertically of the
                        // segment's span, in either direction.
                        if (x > maxX - 2 && x < dx2 + 2 || x < maxX + 2 && x > dx2 - 2)
                            if (y > cy - 60 && y < dx3 + 60 || y < cy + 60 && y > dx3 - 60)
                                if (maxX == dx2)
                                {
                                    // A vertical segment (same column) is hit within 5 px
                                    // horizontally.
                                    if (Math.Abs(x - maxX) < 5)
                                    {
                                        m_bHaveErrorPoints = true;
                                        m_fCatchedD = (x - m_iInnerLeft) / m_fDrawingScaleD;
                                        m_fCatchedH = FromPixelJGetH(y);
                                        m_fCatchedGH = Math.Abs(gradientStandard - ch);
                                    }
                                }
                                else if (dx3 == cy)
                                {
                                    // A horizontal segment is hit within 25 px vertically.
                                    if (Math.Abs(y - cy) < 25)
                                    {
                                        m_bHaveErrorPoints = true;
                                        m_fCatchedD = (x - m_iInnerLeft) / m_fDrawingScaleD;
                                        m_fCatchedH = FromPixelJGetH(y);
                                        m_fCatchedGH = Math.Abs(gradientStandard - ch);
                                    }
                                }
                                else
                                {
                                    // ff is the negated slope in pixels and lineY the negated line
                                    // row at x, so y + lineY is the vertical distance to the line.
                                    // From (100, 200) to (200, 100): ff = 1, lineB = −300, at x
                                    // 150 lineY = −150, and cursor y 160 is 10 px off, a hit.
                                    ff = ((double)(cy - dx3)) / ((double)(dx2 - maxX));
                                    lineB = -cy - ff * maxX;
                                    lineY = ff * x + lineB;
                                    if (Math.Abs(y + lineY) < 25)
                                    {
                                        m_bHaveErrorPoints = true;
                                        m_fCatchedD = (x - m_iInnerLeft) / m_fDrawingScaleD;
                                        m_fCatchedH = FromPixelJGetH(y);
                                        m_fCatchedGH = Math.Abs(gradientStandard - ch);
                                    }
                                }
                    }
                }
                else
                {
                    // Marks this point as unplotted so the next pair fails the maxX and cy tests.
                    dx2 = 0;
                    dx3 = 0;
                }
                // Stops at the first hit, so when segments overlap the one earlier in the order
                // wins.
                if (m_bHaveErrorPoints)
                {
                    break;
                }
                gradientStandard = ch;
                maxX = dx2;
                cy = dx3;
                foundmaybe = true;
                bP = P;
            }
            if (m_bHaveErrorPoints)
            {
                // The old frame is drawn again to erase it before the new one is drawn, since
                // reversible drawing toggles pixels.
                if ((m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2) != 0) //m_iPerXm_iPerXY==0不描绘红框
                {
                    this.RV_MoveTo(m_iPerX1, m_iPerY1);
                    this.RV_LineTo(m_iPerX2, m_iPerY1);
                    this.RV_LineTo(m_iPerX2, m_iPerY2);
                    this.RV_LineTo(m_iPerX1, m_iPerY2);
                    this.RV_LineTo(m_iPerX1, m_iPerY1);
                }
                maxX = (int)(m_fCatchedD * m_fDrawingScaleD + m_iInnerLeft);
                cy = FromHGetPixelJ(m_fCatchedH);
                ddh = m_pFun.MyFloatToStr00(m_fCatchedGH, 1, m_pLineMapCfg.ThisCfg.m_iMapNoteTDot);
                // New 30 × 10 px frame just right of the catch point, vertically centred on it.
                m_iPerX1 = maxX + 2;
                m_iPerX2 = m_iPerX1 + 30;
                m_iPerY1 = cy - 5;
                m_iPerY2 = m_iPerY1 + 10;
                if ((m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2) != 0)
                {
                    this.RV_MoveTo(m_iPerX1, m_iPerY1);
                    this.RV_LineTo(m_iPerX2, m_iPerY1);
                    this.RV_LineTo(m_iPerX2, m_iPerY2);
                    this.RV_LineTo(m_iPerX1, m_iPerY2);
                    this.RV_LineTo(m_iPerX1, m_iPerY1);
                }
            }
            else
            {
                // No hit: erase any frame and zero the corners so the next hit does not erase a
                // frame that is no longer shown.
                if ((m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2) != 0)
                {
                    this.RV_MoveTo(m_iPerX1, m_iPerY1);
                    this.RV_LineTo(m_iPerX2, m_iPerY1);
                    this.RV_LineTo(m_iPerX2, m_iPerY2);
                    this.RV_LineTo(m_iPerX1, m_iPerY2);
                    this.RV_LineTo(m_iPerX1, m_iPerY1);
                }
                m_iPerX1 = 0;
                m_iPerX2 = 0;
                m_iPerY1 = 0;
                m_iPerY2 = 0;
            }
        }
        /// <summary>
        /// Tests whether the cursor is over a point name. With the button up it catches the drag
        /// source; with it down it catches a different target. It keeps the XOR frame on the caught
        /// name or on the cursor during a drag.
        /// </summary>
        private void CatchPointsByName(int x, int y)
        {
            SettlementPoints P, bP;
            double nx, cD;
            int dHH, dHHH, dx2, dx3, endX;
            bool foundmaybe = false;
            Rectangle tR;
            // Only the catch for the current phase is cleared, so the source caught before the
            // press survives the drag.
            if (m_bMouseHaveDown)
                m_bHaveCatchedSecondPoints = false;
            else
                m_bHaveCatchedFirstPoints = false;
            dx2 = dx3 = dHH = endX = 0;
            cD = 0;
            bP = null;
            for (P = OrderedSP.Next, bP = P; P != null; P = P.Next)
            {
                nx = (P.ThisData.x - bP.ThisData.x) * (P.ThisData.x - bP.ThisData.x) + (P.ThisData.y - bP.ThisData.y) * (P.ThisData.y - bP.ThisData.y);
                cD += Math.Sqrt(nx);
                // Hit box 30 px wide centred on the point column and one note font height tall in
                // the name row; a point at x 200 is hit for 185 < x < 215.
                dHH = (int)(cD * m_fDrawingScaleD + m_iInnerLeft);
                dHHH = 30;
                dx2 = dHH - dHHH / 2;
                if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                    dx3 = (int)(m_iInnerTop - 1.5 * m_iNoteFontHeight);
                else
                    dx3 = m_iInnerBottom + m_iNoteFontHeight / 2;
                dHH = dx2 + dHHH;
                endX = dx3 + m_iNoteFontHeight;
                if (x > dx2 && x < dHH && y > dx3 && y < endX)
                {
                    foundmaybe = true;
                    if (m_bMouseHaveDown)
                    {
                        m_cSp2 = m_pFun.FromBytesToString(P.ThisData.PointsName1);
                        // Hovering the source name again during the drag does not count as a
                        // target.
                        if (m_cSp1 == m_cSp2)
                            foundmaybe = false;
                        else
                        {
                            m_bHaveCatchedSecondPoints = true;
                            // Draws a thick green reversible frame at the target name's top-left
                            // corner in screen coordinates, converted by RV_MoveTo.
                            this.RV_MoveTo(dx2, dx3);
                            tR = new Rectangle(m_p1.X, m_p1.Y, 30, m_iNoteFontHeight);
                            ControlPaint.DrawReversibleFrame(tR, Color.Green, FrameStyle.Thick);
                        }
                    }
                    else
                    {
                        // Source caught; MouseMove stops panning from here until the flags clear.
                        m_cSp1 = m_pFun.FromBytesToString(P.ThisData.PointsName1);
                        m_bHaveCatchedFirstPoints = true;
                    }
                    break;
                }
                bP = P;
            }
            // While dragging, once the cursor is more than 5 px from the frame's top-left corner,
            // the frame follows the cursor from x − 8 to x + 16 on the name row.
            if (m_bMouseHaveDown && (Math.Abs(m_iPerX1 - x) > 5 || Math.Abs(m_iPerY1 - y) > 5)) //在擦出红框后,所以描绘红框的条件分两种情况
            {
                if ((m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2) != 0) //擦出红框只能擦出一次,不然就会产生红框
                {
                    this.RV_MoveTo(m_iPerX1, m_iPerY1);
                    this.RV_LineTo(m_iPerX2, m_iPerY1);
                    this.RV_LineTo(m_iPerX2, m_iPerY2);
                    this.RV_LineTo(m_iPerX1, m_iPerY2);
                    this.RV_LineTo(m_iPerX1, m_iPerY1);
                }
                m_iPerX1 = x - 8;
                m_iPerX2 = x + 16;
                m_iPerY1 = dx3;
                m_iPerY2 = endX;
                if ((m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2) != 0) //m_iPerXm_iPerXY==0的话不描绘红框
                {
                    this.RV_MoveTo(m_iPerX1, m_iPerY1);
                    this.RV_LineTo(m_iPerX2, m_iPerY1);
                    this.RV_LineTo(m_iPerX2, m_iPerY2);
                    this.RV_LineTo(m_iPerX1, m_iPerY2);
                    this.RV_LineTo(m_iPerX1, m_iPerY1);
                }
            }
            else
            {
                // With the button up, the frame sits on a hovered name and is removed when no name
                // is hovered.
                if (foundmaybe)
                {
                    if ((m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2) != 0) //擦出红框只能擦出一次,不然就会产生红框
                    {
                        this.RV_MoveTo(m_iPerX1, m_iPerY1);
                        this.RV_LineTo(m_iPerX2, m_iPerY1);
                        this.RV_LineTo(m_iPerX2, m_iPerY2);
                        this.RV_LineTo(m_iPerX1, m_iPerY2);
                        this.RV_LineTo(m_iPerX1, m_iPerY1);
                    }
                    m_iPerX1 = dx2;
                    m_iPerX2 = dHH;
                    m_iPerY1 = dx3;
                    m_iPerY2 = endX;
                    if ((m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2) != 0) //m_iPerXm_iPerXY==0的话不描绘红框
                    {
                        this.RV_MoveTo(m_iPerX1, m_iPerY1);
                        this.RV_LineTo(m_iPerX2, m_iPerY1);
                        this.RV_LineTo(m_iPerX2, m_iPerY2);
                        this.RV_LineTo(m_iPerX1, m_iPerY2);
                        this.RV_LineTo(m_iPerX1, m_iPerY1);
                    }
                }
                else
                {
                    if ((m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2) != 0) //擦出红框只能擦出一次,不然就会产生红框
                    {
                        this.RV_MoveTo(m_iPerX1, m_iPerY1);
                        this.RV_LineTo(m_iPerX2, m_iPerY1);
                        this.RV_LineTo(m_iPerX2, m_iPerY2);
                        this.RV_LineTo(m_iPerX1, m_iPerY2);
                        this.RV_LineTo(m_iPerX1, m_iPerY1);
                    }
                    m_iPerX1 = 0;
                    m_iPerX2 = 0;
                    m_iPerY1 = 0;
                    m_iPerY2 = 0;
                }
            }
        }
        /// <summary>
        /// Hover test for gradient labels; the same segment search as CatchLineOfErrors, but it
        /// stores the gradient of the hit segment, 1000 × |Δtotal| over its plan length.
        /// </summary>
        private void CatchLineOfGradient(int x, int y)
        {
            SettlementPoints P, bP;
            TTimesDate FirstTD;
            TTimesDate LastTD;
            double nx, cD;
            double ch = 0;
            double gradientValue = 0;
            double gradientStandard;
            double ff, lineB, lineY;
            int cy, maxX, dx2, dx3;
            bool foundmaybe;
            string ddh;
            PointsDataDetail cpdd = new PointsDataDetail();
            m_bHaveGradientPoints = false;
            m_comboBoxItem = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
            FirstTD = (TTimesDate)m_comboBoxItem.Value;
            m_comboBoxItem = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
            LastTD = (TTimesDate)m_comboBoxItem.Value;
            foundmaybe = false;
            dx3 = dx2 = cy = maxX = 0;
            cD = 0;
            gradientStandard = 0;
            bP = null;
            for (P = OrderedSP.Next, bP = P; P != null; P = P.Next)
            {
                nx = (P.ThisData.x - bP.ThisData.x) * (P.ThisData.x - bP.ThisData.x) + (P.ThisData.y - bP.ThisData.y) * (P.ThisData.y - bP.ThisData.y);
                cD += Math.Sqrt(nx);
                m_pFun.GetHOfTwoDay(P, cpdd, m_aCurrentBuilding.BuildingTimesDate, FirstTD, LastTD, 0, 0, false, 0, 0, false, m_pLineMapCfg.ThisCfg.m_cPointType);
                if (Math.Abs(cpdd.ThisData.fTotalS) < 9.999999e+07)
                {
                    cpdd.ThisData.fTotalS += P.ThisData.fData;
                    ch = m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] * cpdd.ThisData.fTotalS / 1000;
                    // Uses the raw total times 1000 without the display unit factor; totals 0.20
                    // and 0.50 give 200 and 500, and a length of 2 yields 150 before the tilt
                    // coefficient.
                    gradientValue = 1000 * cpdd.ThisData.fTotalS;
                    dx2 = (int)(cD * m_fDrawingScaleD + m_iInnerLeft);
                    dx3 = FromHGetPixelJ(ch);
                    if (foundmaybe && maxX != 0 && cy != 0 && !m_bHaveGradientPoints)
                    {
                        if (x > maxX - 2 && x < dx2 + 2 || x < maxX + 2 && x > dx2 - 2)
                            if (y > cy - 60 && y < dx3 + 60 || y < cy + 60 && y > dx3 - 60)
                                if (maxX == dx2)
                                {
                                    if (Math.Abs(x - maxX) < 5)
                                    {
                                        m_bHaveGradientPoints = true;
                                        m_fCatchedD = (x - m_iInnerLeft) / m_fDrawingScaleD;
                                        m_fCatchedH = FromPixelJGetH(y);
                                        m_fCatchedGH = 0;
                                        // nx still holds the squared length of this segment from
                                        // the top of the loop; coincident points keep the gradient
                                        // at 0.
                                        if (nx > 0.001)
                                            m_fCatchedGH = Math.Abs(gradientStandard - gradientValue) / Math.Sqrt(nx);
                                    }
                                }
                                else if (dx3 == cy)
                                {
                                    if (Math.Abs(y - cy) < 25)
                                    {
                                        m_bHaveGradientPoints = true;
                                        m_fCatchedD = (x - m_iInnerLeft) / m_fDrawingScaleD;
                                        m_fCatchedH = FromPixelJGetH(y);
                                        m_fCatchedGH = 0;
                                        if (nx > 0.001)
                                            m_fCatchedGH = Math.Abs(gradientStandard - gradientValue) / Math.Sqrt(nx);
                                    }
                                }
                                else
                                {
                                    ff = ((double)(cy - dx3)) / ((double)(dx2 - maxX));
                                    lineB = -cy - ff * maxX;
                                    lineY = ff * x + lineB;
                                    if (Math.Abs(y + lineY) < 25)
                                    {
                                        m_bHaveGradientPoints = true;
                                        m_fCatchedD = (x - m_iInnerLeft) / m_fDrawingScaleD;
                                        m_fCatchedH = FromPixelJGetH(y);
                                        m_fCatchedGH = 0;
                                        if (nx > 0.001)
                                            m_fCatchedGH = Math.Abs(gradientStandard - gradientValue) / Math.Sqrt(nx);
                                    }
                                }
                    }
                }
                else
                {
                    dx2 = 0;
                    dx3 = 0;
                }
                if (m_bHaveGradientPoints)
                {
                    break;
                }
                // The previous value moves on even after an invalid point, but the zeroed pixels
                // keep that pair from being tested.
                gradientStandard = gradientValue;
                maxX = dx2;
                cy = dx3;
                foundmaybe = true;
                bP = P;
            }
            // Same frame handling as CatchLineOfErrors: erase the old frame, then draw a 30 × 10
            // px frame beside the catch point.
            if (m_bHaveGradientPoints)
            {
                if ((m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2) != 0) //m_iPerXm_iPerXY==0不描绘红框
                {
                    this.RV_MoveTo(m_iPerX1, m_iPerY1);
                    this.RV_LineTo(m_iPerX2, m_iPerY1);
                    this.RV_LineTo(m_iPerX2, m_iPerY2);
                    this.RV_LineTo(m_iPerX1, m_iPerY2);
                    this.RV_LineTo(m_iPerX1, m_iPerY1);
                }
                maxX = (int)(m_fCatchedD * m_fDrawingScaleD + m_iInnerLeft);
                cy = FromHGetPixelJ(m_fCatchedH);
                ddh = m_pFun.MyFloatToStr00(m_fCatchedGH, m_fTitlEcof, m_pLineMapCfg.ThisCfg.m_iClinDot) + m_fTitlUnit;
                m_iPerX1 = maxX + 2;
                m_iPerX2 = m_iPerX1 + 30;
                m_iPerY1 = cy - 5;
                m_iPerY2 = m_iPerY1 + 10;
                if ((m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2) != 0)
                {
                    this.RV_MoveTo(m_iPerX1, m_iPerY1);
                    this.RV_LineTo(m_iPerX2, m_iPerY1);
                    this.RV_LineTo(m_iPerX2, m_iPerY2);
                    this.RV_LineTo(m_iPerX1, m_iPerY2);
                    this.RV_LineTo(m_iPerX1, m_iPerY1);
                }
            }
            else
            {
                if ((m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2) != 0)
                {
                    this.RV_MoveTo(m_iPerX1, m_iPerY1);
                    this.RV_LineTo(m_iPerX2, m_iPerY1);
                    this.RV_LineTo(m_iPerX2, m_iPerY2);
                    this.RV_LineTo(m_iPerX1, m_iPerY2);
                    this.RV_LineTo(m_iPerX1, m_iPerY1);
                }
                m_iPerX1 = 0;
                m_iPerX2 = 0;
                m_iPerY1 = 0;
                m_iPerY2 = 0;
            }
        }
        /// <summary>
        /// Moves the source point so it directly follows the target point: A, B, C, D with B
        /// dropped on D becomes A, C, D, B; C dropped on A gives A, C, B, D.
        /// </summary>
        private void ChangePointsOrder()
        {
            SettlementPoints P;
            SettlementPoints nextP = null;
            SettlementPoints tP = null;
            if (m_cSp1 == m_cSp2) return;
            int i = 0;
            // Both names must be present; otherwise nothing changes.
            for (P = OrderedSP.Next; P != null; P = P.Next)
            {
                if (m_pFun.CompareBytes(P.ThisData.PointsName1, m_cSp2) == 0) i++;
                if (m_pFun.CompareBytes(P.ThisData.PointsName1, m_cSp1) == 0) i++;
                if (i == 2) { break; }
            }
            if (P == null) return;
            // In closed-line mode the trailing repeat of the first point is detached first, so it
            // is neither moved nor used as a target.
            if (m_pLineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
            {
                nextP = OrderedSP;
                for (P = OrderedSP.Next; P.Next != null; P = P.Next) { nextP = P; }
                tP = nextP.Next;
                nextP.Next = null;
            }
            // Unlinks the source by finding its predecessor, starting from the dummy head so the
            // first point can move too.
            for (P = OrderedSP; P != null; P = P.Next)
            {
                if (m_pFun.CompareBytes(P.Next.ThisData.PointsName1, m_cSp1) == 0)
                {
                    nextP = P.Next;
                    P.Next = nextP.Next;
                    break;
                }
            }
            // Relinks the source after the target.
            for (P = OrderedSP.Next; P != null; P = P.Next)
            {
                if (m_pFun.CompareBytes(P.ThisData.PointsName1, m_cSp2) == 0)
                {
                    nextP.Next = P.Next;
                    P.Next = nextP;
                    break;
                }
            }
            // The detached closing node becomes a copy of the new first point and is appended
            // again; A, B, C, A with A dropped on C gives B, C, A, B.
            if (m_pLineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
            {
                P = OrderedSP.Next;
                m_pFun.CopyBytesToBytes(P.ThisData.PointsName1, tP.ThisData.PointsName1);
                tP.ThisData.x = P.ThisData.x;
                tP.ThisData.y = P.ThisData.y;
                tP.PNext = P.PNext;
                tP.ThisData.MeasureNumber = P.ThisData.MeasureNumber;
                tP.ThisData.PointsID = P.ThisData.PointsID;
                tP.ThisData.PointsType = P.ThisData.PointsType;
                tP.ThisData.fData = P.ThisData.fData;
                tP.Next = null;
                for (P = OrderedSP.Next; P.Next != null; P = P.Next) { }
                P.Next = tP;
            }
            // The open sketch map gets its own copy of the new order.
            if (m_cDraftMapForm != null) m_cDraftMapForm.OrderedSP = m_pFun.CopyOrderedSP(OrderedSP);
            m_pErrors = null;
            m_pGradient = null;
            pictureBox1.Invalidate();
        }
        /// <summary>
        /// Converts through m_pFun.RV_Point and the client rectangle, then to screen coordinates,
        /// which ControlPaint's reversible drawing expects.
        /// </summary>
        private void RV_MoveTo(double x, double y)
        {
            m_p1 = this.m_pFun.RV_Point(x, y, pictureBox1.ClientRectangle);
            m_p1 = pictureBox1.PointToScreen(m_p1);
        }
        /// <summary>
        /// Reversible lines toggle pixels, so drawing the same line twice removes it; every frame
        /// here is erased by repeating its five-point path.
        /// </summary>
        private void RV_LineTo(double x, double y)
        {
            m_p2 = this.m_pFun.RV_Point(x, y, pictureBox1.ClientRectangle);
            m_p2 = pictureBox1.PointToScreen(m_p2);
            ControlPaint.DrawReversibleLine(m_p1, m_p2, Color.Red);
            m_p1 = m_p2;
        }

        /// <summary>
        /// Syncs the distance check with the config, and disables manual ordering while automatic
        /// ordering is configured.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            MarkDistance.Checked = m_pLineMapCfg.ThisCfg.m_bPartLine;
            SetPointsOrder.Enabled = !m_pLineMapCfg.ThisCfg.m_bLoadsLine;
        }

        /// <summary>
        /// Forces a full reload and clears panning; Refresh repaints at once.
        /// </summary>
        private void MapRefresh_Click(object sender, EventArgs e)
        {
            m_bHaveLoadedDate = false;
            m_iDx = 0;
            m_iDy = 0;
            pictureBox1.Refresh();
        }

        /// <summary>
        /// Passes the current scales, the value unit's scale parameter and the map name to the size
        /// dialog; on OK both scales are taken from the shared message and the map is redrawn.
        /// </summary>
        private void SetMapScale_Click(object sender, EventArgs e)
        {
            m_pCommonMessage.fMapScale = m_fDrawingScaleD;
            m_pCommonMessage.fHScale = m_fDrawingScaleH;
            m_pCommonMessage.fScaleParameterH = m_pFun.fScaleParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit];
            m_pCommonMessage.bLoadsLine = false;
            TAdjustMapSizeForm m_cAdjustMapSizeForm = new TAdjustMapSizeForm(m_cMapName, "裂缝变化", 7, null, m_pCommonMessage, m_fDpiX, m_fDpiY);
            m_cAdjustMapSizeForm.m_pLineMapCfg = m_pLineMapCfg;
            if (m_cAdjustMapSizeForm.ShowDialog() == DialogResult.OK)
            {
                m_fDrawingScaleD = m_pCommonMessage.fMapScale;
                m_fDrawingScaleH = m_pCommonMessage.fHScale;
                pictureBox1.Refresh();
            }
            m_cAdjustMapSizeForm.Dispose();
        }

        /// <summary>
        /// Creates the sketch-map window once, with its own copy of the order, shows it and starts
        /// the 200 ms timer that polls it for a chosen order or a close request.
        /// </summary>
        private void DisplayMap_Click(object sender, EventArgs e)
        {
            if (m_cDraftMapForm == null)
            {
                m_cDraftMapForm = new TDraftMapForm(m_pLineMapCfg);
                m_cDraftMapForm.Text = "参考略图/选择裂缝测点序列:" + this.Text;
                m_cDraftMapForm.OrderedSP = m_pFun.CopyOrderedSP(OrderedSP);
                m_cDraftMapForm.CurrentProject = m_cCurrentProject;
                m_cDraftMapForm.CurrentBuilding = m_aCurrentBuilding;
            }
            m_cDraftMapForm.Show();
            timer1.Enabled = true;
        }

        /// <summary>
        /// The three interactive modes are mutually exclusive; choosing one clears the others, and
        /// choosing it again turns it off.
        /// </summary>
        private void SetPointsOrder_Click(object sender, EventArgs e)
        {
            SetPointsOrder.Checked = !SetPointsOrder.Checked;
            MarkGradient.Checked = false;
            MarkPointsError.Checked = false;
        }

        /// <summary>
        /// Toggles the distance arrows in the config itself, so the choice persists with the
        /// configuration.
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
        /// Opens the drawing settings. On OK the default order is rebuilt and, if the last combo
        /// entry is the default one, its text is replaced; a reload is then forced.
        /// </summary>
        private void MapCfg_Click(object sender, EventArgs e)
         {
            TGradientMapCfg1Form m_cPJMapCfg1Form = new TGradientMapCfg1Form(m_pSysconfig, (int)DataType.Crackmeter);
            m_cPJMapCfg1Form.Text = "绘图配置";

            //开始绘图配置
            if (m_cPJMapCfg1Form.ShowDialog() == DialogResult.OK)
            {
                { GetPointsOrder(); }
                //测点序列加入下拉列表
                string strPointsOrder =  m_pFun.GetPointsOrderString(this.OrderedSP);
                // Only the trailing entry carrying the default prefix is refreshed; user-entered
                // orders stay as they are.
                if (comboBox3.Items[comboBox3.Items.Count - 1].ToString().Contains("默认:"))
                {
                    // Blocks comboBox3_SelectedIndexChanged while the list is edited, so the
                    // temporary removal does not overwrite CurrentZKT.
                    m_bCanSelect = false;
                    comboBox3.Items.RemoveAt(comboBox3.Items.Count - 1);
                    ComboBoxItem m_item = new ComboBoxItem("默认:" + strPointsOrder, null);
                    comboBox3.Items.Add(m_item);
                    // Restores the building's stored order index, which may be any entry, not only
                    // the default.
                    comboBox3.SelectedIndex = m_aCurrentBuilding.ThisData.CurrentZKT;
                    m_bCanSelect = true;
                }

                m_cSTPjsData.bSTDataSaved = false;
                m_bHaveLoadedDate = false; //引起重绘
                pictureBox1.Refresh();
            }
            m_cPJMapCfg1Form.Dispose();
            //结束绘图配置
        }

        /// <summary>
        /// Finds the segment under the cursor, using the same geometry as the label hit tests but
        /// only 2 px of vertical slack in the coarse box, and hands its two point names to the
        /// sketch map for highlighting; with no hit both names are cleared.
        /// </summary>
        private void GetCurrentForDraftMap(int x, int y)
        {
            SettlementPoints P, bP;
            TTimesDate FirstTD;
            TTimesDate LastTD;
            double cD, D;
            double ch = 0;
            double ff, lineB, lineY;
            int cy, maxX, dx2, dx3;
            bool foundmaybe;
            PointsDataDetail cpdd = new PointsDataDetail();
            foundmaybe = false;
            m_comboBoxItem = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
            FirstTD = (TTimesDate)m_comboBoxItem.Value;
            m_comboBoxItem = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
            LastTD = (TTimesDate)m_comboBoxItem.Value;
            dx3 = dx2 = cy = maxX = 0;
            D = 0;
            bP = null;
            for (P = OrderedSP.Next, bP = P; P != null; P = P.Next)
            {
                cD = m_pFun.SDistance(P, bP);
                D += cD;
                m_pFun.GetHOfTwoDay(P, cpdd, m_aCurrentBuilding.BuildingTimesDate, FirstTD, LastTD, 0, 0, false, 0, 0, false, m_pLineMapCfg.ThisCfg.m_cPointType);
                if (Math.Abs(cpdd.ThisData.fTotalS) < 9.999999e+07)
                {
                    cpdd.ThisData.fTotalS += P.ThisData.fData;
                    ch = m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] * cpdd.ThisData.fTotalS / 1000;
                    dx2 = (int)(D * m_fDrawingScaleD + m_iInnerLeft);
                    dx3 = FromHGetPixelJ(ch);
                    if (x > maxX - 2 && x < dx2 + 2 || x < maxX + 2 && x > dx2 - 2)
                        if (y > cy - 2 && y < dx3 + 2 || y < cy + 2 && y > dx3 - 2)
                            if (maxX == dx2)
                            {
                                if (Math.Abs(x - maxX) < 5) foundmaybe = true;
                            }
                            else if (dx3 == cy)
                            {
                                if (Math.Abs(y - cy) < 25) foundmaybe = true;
                            }
                            else
                            {
                                ff = ((double)(cy - dx3)) / ((double)(dx2 - maxX));
                                lineB = -cy - ff * maxX;
                                lineY = ff * x + lineB;
                                if (Math.Abs(y + lineY) < 25) foundmaybe = true;
                            }
                }
                else
                {
                    dx2 = 0;
                    dx3 = 0;
                }
                if (foundmaybe)
                {
                    break;
                }
                maxX = dx2;
                cy = dx3;
                bP = P;
            }
            if (foundmaybe)
            {
                // bP is the previous point and P the current one at the moment the loop broke.
                m_cDraftMapForm.cpName1 = m_pFun.FromBytesToString(bP.ThisData.PointsName1);
                m_cDraftMapForm.cpName2 = m_pFun.FromBytesToString(P.ThisData.PointsName1);
            }
            else
            {
                m_cDraftMapForm.cpName1 = "";
                m_cDraftMapForm.cpName2 = "";
            }
            m_cDraftMapForm.pictureBox1.Refresh();
        }
        /// <summary>
        /// Polls the sketch map: takes over a selected order when automatic ordering is configured,
        /// otherwise refuses it with a message, and stops polling and disposes the window when it
        /// asks to close.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (m_cDraftMapForm == null) return;
            if (m_cDraftMapForm.HaveSelectedAnOrder)
            {
                if (!m_pLineMapCfg.ThisCfg.m_bLoadsLine)
                {
                    m_cDraftMapForm.HaveSelectedAnOrder = false;
                    System.Windows.Forms.MessageBox.Show("自动排序:请在裂缝变化展开图(1)绘图配置中选择[自动排列测点序列].");
                    return;
                }
                // The order is taken as is, and the window's reference is cleared so the same list
                // is not handed over twice.
                this.OrderedSP = m_cDraftMapForm.SelectedOrderedSP;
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
        /// Closes the sketch map, saves edited orders to the original building and copies the
        /// chosen order index back, since all edits were made on the clone.
        /// </summary>
        private void LF_ZhanKai1Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_cDraftMapForm != null)
            {
                timer1.Enabled = false;
                m_cDraftMapForm.Dispose();
                m_cDraftMapForm = null;
            }

            // Set only after the order input dialog has run.
            if (m_bZKTCganged)
            {
                m_pFun.SaveZKTOrders(m_aCurrentBuilding, m_cBakTCB, m_cDelectedZKTString);
                m_cSTPjsData.bSTDataSaved = false;
            }
            if (m_cBakTCB != null) m_cBakTCB.ThisData.CurrentZKT = m_aCurrentBuilding.ThisData.CurrentZKT;

        }
        /// <summary>
        /// Renders the map at full paper size with panning cleared into a new bitmap, saves it in
        /// the format given by the file extension (unknown extensions use PNG), then restores the
        /// screen view.
        /// </summary>
        private void PictureSaveToFile_Click(object sender, EventArgs e)
        {
            int H1 = m_iDx;
            int H2 = m_iDy;

            saveFileDialog1.DefaultExt = "png";
            saveFileDialog1.Filter = "BMP图形文件(*.bmp)|*.bmp|JPEG图形文件(*.jpeg)|*.jpeg|JPEG图形文件(*.jpg)|*.jpg|网络图形文件(*.png)|*.png";
            saveFileDialog1.Title = "保存图形文件";
            saveFileDialog1.FileName = m_cMapName + "_1";
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                m_Bitmap = null;
                m_Bitmap = m_pFun.GetABitmap(m_pCommonMessage.iMapWidth + 1, m_pCommonMessage.iMapHeight + 1);
                if (m_Bitmap == null) return;
                try
                {
                // Refresh paints synchronously, so the Paint handler draws into m_Bitmap before
                // the switch below saves it.
                m_iCanvasType = 1;
                m_iDx = 0;
                m_iDy = 0;
                pictureBox1.Refresh();

                string ss;
                ss = Path.GetExtension(saveFileDialog1.FileName).ToLower();
                switch (ss)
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
                // Runs even when saving throws, so the screen view, pan offsets and bitmap are
                // always restored or released.
                m_iCanvasType = 0;
                m_iDx = H1;
                m_iDy = H2;
                pictureBox1.Refresh();
                m_Bitmap.Dispose();
                m_Bitmap = null;
                }
            }
        }
        /// <summary>
        /// Draws the pre-rendered bitmap at the origin; with OriginAtMargins the origin is the
        /// top-left margin corner.
        /// </summary>
        private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            e.Graphics.DrawImage(m_Bitmap, 0, 0, m_Bitmap.Width, m_Bitmap.Height);
        }
        /// <summary>
        /// Renders the map into a bitmap exactly as the save handler does, restores the screen
        /// view, then shows a print preview that prints that bitmap.
        /// </summary>
        private void PrintPicture_Click(object sender, EventArgs e)
        {
            int H1 = m_iDx;
            int H2 = m_iDy;

            m_Bitmap = null;
            m_Bitmap = m_pFun.GetABitmap(m_pCommonMessage.iMapWidth + 1, m_pCommonMessage.iMapHeight + 1);
            if (m_Bitmap == null) return;
            m_iCanvasType = 1;
            m_iDx = 0;
            m_iDy = 0;
            pictureBox1.Refresh();

            m_iCanvasType = 0;
            m_iDx = H1;
            m_iDy = H2;
            pictureBox1.Refresh();

            PrintDocument newDocument = new PrintDocument();
            newDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(printDocument1_PrintPage);
            newDocument.OriginAtMargins = true;
            newDocument.DocumentName = m_cMapName;
            m_pFun.SetPageMargins(newDocument, m_Bitmap);
            printPreviewDialog1.Document = newDocument;
            // The bitmap must stay alive until the preview closes, because printing pages reads
            // it; it is disposed only afterwards.
            printPreviewDialog1.ShowDialog();
            m_Bitmap.Dispose();
            m_Bitmap = null;
            newDocument.Dispose();
        }

        /// <summary>
        /// Replays the whole paint with m_iCanvasType 3, so every drawing step writes lines,
        /// circles and text to a fresh DXF writer, then restores the screen view and saves the
        /// file.
        /// </summary>
        private void DXFR141_Click(object sender, EventArgs e)
        {
            int H1 = m_iDx;
            int H2 = m_iDy;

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
                // Unit scale and zero offsets, so DXF coordinates equal the pixel positions of an
                // unpanned paint.
                m_DXFR14Form.AdjustScale = 1;
                m_DXFR14Form.fOffsetX = 0;
                m_DXFR14Form.fOffsetY = 0;
                pictureBox1.Refresh();
                m_iCanvasType = 0;
                m_iDx = H1;
                m_iDy = H2;
                pictureBox1.Refresh();
                m_DXFR14Form.SaveToDxfFile(saveFileDialog1.FileName);
                m_DXFR14Form.Dispose();
                m_DXFR14Form = null;
            }
        }
        /// <summary>
        /// After the first display: validates the selection, loads the crack-meter line map
        /// settings, then builds the order list.
        /// </summary>
        private void LF_ZhanKai1Form_Shown(object sender, EventArgs e)
        {
            // Returns only when validation failed and either no building was cloned or the form
            // was already closed.
            if (!TestCurrentNode() && (m_aCurrentBuilding == null || this.IsDisposed)) return;
            m_pLineMapCfg = m_pFun.GetALineMapCfg(m_pSysconfig, (int)DataType.Crackmeter, (int)MapTypeNum.LF_ZhanKai);
            SetZKTCombox();
        }
        /// <summary>
        /// Rebuilds the default order and hands it to InsertZKTStrings with the order combo; if
        /// that leaves no selection, the picture box is disabled.
        /// </summary>
        private void SetZKTCombox()
        {
            GetPointsOrder();
            string strPointsOrder = m_pFun.GetPointsOrderString(this.OrderedSP);
            //测点序列加入下拉列表
            m_pFun.InsertZKTStrings(strPointsOrder, m_aCurrentBuilding, comboBox3);
            if(comboBox3.SelectedIndex < 0) pictureBox1.Enabled = false;
        }
        /// <summary>
        /// Opens the order editor with every checked point as the pool of choices, then rebuilds
        /// the order combo and marks the orders as changed, whatever the dialog returned.
        /// </summary>
        private void InputOrder_Click(object sender, EventArgs e)
        {
            TInputPointsOrderForm m_cInputPointsOrderForm = new TInputPointsOrderForm(m_pLineMapCfg);
            m_cInputPointsOrderForm.Text = InputOrder.Text + ":" + this.Text;
            SettlementPoints saveP = this.OrderedSP;
            // Automatic ordering is switched off for this one GetPointsOrder call so the pool
            // comes from the tree; the flag and the current order are restored right after.
            bool s = m_pLineMapCfg.ThisCfg.m_bLoadsLine; m_pLineMapCfg.ThisCfg.m_bLoadsLine = false;
            GetPointsOrder();
            m_cInputPointsOrderForm.TotalOrderedSP = this.OrderedSP;
            m_pLineMapCfg.ThisCfg.m_bLoadsLine =s;
            this.OrderedSP = saveP;
            m_cInputPointsOrderForm.CurrentProject = m_cCurrentProject;
            m_cInputPointsOrderForm.CurrentBuilding = m_aCurrentBuilding;
            m_cInputPointsOrderForm.m_cDelectedZKTString = m_cDelectedZKTString;
            for (int i = 0; i < comboBox3.Items.Count; i++)
                m_cInputPointsOrderForm.comboBox1.Items.Add(comboBox3.Items[i].ToString()); //直接引用会产生框内出现空白
            m_cInputPointsOrderForm.ShowDialog();
            m_bZKTCganged = true;
            SetZKTCombox();
            m_cInputPointsOrderForm.Dispose();
        }
        /// <summary>
        /// False while MapCfg_Click replaces the default combo entry.
        /// </summary>
        bool m_bCanSelect = true;
        /// <summary>
        /// Set once the order editor has run; triggers SaveZKTOrders when the form closes.
        /// </summary>
        bool m_bZKTCganged = false;
        /// <summary>
        /// Number of points in the current order as returned by SetPointsOrderID.
        /// </summary>
        int m_iPointNums = 0;
 
        /// <summary>
        /// A new order selection marks project data unsaved, stores the index on the clone and
        /// forces a reload that re-parses the combo text.
        /// </summary>
        private void comboBox3_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(!m_bCanSelect) return;
            pictureBox1.Enabled = true;
            m_cSTPjsData.bSTDataSaved = false;
            m_bHaveLoadedDate = false; //引起重绘

            m_aCurrentBuilding.ThisData.CurrentZKT = comboBox3.SelectedIndex;
            pictureBox1.Refresh();
        }

        /// <summary>
        /// Node of a singly linked label list: d is the distance along the profile and h the value
        /// in display units at the click, gh the formatted label text. The list's first node is a
        /// dummy head.
        /// </summary>
        public class GandE
        {
            public double d;
            public double h;
            public string gh;
            public LF_ZhanKai1Form.GandE Next;
            public GandE()
            {
            }
        }
    }
}
