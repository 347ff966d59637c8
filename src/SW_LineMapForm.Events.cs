/*
 * Drives the interactive side of a line-map form: one group of handlers turns mouse moves and
 * wheel turns into pan and zoom offsets and scales, hit-tests the drawn regression curves, and
 * keeps comboBox1 in step with the slot list m_iRegressDrawingList; another group keeps the three
 * time combo boxes ordered and copies their 1-based choices into m_MapParameters; a third group
 * exports the map to an image, a print preview or a DXF file. Every handler ends by invalidating
 * or refreshing pictureBox1, and its paint handler does all the drawing. Where that drawing goes
 * depends on m_iCanvasType: the screen, m_Bitmap (1) or the DXF writer (3). Each export therefore
 * saves m_iDx/m_iDy, switches the canvas with zero offsets, forces a synchronous Refresh, then
 * restores the screen state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;

namespace Settlement10x
{
    public partial class SW_LineMapForm : Form
    {
        /// <summary>
        /// 输出回归曲线的系数
        /// </summary>
        private void OutputRegressEcof(RichTextBox rtb, int FunctionsN)
        {
            int i;
            double fTemp;
            // Start value of the chosen fit, taken relative to the map's base height fh0; most
            // cases print it as s0, so RegressY0 must have an entry for FunctionsN even when the
            // chosen case does not use it.
            double f_h0 = RegressY0[FunctionsN] - m_MapParameters.fh0;
            string cString, cTempString;
            string[] cTempStr;
            //输出回归系数
            switch (FunctionsN)
            {
                case 0: //线性函数
                    rtb.AppendText("直线方程:\n");
                    // The intercept b folds the stored constant and the slope back to the origin
                    // shift RegressX0[0]; e.g. f_h0=5, param[0,2]=1, param[0,1]=0.5, X0=2 gives
                    // b=5-1-0.5*2=3, and the printed k is -0.5, because the stored slope is shown
                    // with its sign flipped.
                    fTemp = f_h0 - m_fFunctionsParamaters[0, 2] - m_fFunctionsParamaters[0, 1] * RegressX0[0];
                    cString = " k=" + ((-m_fFunctionsParamaters[0, 1]).ToString("f5")) + ",  b=" + fTemp.ToString("f3");
                    rtb.AppendText(cString + "\n");
                    break;
                case 1:
                    rtb.AppendText("幂函数:\n");
                    // Parts of each line are assembled in a string array and joined in order;
                    // several stored parameters are printed negated, so the signs shown differ
                    // from those held in m_fFunctionsParamaters.
                    cTempStr = new string[8];
                    cTempStr[0] = "s0="; cTempStr[1] = (f_h0).ToString("f3"); cTempStr[2] = ", t0=";
                    cTempStr[3] = (RegressX0[1]).ToString("f5"); cTempStr[4] = ", a=";
                    cTempStr[5] = (-m_fFunctionsParamaters[1, 1]).ToString("f5"); cTempStr[6] = ", m=";
                    cTempStr[7] = (m_fFunctionsParamaters[1, 2]).ToString("f5");
                    cString = cTempStr[0] + cTempStr[1] + cTempStr[2] + cTempStr[3] + cTempStr[4] + cTempStr[5] + cTempStr[6] + cTempStr[7];
                    rtb.AppendText(cString + "\n");
                    break;
                case 2://幂函数（双参数）
                    rtb.AppendText("幂函数(S):\n");
                    cTempStr = new string[10];
                    cTempStr[0] = "s0="; cTempStr[1] = (f_h0).ToString("f3"); cTempStr[2] = ", t0=";
                    cTempStr[3] = (RegressX0[2]).ToString("f5"); cTempStr[4] = ", a=";
                    cTempStr[5] = (-m_fFunctionsParamaters[2, 1]).ToString("f5"); cTempStr[6] = ", b=";
                    cTempStr[7] = (m_fFunctionsParamaters[2, 2]).ToString("f5"); cTempStr[8] = ", m=";
                    cTempStr[9] = (m_fFunctionsParamaters[2, 3]).ToString("f5");
                    cString = cTempStr[0] + cTempStr[1] + cTempStr[2] + cTempStr[3] + cTempStr[4] + cTempStr[5] + cTempStr[6] + cTempStr[7] + cTempStr[8] + cTempStr[9];
                    rtb.AppendText(cString + "\n");
                    break;
                case 3: //指数函数1
                    rtb.AppendText("指数函数(1):\n");
                    cTempStr = new string[6];
                    cTempStr[0] = "s0="; cTempStr[1] = (f_h0).ToString("f3"); cTempStr[2] = ", a=";
                    cTempStr[3] = (-m_fFunctionsParamaters[3, 1]).ToString("f5"); cTempStr[4] = ", m=";
                    cTempStr[5] = (m_fFunctionsParamaters[3, 2]).ToString("f5");
                    cString = cTempStr[0] + cTempStr[1] + cTempStr[2] + cTempStr[3] + cTempStr[4] + cTempStr[5];
                    rtb.AppendText(cString + "\n");
                    break;
                case 4:
                    rtb.AppendText("指数函数(2):\n");
                    cTempStr = new string[8];
                    cTempStr[0] = "s0="; cTempStr[1] = (f_h0).ToString("f3"); cTempStr[2] = ", t0=";
                    cTempStr[3] = (RegressX0[4]).ToString("f5"); cTempStr[4] = ", a=";
                    cTempStr[5] = (-m_fFunctionsParamaters[4, 1]).ToString("f5"); cTempStr[6] = ", m=";
                    cTempStr[7] = (m_fFunctionsParamaters[4, 2]).ToString("f5");
                    cString = cTempStr[0] + cTempStr[1] + cTempStr[2] + cTempStr[3] + cTempStr[4] + cTempStr[5] + cTempStr[6] + cTempStr[7];
                    rtb.AppendText(cString + "\n");
                    break;
                case 5://指数函数（双参数）
                    rtb.AppendText("指数函数(S1):\n");
                    cTempStr = new string[8];
                    cTempStr[0] = "s0="; cTempStr[1] = (f_h0).ToString("f3"); cTempStr[2] = ", a=";
                    cTempStr[3] = (-m_fFunctionsParamaters[5, 1]).ToString("f5"); cTempStr[4] = ", b=";
                    cTempStr[5] = (m_fFunctionsParamaters[5, 2]).ToString("f5"); cTempStr[6] = ", m=";
                    cTempStr[7] = (m_fFunctionsParamaters[5, 3]).ToString("f5");
                    cString = cTempStr[0] + cTempStr[1] + cTempStr[2] + cTempStr[3] + cTempStr[4] + cTempStr[5] + cTempStr[6] + cTempStr[7];
                    rtb.AppendText(cString + "\n");
                    break;
                case 6:
                    rtb.AppendText("指数函数(S2):\n");
                    cTempStr = new string[8];
                    cTempStr[0] = "s0="; cTempStr[1] = (f_h0).ToString("f3"); cTempStr[2] = ", t0=";
                    cTempStr[3] = (RegressX0[6]).ToString("f5"); cTempStr[4] = ", a=";
                    cTempStr[5] = (-m_fFunctionsParamaters[6, 1]).ToString("f5"); cTempStr[6] = ", b=";
                    cTempStr[7] = (-m_fFunctionsParamaters[6, 2]).ToString("f5");
                    cString = cTempStr[0] + cTempStr[1] + cTempStr[2] + cTempStr[3] + cTempStr[4] + cTempStr[5] + cTempStr[6] + cTempStr[7];
                    rtb.AppendText(cString + "\n");
                    break;
                case 7:
                    rtb.AppendText("对数函数(1):\n");
                    cTempStr = new string[6];
                    // In this case a has fh0 subtracted from the negated constant, and no s0 is
                    // printed.
                    cTempStr[0] = "a="; cTempStr[1] = (-m_fFunctionsParamaters[7, 1] - m_MapParameters.fh0).ToString("f5"); cTempStr[2] = ", b=";
                    cTempStr[3] = (-m_fFunctionsParamaters[7, 2]).ToString("f5"); cTempStr[4] = ", t0=";
                    cTempStr[5] = (RegressX0[7]).ToString("f5");
                    cString = cTempStr[0] + cTempStr[1] + cTempStr[2] + cTempStr[3] + cTempStr[4] + cTempStr[5];
                    rtb.AppendText(cString + "\n");
                    break;
                case 8:
                    rtb.AppendText("对数函数(2):\n");
                    cTempStr = new string[6];
                    cTempStr[0] = "s0="; cTempStr[1] = (f_h0).ToString("f3"); cTempStr[2] = ", a=";
                    cTempStr[3] = (-m_fFunctionsParamaters[8, 2]).ToString("f5"); cTempStr[4] = ", t0=";
                    cTempStr[5] = (RegressX0[8]).ToString("f5");
                    cString = cTempStr[0] + cTempStr[1] + cTempStr[2] + cTempStr[3] + cTempStr[4] + cTempStr[5];
                    rtb.AppendText(cString + "\n");
                    break;
                case 9://双曲线函数1
                    rtb.AppendText("双曲线函数(1):\n");
                    cTempStr = new string[8];
                    cTempStr[0] = "s0="; cTempStr[1] = (f_h0).ToString("f3"); cTempStr[2] = ", t0=";
                    cTempStr[3] = (RegressX0[9]).ToString("f5"); cTempStr[4] = ", a=";
                    cTempStr[5] = (-m_fFunctionsParamaters[9, 1]).ToString("f5"); cTempStr[6] = ", b=";
                    cTempStr[7] = (-m_fFunctionsParamaters[9, 2]).ToString("f5");
                    cString = cTempStr[0] + cTempStr[1] + cTempStr[2] + cTempStr[3] + cTempStr[4] + cTempStr[5] + cTempStr[6] + cTempStr[7];
                    rtb.AppendText(cString + "\n");
                    break;
                case 10:
                    rtb.AppendText("双曲线函数(2):\n");
                    cTempStr = new string[8];
                    cTempStr[0] = "s0="; cTempStr[1] = (f_h0).ToString("f3"); cTempStr[2] = ", t0=";
                    cTempStr[3] = (RegressX0[10]).ToString("f5"); cTempStr[4] = ", a=";
                    cTempStr[5] = (-m_fFunctionsParamaters[10, 1]).ToString("f5"); cTempStr[6] = ", b=";
                    cTempStr[7] = (m_fFunctionsParamaters[10, 2]).ToString("f5");
                    cString = cTempStr[0] + cTempStr[1] + cTempStr[2] + cTempStr[3] + cTempStr[4] + cTempStr[5] + cTempStr[6] + cTempStr[7];
                    rtb.AppendText(cString + "\n");
                    break;
                case 11://最大值函数
                    rtb.AppendText("最大值函数:\n");
                    cTempStr = new string[8];
                    cTempStr[0] = "s0="; cTempStr[1] = (f_h0).ToString("f3"); cTempStr[2] = ", t0=";
                    cTempStr[3] = (RegressX0[11]).ToString("f5"); cTempStr[4] = ", a=";
                    cTempStr[5] = (-m_fFunctionsParamaters[11, 1]).ToString("f5"); cTempStr[6] = ", m=";
                    cTempStr[7] = (m_fFunctionsParamaters[11, 2]).ToString("f5");
                    cString = cTempStr[0] + cTempStr[1] + cTempStr[2] + cTempStr[3] + cTempStr[4] + cTempStr[5] + cTempStr[6] + cTempStr[7];
                    rtb.AppendText(cString + "\n");
                    break;
                case 12://指数饱和函数
                    rtb.AppendText("指数饱和函数:\n");
                    cTempStr = new string[8];
                    // Unlike the other cases, s0 here is only the negated base height, with no
                    // fitted start value added.
                    cTempStr[0] = "s0="; cTempStr[1] = (-m_MapParameters.fh0).ToString("f3"); cTempStr[2] = ", t0=";
                    cTempStr[3] = (RegressX0[12]).ToString("f5"); cTempStr[4] = ", a=";
                    cTempStr[5] = (-m_fFunctionsParamaters[12, 1]).ToString("f5"); cTempStr[6] = ", m=";
                    cTempStr[7] = (m_fFunctionsParamaters[12, 2]).ToString("f5");
                    cString = cTempStr[0] + cTempStr[1] + cTempStr[2] + cTempStr[3] + cTempStr[4] + cTempStr[5] + cTempStr[6] + cTempStr[7];
                    rtb.AppendText(cString + "\n");
                    break;
                case 13://幂级数(多项式)
                    cString = "幂级数(多项式)(" + m_iPolyEcof.ToString("d") + "次):";
                    rtb.AppendText(cString + "\n");
                    //s0=
                    cString = "s0=" + (-m_MapParameters.fh0).ToString("f3");
                    cTempString = cString;
                    // The loop is inclusive, so a degree-n polynomial prints n+1 coefficients
                    // a0..an, and m_fPoly must hold at least m_iPolyEcof+1 values.
                    for (i = 0; i <= m_iPolyEcof; i++)
                    {
                        cString = "a" + i.ToString() + "=" + ((-m_fPoly[i])).ToString("f5");
                        cTempString += cString;
                    }
                    rtb.AppendText(cTempString + "\n");
                    break;
                case 14://富立叶级数
                    cString = "富立叶级数(" + m_iFourierEcof.ToString("d") + "次):";
                    rtb.AppendText(cString + "\n");
                    cTempString = " ";
                    // A Fourier series of order n prints 2n+1 coefficients (order 3 gives a0..a6),
                    // shown with three decimals rather than five.
                    for (i = 0; i < m_iFourierEcof * 2 + 1; i++)
                    {
                        cString = " a" + i.ToString() + "=" + m_fFourier[i].ToString("f3");
                        cTempString += cString;
                    }
                    rtb.AppendText(cTempString + "\n");
                    break;
                case 19://外插
                    // Any FunctionsN not matched here, including the combined function 19, appends
                    // nothing.
                    break;
            }
        }
        /// <summary>
        /// Removes the current regression curve from the slot list and from comboBox1, then picks a
        /// new current curve; slot 19 holds the combined function and slots 0-18 hold single fits,
        /// with combo item i standing for slot i.
        /// </summary>
        private void DeleteCurrentRegress_Click(object sender, EventArgs e)
        {
            int iTemp;
            if (m_iCurrentRegressCurve == 19)
            {//综合函数
                // The combined function is found in the combo by its text, not by position,
                // because it is added after the single fits.
                iTemp = comboBox1.Items.IndexOf("综合函数");
                if (iTemp >= 0) comboBox1.Items.RemoveAt(iTemp);
                // Setting SelectedIndex may also raise comboBox1_SelectedIndexChanged, which sets
                // the current curve again from the combo.
                m_iCurrentRegressCurve = m_iRegressDrawingList[0];
                comboBox1.SelectedIndex = 0;
                m_iRegressDrawingList[19] = -1;
                m_MapParameters.LineMapCfg.ThisCfg.m_bRegressFunction[19] = false;
            }
            else
            {
                for (int i = 0; i < 19; i++)
                {
                    if (m_iCurrentRegressCurve == m_iRegressDrawingList[i])
                    {
                        // Later entries shift left by one so the slot order keeps matching the
                        // combo item order after RemoveAt(i); the freed last slot 18 is marked -1.
                        for (int j = i; j < 18; j++) m_iRegressDrawingList[j] = m_iRegressDrawingList[j + 1];
                        m_iRegressDrawingList[18] = -1;
                        comboBox1.Items.RemoveAt(i);
                        iTemp = comboBox1.Items.Count;
                        if (iTemp > 0)
                        {
                            m_iCurrentRegressCurve = m_iRegressDrawingList[0];
                            comboBox1.SelectedIndex = 0;
                        }
                        else
                        {
                            // With no curves left, the combined function is cleared too, and the
                            // current index -100 keeps every slot lookup and hit test from
                            // matching.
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
        private void OnlyDrawingCurrentRegress_Click(object sender, EventArgs e)
        {
            // Checked is toggled by hand here; while it is set, mouse moves no longer switch the
            // current curve.
            OnlyDrawingCurrentRegress.Checked = !OnlyDrawingCurrentRegress.Checked;
            pictureBox1.Invalidate();
        }
        private void ViewDataFile1_Click(object sender, EventArgs e)
        {
            string cMenuPointName = ViewDataFile1.Text;
            string[] cMenuPointNameSplit;
            int hStTimesSplit, FromTimesSplit, ToTimesSplit;
            ComboBoxItem pItem1;
            SW_PointDataDetailForm pFormPointDetail;
            // Only the part after the first ':' of the menu text becomes the dialog title, so the
            // text must contain a colon or indexing [1] throws.
            cMenuPointNameSplit = cMenuPointName.Split(new char[] { ':' });
            // Each combo box must have a selection; SelectedIndex -1 makes the Items lookup throw.
            pItem1 = (ComboBoxItem)comboBox6.Items[comboBox6.SelectedIndex];
            hStTimesSplit = ((TTimesDate)(pItem1.Value)).ThisTD.TimesN;
            pItem1 = (ComboBoxItem)comboBox3.Items[comboBox3.SelectedIndex];
            FromTimesSplit = ((TTimesDate)(pItem1.Value)).ThisTD.TimesN;
            pItem1 = (ComboBoxItem)comboBox4.Items[comboBox4.SelectedIndex];
            ToTimesSplit = ((TTimesDate)(pItem1.Value)).ThisTD.TimesN;
            // The start, from and to time numbers read from the three combos are passed to the
            // detail dialog, which is shown modally and disposed once it closes.
            pFormPointDetail = new SW_PointDataDetailForm(m_cSTPjsData, m_cTCB, m_pSysconfig, m_pPointData,m_iMapType,
                            hStTimesSplit, FromTimesSplit, ToTimesSplit);
            pFormPointDetail.Text = cMenuPointNameSplit[1];
            pFormPointDetail.m_cDataFileName = m_cDataFileName;
            pFormPointDetail.m_cSheetName = m_cSheetName;
            pFormPointDetail.ShowDialog();
            pFormPointDetail.Dispose();
        }
        private void MapCfg_Click(object sender, EventArgs e)
        {
            TSWLineMapCfgFrom pSWCfg = new TSWLineMapCfgFrom(m_pLineMapCfg, m_iMapType);
            pSWCfg.Text = "绘图配置";
            if (pSWCfg.ShowDialog() == DialogResult.OK)
            {
                // After the configuration dialog returns OK, the next paint reloads the data, and
                // the project is marked as unsaved.
                m_bLoadFile = true;
                m_cSTPjsData.bSTDataSaved = false;
                pictureBox1.Invalidate();
            }
            pSWCfg.Dispose();
        }

        private void pictureBox1_MouseWheel(object sender, MouseEventArgs e)
        {
            // Mode 2 zooms; the wheel delta is passed as dy, with the cursor position kept as the
            // zoom anchor.
            this.MouseDownAndDrag(2, 0, e.Delta, e.X, e.Y);
        }
        /// <summary>
        /// Mode 1 pans by the drag distance (dx, dy); mode 2 zooms by the amount in dy around the
        /// point under (mousex, mousey); other modes only set m_bReset.
        /// </summary>
        void MouseDownAndDrag(int iMZ, int dx, int dy, int mousex, int mousey)
        {
            m_bReset = true;
            switch (iMZ)
            {
                case 1://平移
                    // Offsets are reduced by the mouse movement, so drawing code is expected to
                    // subtract m_iDx/m_iDy from positions.
                    m_iDx -= dx;
                    m_iDy -= dy;
                    pictureBox1.Invalidate();
                    break;
                case 2://缩放
                    double fTemp, x, y;
                    int x1, y1;
                    double f_hdy = 0;
                    // When only the load-line type is drawn, the vertical origin moves by the load
                    // band height, so that height is added before converting to map units and
                    // taken away again below.
                    if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine && m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                        f_hdy = (m_MapParameters.iMaxT - m_MapParameters.iMinT) * m_MapParameters.fDrawingScaleT;
                    // Converts the cursor pixel to map units with the scales in force before
                    // zooming.
                    x = (mousex - m_MapParameters.iInnerLeft) / m_MapParameters.fDrawingScaleD;
                    y = (mousey - m_MapParameters.iInnerTop + f_hdy) / m_MapParameters.fDrawingScaleH;
                    //窗口内的坐标
                    if (m_pCommonMessage.iMapWidth > m_pFun.m_iMaxMapSize || m_pCommonMessage.iMapHeight > m_pFun.m_iMaxMapSize) dy = Math.Abs(dy);
                    else if (m_pCommonMessage.iMapWidth < m_pFun.m_iMinMapSize || m_pCommonMessage.iMapHeight < m_pFun.m_iMinMapSize) dy = -Math.Abs(dy);
                    fTemp = m_MapParameters.fDrawingScaleD;
                    // Each unit of dy changes the scale by 1/500 of itself; a wheel delta of 120
                    // gives 2.0 - 0.24*2.0 = 1.52, and -120 gives 2.48.
                    m_MapParameters.fDrawingScaleD = m_MapParameters.fDrawingScaleD - dy / 500.0 * m_MapParameters.fDrawingScaleD;
                    if (m_MapParameters.fDrawingScaleD < m_pFun.m_fMinMapScale)
                        m_MapParameters.fDrawingScaleD = m_pFun.m_fMinMapScale;
                    // The ratio of new to old horizontal scale is applied to the height and load
                    // scales, so all axes zoom together.
                    fTemp = m_MapParameters.fDrawingScaleD / fTemp;
                    m_MapParameters.fDrawingScaleH = m_MapParameters.fDrawingScaleH * fTemp;
                    if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine)
                        m_MapParameters.fDrawingScaleT = m_MapParameters.fDrawingScaleT * fTemp;

                    // Pixel position of the same map point under the new scale; e.g.
                    // iInnerLeft=50, old scale 2, mousex=150 gives x=50, and new scale 1.52 gives
                    // x1=126.
                    x1 = (int)(m_MapParameters.iInnerLeft + x * m_MapParameters.fDrawingScaleD);
                    y1 = (int)(m_MapParameters.iInnerTop - f_hdy + y * m_MapParameters.fDrawingScaleH);
                    // The offsets move by how far that point shifted (126-150 = -24 in the
                    // example), which keeps the map point under the cursor.
                    m_iDx += (x1 - mousex);
                    m_iDy += (y1 - mousey);
                    pictureBox1.Invalidate();
                    break;
                default://默认操作
                    break;
            }
        }
        //捕限与鼠标位置最近的曲线
        void CatchCurveLines()
        {
            // Regression curves are tested slot by slot, and the first one within reach becomes
            // current, so lower slots win ties; settlement-speed curves are tested only if no
            // regression curve matched.
            for (int i = 0; i < 20; i++)
            {
                if (m_iRegressDrawingList[i] < 0) continue;
                if (CatchRegressFunctionsCurve(m_iRegressDrawingList[i]))//找到曲线
                    {
                        m_iCurrentRegressCurve = m_iRegressDrawingList[i];
                        // The combined function is found in the combo by its text, while the
                        // others use the slot index as the combo index.
                        if (m_iCurrentRegressCurve == 19)
                            comboBox1.SelectedIndex = comboBox1.Items.IndexOf("综合函数");
                        else comboBox1.SelectedIndex = i;
                        return;
                    }
            }
            //沉降速率
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bRegressSettlementSpeedCurve)
                for (int i = 0; i < 20; i++)
                {
                    if (m_iRegressDrawingList[i] < 0) continue;
                    if (CatchRegressFunctionsSpeedCurve(m_iRegressDrawingList[i]))//找到曲线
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
        //捕限回归曲线（FunctionsN 回归曲线）
        bool CatchRegressFunctionsCurve(int FunctionsN)
        {
            // One-element arrays receive the pixel position computed by FromDaysGetCurveXY.
            double[] iMouseX = new double[1];
            double[] iMouseY = new double[1];
            int i;
            double fd = 1;
            // Only sampled days are tested, stepping by the drawing step cut to a whole number, so
            // the mouse must be near a sample point, not just anywhere on the line between two.
            for (i = m_iStartDrawingDays; i <= m_iEndDrawingDays; i = (int)(i + m_fDrawingStep))
            {
                FromDaysGetCurveXY(FunctionsN, (double)i, iMouseX, iMouseY);
                fd = Math.Sqrt((m_iMouseX - iMouseX[0]) * (m_iMouseX - iMouseX[0]) + (m_iMouseY - iMouseY[0]) * (m_iMouseY - iMouseY[0]));
                // A match is a Euclidean distance under 4 pixels from the last mouse position.
                if (fd < 4) return true;
            }
            return false;
        }
        /// <summary>
        /// Same sampling and 4-pixel test as CatchRegressFunctionsCurve, but against the
        /// settlement-speed curve of the same function.
        /// </summary>
        bool CatchRegressFunctionsSpeedCurve(int FunctionsN)
        {
            double[] iMouseX = new double[1];
            double[] iMouseY = new double[1];
            int i;
            double fd = 1;
            for (i = m_iStartDrawingDays; i <= m_iEndDrawingDays; i = (int)(i + m_fDrawingStep))
            {
                FromDaysGetSpeedCurveXY(FunctionsN, (double)i, iMouseX, iMouseY);
                fd = Math.Sqrt((m_iMouseX - iMouseX[0]) * (m_iMouseX - iMouseX[0]) + (m_iMouseY - iMouseY[0]) * (m_iMouseY - iMouseY[0]));
                if (fd < 4) return true;
            }
            return false;
        }
        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            // Focus is taken on every move, because wheel events go to the focused control and
            // pictureBox1 would not get them otherwise.
            if (!pictureBox1.Focused) pictureBox1.Focus();
            if (e.Button == MouseButtons.Left)//按下鼠标左键:平移
            {
                // Moves under 2 pixels on both axes are ignored, and the last position is kept, so
                // small moves add up until they pass the threshold.
                if (Math.Abs(e.X - m_iMouseX) < 2 && Math.Abs(e.Y - m_iMouseY) < 2) return;
                this.MouseDownAndDrag(1, e.X - m_iMouseX, e.Y - m_iMouseY, e.X, e.Y);
                m_iMouseX = e.X;
                m_iMouseY = e.Y;
            }//if
            else
            {
                m_iMouseX = e.X;
                m_iMouseY = e.Y;
                int iTemp;
                // Hit-testing needs a regression result and is skipped when only the current curve
                // is drawn.
                if (!m_MapParameters.bHaveRegressed) return;//查看曲线
                if (OnlyDrawingCurrentRegress.Checked) return;
                iTemp = m_iCurrentRegressCurve;
                this.CatchCurveLines();
                // A synchronous Refresh runs only when the hit test switched to a different, valid
                // curve; the index -100 left after deleting every curve never triggers it.
                if (iTemp != m_iCurrentRegressCurve && m_iCurrentRegressCurve >= 0)
                {//当前曲线发生改变
                    pictureBox1.Refresh();
                }
            }
        }
        /// <summary>
        /// All map drawing goes through SetAndDrawLines; the canvas type picks the target Graphics,
        /// and exports depend on this handler running during their Refresh calls.
        /// </summary>
        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            // Mono paints no form covered by its controls, so the first picture paint runs the form's.
            if (m_pLineMapCfg == null) SW_LineMapForm_Paint(sender, e);
            // If the form's paint handler still found no line-map configuration, nothing is drawn.
            if (m_pLineMapCfg == null) return;
            Graphics g = e.Graphics;
            if (m_iCanvasType == 1)
                g = Graphics.FromImage(m_Bitmap);
            g.SmoothingMode = SmoothingMode.HighSpeed;
            // Resolution is taken from whichever Graphics is drawn on, so bitmap output uses the
            // bitmap's DPI.
            m_fDpiX = g.DpiX;
            m_fDpiY = g.DpiY;
            SetAndDrawLines(g);
            m_bDxfPaint = false;
        }

        /// <summary>
        /// Loads the current building, its time unit, the project configuration and the water-level
        /// line-map configuration for this map type; pictureBox1_Paint depends on m_pLineMapCfg set
        /// here.
        /// </summary>
        private void SW_LineMapForm_Paint(object sender, PaintEventArgs e)
        {
            m_pCommonMessage.iCurrentMapType = m_iMapType;
            m_cTCBNode = m_pFun.GetTCBNode(m_pCommonMessage.CurrentBuildingNode, m_pCommonMessage.CurrentBuildingLayerNode);
            m_cTCB = m_pFun.GetTCB(m_pCommonMessage.CurrentBuilding, m_pCommonMessage.CurrentBuildingLayer);
            if (m_cTCB != null)
            {
                m_iTimeUnit = m_pFun.GetDateTimeUnit(m_cTCB.BuildingTimesDate);
                m_pSysconfig = m_pCommonMessage.CurrentProject.Cfg;
                m_pLineMapCfg = m_pFun.GetALineMapCfg(m_pSysconfig, (int)DataType.WaterLevel, m_iMapType);
            }
            // The node check is made last, and its result only ends the handler early.
            if (!this.TestCurrentNode()) { return; } //测试当前节点类型。

        }

        /// <summary>
        /// Choosing a start time also moves the from time to it, and may raise
        /// comboBox3_SelectedIndexChanged.
        /// </summary>
        private void comboBox6_SelectedIndexChanged(object sender, EventArgs e)
        {
            comboBox3.SelectedIndex = comboBox6.SelectedIndex;
            // A from time at or after the to time resets the to time to the last entry.
            if (comboBox3.SelectedIndex >= comboBox4.SelectedIndex)
                comboBox4.SelectedIndex = comboBox4.Items.Count - 1;
            // Combo indices are 0-based while the stored times are 1-based.
            m_MapParameters.iStartHTimes = comboBox6.SelectedIndex + 1;//选中开始叠加数据项
            m_MapParameters.iFromTimes = comboBox3.SelectedIndex + 1;
            m_MapParameters.iToTimes = comboBox4.SelectedIndex + 1;
            m_MapParameters.fDrawingScaleD = -1;
            m_bRegressed = false;
            // The configuration is updated, and the project marked unsaved, only when the start
            // time really changed.
            if (m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime != comboBox6.SelectedIndex + 1)
            {
                m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime = comboBox6.SelectedIndex + 1;
                m_cSTPjsData.bSTDataSaved = false;
            }
            // A new start time needs the data reloaded and the regression redone.
            m_bLoadFile = true;
            pictureBox1.Invalidate();
        }

        private void comboBox3_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Here from equal to to also resets the to time to the last entry.
            if (comboBox3.SelectedIndex >= comboBox4.SelectedIndex)
                comboBox4.SelectedIndex = comboBox4.Items.Count - 1;
            m_MapParameters.iStartHTimes = comboBox6.SelectedIndex + 1;//选中开始叠加数据项
            m_MapParameters.iFromTimes = comboBox3.SelectedIndex + 1;
            m_MapParameters.iToTimes = comboBox4.SelectedIndex + 1;
            m_MapParameters.fDrawingScaleD = -1;
            m_bReset = true;
            pictureBox1.Invalidate();
        }

        private void comboBox4_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The to time may equal the from time here; it is reset to the last entry only if it
            // falls before the from or start time, and that assignment raises this handler once
            // more.
            if (comboBox3.SelectedIndex > comboBox4.SelectedIndex ||
                    comboBox4.SelectedIndex < comboBox6.SelectedIndex)
                comboBox4.SelectedIndex = comboBox4.Items.Count - 1;
            m_MapParameters.iStartHTimes = comboBox6.SelectedIndex + 1;//选中开始叠加数据项
            m_MapParameters.iFromTimes = comboBox3.SelectedIndex + 1;
            m_MapParameters.iToTimes = comboBox4.SelectedIndex + 1;
            m_MapParameters.fDrawingScaleD = -1;
            m_bReset = true;
            pictureBox1.Invalidate();
        }
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBox1.SelectedIndex < 0) return;
            // The combined function is matched by text as slot 19; the other items map to the slot
            // at the same index.
            if (comboBox1.Text == "综合函数") m_iCurrentRegressCurve = 19;
            else m_iCurrentRegressCurve = m_iRegressDrawingList[comboBox1.SelectedIndex];
            m_bReset = true;
            pictureBox1.Invalidate();
        }
        private void SW_LineMapForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The insert dialog is created elsewhere and may be null; it is disposed together with
            // this form.
            if (ShowInsertPForm != null)
                ShowInsertPForm.Dispose();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // The dialog's title is its text's first line, so its text must not be empty and
            // ShowInsertPForm must exist.
            ShowInsertPForm.Text = ShowInsertPForm.richTextBox1.Lines[0];
            ShowInsertPForm.ShowDialog();
        }

        private void PictureSaveToFile_Click(object sender, EventArgs e)
        {
            int iTemp, jTemp;
            // The pan offsets are saved so the exported image starts at the map origin and the
            // screen view comes back afterwards.
            iTemp = m_iDx;
            jTemp = m_iDy;
            saveFileDialog1.DefaultExt = "png";
            saveFileDialog1.Filter = "BMP图形文件(*.bmp)|*.bmp|JPEG图形文件(*.jpeg)|*.jpeg|JPEG图形文件(*.jpg)|*.jpg|网络图形文件(*.png)|*.png";
            saveFileDialog1.Title = "保存图形文件";
            saveFileDialog1.FileName = m_cMapName;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // The bitmap is one pixel larger than the map in each direction.
                m_Bitmap = m_pFun.GetABitmap(m_pCommonMessage.iMapWidth + 1, m_pCommonMessage.iMapHeight + 1);
                if (m_Bitmap == null) return;
                try
                {
                // Refresh paints synchronously, so m_Bitmap holds the full map before it is saved.
                m_iCanvasType = 1; m_iDx = 0; m_iDy = 0;
                pictureBox1.Refresh();
                // The format follows the chosen extension case-insensitively; any other extension
                // is saved as PNG.
                switch (Path.GetExtension(saveFileDialog1.FileName).ToLower())
                {
                    case ".bmp":
                        m_Bitmap.Save(saveFileDialog1.FileName, System.Drawing.Imaging.ImageFormat.Bmp);
                        break;
                    case ".jpeg":
                    case ".jpg":
                        m_Bitmap.Save(saveFileDialog1.FileName, System.Drawing.Imaging.ImageFormat.Jpeg);
                        break;
                    case ".png":
                        m_Bitmap.Save(saveFileDialog1.FileName, System.Drawing.Imaging.ImageFormat.Png);
                        break;
                    default:
                        m_Bitmap.Save(saveFileDialog1.FileName, System.Drawing.Imaging.ImageFormat.Png);
                        break;
                }
                }
                finally
                {
                // The finally block restores the screen view and frees the bitmap even if saving
                // throws.
                m_iCanvasType = 0; m_iDx = iTemp; m_iDy = jTemp;
                pictureBox1.Refresh();
                m_Bitmap.Dispose();
                m_Bitmap = null;
                }
            }
        }
        private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // A single page is printed, with the bitmap drawn at the margin origin at its own
            // pixel size; m_Bitmap must still exist while the preview renders.
            e.Graphics.DrawImage(m_Bitmap, 0, 0, m_Bitmap.Width, m_Bitmap.Height);
        }

        private void PrintPicture_Click(object sender, EventArgs e)
        {
            int iTemp, jTemp;
            iTemp = m_iDx;
            jTemp = m_iDy;
            // The map is drawn into the bitmap with zero offsets, and the screen view is restored
            // before the preview opens.
            m_Bitmap = m_pFun.GetABitmap(m_pCommonMessage.iMapWidth + 1, m_pCommonMessage.iMapHeight + 1);
            if (m_Bitmap == null) return;
            m_iCanvasType = 1; m_iDx = 0; m_iDy = 0;
            pictureBox1.Refresh();
            m_iCanvasType = 0;
            m_iDx = iTemp; m_iDy = jTemp;
            pictureBox1.Refresh();

            PrintDocument printDocument1 = new PrintDocument();
            printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(printDocument1_PrintPage);
            printDocument1.OriginAtMargins = true;
            printDocument1.DocumentName = m_cMapName;
            //bitmap与页面大小
            m_pFun.SetPageMargins(printDocument1,m_Bitmap);
            this.printPreviewDialog1.Document = printDocument1;
            // The preview is modal and renders pages while shown, so the bitmap is disposed only
            // after it closes.
            this.printPreviewDialog1.ShowDialog();

            m_Bitmap.Dispose();
            m_Bitmap = null;
            printDocument1.Dispose();
            
        }

        private void DXFR141_Click(object sender, EventArgs e)
        {
            int iTemp, jTemp;
            iTemp = m_iDx;
            jTemp = m_iDy;
            saveFileDialog1.DefaultExt = "dxf";
            saveFileDialog1.Filter = "AutoCAD数据交换文件(*.dxf)|*.dxf";
            saveFileDialog1.Title = "存成 dxf 格式图形文件";
            saveFileDialog1.FileName = m_cMapName;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // Canvas type 3 routes the next paint into the DXF writer at unit scale and zero
                // offset; the file is written only after the screen view is restored.
                m_DXFR14Form = new TDXFR14Form();
                m_iCanvasType = 3; m_iDx = 0; m_iDy = 0;
                m_DXFR14Form.AdjustScale = 1.0;
                m_DXFR14Form.fOffsetX = 0.0;
                m_DXFR14Form.fOffsetY = 0.0;
                pictureBox1.Refresh();
                m_iCanvasType = 0;
                m_iDx = iTemp; m_iDy = jTemp;
                pictureBox1.Refresh();
                m_DXFR14Form.SaveToDxfFile(saveFileDialog1.FileName);
                m_DXFR14Form.Dispose();
                m_DXFR14Form = null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components holds designer-created components and is disposed only on an explicit
            // dispose.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
