/*
 * Fits settlement trend curves to the observation points from m_pRegressStartPoint through
 * m_pRegressEndPoint. Each point's abscissa is Days scaled by m_fRegDays plus RegressX0, and its
 * ordinate is RegressY0 minus H. Each RegressFunctionsNN method seeds its parameters with a linear
 * least-squares fit on transformed data, refines them by iterations that rebuild m_fNormalA and
 * solve it with JFC, then writes parameters, standard error, correlation coefficient and a ratio
 * statistic into row FunctionsN of m_fFunctionsParamaters. Column 0 of that row is the outcome
 * flag: it is cleared to 0 first and set to 100 only when a fit finishes with a correlation
 * coefficient of at least 0.618. CalculatMeanY must run after RegressY0 holds its final value, and
 * RegressFunctions19 combines rows already filled by the other fits.
 */
using System;
using System.Windows.Forms;

namespace Settlement10x
{
    public partial class ST_LineMapForm : Form
    {
        #region 以RegressX0和RegressY0为初值的趋势线函数递推计算子程序
        /// <summary>
        /// Fits y = A0*x/(A1+x), where x is the scaled day value shifted by A3 (stored back as
        /// RegressX0) and y = A2 - H (A2 stored back as RegressY0); A0 and A1 go to columns 1 and
        /// 2. An early return leaves column 0 at 0, and RegressX0/RegressY0 are overwritten only
        /// after the iteration converges.
        /// </summary>
        private void RegressFunctions10(int FunctionsN)
        {
            int i, j, k;
            double u, v, w, KK;
            double[] A = new double[4];
            double[] F = new double[5];
            m_fFunctionsParamaters[FunctionsN, 0] = 0.0;
            // Four parameters need at least four points; the same count gives the n-4 degrees of
            // freedom used below.
            if (m_iRegressPointsNo < 4) return; // 观测值点数太少
            // 求各个参数的初值
            double K1 = 0;
            double K2 = 0;
            double K3 = 0;
            double K4 = 0;

            // Walks the linked points from start through end inclusive; K1..K4 collect Σu, Σv, Σu²
            // and Σu·v for a straight-line fit.
            for (TSettlementPointData pCurve = m_pRegressStartPoint; pCurve != m_pRegressEndPoint.Next; pCurve = pCurve.Next)
            {
                // Linearizes the model as 1/y = 1/A0 + (A1/A0)*(1/x), so least squares of v = 1/y
                // on u = 1/x gives intercept 1/A0 and slope A1/A0.
                u = 1.0 / (pCurve.ThisData.Days * m_fRegDays + RegressX0[FunctionsN]);
                v = 1.0 / (RegressY0[FunctionsN] - pCurve.ThisData.H);
                K1 = K1 + u;
                K2 = K2 + v;
                K3 = K3 + u * u;
                K4 = K4 + u * v;
            }
            // KK is n*Σu² - (Σu)², the determinant of the 2x2 normal equations; near zero means
            // the u values are nearly equal and no line can be fitted. Example: u = 1, 2, 3 gives
            // 3*14 - 36 = 6.
            KK = m_iRegressPointsNo * K3 - K1 * K1;
            if (Math.Abs(KK) < 0.000001) return;
            u = (K3 * K2 - K1 * K4) / KK;
            v = (m_iRegressPointsNo * K4 - K1 * K2) / KK;
            // A near-zero intercept would make A0 = 1/u unbounded.
            if (Math.Abs(u) < 0.000001) return;

            // Example: intercept 0.02 and slope 0.5 give A0 = 50 and A1 = 25, so y = 50x/(25+x),
            // which approaches 50 as x grows.
            A[0] = 1 / u;
            A[1] = v * A[0];
            A[2] = RegressY0[FunctionsN];
            A[3] = RegressX0[FunctionsN];
            // At most 1501 passes; a break leaves i below 1501, so i > 1500 afterwards means the
            // corrections never became small enough.
            for (i = 0; i < 1501; i++)
            {
                // m_fNormalA is shared by every fit and overwritten in place by JFC, so it is
                // cleared before each accumulation; rows and columns 1..5 are used here.
                for (j = 0; j < 7; j++)
                    for (k = 0; k < 7; k++)
                        m_fNormalA[j, k] = 0;
                for (TSettlementPointData pCurve = m_pRegressStartPoint; pCurve != m_pRegressEndPoint.Next; pCurve = pCurve.Next)
                {
                    // A denominator A1 + x near or below zero would make the model blow up or
                    // change sign, so the fit is abandoned.
                    u = pCurve.ThisData.Days * m_fRegDays + A[3];
                    w = A[1] + u;
                    if (w < 0.000001) return;
                    // F[1]..F[4] are the partial derivatives of the modelled H = A2 - A0*x/w with
                    // respect to A0, A1, A2 and A3; with the residual v they build 1-based normal
                    // equations whose right-hand side is column 5.
                    F[1] = -u / w;
                    F[2] = A[0] * u / (w * w);
                    F[3] = 1.0;
                    F[4] = -A[0] * A[1] / (w * w);
                    v = pCurve.ThisData.H - (A[2] - A[0] * u / w);
                    for (j = 1; j < 5; j++)
                    {
                        m_fNormalA[j, 5] = m_fNormalA[j, 5] + F[j] * v;
                        for (k = 1; k < 5; k++)
                            m_fNormalA[j, k] = m_fNormalA[j, k] + F[j] * F[k];
                    }
                }
                // Adding small constants to the diagonal damps each step and keeps the matrix
                // solvable when parameters are nearly collinear; A0 and A1 get the larger values.
                m_fNormalA[1, 1] = m_fNormalA[1, 1] + 0.01;
                m_fNormalA[2, 2] = m_fNormalA[2, 2] + 0.01;
                m_fNormalA[3, 3] = m_fNormalA[3, 3] + 0.0001;
                m_fNormalA[4, 4] = m_fNormalA[4, 4] + 0.0001;
                // A singular system abandons the fit; otherwise column 5 now holds the corrections
                // for A0..A3.
                if (JFC(m_fNormalA, 4)) return;
                A[0] = A[0] + m_fNormalA[1, 5];
                A[1] = A[1] + m_fNormalA[2, 5];
                A[2] = A[2] + m_fNormalA[3, 5];
                A[3] = A[3] + m_fNormalA[4, 5];
                // Convergence needs all four corrections under their own tolerances, tighter for
                // A2 and A3.
                if (Math.Abs(m_fNormalA[1, 5]) < 0.0001 && Math.Abs(m_fNormalA[2, 5]) < 0.0001 && Math.Abs(m_fNormalA[3, 5]) < 0.00001 && Math.Abs(m_fNormalA[4, 5]) < 0.00001) break;
            }
            if (i > 1500) return;

            // The shift and asymptote replace RegressX0 and RegressY0, so CalculatMeanY and the
            // residual pass below use the fitted values.
            m_fFunctionsParamaters[FunctionsN, 1] = A[0];
            m_fFunctionsParamaters[FunctionsN, 2] = A[1];
            RegressY0[FunctionsN] = A[2];
            RegressX0[FunctionsN] = A[3];
            CalculatMeanY(FunctionsN);

            // KK collects the residual sum of squares and u the total sum of squares about the
            // mean, both in y = RegressY0 - H terms.
            KK = 0;
            u = 0;
            for (TSettlementPointData pCurve = m_pRegressStartPoint; pCurve != m_pRegressEndPoint.Next; pCurve = pCurve.Next)
            {
                v = pCurve.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                w = RegressY0[FunctionsN] - pCurve.ThisData.H;
                K3 = A[1] + v;
                if (K3 < 0.000001) return;
                K2 = w - A[0] * v / K3;
                KK = KK + K2 * K2;
                u = u + (w - m_fMeanY[FunctionsN]) * (w - m_fMeanY[FunctionsN]);
            }
            // Column 6 is the standard error sqrt(SSres/(n-4)); with exactly four points there are
            // no degrees of freedom and 99.99 marks it as unavailable. Example: SSres 0.5 over 9
            // points gives sqrt(0.1) ≈ 0.316.
            if (m_iRegressPointsNo - 4 > 0)
            {
                K2 = Math.Sqrt(KK / (m_iRegressPointsNo - 4));
                m_fFunctionsParamaters[FunctionsN, 6] = K2;
                // Columns 7 and 8 scale the standard error by the square root of the diagonal
                // entries the last JFC call left in rows 1 and 2.
                m_fFunctionsParamaters[FunctionsN, 7] = K2 * Math.Sqrt(Math.Abs(m_fNormalA[1, 1]));
                m_fFunctionsParamaters[FunctionsN, 8] = K2 * Math.Sqrt(Math.Abs(m_fNormalA[2, 2]));
            }
            else
            {
                m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
            }
            // Column 12 is the correlation coefficient sqrt(1 - SSres/SStot): negligible residuals
            // count as 1, flat data or a fit worse than the mean as 0. Example: SSres 2 and SStot
            // 10 give sqrt(0.8) ≈ 0.894.
            if (KK < 0.00001) m_fFunctionsParamaters[FunctionsN, 12] = 1.0;
            else
            {
                if (u < 0.00001) m_fFunctionsParamaters[FunctionsN, 12] = 0;
                else
                {
                    K2 = 1.0 - KK / u;
                    if (K2 > 0) m_fFunctionsParamaters[FunctionsN, 12] = Math.Sqrt(1.0 - KK / u);
                    else m_fFunctionsParamaters[FunctionsN, 12] = 0.0;
                }
            }
            // Below 0.618 the flag stays 0 even though the parameters and RegressX0/RegressY0 have
            // already been written.
            if (m_fFunctionsParamaters[FunctionsN, 12] < 0.618) return;
            m_fFunctionsParamaters[FunctionsN, 0] = 100.0;
            KK = m_fFunctionsParamaters[FunctionsN, 12] * m_fFunctionsParamaters[FunctionsN, 12];

            // Column 13 is R²(n-4)/(1-R²); R = 0.9 with 10 points gives 0.81*6/0.19 ≈ 25.6. An R²
            // of 1 would divide by zero, so 0 is stored instead.
            if (Math.Abs(1.0 - KK) > 0.00001) m_fFunctionsParamaters[FunctionsN, 13] = KK * (m_iRegressPointsNo - 4) / (1.0 - KK);
            else m_fFunctionsParamaters[FunctionsN, 13] = 0;
        }

