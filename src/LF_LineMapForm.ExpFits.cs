/*
 * Fits settlement curves to the linked points from m_pRegressStartPoint through
 * m_pRegressEndPoint, one curve shape per method, writing results into row FunctionsN of
 * m_fFunctionsParamaters and into RegressY0/RegressX0. Every method follows the same path. It gets
 * starting values from a straight-line least-squares fit of a linearized form, then refines them
 * by damped Gauss–Newton passes that build the normal matrix in the shared m_fNormalA and hand it
 * to JFC. It then writes back the converged parameters and scores the fit with R and related
 * statistics. Each method uses y = RegressY0 − H and x = Days·m_fRegDays + shift. Because
 * m_fNormalA is shared and its diagonal is read after the last JFC call, nothing else may use it
 * while a method runs.
 */
using System;
using System.Windows.Forms;

namespace Settlement10x;

public partial class LF_LineMapForm : Form
{
    /// <summary>
    /// Fits y = a / (1 + b·x^c), refining a, b, c and the shift x0. Slot 0 of the row is cleared
    /// first and becomes 100 only after a converged fit with R ≥ 0.618. Every early return leaves
    /// slot 0 at 0, though RegressX0 and m_fNormalA may already have changed.
    /// </summary>
    private void RegressFunctions2(int FunctionsN)
    {
        // parameters_m holds a, b, c, x0 in that order. tempParameters_m is used from index 1 so
        // its slots line up with the rows of m_fNormalA.
        double[] parameters_m = new double[4];
        double[] tempParameters_m = new double[5];
        m_fFunctionsParamaters[FunctionsN, 0] = 0.0;
        // Four unknowns need at least four points; with fewer the function stays marked unfit.
        if (m_iRegressPointsNo < 4)
        {
            return;
        }
        // The starting shift of 10 is written before fitting, so it remains in RegressX0 even if
        // the fit later returns early.
        RegressX0[FunctionsN] = 10.0;
        int iterationCounter = 0;
        try
        {
            // The asymptote a must exceed every y so that a/y − 1 stays positive under the
            // logarithm. Eight times RegressY0 is the start, e.g. RegressY0 = 5 gives a = 40.
            parameters_m[0] = RegressY0[FunctionsN] * 8.0;
            double IterationX = 0.0;
            double IterationY = 0.0;
            double Iteration2X = 0.0;
            double IterationXY = 0.0;
            TSettlementPointData tempPoint = m_pRegressStartPoint;
            // Walks the inclusive range start..end by stopping at the node after the end point.
            while (tempPoint != m_pRegressEndPoint.Next)
            {
                double x0 = Math.Log(tempPoint.ThisData.Days * m_fRegDays + RegressX0[FunctionsN]);
                // Linearizes the model as ln(a/y − 1) = ln b + c·ln x, so a line fit of this value
                // against ln x gives ln b as intercept and c as slope.
                double y0 = Math.Log(parameters_m[0] / (RegressY0[FunctionsN] - tempPoint.ThisData.H) - 1.0);
                IterationX += x0;
                IterationY += y0;
                Iteration2X += x0 * x0;
                IterationXY += x0 * y0;
                tempPoint = tempPoint.Next;
            }
            // Determinant of the 2×2 line-fit equations; near zero means the x values barely
            // differ and no slope can be found.
            double sigma = m_iRegressPointsNo * Iteration2X - IterationX * IterationX;
            if (Math.Abs(sigma) < 1E-06)
            {
                return;
            }
            // Least-squares intercept and slope. For points (0,1) and (1,3): n=2, Σx=1, Σy=4,
            // Σx²=1, Σxy=3, so sigma=1, intercept=(4−3)/1=1 and slope=(6−4)/1=2.
            double valueA = (Iteration2X * IterationY - IterationX * IterationXY) / sigma;
            double valueB = (m_iRegressPointsNo * IterationXY - IterationX * IterationY) / sigma;
            // The intercept estimated ln b, so it is exponentiated; the slope is c as it stands.
            parameters_m[1] = Math.Exp(valueA);
            parameters_m[2] = valueB;
            parameters_m[3] = RegressX0[FunctionsN];
            // Up to 1501 passes. Each pass rebuilds the normal equations at the current parameters
            // and adds the solved increments.
            for (iterationCounter = 0; iterationCounter < 1501; iterationCounter++)
            {
                // Clears the whole 7×7 matrix because the sums below accumulate with +=.
                for (int j = 0; j < 7; j++)
                {
                    for (int l = 0; l < 7; l++)
                    {
                        m_fNormalA[j, l] = 0.0;
                    }
                }
                tempPoint = m_pRegressStartPoint;
                while (tempPoint != m_pRegressEndPoint.Next)
                {
                    double x = tempPoint.ThisData.Days * m_fRegDays + parameters_m[3];
                    double y = RegressY0[FunctionsN] - tempPoint.ThisData.H;
                    // x must stay positive for Pow with a fractional exponent and for Log. The fit
                    // is abandoned once the shift drives any point to x below 1e-6.
                    if (x < 1E-06)
                    {
                        return;
                    }
                    // An exponent beyond ±100 is treated as divergence and ends the fit.
                    if (Math.Abs(parameters_m[2]) > 100.0)
                    {
                        return;
                    }
                    double powerValue = Math.Pow(x, parameters_m[2]);
                    double lnX = Math.Log(x);
                    double s = 1.0 + parameters_m[1] * powerValue;
                    // Partial derivatives of a/s with s = 1 + b·x^c, taken for a, b, c and x0. The
                    // x0 term uses c·x^(c−1) because x0 moves x one-for-one.
                    tempParameters_m[1] = 1.0 / s;
                    tempParameters_m[2] = (0.0 - parameters_m[0]) * powerValue / ((s) * (s));
                    tempParameters_m[3] = (0.0 - parameters_m[0]) * parameters_m[1] * powerValue * lnX / ((s) * (s));
                    tempParameters_m[4] = 0.0 - parameters_m[0] * parameters_m[1] * parameters_m[2] * Math.Pow(x, parameters_m[2] - 1.0) / ((s) * (s));
                    // sigma is reused here as this point's residual y − model.
                    sigma = y - parameters_m[0] / (1.0 + parameters_m[1] * powerValue);
                    // Sums JᵀJ into rows and columns 1–4 and Jᵀr into column 5, the layout handed
                    // to JFC with size 4.
                    for (int j = 1; j < 5; j++)
                    {
                        m_fNormalA[j, 5] += tempParameters_m[j] * sigma;
                        for (int l = 1; l < 5; l++)
                        {
                            m_fNormalA[j, l] += tempParameters_m[j] * tempParameters_m[l];
                        }
                    }
                    tempPoint = tempPoint.Next;
                }
                // Small per-parameter additions to the diagonal keep the matrix from being
                // singular and damp the step sizes.
                m_fNormalA[1, 1] += 0.0001;
                m_fNormalA[2, 2] += 0.001;
                m_fNormalA[3, 3] += 0.001;
                m_fNormalA[4, 4] += 0.01;
                // A true result from JFC abandons the fit. Otherwise column 5 is read back as the
                // increments for a, b, c and x0.
                if (JFC(m_fNormalA, 4))
                {
                    return;
                }
                parameters_m[0] += m_fNormalA[1, 5];
                parameters_m[1] += m_fNormalA[2, 5];
                parameters_m[2] += m_fNormalA[3, 5];
                parameters_m[3] += m_fNormalA[4, 5];
                // Stops when every increment is under its own tolerance: 2 for a, 0.01 for b and
                // c, and 1 for x0.
                if (Math.Abs(m_fNormalA[1, 5]) < 2.0 && Math.Abs(m_fNormalA[2, 5]) < 0.01 && Math.Abs(m_fNormalA[3, 5]) < 0.01 && Math.Abs(m_fNormalA[4, 5]) < 1.0)
                {
                    break;
                }
            }
        }
        catch (Exception)
        {            return;
        }        
        // The counter reaches 1501 only when no pass broke out; a break on the last pass leaves
        // 1500 and is accepted.
        if (iterationCounter > 1500)
        {
            return;
        }
        // a, b and c go to slots 1–3, and the fitted shift replaces RegressX0, which the scoring
        // loop below reads.
        m_fFunctionsParamaters[FunctionsN, 1] = parameters_m[0];
        m_fFunctionsParamaters[FunctionsN, 2] = parameters_m[1];
        m_fFunctionsParamaters[FunctionsN, 3] = parameters_m[2];
        RegressX0[FunctionsN] = parameters_m[3];
        // Called after the write-back. m_fMeanY[FunctionsN] is then used below as the mean of y.
        CalculatMeanY(FunctionsN);
        // Residual sum of squares and total sum of squares about the mean, both for the converged
        // curve.
        double IterationN2sigma = 0.0;
        double IterationYsubmeanY2 = 0.0;
        TSettlementPointData te = m_pRegressStartPoint;
        while (te != m_pRegressEndPoint.Next)
        {
            double IterationXA = te.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
            double YA = RegressY0[FunctionsN] - te.ThisData.H;
            double powerValue = Math.Pow(IterationXA, parameters_m[2]);
            double sigma2 = YA - parameters_m[0] / (1.0 + parameters_m[1] * powerValue);
            IterationN2sigma += sigma2 * sigma2;
            IterationYsubmeanY2 += (YA - m_fMeanY[FunctionsN]) * (YA - m_fMeanY[FunctionsN]);
            te = te.Next;
        }
        // Four parameters leave n − 4 degrees of freedom. With exactly four points, 99.99 fills
        // the error slots instead.
        if (m_iRegressPointsNo - 4 > 0)
        {
            // Slot 6 gets the residual standard error. Slots 7–9 scale it by the square roots of
            // the diagonal entries JFC left for a, b and c.
            double s = Math.Sqrt(IterationN2sigma / (double)(m_iRegressPointsNo - 4));
            m_fFunctionsParamaters[FunctionsN, 6] = s;
            m_fFunctionsParamaters[FunctionsN, 7] = s * Math.Sqrt(Math.Abs(m_fNormalA[1, 1]));
            m_fFunctionsParamaters[FunctionsN, 8] = s * Math.Sqrt(Math.Abs(m_fNormalA[2, 2]));
            m_fFunctionsParamaters[FunctionsN, 9] = s * Math.Sqrt(Math.Abs(m_fNormalA[3, 3]));
        }
        else
        {
            m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
            m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
            m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
            m_fFunctionsParamaters[FunctionsN, 9] = 99.99;
        }
        double R;
        // R = √(1 − SSE/SST). Near-zero SSE counts as a perfect fit, near-zero SST with nonzero
        // SSE as none, and a negative radicand is clamped to 0. For SSE = 2 and SST = 8, R = √0.75
        // ≈ 0.866.
        if (IterationN2sigma < 1E-05)
        {
            R = 1.0;
        }
        else if (IterationYsubmeanY2 < 1E-05)
        {
            R = 0.0;
        }
        else
        {
            double tempD6 = 1.0 - IterationN2sigma / IterationYsubmeanY2;
            if (tempD6 > 0.0)        
            {
                R = Math.Sqrt(1.0 - IterationN2sigma / IterationYsubmeanY2);
            }
            else
            {
                R = 0.0;
            }    
        }
        m_fFunctionsParamaters[FunctionsN, 12] = R;
        // R is kept in slot 12 either way, but only R ≥ 0.618 marks the function as fitted.
        if (R < 0.618)
        {            return;
        }
        m_fFunctionsParamaters[FunctionsN, 0] = 100.0;
        double R2 = R * R;
        // Slot 13 gets R²(n − 4)/(1 − R²); e.g. R² = 0.75 and n = 10 give 0.75·6/0.25 = 18. An R²
        // within 1e-5 of 1 stores 0 rather than dividing by almost nothing.
        if (Math.Abs(1.0 - R2) > 1E-05)
        {
            m_fFunctionsParamaters[FunctionsN, 13] = R2 * (double)(m_iRegressPointsNo - 4) / (1.0 - R2);
        }
        else
        {
            m_fFunctionsParamaters[FunctionsN, 13] = 0.0;
        }    
    }

