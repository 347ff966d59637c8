/*
 * Draws combined line charts of per-point series for one building object onto a picture box, or
 * into a bitmap or a DXF writer for export. Painting drives the work: the form's Paint checks the
 * tree selection with TestCurrentNode, and the picture box's Paint calls SettlementLineMass. That
 * pass rebuilds the series list headed by m_pTMassPointData whenever m_bHaveLoadedDate is false,
 * then derives ranges, scales and layout in m_MapParameters and draws through TFunctions. Combo
 * boxes, menu items and dialogs change that shared state and invalidate the form. m_iCanvasType
 * picks the drawing target; export handlers set it, refresh synchronously, then restore it and the
 * pan offsets.
 */
namespace Settlement10x
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Drawing.Printing;
    using System.IO;
    using System.Windows.Forms;
    using Microsoft.CSharp;

    public class SPWY_MassLineForm : Form
    {
        /// <summary>
        /// Shared helper that holds the pen, font, color table and size limits used below; nearly
        /// every load, range and drawing step is handed to it together with m_MapParameters.
        /// </summary>
        private TFunctions m_pFun = new TFunctions();
        /// <summary>
        /// Selects which loader runs (3 and 4: checked points of the bound tree node, 5:
        /// m_cCurrentPoint only, 6: the building mean) and whether speeds are swapped into H, which
        /// happens for every type except 3.
        /// </summary>
        public int m_iMapType;
        public string m_cProjectName;
        /// <summary>
        /// False makes the next SettlementLineMass rebuild the series list, refill the period combo
        /// boxes and recompute the scale; handlers clear it to request a reload.
        /// </summary>
        public bool m_bHaveLoadedDate;
        public SysConfig m_pSysconfig;
        public TCommonMessage m_pCommonMessage;
        private TSTProject m_cCurrentProject;
        private Building m_cCurrentBuilding;
        /// <summary>
        /// Set from outside; only map type 5 reads it, as the single point whose series is loaded
        /// and whose name appears in m_cMapName.
        /// </summary>
        public SettlementPoints m_cCurrentPoint;
        /// <summary>
        /// Re-resolved from the shared message on every TestCurrentNode call; m_cBakTCB keeps the
        /// first one accepted, and a later node that resolves to a different object closes the
        /// form.
        /// </summary>
        private Building m_cTCB = null;
        private TreeNode m_cTCBNode;
        private Building m_cBakTCB = null;
        private TreeNode m_cCurrentBuildingNode;
        /// <summary>
        /// Its bSTDataSaved flag is cleared whenever the start-period combo or the configuration
        /// dialog changes the shared line-map configuration.
        /// </summary>
        public TSettlementData m_cSTPjsData = null;
        /// <summary>
        /// Sentinel head of the series list: real entries start at MNext, and each entry's PNext is
        /// itself a sentinel whose Next holds the readings. When a loads entry exists it is
        /// appended last, which lets several loops stop at it.
        /// </summary>
        private TMassPointsData m_pTMassPointData = null;
        /// <summary>
        /// Points at the loads entry appended by PreLoadsPointer; SetLoads builds its readings on
        /// demand whenever PNext is null, and comboBox1_SelectedIndexChanged throws them away so
        /// they follow the selected series.
        /// </summary>
        private TMassPointsData m_MLoadsData = null;
        /// <summary>
        /// State shared with TFunctions for one drawing pass: config, ranges, scales, inner
        /// rectangle and canvas. A negative fDrawingScaleD means the scale is recomputed on the
        /// next paint.
        /// </summary>
        private TMapParameters m_MapParameters = new TMapParameters();
        private bool m_bResetNamePosition;
        private string m_cPointName;
        private string m_cMapName;
        private string m_cDataFileName;
        /// <summary>
        /// Never changed in this form; passed to the line, mark and note routines, and reserving
        /// room for part-line notes happens only when it is 1.
        /// </summary>
        private int m_iDrawDirection = 1;
        /// <summary>
        /// Text box of the caught curve name, in picture-box pixels. m_iTextLeft equal to
        /// m_iTextRight means no XOR frame is on screen, so nothing has to be erased.
        /// </summary>
        private int m_iTextLeft;
        private int m_iTextRight;
        private int m_iTextTop;
        private int m_iTextBottom;
        /// <summary>
        /// Ends of the leader line last drawn in XOR mode; kept so the next call can draw it again,
        /// which erases it.
        /// </summary>
        private int m_iFromx;
        private int m_iFromy;
        private int m_iTox;
        private int m_iToy;
        /// <summary>
        /// True while the pointer rests on, or drags, a curve-name box; it turns a left drag from
        /// panning into moving that name.
        /// </summary>
        private bool m_bCatchedName = false;
        private TreeNode m_cCurrentNode = null;
        private TMassPointsData m_pMCurrentPoint = null;
        /// <summary>
        /// Number of points whose Checked equals 7 at the last check; when the count changes, the
        /// data are reloaded.
        /// </summary>
        private int m_iMCurrentPointNum = 0;
        /// <summary>
        /// Rotating counters used by SetMPointData: m_im gives each new series a mark type from 0
        /// to 20, and m_i indexes the first 20 entries of the color table.
        /// </summary>
        private int m_im;
        private int m_i;
        private int m_iMouseX;
        private int m_iMouseY;
        /// <summary>
        /// Drawing target of the next paint: 0 the screen, 1 m_Bitmap, 3 the DXF writer in
        /// m_DXFR14Form. Export handlers set it around a synchronous Refresh.
        /// </summary>
        private int m_iCanvasType = 0;
        private TInformationForm ShowInsertPForm = null;
        /// <summary>
        /// Pan offsets in pixels, subtracted from the map's inner rectangle; dragging and zooming
        /// change them, while a scale recompute or an export sets them to zero.
        /// </summary>
        private int m_iDx = 0;
        private int m_iDy = 0;
        /// <summary>
        /// Number of series loaded by the point loaders; above 1, DrawingPointMarks numbers the
        /// series, otherwise it passes -1. GetOneBuildingsMean leaves it at 0.
        /// </summary>
        private int m_iDrawMarkExamples;
        /// <summary>
        /// Pen position and end point for reversible drawing, both in screen coordinates.
        /// </summary>
        private Point m_p1 = Point.Empty;
        private Point m_p2 = Point.Empty;
        private TDXFR14Form m_DXFR14Form = null;
        /// <summary>
        /// Resolution of the Graphics last painted on, so a bitmap export computes its scale at the
        /// bitmap's DPI; also passed to the size dialog.
        /// </summary>
        private double m_fDpiX;
        private double m_fDpiY;
        /// <summary>
        /// Export target while m_iCanvasType is 1; the save and print handlers create and dispose
        /// it, and the print page handler reads it.
        /// </summary>
        private Bitmap m_Bitmap = null;
        /// <summary>
        /// False while SetUpDowns refills the period combo boxes, so comboBox6_SelectedIndexChanged
        /// ignores the selections made during filling.
        /// </summary>
        private bool Reload = false;
        private IContainer components = null;
        private Panel panel1;
        private Panel panel2;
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
        private PictureBox pictureBox1;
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
        private ColorDialog colorDialog1;
        private Button button1;
        private SaveFileDialog saveFileDialog1;
        private PrintPreviewDialog printPreviewDialog1;
        private CheckBox checkBox1;

        public SPWY_MassLineForm()
        {
            this.InitializeComponent();
            // The designer does not wire MouseWheel; it is hooked here so the wheel zooms about
            // the pointer through MouseDownAndDrag.
            this.pictureBox1.MouseWheel += new MouseEventHandler(this.pictureBox1_MouseWheel);
            // Negative scales pass the fDrawingScaleD < 1E-06 test in SettlementLineMass, so the
            // first paint computes a fitting scale.
            this.m_MapParameters.fDrawingScaleD = -1.0;
            this.m_MapParameters.fDrawingScaleT = -1.0;
            this.m_MapParameters.fSpeedEcof = 1.0;
            // SetMapCfgs loads the configuration at the first data load.
            this.m_MapParameters.LineMapCfg = null;
            // The cursor is read from a resource stored alongside this form's type.
            this.Cursor = new Cursor(base.GetType(), "CursorHand.cur");
            this.AdjustNoteBoxDis();
        }

        /// <summary>
        /// Places each toolbar control just right of the one before it, in reading order. The order
        /// matters because each call uses the neighbour's position as set by the previous call.
        /// button1 is anchored to label4, the same anchor comboBox4 uses.
        /// </summary>
        private void AdjustNoteBoxDis()
        {
            this.m_pFun.AdjustToRight(this.label66, this.comboBox6);
            this.m_pFun.AdjustToRight(this.comboBox6, this.label5);
            this.m_pFun.AdjustToRight(this.label5, this.label8);
            this.m_pFun.AdjustToRight(this.label8, this.comboBox3);
            this.m_pFun.AdjustToRight(this.comboBox3, this.label4);
            this.m_pFun.AdjustToRight(this.label4, this.comboBox4);
            this.m_pFun.AdjustToRight(this.comboBox4, this.label10);
            this.m_pFun.AdjustToRight(this.label7, this.comboBox1);
            this.m_pFun.AdjustToRight(this.comboBox1, this.panel2);
            this.m_pFun.AdjustToRight(this.label4, this.button1);
        }

        /// <summary>
        /// Runs on every form repaint. It publishes through the shared message which chart type
        /// this window shows, then checks the selection and repaints the picture box synchronously
        /// with Refresh. When TestCurrentNode closes the form, nothing is drawn.
        /// </summary>
        private void SPWY_MassLineFrom_Paint(object sender, PaintEventArgs e)
        {
            this.m_pCommonMessage.iCurrentMapType = this.m_iMapType;
            if (this.TestCurrentNode())
            {
                this.pictureBox1.Refresh();
            }
        }

        /// <summary>
        /// Binds the form to one building object and decides whether drawing may go on. Each call
        /// re-resolves m_cTCB from the shared message, but checks it only when the selected tree
        /// node changed: no object, a BuildingID other than 11, or an object other than the first
        /// one accepted each close the form. It then counts points with Checked equal to 7: none
        /// closes the form, and a count different from last time clears m_bHaveLoadedDate. Returns
        /// false once Close has been called.
        /// </summary>
        private bool TestCurrentNode()
        {
            this.m_cTCBNode = this.m_pFun.GetTCBNode(this.m_pCommonMessage.CurrentBuildingNode, this.m_pCommonMessage.CurrentBuildingLayerNode);
            this.m_cTCB = this.m_pFun.GetTCB(this.m_pCommonMessage.CurrentBuilding, this.m_pCommonMessage.CurrentBuildingLayer);
            if (this.m_cCurrentNode != this.m_pCommonMessage.CurrentNode)
            {
                this.m_cCurrentNode = this.m_pCommonMessage.CurrentNode;
                this.m_cCurrentProject = this.m_pCommonMessage.CurrentProject;
                if (this.m_cTCB == null)
                {
                    base.Close();
                    return false;
                }
                if (this.m_cTCB.ThisData.BuildingID != 11)
                {
                    base.Close();
                    return false;
                }
                // The first accepted object becomes the one this form serves for its lifetime; the
                // count and the load flag are reset so that the first pass loads.
                if (this.m_cBakTCB == null)
                {
                    this.m_cBakTCB = this.m_cTCB;
                    this.m_cCurrentBuilding = this.m_cTCB;
                    this.m_cCurrentBuildingNode = this.m_cTCBNode;
                    this.m_iMCurrentPointNum = 0;
                    this.m_bHaveLoadedDate = false;
                }
                else if (this.m_cBakTCB != this.m_cTCB)
                {
                    base.Close();
                    return false;
                }
            }
            int num = 0;
            // Walks the bound building's own point list, not the tree node, to count the points.
            for (SettlementPoints points = this.m_cCurrentBuilding.SNext; points != null; points = points.Next)
            {
                if (points.ThisData.Checked == 7)
                {
                    num++;
                }
            }
            if (num == 0)
            {
                base.Close();
                return false;
            }
            // Example: three points checked last time and a fourth checked now give num 4, which
            // differs from 3, so the next SettlementLineMass reloads every series.
            if (num != this.m_iMCurrentPointNum)
            {
                this.m_iMCurrentPointNum = num;
                this.m_bHaveLoadedDate = false;
            }
            return true;
        }

        /// <summary>
        /// Paint handler of the picture box. In bitmap mode it draws into m_Bitmap instead of the
        /// screen, records the DPI of whichever surface is used, and hands off to
        /// SettlementLineMass.
        /// </summary>
        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            // Under Mono a form covered by its controls gets no Paint of its own when first shown,
            // so the first picture paint runs the form's TestCurrentNode itself.
            if (m_cCurrentBuilding == null && !TestCurrentNode()) return;
            if (this.m_iCanvasType == 1)
            {
                graphics = Graphics.FromImage(this.m_Bitmap);
            }
            // HighSpeed smoothing draws lines without anti-aliasing.
            graphics.SmoothingMode = SmoothingMode.HighSpeed;
            this.m_fDpiX = graphics.DpiX;
            this.m_fDpiY = graphics.DpiY;
            this.SettlementLineMass(graphics);
        }

        /// <summary>
        /// One full drawing pass in a fixed order. It reloads the data if needed and picks the
        /// canvas. It then works out the day span, note values, speeds, units, value ranges, the
        /// scale and the inner rectangle. Last it draws the grid, axis notes, marks, lines, names,
        /// loads line, part lines and title block. For every type except 3, SwpBuffer(0) puts
        /// speeds into H before scaling and drawing, and SwpBuffer(1) puts the measured values back
        /// at the end.
        /// </summary>
        private void SettlementLineMass(Graphics gs)
        {
            int width;
            int height;
            bool flag;
            double num7;
            // One-element array so GetSpeedUnit can return the speed factor alongside the unit
            // text.
            double[] speedEcof = new double[1];
            if (!this.m_bHaveLoadedDate)
            {
                // The config and building parameters must be in place before the loaders run,
                // because the loaders read LineMapCfg.
                this.SetMapCfgs();
                switch (this.m_iMapType)
                {
                    case 3:
                    case 4:
                        this.m_bHaveLoadedDate = this.LoadPointFile();
                        this.checkBox1.Visible = true;
                        // The box shows the inverse of m_bDrawAllTimes. Changing it here raises
                        // checkBox1_CheckedChanged, which writes the same value back and
                        // invalidates the form.
                        this.checkBox1.Checked = !this.m_MapParameters.LineMapCfg.ThisCfg.m_bDrawAllTimes;
                        break;

                    case 5:
                        this.m_bHaveLoadedDate = this.LoadPointData();
                        break;

                    case 6:
                        this.m_bHaveLoadedDate = this.GetOneBuildingsMean();
                        break;
                }
                // A loader that finds nothing to draw has already called Close. Map types outside
                // 3 to 6 leave the flag false and close here as well.
                if (!this.m_bHaveLoadedDate)
                {
                    base.Close();
                    return;
                }
                else
                {
                    // After a load this refills the period combo boxes and empties the caught-name
                    // text box, so no frame is erased. It also forces a new scale and forgets the
                    // caught series.
                    this.SetUpDowns();
                    this.m_bResetNamePosition = true;
                    this.m_iTextLeft = this.m_iTextRight;
                    this.m_MapParameters.fDrawingScaleD = -1.0;
                    this.m_pMCurrentPoint = null;
                }
            }
            // flag true means drawing with GDI+ on the canvas, false means writing DXF; every
            // drawing call below receives it.
            flag = true;
            // Width and height follow the form for the screen and DXF targets and the bitmap for
            // export. Mode 3 also hands the DXF writer and the form height to TFunctions; DXF y
            // values are written as iHeight minus the screen y, which flips the axis.
            switch (this.m_iCanvasType)
            {
                case 0:
                    this.m_MapParameters.Canvas = gs;
                    width = base.Width;
                    height = base.Height;
                    break;

                case 1:
                    this.m_MapParameters.Canvas = gs;
                    width = this.m_Bitmap.Width;
                    height = this.m_Bitmap.Height;
                    break;

                case 3:
                    this.m_MapParameters.Canvas = gs;
                    width = base.Width;
                    height = base.Height;
                    this.m_MapParameters.DXFR14Form = this.m_DXFR14Form;
                    this.m_MapParameters.iHeight = base.Height;
                    flag = false;
                    break;
            }
            // In DXF mode the canvas is still the screen Graphics, so the picture box is cleared
            // as well.
            this.m_MapParameters.Canvas.Clear(Color.White);
            // Only the white background is drawn when no day span can be taken from the selected
            // periods.
            if (this.m_pFun.GetFromDayAndToDay(this.m_MapParameters))
            {
                this.CalCulateDays();
                this.CalCulateSettlementNotesMassSPWY();
                // When m_iSpeedType is 1, each reading's Speed is replaced by ThisSpeed, and the
                // change lasts until the next reload.
                if (this.m_MapParameters.LineMapCfg.ThisCfg.m_iSpeedType == 1)
                {
                    this.DealwithThisSpeed();
                }
                this.m_pFun.GetNoteHeight(this.m_MapParameters);
                this.m_MapParameters.cSpeedUnit = this.m_pFun.GetSpeedUnit(this.m_MapParameters.LineMapCfg.ThisCfg.m_iSpeedUnit, this.m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteHUnit, speedEcof);
                this.m_MapParameters.fSpeedEcof = speedEcof[0];
                this.GetMaxMinHandDays();
                // Type 3 plots the measured values on the H grid. Other types plot speeds: the
                // speed range and interval are copied into the H slots, which overwrites
                // m_iMapNoteHIntever in the shared config. SwpBuffer(0) then moves the scaled
                // speeds into H so the H-based routines draw them.
                if (this.m_iMapType == 3)
                {
                    this.m_pFun.GetHNoteUnitandDatascaleSPWY(0, this.m_MapParameters);
                }
                else
                {
                    this.m_pFun.GetHNoteUnitandDatascaleSPWY(2, this.m_MapParameters);
                    this.m_MapParameters.iMaxH = this.m_MapParameters.iMaxS;
                    this.m_MapParameters.iMinH = this.m_MapParameters.iMinS;
                    this.m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteHIntever = this.m_MapParameters.LineMapCfg.ThisCfg.m_iMapSpeedIntever;
                    this.SwpBuffer(0);
                }
                // Runs only when the scale was invalidated: it fits the configured map size at the
                // current DPI and drops any panning.
                if (this.m_MapParameters.fDrawingScaleD < 1E-06)
                {
                    this.m_pFun.GetMapScale(this.m_MapParameters.LineMapCfg.ThisCfg.m_iMapWidth, this.m_MapParameters.LineMapCfg.ThisCfg.m_iMapHeight, this.m_pCommonMessage, this.m_MapParameters, this.m_fDpiX, this.m_fDpiY);
                    this.m_iDx = 0;
                    this.m_iDy = 0;
                }
                this.SetMapForm();
                // Panning shifts the inner rectangle. Example: iMapInnerLeft 80 with m_iDx 30
                // gives iInnerLeft 50, so the chart moves 30 pixels left.
                this.m_MapParameters.iInnerLeft = this.m_MapParameters.iMapInnerLeft - this.m_iDx;
                this.m_MapParameters.iInnerRight = this.m_MapParameters.iMapInnerRight - this.m_iDx;
                this.m_MapParameters.iInnerTop = this.m_MapParameters.iMapInnerTop - this.m_iDy;
                this.m_MapParameters.iInnerBottom = this.m_MapParameters.iMapInnerBottom - this.m_iDy;
                this.m_MapParameters.iHorzScrollBarPosition = this.m_iDx;
                this.m_MapParameters.iVertScrollBarPosition = this.m_iDy;
                this.m_pFun.DrawingMapLineAndGrid(flag, this.m_pCommonMessage, this.m_MapParameters);
                num7 = 0.0;
                // With part lines on and direction 1, a band of 1.4 note heights is kept free at
                // the bottom while notes, marks, lines and names are drawn. Example: a note height
                // of 12 gives 16.8, truncated to 16 pixels. The same truncated amount is added
                // back after the loads line, before the part lines are drawn.
                if (this.m_MapParameters.LineMapCfg.ThisCfg.m_bPartLine && (this.m_iDrawDirection == 1))
                {
                    num7 = this.m_MapParameters.iNoteFontHeight * 1.4;
                }
                this.m_MapParameters.iInnerBottom -= (int) num7;
                this.m_pFun.DrawingMapNote(flag, this.m_iDrawDirection, this.m_pCommonMessage, this.m_MapParameters);
                this.DrawingPointMarks(flag);
                this.DrawingSettlementLine(flag);
                // Curve names are drawn only when the menu item is checked; the loads line comes
                // after them and is drawn over them.
                if (this.DrawingNames.Checked)
                {
                    this.DrawingSetSettlemenPointNames(flag);
                }
                if (this.m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine)
                {
                    this.DrawingLoadsLineInSettlementMap(flag);
                }
                this.m_MapParameters.iInnerBottom += (int) num7;
                if (this.m_MapParameters.LineMapCfg.ThisCfg.m_bPartLine)
                {
                    this.m_pFun.DrawingPartLineAndNote(flag, this.m_MapParameters);
                }
                this.DrawingSetSettlemenNote(flag);
                // Restores the measured values into H. It must pair with the SwpBuffer(0) above,
                // or the next pass would read speeds as values.
                if (this.m_iMapType != 3)
                {
                    this.SwpBuffer(1);
                }
            }
        }

        /// <summary>
        /// For each non-loads series, starting at the reading GetFirstPoint returns, Speed is
        /// overwritten with ThisSpeed. The original speeds are not kept, so only a reload brings
        /// them back.
        /// </summary>
        private void DealwithThisSpeed()
        {
            TMassPointsData mNext = this.m_pTMassPointData.MNext;
            while (mNext != null)
            {
                if (mNext.PointName != "荷载线")
                {
                    TSettlementPointData data = this.m_pFun.GetFirstPoint(mNext.PNext, this.m_MapParameters.TimesDate.Next, this.m_MapParameters);
                    while (data != null)
                    {
                        data.ThisData.Speed = data.ThisData.ThisSpeed;
                        data = data.Next;
                    }
                }
                mNext = mNext.MNext;
            }
        }

        /// <summary>
        /// Merges the note values of all series into one set. CalCulateSettlementNotesSPWY leaves
        /// each series' results in m_MapParameters.TMap_*, and for each of four notes the value
        /// with the largest absolute fValue is kept, with a tie going to the later series. Example:
        /// H values of -12.3 and 8.1 keep -12.3. Winners are written back only when their iTimes is
        /// non-zero; otherwise the values left by the last series stay.
        /// </summary>
        private void CalCulateSettlementNotesMassSPWY()
        {
            TMassPointsData mNext = this.m_pTMassPointData.MNext;
            TMapNotes tMap_H = new TMapNotes();
            TMapNotes tMap_MaxTimeH = new TMapNotes();
            TMapNotes tMap_MaxHSpeed = new TMapNotes();
            TMapNotes tMap_MaxTimeHSpeed = new TMapNotes();
            // The starting values have fValue 0, so the first series that produces a result always
            // passes the >= test.
            this.m_pFun.SetAMapNotes(tMap_H, 0.0, 0, " ", null, 0.0);
            this.m_pFun.SetAMapNotes(tMap_MaxTimeH, 0.0, 0, " ", null, 0.0);
            this.m_pFun.SetAMapNotes(tMap_MaxHSpeed, 0.0, 0, " ", null, 0.0);
            this.m_pFun.SetAMapNotes(tMap_MaxTimeHSpeed, 0.0, 0, " ", null, 0.0);
            this.m_pFun.ResetSettlementNotes(this.m_MapParameters);
            while (mNext != null)
            {
                if (mNext.PointName != "荷载线")
                {
                    // Every value series is enabled for a curve name again on each pass.
                    mNext.drawname = true;
                    if (this.m_pFun.CalCulateSettlementNotesSPWY(mNext.PNext, this.m_MapParameters, mNext.PointName, this.m_cCurrentBuilding))
                    {
                        if (Math.Abs(this.m_MapParameters.TMap_H.fValue) >= Math.Abs(tMap_H.fValue))
                        {
                            this.m_pFun.SetAMapNotes(tMap_H, this.m_MapParameters.TMap_H);
                        }
                        if (Math.Abs(this.m_MapParameters.TMap_LastTimesH.fValue) >= Math.Abs(tMap_MaxTimeH.fValue))
                        {
                            this.m_pFun.SetAMapNotes(tMap_MaxTimeH, this.m_MapParameters.TMap_LastTimesH);
                        }
                        if (Math.Abs(this.m_MapParameters.TMap_HSpeed.fValue) >= Math.Abs(tMap_MaxHSpeed.fValue))
                        {
                            this.m_pFun.SetAMapNotes(tMap_MaxHSpeed, this.m_MapParameters.TMap_HSpeed);
                        }
                        if (Math.Abs(this.m_MapParameters.TMap_LastTimesHSpeed.fValue) >= Math.Abs(tMap_MaxTimeHSpeed.fValue))
                        {
                            this.m_pFun.SetAMapNotes(tMap_MaxTimeHSpeed, this.m_MapParameters.TMap_LastTimesHSpeed);
                        }
                    }
                }
                mNext = mNext.MNext;
            }
            if (tMap_H.iTimes != 0)
            {
                this.m_pFun.SetAMapNotes(this.m_MapParameters.TMap_H, tMap_H);
            }
            if (tMap_MaxTimeH.iTimes != 0)
            {
                this.m_pFun.SetAMapNotes(this.m_MapParameters.TMap_LastTimesH, tMap_MaxTimeH);
            }
            if (tMap_MaxHSpeed.iTimes != 0)
            {
                this.m_pFun.SetAMapNotes(this.m_MapParameters.TMap_HSpeed, tMap_MaxHSpeed);
            }
            if (tMap_MaxTimeHSpeed.iTimes != 0)
            {
                this.m_pFun.SetAMapNotes(this.m_MapParameters.TMap_LastTimesHSpeed, tMap_MaxTimeHSpeed);
            }
        }

        /// <summary>
        /// Draws the chart title and then, through TFunctions, the legend and note block. pn counts
        /// the labelled value series, and m_cPointName ends up as the name of the last one.
        /// </summary>
        private void DrawingSetSettlemenNote(bool ToCanvas)
        {
            int ix;
            int iy;
            int pn = 0;
            double num3;
            for (TMassPointsData data = this.m_pTMassPointData.MNext; data != null; data = data.MNext)
            {
                if (data.drawname && (data.PointName != "荷载线"))
                {
                    pn++;
                    this.m_cPointName = data.PointName;
                }
            }
            if (this.m_MapParameters.LineMapCfg.ThisCfg.m_bMapName)
            {
                this.GetSettlementMapName(pn);
                // The title sits above the inner top by the name font height plus room for the
                // date labels. Horizontal labels take 2.2 note heights. Rotated labels take the
                // width of a sample date string times the sine of the angle, made 1.5 times longer
                // for date type 6 with interval 0. Example: 90 degrees and a width of 80 pixels
                // leave 80 pixels plus 1.5 name heights.
                num3 = 1.0;
                if ((this.m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteDateType == 6) && (this.m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteDateIntever == 0))
                {
                    num3 = 1.5;
                }
                this.m_pFun.SetFont(this.m_MapParameters.LineMapCfg.ThisCfg.m_cOtherFontName, this.m_MapParameters.LineMapCfg.ThisCfg.m_iOtherFontSize);
                this.m_pFun.m_fontSize = this.m_MapParameters.Canvas.MeasureString(".1999.99.99.", this.m_pFun.m_font);
                if (this.m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteDateDirection == 0)
                {
                    iy = (int) ((this.m_MapParameters.iInnerTop - (this.m_MapParameters.iNameFontHeight * 1.0)) - (this.m_MapParameters.iNoteFontHeight * 2.2));
                }
                else
                {
                    iy = (int) ((this.m_MapParameters.iInnerTop - (this.m_MapParameters.iNameFontHeight * 1.5)) - ((num3 * this.m_pFun.m_fontSize.Width) * Math.Sin((this.m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteDateDirection * 3.1415926) / 180.0)));
                }
                // In loads-only mode the loads band sits above the value area, so the title moves
                // up by the band's height.
                if (this.m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine && this.m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                {
                    iy = (int) (iy - ((this.m_MapParameters.iMaxT - this.m_MapParameters.iMinT) * this.m_MapParameters.fDrawingScaleT));
                }
                this.m_pFun.SetFont(this.m_MapParameters.LineMapCfg.ThisCfg.m_cNameFontName, this.m_MapParameters.LineMapCfg.ThisCfg.m_iNameFontSize);
                this.m_pFun.m_fontSize = this.m_MapParameters.Canvas.MeasureString(this.m_cMapName, this.m_pFun.m_font);
                // Centers the title between the inner left and right edges, using the measured
                // width of m_cMapName.
                ix = (int) ((((this.m_MapParameters.iInnerLeft + this.m_MapParameters.iInnerRight) / 2) - (this.m_pFun.m_fontSize.Width / 2f)));
                if (ToCanvas)
                {
                    this.m_pFun.TextOutA(this.m_MapParameters.Canvas, (double) ix, (double) iy, this.m_cMapName);
                }
                else
                {
                    this.m_DXFR14Form.TextToDxf((double) ix, (double) (this.m_MapParameters.iHeight - iy), 12, this.m_cMapName);
                }
            }
            this.m_MapParameters.iPointNo = pn;
            // iPointNo tells the note routine how many series carry a name.
            this.m_pFun.DrawingSetSettlemenNote(ToCanvas, 1, this.m_MapParameters, this.m_iMapType, "大", "水平位移", "", "", 1000.0);
        }

        /// <summary>
        /// Builds m_cMapName from the project name, the building pair, a type phrase and the
        /// 1-based From and To periods of comboBox3 and comboBox4. Map types 3 and 4 add a suffix
        /// when pn is not 1, and type 5 also inserts the current point's name. m_iMapNameType picks
        /// which parts appear and whether they are bracketed: 0 to 5 are handled for map type 5, 0
        /// to 3 otherwise. Any other value leaves the previous title in place.
        /// </summary>
        private void GetSettlementMapName(int pn)
        {
            int num3;
            int num4;
            string mMedianWord;
            string cLineWord;
            string cTypeWord;
            string str3 = "";
            string str2 = "(平均)";
            // The speed type picks which qualifier word goes into the speed phrases.
            if (this.m_MapParameters.LineMapCfg.ThisCfg.m_iSpeedType == 1)
            {
                str2 = "(本期)";
            }
            // Example: comboBox3 index 2 and comboBox4 index 9 give the period text 3-10.
            num3 = this.comboBox3.SelectedIndex + 1;
            num4 = this.comboBox4.SelectedIndex + 1;
            cLineWord = this.m_MapParameters.LineMapCfg.ThisCfg.m_bDegsinMap ? "监测线" : "线";
            mMedianWord = this.m_pFun.FromBytesToString(this.m_pCommonMessage.CurrentBuilding.ThisData.BuildingName) + "-" + this.m_pFun.FromBytesToString(this.m_cCurrentBuilding.ThisData.BuildingName);
            cTypeWord = "水平位移" + this.m_pFun.GetWYMassType(this.m_MapParameters.LineMapCfg, this.m_pFun.GetBuildingsPointType(this.m_pCommonMessage.CurrentBuildingLayer));
            switch (this.m_iMapType)
            {
                case 3:
                    str3 = cTypeWord + "过程" + cLineWord;
                    if (pn != 1)
                    {
                        str3 = str3 + "组合";
                    }
                    break;

                case 4:
                    str3 = cTypeWord + "速度" + str2 + cLineWord;
                    if (pn != 1)
                    {
                        str3 = str3 + "组合";
                    }
                    break;

                case 5:
                    str3 = "测点" + cTypeWord + "速度" + str2 + cLineWord;
                    break;

                case 6:
                    str3 = "平均水平位移(" + this.m_pFun.GetWYType(this.m_MapParameters.LineMapCfg.ThisCfg.m_cPointType, this.m_pFun.GetBuildingsPointType(this.m_pCommonMessage.CurrentBuildingLayer)) + ")速度" + str2 + cLineWord;
                    break;
            }
            if (this.m_iMapType == 5)
            {
                switch (this.m_MapParameters.LineMapCfg.ThisCfg.m_iMapNameType)
                {
                    case 0:
                        this.m_cMapName = (((this.m_pFun.FromBytesToString(this.m_cCurrentProject.ThisPJ.ProjectName) + "-" + mMedianWord + "-" + this.m_pFun.FromBytesToString(this.m_cCurrentPoint.ThisData.PointsName1)) + "-" + str3 + "(") + num3.ToString() + "-" + num4.ToString()) + "期)";
                        break;

                    case 1:
                        this.m_cMapName = ((("[" + this.m_pFun.FromBytesToString(this.m_cCurrentProject.ThisPJ.ProjectName) + "]-[" + mMedianWord + "]-[" + this.m_pFun.FromBytesToString(this.m_cCurrentPoint.ThisData.PointsName1)) + "]-" + str3 + "(") + num3.ToString() + "-" + num4.ToString()) + "期)";
                        break;

                    case 2:
                        this.m_cMapName = (((mMedianWord + "-" + this.m_pFun.FromBytesToString(this.m_cCurrentPoint.ThisData.PointsName1)) + "-" + str3 + "(") + num3.ToString() + "-" + num4.ToString()) + "期)";
                        break;

                    case 3:
                        this.m_cMapName = ((("[" + mMedianWord + "]-[" + this.m_pFun.FromBytesToString(this.m_cCurrentPoint.ThisData.PointsName1)) + "]-" + str3 + "(") + num3.ToString() + "-" + num4.ToString()) + "期)";
                        break;

                    case 4:
                        this.m_cMapName = (((this.m_pFun.FromBytesToString(this.m_cCurrentPoint.ThisData.PointsName1) + "-" + str3) + "(" + num3.ToString()) + "-" + num4.ToString()) + "期)";
                        break;

                    case 5:
                        this.m_cMapName = (((("[" + this.m_pFun.FromBytesToString(this.m_cCurrentPoint.ThisData.PointsName1) + "]-") + str3) + "(" + num3.ToString()) + "-" + num4.ToString()) + "期)";
                        break;
                }
            }
            else
            {
                switch (this.m_MapParameters.LineMapCfg.ThisCfg.m_iMapNameType)
                {
                    case 0:
                        this.m_cMapName = (((this.m_pFun.FromBytesToString(this.m_cCurrentProject.ThisPJ.ProjectName) + "-" + mMedianWord + "-" + str3 + "(") + num3.ToString()) + "-" + num4.ToString()) + "期)";
                        break;

                    case 1:
                        this.m_cMapName = (((("[" + this.m_pFun.FromBytesToString(this.m_cCurrentProject.ThisPJ.ProjectName) + "]-[" + mMedianWord + "]-") + str3 + "(") + num3.ToString()) + "-" + num4.ToString()) + "期)";
                        break;

                    case 2:
                        this.m_cMapName = ((((mMedianWord + "-") + str3 + "(") + num3.ToString()) + "-" + num4.ToString()) + "期)";
                        break;

                    case 3:
                        this.m_cMapName = (((("[" + mMedianWord + "]-") + str3 + "(") + num3.ToString()) + "-" + num4.ToString()) + "期)";
                        break;
                }
            }
        }

        /// <summary>
        /// A curve name is a leader line from (Fromdays, FromV) to (Todays, ToV), in days and
        /// values, with the name at the To end. Both ends start at zero, and the first pass anchors
        /// them to the first reading at or after iToDay, or to the last reading. Pixels follow x =
        /// iInnerLeft + (days - iDay0) * fDrawingScaleD and y = iInnerBottom - (value - base) *
        /// scale. A leader outside the inner rectangle plus 5 pixels of slack is not drawn, and its
        /// ends are reset so the next pass anchors it again.
        /// </summary>
        private void DrawingSetSettlemenPointNames(bool ToCanvas)
        {
            int num;
            int num2;
            int num3;
            int num4;
            int num5;
            int num6;
            int num8;
            int num9 = 0;
            // Height of the loads band above the value area in loads-only mode, so names inside
            // that band still count as inside.
            if (this.m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine && this.m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
            {
                num9 = (int) ((this.m_MapParameters.iMaxT - this.m_MapParameters.iMinT) * this.m_MapParameters.fDrawingScaleT);
            }
            TMassPointsData mNext = this.m_pTMassPointData.MNext;
            while (mNext != null)
            {
                if (mNext.drawname)
                {
                    double num11;
                    int iDay0;
                    bool flag;
                    TSettlementPointData data;
                    this.m_pFun.m_pen.Color = mNext.cl;
                    if ((mNext.Fromdays == mNext.Todays) && (mNext.Fromdays == 0))
                    {
                        data = mNext.PNext;
                        data = data.Next;
                        // The walk stops on the last reading at the latest, so data is never null
                        // here.
                        while (data.Next != null)
                        {
                            if (this.m_pFun.TwoDoublesCmp(data.ThisData.ymdhm, this.m_pFun.GetymdhmDouble(this.m_MapParameters.iToDay), 0.5) >= 0)
                            {
                                break;
                            }
                            data = data.Next;
                        }
                        // Both ends start at the anchor, so the leader has zero length until the
                        // name is dragged.
                        mNext.Fromdays = mNext.Todays = data.ThisData.Days;
                        mNext.FromV = mNext.ToV = data.ThisData.H;
                    }
                    data = mNext.PNext;
                    flag = this.m_pFun.GetTheStartH0(data, this.m_MapParameters);
                    data = this.m_pFun.GetFirstPoint(data, this.m_MapParameters.TimesDate.Next, this.m_MapParameters);
                    if ((data != null) && flag)
                    {
                        double num15;
                        iDay0 = this.m_MapParameters.iDay0;
                        if (mNext.PointName == "荷载线")
                        {
                            num11 = this.m_MapParameters.fDrawingScaleT;
                            if (this.m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                            {
                                num15 = -this.m_MapParameters.iMinT;
                            }
                            else
                            {
                                num15 = data.ThisData.H;
                            }
                        }
                        else
                        {
                            // Value series use the H scale with base fh0 + iMinH. The loads series
                            // uses the T scale, with base -iMinT in loads-only mode, where y is
                            // measured down from iInnerTop, or its first plotted H otherwise.
                            num11 = this.m_MapParameters.fDrawingScaleH;
                            num15 = this.m_MapParameters.fh0 + this.m_MapParameters.iMinH;
                        }
                        if ((mNext.PointName == "荷载线") && this.m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                        {
                            num = (int) (this.m_MapParameters.iInnerLeft + ((mNext.Fromdays - iDay0) * this.m_MapParameters.fDrawingScaleD));
                            num2 = (int) (this.m_MapParameters.iInnerTop + ((mNext.FromV - num15) * num11));
                            num3 = (int) (this.m_MapParameters.iInnerLeft + ((mNext.Todays - iDay0) * this.m_MapParameters.fDrawingScaleD));
                            num4 = (int) (this.m_MapParameters.iInnerTop + ((mNext.ToV - num15) * num11));
                        }
                        else
                        {
                            // Example: iInnerLeft 60, iDay0 0, a day scale of 2 and Todays 100 put
                            // the name end at x 260.
                            num = (int) (this.m_MapParameters.iInnerLeft + ((mNext.Fromdays - iDay0) * this.m_MapParameters.fDrawingScaleD));
                            num2 = (int) (this.m_MapParameters.iInnerBottom - ((mNext.FromV - num15) * num11));
                            num3 = (int) (this.m_MapParameters.iInnerLeft + ((mNext.Todays - iDay0) * this.m_MapParameters.fDrawingScaleD));
                            num4 = (int) (this.m_MapParameters.iInnerBottom - ((mNext.ToV - num15) * num11));
                        }
                        this.m_pFun.m_fontSize = this.m_MapParameters.Canvas.MeasureString(mNext.PointName, this.m_pFun.m_font);
                        // When the leader runs leftward, the text is shifted left by its width so
                        // it ends at the tip; when it runs upward, it is shifted up by its height.
                        if (num > num3)
                        {
                            num5 = (int) this.m_pFun.m_fontSize.Width;
                        }
                        else
                        {
                            num5 = 0;
                        }
                        num8 = (num2 > num4) ? ((int) this.m_pFun.m_fontSize.Height) : 0;
                        if ((((num > (this.m_MapParameters.iInnerLeft - 5)) && (num < (this.m_MapParameters.iInnerRight + 5))) && ((num3 > (this.m_MapParameters.iInnerLeft - 5)) && (num3 < (this.m_MapParameters.iInnerRight + 5)))) && (((num2 > ((this.m_MapParameters.iInnerTop - num9) - 5)) && (num2 < (this.m_MapParameters.iInnerBottom + 5))) && ((num4 > ((this.m_MapParameters.iInnerTop - num9) - 5)) && (num4 < (this.m_MapParameters.iInnerBottom + 5)))))
                        {
                            if (ToCanvas)
                            {
                                this.m_pFun.MoveTo(num, num2);
                                this.m_pFun.LineTo(this.m_MapParameters.Canvas, num3, num4);
                                this.m_pFun.TextOutA(this.m_MapParameters.Canvas, (double) (num3 - num5), (double) (num4 - num8), mNext.PointName);
                            }
                            else
                            {
                                num6 = this.m_pFun.GetDXFColor(mNext.cl);
                                this.m_pFun.DrawingALineToDxf(this.m_MapParameters.DXFR14Form, this.m_MapParameters.iHeight, num6, num, num2, num3, num4);
                                this.m_DXFR14Form.TextToDxf((double) (num3 - num5), (double) (this.m_MapParameters.iHeight - (num4 - num8)), 8, mNext.PointName);
                            }
                        }
                        else
                        {
                            // Zeroed ends make the next pass or hit test anchor this name again.
                            mNext.Fromdays = mNext.Todays = 0;
                            mNext.FromV = mNext.ToV = 0.0;
                        }
                    }
                }
                mNext = mNext.MNext;
            }
        }

        /// <summary>
        /// Draws the loads series against the T scale and, unless in loads-only mode, labels it at
        /// the right edge. num6 flips the sign in loads-only mode, so loads grow downward into the
        /// band above the chart. The readings are built on demand. The scan keeps num3, the Loads
        /// of the first reading inside the From to To span, and num4, the H of the last one.
        /// </summary>
        private void DrawingLoadsLineInSettlementMap(bool ToCanvas)
        {
            int num;
            double num3;
            double num4 = 0.0;
            double num6;
            if (this.m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
            {
                num6 = -1.0;
            }
            else
            {
                num6 = 1.0;
            }
            if (this.m_MLoadsData.PNext == null)
            {
                this.SetLoads(num6);
            }
            if (!this.m_pFun.GetTheStartH0(this.m_MLoadsData.PNext, this.m_MapParameters))
            {
                return;
            }
            double fh = this.m_MapParameters.fh0;
            double lvalue = this.m_pFun.GetymdhmDouble(this.m_MapParameters.iFromDay);
            double rvalue = this.m_pFun.GetymdhmDouble(this.m_MapParameters.iToDay);
            // -100 marks that no first value has been found yet.
            num3 = -100.0;
            TSettlementPointData next = this.m_MLoadsData.PNext;
            next = next.Next;
            while (next != null)
            {
                // TwoDoublesCmp with a 0.5 tolerance compares each reading time with the span
                // ends, and readings within the span count.
                if ((this.m_pFun.TwoDoublesCmp(next.ThisData.ymdhm, lvalue, 0.5) >= 0) && (this.m_pFun.TwoDoublesCmp(next.ThisData.ymdhm, rvalue, 0.5) <= 0))
                {
                    if (num3 == -100.0)
                    {
                        num3 = next.ThisData.Loads;
                    }
                    num4 = next.ThisData.H;
                }
                next = next.Next;
            }
            // A flat T range draws no line; only the labels below are written, with num3 set to
            // iMinT.
            if (Math.Abs((double) (this.m_MapParameters.iMaxT - this.m_MapParameters.iMinT)) < 0.001)
            {
                num3 = this.m_MapParameters.iMinT;
            }
            else
            {
                double num8;
                double num9;
                // DrawingSettlementPointDataLines works with the H scale and base, so they are
                // replaced by the T ones for this call and restored right after it.
                this.m_MLoadsData.drawname = true;
                num8 = this.m_MapParameters.fDrawingScaleH;
                num9 = this.m_MapParameters.iMinH;
                if (this.m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                {
                    this.m_MapParameters.iMinH = (-this.m_MapParameters.iMinT - fh);
                }
                else
                {
                    this.m_MapParameters.iMinH = num3 - fh;
                }
                this.m_MapParameters.fDrawingScaleH = this.m_MapParameters.fDrawingScaleT;
                if (this.m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                {
                    this.m_pFun.DrawingSettlementPointDataLines(ToCanvas, 0, this.m_MapParameters.LineMapCfg.ThisCfg.m_iLoadsLineType, this.m_MLoadsData.cl, this.m_MLoadsData.PNext, this.m_MapParameters);
                }
                else
                {
                    this.m_pFun.DrawingSettlementPointDataLines(ToCanvas, 1, this.m_MapParameters.LineMapCfg.ThisCfg.m_iLoadsLineType, this.m_MLoadsData.cl, this.m_MLoadsData.PNext, this.m_MapParameters);
                }
                this.m_MapParameters.fDrawingScaleH = num8;
                this.m_MapParameters.iMinH = num9;
                if (!this.m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                {
                    string text;
                    this.m_pFun.m_font = new Font(this.m_pFun.FromBytesToString(this.m_MapParameters.LineMapCfg.ThisCfg.m_cOtherFontName), (float) this.m_MapParameters.LineMapCfg.ThisCfg.m_iOtherFontSize);
                    text = this.m_pFun.MyFloatToStr00(num6 * num4, 1.0, this.m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteTDot);
                    // The label of the last value is placed at its height above the bottom.
                    // Example: iInnerBottom 400, num4 8, num3 2 and a T scale of 5 put it at 370
                    // minus half a note height.
                    num = (int) ((this.m_MapParameters.iInnerBottom - ((num4 - num3) * this.m_MapParameters.fDrawingScaleT)) - (this.m_MapParameters.iNoteFontHeight / 2));
                    if (ToCanvas)
                    {
                        this.m_pFun.TextOutA(this.m_MapParameters.Canvas, (double) (this.m_MapParameters.iInnerRight + 3), (double) num, text);
                    }
                    else
                    {
                        this.m_DXFR14Form.TextToDxf((double) (this.m_MapParameters.iInnerRight + 3), (double) (this.m_MapParameters.iHeight - num), 8, text);
                    }
                }
            }
            // Outside loads-only mode, the first value is labelled at the bottom edge, with the
            // caption just below it.
            if (!this.m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
            {
                string str2 = this.m_pFun.MyFloatToStr00(num6 * num3, 1.0, this.m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteTDot);
                num = (int) (this.m_MapParameters.iInnerBottom - (this.m_MapParameters.iNoteFontHeight / 2));
                if (ToCanvas)
                {
                    this.m_pFun.TextOutA(this.m_MapParameters.Canvas, (double) (this.m_MapParameters.iInnerRight + 3), (double) num, str2);
                }
                else
                {
                    this.m_DXFR14Form.TextToDxf((double) (this.m_MapParameters.iInnerRight + 3), (double) (this.m_MapParameters.iHeight - num), 8, str2);
                }
                num = (int) (this.m_MapParameters.iInnerBottom + (this.m_MapParameters.iNoteFontHeight / 2));
                if (ToCanvas)
                {
                    this.m_pFun.TextOutA(this.m_MapParameters.Canvas, (double) (this.m_MapParameters.iInnerRight + 3), (double) num, "(荷载数)");
                }
                else
                {
                    this.m_DXFR14Form.TextToDxf((double) (this.m_MapParameters.iInnerRight + 3), (double) (this.m_MapParameters.iHeight - num), 8, "(荷载数)");
                }
            }
        }

        /// <summary>
        /// Draws one line per value series in that series' color; the loop stops at the loads
        /// entry, which is drawn on its own.
        /// </summary>
        private void DrawingSettlementLine(bool ToCanvas)
        {
            for (TMassPointsData data = this.m_pTMassPointData.MNext; data != null; data = data.MNext)
            {
                if (data.PointName == "荷载线")
                {
                    break;
                }
                this.m_pFun.m_pen.Color = data.cl;
                this.m_pFun.DrawingSettlementPointDataLines(ToCanvas, this.m_iDrawDirection, this.m_MapParameters.LineMapCfg.ThisCfg.m_iSettlementLineType, data.cl, data.PNext, this.m_MapParameters);
            }
        }

        /// <summary>
        /// Draws the point marks of each value series when marks are enabled. cnt stays -1 for a
        /// single series and counts 0, 1, 2 for several; it is passed along with the series' mark
        /// type and name.
        /// </summary>
        private void DrawingPointMarks(bool ToCanvas)
        {
            int cnt = -1;
            if (this.m_MapParameters.LineMapCfg.ThisCfg.m_bPointMarks)
            {
                for (TMassPointsData data = this.m_pTMassPointData.MNext; data != null; data = data.MNext)
                {
                    if (data.PointName == "荷载线")
                    {
                        break;
                    }
                    this.m_pFun.m_pen.Color = data.cl;
                    if (this.m_iDrawMarkExamples > 1)
                    {
                        cnt++;
                    }
                    this.m_pFun.DrawingPointMarks(ToCanvas, this.m_iDrawDirection, data.MarkType, cnt, data.PointName, data.PNext, this.m_MapParameters);
                }
            }
        }

        /// <summary>
        /// Lays out the unshifted inner rectangle from the margins and scales, then publishes the
        /// scales. The top is the top margin, pushed down by the loads band in loads-only mode. The
        /// bottom adds the scaled H range plus fMaxMapHeight, and the right edge adds fMaxMapWidth
        /// days at the day scale. Example: top margin 40, no band, H scale 3 and an H range of -10
        /// to 20 give a bottom of 130 plus fMaxMapHeight.
        /// </summary>
        private void SetMapForm()
        {
            this.m_pFun.SetMapParameters(this.m_pCommonMessage, this.m_MapParameters);
            if (this.m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine && this.m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
            {
                this.m_MapParameters.iMapInnerTop = (int) (this.m_pCommonMessage.fTopMargin + (this.m_MapParameters.fDrawingScaleT * (this.m_MapParameters.iMaxT - this.m_MapParameters.iMinT)));
            }
            else
            {
                this.m_MapParameters.iMapInnerTop = (int) this.m_pCommonMessage.fTopMargin;
            }
            this.m_MapParameters.iMapInnerBottom = (int) ((this.m_MapParameters.iMapInnerTop + (this.m_MapParameters.fDrawingScaleH * (this.m_MapParameters.iMaxH - this.m_MapParameters.iMinH))) + this.m_pCommonMessage.fMaxMapHeight);
            this.m_MapParameters.iMapInnerLeft = (int) this.m_pCommonMessage.fLeftMargin;
            this.m_MapParameters.iMapInnerRight = (int) (this.m_MapParameters.iMapInnerLeft + (this.m_MapParameters.fDrawingScaleD * this.m_pCommonMessage.fMaxMapWidth));
            this.m_pCommonMessage.fMapScale = this.m_MapParameters.fDrawingScaleD;
            this.m_pCommonMessage.fHScale = this.m_MapParameters.fDrawingScaleH;
            this.m_pCommonMessage.fTScale = this.m_MapParameters.fDrawingScaleT;
            this.m_pFun.FromScaleSetSize(this.m_pCommonMessage);
        }

        /// <summary>
        /// Finds the H, speed and T ranges of the chart. The limits start at ±999999, so the first
        /// reading replaces them. With m_bDegsinMap set they are seeded with the building's limits,
        /// so the range always includes those limits. After rounding to grid steps, the loads
        /// series is built if it is missing and its T range is found, seeded with the layer count
        /// when m_bDegsinMap is set.
        /// </summary>
        private void GetMaxMinHandDays()
        {
            this.m_MapParameters.iMaxH = -999999.0;
            this.m_MapParameters.iMinH = 999999.0;
            this.m_MapParameters.iMaxT = -999999.0;
            this.m_MapParameters.iMinT = 999999.0;
            this.m_MapParameters.iMaxS = -999999.0;
            this.m_MapParameters.iMinS = 999999.0;
            if (this.m_MapParameters.LineMapCfg.ThisCfg.m_bDegsinMap)
            {
                this.m_MapParameters.iMaxH = this.m_MapParameters.fMaxSettlement;
                this.m_MapParameters.iMinH = this.m_MapParameters.fMaxSettlement;
                // The building's speed limit is divided by 144000 and scaled by fSpeedEcof, which
                // must already be set for this pass.
                this.m_MapParameters.iMaxS = (this.m_cCurrentBuilding.ThisData.MaxSettlementSpeed / 144000.0) * this.m_MapParameters.fSpeedEcof;
                this.m_MapParameters.iMinS = this.m_MapParameters.iMaxS;
            }
            for (TMassPointsData data = this.m_pTMassPointData.MNext; data != null; data = data.MNext)
            {
                if (data.PointName != "荷载线")
                {
                    this.m_pFun.GetMaxMinHAndDays(data.PNext, this.m_MapParameters);
                }
            }
            this.m_pFun.IntToGridMaxMinHTS(this.m_MapParameters, this.m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteHUnit);
            if (this.m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine)
            {
                if (this.m_MLoadsData.PNext == null)
                {
                    if (this.m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                    {
                        this.SetLoads(-1.0);
                    }
                    else
                    {
                        this.SetLoads(1.0);
                    }
                }
                if (this.m_MapParameters.LineMapCfg.ThisCfg.m_bDegsinMap)
                {
                    this.m_MapParameters.iMaxT = this.m_cCurrentBuilding.ThisData.Layers;
                    this.m_MapParameters.iMinT = this.m_cCurrentBuilding.ThisData.Layers;
                }
                this.GetMaxMinT(this.m_MLoadsData.PNext, this.m_MapParameters);
            }
        }

        /// <summary>
        /// Builds the readings of the loads series under m_MLoadsData.PNext, each value multiplied
        /// by fCof (-1 in loads-only mode). With m_bMeanLoadsValue, each building period gets the
        /// mean Loads of every value series that has a reading at that time. Example: 4, 5 and 6
        /// give 5, stored as -5 in loads-only mode. Otherwise the readings of the series named in
        /// comboBox1 are copied. drawname stays false until the build finishes.
        /// </summary>
        private void SetLoads(double fCof)
        {
            int days = 0;
            if (this.m_MapParameters.LineMapCfg.ThisCfg.m_bMeanLoadsValue)
            {
                this.m_MLoadsData.drawname = false;
                this.m_MLoadsData.PNext = new TSettlementPointData();
                TSettlementPointData mPNext = this.m_MLoadsData.PNext;
                mPNext.Next = null;
                for (TTimesDate date = this.m_cCurrentBuilding.BuildingTimesDate.Next; date != null; date = date.Next)
                {
                    int num2 = 0;
                    double num4 = 0.0;
                    TMassPointsData mNext = this.m_pTMassPointData.MNext;
                    while (mNext != null)
                    {
                        if (mNext.PointName != "荷载线")
                        {
                            TSettlementPointData data3 = mNext.PNext;
                            data3 = data3.Next;
                            while (data3 != null)
                            {
                                if (this.m_pFun.TwoDoublesCmp(data3.ThisData.ymdhm, date.ThisTD.ymdhm, 0.5) == 0)
                                {
                                    num2++;
                                    num4 += data3.ThisData.Loads;
                                    // Days comes from the last series that matched this period;
                                    // periods that no series matched get no reading.
                                    days = data3.ThisData.Days;
                                    break;
                                }
                                data3 = data3.Next;
                            }
                        }
                        mNext = mNext.MNext;
                    }
                    if (num2 != 0)
                    {
                        num4 /= (double) num2;
                        mPNext.Next = new TSettlementPointData();
                        mPNext = mPNext.Next;
                        mPNext.Next = null;
                        mPNext.ThisData.Year = date.ThisTD.Year;
                        mPNext.ThisData.Month = date.ThisTD.Month;
                        mPNext.ThisData.Day = date.ThisTD.Day;
                        mPNext.ThisData.cHour = date.ThisTD.cHour;
                        mPNext.ThisData.cMinute = date.ThisTD.cMinute;
                        mPNext.ThisData.ymdhm = date.ThisTD.ymdhm;
                        mPNext.ThisData.TimesN = date.ThisTD.TimesN;
                        mPNext.ThisData.Days = days;
                        mPNext.ThisData.H = fCof * num4;
                        mPNext.ThisData.Loads = fCof * num4;
                    }
                }
            }
            else
            {
                TSettlementPointData pNext = null;
                this.m_MLoadsData.drawname = false;
                for (TMassPointsData data3 = this.m_pTMassPointData.MNext; data3 != null; data3 = data3.MNext)
                {
                    // The last entry whose name equals comboBox1's text is used. A selected loads
                    // entry still without readings gives null, so nothing is built and drawname
                    // stays false.
                    if (data3.PointName == this.comboBox1.Text)
                    {
                        pNext = data3.PNext;
                    }
                }
                if (pNext == null)
                {
                    return;
                }
                this.m_MLoadsData.PNext = new TSettlementPointData();
                TSettlementPointData data5 = this.m_MLoadsData.PNext;
                data5.Next = null;
                // The sentinel copies the first reading's time fields but not its values.
                data5.ThisData.Year = pNext.ThisData.Year;
                data5.ThisData.Month = pNext.ThisData.Month;
                data5.ThisData.Day = pNext.ThisData.Day;
                data5.ThisData.cHour = pNext.ThisData.cHour;
                data5.ThisData.cMinute = pNext.ThisData.cMinute;
                data5.ThisData.Days = pNext.ThisData.Days;
                data5.ThisData.ymdhm = pNext.ThisData.ymdhm;
                data5.ThisData.TimesN = pNext.ThisData.TimesN;
                pNext = pNext.Next;
                while (pNext != null)
                {
                    data5.Next = new TSettlementPointData();
                    data5 = data5.Next;
                    data5.Next = null;
                    data5.ThisData.Year = pNext.ThisData.Year;
                    data5.ThisData.Month = pNext.ThisData.Month;
                    data5.ThisData.Day = pNext.ThisData.Day;
                    data5.ThisData.cHour = pNext.ThisData.cHour;
                    data5.ThisData.cMinute = pNext.ThisData.cMinute;
                    data5.ThisData.Days = pNext.ThisData.Days;
                    data5.ThisData.H = fCof * pNext.ThisData.Loads;
                    data5.ThisData.Loads = fCof * pNext.ThisData.Loads;
                    data5.ThisData.ymdhm = pNext.ThisData.ymdhm;
                    data5.ThisData.TimesN = pNext.ThisData.TimesN;
                    pNext = pNext.Next;
                }
            }
            this.m_MLoadsData.drawname = true;
        }

        /// <summary>
        /// Sets the T range from the loads series within the From to To span, rounded outward to
        /// multiples of m_iMapNoteTIntever (I). Example with I 5: a maximum of 12 becomes 15 and
        /// -12 becomes -10; a minimum of 7 becomes 5 and -7 becomes -10. A positive maximum already
        /// on a step still gains one step, so 10 becomes 15. Without a usable start value the range
        /// is 0 to the layer count. Only the sides that moved are rounded, and a collapsed range
        /// becomes 0 to I.
        /// </summary>
        private void GetMaxMinT(TSettlementPointData pPointData, TMapParameters MapPs)
        {
            TSettlementPointData data;
            int num;
            double num2;
            double num3;
            bool flag;
            bool flag2;
            double num4;
            double num5;
            double num6;
            if (this.m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
            {
                num6 = -1.0;
            }
            else
            {
                num6 = 1.0;
            }
            num4 = MapPs.iMaxT;
            num5 = MapPs.iMinT;
            flag = flag2 = false;
            if (this.m_pFun.GetTheStartH0(pPointData, MapPs))
            {
                data = this.m_pFun.GetFirstPoint(pPointData, MapPs.TimesDate.Next, MapPs);
                num2 = this.m_pFun.GetymdhmDouble(MapPs.iFromDay);
                num3 = this.m_pFun.GetymdhmDouble(MapPs.iToDay);
                while (data != null)
                {
                    if ((this.m_pFun.TwoDoublesCmp(data.ThisData.ymdhm, num2, 0.5) >= 0) && (this.m_pFun.TwoDoublesCmp(data.ThisData.ymdhm, num3, 0.5) <= 0))
                    {
                        if ((num6 * data.ThisData.Loads) > num4)
                        {
                            num4 = num6 * data.ThisData.Loads;
                            flag2 = true;
                        }
                        if ((num6 * data.ThisData.Loads) < num5)
                        {
                            num5 = num6 * data.ThisData.Loads;
                            flag = true;
                        }
                    }
                    data = data.Next;
                }
            }
            else
            {
                num4 = this.m_cCurrentBuilding.ThisData.Layers;
                num5 = 0.0;
                flag2 = true;
                flag = true;
            }
            if (flag2)
            {
                num = (int) (Math.Abs(num4) / MapPs.LineMapCfg.ThisCfg.m_iMapNoteTIntever);
                if (Math.Abs(num4) < 0.0001)
                {
                    MapPs.iMaxT = 0.0;
                }
                else if (num4 > 0.0)
                {
                    MapPs.iMaxT = (num + 1) * MapPs.LineMapCfg.ThisCfg.m_iMapNoteTIntever;
                }
                else
                {
                    MapPs.iMaxT = (-num * MapPs.LineMapCfg.ThisCfg.m_iMapNoteTIntever);
                }
            }
            if (flag)
            {
                num = (int) (Math.Abs(num5) / MapPs.LineMapCfg.ThisCfg.m_iMapNoteTIntever);
                if (Math.Abs(num5) < 0.0001)
                {
                    MapPs.iMinT = 0.0;
                }
                else if (num5 > 0.0)
                {
                    MapPs.iMinT = num * MapPs.LineMapCfg.ThisCfg.m_iMapNoteTIntever;
                }
                else
                {
                    MapPs.iMinT = (-(num + 1) * MapPs.LineMapCfg.ThisCfg.m_iMapNoteTIntever);
                }
            }
            if ((flag2 || flag) && (Math.Abs((double) (MapPs.iMaxT - MapPs.iMinT)) < 1E-05))
            {
                MapPs.iMaxT = MapPs.LineMapCfg.ThisCfg.m_iMapNoteTIntever;
                MapPs.iMinT = 0.0;
            }
        }

        /// <summary>
        /// Fills in the day numbers of each value series from its reading times; the loop stops at
        /// the loads entry.
        /// </summary>
        private void CalCulateDays()
        {
            for (TMassPointsData data = this.m_pTMassPointData.MNext; data != null; data = data.MNext)
            {
                if (data.PointName == "荷载线")
                {
                    break;
                }
                this.m_pFun.CalCulateDays(data.PNext, this.m_MapParameters);
            }
        }

        /// <summary>
        /// Copies the building's period list and parameters into m_MapParameters and fetches the
        /// line-map configuration for 11, the same value TestCurrentNode requires of BuildingID,
        /// and this map type. It must run before any loader reads LineMapCfg.
        /// </summary>
        private void SetMapCfgs()
        {
            this.m_MapParameters.TimesDate = this.m_cCurrentBuilding.BuildingTimesDate;
            this.m_MapParameters.LineMapCfg = this.m_pFun.GetALineMapCfg(this.m_pSysconfig, 11, this.m_iMapType);
            this.m_MapParameters.iDaysOfPerTime = this.m_cCurrentBuilding.ThisData.DaysOfPerTime;
            this.m_MapParameters.cUnitDaysOfPerTime = this.m_cCurrentBuilding.ThisData.cUnitDaysOfPerTime;
            this.m_MapParameters.iMeasureTimes = this.m_cCurrentBuilding.ThisData.MeasureTimes;
            this.m_MapParameters.fMaxSettlement = this.m_cCurrentBuilding.ThisData.MaxSettlement;
            this.m_MapParameters.cPartLineNotes = this.m_pFun.FromBytesToString(this.m_cCurrentBuilding.ThisData.PartLineNotes);
        }

        /// <summary>
        /// Appends the loads entry at the tail of the series list, colored from the configuration,
        /// and offers it in comboBox1 so its color can be edited. The walk starts at the first real
        /// entry, so the list must not be empty; every caller ensures that first.
        /// </summary>
        private void PreLoadsPointer()
        {
            TMassPointsData mNext = this.m_pTMassPointData.MNext;
            while (mNext.MNext != null)
            {
                mNext = mNext.MNext;
            }
            mNext.MNext = new TMassPointsData();
            mNext = mNext.MNext;
            mNext.PNext = null;
            mNext.MNext = null;
            mNext.PointName = "荷载线";
            mNext.drawname = true;
            mNext.Fromdays = mNext.Todays = 0;
            mNext.cl = this.m_MapParameters.LineMapCfg.ThisCfg.m_cLoadsLineColor;
            this.m_MLoadsData = mNext;
            this.comboBox1.Items.Add("荷载线");
        }

        /// <summary>
        /// Appends one new series after MPointData and returns it, so callers can chain the calls.
        /// Component series of points with PointsType 1 get a suffix. Mark type and color come from
        /// the rotating counters; for example, m_i 19 gives color 19 and wraps to 0. Readings are
        /// converted from the point's detail list, component-aware for PointsType 1 with
        /// m_iFromTime passed along.
        /// </summary>
        private TMassPointsData SetMPointData(TMassPointsData MPointData, SettlementPoints SP, int cPointType)
        {
            MPointData.MNext = new TMassPointsData();
            MPointData = MPointData.MNext;
            MPointData.PNext = null;
            MPointData.MNext = null;
            MPointData.PointName = this.m_pFun.FromBytesToString(SP.ThisData.PointsName1);
            if (SP.ThisData.PointsType == 1)
            {
                switch (cPointType)
                {
                    case 0:
                        MPointData.PointName = MPointData.PointName + "_XY";
                        break;

                    case 1:
                        MPointData.PointName = MPointData.PointName + "_X";
                        break;

                    case 2:
                        MPointData.PointName = MPointData.PointName + "_Y";
                        break;
                }
            }
            MPointData.drawname = true;
            MPointData.MarkType = this.m_im;
            this.m_im++;
            // 0x15 makes the mark types wrap after 20.
            this.m_im %= 0x15;
            MPointData.Fromdays = MPointData.Todays = 0;
            MPointData.cl = this.m_pFun.m_fColors[this.m_i];
            this.m_i++;
            this.m_i %= 20;
            MPointData.PNext = new TSettlementPointData();
            TSettlementPointData pNext = MPointData.PNext;
            pNext.Next = null;
            PointsDataDetail pointsData = null;
            if (SP.ThisData.PointsType == 1)
            {
                pointsData = this.m_pFun.GetPointsDataDetail11_1(SP.PNext, this.m_cCurrentBuilding.BuildingTimesDate);
                pNext.Next = this.m_pFun.FromDetailToPointData1_11(pointsData.Next, this.m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime, cPointType);
            }
            else
            {
                pointsData = this.m_pFun.GetPointsDataDetail16(SP.PNext, this.m_cCurrentBuilding.BuildingTimesDate);
                pNext.Next = this.m_pFun.FromDataDetailToTSettlementPointData(pointsData.Next, 0);
            }
            // The detail list only serves the conversion and is released once it is done.
            pointsData.Next = this.m_pFun.DeleteDataDetail(pointsData.Next);
            return MPointData;
        }

        /// <summary>
        /// Builds the series list from the checked children of the bound tree node, in tree order.
        /// Color assignment starts at the configured line color's slot in the color table, or at
        /// slot 0 if the color is absent. A PointsType 1 point can give up to three series, one per
        /// enabled component flag. Empty series are pruned, and an empty result closes the form.
        /// comboBox1 is filled, the loads entry is appended if configured, and selecting the first
        /// series raises comboBox1_SelectedIndexChanged.
        /// </summary>
        private bool LoadPointFile()
        {
            int num;
            TSettlementPointData nodePointData;
            TMassPointsData data;
            TMassPointsData data2;
            SettlementPoints tag;
            TreeNode nextNode;
            this.m_pTMassPointData = new TMassPointsData();
            data = this.m_pTMassPointData;
            data.PNext = null;
            data.MNext = null;
            this.m_im = 0;
            this.m_i = 0;
            while (this.m_i < 20)
            {
                if (this.m_pFun.m_fColors[this.m_i] == this.m_MapParameters.LineMapCfg.ThisCfg.m_cSettlementLineColor)
                {
                    break;
                }
                this.m_i++;
            }
            if (this.m_i == 20)
            {
                this.m_i = 0;
            }
            for (nextNode = this.m_cTCBNode.FirstNode; nextNode != null; nextNode = nextNode.NextNode)
            {
                tag = (SettlementPoints) nextNode.Tag;
                if (tag.ThisData.Checked == 7)
                {
                    if (tag.ThisData.PointsType == 1)
                    {
                        if (this.m_MapParameters.LineMapCfg.ThisCfg.m_bPointTypeXY)
                        {
                            data = this.SetMPointData(data, tag, 0);
                        }
                        if (this.m_MapParameters.LineMapCfg.ThisCfg.m_bPointTypeX)
                        {
                            data = this.SetMPointData(data, tag, 1);
                        }
                        if (this.m_MapParameters.LineMapCfg.ThisCfg.m_bPointTypeY)
                        {
                            data = this.SetMPointData(data, tag, 2);
                        }
                    }
                    else
                    {
                        data = this.SetMPointData(data, tag, 0);
                    }
                }
            }
            this.ViewDataFile1.Text = "查看:" + this.m_pFun.FromBytesToString(this.m_pCommonMessage.CurrentBuilding.ThisData.BuildingName) + "-" + this.m_pFun.FromBytesToString(this.m_pCommonMessage.CurrentBuildingLayer.ThisData.BuildingName) + " 水平位移" + this.m_pFun.GetWYMassType(this.m_MapParameters.LineMapCfg, this.m_pFun.GetBuildingsPointType(this.m_pCommonMessage.CurrentBuildingLayer)) + "过程线组合图原始绘图数据";
            this.m_cDataFileName = this.m_pFun.GetFullName(this.m_pCommonMessage.CurrentProject, this.m_pCommonMessage.CurrentBuilding, this.m_cTCB, false);
            this.m_cDataFileName = this.m_cDataFileName + "-水平位移" + this.m_pFun.GetWYMassType(this.m_MapParameters.LineMapCfg, this.m_pFun.GetBuildingsPointType(this.m_pCommonMessage.CurrentBuildingLayer)) + "组合图-绘图数据";
            data = this.m_pTMassPointData;
            // A series is empty when its sentinel is missing or has no reading after it. After a
            // removal, data stays on the same predecessor so the new successor is tested too;
            // example: A, empty B, empty C, D leaves A then D.
            while (data != null)
            {
                num = 0;
                if (data.MNext != null)
                {
                    data2 = data.MNext;
                    nodePointData = data2.PNext;
                    if (nodePointData == null)
                    {
                        data.MNext = data2.MNext;
                        num = 1;
                    }
                    else if (nodePointData.Next == null)
                    {
                        data.MNext = data2.MNext;
                        num = 1;
                    }
                }
                if (num == 0)
                {
                    data = data.MNext;
                }
            }
            if (this.m_pTMassPointData.MNext == null)
            {
                base.Close();
                return false;
            }
            this.comboBox1.Items.Clear();
            this.m_iDrawMarkExamples = 0;
            for (data = this.m_pTMassPointData.MNext; data != null; data = data.MNext)
            {
                this.m_iDrawMarkExamples++;
                this.comboBox1.Items.Add(data.PointName);
            }
            if (this.m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine)
            {
                this.PreLoadsPointer();
            }
            this.comboBox1.SelectedIndex = 0;
            this.panel2.BackColor = this.m_pTMassPointData.MNext.cl;
            return true;
        }

        /// <summary>
        /// Works like LoadPointFile but for the single point m_cCurrentPoint, which the caller must
        /// set. Colors, the component split, pruning and the filling of comboBox1 work the same
        /// way.
        /// </summary>
        private bool LoadPointData()
        {
            this.m_pTMassPointData = new TMassPointsData();
            TMassPointsData data = this.m_pTMassPointData;
            data.PNext = null;
            data.MNext = null;
            this.m_im = 0;
            this.m_i = 0;
            while (this.m_i < 20)
            {
                if (this.m_pFun.m_fColors[this.m_i] == this.m_MapParameters.LineMapCfg.ThisCfg.m_cSettlementLineColor)
                {
                    break;
                }
                this.m_i++;
            }
            if (this.m_i == 20)
            {
                this.m_i = 0;
            }
            if (this.m_cCurrentPoint.ThisData.PointsType == 1)
            {
                if (this.m_MapParameters.LineMapCfg.ThisCfg.m_bPointTypeXY)
                {
                    data = this.SetMPointData(data, this.m_cCurrentPoint, 0);
                }
                if (this.m_MapParameters.LineMapCfg.ThisCfg.m_bPointTypeX)
                {
                    data = this.SetMPointData(data, this.m_cCurrentPoint, 1);
                }
                if (this.m_MapParameters.LineMapCfg.ThisCfg.m_bPointTypeY)
                {
                    data = this.SetMPointData(data, this.m_cCurrentPoint, 2);
                }
            }
            else
            {
                data = this.SetMPointData(data, this.m_cCurrentPoint, 0);
            }
            this.ViewDataFile1.Text = "查看:水平位移测点 " + this.m_pFun.FromBytesToString(this.m_cCurrentPoint.ThisData.PointsName1) + " 水平位移" + this.m_pFun.GetWYMassType(this.m_MapParameters.LineMapCfg, this.m_pFun.GetBuildingsPointType(this.m_pCommonMessage.CurrentBuildingLayer)) + "速度线原始绘图数据";
            this.m_cDataFileName = this.m_pFun.GetFullName(this.m_pCommonMessage.CurrentProject, this.m_pCommonMessage.CurrentBuilding, this.m_cTCB, false);
            this.m_cDataFileName = string.Concat(new object[] { this.m_cDataFileName, "-", this.m_pFun.FromBytesToString(this.m_cCurrentPoint.ThisData.PointsName1), "-水平位移", this.m_pFun.GetWYMassType(this.m_MapParameters.LineMapCfg, this.m_pFun.GetBuildingsPointType(this.m_pCommonMessage.CurrentBuildingLayer)), "速度线-绘图数据" });
            data = this.m_pTMassPointData;
            while (data != null)
            {
                int num = 0;
                if (data.MNext != null)
                {
                    TMassPointsData mNext = data.MNext;
                    TSettlementPointData pNext = mNext.PNext;
                    if (pNext == null)
                    {
                        data.MNext = mNext.MNext;
                        num = 1;
                    }
                    else if (pNext.Next == null)
                    {
                        data.MNext = mNext.MNext;
                        num = 1;
                    }
                }
                if (num == 0)
                {
                    data = data.MNext;
                }
            }
            if (this.m_pTMassPointData.MNext == null)
            {
                base.Close();
                return false;
            }
            this.comboBox1.Items.Clear();
            this.m_iDrawMarkExamples = 0;
            for (data = this.m_pTMassPointData.MNext; data != null; data = data.MNext)
            {
                this.m_iDrawMarkExamples++;
                this.comboBox1.Items.Add(data.PointName);
            }
            if (this.m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine)
            {
                this.PreLoadsPointer();
            }
            this.comboBox1.SelectedIndex = 0;
            this.panel2.BackColor = this.m_pTMassPointData.MNext.cl;
            return true;
        }

        /// <summary>
        /// Builds a one-series list holding the building's mean series from GetOneSectionMeanData,
        /// which also writes a text report into a fresh TInformationForm. button1 shows the
        /// report's second-to-last line and opens the report. The series gets no curve name,
        /// m_iMeanType is set to 1 in the shared config, and the first reading's Days is set to 0.
        /// A null result closes the form.
        /// </summary>
        private bool GetOneBuildingsMean()
        {
            this.comboBox1.Items.Clear();
            this.m_pTMassPointData = new TMassPointsData();
            TMassPointsData mNext = this.m_pTMassPointData;
            mNext.PNext = null;
            mNext.MNext = null;
            mNext.MNext = new TMassPointsData();
            mNext = mNext.MNext;
            mNext.PNext = null;
            mNext.MNext = null;
            mNext.PointName = this.m_pFun.FromBytesToString(this.m_cCurrentBuilding.ThisData.BuildingName) + this.m_pFun.GetWYType_XY(this.m_MapParameters.LineMapCfg.ThisCfg.m_cPointType, this.m_pFun.GetBuildingsPointType(this.m_pCommonMessage.CurrentBuildingLayer));
            mNext.drawname = false;
            mNext.MarkType = 0;
            mNext.Fromdays = mNext.Todays = 0;
            mNext.cl = this.m_MapParameters.LineMapCfg.ThisCfg.m_cSettlementLineColor;
            mNext.PNext = new TSettlementPointData();
            TSettlementPointData pNext = mNext.PNext;
            pNext.Next = null;
            // The previous report form is disposed before a new one replaces it.
            if (this.ShowInsertPForm != null)
            {
                this.ShowInsertPForm.Dispose();
            }
            this.ShowInsertPForm = new TInformationForm();
            this.m_MapParameters.LineMapCfg.ThisCfg.m_iMeanType = 1;
            pNext.Next = this.m_pFun.GetOneSectionMeanData(this.m_cCurrentBuilding, this.m_MapParameters.LineMapCfg.ThisCfg.m_iMeanType, this.m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime, false, 0, this.m_MapParameters.LineMapCfg.ThisCfg.m_cPointType, this.ShowInsertPForm.richTextBox1, true);
            this.button1.Text = this.ShowInsertPForm.richTextBox1.Lines[this.ShowInsertPForm.richTextBox1.Lines.Length - 2];
            if (pNext.Next != null)
            {
                this.button1.Visible = true;
                pNext.Next.ThisData.Days = 0;
            }
            if (pNext.Next == null)
            {
                base.Close();
                return false;
            }
            this.comboBox1.Items.Add(this.m_pFun.FromBytesToString(this.m_cCurrentBuilding.ThisData.BuildingName) + this.m_pFun.GetWYType_XY(this.m_MapParameters.LineMapCfg.ThisCfg.m_cPointType, this.m_pFun.GetBuildingsPointType(this.m_pCommonMessage.CurrentBuildingLayer)));
            this.m_iDrawMarkExamples = 0;
            if (this.m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine)
            {
                this.PreLoadsPointer();
            }
            this.comboBox1.SelectedIndex = 0;
            this.ViewDataFile1.Text = "查看:" + this.m_pFun.FromBytesToString(this.m_pCommonMessage.CurrentBuilding.ThisData.BuildingName) + "-" + this.m_pFun.FromBytesToString(this.m_pCommonMessage.CurrentBuildingLayer.ThisData.BuildingName) + " 平均水平位移(" + this.m_pFun.GetWYType(this.m_MapParameters.LineMapCfg.ThisCfg.m_cPointType, this.m_pFun.GetBuildingsPointType(this.m_pCommonMessage.CurrentBuildingLayer)) + ")速度线原始绘图数据";
            this.m_cDataFileName = this.m_pFun.GetFullName(this.m_pCommonMessage.CurrentProject, this.m_pCommonMessage.CurrentBuilding, this.m_cTCB, false);
            this.m_cDataFileName = this.m_cDataFileName + "-平均水平位移(" + this.m_pFun.GetWYType(this.m_MapParameters.LineMapCfg.ThisCfg.m_cPointType, this.m_pFun.GetBuildingsPointType(this.m_pCommonMessage.CurrentBuildingLayer)) + ")速度线-绘图数据";
            return true;
        }

        /// <summary>
        /// Swaps what H holds in every value series. ikey 0 saves H in Buffer and puts Speed times
        /// fSpeedEcof in its place; any other key restores H from Buffer. Calls must alternate: two
        /// 0 calls in a row would overwrite Buffer with speeds. Example: H 12.5, Speed 0.3 and a
        /// factor of 1000 give H 300 and Buffer 12.5.
        /// </summary>
        private void SwpBuffer(int ikey)
        {
            TSettlementPointData data;
            TMassPointsData mNext = this.m_pTMassPointData.MNext;
            while (mNext != null)
            {
                if (mNext.PointName != "荷载线")
                {
                    data = mNext.PNext.Next;
                    while (data != null)
                    {
                        if (ikey == 0)
                        {
                            data.ThisData.Buffer = data.ThisData.H;
                            data.ThisData.H = data.ThisData.Speed * this.m_MapParameters.fSpeedEcof;
                        }
                        else
                        {
                            data.ThisData.H = data.ThisData.Buffer;
                        }
                        data = data.Next;
                    }
                }
                mNext = mNext.MNext;
            }
            // While speeds are held in H, the start value fh0 of every note is zeroed.
            if (ikey == 0)
            {
                this.m_MapParameters.TMap_H.fh0 = 0.0;
                this.m_MapParameters.TMap_MaxH.fh0 = 0.0;
                this.m_MapParameters.TMap_MaxTimeH.fh0 = 0.0;
                this.m_MapParameters.TMap_LastTimesH.fh0 = 0.0;
                this.m_MapParameters.TMap_HSpeed.fh0 = 0.0;
                this.m_MapParameters.TMap_MaxHSpeed.fh0 = 0.0;
                this.m_MapParameters.TMap_MaxTimeHSpeed.fh0 = 0.0;
                this.m_MapParameters.TMap_LastTimesHSpeed.fh0 = 0.0;
                this.m_MapParameters.TMap_HTitl.fh0 = 0.0;
                this.m_MapParameters.TMap_MaxHTitl.fh0 = 0.0;
                this.m_MapParameters.TMap_MaxTimeHTitl.fh0 = 0.0;
                this.m_MapParameters.TMap_LastTimesHTitl.fh0 = 0.0;
            }
        }

        /// <summary>
        /// Refills the three period combo boxes from the building's periods and picks defaults. The
        /// start period is the configured m_iFromTime, except when m_bDegsinMap is set or that
        /// period lies outside the data; then the earliest first TimesN among the value series is
        /// used. Example: 12 periods and an earliest TimesN of 3 make m_iFromTime 5 select index 4,
        /// while m_iFromTime 2 selects index 2. From follows start, To is the last period, and all
        /// three are stored 1-based.
        /// </summary>
        private void SetUpDowns()
        {
            this.Reload = false;
            this.comboBox6.Items.Clear();
            this.comboBox3.Items.Clear();
            this.comboBox4.Items.Clear();
            this.comboBox6.Enabled = false;
            this.comboBox3.Enabled = false;
            this.comboBox4.Enabled = false;
            this.m_pFun.AddTimesDatesToComboBox(this.m_cCurrentBuilding.BuildingTimesDate, this.comboBox3, this.comboBox4);
            this.m_pFun.AddTimesDatesToComboBox(this.m_cCurrentBuilding.BuildingTimesDate, this.comboBox6, null);
            TMassPointsData mNext = this.m_pTMassPointData.MNext;
            // num starts at the item count and can only shrink toward the earliest first reading
            // of any series.
            int num = this.comboBox6.Items.Count;
            while (mNext != null)
            {
                TSettlementPointData data = mNext.PNext;
                if ((mNext.PointName != "荷载线") && (data.Next != null))
                {
                    if (data.Next.ThisData.TimesN < num)
                    {
                        num = data.Next.ThisData.TimesN;
                    }
                }
                mNext = mNext.MNext;
            }
            if (this.m_MapParameters.LineMapCfg.ThisCfg.m_bDegsinMap)
            {
                this.comboBox6.SelectedIndex = num - 1;
            }
            else if (this.m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime > this.comboBox6.Items.Count)
            {
                this.comboBox6.SelectedIndex = num - 1;
            }
            else if (this.m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime < num)
            {
                this.comboBox6.SelectedIndex = num - 1;
            }
            else
            {
                this.comboBox6.SelectedIndex = this.m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime - 1;
            }
            // Assigning comboBox3 and comboBox4 raises their handlers, which may store the period
            // triple and invalidate before the values below are written.
            this.comboBox3.SelectedIndex = this.comboBox6.SelectedIndex;
            this.comboBox4.SelectedIndex = this.comboBox6.Items.Count - 1;
            this.comboBox4.Enabled = true;
            this.comboBox6.Enabled = !this.m_MapParameters.LineMapCfg.ThisCfg.m_bDegsinMap;
            this.comboBox3.Enabled = true;
            this.m_MapParameters.iStartHTimes = this.comboBox6.SelectedIndex + 1;
            this.m_MapParameters.iFromTimes = this.comboBox3.SelectedIndex + 1;
            this.m_MapParameters.iToTimes = this.comboBox4.SelectedIndex + 1;
            this.Reload = true;
        }

        /// <summary>
        /// The wheel delta drives the zoom mode of MouseDownAndDrag about the pointer; a positive
        /// delta shrinks the scale.
        /// </summary>
        private void pictureBox1_MouseWheel(object sender, MouseEventArgs e)
        {
            this.MouseDownAndDrag(2, 0, e.Delta, e.X, e.Y);
        }

        /// <summary>
        /// Mode 1 pans: the drag delta is subtracted from the offsets, so dragging right by 10
        /// lowers m_iDx by 10 and the chart follows the mouse. Mode 2 zooms about the pointer and
        /// takes the wheel delta in dy.
        /// </summary>
        private void MouseDownAndDrag(int iMZ, int dx, int dy, int mousex, int mousey)
        {
            if (iMZ == 1)
            {
                this.m_iDx -= dx;
                this.m_iDy -= dy;
                this.pictureBox1.Invalidate();
            }
            else if (iMZ == 2)
            {
                double num2;
                double num3;
                double num4;
                int num8;
                int num9;
                double num5 = 0.0;
                if (this.m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine && this.m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                {
                    num5 = (this.m_MapParameters.iMaxT - this.m_MapParameters.iMinT) * this.m_MapParameters.fDrawingScaleT;
                }
                // Data position under the pointer, in days and H units from the inner top-left
                // corner, taken before the scale changes.
                num3 = (mousex - this.m_MapParameters.iInnerLeft) / this.m_MapParameters.fDrawingScaleD;
                num4 = ((mousey - this.m_MapParameters.iInnerTop) + num5) / this.m_MapParameters.fDrawingScaleH;
                // At the size limits the zoom direction is forced: a map that is too large always
                // shrinks and one that is too small always grows.
                if ((this.m_pCommonMessage.iMapWidth > this.m_pFun.m_iMaxMapSize) || (this.m_pCommonMessage.iMapHeight > this.m_pFun.m_iMaxMapSize))
                {
                    dy = Math.Abs(dy);
                }
                else if ((this.m_pCommonMessage.iMapWidth < this.m_pFun.m_iMinMapSize) || (this.m_pCommonMessage.iMapHeight < this.m_pFun.m_iMinMapSize))
                {
                    dy = -Math.Abs(dy);
                }
                num2 = this.m_MapParameters.fDrawingScaleD;
                // Example: a delta of 120 multiplies the day scale by 1 - 0.24 = 0.76, and the H
                // and T scales follow by the same ratio. The day scale never drops below
                // m_fMinMapScale.
                this.m_MapParameters.fDrawingScaleD -= ((dy / 500.0) * this.m_MapParameters.fDrawingScaleD);
                if (this.m_MapParameters.fDrawingScaleD < this.m_pFun.m_fMinMapScale)
                {
                    this.m_MapParameters.fDrawingScaleD = this.m_pFun.m_fMinMapScale;
                }
                num2 = this.m_MapParameters.fDrawingScaleD / num2;
                this.m_MapParameters.fDrawingScaleH *= num2;
                if (this.m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine)
                {
                    this.m_MapParameters.fDrawingScaleT *= num2;
                }
                // Where the same data point lands under the new scales; adding the difference to
                // the offsets puts it back under the pointer.
                num8 = (int) (this.m_MapParameters.iInnerLeft + (num3 * this.m_MapParameters.fDrawingScaleD));
                num9 = (int) ((this.m_MapParameters.iInnerTop - num5) + (num4 * this.m_MapParameters.fDrawingScaleH));
                this.m_iDx += num8 - mousex;
                this.m_iDy += num9 - mousey;
                this.pictureBox1.Invalidate();
            }
        }

        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Releasing the left button repaints, so a dragged curve name is drawn at its new anchor.
        /// </summary>
        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.pictureBox1.Invalidate();
            }
        }

        /// <summary>
        /// Takes focus so wheel events reach the picture box. A left drag must move at least 2
        /// pixels before it pans, and the stored position advances only when a pan is applied, so
        /// slow motion builds up. Otherwise, with curve names on, the pointer either drags the
        /// caught name or hit-tests for one, and the XOR leader and frame are redrawn. Speeds are
        /// swapped into H around this, so positions match what is drawn.
        /// </summary>
        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            if (!this.pictureBox1.Focused)
            {
                this.pictureBox1.Focus();
            }
            if ((e.Button == MouseButtons.Left) && !this.m_bCatchedName)
            {
                if ((Math.Abs((int) (e.X - this.m_iMouseX)) >= 2) || (Math.Abs((int) (e.Y - this.m_iMouseY)) >= 2))
                {
                    this.MouseDownAndDrag(1, e.X - this.m_iMouseX, e.Y - this.m_iMouseY, e.X, e.Y);
                    this.m_iMouseX = e.X;
                    this.m_iMouseY = e.Y;
                }
            }
            else
            {
                this.m_iMouseX = e.X;
                this.m_iMouseY = e.Y;
                if (this.DrawingNames.Checked)
                {
                    if (this.m_iMapType != 3)
                    {
                        this.SwpBuffer(0);
                    }
                    if ((e.Button == MouseButtons.Left) && this.m_bCatchedName)
                    {
                        this.MoveingCatchSetSettlemenPointNames(e.X, e.Y);
                    }
                    else
                    {
                        this.m_bCatchedName = this.CatchSetSettlemenPointNames(e.X, e.Y);
                    }
                    this.DrawingSetSettlemenPointNamesTextRect();
                    if (this.m_iMapType != 3)
                    {
                        this.SwpBuffer(1);
                    }
                }
            }
        }

        /// <summary>
        /// Updates the XOR overlay of a caught curve name. Drawing a reversible line or frame twice
        /// restores the screen, so the previous leader and frame are first drawn again to erase
        /// them. When a name is caught, the leader is recomputed as in
        /// DrawingSetSettlemenPointNames, stored, and drawn with a 40 by 12 frame at the text
        /// corner. Otherwise the text box is emptied, so nothing is erased next time.
        /// </summary>
        private void DrawingSetSettlemenPointNamesTextRect()
        {
            int num;
            int num2;
            int num3;
            int num4;
            int num5;
            int num6;
            int num7;
            int num8;
            double num10;
            TSettlementPointData data;
            int iDay0;
            bool flag;
            Rectangle rectangle;
            Size textRectSize = new Size(40, 12);
            if (this.m_iTextLeft != this.m_iTextRight)
            {
                this.RV_MoveTo((double) this.m_iFromx, (double) this.m_iFromy);
                this.RV_LineTo((double) this.m_iTox, (double) this.m_iToy);
                this.RV_MoveTo((double) this.m_iTextLeft, (double) this.m_iTextTop);
                rectangle = new Rectangle(this.m_p1, textRectSize);
                ControlPaint.DrawReversibleFrame(rectangle, Color.Red, FrameStyle.Thick);
            }
            if (this.m_bCatchedName)
            {
                data = this.m_pMCurrentPoint.PNext;
                flag = this.m_pFun.GetTheStartH0(data, this.m_MapParameters);
                data = this.m_pFun.GetFirstPoint(data, this.m_MapParameters.TimesDate.Next, this.m_MapParameters);
                if ((data != null) && flag)
                {
                    double num13;
                    iDay0 = this.m_MapParameters.iDay0;
                    if (this.m_pMCurrentPoint.PointName == "荷载线")
                    {
                        num10 = this.m_MapParameters.fDrawingScaleT;
                        if (this.m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                        {
                            num13 = -this.m_MapParameters.iMinT;
                        }
                        else
                        {
                            num13 = data.ThisData.H;
                        }
                    }
                    else
                    {
                        num10 = this.m_MapParameters.fDrawingScaleH;
                        num13 = this.m_MapParameters.fh0 + this.m_MapParameters.iMinH;
                    }
                    if ((this.m_pMCurrentPoint.PointName == "荷载线") && this.m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                    {
                        num = (int) (this.m_MapParameters.iInnerLeft + ((this.m_pMCurrentPoint.Fromdays - iDay0) * this.m_MapParameters.fDrawingScaleD));
                        num2 = (int) (this.m_MapParameters.iInnerTop + ((this.m_pMCurrentPoint.FromV - num13) * num10));
                        num3 = (int) (this.m_MapParameters.iInnerLeft + ((this.m_pMCurrentPoint.Todays - iDay0) * this.m_MapParameters.fDrawingScaleD));
                        num4 = (int) (this.m_MapParameters.iInnerTop + ((this.m_pMCurrentPoint.ToV - num13) * num10));
                    }
                    else
                    {
                        num = (int) (this.m_MapParameters.iInnerLeft + ((this.m_pMCurrentPoint.Fromdays - iDay0) * this.m_MapParameters.fDrawingScaleD));
                        num2 = (int) (this.m_MapParameters.iInnerBottom - ((this.m_pMCurrentPoint.FromV - num13) * num10));
                        num3 = (int) (this.m_MapParameters.iInnerLeft + ((this.m_pMCurrentPoint.Todays - iDay0) * this.m_MapParameters.fDrawingScaleD));
                        num4 = (int) (this.m_MapParameters.iInnerBottom - ((this.m_pMCurrentPoint.ToV - num13) * num10));
                    }
                    // The text box is 30 by 10 pixels at the leader's tip, shifted left or up when
                    // the leader runs that way, and matches the box CatchSetSettlemenPointNames
                    // tests.
                    num7 = 30;
                    num8 = 10;
                    num5 = (num > num3) ? num7 : 0;
                    num6 = (num2 > num4) ? num8 : 0;
                    this.m_iTextLeft = num3 - num5;
                    this.m_iTextRight = (num3 - num5) + num7;
                    this.m_iTextTop = num4 - num6;
                    this.m_iTextBottom = (num4 - num6) + num8;
                    this.m_iFromx = num;
                    this.m_iFromy = num2;
                    this.m_iTox = num3;
                    this.m_iToy = num4;
                    this.RV_MoveTo((double) this.m_iFromx, (double) this.m_iFromy);
                    this.RV_LineTo((double) this.m_iTox, (double) this.m_iToy);
                    this.RV_MoveTo((double) this.m_iTextLeft, (double) this.m_iTextTop);
                    rectangle = new Rectangle(this.m_p1, textRectSize);
                    ControlPaint.DrawReversibleFrame(rectangle, Color.Red, FrameStyle.Thick);
                }
            }
            else
            {
                this.m_iTextLeft = this.m_iTextRight;
            }
        }

        /// <summary>
        /// Hit-tests the pointer against the name box of each labelled series and returns true for
        /// the first match in list order, recording it in m_pMCurrentPoint. Names without an anchor
        /// are anchored first, as in DrawingSetSettlemenPointNames. Example: a tip at (260, 150) on
        /// a leader running right and down gives the box 260 to 290 by 150 to 160, with the bounds
        /// excluded.
        /// </summary>
        private bool CatchSetSettlemenPointNames(int mx, int my)
        {
            int num;
            int num2;
            int num3;
            int num4;
            int num5;
            int num6;
            int num7;
            int num8;
            int ix;
            double num9;
            bool flag;
            TSettlementPointData data;
            TMassPointsData mNext = this.m_pTMassPointData.MNext;
            while (mNext != null)
            {
                if (mNext.drawname)
                {
                    if ((mNext.Fromdays == mNext.Todays) && (mNext.Fromdays == 0))
                    {
                        data = mNext.PNext;
                        data = data.Next;
                        while (data.Next != null)
                        {
                            if (this.m_pFun.TwoDoublesCmp(data.ThisData.ymdhm, this.m_pFun.GetymdhmDouble(this.m_MapParameters.iToDay), 0.5) >= 0)
                            {
                                break;
                            }
                            data = data.Next;
                        }
                        mNext.Fromdays = mNext.Todays = data.ThisData.Days;
                        mNext.FromV = mNext.ToV = data.ThisData.H;
                    }
                    data = mNext.PNext;
                    flag = this.m_pFun.GetTheStartH0(data, this.m_MapParameters);
                    data = this.m_pFun.GetFirstPoint(data, this.m_MapParameters.TimesDate.Next, this.m_MapParameters);
                    if ((data != null) && flag)
                    {
                        double num11;
                        ix = this.m_MapParameters.iDay0;
                        if (mNext.PointName == "荷载线")
                        {
                            num9 = this.m_MapParameters.fDrawingScaleT;
                            if (this.m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                            {
                                num11 = -this.m_MapParameters.iMinT;
                            }
                            else
                            {
                                num11 = data.ThisData.H;
                            }
                        }
                        else
                        {
                            num9 = this.m_MapParameters.fDrawingScaleH;
                            num11 = this.m_MapParameters.fh0 + this.m_MapParameters.iMinH;
                        }
                        if ((mNext.PointName == "荷载线") && this.m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                        {
                            num = (int) (this.m_MapParameters.iInnerLeft + ((mNext.Fromdays - ix) * this.m_MapParameters.fDrawingScaleD));
                            num2 = (int) (this.m_MapParameters.iInnerTop + ((mNext.FromV - num11) * num9));
                            num3 = (int) (this.m_MapParameters.iInnerLeft + ((mNext.Todays - ix) * this.m_MapParameters.fDrawingScaleD));
                            num4 = (int) (this.m_MapParameters.iInnerTop + ((mNext.ToV - num11) * num9));
                        }
                        else
                        {
                            num = (int) (this.m_MapParameters.iInnerLeft + ((mNext.Fromdays - ix) * this.m_MapParameters.fDrawingScaleD));
                            num2 = (int) (this.m_MapParameters.iInnerBottom - ((mNext.FromV - num11) * num9));
                            num3 = (int) (this.m_MapParameters.iInnerLeft + ((mNext.Todays - ix) * this.m_MapParameters.fDrawingScaleD));
                            num4 = (int) (this.m_MapParameters.iInnerBottom - ((mNext.ToV - num11) * num9));
                        }
                        num7 = 30;
                        num8 = 10;
                        num5 = (num > num3) ? num7 : 0;
                        num6 = (num4 < num2) ? num8 : 0;
                        if (((mx > (num3 - num5)) && (mx < ((num3 - num5) + num7))) && ((my > (num4 - num6)) && (my < ((num4 - num6) + num8))))
                        {
                            this.m_pMCurrentPoint = mNext;
                            return true;
                        }
                    }
                }
                mNext = mNext.MNext;
            }
            return false;
        }

        /// <summary>
        /// Moves the caught name with the pointer. If the pointer is more than 20 pixels left or
        /// right of the From end, that end jumps to the reading whose Days is nearest the pointer's
        /// day, searching up to the first reading at or after iToDay; a tie keeps the current end.
        /// The To end then follows the pointer, converting pixels back to days and values: with
        /// iInnerLeft 60, scale 2, iDay0 0 and x 200, Todays is 70.
        /// </summary>
        private void MoveingCatchSetSettlemenPointNames(int mx, int my)
        {
            int iDay0;
            double num2;
            double num3;
            TSettlementPointData data = this.m_pMCurrentPoint.PNext;
            if (!this.m_pFun.GetTheStartH0(data, this.m_MapParameters))
            {
                return;
            }
            data = this.m_pFun.GetFirstPoint(data, this.m_MapParameters.TimesDate.Next, this.m_MapParameters);
            iDay0 = this.m_MapParameters.iDay0;
            if (this.m_pMCurrentPoint.PointName == "荷载线")
            {
                num2 = this.m_MapParameters.fDrawingScaleT;
                if (this.m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                {
                    num3 = -this.m_MapParameters.iMinT;
                }
                else
                {
                    num3 = data.ThisData.H;
                }
            }
            else
            {
                num2 = this.m_MapParameters.fDrawingScaleH;
                num3 = this.m_MapParameters.fh0 + this.m_MapParameters.iMinH;
            }
            int num4 = (int) (this.m_MapParameters.iInnerLeft + ((this.m_pMCurrentPoint.Fromdays - iDay0) * this.m_MapParameters.fDrawingScaleD));
            if (Math.Abs((int) (mx - num4)) > 20)
            {
                int num5 = (int) ((((mx - this.m_MapParameters.iInnerLeft) / this.m_MapParameters.fDrawingScaleD) + iDay0));
                while (data != null)
                {
                    if (Math.Abs((int) (this.m_pMCurrentPoint.Fromdays - num5)) > Math.Abs((int) (num5 - data.ThisData.Days)))
                    {
                        this.m_pMCurrentPoint.Fromdays = data.ThisData.Days;
                        this.m_pMCurrentPoint.FromV = data.ThisData.H;
                    }
                    if (this.m_pFun.TwoDoublesCmp(data.ThisData.ymdhm, this.m_pFun.GetymdhmDouble(this.m_MapParameters.iToDay), 0.5) >= 0)
                    {
                        break;
                    }
                    data = data.Next;
                }
            }
            this.m_pMCurrentPoint.Todays = (int) (((mx - this.m_MapParameters.iInnerLeft) / this.m_MapParameters.fDrawingScaleD) + iDay0);
            if ((this.m_pMCurrentPoint.PointName == "荷载线") && this.m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
            {
                this.m_pMCurrentPoint.ToV = ((my - this.m_MapParameters.iInnerTop) / num2) + num3;
            }
            else
            {
                this.m_pMCurrentPoint.ToV = ((this.m_MapParameters.iInnerBottom - my) / num2) + num3;
            }
        }

        /// <summary>
        /// Handles a change of start period and does nothing while SetUpDowns fills the boxes. Map
        /// type 6 always reloads. A new start period is written to the shared config, clears the
        /// project data's saved flag and forces a reload. From follows start, and To jumps to the
        /// last period when it is not after From.
        /// </summary>
        private void comboBox6_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.Reload)
            {
                if (this.m_iMapType == 6)
                {
                    this.m_bHaveLoadedDate = false;
                }
                if (this.m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime != (this.comboBox6.SelectedIndex + 1))
                {
                    this.m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime = this.comboBox6.SelectedIndex + 1;
                    this.m_cSTPjsData.bSTDataSaved = false;
                    this.m_bHaveLoadedDate = false;
                }
                // Assigning comboBox3 first raises comboBox3_SelectedIndexChanged, which may
                // already store the new period triple; the comparison below can then find nothing
                // to change, and the reload rests on the config branch above.
                this.comboBox3.SelectedIndex = this.comboBox6.SelectedIndex;
                if (this.comboBox3.SelectedIndex >= this.comboBox4.SelectedIndex)
                {
                    this.comboBox4.SelectedIndex = this.comboBox4.Items.Count - 1;
                }
                if (((this.m_MapParameters.iStartHTimes != (this.comboBox6.SelectedIndex + 1)) || (this.m_MapParameters.iFromTimes != (this.comboBox3.SelectedIndex + 1))) || (this.m_MapParameters.iToTimes != (this.comboBox4.SelectedIndex + 1)))
                {
                    this.m_MapParameters.iStartHTimes = this.comboBox6.SelectedIndex + 1;
                    this.m_MapParameters.iFromTimes = this.comboBox3.SelectedIndex + 1;
                    this.m_MapParameters.iToTimes = this.comboBox4.SelectedIndex + 1;
                    this.m_bHaveLoadedDate = false;
                    this.m_MapParameters.fDrawingScaleD = -1.0;
                    this.m_bResetNamePosition = true;
                }
                // Invalidating the form leads to its Paint, which checks the node and refreshes
                // the picture box.
                base.Invalidate();
            }
        }

        /// <summary>
        /// Handles a change of From period: To jumps to the last period when it is not after From,
        /// which runs comboBox4's handler. A changed triple forces a new scale but no reload.
        /// </summary>
        private void comboBox3_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.comboBox3.SelectedIndex >= this.comboBox4.SelectedIndex)
            {
                this.comboBox4.SelectedIndex = this.comboBox4.Items.Count - 1;
            }
            if (((this.m_MapParameters.iStartHTimes != (this.comboBox6.SelectedIndex + 1)) || (this.m_MapParameters.iFromTimes != (this.comboBox3.SelectedIndex + 1))) || (this.m_MapParameters.iToTimes != (this.comboBox4.SelectedIndex + 1)))
            {
                this.m_MapParameters.iStartHTimes = this.comboBox6.SelectedIndex + 1;
                this.m_MapParameters.iFromTimes = this.comboBox3.SelectedIndex + 1;
                this.m_MapParameters.iToTimes = this.comboBox4.SelectedIndex + 1;
                this.m_MapParameters.fDrawingScaleD = -1.0;
                base.Invalidate();
            }
        }

        /// <summary>
        /// Handles a change of To period: a To before From or before the start period is reset to
        /// the last period, which raises this handler once more with a valid index.
        /// </summary>
        private void comboBox4_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((this.comboBox3.SelectedIndex > this.comboBox4.SelectedIndex) || (this.comboBox4.SelectedIndex < this.comboBox6.SelectedIndex))
            {
                this.comboBox4.SelectedIndex = this.comboBox4.Items.Count - 1;
            }
            if (((this.m_MapParameters.iStartHTimes != (this.comboBox6.SelectedIndex + 1)) || (this.m_MapParameters.iFromTimes != (this.comboBox3.SelectedIndex + 1))) || (this.m_MapParameters.iToTimes != (this.comboBox4.SelectedIndex + 1)))
            {
                this.m_MapParameters.iStartHTimes = this.comboBox6.SelectedIndex + 1;
                this.m_MapParameters.iFromTimes = this.comboBox3.SelectedIndex + 1;
                this.m_MapParameters.iToTimes = this.comboBox4.SelectedIndex + 1;
                this.m_MapParameters.fDrawingScaleD = -1.0;
                base.Invalidate();
            }
        }

        /// <summary>
        /// Shows the selected series' color in panel2. When the loads line follows a single
        /// selected value series, its readings are discarded so the next paint rebuilds them from
        /// the new selection; selecting the loads entry keeps them.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            TMassPointsData mNext = this.m_pTMassPointData.MNext;
            while (mNext != null)
            {
                if (mNext.PointName == this.comboBox1.Text)
                {
                    this.panel2.BackColor = mNext.cl;
                    break;
                }
                mNext = mNext.MNext;
            }
            if (this.m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine && (mNext != null) && (mNext.PointName != "荷载线"))
            {
                if (!this.m_MapParameters.LineMapCfg.ThisCfg.m_bMeanLoadsValue)
                {
                    this.m_MLoadsData.PNext = this.m_pFun.DeletePointData(this.m_MLoadsData.PNext);
                }
            }
            base.Invalidate();
        }

        /// <summary>
        /// Lets the user recolor the selected series. For the loads entry the color is also written
        /// into the config, which PreLoadsPointer reads on the next reload.
        /// </summary>
        private void panel2_Click(object sender, EventArgs e)
        {
            if (this.comboBox1.SelectedIndex >= 0)
            {
                TMassPointsData mNext = this.m_pTMassPointData.MNext;
                while (mNext != null)
                {
                    if (mNext.PointName == this.comboBox1.Text)
                    {
                        break;
                    }
                    mNext = mNext.MNext;
                }
                if (mNext != null)
                {
                    this.colorDialog1.Color = mNext.cl;
                    if (this.colorDialog1.ShowDialog() == DialogResult.OK)
                    {
                        if (mNext.PointName == "荷载线")
                        {
                            this.m_MapParameters.LineMapCfg.ThisCfg.m_cLoadsLineColor = this.colorDialog1.Color;
                        }
                        mNext.cl = this.colorDialog1.Color;
                        this.panel2.BackColor = this.colorDialog1.Color;
                        this.pictureBox1.Invalidate();
                    }
                }
            }
            else
            {
                MessageBox.Show("请选择测点.");
            }
        }

        /// <summary>
        /// Forces a full reload and clears panning; the load path also resets the scale.
        /// </summary>
        private void MassRefresh_Click(object sender, EventArgs e)
        {
            this.m_bHaveLoadedDate = false;
            this.m_iDx = 0;
            this.m_iDy = 0;
            this.pictureBox1.Invalidate();
        }

        /// <summary>
        /// Passes the current scales and limits to the size dialog through the shared message and
        /// reads the scales back on OK. The H and T scale parameters both take fScaleParameter[2].
        /// </summary>
        private void SetMapScale_Click(object sender, EventArgs e)
        {
            TAdjustMapSizeForm form = new TAdjustMapSizeForm(this.m_cMapName, "位移", this.m_iMapType, null, this.m_pCommonMessage, this.m_fDpiX, this.m_fDpiY);
            this.m_pCommonMessage.fMapScale = this.m_MapParameters.fDrawingScaleD;
            this.m_pCommonMessage.fHScale = this.m_MapParameters.fDrawingScaleH;
            this.m_pCommonMessage.fTScale = this.m_MapParameters.fDrawingScaleT;
            this.m_pCommonMessage.fScaleParameterH = this.m_pFun.fScaleParameter[2];
            this.m_pCommonMessage.fScaleParameterT = this.m_pFun.fScaleParameter[2];
            this.m_pCommonMessage.bLoadsLine = this.m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine && this.m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly;
            form.m_pLineMapCfg = this.m_MapParameters.LineMapCfg;
            if (form.ShowDialog() == DialogResult.OK)
            {
                this.m_MapParameters.fDrawingScaleD = this.m_pCommonMessage.fMapScale;
                this.m_MapParameters.fDrawingScaleH = this.m_pCommonMessage.fHScale;
                this.m_MapParameters.fDrawingScaleT = this.m_pCommonMessage.fTScale;
                this.pictureBox1.Invalidate();
            }
            form.Dispose();
        }

        private void DrawingNames_Click(object sender, EventArgs e)
        {
            this.DrawingNames.Checked = !this.DrawingNames.Checked;
            this.pictureBox1.Invalidate();
        }

        /// <summary>
        /// Opens the raw-data view for the series list and the loads entry. The dialog title is the
        /// menu text after its first colon, as the loaders set it, and the three selected periods
        /// are passed as TimesN values taken from the combo items.
        /// </summary>
        private void ViewDataFile1_Click(object sender, EventArgs e)
        {
            string[] strArray = Convert.ToString(this.ViewDataFile1.Text).Split(new char[] { ':' });
            ComboBoxItem item = (ComboBoxItem) this.comboBox6.Items[this.comboBox6.SelectedIndex];
            TTimesDate value = (TTimesDate) item.Value;
            item = (ComboBoxItem) this.comboBox3.Items[this.comboBox3.SelectedIndex];
            TTimesDate date2 = (TTimesDate) item.Value;
            item = (ComboBoxItem) this.comboBox4.Items[this.comboBox4.SelectedIndex];
            TTimesDate date3 = (TTimesDate) item.Value;
            SPWY_MasssPointDataDetailForm form = new SPWY_MasssPointDataDetailForm(this.m_cSTPjsData, this.m_cTCB, this.m_pSysconfig, this.m_pTMassPointData, this.m_MLoadsData, this.m_iMapType, value.ThisTD.TimesN, date2.ThisTD.TimesN, date3.ThisTD.TimesN) {
                Text = strArray[1],
                m_cDataFileName = this.m_cDataFileName
            };
            form.ShowDialog();
            form.Dispose();
        }

        /// <summary>
        /// On OK the dialog has changed the configuration in place, so the data are reloaded and
        /// the project data's saved flag is cleared.
        /// </summary>
        private void MapCfg_Click(object sender, EventArgs e)
        {
            TSPWYLineMapCfgFrom from = new TSPWYLineMapCfgFrom(this.m_MapParameters.LineMapCfg, this.m_iMapType) {
                Text = "绘图配置"
            };
            if (from.ShowDialog() == DialogResult.OK)
            {
                this.m_bHaveLoadedDate = false;
                this.m_cSTPjsData.bSTDataSaved = false;
                this.pictureBox1.Invalidate();
            }
            from.Dispose();
        }

        /// <summary>
        /// Converts a picture-box point with RV_Point and then to screen coordinates, which
        /// ControlPaint's reversible drawing works in.
        /// </summary>
        private void RV_MoveTo(double x, double y)
        {
            this.m_p1 = this.m_pFun.RV_Point(x, y, this.pictureBox1.ClientRectangle);
            this.m_p1 = this.pictureBox1.PointToScreen(this.m_p1);
        }

        /// <summary>
        /// Draws an XOR line from the pen to the point and moves the pen there.
        /// </summary>
        private void RV_LineTo(double x, double y)
        {
            this.m_p2 = this.m_pFun.RV_Point(x, y, this.pictureBox1.ClientRectangle);
            this.m_p2 = this.pictureBox1.PointToScreen(this.m_p2);
            ControlPaint.DrawReversibleLine(this.m_p1, this.m_p2, Color.Red);
            this.m_p1 = this.m_p2;
        }

        /// <summary>
        /// Renders the whole map with panning cleared into a bitmap one pixel larger than the map
        /// size, then saves it in the format named by the extension (PNG for anything other than
        /// BMP or JPEG). Refresh paints synchronously, so the bitmap is complete before Save. The
        /// finally block restores the screen target and the pan, repaints and releases the bitmap,
        /// even when saving throws.
        /// </summary>
        private void PictureSaveToFile_Click(object sender, EventArgs e)
        {
            string lower;
            int mDx = this.m_iDx;
            int mDy = this.m_iDy;
            this.saveFileDialog1.DefaultExt = "png";
            this.saveFileDialog1.Filter = "BMP图形文件(*.bmp)|*.bmp|JPEG图形文件(*.jpeg)|*.jpeg|JPEG图形文件(*.jpg)|*.jpg|网络图形文件(*.png)|*.png";
            this.saveFileDialog1.Title = "保存图形文件";
            this.saveFileDialog1.FileName = this.m_cMapName;
            if (this.saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                this.m_Bitmap = this.m_pFun.GetABitmap(this.m_pCommonMessage.iMapWidth + 1, this.m_pCommonMessage.iMapHeight + 1);
                if (this.m_Bitmap != null)
                {
                    try
                    {
                    this.m_iCanvasType = 1;
                    this.m_iDx = 0;
                    this.m_iDy = 0;
                    this.pictureBox1.Refresh();
                    lower = Path.GetExtension(this.saveFileDialog1.FileName).ToLower();
                    switch (lower)
                    {
                        case ".bmp":
                            this.m_Bitmap.Save(this.saveFileDialog1.FileName, ImageFormat.Bmp);
                            break;

                        case ".jpeg":
                        case ".jpg":
                            this.m_Bitmap.Save(this.saveFileDialog1.FileName, ImageFormat.Jpeg);
                            break;

                        default:
                            this.m_Bitmap.Save(this.saveFileDialog1.FileName, ImageFormat.Png);
                            break;
                    }
                    }
                    finally
                    {
                    this.m_iCanvasType = 0;
                    this.m_iDx = mDx;
                    this.m_iDy = mDy;
                    this.pictureBox1.Refresh();
                    this.m_Bitmap.Dispose();
                    this.m_Bitmap = null;
                    }
                }
            }
        }

        /// <summary>
        /// Prints the bitmap prepared by PrintPicture_Click at the page origin, which is the margin
        /// corner because OriginAtMargins is set.
        /// </summary>
        private void printDocument1_PrintPage(object sender, PrintPageEventArgs e)
        {
            e.Graphics.DrawImage(this.m_Bitmap, 0, 0, this.m_Bitmap.Width, this.m_Bitmap.Height);
        }

        /// <summary>
        /// Renders the map into a bitmap as the save handler does, restores the screen view, then
        /// previews and prints it. The bitmap must stay alive until the preview closes, because the
        /// PrintPage handler reads it.
        /// </summary>
        private void PrintPicture_Click(object sender, EventArgs e)
        {
            int mDx = this.m_iDx;
            int mDy = this.m_iDy;
            this.m_Bitmap = this.m_pFun.GetABitmap(this.m_pCommonMessage.iMapWidth + 1, this.m_pCommonMessage.iMapHeight + 1);
            if (this.m_Bitmap != null)
            {
                this.m_iCanvasType = 1;
                this.m_iDx = 0;
                this.m_iDy = 0;
                this.pictureBox1.Refresh();
                this.m_iCanvasType = 0;
                this.m_iDx = mDx;
                this.m_iDy = mDy;
                this.pictureBox1.Refresh();
                PrintDocument document = new PrintDocument();
                document.PrintPage += new PrintPageEventHandler(this.printDocument1_PrintPage);
                document.OriginAtMargins = true;
                document.DocumentName = this.m_cMapName;
                this.m_pFun.SetPageMargins(document, this.m_Bitmap);
                this.printPreviewDialog1.Document = document;
                this.printPreviewDialog1.ShowDialog();
                this.m_Bitmap.Dispose();
                this.m_Bitmap = null;
                document.Dispose();
            }
        }

        /// <summary>
        /// Exports the map as DXF: with m_iCanvasType 3 the same drawing pass writes into a new
        /// TDXFR14Form at scale 1 with no offset. The screen target and the pan are restored and
        /// repainted before the file is written.
        /// </summary>
        private void DXFR141_Click(object sender, EventArgs e)
        {
            int mDx = this.m_iDx;
            int mDy = this.m_iDy;
            this.saveFileDialog1.DefaultExt = "dxf";
            this.saveFileDialog1.Filter = "AutoCAD数据交换文件(*.dxf)|*.dxf";
            this.saveFileDialog1.Title = "存成 dxf 格式图形文件";
            this.saveFileDialog1.FileName = this.m_cMapName;
            if (this.saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                this.m_DXFR14Form = new TDXFR14Form();
                this.m_iCanvasType = 3;
                this.m_iDx = 0;
                this.m_iDy = 0;
                this.m_DXFR14Form.AdjustScale = 1.0;
                this.m_DXFR14Form.fOffsetX = 0.0;
                this.m_DXFR14Form.fOffsetY = 0.0;
                this.pictureBox1.Refresh();
                this.m_iCanvasType = 0;
                this.m_iDx = mDx;
                this.m_iDy = mDy;
                this.pictureBox1.Refresh();
                this.m_DXFR14Form.SaveToDxfFile(this.saveFileDialog1.FileName);
                this.m_DXFR14Form.Dispose();
                this.m_DXFR14Form = null;
            }
        }

        /// <summary>
        /// Shows the mean-series report built by GetOneBuildingsMean, titled with its first line.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            this.ShowInsertPForm.Text = this.ShowInsertPForm.richTextBox1.Lines[0];
            this.ShowInsertPForm.ShowDialog();
        }

        /// <summary>
        /// The box is checked when m_bDrawAllTimes is false; the handler updates the config and
        /// repaints the form.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            this.m_MapParameters.LineMapCfg.ThisCfg.m_bDrawAllTimes = !this.checkBox1.Checked;
            base.Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: panel1, docked at the top, carries the period combo boxes, series
        /// selector, color swatch, report button and checkbox; pictureBox1 fills the rest and holds
        /// the context menu. pictureBox1 is added before panel1, so under WinForms docking order
        /// the top panel is laid out first and the picture fills what remains. The Paint and mouse
        /// handlers are wired here, and the wheel in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SPWY_MassLineForm));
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
            ((ISupportInitialize) this.pictureBox1).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            base.SuspendLayout();
            this.panel1.AutoSize = true;
            this.panel1.BackColor = Color.FromArgb(0xc0, 0xff, 0xff);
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
            this.panel1.Font = new Font("SimSun", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.panel1.Location = new Point(0, 0);
            this.panel1.Margin = new Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(820, 0x36);
            this.panel1.TabIndex = 2;
            this.checkBox1.AutoSize = true;
            this.checkBox1.Checked = true;
            this.checkBox1.CheckState = CheckState.Checked;
            this.checkBox1.Location = new Point(0x177, 0x1b);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new Size(120, 0x10);
            this.checkBox1.TabIndex = 14;
            this.checkBox1.Text = "严格按开始期绘图";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.Visible = false;
            this.checkBox1.CheckedChanged += new EventHandler(this.checkBox1_CheckedChanged);
            this.button1.Location = new Point(0x241, 0x18);
            this.button1.Name = "button1";
            this.button1.Size = new Size(0x9b, 0x17);
            this.button1.TabIndex = 12;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new EventHandler(this.button1_Click);
            this.panel2.BorderStyle = BorderStyle.Fixed3D;
            this.panel2.Location = new Point(0x10d, 0x19);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(0x40, 20);
            this.panel2.TabIndex = 11;
            this.panel2.Click += new EventHandler(this.panel2_Click);
            this.label7.AutoSize = true;
            this.label7.Font = new Font("SimSun", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.label7.Location = new Point(7, 0x1d);
            this.label7.Name = "label7";
            this.label7.Size = new Size(0x6b, 12);
            this.label7.TabIndex = 10;
            this.label7.Text = "            颜色:";
            this.label10.AutoSize = true;
            this.label10.Font = new Font("SimSun", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.label10.Location = new Point(0x2dc, 6);
            this.label10.Margin = new Padding(2, 0, 2, 0);
            this.label10.Name = "label10";
            this.label10.Size = new Size(0x17, 12);
            this.label10.TabIndex = 8;
            this.label10.Text = "期.";
            this.label4.AutoSize = true;
            this.label4.Font = new Font("SimSun", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.label4.Location = new Point(530, 6);
            this.label4.Margin = new Padding(2, 0, 2, 0);
            this.label4.Name = "label4";
            this.label4.Size = new Size(0x2f, 12);
            this.label4.TabIndex = 7;
            this.label4.Text = "期,到第";
            this.label5.AutoSize = true;
            this.label5.Font = new Font("SimSun", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.label5.Location = new Point(0x10d, 6);
            this.label5.Margin = new Padding(2, 0, 2, 0);
            this.label5.Name = "label5";
            this.label5.Size = new Size(0x2f, 12);
            this.label5.TabIndex = 6;
            this.label5.Text = "期开始.";
            this.label8.AutoSize = true;
            this.label8.Font = new Font("SimSun", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.label8.Location = new Point(0x13c, 6);
            this.label8.Margin = new Padding(2, 0, 2, 0);
            this.label8.Name = "label8";
            this.label8.Size = new Size(0x3b, 12);
            this.label8.TabIndex = 5;
            this.label8.Text = "绘图从第:";
            this.label66.AutoSize = true;
            this.label66.Font = new Font("SimSun", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.label66.Location = new Point(7, 6);
            this.label66.Margin = new Padding(2, 0, 2, 0);
            this.label66.Name = "label66";
            this.label66.Size = new Size(0x6b, 12);
            this.label66.TabIndex = 4;
            this.label66.Text = "水平位移计算从第:";
            this.comboBox6.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox6.Font = new Font("SimSun", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.comboBox6.FormattingEnabled = true;
            this.comboBox6.IntegralHeight = false;
            this.comboBox6.Location = new Point(0x72, 2);
            this.comboBox6.Margin = new Padding(2);
            this.comboBox6.Name = "comboBox6";
            this.comboBox6.Size = new Size(0x9b, 20);
            this.comboBox6.TabIndex = 3;
            this.comboBox6.SelectedIndexChanged += new EventHandler(this.comboBox6_SelectedIndexChanged);
            this.comboBox4.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox4.Font = new Font("SimSun", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.comboBox4.FormattingEnabled = true;
            this.comboBox4.IntegralHeight = false;
            this.comboBox4.Location = new Point(0x241, 2);
            this.comboBox4.Margin = new Padding(2);
            this.comboBox4.Name = "comboBox4";
            this.comboBox4.Size = new Size(0x9b, 20);
            this.comboBox4.TabIndex = 2;
            this.comboBox4.SelectedIndexChanged += new EventHandler(this.comboBox4_SelectedIndexChanged);
            this.comboBox3.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox3.Font = new Font("SimSun", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.comboBox3.FormattingEnabled = true;
            this.comboBox3.IntegralHeight = false;
            this.comboBox3.Location = new Point(0x177, 2);
            this.comboBox3.Margin = new Padding(2);
            this.comboBox3.Name = "comboBox3";
            this.comboBox3.Size = new Size(0x9b, 20);
            this.comboBox3.TabIndex = 1;
            this.comboBox3.SelectedIndexChanged += new EventHandler(this.comboBox3_SelectedIndexChanged);
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.Font = new Font("SimSun", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.IntegralHeight = false;
            this.comboBox1.Location = new Point(0x72, 0x19);
            this.comboBox1.Margin = new Padding(2);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new Size(0x9b, 20);
            this.comboBox1.TabIndex = 0;
            this.comboBox1.SelectedIndexChanged += new EventHandler(this.comboBox1_SelectedIndexChanged);
            this.pictureBox1.BackColor = Color.White;
            this.pictureBox1.BorderStyle = BorderStyle.Fixed3D;
            this.pictureBox1.ContextMenuStrip = this.contextMenuStrip1;
            this.pictureBox1.Dock = DockStyle.Fill;
            this.pictureBox1.Location = new Point(0, 0x36);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(820, 0x12a);
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Paint += new PaintEventHandler(this.pictureBox1_Paint);
            this.pictureBox1.MouseDown += new MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox1.MouseMove += new MouseEventHandler(this.pictureBox1_MouseMove);
            this.pictureBox1.MouseUp += new MouseEventHandler(this.pictureBox1_MouseUp);
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] { this.MassRefresh, this.SetMapScale, this.toolStripSeparator1, this.DrawingNames, this.toolStripSeparator2, this.ViewDataFile1, this.toolStripSeparator3, this.PictureSaveToFile, this.DXFR141, this.PrintPicture, this.toolStripSeparator4, this.MapCfg });
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new Size(0xf8, 0xe2);
            this.MassRefresh.Name = "MassRefresh";
            this.MassRefresh.Size = new Size(0xf7, 0x16);
            this.MassRefresh.Text = "刷新";
            this.MassRefresh.Click += new EventHandler(this.MassRefresh_Click);
            this.SetMapScale.Name = "SetMapScale";
            this.SetMapScale.Size = new Size(0xf7, 0x16);
            this.SetMapScale.Text = "设定图幅尺寸和比例尺";
            this.SetMapScale.Click += new EventHandler(this.SetMapScale_Click);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(0xf4, 6);
            this.DrawingNames.Name = "DrawingNames";
            this.DrawingNames.Size = new Size(0xf7, 0x16);
            this.DrawingNames.Text = "注记曲线名";
            this.DrawingNames.Click += new EventHandler(this.DrawingNames_Click);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(0xf4, 6);
            this.ViewDataFile1.Name = "ViewDataFile1";
            this.ViewDataFile1.Size = new Size(0xf7, 0x16);
            this.ViewDataFile1.Text = "察看原始数据";
            this.ViewDataFile1.Click += new EventHandler(this.ViewDataFile1_Click);
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(0xf4, 6);
            this.PictureSaveToFile.Name = "PictureSaveToFile";
            this.PictureSaveToFile.Size = new Size(0xf7, 0x16);
            this.PictureSaveToFile.Text = "保存图形(Bmp,Jpg...格式)";
            this.PictureSaveToFile.Click += new EventHandler(this.PictureSaveToFile_Click);
            this.DXFR141.Name = "DXFR141";
            this.DXFR141.Size = new Size(0xf7, 0x16);
            this.DXFR141.Text = "保存图形(AutoCAD DXF 格式）";
            this.DXFR141.Click += new EventHandler(this.DXFR141_Click);
            this.PrintPicture.Name = "PrintPicture";
            this.PrintPicture.Size = new Size(0xf7, 0x16);
            this.PrintPicture.Text = "打印图形";
            this.PrintPicture.Click += new EventHandler(this.PrintPicture_Click);
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new Size(0xf4, 6);
            this.MapCfg.Name = "MapCfg";
            this.MapCfg.Size = new Size(0xf7, 0x16);
            this.MapCfg.Text = "绘图配置";
            this.MapCfg.Click += new EventHandler(this.MapCfg_Click);
            this.printPreviewDialog1.AutoScrollMargin = new Size(0, 0);
            this.printPreviewDialog1.AutoScrollMinSize = new Size(0, 0);
            this.printPreviewDialog1.ClientSize = new Size(400, 300);
            this.printPreviewDialog1.Enabled = true;
            this.printPreviewDialog1.Icon = (Icon) resources.GetObject("printPreviewDialog1.Icon");
            this.printPreviewDialog1.Name = "printPreviewDialog1";
            this.printPreviewDialog1.ShowIcon = false;
            this.printPreviewDialog1.UseAntiAlias = true;
            this.printPreviewDialog1.Visible = false;
            this.AutoScaleMode = AutoScaleMode.Inherit;
            base.ClientSize = new Size(820, 0x160);
            base.Controls.Add(this.pictureBox1);
            base.Controls.Add(this.panel1);
            base.Icon = (Icon) resources.GetObject("$this.Icon");
            base.Margin = new Padding(2);
            base.Name = "SPWY_MassLineForm";
            this.Text = "水平位移过程线组合";
            base.Paint += new PaintEventHandler(this.SPWY_MassLineFrom_Paint);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((ISupportInitialize) this.pictureBox1).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
