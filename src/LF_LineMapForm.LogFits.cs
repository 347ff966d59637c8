/*
 * Fits five nonlinear curve models of point height H against scaled time t = Days × m_fRegDays,
 * using the linked settlement points from m_pRegressStartPoint through m_pRegressEndPoint. Each
 * method first seeds its parameters with a closed-form linear regression on transformed data. It
 * then refines them by damped Gauss–Newton passes, building the normal equations in the shared
 * m_fNormalA array and handing them to JFC. The fitted curve is written into row FunctionsN of
 * m_fFunctionsParamaters and into RegressX0/RegressY0, followed by error and correlation
 * statistics. Column 0 of that row is cleared at the start and set to 100 only when the
 * correlation reaches 0.618.
 */
using System;
using System.Windows.Forms;


namespace Settlement10x
{
    public partial class LF_LineMapForm : Form
    {
        /// <summary>
        /// Fits H = p0 + p1 / ln(t + p2), with p0..p2 in arrParamaters[0..2]. arrEquation and
        /// m_fNormalA are used from index 1, so slot j of arrEquation belongs to parameter j−1.
        /// </summary>
        private void RegressFunctions7(int FunctionsN)
        {
            int i, j, k;
            double x, y, a, b;
            double[] arrParamaters = new double[4];
            double[] arrEquation = new double[5];
            // Column 0 is the success flag. Clearing it first means every early return below
            // reports failure.
            m_fFunctionsParamaters[FunctionsN, 0] = 0;
            // Three parameters need at least three points.
            if (m_iRegressPointsNo < 3)
                return;
            // Running sums for the seed regression: v = Σx, f = Σy, ff = Σx², vy = Σxy.
            double v, f, ff, vy;

            //首先线性回归，初始化函数任一点处的1/Y0
            v = 0;
            f = 0;
            ff = 0;
            vy = 0;
            //从起点开始到最后一点
            TSettlementPointData pPoint = m_pRegressStartPoint;
            // Walks Next from the start point up to and including the end point.
            // m_iRegressPointsNo is used as the count n of that range in every formula below.
            while (pPoint != m_pRegressEndPoint.Next)
            {
                // The transform 1/ln(t + RegressX0) makes the model linear in p0 and p1 while the
                // current RegressX0 stands in for p2.
                x = 1 / Math.Log((pPoint.ThisData.Days * m_fRegDays + RegressX0[FunctionsN]));
                y = RegressY0[FunctionsN] - pPoint.ThisData.H;
                v += x;
                f += y;
                ff += x * x;
                vy += x * y;
                pPoint = pPoint.Next;
            }
            // Determinant n·Σx² − (Σx)². It is near zero when all transformed x are equal, and no
            // line can be fitted then.
            b = m_iRegressPointsNo * ff - v * v;
            if (Math.Abs(b) < 0.000001)
                return;
            // Least-squares intercept (Σx²Σy − ΣxΣxy)/det and slope (nΣxy − ΣxΣy)/det. For points
            // (1,3) and (2,5), det = 2·5 − 9 = 1, intercept = 40 − 39 = 1 and slope = 26 − 24 = 2,
            // giving y = 1 + 2x.
            x = (ff * f - v * vy) / b;
            y = (m_iRegressPointsNo * vy - v * f) / b;
            arrParamaters[0] = x;
            arrParamaters[1] = y;
            arrParamaters[2] = RegressX0[FunctionsN];

            // i runs from 0 to 1500, so at most 1501 passes.
            int iSize = 1500;
            for (i = 0; i <= iSize; i++)      // 超过1500次则停止拟合
            {
                // The normal equations are summed afresh each pass, so the whole 7×7 block is
                // zeroed first.
                for (j = 0; j < 7; j++)
                    for (k = 0; k < 7; k++)
                        m_fNormalA[j, k] = 0;
                //从起点开始到最后一点
                pPoint = m_pRegressStartPoint;
                while (pPoint != m_pRegressEndPoint.Next)
                {
                    x = pPoint.ThisData.Days * m_fRegDays + arrParamaters[2];
                    y = RegressY0[FunctionsN] - pPoint.ThisData.H;
                    // ln x must be positive and not tiny because the derivatives divide by ln x
                    // and its square. x ≥ 1.0001 keeps ln x at about 0.0001 or more.
                    if (x < 1.0001)
                        return;
                    try
                    {
                        a = Math.Log(x);
                        // Partial derivatives of the model with respect to p0, p1 and p2: 1, 1/ln
                        // x and −p1/(x·ln²x).
                        arrEquation[1] = 1;
                        arrEquation[2] = 1 / a;
                        arrEquation[3] = -arrParamaters[1] / (x * a * a);
                        // Residual of the measured H against the current curve.
                        b = pPoint.ThisData.H - (arrParamaters[0] + arrParamaters[1] / a);
                        // Adds JᵀJ into rows and columns 1..3 and Jᵀ·residual into column 4, the
                        // right-hand side.
                        for (j = 1; j <= 1 + 2; j++)
                        {
                            m_fNormalA[j, 1 + 3] = m_fNormalA[j, 1 + 3] + arrEquation[j] * b;
                            for (k = 1; k <= 1 + 2; k++)
                                m_fNormalA[j, k] = m_fNormalA[j, k] + arrEquation[j] * arrEquation[k];
                        }
                    }
                    catch (System.Exception)
                    {
                        return;
                    }
                    pPoint = pPoint.Next;
                }
                // A small diagonal term keeps the system solvable when the derivative columns are
                // nearly dependent. It also shortens each step.
                m_fNormalA[1, 1] = m_fNormalA[1, 1] + 0.0001;
                m_fNormalA[2, 2] = m_fNormalA[2, 2] + 0.0001;
                m_fNormalA[3, 3] = m_fNormalA[3, 3] + 0.0001;

                // A true result from JFC abandons the fit. Otherwise the corrections are read from
                // column 4, rows 1..3.
                if (JFC(m_fNormalA, 3) == true)
                    return;
                arrParamaters[0] = arrParamaters[0] + m_fNormalA[1, 1 + 3];
                arrParamaters[1] = arrParamaters[1] + m_fNormalA[2, 1 + 3];
                arrParamaters[2] = arrParamaters[2] + m_fNormalA[3, 1 + 3];

                // The fit counts as converged only when all three corrections of this pass are
                // under 0.0001.
                if (Math.Abs(m_fNormalA[1, 1 + 3]) < 0.0001 && Math.Abs(m_fNormalA[2, 1 + 3]) < 0.0001 &&
                    Math.Abs(m_fNormalA[3, 1 + 3]) < 0.0001)
                    break;
            }
            // This only holds when the loop never broke, leaving i at 1501.
            if (i > iSize)
                return;
            // Stored with signs flipped and RegressY0 zeroed, so the row describes Y0 − H = −p0 −
            // p1/ln(t + X0) with Y0 = 0.
            m_fFunctionsParamaters[FunctionsN, 1] = -arrParamaters[0];
            m_fFunctionsParamaters[FunctionsN, 2] = -arrParamaters[1];
            RegressX0[FunctionsN] = arrParamaters[2];
            RegressY0[FunctionsN] = 0;

            // Called after RegressX0 and RegressY0 hold the fitted values and before the loop that
            // reads m_fMeanY[FunctionsN].
            CalculatMeanY(FunctionsN);

            v = 0;
            f = 0;
            pPoint = m_pRegressStartPoint;
            while (pPoint != m_pRegressEndPoint.Next)
            {
                x = pPoint.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                y = RegressY0[FunctionsN] - pPoint.ThisData.H;
                // v sums squared residuals of the fitted curve. f sums squared deviations of y
                // from m_fMeanY.
                b = pPoint.ThisData.H - (arrParamaters[0] + arrParamaters[1] / Math.Log(x));
                v += b * b;
                f += (y - m_fMeanY[FunctionsN]) * (y - m_fMeanY[FunctionsN]);
                pPoint = pPoint.Next;
            }
            // Uses n − 3 degrees of freedom. Column 6 is sqrt(v/(n − 3)); for example v = 0.28 and
            // n = 10 give sqrt(0.04) = 0.2.
            if (m_iRegressPointsNo - 3 > 0)
            {
                b = Math.Sqrt(v / (m_iRegressPointsNo - 3));
                m_fFunctionsParamaters[FunctionsN, 3 + 3] = b;

                // Columns 7 and 8 scale that error by the diagonal entries JFC left in m_fNormalA
                // on the last pass.
                m_fFunctionsParamaters[FunctionsN, 7] = b * Math.Sqrt(Math.Abs(m_fNormalA[1, 1]));
                m_fFunctionsParamaters[FunctionsN, 8] = b * Math.Sqrt(Math.Abs(m_fNormalA[2, 2]));
            }
            else
            {
                // Only reached with exactly three points, where no degree of freedom is left, so
                // 99.99 is written instead.
                m_fFunctionsParamaters[FunctionsN, 3 + 3] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
            }
            // Column 12 is sqrt(1 − v/f). With v = 1 and f = 4 it is 0.866. A residual sum near
            // zero gives 1, while no spread in y or v ≥ f gives 0.
            if (v < 0.00001)
                m_fFunctionsParamaters[FunctionsN, 12] = 1;
            else
                if (f < 0.00001)
                    m_fFunctionsParamaters[FunctionsN, 12] = 0;
                else
                {
                    b = 1 - v / f;
                    if (b > 0)
                        m_fFunctionsParamaters[FunctionsN, 12] = Math.Sqrt(1 - v / f);
                    else
                        m_fFunctionsParamaters[FunctionsN, 12] = 0;
                }
            // Below 0.618 column 0 stays 0, although columns 1..12 and RegressX0/RegressY0 have
            // already been overwritten.
            if (m_fFunctionsParamaters[FunctionsN, 12] < 0.618)
                return;
            m_fFunctionsParamaters[FunctionsN, 0] = 100;
            // Column 13 is R²(n − 3)/(1 − R²). With R = 0.9 and n = 10 it is 0.81·7/0.19 ≈ 29.84.
            // When R² is within 0.00001 of 1, 0 is written to avoid dividing by zero.
            x = m_fFunctionsParamaters[FunctionsN, 12] * m_fFunctionsParamaters[FunctionsN, 12];
            if (Math.Abs(1 - x) > 0.00001)
                m_fFunctionsParamaters[FunctionsN, 13] =
                        x * (m_iRegressPointsNo - 3) / (1 - x);
            else
                m_fFunctionsParamaters[FunctionsN, 13] = 0;
        }