    /// <summary>
    /// Fits H = y0 − a·e^(b·x) with the shift fixed at 0, refining a, b and y0. It keeps the slot
    /// and flag conventions of RegressFunctions2 but has three unknowns, so it uses n − 3 degrees
    /// of freedom.
    /// </summary>
    private void RegressFunctions3(int FunctionsN)
    {
        double[] parameters_m = new double[4];
        double[] tempParameters_m = new double[5];
        m_fFunctionsParamaters[FunctionsN, 0] = 0.0;
        // Three unknowns need at least three points.
        if (m_iRegressPointsNo < 3)
        {
            return;
        }
        // The shift is reset to 0 and never refined in this model.
        RegressX0[FunctionsN] = 0.0;
        double IterationX = 0.0;
        double IterationY = 0.0;
        double Iteration2X = 0.0;
        double IterationXY = 0.0;
        TSettlementPointData te = m_pRegressStartPoint;
        while (te != m_pRegressEndPoint.Next)
        {
            double x = te.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
            // Linearizes as ln(RegressY0 − H) = ln a + b·x, which needs every H below the starting
            // RegressY0.
            double y = Math.Log(RegressY0[FunctionsN] - te.ThisData.H);
            IterationX += x;
            IterationY += y;
            Iteration2X += x * x;
            IterationXY += x * y;
            te = te.Next;
        }
        double sigma = m_iRegressPointsNo * Iteration2X - IterationX * IterationX;
        if (Math.Abs(sigma) < 1E-06)
        {
            return;
        }
        double valueA = (Iteration2X * IterationY - IterationX * IterationXY) / sigma;
        double valueB = (m_iRegressPointsNo * IterationXY - IterationX * IterationY) / sigma;
        // The intercept estimated ln a, so it is exponentiated. The slope is b, and the current
        // RegressY0 seeds y0.
        parameters_m[0] = Math.Exp(valueA);
        parameters_m[1] = valueB;
        parameters_m[2] = RegressY0[FunctionsN];
        int i;
        // Up to 601 refinement passes.
        for (i = 0; i < 601; i++)
        {
            for (int j = 0; j < 7; j++)
            {
                for (int I = 0; I < 7; I++)
                {
                    m_fNormalA[j, I] = 0.0;
                }
            }
            te = m_pRegressStartPoint;
            while (te != m_pRegressEndPoint.Next)
            {
                double xe = te.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                // Returns before Math.Exp once |b·x| exceeds 713, keeping the exponential bounded.
                if (Math.Abs(xe * parameters_m[1]) > 713.0)
                {
                    return;
                }
                try
                {
                    double power = Math.Exp(xe * parameters_m[1]);
                    // Partial derivatives of y0 − a·e^(bx) for a, b and y0. The residual is
                    // measured on H directly, not on y.
                    tempParameters_m[1] = 0.0 - power;
                    tempParameters_m[2] = 0.0 - parameters_m[0] * power * xe;
                    tempParameters_m[3] = 1.0;
                    sigma = te.ThisData.H - (parameters_m[2] - parameters_m[0] * power);
                    // Three-parameter layout: JᵀJ in rows and columns 1–3, Jᵀr in column 4.
                    for (int j = 1; j < 4; j++)
                    {
                        m_fNormalA[j, 4] += tempParameters_m[j] * sigma;
                        for (int I = 1; I < 4; I++)
                        {
                            m_fNormalA[j, I] += tempParameters_m[j] * tempParameters_m[I];
                        }
                    }
                }
                catch (Exception)
                {
                    return;
                }                
                te = te.Next;
            }
            // Per-parameter diagonal damping for a, b and y0.
            m_fNormalA[1, 1] += 1E-06;
            m_fNormalA[2, 2] += 0.0001;
            m_fNormalA[3, 3] += 0.01;
            // JFC is called with size 3; column 4 then supplies the increments for a, b and y0.
            if (JFC(m_fNormalA, 3))
            {
                return;
            }
            parameters_m[0] += m_fNormalA[1, 4];
            parameters_m[1] += m_fNormalA[2, 4];
            parameters_m[2] += m_fNormalA[3, 4];
            // Converges only when all three increments are below 1e-4.
            if (Math.Abs(m_fNormalA[1, 4]) < 0.0001 && Math.Abs(m_fNormalA[2, 4]) < 0.0001 && Math.Abs(m_fNormalA[3, 4]) < 0.0001)
            {
                break;
            }
        }        
        // i reaches 601 only when every pass finished without converging.
        if (i > 600)
        {
            return;
        }
        m_fFunctionsParamaters[FunctionsN, 1] = parameters_m[0];
        m_fFunctionsParamaters[FunctionsN, 2] = parameters_m[1];
        // The fitted y0 replaces RegressY0, so y in the scoring loop is measured from the fitted
        // level.
        RegressY0[FunctionsN] = parameters_m[2];
        CalculatMeanY(FunctionsN);
        double IterationN2sigma = 0.0;
        double IterationYsubmeanY2 = 0.0;
        te = m_pRegressStartPoint;
        while (te != m_pRegressEndPoint.Next)
        {
            double IterationXA = te.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
            // With y = y0 − H the model reads y = a·e^(bx), so sigma2 is the residual in that
            // form.
            double YA = RegressY0[FunctionsN] - te.ThisData.H;
            double power2 = Math.Exp(IterationXA * parameters_m[1]);
            double sigma2 = YA - parameters_m[0] * power2;
            IterationN2sigma += sigma2 * sigma2;
            IterationYsubmeanY2 += (YA - m_fMeanY[FunctionsN]) * (YA - m_fMeanY[FunctionsN]);
            te = te.Next;
        }
        // Three parameters leave n − 3 degrees of freedom. Only slots 6–8 are written here; slot 9
        // is left untouched.
        if (m_iRegressPointsNo - 3 > 0)
        {
            double s = Math.Sqrt(IterationN2sigma / (double)(m_iRegressPointsNo - 3));
            m_fFunctionsParamaters[FunctionsN, 6] = s;
            m_fFunctionsParamaters[FunctionsN, 7] = s * Math.Sqrt(Math.Abs(m_fNormalA[1, 1]));
            m_fFunctionsParamaters[FunctionsN, 8] = s * Math.Sqrt(Math.Abs(m_fNormalA[2, 2]));
        }
        else
        {
            m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
            m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
            m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
        }
        double R;
        // Same R rules as RegressFunctions2: perfect for tiny SSE, zero for tiny SST, and clamped
        // at 0 for a negative radicand.
        if (IterationN2sigma < 1E-05)
        {
            R = 1.0;
        }
        else if (IterationYsubmeanY2 < 1E-05)
        {
            R = 0.0;
        }
        else
        {
            double tempD = 1.0 - IterationN2sigma / IterationYsubmeanY2;
            if (tempD > 0.0)            
            {
                R = Math.Sqrt(1.0 - IterationN2sigma / IterationYsubmeanY2);
            }
            else
            {
                R = 0.0;
            }            
        }
        m_fFunctionsParamaters[FunctionsN, 12] = R;
        // Below 0.618 the function stays marked unfit even though its parameters were stored.
        if (R < 0.618)
        {            
            return;
        }
        m_fFunctionsParamaters[FunctionsN, 0] = 100.0;
        double R2 = R * R;
        // Uses n − 3 here; e.g. R² = 0.75 and n = 10 give 0.75·7/0.25 = 21.
        if (Math.Abs(1.0 - R2) > 1E-05)
        {
            m_fFunctionsParamaters[FunctionsN, 13] = R2 * (double)(m_iRegressPointsNo - 3) / (1.0 - R2);
        }
        else
        {
            m_fFunctionsParamaters[FunctionsN, 13] = 0.0;
        }        
    }

