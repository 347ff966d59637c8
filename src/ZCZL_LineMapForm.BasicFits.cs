/*
 * Fits settlement curves to the linked points from m_pRegressStartPoint to m_pRegressEndPoint, one
 * model per function index: a straight line, a power law, a hyperbola, an exponential and an
 * exp(A1/T) curve. RegressFunctions sends an index to its fitter. Each fitter takes time as
 * Days*m_fRegDays plus an offset from RegressX0 and settlement as RegressY0 minus H. It seeds its
 * parameters with a closed-form linear fit on a transformed scale, then refines them by repeated
 * Gauss-Newton steps whose normal equations are built in the shared m_fNormalA and solved by JFC.
 * Results land in row FunctionsN of m_fFunctionsParamaters: slot 0 is a 0/100 pass flag, slots 1
 * to 3 hold coefficients, 6 to 9 error estimates, 12 a correlation index and 13 a significance
 * ratio. Some fitters write fitted offsets back into RegressX0 and RegressY0, so a later call for
 * the same index starts from them.
 */
using System;
using System.Windows.Forms;

namespace Settlement10x
{
    public partial class ZCZL_LineMapForm : Form
    {
        //用于进行函数的回归分析计算
        private void RegressFunctions(int i)
        {
            // The index is passed on unchanged as FunctionsN, so it also picks the row of
            // m_fFunctionsParamaters and the entries of RegressX0, RegressY0 and m_fMeanY that the
            // fitter reads and writes. A value with no case, such as 15 to 18 or a negative
            // number, does nothing and leaves that row untouched.
            switch (i)
            {
                case 0:
                    {
                        RegressFunctions0(i);
                        break;
                    }
                case 1:
                    {
                        RegressFunctions1(i);
                        break;
                    }
                case 2:
                    {
                        RegressFunctions2(i);
                        break;
                    }
                case 3:
                    {
                        RegressFunctions3(i);
                        break;
                    }
                case 4:
                    {
                        RegressFunctions4(i);
                        break;
                    }
                case 5:
                    {
                        RegressFunctions5(i);
                        break;
                    }
                case 6:
                    {
                        RegressFunctions6(i);
                        break;
                    }
                case 7:
                    {
                        RegressFunctions7(i);
                        break;
                    }
                case 8:
                    {
                        RegressFunctions8(i);
                        break;
                    }
                case 9:
                    {
                        RegressFunctions9(i);
                        break;
                    }
                case 10:
                    {
                        RegressFunctions10(i);
                        break;
                    }
                case 11:
                    {
                        RegressFunctions11(i);
                        break;
                    }
                case 12:
                    {
                        RegressFunctions12(i);
                        break;
                    }
                case 13:
                    {
                        RegressFunctions13(i);
                        break;
                    }
                case 14:
                    {
                        RegressFunctions14(i);
                        break;
                    }
                case 19:
                    {
                        RegressFunctions19(i);
                        break;
                    }
            }
        }
        //［一］.直线线形Y=A0+A1*T
        //======== 用于进行直线回归分析相关参数的计算
        private void RegressFunctions0(int FunctionsN)
        {
            // Straight-line fit of settlement Y against time X. A[0] holds the slope and A[1] the
            // intercept, matching the residual Y - (A[0]*X + A[1]) used below. V starts at index 1
            // so that V[1] and V[2] line up with rows 1 and 2 of m_fNormalA.
            int i, j, k;
            double X, Y, a;
            double[] A = new double[2];
            double[] V = new double[3];

            // The pass flag is cleared first, so every early return below reports failure (0) for
            // this index, while the coefficient slots keep whatever they held before.
            m_fFunctionsParamaters[FunctionsN, 0] = 0;
            // With exactly two points the fit still runs, but no degrees of freedom remain, so the
            // error slots get 99.99 further down.
            if (m_iRegressPointsNo < 2) return;  // 数据点太少,不进行回归分析

            //计算回归系数 A0,A1的初始估计值
            double PSumX = 0;
            double PSumY = 0;
            double PSumX2 = 0;
            double PSumXY = 0;
            double dblDetA;
            // The walk includes the end node: it stops only after stepping past
            // m_pRegressEndPoint, so that node must be reachable from the start node through Next.
            TSettlementPointData pTempData = m_pRegressStartPoint;
            while (pTempData != m_pRegressEndPoint.Next)
            {
                // Time is scaled by m_fRegDays and shifted by RegressX0. Settlement is RegressY0
                // minus the measured H, so RegressY0 = 100 and H = 97.5 give Y = 2.5.
                X = pTempData.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                Y = RegressY0[FunctionsN] - pTempData.ThisData.H;
                PSumX = PSumX + X;
                PSumY = PSumY + Y;
                PSumX2 = PSumX2 + X * X;
                PSumXY = PSumXY + X * Y;
                pTempData = pTempData.Next;
            }
            // Determinant of the 2x2 least-squares system, n*sum(x^2) - sum(x)^2. Here n is
            // m_iRegressPointsNo, not a count of visited nodes, so that field must match the span.
            // The determinant is zero when all X are equal, for example when every point has the
            // same day, and the fit is then abandoned.
            dblDetA = (double)m_iRegressPointsNo * PSumX2 - PSumX * PSumX;
            if (Math.Abs(dblDetA) < 0.000001)
            {
                return;
            }
            // The closed-form intercept goes into X and the slope into Y, reusing the loop
            // variables. Example: the points (1,2), (2,4), (3,6) give n=3, sum x=6, sum y=12, sum
            // x^2=14, sum xy=28 and det=6. That yields intercept (14*12-6*28)/6 = 0 and slope
            // (3*28-6*12)/6 = 2.
            X = (PSumX2 * PSumY - PSumX * PSumXY) / dblDetA;
            Y = ((double)m_iRegressPointsNo * PSumXY - PSumX * PSumY) / dblDetA;
            A[0] = Y;
            A[1] = X;
            //调用Guass整钱消去法几次,整体消去法原理 
            for (i = 0; i < 4; i++) //迭代次数，也可通过指标的偏差判定
            {
                //Step 1.清0
                for (j = 0; j < 5; j++)
                {
                    // Each pass rebuilds the normal equations from zero, because m_fNormalA is
                    // shared with the other fitters and still holds JFC's output from the previous
                    // pass.
                    for (k = 0; k < 5; k++) m_fNormalA[j, k] = 0;
                }

                //Step 2.逐点进行数据累加 
                pTempData = m_pRegressStartPoint;
                while (pTempData != m_pRegressEndPoint.Next)
                {
                    X = pTempData.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                    Y = RegressY0[FunctionsN] - pTempData.ThisData.H;
                    V[1] = X;
                    V[2] = 1;
                    // Rows 1-2 of m_fNormalA accumulate the products V[j]*V[k]. Column 3
                    // accumulates V[j] times the residual a, so solving gives the corrections to
                    // A[0] and A[1].
                    a = Y - (A[0] * X + A[1]);
                    for (j = 1; j < 3; j++)
                    {
                        m_fNormalA[j, 3] = m_fNormalA[j, 3] + V[j] * a;
                        for (k = 1; k < 3; k++)
                        {
                            m_fNormalA[j, k] = m_fNormalA[j, k] + V[j] * V[k];
                        }
                    }
                    pTempData = pTempData.Next;
                }
                //Step 3.调用行列式求解,系数矩阵 可逆
                if (JFC(m_fNormalA, 2)) return;
                // A true result from JFC ends the fit as a failure. Otherwise column 3 holds the
                // corrections, which are added as a step. The loop breaks once both corrections
                // fall below 0.00001. After four passes without that, it still goes on to the
                // statistics with the last values.
                A[0] = A[0] + m_fNormalA[1, 3];
                A[1] = A[1] + m_fNormalA[2, 3];
                //判定计算精度
                if (Math.Abs(m_fNormalA[1, 3]) < 0.00001 && Math.Abs(m_fNormalA[2, 3]) < 0.00001)
                {
                    break; // 结束循环
                }
            }
            // The coefficients are stored only after the loop, so a JFC failure leaves the slot
            // values of any earlier fit in place. Slot 1 receives the slope A[0] and slot 2 the
            // intercept A[1].
            m_fFunctionsParamaters[FunctionsN, 1] = A[0];
            m_fFunctionsParamaters[FunctionsN, 2] = A[1];
            //--------------------------进行回归参数的显著性检验

            CalculatMeanY(FunctionsN);  //计算Y的均值
            //计算均2差和回归平方和

            double PS = 0, PU = 0;
            // PS sums the squared residuals of the fitted line. PU sums the squared deviations of
            // Y about m_fMeanY[FunctionsN], which is read right after the CalculatMeanY call for
            // this index.
            pTempData = m_pRegressStartPoint;
            while (pTempData != m_pRegressEndPoint.Next)
            {
                X = pTempData.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                Y = RegressY0[FunctionsN] - pTempData.ThisData.H;
                a = Y - (A[0] * X + A[1]);
                PS = PS + a * a;
                PU = PU + (Y - m_fMeanY[FunctionsN]) * (Y - m_fMeanY[FunctionsN]);
                pTempData = pTempData.Next;
            }

            if (m_iRegressPointsNo - 2 > 0)
            {
                // This is the residual standard error with n-2 degrees of freedom: PS = 0.8 over 6
                // points gives sqrt(0.8/4) = 0.447. Slots 7 and 8 scale it by the square roots of
                // m_fNormalA[1,1] and [2,2] as the last JFC call left them, so nothing may write
                // to m_fNormalA between the loop and here.
                a = Math.Sqrt(PS / (m_iRegressPointsNo - 2));
                m_fFunctionsParamaters[FunctionsN, 6] = a;
                m_fFunctionsParamaters[FunctionsN, 7] =
                a * Math.Sqrt(Math.Abs(m_fNormalA[1, 1]));
                m_fFunctionsParamaters[FunctionsN, 8] =
                a * Math.Sqrt(Math.Abs(m_fNormalA[2, 2]));
            }
            else
            {
                // The value 99.99 marks the error estimates as unavailable when n-2 is not
                // positive.
                m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
            }

            // Slot 12 is the correlation index sqrt(1 - PS/PU). A near-zero residual scores 1 even
            // if PU is also near zero. Otherwise flat data with PU near zero scores 0, and a fit
            // worse than the mean (PS > PU) is clamped to 0 rather than taking the root of a
            // negative number. Example: PS=2 and PU=10 give sqrt(0.8) = 0.894.
            if (PS < 0.00001)
            {
                m_fFunctionsParamaters[FunctionsN, 12] = 1;
            }
            else if (PU < 0.00001)
            {
                m_fFunctionsParamaters[FunctionsN, 12] = 0;
            }
            else
            {
                a = 1 - (PS / PU);
                if (a > 0.0)
                {
                    m_fFunctionsParamaters[FunctionsN, 12] = Math.Sqrt(1 - (PS / PU));
                }
                else m_fFunctionsParamaters[FunctionsN, 12] = 0;
            }
            // A fit with an index under 0.618 returns with slot 0 still 0, but its coefficient,
            // error and correlation slots stay written and slot 13 keeps its old value.
            if (m_fFunctionsParamaters[FunctionsN, 12] < 0.618) return; //相关系数不满足显存要求

            m_fFunctionsParamaters[FunctionsN, 0] = 100;    //如果公式通过了相关性检验,则将此变量赋为100
            //进行方程显著性检验
            PS = m_fFunctionsParamaters[FunctionsN, 12] * m_fFunctionsParamaters[FunctionsN, 12];
            // Slot 13 is R^2*(n-2)/(1-R^2), with R^2 being slot 12 squared, held in PS. Example: R
            // = 0.894 over 6 points gives 0.8*4/0.2 = 16. When R^2 is within 0.00001 of 1 the
            // ratio would blow up, so 0 is stored.
            if (Math.Abs(1 - PS) > 0.00001)
                m_fFunctionsParamaters[FunctionsN, 13] = PS * (m_iRegressPointsNo - 2) / (1 - PS);
            else m_fFunctionsParamaters[FunctionsN, 13] = 0;
        }