        // Regress-Mode-Function-11 y=F(x) / 不积不密按曲线
        private void RegressFunctions11(int FunctionsN)
        {
            // Fits y = A0*x*exp(A1*x), with x shifted by A3 and y = A2 - H, using the same seed,
            // iterate, store and score steps as RegressFunctions10 but with its own derivatives,
            // damping and tolerances.
            int i, j, k;
            double u, v, w, KK;
            double[] A = new double[4];
            double[] F = new double[5];
            m_fFunctionsParamaters[FunctionsN, 0] = 0.0;
            if (m_iRegressPointsNo < 4) return; // 观测值点数太少
            // 求各个参数的初值
            double K1 = 0;
            double K2 = 0;
            double K3 = 0;
            double K4 = 0;
            for (TSettlementPointData pCurve = m_pRegressStartPoint; pCurve != m_pRegressEndPoint.Next; pCurve = pCurve.Next)
            {
                u = pCurve.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                v = RegressY0[FunctionsN] - pCurve.ThisData.H;
                // Linearizes as ln(y/x) = ln A0 + A1*x, so the regression intercept is ln A0 and
                // the slope is A1; y/x must be positive for the logarithm to be finite.
                v = Math.Log(v / u);
                K1 = K1 + u;
                K2 = K2 + v;
                K3 = K3 + u * u;
                K4 = K4 + u * v;
            }
            KK = m_iRegressPointsNo * K3 - K1 * K1;
            if (Math.Abs(KK) < 0.000001) return;
            u = (K3 * K2 - K1 * K4) / KK;
            v = (m_iRegressPointsNo * K4 - K1 * K2) / KK;
            // Example: intercept 0 and slope -0.01 give A0 = 1 and A1 = -0.01.
            A[0] = Math.Exp(u);
            A[1] = v;
            A[2] = RegressY0[FunctionsN];
            A[3] = RegressX0[FunctionsN];
            for (i = 0; i < 1501; i++)
            {
                for (j = 0; j < 7; j++)
                    for (k = 0; k < 7; k++)
                        m_fNormalA[j, k] = 0;
                for (TSettlementPointData pCurve = m_pRegressStartPoint; pCurve != m_pRegressEndPoint.Next; pCurve = pCurve.Next)
                {
                    u = pCurve.ThisData.Days * m_fRegDays + A[3];
                    // Abandons the fit once the exponent exceeds 713 in magnitude; Math.Exp of a
                    // positive exponent that large is beyond the double range.
                    if (Math.Abs(A[1] * u) > 713.0) return;
                    try
                    {
                        w = Math.Exp(A[1] * u);
                        // Derivatives of the modelled H = A2 - A0*x*w with w = exp(A1*x): d/dA0 =
                        // -x*w, d/dA1 = A0*x times that = -A0*x²*w, d/dA2 = 1, d/dA3 = -A0*w*(1 +
                        // A1*x).
                        F[1] = -u * w;
                        F[2] = A[0] * u * F[1];
                        F[3] = 1.0;
                        F[4] = -A[0] * w * (1.0 + A[1] * u);
                        v = pCurve.ThisData.H - (A[2] - A[0] * u * w);
                        for (j = 1; j < 5; j++)
                        {
                            m_fNormalA[j, 5] = m_fNormalA[j, 5] + F[j] * v;
                            for (k = 1; k < 5; k++)
                                m_fNormalA[j, k] = m_fNormalA[j, k] + F[j] * F[k];
                        }
                    }
                    catch (Exception)
                    {
                        // An exception during accumulation ends the fit with column 0 still 0.
                        return;
                    }
                }
                // Lighter damping than RegressFunctions10 on A0 and much lighter on the shift A3.
                m_fNormalA[1, 1] = m_fNormalA[1, 1] + 0.001;
                m_fNormalA[2, 2] = m_fNormalA[2, 2] + 0.01;
                m_fNormalA[3, 3] = m_fNormalA[3, 3] + 0.0001;
                m_fNormalA[4, 4] = m_fNormalA[4, 4] + 0.000001;
                if (JFC(m_fNormalA, 4)) return;
                A[0] = A[0] + m_fNormalA[1, 5];
                A[1] = A[1] + m_fNormalA[2, 5];
                A[2] = A[2] + m_fNormalA[3, 5];
                A[3] = A[3] + m_fNormalA[4, 5];
                // Converged once every correction is smaller than its tolerance; the tolerances are
                // looser than in RegressFunctions10.
                if (Math.Abs(m_fNormalA[1, 5]) < 0.0001 && Math.Abs(m_fNormalA[2, 5]) < 0.001 && Math.Abs(m_fNormalA[3, 5]) < 0.001 && Math.Abs(m_fNormalA[4, 5]) < 0.0001) break;
            }
            if (i > 1500) return;

            m_fFunctionsParamaters[FunctionsN, 1] = A[0];
            m_fFunctionsParamaters[FunctionsN, 2] = A[1];
            RegressY0[FunctionsN] = A[2];
            RegressX0[FunctionsN] = A[3];
            CalculatMeanY(FunctionsN);
            KK = 0;
            u = 0;
            for (TSettlementPointData pCurve = m_pRegressStartPoint; pCurve != m_pRegressEndPoint.Next; pCurve = pCurve.Next)
            {
                v = pCurve.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                w = RegressY0[FunctionsN] - pCurve.ThisData.H;
                // Residual with the stored shift: y minus A0*x*exp(A1*x).
                K3 = v * Math.Exp(A[1] * v);
                K2 = w - A[0] * K3;
                KK = KK + K2 * K2;
                u = u + (w - m_fMeanY[FunctionsN]) * (w - m_fMeanY[FunctionsN]);
            }
            if (m_iRegressPointsNo - 4 > 0)
            {
                K2 = Math.Sqrt(KK / (m_iRegressPointsNo - 4));
                m_fFunctionsParamaters[FunctionsN, 6] = K2;
                m_fFunctionsParamaters[FunctionsN, 7] = K2 * Math.Sqrt(Math.Abs(m_fNormalA[1, 1]));
                m_fFunctionsParamaters[FunctionsN, 8] = K2 * Math.Sqrt(Math.Abs(m_fNormalA[2, 2]));
            }
            else
            {
                m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
            }
            if (KK < 0.00001) m_fFunctionsParamaters[FunctionsN, 12] = 1.0;
            else
            {
                if (u < 0.00001) m_fFunctionsParamaters[FunctionsN, 12] = 0;
                else
                {
                    K2 = 1.0 - KK / u;
                    if (K2 > 0) m_fFunctionsParamaters[FunctionsN, 12] = Math.Sqrt(1.0 - KK / u);
                    else m_fFunctionsParamaters[FunctionsN, 12] = 0.0;
                }
            }
            if (m_fFunctionsParamaters[FunctionsN, 12] < 0.618) return;
            m_fFunctionsParamaters[FunctionsN, 0] = 100.0;
            KK = m_fFunctionsParamaters[FunctionsN, 12] * m_fFunctionsParamaters[FunctionsN, 12];
            if (Math.Abs(1.0 - KK) > 0.00001) m_fFunctionsParamaters[FunctionsN, 13] = KK * (m_iRegressPointsNo - 4) / (1.0 - KK);
            else m_fFunctionsParamaters[FunctionsN, 13] = 0;
        }
        #endregion