    /// <summary>
    /// Fits H = y0 − a·e^(b/x), refining a, b, y0 and the shift x0. Unlike methods 3, 5 and 6, it
    /// starts from the current RegressX0 instead of resetting it.
    /// </summary>
    private void RegressFunctions4(int FunctionsN)
    {
        double[] parameters_m = new double[4];
        double[] tempParameters_m = new double[5];
        m_fFunctionsParamaters[FunctionsN, 0] = 0.0;
        // Four unknowns need at least four points.
        if (m_iRegressPointsNo < 4)
        {
            return;
        }
        double IterationX = 0.0;
        double IterationY = 0.0;
        double Iteration2X = 0.0;
        double IterationXY = 0.0;
        TSettlementPointData te = m_pRegressStartPoint;
        while (te != m_pRegressEndPoint.Next)
        {
            // Linearizes as ln(RegressY0 − H) = ln a + b·(1/x), so every x must be nonzero and
            // every H below RegressY0.
            double xv = 1.0 / (te.ThisData.Days * m_fRegDays + RegressX0[FunctionsN]);
            double yv = Math.Log(RegressY0[FunctionsN] - te.ThisData.H);
            IterationX += xv;
            IterationY += yv;
            Iteration2X += xv * xv;
            IterationXY += xv * yv;
            te = te.Next;
        }
        double dm = m_iRegressPointsNo * Iteration2X - IterationX * IterationX;
        if (Math.Abs(dm) < 1E-06)
        {
            return;
        }
        double valueA = (Iteration2X * IterationY - IterationX * IterationXY) / dm;
        double valueB = (m_iRegressPointsNo * IterationXY - IterationX * IterationY) / dm;
        // The intercept estimated ln a; b is the slope. The current RegressY0 and RegressX0 seed
        // y0 and x0.
        parameters_m[0] = Math.Exp(valueA);
        parameters_m[1] = valueB;
        parameters_m[2] = RegressY0[FunctionsN];
        parameters_m[3] = RegressX0[FunctionsN];
        int i;
        // Up to 1501 refinement passes.
        for (i = 0; i < 1501; i++)
        {
            for (int j = 0; j < 7; j++)
            {
                for (int I = 0; I < 7; I++)
                {
                    m_fNormalA[j, I] = 0.0;
                }
            }
            te = m_pRegressStartPoint;
            while (te != m_pRegressEndPoint.Next)
            {
                // Refinement uses the evolving shift parameters_m[3], not the stored RegressX0.
                double xe = te.ThisData.Days * m_fRegDays + parameters_m[3];
                // A near-zero x would blow up b/x, and |b/x| above 713 would blow up the
                // exponential; either case ends the fit.
                if (Math.Abs(xe) < 1E-05)
                {
                    return;
                }
                if (Math.Abs(parameters_m[1] / xe) > 713.0)
                {
                    return;
                }
                try
                {
                    double power = Math.Exp(parameters_m[1] / xe);
                    // Partial derivatives: −e^(b/x) for a, −a·e^(b/x)/x for b, 1 for y0, and
                    // a·b·e^(b/x)/x² for x0, because d(b/x)/dx0 = −b/x².
                    tempParameters_m[1] = 0.0 - power;
                    tempParameters_m[2] = 0.0 - parameters_m[0] * power / xe;
                    tempParameters_m[3] = 1.0;
                    tempParameters_m[4] = parameters_m[0] * parameters_m[1] * power / (xe * xe);
                    double sigma = te.ThisData.H - (parameters_m[2] - parameters_m[0] * power);
                    for (int j = 1; j < 5; j++)
                    {
                        // Four-parameter layout: JᵀJ in rows and columns 1–4, Jᵀr in column 5.
                        m_fNormalA[j, 5] += tempParameters_m[j] * sigma;
                        for (int I = 1; I < 5; I++)
                        {
                            m_fNormalA[j, I] += tempParameters_m[j] * tempParameters_m[I];
                        }
                    }
                }
                catch (Exception)
                {
                    return;
                }                
                te = te.Next;
            }
            // Per-parameter diagonal damping; the shift gets the largest amount.
            m_fNormalA[1, 1] += 1E-06;
            m_fNormalA[2, 2] += 0.0001;
            m_fNormalA[3, 3] += 0.01;
            m_fNormalA[4, 4] += 0.1;
            if (JFC(m_fNormalA, 4))
            {
                return;
            }
            parameters_m[0] += m_fNormalA[1, 5];
            parameters_m[1] += m_fNormalA[2, 5];
            parameters_m[2] += m_fNormalA[3, 5];
            parameters_m[3] += m_fNormalA[4, 5];
            // Converges when every increment is below its tolerance.
            if (Math.Abs(m_fNormalA[1, 5]) < 0.001 && Math.Abs(m_fNormalA[2, 5]) < 0.001 && Math.Abs(m_fNormalA[3, 5]) < 0.01 && Math.Abs(m_fNormalA[4, 5]) < 0.1)
            {
                break;
            }
        }        
        // 1501 means the iteration budget ran out without convergence.
        if (i > 1500)
        {
            return;
        }
        m_fFunctionsParamaters[FunctionsN, 1] = parameters_m[0];
        m_fFunctionsParamaters[FunctionsN, 2] = parameters_m[1];
        RegressY0[FunctionsN] = parameters_m[2];
        // Both the fitted level and the fitted shift are written back before scoring.
        RegressX0[FunctionsN] = parameters_m[3];
        CalculatMeanY(FunctionsN);
        double IterationN2sigma = 0.0;
        double IterationYsubmeanY2 = 0.0;
        te = m_pRegressStartPoint;
        while (te != m_pRegressEndPoint.Next)
        {
            double IterationXA = te.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
            double YA = RegressY0[FunctionsN] - te.ThisData.H;
            double power2 = Math.Exp(parameters_m[1] / IterationXA);
            double sigma2 = YA - parameters_m[0] * power2;
            IterationN2sigma += sigma2 * sigma2;
            IterationYsubmeanY2 += (YA - m_fMeanY[FunctionsN]) * (YA - m_fMeanY[FunctionsN]);
            te = te.Next;
        }
        // n − 4 degrees of freedom. Only slots 6–8 are set, for a and b.
        if (m_iRegressPointsNo - 4 > 0)
        {
            double s = Math.Sqrt(IterationN2sigma / (double)(m_iRegressPointsNo - 4));
            m_fFunctionsParamaters[FunctionsN, 6] = s;
            m_fFunctionsParamaters[FunctionsN, 7] = s * Math.Sqrt(Math.Abs(m_fNormalA[1, 1]));
            m_fFunctionsParamaters[FunctionsN, 8] = s * Math.Sqrt(Math.Abs(m_fNormalA[2, 2]));
        }
        else
        {
            m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
            m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
            m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
        }
        double R;
        // Same R rules as the other methods.
        if (IterationN2sigma < 1E-05)
        {
            R = 1.0;
        }
        else if (IterationYsubmeanY2 < 1E-05)
        {
            R = 0.0;
        }
        else
        {
            double tempD6 = 1.0 - IterationN2sigma / IterationYsubmeanY2;
            if (tempD6 > 0.0)
            {
                R = Math.Sqrt(1.0 - IterationN2sigma / IterationYsubmeanY2);
            }
            else
            {
                R = 0.0;
            }            
        }
        m_fFunctionsParamaters[FunctionsN, 12] = R;
        // Only R ≥ 0.618 sets the 100 flag.
        if (R < 0.618)
        {            
            return;
        }
        m_fFunctionsParamaters[FunctionsN, 0] = 100.0;
        double R2 = R * R;
        if (Math.Abs(1.0 - R2) > 1E-05)
        {
            // R²(n − 4)/(1 − R²), or 0 when R² is within 1e-5 of 1.
            m_fFunctionsParamaters[FunctionsN, 13] = R2 * (double)(m_iRegressPointsNo - 4) / (1.0 - R2);
        }
        else
        {
            m_fFunctionsParamaters[FunctionsN, 13] = 0.0;
        }        
    }

