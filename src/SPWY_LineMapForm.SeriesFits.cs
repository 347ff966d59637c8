/*
 * Fits the settlement readings H in m_pPointData over a chosen run of observations with an
 * exponential-approach curve, a polynomial and a Fourier series, and merges the fitted models into
 * one weighted result. It also draws the load series and point marks on the map. GetRegressRange
 * must run first: it fixes the start and end nodes of the linked point list, the point count and
 * the per-model offsets RegressX0 and RegressY0 that every fit reads. Each fit writes one row of
 * m_fFunctionsParamaters: column 0 is 100 on success and 0 otherwise, column 6 holds a residual
 * error, column 12 a correlation coefficient and column 13 an F-type statistic. The fits share
 * m_fNormalA as scratch space for normal equations, which JFC solves in place.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Settlement10x
{
  	public partial class SPWY_LineMapForm : System.Windows.Forms.Form
    {
        #region 曲线回归函数

        /// <summary>  对单个数据通过求函数进行拟合  </summary>
        private void RegressFunctions12(int FunctionsN)
        {
            // Fits y = A*(1 - exp(B*t)) with y = -H and t = Days*m_fRegDays + c, solving for A, B
            // and the time shift c. A log-linear fit seeds A and B, then damped Gauss-Newton
            // passes refine all three. On success A and B go to columns 1 and 2, and c goes to
            // RegressX0.
            int I, J, K;
            double tempH, tempTime, TempA2, TempA3;
            double[] fAARegress = new double[4];
            double[] XXB = new double[5];

            // Column 0 stays 0, meaning no fit, on every early return; only the tail of the method
            // sets it to 100.
            m_fFunctionsParamaters[FunctionsN, 0] = 0;

            if (m_iRegressPointsNo < 3) return;

            // The incoming RegressY0 is at least |H| at every point (see GetRegressRange). It is
            // kept in fAARegress[0] only for seeding; from here on this model works on y = -H with
            // no offset.
            RegressX0[FunctionsN] = 0;
            fAARegress[0] = RegressY0[FunctionsN];
            RegressY0[FunctionsN] = 0;

            double TempValueX = 0, TempValueY = 0, TempValueX2 = 0, TempValueXY = 0;
            TSettlementPointData p = m_pRegressStartPoint;
            while (p != m_pRegressEndPoint.Next)
            {
                tempTime = p.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                tempH = RegressY0[FunctionsN] - p.ThisData.H;
                // Seeding fits ln(Y0 + H) as a straight line in t, and the intercept and slope
                // become the starting ln A and B.
                tempH = Math.Log(fAARegress[0] - tempH);
                TempValueX += tempTime;
                TempValueY += tempH;
                TempValueX2 += (tempTime * tempTime);
                TempValueXY += (tempTime * tempH);
                p = p.Next;
            }
    				 
            // Least-squares determinant n*Σt² - (Σt)². It is zero when all points share one t:
            // three points at t = 5 give 3*75 - 15*15 = 0, and the method gives up.
            TempA3 = m_iRegressPointsNo * TempValueX2 - TempValueX * TempValueX;
            if (Math.Abs(TempA3) < 1e-6) return;
            tempTime = (TempValueX2 * TempValueY - TempValueX * TempValueXY) / TempA3;
            tempH = (m_iRegressPointsNo * TempValueXY - TempValueX * TempValueY) / TempA3;
            fAARegress[0] = Math.Exp(tempTime);
            fAARegress[1] = tempH;
            fAARegress[2] = 0;

            // At most 1501 passes. Each rebuilds the 3x3 normal equations in rows and columns 1..3
            // of m_fNormalA, with the right-hand side in column 4 as JFC expects.
            for (J = 0; J < 1501; J++)
            {
                for (I = 0; I < 7; I++)
                {
                    for (K = 0; K < 7; K++) m_fNormalA[I, K] = 0;
                }
                p = m_pRegressStartPoint;
                while (p != m_pRegressEndPoint.Next)
                {
                    // The shift under test, fAARegress[2], is applied here rather than RegressX0,
                    // so each pass sees the current estimate.
                    tempTime = p.ThisData.Days * m_fRegDays + fAARegress[2];
                    tempH = RegressY0[FunctionsN] - p.ThisData.H;
                    // Gives up before exp(B*t) nears the double range limit of about e^709, where
                    // the sums would become infinite.
                    if (Math.Abs(fAARegress[1] * tempTime) > 713) return;
                    try
                    {
                        TempA3 = Math.Exp(fAARegress[1] * tempTime);
                    }
                    catch (System.Exception ex1)
                    {
                        return;
                    }
                    // Partial derivatives of A*(1 - e^(Bt)) with respect to A, B and c, with
                    // TempA3 holding e^(Bt).
                    XXB[1] = 1 - TempA3;
                    XXB[2] = -fAARegress[0] * TempA3 * tempTime;
                    XXB[3] = -fAARegress[0] * fAARegress[1] * TempA3;
                    // Residual of the current model at this point; its products with the
                    // derivatives build column 4.
                    TempA2 = tempH - fAARegress[0] * (1 - TempA3);
                    for (I = 1; I < 4; I++)
                    {
                        m_fNormalA[I, 4] = m_fNormalA[I, 4] + XXB[I] * TempA2;
                        for (K = 1; K < 4; K++)
                        {
                            m_fNormalA[I, K] = m_fNormalA[I, K] + XXB[I] * XXB[K];
                        }
                    }
                    p = p.Next;
                }
                // Fixed amounts on the diagonal damp the step so a nearly singular system still
                // yields a bounded correction.
                m_fNormalA[1, 1] = m_fNormalA[1, 1] + 0.0001;
                m_fNormalA[2, 2] = m_fNormalA[2, 2] + 0.1;
                m_fNormalA[3, 3] = m_fNormalA[3, 3] + 0.1;
                // True means a pivot below 1e-7, so the fit is abandoned with column 0 still 0.
                // Otherwise column 4 now holds the corrections to A, B and c.
                if (JFC(m_fNormalA, 3)) return;
                fAARegress[0] = fAARegress[0] + m_fNormalA[1, 4];
                fAARegress[1] = fAARegress[1] + m_fNormalA[2, 4];
                fAARegress[2] = fAARegress[2] + m_fNormalA[3, 4];
                // Converges when each correction of this pass is smaller than its tolerance.
                if (Math.Abs(m_fNormalA[1, 4]) < 0.0001 &&
                    Math.Abs(m_fNormalA[2, 4]) < 0.001 &&
                    Math.Abs(m_fNormalA[3, 4]) < 0.001)
                {
                    break;
                }
            }
            // J exceeds 1500 only when no pass met the tolerances, so an unconverged fit is not
            // stored.
            if (J > 1500) return;
            m_fFunctionsParamaters[FunctionsN, 1] = fAARegress[0];
            m_fFunctionsParamaters[FunctionsN, 2] = fAARegress[1];
            RegressX0[FunctionsN] = fAARegress[2];

            // RegressY0 is now 0, so the mean is that of -H, matching the y used in the sums
            // below.
            CalculatMeanY(FunctionsN);
            TempA2 = 0; TempA3 = 0;
            p = m_pRegressStartPoint;
            while (p != m_pRegressEndPoint.Next)
            {
                tempTime = p.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                tempH = RegressY0[FunctionsN] - p.ThisData.H;
                TempValueX = Math.Exp(fAARegress[1] * tempTime);
                TempValueY = tempH - fAARegress[0] * (1 - TempValueX);
                TempA2 += TempValueY * TempValueY;
                TempA3 += (tempH - m_fMeanY[FunctionsN]) * (tempH - m_fMeanY[FunctionsN]);
                p = p.Next;
            }
            // Three parameters leave n - 3 degrees of freedom: SSE 0.12 over 6 points gives
            // sqrt(0.12/3) = 0.2. With exactly 3 points the errors are set to the marker 99.99.
            if (m_iRegressPointsNo - 3 > 0)
            {
                TempValueY = Math.Sqrt(TempA2 / (m_iRegressPointsNo - 3));
                m_fFunctionsParamaters[FunctionsN, 6] = TempValueY;
                m_fFunctionsParamaters[FunctionsN, 7] = TempValueY * Math.Sqrt(Math.Abs(m_fNormalA[1, 1]));
                m_fFunctionsParamaters[FunctionsN, 8] = TempValueY * Math.Sqrt(Math.Abs(m_fNormalA[2, 2]));
            }
            else
            {
                m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
            }
            // R = sqrt(1 - SSE/SST), so SSE 2 and SST 10 give sqrt(0.8) ≈ 0.894. A near-zero SSE
            // counts as a perfect fit, and a near-zero SST as no fit.
            if (TempA2 < 1e-5) m_fFunctionsParamaters[FunctionsN, 12] = 1;
            else if (TempA3 < 1e-5) m_fFunctionsParamaters[FunctionsN, 12] = 0;
            else
            {
                TempValueY = 1 - TempA2 / TempA3;
                if (TempValueY > 0) m_fFunctionsParamaters[FunctionsN, 12] = Math.Sqrt(1 - TempA2 / TempA3);
                else m_fFunctionsParamaters[FunctionsN, 12] = 0;
            }
            // Fits with R below 0.618 are rejected and leave column 0 at 0.
            if (m_fFunctionsParamaters[FunctionsN, 12] < 0.618) return;
            m_fFunctionsParamaters[FunctionsN, 0] = 100;
            TempValueY = m_fFunctionsParamaters[FunctionsN, 12] * m_fFunctionsParamaters[FunctionsN, 12];
            // F-type statistic R²(n - 3)/(1 - R²): R = 0.9 with 10 points gives 0.81*7/0.19 ≈
            // 29.8. It is 0 when R² is within 1e-5 of 1.
            if (Math.Abs(1 - TempValueY) > 1e-5)
                m_fFunctionsParamaters[FunctionsN, 13] = TempValueY * (m_iRegressPointsNo - 3) / (1 - TempValueY);
            else
                m_fFunctionsParamaters[FunctionsN, 13] = 0;
        }

       /// <summary>  对单个数据通过求多项式函数进行拟合  </summary>
        private void RegressFunctions13(int FunctionsN)
        {
            // Fits y = -H as a polynomial in t = Days*m_fRegDays + 1, raising the degree from 1 to
            // at most 7 and at most n - 1. The degree with the best correlation is kept in
            // m_fPoly, m_iPolyEcof and m_fPolym.
            int i, j, k, MaxN;
            int ii, bYes;
            double tempH, tempTime, TempV;
            double[] fAARegress = new double[16];
            double[] XXB = new double[16];
            double TempValueX, TempValueY, TempValueX2, TempValueXY;
            double VV = 0, TO = 0, R;

            m_fFunctionsParamaters[FunctionsN, 0] = 0;
            if (m_iRegressPointsNo < 3) return;

            // All 15 coefficients start at 0, so each newly added degree begins with its top
            // coefficient at 0 and the lower ones carried over.
            RegressX0[FunctionsN] = 1;
            RegressY0[FunctionsN] = 0;
            for (i = 0; i < 15; i++) fAARegress[i] = 0;

            TempValueX = 0; TempValueY = 0;
            TempValueX2 = 0; TempValueXY = 0;
            TSettlementPointData p = m_pRegressStartPoint;
            while (p != m_pRegressEndPoint.Next)
            {
                tempTime = p.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                tempH = RegressY0[FunctionsN] - p.ThisData.H;
                TempValueX += tempTime;
                TempValueY += tempH;
                TempValueX2 += (tempTime * tempTime);
                TempValueXY += (tempTime * tempH);
                p = p.Next;
            }
            TempV = m_iRegressPointsNo * TempValueX2 - TempValueX * TempValueX;
            if (Math.Abs(TempV) < 1e-6) return;
            tempTime = (TempValueX2 * TempValueY - TempValueX * TempValueXY) / TempV;
            tempH = (m_iRegressPointsNo * TempValueXY - TempValueX * TempValueY) / TempV;
            // Straight-line least squares seeds the constant and linear coefficients.
            fAARegress[0] = tempTime;
            fAARegress[1] = tempH;

            // -1 is below any R computed below, so any degree that reaches the comparison is
            // recorded as the best so far.
            m_fFunctionsParamaters[FunctionsN, 12] = -1;
            CalculatMeanY(FunctionsN);

            // Degrees 1 to MaxN - 1 are tried: 10 points give degrees 1..7, and 4 points give
            // 1..3.
            MaxN = m_iRegressPointsNo;
            if (MaxN > 8) MaxN = 8;
            for (i = 1; i < MaxN; i++)
            {
                for (ii = 0; ii < 5; ii++)	//最多迭代5次
                {
                    for (j = 0; j < 15; j++)
                    {
                        for (k = 0; k < 15; k++) m_fNormalA[j, k] = 0;
                    }
                    // VV and TO are summed from the coefficients as they stand before this pass's
                    // correction is applied.
                    VV = 0;
                    TO = 0;
                    p = m_pRegressStartPoint;
                    while (p != m_pRegressEndPoint.Next)
                    {
                        tempTime = p.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                        tempH = RegressY0[FunctionsN] - p.ThisData.H;
                        // XXB[1..i+1] hold t^0..t^i, the derivative of the polynomial for each
                        // coefficient; TempV ends as the current residual.
                        for (j = 0; j < i + 1; j++) XXB[j + 1] = Math.Pow(tempTime, j);
                        TempV = 0;
                        for (j = 0; j < i + 1; j++) TempV += fAARegress[j] * Math.Pow(tempTime, j);
                        TempV = tempH - TempV;
                        VV += TempV * TempV;
                        TO += (tempH - m_fMeanY[FunctionsN]) * (tempH - m_fMeanY[FunctionsN]);
                        for (j = 1; j < i + 2; j++)
                        {
                            // Normal equations of size i + 1 fill rows and columns 1..i+1, with
                            // the right-hand side in column i + 2, the layout JFC(..., i + 1)
                            // reads.
                            m_fNormalA[j, i + 2] = m_fNormalA[j, i + 2] + XXB[j] * TempV;
                            for (k = 1; k < i + 2; k++)
                            {
                                m_fNormalA[j, k] = m_fNormalA[j, k] + XXB[j] * XXB[k];
                            }
                        }
                        p = p.Next;
                    }
                    // A singular system stops the passes for this degree and keeps the
                    // coefficients reached so far.
                    if (JFC(m_fNormalA, i + 1)) break;

                    for (j = 0; j < i + 1; j++)
                    {
                        fAARegress[j] = fAARegress[j] + m_fNormalA[j + 1, i + 2];
                    }
                    // Passes end once every correction is at most 1e-5. The model is linear in its
                    // coefficients, so one pass normally suffices.
                    bYes = 0;
                    for (j = 0; j < i + 1; j++)
                        if (Math.Abs(m_fNormalA[j + 1, i + 2]) > 1e-5) bYes = 1;
                    if (bYes == 0) break; //bYes==0表示迭代方程的系数已很小了，迭代结束
                }
                // A top coefficient below 1e-4 in size ends the search before this degree is
                // scored, so no higher degree is tried.
                if (Math.Abs(fAARegress[i]) < 0.0001) break;
                if (VV < 1e-5) R = 1;
                else if (TO < 1e-5) R = 0;
                else
                {
                    tempTime = 1 - VV / TO;
                    if (tempTime > 0) R = Math.Sqrt(1 - VV / TO);
                    else R = 0;
                }
                // Only a strict improvement replaces the stored best polynomial, its degree and
                // the per-coefficient errors.
                if (R > m_fFunctionsParamaters[FunctionsN, 12])	//一般拟合结果都是随着拟合次数增加而增大
                {
                    for (j = 0; j < 15; j++) m_fPoly[j] = fAARegress[j];
                    m_iPolyEcof = i;
                    m_fFunctionsParamaters[FunctionsN, 12] = R;
                    // This interim column-13 value uses R itself; when the fit is accepted after
                    // the loop, it is replaced by the R-squared form.
                    if (Math.Abs(1 - R) > 1e-5)
                        m_fFunctionsParamaters[FunctionsN, 13] = R * (m_iRegressPointsNo - 2) / (1 - R);
                    else
                        m_fFunctionsParamaters[FunctionsN, 13] = 0;
                    m_fFunctionsParamaters[FunctionsN, 0] = 100;
                    // Degree i has i + 1 coefficients, so the error needs more points than that.
                    // m_fPolym scales the error by diagonal entries left in m_fNormalA by the last
                    // solve.
                    if (m_iRegressPointsNo - (i + 1) > 0)
                    {
                        tempTime = Math.Sqrt(VV / (m_iRegressPointsNo - (i + 1)));
                        m_fFunctionsParamaters[FunctionsN, 6] = tempTime;
                        for (j = 0; j < 14; j++)
                            m_fPolym[j] = tempTime * Math.Sqrt(Math.Abs(m_fNormalA[j + 1, j + 1]));
                    }
                    else
                        m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
                }
            }
            // The best polynomial still needs R of at least 0.618. Because column 12 began at -1,
            // an accepted result always comes from this call's search, so m_iPolyEcof matches it.
            if (m_fFunctionsParamaters[FunctionsN, 12] < 0.618) { m_fFunctionsParamaters[FunctionsN, 0] = 0; return; }
            m_fFunctionsParamaters[FunctionsN, 0] = 100;	//已找到合适的多项式		
            VV = m_fFunctionsParamaters[FunctionsN, 12] * m_fFunctionsParamaters[FunctionsN, 12];
            // F-type statistic with n - degree - 1 degrees of freedom: R = 0.95, 12 points and
            // degree 2 give 0.9025*9/0.0975 ≈ 83.3.
            if (Math.Abs(1 - VV) > 1e-5)
                m_fFunctionsParamaters[FunctionsN, 13] = VV * (m_iRegressPointsNo - m_iPolyEcof - 1) / (1 - VV);
            else
                m_fFunctionsParamaters[FunctionsN, 13] = 0;
        }

		#region//傅立叶 相关系数 = Sqrt(1 - VV(残差平方和) / TO(总离差平方和))
        /// <summary>  对单个数据通过求傅立叶函数进行拟合  </summary>
		#endregion
        private void RegressFunctions14(int FunctionsN)
        {
            // Fits y = RegressY0 - H with a0 + Σ(a_k cos kt + b_k sin kt), where t =
            // Days*m_fRegDays + RegressX0. Harmonics are added one at a time, and the best set is
            // kept in m_fFourier, m_iFourierEcof and m_fFourierm. Unlike the other fits, it uses
            // the offsets GetRegressRange stored for this row unchanged.
            int i, j, k, MaxN;
            int ii, bYes;
            double tempH, tempTime;
            double[] fAARegress = new double[16];
            double[] XXB = new double[16];
            double TempValueX, TempValueY, TempValueXY;
            double VV = 0, TO = 0, R;

            m_fFunctionsParamaters[FunctionsN, 0] = 0;
            if (m_iRegressPointsNo < 3) return;

            for (i = 0; i < 15; i++) fAARegress[i] = 0;

            TempValueX = 0; TempValueY = 0; TempValueXY = 0;
            TSettlementPointData p = m_pRegressStartPoint;
            while (p != m_pRegressEndPoint.Next)
            {
                tempTime = p.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                tempH = RegressY0[FunctionsN] - p.ThisData.H;
                TempValueX += tempH;
                TempValueXY += tempH * Math.Cos(tempTime);
                TempValueY += tempH * Math.Sin(tempTime);
                p = p.Next;
            }
            // Seeds follow the discrete Fourier formulas: a0 is the mean of y, and the first
            // cosine and sine coefficients are 2/n times Σ y cos t and Σ y sin t.
            fAARegress[0] = TempValueX / m_iRegressPointsNo;
            fAARegress[1] = 2 * TempValueXY / m_iRegressPointsNo;
            fAARegress[2] = 2 * TempValueY / m_iRegressPointsNo;

            m_fFunctionsParamaters[FunctionsN, 12] = -1;
            CalculatMeanY(FunctionsN);

            // Harmonics 1 to MaxN - 1 are tried, with MaxN = min(n/2, 6). 7 points allow 1 and 2;
            // 3 points allow none, so column 12 stays -1 and the fit fails.
            MaxN = m_iRegressPointsNo / 2;
            if (MaxN > 6) MaxN = 6;
            for (i = 1; i < MaxN; i++)
            {
                for (ii = 0; ii < 5; ii++)	//最多迭代5次
                {
                    for (j = 0; j < 15; j++)
                    {
                        for (k = 0; k < 15; k++) m_fNormalA[j, k] = 0;
                    }
                    VV = 0;
                    TO = 0;
                    p = m_pRegressStartPoint;
                    while (p != m_pRegressEndPoint.Next)
                    {
                        tempTime = p.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                        tempH = RegressY0[FunctionsN] - p.ThisData.H;

                        // For i harmonics the basis is XXB[1] = 1 followed by cos and sin of each
                        // multiple of t, giving 2i + 1 columns. Their coefficients sit one index
                        // lower in fAARegress: cosine at 2j+1 and sine at 2j+2.
                        XXB[1] = 1;
                        for (j = 0; j < i; j++)
                        {
                            XXB[2 * j + 2] = Math.Cos((j + 1) * tempTime);
                            XXB[2 * j + 3] = Math.Sin((j + 1) * tempTime);
                        }

                        // Residual of the current series at this point.
                        TempValueXY = fAARegress[0];
                        for (j = 0; j < i; j++)
                            TempValueXY += fAARegress[2 * j + 1] * Math.Cos((j + 1) * tempTime) + fAARegress[2 * j + 2] * Math.Sin((j + 1) * tempTime);

                        TempValueXY = tempH - TempValueXY;
                        VV += TempValueXY * TempValueXY;
                        TO += (tempH - m_fMeanY[FunctionsN]) * (tempH - m_fMeanY[FunctionsN]);
                        for (j = 1; j < 2 * i + 2; j++)
                        {
                            m_fNormalA[j, 2 * i + 2] = m_fNormalA[j, 2 * i + 2] + XXB[j] * TempValueXY;
                            for (k = 1; k < 2 * i + 2; k++)
                            {
                                m_fNormalA[j, k] = m_fNormalA[j, k] + XXB[j] * XXB[k];
                            }
                        }
                        p = p.Next;
                    }
                    // There are 2i + 1 unknowns with the right-hand side in column 2i + 2; a
                    // singular system stops the passes for this harmonic count.
                    if (JFC(m_fNormalA, 2 * i + 1)) break;

                    for (j = 0; j < 2 * i + 1; j++)
                    {
                        fAARegress[j] = fAARegress[j] + m_fNormalA[j + 1, 2 * i + 2];
                    }
                    bYes = 0;
                    for (j = 0; j < 2 * i + 1; j++)
                        if (Math.Abs(m_fNormalA[j + 1, 2 * i + 2]) > 1e-5) bYes = 1;
                    if (bYes == 0) break; //bYes==0表示迭代方程的系数已很小了，迭代结束
                }
                if (VV < 1e-5) R = 1;
                else if (TO < 1e-5) R = 0;
                else
                {
                    tempTime = 1 - VV / TO;
                    if (tempTime > 0) R = Math.Sqrt(1 - VV / TO);
                    else R = 0;
                }
                if (R > m_fFunctionsParamaters[FunctionsN, 12])	//一般拟合结果都是随着拟合次数增加而增大
                {
                    for (j = 0; j < 15; j++) m_fFourier[j] = fAARegress[j];
                    m_iFourierEcof = i;
                    m_fFunctionsParamaters[FunctionsN, 12] = R;
                    m_fFunctionsParamaters[FunctionsN, 0] = 100;
                    // 2i + 1 coefficients need more points than that for a residual error; 5
                    // points with one harmonic leave 2 degrees of freedom.
                    if (m_iRegressPointsNo - (2 * i + 1) > 0)
                    {
                        tempTime = Math.Sqrt((VV / (m_iRegressPointsNo - (2 * i + 1))));
                        m_fFunctionsParamaters[FunctionsN, 6] = tempTime; //单位权中误差

                        for (j = 0; j < 14; j++)
                            m_fFourierm[j] = tempTime * Math.Sqrt(Math.Abs(m_fNormalA[j + 1, j + 1]));
                    }
                    else
                        m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
                }
                else
                {
                    // The search stops at the first harmonic count that does not raise R.
                    break;
                }
            }
            if (m_fFunctionsParamaters[FunctionsN, 12] < 0.618) { m_fFunctionsParamaters[FunctionsN, 0] = 0; return; }
            m_fFunctionsParamaters[FunctionsN, 0] = 100;	//已找到合适的傅立叶级数		
            VV = m_fFunctionsParamaters[FunctionsN, 12] * m_fFunctionsParamaters[FunctionsN, 12];
            // Unlike the polynomial, this statistic always uses n - 2 degrees of freedom.
            if (Math.Abs(1 - VV) > 1e-5)
                m_fFunctionsParamaters[FunctionsN, 13] = VV * (m_iRegressPointsNo - 2) / (1 - VV);
            else
                m_fFunctionsParamaters[FunctionsN, 13] = 0;
        }

        /// <summary>  对已求解的回归模型按中误差加权综合  </summary>
        private void RegressFunctions19(int FunctionsN)
        {
            // Combines the models listed in the first 19 entries of m_iRegressDrawingList into
            // this row. Non-negative entries are row numbers in m_fFunctionsParamaters, and each
            // model is weighted by the inverse of its column-6 error.
            m_fFunctionsParamaters[FunctionsN, 0] = 0;

            int i;
            double Times = 0;
            // With no listed model, the combined curve is switched off in the configuration and
            // column 0 stays 0.
            for (i = 0; i < 19; i++)  if (m_iRegressDrawingList[i] >= 0) Times++;
            if (Times < 0.5)
            {
                m_MapParameters.LineMapCfg.ThisCfg.m_bRegressFunction[19] = false;
                return;
            }

            double W = 0;
            for (i = 0; i < 19; i++)
                if (m_iRegressDrawingList[i] >= 0)
                    W += 1.0 / m_fFunctionsParamaters[m_iRegressDrawingList[i], 6];
            // W = 1 / Σ(1/σ_k), so the weights W/σ_k sum to 1.
            W = 1 / W;
            m_fFunctionsParamaters[FunctionsN, 6] = 0;
            m_fFunctionsParamaters[FunctionsN, 12] = 0;
            for (i = 0; i < 19; i++)
                if (m_iRegressDrawingList[i] >= 0)
                {
                    m_fFunctionsParamaters[FunctionsN, 6] = m_fFunctionsParamaters[FunctionsN, 6] + W;
                    // Errors 0.5 and 1.0 with R 0.9 and 0.8 give W = 1/3, column 6 = 2/3 and
                    // column 12 = (2*0.9 + 1*0.8)/3 ≈ 0.867.
                    m_fFunctionsParamaters[FunctionsN, 12] = m_fFunctionsParamaters[FunctionsN, 12] + W / m_fFunctionsParamaters[m_iRegressDrawingList[i], 6] * m_fFunctionsParamaters[m_iRegressDrawingList[i], 12];
                }
            m_fFunctionsParamaters[FunctionsN, 13] = 0;
            m_fFunctionsParamaters[FunctionsN, 0] = 100;
        }

        /// <summary> 均值</summary>
        private void CalculatMeanY(int FunctionsN)
        {
            // Mean of RegressY0 - H over the regression range, the same y each fit uses, so SST
            // pairs with the residuals. It divides by m_iRegressPointsNo, which GetRegressRange
            // counts over the same nodes.
            m_fMeanY[FunctionsN] = 0;
            TSettlementPointData p = m_pRegressStartPoint;
            while (p != m_pRegressEndPoint.Next)
            {
                m_fMeanY[FunctionsN] = m_fMeanY[FunctionsN] + RegressY0[FunctionsN] - p.ThisData.H;
                p = p.Next;
            }
            m_fMeanY[FunctionsN] = m_fMeanY[FunctionsN] / m_iRegressPointsNo;
        }

        /// <summary> 回归分析求方程组的解</summary>
        private bool JFC(double[,] AA, int N)
        {
            // Solves an N x N system stored 1-based in AA[1..N, 1..N], with the right-hand side in
            // column N + 1, by Gaussian elimination with partial pivoting; row and column 0 are
            // unused. It returns true when a pivot is below 1e-7 in size. Otherwise it returns
            // false with the solution in AA[1..N, N + 1], and the rest of the matrix is
            // overwritten.
            int ii = 1;
            int jj, t, k;
            double a;
            for (; ii < N; ii++)
            {
                // The pivot is the row at or below ii with the largest entry in column ii.
                t = ii;
                jj = ii + 1;
                for (; jj < N + 1; jj++)
                    if (Math.Abs(AA[jj, ii]) > Math.Abs(AA[t, ii])) t = jj;
                if (t != ii)
                {
                    // Columns left of ii are already zero in both rows, so the swap starts at ii
                    // and carries the right-hand side.
                    jj = ii;
                    while (jj < N + 2)
                    {
                        a = AA[ii, jj];
                        AA[ii, jj] = AA[t, jj];
                        AA[t, jj] = a;
                        jj++;
                    }
                }

                a = AA[ii, ii];
                if (Math.Abs(a) < 1e-7) return true;

                jj = ii;
                // Scales the pivot row to a leading 1, then removes column ii from every row below
                // it.
                for (; jj < N + 2; jj++) AA[ii, jj] = AA[ii, jj] / a;
                jj = ii + 1;
                for (; jj < N + 1; jj++)
                {
                    a = AA[jj, ii];
                    k = ii;
                    for (; k < N + 2; k++) AA[jj, k] = AA[jj, k] - a * AA[ii, k];
                }
            }
            // The loop never reaches the last row, so its pivot is checked and applied here. With
            // N = 1 this is the whole solve: x = AA[1,2] / AA[1,1].
            if (Math.Abs(AA[N, N]) < 1e-7) return true;	//方程组奇异
            AA[N, N + 1] = AA[N, N + 1] / AA[N, N];
            AA[N, N] = 1;
            ii = N;
            // Back substitution removes each solved unknown from the right-hand sides above it.
            // Because the diagonal is 1, those right-hand sides become the unknowns.
            while (ii > 1)
            {
                jj = ii - 1;
                while (jj > 0)
                {
                    a = AA[jj, ii];
                    AA[jj, N + 1] = AA[jj, N + 1] - a * AA[ii, N + 1];
                    jj--;
                }
                ii--;
            }
            return false;
        }

        #endregion


        /// <summary>  得到回归曲线的范围  </summary>
        private bool GetRegressRange()
        {
            // Turns the configured observation range into start and end nodes of the point list
            // and sets per-model offsets. False means no new fit is needed or possible.
            double tempDouble1, tempDouble2;
            int TimeArea, m_iRegressTo;

            // 获取 传入的回归最初时刻T
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bRegressAllData) TimeArea = m_MapParameters.iStartHTimes;
            else TimeArea = m_MapParameters.LineMapCfg.ThisCfg.m_iRegressFrom;
            // A start outside [iStartHTimes, TimesN - 2] falls back to iStartHTimes, which leaves
            // room for a later observation.
            if ((TimeArea < m_MapParameters.iStartHTimes) || (TimeArea > m_cCurrentBuilding.BuildingTimesDate.ThisTD.TimesN - 2))
                TimeArea = m_MapParameters.iStartHTimes;
            // 获取 传入的回归最终时刻T
            int iLastTimes = m_cCurrentBuilding.BuildingTimesDate.ThisTD.TimesN - 1; // 当前建筑物 对应的最后一天 的Times
            //让 下面的 m_pPointData 指针 指到 该建筑物(当天)(最后一天) 的数据最后
            TSettlementPointData Pnt = m_pPointData.Next;
            while (Pnt.Next != null) Pnt = Pnt.Next;
            //查找这天，是几次观测
            TTimesDate pTimes = m_cCurrentBuilding.BuildingTimesDate.Next;
            // Finds the observation whose time matches the last stored point under TwoDoublesCmp
            // with 0.5; without a match, the head's TimesN - 1 remains. The walk above needs at
            // least one point after the head of m_pPointData.
            while (pTimes != null)
            {
                if (m_pFun.TwoDoublesCmp(Pnt.ThisData.ymdhm, pTimes.ThisTD.ymdhm, 0.5) == 0)
                {
                    iLastTimes = pTimes.ThisTD.TimesN;
                    break;
                }
                pTimes = pTimes.Next;
            }
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bRegressAllData) m_iRegressTo = iLastTimes;
            else m_iRegressTo = m_MapParameters.LineMapCfg.ThisCfg.m_iRegressTo;
            // An end that is not after the start, or that lies past the last observation with
            // data, falls back to that last observation.
            if ((m_iRegressTo < TimeArea + 1) || (m_iRegressTo > iLastTimes)) m_iRegressTo = iLastTimes;

            if (TimeArea > m_iRegressTo - 1) return false; 	//检查是否满足回归条件

            //回归范围未变则不需重新回归
            if ((TimeArea == m_iRegressStart) &&
                (m_iRegressTo == m_iRegressEnd)) return false;
            // Stored before GetRegressPoint runs, which reads these values and may move them to an
            // observation that has data.
            m_iRegressStart = TimeArea;
            m_iRegressEnd = m_iRegressTo;

            //清理回归的点
            comboBox1.Items.Clear();
            int i;
            // All 20 model rows are marked unsolved and dropped from the drawing list before any
            // new fit.
            for (i = 0; i < 20; i++)
            {
                m_iRegressDrawingList[i] = -1;	//索引列表清-1
                m_fFunctionsParamaters[i, 0] = 0;	//是否求解成功
            }
            RegressFa(1, 10, 0.01);	//计算F分布临界值
    				 
            // Zeroing the count first means a false return below leaves every fit with fewer than
            // 3 points, so they exit at once.
            m_iRegressPointsNo = 0;
            m_pRegressStartPoint = null;
            m_pRegressEndPoint = null;
            m_pRegressStartPoint = GetRegressPoint(0);	//得到回归的起始点
            m_pRegressEndPoint = GetRegressPoint(1);		//得到回归的结束点
            if (m_pRegressStartPoint == null ||
                (m_pRegressEndPoint == null) ||
                (m_pRegressEndPoint == m_pRegressStartPoint)) return false;

            //得到最值
            m_fMaxRegressH = -99999;
            // The ±99999 sentinels assume every H lies inside that range.
            m_fMinRegressH = 99999;
            m_iRegressPointsNo = 0;
            Pnt = m_pRegressStartPoint;
            while (Pnt != m_pRegressEndPoint.Next)
            {
                m_iRegressPointsNo++;
                if (Pnt.ThisData.H > m_fMaxRegressH) m_fMaxRegressH = Pnt.ThisData.H;
                if (Pnt.ThisData.H < m_fMinRegressH) m_fMinRegressH = Pnt.ThisData.H;
                Pnt = Pnt.Next;
            }
            if (m_iRegressPointsNo < 1) return false;
            // The X offset is one fifth of the range's time span, or 1 when the span is near zero:
            // days 10 to 110 with m_fRegDays 1 give 20.
            tempDouble1 = (m_pRegressEndPoint.ThisData.Days * m_fRegDays - m_pRegressStartPoint.ThisData.Days * m_fRegDays) / 5;
            if ((tempDouble1 < 1e-5)) tempDouble1 = 1;
            // The Y offset ends at least as large as every |H| in range, keeping Y0 - H and Y0 + H
            // non-negative: max -3 and min -10 give 2*10 = 20.
            tempDouble2 = Math.Abs(m_fMaxRegressH) * 2;
            if (Math.Abs(tempDouble2) < 1e-5) tempDouble2 = tempDouble1;
            if (Math.Abs(m_fMinRegressH) > tempDouble2) tempDouble2 = Math.Abs(m_fMinRegressH) * 2;
            for (i = 0; i < 20; i++)
            {
                RegressX0[i] = tempDouble1;
                RegressY0[i] = tempDouble2;
            }
            // Row 19, the weighted combination, gets no offsets.
            RegressX0[19] = 0;
            RegressY0[19] = 0;
            return true;
        }

        /// <summary>  得到回归曲线的范围的开始点和结束点  </summary>
        private TSettlementPointData GetRegressPoint(int StartOrEnd)
        {
            // Returns the node for observation m_iRegressStart when StartOrEnd is 0, and for
            // m_iRegressEnd otherwise. It returns null when that observation number is not listed,
            // and the walk relies on points being in ascending time order.
            int TimeArea = m_iRegressStart;
            if (StartOrEnd != 0) TimeArea = m_iRegressEnd;

            TSettlementPointData Pnt;	//当前时间段的点

            //查找第 TimeArea 次观测时间
            TTimesDate ptrTimes = m_cCurrentBuilding.BuildingTimesDate.Next;
            while (ptrTimes != null)
            {
                if (TimeArea == ptrTimes.ThisTD.TimesN) break;
                ptrTimes = ptrTimes.Next;
            }
            if (ptrTimes == null) return null;
            double CurTD = ptrTimes.ThisTD.ymdhm;

            Pnt = m_pPointData.Next;
            // If the first point is already later than the wanted time, PrevPnt equals it, so
            // start and end both resolve to that point.
            TSettlementPointData PrevPnt = Pnt;
            while (Pnt != null)
            {
                double PtTD = Pnt.ThisData.ymdhm;
                // A match within the 0.5 tolerance of TwoDoublesCmp returns the point directly.
                if (m_pFun.TwoDoublesCmp(PtTD, CurTD, 0.5) == 0) return Pnt;
                // The walk has passed the wanted time, so no point has that reading. The start
                // takes the first later point and the end the last earlier one, and the stored
                // observation number is rewritten from the observation list.
                if (m_pFun.TwoDoublesCmp(PtTD, CurTD, 0.5) > 0)	//如时标丢失
                {
                    if (StartOrEnd != 0) Pnt = PrevPnt;
                    PtTD = PrevPnt.ThisData.ymdhm;
                    ptrTimes = m_cCurrentBuilding.BuildingTimesDate.Next;
                    while (ptrTimes != null)
                    {
                        CurTD = ptrTimes.ThisTD.ymdhm;
                        if (m_pFun.TwoDoublesCmp(PtTD, CurTD, 0.5) == 0) break;
                        ptrTimes = ptrTimes.Next;
                    }
                    if (ptrTimes != null)
                    {
                        if (StartOrEnd == 0) m_iRegressStart = ptrTimes.ThisTD.TimesN;
                        else m_iRegressEnd = ptrTimes.ThisTD.TimesN;
                        return Pnt; //之前邻近的作为 开头start或者结尾end
                    }
                    else return null;
                }
                PrevPnt = Pnt;
                Pnt = Pnt.Next;
            }
            // Every point is earlier than the wanted time, so the last point is returned and the
            // stored observation number stays unchanged.
            return PrevPnt;
        }

        /// <summary>  求F分布临界值  </summary>
        // 自由度  a  显著度
        private double RegressFa(int m, int n, double alf)
        {
            // Returns x with P(F ≤ x) = 1 - alf for an F distribution with m and n degrees of
            // freedom. It sums the density in steps of 0.0005, starting just above 0, until the
            // sum reaches 1 - alf.
            double tempYY, t0, t1, p;
            double M = m, N = n;
            double h = 0.0005;
            double r = 1 - alf;
            tempYY = RegressFKM((M + N) / 2);
            t0 = RegressFKM(M / 2);
            t1 = RegressFKM(N / 2);
            // Normalising constant Γ((m+n)/2) m^(m/2) n^(n/2) / (Γ(m/2) Γ(n/2)). The loop
            // multiplies it by x^((m-2)/2) (n + m x)^(-(m+n)/2), which gives the F density.
            p = tempYY * Math.Pow(M, M / 2) * Math.Pow(N, N / 2) / (t0 * t1);
            tempYY = 0.0000000001;
            t0 = 0.00000001;
            // The result has a resolution of 0.0005, and the loop runs about x/0.0005 times:
            // roughly 20000 passes for a result near 10.
            while (t0 < r)
            {
                t1 = Math.Pow(tempYY, (M - 2) / 2) * Math.Pow((N + M * tempYY), -(M + N) / 2);
                t0 = t0 + p * t1 * h;
                tempYY = tempYY + h;
            }
            return tempYY;
        }

        /// <summary> 计算伽玛函数</summary>
        private double RegressFKM(double m)
        {
            // Gamma function valid for whole and half-whole arguments, which is what halved
            // degrees of freedom produce. It builds (m-1)(m-2)... down to 1 or 1/2.
            double ga;
            double C;
            if (Math.Abs(m - 0.5) < 0.01)
            {
                ga = Math.Sqrt(Math.PI);
                return ga;
            }
    				 
            C = m;
            ga = 1;
    				 
            // m = 2.5: C goes 1.5 then 0.5, ga = 0.75, and times √π gives Γ(2.5) ≈ 1.329. m = 5
            // gives 4*3*2*1 = 24.
            while ((C - 1) > 0.4)
            {
                C--;
                ga *= C;
            }
    				 
            if (Math.Abs(C - 0.5) < 0.01)
            {
                ga *= Math.Sqrt(Math.PI);
                return ga;
            }
    				 
            return ga;
        }

        /// <summary>  绘制荷载曲线  </summary>
        private void DrawingLoadsLineInSettlementMap(bool ToCanvas)
        {
            // Draws the load series as a second curve using the time-axis scale, labelling its
            // first and last load in the date range on the right, to the canvas or as DXF text.
            // Computing fh0 for the load copy overwrites the shared value in m_MapParameters, so
            // both branches below recompute it from m_pPointData.
            int i;
            double tempDouble1 = 0, tempDouble2, TempMinLoads = 0;
            double tempMinH, tempMaxH, LoadsSign;
            // In loads-only mode every copied load is negated.
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly) LoadsSign = -1;
            else LoadsSign = 1;
            double St, Ed;
            //复制出来一份 沉降数据[荷载数据]
            TSettlementPointData cpData, ptr, cpYP; 
            // A separate list is built so the original point data keeps its H. The copy's head
            // carries only time fields, and each later node gets H = Loads = LoadsSign * Loads so
            // the line drawer plots loads.
            cpYP = new TSettlementPointData();  //申请 cpData 
            cpData = cpYP;
            cpData.ThisData.Year = m_pPointData.ThisData.Year;
            cpData.ThisData.Month = m_pPointData.ThisData.Month;
            cpData.ThisData.Day = m_pPointData.ThisData.Day;
            cpData.ThisData.cHour = m_pPointData.ThisData.cHour;
            cpData.ThisData.cMinute = m_pPointData.ThisData.cMinute;
            cpData.ThisData.ymdhm = m_pPointData.ThisData.ymdhm;
            cpData.ThisData.Days = m_pPointData.ThisData.Days;
            cpData.Next = null;
            ptr = m_pPointData.Next;
            while (ptr != null)  //把数据 都复制到 cpData 中
            {
                cpData.Next = new TSettlementPointData();
                cpData = cpData.Next;
                cpData.Next = null;
                cpData.ThisData.Year = ptr.ThisData.Year;
                cpData.ThisData.Month = ptr.ThisData.Month;
                cpData.ThisData.Day = ptr.ThisData.Day;
                cpData.ThisData.cHour = ptr.ThisData.cHour;
                cpData.ThisData.cMinute = ptr.ThisData.cMinute;
                cpData.ThisData.Days = ptr.ThisData.Days;
                cpData.ThisData.ymdhm = ptr.ThisData.ymdhm;
                //线性变换后的值
                cpData.ThisData.H = cpData.ThisData.Loads = LoadsSign * ptr.ThisData.Loads;
                ptr = ptr.Next;
            }
    				 
  			//计算这串荷载的最小H
  			if (!m_pFun.GetTheStartH0(cpYP, m_MapParameters)) return; //最小时刻的 H 
  			TempMinLoads = m_MapParameters.fh0;

  			St = m_pFun.GetymdhmDouble(m_MapParameters.iFromDay);
  			Ed = m_pFun.GetymdhmDouble(m_MapParameters.iToDay);     //获取开始和结束的时间

  			// -100 marks that no first load has been seen yet.
  			tempDouble2 = -100;
            ptr = cpYP.Next;
            //遍历每一条数据，找到指定范围内的  起始【第一个】荷载（tempDouble2）和最后一个荷载（tempDouble1）
            while (ptr != null)
    		{
    			if((m_pFun.TwoDoublesCmp(ptr.ThisData.ymdhm,St,0.5) >= 0)	&&
    			   (m_pFun.TwoDoublesCmp(ptr.ThisData.ymdhm,Ed,0.5) <= 0))
    			{
    				// Both values are already signed, since Loads and H hold the same signed value
    				// in the copy.
    				if (tempDouble2 == -100) tempDouble2 = ptr.ThisData.Loads;
    				tempDouble1 = ptr.ThisData.H;
    			}
    			ptr = ptr.Next;
    		}

    		//修改参数
            if (System.Math.Abs(m_MapParameters.iMaxT - m_MapParameters.iMinT) < 0.001)
            {
  				// When iMaxT and iMinT coincide, no curve is drawn: the first label becomes iMinT
  				// and fh0 is restored from the settlement data.
  				tempDouble2 = m_MapParameters.iMinT;
                m_pFun.GetTheStartH0(m_pPointData, m_MapParameters);
            }
    		else
    		{
    			// Saves the vertical scale and iMinH so they can be restored after the curve is
    			// drawn with the T-axis scale.
    			tempMaxH = m_MapParameters.fDrawingScaleH;
    			tempMinH = m_MapParameters.iMinH;
                if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                    m_MapParameters.iMinH = -m_MapParameters.iMinT - TempMinLoads; //m_MapParameters.iMinT视作最大荷载
                else
                    m_MapParameters.iMinH = tempDouble2 - TempMinLoads;
  				//设置绘制比
  				m_MapParameters.fDrawingScaleH = m_MapParameters.fDrawingScaleT;
  				// Draws the copied list with the configured loads line type and colour.
  				m_pFun.DrawingSettlementPointDataLines(ToCanvas, 0,
                    m_MapParameters.LineMapCfg.ThisCfg.m_iLoadsLineType,
    				m_MapParameters.LineMapCfg.ThisCfg.m_cLoadsLineColor,
    				cpYP, m_MapParameters);
    			if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly == false)
    			{
    				// 绘制
                    m_pFun.m_font = new System.Drawing.Font(m_pFun.FromBytesToString(m_MapParameters.LineMapCfg.ThisCfg.m_cOtherFontName), (float)m_MapParameters.LineMapCfg.ThisCfg.m_iOtherFontSize);
    				m_pFun.m_pen.Color = Color.Black;
    				m_pFun.m_pen.Width = 1;

    				String Line1 = m_pFun.MyFloatToStr00(LoadsSign * tempDouble1,
   						1,m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteTDot);
    				// Pixel row of the last-load label is the top plus (last - first) * scale,
    				// minus half a font height: top 50, last 30, first 10, scale 2 and font height
    				// 12 give 84.
    				i = (int)(m_MapParameters.iInnerTop + (tempDouble1 - tempDouble2) * m_MapParameters.fDrawingScaleH - m_MapParameters.iNoteFontHeight/2);
    				// DXF y runs upward, so the row is flipped with iHeight - i.
    				if(ToCanvas) m_pFun.TextOutA(m_MapParameters.Canvas,m_MapParameters.iInnerRight + 3,i,Line1);
    				else m_DXFR14Form.TextToDxf(m_MapParameters.iInnerRight + 3,m_MapParameters.iHeight - i,8,Line1);
    			}
    			m_MapParameters.fDrawingScaleH = tempMaxH;
    			m_MapParameters.iMinH = tempMinH;

                // Recomputes fh0 from the settlement data, undoing the change made for the load
                // copy.
                m_pFun.GetTheStartH0(m_pPointData, m_MapParameters); //修改回原来的参数
            }
    	    
  			if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly == false)
  			{
                // Outside loads-only mode, the first load in range is written at the top edge and
                // a unit caption just below the bottom edge.
                String Line1 = m_pFun.MyFloatToStr00(LoadsSign * tempDouble2,
  					1,m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteTDot);
  				i = m_MapParameters.iInnerTop;
  				if(ToCanvas) m_pFun.TextOutA(m_MapParameters.Canvas,m_MapParameters.iInnerRight + 3,i,Line1);
  				else m_DXFR14Form.TextToDxf(m_MapParameters.iInnerRight + 3,m_MapParameters.iHeight - i,8,Line1);

  				i = m_MapParameters.iInnerBottom + m_MapParameters.iNoteFontHeight / 2;
  				if ( ToCanvas) m_pFun.TextOutA (m_MapParameters.Canvas,m_MapParameters.iInnerRight + 3, i, "(荷载数)");	//单位
  				else m_DXFR14Form.TextToDxf (m_MapParameters.iInnerRight + 3,m_MapParameters.iHeight - i,8,"(荷载数)");
  			}
    	}

    

        /// <summary>  根据相应情况绘制 数据点的标注  </summary>
        private void DrawingPointMarks(bool ToCanvas)
        {
            // Draws nothing when point marks are off; otherwise passes the whole point list and
            // current drawing direction to the shared marker routine.
            if (!m_MapParameters.LineMapCfg.ThisCfg.m_bPointMarks) return;
            m_pFun.DrawingPointMarks(ToCanvas, m_iDrawDirection, 0, -1," ",m_pPointData,m_MapParameters);
    	}
    }
}
