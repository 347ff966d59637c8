/*
 * Loads a settlement series into the linked list m_pPointData (one point, a point-pair difference
 * or a building mean), sets which observation times bound the display and the regression fit, and
 * draws the load line and point marks. GetRegressRange maps the chosen times onto points through
 * GetRegressPoint and seeds the starting guesses for the fit. RegressFa and RegressFKM give an
 * F-distribution critical value from a numeric integral and a gamma function. A loader must run
 * before SetUpDowns or GetRegressRange, because both read m_pPointData.Next without a null check.
 * The menu and click handlers enable items, reset the view, rescale the map and show details.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Settlement10x
{
	public partial class ST_LineMapForm : Form
	{
		/// <summary>
		/// Picks the regression range as observation-time numbers and clamps it to the times the
		/// data covers. Returns false when the range is empty, is unchanged since the last call, or
		/// has no usable start and end points.
		/// </summary>
		private bool GetRegressRange()
		{
			double fa1,fa2;
			int i,regstart,regend;
			if (m_MapParameters.LineMapCfg.ThisCfg.m_bRegressAllData)
				regstart=m_MapParameters.iStartHTimes;
			else
				regstart=m_MapParameters.LineMapCfg.ThisCfg.m_iRegressFrom;

			// A start below the first displayed time, or past the second-to-last time of the list
			// head, falls back to iStartHTimes, so at least one later time is left for the end.
			if (regstart<m_MapParameters.iStartHTimes || regstart>m_cCurrentBuilding.BuildingTimesDate.ThisTD.TimesN-2) regstart=m_MapParameters.iStartHTimes;

			// The default end is the head's TimesN minus one; the loop below replaces it with the
			// time number whose date matches the last data point.
			int maxend=m_cCurrentBuilding.BuildingTimesDate.ThisTD.TimesN-1;
			TSettlementPointData p=m_pPointData.Next;
			while (p.Next!=null) p=p.Next;
			
			TTimesDate b=m_cCurrentBuilding.BuildingTimesDate.Next;
			while (b!=null)
			{
				// Dates count as equal when TwoDoublesCmp returns 0 with tolerance 0.5 on the
				// ymdhm values.
				if (m_pFun.TwoDoublesCmp(p.ThisData.ymdhm,b.ThisTD.ymdhm,0.5)==0)
				{
					maxend=b.ThisTD.TimesN;
					break;
				}
				b=b.Next;
			}
			if (m_MapParameters.LineMapCfg.ThisCfg.m_bRegressAllData)
				regend=maxend;
			else
				regend=m_MapParameters.LineMapCfg.ThisCfg.m_iRegressTo;

			// Example: regstart 3 with a configured end of 3, or of anything above a maxend of 8,
			// gives an end of 8.
			if (regend<regstart+1 || regend>maxend)
				regend=maxend;
				
//剔除非第一次观测日小于第一次观测日的点,以及日期晚于最大日期
			if (regstart>regend-1) return false;
			
			// An unchanged range returns before the combo or the fit arrays are touched, so
			// calling this again keeps the existing curves.
			if (regstart==m_iRegressStart && regend==m_iRegressEnd) return false;

			
			m_iRegressStart=regstart;
			m_iRegressEnd=regend;

			// A new range discards every regression curve: the combo list, all 20 drawing slots
			// and their first parameters are reset.
			comboBox1.Items.Clear();
			for (i=0;i<20;i++)
			{
				m_iRegressDrawingList[i]=-1;
				m_fFunctionsParamaters[i,0]=0.0;
			}
			fa1 = RegressFa(1,10,0.01);

			m_iRegressPointsNo=0;
			m_pRegressStartPoint=null;
			m_pRegressEndPoint=null;
			// GetRegressPoint may move m_iRegressStart or m_iRegressEnd to the time of the point
			// it actually finds, so the stored range can differ from regstart and regend after
			// these calls.
			m_pRegressStartPoint=GetRegressPoint(0);
			m_pRegressEndPoint=GetRegressPoint(1);

			// An end equal to the start leaves a single point, which is rejected just like a
			// missing point.
			if (m_pRegressStartPoint==null || m_pRegressEndPoint==null || m_pRegressEndPoint==m_pRegressStartPoint)
				return false;
			
			// These sentinels let the first counted H replace both extremes.
			m_fMaxRegressH=-99999;
			m_fMinRegressH=99999;
    
			//多项式拟合的两个控制参数的缺省值
			m_iRegressPointsNo=0;
			p=m_pRegressStartPoint;
			// Walks from start to end inclusive, counting points and tracking the lowest and
			// highest H.
			while (p!=m_pRegressEndPoint.Next)
			{
				m_iRegressPointsNo++;
				if (p.ThisData.H>m_fMaxRegressH)
					m_fMaxRegressH=p.ThisData.H;
				if (p.ThisData.H<m_fMinRegressH)
					m_fMinRegressH=p.ThisData.H;
				p=p.Next;
			}
			
			if (m_iRegressPointsNo<1)
				return false;

			// The starting X guess is one fifth of the day span scaled by m_fRegDays. For example,
			// Days 0 to 100 with m_fRegDays 1 gives 20, and a zero span gives 1.
			fa1=(m_pRegressEndPoint.ThisData.Days*m_fRegDays-m_pRegressStartPoint.ThisData.Days*m_fRegDays)/5;
			if (fa1<0.00001) fa1=1;

			// The starting Y guess is twice the larger absolute extreme of H. For example, a max
			// of -3 and a min of -12 first give 6, then 24 because 12 exceeds 6. A max near zero
			// falls back to fa1 before that test.
			fa2=Math.Abs(m_fMaxRegressH)*2;
			if (Math.Abs(fa2)<0.00001) fa2=fa1;
			
			if (Math.Abs(m_fMinRegressH)>fa2) fa2=Math.Abs(m_fMinRegressH)*2;
			
			for (i=0;i<20;i++)
			{
				RegressX0[i]=fa1;
				RegressY0[i]=fa2;
			}
			
			// Slot 19 starts from zero guesses, unlike slots 0 to 18.
			RegressX0[19]=0;
			RegressY0[19]=0;
			
			return true;
		}



		/// <summary>
		/// Returns the data point for the stored start (0) or end (any other value) time number.
		/// Returns null when that number is not in the time list, or when no point's date can be
		/// placed in it.
		/// </summary>
		private TSettlementPointData GetRegressPoint(int StartOrEnd)
		{
//StartOrEnd=0-起始点;1-结束点
			int i;
			if (StartOrEnd==0) i=m_iRegressStart;
			else i=m_iRegressEnd;
			
			TSettlementPointData p;			
			TTimesDate b=m_cCurrentBuilding.BuildingTimesDate.Next;
			while (b!=null)
			{
				if (i==b.ThisTD.TimesN)
				{
					break;
				}
				b=b.Next;
			}
			if (b==null)
			{
				return null;
			}
			else
			{
				double fa2=b.ThisTD.ymdhm;
				p=m_pPointData.Next;
				TSettlementPointData p1=p;
				// Points are scanned in list order, and the first one whose date equals the target
				// is returned.
				while (p!=null)
				{
					double fa0=p.ThisData.ymdhm;
					if (m_pFun.TwoDoublesCmp(fa0,fa2,0.5)==0)
					{
						return p;
					}
					//这种情况很可能出现，就是上面没找到日期
					if (m_pFun.TwoDoublesCmp(fa0,fa2,0.5)>0)
					{
						// Reaching the first later point means the target date has no point. An
						// end snaps back to the previous point (the first point, if that one is
						// already later), while a start keeps the later point. The stored time
						// number is then rewritten to that point's time.
						if (StartOrEnd!=0) p=p1;
						fa0=p.ThisData.ymdhm;
						b=m_cCurrentBuilding.BuildingTimesDate.Next;
						while (b!=null)
						{
							fa2=b.ThisTD.ymdhm;
							if (m_pFun.TwoDoublesCmp(fa0,fa2,0.5)==0)
							{
								break;
							}
							b=b.Next;
						}
						if (b!=null)
						{
							if (StartOrEnd==0) m_iRegressStart=b.ThisTD.TimesN;
							else m_iRegressEnd=b.ThisTD.TimesN;
							return p;
						}
						else
						{
							return null;
						}
					}
					p1=p;
					p=p.Next;
				}
				// If every point is earlier than the target date, the last point is returned and
				// the stored time number stays as it was; an empty list returns null.
				return p1;
			}
		}
		
		//回归分析用
		private double RegressFa(int m,int n,double alf)
		{
			int i;
			
			double Fa;
			double Fkm,Fkm1,Fkm2;
			// The loop returns the x at which the F distribution with m and n degrees of freedom
			// reaches cumulative probability 1-alf. It integrates the density
			// Fa1*x^((m-2)/2)*(n+m*x)^(-(m+n)/2) with rectangles of width b, starting from a tiny
			// positive x.
			const double b=0.0005;
			double fm0=m;
			double fn0=n;
			double Fa0=0;
			double Fa1;
			double Fa2=1.0-alf;
			Fkm=RegressFKM((fm0+fn0)/2);
			Fkm1=RegressFKM(fm0/2);
			Fkm2=RegressFKM(fn0/2);
			// Fa1 is the density's normalising constant
			// Γ((m+n)/2)·m^(m/2)·n^(n/2)/(Γ(m/2)·Γ(n/2)), with Γ taken from RegressFKM.
			Fa1=Fkm * Math.Pow(fm0,fm0/2) * Math.Pow(fn0,fn0/2) / (Fkm1 * Fkm2);
			
			// Starting above zero avoids Math.Pow(0, negative) when m is 1, where the exponent
			// (m-2)/2 is -0.5.
			Fa=0.0000000001;
			Fa0=0.00000001;
			// Each pass advances x by b, so reaching an x near 10 takes about 20000 iterations;
			// larger critical values cost proportionally more.
			while (Fa0<Fa2)
			{
				double tt;
				tt=Math.Pow(Fa,(fm0-2)/2) * Math.Pow(fn0+fm0*Fa,-(fm0+fn0)/2);
				Fa0=Fa0+Fa1*tt*b;
				Fa=Fa+b;
			}			
			return Fa;
		}
		
		/// <summary>
		/// Gamma function for integer and half-integer arguments, using Γ(x)=(x-1)Γ(x-1). For
		/// example, m=5 multiplies 4·3·2·1 to get 24, and m=5.5 multiplies 4.5·3.5·2.5·1.5·0.5 and
		/// then √π to get about 52.34.
		/// </summary>
		private double RegressFKM(double m)
		{
			int i;
			double fa;
			
			if (Math.Abs(m-0.5) < 0.01)
			{
				fa=Math.Sqrt(Math.PI);
				return fa;
			}

			double fa0=m;
			fa=1.0;
			// The 0.4 margin stops the loop at fa0 of 1 for integers and 0.5 for half-integers,
			// even with rounding from the repeated subtraction.
			while (fa0-1.0>0.4)
			{
				fa0=fa0-1;
				fa=fa * fa0;
			}
			if (Math.Abs(fa0-0.5)<0.01)
			{
				fa=fa * Math.Sqrt(Math.PI);
				return fa;
			}
			return fa;
		}

		
		/// <summary>
		/// Copies the points into a list q whose H and Loads are the loads times bc, and draws q
		/// with the load scale swapped in. It then restores the settlement scale and baseline and
		/// writes the load labels on the right axis.
		/// </summary>
		private void DrawingLoadsLineInSettlementMap(bool ToCanvas)
		{
			double oldscale;
			double MaxH;
			double oldminh,h0=0,bc;
			// bc is -1 when only the load line type is drawn, which flips the sign of the loads.
			if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
				bc=-1;
			else
				bc=1;
			double h1,h2;
			TSettlementPointData p,b;
			TSettlementPointData q=new TSettlementPointData();
			TSettlementPointData p1=q;
			// The head of q copies only the date fields from the head of m_pPointData, so q has
			// the same shape as a point list for GetTheStartH0.
			p1.ThisData.Year=m_pPointData.ThisData.Year;
			p1.ThisData.Month=m_pPointData.ThisData.Month;
			p1.ThisData.Day=m_pPointData.ThisData.Day;
			p1.ThisData.cHour=m_pPointData.ThisData.cHour;
			p1.ThisData.cMinute=m_pPointData.ThisData.cMinute;
			p1.ThisData.ymdhm=m_pPointData.ThisData.ymdhm;
			p1.ThisData.Days=m_pPointData.ThisData.Days;
			p1.Next=null;
			
			b=m_pPointData.Next;
			while (b!=null)
			{
				p1.Next=new TSettlementPointData();
				p1=p1.Next;
				p1.Next=null;
				p1.ThisData.Year=b.ThisData.Year;
				p1.ThisData.Month=b.ThisData.Month;
				p1.ThisData.Day=b.ThisData.Day;
				p1.ThisData.cHour=b.ThisData.cHour;
				p1.ThisData.cMinute=b.ThisData.cMinute;
				p1.ThisData.Days=b.ThisData.Days;
				p1.ThisData.ymdhm=b.ThisData.ymdhm;
				p1.ThisData.H=bc*b.ThisData.Loads;
				p1.ThisData.Loads=bc*b.ThisData.Loads;
				b=b.Next;
			}
			
			//取h0
			if (!m_pFun.GetTheStartH0(q,m_MapParameters)) return;
			// fh0 is read right after GetTheStartH0 runs on q; a false result from that call has
			// already skipped all load drawing.
			h1=m_MapParameters.fh0;
			h2=m_pFun.GetymdhmDouble(m_MapParameters.iFromDay);
			double h3=m_pFun.GetymdhmDouble(m_MapParameters.iToDay);
			MaxH=-100;
			p=q.Next;
			while (p!=null)
			{
				// Among points dated within iFromDay to iToDay, MaxH takes the first point's load
				// and h0 the last point's H; -100 marks MaxH as not yet set.
				if (m_pFun.TwoDoublesCmp(p.ThisData.ymdhm,h2,0.5)>=0 && m_pFun.TwoDoublesCmp(p.ThisData.ymdhm,h3,0.5)<=0)
				{
					if (MaxH==-100) MaxH=p.ThisData.Loads;
					h0=p.ThisData.H;
				}
				p=p.Next;
			}
			// When the load range iMaxT-iMinT is almost zero, no load line is drawn; MaxH becomes
			// iMinT and the settlement baseline is recomputed.
			if (Math.Abs(m_MapParameters.iMaxT-m_MapParameters.iMinT)<0.001) //荷载都等几,就画到下面了
			{
				MaxH=m_MapParameters.iMinT;
				m_pFun.GetTheStartH0(m_pPointData,m_MapParameters);
			}
			else
			{
				oldscale=m_MapParameters.fDrawingScaleH;
				oldminh=m_MapParameters.iMinH;
				// iMinH positions the load line: -iMinT-h1 in load-only mode, otherwise MaxH-h1.
				if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
					m_MapParameters.iMinH=-m_MapParameters.iMinT-h1;
				else
					m_MapParameters.iMinH=MaxH-h1;
				m_MapParameters.fDrawingScaleH=m_MapParameters.fDrawingScaleT;
				m_pFun.DrawingSettlementPointDataLines(ToCanvas,0,m_MapParameters.LineMapCfg.ThisCfg.m_iLoadsLineType,m_MapParameters.LineMapCfg.ThisCfg.m_cLoadsLineColor,q,m_MapParameters);

				if (!m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
				{
//写纵坐标标注
					m_pFun.m_font=new Font(m_pFun.FromBytesToString(m_MapParameters.LineMapCfg.ThisCfg.m_cOtherFontName),(float)m_MapParameters.LineMapCfg.ThisCfg.m_iOtherFontSize);
					m_pFun.m_pen.Color=Color.Black;
					m_pFun.m_pen.Width=1;
					String cStr=m_pFun.MyFloatToStr00(bc*h0,1,m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteTDot);
					// The label's y is the inner top plus the scaled distance of h0 below MaxH,
					// raised by half a font height to centre the text.
					int iStartPos=(int)(m_MapParameters.iInnerTop + (h0-MaxH)*m_MapParameters.fDrawingScaleH - m_MapParameters.iNoteFontHeight / 2);
					// DXF output flips y as iHeight minus the screen position, because DXF y grows
					// upwards.
					if (ToCanvas)
						m_pFun.TextOutA(m_MapParameters.Canvas,m_MapParameters.iInnerRight+3,iStartPos,cStr);
					else
						m_DXFR14Form.TextToDxf(m_MapParameters.iInnerRight+3,m_MapParameters.iHeight-iStartPos,8,cStr);
				}

				// Restoring the scale and iMinH, and recomputing h0 for m_pPointData, makes
				// m_MapParameters describe the settlement data again.
				m_MapParameters.fDrawingScaleH=oldscale;
				m_MapParameters.iMinH=oldminh;
				m_pFun.GetTheStartH0(m_pPointData,m_MapParameters);
			}
			if (!m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
			{
				// MaxH is written at the top of the inner area, and the caption string goes just
				// below the inner bottom.
				String cStr=m_pFun.MyFloatToStr00(bc*MaxH,1,m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteTDot);
				int iStartPos=m_MapParameters.iInnerTop;
				if (ToCanvas)
					m_pFun.TextOutA(m_MapParameters.Canvas,m_MapParameters.iInnerRight+3,iStartPos,cStr);
				else
					m_DXFR14Form.TextToDxf(m_MapParameters.iInnerRight+3,m_MapParameters.iHeight-iStartPos,8,cStr);
				iStartPos=m_MapParameters.iInnerBottom+m_MapParameters.iNoteFontHeight / 2;
				if (ToCanvas)
					m_pFun.TextOutA(m_MapParameters.Canvas,m_MapParameters.iInnerRight+3,iStartPos,"(荷载数)");
				else
					m_DXFR14Form.TextToDxf(m_MapParameters.iInnerRight+3,m_MapParameters.iHeight-iStartPos,8,"(荷载数)");
			}
		}

		
		private void DrawingPointMarks(bool ToCanvas)
		{
			// Does nothing unless point marks are enabled in the config.
			if (!m_MapParameters.LineMapCfg.ThisCfg.m_bPointMarks) return;
			m_pFun.DrawingPointMarks(ToCanvas,0,0,-1," ",m_pPointData,m_MapParameters);
		}

		private void SetUpDowns()
		{
		//选择哪次开始标注高程,确定哪一段,哪次时间
			int i=1;
			// i becomes the time number matching the first data point's date, or stays 1 if none
			// matches.
			TTimesDate b=m_cCurrentBuilding.BuildingTimesDate.Next;
			while (b!=null)
			{
				if (m_pFun.TwoDoublesCmp(m_pPointData.Next.ThisData.ymdhm,b.ThisTD.ymdhm,0.5)==0)
				{
					i=b.ThisTD.TimesN;
					break;
				}
				b=b.Next;
			}
			comboBox6.Items.Clear();
			comboBox3.Items.Clear();
			comboBox4.Items.Clear();
			comboBox6.Enabled=false;
			comboBox3.Enabled=false;
			comboBox4.Enabled=false;

			m_pFun.AddTimesDatesToComboBox(m_cCurrentBuilding.BuildingTimesDate,comboBox3,comboBox4);
			m_pFun.AddTimesDatesToComboBox(m_cCurrentBuilding.BuildingTimesDate,comboBox6,null);
			// A from-time beyond the number of listed times falls back to 1.
			if (m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime>comboBox6.Items.Count)
				m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime=1;
			
			// With m_bDegsinMap the start is always the first data time; otherwise it is the later
			// of that time and m_iFromTime. For example, first data at time 3 with m_iFromTime 5
			// selects index 4, while m_iFromTime 2 selects index 2.
			if (m_MapParameters.LineMapCfg.ThisCfg.m_bDegsinMap)
				comboBox6.SelectedIndex=i-1;
			else if (i>m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime)
				comboBox6.SelectedIndex=i-1;
			else
				comboBox6.SelectedIndex=m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime-1;
			comboBox3.SelectedIndex=comboBox6.SelectedIndex;
			comboBox4.SelectedIndex=comboBox6.Items.Count-1;
			comboBox4.Enabled=true;
			comboBox6.Enabled=!m_MapParameters.LineMapCfg.ThisCfg.m_bDegsinMap;
			comboBox3.Enabled=true;
			// The map parameters take 1-based time numbers from the 0-based combo indices.
			m_MapParameters.iStartHTimes=comboBox6.SelectedIndex+1;
			m_MapParameters.iFromTimes=comboBox3.SelectedIndex+1;
			m_MapParameters.iToTimes=comboBox4.SelectedIndex+1;
		}

		/// <summary>
		/// Replaces m_pPointData with the building's mean settlement series and sets the data file
		/// and sheet names. Returns false when the series is empty.
		/// </summary>
		private bool GetOneBuildingsMean()
		{
			m_pPointData=m_pFun.DeletePointData(m_pPointData);

			if (ShowInsertPForm!=null) ShowInsertPForm.Dispose();
			ShowInsertPForm=new TInformationForm();
			m_pPointData=new TSettlementPointData();		
			m_MapParameters.LineMapCfg.ThisCfg.m_iMeanType=1;
			m_pPointData.Next=m_pFun.GetOneSectionMeanData(m_cCurrentBuilding,m_MapParameters.LineMapCfg.ThisCfg.m_iMeanType,m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime,false,2,0,ShowInsertPForm.richTextBox1,true);
			// Reads the second-to-last line of the progress text, so the text box must hold at
			// least two lines here.
			this.button1.Text = ShowInsertPForm.richTextBox1.Lines[ShowInsertPForm.richTextBox1.Lines.Length-2];
			if (m_pPointData.Next!=null)
			{
				button1.Visible=true;
				// Zeroing Days on the first point makes it the time origin of the series.
				m_pPointData.Next.ThisData.Days=0;
			}

			// A BuildingID of 10 or above adds the layer name to the caption.
			if(m_pCommonMessage.CurrentBuilding.ThisData.BuildingID<10)
				ViewDataFile1.Text="查看平均沉降: "+m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuilding.ThisData.BuildingName)+" 的原始绘图数据";				
			else
				ViewDataFile1.Text="查看平均沉降: "+m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuilding.ThisData.BuildingName)+"-"+m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuildingLayer.ThisData.BuildingName)+" 的原始绘图数据";				

			m_cDataFileName=m_pFun.GetFullName(m_pCommonMessage.CurrentProject,m_pCommonMessage.CurrentBuilding,m_cTCB,false);
			m_cDataFileName=m_cDataFileName+"-平均沉降-绘图数据";
			
			m_cSheetName=m_pFun.FromBytesToString(m_cTCB.ThisData.BuildingName);
			RegressInformation.Text="平均沉降过程分析详细资料...";

			if (m_pPointData.Next==null)
				return false;
			else
				return true;
		}
		
		/// <summary>
		/// Builds the settlement-difference series for the point pair m_cErrorPointName1 and
		/// m_cErrorPointName2, and stores their planar distance in fDistance.
		/// </summary>
		private bool LoadErrorPointFile()
		{
			m_pPointData=m_pFun.DeletePointData(m_pPointData);

			double x0,y0,x1,y1,fp;
			String fas;

			TSettlementPointData p;
			
			SettlementPoints fa = m_pFun.GetASettlementPoints(m_cCurrentBuilding,m_cErrorPointName1);
			x0 = fa.ThisData.x;
			y0 = fa.ThisData.y;
			PointsDataDetail p0 =m_pFun.GetPointsDataDetail(fa.PNext,m_cCurrentBuilding.BuildingTimesDate);

			SettlementPoints fa1 = m_pFun.GetASettlementPoints(m_cCurrentBuilding,m_cErrorPointName2);
			x1 = fa1.ThisData.x;
			y1 = fa1.ThisData.y;
			PointsDataDetail p1 =m_pFun.GetPointsDataDetail(fa1.PNext,m_cCurrentBuilding.BuildingTimesDate);
			
			fp = Math.Sqrt( (x1-x0)*(x1-x0) + (y1-y0)*(y1-y0) );

			m_MapParameters.fDistance = fp;
			m_pPointData=new TSettlementPointData();
			m_pPointData.Next=null;
			m_pPointData.Next=m_pFun.FromDataDetailToTSettlementPointDataError(p0.Next,p1.Next,2);
			// The detail lists are freed once the series has been built from them.
			p0.Next=m_pFun.DeleteDataDetail(p0.Next);
			p1.Next=m_pFun.DeleteDataDetail(p1.Next);

			p=m_pPointData.Next;
			fp=0;
			while (p!=null)
			{
				fp+=p.ThisData.H;
				p=p.Next;
			}

			// A total H below 1e-8, zero included, swaps the pair names and negates every H, so a
			// negative total turns positive. For example, H of -2 and -3 sum to -5 and become 2
			// and 3. An empty list also swaps, then returns false below.
			if (fp<0.00000001)
			{				
				fas=m_cErrorPointName1;
				m_cErrorPointName1=m_cErrorPointName2;
				m_cErrorPointName2=fas;
				m_pCommonMessage.PointName1=m_cErrorPointName1;
				m_pCommonMessage.PointName2=m_cErrorPointName2;
				this.Text=m_pFun.GetErrorPairFormText(m_pCommonMessage,0);
				p=m_pPointData.Next;
				while (p!=null)
				{
					p.ThisData.H=-p.ThisData.H;
					p=p.Next;
				}
			}
			

			if (m_pPointData.Next==null) return false;
			
			ViewDataFile1.Text="查看沉降差点对: "+m_cErrorPointName1+"～"+m_cErrorPointName2+" 的原始绘图数据";
			m_cDataFileName=m_pFun.GetFullName(m_pCommonMessage.CurrentProject,m_pCommonMessage.CurrentBuilding,m_cTCB,false);
			m_cDataFileName+="-("+m_cErrorPointName1+"～"+m_cErrorPointName2+")-绘图数据";
			
			m_cSheetName=m_cErrorPointName1+"～"+m_cErrorPointName2;
			
			return true;
		}
		
		/// <summary>
		/// Loads the single point m_cPointName; the captions and names are set even when the series
		/// is empty and false is returned.
		/// </summary>
		private bool LoadPointFile()
		{
			m_pPointData=m_pFun.DeletePointData(m_pPointData);

			m_pPointData=new TSettlementPointData();
			TSettlementPointData p0=m_pPointData;
			p0.Next=null;
			
			SettlementPoints fa0 = m_pFun.GetASettlementPoints(m_cCurrentBuilding,m_cPointName);
			PointsDataDetail p1=m_pFun.GetPointsDataDetail(fa0.PNext,m_cCurrentBuilding.BuildingTimesDate);
			p0.Next=m_pFun.FromDataDetailToTSettlementPointData(p1.Next,2);
			p1.Next=m_pFun.DeleteDataDetail(p1.Next);

			ViewDataFile1.Text="查看沉降点: "+m_cPointName+" 的原始绘图数据";
			m_cDataFileName=m_pFun.GetFullName(m_pCommonMessage.CurrentProject,m_pCommonMessage.CurrentBuilding,m_cTCB,false);
			m_cDataFileName+="-"+m_cPointName+"-绘图数据";
			
			m_cSheetName=m_cPointName;
			
			if (m_pPointData.Next==null) return false;
			
			return true;
		}
		
		/// <summary>
		/// Binds the canvas and line-map config to m_MapParameters, copies the building's timing
		/// and limit settings, and resets fDistance and bHaveRegressed.
		/// </summary>
		private void SetMapCfgs(Graphics Canvas)
		{
			m_MapParameters.Canvas=Canvas;
			m_MapParameters.TimesDate=m_cCurrentBuilding.BuildingTimesDate;
			m_MapParameters.bHaveRegressed=false;
			m_MapParameters.LineMapCfg=m_pLineMapCfg;
			
			// An m_iFromTime past the second-to-last time of the list head resets to 1.
			if (m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime>m_MapParameters.TimesDate.ThisTD.TimesN-2)
				m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime=1;

			m_MapParameters.iDaysOfPerTime=m_cCurrentBuilding.ThisData.DaysOfPerTime;
			m_MapParameters.cUnitDaysOfPerTime=m_cCurrentBuilding.ThisData.cUnitDaysOfPerTime;
			m_MapParameters.iMeasureTimes=m_cCurrentBuilding.ThisData.MeasureTimes;
			// Map type 1 uses the building's error-settlement limit instead of its settlement
			// limit.
			if (m_iMapType==1)
				m_MapParameters.fMaxSettlement=m_cCurrentBuilding.ThisData.MaxErrorSettlement;
			else
				m_MapParameters.fMaxSettlement=m_cCurrentBuilding.ThisData.MaxSettlement;
			m_MapParameters.cPartLineNotes=m_pFun.FromBytesToString(m_cCurrentBuilding.ThisData.PartLineNotes);
			m_MapParameters.fDistance=0;
			// Regression slot 19, which GetRegressRange seeds with zero guesses, starts switched
			// off.
			m_MapParameters.LineMapCfg.ThisCfg.m_bRegressFunction[19]=false;
			m_pSysconfig.ThisData.iCurrentSpeedRegressColor=m_MapParameters.LineMapCfg.ThisCfg.m_cRegressSettlementSpeedCurveColor;
			m_pSysconfig.ThisData.iCurrentRegressColor=m_MapParameters.LineMapCfg.ThisCfg.m_cRegressSettlementCurveColor;
			m_iOldNoteSize=m_MapParameters.LineMapCfg.ThisCfg.m_iOtherFontSize;
		}

		//调整工具栏
		private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
		{
			// The regression items need both a current curve index and a selected combo entry, and
			// their text names that entry.
			if (m_iCurrentRegressCurve>=0 && comboBox1.SelectedIndex>=0)
			{
				DeleteCurrentRegress.Enabled=true;
				DeleteCurrentRegress.Text="删除当前回归分析线: "+comboBox1.Text;
				OnlyDrawingCurrentRegress.Enabled=true;
				OnlyDrawingCurrentRegress.Text="只绘当前回归分析线: "+comboBox1.Text;
			}
			else
			{
				OnlyDrawingCurrentRegress.Enabled=false;
				DeleteCurrentRegress.Enabled=false;
			}
			
			// Printing, saving and DXF export are disabled while m_bLoadFile is set;
			// ST_Refresh_Click sets it.
			if (m_bLoadFile)
				PrintPicture.Enabled=false;
			else
				PrintPicture.Enabled=true;
			if (m_bLoadFile)
				PictureSaveToFile.Enabled=false;
			else
				PictureSaveToFile.Enabled=true;
			if (m_bLoadFile)
				DXFR141.Enabled=false;
			else
				DXFR141.Enabled=true;

			if (m_pLineMapCfg==null) MapCfg.Enabled=false;
			else MapCfg.Enabled=true;
		}
		private void ST_Refresh_Click(object sender, EventArgs e)
		{
			// Sets m_bLoadFile, zeroes m_iDx and m_iDy, and repaints pictureBox1.
			m_bLoadFile=true;
			m_iDx=0;
			m_iDy=0;
			pictureBox1.Invalidate();
		}
		
		private void SetMapScale_Click(object sender, EventArgs e)
		{
			TAdjustMapSizeForm m=new TAdjustMapSizeForm(m_cMapName,"沉降",m_iMapType,null,m_pCommonMessage,m_fDpiX,m_fDpiY);
			// The current scales reach the dialog through m_pCommonMessage and are read back from
			// it only on OK; the dialog is disposed either way.
			m_pCommonMessage.fMapScale=m_MapParameters.fDrawingScaleD;
			m_pCommonMessage.fHScale=m_MapParameters.fDrawingScaleH;
			m_pCommonMessage.fTScale=m_MapParameters.fDrawingScaleT;
			m_pCommonMessage.fScaleParameterH=m_pFun.fScaleParameter[2];
			m_pCommonMessage.fScaleParameterT=m_pFun.fScaleParameter[2];
			m_pCommonMessage.bLoadsLine=m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine && m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly;
			m.m_pLineMapCfg=m_pLineMapCfg;			
			
			if (m.ShowDialog()==DialogResult.OK)
			{
				m_MapParameters.fDrawingScaleD=m_pCommonMessage.fMapScale;
				m_MapParameters.fDrawingScaleH=m_pCommonMessage.fHScale;
				m_MapParameters.fDrawingScaleT=m_pCommonMessage.fTScale;
				pictureBox1.Invalidate();
			}
			m.Dispose();
		}
		private void RegressInformation_Click(object sender, EventArgs e)
		{
			// Fills a modal details window through OutputSettlementInformation and disposes it
			// once it closes.
			TInformationForm t=new TInformationForm();
			t.Text="详细资料:"+m_cMapName;
			OutputSettlementInformation(t.richTextBox1);
			t.ShowDialog();
			t.Dispose();
		}			

	}

}
