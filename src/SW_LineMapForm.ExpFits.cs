/*
 * Fits curves to the settlement points linked from m_pRegressStartPoint through
 * m_pRegressEndPoint, one curve family per method, and writes the result for curve FunctionsN into
 * m_fFunctionsParamaters, RegressX0 and RegressY0. Each method first rearranges its model into a
 * straight line and solves a two-variable least-squares fit for starting values. It then refines
 * those values with damped Gauss-Newton steps, building the normal equations in the shared
 * m_fNormalA and passing them to JFC. After convergence each method computes a residual standard
 * error, a correlation index and an F-like ratio. Slot 0 is cleared on entry and set to 100 only
 * when the correlation index reaches 0.618, so every early return leaves the curve marked as not
 * fitted.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Printing;

namespace Settlement10x
{
    public partial class SW_LineMapForm : Form
    {
        /// <summary>
        /// Fits y = k/(1+b*x^a) with x = Days*m_fRegDays + x0 and y = RegressY0[FunctionsN] - H. k,
        /// b, a and the shift x0 are fitted together, held in fPara0 as [k, b, a, x0]. On success
        /// k, b and a go to slots 1–3 and x0 replaces RegressX0. At least four points are needed.
        /// m_iRegressPointsNo must equal the number of nodes the loops walk, because every sum
        /// formula uses it as n.
        /// </summary>
        private void RegressFunctions2(int FunctionsN) //函数公式 y=k/(1+b*x^a)
        {
            int k = 0;
            int n = 0;
            int i = 0;
            double fX, fY;
            double fTemp1, fTemp2, fTempD, fTempS, fKK;
            double[] fPara0 = new double[4];
            double[] fPara = new double[5];

            // Cleared first so that any return before the final check leaves this curve flagged as
            // not fitted.
            m_fFunctionsParamaters[FunctionsN, 0] = 0.0;

            if (this.m_iRegressPointsNo < 4)
            {
                return;
            }

            // The starting shift of 10 keeps the logarithm's argument positive for points with
            // Days*m_fRegDays above -10. It is written before the try, so an early failure leaves
            // RegressX0[FunctionsN] at 10.
            this.RegressX0[FunctionsN] = 10.0;

            try
            {
                // The starting guess for k is eight times RegressY0. For the logarithm below to
                // stay finite, each y = RegressY0 - H must lie strictly between 0 and this k.
                fPara0[0] = this.RegressY0[FunctionsN] * 2.0 * 4.0;

                fTempS = 0.0;
                fTempD = 0.0;
                fKK = 0.0;
                fTemp1 = 0.0;

                // The walk includes both end points, since it stops at the node after
                // m_pRegressEndPoint. Rearranging the model gives ln(k/y - 1) = ln b + a*ln x.
                // This pass therefore sums u, v, u^2 and u*v, with u = ln x and v = ln(k/y - 1).
                for (TSettlementPointData pS = this.m_pRegressStartPoint; pS != this.m_pRegressEndPoint.Next; pS = pS.Next)
                {
                    fX = System.Math.Log(pS.ThisData.Days * this.m_fRegDays + this.RegressX0[FunctionsN]);
                    fY = System.Math.Log(fPara0[0] / (this.RegressY0[FunctionsN] - pS.ThisData.H) - 1.0);
                    fTempS += fX;
                    fTempD += fY;
                    fKK += fX * fX;
                    fTemp1 += fX * fY;
                }

                // This is the determinant n*Σu^2 - (Σu)^2 of the line fit, which is near zero when
                // all u are equal. Example: u = 1, 2, 3 gives 3*14 - 36 = 6.
                fTemp2 = this.m_iRegressPointsNo * fKK - fTempS * fTempS;

                if (System.Math.Abs(fTemp2) < 0.000001)
                {
                    return;
                }

                // Closed-form intercept and slope. Continuing the example with v = 2, 4, 6 (Σv =
                // 12, Σuv = 28): intercept = (14*12 - 6*28)/6 = 0 and slope = (3*28 - 6*12)/6 = 2.
                // So b starts at exp(0) = 1 and a starts at 2.
                fX = (fKK * fTempD - fTempS * fTemp1) / fTemp2;
                fY = (this.m_iRegressPointsNo * fTemp1 - fTempS * fTempD) / fTemp2;

                fPara0[1] = System.Math.Exp(fX);
                fPara0[2] = fY;
                fPara0[3] = this.RegressX0[FunctionsN];

                // Each pass of this loop is one Gauss-Newton step, with at most 1501 passes. i
                // counts the passes, so the check after the try can tell a convergence break (i at
                // most 1500) from an exhausted loop (i = 1501).
                i = 0;

                while (i < 1501)
                {
                    // Clears the whole 7x7 block, including row and column 0, which the equations
                    // below never use. Rows and columns 1–4 hold the matrix and column 5 holds the
                    // right-hand side.
                    k = 0;
                    while (k < 7)
                    {
                        for (n = 0; n < 7; n++)
                        {
                            this.m_fNormalA[k, n] = 0.0;
                        }

                        k++;
                    }

                    for (TSettlementPointData pS = this.m_pRegressStartPoint; pS != this.m_pRegressEndPoint.Next; pS = pS.Next)
                    {
                        // x is recomputed with the current shift fPara0[3], which is itself being
                        // fitted.
                        fX = pS.ThisData.Days * this.m_fRegDays + fPara0[3];
                        fY = this.RegressY0[FunctionsN] - pS.ThisData.H;

                        // A non-positive x would make Math.Pow with a fractional exponent, and
                        // Math.Log, return NaN, so the fit stops here instead.
                        if (fX < 0.000001)
                        {
                            return;
                        }

                        // Stops the fit once the exponent a exceeds 100 in magnitude, before
                        // Math.Pow is evaluated with it.
                        if (System.Math.Abs(fPara0[2]) > 100.0)
                        {
                            return;
                        }

                        // fPara[1..4] are the partial derivatives of k/(1+b*x^a) with respect to
                        // k, b, a and x0. They reuse x^a and ln x, each computed once. fTemp2 is
                        // the residual, y minus the model.
                        fTempS = System.Math.Pow(fX, fPara0[2]);
                        fTempD = System.Math.Log(fX);
                        fTemp1 = 1.0 + fPara0[1] * fTempS;
                        fPara[1] = 1.0 / fTemp1;
                        fPara[2] = -fPara0[0] * fTempS / (fTemp1 * fTemp1);
                        fPara[3] = -fPara0[0] * fPara0[1] * fTempS * fTempD / (fTemp1 * fTemp1);
                        fPara[4] = -fPara0[0] * fPara0[1] * fPara0[2] * System.Math.Pow(fX, fPara0[2] - 1.0) / (fTemp1 * fTemp1);

                        fTemp2 = fY - fPara0[0] / (1.0 + fPara0[1] * fTempS);

                        // Adds J^T*r into column 5 and J^T*J into the 4x4 block. After all points,
                        // entry [k,n] holds the sum of derivative k times derivative n, and [k,5]
                        // holds the sum of derivative k times the residual.
                        k = 1;
                        while (k < 5)
                        {
                            this.m_fNormalA[k, 5] = this.m_fNormalA[k, 5] + fPara[k] * fTemp2;
                            for (n = 1; n < 5; n++)
                            {
                                this.m_fNormalA[k, n] = this.m_fNormalA[k, n] + fPara[k] * fPara[n];
                            }

                            k++;
                        }
                    }
                    // 给方程组的主对角线加上一个小量，防止出现不稳定现象
                    this.m_fNormalA[1, 1] = this.m_fNormalA[1, 1] + 0.0001;
                    // Each parameter gets its own fixed increment. The increased matrix is what
                    // JFC receives.
                    this.m_fNormalA[2, 2] = this.m_fNormalA[2, 2] + 0.001;
                    this.m_fNormalA[3, 3] = this.m_fNormalA[3, 3] + 0.001;
                    this.m_fNormalA[4, 4] = this.m_fNormalA[4, 4] + 0.01;

                    // 解方程组
                    if (this.JFC(this.m_fNormalA, 4))
                    {
                        // A true result from JFC ends the fit with slot 0 still 0.
                        return;
                    }

                    // After JFC, column 5 is read back as the step for each parameter and added to
                    // the current estimates. The convergence test below checks the same steps.
                    fPara0[0] = fPara0[0] + this.m_fNormalA[1, 5];
                    fPara0[1] = fPara0[1] + this.m_fNormalA[2, 5];
                    fPara0[2] = fPara0[2] + this.m_fNormalA[3, 5];
                    fPara0[3] = fPara0[3] + this.m_fNormalA[4, 5];

                    // 检查是否收敛，收敛后退出计算
                    if (System.Math.Abs(this.m_fNormalA[1, 5]) < 2.0 && System.Math.Abs(this.m_fNormalA[2, 5]) < 0.01
                        && System.Math.Abs(this.m_fNormalA[3, 5]) < 0.01 && System.Math.Abs(this.m_fNormalA[4, 5]) < 1.0)
                    {
                        // The break comes before i++, so a converged fit leaves i at 1500 or less.
                        break;
                    }

                    i++;
                }
            }
            catch (Exception)
            {
                // Any exception in the starting fit or the iterations ends the method with slot 0
                // still 0.
                return;
            }

            // Reached with i = 1501 only when every pass ran without meeting the step tolerances.
            // The parameters are then discarded.
            if (i > 1500)
            {
                return;
            }

            // Only a converged fit reaches here. k, b and a are stored, and the fitted shift
            // replaces RegressX0, which the statistics below read.
            this.m_fFunctionsParamaters[FunctionsN, 1] = fPara0[0];
            this.m_fFunctionsParamaters[FunctionsN, 2] = fPara0[1];
            this.m_fFunctionsParamaters[FunctionsN, 3] = fPara0[2];
            this.RegressX0[FunctionsN] = fPara0[3];

            // Called after RegressX0 is updated. The loop below reads m_fMeanY[FunctionsN] as the
            // mean of y for the total sum of squares.
            this.CalculatMeanY(FunctionsN);

            // Recomputes residuals with the final parameters. fTempS becomes the residual sum of
            // squares (SSE) and fTempD the total sum of squares (SST) about m_fMeanY.
            fTempS = 0.0;
            fTempD = 0.0;
            for (TSettlementPointData pS = this.m_pRegressStartPoint; pS != this.m_pRegressEndPoint.Next; pS = pS.Next)
            {
                fX = pS.ThisData.Days * this.m_fRegDays + this.RegressX0[FunctionsN];
                fY = this.RegressY0[FunctionsN] - pS.ThisData.H;

                fTemp1 = System.Math.Pow(fX, fPara0[2]);
                fTemp2 = fY - fPara0[0] / (1.0 + fPara0[1] * fTemp1);
                fTempS += fTemp2 * fTemp2;
                fTempD += (fY - this.m_fMeanY[FunctionsN]) * (fY - this.m_fMeanY[FunctionsN]);
            }

            // n - 4 is the degrees of freedom for four fitted parameters. With n = 10 and SSE =
            // 0.6, slot 6 is sqrt(0.6/6) ≈ 0.316. Slots 7–9 scale this by the square roots of
            // diagonal entries of m_fNormalA, so they depend on m_fNormalA still holding what the
            // last JFC call left.
            if (this.m_iRegressPointsNo - 4 > 0)
            {
                fTemp2 = System.Math.Sqrt(fTempS / (this.m_iRegressPointsNo - 4));
                this.m_fFunctionsParamaters[FunctionsN, 6] = fTemp2;
                this.m_fFunctionsParamaters[FunctionsN, 7] = fTemp2 * System.Math.Sqrt(System.Math.Abs(this.m_fNormalA[1, 1]));
                this.m_fFunctionsParamaters[FunctionsN, 8] = fTemp2 * System.Math.Sqrt(System.Math.Abs(this.m_fNormalA[2, 2]));
                this.m_fFunctionsParamaters[FunctionsN, 9] = fTemp2 * System.Math.Sqrt(System.Math.Abs(this.m_fNormalA[3, 3]));
            }
            else
            {
                // With exactly four points no degrees of freedom remain, so 99.99 is written in
                // place of each error value.
                this.m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
                this.m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
                this.m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
                this.m_fFunctionsParamaters[FunctionsN, 9] = 99.99;
            }

            // Slot 12 is the correlation index sqrt(1 - SSE/SST). It is 1 for a near-exact fit,
            // and 0 when y barely varies or the fit is worse than the mean. Example: SSE = 0.6 and
            // SST = 6 give sqrt(0.9) ≈ 0.949.
            if (fTempS < 0.00001)
            {
                this.m_fFunctionsParamaters[FunctionsN, 12] = 1.0;
            }
            else if (fTempD < 0.00001)
            {
                this.m_fFunctionsParamaters[FunctionsN, 12] = 0.0;
            }
            else
            {
                fTemp2 = 1.0 - fTempS / fTempD;

                if (fTemp2 > 0.0)
                {
                    this.m_fFunctionsParamaters[FunctionsN, 12] = System.Math.Sqrt(1.0 - fTempS / fTempD);
                }
                else
                {
                    this.m_fFunctionsParamaters[FunctionsN, 12] = 0.0;
                }
            }

            // A fit whose index is below 0.618 keeps slot 0 at 0, even though its parameters and
            // statistics are already written.
            if (this.m_fFunctionsParamaters[FunctionsN, 12] < 0.618)
            {
                return;
            }

            // 记录下函数有效
            this.m_fFunctionsParamaters[FunctionsN, 0] = 100.0;
            // Slot 13 is R^2*(n - 4)/(1 - R^2). With R = 0.9 and n = 10 this is 0.81*6/0.19 ≈
            // 25.58. When R^2 is within 0.00001 of 1, the division is skipped and 0 is stored.
            fTemp2 = this.m_fFunctionsParamaters[FunctionsN, 12] * this.m_fFunctionsParamaters[FunctionsN, 12];
            if (System.Math.Abs(1.0 - fTemp2) > 0.00001)
            {
                this.m_fFunctionsParamaters[FunctionsN, 13] = fTemp2 * (this.m_iRegressPointsNo - 4) / (1.0 - fTemp2);
            }
            else
            {
                this.m_fFunctionsParamaters[FunctionsN, 13] = 0.0;
            }
        }
        /// <summary>
        /// 指数函数求拟合回归函数，函数公式为 y = k*exp(a*x) + H0
        /// </summary>
        /// <param name="FunctionsN">函数序号</param>
        private void RegressFunctions3(int FunctionsN)
        {
            int k = 0, n = 0, i = 0;
            double fX, fY;
            double fTemp1, fTemp2, fTempD, fTempS, fKK;
            double[] fPara0 = new double[4];
            double[] fPara = new double[5];

            // Fits y = k*exp(a*x), with y = RegressY0 - H, in the form H = H0 - k*exp(a*x). k, a
            // and H0 are fitted (fPara0 = [k, a, H0]) while the shift stays fixed. With three
            // parameters, three points are the minimum and n - 3 is the degrees of freedom.
            this.m_fFunctionsParamaters[FunctionsN, 0] = 0.0;

            if (this.m_iRegressPointsNo < 3)
            {
                return;
            }

            // The shift is set to 0 here and is never refined, so x is simply Days*m_fRegDays.
            this.RegressX0[FunctionsN] = 0.0;
            fTempD = 0.0;
            fTempS = 0.0;
            fKK = 0.0;
            fTemp1 = 0.0;

            // Taking logs gives ln y = ln k + a*x, so this pass sums x, ln y, x^2 and x*ln y for
            // the line fit. Each y must be positive, because Math.Log returns negative infinity
            // for 0 and NaN below it.
            for (TSettlementPointData pS = this.m_pRegressStartPoint; pS != this.m_pRegressEndPoint.Next; pS = pS.Next)
            {
                fX = pS.ThisData.Days * this.m_fRegDays + this.RegressX0[FunctionsN];
                fY = System.Math.Log(this.RegressY0[FunctionsN] - pS.ThisData.H);
                
                fTempD += fX;
                fTempS += fY;
                fKK += fX * fX;
                fTemp1 += fX * fY;
            }

            fTemp2 = this.m_iRegressPointsNo * fKK - fTempD * fTempD;
            if (System.Math.Abs(fTemp2) < 0.000001)
            {
                return;
            }

            // From the line fit, k starts at exp(intercept), a at the slope, and H0 at the current
            // RegressY0.
            fX = (fKK * fTempS - fTempD * fTemp1) / fTemp2;
            fY = (this.m_iRegressPointsNo * fTemp1 - fTempD * fTempS) / fTemp2;

            fPara0[0] = System.Math.Exp(fX);
            fPara0[1] = fY;
            fPara0[2] = this.RegressY0[FunctionsN];

            // Up to 601 Gauss-Newton passes. Leaving the loop with i = 601 means no convergence.
            for (i = 0; i < 601; i++)
            {
                for (k = 0; k < 7; k++)
                {
                    for (n = 0; n < 7; n++)
                    {
                        this.m_fNormalA[k, n] = 0.0;
                    }
                }
           
                for (TSettlementPointData pS = this.m_pRegressStartPoint; pS != this.m_pRegressEndPoint.Next; pS = pS.Next)
                {
                    fX = pS.ThisData.Days * this.m_fRegDays + this.RegressX0[FunctionsN];
                    // Stops before Math.Exp is called with an exponent above 713 in magnitude.
                    if (System.Math.Abs(fX * fPara0[1]) > 713.0)
                    {
                        return;
                    }
                    try
                    {
                        // The derivatives of H0 - k*e^(a*x) with respect to k, a and H0 are
                        // -e^(a*x), -k*x*e^(a*x) and 1. fTemp2 is the observed H minus the model.
                        // The 3x3 matrix fills rows 1–3, and column 4 holds the right-hand side.
                        fTemp1 = System.Math.Exp(fX * fPara0[1]);
                        fPara[1] = -fTemp1;
                        fPara[2] = -fPara0[0] * fTemp1 * fX;
                        fPara[3] = 1.0;

                        fTemp2 = pS.ThisData.H - (fPara0[2] - fPara0[0] * fTemp1);
                        for (k = 1; k < 4; k++)
                        {
                            this.m_fNormalA[k, 4] = this.m_fNormalA[k, 4] + fPara[k] * fTemp2;
                            for (n = 1; n < 4; n++)
                            {
                                this.m_fNormalA[k, n] = this.m_fNormalA[k, n] + fPara[k] * fPara[n];
                            }
                        }
                    }
                    catch (Exception)
                    {
                        return;
                    }
                }

                // Fixed diagonal increments, smallest for k and largest for H0, added before JFC
                // solves the three-unknown system.
                this.m_fNormalA[1, 1] = this.m_fNormalA[1, 1] + 0.000001;
                this.m_fNormalA[2, 2] = this.m_fNormalA[2, 2] + 0.0001;
                this.m_fNormalA[3, 3] = this.m_fNormalA[3, 3] + 0.01;

                if (this.JFC(this.m_fNormalA, 3))
                {
                    return;
                }

                // Column 4 is read back as the step. All three steps must fall below 0.0001 for
                // the loop to stop.
                fPara0[0] = fPara0[0] + this.m_fNormalA[1, 4];
                fPara0[1] = fPara0[1] + this.m_fNormalA[2, 4];
                fPara0[2] = fPara0[2] + this.m_fNormalA[3, 4];

                if (System.Math.Abs(this.m_fNormalA[1, 4]) < 0.0001 && System.Math.Abs(this.m_fNormalA[2, 4]) < 0.0001 && System.Math.Abs(this.m_fNormalA[3, 4]) < 0.0001)
                {
                    break;
                }
            }

            // True only after all 601 passes ran without meeting the tolerance.
            if (i > 600)
            {
                return;
            }

            // k and a go to slots 1 and 2, and the fitted H0 replaces RegressY0, so y in the
            // statistics below is measured from the new H0. This method writes neither slot 3 nor
            // slot 9.
            this.m_fFunctionsParamaters[FunctionsN, 1] = fPara0[0];
            this.m_fFunctionsParamaters[FunctionsN, 2] = fPara0[1];
            this.RegressY0[FunctionsN] = fPara0[2];

            // Called after RegressY0 is updated. m_fMeanY[FunctionsN] is read below as the mean of
            // the new y.
            this.CalculatMeanY(FunctionsN);

            // Here fTempD collects SSE and fTempS collects SST, the reverse of their roles in
            // RegressFunctions2.
            fTempD = 0.0;
            fTempS = 0.0;

            for (TSettlementPointData pS = this.m_pRegressStartPoint; pS != this.m_pRegressEndPoint.Next; pS = pS.Next)
            {
                fX = pS.ThisData.Days * this.m_fRegDays + this.RegressX0[FunctionsN];
                fY = this.RegressY0[FunctionsN] - pS.ThisData.H;

                fTemp1 = System.Math.Exp(fX * fPara0[1]);
                fTemp2 = fY - fPara0[0] * fTemp1;

                fTempD += fTemp2 * fTemp2;
				fTempS += (fY - this.m_fMeanY[FunctionsN]) * (fY - this.m_fMeanY[FunctionsN]);
            }

            // Two error slots, for k and a, with n - 3 degrees of freedom. Exactly three points
            // give 99.99 instead.
            if (this.m_iRegressPointsNo - 3 > 0)
            {
                fTemp2 = System.Math.Sqrt(fTempD / (this.m_iRegressPointsNo - 3));
                this.m_fFunctionsParamaters[FunctionsN, 6] = fTemp2;
                this.m_fFunctionsParamaters[FunctionsN, 7] = fTemp2 * System.Math.Sqrt(System.Math.Abs(this.m_fNormalA[1, 1]));
                this.m_fFunctionsParamaters[FunctionsN, 8] = fTemp2 * System.Math.Sqrt(System.Math.Abs(this.m_fNormalA[2, 2]));
            }
            else
            {
                this.m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
                this.m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
                this.m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
            }
            // The same correlation index sqrt(1 - SSE/SST), set to 0 when the fit is worse than
            // the mean.
            if (fTempD < 0.00001)
            {
                this.m_fFunctionsParamaters[FunctionsN, 12] = 1.0;
            }
            else if (fTempS < 0.00001)
            {
                this.m_fFunctionsParamaters[FunctionsN, 12] = 0.0;
            }
            else
            {
                fTemp2 = 1.0 - fTempD / fTempS;
                if (fTemp2 > 0.0)
                {
                    this.m_fFunctionsParamaters[FunctionsN, 12] = System.Math.Sqrt(1.0 - fTempD / fTempS);
                }
                else
                {
                    this.m_fFunctionsParamaters[FunctionsN, 12] = 0.0;
                }
            }

            // Below 0.618 the curve stays flagged 0 in slot 0.
            if (this.m_fFunctionsParamaters[FunctionsN, 12] < 0.618)
            {
                return;
            }

            this.m_fFunctionsParamaters[FunctionsN, 0] = 100.0;
            // Slot 13 uses n - 3 here. Example: R = 0.8 and n = 8 give 0.64*5/0.36 ≈ 8.89.
            fTempD = this.m_fFunctionsParamaters[FunctionsN, 12] * this.m_fFunctionsParamaters[FunctionsN, 12];
            if (System.Math.Abs(1.0 - fTempD) > 0.00001)
            {
                this.m_fFunctionsParamaters[FunctionsN, 13] = fTempD * (this.m_iRegressPointsNo - 3) / (1.0 - fTempD);
            }
            else
            {
                this.m_fFunctionsParamaters[FunctionsN, 13] = 0.0;
            }
        }

        /// <summary>
        /// 求拟合曲线，函数公式为 y = k*exp(a/x) + H0
        /// </summary>
        /// <param name="FunctionsN">函数序号</param>
        private void RegressFunctions4(int FunctionsN)
        {
            int k = 0, n = 0, i = 0;
            double fX, fY;
            double fTemp1, fTemp2, fTempD, fTempS, fKK;
            double[] fPara0 = new double[4];
            double[] fPara = new double[5];

            // Fits y = k*exp(a/x), with x = Days*m_fRegDays + x0, in the form H = H0 - k*exp(a/x),
            // refining fPara0 = [k, a, H0, x0]. With four parameters, at least four points are
            // needed. Unlike the other fits, RegressX0 is not reset here, so the starting shift is
            // whatever RegressX0[FunctionsN] already holds.
            this.m_fFunctionsParamaters[FunctionsN, 0] = 0.0;

            if (this.m_iRegressPointsNo < 4)
            {
                return;
            }

            fTempD = 0.0;
            fTempS = 0.0;
            fKK = 0.0;
            fTemp1 = 0.0;

            // ln y = ln k + a*(1/x), so the line fit uses u = 1/x. A point with x = 0 gives an
            // infinite u, and y at or below 0 gives a non-finite log.
            for (TSettlementPointData pS = this.m_pRegressStartPoint; pS != this.m_pRegressEndPoint.Next; pS = pS.Next)
            {
                fX = 1.0 / (pS.ThisData.Days * this.m_fRegDays + this.RegressX0[FunctionsN]);
                fY = System.Math.Log(this.RegressY0[FunctionsN] - pS.ThisData.H);

                fTempD += fX;
                fTempS += fY;
                fKK += fX * fX;
                fTemp1 += fX * fY;
            }

            fTemp2 = this.m_iRegressPointsNo * fKK - fTempD * fTempD;
            if (System.Math.Abs(fTemp2) < 0.000001)
            {
                return;
            }

            // k starts at exp(intercept) and a at the slope. H0 and x0 start from RegressY0 and
            // RegressX0.
            fX = (fKK * fTempS - fTempD * fTemp1) / fTemp2;
            fY = (this.m_iRegressPointsNo * fTemp1 - fTempD * fTempS) / fTemp2;

            fPara0[0] = System.Math.Exp(fX);
            fPara0[1] = fY;
            fPara0[2] = this.RegressY0[FunctionsN];
            fPara0[3] = this.RegressX0[FunctionsN];

            // At most 1501 passes.
            for (i = 0; i < 1501; i++)
            {
                for (k = 0; k < 7; k++)
                {
                    for (n = 0; n < 7; n++)
                    {
                        this.m_fNormalA[k, n] = 0.0;
                    }
                }
                 
                for (TSettlementPointData pS = this.m_pRegressStartPoint; pS != this.m_pRegressEndPoint.Next; pS = pS.Next)
                {
                    // x uses the current shift fPara0[3]. An |x| below 0.00001 stops the fit
                    // because a/x is formed next.
                    fX = pS.ThisData.Days * this.m_fRegDays + fPara0[3];
                    if (System.Math.Abs(fX) < 0.00001)
                    {
                        return;
                    }
                    
                    // Caps |a/x| at 713 before it reaches Math.Exp.
                    if (System.Math.Abs(fPara0[1] / fX) > 713.0)
                    {
                        return;
                    }
                    try
                    {
                        // The derivatives of H0 - k*e^(a/x) with respect to k, a, H0 and x0 are
                        // -e^(a/x), -k*e^(a/x)/x, 1 and k*a*e^(a/x)/x^2. The last one follows from
                        // d(a/x)/dx = -a/x^2.
                        fTemp1 = System.Math.Exp(fPara0[1] / fX);
                        fPara[1] = -fTemp1;
                        fPara[2] = -fPara0[0] * fTemp1 / fX;
                        fPara[3] = 1.0;
                        fPara[4] = fPara0[0] * fPara0[1] * fTemp1 / (fX * fX);

                        fTemp2 = pS.ThisData.H - (fPara0[2] - fPara0[0] * fTemp1);
                        for (k = 1; k < 5; k++)
                        {
                            this.m_fNormalA[k, 5] = this.m_fNormalA[k, 5] + fPara[k] * fTemp2;
                            for (n = 1; n < 5; n++)
                            {
                                this.m_fNormalA[k, n] = this.m_fNormalA[k, n] + fPara[k] * fPara[n];
                            }
                        }
                    }
                    catch (Exception)
                    {
                        return;
                    }
                }

                // The diagonal increments grow from 0.000001 for k to 0.1 for x0 before the
                // four-unknown system goes to JFC.
                this.m_fNormalA[1, 1] = this.m_fNormalA[1, 1] + 0.000001;
                this.m_fNormalA[2, 2] = this.m_fNormalA[2, 2] + 0.0001;
                this.m_fNormalA[3, 3] = this.m_fNormalA[3, 3] + 0.01;
                this.m_fNormalA[4, 4] = this.m_fNormalA[4, 4] + 0.1;

                if (this.JFC(this.m_fNormalA, 4))
                {
                    return;
                }

                // Column 5 is read back as the step for each parameter.
                fPara0[0] = fPara0[0] + this.m_fNormalA[1, 5];
                fPara0[1] = fPara0[1] + this.m_fNormalA[2, 5];
                fPara0[2] = fPara0[2] + this.m_fNormalA[3, 5];
                fPara0[3] = fPara0[3] + this.m_fNormalA[4, 5];

                // The loop stops when every step is smaller than its tolerance.
                if (System.Math.Abs(this.m_fNormalA[1, 5]) < 0.001
                    && System.Math.Abs(this.m_fNormalA[2, 5]) < 0.001
                    && System.Math.Abs(this.m_fNormalA[3, 5]) < 0.01
                    && System.Math.Abs(this.m_fNormalA[4, 5]) < 0.1)
                {
                    break;
                }
            }

            // i reaches 1501 only when no pass met the tolerances.
            if (i > 1500)
            {
                return;
            }

            // k and a go to slots 1 and 2. The fitted H0 and x0 replace RegressY0 and RegressX0
            // before the statistics are computed from them.
            this.m_fFunctionsParamaters[FunctionsN, 1] = fPara0[0];
            this.m_fFunctionsParamaters[FunctionsN, 2] = fPara0[1];
            this.RegressY0[FunctionsN] = fPara0[2];
            this.RegressX0[FunctionsN] = fPara0[3];

            this.CalculatMeanY(FunctionsN);

            fTempD = 0.0;
            fTempS = 0.0;

            for (TSettlementPointData pS = this.m_pRegressStartPoint; pS != this.m_pRegressEndPoint.Next; pS = pS.Next)
            {
                fX = pS.ThisData.Days * this.m_fRegDays + this.RegressX0[FunctionsN];
                fY = this.RegressY0[FunctionsN] - pS.ThisData.H;

                // Uses the final a. fTempD collects SSE and fTempS collects SST.
                fTemp1 = System.Math.Exp(fPara0[1] / fX);
                fTemp2 = fY - fPara0[0] * fTemp1;

                fTempD += fTemp2 * fTemp2;
                fTempS += (fY - this.m_fMeanY[FunctionsN]) * (fY - this.m_fMeanY[FunctionsN]);
            }

            // n - 4 degrees of freedom. Only two error slots, 7 and 8, are written.
            if (this.m_iRegressPointsNo - 4 > 0)
            {
                fTemp2 = System.Math.Sqrt(fTempD / (this.m_iRegressPointsNo - 4));
                this.m_fFunctionsParamaters[FunctionsN, 6] = fTemp2;
                this.m_fFunctionsParamaters[FunctionsN, 7] = fTemp2 * System.Math.Sqrt(System.Math.Abs(this.m_fNormalA[1, 1]));
                this.m_fFunctionsParamaters[FunctionsN, 8] = fTemp2 * System.Math.Sqrt(System.Math.Abs(this.m_fNormalA[2, 2]));
            }
            else
            {
                this.m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
                this.m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
                this.m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
            }
            // The same correlation index sqrt(1 - SSE/SST), with 1 for a near-exact fit and 0 for
            // a flat or worse-than-mean case.
            if (fTempD < 0.00001)
            {
                this.m_fFunctionsParamaters[FunctionsN, 12] = 1.0;
            }
            else if (fTempS < 0.00001)
            {
                this.m_fFunctionsParamaters[FunctionsN, 12] = 0.0;
            }
            else
            {
                fTemp2 = 1.0 - fTempD / fTempS;

                if (fTemp2 > 0.0)
                {
                    this.m_fFunctionsParamaters[FunctionsN, 12] = System.Math.Sqrt(1.0 - fTempD / fTempS);
                }
                else
                {
                    this.m_fFunctionsParamaters[FunctionsN, 12] = 0.0;
                }
            }

            if (this.m_fFunctionsParamaters[FunctionsN, 12] < 0.618)
            {
                return;
            }

            // Slot 13 is R^2*(n - 4)/(1 - R^2), or 0 when R^2 is within 0.00001 of 1.
            this.m_fFunctionsParamaters[FunctionsN, 0] = 100.0;
            fTempD = this.m_fFunctionsParamaters[FunctionsN, 12] * this.m_fFunctionsParamaters[FunctionsN, 12];
            if (System.Math.Abs(1.0 - fTempD) > 0.00001)
            {
                this.m_fFunctionsParamaters[FunctionsN, 13] = fTempD * (this.m_iRegressPointsNo - 4) / (1.0 - fTempD);
            }
            else
            {
                this.m_fFunctionsParamaters[FunctionsN, 13] = 0.0;
            }
        }

        /// <summary>
        /// Logistic函数求拟合曲线，函数公式为 y = k/(1+b*exp(a*x)) + H0
        /// </summary>
        /// <param name="FunctionsN">函数序号</param>
        private void RegressFunctions5(int FunctionsN)
        {
            int k = 0, n = 0, i = 0;
            double fX, fY;
            double fTemp1, fTemp2, fTempD, fTempS, fKK;
            double[] fPara0 = new double[4];
            double[] fPara = new double[5];

            // Fits the logistic y = k/(1 + b*exp(a*x)) in the form H = H0 - k/(1 + b*exp(a*x)). It
            // refines fPara0 = [k, b, a, H0] with the shift fixed at 0 and needs at least four
            // points.
            this.m_fFunctionsParamaters[FunctionsN, 0] = 0.0;

            if (this.m_iRegressPointsNo < 4)
            {
                return;
            }

            this.RegressX0[FunctionsN] = 0.0;
            // k starts at five times RegressY0. The rearranged form below needs each y = RegressY0
            // - H strictly between 0 and this k.
            fPara0[0] = this.RegressY0[FunctionsN] * 5.0;

            fTempD = 0.0;
            fTempS = 0.0;
            fKK = 0.0;
            fTemp1 = 0.0;

            // Rearranging gives ln(k/y - 1) = ln b + a*x, so v = ln(k/y - 1) is regressed on x.
            for (TSettlementPointData pS = this.m_pRegressStartPoint; pS != this.m_pRegressEndPoint.Next; pS = pS.Next)
            {
                fX = pS.ThisData.Days * this.m_fRegDays + this.RegressX0[FunctionsN];
                fY = System.Math.Log(fPara0[0] / (this.RegressY0[FunctionsN] - pS.ThisData.H) - 1.0);

                fTempD += fX;
                fTempS += fY;
                fKK += fX * fX;
                fTemp1 += fX * fY;
            }

            fTemp2 = this.m_iRegressPointsNo * fKK - fTempD * fTempD;
            if (System.Math.Abs(fTemp2) < 0.000001)
            {
                return;
            }

            fX = (fKK * fTempS - fTempD * fTemp1) / fTemp2;
            fY = (this.m_iRegressPointsNo * fTemp1 - fTempD * fTempS) / fTemp2;

            // An intercept beyond 999 in magnitude is used as b directly, because Math.Exp would
            // return infinity or 0 for it; otherwise b = exp(intercept). Example: an intercept of
            // 0.5 gives b ≈ 1.649.
            if (System.Math.Abs(fX) > 999.0)
            {
                fPara0[1] = fX;
            }
            else
            {
                fPara0[1] = System.Math.Exp(fX);
            }
            fPara0[2] = fY;
            fPara0[3] = this.RegressY0[FunctionsN];

            // Up to 501 passes; i = 501 afterwards means no convergence.
            for (i = 0; i < 501; i++)
            {
                for (k = 0; k < 7; k++)
                {
                    for (n = 0; n < 7; n++)
                    {
                        this.m_fNormalA[k, n] = 0.0;
                    }
                }
                 
                for (TSettlementPointData pS = this.m_pRegressStartPoint; pS != this.m_pRegressEndPoint.Next; pS = pS.Next)
                {
                    fX = pS.ThisData.Days * this.m_fRegDays + this.RegressX0[FunctionsN];
                    // Caps |a*x| at 713 before Math.Exp is called.
                    if (System.Math.Abs(fX * fPara0[2]) > 713.0)
                    {
                        return;
                    }
                    try
                    {
                        // fTempS is the denominator S = 1 + b*e^(a*x). The derivatives of H0 - k/S
                        // with respect to k, b, a and H0 are -1/S, k*e^(a*x)/S^2,
                        // k*b*x*e^(a*x)/S^2 and 1.
                        fTemp1 = System.Math.Exp(fX * fPara0[2]);
                        fTempS = 1.0 + fPara0[1] * fTemp1;

                        fPara[1] = -1.0 / fTempS;
                        fPara[2] = fPara0[0] * fTemp1 / (fTempS * fTempS);
                        fPara[3] = fPara0[0] * fPara0[1] * fTemp1 * fX / (fTempS * fTempS);
                        fPara[4] = 1.0;

                        fTemp2 = pS.ThisData.H - (fPara0[3] - fPara0[0] / (1.0 + fPara0[1] * fTemp1));
                        for (k = 1; k < 5; k++)
                        {
                            this.m_fNormalA[k, 5] = this.m_fNormalA[k, 5] + fPara[k] * fTemp2;
                            for (n = 1; n < 5; n++)
                            {
                                this.m_fNormalA[k, n] = this.m_fNormalA[k, n] + fPara[k] * fPara[n];
                            }
                        }
                    }
                    catch (Exception)
                    {
                        return;
                    }
                }

                // The same diagonal increments as in RegressFunctions4, applied before JFC.
                this.m_fNormalA[1, 1] = this.m_fNormalA[1, 1] + 0.000001;
                this.m_fNormalA[2, 2] = this.m_fNormalA[2, 2] + 0.0001;
                this.m_fNormalA[3, 3] = this.m_fNormalA[3, 3] + 0.01;
                this.m_fNormalA[4, 4] = this.m_fNormalA[4, 4] + 0.1;

                if (this.JFC(this.m_fNormalA, 4))
                {
                    return;
                }

                // Column 5 is read back as the step for k, b, a and H0.
                fPara0[0] = fPara0[0] + this.m_fNormalA[1, 5];
                fPara0[1] = fPara0[1] + this.m_fNormalA[2, 5];
                fPara0[2] = fPara0[2] + this.m_fNormalA[3, 5];
                fPara0[3] = fPara0[3] + this.m_fNormalA[4, 5];

                // Convergence tests the size of each step, with looser limits on b and a than in
                // RegressFunctions4.
                if (System.Math.Abs(this.m_fNormalA[1, 5]) < 0.001
                    && System.Math.Abs(this.m_fNormalA[2, 5]) < 0.01
                    && System.Math.Abs(this.m_fNormalA[3, 5]) < 0.01
                    && System.Math.Abs(this.m_fNormalA[4, 5]) < 0.1)
                {
                    break;
                }
            }

            // Reached with i = 501 only when no pass converged.
            if (i > 500)
            {
                return;
            }

            // k, b and a go to slots 1–3, and the fitted H0 replaces RegressY0.
            this.m_fFunctionsParamaters[FunctionsN, 1] = fPara0[0];
            this.m_fFunctionsParamaters[FunctionsN, 2] = fPara0[1];
            this.m_fFunctionsParamaters[FunctionsN, 3] = fPara0[2];
            this.RegressY0[FunctionsN] = fPara0[3];

            // Called after RegressY0 is updated, before m_fMeanY is read for SST.
            this.CalculatMeanY(FunctionsN);

            fTempD = 0.0;
            fTempS = 0.0;

            for (TSettlementPointData pS = this.m_pRegressStartPoint; pS != this.m_pRegressEndPoint.Next; pS = pS.Next)
            {
                fX = pS.ThisData.Days * this.m_fRegDays + this.RegressX0[FunctionsN];
                fY = this.RegressY0[FunctionsN] - pS.ThisData.H;

                fTemp1 = System.Math.Exp(fX * fPara0[2]);
                fTemp2 = fY - fPara0[0] / (1.0 + fPara0[1] * fTemp1);

                fTempD += fTemp2 * fTemp2;
				fTempS += (fY - this.m_fMeanY[FunctionsN]) * (fY - this.m_fMeanY[FunctionsN]);
            }

            // Three error slots, 7–9, are written here, one for each stored shape parameter.
            if (this.m_iRegressPointsNo - 4 > 0)
            {
                fTemp2 = System.Math.Sqrt(fTempD / (this.m_iRegressPointsNo - 4));
                this.m_fFunctionsParamaters[FunctionsN, 6] = fTemp2;
                this.m_fFunctionsParamaters[FunctionsN, 7] = fTemp2 * System.Math.Sqrt(System.Math.Abs(this.m_fNormalA[1, 1]));
                this.m_fFunctionsParamaters[FunctionsN, 8] = fTemp2 * System.Math.Sqrt(System.Math.Abs(this.m_fNormalA[2, 2]));
                this.m_fFunctionsParamaters[FunctionsN, 9] = fTemp2 * System.Math.Sqrt(System.Math.Abs(this.m_fNormalA[3, 3]));
            }
            else
            {
                this.m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
                this.m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
                this.m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
                this.m_fFunctionsParamaters[FunctionsN, 9] = 99.99;
            }
            // The same correlation index as the other fits.
            if (fTempD < 0.00001)
            {
                this.m_fFunctionsParamaters[FunctionsN, 12] = 1.0;
            }
            else if (fTempS < 0.00001)
            {
                this.m_fFunctionsParamaters[FunctionsN, 12] = 0.0;
            }
            else
            {
                fTemp2 = 1.0 - fTempD / fTempS;
                if (fTemp2 > 0.0)
                {
                    this.m_fFunctionsParamaters[FunctionsN, 12] = System.Math.Sqrt(1.0 - fTempD / fTempS);
                }
                else
                {
                    this.m_fFunctionsParamaters[FunctionsN, 12] = 0.0;
                }
            }

            // Below 0.618 the curve stays flagged 0.
            if (this.m_fFunctionsParamaters[FunctionsN, 12] < 0.618)
            {
                return;
            }

            this.m_fFunctionsParamaters[FunctionsN, 0] = 100.0;
            // Slot 13 is R^2*(n - 4)/(1 - R^2), or 0 when R^2 is within 0.00001 of 1.
            fTempD = this.m_fFunctionsParamaters[FunctionsN, 12] * this.m_fFunctionsParamaters[FunctionsN, 12];
            if (System.Math.Abs(1.0 - fTempD) > 0.00001)
            {
                this.m_fFunctionsParamaters[FunctionsN, 13] = fTempD * (this.m_iRegressPointsNo - 4) / (1.0 - fTempD);
            }
            else
            {
                this.m_fFunctionsParamaters[FunctionsN, 13] = 0.0;
            }
        }

        /// <summary>
        /// 倒指数函数求拟合曲线，函数公式为 y = 1/(a + b*exp(-x)) + H0
        /// </summary>
        /// <param name="FunctionsN">函数序号</param>
        private void RegressFunctions6(int FunctionsN)
        {
            int k = 0, n = 0, i = 0;
            double fX, fY;
            double fTemp1, fTemp2, fTempD, fTempS, fKK;
            double[] fPara0 = new double[4];
            double[] fPara = new double[5];

            // Fits y = 1/(a + b*exp(-x)) in the form H = H0 - 1/(a + b*exp(-x)). It refines fPara0
            // = [a, b, H0, x0] and needs at least four points.
            this.m_fFunctionsParamaters[FunctionsN, 0] = 0.0;

            if (this.m_iRegressPointsNo < 4)
            {
                return;
            }

            // The shift starts at 0 but, unlike in RegressFunctions3 and 5, it is refined.
            this.RegressX0[FunctionsN] = 0.0;

            fTempD = 0.0;
            fTempS = 0.0;
            fKK = 0.0;
            fTemp1 = 0.0;

            // Inverting gives 1/y = a + b*e^(-x), a line in u = e^(-x), so no logarithm is needed.
            // A y of 0 gives an infinite 1/y.
            for (TSettlementPointData pS = this.m_pRegressStartPoint; pS != this.m_pRegressEndPoint.Next; pS = pS.Next)
            {
                fX = pS.ThisData.Days * this.m_fRegDays + this.RegressX0[FunctionsN];
                fY = this.RegressY0[FunctionsN] - pS.ThisData.H;

                fX = System.Math.Exp(-fX);
                fY = 1.0 / fY;

                fTempD += fX;
                fTempS += fY;
                fKK += fX * fX;
                fTemp1 += fX * fY;
            }

            fTemp2 = this.m_iRegressPointsNo * fKK - fTempD * fTempD;
            if (System.Math.Abs(fTemp2) < 0.000001)
            {
                return;
            }

            fX = (fKK * fTempS - fTempD * fTemp1) / fTemp2;
            fY = (this.m_iRegressPointsNo * fTemp1 - fTempD * fTempS) / fTemp2;

            // The intercept and slope are used directly as a and b, with no exponential.
            fPara0[0] = fX;
            fPara0[1] = fY;
            fPara0[2] = this.RegressY0[FunctionsN];
            fPara0[3] = this.RegressX0[FunctionsN];

            // Up to 501 passes.
            for (i = 0; i < 501; i++)
            {
                for (k = 0; k < 7; k++)
                {
                    for (n = 0; n < 7; n++)
                    {
                        this.m_fNormalA[k, n] = 0.0;
                    }
                }
                 
                for (TSettlementPointData pS = this.m_pRegressStartPoint; pS != this.m_pRegressEndPoint.Next; pS = pS.Next)
                {
                    fX = pS.ThisData.Days * this.m_fRegDays + fPara0[3];
                    // Caps |x| at 713 before exp(-x) is taken.
                    if (System.Math.Abs(fX) > 713.0)
                    {
                        return;
                    }
                    try
                    {
                        fTemp1 = System.Math.Exp(-fX);
                        fTempS = fPara0[0] + fPara0[1] * fTemp1;
                        // A denominator a + b*e^(-x) near zero stops the fit before it is squared
                        // and divided by.
                        if (System.Math.Abs(fTempS) < 0.000001)
                        {
                            return;
                        }

                        fTempS = fTempS * fTempS;

                        // With S^2 held in fTempS, the derivatives of H0 - 1/S with respect to a,
                        // b, H0 and x0 are 1/S^2, e^(-x)/S^2, 1 and -b*e^(-x)/S^2.
                        fPara[1] = 1.0 / fTempS;
                        fPara[2] = fTemp1 / fTempS;
                        fPara[3] = 1.0;
                        fPara[4] = -fPara0[1] * fTemp1 / fTempS;

                        fTemp2 = pS.ThisData.H - (fPara0[2] - 1.0 / (fPara0[0] + fPara0[1] * fTemp1));
                        for (k = 1; k < 5; k++)
                        {
                            this.m_fNormalA[k, 5] = this.m_fNormalA[k, 5] + fPara[k] * fTemp2;
                            for (n = 1; n < 5; n++)
                            {
                                this.m_fNormalA[k, n] = this.m_fNormalA[k, n] + fPara[k] * fPara[n];
                            }
                        }
                    }
                    catch (Exception)
                    {
                        return;
                    }
                }

                // Here the increment for H0, 0.1, is the largest.
                this.m_fNormalA[1, 1] = this.m_fNormalA[1, 1] + 0.00001;
                this.m_fNormalA[2, 2] = this.m_fNormalA[2, 2] + 0.00001;
                this.m_fNormalA[3, 3] = this.m_fNormalA[3, 3] + 0.1;
                this.m_fNormalA[4, 4] = this.m_fNormalA[4, 4] + 0.001;

                if (this.JFC(this.m_fNormalA, 4))
                {
                    return;
                }

                // Column 5 is read back as the step for a, b, H0 and x0.
                fPara0[0] = fPara0[0] + this.m_fNormalA[1, 5];
                fPara0[1] = fPara0[1] + this.m_fNormalA[2, 5];
                fPara0[2] = fPara0[2] + this.m_fNormalA[3, 5];
                fPara0[3] = fPara0[3] + this.m_fNormalA[4, 5];

                // a and b must each move less than 0.00001, and H0 and x0 less than 0.001.
                if (System.Math.Abs(this.m_fNormalA[1, 5]) < 0.00001
                    && System.Math.Abs(this.m_fNormalA[2, 5]) < 0.00001
                    && System.Math.Abs(this.m_fNormalA[3, 5]) < 0.001
                    && System.Math.Abs(this.m_fNormalA[4, 5]) < 0.001)
                {
                    break;
                }
            }

            // Reached with i = 501 only when no pass converged.
            if (i > 500)
            {
                return;
            }

            // a and b go to slots 1 and 2. The fitted H0 and x0 replace RegressY0 and RegressX0.
            this.m_fFunctionsParamaters[FunctionsN, 1] = fPara0[0];
            this.m_fFunctionsParamaters[FunctionsN, 2] = fPara0[1];
            this.RegressY0[FunctionsN] = fPara0[2];
            this.RegressX0[FunctionsN] = fPara0[3];

            this.CalculatMeanY(FunctionsN);

            fTempD = 0.0;
            fTempS = 0.0;

            for (TSettlementPointData pS = this.m_pRegressStartPoint; pS != this.m_pRegressEndPoint.Next; pS = pS.Next)
            {
                fX = pS.ThisData.Days * this.m_fRegDays + this.RegressX0[FunctionsN];
                fY = this.RegressY0[FunctionsN] - pS.ThisData.H;

                fTemp1 = System.Math.Exp(-fX);
                // The residual is written in H terms: H - (H0 - 1/S) equals -(y - 1/S), so its
                // square matches the other fits. fTempD collects SSE and fTempS collects SST.
                fTemp2 = pS.ThisData.H - (this.RegressY0[FunctionsN] - 1.0 / (fPara0[0] + fPara0[1] * fTemp1));

                fTempD += fTemp2 * fTemp2;
				fTempS += (fY - this.m_fMeanY[FunctionsN]) * (fY - this.m_fMeanY[FunctionsN]);
            }

            // n - 4 degrees of freedom. Only slots 7 and 8 get error values.
            if (this.m_iRegressPointsNo - 4 > 0)
            {
                fTemp2 = System.Math.Sqrt(fTempD / (this.m_iRegressPointsNo - 4));
                this.m_fFunctionsParamaters[FunctionsN, 6] = fTemp2;
                this.m_fFunctionsParamaters[FunctionsN, 7] = fTemp2 * System.Math.Sqrt(System.Math.Abs(this.m_fNormalA[1, 1]));
                this.m_fFunctionsParamaters[FunctionsN, 8] = fTemp2 * System.Math.Sqrt(System.Math.Abs(this.m_fNormalA[2, 2]));
            }
            else
            {
                this.m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
                this.m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
                this.m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
            }
            // The same correlation index sqrt(1 - SSE/SST).
            if (fTempD < 0.00001)
            {
                this.m_fFunctionsParamaters[FunctionsN, 12] = 1.0;
            }
            else if (fTempS < 0.00001)
            {
                this.m_fFunctionsParamaters[FunctionsN, 12] = 0.0;
            }
            else
            {
                fTemp2 = 1.0 - fTempD / fTempS;

                if (fTemp2 > 0.0)
                {
                    this.m_fFunctionsParamaters[FunctionsN, 12] = System.Math.Sqrt(1.0 - fTempD / fTempS);
                }
                else
                {
                    this.m_fFunctionsParamaters[FunctionsN, 12] = 0.0;
                }
            }

            // Below 0.618 the curve stays flagged 0.
            if (this.m_fFunctionsParamaters[FunctionsN, 12] < 0.618)
            {
                return;
            }

            this.m_fFunctionsParamaters[FunctionsN, 0] = 100.0;
            // Slot 13 is R^2*(n - 4)/(1 - R^2), or 0 when R^2 is within 0.00001 of 1.
            fTempD = this.m_fFunctionsParamaters[FunctionsN, 12] * this.m_fFunctionsParamaters[FunctionsN, 12];
            if (System.Math.Abs(1.0 - fTempD) > 0.00001)
            {
                this.m_fFunctionsParamaters[FunctionsN, 13] = fTempD * (this.m_iRegressPointsNo - 4) / (1.0 - fTempD);
            }
            else
            {
                this.m_fFunctionsParamaters[FunctionsN, 13] = 0.0;
            }
        }
    }
}
