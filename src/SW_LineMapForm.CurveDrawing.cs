/*
 * Evaluates fitted regression models (indices 0 to 14) against day values, and draws their slope
 * ("speed") curves either to a canvas through m_pFun or as DXF polylines through m_DXFR14Form. It
 * also builds the map title. Every model is read from one row of m_fFunctionsParamaters, and its
 * input is shifted by RegressX0 and its output by RegressY0. Index 19 stands for a combined curve:
 * a weighted mean of all models listed in m_iRegressDrawingList. Drawing relies on shared state:
 * the pen in m_pFun, the pixel layout in m_MapParameters, and the DXF point list built in
 * m_Dxf/m_DxfN, which each DXF path resets before appending points.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Settlement10x
{
    public partial class SW_LineMapForm : Form
    {
        /// <summary>
        /// Finds the regression x at which model FunctionsN's slope reaches Speed, and returns it
        /// relative to RegressX0. Closed-form models solve f'(x) = -Speed directly. Models 2, 4, 6,
        /// 7, 11 and 13 search instead: they walk x upward in steps of 1 from RegressX0. Each
        /// failed guard ends in hO.
        /// </summary>
        private double GetFunctionsSpeedDate(double Speed, int FunctionsN)
        {
            double num2;
            double num4;
            double num5;
            double num6;
            // hO is added to every result, so the return is x - RegressX0. Any path that leaves
            // num3 at 0 therefore returns -RegressX0, the same value as an early return of hO.
            double hO = -RegressX0[FunctionsN];
            // A speed this small is treated as zero, and no solve is attempted.
            if (Speed < 1E-06)
            {
                return hO;
            }
            double num3 = 0;
            switch (FunctionsN)
            {
                // The linear model has a constant slope, so there is no x to solve for.
                case 0:
                    num3 = 0;
                    break;

                // Power model a*x^b has slope a*b*x^(b-1). Example: a = -10, b = 0.5, Speed = 1
                // gives ln(-1/-5) = ln 0.2 = -1.609, divided by -0.5 = 3.219, exp = 25. Check: -5
                // * 25^-0.5 = -1.
                case 1:
                    // The log argument -Speed/(a*b) is positive only when a*b is negative.
                    // Otherwise num3 stays 0.
                    if ((m_fFunctionsParamaters[1, 1] * m_fFunctionsParamaters[1, 2]) >= 0)
                    {
                        num3 = 0;
                        break;
                    }
                    num4 = Math.Log(-Speed / (m_fFunctionsParamaters[1, 1] * m_fFunctionsParamaters[1, 2]));
                    // With b at 1 the slope is constant and the exponent would divide by zero.
                    if (Math.Abs((double)(m_fFunctionsParamaters[1, 2] - 1)) <= 1E-06)
                    {
                        num3 = 0;
                        break;
                    }
                    num3 = num4 / (m_fFunctionsParamaters[1, 2] - 1);
                    num3 = Math.Exp(num3);
                    break;

                // Searches for the slope magnitude a*b*c*x^(c-1)/(1+b*x^c)^2, starting at x =
                // RegressX0.
                case 2:
                    num2 = RegressX0[FunctionsN];
                    num4 = Speed + 1;
                    // The 200000 start value lets the first "not decreasing" test pass for any
                    // ordinary slope.
                    num5 = 200000;
                    // num4 starts at Speed + 1, so the body always runs at least once. The loop
                    // stops once the slope just computed is at or below Speed.
                    while (Math.Abs(num4) > Speed)
                    {
                        num4 = 1 + (m_fFunctionsParamaters[2, 2] * Math.Pow(num2, m_fFunctionsParamaters[2, 3]));
                        num4 *= num4;
                        // A squared denominator this close to zero would blow up the slope, so the
                        // search gives up.
                        if (num4 <= 1E-06)
                        {
                            num3 = 0;
                            return hO;
                        }
                        num4 = (((m_fFunctionsParamaters[2, 1] * m_fFunctionsParamaters[2, 2]) * m_fFunctionsParamaters[2, 3]) * Math.Pow(num2, m_fFunctionsParamaters[2, 3] - 1)) / num4;
                        // If the slope magnitude is not falling by more than 1e-7 per step, it
                        // will not reach Speed. The search returns hO instead of looping forever.
                        if ((Math.Abs(num4) + 1E-07) > Math.Abs(num5))
                        {
                            num3 = 0;
                            return hO;
                        }
                        num5 = num4;
                        // num2 is advanced after the slope is evaluated, so the found x lies one
                        // step past the first x whose slope met Speed.
                        num2 += 1;
                    }
                    // Trace: RegressX0 = 3, slopes 0.5 at x = 3 and 0.2 at x = 4, Speed = 0.3.
                    // Both checks pass, num2 ends at 5, and the method returns 5 - 3 = 2.
                    num3 = num2;
                    break;

                // Exponential a*e^(b*x) has slope a*b*e^(b*x). Setting it to -Speed gives x =
                // ln(-Speed/(a*b))/b.
                case 3:
                    num4 = m_fFunctionsParamaters[3, 1] * m_fFunctionsParamaters[3, 2];
                    // A zero a*b would divide by zero in the log argument.
                    if (Math.Abs(num4) <= 1E-06)
                    {
                        num3 = 0;
                        break;
                    }
                    // The log argument must be positive, which requires a*b to be negative.
                    if ((-Speed / num4) <= 1E-06)
                    {
                        num3 = 0;
                        break;
                    }
                    num5 = Math.Log(-Speed / num4);
                    if (Math.Abs(m_fFunctionsParamaters[3, 2]) <= 1E-06)
                    {
                        num3 = 0;
                        break;
                    }
                    num3 = num5 / m_fFunctionsParamaters[3, 2];
                    break;

                // Searches for the slope magnitude a*b*e^(b/x)/x^2 in unit steps.
                case 4:
                    num2 = RegressX0[FunctionsN];
                    num4 = Speed + 1;
                    num5 = 200000;
                    while (Math.Abs(num4) > Speed)
                    {
                        // Values of x near zero are stepped over without evaluating the slope and
                        // without updating num5.
                        if (Math.Abs(num2) > 1E-06)
                        {
                            num4 = ((m_fFunctionsParamaters[4, 1] * m_fFunctionsParamaters[4, 2]) * Math.Exp((double)(m_fFunctionsParamaters[4, 2] / num2))) / (num2 * num2);
                            if ((Math.Abs(num4) + 1E-07) > Math.Abs(num5))
                            {
                                num3 = 0;
                                return hO;
                            }
                            num5 = num4;
                        }
                        num2 += 1;
                    }
                    num3 = num2;
                    break;

                // Logistic a/(1+b*e^(c*x)). With u = e^(c*x), setting the slope to -Speed becomes
                // Speed*b^2*u^2 + (2*Speed*b - a*b*c)*u + Speed = 0, a quadratic in u solved in
                // closed form.
                case 5:
                    // c or b at zero leaves no e^(c*x) term to solve for.
                    if (Math.Abs((double)m_fFunctionsParamaters[5, 3]) < 1E-06)
                    {
                        return hO;
                    }
                    if (Math.Abs((double)m_fFunctionsParamaters[5, 2]) < 1E-06)
                    {
                        return hO;
                    }
                    // num2 holds a*b*c and num3 holds b^2. num4 is the negated linear coefficient,
                    // and num5 is the discriminant.
                    num2 = (m_fFunctionsParamaters[5, 1] * m_fFunctionsParamaters[5, 2]) * m_fFunctionsParamaters[5, 3];
                    num3 = m_fFunctionsParamaters[5, 2] * m_fFunctionsParamaters[5, 2];
                    num4 = num2 - ((2 * Speed) * m_fFunctionsParamaters[5, 2]);
                    num5 = (num4 * num4) - (((4 * Speed) * num3) * Speed);
                    // A negative or near-zero discriminant means no real u.
                    if (num5 < 1E-06)
                    {
                        return hO;
                    }
                    num5 = Math.Sqrt(num5);
                    num2 = (num4 - num5) / (((2 * num3) * Speed));
                    num3 = (num4 + num5) / (((2 * num3) * Speed));
                    // The larger root is kept.
                    if (num3 > num2)
                    {
                        num2 = num3;
                    }
                    // u = e^(c*x) must be positive, so the log can only be taken of a positive
                    // root.
                    if (num2 < 1E-06)
                    {
                        return hO;
                    }
                    // Undoes u = e^(c*x): x = ln(u)/c.
                    num3 = Math.Log(num2) / m_fFunctionsParamaters[5, 3];
                    break;

                // Searches for the slope of 1/(a + b*e^-x), b*e^-x/(a + b*e^-x)^2, in unit steps.
                case 6:
                    num2 = RegressX0[FunctionsN];
                    num4 = Speed + 1;
                    num5 = 200000;
                    while (Math.Abs(num4) > Speed)
                    {
                        // Once |x| exceeds 713, the search returns hO.
                        if (Math.Abs(num2) <= 713)
                        {
                            num4 = m_fFunctionsParamaters[6, 1] + (m_fFunctionsParamaters[6, 2] * Math.Exp((double)-num2));
                            num4 *= num4;
                            // A squared denominator at or below 1e-5 ends the search with hO.
                            if (num4 <= 1E-05)
                            {
                                return hO;
                            }
                            num4 = (m_fFunctionsParamaters[6, 2] * -Math.Exp((double)-num2)) / num4;
                            if ((Math.Abs(num4) + 1E-07) > Math.Abs(num5))
                            {
                                num3 = 0;
                                return hO;
                            }
                            num5 = num4;
                            num2 += 1;
                            continue;
                        }
                        return hO;
                    }
                    num3 = num2;
                    break;

                // Uses the same unit-step search and stop rules as case 2, applied to the slope of
                // a + c/ln(x).
                case 7:
                    num2 = RegressX0[FunctionsN];
                    num4 = Speed + 1;
                    num5 = 200000;
                    while (Math.Abs(num4) > Speed)
                    {
                        // ln(x) must be defined and nonzero. Non-positive x and x = 1 are stepped
                        // past, and the slope c/(x*ln(x)^2) is evaluated at every other x.
                        if (num2 > 1E-06 && Math.Abs(num2 - 1) > 1E-06)
                        {
                            double d = Math.Log(num2);
                            num4 = m_fFunctionsParamaters[7, 2] / ((num2 * d) * d);
                            if ((Math.Abs(num4) + 1E-07) > Math.Abs(num5))
                            {
                                num3 = 0;
                                return hO;
                            }
                            num5 = num4;
                        }
                        num2 += 1;
                    }
                    num3 = num2;
                    break;

                // For a + b*ln(x) the slope is b/x. Setting it to -Speed gives x = -b/Speed.
                // Example: b = -20, Speed = 2 gives x = 10.
                case 8:
                    num3 = -m_fFunctionsParamaters[8, 2] / Speed;
                    break;

                // x/(b + a*x) has slope b/(b+a*x)^2. Setting it to -Speed gives x =
                // (sqrt(-b/Speed) - b)/a, so a must be nonzero.
                case 9:
                    if (System.Math.Abs(m_fFunctionsParamaters[9, 1]) < 1e-06)
                    {
                        return hO;
                    }
                    num4 = -(m_fFunctionsParamaters[9, 2]) / Speed;
                    // A non-positive -b/Speed has no usable square root, and num3 falls back to 0.
                    if (num4 < 1e-06)
                    {
                        num3 = 0;
                    }
                    else
                    {
                        num3 = (System.Math.Sqrt(num4) - m_fFunctionsParamaters[9, 2]) / m_fFunctionsParamaters[9, 1];
                    }
                    break;
                // a*x/(b + x) has slope a*b/(b+x)^2. Setting it to -Speed gives x =
                // sqrt(-a*b/Speed) - b.
                case 10:
                    num4 = (-m_fFunctionsParamaters[10, 1] * m_fFunctionsParamaters[10, 2]) / Speed;
                    if (num4 < 1e-06)
                    {
                        num3 = 0;
                    }
                    else
                    {
                        num3 = System.Math.Sqrt(num4) - m_fFunctionsParamaters[10, 2];
                    }
                    break;
                // Searches for the slope of a*x*e^(b*x), a*e^(b*x)*(1 + b*x), in unit steps.
                case 11:
                    num2 = RegressX0[FunctionsN];
                    num4 = Speed + 1;
                    num5 = 200000;
                    while (System.Math.Abs(num4) > Speed)
                    {
                        // An exponent above 713 in magnitude ends the search with hO before Exp is
                        // called.
                        if ((System.Math.Abs((double)m_fFunctionsParamaters[11, 2] * num2)) > 713)
                        {
                            return hO;
                        }
                        num4 = m_fFunctionsParamaters[11, 1] * System.Math.Exp(m_fFunctionsParamaters[11, 2] * num2);
                        num4 = -num4 * (1 + num2 * m_fFunctionsParamaters[11, 2]);
                        if ((System.Math.Abs(num4) + 1e-07) > System.Math.Abs(num5))
                        {
                            num3 = 0;
                            return hO;
                        }
                        num5 = num4;
                        num2++;
                    }
                    num3 = num2;
                    break;
                // a*(1 - e^(b*x)) has slope -a*b*e^(b*x). Setting it to -Speed gives x =
                // ln(Speed/(a*b))/b.
                case 12:
                    if (System.Math.Abs(m_fFunctionsParamaters[12, 2]) < 1e-07)
                    {
                        return hO;
                    }
                    num4 = Speed / (m_fFunctionsParamaters[12, 1] * m_fFunctionsParamaters[12, 2]);
                    // The log argument must be above 1e-5. Otherwise num3 stays 0.
                    if (num4 <= 1e-05)
                    {
                        num3 = 0;
                        break;
                    }
                    num3 = System.Math.Log(num4) / m_fFunctionsParamaters[12, 2];
                    break;
                // Searches the polynomial's derivative in unit steps. The coefficients are
                // m_fPoly[0..m_iPolyEcof].
                case 13:
                    num2 = RegressX0[FunctionsN];
                    num4 = Speed + 1;
                    num5 = 200000;
                    while (System.Math.Abs(num4) > Speed)
                    {
                        num4 = 0;
                        // Term i contributes i*m_fPoly[i]*x^(i-1). The constant term m_fPoly[0]
                        // drops out.
                        for (int i = 1; i < (m_iPolyEcof + 1); i++)
                        {
                            num6 = System.Math.Pow(num2, i - 1);
                            num4 += (i * m_fPoly[i]) * num6;
                        }
                        num4 = -num4;
                        if ((System.Math.Abs(num4) + 1e-07) > System.Math.Abs(num5))
                        {
                            num3 = 0;
                            return hO;
                        }
                        num5 = num4;
                        num2++;
                    }
                    num3 = num2;
                    break;
                // The Fourier model gets no solve and returns hO.
                case 14:
                    num3 = 0;
                    break;
            }
            return (num3 + hO);
        }

        /// <summary>
        /// Builds m_cMapName from four parts: the project name, "building-layer" text, point
        /// name(s), and a title that depends on m_iMapType. m_iMapNameType (0 to 5) picks how many
        /// parts appear and whether they are bracketed. A map type or name type outside these cases
        /// leaves m_cMapName unchanged.
        /// </summary>
        private void GetSettlementMapName()
        {
            long index;
            long num3;
            string str2 = " ";
            // Combo box indices are zero-based. Adding 1 turns them into the period numbers shown
            // in the title.
            index = comboBox3.SelectedIndex + 1;
            num3 = comboBox4.SelectedIndex + 1;
            // The m_bDegsinMap flag picks which of two title suffix strings is used.
            string str3 = (m_MapParameters.LineMapCfg.ThisCfg.m_bDegsinMap) ? "监测线" : "线";
            // Both names are stored as bytes and converted through m_pFun before being joined with
            // "-".
            string textString = m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuilding.ThisData.BuildingName) + "-" + m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuildingLayer.ThisData.BuildingName);
            // str2 keeps its single-space start value when m_iMapType is not 0, 1 or 2.
            switch (m_iMapType)
            {
                case 0:
                    str2 = "水位变化过程" + str3 + "(" + index.ToString() + "-" + num3.ToString() + "期)";
                    break;

                case 1:
                    str2 = "水位差变化过程" + str3 + "(" + index.ToString() + "-" + num3.ToString() + "期)";
                    break;

                case 2:
                    str2 = "平均水位变化过程" + str3 + "(" + index.ToString() + "-" + num3.ToString() + "期)";
                    break;
            }
            // Single-point map. Example: name type 1 with periods 1 to 5 and the m_bDegsinMap
            // suffix gives "[Project]-[Building-Layer]-[Point]-水位变化过程监测线(1-5期)".
            if (m_iMapType == 0)
            {
                switch (m_MapParameters.LineMapCfg.ThisCfg.m_iMapNameType)
                {
                    case 0:
                        m_cMapName = m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "-" + textString + "-" + m_cPointName + "-" + str2;
                        break;

                    case 1:
                        m_cMapName = string.Concat(new object[] {"[", m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName), "]-[", textString, "]-[", m_cPointName, "]-", str2 });
                        break;

                    case 2:
                        m_cMapName = string.Concat(new object[] { textString, "-", m_cPointName, "-", str2 });
                        break;

                    case 3:
                        m_cMapName = string.Concat(new object[] { "[", textString, "]-[", m_cPointName, "]-", str2 });
                        break;

                    case 4:
                        m_cMapName = m_cPointName + "-" + str2;
                        break;

                    case 5:
                        m_cMapName = "[" + m_cPointName + "]-" + str2;
                        break;
                }
            }
            // Two-point map: both error-point names appear, as a pair in parentheses or, for type
            // 5, each in its own brackets.
            if (m_iMapType == 1)
            {
                switch (m_MapParameters.LineMapCfg.ThisCfg.m_iMapNameType)
                {
                    case 0:
                        m_cMapName = m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "-" + textString + "-(" + m_cErrorPointName1 + "-" + m_cErrorPointName2 + ")-" + str2;
                        break;

                    case 1:
                        m_cMapName = string.Concat(new object[] { "[", m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName), "]-[", textString, "]-(", m_cErrorPointName1, "-", m_cErrorPointName2, ")-", str2 });
                        break;

                    case 2:
                        m_cMapName = string.Concat(new object[] { textString, "-(", m_cErrorPointName1, "-", m_cErrorPointName2, ")-", str2 });
                        break;

                    case 3:
                        m_cMapName = string.Concat(new object[] { "[", textString, "]-(", m_cErrorPointName1, "-", m_cErrorPointName2, ")-", str2 });
                        break;

                    case 4:
                        m_cMapName = m_cErrorPointName1 + "-" + m_cErrorPointName2 + "-" + str2;
                        break;

                    case 5:
                        m_cMapName = string.Concat(new object[] { "[", m_cErrorPointName1, "]-[", m_cErrorPointName2, "]-", str2 });
                        break;
                }
            }
            // This map type carries no point name. Name types 4 and 5 therefore produce the same
            // text as types 2 and 3.
            if (m_iMapType == 2)
            {
                switch (m_MapParameters.LineMapCfg.ThisCfg.m_iMapNameType)
                {
                    case 0:
                        m_cMapName = m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "-" + textString + "-" + str2;
                        return;

                    case 1:
                        m_cMapName = string.Concat(new object[] { "[", m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName), "]-[", textString, "]-", str2 });
                        return;

                    case 2:
                        m_cMapName = textString + "-" + str2;
                        return;

                    case 3:
                        m_cMapName = "[" + textString + "]-" + str2;
                        return;

                    case 4:
                        m_cMapName = textString + "-" + str2;
                        return;

                    case 5:
                        m_cMapName = "[" + textString + "]-" + str2;
                        return;
                }
            }
        }

        /// <summary>
        /// Draws the speed curve of the current regression when OnlyDrawingCurrentRegress is
        /// checked and a current curve exists. Otherwise it draws every listed regression. The
        /// speed curve follows each regression curve only when m_bRegressSettlementSpeedCurve is
        /// set.
        /// </summary>
        private void DrawRegressCurveLines(bool ToCanvas)
        {
            if (OnlyDrawingCurrentRegress.Checked && (m_iCurrentRegressCurve >= 0))
            {
                DrawingRegressFunctionsCurve(ToCanvas, m_iCurrentRegressCurve);
                if (m_MapParameters.LineMapCfg.ThisCfg.m_bRegressSettlementSpeedCurve)
                {
                    DrawingRegressFunctionsSpeedCurve(ToCanvas, m_iCurrentRegressCurve);
                }
            }
            else
            {
                // All 20 slots of m_iRegressDrawingList are scanned, and a negative entry marks an
                // empty slot.
                for (int i = 0; i <20; i++)
                {
                    if (m_iRegressDrawingList[i] >= 0)
                    {
                        DrawingRegressFunctionsCurve(ToCanvas, m_iRegressDrawingList[i]);
                        if (m_MapParameters.LineMapCfg.ThisCfg.m_bRegressSettlementSpeedCurve)
                        {
                            DrawingRegressFunctionsSpeedCurve(ToCanvas, m_iRegressDrawingList[i]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Samples model FunctionsN's speed curve from m_iStartDrawingDays to m_iEndDrawingDays
        /// every m_fDrawingStep days. The points go to the canvas (ToCanvas) or to one DXF
        /// polyline. For the current regression it also labels the start and end values and, if the
        /// end lies left of the plot's right edge, extends the curve in red for m_fPrefictH days
        /// past m_pRegressEndPoint.
        /// </summary>
        private void DrawingRegressFunctionsSpeedCurve(bool ToCanvas, int FunctionsN)
        {
            double num;
            double num2;
            double num4;
            double num5 = 0;
            double num6 = 0;
            double num3;
            int num7;
            double num13;
            bool flag;
            string str2;
            // These one-element arrays serve as output slots for SetCurveColorAndType and
            // FromDaysGetSpeedCurveXY.
            int[] dXFColor = new int[1];
            double[] array = new double[1];
            double[] yy = new double[1];
            num7 = SetCurveColorAndType(m_MapParameters.LineMapCfg.ThisCfg.m_iRegressSettlementSpeedCurveType, m_MapParameters.LineMapCfg.ThisCfg.m_cRegressSettlementSpeedCurveColor, FunctionsN, dXFColor);
            // DXF output is always written as a solid polyline, since the dashed style only issues
            // canvas calls.
            if (!ToCanvas)
            {
                num7 = 0;
            }
            // The current regression draws with the configured speed colour on the pen. For other
            // curves, that colour replaces the DXF colour index.
            if (m_iCurrentRegressCurve == FunctionsN)
            {
                m_pFun.m_pen.Color = m_pSysconfig.ThisData.iCurrentSpeedRegressColor;
            }
            else
            {
                dXFColor[0] = m_pFun.GetDXFColor(m_pSysconfig.ThisData.iCurrentSpeedRegressColor);
            }
            FromDaysGetSpeedCurveXY(FunctionsN, m_iStartDrawingDays, array, yy);
            if (m_iCurrentRegressCurve == FunctionsN)
            {
                // Turns the first point's pixel y back into a speed value by inverting the speed
                // axis mapping, offset by two note-font heights.
                num2 = (((yy[0] - m_MapParameters.iInnerTop) - (2 * m_MapParameters.iNoteFontHeight)) / m_fSpeedScaleH) + m_fMinSpeedH;
                // The value is scaled by m_fRegDays and fSpeedEcof, divided by 1000, and formatted
                // in the configured unit with m_iSpeedDot decimals.
                str2 = m_pFun.MyFloatToStr00((num2 * m_fRegDays) * m_MapParameters.fSpeedEcof / 1000, m_pFun.fUnitParameter[m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteHUnit], m_MapParameters.LineMapCfg.ThisCfg.m_iSpeedDot);
                if (ToCanvas)
                {
                    // The value is drawn one font height above the point and the unit at the
                    // point, both 4 pixels to its right.
                    m_pFun.TextOutA(m_MapParameters.Canvas, array[0] + 4, yy[0] - m_MapParameters.iNoteFontHeight, str2);
                    m_pFun.TextOutA(m_MapParameters.Canvas, array[0] + 4, yy[0], m_MapParameters.cSpeedUnit);
                }
                else
                {
                    // DXF y grows upward, so every canvas y is flipped as iHeight - y. Text is
                    // written at height 8.
                    m_DXFR14Form.TextToDxf(array[0] + 2, m_MapParameters.iHeight - (yy[0] - m_MapParameters.iNoteFontHeight), 8, str2);
                    m_DXFR14Form.TextToDxf(array[0] + 2, m_MapParameters.iHeight - yy[0], 8, m_MapParameters.cSpeedUnit);
                }
            }
            if (ToCanvas)
            {
                m_pFun.MoveTo(array[0], yy[0]);
            }
            else
            {
                // m_Dxf is a fresh head node. Its Next holds the first point, and m_DxfN always
                // tracks the tail where the next point is appended.
                m_Dxf = new TOutLines();
                m_DxfN = m_Dxf;
                m_DxfN.Next = null;
                m_DxfN.Next = new TOutLines();
                m_DxfN = m_DxfN.Next;
                m_DxfN.ThisData.x = array[0];
                m_DxfN.ThisData.y = m_MapParameters.iHeight - yy[0];
                m_DxfN.Next = null;
            }
            // num and num3 are the anchor point that the dashed style measures distances from.
            num = array[0];
            num3 = yy[0];
            switch (num7)
            {
                case 0:
                    num5 = m_iStartDrawingDays;
                    // The loop covers days up to m_iEndDrawingDays + 1, excluding that bound.
                    // m_fDrawingStep must be positive, or the loop never ends.
                    while (num5 < (m_iEndDrawingDays + 1))
                    {
                        FromDaysGetSpeedCurveXY(FunctionsN, num5, array, yy);
                        if (ToCanvas)
                        {
                            m_pFun.LineTo(m_MapParameters.Canvas, array[0], yy[0]);
                        }
                        else
                        {
                            m_DxfN.Next = new TOutLines();
                            m_DxfN = m_DxfN.Next;
                            m_DxfN.ThisData.x = array[0];
                            m_DxfN.ThisData.y = m_MapParameters.iHeight - yy[0];
                            m_DxfN.Next = null;
                        }
                        num5 += m_fDrawingStep;
                    }
                    if (!ToCanvas)
                    {
                        // The finished point list is written to DXF as one polyline.
                        m_DXFR14Form.PolyLineToDxf(m_Dxf, dXFColor[0]);
                    }
                    break;

                // Dashed line on the canvas. flag is the pen-down state. While the pen is down,
                // samples within 10 px of the anchor are joined with LineTo. The first sample
                // farther away ends the dash and becomes the new anchor. While the pen is up, the
                // next sample more than 5 px from that anchor starts a new dash with MoveTo.
                case 1:
                    flag = true;
                    num4 = m_iStartDrawingDays;
                    while (num4 < (m_iEndDrawingDays+1))
                    {
                        FromDaysGetSpeedCurveXY(FunctionsN, num4, array, yy);
                        num13 = 5.0;
                        if (flag)
                        {
                            num5 = array[0];
                            num6 = yy[0];
                            num13 = 10.0;
                        }
                        num2 = Math.Sqrt((double)(((num - array[0]) * (num - array[0])) + ((num3 - yy[0]) * (num3 - yy[0]))));
                        if (num2 > num13)
                        {
                            if (flag)
                            {
                                flag = false;
                            }
                            else
                            {
                                m_pFun.MoveTo(array[0], yy[0]);
                                flag = true;
                            }
                            num = array[0];
                            num3 = yy[0];
                        }
                        else if (flag)
                        {
                            m_pFun.LineTo(m_MapParameters.Canvas, num5, num6);
                        }
                        num4 += m_fDrawingStep;
                    }
                    // A final LineTo to the last sample runs whatever the dash state.
                    m_pFun.LineTo(m_MapParameters.Canvas, array[0], yy[0]);
                    break;
            }
            // The end label uses the speed computed at m_iEndDrawingDays, but it is placed at the
            // last sampled point.
            if (m_iCurrentRegressCurve == FunctionsN)
            {
                // Index 19 is the combined curve, which is weighted the same way as
                // GetALLFunctionsY.
                if (FunctionsN == 19)
                {
                    num3 = GetALLFunctionsSpeedY(m_iEndDrawingDays);
                }
                else
                {
                    num3 = GetFunctionsSpeedY(m_iEndDrawingDays, FunctionsN);
                }
                str2 = m_pFun.MyFloatToStr00((num3 * m_fRegDays) * m_MapParameters.fSpeedEcof / 1000, m_pFun.fUnitParameter[m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteHUnit], m_MapParameters.LineMapCfg.ThisCfg.m_iSpeedDot);
                if (ToCanvas)
                {
                    m_pFun.TextOutA(m_MapParameters.Canvas, array[0] + 4, yy[0] - m_MapParameters.iNoteFontHeight, str2);
                    m_pFun.TextOutA(m_MapParameters.Canvas, array[0] + 4, yy[0], m_MapParameters.cSpeedUnit);
                }
                else
                {
                    m_DXFR14Form.TextToDxf(array[0] + 2, m_MapParameters.iHeight - (yy[0] - m_MapParameters.iNoteFontHeight), 8, str2);
                    m_DXFR14Form.TextToDxf(array[0] + 2, m_MapParameters.iHeight - yy[0], 8, m_MapParameters.cSpeedUnit);
                }
                // The prediction extension is drawn only when the curve stops at least one pixel
                // short of the inner right edge.
                if (array[0] < (m_MapParameters.iInnerRight - 1))
                {
                    m_pFun.m_pen.Color = Color.Red;
                    if (ToCanvas)
                    {
                        m_pFun.MoveTo(array[0], yy[0]);
                    }
                    else
                    {
                        m_Dxf = new TOutLines();
                        m_DxfN = m_Dxf;
                        m_DxfN.Next = null;
                        m_DxfN.Next = new TOutLines();
                        m_DxfN = m_DxfN.Next;
                        m_DxfN.ThisData.x = array[0];
                        m_DxfN.ThisData.y = m_MapParameters.iHeight - yy[0];
                        m_DxfN.Next = null;
                    }
                    flag = true;
                    // Days run from the regression end point over m_fPrefictH days.
                    num4 = m_pRegressEndPoint.ThisData.Days;
                    while (num4 < (m_pRegressEndPoint.ThisData.Days + m_MapParameters.LineMapCfg.ThisCfg.m_fPrefictH))
                    {
                        FromDaysGetSpeedCurveXY(FunctionsN, num4, array, yy);
                        if (!ToCanvas)
                        {
                            m_DxfN.Next = new TOutLines();
                            m_DxfN = m_DxfN.Next;
                            m_DxfN.ThisData.x = array[0];
                            m_DxfN.ThisData.y = m_MapParameters.iHeight - yy[0];
                            m_DxfN.Next = null;
                        }
                        else
                        {
                            // On the canvas the extension is dashed with the same toggling, but
                            // the gap threshold is 2 px.
                            num13 = 2.0;
                            if (flag)
                            {
                                num5 = array[0];
                                num6 = yy[0];
                                num13 = 10.0;
                            }
                            num2 = Math.Sqrt((double)(((num - array[0]) * (num - array[0])) + ((num3 - yy[0]) * (num3 - yy[0]))));
                            if (num2 > num13)
                            {
                                if (flag)
                                {
                                    flag = false;
                                }
                                else
                                {
                                    m_pFun.MoveTo(array[0], yy[0]);
                                    flag = true;
                                }
                                num = array[0];
                                num3 = yy[0];
                            }
                            else if (flag)
                            {
                                m_pFun.LineTo(m_MapParameters.Canvas, num5, num6);
                            }
                        }
                        num4 += m_fDrawingStep;
                    }
                    if (ToCanvas)
                    {
                        m_pFun.LineTo(m_MapParameters.Canvas, array[0], yy[0]);
                    }
                    else
                    {
                        // The extension's DXF polyline uses the same colour index as the main
                        // curve, not the red pen.
                        m_DXFR14Form.PolyLineToDxf(m_Dxf, dXFColor[0]);
                    }
                }
            }
            
        }

        /// <summary>
        /// Sets the pen and the DXF colour index from the configured colour. When several
        /// regressions are shown, it switches to the per-model palette entry m_fColors[FunctionsN]
        /// so the curves differ. The line type is returned unchanged, and the DXF index comes back
        /// through dxfColor[0].
        /// </summary>
        private int SetCurveColorAndType(int Ltype, Color cColor, int FunctionsN, int[] dxfColor)
        {
            int num = Ltype;
            m_pFun.m_pen.Color = cColor;
            dxfColor[0] = m_pFun.GetDXFColor(cColor);
            if (!OnlyDrawingCurrentRegress.Checked)
            {
                m_pFun.m_pen.Color = m_pFun.m_fColors[FunctionsN];
                dxfColor[0] = m_pFun.GetDXFColor(m_pFun.m_pen.Color);
            }
            return num;
        }

        /// <summary>
        /// Converts a day value on model FunctionsN's curve (19 = combined) into pixel coordinates,
        /// and writes them into xx[0] and yy[0].
        /// </summary>
        private void FromDaysGetCurveXY(int FunctionsN, double fDays, double[] xx, double[] yy)
        {
            double y;
            if (FunctionsN == 19)
                y= GetALLFunctionsY(fDays);
            else
                y = GetFunctionsY(fDays, FunctionsN);
            // Example: iDay0 = 0, fDrawingScaleD = 2, iInnerLeft = 50 put day 10 at x = 70. y maps
            // the same way from iMinH, fDrawingScaleH and iInnerTop.
            y = ((y - m_MapParameters.iMinH) * m_MapParameters.fDrawingScaleH) + m_MapParameters.iInnerTop;
            double x = ((fDays - m_MapParameters.iDay0) * m_MapParameters.fDrawingScaleD) + m_MapParameters.iInnerLeft;
            // Both coordinates are clamped into the inner plot rectangle, so out-of-range values
            // draw along its border.
            if (x < m_MapParameters.iInnerLeft)
            {
                x = m_MapParameters.iInnerLeft;
            }
            if (x > m_MapParameters.iInnerRight)
            {
                x = m_MapParameters.iInnerRight;
            }
            if (y < m_MapParameters.iInnerTop)
            {
                y = m_MapParameters.iInnerTop;
            }
            if (y > m_MapParameters.iInnerBottom)
            {
                y = m_MapParameters.iInnerBottom;
            }
            xx[0] = x;
            yy[0] = y;
        }

        /// <summary>
        /// Weighted mean of the listed models' values, with each weight proportional to 1/column 6
        /// of that model's parameters. Example: column-6 values 1 and 3 give 1/(1 + 1/3) = 0.75, so
        /// the weights are 0.75 and 0.25.
        /// </summary>
        private double GetALLFunctionsY(double x)
        {
            double y = 0;
            // Only the first 19 slots of m_iRegressDrawingList take part.
            for (int i = 0; i < 19; i++)
            {
                if (m_iRegressDrawingList[i] >= 0)
                {
                    y +=  1.0 / m_fFunctionsParamaters[m_iRegressDrawingList[i],6];
                }
            }
            // With no listed model, y becomes 1/0 = infinity, the second loop adds nothing, and
            // the result is 0.
            y = 1.0 / y;
            double A=0;
            for (int i = 0; i < 19; i++)
            {
                if (m_iRegressDrawingList[i] >= 0)
                {
                    A += y / m_fFunctionsParamaters[m_iRegressDrawingList[i],6] * GetFunctionsY(x, m_iRegressDrawingList[i]);
                }
            }
            return A;
        }
        /// <summary>
        /// Turns a day count into regression x (days * m_fRegDays + RegressX0), evaluates model
        /// FunctionsN, and returns RegressY0 - f(x) - fh0. Example: days 10, m_fRegDays 1,
        /// RegressX0 2 give x = 12. With a = 0.5, b = 1 the linear model is 7, so RegressY0 = 20
        /// and fh0 = 0 return 13. Indices outside 0 to 14 leave f(x) at 0.
        /// </summary>
        private double GetFunctionsY(double x, int FunctionsN)
        {
            double num = 0;
            x *= m_fRegDays;
            x += RegressX0[FunctionsN];
            switch (FunctionsN)
            {
                case 0:
                    num = (m_fFunctionsParamaters[0, 1] * x) + m_fFunctionsParamaters[0, 2];
                    break;

                case 1:
                    num = m_fFunctionsParamaters[1, 1] * Math.Pow(x, m_fFunctionsParamaters[1, 2]);
                    break;

                case 2:
                    num = m_fFunctionsParamaters[2, 1] / (1 + (m_fFunctionsParamaters[2, 2] * Math.Pow(x, m_fFunctionsParamaters[2, 3])));
                    break;

                case 3:
                    num = m_fFunctionsParamaters[3, 1] * Math.Exp(x * m_fFunctionsParamaters[3, 2]);
                    break;

                case 4:
                    num = m_fFunctionsParamaters[4, 1] * Math.Exp(m_fFunctionsParamaters[4, 2] / x);
                    break;

                case 5:
                    num = m_fFunctionsParamaters[5, 1] / (1 + (m_fFunctionsParamaters[5, 2] * Math.Exp(x * m_fFunctionsParamaters[5, 3])));
                    break;

                case 6:
                    num = 1 / (m_fFunctionsParamaters[6, 1] + (m_fFunctionsParamaters[6, 2] * Math.Exp((double)-x)));
                    break;

                case 7:
                    num = m_fFunctionsParamaters[7, 1] + (m_fFunctionsParamaters[7, 2] / Math.Log(x));
                    break;

                case 8:
                    num = m_fFunctionsParamaters[8, 1] + (m_fFunctionsParamaters[8, 2] * Math.Log(x));
                    break;
                case 9:
                    {
                        double T8 = m_fFunctionsParamaters[9, 2] + m_fFunctionsParamaters[9, 1] * x;
                        // When b + a*x is almost zero, the value is pinned at 1000 instead of
                        // dividing by it.
                        if (Math.Abs(T8) < 1e-05)
                        {
                            num = 1000;
                        }
                        else
                        {
                            num = x / T8;
                        }
                    }
                    break;
                case 10:
                    {
                        double T9 = m_fFunctionsParamaters[10, 2] + x;
                        // Likewise, the value becomes 1000 when b + x is almost zero.
                        if (Math.Abs(T9) < 1e-05)
                        {
                            num = 1000;
                        }
                        else
                        {
                            num = m_fFunctionsParamaters[10, 1] * x / T9;
                        }
                    }
                    break;
                case 11:
                    {
                        double T10 = x * Math.Exp(m_fFunctionsParamaters[11, 2] * x);
                        num = m_fFunctionsParamaters[11, 1] * T10;
                    }
                    break;
                case 12:
                    num = m_fFunctionsParamaters[12, 1] * (1 - Math.Exp(x * m_fFunctionsParamaters[12, 2]));
                    break;
                case 13:
                    num = 0;
                    // Polynomial of degree m_iPolyEcof, with m_fPoly[i] as the coefficient of x^i.
                    for (int i = 0; i <= (m_iPolyEcof); i++)
                    {
                        num += m_fPoly[i] * Math.Pow(x, i);
                    }
                    break;
                case 14:
                    num = m_fFourier[0];
                    // Fourier series with m_iFourierEcof harmonics. Entries 2j+1 and 2j+2 are the
                    // cos and sin coefficients of harmonic j+1. Example: one harmonic gives
                    // m_fFourier[0] + m_fFourier[1]*cos x + m_fFourier[2]*sin x.
                    for (int j = 0; j < m_iFourierEcof; j++)
                    {
                        num = ((num + (m_fFourier[(2 * j) + 1] * Math.Cos(((double)(j + 1)) * x))) + (m_fFourier[(2 * j) + 2] * Math.Sin(((double)(j + 1)) * x)));
                    }
                    break;
            }
            return (((RegressY0[FunctionsN] - num) - m_MapParameters.fh0));
        }
        /// <summary>
        /// Applies the same 1/column-6 weighting as GetALLFunctionsY to each listed model's speed
        /// from GetFunctionsSpeedY.
        /// </summary>
        private double GetALLFunctionsSpeedY(double x)
        {
            double y = 0;
            for (int i = 0; i < 19; i++)
            {
                if (m_iRegressDrawingList[i] >= 0)
                {
                    y += 1.0 / m_fFunctionsParamaters[m_iRegressDrawingList[i], 6];
                }
            }
            y = 1.0 / y;
            double A = 0;
            for (int i = 0; i < 19; i++)
            {
                if (m_iRegressDrawingList[i] >= 0)
                {
                    A += y / m_fFunctionsParamaters[m_iRegressDrawingList[i], 6] * GetFunctionsSpeedY(x, m_iRegressDrawingList[i]);
                }
            }
            return A;
        }
    }
}