        /// <summary>
        /// Fits H = p0 − p1·ln(t + p2). The seed regresses Y0 − H on ln(t + RegressX0), with the
        /// intercept seeding p0, the slope seeding p1 and RegressX0 seeding p2.
        /// </summary>
        private void RegressFunctions8(int FunctionsN)
        {
            int i, j, k;
            double x, y, a, b;
            double[] arrParamaters = new double[3];
            double[] arrEquation = new double[4];
            m_fFunctionsParamaters[FunctionsN, 0] = 0;
            if (m_iRegressPointsNo < 3)
                return;

            //首先线性回归，初始化成对数函数
            double v, f, ff, vy;
            v = 0;
            f = 0;
            ff = 0;
            vy = 0;
            TSettlementPointData pPoint = m_pRegressStartPoint;
            while (pPoint != m_pRegressEndPoint.Next)
            {
                x = Math.Log(pPoint.ThisData.Days * m_fRegDays + RegressX0[FunctionsN]);
                y = RegressY0[FunctionsN] - pPoint.ThisData.H;
                v += x;
                f += y;
                ff += x * x;
                vy += x * y;
                pPoint = pPoint.Next;
            }
            // Same determinant test as the other seeds. Equal logarithms for every point leave no
            // slope.
            b = m_iRegressPointsNo * ff - v * v;
            if (Math.Abs(b) < 0.000001)
                return;
            x = (ff * f - v * vy) / b;
            y = (m_iRegressPointsNo * vy - v * f) / b;
            arrParamaters[0] = x;
            arrParamaters[1] = y;
            arrParamaters[2] = RegressX0[FunctionsN];

            int iSize = 1500;
            for (i = 0; i <= iSize; i++)      // 超过1500次则停止拟合
            {
                for (j = 0; j < 7; j++)
                    for (k = 0; k < 7; k++)
                        m_fNormalA[j, k] = 0;

                pPoint = m_pRegressStartPoint;
                while (pPoint != m_pRegressEndPoint.Next)
                {
                    x = pPoint.ThisData.Days * m_fRegDays + arrParamaters[2];
                    // Math.Log needs a positive argument, so a negative shifted time ends the fit.
                    if (x < 0)
                        return;
                    try
                    {
                        a = Math.Log(x);
                        // Partial derivatives of p0 − p1·ln x with respect to p0, p1 and p2: 1,
                        // −ln x and −p1/x.
                        arrEquation[1] = 1;
                        arrEquation[2] = -Math.Log(x);
                        arrEquation[3] = -arrParamaters[1] / x;
                        b = pPoint.ThisData.H - (arrParamaters[0] - arrParamaters[1] * a);
                        for (j = 1; j <= 1 + 2; j++)
                        {
                            m_fNormalA[j, 1 + 3] = m_fNormalA[j, 1 + 3] + arrEquation[j] * b;
                            for (k = 1; k <= 1 + 2; k++)
                                m_fNormalA[j,  k] =
                                        m_fNormalA[j,  k] + arrEquation[j] * arrEquation[k];
                        }
                    }
                    catch (System.Exception)
                    {
                        return;
                    }
                    pPoint = pPoint.Next;
                }
                // The damping differs per parameter. The 0.1 on p2 is the largest, so the shift
                // moves most cautiously.
                m_fNormalA[1,  1] = m_fNormalA[1,  1] + 0.0001;
                m_fNormalA[2,  2] = m_fNormalA[2,  2] + 0.00001;
                m_fNormalA[3,  3] = m_fNormalA[3,  3] + 0.1;

                if (JFC(m_fNormalA, 3) == true)
                    return;
                arrParamaters[0] = arrParamaters[0] + m_fNormalA[1, 1 + 3];
                arrParamaters[1] = arrParamaters[1] + m_fNormalA[2, 1 + 3];
                arrParamaters[2] = arrParamaters[2] + m_fNormalA[3, 1 + 3];

                if (Math.Abs(m_fNormalA[1, 1 + 3]) < 0.0001 && Math.Abs(m_fNormalA[2, 1 + 3]) < 0.0001 &&
                    Math.Abs(m_fNormalA[3, 1 + 3]) < 0.0001)
                    break;
            }
            if (i > iSize)
                return;

            // Stored as column 1 = 0, column 2 = p1, RegressY0 = p0 and RegressX0 = p2, which
            // reads Y0 − H = p1·ln(t + X0).
            m_fFunctionsParamaters[FunctionsN, 1] = 0;
            m_fFunctionsParamaters[FunctionsN, 2] = arrParamaters[1];
            RegressX0[FunctionsN] = arrParamaters[2];
            RegressY0[FunctionsN] = arrParamaters[0];
            // Zeroing p0 makes the residual below compare y = Y0 − H with p1·ln x alone, matching
            // the stored form.
            arrParamaters[0] = 0;

            CalculatMeanY(FunctionsN);

            v = 0;
            f = 0;
            pPoint = m_pRegressStartPoint;
            while (pPoint != m_pRegressEndPoint.Next)
            {
                x = pPoint.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                y = RegressY0[FunctionsN] - pPoint.ThisData.H;
                a = Math.Log(x);
                b = y - (arrParamaters[0] + arrParamaters[1] * a);
                v += b * b;
                f += (y - m_fMeanY[FunctionsN]) * (y - m_fMeanY[FunctionsN]);
                pPoint = pPoint.Next;
            }
            if (m_iRegressPointsNo - 3 > 0)
            {
                b = Math.Sqrt(v / (m_iRegressPointsNo - 3));
                m_fFunctionsParamaters[FunctionsN, 3 + 3] = b;

                m_fFunctionsParamaters[FunctionsN, 7] = b * Math.Sqrt(Math.Abs(m_fNormalA[1, 1]));
                m_fFunctionsParamaters[FunctionsN, 8] = b * Math.Sqrt(Math.Abs(m_fNormalA[2, 2]));
            }
            else
            {
                m_fFunctionsParamaters[FunctionsN, 3 + 3] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
            }
            if (v < 0.00001)
                m_fFunctionsParamaters[FunctionsN, 12] = 1;
            else
                if (f < 0.00001)
                    m_fFunctionsParamaters[FunctionsN, 12] = 0;
                else
                {
                    b = 1 - v / f;
                    if (b > 0)
                        m_fFunctionsParamaters[FunctionsN, 12] = Math.Sqrt(1 - v / f);
                    else
                        m_fFunctionsParamaters[FunctionsN, 12] = 0;
                }
            // Same 0.618 acceptance rule. A rejected fit still leaves the new RegressX0 and
            // RegressY0 in place.
            if (m_fFunctionsParamaters[FunctionsN, 12] < 0.618)
                return;
            m_fFunctionsParamaters[FunctionsN, 0] = 100;
            x = m_fFunctionsParamaters[FunctionsN, 12] * m_fFunctionsParamaters[FunctionsN, 12];
            if (Math.Abs(1 - x) > 0.00001)
                m_fFunctionsParamaters[FunctionsN, 13] =
                        x * (m_iRegressPointsNo - 3) / (1 - x);
            else
                m_fFunctionsParamaters[FunctionsN, 13] = 0;
        }

