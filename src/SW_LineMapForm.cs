/*
 * Draws a time-history line chart in a Windows Forms window for one point, one point pair or the
 * mean of a building's checked points, chosen by m_iMapType. TestCurrentNode checks the tree
 * selection against the bound building and closes the form when it no longer fits. SetAndDrawLines
 * then loads data when m_bLoadFile is set, recomputes scales and notes when m_bReset is set, and
 * draws grid, notes, data curves, optional load and part lines and regression curves. Every
 * drawing step goes through the shared TFunctions object and the one TMapParameters instance, so
 * the order of these calls matters. GetRegressNotes turns the selected regression curve's rows in
 * m_fFunctionsParamaters into prediction dates and values; curve 19 stands for a weighted mix of
 * every curve listed in m_iRegressDrawingList.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace Settlement10x
{
	public partial class SW_LineMapForm : Form
	{
		/// <summary>
		/// TestCurrentNode and SetAndDrawLines both branch on this value. With any value outside
		/// 0–2, a pending load never succeeds and the form closes.
		/// </summary>
		public int m_iMapType;				// 0是单个点、1是单个裂缝、2是本建筑物平均
		/// <summary>
		/// Compared with the Text of the building node's children when m_iMapType is 0.
		/// </summary>
		public string m_cPointName;
		public string m_cProjectName;
		/// <summary>
		/// This name and m_cErrorPointName2 are matched in either order against the crack pairs
		/// when m_iMapType is 1.
		/// </summary>
		public string m_cErrorPointName1;
		public string m_cErrorPointName2;
		/// <summary>
		/// While true, the next SetAndDrawLines reloads the data. TestCurrentNode also sets it in
		/// mean mode whenever the count of checked points changes.
		/// </summary>
		public bool m_bLoadFile;
		public bool m_bSave = false;

		public SysConfig m_pSysconfig;
		public TCommonMessage m_pCommonMessage;
		public TSettlementData m_cSTPjsData = null;// 得到的原始数据

		private TLineMapCfg m_pLineMapCfg = null;		// 配置对象指针
		private TFunctions m_pFun;						// 绑定典型算法对象

		private TSTProject m_cCurrentProject = null;	// 本对象的窗体方法要用得到当前工程
		private string m_cDataFileName;					// 当前选择结点的数据文件名称
		private string m_cSheetName;					// 得到的数据表格式名称 TS--图形表原始表格 DR-- 多点比较 RO--再加ST表

		private bool m_bDxfPaint = false;
		private System.Windows.Forms.TreeNode m_cCurrentNode;
		private System.Windows.Forms.TreeNode m_cCurrentProjectNode;
		private Building m_cCurrentBuilding = null;			// 本对象的窗体方法要用得到当前建筑物
		private System.Windows.Forms.TreeNode m_cCurrentBuildingNode;

		private Building m_cTCB = null;								// 得到当前建筑物指针
		private Building m_cMeanBakTCB = null;						// 整体均值用	
		private System.Windows.Forms.TreeNode m_cTCBNode = null;	// 得到选中建筑物的结点
		private TSettlementPointData m_pPointData = null;			// 得到的原始数据

		/// <summary>
		/// Shared state passed to every TFunctions drawing call. An fDrawingScaleD below 0.000001
		/// makes SetAndDrawLines compute the scale again.
		/// </summary>
		private TMapParameters m_MapParameters = new TMapParameters();

		/// <summary>
		/// Font size for other text on screen; m_iDxfNoteSize replaces it while m_bDxfPaint is set.
		/// </summary>
		private int m_iOldNoteSize;
		private int m_iDxfNoteSize = 7;
		private int m_iMouseX;
		private int m_iMouseY;
		/// <summary>
		/// Number of checked points seen on the last mean-mode check; any change from it triggers a
		/// reload.
		/// </summary>
		private int m_iMCurrentPointNum = 0;
		/// <summary>
		/// Chooses the drawing target: 0 the picture box, 1 the bitmap, 3 DXF output. Case 2 keeps
		/// whatever Canvas was already set.
		/// </summary>
		private int m_iCanvasType = 0;
		/// <summary>
		/// Pan offsets, together with m_iDy, subtracted from the inner map bounds. Both go back to
		/// 0 whenever the scale is recomputed.
		/// </summary>
		private int m_iDx = 0;
		private int m_iDy = 0;

		private int m_iRegressStart = 0;				// 计算起始次数
		private int m_iRegressEnd = 0;					// 计算结束次数
		private TSettlementPointData m_pRegressStartPoint = null;	// 计算起始点
		private TSettlementPointData m_pRegressEndPoint = null;		// 计算结束点
		private double m_fMaxRegressH;				// 参与计算的点的最大值 mm
		private double m_fMinRegressH;				// 参与计算的点的最小值 mm
		private bool m_bRegressed;
		private int m_iRegressPointsNo;				// 参与计算的点数
		/// <summary>
		/// One row per regression curve, up to 20 rows. GetRegressNotes reads column 6 as M0,
		/// column 12 as R and column 13 as F, and GetALLFunctionsSpeedDate weights curves by column
		/// 6.
		/// </summary>
		private double[,] m_fFunctionsParamaters = new double[20, 15];	// 最多15个函数参数存储器
		/// <summary>
		/// Curve row numbers combined for curve 19; negative entries are skipped.
		/// </summary>
		private int[] m_iRegressDrawingList = new int[20];
		private int m_iTimeUnit;						// 计算点的时间单位
		private int m_iDrawDirection = 1;						// 图可视方向：0为时间变大，1为时间变小，但方向均指向右边
		/// <summary>
		/// One minute expressed in days (1/1440). Speeds are divided by it and dates are converted
		/// to minutes with it.
		/// </summary>
		private double m_fRegDays = 1.0 / 1440;			// 回归计算的时间间隔，为了按分钟整
		private double m_fPrefictSpeedCof;				// 预测速度的时间系数
		private double m_fMinutesOfPrefictH;			// 预测的时间值（折算成分钟)

		private double[] RegressX0 = new Double[20];
		private double[] RegressY0 = new Double[20];
		private double[] m_fMeanY = new Double[20];
		private int m_iCurrentRegressCurve;				// 当前回归曲线号
		private string m_cComboboxText;					// 当前Combobox中内容
		private int m_iPolyEcof;							// 回归计算公式中幂形式
		private int m_iFourierEcof;							// 回归计算公式中Fourier系数
		private double m_fSpeedScaleH;					// 速度网格中水平比例尺
		private double m_fDrawingStep;					// 图的左一个点到右一个点的距离（有天数换来）单位 1/100mm
		private int m_iStartDrawingDays;				// 图的左边点的天数
		private int m_iEndDrawingDays;					// 图的右边点的天数
		private double m_fMinSpeedH;					// 速度网格中最小值1/100mm

		private double m_fDpiX;							// 系统的水平象素密度, 每英寸象素点数
		private double m_fDpiY;							// 系统的垂直象素密度

		// 拟合用

		private bool m_bReset = true;
		private double[,] m_fNormalA = new double[15, 15];
		private double[] m_fPoly = new double[15];
		private double[] m_fPolym = new double[15];
		private double[] m_fFourier = new double[15];
		private double[] m_fFourierm = new double[15];

		// Dxf输出用到参数

		private TOutLines m_Dxf;
		private TOutLines m_DxfN;
		private string m_cMapName;

		private TInformationForm ShowInsertPForm = null;
		private TDXFR14Form m_DXFR14Form = null;
		private System.Drawing.Bitmap m_Bitmap = null;

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label77;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox comboBox6;
		private System.Windows.Forms.ComboBox comboBox4;
		private System.Windows.Forms.ComboBox comboBox3;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem ST_Refresh;
		private System.Windows.Forms.ToolStripMenuItem SetMapScale;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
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

		/// <summary>
		/// Builds the controls, attaches the wheel handler, creates the TFunctions helper, marks
		/// the scales as unset and loads the hand cursor from an embedded resource.
		/// </summary>
		public SW_LineMapForm()
		{
			InitializeComponent();

			pictureBox1.MouseWheel += new MouseEventHandler(pictureBox1_MouseWheel); //增加鼠标消息

			m_pFun = new TFunctions();

			// A negative fDrawingScaleD makes the first m_bReset pass of SetAndDrawLines call
			// GetMapScale.
			m_MapParameters.fDrawingScaleD = -1.0;
			m_MapParameters.fDrawingScaleT = -1.0;
			Cursor = new Cursor(GetType(), "CursorHand.cur");

			AdjustNoteBoxDis();
		}

		/// <summary>
		/// Chains the toolbar controls pair by pair through AdjustToRight. Each call takes as its
		/// first argument a control placed by an earlier call, so reordering the calls moves the
		/// later controls.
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
		/// Returns false and closes the form when the bound building or points no longer fit. The
		/// project and building context is copied again only when m_cTCBNode differs from the last
		/// node seen.
		/// </summary>
		private bool TestCurrentNode()
		{
			TErrorPairs EData;

			System.Windows.Forms.TreeNode TempNode;

			// 绑定到树节点的TCB上成功
            if (m_cCurrentNode != m_cTCBNode)   // 树节点中的结点指针变化
            {
                // Recording the node first means the following checks run once per selection
                // change, not on every paint.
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

				// Only buildings whose BuildingID is 15 are accepted; any other closes the form.
				if (m_cTCB.ThisData.BuildingID != 15)
				{
					Close();
					return false;
				}

				switch (m_iMapType)
				{
					case 0:					// 123 AB  点自己
						TempNode = m_cTCBNode.FirstNode;
						while (TempNode != null)
						{
							if (TempNode.Text == m_cPointName)
							{
								// State image 7 is the only state accepted here, the same value
								// the mean-mode count reads from ThisData.Checked.
								if (TempNode.StateImageIndex == 7)
								{
									m_cCurrentBuilding = m_cTCB;
									m_cCurrentBuildingNode = m_cTCBNode;

									return true;
								}
							}
							TempNode = TempNode.NextNode;
						}

						Close();
						return false;

					case 1:					// AS0 AS1  两点一线
						TempNode = m_cTCBNode.FirstNode;
						while (TempNode != null)
						{
							if (TempNode.Text == m_cErrorPointName1)
								break;
							TempNode = TempNode.NextNode;
						}
						System.Windows.Forms.TreeNode TempNode2 = m_cTCBNode.FirstNode;
						while (TempNode2 != null)
						{
							if (TempNode2.Text == m_cErrorPointName2)
								break;
							TempNode2 = TempNode2.NextNode;
						}

						// Either name missing from the children closes the form before the crack
						// list is searched.
						if (TempNode2 == null || TempNode == null)
						{
							Close();
							return false;
						}

						// When both nodes carry state 7, the pair is accepted without looking at
						// the crack records.
						if (TempNode2.StateImageIndex == 7 && TempNode.StateImageIndex == 7)
						{
							m_cCurrentBuilding = m_cTCB;
							m_cCurrentBuildingNode = m_cTCBNode;
							return true;
						}


						// Otherwise any crack record that joins the two names, in either order, is
						// enough to accept the pair.
						EData = m_cTCB.ENext;
						while (EData != null)		// 遍历所有裂缝，看点的组合是否存在，存在则点存在
						{
							if ((m_pFun.FromBytesToString(EData.ThisPair.Point1) == m_cErrorPointName1 && m_pFun.FromBytesToString(EData.ThisPair.Point2) == m_cErrorPointName2) ||
								(m_pFun.FromBytesToString(EData.ThisPair.Point1) == m_cErrorPointName2 && m_pFun.FromBytesToString(EData.ThisPair.Point2) == m_cErrorPointName1))
							{
								m_cCurrentBuilding = m_cTCB;
								m_cCurrentBuildingNode = m_cTCBNode;
								return true;
							}
							EData = EData.Next;
						}

						Close();
						return false;
					case 2:					// AS0 AS1  平均值
						// The first visit binds the mean view to this building and forces a load.
						// A later call with a different building closes the form.
						if (m_cMeanBakTCB == null)
						{
							m_cMeanBakTCB = m_cTCB;					//第一次进入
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
					default:
						break;
				}
			}

			// Runs on every call in mean mode, so checking or unchecking points reloads the mean.
			// With zero checked points the form closes.
			if (m_iMapType == 2)// 平均点数是否变动了
			{
				int iNum = 0;
				SettlementPoints TempSPointHead = m_cCurrentBuilding.SNext;
				while (TempSPointHead != null)
				{
					if (TempSPointHead.ThisData.Checked == 7)
						iNum++;
					TempSPointHead = TempSPointHead.Next;
				}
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

		/// <summary>
		/// Paints one frame. Loading happens only when m_bLoadFile is set and rescaling only when
		/// m_bReset is set; the drawing steps after that run every time.
		/// </summary>
		private void SetAndDrawLines(Graphics Canvas)
		{
			int iWidth, iHeight;
			bool bToCanvas;
			double[] fEcof = new double[1];

			if (m_bLoadFile)
			{
				// 设置图的摄影比例
				SetMapCfgs(Canvas);

				// 设置数据
				switch (m_iMapType)
				{
					case 0:
						// The loaders return true on success. The negation leaves m_bLoadFile true
						// on failure, and the check below then closes the form.
						m_bLoadFile = !LoadPointFile();			// 整个屏幕（也是图形区）的范围参数通过图形配置信息设置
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

				m_MapParameters.fDrawingScaleD = -1;
				m_bLoadFile = false;

				// -100 means no curve is selected yet, so GetRegressNotes returns early for it.
				m_iCurrentRegressCurve = -100;
				m_iRegressStart = 0;
				m_iRegressEnd = 0;
				m_bRegressed = false;
			}

			bToCanvas = true;
			switch (m_iCanvasType)
			{
				case 0:						// 所有显示 MapParameters均到pictureBox1.Width
					m_MapParameters.Canvas = Canvas;
					iWidth = pictureBox1.Width;
					iHeight = pictureBox1.Height;
					break;
				case 1:
					m_MapParameters.Canvas = Canvas;
					iWidth = m_Bitmap.Width;
					iHeight = m_Bitmap.Height;
					break;
				case 2:
					break;
				// The DXF target sends text to m_DXFR14Form instead of the canvas. iHeight is kept
				// so text y values can be flipped, as DrawingSetSettlemenNote does with iHeight -
				// fY.
				case 3:					// 输出图形到DXFR14文件，所有显示 MapParameters均到this.Width
					m_MapParameters.Canvas = Canvas;
					iWidth = Width;
					iHeight = Height;
					m_MapParameters.DXFR14Form = m_DXFR14Form;
					m_MapParameters.iHeight = Height;
					bToCanvas = false;
					break;
				default:
					break;
			}

			m_MapParameters.Canvas.Clear(Color.White);

			// 重新计算
			if (m_bReset)
			{
				// The font size has to be set before the notes below are measured.
				if (m_bDxfPaint)
					m_MapParameters.LineMapCfg.ThisCfg.m_iOtherFontSize = m_iDxfNoteSize;
				else
					m_MapParameters.LineMapCfg.ThisCfg.m_iOtherFontSize = m_iOldNoteSize;

				// 返回图的所表示的时间长
				if (!m_pFun.GetFromDayAndToDay(m_MapParameters))
					return;

				m_pFun.ResetSettlementNotes(m_MapParameters);
				m_pFun.CalCulateSettlementNotesSW(m_pPointData, m_MapParameters, " ");
				m_pFun.GetNoteHeight(m_MapParameters);

				if (m_iMapType == 1)		// 单个裂缝图
					m_pFun.GetHNoteUnitandDatascaleSW(1, m_MapParameters);
				else
					m_pFun.GetHNoteUnitandDatascaleSW(0, m_MapParameters);


				// 最大值最小值问题
				m_MapParameters.iMaxH = -99999999;
				// These sentinels sit at the opposite extremes so that GetMaxMinHAndDays can only
				// narrow them.
				m_MapParameters.iMinH = 99999999;
				m_MapParameters.iMaxT = -99999999;
				m_MapParameters.iMinT = 99999999;

				// With m_bDegsinMap set, the T range starts at the building's Layers value.
				if (m_MapParameters.LineMapCfg.ThisCfg.m_bDegsinMap)
				{
					m_MapParameters.iMaxT = m_cCurrentBuilding.ThisData.Layers;
					m_MapParameters.iMinT = m_cCurrentBuilding.ThisData.Layers;
				}

				m_pFun.GetMaxMinHAndDays(m_pPointData, m_MapParameters);	// 返回桥墩的最大值，其实没用了

				// Enforces a minimum vertical span of 10 × fMaxSettlement around the middle.
				// Example: max 12, min 8 and fMaxSettlement 2 give a span of 4, which is below 20,
				// so the range becomes 20 down to 0 around the middle value 10.
				if (m_MapParameters.iMaxH - m_MapParameters.iMinH < m_MapParameters.fMaxSettlement * 10)
				{
					double iTemp;
					iTemp = (m_MapParameters.iMaxH + m_MapParameters.iMinH) / 2;
					m_MapParameters.iMaxH = iTemp + m_MapParameters.fMaxSettlement * 5;
					m_MapParameters.iMinH = iTemp - m_MapParameters.fMaxSettlement * 5;
				}

				// 绘制网格
				m_pFun.IntToGridMaxMinHTS(m_MapParameters, m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteHUnit);

				// fEcof is a one-element array used as an output slot. Each unit call overwrites
				// fEcof[0], so the value is read right after each call.
				m_MapParameters.cSpeedUnit = m_pFun.GetSpeedUnit(m_MapParameters.LineMapCfg.ThisCfg.m_iSpeedUnit, m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteHUnit, fEcof);
				m_MapParameters.fSpeedEcof = fEcof[0];
				m_MapParameters.cTitlUnit = m_pFun.GetTitlUnit(m_MapParameters.LineMapCfg.ThisCfg.m_iClinUnit, fEcof);
				m_MapParameters.fTitlEcof = fEcof[0];

				// The scale is computed from the configured map size and the DPI only when it is
				// unset, and the pan is reset to match.
				if (m_MapParameters.fDrawingScaleD < 0.000001)
				{
					m_pFun.GetMapScale(m_pLineMapCfg.ThisCfg.m_iMapWidth, m_pLineMapCfg.ThisCfg.m_iMapHeight, m_pCommonMessage, m_MapParameters, m_fDpiX, m_fDpiY);

					m_iDx = 0;
					m_iDy = 0;
				}
			}

			// After the form layout, the lines below shift the inner bounds by the pan. Example:
			// iMapInnerLeft 100 with m_iDx 30 gives iInnerLeft 70.
			SetMapForm();

			// 重新计算范围，因为可能有平移
			m_MapParameters.iInnerLeft = m_MapParameters.iMapInnerLeft - m_iDx;
			m_MapParameters.iInnerRight = m_MapParameters.iMapInnerRight - m_iDx;
			m_MapParameters.iInnerTop = m_MapParameters.iMapInnerTop - m_iDy;
			m_MapParameters.iInnerBottom = m_MapParameters.iMapInnerBottom - m_iDy;

			m_MapParameters.iHorzScrollBarPosition = m_iDx;
			m_MapParameters.iVertScrollBarPosition = m_iDy;

			m_pFun.DrawingMapLineAndGrid(bToCanvas, m_pCommonMessage, m_MapParameters);

			// 重新计算范围，为部位用
			double fHeight = 0;

			// With part lines on and direction 1, the curves get a bottom band 1.4 note-font
			// heights smaller. The band is added back after the curves are drawn.
			if (m_MapParameters.LineMapCfg.ThisCfg.m_bPartLine && m_iDrawDirection == 1)
				fHeight = m_MapParameters.iNoteFontHeight * 1.4;

			m_MapParameters.iInnerBottom -= (int)fHeight;

			// 根据图的方向绘制曲线说明轴
			m_pFun.DrawingMapNote(bToCanvas, m_iDrawDirection, m_pCommonMessage, m_MapParameters);

			DrawingPointMarks(bToCanvas);				// 绘制测点数据的标志，这标志供共享

			// 绘制一组测点数据的曲线
			m_pFun.DrawingSettlementPointDataLines(bToCanvas, m_iDrawDirection, m_MapParameters.LineMapCfg.ThisCfg.m_iSettlementLineType,
				m_MapParameters.LineMapCfg.ThisCfg.m_cSettlementLineColor, m_pPointData, m_MapParameters);

			// 重新计算范围，恢复原样
			m_MapParameters.iInnerBottom += (int)fHeight;

			if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine)
				DrawingLoadsLineInSettlementMap(bToCanvas);

			if (m_MapParameters.LineMapCfg.ThisCfg.m_bPartLine)
				m_pFun.DrawingPartLineAndNote(bToCanvas, m_MapParameters);

			// 绘制设随时间变化的数据（常用的有回归曲线）
			if (m_MapParameters.LineMapCfg.ThisCfg.m_bRegressSettlement)
			{
				// When this fails, the frame ends without regression curves or notes, and m_bReset
				// stays true.
				if (!m_pFun.GetTheStartH0(m_pPointData, m_MapParameters))
					return;

				RegressExecute();
				if (m_MapParameters.bHaveRegressed)
				{
					// The drawing range and step are taken only on a full recompute.
					if (m_bReset)			// 第一次绘制的时候才给出得到点数据，为了速度回归
						GetDrawingRangeAndStep();

					DrawRegressCurveLines(bToCanvas);
				}
			}
			else
			{
				m_MapParameters.bHaveRegressed = false;
			}

			// Without a regression there is nothing to pick, so the curve selector is hidden.
			if (!m_MapParameters.bHaveRegressed)
			{
				label7.Visible = false;
				comboBox1.Visible = false;
			}

			// 绘制沉降图上注释
			DrawingSetSettlemenNote(bToCanvas);

			// Cleared only on a complete pass. Every early return leaves it true, so the next
			// paint recomputes.
			m_bReset = false;
		}

		/// <summary>
		/// Draws the map title centred above the inner area when it is enabled, then the regression
		/// and settlement notes through TFunctions.
		/// </summary>
		private void DrawingSetSettlemenNote(bool ToCanvas)
		{
			if (m_MapParameters.LineMapCfg.ThisCfg.m_bMapName)
			{
				GetSettlementMapName();

				double fX, fY;
				double fEstrangedDist;

				fEstrangedDist = 1;
				// Date type 6 with interval 0 needs 1.5 times the usual gap above the date labels.
				if (m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteDateType == 6 && m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteDateIntever == 0)
					fEstrangedDist = 1.5;

				m_pFun.m_font = new Font(m_pFun.FromBytesToString(m_MapParameters.LineMapCfg.ThisCfg.m_cOtherFontName), m_MapParameters.LineMapCfg.ThisCfg.m_iOtherFontSize);
				// The width of a sample date string, times the sine of the label angle, estimates
				// how high rotated date labels rise. Example: width 60 at 90° lifts the title by
				// 60.
				m_pFun.m_fontSize = m_MapParameters.Canvas.MeasureString(".1999.99.99.", m_pFun.m_font);

				if (m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteDateDirection == 0)
					fY = m_MapParameters.iInnerTop - m_MapParameters.iNameFontHeight * 1 - m_MapParameters.iNoteFontHeight * 2.2;
				else
					fY = m_MapParameters.iInnerTop - m_MapParameters.iNameFontHeight * 1.5 - fEstrangedDist * m_pFun.m_fontSize.Width * Math.Sin(m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteDateDirection/180.0*Math.PI);

				// When only the load band is shown, the title also moves up by the height of the T
				// range at scale fDrawingScaleT.
				if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine && m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
					fY -= (m_MapParameters.iMaxT - m_MapParameters.iMinT) * m_MapParameters.fDrawingScaleT;

				m_pFun.m_font = new Font(m_pFun.FromBytesToString(m_MapParameters.LineMapCfg.ThisCfg.m_cNameFontName), m_MapParameters.LineMapCfg.ThisCfg.m_iNameFontSize);
				m_pFun.m_fontSize = m_MapParameters.Canvas.MeasureString(m_cMapName, m_pFun.m_font);
				fX = (m_MapParameters.iInnerLeft + m_MapParameters.iInnerRight) / 2 - m_pFun.m_fontSize.Width / 2;

				if (ToCanvas)
					m_pFun.TextOutA(m_MapParameters.Canvas, fX, fY, m_cMapName);
				else
					m_DXFR14Form.TextToDxf(fX, m_MapParameters.iHeight - fY, 12, m_cMapName);
			}

			GetRegressNotes();
			m_MapParameters.iPointNo = 1;			// 绘制沉降图上注释的号，该用到其xPos
			m_pFun.DrawingSetSettlemenNote(ToCanvas, m_iDrawDirection, m_MapParameters, m_iMapType, "高", "水位", "变化", "", 1000);
		}

		/// <summary>
		/// Fills the regression fields of m_MapParameters for the selected curve. A negative curve
		/// number or no regression leaves bCanNoteRegress false.
		/// </summary>
		private void GetRegressNotes()
		{
			m_MapParameters.bCanNoteRegress = false;

			if (!m_MapParameters.bHaveRegressed || m_iCurrentRegressCurve < 0)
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

			// 预测速度线与回归曲线交点处的日期
			if (m_iCurrentRegressCurve == 19)
				m_MapParameters.fPrefictSpeedDate = GetALLFunctionsSpeedDate((m_MapParameters.LineMapCfg.ThisCfg.m_fPrefictSpeed * m_fPrefictSpeedCof) / m_fRegDays);
			else
				m_MapParameters.fPrefictSpeedDate = GetFunctionsSpeedDate((m_MapParameters.LineMapCfg.ThisCfg.m_fPrefictSpeed * m_fPrefictSpeedCof) / m_fRegDays, m_iCurrentRegressCurve);

			// Dividing by one minute in days multiplies by 1440.
			m_MapParameters.fPrefictSpeedDate = m_MapParameters.fPrefictSpeedDate / m_fRegDays;		// 转化为分钟
			m_MapParameters.bPrefictSpeedDateOk = false;
			string cTempNote;
			// Only predictions later than the regression start point are used, and they are stored
			// as an offset from that point.
			if (m_MapParameters.fPrefictSpeedDate > m_pRegressStartPoint.ThisData.Days)					// 大于开始天数时才合理
			{
				m_MapParameters.bPrefictSpeedDateOk = true;
				m_MapParameters.fPrefictSpeedDate = m_MapParameters.fPrefictSpeedDate - m_pRegressStartPoint.ThisData.Days;

				m_MapParameters.iCurrentDay[0] = m_pRegressStartPoint.ThisData.Year;
				m_MapParameters.iCurrentDay[1] = m_pRegressStartPoint.ThisData.Month;
				m_MapParameters.iCurrentDay[2] = m_pRegressStartPoint.ThisData.Day;
				m_MapParameters.iCurrentDay[3] = m_pRegressStartPoint.ThisData.cHour;
				m_MapParameters.iCurrentDay[4] = m_pRegressStartPoint.ThisData.cMinute;

				// iCurrentDay holds the start point's date before this call. The copy that follows
				// takes iCurrentDay as GetDateNote100 leaves it.
				cTempNote = m_pFun.GetDateNote100((int)m_MapParameters.fPrefictSpeedDate, m_MapParameters, m_iTimeUnit);

				m_MapParameters.iPrefictSpeedDate[0] = m_MapParameters.iCurrentDay[0];
				m_MapParameters.iPrefictSpeedDate[1] = m_MapParameters.iCurrentDay[1];
				m_MapParameters.iPrefictSpeedDate[2] = m_MapParameters.iCurrentDay[2];
				m_MapParameters.iPrefictSpeedDate[3] = m_MapParameters.iCurrentDay[3];
				m_MapParameters.iPrefictSpeedDate[4] = m_MapParameters.iCurrentDay[4];
			}

			// 预测H的比较单位
			m_fMinutesOfPrefictH = m_MapParameters.LineMapCfg.ThisCfg.m_fPrefictH * m_pFun.GetMinutesOfPrefictHCof(m_MapParameters.LineMapCfg.ThisCfg.m_cPrefictHType);
			// 预测H线与回归曲线交点处的y值及沉降值，现增加一个预测日期
			m_MapParameters.fCalculateDateH = m_fMinutesOfPrefictH + m_pRegressStartPoint.ThisData.Days;
			if (m_iCurrentRegressCurve == 19)
				m_MapParameters.fCalculateDateH = GetALLFunctionsY(m_MapParameters.fCalculateDateH);
			else
				m_MapParameters.fCalculateDateH = GetFunctionsY(m_MapParameters.fCalculateDateH, m_iCurrentRegressCurve);
			// The predicted value is taken relative to the start point's H measured from fh0.
			m_MapParameters.fCalculateDateDH = m_MapParameters.fCalculateDateH - (m_pRegressStartPoint.ThisData.H - m_MapParameters.fh0);

			// 预测差分速度与回归曲线交点处的y值及沉降速度，现增加一个预测日期
			m_MapParameters.fCalculateDateSpeed = m_fMinutesOfPrefictH + m_pRegressStartPoint.ThisData.Days;
			if (m_iCurrentRegressCurve == 19)
				m_MapParameters.fCalculateDateSpeed = GetALLFunctionsSpeedY(m_MapParameters.fCalculateDateSpeed);
			else
				m_MapParameters.fCalculateDateSpeed = GetFunctionsSpeedY(m_MapParameters.fCalculateDateSpeed, m_iCurrentRegressCurve);
			// Multiplying by one minute in days turns the per-minute speed back into the form used
			// on the map.
			m_MapParameters.fCalculateDateSpeed = m_MapParameters.fCalculateDateSpeed * m_fRegDays;

			// 转日期
			m_MapParameters.iCurrentDay[0] = m_pRegressStartPoint.ThisData.Year;
			m_MapParameters.iCurrentDay[1] = m_pRegressStartPoint.ThisData.Month;
			m_MapParameters.iCurrentDay[2] = m_pRegressStartPoint.ThisData.Day;
			m_MapParameters.iCurrentDay[3] = m_pRegressStartPoint.ThisData.cHour;
			m_MapParameters.iCurrentDay[4] = m_pRegressStartPoint.ThisData.cMinute;

			// iCurrentDay was reset to the start point just above, so this date starts from the
			// same origin as the speed date.
			cTempNote = m_pFun.GetDateNote100((int)m_fMinutesOfPrefictH, m_MapParameters, m_iTimeUnit);

			m_MapParameters.iCalculateDate[0] = m_MapParameters.iCurrentDay[0];
			m_MapParameters.iCalculateDate[1] = m_MapParameters.iCurrentDay[1];
			m_MapParameters.iCalculateDate[2] = m_MapParameters.iCurrentDay[2];
			m_MapParameters.iCalculateDate[3] = m_MapParameters.iCurrentDay[3];
			m_MapParameters.iCalculateDate[4] = m_MapParameters.iCurrentDay[4];
		}

		// 根据speed值取得分段回归计算式中的speed值，得到当前Speed=1的时间值（day分数形式）
		private double GetALLFunctionsSpeedDate(double Speed)
		{
			// Mixes the speed dates of the listed curves with weights (1/p)/Σ(1/p), where p is
			// column 6 of each curve's row. Example: p values 2 and 6 give fGrandH 1.5 and weights
			// 0.75 and 0.25. Only list slots 0–18 are read, and with no listed curve the sum stays
			// 0.
			double fY = 0.0;
			double fTemp;
			double fGrandH;
			int i = 0;

			for (; i < 19; i++)
			{
				if (m_iRegressDrawingList[i] < 0)
					continue;
				fY += 1 / (m_fFunctionsParamaters[m_iRegressDrawingList[i], 6]);
			}

			fGrandH = 1 / fY;
			fY = 0.0;

			for (i = 0; i < 19; i++)
			{
				if (m_iRegressDrawingList[i] < 0)
					continue;

				fTemp = fGrandH / (m_fFunctionsParamaters[m_iRegressDrawingList[i], 6]);
				fY = fY + fTemp * GetFunctionsSpeedDate(Speed, m_iRegressDrawingList[i]);
			}

			return fY;

		}
	}
}