        // Regress-Mode-Function-12 y=F(x) / 快速收敛
        private void RegressFunctions12(int FunctionsN)
        {
            // Fits y = A0*(1 - exp(A1*(t + A2))) with y = -H, because RegressY0 and RegressX0 are
            // forced to 0; the incoming RegressY0 survives only in A[0] as a first guess for the
            // asymptote. With three parameters, three points suffice and the degrees of freedom
            // are n-3.
            int i, j, k;
            double u, v, w, KK;
            double[] A = new double[4];
            double[] F = new double[5];
            m_fFunctionsParamaters[FunctionsN, 0] = 0.0;
            if (m_iRegressPointsNo < 3) return; // 观测值点数太少
            // 求各个参数的初值
            RegressX0[FunctionsN] = 0;
            A[0] = RegressY0[FunctionsN];
            RegressY0[FunctionsN] = 0;
            double K1 = 0;
            double K2 = 0;
            double K3 = 0;
            double K4 = 0;
            for (TSettlementPointData pCurve = m_pRegressStartPoint; pCurve != m_pRegressEndPoint.Next; pCurve = pCurve.Next)
            {
                u = pCurve.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                v = RegressY0[FunctionsN] - pCurve.ThisData.H;
                // Since A0 - y = A0*exp(A1*t), ln(guess - y) regressed on t gives intercept ln A0
                // and slope A1; with y = -H, guess - y is the saved RegressY0 plus H.
                v = Math.Log(A[0] - v);
                K1 = K1 + u;
                K2 = K2 + v;
                K3 = K3 + u * u;
                K4 = K4 + u * v;
            }
            KK = m_iRegressPointsNo * K3 - K1 * K1;
            if (Math.Abs(KK) < 0.000001) return;
            u = (K3 * K2 - K1 * K4) / KK;
            v = (m_iRegressPointsNo * K4 - K1 * K2) / KK;
            // The exponentiated intercept replaces the guess; the shift A2 starts at 0.
            A[0] = Math.Exp(u);
            A[1] = v;
            A[2] = 0;
            for (i = 0; i < 1501; i++)
            {
                for (j = 0; j < 7; j++)
                    for (k = 0; k < 7; k++)
                        m_fNormalA[j, k] = 0;
                for (TSettlementPointData pCurve = m_pRegressStartPoint; pCurve != m_pRegressEndPoint.Next; pCurve = pCurve.Next)
                {
                    u = pCurve.ThisData.Days * m_fRegDays + A[2];
                    // v starts as y and becomes the residual once the model is subtracted.
                    v = RegressY0[FunctionsN] - pCurve.ThisData.H;
                    if (Math.Abs(A[1] * u) > 713.0) return;
                    try
                    {
                        w = Math.Exp(A[1] * u);
                        // Derivatives of the modelled y = A0*(1-w), w = exp(A1*u): d/dA0 = 1-w,
                        // d/dA1 = -A0*w*u, d/dA2 = -A0*A1*w; the right-hand side goes to column 4
                        // of the 3x3 system.
                        F[1] = 1.0 - w;
                        F[2] = -A[0] * w * u;
                        F[3] = -A[0] * A[1] * w;
                        v = v - A[0] * (1.0 - w);
                        for (j = 1; j < 4; j++)
                        {
                            m_fNormalA[j, 4] = m_fNormalA[j, 4] + F[j] * v;
                            for (k = 1; k < 4; k++)
                                m_fNormalA[j, k] = m_fNormalA[j, k] + F[j] * F[k];
                        }
                    }
                    catch (Exception)
                    {
                        return;
                    }
                }
                // Heavier damping on A1 and the shift than on A0.
                m_fNormalA[1, 1] = m_fNormalA[1, 1] + 0.0001;
                m_fNormalA[2, 2] = m_fNormalA[2, 2] + 0.1;
                m_fNormalA[3, 3] = m_fNormalA[3, 3] + 0.1;
                if (JFC(m_fNormalA, 3)) return;
                A[0] = A[0] + m_fNormalA[1, 4];
                A[1] = A[1] + m_fNormalA[2, 4];
                A[2] = A[2] + m_fNormalA[3, 4];
                if (Math.Abs(m_fNormalA[1, 4]) < 0.0001 && Math.Abs(m_fNormalA[2, 4]) < 0.001 && Math.Abs(m_fNormalA[3, 4]) < 0.001) break;
            }
            if (i > 1500) return;

            m_fFunctionsParamaters[FunctionsN, 1] = A[0];
            m_fFunctionsParamaters[FunctionsN, 2] = A[1];
            // Only the shift goes back to RegressX0; RegressY0 stays 0, so later ordinates are -H.
            RegressX0[FunctionsN] = A[2];
            CalculatMeanY(FunctionsN);
            KK = 0;
            u = 0;
            for (TSettlementPointData pCurve = m_pRegressStartPoint; pCurve != m_pRegressEndPoint.Next; pCurve = pCurve.Next)
            {
                v = pCurve.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                w = RegressY0[FunctionsN] - pCurve.ThisData.H;
                K3 = Math.Exp(A[1] * v);
                K2 = w - A[0] * (1.0 - K3);
                KK = KK + K2 * K2;
                u = u + (w - m_fMeanY[FunctionsN]) * (w - m_fMeanY[FunctionsN]);
            }
            if (m_iRegressPointsNo - 3 > 0)
            {
                K2 = Math.Sqrt(KK / (m_iRegressPointsNo - 3));
                m_fFunctionsParamaters[FunctionsN, 6] = K2;
                m_fFunctionsParamaters[FunctionsN, 7] = K2 * Math.Sqrt(Math.Abs(m_fNormalA[1, 1]));
                m_fFunctionsParamaters[FunctionsN, 8] = K2 * Math.Sqrt(Math.Abs(m_fNormalA[2, 2]));
            }
            else
            {
                m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
            }
            if (KK < 0.00001) m_fFunctionsParamaters[FunctionsN, 12] = 1.0;
            else
            {
                if (u < 0.00001) m_fFunctionsParamaters[FunctionsN, 12] = 0;
                else
                {
                    K2 = 1.0 - KK / u;
                    if (K2 > 0) m_fFunctionsParamaters[FunctionsN, 12] = Math.Sqrt(1.0 - KK / u);
                    else m_fFunctionsParamaters[FunctionsN, 12] = 0.0;
                }
            }
            if (m_fFunctionsParamaters[FunctionsN, 12] < 0.618) return;
            m_fFunctionsParamaters[FunctionsN, 0] = 100.0;
            KK = m_fFunctionsParamaters[FunctionsN, 12] * m_fFunctionsParamaters[FunctionsN, 12];
            if (Math.Abs(1.0 - KK) > 0.00001) m_fFunctionsParamaters[FunctionsN, 13] = KK * (m_iRegressPointsNo - 3) / (1.0 - KK);
            else m_fFunctionsParamaters[FunctionsN, 13] = 0;
        }