    /// <summary>
    /// Fits H = y0 − a/(1 + b·e^(c·x)) with the shift fixed at 0, refining a, b, c and y0. The
    /// asymptote a starts at five times RegressY0, e.g. 5 gives 25.
    /// </summary>
    private void RegressFunctions5(int FunctionsN)
    {
        double[] parameters_m = new double[4];
        double[] tempParameters_m = new double[5];
        m_fFunctionsParamaters[FunctionsN, 0] = 0.0;
        if (m_iRegressPointsNo < 4)
        {
            return;
        }
        RegressX0[FunctionsN] = 0.0;
        parameters_m[0] = RegressY0[FunctionsN] * 5.0;
        double IterationX = 0.0;
        double IterationY = 0.0;
        double Iteration2X = 0.0;
        double IterationXY = 0.0;
        TSettlementPointData tempPoint = m_pRegressStartPoint;
        while (tempPoint != m_pRegressEndPoint.Next)
        {
            double x0 = tempPoint.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
            // Linearizes as ln(a/y − 1) = ln b + c·x, which is linear in x itself rather than in
            // ln x.
            double y0 = Math.Log(parameters_m[0] / (RegressY0[FunctionsN] - tempPoint.ThisData.H) - 1.0);
            IterationX += x0;
            IterationY += y0;
            Iteration2X += x0 * x0;
            IterationXY += x0 * y0;
            tempPoint = tempPoint.Next;
        }
        double dm = m_iRegressPointsNo * Iteration2X - IterationX * IterationX;
        if (Math.Abs(dm) < 1E-06)
        {
            return;
        }
        double AX = (Iteration2X * IterationY - IterationX * IterationXY) / dm;
        double BX = (m_iRegressPointsNo * IterationXY - IterationX * IterationY) / dm;
        // An intercept beyond ±999 is used as b directly, because e^999 exceeds the double range.
        if (Math.Abs(AX) > 999.0)
        {
            parameters_m[1] = AX;
        }
        else
        {
            parameters_m[1] = Math.Exp(AX);
        }        
        parameters_m[2] = BX;
        parameters_m[3] = RegressY0[FunctionsN];
        int i;
        // Up to 501 refinement passes.
        for (i = 0; i < 501; i++)
        {
            for (int j = 0; j < 7; j++)
            {
                for (int l = 0; l < 7; l++)
                {
                    m_fNormalA[j, l] = 0.0;
                }
            }
            tempPoint = m_pRegressStartPoint;
            while (tempPoint != m_pRegressEndPoint.Next)
            {
                double x = tempPoint.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                // Returns once |c·x| exceeds 713, before Math.Exp is taken.
                if (Math.Abs(x * parameters_m[2]) > 713.0)
                {
                    return;
                }
                try
                {
                    double powerValue = Math.Exp(x * parameters_m[2]);
                    double s = 1.0 + parameters_m[1] * powerValue;
                    // Partial derivatives of y0 − a/s with s = 1 + b·e^(cx): −1/s for a,
                    // a·e^(cx)/s² for b, a·b·x·e^(cx)/s² for c, and 1 for y0.
                    tempParameters_m[1] = (0.0 - 1.0) / s;
                    tempParameters_m[2] = parameters_m[0] * powerValue / ((s) * (s));
                    tempParameters_m[3] = parameters_m[0] * parameters_m[1] * powerValue * x / ((s) * (s));
                    tempParameters_m[4] = 1.0;
                    // dm is reused as this point's residual on H.
                    dm = tempPoint.ThisData.H - (parameters_m[3] - parameters_m[0] / (1.0 + parameters_m[1] * powerValue));
                    for (int j = 1; j < 5; j++)
                    {
                        m_fNormalA[j, 5] += tempParameters_m[j] * dm;
                        for (int l = 1; l < 5; l++)
                        {
                            m_fNormalA[j, l] += tempParameters_m[j] * tempParameters_m[l];
                        }
                    }
                }
                catch (Exception)
                {
                    return;
                }                
                tempPoint = tempPoint.Next;
            }
            // Per-parameter diagonal damping for a, b, c and y0.
            m_fNormalA[1, 1] += 1E-06;
            m_fNormalA[2, 2] += 0.0001;
            m_fNormalA[3, 3] += 0.01;
            m_fNormalA[4, 4] += 0.1;
            if (JFC(m_fNormalA, 4))
            {
                return;
            }
            parameters_m[0] += m_fNormalA[1, 5];
            parameters_m[1] += m_fNormalA[2, 5];
            parameters_m[2] += m_fNormalA[3, 5];
            parameters_m[3] += m_fNormalA[4, 5];
            // Like RegressFunctions4, this stops when every increment is below its tolerance.
            if (Math.Abs(m_fNormalA[1, 5]) < 0.001 && Math.Abs(m_fNormalA[2, 5]) < 0.01 && Math.Abs(m_fNormalA[3, 5]) < 0.01 && Math.Abs(m_fNormalA[4, 5]) < 0.1)
            {
                break;
            }
        }        
        // 501 means no pass converged.
        if (i > 500)
        {
            return;
        }
        // a, b and c go to slots 1–3, and the fitted y0 replaces RegressY0.
        m_fFunctionsParamaters[FunctionsN, 1] = parameters_m[0];
        m_fFunctionsParamaters[FunctionsN, 2] = parameters_m[1];
        m_fFunctionsParamaters[FunctionsN, 3] = parameters_m[2];
        RegressY0[FunctionsN] = parameters_m[3];
        CalculatMeanY(FunctionsN);
        double IterationN2sigma = 0.0;
        double IterationYsubmeanY2 = 0.0;
        tempPoint = m_pRegressStartPoint;
        while (tempPoint != m_pRegressEndPoint.Next)
        {
            double IterationXA = tempPoint.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
            double YA = RegressY0[FunctionsN] - tempPoint.ThisData.H;
            double powerValue = Math.Exp(IterationXA * parameters_m[2]);
            double sigma = YA - parameters_m[0] / (1.0 + parameters_m[1] * powerValue);
            IterationN2sigma += sigma * sigma;
            IterationYsubmeanY2 += (YA - m_fMeanY[FunctionsN]) * (YA - m_fMeanY[FunctionsN]);
            tempPoint = tempPoint.Next;
        }
        // n − 4 degrees of freedom. Slots 7–9 use the diagonal entries for a, b and c.
        if (m_iRegressPointsNo - 4 > 0)
        {
            double s = Math.Sqrt(IterationN2sigma / (double)(m_iRegressPointsNo - 4));
            m_fFunctionsParamaters[FunctionsN, 6] = s;
            m_fFunctionsParamaters[FunctionsN, 7] = s * Math.Sqrt(Math.Abs(m_fNormalA[1, 1]));
            m_fFunctionsParamaters[FunctionsN, 8] = s * Math.Sqrt(Math.Abs(m_fNormalA[2, 2]));
            m_fFunctionsParamaters[FunctionsN, 9] = s * Math.Sqrt(Math.Abs(m_fNormalA[3, 3]));
        }
        else
        {
            m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
            m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
            m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
            m_fFunctionsParamaters[FunctionsN, 9] = 99.99;
        }
        double R;
        // Same R rules as the other methods.
        if (IterationN2sigma < 1E-05)
        {
            R = 1.0;
        }
        else if (IterationYsubmeanY2 < 1E-05)
        {
            R = 0.0;
        }
        else
        {
            dm = 1.0 - IterationN2sigma / IterationYsubmeanY2;
            if (dm > 0.0)            
            {
                R = Math.Sqrt(1.0 - IterationN2sigma / IterationYsubmeanY2);
            }
            else
            {
                R = 0.0;
            }    
        }
        m_fFunctionsParamaters[FunctionsN, 12] = R;
        // Only R ≥ 0.618 sets the 100 flag.
        if (R < 0.618)
        {            
            return;
        }
        m_fFunctionsParamaters[FunctionsN, 0] = 100.0;
        double R2 = R * R;
        if (Math.Abs(1.0 - R2) > 1E-05)
        {
            // R²(n − 4)/(1 − R²), or 0 when R² is within 1e-5 of 1.
            m_fFunctionsParamaters[FunctionsN, 13] = R2 * (double)(m_iRegressPointsNo - 4) / (1.0 - R2);
        }
        else
        {
            m_fFunctionsParamaters[FunctionsN, 13] = 0.0;
        }        
    }