        //［二］.幂函数Y=A0*T^A1
        //======== 用于进行对数回归分析相关参数的计算
        private void RegressFunctions1(int FunctionsN)
        {
            // Power-law fit with modelled H = Para[2] - Para[0]*(T + Para[3])^Para[1]. Besides the
            // two coefficients it refines the settlement origin (Para[2], from RegressY0) and the
            // time offset (Para[3], from RegressX0). V[1..4] are the partial derivatives of that
            // modelled H with respect to Para[0..3].
            int i, j, k;
            double X, Y, Z, dblDetA, PS, PU, a;
            double[] Para = new double[4];
            double[] V = new double[5];
            m_fFunctionsParamaters[FunctionsN, 0] = 0;
            // Four parameters are fitted, so at least four points are needed. With exactly four,
            // the error slots get 99.99.
            if (m_iRegressPointsNo < 4) return;  // 数据点太少,不进行回归分析

            //计算回归系数 A0,A1的初始估计值
            double PSumX = 0, PSumY = 0, PSumX2 = 0, PSumXY = 0;
            TSettlementPointData pTempData = m_pPointData.Next;
            pTempData = m_pRegressStartPoint;
            while (pTempData != m_pRegressEndPoint.Next)
            {
                // The seed works on the log-log scale. ln(Y) = ln(A0) + A1*ln(T+X0) is a straight
                // line, so the closed-form fit gives ln(A0) as intercept and A1 as slope. Both
                // logs need T + RegressX0 > 0 and RegressY0 > H at every point.
                X = Math.Log(pTempData.ThisData.Days * m_fRegDays + RegressX0[FunctionsN]);
                Y = Math.Log(RegressY0[FunctionsN] - pTempData.ThisData.H);
                PSumX = PSumX + X;
                PSumY = PSumY + Y;
                PSumX2 = PSumX2 + X * X;
                PSumXY = PSumXY + X * Y;
                pTempData = pTempData.Next;
            }
            dblDetA = (double)m_iRegressPointsNo * PSumX2 - PSumX * PSumX;
            if (Math.Abs(dblDetA) < 0.000001)
            {
                return;
            }
            X = (PSumX2 * PSumY - PSumX * PSumXY) / dblDetA;
            Y = ((double)m_iRegressPointsNo * PSumXY - PSumX * PSumY) / dblDetA;
            // The intercept is exponentiated back, so an intercept of 0.693 gives Para[0] = 2.0.
            // The current RegressY0 and RegressX0 seed Para[2] and Para[3].
            Para[0] = Math.Exp(X);
            Para[1] = Y;
            Para[2] = RegressY0[FunctionsN];
            Para[3] = RegressX0[FunctionsN];

            //调用Guass整钱消去法几次,整体消去法原理 
            for (i = 0; i < 1500 + 1; i++) //迭代次数，也可通过指标的偏差判定
            {
                //Step 1.清0
                for (j = 0; j < 7; j++)
                {
                    // Rows and columns 1 to 4 hold the normal matrix and column 5 the right-hand
                    // side. The 7x7 clear covers both.
                    for (k = 0; k < 7; k++) m_fNormalA[j, k] = 0;
                }

                //Step 2.逐点进行数据累加 
                pTempData = m_pRegressStartPoint;
                while (pTempData != m_pRegressEndPoint.Next)
                {
                    X = pTempData.ThisData.Days * m_fRegDays + Para[3];
                    // x = T + Para[3] must stay positive for Pow and Log, and an exponent beyond
                    // 100 in magnitude is refused. Either case abandons the fit with slot 0 at 0
                    // and RegressY0 and RegressX0 unchanged, since they are written back only
                    // after convergence.
                    if (X < 0.000001) return;
                    if (Math.Abs(Para[1]) > 100) return;  //  防止溢出
                    try
                    {
                        Z = Math.Pow(X, Para[1]);
                        Y = Math.Log(X);
                        V[1] = -Z;
                        V[2] = -Para[0] * Z * Y;
                        V[3] = 1;
                        V[4] = -Para[0] * Para[1] * Math.Pow(X, Para[1] - 1);
                        // X is reused for the residual, the measured H minus the modelled H. The
                        // normal equations then give one Gauss-Newton step for all four parameters
                        // at once.
                        X = pTempData.ThisData.H - (Para[2] - Para[0] * Z);
                        //计算正规矩阵的系数
                        for (j = 1; j < 5; j++)
                        {
                            m_fNormalA[j, 5] = m_fNormalA[j, 5] + V[j] * X;
                            for (k = 1; k < 5; k++)
                            {
                                m_fNormalA[j, k] = m_fNormalA[j, k] + V[j] * V[k];
                            }
                        }
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    pTempData = pTempData.Next;
                }
                //Step 3.调用行列式求解,系数矩阵 可逆
                m_fNormalA[1, 1] = m_fNormalA[1, 1] + 0.000001;
                m_fNormalA[2, 2] = m_fNormalA[2, 2] + 0.00001;
                m_fNormalA[3, 3] = m_fNormalA[3, 3] + 0.001;
                m_fNormalA[4, 4] = m_fNormalA[4, 4] + 0.01;
                if (JFC(m_fNormalA, 4)) return;

                // The solution in column 5 is applied as a step. The loop breaks only when every
                // step is under its own absolute bound: 5 for Para[0], 0.001 for the exponent and
                // 1 for each offset.
                Para[0] = Para[0] + m_fNormalA[1, 5];
                Para[1] = Para[1] + m_fNormalA[2, 5];
                Para[2] = Para[2] + m_fNormalA[3, 5];
                Para[3] = Para[3] + m_fNormalA[4, 5];
                //判定计算精度
                if (Math.Abs(m_fNormalA[1, 5]) < 5 &&
                    Math.Abs(m_fNormalA[2, 5]) < 0.001 &&
                    Math.Abs(m_fNormalA[3, 5]) < 1 &&
                    Math.Abs(m_fNormalA[4, 5]) < 1)
                {
                    break; // 结束循环
                }
            }
            // Passes run for i = 0 through 1500. If none breaks, i ends at 1501 and the fit is
            // dropped. A break on the last pass leaves i = 1500 and is accepted.
            if (i > 1500) return;
            m_fFunctionsParamaters[FunctionsN, 1] = Para[0];
            m_fFunctionsParamaters[FunctionsN, 2] = Para[1];
            // The fitted offsets overwrite RegressY0 and RegressX0 for this index before the
            // statistics. The residuals below, and any later call for the same index, therefore
            // use the refined origin and time shift.
            RegressY0[FunctionsN] = Para[2];
            RegressX0[FunctionsN] = Para[3];
            //--------------------------进行回归参数的显著性检验

            CalculatMeanY(FunctionsN);  //计算Y的均值
            //计算均2差和回归平方和
            PS = 0;
            PU = 0;
            pTempData = m_pRegressStartPoint;
            while (pTempData != m_pRegressEndPoint.Next)
            {
                X = pTempData.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                Y = RegressY0[FunctionsN] - pTempData.ThisData.H;
                // The residual is taken on the settlement scale, Y against Para[0]*x^Para[1]. It
                // is the H residual with its sign flipped, so PS measures the same fit.
                Z = Math.Pow(X, Para[1]);
                a = Y - Para[0] * Z;
                PS = PS + a * a;
                PU = PU + (Y - m_fMeanY[FunctionsN]) * (Y - m_fMeanY[FunctionsN]);
                pTempData = pTempData.Next;
            }

            if (m_iRegressPointsNo - 4 > 0)
            {
                // Four fitted parameters leave n-4 degrees of freedom. Slots 7 and 8 read the
                // diagonal cells that the final JFC call left for Para[0] and Para[1].
                a = Math.Sqrt(PS / (m_iRegressPointsNo - 4));
                m_fFunctionsParamaters[FunctionsN, 6] = a;
                m_fFunctionsParamaters[FunctionsN, 7] =
                a * Math.Sqrt(Math.Abs(m_fNormalA[1, 1]));
                m_fFunctionsParamaters[FunctionsN, 8] =
                a * Math.Sqrt(Math.Abs(m_fNormalA[2, 2]));
            }
            else
            {
                m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
            }

            if (PS < 0.00001)
            {
                m_fFunctionsParamaters[FunctionsN, 12] = 1;
            }
            else if (PU < 0.00001)
            {
                m_fFunctionsParamaters[FunctionsN, 12] = 0;
            }
            else
            {
                a = 1 - PS / PU;
                if (a > 0.0)
                {
                    m_fFunctionsParamaters[FunctionsN, 12] = Math.Sqrt(1 - PS / PU);
                }
                else m_fFunctionsParamaters[FunctionsN, 12] = 0;
            }
            // A fit that misses the 0.618 cut keeps slot 0 at 0 but has already written back
            // RegressY0 and RegressX0.
            if (m_fFunctionsParamaters[FunctionsN, 12] < 0.618) return; //相关系数不满足显存要求
            m_fFunctionsParamaters[FunctionsN, 0] = 100;    //如果公式通过了相关性检验,则将此变量赋为100
            //进行方程显著性检验
            PS = m_fFunctionsParamaters[FunctionsN, 12] * m_fFunctionsParamaters[FunctionsN, 12];
            // The significance ratio uses n-4 here: R^2 = 0.81 over 10 points gives 0.81*6/0.19 =
            // 25.6.
            if (Math.Abs(1 - PS) > 0.00001)
                m_fFunctionsParamaters[FunctionsN, 13] = PS * (m_iRegressPointsNo - 4) / (1 - PS);
            else m_fFunctionsParamaters[FunctionsN, 13] = 0;
        }

        //［三］.双曲线函数Y=A0/(1+A1*X^A2)
        //======== 用于进行双曲线函数回归分析相关参数的计算 
        private void RegressFunctions2(int FunctionsN)
        {
            // Hyperbolic fit of settlement Y = RegressY0 - H as Para[0]/(1 + Para[1]*x^Para[2])
            // with x = T + Para[3]. Unlike the power and exponential fits, RegressY0 is held fixed
            // here and only the time offset is refined along with the three coefficients.
            int i, j, k;
            double X, Y = 0, Z, a, b, dblDetA, PS = 0, PU = 0;
            double[] Para = new double[4];
            double[] V = new double[5];

            m_fFunctionsParamaters[FunctionsN, 0] = 0;
            if (m_iRegressPointsNo < 4) return;  // 数据点太少,不进行回归分析

            //计算回归系数 A0,A1,A2的初始估计值,变量代换ln(1/Y0[FunctionsN]-H)=ln(a0+a1*ln(T+X0[FunctionsN]))
            //a0的初估值等于 8*Y0[FunctionsN]，X0[FunctionsN]=10 
            RegressX0[FunctionsN] = 10;
            // The seed and all iterations sit inside one try block. Any exception abandons the fit
            // with slot 0 at 0.
            try
            {
                // The asymptote is seeded at eight times RegressY0. Rearranging the model gives
                // ln(Para[0]/Y - 1) = ln(Para[1]) + Para[2]*ln(x), a line in ln(x). Example:
                // RegressY0 = 10 gives Para[0] = 80, and a point with Y = 4 contributes ln(80/4 -
                // 1) = ln 19 = 2.94. The log needs Y between 0 and Para[0].
                Para[0] = RegressY0[FunctionsN] * 8;
                double PSumX = 0, PSumY = 0, PSumX2 = 0, PSumXY = 0;
                TSettlementPointData pTempData = m_pRegressStartPoint;
                while (pTempData != m_pRegressEndPoint.Next)
                {
                    X = Math.Log(pTempData.ThisData.Days * m_fRegDays + RegressX0[FunctionsN]);
                    Y = Math.Log(Para[0] / (RegressY0[FunctionsN] - pTempData.ThisData.H) - 1);
                    PSumX = PSumX + X;
                    PSumY = PSumY + Y;
                    PSumX2 = PSumX2 + X * X;
                    PSumXY = PSumXY + X * Y;
                    pTempData = pTempData.Next;
                }
                dblDetA = (double)m_iRegressPointsNo * PSumX2 - PSumX * PSumX;
                if (Math.Abs(dblDetA) < 0.000001)
                {
                    return;
                }
                X = (PSumX2 * PSumY - PSumX * PSumXY) / dblDetA;
                Y = ((double)m_iRegressPointsNo * PSumXY - PSumX * PSumY) / dblDetA;
                // The exponentiated intercept seeds Para[1] and the slope seeds the exponent
                // Para[2]. Para[3] starts at the offset 10.
                Para[1] = Math.Exp(X);
                Para[2] = Y;
                Para[3] = RegressX0[FunctionsN];
                //调用Guass整钱消去法几次,整体消去法原理 
                for (i = 0; i < 1500 + 1; i++) //迭代次数，也可通过指标的偏差判定
                {

                    //Step 1.清0
                    for (j = 0; j < 7; j++)
                    {
                        for (k = 0; k < 7; k++) m_fNormalA[j, k] = 0;
                    }

                    //Step 2.逐点进行数据累加 
                    pTempData = m_pRegressStartPoint;
                    while (pTempData != m_pRegressEndPoint.Next)
                    {
                        X = pTempData.ThisData.Days * m_fRegDays + Para[3]; //X=T+X0[FunctionsN]
                        Y = RegressY0[FunctionsN] - pTempData.ThisData.H;
                        // A non-positive x makes Pow and Log invalid, and an exponent beyond 100
                        // in magnitude is refused. Both cases end the fit.
                        if (X < 0.000001) return;  //ln(T+X0[FunctionsN])

                        if (Math.Abs(Para[2]) > 100) return;  //  防止溢出

                        // With a = 1 + Para[1]*x^Para[2], V[1..4] are the partial derivatives of
                        // Para[0]/a with respect to Para[0], Para[1], Para[2] and x. The chain
                        // rule gives every term after the first its 1/a^2 factor.
                        Z = Math.Pow(X, Para[2]);   //(T+X0[FunctionsN])^A2
                        b = Math.Log(X);            //ln(T+X0[FunctionsN])
                        a = 1 + Para[1] * Z;
                        V[1] = 1 / a;
                        V[2] = -Para[0] * Z / (a * a);
                        V[3] = -Para[0] * Para[1] * Z * b / (a * a);
                        V[4] = -Para[0] * Para[1] * Para[2] *
                            Math.Pow(X, Para[2] - 1) / (a * a);
                        // The residual is Y minus the modelled settlement, matching the sign of
                        // the derivatives above.
                        X = Y - Para[0] / (1 + Para[1] * Z);
                        //计算正规矩阵的系数
                        for (j = 1; j < 5; j++)
                        {
                            m_fNormalA[j, 5] = m_fNormalA[j, 5] + V[j] * X;
                            for (k = 1; k < 5; k++)
                            {
                                m_fNormalA[j, k] = m_fNormalA[j, k] + V[j] * V[k];
                            }
                        }
                        pTempData = pTempData.Next;
                    }
                    //Step 3.调用行列式求解,系数矩阵 可逆
                    m_fNormalA[1, 1] = m_fNormalA[1, 1] + 0.0001;
                    m_fNormalA[2, 2] = m_fNormalA[2, 2] + 0.001;
                    m_fNormalA[3, 3] = m_fNormalA[3, 3] + 0.001;
                    m_fNormalA[4, 4] = m_fNormalA[4, 4] + 0.01;
                    if (JFC(m_fNormalA, 4)) return;

                    // Convergence needs steps under 2 for the asymptote, 0.01 for Para[1] and
                    // Para[2], and 1 for the offset.
                    Para[0] = Para[0] + m_fNormalA[1, 5];
                    Para[1] = Para[1] + m_fNormalA[2, 5];
                    Para[2] = Para[2] + m_fNormalA[3, 5];
                    Para[3] = Para[3] + m_fNormalA[4, 5];
                    //判定计算精度
                    if (Math.Abs(m_fNormalA[1, 5]) < 2 &&
                         Math.Abs(m_fNormalA[2, 5]) < 0.01 &&
                         Math.Abs(m_fNormalA[3, 5]) < 0.01 &&
                         Math.Abs(m_fNormalA[4, 5]) < 1)
                    {
                        break; // 结束循环
                    }
                }
            }
            catch (Exception)
            {
                return;
            }

            // Same 1501-pass limit. Para[0..2] go to slots 1 to 3 and only the offset is written
            // back, while RegressY0 keeps the value used in the seed.
            if (i > 1500) return;
            m_fFunctionsParamaters[FunctionsN, 1] = Para[0];
            m_fFunctionsParamaters[FunctionsN, 2] = Para[1];
            m_fFunctionsParamaters[FunctionsN, 3] = Para[2];
            RegressX0[FunctionsN] = Para[3];

            //--------------------------进行回归参数的显著性检验

            CalculatMeanY(FunctionsN);  //计算Y的均值
            //计算均2差和回归平方和
            PS = 0;
            PU = 0;
            TSettlementPointData pTempData2 = m_pRegressStartPoint;
            while (pTempData2 != m_pRegressEndPoint.Next)
            {
                X = pTempData2.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                Y = RegressY0[FunctionsN] - pTempData2.ThisData.H;
                Z = Math.Pow(X, Para[2]);
                a = Y - Para[0] / (1 + Para[1] * Z);
                PS = PS + a * a;
                PU = PU + (Y - m_fMeanY[FunctionsN]) * (Y - m_fMeanY[FunctionsN]);
                pTempData2 = pTempData2.Next;
            }

            if (m_iRegressPointsNo - 4 > 0)
            {
                // This fit has n-4 degrees of freedom. It also fills slot 9 from the third
                // diagonal cell, for the exponent Para[2].
                a = Math.Sqrt(PS / (m_iRegressPointsNo - 4));
                m_fFunctionsParamaters[FunctionsN, 6] = a;
                m_fFunctionsParamaters[FunctionsN, 7]
                    = a * Math.Sqrt(Math.Abs(m_fNormalA[1, 1]));
                m_fFunctionsParamaters[FunctionsN, 8] =
                a * Math.Sqrt(Math.Abs(m_fNormalA[2, 2]));
                m_fFunctionsParamaters[FunctionsN, 9] =
                a * Math.Sqrt(Math.Abs(m_fNormalA[3, 3]));
            }
            else
            {
                m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 9] = 99.99;
            }

            if (PS < 0.00001)
            {
                m_fFunctionsParamaters[FunctionsN, 12] = 1;
            }
            else if (PU < 0.00001)
            {
                m_fFunctionsParamaters[FunctionsN, 12] = 0;
            }
            else
            {
                a = 1 - PS / PU;
                if (a > 0.0)
                {
                    m_fFunctionsParamaters[FunctionsN, 12] = Math.Sqrt(1 - PS / PU);
                }
                else m_fFunctionsParamaters[FunctionsN, 12] = 0;
            }
            if (m_fFunctionsParamaters[FunctionsN, 12] < 0.618) return; //相关系数不满足显存要求
            m_fFunctionsParamaters[FunctionsN, 0] = 100;    //如果公式通过了相关性检验,则将此变量赋为100
            //进行方程显著性检验
            PS = m_fFunctionsParamaters[FunctionsN, 12] * m_fFunctionsParamaters[FunctionsN, 12];
            if (Math.Abs(1 - PS) > 0.00001)
                m_fFunctionsParamaters[FunctionsN, 13] =
                    PS * (m_iRegressPointsNo - 4) / (1 - PS);
            else m_fFunctionsParamaters[FunctionsN, 13] = 0;
        }