        // Regress-Mode-Function-13 y=F(x) / 不积不密、稳定发展的按照多项式函数
        // A、y=A0+A1t+A2t^2+A3t^3+....+ An t^n
        private void RegressFunctions13(int FunctionsN)
        {
            // Polynomial fit y = A0 + A1*x + ... + Ak*x^k with x = t + 1 (RegressX0 forced to 1)
            // and y = -H (RegressY0 forced to 0). The degree rises from 1, and the degree with the
            // best correlation coefficient is kept in m_fPoly, m_iPolyEcof and m_fPolym.
            // m_fNormalA is indexed up to 14 here, so it must be at least 15 by 15.
            int i, j, k, m, n;
            double u, v;
            double[] A = new double[16];
            double[] F = new double[16];
            double SS;
            double QQ = 0;
            m_fFunctionsParamaters[FunctionsN, 0] = 0.0;
            SS = 0;
            QQ = 0;
            if (m_iRegressPointsNo < 3) return; // 观测值点数太少
                                                // 求各个参数的初值
            RegressX0[FunctionsN] = 1;
            RegressY0[FunctionsN] = 0;

            for (j = 0; j < 15; j++) A[j] = 0;
            double K1 = 0;
            double K2 = 0;
            double K3 = 0;
            double K4 = 0;
            double KK;
            for (TSettlementPointData pCurve = m_pRegressStartPoint; pCurve != m_pRegressEndPoint.Next; pCurve = pCurve.Next)
            {
                u = pCurve.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                v = RegressY0[FunctionsN] - pCurve.ThisData.H;
                K1 = K1 + u;
                K2 = K2 + v;
                K3 = K3 + u * u;
                K4 = K4 + u * v;
            }
            KK = m_iRegressPointsNo * K3 - K1 * K1;
            if (Math.Abs(KK) < 0.000001) return;
            u = (K3 * K2 - K1 * K4) / KK;
            v = (m_iRegressPointsNo * K4 - K1 * K2) / KK;

            // Starting line from least squares of y on x; higher coefficients start at 0.
            A[0] = u;
            A[1] = v;
            // -1 lets the first scored degree win the comparison below.
            m_fFunctionsParamaters[FunctionsN, 12] = -1.0;
            CalculatMeanY(FunctionsN);

            // 增加高阶项	
            n = m_iRegressPointsNo;
            if (n > 8) n = 8;
            for (k = 1; k < n; k++)
            {
                // Up to five solves per degree, each giving corrections to A from the current
                // residuals and stopping early once every correction is 1e-5 or less.
                for (j = 0; j < 5; j++)
                {
                    for (m = 0; m < 15; m++)
                        for (i = 0; i < 15; i++)
                            m_fNormalA[m, i] = 0;
                    SS = 0;
                    QQ = 0;
                    for (TSettlementPointData pCurve = m_pRegressStartPoint; pCurve != m_pRegressEndPoint.Next; pCurve = pCurve.Next)
                    {
                        u = pCurve.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                        v = RegressY0[FunctionsN] - pCurve.ThisData.H;
                        // F[1..k+1] hold x^0..x^k, so F[i+1] pairs with A[i]; the system has k+1
                        // unknowns and its right-hand side in column k+2.
                        for (i = 0; i < k + 1; i++) F[i + 1] = Math.Pow(u, i);
                        K1 = 0;
                        for (i = 0; i < k + 1; i++) K1 = K1 + A[i] * Math.Pow(u, i);
                        K1 = v - K1;
                        // SS and QQ come from the residuals before the pass's correction, so the
                        // score reflects A as it stood at the start of the last solve.
                        SS = SS + K1 * K1;
                        QQ = QQ + (v - m_fMeanY[FunctionsN]) * (v - m_fMeanY[FunctionsN]);
                        for (i = 1; i < k + 2; i++)
                        {
                            m_fNormalA[i, k + 2] = m_fNormalA[i, k + 2] + F[i] * K1;
                            for (m = 1; m < k + 2; m++)
                                m_fNormalA[i, m] = m_fNormalA[i, m] + F[i] * F[m];
                        }
                    }
                    // A singular system ends refinement for this degree; it is still scored with
                    // the last sums.
                    if (JFC(m_fNormalA, k + 1))
                    {
                        break;
                    }
                    for (i = 0; i < k + 1; i++) A[i] = A[i] + m_fNormalA[i + 1, k + 2];
                    m = 0;
                    for (i = 0; i < k + 1; i++)
                    {
                        if (Math.Abs(m_fNormalA[i + 1, k + 2]) > 0.00001) m = 1;
                    }
                    if (m == 0)
                    {
                        break;
                    }
                }
                // A highest coefficient below 1e-4 ends the search without scoring this degree.
                if (Math.Abs(A[k]) < 0.0001)
                {
                    break;
                }
                // Same rule as the nonlinear fits: 1 for negligible residuals, 0 for flat data or
                // a fit worse than the mean.
                if (SS < 0.00001) QQ = 1.0;
                else
                {
                    if (QQ < 0.00001) QQ = 0;
                    else
                    {
                        K1 = 1.0 - SS / QQ;
                        if (K1 > 0) QQ = Math.Sqrt(1.0 - SS / QQ);
                        else QQ = 0.0;
                    }
                }
                // Only a strict improvement replaces the saved coefficients, so on a tie the lower
                // degree is kept.
                if (QQ > m_fFunctionsParamaters[FunctionsN, 12])
                {
                    for (m = 0; m < 15; m++) m_fPoly[m] = A[m]; // 保存多项式系数
                    m_iPolyEcof = k;
                    m_fFunctionsParamaters[FunctionsN, 12] = QQ;
                    // This provisional column 13 uses R rather than R²; it is overwritten after
                    // the loop.
                    if (Math.Abs(1.0 - QQ) > 0.00001) m_fFunctionsParamaters[FunctionsN, 13] = QQ * (m_iRegressPointsNo - 2) / (1.0 - QQ);
                    else m_fFunctionsParamaters[FunctionsN, 13] = 0;
                    m_fFunctionsParamaters[FunctionsN, 0] = 100.0;
                    if (m_iRegressPointsNo - (k + 1) > 0)
                    {
                        u = Math.Sqrt(SS / (m_iRegressPointsNo - (k + 1)));
                        m_fFunctionsParamaters[FunctionsN, 6] = u;
                        // m_fPolym takes the standard error times the square root of diagonal
                        // entries 1..14 left by the last JFC call.
                        for (m = 0; m < 14; m++) m_fPolym[m] = u * Math.Sqrt(Math.Abs(m_fNormalA[m + 1, m + 1]));
                    }
                    else m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
                }
            }
            // The flag is reset and reapplied so only a best coefficient of at least 0.618 counts
            // as a fit.
            m_fFunctionsParamaters[FunctionsN, 0] = 0.0;
            if (m_fFunctionsParamaters[FunctionsN, 12] < 0.618) return;
            m_fFunctionsParamaters[FunctionsN, 0] = 100.0;
            SS = m_fFunctionsParamaters[FunctionsN, 12] * m_fFunctionsParamaters[FunctionsN, 12];
            // Final statistic R²(n - k - 1)/(1 - R²) with k the saved degree; R = 0.95, 10 points
            // and degree 2 give 0.9025*7/0.0975 ≈ 64.8.
            if (Math.Abs(1.0 - SS) > 0.00001) m_fFunctionsParamaters[FunctionsN, 13] = SS * (m_iRegressPointsNo - m_iPolyEcof - 1) / (1.0 - SS);
            else m_fFunctionsParamaters[FunctionsN, 13] = 0;
        }

