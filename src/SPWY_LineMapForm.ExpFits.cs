/*
 * Fits five nonlinear settlement curves to the points from m_pRegressStartPoint through
 * m_pRegressEndPoint. Each curve relates ThisData.H to the shifted time t = Days * m_fRegDays +
 * t0, and the results go into row FunctionsN of m_fFunctionsParamaters and into the per-scheme
 * arrays RegressY0 and RegressX0. Each method seeds its parameters with a straight-line
 * least-squares fit on a linearized form, then refines them with damped Gauss–Newton steps built
 * in the shared m_fNormalA matrix and solved by JFC. After convergence it stores the parameters,
 * the residual standard error, a correlation index and an F-type ratio, and sets column 0 to 100
 * only when the index reaches 0.618. RegressY0, and RegressX0 where it is not reset, serve both as
 * starting values and as outputs, so a repeated call starts from the previous result.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Settlement10x
{
    public partial class SPWY_LineMapForm : System.Windows.Forms.Form
    {
        #region 拟合其它曲线——归一化对数曲线
        /// <summary>
        /// y = y0 - a / (1 + b * t ^ c)
        /// </summary>
        /// <param name="FunctionsN">方案编号</param>
        private void RegressFunctions2(int FunctionsN)
        {
            // Column 0 is cleared first so that every early return, whether from too few points, a
            // failed solve or a rejected fit, leaves it at 0; only the last block of the method
            // sets it to 100.
            this.m_fFunctionsParamaters[FunctionsN, 0] = 0;
            // Four unknowns are fitted (a, b, c and the time shift t0), so fewer than four points
            // cannot determine them.
            if (m_iRegressPointsNo < 4)
                return;
            // The shift t0 is reset to 10 for this curve instead of reusing an earlier value, and
            // it is then refined along with a, b and c.
            this.RegressX0[FunctionsN] = 10;
            // tmpL holds a, b, c and t0 in that order; tmpF holds the partial derivatives at
            // indices 1 to 4, and index 0 is not used.
            double[] tmpL = new double[4];
            double[] tmpF = new double[5];

            int i, j, l;
            double L1, L2, L3, L4, L5, L6;
            double cFactor;
            int inRe = m_iRegressPointsNo;
            double C1, C2, C3;
            double DF2, DF3, XF2;
            TSettlementPointData pSettlementPointData;
            try
            {
                // a is seeded as eight times y0. The logarithm below is finite only when a / (y0 -
                // H) > 1, that is when 0 < y0 - H < a for every point.
                tmpL[0] = RegressY0[FunctionsN] * 8;
                C1 = 0;
                C2 = 0;
                DF3 = 0;
                XF2 = 0;
                // The walk visits every node from the start node through the end node inclusive
                // and stops at the end node's successor; m_iRegressPointsNo serves as n in the
                // sums.
                pSettlementPointData = m_pRegressStartPoint;
                while (pSettlementPointData != m_pRegressEndPoint.Next)
                {
                    // From y0 - H = a / (1 + b * t^c) it follows that ln(a / (y0 - H) - 1) = ln b
                    // + c * ln t, so L1 is the x value and L2 the y value of a straight line.
                    L1 = System.Math.Log(pSettlementPointData.ThisData.Days * m_fRegDays + RegressX0[FunctionsN]);
                    L2 = System.Math.Log(tmpL[0] / (RegressY0[FunctionsN] - pSettlementPointData.ThisData.H) - 1);
                    C1 += L1;
                    C2 += L2;
                    DF3 += L1 * L1;
                    XF2 += L1 * L2;
                    pSettlementPointData = pSettlementPointData.Next;
                }

                // L6 = n·Σx² − (Σx)² is zero when all x values are equal, and the guard returns
                // instead of dividing by it.
                L6 = inRe * DF3 - C1 * C1;
                if (System.Math.Abs(L6) < 0.000001) return;
                // Intercept and slope of the least-squares line. Example: x = 0, 1, 2 and y = 1,
                // 3, 5 give n = 3, Σx = 3, Σx² = 5, Σy = 9, Σxy = 13, L6 = 6, intercept (45 − 39)
                // / 6 = 1 and slope (39 − 27) / 6 = 2.
                L1 = (DF3 * C2 - C1 * XF2) / L6;
                L2 = (inRe * XF2 - C1 * C2) / L6;
                // The intercept estimates ln b, so b is its exponential, and the slope is c.
                tmpL[1] = System.Math.Exp(L1);
                tmpL[2] = L2;
                tmpL[3] = RegressX0[FunctionsN];
                // Up to 1501 passes, each of which rebuilds the normal equations at the current
                // parameters.
                for (i = 0; i <= 1500; i++)
                {
                    // m_fNormalA is scratch space shared by every fit, so rows and columns 0 to 6
                    // are cleared on each pass. Rows and columns 1 to 4 then collect JᵀJ, and
                    // column 5 collects Jᵀr.
                    for (j = 0; j <= 6; j++)
                        for (l = 0; l <= 6; l++)
                            this.m_fNormalA[j, l] = 0;

                    pSettlementPointData = m_pRegressStartPoint;
                    while (pSettlementPointData != m_pRegressEndPoint.Next)
                    {
                        L1 = pSettlementPointData.ThisData.Days * m_fRegDays + tmpL[3];
                        L2 = this.RegressY0[FunctionsN] - pSettlementPointData.ThisData.H;
                        // t + t0 must stay positive because both Pow with a fractional exponent
                        // and Log are taken of it; a value below 0.000001 ends the fit with
                        // nothing stored.
                        if (L1 < 0.000001) return;

                        // A power exponent c beyond ±100 also ends the fit without storing
                        // anything.
                        if (System.Math.Abs(tmpL[2]) > 100) return;

                        // L3 = t^c, L4 = ln t, L5 = 1 + b·t^c.
                        L3 = System.Math.Pow(L1, tmpL[2]);
                        L4 = System.Math.Log(L1);
                        L5 = 1 + tmpL[1] * L3;
                        // These are the partial derivatives of a / (1 + b·t^c) with respect to a,
                        // b, c and t0: 1/L5, −a·t^c/L5², −a·b·t^c·ln t/L5² and −a·b·c·t^(c−1)/L5².
                        tmpF[1] = 1 / L5;
                        tmpF[2] = -tmpL[0] * L3 / (L5 * L5);
                        tmpF[3] = -tmpL[0] * tmpL[1] * L3 * L4 / (L5 * L5);
                        tmpF[4] = -tmpL[0] * tmpL[1] * tmpL[2] * System.Math.Pow(L1, tmpL[2] - 1) / (L5 * L5);
                        // The residual is taken on the transformed value y0 − H, not on H itself.
                        C3 = L2 - tmpL[0] / (1 + tmpL[1] * L3);
                        for (j = 1; j <= 4; j++)
                        {
                            this.m_fNormalA[j, 5] = this.m_fNormalA[j, 5] + tmpF[j] * C3;
                            for (l = 1; l <= 4; l++)
                                this.m_fNormalA[j, l] = this.m_fNormalA[j, l] + tmpF[j] * tmpF[l];
                        }
                        pSettlementPointData = pSettlementPointData.Next;
                    }

                    // Small constants added to the diagonal keep the system solvable when a
                    // derivative column is nearly zero, and they shorten the step; each parameter
                    // gets its own size.
                    this.m_fNormalA[1, 1] = this.m_fNormalA[1, 1] + 0.0001;
                    this.m_fNormalA[2, 2] = this.m_fNormalA[2, 2] + 0.001;
                    this.m_fNormalA[3, 3] = this.m_fNormalA[3, 3] + 0.001;
                    this.m_fNormalA[4, 4] = this.m_fNormalA[4, 4] + 0.01;
                    // A true result from JFC ends the fit without storing parameters. Otherwise
                    // the code reads the correction for parameter j from column 5.
                    if (JFC(this.m_fNormalA, 4))
                        return;

                    tmpL[0] = tmpL[0] + this.m_fNormalA[1, 5];
                    tmpL[1] = tmpL[1] + this.m_fNormalA[2, 5];
                    tmpL[2] = tmpL[2] + this.m_fNormalA[3, 5];
                    tmpL[3] = tmpL[3] + this.m_fNormalA[4, 5];
                    // Convergence needs |Δa| < 2, |Δb| < 0.01, |Δc| < 0.01 and |Δt0| < 1 all in
                    // the same pass.
                    if ((System.Math.Abs(this.m_fNormalA[1, 5]) < 2 && System.Math.Abs(this.m_fNormalA[2, 5]) < 0.01 && System.Math.Abs(this.m_fNormalA[3, 5]) < 0.01)
                        && System.Math.Abs(this.m_fNormalA[4, 5]) < 1)
                        break;

                }
            }
            catch (Exception)
            {
                // Any exception thrown during the fit ends the method with column 0 still 0 and no
                // parameters stored.
                return;
            }
            // i reaches 1501 only when all passes ran without meeting the tolerances.
            if (i > 1500) return;

            // a, b and c go into columns 1 to 3, and the refined shift replaces
            // RegressX0[FunctionsN], which the residual loop below reads.
            this.m_fFunctionsParamaters[FunctionsN, 1] = tmpL[0];
            this.m_fFunctionsParamaters[FunctionsN, 2] = tmpL[1];
            this.m_fFunctionsParamaters[FunctionsN, 3] = tmpL[2];
            this.RegressX0[FunctionsN] = tmpL[3];

            // CalculatMeanY has to run before the loop below, which reads m_fMeanY[FunctionsN].
            this.CalculatMeanY(FunctionsN);
            // DF2 accumulates the squared residuals (SSE), and cFactor accumulates the squared
            // deviations of y0 − H from the mean (SST).
            DF2 = 0;
            cFactor = 0;
            pSettlementPointData = m_pRegressStartPoint;
            while (pSettlementPointData != m_pRegressEndPoint.Next)
            {
                L1 = pSettlementPointData.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                L2 = RegressY0[FunctionsN] - pSettlementPointData.ThisData.H;
                L3 = System.Math.Pow(L1, tmpL[2]);
                L4 = L2 - tmpL[0] / (1 + tmpL[1] * L3);
                DF2 += L4 * L4;
                cFactor += (L2 - this.m_fMeanY[FunctionsN]) * (L2 - this.m_fMeanY[FunctionsN]);

                pSettlementPointData = pSettlementPointData.Next;
            }

            // The residual error uses n − 4 degrees of freedom. With exactly four points that
            // count is 0, so columns 6 to 9 get 99.99 instead.
            if (this.m_iRegressPointsNo - 4 > 0)
            {
                // Column 6 is sqrt(SSE / (n − 4)). Columns 7 to 9 scale it by the square roots of
                // the absolute diagonal entries of m_fNormalA for a, b and c, as they stand after
                // the last JFC call.
                L4 = System.Math.Sqrt(DF2 / (this.m_iRegressPointsNo - 4));
                this.m_fFunctionsParamaters[FunctionsN, 6] = L4;
                this.m_fFunctionsParamaters[FunctionsN, 7] = L4 * System.Math.Sqrt(System.Math.Abs(this.m_fNormalA[1, 1]));
                this.m_fFunctionsParamaters[FunctionsN, 8] = L4 * System.Math.Sqrt(System.Math.Abs(this.m_fNormalA[2, 2]));
                this.m_fFunctionsParamaters[FunctionsN, 9] = L4 * System.Math.Sqrt(System.Math.Abs(this.m_fNormalA[3, 3]));
            }
            else
            {
                this.m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
                this.m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
                this.m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
                this.m_fFunctionsParamaters[FunctionsN, 9] = 99.99;
            }

            // Column 12 is the correlation index sqrt(1 − SSE/SST). For example, SSE = 2 and SST =
            // 50 give sqrt(0.96) ≈ 0.980. A near-zero SSE gives 1, and a near-zero SST or a fit
            // worse than the mean gives 0.
            if (DF2 < 0.00001)
                this.m_fFunctionsParamaters[FunctionsN, 12] = 1;
            else if (cFactor < 0.00001)
                this.m_fFunctionsParamaters[FunctionsN, 12] = 0;
            else
            {
                L4 = 1 - DF2 / cFactor;
                if (L4 > 0)
                    this.m_fFunctionsParamaters[FunctionsN, 12] = System.Math.Sqrt(1 - DF2 / cFactor);
                else
                    this.m_fFunctionsParamaters[FunctionsN, 12] = 0;
            }
            // Below 0.618 the fitted parameters stay stored, but column 0 remains 0, which marks
            // the fit as not accepted.
            if (this.m_fFunctionsParamaters[FunctionsN, 12] < 0.618)
            {
                return;
            }

            this.m_fFunctionsParamaters[FunctionsN, 0] = 100;
            // Column 13 is R²·(n − 4)/(1 − R²). For example, R = 0.9 with n = 10 gives 0.81·6/0.19
            // ≈ 25.58. When R² lies within 0.00001 of 1, the value is set to 0 to avoid dividing
            // by almost nothing.
            XF2 = this.m_fFunctionsParamaters[FunctionsN, 12] * this.m_fFunctionsParamaters[FunctionsN, 12];
            if (System.Math.Abs(1 - XF2) > 0.00001)
                this.m_fFunctionsParamaters[FunctionsN, 13] = XF2 * (this.m_iRegressPointsNo - 4) / (1 - XF2);
            else
                this.m_fFunctionsParamaters[FunctionsN, 13] = 0;

        }
        #endregion

        #region 拟合其它曲线——指数曲线 y = y0 - a * exp(b * t)
        /// <summary>
        /// y = y0 - a * exp(b * t)
        /// </summary>
        /// <param name="FunctionsN">方案编号</param>
        private void RegressFunctions3(int FunctionsN)
        {
            // As in the other fits, column 0 stays 0 on every path except full acceptance at the
            // end.
            this.m_fFunctionsParamaters[FunctionsN, 0] = 0;
            // Only a, b and y0 are unknowns here, so three points are enough.
            if (m_iRegressPointsNo < 3)
                return;
            // The shift is fixed at 0 for this curve and is not refined.
            this.RegressX0[FunctionsN] = 0;

            // L holds a, b and y0, and L[3] is not used; tmpF uses indices 1 to 3.
            double[] L = new double[4];
            double[] tmpF = new double[5];
            int i, j, k;
            double L1, L2, L3, L4;
            double C1, C2, DF1, DF2, XF1, YF1;

            C1 = 0;
            C2 = 0;
            XF1 = 0;
            YF1 = 0;
            TSettlementPointData pSettlementPointData = m_pRegressStartPoint;
            while (pSettlementPointData != m_pRegressEndPoint.Next)
            {
                L1 = pSettlementPointData.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                // ln(y0 − H) = ln a + b·t is linear in t, which requires y0 > H at every point.
                L2 = System.Math.Log(RegressY0[FunctionsN] - pSettlementPointData.ThisData.H);
                C1 += L1;
                C2 += L2;
                XF1 += L1 * L1;
                YF1 += L1 * L2;
                pSettlementPointData = pSettlementPointData.Next;
            }
            L4 = m_iRegressPointsNo * XF1 - C1 * C1;
            if (System.Math.Abs(L4) < 0.000001) return;
            L1 = (XF1 * C2 - C1 * YF1) / L4;
            L2 = (m_iRegressPointsNo * YF1 - C1 * C2) / L4;
            // The intercept of the line is ln a, so a is its exponential; the slope is b.
            L[0] = System.Math.Exp(L1);
            L[1] = L2;
            // y0 starts from the current RegressY0 value, which after an earlier successful fit of
            // this scheme is that fit's result.
            L[2] = RegressY0[FunctionsN];
            // Up to 601 passes, counted by i.
            for (i = 0; i <= 600; i++)
            {
                for (j = 0; j <= 6; j++)
                    for (k = 0; k <= 6; k++)
                        this.m_fNormalA[j, k] = 0;

                pSettlementPointData = m_pRegressStartPoint;
                while (pSettlementPointData != m_pRegressEndPoint.Next)
                {
                    L1 = pSettlementPointData.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                    // An exponent magnitude above 713 ends the fit before Math.Exp is called.
                    if ((System.Math.Abs(L1 * L[1])) > 713) return;

                    try
                    {
                        L2 = System.Math.Exp(L1 * L[1]);
                        // These are the derivatives of the model H = y0 − a·e^(b·t) with respect
                        // to a, b and y0. Unlike the normalized-log fit, the residual here is
                        // taken on H itself.
                        tmpF[1] = -L2;
                        tmpF[2] = -L[0] * L2 * L1;
                        tmpF[3] = 1;
                        L4 = pSettlementPointData.ThisData.H - (L[2] - L[0] * L2);
                        for (j = 1; j <= 3; j++)
                        {
                            // Only three unknowns are solved, so column 4 rather than column 5
                            // holds Jᵀr.
                            this.m_fNormalA[j, 4] = this.m_fNormalA[j, 4] + tmpF[j] * L4;
                            for (k = 1; k <= 3; k++)
                                this.m_fNormalA[j, k] = this.m_fNormalA[j, k] + tmpF[j] * tmpF[k];
                        }
                    }
                    catch (Exception e)
                    {
                        return;
                    }
                    pSettlementPointData = pSettlementPointData.Next;
                }
                this.m_fNormalA[1, 1] = this.m_fNormalA[1, 1] + 0.000001;
                this.m_fNormalA[2, 2] = this.m_fNormalA[2, 2] + 0.0001;
                this.m_fNormalA[3, 3] = this.m_fNormalA[3, 3] + 0.01;

                if (JFC(this.m_fNormalA, 3))
                    return;

                L[0] = L[0] + this.m_fNormalA[1, 4];
                L[1] = L[1] + this.m_fNormalA[2, 4];
                L[2] = L[2] + this.m_fNormalA[3, 4];
                // All three corrections must fall below 0.0001 in the same pass.
                if (System.Math.Abs(this.m_fNormalA[1, 4]) < 0.0001 && System.Math.Abs(this.m_fNormalA[2, 4]) < 0.0001 && System.Math.Abs(this.m_fNormalA[3, 4]) < 0.0001)
                    break;

            }
            // i = 601 means the tolerances were never met, and nothing is stored.
            if (i > 600) return;

            // a and b go into columns 1 and 2 (column 3 is not written), and the fitted y0
            // replaces RegressY0[FunctionsN].
            this.m_fFunctionsParamaters[FunctionsN, 1] = L[0];
            this.m_fFunctionsParamaters[FunctionsN, 2] = L[1];
            this.RegressY0[FunctionsN] = L[2];

            this.CalculatMeanY(FunctionsN);
            DF1 = 0;
            DF2 = 0;
            pSettlementPointData = m_pRegressStartPoint;
            while (pSettlementPointData != m_pRegressEndPoint.Next)
            {
                // The residual (y0 − H) − a·e^(b·t) is the negative of the residual on H, so the
                // sum of squares is the same.
                L1 = pSettlementPointData.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                L2 = RegressY0[FunctionsN] - pSettlementPointData.ThisData.H;
                L3 = System.Math.Exp(L1 * L[1]);
                L4 = L2 - L[0] * L3;
                DF1 += L4 * L4;
                DF2 += (L2 - this.m_fMeanY[FunctionsN]) * (L2 - this.m_fMeanY[FunctionsN]);
                pSettlementPointData = pSettlementPointData.Next;
            }


            //计算各项收敛指标
            if (this.m_iRegressPointsNo - 3 > 0)
            {
                // The error uses n − 3 degrees of freedom, and only columns 6 to 8 (for a and b)
                // are written.
                L4 = System.Math.Sqrt(DF1 / (this.m_iRegressPointsNo - 3));
                this.m_fFunctionsParamaters[FunctionsN, 6] = L4;
                this.m_fFunctionsParamaters[FunctionsN, 7] = L4 * System.Math.Sqrt(System.Math.Abs(this.m_fNormalA[1, 1]));
                this.m_fFunctionsParamaters[FunctionsN, 8] = L4 * System.Math.Sqrt(System.Math.Abs(this.m_fNormalA[2, 2]));
            }
            else
            {
                this.m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
                this.m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
                this.m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
            }

            // This is the same correlation index as in the other fits, with the same limiting
            // cases.
            if (DF1 < 0.00001)
                this.m_fFunctionsParamaters[FunctionsN, 12] = 1;
            else if (DF2 < 0.00001)
                this.m_fFunctionsParamaters[FunctionsN, 12] = 0;
            else
            {
                L4 = 1 - DF1 / DF2;
                if (L4 > 0)
                    this.m_fFunctionsParamaters[FunctionsN, 12] = System.Math.Sqrt(1 - DF1 / DF2);
                else
                    this.m_fFunctionsParamaters[FunctionsN, 12] = 0;
            }
            if (this.m_fFunctionsParamaters[FunctionsN, 12] < 0.618)
            {
                return;
            }

            this.m_fFunctionsParamaters[FunctionsN, 0] = 100;
            // This is the F-type ratio with n − 3 degrees of freedom.
            DF1 = this.m_fFunctionsParamaters[FunctionsN, 12] * this.m_fFunctionsParamaters[FunctionsN, 12];
            if (System.Math.Abs(1 - DF1) > 0.00001)
                this.m_fFunctionsParamaters[FunctionsN, 13] = DF1 * (this.m_iRegressPointsNo - 3) / (1 - DF1);
            else
                this.m_fFunctionsParamaters[FunctionsN, 13] = 0;

        }
        #endregion

        #region 拟合其它曲线——y = y0 - a * exp(b / (t + t0))
        /// <summary>
        /// y = y0 - a * exp(b / (t + t0))
        /// </summary>
        /// <param name="FunctionsN">方案编号</param>
        private void RegressFunctions4(int FunctionsN)
        {
            this.m_fFunctionsParamaters[FunctionsN, 0] = 0;
            // Four unknowns here: a, b, y0 and t0.
            if (m_iRegressPointsNo < 4)
                return;

            // L holds a, b, y0 and t0 in that order.
            double[] L = new double[4];
            double[] tmpF = new double[5];
            int i, j, k;
            double L1, L2, L3, L4, L5;
            double C1, C2, DF1, DF2, XF1, YF1;

            C1 = 0;
            C2 = 0;
            XF1 = 0;
            YF1 = 0;
            // RegressX0 is not reset here, so the current shift seeds both the linearization and
            // t0.
            TSettlementPointData pSettlementPointData = m_pRegressStartPoint;
            while (pSettlementPointData != m_pRegressEndPoint.Next)
            {
                // ln(y0 − H) = ln a + b / (t + t0), so the x value is the reciprocal of the
                // shifted time; a zero t + t0 makes it infinite.
                L1 = 1 / (pSettlementPointData.ThisData.Days * m_fRegDays + RegressX0[FunctionsN]);
                L2 = System.Math.Log(RegressY0[FunctionsN] - pSettlementPointData.ThisData.H);
                C1 += L1;
                C2 += L2;
                XF1 += L1 * L1;
                YF1 += L1 * L2;
                pSettlementPointData = pSettlementPointData.Next;
            }

            L5 = m_iRegressPointsNo * XF1 - C1 * C1;
            if (System.Math.Abs(L5) < 0.000001) return;
            L1 = (XF1 * C2 - C1 * YF1) / L5;
            L2 = (m_iRegressPointsNo * YF1 - C1 * C2) / L5;
            // a is the exponential of the intercept, and b is the slope.
            L[0] = System.Math.Exp(L1);
            L[1] = L2;
            L[2] = RegressY0[FunctionsN];
            L[3] = RegressX0[FunctionsN];
            // Each point overwrites tmpF entries 1 to 4; clearing them first leaves index 0 at 0.
            for (j = 0; j <= 4; j++)
            {
                tmpF[j] = 0;
            }

            // Up to 1501 passes, counted by k.
            for (k = 0; k <= 1500; k++)
            {
                for (i = 0; i <= 6; i++)
                    for (j = 0; j <= 6; j++)
                        this.m_fNormalA[i, j] = 0;

                pSettlementPointData = m_pRegressStartPoint;
                while (pSettlementPointData != m_pRegressEndPoint.Next)
                {
                    L1 = pSettlementPointData.ThisData.Days * m_fRegDays + L[3];
                    // A t + t0 near zero would divide by zero, and |b / (t + t0)| above 713 stops
                    // the fit before the exponential.
                    if (System.Math.Abs(L1) < 0.00001) return;
                    if (System.Math.Abs(L[1] / L1) > 713) return;

                    try
                    {
                        L2 = System.Math.Exp(L[1] / L1);
                        // These are the derivatives of H = y0 − a·e^(b/(t+t0)) with respect to a,
                        // b, y0 and t0. The t0 term, a·b·e/(t+t0)², comes from the chain rule on
                        // b/(t+t0).
                        tmpF[1] = -L2;
                        tmpF[2] = -L[0] * L2 / L1;
                        tmpF[3] = 1;
                        tmpF[4] = L[0] * L[1] * L2 / (L1 * L1);
                        L3 = pSettlementPointData.ThisData.H - (L[2] - L[0] * L2);
                        for (i = 1; i <= 4; i++)
                        {
                            this.m_fNormalA[i, 5] = this.m_fNormalA[i, 5] + tmpF[i] * L3;
                            for (j = 1; j <= 4; j++)
                                this.m_fNormalA[i, j] = this.m_fNormalA[i, j] + tmpF[i] * tmpF[j];
                        }
                    }
                    catch (Exception e)
                    {
                        return;
                    }
                    pSettlementPointData = pSettlementPointData.Next;
                }

                // Diagonal damping grows from 0.000001 for a to 0.1 for t0.
                this.m_fNormalA[1, 1] = this.m_fNormalA[1, 1] + 0.000001;
                this.m_fNormalA[2, 2] = this.m_fNormalA[2, 2] + 0.0001;
                this.m_fNormalA[3, 3] = this.m_fNormalA[3, 3] + 0.01;
                this.m_fNormalA[4, 4] = this.m_fNormalA[4, 4] + 0.1;
                if (JFC(this.m_fNormalA, 4))
                    return;

                L[0] = L[0] + this.m_fNormalA[1, 5];
                L[1] = L[1] + this.m_fNormalA[2, 5];
                L[2] = L[2] + this.m_fNormalA[3, 5];
                L[3] = L[3] + this.m_fNormalA[4, 5];
                // Converges when every correction is below its tolerance.
                if ((System.Math.Abs(this.m_fNormalA[1, 5]) < 0.001) && (System.Math.Abs(this.m_fNormalA[2, 5]) < 0.001)
                 && (System.Math.Abs(this.m_fNormalA[3, 5]) < 0.01) && (System.Math.Abs(this.m_fNormalA[4, 5]) < 0.1))
                    break;
            }

            // The value 1501 means the corrections never became small. In that case no parameters
            // are stored.
            if (k > 1500) return;

            // a and b go into columns 1 and 2, while the fitted y0 and t0 are written back to
            // RegressY0 and RegressX0.
            this.m_fFunctionsParamaters[FunctionsN, 1] = L[0];
            this.m_fFunctionsParamaters[FunctionsN, 2] = L[1];
            this.RegressY0[FunctionsN] = L[2];
            this.RegressX0[FunctionsN] = L[3];

            this.CalculatMeanY(FunctionsN);
            DF1 = 0;
            DF2 = 0;
            pSettlementPointData = m_pRegressStartPoint;
            while (pSettlementPointData != m_pRegressEndPoint.Next)
            {
                L1 = pSettlementPointData.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                L2 = RegressY0[FunctionsN] - pSettlementPointData.ThisData.H;
                // The residual loop reads RegressX0, which now holds the fitted t0.
                L3 = System.Math.Exp(L[1] / L1);
                L4 = L2 - L[0] * L3;
                DF1 += L4 * L4;
                DF2 += (L2 - this.m_fMeanY[FunctionsN]) * (L2 - this.m_fMeanY[FunctionsN]);
                pSettlementPointData = pSettlementPointData.Next;
            }


            //计算各项收敛指标
            if (this.m_iRegressPointsNo - 4 > 0)
            {
                // As in the exponential fit, only columns 6 to 8 are written, here with n − 4
                // degrees of freedom.
                L4 = System.Math.Sqrt(DF1 / (this.m_iRegressPointsNo - 4));
                this.m_fFunctionsParamaters[FunctionsN, 6] = L4;
                this.m_fFunctionsParamaters[FunctionsN, 7] = L4 * System.Math.Sqrt(System.Math.Abs(this.m_fNormalA[1, 1]));
                this.m_fFunctionsParamaters[FunctionsN, 8] = L4 * System.Math.Sqrt(System.Math.Abs(this.m_fNormalA[2, 2]));
            }
            else
            {
                this.m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
                this.m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
                this.m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
            }

            if (DF1 < 0.00001)
                this.m_fFunctionsParamaters[FunctionsN, 12] = 1;
            else if (DF2 < 0.00001)
                this.m_fFunctionsParamaters[FunctionsN, 12] = 0;
            else
            {
                L4 = 1 - DF1 / DF2;
                if (L4 > 0)
                    this.m_fFunctionsParamaters[FunctionsN, 12] = System.Math.Sqrt(1 - DF1 / DF2);
                else
                    this.m_fFunctionsParamaters[FunctionsN, 12] = 0;
            }
            // Parameters stay stored below 0.618, but column 0 is left at 0.
            if (this.m_fFunctionsParamaters[FunctionsN, 12] < 0.618)
            {
                return;
            }
            this.m_fFunctionsParamaters[FunctionsN, 0] = 100;
            DF1 = this.m_fFunctionsParamaters[FunctionsN, 12] * this.m_fFunctionsParamaters[FunctionsN, 12];
            if (System.Math.Abs(1 - DF1) > 0.00001)
                this.m_fFunctionsParamaters[FunctionsN, 13] = DF1 * (this.m_iRegressPointsNo - 4) / (1 - DF1);
            else
                this.m_fFunctionsParamaters[FunctionsN, 13] = 0;

        }
        #endregion

        #region 拟合其它曲线——y = y0 - a / (1 + b * exp(c * t))
        /// <summary>
        /// y = y0 - a / (1 + b * exp(c * t))
        /// </summary>
        /// <param name="FunctionsN">方案编号</param>
        private void RegressFunctions5(int FunctionsN)
        {
            this.m_fFunctionsParamaters[FunctionsN, 0] = 0;
            // Four unknowns here: a, b, c and y0.
            if (m_iRegressPointsNo < 4)
                return;
            // The shift is fixed at 0 and is not refined, so t is Days * m_fRegDays.
            this.RegressX0[FunctionsN] = 0;

            double[] L = new double[4];
            double[] tmpF = new double[5];
            int i, j, k;
            double L1, L2, L3, L4, L5;
            double C1, C2, DF1, DF2, XF1, YF1;

            // a is seeded as five times y0, and the logarithm below needs 0 < y0 − H < a.
            L[0] = RegressY0[FunctionsN] * 5;
            C1 = 0;
            C2 = 0;
            XF1 = 0;
            YF1 = 0;
            TSettlementPointData pSettlementPointData = m_pRegressStartPoint;
            while (pSettlementPointData != m_pRegressEndPoint.Next)
            {
                L1 = pSettlementPointData.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                // ln(a / (y0 − H) − 1) = ln b + c·t.
                L2 = System.Math.Log(L[0] / (RegressY0[FunctionsN] - pSettlementPointData.ThisData.H) - 1);
                C1 += L1;
                C2 += L2;
                XF1 += L1 * L1;
                YF1 += L1 * L2;
                pSettlementPointData = pSettlementPointData.Next;
            }
            L5 = m_iRegressPointsNo * XF1 - C1 * C1;
            if (System.Math.Abs(L5) < 0.000001) return;
            L1 = (XF1 * C2 - C1 * YF1) / L5;
            L2 = (m_iRegressPointsNo * YF1 - C1 * C2) / L5;
            // When the intercept's magnitude exceeds 999, the intercept itself is used as b
            // instead of its exponential.
            if (System.Math.Abs(L1) > 999) L[1] = L1;
            else L[1] = System.Math.Exp(L1);
            L[2] = L2;
            // L holds a, b, c and y0, with y0 last.
            L[3] = RegressY0[FunctionsN];
            for (j = 0; j <= 4; j++)
            {
                tmpF[j] = 0;
            }

            // Up to 501 passes.
            for (k = 0; k <= 500; k++)
            {
                for (i = 0; i <= 6; i++)
                    for (j = 0; j <= 6; j++)
                        this.m_fNormalA[i, j] = 0;

                pSettlementPointData = m_pRegressStartPoint;
                while (pSettlementPointData != m_pRegressEndPoint.Next)
                {
                    L1 = pSettlementPointData.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];

                    // |c·t| above 713 stops the fit before the exponential.
                    if ((System.Math.Abs(L1 * L[2])) > 713) return;
                    try
                    {
                        L2 = System.Math.Exp(L1 * L[2]);
                        // These are the derivatives of H = y0 − a/(1 + b·e^(c·t)) with respect to
                        // a, b, c and y0, with (1 + b·e)² as the shared denominator.
                        tmpF[1] = -1 / (1 + L[1] * L2);
                        tmpF[2] = L[0] * L2 / ((1 + L[1] * L2) * (1 + L[1] * L2));
                        tmpF[3] = L[0] * L[1] * L2 * L1 / ((1 + L[1] * L2) * (1 + L[1] * L2));
                        tmpF[4] = 1;
                        L4 = pSettlementPointData.ThisData.H - (L[3] - L[0] / (1 + L[1] * L2));
                        for (i = 1; i <= 4; i++)
                        {
                            this.m_fNormalA[i, 5] = this.m_fNormalA[i, 5] + tmpF[i] * L4;
                            for (j = 1; j <= 4; j++)
                                this.m_fNormalA[i, j] = this.m_fNormalA[i, j] + tmpF[i] * tmpF[j];
                        }
                    }
                    catch (Exception e)
                    {
                        return;
                    }
                    pSettlementPointData = pSettlementPointData.Next;
                }
                this.m_fNormalA[1, 1] = this.m_fNormalA[1, 1] + 0.000001;
                this.m_fNormalA[2, 2] = this.m_fNormalA[2, 2] + 0.0001;
                this.m_fNormalA[3, 3] = this.m_fNormalA[3, 3] + 0.01;
                this.m_fNormalA[4, 4] = this.m_fNormalA[4, 4] + 0.1;

                // A true result from JFC ends the fit without storing anything.
                if (JFC(this.m_fNormalA, 4)) return;

                L[0] = L[0] + this.m_fNormalA[1, 5];
                L[1] = L[1] + this.m_fNormalA[2, 5];
                L[2] = L[2] + this.m_fNormalA[3, 5];
                L[3] = L[3] + this.m_fNormalA[4, 5];
                // As in the reciprocal-exponential fit, the loop ends once every correction is
                // within its tolerance. The tolerances are 0.001 for a, 0.01 for b and c, and 0.1
                // for y0.
                if ((System.Math.Abs(this.m_fNormalA[1, 5]) < 0.001) && (System.Math.Abs(this.m_fNormalA[2, 5]) < 0.01)
                 && (System.Math.Abs(this.m_fNormalA[3, 5]) < 0.01) && (System.Math.Abs(this.m_fNormalA[4, 5]) < 0.1))
                    break;
            }
            // k = 501 means no convergence, and nothing is stored.
            if (k > 500) return;

            // a, b and c go into columns 1 to 3, and only y0 is written back.
            this.m_fFunctionsParamaters[FunctionsN, 1] = L[0];
            this.m_fFunctionsParamaters[FunctionsN, 2] = L[1];
            this.m_fFunctionsParamaters[FunctionsN, 3] = L[2];
            this.RegressY0[FunctionsN] = L[3];

            this.CalculatMeanY(FunctionsN);
            DF1 = 0;
            DF2 = 0;
            pSettlementPointData = m_pRegressStartPoint;
            while (pSettlementPointData != m_pRegressEndPoint.Next)
            {
                L1 = pSettlementPointData.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                L2 = RegressY0[FunctionsN] - pSettlementPointData.ThisData.H;
                L3 = System.Math.Exp(L1 * L[2]);
                L4 = L2 - L[0] / (1 + L[1] * L3);
                DF1 += L4 * L4;
                DF2 += (L2 - this.m_fMeanY[FunctionsN]) * (L2 - this.m_fMeanY[FunctionsN]);
                pSettlementPointData = pSettlementPointData.Next;
            }


            //计算各项收敛指标
            if (this.m_iRegressPointsNo - 4 > 0)
            {
                // All four columns 6 to 9 are written here, as in the normalized-log fit.
                L4 = System.Math.Sqrt(DF1 / (this.m_iRegressPointsNo - 4));
                this.m_fFunctionsParamaters[FunctionsN, 6] = L4;
                this.m_fFunctionsParamaters[FunctionsN, 7] = L4 * System.Math.Sqrt(System.Math.Abs(this.m_fNormalA[1, 1]));
                this.m_fFunctionsParamaters[FunctionsN, 8] = L4 * System.Math.Sqrt(System.Math.Abs(this.m_fNormalA[2, 2]));
                this.m_fFunctionsParamaters[FunctionsN, 9] = L4 * System.Math.Sqrt(System.Math.Abs(this.m_fNormalA[3, 3]));
            }
            else
            {
                this.m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
                this.m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
                this.m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
                this.m_fFunctionsParamaters[FunctionsN, 9] = 99.99;
            }

            if (DF1 < 0.00001)
                this.m_fFunctionsParamaters[FunctionsN, 12] = 1;
            else if (DF2 < 0.00001)
                this.m_fFunctionsParamaters[FunctionsN, 12] = 0;
            else
            {
                L4 = 1 - DF1 / DF2;
                if (L4 > 0)
                    this.m_fFunctionsParamaters[FunctionsN, 12] = System.Math.Sqrt(1 - DF1 / DF2);
                else
                    this.m_fFunctionsParamaters[FunctionsN, 12] = 0;
            }
            if (this.m_fFunctionsParamaters[FunctionsN, 12] < 0.618)
            {
                return;
            }
            this.m_fFunctionsParamaters[FunctionsN, 0] = 100;
            // This is the F-type ratio with n − 4 degrees of freedom.
            DF1 = this.m_fFunctionsParamaters[FunctionsN, 12] * this.m_fFunctionsParamaters[FunctionsN, 12];
            if (System.Math.Abs(1 - DF1) > 0.00001)
                this.m_fFunctionsParamaters[FunctionsN, 13] = DF1 * (this.m_iRegressPointsNo - 4) / (1 - DF1);
            else
                this.m_fFunctionsParamaters[FunctionsN, 13] = 0;
        }
        #endregion

        #region 拟合其它曲线——y = y0 - 1 / (a + b * exp(-(t + t0)))
        /// <summary>
        /// y = y0 - 1 / (a + b * exp(-(t + t0)))
        /// </summary>
        /// <param name="FunctionsN">方案编号</param>
        private void RegressFunctions6(int FunctionsN)
        {
            this.m_fFunctionsParamaters[FunctionsN, 0] = 0;
            // Four unknowns here: a, b, y0 and t0.
            if (m_iRegressPointsNo < 4)
                return;
            // t0 starts at 0 for the linearization but is refined by the iteration below.
            this.RegressX0[FunctionsN] = 0;

            double[] L = new double[4];
            double[] tmpF = new double[5];
            int i, j, k;
            double L1, L2, L3, L4, L5, L6;
            double C1, C2, DF1, DF2, XF1, YF1;

            C1 = 0;
            C2 = 0;
            XF1 = 0;
            YF1 = 0;
            TSettlementPointData pSettlementPointData = m_pRegressStartPoint;
            while (pSettlementPointData != m_pRegressEndPoint.Next)
            {
                L1 = pSettlementPointData.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                L2 = RegressY0[FunctionsN] - pSettlementPointData.ThisData.H;
                // With t0 = 0, 1/(y0 − H) = a + b·e^(−t) is linear in a and b, so the intercept
                // and slope give a and b directly without exponentials.
                L1 = System.Math.Exp(-L1);
                L2 = 1 / L2;
                C1 += L1;
                C2 += L2;
                XF1 += L1 * L1;
                YF1 += L1 * L2;
                pSettlementPointData = pSettlementPointData.Next;
            }
            L5 = m_iRegressPointsNo * XF1 - C1 * C1;
            if (System.Math.Abs(L5) < 0.000001) return;
            L1 = (XF1 * C2 - C1 * YF1) / L5;
            L2 = (m_iRegressPointsNo * YF1 - C1 * C2) / L5;
            // L holds a, b, y0 and t0.
            L[0] = L1;
            L[1] = L2;
            L[2] = RegressY0[FunctionsN];
            L[3] = RegressX0[FunctionsN];

            // Up to 501 passes.
            for (k = 0; k <= 500; k++)
            {
                for (i = 0; i <= 6; i++)
                    for (j = 0; j <= 6; j++)
                        this.m_fNormalA[i, j] = 0;

                pSettlementPointData = m_pRegressStartPoint;
                while (pSettlementPointData != m_pRegressEndPoint.Next)
                {
                    L1 = pSettlementPointData.ThisData.Days * m_fRegDays + L[3];
                    // |t + t0| above 713 ends the fit before e^(−(t+t0)) is taken.
                    if ((System.Math.Abs(L1)) > 713) return;
                    try
                    {
                        L2 = System.Math.Exp(-L1);
                        // L6 = a + b·e^(−(t+t0)) is the denominator of the model, and a value near
                        // zero ends the fit.
                        L6 = L[0] + L[1] * L2;
                        if (System.Math.Abs(L6) < 0.000001) return;
                        // L6 is reused as its own square, the common denominator of the
                        // derivatives.
                        L6 = L6 * L6;
                        // These are the derivatives of H = y0 − 1/L6 with respect to a, b, y0 and
                        // t0. The t0 term is −b·e^(−(t+t0))/L6² because the exponent falls as t0
                        // grows.
                        tmpF[1] = 1 / L6;
                        tmpF[2] = L2 / L6;
                        tmpF[3] = 1;
                        tmpF[4] = -L[1] * L2 / L6;
                        L3 = pSettlementPointData.ThisData.H - (L[2] - 1 / (L[0] + L[1] * L2));
                        for (i = 1; i <= 4; i++)
                        {
                            this.m_fNormalA[i, 5] = this.m_fNormalA[i, 5] + tmpF[i] * L3;
                            for (j = 1; j <= 4; j++)
                                this.m_fNormalA[i, j] = this.m_fNormalA[i, j] + tmpF[i] * tmpF[j];
                        }
                    }
                    catch (Exception e)
                    {
                        return;
                    }
                    pSettlementPointData = pSettlementPointData.Next;
                }
                // The damping is smallest for a and b, which matches their tight convergence
                // tolerances below.
                this.m_fNormalA[1, 1] = this.m_fNormalA[1, 1] + 0.00001;
                this.m_fNormalA[2, 2] = this.m_fNormalA[2, 2] + 0.00001;
                this.m_fNormalA[3, 3] = this.m_fNormalA[3, 3] + 0.1;
                this.m_fNormalA[4, 4] = this.m_fNormalA[4, 4] + 0.001;
                if (JFC(m_fNormalA, 4))
                    return;

                L[0] = L[0] + this.m_fNormalA[1, 5];
                L[1] = L[1] + this.m_fNormalA[2, 5];
                L[2] = L[2] + this.m_fNormalA[3, 5];
                L[3] = L[3] + this.m_fNormalA[4, 5];
                // The loop stops when the corrections to a and b are below 0.00001 and those to y0
                // and t0 are below 0.001.
                if ((System.Math.Abs(this.m_fNormalA[1, 5]) < 0.00001) && (System.Math.Abs(this.m_fNormalA[2, 5]) < 0.00001)
                 && (System.Math.Abs(this.m_fNormalA[3, 5]) < 0.001) && (System.Math.Abs(this.m_fNormalA[4, 5]) < 0.001))
                    break;
            }
            if (k > 500) return;

            // a and b go into columns 1 and 2, while y0 and t0 are written back to RegressY0 and
            // RegressX0.
            this.m_fFunctionsParamaters[FunctionsN, 1] = L[0];
            this.m_fFunctionsParamaters[FunctionsN, 2] = L[1];
            this.RegressY0[FunctionsN] = L[2];
            this.RegressX0[FunctionsN] = L[3];

            this.CalculatMeanY(FunctionsN);
            DF1 = 0;
            DF2 = 0;
            pSettlementPointData = m_pRegressStartPoint;
            while (pSettlementPointData != m_pRegressEndPoint.Next)
            {
                L1 = pSettlementPointData.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                L2 = RegressY0[FunctionsN] - pSettlementPointData.ThisData.H;
                L3 = System.Math.Exp(-L1);
                // Unlike the other fits' final loops, the residual here is taken on H directly;
                // its square is unchanged.
                L4 = pSettlementPointData.ThisData.H - (RegressY0[FunctionsN] - 1 / (L[0] + L[1] * L3));
                DF1 += L4 * L4;
                DF2 += (L2 - this.m_fMeanY[FunctionsN]) * (L2 - this.m_fMeanY[FunctionsN]);
                pSettlementPointData = pSettlementPointData.Next;
            }


            //计算各项收敛指标
            if (this.m_iRegressPointsNo - 4 > 0)
            {
                // Only columns 6 to 8 are written, with n − 4 degrees of freedom.
                L4 = System.Math.Sqrt(DF1 / (this.m_iRegressPointsNo - 4));
                this.m_fFunctionsParamaters[FunctionsN, 6] = L4;
                this.m_fFunctionsParamaters[FunctionsN, 7] = L4 * System.Math.Sqrt(System.Math.Abs(this.m_fNormalA[1, 1]));
                this.m_fFunctionsParamaters[FunctionsN, 8] = L4 * System.Math.Sqrt(System.Math.Abs(this.m_fNormalA[2, 2]));
            }
            else
            {
                this.m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
                this.m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
                this.m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
            }

            if (DF1 < 0.00001)
                this.m_fFunctionsParamaters[FunctionsN, 12] = 1;
            else if (DF2 < 0.00001)
                this.m_fFunctionsParamaters[FunctionsN, 12] = 0;
            else
            {
                L4 = 1 - DF1 / DF2;
                if (L4 > 0)
                    this.m_fFunctionsParamaters[FunctionsN, 12] = System.Math.Sqrt(1 - DF1 / DF2);
                else
                    this.m_fFunctionsParamaters[FunctionsN, 12] = 0;
            }
            // Below 0.618 the fit is kept but not flagged as accepted.
            if (this.m_fFunctionsParamaters[FunctionsN, 12] < 0.618)
            {
                return;
            }
            this.m_fFunctionsParamaters[FunctionsN, 0] = 100;
            DF1 = this.m_fFunctionsParamaters[FunctionsN, 12] * this.m_fFunctionsParamaters[FunctionsN, 12];
            // This is the F-type ratio with n − 4 degrees of freedom, set to 0 when R² is
            // essentially 1.
            if (System.Math.Abs(1 - DF1) > 0.00001)
                this.m_fFunctionsParamaters[FunctionsN, 13] = DF1 * (this.m_iRegressPointsNo - 4) / (1 - DF1);
            else
                this.m_fFunctionsParamaters[FunctionsN, 13] = 0;
        }
        #endregion
    }
}
