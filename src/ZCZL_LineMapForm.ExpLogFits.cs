/*
 * Fits five nonlinear settlement curves to the observed points on the linked list from
 * m_pRegressStartPoint through m_pRegressEndPoint, with one curve per method. Each curve writes
 * into row FunctionsN of m_fFunctionsParamaters. Every method seeds its parameters by linearizing
 * the curve and solving a closed-form straight-line least-squares fit. It then refines them by
 * iterated linearized least squares: it fills the shared m_fNormalA with damped normal equations,
 * passes them to JFC, and adds the resulting correction column to the parameters until all
 * corrections fall below per-parameter limits. On success it leaves the time shift and base height
 * in RegressX0 and RegressY0, calls CalculatMeanY, and derives a standard error, parameter errors,
 * a correlation coefficient R, a score and a variance ratio. Slot 0 is cleared first and set to
 * 100 only when R reaches 0.618, so any early return marks the curve unusable; m_fNormalA is
 * overwritten by every call.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace Settlement10x
{
    /// <summary>
    /// 沉降曲線繪製類
    /// </summary>

    public partial class ZCZL_LineMapForm : Form
    {
        /// <summary>
        /// 計算第六個回歸函式
        /// </summary>
        private void RegressFunctions5(int FunctionsN)
        {
            // Fits H = H0 - n / (1 + η·e^(λt)) with t = Days·m_fRegDays + RegressX0, solving the
            // four parameters n, η, λ and H0. m_iRegressPointsNo is taken as the count of points
            // walked and serves as N in every sum below.
            int i, j, k;
            double[] Param = new double[4];
            double[] AA = new double[5];
            double t, s, h, HC, hC;

            // Clearing the score first means every return before the end leaves this curve marked
            // as failed.
            m_fFunctionsParamaters[FunctionsN, 0] = 0.0;

            // Four unknowns need at least four points; with fewer points the fit is not attempted.
            if (m_iRegressPointsNo < 4) return;

            //初始化Param [0]n, [1]η, [2]λ, [3]H0
            RegressX0[FunctionsN] = 0;
            // The asymptote n is seeded as five times RegressY0. The log transform below is finite
            // only while 0 < H0 - H < n for every point.
            Param[0] = RegressY0[FunctionsN] * 5;

            //累加項
            double t_sum = 0.0;
            // These are the sums for a straight-line fit s = lnη + λt, where s = ln(n/(H0 - H) -
            // 1).
            double s_sum = 0.0;
            double t2_sum = 0.0;
            double ts_sum = 0.0;

            //初始化η及λ，利用線性變換法
            //lnn/(Ho - H) - 1 = λt + lnη
            for (TSettlementPointData REnd = m_pRegressEndPoint, R = m_pRegressStartPoint;
                R != REnd.Next; R = R.Next)
            {
                t = R.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                s = Math.Log((Param[0] / (RegressY0[FunctionsN] - R.ThisData.H)) - 1);

                t_sum += t;
                s_sum += s;
                t2_sum += t * t;
                ts_sum += t * s;
            }

            // This is the determinant of the 2×2 normal equations, N·Σt² - (Σt)². It is zero when
            // all points share one time, and then no line can be fitted.
            h = m_iRegressPointsNo * t2_sum - t_sum * t_sum;
            if (Math.Abs(h) < 0.000001) return;

            // Closed-form intercept and slope. For t = 0, 1, 2 and s = 1, 3, 5: Σt = 3, Σs = 9,
            // Σt² = 5, Σts = 13, the determinant is 3·5 - 9 = 6, the intercept is (5·9 - 3·13)/6 =
            // 1 and the slope is (3·13 - 3·9)/6 = 2.
            t = (t2_sum * s_sum - t_sum * ts_sum) / h;
            s = (m_iRegressPointsNo * ts_sum - t_sum * s_sum) / h;

            //取得初始參數η，λ，H0，n
            if (Math.Abs(t) <= 999)
                Param[1] = Math.Exp(t);
            else
                Param[1] = t;
            // λ is taken straight from the slope, and H0 starts at the current RegressY0. η above
            // is e raised to the intercept unless the intercept exceeds 999 in magnitude, in which
            // case the raw intercept is used.
            Param[2] = s;
            Param[3] = RegressY0[FunctionsN];


            //最多跑 500次,適合 n=5且起始值利用線性變換法所求出
            for (k = 0; k < 501; k++)
            {
                //清空NormalA單元並填入零
                for (i = 0; i < 7; i++)
                    for (j = 0; j < 7; j++)
                        m_fNormalA[i, j] = 0.0;

                //從第一筆開始
                for (TSettlementPointData REnd = m_pRegressEndPoint, R = m_pRegressStartPoint;
                    R != REnd.Next; R = R.Next)
                {
                    // Each pass rebuilds the 4×4 normal equations at the current parameters,
                    // adding one contribution per point. Rows and columns 1 to 4 stand for n, η, λ
                    // and H0, and column 5 holds the right-hand side.
                    t = R.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];

                    //計算 exp(λt)−過大
                    s = t * Param[2];
                    // A λt beyond ±713 ends the fit with the score left at 0.
                    if (Math.Abs(s) > 713) return;

                    try
                    {
                        h = Math.Exp(s);

                        HC = 1 + Param[1] * h;
                        s = -1 / HC;

                        // AA holds the partial derivatives of the curve value H0 - n/HC with
                        // respect to n, η, λ and H0, in that order: -1/HC, n·e/HC², n·η·e·t/HC²
                        // and 1.
                        AA[1] = s;//a0


                        AA[2] = Param[0] * h / (HC * HC);//a1

                        AA[3] = Param[0] * Param[1] * h * t / (HC * HC);//a2

                        AA[4] = 1.0;//a3

                        // This is the residual between the observed height and the curve at the
                        // current parameters. The products AA·residual and AA·AA accumulate the
                        // Gauss-Newton normal equations.
                        hC = R.ThisData.H -
                        (Param[3] - Param[0] / (1 + Param[1] * h));

                        //建立正規方程式系統
                        for (i = 1; i < 5; i++)
                        {
                            m_fNormalA[i, 5] += AA[i] * hC;

                            for (j = 1; j < 5; j++)
                                m_fNormalA[i, j] += AA[i] * AA[j];
                        }
                    }
                    catch (Exception)
                    {
                        // Any exception while building the equations abandons the fit with score
                        // 0.
                        return;
                    }
                }//走訪路段所有欲平差點

                // Small constants added to the diagonal damp the step and make the matrix strictly
                // positive on its diagonal. Each parameter gets its own weight, growing from 1e-6
                // for n to 0.1 for H0.
                m_fNormalA[1, 1] += 0.000001;
                m_fNormalA[2, 2] += 0.0001;
                m_fNormalA[3, 3] += 0.01;
                m_fNormalA[4, 4] += 0.1;

                // A true result from JFC ends the fit with score 0; otherwise column 5 is read
                // back as the correction to each parameter.
                if (JFC(m_fNormalA, 4) == true) return; // error outside unit control range

                //修正回歸函式參數値Param[]
                Param[0] = Param[0] + m_fNormalA[1, 5]; //取得修正後的值

                Param[1] = Param[1] + m_fNormalA[2, 5];

                Param[2] = Param[2] + m_fNormalA[3, 5];

                Param[3] = Param[3] + m_fNormalA[4, 5];

                //判斷是否修正成功
                if (Math.Abs(m_fNormalA[1, 5]) < 0.001 && //判斷修正量
                   Math.Abs(m_fNormalA[2, 5]) < 0.01 &&
                   Math.Abs(m_fNormalA[3, 5]) < 0.01 &&
                   Math.Abs(m_fNormalA[4, 5]) < 0.1)
                {
                    // The fit has converged only when all four corrections are small at once:
                    // below 0.001 for n, 0.01 for η and λ, and 0.1 for H0.
                    break; //小於，修正成功跳出迴圈
                }

            }//end of for 迴圈

            // k exceeds 500 only when all 501 passes end without meeting the limits. A break on
            // the last pass leaves k at 500 and is accepted.
            if (k > 500) return;// Fail on fitting

            //方程參數
            m_fFunctionsParamaters[FunctionsN, 1] = Param[0];
            // Slots 1 to 3 receive n, η and λ. The fitted H0 replaces RegressY0, which the
            // residual pass below reads back.
            m_fFunctionsParamaters[FunctionsN, 2] = Param[1];
            m_fFunctionsParamaters[FunctionsN, 3] = Param[2];
            RegressY0[FunctionsN] = Param[3];

            // This call comes only after RegressY0 holds the fitted H0; the next loop compares
            // each drop against m_fMeanY[FunctionsN].
            CalculatMeanY(FunctionsN);

            //平差後的各點殘差和 
            double sum_hC = 0.0;

            //平差後的各點矯正值和
            double sum_RY = 0.0;

            //從第一筆開始
            for (TSettlementPointData REnd = m_pRegressEndPoint, R = m_pRegressStartPoint;
                R != REnd.Next; R = R.Next)
            {
                // A second pass over the points sums the squared residuals of H0 - H against n/(1
                // + η·e^(λt)). It also sums the squared spread of H0 - H around its mean; these
                // two sums feed the error and correlation figures.
                t = R.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];//時間進度 D+U
                s = RegressY0[FunctionsN] - R.ThisData.H;//矯正距離
                h = Math.Exp(t * Param[2]);//e^[λ*(Di+Ui)]
                hC = s - Param[0] / (1 + Param[1] * h);
                //v[i] = 高程之矯正值 - 回歸函式沉陷  [eqn1-4]
                sum_hC += hC * hC;

                sum_RY += (s - m_fMeanY[FunctionsN]) * (s - m_fMeanY[FunctionsN]);
            }

            //判斷回歸函式的精度，並由中誤差（估値）計算出相關指標
            if (m_iRegressPointsNo - 4 > 0)
            {
                //迴歸函式估計的標準差  [eqn1-19]
                //已經加總所有平差後的各個殘差
                //再除以(觀測値個數-4)後開根號
                //最小二乘法中誤差估値
                hC = Math.Sqrt(sum_hC / (m_iRegressPointsNo - 4));  // m_Std // [va]/(總觀測值個數-必要觀測值個數)

                //每一個參 數 (迴歸係數或溫度係數) 估計的標準差 -->[eqn1-20]
                m_fFunctionsParamaters[FunctionsN, 6] = hC;

                // With N > 4, slot 6 holds the standard error σ = √(SSE/(N - 4)). Slots 7 to 9
                // scale σ by the square roots of the first three diagonal entries of m_fNormalA as
                // left after JFC, for n, η and λ. For N = 10 and SSE = 0.6, σ = √0.1 ≈ 0.316.
                m_fFunctionsParamaters[FunctionsN, 7] = hC *
                    Math.Sqrt(Math.Abs(m_fNormalA[1, 1])); //m_StdN0

                m_fFunctionsParamaters[FunctionsN, 8] = hC *
                    Math.Sqrt(Math.Abs(m_fNormalA[2, 2]));//m_StdN1

                m_fFunctionsParamaters[FunctionsN, 9] = hC *
                    Math.Sqrt(Math.Abs(m_fNormalA[3, 3]));//m_StdEt
            }
            else
            {
                // With exactly four points no degrees of freedom are left, so 99.99 is stored in
                // each error slot instead.
                m_fFunctionsParamaters[FunctionsN, 6] = 99.99;

                m_fFunctionsParamaters[FunctionsN, 7] = 99.99;

                m_fFunctionsParamaters[FunctionsN, 8] = 99.99;

                m_fFunctionsParamaters[FunctionsN, 9] = 99.99;
            }

            //計算複相關係數
            if (sum_hC < 0.00001)
                m_fFunctionsParamaters[FunctionsN, 12] = 1.0; //m_Coefficient// [va] < E-5

            else if (sum_RY < 0.00001)
                m_fFunctionsParamaters[FunctionsN, 12] = 0.0;

            else
            {
                // R = √(1 - SSE/SST), set to 0 when the fit is worse than the mean. A near-zero
                // SSE gives R = 1, and a near-zero SST gives R = 0. For SSE = 2 and SST = 8, R =
                // √0.75 ≈ 0.866.
                hC = 1 - sum_hC / sum_RY;// 1 - [va][vv]/[w^2]

                if (hC > 0)
                    m_fFunctionsParamaters[FunctionsN, 12] = Math.Sqrt(1 - (sum_hC / sum_RY));// 複相關係數R [eqn1-23]

                else
                    m_fFunctionsParamaters[FunctionsN, 12] = 0.0;
            }

            // Below 0.618 the curve is rejected and keeps score 0, though the parameters and error
            // slots stay written.
            if (m_fFunctionsParamaters[FunctionsN, 12] < 0.618) return;

            //回歸函式得分
            m_fFunctionsParamaters[FunctionsN, 0] = 100.0;

            //分散比率：已解釋（殘差的）變異數除以未解釋（殘差的）變異數 --> [eqn1-24]
            sum_hC = m_fFunctionsParamaters[FunctionsN, 12] *
                     m_fFunctionsParamaters[FunctionsN, 12];
            // Slot 13 is R²·(N - 4)/(1 - R²); with N = 10 and R = 0.9 it is 0.81·6/0.19 ≈ 25.6.
            // When R² is within 1e-5 of 1 the division is skipped and 0 is stored.
            if (Math.Abs(1 - sum_hC) > 0.00001)
                m_fFunctionsParamaters[FunctionsN, 13] =
                    sum_hC * (m_iRegressPointsNo - 4) / (1 - sum_hC);
            else
                m_fFunctionsParamaters[FunctionsN, 13] = 0.0;

        }

        /// <summary>
        /// 計算第七個回歸函式
        /// </summary>

        private void RegressFunctions6(int FunctionsN)
        {
            // Fits H = H0 - 1/(m + n·e^(-t)) with t = Days·m_fRegDays + X0, solving m, n, H0 and
            // the time shift X0. The exponent has no rate factor, so m_fRegDays alone sets the
            // time scale.
            int i, j, k;
            double t, s, h, HC, W;
            double[] Param = new double[4];
            double[] AA = new double[5];

            m_fFunctionsParamaters[FunctionsN, 0] = 0.0;
            //第四組函式，沉陷曲線的函數型式為 H = H0-(β/(e^λt+β))
            //第五組函式，沉陷曲線的函數型式為 H = H0-1/(η + β*e^λt)
            if (m_iRegressPointsNo < 4) return;

            // The time shift is seeded at 0, so the seed sums use Days·m_fRegDays alone.
            RegressX0[FunctionsN] = 0.0;

            //取得線性變換的參數 H=a+b*f(Ti，λ) 

            double sum_DH1 = 0.0;
            // These sums give a straight-line fit of y = 1/(H0 - H) against x = e^(-t), where y =
            // m + n·x. A point with H equal to H0 makes y infinite.
            double sum_DH2 = 0.0;
            double sum_D1H1 = 0.0;
            double sum_D1H2 = 0.0;
            for (TSettlementPointData REnd = m_pRegressEndPoint, R = m_pRegressStartPoint;
                R != REnd.Next; R = R.Next)
            {
                t = R.ThisData.Days * m_fRegDays + 0;

                //H - H'(H為測值,H'為與H0所差高程)
                h = RegressY0[FunctionsN] - R.ThisData.H;

                t = Math.Exp(-t);//f(Ti，λ)=e^(-λt)

                h = 1 / h;//1/(H - H') = m + n*e^(-λt)


                sum_DH1 += t;

                sum_DH2 += h;

                sum_D1H1 += t * t;

                sum_D1H2 += t * h;
            }

            // If every point has the same time the determinant is zero and the fit stops.
            h = m_iRegressPointsNo * sum_D1H1 - sum_DH1 * sum_DH1;
            if (Math.Abs(h) < 0.000001) return;
            t = (sum_D1H1 * sum_DH2 - sum_DH1 * sum_D1H2) / h;
            h = (m_iRegressPointsNo * sum_D1H2 - sum_DH1 * sum_DH2) / h;

            //t = m(a), h = n(b)    
            Param[0] = t;
            Param[1] = h;
            Param[2] = RegressY0[FunctionsN];
            // Param holds m, n, H0 and X0. Rows 1 to 4 of m_fNormalA follow that order, with
            // column 5 as the right-hand side.
            Param[3] = RegressX0[FunctionsN];

            //最多跑 500次,適合迴歸函式終點下沉值H0與迴歸函式程式起點下沉值之差
            //迴歸函式終點下沉值H0為已知值,反算迴歸函式程式起點下沉值之差,差值正負號可決定
            //回歸函式程式起點(Di+Ui)
            for (k = 0; k < 501; k++)
            {
                //清空NormalA單元並填入零
                for (i = 0; i < 7; i++)
                    for (j = 0; j < 7; j++)
                        m_fNormalA[i, j] = 0.0;

                //從第一筆開始
                for (TSettlementPointData REnd = m_pRegressEndPoint, R = m_pRegressStartPoint;
                    R != REnd.Next; R = R.Next)
                {
                    // Time here uses the current X0 estimate, so every pass shifts all points
                    // together. A shifted time beyond ±713 stops the fit.
                    t = R.ThisData.Days * m_fRegDays + Param[3];
                    if (Math.Abs(t) > 713) return;

                    try
                    {

                       
                        h = Math.Exp(-t);//f(Ti，λ)=e^(-λt)
                        s = Param[0] + Param[1] * h;//n + m*e^(-λt)
                        // A denominator this close to zero would make 1/(m + n·e^(-t)) blow up, so
                        // the fit ends instead.
                        if (Math.Abs(s) < 0.000001) return;

                        s *= s;//(n + m*e^(-λt))^2


                        // Let D = m + n·e^(-t) and s = D². The derivatives of H0 - 1/D with
                        // respect to m, n, H0 and X0 are then 1/s, e^(-t)/s, 1 and -n·e^(-t)/s.
                        AA[1] = 1 / s; // [va][am]/(n + m*e^(-λt))^2

                        AA[2] = h / s; // [va][be]/(n + m*e^(-λt))^2

                        AA[3] = 1.0;
                        
                        AA[4] = (-Param[1]) * h / s; // [va][al]/(n + m*e^(-λt))^2

                        
                        W = R.ThisData.H - // H'-Hi
                        (Param[2] -
                        1 / (Param[0] + Param[1] * h));

                        //建立正規方程式系統
                        for (i = 1; i < 5; i++)
                        {
                            m_fNormalA[i, 5] += AA[i] * W; // [va][la]/(n + m*e^(-λt))^2

                            for (j = 1; j < 5; j++)
                                m_fNormalA[i, j] += AA[i] * AA[j]; // [aa]/(n + m*e^(-λt))^2
                            
                        }
                    }
                    catch (Exception)
                    {
                        return;
                    }

                }//走訪路段或管線所有未知參數

                // Diagonal damping per parameter is 1e-5 for m and n, 0.1 for H0 and 0.001 for X0.
                m_fNormalA[1, 1] += 0.00001;
                m_fNormalA[2, 2] += 0.00001;
                m_fNormalA[3, 3] += 0.1;
                m_fNormalA[4, 4] += 0.001;

                // JFC returning true abandons the fit; otherwise column 5 supplies the four
                // corrections.
                if (JFC(m_fNormalA, 4) == true) return; //error outside unit control range 

                //修正正規方程式內的m,n,H0,Di+Ui的估計值

                Param[0] = Param[0] + m_fNormalA[1, 5]; // Param(0) is m
                Param[1] = Param[1] + m_fNormalA[2, 5]; // Param(1) is n
                Param[2] = Param[2] + m_fNormalA[3, 5]; // Param(2) is H0
                Param[3] = Param[3] + m_fNormalA[4, 5]; // Param(3) is Di+Ui

                //判斷修正是否成功，成功則結束回歸
                if (Math.Abs(m_fNormalA[1, 5]) < 0.00001 && //判斷修正量
                   Math.Abs(m_fNormalA[2, 5]) < 0.00001 &&
                   Math.Abs(m_fNormalA[3, 5]) < 0.001 &&
                   Math.Abs(m_fNormalA[4, 5]) < 0.001)
                {
                    // The loop stops once m and n change by under 1e-5 and H0 and X0 by under
                    // 0.001. After 501 passes without that, k is 501 and the fit fails below.
                    break; // 小於跳出迴圈
                }
            }//end of for 迴圈

            if (k > 500) return; // fail on fitting


            //方程參數
            m_fFunctionsParamaters[FunctionsN, 1] = Param[0];
            m_fFunctionsParamaters[FunctionsN, 2] = Param[1];
            RegressY0[FunctionsN] = Param[2];
            // The fitted X0 and H0 replace RegressX0 and RegressY0 before CalculatMeanY and the
            // residual pass use them.
            RegressX0[FunctionsN] = Param[3];

            CalculatMeanY(FunctionsN);

            //平差後的各點殘差和 
            double sum_hC = 0.0;

            //平差後的各點矯正值和
            double sum_RY = 0.0;


            //從第一筆開始
            for (TSettlementPointData REnd = m_pRegressEndPoint, R = m_pRegressStartPoint;
                R != REnd.Next; R = R.Next)
            {
                t = R.ThisData.Days * m_fRegDays + RegressX0[FunctionsN]; //時間進度 D+U
                s = RegressY0[FunctionsN] - R.ThisData.H; //矯正距離
                h = Math.Exp(-t);
                // The residual is the observed H minus the full curve, while the spread term uses
                // the drop H0 - H about its mean.
                HC = R.ThisData.H -
                (RegressY0[FunctionsN] -
                1 / (Param[0] + Param[1] * h));

                //v[i] = 高程之矯正值 - 回歸函式沉陷 
                sum_hC += HC * HC; // [va]

                sum_RY += (s - m_fMeanY[FunctionsN]) * (s - m_fMeanY[FunctionsN]); // [w^2]

            }

            //判斷回歸函式的精度，並由中誤差（估値）計算出相關指標
            if (m_iRegressPointsNo - 4 > 0)
            {
                //迴歸函式估計的標準差 
                //已經加總所有平差後的各個殘差
                //再除以(觀測値個數-4)後開根號
                //最小二乘法中誤差估値
                HC = Math.Sqrt(sum_hC / (m_iRegressPointsNo - 4));  // m_Std // [va]/(總觀測值個數-必要觀測值個數)


                //每一個参数(滞后效应回归系数或温度系数)估计值的标准差
                m_fFunctionsParamaters[FunctionsN, 6] = HC;

                // Only m and n get parameter errors here; this fit writes no slot 9.
                m_fFunctionsParamaters[FunctionsN, 7] = HC *
                    Math.Sqrt(Math.Abs(m_fNormalA[1, 1])); //m_StdN0

                m_fFunctionsParamaters[FunctionsN, 8] = HC *
                    Math.Sqrt(Math.Abs(m_fNormalA[2, 2])); //m_StdN1
            }
            else
            {
                // Exactly four points leave N - 4 = 0 degrees of freedom, so 99.99 fills the error
                // slots.
                m_fFunctionsParamaters[FunctionsN, 6] = 99.99;

                m_fFunctionsParamaters[FunctionsN, 7] = 99.99;

                m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
                

            }

            //計算複相關係數
            if (sum_hC < 0.00001)
                m_fFunctionsParamaters[FunctionsN, 12] = 1.0; // m_Coefficient

            else if (sum_RY < 0.00001)
                m_fFunctionsParamaters[FunctionsN, 12] = 0.0;

            else
            {
                // This follows the same R rule as the other fits: √(1 - SSE/SST) when positive,
                // else 0.
                HC = 1 - sum_hC / sum_RY;

                if (HC > 0)
                    m_fFunctionsParamaters[FunctionsN, 12] = Math.Sqrt(1 - sum_hC / sum_RY);

                else
                    m_fFunctionsParamaters[FunctionsN, 12] = 0.0;
            }

            //相關係數小於0.618，無相關，使函式不適用
            if (m_fFunctionsParamaters[FunctionsN, 12] < 0.618) return;

            //回歸函式得分
            m_fFunctionsParamaters[FunctionsN, 0] = 100.0; //m_Score

            //分散比率：已解釋（殘差的）變異數除以未解釋（殘差的）變異數
            sum_hC = m_fFunctionsParamaters[FunctionsN, 12] * m_fFunctionsParamaters[FunctionsN, 12];

            // With N = 8 and R = 0.8, R² = 0.64 and slot 13 is 0.64·4/0.36 ≈ 7.11.
            if (Math.Abs(1 - sum_hC) > 0.00001)
                m_fFunctionsParamaters[FunctionsN, 13] = sum_hC * (m_iRegressPointsNo - 4) / (1 - sum_hC);

            else
                m_fFunctionsParamaters[FunctionsN, 13] = 0.0;

        }

        /// <summary>
        /// 計算第八個回歸函式
        /// </summary>

        private void RegressFunctions7(int FunctionsN)
        {
            // Fits H = a + b/ln(t) with t = Days·m_fRegDays + X0, solving a, b and the time shift
            // X0, so three points suffice. The results are stored negated with RegressY0 set to 0,
            // so that 0 - H = -a + (-b)/ln(t).
            int i, j, k;
            double t, s, h, W;
            double[] Param = new double[4];
            double[] AA = new double[5];

            m_fFunctionsParamaters[FunctionsN, 0] = 0;

            //第六組函式，沉陷曲線的函數型式為 H = H0-1/(η + β*e^λt)
            //第七組函式，沉陷曲線的函數型式為 H = H0-(b + mIN(Di+Ui))
            if (m_iRegressPointsNo < 3) return;

                //取得線性變換的參數 H=a+b*f(Ti，λ)

                double sum_INt = 0.0;
                // The seed line regresses the drop H0 - H on x = 1/ln(Days·m_fRegDays + X0),
                // giving intercept a and slope b. A time of exactly 1 makes ln zero and x
                // infinite.
                double sum_H = 0.0;
                double sum_INt2 = 0.0;
                double sum_INtH = 0.0;

                for (TSettlementPointData REnd = m_pRegressEndPoint, R = m_pRegressStartPoint;
                    R != REnd.Next; R = R.Next)
                {
                    t = 1 / Math.Log(R.ThisData.Days * m_fRegDays + RegressX0[FunctionsN]);//f(Ti，λ)=IN(Di+Ui)

                    s = RegressY0[FunctionsN] - R.ThisData.H;//H0 - H


                    sum_INt += t;

                    sum_H += s;

                    sum_INt2 += t * t;

                    sum_INtH += t * s;
                }


            //分母
            h = m_iRegressPointsNo * sum_INt2 - sum_INt * sum_INt;
            // If x is equal for every point there is no unique line, so the fit stops.
            if (Math.Abs(h) < 0.000001) return;
            //分子/分母
            t = (sum_INt2 * sum_H - sum_INt * sum_INtH) / h;
            s = (m_iRegressPointsNo * sum_INtH - sum_INt * sum_H) / h;
            //t = a, s = b
            Param[0] = t;//(H0-H)該點距H0殘差
            Param[1] = s;//IN(Di+Ui)
            // Param holds a, b and X0. This fit uses a 3×3 system in m_fNormalA with column 4 as
            // the right-hand side, and allows up to 1501 passes.
            Param[2] = RegressX0[FunctionsN];//與H與H0最大誤差

            //最多跑 1500次,適合迴歸函式終點下沉值H0與迴歸函式程式起點下沉值之差
            //迴歸函式終點下沉值H0為已知值,反算迴歸函式程式起點下沉值之差,差值正負號可決定
            //回歸函式程式起點(Di+Ui)
            for (k = 0; k < 1501; k++)
            {

                //清空NormalA單元並填入零
                for (i = 0; i < 7; i++)
                    for (j = 0; j < 7; j++)
                        m_fNormalA[i, j] = 0;

                //從第一筆開始
                for (TSettlementPointData REnd = m_pRegressEndPoint, R = m_pRegressStartPoint;
                    R != REnd.Next; R = R.Next)
                {
                    t = R.ThisData.Days * m_fRegDays + Param[2];//時間進度
                    s = RegressY0[FunctionsN] - R.ThisData.H;//矯正距離

                    // Times at or below 1.0001 end the fit. ln(t) must stay positive and away from
                    // zero, because both b/ln(t) and the X0 derivative divide by it; for t =
                    // 1.0001, ln(t) ≈ 0.0001.
                    if (t < 1.0001) return; //測量時間為過短時，函數未收斂傳回0

                    try
                    {
                        h = Math.Log(t);

                        // The derivatives of a + b/ln(t) with respect to a, b and X0 are 1,
                        // 1/ln(t) and -b/(t·ln²t).
                        AA[1] = 1; // [va][a]
                        AA[2] = 1 / h; // [va][b]

                        AA[3] = (-Param[1]) / (t * h * h);//m 

                        // The residual is taken against H itself, not H0 - H, so the iteration
                        // refines a curve for the height directly.
                        W = R.ThisData.H - (Param[0] + Param[1] / h);   // H-Hi

                        //建立正規方程式系統
                        for (i = 1; i <= 3; i++)
                        {
                            m_fNormalA[i, 4] += AA[i] * W; // [va][l]

                            for (j = 1; j < 4; j++)
                                m_fNormalA[i, j] += AA[i] * AA[j];// [aa]
                        }
                    }
                    catch (Exception)
                    {
                        return;

                    }
                }

                // All three diagonal entries get equal damping of 1e-4.
                m_fNormalA[1, 1] += 0.0001;

                m_fNormalA[2, 2] += 0.0001;

                m_fNormalA[3, 3] += 0.0001;

                // JFC is called on the 3×3 block; column 4 then holds the corrections to a, b and
                // X0.
                if (JFC(m_fNormalA, 3) == true) return;

                //修正正規方程式內的a,b,Di+Ui的估計值
                Param[0] = Param[0] + m_fNormalA[1, 4];
                Param[1] = Param[1] + m_fNormalA[2, 4];
                Param[2] = Param[2] + m_fNormalA[3, 4];// 矯正值

                //判斷修正是否成功，成功則結束回歸
                if (Math.Abs(m_fNormalA[1, 4]) < 0.0001 && //判斷修正量
                    Math.Abs(m_fNormalA[2, 4]) < 0.0001 &&
                    Math.Abs(m_fNormalA[3, 4]) < 0.0001)
                {
                    // The fit has converged when all three corrections are under 1e-4. k ends
                    // above 1500 only if no pass reached that.
                    break; // 小於跳出迴圈
                }
            }

            if (k > 1500) return;


            //方程參數
            m_fFunctionsParamaters[FunctionsN, 1] = -Param[0]; // 回歸係數a
            // Negating a and b and zeroing RegressY0 expresses the same fit in the drop form Y0 -
            // H = [1] + [2]/ln(t). With a = 10 and b = 2, H = 12 at ln(t) = 1, and 0 - 12 = -10 +
            // (-2)/1.
            m_fFunctionsParamaters[FunctionsN, 2] = -Param[1]; // 回歸係數b
            RegressX0[FunctionsN] = Param[2]; //m_X0
            RegressY0[FunctionsN] = 0;//m_Y0

            CalculatMeanY(FunctionsN);


            //平差後的各點殘差和 
            double sum_hC = 0.0;

            //平差後的各點矯正值和
            double sum_RY = 0.0;

            //從第一筆開始
            for (TSettlementPointData REnd = m_pRegressEndPoint, R = m_pRegressStartPoint;
                R != REnd.Next; R = R.Next)
            {
                // Residuals use the unnegated Param values against H. The spread uses s = 0 - H
                // about m_fMeanY, since RegressY0 is now 0.
                t = R.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];//時間進度


                s = RegressY0[FunctionsN] - R.ThisData.H;//矯正距離
                h = Param[1] / Math.Log(t);//h = b / log(D + U)
                W = R.ThisData.H - (Param[0] + h);//殘差
                sum_hC += W * W;

                sum_RY += (s - m_fMeanY[FunctionsN]) * (s - m_fMeanY[FunctionsN]);

            }

            //判斷回歸函式的精度，並由中誤差（估値）計算出相關指標
            if (m_iRegressPointsNo - 3 > 0)
            {
                //迴歸函式估計的標準差 
                //已經加總所有平差後的各個殘差
                //再除以(觀測値個數-3)後開根號
                //最小二乘法中誤差估値
                W = Math.Sqrt(sum_hC / (m_iRegressPointsNo - 3));  // m_Std // [va]/(總觀測值個數-必要觀測值個數)

                //每一個参数(滞后效应回归系数或温度系数)估计值的标准差
                m_fFunctionsParamaters[FunctionsN, 6] = W; // m_Std

                // Three parameters leave N - 3 degrees of freedom. Errors are given for a and b
                // only, from the first two diagonal entries of m_fNormalA after JFC.
                m_fFunctionsParamaters[FunctionsN, 7] = W * 
                    Math.Sqrt(Math.Abs(m_fNormalA[1, 1])); // m_StdN0

                m_fFunctionsParamaters[FunctionsN, 8] = W *
                    Math.Sqrt(Math.Abs(m_fNormalA[2, 2]));// m_StdN1
            }
            else
            {
                // Exactly three points give no degrees of freedom, so 99.99 marks the errors as
                // unavailable.
                m_fFunctionsParamaters[FunctionsN, 6] = 99.99;

                m_fFunctionsParamaters[FunctionsN, 7] = 99.99;

                m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
            }

            //計算複相關係數
            if (sum_hC < 0.00001)
                m_fFunctionsParamaters[FunctionsN, 12] = 1.0;// m_Coefficient

            else if (sum_RY < 0.00001)
                m_fFunctionsParamaters[FunctionsN, 12] = 0.0;// m_Coefficient

            else
            {
                W = 1 - sum_hC / sum_RY;

                if (W > 0)
                    m_fFunctionsParamaters[FunctionsN, 12] = Math.Sqrt(1 - sum_hC / sum_RY);

                else
                    m_fFunctionsParamaters[FunctionsN, 12] = 0.0;
            }

            //相關係數小於0.618，無相關，使函式不適用
            if (m_fFunctionsParamaters[FunctionsN, 12] < 0.618) return;

            //回歸函式得分
            m_fFunctionsParamaters[FunctionsN, 0] = 100.0; //m_Score

            //分散比率：已解釋（殘差的）變異數除以未解釋（殘差的）變異數
            sum_hC = m_fFunctionsParamaters[FunctionsN, 12] *
                     m_fFunctionsParamaters[FunctionsN, 12];

            // N - 3 replaces N - 4 in the ratio: N = 6 and R = 0.9 give 0.81·3/0.19 ≈ 12.8.
            if (Math.Abs(1 - sum_hC) > 0.00001)
                m_fFunctionsParamaters[FunctionsN, 13] = sum_hC * (m_iRegressPointsNo - 3) / (1 - sum_hC);

            else
                m_fFunctionsParamaters[FunctionsN, 13] = 0.0;

        }

        /// <summary>
        /// 計算第九個回歸函式
        /// </summary>

        private void RegressFunctions8(int FunctionsN)
        {
            // Fits H = a - b·ln(t) with t = Days·m_fRegDays + X0, solving a, b and X0. It then
            // stores the result as Y0 - H = 0 + b·ln(t) with RegressY0 = a.
            int i, j, k;
            double t, s, h, HC, W;
            double[] Param = new double[3];
            double[] AA = new double[4];

            m_fFunctionsParamaters[FunctionsN, 0] = 0.0;

            //路段第八函數，只知起點位置，處理路段下沉
            //管線不知起點與終點位置
            //第七組函式，沉陷曲線的函數型式為 H = H0-(b + mIN(Di+Ui))
            //第八組函式，沉陷曲線的函數型式為 H = H0-(b + mIN(Di+Ui))
            if (m_iRegressPointsNo < 3) return;

            // The seed line regresses H0 - H on ln(Days·m_fRegDays + X0), with the intercept going
            // to a and the slope to b.
            double sum_INt = 0.0;
            double sum_H = 0.0;
            double sum_INt2 = 0.0;
            double sum_INtH = 0.0;
            for (TSettlementPointData REnd = m_pRegressEndPoint, R = m_pRegressStartPoint;
                R != REnd.Next; R = R.Next)
            {
                t = Math.Log(R.ThisData.Days * m_fRegDays + RegressX0[FunctionsN]);//f(Ti，λ)=IN(Di+Ui)

                s = RegressY0[FunctionsN] - R.ThisData.H;//H0 - H

                sum_INt += t;

                sum_H += s;

                sum_INt2 += t * t;

                sum_INtH += t * s;
            }


            //分母
            h = m_iRegressPointsNo * sum_INt2 - sum_INt * sum_INt;
            // If ln(t) has no spread across the points, the seed line is undefined.
            if (Math.Abs(h) < 0.000001) return;

            //分子/分母
            t = (sum_INt2 * sum_H - sum_INt * sum_INtH) / h;
            s = (m_iRegressPointsNo * sum_INtH - sum_INt * sum_H) / h;

            //t = a, s = b
            Param[0] = t;//h 直線模型常數項
            Param[1] = s;//b
            // Param holds a, b and X0: three unknowns, with column 4 of m_fNormalA as the
            // right-hand side.
            Param[2] = RegressX0[FunctionsN];//f

            for (k = 0; k < 1501; k++)
            {

                //清空NormalA單元並填入零
                for (i = 0; i < 7; i++)
                    for (j = 0; j < 7; j++)
                        m_fNormalA[i, j] = 0;

                //從第一筆開始
                for (TSettlementPointData REnd = m_pRegressEndPoint, R = m_pRegressStartPoint;
                    R != REnd.Next; R = R.Next)
                {
                    t = R.ThisData.Days * m_fRegDays + Param[2];//時間進度

                    // Negative times stop the fit because ln(t) is undefined there.
                    if (t < 0) return;

                    try
                    {
                        h = Math.Log(t);

                        // The derivatives of a - b·ln(t) with respect to a, b and X0 are 1, -ln(t)
                        // and -b/t.
                        AA[1] = 1; // [a]
                        AA[2] = -h; // [b]
                        AA[3] = (-Param[1]) / t;//m

                        // This is the residual of the observed height against the current a -
                        // b·ln(t).
                        W = R.ThisData.H - (Param[0] - Param[1] * h);

                        //建立正規方程式系統
                        for (i = 1; i < 4; i++)
                        {
                            m_fNormalA[i, 4] += AA[i] * W; // [al]

                            for (j = 1; j < 4; j++)
                                m_fNormalA[i, j] += AA[i] * AA[j];// [aa]
                        }
                    }
                    catch (Exception)
                    {
                        return;
                    }
                }

                // Damping is 1e-4 for a, 1e-5 for b and 0.1 for X0.
                m_fNormalA[1, 1] += 0.0001;

                m_fNormalA[2, 2] += 0.00001;

                m_fNormalA[3, 3] += 0.1;
 
                // A true result from JFC ends the fit; otherwise column 4 gives the three
                // corrections.
                if (JFC(m_fNormalA, 3) == true) return;

                //修正正規方程式內的a,b,c
                Param[0] = Param[0] + m_fNormalA[1, 4];
                Param[1] = Param[1] + m_fNormalA[2, 4];
                Param[2] = Param[2] + m_fNormalA[3, 4];//矯正值

                //判斷修正是否成功，成功則結束回歸
                if (Math.Abs(m_fNormalA[1, 4]) < 0.0001 && //判斷修正量
                   Math.Abs(m_fNormalA[2, 4]) < 0.0001 &&
                   Math.Abs(m_fNormalA[3, 4]) < 0.0001)

                {
                    // The loop ends when all three corrections are under 1e-4. 1501 passes without
                    // that leave k at 1501 and the fit fails.
                    break; // 小於跳出迴圈
                }
            }//end of for

            if (k > 1500) return;

            //方程參數
            m_fFunctionsParamaters[FunctionsN, 1] = 0;//a(這組最後a是0)
            // Slot 1 is 0 and a moves into RegressY0, so Y0 - H = b·ln(t) reproduces the fit. With
            // a = 10, b = 2 and ln(t) = 1, H = 8 and 10 - 8 = 2·1.
            m_fFunctionsParamaters[FunctionsN, 2] = Param[1];//b
            RegressX0[FunctionsN] = Param[2];//m_X0(f)
            RegressY0[FunctionsN] = Param[0];//m_Y0(h)
            // Param[0] is zeroed so the residual pass evaluates 0 + b·ln(t), matching slot 1.
            Param[0] = 0;

            //各組觀測點的平均下陷值=H0(start)-Mean(H)
            CalculatMeanY(FunctionsN);

            //平差後的各點殘差和 
            double sum_hC = 0.0;

            //平差後的各點矯正值和
            double sum_RY = 0.0;
            //從第一筆開始
            for (TSettlementPointData REnd = m_pRegressEndPoint, R = m_pRegressStartPoint;
                R != REnd.Next; R = R.Next)
            {
                t = R.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];//時間進度
                s = RegressY0[FunctionsN] - R.ThisData.H;//距離原始起始高程的總累積下陷值
                h = Math.Log(t);
                // HC is the negative of the iteration's residual; its square, and so SSE, is the
                // same.
                HC = s - (Param[0] + Param[1] * h);
                sum_hC += HC * HC;//已經加總所有平差後的殘差*殘差
                sum_RY += (s - m_fMeanY[FunctionsN]) * (s - m_fMeanY[FunctionsN]);//已經加總所有平差後的相對誤差的*相對誤差

            }

            //判斷回歸函式的精度，並由中誤差（估値）計算出相關指標
            if (m_iRegressPointsNo - 3 > 0)
            {
                //迴歸函式估計的標準差
                //已經加總所有平差後的各個殘差
                //再除以(觀測値個數-3)後開根號
                //最小二乘法中誤差估値
                HC = Math.Sqrt(sum_hC / (m_iRegressPointsNo - 3));  // m_Std // [va]/(總觀測值個數-必要觀測值個數)

                //每一個参数(滞后效应回归系数或温度系数)估计值的标准差
                m_fFunctionsParamaters[FunctionsN, 6] = HC; // m_Std

                // N - 3 degrees of freedom apply. Parameter errors for a and b come from the
                // diagonal of m_fNormalA after JFC.
                m_fFunctionsParamaters[FunctionsN, 7] = HC *
                    Math.Sqrt(Math.Abs(m_fNormalA[1, 1])); // m_StdN0

                m_fFunctionsParamaters[FunctionsN, 8] = HC *
                    Math.Sqrt(Math.Abs(m_fNormalA[2, 2]));// m_StdN1

            }
            else
            {
                // With exactly three points, 99.99 goes into each error slot.
                m_fFunctionsParamaters[FunctionsN, 6] = 99.99;

                m_fFunctionsParamaters[FunctionsN, 7] = 99.99;

                m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
            }

            //計算複相關係數R
            if (sum_hC < 0.00001)
                m_fFunctionsParamaters[FunctionsN, 12] = 1.0;

            else if (sum_RY < 0.00001)
                m_fFunctionsParamaters[FunctionsN, 12] = 0.0;

            else
            {
                // R = √(1 - SSE/SST), or 0 when that is not positive; SSE = 1 and SST = 4 give R ≈
                // 0.866.
                HC = 1 - sum_hC / sum_RY;

                if (HC > 0)
                    //複相關係數R
                    m_fFunctionsParamaters[FunctionsN, 12] = Math.Sqrt(1 - sum_hC / sum_RY);

                else
                    m_fFunctionsParamaters[FunctionsN, 12] = 0.0;
            }

            //相關係數小於0.618，無相關，使函式不適用
            if (m_fFunctionsParamaters[FunctionsN, 12] < 0.618) return;

            //回歸函式得分 100分   
            m_fFunctionsParamaters[FunctionsN, 0] = 100.0; //m_Score

            //分散比率：已解釋（殘差的）變異數除以未解釋（殘差的）變異數

            //(R)^2
            sum_hC = m_fFunctionsParamaters[FunctionsN, 12] *
                     m_fFunctionsParamaters[FunctionsN, 12];
            //(方差解釋率)/(方差未解釋率)*測量點數
            //(R)^2/(1-(R)^2)*sum_testNumber
            //可解釋誤差對不可解釋誤差的比值
            if (Math.Abs(1 - sum_hC) > 0.00001)
                m_fFunctionsParamaters[FunctionsN, 13] = 
                    sum_hC * (m_iRegressPointsNo - 3) / (1 - sum_hC);

            else
                m_fFunctionsParamaters[FunctionsN, 13] = 0.0;

        }

        /// <summary>
        /// 計算第十個回歸函式
        /// </summary>

        private void RegressFunctions9(int FunctionsN)
        {
            // Fits the hyperbola H = H0 - t/(b + a·t) with t = Days·m_fRegDays + X0, solving a, b,
            // H0 and X0. The drop H0 - H approaches 1/a as t grows.
            int i, j, k;
            double t, s, h, HC;
            double[] Param = new double[4];
            double[] AA = new double[5];

            m_fFunctionsParamaters[FunctionsN, 0] = 0.0;

            // 函式 2： like Yoshimura
            // 函式 3： like Asaoka
            // 函式 5： Hyperbolic model

            if (m_iRegressPointsNo < 4) return;


            //取得線性變換的參數 H=a+b*f(D+U)

            double sum_INt = 0.0;
            // The seed line comes from 1/(H0 - H) = a + b·(1/t): x is the reciprocal time and y
            // the reciprocal drop. A point at time 0, or with H equal to H0, makes a term
            // infinite.
            double sum_INH = 0.0;
            double sum_INt2 = 0.0;
            double sum_INtINH = 0.0;
            for (TSettlementPointData REnd = m_pRegressEndPoint, R = m_pRegressStartPoint;
                R != REnd.Next; R = R.Next)
            {
                t = 1 / (R.ThisData.Days * m_fRegDays + RegressX0[FunctionsN]);//f(D+U)=1/T

                s = 1 / (RegressY0[FunctionsN] - R.ThisData.H);//1/H


                sum_INt += t;

                sum_INH += s;

                sum_INt2 += t * t;

                sum_INtINH += t * s;
            }

            // This is the least-squares determinant for the reciprocal times; it is near zero when
            // they are all equal.
            HC = m_iRegressPointsNo * sum_INt2 - sum_INt * sum_INt;
            if (Math.Abs(HC) < 0.000001) return;

            t = (sum_INt2 * sum_INH - sum_INt * sum_INtINH) / HC;
            s = (m_iRegressPointsNo * sum_INtINH - sum_INt * sum_INH) / HC;
            //t = a, s = b
            Param[0] = t;
            Param[1] = s;
            Param[2] = RegressY0[FunctionsN];
            // Param holds a, b, H0 and X0, matching rows 1 to 4 of m_fNormalA, with column 5 as
            // the right-hand side.
            Param[3] = RegressX0[FunctionsN];

            for (k = 0; k < 1501; k++)
            {
                //清空NormalA單元並填入零
                for (i = 0; i < 7; i++)
                    for (j = 0; j < 7; j++)
                        m_fNormalA[i, j] = 0;

                //從第一筆開始
                for (TSettlementPointData REnd = m_pRegressEndPoint, R = m_pRegressStartPoint;
                    R != REnd.Next; R = R.Next)
                {
                    t = R.ThisData.Days * m_fRegDays + Param[3];//時間進度
                    // h is the squared denominator (b + a·t)², shared by three of the derivatives.
                    h = (Param[1] + Param[0] * t) * (Param[1] + Param[0] * t);

                    try
                    {
                        // A squared denominator under 1e-7 means b + a·t is about zero, where the
                        // curve is undefined, so the fit ends.
                        if (h < 0.0000001) return; //遇錯誤狀態結束

                        // The derivatives of H0 - t/(b + a·t) with respect to a, b, H0 and X0 are
                        // t²/h, t/h, 1 and -b/h.
                        AA[1] = t * t / h;//a0

                        AA[2] = t / h;////a1

                        AA[3] = 1;////a2

                        AA[4] = (-Param[1]) / h; // a3 

                        // This is the residual between the observed height and the current curve.
                        HC = R.ThisData.H -//該點H值相對H0殘差
                        (Param[2] - t / (Param[1] + Param[0] * t));

                        //建立正規方程式系統
                        //由2到4行
                        for (i = 1; i < 5; i++)
                        {
                            //ZY(ai)
                            m_fNormalA[i, 5] += AA[i] * HC;
                            for (j = 1; j < 5; j++)
                                //ZZ(ai^2) | ZZ(ai*aj)
                                m_fNormalA[i, j] += AA[i] * AA[j];
                        }
                    }
                    catch (Exception)
                    {
                        return;
                    }
                }//走訪路段或管線所有未知參數

                
                // Damping is 0.01 for a and b, and 1e-4 for H0 and X0.
                m_fNormalA[1, 1] += 0.01;

                m_fNormalA[2, 2] += 0.01;

                m_fNormalA[3, 3] += 0.0001;

                m_fNormalA[4, 4] += 0.0001;

                // A true result from JFC ends the fit; otherwise column 5 holds the four
                // corrections.
                if (JFC(m_fNormalA, 4) == true) return; //error outside unit control range 


                //修正正規方程式內的a,b的估計值,由2開始                
                Param[0] = Param[0] + m_fNormalA[1, 5]; // Param(0) is a
                Param[1] = Param[1] + m_fNormalA[2, 5]; // Param(1) is b
                Param[2] = Param[2] + m_fNormalA[3, 5]; // Param(2) is H0
                Param[3] = Param[3] + m_fNormalA[4, 5]; // Param(3) is Di+Ui 

                //判斷修正是否成功，成功則結束回歸
                if (Math.Abs(m_fNormalA[1, 5]) < 0.0001 && //判斷修正量
                   Math.Abs(m_fNormalA[2, 5]) < 0.0001 &&
                   Math.Abs(m_fNormalA[3, 5]) < 0.00001 &&
                   Math.Abs(m_fNormalA[4, 5]) < 0.00001)
                {
                    // The fit has converged when a and b change by under 1e-4 and H0 and X0 by
                    // under 1e-5. Otherwise k reaches 1501 and the fit fails.
                    break; //小於門檻跳出迴圈
                }
            }//end of for 迴圈

            if (k > 1500) return;

            //方程參數ParamaterX0
            m_fFunctionsParamaters[FunctionsN, 1] = Param[0];
            m_fFunctionsParamaters[FunctionsN, 2] = Param[1];
            RegressY0[FunctionsN] = Param[2];
            // The fitted H0 and X0 replace RegressY0 and RegressX0 before CalculatMeanY and the
            // residual pass read them.
            RegressX0[FunctionsN] = Param[3];

            //各組觀測點的平均下陷值=H0(start)-Mean(H)
            CalculatMeanY(FunctionsN);

            //平差後的各點殘差和 
            double sum_hC = 0.0;

            //平差後的各點矯正值和
            double sum_RY = 0.0;

            //從第一筆開始
            for (TSettlementPointData REnd = m_pRegressEndPoint, R = m_pRegressStartPoint;
                R != REnd.Next; R = R.Next)
            {
                t = R.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];//時間進度
                s = RegressY0[FunctionsN] - R.ThisData.H;//距離原始起始高程的總累積下陷值

                h = Param[1] + Param[0] * t;//

                // A near-zero denominator returns here after the parameters are already stored,
                // but with slot 0 still 0.
                if (Math.Abs(h) < 0.00001) return;
                HC = t / h;

                // The residual compares the drop H0 - H with t/(b + a·t). For a = 0.1, b = 2 and t
                // = 10 the curve gives 10/3 ≈ 3.33.
                double v = s - HC;//得到殘差
                sum_hC += v * v;// 已經加總所有平差後的殘差和
                sum_RY += (s - m_fMeanY[FunctionsN]) * //除了平差後的各點矯正值和沒有殘差值
                    (s - m_fMeanY[FunctionsN]);


            }

            //判斷回歸函式的精度，並由中誤差（估値）計算出相關指標
            if (m_iRegressPointsNo - 4 > 0)
            {
                //已經加總所有平差後的殘差平方和
                //再除以(觀測値個數-4)後開根號
                //最小二乘法中誤差估値
                HC = Math.Sqrt(sum_hC / (m_iRegressPointsNo - 4));  // m_Std // [va]/(總觀測值個數-必要觀測值個數)

                //每一個参数(滞后效应回归系数或温度系数)估计值的标准差
                m_fFunctionsParamaters[FunctionsN, 6] = HC; // m_Std

                // N - 4 degrees of freedom apply. Errors for a and b come from the first two
                // diagonal entries of m_fNormalA after JFC.
                m_fFunctionsParamaters[FunctionsN, 7] = HC * 
                    Math.Sqrt(Math.Abs(m_fNormalA[1, 1])); // m_StdN0

                m_fFunctionsParamaters[FunctionsN, 8] = HC *
                    Math.Sqrt(Math.Abs(m_fNormalA[2, 2])); // m_StdN1

            }
            else
            {
                // With exactly four points, 99.99 fills slots 6 to 8.
                m_fFunctionsParamaters[FunctionsN, 6] = 99.99;

                m_fFunctionsParamaters[FunctionsN, 7] = 99.99;

                m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
            }

            //計算複相關係數
            if (sum_hC < 0.00001)
                m_fFunctionsParamaters[FunctionsN, 12] = 1.0;// m_Coefficient

            else if (sum_RY < 0.00001)
                m_fFunctionsParamaters[FunctionsN, 12] = 0.0;// m_Coefficient

            else
            {
                HC = 1 - sum_hC / sum_RY;

                if (HC > 0)
                {                    
                    // R = √(1 - SSE/SST) when positive, and 0.618 below is the acceptance
                    // threshold.
                    m_fFunctionsParamaters[FunctionsN, 12] = 
                        Math.Sqrt(1 - sum_hC / sum_RY); //複相關係數R
                }
                else
                    m_fFunctionsParamaters[FunctionsN, 12] = 0.0;
            }

            //相關係數小於0.618，無相關，使函式不適用
            if (m_fFunctionsParamaters[FunctionsN, 12] < 0.618) return;

            //回歸函式得分
            m_fFunctionsParamaters[FunctionsN, 0] = 100.0; //m_Score

            //分散比率：已解釋（殘差的）變異數除以未解釋（殘差的）變異數
            sum_hC = m_fFunctionsParamaters[FunctionsN, 12] * //(R)^2
                     m_fFunctionsParamaters[FunctionsN, 12];
            //(方差解釋率)/(方差未解釋率)*測量點數
            //相對誤差來判定【可解釋誤差】是不是比【不可解釋誤差】還要大。                           
            if (Math.Abs(1 - sum_hC) > 0.00001)
                m_fFunctionsParamaters[FunctionsN, 13] =
                    sum_hC * (m_iRegressPointsNo - 4) / (1 - sum_hC);
            else
                m_fFunctionsParamaters[FunctionsN, 13] = 0.0;         
        }

    }//class
}//namespace