        // Regress-Mode-Function-14 y=F(x) / 周期性变化的按照傅里叶级数函数
        private void RegressFunctions14(int FunctionsN)
        {
            // Fourier fit y = A0 + Σ(A[2h-1]*cos(h*x) + A[2h]*sin(h*x)) for h = 1..k, with x the
            // shifted day value used directly as an angle in radians and y = RegressY0 - H. The
            // harmonic count grows from 1 and stops as soon as the correlation coefficient fails
            // to improve; the best set goes to m_fFourier, m_iFourierEcof and m_fFourierm.
            int i, j, k, m, n;
            double u, v;
            double[] A = new double[16];
            double[] F = new double[16];
            double AA;
            double QQ = 0;
            m_fFunctionsParamaters[FunctionsN, 0] = 0.0;
            AA = 0;
            QQ = 0;
            if (m_iRegressPointsNo < 3) return; // 观测值点数太少
                                                // 求各个参数的初值

            for (j = 0; j < 15; j++) A[j] = 0;
            double K1 = 0;
            double K2 = 0;
            double K3 = 0;
            for (TSettlementPointData pCurve = m_pRegressStartPoint; pCurve != m_pRegressEndPoint.Next; pCurve = pCurve.Next)
            {
                u = pCurve.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                v = RegressY0[FunctionsN] - pCurve.ThisData.H;
                // Seeds from discrete Fourier sums: the mean of y, and twice the means of y*cos x
                // and y*sin x as first-harmonic estimates.
                K1 = K1 + v;
                K2 = K2 + v * Math.Cos(u);
                K3 = K3 + v * Math.Sin(u);
            }
            A[0] = K1 / m_iRegressPointsNo;
            A[1] = 2.0 * K2 / m_iRegressPointsNo;
            A[2] = 2.0 * K3 / m_iRegressPointsNo;
            m_fFunctionsParamaters[FunctionsN, 12] = -1.0;
            CalculatMeanY(FunctionsN);

            // 增加高阶项	
            n = m_iRegressPointsNo / 2;
            if (n > 6) n = 6;
            for (k = 1; k < n; k++)
            {
                for (j = 0; j < 5; j++)
                {
                    for (m = 0; m < 15; m++)
                        for (i = 0; i < 15; i++)
                            m_fNormalA[m, i] = 0;
                    AA = 0;
                    QQ = 0;
                    // 确定法方程系数
                    for (TSettlementPointData pCurve = m_pRegressStartPoint; pCurve != m_pRegressEndPoint.Next; pCurve = pCurve.Next)
                    {
                        u = pCurve.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                        v = RegressY0[FunctionsN] - pCurve.ThisData.H;
                        // F[1] is the constant, F[2h] and F[2h+1] the cosine and sine of harmonic
                        // h, matching A[0], A[2h-1] and A[2h]; 2k+1 unknowns with the right-hand
                        // side in column 2k+2.
                        F[1] = 1.0;
                        for (i = 0; i < k; i++)
                        {
                            F[2 * i + 2] = Math.Cos((i + 1) * u);
                            F[2 * i + 3] = Math.Sin((i + 1) * u);
                        }
                        K1 = A[0];
                        for (i = 0; i < k; i++) K1 = K1 + A[2 * i + 1] * Math.Cos((i + 1) * u) + A[2 * i + 2] * Math.Sin((i + 1) * u);
                        K1 = v - K1;
                        AA = AA + K1 * K1;
                        QQ = QQ + (v - m_fMeanY[FunctionsN]) * (v - m_fMeanY[FunctionsN]);
                        // 追加数据,更新法方程系数
                        for (i = 1; i < 2 * k + 2; i++)
                        {
                            m_fNormalA[i, 2 * k + 2] = m_fNormalA[i, 2 * k + 2] + F[i] * K1;
                            for (m = 1; m < 2 * k + 2; m++)
                                m_fNormalA[i, m] = m_fNormalA[i, m] + F[i] * F[m];
                        }
                    }
                    if (JFC(m_fNormalA, 2 * k + 1)) break; // 求解方程组，如果方程组不可解则中断迭代求解

                    // 迭代求解，直到稳定
                    for (i = 0; i < 2 * k + 1; i++)
                    {
                        A[i] = A[i] + m_fNormalA[i + 1, 2 * k + 2];
                    }
                    m = 0;
                    for (i = 0; i < 2 * k + 1; i++)
                    {
                        if (Math.Abs(m_fNormalA[i + 1, 2 * k + 2]) > 0.00001) m = 1;
                    }
                    if (m == 0) break;
                }
                if (AA < 0.00001) QQ = 1.0;
                else
                {
                    if (QQ < 0.00001) QQ = 0;
                    else
                    {
                        K1 = 1.0 - AA / QQ;
                        if (K1 > 0) QQ = Math.Sqrt(1.0 - AA / QQ);
                        else QQ = 0.0;
                    }
                }
                // Unlike the polynomial fit, the first harmonic count that fails to beat the best
                // coefficient ends the search.
                if (QQ > m_fFunctionsParamaters[FunctionsN, 12])
                {
                    for (m = 0; m < 15; m++) m_fFourier[m] = A[m]; // 保存傅里叶级数系数
                    m_iFourierEcof = k;
                    m_fFunctionsParamaters[FunctionsN, 12] = QQ;
                    m_fFunctionsParamaters[FunctionsN, 0] = 100.0;   // 如果相关系数大于前面的相关系数则保留
                    if (m_iRegressPointsNo - (2 * k + 1) > 0)
                    {
                        u = Math.Sqrt(AA / (m_iRegressPointsNo - (2 * k + 1)));
                        m_fFunctionsParamaters[FunctionsN, 6] = u;
                        // Degrees of freedom are n - (2k+1); m_fFourierm is filled like m_fPolym.
                        for (m = 0; m < 14; m++) m_fFourierm[m] = u * Math.Sqrt(Math.Abs(m_fNormalA[m + 1, m + 1]));
                    }
                    else m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
                }
                else  // 否则停止增加阶数
                {
                    break;
                }
            }
            m_fFunctionsParamaters[FunctionsN, 0] = 0.0;
            if (m_fFunctionsParamaters[FunctionsN, 12] < 0.618) return;
            m_fFunctionsParamaters[FunctionsN, 0] = 100.0;
            AA = m_fFunctionsParamaters[FunctionsN, 12] * m_fFunctionsParamaters[FunctionsN, 12];
            // Column 13 here uses n-2 whatever the harmonic count.
            if (Math.Abs(1.0 - AA) > 0.00001) m_fFunctionsParamaters[FunctionsN, 13] = AA * (m_iRegressPointsNo - 2) / (1.0 - AA);
            else m_fFunctionsParamaters[FunctionsN, 13] = 0;
        }


