/*
 * Fits curve models of the measured value H against a shifted time x = Days × m_fRegDays + offset,
 * over the linked run of points from m_pRegressStartPoint through m_pRegressEndPoint inclusive.
 * Each method gets starting values from a straight-line least-squares fit of a transformed form of
 * the model. It then refines all parameters, including the offset, with damped Gauss–Newton passes
 * that build normal equations in m_fNormalA and hand them to JFC. Results go into row FunctionsN
 * of m_fFunctionsParamaters and into RegressX0/RegressY0, which must hold usable starting offsets
 * before the call. After CalculatMeanY, a residual pass sets the error terms, the correlation
 * (index 12) and the flag at index 0.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Imaging;
using MySql.Data.MySqlClient;

using Settlement10x;

namespace Settlement10x
{
    public partial class SPWY_LineMapForm : System.Windows.Forms.Form
    {
        //*****************LOG*****************
        private void RegressFunctions7(int FunctionsN)				//y=a+b/ln(x+x0) 
        {
            int k, i, j;
            double wtf, wtH, d;
            double[] x = new double[4];
            double[] dQd = new double[5];

            // The success flag is cleared first, so every early return below leaves the fit marked
            // as failed; only the end of the method, with correlation at least 0.618, sets it to
            // 100.
            m_fFunctionsParamaters[FunctionsN, 0] = 0;		//ĽĆËă×îĐˇ¶ţłËÖ±Ďß
            // This model has three parameters (a, b, x0), so fewer than three points cannot
            // determine it.
            if (m_iRegressPointsNo < 3) return;		//µ«ÄŁĐÍÓĐšÜ¶ŕ˛ÎĘýŁŹÖÁÉŮÓÐÁú·ÇÏßĐÔµă˛ĹżÉĽĆËă
            double H = 0, T = 0;
            double R = 0, S = 0;
            // The walk stops at m_pRegressEndPoint.Next, so the end point is included; the
            // formulas assume m_iRegressPointsNo equals the number of nodes walked.
            TSettlementPointData cp = m_pRegressStartPoint;
            while (cp != m_pRegressEndPoint.Next)
            {
                // Linearised form: with X = 1/ln(x+x0) and Y = RegressY0 − H, the model is a
                // straight line Y = a + bX, and these are its sums ΣX, ΣY, ΣX² and ΣXY.
                wtf = 1 / Math.Log(cp.ThisData.Days * m_fRegDays + RegressX0[FunctionsN]);
                wtH = RegressY0[FunctionsN] - cp.ThisData.H;

                H += wtf;
                T += wtH;
                R += wtf * wtf;
                S += wtf * wtH;
                cp = cp.Next;
            }

            // Determinant n·ΣX² − (ΣX)² of the straight-line normal equations; it is near zero
            // when all X values are nearly equal, and the method then gives up.
            d = m_iRegressPointsNo * R - H * H;
            if (Math.Abs(d) < 0.000001) return;
            // Ordinary least-squares intercept (ΣX²·ΣY − ΣX·ΣXY)/d and slope (n·ΣXY − ΣX·ΣY)/d,
            // used only as the starting point; x[2] starts from the current offset.
            wtf = (R * T - H * S) / d;
            wtH = (m_iRegressPointsNo * S - H * T) / d;

            x[0] = wtf;
            x[1] = wtH;
            x[2] = RegressX0[FunctionsN];
            // At most 1501 Gauss–Newton passes; each one rebuilds the normal equations from
            // scratch at the current x.
            for (k = 0; k < 1501; k++)
            {
                // The whole 7×7 block is cleared because it is shared with the other fits; this
                // fit uses rows 1–3 with the right-hand side in column 4.
                for (i = 0; i < 7; i++) for (j = 0; j < 7; j++) m_fNormalA[i, j] = 0;
                cp = m_pRegressStartPoint;
                while (cp != m_pRegressEndPoint.Next)
                {
                    wtf = cp.ThisData.Days * m_fRegDays + x[2];
                    wtH = RegressY0[FunctionsN] - cp.ThisData.H;
                    // ln(t) must stay clear of zero for 1/ln(t) to be usable, so the fit is
                    // abandoned once any shifted time falls below 1.0001 (for example t = 1 would
                    // give ln t = 0).
                    if (wtf < 1.0001) return;

                    try
                    {
                        d = Math.Log(wtf);
                        // Partial derivatives of a + b/ln(t) with respect to a, b and the offset:
                        // 1, 1/ln t and −b/(t·ln²t).
                        dQd[1] = 1;
                        dQd[2] = 1 / d;
                        dQd[3] = -x[1] / (wtf * d * d);
                        // Residual of H against the current model; products of the derivatives
                        // with it and with each other build JᵀJ and Jᵀr.
                        T = cp.ThisData.H - (x[0] + x[1] / d);

                        for (i = 1; i < 4; i++)
                        {
                            m_fNormalA[i, 4] = m_fNormalA[i, 4] + dQd[i] * T;
                            for (j = 1; j < 4; j++) m_fNormalA[i, j] = m_fNormalA[i, j] + dQd[i] * dQd[j];
                        }
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    cp = cp.Next;
                }
                // A small positive amount on each diagonal term damps the step; because JᵀJ is a
                // sum of outer products, this also makes the matrix positive definite when the
                // columns are nearly dependent.
                m_fNormalA[1, 1] = m_fNormalA[1, 1] + 0.0001;
                m_fNormalA[2, 2] = m_fNormalA[2, 2] + 0.0001;
                m_fNormalA[3, 3] = m_fNormalA[3, 3] + 0.0001;
                // A true result from JFC abandons the fit; otherwise column 4 is read as the
                // correction for each parameter.
                if (JFC(m_fNormalA, 3)) return;
                x[0] = x[0] + m_fNormalA[1, 4];
                x[1] = x[1] + m_fNormalA[2, 4];
                x[2] = x[2] + m_fNormalA[3, 4];
                // The loop stops once all three corrections are below 0.0001.
                if (Math.Abs(m_fNormalA[1, 4]) < 0.0001 && Math.Abs(m_fNormalA[2, 4]) < 0.0001 && Math.Abs(m_fNormalA[3, 4]) < 0.0001)
                {
                    break;
                }
            }

            // k reaches 1501 only when no pass converged, and then nothing is stored.
            if (k > 1500) return;
            // The iteration fitted H ≈ x0 + x1/ln t, so the signs are flipped and RegressY0 is set
            // to 0, making RegressY0 − H = p1 + p2/ln(t) with p1 = −x[0] and p2 = −x[1].
            m_fFunctionsParamaters[FunctionsN, 1] = -x[0];
            m_fFunctionsParamaters[FunctionsN, 2] = -x[1];
            RegressX0[FunctionsN] = x[2];
            RegressY0[FunctionsN] = 0;

            // CalculatMeanY runs after the new offsets are stored, so whatever it computes sees
            // the fitted RegressX0 and RegressY0.
            CalculatMeanY(FunctionsN);
            R = 0;
            S = 0;
            cp = m_pRegressStartPoint;
            while (cp != m_pRegressEndPoint.Next)
            {
                wtf = cp.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                wtH = RegressY0[FunctionsN] - cp.ThisData.H;
                // R collects the squared residuals of H against the fitted curve, and S the
                // squared spread of RegressY0 − H about m_fMeanY.
                T = cp.ThisData.H - (x[0] + x[1] / Math.Log(wtf));
                R += T * T;
                S += (wtH - m_fMeanY[FunctionsN]) * (wtH - m_fMeanY[FunctionsN]);
                cp = cp.Next;
            }

            // Residual standard error sqrt(R/(n−3)); indexes 7 and 8 scale it by the square roots
            // of the first two diagonal entries that JFC left in m_fNormalA. For n = 3 there is no
            // degree of freedom left, and 99.99 is stored instead.
            if (m_iRegressPointsNo - 3 > 0)
            {
                wtH = Math.Sqrt(R / (m_iRegressPointsNo - 3));
                m_fFunctionsParamaters[FunctionsN, 6] = wtH;
                m_fFunctionsParamaters[FunctionsN, 7] = wtH * Math.Sqrt(Math.Abs(m_fNormalA[1, 1]));
                m_fFunctionsParamaters[FunctionsN, 8] = wtH * Math.Sqrt(Math.Abs(m_fNormalA[2, 2]));
            }
            else
            {
                m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
            }

            // Correlation r = sqrt(1 − R/S), clamped to 0 when R ≥ S; for example R = 2 and S = 8
            // give sqrt(0.75) ≈ 0.866.
            if (R < 0.00001) m_fFunctionsParamaters[FunctionsN, 12] = 1;
            else if (S < 0.00001) m_fFunctionsParamaters[FunctionsN, 12] = 0;
            else
            {
                wtH = (1 - (R / S));
                if (wtH > 0) m_fFunctionsParamaters[FunctionsN, 12] = Math.Sqrt(1 - (R / S));
                else m_fFunctionsParamaters[FunctionsN, 12] = 0;
            }

            // Below 0.618 the flag stays 0, although parameters and error terms have already been
            // stored.
            if (m_fFunctionsParamaters[FunctionsN, 12] < 0.618) return;
            m_fFunctionsParamaters[FunctionsN, 0] = 100;
            R = m_fFunctionsParamaters[FunctionsN, 12] * m_fFunctionsParamaters[FunctionsN, 12];
            // Index 13 is r²(n − 3)/(1 − r²); with r² = 0.75 and n = 10 it is 0.75·7/0.25 = 21.
            // When r² is within 0.00001 of 1 it is set to 0 to avoid dividing by zero.
            if (Math.Abs(1 - R) > 0.00001) m_fFunctionsParamaters[FunctionsN, 13] = R * (m_iRegressPointsNo - 3) / (1 - R);
            else m_fFunctionsParamaters[FunctionsN, 13] = 0;
        }

        //*****************LOG*****************
        private void RegressFunctions8(int FunctionsN)				//y=a-b*ln(x+x0)
        {
            int k, i, j;
            double wtf, wtH, d;
            double[] x = new double[3];
            double[] dQd = new double[4];

            // The flag is cleared first, so any failed path below leaves it at 0.
            m_fFunctionsParamaters[FunctionsN, 0] = 0;		//ĽĆËă×îĐˇ¶ţłËÖ±Ďß
            if (m_iRegressPointsNo < 3) return;		//µ«ÄŁĐÍÓĐšÜ¶ŕ˛ÎĘýŁ¬ÖÁÉŮÓÐÁú·ÇÏßĐÔµă˛ĹżÉĽĆËă
            double H = 0, T = 0;
            double R = 0, S = 0;
            TSettlementPointData cp = m_pRegressStartPoint;
            while (cp != m_pRegressEndPoint.Next)
            {
                // Linearised seed: the straight line is fitted to Y = RegressY0 − H against X =
                // ln(x+x0).
                wtf = Math.Log(cp.ThisData.Days * m_fRegDays + RegressX0[FunctionsN]);
                wtH = RegressY0[FunctionsN] - cp.ThisData.H;

                H += wtf;
                T += wtH;
                R += wtf * wtf;
                S += wtf * wtH;
                cp = cp.Next;
            }

            // Same intercept and slope formulas as the reciprocal-log fit; a near-zero determinant
            // ends the method.
            d = m_iRegressPointsNo * R - H * H;
            if (Math.Abs(d) < 0.000001) return;
            wtf = (R * T - H * S) / d;
            wtH = (m_iRegressPointsNo * S - H * T) / d;

            x[0] = wtf;
            x[1] = wtH;
            x[2] = RegressX0[FunctionsN];
            for (k = 0; k < 1501; k++)
            {
                for (i = 0; i < 7; i++) for (j = 0; j < 7; j++) m_fNormalA[i, j] = 0;
                cp = m_pRegressStartPoint;
                while (cp != m_pRegressEndPoint.Next)
                {
                    wtf = cp.ThisData.Days * m_fRegDays + x[2];
                    // A negative shifted time ends the fit, since the logarithm is undefined
                    // there.
                    if (wtf < 0) return;

                    try
                    {
                        d = Math.Log(wtf);
                        // Derivatives of a − b·ln t with respect to a, b and the offset: 1, −ln t
                        // and −b/t.
                        dQd[1] = 1;
                        dQd[2] = -d;
                        dQd[3] = -x[1] / wtf;
                        T = cp.ThisData.H - (x[0] - x[1] * d);

                        for (i = 1; i < 4; i++)
                        {
                            m_fNormalA[i, 4] = m_fNormalA[i, 4] + dQd[i] * T;
                            for (j = 1; j < 4; j++) m_fNormalA[i, j] = m_fNormalA[i, j] + dQd[i] * dQd[j];
                        }
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    cp = cp.Next;
                }
                // The damping differs per parameter, with the largest (0.1) on the offset, which
                // makes offset steps the smallest of the three.
                m_fNormalA[1, 1] = m_fNormalA[1, 1] + 0.0001;
                m_fNormalA[2, 2] = m_fNormalA[2, 2] + 0.00001;
                m_fNormalA[3, 3] = m_fNormalA[3, 3] + 0.1;     //ĘÔ
                if (JFC(m_fNormalA, 3)) return;
                x[0] = x[0] + m_fNormalA[1, 4];
                x[1] = x[1] + m_fNormalA[2, 4];
                x[2] = x[2] + m_fNormalA[3, 4];
                if (Math.Abs(m_fNormalA[1, 4]) < 0.0001 && Math.Abs(m_fNormalA[2, 4]) < 0.0001 && Math.Abs(m_fNormalA[3, 4]) < 0.0001)
                {
                    break;
                }
            }

            if (k > 1500) return;
            // The fitted intercept moves into RegressY0 and index 1 becomes 0, so RegressY0 − H =
            // x1·ln(t + RegressX0).
            m_fFunctionsParamaters[FunctionsN, 1] = 0;
            m_fFunctionsParamaters[FunctionsN, 2] = x[1];
            RegressX0[FunctionsN] = x[2];
            RegressY0[FunctionsN] = x[0];
            // x[0] is zeroed so the residual pass below measures RegressY0 − H against x1·ln(t)
            // alone, in line with the stored form.
            x[0] = 0;

            CalculatMeanY(FunctionsN);
            R = 0;
            S = 0;
            cp = m_pRegressStartPoint;
            while (cp != m_pRegressEndPoint.Next)
            {
                wtf = cp.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                wtH = RegressY0[FunctionsN] - cp.ThisData.H;
                d = Math.Log(wtf);
                // This is the negative of H − (intercept − x1·ln t), so its square equals the fit
                // residual squared.
                T = wtH - (x[0] + x[1] * d);
                R += T * T;
                S += (wtH - m_fMeanY[FunctionsN]) * (wtH - m_fMeanY[FunctionsN]);
                cp = cp.Next;
            }

            // Same error statistics as above with three parameters; 99.99 marks the case n = 3.
            if (m_iRegressPointsNo - 3 > 0)
            {
                wtH = Math.Sqrt(R / (m_iRegressPointsNo - 3));
                m_fFunctionsParamaters[FunctionsN, 6] = wtH;
                m_fFunctionsParamaters[FunctionsN, 7] = wtH * Math.Sqrt(Math.Abs(m_fNormalA[1, 1]));
                m_fFunctionsParamaters[FunctionsN, 8] = wtH * Math.Sqrt(Math.Abs(m_fNormalA[2, 2]));
            }
            else
            {
                m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
            }

            if (R < 0.00001) m_fFunctionsParamaters[FunctionsN, 12] = 1;
            else if (S < 0.00001) m_fFunctionsParamaters[FunctionsN, 12] = 0;
            else
            {
                wtH = (1 - (R / S));
                if (wtH > 0) m_fFunctionsParamaters[FunctionsN, 12] = Math.Sqrt(1 - (R / S));
                else m_fFunctionsParamaters[FunctionsN, 12] = 0;
            }

            // Same 0.618 threshold and r²(n−3)/(1−r²) statistic as the other three-parameter fit.
            if (m_fFunctionsParamaters[FunctionsN, 12] < 0.618) return;
            m_fFunctionsParamaters[FunctionsN, 0] = 100;
            R = m_fFunctionsParamaters[FunctionsN, 12] * m_fFunctionsParamaters[FunctionsN, 12];
            if (Math.Abs(1 - R) > 0.00001) m_fFunctionsParamaters[FunctionsN, 13] = R * (m_iRegressPointsNo - 3) / (1 - R);
            else m_fFunctionsParamaters[FunctionsN, 13] = 0;
        }

        //*****************Hyperbola*****************
        private void RegressFunctions9(int FunctionsN)
        {
            int k, i, j;
            double wtf, wtD, wtH;
            double[] x = new double[4];
            double[] dQd = new double[5];

            // The flag is cleared first; this model has four parameters (a, b, c, x0), so at least
            // four points are needed.
            m_fFunctionsParamaters[FunctionsN, 0] = 0;	//ĽĆËă×îĐˇ¶ţłËÖ±Ďß
            if (m_iRegressPointsNo < 4) return; 	//µ«ÄŁĐÍÓĐšÜ¶ŕ˛ÎĘýŁ¬ÖÁÉŮÓÐÁú·ÇÏßĐÔµă˛ĹżÉĽĆËă
            double D = 0, T = 0;
            double R = 0, S = 0;
            TSettlementPointData cp = m_pRegressStartPoint;
            while (cp != m_pRegressEndPoint.Next)
            {
                // Linearised seed: 1/(RegressY0 − H) = a + b/x is a straight line in 1/x, which is
                // the same curve as RegressY0 − H = x/(b + a·x).
                wtf = 1 / (cp.ThisData.Days * m_fRegDays + RegressX0[FunctionsN]);
                wtD = 1 / (RegressY0[FunctionsN] - cp.ThisData.H);
                D += wtf;
                T += wtD;
                R += wtf * wtf;
                S += wtf * wtD;
                cp = cp.Next;
            }
            // Straight-line determinant; near zero means all 1/x values are nearly equal.
            wtH = m_iRegressPointsNo * R - D * D;
            if (Math.Abs(wtH) < 0.000001) return;
            wtf = (R * T - D * S) / wtH;
            wtD = (m_iRegressPointsNo * S - D * T) / wtH;
            // The intercept and slope of the reciprocal line seed a and b directly, and c and x0
            // start from the stored offsets.
            x[0] = wtf;  //a
            x[1] = wtD;  //b
            x[2] = RegressY0[FunctionsN];    //c
            x[3] = RegressX0[FunctionsN];    //x0
            for (k = 0; k < 1501; k++)
            {
                for (i = 0; i < 7; i++) for (j = 0; j < 7; j++) m_fNormalA[i, j] = 0;
                cp = m_pRegressStartPoint;
                while (cp != m_pRegressEndPoint.Next)
                {
                    wtf = cp.ThisData.Days * m_fRegDays + x[3];  //x
                    // Square of the denominator b + a·x; for example a = 0.01, b = 2, x = 100 give
                    // 3² = 9, and RegressY0 − H = 100/3.
                    wtD = (x[1] + x[0] * wtf) * (x[1] + x[0] * wtf);   //(x[1]+x[0]*wtf)^2
                    try
                    {
                        // A denominator near zero would make every derivative blow up, so the fit
                        // is abandoned.
                        if (wtD < 0.0000001) return;
                        // Derivatives of c − x/(b + a·x) with respect to a, b, c and the offset:
                        // x²/D, x/D, 1 and −b/D, with D the squared denominator.
                        dQd[1] = wtf * wtf / wtD;
                        dQd[2] = wtf / wtD;
                        dQd[3] = 1;
                        dQd[4] = -x[1] / wtD;
                        wtH = cp.ThisData.H - (x[2] - wtf / (x[1] + x[0] * wtf));    //l
                        // Four parameters use rows 1–4, with the right-hand side in column 5.
                        for (i = 1; i < 5; i++)
                        {
                            m_fNormalA[i, 5] = m_fNormalA[i, 5] + dQd[i] * wtH;
                            for (j = 1; j < 5; j++) m_fNormalA[i, j] = m_fNormalA[i, j] + dQd[i] * dQd[j];
                        }
                    }
                    catch (Exception) { return; }
                    cp = cp.Next;
                }
                // Heavier damping on a and b (0.01) than on c and the offset (0.0001).
                m_fNormalA[1, 1] = m_fNormalA[1, 1] + 0.01;
                m_fNormalA[2, 2] = m_fNormalA[2, 2] + 0.01;
                m_fNormalA[3, 3] = m_fNormalA[3, 3] + 0.0001;
                m_fNormalA[4, 4] = m_fNormalA[4, 4] + 0.0001;
                if (JFC(m_fNormalA, 4)) return;
                x[0] = x[0] + m_fNormalA[1, 5];
                x[1] = x[1] + m_fNormalA[2, 5];
                x[2] = x[2] + m_fNormalA[3, 5];
                x[3] = x[3] + m_fNormalA[4, 5];
                // Convergence needs 0.0001 on a and b but a tighter 0.00001 on c and the offset.
                if (Math.Abs(m_fNormalA[1, 5]) < 0.0001 && Math.Abs(m_fNormalA[2, 5]) < 0.0001 && Math.Abs(m_fNormalA[3, 5]) < 0.00001 && Math.Abs(m_fNormalA[4, 5]) < 0.00001)
                {
                    break;
                }
            }
            if (k > 1500) return;
            // Unlike the log fits, the parameters are stored without sign changes, because c goes
            // directly into RegressY0.
            m_fFunctionsParamaters[FunctionsN, 1] = x[0];
            m_fFunctionsParamaters[FunctionsN, 2] = x[1];
            RegressY0[FunctionsN] = x[2];
            RegressX0[FunctionsN] = x[3];

            CalculatMeanY(FunctionsN);
            R = 0;
            S = 0;
            cp = m_pRegressStartPoint;
            while (cp != m_pRegressEndPoint.Next)
            {
                wtf = cp.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                wtD = RegressY0[FunctionsN] - cp.ThisData.H;
                // Returning here leaves the flag at 0, even though the parameters and offsets
                // above have already been stored.
                if (Math.Abs(x[1] + x[0] * wtf) < 0.00001) return;
                wtH = wtD - (wtf / (x[1] + x[0] * wtf));
                R += wtH * wtH;
                S += (wtD - m_fMeanY[FunctionsN]) * (wtD - m_fMeanY[FunctionsN]);
                cp = cp.Next;
            }

            // Error statistics use n − 4 degrees of freedom; 99.99 marks n = 4.
            if (m_iRegressPointsNo - 4 > 0)
            {
                wtD = Math.Sqrt(R / (m_iRegressPointsNo - 4));
                m_fFunctionsParamaters[FunctionsN, 6] = wtD;

                m_fFunctionsParamaters[FunctionsN, 7] = wtD * Math.Sqrt(Math.Abs(m_fNormalA[1, 1]));
                m_fFunctionsParamaters[FunctionsN, 8] = wtD * Math.Sqrt(Math.Abs(m_fNormalA[2, 2]));
            }
            else
            {
                m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
            }

            if (R < 0.00001) m_fFunctionsParamaters[FunctionsN, 12] = 1;
            else if (S < 0.00001) m_fFunctionsParamaters[FunctionsN, 12] = 0;
            else
            {
                wtD = (1 - (R / S));
                if (wtD > 0) m_fFunctionsParamaters[FunctionsN, 12] = Math.Sqrt(1 - (R / S));
                else m_fFunctionsParamaters[FunctionsN, 12] = 0;
            }

            if (m_fFunctionsParamaters[FunctionsN, 12] < 0.618) return;
            m_fFunctionsParamaters[FunctionsN, 0] = 100;
            R = m_fFunctionsParamaters[FunctionsN, 12] * m_fFunctionsParamaters[FunctionsN, 12];
            // r²(n − 4)/(1 − r²), set to 0 when r² is effectively 1.
            if (Math.Abs(1 - R) > 0.00001) m_fFunctionsParamaters[FunctionsN, 13] = R * (m_iRegressPointsNo - 4) / (1 - R);
            else m_fFunctionsParamaters[FunctionsN, 13] = 0;
        }

        //*****************fulicurve*****************
        private void RegressFunctions10(int FunctionsN)
        {
            int k, i, j;
            double wtf, wtD, wtH;
            double[] x = new double[4];
            double[] dQd = new double[5];

            // The flag is cleared first; four parameters (a, b, c, x0) need at least four points.
            m_fFunctionsParamaters[FunctionsN, 0] = 0;	//ĽĆËă×îĐˇ¶ţłËÖ±Ďß
            if (m_iRegressPointsNo < 4) return; 	//µ«ÄŁĐÍÓĐšÜ¶ŕ˛ÎĘýŁ¬ÖÁÉŮÓÐÁú·ÇÏßĐÔµă˛ĹżÉĽĆËă
            double D = 0, T = 0;
            double R = 0, S = 0;
            TSettlementPointData cp = m_pRegressStartPoint;
            while (cp != m_pRegressEndPoint.Next)
            {
                // Same reciprocal straight line as the hyperbola seed, but read for the form
                // RegressY0 − H = a·x/(b + x), whose reciprocal is 1/a + (b/a)/x.
                wtf = 1 / (cp.ThisData.Days * m_fRegDays + RegressX0[FunctionsN]);
                wtD = 1 / (RegressY0[FunctionsN] - cp.ThisData.H);
                D += wtf;
                T += wtD;
                R += wtf * wtf;
                S += wtf * wtD;
                cp = cp.Next;
            }
            wtH = m_iRegressPointsNo * R - D * D;
            if (Math.Abs(wtH) < 0.000001) return;
            wtf = (R * T - D * S) / wtH;
            wtD = (m_iRegressPointsNo * S - D * T) / wtH;
            // The intercept is inverted next, so a near-zero intercept ends the fit.
            if (Math.Abs(wtf) < 0.000001) return;
            // a = 1/intercept and b = slope·a; for example intercept 0.02 and slope 0.5 give a =
            // 50 and b = 25.
            x[0] = 1 / wtf;
            x[1] = wtD * x[0];
            x[2] = RegressY0[FunctionsN];
            x[3] = RegressX0[FunctionsN];
            for (k = 0; k < 1501; k++)
            {
                for (i = 0; i < 7; i++) for (j = 0; j < 7; j++) m_fNormalA[i, j] = 0;
                cp = m_pRegressStartPoint;
                while (cp != m_pRegressEndPoint.Next)
                {
                    wtf = cp.ThisData.Days * m_fRegDays + x[3];  //x
                    // b + x must stay positive for the model to hold, so a value below 0.000001
                    // ends the fit; this loop has no try/catch.
                    wtD = x[1] + wtf;
                    if (wtD < 0.000001) return;
                    // Derivatives of c − a·x/(b + x) with respect to a, b, c and the offset:
                    // −x/(b+x), a·x/(b+x)², 1 and −a·b/(b+x)².
                    dQd[1] = -wtf / wtD;
                    dQd[2] = x[0] * wtf / (wtD * wtD);
                    dQd[3] = 1;
                    dQd[4] = -x[0] * x[1] / (wtD * wtD);
                    wtH = cp.ThisData.H - (x[2] - x[0] * wtf / wtD);    //l
                    for (i = 1; i < 5; i++)
                    {
                        m_fNormalA[i, 5] = m_fNormalA[i, 5] + dQd[i] * wtH;
                        for (j = 1; j < 5; j++) m_fNormalA[i, j] = m_fNormalA[i, j] + dQd[i] * dQd[j];
                    }
                    cp = cp.Next;
                }
                // Same per-parameter damping as the hyperbola fit: 0.01 on a and b, and 0.0001 on
                // c and the offset.
                m_fNormalA[1, 1] = m_fNormalA[1, 1] + 0.01;
                m_fNormalA[2, 2] = m_fNormalA[2, 2] + 0.01;
                m_fNormalA[3, 3] = m_fNormalA[3, 3] + 0.0001;
                m_fNormalA[4, 4] = m_fNormalA[4, 4] + 0.0001;
                if (JFC(m_fNormalA, 4)) return;
                x[0] = x[0] + m_fNormalA[1, 5];
                x[1] = x[1] + m_fNormalA[2, 5];
                x[2] = x[2] + m_fNormalA[3, 5];
                x[3] = x[3] + m_fNormalA[4, 5];
                if (Math.Abs(m_fNormalA[1, 5]) < 0.0001 && Math.Abs(m_fNormalA[2, 5]) < 0.0001 && Math.Abs(m_fNormalA[3, 5]) < 0.00001 && Math.Abs(m_fNormalA[4, 5]) < 0.00001)
                {
                    break;
                }
            }
            // Without convergence within 1501 passes nothing is stored.
            if (k > 1500) return;
            m_fFunctionsParamaters[FunctionsN, 1] = x[0];
            m_fFunctionsParamaters[FunctionsN, 2] = x[1];
            RegressY0[FunctionsN] = x[2];
            RegressX0[FunctionsN] = x[3];

            CalculatMeanY(FunctionsN);
            R = 0;
            S = 0;
            cp = m_pRegressStartPoint;
            while (cp != m_pRegressEndPoint.Next)
            {
                wtf = cp.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                wtD = RegressY0[FunctionsN] - cp.ThisData.H;
                // The same positivity guard as in the iteration; a failure here returns after the
                // parameters are already stored, leaving the flag at 0.
                wtH = x[1] + wtf;
                if (wtH < 0.000001) return;
                wtH = wtD - x[0] * wtf / wtH;
                R += wtH * wtH;
                S += (wtD - m_fMeanY[FunctionsN]) * (wtD - m_fMeanY[FunctionsN]);
                cp = cp.Next;
            }

            // n − 4 degrees of freedom; 99.99 marks n = 4.
            if (m_iRegressPointsNo - 4 > 0)
            {
                wtD = Math.Sqrt(R / (m_iRegressPointsNo - 4));
                m_fFunctionsParamaters[FunctionsN, 6] = wtD;

                m_fFunctionsParamaters[FunctionsN, 7] = wtD * Math.Sqrt(Math.Abs(m_fNormalA[1, 1]));
                m_fFunctionsParamaters[FunctionsN, 8] = wtD * Math.Sqrt(Math.Abs(m_fNormalA[2, 2]));
            }
            else
            {
                m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
            }

            if (R < 0.00001) m_fFunctionsParamaters[FunctionsN, 12] = 1;
            else if (S < 0.00001) m_fFunctionsParamaters[FunctionsN, 12] = 0;
            else
            {
                wtD = (1 - (R / S));
                if (wtD > 0) m_fFunctionsParamaters[FunctionsN, 12] = Math.Sqrt(1 - (R / S));
                else m_fFunctionsParamaters[FunctionsN, 12] = 0;
            }

            // Same 0.618 threshold and statistic as the hyperbola fit.
            if (m_fFunctionsParamaters[FunctionsN, 12] < 0.618) return;
            m_fFunctionsParamaters[FunctionsN, 0] = 100;
            R = m_fFunctionsParamaters[FunctionsN, 12] * m_fFunctionsParamaters[FunctionsN, 12];
            if (Math.Abs(1 - R) > 0.00001) m_fFunctionsParamaters[FunctionsN, 13] = R * (m_iRegressPointsNo - 4) / (1 - R);
            else m_fFunctionsParamaters[FunctionsN, 13] = 0;
        }

        //*****************ąýÔŘÇúĎßŁ¨żŞ1/4T*****************
        private void RegressFunctions11(int FunctionsN)				//y=a*x*e^(bx)+c
        {
            int k, i, j;
            double wtf, wtH, d;
            double[] x = new double[4];
            double[] dQd = new double[5];
            // The flag is cleared first, and four parameters (a, b, c, x0) need at least four
            // points.
            m_fFunctionsParamaters[FunctionsN, 0] = 0;
            if (m_iRegressPointsNo < 4) return;
            double H = 0, T = 0;
            double R = 0, S = 0;
            TSettlementPointData cp = m_pRegressStartPoint;
            while (cp != m_pRegressEndPoint.Next)
            {
                wtf = cp.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];//x
                wtH = RegressY0[FunctionsN] - cp.ThisData.H;//l

                // Linearised seed: ln((RegressY0 − H)/x) = ln a + b·x is straight in x, which
                // assumes (RegressY0 − H)/x is positive at every point.
                wtH = Math.Log(wtH / wtf);
                H += wtf;
                T += wtH;
                R += wtf * wtf;
                S += wtf * wtH;
                cp = cp.Next;
            }

            // Straight-line determinant in x itself; near zero means the shifted times are nearly
            // all equal.
            d = m_iRegressPointsNo * R - H * H;
            if (Math.Abs(d) < 0.000001) return;
            wtf = (R * T - H * S) / d;
            wtH = (m_iRegressPointsNo * S - H * T) / d;
            // The intercept is ln a, so a is recovered with Exp; b is the slope itself.
            x[0] = Math.Exp(wtf);//a
            x[1] = wtH;//b

            x[2] = RegressY0[FunctionsN];
            x[3] = RegressX0[FunctionsN];
            for (k = 0; k < 1501; k++)
            {
                // Shared 7×7 matrix cleared; rows 1–4 hold the system, with the right-hand side in
                // column 5.
                for (i = 0; i < 7; i++)
                    for (j = 0; j < 7; j++)
                        m_fNormalA[i, j] = 0;
                cp = m_pRegressStartPoint;
                while (cp != m_pRegressEndPoint.Next)
                {
                    wtf = cp.ThisData.Days * m_fRegDays + x[3];  //x
                    // The fit is abandoned when |b·x| exceeds 713, which bounds the exponent
                    // passed to Math.Exp.
                    if (Math.Abs(x[1] * wtf) > 713) return;
                    try
                    {
                        d = Math.Exp(x[1] * wtf);//e^(bx)
                        dQd[1] = -wtf * d;//-x*e^(bx)
                        // Derivative with respect to b is −a·x²·e^(bx), reusing the a-derivative
                        // −x·e^(bx) times a·x.
                        dQd[2] = x[0] * wtf * dQd[1];
                        dQd[3] = 1;
                        // The offset derivative follows from the product rule on x·e^(bx), which
                        // gives e^(bx)(1 + b·x).
                        dQd[4] = -x[0] * d * (1.0 + x[1] * wtf);//*(1+bx)
                        T = cp.ThisData.H - (x[2] - x[0] * wtf * d);    //l
                        for (i = 1; i < 5; i++)
                        {
                            m_fNormalA[i, 5] = m_fNormalA[i, 5] + dQd[i] * T;
                            for (j = 1; j < 5; j++)
                                m_fNormalA[i, j] = m_fNormalA[i, j] + dQd[i] * dQd[j];
                        }
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    cp = cp.Next;
                }
                // Each parameter gets its own damping, from 0.01 on b down to 0.000001 on the
                // offset.
                m_fNormalA[1, 1] = m_fNormalA[1, 1] + 0.001;
                m_fNormalA[2, 2] = m_fNormalA[2, 2] + 0.01;
                m_fNormalA[3, 3] = m_fNormalA[3, 3] + 0.0001;
                m_fNormalA[4, 4] = m_fNormalA[4, 4] + 0.000001;
                if (JFC(m_fNormalA, 4)) return;
                x[0] = x[0] + m_fNormalA[1, 5];
                x[1] = x[1] + m_fNormalA[2, 5];
                x[2] = x[2] + m_fNormalA[3, 5];
                x[3] = x[3] + m_fNormalA[4, 5];

                // Convergence means every correction is below its tolerance.
                if (Math.Abs(m_fNormalA[1, 5]) < 0.0001 && Math.Abs(m_fNormalA[2, 5]) < 0.001 && Math.Abs(m_fNormalA[3, 5]) < 0.001 && Math.Abs(m_fNormalA[4, 5]) < 0.0001)
                {
                    break;
                }
            }
            // k is 1501 only when the loop ran out without meeting the tolerances.
            if (k > 1500) return;
            m_fFunctionsParamaters[FunctionsN, 1] = x[0];
            m_fFunctionsParamaters[FunctionsN, 2] = x[1];
            // c goes into RegressY0 and the offset into RegressX0, so RegressY0 − H = a·x·e^(bx)
            // with x measured from the new offset.
            RegressY0[FunctionsN] = x[2];
            RegressX0[FunctionsN] = x[3];


            CalculatMeanY(FunctionsN);
            R = 0;
            S = 0;
            cp = m_pRegressStartPoint;
            while (cp != m_pRegressEndPoint.Next)
            {
                wtf = cp.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                wtH = RegressY0[FunctionsN] - cp.ThisData.H;
                // Residual of RegressY0 − H against a·x·e^(bx), squared into R; S collects the
                // spread about m_fMeanY.
                d = wtf * Math.Exp(x[1] * wtf);    //x*e^(bx)
                T = wtH - x[0] * d;  //l
                R += T * T;
                S += (wtH - m_fMeanY[FunctionsN]) * (wtH - m_fMeanY[FunctionsN]);
                cp = cp.Next;
            }
            // Residual standard error with n − 4 degrees of freedom, scaled by the first two
            // diagonal terms JFC left in m_fNormalA; 99.99 marks n = 4.
            if (m_iRegressPointsNo - 4 > 0)
            {
                T = Math.Sqrt(R / (m_iRegressPointsNo - 4));
                m_fFunctionsParamaters[FunctionsN, 6] = T;
                m_fFunctionsParamaters[FunctionsN, 7] = T * Math.Sqrt(Math.Abs(m_fNormalA[1, 1]));
                m_fFunctionsParamaters[FunctionsN, 8] = T * Math.Sqrt(Math.Abs(m_fNormalA[2, 2]));
            }
            else
            {
                m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
            }

            // r = sqrt(1 − R/S), with exact fits (R < 0.00001) given 1 and a flat spread (S <
            // 0.00001) given 0.
            if (R < 0.00001) m_fFunctionsParamaters[FunctionsN, 12] = 1;
            else if (S < 0.00001) m_fFunctionsParamaters[FunctionsN, 12] = 0;
            else
            {
                T = (1 - (R / S));
                if (T > 0) m_fFunctionsParamaters[FunctionsN, 12] = Math.Sqrt(1 - (R / S));
                else m_fFunctionsParamaters[FunctionsN, 12] = 0;
            }

            // The flag is set to 100 only at 0.618 or above, and index 13 then gets r²(n − 4)/(1 −
            // r²).
            if (m_fFunctionsParamaters[FunctionsN, 12] < 0.618) return;
            m_fFunctionsParamaters[FunctionsN, 0] = 100;
            R = m_fFunctionsParamaters[FunctionsN, 12] * m_fFunctionsParamaters[FunctionsN, 12];
            if (Math.Abs(1 - R) > 0.00001) m_fFunctionsParamaters[FunctionsN, 13] = R * (m_iRegressPointsNo - 4) / (1 - R);
            else m_fFunctionsParamaters[FunctionsN, 13] = 0;
        }
    }
}
