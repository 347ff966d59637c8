/*
 * Builds a text summary of the current axial-force line map in a RichTextBox, and handles the
 * mouse, menu and combo-box events that pan, zoom, pick and delete fitted regression curves. Most
 * handlers only change m_MapParameters, the regression lists or the load flags and then call
 * pictureBox1.Invalidate, so the drawing happens later in pictureBox1_Paint through
 * SetAndDrawLines. m_iRegressDrawingList holds the indices of the curves on show, with -1 in empty
 * slots and slot 19 kept for the combined function. m_iCurrentRegressCurve names the selected
 * curve and is kept in step with comboBox1's selection. The form's own Paint handler loads the
 * building, system config and line-map config that pictureBox1_Paint needs before it can draw
 * anything.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using System.Data.OleDb;


namespace Settlement10x
{
    public partial class ZCZL_LineMapForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Rebuilds the text from scratch: the map name, the period range, the two drawing scales,
        /// one line per statistic, then the slope lines for map type 1 and the regression block
        /// when bCanNoteRegress is set. Each statistic record carries the period it came from in
        /// iTimes. When iTimes is 0 there is no value, and the line ends in ---- instead of a
        /// number.
        /// </summary>
        private void OutputSettlementInformation(System.Windows.Forms.RichTextBox rtb)
        {//输出绘图结果给用户
            int i, j;
            string s, s1;
            TMapParameters pMap = m_MapParameters;
            rtb.Clear();
            //绘图比例信息
            GetSettlementMapName();
            rtb.AppendText(m_cMapName + "\n");
            s1 = m_pFun.GetDateString1(pMap.LineMapCfg.ThisCfg.m_iMapNoteDateType, pMap.iStartHDay, 0);
            s = "支撑轴力变化计算从" + s1 + "(第" + pMap.iStartHTimes.ToString() + "期)开始.绘图从第" + pMap.iFromTimes.ToString() + "期到第" + pMap.iToTimes.ToString() + "期.";
            rtb.AppendText(s + "\n");
            // m_fDpiX / 25.4 turns screen DPI into pixels per millimetre. Dividing by the
            // horizontal scale and the date-interval coefficient gives the printed ratio. For
            // example, 96 dpi, fDrawingScaleD 2 and a coefficient of 1 give 3.78 / 2 = 1.89,
            // printed as 1:1.89. m_fDpiX is the value recorded by the last pictureBox1_Paint.
            s = "时间比例 1:" + (m_fDpiX / 25.4 / pMap.fDrawingScaleD / m_pFun.GetMapNoteDateInteverCof(pMap.LineMapCfg.ThisCfg.m_iMapNoteDateType)).ToString("f2");
            rtb.AppendText(s + "\n");
            // Same conversion for the vertical scale fDrawingScaleH, with one decimal place and no
            // date coefficient.
            s = "支撑轴力比例 1:" + (m_fDpiX / 25.4 / pMap.fDrawingScaleH).ToString("f1");
            rtb.AppendText(s + "\n");

            if (pMap.TMap_H.iTimes == 0)
            {
                s = "累计" + pMap.cHUnit + "变化----";
            }
            else
            {
                // MyFloatToStr00 gets the raw value, the unit factor chosen by m_iMapNoteHUnit and
                // the decimal count from m_iMapNoteHDot. The period number is appended in
                // brackets.
                s1 = m_pFun.MyFloatToStr00(pMap.TMap_H.fValue, m_pFun.fUnitParameter[pMap.LineMapCfg.ThisCfg.m_iMapNoteHUnit], pMap.LineMapCfg.ThisCfg.m_iMapNoteHDot);
                s = "累计" + pMap.cHUnit + "变化:" + s1 + "(" + pMap.TMap_H.iTimes.ToString() + ")";
            }
            rtb.AppendText(s + "\n");

            if (pMap.TMap_HSpeed.iTimes == 0)
            {
                s = "累计" + pMap.cHUnit + "变化速度:----";
            }
            else
            {
                // Speed values are multiplied by fSpeedEcof before formatting, use m_iSpeedDot
                // decimals, and have cSpeedUnit written after the number. The same rule holds for
                // every speed line below.
                s1 = m_pFun.MyFloatToStr00(pMap.TMap_HSpeed.fValue*pMap.fSpeedEcof, m_pFun.fUnitParameter[pMap.LineMapCfg.ThisCfg.m_iMapNoteHUnit], pMap.LineMapCfg.ThisCfg.m_iSpeedDot);
                s = "累计" + pMap.cHUnit + "变化速度:" + s1 + pMap.cSpeedUnit + "(" + pMap.TMap_HSpeed.iTimes.ToString() + ")";
            }
            rtb.AppendText(s + "\n");

            if (pMap.TMap_MaxH.iTimes == 0)
            {
                s = "最大" + pMap.cHUnit + ":----";
            }
            else
            {
                s1 = m_pFun.MyFloatToStr00(pMap.TMap_MaxH.fValue, m_pFun.fUnitParameter[pMap.LineMapCfg.ThisCfg.m_iMapNoteHUnit], pMap.LineMapCfg.ThisCfg.m_iMapNoteHDot);
                s = "最大" + pMap.cHUnit + ":" + s1 + "(" + pMap.TMap_MaxH.iTimes.ToString() + ")";
            }
            rtb.AppendText(s + "\n");

            if (pMap.TMap_MaxHSpeed.iTimes == 0)
            {
                s = "最大" + pMap.cHUnit + "变化速度:----";
            }
            else
            {
                s1 = m_pFun.MyFloatToStr00(pMap.TMap_MaxHSpeed.fValue * pMap.fSpeedEcof, m_pFun.fUnitParameter[pMap.LineMapCfg.ThisCfg.m_iMapNoteHUnit], pMap.LineMapCfg.ThisCfg.m_iSpeedDot);
                s = "最大" + pMap.cHUnit + "变化速度:" + s1 + pMap.cSpeedUnit + "(" + pMap.TMap_MaxHSpeed.iTimes.ToString() + ")";
            }
            rtb.AppendText(s + "\n");

            if (pMap.TMap_MaxTimeH.iTimes == 0)
            {
                s = "最大本期" + pMap.cHUnit + "变化:----";
            }
            else
            {
                s1 = m_pFun.MyFloatToStr00(pMap.TMap_MaxTimeH.fValue, m_pFun.fUnitParameter[pMap.LineMapCfg.ThisCfg.m_iMapNoteHUnit], pMap.LineMapCfg.ThisCfg.m_iMapNoteHDot);
                s = "最大本期" + pMap.cHUnit + "变化:" + s1 + "(" + pMap.TMap_MaxTimeH.iTimes.ToString() + ")";
            }
            rtb.AppendText(s + "\n");

            if (pMap.TMap_MaxTimeHSpeed.iTimes == 0)
            {
                s = "最大本期" + pMap.cHUnit + "变化速度:----";
            }
            else
            {
                s1 = m_pFun.MyFloatToStr00(pMap.TMap_MaxTimeHSpeed.fValue * pMap.fSpeedEcof, m_pFun.fUnitParameter[pMap.LineMapCfg.ThisCfg.m_iMapNoteHUnit], pMap.LineMapCfg.ThisCfg.m_iSpeedDot);
                s = "最大本期" + pMap.cHUnit + "变化速度:" + s1+pMap.cSpeedUnit + "(" + pMap.TMap_MaxTimeHSpeed.iTimes.ToString() + ")";
            }
            rtb.AppendText(s + "\n");



            if (pMap.TMap_LastTimesH.iTimes == 0)
            {
                s = "最后一期" + pMap.cHUnit + ":----";
            }
            else
            {
                s1 = m_pFun.MyFloatToStr00(pMap.TMap_LastTimesH.fValue, m_pFun.fUnitParameter[pMap.LineMapCfg.ThisCfg.m_iMapNoteHUnit], pMap.LineMapCfg.ThisCfg.m_iMapNoteHDot);
                s = "最后一期" + pMap.cHUnit + ":" + s1 + "(" + pMap.TMap_LastTimesH.iTimes.ToString() + ")";
            }
            rtb.AppendText(s + "\n");

            if (pMap.TMap_LastTimesHSpeed.iTimes == 0)
            {
                s = "最后一期" + pMap.cHUnit + "变化速度:----";
            }
            else
            {
                s1 = m_pFun.MyFloatToStr00(pMap.TMap_LastTimesHSpeed.fValue * pMap.fSpeedEcof, m_pFun.fUnitParameter[pMap.LineMapCfg.ThisCfg.m_iMapNoteHUnit], pMap.LineMapCfg.ThisCfg.m_iSpeedDot);
                s = "最后一期" + pMap.cHUnit + "变化速度:" + s1 + pMap.cSpeedUnit + "(" + pMap.TMap_LastTimesHSpeed.iTimes.ToString() + ")";
            }
            rtb.AppendText(s + "\n");


            // Slope lines appear only when m_iMapType is 1. They are scaled by fTitlEcof and
            // passed a unit factor of 1, so the H unit setting does not change them, and they use
            // m_iClinDot decimals.
            if (m_iMapType == 1)
            {
                if (pMap.TMap_HTitl.iTimes == 0)
                {
                    s = "累计斜率:----";
                }
                else
                {
                    s1 = m_pFun.MyFloatToStr00(pMap.TMap_HTitl.fValue * pMap.fTitlEcof, 1, pMap.LineMapCfg.ThisCfg.m_iClinDot);
                    s = "累计斜率:" + s1 + pMap.cTitlUnit + "(" + pMap.TMap_HTitl.iTimes.ToString() + ")";
                }
                rtb.AppendText(s + "\n");

                if (pMap.TMap_MaxHTitl.iTimes == 0)
                {
                    s = "最大斜率:----";
                }
                else
                {
                    s1 = m_pFun.MyFloatToStr00(pMap.TMap_MaxHTitl.fValue * pMap.fTitlEcof, 1, pMap.LineMapCfg.ThisCfg.m_iClinDot);
                    s = "最大斜率:" + s1 + pMap.cTitlUnit + "(" + pMap.TMap_MaxHTitl.iTimes.ToString() + ")";
                }
                rtb.AppendText(s + "\n");

                if (pMap.TMap_LastTimesHTitl.iTimes == 0)
                {
                    s = "最后一期斜率:----";
                }
                else
                {
                    s1 = m_pFun.MyFloatToStr00(pMap.TMap_LastTimesHTitl.fValue * pMap.fTitlEcof, 1, pMap.LineMapCfg.ThisCfg.m_iClinDot);
                    s = "最后一期斜率:" + s1 + pMap.cTitlUnit + "(" + pMap.TMap_LastTimesHTitl.iTimes.ToString() + ")";
                }
                rtb.AppendText(s + "\n");


                if (pMap.TMap_MaxTimeHTitl.iTimes == 0)
                {
                    s = "最大期斜率:----";
                }
                else
                {
                    s1 = m_pFun.MyFloatToStr00(pMap.TMap_MaxTimeHTitl.fValue * pMap.fTitlEcof, 1, pMap.LineMapCfg.ThisCfg.m_iClinDot);
                    s = "最大期斜率:" + s1 + pMap.cTitlUnit + "(" + pMap.TMap_MaxTimeHTitl.iTimes.ToString() + ")";
                }
                rtb.AppendText(s + "\n");

            }

            // The regression block needs bCanNoteRegress. The function name is followed by the
            // period range the fit was made over.
            if (pMap.bCanNoteRegress)
            {
                s = "回归分析:" + pMap.cRegressFunctionName + "(" + pMap.iRegressStartTimes.ToString() + "-" + pMap.iRegressEndTimes.ToString() + "期)";
                rtb.AppendText(s + "\n");
                
                // fRegressM0 is divided by 1000 before the H unit factor is applied, and the bare
                // unit cOnlyHUnit is appended.
                s1 = m_pFun.MyFloatToStr00(pMap.fRegressM0 / 1000, m_pFun.fUnitParameter[pMap.LineMapCfg.ThisCfg.m_iMapNoteHUnit],pMap.LineMapCfg.ThisCfg.m_iMapNoteHDot);
                s = "回归标准差:m0=±" + s1+pMap.cOnlyHUnit;
                rtb.AppendText(s + "\n");

                s = "相关系数:r=" + pMap.fRegressR.ToString("f3");
                rtb.AppendText(s + "\n");

                s = "显著性检验:F=" + pMap.fRegressF.ToString("f3");
                rtb.AppendText(s + "\n");

                // Prediction lines and coefficients are written only when bPrefictSpeedDateOk is
                // set. Without it, the block ends after the F statistic.
                if (pMap.bPrefictSpeedDateOk)
                {
                    s = m_pFun.GetPrefictSpeedDateString(pMap);
                    rtb.AppendText(s + "\n");
                    s = m_pFun.GetPrefictHString(pMap);
                    rtb.AppendText(s + "\n");

                    rtb.AppendText("");
                    s = "回归方程系数(沉降量单位为mm):";
                    rtb.AppendText(s + "\n");
                    rtb.AppendText("");
                    //回归方程系数
                    if (m_iCurrentRegressCurve == 19)
                    {//综合函数
                        s = "综合函数:";
                        rtb.AppendText(s + "\n");
                        // For the combined function, walks the first 19 slots, skips -1 entries,
                        // and prints each member curve's coefficients. It then prints that curve's
                        // own statistics from columns 6, 12 and 13 of m_fFunctionsParamaters,
                        // which are labelled as standard deviation, r and F.
                        for (i = 0; i < 19; i++)
                        {
                            if (m_iRegressDrawingList[i] < 0)
                                continue;
                            j = m_iRegressDrawingList[i];
                            
                            OutputRegressEcof(rtb, j);

                            s = "回归标准差:m0=±" + m_fFunctionsParamaters[j, 6].ToString("f5")+pMap.cOnlyHUnit;
                            rtb.AppendText(s + "\n");

                            s = "相关系数:r=" + m_fFunctionsParamaters[j, 12].ToString("f3");
                            rtb.AppendText(s + "\n");

                            s = "显著性检验:F=" + m_fFunctionsParamaters[j, 13].ToString("f5");
                            rtb.AppendText(s + "\n");

                            rtb.AppendText("\n");

                        }
                    }
                    else
                    {
                        OutputRegressEcof(rtb, m_iCurrentRegressCurve);
                    }
                }
            }
            return;
        }
        /// <summary>
        /// Writes the label and coefficients of one fitted function chosen by FunctionsN, reading
        /// its row of m_fFunctionsParamaters and its entries in RegressX0 and RegressY0. Cases 0 to
        /// 14 write text. 19 and any value not in the switch write nothing. Many coefficients are
        /// printed negated, so any change to how the fit stores its parameters must keep these
        /// signs in step.
        /// </summary>
        private void OutputRegressEcof(System.Windows.Forms.RichTextBox rtb, int FunctionsN)
        {
            int i;
            double fa;
            // fa1 is this function's RegressY0 less the base value fh0, and most cases print it as
            // s0. For example, RegressY0 12.5 and fh0 2 print s0=10.500.
            double fa1 = RegressY0[FunctionsN] - m_MapParameters.fh0;
            string s;
            switch (FunctionsN)
            {
                case 0:
                    {//直线方程
                        rtb.AppendText("直线方程:\n");
                        // The intercept folds the fitted constant and the X origin into fa1.
                        // Example: fa1 10, p[0,2] 1, p[0,1] 0.5 and RegressX0[0] 4 give b = 10 - 1
                        // - 0.5*4 = 7.000 and k=-0.50000.
                        fa = fa1 - m_fFunctionsParamaters[0, 2] - m_fFunctionsParamaters[0, 1] * RegressX0[0];
                        s = " k=" + (-m_fFunctionsParamaters[0, 1]).ToString("f5") + ",  b=" + fa.ToString("f3");
                        rtb.AppendText(s + "\n");
                        break;
                    }
                case 1:
                    {//幂函数
                        rtb.AppendText("幂函数:\n");
                        s = "s0=" + fa1.ToString("f3") + ", t0=" + RegressX0[1].ToString("f5") + ", a=" + (-m_fFunctionsParamaters[1, 1]).ToString("f5") + ", m=" + m_fFunctionsParamaters[1, 2].ToString("f5");
                        rtb.AppendText(s + "\n");
                        break;
                    }
                case 2:
                    {//幂函数(S)
                        rtb.AppendText("幂函数(S):\n");
                        s = "s0=" + fa1.ToString("f3") + ", t0=" + RegressX0[2].ToString("f5") + ", a=" + (-m_fFunctionsParamaters[2, 1]).ToString("f5") + ", b=" + m_fFunctionsParamaters[2, 2].ToString("f5") + ", m=" + m_fFunctionsParamaters[2, 3].ToString("f5");
                        rtb.AppendText(s + "\n");
                        break;
                    }
                case 3:
                    {
                        rtb.AppendText("指数函数(1):\n");
                        s = "s0=" + fa1.ToString("f3") + ", a=" + (-m_fFunctionsParamaters[3, 1]).ToString("f5") + ", m=" + m_fFunctionsParamaters[3, 2].ToString("f5");
                        rtb.AppendText(s + "\n");
                        break;
                    }
                case 4:
                    {
                        rtb.AppendText("指数函数(2):\n");
                        s = "s0=" + fa1.ToString("f3") + ", t0=" + RegressX0[4].ToString("f5") + ", a=" + (-m_fFunctionsParamaters[4, 1]).ToString("f5") + ", m=" + m_fFunctionsParamaters[4, 2].ToString("f5");
                        rtb.AppendText(s + "\n");
                        break;
                    }
                case 5:
                    {
                        rtb.AppendText("指数函数(S1):\n");
                        s = "s0=" + fa1.ToString("f3") + ", a=" + (-m_fFunctionsParamaters[5, 1]).ToString("f5") + ", b=" + m_fFunctionsParamaters[5, 2].ToString("f5") + ", m=" + m_fFunctionsParamaters[5, 3].ToString("f5");
                        rtb.AppendText(s + "\n");
                        break;
                    }
                case 6:
                    {
                        rtb.AppendText("指数函数(S2):\n");
                        s = "s0=" + fa1.ToString("f3") + ", t0=" + RegressX0[6].ToString("f5") + ", a=" + (-m_fFunctionsParamaters[6, 1]).ToString("f5") + ", b=" + (-m_fFunctionsParamaters[6, 2]).ToString("f5");
                        rtb.AppendText(s + "\n");
                        break;
                    }
                case 7:
                    {
                        rtb.AppendText("对数函数(1):\n");
                        // Case 7 does not use fa1. Its a is the negated parameter less fh0.
                        s = "a=" + (-m_fFunctionsParamaters[7, 1] - m_MapParameters.fh0).ToString("f5") + ", b=" + (-m_fFunctionsParamaters[7, 2]).ToString("f5") + ", t0=" + RegressX0[7].ToString("f5");
                        rtb.AppendText(s + "\n");
                        break;
                    }
                case 8:
                    {
                        rtb.AppendText("对数函数(2):\n");
                        s = "s0=" + fa1.ToString("f3") + ", a=" + (-m_fFunctionsParamaters[8, 2]).ToString("f5") + ", t0=" + RegressX0[8].ToString("f5");
                        rtb.AppendText(s + "\n");
                        break;
                    }
                case 9:
                    {
                        rtb.AppendText("双曲线函数(1):\n");
                        s = "s0=" + fa1.ToString("f3") + ", t0=" + RegressX0[9].ToString("f5") + ", a=" + (-m_fFunctionsParamaters[9, 1]).ToString("f5") + ", b=" + (-m_fFunctionsParamaters[9, 2]).ToString("f5");
                        rtb.AppendText(s + "\n");
                        break;
                    }
                case 10:
                    {
                        rtb.AppendText("双曲线函数(2):\n");
                        s = "s0=" + fa1.ToString("f3") + ", t0=" + RegressX0[10].ToString("f5") + ", a=" + (-m_fFunctionsParamaters[10, 1]).ToString("f5") + ", b=" + m_fFunctionsParamaters[10, 2].ToString("f5");
                        rtb.AppendText(s + "\n");
                        break;
                    }
                case 11:
                    {
                        rtb.AppendText("最大值函数:\n");
                        s = "s0=" + fa1.ToString("f3") + ", t0=" + RegressX0[11].ToString("f5") + ", a=" + (-m_fFunctionsParamaters[11, 1]).ToString("f5") + ", m=" + m_fFunctionsParamaters[11, 2].ToString("f5");
                        rtb.AppendText(s + "\n");
                        break;
                    }
                case 12:
                    {
                        rtb.AppendText("指数饱和函数:\n");
                        // Cases 12 and 13 print -fh0 as s0 instead of fa1.
                        s = "s0=" + (-m_MapParameters.fh0).ToString("f3") + ", t0=" + RegressX0[12].ToString("f5") + ", a=" + (-m_fFunctionsParamaters[12, 1]).ToString("f5") + ", m=" + m_fFunctionsParamaters[12, 2].ToString("f5");
                        rtb.AppendText(s + "\n");
                        break;
                    }
                case 13:
                    {
                        s = "幂级数(多项式)(" + m_iPolyEcof.ToString() + "次):";
                        rtb.AppendText(s + "\n");
                        s = "s0=" + (-m_MapParameters.fh0).ToString("f3");
                        string s1 = s;
                        // A degree-n polynomial has n+1 coefficients, a0 to an, each negated and
                        // added straight onto the s0 text. Degree 2 gives a0, a1 and a2.
                        for (i = 0; i < m_iPolyEcof + 1; i++)
                        {
                            s = "a" + i.ToString() + "=" + (-m_fPoly[i]).ToString("f5");
                            s1 += s;
                        }
                        rtb.AppendText(s1 + "\n");
                        break;
                    }
                case 14:
                    {
                        s = "富立叶级数(" + m_iFourierEcof.ToString() + "次):";
                        rtb.AppendText(s + "\n");
                        string s1 = " ";
                        // A Fourier series of order n has 2n+1 coefficients, printed unnegated
                        // with three decimals. Order 3 gives a0 to a6.
                        for (i = 0; i < m_iFourierEcof * 2 + 1; i++)
                        {
                            s = " a" + i.ToString() + "=" + m_fFourier[i].ToString("f3");
                            s1 += s;
                        }
                        rtb.AppendText(s1 + "\n");
                        break;
                    }
                case 19://综合函数
                    {
                        break;
                    }
            }
        }
        /// <summary>
        /// Removes the selected curve from both m_iRegressDrawingList and comboBox1, moves the
        /// selection to the first remaining curve, and repaints.
        /// </summary>
        private void DeleteCurrentRegress_Click(object sender, System.EventArgs e)
        {//删除当前回归曲线

            int i, j;
            // The combined-function item is found by its text, because it does not sit at a fixed
            // combo index. Its slot 19 and config flag are cleared, and slot 0's curve becomes
            // current.
            if (m_iCurrentRegressCurve == 19)
            {//综合函数
                i = comboBox1.Items.IndexOf("综合函数");
                if (i >= 0)
                    comboBox1.Items.RemoveAt(i);
                m_iCurrentRegressCurve = m_iRegressDrawingList[0];
                comboBox1.SelectedIndex = 0;

                m_iRegressDrawingList[19] = -1;
                m_MapParameters.LineMapCfg.ThisCfg.m_bRegressFunction[19] = false;
            }
            else
            {
                // The curve's slot index is also its comboBox1 index. Later entries are therefore
                // shifted left and slot 18 is set to -1 to keep the two lists in the same order.
                // Example: {3,7,9,-1,…} with 7 deleted becomes {3,9,-1,…}, and combo item 1 is
                // removed.
                for (i = 0; i < 19; i++)
                {
                    if (m_iCurrentRegressCurve == m_iRegressDrawingList[i])
                    {
                        for (j = i; j < 18; j++)
                            m_iRegressDrawingList[j] = m_iRegressDrawingList[j + 1];
                        m_iRegressDrawingList[18] = -1;
                        comboBox1.Items.RemoveAt(i);
                        j = comboBox1.Items.Count;
                        if (j > 0)
                        {
                            m_iCurrentRegressCurve = m_iRegressDrawingList[0];
                            comboBox1.SelectedIndex = 0;
                        }
                        else
                        {
                            // With no items left, the combo is hidden and the combined function is
                            // cleared. The current curve becomes -100 and bHaveRegressed is reset,
                            // which makes pictureBox1_MouseMove stop hit-testing curves.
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

            pictureBox1.Invalidate();
        }
        private void OnlyDrawingCurrentRegress_Click(object sender, System.EventArgs e)
        {
            // While this item is checked, hovering no longer switches the current curve; see
            // pictureBox1_MouseMove.
            OnlyDrawingCurrentRegress.Checked = !OnlyDrawingCurrentRegress.Checked;
            pictureBox1.Invalidate();
        }
 
        /// <summary>
        /// Opens a modal detail form for the point with the period numbers of the items selected in
        /// comboBox6, comboBox3 and comboBox4. Each combo needs a selection, and the menu text
        /// needs a colon, because the title is the text after the first colon (ss[1]).
        /// </summary>
        private void ViewDataFile1_Click(object sender, System.EventArgs e)
        {
            string s = this.ViewDataFile1.Text;
            string[] ss = s.Split(':');
            
            ComboBoxItem itm = (ComboBoxItem)comboBox6.Items[comboBox6.SelectedIndex];
            TTimesDate d00 = (TTimesDate)itm.Value;
            
            itm = (ComboBoxItem)comboBox3.Items[comboBox3.SelectedIndex];
            TTimesDate d01 = (TTimesDate)itm.Value;

            itm = (ComboBoxItem)comboBox4.Items[comboBox4.SelectedIndex];
            TTimesDate d02 = (TTimesDate)itm.Value;


            ZCZL_PointDataDetailForm pForm = new ZCZL_PointDataDetailForm(m_cSTPjsData, m_cTCB,m_pSysconfig, m_pPointData, m_iMapType, d00.ThisTD.TimesN, d01.ThisTD.TimesN, d02.ThisTD.TimesN);
            pForm.Text = ss[1];
            pForm.m_cDataFileName = m_cDataFileName;
            pForm.m_cSheetName = m_cSheetName;
            pForm.ShowDialog();
            // A form shown with ShowDialog is hidden, not disposed, when it closes, so it is
            // disposed here.
            pForm.Dispose();
        }
        private void MapCfg_Click(object sender, System.EventArgs e)
        {//绘图配置
            // Edits m_pLineMapCfg in a dialog. On OK, m_bLoadFile makes the next paint reload the
            // settings, the data is marked unsaved, and the picture is repainted. On cancel the
            // dialog is only disposed.
            TZCZLLineMapCfgFrom pZCZLMapCfgForm = new TZCZLLineMapCfgFrom(m_pLineMapCfg,m_iMapType);
            pZCZLMapCfgForm.Text = "绘图配置";

            if (pZCZLMapCfgForm.ShowDialog() == DialogResult.OK)
            {//要重新载入设置数据
                m_bLoadFile = true;
                m_cSTPjsData.bSTDataSaved = false;
                pictureBox1.Invalidate();
            }
            pZCZLMapCfgForm.Dispose();
        }

        private void pictureBox1_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The wheel delta is passed as dy to zoom mode 2. A positive delta of 120 shrinks the
            // scales to 0.76 of their size, and -120 grows them to 1.24.
            MouseDownAndDrag(2, 0, e.Delta, e.X, e.Y);//缩放

        }
        /// <summary>
        /// Mode 1 pans by moving m_iDx/m_iDy opposite to the mouse movement. Mode 2 zooms around
        /// the mouse point. Any other mode only sets m_bReset, which every call sets.
        /// </summary>
        private void MouseDownAndDrag(int iMZ, int dx, int dy, int mousex, int mousey)
        {
            int x, y;
            double fx1, fy1;
            double fdx;
            m_bReset = true;
            switch (iMZ)
            {
                case 1:/*按下*/
                    m_iDx -= dx; m_iDy -= dy;
                    pictureBox1.Invalidate();
                    break;
                case 2:/*缩放*/
                    double fa = 0;
                    // fa is the pixel height of the iMinT to iMaxT span at fDrawingScaleT. It
                    // shifts the vertical origin only when both load-line flags are set.
                    if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine && m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                        fa = (m_MapParameters.iMaxT - m_MapParameters.iMinT) * m_MapParameters.fDrawingScaleT;

                    // Converts the mouse position to map units at the old scale, so that the same
                    // point can be placed again after rescaling.
                    fx1 = (mousex - m_MapParameters.iInnerLeft) / m_MapParameters.fDrawingScaleD;
                    fy1 = (mousey - m_MapParameters.iInnerTop + fa) / m_MapParameters.fDrawingScaleH;

                    // Past the maximum map size, dy is forced positive so the map can only shrink.
                    // Below the minimum size, dy is forced negative so it can only grow.
                    if (m_pCommonMessage.iMapWidth > m_pFun.m_iMaxMapSize || m_pCommonMessage.iMapHeight > m_pFun.m_iMaxMapSize)
                        dy = Math.Abs(dy);
                    else if (m_pCommonMessage.iMapWidth < m_pFun.m_iMinMapSize || m_pCommonMessage.iMapHeight < m_pFun.m_iMinMapSize)
                        dy = -Math.Abs(dy);

                    fdx = m_MapParameters.fDrawingScaleD;
                    // New scale = old * (1 - dy/500). For example, 2.0 with dy 120 becomes 1.52.
                    // The result never drops below m_fMinMapScale.
                    m_MapParameters.fDrawingScaleD = m_MapParameters.fDrawingScaleD - dy / 500.0 * m_MapParameters.fDrawingScaleD;
                    if (m_MapParameters.fDrawingScaleD < m_pFun.m_fMinMapScale)
                        m_MapParameters.fDrawingScaleD = m_pFun.m_fMinMapScale;

                    // fdx becomes the actual new/old ratio after clamping, so H and the load scale
                    // change by the same factor and keep the aspect ratio.
                    fdx = m_MapParameters.fDrawingScaleD / fdx;
                    m_MapParameters.fDrawingScaleH = m_MapParameters.fDrawingScaleH * fdx;

                    if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine)
                        m_MapParameters.fDrawingScaleT = m_MapParameters.fDrawingScaleT * fdx;


                    // Finds where the saved map point lands at the new scale. The gap to the
                    // cursor is added to the pan offsets, so the point under the mouse stays put.
                    x = (int)(m_MapParameters.iInnerLeft + fx1 * m_MapParameters.fDrawingScaleD);
                    y = (int)(m_MapParameters.iInnerTop - fa + fy1 * m_MapParameters.fDrawingScaleH);

                    m_iDx += x - mousex;
                    m_iDy += y - mousey;
                    pictureBox1.Invalidate();
                    break;
            }
        }

        /// <summary>
        /// Hit-tests the mouse against each listed curve in slot order: first the value curves,
        /// then the speed curves when those are enabled. The first hit becomes current and selects
        /// its combo item. If nothing is hit, the current curve is unchanged.
        /// </summary>
        private void CatchCurveLines()
        {
            int i;
            //先检查沉降曲线
            for (i = 0; i < 20; i++)
            {
                if (m_iRegressDrawingList[i] < 0)
                    continue;
                if (CatchRegressFunctionsCurve(m_iRegressDrawingList[i]))
                {
                    m_iCurrentRegressCurve = m_iRegressDrawingList[i];
                    if (m_iCurrentRegressCurve == 19)
                        comboBox1.SelectedIndex = comboBox1.Items.IndexOf("综合函数");
                    else
                        comboBox1.SelectedIndex = i;
                    return;
                }
            }
            //检查速度曲线是否找到
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bRegressSettlementSpeedCurve)
            {
                for (i = 0; i < 20; i++)
                {
                    if (m_iRegressDrawingList[i] < 0)
                        continue;
                    if (CatchRegressFunctionsSpeedCurve(m_iRegressDrawingList[i]))
                    {
                        m_iCurrentRegressCurve = m_iRegressDrawingList[i];
                        if (m_iCurrentRegressCurve == 19)
                            comboBox1.SelectedIndex = comboBox1.Items.IndexOf("综合函数");
                        else
                            comboBox1.SelectedIndex = i;
                        return;
                    }
                }
            }
        }
        private bool CatchRegressFunctionsCurve(int FunctionsN)
        {
            int j;
            // The one-element arrays carry the screen x and y that FromDaysGetCurveXY computes for
            // each sampled day.
            double[] fx = new double[1];
            double[] fy = new double[1];

            // Samples days from m_iStartDrawingDays to m_iEndDrawingDays. The step is truncated
            // after adding, so start 0 with step 2.5 visits 0, 2, 4, …. Returns true when a sample
            // lies within 4 pixels of the last mouse position.
            for (j = m_iStartDrawingDays; j < m_iEndDrawingDays + 1; j = (int)(j + m_fDrawingStep))
            {
                FromDaysGetCurveXY(FunctionsN, j, fx, fy);

                if (Math.Sqrt((m_iMouseX - fx[0]) * (m_iMouseX - fx[0]) + (m_iMouseY - fy[0]) * (m_iMouseY - fy[0])) < 4)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Same sampling and 4-pixel test as CatchRegressFunctionsCurve, applied to the speed curve
        /// of the function.
        /// </summary>
        private bool CatchRegressFunctionsSpeedCurve(int FunctionsN)
        {
            int j;
            double[] fx = new double[1];
            double[] fy = new double[1];

            for (j = m_iStartDrawingDays; j < m_iEndDrawingDays + 1; j = (int)(j + m_fDrawingStep))
            {
                FromDaysGetSpeedCurveXY(FunctionsN, j, fx, fy);

                if (Math.Sqrt((m_iMouseX - fx[0]) * (m_iMouseX - fx[0]) + (m_iMouseY - fy[0]) * (m_iMouseY - fy[0])) < 4.0)
                {
                    return true;
                }
            }
            return false;
        }
 
        private void pictureBox1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The picture box takes focus on mouse movement, because a WinForms control receives
            // MouseWheel events only while focused.
            if (!this.pictureBox1.Focused)
                this.pictureBox1.Focus();
            if (e.Button == MouseButtons.Left)
            {
                // Left-button moves under 2 pixels on both axes are ignored, and the stored
                // position is not updated. Small moves therefore build up until one crosses the
                // threshold.
                if (Math.Abs(e.X - m_iMouseX) < 2 && Math.Abs(e.Y - m_iMouseY) < 2)
                    return;
                MouseDownAndDrag(1, e.X - m_iMouseX, e.Y - m_iMouseY, e.X, e.Y);
                m_iMouseX = e.X; m_iMouseY = e.Y;
            }
            else
            {
                // Without a button, the stored position is updated and curves are hit-tested. This
                // is skipped when no regression exists or only the current curve is drawn.
                m_iMouseX = e.X; m_iMouseY = e.Y;
                if (!m_MapParameters.bHaveRegressed)
                    return;
                if (this.OnlyDrawingCurrentRegress.Checked)
                    return;
                int oldFunctionN = this.m_iCurrentRegressCurve;
                CatchCurveLines();
                // Refresh repaints at once, but only when the hover picked a different, valid
                // curve.
                if (oldFunctionN != m_iCurrentRegressCurve && m_iCurrentRegressCurve >= 0)
                {
                    this.pictureBox1.Refresh();
                }
            }
        }

        /// <summary>
        /// Draws on e.Graphics, or into m_Bitmap when m_iCanvasType is 1. It records the DPI read
        /// later by OutputSettlementInformation, and clears m_bDxfPaint once drawing is done.
        /// </summary>
        private void pictureBox1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Mono paints no form covered by its controls, so the first picture paint runs the form's.
            if (m_pLineMapCfg == null) ZCZL_LineMapForm_Paint(sender, e);
            // m_pLineMapCfg stays null when no building record was found, and then nothing is
            // drawn.
            if (m_pLineMapCfg == null) return;
            Graphics g = e.Graphics;
            if (m_iCanvasType == 1)//图像文件
                g = Graphics.FromImage(m_Bitmap);

            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
            m_fDpiX = g.DpiX;
            m_fDpiY = g.DpiY;

            SetAndDrawLines(g);

            m_bDxfPaint = false;
        }

        /// <summary>
        /// Loads the current building node and record, the time unit, the project config and the
        /// line-map config. The configs are set only when GetTCB returns a record.
        /// </summary>
        private void ZCZL_LineMapForm_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            m_pCommonMessage.iCurrentMapType = m_iMapType;
            m_cTCBNode = m_pFun.GetTCBNode(m_pCommonMessage.CurrentBuildingNode, m_pCommonMessage.CurrentBuildingLayerNode);
            m_cTCB = m_pFun.GetTCB(m_pCommonMessage.CurrentBuilding,m_pCommonMessage.CurrentBuildingLayer);
            if (m_cTCB != null)
            {
                m_iTimeUnit = m_pFun.GetDateTimeUnit(m_cTCB.BuildingTimesDate);
                m_pSysconfig = m_pCommonMessage.CurrentProject.Cfg;//系统配置数据库
                m_pLineMapCfg = m_pFun.GetALineMapCfg(m_pSysconfig, 12,m_iMapType);
            }
  
            if (!TestCurrentNode())
            {
            }
        }

        private void comboBox6_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The "from" period always follows the start period. When "from" is not before "to",
            // "to" jumps to the last period.
            comboBox3.SelectedIndex = comboBox6.SelectedIndex;
            if(comboBox3.SelectedIndex>=comboBox4.SelectedIndex)
                comboBox4.SelectedIndex = comboBox4.Items.Count - 1;

            // Combo indices are stored as 1-based period numbers, so index 2 becomes period 3.
            m_MapParameters.iStartHTimes = comboBox6.SelectedIndex + 1;
            m_MapParameters.iFromTimes = comboBox3.SelectedIndex + 1;
            m_MapParameters.iToTimes = comboBox4.SelectedIndex + 1;

            m_MapParameters.fDrawingScaleD = -1;

            if (m_bRegressed)//绘图比例发生变化
                m_bRegressed = false;

            // The config and unsaved flag change only when the start period differs from the
            // stored one.
            if (m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime != comboBox6.SelectedIndex + 1)
            {
                m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime = comboBox6.SelectedIndex + 1;
                m_cSTPjsData.bSTDataSaved = false;
            }

            //重绘图形
            m_bLoadFile = true;
            // Setting m_bLoadFile makes the next paint reload the data for the new period range.
            pictureBox1.Invalidate();
        }
    }
}