        #region 另外九个函数类型
        // Regress-Mode-Function-19 将函数15-18的计算结果按照精度比例进行结合。
        private void RegressFunctions19(int FunctionsN)
        {
            // Combines the fits named by the first 19 entries of m_iRegressDrawingList (negative
            // entries skipped, the rest row indices of m_fFunctionsParamaters), weighting each by
            // the inverse of its standard error in column 6.
            m_fFunctionsParamaters[FunctionsN, 0] = 0.0;
            int i;
            double u = 0;
            for (i = 0; i < 19; i++) if (m_iRegressDrawingList[i] >= 0) u = u + 1.0;
            // With nothing listed, the combined curve is switched off in the line map
            // configuration and the flag stays 0.
            if (u < 0.5)
            {
                m_MapParameters.LineMapCfg.ThisCfg.m_bRegressFunction[19] = false;
            }
            else
            {
                double v = 0;
                for (i = 0; i < 19; i++) if (m_iRegressDrawingList[i] >= 0) v = v + 1.0 / m_fFunctionsParamaters[m_iRegressDrawingList[i], 6];
                // v = 1/Σ(1/σ), so the weights v/σ sum to 1 and combined column 6 is count*v.
                // Example: σ = 1 and 3 give v = 0.75, weights 0.75 and 0.25, column 6 = 1.5 and
                // column 12 = 0.75*R1 + 0.25*R2.
                v = 1.0 / v;
                m_fFunctionsParamaters[FunctionsN, 6] = 0.0;
                m_fFunctionsParamaters[FunctionsN, 12] = 0.0;
                for (i = 0; i < 19; i++) if (m_iRegressDrawingList[i] >= 0)
                    {
                        m_fFunctionsParamaters[FunctionsN, 6] = m_fFunctionsParamaters[FunctionsN, 6] + v;
                        m_fFunctionsParamaters[FunctionsN, 12] = m_fFunctionsParamaters[FunctionsN, 12] + v / m_fFunctionsParamaters[m_iRegressDrawingList[i], 6] * m_fFunctionsParamaters[m_iRegressDrawingList[i], 12];
                    }
                // No ratio statistic is given; the combination is flagged valid whenever at least
                // one fit is listed.
                m_fFunctionsParamaters[FunctionsN, 13] = 0;
                m_fFunctionsParamaters[FunctionsN, 0] = 100.0;
            }
        }
        #endregion