        /// <summary>
        /// Fits H = p2 − x/(p1 + p0·x) with x = t + p3. Four parameters need at least four points,
        /// and the statistics use n − 4.
        /// </summary>
        private void RegressFunctions9(int FunctionsN)
        {
            int i, j, k;
            double x, y, a, b;
            double[] arrParamaters = new double[4];
            double[] arrEquation = new double[5];
            m_fFunctionsParamaters[FunctionsN, 0] = 0;
            if (m_iRegressPointsNo < 4)
                return;

            //首先线性回归，初始化1/Y0
            double v, f, ff, vy;
            v = 0;
            f = 0;
            ff = 0;
            vy = 0;
            TSettlementPointData pPoint = m_pRegressStartPoint;
            while (pPoint != m_pRegressEndPoint.Next)
            {
                // If Y0 − H = x/(p1 + p0x), then 1/(Y0 − H) = p0 + p1/x, so regressing 1/(Y0 − H)
                // on 1/x gives p0 as the intercept and p1 as the slope. For p0 = 0.5, p1 = 2 and x
                // = 4: 4/(2 + 2) = 1, and 0.5 + 2/4 = 1.
                x = 1 / (pPoint.ThisData.Days * m_fRegDays + RegressX0[FunctionsN]);
                y = 1 / (RegressY0[FunctionsN] - pPoint.ThisData.H);
                v += x;
                f += y;
                ff += x * x;
                vy += x * y;
                pPoint = pPoint.Next;
            }
            b = m_iRegressPointsNo * ff - v * v;
            if (Math.Abs(b) < 0.000001)
                return;
            x = (ff * f - v * vy) / b;
            y = (m_iRegressPointsNo * vy - v * f) / b;
            arrParamaters[0] = x;
            arrParamaters[1] = y;
            // p2 and p3 start from the current RegressY0 and RegressX0.
            arrParamaters[2] = RegressY0[FunctionsN];
            arrParamaters[3] = RegressX0[FunctionsN];

            int iSize = 1500;
            for (i = 0; i <= iSize; i++)      // 超过1500次则停止拟合
            {
                for (j = 0; j < 7; j++)
                    for (k = 0; k < 7; k++)
                        m_fNormalA[j, k] = 0;

                pPoint = m_pRegressStartPoint;
                while (pPoint != m_pRegressEndPoint.Next)
                {
                    x = pPoint.ThisData.Days * m_fRegDays + arrParamaters[3];
                    // a is the squared denominator (p1 + p0x)². The derivatives divide by it,
                    // hence the return when it falls below 1e-7.
                    a = (arrParamaters[1] + arrParamaters[0] * x) * (arrParamaters[1] + arrParamaters[0] * x);
                    try
                    {
                        if (a < 0.0000001)
                            return;
                        // Partial derivatives with respect to p0, p1, p2 and p3: x²/a, x/a, 1 and
                        // −p1/a.
                        arrEquation[1] = x * x / a;
                        arrEquation[2] = x / a;
                        arrEquation[3] = 1;
                        arrEquation[4] = -arrParamaters[1] / a;
                        b = pPoint.ThisData.H - (arrParamaters[2] - x / (arrParamaters[1] + arrParamaters[0] * x));
                        for (j = 1; j <= 1 + 3; j++)
                        {
                            m_fNormalA[j, 1 + 4] = m_fNormalA[j, 1 + 4] + arrEquation[j] * b;
                            for (k = 1; k <= 1 + 3; k++)
                                m_fNormalA[j, k] =
                                        m_fNormalA[j,  k] + arrEquation[j] * arrEquation[k];
                        }
                    }
                    catch (System.Exception)
                    {
                        return;
                    }
                    pPoint = pPoint.Next;
                }

                // The two rate parameters get 0.01 damping and the two offsets 0.0001.
                m_fNormalA[1,  1] = m_fNormalA[1,  1] + 0.01;
                m_fNormalA[2,  2] = m_fNormalA[2,  2] + 0.01;
                m_fNormalA[3,  3] = m_fNormalA[3,  3] + 0.0001;
                m_fNormalA[4,  4] = m_fNormalA[4,  4] + 0.0001;

                if (JFC(m_fNormalA, 4) == true)
                    return;
                arrParamaters[0] = arrParamaters[0] + m_fNormalA[1, 1 + 4];
                arrParamaters[1] = arrParamaters[1] + m_fNormalA[2, 1 + 4];
                arrParamaters[2] = arrParamaters[2] + m_fNormalA[3, 1 + 4];
                arrParamaters[3] = arrParamaters[3] + m_fNormalA[4, 1 + 4];

                // The offsets p2 and p3 must settle ten times tighter, to 0.00001, than p0 and p1.
                if (Math.Abs(m_fNormalA[1, 1 + 4]) < 0.0001 && Math.Abs(m_fNormalA[2, 1 + 4]) < 0.0001 &&
                    Math.Abs(m_fNormalA[3, 1 + 4]) < 0.00001 && Math.Abs(m_fNormalA[4, 1 + 4]) < 0.00001)
                    break;
            }
            if (i > iSize)
                return;

            // Stored directly: columns 1 and 2 take p0 and p1, and RegressY0 and RegressX0 take
            // the offsets.
            m_fFunctionsParamaters[FunctionsN, 1] = arrParamaters[0];
            m_fFunctionsParamaters[FunctionsN, 2] = arrParamaters[1];
            RegressY0[FunctionsN] = arrParamaters[2];
            RegressX0[FunctionsN] = arrParamaters[3];

            CalculatMeanY(FunctionsN);

            v = 0;
            f = 0;
            pPoint = m_pRegressStartPoint;
            while (pPoint != m_pRegressEndPoint.Next)
            {
                x = pPoint.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                y = RegressY0[FunctionsN] - pPoint.ThisData.H;
                // A denominator near zero stops here. The parameters above are already written,
                // but column 0 stays 0.
                if (Math.Abs(arrParamaters[1] + arrParamaters[0] * x) < 0.00001)
                    return;
                b = y - x / (arrParamaters[1] + arrParamaters[0] * x);
                v += b * b;
                f += (y - m_fMeanY[FunctionsN]) * (y - m_fMeanY[FunctionsN]);
                pPoint = pPoint.Next;
            }
            if (m_iRegressPointsNo - 4 > 0)
            {
                b = Math.Sqrt(v / (m_iRegressPointsNo - 4));
                m_fFunctionsParamaters[FunctionsN, 3 + 3] = b;

                m_fFunctionsParamaters[FunctionsN, 7] = b * Math.Sqrt(Math.Abs(m_fNormalA[1, 1]));
                m_fFunctionsParamaters[FunctionsN, 8] = b * Math.Sqrt(Math.Abs(m_fNormalA[2, 2]));
            }
            else
            {
                m_fFunctionsParamaters[FunctionsN, 3 + 3] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
            }
            if (v < 0.00001)
                m_fFunctionsParamaters[FunctionsN, 12] = 1;
            else
                if (f < 0.00001)
                    m_fFunctionsParamaters[FunctionsN, 12] = 0;
                else
                {
                    b = 1 - v / f;
                    if (b > 0)
                        m_fFunctionsParamaters[FunctionsN, 12] = Math.Sqrt(1 - v / f);
                    else
                        m_fFunctionsParamaters[FunctionsN, 12] = 0;
                }
            if (m_fFunctionsParamaters[FunctionsN, 12] < 0.618)
                return;
            m_fFunctionsParamaters[FunctionsN, 0] = 100;
            // Column 13 uses n − 4 here, matching the four fitted parameters.
            x = m_fFunctionsParamaters[FunctionsN, 12] * m_fFunctionsParamaters[FunctionsN, 12];
            if (Math.Abs(1 - x) > 0.00001)
                m_fFunctionsParamaters[FunctionsN, 13] = x * (m_iRegressPointsNo - 4) / (1 - x);
            else
                m_fFunctionsParamaters[FunctionsN, 13] = 0;
        }

