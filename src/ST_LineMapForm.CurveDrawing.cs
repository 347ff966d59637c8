/*
 * Draws fitted regression curves and their rate-of-change (speed) curves onto the map canvas or
 * into a DXF polyline list, and evaluates the fitted models behind them. RegressExecute fits the
 * enabled models, ranks the usable ones and fills m_iRegressDrawingList. GetDrawingRangeAndStep
 * then sets the shared day range, sampling step and speed scaling that the drawing methods read.
 * Each drawing method samples days through FromDaysGetCurveXY or FromDaysGetSpeedCurveXY, which
 * turn a model value into a clamped pixel position. Index 19 stands for the weighted blend of all
 * ranked models.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Settlement10x
{
	public partial class ST_LineMapForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Plots the speed curve of model FunctionsN from m_iStartDrawingDays to m_iEndDrawingDays,
		/// then a red forecast tail for the current curve. GetDrawingRangeAndStep must have run
		/// first, because the sampling and the vertical mapping use m_fDrawingStep, m_fSpeedScaleH
		/// and m_fMinSpeedH.
		/// </summary>
		private void DrawingRegressFunctionsSpeedCurve(bool ToCanvas,int FunctionsN)
        {
			double d, YY, Length;
			double xx0 = 0, yy0 = 0;
			double jj,jjCof;
			int colorChange;
            bool ff;
            string s;

            int[] dxfColor = new int[1];
            double[] xx = new double[1];
            double[] yy = new double[1];
			// The returned line type picks the switch branch below: 0 draws a solid line and 1
			// draws dashes. DXF output is always forced to solid.
			colorChange = SetCurveColorAndType(m_MapParameters.LineMapCfg.ThisCfg.m_iRegressSettlementSpeedCurveType,
									m_MapParameters.LineMapCfg.ThisCfg.m_cRegressSettlementSpeedCurveColor,FunctionsN,dxfColor);
			if( !ToCanvas ) colorChange = 0;

			// For the current curve, only the screen pen changes to the configured colour. For
			// other curves, only the DXF colour is replaced, so the pen keeps the colour set by
			// SetCurveColorAndType.
			if( m_iCurrentRegressCurve == FunctionsN ) m_pFun.m_pen.Color = m_pSysconfig.ThisData.iCurrentSpeedRegressColor;
			else dxfColor[0] = m_pFun.GetDXFColor( m_pSysconfig.ThisData.iCurrentSpeedRegressColor );
	
			FromDaysGetSpeedCurveXY(FunctionsN,m_iStartDrawingDays,xx,yy);
			if( m_iCurrentRegressCurve == FunctionsN )
			{
				// Inverts the screen mapping in FromDaysGetSpeedCurveXY to recover a speed value
				// from the pixel y. Because that y was clamped to the inner area, the start label
				// shows the clamped value.
				YY = (yy[0] - m_MapParameters.iInnerTop-2*m_MapParameters.iNoteFontHeight)/m_fSpeedScaleH + m_fMinSpeedH;
				// Scaling by m_fRegDays turns the slope per fitted-x unit into a slope per day
				// (chain rule), before the unit factor is applied.
				s = m_pFun.MyFloatToStr00(YY*m_fRegDays*m_MapParameters.fSpeedEcof/1000, m_pFun.fUnitParameter[m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteHUnit],					
								m_MapParameters.LineMapCfg.ThisCfg.m_iSpeedDot);
				if( ToCanvas )
				{
					m_pFun.TextOutA(m_MapParameters.Canvas,xx[0]+4,yy[0]-m_MapParameters.iNoteFontHeight,s);
					m_pFun.TextOutA(m_MapParameters.Canvas,xx[0]+4,yy[0],m_MapParameters.cSpeedUnit);
				}
				else
				{
				    // DXF text is placed with y flipped (iHeight minus screen y), because DXF's y
				    // axis points up while screen y points down.
				    m_DXFR14Form.TextToDxf(xx[0]+2, m_MapParameters.iHeight - (yy[0] - m_MapParameters.iNoteFontHeight), 8, s);
				    m_DXFR14Form.TextToDxf(xx[0]+2, m_MapParameters.iHeight - yy[0], 8, m_MapParameters.cSpeedUnit);
				}
			}

			if( ToCanvas ) m_pFun.MoveTo(xx[0],yy[0]);
			else
			{
				// m_Dxf is a head node that holds no point; the first point goes into its Next.
				// m_DxfN always tracks the tail, so each append is constant time.
				m_Dxf = new TOutLines();
				m_DxfN = m_Dxf;
				m_DxfN.Next = null;
				m_DxfN.Next = new TOutLines();
				m_DxfN = m_DxfN.Next;
				m_DxfN.ThisData.x = xx[0];
				m_DxfN.ThisData.y = m_MapParameters.iHeight - yy[0];
				m_DxfN.Next = null;
			}
			// jj and YY are the anchor point from which the dashed mode measures how far the pen
			// has travelled.
			jj = xx[0];
			YY = yy[0];
			switch(colorChange)
			{
			case 0:		d = m_iStartDrawingDays;
						// The bound of end+1 lets sampling run up to one day past the end day. X
						// clamping keeps any overshoot on the inner right edge.
						while(d < m_iEndDrawingDays + 1){
							FromDaysGetSpeedCurveXY(FunctionsN,d,xx,yy);
							if( ToCanvas ) m_pFun.LineTo(m_MapParameters.Canvas,xx[0],yy[0]);
							else
							{
								m_DxfN.Next = new TOutLines();
								m_DxfN = m_DxfN.Next;
								m_DxfN.ThisData.x = xx[0];
								m_DxfN.ThisData.y = m_MapParameters.iHeight - yy[0];
								m_DxfN.Next = null;
							}
							d += m_fDrawingStep;
						}
                        if (!ToCanvas) m_DXFR14Form.PolyLineToDxf(m_Dxf, dxfColor[0]);
                        break;
			// Dashed mode uses ff as the pen-down flag. While it is down, each sample is drawn
			// until the distance from the anchor exceeds 10 px. Then the pen lifts and the anchor
			// resets, and nothing is drawn until the distance exceeds 5 px. At that point a MoveTo
			// restarts a dash, giving roughly 10 px dashes with 5 px gaps.
			case 1:		ff = true;
						d = m_iStartDrawingDays;
						while(d < m_iEndDrawingDays + 1){
							FromDaysGetSpeedCurveXY(FunctionsN,d,xx,yy);
							jjCof = 5;
							if( ff )
							{
								xx0 = xx[0];
								yy0 = yy[0];
								jjCof = 10;
							}
							Length = Math.Sqrt( (jj-xx[0])*(jj-xx[0]) + (YY-yy[0])*(YY-yy[0]) );
							if( Length > jjCof)
							{
								if( ff ) ff = false;
								else
								{
									m_pFun.MoveTo(xx[0],yy[0]);
									ff = true;
								}
								jj = xx[0];
								YY = yy[0];
							}
							else
							{
								if( ff ) m_pFun.LineTo(m_MapParameters.Canvas,xx0,yy0);
							}
							d += m_fDrawingStep;
						}
						// Closes the last dash at the final sample, whatever state the pen is in.
						m_pFun.LineTo(m_MapParameters.Canvas,xx[0],yy[0]);
						break;	
			}
		
			if( m_iCurrentRegressCurve == FunctionsN )
			{
				// The end label is computed from the model at the end day rather than read back
				// from the clamped pixel. Index 19 uses the weighted blend.
				if( FunctionsN == 19 ) YY = GetALLFunctionsSpeedY(m_iEndDrawingDays);
				else YY = GetFunctionsSpeedY(m_iEndDrawingDays,FunctionsN);
				s = m_pFun.MyFloatToStr00(YY*m_fRegDays*m_MapParameters.fSpeedEcof/1000, m_pFun.fUnitParameter[m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteHUnit],	
								m_MapParameters.LineMapCfg.ThisCfg.m_iSpeedDot);
				if( ToCanvas )
				{
					m_pFun.TextOutA(m_MapParameters.Canvas,xx[0]+4,yy[0]-m_MapParameters.iNoteFontHeight,s);
					m_pFun.TextOutA(m_MapParameters.Canvas,xx[0]+4,yy[0],m_MapParameters.cSpeedUnit);
				}
				else
				{
				    m_DXFR14Form.TextToDxf(xx[0]+2, m_MapParameters.iHeight - (yy[0] - m_MapParameters.iNoteFontHeight), 8, s);
				    m_DXFR14Form.TextToDxf(xx[0]+2, m_MapParameters.iHeight - yy[0], 8, m_MapParameters.cSpeedUnit);
				}

				// The forecast tail is drawn only when the curve stops more than one pixel left of
				// the inner right edge, so there is room to extend it.
				if((int)xx[0] < m_MapParameters.iInnerRight - 1)
				{
					m_pFun.m_pen.Color = Color.Red;
					if( ToCanvas ) m_pFun.MoveTo(xx[0],yy[0]);
					else
					{
						m_Dxf = new TOutLines();
						m_DxfN = m_Dxf;
						m_DxfN.Next = null;
						m_DxfN.Next = new TOutLines();
						m_DxfN = m_DxfN.Next;
						m_DxfN.ThisData.x = xx[0];
						m_DxfN.ThisData.y = m_MapParameters.iHeight - yy[0];
						m_DxfN.Next = null;
					}

					ff = true;
					d = m_pRegressEndPoint.ThisData.Days;
					// The forecast spans m_fPrefictH times the factor for the configured forecast
					// type, counted in days from the regression end point.
					while(d < m_pRegressEndPoint.ThisData.Days + m_MapParameters.LineMapCfg.ThisCfg.m_fPrefictH*m_pFun.GetMinutesOfPrefictHCof(m_MapParameters.LineMapCfg.ThisCfg.m_cPrefictHType) ){
							FromDaysGetSpeedCurveXY(FunctionsN,d,xx,yy);
							if( !ToCanvas )
							{
								m_DxfN.Next = new TOutLines();
								m_DxfN = m_DxfN.Next;
								m_DxfN.ThisData.x = xx[0];
								m_DxfN.ThisData.y = m_MapParameters.iHeight - yy[0];
								m_DxfN.Next = null;
							}
							else
							{
								// Forecast dashes keep the 10 px dash length but use 2 px gaps,
								// which distinguishes them from the main curve. The anchor carries
								// over from the main loop.
								jjCof = 2;
								if( ff )
								{
									xx0 = xx[0];
									yy0 = yy[0];
									jjCof = 10;
								}
								Length = Math.Sqrt( (jj-xx[0])*(jj-xx[0]) + (YY-yy[0])*(YY-yy[0]) );
								if( Length > jjCof)
								{
									if( ff ) ff = false;
									else
									{
										m_pFun.MoveTo(xx[0],yy[0]);
										ff = true;
									}
									jj = xx[0];
									YY = yy[0];
								}
								else
								{
									if( ff ) m_pFun.LineTo(m_MapParameters.Canvas,xx0,yy0);
								}
							}
							d += m_fDrawingStep;
						}
                    if (ToCanvas) m_pFun.LineTo(m_MapParameters.Canvas, xx[0], yy[0]);
                    else m_DXFR14Form.PolyLineToDxf(m_Dxf, dxfColor[0]);
				}
			}
		}

		/// <summary>
		/// Sets the pen and DXF colour from the configured curve colour and returns the configured
		/// line type unchanged. dxfColor is a one-element array used as an output slot.
		/// </summary>
		private int SetCurveColorAndType(int Ltype,Color cColor,int FunctionsN,int[] dxfColor)
		{
			int colorChange = Ltype;

			m_pFun.m_pen.Color = cColor;
			dxfColor[0] = m_pFun.GetDXFColor(cColor);
			// When all curves are shown, each model takes its own palette colour by index, so
			// curves can be told apart.
			if( !OnlyDrawingCurrentRegress.Checked )
			{
				m_pFun.m_pen.Color = m_pFun.m_fColors[FunctionsN];
				dxfColor[0] = m_pFun.GetDXFColor(m_pFun.m_pen.Color);
			}
			return colorChange;
		}

		/// <summary>
		/// Maps a day to a pixel on the settlement curve and writes the results into the
		/// one-element arrays. Both coordinates are clamped to the inner plot rectangle.
		/// </summary>
		private void FromDaysGetCurveXY(int FunctionsN,double fDays,double []xx,double []yy)
		{
			double X, Y;
			if( FunctionsN == 19)
				Y = GetALLFunctionsY(fDays);
			else
				Y = GetFunctionsY(fDays,FunctionsN);
			// Example: a value of 12 with iMinH 10, scale 3 and iInnerTop 40 gives y = 2*3+40 =
			// 46.
			Y = (Y - m_MapParameters.iMinH) * m_MapParameters.fDrawingScaleH + m_MapParameters.iInnerTop;

			X = (fDays - m_MapParameters.iDay0) * m_MapParameters.fDrawingScaleD + m_MapParameters.iInnerLeft;
			if( X < m_MapParameters.iInnerLeft)  X = m_MapParameters.iInnerLeft;
			if( X > m_MapParameters.iInnerRight) X = m_MapParameters.iInnerRight;
			if( Y < m_MapParameters.iInnerTop)    Y = m_MapParameters.iInnerTop;
			if( Y > m_MapParameters.iInnerBottom) Y = m_MapParameters.iInnerBottom;
			xx[0] = X;
			yy[0] = Y;
		}

		/// <summary>
		/// Blends the ranked models with weights inversely proportional to column 6, the m0 value
		/// shown in the combo box. Example: m0 values 1 and 3 give Esum = 1/(1+1/3) = 0.75, so the
		/// weights are 0.75 and 0.25, which sum to 1. Entries below zero in the list are skipped.
		/// </summary>
		private double GetALLFunctionsY(double x)
		{
			double Esum;
			double y,wi;
			int ii;

			Esum = 0;
			for(ii=0;ii<19;ii++) if(m_iRegressDrawingList[ii]>=0)
				Esum += 1/m_fFunctionsParamaters[m_iRegressDrawingList[ii],6];
			Esum = 1/Esum;
			y = 0;
			for(ii=0;ii<19;ii++) if(m_iRegressDrawingList[ii]>=0)
			{
				wi = Esum/m_fFunctionsParamaters[m_iRegressDrawingList[ii],6];
				y += wi*GetFunctionsY(x,m_iRegressDrawingList[ii]);
			}

			return y;
		}
		/// <summary>
		/// Evaluates model FunctionsN at a day value. Row FunctionsN of m_fFunctionsParamaters
		/// holds its coefficients in columns 1 to 3. Indexes outside 0 to 14 leave y at 0.
		/// </summary>
		private double GetFunctionsY(double x,int FunctionsN)
		{
			double y = 0;
			double ss;
			int ii;
			// Days are scaled by m_fRegDays and shifted by RegressX0 into the x the model was
			// fitted on.
			x *= m_fRegDays;
			x += RegressX0[FunctionsN];
			switch(FunctionsN)
			{
				case 0:y = m_fFunctionsParamaters[0,1]*x + m_fFunctionsParamaters[0,2];	
					break;
				case 1:y = m_fFunctionsParamaters[1,1]*Math.Pow(x,m_fFunctionsParamaters[1,2]);	
					break;
				case 2:y = m_fFunctionsParamaters[2,1]/(1 + m_fFunctionsParamaters[2,2]*Math.Pow(x,m_fFunctionsParamaters[2,3]));	
					break;
				case 3:y = m_fFunctionsParamaters[3,1]*Math.Exp(x*m_fFunctionsParamaters[3,2]);	
					break;
				case 4:y = m_fFunctionsParamaters[4,1]*Math.Exp(m_fFunctionsParamaters[4,2]/x);	
					break;
				case 5:y = m_fFunctionsParamaters[5,1]/(1 + m_fFunctionsParamaters[5,2]*Math.Exp(x*m_fFunctionsParamaters[5,3]));	
					break;
				case 6:y = 1/(m_fFunctionsParamaters[6,1] + m_fFunctionsParamaters[6,2]*Math.Exp(-x));	
					break;
				case 7:y = m_fFunctionsParamaters[7,1] + m_fFunctionsParamaters[7,2]/Math.Log(x);	
					break;
				case 8:y = m_fFunctionsParamaters[8,1] + m_fFunctionsParamaters[8,2]*Math.Log(x);	
					break;
				case 9:ss = m_fFunctionsParamaters[9,2] + m_fFunctionsParamaters[9,1]*x;
					// A near-zero denominator returns the value 1000 instead of dividing.
					if(Math.Abs(ss) < 0.00001) y = 1000;
					else y = x/ss;
					break;
				case 10:ss = m_fFunctionsParamaters[10,2] + x;
					if(Math.Abs(ss) < 0.00001) y = 1000;
					else y = m_fFunctionsParamaters[10,1]*x/ss;
					break;
				case 11:ss = x*Math.Exp(m_fFunctionsParamaters[11,2]*x);
					y = m_fFunctionsParamaters[11,1]*ss;
					break;
				case 12:y = m_fFunctionsParamaters[12,1]*(1 - Math.Exp(x*m_fFunctionsParamaters[12,2]));	
					break;
				case 13: y = 0;
					// The polynomial has degree m_iPolyEcof, so m_iPolyEcof+1 coefficients are
					// read from m_fPoly.
					for(ii = 0;ii < m_iPolyEcof + 1;ii++) y += m_fPoly[ii]*Math.Pow(x,ii);
					break;
				case 14: y = m_fFourier[0];
					// The Fourier series uses m_iFourierEcof harmonics. Harmonic k reads its
					// cosine coefficient at index 2k-1 and its sine coefficient at index 2k, with
					// the constant term at index 0.
					for(ii = 0;ii < m_iFourierEcof;ii++) y += m_fFourier[2*ii+1]*Math.Cos((ii+1)*x) + m_fFourier[2*ii+2]*Math.Sin((ii+1)*x);
					break;
			}
			// The fitted y is subtracted from RegressY0 and then offset by fh0, so the result is
			// in the map's height units.
			return RegressY0[FunctionsN] - y - m_MapParameters.fh0;	
		}

		/// <summary>
		/// Uses the same inverse-m0 weights as GetALLFunctionsY. The blend's speed is therefore the
		/// weighted sum of each model's speed.
		/// </summary>
		private double GetALLFunctionsSpeedY(double x)
		{
			double Esum;
			double y,wi;
			int ii;

			Esum = 0;
			for (ii = 0; ii < 19; ii++) if (m_iRegressDrawingList[ii] >= 0)
				    Esum += 1 / m_fFunctionsParamaters[m_iRegressDrawingList[ii], 6];
			Esum = 1/Esum;
			y = 0;
			for (ii = 0; ii < 19; ii++) if (m_iRegressDrawingList[ii] >= 0)
			{
				wi = Esum / m_fFunctionsParamaters[m_iRegressDrawingList[ii], 6];
				y += wi * GetFunctionsSpeedY(x, m_iRegressDrawingList[ii]);
			}
			return y;
		}
		/// <summary>
		/// Plots the settlement curve of model FunctionsN with the same solid and dashed logic as
		/// the speed version. It then draws a red forecast tail for the current curve and black
		/// vertical dividers at the curve's start and end x.
		/// </summary>
		private void DrawingRegressFunctionsCurve(bool ToCanvas,int FunctionsN)
		{
			double YY, Length;
			double xx0 = 0, yy0 = 0;
			double jj,jjCof;
			int colorChange;
			double ii;
			int ix0, ix1;
			bool ff;

            int[] dxfColor = new int[1];
            double[] xx = new double[1];
            double[] yy = new double[1];

			colorChange = SetCurveColorAndType(m_MapParameters.LineMapCfg.ThisCfg.m_iRegressSettlementCurveType,
									m_MapParameters.LineMapCfg.ThisCfg.m_cRegressSettlementCurveColor,FunctionsN,dxfColor);
			if( !ToCanvas ) colorChange = 0;

			if( m_iCurrentRegressCurve == FunctionsN ) m_pFun.m_pen.Color = m_pSysconfig.ThisData.iCurrentRegressColor;
			else dxfColor[0] = m_pFun.GetDXFColor( m_pSysconfig.ThisData.iCurrentRegressColor );
	
			FromDaysGetCurveXY(FunctionsN,m_iStartDrawingDays,xx,yy);

			jj = xx[0];
			YY = yy[0];
			// ix0 and ix1 record the pixel columns where the plotted range begins and ends, for
			// the divider lines.
			ix0 = (int)xx[0];
			if( ToCanvas ) m_pFun.MoveTo(xx[0],yy[0]);
			else
			{
				m_Dxf = new TOutLines();
				m_DxfN = m_Dxf;
				m_DxfN.Next = null;
				m_DxfN.Next = new TOutLines();
				m_DxfN = m_DxfN.Next;
				m_DxfN.ThisData.x = xx[0];
				m_DxfN.ThisData.y = m_MapParameters.iHeight - yy[0];
				m_DxfN.Next = null;
			}
			switch(colorChange)
			{
			case 0:		ii = m_iStartDrawingDays;
						while(ii < m_iEndDrawingDays + 1){
							FromDaysGetCurveXY(FunctionsN,ii,xx,yy);
							if( ToCanvas ) m_pFun.LineTo(m_MapParameters.Canvas,xx[0],yy[0]);
							else
							{
								m_DxfN.Next = new TOutLines();
								m_DxfN = m_DxfN.Next;
								m_DxfN.ThisData.x = xx[0];
								m_DxfN.ThisData.y = m_MapParameters.iHeight - yy[0];
								m_DxfN.Next = null;
							}
							ii += m_fDrawingStep;
						}
						if( !ToCanvas ) m_DXFR14Form.PolyLineToDxf(m_Dxf,dxfColor[0]);
						break;
			case 1:		ff = true;
						ii = m_iStartDrawingDays;
						while(ii < m_iEndDrawingDays + 1){
							FromDaysGetCurveXY(FunctionsN,ii,xx,yy);
							jjCof = 5;
							if( ff )
							{
								xx0 = xx[0];
								yy0 = yy[0];
								jjCof = 10;
							}
							Length = Math.Sqrt( (jj-xx[0])*(jj-xx[0]) + (YY-yy[0])*(YY-yy[0]) );
							if( Length > jjCof)
							{
								if( ff ) ff = false;
								else
								{
									m_pFun.MoveTo(xx[0],yy[0]);
									ff = true;
								}
								jj = xx[0];
								YY = yy[0];
							}
							else
							{
								if( ff ) m_pFun.LineTo(m_MapParameters.Canvas,xx0,yy0);
							}
							ii += m_fDrawingStep;
						}
						m_pFun.LineTo(m_MapParameters.Canvas,xx[0],yy[0]);
						break;	
			}
		
			// After the switch, xx holds the last sample, so ix1 is the right end of the plotted
			// range.
			ix1 = (int)xx[0];
			if( m_iCurrentRegressCurve == FunctionsN && (int)xx[0] < m_MapParameters.iInnerRight - 1)
			{
				if( ToCanvas ) m_pFun.MoveTo(xx[0],yy[0]);
				else
				{
					m_Dxf = new TOutLines();
					m_DxfN = m_Dxf;
					m_DxfN.Next = null;
					m_DxfN.Next = new TOutLines();
					m_DxfN = m_DxfN.Next;
					m_DxfN.ThisData.x = xx[0];
					m_DxfN.ThisData.y = m_MapParameters.iHeight - yy[0];
					m_DxfN.Next = null;
				}
				m_pFun.m_pen.Color = Color.Red;
				ff = true;
				ii = m_pRegressEndPoint.ThisData.Days;
				while(ii < m_pRegressEndPoint.ThisData.Days + m_MapParameters.LineMapCfg.ThisCfg.m_fPrefictH*m_pFun.GetMinutesOfPrefictHCof(m_MapParameters.LineMapCfg.ThisCfg.m_cPrefictHType)){
						FromDaysGetCurveXY(FunctionsN,ii,xx,yy);
						if( !ToCanvas )
						{
							m_DxfN.Next = new TOutLines();
							m_DxfN = m_DxfN.Next;
							m_DxfN.ThisData.x = xx[0];
							m_DxfN.ThisData.y = m_MapParameters.iHeight - yy[0];
							m_DxfN.Next = null;
						}
						else
						{
							jjCof = 2;
							if( ff )
							{
								xx0 = xx[0];
								yy0 = yy[0];
								jjCof = 10;
							}
							Length = Math.Sqrt( (jj-xx[0])*(jj-xx[0]) + (YY-yy[0])*(YY-yy[0]) );
							if( Length > jjCof)
							{
								if( ff ) ff = false;
								else
								{
									m_pFun.MoveTo(xx[0],yy[0]);
									ff = true;
								}
								jj = xx[0];
								YY = yy[0];
							}
							else
							{
								if( ff ) m_pFun.LineTo(m_MapParameters.Canvas,xx0,yy0);
							}
						}
						ii += m_fDrawingStep;
				}
                if (ToCanvas) m_pFun.LineTo(m_MapParameters.Canvas, xx[0], yy[0]);
                else m_DXFR14Form.PolyLineToDxf(m_Dxf, dxfColor[0]);
			}
			// 画分割线
			m_pFun.m_pen.Color = Color.Black;
			dxfColor[0] = m_pFun.GetDXFColor(m_pFun.m_pen.Color);
			// A divider is drawn only when its column is more than one pixel away from the inner
			// edge, so the frame itself is not redrawn.
			if( ix0 > m_MapParameters.iInnerLeft+1)
			{
				if( ToCanvas )
				{
					m_pFun.MoveTo(ix0,m_MapParameters.iInnerTop);
					m_pFun.LineTo(m_MapParameters.Canvas,ix0,m_MapParameters.iInnerBottom);
				}
				else m_pFun.DrawingALineToDxf(m_MapParameters.DXFR14Form,m_MapParameters.iHeight,dxfColor[0],
														ix0,m_MapParameters.iInnerTop,ix0,m_MapParameters.iInnerBottom);
			}
			if( ix1 < m_MapParameters.iInnerRight-1)
			{
				if( ToCanvas )
				{
					m_pFun.MoveTo(ix1,m_MapParameters.iInnerTop);
					m_pFun.LineTo(m_MapParameters.Canvas,ix1,m_MapParameters.iInnerBottom);
				}
				else m_pFun.DrawingALineToDxf(m_MapParameters.DXFR14Form,m_MapParameters.iHeight,dxfColor[0],
												ix1,m_MapParameters.iInnerTop,ix1,m_MapParameters.iInnerBottom);
			}
		}

		/// <summary>
		/// Sets the shared day range, the sampling step and the speed curve's vertical scale. The
		/// drawing methods depend on these values, so this must run before them.
		/// </summary>
		private void GetDrawingRangeAndStep()
		{
			int ii;
            double[] Height = new double[1];
            double[] YYMax = new double[1];
            double[] YYMin = new double[1];
            double[] YYMax1 = new double[1];
            double[] YYMin1 = new double[1];

			// The start day is the later of the map's first day and the regression start. The end
			// day is the earlier of the map's last day and the regression end.
			m_iStartDrawingDays = m_MapParameters.iDay0;
			if(m_pRegressStartPoint.ThisData.Days > m_iStartDrawingDays) m_iStartDrawingDays = m_pRegressStartPoint.ThisData.Days;

			m_iEndDrawingDays = (int)(m_MapParameters.iDay0 + m_pCommonMessage.fMaxMapWidth);
			if(m_iEndDrawingDays > m_pRegressEndPoint.ThisData.Days) m_iEndDrawingDays = m_pRegressEndPoint.ThisData.Days;

			// The step is one sample per pixel. For example, 4 px per day gives a step of 0.25
			// days. Scales above 10000 px per day fall back to a step of 0.1.
			m_fDrawingStep = 1/m_MapParameters.fDrawingScaleD;
			if(m_fDrawingStep < 0.0001) m_fDrawingStep = 0.1;

			// When the ranges do not overlap, start collapses onto end, so the drawing loops make
			// a single short pass.
			if(m_iStartDrawingDays > m_iEndDrawingDays) m_iStartDrawingDays = m_iEndDrawingDays;

			// These are reset before GetSpeedCurveMaxMinY, because that method inverts the speed
			// mapping with whatever scale and offset are current.
			m_fSpeedScaleH = m_MapParameters.fDrawingScaleH;
			m_fMinSpeedH = 0;
			if(m_iCurrentRegressCurve >= 0)
			{
				if( OnlyDrawingCurrentRegress.Checked ) GetSpeedCurveMaxMinY(m_iCurrentRegressCurve, Height, YYMax, YYMin);
				else
				{
					YYMax[0] = -99999999;
					YYMin[0] = 99999999;
					// The loop runs over 20 slots so that it includes slot 19, which
					// RegressExecute fills with the blended model.
					for(ii=0;ii<20;ii++) if ( m_iRegressDrawingList[ii] >= 0 )
					{
						GetSpeedCurveMaxMinY(m_iRegressDrawingList[ii], Height, YYMax1, YYMin1);
						if( YYMax[0] < YYMax1[0] ) YYMax[0] = YYMax1[0];
						if( YYMin[0] > YYMin1[0] ) YYMin[0] = YYMin1[0];
					}
				}
				// Height is reused here: its earlier content was only the x position written by
				// GetSpeedCurveMaxMinY. The speed curve is fitted to 80% of the height plot's
				// pixel span, less two label lines.
				Height[0] = 0.8*(m_MapParameters.iMaxH - m_MapParameters.iMinH)*m_MapParameters.fDrawingScaleH - 2*m_MapParameters.iNoteFontHeight;
				// A flat speed range keeps the default scale, which avoids dividing by almost
				// zero.
				if(Math.Abs(YYMax[0] - YYMin[0]) > 0.0001)
				{
					m_fSpeedScaleH = Height[0]/(YYMax[0]-YYMin[0]);
					m_fMinSpeedH = YYMin[0];
				}
			}
		}

		/// <summary>
		/// Reads speed values at the start day into Maxy and at the end day into Miny. It does this
		/// by mapping each value to pixels and undoing the mapping with the current scale. Only the
		/// two endpoints are sampled.
		/// </summary>
		private void GetSpeedCurveMaxMinY(int FunctionsN,double[] x, double[] Maxy,double[] Miny)
		{
			FromDaysGetSpeedCurveXY(FunctionsN,m_iStartDrawingDays,x,Maxy);
			FromDaysGetSpeedCurveXY(FunctionsN,m_iEndDrawingDays,x,Miny);

			Maxy[0] -= (m_MapParameters.iInnerTop+2*m_MapParameters.iNoteFontHeight);
			Maxy[0] /= m_fSpeedScaleH ;
			Miny[0] -= (m_MapParameters.iInnerTop+2*m_MapParameters.iNoteFontHeight);
			Miny[0] /= m_fSpeedScaleH ;
		}

		private void FromDaysGetSpeedCurveXY(int FunctionsN,double fDays,double []xx,double []yy)
		{
			double X, Y;
			if( FunctionsN == 19)
				Y = GetALLFunctionsSpeedY(fDays);
			else
				Y = GetFunctionsSpeedY(fDays,FunctionsN);
			// Two font heights are reserved below iInnerTop for the speed labels, and the speed
			// curve starts below them.
			Y = (Y - m_fMinSpeedH) *m_fSpeedScaleH + m_MapParameters.iInnerTop + 2*m_MapParameters.iNoteFontHeight;

			X = (fDays - m_MapParameters.iDay0) * m_MapParameters.fDrawingScaleD + m_MapParameters.iInnerLeft;
			if( X < m_MapParameters.iInnerLeft)  X = m_MapParameters.iInnerLeft;
			if( X > m_MapParameters.iInnerRight) X = m_MapParameters.iInnerRight;
			if( Y < m_MapParameters.iInnerTop)    Y = m_MapParameters.iInnerTop;
			if( Y > m_MapParameters.iInnerBottom) Y = m_MapParameters.iInnerBottom;
			xx[0] = X;
			yy[0] = Y;
		}

		/// <summary>
		/// Returns the derivative of each model in GetFunctionsY with respect to the fitted x,
		/// negated at the end to match that method's sign.
		/// </summary>
		private double GetFunctionsSpeedY(double x,int FunctionsN)
		{
			double y = 0;
			double ss;
			int ii;
			x *= m_fRegDays;
			x += RegressX0[FunctionsN];
			switch(FunctionsN)
			{
				case 0:y = m_fFunctionsParamaters[0,1];	
					break;
				case 1:y = m_fFunctionsParamaters[1,1]*m_fFunctionsParamaters[1,2]*Math.Pow(x,m_fFunctionsParamaters[1,2]-1);	
					break;
				case 2:ss = 1 + m_fFunctionsParamaters[2,2]*Math.Pow(x,m_fFunctionsParamaters[2,3]);
					ss *= ss;
					// A near-zero squared denominator yields zero speed rather than a division by
					// it.
					if(ss > 0.000001) y = -(m_fFunctionsParamaters[2,1]*m_fFunctionsParamaters[2,2]*m_fFunctionsParamaters[2,3]*Math.Pow(x,m_fFunctionsParamaters[2,3]-1))/ss;
					else y = 0;	
					break;
				case 3:y = m_fFunctionsParamaters[3,1]*m_fFunctionsParamaters[3,2]*Math.Exp(x*m_fFunctionsParamaters[3,2]);	
					break;
				case 4:y = -m_fFunctionsParamaters[4,1]*m_fFunctionsParamaters[4,2]*Math.Exp(m_fFunctionsParamaters[4,2]/x)/(x*x);	
					break;
				case 5:ss = 1 + m_fFunctionsParamaters[5,2]*Math.Exp(x*m_fFunctionsParamaters[5,3]);
					ss *= ss;
					if(ss > 0.000001) y = -(m_fFunctionsParamaters[5,1]*m_fFunctionsParamaters[5,2]*m_fFunctionsParamaters[5,3]*Math.Exp(x*m_fFunctionsParamaters[5,3]))/ss;
					else y = 0;	
					break;
				case 6:ss = m_fFunctionsParamaters[6,1] + m_fFunctionsParamaters[6,2]*Math.Exp(-x);
					ss *= ss;
					if(ss > 0.00001) y = m_fFunctionsParamaters[6,2]*Math.Exp(-x)/ss;
					else y = 0;	
					break;
				case 7:y = Math.Log(x);
					y = -m_fFunctionsParamaters[7,2]/(x*y*y);	
					break;
				case 8:y = m_fFunctionsParamaters[8,2]/x;	
					break;
				case 9:ss = m_fFunctionsParamaters[9,2] + m_fFunctionsParamaters[9,1]*x;
					ss *= ss;
					if(ss < 0.00001) y = 0;
					else y = m_fFunctionsParamaters[9,2]/ss;
					break;
				case 10:ss = m_fFunctionsParamaters[10,2] + x;
					ss *= ss;
					if(ss < 0.00001) y = 0;
					else y = m_fFunctionsParamaters[10,1]*m_fFunctionsParamaters[10,2]/ss;
					break;
				case 11:ss = m_fFunctionsParamaters[11,1]*Math.Exp(m_fFunctionsParamaters[11,2]*x);
					y = ss*(1 + x*m_fFunctionsParamaters[11,2]);
					break;
				case 12:y = -m_fFunctionsParamaters[12,1]*m_fFunctionsParamaters[12,2]*Math.Exp(x*m_fFunctionsParamaters[12,2]);
					break;
				case 13: y = 0;
					// The polynomial derivative starts at index 1, because the constant term has
					// no slope.
					for(ii = 1;ii < m_iPolyEcof + 1;ii++) y += (ii*m_fPoly[ii]*Math.Pow(x,ii-1));
					break;
				// The Fourier model contributes zero speed.
				case 14: break ;
			}
			return -y;	
		}

		/// <summary>
		/// Computes the inner map rectangle and pushes the current scales into m_pCommonMessage. It
		/// then resizes the scroll range to the map size plus a 50 px margin.
		/// </summary>
		private void SetMapForm()
		{
			m_pFun.SetMapParameters(m_pCommonMessage,m_MapParameters);
			// When both load-line flags are set, the inner top moves down by the height of the
			// load plot so the settlement plot sits below it.
			if( m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine && m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly )
				m_MapParameters.iMapInnerTop = (int)(m_pCommonMessage.fTopMargin + 
							m_MapParameters.fDrawingScaleT*(m_MapParameters.iMaxT - m_MapParameters.iMinT));
			else
				m_MapParameters.iMapInnerTop = (int)m_pCommonMessage.fTopMargin;

			m_MapParameters.iMapInnerBottom = (int)(m_MapParameters.iMapInnerTop + 
						m_MapParameters.fDrawingScaleH*(m_MapParameters.iMaxH - m_MapParameters.iMinH) + m_pCommonMessage.fMaxMapHeight);

			m_MapParameters.iMapInnerLeft = (int)m_pCommonMessage.fLeftMargin;
			m_MapParameters.iMapInnerRight = (int)(m_MapParameters.iMapInnerLeft + 
						m_MapParameters.fDrawingScaleD*m_pCommonMessage.fMaxMapWidth);


			m_pCommonMessage.fMapScale = m_MapParameters.fDrawingScaleD;
			m_pCommonMessage.fHScale = m_MapParameters.fDrawingScaleH;
			m_pCommonMessage.fTScale = m_MapParameters.fDrawingScaleT;
			m_pFun.FromScaleSetSize(m_pCommonMessage);
			HorizontalScroll.Maximum = m_pCommonMessage.iMapWidth + 50;
			VerticalScroll.Maximum   = m_pCommonMessage.iMapHeight + 50;
		}
		private void RegressExecute()
		{
			int ii;
			int jj,jj1;
			// The flag is set before the range check, so a failed range check does not cause
			// fitting to be retried on later calls.
			if( m_bRegressed ) return;
			m_bRegressed = true;
			
			if(!GetRegressRange())  return;

			for(ii=0;ii<19;ii++) if( m_MapParameters.LineMapCfg.ThisCfg.m_bRegressFunction[ii] )
				RegressFunctions(ii);

			// Selection sort by m0 (column 6). Only models whose column 0 lies strictly between 50
			// and 200 are eligible. Example: eligible m0 values of 3.1, 1.2 and 2.5 are listed in
			// the order 1.2, 2.5, 3.1, and the model with 1.2 becomes the current curve.
			int jjj = 0;
			for(ii=0;ii<19;ii++)
			{
				double mmin = 1000;
				jj1 = -1;
				for(jj=0;jj<19;jj++)
				{
					if(m_fFunctionsParamaters[jj,0] > 50 && m_fFunctionsParamaters[jj,0] <200)
					if(m_fFunctionsParamaters[jj,6] < mmin) { mmin = m_fFunctionsParamaters[jj,6]; jj1 = jj;}
				}
				if(jj1 < 0) break;
				else
				{
					// Setting column 0 to 500 removes the chosen model from later passes.
					m_fFunctionsParamaters[jj1,0] = 500;
					m_iRegressDrawingList[jjj] = jj1;
					jjj++;
					SetRegressFunctionName(jj1);
					string s = "m0=±" + m_fFunctionsParamaters[jj1,6].ToString("f2")
						+" ; R=" + m_fFunctionsParamaters[jj1,12].ToString("f3")
						+" ; F=" + m_fFunctionsParamaters[jj1,13].ToString("f2")
						+" ; " + m_cComboboxText;
					comboBox1.Items.Add(s);
				}
			}

			if(comboBox1.Items.Count > 0)
			{
				comboBox1.Visible = true;
				comboBox1.SelectedIndex = 0;
				m_MapParameters.bHaveRegressed = true;
				m_iCurrentRegressCurve = m_iRegressDrawingList[0];
				// The blended model 19 is fitted and offered only when at least two models are
				// ranked, because it needs the filled drawing list.
				if(comboBox1.Items.Count > 1)	
				{				
					m_MapParameters.LineMapCfg.ThisCfg.m_bRegressFunction[19] = true;
					RegressFunctions(19);
					m_iRegressDrawingList[19] = 19;
					comboBox1.Items.Add("综合函数");
				}
			}
			else
			{
				comboBox1.Visible = false;
				// The value -100 is below zero, so the current-curve checks in
				// GetDrawingRangeAndStep and in the drawing methods match no model.
				m_iCurrentRegressCurve = -100;
				m_MapParameters.bHaveRegressed = false;
				m_MapParameters.LineMapCfg.ThisCfg.m_bRegressFunction[19] = false;
			}
		}
	}
}
