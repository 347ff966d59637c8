/*
 * Fits a set of regression functions to the measured data, ranks them, and draws each fitted curve
 * and its rate-of-change curve on the line map. Output goes either to the form's canvas through
 * m_pFun or to DXF as a linked list of TOutLines points. RegressExecute fits the enabled
 * functions, keeps those whose column 0 lies between 50 and 200, orders them by column 6 and fills
 * m_iRegressDrawingList and the combobox. GetDrawingRangeAndStep must run before either drawing
 * method, because it sets the day range, the sampling step and the speed scale that the mapping
 * methods read. The pen colour, m_Dxf/m_DxfN and the speed scale fields are shared between calls,
 * so the order of calls matters.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Settlement10x
{
    public partial class ZCZL_LineMapForm : Form
    {
        /// <summary>
        /// Draws the rate curve of function FunctionsN from m_iStartDrawingDays to
        /// m_iEndDrawingDays. For the curve selected as current, it also writes numeric labels at
        /// both ends and adds a red extension over the prediction span.
        /// </summary>
        private void DrawingRegressFunctionsSpeedCurve(bool ToCanvas, int FunctionsN)
        {
            double d, x, y;
            double xx = 0;
            double yy = 0;

            double L, T;
            double i;
            int Ltype;
            bool b;
            // One-element array used as an out parameter, so that SetCurveColorAndType can return
            // the DXF colour index alongside the line type.
            int[] dxfLtype = new int[1];
           
            string str;
            // Single-element arrays that receive the mapped pixel point from
            // FromDaysGetSpeedCurveXY.
            double[] px = new double[1]; double[] py = new double[1];

            //图形颜色和类型
            Ltype = SetCurveColorAndType(m_MapParameters.LineMapCfg.ThisCfg.m_iRegressSettlementSpeedCurveType,
                m_MapParameters.LineMapCfg.ThisCfg.m_cRegressSettlementSpeedCurveColor,
                FunctionsN, dxfLtype);
            // DXF export always takes the solid branch, because the dash logic in case 1 only
            // issues canvas calls.
            if (!ToCanvas) Ltype = 0;
            // Runs after SetCurveColorAndType, so the current curve's configured colour replaces
            // the palette or type colour for both pen and DXF.
            if (m_iCurrentRegressCurve == FunctionsN)
            {
                m_pFun.m_pen.Color = m_pSysconfig.ThisData.iCurrentSpeedRegressColor;
                dxfLtype[0] = m_pFun.GetDXFColor(m_pSysconfig.ThisData.iCurrentSpeedRegressColor);
            }

            FromDaysGetSpeedCurveXY(FunctionsN, m_iStartDrawingDays, px, py);
            if (m_iCurrentRegressCurve == FunctionsN)
            {
                // Inverts the mapping in FromDaysGetSpeedCurveXY to recover the rate value from
                // the clamped start pixel. For example, with py=150, top=20, font height 10, scale
                // 50 and minimum 1: (150-20-20)/50+1 = 3.2.
                T = (py[0] - m_MapParameters.iInnerTop - 2 * m_MapParameters.iNoteFontHeight) / m_fSpeedScaleH + m_fMinSpeedH;

                // The rate is per unit of the regression x, so multiplying by m_fRegDays and
                // fSpeedEcof, then dividing by 1000, gives the displayed figure, formatted with
                // the configured unit factor and decimals.
                str = m_pFun.MyFloatToStr00(T * m_fRegDays * m_MapParameters.fSpeedEcof / 1000,
                    m_pFun.fUnitParameter[m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteHUnit],
                    m_MapParameters.LineMapCfg.ThisCfg.m_iSpeedDot);
                // On canvas the value sits one font height above the point and the unit sits at
                // the point, both 4 pixels to its right.
                if (ToCanvas)
                {
                    m_pFun.TextOutA(m_MapParameters.Canvas, px[0] + 4, py[0] - m_MapParameters.iNoteFontHeight, str);
                    m_pFun.TextOutA(m_MapParameters.Canvas, px[0] + 4, py[0], m_MapParameters.cSpeedUnit);
                }
                else
                {
                    // DXF y runs opposite to screen rows, so y is mirrored against iHeight; adding
                    // the font height keeps the value above the unit. Text height is 8.
                    m_DXFR14Form.TextToDxf(px[0] + 2, m_MapParameters.iHeight - py[0] + m_MapParameters.iNoteFontHeight, 8, str);
                    m_DXFR14Form.TextToDxf(px[0] + 2, m_MapParameters.iHeight - py[0], 8, m_MapParameters.cSpeedUnit);
                }
            }

            // Starts the canvas pen at the first point. For DXF it builds a new list whose head
            // node carries no point, so the first coordinate sits in head.Next.
            if (ToCanvas) m_pFun.MoveTo(px[0], py[0]);
            else
            {
                m_Dxf = new TOutLines();
                m_DxfN = m_Dxf;
                m_DxfN.Next = null;
                m_DxfN.Next = new TOutLines();
                m_DxfN = m_DxfN.Next;
                m_DxfN.ThisData.x = px[0];
                m_DxfN.ThisData.y = m_MapParameters.iHeight - py[0];
                m_DxfN.Next = null;
            }

            // (x, y) is the anchor from which the dash pattern measures distance.
            x = px[0]; y = py[0];
            switch (Ltype)
            {
                case 0:
                    // Samples every m_fDrawingStep days, roughly one per pixel, up to but not
                    // including m_iEndDrawingDays + 1.
                    for (i = m_iStartDrawingDays; i < m_iEndDrawingDays + 1; i += m_fDrawingStep)
                    {
                        FromDaysGetSpeedCurveXY(FunctionsN, i, px, py);
                        if (ToCanvas) m_pFun.LineTo(m_MapParameters.Canvas, px[0], py[0]);
                        else
                        {
                            m_DxfN.Next = new TOutLines();
                            m_DxfN = m_DxfN.Next;
                            m_DxfN.ThisData.x = px[0];
                            m_DxfN.ThisData.y = m_MapParameters.iHeight - py[0];
                            m_DxfN.Next = null;
                        }
                       
                    }
                    // The whole list is written as one polyline only after every sample is
                    // appended.
                    if (!ToCanvas) m_DXFR14Form.PolyLineToDxf(m_Dxf, dxfLtype[0]);

                    break;
                // Dashed canvas line. While b is true, segments are drawn until the point is more
                // than 10 pixels from the anchor; then b turns false and points are skipped until
                // they are more than 5 pixels away, when MoveTo restarts drawing and the anchor
                // moves.
                case 1:
                    b = true;
                    for (i = m_iStartDrawingDays; i < m_iEndDrawingDays + 1; i += m_fDrawingStep)
                    {
                        FromDaysGetSpeedCurveXY(FunctionsN, i, px, py);
                        L = 5;
                        if (b)
                        {
                            xx = px[0];
                            yy = py[0];
                            L = 10;
                        }
                        // Straight-line pixel distance from the anchor, compared with L (10 in a
                        // dash, 5 in a gap).
                        d = Math.Sqrt((x - px[0]) * (x - px[0]) + (y - py[0]) * (y - py[0]));
                        if (d > L)
                        {
                            if (b) b = false;
                            else
                            {
                                m_pFun.MoveTo(px[0], py[0]);
                                b = true;
                            }

                            x = px[0];
                            y = py[0];
                        }
                        else
                        {
                            // While drawing, xx/yy were just set to the current sample, so this
                            // LineTo draws to the current point.
                            if (b) m_pFun.LineTo(m_MapParameters.Canvas, xx, yy);
                        }
                    }
                    // Joins the last sample whatever phase the dash pattern ended in.
                    m_pFun.LineTo(m_MapParameters.Canvas, px[0], py[0]);
                    break;
            }

            // The end label uses the function value directly rather than inverting a clamped pixel
            // as the start label did.
            if (m_iCurrentRegressCurve == FunctionsN)
            {
                // Index 19 is the weighted combination of the ranked functions.
                if (FunctionsN == 19)
                    y = GetALLFunctionsSpeedY(m_iEndDrawingDays);
                else
                    y = GetFunctionsSpeedY(m_iEndDrawingDays, FunctionsN);

                str = m_pFun.MyFloatToStr00(y * m_fRegDays * m_MapParameters.fSpeedEcof / 1000,
                     m_pFun.fUnitParameter[m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteHUnit],
                     m_MapParameters.LineMapCfg.ThisCfg.m_iSpeedDot);

                if (ToCanvas)
                {
                    m_pFun.TextOutA(m_MapParameters.Canvas, px[0] + 4, py[0] - m_MapParameters.iNoteFontHeight, str);
                    m_pFun.TextOutA(m_MapParameters.Canvas, px[0] + 4, py[0], m_MapParameters.cSpeedUnit);
                }
                else
                {
                    m_DXFR14Form.TextToDxf(px[0] + 2, m_MapParameters.iHeight - py[0]+m_MapParameters.iNoteFontHeight, 8, str);
                    m_DXFR14Form.TextToDxf(px[0] + 2, m_MapParameters.iHeight - py[0], 8, m_MapParameters.cSpeedUnit);
                }

                // The extension is drawn only when the curve stops short of the right edge; px is
                // truncated to int before the test.
                if ((int)px[0] < m_MapParameters.iInnerRight - 1)
                {
                    // Red applies to the canvas pen only; the DXF polyline is written with the
                    // colour held in dxfLtype.
                    m_pFun.m_pen.Color = Color.Red;
                    if (ToCanvas) m_pFun.MoveTo(px[0], py[0]);
                    else
                    {
                        m_Dxf = new TOutLines();
                        m_DxfN = m_Dxf;
                        m_DxfN.Next = null;
                        m_DxfN.Next = new TOutLines();
                        m_DxfN = m_DxfN.Next;
                        m_DxfN.ThisData.x = px[0];
                        m_DxfN.ThisData.y = m_MapParameters.iHeight - py[0];
                        m_DxfN.Next = null;
                    }
                    b = true;
                    // Runs from the regression end day for m_fPrefictH days, using the same step
                    // as the main curve.
                    for (i = m_pRegressEndPoint.ThisData.Days; i < m_pRegressEndPoint.ThisData.Days + m_MapParameters.LineMapCfg.ThisCfg.m_fPrefictH; i += m_fDrawingStep)
                    {
                        FromDaysGetSpeedCurveXY(FunctionsN, i, px, py);
                        if (!ToCanvas)
                        {
                            m_DxfN.Next = new TOutLines();
                            m_DxfN = m_DxfN.Next;
                            m_DxfN.ThisData.x = px[0];
                            m_DxfN.ThisData.y = m_MapParameters.iHeight - py[0];
                            m_DxfN.Next = null;
                        }
                        else
                        {

                            // The gap in the extension is 2 pixels instead of 5, giving a denser
                            // dash than the main curve.
                            L = 2;
                            if (b)
                            {
                                xx = px[0];
                                yy = py[0];
                                L = 10;
                            }
                            d = Math.Sqrt((x - px[0]) * (x - px[0]) + (y - py[0]) * (y - py[0]));
                            if (d > L)
                            {
                                if (b) b = false;
                                else
                                {
                                    m_pFun.MoveTo(px[0], py[0]);
                                    b = true;
                                }

                                x = px[0];
                                y = py[0];
                            }
                            else
                            {
                                if (b) m_pFun.LineTo(m_MapParameters.Canvas, xx, yy);
                            }
                        }
                    }
                    // Canvas closes to the last sample. DXF writes the extension as a separate
                    // polyline.
                    if (ToCanvas) m_pFun.LineTo(m_MapParameters.Canvas, px[0], py[0]);
                    else m_DXFR14Form.PolyLineToDxf(m_Dxf, dxfLtype[0]);
                }      
            } 
        }

        /// <summary>
        /// Sets the shared pen colour and the DXF colour from cColor and returns Ltype unchanged.
        /// When OnlyDrawingCurrentRegress is unchecked, both colours are replaced by the palette
        /// entry m_fColors[FunctionsN], so each function can be told apart.
        /// </summary>
        private int SetCurveColorAndType(int Ltype, Color cColor, int FunctionsN, int[] dxfColor)
        {
            int result = Ltype;
            //定制颜色和类型
            m_pFun.m_pen.Color = cColor;
            dxfColor[0] = m_pFun.GetDXFColor(cColor);

            if (!OnlyDrawingCurrentRegress.Checked)
            {
                 //定制颜色和类型
                m_pFun.m_pen.Color = m_pFun.m_fColors[FunctionsN];
                dxfColor[0] = m_pFun.GetDXFColor(m_pFun.m_pen.Color);
            }

            return result;
        }

        /// <summary>
        /// Maps a day value to a pixel point on the value curve and returns it through the
        /// one-element arrays xx and yy.
        /// </summary>
        private void FromDaysGetCurveXY(int FunctionsN, double fDays, double[] xx, double[] yy)
        {
            double x, y;
            if (FunctionsN == 19)
                y = GetALLFunctionsY(fDays);
            else
                y = GetFunctionsY(fDays, FunctionsN);

            // Larger values move down the map from iInnerTop. x grows from iInnerLeft by
            // fDrawingScaleD pixels per day.
            y = (y - m_MapParameters.iMinH) * m_MapParameters.fDrawingScaleH + m_MapParameters.iInnerTop;
            x = (fDays - m_MapParameters.iDay0) * m_MapParameters.fDrawingScaleD + m_MapParameters.iInnerLeft;

            // Clamps to the inner rectangle. For example, iDay0=0, scale 2, left 50 and day 30
            // give x=110; with iInnerRight=100 the point is drawn at x=100.
            if (x < m_MapParameters.iInnerLeft) x = m_MapParameters.iInnerLeft;
            if (x > m_MapParameters.iInnerRight) x = m_MapParameters.iInnerRight;
            if (y < m_MapParameters.iInnerTop) y = m_MapParameters.iInnerTop;
            if (y > m_MapParameters.iInnerBottom) y = m_MapParameters.iInnerBottom;
            xx[0] = x;
            yy[0] = y;
        }

        /// <summary>
        /// Weighted mean of the ranked functions, with weights proportional to 1/column 6. Column 6
        /// values of 1 and 3 give mm = 1/(1+1/3) = 0.75, so the weights are 0.75 and 0.25, which
        /// sum to 1.
        /// </summary>
        private double GetALLFunctionsY(double x)
        {
            double result;
            double mm = 0;
            for (int i = 0; i < 19; i++)
            {
                // Negative list entries mark unused slots. Only indices 0–18 are read, so entry 19
                // (this combination) never calls itself.
                if (m_iRegressDrawingList[i] < 0) continue;
                mm += 1 / m_fFunctionsParamaters[m_iRegressDrawingList[i], 6];
            }
            // If no entry is used, mm is 0, 1/0 becomes infinity, no term is added, and the result
            // is 0.
            mm = 1 / mm;

            result = 0;
            for (int i = 0; i < 19; i++)
            {
                if (m_iRegressDrawingList[i] < 0) continue;
                result += (mm / m_fFunctionsParamaters[m_iRegressDrawingList[i], 6]) * GetFunctionsY(x, m_iRegressDrawingList[i]);
            }
            return result;
        }

        /// <summary>
        /// Evaluates fitted function FunctionsN at a day-scale x, using coefficients from columns
        /// 1–3 of m_fFunctionsParamaters, the polynomial array or the Fourier array.
        /// </summary>
        private double GetFunctionsY(double x, int FunctionsN)
        {
            double result = 0;
            double mm;
            
            // X仍为期数，则要变成时间 。
            x = x * m_fRegDays;
            // X0为坐标
            //此函数计算时，由回归曲线本身返回，不用加上 +X0+X1*N;
            // 因为加上，实际上让回归曲线的起点值是固定的为0，显然不符合实际情况。
            x += RegressX0[FunctionsN];
            // Each case is one model form: line, power, power S-curve, exponentials, logarithms,
            // hyperbolas, x·e^(bx), exponential saturation, polynomial and Fourier series.
            switch (FunctionsN)
            {
                case 0:
                    result = m_fFunctionsParamaters[0, 1] * x + m_fFunctionsParamaters[0, 2];
                    break;
                case 1:
                    result = m_fFunctionsParamaters[1, 1] * Math.Pow(x, m_fFunctionsParamaters[1, 2]);
                    break;
                case 2:
                    result = m_fFunctionsParamaters[2, 1] / (1 + m_fFunctionsParamaters[2, 2] * Math.Pow(x, m_fFunctionsParamaters[2, 3]));
                    break;
                case 3:
                    result = m_fFunctionsParamaters[3, 1] * Math.Exp(x * m_fFunctionsParamaters[3, 2]);
                    break;
                case 4:
                    result = m_fFunctionsParamaters[4, 1] * Math.Exp(m_fFunctionsParamaters[4, 2] / x);
                    break;
                case 5:
                    result = m_fFunctionsParamaters[5, 1] / (1 + m_fFunctionsParamaters[5, 2] * Math.Exp(x * m_fFunctionsParamaters[5, 3]));
                    break;
                case 6:
                    // This form uses no shift or scale inside the exponent, only the two
                    // coefficients outside it.
                    result = 1 / (m_fFunctionsParamaters[6, 1] + m_fFunctionsParamaters[6, 2] * Math.Exp(-x));
                    break;
                case 7:
                    // Math.Log returns NaN for x below 0 and negative infinity at 0. At x=1 the
                    // log is 0, so the division gives an infinite result.
                    result = m_fFunctionsParamaters[7, 1] + m_fFunctionsParamaters[7, 2] / Math.Log(x);
                    break;
                case 8:
                    result = m_fFunctionsParamaters[8, 1] + m_fFunctionsParamaters[8, 2] * Math.Log(x);
                    break;
                case 9:
                    mm = m_fFunctionsParamaters[9, 2] + m_fFunctionsParamaters[9, 1] * x;
                    // A near-zero denominator (below 0.00001) yields the fixed value 1000 instead
                    // of dividing. Case 10 does the same.
                    if (Math.Abs(mm) < 0.00001)
                        result = 1000;
                    else
                        result = x / mm;
                    break;
                case 10:
                    mm = m_fFunctionsParamaters[10, 2] + x;
                    if (Math.Abs(mm) < 0.00001)
                        result = 1000;
                    else
                        result = m_fFunctionsParamaters[10, 1] * x / mm;
                    break;
                case 11:
                    x = x * Math.Exp(m_fFunctionsParamaters[11, 2] * x);
                    result = m_fFunctionsParamaters[11, 1] * x;
                    break;
                case 12:
                    result = m_fFunctionsParamaters[12,1] * (1 - Math.Exp(x * m_fFunctionsParamaters[12, 2]));
                    break;
                case 13:  // 多项式回归
                    result = 0;
                    // Reads m_fPoly[0] through m_fPoly[m_iPolyEcof], so the array needs
                    // m_iPolyEcof+1 coefficients.
                    for (int i = 0; i < m_iPolyEcof + 1; i++)
                        result += m_fPoly[i] * Math.Pow(x, i); // 当pow(0,0)的时候是等于1
                    break;
                case 14: // 傅立叶级数
                    result = m_fFourier[0];
                    // Coefficients alternate after the constant: [2i+1] multiplies cos and [2i+2]
                    // multiplies sin. For example, m_iFourierEcof=2 reads indices 0 to 4.
                    for (int i = 0; i < m_iFourierEcof; i++)
                        result += m_fFourier[2 * i + 1] * Math.Cos((i + 1) * x) + m_fFourier[2 * i + 2] * Math.Sin((i + 1) * x);
                    break;
            }
            // The fitted result is subtracted from RegressY0 and the base height fh0, so a rising
            // fit gives a falling plotted value.
            return RegressY0[FunctionsN] - result - m_MapParameters.fh0;
        }

        /// <summary>
        /// Same 1/column-6 weighting as GetALLFunctionsY, applied to the rate values instead of the
        /// curve values.
        /// </summary>
        private double GetALLFunctionsSpeedY(double x)
        {
            double result;
            double mm = 0;
            for (int i = 0; i < 19; i++)
            {
                if (m_iRegressDrawingList[i] < 0) continue;
                mm += 1 / m_fFunctionsParamaters[m_iRegressDrawingList[i], 6];
            }
            mm = 1 / mm;

            result = 0;
            for (int i = 0; i < 19; i++)
            {
                if (m_iRegressDrawingList[i] < 0) continue;
                result += (mm / m_fFunctionsParamaters[m_iRegressDrawingList[i], 6]) * GetFunctionsSpeedY(x, m_iRegressDrawingList[i]);
            }
            return result;
        }

        /// <summary>
        /// Draws the value curve of FunctionsN over the drawing range and, for the current curve, a
        /// red prediction extension. It then draws black vertical lines at the curve's first and
        /// last columns.
        /// </summary>
        private void DrawingRegressFunctionsCurve(bool ToCanvas, int FunctionsN)
        {
            double d, x, y;
            double xx = 0;
            double yy = 0;

            double L;
            double i;
            int Ltype;
            bool b;
            int[] dxfLtype = new int[1];
            int m, n;

            double[] px = new double[1]; double[] py = new double[1];


            //图形颜色和类型
            Ltype = SetCurveColorAndType(m_MapParameters.LineMapCfg.ThisCfg.m_iRegressSettlementCurveType,
                     m_MapParameters.LineMapCfg.ThisCfg.m_cRegressSettlementCurveColor,
                     FunctionsN, dxfLtype);
            // As with the rate curve, DXF export is always solid.
            if (!ToCanvas) Ltype = 0;
            // The selected curve's own colour overrides the one set by SetCurveColorAndType.
            if (m_iCurrentRegressCurve == FunctionsN)
            {
                m_pFun.m_pen.Color = m_pSysconfig.ThisData.iCurrentRegressColor;
                dxfLtype[0] = m_pFun.GetDXFColor(m_pSysconfig.ThisData.iCurrentRegressColor);
            }

            FromDaysGetCurveXY(FunctionsN, m_iStartDrawingDays, px, py);
            x = px[0]; y = py[0];
            // Keeps the integer start column for the vertical range marker drawn at the end of the
            // method.
            m = (int)px[0];
            if (ToCanvas) m_pFun.MoveTo(px[0], py[0]);
            else
            {
                m_Dxf = new TOutLines();
                m_DxfN = m_Dxf;
                m_DxfN.Next = null;
                m_DxfN.Next = new TOutLines();
                m_DxfN = m_DxfN.Next;
                m_DxfN.ThisData.x = px[0];
                m_DxfN.ThisData.y = m_MapParameters.iHeight - py[0];
                m_DxfN.Next = null;
            }
            // Case 0 is solid and case 1 is the canvas-only 10/5 pixel dash described for the rate
            // curve. Any other line type draws no main segment.
            switch (Ltype)
            {
                case 0:
                    for (i = m_iStartDrawingDays; i < m_iEndDrawingDays + 1; i += m_fDrawingStep)
                    {
                        FromDaysGetCurveXY(FunctionsN, i, px, py);
                        if (ToCanvas) m_pFun.LineTo(m_MapParameters.Canvas, px[0], py[0]);
                        else
                        {
                            m_DxfN.Next = new TOutLines();
                            m_DxfN = m_DxfN.Next;
                            m_DxfN.ThisData.x = px[0];
                            m_DxfN.ThisData.y = m_MapParameters.iHeight - py[0];
                            m_DxfN.Next = null;
                        }
                    }
                    if (!ToCanvas) m_DXFR14Form.PolyLineToDxf(m_Dxf, dxfLtype[0]);                       
                    break;
                case 1:
                    b = true;
                    for (i = m_iStartDrawingDays; i < m_iEndDrawingDays + 1; i += m_fDrawingStep)
                    {
                        FromDaysGetCurveXY(FunctionsN, i, px, py);
                        L = 5;
                        if (b)
                        {
                            xx = px[0];
                            yy = py[0];
                            L = 10;
                        }
                        d = Math.Sqrt((x - px[0]) * (x - px[0]) + (y - py[0]) * (y - py[0]));
                        if (d > L)
                        {
                            if (b) b = false;
                            else
                            {
                                m_pFun.MoveTo(px[0], py[0]);
                                b = true;
                            }

                            x = px[0];
                            y = py[0];
                        }
                        else
                        {
                            if (b) m_pFun.LineTo(m_MapParameters.Canvas, xx, yy);
                        }
                    }
                    m_pFun.LineTo(m_MapParameters.Canvas, px[0], py[0]);
                    break;
            }

            // px still holds the last sampled point, so n is the column where the regression range
            // ends.
            n = (int)px[0];
            // The extension is drawn only for the current curve and only when room is left before
            // the right edge.
            if (m_iCurrentRegressCurve == FunctionsN && (int)px[0] < m_MapParameters.iInnerRight - 1)
            {
                if (ToCanvas) m_pFun.MoveTo(px[0], py[0]);
                else
                {
                    m_Dxf = new TOutLines();
                    m_DxfN = m_Dxf;
                    m_DxfN.Next = null;
                    m_DxfN.Next = new TOutLines();
                    m_DxfN = m_DxfN.Next;
                    m_DxfN.ThisData.x = px[0];
                    m_DxfN.ThisData.y = m_MapParameters.iHeight - py[0];
                    m_DxfN.Next = null;
                }
                m_pFun.m_pen.Color = Color.Red;
                b = true;
                // The extension starts at the regression end day, which may lie before the clipped
                // drawing range end.
                for (i = m_pRegressEndPoint.ThisData.Days; i < m_pRegressEndPoint.ThisData.Days + m_MapParameters.LineMapCfg.ThisCfg.m_fPrefictH; i += m_fDrawingStep)
                {
                    FromDaysGetCurveXY(FunctionsN, i, px, py);
                    if (!ToCanvas)
                    {
                        m_DxfN.Next = new TOutLines();
                        m_DxfN = m_DxfN.Next;
                        m_DxfN.ThisData.x = px[0];
                        m_DxfN.ThisData.y = m_MapParameters.iHeight - py[0];
                        m_DxfN.Next = null;
                    }
                    else
                    {
                        // Gap length 2 with dash length 10, the same pattern as the rate-curve
                        // extension.
                        L = 2;
                        if (b)
                        {
                            xx = px[0];
                            yy = py[0];
                            L = 10;
                        }
                        d = Math.Sqrt((x - px[0]) * (x - px[0]) + (y - py[0]) * (y - py[0]));
                        if (d > L)
                        {
                            if (b) b = false;
                            else
                            {
                                m_pFun.MoveTo(px[0], py[0]);
                                b = true;
                            }

                            x = px[0];
                            y = py[0];
                        }
                        else
                        {
                            if (b) m_pFun.LineTo(m_MapParameters.Canvas, xx, yy);
                        }
                    }
                }
                if (ToCanvas) m_pFun.LineTo(m_MapParameters.Canvas, px[0], py[0]);
                else m_DXFR14Form.PolyLineToDxf(m_Dxf, dxfLtype[0]);
            }


            // Leaves the shared pen black after this method returns. The next drawing call must
            // set its own colour.
            m_pFun.m_pen.Color = Color.Black;
            dxfLtype[0] = m_pFun.GetDXFColor(m_pFun.m_pen.Color);
            // A start marker is drawn only when the curve does not begin at the left edge (more
            // than 1 pixel inside).
            if (m > m_MapParameters.iInnerLeft + 1)
            {
                if (ToCanvas)
                {
                    m_pFun.MoveTo(m, m_MapParameters.iInnerTop);
                    m_pFun.LineTo(m_MapParameters.Canvas, m, m_MapParameters.iInnerBottom);
                }
                else
                    m_pFun.DrawingALineToDxf(m_MapParameters.DXFR14Form, m_MapParameters.iHeight,
                        dxfLtype[0],
                        m,
                        m_MapParameters.iInnerTop, m, m_MapParameters.iInnerBottom);
            }
            // An end marker is drawn only when the curve ends more than 1 pixel left of the right
            // edge.
            if (n < m_MapParameters.iInnerRight - 1)
            {
                if (ToCanvas)
                {
                    m_pFun.MoveTo(n, m_MapParameters.iInnerTop);
                    m_pFun.LineTo(m_MapParameters.Canvas, n, m_MapParameters.iInnerBottom);
                }
                else
                    m_pFun.DrawingALineToDxf(m_MapParameters.DXFR14Form, m_MapParameters.iHeight,
                        dxfLtype[0],
                        n,
                        m_MapParameters.iInnerTop, n, m_MapParameters.iInnerBottom);
            }

        }

        /// <summary>
        /// Computes the day range to draw, the day step between samples and the vertical scale of
        /// the current rate curve. It must run before the drawing methods and before
        /// FromDaysGetSpeedCurveXY is used for them.
        /// </summary>
        private void GetDrawingRangeAndStep()
        {
            double[] px=new double[1]; 
            double[] py0=new double[1]; double[] py1 = new double[1];
            m_iStartDrawingDays = m_MapParameters.iDay0;
            // Start is the later of the map origin and the regression start day.
            if (m_pRegressStartPoint.ThisData.Days > m_iStartDrawingDays) m_iStartDrawingDays = m_pRegressStartPoint.ThisData.Days;

            // End is the earlier of the map's right edge in days (truncated to int) and the
            // regression end day.
            m_iEndDrawingDays = (int)(m_MapParameters.iDay0 + m_pCommonMessage.fMaxMapWidth);
            if (m_iEndDrawingDays > m_pRegressEndPoint.ThisData.Days) m_iEndDrawingDays = m_pRegressEndPoint.ThisData.Days;

            // One sample per pixel. For example, fDrawingScaleD = 4 pixels per day gives a step of
            // 0.25 day.
            m_fDrawingStep = 1 / m_MapParameters.fDrawingScaleD;
            // A very large scale (step below 0.0001) falls back to 0.1 day, so the loops do not
            // take millions of steps.
            if (m_fDrawingStep < 0.0001) m_fDrawingStep = 0.1;

            // Makes start equal end when the ranges do not overlap, so the loops draw about one
            // sample.
            if (m_iStartDrawingDays > m_iEndDrawingDays) m_iStartDrawingDays = m_iEndDrawingDays;

            // Resets the scale and minimum first, because FromDaysGetSpeedCurveXY reads them while
            // computing the new ones.
            m_fSpeedScaleH = m_MapParameters.fDrawingScaleH;
            //当前处理的的回归函数坐标也得变
            m_fMinSpeedH = 0;
            // m_iCurrentRegressCurve is -100 when nothing was fitted, which skips the rescale.
            if (m_iCurrentRegressCurve >= 0)
            {
                FromDaysGetSpeedCurveXY(m_iCurrentRegressCurve, m_iStartDrawingDays, px, py0);
                FromDaysGetSpeedCurveXY(m_iCurrentRegressCurve, m_iEndDrawingDays, px, py1);

                // Undoes the label offset and the scale to return from pixels to rate values. The
                // values pass through the clamp, so they are limited to what fits the inner
                // rectangle.
                py0[0] -= m_MapParameters.iInnerTop + 2 * m_MapParameters.iNoteFontHeight;
                py0[0] /= m_fSpeedScaleH;
                py1[0] -= m_MapParameters.iInnerTop + 2 * m_MapParameters.iNoteFontHeight;
                py1[0] /= m_fSpeedScaleH;

                // The rate curve gets 80% of the value band's pixel height, minus the two-line
                // label band.
                px[0] = 0.8 * (m_MapParameters.iMaxH - m_MapParameters.iMinH) * m_MapParameters.fDrawingScaleH - 2 * m_MapParameters.iNoteFontHeight;
                if (Math.Abs(py0[0] - py1[0]) > 0.0001)
                {
                    // Maps the start rate to the bottom of that band and the end rate to its top.
                    // With v0=5, v1=1 and 200 pixels available, the scale is 50, and v0 lands 200
                    // pixels below the label band.
                    m_fSpeedScaleH = px[0] / (py0[0] - py1[0]);
                    m_fMinSpeedH = py1[0];
                }
            }
        }

        /// <summary>
        /// Maps a day to a pixel point on the rate curve. It uses m_fMinSpeedH and m_fSpeedScaleH
        /// from GetDrawingRangeAndStep and clamps the point to the inner rectangle.
        /// </summary>
        private void FromDaysGetSpeedCurveXY(int FunctionsN, double fDays, double[] xx, double[] yy)
        {
            double x, y;
            if (FunctionsN == 19)
                y = GetALLFunctionsSpeedY(fDays);
            else
                y = GetFunctionsSpeedY(fDays, FunctionsN);

            // The curve starts two note-font heights below the inner top, which leaves room for
            // the value and unit labels.
            y = (y - m_fMinSpeedH) * m_fSpeedScaleH + m_MapParameters.iInnerTop + 2 * m_MapParameters.iNoteFontHeight;
            x = (fDays - m_MapParameters.iDay0) * m_MapParameters.fDrawingScaleD + m_MapParameters.iInnerLeft;

            if (x < m_MapParameters.iInnerLeft) x = m_MapParameters.iInnerLeft;
            if (x > m_MapParameters.iInnerRight) x = m_MapParameters.iInnerRight;
            if (y < m_MapParameters.iInnerTop) y = m_MapParameters.iInnerTop;
            if (y > m_MapParameters.iInnerBottom) y = m_MapParameters.iInnerBottom;
            xx[0] = x;
            yy[0] = y;
        }
      
        /// <summary>
        /// Returns the negated derivative of each form in GetFunctionsY with respect to the
        /// shifted, scaled x, matching that method's sign inversion.
        /// </summary>
        private double GetFunctionsSpeedY(double x, int FunctionsN)
        {
            double result = 0;

            // X仍为期数，则要变成时间 。
            x = x * m_fRegDays;
            // X0为坐标
            //此函数计算时，由回归曲线本身返回，不用加上 +X0+X1*N;
            // 因为加上，实际上让回归曲线的起点值是固定的为0，显然不符合实际情况。
            x += RegressX0[FunctionsN];
            double mm;


            switch (FunctionsN)
            {
                case 0:
                    // A line has a constant slope equal to its first coefficient.
                    result = m_fFunctionsParamaters[0, 1];
                    break;
                case 1:
                    result = m_fFunctionsParamaters[1, 1] * m_fFunctionsParamaters[1, 2] * Math.Pow(x, m_fFunctionsParamaters[1, 2] - 1);
                    break;
                case 2:
                    mm = 1 + m_fFunctionsParamaters[2, 2] * Math.Pow(x, m_fFunctionsParamaters[2, 3]);
                    mm *= mm;
                    // The squared denominator falling to 0.000001 or below returns 0 instead of
                    // dividing. Cases 5 and 6 use the same pattern with their own thresholds.
                    if (mm > 0.000001)
                        result = -m_fFunctionsParamaters[2, 1] * m_fFunctionsParamaters[2, 2] * m_fFunctionsParamaters[2, 3] * Math.Pow(x, m_fFunctionsParamaters[2, 3] - 1) / mm;
                    else
                        result = 0;
                    break;
                case 3:
                    result = m_fFunctionsParamaters[3, 1] * m_fFunctionsParamaters[3, 2] * Math.Exp(x * m_fFunctionsParamaters[3, 2]);
                    break;
                case 4:
                    // Derivative of a·e^(b/x). At x=0 both the exponent and the division are
                    // infinite.
                    result = -m_fFunctionsParamaters[4, 1] * m_fFunctionsParamaters[4, 2] * Math.Exp(m_fFunctionsParamaters[4, 2] / x) / (x * x);
                    break;
                case 5:
                    mm = 1 + m_fFunctionsParamaters[5, 2] * Math.Exp(x * m_fFunctionsParamaters[5, 3]);
                    mm *= mm;
                    if (mm > 0.000001)
                        result = -m_fFunctionsParamaters[5, 1] * m_fFunctionsParamaters[5, 2] * m_fFunctionsParamaters[5, 3] * Math.Exp(x * m_fFunctionsParamaters[5, 3]) / mm;
                    else
                        result = 0;
                    break;
                case 6:
                    mm = m_fFunctionsParamaters[6, 1] + m_fFunctionsParamaters[6, 2] * Math.Exp(-x);
                    mm *= mm;
                    if (mm > 0.00001)
                        result = m_fFunctionsParamaters[6, 2] * Math.Exp(-x) / mm;
                    else
                        result = 0;

                    break;
                case 7:
                    result = Math.Log(x);
                    // Derivative of a + b/ln x, which is -b/(x·ln²x). At x=1 it divides by zero.
                    result = -m_fFunctionsParamaters[7, 2] / (x * result * result);
                    break;
                case 8:
                    result = m_fFunctionsParamaters[8, 2] / x;
                    break;
                case 9:
                    mm = m_fFunctionsParamaters[9, 2] + m_fFunctionsParamaters[9, 1] * x;
                    mm *= mm;
                    // Unlike GetFunctionsY, which returns 1000 on a near-zero denominator, the
                    // rate returns 0 here.
                    if (mm < 0.00001)
                        result = 0;
                    else
                        result = m_fFunctionsParamaters[9, 2] / (mm);
                    break;
                case 10:
                    mm = m_fFunctionsParamaters[10, 2] + x;
                    mm *= mm;
                    if (mm < 0.00001)
                        result = 0;
                    else
                        result = m_fFunctionsParamaters[10, 1] * m_fFunctionsParamaters[10, 2] / (mm);
                    break;
                case 11:
                    mm = m_fFunctionsParamaters[11, 1] * Math.Exp(m_fFunctionsParamaters[11, 2] * x);
                    result = mm * (1 + x * m_fFunctionsParamaters[11, 2]);
                    break;
                case 12:
                    result = -m_fFunctionsParamaters[12, 1] * m_fFunctionsParamaters[12, 2] * Math.Exp(x * m_fFunctionsParamaters[12, 2]);
                    break;
                case 13:  // 多项式回归
                    result = 0;
                    for (int i = 1; i < m_iPolyEcof + 1; i++)
                        result += i * m_fPoly[i] * Math.Pow(x, i - 1); // 当pow(0,0)的时候是等于1
                    break;
                case 14: // 傅立叶级数
                    break;
            }

            // Negated because GetFunctionsY subtracts the fitted function from RegressY0.
            return -result;

        }

        //=======图形大小和图形输出=====
        private void SetMapForm()
        {
            // Computes the inner drawing rectangle from the margins, the scales and the value
            // ranges. It copies the scales into m_pCommonMessage, lets m_pFun size the map, and
            // sets the scroll ranges from the size it reports.
            m_pFun.SetMapParameters(m_pCommonMessage, m_MapParameters);

            // When only the load line type is shown, the top of the inner area moves down by the
            // height of the T band, fDrawingScaleT·(iMaxT−iMinT).
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine && m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                m_MapParameters.iMapInnerTop = (int)(m_pCommonMessage.fTopMargin + m_MapParameters.fDrawingScaleT * (m_MapParameters.iMaxT - m_MapParameters.iMinT));
            else
                m_MapParameters.iMapInnerTop = (int)m_pCommonMessage.fTopMargin;
            // Bottom equals the top plus the height of the value band plus fMaxMapHeight.
            m_MapParameters.iMapInnerBottom = (int)(m_MapParameters.iMapInnerTop + m_MapParameters.fDrawingScaleH * (m_MapParameters.iMaxH - m_MapParameters.iMinH) + m_pCommonMessage.fMaxMapHeight);
            m_MapParameters.iMapInnerLeft = (int)m_pCommonMessage.fLeftMargin;
            // Right equals the left margin plus the map width in days times the pixels per day.
            m_MapParameters.iMapInnerRight = (int)(m_MapParameters.iMapInnerLeft + m_MapParameters.fDrawingScaleD * m_pCommonMessage.fMaxMapWidth);
            m_pCommonMessage.fMapScale = m_MapParameters.fDrawingScaleD;
            m_pCommonMessage.fHScale = m_MapParameters.fDrawingScaleH;
            m_pCommonMessage.fTScale = m_MapParameters.fDrawingScaleT;
            m_pFun.FromScaleSetSize(m_pCommonMessage);
            // Read after FromScaleSetSize runs, with 50 extra pixels so the map edge can be
            // scrolled fully into view.
            HorizontalScroll.Maximum = m_pCommonMessage.iMapWidth + 50;
            VerticalScroll.Maximum = m_pCommonMessage.iMapHeight + 50;
        }

        /// <summary>
        /// Fits every enabled function once, ranks the acceptable ones into m_iRegressDrawingList
        /// and the combobox, and, if any exist, also fits combined function 19.
        /// </summary>
        void RegressExecute()
        {
           
            // m_bRegressed is set before anything else, so a later call does nothing even if the
            // range check fails.
            if (m_bRegressed)
                return;
            m_bRegressed = true;

            if (!GetRegressRange())
                return;
            int i;
            // Only flags 0–18 are read here. Flag 19 is set further down, only after ranking.
            for (i = 0; i < 19; i++)
                if (m_MapParameters.LineMapCfg.ThisCfg.m_bRegressFunction[i])
                    RegressFunctions(i);
            // regress first, then select the reg curves to draw.
            // the results are saved in m_iRegressDrawingList
            int j, number;
            int k = 0;
            // Each pass picks the function with the smallest column 6 among those whose column 0
            // lies in (50, 200). Column 6 must be below 1000 to qualify, and the loop stops when
            // no candidate is left.
            for (i = 0; i < 19; i++)
            {
                double m = 1000;
                number = -1;
                for (j = 0; j < 19; j++)
                    if (m_fFunctionsParamaters[j, 0] > 50.0 && m_fFunctionsParamaters[j, 0] < 200.0 && m_fFunctionsParamaters[j, 6] < m)
                    {
                        m = m_fFunctionsParamaters[j, 6];
                        number = j;
                    }
                // regress functions ordered by their coefficients
                if (number < 0)
                {
                    break;
                }
                // Writing 500 into column 0 removes the chosen function from later passes. This
                // overwrites the fitted value, which is why regression runs only once.
                m_fFunctionsParamaters[number, 0] = 500;
                m_iRegressDrawingList[k] = number;
                k++;
                // Sets m_cComboboxText, which the string below appends, so it must come first.
                SetRegressFunctionName(number);

                // show regress results at combobox  
                String str;
                // The item shows column 6 as m0 (2 decimals), column 12 as R (3 decimals) and
                // column 13 as F (2 decimals), followed by the function name.
                str = "m0=" + m_fFunctionsParamaters[number, 6].ToString("F2") + "R=" + m_fFunctionsParamaters[number, 12].ToString("F3") + "F=" + m_fFunctionsParamaters[number, 13].ToString("F2") + m_cComboboxText;
                comboBox1.Items.Add(str);
            }
            if (comboBox1.Items.Count > 0)
            {
           
                comboBox1.Visible = true;
                comboBox1.SelectedIndex = 0;
                m_MapParameters.bHaveRegressed = true;
                // The best-ranked function becomes the current curve, matching the combobox's
                // first item.
                m_iCurrentRegressCurve = m_iRegressDrawingList[0];

                // The flag is enabled before RegressFunctions(19) is called. Putting 19 in the
                // last list slot keeps it out of the 0–18 loops in the weighting methods.
                m_MapParameters.LineMapCfg.ThisCfg.m_bRegressFunction[19] = true;
                RegressFunctions(19);
                m_iRegressDrawingList[19] = 19;
                comboBox1.Items.Add("综合函数");
            }
            else
            {
          
                comboBox1.Visible = false;
                // -100 marks that there is no current curve, so the >= 0 test in
                // GetDrawingRangeAndStep skips rescaling.
                m_iCurrentRegressCurve = -100;
                m_MapParameters.bHaveRegressed = false;
                m_MapParameters.LineMapCfg.ThisCfg.m_bRegressFunction[19] = false;
            }
        }

        /// <summary>
        /// Sets m_cComboboxText to the display name of a function index. Indices 15–18 match no
        /// case and leave the previous text unchanged.
        /// </summary>
        void SetRegressFunctionName(int Functions)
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
                    // The degree is written with two digits, so m_iPolyEcof=3 gives "03" inside
                    // the name. The Fourier name below does the same.
                    m_cComboboxText = "多项式(" + m_iPolyEcof.ToString("D2") + "次)";
                    break;
                case 14:
                    m_cComboboxText = "富立叶级数(" + m_iFourierEcof.ToString("D2") + "次)";
                    break;
                case 19:
                    m_cComboboxText = "综合函数";
                    break;

            }
        }
    }
}
