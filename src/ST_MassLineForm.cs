/*
 * Draws settlement charts for one building in a picture box: the combined time-history lines of
 * its active points, their velocity lines, one point's velocity line, or the building's mean
 * velocity line, chosen by m_iMapType. TestCurrentNode checks the tree selection shared through
 * m_pCommonMessage and closes the form when it no longer fits. On the first paint after
 * m_bHaveLoadedDate is cleared, SettlementLineMass loads the data into a two-level linked list
 * headed by m_pTMassPointData, and may append a load-line node at its tail. It then fills the
 * period combo boxes, computes ranges and scales into m_MapParameters, and draws through m_pFun.
 * Mouse handlers pan, zoom and drag name leaders, and the export handlers set m_iCanvasType to
 * paint into a bitmap or DXF before restoring the screen.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.IO;

namespace Settlement10x
{
	/// <summary>
	/// Holds one chart view; all drawing state lives in the fields below and in m_MapParameters,
	/// and is refreshed on each paint.
	/// </summary>
	public class ST_MassLineForm : System.Windows.Forms.Form
	{
		private Panel panel1;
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
		private Panel panel2;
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
		private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Compared with ST_PJSForm.MapLineKind values: it picks the loader, and whether H values
        /// (MEA) or speeds are plotted.
        /// </summary>
        public int m_iMapType;
		public string m_cProjectName;

		// 此对象完成所有功能，其它类的功能函数由此实现
		private TFunctions m_pFun = new TFunctions();
		/// <summary>
		/// Recomputed from the shared selection on every TestCurrentNode call.
		/// </summary>
		private Building m_cTCB = null;		// 计算当前栋号
		/// <summary>
		/// The building bound at the first valid selection; selecting a different building later
		/// closes the form.
		/// </summary>
		private Building m_cBakTCB = null;	// 计算备份栋号
		/// <summary>
		/// Its bSTDataSaved flag is cleared whenever a chart setting stored in the project changes.
		/// </summary>
		public TSettlementData m_cSTPjsData = null;

		// 绘图数据相关类
		private TMassPointsData m_pTMassPointData = null;	// 绘图数据
		/// <summary>
		/// The load-line node appended at the tail by PreLoadsPointer; its PNext record list is
		/// built on demand by SetLoads.
		/// </summary>
		private TMassPointsData m_MLoadsData = null;
		/// <summary>
		/// While false, the next paint reloads all data, so clearing it is the way to force a full
		/// rebuild.
		/// </summary>
		public bool m_bHaveLoadedDate = false;	//	装入数据后设为：true
		private bool m_bResetNamePosition;
		private string m_cPointName;
		/// <summary>
		/// Title built by GetSettlementMapName; also used as the default file name when saving and
		/// as the print document name.
		/// </summary>
		private string m_cMapName;
		/// <summary>
		/// Passed to the data detail form opened from the context menu.
		/// </summary>
		private string m_cDataFileName;

		// 绘图网格注记信息相关
		private TMapParameters m_MapParameters = new TMapParameters();

		// 其它
		private TreeNode m_cTCBNode = null;
		private TreeNode m_cCurrentBuildingNode = null;	//	为了方便，把这两个变量保存起来. [每次使用时装入]
		private TreeNode m_cCurrentNode = null;
        public SysConfig m_pSysconfig = null;
        public TCommonMessage m_pCommonMessage = null;
		private TSTProject m_cCurrentProject = null;//	为了方便，把这两个变量保存起来.[窗口构造时装入]
		private Building m_cCurrentBuilding = null;	//	为了方便，把这两个变量保存起来.[窗口构造时装入]
		/// <summary>
		/// Must be set by the caller before a MonitorSettlementVelocitity chart is drawn, or
		/// LoadPointData fails.
		/// </summary>
		public SettlementPoints m_cCurrentPoint = null;	//	为了方便，把这两个变量保存起来.[窗口构造时装入]
		/// <summary>
		/// True while the mouse is over, or dragging, a line's name label; while it is true a left
		/// drag moves the label instead of panning.
		/// </summary>
		private bool m_bCatchedName = false;
		/// <summary>
		/// The line whose name label was last hit by CatchSetSettlemenPointNames.
		/// </summary>
		private TMassPointsData m_pMCurrentPoint = null;
		/// <summary>
		/// Number of active points when the data was last loaded; a different count forces a
		/// reload.
		/// </summary>
		private int m_iMCurrentPointNum = 0;
		/// <summary>
		/// Bounds of the last reversible label frame; m_iTextLeft == m_iTextRight means no frame is
		/// currently drawn.
		/// </summary>
		private int m_iTextLeft;
		private int m_iTextRight;
		private int m_iTextTop;
		private int m_iTextBottom;
		/// <summary>
		/// Chart-pixel endpoints of the last reversible leader line, kept so it can be erased by
		/// drawing it again.
		/// </summary>
		private int m_iFromx, m_iFromy, m_iTox, m_iToy;
		private int m_iCanvasType = 0; //	0: 主绘图区,1: 位图Canvas 进准备保存位图.2: 打印调用.3: 矢量图DXf.
		private TInformationForm ShowInsertPForm = null;
		/// <summary>
		/// m_iDx and m_iDy are pan offsets in pixels, subtracted from the inner map bounds on each
		/// paint.
		/// </summary>
		private int m_iMouseX,m_iMouseY,m_iDx=0,m_iDy=0;
		/// <summary>
		/// Screen-coordinate pen positions used by RV_MoveTo and RV_LineTo.
		/// </summary>
		private Point m_p1=Point.Empty,m_p2=Point.Empty;
		/// <summary>
		/// Non-null only while a DXF export is being painted.
		/// </summary>
		private TDXFR14Form m_DXFR14Form = null;
        /// <summary>
        /// Number of lines loaded by LoadPointFile (zero for single-line charts); above 1 each line
        /// gets its own mark example index.
        /// </summary>
        private int m_iDrawMarkExamples;
        /// <summary>
        /// Paint target while m_iCanvasType is 1; created and disposed by the save and print
        /// handlers.
        /// </summary>
        private Bitmap m_Bitmap = null;	//	绘图时只能有一个全局变量，
		/// <summary>
		/// DPI of the last paint surface, used when computing the map scale.
		/// </summary>
		private double m_fDpiX;
		private double m_fDpiY;
		/// <summary>
		/// Kept false while SetUpDowns refills the combo boxes, so comboBox6's handler ignores
		/// those changes.
		/// </summary>
		private bool Reload = false;
		/// <summary>
		/// Only builds the controls and sets defaults; no data is read until the first paint.
		/// </summary>
		public ST_MassLineForm()
		{
			InitializeComponent();
            //		注：C#ms中鼠标滚轮到Scroll事件中判断不出滚动方向,故要这样处理 
            pictureBox1.MouseWheel += new System.Windows.Forms.MouseEventHandler(pictureBox1_MouseWheel);

			// A negative scale means "not computed yet"; SettlementLineMass recomputes it when
			// fDrawingScaleD is below 0.000001.
			m_MapParameters.fDrawingScaleD = -1;
			m_MapParameters.fDrawingScaleT = -1;
            m_MapParameters.fSpeedEcof = 1;
            m_MapParameters.LineMapCfg = null;
            // The cursor is read from a resource named CursorHand.cur that is tied to this form's
            // type.
            this.Cursor = new System.Windows.Forms.Cursor(this.GetType(), "CursorHand.cur");
		   AdjustNoteBoxDis();
		}
		/// <summary>
		/// Lays out the toolbar by passing pairs to AdjustToRight in left-to-right order: the
		/// calculation start, from and to period row first, then the line selector and its color
		/// swatch.
		/// </summary>
		private void AdjustNoteBoxDis()
		{
		   m_pFun.AdjustToRight(label66,comboBox6);
		   m_pFun.AdjustToRight(comboBox6,label5);
		   m_pFun.AdjustToRight(label5,label8);
		   m_pFun.AdjustToRight(label8,comboBox3);
		   m_pFun.AdjustToRight(comboBox3,label4);
		   m_pFun.AdjustToRight(label4,comboBox4);
		   m_pFun.AdjustToRight(comboBox4,label10);
		   m_pFun.AdjustToRight(label7,comboBox1);
		   m_pFun.AdjustToRight(comboBox1,panel2);
		   m_pFun.AdjustToRight(label4,button1);
		}
		/// <summary>
		/// The form repaints even while the main program is busy, so the shared current map type is
		/// restored to this window's type first.
		/// </summary>
		private void ST_MassLineFrom_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// 在系统无响应时，就会重画此窗，这时要保证刷新 pCommonMessage.iCurrentMapType;
			m_pCommonMessage.iCurrentMapType = m_iMapType;
			// A false result means the grid is being edited or the form has closed itself, so
			// nothing is redrawn.
			if (!TestCurrentNode()) return;
			pictureBox1.Invalidate();
		}
		/// <summary>
		/// Returns false, after closing the form, when the selection is not a supported building or
		/// the building has no active points. Returns false without closing while the grid is being
		/// edited. Clears m_bHaveLoadedDate when the active point count changed.
		/// </summary>
		private bool TestCurrentNode()
		{
			
			if ( m_pCommonMessage.StringGridOnEniting) return false;
			
			// The building node and building are resolved from the shared building and layer pair
			// on every call, even when the selection has not changed.
			m_cTCBNode = m_pFun.GetTCBNode(m_pCommonMessage.CurrentBuildingNode, m_pCommonMessage.CurrentBuildingLayerNode);
			m_cTCB = m_pFun.GetTCB(m_pCommonMessage.CurrentBuilding, m_pCommonMessage.CurrentBuildingLayer);
			// Reference comparison: the building checks below run only when the tree selection has
			// moved to another node.
			if ( !object.ReferenceEquals(m_cCurrentNode, m_pCommonMessage.CurrentNode) )
			{
				// 上次装入数据的节点不是当前节点，说明节点改变了
				m_cCurrentNode = m_pCommonMessage.CurrentNode;
				m_cCurrentProject = m_pCommonMessage.CurrentProject;
				if ( m_cTCB == null )
				{
					// 节点改变后不是栋节点
					Close();
					return false;
				}
				// Only the standard, unstandard mean, unstandard single and settlement building
				// kinds can be charted here.
				if ( m_cTCB.ThisData.BuildingID != (int)Building.BuildingKind.standard
					&& m_cTCB.ThisData.BuildingID != (int)Building.BuildingKind.UnstandardMean
					&& m_cTCB.ThisData.BuildingID != (int)Building.BuildingKind.UnstandardSingle
                    && m_cTCB.ThisData.BuildingID != (int)Building.BuildingKind.Settlement )
				{	
					// 当前节点不是要作的栋号
					Close();
					return false;
				}

				// The first valid call binds the form to this building and forces a load.
				if ( m_cBakTCB == null )
				{
					m_cBakTCB = m_cTCB;
					m_cCurrentBuilding = m_cTCB;
					m_cCurrentBuildingNode = m_cTCBNode;
					m_iMCurrentPointNum = 0;
					m_bHaveLoadedDate = false;
				}
				else if ( !object.ReferenceEquals(m_cBakTCB,m_cTCB ) )
				{
					// 当前节点不是要作的栋号
					Close();
					return false;
				}
			}
			int i;
			i = 0;
			// Counts the points whose Checked equals DisableCommonPoint; LoadPointFile loads
			// exactly these points.
			for(SettlementPoints CurrentPoint=m_cCurrentBuilding.SNext;CurrentPoint != null;CurrentPoint=CurrentPoint.Next)
			{
				if ( CurrentPoint.ThisData.Checked == (int)SettlementPoints.SettlementPointsKind.DisableCommonPoint) i++;
			}
			if ( i == 0 ) 
			{
				// 所有点均被删除，则不能做
				Close();
				return false;
			}

			// Deleting or restoring a point changes the count, which forces a reload on the next
			// paint.
			if ( i != m_iMCurrentPointNum) 
			{
				//测点删除和恢复后要重新装数据
				m_iMCurrentPointNum  = i;
				m_bHaveLoadedDate = false;
			}
			return true;
		}

		/// <summary>
		/// Draws the chart; the Graphics target depends on m_iCanvasType, so the same drawing code
		/// serves the screen, bitmap export and DXF export.
		/// </summary>
		private void pictureBox1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
     		Graphics gs = e.Graphics;
			// Under Mono a form covered by its controls gets no Paint of its own when first shown,
			// so the first picture paint runs the form's TestCurrentNode itself.
			if (m_cCurrentBuilding == null && !TestCurrentNode()) return;
			//	为了保任意时刻都能重绘窗口，要确保凡从Invalidate()调用到此函数的过程中
			//	不能调用其它Invalidate()函数,主程系统消息调用时,SetWorkCanvasPointColor必须设置矿区底色.
			if ( m_iCanvasType== 1) 
				gs = Graphics.FromImage(m_Bitmap);
			// Speed over quality, since the chart is redrawn on every pan, zoom and label move.
			gs.SmoothingMode = SmoothingMode.HighSpeed;
			// The DPI is stored for GetMapScale and for the map-size dialog.
			m_fDpiX = gs.DpiX;
			m_fDpiY = gs.DpiY;
			SettlementLineMass(gs);
		}
		/// <summary>
		/// Whole chart pipeline: reload if needed, choose the canvas, compute days, notes, speed
		/// units, ranges and scales, lay out the map, then draw. The order matters because each
		/// step reads values that the earlier steps write into m_MapParameters.
		/// </summary>
		private void SettlementLineMass(Graphics gs)
		{
			int  MapW,MapH;
			bool bcanvas;
			double[] fScaleEfficient = new double[1];

			// Reload block, run once after construction and again whenever m_bHaveLoadedDate is
			// cleared.
			if ( !m_bHaveLoadedDate)
			{
				// 读取绘图设置
				SetMapCfgs();
				switch (m_iMapType)
				{
					case (int)ST_PJSForm.MapLineKind.MEA:
						m_bHaveLoadedDate = LoadPointFile(); //	<<<< 装入数据文件 >>>>>>>>>>>
                        checkBox1.Visible = true;
                        // The check box shows the inverse of m_bDrawAllTimes: checked means the
                        // drawing strictly follows the start period.
                        checkBox1.Checked = !m_MapParameters.LineMapCfg.ThisCfg.m_bDrawAllTimes;
						break;
					case (int)ST_PJSForm.MapLineKind.JPE:
						m_bHaveLoadedDate = LoadPointFile(); //	<<<< 装入数据文件 >>>>>>>>>>>
                        checkBox1.Visible = true;
                        checkBox1.Checked = !m_MapParameters.LineMapCfg.ThisCfg.m_bDrawAllTimes;
						break;
					case (int)ST_PJSForm.MapLineKind.MonitorSettlementVelocitity:
						m_bHaveLoadedDate = LoadPointData();
						break;
					case (int)ST_PJSForm.MapLineKind.AverageSettlementVelocitity:
						m_bHaveLoadedDate = GetOneBuildingsMean();
						break;
				}

				// A failed load has already closed the form (or is about to), so drawing stops
				// here.
				if ( !m_bHaveLoadedDate) 
				{
					Close();
					return;
				}
				// Fills the period selectors from the new data, hides any label frame (left ==
				// right), forces a new scale and forgets the caught label.
				SetUpDowns();
				m_bResetNamePosition = true;
				m_iTextLeft = m_iTextRight;
				m_MapParameters.fDrawingScaleD = -1;
				m_pMCurrentPoint = null;
			}
			bcanvas = true;
			// Case 2 leaves Canvas as it was; case 3 sends the drawing into the DXF collector, and
			// bcanvas=false tells each routine to write DXF entities.
			switch (m_iCanvasType)
			{
				case 0:
					m_MapParameters.Canvas = gs;
					MapW = Width;
					MapH = Height;
					bcanvas = true;
					break;
				case 1:
					m_MapParameters.Canvas = gs;	
					MapW = m_Bitmap.Width;
					MapH = m_Bitmap.Height;
					bcanvas = true;
					break;
				case 2:
					break;
				case 3:
					m_MapParameters.Canvas = gs;	
					MapW = Width;
					MapH = Height;
					m_MapParameters.DXFR14Form = m_DXFR14Form;
					m_MapParameters.iHeight = Height;
					bcanvas = false;
					break;
			}
			// Clears before the date check below, so an empty date range leaves a blank white
			// chart.
			m_MapParameters.Canvas.Clear(Color.White);


			// Fails when no from/to days can be derived from the chosen periods, in which case
			// nothing more is drawn.
			if ( !m_pFun.GetFromDayAndToDay(m_MapParameters) ) return;

			CalCulateDays();	// 每个点每个日期计算天数
			CalCulateSettlementNotesMassCJ();

			//	<<< 处理本期速度，由于设定配置,速度可以选择		
            if (m_MapParameters.LineMapCfg.ThisCfg.m_iSpeedType == 1)
                DealwithThisSpeed();

			m_pFun.GetNoteHeight(m_MapParameters);

			//	Unit 应该考虑有显示不同速度策略
			m_MapParameters.cSpeedUnit = m_pFun.GetSpeedUnit(m_MapParameters.LineMapCfg.ThisCfg.m_iSpeedUnit,
				m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteHUnit,fScaleEfficient);
		    // Set before GetMaxMinHandDays, which scales the design-line speed by this factor.
		    m_MapParameters.fSpeedEcof = fScaleEfficient[0];
			GetMaxMinHandDays();
			
			// MEA plots H values. The speed charts reuse the H-based routines: they copy the speed
			// range and interval into the H slots, and SwpBuffer(0) puts scaled speeds into H
			// until SwpBuffer(1) at the end restores them.
			if (m_iMapType == (int)ST_PJSForm.MapLineKind.MEA)
			{
				m_pFun.GetHNoteUnitandDatascale(0,m_MapParameters);
			}
			else
			{
				m_pFun.GetHNoteUnitandDatascale(2,m_MapParameters);
				m_MapParameters.iMaxH = m_MapParameters.iMaxS;
				m_MapParameters.iMinH = m_MapParameters.iMinS;
				m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteHIntever  = m_MapParameters.LineMapCfg.ThisCfg.m_iMapSpeedIntever;
				SwpBuffer(0);
			}
			// A reset scale is recomputed from the configured map size and the DPI, and any pan is
			// cleared because old offsets would not fit the new scale.
			if ( m_MapParameters.fDrawingScaleD < 0.000001 )
			{
				m_pFun.GetMapScale(m_MapParameters.LineMapCfg.ThisCfg.m_iMapWidth,m_MapParameters.LineMapCfg.ThisCfg.m_iMapHeight,m_pCommonMessage,
					m_MapParameters,m_fDpiX,m_fDpiY);
				m_iDx = 0;
				m_iDy = 0;
			}
			SetMapForm();
			// Panning moves the drawable rectangle by subtracting the offsets; for example, a map
			// left of 80 with m_iDx = -20 gives iInnerLeft = 100.
			m_MapParameters.iInnerLeft = m_MapParameters.iMapInnerLeft -m_iDx;
			m_MapParameters.iInnerRight = m_MapParameters.iMapInnerRight-m_iDx;
			m_MapParameters.iInnerTop = m_MapParameters.iMapInnerTop-m_iDy;
			m_MapParameters.iInnerBottom = m_MapParameters.iMapInnerBottom-m_iDy;
			m_MapParameters.iHorzScrollBarPosition = m_iDx;
			m_MapParameters.iVertScrollBarPosition = m_iDy;
			// Drawing order: grid, axis notes, marks, lines, load line, names, title with note
			// block, then part lines, so later items are painted over earlier ones.
			m_pFun.DrawingMapLineAndGrid(bcanvas, m_pCommonMessage,m_MapParameters);
			m_pFun.DrawingMapNote(bcanvas,(int)ST_PJSForm.LandSlideKind.settlement,m_pCommonMessage,m_MapParameters);
			DrawingPointMarks(bcanvas);
			DrawingSettlementLine(bcanvas);
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine)
                DrawingLoadsLineInSettlementMap(bcanvas);
			if ( DrawingNames.Checked) DrawingSetSettlemenPointNames(bcanvas);
			DrawingSetSettlemenNote(bcanvas);
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bPartLine)
                m_pFun.DrawingPartLineAndNote(bcanvas, m_MapParameters);
			// Pairs with the SwpBuffer(0) above; no step in between may leave early, or H would
			// keep holding speeds.
			if ( m_iMapType != (int)ST_PJSForm.MapLineKind.MEA) SwpBuffer(1);
		}
        /// <summary>
        /// For each real line, from its first record in the drawn range onward, replaces Speed with
        /// ThisSpeed, so the per-period speed is the one plotted and annotated.
        /// </summary>
        private void DealwithThisSpeed()
        {
            for (TMassPointsData CurrentMassPoint=m_pTMassPointData.MNext;CurrentMassPoint != null;CurrentMassPoint=CurrentMassPoint.MNext)
            {
                if (CurrentMassPoint.PointName != "荷载线")
                {
                    TSettlementPointData pPointData,pPointData0;
                    pPointData = m_pFun.GetFirstPoint(CurrentMassPoint.PNext,m_MapParameters.TimesDate.Next,m_MapParameters);
                    pPointData0 = pPointData;
                    for (;pPointData != null;pPointData=pPointData.Next)
                    {
                        pPointData.ThisData.Speed = pPointData.ThisData.ThisSpeed;
                    }
                }
            }
        }
        /// <summary>
        /// Counts the lines whose names are drawn, draws the centered title above the map when
        /// enabled, and hands the count to the shared note-block routine.
        /// </summary>
        private void DrawingSetSettlemenNote(bool ToCanvas)
		{
			int X,Y;
			int iPointNo = 0;
			double fcof;
			for(TMassPointsData CurrentMassPoint=m_pTMassPointData.MNext;CurrentMassPoint != null;CurrentMassPoint=CurrentMassPoint.MNext)
			{
				// The load line is left out, so a single real line counts as 1 and its title gets
				// no combination suffix.
				if ( CurrentMassPoint.drawname && CurrentMassPoint.PointName != "荷载线")
				{
					iPointNo ++;
					m_cPointName = CurrentMassPoint.PointName;
				}
			}
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bMapName)
			{
				GetSettlementMapName(iPointNo);
				fcof =1;
                // Year-style date labels counted from day 0 are longer, so the rotated label
                // height is scaled by 1.5.
                if (m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteDateType == (int)ST_MapLineCfg.DateNoteType.Year && m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteDateIntever == (int)ST_MapLineCfg.YearIntervel.FromDay0)
					fcof = 1.5;
				m_pFun.SetFont(m_MapParameters.LineMapCfg.ThisCfg.m_cOtherFontName,m_MapParameters.LineMapCfg.ThisCfg.m_iOtherFontSize);
				// The sample string sets the width of one date label, which is used to find how
				// high the rotated date labels reach.
				m_pFun.m_fontSize = m_MapParameters.Canvas.MeasureString(".1999.99.99.",m_pFun.m_font);

                // Direction 0 places the title one name-font line plus 2.2 note-font lines above
                // the map. Otherwise the rotated labels take width*sin(angle): a 60-pixel label at
                // 90 degrees lifts the title 60 pixels plus 1.5 name heights.
                if (m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteDateDirection == 0)
                    Y = (int)(m_MapParameters.iInnerTop - m_MapParameters.iNameFontHeight * 1 - m_MapParameters.iNoteFontHeight * 2.2);
                else
                    Y = (int)(m_MapParameters.iInnerTop - m_MapParameters.iNameFontHeight * 1.5 - (fcof * m_pFun.m_fontSize.Width * Math.Sin(m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteDateDirection*3.1415926/180)));

                // A loads-only band sits above the map, so the title moves up by the band height
                // (iMaxT-iMinT)*fDrawingScaleT.
                if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine && m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
					Y = (int)(Y-(m_MapParameters.iMaxT-m_MapParameters.iMinT) * m_MapParameters.fDrawingScaleT);

				m_pFun.SetFont(m_MapParameters.LineMapCfg.ThisCfg.m_cNameFontName,m_MapParameters.LineMapCfg.ThisCfg.m_iNameFontSize);
				m_pFun.m_fontSize = m_MapParameters.Canvas.MeasureString(m_cMapName, m_pFun.m_font);
				X = (int)((m_MapParameters.iInnerLeft+m_MapParameters.iInnerRight)/2 - m_pFun.m_fontSize.Width/2);
				// DXF Y grows upward, so screen Y is flipped as iHeight-Y.
				if ( ToCanvas) 
					m_pFun.TextOutA(m_MapParameters.Canvas, X,Y,m_cMapName);
				else
					m_DXFR14Form.TextToDxf(X,m_MapParameters.iHeight-Y,12, m_cMapName);

			}
			m_MapParameters.iPointNo = iPointNo;
			m_pFun.DrawingSetSettlemenNote(ToCanvas,(int)ST_PJSForm.LandSlideKind.settlement, m_MapParameters,m_iMapType,"大","沉降","","",1000);
		}
		/// <summary>
		/// Composes m_cMapName from the project, building, point, chart kind and period range,
		/// using the naming style in m_iMapNameType. A style with no matching case leaves the
		/// previous title unchanged.
		/// </summary>
		private void GetSettlementMapName(int pn)
		{
			int years;
			int months;
			string temps,cBuldingName;
			string cSpeedType = "(平均)";
			if ( m_MapParameters.LineMapCfg.ThisCfg.m_iSpeedType == 1) cSpeedType = "(本期)";
			// Despite their names, years and months are the 1-based from and to periods: indexes 0
			// and 5 give "(1-6期)".
			years = comboBox3.SelectedIndex+1;
			months = comboBox4.SelectedIndex+1;
            if ( m_MapParameters.LineMapCfg.ThisCfg.m_bDegsinMap) temps = "监测线"; else temps = "线";
			// Building IDs below 10 use the building's own name with a settlement suffix; higher
			// IDs are layers and are prefixed with the parent building from the shared selection.
			if (m_cCurrentBuilding.ThisData.BuildingID < 10 )
				cBuldingName=m_pFun.FromBytesToString(m_cCurrentBuilding.ThisData.BuildingName)+ "-沉降";
			else
				cBuldingName=m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuilding.ThisData.BuildingName) + "-"
					+m_pFun.FromBytesToString(m_cCurrentBuilding.ThisData.BuildingName);
			switch ( m_iMapType)
			{
				case (int)ST_PJSForm.MapLineKind.MEA:
					temps = "沉降过程"+temps;
					// pn is the number of named lines; anything other than one gives the
					// combined-chart title.
					if (pn != 1) temps = temps + "组合";
					break;
				case (int)ST_PJSForm.MapLineKind.JPE:
                    temps = "沉降速度" + cSpeedType + temps;
					if (pn  != 1) temps = temps + "组合";
					break;
				case (int)ST_PJSForm.MapLineKind.MonitorSettlementVelocitity:
                    temps = "测点沉降速度" + cSpeedType + temps;
					break;
				case (int)ST_PJSForm.MapLineKind.AverageSettlementVelocitity:
                    temps = "平均沉降速度" +cSpeedType + temps;
					break;
			}

			// Only the single-point chart includes the point name, and it offers six naming styles
			// instead of four.
			if (m_iMapType == (int)ST_PJSForm.MapLineKind.MonitorSettlementVelocitity)
			{
                switch (m_MapParameters.LineMapCfg.ThisCfg.m_iMapNameType)
                {
                    case 0:
                        m_cMapName = m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "-"
                           + cBuldingName + "-"
                           + m_pFun.FromBytesToString(m_cCurrentPoint.ThisData.PointsName1) + "-" + temps
                           + "(" + years + "-" + months + "期)";
                        break;
                    case 1:
                        m_cMapName = "[" + m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "]-[" 
                        + cBuldingName + "]-["
                        + m_pFun.FromBytesToString(m_cCurrentPoint.ThisData.PointsName1) + "]-" + temps
                        + "(" + years + "-" + months + "期)";
                        break;
                    case 2:
                        m_cMapName =  cBuldingName + "-"
                            + m_pFun.FromBytesToString(m_cCurrentPoint.ThisData.PointsName1) + "-" + temps
                            + "(" + years + "-" + months + "期)";
                        break;
                    case 3:
                     m_cMapName =  "[" + cBuldingName + "]-["
                        + m_pFun.FromBytesToString(m_cCurrentPoint.ThisData.PointsName1) + "]-" + temps
                        + "(" + years + "-" + months + "期)";
                         break;
                    case 4:
                        m_cMapName =  m_pFun.FromBytesToString(m_cCurrentPoint.ThisData.PointsName1) + "-" + temps
                        + "(" + years + "-" + months + "期)";
                        break;
                    case 5:
                        m_cMapName = "[" + m_pFun.FromBytesToString(m_cCurrentPoint.ThisData.PointsName1) + "]-" + temps
                        + "(" + years + "-" + months + "期)";
                        break;
                }
			} 
			else
			{
                switch (m_MapParameters.LineMapCfg.ThisCfg.m_iMapNameType)
                {
                    case 0:
                        m_cMapName = m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "-"
                            + cBuldingName+ "-"
                            + temps
                            + "(" + years + "-" + months + "期)";
                        break;
                    case 1:
                        m_cMapName = "[" + m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName)  + "]-["
                        + cBuldingName+ "]-" 
                        + temps
                        + "(" + years + "-" + months + "期)";
                        break;
                    case 2:
                        m_cMapName = cBuldingName+ "-"
                            + temps
                            + "(" + years + "-" + months + "期)";
                        break;
                    case 3:
                        m_cMapName = "[" + cBuldingName+ "]-" 
                        + temps
                        + "(" + years + "-" + months + "期)";
                        break;
                }
			}
		}
		/// <summary>
		/// Draws, for each line with drawname set, a leader from its anchor (Fromdays, FromV) to
		/// its label end (Todays, ToV) and writes the name at the label end. Leaders that would
		/// fall outside the map are reset so they re-anchor next time.
		/// </summary>
		private void DrawingSetSettlemenPointNames(bool ToCanvas)
		{
			int X0, Y0, X1, Y1, iDay0, iNameW, iNameH; 
			int courseseetsidelen = 0;
			double fcof,fh0;
			bool bstarted;
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine && m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                courseseetsidelen = (int)((m_MapParameters.iMaxT - m_MapParameters.iMinT) * m_MapParameters.fDrawingScaleT);
			TSettlementPointData pPointData;
			for (TMassPointsData CurrentMassPoint=m_pTMassPointData.MNext;CurrentMassPoint!=null;CurrentMassPoint=CurrentMassPoint.MNext)
			{
				if ( CurrentMassPoint.drawname ) 
				{       
					m_pFun.m_pen.Color = CurrentMassPoint.cl;

					// Both ends at day 0 means the leader has not been placed yet. It is anchored
					// at the first record at or after the end date, or at the last record, so the
					// line needs at least one record after the head.
					if ( CurrentMassPoint.Fromdays == CurrentMassPoint.Todays && CurrentMassPoint.Fromdays  == 0)
					{
						pPointData = CurrentMassPoint.PNext;
						pPointData = pPointData.Next;

						for(;pPointData.Next != null;pPointData = pPointData.Next)
						{
							if ( m_pFun.TwoDoublesCmp(pPointData.ThisData.ymdhm,m_pFun.GetymdhmDouble(m_MapParameters.iToDay),0.5) >=0 )
								break;
						}

						CurrentMassPoint.Todays = CurrentMassPoint.Fromdays = pPointData.ThisData.Days;
						CurrentMassPoint.ToV = CurrentMassPoint.FromV = pPointData.ThisData.H;
					}
					pPointData = CurrentMassPoint.PNext;
					// Sets m_MapParameters.fh0 (the start value) as a side effect; lines without a
					// start, or without a record in range, get no name.
					bstarted = m_pFun.GetTheStartH0(pPointData,m_MapParameters);
					pPointData = m_pFun.GetFirstPoint(pPointData,m_MapParameters.TimesDate.Next,m_MapParameters);

					if (pPointData == null || !bstarted) continue;
					
					iDay0 = m_MapParameters.iDay0;
					// The load line uses the load scale and base; the loads-only layout measures
					// it from -iMinT, the mixed layout from its first value.
					if ( CurrentMassPoint.PointName == "荷载线")
					{
						fcof = m_MapParameters.fDrawingScaleT;
                        if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
							fh0 = -m_MapParameters.iMinT;
						else
							fh0 = pPointData.ThisData.H;
					}
					else
					{
						fcof = m_MapParameters.fDrawingScaleH;
						fh0 = m_MapParameters.fh0 + m_MapParameters.iMinH;
					}
					// Data to pixels: X = iInnerLeft + (days - iDay0)*fDrawingScaleD. With left
					// 100, iDay0 0, 30 days and scale 2, X0 = 160.
					X0 = (int)(m_MapParameters.iInnerLeft+(CurrentMassPoint.Fromdays - iDay0) * m_MapParameters.fDrawingScaleD);
					Y0 = (int)(m_MapParameters.iInnerTop + (CurrentMassPoint.FromV-fh0) * fcof);
					X1 = (int)(m_MapParameters.iInnerLeft + (CurrentMassPoint.Todays - iDay0) * m_MapParameters.fDrawingScaleD);
					Y1 = (int)(m_MapParameters.iInnerTop + (CurrentMassPoint.ToV-fh0) * fcof);
					m_pFun.m_fontSize = m_MapParameters.Canvas.MeasureString(CurrentMassPoint.PointName, m_pFun.m_font);
					// The text is moved left by its width when the leader points left, and up by
					// its height when it points up, so it sits beyond the leader's end.
					if ( X0 > X1) 
						iNameW = (int)m_pFun.m_fontSize.Width;
					else
						iNameW = 0;
					if ( Y1 < Y0) 
						iNameH = (int)m_pFun.m_fontSize.Height;
					else
						iNameH = 0;
					// Both ends must lie within 5 pixels of the map; in the loads-only layout the
					// top limit is raised by the load band height.
					if ( X0 > m_MapParameters.iInnerLeft-5 && X0 < m_MapParameters.iInnerRight + 5 && X1 > m_MapParameters.iInnerLeft-5 && X1 < m_MapParameters.iInnerRight + 5
						&& Y0 > m_MapParameters.iInnerTop - courseseetsidelen-5 && Y0 < m_MapParameters.iInnerBottom + 5 && Y1 > m_MapParameters.iInnerTop - courseseetsidelen-5 && Y1 < m_MapParameters.iInnerBottom + 5)		    //针对荷载线特别设置的绘制条件
					{
						if ( ToCanvas)
						{
							m_pFun.MoveTo(X0, Y0);
							m_pFun.LineTo(m_MapParameters.Canvas, X1, Y1);
							m_pFun.TextOutA(m_MapParameters.Canvas, X1 - iNameW, Y1 - iNameH, CurrentMassPoint.PointName);
						}
						else
						{
							int dxfcolor =m_pFun.GetDXFColor(CurrentMassPoint.cl);
							m_pFun.DrawingALineToDxf(m_MapParameters.DXFR14Form,m_MapParameters.iHeight,dxfcolor,X0,Y0,X1,Y1);
							m_DXFR14Form.TextToDxf(X1 - iNameW, m_MapParameters.iHeight-(Y1 - iNameH), 8, CurrentMassPoint.PointName);
						}
					}
					else
					{
						// Zeroed ends make the next draw or hit test re-anchor this leader.
						CurrentMassPoint.Todays = CurrentMassPoint.Fromdays = 0;
						CurrentMassPoint.ToV = CurrentMassPoint.FromV = 0;
					}
				}
			}
		}
		/// <summary>
		/// Builds the load data if needed, then draws the load line on its own vertical scale, with
		/// labels at the right of the map. In the loads-only layout the loads are negated (fh = -1)
		/// so they rise into the band above the map.
		/// </summary>
		private void DrawingLoadsLineInSettlementMap(bool ToCanvas)
		{
			int Y0;
			double cLength,cHigh;
			double note_startcv = 0,maxh0=-100,fcof,fh0,fymd,toymd,fh;
			if ( m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
				fh = -1;
			else
				fh = 1;
			if (m_MLoadsData.PNext == null) SetLoads(fh);
			// Lines without a start value draw nothing; the call also sets fh0.
			if (!m_pFun.GetTheStartH0(m_MLoadsData.PNext,m_MapParameters) ) return;
			fh0 = m_MapParameters.fh0;
			fymd = m_pFun.GetymdhmDouble(m_MapParameters.iFromDay);
			toymd = m_pFun.GetymdhmDouble(m_MapParameters.iToDay);

			maxh0 = -100;
			TSettlementPointData pPointData;
			// Within the date range, maxh0 takes the first record's load (-100 marks "not set")
			// and note_startcv takes the last record's H.
			for(pPointData = m_MLoadsData.PNext.Next;pPointData != null;pPointData = pPointData.Next)
			{
				if ( m_pFun.TwoDoublesCmp(pPointData.ThisData.ymdhm,fymd,0.5) >= 0 &&
					m_pFun.TwoDoublesCmp(pPointData.ThisData.ymdhm,toymd,0.5) <= 0)
				{
					if ( maxh0 == -100) maxh0 = pPointData.ThisData.Loads;
					note_startcv = pPointData.ThisData.H;
				}
			}
			// A zero load range means no curve is drawn, and only the top label is written, with
			// the minimum.
			if ( Math.Abs(m_MapParameters.iMaxT - m_MapParameters.iMinT) <0.001 ) 
			{
				maxh0 = m_MapParameters.iMinT;
			}
			else
			{
				m_MLoadsData.drawname = true;
				// The shared line routine reads the H scale and minimum, so both are set to the
				// load values for this call and restored right after.
				cLength = m_MapParameters.fDrawingScaleH;
				cHigh = m_MapParameters.iMinH;	  
                if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
					m_MapParameters.iMinH = -m_MapParameters.iMinT-fh0;
				else
					m_MapParameters.iMinH = (maxh0-fh0);
				m_MapParameters.fDrawingScaleH = m_MapParameters.fDrawingScaleT;
				m_pFun.DrawingSettlementPointDataLines(ToCanvas,(int)ST_PJSForm.LandSlideKind.settlement,
                    m_MapParameters.LineMapCfg.ThisCfg.m_iLoadsLineType,
					m_MLoadsData.cl,m_MLoadsData.PNext,m_MapParameters);
				m_MapParameters.fDrawingScaleH =cLength;
				m_MapParameters.iMinH = cHigh;

                if (!m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
				{
					m_pFun.m_font = new System.Drawing.Font(m_pFun.FromBytesToString(m_MapParameters.LineMapCfg.ThisCfg.m_cOtherFontName),(float)m_MapParameters.LineMapCfg.ThisCfg.m_iOtherFontSize); 
					string tempname = m_pFun.MyFloatToStr00(fh * note_startcv,1,m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteTDot);
					// Labels the last value at its height: with maxh0 3, last value 8 and load
					// scale 10, Y0 = top + 50 - half a font height.
					Y0 = (int)(m_MapParameters.iInnerTop + (note_startcv - maxh0)
						* m_MapParameters.fDrawingScaleT - m_MapParameters.iNoteFontHeight/2);
					if ( ToCanvas) 
						m_pFun.TextOutA(m_MapParameters.Canvas, m_MapParameters.iInnerRight + 3,Y0,tempname);
					else
						m_DXFR14Form.TextToDxf(m_MapParameters.iInnerRight + 3,m_MapParameters.iHeight-(Y0), 8, tempname);
				}
			}
            // In the mixed layout the first load is labeled at the top of the map and a load-count
            // caption below the bottom.
            if (!m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
			{
				string tempname = m_pFun.MyFloatToStr00(fh * maxh0,1,m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteTDot);
				Y0 = m_MapParameters.iInnerTop;
				if ( ToCanvas)
					m_pFun.TextOutA(m_MapParameters.Canvas, m_MapParameters.iInnerRight + 3,Y0,tempname);
				else
					m_DXFR14Form.TextToDxf(m_MapParameters.iInnerRight + 3,m_MapParameters.iHeight-Y0, 8, tempname);
				Y0 = m_MapParameters.iInnerBottom + m_MapParameters.iNoteFontHeight/2;
				if ( ToCanvas)
					m_pFun.TextOutA(m_MapParameters.Canvas, m_MapParameters.iInnerRight + 3,Y0,"(荷载数)");
				else
					m_DXFR14Form.TextToDxf(m_MapParameters.iInnerRight + 3,m_MapParameters.iHeight-Y0, 8, "(荷载数)");
			}
		}
		/// <summary>
		/// Draws each real line with the configured line type. The loop stops at the load line,
		/// which PreLoadsPointer always appends last.
		/// </summary>
		private void DrawingSettlementLine(bool ToCanvas)
		{
			for(TMassPointsData CurrentMassPoint = m_pTMassPointData.MNext;CurrentMassPoint != null;CurrentMassPoint=CurrentMassPoint.MNext)
			{
				if ( CurrentMassPoint.PointName == "荷载线" ) return;
				m_pFun.m_pen.Color = CurrentMassPoint.cl;
                m_pFun.DrawingSettlementPointDataLines(ToCanvas, (int)ST_PJSForm.LandSlideKind.settlement, m_MapParameters.LineMapCfg.ThisCfg.m_iSettlementLineType, CurrentMassPoint.cl, CurrentMassPoint.PNext, m_MapParameters);
			}
		}
		/// <summary>
		/// Draws point marks for each real line when enabled. With more than one line, iMarkType
		/// runs 0, 1, 2…; otherwise it stays -1.
		/// </summary>
		private void DrawingPointMarks(bool ToCanvas)
		{
			int iMarkType = -1;
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bPointMarks)
			{
				TMassPointsData CurrentMassPoint;
				for(CurrentMassPoint = m_pTMassPointData.MNext;CurrentMassPoint != null;CurrentMassPoint=CurrentMassPoint.MNext)
				{
					if ( CurrentMassPoint.PointName == "荷载线" ) break;
					m_pFun.m_pen.Color = CurrentMassPoint.cl;
					if ( m_iDrawMarkExamples > 1) iMarkType ++; 
					m_pFun.DrawingPointMarks(ToCanvas,(int)ST_PJSForm.LandSlideKind.settlement, CurrentMassPoint.MarkType,iMarkType,CurrentMassPoint.PointName,CurrentMassPoint.PNext,m_MapParameters);

				}
			}
		}
		/// <summary>
		/// Derives the inner map rectangle from the margins and the scales, and copies the scales
		/// back to the shared message for FromScaleSetSize. In the loads-only layout the top is
		/// lowered by the band: margin 50, load scale 10 and loads 0..5 give a top of 100.
		/// </summary>
		private void SetMapForm()
		{
			m_pFun.SetMapParameters(m_pCommonMessage,m_MapParameters);
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine && m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
				m_MapParameters.iMapInnerTop = (int)(m_pCommonMessage.fTopMargin + m_MapParameters.fDrawingScaleT*(m_MapParameters.iMaxT-m_MapParameters.iMinT));
			else
				m_MapParameters.iMapInnerTop = (int)m_pCommonMessage.fTopMargin;
			m_MapParameters.iMapInnerBottom  = (int)(m_MapParameters.iMapInnerTop + m_MapParameters.fDrawingScaleH * 
				(m_MapParameters.iMaxH-m_MapParameters.iMinH) + m_pCommonMessage.fMaxMapHeight);
			m_MapParameters.iMapInnerLeft = (int)m_pCommonMessage.fLeftMargin;
			m_MapParameters.iMapInnerRight = (int)(m_MapParameters.iMapInnerLeft + m_MapParameters.fDrawingScaleD * m_pCommonMessage.fMaxMapWidth);
			m_pCommonMessage.fMapScale = m_MapParameters.fDrawingScaleD;
			m_pCommonMessage.fHScale = m_MapParameters.fDrawingScaleH;
			m_pCommonMessage.fTScale = m_MapParameters.fDrawingScaleT;
			m_pFun.FromScaleSetSize(m_pCommonMessage);
		}
		/// <summary>
		/// Finds the H, speed and load ranges used for the grid. The sentinels ±999999 make the
		/// first real value replace them.
		/// </summary>
		private void GetMaxMinHandDays()
		{
			m_MapParameters.iMaxH = -999999;
			m_MapParameters.iMinH = 999999;
			m_MapParameters.iMaxT = -999999;
			m_MapParameters.iMinT = 999999;
			m_MapParameters.iMaxS = -999999;
			m_MapParameters.iMinS = 999999;
            // With the design line shown, the ranges start at the design values, so the grid
            // always includes them.
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bDegsinMap)//	监测线要比较监测线数据的最大值
			{
				m_MapParameters.iMaxH = m_MapParameters.fMaxSettlement; 
				m_MapParameters.iMinH = m_MapParameters.fMaxSettlement;
				m_MapParameters.iMaxS = (m_cCurrentBuilding.ThisData.MaxSettlementSpeed/144000.0)*m_MapParameters.fSpeedEcof;
				m_MapParameters.iMinS = m_MapParameters.iMaxS;
			}
			for(TMassPointsData pCDMPoint=m_pTMassPointData.MNext;pCDMPoint != null;pCDMPoint = pCDMPoint.MNext)
			{
				if ( pCDMPoint.PointName != "荷载线") 
					m_pFun.GetMaxMinHAndDays(pCDMPoint.PNext,m_MapParameters);
			}
			//	把测点的注记单位小数点与最大值相匹配.
			m_pFun.IntToGridMaxMinHTS(m_MapParameters,m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteHUnit);

			if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine)
			{
				// The load list is built on first use, negated for the loads-only band.
				if (m_MLoadsData.PNext == null)
					if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)	
						SetLoads(-1);
					else
						SetLoads(1);
                if (m_MapParameters.LineMapCfg.ThisCfg.m_bDegsinMap)	// 监测线要比较监测线数据的最大值
				{
					// With the design line, the building's layer count seeds the load range.
					m_MapParameters.iMaxT = m_cCurrentBuilding.ThisData.Layers; 
					m_MapParameters.iMinT = m_cCurrentBuilding.ThisData.Layers;
				}
				GetMaxMinT(m_MLoadsData.PNext,m_MapParameters);
			}
		}
		/// <summary>
		/// Builds the load-line records in m_MLoadsData.PNext, multiplying each load by fCof. In
		/// mean mode it averages over all points; otherwise it copies the loads of the line
		/// selected in comboBox1.
		/// </summary>
		private void SetLoads(double fCof)
		{
			int Days0=0;
			double fymd;
			TSettlementPointData pPointData=null,pNextPointData,pData;
			TMassPointsData CurrentMassPoint;
			if (m_MapParameters.LineMapCfg.ThisCfg.m_bMeanLoadsValue)
			{
				m_MLoadsData.drawname = false;
				m_MLoadsData.PNext = new TSettlementPointData();
				pData = m_MLoadsData.PNext;
				pData.Next = null;
				// For each building period, averages the loads of the points that have a record at
				// that time (within 0.5 in ymdhm). Loads 4 and 6 give 5, or -5 with fCof -1.
				// Periods with no matching record get no entry.
				for(TTimesDate TD =m_cCurrentBuilding.BuildingTimesDate.Next;TD != null;TD = TD.Next)
				{
					int mm= 0;
					fymd = 0;
					CurrentMassPoint = m_pTMassPointData.MNext;
					for(;CurrentMassPoint != null;CurrentMassPoint = CurrentMassPoint.MNext)
					{
						if (CurrentMassPoint.PointName != "荷载线") 
						{
							pPointData = CurrentMassPoint.PNext;
							pPointData = pPointData.Next;
							for(;pPointData != null;pPointData = pPointData.Next)
							{
								if ( m_pFun.TwoDoublesCmp(pPointData.ThisData.ymdhm,TD.ThisTD.ymdhm,0.5) == 0)
								{
									mm++;
									fymd = fymd +pPointData.ThisData.Loads;
									// Days comes from the last point that matched, since all
									// records at one date should share it.
									Days0 = pPointData.ThisData.Days;
									break;
								}
							}
						}
					}
					if (mm != 0) 
					{
						fymd = fymd / mm;
						pData.Next = new TSettlementPointData();
						pData = pData.Next;
						pData.Next = null;
						pData.ThisData.Year = TD.ThisTD.Year;
						pData.ThisData.Month = TD.ThisTD.Month;
						pData.ThisData.Day = TD.ThisTD.Day;
						pData.ThisData.cHour = TD.ThisTD.cHour;
						pData.ThisData.cMinute = TD.ThisTD.cMinute;
						pData.ThisData.ymdhm = TD.ThisTD.ymdhm;
						pData.ThisData.TimesN = TD.ThisTD.TimesN;
						pData.ThisData.Days = Days0;
						pData.ThisData.H = fCof * fymd;
						pData.ThisData.Loads = fCof * fymd;
					}
				}	// 所有点某一个日期的测值个数
			}
			else
			{
				pData = null;
				m_MLoadsData.drawname = false;
				CurrentMassPoint= m_pTMassPointData.MNext;
				// The last line whose name matches the combo text wins. The load line itself has
				// no records yet, so selecting it returns with no list built.
				for(;CurrentMassPoint != null;CurrentMassPoint = CurrentMassPoint.MNext)
					if ( CurrentMassPoint.PointName == comboBox1.Text ) pData = CurrentMassPoint.PNext;

				if ( pData == null ) return;
				// The head node copies only the date fields of the source head; each later record
				// carries H = Loads = fCof*Loads.
				m_MLoadsData.PNext = new TSettlementPointData();
				pNextPointData = m_MLoadsData.PNext;
				pNextPointData.Next = null;
				pNextPointData.ThisData.Year = pData.ThisData.Year;
				pNextPointData.ThisData.Month = pData.ThisData.Month;
				pNextPointData.ThisData.Day = pData.ThisData.Day;
				pNextPointData.ThisData.cHour = pData.ThisData.cHour;
				pNextPointData.ThisData.cMinute = pData.ThisData.cMinute;
				pNextPointData.ThisData.Days = pData.ThisData.Days;
				pNextPointData.ThisData.ymdhm = pData.ThisData.ymdhm;
				pNextPointData.ThisData.TimesN = pData.ThisData.TimesN;
				pData = pData.Next;
				for(;pData != null;pData = pData.Next)
				{
					pNextPointData.Next = new TSettlementPointData();
					pNextPointData = pNextPointData.Next;
					pNextPointData.Next = null;
					pNextPointData.ThisData.Year = pData.ThisData.Year;
					pNextPointData.ThisData.Month = pData.ThisData.Month;
					pNextPointData.ThisData.Day = pData.ThisData.Day;
					pNextPointData.ThisData.cHour = pData.ThisData.cHour;
					pNextPointData.ThisData.cMinute = pData.ThisData.cMinute;
					pNextPointData.ThisData.Days = pData.ThisData.Days;
					pNextPointData.ThisData.H = fCof * pData.ThisData.Loads;
					pNextPointData.ThisData.Loads = fCof * pData.ThisData.Loads;
					pNextPointData.ThisData.ymdhm = pData.ThisData.ymdhm;
					pNextPointData.ThisData.TimesN = pData.ThisData.TimesN;
				}
			}
			m_MLoadsData.drawname = true;
		}
		/// <summary>
		/// Widens the load range in MapPs to cover the loads in the date range, rounded outward to
		/// multiples of m_iMapNoteTIntever. It starts from the range already set, either the
		/// sentinels or the layer count.
		/// </summary>
		private void GetMaxMinT(TSettlementPointData pPointData, TMapParameters MapPs)
		{
			double ftemp;
			bool ismax,ismin;
			double fymd,toymd,maxt,mint;
			if ( m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
				ftemp = -1;
			else
				ftemp = 1;

			maxt = MapPs.iMaxT;
			mint = MapPs.iMinT;
			ismin = ismax = false;

			// Without a start value the range falls back to 0..layer count.
			if (!m_pFun.GetTheStartH0(pPointData,MapPs) )
			{
				maxt = m_cCurrentBuilding.ThisData.Layers;
				mint = 0;
				ismax = true;
				ismin = true;
			}
			else
			{
				pPointData = m_pFun.GetFirstPoint(pPointData,MapPs.TimesDate.Next,MapPs);
				fymd = m_pFun.GetymdhmDouble(MapPs.iFromDay);
				toymd = m_pFun.GetymdhmDouble(MapPs.iToDay);

				for(;pPointData != null;pPointData = pPointData.Next)
				{
					if ( m_pFun.TwoDoublesCmp(pPointData.ThisData.ymdhm,fymd,0.5) >= 0 &&
						m_pFun.TwoDoublesCmp(pPointData.ThisData.ymdhm,toymd,0.5) <= 0)
					{
						if ( ftemp * pPointData.ThisData.Loads > maxt)
						{
							maxt = ftemp * pPointData.ThisData.Loads;
							ismax = true;
						}
						if ( ftemp * pPointData.ThisData.Loads < mint)
						{
							mint = ftemp * pPointData.ThisData.Loads;
							ismin = true;
						}		
					}
				}
			}
			int iLocation;
			// Rounding outward with interval 5: max 12 gives 15, max -3 gives 0, min -3 gives -5,
			// min 7 gives 5.
			if ( ismax) 
			{
                iLocation = (int)(Math.Abs(maxt) / MapPs.LineMapCfg.ThisCfg.m_iMapNoteTIntever);
				if ( Math.Abs(maxt) < 0.0001 ) 
					MapPs.iMaxT = 0;
				else if ( maxt>0 ) 
					MapPs.iMaxT = (iLocation + 1) * MapPs.LineMapCfg.ThisCfg.m_iMapNoteTIntever;
				else 
					MapPs.iMaxT = -iLocation * MapPs.LineMapCfg.ThisCfg.m_iMapNoteTIntever;
			}

			if ( ismin) 
			{
                iLocation = (int)(Math.Abs(mint) / MapPs.LineMapCfg.ThisCfg.m_iMapNoteTIntever);
				if ( Math.Abs(mint) < 0.0001 ) 
					MapPs.iMinT = 0;
				else if ( mint > 0 ) 
					MapPs.iMinT = iLocation * MapPs.LineMapCfg.ThisCfg.m_iMapNoteTIntever;
				else MapPs.iMinT = -(iLocation + 1) * MapPs.LineMapCfg.ThisCfg.m_iMapNoteTIntever;
			}
			// A range that collapses to zero width is widened to one interval from 0.
			if ( ismin || ismax)
				if ( Math.Abs(MapPs.iMaxT - MapPs.iMinT ) < 0.00001) 
				{
					MapPs.iMaxT = MapPs.LineMapCfg.ThisCfg.m_iMapNoteTIntever;
					MapPs.iMinT = 0;
				}
		}
		/// <summary>
		/// Computes the settlement and speed notes of each real line. The summary notes keep the
		/// largest absolute value of each kind, with ties going to later lines, and are written
		/// back only if some line produced one (iTimes != 0).
		/// </summary>
		private void CalCulateSettlementNotesMassCJ()
		{
			TMassPointsData pMPoints;
       
			TMapNotes MaxSNotes = new TMapNotes();
			TMapNotes MaxS_1MapNotes = new TMapNotes();
			TMapNotes MaxHMapNotes = new TMapNotes();
			TMapNotes MaxH_1MapNotes = new TMapNotes();
			m_pFun.SetAMapNotes(MaxSNotes,0,0," ",null,0);
			m_pFun.SetAMapNotes(MaxS_1MapNotes,0,0," ",null,0);
			m_pFun.SetAMapNotes(MaxHMapNotes,0,0," ",null,0);
			m_pFun.SetAMapNotes(MaxH_1MapNotes,0,0," ",null,0);
			m_pFun.ResetSettlementNotes(m_MapParameters);
			pMPoints = m_pTMassPointData.MNext;

			for(;pMPoints != null;pMPoints = pMPoints.MNext)
			{
				if ( pMPoints.PointName != "荷载线")
				{
					// Every real line gets drawname set here, including single-line charts whose
					// loaders cleared it, so their names can be drawn.
					pMPoints.drawname = true;
                    if (m_pFun.CalCulateSettlementNotesCJ(pMPoints.PNext, m_MapParameters, pMPoints.PointName))
					{
						if ( Math.Abs(m_MapParameters.TMap_H.fValue) >= Math.Abs(MaxHMapNotes.fValue))
							m_pFun.SetAMapNotes(MaxHMapNotes,m_MapParameters.TMap_H);
						if ( Math.Abs(m_MapParameters.TMap_LastTimesH.fValue) >= Math.Abs(MaxH_1MapNotes.fValue))
							m_pFun.SetAMapNotes(MaxH_1MapNotes,m_MapParameters.TMap_LastTimesH);
						if ( Math.Abs(m_MapParameters.TMap_HSpeed.fValue) >= Math.Abs(MaxSNotes.fValue))
							m_pFun.SetAMapNotes(MaxSNotes,m_MapParameters.TMap_HSpeed);
						if ( Math.Abs(m_MapParameters.TMap_LastTimesHSpeed.fValue) >= Math.Abs(MaxS_1MapNotes.fValue))
							m_pFun.SetAMapNotes(MaxS_1MapNotes,m_MapParameters.TMap_LastTimesHSpeed);
					}
				}
			}
			if (MaxHMapNotes.iTimes != 0)
				m_pFun.SetAMapNotes(m_MapParameters.TMap_H,MaxHMapNotes);


			if (MaxH_1MapNotes.iTimes != 0)
				m_pFun.SetAMapNotes(m_MapParameters.TMap_LastTimesH,MaxH_1MapNotes);

			if (MaxSNotes.iTimes != 0)
				m_pFun.SetAMapNotes(m_MapParameters.TMap_HSpeed,MaxSNotes);


			if (MaxS_1MapNotes.iTimes != 0)
				m_pFun.SetAMapNotes(m_MapParameters.TMap_LastTimesHSpeed,MaxS_1MapNotes);
		}
		/// <summary>
		/// Computes the day numbers of each line's records from the chart parameters; the load line
		/// is last, so the loop ends there.
		/// </summary>
		private void CalCulateDays()
		{
            for (TMassPointsData pMPoints = m_pTMassPointData.MNext; pMPoints != null; pMPoints = pMPoints.MNext)
			{
				if ( pMPoints.PointName == "荷载线") return;
				m_pFun.CalCulateDays(pMPoints.PNext,m_MapParameters);
			}
		}
		/// <summary>
		/// Copies the building's periods and settings into the map parameters, and picks the chart
		/// configuration for this map type from the system configuration.
		/// </summary>
		private void SetMapCfgs()
		{
			m_MapParameters.TimesDate = m_cCurrentBuilding.BuildingTimesDate;
			m_MapParameters.LineMapCfg = m_pFun.GetALineMapCfg(m_pSysconfig,(int)Building.BuildingKind.Settlement, m_iMapType);
			m_MapParameters.iDaysOfPerTime = m_cCurrentBuilding.ThisData.DaysOfPerTime;
			m_MapParameters.cUnitDaysOfPerTime = m_cCurrentBuilding.ThisData.cUnitDaysOfPerTime;
			m_MapParameters.iMeasureTimes = m_cCurrentBuilding.ThisData.MeasureTimes;
			m_MapParameters.fMaxSettlement = m_cCurrentBuilding.ThisData.MaxSettlement;
			m_MapParameters.cPartLineNotes = m_pFun.FromBytesToString(m_cCurrentBuilding.ThisData.PartLineNotes);
		}
		/// <summary>
		/// Appends the load-line node at the tail of the list and adds it to the line selector so
		/// its color can be changed. The list must already hold at least one line, and the node's
		/// records are built later by SetLoads.
		/// </summary>
		private void PreLoadsPointer()
		{
			TMassPointsData CurrentMassPoint;
			CurrentMassPoint = m_pTMassPointData.MNext;
			for(;CurrentMassPoint.MNext != null;CurrentMassPoint = CurrentMassPoint.MNext)
			{
			}
			CurrentMassPoint.MNext = new TMassPointsData();
			CurrentMassPoint = CurrentMassPoint.MNext;
			CurrentMassPoint.PNext = null;
			CurrentMassPoint.MNext = null;
			CurrentMassPoint.PointName = "荷载线";
			CurrentMassPoint.drawname = true;
			CurrentMassPoint.Fromdays= CurrentMassPoint.Todays = 0;
			CurrentMassPoint.cl = m_MapParameters.LineMapCfg.ThisCfg.m_cLoadsLineColor;
			m_MLoadsData = CurrentMassPoint;
			comboBox1.Items.Add("荷载线");
		}
		/// <summary>
		/// Loads every active point under the building's tree node into the line list, with palette
		/// colors and mark types, then removes lines without records and fills the line selector.
		/// Returns false, after closing the form, when no line remains.
		/// </summary>
		private bool LoadPointFile()
		{
            int Number, tNumber,i;
			TreeNode _CTNode=m_cTCBNode;
			SettlementPoints CurrentPoint;
			TSettlementPointData pPointData;
			TMassPointsData pMassPoint,pMassPre;
			PointsDataDetail PointsDataDetail=new PointsDataDetail();
			m_pTMassPointData = new TMassPointsData();
			pMassPoint = m_pTMassPointData;
			pMassPoint.PNext = null;
			pMassPoint.MNext = null;
			tNumber = Number=0;
			// Colors start at the palette slot of the configured settlement color, or slot 0 if it
			// is not among the 20, and cycle through the palette.
			for(i = 0;i<20;i++)
			{
				if ( m_pFun.m_fColors[i] == m_MapParameters.LineMapCfg.ThisCfg.m_cSettlementLineColor)
					break;
			}
			if ( i == 20) i = 0;
			_CTNode = m_cTCBNode;
			_CTNode = _CTNode.FirstNode;
			for(;_CTNode != null;_CTNode = _CTNode.NextNode)
			{	
				CurrentPoint = (SettlementPoints)_CTNode.Tag;
				if ( CurrentPoint.ThisData.Checked == (int)SettlementPoints.SettlementPointsKind.DisableCommonPoint)
				{	
					
					pMassPoint.MNext = new TMassPointsData();
					pMassPoint = pMassPoint.MNext;
					pMassPoint.PNext = null;
					pMassPoint.MNext = null;
					pMassPoint.PointName = m_pFun.FromBytesToString(CurrentPoint.ThisData.PointsName1);
					pMassPoint.drawname = true;
					// Mark types cycle 0..20 in load order.
					pMassPoint.MarkType = tNumber ;
					tNumber ++;
					tNumber =tNumber % 21;
					pMassPoint.Fromdays = pMassPoint.Todays = 0;
					pMassPoint.cl = m_pFun.m_fColors[i];
					i ++;
					i = i % 20;
					pMassPoint.PNext = new TSettlementPointData();
					pPointData = pMassPoint.PNext;
					pPointData.Next = null;

					PointsDataDetail.Next = null;
					// The stored records are converted into a temporary detail list, copied into
					// the chart's record chain, and the detail list is then released.
					PointsDataDetail = m_pFun.GetPointsDataDetail(CurrentPoint.PNext,m_cCurrentBuilding.BuildingTimesDate);  //	把存储结构转成链结构表
					pPointData.Next = m_pFun.FromDataDetailToTSettlementPointData(PointsDataDetail.Next,(int)SettlementPoints.SettlementPointsKind.NormalPoint);
					PointsDataDetail.Next = m_pFun.DeleteDataDetail(PointsDataDetail.Next);
				}
			}
			if (m_cCurrentBuilding.ThisData.BuildingID < 10 )
				ViewDataFile1.Text = "查看:"+ m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuilding.ThisData.BuildingName)+" 沉降过程线组合图原始绘图数据";
			else
				ViewDataFile1.Text = "查看:"+ m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuilding.ThisData.BuildingName)+"-"
					+ m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuildingLayer.ThisData.BuildingName)+" 沉降过程线组合图原始绘图数据";
				m_cDataFileName = m_pFun.GetFullName(m_pCommonMessage.CurrentProject,m_pCommonMessage.CurrentBuilding,m_cTCB,false);
				m_cDataFileName = m_cDataFileName  + "-沉降过程组合图-绘图数据";
			// Prunes lines whose record list is missing or holds only the head. After a removal
			// the same predecessor is checked again, which tNumber = 1 signals.
			for(pMassPoint = m_pTMassPointData;pMassPoint != null;)
			{
				tNumber =0;
				if ( pMassPoint.MNext != null )
				{
					pMassPre = pMassPoint.MNext;
					pPointData = pMassPre.PNext;
					if ( pPointData == null) 
					{
						pMassPoint.MNext = pMassPre.MNext;
						tNumber =1;
					}
					else if ( pPointData.Next == null)
					{
						pMassPoint.MNext = pMassPre.MNext;
						tNumber =1;
					}
				}
				if ( tNumber  == 0 ) pMassPoint = pMassPoint.MNext;
			}
			if ( m_pTMassPointData.MNext == null ) 
			{
				Close();
				return false;
			}
			comboBox1.Items.Clear();
			m_iDrawMarkExamples= 0;
			pMassPoint = m_pTMassPointData.MNext;
			for(;pMassPoint != null;pMassPoint = pMassPoint.MNext)
			{
				// Counted before the load line is appended, so only real lines count.
				m_iDrawMarkExamples++;
				comboBox1.Items.Add(pMassPoint.PointName);

			}
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine) PreLoadsPointer();
			comboBox1.SelectedIndex = 0;
			// The swatch shows the color of the line selected first.
			panel2.BackColor = m_pTMassPointData.MNext.cl;
			return true;
		}
		/// <summary>
		/// Builds a single-line list from m_cCurrentPoint. Returns false if that point is unset,
		/// and closes the form when it has no records.
		/// </summary>
		private bool LoadPointData()
		{
			TSettlementPointData pPointData;
			PointsDataDetail PointsDataDetail=null;
			comboBox1.Items.Clear();
			m_pTMassPointData = new TMassPointsData();
			TMassPointsData pMassPoint = m_pTMassPointData;
			pMassPoint.PNext = null;
			pMassPoint.MNext = null;
			if (m_cCurrentPoint == null) 
				return false;
			pMassPoint.MNext = new TMassPointsData();
			pMassPoint = pMassPoint.MNext;
			pMassPoint.PNext = null;
			pMassPoint.MNext = null;
			pMassPoint.PointName = m_pFun.FromBytesToString(m_cCurrentPoint.ThisData.PointsName1);
			// Name drawing is cleared here; CalCulateSettlementNotesMassCJ turns it back on before
			// drawing.
			pMassPoint.drawname = false;
			pMassPoint.MarkType = 0;
			pMassPoint.Fromdays = pMassPoint.Todays = 0;
			pMassPoint.cl = m_MapParameters.LineMapCfg.ThisCfg.m_cSettlementLineColor;
			pMassPoint.PNext = new TSettlementPointData();
			pPointData = pMassPoint.PNext;
			pPointData.Next = null;

			PointsDataDetail = m_pFun.GetPointsDataDetail(m_cCurrentPoint.PNext,m_cCurrentBuilding.BuildingTimesDate);
			pPointData.Next = m_pFun.FromDataDetailToTSettlementPointData(PointsDataDetail.Next,2);
			PointsDataDetail.Next  = m_pFun.DeleteDataDetail(PointsDataDetail.Next);
			if (pPointData.Next == null) 
			{
				Close();
				return false;
			}
			comboBox1.Items.Add(m_pFun.FromBytesToString(m_cCurrentPoint.ThisData.PointsName1));
			// Zero keeps the mark example index at -1 for a single line.
			m_iDrawMarkExamples= 0;
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine) PreLoadsPointer();
			ViewDataFile1.Text = "查看:沉降点"+ m_pFun.FromBytesToString(m_cCurrentPoint.ThisData.PointsName1)+" 沉降速度线原始绘图数据";
			m_cDataFileName = m_pFun.GetFullName(m_pCommonMessage.CurrentProject,m_pCommonMessage.CurrentBuilding,m_cTCB,false);
			m_cDataFileName = m_cDataFileName + "-"+ m_pFun.FromBytesToString(m_cCurrentPoint.ThisData.PointsName1)+"-沉降速度线-绘图数据";
			comboBox1.SelectedIndex = 0;
			return true;
		}
		/// <summary>
		/// Builds a single line holding the building's mean settlement data, and keeps the
		/// calculation log in ShowInsertPForm so button1 can show it.
		/// </summary>
		private bool GetOneBuildingsMean()
		{
			TSettlementPointData pPointData;
			comboBox1.Items.Clear();
			m_pTMassPointData = new TMassPointsData();
			TMassPointsData pMassPoint = m_pTMassPointData;
			pMassPoint.PNext = null;
			pMassPoint.MNext = null;
			pMassPoint.MNext = new TMassPointsData();
			pMassPoint = pMassPoint.MNext;
			pMassPoint.PNext = null;
			pMassPoint.MNext = null;
			pMassPoint.PointName = m_pFun.FromBytesToString(m_cCurrentBuilding.ThisData.BuildingName);
			pMassPoint.drawname = false;
			pMassPoint.MarkType = 0;
			pMassPoint.Fromdays = pMassPoint.Todays = 0;
			pMassPoint.cl = m_MapParameters.LineMapCfg.ThisCfg.m_cSettlementLineColor;
			pMassPoint.PNext = new TSettlementPointData();
			pPointData = pMassPoint.PNext;
			pPointData.Next = null;

			if ( ShowInsertPForm != null) 
			{
				ShowInsertPForm.Dispose();
			}
			ShowInsertPForm = new TInformationForm();
            // The mean start type is forced to Min in the configuration before each calculation.
            m_MapParameters.LineMapCfg.ThisCfg.m_iMeanType = (int)ST_MapLineCfg.AverageStartType.Min;
			pPointData.Next = m_pFun.GetOneSectionMeanData(m_cCurrentBuilding, m_MapParameters.LineMapCfg.ThisCfg.m_iMeanType, m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime,false,2, 0,ShowInsertPForm.richTextBox1,true);
			// The second-to-last log line becomes the button caption, so the log must hold at
			// least two lines.
			button1.Text = ShowInsertPForm.richTextBox1.Lines[ShowInsertPForm.richTextBox1.Lines.Length-2];
			if ( pPointData.Next != null)
			{
				button1.Visible = true;
				// The first mean record becomes day 0.
				pPointData.Next.ThisData.Days = 0;
			}
			if (pPointData.Next == null) 
			{
				Close();
				return false;
			}
			if (m_cCurrentBuilding.ThisData.BuildingID < 10 )
                ViewDataFile1.Text = "查看:" + m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuilding.ThisData.BuildingName) + " 平均沉降速度线原始绘图数据";
			else
                ViewDataFile1.Text = "查看:" + m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuilding.ThisData.BuildingName) + "-"
					+ m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuildingLayer.ThisData.BuildingName) + " 平均沉降速度线原始绘图数据";
			m_cDataFileName = m_pFun.GetFullName(m_pCommonMessage.CurrentProject,m_pCommonMessage.CurrentBuilding,m_cTCB,false);
			m_cDataFileName = m_cDataFileName + "-平均沉降速度线-绘图数据";

			comboBox1.Items.Add(m_pFun.FromBytesToString(m_cCurrentBuilding.ThisData.BuildingName));
			m_iDrawMarkExamples= 0;
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine) PreLoadsPointer();
			comboBox1.SelectedIndex = 0;
			return true;
		}
		/// <summary>
		/// With ikey 0, saves each real record's H in Buffer and puts Speed*fSpeedEcof in its
		/// place; with any other value, restores H from Buffer. Calls must come in pairs, or H and
		/// Buffer get out of step.
		/// </summary>
		private void SwpBuffer(int ikey)
		{
			TMassPointsData CurrentMassPoint;
			TSettlementPointData pPointData;
			CurrentMassPoint = m_pTMassPointData.MNext;
			for(;CurrentMassPoint != null;CurrentMassPoint = CurrentMassPoint.MNext)
			{
				if ( CurrentMassPoint.PointName != "荷载线")
				{
					pPointData = CurrentMassPoint.PNext.Next;
					for(;pPointData != null;pPointData = pPointData.Next)
					{
						if ( ikey ==0 )
						{
							pPointData.ThisData.Buffer = pPointData.ThisData.H;
							pPointData.ThisData.H = pPointData.ThisData.Speed * m_MapParameters.fSpeedEcof;
						}
						else
							pPointData.ThisData.H = pPointData.ThisData.Buffer;
					}
				}
			}
			// Speed notes have no base value, so the base of every note record is zeroed after the
			// swap.
			if (ikey==0)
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
				m_MapParameters.TMap_MaxHTitl.fh0 = 0;
				m_MapParameters.TMap_MaxTimeHTitl.fh0 = 0;
				m_MapParameters.TMap_LastTimesHTitl.fh0 = 0;
			}
		}
		/// <summary>
		/// Refills the calculation start (comboBox6), from (comboBox3) and to (comboBox4) selectors
		/// from the building's periods and picks the default selections. Reload stays false
		/// meanwhile so comboBox6's handler does nothing.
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
			TSettlementPointData pPointData;
			TMassPointsData pMPoint;
			// iMin0 becomes the earliest period in which any line has a first record, and is at
			// most the number of periods.
			int iMin0 = comboBox6.Items.Count;
			pMPoint = m_pTMassPointData.MNext;
			for(;pMPoint != null;pMPoint = pMPoint.MNext)
			{
				pPointData = pMPoint.PNext;
				if (pMPoint.PointName != "荷载线") 
					if ( pPointData.Next != null )
						if (pPointData.Next.ThisData.TimesN < iMin0) iMin0 = pPointData.Next.ThisData.TimesN ;
			}
                // The configured start is used only when it lies between iMin0 and the period
                // count: with 10 periods, iMin0 3 and configured start 1, index 2 (period 3) is
                // chosen.
                if (m_MapParameters.LineMapCfg.ThisCfg.m_bDegsinMap) comboBox6.SelectedIndex = iMin0 - 1;
				else if (m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime > comboBox6.Items.Count) comboBox6.SelectedIndex = iMin0 - 1;
				else if ( m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime < iMin0 ) comboBox6.SelectedIndex = iMin0 - 1;
                else comboBox6.SelectedIndex = m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime - 1;

			// Drawing runs from the start period to the last period. These assignments raise the
			// comboBox3 and comboBox4 handlers, which Reload does not guard.
			comboBox3.SelectedIndex = comboBox6.SelectedIndex;
			comboBox4.SelectedIndex = comboBox6.Items.Count -1;
			comboBox4.Enabled = true;
            comboBox6.Enabled = !m_MapParameters.LineMapCfg.ThisCfg.m_bDegsinMap;
			comboBox3.Enabled = true;
			// Period numbers are 1-based, one more than the combo indexes.
			m_MapParameters.iStartHTimes = comboBox6.SelectedIndex + 1;
			m_MapParameters.iFromTimes = comboBox3.SelectedIndex + 1;
			m_MapParameters.iToTimes = comboBox4.SelectedIndex + 1;
			Reload = true;
		}
		/// <summary>
		/// Zooms around the cursor position.
		/// </summary>
		private void pictureBox1_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			MouseDownAndDrag(2, 0, e.Delta, e.X, e.Y);
		}
		/// <summary>
		/// Mode 1 pans: dragging right by 10 pixels lowers m_iDx by 10, which moves the map 10
		/// pixels right. Mode 2 zooms by the wheel delta and keeps the data point under the cursor
		/// in place.
		/// </summary>
		private void MouseDownAndDrag(int iMZ, int dx, int dy, int mousex, int mousey)
		{
			double fCW,fCW0,fkey,cLength,cHigh;
			switch(iMZ)
			{
				case 1:
					m_iDx -= dx;
					m_iDy -= dy;
					pictureBox1.Invalidate();
					break;
				case 2:
					cHigh = 0;
                    if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine && m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
						cHigh = (m_MapParameters.iMaxT - m_MapParameters.iMinT) * m_MapParameters.fDrawingScaleT;
					// Data coordinates under the cursor, measured from the current inner origin
					// (and the load band, if any).
					fCW = (mousex - m_MapParameters.iInnerLeft) / m_MapParameters.fDrawingScaleD;
					fCW0 = (mousey - m_MapParameters.iInnerTop + cHigh) / m_MapParameters.fDrawingScaleH;
					// Past the size limits the direction is forced: oversized maps can only shrink
					// and undersized maps only grow.
					if ( m_pCommonMessage.iMapWidth > m_pFun.m_iMaxMapSize || m_pCommonMessage.iMapHeight > m_pFun.m_iMaxMapSize)
					{
						dy = Math.Abs(dy);
					}
					else if ( m_pCommonMessage.iMapWidth < m_pFun.m_iMinMapSize || m_pCommonMessage.iMapHeight < m_pFun.m_iMinMapSize)
					{
						dy = -Math.Abs(dy);
					}
					fkey = m_MapParameters.fDrawingScaleD;
					// A delta of 120 multiplies the day scale by 0.76 and -120 by 1.24, with the
					// minimum scale as a floor.
					m_MapParameters.fDrawingScaleD = m_MapParameters.fDrawingScaleD - dy / 500.0 * m_MapParameters.fDrawingScaleD;
					if (m_MapParameters.fDrawingScaleD  < m_pFun.m_fMinMapScale) 
						m_MapParameters.fDrawingScaleD = m_pFun.m_fMinMapScale;

					fkey = m_MapParameters.fDrawingScaleD / fkey ;
					// The value and load scales follow the same ratio, so the chart keeps its
					// aspect.
					m_MapParameters.fDrawingScaleH = m_MapParameters.fDrawingScaleH * fkey;
                    if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine) m_MapParameters.fDrawingScaleT = m_MapParameters.fDrawingScaleT * fkey;
					cLength = m_MapParameters.iInnerLeft + fCW * m_MapParameters.fDrawingScaleD;
					cHigh = m_MapParameters.iInnerTop - cHigh + fCW0 * m_MapParameters.fDrawingScaleH;
					// Moves the pan offsets by the pixel shift of the point under the cursor, so
					// that point lands back under the cursor after the repaint.
					m_iDx += (int)cLength - mousex;
					m_iDy += (int)cHigh - mousey;
					pictureBox1.Invalidate();
					break;
			}
		}
		private void pictureBox1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}
		/// <summary>
		/// A full repaint after a left drag replaces the XOR feedback with the final drawing.
		/// </summary>
		private void pictureBox1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left) pictureBox1.Invalidate();
		}
		/// <summary>
		/// A left drag with no label caught pans the chart. Otherwise the move hit-tests name
		/// labels or drags the caught one, drawing XOR feedback.
		/// </summary>
		private void pictureBox1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Focus lets the picture box receive wheel messages.
			if (!pictureBox1.Focused) pictureBox1.Focus();
			if (e.Button == MouseButtons.Left && !m_bCatchedName)
			{
				// Moves of less than 2 pixels are ignored.
				if ( Math.Abs(e.X - m_iMouseX)< 2 && Math.Abs(e.Y - m_iMouseY) < 2) return;
				MouseDownAndDrag(1, e.X - m_iMouseX, e.Y - m_iMouseY, e.X, e.Y);
				m_iMouseX = e.X;
				m_iMouseY = e.Y;
			}
			else
			{
				m_iMouseX = e.X;
				m_iMouseY = e.Y;
				if ( this.DrawingNames.Checked)
				{
					// Label positions are computed from H, so the speed charts swap speeds in
					// around the label work and restore them afterwards.
					if ( m_iMapType != (int)ST_PJSForm.MapLineKind.MEA ) SwpBuffer(0);
					if (e.Button == MouseButtons.Left && m_bCatchedName)
						MoveingCatchSetSettlemenPointNames(e.X,e.Y);
					else
						m_bCatchedName = CatchSetSettlemenPointNames(e.X,e.Y);
					DrawingSetSettlemenPointNamesTextRect();
					if ( m_iMapType != (int)ST_PJSForm.MapLineKind.MEA )SwpBuffer(1);
				}
			}
		}


		/// <summary>
		/// Erases the previous leader and frame by drawing them again in reversible (XOR) mode,
		/// then draws the new ones for the caught label. With no label caught it marks the frame as
		/// gone.
		/// </summary>
		private void DrawingSetSettlemenPointNamesTextRect()
		{

			int X0, Y0, X1, Y1, iDay0, courseseetsidelen,courseseetsider,courseseed;
			// The feedback frame is a fixed 40x12 box at the screen position of the label.
			Size fSize=new Size(40,12); 
			double sceetslongth,fh0;
			TSettlementPointData pPointData;
			bool bstarted;
			//	删除以前绘制的
			if ( m_iTextLeft != m_iTextRight)
			{
				RV_MoveTo(m_iFromx, m_iFromy);
				RV_LineTo(m_iTox, m_iToy);
				RV_MoveTo(m_iTextLeft, m_iTextTop);
				Rectangle m_Rectangle = new Rectangle(m_p1, fSize);
				ControlPaint.DrawReversibleFrame(m_Rectangle, Color.Red, FrameStyle.Thick);
			}
			//	添加新的
			if ( m_bCatchedName)  
			{
				pPointData = m_pMCurrentPoint.PNext;
				bstarted = m_pFun.GetTheStartH0(pPointData,m_MapParameters);
				pPointData = m_pFun.GetFirstPoint(pPointData,m_MapParameters.TimesDate.Next,m_MapParameters);
				if ( bstarted && pPointData != null)
				{
					iDay0 = m_MapParameters.iDay0;
					if ( m_pMCurrentPoint.PointName == "荷载线" ) 
					{
						sceetslongth = m_MapParameters.fDrawingScaleT;
                        if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
							fh0 = -m_MapParameters.iMinT;
						else
							fh0 = pPointData.ThisData.H;
					}
					else
					{
						sceetslongth = m_MapParameters.fDrawingScaleH;
						fh0 = m_MapParameters.fh0 + m_MapParameters.iMinH;
					}
					X0 = (int)(m_MapParameters.iInnerLeft+(m_pMCurrentPoint.Fromdays - iDay0) * m_MapParameters.fDrawingScaleD);
					Y0 = (int)(m_MapParameters.iInnerTop + (m_pMCurrentPoint.FromV-fh0) * sceetslongth);
					X1 = (int)(m_MapParameters.iInnerLeft + (m_pMCurrentPoint.Todays - iDay0) * m_MapParameters.fDrawingScaleD);
					Y1 = (int)(m_MapParameters.iInnerTop + (m_pMCurrentPoint.ToV-fh0) * sceetslongth);

					// The label box is 30 pixels wide and 10 high, and is moved left and up the
					// same way the name text is.
					courseseed=30;
					courseseetsidelen=10;
					if ( X0 > X1)
						courseseetsider = courseseed;
					else
						courseseetsider = 0;
					if ( Y1 < Y0) 
						sceetslongth = courseseetsidelen;
					else
						sceetslongth = 0;
					m_iTextLeft = (int)(X1- courseseetsider);
					m_iTextRight = (int)(X1 - courseseetsider + courseseed);
					m_iTextTop = (int)(Y1 - sceetslongth);
					m_iTextBottom = (int)(Y1 - sceetslongth+courseseetsidelen);
					m_iFromx = X0;
					m_iFromy = Y0;
					m_iTox = X1;
					m_iToy = Y1;
					RV_MoveTo(m_iFromx, m_iFromy);
					RV_LineTo(m_iTox, m_iToy);
					RV_MoveTo(m_iTextLeft, m_iTextTop);
					Rectangle m_Rectangle = new Rectangle(m_p1, fSize);
					ControlPaint.DrawReversibleFrame(m_Rectangle, Color.Red, FrameStyle.Thick);	
				}
			}
			else
			{
				m_iTextLeft = m_iTextRight;
			}
		}
		/// <summary>
		/// Returns true and stores the line in m_pMCurrentPoint for the first drawn line whose
		/// label box strictly contains the mouse. It anchors unplaced leaders the same way the
		/// drawing does.
		/// </summary>
		private bool CatchSetSettlemenPointNames(int mx, int my)
		{
			int X0, Y0, X1, Y1, iDay0, courseseetsidelen,courseseetsider,courseseed;
			double sceetslongth,fh0;
			TSettlementPointData pPointData;
			bool bstarted;
			for(TMassPointsData p =m_pTMassPointData.MNext;p != null;p = p.MNext)
			{
				if (p.drawname)
				{
					if ( p.Fromdays == p.Todays && p.Fromdays  ==0) 
					{
						pPointData = p.PNext;
						pPointData = pPointData.Next;
						for(;pPointData.Next != null;pPointData = pPointData.Next)
						{
							if ( m_pFun.TwoDoublesCmp(pPointData.ThisData.ymdhm,m_pFun.GetymdhmDouble(m_MapParameters.iToDay),0.5) >=0 )
								break;
						}
						p.Todays = p.Fromdays = pPointData.ThisData.Days;
						p.ToV = p.FromV = pPointData.ThisData.H;
					}
					pPointData = p.PNext;
					bstarted = m_pFun.GetTheStartH0(pPointData,m_MapParameters);
					pPointData = m_pFun.GetFirstPoint(pPointData,m_MapParameters.TimesDate.Next,m_MapParameters);
					if ( bstarted && pPointData != null)
					{
						iDay0 = m_MapParameters.iDay0;
						if ( p.PointName == "荷载线" ) 
						{
							sceetslongth = m_MapParameters.fDrawingScaleT;
                            if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
								fh0 = -m_MapParameters.iMinT;
							else
								fh0 = pPointData.ThisData.H;
						}
						else
						{
							sceetslongth =m_MapParameters.fDrawingScaleH;
							fh0 = m_MapParameters.fh0 + m_MapParameters.iMinH;
						}
						X0 = (int)(m_MapParameters.iInnerLeft+(p.Fromdays - iDay0) * m_MapParameters.fDrawingScaleD);
						Y0 = (int)(m_MapParameters.iInnerTop + (p.FromV-fh0) * sceetslongth);
						X1 = (int)(m_MapParameters.iInnerLeft + (p.Todays - iDay0) * m_MapParameters.fDrawingScaleD);
						Y1 = (int)(m_MapParameters.iInnerTop + (p.ToV-fh0) * sceetslongth);

						courseseed=30;
						courseseetsidelen=10;
						if ( X0 > X1)
							courseseetsider = courseseed;
						else
							courseseetsider = 0;
						if ( Y1 < Y0) 
							sceetslongth = courseseetsidelen;
						else
							sceetslongth = 0;
						// Example: label end (200,150) with a leader pointing left and up gives
						// the box x 170..200, y 140..150.
						if ( mx > X1-courseseetsider && mx  < X1 - courseseetsider+courseseed && my > Y1 - sceetslongth && my < Y1 - sceetslongth+courseseetsidelen)
						{
							m_pMCurrentPoint = p;
							return true;
						}
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Moves the caught label end to the mouse, converted back into days and value. When the
		/// mouse is more than 20 pixels from the anchor, the anchor jumps to the nearest record.
		/// </summary>
		private void MoveingCatchSetSettlemenPointNames(int mx, int my)
		{
			int X0;
			double sceetslongth,fh0;
			TSettlementPointData pPointData;
            int dayfordisplay;
			pPointData = m_pMCurrentPoint.PNext;
			if ( !m_pFun.GetTheStartH0(pPointData,m_MapParameters) ) return;
			pPointData = m_pFun.GetFirstPoint(pPointData,m_MapParameters.TimesDate.Next,m_MapParameters);
			// Y0 holds iDay0 here, not a Y coordinate.
			int Y0 = m_MapParameters.iDay0;
			if ( m_pMCurrentPoint.PointName == "荷载线" ) 
			{
				sceetslongth = m_MapParameters.fDrawingScaleT;
                if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
					fh0 = -m_MapParameters.iMinT;
				else
					fh0 = pPointData.ThisData.H;
			}
			else
			{
				sceetslongth = m_MapParameters.fDrawingScaleH;
				fh0 = m_MapParameters.fh0 + m_MapParameters.iMinH;
			}
			X0 = (int)(m_MapParameters.iInnerLeft+(m_pMCurrentPoint.Fromdays - Y0) * m_MapParameters.fDrawingScaleD);
			//	拖动超出范围，起点跳到最近速度的那次.
			if (Math.Abs(mx - X0) > 20 )
			{
				// The anchor moves to the record whose day is closest to the mouse day, scanning
				// from the first record in range up to the first at or after the end date.
				dayfordisplay = (int)((mx - m_MapParameters.iInnerLeft) / m_MapParameters.fDrawingScaleD + Y0);
                for (; pPointData != null; pPointData = pPointData.Next)
                {
                    if (Math.Abs(m_pMCurrentPoint.Fromdays - dayfordisplay) > Math.Abs(dayfordisplay - pPointData.ThisData.Days))
                    {
                        m_pMCurrentPoint.Fromdays = pPointData.ThisData.Days;
                        m_pMCurrentPoint.FromV = pPointData.ThisData.H;
                    }
                    if (m_pFun.TwoDoublesCmp(pPointData.ThisData.ymdhm, m_pFun.GetymdhmDouble(m_MapParameters.iToDay), 0.5) >= 0)
                        break;
                }
            }
			//	处理拖动新的节点
            m_pMCurrentPoint.Todays = (int)((mx - m_MapParameters.iInnerLeft) / m_MapParameters.fDrawingScaleD + Y0);
            m_pMCurrentPoint.ToV = (my - m_MapParameters.iInnerTop) / sceetslongth + fh0;
		}
		/// <summary>
		/// A new calculation start period is saved to the configuration and marks the project
		/// unsaved. The from period follows it, and the to period resets to the last one if it is
		/// not later.
		/// </summary>
		private void comboBox6_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if ( !Reload ) return;

			// The mean data is computed from the start period, so it must be reloaded.
			if ( m_iMapType == (int)ST_PJSForm.MapLineKind.AverageSettlementVelocitity)
			{
				//	平均沉降速度要读取不同天数的数据.
				m_bHaveLoadedDate = false;
			}
			
            if (m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime != comboBox6.SelectedIndex+1) 
            {
                m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime = comboBox6.SelectedIndex+1;
				m_cSTPjsData.bSTDataSaved = false;
            }

			comboBox3.SelectedIndex = comboBox6.SelectedIndex;
			if (comboBox3.SelectedIndex >= comboBox4.SelectedIndex) 
				comboBox4.SelectedIndex = comboBox4.Items.Count-1;
			if ( m_MapParameters.iStartHTimes != comboBox6.SelectedIndex + 1 
				|| m_MapParameters.iFromTimes != comboBox3.SelectedIndex+1 
				|| m_MapParameters.iToTimes != comboBox4.SelectedIndex+1)
			{
				m_MapParameters.iStartHTimes = comboBox6.SelectedIndex + 1;
				m_MapParameters.iFromTimes = comboBox3.SelectedIndex+1;
				m_MapParameters.iToTimes = comboBox4.SelectedIndex+1;
				m_MapParameters.fDrawingScaleD = -1;
				m_bResetNamePosition = true;
			}
			// Invalidating the form runs its Paint handler, which invalidates the picture box.
			Invalidate();
		}

		/// <summary>
		/// Keeps the from period before the to period by resetting the to period to the last one,
		/// and redraws at a fresh scale when the periods change.
		/// </summary>
		private void comboBox3_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (comboBox3.SelectedIndex >= comboBox4.SelectedIndex) 
				comboBox4.SelectedIndex = comboBox4.Items.Count-1;
			if ( m_MapParameters.iStartHTimes != comboBox6.SelectedIndex + 1 
				|| m_MapParameters.iFromTimes != comboBox3.SelectedIndex+1 
				|| m_MapParameters.iToTimes != comboBox4.SelectedIndex+1)
			{
				m_MapParameters.iStartHTimes = comboBox6.SelectedIndex + 1;
				m_MapParameters.iFromTimes = comboBox3.SelectedIndex+1;
				m_MapParameters.iToTimes = comboBox4.SelectedIndex+1;
				m_MapParameters.fDrawingScaleD = -1;
				Invalidate();
			}
		}

		private void comboBox4_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A to period before the from or start period resets to the last one.
			if (comboBox3.SelectedIndex > comboBox4.SelectedIndex || comboBox4.SelectedIndex < comboBox6.SelectedIndex) 
				comboBox4.SelectedIndex = comboBox4.Items.Count-1;
			if ( m_MapParameters.iStartHTimes != comboBox6.SelectedIndex + 1 
				|| m_MapParameters.iFromTimes != comboBox3.SelectedIndex+1 
				|| m_MapParameters.iToTimes != comboBox4.SelectedIndex+1)
			{
				m_MapParameters.iStartHTimes = comboBox6.SelectedIndex + 1;
				m_MapParameters.iFromTimes = comboBox3.SelectedIndex+1;
				m_MapParameters.iToTimes = comboBox4.SelectedIndex+1;
				m_MapParameters.fDrawingScaleD = -1;
				Invalidate();
			}
		}

		/// <summary>
		/// Shows the selected line's color. With per-point loads, selecting a real line clears the
		/// load list through DeletePointData so it can be rebuilt from the new selection.
		/// </summary>
		private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			TMassPointsData pTMData = m_pTMassPointData.MNext;
			for(;pTMData != null;pTMData = pTMData.MNext)
			{
				if (pTMData.PointName == comboBox1.Text)
				{
					panel2.BackColor = pTMData.cl;
					break;
				}
			}
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine)
				if(pTMData != null && pTMData.PointName != "荷载线")
                    if (!m_MapParameters.LineMapCfg.ThisCfg.m_bMeanLoadsValue)
						m_MLoadsData.PNext = m_pFun.DeletePointData(m_MLoadsData.PNext);
			Invalidate();
		}

		/// <summary>
		/// Lets the user recolor the selected line. Only the load-line color is stored in the
		/// configuration; other colors live on the line node and are reassigned from the palette on
		/// reload.
		/// </summary>
		private void panel2_Click(object sender, System.EventArgs e)
		{
			TMassPointsData pTMData;
			if ( comboBox1.SelectedIndex < 0 ) 
			{
				MessageBox.Show("请选择测点.");
				return;
			}
			pTMData = m_pTMassPointData.MNext;
			for(;pTMData != null;pTMData = pTMData.MNext)
			{
				if (pTMData.PointName == comboBox1.Text)
					break;
			}
			if ( pTMData == null ) return;
			colorDialog1.Color = pTMData.cl;
			if(colorDialog1.ShowDialog() == DialogResult.OK) 
			{
				if ( pTMData.PointName == "荷载线" ) 
					m_MapParameters.LineMapCfg.ThisCfg.m_cLoadsLineColor = colorDialog1.Color;
				pTMData.cl = colorDialog1.Color;
				panel2.BackColor = colorDialog1.Color;
				this.pictureBox1.Invalidate();
			}
		}

		/// <summary>
		/// Forces a full reload and clears the pan.
		/// </summary>
		private void MassRefresh_Click(object sender, System.EventArgs e)
		{
			m_bHaveLoadedDate = false;
			m_iDx = 0;
			m_iDy = 0;
			pictureBox1.Invalidate();
		}

		/// <summary>
		/// Passes the current scales to the map-size dialog through the shared message and uses the
		/// dialog's scales on OK. The same scale parameter is given for both value and load.
		/// </summary>
		private void SetMapScale_Click(object sender, System.EventArgs e)
		{
			TAdjustMapSizeForm pMapMassTMForm = new TAdjustMapSizeForm(m_cMapName,"沉降",m_iMapType,null,m_pCommonMessage,m_fDpiX,m_fDpiY);
			m_pCommonMessage.fMapScale = m_MapParameters.fDrawingScaleD;
			m_pCommonMessage.fHScale = m_MapParameters.fDrawingScaleH;
			m_pCommonMessage.fTScale = m_MapParameters.fDrawingScaleT;
			m_pCommonMessage.fScaleParameterH = m_pFun.fScaleParameter[2];
			m_pCommonMessage.fScaleParameterT = m_pFun.fScaleParameter[2];
            m_pCommonMessage.bLoadsLine = m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine && m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly;
            pMapMassTMForm.m_pLineMapCfg = m_MapParameters.LineMapCfg;
			if ( pMapMassTMForm.ShowDialog() == DialogResult.OK)
			{
				m_MapParameters.fDrawingScaleD = m_pCommonMessage.fMapScale;
				m_MapParameters.fDrawingScaleH = m_pCommonMessage.fHScale;
				m_MapParameters.fDrawingScaleT = m_pCommonMessage.fTScale;
				pictureBox1.Invalidate();
			}
			pMapMassTMForm.Dispose();
		}

		/// <summary>
		/// Toggles drawing of the name leaders.
		/// </summary>
		private void DrawingNames_Click(object sender, System.EventArgs e)
		{
			DrawingNames.Checked = !DrawingNames.Checked;
			pictureBox1.Invalidate();
		}

		/// <summary>
		/// Opens the raw data view for the start, from and to periods. Its title is the text after
		/// the colon in the menu caption set by the loader.
		/// </summary>
		private void ViewDataFile1_Click(object sender, System.EventArgs e)
		{
			string tmpName = ViewDataFile1.Text;
			string[] Namestemps ;
			Namestemps = tmpName.Split(':');
			TTimesDate iTT,iTF,iTT0;
			// The combo items are ComboBoxItem objects whose Value is the period's TTimesDate.
			ComboBoxItem cItem =(ComboBoxItem)comboBox6.Items[comboBox6.SelectedIndex];
			iTT = (TTimesDate)cItem.Value;
			cItem = (ComboBoxItem)comboBox3.Items[comboBox3.SelectedIndex];
			iTF = (TTimesDate)cItem.Value;
			cItem = (ComboBoxItem)comboBox4.Items[comboBox4.SelectedIndex];
			iTT0 = (TTimesDate)cItem.Value;
			ST_MasssPointDataDetailForm FM = new ST_MasssPointDataDetailForm(m_cSTPjsData,m_cTCB,m_pSysconfig,
				m_pTMassPointData,m_MLoadsData,m_iMapType,iTT.ThisTD.TimesN,iTF.ThisTD.TimesN,iTT0.ThisTD.TimesN);
			FM.Text = Namestemps[1];
			FM.m_cDataFileName = m_cDataFileName;
			FM.ShowDialog();
			FM.Dispose();
		}

		/// <summary>
		/// Edits the chart configuration in place; on OK the data is reloaded and the project
		/// marked unsaved.
		/// </summary>
		private void MapCfg_Click(object sender, System.EventArgs e)
		{
            TLineMapCfgFrom fLineMapCfgFrom = new TLineMapCfgFrom(m_MapParameters.LineMapCfg, m_iMapType);
			fLineMapCfgFrom.Text = "绘图配置";
			if ( fLineMapCfgFrom.ShowDialog() == DialogResult.OK)
			{
				m_bHaveLoadedDate = false;
				m_cSTPjsData.bSTDataSaved = false;
				pictureBox1.Invalidate();
			}
			fLineMapCfgFrom.Dispose();
		}
		/// <summary>
		/// Converts a chart point through RV_Point against the picture box's client area and then
		/// to screen coordinates, which the reversible ControlPaint calls need.
		/// </summary>
		private void RV_MoveTo(double x, double y) 
		{
			m_p1 = m_pFun.RV_Point(x, y,pictureBox1.ClientRectangle);
			m_p1 = pictureBox1.PointToScreen(m_p1);
		}

		/// <summary>
		/// Draws a reversible line from the current pen position and makes its end the new pen
		/// position.
		/// </summary>
		private void RV_LineTo(double x, double y) 
		{
			m_p2 = m_pFun.RV_Point(x, y,pictureBox1.ClientRectangle);
			m_p2 = pictureBox1.PointToScreen(m_p2);
			ControlPaint.DrawReversibleLine(m_p1,m_p2,Color.Red);
			m_p1 = m_p2;
		}

		/// <summary>
		/// Releases the mean-calculation log form.
		/// </summary>
		private void ST_MassLineForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			if (ShowInsertPForm != null) 
			{
				ShowInsertPForm.Dispose();
			}

		}

		/// <summary>
		/// Shows the mean-calculation log, titled with its first line.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			ShowInsertPForm.Text = ShowInsertPForm.richTextBox1.Lines[0];
			ShowInsertPForm.ShowDialog();
		}

		/// <summary>
		/// Renders the whole map into a bitmap one pixel larger than the map size and saves it in
		/// the format given by the file extension. The finally block restores the screen view and
		/// frees the bitmap even if saving fails.
		/// </summary>
		private void PictureSaveToFile_Click(object sender, System.EventArgs e)
		{
			int inn,outn;
			inn = m_iDx;
			outn = m_iDy;
			saveFileDialog1.DefaultExt = "png";
            saveFileDialog1.Filter = "BMP图形文件(*.bmp)|*.bmp|JPEG图形文件(*.jpeg)|*.jpeg|JPEG图形文件(*.jpg)|*.jpg|网络图形文件(*.png)|*.png";
			saveFileDialog1.Title = "保存图形文件";
			saveFileDialog1.FileName = m_cMapName;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				m_Bitmap = m_pFun.GetABitmap(m_pCommonMessage.iMapWidth+1,m_pCommonMessage.iMapHeight+1);
				if ( m_Bitmap == null ) return;
				try
				{
				m_iCanvasType = 1;
				m_iDx = 0;
				m_iDy = 0;
				// Refresh paints synchronously, so the bitmap is complete before it is saved; the
				// zeroed offsets render the map from its origin.
				pictureBox1.Refresh();
                // Extensions match regardless of case, so "Chart.JPG" is saved as JPEG; an unknown
                // extension falls back to PNG.
                String SaveFileName = Path.GetExtension(saveFileDialog1.FileName).ToLower();
				switch (SaveFileName)
				{
					case ".bmp":
						m_Bitmap.Save(saveFileDialog1.FileName,System.Drawing.Imaging.ImageFormat.Bmp);
						break;
					case ".jpeg":
					case ".jpg":
						m_Bitmap.Save(saveFileDialog1.FileName,System.Drawing.Imaging.ImageFormat.Jpeg);
						break;
					case ".png":
						m_Bitmap.Save(saveFileDialog1.FileName,System.Drawing.Imaging.ImageFormat.Png);
						break;
					default:
						m_Bitmap.Save(saveFileDialog1.FileName,System.Drawing.Imaging.ImageFormat.Png);
						break;
				}
				}
				finally
				{
				m_iCanvasType = 0;
				m_iDx = inn;
				m_iDy = outn;
				pictureBox1.Refresh();
				m_Bitmap.Dispose();
				m_Bitmap = null;
				}
			}
		}

		/// <summary>
		/// Prints the prepared bitmap at the page origin.
		/// </summary>
		private void printDocument1_PrintPage(object sender, PrintPageEventArgs e)
		{
			e.Graphics.DrawImage(m_Bitmap,0,0,m_Bitmap.Width, m_Bitmap.Height);
		}

		/// <summary>
		/// Renders the map into a bitmap the same way the save does, restores the screen, then
		/// previews and prints that bitmap before freeing it.
		/// </summary>
		private void PrintPicture_Click(object sender, System.EventArgs e)
		{
			int inn,outn;
			inn = m_iDx;
			outn = m_iDy;
			m_Bitmap = m_pFun.GetABitmap(m_pCommonMessage.iMapWidth+1,m_pCommonMessage.iMapHeight+1);
			if ( m_Bitmap == null ) return;
			m_iCanvasType = 1;
			m_iDx = 0;
			m_iDy = 0;
			pictureBox1.Refresh();
			m_iCanvasType = 0;
			m_iDx = inn;
			m_iDy = outn;
			pictureBox1.Refresh();
			PrintDocument printDocument1 = new PrintDocument();
			printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
			printDocument1.OriginAtMargins = true;
			printDocument1.DocumentName = m_cMapName;
			m_pFun.SetPageMargins(printDocument1,m_Bitmap);
			printPreviewDialog1.Document = printDocument1;
			printPreviewDialog1.ShowDialog();
			m_Bitmap.Dispose();
			m_Bitmap = null;
			printDocument1.Dispose();
		}

		/// <summary>
		/// Paints once with canvas type 3 so the drawing routines write DXF entities into a new
		/// collector. The screen view is then restored and the collector saved to the chosen file.
		/// </summary>
		private void DXFR141_Click(object sender, System.EventArgs e)
		{
			int inn,outn;
			inn = m_iDx;
			outn = m_iDy;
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
				// No scaling or offset, so DXF coordinates are the chart pixels with Y flipped by
				// the form height.
				m_DXFR14Form.AdjustScale = 1;
				m_DXFR14Form.fOffsetX = 0;
				m_DXFR14Form.fOffsetY = 0;

				pictureBox1.Refresh();
				m_iCanvasType = 0;
				m_iDx = inn;
				m_iDy = outn;
				pictureBox1.Refresh();
				m_DXFR14Form.SaveToDxfFile(saveFileDialog1.FileName);
				m_DXFR14Form.Dispose();
				m_DXFR14Form = null;
			}
		}

        /// <summary>
        /// Unchecked draws all periods (m_bDrawAllTimes true); checked draws strictly from the
        /// start period.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
        {
            m_MapParameters.LineMapCfg.ThisCfg.m_bDrawAllTimes=!checkBox1.Checked;
            this.Invalidate();
        }

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Builds the toolbar panel and the picture box that fills the rest of the form. The
		/// context menu is attached to the picture box, which alone receives paint and mouse
		/// events; the check box and button1 start hidden until a loader shows them.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ST_MassLineForm));
			this.panel1 = new System.Windows.Forms.Panel();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.button1 = new System.Windows.Forms.Button();
			this.panel2 = new System.Windows.Forms.Panel();
			this.label7 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label66 = new System.Windows.Forms.Label();
			this.comboBox6 = new System.Windows.Forms.ComboBox();
			this.comboBox4 = new System.Windows.Forms.ComboBox();
			this.comboBox3 = new System.Windows.Forms.ComboBox();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.MassRefresh = new System.Windows.Forms.ToolStripMenuItem();
			this.SetMapScale = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.DrawingNames = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.ViewDataFile1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.PictureSaveToFile = new System.Windows.Forms.ToolStripMenuItem();
			this.DXFR141 = new System.Windows.Forms.ToolStripMenuItem();
			this.PrintPicture = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.MapCfg = new System.Windows.Forms.ToolStripMenuItem();
			this.colorDialog1 = new System.Windows.Forms.ColorDialog();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
			this.panel1.SuspendLayout();
			this.contextMenuStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.AutoSize = true;
			this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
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
			this.panel1.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Margin = new System.Windows.Forms.Padding(2);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(756, 54);
			this.panel1.TabIndex = 1;
			// 
			// checkBox1
			// 
			this.checkBox1.AutoSize = true;
			this.checkBox1.Checked = true;
			this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox1.Location = new System.Drawing.Point(354, 27);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(120, 16);
			this.checkBox1.TabIndex = 14;
			this.checkBox1.Text = "严格按开始期绘图";
			this.checkBox1.UseVisualStyleBackColor = true;
			this.checkBox1.Visible = false;
			this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(556, 24);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(155, 23);
			this.button1.TabIndex = 12;
			this.button1.Text = "button1";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Visible = false;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// panel2
			// 
			this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel2.Location = new System.Drawing.Point(248, 25);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(64, 20);
			this.panel2.TabIndex = 11;
			this.panel2.Click += new System.EventHandler(this.panel2_Click);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.label7.Location = new System.Drawing.Point(10, 29);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(83, 12);
			this.label7.TabIndex = 10;
			this.label7.Text = "        颜色:";
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.label10.Location = new System.Drawing.Point(711, 6);
			this.label10.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(23, 12);
			this.label10.TabIndex = 8;
			this.label10.Text = "期.";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.label4.Location = new System.Drawing.Point(509, 6);
			this.label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(47, 12);
			this.label4.TabIndex = 7;
			this.label4.Text = "期,到第";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.label5.Location = new System.Drawing.Point(248, 6);
			this.label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(47, 12);
			this.label5.TabIndex = 6;
			this.label5.Text = "期开始.";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.label8.Location = new System.Drawing.Point(295, 6);
			this.label8.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(59, 12);
			this.label8.TabIndex = 5;
			this.label8.Text = "绘图从第:";
			// 
			// label66
			// 
			this.label66.AutoSize = true;
			this.label66.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.label66.Location = new System.Drawing.Point(10, 6);
			this.label66.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label66.Name = "label66";
			this.label66.Size = new System.Drawing.Size(83, 12);
			this.label66.TabIndex = 4;
			this.label66.Text = "沉降计算从第:";
			// 
			// comboBox6
			// 
			this.comboBox6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox6.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.comboBox6.FormattingEnabled = true;
			this.comboBox6.IntegralHeight = false;
			this.comboBox6.ItemHeight = 12;
			this.comboBox6.Location = new System.Drawing.Point(93, 2);
			this.comboBox6.Margin = new System.Windows.Forms.Padding(2);
			this.comboBox6.MaxDropDownItems = 10;
			this.comboBox6.Name = "comboBox6";
			this.comboBox6.Size = new System.Drawing.Size(155, 20);
			this.comboBox6.TabIndex = 3;
			this.comboBox6.SelectedIndexChanged += new System.EventHandler(this.comboBox6_SelectedIndexChanged);
			// 
			// comboBox4
			// 
			this.comboBox4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox4.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.comboBox4.FormattingEnabled = true;
			this.comboBox4.IntegralHeight = false;
			this.comboBox4.ItemHeight = 12;
			this.comboBox4.Location = new System.Drawing.Point(556, 2);
			this.comboBox4.Margin = new System.Windows.Forms.Padding(2);
			this.comboBox4.MaxDropDownItems = 10;
			this.comboBox4.Name = "comboBox4";
			this.comboBox4.Size = new System.Drawing.Size(155, 20);
			this.comboBox4.TabIndex = 2;
			this.comboBox4.SelectedIndexChanged += new System.EventHandler(this.comboBox4_SelectedIndexChanged);
			// 
			// comboBox3
			// 
			this.comboBox3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox3.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.comboBox3.FormattingEnabled = true;
			this.comboBox3.IntegralHeight = false;
			this.comboBox3.ItemHeight = 12;
			this.comboBox3.Location = new System.Drawing.Point(354, 2);
			this.comboBox3.Margin = new System.Windows.Forms.Padding(2);
			this.comboBox3.MaxDropDownItems = 10;
			this.comboBox3.Name = "comboBox3";
			this.comboBox3.Size = new System.Drawing.Size(155, 20);
			this.comboBox3.TabIndex = 1;
			this.comboBox3.SelectedIndexChanged += new System.EventHandler(this.comboBox3_SelectedIndexChanged);
			// 
			// comboBox1
			// 
			this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox1.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.comboBox1.FormattingEnabled = true;
			this.comboBox1.IntegralHeight = false;
			this.comboBox1.ItemHeight = 12;
			this.comboBox1.Location = new System.Drawing.Point(93, 25);
			this.comboBox1.Margin = new System.Windows.Forms.Padding(2);
			this.comboBox1.MaxDropDownItems = 10;
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(155, 20);
			this.comboBox1.TabIndex = 0;
			this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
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
			this.contextMenuStrip1.Size = new System.Drawing.Size(248, 226);
			// 
			// MassRefresh
			// 
			this.MassRefresh.Name = "MassRefresh";
			this.MassRefresh.Size = new System.Drawing.Size(247, 22);
			this.MassRefresh.Text = "刷新";
			this.MassRefresh.Click += new System.EventHandler(this.MassRefresh_Click);
			// 
			// SetMapScale
			// 
			this.SetMapScale.Name = "SetMapScale";
			this.SetMapScale.Size = new System.Drawing.Size(247, 22);
			this.SetMapScale.Text = "设定图幅尺寸和比例尺";
			this.SetMapScale.Click += new System.EventHandler(this.SetMapScale_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(244, 6);
			// 
			// DrawingNames
			// 
			this.DrawingNames.Name = "DrawingNames";
			this.DrawingNames.Size = new System.Drawing.Size(247, 22);
			this.DrawingNames.Text = "注记曲线名";
			this.DrawingNames.Click += new System.EventHandler(this.DrawingNames_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(244, 6);
			// 
			// ViewDataFile1
			// 
			this.ViewDataFile1.Name = "ViewDataFile1";
			this.ViewDataFile1.Size = new System.Drawing.Size(247, 22);
			this.ViewDataFile1.Text = "察看原始数据";
			this.ViewDataFile1.Click += new System.EventHandler(this.ViewDataFile1_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(244, 6);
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
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(244, 6);
			// 
			// MapCfg
			// 
			this.MapCfg.Name = "MapCfg";
			this.MapCfg.Size = new System.Drawing.Size(247, 22);
			this.MapCfg.Text = "绘图配置";
			this.MapCfg.Click += new System.EventHandler(this.MapCfg_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.White;
			this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pictureBox1.ContextMenuStrip = this.contextMenuStrip1;
			this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBox1.Location = new System.Drawing.Point(0, 54);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(756, 363);
			this.pictureBox1.TabIndex = 2;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
			this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
			this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
			this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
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
			// ST_MassLineForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.ClientSize = new System.Drawing.Size(756, 417);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.panel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ST_MassLineForm";
			this.Text = "沉降过程线组合";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ST_MassLineForm_FormClosing);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.ST_MassLineFrom_Paint);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.contextMenuStrip1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
