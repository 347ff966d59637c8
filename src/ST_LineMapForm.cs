/*
 * Turns the regression fit into title and note values for the settlement line map, and finds when
 * each fitted curve's rate drops to a set speed. DrawingSetSettlemenNote draws the title on the
 * canvas or into DXF, then calls GetRegressNotes, then hands m_MapParameters to m_pFun.
 * GetRegressNotes fills the regression fields in m_MapParameters from the current curve, so it
 * must run before the note drawing that reads them. GetFunctionsSpeedDate finds each curve's day
 * in closed form or by stepping one day at a time, and GetALLFunctionsSpeedDate blends those days.
 * DrawRegressCurveLines picks which curves get drawn.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;

namespace Settlement10x
{
	public partial class ST_LineMapForm : System.Windows.Forms.Form
	{
        /// <summary>
        /// Draws the map title when m_bMapName is set, then always fills the regression notes and
        /// draws the settlement notes; ToCanvas picks between the canvas and the DXF form.
        /// </summary>
        private void DrawingSetSettlemenNote(bool ToCanvas)
        {
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bMapName)
            {
                GetSettlementMapName();

                double x, y;
                double s = 1 ;
                // A date label with type 6 and interval 0 is allowed 1.5 times the usual length,
                // which pushes the title higher when labels are rotated.
                if (m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteDateType == 6 && m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteDateIntever == 0)  s = 1.5 ;

                m_pFun.m_font = new System.Drawing.Font(m_pFun.FromBytesToString(m_MapParameters.LineMapCfg.ThisCfg.m_cOtherFontName), (float)m_MapParameters.LineMapCfg.ThisCfg.m_iOtherFontSize);
                // The sample date string is measured only so the rotated date labels' length can
                // be taken from the width, in the other-text font.
                m_pFun.m_fontSize = m_MapParameters.Canvas.MeasureString(".1999.99.99.", m_pFun.m_font);
                // Direction 0 means horizontal labels, which clear a fixed 2.2 note-font lines;
                // otherwise the clearance is the label's vertical reach, s·width·sin(angle in
                // degrees). Example: top 200, name height 20, note height 10 gives y = 200 − 20 −
                // 22 = 158; a 90° label 60 wide gives 200 − 30 − 60 = 110.
                if (m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteDateDirection == 0) y = m_MapParameters.iInnerTop - m_MapParameters.iNameFontHeight * 1 - m_MapParameters.iNoteFontHeight * 2.2 ;
                else y = m_MapParameters.iInnerTop - m_MapParameters.iNameFontHeight * 1.5 - s * m_pFun.m_fontSize.Width * Math.Sin(m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteDateDirection * Math.PI / 180);

                // When both flags are set, the title is lifted by the full height of the T band,
                // (iMaxT − iMinT)·fDrawingScaleT, so the band drawn above the plot keeps clear of
                // it.
                if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine && m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                    y = y - (m_MapParameters.iMaxT - m_MapParameters.iMinT) * m_MapParameters.fDrawingScaleT ;

                // m_pFun.m_font is replaced here with the title font, so any later m_pFun text
                // drawing that reads it uses the title font until it is set again.
                m_pFun.m_font = new System.Drawing.Font(m_pFun.FromBytesToString(m_MapParameters.LineMapCfg.ThisCfg.m_cNameFontName), (float)m_MapParameters.LineMapCfg.ThisCfg.m_iNameFontSize);
                m_pFun.m_fontSize = m_MapParameters.Canvas.MeasureString(m_cMapName, m_pFun.m_font);
                // Centres the title between the inner left and right edges using its measured
                // width.
                x = (m_MapParameters.iInnerLeft + m_MapParameters.iInnerRight) / 2 - m_pFun.m_fontSize.Width / 2 ;
                // DXF output uses y mirrored against iHeight and a fixed text height of 12.
                if (ToCanvas)  m_pFun.TextOutA(m_MapParameters.Canvas, x, y, m_cMapName);
                else m_DXFR14Form.TextToDxf(x, m_MapParameters.iHeight - y, 12, m_cMapName);
            }
            // Must come before the note drawing below, which reads the regression fields this call
            // sets in m_MapParameters.
            GetRegressNotes();
            m_MapParameters.iPointNo = 1;
            // Point number 1 is set first because the shared note routine reads iPointNo from
            // m_MapParameters.
            m_pFun.DrawingSetSettlemenNote(ToCanvas, 0, m_MapParameters, m_iMapType, "大", "沉降", "", "", 1000);
 
        }

        /// <summary>
        /// Fills m_MapParameters with the chosen curve's name, fit range and statistics, the date
        /// its rate reaches the configured speed, and the value and rate it predicts a set time
        /// after the last fitted point.
        /// </summary>
        private void GetRegressNotes()
        {
            // Cleared first, so an early return leaves the notes marked as not drawable.
            m_MapParameters.bCanNoteRegress = false;
            // Needs a finished regression and a chosen curve; index −1 or below means none.
            if (!(m_MapParameters.bHaveRegressed && m_iCurrentRegressCurve >= 0 )) return;

            m_MapParameters.bCanNoteRegress = true;

            SetRegressFunctionName(m_iCurrentRegressCurve);
            m_MapParameters.cRegressFunctionName = m_cComboboxText;
            m_MapParameters.iRegressStartTimes = m_iRegressStart;
            m_MapParameters.iRegressEndTimes = m_iRegressEnd;
            // Columns 6, 12 and 13 of the curve's row in the parameter table are copied into the
            // note fields fRegressM0, fRegressR and fRegressF.
            m_MapParameters.fRegressM0 = m_fFunctionsParamaters[m_iCurrentRegressCurve, 6];
            m_MapParameters.fRegressR = m_fFunctionsParamaters[m_iCurrentRegressCurve, 12];
            m_MapParameters.fRegressF = m_fFunctionsParamaters[m_iCurrentRegressCurve, 13];

            // The configured speed is scaled by its unit factor and divided by m_fRegDays, and the
            // day found is divided by m_fRegDays again on the next lines, so the search runs in
            // the curve's own time scale.
            m_fPrefictSpeedCof = m_pFun.GetPrefictSpeedCof(m_MapParameters.LineMapCfg.ThisCfg.m_cPrefictSpeedType);
            // Curve index 19 selects the weighted blend of all listed curves instead of a single
            // fit.
            if (m_iCurrentRegressCurve == 19) m_MapParameters.fPrefictSpeedDate = GetALLFunctionsSpeedDate(m_MapParameters.LineMapCfg.ThisCfg.m_fPrefictSpeed * m_fPrefictSpeedCof / m_fRegDays);
            else m_MapParameters.fPrefictSpeedDate = GetFunctionsSpeedDate(m_MapParameters.LineMapCfg.ThisCfg.m_fPrefictSpeed * m_fPrefictSpeedCof / m_fRegDays, m_iCurrentRegressCurve);
            m_MapParameters.fPrefictSpeedDate = m_MapParameters.fPrefictSpeedDate/m_fRegDays;
            m_MapParameters.bPrefictSpeedDateOk = false;

            string cDateNote;
            // A predicted day only counts if it falls after the first fitted point; it is then
            // stored as an offset from the last fitted point.
            if (m_MapParameters.fPrefictSpeedDate > m_pRegressStartPoint.ThisData.Days)
            {
                m_MapParameters.bPrefictSpeedDateOk = true;
                m_MapParameters.fPrefictSpeedDate = m_MapParameters.fPrefictSpeedDate - m_pRegressEndPoint.ThisData.Days;
                m_MapParameters.iCurrentDay[0] = m_pRegressEndPoint.ThisData.Year;
                m_MapParameters.iCurrentDay[1] = m_pRegressEndPoint.ThisData.Month ;
                m_MapParameters.iCurrentDay[2] = m_pRegressEndPoint.ThisData.Day ;
                m_MapParameters.iCurrentDay[3] = m_pRegressEndPoint.ThisData.cHour ;
                m_MapParameters.iCurrentDay[4] = m_pRegressEndPoint.ThisData.cMinute ;
                // iCurrentDay is loaded with the last point's date before this call, and whatever
                // the call leaves in iCurrentDay is then copied out as the predicted speed date;
                // its returned text is not kept.
                cDateNote = m_pFun.GetDateNote100((int)m_MapParameters.fPrefictSpeedDate, m_MapParameters, m_iTimeUnit);
                m_MapParameters.iPrefictSpeedDate[0] = m_MapParameters.iCurrentDay[0];
                m_MapParameters.iPrefictSpeedDate[1] = m_MapParameters.iCurrentDay[1];
                m_MapParameters.iPrefictSpeedDate[2] = m_MapParameters.iCurrentDay[2];
                m_MapParameters.iPrefictSpeedDate[3] = m_MapParameters.iCurrentDay[3];
                m_MapParameters.iPrefictSpeedDate[4] = m_MapParameters.iCurrentDay[4];
            }
 
            // The forecast horizon in minutes is the configured amount times the factor for its
            // unit type.
            m_fMinutesOfPrefictH = m_MapParameters.LineMapCfg.ThisCfg.m_fPrefictH * m_pFun.GetMinutesOfPrefictHCof(m_MapParameters.LineMapCfg.ThisCfg.m_cPrefictHType);
            // The value is taken at last point's Days plus the horizon, through the same curve or
            // blend choice as above.
            m_MapParameters.fCalculateDateH = m_fMinutesOfPrefictH + m_pRegressEndPoint.ThisData.Days ;
            if (m_iCurrentRegressCurve == 19) m_MapParameters.fCalculateDateH = GetALLFunctionsY(m_MapParameters.fCalculateDateH);
            else m_MapParameters.fCalculateDateH = GetFunctionsY(m_MapParameters.fCalculateDateH, m_iCurrentRegressCurve);
            // Subtracting the last point's height relative to fh0 gives the further change the
            // curve predicts beyond the last observation.
            m_MapParameters.fCalculateDateDH = m_MapParameters.fCalculateDateH - (m_pRegressEndPoint.ThisData.H - m_MapParameters.fh0);
           
            m_MapParameters.fCalculateDateSpeed = m_fMinutesOfPrefictH + m_pRegressEndPoint.ThisData.Days;
            if (m_iCurrentRegressCurve == 19) m_MapParameters.fCalculateDateSpeed = GetALLFunctionsSpeedY(m_MapParameters.fCalculateDateSpeed);
            else m_MapParameters.fCalculateDateSpeed = GetFunctionsSpeedY(m_MapParameters.fCalculateDateSpeed, m_iCurrentRegressCurve);
            // The rate at the horizon is multiplied by m_fRegDays to turn it back into the
            // configured speed units.
            m_MapParameters.fCalculateDateSpeed = m_MapParameters.fCalculateDateSpeed * m_fRegDays;

            m_MapParameters.iCurrentDay[0] = m_pRegressEndPoint.ThisData.Year;
            m_MapParameters.iCurrentDay[1] = m_pRegressEndPoint.ThisData.Month;
            m_MapParameters.iCurrentDay[2] = m_pRegressEndPoint.ThisData.Day;
            m_MapParameters.iCurrentDay[3] = m_pRegressEndPoint.ThisData.cHour;
            m_MapParameters.iCurrentDay[4] = m_pRegressEndPoint.ThisData.cMinute;
            // Same date step as above, here for the horizon, with the result copied into
            // iCalculateDate.
            cDateNote = m_pFun.GetDateNote100((int)m_fMinutesOfPrefictH, m_MapParameters, m_iTimeUnit);
            m_MapParameters.iCalculateDate[0] = m_MapParameters.iCurrentDay[0];
            m_MapParameters.iCalculateDate[1] = m_MapParameters.iCurrentDay[1];
            m_MapParameters.iCalculateDate[2] = m_MapParameters.iCurrentDay[2];
            m_MapParameters.iCalculateDate[3] = m_MapParameters.iCurrentDay[3];
            m_MapParameters.iCalculateDate[4] = m_MapParameters.iCurrentDay[4];
        }

        /// <summary>
        /// Blends the speed days of every listed curve, weighting each by the reciprocal of its
        /// column 6 value normalised to sum to one. Example: values 2 and 4 give weights 2/3 and
        /// 1/3. With no listed curve the sum stays 0 and 0 is returned.
        /// </summary>
        private double GetALLFunctionsSpeedDate(double Speed)//回归速率求天
        {
            double fGetWeightable;

            // Only slots with an index of 0 or more take part; negative slots are skipped in both
            // passes.
            double fWeightable = 0;
            for (int i = 0; i < 19; i++)
            {
                if (m_iRegressDrawingList[i] >= 0)
                    fWeightable += 1 / m_fFunctionsParamaters[m_iRegressDrawingList[i], 6];
            }
            // After this, fWeightable / value is each curve's normalised weight.
            fWeightable = 1 / fWeightable;

            fGetWeightable = 0;
            for (int i = 0; i < 19; i++)
            {
                if (m_iRegressDrawingList[i] >= 0)
                    fGetWeightable = fGetWeightable + fWeightable / m_fFunctionsParamaters[m_iRegressDrawingList[i], 6] * GetFunctionsSpeedDate(Speed , m_iRegressDrawingList[i]);
            }
            return fGetWeightable;
        }

        /// <summary>
        /// Returns the day on which curve FunctionsN's rate falls to Speed, shifted by x0 =
        /// −RegressX0. Closed-form cases solve the rate equation directly; stepping cases start at
        /// RegressX0 and add one day until |rate| ≤ Speed. Any case with no answer returns x0
        /// alone.
        /// </summary>
        private double GetFunctionsSpeedDate(double Speed , int FunctionsN)//求某种回归速率求天
        {
            double fGetWeightable;
            double Temp1, Temp2, Temp3 , Temp4,  Temp5 ;
            double Temp6 ;

            // The result is shifted back by −RegressX0, so 0 from a case becomes x0 and a stepped
            // day t becomes t − RegressX0.
            double x0 = -RegressX0[FunctionsN];

            // A target speed of about zero would never be reached by a decaying rate, so x0 is
            // returned without searching.
            if (Speed < 0.000001) return x0 ;

            fGetWeightable = 0;


            switch (FunctionsN)	//'求速度为Speed时对应的天
            {
                case 0: // 's = a0 + b0*t' ;
                    fGetWeightable = 0;
                    break;
                case 1: // 's = a1 * exp ( b1 * t )' * weightable
                    // Solves −Speed = p1·p2·t^(p2−1) as t = (−Speed/(p1·p2))^(1/(p2−1)). The log
                    // needs p1·p2 < 0, and p2 = 1 would divide by zero, so both cases give 0.
                    if (m_fFunctionsParamaters[1, 1] * m_fFunctionsParamaters[1, 2] < 0)
                    {
                        Temp1 = Math.Log(-Speed / (m_fFunctionsParamaters[1, 1] * m_fFunctionsParamaters[1, 2]));
                        if (Math.Abs(m_fFunctionsParamaters[1, 2] - 1) > 0.000001)
                        {
                            fGetWeightable = Temp1 / (m_fFunctionsParamaters[1, 2] - 1);
                            fGetWeightable = Math.Exp(fGetWeightable);
                        }
                        else fGetWeightable = 0;
                    }
                    else fGetWeightable = 0;
                    break;
                case 2: // 's = d2 * ( 1 + a2 * exp (b2 * t) ) ^ (- c2 + 1)' * weightable
                    // Rate p1·p2·p3·t^(p3−1)/(1+p2·t^p3)², stepped one day at a time; the squared
                    // denominator must stay above 1e−6, or x0 is returned.
                    Temp1 = m_fFunctionsParamaters[2, 1] *
                       m_fFunctionsParamaters[2, 2] *
                       m_fFunctionsParamaters[2, 3] ;
                    Temp3 = m_fFunctionsParamaters[2, 3] - 1 ;

                    // Temp5 = Speed + 1 forces a first pass. Temp6 = 200000 is the previous-rate
                    // reference, so the first step passes the stall check unless its rate is at
                    // least that large.
                    Temp4 = RegressX0[FunctionsN];
                    Temp5 = Speed + 1;
                    Temp6 = 200000 ;
                    while (Math.Abs(Temp5) > Speed)
                    {
                        Temp2 = 1 + m_fFunctionsParamaters[2, 2] * Math.Pow(Temp4, m_fFunctionsParamaters[2, 3]);
                        Temp2 = Temp2 * Temp2;
						if (Temp2 > 0.000001) Temp5 = Temp1 * Math.Pow(Temp4, Temp3) / Temp2 ;
						else { fGetWeightable = 0 ; return x0 ;}
                        // Ends the search with x0 unless the rate falls by more than 1e−7 each
                        // day, so a flat or rising rate cannot loop forever.
                        if (Math.Abs(Temp5) + 0.0000001 > Math.Abs(Temp6)) { fGetWeightable = 0; return x0; }
                        Temp6 = Temp5;
                        Temp4 = Temp4 + 1;
                    }
                    fGetWeightable = Temp4;
                    break ;
                case 3: // 's = a3 * exp ( b3 * t )' * weightable
                    Temp1 = m_fFunctionsParamaters[3, 1] * m_fFunctionsParamaters[3, 2] ;
                    // Solves −Speed = p1·p2·exp(p2·t) as t = ln(−Speed/(p1·p2))/p2, which needs
                    // p1·p2 nonzero and of opposite sign to Speed.
                    if (Math.Abs(Temp1) > 0.000001 && -Speed / Temp1 > 0.000001 )
                    {
                        Temp2 = Math.Log(-Speed / Temp1);
                        if (Math.Abs(m_fFunctionsParamaters[3, 2]) > 0.000001)
                            fGetWeightable = Temp2 / m_fFunctionsParamaters[3, 2];
                        else fGetWeightable = 0;
                    }
                    else fGetWeightable = 0;
                    break;
                case 4: // 's = a4 * b4 * exp (b4 / t) / (t * t)' * weightable
                    // Rate p1·p2·exp(p2/t)/t², stepped one day at a time.
                    Temp4 = RegressX0[FunctionsN];
                    Temp5 = Speed + 1;
                    Temp6 = 200000 ;
                    while (Math.Abs(Temp5) > Speed)
                    {
                        // Days within 1e−6 of zero are skipped without updating the rate, so the
                        // loop just moves on to the next day.
                        if (Math.Abs(Temp4) > 0.000001)
                        {
                            Temp5 = m_fFunctionsParamaters[4, 1] *
                               m_fFunctionsParamaters[4, 2] *
                               Math.Exp(m_fFunctionsParamaters[4, 2] / Temp4) / (Temp4 * Temp4);
                            if (Math.Abs(Temp5) + 0.0000001 > Math.Abs(Temp6)) { fGetWeightable = 0; return x0; }
                            Temp6 = Temp5;
                        }
                        Temp4 = Temp4 + 1;
                    }
                    fGetWeightable = Temp4;
                    break;
                case 5: // 's = a5 * b5 * c5 * exp ( c5 * t ) / (1 + b5 * exp (c5 * t))^2' * weightable
                    if (Math.Abs(m_fFunctionsParamaters[5, 3]) < 0.000001) return x0;
                    if (Math.Abs(m_fFunctionsParamaters[5, 2]) < 0.000001) return x0;
                    // Setting Speed·(1+b·u)² = a·b·c·u with u = exp(c·t) gives the quadratic
                    // Speed·b²·u² + (2·Speed·b − a·b·c)·u + Speed = 0, solved below.
                    Temp1 = m_fFunctionsParamaters[5, 1] * m_fFunctionsParamaters[5, 2] * m_fFunctionsParamaters[5, 3];
                    Temp2 = m_fFunctionsParamaters[5, 2] * m_fFunctionsParamaters[5, 2];
                    // Temp3 is the negated linear coefficient and Temp4 the discriminant; a
                    // discriminant below 1e−6 means the rate never reaches Speed, so x0 is
                    // returned.
                    Temp3 = Temp1 - 2 * Speed * m_fFunctionsParamaters[5, 2];
                    Temp4 = Temp3 * Temp3 - 4 * Speed * Temp2 * Speed ;
                    if (Temp4 < 0.000001 ) return x0; 
                    Temp4 = Math.Sqrt(Temp4);
                    Temp1 = (Temp3 - Temp4) / (2 * Temp2 * Speed);
                    Temp2 = (Temp3 + Temp4) / (2 * Temp2 * Speed);
                    // The larger root is kept, and it must be positive for its log to give t =
                    // ln(u)/c.
                    if (Temp2 > Temp1) Temp1 = Temp2;
                    if (Temp1 < 0.000001) return x0;
                    Temp2 = Math.Log(Temp1) / m_fFunctionsParamaters[5, 3];
                    fGetWeightable = Temp2;
                    break;
                case 6: // 's = (c6 / (1 + a6 * exp (-(t-b6))) - d6)' * weightable
                    // Rate −p2·e^(−t)/(p1 + p2·e^(−t))², stepped one day at a time with the same
                    // stall check.
                    Temp4 = RegressX0[FunctionsN];
                    Temp5 = Speed + 1;
                    Temp6 = 200000 ;
                    while (Math.Abs(Temp5) > Speed)
                    {
                        // The search stops with x0 once |t| passes 713, before exp is evaluated
                        // there.
                        if (Math.Abs(Temp4) > 713) return x0;
						Temp5 = m_fFunctionsParamaters[6, 1] + m_fFunctionsParamaters[6, 2] * Math.Exp(-Temp4);
						Temp5 = Temp5 * Temp5 ;
						if (Temp5 > 0.00001)  Temp5 = - m_fFunctionsParamaters[6, 2] * Math.Exp(- Temp4) / Temp5 ;
						else return x0;
                        if (Math.Abs(Temp5) + 0.0000001 > Math.Abs(Temp6)) { fGetWeightable = 0; return x0; }
                        Temp6 = Temp5;
                        Temp4 = Temp4 + 1;
                    }
                    fGetWeightable = Temp4 ;
                    break;
                case 7: // 's = d7 + a7 * c7 / t ^ 2 * ln'(t)' * weightable
                    Temp4 = RegressX0[FunctionsN];
                    Temp5 = Speed + 1;
                    Temp6 = 200000 ;
                    while (Math.Abs(Temp5) > Speed)
                    {
                        // Log(t) is undefined for t <= 0 and zero at t = 1, so only positive t
                        // other than 1 is evaluated. The 1e-7 stall check then stops the search if
                        // the rate never drops.
                        if (Temp4 > 0.000001 && Math.Abs(Temp4 - 1) > 0.000001) 
                        {
                            Temp5 = Math.Log(Temp4);
                            Temp5 = m_fFunctionsParamaters[7, 2] / (Temp4 * Temp5 * Temp5);
                            if (Math.Abs(Temp5) + 0.0000001 > Math.Abs(Temp6)) { fGetWeightable = 0; return x0; }
                            Temp6 = Temp5;
                        }
                        Temp4 = Temp4 + 1;
                    }
                    fGetWeightable = Temp4;
                    break;
                case 8: // 's = -a8 / t - b8' * weightable
 					// Closed form t = −p2/Speed. Example: p2 = −2 and Speed = 0.5 give 4, then x0
 					// is added.
 					fGetWeightable = - m_fFunctionsParamaters[8, 2] / Speed ;
                    break ;
                case 9: // 's = -t / (a9 * t + 1 / b9) - b9' * weightable
                    // A zero p1 would divide by zero, so x0 is returned. Otherwise t =
                    // (√(−p2/Speed) − p2)/p1, and 0 when the root's argument is not positive.
                    if (Math.Abs(m_fFunctionsParamaters[9, 1]) < 0.000001) return x0;
                    Temp1 = - m_fFunctionsParamaters[9, 2] / Speed ;
                    if (Temp1 < 0.000001 ) fGetWeightable = 0 ;
                    else fGetWeightable = (Math.Sqrt(Temp1) - m_fFunctionsParamaters[9, 2]) / m_fFunctionsParamaters[9, 1];
                    break;
                case 10: // 's = -b10 * t / (a10 * t + 1) - b10' * weightable
                    // t = √(−p1·p2/Speed) − p2, or 0 when the root's argument is not positive.
                    Temp1 = - m_fFunctionsParamaters[10, 1] * m_fFunctionsParamaters[10, 2] / Speed ;
                    if (Temp1 < 0.000001 ) fGetWeightable = 0 ;
                    else fGetWeightable = Math.Sqrt(Temp1) - m_fFunctionsParamaters[10, 2];
                    break;
                case 11: // 's = -a11 * exp (b11 * t)' * weightable
                    // Rate −p1·e^(p2·t)·(1 + p2·t), stepped one day at a time; x0 is returned once
                    // |p2·t| passes 713.
                    Temp4 = RegressX0[FunctionsN];
                    Temp5 = Speed + 1;
                    Temp6 = 200000 ;
                    while (Math.Abs(Temp5) > Speed)
                    {
                        if (Math.Abs(m_fFunctionsParamaters[11, 2] * Temp4) > 713) return x0 ;
						Temp5 = m_fFunctionsParamaters[11, 1] * Math.Exp(m_fFunctionsParamaters[11, 2] * Temp4);
						Temp5 = - Temp5 * (1 + Temp4 * m_fFunctionsParamaters[11, 2]) ;
                        if (Math.Abs(Temp5) + 0.0000001 > Math.Abs(Temp6)) { fGetWeightable = 0; return x0; }
                        Temp6 = Temp5;
                        Temp4 = Temp4 + 1;
                    }
                    fGetWeightable = Temp4;
                    break ;
                case 12: // 's = a12 * b12 * exp (-b12 * t)' * weightable
                    if (Math.Abs(m_fFunctionsParamaters[12, 2]) < 0.0000001 ) return x0;
					// Solves Speed = p1·p2·e^(p2·t) as t = ln(Speed/(p1·p2))/p2. A ratio of 1e−5
					// or less gives 0, and p2 ≈ 0 returns x0.
					Temp5 = Speed / (m_fFunctionsParamaters[12, 1] * m_fFunctionsParamaters[12, 2]);
					if (Temp5 > 0.00001) Temp5 = Math.Log(Temp5) / m_fFunctionsParamaters[12, 2] ;
					else Temp5 = 0 ;
                    fGetWeightable = Temp5 ;
                    break ;
                case 13: // 's = ( a13 + b13*t + c13*t^2 + d13^t^3 + e13^t^4 + f13^t^5 )' * weightable
                    // Steps one day at a time on the negated derivative of the fitted polynomial,
                    // using m_iPolyEcof and m_fPoly rather than this curve's table row.
                    Temp4 = RegressX0[FunctionsN];
                    Temp5 = Speed + 1;
                    Temp6 = 200000 ;
                    while (Math.Abs(Temp5) > Speed)
                    {
                        Temp5 = 0;
						// Sums i·m_fPoly[i]·t^(i−1) for i = 1..m_iPolyEcof, which is the
						// derivative of Σ m_fPoly[i]·t^i.
						for (int i = 1; i < m_iPolyEcof + 1; i++) 
						{
							Temp2 = Math.Pow(Temp4, i-1);
							Temp5 = Temp5 + i * m_fPoly[i] * Temp2;
						}
                        Temp5 = - Temp5;
                        if (Math.Abs(Temp5) + 0.0000001 > Math.Abs(Temp6)) { fGetWeightable = 0; return x0; }
                        Temp6 = Temp5;
                        Temp4 = Temp4 + 1;
                    }
                    fGetWeightable = Temp4;
                    break ;
                // This curve has no speed search and always gives x0.
                case 14:  // 's = ( a14 * m * sinh (b14 * t) *  sin ( c14 * t + d14 ) )' * weightable
                    return x0 ;
                default:
                    fGetWeightable = 0;
                    break ;
            }
            // Curve 0, curves outside 0–14, and the cases that leave 0 all return plain x0 here.
            return (fGetWeightable + x0);
        }

        /// <summary>
        /// Builds m_cMapName from the map type (0 to 2), the chosen period range and m_iMapNameType
        /// (0 to 5), which sets how much project, building and point context is included and
        /// whether it is bracketed.
        /// </summary>
        private void GetSettlementMapName()
        {
            int iStartDateIndex, iEndDateIndex;
            string cMapName;

            cMapName = " ";
            // Period numbers are the combo selections counted from 1, so no selection (index −1)
            // gives 0.
            iStartDateIndex = comboBox3.SelectedIndex + 1;
            iEndDateIndex = comboBox4.SelectedIndex + 1;

            string Degsin;
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bDegsinMap) Degsin = "监测线";
            else Degsin = "线";

            string BuildingName;
            // Building IDs below 10 use the form's current building name with a fixed suffix;
            // other IDs combine the shared building and layer names.
            if (m_cCurrentBuilding.ThisData.BuildingID < 10) BuildingName = m_pFun.FromBytesToString(m_cCurrentBuilding.ThisData.BuildingName) + "-沉降";
            else BuildingName = m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuilding.ThisData.BuildingName) + "-" + m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuildingLayer.ThisData.BuildingName);
            // Any other map type leaves the title part as a single space.
            switch (m_iMapType)
            {
                case 0 : cMapName = "沉降过程" + Degsin + "("
                              + iStartDateIndex.ToString() + "-"
                              + iEndDateIndex.ToString() + "期)"; break;
                case 1: cMapName = "沉降差过程" + Degsin + "("
                       + iStartDateIndex.ToString() + "-"
                       + iEndDateIndex.ToString() + "期)"; break;
                case 2: cMapName = "平均沉降过程" + Degsin +  "("
                       + iStartDateIndex.ToString() + "-"
                       + iEndDateIndex.ToString() + "期)"; break;
            }

            // Type 0 titles name the single point m_cPointName. Name types outside 0–5 leave
            // m_cMapName as it was.
            if (m_iMapType == 0)
            {
                switch (m_MapParameters.LineMapCfg.ThisCfg.m_iMapNameType) 
                {
                    case 0: 
                        m_cMapName = m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "-"
                            + BuildingName + "-"
                            + m_cPointName + "-"
                            + cMapName;
                        break;
                    case 1:
                        m_cMapName = "["+m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "]-["
                            + BuildingName + "]-["
                            + m_cPointName + "]-"
                            + cMapName;
                        break;
                    case 2:
                        m_cMapName = BuildingName + "-"
                            + m_cPointName + "-"
                            + cMapName;
                        break;
                    case 3:
                        m_cMapName = "[" + BuildingName + "]-["
                            + m_cPointName + "]-"
                            + cMapName;
                        break;
                    case 4: m_cMapName = m_cPointName + "-" + cMapName;
                        break;
                    case 5: m_cMapName = "["+m_cPointName + "]-" + cMapName;
                        break;
                }
            }
            // Type 1 titles name the two points being compared, joined by ～. Example: name type 4
            // gives "P1～P2-" followed by the title part.
            if (m_iMapType ==1)
            {
                switch (m_MapParameters.LineMapCfg.ThisCfg.m_iMapNameType) 
                {
                    case 0: 
                        m_cMapName = m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "-"
                            + BuildingName + "-("
                            + m_cErrorPointName1 + "～"
                            + m_cErrorPointName2 + ")-"
                            + cMapName;
                        break;
                    case 1:
                        m_cMapName = "["+m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "]-["+  BuildingName + "]-("
                            + m_cErrorPointName1 + "～"
                            + m_cErrorPointName2 + ")-"
                            + cMapName;
                        break;
                    case 2:
                        m_cMapName = BuildingName + "-("
                            + m_cErrorPointName1 + "～"
                            + m_cErrorPointName2 + ")-"
                            + cMapName;
                        break;
                    case 3:
                        m_cMapName = "[" + BuildingName + "]-("
                            + m_cErrorPointName1 + "～"
                            + m_cErrorPointName2 + ")-"
                            + cMapName;
                        break;
                    case 4: m_cMapName = m_cErrorPointName1 + "～"
                            + m_cErrorPointName2 + "-"
                            + cMapName;
                        break;
                    case 5: m_cMapName ="[" + m_cErrorPointName1 + "]～["
                            + m_cErrorPointName2 + "]-"
                            + cMapName;
                        break;
                }
            }
            // Type 2 titles carry no point name, so name type 4 gives the same text as 2, and 5
            // the same as 3.
            if (m_iMapType == 2)
            {
                switch (m_MapParameters.LineMapCfg.ThisCfg.m_iMapNameType) 
                {
                    case 0: 
                        m_cMapName = m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "-"
                            + BuildingName + "-"
                            + cMapName;
                        break;
                    case 1:
                        m_cMapName ="["+ m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "]-["+ BuildingName + "]-"
                            + cMapName;
                        break;
                    case 2:
                        m_cMapName = BuildingName + "-"
                            + cMapName;
                        break;
                    case 3:
                        m_cMapName = "[" + BuildingName + "]-"
                            + cMapName;
                        break;
                    case 4: m_cMapName = BuildingName + "-"
                            + cMapName;
                        break;
                    case 5: m_cMapName ="[" + BuildingName + "]-"
                            + cMapName;
                        break;
                }
            }
        }
	    
        /// <summary>
        /// Draws the selected curve, or every listed curve, each followed by its rate curve when
        /// m_bRegressSettlementSpeedCurve is set.
        /// </summary>
        private void DrawRegressCurveLines(bool ToCanvas)
        {
            // The single-curve path needs both the check box and a chosen curve; otherwise the
            // list is used even when the box is checked.
            if (OnlyDrawingCurrentRegress.Checked && m_iCurrentRegressCurve >= 0 )
            {
                DrawingRegressFunctionsCurve(ToCanvas, m_iCurrentRegressCurve);
                if (m_MapParameters.LineMapCfg.ThisCfg.m_bRegressSettlementSpeedCurve)
                    DrawingRegressFunctionsSpeedCurve(ToCanvas, m_iCurrentRegressCurve) ;
            }
            else
            {
                // Slots holding a negative index are skipped; each other slot names the curve to
                // draw.
                for (int i = 0; i < 20; i++)
                {
                    if (m_iRegressDrawingList[i] >= 0)
                    {
                        DrawingRegressFunctionsCurve(ToCanvas, m_iRegressDrawingList[i]);
                        if (m_MapParameters.LineMapCfg.ThisCfg.m_bRegressSettlementSpeedCurve)
                            DrawingRegressFunctionsSpeedCurve(ToCanvas, m_iRegressDrawingList[i]);
                    }
                }
            }
        }
    }
}
