/*
 * Shows an area settlement contour map for the current project. The buildings and layers ticked in
 * a separate checklist become a chain of TMapOfBuilding nodes headed by m_MapOfProjects. Their
 * settlement points are merged into one area map, which is triangulated and searched for contour
 * lines. Every paint goes through pictureBox1_Paint to DrawMap, where m_bHaveLoadedData,
 * m_bSearchCurveLine and iDealWithScale decide how much is rebuilt before drawing. Mouse handlers
 * pan, zoom, and catch triangles, note points and point labels, marking them with reversible red
 * frames. Bitmap, print and DXF export set m_iCanvasType, repaint synchronously through the same
 * DrawMap, then restore the screen view.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Settlement10x
{
	/// <summary>
	/// The only paint entry is pictureBox1_Paint. The form's own Paint handler just forwards to it
	/// after checking the working node.
	/// </summary>
	public class ST_AreoContoursForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem Reloadata;
		private System.Windows.Forms.ToolStripMenuItem SetMapScale1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem SelectBuildingItem;
		private System.Windows.Forms.ToolStripMenuItem LetteringNote;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripMenuItem ShowTriangles;
		private System.Windows.Forms.ToolStripMenuItem DeleteTriangle;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripMenuItem PictureSaveToFile;
		private System.Windows.Forms.ToolStripMenuItem DXFR141;
		private System.Windows.Forms.ToolStripMenuItem PrintPicture;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private System.Windows.Forms.ToolStripMenuItem MapCfg;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.NumericUpDown numericUpDown2;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.NumericUpDown numericUpDown1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.ComboBox comboBox2;
		/// <summary>
		/// Polls m_BCheckListForm every 200 ms while the building checklist is open, because that
		/// form reports changes through a flag rather than an event.
		/// </summary>
		private Timer timer1;
		private SaveFileDialog saveFileDialog1;
		private PrintPreviewDialog printPreviewDialog1;
		private ToolStripMenuItem SavePointsData;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// comg.CurrentProject must already be set, since its Cfg is read here. m_cSTPjsData is not
		/// set here; the caller must assign it before any control handler marks the data unsaved.
		/// </summary>
		public ST_AreoContoursForm(TCommonMessage comg, string name, int iMapType)
		{
			InitializeComponent();

			// The designer does not wire MouseWheel, so it is hooked here so the wheel can zoom
			// the picture box.
			this.pictureBox1.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseWheel);

			
			m_pCommonMessage = comg;
			m_cProjectName = name;
			m_iMapType=iMapType;

			m_pSysconfig = m_pCommonMessage.CurrentProject.Cfg;
			
			// Loads the cursor from a resource embedded next to this form's type.
			// LetteringNote_Click switches between this cursor and a cross cursor.
			this.Cursor = new Cursor(this.GetType(), "CursorHand.cur");
			// Must run after InitializeComponent, because it repositions the panel controls
			// created there.
			AdjustNoteBoxDis();
		}
		
		 
		/// <summary>
		/// Head node of a list holding the layer clones made in SetBuildingOfProjects. New nodes
		/// are inserted right after this head, so the cloned buildings the map nodes point to stay
		/// referenced by the form.
		/// </summary>
		private TBuildingsLinker m_aTBuildingsLinker=new TBuildingsLinker();
		/// <summary>
		/// Singly linked list node holding one Building. The head instance stores no building.
		/// </summary>
		private class TBuildingsLinker
		{
			public Building pBuilding;
			public TBuildingsLinker Next;
			public TBuildingsLinker()
			{
				pBuilding = null;
				Next=null;
			}
		};

		/// <summary>
		/// Chains the toolbar controls left to right, pairwise in reading order. The interval label
		/// and the smoothing label start 20 pixels after the control before them, so the three
		/// groups stay apart whatever width the text gives each label.
		/// </summary>
		private void AdjustNoteBoxDis()
		{
			m_pFun.AdjustToRight(label5, comboBox1);
			m_pFun.AdjustToRight(comboBox1, label2);
			m_pFun.AdjustToRight(label2, comboBox2);
			m_pFun.AdjustToRight(comboBox2, label3);

			label1.Left = label3.Right + 20;
			m_pFun.AdjustToRight(label1, numericUpDown1);
			m_pFun.AdjustToRight(numericUpDown1, label4);
			label6.Left = label4.Right + 20;
			m_pFun.AdjustToRight(label6, numericUpDown2);
		}

		/// <summary>
		/// Checklist of buildings and layers. Its ticked items decide which maps
		/// SetBuildingOfProjects builds. It is created once with the form and disposed in
		/// FormClosing.
		/// </summary>
		private BuildingCheckListForm m_BCheckListForm = new BuildingCheckListForm();

		/// <summary>
		/// If TestCurrentNode closed the form because no building could be listed, nothing is
		/// drawn.
		/// </summary>
		private void ST_AreoContoursForm_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if(!TestCurrentNode()) 
				return;

			pictureBox1.Refresh();

		}

		/// <summary>
		/// Drawing target read by DrawMap and pictureBox1_Paint: 0 is the screen, 1 is m_Bitmap and
		/// 3 is DXF through m_DXFR14Form. Case 2 only leaves the 10x10 defaults.
		/// </summary>
		private int m_iCanvasType = 0;
		public TSettlementData m_cSTPjsData = null;
		/// <summary>
		/// Head of the list of user-deleted triangles, keyed by their three vertex names. Because
		/// it stores names, the deletions can be re-applied to every newly built triangle net. A
		/// reload resets it to null.
		/// </summary>
		private TDeletedTriangle m_TDeletedTriangles=null;
		/// <summary>
		/// Triangle under the mouse while triangles are shown. DeleteTriangle_Click acts on it, and
		/// DrawMap highlights it.
		/// </summary>
		private TTriangle m_TCurrentTriangle=null;
		/// <summary>
		/// Head of the contour notes the user placed. It is null until the first note is added, and
		/// it is dropped whenever contours are searched again, because the contour lines the notes
		/// sat on may have moved.
		/// </summary>
		private TVertix m_pNodeLetterings = null;
		/// <summary>
		/// Filled by the contour catch in pictureBox1_MouseMove with the x, y and h of the contour
		/// point nearest the mouse. MouseDown copies it into a new note.
		/// </summary>
		private TVertix m_CatchedNote = new TVertix();

		/// <summary>
		/// Screen coordinates of the last point passed to RV_MoveTo or RV_LineTo, so consecutive
		/// RV_LineTo calls draw a connected outline.
		/// </summary>
		private System.Drawing.Point m_p1 = System.Drawing.Point.Empty;
		private System.Drawing.Point m_p2 = Point.Empty; 

		/// <summary>
		/// Number of points with Checked equal to 7 in the last layer counted by TestCurrentNode.
		/// When this count changes, the map is reloaded.
		/// </summary>
		private int m_iMCurrentPointNum = 0;
		
		/// <summary>
		/// Set whenever contour lines must be traced again: after a reload, a new area net, a
		/// triangle deletion, a new interval or smoothing value, or a new period. DrawMap clears it
		/// after searching.
		/// </summary>
		private bool m_bSearchCurveLine;
		/// <summary>
		/// True while MouseMove has caught a contour point in lettering mode. MouseDown uses it
		/// once and clears it.
		/// </summary>
		private bool m_bHaveCatched;
		private TreeNode m_cCurrentNode = null;
		/// <summary>
		/// False forces DrawMap to rebuild every map on the next paint. Input handlers ignore
		/// events while it is false, which also mutes the change events fired while
		/// SetEquMapsParameters fills the controls.
		/// </summary>
		public bool m_bHaveLoadedData=false;
		private string m_cMapName;

		/// <summary>
		/// Head node shared by all maps. It carries the scale, scroll positions, borders, time
		/// range and configuration. Its Next points to the building maps for DrawBuildings and to
		/// the area map for contour work.
		/// </summary>
		private TMapOfBuilding m_MapOfProjects = new TMapOfBuilding();
		private TFunctions m_pFun = new TFunctions();
		/// <summary>
		/// Head of the point-label positions filled by DrawBuildings. In each node, sv[0] and sv[1]
		/// are the label offset in pixels from the point, and iFromToDate[0] and iFromToDate[1] are
		/// used as the label box width and height.
		/// </summary>
		private TVertix m_PositionPoints = new TVertix();
		private int m_iMouseDownX, m_iMouseDownY;
		private string m_cProjectName;
		private SysConfig m_pSysconfig;
		private TCommonMessage m_pCommonMessage;
		private int m_iMapType;
		/// <summary>
		/// First building map in the chain, as linked behind m_MapOfProjects by
		/// SetBuildingOfProjects.
		/// </summary>
		private TMapOfBuilding m_pMapOfBuld = null;
		/// <summary>
		/// Single map whose settlement points merge those of every building map. It is created once
		/// and kept across reloads; only its points, net and configuration are refreshed.
		/// </summary>
		private TMapOfBuilding m_pMapOfAreo = null;
		private TSTProject m_cCurrentProject=null;
		private Building m_cCurrentBuilding=null;
		/// <summary>
		/// Result of m_pFun.GetTCB for the current building and layer. TestCurrentNode counts its
		/// points, and MapCfg_Click passes it to the configuration dialog.
		/// </summary>
		private Building m_cTCB = null;
		/// <summary>
		/// Point label under the mouse, or null. While it is set and the left button is held,
		/// moving the mouse drags the label instead of panning the map.
		/// </summary>
		private TVertix m_CatchedSettlementName=null;
		private bool m_bMoveSettlementName=false;



		/// <summary>
		/// Detects whether the working node, project or building changed since the last paint, and
		/// whether the current layer's count of points marked 7 changed. Either case clears
		/// m_bHaveLoadedData. It returns false only after the checklist could not be filled and the
		/// form has been closed.
		/// </summary>
		private bool TestCurrentNode()
		{
			//如果画图标志没有清零，说明工作状态根上一次绘图时没有变化，可以不必处理而直接绘图
 			if(m_cCurrentNode != m_pCommonMessage.CurrentNode)
			{
				// The project and building are compared only when the node itself changed, so the
				// same node keeps its loaded map.
				m_cCurrentNode = m_pCommonMessage.CurrentNode;
				//检查是否建筑物被转换，如果发生转换，则需要设置图幅数据
				if(m_cCurrentProject != m_pCommonMessage.CurrentProject || 
					m_cCurrentBuilding != m_pCommonMessage.CurrentBuilding)
				{
					m_cCurrentProject = m_pCommonMessage.CurrentProject;
					m_cCurrentBuilding = m_pCommonMessage.CurrentBuilding;
					m_iMCurrentPointNum = 0;
					
					// Closes the form when the rebuilt checklist reports false, which is the
					// checked state of its last added item. For example, a project whose only
					// listed building has Checked equal to 5 adds one unticked item and closes the
					// form.
					if(!CreateTheCheckListBoxOfBuilding()) 
					{  
						Close();
						return false;
					}

					// A new project or building makes DrawMap rebuild everything on the next
					// paint.
					m_bHaveLoadedData=false;
				}
			}
			//  如果工作状态根上一次一样，可以检查测量数据是否有变化，
			//  如果发生变化，则要重新设置绘图数据和绘图，而且，还要把基点作为已知点传给图幅成员数据。
	
			m_cTCB=m_pFun.GetTCB(m_pCommonMessage.CurrentBuilding, 
				m_pCommonMessage.CurrentBuildingLayer);

			// The point count applies only when m_cTCB has BuildingID 0 or 13. Otherwise
			// m_iMCurrentPointNum keeps its last value.
			if(m_cTCB != null)
				if(m_cTCB.ThisData.BuildingID == 0 || m_cTCB.ThisData.BuildingID == 13)
			{
				int iNo = 0;
				for(SettlementPoints pPoints = m_cTCB.SNext; 
					pPoints!=null; 
					pPoints = pPoints.Next)
				{
					if(pPoints.ThisData.Checked == 7)
						iNo++;
				}
				// For example, if a layer goes from 12 to 13 points marked 7, the map reloads
				// once, and later paints with 13 points change nothing.
				if(iNo!=m_iMCurrentPointNum)
				{					
					m_iMCurrentPointNum = iNo;
					m_bHaveLoadedData=false;
				}
			}
	
			return true;
		}

		/// <summary>
		/// Refills the checklist from the current project. For types 2 and 3 only the current
		/// building is listed; for type 4 and above, all buildings are. It returns the checked
		/// state given to the last item, or false if nothing was added.
		/// </summary>
		private bool CreateTheCheckListBoxOfBuilding()
		{
			int		iCheckID;
			Building pBuilding,pBuilding1;
			bool	bShow=false,bFirst;
			string	strLayer="";

			//不让发生点击消息
			m_BCheckListForm.checkedListBox1.Enabled=false;
			// Clearing drops any earlier ticks, so a change of project or building resets the
			// selection to the defaults set below.
			m_BCheckListForm.checkedListBox1.Items.Clear();
			
			bShow = false;

			//把总工程的所有建筑物加进来。
			pBuilding = m_cCurrentProject.BNext;
			for(;pBuilding!=null;pBuilding = pBuilding.BNext)
			{
				// A building's own map (types 2 and 3) lists only the current building and layer.
				if(m_iMapType < 4 && pBuilding != m_cCurrentBuilding)
					continue;
				// Buildings carrying either of the two fixed names are never listed.
				if(m_pFun.CompareBytes(pBuilding.ThisData.BuildingName,"工作基点")!=0 && m_pFun.CompareBytes(pBuilding.ThisData.BuildingName,"基点高差")!=0)
				{
					// A building with BuildingID 0 becomes one item for the whole building. It is
					// ticked unless its Checked value is 5.
					if(pBuilding.ThisData.BuildingID==0)
					{
						pBuilding1=pBuilding;
						strLayer=m_pFun.FromBytesToString(pBuilding.ThisData.BuildingName);
						CheckedListBoxItem clbif =new CheckedListBoxItem(strLayer, pBuilding);
						iCheckID=m_BCheckListForm.checkedListBox1.Items.Add(clbif);
					
						bShow=false;
						if(pBuilding.ThisData.Checked != 5)
							bShow = true;
						m_BCheckListForm.checkedListBox1.SetItemChecked(iCheckID,bShow);
					}
					else
					{
						// Each layer with BuildingID 13 and Checked other than 5 becomes an item
						// named "building-layer". For map types below 4, only the current layer
						// qualifies. Only the first qualifying layer of a building starts ticked.
						bFirst=true;
						pBuilding1 = pBuilding.NextLayers;
						for(;pBuilding1!=null;pBuilding1 = pBuilding1.BNext)
						{
							if(pBuilding1.ThisData.BuildingID==13 && 
								pBuilding1.ThisData.Checked!=5 &&
								(m_iMapType >= 4 || pBuilding1 == m_pCommonMessage.CurrentBuildingLayer))
							{
								strLayer=m_pFun.FromBytesToString(pBuilding.ThisData.BuildingName)+"-";
								strLayer+=m_pFun.FromBytesToString(pBuilding1.ThisData.BuildingName);
								// The item value is the parent building, not the layer.
								// SetBuildingOfProjects finds the layer again by splitting this
								// text at '-' and taking the second part as the layer name.
								CheckedListBoxItem clbif =new CheckedListBoxItem(strLayer, pBuilding);
								iCheckID=m_BCheckListForm.checkedListBox1.Items.Add(clbif);
							
								bShow=false;
							
								if(bFirst)
								{
									bFirst=false;
									bShow=true;
								}
								m_BCheckListForm.checkedListBox1.SetItemChecked(iCheckID,bShow);
							}
						}
					}
				}
			}
			
			//允许发生点击消息
			m_BCheckListForm.checkedListBox1.Enabled=true;

			return bShow;
		}


		/// <summary>
		/// Renders the whole map onto cCanvas in a fixed order: rebuild if needed, building
		/// outlines, area points and net, deleted triangles, contour search, border, contours,
		/// optional triangle net, map name, then notes. Later steps read what earlier ones left in
		/// m_MapOfProjects and its chain.
		/// </summary>
		private void DrawMap(System.Drawing.Graphics cCanvas)
		{
			int iCanvasWidth = 10;
			int iCanvasHeight=  10;

			
			// A reload rebuilds the maps and time range from the checklist. It also discards the
			// deleted triangles, notes and label positions, which belong to the old data, and
			// forces a contour search.
			if(!m_bHaveLoadedData) 
			{
				SetEquMapsParameters();

				m_TDeletedTriangles = null;
				m_pFun.DeleteVertixes(m_pNodeLetterings);
				m_pNodeLetterings = null;
				m_pFun.DeleteVertixes(m_PositionPoints.Next);
				m_PositionPoints.Next = null;
				
				m_TCurrentTriangle = null;
				
				m_bHaveLoadedData=true;

				m_bSearchCurveLine = true;
			}

			m_MapOfProjects.Canvas=cCanvas;

			bool	bToCanvas=true,	bToCanvasOrDxf=true;
			// Screen and bitmap drawing pass the target size to DrawBuildings. The DXF case turns
			// off both canvas flags, and the routines below then write to m_DXFR14Form instead.
			switch(m_iCanvasType)
			{
				//屏幕画图
				case 0:
					m_MapOfProjects.Canvas=cCanvas;
					//其他的画图对象都要被创建图形对象,不管绘图时是否会用到
					m_pMapOfAreo.Canvas=cCanvas;

					iCanvasWidth = pictureBox1.Width;
					iCanvasHeight = pictureBox1.Height;	
					break;
				//保存图片文件画图
				case 1:
					m_MapOfProjects.Canvas=cCanvas;
					
					//其他的画图对象都要被创建图形对象,不管绘图时是否会用到
					m_pMapOfAreo.Canvas=cCanvas;
					
					iCanvasWidth = m_Bitmap.Width;
					iCanvasHeight = m_Bitmap.Height;
					break;
				case 2:
					break;
				//DXF文件
				case 3:
					bToCanvas=false;
					bToCanvasOrDxf=false;
					m_MapOfProjects.Canvas=cCanvas;

					iCanvasWidth = this.Width;
					iCanvasHeight = this.Height;
					break;
			}

			//这两个是共有数据，
			m_pMapOfAreo.iDealWithScale= m_MapOfProjects.iDealWithScale;
			
			// The chain behind the head is set to the building maps first, so DrawBuildings draws
			// each building and fills its settlement points and the label positions.
			m_MapOfProjects.Next=m_pMapOfBuld;
			m_pFun.DrawBuildings(bToCanvas, bToCanvasOrDxf, 
				iCanvasWidth, iCanvasHeight, 
				false, 
				false, 
				false/*显示测量点根号M*/, false/*3.0显示沉降点*/,
				m_MapOfProjects, m_PositionPoints, 1);

			//曲线图只在所有的建筑物外画，所以要屏蔽下面这段代码
			if(!m_MapOfProjects.CurveMapCfg.ThisCfg.m_bCurveOnlyInBuilding)
			{
				//计算范围（区域）沉降曲线
				if(m_pMapOfAreo.iDealWithScale==0 || m_pMapOfAreo.iDealWithScale==1)
				{
					// The area points and net are rebuilt only when iDealWithScale is 0 (after a
					// reload) or 1 (after a period change). Setting it to -1 lets later paints
					// reuse the net until one of those events happens again.
					AddSettlementPointsToAreaProjects();	
					m_pFun.DeleteTriangles(m_pMapOfAreo.pTriangleNetOfSettlementPoints);
					m_pMapOfAreo.pTriangleNetOfSettlementPoints=
						m_pFun.BuildTriangleNet(m_pMapOfAreo.pSettlementPoints,null);
					
					m_bSearchCurveLine = true;
					m_pMapOfAreo.iDealWithScale=-1;
				}

				// From here on the head's chain is the single area map, so the border, contour,
				// triangle and search routines that walk from Next work on the merged points only.
				m_pFun.SEtMapOfBuildings(m_MapOfProjects, m_pMapOfAreo);
				m_MapOfProjects.Next=m_pMapOfAreo;
			}

			// Recorded deletions are applied on every paint because the net may have been rebuilt
			// since. Any removal sets m_bSearchCurveLine so the contours follow the trimmed net.
			SetDeleteTrianglesOfProjects(m_MapOfProjects);

			if(m_bSearchCurveLine)
			{
				SearchCurveLineOfProjects(m_MapOfProjects);
			
				m_bSearchCurveLine = false;

				// Notes are dropped after each search because they were placed on the previous
				// contour lines.
				m_pFun.DeleteVertixes(m_pNodeLetterings);
				m_pNodeLetterings=null;
			}					

			//曲线图只在所有的建筑物外画建筑物边框的代码
			if(!m_MapOfProjects.CurveMapCfg.ThisCfg.m_bCurveOnlyInBuilding)
				DrawingTheBorderOfBuildingOfProjects(bToCanvas, m_MapOfProjects);

			//画沉降曲线
			DrawingTheContoursOfBuildingOfProjects(bToCanvas,(int)numericUpDown2.Value,
				m_MapOfProjects, 0, 0, false,null);		
								
	
			//显示三角网
			if(ShowTriangles.Checked)
				DrawTrangleNetOfBuildingOfProjects(1, m_MapOfProjects, m_TCurrentTriangle);

			
			//绘图名
			DrawingMapName(bToCanvas);

			//绘制沉降注记
			m_pFun.DrawingNoteLetterings(bToCanvas,m_pNodeLetterings, m_MapOfProjects, 
				pictureBox1.BackColor, Color.Black, 1);
		}
			
		/// <summary>
		/// Takes the map name from m_pFun and draws it if the configuration enables it. Its left
		/// edge is (iInnerLeft + iInnerRight - textWidth) / 2; for example, an inner frame from 100
		/// to 700 and text 200 wide gives 300. The width is divided by fCofForPrinter into map
		/// units and multiplied back when drawing. DXF output flips y against iHeight.
		/// </summary>
		private void DrawingMapName(bool ToCanvas)
		{
			m_cMapName=m_pFun.GetMapsName(m_MapOfProjects);
	
			m_pFun.SetFont(m_MapOfProjects.CurveMapCfg.ThisCfg.m_cNameFontName, 
				m_MapOfProjects.CurveMapCfg.ThisCfg.m_iNameFontSize);
		
			if(m_MapOfProjects.CurveMapCfg.ThisCfg.m_bMapName)
			{
				int	iTextWidth = (int)(m_pFun.TextSize(m_MapOfProjects.Canvas, 
					m_cMapName, 0)/m_MapOfProjects.fCofForPrinter);
				iTextWidth = (m_MapOfProjects.iInnerLeft + 
					m_MapOfProjects.iInnerRight - iTextWidth)/2;
				if(ToCanvas)
					m_pFun.TextOutA(m_MapOfProjects.Canvas, 
						iTextWidth*m_MapOfProjects.fCofForPrinter, 
						(m_MapOfProjects.iInnerTop - m_MapOfProjects.fMinMapBorderY + 
						m_MapOfProjects.iNameFontHeight)*m_MapOfProjects.fCofForPrinter, m_cMapName);
				else
					m_DXFR14Form.TextToDxf(iTextWidth, 
						m_MapOfProjects.iHeight - (
						m_MapOfProjects.iInnerTop - m_MapOfProjects.fMinMapBorderY + 
						m_MapOfProjects.iNameFontHeight), 
						12, m_cMapName);
			}
		}

		
		/********************************************************

									三角网
									
		********************************************************/

		//画三角网
		private void DrawTrangleNetOfBuildingOfProjects(int BorderOrPoints, 
			TMapOfBuilding pMapOfPjs, TTriangle CurrentT)
		{
			

			// Draws the net of every map behind the head, which after DrawMap is the area map when
			// curves are drawn outside buildings.
			for(TMapOfBuilding p = pMapOfPjs.Next; p!=null;p=p.Next)
			{
				m_pFun.DrawTrangleNet(BorderOrPoints, p, CurrentT);
			}
			
		}

		//画沉降线
		private bool DrawingTheContoursOfBuildingOfProjects(bool ToCanvas, 
			int Smoothing, TMapOfBuilding pMapOfPjs, double x, double y, 
			bool Catch, TVertix pCatched)
		{	
			bool bCatched = false;
			// With Catch set, this tests x and y against the contours instead of only drawing
			// them, and returns true at the first map that catches a point into pCatched. Without
			// Catch, it returns the last map's result.
			for(TMapOfBuilding p = pMapOfPjs.Next; p!=null;p=p.Next)
			{
				bCatched = m_pFun.DrawingTheContoursOfBuilding(ToCanvas, Smoothing, 
					m_MapOfProjects.CurveMapCfg.ThisCfg.m_bCurveOnlyInBuilding, 
					p, x, y,
					Catch, pCatched);
				if(bCatched && Catch)
					return true;
			}

			return bCatched;
		}

		//画边框
		private void DrawingTheBorderOfBuildingOfProjects(bool ToCanvas, TMapOfBuilding pMapOfPjs)
		{
			// The inner frame is traced bottom-left, bottom-right, top-right, top-left and back to
			// close it. Coordinates are scaled by fCofForPrinter on a canvas, and written unscaled
			// to DXF with height iHeight for the y flip.
			if(ToCanvas)
			{
				m_pFun.m_pen.Color=Color.Black;
				m_pFun.MoveTo(pMapOfPjs.iInnerLeft*m_MapOfProjects.fCofForPrinter, 
					pMapOfPjs.iInnerBottom*m_MapOfProjects.fCofForPrinter);
				m_pFun.LineTo(m_MapOfProjects.Canvas, 
					pMapOfPjs.iInnerRight*m_MapOfProjects.fCofForPrinter, 
					pMapOfPjs.iInnerBottom*m_MapOfProjects.fCofForPrinter);
				m_pFun.LineTo(m_MapOfProjects.Canvas, 
					pMapOfPjs.iInnerRight*m_MapOfProjects.fCofForPrinter, 
					pMapOfPjs.iInnerTop*m_MapOfProjects.fCofForPrinter);
				m_pFun.LineTo(m_MapOfProjects.Canvas, 
					pMapOfPjs.iInnerLeft*m_MapOfProjects.fCofForPrinter, 
					pMapOfPjs.iInnerTop*m_MapOfProjects.fCofForPrinter);
				m_pFun.LineTo(m_MapOfProjects.Canvas, 
					pMapOfPjs.iInnerLeft*m_MapOfProjects.fCofForPrinter, 
					pMapOfPjs.iInnerBottom*m_MapOfProjects.fCofForPrinter);				
			}
			else
				m_pFun.DrawingADxfRect(m_DXFR14Form, pMapOfPjs.iHeight, 0, 
					pMapOfPjs.iInnerLeft, pMapOfPjs.iInnerBottom,
					pMapOfPjs.iInnerRight, pMapOfPjs.iInnerBottom,
					pMapOfPjs.iInnerRight, pMapOfPjs.iInnerTop,
					pMapOfPjs.iInnerLeft, pMapOfPjs.iInnerTop);
	
		}


		//搜索沉降曲线
		private void SearchCurveLineOfProjects(TMapOfBuilding pMapOfPjs)
		{
			// Each map takes the head's contour interval before its lines are searched, so a new
			// value in numericUpDown1 reaches every map.
			for(TMapOfBuilding p=pMapOfPjs.Next; p!=null; p=p.Next)
			{
				p.iCurrentHint = pMapOfPjs.iCurrentHint;
				p.pContours = m_pFun.SearchCurveLine(p, (int)numericUpDown2.Value);
			}
		}

		//修改三角网
		private void SetDeleteTrianglesOfProjects(TMapOfBuilding pMapOfPjs)
		{
			// Nothing is recorded until DeleteTriangle_Click creates the list head.
			if(m_TDeletedTriangles==null)
				return;
			
			for(TMapOfBuilding p = pMapOfPjs.Next;p!=null; p=p.Next)
			{	
				SetDeleteTriangles(p.pTriangleNetOfSettlementPoints);
			}
		}

		/// <summary>
		/// For each recorded deletion, removes the first live triangle (m_iStatus not 0) that has
		/// all three recorded names among its vertices, in any order. At most one triangle is
		/// removed per record on each call.
		/// </summary>
		private void SetDeleteTriangles(TTriangle pTriangles)
		{
			TTriangle pT;
			
			TDeletedTriangle p = m_TDeletedTriangles.Next;
			for(;p!=null;p=p.Next)
			{
			// 删除被删除的三角
				pT = pTriangles.Next;
				for(;pT!=null;pT=pT.Next)
				{
					if(pT.m_iStatus == 0)
						continue;
					if(!IfNameInTriangle(p.Name1, pT))
						continue;
					if(!IfNameInTriangle(p.Name2, pT))
						continue;
					if(!IfNameInTriangle(p.Name3, pT))
						continue;

					m_pFun.ReMoveATriangle(pTriangles, pT);
					m_bSearchCurveLine=true;
					
					break;
				}	
			}

		}


		/// <summary>
		/// Plain name equality against the three vertex names. A triangle matches a record only
		/// when all three names are found, which makes the vertex order unimportant.
		/// </summary>
		private bool IfNameInTriangle(string cName, TTriangle pTriangle)
		{
			for(int i=0;i<3;i++)
				if(cName == pTriangle.m_pVertix[i].Name)
					return true;
			
			return false;
		}

		

		/********************************************************

									范围
									
		********************************************************/

		//添加沉降点数据到区域
		private void AddSettlementPointsToAreaProjects()
		{
			// Rebuilds the area point list as clones of every building map's settlement points.
			// The head vertex's no field counts the usable points. This relies on DrawBuildings
			// having given each building map a pSettlementPoints head.
			m_pMapOfAreo.pSettlementPoints = m_pFun.DeleteVertixes(m_pMapOfAreo.pSettlementPoints);

			//添加沉降数据
			TMapOfBuilding pTMB;

			
			TVertix pVertix= new TVertix();
			pVertix.Next=null;
			pVertix.no=0 ;

			m_pMapOfAreo.pSettlementPoints = pVertix;
			
			for(pTMB=m_pMapOfBuld; pTMB!=null; pTMB=pTMB.Next)
			{
				TVertix pv=pTMB.pSettlementPoints.Next;
				
				for(;pv!=null;pv=pv.Next)
				{
				// 添加完成
					pVertix.Next = pv.Clone();
					pVertix = pVertix.Next;
					pVertix.Next = null;
					// The head's no field starts at 0 and rises by one per cloned point; the
					// duplicate pass below lowers it again.
					m_pMapOfAreo.pSettlementPoints.no++;
				}
			}


			//删除相同点
			m_pMapOfAreo.fMaxH = m_MapOfProjects.fMaxH;
			m_pMapOfAreo.fMinH = m_MapOfProjects.fMinH;

			// Pairwise pass over the list: any later point within 0.02 of a still-usable earlier
			// point gets no set to 0 and stays in the list. For example, points at (0, 0) and
			// (0.01, 0.01) lie about 0.014 apart, so the second is marked. Readers such as
			// SavePointsData skip nodes with no equal to 0.
			pVertix = m_pMapOfAreo.pSettlementPoints.Next;
			for(;pVertix!=null;pVertix=pVertix.Next)
			{
				if(pVertix.no == 0)
					continue;
				
				TVertix pv = pVertix.Next;
				for(;pv!=null;pv=pv.Next)
				{
					if(pv.no == 0)
						continue;

					double dis=(m_pFun.DS(pVertix.x, pVertix.y, 0, pv.x, pv.y, 0));

					//点与点之间的距离小于0.02米就去掉一个
					if(dis < 0.02)	
					{
						pv.no = 0;
						m_pMapOfAreo.pSettlementPoints.no--;
					}

				}
			}

		}


		//图幅设置,在这里，设置不同的绘图对象的绘图基本数据，诸如时间，时间文本。和比例尺。
		private void SetEquMapsParameters()
		{
			// Prepares all maps for drawing: builds the chain from the checklist, loads the
			// periods into both combo boxes, and restores the stored period range, interval, unit
			// and smoothing. It stops early when no building is ticked or no period exists.
			// SpeedEcof is a one-element array that GetSpeedUnit fills.
			double[] SpeedEcof=new double[1];

			if(!SetBuildingOfProjects())
			{
				return;
			}
		
			//初始化并设置从 ？期 到 ？期
			/***************************************************/
			m_pFun.SetTimesDateOfProjects(m_MapOfProjects, false);
			
			// Changing the combo boxes and numeric boxes here fires their change handlers, but
			// they return at once because m_bHaveLoadedData is still false at this point.
			comboBox1.Items.Clear();
			comboBox2.Items.Clear();
			m_pFun.AddTimesDatesToComboBox(m_MapOfProjects.TimesDate, comboBox1, comboBox2);
			if(comboBox1.Items.Count==0)
				return;

			//取得图幅配置数据
		
			if(m_MapOfProjects.CurveMapCfg.ThisCfg.m_iFromTime < 1 || 
				m_MapOfProjects.CurveMapCfg.ThisCfg.m_iFromTime > (comboBox1.Items.Count))
				m_MapOfProjects.CurveMapCfg.ThisCfg.m_iFromTime = 1;
			// A stored from-period outside 1..count is reset to 1, and a stored to-period outside
			// that range is reset to the last one. For example, with 5 periods, a from of 0 and a
			// to of 9 become indexes 0 and 4.
			comboBox1.SelectedIndex = m_MapOfProjects.CurveMapCfg.ThisCfg.m_iFromTime-1;

			if(m_MapOfProjects.CurveMapCfg.ThisCfg.m_iToTime < 1 || 
				m_MapOfProjects.CurveMapCfg.ThisCfg.m_iToTime > comboBox2.Items.Count)
				m_MapOfProjects.CurveMapCfg.ThisCfg.m_iToTime = comboBox2.Items.Count;
			comboBox2.SelectedIndex = m_MapOfProjects.CurveMapCfg.ThisCfg.m_iToTime-1;

			// When the configuration asks for the latest period, the to-box jumps to the last item
			// whatever m_iToTime holds.
			if(m_MapOfProjects.CurveMapCfg.ThisCfg.m_bToTheEnd)
				comboBox2.SelectedIndex = comboBox2.Items.Count-1;

			//等值距
			numericUpDown1.Value = m_MapOfProjects.CurveMapCfg.ThisCfg.m_iHIntVer;
			// The stored interval must lie within numericUpDown1's range of 1 to 1000, or the
			// NumericUpDown setter throws.
			m_MapOfProjects.iCurrentHint = m_MapOfProjects.CurveMapCfg.ThisCfg.m_iHIntVer;

			//绘图的单位
			m_MapOfProjects.cSpeedUnit = m_pFun.GetSpeedUnit(m_MapOfProjects.CurveMapCfg.ThisCfg.m_iSpeedUnit,
				m_MapOfProjects.CurveMapCfg.ThisCfg.m_iHUnit, SpeedEcof);
			// SpeedEcof[0] now holds the factor GetSpeedUnit chose for the configured speed and
			// height units.
			m_MapOfProjects.fSpeedEcof = SpeedEcof[0];

			//曲线光滑度
			if(m_MapOfProjects.CurveMapCfg.ThisCfg.m_iCurveSmoothing >=0 &&
				m_MapOfProjects.CurveMapCfg.ThisCfg.m_iCurveSmoothing <=9 )
				numericUpDown2.Value = m_MapOfProjects.CurveMapCfg.ThisCfg.m_iCurveSmoothing;
			else
				numericUpDown2.Value = 6;

			//绘图的单位
			if(m_iMapType ==2 || m_iMapType ==4)
				label4.Text = m_pFun.charUnit[m_MapOfProjects.CurveMapCfg.ThisCfg.m_iHUnit];
			else
				label4.Text = m_MapOfProjects.cSpeedUnit;
			
			//设置各类图的数据
			m_pFun.SetFromDayAndToDayOfBuildingByCFG(m_MapOfProjects, 
				comboBox1.SelectedIndex + 1, comboBox2.SelectedIndex+1,false);
		}

		//检查测量是图幅数据
		private bool SetBuildingOfProjects()
		{
			//取得建筑物
			m_MapOfProjects.Next = null;
			m_MapOfProjects.TimesDate =null;

			//初始化
			m_pFun.InitAMapOfBuilding(m_MapOfProjects);
			
			// The configuration is fetched again on every reload, so the changes MapCfg_Click
			// saves take effect here.
			m_MapOfProjects.CurveMapCfg = m_pFun.GetCurveMapCfg(m_pSysconfig, 13, m_iMapType);

			//设置树干数据
			m_MapOfProjects.pProject=m_cCurrentProject;
			m_MapOfProjects.pBuilding=m_cCurrentBuilding;

			m_MapOfProjects.iMapType=m_iMapType;
			m_MapOfProjects.iDealWithScale=0;	

			//处理分层建筑物,将最低层建筑物转换到最高层。
			int i;
			TMapOfBuilding p=m_MapOfProjects;
			p.Next=null;
			// Items are visited in checklist order, so the building maps follow the order in which
			// the buildings were listed.
			for(i=0; i < m_BCheckListForm.checkedListBox1.Items.Count; i++)
				if(m_BCheckListForm.checkedListBox1.GetItemChecked(i))
				{
					CheckedListBoxItem clbif=
						(CheckedListBoxItem)(m_BCheckListForm.checkedListBox1.Items[i]);
					Building pBuilding=(Building)(clbif.Value);

					// For buildings with BuildingID 1 or 2, the ticked text "building-layer" is
					// split at '-' and the layer with BuildingID 13 and that name is looked up
					// among the building's layers. If it is not found, the item is skipped.
					if(pBuilding.ThisData.BuildingID==1 || pBuilding.ThisData.BuildingID==2)
					{
						Building pBldKid=null;
		
						//取子建筑物名
						string strKidBuildingName=clbif.ToString();
						string[] strNameParts;
						strNameParts=strKidBuildingName.Split(new char[]{'-'});

						//找到子建筑物名，在建筑物中寻找对应的子建筑物。
						string strKidBldName="";
						if(strNameParts.Length>1)
						{
							strKidBldName=strNameParts[1];

							for(pBldKid=pBuilding.NextLayers;pBldKid!=null;pBldKid=pBldKid.BNext)
							{
								if(pBldKid.ThisData.BuildingID==13)
									if(m_pFun.FromBytesToString(pBldKid.ThisData.BuildingName)==strKidBldName)
									{
										break;
									}
							}
						}
						
						//如果不用子建筑物，则自行设置建筑物
						if(pBldKid!=null)
						{
							// The found layer is cloned and turned into a standalone building:
							// BuildingID 0, the parent's ONext, and the name "building-layer" in a
							// fresh 128-byte buffer. The clone is kept in m_aTBuildingsLinker.
							TBuildingsLinker pl=new TBuildingsLinker();
							
							pl.Next=m_aTBuildingsLinker.Next;
							m_aTBuildingsLinker.Next=pl;

							pl.pBuilding=pBldKid.Clone();
							pl.pBuilding.ThisData.BuildingID=0;
							pl.pBuilding.ONext=pBuilding.ONext;
							pl.pBuilding.ThisData.BuildingName=new byte[128];
							
							m_pFun.CopyStringToBytes(m_pFun.FromBytesToString(pBuilding.ThisData.BuildingName) + "-" + m_pFun.FromBytesToString(pBldKid.ThisData.BuildingName),pl.pBuilding.ThisData.BuildingName);
							pBuilding=pl.pBuilding;
						}
						else
							pBuilding=null;
						
					}

					if(pBuilding!=null)
					{
						// Appends a new map node at the tail, keeping the checklist order.
						p.Next = new TMapOfBuilding();
						p=p.Next;
						m_pFun.InitAMapOfBuilding(p);
						p.Canvas = m_MapOfProjects.Canvas;
						p.pProject = m_MapOfProjects.pProject;
						p.pBuilding = pBuilding;
						p.CurveMapCfg = m_MapOfProjects.CurveMapCfg;
						p.iMapType=m_iMapType;
						p.iDealWithScale=0;	
						p.Next=null; 
					}
				}

			m_pMapOfBuld=m_MapOfProjects.Next;

			// The area map is created only on the first load. Later loads reuse it, and the
			// iDealWithScale reset below makes DrawMap refill its points and net.
			if(m_pMapOfAreo == null)
			{
				//范围沉降图用
				m_pMapOfAreo=new TMapOfBuilding();
				m_pFun.InitAMapOfBuilding(m_pMapOfAreo);
				m_pMapOfAreo.Canvas = m_MapOfProjects.Canvas;
				m_pMapOfAreo.pProject=m_MapOfProjects.pProject;
				m_pMapOfAreo.pBuilding=m_cCurrentBuilding;
				m_pMapOfAreo.CurveMapCfg = m_MapOfProjects.CurveMapCfg;
				m_pMapOfAreo.iMapType=m_iMapType;
			}
			m_pMapOfAreo.iDealWithScale=0;	

			if(m_MapOfProjects.Next == null)
				return false;
			return true;
		}


		/********************************************************

									鼠标操作
									
		********************************************************/

		private double m_fDpiX=1,m_fDpiY=1;
		
		/// <summary>
		/// Redraws the map for screen, bitmap or DXF, whichever m_iCanvasType selects. Export code
		/// triggers it with Refresh, which paints at once, so the chosen target is used before the
		/// caller restores it.
		/// </summary>
		private void pictureBox1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Mono paints no form covered by its controls, so the first picture paint runs the form's check.
			if(m_cCurrentProject == null && !TestCurrentNode())
				return;
			Graphics cCanvas=e.Graphics;

			// In bitmap mode the picture box's own Graphics is ignored and the map is drawn into
			// m_Bitmap instead.
			if(m_iCanvasType == 1)
				cCanvas=Graphics.FromImage(m_Bitmap);

			// The DPI of the last target is kept for the map-size dialog opened by
			// SetMapScale1_Click.
			m_fDpiX=cCanvas.DpiX;
			m_fDpiY=cCanvas.DpiY;

			DrawMap(cCanvas);
		}

		/// <summary>
		/// Records where the left button went down, as the anchor for dragging. In lettering mode,
		/// a click on a caught contour point that is not on a point label adds a note at that
		/// point's x, y and h.
		/// </summary>
		private void pictureBox1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(!m_bHaveLoadedData) 
				return;

			if(e.Button != MouseButtons.Left) 
				return;
			
			m_iMouseDownX = e.X;
			m_iMouseDownY = e.Y;

			//增加注记
			 
			if(LetteringNote.Checked && m_bHaveCatched
				&& m_CatchedSettlementName==null)
			{
				if(m_pNodeLetterings==null)
				{
					m_pNodeLetterings=new TVertix();
					m_pNodeLetterings.Next=null;
				}

				TVertix p=new TVertix();
				p.x=m_CatchedNote.x;
				p.y=m_CatchedNote.y;
				p.h=m_CatchedNote.h;
				
				// New notes go right after the head, so the newest note is first in the list.
				p.Next = m_pNodeLetterings.Next;
				m_pNodeLetterings.Next=p;

				m_bHaveCatched=false;
				// Erases the catch frame, since the note itself is drawn by the repaint that
				// follows.
				DrawingLetteringFram(null, m_MapOfProjects);
				pictureBox1.Refresh();
			}
		}

		//注记,注记的时候可以任意拉动一个矩形。直接选择一个注记到注记拖动过程中原始注记不可视。
		//注记按矩形选择，注记的坐标定位首先根据
		//m_ThisMapName.cx,m_ThisMapName.cy决定，然后扩展到整个矩形中，
		//拉动注记矩形。

		public void DrawingLetteringFram(TVertix pNodeLettering, TMapOfBuilding pMapOfB)
		{
			// Moves the 20x10 catch frame around a contour point using reversible lines. Drawing
			// the same frame twice restores the screen, so the old frame is drawn again to erase
			// it before the new one is drawn. The old position is stored in the map's iPer fields,
			// and all zero means no frame is showing.
			if(pNodeLettering != null)
			{
				int iX;
				int iY;
				int iH=(int)(pNodeLettering.h);
				
				//重画原来
				if(pMapOfB.iPerX1+pMapOfB.iPerX2+pMapOfB.iPerY1+pMapOfB.iPerY2!=0)
				{
					RV_MoveTo(pMapOfB.iPerX1,pMapOfB.iPerY1);
					RV_LineTo(pMapOfB.iPerX2,pMapOfB.iPerY1);
					RV_LineTo(pMapOfB.iPerX2,pMapOfB.iPerY2);
					RV_LineTo(pMapOfB.iPerX1,pMapOfB.iPerY2);
					RV_LineTo(pMapOfB.iPerX1,pMapOfB.iPerY1);
				}
				
				//计算新的位置
				iX=(int)((pNodeLettering.x-pMapOfB.fMinMapX)*pMapOfB.fMapScale+pMapOfB.iInnerLeft);
				iY=(int)(pMapOfB.iInnerBottom-(pNodeLettering.y-pMapOfB.fMinMapY)*pMapOfB.fMapScale);
				
				pMapOfB.iPerX1=iX-10;
				pMapOfB.iPerX2=pMapOfB.iPerX1+20;
				pMapOfB.iPerY1=iY-5;
				pMapOfB.iPerY2=pMapOfB.iPerY1+10;
				
				//画新的
				if(pMapOfB.iPerX1+pMapOfB.iPerX2+pMapOfB.iPerY1+pMapOfB.iPerY2!=0)
				{
					RV_MoveTo(pMapOfB.iPerX1,pMapOfB.iPerY1);
					RV_LineTo(pMapOfB.iPerX2,pMapOfB.iPerY1);
					RV_LineTo(pMapOfB.iPerX2,pMapOfB.iPerY2);
					RV_LineTo(pMapOfB.iPerX1,pMapOfB.iPerY2);
					RV_LineTo(pMapOfB.iPerX1,pMapOfB.iPerY1);
				}	
			}
			else
			{
				//重画原来
				if(pMapOfB.iPerX1+pMapOfB.iPerX2+pMapOfB.iPerY1+pMapOfB.iPerY2!=0)
				{
					RV_MoveTo(pMapOfB.iPerX1,pMapOfB.iPerY1);
					RV_LineTo(pMapOfB.iPerX2,pMapOfB.iPerY1);
					RV_LineTo(pMapOfB.iPerX2,pMapOfB.iPerY2);
					RV_LineTo(pMapOfB.iPerX1,pMapOfB.iPerY2);
					RV_LineTo(pMapOfB.iPerX1,pMapOfB.iPerY1);
				}

				// With no point, any frame showing is erased, and the position is reset to all
				// zero so the next call draws without erasing first.
				pMapOfB.iPerX1=0;
				pMapOfB.iPerX2=0;
				pMapOfB.iPerY1=0;
				pMapOfB.iPerY2=0;
			}
		}

		//注记  start
		private void RV_MoveTo(double x, double y)
		{
			// ControlPaint.DrawReversibleLine works in screen coordinates, so each map pixel is
			// converted to a client point and then to the screen.
			m_p1=m_pFun.RV_Point(x, y,pictureBox1.ClientRectangle);
			m_p1=pictureBox1.PointToScreen(m_p1);
		}

		private void RV_LineTo(double x, double y)
		{
			m_p2=m_pFun.RV_Point(x, y,pictureBox1.ClientRectangle);
			m_p2=pictureBox1.PointToScreen(m_p2);
			ControlPaint.DrawReversibleLine(m_p1, m_p2, Color.Red);
			m_p1=m_p2;
		}

		//注记 end
		
		

		private void pictureBox1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Takes focus on every move so the picture box receives the wheel events used for
			// zooming.
			pictureBox1.Focus();		
			
			// Dragging a caught point label moves its pixel offset sv by the mouse delta. The y
			// delta is subtracted because the map's y grows upward. The label is redrawn in place
			// at MouseUp.
			if(e.Button == MouseButtons.Left && m_CatchedSettlementName!=null)
			{
				m_CatchedSettlementName.sv[0] +=e.X-m_iMouseDownX;
				m_CatchedSettlementName.sv[1] -=e.Y-m_iMouseDownY;

				m_iMouseDownX=e.X;
				m_iMouseDownY=e.Y;

				DrawingSettlementNameFram(m_CatchedSettlementName);
				
				m_bMoveSettlementName=true;
				return;
			}

			if(e.Button == MouseButtons.Left)
			{
				// Moves under 2 pixels in both directions leave the anchor unchanged, so slow
				// drags add up until they pass that threshold.
				if(Math.Abs(e.X-m_iMouseDownX) < 2 && Math.Abs(e.Y-m_iMouseDownY) < 2)
					return;

				MouseDownAndDrag(1, e.X-m_iMouseDownX, e.Y-m_iMouseDownY);
				
				m_iMouseDownX=e.X;
				m_iMouseDownY=e.Y;
			}
			else
			{

				// With no button held, the mouse is tested in turn against point labels, contour
				// points in lettering mode, and triangles when they are shown.
				CatchSettlementName(e.X, e.Y);
				
				m_bHaveCatched = false;
				//捕捉点注记,如果捕获则高亮显示
				if(LetteringNote.Checked)
				{
					m_bHaveCatched = DrawingTheContoursOfBuildingOfProjects(true,(int)numericUpDown2.Value,
						m_MapOfProjects, e.X, e.Y, true, m_CatchedNote);
					if(m_bHaveCatched)
						DrawingLetteringFram(m_CatchedNote, m_MapOfProjects);
					else
						DrawingLetteringFram(null, m_MapOfProjects);				
				}

				//捕获三角形并高亮显示
				if(ShowTriangles.Checked)
				{
					// The caught triangle is stored even when it is null, so moving off every
					// triangle clears the highlight and disables DeleteTriangle.
					m_TCurrentTriangle = 
						CatchAndDrawingTriagleOfProjects(1, m_MapOfProjects, 
						e.X, e.Y, m_TCurrentTriangle);
					pictureBox1.Refresh();
				}
			}
		}

		/// <summary>
		/// Returns the first triangle that a map behind the head reports under x and y, or null
		/// when none does.
		/// </summary>
		private TTriangle CatchAndDrawingTriagleOfProjects(int BorderOrPoints, 
			TMapOfBuilding pMapOfPjs, double x, double y,
			TTriangle pCurrentT)
		{
			TTriangle pTriagel = null;

			for(TMapOfBuilding p = pMapOfPjs.Next; p!=null; p=p.Next)
			{
				pTriagel = m_pFun.CatchTriagle(1, p,
					x, y,pCurrentT);
				if(pTriagel!=null)
					return pTriagel;
			}

			return pTriagel;
		}


		//捕捉
		private void CatchSettlementName(double x, double y)
		{	
			// Walks the label positions and stops at the first label whose box contains x and y.
			// The box's top-left corner is the point shifted by sv / fMapScale in map units and
			// then projected, and its size is iFromToDate[0] by iFromToDate[1]. If no label
			// matches, the field ends up null and any frame is erased.
			m_CatchedSettlementName=m_PositionPoints.Next;
			while(m_CatchedSettlementName!=null)
			{
				double fX=m_CatchedSettlementName.sv[0]/m_MapOfProjects.fMapScale+
					m_CatchedSettlementName.x;
				double fY=m_CatchedSettlementName.sv[1]/m_MapOfProjects.fMapScale+					
					m_CatchedSettlementName.y;

				int cx, cy;
				cx=(int)((fX - m_MapOfProjects.fMinMapX)*
					m_MapOfProjects.fMapScale + m_MapOfProjects.iInnerLeft);
				cy=(int)(m_MapOfProjects.iInnerBottom - (fY - m_MapOfProjects.fMinMapY)*
					m_MapOfProjects.fMapScale);
				if(x > cx && x < cx + m_CatchedSettlementName.iFromToDate[0] &&
					y > cy && y < cy + m_CatchedSettlementName.iFromToDate[1])
				{
					break;
				}

				m_CatchedSettlementName=m_CatchedSettlementName.Next;
			}
			
			DrawingSettlementNameFram(m_CatchedSettlementName);
		}


		/// <summary>
		/// Frame position for point labels. It is kept apart from the lettering frame fields in
		/// m_MapOfProjects so that both frames can be erased independently.
		/// </summary>
		private int iPerX1=0,iPerX2=0,iPerY1=0,iPerY2=0;
		//注记,注记的时候可以任意拉动一个矩形。直接选择一个注记到注记拖动过程中原始注记不可视。
		//注记按矩形选择，注记的坐标定位首先根据
		//m_ThisMapName.cx,m_ThisMapName.cy决定，然后扩展到整个矩形中，
		//拉动注记矩形。
		private void DrawingSettlementNameFram(TVertix pNodeLettering)
		{
			// Same reversible-frame scheme as DrawingLetteringFram, using a thick red frame the
			// size of the label. The old frame is erased with the new label's size, and the null
			// case uses the stored size.
			Rectangle rc;
			
			if(pNodeLettering != null)
			{
				int iX;
				int iY;

				double fX=pNodeLettering.sv[0]/m_MapOfProjects.fMapScale+
					pNodeLettering.x;
				double fY=pNodeLettering.sv[1]/m_MapOfProjects.fMapScale+
					pNodeLettering.y;
				
				//重画原来
				if(iPerX1+iPerX2+iPerY1+iPerY2!=0)
				{
					RV_MoveTo(iPerX1,iPerY1);
					rc =new Rectangle(m_p1.X,m_p1.Y, 
						pNodeLettering.iFromToDate[0], 
						pNodeLettering.iFromToDate[1]);
					ControlPaint.DrawReversibleFrame(rc,
						Color.Red, FrameStyle.Thick);
				
				}

				//计算新的位置
				iX=(int)((fX-m_MapOfProjects.fMinMapX)*
					m_MapOfProjects.fMapScale+m_MapOfProjects.iInnerLeft);
				iY=(int)(m_MapOfProjects.iInnerBottom-(fY-m_MapOfProjects.fMinMapY)*
					m_MapOfProjects.fMapScale);
				
				iPerX1=iX;
				iPerX2=iPerX1+pNodeLettering.iFromToDate[0];
				iPerY1=iY;
				iPerY2=iPerY1+pNodeLettering.iFromToDate[1];
				
				//画新的

				if(iPerX1+iPerX2+iPerY1+iPerY2!=0)
				{
					RV_MoveTo(iPerX1,iPerY1);
					rc =new Rectangle(m_p1.X,m_p1.Y, 
						pNodeLettering.iFromToDate[0], 
						pNodeLettering.iFromToDate[1]);
					ControlPaint.DrawReversibleFrame(rc, Color.Red, FrameStyle.Thick);
					
				}	
			}
			else
			{
				//重画原来
				if(iPerX1+iPerX2+iPerY1+iPerY2!=0)
				{
					RV_MoveTo(iPerX1,iPerY1);
					rc =new Rectangle(m_p1.X,m_p1.Y,iPerX2-iPerX1, iPerY2-iPerY1);
					ControlPaint.DrawReversibleFrame(rc, Color.Red, FrameStyle.Thick);
				}
			
				iPerX1=0;
				iPerX2=0;
				iPerY1=0;
				iPerY2=0;
			}
		}


		private void pictureBox1_MouseWheel(object sender, MouseEventArgs e)
		{
			MouseDownAndDrag(2, 0, e.Delta);
		}

		/// <summary>
		/// Case 1 pans by moving the scroll positions against the drag. Case 2 zooms by scale * (1
		/// - dy / 500), so a wheel delta of 120 gives a factor of 0.76 and -120 gives 1.24. A zoom
		/// is undone when the resulting map size leaves m_pFun's limits or the scale falls below
		/// its minimum.
		/// </summary>
		private void MouseDownAndDrag(int MoveOrZoom, int dx, int dy)
		{
			switch(MoveOrZoom)
			{
				case 1:
					m_MapOfProjects.iHorzScrollBarPosition = m_MapOfProjects.iHorzScrollBarPosition - dx;
					m_MapOfProjects.iVertScrollBarPosition = m_MapOfProjects.iVertScrollBarPosition - dy;
					break;
				case 2:
					int iMapWidth, iMapHeight;
					double fOldMapScale;
					
					fOldMapScale = m_MapOfProjects.fMapScale;
					m_MapOfProjects.fMapScale = m_MapOfProjects.fMapScale-
						((double)dy)/500*(m_MapOfProjects.fMapScale);

					iMapWidth = (int)((m_MapOfProjects.fMaxMapX - 
						m_MapOfProjects.fMinMapX )*m_MapOfProjects.fMapScale + 
						m_MapOfProjects.fMinMapBorderX + m_MapOfProjects.fMaxMapBorderX);
					
					iMapHeight = (int)((m_MapOfProjects.fMaxMapY - 
						m_MapOfProjects.fMinMapY )*m_MapOfProjects.fMapScale + 
						m_MapOfProjects.fMinMapBorderY + m_MapOfProjects.fMaxMapBorderY);

					if(iMapWidth > m_pFun.m_iMaxMapSize || iMapWidth < m_pFun.m_iMinMapSize || 
						iMapHeight > m_pFun.m_iMaxMapSize ||  iMapHeight < m_pFun.m_iMinMapSize ||
						m_MapOfProjects.fMapScale < m_pFun.m_fMinMapScale) 
						m_MapOfProjects.fMapScale = fOldMapScale;
					break;
			}
		
			pictureBox1.Refresh();
		}

		/// <summary>
		/// After a label drag, a repaint draws the label at its new offset and clears the
		/// reversible frame along with the old image.
		/// </summary>
		private void pictureBox1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Left)
				if(m_bMoveSettlementName)
					pictureBox1.Refresh();

			m_bMoveSettlementName=false;
		}

		//沉降计算从第？期                                                              到第？期


		private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{	
			// Keeps the from-period no later than the to-period. Moving it back re-enters this
			// handler once with the corrected index. iDealWithScale 1 makes DrawMap rebuild the
			// area points and net for the new range.
			if(!m_bHaveLoadedData)
				return;

			if(m_MapOfProjects.pBuilding.BuildingTimesDate==null)
				return;

			if(comboBox1.SelectedIndex > comboBox2.SelectedIndex)
				comboBox1.SelectedIndex = comboBox2.SelectedIndex;

			m_MapOfProjects.iDealWithScale=1;
			m_bSearchCurveLine = true;
					
			m_pFun.SetFromDayAndToDayOfBuildingByCFG(m_MapOfProjects, 
				comboBox1.SelectedIndex + 1, comboBox2.SelectedIndex+1,false);
			
			// The 1-based index is written back into the shared configuration, and the project
			// data is marked unsaved.
			m_MapOfProjects.CurveMapCfg.ThisCfg.m_iFromTime = comboBox1.SelectedIndex + 1;
			
			m_cSTPjsData.bSTDataSaved=false;

			pictureBox1.Refresh();
		}

		private void comboBox2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(!m_bHaveLoadedData)
				return;

			if(m_MapOfProjects.pBuilding.BuildingTimesDate==null)
				return;

			// Mirror of the from-period rule. A manual choice also clears m_bToTheEnd, so the
			// latest period is no longer forced on the next reload.
			if(comboBox2.SelectedIndex < comboBox1.SelectedIndex)
				comboBox2.SelectedIndex = comboBox1.SelectedIndex;

			m_MapOfProjects.iDealWithScale=1;
			m_bSearchCurveLine = true;

			m_pFun.SetFromDayAndToDayOfBuildingByCFG(m_MapOfProjects, 
				comboBox1.SelectedIndex + 1, comboBox2.SelectedIndex+1, false);
			

			m_MapOfProjects.CurveMapCfg.ThisCfg.m_iToTime = comboBox2.SelectedIndex + 1;

			m_MapOfProjects.CurveMapCfg.ThisCfg.m_bToTheEnd = false;
			
			m_cSTPjsData.bSTDataSaved=false;

			pictureBox1.Refresh();
		}

		private void numericUpDown1_ValueChanged(object sender, System.EventArgs e)
		{
			if(!m_bHaveLoadedData)
				return;

			m_bSearchCurveLine = true;

			// A new interval needs only a new contour search; the net and points stay as they are.
			m_MapOfProjects.iCurrentHint = (int)numericUpDown1.Value;
			if(m_MapOfProjects.CurveMapCfg != null)
				m_MapOfProjects.CurveMapCfg.ThisCfg.m_iHIntVer
				= (int)numericUpDown1.Value;

			m_cSTPjsData.bSTDataSaved=false;

			pictureBox1.Refresh();		
		}

		private void numericUpDown2_ValueChanged(object sender, System.EventArgs e)
		{
			if(!m_bHaveLoadedData)
				return;

			// A new smoothing value drops the notes right away, since the curves they sat on will
			// be traced again.
			m_pFun.DeleteVertixes(m_pNodeLetterings);
			m_pNodeLetterings=null;

			m_bSearchCurveLine = true;
				m_MapOfProjects.CurveMapCfg.ThisCfg.m_iCurveSmoothing
				= (int) numericUpDown2.Value;

			m_cSTPjsData.bSTDataSaved=false;

			pictureBox1.Refresh();		
		
		}

		private void Reloadata_Click(object sender, System.EventArgs e)
		{
			// The repaint wipes any reversible frames, so both frame records are reset to all zero
			// to stop a later call from trying to erase a frame that is gone.
			m_MapOfProjects.iPerX1 = 0;
			m_MapOfProjects.iPerX2 = 0;
			m_MapOfProjects.iPerY1 = 0;
			m_MapOfProjects.iPerY2 = 0;
			iPerX1 = 0;
			iPerX2 = 0;
			iPerY1 = 0;
			iPerY2 = 0;
		
			m_bHaveLoadedData = false;
			
			pictureBox1.Refresh();		
		
		}


		private void SetMapScale1_Click(object sender, EventArgs e)
		{
			//设置图幅尺寸和比例尺，这个可以单独设置。
	
			TAdjustMapSizeForm fm = new TAdjustMapSizeForm(m_cMapName, 
				"沉降量", 12+m_iMapType, null, m_pCommonMessage, m_fDpiX, m_fDpiY);
			fm.m_pTempMap = m_MapOfProjects;

			if(fm.ShowDialog() == DialogResult.OK)
			{
				m_MapOfProjects.iDealWithScale=3;//有图幅滚动数据变化
				pictureBox1.Refresh();
			}
		
			fm.Dispose();

		}

		//标记
		private void SelectBuildingItem_Click(object sender, EventArgs e)
		{
			// The checklist stays on top while the timer polls it for changes.
			m_BCheckListForm.Show();
			m_BCheckListForm.WindowState = FormWindowState.Normal;
			m_BCheckListForm.TopMost = true;

			timer1.Enabled = true;
		}

		private void LetteringNote_Click(object sender, EventArgs e)
		{
			LetteringNote.Checked = !LetteringNote.Checked;
			if(LetteringNote.Checked )
				this.Cursor = new Cursor(this.GetType(), "CursorCross.cur");
			else
				this.Cursor = new Cursor(this.GetType(), "CursorHand.cur");

			
			// Switching mode repaints, which removes any catch frame, so its stored position is
			// reset too.
			m_MapOfProjects.iPerX1 = 0;
			m_MapOfProjects.iPerX2 = 0;
			m_MapOfProjects.iPerY1 = 0;
			m_MapOfProjects.iPerY2 = 0;
			pictureBox1.Refresh();	
		}
		

		private void ShowTriangles_Click(object sender, EventArgs e)
		{
			ShowTriangles.Checked = ! ShowTriangles.Checked;
			pictureBox1.Refresh();
		}

		/// <summary>
		/// Records only the three vertex names of the highlighted triangle. The triangle is
		/// actually removed on the next paint by SetDeleteTrianglesOfProjects, and the record stays
		/// until the next reload.
		/// </summary>
		private void DeleteTriangle_Click(object sender, EventArgs e)
		{
			if(m_TCurrentTriangle==null)
				return;

			if(m_TDeletedTriangles==null)
			{
				m_TDeletedTriangles=new TDeletedTriangle();
				m_TDeletedTriangles.Next=null;
			}

			TDeletedTriangle pDeletedT=new TDeletedTriangle();

			pDeletedT.Name1=m_TCurrentTriangle.m_pVertix[0].Name;
			pDeletedT.Name2=m_TCurrentTriangle.m_pVertix[1].Name;
			pDeletedT.Name3=m_TCurrentTriangle.m_pVertix[2].Name;

			pDeletedT.Next=m_TDeletedTriangles.Next;
			m_TDeletedTriangles.Next=pDeletedT;

			pictureBox1.Refresh();
		}


		//设置图件配置可覆盖上级的配置数据，包括：绘图信息、绘图分类、绘图信息文本。
		private void MapCfg_Click(object sender, EventArgs e)
		{
			//打图设置
			TCurveMapCfgForm pCfgForm = new TCurveMapCfgForm(m_iMapType, 13, m_cTCB,
				m_pCommonMessage.CurrentProject);
			
			//沉降曲线配置
			pCfgForm.Text="绘图配置";
				
			// After OK, the configuration saved by the dialog is fetched again and given to the
			// head, the area map and every building map, and a full reload is forced.
			pCfgForm.ShowDialog();

			if(pCfgForm.DialogResult == DialogResult.OK)
			{
				m_MapOfProjects.iPerX1 = 0;
				m_MapOfProjects.iPerX2 = 0;
				m_MapOfProjects.iPerY1 = 0;
				m_MapOfProjects.iPerY2 = 0;

				m_bHaveLoadedData = false;
				m_cSTPjsData.bSTDataSaved = false;
				
				m_MapOfProjects.iDealWithScale=0;
				m_MapOfProjects.CurveMapCfg = m_pFun.GetCurveMapCfg(m_pSysconfig, 13, m_iMapType);

				//区域方式搜索沉降曲线
				if(m_pMapOfAreo != null)
					m_pMapOfAreo.CurveMapCfg = m_MapOfProjects.CurveMapCfg;

				TMapOfBuilding pTMB = m_MapOfProjects.Next;
				for(;pTMB!=null;pTMB=pTMB.Next)
				{
					pTMB.CurveMapCfg = m_MapOfProjects.CurveMapCfg;
				}


				pictureBox1.Refresh();		
			}
			pCfgForm.Dispose();
				
		}

		private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
		{
			// Deleting is offered only while triangles are shown and one is under the mouse.
			DeleteTriangle.Enabled = ShowTriangles.Checked;
			if(m_TCurrentTriangle == null)
				DeleteTriangle.Enabled = false;
		}

		private void ST_AreoContoursForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			m_BCheckListForm.Dispose();
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			// Polling stops once the checklist is minimized, and SelectBuildingItem_Click starts
			// it again.
			if(m_BCheckListForm.WindowState == FormWindowState.Minimized)
				timer1.Enabled = false;

			// Any change of ticks forces a full reload, and the flag is cleared so the same change
			// is handled once.
			if(m_BCheckListForm.bChanged)
			{
				m_bHaveLoadedData = false;
				pictureBox1.Refresh();

				m_BCheckListForm.bChanged=false;
			}
		}

		/// <summary>
		/// Exists only during bitmap export and printing, and is disposed right after.
		/// </summary>
		private System.Drawing.Bitmap m_Bitmap=null;

		private void PictureSaveToFile_Click(object sender, EventArgs e)
		{
			// Scroll positions are saved because the export renders from the top-left corner with
			// scroll 0.
			int iHorzScrollBarPosition = m_MapOfProjects.iHorzScrollBarPosition;
			int iVertScrollBarPosition = m_MapOfProjects.iVertScrollBarPosition;

			saveFileDialog1.DefaultExt = "png";
			saveFileDialog1.Filter = "BMP图形文件(*.bmp)|*.bmp"+
				"|JPEG图形文件(*.jpeg)|*.jpeg|JPEG图形文件(*.jpg)|*.jpg"+
				"|网络图形文件(*.png)|*.png";
			saveFileDialog1.Title = "保存图形文件";
			saveFileDialog1.FileName = m_cMapName+"("+(comboBox1.SelectedIndex+1)+"-"+
				(comboBox2.SelectedIndex+1)+"期)";

			if(saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				// Full map size is the data extent times the scale plus both borders. For example,
				// an x extent of 200 at scale 3 with borders of 40 and 60 gives 700 pixels, and
				// the bitmap is made one pixel larger in each direction.
				m_pCommonMessage.iMapWidth = (int)((m_MapOfProjects.fMaxMapX - 
					m_MapOfProjects.fMinMapX )*m_MapOfProjects.fMapScale + 
					m_MapOfProjects.fMinMapBorderX + m_MapOfProjects.fMaxMapBorderX);
				
				m_pCommonMessage.iMapHeight = (int)((m_MapOfProjects.fMaxMapY - 
					m_MapOfProjects.fMinMapY )*m_MapOfProjects.fMapScale + 
					m_MapOfProjects.fMinMapBorderY + m_MapOfProjects.fMaxMapBorderY);

				m_Bitmap=m_pFun.GetABitmap(m_pCommonMessage.iMapWidth + 1, 
					m_pCommonMessage.iMapHeight + 1);

				if(m_Bitmap == null)
					return;

				// The finally block restores the screen mode, scroll position and view, and
				// disposes the bitmap even if saving throws.
				try
				{
				m_iCanvasType = 1;
				m_MapOfProjects.iHorzScrollBarPosition = 0;
				m_MapOfProjects.iVertScrollBarPosition = 0;
				pictureBox1.Refresh();

				// The format follows the file extension in any letter case; an unknown extension
				// is saved as PNG.
				string strExt=System.IO.Path.GetExtension(saveFileDialog1.FileName).ToLower();
				switch(strExt)
				{
					case ".bmp":
						m_Bitmap.Save(saveFileDialog1.FileName, 
							System.Drawing.Imaging.ImageFormat.Bmp);
						break;
					case ".jpeg":
					case ".jpg":
						m_Bitmap.Save(saveFileDialog1.FileName, 
							System.Drawing.Imaging.ImageFormat.Jpeg);
						break;
					case ".png":
						m_Bitmap.Save(saveFileDialog1.FileName, 
							System.Drawing.Imaging.ImageFormat.Png);
						break;
					default:
						m_Bitmap.Save(saveFileDialog1.FileName, 
							System.Drawing.Imaging.ImageFormat.Png);
						break;
				}
				}
				finally
				{
				m_iCanvasType = 0;
				m_MapOfProjects.iHorzScrollBarPosition = iHorzScrollBarPosition;
				m_MapOfProjects.iVertScrollBarPosition = iVertScrollBarPosition;
				pictureBox1.Refresh();

				m_Bitmap.Dispose();				
				m_Bitmap=null;
				}

			}
		}


		private void printDocument1_PrintPage(object sender, 
			System.Drawing.Printing.PrintPageEventArgs e)
		{
			// Prints the bitmap rendered in PrintPicture_Click at the page origin, which
			// OriginAtMargins places at the margins.
			e.Graphics.DrawImage(m_Bitmap,0,0,m_Bitmap.Width,m_Bitmap.Height);
		}

		private void PrintPicture_Click(object sender, EventArgs e)
		{
			int iHorzScrollBarPosition = m_MapOfProjects.iHorzScrollBarPosition;
			int iVertScrollBarPosition = m_MapOfProjects.iVertScrollBarPosition;
			
			m_pCommonMessage.iMapWidth = (int)((m_MapOfProjects.fMaxMapX - 
				m_MapOfProjects.fMinMapX )*m_MapOfProjects.fMapScale + 
				m_MapOfProjects.fMinMapBorderX + m_MapOfProjects.fMaxMapBorderX);
			
			m_pCommonMessage.iMapHeight = (int)((m_MapOfProjects.fMaxMapY - 
				m_MapOfProjects.fMinMapY )*m_MapOfProjects.fMapScale + 
				m_MapOfProjects.fMinMapBorderY + m_MapOfProjects.fMaxMapBorderY);

			m_Bitmap=m_pFun.GetABitmap(m_pCommonMessage.iMapWidth + 1, 
				m_pCommonMessage.iMapHeight + 1);

			if(m_Bitmap == null)
				return;

			// The bitmap is rendered before the screen view is restored, and the preview reads it
			// through printDocument1_PrintPage until the dialog closes, after which it is
			// disposed.
			m_iCanvasType = 1;
			m_MapOfProjects.iHorzScrollBarPosition = 0;
			m_MapOfProjects.iVertScrollBarPosition = 0;
			pictureBox1.Refresh();


			m_iCanvasType = 0;
			m_MapOfProjects.iHorzScrollBarPosition = iHorzScrollBarPosition;
			m_MapOfProjects.iVertScrollBarPosition = iVertScrollBarPosition;
			pictureBox1.Refresh();
			


			System.Drawing.Printing.PrintDocument pd = 
				new System.Drawing.Printing.PrintDocument();

			pd.PrintPage += 
				new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
			
			pd.OriginAtMargins=true;
			pd.DocumentName=this.m_cMapName;

			m_pFun.SetPageMargins(pd, m_Bitmap);
			printPreviewDialog1.Document = pd;

			printPreviewDialog1.ShowDialog();

			m_Bitmap.Dispose();				
			m_Bitmap=null;
			pd.Dispose();

		}

		/// <summary>
		/// Set only during DXF export, where DrawingMapName and the border drawing write to it
		/// instead of the canvas.
		/// </summary>
		private TDXFR14Form m_DXFR14Form=null;

	
		private void DXFR141_Click(object sender, EventArgs e)
		{
			int iHorzScrollBarPosition = m_MapOfProjects.iHorzScrollBarPosition;
			int iVertScrollBarPosition = m_MapOfProjects.iVertScrollBarPosition;

			saveFileDialog1.DefaultExt = "dxf";
			saveFileDialog1.Filter = "AutoCAD数据交换文件(*.dxf)|*.dxf";
			saveFileDialog1.Title = "存成 dxf 格式图形文件";
			saveFileDialog1.FileName = m_cMapName+"("+(comboBox1.SelectedIndex+1)+"-"+
				(comboBox2.SelectedIndex+1)+"期)";

			if(saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				m_DXFR14Form = new TDXFR14Form();
				
				m_pCommonMessage.iMapWidth = (int)((m_MapOfProjects.fMaxMapX - 
					m_MapOfProjects.fMinMapX)*m_MapOfProjects.fMapScale + 
					m_MapOfProjects.fMinMapBorderX + 
					m_MapOfProjects.fMaxMapBorderX);
				
				m_pCommonMessage.iMapHeight = (int)((m_MapOfProjects.
					fMaxMapY - m_MapOfProjects.fMinMapY)*m_MapOfProjects.
					fMapScale + m_MapOfProjects.fMinMapBorderY + 
					m_MapOfProjects.fMaxMapBorderY);

				// iHeight is the full map height that the DXF writers use to flip y, since DXF y
				// grows upward.
				m_MapOfProjects.iHeight=m_pCommonMessage.iMapHeight;
				m_MapOfProjects.DXFR14Form=m_DXFR14Form;

				m_iCanvasType = 3;
				m_MapOfProjects.iHorzScrollBarPosition = 0;
				m_MapOfProjects.iVertScrollBarPosition = 0;
				m_DXFR14Form.AdjustScale=m_MapOfProjects.fMapScale;
				m_DXFR14Form.fOffsetX=0;
				m_DXFR14Form.fOffsetY=0;

				// The repaint in mode 3 fills m_DXFR14Form before the view is restored and the
				// file is written.
				pictureBox1.Refresh();


				m_iCanvasType = 0;
				m_MapOfProjects.iHorzScrollBarPosition = iHorzScrollBarPosition;
				m_MapOfProjects.iVertScrollBarPosition = iVertScrollBarPosition;
				pictureBox1.Refresh();


				m_DXFR14Form.SaveToDxfFile(saveFileDialog1.FileName);
			
				m_DXFR14Form.Dispose();				
				m_DXFR14Form=null;
			}
		
		}
	
		/// <summary>
		/// Writes name, x, y and h for the points of the head and of every map behind it. After
		/// DrawMap, that is the area map when curves are drawn outside buildings, and the building
		/// maps otherwise. Points marked with no equal to 0 by the duplicate pass are skipped.
		/// </summary>
		private void SavePointsData_Click(object sender, EventArgs e)
		{
			saveFileDialog1.DefaultExt = "TXT";
			saveFileDialog1.Filter = "文本文件(*.TXT)|*.TXT";
			saveFileDialog1.Title = "存成 文本文件";
			saveFileDialog1.FileName = m_cMapName+"("+(comboBox1.SelectedIndex+1)+"-"+
				(comboBox2.SelectedIndex+1)+"期)";

			if(saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				TMapOfBuilding pMapOfBld;
				TVertix pMP;
				RichTextBox rtb;
				
				pMapOfBld=m_MapOfProjects;

				rtb=new RichTextBox();

				// Map types 2 and 4 head the value column with the height unit, and the others
				// with the speed unit.
				if(m_iMapType==2 || m_iMapType==4)
					rtb.AppendText("点名       X(m)       Y(m)       沉降量("+m_pFun.charUnit[pMapOfBld.CurveMapCfg.ThisCfg.m_iHUnit]+")\r");
				else
					rtb.AppendText("点名       X(m)       Y(m)       沉降速度("+pMapOfBld.cSpeedUnit+")\r");
				
				for(;pMapOfBld!=null;pMapOfBld=pMapOfBld.Next)
				{
					pMP=pMapOfBld.pSettlementPoints;
					if(pMP!=null)
						pMP=pMP.Next;
				
					for(;pMP!=null;pMP=pMP.Next)
					{
						if(pMP.no==0)
							continue;
						
						rtb.AppendText(pMP.Name+"  "+
							pMP.x.ToString("f3")+"  "+pMP.y.ToString("f3")+
							"  "+pMP.h.ToString("f5")+"\r");
					}
				}

				// Lines appended with "\r" are split back into lines by RichTextBox.Lines and
				// written in the system's default encoding.
				System.IO.File.WriteAllLines(saveFileDialog1.FileName, rtb.Lines, System.Text.Encoding.Default);
				
				rtb.Dispose();				
			}
		}
		
