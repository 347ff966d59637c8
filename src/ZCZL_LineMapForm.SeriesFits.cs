/*
 * Fits height readings (H) against elapsed days to several curve families by least squares, and
 * writes each fit's results into row FunctionsN of m_fFunctionsParamaters. RegressFunctions10 to
 * 14 walk the linked list from m_pRegressStartPoint to m_pRegressEndPoint inclusive. Each point
 * becomes x = Days·m_fRegDays + RegressX0 and y = RegressY0 − H, and m_iRegressPointsNo is taken
 * as the number of those nodes. The nonlinear fits start from a log or reciprocal straight-line
 * fit, then refine it with damped Gauss–Newton steps whose normal equations are built in the
 * shared m_fNormalA and solved in place by JFC; the polynomial and Fourier fits instead raise
 * their order step by step and keep the best. Column 0 of a result row stays 0 on failure and
 * becomes 100 when the correlation index in column 12 reaches 0.618. RegressFunctions19 then
 * blends the standard errors and indices that other fits have already stored.
 */
using System;
using System.Windows.Forms;

namespace Settlement10x
{
    public partial class ZCZL_LineMapForm : Form
    {
        /// <summary>
        /// Fits H = Y0 − A·x/(B + x), with x = Days·m_fRegDays + X0, estimating A, B, Y0 and X0
        /// together. RegressY0 and RegressX0 supply the starting values and receive the fitted
        /// ones, and A and B go to columns 1 and 2. At least 4 points are needed because four
        /// parameters are estimated.
        /// </summary>
        private void RegressFunctions10(int FunctionsN)//双曲线Y0-A*X/(B+X)
        {
            int     i, j, k;
            double  t, x, y, z, dA, dB;
            double  [] dX = new double[4];
            double  []m = new double[5];

            // Marks the fit as failed up front, so every early return below leaves column 0 at 0.
            m_fFunctionsParamaters[FunctionsN, 0] = 0;
            if (m_iRegressPointsNo < 4)return ;

            double SumX = 0;
            double SumX2 = 0;
            double SumY = 0;
            double SumXY = 0;
            // Straight-line start: 1/(Y0 − H) = 1/A + (B/A)·(1/x), so regressing 1/(Y0 − H) on 1/x
            // gives intercept 1/A and slope B/A. Example: A = 20, B = 30 and x = 30 give Y0 − H =
            // 10, and 0.05 + 1.5/30 = 0.1 = 1/10.
            for (TSettlementPointData pPoint = this.m_pRegressStartPoint; pPoint != this.m_pRegressEndPoint.Next; pPoint = pPoint.Next)
            {
                x = 1 / (pPoint.ThisData.Days * this.m_fRegDays + this.RegressX0[FunctionsN]);
                y = 1 / (this.RegressY0[FunctionsN] - pPoint.ThisData.H);
                SumX += x;
                SumY += y;
                SumX2 += x * x;
                SumXY += x * y;
            }
            // n·Σx² − (Σx)² is the least-squares determinant; near zero means the transformed x
            // values all coincide and no line can be fitted.
            dA = this.m_iRegressPointsNo * SumX2 - SumX * SumX;
            if (Math.Abs(dA) < 0.000001)   return;
            x = (SumX2 * SumY - SumX * SumXY) / dA;
            y = (this.m_iRegressPointsNo * SumXY - SumX * SumY) / dA;
            // The intercept is inverted to get A, so a near-zero intercept ends the fit.
            if (Math.Abs(x) < 0.000001)    return;
            t = 1 / x;
            dA = t;
            dB = y * t;
            // dX holds the parameter vector in the order A, B, Y0, X0, matching rows 1 to 4 of the
            // normal equations.
            dX[0] = dA;
            dX[1] = dB;
            dX[2] = this.RegressY0[FunctionsN];

            dX[3] = this.RegressX0[FunctionsN];

            // Up to 1501 Gauss–Newton passes. Each pass rebuilds JᵀJ in columns 1–4 and Jᵀr in
            // column 5 of m_fNormalA (row and column 0 are unused), solves for the step and adds
            // it to dX.
            for (i=0;i<1501;i++)
            {
                for(j=0;j<7;j++)
                {
                    for(k=0;k<7;k++)m_fNormalA[j,k]=0;
                }
                for(TSettlementPointData pPoint=this.m_pRegressStartPoint;pPoint!=this.m_pRegressEndPoint.Next;pPoint=pPoint.Next)
                {
                    // m[1..4] are the partial derivatives of Y0 − A·x/z, with z = B + x, with
                    // respect to A, B, Y0 and X0, and t is the residual of H against the current
                    // curve. The whole fit is abandoned if B + x is not positive at any point.
                    x = pPoint.ThisData.Days * this.m_fRegDays + dX[3];
                    z = dX[1] + x;
                    if (z < 0.000001) return;
                    m[1] = -x / z;
                    m[2] = dX[0] * x / (z * z);
                    m[3] = 1;
                    m[4] = -dX[0] * dX[1] / (z * z);
                    t = pPoint.ThisData.H - (dX[2] - dX[0] * x / z);

                    for (j=1;j<5;j++)
                    {
                        m_fNormalA[j,5] = m_fNormalA[j,5] + m[j] * t;
                        for(k=1;k<5;k++)m_fNormalA[j,k] = m_fNormalA[j,k] + m[j] * m[k];
                    }
                }
                // Small constants added to the diagonal keep the system solvable when a parameter
                // barely changes the residuals, and they shorten the step. JFC returning true
                // signals a near-zero pivot, which ends the fit.
                m_fNormalA[1,1]=m_fNormalA[1,1]+0.01;
                m_fNormalA[2,2]=m_fNormalA[2,2]+0.01;
                m_fNormalA[3,3]=m_fNormalA[3,3]+0.0001;
                m_fNormalA[4,4]=m_fNormalA[4,4]+0.0001;
                if (JFC(this.m_fNormalA, 4)) return;

                // After JFC, rows 1–4 of column 5 hold the steps for A, B, Y0 and X0 in that
                // order.
                dX[0] += this.m_fNormalA[1, 5];
                dX[1] += this.m_fNormalA[2, 5];
                dX[2] += this.m_fNormalA[3, 5];
                dX[3] += this.m_fNormalA[4, 5];
                // Converged when every step is below its tolerance, which is tighter for Y0 and
                // X0.
                if (Math.Abs(this.m_fNormalA[1, 5]) < 0.0001
                && Math.Abs(this.m_fNormalA[2, 5]) < 0.0001
                && Math.Abs(this.m_fNormalA[3, 5]) < 0.00001
                && Math.Abs(this.m_fNormalA[4, 5]) < 0.00001)
                {
                    break;
                }
            }
            // i reaches 1501 only when the loop ran out without converging; the fit is then
            // dropped, and RegressY0 and RegressX0 keep their starting values.
            if (i > 1500) return;
            // Only a converged fit writes back. Y0 and X0 are stored before CalculatMeanY because
            // that mean is taken of RegressY0 − H.
            this.m_fFunctionsParamaters[FunctionsN, 1] = dX[0];
            this.m_fFunctionsParamaters[FunctionsN, 2] = dX[1];
            this.RegressY0[FunctionsN] = dX[2];
            this.RegressX0[FunctionsN] = dX[3];
            this.CalculatMeanY(FunctionsN);

            // Q is the residual sum of squares against the fitted curve, and W is the total sum of
            // squares of y = Y0 − H about its mean.
            double Q = 0;
            double W = 0;
            for (TSettlementPointData pPoint = this.m_pRegressStartPoint; pPoint != this.m_pRegressEndPoint.Next; pPoint = pPoint.Next)
            {
                x = pPoint.ThisData.Days * this.m_fRegDays + this.RegressX0[FunctionsN];
                y = this.RegressY0[FunctionsN] - pPoint.ThisData.H;
                z = dX[1] + x;
                if (z < 0.000001) return;
                t = y - dX[0] * x / z;
                Q += t * t;
                W += (y - this.m_fMeanY[FunctionsN]) * (y - this.m_fMeanY[FunctionsN]);
            }
            // Column 6 is the residual standard error sqrt(Q/(n − 4)), with four degrees of
            // freedom spent on the parameters. Columns 7 and 8 scale it by the square roots of
            // m_fNormalA[1,1] and [2,2] as JFC left them. With n = 4 there is no spare degree of
            // freedom, and 99.99 is stored instead.
            if (this.m_iRegressPointsNo - 4 > 0)
            {
                t = Math.Sqrt(Q / (this.m_iRegressPointsNo - 4));
                this.m_fFunctionsParamaters[FunctionsN, 6] = t;
                this.m_fFunctionsParamaters[FunctionsN, 7] = t * Math.Sqrt(Math.Abs(this.m_fNormalA[1, 1]));
                this.m_fFunctionsParamaters[FunctionsN, 8] = t * Math.Sqrt(Math.Abs(this.m_fNormalA[2, 2]));
            }
            else
            {
                this.m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
                this.m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
                this.m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
            }
            // Column 12 is the correlation index R = sqrt(1 − Q/W). It is 1 for a near-perfect
            // fit, 0 when y has no spread, and 0 when the curve does worse than the mean. Example:
            // Q = 2 and W = 10 give R ≈ 0.894.
            if (Q < 0.00001) this.m_fFunctionsParamaters[FunctionsN, 12] = 1;
            else if (W < 0.00001) this.m_fFunctionsParamaters[FunctionsN, 12] = 0;
            else
            {
                t = 1 - Q / W;
                if (t > 0) this.m_fFunctionsParamaters[FunctionsN, 12] = Math.Sqrt(1 - Q / W);
                else this.m_fFunctionsParamaters[FunctionsN, 12] = 0;
            }
            // A fit with R below 0.618 stays marked as failed, though its other columns are
            // already written. Example: Q = 7 and W = 10 give R ≈ 0.548, which is rejected.
            if (this.m_fFunctionsParamaters[FunctionsN, 12] < 0.618) return;
            this.m_fFunctionsParamaters[FunctionsN, 0] = 100;
            // Column 13 is R²·(n − 4)/(1 − R²); for R = 0.9 and n = 10 it is 0.81·6/0.19 ≈ 25.58.
            // When R² is 1 the division is skipped and 0 is stored.
            Q = this.m_fFunctionsParamaters[FunctionsN, 12] * this.m_fFunctionsParamaters[FunctionsN, 12];
            if (Math.Abs(1 - Q) > 0.00001) this.m_fFunctionsParamaters[FunctionsN, 13] = Q * (this.m_iRegressPointsNo - 4) / (1 - Q);
            else this.m_fFunctionsParamaters[FunctionsN, 13] = 0;
            return;
        }
        /// <summary>
        /// Fits H = Y0 − A·x·exp(B·x), with x = Days·m_fRegDays + X0, estimating A, B, Y0 and X0.
        /// It uses the same result layout, write-back and 0.618 acceptance rule as
        /// RegressFunctions10, with its own damping and tolerances.
        /// </summary>
        private void RegressFunctions11(int FunctionsN)//指数曲线Y0-A*X*exp(BX)
        {
            int     i, j, k;
            double  t, x, y, z, dA, dB;
            double  []dX = new double[4];
            double  []m = new double[5];

            this.m_fFunctionsParamaters[FunctionsN, 0] = 0;

            if (m_iRegressPointsNo < 4) return;

            double SumX = 0;
            double SumY = 0;
            double SumX2 = 0;
            double SumXY = 0;
            // Straight-line start from ln((Y0 − H)/x) = ln A + B·x, so exp(intercept) is A and the
            // slope is B. This requires (Y0 − H)/x to be positive at every point.
            for (TSettlementPointData pPoint = this.m_pRegressStartPoint; pPoint != this.m_pRegressEndPoint.Next; pPoint = pPoint.Next)
            {
                x = pPoint.ThisData.Days * this.m_fRegDays + this.RegressX0[FunctionsN];
                y = this.RegressY0[FunctionsN] - pPoint.ThisData.H;
                y = Math.Log(y / x);
                SumX += x;
                SumY += y;
                SumX2 += x * x;
                SumXY += x * y;
            }
            dA = m_iRegressPointsNo * SumX2 - SumX * SumX;
            if (Math.Abs(dA) < 0.000001)    return;
            x = (SumX2 * SumY - SumX * SumXY) / dA;
            y = (m_iRegressPointsNo * SumXY - SumX * SumY) / dA;
            dX[0] = Math.Exp(x);
            dX[1] = y;
            dX[2] = this.RegressY0[FunctionsN];

            dX[3] = this.RegressX0[FunctionsN];

            for (i=0;i<1501;i++)
            {
                for(j=0;j<7;j++)
                {
                    for(k=0;k<7;k++)m_fNormalA[j,k]=0;
                }
                for(TSettlementPointData pPoint=this.m_pRegressStartPoint;pPoint!=this.m_pRegressEndPoint.Next;pPoint=pPoint.Next)
                {
                    x = pPoint.ThisData.Days * this.m_fRegDays + dX[3];
                    // The fit is abandoned when |B·x| exceeds 713 at any point, checked before the
                    // exponential is taken. Any exception inside the block also ends the fit with
                    // column 0 still 0.
                    if (Math.Abs(dX[1] * x) > 713) return;
                    try
                    {
                        t = Math.Exp(dX[1] * x);
                        // Derivatives of Y0 − A·x·e^(Bx): for A, −x·e^(Bx); for B, A·x times that;
                        // for Y0, 1; for X0, −A·e^(Bx)·(1 + B·x). z is the residual of H.
                        m[1] = -x * t;
                        m[2] = dX[0] * x * m[1];
                        m[3] = 1;
                        m[4] = -dX[0] * t * (1 + dX[1] * x);
                        z = pPoint.ThisData.H - (dX[2] - dX[0] * x * t);

                        for (j=1;j<5;j++)
                        {
                            m_fNormalA[j,5] = m_fNormalA[j,5] + m[j] * z;
                            for(k=1;k<5;k++)m_fNormalA[j,k] = m_fNormalA[j,k] + m[j] * m[k];
                        }
                    }
                    catch (Exception)
                    {
                        return;
                    }
                }
                // Diagonal damping with a separate constant for each parameter, smallest on X0.
                this.m_fNormalA[1, 1] = this.m_fNormalA[1, 1] + 0.001;
                this.m_fNormalA[2, 2] = this.m_fNormalA[2, 2] + 0.01;
                this.m_fNormalA[3, 3] = this.m_fNormalA[3, 3] + 0.0001;
                this.m_fNormalA[4, 4] = this.m_fNormalA[4, 4] + 0.000001;
                if (JFC(m_fNormalA, 4)) return;

                dX[0] += m_fNormalA[1, 5];
                dX[1] += m_fNormalA[2, 5];
                dX[2] += m_fNormalA[3, 5];
                dX[3] += m_fNormalA[4, 5];
                // Converges when every step is below its tolerance.
                if (Math.Abs(m_fNormalA[1, 5]) < 0.0001
                 && Math.Abs(m_fNormalA[2, 5]) < 0.001
                 && Math.Abs(m_fNormalA[3, 5]) < 0.001
                 && Math.Abs(m_fNormalA[4, 5]) < 0.0001)
                {
                    break;    
                }
            }
            if (i > 1500) return;
            // Only a converged fit stores A and B and updates RegressY0 and RegressX0, which
            // CalculatMeanY then uses.
            this.m_fFunctionsParamaters[FunctionsN, 1] = dX[0];
            this.m_fFunctionsParamaters[FunctionsN, 2] = dX[1];
            this.RegressY0[FunctionsN] = dX[2];
            this.RegressX0[FunctionsN] = dX[3];
            this.CalculatMeanY(FunctionsN);

            double Q = 0;
            double W = 0;
            for (TSettlementPointData pPoint = this.m_pRegressStartPoint; pPoint != this.m_pRegressEndPoint.Next; pPoint = pPoint.Next)
            {
                x = pPoint.ThisData.Days * this.m_fRegDays + this.RegressX0[FunctionsN];
                y = this.RegressY0[FunctionsN] - pPoint.ThisData.H;
                // The residual compares y = Y0 − H with A·x·e^(Bx), the same quantity the
                // refinement minimised. Degrees of freedom below are n − 4.
                t = x * Math.Exp(dX[1] * x);
                z = y - dX[0] * t;
                Q += z * z;
                W += (y - this.m_fMeanY[FunctionsN]) * (y - this.m_fMeanY[FunctionsN]);
            }
            if (this.m_iRegressPointsNo - 4 > 0)
            {
                t = Math.Sqrt(Q / (this.m_iRegressPointsNo - 4));
                this.m_fFunctionsParamaters[FunctionsN, 6] = t;
                this.m_fFunctionsParamaters[FunctionsN, 7] = t * Math.Sqrt(Math.Abs(this.m_fNormalA[1, 1]));
                this.m_fFunctionsParamaters[FunctionsN, 8] = t * Math.Sqrt(Math.Abs(this.m_fNormalA[2, 2]));
            }
            else
            {
                this.m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
                this.m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
                this.m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
            }
            if (Q < 0.00001) this.m_fFunctionsParamaters[FunctionsN, 12] = 1;
            else if (W < 0.00001) this.m_fFunctionsParamaters[FunctionsN, 12] = 0;
            else
            {
                t = 1 - Q / W;
                if (t > 0) this.m_fFunctionsParamaters[FunctionsN, 12] = Math.Sqrt(1 - Q / W);
                else this.m_fFunctionsParamaters[FunctionsN, 12] = 0;
            }

            if (this.m_fFunctionsParamaters[FunctionsN, 12] < 0.618) return;
            this.m_fFunctionsParamaters[FunctionsN, 0] = 100;
            Q = this.m_fFunctionsParamaters[FunctionsN, 12] * this.m_fFunctionsParamaters[FunctionsN, 12];
            if (Math.Abs(1 - Q) > 0.00001) this.m_fFunctionsParamaters[FunctionsN, 13] = Q * (this.m_iRegressPointsNo - 4) / (1 - Q);
            else this.m_fFunctionsParamaters[FunctionsN, 13] = 0;
            return;
        }
        /// <summary>
        /// Fits y = Y0 − H, with Y0 fixed at 0, to A·(1 − exp(B·x)), where x = Days·m_fRegDays + c.
        /// A, B and the shift c are estimated; with only three parameters, 3 points suffice.
        /// </summary>
        private void RegressFunctions12(int FunctionsN)//负指数曲线Y0-A*(1-exp(BX))
        {
            int     i, j, k;
            double  t, x, y, z, dA, dB;
            double[] dX = new double[4];
            double[] m = new double[5];

            m_fFunctionsParamaters[FunctionsN, 0] = 0;

            if (m_iRegressPointsNo < 3) return;

            // The incoming RegressY0 is kept in dX[0] only as the starting asymptote A for the log
            // fit. RegressY0 and RegressX0 are then zeroed, and they stay zero if the fit fails.
            this.RegressX0[FunctionsN] = 0;
            dX[0] = this.RegressY0[FunctionsN];
            this.RegressY0[FunctionsN] = 0;

            double SumX = 0;
            double SumY = 0;
            double SumX2 = 0;
            double SumXY = 0;
            // With A guessed, A − y = A·e^(Bx), so ln(A − y) against x gives ln A as intercept and
            // B as slope. Example: a guess of A = 50 and H = −10 give y = 10 and ln 40. The log
            // needs A − y to be positive at every point.
            for (TSettlementPointData pPoint = this.m_pRegressStartPoint; pPoint != this.m_pRegressEndPoint.Next; pPoint = pPoint.Next)
            {
                x = pPoint.ThisData.Days * this.m_fRegDays + this.RegressX0[FunctionsN];
                y = this.RegressY0[FunctionsN] - pPoint.ThisData.H;
                y = Math.Log(dX[0] - y);
                SumX += x;
                SumY += y;
                SumX2 += x * x;
                SumXY += x * y;
            }
            dA = m_iRegressPointsNo * SumX2 - SumX * SumX;
            if (Math.Abs(dA) < 0.000001)    return;
            x = (SumX2 * SumY - SumX * SumXY) / dA;
            y = (m_iRegressPointsNo * SumXY - SumX * SumY) / dA;
            dX[0] = Math.Exp(x);
            dX[1] = y;
            // dX now holds A, B and the x shift c, which starts at 0.
            dX[2] = 0;

            for (i=0;i<1501;i++)
            {
                for(j=0;j<7;j++)
                {
                    for(k=0;k<7;k++)m_fNormalA[j,k]=0;
                }
                for(TSettlementPointData pPoint=this.m_pRegressStartPoint;pPoint!=this.m_pRegressEndPoint.Next;pPoint=pPoint.Next)
                {
                    // Derivatives of A·(1 − e^(Bx)): for A, 1 − e^(Bx); for B, −A·x·e^(Bx); for
                    // the shift, −A·B·e^(Bx). y is the residual of z = −H. The 3×3 system puts its
                    // right-hand side in column 4.
                    x = pPoint.ThisData.Days * this.m_fRegDays + dX[2];
                    z = this.RegressY0[FunctionsN] - pPoint.ThisData.H;
                    if (Math.Abs(dX[1] * x) > 713) return;
                    try
                    {
                        t = Math.Exp(dX[1] * x);
                        m[1] = 1 - t;
                        m[2] = -dX[0] * t * x;
                        m[3] = -dX[0] * dX[1] * t;
                        y = z - dX[0]*(1 - t);
                        for (j=1;j<4;j++)
                        {
                            m_fNormalA[j,4] = m_fNormalA[j,4] + m[j] * y;
                            for(k=1;k<4;k++)m_fNormalA[j,k] = m_fNormalA[j,k] + m[j] * m[k];
                        }
                    }
                    catch (Exception)
                    {
                        return;
                    }
                }
                // Damping, solve and convergence test work as in the four-parameter fits, with
                // three unknowns.
                this.m_fNormalA[1, 1] = this.m_fNormalA[1, 1] + 0.0001;
                this.m_fNormalA[2, 2] = this.m_fNormalA[2, 2] + 0.1;
                this.m_fNormalA[3, 3] = this.m_fNormalA[3, 3] + 0.1;
                if (JFC(m_fNormalA, 3)) return;
                dX[0] += m_fNormalA[1, 4];
                dX[1] += m_fNormalA[2, 4];
                dX[2] += m_fNormalA[3, 4];
                if (Math.Abs(m_fNormalA[1, 4]) < 0.0001
                 && Math.Abs(m_fNormalA[2, 4]) < 0.001
                 && Math.Abs(m_fNormalA[3, 4]) < 0.001)
                {
                    break;
                }
            }
            if (i > 1500) return;
            // Only A, B and the shift are stored. RegressY0 stays 0, so CalculatMeanY averages −H.
            this.m_fFunctionsParamaters[FunctionsN, 1] = dX[0];
            this.m_fFunctionsParamaters[FunctionsN, 2] = dX[1];
            this.RegressX0[FunctionsN] = dX[2];
            this.CalculatMeanY(FunctionsN);

            double Q = 0;
            double W = 0;
            for (TSettlementPointData pPoint = this.m_pRegressStartPoint; pPoint != this.m_pRegressEndPoint.Next; pPoint = pPoint.Next)
            {
                x = pPoint.ThisData.Days * this.m_fRegDays + this.RegressX0[FunctionsN];
                y = this.RegressY0[FunctionsN] - pPoint.ThisData.H;
                t = Math.Exp(dX[1] * x);
                z = y - dX[0] * (1 - t);
                Q += z * z;
                W += (y - this.m_fMeanY[FunctionsN]) * (y - this.m_fMeanY[FunctionsN]);
            }
            // Degrees of freedom here are n − 3, used for column 6 and for column 13 below.
            if (this.m_iRegressPointsNo - 3 > 0)
            {
                t = Math.Sqrt(Q / (this.m_iRegressPointsNo - 3));
                this.m_fFunctionsParamaters[FunctionsN, 6] = t;
                this.m_fFunctionsParamaters[FunctionsN, 7] = t * Math.Sqrt(Math.Abs(this.m_fNormalA[1, 1]));
                this.m_fFunctionsParamaters[FunctionsN, 8] = t * Math.Sqrt(Math.Abs(this.m_fNormalA[2, 2]));
            }
            else
            {
                this.m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
                this.m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
                this.m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
            }
            if (Q < 0.00001) this.m_fFunctionsParamaters[FunctionsN, 12] = 1;
            else if (W < 0.00001) this.m_fFunctionsParamaters[FunctionsN, 12] = 0;
            else
            {
                t = 1-Q / W;
                if (t > 0) this.m_fFunctionsParamaters[FunctionsN, 12] = Math.Sqrt(1 - Q / W);
                else this.m_fFunctionsParamaters[FunctionsN, 12] = 0;
            }
            if (this.m_fFunctionsParamaters[FunctionsN, 12] < 0.618) return;
            this.m_fFunctionsParamaters[FunctionsN, 0] = 100;
            Q = this.m_fFunctionsParamaters[FunctionsN, 12] * this.m_fFunctionsParamaters[FunctionsN, 12];
            if (Math.Abs(1 - Q) > 0.00001) this.m_fFunctionsParamaters[FunctionsN, 13] = Q * (this.m_iRegressPointsNo - 3) / (1 - Q);
            else this.m_fFunctionsParamaters[FunctionsN, 13] = 0;
            return;
        }
        /// <summary>
        /// Fits y = −H as a polynomial in x = Days·m_fRegDays + 1. It tries degrees 1 up to min(n,
        /// 8) − 1 and keeps the one with the highest correlation index. Coefficients go to m_fPoly,
        /// the chosen degree to m_iPolyEcof and per-coefficient error terms to m_fPolym.
        /// </summary>
        private void RegressFunctions13(int FunctionsN)//多项式曲线
        {
            int     i, j;
            int     k, l, ll;
            double  t, x, y;
            double  Q = 0;
            double  W = 0;
            double[] m = new double[16];
            double[] m1 = new double[16];
            double  SumX, SumX2, SumY, SumXY;
            double  dA, dB;	

            m_fFunctionsParamaters[FunctionsN, 0] = 0;

            if (m_iRegressPointsNo < 3) return;

            RegressX0[FunctionsN] = 1;
            RegressY0[FunctionsN] = 0;

            for (k = 0; k < 15; k++) m[k] = 0;

            SumX = 0;
            SumY = 0;
            SumX2 = 0;
            SumXY = 0;
            // A straight-line fit seeds m[0] (the constant) and m[1] (the linear term). Higher
            // coefficients start at 0 and are fitted as the degree rises.
            for (TSettlementPointData pPoint = this.m_pRegressStartPoint; pPoint != this.m_pRegressEndPoint.Next; pPoint = pPoint.Next)
            {
                dA = pPoint.ThisData.Days * this.m_fRegDays + this.RegressX0[FunctionsN];
                dB = this.RegressY0[FunctionsN] - pPoint.ThisData.H;
                SumX += dA;
                SumY += dB;
                SumX2 += dA * dA;
                SumXY += dA * dB;
            }
            t = m_iRegressPointsNo * SumX2 - SumX * SumX;
            if (Math.Abs(t) < 0.000001)    return;
            dA = (SumX2 * SumY - SumX * SumXY) / t;
            dB = (m_iRegressPointsNo * SumXY - SumX * SumY) / t;
            m[0] = dA;
            m[1] = dB;
            // Starting the best index at −1 ensures the first degree evaluated, whose index is at
            // least 0, is always stored.
            m_fFunctionsParamaters[FunctionsN, 12] = -1;
            this.CalculatMeanY(FunctionsN);
            // ll caps the degree: for n = 5, degrees 1 to 4 are tried; for n = 20, degrees 1 to 7.
            ll = m_iRegressPointsNo;
            if (ll > 8) ll = 8;
            for (j = 1; j < ll; j++)
            {
                // Degree j has j + 1 unknowns in rows 1..j+1, with the right-hand side in column j
                // + 2. Each pass solves for a correction computed from the residuals of the
                // current coefficients. Passes stop after 5, when every correction is at most
                // 0.00001, or when the system is singular, which keeps the current coefficients.
                for (l = 0; l < 5; l++)
                {
                    for (i = 0; i < 15; i++)
                    {
                        for (k = 0; k < 15; k++) this.m_fNormalA[i, k] = 0;
                    }

                    // Q and W are computed from the coefficients before this pass's correction, so
                    // the index below reflects the last coefficients that were evaluated.
                    Q = 0;
                    W = 0;
                    for (TSettlementPointData pPoint = this.m_pRegressStartPoint; pPoint != this.m_pRegressEndPoint.Next; pPoint = pPoint.Next)
                    {
                        dA = pPoint.ThisData.Days * this.m_fRegDays + this.RegressX0[FunctionsN];
                        dB = this.RegressY0[FunctionsN] - pPoint.ThisData.H;

                        // m1[k + 1] = x^k forms the basis row, and t is y minus the current
                        // polynomial.
                        for (k = 0; k < j + 1; k++) m1[k + 1] = Math.Pow(dA, (double)k);
                        t = 0;
                        for (k = 0; k < j + 1; k++) t += m[k] * Math.Pow(dA, (double)k);
                        t = dB - t;
                        Q += t * t;
                        W += (dB - this.m_fMeanY[FunctionsN]) * (dB - this.m_fMeanY[FunctionsN]);
                        for (i = 1; i < j + 2; i++)
                        {
                            this.m_fNormalA[i, j + 2] = this.m_fNormalA[i, j + 2] + m1[i] * t;
                            for (k = 1; k < j + 2; k++) this.m_fNormalA[i, k] = this.m_fNormalA[i, k] + m1[i] * m1[k];
                        }
                    }
                    if (JFC(this.m_fNormalA, j + 1))
                    {
                        break;
                    }
                    for (i = 0; i < j + 1; i++) m[i] += this.m_fNormalA[i + 1, j + 2];
                    k = 0;
                    for (i = 0; i < j + 1; i++)
                    {
                        if (Math.Abs(this.m_fNormalA[i + 1, j + 2]) > 0.00001) k = 1;
                    }
                    if (k == 0)
                    {
                        break;
                    }
                }
                // Raising the degree stops once the newest, highest coefficient is under 0.0001 in
                // size, before that degree's index is compared.
                if (Math.Abs(m[j]) < 0.0001)
                {
                    break;
                }
                if (Q < 0.00001) t = 1;
                else if (W < 0.00001) t = 0;
                else
                {
                    x = 1 - Q / W;
                    if (x > 0) t = Math.Sqrt(1 - Q / W);
                    else	t = 0;
                }
                // A degree replaces the stored best only when its index is strictly higher, so
                // ties keep the lower degree. Column 13 here uses t·(n − 2)/(1 − t) and is rebuilt
                // after the loop. Column 6 and m_fPolym use n − (j + 1) degrees of freedom.
                if (t > this.m_fFunctionsParamaters[FunctionsN, 12])
                {
                    for (k = 0; k < 15; k++) this.m_fPoly[k] = m[k];
                    m_iPolyEcof = j;
                    this.m_fFunctionsParamaters[FunctionsN, 12] = t;
                    if (Math.Abs(1 - t) > 0.00001) this.m_fFunctionsParamaters[FunctionsN, 13] = t * (m_iRegressPointsNo - 2) / (1 - t);
                    else this.m_fFunctionsParamaters[FunctionsN, 13] = 0;
                    this.m_fFunctionsParamaters[FunctionsN, 0] = 100;
                    if (m_iRegressPointsNo - (j + 1) > 0)
                    {
                        x = Math.Sqrt(Q / (m_iRegressPointsNo - (j + 1)));
                        this.m_fFunctionsParamaters[FunctionsN, 6] = x;
                        for (k = 0; k < 14; k++) this.m_fPolym[k] = x * Math.Sqrt(Math.Abs(this.m_fNormalA[k + 1, k + 1]));
                    }
                    else this.m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
                }
            }
            // After all degrees, the best index must reach 0.618. Column 13 is then rebuilt as
            // R²·(n − degree − 1)/(1 − R²).
            if (this.m_fFunctionsParamaters[FunctionsN, 12] < 0.618) { this.m_fFunctionsParamaters[FunctionsN, 0] = 0; return; }
            this.m_fFunctionsParamaters[FunctionsN, 0] = 100;
            Q = this.m_fFunctionsParamaters[FunctionsN, 12] * this.m_fFunctionsParamaters[FunctionsN, 12];
            if (Math.Abs(1 - Q) > 0.00001) this.m_fFunctionsParamaters[FunctionsN, 13] = Q * (m_iRegressPointsNo - m_iPolyEcof - 1) / (1 - Q);
            else this.m_fFunctionsParamaters[FunctionsN, 13] = 0;
        }
        /// <summary>
        /// Fits y = Y0 − H as a Fourier series in x = Days·m_fRegDays + X0, with x used directly as
        /// the angle in radians. Harmonics are added one at a time. Coefficients go to m_fFourier,
        /// the harmonic count to m_iFourierEcof and per-coefficient error terms to m_fFourierm.
        /// RegressY0 and RegressX0 are read but not changed.
        /// </summary>
        private void RegressFunctions14(int FunctionsN)//傅立叶曲线
        {
            int     i, j;
            int     k, l, ll;
            double  t, x, y;
            double  Q = 0;
            double  W = 0;
            double[] m = new double[16];
            double[] m1 = new double[16];
            double  SumY, SumYc, SumYs;	
            m_fFunctionsParamaters[FunctionsN, 0] = 0;
            if (m_iRegressPointsNo < 3) return;
            for (k = 0; k < 15; k++) m[k] = 0;

            SumY = 0;
            SumYc = 0;
            SumYs = 0;
            // Seeds the constant with the mean of y, and the first harmonic with 2/n·Σy·cos x and
            // 2/n·Σy·sin x.
            for (TSettlementPointData pPoint = this.m_pRegressStartPoint; pPoint != this.m_pRegressEndPoint.Next; pPoint = pPoint.Next)
            {
                x = pPoint.ThisData.Days * this.m_fRegDays + this.RegressX0[FunctionsN];
                y = this.RegressY0[FunctionsN] - pPoint.ThisData.H;
                SumY += y;
                SumYc += y * Math.Cos(x);
                SumYs += y * Math.Sin(x);
            }
            m[0] = SumY / m_iRegressPointsNo;
            m[1] = 2 * SumYc / m_iRegressPointsNo;
            m[2] = 2 * SumYs / m_iRegressPointsNo;
            m_fFunctionsParamaters[FunctionsN, 12] = -1;
            this.CalculatMeanY(FunctionsN);
            // ll is n/2 by integer division, capped at 6, and harmonics 1..ll−1 are tried.
            // Example: n = 10 tries up to 4 harmonics. With fewer than 4 points the loop never
            // runs, the index stays −1, and the fit is rejected.
            ll = m_iRegressPointsNo / 2;
            if (ll > 6) ll = 6;
            for (j = 1; j < ll; j++)
            {
                for (l = 0; l < 5; l++)
                {
                    for (i = 0; i < 15; i++)
                    {
                        for (k = 0; k < 15; k++) this.m_fNormalA[i, k] = 0;
                    }
                    Q = 0;
                    W = 0;
                    for (TSettlementPointData pPoint = this.m_pRegressStartPoint; pPoint != this.m_pRegressEndPoint.Next; pPoint = pPoint.Next)
                    {
                        x = pPoint.ThisData.Days * this.m_fRegDays + this.RegressX0[FunctionsN];
                        y = this.RegressY0[FunctionsN] - pPoint.ThisData.H;

                        // The basis order is 1, cos x, sin x, cos 2x, sin 2x, and so on. m[0] is
                        // the constant, and m[2k+1] and m[2k+2] are the cosine and sine
                        // coefficients of harmonic k+1. These fill rows 1..2j+1, with the
                        // right-hand side in column 2j+2.
                        m1[1] = 1;
                        for (k = 0; k < j; k++)
                        {
                            m1[2 * k + 2] = Math.Cos((k + 1) * x);
                            m1[2 * k + 3] = Math.Sin((k + 1) * x);
                        }
                        t = m[0];
                        for (k = 0; k < j; k++) t = t + m[2 * k + 1] * Math.Cos((k + 1) * x) + m[2 * k + 2] * Math.Sin((k + 1) * x);
                        t = y - t;
                        Q += t * t;
                        W += (y - this.m_fMeanY[FunctionsN]) * (y - this.m_fMeanY[FunctionsN]);
                        for (i = 1; i < 2 * j + 2; i++)
                        {
                            this.m_fNormalA[i, 2 * j + 2] = this.m_fNormalA[i, 2 * j + 2] + m1[i] * t;
                            for (k = 1; k < 2 * j + 2; k++) this.m_fNormalA[i, k] = this.m_fNormalA[i, k] + m1[i] * m1[k];
                        }
                    }
                    // Refinement works as in the polynomial fit: up to 5 passes, stopping on a
                    // singular system or when every correction is at most 0.00001.
                    if (JFC(this.m_fNormalA, 2 * j + 1))
                    {
                        break;
                    }
                    for (i = 0; i < 2 * j + 1; i++)
                    {
                        m[i] = m[i] + this.m_fNormalA[i + 1, 2 * j + 2];
                    }
                    k = 0;
                    for (i = 0; i < 2 * j + 1; i++)
                    {
                        if (Math.Abs(this.m_fNormalA[i + 1, 2 * j + 2]) > 0.00001) k = 1;
                    }
                    if (k == 0)
                    {
                        break;
                    }
                }
                if (Q < 0.00001) t = 1;
                else if (W < 0.00001) t = 0;
                else
                {
                    x = 1 - Q / W;
                    if (x > 0) t = Math.Sqrt(1 - Q / W);
                    else	t = 0;
                }
                // Unlike the polynomial fit, the first harmonic count that does not raise the
                // index ends the search.
                if (t > this.m_fFunctionsParamaters[FunctionsN, 12])
                {
                    for (k = 0; k < 15; k++) this.m_fFourier[k] = m[k];
                    m_iFourierEcof = j;
                    this.m_fFunctionsParamaters[FunctionsN, 12] = t;
                    this.m_fFunctionsParamaters[FunctionsN, 0] = 100;
                    if (m_iRegressPointsNo - (2 * j + 1) > 0)
                    {
                        x = Math.Sqrt(Q / (m_iRegressPointsNo - (2 * j + 1)));
                        this.m_fFunctionsParamaters[FunctionsN, 6] = x;
                        for (k = 0; k < 14; k++) this.m_fFourierm[k] = x * Math.Sqrt(Math.Abs(this.m_fNormalA[k + 1, k + 1]));
                    }
                    else this.m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
                }
                else
                {
                    break;
                }
            }
            // Column 13 here uses n − 2, however many harmonics were kept.
            if (this.m_fFunctionsParamaters[FunctionsN, 12] < 0.618) { this.m_fFunctionsParamaters[FunctionsN, 0] = 0; return; }
            this.m_fFunctionsParamaters[FunctionsN, 0] = 100;
            Q = this.m_fFunctionsParamaters[FunctionsN, 12] * this.m_fFunctionsParamaters[FunctionsN, 12];
            if (Math.Abs(1 - Q) > 0.00001) this.m_fFunctionsParamaters[FunctionsN, 13] = Q * (m_iRegressPointsNo - 2) / (1 - Q);
            else this.m_fFunctionsParamaters[FunctionsN, 13] = 0;
        }

