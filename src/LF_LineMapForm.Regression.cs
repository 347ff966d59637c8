/*
 * Fits settlement regression curves to the points between the regress start and end points, ranks
 * them, and draws them either on the form canvas or into a DXF polyline list. RegressExecute runs
 * once. It fits each enabled function through the RegressFunctions dispatcher, ranks the valid
 * fits by their m0 value into m_iRegressDrawingList and the combo box, and makes the best one
 * m_iCurrentRegressCurve. Each fitter writes its parameters and quality figures into its row of
 * m_fFunctionsParamaters and may move RegressX0/RegressY0, which curve and speed evaluation read
 * later. The drawing loops and speed mapping use the day range, step and speed scale that
 * GetDrawingRangeAndStep sets.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Settlement10x
{
	public partial class LF_LineMapForm : Form
	{
		/// <summary>
		/// Draws curve FunctionsN from m_iStartDrawingDays to m_iEndDrawingDays. For the current
		/// curve it then adds a red extension past the last regress point, and finally black
		/// vertical lines at the curve's first and last pixel column. With ToCanvas false the
		/// points go into a TOutLines list instead and are written as one DXF polyline, each y
		/// stored as iHeight minus the screen y.
		/// </summary>
		private void DrawingRegressFunctionsCurve(bool ToCanvas,int FunctionsN)
		{
			double x, z, x0, y0 ;
			double x1=0, y1=0 ;
			double xiter ;
			double[] xx=new double[1], yy=new double[1] ;
			int DrawingType ;
			int Ncolor, NcolorEnd ;
			bool pen_up ;
			int[] DXFColor=new int[1] ;
    
			DrawingType = SetCurveColorAndType(m_MapParameters.LineMapCfg.ThisCfg.m_iRegressSettlementCurveType,
				m_MapParameters.LineMapCfg.ThisCfg.m_cRegressSettlementCurveColor,FunctionsN,DXFColor) ;
			// DXF output is forced onto the solid path, because the dashed branch only issues
			// canvas MoveTo/LineTo calls.
			if(!ToCanvas) DrawingType = 0 ;
			
            // The selected curve replaces the configured color with the system's current-regress
            // color, for both the pen and the DXF color.
            if(m_iCurrentRegressCurve == FunctionsN)
			{
				m_pFun.m_pen.Color = m_pSysconfig.ThisData.iCurrentRegressColor ; 
				DXFColor[0] = m_pFun.GetDXFColor(m_pSysconfig.ThisData.iCurrentRegressColor) ;
			}
			FromDaysGetCurveXY(FunctionsN, m_iStartDrawingDays, xx, yy) ;
			x0 = xx[0] ; y0 = yy[0] ;
			// Ncolor keeps the curve's starting pixel column for the left vertical time line drawn
			// at the end.
			Ncolor = (int)xx[0] ;

			//输出曲线
			if(ToCanvas)
				m_pFun.MoveTo(xx[0], yy[0]) ;
			else
			{
				// m_Dxf is a head node that holds no point; the first real point goes into the
				// node after it, and m_DxfN tracks the tail so later points can be appended.
				m_Dxf = new TOutLines() ;
				m_DxfN = m_Dxf ;
				m_DxfN.Next = null ;
				m_DxfN.Next = new TOutLines() ;
				m_DxfN = m_DxfN.Next ;
				m_DxfN.ThisData.x = xx[0] ;
				m_DxfN.ThisData.y = m_MapParameters.iHeight - yy[0] ;
				m_DxfN.Next = null ;
			}

			// Type 0 draws a solid line and type 1 a dashed one; any other value draws no curve,
			// though the extension and time lines still follow.
			switch(DrawingType)
			{
				case 0 :
					// The loop runs while xiter is below end+1, so with a 0.5-day step over days
					// 10 to 20 it samples 10, 10.5, up to 20.5.
					for(xiter=m_iStartDrawingDays;xiter<m_iEndDrawingDays+1;xiter+=m_fDrawingStep)
					{
						FromDaysGetCurveXY(FunctionsN, xiter, xx, yy) ;
						if(ToCanvas)
							m_pFun.LineTo(m_MapParameters.Canvas, xx[0], yy[0]) ;
						else
						{
							m_DxfN.Next = new TOutLines() ;
							m_DxfN = m_DxfN.Next ;
							m_DxfN.ThisData.x = xx[0] ;
							m_DxfN.ThisData.y = m_MapParameters.iHeight - yy[0] ;
							m_DxfN.Next = null ;
						}
					}
					if(!ToCanvas) m_DXFR14Form.PolyLineToDxf(m_Dxf, DXFColor[0]) ;
					break ;
				case 1 :
					// Dashing: while pen_up is true, each sample is joined by LineTo (x1,y1 is
					// then the current point) until the path is more than 10 pixels from the
					// anchor x0,y0, where drawing stops. While pen_up is false nothing is drawn
					// until the path is more than 5 pixels from the anchor, when MoveTo starts the
					// next dash. This gives dashes of about 10 pixels and gaps of about 5.
					pen_up = true ;
					for(xiter=m_iStartDrawingDays;xiter<m_iEndDrawingDays+1;xiter+=m_fDrawingStep)
					{
						FromDaysGetCurveXY(FunctionsN, xiter, xx, yy) ;
						z = 5 ;
						if(pen_up)
						{
							x1 = xx[0] ;
							y1 = yy[0] ;
							z = 10 ;
						}
						// Straight-line pixel distance from the anchor where the current dash or
						// gap began.
						x = Math.Sqrt((x0-xx[0])*(x0-xx[0]) + (y0-yy[0])*(y0-yy[0])) ;
						if(x > z)
						{
							if(pen_up==true)
							{
								pen_up = false ;
							}
							else
							{
								m_pFun.MoveTo(xx[0], yy[0]) ;
								pen_up = true ;
							}
							x0=xx[0];  y0=yy[0] ;
						}
						else
						{
							if(pen_up == true) m_pFun.LineTo(m_MapParameters.Canvas, x1, y1) ;
						}
					}
					// Connects to the final sample whatever the dash state was when the loop
					// ended.
					m_pFun.LineTo(m_MapParameters.Canvas, xx[0], yy[0]) ;
					break ;
			}
			// 绘制指示线
			NcolorEnd = (int)xx[0] ;
			// After the loop, xx[0] and yy[0] hold the last sampled point, so NcolorEnd is the
			// curve's end column. The extension is drawn only for the selected curve and only when
			// that column is left of the inner right edge.
			if(m_iCurrentRegressCurve == FunctionsN && (int)xx[0]<m_MapParameters.iInnerRight-1)
			{
				if(ToCanvas)
					m_pFun.MoveTo(xx[0], yy[0]) ;
				else
				{
					m_Dxf = new TOutLines() ;
					m_DxfN = m_Dxf ;
					m_DxfN.Next = null ;
					m_DxfN.Next = new TOutLines() ;
					m_DxfN = m_DxfN.Next ;
					m_DxfN.ThisData.x = xx[0] ;
					m_DxfN.ThisData.y = m_MapParameters.iHeight - yy[0] ;
					m_DxfN.Next = null ;
				}

                // The extension covers m_fPrefictH days from the last regress point's day. On
                // canvas it is dashed with 10-pixel dashes and 2-pixel gaps, starting from the
                // anchor left by the curve loop; in DXF it is a solid polyline in the curve's DXF
                // color, since DXFColor is not changed here.
                m_pFun.m_pen.Color = Color.Red ;
				pen_up = true ;
				for(xiter=m_pRegressEndPoint.ThisData.Days;
					xiter<m_pRegressEndPoint.ThisData.Days+m_MapParameters.LineMapCfg.ThisCfg.m_fPrefictH; 
					xiter+=m_fDrawingStep)
				{
					FromDaysGetCurveXY(FunctionsN, xiter, xx, yy) ;
					if(!ToCanvas)
					{
						m_DxfN.Next = new TOutLines() ;
						m_DxfN = m_DxfN.Next ;
						m_DxfN.ThisData.x = xx[0] ;
						m_DxfN.ThisData.y = m_MapParameters.iHeight - yy[0] ;
						m_DxfN.Next = null ;
					}
					else
					{
						z = 2 ;
						if(pen_up)
						{
							x1 = xx[0] ;
							y1 = yy[0] ;
							z = 10 ;
						}
						x = Math.Sqrt((x0-xx[0])*(x0-xx[0]) + (y0-yy[0])*(y0-yy[0])) ;
						if(x > z)
						{
							if(pen_up==true)
							{
								pen_up = false ;
							}
							else
							{
								m_pFun.MoveTo(xx[0], yy[0]) ;
								pen_up = true ;
							}
							x0=xx[0];  y0=yy[0] ;
						}
						else
						{
							if(pen_up == true) m_pFun.LineTo(m_MapParameters.Canvas, x1, y1) ;
						}
					}
				}
				if(ToCanvas)
					m_pFun.LineTo(m_MapParameters.Canvas, xx[0], yy[0]) ;
				else
					m_DXFR14Form.PolyLineToDxf(m_Dxf, DXFColor[0]) ;
			}
			//输出分时间线
			m_pFun.m_pen.Color = Color.Black ;
			// The time lines are black in both outputs.
			DXFColor[0] = m_pFun.GetDXFColor(m_pFun.m_pen.Color);
			// A start line is drawn only when its column is more than one pixel right of the inner
			// left edge, so none lands on the frame edge.
			if(Ncolor > m_MapParameters.iInnerLeft+1)
			{
				if(ToCanvas)
				{
					m_pFun.MoveTo(Ncolor, m_MapParameters.iInnerTop) ;
					m_pFun.LineTo(m_MapParameters.Canvas, Ncolor, m_MapParameters.iInnerBottom) ;
				}
				else
					m_pFun.DrawingALineToDxf(m_MapParameters.DXFR14Form, m_MapParameters.iHeight,
						DXFColor[0], Ncolor, m_MapParameters.iInnerTop, Ncolor, m_MapParameters.iInnerBottom) ;
			}
			// Likewise, an end line is drawn only when its column is more than one pixel left of
			// the inner right edge.
			if(NcolorEnd < m_MapParameters.iInnerRight-1)
			{
				if(ToCanvas)
				{
					m_pFun.MoveTo(NcolorEnd, m_MapParameters.iInnerTop) ;
					m_pFun.LineTo(m_MapParameters.Canvas, NcolorEnd, m_MapParameters.iInnerBottom) ;
				}
				else
					m_pFun.DrawingALineToDxf(m_MapParameters.DXFR14Form, m_MapParameters.iHeight,
						DXFColor[0], NcolorEnd, m_MapParameters.iInnerTop, NcolorEnd, m_MapParameters.iInnerBottom) ;
			}
		}
		
		/// <summary>
		/// Sets the day window as the overlap of the map days (iDay0 to iDay0 plus fMaxMapWidth)
		/// and the regress range, a step of one sample per pixel, and the speed-axis scale.
		/// Example: map days 0 to 300 with regress points at days 20 to 250 give the range 20 to
		/// 250.
		/// </summary>
		private void GetDrawingRangeAndStep()
		{
			double[] xx=new double[1] ;
			double[] yy=new double[1] ;
			double[] fMaxXY=new double[1] ;

			//设置绘图所用的时间范围
			m_iStartDrawingDays = m_MapParameters.iDay0 ;
			if(m_pRegressStartPoint.ThisData.Days > m_iStartDrawingDays) 
				m_iStartDrawingDays = m_pRegressStartPoint.ThisData.Days ;

			m_iEndDrawingDays = (int)(m_MapParameters.iDay0 + m_pCommonMessage.fMaxMapWidth) ;
			if(m_iEndDrawingDays > m_pRegressEndPoint.ThisData.Days) m_iEndDrawingDays = m_pRegressEndPoint.ThisData.Days ;

			//设置拟合曲线绘图步长，使每个象素点至少有一个绘图点
			m_fDrawingStep = 1.0 / m_MapParameters.fDrawingScaleD;
			if(m_fDrawingStep < 0.0001) m_fDrawingStep = 0.1 ;

			// An empty overlap collapses to a single day rather than a reversed range.
			if(m_iStartDrawingDays > m_iEndDrawingDays) m_iStartDrawingDays = m_iEndDrawingDays ;

			// 绘图比例
			m_fSpeedScaleH = m_MapParameters.fDrawingScaleH ;
			m_fMinSpeedH = 0;
			if(m_iCurrentRegressCurve < 0) return ;

			// Both speeds are mapped to pixels with the defaults and then mapped back, so a value
			// clamped to the inner rectangle comes back clamped too.
			FromDaysGetSpeedCurveXY(m_iCurrentRegressCurve, m_iStartDrawingDays, xx, yy) ;	
			FromDaysGetSpeedCurveXY(m_iCurrentRegressCurve, m_iEndDrawingDays, xx, fMaxXY) ;

			yy[0] = yy[0]-m_MapParameters.iInnerTop-2*m_MapParameters.iNoteFontHeight ;
			yy[0] = yy[0] / m_fSpeedScaleH ;
			fMaxXY[0] = fMaxXY[0]-m_MapParameters.iInnerTop-2*m_MapParameters.iNoteFontHeight ;
			fMaxXY[0] = fMaxXY[0] / m_fSpeedScaleH ;
			// Band height: 80 percent of the H axis in pixels, less two note-font lines. The scale
			// maps the end-day speed to the top of the band and the start-day speed to its bottom.
			// For example, speeds 2 and 0.5 with a 300-pixel band give scale 200 and offset 0.5,
			// so 0.5 maps to 0 and 2 maps to 300.
			xx[0]= 0.8 * (m_MapParameters.iMaxH - m_MapParameters.iMinH) * m_MapParameters.fDrawingScaleH -
				2*m_MapParameters.iNoteFontHeight;
			// Equal speeds would divide by zero, so the defaults are kept.
			if(Math.Abs(yy[0]-fMaxXY[0])>0.0001)
			{
				m_fSpeedScaleH = xx[0]/(yy[0]-fMaxXY[0]) ;
				m_fMinSpeedH = fMaxXY[0] ;
			}
		}
		/// <summary>
		/// Maps a day to a pixel point on the speed curve. Index 19 uses the combined function and
		/// other indices their own. y is (speed minus m_fMinSpeedH) times m_fSpeedScaleH, placed
		/// below innerTop plus two font heights; x is measured from iDay0 at fDrawingScaleD. Both
		/// are clamped to the inner rectangle and returned through the one-element arrays.
		/// </summary>
		private void FromDaysGetSpeedCurveXY(int FunctionsN,double fDays,double[] xx, double[] yy)
		{
			double x, y ;
			if(FunctionsN == 19)
				y = GetALLFunctionsSpeedY(fDays) ;
			else
				y = GetFunctionsSpeedY(fDays, FunctionsN) ;
			y = (y-m_fMinSpeedH)*m_fSpeedScaleH + m_MapParameters.iInnerTop + 2*m_MapParameters.iNoteFontHeight ;
			x = (fDays - m_MapParameters.iDay0)*m_MapParameters.fDrawingScaleD + m_MapParameters.iInnerLeft ;
			if(x < m_MapParameters.iInnerLeft) x = m_MapParameters.iInnerLeft ;
			if(x > m_MapParameters.iInnerRight) x = m_MapParameters.iInnerRight ;
			if(y < m_MapParameters.iInnerTop) y = m_MapParameters.iInnerTop ;
			if(y > m_MapParameters.iInnerBottom) y = m_MapParameters.iInnerBottom ;
			xx[0] = x; 
			yy[0] = y ;
		}
		/// <summary>
		/// Evaluates the case's expression at the function's regression abscissa, which is days
		/// times m_fRegDays plus its RegressX0; for the line and power models this is the slope of
		/// the fitted curve. Parameters come from row FunctionsN of m_fFunctionsParamaters, column
		/// 1 onward, and the result is negated on return.
		/// </summary>
		private double GetFunctionsSpeedY(double x,int FunctionsN) //按回归函数数值输出
		{
			double y=0.0 ;
			double z ;

			x = x * m_fRegDays + RegressX0[FunctionsN] ;
			//按回归函数数值输出
			switch(FunctionsN)
			{
				case 0: //y = a+bx ; 
					y = m_fFunctionsParamaters[0, 1]; 
					break ;
				case 1: //y=a*x^b;
					y = m_fFunctionsParamaters[1, 1]*m_fFunctionsParamaters[1, 2]*
						Math.Pow(x,(m_fFunctionsParamaters[1, 2]-1));
					break ;
				case 2: //y=a*x^b/(1+c*x^d)
					z = 1+m_fFunctionsParamaters[2, 2]*Math.Pow(x, m_fFunctionsParamaters[2, 3]) ;
					z *= z ;
					// A squared denominator under the threshold gives 0 instead of dividing by
					// nearly zero.
					if(z>0.000001)
						y = -m_fFunctionsParamaters[2, 1]*m_fFunctionsParamaters[2, 2]*m_fFunctionsParamaters[2, 3]*
							Math.Pow(x,(m_fFunctionsParamaters[2, 3]-1))/z;
					else
						y = 0 ;				
					break ;
				case 3: //y=a*exp(b*x)
					y = m_fFunctionsParamaters[3, 1]*m_fFunctionsParamaters[3, 2]*Math.Exp(x*m_fFunctionsParamaters[3, 2]) ;
					break ;
				case 4: //y=a*exp(b/x)
					y = -m_fFunctionsParamaters[4, 1]*m_fFunctionsParamaters[4, 2]*Math.Exp(m_fFunctionsParamaters[4, 2]/x)/(x*x) ;
					break ;
				case 5: //y=a/(1+b*exp(c*x))
					z = 1+m_fFunctionsParamaters[5, 2]*Math.Exp(x*m_fFunctionsParamaters[5, 3]) ;
					z *= z ;
					if(z>0.000001)
						y = -m_fFunctionsParamaters[5, 1]*m_fFunctionsParamaters[5, 2]*m_fFunctionsParamaters[5, 3]
							*Math.Exp(x*m_fFunctionsParamaters[5, 3])/z;
					else
						y = 0 ;
					break ;
				case 6: //y=1/(a+b*exp(-x))
					z = m_fFunctionsParamaters[6, 1]+m_fFunctionsParamaters[6, 2]*Math.Exp(-x) ;
					z *= z ;
					if(z>0.00001)
						y = m_fFunctionsParamaters[6, 2]*Math.Exp(-x)/z;
					else
						y = 0;
					break ;
				case 7: //y = a + p * ln(x)
					y = Math.Log(x) ;
					y = -m_fFunctionsParamaters[7, 2]/(x*y*y);
					break ;
				case 8: //y = a + p/x;
					y = m_fFunctionsParamaters[8, 2]/x;
					break ;
				case 9: //y = x/(a+b*x);
					z = m_fFunctionsParamaters[9, 2]+m_fFunctionsParamaters[9, 1] * x ;
					z *= z ;
					if( z<0.00001)
						y = 0 ;
					else
						y = m_fFunctionsParamaters[9, 2]/z;
					break ;
				case 10: //y = ax/(a+x);
					z = m_fFunctionsParamaters[10, 2]+x ;
					z *= z ;
					if(z<0.00001)
						y = 0 ;
					else
						y = m_fFunctionsParamaters[10, 1]*m_fFunctionsParamaters[10, 2]/z;
					break ;
				case 11: //y = b*exp(c*x)*(1+x*c)
					z = m_fFunctionsParamaters[11, 1]*Math.Exp(m_fFunctionsParamaters[11, 2]*x) ;
					y = z*(1+x*m_fFunctionsParamaters[11, 2]) ;
					break ;
				case 12: //y = a*c*exp(c*x)
					y = -m_fFunctionsParamaters[12, 1]*m_fFunctionsParamaters[12, 2]*Math.Exp(x*m_fFunctionsParamaters[12, 2]);
					break ;
				case 13: // y = b0 + b1*x + b2*x*x + b3*x*x*x + ...
					// Sums j·p[j]·x^(j−1) for j from 1 to m_iPolyEcof; for example, p1=3 and
					// p2=0.5 at x=4 give 3+4=7, returned as −7.
					for(int j=1;j<m_iPolyEcof+1;j++)
						y += j * m_fPoly[j] * Math.Pow(x, j-1) ;
					break ;
				// Case 14 and any unlisted index leave y at zero.
				case 14: //富立叶 y = a0/2+a1*cos(x+b1)+a2(cos(2x+b2)+...+an*cos(nx+bn)
					break ;
				default:
					break ;
			}
			return -y ;
		}

		/// <summary>
		/// Lays out the inner map rectangle from the margins and scales. It then copies the scales
		/// into m_pCommonMessage and calls FromScaleSetSize with it, before reading iMapWidth and
		/// iMapHeight for the scroll maxima, each plus 50.
		/// </summary>
		private void SetMapForm()
		{
			//设置公共变量和地图参数
			m_pFun.SetMapParameters(m_pCommonMessage, m_MapParameters);
			// When the loads line is shown as type only, a band of fDrawingScaleT·(iMaxT−iMinT)
			// pixels is reserved above the map.
			if(m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine 
				&& m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
				m_MapParameters.iMapInnerTop = (int)(m_pCommonMessage.fTopMargin + 
					m_MapParameters.fDrawingScaleT*(m_MapParameters.iMaxT - m_MapParameters.iMinT)) ;
			else
				m_MapParameters.iMapInnerTop = (int)m_pCommonMessage.fTopMargin ;
			// The bottom adds the H axis height in pixels and fMaxMapHeight to the top.
			m_MapParameters.iMapInnerBottom = (int)(m_MapParameters.iMapInnerTop +
				m_MapParameters.fDrawingScaleH*(m_MapParameters.iMaxH - m_MapParameters.iMinH) +
				m_pCommonMessage.fMaxMapHeight);
			m_MapParameters.iMapInnerLeft = (int)m_pCommonMessage.fLeftMargin;
			m_MapParameters.iMapInnerRight = (int)(m_MapParameters.iMapInnerLeft + 
				m_MapParameters.fDrawingScaleD*m_pCommonMessage.fMaxMapWidth);
			//设置滚动
			m_pCommonMessage.fMapScale = m_MapParameters.fDrawingScaleD;
			m_pCommonMessage.fHScale = m_MapParameters.fDrawingScaleH;
			m_pCommonMessage.fTScale = m_MapParameters.fDrawingScaleT;
			m_pFun.FromScaleSetSize(m_pCommonMessage);
			this.HorizontalScroll.Maximum = m_pCommonMessage.iMapWidth + 50;
			this.VerticalScroll.Maximum = m_pCommonMessage.iMapHeight + 50;
		}
		/// <summary>
		/// Runs once per form: m_bRegressed is set before any work, so a failed range check is not
		/// retried. It fits each enabled function 0 to 18, then ranks the fits and fills the combo
		/// box.
		/// </summary>
		private void RegressExecute()
		{
			int i,j, istart,n ;

			double x0=0 ;
			if(m_bRegressed) return ;
			m_bRegressed = true ;

			//确定回归范围
			if(!GetRegressRange()) return ;
			//回归曲线
			for(i=0;i<19;i++)
				if(m_MapParameters.LineMapCfg.ThisCfg.m_bRegressFunction[i])
					RegressFunctions(i) ;
			// 排序
			n=0 ;
			// Selection sort: each pass picks the unlisted fit whose status lies between 50 and
			// 200 (as the 100 set by a successful fit does) and whose column 6 is smallest and
			// below 1000. For example, valid fits 0, 1 and 3 with m0 0.8, 0.5 and 1.2 are listed
			// as 1, 0, 3.
			for(i=0;i<19;i++)
			{
				x0 = 1000 ;
				istart = -1 ;
				for(j=0;j<19;j++)
				{
					if(m_fFunctionsParamaters[j, 0] > 50 && 
						m_fFunctionsParamaters[j, 0] < 200 && m_fFunctionsParamaters[j, 6] < x0)
					{
						x0 = m_fFunctionsParamaters[j, 6] ;
						istart = j ;
					}
				}
				if(istart < 0) break ;
				// Marking the pick 500 keeps later passes from choosing it again, so a listed
				// function's status is 500, not 100, after ranking.
				m_fFunctionsParamaters[istart, 0] = 500 ;
				m_iRegressDrawingList[n] = istart ;
				n++ ;
				//将回归函数名称写入 m_cComboboxText
				SetRegressFunctionName(istart) ;
				// Item text is m0, R and F from columns 6, 12 and 13, followed by the name
				// SetRegressFunctionName just set; item order matches m_iRegressDrawingList.
				string regstr = "m0=" + m_fFunctionsParamaters[istart, 6].ToString("F2") + 
					"R=" + m_fFunctionsParamaters[istart, 12].ToString("F3") + 
					"F=" + m_fFunctionsParamaters[istart, 13].ToString("F2") + m_cComboboxText ;
				    comboBox1.Items.Add(regstr);
			}
		
			// 回归综合函数
			if(comboBox1.Items.Count>0)
			{
				// With at least one valid fit, the best-ranked function becomes the current curve,
				// and the combined function 19 is enabled, fitted, stored in slot 19 of the
				// drawing list and added as the last item.
				comboBox1.Visible = true ;
				comboBox1.SelectedIndex = 0 ;
				m_MapParameters.bHaveRegressed = true ;
				m_iCurrentRegressCurve = m_iRegressDrawingList[0] ;
				m_MapParameters.LineMapCfg.ThisCfg.m_bRegressFunction[19]  = true ;
				RegressFunctions(19);
				m_iRegressDrawingList[19] = 19 ;
				comboBox1.Items.Add("综合函数") ;
			}
			else
			{
				comboBox1.Visible = false ;
				// -100 marks that no curve is selected; GetDrawingRangeAndStep and the extension
				// test compare against it.
				m_iCurrentRegressCurve = -100 ;
				m_MapParameters.bHaveRegressed = false ;
				m_MapParameters.LineMapCfg.ThisCfg.m_bRegressFunction[19] = false ;
			}
		}
		/// <summary>
		/// Sets m_cComboboxText to the display name for a function index; 13 and 14 add m_iPolyEcof
		/// as the degree, and any other index leaves the previous text.
		/// </summary>
		private void SetRegressFunctionName(int Functions)
		{
			switch(Functions)
			{
				case 0 : //"直线";
					m_cComboboxText = "直线" ;
					break ;
				case 1 : //"幂函数";
					m_cComboboxText = "幂函数" ;
					break ;
				case 2 : //"幂函数(S)";
					m_cComboboxText = "幂函数(S)" ;
					break ;
				case 3 : // "指数函数(1)"
					m_cComboboxText = "指数函数(1)" ;
					break ;
				case 4 : // "指数函数(2)"
					m_cComboboxText = "指数函数(2)" ;
                    break ;
				case 5 : //"指数函数(S1)"
					m_cComboboxText = "指数函数(S1)" ;
					break ;
				case 6 : //"指数函数(S2)"
					m_cComboboxText = "指数函数(S2)" ;
					break ;
				case 7 : //"对数函数(1)"
					m_cComboboxText = "对数函数(1)" ;
					break ;
				case 8 : //"对数函数(2)"
					m_cComboboxText = "对数函数(2)" ;
					break ;
				case 9 : //"双曲线函数(1)"
					m_cComboboxText = "双曲线函数(1)" ;
					break ;
				case 10 : //"双曲线函数(2)"
					m_cComboboxText = "双曲线函数(2)" ;
					break ;
				case 11 : //"最大值函数"
					m_cComboboxText = "最大值函数" ;
					break ;
				case 12 : //"指数饱和函数"
					m_cComboboxText = "指数饱和函数" ;
					break ;
				case 13 : //"多项式"
					m_cComboboxText = "多项式(" + m_iPolyEcof.ToString() + "次)" ; //分析多项式次数
					break ;
				case 14 : //"富立叶级数(n次)"
					m_cComboboxText = "富立叶级数(" + m_iPolyEcof.ToString() + "次)" ; //分析富立叶级数次数
					break ;
				case 19 : //"综合函数"
					m_cComboboxText = "综合函数" ;
					break ;
			}
		}
		/// <summary>
		/// Routes an index to its fitter; 15 to 18 and any other unlisted index do nothing, so that
		/// row's status is left as it was.
		/// </summary>
		private void RegressFunctions(int i)
		{
			switch(i)
			{
				case 0 :
					RegressFunctions0(i) ;
					break ;
				case 1 :
					RegressFunctions1(i) ;
					break ;
				case 2 :
					RegressFunctions2(i) ;
					break ;
				case 3 :
					RegressFunctions3(i) ;
					break ;
				case 4 :
					RegressFunctions4(i) ;
					break ;
				case 5 :
					RegressFunctions5(i) ;
					break ;
				case 6 :
					RegressFunctions6(i) ;
					break ;
				case 7 :
					RegressFunctions7(i) ;
					break ;
				case 8 :
					RegressFunctions8(i) ;
					break ;
				case 9 :
					RegressFunctions9(i) ;
					break ;
				case 10 :
					RegressFunctions10(i) ;
					break ;
				case 11 :
					RegressFunctions11(i) ;
					break ;
				case 12 :
					RegressFunctions12(i) ;
					break ;
				case 13 :
					RegressFunctions13(i) ;
					break ;
				case 14 :
					RegressFunctions14(i) ; 
					break ;
				case 19:
					RegressFunctions19(i) ;
					break ;
				default :
					break ;
			}
		}
		/// <summary>
		/// Fits the line YY = a0·XX + a1, where XX is days times m_fRegDays plus RegressX0 and YY
		/// is RegressY0 minus H, over the points from m_pRegressStartPoint through
		/// m_pRegressEndPoint. Status column 0 is cleared first, so any early return keeps the fit
		/// out of the ranking.
		/// </summary>
		private void RegressFunctions0(int FunctionsN)
		{
			int i, j, k;
			double XX, YY, z, x0, SumY, M;
			double[] a = new double[(2)] ;
			double[] d = new double[(3)] ;

			m_fFunctionsParamaters[FunctionsN, 0] = 0 ;
			if(m_iRegressPointsNo < 2) return ;
			double SLX = 0, SLY = 0, SLX2 = 0, SLXY = 0 ;

			TSettlementPointData tmpPoint = m_pRegressStartPoint ;
			for(tmpPoint = m_pRegressStartPoint ; tmpPoint != m_pRegressEndPoint.Next;tmpPoint = tmpPoint.Next)
			{
				XX = tmpPoint.ThisData.Days * m_fRegDays + RegressX0[FunctionsN] ;
				YY = RegressY0[FunctionsN] - tmpPoint.ThisData.H;
			
				SLX = SLX + XX ;
				SLY = SLY + YY ;
				SLX2 = SLX2 + XX * XX ;
				SLXY = SLXY + XX * YY;
			}

			// z is n·ΣX² − (ΣX)², which is zero when all X are equal. Example: points (1,2), (2,4)
			// and (3,6) give z = 3·14 − 36 = 6, a0 = (3·28 − 6·12)/6 = 2 and a1 = (14·12 − 6·28)/6
			// = 0.
			z = m_iRegressPointsNo * SLX2 - SLX * SLX;
			if(Math.Abs(z)<0.000001) return ;
			a[0] = (m_iRegressPointsNo * SLXY - SLX * SLY) / z;
			a[1] = (SLX2 * SLY - SLX * SLXY) / z;
			//非线性回归
			for(i=1; i<5; i++)
			{
                // PartAMatrix 矩阵的系数矩阵
				for(j=0; j<5; j++)
				{
					for(k=0; k<5; k++)
						m_fNormalA[j, k] = 0;
				}
				for(tmpPoint = m_pRegressStartPoint ; tmpPoint != m_pRegressEndPoint.Next;tmpPoint = tmpPoint.Next)
				{
					XX = tmpPoint.ThisData.Days * m_fRegDays + RegressX0[FunctionsN] ;
					YY = RegressY0[FunctionsN] - tmpPoint.ThisData.H;

          // PartCMatrix 增广矩阵的常数项（第四列）
					d[1] = XX ;
					d[2] = 1;
					// Gauss-Newton step: rows and columns 1 to 2 of m_fNormalA collect the normal
					// matrix of the derivatives (X, 1), and column 3 collects the right side. At
					// the least-squares start that right side sums to about zero, so the
					// corrections are tiny and the loop of at most four passes ends early.
					z = YY - (a[0]*XX + a[1]);
					for(j=1;j<3;j++)
                    {
						m_fNormalA[j, 3] = m_fNormalA[j, 3] + d[j] * z;
						for(k=1;k<3;k++)
							m_fNormalA[j, k] = m_fNormalA[j, k] + d[j] * d[k];
					}
				}
				// After JFC the corrections are read from column 3; a true result aborts with the
				// status still 0.
				if(JFC(m_fNormalA, 2))return ;
				a[0] = a[0] + m_fNormalA[1, 3] ;
				a[1] = a[1] + m_fNormalA[2, 3] ;
				if(Math.Abs(m_fNormalA[1, 3]) < 0.00001 && Math.Abs(m_fNormalA[2, 3]) < 0.00001)
				{
					break ;
				}
			}
			
      // PartKRegressParamaters 回归参数
			m_fFunctionsParamaters[FunctionsN, 1] = a[0] ;
			m_fFunctionsParamaters[FunctionsN, 2] = a[1] ;

			CalculatMeanY(FunctionsN) ;
			//PartL CalculateQuality质量评述
			z = 0 ;
			SumY=0.0 ;
			// The squared residual sum z and the spread SumY of YY about m_fMeanY, from
			// CalculatMeanY, feed the quality figures.
			for(tmpPoint = m_pRegressStartPoint ; tmpPoint != m_pRegressEndPoint.Next;tmpPoint = tmpPoint.Next)
			{
				XX = tmpPoint.ThisData.Days * m_fRegDays + RegressX0[FunctionsN] ;
				YY = RegressY0[FunctionsN] - tmpPoint.ThisData.H;
				//残差
				x0 = YY - (a[0]*XX + a[1]) ;
				z = z + x0 * x0 ;
				SumY = SumY + (YY - m_fMeanY[FunctionsN]) * (YY - m_fMeanY[FunctionsN]) ;
			}
			//分散
			if(m_iRegressPointsNo - 2 > 0)
			{
				// Column 6 is the residual standard error with n−2 degrees of freedom, the m0 used
				// for ranking. Columns 7 and 8 scale it by the square roots of entries [1,1] and
				// [2,2] as JFC left them. With exactly two points all three are 99.99.
				XX = Math.Sqrt(z / (m_iRegressPointsNo - 2));
				m_fFunctionsParamaters[FunctionsN, 6] = XX ;
				m_fFunctionsParamaters[FunctionsN, 7] = 
					XX * Math.Sqrt(Math.Abs(m_fNormalA[1, 1]));
				m_fFunctionsParamaters[FunctionsN, 8] = 
					XX * Math.Sqrt(Math.Abs(m_fNormalA[2, 2]));
			}
			else
			{
				m_fFunctionsParamaters[FunctionsN, 6] = 99.99 ;
				m_fFunctionsParamaters[FunctionsN, 7] = 99.99 ;
				m_fFunctionsParamaters[FunctionsN, 8] = 99.99 ;
			}
			//相关系数
			if(z<0.00001)
				m_fFunctionsParamaters[FunctionsN, 12] = 1 ;
			else if(SumY<0.00001)
				m_fFunctionsParamaters[FunctionsN, 12] = 0 ;
			else
			{
				// R = sqrt(1 − SSE/SST) goes in column 12: 1 for an exact fit, and 0 when the data
				// have no spread or the fit is worse than the mean.
				XX = 1 - z / SumY;
				if(XX > 0)
					m_fFunctionsParamaters[FunctionsN, 12] = Math.Sqrt(1 - z / SumY);
				else
					m_fFunctionsParamaters[FunctionsN, 12] = 0;
			}				
			// A fit with R under 0.618 keeps status 0 and is never ranked.
			if(m_fFunctionsParamaters[FunctionsN, 12] < 0.618) return ;
			//有效
			M = m_fFunctionsParamaters[FunctionsN, 12] * m_fFunctionsParamaters[FunctionsN, 12] ;
			// F = R²(n−2)/(1−R²) goes in column 13, and is 0 when R² is 1; for example, R=0.9 and
			// n=12 give 0.81·10/0.19 ≈ 42.6.
			if(Math.Abs(1-M)>0.00001)
				m_fFunctionsParamaters[FunctionsN, 13] = M * (m_iRegressPointsNo - 2) / (1 - M);
			else
				m_fFunctionsParamaters[FunctionsN, 13] = 0 ;
			// Status 100 puts the fit in the 50 to 200 band that RegressExecute ranks.
			m_fFunctionsParamaters[FunctionsN, 0] = 100 ;
		}
		/// <summary>
		/// Fits H = a2 − a0·(days·m_fRegDays + a3)^a1 by Gauss-Newton over four parameters, and
		/// needs at least four points. It then writes a2 and a3 back into RegressY0 and RegressX0
		/// for this function, so later evaluation uses the fitted offsets.
		/// </summary>
		private void RegressFunctions1(int FunctionsN)
		{
		
			int i, j, k ;
			double XX,YY,z,x0,l,SumY ;
			double[] a=new double[(4)]  ;
			double[] D=new double[(5)]  ;
			double M ;

			m_fFunctionsParamaters[FunctionsN, 0] = 0 ;
			if(m_iRegressPointsNo < 4) return ;
			double SLX = 0, SLY = 0, SLX2 = 0, SLXY = 0 ;
			TSettlementPointData tmpPoint = m_pPointData.Next ;

			for(tmpPoint = m_pRegressStartPoint ; tmpPoint != m_pRegressEndPoint.Next;tmpPoint = tmpPoint.Next)
			{
				// The log-log line ln(RegressY0 − H) = ln a0 + a1·ln X gives the starting a0 and
				// a1, and a2 and a3 start at the current RegressY0 and RegressX0; both logs need
				// positive arguments.
				XX = Math.Log(tmpPoint.ThisData.Days * m_fRegDays + RegressX0[FunctionsN]) ; 
				YY = Math.Log(RegressY0[FunctionsN] - tmpPoint.ThisData.H);
				SLX = SLX + XX ;
				SLY = SLY + YY ;
				SLX2 = SLX2 + XX * XX ;
				SLXY = SLXY + XX * YY;
			}
			l = m_iRegressPointsNo * SLX2 - SLX * SLX;
			if(Math.Abs(l)<0.000001) return ;
			//  初始解 a = b2 + b * ln(t-t0);
			XX = (SLX2 * SLY - SLX * SLXY) / l;
			YY = (m_iRegressPointsNo * SLXY - SLX * SLY) / l;
			a[0] = Math.Exp(XX);
			a[1] = YY;
			a[2] = RegressY0[FunctionsN];
			a[3] = RegressX0[FunctionsN];

			//非线性回归
			for(i=0; i<1501; i++)
			{
				// PartAMatrix 矩阵的系数矩阵
				for(j=0; j<7; j++)
				{
					for(k=0; k<7; k++)
						m_fNormalA[j, k] = 0;
				}
				for(tmpPoint = m_pRegressStartPoint ; tmpPoint != m_pRegressEndPoint.Next;tmpPoint = tmpPoint.Next)
				{
					XX = tmpPoint.ThisData.Days * m_fRegDays + a[3];
					// Stops with status 0 if the shifted abscissa is no longer positive or the
					// exponent exceeds 100 in size, before Math.Pow and Math.Log run.
					if(XX<0.000001) return ;
					if(Math.Abs(a[1])>100.0) return;
					try
					{
                        // PartCMatrix 增广矩阵的常数项（第六列）
						z = Math.Pow(XX, a[1]) ;             //x^b
						x0 = Math.Log(XX) ;                  //Ln(x)
						// D holds the model's partial derivatives with respect to a0, a1, a2 and
						// a3, and l holds H minus the model. Rows and columns 1 to 4 collect the
						// normal matrix and column 5 the right side.
						D[1] = -z ;
						D[2] = -a[0] * z * x0 ;
						D[3] = 1; 
						D[4] = -a[0] * a[1] * Math.Pow(XX, a[1]-1) ;
						l = tmpPoint.ThisData.H - (a[2] - a[0] * z) ;
						for(j=1;j<5;j++)
						{
							m_fNormalA[j, 5] = m_fNormalA[j, 5] + D[j] * l;
							for(k=1;k<5;k++)
								m_fNormalA[j, k] = m_fNormalA[j, k] + D[j] * D[k];
						}
					}
					catch(Exception ) { return ; }
				}
				// Small diagonal terms keep the 4×4 system solvable when columns are nearly
				// dependent, for example when a0 near zero makes D[2] and D[4] vanish.
				m_fNormalA[1, 1] = m_fNormalA[1, 1]+0.000001;
				m_fNormalA[2, 2] = m_fNormalA[2, 2]+0.00001;
				m_fNormalA[3, 3] = m_fNormalA[3, 3]+0.001 ;
				m_fNormalA[4, 4] = m_fNormalA[4, 4]+0.01 ;
				if(JFC(m_fNormalA, 4))return ;
				a[0] = a[0] + m_fNormalA[1, 5] ;
				a[1] = a[1] + m_fNormalA[2, 5] ;
				a[2] = a[2] + m_fNormalA[3, 5] ;
				a[3] = a[3] + m_fNormalA[4, 5] ;
				// Convergence needs corrections under 5, 0.001, 1 and 1 for a0, a1, a2 and a3.
				if(Math.Abs(m_fNormalA[1, 5]) < 5.0)
					if(Math.Abs(m_fNormalA[2, 5]) < 0.001)
                        if(Math.Abs(m_fNormalA[3, 5]) < 1)
						    if(Math.Abs(m_fNormalA[4, 5]) < 1)
						    {
							    break ;
						    }
			}
			// i reaches 1501 only when every pass ran without converging; the fit is then dropped
			// with status 0.
			if(i > 1500) return ;
			//PartK RegressParamaters 回归参数 
			
			m_fFunctionsParamaters[FunctionsN, 1] = a[0] ;
			m_fFunctionsParamaters[FunctionsN, 2] = a[1] ;
			// Because the offsets are overwritten, a later call starts from the fitted values
			// rather than the earlier ones.
			RegressY0[FunctionsN] = a[2] ;
			RegressX0[FunctionsN] = a[3] ;
            
			CalculatMeanY(FunctionsN);
			//PartL CalculateQuality 质量评述
			z = 0 ; SumY=0.0 ;
			for(tmpPoint = m_pRegressStartPoint ; tmpPoint != m_pRegressEndPoint.Next ; tmpPoint = tmpPoint.Next )
			{
				//残差
				XX = tmpPoint.ThisData.Days * m_fRegDays + RegressX0[FunctionsN] ;
				YY = RegressY0[FunctionsN] - tmpPoint.ThisData.H;
				// Residuals are taken against a0·X^a1, with YY now measured from the fitted a2.
				x0 = Math.Pow(XX, m_fFunctionsParamaters[FunctionsN, 2]) ;
				x0 = YY - m_fFunctionsParamaters[FunctionsN, 1]*x0 ;
				z = z + x0 * x0 ;
				SumY = SumY + (YY - m_fMeanY[FunctionsN]) * (YY - m_fMeanY[FunctionsN]) ;
			}
			//分散
			if(m_iRegressPointsNo - 4 > 0)
			{
				x0 = Math.Sqrt(z / (m_iRegressPointsNo - 4));
				m_fFunctionsParamaters[FunctionsN, 6] = x0 ;
				m_fFunctionsParamaters[FunctionsN, 7] = 
					x0 * Math.Sqrt(Math.Abs(m_fNormalA[1, 1]));
				m_fFunctionsParamaters[FunctionsN, 8] = 
					x0 * Math.Sqrt(Math.Abs(m_fNormalA[2, 2]));
			}
			else
			{
				m_fFunctionsParamaters[FunctionsN, 6] = 99.99 ;
				m_fFunctionsParamaters[FunctionsN, 7] = 99.99 ;
				m_fFunctionsParamaters[FunctionsN, 8] = 99.99 ;
			}
			
			//相关系数
			if(z<0.00001)
				m_fFunctionsParamaters[FunctionsN, 12] = 1 ;
			else if(SumY<0.00001)
				m_fFunctionsParamaters[FunctionsN, 12] = 0 ;
			else
			{
				XX = 1 - z / SumY;
				if(XX > 0)
					m_fFunctionsParamaters[FunctionsN, 12] = Math.Sqrt(1 - z / SumY);
				else
					m_fFunctionsParamaters[FunctionsN, 12] = 0;
			}

			
			// Uses the same 0.618 cut and F formula as the line fit, with n−4 in place of n−2.
			if(m_fFunctionsParamaters[FunctionsN, 12] < 0.618) return ;
			m_fFunctionsParamaters[FunctionsN, 0] = 100 ;
			M = m_fFunctionsParamaters[FunctionsN, 12] * m_fFunctionsParamaters[FunctionsN, 12] ;
			if(Math.Abs(1-M)>0.00001)
				m_fFunctionsParamaters[FunctionsN, 13] = 
					M * (m_iRegressPointsNo - 4) / (1 - M);
			else
				m_fFunctionsParamaters[FunctionsN, 13] = 0 ;
		}
	}
}
