using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Settlement10x
{
    public partial class ST_LineMapForm : Form
    {

        /// <summary>
        /// Only the listed indices change m_cComboboxText; any other value leaves the previous
        /// label in place. Indices 13 and 14 put m_iPolyEcof into the label as a whole number, so
        /// m_iPolyEcof = 3 gives a label with 3 inside the parentheses.
        /// </summary>
        private void SetRegressFunctionName(int Functions)
        {
            switch (Functions)
            {
                case 0:
                    m_cComboboxText = "直线";
                    break;
                case 1:
                    m_cComboboxText = "幂函数";
                    break;
                case 2:
                    m_cComboboxText = "幂函数(S)";
                    break;
                case 3:
                    m_cComboboxText = "指数函数(1)";
                    break;
                case 4:
                    m_cComboboxText = "指数函数(2)";
                    break;
                case 5:
                    m_cComboboxText = "指数函数(S1)";
                    break;
                case 6:
                    m_cComboboxText = "指数函数(S2)";
                    break;
                case 7:
                    m_cComboboxText = "对数函数(1)";
                    break;
                case 8:
                    m_cComboboxText = "对数函数(2)";
                    break;
                case 9:
                    m_cComboboxText = "双曲线函数(1)";
                    break;
                case 10:
                    m_cComboboxText = "双曲线函数(2)";
                    break;
                case 11:
                    m_cComboboxText = "最大值函数";
                    break;
                case 12:
                    m_cComboboxText = "指数饱和函数";
                    break;
                case 13:
                    m_cComboboxText = "多项式(" + m_iPolyEcof.ToString("d") + "次)";
                    break;
                case 14:
                    m_cComboboxText = "富立叶级数(" + m_iPolyEcof.ToString("d") + "次)";
                    break;
                case 19:
                    m_cComboboxText = "综合函数";
                    break;
            }
        }

        /// <summary>
        /// The index is passed on unchanged as FunctionsN, so the fitter for index 4 writes row 4
        /// of m_fFunctionsParamaters, RegressX0 and RegressY0. An index with no case does nothing
        /// and leaves earlier results in place.
        /// </summary>
        private void RegressFunctions(int i)
        {
            switch (i)
            {
                case 0:
                    RegressFunctions0(i);
                    break;
                case 1:
                    RegressFunctions1(i);
                    break;
                case 2:
                    RegressFunctions2(i);
                    break;
                case 3:
                    RegressFunctions3(i);
                    break;
                case 4:
                    RegressFunctions4(i);
                    break;
                case 5:
                    RegressFunctions5(i);
                    break;
                case 6:
                    RegressFunctions6(i);
                    break;
                case 7:
                    RegressFunctions7(i);
                    break;
                case 8:
                    RegressFunctions8(i);
                    break;
                case 9:
                    RegressFunctions9(i);
                    break;
                case 10:
                    RegressFunctions10(i);
                    break;
                case 11:
                    RegressFunctions11(i);
                    break;
                case 12:
                    RegressFunctions12(i);
                    break;
                case 13:
                    RegressFunctions13(i);
                    break;
                case 14:
                    RegressFunctions14(i);
                    break;
                case 19:
                    RegressFunctions19(i);
                    break;
            }
        }


        #region 各种回归分析法

        /// <summary>
        /// 直线回归分析法
        /// </summary>
        /// <param name="FunctionsN"></param>
        private void RegressFunctions0(int FunctionsN)
        {
            // Straight-line fit y = B0·x + B1, where x = Days·m_fRegDays + RegressX0[FunctionsN]
            // and y = RegressY0[FunctionsN] − H. B0 is the slope and B1 the intercept; they are
            // stored in slots 1 and 2.
            int i, j, k;
            double m, n, xySpan;
            double[] B = new double[2];
            double[] X = new double[3];
            // Slot 0 marks success. It is cleared here first, so every early return below leaves
            // the row flagged as not fitted, including the return for fewer than two points.
            m_fFunctionsParamaters[FunctionsN, 0] = 0;
            if (m_iRegressPointsNo < 2)
                return;
            double sumX = 0, sumY = 0, sumXX = 0, sumXY = 0;
            double XX;
            TSettlementPointData PPoint = m_pRegressStartPoint;
            // The loop stops at the node after m_pRegressEndPoint, so the end point itself is
            // included. m_iRegressPointsNo serves as the count of these nodes in every sum.
            while (PPoint != m_pRegressEndPoint.Next)
            {
                m = PPoint.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                n = RegressY0[FunctionsN] - PPoint.ThisData.H;
                sumX += m;
                sumY += n;
                sumXX += m * m;
                sumXY += m * n;
                PPoint = PPoint.Next;
            }
            // xySpan is n·Σx² − (Σx)², which is zero when all x are equal. Example: x = 1, 2, 3
            // and y = 2, 4, 6 give Σx = 6, Σy = 12, Σx² = 14 and Σxy = 28, so xySpan = 6, the
            // intercept is (14·12 − 6·28)/6 = 0 and the slope is (3·28 − 6·12)/6 = 2.
            xySpan = m_iRegressPointsNo * sumXX - sumX * sumX;
            if (Math.Abs(xySpan) < 0.000001)
                return;
            m = (sumXX * sumY - sumX * sumXY) / xySpan;
            n = (m_iRegressPointsNo * sumXY - sumX * sumY) / xySpan;
            // m holds the intercept and n the slope. So B[0] takes the slope and B[1] the
            // intercept, which matches the model B0·x + B1 used below.
            B[0] = n;
            B[1] = m;
            // Runs up to four refinement passes. Each pass rebuilds the 2×2 normal system in rows
            // and columns 1–2 of m_fNormalA, with the right-hand side in column 3. The full 5×5
            // block is cleared first because m_fNormalA is shared by all fitters.
            for (i = 0; i < 4; i++)
            {
                for (j = 0; j < 5; j++)
                    for (k = 0; k < 5; k++)
                        m_fNormalA[j, k] = 0;
                PPoint = m_pRegressStartPoint;
                while (PPoint != m_pRegressEndPoint.Next)
                {
                    m = PPoint.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                    n = RegressY0[FunctionsN] - PPoint.ThisData.H;
                    X[1] = m;
                    X[2] = 1;
                    // The residual is taken against the current estimate. For a straight line the
                    // closed-form start is already the least-squares solution, so the first
                    // corrections are near zero and the tolerance test usually breaks out on the
                    // first pass.
                    xySpan = n - (B[0] * m + B[1]);
                    for (j = 1; j < 3; j++)
                    {
                        m_fNormalA[j, 3] += X[j] * xySpan;
                        for (k = 1; k < 3; k++)
                            m_fNormalA[j, k] += X[j] * X[k];
                    }
                    PPoint = PPoint.Next;
                }
                // A true result from JFC counts as failure and abandons the fit with slot 0 still
                // 0. Otherwise column 3 is read back as the correction to each coefficient.
                if (JFC(m_fNormalA, 2))
                    return;
                B[0] += m_fNormalA[1, 3];
                B[1] += m_fNormalA[2, 3];
                if (Math.Abs(m_fNormalA[1, 3]) < 0.00001 && Math.Abs(m_fNormalA[2, 3]) < 0.00001)
                {
                    break;
                }
            }
            m_fFunctionsParamaters[FunctionsN, 1] = B[0];
            m_fFunctionsParamaters[FunctionsN, 2] = B[1];
            // CalculatMeanY must run before the residual loop, because QQ below reads
            // m_fMeanY[FunctionsN].
            CalculatMeanY(FunctionsN);
            double UU, QQ;
            UU = 0;
            QQ = 0;
            PPoint = m_pRegressStartPoint;
            // UU sums the squared residuals and QQ sums the squared deviations of y from m_fMeanY.
            // Both feed the error and correlation figures that follow.
            while (PPoint != m_pRegressEndPoint.Next)
            {
                m = PPoint.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                n = RegressY0[FunctionsN] - PPoint.ThisData.H;
                xySpan = n - (B[0] * m + B[1]);
                UU += xySpan * xySpan;
                QQ += (n - m_fMeanY[FunctionsN]) * (n - m_fMeanY[FunctionsN]);
                PPoint = PPoint.Next;
            }
            // Slot 6 is the residual standard error √(UU/(n−2)). Slots 7 and 8 scale it by the
            // square roots of the diagonal entries JFC left in m_fNormalA. With exactly two points
            // there are no degrees of freedom left, and 99.99 is stored in all three slots
            // instead.
            if (m_iRegressPointsNo - 2 > 0)
            {
                xySpan = Math.Sqrt(UU / (m_iRegressPointsNo - 2));
                m_fFunctionsParamaters[FunctionsN, 6] = xySpan;
                m_fFunctionsParamaters[FunctionsN, 7] = xySpan * Math.Sqrt(Math.Abs(m_fNormalA[1, 1]));
                m_fFunctionsParamaters[FunctionsN, 8] = xySpan * Math.Sqrt(Math.Abs(m_fNormalA[2, 2]));
            }
            else
            {
                m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
            }
            // Slot 12 is the correlation index √(1 − UU/QQ). It is forced to 1 for a near-perfect
            // fit, and to 0 when y barely varies or when the residuals exceed the spread. Example:
            // UU = 19 and QQ = 100 give √0.81 = 0.9.
            if (UU < 0.00001)
                m_fFunctionsParamaters[FunctionsN, 12] = 1;
            else if (QQ < 0.00001)
                m_fFunctionsParamaters[FunctionsN, 12] = 0;
            else
            {
                xySpan = 1 - UU / QQ;
                if (xySpan > 0)
                    m_fFunctionsParamaters[FunctionsN, 12] = Math.Sqrt(1 - UU / QQ);
                else
                    m_fFunctionsParamaters[FunctionsN, 12] = 0;
            }
            // Below 0.618 the fit is rejected. The coefficients and errors stay stored, but slot 0
            // remains 0.
            if (m_fFunctionsParamaters[FunctionsN, 12] < 0.618)
                return;
            // Slot 13 is R²·(n−2)/(1−R²). With R = 0.9 and 10 points this is 0.81·8/0.19 ≈ 34.1.
            // When R² is within 0.00001 of 1, the slot is set to 0 so the code does not divide by
            // almost zero.
            XX = m_fFunctionsParamaters[FunctionsN, 12] * m_fFunctionsParamaters[FunctionsN, 12];
            if (Math.Abs(1.0 - XX) > 0.00001)
                m_fFunctionsParamaters[FunctionsN, 13] = XX * (m_iRegressPointsNo - 2) / (1 - XX);
            else
                m_fFunctionsParamaters[FunctionsN, 13] = 0;
            // The row is marked successful only after every figure has been written.
            m_fFunctionsParamaters[FunctionsN, 0] = 100;
        }

        /// <summary>
        /// 二参数幂函数回归分析法
        /// </summary>
        /// <param name="FunctionsN"></param>
        private void RegressFunctions1(int FunctionsN)
        {
            int i, j, k;
            double m, n, k1, k2, xySpan, Xi;
            double[] B = new double[4];
            double[] X = new double[5];
            // Fits H = B2 − B0·(t + B3)^B1, where t = Days·m_fRegDays. It refines the scale B0,
            // the exponent B1, the base level B2 and the shift B3. With four unknowns, at least
            // four points are required.
            m_fFunctionsParamaters[FunctionsN, 0] = 0;
            if (m_iRegressPointsNo < 4)
                return;
            double sumX = 0, sumY = 0, sumXX = 0, sumXY = 0;
            double UU, QQ;
            TSettlementPointData PPoint = m_pPointData.Next;
            PPoint = m_pRegressStartPoint;
            // The starting guess comes from a line through (ln x, ln y): ln y = ln B0 + B1·ln x,
            // so B0 = e^intercept and B1 = slope. Both x and y must be positive for these
            // logarithms to be finite.
            while (PPoint != m_pRegressEndPoint.Next)
            {
                m = Math.Log(PPoint.ThisData.Days * m_fRegDays + RegressX0[FunctionsN]);
                n = Math.Log(RegressY0[FunctionsN] - PPoint.ThisData.H);
                sumX += m;
                sumY += n;
                sumXX += m * m;
                sumXY += m * n;
                PPoint = PPoint.Next;
            }
            xySpan = m_iRegressPointsNo * sumXX - sumX * sumX;
            if (Math.Abs(xySpan) < 0.000001)
                return;
            m = (sumXX * sumY - sumX * sumXY) / xySpan;
            n = (m_iRegressPointsNo * sumXY - sumX * sumY) / xySpan;
            B[0] = Math.Exp(m);
            B[1] = n;
            // B2 and B3 start from the row's current RegressY0 and RegressX0.
            B[2] = RegressY0[FunctionsN];
            B[3] = RegressX0[FunctionsN];
            // Runs up to 1501 Gauss–Newton passes. The normal system uses rows and columns 1–4 of
            // m_fNormalA, with column 5 as the right-hand side.
            for (i = 0; i < 1501; i++)
            {
                for (j = 0; j < 7; j++)
                    for (k = 0; k < 7; k++)
                        m_fNormalA[j, k] = 0;
                PPoint = m_pRegressStartPoint;
                while (PPoint != m_pRegressEndPoint.Next)
                {
                    m = PPoint.ThisData.Days * m_fRegDays + B[3];
                    // A base near or below zero would make the power and logarithm undefined. An
                    // exponent larger than 100 in magnitude is treated as divergence. Either case
                    // abandons the fit.
                    if (m < 0.000001)
                        return;
                    if (Math.Abs(B[1]) > 100)
                        return;
                    try
                    {
                        Xi = Math.Pow(m, B[1]);
                        k2 = Math.Log(m);
                        // X holds the partial derivatives of the model B2 − B0·m^B1 with respect
                        // to B0, B1, B2 and B3. k1 is the observed H minus the model value.
                        X[1] = -Xi;
                        X[2] = -B[0] * Xi * k2;
                        X[3] = 1;
                        X[4] = -B[0] * B[1] * Math.Pow(m, B[1] - 1);
                        k1 = PPoint.ThisData.H - (B[2] - B[0] * Xi);
                        for (j = 1; j < 5; j++)
                        {
                            m_fNormalA[j, 5] += X[j] * k1;
                            for (k = 1; k < 5; k++)
                                m_fNormalA[j, k] += X[j] * X[k];
                        }
                    }
                    catch (Exception)
                    {
                        // Any exception abandons the fit with slot 0 still 0.
                        return;
                    }
                    PPoint = PPoint.Next;
                }
                // Small, rising amounts are added to the diagonal before solving. This keeps the
                // system away from singularity and shortens steps along poorly determined
                // directions.
                m_fNormalA[1, 1] += 0.000001;
                m_fNormalA[2, 2] += 0.00001;
                m_fNormalA[3, 3] += 0.001;
                m_fNormalA[4, 4] += 0.01;
                if (JFC(m_fNormalA, 4))
                    return;
                B[0] = B[0] + m_fNormalA[1, 5];
                B[1] = B[1] + m_fNormalA[2, 5];
                B[2] = B[2] + m_fNormalA[3, 5];
                B[3] = B[3] + m_fNormalA[4, 5];
                // Each parameter has its own tolerance. The loop ends when the steps for B0, B1,
                // B2 and B3 fall below 5, 0.001, 1 and 1 respectively.
                if (Math.Abs(m_fNormalA[1, 5]) < 5 && Math.Abs(m_fNormalA[2, 5]) < 0.001 && Math.Abs(m_fNormalA[3, 5]) < 1 && Math.Abs(m_fNormalA[4, 5]) < 1)
                {
                    break;
                }
            }
            // If no pass meets the tolerances, the loop exits with i = 1501 and the fit is
            // discarded. A break on the last pass leaves i = 1500, and that fit is accepted.
            if (i > 1500)
                return;
            m_fFunctionsParamaters[FunctionsN, 1] = B[0];
            m_fFunctionsParamaters[FunctionsN, 2] = B[1];
            // The refined base level and shift are written back to RegressY0 and RegressX0. The
            // residual loop below and later calls for this index start from these values.
            RegressY0[FunctionsN] = B[2];
            RegressX0[FunctionsN] = B[3];
            CalculatMeanY(FunctionsN);
            UU = 0;
            QQ = 0;
            PPoint = m_pRegressStartPoint;
            while (PPoint != m_pRegressEndPoint.Next)
            {
                m = PPoint.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                // Residuals are measured on y = B2 − H against B0·x^B1, using the updated base and
                // shift.
                n = RegressY0[FunctionsN] - PPoint.ThisData.H;
                Xi = Math.Pow(m, B[1]);
                xySpan = n - B[0] * Xi;
                UU += xySpan * xySpan;
                QQ += (n - m_fMeanY[FunctionsN]) * (n - m_fMeanY[FunctionsN]);
                PPoint = PPoint.Next;
            }
            // Four fitted parameters leave n − 4 degrees of freedom for the standard error. Slots
            // 7 and 8 hold error figures for B0 and B1 only.
            if (m_iRegressPointsNo - 4 > 0)
            {
                xySpan = Math.Sqrt(UU / (m_iRegressPointsNo - 4));
                m_fFunctionsParamaters[FunctionsN, 6] = xySpan;
                m_fFunctionsParamaters[FunctionsN, 7] = xySpan * Math.Sqrt(Math.Abs(m_fNormalA[1, 1]));
                m_fFunctionsParamaters[FunctionsN, 8] = xySpan * Math.Sqrt(Math.Abs(m_fNormalA[2, 2]));
            }
            else
            {
                m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
            }
            if (UU < 0.00001)
                m_fFunctionsParamaters[FunctionsN, 12] = 1;
            else if (QQ < 0.00001)
                m_fFunctionsParamaters[FunctionsN, 12] = 0;
            else
            {
                xySpan = 1 - UU / QQ;
                if (xySpan > 0)
                    m_fFunctionsParamaters[FunctionsN, 12] = Math.Sqrt(1 - UU / QQ);
                else
                    m_fFunctionsParamaters[FunctionsN, 12] = 0;
            }
            if (m_fFunctionsParamaters[FunctionsN, 12] < 0.618)
                return;
            // Slot 0 is set before slot 13 here. Slot 13 uses the same R²·(n−p)/(1−R²) form with n
            // − 4.
            m_fFunctionsParamaters[FunctionsN, 0] = 100;
            UU = m_fFunctionsParamaters[FunctionsN, 12] * m_fFunctionsParamaters[FunctionsN, 12];
            if (Math.Abs(1.0 - UU) > 0.00001)
                m_fFunctionsParamaters[FunctionsN, 13] = UU * (m_iRegressPointsNo - 4) / (1 - UU);
            else
                m_fFunctionsParamaters[FunctionsN, 13] = 0;
        }

        /// <summary>
        /// 三参数幂函数回归分析法
        /// </summary>
        /// <param name="FunctionsN"></param>
        private void RegressFunctions2(int FunctionsN)
        {
            int i, j, k;
            double m, n, k1, k2, xySpan, Xi, k3;
            double[] B = new double[4];
            double[] X = new double[5];
            m_fFunctionsParamaters[FunctionsN, 0] = 0;
            if (m_iRegressPointsNo < 4)
                return;
            // Fits y = B0 / (1 + B1·x^B2), where y = RegressY0 − H and x = t + B3. The shift is
            // reset to 10 before each fit. RegressY0 is used as given and is not refined.
            RegressX0[FunctionsN] = 10;

            double sumX = 0, UU, QQ;
            double sumY = 0, sumXX = 0, sumXY = 0;
            TSettlementPointData PPoint;
            // Setup and iteration share one try block, so any exception abandons the fit with slot
            // 0 still 0.
            try
            {
                // B0 starts at eight times RegressY0, and a line is fitted through (ln x, ln(B0/y
                // − 1)). The log argument is positive only when 0 < y < B0. Example: RegressY0 =
                // 50 and H = 10 give y = 40 and B0 = 400, so the argument is ln(400/40 − 1) = ln
                // 9.
                B[0] = RegressY0[FunctionsN] * 8;
                sumX = 0;
                sumY = 0;
                sumXX = 0;
                sumXY = 0;
                PPoint = m_pRegressStartPoint;
                while (PPoint != m_pRegressEndPoint.Next)
                {
                    m = Math.Log(PPoint.ThisData.Days * m_fRegDays + RegressX0[FunctionsN]);
                    n = Math.Log(B[0] / (RegressY0[FunctionsN] - PPoint.ThisData.H) - 1);
                    sumX += m;
                    sumY += n;
                    sumXX += m * m;
                    sumXY += m * n;
                    PPoint = PPoint.Next;
                }
                xySpan = m_iRegressPointsNo * sumXX - sumX * sumX;
                if (Math.Abs(xySpan) < 0.000001)
                    return;
                m = (sumXX * sumY - sumX * sumXY) / xySpan;
                n = (m_iRegressPointsNo * sumXY - sumX * sumY) / xySpan;
                // Since ln(B0/y − 1) = ln B1 + B2·ln x, the intercept gives B1 = e^intercept and
                // the slope gives B2.
                B[1] = Math.Exp(m);
                B[2] = n;
                B[3] = RegressX0[FunctionsN];
                for (i = 0; i < 1501; i++)
                {
                    for (j = 0; j < 7; j++)
                        for (k = 0; k < 7; k++)
                            m_fNormalA[j, k] = 0;
                    PPoint = m_pRegressStartPoint;
                    while (PPoint != m_pRegressEndPoint.Next)
                    {
                        m = PPoint.ThisData.Days * m_fRegDays + B[3];
                        n = RegressY0[FunctionsN] - PPoint.ThisData.H;
                        if (m < 0.000001)
                            return;
                        // An exponent larger than 100 in magnitude is treated as divergence and
                        // ends the fit.
                        if (Math.Abs(B[2]) > 100)
                            return;
                        Xi = Math.Pow(m, B[2]);
                        k2 = Math.Log(m);
                        // k3 is the denominator 1 + B1·x^B2. X holds the derivatives of B0/k3 with
                        // respect to B0, B1, B2 and the shift B3, and k1 is y minus the model
                        // value.
                        k3 = 1.0 + B[1] * Xi;
                        X[1] = 1.0 / k3;
                        X[2] = -B[0] * Xi / (k3 * k3);
                        X[3] = -B[0] * B[1] * Xi * k2 / (k3 * k3);
                        X[4] = -B[0] * B[1] * B[2] * Math.Pow(m, B[2] - 1) / (k3 * k3);
                        k1 = n - B[0] / (1.0 + B[1] * Xi);
                        for (j = 1; j < 5; j++)
                        {
                            m_fNormalA[j, 5] += X[j] * k1;
                            for (k = 1; k < 5; k++)
                                m_fNormalA[j, k] += X[j] * X[k];
                        }
                        PPoint = PPoint.Next;
                    }
                    // The damping added to the diagonal is larger here than in the two-parameter
                    // power fit.
                    m_fNormalA[1, 1] += 0.0001;
                    m_fNormalA[2, 2] += 0.001;
                    m_fNormalA[3, 3] += 0.001;
                    m_fNormalA[4, 4] += 0.01;
                    if (JFC(m_fNormalA, 4))
                        return;
                    B[0] = B[0] + m_fNormalA[1, 5];
                    B[1] = B[1] + m_fNormalA[2, 5];
                    B[2] = B[2] + m_fNormalA[3, 5];
                    B[3] = B[3] + m_fNormalA[4, 5];
                    // The loop stops when the steps fall below 2 for B0, 0.01 for B1 and B2, and 1
                    // for the shift.
                    if (Math.Abs(m_fNormalA[1, 5]) < 2 && Math.Abs(m_fNormalA[2, 5]) < 0.01 && Math.Abs(m_fNormalA[3, 5]) < 0.01 && Math.Abs(m_fNormalA[4, 5]) < 1)
                    {
                        break;
                    }
                }
            }
            catch (Exception)
            {
                return;
            }
            // Using all 1501 passes without converging leaves i = 1501 and discards the fit.
            if (i > 1500)
                return;
            // The three coefficients go to slots 1–3 and the shift goes back to RegressX0. Slots
            // 7, 8 and 9 then give error figures for B0, B1 and B2.
            m_fFunctionsParamaters[FunctionsN, 1] = B[0];
            m_fFunctionsParamaters[FunctionsN, 2] = B[1];
            m_fFunctionsParamaters[FunctionsN, 3] = B[2];
            RegressX0[FunctionsN] = B[3];
            CalculatMeanY(FunctionsN);
            UU = 0;
            QQ = 0;
            PPoint = m_pRegressStartPoint;
            while (PPoint != m_pRegressEndPoint.Next)
            {
                m = PPoint.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                n = RegressY0[FunctionsN] - PPoint.ThisData.H;
                Xi = Math.Pow(m, B[2]);
                // The residual is measured on y, against B0/(1 + B1·x^B2) with the refined
                // coefficients.
                xySpan = n - B[0] / (1 + B[1] * Xi);
                UU += xySpan * xySpan;
                QQ += (n - m_fMeanY[FunctionsN]) * (n - m_fMeanY[FunctionsN]);
                PPoint = PPoint.Next;
            }
            if (m_iRegressPointsNo - 4 > 0)
            {
                xySpan = Math.Sqrt(UU / (m_iRegressPointsNo - 4));
                m_fFunctionsParamaters[FunctionsN, 6] = xySpan;
                m_fFunctionsParamaters[FunctionsN, 7] = xySpan * Math.Sqrt(Math.Abs(m_fNormalA[1, 1]));
                m_fFunctionsParamaters[FunctionsN, 8] = xySpan * Math.Sqrt(Math.Abs(m_fNormalA[2, 2]));
                m_fFunctionsParamaters[FunctionsN, 9] = xySpan * Math.Sqrt(Math.Abs(m_fNormalA[3, 3]));
            }
            else
            {
                m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 9] = 99.99;
            }

            if (UU < 0.00001)
                m_fFunctionsParamaters[FunctionsN, 12] = 1;
            else if (QQ < 0.00001)
                m_fFunctionsParamaters[FunctionsN, 12] = 0;
            else
            {
                xySpan = 1 - UU / QQ;
                if (xySpan > 0)
                    m_fFunctionsParamaters[FunctionsN, 12] = Math.Sqrt(1 - UU / QQ);
                else
                    m_fFunctionsParamaters[FunctionsN, 12] = 0;
            }
            if (m_fFunctionsParamaters[FunctionsN, 12] < 0.618)
                return;
            m_fFunctionsParamaters[FunctionsN, 0] = 100;
            UU = m_fFunctionsParamaters[FunctionsN, 12] * m_fFunctionsParamaters[FunctionsN, 12];
            if (Math.Abs(1.0 - UU) > 0.00001)
                m_fFunctionsParamaters[FunctionsN, 13] = UU * (m_iRegressPointsNo - 4) / (1 - UU);
            else
                m_fFunctionsParamaters[FunctionsN, 13] = 0;
        }

        /// <summary>
        /// 正指数函数回归分析法
        /// </summary>
        /// <param name="FunctionsN"></param>
        private void RegressFunctions3(int FunctionsN)
        {
            int i, j, k;
            double m, n, k1, xySpan, Xi;
            double[] B = new double[4];
            double[] X = new double[5];
            m_fFunctionsParamaters[FunctionsN, 0] = 0;
            if (m_iRegressPointsNo < 3)
                return;
            // Fits H = B2 − B0·e^(B1·x) with the shift fixed at 0, so x = Days·m_fRegDays.
            // RegressX0 is zeroed for this row as well. With three unknowns, three points are
            // required.
            RegressX0[FunctionsN] = 0;
            double sumX = 0, sumXX = 0, UU, QQ, sumXY = 0, sumY = 0;
            TSettlementPointData PPoint = m_pRegressStartPoint;
            while (PPoint != m_pRegressEndPoint.Next)
            {
                m = PPoint.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                // The starting guess comes from a line in x against ln y: ln y = ln B0 + B1·x.
                n = Math.Log(RegressY0[FunctionsN] - PPoint.ThisData.H);
                sumX += m;
                sumY += n;
                sumXX += m * m;
                sumXY += m * n;
                PPoint = PPoint.Next;
            }
            xySpan = m_iRegressPointsNo * sumXX - sumX * sumX;
            if (Math.Abs(xySpan) < 0.000001)
                return;
            m = (sumXX * sumY - sumX * sumXY) / xySpan;
            n = (m_iRegressPointsNo * sumXY - sumX * sumY) / xySpan;
            B[0] = Math.Exp(m);
            B[1] = n;
            B[2] = RegressY0[FunctionsN];
            // Runs up to 601 passes with a 3×3 system in m_fNormalA and the right-hand side in
            // column 4.
            for (i = 0; i < 601; i++)
            {
                for (j = 0; j < 7; j++)
                    for (k = 0; k < 7; k++)
                        m_fNormalA[j, k] = 0;
                PPoint = m_pRegressStartPoint;
                while (PPoint != m_pRegressEndPoint.Next)
                {
                    m = PPoint.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                    // When x·B1 exceeds 713 in magnitude, the fit is abandoned before Math.Exp is
                    // called.
                    if (Math.Abs(m * B[1]) > 713)
                        return;
                    try
                    {
                        Xi = Math.Exp(m * B[1]);
                        // These are the derivatives of B2 − B0·e^(B1·x) with respect to B0, B1 and
                        // B2. There is no shift term because x is fixed.
                        X[1] = -Xi;
                        X[2] = -B[0] * Xi * m;
                        X[3] = 1;
                        k1 = PPoint.ThisData.H - (B[2] - B[0] * Xi);
                        for (j = 1; j < 4; j++)
                        {
                            m_fNormalA[j, 4] += X[j] * k1;
                            for (k = 1; k < 4; k++)
                                m_fNormalA[j, k] += X[j] * X[k];
                        }
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    PPoint = PPoint.Next;
                }
                m_fNormalA[1, 1] += 0.000001;
                m_fNormalA[2, 2] += 0.0001;
                m_fNormalA[3, 3] += 0.01;
                if (JFC(m_fNormalA, 3))
                    return;
                B[0] = B[0] + m_fNormalA[1, 4];
                B[1] = B[1] + m_fNormalA[2, 4];
                B[2] = B[2] + m_fNormalA[3, 4];
                // All three steps must fall below 0.0001 before the loop stops.
                if (Math.Abs(m_fNormalA[1, 4]) < 0.0001 && Math.Abs(m_fNormalA[2, 4]) < 0.0001 && Math.Abs(m_fNormalA[3, 4]) < 0.0001)
                {
                    break;
                }
            }
            // Using all 601 passes without converging leaves i = 601 and discards the fit.
            if (i > 600)
                return;
            m_fFunctionsParamaters[FunctionsN, 1] = B[0];
            m_fFunctionsParamaters[FunctionsN, 2] = B[1];
            // Only the base level is written back; RegressX0 stays at 0.
            RegressY0[FunctionsN] = B[2];
            CalculatMeanY(FunctionsN);
            UU = 0;
            QQ = 0;
            PPoint = m_pRegressStartPoint;
            while (PPoint != m_pRegressEndPoint.Next)
            {
                m = PPoint.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                n = RegressY0[FunctionsN] - PPoint.ThisData.H;
                Xi = Math.Exp(m * B[1]);
                xySpan = n - B[0] * Xi;
                UU += xySpan * xySpan;
                QQ += (n - m_fMeanY[FunctionsN]) * (n - m_fMeanY[FunctionsN]);
                PPoint = PPoint.Next;
            }
            // Three fitted parameters leave n − 3 degrees of freedom.
            if (m_iRegressPointsNo - 3 > 0)
            {
                xySpan = Math.Sqrt(UU / (m_iRegressPointsNo - 3));
                m_fFunctionsParamaters[FunctionsN, 6] = xySpan;
                m_fFunctionsParamaters[FunctionsN, 7] = xySpan * Math.Sqrt(Math.Abs(m_fNormalA[1, 1]));
                m_fFunctionsParamaters[FunctionsN, 8] = xySpan * Math.Sqrt(Math.Abs(m_fNormalA[2, 2]));
            }
            else
            {
                m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
            }
            if (UU < 0.00001)
                m_fFunctionsParamaters[FunctionsN, 12] = 1;
            else if (QQ < 0.00001)
                m_fFunctionsParamaters[FunctionsN, 12] = 0;
            else
            {
                xySpan = 1 - UU / QQ;
                if (xySpan > 0)
                    m_fFunctionsParamaters[FunctionsN, 12] = Math.Sqrt(1 - UU / QQ);
                else
                    m_fFunctionsParamaters[FunctionsN, 12] = 0;
            }
            if (m_fFunctionsParamaters[FunctionsN, 12] < 0.618)
                return;
            m_fFunctionsParamaters[FunctionsN, 0] = 100;
            UU = m_fFunctionsParamaters[FunctionsN, 12] * m_fFunctionsParamaters[FunctionsN, 12];
            // Slot 13 uses n − 3 here, matching the three fitted parameters.
            if (Math.Abs(1.0 - UU) > 0.00001)
                m_fFunctionsParamaters[FunctionsN, 13] = UU * (m_iRegressPointsNo - 3) / (1 - UU);
            else
                m_fFunctionsParamaters[FunctionsN, 13] = 0;
        }

        /// <summary>
        /// 负指数函数回归分析法
        /// </summary>
        /// <param name="FunctionsN"></param>
        private void RegressFunctions4(int FunctionsN)
        {
            int i, j, k;
            double m, n, k1, xySpan, Xi;
            double[] B = new double[4];
            double[] X = new double[5];
            m_fFunctionsParamaters[FunctionsN, 0] = 0;
            // Fits H = B2 − B0·e^(B1/x), where x = t + B3, and refines all four unknowns, so four
            // points are required.
            if (m_iRegressPointsNo < 4)
                return;
            double sumX = 0, sumY = 0, sumXX = 0, sumXY = 0, UU, QQ;
            TSettlementPointData PPoint = m_pRegressStartPoint;
            while (PPoint != m_pRegressEndPoint.Next)
            {
                // The starting guess comes from a line in 1/x against ln y: ln y = ln B0 + B1/x.
                // This requires x to be non-zero.
                m = 1 / (PPoint.ThisData.Days * m_fRegDays + RegressX0[FunctionsN]);
                n = Math.Log(RegressY0[FunctionsN] - PPoint.ThisData.H);
                sumX += m;
                sumY += n;
                sumXX += m * m;
                sumXY += m * n;
                PPoint = PPoint.Next;
            }
            xySpan = m_iRegressPointsNo * sumXX - sumX * sumX;
            if (Math.Abs(xySpan) < 0.000001)
                return;
            m = (sumXX * sumY - sumX * sumXY) / xySpan;
            n = (m_iRegressPointsNo * sumXY - sumX * sumY) / xySpan;
            B[0] = Math.Exp(m);
            B[1] = n;
            B[2] = RegressY0[FunctionsN];
            B[3] = RegressX0[FunctionsN];
            for (i = 0; i < 1501; i++)
            {
                for (j = 0; j < 7; j++)
                    for (k = 0; k < 7; k++)
                        m_fNormalA[j, k] = 0;
                PPoint = m_pRegressStartPoint;
                while (PPoint != m_pRegressEndPoint.Next)
                {
                    m = PPoint.ThisData.Days * m_fRegDays + B[3];
                    // An x near zero would make B1/x and its derivatives blow up. The exponent is
                    // limited to 713 in magnitude, as in the positive exponential fit.
                    if (Math.Abs(m) < 0.00001)
                        return;
                    if (Math.Abs(B[1] / m) > 713)
                        return;
                    try
                    {
                        Xi = Math.Exp(B[1] / m);
                        X[1] = -Xi;
                        X[2] = -B[0] * Xi / m;
                        X[3] = 1;
                        // The shift derivative B0·B1·e^(B1/x)/x² comes from differentiating
                        // −B0·e^(B1/x) with respect to x.
                        X[4] = B[0] * B[1] * Xi / (m * m);
                        k1 = PPoint.ThisData.H - (B[2] - B[0] * Xi);
                        for (j = 1; j < 5; j++)
                        {
                            m_fNormalA[j, 5] += X[j] * k1;

                            for (k = 1; k < 5; k++)
                                m_fNormalA[j, k] += X[j] * X[k];
                        }
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    PPoint = PPoint.Next;
                }
                // The damping on the shift's diagonal, 0.1, is the largest used by any of these
                // fitters.
                m_fNormalA[1, 1] += 0.000001;
                m_fNormalA[2, 2] += 0.0001;
                m_fNormalA[3, 3] += 0.01;
                m_fNormalA[4, 4] += 0.1;
                if (JFC(m_fNormalA, 4))
                    return;
                B[0] = B[0] + m_fNormalA[1, 5];
                B[1] = B[1] + m_fNormalA[2, 5];
                B[2] = B[2] + m_fNormalA[3, 5];
                B[3] = B[3] + m_fNormalA[4, 5];
                // The fit stops once each step is smaller than its tolerance.
                if (Math.Abs(m_fNormalA[1, 5]) < 0.001 && Math.Abs(m_fNormalA[2, 5]) < 0.001 && Math.Abs(m_fNormalA[3, 5]) < 0.01 && Math.Abs(m_fNormalA[4, 5]) < 0.1)
                {
                    break;
                }
            }
            // Using all 1501 passes without converging leaves i = 1501 and discards the fit.
            if (i > 1500)
                return;
            m_fFunctionsParamaters[FunctionsN, 1] = B[0];
            m_fFunctionsParamaters[FunctionsN, 2] = B[1];
            // The refined base level and shift are written back, so the residual loop uses them.
            RegressY0[FunctionsN] = B[2];
            RegressX0[FunctionsN] = B[3];
            CalculatMeanY(FunctionsN);
            UU = 0;
            QQ = 0;
            PPoint = m_pRegressStartPoint;
            while (PPoint != m_pRegressEndPoint.Next)
            {
                m = PPoint.ThisData.Days * m_fRegDays + RegressX0[FunctionsN];
                n = RegressY0[FunctionsN] - PPoint.ThisData.H;
                Xi = Math.Exp(B[1] / m);
                xySpan = n - B[0] * Xi;
                UU += xySpan * xySpan;
                QQ += (n - m_fMeanY[FunctionsN]) * (n - m_fMeanY[FunctionsN]);
                PPoint = PPoint.Next;
            }
            // Four fitted parameters leave n − 4 degrees of freedom. Slots 7 and 8 hold error
            // figures for B0 and B1 only.
            if (m_iRegressPointsNo - 4 > 0)
            {
                xySpan = Math.Sqrt(UU / (m_iRegressPointsNo - 4));
                m_fFunctionsParamaters[FunctionsN, 6] = xySpan;
                m_fFunctionsParamaters[FunctionsN, 7] = xySpan * Math.Sqrt(Math.Abs(m_fNormalA[1, 1]));
                m_fFunctionsParamaters[FunctionsN, 8] = xySpan * Math.Sqrt(Math.Abs(m_fNormalA[2, 2]));
            }
            else
            {
                m_fFunctionsParamaters[FunctionsN, 6] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 7] = 99.99;
                m_fFunctionsParamaters[FunctionsN, 8] = 99.99;
            }

            if (UU < 0.00001)
                m_fFunctionsParamaters[FunctionsN, 12] = 1;
            else if (QQ < 0.00001)
                m_fFunctionsParamaters[FunctionsN, 12] = 0;
            else
            {
                xySpan = 1 - UU / QQ;
                if (xySpan > 0)
                    m_fFunctionsParamaters[FunctionsN, 12] = Math.Sqrt(1 - UU / QQ);
                else
                    m_fFunctionsParamaters[FunctionsN, 12] = 0;
            }
            // Below 0.618 the coefficients stay stored but slot 0 remains 0.
            if (m_fFunctionsParamaters[FunctionsN, 12] < 0.618)
                return;
            m_fFunctionsParamaters[FunctionsN, 0] = 100;
            UU = m_fFunctionsParamaters[FunctionsN, 12] * m_fFunctionsParamaters[FunctionsN, 12];
            if (Math.Abs(1.0 - UU) > 0.00001)
                m_fFunctionsParamaters[FunctionsN, 13] = UU * (m_iRegressPointsNo - 4) / (1 - UU);
            else
                m_fFunctionsParamaters[FunctionsN, 13] = 0;
        }
        #endregion
    }
}
