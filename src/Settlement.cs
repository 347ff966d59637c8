/*
 * Builds default settings records for line charts and shows text output in a small form.
 * TLineMapCfg fills its ThisCfg record in two passes: first a fixed set of defaults, then
 * overrides chosen by the map type and the line id. Text fields in the record are fixed-size byte
 * buffers. They are filled through the Default encoding and always end in a NUL byte.
 * TInformationForm shows text in a rich text box, and its context menu saves that text to a file
 * whose suggested name comes from m_cName.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using System.Data;

namespace Settlement10x
{
	/// <summary>
	/// One settings record plus a Next reference, so records can be chained into a singly linked
	/// list; the constructor only starts the chain with Next as null.
	/// </summary>
	public class TLineMapCfg
	{
		/// <summary>
		/// Filled field by field by InitTLineMapCfg; every field below is assigned there before any
		/// type-specific override.
		/// </summary>
		public TLineMapCfgData ThisCfg;
		public TLineMapCfg Next;

		/// <summary>
		/// Next is cleared first, so a new record is always the end of a chain until something
		/// links it onward.
		/// </summary>
		public TLineMapCfg(int iMapType,int LinesID)
		{
			Next=null;
			InitTLineMapCfg(iMapType,LinesID);
		}
		/// <summary>
		/// Order matters: all defaults are written first, then the switch on iMapType and the
		/// nested switch on LinesID overwrite only selected fields. For example, iMapType 0 with
		/// LinesID 12 ends with m_iMapNoteHIntever 50, m_iMapNoteHUnit 3, m_bH false and m_bMaxH
		/// true. A map type outside 0–8 keeps only the defaults. A LinesID not listed in a case
		/// keeps that map type's settings unchanged.
		/// </summary>
		public void InitTLineMapCfg(int iMapType,int LinesID)
		{
			ThisCfg.m_iSettlementLineType=0;	//0=Line,1=Smoothed
			ThisCfg.m_cSettlementLineColor=System.Drawing.Color.Blue;	
			ThisCfg.m_bDegsinMap=false;
		
			ThisCfg.m_bDrawAllTimes=false;
			ThisCfg.m_bFromTheFirstTime=true;
			ThisCfg.m_iFromTime=1;
			ThisCfg.m_iMeanType=1;

			ThisCfg.m_iSpeedType=0;	//0=v1,1=v2,2=v3

			ThisCfg.m_bDrawAll=true;
			ThisCfg.m_iDrawFromTime=1;
			ThisCfg.m_iDrawToTime=1;
		
			ThisCfg.m_bYMark=false;
			ThisCfg.m_bLoadsLine=false;
			ThisCfg.m_bLoadsLineTypeOnly=true;
			ThisCfg.m_bMeanLoadsValue=false;
			ThisCfg.m_iLoadsLineType=4;
			ThisCfg.m_cLoadsLineColor=System.Drawing.Color.Red;

			ThisCfg.m_bPartLine=false;
			ThisCfg.m_iPartLineType=0;	//0=Line,1=Step
			ThisCfg.m_cPartLineColor=System.Drawing.Color.Lime;	

			//标签点
			ThisCfg.m_bPointMarks=true;
			// Point-mark defaults; map types 3 and 4 later switch the mark colour to red.
			ThisCfg.m_iPointMarksSize=6;
			ThisCfg.m_iPointMarksType=0;
			ThisCfg.m_cPointMarksColor=System.Drawing.Color.Blue;	
		
			//底图标识
			ThisCfg.m_iMapNoteDateIntever=30;
			// Interval, unit and decimal-place triples follow for the date, H, T and speed axes;
			// the switch below rewrites several of them per line id.
			ThisCfg.m_iMapNoteDateType=5;
			ThisCfg.m_iMapNoteDateDirection=0;

			ThisCfg.m_iMapNoteHIntever=10;
			ThisCfg.m_iMapNoteHUnit=2;
			ThisCfg.m_iMapNoteHDot=1;
			
			ThisCfg.m_iMapNoteTIntever=2;
			ThisCfg.m_iMapNoteTUnit=0;
			ThisCfg.m_iMapNoteTDot=0;

			ThisCfg.m_iMapSpeedIntever=1;
			ThisCfg.m_iSpeedUnit=0;
			ThisCfg.m_iSpeedDot=2;

			//外轮廓线及网格线
			ThisCfg.m_bOutLine=true;
			ThisCfg.m_iOutLineWidth=1;
			ThisCfg.m_bHGrid=true;
			ThisCfg.m_iHGridLineType=0;
			ThisCfg.m_cHGridLineColor=System.Drawing.Color.Silver;
			ThisCfg.m_bVGrid=true;
			ThisCfg.m_iVGridLineType=0;
			ThisCfg.m_cVGridLineColor=System.Drawing.Color.Silver;

			//回归
			ThisCfg.m_bRegressSettlement=false;
			ThisCfg.m_bRegressAllData=true;
			ThisCfg.m_iRegressFrom=1;
			ThisCfg.m_iRegressTo=1;
			ThisCfg.m_iRegressSettlementCurveType=0;	//0=Polyline,1=Curvilinear
			ThisCfg.m_cRegressSettlementCurveColor=System.Drawing.Color.Red;
			ThisCfg.m_bRegressSettlementSpeedCurve=true;
			ThisCfg.m_iRegressSettlementSpeedCurveType=0;
			ThisCfg.m_cRegressSettlementSpeedCurveColor=System.Drawing.Color.Red;
			// Twenty regression-function switches, all off except indices 8 and 9. Code reading
			// m_bRegressFunction expects exactly 20 entries.
			ThisCfg.m_bRegressFunction=new bool[20];
			for (int i = 0; i < 20; i++) ThisCfg.m_bRegressFunction[i]=false;
			ThisCfg.m_bRegressFunction[8]=true;
			ThisCfg.m_bRegressFunction[9]=true;

			//字体
			ThisCfg.m_cNameFontName=GetNewBytes(64);
			CopyStringToBytes("宋体",ThisCfg.m_cNameFontName);
			ThisCfg.m_iNameFontSize=11;
			ThisCfg.m_cNameFontColor=System.Drawing.Color.Black;
		
			ThisCfg.m_cOtherFontName=GetNewBytes(64);
			CopyStringToBytes("宋体",ThisCfg.m_cOtherFontName);
			ThisCfg.m_iOtherFontSize=8;
			ThisCfg.m_cOtherFontColor=System.Drawing.Color.Black;

			//图名及图尺转换
			ThisCfg.m_bMapName=true;
			ThisCfg.m_iMapNameType=0;
			// 128 zero bytes; it stays all zero unless the switch below copies a map name into it,
			// which happens only for map types 0–8.
			ThisCfg.m_cMapName=new byte[128];
			
			ThisCfg.m_bOutPutTimeScale=false;
			ThisCfg.m_bOutPutHScale=false;

			ThisCfg.m_bOnlyForSelected=true;

			ThisCfg.m_bWriteTimesOnMap=false;
			ThisCfg.m_cWriteTimesOnMapColor=System.Drawing.Color.Red;

			ThisCfg.m_bH=true;
			ThisCfg.m_bMaxH=false;
			ThisCfg.m_bMaxTimeH=false;
			ThisCfg.m_bLastTimesH=false;

			ThisCfg.m_bHSpeed=false;
			ThisCfg.m_bMaxHSpeed=false;
			ThisCfg.m_bMaxTimeHSpeed=false;
			ThisCfg.m_bLastTimesHSpeed=true;

			//回归使用
			ThisCfg.m_iClinUnit=0;
			ThisCfg.m_iClinDot=1;

			//其他回归
			ThisCfg.m_bHTitl=false;
			ThisCfg.m_bMaxHTitl=false;
			ThisCfg.m_bMaxTimeHTitl=false;
			ThisCfg.m_bLastTimesHTitl=false;
		
			ThisCfg.m_bRegressStartEndTime=false;
			ThisCfg.m_bR=false;
			ThisCfg.m_bOupPutLastSpeed=false;
		
			ThisCfg.m_iDate=new int[3];
			ThisCfg.m_iDate[0]=0;
			ThisCfg.m_iDate[1]=0;
			ThisCfg.m_iDate[2]=0;

			ThisCfg.m_bM0=false;
			ThisCfg.m_bF=false;
			ThisCfg.m_bOupPutLastTime=false;
		
			// Default 3; map type 1 replaces it with 1.
			ThisCfg.m_fPrefictSpeed=3;

			ThisCfg.m_bCalculateData=false;
			ThisCfg.m_fPrefictH=7;
			ThisCfg.m_cPrefictSpeedType=0;
			ThisCfg.m_cPrefictHType=0;

			//图类型
			ThisCfg.m_bPointTypeXY=true;
			ThisCfg.m_bPointTypeX=false;
			ThisCfg.m_bPointTypeY=false;
			ThisCfg.m_cPointType=0;

			// Default chart size 150 by 80; LinesID 14 under map types 0 and 1 changes the height
			// to 250.
			ThisCfg.m_iMapWidth=150;
			ThisCfg.m_iMapHeight=80;
			ThisCfg.m_bMapColored=true;

			ThisCfg.PointsID=LinesID;	//Table MapCfg's key field

			ThisCfg.m_cReserved=GetNewBytes(64);	//[64]


			// Each case first writes the map name into m_cMapName. Flags shared by every line id
			// are set next, and the nested switch then adjusts per line id.
			switch(iMapType)
			{
			case 0:	//"过程线";
				CopyStringToBytes("过程线",ThisCfg.m_cMapName);

				switch (LinesID)
				{
				// These four ids fall through to one branch. It turns on regression,
				// start/end-time output, m_bM0, last-time output and data calculation. Only map
				// type 0 also sets m_iSpeedUnit to 3 here.
				case 0:	//"沉降";
				case 3:	//"倾斜";
				case 4:	//"分层沉降";
				case 13:	//"基坑";
					ThisCfg.m_bRegressSettlement=true;
					ThisCfg.m_bRegressStartEndTime=true;
					ThisCfg.m_bM0=true;
					ThisCfg.m_bOupPutLastTime=true;
					ThisCfg.m_bCalculateData=true;
					ThisCfg.m_iSpeedUnit=3;
					break;
				case 11:	//"索力";
					ThisCfg.m_iMapNoteHIntever=5;
					ThisCfg.m_iMapNoteHUnit=2;
					break;
				case 12:	//"斜拉索";
					ThisCfg.m_iMapNoteHIntever=50;
					ThisCfg.m_iMapNoteHUnit=3;
					ThisCfg.m_bWriteTimesOnMap=true;
					ThisCfg.m_bH=false;
					ThisCfg.m_bMaxH=true;
					ThisCfg.m_bLastTimesH=true;
					ThisCfg.m_bLastTimesHSpeed=true;
					break;
				case 14:	//"静力水准";
					ThisCfg.m_iMapNoteHIntever=5;
					ThisCfg.m_iMapNoteHUnit=2;
					ThisCfg.m_iMapWidth=150;
					ThisCfg.m_iMapHeight=250;
					ThisCfg.m_bMaxH=true;
					break;
				case 15:	//"裂缝";
					ThisCfg.m_iMapNoteHIntever=50;
					ThisCfg.m_iMapNoteHUnit=1;
					ThisCfg.m_bWriteTimesOnMap=true;
					ThisCfg.m_bH=false;
					ThisCfg.m_bMaxH=true;
					ThisCfg.m_bLastTimesH=true;
					ThisCfg.m_bLastTimesHSpeed=true;
					break;
				case 16:	//"收敛";
					ThisCfg.m_iMapNoteHIntever=5;
					ThisCfg.m_iMapNoteHUnit=2;
					ThisCfg.m_bWriteTimesOnMap=true;
					ThisCfg.m_bH=false;
					ThisCfg.m_bMaxH=true;
					ThisCfg.m_bLastTimesH=true;
					ThisCfg.m_bLastTimesHSpeed=true;
					break;
				}
				break;
			// m_bHTitl and m_fPrefictSpeed 1 apply to every line id here; of the listed ids, only
			// 14 changes anything more.
			case 1:	//"差过程线";
				CopyStringToBytes("差过程线",ThisCfg.m_cMapName);
				ThisCfg.m_bHTitl=true;
				ThisCfg.m_fPrefictSpeed=1;	//收敛控制值	
				switch (LinesID)
				{
				case 0:	//"沉降";
				case 3:	//"倾斜";
				case 4:	//"分层沉降";
				case 13:	//"基坑";
					break;
				case 11:	//"索力";
					break;
				case 12:	//"斜拉索";
					break;
				case 14:	//"静力水准";
					ThisCfg.m_iMapWidth=150;
					ThisCfg.m_iMapHeight=250;
					ThisCfg.m_bMaxH=true;
					break;
				case 15:	//"裂缝";
					break;
				case 16:	//"收敛";
					break;
				}
				break;
			// Uses the same regression flags as map type 0 for ids 0, 3, 4 and 13, but it leaves
			// m_iSpeedUnit at its default of 0.
			case 2:	//"平均过程";
				CopyStringToBytes("过程线(平均)",ThisCfg.m_cMapName);

				switch (LinesID)
				{
				case 0:	//"沉降";
				case 3:	//"倾斜";
				case 4:	//"分层沉降";
				case 13:	//"基坑";
					ThisCfg.m_bRegressSettlement=true;
					ThisCfg.m_bRegressStartEndTime=true;
					ThisCfg.m_bM0=true;
					ThisCfg.m_bOupPutLastTime=true;
					ThisCfg.m_bCalculateData=true;
					break;
				case 11:	//"索力";
					ThisCfg.m_iMapNoteHIntever=5;
					ThisCfg.m_iMapNoteHUnit=2;
					break;
				case 12:	//"斜拉索";
					ThisCfg.m_iMapNoteHIntever=50;
					ThisCfg.m_iMapNoteHUnit=2;
					break;
				case 14:	//"静力水准";
					break;
				case 15:	//"裂缝";
					ThisCfg.m_iMapNoteHIntever=50;
					ThisCfg.m_iMapNoteHUnit=1;
					break;
				case 16:	//"收敛";
					ThisCfg.m_iMapNoteHIntever=5;
					ThisCfg.m_iMapNoteHUnit=2;
					break;
				}
				break;
			// The max-value, last-time and write-times flags are set for all line ids before the
			// inner switch, which only changes the H label interval and unit.
			case 3:	//"组合过程";
				CopyStringToBytes("过程线组合",ThisCfg.m_cMapName);
				ThisCfg.m_bMeanLoadsValue=true;
				ThisCfg.m_cPointMarksColor=System.Drawing.Color.Red;

				ThisCfg.m_bWriteTimesOnMap=true;
				ThisCfg.m_bH=false;
				ThisCfg.m_bMaxH=true;
				ThisCfg.m_bLastTimesH=true;
				ThisCfg.m_bLastTimesHSpeed=true;	
				switch (LinesID)
				{
				case 0:	//"沉降";
				case 3:	//"倾斜";
				case 4:	//"分层沉降";
				case 13:	//"基坑";
					break;
				case 11:	//"索力";
					ThisCfg.m_iMapNoteHIntever=5;
					ThisCfg.m_iMapNoteHUnit=2;
					break;
				case 12:	//"斜拉索";
					ThisCfg.m_iMapNoteHIntever=50;
					ThisCfg.m_iMapNoteHUnit=2;
					break;
				case 14:	//"静力水准";
					break;
				case 15:	//"裂缝";
					ThisCfg.m_iMapNoteHIntever=50;
					ThisCfg.m_iMapNoteHUnit=1;
					break;
				case 16:	//"收敛";
					ThisCfg.m_iMapNoteHIntever=5;
					ThisCfg.m_iMapNoteHUnit=2;
					break;
				}
				break;
			// Map types 4, 5 and 6 share the same per-id speed-axis overrides. Types 4 and 6 also
			// set m_bMeanLoadsValue, and only type 4 turns the point marks red.
			case 4:	//"速度组合";
				CopyStringToBytes("速度过程线组合",ThisCfg.m_cMapName);
				ThisCfg.m_bMeanLoadsValue=true;
				ThisCfg.m_cPointMarksColor=System.Drawing.Color.Red;
				ThisCfg.m_iSettlementLineType=1;
				ThisCfg.m_bHSpeed=true;
				ThisCfg.m_bMaxHSpeed=true;
				switch (LinesID)
				{
				case 0:	//"沉降";
				case 3:	//"倾斜";
				case 4:	//"分层沉降";
				case 13:	//"基坑";
					break;
				case 11:	//"索力";
					ThisCfg.m_iMapSpeedIntever=1;
					ThisCfg.m_iSpeedUnit=0;
					ThisCfg.m_iSpeedDot=2;
					break;
				case 12:	//"斜拉索";
					ThisCfg.m_iMapSpeedIntever=20;
					ThisCfg.m_iSpeedUnit=0;
					ThisCfg.m_iSpeedDot=1;
					break;
				case 14:	//"静力水准";
					ThisCfg.m_iMapNoteHUnit=2;
					ThisCfg.m_iMapSpeedIntever=1;
					ThisCfg.m_iSpeedUnit=0;
					ThisCfg.m_iSpeedDot=1;
					break;
				case 15:	//"裂缝";
					ThisCfg.m_iMapNoteHUnit=1;
					ThisCfg.m_iMapSpeedIntever=20;
					ThisCfg.m_iSpeedUnit=0;
					ThisCfg.m_iSpeedDot=1;
					break;
				case 16:	//"收敛";
					ThisCfg.m_iMapNoteHUnit=2;
					ThisCfg.m_iMapSpeedIntever=1;
					ThisCfg.m_iSpeedUnit=0;
					ThisCfg.m_iSpeedDot=1;
					break;
				}
				break;
			case 5:	//"速度过程";
				CopyStringToBytes("速度过程线",ThisCfg.m_cMapName);
				ThisCfg.m_iSettlementLineType=1;
				ThisCfg.m_bHSpeed=true;
				ThisCfg.m_bMaxHSpeed=true;
				switch (LinesID)
				{
				case 0:	//"沉降";
				case 3:	//"倾斜";
				case 4:	//"分层沉降";
				case 13:	//"基坑";
					break;
				case 11:	//"索力";
					ThisCfg.m_iMapSpeedIntever=1;
					ThisCfg.m_iSpeedUnit=0;
					ThisCfg.m_iSpeedDot=2;
					break;
				case 12:	//"斜拉索";
					ThisCfg.m_iMapSpeedIntever=20;
					ThisCfg.m_iSpeedUnit=0;
					ThisCfg.m_iSpeedDot=1;
					break;
				case 14:	//"静力水准";
					ThisCfg.m_iMapNoteHUnit=2;
					ThisCfg.m_iMapSpeedIntever=1;
					ThisCfg.m_iSpeedUnit=0;
					ThisCfg.m_iSpeedDot=1;
					break;
				case 15:	//"裂缝";
					ThisCfg.m_iMapNoteHUnit=1;
					ThisCfg.m_iMapSpeedIntever=20;
					ThisCfg.m_iSpeedUnit=0;
					ThisCfg.m_iSpeedDot=1;
					break;
				case 16:	//"收敛";
					ThisCfg.m_iMapNoteHUnit=2;
					ThisCfg.m_iMapSpeedIntever=1;
					ThisCfg.m_iSpeedUnit=0;
					ThisCfg.m_iSpeedDot=1;
					break;
				}
				break;
			case 6:	//"速度平均";
				CopyStringToBytes("速度过程线(平均)",ThisCfg.m_cMapName);
				ThisCfg.m_bMeanLoadsValue=true;
				ThisCfg.m_iSettlementLineType=1;
				ThisCfg.m_bHSpeed=true;
				ThisCfg.m_bMaxHSpeed=true;
				switch (LinesID)
				{
				case 0:	//"沉降";
				case 3:	//"倾斜";
				case 4:	//"分层沉降";
				case 13:	//"基坑";
					break;
				case 11:	//"索力";
					ThisCfg.m_iMapSpeedIntever=1;
					ThisCfg.m_iSpeedUnit=0;
					ThisCfg.m_iSpeedDot=2;
					break;
				case 12:	//"斜拉索";
					ThisCfg.m_iMapSpeedIntever=20;
					ThisCfg.m_iSpeedUnit=0;
					ThisCfg.m_iSpeedDot=1;
					break;
				case 14:	//"静力水准";
					ThisCfg.m_iMapNoteHUnit=2;
					ThisCfg.m_iMapSpeedIntever=1;
					ThisCfg.m_iSpeedUnit=0;
					ThisCfg.m_iSpeedDot=1;
					break;
				case 15:	//"裂缝";
					ThisCfg.m_iMapNoteHUnit=1;
					ThisCfg.m_iMapSpeedIntever=20;
					ThisCfg.m_iSpeedUnit=0;
					ThisCfg.m_iSpeedDot=1;
					break;
				case 16:	//"收敛";
					ThisCfg.m_iMapNoteHUnit=2;
					ThisCfg.m_iMapSpeedIntever=1;
					ThisCfg.m_iSpeedUnit=0;
					ThisCfg.m_iSpeedDot=1;
					break;
				}
				break;
			// Switches the chart to green lines and sets T-axis labels to interval 5, unit 2, one
			// decimal. Ids 0, 3, 4 and 13 additionally turn on m_bMaxTimeH.
			case 7:	//"展开图";
				CopyStringToBytes("展开图",ThisCfg.m_cMapName);
				ThisCfg.m_cSettlementLineColor=System.Drawing.Color.Green;
				ThisCfg.m_iMapNoteHIntever=10;
				ThisCfg.m_iMapNoteHUnit=0;
				ThisCfg.m_iMapNoteHDot=0;
				ThisCfg.m_iMapNoteTIntever=5;
				ThisCfg.m_iMapNoteTUnit=2;
				ThisCfg.m_iMapNoteTDot=1;

				ThisCfg.m_bWriteTimesOnMap=true;
				ThisCfg.m_bH=true;
				ThisCfg.m_bMaxTimeH=false;
				ThisCfg.m_bHSpeed=true;
				ThisCfg.m_bMaxTimeHSpeed=true;
				ThisCfg.m_bLastTimesHSpeed=false;	

				switch (LinesID)
				{
				case 0:	//"沉降";
				case 3:	//"倾斜";
				case 4:	//"分层沉降";
				case 13:	//"基坑";
					ThisCfg.m_bMaxTimeH=true;
					break;
				case 11:	//"索力";
					break;
				case 12:	//"斜拉索";
					ThisCfg.m_iMapNoteTIntever=50;
					ThisCfg.m_iMapNoteTUnit=3;
					ThisCfg.m_iMapNoteTDot=1;
					break;
				case 14:	//"静力水准";
					break;
				case 15:	//"裂缝";
					ThisCfg.m_iMapNoteTIntever=2;
					ThisCfg.m_iMapNoteTUnit=0;
					ThisCfg.m_iMapNoteTDot=2;
					break;
				case 16:	//"收敛";
					break;
				}
				break;
			// Turns on the loads line and the step-style part line (m_iPartLineType 1). Ids 12 and
			// 15 change the H label unit and decimals instead of the T labels.
			case 8:	//"截面图";
				CopyStringToBytes("展开图",ThisCfg.m_cMapName);
				ThisCfg.m_bLoadsLine=true;
				ThisCfg.m_cSettlementLineColor=System.Drawing.Color.Green;

				ThisCfg.m_bWriteTimesOnMap=true;
				ThisCfg.m_bH=true;
				ThisCfg.m_bMaxTimeH=false;
				ThisCfg.m_bHSpeed=false;
				ThisCfg.m_bMaxTimeHSpeed=true;
				ThisCfg.m_bLastTimesHSpeed=false;	
		
				ThisCfg.m_iPartLineType=1;
				switch (LinesID)
				{
				case 0:	//"沉降";
				case 3:	//"倾斜";
				case 4:	//"分层沉降";
				case 13:	//"基坑";
					ThisCfg.m_bMaxTimeH=true;
					break;
				case 11:	//"索力";
					break;
				case 12:	//"斜拉索";
					ThisCfg.m_iMapNoteHUnit=3;
					ThisCfg.m_iMapNoteHDot=1;
					break;
				case 14:	//"静力水准";
					break;
				case 15:	//"裂缝";
					ThisCfg.m_iMapNoteHUnit=0;
					ThisCfg.m_iMapNoteHDot=2;
					break;
				case 16:	//"收敛";
					break;
				}
				break;
			}
		}
		/// <summary>
		/// Returns a zero-filled array of iNum bytes, used for the fixed-size text buffers.
		/// </summary>
		public byte[] GetNewBytes(int iNum) //创建字节数组
		{
			byte[] cValue = new byte[iNum];
			cValue.Initialize();
			return cValue;
		}
		/// <summary>
		/// Encodes with Encoding.Default, so the byte form of the same string depends on the
		/// platform's default encoding. The result is truncated and terminated by CopyBytesToBytes.
		/// </summary>
		public void CopyStringToBytes(string sFrom, byte[] cTo) //字符串转化为字节
		{
			byte[] cFrom=System.Text.Encoding.Default.GetBytes(sFrom);
			CopyBytesToBytes(cFrom,cTo);
		}
		/// <summary>
		/// Copies as many bytes as fit, then writes a NUL terminator.
		/// </summary>
		public void CopyBytesToBytes(byte[] cFrom,byte[] cTo)
		{
			int n;
			// nlen is the shorter of the two lengths, so the copy never runs past either array.
			int nlen=(cFrom.Length>cTo.Length)?cTo.Length:cFrom.Length;
			for (n=0;n<nlen;n++) cTo[n]=cFrom[n];
			// An empty source writes a NUL at index 0. A source that fills or exceeds the target
			// has its last copied byte overwritten with NUL: 70 bytes into 64 keeps 63 bytes, and
			// index 63 becomes 0. A shorter source gets the NUL right after it: 6 bytes into 64
			// sets index 6 to 0.
			if (nlen==0) cTo[0]=0;else if (nlen>=cTo.Length) {cTo[nlen-1]=0;} else cTo[nlen]=0;
		}
	}
	/// <summary>
	/// Text display window. Callers fill the public richTextBox1, which docks to fill the whole
	/// client area; right-clicking it offers the save command.
	/// </summary>
	public class TInformationForm : System.Windows.Forms.Form
	{
		public string m_cCurrentPjsName="";
		/// <summary>
		/// Suggested file name put into the save dialog each time the save command runs.
		/// </summary>
		public string m_cName="";
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		public System.Windows.Forms.RichTextBox richTextBox1;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem SaveData;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components holds the context menu, so disposing it also releases the menu.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TInformationForm));
			this.richTextBox1 = new System.Windows.Forms.RichTextBox();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.SaveData = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// richTextBox1
			// 
			this.richTextBox1.ContextMenuStrip = this.contextMenuStrip1;
			this.richTextBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.richTextBox1.Location = new System.Drawing.Point(0, 0);
			this.richTextBox1.Margin = new System.Windows.Forms.Padding(2);
			this.richTextBox1.Name = "richTextBox1";
			this.richTextBox1.Size = new System.Drawing.Size(516, 314);
			this.richTextBox1.TabIndex = 0;
			this.richTextBox1.Text = "";
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.DefaultExt = "txt";
			this.saveFileDialog1.Filter = "文本文件(*.txt)|*.txt";
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SaveData});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(125, 26);
			// 
			// SaveData
			// 
			this.SaveData.Name = "SaveData";
			this.SaveData.Size = new System.Drawing.Size(124, 22);
			this.SaveData.Text = "保存数据";
			this.SaveData.Click += new System.EventHandler(this.SaveData_Click);
			// 
			// TInformationForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(516, 314);
			this.Controls.Add(this.richTextBox1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(2);
			this.Name = "TInformationForm";
			this.Text = "信息";
			this.contextMenuStrip1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public TInformationForm()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Prefills the dialog with m_cName; DefaultExt adds ".txt" when the user types no
		/// extension. On OK, each line of the text box is written with Encoding.Default, replacing
		/// any existing file. On cancel nothing is written.
		/// </summary>
		private void SaveData_Click(object sender, EventArgs e)
		{
			saveFileDialog1.FileName=m_cName;
			if (saveFileDialog1.ShowDialog()==DialogResult.OK) System.IO.File.WriteAllLines(saveFileDialog1.FileName, richTextBox1.Lines, System.Text.Encoding.Default);
		}
	}
}
