/*
 * Fits five curve forms of the settlement value H against a shifted time u = Days·m_fRegDays + X0,
 * each over the linked points from m_pRegressStartPoint through m_pRegressEndPoint. Each method
 * linearises its curve to get a straight-line least-squares starting guess, then refines all
 * parameters, the shift X0 included, by repeated damped normal-equation steps built in the shared
 * m_fNormalA and passed to JFC. RegressX0 and RegressY0 for the row FunctionsN must hold starting
 * values before a call, and are overwritten with the fitted ones once the refinement converges.
 * The results go to row FunctionsN of m_fFunctionsParamaters: coefficients in columns 1 and 2,
 * residual spread in 6 to 8, correlation in 12 and an r²-based ratio in 13. Column 0 is set to 100
 * only when the correlation reaches 0.618, and is otherwise left at 0.
 */
using System;
using System.Windows.Forms;

namespace Settlement10x
{
    //##################################################################################################################
    //##################################################################################################################

    public partial class SW_LineMapForm : Form
    {
        //**********************************************************************************************************************

        //----------------------------------------------------------------------------------------------------------------------
        private void RegressFunctions7(int FunctionsN)						//拟合函数7
        {
            // Fits Y0 − H = a + b/ln(u), solving for a, b and the shift X0, so three parameters
            // and at least three points. During refinement fParamaters holds [p0, p1, p2] for the
            // curve H ≈ p0 + p1/ln(u), with p2 the shift.
            int Unknown;
            int Obs, Col;
            double Apower, min, reg, regsx;
            double[] fParamaters = new double[4];

            // L is indexed from 1 so that slots 1 to 3 line up with rows 1 to 3 of m_fNormalA.
            double[] L = new double[5];

            //方法同8，只是自变量不同
            m_fFunctionsParamaters[FunctionsN, 0] = 0;	//不能拟合

            // Returns taken before the parameters are stored leave column 0 at 0, and the other
            // columns keep whatever they held before.
            if (m_iRegressPointsNo < 3)
                return;

            // Sums for a straight-line fit of y = Y0 − H against x = 1/ln(u), using the current
            // RegressX0 and RegressY0.
            double xsum = 0;
            double ysum = 0;
            double xsum2 = 0;
            double Rxy = 0;

            TSettlementPointData TempPoint;

            TempPoint = m_pRegressStartPoint;
            // Walks the list inclusively, stopping at the node after m_pRegressEndPoint. The count
            // n used below is m_iRegressPointsNo, not a count taken from this walk.
            while (TempPoint != m_pRegressEndPoint.Next)
            {
                Apower = 1 / Math.Log(TempPoint.ThisData.Days * m_fRegDays + RegressX0[FunctionsN]);
                reg = RegressY0[FunctionsN] - TempPoint.ThisData.H;

                xsum += Apower;
                ysum += reg;
                xsum2 += Apower * Apower;
                Rxy += Apower * reg;

                TempPoint = TempPoint.Next;
            }
            // Determinant n·Σx² − (Σx)² of the two-unknown normal equations. It is near zero when
            // the x values are nearly all equal, and no line can be fitted then.
            regsx = m_iRegressPointsNo * xsum2 - xsum * xsum;
            if (Math.Abs(regsx) < 0.000001)
                return;

            // Closed-form intercept and slope. Example with x = 1, 2, 3 and y = 2, 4, 6: Σx = 6,
            // Σy = 12, Σx² = 14, Σxy = 28, determinant 3·14 − 36 = 6, intercept (14·12 − 6·28)/6 =
            // 0, slope (3·28 − 6·12)/6 = 2.
            Apower = (xsum2 * ysum - xsum * Rxy) / regsx;
            reg = (m_iRegressPointsNo * Rxy - xsum * ysum) / regsx;

            fParamaters[0] = Apower;
            fParamaters[1] = reg;

            // The third unknown starts at the current shift X0 and is refined together with the
            // two coefficients.
            fParamaters[2] = RegressX0[FunctionsN];


            // Allows at most 1501 passes (Col 0 to 1500). Without convergence Col ends at 1501,
            // and the check after the loop gives up.
            for (Col = 0; Col <= 1500; Col++)
            {
                // The whole 7×7 matrix is cleared on each pass, because it is shared with the
                // other fitting methods and still holds the previous pass. Here rows and columns 1
                // to 3 hold the normal matrix and column 4 the right-hand side.
                for (Unknown = 0; Unknown < 7; Unknown++)
                    for (Obs = 0; Obs < 7; Obs++)
                        m_fNormalA[Unknown, Obs] = 0;


                TempPoint = m_pRegressStartPoint;
                while (TempPoint != m_pRegressEndPoint.Next)
                {
                    Apower = TempPoint.ThisData.Days * m_fRegDays + fParamaters[2];

                    // u must stay above about 1 so that ln(u) is positive and not near zero, since
                    // 1/ln(u) and 1/ln²(u) enter the derivatives. A smaller u ends the fit.
                    if (Apower < 1.0001)
                        return;

                    reg = RegressY0[FunctionsN] - TempPoint.ThisData.H;

                    #region  偏导数
                    try
                    {
                        min = Math.Log(Apower);

                        // Partial derivatives of p0 + p1/ln(u): 1 for p0, 1/ln(u) for p1, and
                        // −p1/(u·ln²u) for the shift p2, since d ln(u)/du = 1/u.
                        L[1] = 1;
                        L[2] = 1.0 / min;
                        L[3] = -fParamaters[1] / (Apower * min * min);

                        regsx = TempPoint.ThisData.H - (fParamaters[0] + fParamaters[1] / min);

                        // Adds L·Lᵀ into the matrix and L·residual into column 4, giving the
                        // normal equations of one linearised least-squares step.
                        for (Unknown = 1; Unknown < 4; Unknown++)
                        {
                            m_fNormalA[Unknown, 4] = m_fNormalA[Unknown, 4] + L[Unknown] * regsx;

                            for (Obs = 1; Obs < 4; Obs++)
                            {
                                m_fNormalA[Unknown, Obs] = m_fNormalA[Unknown, Obs] + L[Unknown] * L[Obs];
                            }
                        }
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    #endregion

                    TempPoint = TempPoint.Next;
                }

                // Small additions to the diagonal keep the matrix away from singular when a
                // parameter barely changes the curve, and they damp the step.
                m_fNormalA[1, 1] = m_fNormalA[1, 1] + 0.0001;
                m_fNormalA[2, 2] = m_fNormalA[2, 2] + 0.0001;
                m_fNormalA[3, 3] = m_fNormalA[3, 3] + 0.0001;

                // A true result from JFC abandons the fit. Otherwise the code reads rows 1 to 3 of
                // column 4 as the corrections for p0, p1 and p2.
                if (JFC(m_fNormalA, 3))
                    return;

                fParamaters[0] = fParamaters[0] + m_fNormalA[1, 4];
                fParamaters[1] = fParamaters[1] + m_fNormalA[2, 4];
                fParamaters[2] = fParamaters[2] + m_fNormalA[3, 4];


                // Stops when all three corrections of this pass, already applied above, are below
                // 0.0001.
                if ((Math.Abs(m_fNormalA[1, 4]) < 0.0001) &&
                    (Math.Abs(m_fNormalA[2, 4]) < 0.0001) &&
                    (Math.Abs(m_fNormalA[3, 4]) < 0.0001))
                {
                    break;
                }
            }

            // Reached only when the loop used up its passes without converging.
            if (Col > 1500)
                return;
            // The refined curve is H ≈ p0 + p1/ln(u), so with Y0 set to 0 the stored form Y0 − H =
            // a + b/ln(u) needs a = −p0 and b = −p1. RegressX0 and RegressY0 are overwritten here
            // even if the correlation test below rejects the fit.
            m_fFunctionsParamaters[FunctionsN, 1] = -fParamaters[0];	// a
            m_fFunctionsParamaters[FunctionsN, 2] = -fParamaters[1];	// b
            RegressX0[FunctionsN] = fParamaters[2];
            RegressY0[FunctionsN] = 0;


            // Called after RegressX0 and RegressY0 hold the fitted values. m_fMeanY[FunctionsN] is
            // read in the loop below.
            CalculatMeanY(FunctionsN);

            // min collects the sum of squared residuals. reg collects the squared deviations of Y0
            // − H from m_fMeanY.
            min = 0;
            reg = 0;
            TempPoint = m_pRegressStartPoint;
            while (TempPoint != m_pRegressEndPoint.Next)
            {
                Apower = TempPoint.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                ysum = RegressY0[FunctionsN] - TempPoint.ThisData.H;
                regsx = TempPoint.ThisData.H - (fParamaters[0] + fParamaters[1] / Math.Log(Apower));
                min += regsx * regsx;
                reg += (ysum - m_fMeanY[FunctionsN]) * (ysum - m_fMeanY[FunctionsN]);		//计算Variance

                TempPoint = TempPoint.Next;
            }

            // Residual standard deviation with n − 3 degrees of freedom for three parameters;
            // exactly three points leave none, so 99.99 is stored in columns 6 to 8. Columns 7 and
            // 8 scale it by the square roots of the diagonal entries 1 and 2 that JFC left in
            // m_fNormalA on the last pass.
            if ((m_iRegressPointsNo - 3) > 0)
            {
                regsx = Math.Sqrt(min / (m_iRegressPointsNo - 3));
                m_fFunctionsParamaters[FunctionsN, 6] = regsx;
                m_fFunctionsParamaters[FunctionsN, 7] = regsx * Math.Sqrt(Math.Abs(m_fNormalA[1, 1]));
                m_fFunctionsParamaters[FunctionsN, 8] = regsx * Math.Sqrt(Math.Abs(m_fNormalA[2, 2]));
            }
            else
            {
                m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
            }

            //--calculate the correlation coefficient and correlation un-esteemed final test
            if (min < 0.00001)
                m_fFunctionsParamaters[FunctionsN, 12] = 1;		//相关系数=1
            else
                if (reg < 0.00001)
                    m_fFunctionsParamaters[FunctionsN, 12] = 0;	//相关系数=0
                else
                {

                    // Here r = √(1 − SSE/SST). Example: SSE = 2 and SST = 8 give 0.75 and r ≈
                    // 0.866. A curve worse than the mean makes 1 − SSE/SST negative, and r is
                    // stored as 0.
                    regsx = 1 - min / reg;
                    if (regsx > 0)
                        m_fFunctionsParamaters[FunctionsN, 12] = Math.Sqrt(1 - min / reg);
                    else
                        m_fFunctionsParamaters[FunctionsN, 12] = 0;
                }

            // Below 0.618 the method returns with column 0 still 0, although the coefficients and
            // statistics written above remain.
            if (m_fFunctionsParamaters[FunctionsN, 12] < 0.618)
            {
                return;
            }


            m_fFunctionsParamaters[FunctionsN, 0] = 100;
            // Column 13 is r²·(n − 3)/(1 − r²). Example: r = 0.9 and n = 10 give 0.81·7/0.19 ≈
            // 29.84. When r² is within 0.00001 of 1, 0 is stored instead of dividing.
            regsx = m_fFunctionsParamaters[FunctionsN, 12] * m_fFunctionsParamaters[FunctionsN, 12];

            if (Math.Abs(1 - regsx) > 0.00001)
                m_fFunctionsParamaters[FunctionsN, 13] = regsx * (m_iRegressPointsNo - 3) / (1 - regsx);
            else
                m_fFunctionsParamaters[FunctionsN, 13] = 0;

        }
        //-------------------------------------------------------------------------------------------------

        private void RegressFunctions8(int FunctionsN)							//拟合函数8
        {
            // Fits Y0 − H = b·ln(u). During refinement the curve is H ≈ p0 − p1·ln(u), so p0
            // becomes the new Y0, p1 the coefficient b and p2 the new shift X0.
            int Unknown;
            int Obs, Col;
            double min, reg, regsx;
            double[] fParamaters = new double[3];

            double[] L = new double[4];


            m_fFunctionsParamaters[FunctionsN, 0] = 0;

            if (m_iRegressPointsNo < 3)
                return;

            double xsum = 0;
            double ysum = 0;
            double xsum2 = 0;
            double Rxy = 0;

            TSettlementPointData TempPoint;

            // Starting guess: a straight-line fit of Y0 − H against ln(u), using the same
            // closed-form sums as RegressFunctions7.
            TempPoint = m_pRegressStartPoint;
            while (TempPoint != m_pRegressEndPoint.Next)
            {
                min = Math.Log(TempPoint.ThisData.Days * m_fRegDays + RegressX0[FunctionsN]);		//与7的不同

                reg = RegressY0[FunctionsN] - TempPoint.ThisData.H;

                xsum += min;
                ysum += reg;
                xsum2 += min * min;
                Rxy += min * reg;

                TempPoint = TempPoint.Next;
            }

            // A near-zero determinant means the ln(u) values barely differ, and the method returns
            // with column 0 at 0.
            regsx = m_iRegressPointsNo * xsum2 - xsum * xsum;
            if (Math.Abs(regsx) < 0.000001)
                return;

            min = (xsum2 * ysum - xsum * Rxy) / regsx;
            reg = (m_iRegressPointsNo * Rxy - xsum * ysum) / regsx;

            fParamaters[0] = min;
            fParamaters[1] = reg;

            fParamaters[2] = RegressX0[FunctionsN];


            // Up to 1501 damped refinement passes. Rows and columns 1 to 3 of m_fNormalA form the
            // matrix and column 4 the right-hand side.
            for (Col = 0; Col <= 1500; Col++)
            {
                for (Unknown = 0; Unknown < 7; Unknown++)
                    for (Obs = 0; Obs < 7; Obs++)
                        m_fNormalA[Unknown, Obs] = 0;


                TempPoint = m_pRegressStartPoint;
                while (TempPoint != m_pRegressEndPoint.Next)
                {
                    min = TempPoint.ThisData.Days * m_fRegDays + fParamaters[2];

                    // A negative u ends the fit, since ln(u) is not defined there.
                    if (min < 0)
                        return;

                    try
                    {
                        //与7的不同-3
                        regsx = reg = Math.Log(min);

                        // regsx keeps ln(u) for the residual because reg is overwritten with the
                        // residual further down. Partial derivatives of p0 − p1·ln(u): 1 for p0,
                        // −ln(u) for p1 and −p1/u for the shift p2.
                        L[1] = 1;
                        L[2] = -reg;		//与7的不同
                        //与7的不同-2
                        L[3] = -fParamaters[1] / min;

                        reg = TempPoint.ThisData.H - (fParamaters[0] - fParamaters[1] * regsx);			//与7的不同

                        for (Unknown = 1; Unknown < 4; Unknown++)
                        {
                            m_fNormalA[Unknown, 4] = m_fNormalA[Unknown, 4] + L[Unknown] * reg;

                            for (Obs = 1; Obs < 4; Obs++)
                            {
                                m_fNormalA[Unknown, Obs] = m_fNormalA[Unknown, Obs] + L[Unknown] * L[Obs];
                            }
                        }
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    TempPoint = TempPoint.Next;
                }

                // The damping on the shift's diagonal entry (0.1) is far larger than on the two
                // coefficients, which tends to hold back changes to X0 more than changes to p0 and
                // p1.
                m_fNormalA[1, 1] = m_fNormalA[1, 1] + 0.0001;
                m_fNormalA[2, 2] = m_fNormalA[2, 2] + 0.00001;
                m_fNormalA[3, 3] = m_fNormalA[3, 3] + 0.1;

                // As in RegressFunctions7, a true result abandons the fit; otherwise rows 1 to 3
                // of column 4 are the corrections.
                if (JFC(m_fNormalA, 3))
                    return;

                fParamaters[0] = fParamaters[0] + m_fNormalA[1, 4];
                fParamaters[1] = fParamaters[1] + m_fNormalA[2, 4];
                fParamaters[2] = fParamaters[2] + m_fNormalA[3, 4];


                // Converged when all three corrections are below 0.0001.
                if ((Math.Abs(m_fNormalA[1, 4]) < 0.0001) &&
                    (Math.Abs(m_fNormalA[2, 4]) < 0.0001) &&
                    (Math.Abs(m_fNormalA[3, 4]) < 0.0001))
                {
                    break;
                }

            }

            if (Col > 1500)
                return;

            // Stored form Y0 − H = 0 + b·ln(u): column 1 is fixed at 0, column 2 holds b, and the
            // fitted p0 and p2 move into RegressY0 and RegressX0.
            m_fFunctionsParamaters[FunctionsN, 1] = 0;
            m_fFunctionsParamaters[FunctionsN, 2] = fParamaters[1];

            RegressX0[FunctionsN] = fParamaters[2];
            RegressY0[FunctionsN] = fParamaters[0];

            // p0 is zeroed so that the residual below, (Y0 − H) − p1·ln(u), matches the stored
            // form with column 1 = 0.
            fParamaters[0] = 0;
            CalculatMeanY(FunctionsN);


            min = 0;
            reg = 0;
            TempPoint = m_pRegressStartPoint;
            while (TempPoint != m_pRegressEndPoint.Next)
            {
                // xsum, ysum and xsum2 are reused here as u, Y0 − H and ln(u). min collects the
                // squared residuals and reg the squared deviations from the mean.
                xsum = TempPoint.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                ysum = RegressY0[FunctionsN] - TempPoint.ThisData.H;
                xsum2 = Math.Log(xsum);
                regsx = ysum - (fParamaters[0] + fParamaters[1] * xsum2);

                min += regsx * regsx;
                reg += (ysum - m_fMeanY[FunctionsN]) * (ysum - m_fMeanY[FunctionsN]);		//计算Variance

                TempPoint = TempPoint.Next;
            }

            // Same spread statistics as RegressFunctions7, with n − 3 degrees of freedom.
            if ((m_iRegressPointsNo - 3) > 0)
            {
                regsx = Math.Sqrt(min / (m_iRegressPointsNo - 3));
                m_fFunctionsParamaters[FunctionsN, 6] = regsx;
                m_fFunctionsParamaters[FunctionsN, 7] = regsx * Math.Sqrt(Math.Abs(m_fNormalA[1, 1]));
                m_fFunctionsParamaters[FunctionsN, 8] = regsx * Math.Sqrt(Math.Abs(m_fNormalA[2, 2]));
            }
            else
            {
                m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
            }


            //--calculate the correlation coefficient and correlation un-esteemed final test
            if (min < 0.00001)
                m_fFunctionsParamaters[FunctionsN, 12] = 1;		//相关系数=1
            else
                if (reg < 0.00001)
                    m_fFunctionsParamaters[FunctionsN, 12] = 0;	//相关系数=0
                else
                {
                    regsx = 1 - min / reg;
                    if (regsx > 0)
                        m_fFunctionsParamaters[FunctionsN, 12] = Math.Sqrt(1 - min / reg);
                    else
                        m_fFunctionsParamaters[FunctionsN, 12] = 0;
                }

            // Below 0.618 the fit is rejected with column 0 left at 0. RegressX0, RegressY0 and
            // the other columns have already been overwritten.
            if (m_fFunctionsParamaters[FunctionsN, 12] < 0.618)
            {
                return;
            }

            m_fFunctionsParamaters[FunctionsN, 0] = 100;

            regsx = m_fFunctionsParamaters[FunctionsN, 12] * m_fFunctionsParamaters[FunctionsN, 12];
            // Example: r = 0.8 with n = 8 gives r² = 0.64 and column 13 = 0.64·5/0.36 ≈ 8.89.
            if (Math.Abs(1 - regsx) > 0.00001)
                m_fFunctionsParamaters[FunctionsN, 13] = regsx * (m_iRegressPointsNo - 3) / (1 - regsx);
            else
                m_fFunctionsParamaters[FunctionsN, 13] = 0;

        }       //'过程函数 结束

        //-------------------------------------------------------------------------------------------------


        private void RegressFunctions9(int FunctionsN)						//拟合函数9
        {
            // Fits Y0 − H = u/(p1 + p0·u), refining p0, p1, Y0 and X0 together, so at least four
            // points are needed. Taking reciprocals gives 1/(Y0 − H) = p0 + p1/u, a straight line
            // in 1/u that supplies the starting p0 and p1.
            int Unknown;
            int Obs, Col;

            double Apower, min, reg, regsx;
            double[] fParamaters = new double[4];
            // L uses slots 1 to 4, matching rows 1 to 4 of m_fNormalA, whose column 5 holds the
            // right-hand side.
            double[] L = new double[5];

            m_fFunctionsParamaters[FunctionsN, 0] = 0;
            if (m_iRegressPointsNo < 4)
                return;

            double xsum = 0;
            double ysum = 0;
            double xsum2 = 0;
            double Rxy = 0;

            TSettlementPointData TempPoint;

            // Sums for the line y = 1/(Y0 − H) against x = 1/u.
            TempPoint = m_pRegressStartPoint;
            while (TempPoint != m_pRegressEndPoint.Next)
            {
                Apower = 1 / (TempPoint.ThisData.Days * m_fRegDays + RegressX0[FunctionsN]);
                reg = 1 / (RegressY0[FunctionsN] - TempPoint.ThisData.H);

                xsum += Apower;
                ysum += reg;
                xsum2 += Apower * Apower;
                Rxy += Apower * reg;

                TempPoint = TempPoint.Next;
            }
            regsx = m_iRegressPointsNo * xsum2 - xsum * xsum;
            if (Math.Abs(regsx) < 0.000001)
                return;

            // The intercept becomes p0 and the slope p1. Example: p0 = 0.01, p1 = 2 and u = 100
            // give Y0 − H = 100/(2 + 1) ≈ 33.3.
            Apower = (xsum2 * ysum - xsum * Rxy) / regsx;
            reg = (m_iRegressPointsNo * Rxy - xsum * ysum) / regsx;

            fParamaters[0] = Apower;
            fParamaters[1] = reg;

            // p2 starts at the current Y0 and p3 at the current X0. During refinement the curve is
            // H ≈ p2 − u/(p1 + p0·u).
            fParamaters[2] = RegressY0[FunctionsN];
            fParamaters[3] = RegressX0[FunctionsN];

            for (Col = 0; Col <= 1500; Col++)
            {
                for (Unknown = 0; Unknown < 7; Unknown++)
                    for (Obs = 0; Obs < 7; Obs++)
                        m_fNormalA[Unknown, Obs] = 0;


                TempPoint = m_pRegressStartPoint;
                while (TempPoint != m_pRegressEndPoint.Next)
                {
                    Apower = TempPoint.ThisData.Days * m_fRegDays + fParamaters[3];
                    // regsx is the squared denominator D² = (p1 + p0·u)². Below 1e-7 the
                    // derivatives would grow without bound, so the fit ends.
                    regsx = (fParamaters[1] + fParamaters[0] * Apower) * (fParamaters[1] + fParamaters[0] * Apower);

                    try
                    {
                        if (regsx < 0.0000001)
                            return;

                        // Partial derivatives of p2 − u/D: u²/D² for p0, u/D² for p1, 1 for p2,
                        // and −p1/D² for the shift p3, since d(u/D)/du = p1/D².
                        L[1] = Apower * Apower / regsx;
                        L[2] = Apower / regsx;
                        L[3] = 1;
                        L[4] = -fParamaters[1] / regsx;

                        reg = TempPoint.ThisData.H - (fParamaters[2] - Apower / (fParamaters[1] + fParamaters[0] * Apower));

                        // Builds the 4×4 normal matrix in rows and columns 1 to 4, with the
                        // right-hand side in column 5.
                        for (Unknown = 1; Unknown < 5; Unknown++)
                        {
                            m_fNormalA[Unknown, 5] = m_fNormalA[Unknown, 5] + L[Unknown] * reg;

                            for (Obs = 1; Obs < 5; Obs++)
                            {
                                m_fNormalA[Unknown, Obs] = m_fNormalA[Unknown, Obs] + L[Unknown] * L[Obs];
                            }
                        }
                    }
                    catch (Exception)
                    {
                        return;
                    }

                    TempPoint = TempPoint.Next;
                }


                // Diagonal damping is 0.01 for the two coefficients and 0.0001 for Y0 and X0.
                m_fNormalA[1, 1] = m_fNormalA[1, 1] + 0.01;
                m_fNormalA[2, 2] = m_fNormalA[2, 2] + 0.01;
                m_fNormalA[3, 3] = m_fNormalA[3, 3] + 0.0001;
                m_fNormalA[4, 4] = m_fNormalA[4, 4] + 0.0001;


                // A true result abandons the fit. Otherwise rows 1 to 4 of column 5 are read as
                // corrections for p0 to p3.
                if (JFC(m_fNormalA, 4))
                    return;

                fParamaters[0] = fParamaters[0] + m_fNormalA[1, 5];
                fParamaters[1] = fParamaters[1] + m_fNormalA[2, 5];
                fParamaters[2] = fParamaters[2] + m_fNormalA[3, 5];
                fParamaters[3] = fParamaters[3] + m_fNormalA[4, 5];


                // Converged when the coefficient corrections are below 0.0001 and the Y0 and X0
                // corrections below 0.00001.
                if ((Math.Abs(m_fNormalA[1, 5]) < 0.0001) &&
                    (Math.Abs(m_fNormalA[2, 5]) < 0.0001) &&
                    (Math.Abs(m_fNormalA[3, 5]) < 0.00001) &&
                    (Math.Abs(m_fNormalA[4, 5]) < 0.00001))
                {
                    break;
                }

            }

            if (Col > 1500)
                return;

            // The coefficients go to columns 1 and 2. Y0 and X0 take the refined p2 and p3 even if
            // the correlation test later rejects the fit.
            m_fFunctionsParamaters[FunctionsN, 1] = fParamaters[0];
            m_fFunctionsParamaters[FunctionsN, 2] = fParamaters[1];

            RegressY0[FunctionsN] = fParamaters[2];
            RegressX0[FunctionsN] = fParamaters[3];

            // Called only after the fitted Y0 and X0 are written, since the deviations below use
            // m_fMeanY[FunctionsN].
            CalculatMeanY(FunctionsN);

            min = 0;
            ysum = 0;
            TempPoint = m_pRegressStartPoint;
            while (TempPoint != m_pRegressEndPoint.Next)
            {
                Apower = TempPoint.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                reg = RegressY0[FunctionsN] - TempPoint.ThisData.H;

                // A denominator p1 + p0·u near zero at any point ends the method with column 0
                // still 0.
                if (Math.Abs(fParamaters[1] + fParamaters[0] * Apower) < 0.00001)
                    return;

                regsx = reg - (Apower / (fParamaters[1] + fParamaters[0] * Apower));

                min += regsx * regsx;
                ysum += (reg - m_fMeanY[FunctionsN]) * (reg - m_fMeanY[FunctionsN]);		//计算Variance

                TempPoint = TempPoint.Next;
            }

            // n − 4 degrees of freedom for four parameters; exactly four points store 99.99
            // instead. Here min is the residual sum of squares and ysum the deviation sum.
            if ((m_iRegressPointsNo - 4) > 0)
            {
                regsx = Math.Sqrt(min / (m_iRegressPointsNo - 4));
                m_fFunctionsParamaters[FunctionsN, 6] = regsx;
                m_fFunctionsParamaters[FunctionsN, 7] = regsx * Math.Sqrt(Math.Abs(m_fNormalA[1, 1]));
                m_fFunctionsParamaters[FunctionsN, 8] = regsx * Math.Sqrt(Math.Abs(m_fNormalA[2, 2]));
            }
            else
            {
                m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
            }


            //--calculate the correlation coefficient and correlation un-esteemed final test
            if (min < 0.00001)
                m_fFunctionsParamaters[FunctionsN, 12] = 1;		//相关系数=1
            else
                if (ysum < 0.00001)
                    m_fFunctionsParamaters[FunctionsN, 12] = 0;	//相关系数=0
                else
                {
                    regsx = 1 - min / ysum;

                    if (regsx > 0)
                        m_fFunctionsParamaters[FunctionsN, 12] = Math.Sqrt(1 - min / ysum);
                    else
                        m_fFunctionsParamaters[FunctionsN, 12] = 0;
                }

            if (m_fFunctionsParamaters[FunctionsN, 12] < 0.618)
            {
                return;
            }

            m_fFunctionsParamaters[FunctionsN, 0] = 100;

            // Column 13 uses n − 4 here: r²·(n − 4)/(1 − r²).
            regsx = m_fFunctionsParamaters[FunctionsN, 12] * m_fFunctionsParamaters[FunctionsN, 12];
            if (Math.Abs(1 - regsx) > 0.00001)
                m_fFunctionsParamaters[FunctionsN, 13] = regsx * (m_iRegressPointsNo - 4) / (1 - regsx);
            else
                m_fFunctionsParamaters[FunctionsN, 13] = 0;
        }
        //---------------------------------------------------------------//

        private void RegressFunctions10(int FunctionsN)						//拟合函数10
        {
            // Fits Y0 − H = p0·u/(p1 + u), refining p0, p1, Y0 and X0. Its reciprocal 1/(Y0 − H) =
            // 1/p0 + (p1/p0)/u is the same line in 1/u as in RegressFunctions9, so the starting
            // intercept A and slope B convert to p0 = 1/A and p1 = B/A.
            int Unknown;
            int Obs, Col;
            double Apower, min, reg, regsx;
            double[] fParamaters = new double[4];
            double[] L = new double[5];

            m_fFunctionsParamaters[FunctionsN, 0] = 0;
            if (m_iRegressPointsNo < 4)
                return;

            double xsum = 0;
            double ysum = 0;
            double xsum2 = 0;
            double Rxy = 0;

            TSettlementPointData TempPoint;

            // Sums for the line y = 1/(Y0 − H) against x = 1/u.
            TempPoint = m_pRegressStartPoint;
            while (TempPoint != m_pRegressEndPoint.Next)
            {
                Apower = 1 / (TempPoint.ThisData.Days * m_fRegDays + RegressX0[FunctionsN]);
                reg = 1 / (RegressY0[FunctionsN] - TempPoint.ThisData.H);

                xsum += Apower;
                ysum += reg;
                xsum2 += Apower * Apower;
                Rxy += Apower * reg;

                TempPoint = TempPoint.Next;
            }
            regsx = m_iRegressPointsNo * xsum2 - xsum * xsum;
            if (Math.Abs(regsx) < 0.000001)
                return;

            Apower = (xsum2 * ysum - xsum * Rxy) / regsx;
            reg = (m_iRegressPointsNo * Rxy - xsum * ysum) / regsx;

            // An intercept near zero has no usable reciprocal, so the fit ends.
            if (Math.Abs(Apower) < 0.000001)
                return;

            // Example: A = 0.02 and B = 0.5 give p0 = 50 and p1 = 25. At u = 25 the curve gives Y0
            // − H = 50·25/50 = 25.
            fParamaters[0] = 1 / Apower;
            fParamaters[1] = reg * fParamaters[0];

            fParamaters[2] = RegressY0[FunctionsN];
            fParamaters[3] = RegressX0[FunctionsN];


            // Up to 1501 passes, with rows and columns 1 to 4 for the matrix and column 5 for the
            // right-hand side.
            for (Col = 0; Col <= 1500; Col++)
            {
                for (Unknown = 0; Unknown < 7; Unknown++)
                    for (Obs = 0; Obs < 7; Obs++)
                        m_fNormalA[Unknown, Obs] = 0;


                TempPoint = m_pRegressStartPoint;
                while (TempPoint != m_pRegressEndPoint.Next)
                {
                    Apower = TempPoint.ThisData.Days * m_fRegDays + fParamaters[3];
                    // reg is the denominator p1 + u. It must stay above 1e-6 for the derivatives
                    // below.
                    reg = fParamaters[1] + Apower;

                    if (reg < 0.000001)
                        return;

                    regsx = TempPoint.ThisData.H - (fParamaters[2] - fParamaters[0] * Apower / reg);

                    // Partial derivatives of p2 − p0·u/(p1 + u): −u/(p1 + u) for p0, p0·u/(p1 +
                    // u)² for p1, 1 for p2, and −p0·p1/(p1 + u)² for the shift p3.
                    L[1] = -Apower / reg;
                    L[2] = fParamaters[0] * Apower / (reg * reg);
                    L[3] = 1;
                    L[4] = -fParamaters[0] * fParamaters[1] / (reg * reg);


                    for (Unknown = 1; Unknown < 5; Unknown++)
                    {
                        m_fNormalA[Unknown, 5] = m_fNormalA[Unknown, 5] + L[Unknown] * regsx;

                        for (Obs = 1; Obs < 5; Obs++)
                        {
                            m_fNormalA[Unknown, Obs] = m_fNormalA[Unknown, Obs] + L[Unknown] * L[Obs];
                        }
                    }

                    TempPoint = TempPoint.Next;
                }


                // Same damping as RegressFunctions9, and the same convergence tolerances below.
                m_fNormalA[1, 1] = m_fNormalA[1, 1] + 0.01;
                m_fNormalA[2, 2] = m_fNormalA[2, 2] + 0.01;
                m_fNormalA[3, 3] = m_fNormalA[3, 3] + 0.0001;
                m_fNormalA[4, 4] = m_fNormalA[4, 4] + 0.0001;

                // A true result abandons the fit. Otherwise column 5 holds the four corrections.
                if (JFC(m_fNormalA, 4))
                    return;

                fParamaters[0] = fParamaters[0] + m_fNormalA[1, 5];
                fParamaters[1] = fParamaters[1] + m_fNormalA[2, 5];
                fParamaters[2] = fParamaters[2] + m_fNormalA[3, 5];
                fParamaters[3] = fParamaters[3] + m_fNormalA[4, 5];


                if ((Math.Abs(m_fNormalA[1, 5]) < 0.0001) &&
                    (Math.Abs(m_fNormalA[2, 5]) < 0.0001) &&
                    (Math.Abs(m_fNormalA[3, 5]) < 0.00001) &&
                    (Math.Abs(m_fNormalA[4, 5]) < 0.00001))
                {
                    break;
                }

            }

            if (Col > 1500)
                return;

            // Columns 1 and 2 hold p0 and p1, and the refined Y0 and X0 are written back before
            // the statistics are checked.
            m_fFunctionsParamaters[FunctionsN, 1] = fParamaters[0];
            m_fFunctionsParamaters[FunctionsN, 2] = fParamaters[1];

            RegressY0[FunctionsN] = fParamaters[2];
            RegressX0[FunctionsN] = fParamaters[3];
            CalculatMeanY(FunctionsN);


            min = 0;
            ysum = 0;
            TempPoint = m_pRegressStartPoint;
            while (TempPoint != m_pRegressEndPoint.Next)
            {
                Apower = TempPoint.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                reg = RegressY0[FunctionsN] - TempPoint.ThisData.H;

                // A denominator below 1e-6 at any point ends the method with column 0 still 0.
                if ((fParamaters[1] + Apower) < 0.000001)
                    return;

                regsx = reg - (fParamaters[0] * Apower / (fParamaters[1] + Apower));

                min += regsx * regsx;
                ysum += (reg - m_fMeanY[FunctionsN]) * (reg - m_fMeanY[FunctionsN]);		//计算Variance

                TempPoint = TempPoint.Next;
            }

            // n − 4 degrees of freedom. min is the residual sum of squares and ysum the deviation
            // sum used for r.
            if ((m_iRegressPointsNo - 4) > 0)
            {
                regsx = Math.Sqrt(min / (m_iRegressPointsNo - 4));

                m_fFunctionsParamaters[FunctionsN, 6] = regsx;
                m_fFunctionsParamaters[FunctionsN, 7] = regsx * Math.Sqrt(Math.Abs(m_fNormalA[1, 1]));
                m_fFunctionsParamaters[FunctionsN, 8] = regsx * Math.Sqrt(Math.Abs(m_fNormalA[2, 2]));
            }
            else
            {
                m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
            }


            //--calculate the correlation coefficient and correlation un-esteemed final test
            if (min < 0.00001)
                m_fFunctionsParamaters[FunctionsN, 12] = 1;		//相关系数=1
            else
                if (ysum < 0.00001)
                    m_fFunctionsParamaters[FunctionsN, 12] = 0;	//相关系数=0
                else
                {
                    regsx = 1 - min / ysum;
                    if (regsx > 0)
                        m_fFunctionsParamaters[FunctionsN, 12] = Math.Sqrt(1 - min / ysum);
                    else
                        m_fFunctionsParamaters[FunctionsN, 12] = 0;
                }

            if (m_fFunctionsParamaters[FunctionsN, 12] < 0.618)
            {
                return;
            }


            m_fFunctionsParamaters[FunctionsN, 0] = 100;
            regsx = m_fFunctionsParamaters[FunctionsN, 12] * m_fFunctionsParamaters[FunctionsN, 12];

            if (Math.Abs(1 - regsx) > 0.00001)
                m_fFunctionsParamaters[FunctionsN, 13] = regsx * (m_iRegressPointsNo - 4) / (1 - regsx);
            else
                m_fFunctionsParamaters[FunctionsN, 13] = 0;

        }
        //----------------------------------------------------------//

        private void RegressFunctions11(int FunctionsN)						//拟合函数11
        {
            // Fits Y0 − H = p0·u·e^(p1·u), refining p0, p1, Y0 and X0. Dividing by u and taking
            // logs gives ln((Y0 − H)/u) = ln p0 + p1·u, a straight line in u itself, so the
            // starting p0 is e raised to the intercept and p1 is the slope.
            int Unknown;
            int Obs, Col;
            double Apower, min, reg, regsx;
            double[] fParamaters = new double[4];
            double[] L = new double[5];


            m_fFunctionsParamaters[FunctionsN, 0] = 0;
            if (m_iRegressPointsNo < 4)
                return;

            double xsum = 0;
            double ysum = 0;
            double xsum2 = 0;
            double Rxy = 0;

            TSettlementPointData TempPoint;


            TempPoint = m_pRegressStartPoint;
            while (TempPoint != m_pRegressEndPoint.Next)
            {
                Apower = TempPoint.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                reg = RegressY0[FunctionsN] - TempPoint.ThisData.H;

                // The fitted y is ln((Y0 − H)/u), while x stays the plain u, not a transform of
                // it.
                reg = Math.Log(reg / Apower);

                xsum += Apower;
                ysum += reg;
                xsum2 += Apower * Apower;
                Rxy += Apower * reg;

                TempPoint = TempPoint.Next;
            }

            regsx = m_iRegressPointsNo * xsum2 - xsum * xsum;
            if (Math.Abs(regsx) < 0.000001)
                return;

            Apower = (xsum2 * ysum - xsum * Rxy) / regsx;
            reg = (m_iRegressPointsNo * Rxy - xsum * ysum) / regsx;

            // Example: intercept ln 2 and slope −0.01 give p0 = 2 and p1 = −0.01. At u = 100 the
            // curve gives Y0 − H = 2·100·e^(−1) ≈ 73.6.
            fParamaters[0] = Math.Exp(Apower);
            fParamaters[1] = reg;

            fParamaters[2] = RegressY0[FunctionsN];
            fParamaters[3] = RegressX0[FunctionsN];


            for (Col = 0; Col <= 1500; Col++)
            {
                for (Unknown = 0; Unknown < 7; Unknown++)
                    for (Obs = 0; Obs < 7; Obs++)
                        m_fNormalA[Unknown, Obs] = 0;


                TempPoint = m_pRegressStartPoint;
                while (TempPoint != m_pRegressEndPoint.Next)
                {
                    Apower = TempPoint.ThisData.Days * m_fRegDays + fParamaters[3];
                    // Gives up once |p1·u| exceeds 713, so Math.Exp is never called with a larger
                    // exponent.
                    if (Math.Abs(fParamaters[1] * Apower) > 713)
                        return;

                    regsx = Math.Exp(fParamaters[1] * Apower);

                    try
                    {
                        // With E = e^(p1·u) held in regsx, the partial derivatives of p2 − p0·u·E
                        // are −u·E for p0, −p0·u²·E for p1 (built from L[1]), 1 for p2, and
                        // −p0·E·(1 + p1·u) for the shift p3.
                        L[1] = -Apower * regsx;
                        L[2] = fParamaters[0] * Apower * L[1];
                        L[3] = 1;
                        L[4] = -fParamaters[0] * regsx * (1 + fParamaters[1] * Apower);

                        reg = TempPoint.ThisData.H - (fParamaters[2] - fParamaters[0] * Apower * regsx);

                        for (Unknown = 1; Unknown < 5; Unknown++)
                        {
                            m_fNormalA[Unknown, 5] = m_fNormalA[Unknown, 5] + L[Unknown] * reg;

                            for (Obs = 1; Obs < 5; Obs++)
                            {
                                m_fNormalA[Unknown, Obs] = m_fNormalA[Unknown, Obs] + L[Unknown] * L[Obs];
                            }
                        }
                    }
                    catch (Exception)
                    {
                        return;
                    }

                    TempPoint = TempPoint.Next;
                }


                // Diagonal damping differs per parameter here: 0.001, 0.01, 0.0001 and 0.000001
                // for p0, p1, Y0 and X0.
                m_fNormalA[1, 1] = m_fNormalA[1, 1] + 0.001;
                m_fNormalA[2, 2] = m_fNormalA[2, 2] + 0.01;
                m_fNormalA[3, 3] = m_fNormalA[3, 3] + 0.0001;
                m_fNormalA[4, 4] = m_fNormalA[4, 4] + 0.000001;

                // A true result abandons the fit. Otherwise rows 1 to 4 of column 5 are the
                // corrections applied next.
                if (JFC(m_fNormalA, 4))
                    return;

                fParamaters[0] = fParamaters[0] + m_fNormalA[1, 5];
                fParamaters[1] = fParamaters[1] + m_fNormalA[2, 5];
                fParamaters[2] = fParamaters[2] + m_fNormalA[3, 5];
                fParamaters[3] = fParamaters[3] + m_fNormalA[4, 5];


                // The fit stops when every correction of this pass is smaller than its tolerance.
                if ((Math.Abs(m_fNormalA[1, 5]) < 0.0001) &&
                    (Math.Abs(m_fNormalA[2, 5]) < 0.001) &&
                    (Math.Abs(m_fNormalA[3, 5]) < 0.001) &&
                    (Math.Abs(m_fNormalA[4, 5]) < 0.0001))
                {
                    break;
                }
            }

            if (Col > 1500)
                return;

            // Columns 1 and 2 take p0 and p1, and RegressY0 and RegressX0 take the refined p2 and
            // p3, before the statistics are checked.
            m_fFunctionsParamaters[FunctionsN, 1] = fParamaters[0];
            m_fFunctionsParamaters[FunctionsN, 2] = fParamaters[1];

            RegressY0[FunctionsN] = fParamaters[2];
            RegressX0[FunctionsN] = fParamaters[3];
            CalculatMeanY(FunctionsN);


            // In this method xsum collects the residual sum of squares and ysum the deviation sum,
            // while min holds u·e^(p1·u) for each point.
            xsum = 0;
            ysum = 0;
            TempPoint = m_pRegressStartPoint;
            while (TempPoint != m_pRegressEndPoint.Next)
            {
                Apower = TempPoint.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                reg = RegressY0[FunctionsN] - TempPoint.ThisData.H;

                min = Apower * Math.Exp(fParamaters[1] * Apower);

                regsx = reg - (fParamaters[0] * min);

                xsum += regsx * regsx;
                ysum += (reg - m_fMeanY[FunctionsN]) * (reg - m_fMeanY[FunctionsN]);

                TempPoint = TempPoint.Next;
            }

            // n − 4 degrees of freedom for four parameters, with 99.99 when exactly four points
            // were used.
            if ((m_iRegressPointsNo - 4) > 0)
            {
                regsx = Math.Sqrt(xsum / (m_iRegressPointsNo - 4));
                m_fFunctionsParamaters[FunctionsN, 6] = regsx;
                m_fFunctionsParamaters[FunctionsN, 7] = regsx * Math.Sqrt(Math.Abs(m_fNormalA[1, 1]));
                m_fFunctionsParamaters[FunctionsN, 8] = regsx * Math.Sqrt(Math.Abs(m_fNormalA[2, 2]));
            }
            else
            {
                m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
            }


            //--calculate the correlation coefficient and correlation un-esteemed final test
            if (xsum < 0.00001)
                m_fFunctionsParamaters[FunctionsN, 12] = 1;		//相关系数=1
            else
                if (ysum < 0.00001)
                    m_fFunctionsParamaters[FunctionsN, 12] = 0;	//相关系数=0
                else
                {
                    regsx = 1 - xsum / ysum;
                    if (regsx > 0)
                        m_fFunctionsParamaters[FunctionsN, 12] = Math.Sqrt(1 - xsum / ysum);
                    else
                        m_fFunctionsParamaters[FunctionsN, 12] = 0;
                }

            // Below 0.618 the fit is rejected with column 0 left at 0.
            if (m_fFunctionsParamaters[FunctionsN, 12] < 0.618)
            {
                return;
            }


            m_fFunctionsParamaters[FunctionsN, 0] = 100;
            regsx = m_fFunctionsParamaters[FunctionsN, 12] * m_fFunctionsParamaters[FunctionsN, 12];

            // Example: r = 0.95 with n = 6 gives r² = 0.9025 and column 13 = 0.9025·2/0.0975 ≈
            // 18.5.
            if (Math.Abs(1 - regsx) > 0.00001)
                m_fFunctionsParamaters[FunctionsN, 13] = regsx * (m_iRegressPointsNo - 4) / (1 - regsx);
            else
                m_fFunctionsParamaters[FunctionsN, 13] = 0;

        }       //'过程函数 结束
    }
}