#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed disposal releases the designer's components, such as the timer and
			// context menu.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ST_AreoContoursForm));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.Reloadata = new System.Windows.Forms.ToolStripMenuItem();
			this.SetMapScale1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.SelectBuildingItem = new System.Windows.Forms.ToolStripMenuItem();
			this.LetteringNote = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.ShowTriangles = new System.Windows.Forms.ToolStripMenuItem();
			this.DeleteTriangle = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.PictureSaveToFile = new System.Windows.Forms.ToolStripMenuItem();
			this.DXFR141 = new System.Windows.Forms.ToolStripMenuItem();
			this.PrintPicture = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.MapCfg = new System.Windows.Forms.ToolStripMenuItem();
			this.panel1 = new System.Windows.Forms.Panel();
			this.numericUpDown2 = new System.Windows.Forms.NumericUpDown();
			this.label6 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
			this.label1 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.comboBox2 = new System.Windows.Forms.ComboBox();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
			this.SavePointsData = new System.Windows.Forms.ToolStripMenuItem();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.contextMenuStrip1.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.White;
			this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pictureBox1.ContextMenuStrip = this.contextMenuStrip1;
			this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBox1.Location = new System.Drawing.Point(0, 30);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(804, 375);
			this.pictureBox1.TabIndex = 9;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
			this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
			this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
			this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Reloadata,
            this.SetMapScale1,
            this.toolStripSeparator1,
            this.SelectBuildingItem,
            this.LetteringNote,
            this.toolStripSeparator3,
            this.ShowTriangles,
            this.DeleteTriangle,
            this.toolStripSeparator4,
            this.SavePointsData,
            this.PictureSaveToFile,
            this.DXFR141,
            this.PrintPicture,
            this.toolStripSeparator5,
            this.MapCfg});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(248, 292);
			this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
			// 
			// Reloadata
			// 
			this.Reloadata.Name = "Reloadata";
			this.Reloadata.Size = new System.Drawing.Size(247, 22);
			this.Reloadata.Text = "刷新";
			this.Reloadata.Click += new System.EventHandler(this.Reloadata_Click);
			// 
			// SetMapScale1
			// 
			this.SetMapScale1.Name = "SetMapScale1";
			this.SetMapScale1.Size = new System.Drawing.Size(247, 22);
			this.SetMapScale1.Text = "设定图幅尺寸和比例尺";
			this.SetMapScale1.Click += new System.EventHandler(this.SetMapScale1_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(244, 6);
			// 
			// SelectBuildingItem
			// 
			this.SelectBuildingItem.Name = "SelectBuildingItem";
			this.SelectBuildingItem.Size = new System.Drawing.Size(247, 22);
			this.SelectBuildingItem.Text = "选择建筑物";
			this.SelectBuildingItem.Click += new System.EventHandler(this.SelectBuildingItem_Click);
			// 
			// LetteringNote
			// 
			this.LetteringNote.Name = "LetteringNote";
			this.LetteringNote.Size = new System.Drawing.Size(247, 22);
			this.LetteringNote.Text = "等沉降曲线注记";
			this.LetteringNote.Click += new System.EventHandler(this.LetteringNote_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(244, 6);
			// 
			// ShowTriangles
			// 
			this.ShowTriangles.Name = "ShowTriangles";
			this.ShowTriangles.Size = new System.Drawing.Size(247, 22);
			this.ShowTriangles.Text = "显示三角形";
			this.ShowTriangles.Click += new System.EventHandler(this.ShowTriangles_Click);
			// 
			// DeleteTriangle
			// 
			this.DeleteTriangle.Name = "DeleteTriangle";
			this.DeleteTriangle.Size = new System.Drawing.Size(247, 22);
			this.DeleteTriangle.Text = "删除当前三角形";
			this.DeleteTriangle.Click += new System.EventHandler(this.DeleteTriangle_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(244, 6);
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
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(244, 6);
			// 
			// MapCfg
			// 
			this.MapCfg.Name = "MapCfg";
			this.MapCfg.Size = new System.Drawing.Size(247, 22);
			this.MapCfg.Text = "绘图配置";
			this.MapCfg.Click += new System.EventHandler(this.MapCfg_Click);
			// 
			// panel1
			// 
			this.panel1.AutoSize = true;
			this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.numericUpDown2);
			this.panel1.Controls.Add(this.label6);
			this.panel1.Controls.Add(this.label4);
			this.panel1.Controls.Add(this.numericUpDown1);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.label5);
			this.panel1.Controls.Add(this.comboBox1);
			this.panel1.Controls.Add(this.comboBox2);
			this.panel1.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Margin = new System.Windows.Forms.Padding(2);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(804, 30);
			this.panel1.TabIndex = 8;
			// 
			// numericUpDown2
			// 
			this.numericUpDown2.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.numericUpDown2.Location = new System.Drawing.Point(751, 3);
			this.numericUpDown2.Margin = new System.Windows.Forms.Padding(2);
			this.numericUpDown2.Maximum = new decimal(new int[] {
            9,
            0,
            0,
            0});
			this.numericUpDown2.Name = "numericUpDown2";
			this.numericUpDown2.Size = new System.Drawing.Size(46, 21);
			this.numericUpDown2.TabIndex = 13;
			this.numericUpDown2.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
			this.numericUpDown2.ValueChanged += new System.EventHandler(this.numericUpDown2_ValueChanged);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.label6.Location = new System.Drawing.Point(692, 7);
			this.label6.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(59, 12);
			this.label6.TabIndex = 12;
			this.label6.Text = "曲线形态:";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.label4.Location = new System.Drawing.Point(624, 7);
			this.label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(47, 12);
			this.label4.TabIndex = 11;
			this.label4.Text = "mm/100d";
			// 
			// numericUpDown1
			// 
			this.numericUpDown1.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.numericUpDown1.Location = new System.Drawing.Point(578, 3);
			this.numericUpDown1.Margin = new System.Windows.Forms.Padding(2);
			this.numericUpDown1.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			this.numericUpDown1.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericUpDown1.Name = "numericUpDown1";
			this.numericUpDown1.Size = new System.Drawing.Size(46, 21);
			this.numericUpDown1.TabIndex = 10;
			this.numericUpDown1.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericUpDown1.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.label1.Location = new System.Drawing.Point(531, 7);
			this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(47, 12);
			this.label1.TabIndex = 9;
			this.label1.Text = "等值距:";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.label3.Location = new System.Drawing.Point(469, 7);
			this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(23, 12);
			this.label3.TabIndex = 8;
			this.label3.Text = "期.";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.label2.Location = new System.Drawing.Point(267, 7);
			this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(47, 12);
			this.label2.TabIndex = 7;
			this.label2.Text = "期,到第";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.label5.Location = new System.Drawing.Point(29, 7);
			this.label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(83, 12);
			this.label5.TabIndex = 4;
			this.label5.Text = "沉降计算从第:";
			// 
			// comboBox1
			// 
			this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox1.DropDownWidth = 155;
			this.comboBox1.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.comboBox1.FormattingEnabled = true;
			this.comboBox1.IntegralHeight = false;
			this.comboBox1.Location = new System.Drawing.Point(112, 3);
			this.comboBox1.Margin = new System.Windows.Forms.Padding(2);
			this.comboBox1.MaxDropDownItems = 12;
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(155, 20);
			this.comboBox1.TabIndex = 3;
			this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			// 
			// comboBox2
			// 
			this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox2.DropDownWidth = 155;
			this.comboBox2.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.comboBox2.FormattingEnabled = true;
			this.comboBox2.IntegralHeight = false;
			this.comboBox2.Location = new System.Drawing.Point(314, 3);
			this.comboBox2.Margin = new System.Windows.Forms.Padding(2);
			this.comboBox2.MaxDropDownItems = 12;
			this.comboBox2.Name = "comboBox2";
			this.comboBox2.Size = new System.Drawing.Size(155, 20);
			this.comboBox2.TabIndex = 2;
			this.comboBox2.SelectedIndexChanged += new System.EventHandler(this.comboBox2_SelectedIndexChanged);
			// 
			// timer1
			// 
			this.timer1.Interval = 200;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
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
			// SavePointsData
			// 
			this.SavePointsData.Name = "SavePointsData";
			this.SavePointsData.Size = new System.Drawing.Size(247, 22);
			this.SavePointsData.Text = "导出沉降点绘图数据...";
			this.SavePointsData.Click += new System.EventHandler(this.SavePointsData_Click);
			// 
			// ST_AreoContoursForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.ClientSize = new System.Drawing.Size(804, 405);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.panel1);
			this.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(2);
			this.Name = "ST_AreoContoursForm";
			this.Text = "区域";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ST_AreoContoursForm_FormClosing);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.ST_AreoContoursForm_Paint);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.contextMenuStrip1.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