        /// <summary>
        /// Combines the fits whose row indices appear in the first 19 entries of
        /// m_iRegressDrawingList, skipping negative entries. It reads each fit's standard error
        /// from column 6 and index from column 12, so those fits must already have run. With no
        /// entries listed, it turns off m_bRegressFunction[19] and leaves the row marked failed.
        /// </summary>
        private void RegressFunctions19(int FunctionsN)//组合模型
        {
            m_fFunctionsParamaters[FunctionsN, 0] = 0;
            int i;
            double  w1, w2;
            w1 = 0;
            for (i = 0; i < 19; i++)
            {
                if (m_iRegressDrawingList[i] >= 0) w1 = w1 + 1;
            }
            if (w1 < 0.5)
            {
                m_MapParameters.LineMapCfg.ThisCfg.m_bRegressFunction[19] = false;
                return ;
            }
            // Weights are proportional to 1/σ, where σ is a fit's column-6 value, and w2 =
            // 1/Σ(1/σ) makes them sum to 1. Column 6 becomes count·w2, and column 12 the weighted
            // mean of the indices. Example: σ = 1 and 2 with R = 0.9 and 0.8 give w2 ≈ 0.667,
            // column 6 ≈ 1.333 and column 12 ≈ 0.6 + 0.267 ≈ 0.867.
            w2 = 0;
            for (i = 0; i < 19; i++)
            {
                if (m_iRegressDrawingList[i] >= 0) w2 = w2 + 1 / this.m_fFunctionsParamaters[m_iRegressDrawingList[i], 6];
            }
            w2 = 1 / w2;
            m_fFunctionsParamaters[FunctionsN, 6] = 0;
            m_fFunctionsParamaters[FunctionsN, 12] = 0;
            for (i = 0; i < 19; i++)
            {
                if (m_iRegressDrawingList[i] >= 0)
                {
                    m_fFunctionsParamaters[FunctionsN, 6] = m_fFunctionsParamaters[FunctionsN, 6] + w2;
                    m_fFunctionsParamaters[FunctionsN, 12] = m_fFunctionsParamaters[FunctionsN, 12] + w2 / m_fFunctionsParamaters[m_iRegressDrawingList[i], 6] * m_fFunctionsParamaters[m_iRegressDrawingList[i], 12];
                }
            }
            // The combined row stores 0 in column 13 and is marked accepted without the 0.618
            // check.
            m_fFunctionsParamaters[FunctionsN, 13] = 0;
            m_fFunctionsParamaters[FunctionsN, 0] = 100;
        }
        /// <summary>
        /// Stores the mean of RegressY0 − H over the regression range in m_fMeanY[FunctionsN]. It
        /// uses the current RegressY0, so callers set that first, and it divides by
        /// m_iRegressPointsNo, which must be nonzero.
        /// </summary>
        private void CalculatMeanY(int FunctionsN)//计算沉降的平均值
        {
            this.m_fMeanY[FunctionsN] = 0;
            for (TSettlementPointData pPoint = this.m_pRegressStartPoint; pPoint != this.m_pRegressEndPoint.Next; pPoint = pPoint.Next)
            {
                this.m_fMeanY[FunctionsN] = this.m_fMeanY[FunctionsN] + this.RegressY0[FunctionsN] - pPoint.ThisData.H;
            }
            this.m_fMeanY[FunctionsN] = this.m_fMeanY[FunctionsN] / this.m_iRegressPointsNo;
        }