        /// <summary>
        /// Averages y = RegressY0[FunctionsN] - H over the range into m_fMeanY, dividing by
        /// m_iRegressPointsNo, which must equal the inclusive point count from start to end.
        /// </summary>
        private void CalculatMeanY(int FunctionsN)
        {
            m_fMeanY[FunctionsN] = 0;
            for (TSettlementPointData pCurve = m_pRegressStartPoint; pCurve != m_pRegressEndPoint.Next; pCurve = pCurve.Next)
            {
                m_fMeanY[FunctionsN] = m_fMeanY[FunctionsN] + RegressY0[FunctionsN] - pCurve.ThisData.H;
            }
            m_fMeanY[FunctionsN] = m_fMeanY[FunctionsN] / m_iRegressPointsNo;

        }

        /// <summary>
        /// Gaussian elimination with partial pivoting, overwriting AA, so callers rebuild
        /// m_fNormalA before each call. Example, N = 2, rows [2 1 | 5], [4 3 | 11]: row 2 has the
        /// larger pivot, is swapped up and scaled to [1 0.75 | 2.75], elimination leaves [0 -0.5 |
        /// -0.5], so x2 = 1 and back substitution gives x1 = 2.75 - 0.75 = 2.
        /// </summary>
        private bool JFC(double[,] AA, int N)
        {
            // AA: 1-based N x (N+1) augmented matrix; the solution is left in column N+1.
            // Returns true if the coefficient matrix is singular.

            int j, k_idx, l_idx;
            double val;

            // Forward elimination covers columns 1..N-1, scaling each pivot row to a unit diagonal
            // and clearing below it, with column N+1 carried along; the last row is scaled after
            // the loop, and for N = 1 only that final step runs.
            for (j = 1; j < N; j++)
            {
                l_idx = j;
                k_idx = j + 1;

                // Find pivot
                for (; k_idx < N + 1; k_idx++)
                    if (Math.Abs(AA[k_idx, j]) > Math.Abs(AA[l_idx, j])) l_idx = k_idx;

                // Swap rows
                if (l_idx != j)
                {
                    for (k_idx = j; k_idx < N + 2; k_idx++)
                    {
                        val = AA[j, k_idx];
                        AA[j, k_idx] = AA[l_idx, k_idx];
                        AA[l_idx, k_idx] = val;
                    }
                }

                val = AA[j, j];
                // An absolute pivot threshold of 1e-7 decides singularity.
                if (Math.Abs(val) < 0.0000001) return true; // 系数矩阵行列式为0

                // Normalize row j
                for (k_idx = j; k_idx < N + 2; k_idx++) AA[j, k_idx] = AA[j, k_idx] / val;

                // Eliminate column j in other rows
                for (k_idx = j + 1; k_idx < N + 1; k_idx++)
                {
                    val = AA[k_idx, j];
                    for (int i_col = j; i_col < N + 2; i_col++)
                        AA[k_idx, i_col] = AA[k_idx, i_col] - val * AA[j, i_col];
                }
            }

            if (Math.Abs(AA[N, N]) < 0.0000001) return true; // 再判断最后一个系数矩阵行列式为0

            AA[N, N + 1] = AA[N, N + 1] / AA[N, N];
            AA[N, N] = 1.0;

            // Back substitution
            for (j = N; j > 1; j--)
            {
                // Only the right-hand side is updated: each x_j, final because higher columns were
                // done first, is subtracted from the rows above, which suffices since every row
                // has a unit diagonal.
                for (k_idx = j - 1; k_idx > 0; k_idx--)
                {
                    val = AA[k_idx, j];
                    AA[k_idx, N + 1] = AA[k_idx, N + 1] - val * AA[j, N + 1];
                }
            }
            return false;
        }
    }
}
