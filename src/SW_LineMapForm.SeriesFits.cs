/*
 * Fits candidate curves to the settlement heights H over a chosen time span of a building's point
 * list, and also draws a loads line and point marks on the same map. GetRegressRange must run
 * first. It resolves the span into m_pRegressStartPoint, m_pRegressEndPoint and
 * m_iRegressPointsNo, and seeds the per-function offsets RegressX0 and RegressY0 that the fits
 * read. Each RegressFunctionsNN fit walks that node span, builds normal equations in the shared
 * m_fNormalA matrix, solves them with JFC and writes row FunctionsN of m_fFunctionsParamaters. In
 * that row, column 0 is 100 for an accepted fit and 0 otherwise, column 6 holds a residual spread,
 * column 12 a correlation index and column 13 an F-like ratio. RegressFunctions19 then merges the
 * fits listed in m_iRegressDrawingList.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Microsoft.Win32;
using System.Drawing.Imaging;
using System.Drawing.Printing;

namespace Settlement10x
{
    public partial class SW_LineMapForm : Form
    {
        /// <summary>
        /// Fits y = a(1 − e^(b(x + c))) by damped Gauss–Newton, where x = Days·m_fRegDays and y =
        /// −H (RegressY0 is cleared to 0 below). It stores a and b in columns 1 and 2, and c in
        /// RegressX0.
        /// </summary>
        private void RegressFunctions12(int FunctionsN)
        {
            int i, j, k;
            double dx, dy, A, B, C, x1, x2, y1, y2;
            double[] ss = new double[4];
            double[] b = new double[5];

            // Marks the fit as failed up front. Only the end of a successful run sets column 0 to
            // 100, so every early return leaves it at 0.
            m_fFunctionsParamaters[FunctionsN, 0] = 0;
            if (m_iRegressPointsNo < 3) return;

            RegressX0[FunctionsN] = 0;
            // ss[0] keeps the offset that GetRegressRange stored in RegressY0 before it is
            // cleared. The start guess regresses ln(ss[0] + H) linearly on x, so ss[0] + H must be
            // positive for every point.
            ss[0] = RegressY0[FunctionsN];
            RegressY0[FunctionsN] = 0;

            x1 = 0;
            x2 = 0;
            y1 = 0;
            y2 = 0;

            TSettlementPointData ptHDataJ = m_pRegressStartPoint;
            // The span runs from m_pRegressStartPoint through m_pRegressEndPoint inclusive, hence
            // the comparison with the node after the end.
            while (ptHDataJ != m_pRegressEndPoint.Next)
            {
                dx = (ptHDataJ.ThisData.Days) * m_fRegDays + RegressX0[FunctionsN];
                dy = RegressY0[FunctionsN] - ptHDataJ.ThisData.H;
                dy = Math.Log(ss[0] - dy);
                x1 = x1 + dx;
                x2 = x2 + dx * dx;
                y1 = y1 + dy;
                y2 = y2 + dx * dy;

                ptHDataJ = ptHDataJ.Next;
            }
            // B is the determinant n·Σx² − (Σx)² of the straight-line fit; near zero means all
            // points share one x value and no start guess exists.
            B = m_iRegressPointsNo * x2 - x1 * x1;
            if (Math.Abs(B) < 0.000001) return;
            dx = (x2 * y1 - x1 * y2) / B;
            dy = (m_iRegressPointsNo * y2 - x1 * y1) / B;
            // Start values: a = e^intercept, b = slope of the log fit, c = 0.
            ss[0] = Math.Exp(dx);
            ss[1] = dy;
            ss[2] = 0;
            // Allows up to 1501 Gauss–Newton steps. A run that neither converges nor fails leaves
            // k at 1501, and the check after the loop rejects the fit.
            for (k = 0; k <= 1500; k++)
            {
                for (i = 0; i < 7; i++) for (j = 0; j < 7; j++) m_fNormalA[i, j] = 0;
                ptHDataJ = m_pRegressStartPoint;
                while (ptHDataJ != m_pRegressEndPoint.Next)
                {
                    dx = (ptHDataJ.ThisData.Days) * m_fRegDays + ss[2];
                    dy = RegressY0[FunctionsN] - ptHDataJ.ThisData.H;
                    // Abandons the fit once |b·x| exceeds 713, leaving column 0 at 0.
                    if (Math.Abs(ss[1] * dx) > 713) return;
                    try
                    {
                        A = Math.Exp(ss[1] * dx);
                        // b[1..3] are the partial derivatives of the model with respect to a, b
                        // and c, and C is the residual. Rows and columns 1–3 of m_fNormalA
                        // accumulate JᵀJ, and column 4 accumulates Jᵀr.
                        b[1] = 1 - A;
                        b[2] = -ss[0] * A * dx;
                        b[3] = -ss[0] * ss[1] * A;
                        C = dy - ss[0] * (1 - A);
                        for (i = 1; i < 4; i++)
                        {
                            m_fNormalA[i, 4] = m_fNormalA[i, 4] + b[i] * C;
                            for (j = 1; j < 4; j++)
                                m_fNormalA[i, j] = m_fNormalA[i, j] + b[i] * b[j];
                        }
                    }
                    catch (Exception pEx)
                    {
                        return;
                    }
                    ptHDataJ = ptHDataJ.Next;
                }
                // Adds fixed positive amounts to the diagonal, making JᵀJ strictly positive
                // definite and shortening each step; b and c get the larger amounts.
                m_fNormalA[1, 1] = m_fNormalA[1, 1] + 0.0001;
                m_fNormalA[2, 2] = m_fNormalA[2, 2] + 0.1;
                m_fNormalA[3, 3] = m_fNormalA[3, 3] + 0.1;

                // JFC returns true on a near-zero pivot, which ends the fit as failed. On success
                // the step for a, b and c is left in column 4.
                if (JFC(m_fNormalA, 3)) return;

                ss[0] = ss[0] + m_fNormalA[1, 4];
                ss[1] = ss[1] + m_fNormalA[2, 4];
                ss[2] = ss[2] + m_fNormalA[3, 4];

                // Convergence means every correction of this step is smaller than its tolerance.
                if (Math.Abs(m_fNormalA[1, 4]) < 0.0001 && Math.Abs(m_fNormalA[2, 4]) < 0.001 && Math.Abs(m_fNormalA[3, 4]) < 0.001)
                    break;
            }
            // k reaches 1501 only when the loop ran out without the convergence break.
            if (k > 1500) return;

            m_fFunctionsParamaters[FunctionsN, 1] = ss[0];
            m_fFunctionsParamaters[FunctionsN, 2] = ss[1];
            RegressX0[FunctionsN] = ss[2];

            // With RegressY0 now 0, this is the mean of −H, used for the total sum of squares.
            CalculatMeanY(FunctionsN);

            // A collects the residual sum of squares and B the total sum of squares about the
            // mean.
            A = 0;
            B = 0;
            ptHDataJ = m_pRegressStartPoint;
            while (ptHDataJ != m_pRegressEndPoint.Next)
            {
                dx = (ptHDataJ.ThisData.Days) * m_fRegDays + RegressX0[FunctionsN];
                dy = RegressY0[FunctionsN] - ptHDataJ.ThisData.H;
                C = Math.Exp(ss[1] * dx);
                C = dy - ss[0] * (1 - C);
                A = A + C * C;
                B = B + (dy - m_fMeanY[FunctionsN]) * (dy - m_fMeanY[FunctionsN]);

                ptHDataJ = ptHDataJ.Next;
            }
            // With three fitted parameters, column 6 is √(A/(n−3)). Columns 7 and 8 scale it by
            // the square roots of diagonal entries left in m_fNormalA by the last JFC call.
            // Exactly three points give the 99.99 marker instead.
            if (m_iRegressPointsNo - 3 > 0)
            {
                C = Math.Sqrt(A / (m_iRegressPointsNo - 3));
                m_fFunctionsParamaters[FunctionsN, 6] = C;
                m_fFunctionsParamaters[FunctionsN, 7] = C * Math.Sqrt(Math.Abs(m_fNormalA[1, 1]));
                m_fFunctionsParamaters[FunctionsN, 8] = C * Math.Sqrt(Math.Abs(m_fNormalA[2, 2]));
            }
            else
            {
                m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
            }
            // Column 12 is √(1 − A/B). It is forced to 1 for a near-zero residual, and to 0 when
            // the data have no spread or the fit is worse than the mean.
            if (A < 0.00001) m_fFunctionsParamaters[FunctionsN, 12] = 1;
            else if (B < 0.00001) m_fFunctionsParamaters[FunctionsN, 12] = 0;
            else
            {
                C = 1 - A / B;
                if (C > 0) m_fFunctionsParamaters[FunctionsN, 12] = Math.Sqrt(1 - A / B);
                else m_fFunctionsParamaters[FunctionsN, 12] = 0;
            }
            // Fits whose index is below 0.618 stay rejected.
            if (m_fFunctionsParamaters[FunctionsN, 12] < 0.618) return;

            m_fFunctionsParamaters[FunctionsN, 0] = 100;
            // Column 13 is R²(n−3)/(1−R²); e.g. R = 0.9 and n = 10 give 0.81·7/0.19 ≈ 29.84.
            A = m_fFunctionsParamaters[FunctionsN, 12] * m_fFunctionsParamaters[FunctionsN, 12];
            if (Math.Abs(1 - A) > 0.00001) m_fFunctionsParamaters[FunctionsN, 13] = A * (m_iRegressPointsNo - 3) / (1 - A);
            else m_fFunctionsParamaters[FunctionsN, 13] = 0;
        }
        /// <summary>
        /// Fits a polynomial in x = Days·m_fRegDays + 1 to y = −H, raising the degree k from 1, and
        /// keeps the best coefficients in m_fPoly with the degree in m_iPolyEcof.
        /// </summary>
        private void RegressFunctions13(int FunctionsN)
        {
            int i, j, k, m, n, p;
            double A, B, C, x1, x2;
            double[] b = new double[16];
            double[] a = new double[16];
            double dx, dy, c, x, y;
            double x3 = 0;
            double y3 = 0;

            m_fFunctionsParamaters[FunctionsN, 0] = 0;
            if (m_iRegressPointsNo < 3) return;
            // Both offsets are overwritten here, replacing the values seeded by GetRegressRange.
            RegressX0[FunctionsN] = 1;

            RegressY0[FunctionsN] = 0;
            for (j = 0; j < 15; j++) b[j] = 0;
            x = 0;
            y = 0;
            x1 = 0;
            x2 = 0;
            TSettlementPointData ptHDataJ = m_pRegressStartPoint;
            while (ptHDataJ != m_pRegressEndPoint.Next)
            {
                dx = (ptHDataJ.ThisData.Days) * m_fRegDays + RegressX0[FunctionsN];
                dy = RegressY0[FunctionsN] - ptHDataJ.ThisData.H;
                x = x + dx;
                y = y + dy;
                x1 = x1 + dx * dx;
                x2 = x2 + dx * dy;

                ptHDataJ = ptHDataJ.Next;
            }
            // Closed-form straight-line fit: b[0] is the intercept and b[1] the slope. Higher
            // coefficients start at 0 and are filled in as the degree rises.
            A = m_iRegressPointsNo * x1 - x * x;
            if (Math.Abs(A) < 0.000001) return;
            dx = (x1 * y - x * x2) / A;
            dy = (m_iRegressPointsNo * x2 - x * y) / A;
            b[0] = dx;
            b[1] = dy;

            // −1 makes the first degree's index always count as the best so far.
            m_fFunctionsParamaters[FunctionsN, 12] = -1;

            CalculatMeanY(FunctionsN);

            // Tries degrees from 1 to min(n, 8) − 1. With 3 points only degrees 1 and 2 are tried,
            // and at degree 2 there are as many coefficients as points.
            p = m_iRegressPointsNo; if (p > 8) p = 8;
            for (k = 1; k < p; k++)
            {
                // Runs up to five correction passes per degree. Each pass fits the current
                // residual against the basis 1, x, …, x^k in a[1..k+1] and adds the solution to
                // b[0..k]. The model is linear in b, so after one solved pass the next correction
                // is near zero.
                for (n = 0; n < 5; n++)
                {
                    for (i = 0; i < 15; i++)
                        for (j = 0; j < 15; j++)
                            m_fNormalA[i, j] = 0;
                    x3 = 0;
                    y3 = 0;

                    ptHDataJ = m_pRegressStartPoint;
                    while (ptHDataJ != m_pRegressEndPoint.Next)
                    {
                        dx = (ptHDataJ.ThisData.Days) * m_fRegDays + RegressX0[FunctionsN];
                        dy = RegressY0[FunctionsN] - ptHDataJ.ThisData.H;
                        for (m = 0; m < k + 1; m++) a[m + 1] = Math.Pow(dx, m);

                        c = 0;
                        for (m = 0; m < k + 1; m++)
                            c = c + b[m] * Math.Pow(dx, m);
                        c = dy - c;
                        // x3 and y3 are measured before this pass's correction is added, so the
                        // index below uses residuals from the last pass's starting coefficients.
                        x3 = x3 + c * c;
                        y3 = y3 + (dy - m_fMeanY[FunctionsN]) * (dy - m_fMeanY[FunctionsN]);

                        // The normal equations occupy rows and columns 1..k+1 with the right-hand
                        // side in column k+2, where JFC leaves the solution.
                        for (i = 1; i < k + 2; i++)
                        {
                            m_fNormalA[i, k + 2] = m_fNormalA[i, k + 2] + a[i] * c;
                            for (j = 1; j < k + 2; j++)
                                m_fNormalA[i, j] = m_fNormalA[i, j] + a[i] * a[j];
                        }
                        ptHDataJ = ptHDataJ.Next;
                    }
                    // A singular system ends the passes for this degree but not the degree loop.
                    if (JFC(m_fNormalA, k + 1)) break;
                    for (i = 0; i < k + 1; i++)
                        b[i] = b[i] + m_fNormalA[i + 1, k + 2];
                    j = 0;
                    for (i = 0; i < k + 1; i++)
                        if (Math.Abs(m_fNormalA[i + 1, k + 2]) > 0.00001) j = 1;
                    // j stays 0 when every correction is at most 0.00001 in magnitude.
                    if (j == 0) break;
                }
                // Stops raising the degree when the new top coefficient is below 0.0001 in
                // magnitude; that degree is not scored.
                if (Math.Abs(b[k]) < 0.0001) break;
                if (x3 < 0.00001) c = 1;
                else if (y3 < 0.00001) c = 0;
                else
                {
                    A = 1 - x3 / y3;
                    if (A > 0) c = Math.Sqrt(1 - x3 / y3);
                    else c = 0;
                }
                // Only a strictly better index replaces the stored coefficients, so a higher
                // degree that fits no better is not kept, though the loop continues.
                if (c > m_fFunctionsParamaters[FunctionsN, 12])
                {
                    for (j = 0; j < 15; j++) m_fPoly[j] = b[j];
                    m_iPolyEcof = k;
                    m_fFunctionsParamaters[FunctionsN, 12] = c;

                    // This in-loop column 13 uses c·(n−2)/(1−c). The block after the loop
                    // recomputes it whenever the final index passes 0.618.
                    if (Math.Abs(1 - c) > 0.00001)
                        m_fFunctionsParamaters[FunctionsN, 13] =
                            c *
                            (m_iRegressPointsNo - 2) /
                            (1 - c);
                    else
                        m_fFunctionsParamaters[FunctionsN, 13] = 0;

                    m_fFunctionsParamaters[FunctionsN, 0] = 100;
                    // Uses n − (k+1) degrees of freedom for the residual spread. m_fPolym receives
                    // that spread scaled by the square roots of the first 14 diagonal entries of
                    // m_fNormalA.
                    if (m_iRegressPointsNo - (k + 1) > 0)
                    {
                        A = Math.Sqrt(x3 / (m_iRegressPointsNo - (k + 1)));
                        m_fFunctionsParamaters[FunctionsN, 6] = A;
                        for (j = 0; j < 14; j++)
                            m_fPolym[j] = A * Math.Sqrt(Math.Abs(m_fNormalA[j + 1, j + 1]));
                    }
                    else m_fFunctionsParamaters[FunctionsN, 6] = 99.99;

                }
            }
            // Resets column 0 so acceptance depends only on the best index reached.
            m_fFunctionsParamaters[FunctionsN, 0] = 0;
            if (m_fFunctionsParamaters[FunctionsN, 12] < 0.618) return;

            m_fFunctionsParamaters[FunctionsN, 0] = 100;
            // Final column 13 is R²(n − degree − 1)/(1 − R²); e.g. R = 0.95, n = 10 and degree 2
            // give 0.9025·7/0.0975 ≈ 64.8.
            x3 = m_fFunctionsParamaters[FunctionsN, 12] * m_fFunctionsParamaters[FunctionsN, 12];
            if (Math.Abs(1 - x3) > 0.00001)
                m_fFunctionsParamaters[FunctionsN, 13] =
                    x3 *
                    (m_iRegressPointsNo - m_iPolyEcof - 1) /
                    (1 - x3);
            else
                m_fFunctionsParamaters[FunctionsN, 13] = 0;
        }
        /// <summary>
        /// Fits a truncated Fourier series b0 + Σ(cos and sin of (m+1)x) to y = RegressY0 − H, with
        /// x = Days·m_fRegDays + RegressX0. It keeps the offsets seeded by GetRegressRange and
        /// stores the best coefficients in m_fFourier, with the harmonic count in m_iFourierEcof.
        /// </summary>
        private void RegressFunctions14(int FunctionsN)
        {
            int i, j, k, m, n, p;
            double A, B, C, x1, x2;
            double[] b = new double[16];
            double[] a = new double[16];
            double dx, dy, c;
            double x3 = 0;
            double y3 = 0;

            m_fFunctionsParamaters[FunctionsN, 0] = 0;
            if (m_iRegressPointsNo < 3) return;

            for (j = 0; j < 15; j++) b[j] = 0;

            x1 = 0;
            x2 = 0;
            C = 0;

            TSettlementPointData ptHDataJ = m_pRegressStartPoint;
            while (ptHDataJ != m_pRegressEndPoint.Next)
            {
                dx = (ptHDataJ.ThisData.Days) * m_fRegDays + RegressX0[FunctionsN];
                dy = RegressY0[FunctionsN] - ptHDataJ.ThisData.H;
                x1 = x1 + dy;
                x2 = x2 + dy * Math.Cos(dx);
                C = C + dy * Math.Sin(dx);

                ptHDataJ = ptHDataJ.Next;
            }
            // Start guess from the discrete Fourier formulas: b[0] is the mean of y, and b[1],
            // b[2] are twice the means of y·cos x and y·sin x.
            b[0] = x1 / m_iRegressPointsNo;
            b[1] = 2 * x2 / m_iRegressPointsNo;
            b[2] = 2 * C / m_iRegressPointsNo;

            m_fFunctionsParamaters[FunctionsN, 12] = -1;

            CalculatMeanY(FunctionsN);

            // Tries harmonics from 1 to min(n/2, 6) − 1 using integer division. Fewer than 4
            // points skip the loop, leave column 12 at −1 and fail the fit; 12 points allow up to
            // 5 harmonics, 11 coefficients.
            p = m_iRegressPointsNo / 2; if (p > 6) p = 6;
            for (k = 1; k < p; k++)
            {
                for (n = 0; n < 5; n++)
                {
                    for (i = 0; i < 15; i++)
                        for (j = 0; j < 15; j++)
                            m_fNormalA[i, j] = 0;
                    x3 = 0;
                    y3 = 0;

                    ptHDataJ = m_pRegressStartPoint;
                    while (ptHDataJ != m_pRegressEndPoint.Next)
                    {
                        dx = (ptHDataJ.ThisData.Days) * m_fRegDays + RegressX0[FunctionsN];
                        dy = RegressY0[FunctionsN] - ptHDataJ.ThisData.H;
                        // The basis a[1] = 1, a[2m+2] = cos((m+1)x), a[2m+3] = sin((m+1)x) lines
                        // up with b[0], b[2m+1], b[2m+2] one index lower. That is why the update
                        // adds row i+1 of the solution to b[i].
                        a[1] = 1;
                        for (m = 0; m < k; m++)
                        {
                            a[2 * m + 2] = Math.Cos((m + 1) * dx);
                            a[2 * m + 3] = Math.Sin((m + 1) * dx);
                        }
                        c = b[0];
                        for (m = 0; m < k; m++)
                            c = c + b[2 * m + 1] * Math.Cos((m + 1) * dx) + b[2 * m + 2] * Math.Sin((m + 1) * dx);
                        c = dy - c;
                        x3 = x3 + c * c;
                        y3 = y3 + (dy - m_fMeanY[FunctionsN]) * (dy - m_fMeanY[FunctionsN]);

                        // Sets up 2k+1 unknowns, with the right-hand side in column 2k+2.
                        for (i = 1; i < 2 * k + 2; i++)
                        {
                            m_fNormalA[i, 2 * k + 2] = m_fNormalA[i, 2 * k + 2] + a[i] * c;
                            for (j = 1; j < 2 * k + 2; j++)
                                m_fNormalA[i, j] = m_fNormalA[i, j] + a[i] * a[j];
                        }
                        ptHDataJ = ptHDataJ.Next;
                    }
                    if (JFC(m_fNormalA, 2 * k + 1)) break;
                    for (i = 0; i < 2 * k + 1; i++)
                    {
                        b[i] = b[i] + m_fNormalA[i + 1, 2 * k + 2];
                    }
                    j = 0;
                    for (i = 0; i < 2 * k + 1; i++)
                        if (Math.Abs(m_fNormalA[i + 1, 2 * k + 2]) > 0.00001) j = 1;
                    if (j == 0) break;
                }
                if (x3 < 0.00001) c = 1;
                else if (y3 < 0.00001) c = 0;
                else
                {
                    A = 1 - x3 / y3;
                    if (A > 0) c = Math.Sqrt(1 - x3 / y3);
                    else c = 0;
                }
                // Unlike the polynomial fit, the first harmonic count that does not raise the
                // index ends the search.
                if (c > m_fFunctionsParamaters[FunctionsN, 12])
                {
                    for (j = 0; j < 15; j++) m_fFourier[j] = b[j];
                    m_iFourierEcof = k;
                    m_fFunctionsParamaters[FunctionsN, 12] = c;

                    m_fFunctionsParamaters[FunctionsN, 0] = 100;
                    // Uses n − (2k+1) degrees of freedom for the residual spread; too few points
                    // give the 99.99 marker.
                    if (m_iRegressPointsNo - (2 * k + 1) > 0)
                    {
                        A = Math.Sqrt(x3 / (m_iRegressPointsNo - (2 * k + 1)));
                        m_fFunctionsParamaters[FunctionsN, 6] = A;
                        for (j = 0; j < 14; j++)
                            m_fFourierm[j] = A * Math.Sqrt(Math.Abs(m_fNormalA[j + 1, j + 1]));
                    }
                    else m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
                }
                else break;
            }
            m_fFunctionsParamaters[FunctionsN, 0] = 0;
            if (m_fFunctionsParamaters[FunctionsN, 12] < 0.618) return;

            m_fFunctionsParamaters[FunctionsN, 0] = 100;
            x3 = m_fFunctionsParamaters[FunctionsN, 12] * m_fFunctionsParamaters[FunctionsN, 12];
            // Final column 13 is R²(n−2)/(1−R²) whatever the harmonic count; e.g. R = 0.8 and n =
            // 12 give 0.64·10/0.36 ≈ 17.8.
            if (Math.Abs(1 - x3) > 0.00001)
                m_fFunctionsParamaters[FunctionsN, 13] =
                    x3 *
                    (m_iRegressPointsNo - 2) /
                    (1 - x3);
            else
                m_fFunctionsParamaters[FunctionsN, 13] = 0;
        }
        /// <summary>
        /// Builds a combined entry from the fits listed in slots 0–18 of m_iRegressDrawingList,
        /// weighting each by the inverse of its column-6 spread. Every listed fit needs a non-zero
        /// column 6.
        /// </summary>
        private void RegressFunctions19(int FunctionsN)
        {
            m_fFunctionsParamaters[FunctionsN, 0] = 0;

            int i;
            double y = 0;
            for (i = 0; i < 19; i++)
                if (m_iRegressDrawingList[i] >= 0) y++;
            // With no listed fit, the combined function is switched off in the map configuration.
            if ((y) < 0.5)
            {
                m_MapParameters.LineMapCfg.ThisCfg.m_bRegressFunction[19] = false;
                return;
            }
            double s1 = 0;
            for (i = 0; i < 19; i++)
                if (m_iRegressDrawingList[i] >= 0)
                    s1 = s1 + 1 / m_fFunctionsParamaters[m_iRegressDrawingList[i], 6];
            // s1 = 1/Σ(1/σᵢ), so the weights s1/σᵢ sum to 1. Column 6 becomes count·s1 and column
            // 12 the weighted mean of the indices. Example: σ = 1 and 3 with R = 0.9 and 0.6 give
            // s1 = 0.75, column 6 = 1.5 and column 12 = 0.75·0.9 + 0.25·0.6 = 0.825.
            s1 = 1 / s1;


            m_fFunctionsParamaters[FunctionsN, 6] = 0;
            m_fFunctionsParamaters[FunctionsN, 12] = 0;

            for (i = 0; i < 19; i++)
                if (m_iRegressDrawingList[i] >= 0)
                {
                    m_fFunctionsParamaters[FunctionsN, 6] =
                        m_fFunctionsParamaters[FunctionsN, 6] + s1;
                    m_fFunctionsParamaters[FunctionsN, 12] =
                        m_fFunctionsParamaters[FunctionsN, 12] + s1 / m_fFunctionsParamaters[m_iRegressDrawingList[i], 6] * m_fFunctionsParamaters[m_iRegressDrawingList[i], 12];
                }
            m_fFunctionsParamaters[FunctionsN, 13] = 0;
            // The combined entry is accepted whenever at least one fit is listed.
            m_fFunctionsParamaters[FunctionsN, 0] = 100;
        }
        /// <summary>
        /// Computes the mean of RegressY0[FunctionsN] − H over the span, divided by
        /// m_iRegressPointsNo. It therefore depends on that count matching the span and on this
        /// function's current offset.
        /// </summary>
        private void CalculatMeanY(int FunctionsN)
        {
            m_fMeanY[FunctionsN] = 0;
            TSettlementPointData ptHDataJ = m_pRegressStartPoint;
            while (ptHDataJ != m_pRegressEndPoint.Next)
            {
                m_fMeanY[FunctionsN] = m_fMeanY[FunctionsN] + RegressY0[FunctionsN] - ptHDataJ.ThisData.H;

                ptHDataJ = ptHDataJ.Next;
            }
            m_fMeanY[FunctionsN] = m_fMeanY[FunctionsN] / m_iRegressPointsNo;
        }
        /// <summary>
        /// Solves the 1-based augmented system in AA by Gaussian elimination with partial pivoting.
        /// The unknowns use rows and columns 1..N with the right-hand side in column N+1, where the
        /// solution is left; row and column 0 are unused. Returns true when a pivot falls below
        /// 0.0000001, meaning no solution was produced.
        /// </summary>
        private bool JFC(double[,] AA, int N)
        {
            int i, j, k;
            double h;

            for (i = 1; i < N; i++)
            {
                k = i; j = i + 1;
                // Picks the row with the largest magnitude in column i at or below row i and swaps
                // it up; columns left of i are already zero there.
                for (j = i + 1; j < N + 1; j++)
                    if (Math.Abs(AA[j, i]) > Math.Abs(AA[k, i])) k = j;
                if (k != i)
                {
                    for (j = i; j < N + 2; j++)
                    {
                        h = (double)AA[i, j];
                        AA[i, j] = AA[k, j];
                        AA[k, j] = h;
                    }
                }
                h = AA[i, i];

                if (Math.Abs(h) < 0.0000001)
                    return true;
                // Scales row i so its pivot becomes 1, then eliminates column i from the rows
                // below.
                for (j = i; j < N + 2; j++)
                    AA[i, j] = AA[i, j] / h;
                for (j = i + 1; j < N + 1; j++)
                {
                    h = AA[j, i];
                    for (k = i; k < N + 2; k++)
                        AA[j, k] = AA[j, k] - h * AA[i, k];
                }
            }

            // Solves the last row directly. Back substitution then updates only column N+1,
            // leaving the upper-triangle entries in place.
            if (Math.Abs(AA[N, N]) < 0.0000001) return true;
            else
            {
                AA[N, N + 1] = AA[N, N + 1] / AA[N, N];
                AA[N, N] = 1;
                for (i = N; i > 1; i--)
                {
                    for (j = i - 1; j > 0; j--)
                    {
                        h = AA[j, i];
                        AA[j, N + 1] = AA[j, N + 1] - h * AA[i, N + 1];
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// Resolves the regression time range into point nodes, resets all fit slots and seeds the
        /// x and y offsets. Returns false when the range is empty, unchanged since the last call or
        /// not matched to points, so true means the fits must be recomputed.
        /// </summary>
        private bool GetRegressRange()
        {
            double dx, dy;
            int iStart, iEnd;
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bRegressAllData) iStart = m_MapParameters.iStartHTimes;
            else iStart = m_MapParameters.LineMapCfg.ThisCfg.m_iRegressFrom;
            // The start index must lie between iStartHTimes and the header time entry's TimesN −
            // 2; otherwise it falls back to iStartHTimes.
            if (iStart < m_MapParameters.iStartHTimes ||
                iStart > m_cCurrentBuilding.BuildingTimesDate.ThisTD.TimesN - 2) iStart = m_MapParameters.iStartHTimes;

            int i;
            int iEnd2 = m_cCurrentBuilding.BuildingTimesDate.ThisTD.TimesN - 1;
            TSettlementPointData pp2 = null;
            // Walks to the last point node; the list needs at least one node after m_pPointData.
            TSettlementPointData ppHDataI = m_pPointData.Next;
            while (ppHDataI.Next != null) ppHDataI = ppHDataI.Next;
            pp2 = ppHDataI;

            TTimesDate atd = m_cCurrentBuilding.BuildingTimesDate.Next;
            // The default end is the time entry matching the last point's time within 0.5. Without
            // a match it stays at the header TimesN − 1.
            while (atd != null)
            {
                if (m_pFun.TwoDoublesCmp(pp2.ThisData.ymdhm, atd.ThisTD.ymdhm, 0.5) == 0)
                {
                    iEnd2 = atd.ThisTD.TimesN;
                    break;
                }
                atd = atd.Next;
            }
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bRegressAllData) iEnd = iEnd2;
            else iEnd = m_MapParameters.LineMapCfg.ThisCfg.m_iRegressTo;
            // An end that is not after the start, or lies beyond that last measured time, falls
            // back to it.
            if (iEnd < iStart + 1 || iEnd > iEnd2) iEnd = iEnd2;

            if (iStart > iEnd - 1) return false;
            // An unchanged range returns false so the existing fit results are kept.
            if (iStart == m_iRegressStart && iEnd == m_iRegressEnd) return false;
            m_iRegressStart = iStart;
            m_iRegressEnd = iEnd;
            // Clears all 20 slots, so none is drawn and none counts as an accepted fit.
            comboBox1.Items.Clear();
            i = 0;
            while (i < 20)
            {
                m_iRegressDrawingList[i] = -1;
                m_fFunctionsParamaters[i, 0] = 0;
                i++;
            }

            RegressFa(1, 10, 0.01);
            m_iRegressPointsNo = 0;
            m_pRegressStartPoint = null;
            m_pRegressEndPoint = null;
            // GetRegressPoint may move m_iRegressStart and m_iRegressEnd onto the times of the
            // nodes it finds.
            m_pRegressStartPoint = GetRegressPoint(0);
            m_pRegressEndPoint = GetRegressPoint(1);
            if (m_pRegressStartPoint == null || m_pRegressEndPoint == null || m_pRegressEndPoint == m_pRegressStartPoint) return false;
            m_fMaxRegressH = -99999;
            m_fMinRegressH = 99999;
            m_iRegressPointsNo = 0;
            ppHDataI = m_pRegressStartPoint;
            while (ppHDataI != m_pRegressEndPoint.Next)
            {
                m_iRegressPointsNo++;
                if (ppHDataI.ThisData.H > m_fMaxRegressH) m_fMaxRegressH = ppHDataI.ThisData.H;
                if (ppHDataI.ThisData.H < m_fMinRegressH) m_fMinRegressH = ppHDataI.ThisData.H;

                ppHDataI = ppHDataI.Next;
            }
            if (m_iRegressPointsNo < 1) return false;
            // The x offset is a fifth of the span in scaled days (1 if under 0.00001). The y
            // offset starts at 2·|max H| (dx if that is near 0) and becomes 2·|min H| when |min H|
            // exceeds it. Example: span 100, max −3 and min −12 give dx = 20, and dy = 6, then 24.
            dx = (m_pRegressEndPoint.ThisData.Days * m_fRegDays -
                m_pRegressStartPoint.ThisData.Days * m_fRegDays) / 5.0;
            if (dx < 0.00001) dx = 1;
            dy = Math.Abs(m_fMaxRegressH) * 2;
            if (Math.Abs(dy) < 0.00001) dy = dx;
            if (Math.Abs(m_fMinRegressH) > dy) dy = Math.Abs(m_fMinRegressH) * 2;
            for (i = 0; i < 20; i++)
            {
                RegressX0[i] = dx;
                RegressY0[i] = dy;
            }
            // Slot 19 is the combined entry built by RegressFunctions19 and gets no offset.
            RegressX0[19] = 0;
            RegressY0[19] = 0;
            return true;
        }
        /// <summary>
        /// Maps m_iRegressStart (StartOrEnd 0) or m_iRegressEnd to a point node by time, matching
        /// within 0.5. Returns null when the index has no time entry.
        /// </summary>
        private TSettlementPointData GetRegressPoint(int StartOrEnd)
        {
            TTimesDate ptd;
            int iTN = m_iRegressStart;
            if (StartOrEnd != 0) iTN = m_iRegressEnd;
            ptd = m_cCurrentBuilding.BuildingTimesDate.Next;
            while (ptd != null)
            {
                if (iTN == ptd.ThisTD.TimesN) break;
                ptd = ptd.Next;
            }
            if (ptd == null) return null;

            double ymdhm2 = ptd.ThisTD.ymdhm;
            TSettlementPointData pp = m_pPointData.Next, ppHDataI = pp;
            while (pp != null)
            {
                double ymdhm1 = pp.ThisData.ymdhm;
                if (m_pFun.TwoDoublesCmp(ymdhm1, ymdhm2, 0.5) == 0) return pp;
                // When the target time falls between points, the start snaps forward to the first
                // later point and the end back to the previous one. The stored index then moves to
                // that point's time entry, or null is returned if no entry matches.
                if (m_pFun.TwoDoublesCmp(ymdhm1, ymdhm2, 0.5) > 0)
                {
                    if (StartOrEnd != 0) pp = ppHDataI;
                    ymdhm1 = pp.ThisData.ymdhm;
                    ptd = m_cCurrentBuilding.BuildingTimesDate.Next;
                    while (ptd != null)
                    {
                        ymdhm2 = ptd.ThisTD.ymdhm;
                        if (m_pFun.TwoDoublesCmp(ymdhm1, ymdhm2, 0.5) == 0)
                            break;
                        ptd = ptd.Next;
                    }
                    if (ptd != null)
                    {
                        if (StartOrEnd == 0) m_iRegressStart = ptd.ThisTD.TimesN;
                        else m_iRegressEnd = ptd.ThisTD.TimesN;
                        return pp;
                    }
                    return null;
                }
                ppHDataI = pp;
                pp = pp.Next;
            }
            // A target after the last point maps to the last node.
            return ppHDataI;
        }
        /// <summary>
        /// Returns the upper-alf quantile of the F distribution with m and n degrees of freedom. It
        /// steps x up from near 0 by 0.0005, summing density times step, until the sum reaches 1 −
        /// alf.
        /// </summary>
        private double RegressFa(int m, int n, double alf)
        {
            double dx, fm0, fm1, fm2;
            double a1 = (double)m;
            double a2 = (double)n;
            double hstep = 0.0005;
            double xhh;
            double fa, x, p;
            double alpha = 1 - alf;

            fm0 = RegressFKM((a1 + a2) / 2);
            fm1 = RegressFKM(a1 / 2);
            fm2 = RegressFKM(a2 / 2);
            // p is the density's constant Γ((m+n)/2)·m^(m/2)·n^(n/2)/(Γ(m/2)·Γ(n/2)).
            p = fm0 * Math.Pow(a1, a1 / 2) * Math.Pow(a2, a2 / 2) / (fm1 * fm2);
            x = 0.0000000001;
            fa = 0.00000001;
            while (fa < alpha)
            {
                dx = Math.Pow(x, (a1 - 2) / 2) * Math.Pow(a2 + a1 * x, -(a1 + a2) / 2);
                fa = fa + p * dx * hstep;
                x = x + hstep;
            }
            return x;
        }
        /// <summary>
        /// Computes the Gamma function for whole and half-whole m by reduction Γ(m) = (m−1)(m−2)…,
        /// ending at Γ(1) = 1 or Γ(0.5) = √π. Example: m = 5.5 gives 4.5·3.5·2.5·1.5·0.5·√π ≈
        /// 52.34, and m = 5 gives 24.
        /// </summary>
        private double RegressFKM(double m)
        {
            double px;

            if (Math.Abs(m - 0.5) < 0.01)
            {
                px = Math.Sqrt(Math.PI);
                return px;
            }
            double m1 = m;
            px = 1;
            while (m1 - 1.0 > 0.4)
            {
                m1 = m1 - 1;
                px = px * m1;
            }
            if (Math.Abs(m1 - 0.5) < 0.01)
            {
                px = px * Math.Sqrt(Math.PI);
                return px;
            }
            else return px;
        }

        /// <summary>
        /// Draws the loads series on the settlement map, on the canvas or into DXF output. It
        /// copies the point list with each load as its height, switches the vertical scale to the
        /// loads scale for one drawing call, then restores the settlement scale.
        /// </summary>
        private void DrawingLoadsLineInSettlementMap(bool ToCanvas)
        {
            double fHeidth = 0;
            double fMinLoads = 0, oMax;
            double minH0, iBL, fRelH;

            // fRelH = −1 negates the copied loads in loads-line-only mode; labels multiply by
            // fRelH again, so they show the stored load.
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly) fRelH = -1;
            else fRelH = 1;

            TSettlementPointData v1, v2, pp;

            // v1 heads the copy; its header node takes only the date fields from m_pPointData's
            // header.
            v1 = new TSettlementPointData(); v2 = v1;
            pp = m_pPointData;
            v2.ThisData.Year = pp.ThisData.Year;
            v2.ThisData.Month = pp.ThisData.Month;
            v2.ThisData.Day = pp.ThisData.Day;
            v2.ThisData.cHour = pp.ThisData.cHour;
            v2.ThisData.cMinute = pp.ThisData.cMinute;
            v2.ThisData.ymdhm = pp.ThisData.ymdhm;
            v2.ThisData.Days = pp.ThisData.Days;
            v2.Next = null;

            pp = m_pPointData.Next;
            while (pp != null)
            {
                v2.Next = new TSettlementPointData();
                v2 = v2.Next;
                v2.Next = null;
                v2.ThisData.Year = pp.ThisData.Year;
                v2.ThisData.Month = pp.ThisData.Month;
                v2.ThisData.Day = pp.ThisData.Day;
                v2.ThisData.cHour = pp.ThisData.cHour;
                v2.ThisData.cMinute = pp.ThisData.cMinute;
                v2.ThisData.Days = pp.ThisData.Days;
                v2.ThisData.ymdhm = pp.ThisData.ymdhm;

                v2.ThisData.H = fRelH * pp.ThisData.Loads;
                v2.ThisData.Loads = fRelH * pp.ThisData.Loads;

                pp = pp.Next;
            }
            if (!m_pFun.GetTheStartH0(v1, m_MapParameters))
                return;
            iBL = m_MapParameters.fh0;
            double mf = m_pFun.GetymdhmDouble(m_MapParameters.iFromDay);
            double mt = m_pFun.GetymdhmDouble(m_MapParameters.iToDay);
            // −100 marks "not yet set": fMinLoads takes the first load inside the iFromDay–iToDay
            // window, and fHeidth the height of the last one.
            fMinLoads = -100;
            pp = v1.Next;
            while (pp != null)
            {
                if (m_pFun.TwoDoublesCmp(pp.ThisData.ymdhm, mf, 0.5) >= 0 &&
                    m_pFun.TwoDoublesCmp(pp.ThisData.ymdhm, mt, 0.5) <= 0)
                {
                    if (fMinLoads == -100) fMinLoads = pp.ThisData.Loads;
                    fHeidth = pp.ThisData.H;
                }
                pp = pp.Next;
            }
            string s;
            // With equal loads limits no line is drawn, and fMinLoads is set to iMinT for the
            // labels.
            if (Math.Abs(m_MapParameters.iMaxT - m_MapParameters.iMinT) < 0.001)
            {
                fMinLoads = m_MapParameters.iMinT;
            }
            else
            {
                oMax = m_MapParameters.fDrawingScaleH;
                minH0 = m_MapParameters.iMinH;
                // Swaps the baseline and scale to the loads values only for this drawing call;
                // both are restored below.
                if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                    m_MapParameters.iMinH = -m_MapParameters.iMinT - iBL;
                else m_MapParameters.iMinH = fMinLoads - iBL;
                m_MapParameters.fDrawingScaleH = m_MapParameters.fDrawingScaleT;

                m_pFun.DrawingSettlementPointDataLines(ToCanvas, 0, m_MapParameters.LineMapCfg.ThisCfg.m_iLoadsLineType, m_MapParameters.LineMapCfg.ThisCfg.m_cLoadsLineColor, v1, m_MapParameters);
                if (!m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                {
                    m_pFun.m_font = new Font(
                        m_pFun.FromBytesToString(m_MapParameters.LineMapCfg.ThisCfg.m_cOtherFontName),
                        m_MapParameters.LineMapCfg.ThisCfg.m_iOtherFontSize);
                    m_pFun.m_pen.Color = Color.Black;
                    m_pFun.m_pen.Width = 1;

                    s = m_pFun.MyFloatToStr00(fRelH * fHeidth, 1.0,
                                m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteTDot);
                    // Places the last in-window value's label at its plotted height, centred on
                    // the font height. DXF text measures y up from the bottom, hence iHeight − y.
                    iBL = (int)(m_MapParameters.iInnerTop + (fHeidth - fMinLoads) *
                        m_MapParameters.fDrawingScaleH - m_MapParameters.iNoteFontHeight / 2);
                    if (ToCanvas)
                        m_pFun.TextOutA(m_MapParameters.Canvas,
                          (double)(m_MapParameters.iInnerRight + 3),
                          (double)(iBL),
                            s);
                    else
                        m_DXFR14Form.TextToDxf(
                            (double)(m_MapParameters.iInnerRight + 3),
                            (double)(m_MapParameters.iHeight - (iBL)),
                            8,
                            s);
                }

                m_MapParameters.fDrawingScaleH = oMax;
                m_MapParameters.iMinH = minH0;
                // Runs GetTheStartH0 again on m_pPointData, since the call above ran it on the
                // loads copy.
                m_pFun.GetTheStartH0(m_pPointData, m_MapParameters);
            }
            // Labels the first in-window load at the inner top and a fixed text at the inner
            // bottom, both just right of the plot area.
            if (!m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
            {
                s = m_pFun.MyFloatToStr00(fRelH * fMinLoads, 1.0,
                            m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteTDot);
                iBL = (m_MapParameters.iInnerTop);
                if (ToCanvas)
                    m_pFun.TextOutA(m_MapParameters.Canvas,
                      (double)(m_MapParameters.iInnerRight + 3),
                      (double)(iBL),
                        s);
                else
                    m_DXFR14Form.TextToDxf(
                        (double)(m_MapParameters.iInnerRight + 3),
                        (double)(m_MapParameters.iHeight - (iBL)),
                        8,
                        s);

                iBL = (m_MapParameters.iInnerBottom + m_MapParameters.iNoteFontHeight / 2);
                if (ToCanvas)
                    m_pFun.TextOutA(m_MapParameters.Canvas,
                      (double)(m_MapParameters.iInnerRight + 3),
                      (double)(iBL),
                        "(荷载数)");
                else
                    m_DXFR14Form.TextToDxf(
                        (double)(m_MapParameters.iInnerRight + 3),
                        (double)(m_MapParameters.iHeight - (iBL)),
                        8,
                        "(荷载数)");
            }
        }
        /// <summary>
        /// Draws point marks only when the configuration enables them.
        /// </summary>
        private void DrawingPointMarks(bool ToCanvas)
        {
            if (!m_MapParameters.LineMapCfg.ThisCfg.m_bPointMarks) return;

            m_pFun.DrawingPointMarks(ToCanvas, m_iDrawDirection, 0, -1, " ", m_pPointData, m_MapParameters);
        }
    }
}