        /// <summary>
        /// Fits H = p2 − p0·x/(p1 + x) with x = t + p3, needing at least four points.
        /// </summary>
        private void RegressFunctions10(int FunctionsN)
        {
            int i, j, k;
            double x, y, a, b;
            double[] arrParamaters = new double[4];
            double[] arrEquation = new double[5];
            m_fFunctionsParamaters[FunctionsN, 0] = 0;
            if (m_iRegressPointsNo < 4)
                return;

            //首先线性回归，初始化1/Y0
            double v, f, ff, vy;
            v = 0;
            f = 0;
            ff = 0;
            vy = 0;
            TSettlementPointData pPoint = m_pRegressStartPoint;
            while (pPoint != m_pRegressEndPoint.Next)
            {
                // If Y0 − H = p0x/(p1 + x), then 1/(Y0 − H) = 1/p0 + (p1/p0)/x. The intercept is
                // therefore 1/p0 and the slope p1/p0.
                x = 1 / (pPoint.ThisData.Days * m_fRegDays + RegressX0[FunctionsN]);
                y = 1 / (RegressY0[FunctionsN] - pPoint.ThisData.H);
                v += x;
                f += y;
                ff += x * x;
                vy += x * y;
                pPoint = pPoint.Next;
            }
            b = m_iRegressPointsNo * ff - v * v;
            if (Math.Abs(b) < 0.000001)
                return;
            x = (ff * f - v * vy) / b;
            y = (m_iRegressPointsNo * vy - v * f) / b;
            // The intercept is inverted next, so a value near zero ends the fit.
            if (Math.Abs(x) < 0.000001)
                return;
            // For intercept 0.5 and slope 1 this gives p0 = 2 and p1 = 1·2 = 2.
            arrParamaters[0] = 1 / x;
            arrParamaters[1] = y * arrParamaters[0];
            arrParamaters[2] = RegressY0[FunctionsN];
            arrParamaters[3] = RegressX0[FunctionsN];

            int iSize = 1500;
            for (i = 0; i <= iSize; i++)      // 超过1500次则停止拟合
            {
                for (j = 0; j < 7; j++)
                    for (k = 0; k < 7; k++)
                        m_fNormalA[j, k] = 0;

                pPoint = m_pRegressStartPoint;
                while (pPoint != m_pRegressEndPoint.Next)
                {
                    x = pPoint.ThisData.Days * m_fRegDays + arrParamaters[3];
                    // The denominator p1 + x must stay positive: zero and negative values both end
                    // the fit.
                    a = arrParamaters[1] + x;
                    if (a < 0.000001)
                        return;
                    // Partial derivatives with respect to p0, p1, p2 and p3: −x/a, p0x/a², 1 and
                    // −p0p1/a².
                    arrEquation[1] = -x / a;
                    arrEquation[2] = arrParamaters[0] * x / (a * a);
                    arrEquation[3] = 1;
                    arrEquation[4] = -arrParamaters[0] * arrParamaters[1] / (a * a);
                    b = pPoint.ThisData.H - (arrParamaters[2] - arrParamaters[0] * x / a);
                    for (j = 1; j <= 1 + 3; j++)
                    {
                        m_fNormalA[j, 1 + 4] = m_fNormalA[j, 1 + 4] + arrEquation[j] * b;
                        for (k = 1; k <= 1 + 3; k++)
                            m_fNormalA[j, k] = m_fNormalA[j, k] + arrEquation[j] * arrEquation[k];
                    }
                    pPoint = pPoint.Next;
                }
                m_fNormalA[1,  1] = m_fNormalA[1,  1] + 0.01;
                m_fNormalA[2,  2] = m_fNormalA[2,  2] + 0.01;
                m_fNormalA[3,  3] = m_fNormalA[3,  3] + 0.0001;
                m_fNormalA[4,  4] = m_fNormalA[4,  4] + 0.0001;
                // A true result from JFC abandons the fit. Otherwise rows 1..4 of column 5 hold
                // the corrections added below.
                if (JFC(m_fNormalA, 4) == true)
                    return;
                arrParamaters[0] = arrParamaters[0] + m_fNormalA[1, 1 + 4];
                arrParamaters[1] = arrParamaters[1] + m_fNormalA[2, 1 + 4];
                arrParamaters[2] = arrParamaters[2] + m_fNormalA[3, 1 + 4];
                arrParamaters[3] = arrParamaters[3] + m_fNormalA[4, 1 + 4];

                if (Math.Abs(m_fNormalA[1, 1 + 4]) < 0.0001 && Math.Abs(m_fNormalA[2, 1 + 4]) < 0.0001 &&
                    Math.Abs(m_fNormalA[3, 1 + 4]) < 0.00001 && Math.Abs(m_fNormalA[4, 1 + 4]) < 0.00001)
                    break;
            }
            if (i > iSize)
                return;

            // Same storage layout as the hyperbolic fit above. Only the meaning of p0 and p1
            // differs.
            m_fFunctionsParamaters[FunctionsN, 1] = arrParamaters[0];
            m_fFunctionsParamaters[FunctionsN, 2] = arrParamaters[1];
            RegressY0[FunctionsN] = arrParamaters[2];
            RegressX0[FunctionsN] = arrParamaters[3];

            CalculatMeanY(FunctionsN);

            v = 0;
            f = 0;
            pPoint = m_pRegressStartPoint;
            while (pPoint != m_pRegressEndPoint.Next)
            {
                x = pPoint.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                y = RegressY0[FunctionsN] - pPoint.ThisData.H;
                // The same positivity test as in the iteration. A failure here leaves the stored
                // parameters with column 0 still 0.
                a = arrParamaters[1] + x;
                if (a < 0.000001)
                    return;
                b = y - arrParamaters[0] * x / a;
                v += b * b;
                f += (y - m_fMeanY[FunctionsN]) * (y - m_fMeanY[FunctionsN]);
                pPoint = pPoint.Next;
            }
            if (m_iRegressPointsNo - 4 > 0)
            {
                b = Math.Sqrt(v / (m_iRegressPointsNo - 4));
                m_fFunctionsParamaters[FunctionsN, 3 + 3] = b;

                m_fFunctionsParamaters[FunctionsN, 7] = b * Math.Sqrt(Math.Abs(m_fNormalA[1, 1]));
                m_fFunctionsParamaters[FunctionsN, 8] = b * Math.Sqrt(Math.Abs(m_fNormalA[2, 2]));
            }
            else
            {
                m_fFunctionsParamaters[FunctionsN, 3 + 3] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
            }
            if (v < 0.00001)
                m_fFunctionsParamaters[FunctionsN, 12] = 1;
            else
                if (f < 0.00001)
                    m_fFunctionsParamaters[FunctionsN, 12] = 0;
                else
                {
                    b = 1 - v / f;
                    if (b > 0)
                        m_fFunctionsParamaters[FunctionsN, 12] = Math.Sqrt(1 - v / f);
                    else
                        m_fFunctionsParamaters[FunctionsN, 12] = 0;
                }
            if (m_fFunctionsParamaters[FunctionsN, 12] < 0.618)
                return;
            m_fFunctionsParamaters[FunctionsN, 0] = 100;
            x = m_fFunctionsParamaters[FunctionsN, 12] * m_fFunctionsParamaters[FunctionsN, 12];
            if (Math.Abs(1 - x) > 0.00001)
                m_fFunctionsParamaters[FunctionsN, 13] = x * (m_iRegressPointsNo - 4) / (1 - x);
            else
                m_fFunctionsParamaters[FunctionsN, 13] = 0;
        }