    /// <summary>
    /// Fits H = y0 − 1/(a + b·e^(−x)), refining a, b, y0 and the shift x0. The shift is reset to 0
    /// for the starting estimate.
    /// </summary>
    private void RegressFunctions6(int FunctionsN)
    {
        double[] parameters_m = new double[4];
        double[] tempParameters_m = new double[5];
        m_fFunctionsParamaters[FunctionsN, 0] = 0.0;
        if (m_iRegressPointsNo < 4)
        {
            return;
        }
        RegressX0[FunctionsN] = 0.0;
        double IterationX = 0.0;
        double IterationY = 0.0;
        double Iteration2X = 0.0;
        double IterationXY = 0.0;
        TSettlementPointData te = m_pRegressStartPoint;
        while (te != m_pRegressEndPoint.Next)
        {
            double x = te.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
            double y = RegressY0[FunctionsN] - te.ThisData.H;
            // With X = e^(−x) and Y = 1/y the model becomes Y = a + b·X, so the line fit gives a
            // and b directly, without exponentiating.
            x = Math.Exp(0.0 - x);
            y = 1.0 / y;
            IterationX += x;
            IterationY += y;
            Iteration2X += x * x;
            IterationXY += x * y;
            te = te.Next;
        }
        double sigma = m_iRegressPointsNo * Iteration2X - IterationX * IterationX;
        if (Math.Abs(sigma) < 1E-06)
        {
            return;
        }
        double valueA = (Iteration2X * IterationY - IterationX * IterationXY) / sigma;
        double valueB = (m_iRegressPointsNo * IterationXY - IterationX * IterationY) / sigma;
        // Intercept and slope are used as they stand. The current RegressY0 and the zero shift
        // seed y0 and x0.
        parameters_m[0] = valueA;
        parameters_m[1] = valueB;
        parameters_m[2] = RegressY0[FunctionsN];
        parameters_m[3] = RegressX0[FunctionsN];
        int i;
        // Up to 501 refinement passes.
        for (i = 0; i < 501; i++)
        {
            for (int j = 0; j < 7; j++)
            {
                for (int I = 0; I < 7; I++)
                {
                    m_fNormalA[j, I] = 0.0;
                }
            }
            te = m_pRegressStartPoint;
            while (te != m_pRegressEndPoint.Next)
            {
                double xe = te.ThisData.Days * m_fRegDays + parameters_m[3];
                // Keeps e^(−x) bounded by returning when |x| exceeds 713.
                if (Math.Abs(xe) > 713.0)
                {
                    return;
                }
                try
                {
                    double power = Math.Exp(0.0 - xe);
                    double tempD = parameters_m[0] + parameters_m[1] * power;
                    // The derivatives divide by the square of this denominator, so a near-zero
                    // value ends the fit.
                    if (Math.Abs(tempD) < 1E-06)
                    {
                        return;
                    }
                    tempD *= tempD;
                    // Partial derivatives of y0 − 1/D with D = a + b·e^(−x): 1/D² for a, e^(−x)/D²
                    // for b, 1 for y0, and −b·e^(−x)/D² for x0.
                    tempParameters_m[1] = 1.0 / tempD;
                    tempParameters_m[2] = power / tempD;
                    tempParameters_m[3] = 1.0;
                    tempParameters_m[4] = (0.0 - parameters_m[1]) * power / tempD;
                    sigma = te.ThisData.H - (parameters_m[2] - 1.0 / (parameters_m[0] + parameters_m[1] * power));
                    for (int j = 1; j < 5; j++)
                    {
                        m_fNormalA[j, 5] += tempParameters_m[j] * sigma;
                        for (int I = 1; I < 5; I++)
                        {
                            m_fNormalA[j, I] += tempParameters_m[j] * tempParameters_m[I];
                        }
                    }
                }
                catch (Exception)
                {
                    return;
                }                
                te = te.Next;
            }
            // Per-parameter diagonal damping; y0 gets the largest amount.
            m_fNormalA[1, 1] += 1E-05;
            m_fNormalA[2, 2] += 1E-05;
            m_fNormalA[3, 3] += 0.1;
            m_fNormalA[4, 4] += 0.001;
            if (JFC(m_fNormalA, 4))
            {
                return;
            }
            parameters_m[0] += m_fNormalA[1, 5];
            parameters_m[1] += m_fNormalA[2, 5];
            parameters_m[2] += m_fNormalA[3, 5];
            parameters_m[3] += m_fNormalA[4, 5];
            // Tolerances are 1e-5 for a and b and 0.001 for y0 and x0.
            if (Math.Abs(m_fNormalA[1, 5]) < 1E-05 && Math.Abs(m_fNormalA[2, 5]) < 1E-05 && Math.Abs(m_fNormalA[3, 5]) < 0.001 && Math.Abs(m_fNormalA[4, 5]) < 0.001)
            {
                break;
            }
        }        
        // 501 means no pass converged.
        if (i > 500)
        {
            return;
        }
        m_fFunctionsParamaters[FunctionsN, 1] = parameters_m[0];
        m_fFunctionsParamaters[FunctionsN, 2] = parameters_m[1];
        // The fitted level and shift are both written back before scoring.
        RegressY0[FunctionsN] = parameters_m[2];
        RegressX0[FunctionsN] = parameters_m[3];
        CalculatMeanY(FunctionsN);
        double IterationN2sigma = 0.0;
        double IterationYsubmeanY2 = 0.0;
        te = m_pRegressStartPoint;
        while (te != m_pRegressEndPoint.Next)
        {
            double IterationXA = te.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
            double YA = RegressY0[FunctionsN] - te.ThisData.H;
            double power2 = Math.Exp(0.0 - IterationXA);
            // The residual is taken on H, the negative of the y-form residual, which gives the
            // same square.
            double sigma2 = te.ThisData.H - (RegressY0[FunctionsN] - 1.0 / (parameters_m[0] + parameters_m[1] * power2));
            IterationN2sigma += sigma2 * sigma2;
            IterationYsubmeanY2 += (YA - m_fMeanY[FunctionsN]) * (YA - m_fMeanY[FunctionsN]);
            te = te.Next;
        }
        // n − 4 degrees of freedom. Only slots 6–8 are set, for a and b.
        if (m_iRegressPointsNo - 4 > 0)
        {
            double s = Math.Sqrt(IterationN2sigma / (double)(m_iRegressPointsNo - 4));
            m_fFunctionsParamaters[FunctionsN, 6] = s;
            m_fFunctionsParamaters[FunctionsN, 7] = s * Math.Sqrt(Math.Abs(m_fNormalA[1, 1]));
            m_fFunctionsParamaters[FunctionsN, 8] = s * Math.Sqrt(Math.Abs(m_fNormalA[2, 2]));
        }
        else
        {
            m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
            m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
            m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
        }
        double R;
        // Same R rules as the other methods.
        if (IterationN2sigma < 1E-05)
        {
            R = 1.0;
        }
        else if (IterationYsubmeanY2 < 1E-05)
        {
            R = 0.0;
        }
        else
        {
            double tempD = 1.0 - IterationN2sigma / IterationYsubmeanY2;
            if (tempD > 0.0)            
            {
                R = Math.Sqrt(1.0 - IterationN2sigma / IterationYsubmeanY2);
            }
            else
            {
                R = 0.0;
            }    
        }
        m_fFunctionsParamaters[FunctionsN, 12] = R;
        // Only R ≥ 0.618 sets the 100 flag.
        if (R < 0.618)
        {            
            return;
        }
        m_fFunctionsParamaters[FunctionsN, 0] = 100.0;
        double R2 = R * R;
        if (Math.Abs(1.0 - R2) > 1E-05)
        {
            // R²(n − 4)/(1 − R²), or 0 when R² is within 1e-5 of 1.
            m_fFunctionsParamaters[FunctionsN, 13] = R2 * (double)(m_iRegressPointsNo - 4) / (1.0 - R2);
        }
        else
        {
            m_fFunctionsParamaters[FunctionsN, 13] = 0.0;
        }        
    }
}