        /// <summary>
        /// Solves the N×N system in AA using 1-based indices: coefficients in rows and columns
        /// 1..N, right-hand side in column N + 1, row and column 0 untouched. It returns true when
        /// a pivot is below 1e-7; otherwise it returns false with the solution in rows 1..N of
        /// column N + 1. The matrix is overwritten in place.
        /// </summary>
        private bool JFC(double[,] AA, int N)
        {
            int     i = 1;
            int     j, k, kx;
            double  d;

            // Forward elimination with partial pivoting. For each column i, the row at or below i
            // with the largest |AA[j, i]| is swapped into row i, across columns i..N+1 only, since
            // the earlier columns are already zero there. The row is then divided by its pivot,
            // and the column is cleared below it.
            while (i < N)
            {
                kx = i;
                for (j = i + 1; j < N + 1; j++)
                {
                    if (Math.Abs(AA[j, i]) > Math.Abs(AA[kx, i])) kx = j;
                }
                if (kx != i)
                {
                    for (j = i; j < N + 2; j++)
                    {
                        d = AA[i, j];
                        AA[i, j] = AA[kx, j];
                        AA[kx, j] = d;
                    }
                }
                d = AA[i, i];
                if (Math.Abs(d) < 0.0000001) return true;
                for (j = i; j < N + 2; j++) AA[i, j] = AA[i, j] / d;
                for (j = i + 1; j < N + 1; j++)
                {
                    d = AA[j, i];
                    for (k = i; k < N + 2; k++) AA[j, k] = AA[j, k] - d * AA[i, k];
                }
                i++;
            }
            // The last pivot is checked separately because the loop stops before row N; row N is
            // then normalised.
            if (Math.Abs(AA[N, N]) < 0.0000001) return true;
            AA[N,N + 1] = AA[N,N + 1] / AA[N,N];
	        AA[N,N] = 1;
            // Back substitution touches only the right-hand side. Each solved x_i, times AA[j, i],
            // is subtracted from the rows above, which works because every row has a unit
            // diagonal. Example with N = 2, rows [1, a | p] and [0, 1 | q]: row 1's result becomes
            // p − a·q.
            i = N;
            while (i > 1)
            {
                for (j = i - 1; j > 0; j--)
                {
                    d = AA[j, i];
                    AA[j, N + 1] = AA[j, N + 1] - d * AA[i, N + 1];
                }
                i--;
            }
            return false;
        }
    }
}
