/*
 * Fits a set of candidate regression curves to a run of settlement points and draws the chosen
 * fits on a map canvas or as DXF polylines. RegressExecute fits each enabled function through
 * RegressFunctions. It then lists the successful fits in a combo box in ascending order of their
 * m0, and fits the combined function 19 when any fit succeeds. Each fit writes one row of
 * m_fFunctionsParamaters: index 0 is a status (0 rejected, 100 accepted, 500 already listed), 1
 * and 2 are coefficients, 6 is m0, 7 and 8 are coefficient errors, 12 is R and 13 is F.
 * GetDrawingRangeAndStep sets the day range, the sampling step and the speed-axis scale.
 * DrawingRegressFunctionsCurve and FromDaysGetSpeedCurveXY then turn days into pixel coordinates.
 * SetMapForm sizes the inner map rectangle and the scroll range.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Settlement10x
{
    public partial class SPWY_LineMapForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Draws regression function FunctionsN from m_iStartDrawingDays to m_iEndDrawingDays,
        /// either with m_pFun on the canvas or as a DXF polyline. For the selected curve it adds a
        /// red prediction stretch beyond the last regression point. It also draws black vertical
        /// marker lines at the curve's left and right ends.
        /// </summary>
        void DrawingRegressFunctionsCurve(bool ToCanvas,int FunctionsN)
        {
            int n;
            double a,dist,temp=0;
            double x0=0, y0=0;
            double x1=0, y1=0;
            double[] xx=new double[1]{0};
            double[] yy=new double[1]{0};
            int aColor;
            int[] color = new int[1] { 0 };
            bool bAdd = true;

            // n is the line style from the configuration. DXF output is forced to style 0, so
            // dashed style 1 is only ever drawn on the canvas.
            n = SetCurveColorAndType(m_MapParameters.LineMapCfg.ThisCfg.m_iRegressSettlementCurveType,
                m_MapParameters.LineMapCfg.ThisCfg.m_cRegressSettlementCurveColor,FunctionsN,color);
            if(ToCanvas == false) n = 0;
            // The selected curve uses the highlight colour, on screen and in DXF output.
            if (m_iCurrentRegressCurve == FunctionsN)
            {
                m_pFun.m_pen.Color = m_pSysconfig.ThisData.iCurrentRegressColor;
                color[0] = m_pFun.GetDXFColor(m_pSysconfig.ThisData.iCurrentRegressColor );
            }
            // The first sample gives the start pixel; its x, truncated, is kept in aColor for the
            // left marker line drawn at the end.
            FromDaysGetCurveXY(FunctionsN,m_iStartDrawingDays, xx, yy);
            x0 = xx[0]; y0 = yy[0];
            aColor = (int)xx[0];
            if (ToCanvas) m_pFun.MoveTo (xx[0], yy[0]);
            else
            {
                // m_Dxf is a head node whose own data is left unset; the polyline points begin at
                // its Next, and m_DxfN always points at the tail for appending.
                m_Dxf = new TOutLines();
                m_DxfN = m_Dxf;
                m_DxfN.Next = null;
                m_DxfN.Next = new TOutLines();
                m_DxfN = m_DxfN.Next;
                // Screen y grows downward, so y is mirrored against the map height before being
                // stored as a DXF coordinate.
                m_DxfN.ThisData.x = xx[0]; m_DxfN.ThisData.y = m_MapParameters.iHeight - yy[0];
                m_DxfN.Next = null;
            }
            switch (n)
            {
                ///<summary>
                ///画直线
                /// </summary>
                case 0:
                    // The loop runs while a < end + 1, so it can sample past the last regression
                    // day; with start 10, end 12 and step 0.5 it samples 10, 10.5 … 12.5.
                    for (a = m_iStartDrawingDays; a < m_iEndDrawingDays + 1; a += m_fDrawingStep)
                    {
                        FromDaysGetCurveXY(FunctionsN, a, xx, yy);
                        if (ToCanvas) m_pFun.LineTo (m_MapParameters.Canvas, xx[0], yy[0]);
                        else
                        {
                            m_DxfN.Next = new TOutLines();
                            m_DxfN = m_DxfN.Next;
                            m_DxfN.ThisData.x = xx[0]; m_DxfN.ThisData.y = m_MapParameters.iHeight - yy[0]; ;
                            m_DxfN.Next = null;
                        }
                    }
                    if (!ToCanvas) m_DXFR14Form.PolyLineToDxf(m_Dxf, color[0] );
                    break;
                ///<summary>
                ///画曲线
                ///</summary>
                case 1:
                    // Style 1 draws a dashed line: bAdd says whether the pen is down, and (x0, y0)
                    // is the point where the current dash or gap began.
                    bAdd = true;
                    for (a = m_iStartDrawingDays; a < m_iEndDrawingDays + 1; a += m_fDrawingStep)
                    {
                        FromDaysGetCurveXY(FunctionsN, a, xx, yy);
                        // A dash lasts until the curve has moved more than 10 pixels from its
                        // start; a gap lasts until it has moved more than 5.
                        temp=5;
                        if (bAdd)
                        {
                            x1 = xx[0]; y1 = yy[0];
                            temp=10;
                        }
                        // Straight-line pixel distance from the start of the current dash or gap;
                        // crossing the threshold flips between dash and gap and restarts the
                        // measurement here.
                        dist = Math.Sqrt((x0 - xx[0]) * (x0 - xx[0]) + (y0 - yy[0]) * (y0 - yy[0]));
                        if (dist > temp)
                        {
                            ///<summary>
                            ///避免弯曲过大
                            ///</summary>
                            if (bAdd)
                            {
                                bAdd = false;
                            }
                            else
                            {
                                m_pFun.MoveTo (xx[0], yy[0]);
                                bAdd = true;
                            }
                            x0 = xx[0]; y0 = yy[0];
                        }
                        else
                        {
                            // While the pen is down, x1/y1 were just set to the current sample, so
                            // this extends the dash to it.
                            if (bAdd) m_pFun.LineTo(m_MapParameters.Canvas, x1, y1);
                        }
                    }
                    // Closes the dashed line at the final sample.
                    m_pFun.LineTo (m_MapParameters.Canvas, xx[0], yy[0]);
                    break;
            }
            // n is reused as the pixel x of the curve's right end, truncated to int; the right
            // marker line and the prediction test use it.
            n = (int)xx[0];///<summary>记下右端的X坐标</summary>
            ///<summary>
            ///画预测和本次回归段，加粗
            ///</summary>
            if (m_iCurrentRegressCurve==FunctionsN &&	(int)xx[0]<m_MapParameters.iInnerRight-1)
            {
                // The red prediction stretch is drawn only for the selected curve, and only when
                // its right end lies left of the inner right border. On the canvas it starts from
                // the last drawn point; for DXF a new polyline list is begun.
                if (ToCanvas) m_pFun.MoveTo (xx[0], yy[0]);
                else
                {
                    m_Dxf = new TOutLines();
                    m_DxfN = m_Dxf;
                    m_DxfN.Next = null;
                    m_DxfN.Next = new TOutLines();
                    m_DxfN = m_DxfN.Next;
                    m_DxfN.ThisData.x = xx[0]; m_DxfN.ThisData.y = m_MapParameters.iHeight - yy[0];
                    m_DxfN.Next = null;
                }
                // Only the canvas pen turns red; the DXF polyline keeps color[0] from the top of
                // the method.
                m_pFun.m_pen.Color = Color.Red;
                bAdd = true;
                // Samples from the last regression point's day forward by m_fPrefictH days with
                // the same step as the main curve.
                for (a = m_pRegressEndPoint.ThisData.Days; a < m_pRegressEndPoint.ThisData.Days + m_MapParameters.LineMapCfg.ThisCfg.m_fPrefictH; a += m_fDrawingStep)
                {
                    FromDaysGetCurveXY(FunctionsN, a, xx, yy); 
                    if (!ToCanvas)
                    {
                        m_DxfN.Next = new TOutLines();
                        m_DxfN = m_DxfN.Next;
                        m_DxfN.ThisData.x = xx[0]; m_DxfN.ThisData.y = m_MapParameters.iHeight - yy[0];
                        m_DxfN.Next = null;
                    }
                    else
                    {
                        // The prediction uses 10-pixel dashes with 2-pixel gaps, which is denser
                        // than the main curve's 5-pixel gaps.
                        temp=2;
                        if (bAdd)
                        {
                            x1 = xx[0]; y1 = yy[0];
                            temp=10;
                        }
                        dist = Math.Sqrt((x0 - xx[0]) * (x0 - xx[0]) + (y0 - yy[0]) * (y0 - yy[0]));
                        if (dist > temp)
                        {
                            ///<summary>
                            ///避免弯曲过大
                            ///</summary>
                            if (bAdd)
                            {
                                bAdd = false;
                            }
                            else
                            {
                                m_pFun.MoveTo (xx[0], yy[0]);
                                bAdd = true;
                            }
                            x0 = xx[0]; y0 = yy[0];
                        }
                        else
                        {
                            if (bAdd) m_pFun.LineTo(m_MapParameters.Canvas,x1,y1);
                        }
                    }
                }
                if (ToCanvas) m_pFun.LineTo (m_MapParameters.Canvas, xx[0], yy[0]);
                else m_DXFR14Form.PolyLineToDxf(m_Dxf, color[0] );
            }
            // The marker lines are black in both outputs; the DXF colour is recomputed from the
            // pen so both agree.
            m_pFun.m_pen.Color = Color.Black;
            color[0] = m_pFun.GetDXFColor(m_pFun.m_pen.Color);
            // The left marker is drawn only when the start lies more than one pixel inside the
            // inner left border.
            if (aColor > m_MapParameters.iInnerLeft + 1)
            {
                if (ToCanvas)
                {
                    m_pFun.MoveTo(aColor, m_MapParameters.iInnerTop);
                    m_pFun.LineTo(m_MapParameters.Canvas, aColor, m_MapParameters.iInnerBottom);
                }
                else
                {
                    m_pFun.DrawingALineToDxf(m_MapParameters.DXFR14Form, m_MapParameters.iHeight, color[0], aColor,
                        m_MapParameters.iInnerTop, aColor, m_MapParameters.iInnerBottom);
                }
            }
            // The right marker is drawn only when the end lies more than one pixel inside the
            // inner right border.
            if (n < m_MapParameters.iInnerRight - 1)
            {
                if (ToCanvas)
                {
                    m_pFun.MoveTo(n, m_MapParameters.iInnerTop);
                    m_pFun.LineTo(m_MapParameters.Canvas, n, m_MapParameters.iInnerBottom);
                }
                else
                {
                    m_pFun.DrawingALineToDxf(m_MapParameters.DXFR14Form, m_MapParameters.iHeight, color[0], n,
                        m_MapParameters.iInnerTop, n, m_MapParameters.iInnerBottom);
                }
            }
        }

        /// <summary>
        /// Sets the drawing day range, the day step and the speed-curve scale used by the drawing
        /// methods. It reads the regression start and end points, so it relies on a regression
        /// range having been set.
        /// </summary>
        private void GetDrawingRangeAndStep()
        {
            double[] xx=new double[1];
            double[] yy1=new double[1];
            double[] yy2=new double[1];
            ///<summary>
            ///剔除尾部缺少的点
            ///</summary>
            m_iStartDrawingDays = m_MapParameters.iDay0;
            // The start is the later of the map's first day and the first regression point.
            if (m_pRegressStartPoint.ThisData.Days > m_iStartDrawingDays) m_iStartDrawingDays = m_pRegressStartPoint.ThisData.Days;
            // The end is the earlier of the map's last visible day and the last regression point,
            // truncated to whole days.
            m_iEndDrawingDays=(int)(m_MapParameters.iDay0 + m_pCommonMessage.fMaxMapWidth);
            if (m_iEndDrawingDays > m_pRegressEndPoint.ThisData.Days) m_iEndDrawingDays = m_pRegressEndPoint.ThisData.Days;
            
            // One sample per pixel: with fDrawingScaleD = 4 pixels per day the step is 0.25 days.
            // A step below 0.0001 falls back to 0.1.
            m_fDrawingStep = 1.0 / m_MapParameters.fDrawingScaleD;
            if (m_fDrawingStep < 0.0001) m_fDrawingStep = 0.1;
            // An empty range collapses to a single day, so the drawing loops run at least once
            // instead of drawing backwards.
            if (m_iStartDrawingDays > m_iEndDrawingDays) m_iStartDrawingDays = m_iEndDrawingDays;

            // With scale set to fDrawingScaleH and minimum 0, the two calls below map raw speeds,
            // so the offset and division afterwards recover the speed values at both ends.
            m_fSpeedScaleH = m_MapParameters.fDrawingScaleH;
            m_fMinSpeedH = 0;
            if (m_iCurrentRegressCurve >= 0)
            {
                FromDaysGetSpeedCurveXY(m_iCurrentRegressCurve, m_iStartDrawingDays, xx, yy1);
                FromDaysGetSpeedCurveXY(m_iCurrentRegressCurve, m_iEndDrawingDays, xx, yy2);
                yy1[0] = yy1[0] - m_MapParameters.iInnerTop - 2 * m_MapParameters.iNoteFontHeight;
                yy1[0] = yy1[0] / m_fSpeedScaleH;
                yy2[0] = yy2[0] - m_MapParameters.iInnerTop - 2 * m_MapParameters.iNoteFontHeight;
                yy2[0] = yy2[0] / m_fSpeedScaleH;
                // The target height is 80% of the H band in pixels, less two note-font heights.
                xx[0] = 0.8 * (m_MapParameters.iMaxH - m_MapParameters.iMinH) * m_MapParameters.fDrawingScaleH - 2 * m_MapParameters.iNoteFontHeight;
                if (Math.Abs(yy1[0] - yy2[0]) > 0.0001)
                {
                    // Speed at the end day maps to the top of the band and speed at the start day
                    // to its bottom. For example, speeds 3 and 1 with height 200 give scale 100,
                    // so speed 1 lands at top + 2 font heights and speed 3 at 200 pixels lower.
                    // Equal speeds leave the default scale.
                    m_fSpeedScaleH = xx[0] / (yy1[0] - yy2[0]);
                    m_fMinSpeedH = yy2[0];
                }
            }
        }
        /// <summary>
        /// Converts a day to the pixel position of function FunctionsN's speed. Index 19 uses the
        /// combined function. Results go out through the one-element arrays, clamped to the inner
        /// map rectangle.
        /// </summary>
        private void FromDaysGetSpeedCurveXY(int FunctionsN, double fDays, double[] xx, double[] yy)
        {
            double h,d;

            if (FunctionsN == 19) h = GetALLFunctionsSpeedY(fDays);
            else h = GetFunctionsSpeedY(fDays, FunctionsN);
            // Applies the speed-axis scale and minimum from GetDrawingRangeAndStep, offset below
            // the top by two note-font heights.
            h = (h - m_fMinSpeedH) * m_fSpeedScaleH + m_MapParameters.iInnerTop + 2 * m_MapParameters.iNoteFontHeight;
            d = (fDays - m_MapParameters.iDay0) * m_MapParameters.fDrawingScaleD + m_MapParameters.iInnerLeft;
            if (d < m_MapParameters.iInnerLeft) d = m_MapParameters.iInnerLeft;
            if (d > m_MapParameters.iInnerRight) d = m_MapParameters.iInnerRight;
            if (h < m_MapParameters.iInnerTop) h = m_MapParameters.iInnerTop;
            if (h > m_MapParameters.iInnerBottom) h = m_MapParameters.iInnerBottom;
            xx[0] = d;
            yy[0] = h;
        }
        /// <summary>
        /// Returns the slope of fitted function FunctionsN at day x. The day is first mapped to the
        /// function's own scaled x, using m_fRegDays and that function's RegressX0 offset, exactly
        /// as the fitting code does.
        /// </summary>
        private double GetFunctionsSpeedY(double x, int FunctionsN)
        {
            double y=0.0, tt;
            
            x = x * m_fRegDays;
            x = x + RegressX0[FunctionsN];
            switch (FunctionsN)
            {
                /// <summary>
                /// 直线
                /// </summary>
                case 0:
                    // Straight line: the slope is the constant first coefficient.
                    y = m_fFunctionsParamaters[0, 1]; break;
                /// <summary>
                /// 幂函数
                /// </summary>
                case 1:
                    ///<summary>y=A0X^A1</summary>
                    y = m_fFunctionsParamaters[1, 1] * m_fFunctionsParamaters[1, 2] * Math.Pow(x, m_fFunctionsParamaters[1, 2] - 1);
                    break;
                /// <summary>
                /// 幂函数(S)
                /// </summary>
                case 2:
                    ///<summary>y=A0/(1+A1*(x**A2))</summary>
                    tt = 1 + m_fFunctionsParamaters[2, 2] * Math.Pow(x, m_fFunctionsParamaters[2, 3]);
                    // Each quotient case squares its denominator and returns 0 when the square is
                    // tiny, to avoid dividing by nearly zero.
                    tt = tt * tt;
                    if (tt > 0.000001) y = -m_fFunctionsParamaters[2, 1] * m_fFunctionsParamaters[2, 2] * m_fFunctionsParamaters[2, 3] * Math.Pow(x, m_fFunctionsParamaters[2, 3] - 1) / tt;
                    else y = 0;
                    break;
                /// <summary>
                /// 指数函数
                /// </summary>
                case 3:
                    ///<summary>y=A0*Exp(x*A1)</summary>
                    y = m_fFunctionsParamaters[3, 1] * m_fFunctionsParamaters[3, 2] * Math.Exp(x * m_fFunctionsParamaters[3, 2]);
                    break;
                /// <summary>
                /// 指数函数(2)
                /// </summary>
                case 4:
                    ///<summary>y=Exp(A0*(1/x**A1))</summary>
                    y = -m_fFunctionsParamaters[4, 1] * m_fFunctionsParamaters[4, 2] * Math.Exp(m_fFunctionsParamaters[4, 2] / x) / (x * x);
                    // This computes the derivative of coefficient1 * exp(coefficient2 / x).
                    break;
                /// <summary>
                /// 指数函数(S)
                /// </summary>
                case 5:
                    ///<summary>y=A0/(1+A1*Exp(x*A2))</summary>
                    tt = 1 + m_fFunctionsParamaters[5, 2] * Math.Exp(x * m_fFunctionsParamaters[5, 3]);
                    tt = tt * tt;
                    if (tt > 0.000001) y = -m_fFunctionsParamaters[5, 1] * m_fFunctionsParamaters[5, 2] * m_fFunctionsParamaters[5, 3] * Math.Exp(x * m_fFunctionsParamaters[5, 3]) / tt;
                    else y = 0;
                    break;
                /// <summary>
                /// 指数函数(S2)
                /// </summary>
                case 6:
                    ///<summary>y=1/(A0+A1*Exp(-x))</summary>
                    tt = m_fFunctionsParamaters[6, 1] + m_fFunctionsParamaters[6, 2] * Math.Exp(-x);
                    // Derivative of 1/(A0 + A1·e^-x), which is A1·e^-x over the squared
                    // denominator.
                    tt = tt * tt;
                    if (tt > 0.00001) y = m_fFunctionsParamaters[6, 2] * Math.Exp(-x) / tt;
                    else y = 0;
                    break;
                /// <summary>
                /// 对数函数(1)
                /// </summary>
                case 7:
                    ///<summary>y=A0/Lnx + A1</summary>
                    y = Math.Log(x);
                    // Derivative of A0/ln x with the coefficient at index 2; y first holds ln x
                    // and is then reused for the result.
                    y = -m_fFunctionsParamaters[7, 2] / (x * y * y);
                    break;
                /// <summary>
                /// 对数函数(2)
                /// </summary>
                case 8:
                    ///<summary>y=A0*Ln(x)+A1</summary>
                    y = m_fFunctionsParamaters[8, 2] / x;
                    // Derivative of a log term with the coefficient at index 2, which is that
                    // coefficient over x.
                    break;
                /// <summary>
                /// 双曲线函数(1)
                /// </summary>
                case 9:
                    ///<summary>y=x/(A0*x+A1)</summary>
                    tt = m_fFunctionsParamaters[9, 2] + m_fFunctionsParamaters[9, 1] * x;
                    tt = tt * tt;
                    // Derivative of x/(A0·x + A1), with A0 at index 1 and A1 at index 2, is
                    // A1/(A0·x + A1)².
                    if (tt < 0.00001) y = 0; else y = m_fFunctionsParamaters[9, 2] / tt;
                    break;
                /// <summary>
                /// 双曲线函数(2)
                /// </summary>
                case 10:
                    ///<summary>y=A0*x/(x+A1)</summary>
                    tt = m_fFunctionsParamaters[10, 2] + x;
                    tt = tt * tt;
                    if (tt < 0.00001) y = 0;
                    else y = m_fFunctionsParamaters[10, 1] * m_fFunctionsParamaters[10, 2] / tt;
                    break;
                /// <summary>
                /// 最大值函数
                /// </summary>
                case 11:
                    ///<summary>y=A0*Exp(A1*x)*(1+x*A1)</summary>
                    tt = m_fFunctionsParamaters[11, 1] * Math.Exp(m_fFunctionsParamaters[11, 2] * x);
                    // This is the derivative of A0·x·e^(A1·x).
                    y = tt * (1 + x * m_fFunctionsParamaters[11, 2]);
                    break;
                /// <summary>
                /// 指数饱和函数
                /// </summary>
                case 12:
                    ///<summary>y=A0*(1-Exp(x*A1))</summary>
                    y = -m_fFunctionsParamaters[12, 1] * m_fFunctionsParamaters[12, 2] * Math.Exp(x * m_fFunctionsParamaters[12, 2]);
                    // Derivative of A0·(1 − e^(A1·x)).
                    break;
                /// <summary>
                //'多项式回归
                //'多项式(iPolyEcof次)
                /// </summary>
                case 13:
                    ///<summary>y=A0+A1*x+A2*x**2+……+An*x**n</summary>
                    y = 0;
                    // Differentiates the polynomial term by term: coefficient i of m_fPoly
                    // contributes i·a_i·x^(i−1) for i from 1 to m_iPolyEcof.
                    for (int i = 1; i < m_iPolyEcof + 1; i++ )y = y + i * m_fPoly[i] * Math.Pow(x, i - 1);
                    break;
                /// <summary>
                /// 富立叶级数
                /// </summary>
                case 14:
                    break;
            }
            // The fits model RegressY0 minus H, so the slope is negated to give the rate of H
            // itself. Indexes without a formula return 0.
            return -y;
        }
        /// <summary>
        /// Lays out the inner map rectangle from the margins and scales, copies the scales into
        /// m_pCommonMessage, resizes the map and updates the scroll ranges.
        /// </summary>
        private void SetMapForm()
        {
            m_pFun.SetMapParameters(m_pCommonMessage, m_MapParameters);   ///有可能加预测天数

            // When only the loads-line type is shown, the load band, scaled by fDrawingScaleT, is
            // reserved above the settlement area.
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine && m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                m_MapParameters.iMapInnerTop = (int)(m_pCommonMessage.fTopMargin + m_MapParameters.fDrawingScaleT * (m_MapParameters.iMaxT - m_MapParameters.iMinT));
            else
                m_MapParameters.iMapInnerTop = (int)(m_pCommonMessage.fTopMargin);
            // The bottom is the top plus the H band in pixels plus the extra map height.
            m_MapParameters.iMapInnerBottom = (int)(m_MapParameters.iMapInnerTop +
                m_MapParameters.fDrawingScaleH * (m_MapParameters.iMaxH - m_MapParameters.iMinH) + m_pCommonMessage.fMaxMapHeight);
            m_MapParameters.iMapInnerLeft = (int)(m_pCommonMessage.fLeftMargin);
            // The right edge is the left margin plus the map width in days times pixels per day.
            m_MapParameters.iMapInnerRight = (int)(m_MapParameters.iMapInnerLeft + m_MapParameters.fDrawingScaleD * m_pCommonMessage.fMaxMapWidth);
            m_pCommonMessage.fMapScale = m_MapParameters.fDrawingScaleD;
            m_pCommonMessage.fHScale = m_MapParameters.fDrawingScaleH;
            m_pCommonMessage.fTScale = m_MapParameters.fDrawingScaleT;

            // Receives m_pCommonMessage with the scales just copied in, so the map size follows
            // the current scales.
            m_pFun.FromScaleSetSize(m_pCommonMessage);        ///有可能加预测天数

           // Adds 50 pixels of scroll slack beyond the map size.
           this.HorizontalScroll.Maximum = m_pCommonMessage.iMapWidth + 50;
           this.VerticalScroll.Maximum = m_pCommonMessage.iMapHeight + 50 ;
        }
        ///<summary>
        ///函数回归,用一条曲线（函数）对一批已知点进行回归
        ///</summary>
        private void RegressExecute()
        {
            int i,j,k,n;
            // Runs at most once per m_bRegressed reset. It fits every function enabled for indexes
            // 0–18 and lists the accepted fits. Then it picks a current curve or clears the
            // regression state.
            if (m_bRegressed) return; ///<summary>已经回归过，等同重复按键</summary>
            m_bRegressed = true;
            if (!GetRegressRange()) return;
            // Each fit leaves its status in column 0: 100 when accepted (R at least 0.618), 0
            // otherwise.
            for (i = 0; i < 19; i++) ///<summary>计算19种单条函数曲线的系数</summary>
                if (m_MapParameters.LineMapCfg.ThisCfg.m_bRegressFunction[i]) RegressFunctions(i);
            ///<summary>根据标准差m0，决定入用哪条函数曲线。每次从余下的曲线中寻找，直至所有标准差大于等于00</summary>
            n = 0;
            // This is a selection sort: each pass picks the accepted fit with the smallest m0
            // below 1000. The order of m_iRegressDrawingList therefore matches the combo box.
            for (i = 0; i < 19; i++)
            {
                double mm = 1000;
                j = -1;
                for (k = 0; k < 19; k++)
                {
                    if (m_fFunctionsParamaters[k, 0] > 50 && m_fFunctionsParamaters[k, 0] < 200 && m_fFunctionsParamaters[k, 6] < mm)
                    {
                        mm = m_fFunctionsParamaters[k, 6]; j = k;
                    }
                }
                if (j<0)
                {
                    break;
                }
                // Status 500 falls outside the 50–200 window, so this fit is not picked again.
                m_fFunctionsParamaters[j, 0] = 500; ///<summary>已经启用过这条曲线</summary>
                m_iRegressDrawingList[n] = j;
                ++n;
                SetRegressFunctionName(j);
                // The entry reads like "m0=0.53R=0.987F=42.63" followed by the function name that
                // SetRegressFunctionName just set.
                string s = "m0=" + m_fFunctionsParamaters[j, 6].ToString("F2") ;
                s = s + "R=" + m_fFunctionsParamaters[j, 12].ToString("F3");
                s = s + "F=" + m_fFunctionsParamaters[j, 13].ToString("F2");
                s = s + m_cComboboxText;
                comboBox1.Items.Add(s);
            }
            if (comboBox1.Items.Count > 0)
            {
                comboBox1.Visible = true;
                comboBox1.SelectedIndex = 0;
                m_MapParameters.bHaveRegressed = true;
                // The best fit by m0 becomes the curve drawn highlighted.
                m_iCurrentRegressCurve = m_iRegressDrawingList[0];
                ///<summary>计算综合曲线</summary>
                m_MapParameters.LineMapCfg.ThisCfg.m_bRegressFunction[19] = true;
                // The combined function is fitted only after at least one single fit succeeded,
                // and it is stored at list slot 19 rather than after the last used slot.
                RegressFunctions(19);
                m_iRegressDrawingList[19] = 19;
                comboBox1.Items.Add("综合函数");
            }
            else //没有找到合适的曲线
            {
                // -100 matches no function index, so no curve is highlighted and the speed scaling
                // in GetDrawingRangeAndStep is skipped.
                comboBox1.Visible = false;
                m_iCurrentRegressCurve = -100;
                m_MapParameters.bHaveRegressed = false;
                m_MapParameters.LineMapCfg.ThisCfg.m_bRegressFunction[19] = false;
            }
        }
        /// <summary>
        /// Puts the display name for a function index into m_cComboboxText. Indexes 13 and 14
        /// include m_iPolyEcof right-aligned to two characters; other unlisted indexes leave the
        /// previous text unchanged.
        /// </summary>
        private void SetRegressFunctionName(int Functions)
        {
            switch (Functions)
            {
                case 0:
                    m_cComboboxText = "直线";
                    break;
                case 1:
                    m_cComboboxText = "幂函数";
                    break;
                case 2:
                    m_cComboboxText = "幂函数(S)";
                    break;
                case 3:
                    m_cComboboxText = "指数函数(1)";
                    break;
                case 4:
                    m_cComboboxText = "指数函数(2)";
                    break;
                case 5:
                    m_cComboboxText = "指数函数(S1)";
                    break;
                case 6:
                    m_cComboboxText = "指数函数(S2)";
                    break;
                case 7:
                    m_cComboboxText = "对数函数(1)";
                    break;
                case 8:
                    m_cComboboxText = "对数函数(2)";
                    break;
                case 9:
                    m_cComboboxText = "双曲线函数(1)";
                    break;
                case 10:
                    m_cComboboxText = "双曲线函数(2)";
                    break;
                case 11:
                    m_cComboboxText = "最大值函数";
                    break;
                case 12:
                    m_cComboboxText = "指数饱和函数";
                    break;
                case 13:
                    m_cComboboxText = "多项式(" + m_iPolyEcof.ToString().PadLeft(2) + "次)";
                    break;
                case 14:
                    m_cComboboxText = "富立叶级数(" + m_iPolyEcof.ToString().PadLeft(2) + "次)";
                    break;
                case 19:
                    m_cComboboxText = "综合函数";
                    break;
            }
        }

        /// <summary>
        /// Dispatches to the fitting routine for function i. Indexes 15–18 and any other values do
        /// nothing.
        /// </summary>
        private void RegressFunctions(int i)
        {
            switch (i)
            {
                case 0:
                    RegressFunctions0(i);
                    break;
                case 1:
                    RegressFunctions1(i);
                    break;
                case 2:
                    RegressFunctions2(i);
                    break;
                case 3:
                    RegressFunctions3(i);
                    break;
                case 4:
                    RegressFunctions4(i);
                    break;
                case 5:
                    RegressFunctions5(i);
                    break;
                case 6:
                    RegressFunctions6(i);
                    break;
                case 7:
                    RegressFunctions7(i);
                    break;
                case 8:
                    RegressFunctions8(i);
                    break;
                case 9:
                    RegressFunctions9(i);
                    break;
                case 10:
                    RegressFunctions10(i);
                    break;
                case 11:
                    RegressFunctions11(i);
                    break;
                case 12:
                    RegressFunctions12(i);
                    break;
                case 13:
                    RegressFunctions13(i);
                    break;
                case 14:
                    RegressFunctions14(i);
                    break;
                case 19:
                    RegressFunctions19(i);
                    break;
            }
        }

        //'*********************************************************************************************
        //'直线回归
        //'y=A0*x+A1
        //'t:时间 H: 沉降量-底板高程
        //'*********************************************************************************************
        private void RegressFunctions0(int FunctionsN)
        {
            // Fits H' = A0·t + A1, where H' = RegressY0 − H and t = Days·m_fRegDays + RegressX0,
            // over the points from m_pRegressStartPoint to m_pRegressEndPoint. The result, m0, R
            // and F are written into this function's row.
            int i, j, k;
            double t0, H, d;
            double[] aa = new double[2];    ///<summary> 回归系数</summary>
            double[] Ab = new double[3];

            // Status is cleared first, so any early return leaves the fit rejected.
            m_fFunctionsParamaters[FunctionsN, 0] = 0;
            if (m_iRegressPointsNo < 2) return;
            double Lt = 0; ///<summary>时间Lt,沉降量LH</summary>
            double LH = 0;
            double Ltt = 0;
            double LtH = 0;
            double aax, aay;
            TSettlementPointData pData;

            pData = m_pRegressStartPoint;
            while (pData != m_pRegressEndPoint.Next) ///<summary>本身m_pRegressEndPoint->Next为nil</summary>
            {
                t0 = pData.ThisData.Days*m_fRegDays + RegressX0[FunctionsN];
                H = RegressY0[FunctionsN] - pData.ThisData.H;///<summary>绘图时可否注意到：为了绘图效果，画的是“负”沉降量</summary>
                Lt = Lt + t0; LH = LH + H;
                Ltt = Ltt + t0 * t0; LtH = LtH + t0 * H;
                pData=pData.Next;
            }
            // This is the least-squares determinant N·Σt² − (Σt)²; it is zero when all t are
            // equal, and then no line can be fitted.
            H = m_iRegressPointsNo * Ltt - Lt * Lt;
            if (Math.Abs(H) < 0.000001) return;
            ///<summary>最小二乘求得的初值</summary>
            t0 = (Ltt * LH - Lt * LtH) / H;
            // Closed-form slope (N·ΣtH − Σt·ΣH)/det, and the intercept above it is (Σt²·ΣH −
            // Σt·ΣtH)/det.
            H = (m_iRegressPointsNo * LtH - Lt * LH) / H;
            aa[0] = H; aa[1] = t0;
            // Up to 4 refinement passes. Each builds 1-based normal equations in m_fNormalA, with
            // the design row [t, 1] in columns 1–2 and residual products in column 3, and adds the
            // solved corrections.
            for (i = 0; i < 4; i++)
            {
                for (j = 0; j < 5; j++)
                    for (k = 0; k < 5; k++) m_fNormalA[j, k] = 0.0;
                pData = m_pRegressStartPoint;
                while (pData != m_pRegressEndPoint.Next)
                {
                    t0 = pData.ThisData.Days*m_fRegDays + RegressX0[FunctionsN];
                    H = RegressY0[FunctionsN] - pData.ThisData.H;
                    Ab[1] = t0; Ab[2] = 1;
                    d = H - (aa[0] * t0 + aa[1]);
                    for (j = 1; j < 3; j++)
                    {
                        m_fNormalA[j, 3] = m_fNormalA[j, 3] + Ab[j] * d;
                        for (k = 1; k < 3; k++) m_fNormalA[j, k] = m_fNormalA[j, k] + Ab[j] * Ab[k];
                    }
                    pData = pData.Next;
                }
                // JFC solves in place, leaving corrections in column 3; a true result aborts with
                // status 0.
                if (JFC(m_fNormalA, 2))    ///<summary>解方程组</summary>
                    return;
                aa[0] = aa[0] + m_fNormalA[1, 3];
                aa[1] = aa[1] + m_fNormalA[2, 3];
                // Stops once both corrections are below 1e-5, which for a straight line is
                // normally right after the first pass.
                if (Math.Abs(m_fNormalA[1, 3]) < 0.00001 && Math.Abs(m_fNormalA[2, 3]) < 0.00001) break;
            }
            m_fFunctionsParamaters[FunctionsN, 1] = aa[0];
            m_fFunctionsParamaters[FunctionsN, 2] = aa[1];
            // m_fMeanY is used below as the mean for the total sum of squares aay.
            CalculatMeanY(FunctionsN);
            aax = 0; aay = 0;
            pData = m_pRegressStartPoint;
            while (pData != m_pRegressEndPoint.Next)
            {
                t0 = pData.ThisData.Days*m_fRegDays + RegressX0[FunctionsN];
                H = RegressY0[FunctionsN] - pData.ThisData.H;
                d = H - (aa[0] * t0 + aa[1]);
                aax = aax + d * d;
                aay = aay + (H - m_fMeanY[FunctionsN]) * (H - m_fMeanY[FunctionsN]);
                pData = pData.Next;
            }
            if (m_iRegressPointsNo - 2 > 0)
            {
                // m0 is the residual standard deviation with N − 2 degrees of freedom. With
                // exactly 2 points it is set to 99.99.
                d = Math.Sqrt(aax / (m_iRegressPointsNo - 2));
                m_fFunctionsParamaters[FunctionsN, 6] = d; ///<summary>标准离差m0</summary>
                // The coefficient errors scale m0 by the square root of the diagonal entries JFC
                // left in m_fNormalA.
                m_fFunctionsParamaters[FunctionsN, 7] = d * Math.Sqrt(Math.Abs(m_fNormalA[1, 1]));
                m_fFunctionsParamaters[FunctionsN, 8] = d * Math.Sqrt(Math.Abs(m_fNormalA[2, 2]));
            }
            else
            {
                m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
            }
            // R = √(1 − SSres/SStot). It is 1 for a near-perfect fit, and 0 when the data have no
            // spread or the fit is worse than the mean.
            if (aax < 0.00001) m_fFunctionsParamaters[FunctionsN, 12] = 1;
            else
                if (aay < 0.00001) m_fFunctionsParamaters[FunctionsN, 12] = 0;
                else
                {
                    d = 1 - aax / aay;
                    if (d > 0) m_fFunctionsParamaters[FunctionsN, 12] = Math.Sqrt(1 - aax / aay);
                    else m_fFunctionsParamaters[FunctionsN, 12] = 0;
                }
            // Fits with R below 0.618 keep status 0 and get no F value.
            if (m_fFunctionsParamaters[FunctionsN, 12] < 0.618) return;///<summary>0.618</summary>
            // F = R²·(N − 2)/(1 − R²); for R = 0.9 and N = 12 this gives 0.81·10/0.19 ≈ 42.63.
            aax = m_fFunctionsParamaters[FunctionsN, 12] * m_fFunctionsParamaters[FunctionsN, 12];
            if (Math.Abs(1 - aax) > 0.00001)
                m_fFunctionsParamaters[FunctionsN, 13] = aax * (m_iRegressPointsNo - 2) / (1 - aax);
            else m_fFunctionsParamaters[FunctionsN, 13] = 0;
            // Status 100 marks the fit as a candidate for RegressExecute's list.
            m_fFunctionsParamaters[FunctionsN, 0] = 100;
        }
        /// <summary>
        /// Fits the power model H = Y0 − A0·(Days·m_fRegDays + X0)^A1 with four unknowns: A0, A1,
        /// Y0 and X0. It starts from a log-log line and refines by iterative least squares. It
        /// overwrites this function's RegressY0 and RegressX0 with the fitted offsets.
        /// </summary>
        private void RegressFunctions1(int FunctionsN)
        {
            int i, j, k;
            double t0, H, tt, d;
            double[] aa = new double[4];//回归系数
            double[] Ab = new double[5];

            m_fFunctionsParamaters[FunctionsN, 0] = 0;
            // Four unknowns need at least four points.
            if (m_iRegressPointsNo < 4) return;
            double Lt = 0; double LH = 0;
            double Ltt = 0; double LtH = 0;
            double aax, aay;
            TSettlementPointData pData;

            pData = m_pPointData.Next;
            pData = m_pRegressStartPoint;
            while (pData != m_pRegressEndPoint.Next)
            {
                // Taking logs of both sides turns the power law into a straight line, so the same
                // closed-form line fit gives first guesses: ln A0 as the intercept and A1 as the
                // slope.
                t0 = System.Math.Log(pData.ThisData.Days * m_fRegDays + RegressX0[FunctionsN]);
                H = System.Math.Log(RegressY0[FunctionsN] - pData.ThisData.H);
                Lt = Lt + t0; LH = LH + H;
                Ltt = Ltt + t0 * t0; LtH = LtH + t0 * H;
                pData = pData.Next;
            }
            tt = m_iRegressPointsNo * Ltt - Lt * Lt;
            if (System.Math.Abs(tt) < 0.000001) return;
            t0 = (Ltt * LH - Lt * LtH) / tt;
            H = (m_iRegressPointsNo * LtH - Lt * LH) / tt;
            aa[0] = System.Math.Exp(t0);
            aa[1] = H;
            aa[2] = RegressY0[FunctionsN];
            aa[3] = RegressX0[FunctionsN];

            // Up to 1501 Gauss–Newton passes over the four unknowns, with corrections returned in
            // column 5 of m_fNormalA.
            for (i = 0; i < 1501; i++)//迭代然后求解
            {
                for (j = 0; j < 7; j++)
                    for (k = 0; k < 7; k++) m_fNormalA[j, k] = 0.0;
                pData = m_pRegressStartPoint;
                while (pData != m_pRegressEndPoint.Next)
                {
                    t0 = pData.ThisData.Days*m_fRegDays + aa[3];
                    // A non-positive shifted time would make the power and the log undefined, and
                    // an exponent beyond ±100 is treated as divergence; either ends the fit with
                    // status 0.
                    if (t0 < 0.000001) return;
                    if (System.Math.Abs(aa[1]) > 100) return;

                    try
                    {
                        tt = System.Math.Pow(t0, aa[1]);
                        H = System.Math.Log(t0);
                        // Partial derivatives of the model Y0 − A0·t^A1 with respect to A0, A1, Y0
                        // and X0, in that order.
                        Ab[1] = -tt;
                        Ab[2] = -aa[0] * tt * H;
                        Ab[3] = 1;
                        Ab[4] = -aa[0] * aa[1] * System.Math.Pow(t0, aa[1] - 1);
                        // tt is reused as the residual: observed H minus the model value.
                        tt = pData.ThisData.H - (aa[2] - aa[0] * tt);
                        for (j = 1; j < 5; j++)
                        {
                            m_fNormalA[j, 5] = m_fNormalA[j, 5] + Ab[j] * tt;
                            for (k = 1; k < 5; k++) m_fNormalA[j, k] = m_fNormalA[j, k] + Ab[j] * Ab[k];
                        }
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    pData = pData.Next;
                }
                // Small values added to the diagonal keep the system solvable when columns are
                // nearly dependent; the value grows from 1e-6 for A0 to 0.01 for X0.
                m_fNormalA[1, 1] = m_fNormalA[1, 1] + 0.000001;
                m_fNormalA[2, 2] = m_fNormalA[2, 2] + 0.00001;
                m_fNormalA[3, 3] = m_fNormalA[3, 3] + 0.001;
                m_fNormalA[4, 4] = m_fNormalA[4, 4] + 0.01;
                if (JFC(m_fNormalA, 4)) return;

                aa[0] = aa[0] + m_fNormalA[1, 5];
                aa[1] = aa[1] + m_fNormalA[2, 5];
                aa[2] = aa[2] + m_fNormalA[3, 5];
                aa[3] = aa[3] + m_fNormalA[4, 5];

                // Convergence uses a separate tolerance per unknown: 5 for A0, 0.001 for A1, and 1
                // each for Y0 and X0.
                if (Math.Abs(m_fNormalA[1, 5]) < 5 && Math.Abs(m_fNormalA[2, 5]) < 0.001 && Math.Abs(m_fNormalA[3, 5]) < 1 && Math.Abs(m_fNormalA[4, 5]) < 1) break;
            }
            // If no pass met the tolerances, i ends at 1501 and the fit is rejected with status 0.
            if (i > 1500) return;
            m_fFunctionsParamaters[FunctionsN, 1] = aa[0];
            m_fFunctionsParamaters[FunctionsN, 2] = aa[1];
            // The fitted offsets replace this function's RegressY0 and RegressX0.
            // GetFunctionsSpeedY and the statistics below then measure t and H' from them.
            RegressY0[FunctionsN] = aa[2];
            RegressX0[FunctionsN] = aa[3];
            CalculatMeanY(FunctionsN);
            aax = 0; aay = 0;
            pData = m_pRegressStartPoint;
            while (pData != m_pRegressEndPoint.Next)
            {
                t0 = pData.ThisData.Days*m_fRegDays + RegressX0[FunctionsN];
                H = RegressY0[FunctionsN] - pData.ThisData.H;
                tt = Math.Pow(t0, aa[1]);
                d = H - aa[0] * tt;
                aax = aax + d * d;
                aay = aay + (H - m_fMeanY[FunctionsN]) * (H - m_fMeanY[FunctionsN]);
                pData = pData.Next;
            }
            // Four estimated unknowns leave N − 4 degrees of freedom for m0; with exactly 4 points
            // the 99.99 values are used.
            if (m_iRegressPointsNo - 4 > 0)
            {
                d = Math.Sqrt(aax / (m_iRegressPointsNo - 4));
                m_fFunctionsParamaters[FunctionsN, 6] = d; ///<summary>标准离差m0</summary>
                m_fFunctionsParamaters[FunctionsN, 7] = d * Math.Sqrt(Math.Abs(m_fNormalA[1, 1]));
                m_fFunctionsParamaters[FunctionsN, 8] = d * Math.Sqrt(Math.Abs(m_fNormalA[2, 2]));
            }
            else
            {
                m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
            }
            if (aax < 0.00001) m_fFunctionsParamaters[FunctionsN, 12] = 1;
            else
                if (aay < 0.00001) m_fFunctionsParamaters[FunctionsN, 12] = 0;
                else
                {
                    d = 1 - aax / aay;
                    if (d > 0) m_fFunctionsParamaters[FunctionsN, 12] = System.Math.Sqrt(1 - aax / aay);
                    else m_fFunctionsParamaters[FunctionsN, 12] = 0;
                }
            // As in the straight-line fit, R below 0.618 leaves status 0.
            if (m_fFunctionsParamaters[FunctionsN, 12] < 0.618) return;
            m_fFunctionsParamaters[FunctionsN, 0] = 100;
            // F uses N − 4 degrees of freedom: F = R²·(N − 4)/(1 − R²), and it is 0 when R² is
            // within 1e-5 of 1.
            aax = m_fFunctionsParamaters[FunctionsN, 12] * m_fFunctionsParamaters[FunctionsN, 12];
            if (Math.Abs(1 - aax) > 0.00001)////回归相关系数的平方，及密切度
                m_fFunctionsParamaters[FunctionsN, 13] = aax * (m_iRegressPointsNo - 4) / (1 - aax); ///复相关指数-及相关程度
            else m_fFunctionsParamaters[FunctionsN, 13] = 0;
        }
    }
}
