using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.IO;
using System.Drawing.Drawing2D;

namespace Settlement10x
{
    public partial class SCWY_ZhanKai1Form : Form
	{
        /// <summary>
        /// Pixel height of the letter H in the title font, measured in GetNoteHeight; it sets the
        /// title's vertical position and part of the top margin.
        /// </summary>
        private int m_iNameFontHeight;
        /// <summary>
        /// The same measure for the note font. Most label offsets, the spacing of text rows and the
        /// bottom margin are multiples of it.
        /// </summary>
        private int m_iNoteFontHeight;
        /// <summary>
        /// Captions for the vertical displacement axis and the horizontal distance axis.
        /// GetNoteUnit rebuilds them on each paint from the configured unit indexes.
        /// </summary>
        private string m_cHUnit;
        private string m_cDUnit;
        /// <summary>
        /// Speed unit text and its conversion factor. GetSpeedUnit returns both together, and the
        /// factor is applied when the extreme speeds are formatted.
        /// </summary>
        private string m_fSpeedUnit;
        private double m_fSpeedEcof;
        /// <summary>
        /// Slope unit text and factor from GetTitlUnit. They format gradient values both in the
        /// summary row and in picked gradient notes.
        /// </summary>
        private string m_fTitlUnit;
        private double m_fTitlEcof;
        /// <summary>
        /// Largest displacement in note units and total plan length of the chain, set by
        /// GetMaxMinHD together with m_fMinH. That method rounds m_fMinH down to a multiple of the
        /// grid interval, so grid labels land on whole steps.
        /// </summary>
        private double m_fMaxH;
        private double m_fMaxD;
        private double m_fMinH;
        private int m_iFormHeight;
        private int m_iFormWidth;
        /// <summary>
        /// Inner frame edges after panning: the unpanned m_iMapInner values minus m_iDx and m_iDy.
        /// They are reassigned on every paint and read by all drawing and hit-test code.
        /// </summary>
        private int m_iInnerTop;
        private int m_iInnerBottom;
        private int m_iInnerRight;
        private int m_iInnerLeft;
        /// <summary>
        /// Vertical scale in pixels per displacement note unit. Zooming multiplies it by the same
        /// ratio as m_fDrawingScaleD, so the aspect of the chart stays fixed.
        /// </summary>
        private double m_fDrawingScaleH;
        /// <summary>
        /// Inner frame edges before panning, computed by SetMapForm from the margins, the extents
        /// and both scales.
        /// </summary>
        private int m_iMapInnerLeft;
        private int m_iMapInnerTop;
        private int m_iMapInnerRight;
        private int m_iMapInnerBottom;
        /// <summary>
        /// Last mouse position. Drag panning moves the drawing by the difference from it and then
        /// overwrites it.
        /// </summary>
        private int m_iMouseX;
        private int m_iMouseY;
        /// <summary>
        /// Name of the point under the cursor before the button went down, and the different name
        /// reached while dragging. ChangePointsOrder moves the first point to directly after the
        /// second.
        /// </summary>
        private string m_cSp1;
        private string m_cSp2;
        /// <summary>
        /// Distance, displacement and value caught by the last successful segment hit test.
        /// MouseDown copies them into a new note.
        /// </summary>
        private double m_fCatchedD;
        private double m_fCatchedH;
        private double m_fCatchedGH;
        private TTimesDate m_LastTD;
        /// <summary>
        /// Whole days between the from and to periods, from TwoDays. It is the divisor for the
        /// speed extremes and the source of the elapsed-time text.
        /// </summary>
        private int m_iZhTimesDays;
        /// <summary>
        /// Running extremes of gradient, difference and speed over consecutive point pairs.
        /// GetAutoNoteItems seeds them with ±9.9999999e+07 so that the first real pair replaces
        /// them.
        /// </summary>
        private double m_fZhMaxGradient;
        private double m_fZhMinGradient;
        private double m_fZhMaxErrors;
        private double m_fZhMinErrors;
        private double m_fZhMaxSpeed;
        private double m_fZhMinSpeed;
        /// <summary>
        /// The two point names bounding the pair that produced each extreme, shown in parentheses
        /// in the summary text.
        /// </summary>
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
        /// Title built by GetGradientMapName. It also serves as the default file name for image and
        /// DXF output and as the print document name.
        /// </summary>
        private string m_cMapName;
        /// <summary>
        /// Checked-point count seen on the previous TestCurrentNode call. A change forces the data
        /// to reload, and falling below two is reported only on the transition.
        /// </summary>
        private int m_iMCurrentPointNum;
        /// <summary>
        /// Tree node seen on the last test; the building checks run only when this node changes.
        /// </summary>
        private TreeNode m_cCurrentNode;
        private string m_cProjectName;
        private TSTProject m_cCurrentProject;
        /// <summary>
        /// Clone of the layer, taken the first time the node is accepted. All point and period data
        /// used for drawing come from it, while m_cBakTCB keeps the reference to the original.
        /// </summary>
        private Building m_aCurrentBuilding;
        private ComboBoxItem m_comboBoxItem;
        /// <summary>
        /// Resolution of the canvas painted last. It converts configured millimetres to pixels and
        /// appears in the printed scale ratios.
        /// </summary>
        private double m_fDpiX;
        private double m_fDpiY;
        /// <summary>
        /// Collection handed to the order input dialog and to SaveZKTOrders when the form closes.
        /// </summary>
        private ByteStrings512 m_cDelectedZKTString;
        /// <summary>
        /// When true, the next paint recomputes the extents, the cached per-point distances and
        /// values, and the summary extremes. Pan and zoom clear it, so those repaints only redraw.
        /// </summary>
        private bool m_bReset = true;
        /// <summary>
        /// End-period index remembered across a reload, so the user's choice survives the list
        /// being refilled.
        /// </summary>
        private int m_iToTimes = -1;
        /// <summary>
        /// Pan offset in pixels, subtracted from the inner frame. File, print and DXF output zero
        /// it and restore it afterwards.
        /// </summary>
        private int m_iDx = 0;
        private int m_iDy = 0;
        /// <summary>
        /// Project data object. Setting its bSTDataSaved to false marks the project as having
        /// unsaved changes.
        /// </summary>
        public TSettlementData m_cSTPjsData = null;
        /// <summary>
        /// Point chain used for drawing. The node itself is a header; the points start at its Next.
        /// </summary>
        private SettlementPoints OrderedSP = null;
        /// <summary>
        /// Horizontal scale in pixels per unit of plan distance. Any value below 0.00001, such as
        /// this initial -1, makes the next paint derive the scale with GetMapScale.
        /// </summary>
        private double m_fDrawingScaleD = -1;
        /// <summary>
        /// Drag-to-reorder state. The first flag is set once the cursor rests on a point name; the
        /// second is set once a different name is reached with the button down.
        /// </summary>
        private bool m_bHaveCatchedFirstPoints = false;
        private bool m_bHaveCatchedSecondPoints = false;
        /// <summary>
        /// Corners of the XOR box currently on screen. All four at zero means no box is shown,
        /// which is why the code tests their sum.
        /// </summary>
        private int m_iPerX1 = 0;
        private int m_iPerX2 = 0;
        private int m_iPerY1 = 0;
        private int m_iPerY2 = 0;
        /// <summary>
        /// Set by the segment hit tests when the cursor is on a segment. MouseDown adds a note only
        /// while the matching flag and the matching menu mode are both on.
        /// </summary>
        private bool m_bHaveGradientPoints = false;
        private bool m_bHaveErrorPoints = false;
        /// <summary>
        /// Output target for pictureBox1_Paint: 0 draws to the screen, 1 draws into m_Bitmap, and 3
        /// writes DXF entities while text is still measured on the screen Graphics.
        /// </summary>
        private int m_iCanvasType = 0;
        /// <summary>
        /// False until a paint has filled the period lists, the depth list and the point order.
        /// Clearing it makes the next paint refill them and reset the picking modes.
        /// </summary>
        public bool m_bHaveLoadedDate = false;
        private SysConfig m_pSysconfig = null;
        private TLineMapCfg m_pLineMapCfg = null;
        private TCommonMessage m_pCommonMessage = null;
        private TFunctions m_pFun = new TFunctions();
        /// <summary>
        /// Graphics used for drawing and text measurement during a paint; it is assigned at the
        /// start of each paint.
        /// </summary>
        private Graphics m_pCanvas = null;
        /// <summary>
        /// m_cTCB is the layer the tree selection points to now; m_cBakTCB is the layer accepted
        /// first. A later mismatch between them closes the form.
        /// </summary>
        private Building m_cTCB = null;
        private Building m_cBakTCB = null;
        /// <summary>
        /// Depth in metres whose displacements are drawn; it is read from the depth list on each
        /// paint.
        /// </summary>
        private double m_fSD = 0;
        /// <summary>
        /// Off-screen image for saving and printing. It is allocated just before use and disposed
        /// afterwards.
        /// </summary>
        private Bitmap m_Bitmap = null;
        /// <summary>
        /// Number of points returned by SetPointsOrderID. The period list handlers do nothing while
        /// it is below two.
        /// </summary>
        private int m_iPointNums = 0;