        /// <summary>
        /// Fits H = p2 − p0·x·e^(p1·x) with x = t + p3, needing at least four points.
        /// </summary>
        private void RegressFunctions11(int FunctionsN)
        {
            int i, j, k;
            double x, y, a, b;
            double[] arrParamaters = new double[4];
            double[] arrEquation = new double[5];
            m_fFunctionsParamaters[FunctionsN, 0] = 0;
            if (m_iRegressPointsNo < 4)
                return;

            //首先线性回归，初始化指数函数
            double v, f, ff, vy;
            v = 0;
            f = 0;
            ff = 0;
            vy = 0;
            TSettlementPointData pPoint = m_pRegressStartPoint;
            while (pPoint != m_pRegressEndPoint.Next)
            {
                x = pPoint.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                y = RegressY0[FunctionsN] - pPoint.ThisData.H;
                // With Y0 − H = p0x·e^(p1x), ln((Y0 − H)/x) = ln p0 + p1x is linear in x. The
                // logarithm is real only when Y0 − H and x share a sign.
                y = Math.Log(y / x);
                v += x;
                f += y;
                ff += x * x;
                vy += x * y;
                pPoint = pPoint.Next;
            }
            b = m_iRegressPointsNo * ff - v * v;
            if (Math.Abs(b) < 0.000001)
                return;
            x = (ff * f - v * vy) / b;
            y = (m_iRegressPointsNo * vy - v * f) / b;
            // The intercept is ln p0, so Math.Exp recovers p0. For example, intercept 0 gives p0 =
            // 1.
            arrParamaters[0] = Math.Exp(x);
            arrParamaters[1] = y;
            arrParamaters[2] = RegressY0[FunctionsN];
            arrParamaters[3] = RegressX0[FunctionsN];

            int iSize = 1500;
            for (i = 0; i <= iSize; i++)      // 超过1500次则停止拟合
            {
                for (j = 0; j < 7; j++)
                    for (k = 0; k < 7; k++)
                        m_fNormalA[j, k] = 0;

                pPoint = m_pRegressStartPoint;
                while (pPoint != m_pRegressEndPoint.Next)
                {
                    x = pPoint.ThisData.Days * m_fRegDays + arrParamaters[3];
                    // Keeps the argument passed to Math.Exp within ±713, ending the fit otherwise.
                    if (Math.Abs(arrParamaters[1] * x) > 713)
                        return;
                    try
                    {
                        a = Math.Exp(arrParamaters[1] * x);
                        // Partial derivatives with respect to p0, p1, p2 and p3: −x·e, −p0x²·e
                        // (built from the first), 1 and −p0·e·(1 + p1x).
                        arrEquation[1] = -x * a;
                        arrEquation[2] = arrParamaters[0] * x * arrEquation[1];
                        arrEquation[3] = 1;
                        arrEquation[4] = -arrParamaters[0] * a * (1 + arrParamaters[1] * x);
                        b = pPoint.ThisData.H - (arrParamaters[2] - arrParamaters[0] * x * a);
                        for (j = 1; j <= 1 + 3; j++)
                        {
                            m_fNormalA[j, 1 + 4] = m_fNormalA[j, 1 + 4] + arrEquation[j] * b;
                            for (k = 1; k <= 1 + 3; k++)
                                m_fNormalA[j, k] = m_fNormalA[j, k] + arrEquation[j] * arrEquation[k];
                        }
                    }
                    catch (System.Exception)
                    {
                        return;
                    }
                    pPoint = pPoint.Next;
                }
                // The damping on p3 is the smallest, 1e-6, so the shift can move most freely.
                m_fNormalA[1,  1] = m_fNormalA[1,  1] + 0.001;
                m_fNormalA[2,  2] = m_fNormalA[2,  2] + 0.01;
                m_fNormalA[3,  3] = m_fNormalA[3,  3] + 0.0001;
                m_fNormalA[4,  4] = m_fNormalA[4,  4] + 0.000001;

                if (JFC(m_fNormalA, 4) == true)
                    return;
                arrParamaters[0] = arrParamaters[0] + m_fNormalA[1, 1 + 4];
                arrParamaters[1] = arrParamaters[1] + m_fNormalA[2, 1 + 4];
                arrParamaters[2] = arrParamaters[2] + m_fNormalA[3, 1 + 4];
                arrParamaters[3] = arrParamaters[3] + m_fNormalA[4, 1 + 4];

                // The fit has converged when every correction of this pass is small.
                if (Math.Abs(m_fNormalA[1, 1 + 4]) < 0.0001 &&
                    Math.Abs(m_fNormalA[2, 1 + 4]) < 0.001 &&
                    Math.Abs(m_fNormalA[3, 1 + 4]) < 0.001 &&
                    Math.Abs(m_fNormalA[4, 1 + 4]) < 0.0001)
                    break;
            }
            if (i > iSize)
                return;

            m_fFunctionsParamaters[FunctionsN, 1] = arrParamaters[0];
            m_fFunctionsParamaters[FunctionsN, 2] = arrParamaters[1];
            RegressY0[FunctionsN] = arrParamaters[2];
            RegressX0[FunctionsN] = arrParamaters[3];

            CalculatMeanY(FunctionsN);

            v = 0;
            f = 0;
            pPoint = m_pRegressStartPoint;
            while (pPoint != m_pRegressEndPoint.Next)
            {
                x = pPoint.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                y = RegressY0[FunctionsN] - pPoint.ThisData.H;
                // a = x·e^(p1x), so the residual is y − p0·a. Unlike the iteration, this loop
                // applies no ±713 bound.
                a = x * Math.Exp(arrParamaters[1] * x);
                b = y - arrParamaters[0] * a;
                v += b * b;
                f += (y - m_fMeanY[FunctionsN]) * (y - m_fMeanY[FunctionsN]);
                pPoint = pPoint.Next;
            }
            if (m_iRegressPointsNo - 4 > 0)
            {
                b = Math.Sqrt(v / (m_iRegressPointsNo - 4));
                m_fFunctionsParamaters[FunctionsN, 3 + 3] = b;

                m_fFunctionsParamaters[FunctionsN, 7] = b * Math.Sqrt(Math.Abs(m_fNormalA[1, 1]));
                m_fFunctionsParamaters[FunctionsN, 8] = b * Math.Sqrt(Math.Abs(m_fNormalA[2, 2]));
            }
            else
            {
                m_fFunctionsParamaters[FunctionsN, 3 + 3] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
            }
            if (v < 0.00001)
                m_fFunctionsParamaters[FunctionsN, 12] = 1;
            else
                if (f < 0.00001)
                    m_fFunctionsParamaters[FunctionsN, 12] = 0;
                else
                {
                    b = 1 - v / f;
                    if (b > 0)
                        m_fFunctionsParamaters[FunctionsN, 12] = Math.Sqrt(1 - v / f);
                    else
                        m_fFunctionsParamaters[FunctionsN, 12] = 0;
                }
            if (m_fFunctionsParamaters[FunctionsN, 12] < 0.618)
                return;
            m_fFunctionsParamaters[FunctionsN, 0] = 100;
            // v is reused for R² because the residual sum has already been consumed above.
            v = m_fFunctionsParamaters[FunctionsN, 12] * m_fFunctionsParamaters[FunctionsN, 12];
            if (Math.Abs(1 - v) > 0.00001)
                m_fFunctionsParamaters[FunctionsN, 13] = v * (m_iRegressPointsNo - 4) / (1 - v);
            else
                m_fFunctionsParamaters[FunctionsN, 13] = 0;
        }
    }
}
