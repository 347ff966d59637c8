/*
 * Builds the plotting series for this line-map form and the text report that goes with it. One of
 * three loaders fills m_pPointData: building-wide mean data, the difference between two named
 * points, or a single named point. Each loader first frees the old list and hangs the new nodes
 * off an empty head node, then returns whether any node follows that head. SetMapCfgs copies
 * building and configuration values into m_MapParameters. SetUpDowns reads
 * m_pPointData.Next.ThisData, so a loader must already have produced at least one node. The menu
 * and click handlers enable or disable items, reset panning, rescale through a dialog and show the
 * report.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Settlement10x
{
	/// <summary>
	/// Description of SW_LineMapForm.
	/// </summary>
	public partial class SW_LineMapForm : Form
	{
		/// <summary>
		/// Fills the start, from and to period combo boxes from the building's times-date list,
		/// picks their selections and stores them as 1-based period numbers in m_MapParameters. The
		/// matched period is the first entry whose date equals the first data node's ymdhm within
		/// 0.5, as compared by TwoDoublesCmp. If no entry matches, it stays 1.
		/// </summary>
		private void SetUpDowns()
		{
			TTimesDate TimesDate;
			int iExitDegsin;
			iExitDegsin = 1;
			// Starts after the list head, so the head entry is never matched; SetMapCfgs reads
			// TimesN from that head instead.
			TimesDate = m_cCurrentBuilding.BuildingTimesDate.Next;
			while( TimesDate != null ){
				if( m_pFun.TwoDoublesCmp( m_pPointData.Next.ThisData.ymdhm , TimesDate.ThisTD.ymdhm , 0.5 ) == 0 ){
					iExitDegsin = TimesDate.ThisTD.TimesN;
					break;
				}
				TimesDate = TimesDate.Next;
			}
			// The boxes are emptied and kept disabled while they are refilled and selected, and
			// are re-enabled only after SelectedIndex is set.
			comboBox6.Items.Clear();
			comboBox3.Items.Clear();
			comboBox4.Items.Clear();
			comboBox6.Enabled = false;
			comboBox3.Enabled = false;
			comboBox4.Enabled = false;
			// comboBox3 and comboBox4 are filled in one call, comboBox6 alone; all three come from
			// the same list, so their indices line up.
			m_pFun.AddTimesDatesToComboBox( m_cCurrentBuilding.BuildingTimesDate , comboBox3 , comboBox4 );
			m_pFun.AddTimesDatesToComboBox( m_cCurrentBuilding.BuildingTimesDate , comboBox6 , null );
			// A from-time past the item count is reset to 1 so that m_iFromTime - 1 below is a
			// valid index; e.g. 12 items and a from-time of 15 gives index 0.
			if( m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime > comboBox6.Items.Count ) m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime = 1;
			// In degsin mode the matched period is always used; otherwise the later of the matched
			// period and the configured from-time is used. E.g. matched 5 and from-time 3 gives
			// index 4; matched 2 and from-time 3 gives index 2.
			if( m_MapParameters.LineMapCfg.ThisCfg.m_bDegsinMap )
				comboBox6.SelectedIndex = iExitDegsin - 1;
			else if( iExitDegsin > m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime )
				comboBox6.SelectedIndex = iExitDegsin - 1;
			else
				comboBox6.SelectedIndex = m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime - 1;
			// The plotted range runs from the start period to the last period.
			comboBox3.SelectedIndex = comboBox6.SelectedIndex;
			comboBox4.SelectedIndex = comboBox6.Items.Count - 1;
			comboBox4.Enabled = true;
			// In degsin mode the start box stays locked on the matched period.
			comboBox6.Enabled = !m_MapParameters.LineMapCfg.ThisCfg.m_bDegsinMap;
			comboBox3.Enabled = true;
			// The combo indices are 0-based and the stored period numbers are 1-based, hence the +
			// 1.
			m_MapParameters.iStartHTimes = comboBox6.SelectedIndex + 1;
			m_MapParameters.iFromTimes = comboBox3.SelectedIndex + 1;
			m_MapParameters.iToTimes = comboBox4.SelectedIndex + 1;
		}
		/// <summary>
		/// Replaces the series with the current building's mean data, computed by
		/// GetOneSectionMeanData from the configured from-time. The calculation writes its log into
		/// a new TInformationForm's rich text box, and that log's second-to-last line becomes
		/// button1's caption. The view label, data file name and sheet name are updated whether or
		/// not data came back. Returns true only when at least one node was produced.
		/// </summary>
		private bool GetOneBuildingsMean()
		{
			TSettlementPointData TempPointData;
			m_pPointData = m_pFun.DeletePointData(m_pPointData);
			// Any previous information form is disposed before the new one replaces it, so only
			// one is held at a time.
			if( ShowInsertPForm != null ) ShowInsertPForm.Dispose();
			ShowInsertPForm = new TInformationForm();
			m_pPointData = new TSettlementPointData();
			// The mean type is written into the shared configuration, so the value 1 stays in
			// effect after this call.
			m_MapParameters.LineMapCfg.ThisCfg.m_iMeanType = 1;
			m_pPointData.Next = m_pFun.GetOneSectionMeanData( m_cCurrentBuilding , m_MapParameters.LineMapCfg.ThisCfg.m_iMeanType,
			                                                m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime , false , 0 , 0 , ShowInsertPForm.richTextBox1 , true );
			TempPointData = m_pPointData.Next;
			// Each node is scaled by fUnitParameter[2]. H is filled from Buffer before Buffer is
			// zeroed, so reordering these lines would lose the value. E.g. Buffer 3 with a factor
			// of 2 gives H 6 and Buffer 0.
			while( TempPointData != null ){
				TempPointData.ThisData.Height = TempPointData.ThisData.Height * m_pFun.fUnitParameter[2];
				TempPointData.ThisData.H = TempPointData.ThisData.Buffer * m_pFun.fUnitParameter[2];
				TempPointData.ThisData.ThisXY = TempPointData.ThisData.ThisXY * m_pFun.fUnitParameter[2];
				TempPointData.ThisData.Buffer = 0;
				TempPointData.ThisData.Speed = 0;
				TempPointData = TempPointData.Next;
			}
			button1.Text = ShowInsertPForm.richTextBox1.Lines[ShowInsertPForm.richTextBox1.Lines.Length - 2];
			if( m_pPointData.Next != null ) {
				button1.Visible = true;
				m_pPointData.Next.ThisData.Days = 0;
			}
			ViewDataFile1.Text = "查看平均水位变化: " + m_pFun.FromBytesToString( m_pCommonMessage.CurrentBuilding.ThisData.BuildingName )
									+ "-" +  m_pFun.FromBytesToString( m_pCommonMessage.CurrentBuildingLayer.ThisData.BuildingName ) + " 的原始绘图数据";
			// The file name joins project, building and m_cTCB with a fixed suffix, while the
			// sheet name uses m_cTCB's building name alone.
			m_cDataFileName = m_pFun.GetFullName( m_pCommonMessage.CurrentProject , m_pCommonMessage.CurrentBuilding , m_cTCB , false );
			m_cDataFileName += "-平均水位变化-绘图数据";
			m_cSheetName = m_pFun.FromBytesToString( m_cTCB.ThisData.BuildingName);
			RegressInformation.Text = "平均水位变化过程分析详细资料...";
			if( m_pPointData.Next == null ) return false;
			else return true;
		}
		/// <summary>
		/// Builds a difference series for the two points named in m_cErrorPointName1 and
		/// m_cErrorPointName2. It reads each point's coordinates and detail records and stores
		/// their planar distance in fDistance. It then merges the two detail lists into one series
		/// and frees them. When the summed H is below 1e-7, the names are swapped, every H is
		/// negated and the window title shows the second point first.
		/// </summary>
		private bool LoadErrorPointFile()
		{
			m_pPointData = m_pFun.DeletePointData(m_pPointData);
			double x1,y1,x2,y2;
			double d12;
			string cTitle;
			string cTemp;
			SettlementPoints Pts1,Pts2;
			TSettlementPointData BufferData;
			PointsDataDetail Ptd1,Ptd2;
			Pts1 = m_pFun.GetASettlementPoints( m_cCurrentBuilding , m_cErrorPointName1 );
			x1 = Pts1.ThisData.x;
			y1 = Pts1.ThisData.y;
			Ptd1 = m_pFun.GetPointsDataDetail( Pts1.PNext , m_cCurrentBuilding.BuildingTimesDate );
			Pts2 = m_pFun.GetASettlementPoints( m_cCurrentBuilding , m_cErrorPointName2 );
			x2 = Pts2.ThisData.x;
			y2 = Pts2.ThisData.y;
			Ptd2 = m_pFun.GetPointsDataDetail( Pts2.PNext , m_cCurrentBuilding.BuildingTimesDate );
			// Euclidean distance between the two points; e.g. (0,0) and (3,4) give 5. It is saved
			// into fDistance before d12 is reused below.
			d12 = Math.Sqrt( ( x2 - x1 ) * ( x2 - x1 ) + ( y2 - y1 ) * ( y2 - y1 ) );
			// SetMapCfgs zeroes fDistance, so it has to run before this method for the distance to
			// survive.
			m_MapParameters.fDistance = d12;
			m_pPointData = new TSettlementPointData();
			m_pPointData.Next = null;
			m_pPointData.Next = m_pFun.FromDataDetailToTSettlementPointDataError( Ptd1.Next , Ptd2.Next , 2 );
			// The detail lists are released once the merged series exists.
			Ptd1.Next = m_pFun.DeleteDataDetail( Ptd1.Next );
			Ptd2.Next = m_pFun.DeleteDataDetail( Ptd2.Next );
			BufferData = m_pPointData.Next;
			// d12 now accumulates the sum of H over every node.
			d12 = 0;
			while( BufferData != null ){
				d12 = d12 + BufferData.ThisData.H;
				BufferData = BufferData.Next;
			}
			// Any negative total triggers the flip; e.g. H values -2 and -1 sum to -3 and become 2
			// and 1. An empty series sums to 0, so it also takes this branch: the title is set and
			// the names are swapped, but no nodes are changed.
			if( d12 < 0.1e-6 ){
				cTitle = "沉降差:" + m_pFun.FromBytesToString( m_cCurrentProject.ThisPJ.ProjectName ) + "/" + m_pFun.FromBytesToString( m_cCurrentBuilding.ThisData.BuildingName) + ":[" + m_cErrorPointName2 + "]-[" + m_cErrorPointName1 + "]";
				Text = cTitle;
				// The names are swapped so that later labels follow the reversed sign.
				cTemp = m_cErrorPointName1;
				m_cErrorPointName1 = m_cErrorPointName2;
				m_cErrorPointName2 = cTemp;

				BufferData = m_pPointData.Next;
				while( BufferData != null ){
					BufferData.ThisData.H = - BufferData.ThisData.H;
					BufferData = BufferData.Next;
				}
			}
			
			if( m_pPointData.Next == null ) return false;
			else{
				return true;
			}
		}
		/// <summary>
		/// Builds the series for the single point named m_cPointName. It reads that point's detail
		/// records with GetPointsDataDetail16, converts them and frees the detail list, then sets
		/// the view label, data file name and sheet name. Returns true only when at least one node
		/// was produced.
		/// </summary>
		private bool LoadPointFile()
		{
			m_pPointData = m_pFun.DeletePointData(m_pPointData);
			m_pPointData = new TSettlementPointData();
			// p aliases the head node, so assigning p.Next fills m_pPointData.Next.
			TSettlementPointData p = m_pPointData;
			p.Next = null;
			SettlementPoints Pts;
			PointsDataDetail Ptd;
			Pts = m_pFun.GetASettlementPoints( m_cCurrentBuilding , m_cPointName );
			Ptd = m_pFun.GetPointsDataDetail16( Pts.PNext , m_cCurrentBuilding.BuildingTimesDate );
			p.Next = m_pFun.FromDataDetailToTSettlementPointDataZCZL(Ptd.Next , 2 );
			Ptd.Next = m_pFun.DeleteDataDetail( Ptd.Next );
			ViewDataFile1.Text = "查看水位点: " + m_cPointName + " 的原始绘图数据";
			m_cDataFileName = m_pFun.GetFullName( m_pCommonMessage.CurrentProject , m_pCommonMessage.CurrentBuilding , m_cTCB , false );
			m_cDataFileName += "-" + m_cPointName + "-绘图数据";
			m_cSheetName = m_cPointName;
			RegressInformation.Text = "水位变化过程分析详细资料...";
			if( m_pPointData.Next == null ) return false;
			else return true;
		}
		
		/// <summary>
		/// Binds the drawing canvas, the building's times-date list and m_pLineMapCfg into
		/// m_MapParameters. It copies the building's per-period settings, clears the regression
		/// flag and fDistance, and copies the configured regression colours into m_pSysconfig.
		/// </summary>
		private void SetMapCfgs( Graphics Canvas)
		{
			m_MapParameters.Canvas = Canvas;
			m_MapParameters.TimesDate = m_cCurrentBuilding.BuildingTimesDate;
			m_MapParameters.bHaveRegressed = false;
			m_MapParameters.LineMapCfg = m_pLineMapCfg;
			// The from-time must leave at least two periods after it. E.g. with TimesN 10, any
			// from-time above 8 is reset to 1.
			if( m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime > m_MapParameters.TimesDate.ThisTD.TimesN - 2 )
				m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime = 1;
			m_MapParameters.iDaysOfPerTime = m_cCurrentBuilding.ThisData.DaysOfPerTime;
			m_MapParameters.cUnitDaysOfPerTime = m_cCurrentBuilding.ThisData.cUnitDaysOfPerTime;
			m_MapParameters.iMeasureTimes = m_cCurrentBuilding.ThisData.MeasureTimes;
			// Map type 1 takes the building's error limit, and OutputSettlementInformation adds
			// slope lines only for that type.
			if( m_iMapType == 1 ) m_MapParameters.fMaxSettlement = m_cCurrentBuilding.ThisData.MaxErrorSettlement;
			else m_MapParameters.fMaxSettlement = m_cCurrentBuilding.ThisData.MaxSettlement;
			m_MapParameters.cPartLineNotes = m_pFun.FromBytesToString(m_cCurrentBuilding.ThisData.PartLineNotes);
			m_MapParameters.fDistance = 0;
			m_MapParameters.LineMapCfg.ThisCfg.m_bRegressFunction[19] = false;
			m_pSysconfig.ThisData.iCurrentSpeedRegressColor = m_MapParameters.LineMapCfg.ThisCfg.m_cRegressSettlementSpeedCurveColor;
			m_pSysconfig.ThisData.iCurrentRegressColor = m_MapParameters.LineMapCfg.ThisCfg.m_cRegressSettlementCurveColor;
			m_iOldNoteSize = m_MapParameters.LineMapCfg.ThisCfg.m_iOtherFontSize;
		}

		/// <summary>
		/// The two regression items are enabled only when a curve index is current and comboBox1
		/// has a selection, and their captions name that selection. Print, save and DXF export are
		/// disabled while m_bLoadFile is set. The map settings item needs a line-map configuration.
		/// </summary>
		private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if( m_iCurrentRegressCurve >= 0 && comboBox1.SelectedIndex >= 0 ){
				OnlyDrawingCurrentRegress.Enabled = true;
				DeleteCurrentRegress.Enabled = true;
				OnlyDrawingCurrentRegress.Text = "只绘当前回归分析线: " + comboBox1.Text;
				DeleteCurrentRegress.Text = "删除当前回归分析线: " + comboBox1.Text;
			}else{
				OnlyDrawingCurrentRegress.Enabled = false;
				DeleteCurrentRegress.Enabled = false;
			}
			PrintPicture.Enabled = !m_bLoadFile;
			PictureSaveToFile.Enabled = !m_bLoadFile;
			DXFR141.Enabled = !m_bLoadFile;
			if( m_pLineMapCfg == null )MapCfg.Enabled = false;
			else MapCfg.Enabled = true;

		}
		
		/// <summary>
		/// Sets m_bLoadFile, clears the pan offsets and asks the picture box to repaint.
		/// </summary>
		void SW_Refresh_Click(object sender, EventArgs e)
		{
			m_bLoadFile = true;
			m_iDx = 0;
			m_iDy = 0;
			pictureBox1.Invalidate();
		}
		/// <summary>
		/// Passes the current drawing scales to the scale dialog through the shared
		/// m_pCommonMessage and reads them back only when the dialog returns OK, followed by a
		/// repaint. The dialog is disposed in both cases. bLoadsLine is true only when both
		/// load-line flags are set.
		/// </summary>
		void SetMapScale_Click(object sender, EventArgs e)
		{
			TAdjustMapSizeForm Form1 = new TAdjustMapSizeForm( m_cMapName , "水位" , m_iMapType , null , m_pCommonMessage , m_fDpiX , m_fDpiY );
			m_pCommonMessage.fMapScale = m_MapParameters.fDrawingScaleD;
			m_pCommonMessage.fHScale = m_MapParameters.fDrawingScaleH;
			m_pCommonMessage.fTScale = m_MapParameters.fDrawingScaleT;
			m_pCommonMessage.fScaleParameterH = m_pFun.fScaleParameter[2];
			m_pCommonMessage.fScaleParameterT = m_pFun.fScaleParameter[2];
			m_pCommonMessage.bLoadsLine = m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine && m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly;
			Form1.m_pLineMapCfg = m_pLineMapCfg;
			if( Form1.ShowDialog() == DialogResult.OK ) {
				m_MapParameters.fDrawingScaleD = m_pCommonMessage.fMapScale;
				m_MapParameters.fDrawingScaleH = m_pCommonMessage.fHScale;
				m_MapParameters.fDrawingScaleT = m_pCommonMessage.fTScale;
				pictureBox1.Invalidate();
			}
			Form1.Dispose();

		}
		/// <summary>
		/// Shows the statistics report for the current map in a modal window.
		/// </summary>
		void RegressInformation_Click(object sender, EventArgs e)
		{
			TInformationForm Form1 = new TInformationForm();
			Form1.Text = "详细资料:" + m_cMapName;
			OutputSettlementInformation( Form1.richTextBox1 );
			Form1.ShowDialog();
		}
		/// <summary>
		/// Rewrites the report in rtb: it first refreshes m_cMapName through GetSettlementMapName,
		/// then adds the period range, the two scales and one line per statistic. A statistic whose
		/// iTimes is 0 prints ----; otherwise its value is followed by that period number in
		/// parentheses. Heights are divided by 1000 before unit formatting, and speeds are also
		/// multiplied by fSpeedEcof.
		/// </summary>
		private void OutputSettlementInformation( RichTextBox rtb )
		{
			int i,j;
			string cTempH;
			string cHRight;
			TMapParameters Map = m_MapParameters;
			rtb.Clear();
			GetSettlementMapName();
			rtb.AppendText( m_cMapName + "\n" );
			cTempH = m_pFun.GetDateString1( Map.LineMapCfg.ThisCfg.m_iMapNoteDateType , Map.iStartHDay , 0 ) ;
			cTempH = "水位计算从" + cTempH + "(第" + Map.iStartHTimes.ToString() + "期)开始.绘图从第" + Map.iFromTimes.ToString() + "期到第" + Map.iToTimes.ToString() + "期.";
			rtb.AppendText( cTempH + "\n" );
			// DpiX / 25.4 gives pixels per millimetre, which is then divided by the drawing scale
			// and the date-interval coefficient. E.g. 96 dpi with a scale of 1 and a coefficient
			// of 1 prints 1:3.78.
			cTempH = "时间比例 1:" + ( ( double )( m_fDpiX / 25.4 / Map.fDrawingScaleD / m_pFun.GetMapNoteDateInteverCof( Map.LineMapCfg.ThisCfg.m_iMapNoteDateType ) ) ).ToString( "f2" );
			rtb.AppendText( cTempH + "\n" );
			cTempH = "水位比例 1:" + ( ( double )( m_fDpiY / 25.4 / Map.fDrawingScaleH )).ToString("f1" );
			rtb.AppendText( cTempH + "\n" );
			if( Map.TMap_H.iTimes == 0 ) cTempH = ("累计" + Map.cHUnit + "变化----" );
			else{
				cHRight = m_pFun.MyFloatToStr00(Map.TMap_H.fValue / 1000 , m_pFun.fUnitParameter[ Map.LineMapCfg.ThisCfg.m_iMapNoteHUnit], Map.LineMapCfg.ThisCfg.m_iMapNoteHDot );
				cTempH = ("累计" + Map.cHUnit + "变化:" + cHRight + "(" + Map.TMap_H.iTimes.ToString() + ")");
			}
			rtb.AppendText( cTempH + "\n" );
			if( Map.TMap_HSpeed.iTimes == 0 ) cTempH = ( "累计" + Map.cHUnit + "变化速度:----" );
			else{
				cHRight =m_pFun.MyFloatToStr00(Map.TMap_HSpeed.fValue * Map.fSpeedEcof / 1000 , m_pFun.fUnitParameter[ Map.LineMapCfg.ThisCfg.m_iMapNoteHUnit], Map.LineMapCfg.ThisCfg.m_iSpeedDot );
				cTempH = ( "累计" + Map.cHUnit + "变化速度:" +  cHRight + Map.cSpeedUnit + "(" + Map.TMap_HSpeed.iTimes.ToString() + ")" );
			}
			rtb.AppendText( cTempH + "\n" );
			if( Map.TMap_MaxH.iTimes == 0 ) cTempH = ( "最高" + Map.cHUnit + ":----" );
			else{
				cHRight = m_pFun.MyFloatToStr00(Map.TMap_MaxH.fValue / 1000 , m_pFun.fUnitParameter[ Map.LineMapCfg.ThisCfg.m_iMapNoteHUnit], Map.LineMapCfg.ThisCfg.m_iMapNoteHDot);
				cTempH = ( "最高" + Map.cHUnit + ":" + cHRight + "(" + Map.TMap_MaxH.iTimes.ToString() +")" );
			}
			rtb.AppendText( cTempH + "\n" );
			if( Map.TMap_MaxHSpeed.iTimes == 0 ) cTempH = ( "最大" + Map.cHUnit + "变化速度:----" );
			else{
				cHRight = m_pFun.MyFloatToStr00(Map.TMap_MaxHSpeed.fValue * Map.fSpeedEcof / 1000 , m_pFun.fUnitParameter[ Map.LineMapCfg.ThisCfg.m_iMapNoteHUnit], Map.LineMapCfg.ThisCfg.m_iSpeedDot );
				cTempH = ( "最大" + Map.cHUnit + "变化速度:" + cHRight + Map.cSpeedUnit + "(" + Map.TMap_MaxHSpeed.iTimes.ToString() + ")" );
			}
			rtb.AppendText( cTempH + "\n" );
			if( Map.TMap_MaxTimeH.iTimes == 0 ) cTempH = ( "最大本期" + Map.cHUnit + "变化:----" );
			else{
				cHRight = m_pFun.MyFloatToStr00(Map.TMap_MaxTimeH.fValue / 1000 , m_pFun.fUnitParameter[ Map.LineMapCfg.ThisCfg.m_iMapNoteHUnit], Map.LineMapCfg.ThisCfg.m_iMapNoteHDot);
				cTempH = ( "最大本期" + Map.cHUnit + "变化:" + cHRight + "(" + Map.TMap_MaxTimeH.iTimes.ToString() + ")" );
			}
			rtb.AppendText( cTempH + "\n" );
			if( Map.TMap_MaxTimeHSpeed.iTimes == 0 ) cTempH = ( "最大本期" + Map.cHUnit + "变化速度:----" );
			else{
				cHRight = m_pFun.MyFloatToStr00(Map.TMap_MaxTimeHSpeed.fValue * Map.fSpeedEcof / 1000 , m_pFun.fUnitParameter[ Map.LineMapCfg.ThisCfg.m_iMapNoteHUnit], Map.LineMapCfg.ThisCfg.m_iSpeedDot );
				cTempH = ( "最大本期" + Map.cHUnit + "变化速度:" + cHRight + Map.cSpeedUnit + "(" + Map.TMap_MaxTimeHSpeed.iTimes.ToString() + ")" );
			}
			rtb.AppendText( cTempH + "\n" );
			if( Map.TMap_LastTimesH.iTimes == 0 ) cTempH = ( "最后一期" + Map.cHUnit + ":----" );
			else{
				cHRight = m_pFun.MyFloatToStr00(Map.TMap_LastTimesH.fValue / 1000 , m_pFun.fUnitParameter[ Map.LineMapCfg.ThisCfg.m_iMapNoteHUnit], Map.LineMapCfg.ThisCfg.m_iMapNoteHDot);
				cTempH = ( "最后一期" + Map.cHUnit + ":" + cHRight + "(" + Map.TMap_LastTimesH.iTimes.ToString() + ")" );
			}
			rtb.AppendText( cTempH + "\n" );
			if( Map.TMap_LastTimesHSpeed.iTimes == 0 ) cTempH = ( "最后一期" + Map.cHUnit + "变化速度:----" );
			else{
				cHRight = m_pFun.MyFloatToStr00(Map.TMap_LastTimesHSpeed.fValue * Map.fSpeedEcof / 1000 , m_pFun.fUnitParameter[ Map.LineMapCfg.ThisCfg.m_iMapNoteHUnit], Map.LineMapCfg.ThisCfg.m_iSpeedDot );
				cTempH = ( "最后一期" + Map.cHUnit + "变化速度:" + cHRight + Map.cSpeedUnit + "(" + Map.TMap_LastTimesHSpeed.iTimes.ToString() + ")" );
			}
			rtb.AppendText( cTempH + "\n" );
			// Slope lines appear only for map type 1. Their values are multiplied by fTitlEcof and
			// formatted with a unit factor of 1.
			if( m_iMapType == 1 ){
				if( Map.TMap_HTitl.iTimes == 0 ) cTempH = ( "累计斜率:----" );
				else{
					cHRight = m_pFun.MyFloatToStr00(Map.TMap_HTitl.fValue * Map.fTitlEcof , 1 , Map.LineMapCfg.ThisCfg.m_iClinDot );
					cTempH = ( "累计斜率:" +  cHRight + Map.cTitlUnit + "(" + Map.TMap_HTitl.iTimes.ToString() + ")" );
				}
				rtb.AppendText( cTempH + "\n" );
				if( Map.TMap_MaxHTitl.iTimes == 0 ) cTempH = ( "最大斜率:----" );
				else{
					cHRight = m_pFun.MyFloatToStr00(Map.TMap_MaxHTitl.fValue * Map.fTitlEcof , 1 , Map.LineMapCfg.ThisCfg.m_iClinDot );
					cTempH = ( "最大斜率:" + cHRight + Map.cTitlUnit + "(" + Map.TMap_MaxHTitl.iTimes.ToString() + ")" );
				}
				rtb.AppendText( cTempH + "\n" );
				if( Map.TMap_LastTimesHTitl.iTimes == 0 ) cTempH = ( "最后一期斜率:----" );
				else{
					cHRight = m_pFun.MyFloatToStr00(Map.TMap_LastTimesHTitl.fValue * Map.fTitlEcof , 1 , Map.LineMapCfg.ThisCfg.m_iClinDot );
					cTempH = ( "最后一期斜率:" + cHRight + Map.cTitlUnit + "(" + Map.TMap_LastTimesHTitl.iTimes.ToString() + ")" );
				}
				rtb.AppendText( cTempH + "\n" );
				if( Map.TMap_MaxTimeHTitl.iTimes == 0 ) cTempH = ( "最大期斜率:----" );
				else{
					cHRight = m_pFun.MyFloatToStr00(Map.TMap_MaxTimeHTitl.fValue * Map.fTitlEcof , 1 , Map.LineMapCfg.ThisCfg.m_iClinDot );
					cTempH = ( "最大期斜率:" + cHRight + Map.cTitlUnit + "(" + Map.TMap_MaxTimeHTitl.iTimes.ToString() + ")" );
				}
				rtb.AppendText( cTempH + "\n" );
			}
			// The regression summary needs bCanNoteRegress, and the coefficient listing also needs
			// bPrefictSpeedDateOk.
			if( Map.bCanNoteRegress ){
				cTempH = ( "回归分析:" + Map.cRegressFunctionName + "(" + Map.iRegressStartTimes.ToString() + "-" + Map.iRegressEndTimes.ToString() + "期)" );
				rtb.AppendText( cTempH + "\n" );
				cHRight = m_pFun.MyFloatToStr00(Map.fRegressM0 / 1000 , m_pFun.fUnitParameter[Map.LineMapCfg.ThisCfg.m_iMapNoteHUnit], Map.LineMapCfg.ThisCfg.m_iMapNoteHDot );
				cTempH = ( "回归标准差:m0=±" + cHRight + Map.cOnlyHUnit );
				rtb.AppendText( cTempH + "\n" );
				cTempH = ( "相关系数:r=" + Map.fRegressR.ToString("f3") );
				rtb.AppendText( cTempH + "\n" );
				cTempH = ( "显著性检验:F=" + Map.fRegressF.ToString("f3") );
				rtb.AppendText( cTempH + "\n" );
				if( Map.bPrefictSpeedDateOk ){
					cTempH = ( m_pFun.GetPrefictSpeedDateString( Map ) );
					rtb.AppendText( cTempH + "\n" );
					cTempH = ( m_pFun.GetPrefictHString( Map ));
					rtb.AppendText( cTempH + "\n" );
					rtb.AppendText( "" );
					cTempH = ( "回归方程系数(沉降量单位为mm):"  );
					rtb.AppendText( cTempH + "\n" );
					rtb.AppendText( "" );
					// Curve index 19 lists every non-negative entry among the first 19 slots of
					// m_iRegressDrawingList. For each one it prints that function's coefficients,
					// plus m0, r and F from columns 6, 12 and 13 of its m_fFunctionsParamaters
					// row. Any other index prints just that curve's coefficients.
					if( m_iCurrentRegressCurve == 19 ){
						cTempH = ( "综合函数:"  );
						rtb.AppendText( cTempH + "\n" );
						for( i = 0 ; i < 19 ; i ++ ){
							if( m_iRegressDrawingList[i] >= 0 ){
								j = m_iRegressDrawingList[i];
								OutputRegressEcof( rtb , j );
								cTempH = ( "回归标准差:m0=±" + ( ( m_fFunctionsParamaters[j,6] )).ToString("f5") + Map.cOnlyHUnit );
								rtb.AppendText( cTempH + "\n" );
								cTempH = ( "相关系数:r=" + m_fFunctionsParamaters[j,12].ToString("f3") );
								rtb.AppendText( cTempH + "\n" );
								cTempH = ( "显著性检验:F=" + m_fFunctionsParamaters[j,13].ToString("f5") );
								rtb.AppendText( cTempH + "\n" );
								rtb.AppendText( "\n" );
							}
						}
					}
					else OutputRegressEcof( rtb , m_iCurrentRegressCurve );
				}
				
			}

		}
	}
}
