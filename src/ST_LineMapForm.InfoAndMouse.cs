/*
 * Fills a rich-text box with the line map's settlement statistics and regression results. It also
 * handles the map picture's mouse, paint and menu events. OutputSettlementInformation writes the
 * header, scales and statistic lines, then passes each regression function number to
 * OutputRegressEcof for its coefficients. Mouse moves either pan the view or hit-test the drawn
 * regression curves to pick the current one, and the wheel zooms around the cursor through
 * MouseDownAndDrag, which changes the drawing scales and offsets and then invalidates pictureBox1.
 * The paint handler loads the line-map configuration through TSTLineMapForm_Paint when none is
 * set, and records the DPI that the printed scale ratios read. m_iRegressDrawingList and comboBox1
 * are kept in step: list slot i matches combo item i, and slot 19 marks the combined function.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data.OleDb;
using MySql.Data.MySqlClient;

namespace Settlement10x
{
    public partial class ST_LineMapForm : Form
    {
        /// <summary>
        /// Rebuilds the whole text on each call. Each statistic line shows its value and, in
        /// brackets, the period number it came from, or "----" when that period number is zero.
        /// Heights and speeds are divided by 1000 before MyFloatToStr00 applies the unit factor
        /// chosen by m_iMapNoteHUnit and the configured number of decimals.
        /// </summary>
        private void OutputSettlementInformation(RichTextBox rtb)
        {
            int fi, fj;
            string A_str;
            String tmp_str1, ttmp_str;
            TMapParameters pM = m_MapParameters;
            rtb.Clear();
            // Runs just before m_cMapName is appended, so the first line holds whatever m_cMapName
            // contains after this call.
            GetSettlementMapName();
            rtb.AppendText(m_cMapName + "\n");

            ttmp_str = m_pFun.GetDateString1(pM.LineMapCfg.ThisCfg.m_iMapNoteDateType, pM.iStartHDay, 0);
            A_str = "沉降计算从" + ttmp_str + "(第" + pM.iStartHTimes.ToString() + "期)开始.绘图从第" + pM.iFromTimes.ToString() + "期到第" + pM.iToTimes.ToString() + "期.";
            rtb.AppendText(A_str + "\n");
            // The time ratio divides pixels per millimetre (DPI / 25.4) by the horizontal drawing
            // scale and by the interval factor of the date type. For example, DpiX 96,
            // fDrawingScaleD 2 and factor 1 give 96 / 25.4 / 2 ≈ 1.89, shown as 1:1.89.
            A_str = "时间比例 1:" + (m_fDpiX / 25.4 / pM.fDrawingScaleD / m_pFun.GetMapNoteDateInteverCof(pM.LineMapCfg.ThisCfg.m_iMapNoteDateType)).ToString("f2");
            rtb.AppendText(A_str + "\n");
            // Works the same way vertically, using DpiY and fDrawingScaleH with one decimal. For
            // example, DpiY 96 and fDrawingScaleH 0.5 give 3.78 / 0.5 ≈ 7.6.
            A_str = "沉降比例 1:" + (m_fDpiY / 25.4 / pM.fDrawingScaleH).ToString("f1");
            rtb.AppendText(A_str + "\n");
            // A zero iTimes means no period supplied this statistic, so a dash placeholder
            // replaces the value. Every statistic below repeats the same test.
            if (pM.TMap_H.iTimes == 0) A_str = "累计" + pM.cHUnit + "----";
            else
            {
                tmp_str1 = m_pFun.MyFloatToStr00(pM.TMap_H.fValue / 1000.0, m_pFun.fUnitParameter[pM.LineMapCfg.ThisCfg.m_iMapNoteHUnit], pM.LineMapCfg.ThisCfg.m_iMapNoteHDot);
                A_str = "累计" + pM.cHUnit + ":" + tmp_str1 + "(" + pM.TMap_H.iTimes.ToString() + ")";
            }
            rtb.AppendText(A_str + "\n");

            if (pM.TMap_HSpeed.iTimes == 0) A_str = "累计" + pM.cHUnit + "速度:----";
            else
            {
                // Speeds are first multiplied by fSpeedEcof, then converted like heights. They are
                // rounded to m_iSpeedDot decimals and followed by cSpeedUnit.
                tmp_str1 = m_pFun.MyFloatToStr00(pM.TMap_HSpeed.fValue * pM.fSpeedEcof / 1000.0, m_pFun.fUnitParameter[pM.LineMapCfg.ThisCfg.m_iMapNoteHUnit], pM.LineMapCfg.ThisCfg.m_iSpeedDot);
                A_str = "累计" + pM.cHUnit + "速度:" + tmp_str1 + pM.cSpeedUnit + "(" + pM.TMap_HSpeed.iTimes.ToString() + ")";
            }
            rtb.AppendText(A_str + "\n");


            if (pM.TMap_MaxH.iTimes == 0) A_str = "最大" + pM.cHUnit + ":----";
            else
            {
                tmp_str1 = m_pFun.MyFloatToStr00(pM.TMap_MaxH.fValue / 1000.0, m_pFun.fUnitParameter[pM.LineMapCfg.ThisCfg.m_iMapNoteHUnit], pM.LineMapCfg.ThisCfg.m_iMapNoteHDot);
                A_str = "最大" + pM.cHUnit + ":" + tmp_str1 + "(" + pM.TMap_MaxH.iTimes.ToString() + ")";
            }
            rtb.AppendText(A_str + "\n");

            if (pM.TMap_MaxHSpeed.iTimes == 0) A_str = "最大" + pM.cHUnit + "速度:----";
            else
            {
                tmp_str1 = m_pFun.MyFloatToStr00(pM.TMap_MaxHSpeed.fValue * pM.fSpeedEcof / 1000.0, m_pFun.fUnitParameter[pM.LineMapCfg.ThisCfg.m_iMapNoteHUnit], pM.LineMapCfg.ThisCfg.m_iSpeedDot);
                A_str = "最大" + pM.cHUnit + "速度:" + tmp_str1 + pM.cSpeedUnit + "(" + pM.TMap_MaxHSpeed.iTimes.ToString() + ")";
            }
            rtb.AppendText(A_str + "\n");

            if (pM.TMap_MaxTimeH.iTimes == 0) A_str = "最大本期" + pM.cHUnit + ":----";
            else
            {
                tmp_str1 = m_pFun.MyFloatToStr00(pM.TMap_MaxTimeH.fValue / 1000.0, m_pFun.fUnitParameter[pM.LineMapCfg.ThisCfg.m_iMapNoteHUnit], pM.LineMapCfg.ThisCfg.m_iMapNoteHDot);
                A_str = "最大本期" + pM.cHUnit + ":" + tmp_str1 + "(" + pM.TMap_MaxTimeH.iTimes.ToString() + ")";
            }
            rtb.AppendText(A_str + "\n");

            if (pM.TMap_MaxTimeHSpeed.iTimes == 0) A_str = "最大本期" + pM.cHUnit + "速度:----";
            else
            {
                tmp_str1 = m_pFun.MyFloatToStr00(pM.TMap_MaxTimeHSpeed.fValue * pM.fSpeedEcof / 1000.0, m_pFun.fUnitParameter[pM.LineMapCfg.ThisCfg.m_iMapNoteHUnit], pM.LineMapCfg.ThisCfg.m_iSpeedDot);
                A_str = "最大本期" + pM.cHUnit + "速度:" + tmp_str1 + pM.cSpeedUnit + "(" + pM.TMap_MaxTimeHSpeed.iTimes.ToString() + ")";
            }
            rtb.AppendText(A_str + "\n");

            if (pM.TMap_LastTimesH.iTimes == 0) A_str = "最后一期" + pM.cHUnit + ":----";
            else
            {
                tmp_str1 = m_pFun.MyFloatToStr00(pM.TMap_LastTimesH.fValue / 1000.0, m_pFun.fUnitParameter[pM.LineMapCfg.ThisCfg.m_iMapNoteHUnit], pM.LineMapCfg.ThisCfg.m_iMapNoteHDot);
                A_str = "最后一期" + pM.cHUnit + ":" + tmp_str1 + "(" + pM.TMap_LastTimesH.iTimes.ToString() + ")";
            }
            rtb.AppendText(A_str + "\n");

            if (pM.TMap_LastTimesHSpeed.iTimes == 0) A_str = "最后一期" + pM.cHUnit + "速度:----";
            else
            {
                tmp_str1 = m_pFun.MyFloatToStr00(pM.TMap_LastTimesHSpeed.fValue * pM.fSpeedEcof / 1000.0, m_pFun.fUnitParameter[pM.LineMapCfg.ThisCfg.m_iMapNoteHUnit], pM.LineMapCfg.ThisCfg.m_iSpeedDot);
                A_str = "最后一期" + pM.cHUnit + "速度:" + tmp_str1 + pM.cSpeedUnit + "(" + pM.TMap_LastTimesHSpeed.iTimes.ToString() + ")";
            }
            rtb.AppendText(A_str + "\n");

            // Tilt lines appear only for map type 1. They use fTitlEcof, a unit factor of 1 and
            // m_iClinDot decimals, with no division by 1000.
            if (m_iMapType == 1)
            {
                if (pM.TMap_HTitl.iTimes == 0) A_str = "累计斜率:----";
                else
                {
                    tmp_str1 = m_pFun.MyFloatToStr00(pM.TMap_HTitl.fValue * pM.fTitlEcof, 1, pM.LineMapCfg.ThisCfg.m_iClinDot);
                    A_str = "累计斜率:" + tmp_str1 + pM.cTitlUnit + "(" + pM.TMap_HTitl.iTimes.ToString() + ")";
                }
                rtb.AppendText(A_str + "\n");

                if (pM.TMap_MaxHTitl.iTimes == 0) A_str = "最大斜率:----";
                else
                {
                    tmp_str1 = m_pFun.MyFloatToStr00(pM.TMap_MaxHTitl.fValue * pM.fTitlEcof, 1, pM.LineMapCfg.ThisCfg.m_iClinDot);
                    A_str = "最大斜率:" + tmp_str1 + pM.cTitlUnit + "(" + pM.TMap_MaxHTitl.iTimes.ToString() + ")";
                }
                rtb.AppendText(A_str + "\n");

                if (pM.TMap_LastTimesHTitl.iTimes == 0) A_str = "最后一期斜率:----";
                else
                {
                    tmp_str1 = m_pFun.MyFloatToStr00(pM.TMap_LastTimesHTitl.fValue * pM.fTitlEcof, 1, pM.LineMapCfg.ThisCfg.m_iClinDot);
                    A_str = "最后一期斜率:" + tmp_str1 + pM.cTitlUnit + "(" + pM.TMap_LastTimesHTitl.iTimes.ToString() + ")";
                }
                rtb.AppendText(A_str + "\n");

                if (pM.TMap_MaxTimeHTitl.iTimes == 0) A_str = "最大本期斜率:----";
                else
                {
                    tmp_str1 = m_pFun.MyFloatToStr00(pM.TMap_MaxTimeHTitl.fValue * pM.fTitlEcof, 1, pM.LineMapCfg.ThisCfg.m_iClinDot);
                    A_str = "最大本期斜率:" + tmp_str1 + pM.cTitlUnit + "(" + pM.TMap_MaxTimeHTitl.iTimes.ToString() + ")";
                }
                rtb.AppendText(A_str + "\n");
            }

            // Regression text is written only when bCanNoteRegress is set. The two prediction
            // lines come from m_pFun helpers that are given the whole parameter set.
            if (pM.bCanNoteRegress)
            {
                A_str = "回归分析:" + pM.cRegressFunctionName + "(" + pM.iRegressStartTimes.ToString() + "-" + pM.iRegressEndTimes.ToString() + "期)";
                rtb.AppendText(A_str + "\n");
                tmp_str1 = m_pFun.MyFloatToStr00(pM.fRegressM0 / 1000.0, m_pFun.fUnitParameter[pM.LineMapCfg.ThisCfg.m_iMapNoteHUnit], pM.LineMapCfg.ThisCfg.m_iMapNoteHDot);
                A_str = "回归标准差:m0=±" + tmp_str1 + pM.cOnlyHUnit;
                rtb.AppendText(A_str + "\n");
                A_str = "相关系数:r=" + pM.fRegressR.ToString("f5");
                rtb.AppendText(A_str + "\n");
                A_str = "显著性检验:F=" + pM.fRegressF.ToString("f5");
                rtb.AppendText(A_str + "\n");
                rtb.AppendText("\n");
                A_str = m_pFun.GetPrefictSpeedDateString(pM);
                rtb.AppendText(A_str + "\n");
                A_str = m_pFun.GetPrefictHString(pM);
                rtb.AppendText(A_str + "\n");
                rtb.AppendText("\n");
                A_str = "回归方程系数(沉降量单位为mm):";
                rtb.AppendText(A_str + "\n");
                rtb.AppendText("\n");

                // Curve 19 is the combined function. Instead of a single coefficient block, every
                // function still on the drawing list is printed with its own m0, r and F, read
                // from columns 6, 12 and 13 of m_fFunctionsParamaters. Unlike the overall m0
                // above, these values are printed unconverted with five decimals.
                if (m_iCurrentRegressCurve == 19)
                {
                    A_str = "综合函数:";
                    rtb.AppendText(A_str + "\n");
                    for (fi = 0; fi < 19; fi++)
                    {
                        // Slots holding a negative number are empty; the loop skips them and does
                        // not stop at them.
                        if (m_iRegressDrawingList[fi] < 0) continue;
                        fj = m_iRegressDrawingList[fi];
                        OutputRegressEcof(rtb, fj);
                        A_str = "回归标准差:m0=±" + m_fFunctionsParamaters[fj, 6].ToString("f5") + pM.cOnlyHUnit;
                        rtb.AppendText(A_str + "\n");
                        A_str = "相关系数:r=" + m_fFunctionsParamaters[fj, 12].ToString("f5");
                        rtb.AppendText(A_str + "\n");
                        A_str = "显著性检验:F=" + m_fFunctionsParamaters[fj, 13].ToString("f5");
                        rtb.AppendText(A_str + "\n");
                        rtb.AppendText("\n");
                    }
                }
                else OutputRegressEcof(rtb, m_iCurrentRegressCurve);
            }
        }
        // ------------------------------------------------------------
        private void OutputRegressEcof(RichTextBox rtb, int FunctionsN)
        {
            int fi;
            double b;
            // tt is this function's RegressY0 minus fh0, and most cases print it as s0. Case 7
            // folds fh0 into a instead, and cases 12 and 13 print -fh0 as s0.
            double tt = (RegressY0[FunctionsN] - m_MapParameters.fh0);
            string A_str, BB_str;
            // Each case prints the name and coefficients of one function number. Many coefficients
            // are printed negated, so the displayed sign is the opposite of the stored one.
            // Function numbers without a case, including 19, append nothing.
            switch (FunctionsN)
            {
                case 0:
                    rtb.AppendText("直线方程:\n");
                    // The intercept is rebuilt from tt, the stored constant and the slope times
                    // the X origin. For example, tt 5, constant 1, slope 0.2 and RegressX0[0] = 10
                    // give b = 5 - 1 - 2 = 2, and k is shown as -0.2.
                    b = tt - m_fFunctionsParamaters[0, 2] - m_fFunctionsParamaters[0, 1] * RegressX0[0];
                    A_str = " k=" + (-m_fFunctionsParamaters[0, 1]).ToString("f5") + ",  b=" + b.ToString("f3");
                    rtb.AppendText(A_str + "\n");
                    break;
                case 1:
                    rtb.AppendText("幂函数:\n");
                    A_str = "s0=" + (tt).ToString("f3") + ", t0=" + RegressX0[1].ToString("f5") + ", a=" + (-m_fFunctionsParamaters[1, 1]).ToString("f5") + ", m=" + m_fFunctionsParamaters[1, 2].ToString("f5");
                    rtb.AppendText(A_str + "\n");
                    break;
                case 2:
                    rtb.AppendText("幂函数(S):\n");
                    A_str = "s0=" + (tt).ToString("f3") + ", t0=" + RegressX0[2].ToString("f5") + ", a=" + (-m_fFunctionsParamaters[2, 1]).ToString("f5") + ", b=" + m_fFunctionsParamaters[2, 2].ToString("f5") + ", m=" + m_fFunctionsParamaters[2, 3].ToString("f5");
                    rtb.AppendText(A_str + "\n");
                    break;
                case 3:
                    rtb.AppendText("指数函数(1):\n");
                    A_str = "s0=" + (tt).ToString("f3") + ", a=" + (-m_fFunctionsParamaters[3, 1]).ToString("f5") + ", m=" + m_fFunctionsParamaters[3, 2].ToString("f5");
                    rtb.AppendText(A_str + "\n");
                    break;
                case 4:
                    rtb.AppendText("指数函数(2):\n");
                    A_str = "s0=" + (tt).ToString("f3") + ", t0=" + RegressX0[4].ToString("f5") + ", a=" + (-m_fFunctionsParamaters[4, 1]).ToString("f5") + ", m=" + m_fFunctionsParamaters[4, 2].ToString("f5");
                    rtb.AppendText(A_str + "\n");
                    break;
                case 5:
                    rtb.AppendText("指数函数(S1):\n");
                    A_str = "s0=" + (tt).ToString("f3") + ", a=" + (-m_fFunctionsParamaters[5, 1]).ToString("f5") + ", b=" + m_fFunctionsParamaters[5, 2].ToString("f5") + ", m=" + m_fFunctionsParamaters[5, 3].ToString("f5");
                    rtb.AppendText(A_str + "\n");
                    break;
                case 6:
                    rtb.AppendText("指数函数(S2):\n");
                    A_str = "s0=" + (tt).ToString("f3") + ", t0=" + RegressX0[6].ToString("f5") + ", a=" + (-m_fFunctionsParamaters[6, 1]).ToString("f5") + ", b=" + (-m_fFunctionsParamaters[6, 2]).ToString("f5");
                    rtb.AppendText(A_str + "\n");
                    break;
                case 7:
                    rtb.AppendText("对数函数(1):\n");
                    // Here a is the negated stored constant minus fh0, and no s0 is printed.
                    A_str = "a=" + (-m_fFunctionsParamaters[7, 1] - m_MapParameters.fh0).ToString("f5") + ", b=" + (-m_fFunctionsParamaters[7, 2]).ToString("f5") + ", t0=" + RegressX0[7].ToString("f5");
                    rtb.AppendText(A_str + "\n");
                    break;
                case 8:
                    rtb.AppendText("对数函数(2):\n");
                    A_str = "s0=" + (tt).ToString("f3") + ", a=" + (-m_fFunctionsParamaters[8, 2]).ToString("f5") + ", t0=" + RegressX0[8].ToString("f5");
                    rtb.AppendText(A_str + "\n");
                    break;
                case 9:
                    rtb.AppendText("双曲线函数(1):\n");
                    A_str = "s0=" + (tt).ToString("f3") + ", t0=" + RegressX0[9].ToString("f5") + ", a=" + (-m_fFunctionsParamaters[9, 1]).ToString("f5") + ", b=" + (-m_fFunctionsParamaters[9, 2]).ToString("f5");
                    rtb.AppendText(A_str + "\n");
                    break;
                case 10:
                    rtb.AppendText("双曲线函数(2):\n");
                    A_str = "s0=" + (tt).ToString("f5") + ", t0=" + RegressX0[10].ToString("f5") + ", a=" + (-m_fFunctionsParamaters[10, 1]).ToString("f5") + ", b=" + m_fFunctionsParamaters[10, 2].ToString("f5");
                    rtb.AppendText(A_str + "\n");
                    break;
                case 11:
                    rtb.AppendText("最大值函数:\n");
                    A_str = "s0=" + (tt).ToString("f3") + ", t0=" + RegressX0[11].ToString("f5") + ", a=" + (-m_fFunctionsParamaters[11, 1]).ToString("f5") + ", m=" + m_fFunctionsParamaters[11, 2].ToString("f5");
                    rtb.AppendText(A_str + "\n");
                    break;
                case 12:
                    rtb.AppendText("指数饱和函数:\n");
                    // This case prints s0 as -fh0 alone rather than tt, as the polynomial case
                    // below also does.
                    A_str = "s0=" + (-m_MapParameters.fh0).ToString("f3") + ", t0=" + RegressX0[12].ToString("f5") + ", a=" + (-m_fFunctionsParamaters[12, 1]).ToString("f5") + ", m=" + m_fFunctionsParamaters[12, 2].ToString("f5");
                    rtb.AppendText(A_str + "\n");
                    break;
                case 13:
                    A_str = "幂级数(多项式)(" + m_iPolyEcof.ToString("d") + "次):";
                    rtb.AppendText(A_str + "\n");
                    A_str = "s0=" + (-m_MapParameters.fh0).ToString("f3");
                    rtb.AppendText(A_str + "\n");
                    BB_str = "";
                    // A polynomial of degree n has n + 1 coefficients, so degree 3 prints a0 to a3
                    // on one line, each negated.
                    for (fi = 0; fi < m_iPolyEcof + 1; fi++)
                    {
                        A_str = "a" + fi.ToString() + "=" + (-m_fPoly[fi]).ToString("f5") + "   ";
                        BB_str += A_str;
                    }
                    rtb.AppendText(BB_str + "\n");
                    break;
                case 14:
                    A_str = "富立叶级数(" + m_iFourierEcof.ToString("d") + "次):";
                    rtb.AppendText(A_str + "\n");
                    BB_str = " ";
                    // A Fourier series of order n has 2n + 1 coefficients, so order 2 prints a0 to
                    // a4; these are not negated.
                    for (fi = 0; fi < m_iFourierEcof * 2 + 1; fi++)
                    {
                        A_str = " a" + fi.ToString() + "=" + m_fFourier[fi].ToString("f3") + "   ";
                        BB_str += A_str;
                    }
                    rtb.AppendText(BB_str + "\n");
                    break;
                case 19:
                    break;
            }
        }
        // ---------------------------------------------
        private void DeleteCurrentRegress_Click(object sender, EventArgs e)
        {
            // Removes the current regression curve from m_iRegressDrawingList and from comboBox1,
            // keeping their positions aligned, then repaints the map.
            int i, j;
            // Deleting the combined function drops only its combo entry, slot 19 and its
            // configuration flag. The single curves stay, and the first of them becomes current.
            if (m_iCurrentRegressCurve == 19)
            {
                i = comboBox1.Items.IndexOf("综合函数");
                if (i >= 0) comboBox1.Items.RemoveAt(i);
                m_iCurrentRegressCurve = m_iRegressDrawingList[0];
                comboBox1.SelectedIndex = 0;
                m_iRegressDrawingList[19] = -1;
                m_MapParameters.LineMapCfg.ThisCfg.m_bRegressFunction[19] = false;
            }
            else
            {
                // Only slots 0 to 18 hold single functions, and only the first slot matching the
                // current curve is removed.
                for (i = 0; i < 19; i++)
                {
                    if (m_iCurrentRegressCurve == m_iRegressDrawingList[i])
                    {
                        // Shifting the later slots down keeps the list packed at the front. For
                        // example, 2,5,7,-1 with current curve 5 becomes 2,7,-1,-1, and combo item
                        // 1 is removed to match.
                        for (j = i; j < 18; j++) m_iRegressDrawingList[j] = m_iRegressDrawingList[j + 1];
                        m_iRegressDrawingList[18] = -1;
                        comboBox1.Items.RemoveAt(i);
                        // With more than two items left, the combined entry, if present, still has
                        // at least two single curves behind it. It is kept, and
                        // RegressFunctions(19) is run again over the shorter list.
                        if (comboBox1.Items.Count > 2)
                        {
                            if (m_iRegressDrawingList[19] == 19) RegressFunctions(19);
                            m_iCurrentRegressCurve = m_iRegressDrawingList[0];
                            comboBox1.SelectedIndex = 0;
                        }
                        else if (comboBox1.Items.Count >= 1)
                        {
                            // With one or two items left, the combined entry is removed together
                            // with slot 19 and its configuration flag, and the first slot becomes
                            // the current curve.
                            if (m_iRegressDrawingList[19] == 19)
                            {
                                j = comboBox1.Items.IndexOf("综合函数");
                                if (j >= 0) comboBox1.Items.RemoveAt(j);
                                m_iCurrentRegressCurve = m_iRegressDrawingList[0];
                                comboBox1.SelectedIndex = 0;
                                m_iRegressDrawingList[19] = -1;
                                m_MapParameters.LineMapCfg.ThisCfg.m_bRegressFunction[19] = false;
                            }
                            m_iCurrentRegressCurve = m_iRegressDrawingList[0];
                            comboBox1.SelectedIndex = 0;
                        }
                        else if (comboBox1.Items.Count == 0)
                        {
                            // With no items left, the combo is hidden, the combined flags are
                            // cleared and the current curve becomes -100. Clearing bHaveRegressed
                            // also stops the hover hit test in pictureBox1_MouseMove.
                            comboBox1.Visible = false;
                            m_iRegressDrawingList[19] = -1;
                            m_MapParameters.LineMapCfg.ThisCfg.m_bRegressFunction[19] = false;
                            m_iCurrentRegressCurve = -100;
                            m_MapParameters.bHaveRegressed = false;
                        }
                        break;
                    }
                }
            }
            // The map is repainted on every path, including when no slot matched.
            pictureBox1.Invalidate();
        }
        // ---------------------------------------------
        private void OnlyDrawingCurrentRegress_Click(object sender, EventArgs e)
        {
            // The check mark is toggled here in code. While it is on, mouse moves no longer change
            // the current curve.
            OnlyDrawingCurrentRegress.Checked = !OnlyDrawingCurrentRegress.Checked;
            pictureBox1.Invalidate();
        }
        // ------------------------------------------------
        private void ViewDataFile1_Click(object sender, EventArgs e)
        {
            string curCommand = ViewDataFile1.Text;
            // The detail window's title is the part of the menu text between the first colon and
            // any second colon.
            string[] commandStr = curCommand.Split(new char[] { ':' });
            TTimesDate CurDataTD, FromDataTD, BeforeDataTd;
            ComboBoxItem curItem;
            // Each combo item's Value holds a TTimesDate. The period numbers (TimesN) of the
            // selected current, from and before entries are passed to the detail form.
            curItem = (ComboBoxItem)comboBox6.Items[comboBox6.SelectedIndex];
            CurDataTD = (TTimesDate)curItem.Value;
            curItem = (ComboBoxItem)comboBox3.Items[comboBox3.SelectedIndex];
            FromDataTD = (TTimesDate)curItem.Value;
            curItem = (ComboBoxItem)comboBox4.Items[comboBox4.SelectedIndex];
            BeforeDataTd = (TTimesDate)curItem.Value;
            ST_PointDataDetailForm f = new ST_PointDataDetailForm(m_cSTPjsData, m_cTCB, m_pSysconfig, m_pPointData, m_iMapType, CurDataTD.ThisTD.TimesN, FromDataTD.ThisTD.TimesN, BeforeDataTd.ThisTD.TimesN);
            f.Text = commandStr[1];
            f.m_cDataFileName = m_cDataFileName;
            f.m_cSheetName = m_cSheetName;
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
            f.ShowDialog();
            f.Dispose();
        }
        // ------------------------------------------
        private void MapCfg_Click(object sender, EventArgs e)
        {
            TLineMapCfgFrom f = new TLineMapCfgFrom(m_pLineMapCfg, m_iMapType);
            f.Text = "绘图配置";
            // Only an OK result counts as a change. It sets m_bLoadFile, marks the project data
            // unsaved and repaints the map; any other result touches none of these.
            if (f.ShowDialog() == DialogResult.OK)
            {
                m_bLoadFile = true;
                m_cSTPjsData.bSTDataSaved = false;
                pictureBox1.Invalidate();
            }
            f.Dispose();
        } // ----------------------------
        private void pictureBox1_MouseWheel(object sender, MouseEventArgs e)
        {
            // The wheel delta becomes the dy of a zoom step (mode 2), where dx is not used.
            MouseDownAndDrag(2, 0, e.Delta, e.X, e.Y);
        }
        // ----------------------------
        private void MouseDownAndDrag(int iMZ, int dx, int dy, int mousex, int mousey)
        {
            // m_bReset is set for both panning and zooming.
            m_bReset = true;
            switch (iMZ)
            {
                // Pan: the offsets move against the drag deltas. pictureBox1_MouseMove passes the
                // change since the last recorded mouse position.
                case 1:
                    m_iDx = m_iDx - dx;
                    m_iDy = m_iDy - dy;
                    pictureBox1.Invalidate();
                    break;
                case 2:
                    double f, g, h, h_shift;
                    int newx, newy;
                    h_shift = 0;
                    // When only the loads line type is drawn, the vertical origin is raised by the
                    // height of the loads band, (iMaxT - iMinT) * fDrawingScaleT. The fixed point
                    // is therefore measured from iInnerTop - h_shift.
                    if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine && m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                        h_shift = (m_MapParameters.iMaxT - m_MapParameters.iMinT) * m_MapParameters.fDrawingScaleT;

                    // g and h turn the cursor position into map units before the scales change, so
                    // the same map point can be found again afterwards.
                    g = (mousex - m_MapParameters.iInnerLeft) / m_MapParameters.fDrawingScaleD;
                    h = (mousey - m_MapParameters.iInnerTop + h_shift) / m_MapParameters.fDrawingScaleH;

                    // Size limits override the wheel direction. A map above m_iMaxMapSize in
                    // either dimension can only shrink (dy forced positive), and one below
                    // m_iMinMapSize can only grow.
                    if (m_pCommonMessage.iMapWidth > m_pFun.m_iMaxMapSize || m_pCommonMessage.iMapHeight > m_pFun.m_iMaxMapSize) dy = Math.Abs(dy);
                    else if (m_pCommonMessage.iMapWidth < m_pFun.m_iMinMapSize || m_pCommonMessage.iMapHeight < m_pFun.m_iMinMapSize) dy = -Math.Abs(dy);

                    f = m_MapParameters.fDrawingScaleD;
                    // The new scale is old * (1 - dy / 500). For example, a delta of 120 on scale
                    // 2 gives 2 - 0.48 = 1.52, and -120 gives 2.48. The result is then held at or
                    // above m_fMinMapScale.
                    m_MapParameters.fDrawingScaleD = m_MapParameters.fDrawingScaleD - dy / 500.0 * m_MapParameters.fDrawingScaleD;
                    if (m_MapParameters.fDrawingScaleD < m_pFun.m_fMinMapScale) m_MapParameters.fDrawingScaleD = m_pFun.m_fMinMapScale;
                    // f is the ratio actually applied after clamping. The height scale, and the
                    // loads scale when loads are drawn, change by that same factor, so the
                    // proportions stay fixed.
                    f = m_MapParameters.fDrawingScaleD / f;
                    m_MapParameters.fDrawingScaleH = m_MapParameters.fDrawingScaleH * f;
                    if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine) m_MapParameters.fDrawingScaleT = m_MapParameters.fDrawingScaleT * f;

                    // Finds where the map point that was under the cursor lands at the new scale.
                    // With f = 1, newx and newy equal the mouse position.
                    newx = (int)(m_MapParameters.iInnerLeft + g * m_MapParameters.fDrawingScaleD);
                    newy = (int)(m_MapParameters.iInnerTop - h_shift + h * m_MapParameters.fDrawingScaleH);
                    // The offsets shift by how far that point moved, so it stays under the cursor.
                    // For example, with the cursor 100 pixels right of iInnerLeft and scale 2 to
                    // 1.52, g = 50, newx is 76 pixels right and m_iDx changes by -24.
                    m_iDx += newx - mousex;
                    m_iDy += newy - mousey;
                    pictureBox1.Invalidate();
                    break;
            }
        } // -------------------------------
        private void CatchCurveLines()
        {
            // m_bResetFromCatch is false while this method may change the combo selection, and
            // every exit sets it back to true.
            m_bResetFromCatch = false;
            int i;
            // All 20 slots are tried, slot 19 being the combined function. The first curve within
            // reach wins, so earlier slots take priority where curves overlap.
            for (i = 0; i < 20; i++)
            {
                if (m_iRegressDrawingList[i] < 0) continue;
                if (CatchRegressFunctionsCurve(m_iRegressDrawingList[i]))
                {
                    m_iCurrentRegressCurve = m_iRegressDrawingList[i];
                    // The combined curve is selected by its combo text, because its slot number is
                    // not its combo index. Single curves use their slot number as the combo index.
                    if (m_iCurrentRegressCurve == 19) comboBox1.SelectedIndex = comboBox1.Items.IndexOf("综合函数");
                    else comboBox1.SelectedIndex = i;
                    m_bResetFromCatch = true;
                    return;
                }
            }
            // Speed curves are tested only when no settlement curve was hit and the speed-curve
            // option is on.
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bRegressSettlementSpeedCurve)
            {
                for (i = 0; i < 20; i++)
                {
                    if (m_iRegressDrawingList[i] < 0) continue;
                    if (CatchRegressFunctionsSpeedCurve(m_iRegressDrawingList[i]))
                    {
                        m_iCurrentRegressCurve = m_iRegressDrawingList[i];
                        if (m_iCurrentRegressCurve == 19) comboBox1.SelectedIndex = comboBox1.Items.IndexOf("综合函数");
                        else comboBox1.SelectedIndex = i;
                        m_bResetFromCatch = true;
                        return;
                    }
                }
            }
            m_bResetFromCatch = true;
        }
        // --------------------------------
        private bool CatchRegressFunctionsCurve(int FunctionsN)
        {
            // One-element arrays receive the computed point, which is read back from element 0.
            double[] x2 = new double[1];
            double[] y2 = new double[1];
            int xi;
            // The curve is sampled from m_iStartDrawingDays to m_iEndDrawingDays inclusive,
            // stepping by m_fDrawingStep truncated to an integer. A hit is any sample closer than
            // 4 pixels to the last recorded mouse position.
            for (xi = m_iStartDrawingDays; xi < m_iEndDrawingDays + 1; xi += (int)m_fDrawingStep)
            {
                FromDaysGetCurveXY(FunctionsN, xi, x2, y2);
                if (Math.Sqrt((m_iMouseX - x2[0]) * (m_iMouseX - x2[0]) + (m_iMouseY - y2[0]) * (m_iMouseY - y2[0])) < 4)
                {
                    return true;
                }
            }
            return false;
        }
        // ----------------------------------------
        // ------------------------------------------------
        private bool CatchRegressFunctionsSpeedCurve(int FunctionsN)
        {
            double[] x2 = new double[1];
            double[] y2 = new double[1];
            int xi;
            for (xi = m_iStartDrawingDays; xi < m_iEndDrawingDays + 1; xi += (int)m_fDrawingStep)
            {
                // Runs the same sampling and distance test against the speed curve's points.
                FromDaysGetSpeedCurveXY(FunctionsN, xi, x2, y2);
                if (Math.Sqrt((m_iMouseX - x2[0]) * (m_iMouseX - x2[0]) + (m_iMouseY - y2[0]) * (m_iMouseY - y2[0])) < 4)
                {
                    return true;
                }
            }
            return false;
        }
        // -----------------------------
        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            // Focus is taken on every move because WinForms sends wheel events to the focused
            // control.
            if (!pictureBox1.Focused) pictureBox1.Focus();
            if (e.Button == MouseButtons.Left)
            {
                // Moves under 2 pixels on both axes are ignored and the stored position is kept.
                // Small movements therefore add up until they pass the threshold.
                if (Math.Abs(e.X - m_iMouseX) < 2 && Math.Abs(e.Y - m_iMouseY) < 2) return;
                MouseDownAndDrag(1, e.X - m_iMouseX, e.Y - m_iMouseY, e.X, e.Y);
                m_iMouseX = e.X;
                m_iMouseY = e.Y;
            }
            else
            {
                m_iMouseX = e.X;
                m_iMouseY = e.Y;
                // Hover hit-testing needs an existing regression and is turned off while only the
                // current curve is drawn.
                if (!m_MapParameters.bHaveRegressed) return;
                if (OnlyDrawingCurrentRegress.Checked) return;
                int oldcu = m_iCurrentRegressCurve;
                CatchCurveLines();
                // The map is redrawn at once only when the hit test picked a different, valid
                // curve. Moves that hit nothing leave the current curve and the picture unchanged.
                if (oldcu != m_iCurrentRegressCurve)
                {
                    if (m_iCurrentRegressCurve >= 0)
                    {
                        pictureBox1.Refresh();
                    }
                }
            }
        }
        // ---------------------------
        // -------------------------------
        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            // Mono paints no form covered by its controls, so the first picture paint runs the form's.
            if (m_pLineMapCfg == null) TSTLineMapForm_Paint(sender, e);
            // Still null means no configuration could be loaded, so nothing is drawn.
            if (m_pLineMapCfg == null) return;
            Graphics g = e.Graphics;
            // Canvas type 1 draws into m_Bitmap instead of the control's surface.
            if (m_iCanvasType == 1) g = Graphics.FromImage(m_Bitmap);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
            // The DPI read here feeds the scale ratios printed by OutputSettlementInformation.
            m_fDpiX = g.DpiX;
            m_fDpiY = g.DpiY;

            SetAndDrawLines(g);

            // Both flags are cleared after every completed draw.
            m_bAdjustFormSize = false;
            m_bDxfPaint = false;
        }
        // ----------------------------------------------------
        // ---------------------------------
        private void TSTLineMapForm_Paint(object sender, PaintEventArgs e)
        {
            // Records the map type in the shared message object, then looks up the current
            // building and layer node and record from it.
            m_pCommonMessage.iCurrentMapType = m_iMapType;
            m_cTCBNode = m_pFun.GetTCBNode(m_pCommonMessage.CurrentBuildingNode, m_pCommonMessage.CurrentBuildingLayerNode);
            m_cTCB = m_pFun.GetTCB(m_pCommonMessage.CurrentBuilding, m_pCommonMessage.CurrentBuildingLayer);

            if (m_cTCB != null)
            {
                m_pSysconfig = m_pCommonMessage.CurrentProject.Cfg;
                // The line-map configuration is loaded only when a record was found. Otherwise
                // m_pLineMapCfg keeps its value, which pictureBox1_Paint checks afterwards.
                m_pLineMapCfg = m_pFun.GetALineMapCfg(m_pSysconfig, 13, m_iMapType);
            }
            if (!TestCurrentNode()) return;
        }
    }
}