		/// <summary>
		/// Creates the form for the project named name and takes the configuration from the shared
		/// message object. The wheel handler is attached in code here; the other mouse events are
		/// wired in InitializeComponent.
		/// </summary>
		public SCWY_ZhanKai1Form(TCommonMessage comg,string name)
		{
			InitializeComponent();
			// Wheel events reach MouseDownAndDrag as zoom steps.
			pictureBox1.MouseWheel += new System.Windows.Forms.MouseEventHandler(pictureBox1_MouseWheel);
			m_pCommonMessage = comg;
            m_cProjectName = name;
            // The system configuration is later passed to GetALineMapCfg and to the configuration
            // dialog.
            m_pSysconfig = m_pCommonMessage.CurrentProject.Cfg;
            m_cDelectedZKTString = new ByteStrings512();
            // Loads the hand cursor from a resource named CursorHand.cur, located through this
            // form's type.
            this.Cursor = new Cursor(GetType(), "CursorHand.cur");
			// Lays out the top strip; this must run after InitializeComponent has created the
			// controls.
			AdjustNoteBoxDis();
		}
        /// <summary>
        /// Places each control directly after the one before it, in two chains across the top
        /// panel. Each call uses the position set by the previous call, so the call order has to
        /// match the left-to-right order of the strip.
        /// </summary>
        private void AdjustNoteBoxDis()
        {
            m_pFun.AdjustToRight(label5, comboBox1);
            m_pFun.AdjustToRight(comboBox1, label2);
            m_pFun.AdjustToRight(label2, comboBox2);
            m_pFun.AdjustToRight(comboBox2, label3);
            m_pFun.AdjustToRight(label1, comboBox3);
            m_pFun.AdjustToRight(comboBox3, checkBox1);
            m_pFun.AdjustToRight(checkBox1, label4);
            m_pFun.AdjustToRight(label4, comboBox4);
        }
        //==============================================
        private void SCWY_ZhanKai1Form_Paint(object sender, PaintEventArgs e)
        {
            // The form's own paint only validates the node and records the map type;
            // pictureBox1_Paint draws the chart.
            if (!TestCurrentNode()) return;
            m_pCommonMessage.iCurrentMapType = 7;
        }        
		/// <summary>
		/// Returns true when the chart can be drawn. When the tree node changes, it checks that the
		/// selected layer exists, has building ID 14 and is the same layer accepted first;
		/// otherwise it closes the form and returns false. It then counts the checked points in the
		/// clone, and fewer than two disables the picture box.
		/// </summary>
		private bool TestCurrentNode()
		{
            // Resolved on every call, so a later change of tree node can be compared with the
            // accepted layer.
            m_cTCB = m_pFun.GetTCB(m_pCommonMessage.CurrentBuilding, m_pCommonMessage.CurrentBuildingLayer);
            if (m_cCurrentNode != m_pCommonMessage.CurrentNode)
			{
                m_cCurrentNode = m_pCommonMessage.CurrentNode;
				m_cCurrentProject = m_pCommonMessage.CurrentProject;
                if (m_cTCB == null)
                {                  
                    Close();
                    return false;
                }
                // This form draws only layers with this ID.
                if (m_cTCB.ThisData.BuildingID != 14)
                {
                    Close();
                    return false;
                }
                // First acceptance: the original is remembered and a clone is worked on, so
                // drawing never edits the tree's objects. At least one period entry after the
                // header is required.
                if (m_cBakTCB == null)
                {
                    m_cBakTCB = m_cTCB;
                    m_aCurrentBuilding = m_cTCB.Clone();
                    if (m_cTCB.BuildingTimesDate.Next == null)
                    {
                        Close();
                        return false;
                    }
                    // The check above has already confirmed that the ID is 14, so this branch
                    // always runs: the clone's ID becomes 0 and it takes its ONext from the
                    // top-level building.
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
			        // A different layer under the same form closes the form instead of switching
			        // data.
			        if (m_cBakTCB != m_cTCB)
			        {
                        Close();
				        return false;
			        }
		        }
	        }
            //==============================================
            int iCurrentPointNum = 0;
            // A point takes part when its Checked field is 7.
            for (SettlementPoints cp = m_aCurrentBuilding.SNext; cp != null; cp = cp.Next)
            {
                if (cp.ThisData.Checked == 7) iCurrentPointNum ++;
            }
			// The warning appears only when the count falls from two or more, so repeated paints
			// do not repeat it.
			if (iCurrentPointNum < 2)  
			{
                if (m_iMCurrentPointNum >= 2) MessageBox.Show("选择的测点太少(小于2)。");
				m_iMCurrentPointNum = iCurrentPointNum;
                pictureBox1.Enabled = false;
				return false;
			}
            // A different count means the selection changed, so the next paint reloads the lists
            // and the order.
            if (iCurrentPointNum != m_iMCurrentPointNum) 
			{
				m_iMCurrentPointNum = iCurrentPointNum;
				m_bHaveLoadedDate = false;
			}
			pictureBox1.Enabled = true;
			return true;
		}
        /// <summary>
        /// Paints the chart to the target selected by m_iCanvasType. The order matters: fonts are
        /// measured before margins, extents are found before scale, and SetMapForm runs before the
        /// inner frame is offset by the pan. Drawing then runs grid, curve, picked notes and
        /// summary text, so later items sit on top.
        /// </summary>
        private void pictureBox1_Paint(object sender, PaintEventArgs e)
		{
            if (!TestCurrentNode()) return;
            //--------------------------------------
            Graphics g = e.Graphics;
            // For saving and printing the bitmap receives the drawing instead of the control, and
            // the DPI read below then comes from the bitmap.
            if (m_iCanvasType == 1) g = Graphics.FromImage(m_Bitmap);
            g.SmoothingMode = SmoothingMode.HighQuality;
            m_pCommonMessage.iCurrentMapType = 7;
            m_pCanvas = g;
            m_fDpiX = g.DpiX;
            m_fDpiY = g.DpiY;
            // First paint after a reload: the period lists, the depth list and the point order are
            // refilled, the picking modes and notes are cleared, and scale and extents are forced
            // to be recomputed.
            if (!m_bHaveLoadedDate)
            {
                // Read before the list is cleared, because clearing drops the selection.
                m_iToTimes = comboBox2.SelectedIndex;
                comboBox1.Items.Clear();
                comboBox2.Items.Clear();
                m_pFun.AddTimesDatesToComboBox(m_aCurrentBuilding.BuildingTimesDate, comboBox1, comboBox2);
                // Keeps the previous end period when it still exists; otherwise the latest period
                // is selected.
                if (m_iToTimes >= 0 && m_iToTimes < comboBox2.Items.Count)
                    comboBox2.SelectedIndex = m_iToTimes;
                else
                    comboBox2.SelectedIndex = comboBox2.Items.Count - 1;
                // m_iFromTime is one-based. Out-of-range values fall back to the first period, so
                // a stored 0 becomes 1 and selects index 0.
                if (m_pLineMapCfg.ThisCfg.m_iFromTime < 1 || m_pLineMapCfg.ThisCfg.m_iFromTime > comboBox1.Items.Count)
                    m_pLineMapCfg.ThisCfg.m_iFromTime = 1;
                comboBox1.SelectedIndex = m_pLineMapCfg.ThisCfg.m_iFromTime - 1;
                // With an empty order the method returns while m_bHaveLoadedDate is still false,
                // so the next paint tries again.
                if (!GetSelectedPointsOrder()) { return; }
                // SetSD reads OrderedSP, so it has to run after the order is loaded.
                SetSD();
                m_bHaveLoadedDate = true;
                SetPointsOrder.Checked = false;
                MarkGradient.Checked = false;
                MarkPointsError.Checked = false;
                // The distance dimension follows the stored configuration rather than the previous
                // menu state.
                MarkDistance.Checked = m_pLineMapCfg.ThisCfg.m_bPartLine;
                m_pErrors = null;
                m_pGradient = null;
                DisplayMap.Checked = false;
                // A negative scale and the reset flag make this same paint derive a fresh scale
                // and fresh extents.
                m_fDrawingScaleD = -1;
                m_bReset = true;
            }
            //--------------------------------------
            int iwidth, iheight;
            bool bh = true;
            // Case 2 leaves the canvas as set above. In DXF mode bh is false, so the drawing
            // routines emit DXF entities while m_pCanvas stays the screen Graphics used for text
            // measurement.
            switch (m_iCanvasType)
            {
                case 0:
                    m_pCanvas = g;
                    iwidth = pictureBox1.Width;
                    iheight = pictureBox1.Height;
                    break;
                case 1:
                    iwidth = m_Bitmap.Width;
                    iheight = m_Bitmap.Height;
                    break;
                case 2:
                    break;
                case 3:
                    iwidth = this.Width;
                    iheight = this.Height;
                    bh = false;
                    break;
            }
            m_pCanvas.Clear(Color.White);
            // With the checkbox on, the depth is chosen automatically as the one with the largest
            // absolute displacement, and the depth list is disabled.
            if (checkBox1.Checked) SetMaxSD();
            m_comboBoxItem = (ComboBoxItem)comboBox3.Items[comboBox3.SelectedIndex];
            m_fSD = (double)m_comboBoxItem.Value;
            // Font heights feed the margins and label offsets, so they are measured first.
            GetNoteHeight();                  // 得到监测点注记字体高度
            GetNoteUnit();
            // Extents are recomputed only on reset; pan and zoom repaints reuse them.
            if (m_bReset) GetMaxMinHD();
            // The scale is derived from the configured sheet size only while it is unset. Zooming
            // and the scale dialog set it directly.
            if (m_fDrawingScaleD < 0.00001) GetMapScale();
            SetMapForm();
            // Panning shifts the whole drawing by subtracting the offsets from the unpanned frame.
            // Example: m_iMapInnerLeft 80 and m_iDx -20 give m_iInnerLeft 100.
            m_iInnerLeft = m_iMapInnerLeft - m_iDx;
            m_iInnerRight = m_iMapInnerRight - m_iDx;
            m_iInnerTop = m_iMapInnerTop - m_iDy;
            m_iInnerBottom = m_iMapInnerBottom - m_iDy;
            DrawingMapLineAndGrid(bh);
            DrawingGradientLine(bh);
            DrawingGradientNote(bh);
            DrawingErrorNote(bh);
            DrawingAutoNote(bh);
            // Until the next reset, later repaints read the cached per-point distance and value.
            m_bReset = false;
        }
        /// <summary>
        /// Scans every measurement record of every ordered point whose time lies between the from
        /// and to periods (compared by TwoDoublesCmp with tolerance 0.5), and each depth row in it,
        /// keeping the row with the largest absolute WY. That row's SD is matched against the depth
        /// list within 0.0001. Example: a list of 0.0, 0.5 and 1.0 m with SD 1.0 selects index 2.
        /// With no match the previous selection stays, and index 0 is used only when nothing was
        /// selected.
        /// </summary>
        private void SetMaxSD()
		{
            SettlementPoints origP, endP;
			TTimesDate fromTimesDate, toTimesDate;
			m_comboBoxItem = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
			fromTimesDate = (TTimesDate)m_comboBoxItem.Value;
			m_comboBoxItem = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
			toTimesDate = (TTimesDate)m_comboBoxItem.Value;
            //==============
            double findW = 0, findD = 0;
			origP = OrderedSP.Next;
			endP = origP;
			while(origP != null)
			{
                for (PointsData mp = origP.PNext; mp != null; mp = mp.Next)
                {
                    double cX = m_pFun.GetymdhmDouble(mp);
                    if (m_pFun.TwoDoublesCmp(cX, fromTimesDate.ThisTD.ymdhm, 0.5) < 0) continue;
                    if (m_pFun.TwoDoublesCmp(cX, toTimesDate.ThisTD.ymdhm, 0.5) > 0) continue;
                    for (TCXData mCX = mp.CXNext; mCX != null; mCX = mCX.Next)
                    {
                        // Strictly greater, so the first row found wins when two rows have the
                        // same absolute displacement; with no rows at all, findD stays 0.
                        if (Math.Abs(mCX.ThisData.WY) > Math.Abs(findW))
                        {
                            findW = mCX.ThisData.WY;
                            findD = mCX.ThisData.SD;
                        }
                    }
                }
				origP = origP.Next;
			}
            //==============
			int i;
			double A;
			for (i = 0; i < comboBox3.Items.Count;i++)
			{
				m_comboBoxItem = (ComboBoxItem)comboBox3.Items[i];
				A = (double)m_comboBoxItem.Value;
				if (Math.Abs(A - findD) < 0.0001)
				{
					comboBox3.SelectedIndex = i;
					break;
				}
			}
            if (comboBox3.SelectedIndex < 0) comboBox3.SelectedIndex = 0;
        }
		/// <summary>
		/// Builds the depth list from 0 up to the largest fData of any ordered point, in 0.5 m
		/// steps; i counts tenths of a metre. Example: fData 2.3 gives a limit of 24 and i = 0, 5,
		/// 10, 15, 20, so five entries from 0.0 to 2.0 m. After Clear the selected index is -1, and
		/// -1 / 2 is 0 in integer division, so the first depth is selected.
		/// </summary>
		private void SetSD()
		{
            SettlementPoints origP, endP;
			comboBox3.Items.Clear();
			origP = OrderedSP.Next;
			endP = origP;
			while(origP != null)
			{
                if (endP.ThisData.fData < origP.ThisData.fData) endP = origP;
                origP = origP.Next;
			}
			double dMax = 0;
			int i = 0;
			while(i < endP.ThisData.fData * 10 + 1)
			{
				m_comboBoxItem = new ComboBoxItem(dMax.ToString("f1") + "m",dMax);
				comboBox3.Items.Add(m_comboBoxItem);
				dMax += 0.5;
				i += 5;
			}
			// The list is empty only when fData*10+1 is at most 0, that is, when the deepest
			// point's fData is -0.1 or less. A single 0.0 m entry then keeps the list selectable.
			if (comboBox3.Items.Count < 1)
			{
				m_comboBoxItem = new ComboBoxItem("0.0m",0);
				comboBox3.Items.Add(m_comboBoxItem);
				comboBox3.SelectedIndex = 0;
			}
			else
				comboBox3.SelectedIndex = comboBox3.SelectedIndex / 2;
		}
		//====================================
		private void DrawingAutoNote(bool ToCanvas)  //　绘图
		{
			// Writes the title above the frame and up to five text rows below it; on reset the
			// extremes and day count are first recomputed by GetAutoNoteItems. On screen each row
			// goes through TextOutA; with ToCanvas false the same text becomes DXF text with y
			// flipped as Height - y. A row is written, and the position advanced, only when its
			// text is longer than 8 characters, so empty rows take no space.
			double	x1, y1;
			string	s3, s2, s1, s6;
			TTimesDate	FromTimesDate,ToTimesDate;
			m_comboBoxItem = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
			FromTimesDate = (TTimesDate)m_comboBoxItem.Value;
			m_comboBoxItem = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
			ToTimesDate = (TTimesDate)m_comboBoxItem.Value;
            //===================
			if (m_bReset) GetAutoNoteItems();       // 得到自动注记的元素
            //===================          绘图
            //========== 1. 图名
            if (m_pLineMapCfg.ThisCfg.m_bMapName)
            {
                // The title is centred on the full sheet width rather than the inner frame, and it
                // moves with the pan.
                GetGradientMapName();
                m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cNameFontName, m_pLineMapCfg.ThisCfg.m_iNameFontSize);
                m_pFun.m_fontSize = m_pCanvas.MeasureString(m_cMapName, m_pFun.m_font);
                x1 = m_pCommonMessage.iMapWidth / 2 - m_pFun.m_fontSize.Width / 2 - m_iDx;
                y1 = m_iNameFontHeight * 0.7 - m_iDy;
                if (ToCanvas) m_pFun.TextOutA(m_pCanvas, x1, y1, m_cMapName);
                else m_DXFR14Form.TextToDxf(x1, Height - y1, 12, m_cMapName);
            }
            //========== 2. 一些注记
            m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cOtherFontName, m_pLineMapCfg.ThisCfg.m_iOtherFontSize);
            // Text rows start below the frame, lower when distance labels and the axis caption
            // also sit below it (m_bMeanLoadsValue), and step 1.2 note heights apart.
            x1 = m_iInnerLeft;
            if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue) y1 = m_iInnerBottom + m_iNoteFontHeight * 2.8;
            else y1 = m_iInnerBottom + m_iNoteFontHeight * 1.8;
            double iStep = m_iNoteFontHeight * 1.2;
            //
            s1 = "";
            if (ToCanvas)
            {
                // Scale ratios are drawn only on screen output. The distance ratio is pixels per
                // millimetre (dpi / 25.4) times 1000, divided by m_fDrawingScaleD: at 96 dpi a
                // scale of 3.78 gives about 1:1000. The displacement ratio uses the same pixels
                // per millimetre times the unit's scale parameter, divided by m_fDrawingScaleH,
                // printed with one decimal.
                if (m_pLineMapCfg.ThisCfg.m_bOutPutTimeScale && m_pLineMapCfg.ThisCfg.m_bOutPutHScale)
                    s1 = "距离比例 1:" + ((int)(1000 * m_fDpiX / 25.4 / m_fDrawingScaleD + 0.5)).ToString()
                        + ";   " + "深层位移比例 1:" + (m_fDpiY / 25.4 * m_pFun.fScaleParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] / m_fDrawingScaleH).ToString("f1");
                else if (m_pLineMapCfg.ThisCfg.m_bOutPutTimeScale)
                    s1 = "距离比例 1:" + ((int)(1000 * m_fDpiX / 25.4 / m_fDrawingScaleD + 0.5)).ToString();
                else if (m_pLineMapCfg.ThisCfg.m_bOutPutHScale)
                    s1 = "深层位移比例 1:" + (m_fDpiY / 25.4 * m_pFun.fScaleParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] / m_fDrawingScaleH).ToString("f1");
            }
            if (s1.Length > 8)
            {
                if (ToCanvas) m_pFun.TextOutA(m_pCanvas, x1, y1, s1);
                y1 += iStep;
            }
            //
            s1 = "";
            // When ShowHourAndMin finds a time of day in either period, both dates are written
            // with a time, so the two dates share one format.
            s6 = m_pFun.GetDaysString(m_iZhTimesDays);
            s2 = m_pFun.GetDateString((m_pFun.ShowHourAndMin(FromTimesDate.ThisTD.cHour, FromTimesDate.ThisTD.cMinute) ||
                                       m_pFun.ShowHourAndMin(ToTimesDate.ThisTD.cHour, ToTimesDate.ThisTD.cMinute)), FromTimesDate);
            s3 = m_pFun.GetDateString((m_pFun.ShowHourAndMin(FromTimesDate.ThisTD.cHour, FromTimesDate.ThisTD.cMinute) ||
                                       m_pFun.ShowHourAndMin(ToTimesDate.ThisTD.cHour, ToTimesDate.ThisTD.cMinute)), ToTimesDate);
            // m_bWriteTimesOnMap adds the period range and count, and m_bH adds the elapsed days.
            // The count printed is the header period's TimesN minus one.
            if (m_pLineMapCfg.ThisCfg.m_bWriteTimesOnMap && m_pLineMapCfg.ThisCfg.m_bH) s1 = "深层位移监测从" + s2 + "(第" + FromTimesDate.ThisTD.TimesN.ToString() + "期)到"
                            + s3 + "(第" + ToTimesDate.ThisTD.TimesN.ToString() + "期)" + ",累计" + (m_aCurrentBuilding.BuildingTimesDate.ThisTD.TimesN - 1).ToString() + "期,历时" + s6 + ".";
            else if (m_pLineMapCfg.ThisCfg.m_bWriteTimesOnMap) s1 = "深层位移监测从" + s2 + "(第" + FromTimesDate.ThisTD.TimesN.ToString() + "期)到"
                                  + s3 + "(第" + ToTimesDate.ThisTD.TimesN.ToString() + "期),累计" + (m_aCurrentBuilding.BuildingTimesDate.ThisTD.TimesN - 1).ToString() + "期.";
            else if (m_pLineMapCfg.ThisCfg.m_bH) s1 = "深层位移监测历时" + s6 + ".";
            if (s1.Length > 8)
            {
                if (ToCanvas) m_pFun.TextOutA(m_pCanvas, x1, y1, s1);
                else m_DXFR14Form.TextToDxf(x1, Height - y1, 8, s1);
                y1 += iStep;
            }
            //
            s1 = "";
            // Gradients are scaled by the slope factor. The configuration flags m_bMaxTimeH and
            // m_bLastTimesH choose whether the maximum, the minimum or both are shown.
            s2 = m_pFun.MyFloatToStr00(m_fZhMaxGradient, m_fTitlEcof, m_pLineMapCfg.ThisCfg.m_iClinDot);
            s3 = m_pFun.MyFloatToStr00(m_fZhMinGradient, m_fTitlEcof, m_pLineMapCfg.ThisCfg.m_iClinDot);
            if (m_pLineMapCfg.ThisCfg.m_bMaxTimeH && m_pLineMapCfg.ThisCfg.m_bLastTimesH)
            {
                s1 = "累计斜率:最大" + s2 + m_fTitlUnit + "(" + m_cZhMaxGradient1 + "," + m_cZhMaxGradient2 + "),最小"
                    + s3 + m_fTitlUnit + "(" + m_cZhMinGradient1 + "," + m_cZhMinGradient2 + ").";
            }
            else if (m_pLineMapCfg.ThisCfg.m_bMaxTimeH)
            {
                s1 = "最大累计斜率" + s2 + m_fTitlUnit + "(" + m_cZhMaxGradient1 + "," + m_cZhMaxGradient2 + ").";
            }
            else if (m_pLineMapCfg.ThisCfg.m_bLastTimesH)
            {
                s1 = "最小累计斜率" + s3 + m_fTitlUnit + "(" + m_cZhMinGradient1 + "," + m_cZhMinGradient2 + ").";
            }
            if (s1.Length > 8)
            {
                if (ToCanvas) m_pFun.TextOutA(m_pCanvas, x1, y1, s1);
                else m_DXFR14Form.TextToDxf(x1, Height - y1, 8, s1);
                y1 += iStep;
            }
            //
            s1 = "";
            // Differences are already in note units, so the factor is 1. m_bHSpeed selects the
            // maximum and m_bMaxHSpeed the minimum.
            s2 = m_pFun.MyFloatToStr00(m_fZhMaxErrors, 1, m_pLineMapCfg.ThisCfg.m_iMapNoteTDot);
            s3 = m_pFun.MyFloatToStr00(m_fZhMinErrors, 1, m_pLineMapCfg.ThisCfg.m_iMapNoteTDot);
            if (m_pLineMapCfg.ThisCfg.m_bHSpeed && m_pLineMapCfg.ThisCfg.m_bMaxHSpeed)
            {
                s1 = "累计深层位移差:最大" + s2 + m_pFun.charUnit[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] + "(" + m_cZhMaxErrors1 + "," + m_cZhMaxErrors2 + "),最小"
                    + s3 + m_pFun.charUnit[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] + "(" + m_cZhMinErrors1 + "," + m_cZhMinErrors2 + ").";
            }
            else if (m_pLineMapCfg.ThisCfg.m_bHSpeed)
            {
                s1 = "最大累计深层位移差:" + s2 + m_pFun.charUnit[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] + "(" + m_cZhMaxErrors1 + "," + m_cZhMaxErrors2 + ").";
            }
            else if (m_pLineMapCfg.ThisCfg.m_bMaxHSpeed)
            {
                s1 = "最小累计深层位移差:" + s3 + m_pFun.charUnit[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] + "(" + m_cZhMinErrors1 + "," + m_cZhMinErrors2 + ").";
            }
            if (s1.Length > 8)
            {
                if (ToCanvas) m_pFun.TextOutA(m_pCanvas, x1, y1, s1);
                else m_DXFR14Form.TextToDxf(x1, Height - y1, 8, s1);
                y1 += iStep;
            }
            //
            s1 = "";
            // Speeds use the factor from GetSpeedUnit. m_bMaxTimeHSpeed selects the maximum and
            // m_bLastTimesHSpeed the minimum.
            s2 = m_pFun.MyFloatToStr00(m_fZhMaxSpeed, m_fSpeedEcof, m_pLineMapCfg.ThisCfg.m_iSpeedDot);
            s3 = m_pFun.MyFloatToStr00(m_fZhMinSpeed, m_fSpeedEcof, m_pLineMapCfg.ThisCfg.m_iSpeedDot);
            if (m_pLineMapCfg.ThisCfg.m_bMaxTimeHSpeed && m_pLineMapCfg.ThisCfg.m_bLastTimesHSpeed)
            {
                s1 = "累计深层位移差变化速度:最大" + s2 + m_fSpeedUnit + "(" + m_cZhMaxSpeed1 + "," + m_cZhMaxSpeed2 + "),最小"
                    + s3 + m_fSpeedUnit + "(" + m_cZhMinSpeed1 + "," + m_cZhMinSpeed2 + ").";
            }
            else if (m_pLineMapCfg.ThisCfg.m_bMaxTimeHSpeed)
            {
                s1 = "最大累计深层位移差变化速度:" + s2 + m_fSpeedUnit + "(" + m_cZhMaxSpeed1 + "," + m_cZhMaxSpeed2 + ").";
            }
            else if (m_pLineMapCfg.ThisCfg.m_bLastTimesHSpeed)
            {
                s1 = "最小累计深层位移差变化速度:" + s3 + m_fSpeedUnit + "(" + m_cZhMinSpeed1 + "," + m_cZhMinSpeed2 + ").";
            }
            if (s1.Length > 8)
            {
                if (ToCanvas) m_pFun.TextOutA(m_pCanvas, x1, y1, s1);
                else m_DXFR14Form.TextToDxf(x1, Height - y1, 8, s1);
                y1 += iStep;
            }
        }
		/// <summary>
		/// Builds the title from the building name, then either the layer name or, for a layer ID
		/// below 10, a fixed suffix, then the selected depth and the configured name.
		/// m_iMapNameType picks one of six layouts, and the period range is appended last. Example:
		/// layout 2, names A and B, depth 1.5m, configured name X and periods 1 to 5 give
		/// A-B(深度1.5m)-X(1-5期).
		/// </summary>
		private void GetGradientMapName()
		{
			string s7;
			if (m_cTCB.ThisData.BuildingID < 10)
				s7 = m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuilding.ThisData.BuildingName) + "-沉降";
			else
				s7 = m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuilding.ThisData.BuildingName) + "-"
					+ m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuildingLayer.ThisData.BuildingName);
			s7 = s7 + "(深度" + comboBox3.Text + ")";
			TTimesDate	FromTimesDate,ToTimesDate;
			switch (m_pLineMapCfg.ThisCfg.m_iMapNameType)
			{
				case 0:
					m_cMapName = m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "-" 
						+ s7 + "-" + m_pFun.FromBytesToString(m_pLineMapCfg.ThisCfg.m_cMapName);
					break;
				case 1:
					m_cMapName = "[" + m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "]-["
						+ s7 + "]-" + m_pFun.FromBytesToString(m_pLineMapCfg.ThisCfg.m_cMapName);
					break;
				case 2:
					m_cMapName = s7 + "-" + m_pFun.FromBytesToString(m_pLineMapCfg.ThisCfg.m_cMapName);
					break;
				case 3:
					m_cMapName = "[" + s7 + "]-" + m_pFun.FromBytesToString(m_pLineMapCfg.ThisCfg.m_cMapName);
					break;
				case 4:
					m_cMapName = m_pFun.FromBytesToString(m_pLineMapCfg.ThisCfg.m_cMapName);
					break;
				case 5:
					m_cMapName = "[" + m_pFun.FromBytesToString(m_pLineMapCfg.ThisCfg.m_cMapName) + "]";
					break;
			}
			m_comboBoxItem = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
			FromTimesDate = (TTimesDate)m_comboBoxItem.Value;
			m_comboBoxItem = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
			ToTimesDate = (TTimesDate)m_comboBoxItem.Value;
            m_cMapName = m_cMapName + "(" + FromTimesDate.ThisTD.TimesN.ToString() + "-" + ToTimesDate.ThisTD.TimesN.ToString() + "期)";
		}
		/// <summary>
		/// Walks consecutive ordered points. For each pair where both points have a value at the
		/// chosen depth, it updates the maximum and minimum gradient, difference and speed,
		/// together with the names of the pair. The day count is set first because the speed
		/// divides by it.
		/// </summary>
		private void GetAutoNoteItems()	//　得到自动注记的元素
		{
            SettlementPoints origP, endP;
			TTimesDate	FromTimesDate,ToTimesDate;
			double	x1, y1, H, H1;
			double	H2=0, H3, H5;
			int	i, j, i1;
			PointsDataDetail cpZCZLH = new PointsDataDetail();
			// Seeds far outside any real value, so the first valid pair sets every extreme. With
			// no valid pair they keep these seeds and the pair names keep their earlier contents.
			m_fZhMaxGradient = -9.9999999e+07;
			m_fZhMinGradient = 9.9999999e+07;
			m_fZhMaxErrors = -9.9999999e+07;
			m_fZhMinErrors = 9.9999999e+07;
			m_fZhMaxSpeed = -9.9999999e+07;
			m_fZhMinSpeed = 9.9999999e+07;
			m_comboBoxItem = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
			FromTimesDate = (TTimesDate)m_comboBoxItem.Value;
			m_comboBoxItem = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
			ToTimesDate = (TTimesDate)m_comboBoxItem.Value;
			m_LastTD = ToTimesDate;
			// Days from the from period to the to period, including hours and minutes.
			m_iZhTimesDays = m_pFun.TwoDays(true,
					ToTimesDate.ThisTD.Year, ToTimesDate.ThisTD.Month, ToTimesDate.ThisTD.Day,
					ToTimesDate.ThisTD.cHour, ToTimesDate.ThisTD.cMinute,
					FromTimesDate.ThisTD.Year, FromTimesDate.ThisTD.Month, FromTimesDate.ThisTD.Day,
					FromTimesDate.ThisTD.cHour, FromTimesDate.ThisTD.cMinute);     // 计算两期的相隔天数
			i = 0; i1 = 0; H = 0; H1 = 0;
			x1 = 0; y1 = 0;
			origP = OrderedSP.Next;
			endP = origP;
			while(origP != null)
			{
                // 求测点间距离
                x1 = (origP.ThisData.x - endP.ThisData.x) * (origP.ThisData.x - endP.ThisData.x)
                           + (origP.ThisData.y - endP.ThisData.y) * (origP.ThisData.y - endP.ThisData.y);
                // x1 holds the squared plan distance of this pair; on the first point endP is
                // origP, so it is 0.
                H += Math.Sqrt(x1);
                //
                m_pFun.GetZCZLorCXOfTwoDay(origP, "", m_fSD, cpZCZLH, m_aCurrentBuilding.BuildingTimesDate,
                    FromTimesDate, ToTimesDate, 0, 0, false, 0, 0, false);
                // A total of 9.999999e+07 or more in magnitude means no value. Such a point sets j
                // to 0, so the next point is not paired with it.
                if (Math.Abs(cpZCZLH.ThisData.fTotalS) < 9.999999e+07)
                {
                    // Converts the raw total to note units: the unit parameter times the total,
                    // divided by 1000.
                    H1 = m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] * cpZCZLH.ThisData.fTotalS / 1000;
                    j = 1;
                    // i is 1 only when the previous point had a value, so each compared pair
                    // consists of two valid neighbours.
                    if (i != 0)
                    {
                        H3 = 0;
                        // H1 and H2 carry the unit factor, so multiplying by 1000 and dividing by
                        // the factor again gives the raw difference per unit of plan distance.
                        // Example: raw totals 12 and 18 at points 3 apart give 6 / 3 = 2. Pairs
                        // closer than the root of 0.001 keep a gradient of 0.
                        if (x1 > 0.001) H3 = 1000 * Math.Abs(H2 - H1) / m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] / Math.Sqrt(x1);
                        if (H3 > m_fZhMaxGradient)
                        {
                            m_cZhMaxGradient1 = m_pFun.FromBytesToString(endP.ThisData.PointsName1);
                            m_cZhMaxGradient2 = m_pFun.FromBytesToString(origP.ThisData.PointsName1);
                            m_fZhMaxGradient = H3;
                        }
                        if (H3 < m_fZhMinGradient)
                        {
                            m_cZhMinGradient1 = m_pFun.FromBytesToString(endP.ThisData.PointsName1);
                            m_cZhMinGradient2 = m_pFun.FromBytesToString(origP.ThisData.PointsName1);
                            m_fZhMinGradient = H3;
                        }
                        // The difference stays in note units.
                        H3 = Math.Abs(H2 - H1);
                        if (H3 > m_fZhMaxErrors)
                        {
                            m_cZhMaxErrors1 = m_pFun.FromBytesToString(endP.ThisData.PointsName1);
                            m_cZhMaxErrors2 = m_pFun.FromBytesToString(origP.ThisData.PointsName1);
                            m_fZhMaxErrors = H3;
                        }
                        if (H3 < m_fZhMinErrors)
                        {
                            m_cZhMinErrors1 = m_pFun.FromBytesToString(endP.ThisData.PointsName1);
                            m_cZhMinErrors2 = m_pFun.FromBytesToString(origP.ThisData.PointsName1);
                            m_fZhMinErrors = H3;
                        }
                        // A non-positive day count shows a message for each pair and records
                        // -99.99 as that pair's speed.
                        if (m_iZhTimesDays <= 0)
                        {
                            MessageBox.Show("累计天数太小!");
                            H3 = -99.99;
                        }
                        else
                            H3 = Math.Abs(H2 - H1) / m_iZhTimesDays;
                        if (H3 > m_fZhMaxSpeed)
                        {
                            m_cZhMaxSpeed1 = m_pFun.FromBytesToString(endP.ThisData.PointsName1);
                            m_cZhMaxSpeed2 = m_pFun.FromBytesToString(origP.ThisData.PointsName1);
                            m_fZhMaxSpeed = H3;
                        }
                        if (H3 < m_fZhMinSpeed)
                        {
                            m_cZhMinSpeed1 = m_pFun.FromBytesToString(endP.ThisData.PointsName1);
                            m_cZhMinSpeed2 = m_pFun.FromBytesToString(origP.ThisData.PointsName1);
                            m_fZhMinSpeed = H3;
                        }
                    }
                }
                else
                    j = 0;
                // H2 and endP advance on every point, so the next point is compared with this one;
                // the flag j, passed into i, decides whether the comparison happens.
                H2 = H1;
                i = j;
                endP = origP;
                origP = origP.Next;
			}
		}
		/// <summary>
		/// For each ordered point: advances the cumulative distance, writes the point name on the
		/// name row, optionally dimensions the spacing to the previous name, then draws the value
		/// label, a stem to the zero line, a marker, and the segment from the previous valid point.
		/// On reset it stores the distance in ThisData.Dis and the value in ThisData.H, and pan and
		/// zoom repaints read them back.
		/// </summary>
		private void DrawingGradientLine(bool ToCanvas)   // 绘合计折线图
		{
            SettlementPoints origP, endP;
			TTimesDate	FromTimesDate,ToTimesDate;
			double	Dis, H;
			bool	FindATime;
			int		m, n, p, iXX, Y, Y1, X, W, iMark, iLastX;
            PointsDataDetail cpZCZLH = new PointsDataDetail();
            m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cOtherFontName, m_pLineMapCfg.ThisCfg.m_iOtherFontSize);
            m_pFun.m_pen = new Pen(Color.Black, 1.0F);
            int n3 = 0;
			m_comboBoxItem = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
			FromTimesDate = (TTimesDate)m_comboBoxItem.Value;
			m_comboBoxItem = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
			ToTimesDate = (TTimesDate)m_comboBoxItem.Value;
			FindATime = false;
			// m and p hold the previous point's pixel x and y; they stay 0 until the bottom of the
			// first iteration sets them.
			n = n3; p = n3; m = n3;
			Y = 0; Dis = 0;
            iXX = 0;
            iLastX = 0;
			origP = OrderedSP.Next;
			endP = origP;
			while(origP != null)
			{
				if (m_bReset)
				{
				    // 求测点间距离
					H = Math.Sqrt((origP.ThisData.x - endP.ThisData.x) * (origP.ThisData.x - endP.ThisData.x)
						+ (origP.ThisData.y - endP.ThisData.y) * (origP.ThisData.y - endP.ThisData.y));
					// Cached so later repaints need no recomputation.
					origP.ThisData.Dis = H;
				}
				else
				{
					H = origP.ThisData.Dis;
				}
				Dis += H;
				//======================================================
				m_pFun.m_fontSize = m_pCanvas.MeasureString(m_pFun.FromBytesToString(origP.ThisData.PointsName1), m_pFun.m_font);
				// Pixel x of this point: cumulative distance times the scale, from the frame's
				// left edge.
				iXX = (int)(Dis * m_fDrawingScaleD + m_iInnerLeft);
                X = (int)m_pFun.m_fontSize.Width;
                // Names go above the frame when values grow downward (m_bMeanLoadsValue);
                // otherwise they go just below it.
                if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue) Y1 = (int)(m_iInnerTop - 1.5 * m_iNoteFontHeight);
                else Y1 = m_iInnerBottom + m_iNoteFontHeight / 2;
                if (ToCanvas) m_pFun.TextOutA(m_pCanvas, (int)(iXX - X / 2), (int)Y1, origP.ThisData.PointsName1);
                else m_DXFR14Form.TextToDxf(iXX - X / 2, Height - Y1, 8, origP.ThisData.PointsName1);
                // X, widened by 4 pixels, becomes iLastX for the next point, so the dimension
                // starts clear of this name.
                X = X + 4;
				//======================================================
                if (m_pLineMapCfg.ThisCfg.m_bPartLine)
                {
                    // While m or p is still zero, as on the first point, no dimension is drawn.
                    if (m != 0 && p != 0)
                    {
                        m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cSettlementLineColor;
                        int ic1 = m_pFun.GetDXFColor(m_pLineMapCfg.ThisCfg.m_cSettlementLineColor);
                        
                        // Moves to the middle of the name row. The dimension runs from the right
                        // edge of the previous name to the left edge of this one, with arrowheads
                        // 4 pixels long and the pair's plan distance written at the centre.
                        Y1 = (int)(Y1 + m_iNoteFontHeight / 2.0);
                        string sd = m_pFun.MyFloatToStr00(H, 1, m_pLineMapCfg.ThisCfg.m_iMapNoteHDot);
                        m_pFun.m_fontSize = m_pCanvas.MeasureString(sd, m_pFun.m_font);
                        W = (int)(m_pFun.m_fontSize.Width);
                        if (ToCanvas)
                        {
                            m_pFun.MoveTo(m + iLastX / 2 + 4, Y1 - 4);
                            m_pFun.LineTo(m_pCanvas, m + iLastX / 2, Y1);
                            m_pFun.LineTo(m_pCanvas, m + iLastX / 2 + 4, Y1 + 4);
                            m_pFun.MoveTo(m + iLastX / 2, Y1);
                            m_pFun.LineTo(m_pCanvas, iXX - X / 2, Y1);
                            m_pFun.MoveTo(iXX - X / 2 - 4, Y1 - 4);
                            m_pFun.LineTo(m_pCanvas, iXX - X / 2, Y1);
                            m_pFun.LineTo(m_pCanvas, iXX - X / 2 - 4, Y1 + 4);
                            m_pFun.TextOutA(m_pCanvas, pictureBox1.BackColor, Color.Black, (m + iXX - W) / 2,
                                            Y1 - m_iNoteFontHeight / 2, sd);
                        }
                        else
                        {
                            // In DXF the line is split around the text width W so the label is not
                            // crossed; on screen the label is drawn over the background colour
                            // instead.
                            m_pFun.DrawingALineToDxf(m_DXFR14Form, Height, ic1, m + iLastX / 2 + 4, Y1 - 4, m + iLastX / 2, Y1);
                            m_pFun.DrawingALineToDxf(m_DXFR14Form, Height, ic1, m + iLastX / 2, Y1, m + iLastX / 2 + 4, Y1 + 4);
                            m_pFun.DrawingALineToDxf(m_DXFR14Form, Height, ic1, m + iLastX / 2, Y1, (m + iXX - W) / 2, Y1);
                            m_pFun.DrawingALineToDxf(m_DXFR14Form, Height, ic1, (m + iXX + W) / 2, Y1, iXX - X / 2, Y1);
                            m_pFun.DrawingALineToDxf(m_DXFR14Form, Height, ic1, iXX - X / 2 - 4, Y1 - 4, iXX - X / 2, Y1);
                            m_pFun.DrawingALineToDxf(m_DXFR14Form, Height, ic1, iXX - X / 2, Y1, iXX - X / 2 - 4, Y1 + 4);
                            m_DXFR14Form.TextToDxf((m + iXX - W) / 2, Height - Y1 + m_iNoteFontHeight / 2, 8, sd);
                        }
                    }
                }
				//======================================================
				if (m_bReset)
				{
					// The total at depth m_fSD between the two periods is computed only on reset;
					// otherwise the cached value is used.
					m_pFun.GetZCZLorCXOfTwoDay(origP, "", m_fSD, cpZCZLH, m_aCurrentBuilding.BuildingTimesDate,
                        FromTimesDate, ToTimesDate, 0, 0, false, 0, 0, false);
                    origP.ThisData.H = cpZCZLH.ThisData.fTotalS;
				}
				else
				{
					cpZCZLH.ThisData.fTotalS = origP.ThisData.H;
				}
				// Points without a value draw nothing and clear FindATime, so no segment bridges
				// them.
				if (Math.Abs(cpZCZLH.ThisData.fTotalS) < 9.999999e+07)
				{
					H = m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] * cpZCZLH.ThisData.fTotalS  / 1000;
					// 求绘图点的垂直坐标，并画出图
					iXX = (int)(Dis * m_fDrawingScaleD + m_iInnerLeft);
					Y = FromHGetPixelJ(H);
                    m_pFun.m_pen.Color = Color.Black;
					string sd;
					sd = m_pFun.MyFloatToStr00(H, 1, m_pLineMapCfg.ThisCfg.m_iMapNoteTDot);
					m_pFun.m_fontSize = m_pCanvas.MeasureString(sd, m_pFun.m_font);
					Y1 = (int)(m_pFun.m_fontSize.Width);
					iMark = m_pLineMapCfg.ThisCfg.m_iPointMarksSize;
                    // iMark places the value label: a positive offset puts it below the marker,
                    // and a negative offset of marker size plus one note height puts it above. The
                    // chosen side always faces away from the zero line, for both axis directions.
                    if ((m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue && H < 0.00001) ||
                        (!m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue && !(H < 0.00001))) iMark = -m_pLineMapCfg.ThisCfg.m_iPointMarksSize - m_iNoteFontHeight;
					// The first label starts 2 pixels right of its point, the last ends at its
					// point, and the others are centred (Y1 here holds the label width), so the
					// end labels stay inside the frame.
					if (origP == endP) n = iXX + 2;
					else if (origP.Next == null) n = iXX - Y1;
					else n = iXX - Y1 / 2;
					if (ToCanvas) m_pFun.TextOutA(m_pCanvas, pictureBox1.BackColor, Color.Black, n, Y + iMark, sd);
                    else m_DXFR14Form.TextToDxf(n, Height - Y - iMark, 8, sd);
					//
                    if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
					{
                        // Zero-line row, equal to FromHGetPixelJ(0) when m_fMinH is below 0.05,
                        // otherwise the frame edge. Example: top 50, m_fMinH -10 and scale 2 give
                        // 50 + 20 = 70.
                        if (m_fMinH < 0.05) n = (int)(m_iInnerTop - m_fMinH * m_fDrawingScaleH);
                        else n = m_iInnerTop;
					}
					else
					{
                        if (m_fMinH < 0.05) n = (int)(m_iInnerBottom + m_fMinH * m_fDrawingScaleH);
                        else n = m_iInnerBottom;
					}
					//
					m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cLoadsLineColor;
                    int  ic1 = m_pFun.GetDXFColor(m_pLineMapCfg.ThisCfg.m_cLoadsLineColor);
                    if(ToCanvas)
					{
						m_pFun.MoveTo(iXX, Y);
						m_pFun.LineTo(m_pCanvas, iXX, n);
					}
                    else
                        m_pFun.DrawingALineToDxf(m_DXFR14Form, Height, ic1, iXX, Y, iXX, n);
					//
                    m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cPointMarksColor;
                    ic1 = m_pFun.GetDXFColor(m_pLineMapCfg.ThisCfg.m_cPointMarksColor);
                    if (ToCanvas)
                    {
                        m_pFun.m_brush.Color = m_pLineMapCfg.ThisCfg.m_cPointMarksColor;
                        m_pFun.FillEllipse(m_pCanvas, (int)(iXX - m_pLineMapCfg.ThisCfg.m_iPointMarksSize / 2), (int)(Y - m_pLineMapCfg.ThisCfg.m_iPointMarksSize / 2),
                            m_pLineMapCfg.ThisCfg.m_iPointMarksSize + 1, m_pLineMapCfg.ThisCfg.m_iPointMarksSize + 1);
                        m_pFun.m_brush.Color = Color.Black;
                    }
                    else
                        m_DXFR14Form.CircleToDxf(iXX, Height - Y, m_pLineMapCfg.ThisCfg.m_iPointMarksSize / 2, ic1);
					// The segment is drawn only when the previous point had a value.
					if (FindATime)
					{
						m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cSettlementLineColor;
                        ic1 = m_pFun.GetDXFColor(m_pLineMapCfg.ThisCfg.m_cSettlementLineColor);
                        if (ToCanvas)
						{
	                        m_pFun.MoveTo(m, p);
	                        m_pFun.LineTo(m_pCanvas, iXX, Y);
						}
                        else
                            m_pFun.DrawingALineToDxf(m_DXFR14Form, Height, ic1, m, p, iXX, Y);
					}
					FindATime = true;
				}
				else
					FindATime = false;
				//
				m = iXX;
				p = Y;
				endP = origP;
                iLastX = X;
				origP = origP.Next;
			}
		}
		/// <summary>
		/// Maps a displacement in note units to a pixel row. With m_bMeanLoadsValue values grow
		/// downward from the top edge; otherwise they grow upward from the bottom. Example: bottom
		/// 400, m_fMinH -10, scale 2 and H 5 give 400 - 15 * 2 = 370; the cast truncates.
		/// </summary>
		private int FromHGetPixelJ(double H)
		{
			int aa;
			if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue) 
				aa = (int)(m_iInnerTop + (H - m_fMinH) * m_fDrawingScaleH);
			else
				aa = (int)(m_iInnerBottom - (H - m_fMinH) * m_fDrawingScaleH);
	        return aa;
		}
		/// <summary>
		/// Inverse of FromHGetPixelJ, used by the hit tests. With the same numbers, row 370 gives
		/// (400 - 370) / 2 - 10 = 5.
		/// </summary>
		private double FromPixelJGetH(int J)
		{
			double hh;
			if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue) 
                hh = (J - m_iInnerTop) / m_fDrawingScaleH + m_fMinH;
			else
                hh = (m_iInnerBottom - J) / m_fDrawingScaleH + m_fMinH;
			return hh;
		}
        /// <summary>
        /// Node of a user note list: d is the plan distance along the chain, h the displacement in
        /// note units at the click, and gh the formatted text. Each list starts with an empty
        /// header node.
        /// </summary>
        public class GandE
        {
            public double d;
            public double h;
            public string gh;
            public GandE Next;
        };
        /// <summary>
        /// Headers of the gradient and difference note lists; null means no notes. New notes go
        /// right after the header, so each list runs newest first. Changing a period, reordering
        /// points or reloading sets both to null.
        /// </summary>
        private GandE m_pGradient = null,m_pErrors = null;
        /// <summary>
        /// Writes each difference note 2 pixels right of its stored position, vertically centred on
        /// it. Positions are stored in chart units, so notes follow pan and zoom.
        /// </summary>
        private void DrawingErrorNote(bool ToCanvas)   // 绘注记
        {
            if (m_pErrors == null) return;
            double x, y;
            GandE cp = m_pErrors.Next;
            while (cp != null)
            {
                x = cp.d * m_fDrawingScaleD + m_iInnerLeft;
                y = FromHGetPixelJ(cp.h);
                x = x + 2;
                m_pFun.m_fontSize = m_pCanvas.MeasureString(cp.gh,m_pFun.m_font);
                y = y - m_pFun.m_fontSize.Height / 2;
                if (ToCanvas) 
                    m_pFun.TextOutA(m_pCanvas,pictureBox1.BackColor,Color.Black,x, y, cp.gh);
                else
                    m_DXFR14Form.TextToDxf(x, Height - y, 8, cp.gh);
                cp = cp.Next;
            }
        }
        /// <summary>
        /// Places the gradient notes the same way DrawingErrorNote places the difference notes.
        /// </summary>
        private void DrawingGradientNote(bool ToCanvas)    // 绘注记
        {
            if (m_pGradient == null) return;
            double x, y;
            GandE cp = m_pGradient.Next;
            while (cp != null)
            {
                x = cp.d * m_fDrawingScaleD + m_iInnerLeft;
                y = FromHGetPixelJ(cp.h);
                x = x + 2;
                m_pFun.m_fontSize = m_pCanvas.MeasureString(cp.gh, m_pFun.m_font);
                y = y - m_pFun.m_fontSize.Height / 2;
                if (ToCanvas)
                    m_pFun.TextOutA(m_pCanvas, pictureBox1.BackColor, Color.Black, x, y, cp.gh);
                else
                    m_DXFR14Form.TextToDxf(x, Height - y, 8, cp.gh);
                cp = cp.Next;
            }
        }
        /// <summary>
        /// Draws the optional sheet border, horizontal grid rows with values on both sides, the
        /// rotated vertical caption, vertical grid columns with distance values, the inner frame
        /// and the zero line. With ToCanvas false the same items go to DXF.
        /// </summary>
        private void DrawingMapLineAndGrid(bool ToCanvas) // 划边线和网格线,注图例
		{
			int	j, j1, i, iEndNum;
            double x1, y1;
            m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cOtherFontName, m_pLineMapCfg.ThisCfg.m_iOtherFontSize);
            m_pFun.m_pen.Color = Color.Black;
            if (m_pLineMapCfg.ThisCfg.m_bOutLine) m_pFun.DrawingMapBorder(ToCanvas, m_pCommonMessage.iMapWidth, m_pCommonMessage.iMapHeight,
                        m_iDx, m_iDy, m_pLineMapCfg.ThisCfg.m_iOutLineWidth, m_DXFR14Form, m_pCanvas, Height, 7);
            m_pFun.m_pen.Width = 1;
			//=====================================
			i = (int)m_fMinH;
            // Rows run from m_fMinH in interval steps up to one interval past m_fMaxH, matching
            // the frame height set in SetMapForm. Example: minimum -10, maximum 7 and interval 5
            // give iEndNum 22 and rows labelled -10, -5, 0, 5 and 10.
            iEndNum = (int)(m_fMaxH - m_fMinH + m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever);
			j = 0;
			while (j <= iEndNum)
			{
                if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue) y1 = (int)(m_iInnerTop + j * m_fDrawingScaleH);
                else y1 = (int)(m_iInnerBottom - j * m_fDrawingScaleH);
				// 画水平线
				m_pFun.m_fontSize = m_pCanvas.MeasureString(i.ToString(), m_pFun.m_font);
				j1 = (int)m_pFun.m_fontSize.Width;
				if (ToCanvas)
				{
                    m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cHGridLineColor;
                    // Without a full grid, only 4-pixel ticks are drawn inside both side edges.
                    if (m_pLineMapCfg.ThisCfg.m_bHGrid) DrawingHLine(m_pLineMapCfg.ThisCfg.m_iHGridLineType, (int)y1);
                    else
                    {
                        m_pFun.MoveTo(m_iInnerLeft, (int)y1);
                        m_pFun.LineTo(m_pCanvas, m_iInnerLeft + 4, (int)y1);
                        m_pFun.MoveTo(m_iInnerRight - 4, (int)y1);
                        m_pFun.LineTo(m_pCanvas, m_iInnerRight, (int)y1);
                    }
					m_pFun.TextOutA(m_pCanvas, (m_iInnerLeft - j1 - 5), (int)y1 - m_iNoteFontHeight / 2, i.ToString());
					m_pFun.TextOutA(m_pCanvas, (m_iInnerRight + 5), (int)y1 - m_iNoteFontHeight / 2, i.ToString());
				}
				else
				{
                    int ic1 = m_pFun.GetDXFColor(m_pLineMapCfg.ThisCfg.m_cHGridLineColor);
                    if (m_pLineMapCfg.ThisCfg.m_bHGrid) m_pFun.DrawingALineToDxf(m_DXFR14Form, Height, ic1, m_iInnerLeft, (int)y1, m_iInnerRight, (int)y1);
                    else 
                    { 
                        m_pFun.DrawingALineToDxf(m_DXFR14Form, Height, ic1, m_iInnerLeft, (int)y1, m_iInnerLeft + 4, (int)y1);
                        m_pFun.DrawingALineToDxf(m_DXFR14Form, Height, ic1, m_iInnerRight - 4, (int)y1, m_iInnerRight, (int)y1);
                    }
					m_DXFR14Form.TextToDxf((m_iInnerLeft - j1 - 5), Height - (int)y1 + m_iNoteFontHeight / 2,
                        8, i.ToString());
					m_DXFR14Form.TextToDxf((m_iInnerRight + 5), Height - (int)y1 + m_iNoteFontHeight / 2,
                        8, i.ToString());
				}
                i += m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever;
                j += m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever;
			}
			// The caption is rotated -90 degrees and centred on the frame height. Its distance
			// from the frame uses the width of the text of 10 * i plus part of a note height.
			m_pFun.m_fontSize = m_pCanvas.MeasureString(m_cHUnit, m_pFun.m_font);
			j = (int)m_pFun.m_fontSize.Width;
			//
			m_pFun.m_fontSize = m_pCanvas.MeasureString((10 * i).ToString(), m_pFun.m_font);
			y1 = (int)(m_pFun.m_fontSize.Width + 2);
            j1 = (m_iInnerBottom + m_iInnerTop + j) / 2;
			if (ToCanvas)
			{
				m_pFun.TextOutA(m_pCanvas, -90, m_iInnerLeft - y1 - 1.5 * m_iNoteFontHeight, j1, m_cHUnit);
				m_pFun.TextOutA(m_pCanvas, -90, m_iInnerRight + y1 + m_iNoteFontHeight / 2, j1, m_cHUnit);
			}
			else
			{
				m_DXFR14Form.TextWithRotationToDxf(m_iInnerLeft - y1 - 1.5 * m_iNoteFontHeight, Height - j1,
                    8, m_cHUnit, 90);
				m_DXFR14Form.TextWithRotationToDxf(m_iInnerRight + y1 + m_iNoteFontHeight / 2, Height - j1,
                    8, m_cHUnit, 90);
			}

			/////////////////////////
            m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cOtherFontName, m_pLineMapCfg.ThisCfg.m_iOtherFontSize);
			i = 0;
            // Columns start at 0 and step by the distance interval while below the whole part of
            // m_fMaxD plus one. Example: a length of 23.4 with interval 5 gives 0, 5, 10, 15 and
            // 20; the exact length is then written at the right edge.
            iEndNum = (int)m_fMaxD + 1;
			j = 0;
			while (j < iEndNum)
			{
				y1 = (int)(j * m_fDrawingScaleD + m_iInnerLeft);
				m_pFun.m_fontSize = m_pCanvas.MeasureString(i.ToString(), m_pFun.m_font);
				j1 = (int)m_pFun.m_fontSize.Width;
				if (ToCanvas)
				{
                    m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cVGridLineColor;
                    if (m_pLineMapCfg.ThisCfg.m_bVGrid) DrawingVLine(m_pLineMapCfg.ThisCfg.m_iVGridLineType, (int)y1);
					else
					{
						if(m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
						{
							m_pFun.MoveTo((int)y1, m_iInnerBottom - 4);
							m_pFun.LineTo(m_pCanvas, (int)y1, m_iInnerBottom);
						}
						else
						{
							m_pFun.MoveTo((int)y1, m_iInnerTop);
							m_pFun.LineTo(m_pCanvas, (int)y1, m_iInnerTop + 4);
						}
					}
                    // Distance values and caption sit below the frame when m_bMeanLoadsValue is
                    // set and above it otherwise, on the side opposite the point names.
                    if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue) m_pFun.TextOutA(m_pCanvas, (int)y1 - j1 / 2, m_iInnerBottom + 3, i.ToString());  // 加横坐标的值(米)
                    else m_pFun.TextOutA(m_pCanvas, (int)y1 - j1 / 2, m_iInnerTop - m_iNoteFontHeight * 1.2, i.ToString());
				}
				else
				{
                    int ic1 = m_pFun.GetDXFColor(m_pLineMapCfg.ThisCfg.m_cVGridLineColor);
                    if (m_pLineMapCfg.ThisCfg.m_bVGrid) m_pFun.DrawingALineToDxf(m_DXFR14Form, Height, ic1, (int)y1, m_iInnerTop, (int)y1, m_iInnerBottom);
                    else
                    {
                        if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue) m_pFun.DrawingALineToDxf(m_DXFR14Form, Height, ic1, (int)y1, m_iInnerBottom - 4, (int)y1, m_iInnerBottom);
                        else m_pFun.DrawingALineToDxf(m_DXFR14Form, Height, ic1, (int)y1, m_iInnerTop, (int)y1, m_iInnerTop + 4);
                    }
                    if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
					    m_DXFR14Form.TextToDxf((int)y1 - j1 / 2, Height - m_iInnerBottom - 3, 8, i.ToString());
                    else m_DXFR14Form.TextToDxf((int)y1 - j1 / 2, Height - m_iInnerTop + m_iNoteFontHeight * 1.2, 8, i.ToString());
				}
                i += m_pLineMapCfg.ThisCfg.m_iMapNoteHIntever;
                j += m_pLineMapCfg.ThisCfg.m_iMapNoteHIntever;
			}
            string sd;
            sd = m_pFun.MyFloatToStr00(m_fMaxD, 1, m_pLineMapCfg.ThisCfg.m_iMapNoteHDot);
            if (ToCanvas)
            {
                if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                {
                    m_pFun.TextOutA(m_pCanvas, m_iInnerRight, m_iInnerBottom + 3, sd); //加横坐标右边的值(米)
                    m_pFun.m_fontSize = m_pCanvas.MeasureString(m_cDUnit, m_pFun.m_font);
                    j = (int)m_pFun.m_fontSize.Width;
                    m_pFun.TextOutA(m_pCanvas, m_iInnerRight - j / 2, m_iInnerBottom + m_iNoteFontHeight + 3, m_cDUnit); //加横坐标的图注
                    m_pFun.TextOutA(m_pCanvas, m_iInnerLeft - j / 2, m_iInnerBottom + m_iNoteFontHeight + 3, m_cDUnit); //加横坐标的图注
                }
                else
                {
                    m_pFun.TextOutA(m_pCanvas, m_iInnerRight, m_iInnerTop - m_iNoteFontHeight * 1.2, sd); //加横坐标右边的值(米)
                    m_pFun.m_fontSize = m_pCanvas.MeasureString(m_cDUnit, m_pFun.m_font);
                    j = (int)m_pFun.m_fontSize.Width;
                    m_pFun.TextOutA(m_pCanvas, m_iInnerRight - j / 2, m_iInnerTop - m_iNoteFontHeight * 2.2, m_cDUnit); //加横坐标的图注
                    m_pFun.TextOutA(m_pCanvas, m_iInnerLeft - j / 2, m_iInnerTop - m_iNoteFontHeight * 2.2, m_cDUnit); //加横坐标的图注
                }
            }
            else
            {
                if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                {
                    m_DXFR14Form.TextToDxf(m_iInnerRight, Height - m_iInnerBottom - 3, 8, sd); //加横坐标右边的值(米)
                    m_pFun.m_fontSize = m_pCanvas.MeasureString(m_cDUnit, m_pFun.m_font);
                    j = (int)m_pFun.m_fontSize.Width;
                    m_DXFR14Form.TextToDxf(m_iInnerRight - j / 2, Height - m_iInnerBottom - m_iNoteFontHeight - 3, 8, m_cDUnit); //加横坐标的图注
                    m_DXFR14Form.TextToDxf(m_iInnerLeft - j / 2, Height - m_iInnerBottom - m_iNoteFontHeight - 3, 8, m_cDUnit); //加横坐标的图注
                }
                else
                {
                    m_DXFR14Form.TextToDxf(m_iInnerRight - 0, Height - m_iInnerTop + m_iNoteFontHeight * 1.2,
                                         8, sd);      //加横坐标右边的值(米)
                    m_pFun.m_fontSize = m_pCanvas.MeasureString(m_cDUnit, m_pFun.m_font);
                    j = (int)m_pFun.m_fontSize.Width;
                    m_DXFR14Form.TextToDxf(m_iInnerRight - j / 2, Height - m_iInnerTop + m_iNoteFontHeight * 2.2,
                                         8,m_cDUnit);    //加横坐标的图注
                    m_DXFR14Form.TextToDxf(m_iInnerLeft - j / 2, Height - m_iInnerTop + m_iNoteFontHeight * 2.2,
                                         8, m_cDUnit);  //加横坐标的图注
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
			else m_pFun.DrawingADxfRect(m_DXFR14Form, Height, 8, m_iInnerLeft, m_iInnerTop,
                                               m_iInnerRight, m_iInnerTop, m_iInnerRight, m_iInnerBottom, m_iInnerLeft, m_iInnerBottom);
            //
            if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
            {
                if (m_fMinH < 0.05) i = (int)(m_iInnerTop - m_fMinH * m_fDrawingScaleH);
                else i = m_iInnerTop;
            }
            else
            {
                if (m_fMinH < 0.05) i = (int)(m_iInnerBottom + m_fMinH * m_fDrawingScaleH);
                else i = m_iInnerBottom;
            }
            // Zero line across the frame at the row i found above, using the same rule as
            // DrawingGradientLine, in the settlement line colour.
            m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cSettlementLineColor;
            if (ToCanvas)
            {
                m_pFun.MoveTo(m_iInnerLeft, i);
                m_pFun.LineTo(m_pCanvas, (int)(m_iInnerRight), i);
            }
            else
                m_pFun.DrawingALineToDxf(m_DXFR14Form, Height, m_pFun.GetDXFColor(m_pLineMapCfg.ThisCfg.m_cSettlementLineColor),
                    m_iInnerLeft, i, m_iInnerRight, i);
		}
		/// <summary>
		/// Type 0 draws a solid line across the frame and type 1 a dashed one; any other type draws
		/// nothing.
		/// </summary>
		private void DrawingVLine(int TypeAndColor, int X)  //   绘垂直内线
		{
			switch (TypeAndColor)
			{
				case 0:    //直线
                    m_pFun.MoveTo(X, m_iInnerTop);
                    m_pFun.LineTo(m_pCanvas, X, m_iInnerBottom);
					break;
				case 1:	   //虚线
					DrawingVDotLine(X);
					break;
			}
		}
		/// <summary>
		/// Alternates 5-pixel drawn and skipped pieces from top to bottom, then draws from the
		/// current pen position to the bottom edge so the line reaches the frame.
		/// </summary>
		private void DrawingVDotLine(int X)  //   绘垂直虚线
		{
			int i;
			bool d = true;
			m_pFun.MoveTo(X, m_iInnerTop);
            i = m_iInnerTop + 5;
            while (i < m_iInnerBottom + 1)
			{
                if (d)
                {
                    m_pFun.LineTo(m_pCanvas, X, i);
                    d = false;
                }
                else
                {
                    m_pFun.MoveTo(X, i);
                    d = true;
                }
                i += 5;
			}
            m_pFun.LineTo(m_pCanvas, X, m_iInnerBottom);
		}
		/// <summary>
		/// Horizontal counterpart of DrawingVLine, spanning the frame width at row Y.
		/// </summary>
		private void DrawingHLine(int TypeAndColor, int Y)  //   绘水平内线
		{
			switch (TypeAndColor)
			{
				case 0:    //直线
                    m_pFun.MoveTo(m_iInnerLeft, Y);
                    m_pFun.LineTo(m_pCanvas, m_iInnerRight, Y);
					break;
				case 1:	   //虚线
					DrawingHDotLine(Y);
					break;
			}
		}
		/// <summary>
		/// Horizontal counterpart of DrawingVDotLine, with the same 5-pixel rhythm from left to
		/// right.
		/// </summary>
		private void DrawingHDotLine(int Y)  //   绘水平虚线
		{
			int i;
			bool d = true;
			m_pFun.MoveTo(m_iInnerLeft, Y);
			i = m_iInnerLeft + 5;
			while (i < m_iInnerRight + 1)
			{
                if (d)
                {
                    m_pFun.LineTo(m_pCanvas, i, Y);
                    d = false;
                }
                else
                {
                    m_pFun.MoveTo(i, Y);
                    d = true;
                }
                i += 5;
			}
			m_pFun.LineTo(m_pCanvas, m_iInnerRight, Y);
		}
		/// <summary>
		/// Derives the unpanned inner frame from the margins, the extents and both scales, then
		/// hands the scales to the shared message and lets FromScaleSetSize update the sheet size.
		/// Margins have to come first, because the frame's top-left corner sits on them.
		/// </summary>
		private void SetMapForm()   // 绘边线
		{
			m_pCommonMessage.iCurrentMapType = 7;
			SetMapParameters();                                   // 得到地图总宽度和高度,图边距
			m_iMapInnerTop = (int)(m_pCommonMessage.fTopMargin + m_pLineMapCfg.ThisCfg.m_iOutLineWidth);
			// The height covers the displacement range plus one interval, which is where the
			// grid's last row lies. Example: range 17, interval 5 and scale 10 give 220 pixels.
			m_iMapInnerBottom = (int)(m_iMapInnerTop + m_fDrawingScaleH * (m_fMaxH - m_fMinH + m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever));
			m_iMapInnerLeft = (int)(m_pCommonMessage.fLeftMargin + m_pLineMapCfg.ThisCfg.m_iOutLineWidth);
			// The width is the total chain length times the horizontal scale.
			m_iMapInnerRight = (int)(m_iMapInnerLeft + m_fDrawingScaleD * m_fMaxD);
			m_pCommonMessage.fMapScale = m_fDrawingScaleD;
			m_pCommonMessage.fHScale = m_fDrawingScaleH;
			m_pFun.FromScaleSetSize(m_pCommonMessage);
		}
		/// <summary>
		/// Sets the margins on the shared message from the font heights and the number of text rows
		/// the configuration enables, and passes the extents on for the sheet-size calculation.
		/// </summary>
		private void SetMapParameters()  // 得到地图总宽度和高度,图边距
		{
			int i;
			i = 1;
			// i counts the text rows below the frame: one to start, plus one for each enabled
			// group.
			if (m_pLineMapCfg.ThisCfg.m_bOutPutTimeScale || m_pLineMapCfg.ThisCfg.m_bOutPutHScale) i++;
            if (m_pLineMapCfg.ThisCfg.m_bWriteTimesOnMap) i++;
            if (m_pLineMapCfg.ThisCfg.m_bH) i++;
            if (m_pLineMapCfg.ThisCfg.m_bMaxTimeH || m_pLineMapCfg.ThisCfg.m_bLastTimesH) i++;
            if (m_pLineMapCfg.ThisCfg.m_bMaxHSpeed || m_pLineMapCfg.ThisCfg.m_bHSpeed) i++;
            if (m_pLineMapCfg.ThisCfg.m_bMaxTimeHSpeed || m_pLineMapCfg.ThisCfg.m_bLastTimesHSpeed) i++;
            m_pCommonMessage.fTopMargin = 2 * m_iNameFontHeight + 1.2 * m_iNoteFontHeight + m_pLineMapCfg.ThisCfg.m_iOutLineWidth;
            // Example: note height 12 and i 4 give 12 * 5 + 12 * 0.8 = 69.6 pixels, plus the
            // border width.
            m_pCommonMessage.fBottomMargin = m_iNoteFontHeight * (i + 1) + m_iNoteFontHeight * 0.2 * i + m_pLineMapCfg.ThisCfg.m_iOutLineWidth;
            // The left margin fits 3.5 note heights plus the text of the largest value, for the
            // value labels and the rotated caption. The right margin copies it because the same
            // labels appear on that side.
            m_pCommonMessage.fLeftMargin = m_iNoteFontHeight * 3.5 + m_pFun.TextSize(m_pCanvas, ((int)m_fMaxH).ToString(), 0) + m_pLineMapCfg.ThisCfg.m_iOutLineWidth;
			m_pCommonMessage.fRightMargin = m_pCommonMessage.fLeftMargin;
			m_pCommonMessage.fMaxMapWidth = m_fMaxD;
            m_pCommonMessage.fMaxMapHeight = m_fMaxD;
            // The height limit passed on is padded by 1.5 grid intervals above the largest value.
            m_pCommonMessage.fMaxH = m_fMaxH + m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever * 1.5;
            m_pCommonMessage.fMinH = m_fMinH;
		}
		/// <summary>
		/// Converts the configured sheet size in millimetres to pixels with the canvas DPI (180 mm
		/// at 96 dpi is 680 pixels), lets FromSizeSetScale fit both directions (0 and 1), and reads
		/// the scales back. The extents and font heights must already be set.
		/// </summary>
		private void GetMapScale()   // 获取地图比例尺
		{
			m_pCommonMessage.iMapWidth = (int)(m_fDpiX * m_pLineMapCfg.ThisCfg.m_iMapWidth / 25.4);
			m_pCommonMessage.iMapHeight = (int)(m_fDpiY * m_pLineMapCfg.ThisCfg.m_iMapHeight / 25.4);
            SetMapParameters();
			m_pFun.FromSizeSetScale(m_pCommonMessage, 0);
            m_pFun.FromSizeSetScale(m_pCommonMessage, 1);
			m_fDrawingScaleD = m_pCommonMessage.fMapScale;
            m_fDrawingScaleH = m_pCommonMessage.fHScale;
		}
		/// <summary>
		/// Finds the smallest and largest displacement in note units over all ordered points that
		/// have a value, and the total plan length of the chain, then rounds the minimum down to a
		/// grid step.
		/// </summary>
		private void GetMaxMinHD()   // 得到H方向和D方向的最大值
		{
            SettlementPoints origP, endP;
			TTimesDate	FromTimesDate,ToTimesDate;
			double	H1;
            PointsDataDetail cp = new PointsDataDetail();
			m_fMinH = 9.9999999e+07; m_fMaxH = -9.9999999e+07; m_fMaxD = 0.0;
			m_comboBoxItem = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
			FromTimesDate = (TTimesDate)m_comboBoxItem.Value;
			m_comboBoxItem = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
			ToTimesDate = (TTimesDate)m_comboBoxItem.Value;
			origP = OrderedSP.Next;
			endP = origP;
			while(origP != null)
			{
			    // 求最大，最小深层位移
				m_pFun.GetZCZLorCXOfTwoDay(origP, "", m_fSD, cp, m_aCurrentBuilding.BuildingTimesDate,
                    FromTimesDate, ToTimesDate, 0, 0, false, 0, 0, false);
                if (Math.Abs(cp.ThisData.fTotalS) < 9.999999e+07)
                {
                    cp.ThisData.fTotalS = m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] * cp.ThisData.fTotalS / 1000;
                    if (cp.ThisData.fTotalS > m_fMaxH) m_fMaxH = cp.ThisData.fTotalS;
                    if (cp.ThisData.fTotalS < m_fMinH) m_fMinH = cp.ThisData.fTotalS;
                }
				// 求总距离
				H1 = (origP.ThisData.x - endP.ThisData.x) * (origP.ThisData.x - endP.ThisData.x)
					+ (origP.ThisData.y - endP.ThisData.y) * (origP.ThisData.y - endP.ThisData.y);
				m_fMaxD += Math.Sqrt(H1);
				endP = origP;
				origP = origP.Next;
			}
            // Without any value, both extents keep their seeds, so the maximum falls back to one
            // interval and the minimum to 0. A chain of zero length is treated as length 1.
            if (Math.Abs(m_fMaxH) > 9.999998e+07) m_fMaxH = m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever;
            if (Math.Abs(m_fMinH) > 9.999998e+07) m_fMinH = 0;
			if (m_fMaxD < 0.001) m_fMaxD = 1;
			int i1;
			// A positive minimum is floored to a multiple of the interval and dropped one more
			// step unless it is already at 0; with interval 5, 7.3 gives 0 and 12 gives 5. A zero
			// or negative minimum goes one step below the floor of its absolute value: -3.2 gives
			// -5, -5 gives -10 and 0 gives -5.
			if (m_fMinH > 0)
			{
				i1 = (int)(m_fMinH / m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever);
				if (i1 != 0) i1--;
                m_fMinH = i1 * m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever;
			}
			else
			{
                i1 = (int)(Math.Abs(m_fMinH) / m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever + 1);
                m_fMinH = -i1 * m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever;
			}
		}
        /// <summary>
        /// Builds the axis captions and fetches the speed and slope units. The one-element array
        /// receives each factor and is reused, so each factor is copied out before the next call.
        /// </summary>
        private void GetNoteUnit()
        {
            double[] ecof = new double[1];
            m_cHUnit = "深层位移(" + m_pFun.charUnit[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] + ")";
            m_cDUnit = "距离(" + m_pFun.charUnit[m_pLineMapCfg.ThisCfg.m_iMapNoteHUnit] + ")";
            m_fSpeedUnit = m_pFun.GetSpeedUnit(m_pLineMapCfg.ThisCfg.m_iSpeedUnit, m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit, ecof);
            m_fSpeedEcof = ecof[0];
            m_fTitlUnit = m_pFun.GetTitlUnit(m_pLineMapCfg.ThisCfg.m_iClinUnit, ecof);
            m_fTitlEcof = ecof[0];
        }
		/// <summary>
		/// Measures H in the title font and then in the note font on the current canvas. SetFont
		/// changes the shared font, so each measurement has to follow its own SetFont.
		/// </summary>
		private void GetNoteHeight() // 得到注记字体高度
		{
			m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cNameFontName, m_pLineMapCfg.ThisCfg.m_iNameFontSize);
			m_iNameFontHeight = Math.Abs((int)m_pFun.TextSize(m_pCanvas, "H", 1));
            m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cOtherFontName, m_pLineMapCfg.ThisCfg.m_iOtherFontSize);
			m_iNoteFontHeight = Math.Abs((int)m_pFun.TextSize(m_pCanvas, "H", 1));
		}
        /// <summary>
        /// Parses the order text shown in comboBox4 into a fresh point chain for this building and
        /// numbers it; the count goes to m_iPointNums. Returns false when the chain has no points.
        /// </summary>
        private bool GetSelectedPointsOrder() 
        {
            OrderedSP = m_pFun.GetPointsOrderFromString(true, comboBox4.Text.Trim(), true, m_aCurrentBuilding, m_pLineMapCfg);
            m_iPointNums = m_pFun.SetPointsOrderID(OrderedSP, 14,
                                       m_pFun.GetBuildingsPointType(m_aCurrentBuilding));
            if (OrderedSP.Next == null) return false;
            else return true;
        }
        /// <summary>
        /// Builds the default chain. With automatic ordering (m_bLoadsLine), a temporary draft map
        /// form is shown and refreshed so its map data exist, and the order is derived from it.
        /// Otherwise, or when that yields nothing, each checked point under the layer's tree node
        /// is copied in tree order. The copies share the original's measurement list through PNext.
        /// </summary>
        private bool GetPointsOrder()   // 获取绘图计算的 order
		{
            SettlementPoints origP, endP;
            TDraftMapForm cForm;
            Double[] x = new Double[1];
            Double[] y = new Double[1];
            if (m_pLineMapCfg.ThisCfg.m_bLoadsLine)
            {
                cForm = new TDraftMapForm(m_pLineMapCfg);
                cForm.OrderedSP = null;
                cForm.CurrentProject = m_cCurrentProject;
                cForm.CurrentBuilding = m_aCurrentBuilding;
                cForm.Show();
                cForm.pictureBox1.Refresh();
                OrderedSP = m_pFun.GetPointsOrder(true, 0, 0, true,
                            cForm.MapOfBHeader.Next, m_pLineMapCfg.ThisCfg.PointsID);
                m_pFun.SetPointsOrderID(OrderedSP, 14, 0);
                cForm.Dispose();
            }
            else
            {
                OrderedSP = new SettlementPoints(14, 0);
                OrderedSP.Next = null;
            }

            if (OrderedSP.Next == null)
            {
                endP = OrderedSP;
                TreeNode cTN = m_pFun.GetTCBNode(m_pCommonMessage.CurrentBuildingNode, m_pCommonMessage.CurrentBuildingLayerNode);
                cTN = cTN.FirstNode;
                while (cTN != null)
                {
                    origP = (SettlementPoints)cTN.Tag;
                    if (origP.ThisData.Checked == 7)
                    {
                        endP.Next = new SettlementPoints(14, 0);
                        endP = endP.Next;
                        m_pFun.CopyBytesToBytes(origP.ThisData.PointsName1, endP.ThisData.PointsName1);               // 点名 1
                        m_pFun.CopyBytesToBytes(origP.ThisData.PointsName2, endP.ThisData.PointsName2);               // 点名 2
                        endP.ThisData.x = origP.ThisData.x;
                        endP.ThisData.y = origP.ThisData.y;
                        // The rotation is applied to the copy's coordinates only; the tree point
                        // keeps its own.
                        if (m_aCurrentBuilding.ThisData.HaveRotationAngleAndX0Y0)  // 按指定坐标旋转轴线
                        {
                            x[0] = endP.ThisData.x;
                            y[0] = endP.ThisData.y;
                            m_pFun.RotationTheCoords(x, y, 1, m_aCurrentBuilding);
                            endP.ThisData.x = x[0];
                            endP.ThisData.y = y[0];
                        }
                        endP.ThisData.MeasureNumber = origP.ThisData.MeasureNumber;                                    // 测量次数
                        endP.PNext = origP.PNext;
                        endP.ThisData.PointsID = origP.ThisData.PointsID;                                              // 是否选择
                        endP.ThisData.PointsType = origP.ThisData.PointsType;
                        endP.ThisData.fData = origP.ThisData.fData;
                        endP.Next = null;
                    }
                    cTN = cTN.NextNode;
                }
                //--------------
                // 自动封闭最后一个断面
                origP = OrderedSP.Next;
                // With no checked points the chain stays empty and is still reported as success.
                if (origP == null) return true;
                endP.Next = new SettlementPoints(14, 0);
                endP = endP.Next;
                m_pFun.CopyBytesToBytes(origP.ThisData.PointsName1, endP.ThisData.PointsName1);               // 点名 1
                m_pFun.CopyBytesToBytes(origP.ThisData.PointsName2, endP.ThisData.PointsName2);               // 点名 2
                endP.ThisData.x = origP.ThisData.x;
                endP.ThisData.y = origP.ThisData.y;
                endP.ThisData.MeasureNumber = origP.ThisData.MeasureNumber;                                    // 测量次数
                endP.PNext = origP.PNext;
                endP.ThisData.PointsID = origP.ThisData.PointsID;                                              // 是否选择
                endP.ThisData.PointsType = origP.ThisData.PointsType;
                endP.ThisData.fData = origP.ThisData.fData;
                endP.Next = null;
            }
            // Finds the last node and its predecessor. When the last node repeats the first
            // point's name it is dropped, so the chain is returned open.
            origP = OrderedSP;
            endP = null;
            while (origP.Next != null)
            {
                endP = origP;
                origP = origP.Next;
            }
            if (endP != null)
                if (m_pFun.CompareBytes(origP.ThisData.PointsName1, OrderedSP.Next.ThisData.PointsName1) == 0)
                {
                    endP.Next = null;
                }
            return true;
		}

        //===========================
		private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
            // Ignored while there are two or fewer periods or fewer than two points.
            if (m_aCurrentBuilding.BuildingTimesDate.ThisTD.TimesN <= 2) return;
            if (m_iPointNums < 2) return;
			// The from period must come before the to period. An invalid choice snaps back to the
			// first period, which raises this event again. Example: with the to period at index 3,
			// picking from index 3 resets it to 0.
			if (comboBox1.SelectedIndex > comboBox2.SelectedIndex - 1) comboBox1.SelectedIndex = 0;
            // Stored one-based in the configuration; the project is marked unsaved only when the
            // value actually changes.
            if (m_pLineMapCfg.ThisCfg.m_iFromTime != comboBox1.SelectedIndex + 1)
            {
                m_pLineMapCfg.ThisCfg.m_iFromTime = comboBox1.SelectedIndex + 1;
                m_cSTPjsData.bSTDataSaved = false;
            }
            // The notes were placed for the old values, so they are dropped.
            m_pErrors = null;
            m_pGradient = null;
            m_bReset = true;
            pictureBox1.Invalidate();
		}
		private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
		{
            if (m_aCurrentBuilding.BuildingTimesDate.ThisTD.TimesN <= 2) return;
            if (m_iPointNums < 2) return;
			// A to period that is not after the from period jumps to the latest period.
			if (comboBox2.SelectedIndex < comboBox1.SelectedIndex + 1) comboBox2.SelectedIndex = comboBox2.Items.Count - 1;
            m_pErrors = null;
            m_pGradient = null;
            m_bReset = true;
			pictureBox1.Invalidate();
		}
        //==============================================================
        #region 鼠标点击编辑坐标
        //--------------
        private bool m_bMouseHaveDown = false;
        //====================
        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            // Records the press position for drag panning. With data loaded, a left press adds a
            // note when the last move found a segment while the matching mode is on.
            m_bMouseHaveDown = true;
            m_iMouseX = e.X;
            m_iMouseY = e.Y;
            if (!m_bHaveLoadedDate) return;
            if (e.Button != System.Windows.Forms.MouseButtons.Left) return;
            if (m_bHaveGradientPoints && MarkGradient.Checked) AddaGradient();
            if (m_bHaveErrorPoints && MarkPointsError.Checked) AddaError();
        }
        /// <summary>
        /// Adds a difference note at the caught position, formatted with the note decimals. The
        /// header node is created on first use, and Refresh repaints at once so the note appears.
        /// </summary>
        private void AddaError()
        {
            GandE cp, c;
            cp = new GandE();
            cp.d = m_fCatchedD;
            cp.h = m_fCatchedH;
            cp.gh = m_pFun.MyFloatToStr00(m_fCatchedGH, 1, m_pLineMapCfg.ThisCfg.m_iMapNoteTDot);
            cp.Next = null;
            
            if (m_pErrors == null)
            {
                m_pErrors = new GandE();
                m_pErrors.Next = null;
            }
            c = m_pErrors.Next;
            m_pErrors.Next = cp;
            cp.Next = c;
            pictureBox1.Refresh();
        }
        /// <summary>
        /// Works like AddaError, but the text uses the slope factor, the slope decimals and the
        /// slope unit.
        /// </summary>
        private void AddaGradient()
        {
            GandE cp, c;
            cp = new GandE();
            cp.d = m_fCatchedD;
            cp.h = m_fCatchedH;
            cp.gh = m_pFun.MyFloatToStr00(m_fCatchedGH, m_fTitlEcof, m_pLineMapCfg.ThisCfg.m_iClinDot);
            cp.gh += m_fTitlUnit;
            cp.Next = null;
            if (m_pGradient == null)
            {
                m_pGradient = new GandE();
                m_pGradient.Next = null;
            }
            c = m_pGradient.Next;
            m_pGradient.Next = cp;
            cp.Next = c;
            pictureBox1.Refresh();
        }
        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            pictureBox1.Focus();
            // Left-button movement pans unless a name has been caught for reordering; moves under
            // 2 pixels in both axes are ignored. Otherwise the hit tests for the active modes run,
            // and with the button down after a name was caught, CatchPointsByName tracks the drag
            // target.
            if (e.Button == MouseButtons.Left &&
                (!m_bHaveCatchedSecondPoints && !m_bHaveCatchedFirstPoints))
            {
                if (Math.Abs(e.X - m_iMouseX) < 2 && Math.Abs(e.Y - m_iMouseY) < 2) return;
                MouseDownAndDrag(1, e.X - m_iMouseX, e.Y - m_iMouseY, e.X, e.Y);
                m_iMouseX = e.X;
                m_iMouseY = e.Y;
            }
            else
            {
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
            // Releasing the button after both the source and the target name were caught moves the
            // source after the target.
            m_bMouseHaveDown = false;
            if (m_bHaveCatchedSecondPoints && m_bHaveCatchedFirstPoints)
            {
                m_bHaveCatchedFirstPoints = false;
                m_bHaveCatchedSecondPoints = false;
                ChangePointsOrder();
                m_bReset = true;
            }
        }
        private void pictureBox1_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The wheel delta is passed as the zoom step.
            MouseDownAndDrag(2, 0, e.Delta, e.X, e.Y);
        }
        /// <summary>
        /// Mode 1 pans. Mode 2 zooms both scales by the same ratio and adjusts the pan so the chart
        /// point under the cursor stays put. Clears m_bReset, so the repaint reuses cached values.
        /// </summary>
        private void MouseDownAndDrag(int MoveOrZoom, int dx, int dy, int mousex, int mousey) // 鼠标拖动:平移,缩放 图形(不包括画图格上重新排序)
        {
            switch (MoveOrZoom)
            {
                case 1:     // 平移
                    // Subtracting the delta makes the drawing follow the mouse: a move of 10
                    // pixels to the right lowers m_iDx by 10, which raises the inner left edge by
                    // 10.
                    m_iDx -= dx;
                    m_iDy -= dy;
                    break;
                case 2:     // 缩放
                    double dborderscale;
                    // Cursor position in chart units relative to the frame, taken before the scale
                    // changes.
                    double mousechangex = (mousex - m_iInnerLeft) / m_fDrawingScaleD;
                    double mousechangey = (mousey - m_iInnerTop) / m_fDrawingScaleH;
                    // Past the sheet size limits the direction is forced: a sheet that is too
                    // large can only shrink, and one that is too small can only grow.
                    if (m_pCommonMessage.iMapWidth > m_pFun.m_iMaxMapSize || m_pCommonMessage.iMapHeight > m_pFun.m_iMaxMapSize)
                        dy = Math.Abs(dy);
                    else if (m_pCommonMessage.iMapWidth < m_pFun.m_iMinMapSize || m_pCommonMessage.iMapHeight < m_pFun.m_iMinMapSize)
                        dy = -Math.Abs(dy);
                    dborderscale = m_fDrawingScaleD;
                    // Each unit of delta changes the scale by 1/500. Example: a delta of 120
                    // multiplies the scale by 0.76 and -120 multiplies it by 1.24. The result
                    // never goes below m_fMinMapScale.
                    m_fDrawingScaleD = m_fDrawingScaleD - ((double)dy / 500) * m_fDrawingScaleD;
                    if (m_fDrawingScaleD < m_pFun.m_fMinMapScale) 
                        m_fDrawingScaleD = m_pFun.m_fMinMapScale;
                    dborderscale = m_fDrawingScaleD / dborderscale;
                    m_fDrawingScaleH = m_fDrawingScaleH * dborderscale;
                    // Where the remembered chart point now lands. The pan is shifted by the gap,
                    // so the point returns under the cursor.
                    int i = (int)(m_iInnerLeft + (mousechangex * m_fDrawingScaleD));
                    int j = (int)(m_iInnerTop + (mousechangey * m_fDrawingScaleH));
                    m_iDx = m_iDx + (i - (int)mousex);
                    m_iDy = m_iDy + (j - (int)mousey);
                    break;
            }
            m_bReset = false;
            pictureBox1.Invalidate();
        }
        //-------
        private void CatchLineOfErrors(int x, int y)
        {
            // Hit test for difference notes. It recomputes each point's pixel position and, for
            // each pair of consecutive points with values, checks whether the cursor is near the
            // segment between them. The first hit stores the distance, the displacement and the
            // pair's difference for MouseDown, and a small XOR box marks the spot.
            SettlementPoints origP, endP;
            TTimesDate FromTimesDate, ToTimesDate;
            double H, H1;
            double H2 = 0, H3, H5, k, k1, b, b1;
            int X1, X2, Y1, Y2;
            string s1;
            PointsDataDetail cpZCZLH = new PointsDataDetail();
            m_bHaveErrorPoints = false;
            m_comboBoxItem = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
            FromTimesDate = (TTimesDate)m_comboBoxItem.Value;
            m_comboBoxItem = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
            ToTimesDate = (TTimesDate)m_comboBoxItem.Value;
            X1 = 0; Y2 = 0; X2 = 0; Y1 = 0;
            H = 0; H1 = 0;
            H2 = 0;
            H5 = 0;
            origP = OrderedSP.Next;
            endP = origP;
            while (origP != null)
            {
                // 求测点间距离
                H3 = (origP.ThisData.x - endP.ThisData.x) * (origP.ThisData.x - endP.ThisData.x)
                            + (origP.ThisData.y - endP.ThisData.y) * (origP.ThisData.y - endP.ThisData.y);
                // H sums the plan distance along the chain, which gives each point's x position.
                H += Math.Sqrt(H3);
                //
                m_pFun.GetZCZLorCXOfTwoDay(origP, "", m_fSD, cpZCZLH, m_aCurrentBuilding.BuildingTimesDate,
                    FromTimesDate, ToTimesDate, 0, 0, false, 0, 0, false);
                if (Math.Abs(cpZCZLH.ThisData.fTotalS) < 9.999999e+07)
                {
                    H1 = m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] * cpZCZLH.ThisData.fTotalS / 1000;
                    X2 = (int)(H * m_fDrawingScaleD + m_iInnerLeft);
                    Y2 = FromHGetPixelJ(H1);
                    // X1 and Y1 are zero on the first point and after a point without a value, so
                    // only valid pairs are tested.
                    if (Y1 != 0 && X1 != 0)
                    {
                        // A cheap box test comes first: x within the segment's span widened by 2
                        // pixels, and y within 60 pixels of its ends.
                        if ((x > X1 - 2 && x < X2 + 2) || (x < X1 + 2 && x > X2 - 2))
                        if ((y > Y1 - 60 && y < Y2 + 60) || (y < Y1 + 60 && y > Y2 - 60))
                        {
                            // Vertical segments accept 5 pixels horizontally, and horizontal
                            // segments 25 pixels vertically.
                            if (X1 == X2)
                            {
                                if (Math.Abs(x - X1) < 5)
                                {
                                    m_bHaveErrorPoints = true;
                                    m_fCatchedD = (x - m_iInnerLeft) / m_fDrawingScaleD;
                                    m_fCatchedH = FromPixelJGetH(y);
                                    // The caught value is the absolute difference, in note units,
                                    // between the two points of the pair.
                                    m_fCatchedGH = Math.Abs(H2 - H1);
                                }
                            }
                            else if (Y2 == Y1)
                            {
                                if (Math.Abs(y - Y1) < 25)
                                {
                                    m_bHaveErrorPoints = true;
                                    m_fCatchedD = (x - m_iInnerLeft) / m_fDrawingScaleD;
                                    m_fCatchedH = FromPixelJGetH(y);
                                    m_fCatchedGH = Math.Abs(H2 - H1);
                                }
                            }
                            else
                            {
                                // The general case uses the line through both ends with y flipped,
                                // so y + b1 is the vertical distance to the segment. Example: ends
                                // (100,200) and (200,100) give k 1 and b -300; at x 150 the line
                                // is at y 150, so a cursor at y 160 is 10 pixels away and hits.
                                k = (double)(Y1 - Y2) / (double)(X2 - X1);
                                b = -Y1 - k * X1;
                                b1 = k * x + b;
                                if (Math.Abs(y + b1) < 25)
                                {
                                    m_bHaveErrorPoints = true;
                                    m_fCatchedD = (x - m_iInnerLeft) / m_fDrawingScaleD;
                                    m_fCatchedH = FromPixelJGetH(y);
                                    m_fCatchedGH = Math.Abs(H2 - H1);
                                }
                            }
                        }
                    }
                }
                else
                {
                    X2 = 0; Y2 = 0;
                }
                if (m_bHaveErrorPoints)
                {
                    break;
                }
                H2 = H1;
                X1 = X2;
                Y1 = Y2;
                endP = origP;
                origP = origP.Next;
            }
            if (m_bHaveErrorPoints)
            {
                // XOR lines vanish when drawn twice, so the old box is redrawn to erase it before
                // the new one is drawn.
                if (m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2 != 0)     // 清除
                {
                    RV_MoveTo(m_iPerX1, m_iPerY1);
                    RV_LineTo(m_iPerX2, m_iPerY1);                       // 一
                    RV_LineTo(m_iPerX2, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY1);                       // 三
                }
                X1 = (int)(m_fCatchedD * m_fDrawingScaleD + m_iInnerLeft);
                Y1 = FromHGetPixelJ(m_fCatchedH);
                s1 = m_pFun.MyFloatToStr00(m_fCatchedGH, 1, m_pLineMapCfg.ThisCfg.m_iMapNoteTDot);
                // A box 30 by 10 pixels just right of the hit point.
                m_iPerX1 = X1 + 2;
                m_iPerX2 = m_iPerX1 + 30;
                m_iPerY1 = Y1 - 5;
                m_iPerY2 = m_iPerY1 + 10;

                if (m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2 != 0)      // 显示
                {
                    RV_MoveTo(m_iPerX1, m_iPerY1);
                    RV_LineTo(m_iPerX2, m_iPerY1);                       // 一
                    RV_LineTo(m_iPerX2, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY1);                       // 三
                }
            }
            else
            {
                if (m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2 != 0)     // 清除
                {
                    RV_MoveTo(m_iPerX1, m_iPerY1);
                    RV_LineTo(m_iPerX2, m_iPerY1);                       // 一
                    RV_LineTo(m_iPerX2, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY1);                       // 三
                }
                m_iPerX1 = 0; m_iPerX2 = 0; m_iPerY1 = 0; m_iPerY2 = 0;
            }
        }
        //----------
        private void CatchPointsByName(int x, int y)
        {
            // Hit test on the name row for reordering. Each point's hit box is 30 pixels wide,
            // centred on its x, and one note height tall. With the button up it records the name
            // under the cursor as the source; with the button down it records a different name as
            // the target and marks it with a green reversible frame. XOR boxes give the feedback.
            SettlementPoints origP, endP;
            double H, H1;
            int i, j, i1, j1 = 0, j2 = 0;
            bool FindAPoint = false;
            // Only the flag for the current phase is cleared before searching.
            if (m_bMouseHaveDown) m_bHaveCatchedSecondPoints = false;
            else m_bHaveCatchedFirstPoints = false;
            j2 = 0; i1 = 0; j1 = 0;
            j = 0; H = 0;
            origP = OrderedSP.Next;
            endP = origP;
            while (origP != null)
            {
                H1 = (origP.ThisData.x - endP.ThisData.x) * (origP.ThisData.x - endP.ThisData.x)
                               + (origP.ThisData.y - endP.ThisData.y) * (origP.ThisData.y - endP.ThisData.y);
                H += Math.Sqrt(H1);
                j = (int)(H * m_fDrawingScaleD + m_iInnerLeft);
                i = 30;
                j1 = (int)(j - i / 2);
                if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue) i1 = (int)(m_iInnerTop - 1.5 * m_iNoteFontHeight);
                else i1 = m_iInnerBottom + m_iNoteFontHeight / 2;
                j = (int)(j1 + i);
                j2 = i1 + m_iNoteFontHeight;
                if (x > j1 && x < j && y > i1 && y < j2)   // 图形中的测量点被点中
                {
                    FindAPoint = true;
                    if (m_bMouseHaveDown)
                    {
                        m_cSp2 = m_pFun.FromBytesToString(origP.ThisData.PointsName1);
                        // Reaching the source's own name does not count as a target.
                        if (m_cSp1 == m_cSp2) FindAPoint = false;
                        else
                        {
                            m_bHaveCatchedSecondPoints = true;
                            RV_MoveTo(j1, i1);
                            // m_p1 holds the screen point that RV_MoveTo just converted, so the
                            // frame is drawn in screen coordinates.
                            Rectangle rect = new Rectangle(m_p1.X, m_p1.Y, 30, m_iNoteFontHeight);
                            System.Windows.Forms.ControlPaint.DrawReversibleFrame(rect, Color.Green, FrameStyle.Thick);
                        }
                    }
                    else
                    {
                        m_cSp1 = m_pFun.FromBytesToString(origP.ThisData.PointsName1);
                        m_bHaveCatchedFirstPoints = true;
                    }
                    break;
                }
                endP = origP;
                origP = origP.Next;
            }
            // While dragging more than 5 pixels away from the last box, a 24-pixel box follows the
            // cursor on the name row. Otherwise the box marks the name that was hit, or is removed
            // when no name was hit.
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
                m_iPerY1 = i1;
                m_iPerY2 = j2;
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
                if (FindAPoint)
                {
                    if (m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2 != 0)
                    {
                        RV_MoveTo(m_iPerX1, m_iPerY1);
                        RV_LineTo(m_iPerX2, m_iPerY1);
                        RV_LineTo(m_iPerX2, m_iPerY2);
                        RV_LineTo(m_iPerX1, m_iPerY2);
                        RV_LineTo(m_iPerX1, m_iPerY1);
                    }

                    m_iPerX1 = j1;
                    m_iPerX2 = j;
                    m_iPerY1 = i1;
                    m_iPerY2 = j2;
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
                    m_iPerX1 = 0; m_iPerX2 = 0; m_iPerY1 = 0; m_iPerY2 = 0;
                }
            }
        }
        //********************
        private void CatchLineOfGradient(int x, int y)
        {
            // Hit test for gradient notes, with the same geometry as CatchLineOfErrors. The caught
            // value is the raw total difference divided by the plan distance of the pair.
            SettlementPoints origP, endP;
            TTimesDate FromTimesDate, ToTimesDate;
            double H, H1;
            double H2 = 0, H3 = 0, H5,k,k1,b,b1;
            int X1, X2, Y1, Y2;
            string s1; 
            PointsDataDetail cpZCZLH = new PointsDataDetail();
            m_bHaveGradientPoints = false;
            m_comboBoxItem = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
            FromTimesDate = (TTimesDate)m_comboBoxItem.Value;
            m_comboBoxItem = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
            ToTimesDate = (TTimesDate)m_comboBoxItem.Value;
            X1 = 0; Y2 = 0; X2 = 0; Y1 = 0;
            H = 0; H1 = 0;
            H2 = 0;
            H5 = 0;
            origP = OrderedSP.Next;
            endP = origP;
            while (origP != null)
            {
                // 求测点间距离
                H1 = (origP.ThisData.x - endP.ThisData.x) * (origP.ThisData.x - endP.ThisData.x)
                            + (origP.ThisData.y - endP.ThisData.y) * (origP.ThisData.y - endP.ThisData.y);
                // H1 is the squared plan distance of this pair, and its root divides the
                // difference below. Example: totals 4 and 10 with points 3 apart give H1 9 and 6 /
                // 3 = 2. Pairs closer than the root of 0.001 give 0.
                H += Math.Sqrt(H1);
                //
                m_pFun.GetZCZLorCXOfTwoDay(origP, "", m_fSD, cpZCZLH, m_aCurrentBuilding.BuildingTimesDate,
                    FromTimesDate, ToTimesDate, 0, 0, false, 0, 0, false);
                if (Math.Abs(cpZCZLH.ThisData.fTotalS) < 9.999999e+07)
                {
                    H5 = m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] * cpZCZLH.ThisData.fTotalS / 1000;
                    // H3 is the raw total, so H2 carries that value from the
                    // previous point, and the gradient divides their difference by the plan
                    // distance. If the previous point was invalid, H2 still holds the value from
                    // before it.
                    H3 = cpZCZLH.ThisData.fTotalS;
                    X2 = (int)(H * m_fDrawingScaleD + m_iInnerLeft);
                    Y2 = FromHGetPixelJ(H5);
                    // X1 and Y1 are non-zero only when the previous point had a value.
                    if (Y1 != 0 && X1 != 0)
                    {
                        if ((x > X1 - 2 && x < X2 + 2) || (x < X1 + 2 && x > X2 - 2))
                            if ((y > Y1 - 60 && y < Y2 + 60) || (y < Y1 + 60 && y > Y2 - 60))
                            {
                                if (X1 == X2)
                                {
                                    if (Math.Abs(x - X1) < 5)
                                    {
                                        m_bHaveGradientPoints = true;
                                        m_fCatchedD = (x - m_iInnerLeft) / m_fDrawingScaleD;
                                        m_fCatchedH = FromPixelJGetH(y);
                                        m_fCatchedGH = 0;
                                        if (H1 > 0.001) m_fCatchedGH = Math.Abs(H2 - H3) / Math.Sqrt(H1);
                                    }
                                }
                                else if (Y2 == Y1)
                                {
                                    if (Math.Abs(y - Y1) < 25)
                                    {
                                        m_bHaveGradientPoints = true;
                                        m_fCatchedD = (x - m_iInnerLeft) / m_fDrawingScaleD;
                                        m_fCatchedH = FromPixelJGetH(y);
                                        m_fCatchedGH = 0;
                                        if (H1 > 0.001) m_fCatchedGH = Math.Abs(H2 - H3) / Math.Sqrt(H1);
                                    }
                                }
                                else
                                {
                                    k = (double)(Y1-Y2) / (double)(X2 - X1);
                                    b = -Y1 - k * X1;
                                    b1 = k * x + b;
                                    if (Math.Abs(y + b1) < 25)
                                    {
                                        m_bHaveGradientPoints = true;
                                        m_fCatchedD = (x - m_iInnerLeft) / m_fDrawingScaleD;
                                        m_fCatchedH = FromPixelJGetH(y);
                                        m_fCatchedGH = 0;
                                        if (H1 > 0.001) m_fCatchedGH = Math.Abs(H2 - H3) / Math.Sqrt(H1);
                                    }
                                }
                            }
                    }
                }
                else
                {
                    X2 = 0; Y2 = 0;
                }
                if (m_bHaveGradientPoints)
                {
                    break;
                }
                H2 = H3;
                X1 = X2;
                Y1 = Y2;
                endP = origP;
                origP = origP.Next;
            }
            if (m_bHaveGradientPoints)
            {
                if (m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2 != 0)     // 清除
                {
                    RV_MoveTo(m_iPerX1, m_iPerY1);
                    RV_LineTo(m_iPerX2, m_iPerY1);                       // 一
                    RV_LineTo(m_iPerX2, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY1);                       // 三
                }
                X1 = (int)(m_fCatchedD * m_fDrawingScaleD + m_iInnerLeft);
                Y1 = FromHGetPixelJ(m_fCatchedH);
                s1 = m_pFun.MyFloatToStr00(m_fCatchedGH, m_fTitlEcof, m_pLineMapCfg.ThisCfg.m_iClinDot);
                s1 += m_fTitlUnit;
                m_iPerX1 = X1 + 2;
                m_iPerX2 = m_iPerX1 + 30;
                m_iPerY1 = Y1 - 5;
                m_iPerY2 = m_iPerY1 + 10;

                if (m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2 != 0)      // 显示
                {
                    RV_MoveTo(m_iPerX1, m_iPerY1);
                    RV_LineTo(m_iPerX2, m_iPerY1);                       // 一
                    RV_LineTo(m_iPerX2, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY1);                       // 三
                }
            }
            else
            {
                if (m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2 != 0)     // 清除
                {
                    RV_MoveTo(m_iPerX1, m_iPerY1);
                    RV_LineTo(m_iPerX2, m_iPerY1);                       // 一
                    RV_LineTo(m_iPerX2, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY1);                       // 三
                }
                m_iPerX1 = 0; m_iPerX2 = 0; m_iPerY1 = 0; m_iPerY2 = 0;
            }
        }
        /// <summary>
        /// Moves the source point to directly after the target in OrderedSP. Example: A B C D with
        /// source A and target C becomes B C A D. In single-line mode the last node is set aside
        /// first and rebuilt afterwards as a copy of the new first point, so the chain still ends
        /// on its start.
        /// </summary>
        private void ChangePointsOrder()
        {
            SettlementPoints origP;
            SettlementPoints origP1 = null, endP1 = null;
            if (m_cSp1 == m_cSp2) return;
            // Both names must be present: i reaches 2 only after both have been seen, and
            // otherwise nothing changes.
            int i = 0;
            origP = OrderedSP.Next;
            while (origP != null)
            {
                if (m_pFun.CompareBytes(origP.ThisData.PointsName1, m_cSp2) == 0) i++;
                if (m_pFun.CompareBytes(origP.ThisData.PointsName1, m_cSp1) == 0) i++;
                if (i == 2)
                {
                    break;
                }
                origP = origP.Next;
            }
            if (origP == null) return;
            if (m_pLineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)          // 单线荷载
            {
                origP1 = OrderedSP;
                origP = OrderedSP.Next;
                while (origP.Next != null)
                {
                    origP1 = origP;
                    origP = origP.Next;
                }
                endP1 = origP1.Next;
                origP1.Next = null;                  // 去掉 endP1
            }
            // Unlinks the source node; the presence check above makes sure it is found.
            origP = OrderedSP;
            while (origP != null)
            {
                if (m_pFun.CompareBytes(origP.Next.ThisData.PointsName1, m_cSp1) == 0)
                {
                    origP1 = origP.Next;
                    origP.Next = origP1.Next;
                    break;
                }
                origP = origP.Next;
            }
            // Reinserts the source right after the target.
            origP = OrderedSP.Next;
            while (origP != null)
            {
                if (m_pFun.CompareBytes(origP.ThisData.PointsName1, m_cSp2) == 0)
                {
                    origP1.Next = origP.Next;
                    origP.Next = origP1;
                    break;
                }
                origP = origP.Next;
            }
            if (m_pLineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)          // 单线荷载,
            {
                origP = OrderedSP.Next;
                m_pFun.CopyBytesToBytes(origP.ThisData.PointsName1, endP1.ThisData.PointsName1);                       // 点名 1
                endP1.ThisData.x = origP.ThisData.x;
                endP1.ThisData.y = origP.ThisData.y;
                endP1.PNext = origP.PNext;
                endP1.ThisData.MeasureNumber = origP.ThisData.MeasureNumber;                                    // 测量次数
                endP1.ThisData.PointsID = origP.ThisData.PointsID;                                              // 是否选择
                endP1.ThisData.PointsType = origP.ThisData.PointsType;
                endP1.ThisData.fData = origP.ThisData.fData;
                endP1.Next = null;
                origP = OrderedSP.Next;
                while(origP.Next != null)
                {
                    origP = origP.Next;
                }
                origP.Next = endP1;
            }
            // The reference map gets its own copy, so later edits here do not change its chain.
            if (m_cDraftMapForm != null) m_cDraftMapForm.OrderedSP = m_pFun.CopyOrderedSP(OrderedSP);
            m_pErrors = null;
            m_pGradient = null;
            pictureBox1.Invalidate();
        }
        //----------------------------------
        private System.Drawing.Point m_p1 = System.Drawing.Point.Empty;
        private System.Drawing.Point m_p2 = System.Drawing.Point.Empty;
        /// <summary>
        /// Converts a picture-box point to screen coordinates, because ControlPaint's reversible
        /// drawing works on the screen, and stores it as the pen position.
        /// </summary>
        private void RV_MoveTo(double x,double y)
        {
            m_p1 = m_pFun.RV_Point(x, y, pictureBox1.ClientRectangle);
            m_p1 = pictureBox1.PointToScreen(m_p1);
        }
        /// <summary>
        /// Draws an XOR line from the pen position and moves the pen there. Drawing the same line
        /// again restores the pixels.
        /// </summary>
        private void RV_LineTo(double x,double y)
        {
            m_p2 = m_pFun.RV_Point(x, y, pictureBox1.ClientRectangle);
            m_p2 = pictureBox1.PointToScreen(m_p2);
            System.Windows.Forms.ControlPaint.DrawReversibleLine(m_p1, m_p2, Color.Red);
            m_p1 = m_p2;
        }
        #endregion
        //-------------------
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            MarkDistance.Checked = m_pLineMapCfg.ThisCfg.m_bPartLine;
            SetPointsOrder.Enabled = !m_pLineMapCfg.ThisCfg.m_bLoadsLine;
        }
        /// <summary>
        /// Forces a full reload and removes the pan.
        /// </summary>
        private void MapRefresh_Click(object sender, EventArgs e)
        {
            m_bHaveLoadedDate = false;
            m_iDx = 0;
            m_iDy = 0;
            pictureBox1.Refresh();
        }
		private void SetMapScale_Click(object sender, System.EventArgs e)
		{
            // Passes the current scales and the displacement unit's scale parameter to the
            // sheet-size dialog through the shared message. On OK the scales the dialog wrote back
            // are used directly, without resetting the extents.
            m_pCommonMessage.fMapScale = m_fDrawingScaleD;
            m_pCommonMessage.fHScale = m_fDrawingScaleH;
            m_pCommonMessage.fScaleParameterH = m_pFun.fScaleParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit];
            m_pCommonMessage.bLoadsLine = false;
			TAdjustMapSizeForm MapScaleForm = new TAdjustMapSizeForm(m_cMapName, "深层位移", 
                7,null,m_pCommonMessage,m_fDpiX,m_fDpiY);
            MapScaleForm.m_pLineMapCfg = m_pLineMapCfg;
			if (MapScaleForm.ShowDialog() == DialogResult.OK)
			{
				m_fDrawingScaleD = m_pCommonMessage.fMapScale;
				m_fDrawingScaleH = m_pCommonMessage.fHScale;
				pictureBox1.Refresh();
			}
			MapScaleForm.Dispose();
		}
        //--------------------------
        private TDraftMapForm m_cDraftMapForm = null;
        /// <summary>
        /// Opens the reference map, created once with its own copy of the order, and starts the
        /// timer that polls it every 200 ms for a chosen order or a close request.
        /// </summary>
        private void DisplayMap_Click(object sender, System.EventArgs e)
        {
            if (m_cDraftMapForm == null)
            {
                m_cDraftMapForm = new TDraftMapForm(m_pLineMapCfg);
                m_cDraftMapForm.Text = "参考略图/选择深层位移测点序列:" + this.Text;
                m_cDraftMapForm.OrderedSP = m_pFun.CopyOrderedSP(OrderedSP);
                m_cDraftMapForm.CurrentProject = m_cCurrentProject;
                m_cDraftMapForm.CurrentBuilding = m_aCurrentBuilding;
            }
            m_cDraftMapForm.Show();
            timer1.Enabled = true;
        }
        /// <summary>
        /// Reordering, gradient picking and difference picking are exclusive: this toggles
        /// reordering and turns the other two off.
        /// </summary>
        private void SetPointsOrder_Click(object sender, System.EventArgs e)
        {
            SetPointsOrder.Checked = !SetPointsOrder.Checked;
            MarkGradient.Checked = false;
            MarkPointsError.Checked = false;
        }
        /// <summary>
        /// Toggles the dimension flag in the configuration itself, so the setting is kept with it.
        /// </summary>
        private void MarkDistance_Click(object sender, System.EventArgs e)
        {
            m_pLineMapCfg.ThisCfg.m_bPartLine = !m_pLineMapCfg.ThisCfg.m_bPartLine;
            MarkDistance.Checked = m_pLineMapCfg.ThisCfg.m_bPartLine;
            pictureBox1.Refresh();
        }
        private void MarkGradient_Click(object sender, System.EventArgs e)
        {
            SetPointsOrder.Checked = false;
            MarkGradient.Checked = !MarkGradient.Checked;
            MarkPointsError.Checked = false;
        }
        private void MarkPointsError_Click(object sender, System.EventArgs e)
        {
            SetPointsOrder.Checked = false;
            MarkGradient.Checked = false;
            MarkPointsError.Checked = !MarkPointsError.Checked;
        }
        /// <summary>
        /// Opens the configuration for type 14. On OK the default order is rebuilt, and when the
        /// last entry of comboBox4 is the default one (prefix 默认:), it is replaced by the new
        /// order. m_bCanSelect blocks comboBox4's handler while the list changes, then the stored
        /// index is reselected and a reload is forced.
        /// </summary>
        private void MapCfg_Click(object sender, EventArgs e)
        {
            TGradientMapCfg1Form cmcf = new TGradientMapCfg1Form(m_pSysconfig, 14);
            cmcf.Text = "绘图配置";
            if (cmcf.ShowDialog() == DialogResult.OK)
            {
                GetPointsOrder();
                string sOrder = m_pFun.GetPointsOrderString(OrderedSP);
                if (comboBox4.Items[comboBox4.Items.Count - 1].ToString().Contains("默认:"))
                {
                    m_bCanSelect = false;
                    comboBox4.Items.RemoveAt(comboBox4.Items.Count - 1);
                    ComboBoxItem cCBSms = new ComboBoxItem("默认:" + sOrder, null);
                    comboBox4.Items.Add(cCBSms);
                    comboBox4.SelectedIndex = m_aCurrentBuilding.ThisData.CurrentZKT;
                    m_bCanSelect = true;
                }
                //==================================
                m_cSTPjsData.bSTDataSaved = false;
                m_bHaveLoadedDate = false;
                pictureBox1.Refresh();
            }
            cmcf.Dispose();
        }
        //--==
        private void comboBox3_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A new depth changes every value, so the extents and caches are rebuilt.
            m_bReset = true;
            pictureBox1.Invalidate();
        }
        /// <summary>
        /// Tells the reference map which segment is under the cursor by passing the names of its
        /// two end points, or empty names when there is none. It uses the same line test as
        /// CatchLineOfErrors, but the box test allows only 2 pixels in y.
        /// </summary>
        private void GetCurrentForDraftMap(int x, int y) // 参考略图光标跟踪
        {
            SettlementPoints origP, endP;
            TTimesDate FromTimesDate, ToTimesDate;
            double H, H1;
            double H3, k, b, b1;
            bool FindOneGradient;
            int X1, X2, Y1, Y2;
            PointsDataDetail cpZCZLH = new PointsDataDetail();
            FindOneGradient = false;
            m_comboBoxItem = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
            FromTimesDate = (TTimesDate)m_comboBoxItem.Value;
            m_comboBoxItem = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
            ToTimesDate = (TTimesDate)m_comboBoxItem.Value;
            X1 = 0; Y2 = 0; X2 = 0; Y1 = 0;
            H = 0; H1 = 0;
            origP = OrderedSP.Next;
            endP = origP;
            while (origP != null)
            {
                // Plan distance between this point and the previous one, from SDistance; it is
                // zero on the first point.
                H1 = m_pFun.SDistance(origP, endP);
                H += H1;
                m_pFun.GetZCZLorCXOfTwoDay(origP, "", m_fSD, cpZCZLH, m_aCurrentBuilding.BuildingTimesDate,
                    FromTimesDate, ToTimesDate, 0, 0, false, 0, 0, false);
                if (Math.Abs(cpZCZLH.ThisData.fTotalS) < 9.999999e+07)
                {
                    H3 = m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] * cpZCZLH.ThisData.fTotalS / 1000;
                    X2 = (int)(H * m_fDrawingScaleD + m_iInnerLeft);
                    Y2 = FromHGetPixelJ(H3);
                    if ((x > X1 - 2 && x < X2 + 2) || (x < X1 + 2 && x > X2 - 2))
                        if ((y > Y1 - 2 && y < Y2 + 2) || (y < Y1 + 2 && y > Y2 - 2))
                        {
                            if (X1 == X2)
                            {
                                if (Math.Abs(x - X1) < 5) FindOneGradient = true;
                            }
                            else if (Y2 == Y1)
                            {
                                if (Math.Abs(y - Y1) < 25) FindOneGradient = true;
                            }
                            else
                            {
                                k = (double)(Y1 - Y2) / (double)(X2 - X1);
                                b = -Y1 - k * X1;
                                b1 = k * x + b;
                                if (Math.Abs(y + b1) < 25) FindOneGradient = true;
                            }
                        }
                }
                else
                {
                    X2 = 0; Y2 = 0;
                }
                if (FindOneGradient)
                {
                    break;
                }
                X1 = X2;
                Y1 = Y2;
                endP = origP;
                origP = origP.Next;
            }
            if (FindOneGradient)
            {
                m_cDraftMapForm.cpName1 = m_pFun.FromBytesToString(endP.ThisData.PointsName1);
                m_cDraftMapForm.cpName2 = m_pFun.FromBytesToString(origP.ThisData.PointsName1);
            }
            else
            {
                m_cDraftMapForm.cpName1 = "";
                m_cDraftMapForm.cpName2 = "";
            }
            // Repaints the reference map so it shows the highlight.
            m_cDraftMapForm.pictureBox1.Refresh();
        }
		/// <summary>
		/// Polls the reference map. A chosen order is taken only when automatic ordering is on; the
		/// chain is taken over and the map's reference to it is cleared. When the map asks to
		/// close, polling stops and the map is disposed.
		/// </summary>
		private void timer1_Tick(object sender, EventArgs e)
		{
			if (m_cDraftMapForm == null) return;
			if (m_cDraftMapForm.HaveSelectedAnOrder)
            {
                if (!m_pLineMapCfg.ThisCfg.m_bLoadsLine)
                {
                    m_cDraftMapForm.HaveSelectedAnOrder = false;
                    MessageBox.Show("自动排序:请在深层位移展开图(1)绘图配置中选择[自动排列测点序列].");
                    return;
                }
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
        /// Closes the reference map, saves edited order strings back to the original layer if they
        /// changed, and copies the selected order index to it.
        /// </summary>
        private void SCWY_ZhanKai1Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_cDraftMapForm != null)
            {
                timer1.Enabled = false;
                m_cDraftMapForm.Dispose();
                m_cDraftMapForm = null;
            }
            if (m_bZKTCganged)
            {
                m_pFun.SaveZKTOrders(m_aCurrentBuilding,m_cBakTCB,m_cDelectedZKTString);
                m_cSTPjsData.bSTDataSaved = false;
            }
            if (m_cBakTCB != null) m_cBakTCB.ThisData.CurrentZKT = m_aCurrentBuilding.ThisData.CurrentZKT;
        }
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            // The depth list can be used only while the automatic deepest-movement choice is off.
            comboBox3.Enabled = !checkBox1.Checked;
            m_bReset = true;
            pictureBox1.Refresh();
        }
        //-----------------------
        private void PictureSaveToFile_Click(object sender, EventArgs e)
        {
            // The pan is saved so the file shows the unpanned sheet and the screen view can return
            // to it afterwards.
            int iX = m_iDx, iY = m_iDy;
            saveFileDialog1.DefaultExt = "png";
            saveFileDialog1.Filter = "BMP图形文件(*.bmp)|*.bmp|JPEG图形文件(*.jpeg)|*.jpeg|JPEG图形文件(*.jpg)|*.jpg|网络图形文件(*.png)|*.png";
            saveFileDialog1.Title = "保存图形文件";
            saveFileDialog1.FileName = m_cMapName + "_1";
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // A bitmap one pixel larger than the sheet in each direction; no file is written
                // if it cannot be created.
                m_Bitmap = m_pFun.GetABitmap(m_pCommonMessage.iMapWidth + 1, m_pCommonMessage.iMapHeight + 1);
                if (m_Bitmap == null) return;
                try
                {
                m_iCanvasType = 1;
                m_iDx = 0;
                m_iDy = 0;
                // Refresh paints synchronously, so the bitmap holds the chart before it is saved.
                pictureBox1.Refresh();
                // The extension picks the format; any extension not listed is saved as PNG.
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
                // Runs even if saving throws, so the screen mode and pan are restored and the
                // bitmap is released.
                m_iCanvasType = 0;
                m_iDx = iX;
                m_iDy = iY;
                pictureBox1.Refresh();
                m_Bitmap.Dispose();
                m_Bitmap = null;
                }
            }
        }
        /// <summary>
        /// Prints the prepared bitmap at its pixel size from the page origin, which OriginAtMargins
        /// places at the margins.
        /// </summary>
        private void printDocument1_PrintPage(object sender, PrintPageEventArgs e)
        {
            e.Graphics.DrawImage(m_Bitmap, 0, 0, m_Bitmap.Width, m_Bitmap.Height);
        }
        /// <summary>
        /// Renders the chart into a bitmap with no pan, restores the screen view, then previews a
        /// document whose page handler draws that bitmap. The bitmap must stay alive until the
        /// preview dialog closes.
        /// </summary>
        private void PrintPicture_Click(object sender, EventArgs e)
        {
            int iX = m_iDx, iY = m_iDy;
            m_Bitmap = m_pFun.GetABitmap(m_pCommonMessage.iMapWidth + 1, m_pCommonMessage.iMapHeight + 1);
            if (m_Bitmap == null) return;
            m_iCanvasType = 1;
            m_iDx = 0;
            m_iDy = 0;
            pictureBox1.Refresh();
            m_iCanvasType = 0;
            m_iDx = iX;
            m_iDy = iY;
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
        //---------
        private TDXFR14Form m_DXFR14Form = null;
        /// <summary>
        /// Writes the chart as DXF: canvas type 3 makes the drawing routines send entities to
        /// m_DXFR14Form during one unpanned paint, after which the screen view is restored and the
        /// file is saved. Text and lines are placed with y flipped against the form height.
        /// </summary>
        private void DXFR141_Click(object sender, System.EventArgs e)
        {
            int iX = m_iDx, iY = m_iDy;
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
                m_DXFR14Form.AdjustScale = 1;
                m_DXFR14Form.fOffsetX = 0;
                m_DXFR14Form.fOffsetY = 0;
                pictureBox1.Refresh();
                m_iCanvasType = 0;
                m_iDx = iX;
                m_iDy = iY;
                pictureBox1.Refresh();
                m_DXFR14Form.SaveToDxfFile(saveFileDialog1.FileName);
                m_DXFR14Form.Dispose();
                m_DXFR14Form = null;
            }
        }
        /// <summary>
        /// Cleared while comboBox4's items are rebuilt, so its change handler does not react to
        /// them.
        /// </summary>
        private bool m_bCanSelect = true;
        /// <summary>
        /// Loads the line-map configuration for type 14 and fills the order list. It returns early
        /// only when the node test fails and the form also has no building or is already disposed.
        /// </summary>
        private void SCWY_ZhanKai1Form_Shown(object sender, EventArgs e)
        {
            if (!TestCurrentNode() && (m_aCurrentBuilding == null || this.IsDisposed)) return;
            m_pLineMapCfg = m_pFun.GetALineMapCfg(m_pSysconfig, 14, 7);
            SetZKTCombox();
        }
        /// <summary>
        /// Builds the default order and lets InsertZKTStrings fill comboBox4 with the stored orders
        /// plus that default. With nothing selected, drawing stays disabled.
        /// </summary>
        private void SetZKTCombox()
        {
            GetPointsOrder();
            string sZKT = m_pFun.GetPointsOrderString(OrderedSP);
            m_pFun.InsertZKTStrings(sZKT, m_aCurrentBuilding, comboBox4);
            if (comboBox4.SelectedIndex < 0) pictureBox1.Enabled = false;
        }
        //----------
        private bool m_bZKTCganged = false;
        /// <summary>
        /// Opens the order editor with the full list of checked points: automatic ordering is
        /// switched off just for the GetPointsOrder call, then the flag and the current chain are
        /// restored. After the dialog the order strings count as changed, whatever the dialog's
        /// result, and the list is refilled.
        /// </summary>
        private void InputOrder_Click(object sender, EventArgs e)
        {
            TInputPointsOrderForm cInputP = new TInputPointsOrderForm(m_pLineMapCfg);
            cInputP.Text = InputOrder.Text + ":" + this.Text;
            SettlementPoints sp = OrderedSP;
            bool bLoads = m_pLineMapCfg.ThisCfg.m_bLoadsLine;
            m_pLineMapCfg.ThisCfg.m_bLoadsLine = false;
            GetPointsOrder();
            cInputP.TotalOrderedSP = OrderedSP;
            m_pLineMapCfg.ThisCfg.m_bLoadsLine = bLoads;
            OrderedSP = sp;
            cInputP.CurrentProject = m_cCurrentProject;
            cInputP.CurrentBuilding = m_aCurrentBuilding;
            cInputP.m_cDelectedZKTString = m_cDelectedZKTString;
            for (int i = 0; i < comboBox4.Items.Count; i ++) cInputP.comboBox1.Items.Add(comboBox4.Items[i].ToString());
            cInputP.ShowDialog();
            m_bZKTCganged = true;
            SetZKTCombox();
            cInputP.Dispose();
        }
        /// <summary>
        /// Stores the chosen order index in the building and forces a reload, in which the selected
        /// text is parsed into OrderedSP.
        /// </summary>
        private void comboBox4_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!m_bCanSelect) return;
            pictureBox1.Enabled = true;
            m_cSTPjsData.bSTDataSaved = false;
            m_bHaveLoadedDate = false;
            m_aCurrentBuilding.ThisData.CurrentZKT = comboBox4.SelectedIndex;
            pictureBox1.Refresh();
        }
    }
}
