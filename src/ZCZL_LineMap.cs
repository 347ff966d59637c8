/*
 * Event handlers for a form that draws a chart in pictureBox1, plus two plain classes of drawing
 * parameters. The combo-box handlers copy the selected times into m_MapParameters and set m_bReset
 * before repainting. The bitmap, print and DXF exports share one pattern: save m_iDx/m_iDy, set
 * m_iCanvasType (1 for a bitmap, 3 for DXF) with zero offsets, and call Refresh so the paint runs
 * at once. They then put back canvas type 0 and the saved offsets and repaint the screen.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Drawing.Printing;
using MySql.Data;
using MySql.Data.MySqlClient;

namespace Settlement10x
{
	public partial class ZCZL_LineMapForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Handles a change to the "from" times. comboBox6, comboBox3 and comboBox4 supply the
		/// start, from and to times.
		/// </summary>
		private void comboBox3_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Keeps "to" after "from": with 4 items, from index 2 and to index 1, "to" jumps to
			// index 3. Setting SelectedIndex to a new value raises comboBox4_SelectedIndexChanged
			// as well.
			if(comboBox3.SelectedIndex >= comboBox4.SelectedIndex) comboBox4.SelectedIndex = comboBox4.Items.Count-1;
			// Indexes are zero-based and the times are one-based, so index 0 is stored as times 1.
			m_MapParameters.iStartHTimes = comboBox6.SelectedIndex+1;
			m_MapParameters.iFromTimes = comboBox3.SelectedIndex+1;
			m_MapParameters.iToTimes = comboBox4.SelectedIndex+1;
			m_MapParameters.fDrawingScaleD = -1;
			m_bReset = true;
			pictureBox1.Invalidate();
		}
		private void comboBox4_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Resets "to" to the last item when it falls before "from" or before the start times.
			// The assignment re-enters this handler once with the new index.
			if((comboBox3.SelectedIndex > comboBox4.SelectedIndex) || (comboBox4.SelectedIndex < comboBox6.SelectedIndex)) comboBox4.SelectedIndex = comboBox4.Items.Count-1;
			m_MapParameters.iStartHTimes = comboBox6.SelectedIndex+1;
			m_MapParameters.iFromTimes = comboBox3.SelectedIndex+1;
			m_MapParameters.iToTimes = comboBox4.SelectedIndex+1;
			m_MapParameters.fDrawingScaleD = -1;
			m_bReset = true;
			pictureBox1.Invalidate();
		}
		private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(comboBox1.SelectedIndex < 0) return;
			// That one item text selects curve code 19. Every other position is looked up in
			// m_iRegressDrawingList, which needs an entry for each item index.
			if(comboBox1.Text == "综合函数") m_iCurrentRegressCurve = 19;
			else m_iCurrentRegressCurve = m_iRegressDrawingList[comboBox1.SelectedIndex];
			m_bReset = true;
			pictureBox1.Invalidate();
		}
		private void ZCZL_LineMapForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if(ShowInsertPForm != null) ShowInsertPForm.Dispose();
		}
		private void button1_Click(object sender, System.EventArgs e)
		{
			// Uses the first line of the child form's text as its title, so that text must have at
			// least one line. ShowDialog blocks until the child closes.
			ShowInsertPForm.Text = ShowInsertPForm.richTextBox1.Lines[0];
			ShowInsertPForm.ShowDialog();
		}
		private void PictureSaveToFile_Click(object sender, System.EventArgs e)
		{
			// Keeps the current scroll offsets so the screen view can be restored after the
			// off-screen render.
			int iDx,iDy;

			iDx = m_iDx;
			iDy = m_iDy;
			//保存
			this.saveFileDialog1.DefaultExt = "png";
			this.saveFileDialog1.Filter = "BMP图形文件(*.bmp)|*.bmp|JPEG图形文件(*.jpeg)|*.jpeg|JPEG图形文件(*.jpg)|*.jpg|网络图形文件(*.png)|*.png";
			this.saveFileDialog1.Title = "保存图形文件";
			saveFileDialog1.FileName = m_cMapName;
			if(saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				//图形位图
				m_Bitmap = m_pFun.GetABitmap(m_pCommonMessage.iMapWidth+1,m_pCommonMessage.iMapHeight+1);
				// Returns before the canvas type or offsets change, so the screen drawing stays as
				// it was.
				if(m_Bitmap == null) return;
				try
				{
				//画图对象 画位图
				m_iCanvasType = 1;
				m_iDx = 0;
				m_iDy = 0;
				// Refresh paints synchronously, so the bitmap is filled before Save runs.
				// Invalidate would only queue a paint.
				pictureBox1.Refresh();
				//按照格式保存文件
				switch(Path.GetExtension(saveFileDialog1.FileName).ToLower()){
					case ".bmp":
						m_Bitmap.Save(saveFileDialog1.FileName,ImageFormat.Bmp);break;
					case ".jpeg":case ".jpg":
						m_Bitmap.Save(saveFileDialog1.FileName,ImageFormat.Jpeg);break;
					case ".png":
						m_Bitmap.Save(saveFileDialog1.FileName,ImageFormat.Png);break;
					default:
						m_Bitmap.Save(saveFileDialog1.FileName,ImageFormat.Png);break;
				}
				}
				finally
				{
				//重返屏幕画图
				m_iCanvasType = 0;
				m_iDx = iDx;
				m_iDy = iDy;
				pictureBox1.Refresh();
				m_Bitmap.Dispose();
				m_Bitmap = null;
				}
			}
		}
		private void ST_Refresh_Click(object sender, System.EventArgs e)
		{
			// Asks the next paint to reload and scrolls the view back to the origin.
			m_bLoadFile = true;
			m_iDx = 0;
			m_iDy = 0;
			pictureBox1.Invalidate();
		}
		private void printDocument1_PrintPage(System.Object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			// Draws the whole prepared bitmap at full size. HasMorePages stays false, so the
			// document has one page.
			e.Graphics.DrawImage(m_Bitmap,0,0,m_Bitmap.Width,m_Bitmap.Height);
		}
		private void PrintPicture_Click(object sender, System.EventArgs e)
		{
			int iDx,iDy;
			PrintDocument pd;

			iDx = m_iDx;
			iDy = m_iDy;
			//图形位图
			m_Bitmap = m_pFun.GetABitmap(m_pCommonMessage.iMapWidth+1,m_pCommonMessage.iMapHeight+1);
			if(m_Bitmap == null) return;
			//画图对象 画位图
			m_iCanvasType = 1;
			m_iDx = 0;
			m_iDy = 0;
			pictureBox1.Refresh();
			//重返屏幕画图
			m_iCanvasType = 0;
			m_iDx = iDx;
			m_iDy = iDy;
			pictureBox1.Refresh();
			//打印图形位图
			pd = new PrintDocument();
			pd.PrintPage += new PrintPageEventHandler(this.printDocument1_PrintPage);
			// With OriginAtMargins, the (0,0) used in the PrintPage handler is the margin corner,
			// not the paper edge.
			pd.OriginAtMargins = true;
			pd.DocumentName = m_cMapName;
			m_pFun.SetPageMargins(pd,m_Bitmap);
			printPreviewDialog1.Document = pd;
			// The modal preview returns only after it closes, so the bitmap and document are
			// disposed after every print from the preview.
			printPreviewDialog1.ShowDialog();
			m_Bitmap.Dispose();
			m_Bitmap = null;
			pd.Dispose();
		}
		private void DXFR141_Click(object sender, System.EventArgs e)
		{
			int iDx,iDy;

			iDx = m_iDx;
			iDy = m_iDy;
			//保存
			this.saveFileDialog1.DefaultExt = "dxf";
			this.saveFileDialog1.Filter = "AutoCAD数据交换文件(*.dxf)|*.dxf";
			this.saveFileDialog1.Title = "存成 dxf 格式图形文件";
			saveFileDialog1.FileName = m_cMapName;
			if(saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				// A new DXF collector is made for each export. Scale 1 and zero offsets are set
				// before the canvas-3 paint fills it.
				m_DXFR14Form = new TDXFR14Form();
				//画图对象 画位图
				m_iCanvasType = 3;
				m_iDx = 0;
				m_iDy = 0;
				m_DXFR14Form.AdjustScale = 1;
				m_DXFR14Form.fOffsetX = 0;
				m_DXFR14Form.fOffsetY = 0;
				pictureBox1.Refresh();
				//按照格式保存文件
				m_iCanvasType = 0;
				m_iDx = iDx;
				m_iDy = iDy;
				pictureBox1.Refresh();
				m_DXFR14Form.SaveToDxfFile(saveFileDialog1.FileName);
				m_DXFR14Form.Dispose();
				m_DXFR14Form = null;
			}
		}
    }

	//绘图参数记录
	public class TMapParameters
	{
		public Graphics Canvas;
		public TTimesDate TimesDate;
		public TLineMapCfg LineMapCfg;
		public int iDaysOfPerTime;
		public int cUnitDaysOfPerTime;
		public int iMeasureTimes;
		public double fMaxSettlement;
		public string cPartLineNotes;
		/// <summary>
		/// These three are one-based times written by the combo handlers from zero-based indexes.
		/// </summary>
		public int iStartHTimes;
		public int iFromTimes;
		public int iToTimes;
		public int iCurrentDays;
		public int iInnerLeft;
		public int iInnerTop;
		public int iInnerRight;
		public int iInnerBottom;
		public int iMapInnerLeft;
		public int iMapInnerTop;
		public int iMapInnerRight;
		public int iMapInnerBottom;
		public int iHorzScrollBarPosition;
		public int iVertScrollBarPosition;
		public int iHeight;
		public int iNameFontHeight;
		public int iNoteFontHeight;
		public string cHUnit;
		public string  cOnlyHUnit;
		public string cTUnit;
		public string cTableLabel;
		public double fSpeedEcof;
		public string cSpeedUnit;
		public double fTitlEcof;
		public string cTitlUnit;
		public double iMaxH;
		public double iMinH;
		public double iMaxT;
		public double iMinT;
		public double iMaxS;
		public double iMinS;
		public double fh0;
		public int iD0;
		public int iDay0;
		public double fDrawingScaleH;
		/// <summary>
		/// The combo handlers set this to -1 whenever the selected times change.
		/// </summary>
		public double fDrawingScaleD;
		public double fDrawingScaleT;
		public int iPointNo;
		public double fDistance;
		public bool bHaveRegressed;
		public bool bCanNoteRegress;
		public string cRegressFunctionName;
		public int iRegressStartTimes;
		public int iRegressEndTimes;
		public double fRegressM0;
		public double fRegressR;
		public double fRegressF;
		public double fPrefictSpeedDate;
		public bool bPrefictSpeedDateOk;
		public double fCalculateDateH;
		public double fCalculateDateDH;
		public double fCalculateDateSpeed;
		/// <summary>
		/// Each instance allocates its own five-element arrays, so separate instances never share
		/// them.
		/// </summary>
		public int []iStartHDay = new int[5];
		public int []iFromDay = new int[5];
		public int []iToDay = new int[5];
		public int []iCurrentDay = new int[5];
		/// <summary>
		/// Each note object is created per instance at construction.
		/// </summary>
		public TMapNotes TMap_H = new TMapNotes();
		public TMapNotes TMap_MaxH = new TMapNotes();
		public TMapNotes TMap_MaxTimeH = new TMapNotes();
		public TMapNotes TMap_LastTimesH  = new TMapNotes();
		public TMapNotes TMap_HSpeed = new TMapNotes();
		public TMapNotes TMap_MaxHSpeed = new TMapNotes();
		public TMapNotes TMap_MaxTimeHSpeed = new TMapNotes();
		public TMapNotes TMap_LastTimesHSpeed = new TMapNotes();
		public TMapNotes TMap_HTitl = new TMapNotes();
		public TMapNotes TMap_MaxHTitl = new TMapNotes();
		public TMapNotes TMap_MaxTimeHTitl = new TMapNotes();
		public TMapNotes TMap_LastTimesHTitl = new TMapNotes();
		public int []iPrefictSpeedDate = new int[5];
		public int []iCalculateDate = new int[5];
		public TDXFR14Form DXFR14Form = null;
	}

	//////////////////////////////////////////////////////////////////////////////
	//手工绘图使用的参数结构 - 包括了所有绘图需要的参数
	public class TMapOfBuilding
	{
		public Graphics Canvas;
		public TDXFR14Form DXFR14Form;
		public TTimesDate TimesDate;
		public bool bDeleteTimesDate;
		public TSTProject pProject;
		public Building pBuilding;
		public TVertix pBorderOfBuilding;
		public TTriangle pTriangleNetOfBuilding;
		public TCurveMapCfg CurveMapCfg;
		public double fMinMapX,fMaxMapX,fMinMapY,fMaxMapY;
		public double fY0,fX0,fMapScale;
		public int iDealWithScale;
		public double fCofForPrinter;
		public int iStartHTimes;
		public int iToTimes;
		public int[] iStartHDay = new int[5],iToDay = new int[5];
		public int iDays;
		public bool bWithDifferentDate;
		public TVertix pSettlementPoints;
		public TTriangle pTriangleNetOfSettlementPoints;
		public TContour pContours;
		public int iCurrentHint;
		public int iMapType;
		public double fMaxH,fMinH;
		public int iInnerLeft;
		public int iInnerTop;
		public int iInnerRight;
		public int iInnerBottom;
		public int iMapInnerLeft;
		public int iMapInnerTop;
		public int iMapInnerRight;
		public int iMapInnerBottom;
		public int iHorzScrollBarPosition;
		public int iVertScrollBarPosition;
		public int iHeight;
		public int iNameFontHeight;
		public int iNoteFontHeight;
		public int iPerX1;
		public int iPerX2;
		public int iPerY1;
		public int iPerY2;
		public double fSpeedEcof;
		public string cSpeedUnit;
		public double fMinMapBorderX,fMaxMapBorderX,fMinMapBorderY,fMaxMapBorderY;
		public TMapNotes TMap_MaxH,TMap_MinH,TMap_MaxHSpeed,TMap_MinHSpeed;
		/// <summary>
		/// Links instances into a singly linked chain.
		/// </summary>
		public TMapOfBuilding Next;
		/// <summary>
		/// The four note objects are created before InitAMapOfBuilding receives the new instance.
		/// </summary>
		public TMapOfBuilding()
		{
			TMap_MaxH = new TMapNotes();
			TMap_MinH = new TMapNotes();
			TMap_MaxHSpeed = new TMapNotes();
			TMap_MinHSpeed = new TMapNotes();
			TFunctions pF = new TFunctions();
			pF.InitAMapOfBuilding(this);
		}
		/// <summary>
		/// MemberwiseClone is shallow. The copy shares the arrays, note objects, Canvas, linked
		/// data and Next with the original, so changing an element through one changes the other.
		/// </summary>
		public TMapOfBuilding Clone()
		{
			return (TMapOfBuilding) MemberwiseClone();
		}
	}
}