        //［四］.指数函数Y=A0*EXP(A1*T)
        //======== 用于进行指数回归分析相关参数的计算
        private void RegressFunctions3(int FunctionsN)
        {
            // Exponential fit with modelled H = Para[2] - Para[0]*exp(Para[1]*T). Time carries no
            // fitted offset, so only three parameters are refined, giving a 3x3 system with its
            // right-hand side in column 4.
            int i, j, k;
            double X, Y, Z, dblDetA, PS, PU, a;
            double[] Para = new double[4];
            double[] V = new double[5];

            m_fFunctionsParamaters[FunctionsN, 0] = 0;
            // Three parameters need at least three points. With exactly three, the error slots get
            // 99.99.
            if (m_iRegressPointsNo < 3) return;

            //------计算回归系数 A0,A1的初始估计值
            RegressX0[FunctionsN] = 0;
            double PSumX = 0, PSumY = 0, PSumX2 = 0, PSumXY = 0;
            TSettlementPointData pTempData = m_pRegressStartPoint;
            while (pTempData != m_pRegressEndPoint.Next)
            {
                X = pTempData.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                // The seed uses ln(Y) = ln(Para[0]) + Para[1]*T, which is linear in T itself. X
                // stays the scaled time and only Y is logged, so RegressY0 must exceed H at each
                // point.
                Y = Math.Log(RegressY0[FunctionsN] - pTempData.ThisData.H);
                PSumX = PSumX + X;
                PSumY = PSumY + Y;
                PSumX2 = PSumX2 + X * X;
                PSumXY = PSumXY + X * Y;
                pTempData = pTempData.Next;
            }
            dblDetA = (double)m_iRegressPointsNo * PSumX2 - PSumX * PSumX;
            if (Math.Abs(dblDetA) < 0.000001) return;
            X = (PSumX2 * PSumY - PSumX * PSumXY) / dblDetA;
            Y = ((double)m_iRegressPointsNo * PSumXY - PSumX * PSumY) / dblDetA;
            Para[0] = Math.Exp(X);
            Para[1] = Y;
            Para[2] = RegressY0[FunctionsN];

            //调用Guass整钱消去法几次,整体消去法原理 
            for (i = 0; i < 600 + 1; i++)   //迭代次数，也可通过指标的偏差判定
            {
                //Step 1.清0
                for (j = 0; j < 7; j++)
                {
                    for (k = 0; k < 7; k++) m_fNormalA[j, k] = 0;
                }

                //Step 2.逐点进行数据累加 
                pTempData = m_pRegressStartPoint;
                while (pTempData != m_pRegressEndPoint.Next)
                {
                    X = pTempData.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                    // The fit returns before Exp once the exponent's magnitude exceeds 713, so a
                    // runaway rate ends the fit.
                    if (Math.Abs(X * Para[1]) > 713)
                    { return; }   // 保证 e^ 不会溢出
                    try
                    {
                        Z = Math.Exp(X * Para[1]);
                        V[1] = -Z;
                        V[2] = -Para[0] * Z * X;
                        V[3] = 1;
                        // The residual is the measured H minus the modelled H. V[1..3] are the
                        // partial derivatives of the modelled H with respect to Para[0], Para[1]
                        // and Para[2].
                        Y = pTempData.ThisData.H - (Para[2] - Para[0] * Z);
                        //计算正规矩阵的系数
                        for (j = 1; j < 4; j++)
                        {
                            m_fNormalA[j, 4] = m_fNormalA[j, 4] + V[j] * Y;
                            for (k = 1; k < 4; k++)
                            {
                                m_fNormalA[j, k] = m_fNormalA[j, k] + V[j] * V[k];
                            }
                        }
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    pTempData = pTempData.Next;
                }
                //Step 3.调用行列式求解,系数矩阵 可逆

                m_fNormalA[1, 1] = m_fNormalA[1, 1] + 0.000001;
                m_fNormalA[2, 2] = m_fNormalA[2, 2] + 0.0001;
                m_fNormalA[3, 3] = m_fNormalA[3, 3] + 0.01;
                if (JFC(m_fNormalA, 3)) return;
                Para[0] = Para[0] + m_fNormalA[1, 4];
                Para[1] = Para[1] + m_fNormalA[2, 4];
                Para[2] = Para[2] + m_fNormalA[3, 4];
                //判定计算精度
                if (Math.Abs(m_fNormalA[1, 4]) < 0.0001 && Math.Abs(m_fNormalA[2, 4]) < 0.0001
                    && Math.Abs(m_fNormalA[3, 4]) < 0.0001)
                {
                    break; // 结束循环
                }
            }
            // At most 601 passes run, and i = 601 means no convergence. Only RegressY0 is written
            // back, since the time offset is not a fitted parameter.
            if (i > 600) return;
            m_fFunctionsParamaters[FunctionsN, 1] = Para[0];
            m_fFunctionsParamaters[FunctionsN, 2] = Para[1];
            RegressY0[FunctionsN] = Para[2];

            //--------------------------进行回归参数的显著性检验

            CalculatMeanY(FunctionsN);  //计算Y的均值
            //计算均2差和回归平方和
            PS = 0;
            PU = 0;
            pTempData = m_pRegressStartPoint;
            while (pTempData != m_pRegressEndPoint.Next)
            {
                X = pTempData.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                Y = RegressY0[FunctionsN] - pTempData.ThisData.H;
                Z = Math.Exp(X * Para[1]);
                a = Y - Para[0] * Z;
                PS = PS + a * a;
                PU = PU + (Y - m_fMeanY[FunctionsN]) * (Y - m_fMeanY[FunctionsN]);
                pTempData = pTempData.Next;
            }
            // Three fitted parameters leave n-3 degrees of freedom, used both for the residual
            // standard error and for the significance ratio below.
            if (m_iRegressPointsNo - 3 > 0)
            {
                a = Math.Sqrt(PS / (m_iRegressPointsNo - 3));
                m_fFunctionsParamaters[FunctionsN, 6] = a;
                m_fFunctionsParamaters[FunctionsN, 7] =
                a * Math.Sqrt(Math.Abs(m_fNormalA[1, 1]));
                m_fFunctionsParamaters[FunctionsN, 8] =
                a * Math.Sqrt(Math.Abs(m_fNormalA[2, 2]));
            }
            else
            {
                m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
            }

            if (PS < 0.00001)
            {
                m_fFunctionsParamaters[FunctionsN, 12] = 1;
            }
            else if (PU < 0.00001)
            {
                m_fFunctionsParamaters[FunctionsN, 12] = 0;
            }
            else
            {
                a = 1 - PS / PU;
                if (a > 0.0)
                {
                    m_fFunctionsParamaters[FunctionsN, 12] = Math.Sqrt(1 - PS / PU);
                }
                else m_fFunctionsParamaters[FunctionsN, 12] = 0;
            }
            if (m_fFunctionsParamaters[FunctionsN, 12] < 0.618) return; //相关系数不满足显存要求
            m_fFunctionsParamaters[FunctionsN, 0] = 100;    //如果公式通过了相关性检验,则将此变量赋为100
            //进行方程显著性检验
            PS = m_fFunctionsParamaters[FunctionsN, 12] * m_fFunctionsParamaters[FunctionsN, 12];
            if (Math.Abs(1 - PS) > 0.00001)
                m_fFunctionsParamaters[FunctionsN, 13] = PS * (m_iRegressPointsNo - 3) / (1 - PS);
            else m_fFunctionsParamaters[FunctionsN, 13] = 0;
        }

        //［五］.庞加莱Y=A0*EXP(A1/T)
        //======== 用于进行庞加菜函数回归分析相关参数的计算
        private void RegressFunctions4(int FunctionsN)
        {
            // Fit of H = Para[2] - Para[0]*exp(Para[1]/x) with x = T + Para[3]. Like the power
            // fit, it refines both RegressY0 and RegressX0, giving a 4x4 system with column 5 as
            // the right-hand side.
            int i, j, k;
            double X, Y, Z, dblDetA, PS, PU, a;
            double[] Para = new double[4];
            double[] V = new double[5];

            m_fFunctionsParamaters[FunctionsN, 0] = 0;
            if (m_iRegressPointsNo < 4) return;  // 数据点太少,不进行回归分析

            //计算回归系数 A0,A1的初始估计值
            double PSumX = 0, PSumY = 0, PSumX2 = 0, PSumXY = 0;
            TSettlementPointData pTempData = m_pRegressStartPoint;
            while (pTempData != m_pRegressEndPoint.Next)
            {
                // The seed uses ln(Y) = ln(Para[0]) + Para[1]/x, which is linear in 1/x, so X is
                // the reciprocal of the shifted time. A point with T + RegressX0 = 0 makes that
                // reciprocal infinite.
                X = 1 / (pTempData.ThisData.Days * m_fRegDays + RegressX0[FunctionsN]);
                Y = Math.Log(RegressY0[FunctionsN] - pTempData.ThisData.H);
                PSumX = PSumX + X;
                PSumY = PSumY + Y;
                PSumX2 = PSumX2 + X * X;
                PSumXY = PSumXY + X * Y;
                pTempData = pTempData.Next;
            }
            dblDetA = (double)m_iRegressPointsNo * PSumX2 - PSumX * PSumX;
            if (Math.Abs(dblDetA) < 0.000001) return;
            X = (PSumX2 * PSumY - PSumX * PSumXY) / dblDetA;
            Y = ((double)m_iRegressPointsNo * PSumXY - PSumX * PSumY) / dblDetA;
            Para[0] = Math.Exp(X);
            Para[1] = Y;
            Para[2] = RegressY0[FunctionsN];
            Para[3] = RegressX0[FunctionsN];

            //调用Guass整钱消去法几次,整体消去法原理 
            #region 循环计算
            for (i = 0; i < 1500 + 1; i++) //迭代次数，也可通过指标的偏差判定
            {
                //Step 1.清0
                for (j = 0; j < 7; j++)
                {
                    for (k = 0; k < 7; k++) m_fNormalA[j, k] = 0;
                }

                //Step 2.逐点进行数据累加 
                pTempData = m_pRegressStartPoint;
                while (pTempData != m_pRegressEndPoint.Next)
                {
                    X = pTempData.ThisData.Days * m_fRegDays + Para[3];
                    // An x near zero would blow up Para[1]/x, and the exponent is capped at 713 in
                    // magnitude. Both cases end the fit with nothing written back.
                    if (Math.Abs(X) < 0.00001) return;
                    if (Math.Abs(Para[1] / X) > 713) return; //防止溢出
                    try
                    {
                        Z = Math.Exp(Para[1] / X);
                        V[1] = -Z;
                        V[2] = -Para[0] * Z / X;
                        V[3] = 1;
                        // V[4] is the derivative with respect to the offset: d/dx of
                        // -Para[0]*exp(Para[1]/x) is Para[0]*Para[1]*exp(Para[1]/x)/x^2.
                        V[4] = Para[0] * Para[1] * Z / (X * X);
                        Y = pTempData.ThisData.H - (Para[2] - Para[0] * Z);
                        //计算正规矩阵的系数
                        for (j = 1; j < 5; j++)
                        {
                            m_fNormalA[j, 5] = m_fNormalA[j, 5] + V[j] * Y;
                            for (k = 1; k < 5; k++)
                            {
                                m_fNormalA[j, k] = m_fNormalA[j, k] + V[j] * V[k];
                            }
                        }
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    pTempData = pTempData.Next;
                }
                //Step 3.调用行列式求解,系数矩阵 可逆
                m_fNormalA[1, 1] = m_fNormalA[1, 1] + 0.000001;
                m_fNormalA[2, 2] = m_fNormalA[2, 2] + 0.0001;
                m_fNormalA[3, 3] = m_fNormalA[3, 3] + 0.01;
                m_fNormalA[4, 4] = m_fNormalA[4, 4] + 0.1;
                if (JFC(m_fNormalA, 4)) return;

                Para[0] = Para[0] + m_fNormalA[1, 5];
                Para[1] = Para[1] + m_fNormalA[2, 5];
                Para[2] = Para[2] + m_fNormalA[3, 5];
                Para[3] = Para[3] + m_fNormalA[4, 5];
                //判定计算精度
                if (Math.Abs(m_fNormalA[1, 5]) < 0.001 &&
                    Math.Abs(m_fNormalA[2, 5]) < 0.001 &&
                    Math.Abs(m_fNormalA[3, 5]) < 0.01 &&
                    Math.Abs(m_fNormalA[4, 5]) < 0.1)
                {
                    break; // 结束循环
                }
            }
            #endregion
            // Same 1501-pass limit. The fitted origin and offset are written back before the
            // statistics are computed.
            if (i > 1500) return;
            m_fFunctionsParamaters[FunctionsN, 1] = Para[0];
            m_fFunctionsParamaters[FunctionsN, 2] = Para[1];
            RegressY0[FunctionsN] = Para[2];
            RegressX0[FunctionsN] = Para[3];

            //--------------------------进行回归参数的显著性检验

            CalculatMeanY(FunctionsN);  //计算Y的均值
            //计算均2差和回归平方和
            PS = 0;
            PU = 0;
            pTempData = m_pRegressStartPoint;
            while (pTempData != m_pRegressEndPoint.Next)
            {
                X = pTempData.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                Y = RegressY0[FunctionsN] - pTempData.ThisData.H;
                // The residual is on the settlement scale, against Para[0]*exp(Para[1]/x), with x
                // rebuilt from the written-back RegressX0.
                Z = Math.Exp(Para[1] / X);
                a = Y - Para[0] * Z;
                PS = PS + a * a;
                PU = PU + (Y - m_fMeanY[FunctionsN]) * (Y - m_fMeanY[FunctionsN]);
                pTempData = pTempData.Next;
            }
            if (m_iRegressPointsNo - 4 > 0)
            {
                a = Math.Sqrt(PS / (m_iRegressPointsNo - 4));
                m_fFunctionsParamaters[FunctionsN, 6] = a;
                m_fFunctionsParamaters[FunctionsN, 7] =
                a * Math.Sqrt(Math.Abs(m_fNormalA[1, 1]));
                m_fFunctionsParamaters[FunctionsN, 8] =
                a * Math.Sqrt(Math.Abs(m_fNormalA[2, 2]));
            }
            else
            {
                m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
            }

            if (PS < 0.00001)
            {
                m_fFunctionsParamaters[FunctionsN, 12] = 1;
            }
            else if (PU < 0.00001)
            {
                m_fFunctionsParamaters[FunctionsN, 12] = 0;
            }
            else
            {
                a = 1 - PS / PU;
                if (a > 0.0)
                {
                    m_fFunctionsParamaters[FunctionsN, 12] = Math.Sqrt(1 - PS / PU);
                }
                else m_fFunctionsParamaters[FunctionsN, 12] = 0;
            }
            // A fit under 0.618 leaves slot 0 at 0 but keeps the written-back RegressY0 and
            // RegressX0, so a later call for this index starts from them.
            if (m_fFunctionsParamaters[FunctionsN, 12] < 0.618) return; //相关系数不满足显存要求
            m_fFunctionsParamaters[FunctionsN, 0] = 100;    //如果公式通过了相关性检验,则将此变量赋为100
            //进行方程显著性检验
            PS = m_fFunctionsParamaters[FunctionsN, 12] * m_fFunctionsParamaters[FunctionsN, 12];
            if (Math.Abs(1 - PS) > 0.00001)
                m_fFunctionsParamaters[FunctionsN, 13] = PS * (m_iRegressPointsNo - 4) / (1 - PS);
            else m_fFunctionsParamaters[FunctionsN, 13] = 0;
        }
    }
}
