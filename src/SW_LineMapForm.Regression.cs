/*
 * Fits settlement-versus-time models to the points between m_pRegressStartPoint and
 * m_pRegressEndPoint and draws the chosen curves on the canvas or into a DXF polyline.
 * RegressExecute runs once per form: it fits each enabled function through RegressFunctions, ranks
 * the accepted fits by residual standard error, fills the combo box and then fits the combined
 * function 19. Each fit writes one row of m_fFunctionsParamaters: column 0 is a status (100
 * accepted, 500 already listed), then the coefficients, column 6 the residual standard error,
 * column 12 the correlation and column 13 the F value. GetDrawingRangeAndStep must run before any
 * drawing, because it sets the day range, the step and the speed-axis scale that the curve and
 * speed mapping read.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Settlement10x
{
    public partial class SW_LineMapForm : Form
    {
        /*绘制回归曲线程度
         * ToCanvas == true:直接画到画布m_MapParameters.Canvas上
         * ToCanvas == false:画到DXF图形输出Dxf上
         * FunctionsN：函数序号
         */
        private void DrawingRegressFunctionsCurve(bool ToCanvas, int FunctionsN)
        {

            // d and e hold the anchor point that the dash logic measures distances from; it starts
            // at the first curve point.
            double d, e, d1;
            double x1 = 0, y1 = 0;
            double[] t = new double[1];
            double[] u = new double[1];
            int[] iColor = { 0 };
            int k;
            int n;
            int iX;
            bool FirstPoint;
            double f1;
            // k判断回归到的点之间是否要曲线相连
            // t绘图点x坐标数组（像素坐标）
            // u绘图点y坐标数组

            k = SetCurveColorAndType(m_MapParameters.LineMapCfg.ThisCfg.m_iRegressSettlementCurveType,
                        m_MapParameters.LineMapCfg.ThisCfg.m_cRegressSettlementCurveColor,
                        FunctionsN, iColor);

            // DXF output always takes the continuous path in case 0, because the dash logic in
            // case 1 only issues canvas MoveTo and LineTo calls.
            if (ToCanvas == false) k = 0;

            // Only the selected curve gets the configured current-regression color on the canvas
            // pen; for the other curves the else branch replaces the DXF color index that
            // SetCurveColorAndType wrote.
            if (m_iCurrentRegressCurve == FunctionsN) m_pFun.m_pen.Color = m_pSysconfig.ThisData.iCurrentRegressColor;
            else iColor[0] = m_pFun.GetDXFColor(m_pSysconfig.ThisData.iCurrentRegressColor);

            // n keeps the pixel x of the first point, so a vertical marker can be drawn there
            // after the curve.
            FromDaysGetCurveXY(FunctionsN, m_iStartDrawingDays, t, u);
            d = t[0];
            e = u[0];
            n = (int)t[0];

            if (ToCanvas) m_pFun.MoveTo(t[0], u[0]);
            else
            {
                // The DXF list starts with an empty head node in m_Dxf, and m_DxfN is the tail
                // cursor. Each y is mirrored against iHeight, so the downward pixel axis becomes
                // an upward drawing axis.
                m_Dxf = new TOutLines();
                m_DxfN = m_Dxf;
                m_DxfN.Next = null;
                m_DxfN.Next = new TOutLines();
                m_DxfN = m_DxfN.Next;
                m_DxfN.ThisData.x = t[0];
                m_DxfN.ThisData.y = m_MapParameters.iHeight - u[0];
                m_DxfN.Next = null;
            }
            switch (k)
            {
                case 0:
                    // The upper bound is end + 1, so the last sample can pass the end day: start
                    // 10, end 12, step 0.5 samples 10, 10.5, … 12.5.
                    for (f1 = m_iStartDrawingDays; f1 < m_iEndDrawingDays + 1; f1 += m_fDrawingStep)
                    {
                        FromDaysGetCurveXY(FunctionsN, f1, t, u);
                        if (ToCanvas) m_pFun.LineTo(m_MapParameters.Canvas, t[0], u[0]);
                        else
                        {
                            m_DxfN.Next = new TOutLines();
                            m_DxfN = m_DxfN.Next;
                            m_DxfN.ThisData.x = t[0];
                            m_DxfN.ThisData.y = m_MapParameters.iHeight - u[0];
                            m_DxfN.Next = null;
                        }
                    }
                    // The whole vertex list goes out as one polyline once every sample has been
                    // appended.
                    if (!ToCanvas) m_DXFR14Form.PolyLineToDxf(m_Dxf, iColor[0]);

                    break;
                case 1:

                    // Draws a dashed line. With points 1 px apart and the anchor at 0, points 1–10
                    // are joined by LineTo. Point 11 is more than 10 px away, so it ends the dash
                    // and becomes the anchor. Points 12–16 lie within 5 px and draw nothing. Point
                    // 17 triggers MoveTo and starts the next dash, which gives about a 10 px dash
                    // and a 6 px gap.
                    FirstPoint = true;
                    for (f1 = m_iStartDrawingDays; f1 < m_iEndDrawingDays + 1; f1 += m_fDrawingStep)
                    {
                        FromDaysGetCurveXY(FunctionsN, f1, t, u);
                        //断线判别
                        iX = 5;
                        if (FirstPoint)
                        {
                            x1 = t[0];
                            y1 = u[0];
                            iX = 10;
                        }
                        d1 = Math.Sqrt((d - t[0]) * (d - t[0]) + (e - u[0]) * (e - u[0]));//前后两点之间距离
                        if (d1 > iX)
                        {
                            if (FirstPoint) FirstPoint = false;
                            else
                            {
                                m_pFun.MoveTo(t[0], u[0]);
                                FirstPoint = true;
                            }
                            d = t[0];
                            e = u[0];
                        }
                        else
                        {
                            // While a dash is open, x1 and y1 are the current point that was
                            // copied above, so this LineTo draws up to it.
                            if (FirstPoint) m_pFun.LineTo(m_MapParameters.Canvas, x1, y1);
                        }
                    }
                    // Connects to the last sample even when the loop ended inside a gap, so the
                    // curve always reaches its end point.
                    m_pFun.LineTo(m_MapParameters.Canvas, t[0], u[0]);




                    break;
            }
            #region 绘制预测曲线到规定点
            // n1 is the pixel x where the regression curve ended, before the prediction loop
            // overwrites t; the end marker is drawn there.
            int n1 = (int)t[0];
            // The prediction segment is drawn only for the selected curve, and only when the curve
            // stopped short of the right inner edge. It runs in red from the end point's day for
            // m_fPrefictH days.
            if ((m_iCurrentRegressCurve == FunctionsN) && ((int)t[0] < m_MapParameters.iInnerRight - 1))
            {
                if (ToCanvas) m_pFun.MoveTo(t[0], u[0]);
                else
                {
                    // A new DXF list is started, so the prediction becomes a separate polyline
                    // from the curve already written.
                    m_Dxf = new TOutLines();
                    m_DxfN = m_Dxf;
                    m_DxfN.Next = null;
                    m_DxfN.Next = new TOutLines();
                    m_DxfN = m_DxfN.Next;
                    m_DxfN.ThisData.x = t[0];
                    m_DxfN.ThisData.y = m_MapParameters.iHeight - u[0];
                    m_DxfN.Next = null;
                }

                m_pFun.m_pen.Color = Color.Red;
                FirstPoint = true;
                for (f1 = m_pRegressEndPoint.ThisData.Days; f1 < m_pRegressEndPoint.ThisData.Days +
                    m_MapParameters.LineMapCfg.ThisCfg.m_fPrefictH; f1 += m_fDrawingStep)
                {
                    FromDaysGetCurveXY(FunctionsN, f1, t, u);
                    if (!ToCanvas)
                    {
                        m_DxfN.Next = new TOutLines();
                        m_DxfN = m_DxfN.Next;
                        m_DxfN.ThisData.x = t[0];
                        m_DxfN.ThisData.y = m_MapParameters.iHeight - u[0];
                        m_DxfN.Next = null;
                    }
                    else //断线判别
                    {

                        // Same dash logic as above, but with a 2 px gap threshold: about 10 px
                        // dashes and 3 px gaps. The anchor d, e carries over from the main loop.
                        iX = 2;
                        if (FirstPoint)
                        {
                            x1 = t[0];
                            y1 = u[0];
                            iX = 10;

                        }
                        d1 = Math.Sqrt((d - t[0]) * (d - t[0]) + (e - u[0]) * (e - u[0]));//前后两点之间距离
                        if (d1 > iX)
                        {
                            if (FirstPoint) FirstPoint = false;
                            else
                            {
                                m_pFun.MoveTo(t[0], u[0]);
                                FirstPoint = true;
                            }
                            d = t[0];
                            e = u[0];
                        }
                        else
                        {
                            if (FirstPoint) m_pFun.LineTo(m_MapParameters.Canvas, x1, y1);
                        }
                    }
                }
                if (ToCanvas) m_pFun.LineTo(m_MapParameters.Canvas, t[0], u[0]);
                else m_DXFR14Form.PolyLineToDxf(m_Dxf, iColor[0]);

            }
            // The vertical start and end markers use a black pen and its DXF color index.
            m_pFun.m_pen.Color = System.Drawing.Color.Black;
            iColor[0] = m_pFun.GetDXFColor(m_pFun.m_pen.Color);
            // The marker is skipped when the curve starts at or next to the left inner edge, where
            // it would cover the frame.
            if (n > m_MapParameters.iInnerLeft + 1)
            {
                if (ToCanvas)
                {
                    m_pFun.MoveTo(n, m_MapParameters.iInnerTop);
                    m_pFun.LineTo(m_MapParameters.Canvas, n, m_MapParameters.iInnerBottom);
                }
                else m_pFun.DrawingALineToDxf(m_MapParameters.DXFR14Form, m_MapParameters.iHeight, iColor[0], n,
                        m_MapParameters.iInnerTop, n, m_MapParameters.iInnerBottom);
            }

            if (n1 < m_MapParameters.iInnerRight - 1)
            {
                if (ToCanvas)
                {
                    m_pFun.MoveTo(n1, m_MapParameters.iInnerTop);
                    m_pFun.LineTo(m_MapParameters.Canvas, n1, m_MapParameters.iInnerBottom);
                }
                else m_pFun.DrawingALineToDxf(m_MapParameters.DXFR14Form, m_MapParameters.iHeight, iColor[0], n1,
                         m_MapParameters.iInnerTop, n1, m_MapParameters.iInnerBottom);
            }
            #endregion
        }
        /// <summary>
        /// 取得绘制回归曲线的日期范围和步长
        /// </summary>
        private void GetDrawingRangeAndStep()
        {

            double[] xT = new double[1];
            double[] mH = new double[1];
            double[] mH1 = new double[1];

            // The start day is the later of the map's first day and the regression start point.
            m_iStartDrawingDays = m_MapParameters.iDay0;
            if (m_pRegressStartPoint.ThisData.Days > m_iStartDrawingDays) m_iStartDrawingDays = m_pRegressStartPoint.ThisData.Days;

            // The end day is the earlier of the map's last visible day (iDay0 + fMaxMapWidth) and
            // the regression end point.
            m_iEndDrawingDays = (int)(m_MapParameters.iDay0 + m_pCommonMessage.fMaxMapWidth);
            if (m_iEndDrawingDays > m_pRegressEndPoint.ThisData.Days) m_iEndDrawingDays = m_pRegressEndPoint.ThisData.Days;

            //曲线分辨精度取为图形分辨精度
            m_fDrawingStep = 1.0 / m_MapParameters.fDrawingScaleD;
            // Above 10000 px/day the step falls back to 0.1 day.
            if (m_fDrawingStep < 0.0001) m_fDrawingStep = 0.1;
            // If the range is inverted, it collapses to the single end day.
            if (m_iStartDrawingDays > m_iEndDrawingDays) m_iStartDrawingDays = m_iEndDrawingDays;

            #region 先计算曲线的天数上影响图形的范围，按范围取值
            // The speed axis is reset to an identity scale with zero offset, so the two calls
            // below return raw speeds in pixel form.
            m_fSpeedScaleH = m_MapParameters.fDrawingScaleH;
            m_fMinSpeedH = 0;
            if (m_iCurrentRegressCurve >= 0)
            {
                FromDaysGetSpeedCurveXY(m_iCurrentRegressCurve, m_iStartDrawingDays, xT, mH);
                FromDaysGetSpeedCurveXY(m_iCurrentRegressCurve, m_iEndDrawingDays, xT, mH1);
                // These steps undo the pixel mapping, leaving the speeds at the start and end
                // days. The values may already be clamped to the inner rectangle.
                mH[0] -= m_MapParameters.iInnerTop + 2 * m_MapParameters.iNoteFontHeight;
                mH[0] = mH[0] / m_fSpeedScaleH;
                mH1[0] -= m_MapParameters.iInnerTop + 2 * m_MapParameters.iNoteFontHeight;
                mH1[0] = mH1[0] / m_fSpeedScaleH;

                // The speed curve is given 80% of the height band, minus two note-font lines of
                // pixels.
                xT[0] = 0.8 * (m_MapParameters.iMaxH - m_MapParameters.iMinH) * m_MapParameters.fDrawingScaleH - 2 * m_MapParameters.iNoteFontHeight;

                // The new scale maps the end-day speed to the top offset and the start-day speed
                // to the top offset plus xT. With equal speeds it keeps the identity scale and
                // avoids a division by zero.
                if (Math.Abs(mH[0] - mH1[0]) > 0.0001)
                {
                    m_fSpeedScaleH = xT[0] / (mH[0] - mH1[0]);
                    m_fMinSpeedH = mH1[0];
                }
            }
            #endregion

        }

        /// <summary>
        /// 按设定的x坐标（天数）求出m_iCurrentRegressCurve号函数曲线坐标
        /// </summary>
        /// <param name="FunctionsN">m_iCurrentRegressCurve号函数曲线坐标</param>
        /// <param name="fDays">Time</param>
        /// <param name="xx">out put x axis point</param>
        /// <param name="yy">out put y axis point</param>
        private void FromDaysGetSpeedCurveXY(int FunctionsN, double fDays, double[] xx, double[] yy)
        {

            double u, t;

            // Code 19 is the combined function, which has its own evaluator.
            if (FunctionsN == 19) t = GetALLFunctionsSpeedY(fDays);
            else t = GetFunctionsSpeedY(fDays, FunctionsN);						//根据天数求出函数值（速度）

            // Maps the speed to pixel y: (speed − m_fMinSpeedH) × scale, below a top offset of
            // iInnerTop plus two font heights.
            t = (t - m_fMinSpeedH) * m_fSpeedScaleH + m_MapParameters.iInnerTop + 2 * m_MapParameters.iNoteFontHeight;
            // Maps the day to pixel x: iDay0 0, scale 2 and iInnerLeft 50 give day 30 → x 110.
            u = (fDays - m_MapParameters.iDay0) * m_MapParameters.fDrawingScaleD + m_MapParameters.iInnerLeft;

            // Both coordinates are clamped to the inner rectangle, so values outside the plot are
            // drawn on its border.
            if (u < m_MapParameters.iInnerLeft) u = m_MapParameters.iInnerLeft;
            if (u > m_MapParameters.iInnerRight) u = m_MapParameters.iInnerRight;
            if (t < m_MapParameters.iInnerTop) t = m_MapParameters.iInnerTop;
            if (t > m_MapParameters.iInnerBottom) t = m_MapParameters.iInnerBottom;

            // xx receives the x coordinate held in u, and yy the y held in t.
            xx[0] = u;
            yy[0] = t;
        }

        /// <summary>
        /// 通过转换天数值(从绘图起点到x（绘图步长）)，求函数F(x)导函数的Y值
        /// </summary>
        /// <param name="x">从绘图起点到x（绘图步长），这要形成一个函数系数矩阵</param>
        /// <param name="FunctionsN">所取的函数导函数编号</param>
        /// <returns>返回导函数Y值</returns>
        private double GetFunctionsSpeedY(double x, int FunctionsN)
        {
            double fSpeed = 0;
            // The day is converted to the same shifted x that the fit used (days × m_fRegDays +
            // RegressX0), so the derivative is taken with respect to that x.
            x *= m_fRegDays;
            x += RegressX0[FunctionsN];
            double b;

            // Each case is the analytic derivative of the model that function FunctionsN fits, for
            // example 0 → the slope, 1 → a·b·x^(b−1) for a·x^b, and 3 → a·b·e^(bx) for a·e^(bx).
            switch (FunctionsN)
            {
                case 0:

                    fSpeed = m_fFunctionsParamaters[0, 1];
                    break;
                case 1:
                    fSpeed = m_fFunctionsParamaters[1, 1] * m_fFunctionsParamaters[1, 2] * (Math.Pow(x, m_fFunctionsParamaters[1, 2] - 1));
                    break;
                case 2:
                    // Derivative of a / (1 + b·x^c). When the squared denominator is tiny, the
                    // result is 0 rather than an overflow.
                    b = 1 + m_fFunctionsParamaters[2, 2] * Math.Pow(x, m_fFunctionsParamaters[2, 3]);

                    b *= b;

                    if (b > 0.000001) fSpeed = -m_fFunctionsParamaters[2, 1] * m_fFunctionsParamaters[2, 2] * m_fFunctionsParamaters[2, 3]
                            * Math.Pow(x, m_fFunctionsParamaters[2, 3] - 1) / b;
                    else fSpeed = 0;
                    break;

                case 3:
                    fSpeed = m_fFunctionsParamaters[3, 1] * m_fFunctionsParamaters[3, 2] * Math.Exp(x * m_fFunctionsParamaters[3, 2]);
                    break;
                case 4:
                    fSpeed = -m_fFunctionsParamaters[4, 1] * m_fFunctionsParamaters[4, 2] *
                             Math.Exp(m_fFunctionsParamaters[4, 2] / x) / (x * x);

                    break;

                case 5:
                    b = 1 + m_fFunctionsParamaters[5, 2] * Math.Exp(x * m_fFunctionsParamaters[5, 3]);
                    b *= b;
                    if (b > 0.000001) fSpeed = -m_fFunctionsParamaters[5, 1] * m_fFunctionsParamaters[5, 2] *
                                               m_fFunctionsParamaters[5, 3] * Math.Exp(x * m_fFunctionsParamaters[5, 3]) / b;
                    else fSpeed = 0;
                    break;

                case 6:
                    // Derivative of 1 / (a + b·e^(−x)), guarded the same way.
                    b = m_fFunctionsParamaters[6, 1] + m_fFunctionsParamaters[6, 2] * Math.Exp(-x);
                    b *= b;
                    if (b > 0.00001) fSpeed = m_fFunctionsParamaters[6, 2] * Math.Exp(-x) / b;
                    else fSpeed = 0;
                    break;

                case 7:
                    // −b / (x·ln²x) is the derivative of b / ln x.
                    fSpeed = Math.Log(x);
                    fSpeed = -m_fFunctionsParamaters[7, 2] / (x * fSpeed * fSpeed);
                    break;

                case 8:
                    // b / x is the derivative of b·ln x.
                    fSpeed = m_fFunctionsParamaters[8, 2] / x;
                    break;

                case 9:
                    // p2 / (p2 + p1·x)² is the derivative of x / (p2 + p1·x).
                    b = m_fFunctionsParamaters[9, 2] + m_fFunctionsParamaters[9, 1] * x;
                    b *= b;
                    if (b < 0.00001) fSpeed = 0;
                    else fSpeed = m_fFunctionsParamaters[9, 2] / b;

                    break;

                case 10:
                    // a·b / (b + x)² is the derivative of a·x / (b + x).
                    b = m_fFunctionsParamaters[10, 2] + x;
                    b *= b;
                    if (b < 0.00001) fSpeed = 0;
                    else fSpeed = m_fFunctionsParamaters[10, 1] * m_fFunctionsParamaters[10, 2] / b;
                    break;

                case 11:

                    b = m_fFunctionsParamaters[11, 1] * Math.Exp(m_fFunctionsParamaters[11, 2] * x);
                    // a·e^(bx)·(1 + bx) is the derivative of a·x·e^(bx).
                    fSpeed = b * (1 + x * m_fFunctionsParamaters[11, 2]);

                    break;

                case 12:
                    fSpeed = -m_fFunctionsParamaters[12, 1] * m_fFunctionsParamaters[12, 2] * Math.Exp(x * m_fFunctionsParamaters[12, 2]);
                    break;

                case 13:
                    fSpeed = 0;
                    // The polynomial derivative uses coefficients m_fPoly[1..m_iPolyEcof]; the
                    // constant term m_fPoly[0] drops out.
                    for (int i = 1; i < (m_iPolyEcof + 1); i++) fSpeed += i * m_fPoly[i] * Math.Pow(x, (i - 1));
                    break;

                case 14:
                    // Code 14 has no derivative here, so its speed stays 0.
                    break;

            }

            // The sign is flipped, so the value follows the measured height H instead of the
            // fitted settlement y.
            return -fSpeed;
        }

        /// <summary>
        /// 设置地面沉降分析图
        /// </summary>
        private void SetMapForm()
        {
            // Map parameters are pushed to m_pFun first, so its later size calculation sees the
            // current settings.
            m_pFun.SetMapParameters(m_pCommonMessage, m_MapParameters);

            // When the load line is shown and the type-only option is on, the top margin grows by
            // the load band, fDrawingScaleT × (iMaxT − iMinT).
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine && m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                m_MapParameters.iMapInnerTop = (int)(m_pCommonMessage.fTopMargin + m_MapParameters.fDrawingScaleT * (m_MapParameters.iMaxT - m_MapParameters.iMinT));
            else m_MapParameters.iMapInnerTop = (int)(m_pCommonMessage.fTopMargin);

            // The bottom edge is the top plus the height band plus the extra fMaxMapHeight.
            m_MapParameters.iMapInnerBottom = (int)(m_MapParameters.iMapInnerTop + (m_MapParameters.fDrawingScaleH * (m_MapParameters.iMaxH - m_MapParameters.iMinH))
                                                           + m_pCommonMessage.fMaxMapHeight);
            // The right edge is fMaxMapWidth days at fDrawingScaleD pixels per day past the left
            // margin.
            m_MapParameters.iMapInnerLeft = (int)(m_pCommonMessage.fLeftMargin);
            //到最右边
            m_MapParameters.iMapInnerRight = (int)(m_MapParameters.iMapInnerLeft + m_MapParameters.fDrawingScaleD * m_pCommonMessage.fMaxMapWidth);

            // The scales are copied into m_pCommonMessage before FromScaleSetSize, which reads
            // that object to set the map size used for the scroll limits.
            m_pCommonMessage.fMapScale = m_MapParameters.fDrawingScaleD;
            m_pCommonMessage.fHScale = m_MapParameters.fDrawingScaleH;
            m_pCommonMessage.fTScale = m_MapParameters.fDrawingScaleT;

            m_pFun.FromScaleSetSize(m_pCommonMessage);

            // Scroll limits are the map size plus 50 px of slack.
            HorizontalScroll.Maximum = m_pCommonMessage.iMapWidth + 50;
            VerticalScroll.Maximum = m_pCommonMessage.iMapHeight + 50;

        }

        /// <summary>
        /// 预计函数计算(19种函数)
        /// 如果有合格的曲线则计算预测综合曲线
        /// </summary>
        private void RegressExecute()
        {
            int i, j, maxloadsN;
            // m_bRegressed is set before any work, so a failed range check or an empty result is
            // not retried on later calls.
            if (m_bRegressed) return;

            m_bRegressed = true;

            if (!GetRegressRange()) return;

            // Only codes 0–18 are fitted here; code 19 needs the ranked results and is handled
            // afterwards.
            for (i = 0; i < 19; i++)
            {
                if (m_MapParameters.LineMapCfg.ThisCfg.m_bRegressFunction[i]) RegressFunctions(i);
            }

            int iDrawingListNo = 0;
            for (j = 0; j < 19; j++)
            {
                // This is a selection sort by residual standard error (column 6). Each pass takes
                // the smallest error among fits with status 100, and fits with an error of 1000 or
                // more are never listed. Errors 0.5 (fn 0), 0.8 (fn 3) and 2.1 (fn 1) give the
                // list 0, 3, 1.
                double maxloads = 1000;
                maxloadsN = -1;
                for (i = 0; i < 19; i++)
                {
                    if (m_fFunctionsParamaters[i, 0] > 50 && m_fFunctionsParamaters[i, 0] < 200 && m_fFunctionsParamaters[i, 6] < maxloads)
                    {
                        maxloads = m_fFunctionsParamaters[i, 6];
                        maxloadsN = i;
                    }
                }
                if (maxloadsN < 0) break;

                // Status 500 lies outside the 50–200 window, which removes this fit from later
                // passes.
                m_fFunctionsParamaters[maxloadsN, 0] = 500;
                m_iRegressDrawingList[iDrawingListNo] = maxloadsN;
                iDrawingListNo++;

                // SetRegressFunctionName must run first, because it sets the m_cComboboxText
                // appended below.
                SetRegressFunctionName(maxloadsN);
                string a = "m0=" + m_fFunctionsParamaters[maxloadsN, 6].ToString("F2") + "R="

                                 + m_fFunctionsParamaters[maxloadsN, 12].ToString("F3") + "F=" + m_fFunctionsParamaters[maxloadsN, 13].ToString("F2") + m_cComboboxText;
                comboBox1.Items.Add(a);
            }
            // The combined function is fitted only when at least one single fit passed, and it is
            // always added as the last combo item. Its drawing-list slot is fixed at 19 no matter
            // how many fits were listed.
            if (comboBox1.Items.Count > 0)
            {
                comboBox1.Visible = true;
                comboBox1.SelectedIndex = 0;
                m_MapParameters.bHaveRegressed = true;
                m_iCurrentRegressCurve = m_iRegressDrawingList[0];

                m_MapParameters.LineMapCfg.ThisCfg.m_bRegressFunction[19] = true;
                RegressFunctions(19);
                m_iRegressDrawingList[19] = 19;
                comboBox1.Items.Add("综合函数");
            }
            else
            {
                comboBox1.Visible = false;
                // −100 marks "no current curve"; GetDrawingRangeAndStep checks for it with ≥ 0.
                m_iCurrentRegressCurve = -100;
                m_MapParameters.bHaveRegressed = false;
                m_MapParameters.LineMapCfg.ThisCfg.m_bRegressFunction[19] = false;
            }
        }
        /// <summary>
        /// 设置回归函数名称
        /// </summary>
        /// <param name="Functions">函数编码</param>
        private void SetRegressFunctionName(int Functions)
        {
            // Codes 15–18 match no case and leave the previous text in m_cComboboxText.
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
                    m_cComboboxText = "多项式(" + m_iPolyEcof.ToString() + "次)";
                    break;
                case 14:
                    m_cComboboxText = "富立叶级数(" + m_iPolyEcof.ToString() + "次)";
                    break;
                case 19:
                    m_cComboboxText = "综合函数";
                    break;
            }
        }
        /// <summary>
        /// 预计函数计算函数
        /// </summary>
        /// <param name="i"></param>
        private void RegressFunctions(int i)
        {
            // Codes 15–18 have no fitting routine and do nothing.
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

        /// <summary>
        /// Fits the straight line y = a·x + b, with x = days × m_fRegDays + RegressX0 and y =
        /// RegressY0 − H.
        /// </summary>
        private void RegressFunctions0(int FunctionsN)
        {
            int i, s, k;
            double x1, y1, c;
            double[] Fx = new double[2];
            double[] r = new double[3];
            // Status 0 means rejected until the fit reaches the end of this method.
            m_fFunctionsParamaters[FunctionsN, 0] = 0;

            if (m_iRegressPointsNo < 2) return;

            double avex = 0;
            double avey = 0;
            double aveXX = 0;
            double aveXY = 0;
            double iXY;
            TSettlementPointData pp;

            // Sums for the closed-form least-squares line over the linked points from start to end
            // inclusive.
            pp = m_pRegressStartPoint;
            while (pp != m_pRegressEndPoint.Next)
            {
                x1 = pp.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                y1 = RegressY0[FunctionsN] - pp.ThisData.H;
                avex += x1;
                avey += y1;
                aveXX += x1 * x1;
                aveXY += x1 * y1;
                pp = pp.Next;
            }
            c = m_iRegressPointsNo * aveXX - avex * avex;
            // If every x is equal the determinant is zero, and the fit is abandoned with status 0.
            if (Math.Abs(c) < 0.000001) return;
            // x1 is the intercept and y1 the slope; Fx keeps the slope first, matching the model
            // used in the loop below.
            x1 = (aveXX * avey - avex * aveXY) / c;
            y1 = (m_iRegressPointsNo * aveXY - avex * avey) / c;
            Fx[0] = y1;
            Fx[1] = x1;
            // Up to four Gauss–Newton corrections, using 1-based normal equations in m_fNormalA
            // with the right-hand side in column 3. For a linear model the closed form already
            // minimizes the error, so the corrections start near zero and the loop normally stops
            // after one pass.
            for (i = 0; i < 4; i++)
            {
                for (s = 0; s < 5; s++)
                {
                    for (k = 0; k < 5; k++) m_fNormalA[s, k] = 0;
                }
                pp = m_pRegressStartPoint;

                #region 以下总合法方程组
                while (pp != m_pRegressEndPoint.Next)
                {
                    x1 = pp.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                    y1 = RegressY0[FunctionsN] - pp.ThisData.H;
                    r[1] = x1;
                    r[2] = 1;
                    iXY = y1 - (Fx[0] * x1 + Fx[1]);
                    for (s = 1; s < 3; s++)
                    {
                        m_fNormalA[s, 3] += r[s] * iXY;
                        for (k = 1; k < 3; k++) m_fNormalA[s, k] += r[s] * r[k];
                    }
                    pp = pp.Next;
                }
                #endregion
                // A true result from JFC aborts the fit; otherwise the corrections are read from
                // column 3.
                if (JFC(m_fNormalA, 2)) return;
                Fx[0] += m_fNormalA[1, 3];
                Fx[1] += m_fNormalA[2, 3];
                if (Math.Abs(m_fNormalA[1, 3]) < 0.00001 && Math.Abs(m_fNormalA[2, 3]) < 0.00001)
                {
                    break;
                }
            }
            // Column 1 holds the slope and column 2 the intercept; GetFunctionsSpeedY case 0 reads
            // column 1.
            m_fFunctionsParamaters[FunctionsN, 1] = Fx[0];
            m_fFunctionsParamaters[FunctionsN, 2] = Fx[1];
            // m_fMeanY for this function is read below to form the total sum of squares.
            CalculatMeanY(FunctionsN);
            aveXX = 0;
            aveXY = 0;
            pp = m_pRegressStartPoint;
            while (pp != m_pRegressEndPoint.Next)
            {
                x1 = pp.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                y1 = RegressY0[FunctionsN] - pp.ThisData.H;
                iXY = y1 - (Fx[0] * x1 + Fx[1]);
                aveXX += iXY * iXY;
                aveXY += (y1 - m_fMeanY[FunctionsN]) * (y1 - m_fMeanY[FunctionsN]);

                pp = pp.Next;
            }
            if (m_iRegressPointsNo - 2 > 0)
            {
                // Residual standard error is sqrt(SSE / (n − 2)); with exactly 2 points the fit is
                // exact and 99.99 is stored instead. Columns 7 and 8 scale it by the diagonal that
                // JFC left in m_fNormalA.
                iXY = Math.Sqrt(aveXX / (m_iRegressPointsNo - 2));
                m_fFunctionsParamaters[FunctionsN, 6] = iXY;
                m_fFunctionsParamaters[FunctionsN, 7] = iXY * Math.Sqrt(Math.Abs(m_fNormalA[1, 1]));
                m_fFunctionsParamaters[FunctionsN, 8] = iXY * Math.Sqrt(Math.Abs(m_fNormalA[2, 2]));
            }
            else
            {
                m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
            }

            // R = sqrt(1 − SSE/SST). A near-zero SSE gives 1, a near-zero SST gives 0, and a
            // negative 1 − SSE/SST is clamped to 0.
            if (aveXX < 0.00001) m_fFunctionsParamaters[FunctionsN, 12] = 1f;
            else if (aveXY < 0.00001) m_fFunctionsParamaters[FunctionsN, 12] = 0f;
            else
            {
                iXY = 1 - (aveXX / aveXY);
                //相关系数
                if (iXY > 0) m_fFunctionsParamaters[FunctionsN, 12] = Math.Sqrt(1 - aveXX / aveXY);
                else m_fFunctionsParamaters[FunctionsN, 12] = 0;
            }
            // Fits with R below 0.618 keep status 0, so RegressExecute never lists them.
            if (m_fFunctionsParamaters[FunctionsN, 12] < 0.618) return;
            //F检验
            aveXX = m_fFunctionsParamaters[FunctionsN, 12] * m_fFunctionsParamaters[FunctionsN, 12];
            // F = R²(n − 2)/(1 − R²): R 0.9 and n 12 give 0.81 × 10 / 0.19 ≈ 42.63.
            if (Math.Abs(1 - aveXX) > 0.00001) m_fFunctionsParamaters[FunctionsN, 13] = aveXX * (m_iRegressPointsNo - 2) / (1 - aveXX);
            else m_fFunctionsParamaters[FunctionsN, 13] = 0;
            m_fFunctionsParamaters[FunctionsN, 0] = 100;
        }

        /// <summary>
        /// Fits H = Y0 − a·(days × m_fRegDays + X0)^b. It refines all four of a, b, Y0 and X0, and
        /// then writes the shifts back to RegressY0 and RegressX0.
        /// </summary>
        private void RegressFunctions1(int FunctionsN)
        {
            int i, j, k;
            double x1, y1, c, d, x2;
            double[] r = new double[4];
            double[] FXYZ = new double[5];
            m_fFunctionsParamaters[FunctionsN, 0] = 0;

            // Four parameters need at least four points.
            if (m_iRegressPointsNo < 4) return;

            double avex = 0;
            double avey = 0;
            double aveXX = 0;
            double aveXY = 0;

            TSettlementPointData pp = m_pPointData.Next;
            pp = m_pRegressStartPoint;
            while (pp != m_pRegressEndPoint.Next)
            {
                // The starting a and b come from a straight-line fit of ln y against ln x, since
                // ln(a·x^b) = ln a + b·ln x.
                x1 = System.Math.Log(pp.ThisData.Days * m_fRegDays + RegressX0[FunctionsN]);
                y1 = System.Math.Log(RegressY0[FunctionsN] - pp.ThisData.H);
                avex += x1;
                avey += y1;
                aveXX += x1 * x1;
                aveXY += x1 * y1;
                pp = pp.Next;
            }
            d = m_iRegressPointsNo * aveXX - avex * avex;
            if (Math.Abs(d) < 0.000001) return;
            x1 = (aveXX * avey - avex * aveXY) / d;
            y1 = (m_iRegressPointsNo * aveXY - avex * avey) / d;
            r[0] = Math.Exp(x1);
            r[1] = y1;
            r[2] = RegressY0[FunctionsN];
            r[3] = RegressX0[FunctionsN];
            // Up to 1501 Gauss–Newton steps. FXYZ holds the partial derivatives of the model
            // height with respect to a, b, Y0 and X0, and c is the height residual.
            for (i = 0; i < 1501; i++)
            {
                for (j = 0; j < 7; j++)
                {
                    for (k = 0; k < 7; k++) m_fNormalA[j, k] = 0;
                }

                #region 以下总合法方程组
                pp = m_pRegressStartPoint;
                while (pp != m_pRegressEndPoint.Next)
                {
                    x1 = pp.ThisData.Days * m_fRegDays + r[3];
                    // The step is abandoned when x is not positive or the exponent goes past ±100,
                    // since both would make Pow and Log unusable.
                    if (x1 < 0.000001) return;
                    if (Math.Abs(r[1]) > 100) return;
                    try
                    {
                        x2 = Math.Pow(x1, r[1]);
                        y1 = System.Math.Log(x1);
                        FXYZ[1] = -x2;
                        FXYZ[2] = -r[0] * x2 * y1;
                        FXYZ[3] = 1;
                        FXYZ[4] = -r[0] * r[1] * System.Math.Pow(x1, r[1] - 1);

                        c = pp.ThisData.H - (r[2] - r[0] * x2);
                        for (j = 1; j < 5; j++)
                        {
                            m_fNormalA[j, 5] += FXYZ[j] * c;
                            for (k = 1; k < 5; k++) m_fNormalA[j, k] += FXYZ[j] * FXYZ[k];
                        }

                    }
                    catch (Exception)
                    {
                        return;
                    }
                    pp = pp.Next;
                }
                #endregion
                // Small per-parameter additions to the diagonal keep the 4×4 system solvable when
                // the columns are nearly dependent.
                m_fNormalA[1, 1] += 0.000001;
                m_fNormalA[2, 2] += 0.00001;
                m_fNormalA[3, 3] += 0.001;
                m_fNormalA[4, 4] += 0.01;
                if (JFC(m_fNormalA, 4)) return;
                r[0] += m_fNormalA[1, 5];
                r[1] += m_fNormalA[2, 5];
                r[2] += m_fNormalA[3, 5];
                r[3] += m_fNormalA[4, 5];
                // Convergence tolerances differ by parameter: |Δa| < 5, |Δb| < 0.001, and |ΔY0|
                // and |ΔX0| < 1.
                if (Math.Abs(m_fNormalA[1, 5]) < 5 && Math.Abs(m_fNormalA[2, 5]) < 0.001 && Math.Abs(m_fNormalA[3, 5]) < 1 &&
                    Math.Abs(m_fNormalA[4, 5]) < 1)
                {
                    break;
                }
            }
            // i reaches 1501 only when no step met the tolerances, and the fit is then dropped
            // with status 0.
            if (i > 1500) return;
            m_fFunctionsParamaters[FunctionsN, 1] = r[0];
            m_fFunctionsParamaters[FunctionsN, 2] = r[1];
            // The fitted shifts replace the shared RegressY0 and RegressX0 entries, so the
            // residuals below, CalculatMeanY and GetFunctionsSpeedY all use the refined x and y.
            RegressY0[FunctionsN] = r[2];
            RegressX0[FunctionsN] = r[3];
            CalculatMeanY(FunctionsN);
            avex = 0;
            aveXX = 0;
            pp = m_pRegressStartPoint;
            while (pp != m_pRegressEndPoint.Next)
            {
                x1 = pp.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                y1 = RegressY0[FunctionsN] - pp.ThisData.H;
                x2 = Math.Pow(x1, r[1]);
                c = y1 - r[0] * x2;
                avex += c * c;
                aveXX += (y1 - m_fMeanY[FunctionsN]) * (y1 - m_fMeanY[FunctionsN]);
                pp = pp.Next;
            }
            // With four parameters, the residual standard error divides by n − 4; exactly four
            // points store 99.99.
            if (m_iRegressPointsNo - 4 > 0)
            {
                c = Math.Sqrt(avex / (m_iRegressPointsNo - 4));
                m_fFunctionsParamaters[FunctionsN, 6] = c;
                m_fFunctionsParamaters[FunctionsN, 7] = c * Math.Sqrt(Math.Abs(m_fNormalA[1, 1]));
                m_fFunctionsParamaters[FunctionsN, 8] = c * Math.Sqrt(Math.Abs(m_fNormalA[2, 2]));
            }
            else 
            {
                m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
            }

            if (avex < 0.00001) m_fFunctionsParamaters[FunctionsN, 12] = 1f;
            else if (aveXX < 0.00001) m_fFunctionsParamaters[FunctionsN, 12] = 0f;
            else
            {
                c = 1 - (avex / aveXX);
                //相关系数
                if (c > 0) m_fFunctionsParamaters[FunctionsN, 12] = Math.Sqrt(1 - avex / aveXX);
                else m_fFunctionsParamaters[FunctionsN, 12] = 0;
            }
            if (m_fFunctionsParamaters[FunctionsN, 12] < 0.618) return;
            // Unlike the linear fit, status 100 is set before F is computed.
            m_fFunctionsParamaters[FunctionsN, 0] = 100;
            //F检验
            avex = m_fFunctionsParamaters[FunctionsN, 12] * m_fFunctionsParamaters[FunctionsN, 12];
            if (Math.Abs(1 - avex) > 0.00001) m_fFunctionsParamaters[FunctionsN, 13] = avex * (m_iRegressPointsNo - 4) / (1 - avex);
            else m_fFunctionsParamaters[FunctionsN, 13] = 0;
        }
    }
}
