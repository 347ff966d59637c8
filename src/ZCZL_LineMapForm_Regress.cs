/*
 * Lays out and outputs a chart's title and regression notes, either on the screen canvas or as DXF
 * text, and solves the fitted models that those notes quote. The title is built from the project,
 * building, point and period selections. It is measured with font state shared on m_pFun, centered
 * between the inner plot edges and placed above the plot top. Before the shared note routine on
 * m_pFun runs, the regression summary is copied into m_MapParameters: fit statistics, the date
 * when the fitted rate falls to a configured speed, and the value and rate at a configured horizon
 * after the regression start point. Curve drawing shows either only the current model or every
 * listed one, each optionally with its rate curve.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Settlement10x
{
    public partial class ZCZL_LineMapForm : Form
    {
        /// <summary>
        /// Draws the optional title, then fills the regression notes and hands off to the shared
        /// note routine on m_pFun; ToCanvas chooses screen drawing over DXF text. Only the title
        /// block depends on the map-name option, so GetRegressNotes and the shared call run even
        /// when no title is drawn.
        /// </summary>
        void DrawingSetSettlemenNote(bool ToCanvas)
        {
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bMapName)
            {
                // Must run first because it sets m_cMapName, which is measured and drawn below.
                GetSettlementMapName();
                double fontx;
                double fonty;
                // e scales the room reserved for a rotated date label; it becomes 1.5 only for
                // date type 6 with interval 0.
                double e = 1;
                if (m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteDateType == 6 && m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteDateIntever == 0)
                {
                    e = 1.5;
                }
                // m_pFun.m_font and m_fontSize are shared fields. Here they hold the other-font
                // size of a sample date string, whose width is used only in the rotated branch,
                // before the name font overwrites both.
                m_pFun.m_font = new Font(m_pFun.FromBytesToString(m_MapParameters.LineMapCfg.ThisCfg.m_cOtherFontName), m_MapParameters.LineMapCfg.ThisCfg.m_iOtherFontSize);
                m_pFun.m_fontSize = m_MapParameters.Canvas.MeasureString(".1999.99.99.", m_pFun.m_font);

                // A direction of 0 reserves a fixed 2.2 note-font heights above the inner top. Any
                // other angle reserves 1.5 name heights plus the vertical extent of the rotated
                // sample date, e × width × sin(angle). Example: width 80, angle 30°, e 1 → 40
                // units plus 1.5 name heights.
                if (m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteDateDirection == 0)
                {
                    fonty = m_MapParameters.iInnerTop - m_MapParameters.iNameFontHeight - m_MapParameters.iNoteFontHeight * 2.2;
                }
                else
                {
                    fonty = m_MapParameters.iInnerTop - m_MapParameters.iNameFontHeight * 1.5 - e * m_pFun.m_fontSize.Width * Math.Sin(m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteDateDirection * Math.PI / 180);
                }
                // With a load line in type-only mode, the title is lifted further by (iMaxT −
                // iMinT) × fDrawingScaleT; a smaller y is higher on the canvas.
                if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine)
                {
                    if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                    {
                        fonty = fonty - (m_MapParameters.iMaxT - m_MapParameters.iMinT) * m_MapParameters.fDrawingScaleT;
                    }
                }
                m_pFun.m_font = new Font(m_pFun.FromBytesToString(m_MapParameters.LineMapCfg.ThisCfg.m_cNameFontName), m_MapParameters.LineMapCfg.ThisCfg.m_iNameFontSize);
                m_pFun.m_fontSize = m_MapParameters.Canvas.MeasureString(m_cMapName, m_pFun.m_font);
                // Centers the title: the midpoint of the inner left and right edges minus half the
                // measured width. Example: inner 100..700 with width 200 → fontx 300.
                fontx = (m_MapParameters.iInnerLeft + m_MapParameters.iInnerRight) / 2 - m_pFun.m_fontSize.Width / 2;

                if (ToCanvas)
                {
                    m_pFun.TextOutA(m_MapParameters.Canvas, fontx, fonty, m_cMapName);
                }
                else
                {
                    // The DXF path flips y as iHeight − fonty, because canvas y grows downward
                    // while DXF y grows upward.
                    m_DXFR14Form.TextToDxf(fontx, m_MapParameters.iHeight - fonty, 12, m_cMapName);
                }
            }

            GetRegressNotes();
            // iPointNo is reset to 1 before the shared note routine, which receives
            // m_MapParameters.
            m_MapParameters.iPointNo = 1;
            m_pFun.DrawingSetSettlemenNote(ToCanvas, m_iDrawDirection, m_MapParameters, m_iMapType, "大", "支撑轴力", "变化", "", 1);
        }

        /// <summary>
        /// Copies the current regression's summary into m_MapParameters for the note routine.
        /// bCanNoteRegress is cleared first. On either early return (no regression done, or no
        /// current curve) it stays false, and the other regression fields keep their earlier
        /// values.
        /// </summary>
        void GetRegressNotes()
        {
            m_MapParameters.bCanNoteRegress = false;
            if (!m_MapParameters.bHaveRegressed)
            {
                return;
            }
            if (m_iCurrentRegressCurve < 0)
            {
                return;
            }
            m_MapParameters.bCanNoteRegress = true;
            // m_cComboboxText is read right after this call, so the call must come first for the
            // stored name to belong to m_iCurrentRegressCurve.
            SetRegressFunctionName(m_iCurrentRegressCurve);
            m_MapParameters.cRegressFunctionName = m_cComboboxText;
            m_MapParameters.iRegressStartTimes = m_iRegressStart;
            m_MapParameters.iRegressEndTimes = m_iRegressEnd;

            // Columns 6, 12 and 13 of the curve's parameter row are copied out as M0, R and F;
            // column 6 is also the weighting basis in GetALLFunctionsSpeedDate.
            m_MapParameters.fRegressM0 = m_fFunctionsParamaters[m_iCurrentRegressCurve, 6];
            m_MapParameters.fRegressR = m_fFunctionsParamaters[m_iCurrentRegressCurve, 12];
            m_MapParameters.fRegressF = m_fFunctionsParamaters[m_iCurrentRegressCurve, 13];
            // The configured speed is scaled by a unit coefficient and divided by m_fRegDays
            // before solving, and the solved date is divided by m_fRegDays again just below. Index
            // 19 uses the blended solver; any other index is solved alone.
            m_fPrefictSpeedCof = m_pFun.GetPrefictSpeedCof(m_MapParameters.LineMapCfg.ThisCfg.m_cPrefictSpeedType);
            if (m_iCurrentRegressCurve == 19)
                m_MapParameters.fPrefictSpeedDate = GetALLFunctionsSpeedDate(m_MapParameters.LineMapCfg.ThisCfg.m_fPrefictSpeed * m_fPrefictSpeedCof / m_fRegDays);
            else
                m_MapParameters.fPrefictSpeedDate = GetFunctionsSpeedDate(m_MapParameters.LineMapCfg.ThisCfg.m_fPrefictSpeed * m_fPrefictSpeedCof / m_fRegDays, m_iCurrentRegressCurve);
            m_MapParameters.fPrefictSpeedDate = m_MapParameters.fPrefictSpeedDate / m_fRegDays;
            m_MapParameters.bPrefictSpeedDateOk = false;
            // The predicted date counts only when it falls after the regression start's Days, and
            // it is then turned into an offset from the start. Example: 150 against a start at 100
            // gives offset 50 and sets the flag; 80 leaves the flag false and iPrefictSpeedDate
            // untouched.
            if (m_MapParameters.fPrefictSpeedDate > m_pRegressStartPoint.ThisData.Days)
            {
                m_MapParameters.bPrefictSpeedDateOk = true;
                m_MapParameters.fPrefictSpeedDate = m_MapParameters.fPrefictSpeedDate - m_pRegressStartPoint.ThisData.Days;
                // iCurrentDay is loaded with the start timestamp and GetDateNote100 receives
                // m_MapParameters with the offset (int cast drops the fraction). iPrefictSpeedDate
                // then takes whatever iCurrentDay holds after that call.
                m_MapParameters.iCurrentDay[0] = m_pRegressStartPoint.ThisData.Year;
                m_MapParameters.iCurrentDay[1] = m_pRegressStartPoint.ThisData.Month;
                m_MapParameters.iCurrentDay[2] = m_pRegressStartPoint.ThisData.Day;
                m_MapParameters.iCurrentDay[3] = m_pRegressStartPoint.ThisData.cHour;
                m_MapParameters.iCurrentDay[4] = m_pRegressStartPoint.ThisData.cMinute;
                string CurrentSDDateNote;
                CurrentSDDateNote = m_pFun.GetDateNote100((int)m_MapParameters.fPrefictSpeedDate, m_MapParameters, m_iTimeUnit);
                m_MapParameters.iPrefictSpeedDate[0] = m_MapParameters.iCurrentDay[0];
                m_MapParameters.iPrefictSpeedDate[1] = m_MapParameters.iCurrentDay[1];
                m_MapParameters.iPrefictSpeedDate[2] = m_MapParameters.iCurrentDay[2];
                m_MapParameters.iPrefictSpeedDate[3] = m_MapParameters.iCurrentDay[3];
                m_MapParameters.iPrefictSpeedDate[4] = m_MapParameters.iCurrentDay[4];
            }

            // The horizon offset is m_fPrefictH times a unit coefficient. Adding the start's Days
            // makes it absolute, so the fitted curve is evaluated at the horizon counted from the
            // regression start point.
            m_fMinutesOfPrefictH = m_MapParameters.LineMapCfg.ThisCfg.m_fPrefictH * m_pFun.GetMinutesOfPrefictHCof(m_MapParameters.LineMapCfg.ThisCfg.m_cPrefictHType);
            m_MapParameters.fCalculateDateH = m_fMinutesOfPrefictH + m_pRegressStartPoint.ThisData.Days;
            if (m_iCurrentRegressCurve == 19)
                m_MapParameters.fCalculateDateH = GetALLFunctionsY(m_MapParameters.fCalculateDateH);
            else
                m_MapParameters.fCalculateDateH = GetFunctionsY(m_MapParameters.fCalculateDateH, m_iCurrentRegressCurve);
            // Subtracts the start's level relative to fh0 from the fitted value, giving the
            // predicted change since the start. Example: fitted 12, start H 9, fh0 1 → 12 − 8 = 4.
            m_MapParameters.fCalculateDateDH = m_MapParameters.fCalculateDateH - (m_pRegressStartPoint.ThisData.H - m_MapParameters.fh0);
            m_MapParameters.fCalculateDateSpeed = m_fMinutesOfPrefictH + m_pRegressStartPoint.ThisData.Days;
            if (m_iCurrentRegressCurve == 19)
                m_MapParameters.fCalculateDateSpeed = GetALLFunctionsSpeedY(m_MapParameters.fCalculateDateSpeed);
            else
                m_MapParameters.fCalculateDateSpeed = GetFunctionsSpeedY(m_MapParameters.fCalculateDateSpeed, m_iCurrentRegressCurve);

            // The rate is multiplied by m_fRegDays, the same factor the speed input was divided by
            // above.
            m_MapParameters.fCalculateDateSpeed = m_MapParameters.fCalculateDateSpeed * m_fRegDays;
            // Same date procedure as the speed date, but unconditional and driven by the horizon
            // offset; the result lands in iCalculateDate.
            m_MapParameters.iCurrentDay[0] = m_pRegressStartPoint.ThisData.Year;
            m_MapParameters.iCurrentDay[1] = m_pRegressStartPoint.ThisData.Month;
            m_MapParameters.iCurrentDay[2] = m_pRegressStartPoint.ThisData.Day;
            m_MapParameters.iCurrentDay[3] = m_pRegressStartPoint.ThisData.cHour;
            m_MapParameters.iCurrentDay[4] = m_pRegressStartPoint.ThisData.cMinute;
            string CurrentDHDateNote;
            CurrentDHDateNote = m_pFun.GetDateNote100((int)m_fMinutesOfPrefictH, m_MapParameters, m_iTimeUnit);
            m_MapParameters.iCalculateDate[0] = m_MapParameters.iCurrentDay[0];
            m_MapParameters.iCalculateDate[1] = m_MapParameters.iCurrentDay[1];
            m_MapParameters.iCalculateDate[2] = m_MapParameters.iCurrentDay[2];
            m_MapParameters.iCalculateDate[3] = m_MapParameters.iCurrentDay[3];
            m_MapParameters.iCalculateDate[4] = m_MapParameters.iCurrentDay[4];
        }

        /// <summary>
        /// Blends the per-model answers of the listed models with weight (1/M0_i)/Σ(1/M0_j), where
        /// M0 is column 6, so smaller column-6 values weigh more and the weights total 1. Example:
        /// M0 of 2 and 6 give 1/2 + 1/6 = 2/3, F0 = 1.5, weights 0.75 and 0.25. Only the first 19
        /// list entries are read, and negative entries are empty slots. With none listed, F0
        /// becomes infinity but nothing is added, so the result is 0.
        /// </summary>
        double GetALLFunctionsSpeedDate(double Speed)
        {
            double r, F0, F;
            F0 = 0;
            int i;
            for (i = 0; i < 19; i++)
            {
                if (m_iRegressDrawingList[i] < 0)
                {
                    continue;
                }
                F0 = F0 + 1 / m_fFunctionsParamaters[m_iRegressDrawingList[i], 6];
            }
            F0 = 1 / F0;
            r = 0;
            for (i = 0; i < 19; i++)
            {
                if (m_iRegressDrawingList[i] < 0)
                {
                    continue;
                }
                F = F0;
                F = F / m_fFunctionsParamaters[m_iRegressDrawingList[i], 6];
                F = F * GetFunctionsSpeedDate(Speed, m_iRegressDrawingList[i]);
                r = r + F;
            }
            return r;
        }

        /// <summary>
        /// Finds where the model's rate reaches Speed and returns r − RegressX0[FunctionsN].
        /// Closed-form cases compute r directly. Stepping cases start x at RegressX0 and add 1 per
        /// step, so their answer is the number of steps taken. x0 (−RegressX0) is returned for a
        /// near-zero Speed and whenever a case fails. Indexes 0 and 14, and any index outside 0–14,
        /// also yield x0 because r stays 0.
        /// </summary>
        double GetFunctionsSpeedDate(double Speed, int FunctionsN)
        {
            double r, x, y, z, num;
            double x0;
            x0 = -RegressX0[FunctionsN];
            // Speeds below 1e-6 are treated as zero.
            if (Speed < 0.000001)
            {
                return x0;
            }
            r = 0;
            switch (FunctionsN)
            {
                case 0:
                    r = 0;
                    break;
                case 1:
                    // Solves a·b·x^(b−1) = −Speed. This needs a·b negative for a positive log
                    // argument and b ≠ 1 for the division; either failure gives r = 0. Example:
                    // a·b = −2, b = 0.5, Speed 0.5 → ln(0.25)/(−0.5) ≈ 2.77, x ≈ 16.
                    if (m_fFunctionsParamaters[1, 1] * m_fFunctionsParamaters[1, 2] < 0)
                    {
                        x = Math.Log(-Speed / (m_fFunctionsParamaters[1, 1] * m_fFunctionsParamaters[1, 2]));
                        if (Math.Abs(m_fFunctionsParamaters[1, 2] - 1) > 0.000001)
                        {
                            r = x / (m_fFunctionsParamaters[1, 2] - 1);
                            r = Math.Exp(r);
                        }
                        else
                        {
                            r = 0;
                        }
                    }
                    else
                    {
                        r = 0;
                    }
                    break;
                case 2:
                    // Stepping search shared by cases 2, 4, 6, 7, 11 and 13. y starts at Speed + 1
                    // so the loop is entered, num at 200000 as the previous magnitude, and the
                    // loop ends once |y| ≤ Speed. If |y| does not drop below the previous step
                    // (within 1e-7), the search gives up with x0. Case 2's rate is
                    // a·b·c·x^(c−1)/(1+b·x^c)², and it is abandoned when the squared denominator
                    // is at most 1e-6.
                    x = RegressX0[FunctionsN];
                    y = Speed + 1;
                    num = 200000;
                    while (Math.Abs(y) > Speed)
                    {
                        y = 1 + m_fFunctionsParamaters[2, 2] * Math.Pow(x, m_fFunctionsParamaters[2, 3]);
                        y = y * y;
                        if (y > 0.000001)
                        {
                            y = m_fFunctionsParamaters[2, 1] * m_fFunctionsParamaters[2, 2] * m_fFunctionsParamaters[2, 3] * Math.Pow(x, m_fFunctionsParamaters[2, 3] - 1) / y;
                        }
                        else
                        {
                            r = 0;
                            return x0;
                        }
                        if (Math.Abs(y) + 0.0000001 > Math.Abs(num))
                        {
                            r = 0;
                            return x0;
                        }
                        num = y;
                        x = x + 1;
                    }
                    r = x;
                    break;
                case 3:
                    // Solves a·b·e^(b·x) = −Speed, so x = ln(−Speed/(a·b))/b. A near-zero a·b
                    // leaves r at 0, and a non-positive log argument or near-zero b sets r to 0.
                    // Example: a·b = −1, b = −0.1, Speed 0.5 → ln 0.5/−0.1 ≈ 6.93.
                    y = m_fFunctionsParamaters[3, 1] * m_fFunctionsParamaters[3, 2];
                    if (Math.Abs(y) > 0.000001)
                    {
                        if ((-Speed / y) > 0.000001)
                        {
                            num = Math.Log(-Speed / y);
                            if (Math.Abs(m_fFunctionsParamaters[3, 2]) > 0.000001)
                            {
                                r = num / m_fFunctionsParamaters[3, 2];
                            }
                            else
                            {
                                r = 0;
                            }
                        }
                        else
                        {
                            r = 0;
                        }
                    }
                    break;
                case 4:
                    // Rate a·b·e^(b/x)/x². At x = 0 the step is taken without evaluating y or
                    // updating num.
                    x = RegressX0[FunctionsN];
                    y = Speed + 1;
                    num = 200000;
                    while (Math.Abs(y) > Speed)
                    {
                        if (Math.Abs(x) > 0.000001)
                        {
                            y = m_fFunctionsParamaters[4, 1] * m_fFunctionsParamaters[4, 2] * Math.Exp(m_fFunctionsParamaters[4, 2] / x) / (x * x);
                            if (Math.Abs(y) + 0.0000001 > Math.Abs(num))
                            {
                                r = 0;
                                return x0;
                            }
                            num = y;
                        }
                        x = x + 1;
                    }
                    r = x;
                    break;
                case 5:
                    // Treats the rate as a·b·c·t/(1+b·t)² with t = e^(c·x). Setting it equal to
                    // Speed gives Speed·b²·t² − (a·b·c − 2·Speed·b)·t + Speed = 0, which is solved
                    // by the quadratic formula. b and c must be nonzero and the discriminant must
                    // exceed 1e-6. The larger root is kept and must be positive, then x = ln(t)/c.
                    if (Math.Abs(m_fFunctionsParamaters[5, 3]) < 0.000001)
                    {
                        return x0;
                    }
                    if (Math.Abs(m_fFunctionsParamaters[5, 2]) < 0.000001)
                    {
                        return x0;
                    }
                    x = m_fFunctionsParamaters[5, 1] * m_fFunctionsParamaters[5, 2] * m_fFunctionsParamaters[5, 3];
                    r = m_fFunctionsParamaters[5, 2] * m_fFunctionsParamaters[5, 2];
                    y = x - 2 * Speed * m_fFunctionsParamaters[5, 2];
                    z = y * y - 4 * Speed * r * Speed;
                    if (z < 0.000001)
                    {
                        return x0;
                    }
                    z = Math.Sqrt(z);
                    x = (y - z) / (2 * r * Speed);
                    r = (y + z) / (2 * r * Speed);
                    if (r > x)
                    {
                        x = r;
                    }
                    if (x < 0.000001)
                    {
                        return x0;
                    }
                    r = Math.Log(x) / m_fFunctionsParamaters[5, 3];
                    break;
                case 6:
                    // Rate −b·e^(−x)/(a+b·e^(−x))². The search stops with x0 once |x| exceeds 713
                    // or the squared denominator is at most 1e-5.
                    x = RegressX0[FunctionsN];
                    y = Speed + 1;
                    num = 200000;
                    while (Math.Abs(y) > Speed)
                    {
                        if (Math.Abs(x) > 713)
                        {
                            return x0;
                        }
                        y = m_fFunctionsParamaters[6, 1] + m_fFunctionsParamaters[6, 2] * Math.Exp(-x);
                        y = y * y;
                        if (y > 0.00001)
                        {
                            y = -m_fFunctionsParamaters[6, 2] * Math.Exp(-x) / y;
                        }
                        else
                        {
                            return x0;
                        }
                        if (Math.Abs(y) + 0.0000001 > Math.Abs(num))
                        {
                            r = 0;
                            return x0;
                        }
                        num = y;
                        x = x + 1;
                    }
                    r = x;
                    break;
                case 7:
                    x = RegressX0[FunctionsN];
                    y = Speed + 1;
                    num = 200000;
                    while (Math.Abs(y) > Speed)
                    {
                        // Log(x) is defined only for positive x and is zero at x = 1, so
                        // non-positive steps and x = 1 are skipped.
                        if (x > 0.000001 && Math.Abs(x - 1) > 0.000001)
                        {
                            y = Math.Log(x);
                            y = m_fFunctionsParamaters[7, 2] / (x * y * y);
                            if (Math.Abs(y) + 0.0000001 > Math.Abs(num))
                            {
                                r = 0;
                                return x0;
                            }
                            num = y;
                        }
                        x = x + 1;
                    }
                    r = x;
                    break;
                case 8:
                    // Closed form r = −b/Speed. Example: b = −10, Speed 0.5 → r = 20, returned as
                    // 20 − RegressX0[8].
                    r = -m_fFunctionsParamaters[8, 2] / Speed;
                    break;
                case 9:
                    // Needs a nonzero a. y = −b/Speed must be positive for the square root, else r
                    // = 0; otherwise r = (√y − b)/a.
                    if (Math.Abs(m_fFunctionsParamaters[9, 1]) < 0.000001)
                    {
                        return x0;
                    }
                    y = -m_fFunctionsParamaters[9, 2] / Speed;
                    if (y < 0.000001)
                    {
                        r = 0;
                    }
                    else
                    {
                        r = (Math.Sqrt(y) - m_fFunctionsParamaters[9, 2]) / m_fFunctionsParamaters[9, 1];
                    }
                    break;
                case 10:
                    // Like case 9 but with y = −a·b/Speed and no final division: r = √y − b.
                    y = -m_fFunctionsParamaters[10, 1] * m_fFunctionsParamaters[10, 2] / Speed;
                    if (y < 0.000001)
                    {
                        r = 0;
                    }
                    else
                    {
                        r = (Math.Sqrt(y) - m_fFunctionsParamaters[10, 2]);
                    }
                    break;
                case 11:
                    // Rate −a·e^(b·x)·(1 + b·x); the search stops with x0 when |b·x| exceeds 713.
                    x = RegressX0[FunctionsN];
                    y = Speed + 1;
                    num = 200000;
                    while (Math.Abs(y) > Speed)
                    {
                        if (Math.Abs(m_fFunctionsParamaters[11, 2] * x) > 713)
                        {
                            return x0;
                        }
                        y = m_fFunctionsParamaters[11, 1] * Math.Exp(m_fFunctionsParamaters[11, 2] * x);
                        y = -y * (1 + x * m_fFunctionsParamaters[11, 2]);
                        if (Math.Abs(y) + 0.0000001 > Math.Abs(num))
                        {
                            r = 0;
                            return x0;
                        }
                        num = y;
                        x = x + 1;
                    }
                    r = x;
                    break;
                case 12:
                    // Unlike case 3, the speed is not negated: x = ln(Speed/(a·b))/b. This needs b
                    // nonzero and the ratio above 1e-5, else r = 0.
                    if (Math.Abs(m_fFunctionsParamaters[12, 2]) < 0.0000001)
                    {
                        return x0;
                    }
                    y = Speed / (m_fFunctionsParamaters[12, 1] * m_fFunctionsParamaters[12, 2]);
                    if (y > 0.00001)
                    {
                        r = Math.Log(y) / m_fFunctionsParamaters[12, 2];
                    }
                    else
                    {
                        r = 0;
                    }
                    break;
                case 13:
                    // The rate is the negated derivative of the polynomial in m_fPoly, Σ
                    // j·m_fPoly[j]·x^(j−1) for j = 1..m_iPolyEcof; index 0 of m_fPoly is never
                    // read. With m_iPolyEcof of 0, y is 0 and the loop ends after one step,
                    // returning 1.
                    x = RegressX0[FunctionsN];
                    y = Speed + 1;
                    num = 200000;
                    while (Math.Abs(y) > Speed)
                    {
                        y = 0;
                        for (int j = 1; j < m_iPolyEcof + 1; j++)
                        {
                            z = Math.Pow(x, j - 1);
                            y = y + j * m_fPoly[j] * z;
                        }
                        y = -y;
                        if (Math.Abs(y) + 0.0000001 > Math.Abs(num))
                        {
                            r = 0;
                            return x0;
                        }
                        num = y;
                        x = x + 1;
                    }
                    r = x;
                    break;
                case 14:
                    r = 0;
                    break;
            }
            return r + x0;
        }

        /// <summary>
        /// Builds m_cMapName from the period range, the building and point names, the chart type
        /// and the naming style. The periods are the two combo-box selections shifted to 1-based. A
        /// map type or name style outside the handled values leaves m_cMapName unchanged.
        /// </summary>
        void GetSettlementMapName()
        {
            int iStart, iEnd;
            string cNote = " ";
            iStart = comboBox3.SelectedIndex + 1;
            iEnd = comboBox4.SelectedIndex + 1;
            string cLine;
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bDegsinMap)
            {
                cLine = "监测线";
            }
            else
            {
                cLine = "线";
            }
            // The building label is the building name and layer name joined by a hyphen, both
            // decoded from byte arrays.
            string cBuilding = m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuilding.ThisData.BuildingName) + "-" + m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuildingLayer.ThisData.BuildingName);
            switch (m_iMapType)
            {
                case 0:
                    cNote = "支撑轴力变化过程" + cLine + "(" + iStart.ToString() + "-" + iEnd.ToString() + "期)";
                    break;
                case 1:
                    cNote = "支撑轴力差过程" + cLine + "(" + iStart.ToString() + "-" + iEnd.ToString() + "期)";
                    break;
                case 2:
                    cNote = "平均支撑轴力变化过程" + cLine + "(" + iStart.ToString() + "-" + iEnd.ToString() + "期)";
                    break;
            }
            // Even style numbers join the parts with hyphens and odd ones wrap them in brackets;
            // each step up by two drops the leading part (project, then building). Example: type
            // 0, style 3, building "B-L", point "P1", periods 2–5 → "[B-L]-[P1]-" followed by the
            // note text ending "(2-5期)".
            if (m_iMapType == 0)
            {
                switch (m_MapParameters.LineMapCfg.ThisCfg.m_iMapNameType)
                {
                    case 0:
                        m_cMapName = m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "-" + cBuilding + "-" + m_cPointName + "-" + cNote;
                        break;
                    case 1:
                        m_cMapName = "[" + m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "]-[" + cBuilding + "]-[" + m_cPointName + "]-" + cNote;
                        break;
                    case 2:
                        m_cMapName = cBuilding + "-" + m_cPointName + "-" + cNote;
                        break;
                    case 3:
                        m_cMapName = "[" + cBuilding + "]-[" + m_cPointName + "]-" + cNote;
                        break;
                    case 4:
                        m_cMapName = m_cPointName + "-" + cNote;
                        break;
                    case 5:
                        m_cMapName = "[" + m_cPointName + "]-" + cNote;
                        break;
                }
            }
            // Map type 1 names a pair of points instead of one; style 5 brackets each point, while
            // style 4 uses neither parentheses nor brackets.
            if (m_iMapType == 1)
            {
                switch (m_MapParameters.LineMapCfg.ThisCfg.m_iMapNameType)
                {
                    case 0:
                        m_cMapName = m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "-" + cBuilding + "-(" + m_cErrorPointName1 + "-" + m_cErrorPointName2 + ")-" + cNote;
                        break;
                    case 1:
                        m_cMapName = "[" + m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "]-[" + cBuilding + "]-(" + m_cErrorPointName1 + "-" + m_cErrorPointName2 + ")-" + cNote;
                        break;
                    case 2:
                        m_cMapName = cBuilding + "-(" + m_cErrorPointName1 + "-" + m_cErrorPointName2 + ")-" + cNote;
                        break;
                    case 3:
                        m_cMapName = "[" + cBuilding + "]-(" + m_cErrorPointName1 + "-" + m_cErrorPointName2 + ")-" + cNote;
                        break;
                    case 4:
                        m_cMapName = m_cErrorPointName1 + "-" + m_cErrorPointName2 + "-" + cNote;
                        break;
                    case 5:
                        m_cMapName = "[" + m_cErrorPointName1 + "]-[" + m_cErrorPointName2 + "]-" + cNote;
                        break;
                }
            }
            // Map type 2 has no point part, so styles 4 and 5 produce the same text as styles 2
            // and 3.
            if (m_iMapType == 2)
            {
                switch (m_MapParameters.LineMapCfg.ThisCfg.m_iMapNameType)
                {
                    case 0:
                        m_cMapName = m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "-" + cBuilding + "-" + cNote;
                        break;
                    case 1:
                        m_cMapName = "[" + m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "]-[" + cBuilding + "]-" + cNote;
                        break;
                    case 2:
                        m_cMapName = cBuilding + "-" + cNote;
                        break;
                    case 3:
                        m_cMapName = "[" + cBuilding + "]-" + cNote;
                        break;
                    case 4:
                        m_cMapName = cBuilding + "-" + cNote;
                        break;
                    case 5:
                        m_cMapName = "[" + cBuilding + "]-" + cNote;
                        break;
                }
            }
        }

        /// <summary>
        /// If the current-only box is checked and a curve is selected, only that model is drawn,
        /// plus its rate curve when the config enables it, and the method returns. Otherwise each
        /// non-negative entry among the 20 list slots is drawn the same way. This loop reads 20
        /// entries, while GetALLFunctionsSpeedDate reads 19.
        /// </summary>
        void DrawRegressCurveLines(bool ToCanvas)
        {
            int i;
            i = 0;
            if (OnlyDrawingCurrentRegress.Checked && m_iCurrentRegressCurve >= 0)
            {
                DrawingRegressFunctionsCurve(ToCanvas, m_iCurrentRegressCurve);
                if (m_MapParameters.LineMapCfg.ThisCfg.m_bRegressSettlementSpeedCurve)
                {
                    DrawingRegressFunctionsSpeedCurve(ToCanvas, m_iCurrentRegressCurve);
                }
                return;
            }
            for (i = 0; i < 20; i++)
            {
                if (m_iRegressDrawingList[i] < 0)
                {
                    continue;
                }
                DrawingRegressFunctionsCurve(ToCanvas, m_iRegressDrawingList[i]);
                if (m_MapParameters.LineMapCfg.ThisCfg.m_bRegressSettlementSpeedCurve)
                {
                    DrawingRegressFunctionsSpeedCurve(ToCanvas, m_iRegressDrawingList[i]);
                }
            }

        }
    }
}
