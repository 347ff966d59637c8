/*
 * Event handlers and helpers for a chart form that draws regression curves. They write fitted
 * coefficients as text, keep the list of drawn curves in step with comboBox1, zoom and pan the
 * view, and find which curve the mouse is over. They also export the chart to an image file, a
 * print preview or a DXF file. Most handlers change shared fields, such as the offsets
 * m_iDx/m_iDy, the scales in m_MapParameters, m_iCurrentRegressCurve and m_iCanvasType, and then
 * invalidate or refresh pictureBox1, whose Paint handler redraws through SetAndDrawLines. Each
 * export sets m_iCanvasType, zeroes the offsets and calls Refresh so that a paint runs at once
 * into the export target, then restores the screen state and repaints.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace Settlement10x
{
    public partial class LF_LineMapForm : Form
    {
        /// <summary>
        /// Appends a heading line and one line of coefficients for function index FunctionsN to
        /// rtb. Cases 0–14 write text; 19 and any other value append nothing. Most cases print s0
        /// plus stored parameters, with some parameters negated for display. s0 uses F3 and the
        /// others use F5, except the Fourier case.
        /// </summary>
        private void OutputRegressEcof( RichTextBox rtb, int FunctionsN)
        {
            int i;
            double a, s;
            String sy, str;
            String[] sry;

            // Computed once for every case, though cases 7, 12, 13 and 14 do not print it.
            // Example: RegressY0[3]=12.5 and fh0=2.0 give s0=10.5.
            double s0 = RegressY0[FunctionsN] - m_MapParameters.fh0;
            switch (FunctionsN)
            {
                case 0:
                    rtb.AppendText("直线方程:\n");
                    // The slope is parameter 1 negated. The intercept folds in s0, parameter 2 and
                    // the shift by RegressX0[0]. Example: s0=10, p2=1, p1=0.5, RegressX0[0]=4
                    // gives b=10-1-2=7.
                    a = -m_fFunctionsParamaters[0, 1]; s = s0 - m_fFunctionsParamaters[0, 2] - m_fFunctionsParamaters[0, 1] * RegressX0[0];
                    sy = " k=" + a.ToString("F5") + ",  b=" + s.ToString("F3") ;
                    rtb.AppendText(sy + "\n");
                    break;
                case 1:
                    rtb.AppendText("幂函数:\n");
                    sry = new String[]{
                                "s0=" , s0.ToString("F3"), 
                                ", t0=", RegressX0[1].ToString("F5"), 
                                ", a=" , (-m_fFunctionsParamaters[1, 1]).ToString("F5"), 
                                ", m=" , m_fFunctionsParamaters[1, 2].ToString("F5") };
                    sy = String.Concat(sry);
                    rtb.AppendText(sy + "\n");
                    break;
                case 2:
                    rtb.AppendText("幂函数(S):\n");
                    sry = new String[]{
                                "s0=" , s0.ToString("F3"),
                                ", t0=", RegressX0[2].ToString("F5"),
                                ", a="  , (-m_fFunctionsParamaters[2, 1]).ToString("F5"),  
                                ", b=" , m_fFunctionsParamaters[2, 2].ToString("F5"), 
                                ", m=" , m_fFunctionsParamaters[2, 3].ToString("F5")};
                    sy = String.Concat(sry);
                    rtb.AppendText(sy + "\n");
                    break;
                case 3:
                    rtb.AppendText("指数函数(1):\n");
                    sry = new String[]{
                                "s0="  , s0.ToString("F3"), 
                                ", a=" , (-m_fFunctionsParamaters[3, 1]).ToString("F5"), 
                                ", m=" , m_fFunctionsParamaters[3, 2].ToString("F5") };
                    sy = String.Concat(sry);
                    rtb.AppendText(sy + "\n");
                    break;
                case 4:
                    rtb.AppendText("指数函数(2):\n");
                    sry = new String[]{
                                "s0="  , s0.ToString("F3"), 
                                ", t0=", RegressX0[4].ToString("F5"), 
                                ", a=" , (-m_fFunctionsParamaters[4, 1]).ToString("F5"),
                                ", m=" , m_fFunctionsParamaters[4, 2].ToString("F5")};
                    sy = String.Concat(sry);
                    rtb.AppendText(sy + "\n");
                    break;
                case 5:
                    rtb.AppendText("指数函数(S1):\n");
                    sry = new String[]{
                                "s0=" , s0.ToString("F3"), 
                                ", a=" , (-m_fFunctionsParamaters[5, 1]).ToString("F5"), 
                                ", b=" , m_fFunctionsParamaters[5, 2].ToString("F5"), 
                                ", m=" , m_fFunctionsParamaters[5, 3].ToString("F5")};
                    sy = String.Concat(sry);
                    rtb.AppendText(sy + "\n");
                    break;
                case 6:
                    rtb.AppendText("指数函数(S2):\n");
                    sry = new String[]{
                                "s0=" , s0.ToString("F3"),
                                ", t0=", RegressX0[6].ToString("F5"), 
                                ", a=" , (-m_fFunctionsParamaters[6, 1]).ToString("F5"), 
                                ", b=" , (-m_fFunctionsParamaters[6, 2]).ToString("F5") };
                    sy = String.Concat(sry);
                    rtb.AppendText(sy + "\n");
                    break;
                case 7:
                    rtb.AppendText("对数函数(1):\n");
                    // This case prints no s0. Instead, a is parameter 1 negated minus fh0, and t0
                    // comes last.
                    sry = new String[]{
                                "a=" , (-m_fFunctionsParamaters[7, 1] - m_MapParameters.fh0).ToString("F5"),   //a=S0-h0
                                ", b=" , (-m_fFunctionsParamaters[7, 2]).ToString("F5"), 
                                ", t0=" , RegressX0[7].ToString("F5") };
                    sy = String.Concat(sry);
                    rtb.AppendText(sy + "\n");
                    break;
                case 8:
                    rtb.AppendText("对数函数(2):\n");
                    sry = new String[]{
                                "s0=" , s0.ToString("F3"), 
                                ", a=" , (-m_fFunctionsParamaters[8, 2]).ToString("F5"), 
                                ", t0=" , RegressX0[8].ToString("F5") };
                    sy = String.Concat(sry);
                    rtb.AppendText(sy + "\n");
                    break;
                case 9:
                    rtb.AppendText("双曲线函数(1):\n");
                    sry = new String[]{
                                "s0=" , s0.ToString("F3"),
                                ", t0=", RegressX0[9].ToString("F5"), 
                                ", a=" , (-m_fFunctionsParamaters[9, 1]).ToString("F5"), 
                                ", b=" , (-m_fFunctionsParamaters[9, 2]).ToString("F5") };
                    sy = String.Concat(sry);
                    rtb.AppendText(sy + "\n");
                    break;
                case 10: 
                    rtb.AppendText("双曲线函数(2):\n");
                    sry = new String[]{
                                "s0=" , s0.ToString("F3"),
                                ", t0=", RegressX0[10].ToString("F5"), 
                                ", a=" , (-m_fFunctionsParamaters[10, 1]).ToString("F5"), 
                                ", b=" , m_fFunctionsParamaters[10, 2].ToString("F5") };
                    sy = String.Concat(sry);
                    rtb.AppendText(sy + "\n");
                    break;
                case 11: 
                    rtb.AppendText("最大值函数:\n");
                    sry = new String[]{
                                "s0=" , s0.ToString("F3"), 
                                ", t0=", RegressX0[11].ToString("F5"),
                                ", a=" , (-m_fFunctionsParamaters[11, 1]).ToString("F5"), 
                                ", m=" , m_fFunctionsParamaters[11, 2].ToString("F5") };
                    sy = String.Concat(sry);
                    rtb.AppendText(sy + "\n");
                    break;
                case 12:
                    rtb.AppendText("指数饱和函数:\n");
                    // Here s0 is just fh0 negated; RegressY0 is not used.
                    sry = new String[]{ 

                                "s0=" , (-m_MapParameters.fh0).ToString("F3"),
                                ", t0=", RegressX0[12].ToString("F5"), 
                                ", a=" , (-m_fFunctionsParamaters[12, 1]).ToString("F5"), 
                                ", m=" , m_fFunctionsParamaters[12, 2].ToString("F5") };
                    sy = String.Concat(sry);
                    rtb.AppendText(sy + "\n");
                    break;
                case 13:
                    str = "幂级数(多项式)(" + m_iPolyEcof.ToString() + "次):";
                    rtb.AppendText(str + "\n");
                    sy = "s0=" + (-m_MapParameters.fh0).ToString("F3");
                    // A degree-n polynomial has n+1 coefficients, so degree 3 prints a0 to a3,
                    // each negated.
                    for (i = 0; i < m_iPolyEcof + 1; i++)
                    {
                        str = "a" + i.ToString() + "=" + (-m_fPoly[i]).ToString("F5");
                        sy += str;
                    }
                    rtb.AppendText(sy + "\n");
                    break;
                case 14:
                    str = "富立叶级数(" + m_iFourierEcof.ToString() + "次):";
                    rtb.AppendText(str + "\n");
                    sy = " ";
                    // An order-n Fourier series has 2n+1 coefficients, so order 2 prints a0 to a4.
                    // They are not negated and use F3.
                    for (i = 0; i < m_iFourierEcof * 2 + 1; i++)
                    {
                        str = " a" + i.ToString() + "=" + m_fFourier[i].ToString("F3");
                        sy += str;
                    }
                    rtb.AppendText(sy + "\n");
                    break;
                // The combined function (index 19) has no coefficient text.
                case 19:
                    break;
            }
        }

        /// <summary>
        /// Removes the current curve from m_iRegressDrawingList and from comboBox1. Slots 0–18 form
        /// a packed list of drawn function indices ending in -1, and slot 19 is handled apart with
        /// the config flag m_bRegressFunction[19].
        /// </summary>
        private void DeleteCurrentRegress_Click(object sender, EventArgs e)
        {
            int i;
            // The combined-function item is found by its text, not its position. Setting
            // SelectedIndex to 0 raises comboBox1_SelectedIndexChanged, which sets the current
            // curve again from list slot 0.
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
                // Combo item i is taken to match list slot i, so the same i removes both. Example:
                // deleting 5 from [3,5,7,-1,…] at i=1 shifts the later slots left, giving
                // [3,7,-1,…].
                for (i = 0; i < 19; i++)
                {
                    if (m_iCurrentRegressCurve == m_iRegressDrawingList[i])
                    {
                        int j;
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
                            // When no items remain, the combo is hidden, the combined slot and
                            // flag are cleared, and the current curve becomes -100. bHaveRegressed
                            // is also set false, so mouse-move hit testing returns early.
                            comboBox1.Visible = false;
                            m_iRegressDrawingList[19] = -1;
                            m_MapParameters.LineMapCfg.ThisCfg.m_bRegressFunction[19] = false;

                            m_iCurrentRegressCurve = -100;//取消Regress Drawing
                            m_MapParameters.bHaveRegressed = false;
                        }
                        break;
                    }
                }
            }
            pictureBox1.Invalidate();
        }

        /// <summary>
        /// While checked, hovering no longer switches the current curve, because
        /// pictureBox1_MouseMove returns before hit testing.
        /// </summary>
        private void OnlyDrawingCurrentRegress_Click(object sender, EventArgs e)
        {
            OnlyDrawingCurrentRegress.Checked = !OnlyDrawingCurrentRegress.Checked;
            pictureBox1.Invalidate();
        }

        /// <summary>
        /// Opens a modal point-data detail window. It passes the time indices of the start
        /// (comboBox6), from (comboBox3) and to (comboBox4) selections, and uses the menu text
        /// after its first colon as the title.
        /// </summary>
        private void ViewDataFile1_Click(object sender, EventArgs e)
        {
            String str = (String)ViewDataFile1.Text;
            String[] sry = str.Split(':');
            TTimesDate cTD, cFromTD, cToTD;
            ComboBoxItem cItem;

            // Each combo item carries a TTimesDate in Value, and a selection must exist in all
            // three combos.
            cItem = (ComboBoxItem)comboBox6.Items[comboBox6.SelectedIndex];
            cTD = (TTimesDate)cItem.Value;
            cItem = (ComboBoxItem)comboBox3.Items[comboBox3.SelectedIndex];
            cFromTD = (TTimesDate)cItem.Value;
            cItem = (ComboBoxItem)comboBox4.Items[comboBox4.SelectedIndex];
            cToTD = (TTimesDate)cItem.Value;

            LF_PointDataDetailForm cPointDataDetailForm = new LF_PointDataDetailForm(
                                                    m_cSTPjsData, m_cTCB, m_pSysconfig, m_pPointData, m_iMapType,
                                                    cTD.ThisTD.TimesN, cFromTD.ThisTD.TimesN, cToTD.ThisTD.TimesN);
            cPointDataDetailForm.Text = sry[1];
            cPointDataDetailForm.m_cDataFileName = m_cDataFileName;
            cPointDataDetailForm.m_cSheetName = m_cSheetName;            
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here
            // after the call returns.
            cPointDataDetailForm.ShowDialog();
            cPointDataDetailForm.Dispose();
        }

        /// <summary>
        /// Edits the shared m_pLineMapCfg in a modal dialog. On OK it sets m_bLoadFile, clears
        /// bSTDataSaved and repaints. On Cancel nothing changes, but the dialog is still disposed.
        /// </summary>
        private void MapCfg_Click(object sender, EventArgs e)
        {
            TLFLineMapCfgFrom LineMapCfgForm = new TLFLineMapCfgFrom(m_pLineMapCfg, m_iMapType);
            LineMapCfgForm.Text = "绘图配置";
            if (LineMapCfgForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                m_bLoadFile = true;                
                m_cSTPjsData.bSTDataSaved = false;
                pictureBox1.Invalidate();
            }
            LineMapCfgForm.Dispose();
        }

        /// <summary>
        /// The wheel delta becomes dy in zoom mode 2. One standard notch is 120, which zooms out:
        /// the scale drops by 24%. A backward notch (-120) zooms in by 24%.
        /// </summary>
        private void pictureBox1_MouseWheel(object sender, MouseEventArgs e)
        {
            MouseDownAndDrag(2, 0, e.Delta, e.X, e.Y);
        }

        /// <summary>
        /// Mode 1 pans by subtracting the mouse movement from m_iDx/m_iDy. Mode 2 zooms about the
        /// point (mousex, mousey). Both modes set m_bReset before repainting.
        /// </summary>
        private void MouseDownAndDrag( int iMZ, int dx, int dy, int mousex, int mousey )
        {
            m_bReset = true;
            switch (iMZ)
            {
                case 1:
                    m_iDx -= dx;
                    m_iDy -= dy;
                    pictureBox1.Invalidate();
                    break;
                case 2:
                    double RT, RH, H0, X1, Y1;
                    int RX, RY;
                    double ThisHeight = 0;
                    // In load-type-only mode, ThisHeight is the pixel height of the load band. It
                    // is used to convert the mouse y into data units.
                    if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine && m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                        ThisHeight = (m_MapParameters.iMaxT - m_MapParameters.iMinT) * m_MapParameters.fDrawingScaleT;
                    // Data coordinates under the cursor, taken with the scales before the zoom.
                    X1 = (mousex - m_MapParameters.iInnerLeft) / m_MapParameters.fDrawingScaleD;
                    Y1 = (mousey - m_MapParameters.iInnerTop + ThisHeight) / m_MapParameters.fDrawingScaleH;

                    // If the map is larger than m_iMaxMapSize in either dimension, dy is forced
                    // positive so the scale can only shrink. If it is smaller than m_iMinMapSize,
                    // dy is forced negative so the scale can only grow.
                    if ( (m_pCommonMessage.iMapWidth > m_pFun.m_iMaxMapSize) ||
                                    (m_pCommonMessage.iMapHeight > m_pFun.m_iMaxMapSize) )  dy = Math.Abs(dy);
                    else if ( (m_pCommonMessage.iMapWidth < m_pFun.m_iMinMapSize) ||
                                    (m_pCommonMessage.iMapHeight < m_pFun.m_iMinMapSize) )  dy = - Math.Abs( dy );

                    RT = m_MapParameters.fDrawingScaleD;
                    // The scale changes by dy/500 of itself and is clamped at m_fMinMapScale.
                    // Example: scale 2.0 with dy=120 becomes 2.0-0.48=1.52.
                    m_MapParameters.fDrawingScaleD = m_MapParameters.fDrawingScaleD - dy / 500.0 * m_MapParameters.fDrawingScaleD;
                    if (m_MapParameters.fDrawingScaleD < m_pFun.m_fMinMapScale) m_MapParameters.fDrawingScaleD = m_pFun.m_fMinMapScale;

                    // RT is the actual new/old ratio after clamping. The height scale, and the
                    // time scale when the loads line is shown, are multiplied by RT so all axes
                    // zoom together.
                    RT = m_MapParameters.fDrawingScaleD / RT;
                    m_MapParameters.fDrawingScaleH = m_MapParameters.fDrawingScaleH * RT;
                    if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine)  m_MapParameters.fDrawingScaleT = m_MapParameters.fDrawingScaleT * RT;

                    // Finds where the data point under the cursor lands at the new scale, then
                    // shifts the offsets so it stays under the cursor. Example: iInnerLeft=50,
                    // mouse x=250, scale 2 gives X1=100. At 1.52, RX=202, so m_iDx changes by -48.
                    RX = (int)(m_MapParameters.iInnerLeft + X1 * m_MapParameters.fDrawingScaleD);
                    RY = (int)(m_MapParameters.iInnerTop - ThisHeight + Y1 * m_MapParameters.fDrawingScaleH);
                    m_iDx += (RX - mousex);
                    m_iDy += (RY - mousey);
                    pictureBox1.Invalidate();
                    break;
            }
        }

        /// <summary>
        /// Hit-tests every list slot, regression curves first and then speed curves when the config
        /// flag is set. The first hit becomes the current curve and the combo selection, and
        /// nothing changes if no curve is hit. Setting SelectedIndex also raises
        /// comboBox1_SelectedIndexChanged, which invalidates the picture.
        /// </summary>
        private void CatchCurveLines()
        {
            int i;

            for( i=0; i<20; i++)
            {
                if (m_iRegressDrawingList[i] < 0) continue;
                if(CatchRegressFunctionsCurve( m_iRegressDrawingList[i]))
                {
                    m_iCurrentRegressCurve = m_iRegressDrawingList[i];
                    if (m_iCurrentRegressCurve == 19)
                          comboBox1.SelectedIndex = comboBox1.Items.IndexOf("综合函数");
                    else comboBox1.SelectedIndex = i;
                    return;
                }
            }
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bRegressSettlementSpeedCurve)
            {
                for (i = 0; i < 20; i++)
                {
                    if (m_iRegressDrawingList[i] < 0) continue;
                    if (CatchRegressFunctionsSpeedCurve(m_iRegressDrawingList[i]))
                    {
                        m_iCurrentRegressCurve = m_iRegressDrawingList[i];
                        if (m_iCurrentRegressCurve == 19)
                            comboBox1.SelectedIndex = comboBox1.Items.IndexOf("综合函数");
                        else comboBox1.SelectedIndex = i;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Samples the curve at whole-day steps from m_iStartDrawingDays to m_iEndDrawingDays
        /// inclusive. FromDaysGetCurveXY returns screen coordinates through one-element arrays. It
        /// reports a hit when any sample lies within 4 pixels of the last mouse position; only
        /// sample points are tested. Example: step 5 over days 0–100 tests 21 points.
        /// </summary>
        private bool CatchRegressFunctionsCurve( int FunctionsN )
        {
            double[] RX = new double[1];
            double[] RY = new double[1];
            int i;

            for( i = m_iStartDrawingDays; i<m_iEndDrawingDays+1; i = (int)(i + m_fDrawingStep))
            {
                FromDaysGetCurveXY( FunctionsN, i, RX, RY);
                if( Math.Sqrt( (m_iMouseX - RX[0])*(m_iMouseX - RX[0]) + (m_iMouseY - RY[0])  * (m_iMouseY - RY[0]) ) < 4 )
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Same sampling and 4-pixel test as CatchRegressFunctionsCurve, but on the speed curve
        /// from FromDaysGetSpeedCurveXY.
        /// </summary>
        private bool CatchRegressFunctionsSpeedCurve(int FunctionsN)
        {
            double[] RX = new double[1];
            double[] RY = new double[1];
            int i;

            for (i = (int)m_iStartDrawingDays; i < m_iEndDrawingDays + 1; i = (int)(i + m_fDrawingStep))
            {
                FromDaysGetSpeedCurveXY(FunctionsN, i, RX, RY);
                if (Math.Sqrt((m_iMouseX - RX[0]) * (m_iMouseX - RX[0]) + (m_iMouseY - RY[0]) * (m_iMouseY - RY[0])) < 4)
                    return true;
            }
            return false;
        }

        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            // The wheel event goes to the focused control, so the picture takes focus when the
            // mouse moves over it.
            if( !pictureBox1.Focused) pictureBox1.Focus();
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // m_iMouseX/Y are updated only after a pan, so small moves add up until one axis
                // reaches 2 pixels. Then the whole distance is panned at once.
                if (Math.Abs(e.X - m_iMouseX) < 2 && Math.Abs(e.Y - m_iMouseY) < 2) return;
                MouseDownAndDrag(1, e.X - m_iMouseX, e.Y - m_iMouseY, e.X, e.Y);
                m_iMouseX = e.X;
                m_iMouseY = e.Y;
            }
            else
            {
                // Hovering records the position that the hit tests in CatchCurveLines measure
                // against.
                m_iMouseX = e.X;
                m_iMouseY = e.Y;

                if (!m_MapParameters.bHaveRegressed) return;
                if (OnlyDrawingCurrentRegress.Checked) return;

                int iTemp = m_iCurrentRegressCurve;

                CatchCurveLines();
                // Repaints at once only when hovering switched to a different, real curve (index 0
                // or above).
                if (iTemp != m_iCurrentRegressCurve && m_iCurrentRegressCurve >= 0)
                {
                    pictureBox1.Refresh();
                }
            }
        }
        
        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            // Mono paints no form covered by its controls, so the first picture paint runs the form's.
            if (m_pLineMapCfg == null) LF_LineMapForm_Paint(sender, e);
            // Nothing is drawn until a line-map configuration has been loaded.
            if (m_pLineMapCfg == null) return;
            Graphics g = e.Graphics;
            // Canvas type 1 sends this paint into m_Bitmap for saving or printing instead of the
            // screen.
            if (m_iCanvasType == 1) g = Graphics.FromImage(m_Bitmap);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;

            // The DPI is taken from whichever surface is being drawn on, screen or bitmap.
            m_fDpiX = g.DpiX;
            m_fDpiY = g.DpiY;
            SetAndDrawLines(g);

            m_bAdjustFormSize = false;
            m_bDxfPaint = false;
        }

        /// <summary>
        /// Loads the current building node and layer from the shared m_pCommonMessage. When a TCB
        /// is found, it also loads the time unit, the project config and the line-map config for
        /// this map type.
        /// </summary>
        private void LF_LineMapForm_Paint(object sender, PaintEventArgs e)
        {
            m_pCommonMessage.iCurrentMapType = m_iMapType;
            m_cTCBNode = m_pFun.GetTCBNode(m_pCommonMessage.CurrentBuildingNode, m_pCommonMessage.CurrentBuildingLayerNode);
            m_cTCB = m_pFun.GetTCB(m_pCommonMessage.CurrentBuilding, m_pCommonMessage.CurrentBuildingLayer);

            if (m_cTCB != null)
            {
                m_iTimeUnit = m_pFun.GetDateTimeUnit(m_cTCB.BuildingTimesDate);
                m_pSysconfig = m_pCommonMessage.CurrentProject.Cfg;
                m_pLineMapCfg = m_pFun.GetALineMapCfg(m_pSysconfig, 16, m_iMapType);
            }

            if (!TestCurrentNode())
            {
            }
        }

        private void comboBox6_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Moving the start time also moves the from-time combo to the same index, which raises
            // comboBox3's handler too. If from is not before to, the to-time jumps to the last
            // item.
            comboBox3.SelectedIndex = comboBox6.SelectedIndex;
            if (comboBox3.SelectedIndex >= comboBox4.SelectedIndex ) comboBox4.SelectedIndex = comboBox4.Items.Count - 1;

            // The times are stored 1-based, so combo index 0 gives time 1.
            m_MapParameters.iStartHTimes = comboBox6.SelectedIndex + 1;
            m_MapParameters.iFromTimes = comboBox3.SelectedIndex + 1;
            m_MapParameters.iToTimes = comboBox4.SelectedIndex + 1;
            m_MapParameters.fDrawingScaleD = -1;

            m_bRegressed = false; //已回归

            // The config's start time is changed, and the data marked unsaved, only when the value
            // actually differs.
            if (m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime != (comboBox6.SelectedIndex + 1))
            {
                m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime = comboBox6.SelectedIndex + 1;
                m_cSTPjsData.bSTDataSaved = false;
            }

            m_bLoadFile = true;
            pictureBox1.Invalidate();
        } 

        private void comboBox3_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Keeps the to-time after the from-time. Example: with 5 items, picking from=3 while
            // to=2 moves to to index 4.
            if (comboBox3.SelectedIndex >= comboBox4.SelectedIndex) comboBox4.SelectedIndex = comboBox4.Items.Count - 1;
            m_MapParameters.iStartHTimes = comboBox6.SelectedIndex + 1;
            m_MapParameters.iFromTimes = comboBox3.SelectedIndex + 1;
            m_MapParameters.iToTimes = comboBox4.SelectedIndex + 1;
            m_MapParameters.fDrawingScaleD = -1;

            m_bReset = true;
            pictureBox1.Invalidate();
        }

        private void comboBox4_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Unlike comboBox3's handler, from equal to to is allowed here. A to-time before the
            // start also jumps to the last item. Setting SelectedIndex inside this handler raises
            // it once more with the new index.
            if (comboBox3.SelectedIndex > comboBox4.SelectedIndex ||
                comboBox4.SelectedIndex < comboBox6.SelectedIndex ) comboBox4.SelectedIndex = comboBox4.Items.Count - 1;
            m_MapParameters.iStartHTimes = comboBox6.SelectedIndex + 1;
            m_MapParameters.iFromTimes = comboBox3.SelectedIndex + 1;
            m_MapParameters.iToTimes = comboBox4.SelectedIndex + 1;
            m_MapParameters.fDrawingScaleD = -1;

            m_bReset = true;
            pictureBox1.Invalidate();
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Returns on -1, which the combo reports while its selection is cleared.
            if (comboBox1.SelectedIndex < 0) return;
            // The combined-function item maps to index 19 by its text. Every other item position
            // maps to the matching list slot.
            if (comboBox1.Text == "综合函数")
                 m_iCurrentRegressCurve = 19;
            else m_iCurrentRegressCurve = m_iRegressDrawingList[comboBox1.SelectedIndex];

            m_bReset = true;
            pictureBox1.Invalidate();
        }

        private void LF_LineMapForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (ShowInsertPForm != null) ShowInsertPForm.Dispose();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // ShowInsertPForm must exist and its rich text box must hold at least one line, which
            // becomes the window title.
            ShowInsertPForm.Text = ShowInsertPForm.richTextBox1.Lines[0];
            ShowInsertPForm.ShowDialog();
        }

        /// <summary>
        /// Saves the chart as an image. The bitmap is one pixel larger than the map in each
        /// dimension, and the offsets are kept so the screen view can be restored.
        /// </summary>
        private void PictureSaveToFile_Click(object sender, EventArgs e)
        {
            int i = m_iDx;
            int j = m_iDy;

            saveFileDialog1.DefaultExt = "png";
            saveFileDialog1.Filter = "BMP图形文件(*.bmp)|*.bmp" +
                                     "|JPEG图形文件(*.jpeg)|*.jpeg" +
                                     "|JPEG图形文件(*.jpg)|*.jpg" +
                                     "|网络图形文件(*.png)|*.png";
            saveFileDialog1.Title = "保存图形文件";
            saveFileDialog1.FileName = m_cMapName;
            if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                m_Bitmap = m_pFun.GetABitmap(m_pCommonMessage.iMapWidth + 1, m_pCommonMessage.iMapHeight + 1);
                if (m_Bitmap == null) return;
                try
                {
                m_iCanvasType = 1;
                m_iDx = 0; m_iDy = 0;
                // Refresh paints at once, so the chart is drawn into m_Bitmap with zero offsets
                // before it is saved.
                pictureBox1.Refresh();

                // The lower-cased extension picks the format; any other extension is saved as PNG.
                string extension = System.IO.Path.GetExtension(saveFileDialog1.FileName).ToLower( );
                switch( extension )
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
                // Runs even if saving throws. It returns drawing to the screen, restores the
                // offsets, repaints and frees the bitmap.
                m_iCanvasType = 0;
                m_iDx = i; m_iDy = j;
                pictureBox1.Refresh();
                m_Bitmap.Dispose();
                m_Bitmap = null;
                }
            }
        }

        private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // Draws the prepared m_Bitmap at the page origin. The bitmap has to stay alive while
            // the preview dialog is open.
            e.Graphics.DrawImage(m_Bitmap, 0, 0, m_Bitmap.Width, m_Bitmap.Height);
        }

        private void PrintPicture_Click(object sender, EventArgs e)
        {
            int i = m_iDx;
            int j = m_iDy;

            // The bitmap is painted through the same canvas-type switch as saving, and then the
            // screen view is restored.
            m_Bitmap = m_pFun.GetABitmap(m_pCommonMessage.iMapWidth + 1, m_pCommonMessage.iMapHeight + 1);
            if (m_Bitmap == null) return;
            
            m_iCanvasType = 1;
            m_iDx = 0; m_iDy = 0;
            pictureBox1.Refresh();
            m_iCanvasType = 0;
            m_iDx = i; m_iDy = j;
            pictureBox1.Refresh();

            System.Drawing.Printing.PrintDocument pDoc = new System.Drawing.Printing.PrintDocument();
            pDoc.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(printDocument1_PrintPage);
            pDoc.OriginAtMargins = true;
            pDoc.DocumentName = m_cMapName;

            // The page margins are set from the bitmap before the preview is shown.
            m_pFun.SetPageMargins(pDoc, m_Bitmap);

            printPreviewDialog1.Document = pDoc;
            // The preview renders the pages while it is open. That is why the bitmap and document
            // are disposed only after ShowDialog returns.
            printPreviewDialog1.ShowDialog();
            m_Bitmap.Dispose();
            m_Bitmap = null;
            pDoc.Dispose();
        }

        /// <summary>
        /// Canvas type 3 sends one paint into a new TDXFR14Form, with scale 1 and zero offsets. The
        /// screen is then restored, the collected drawing is written to the chosen file, and the
        /// form is disposed.
        /// </summary>
        private void DXFR141_Click(object sender, EventArgs e)
        {
            int i = m_iDx;
            int j = m_iDy;

            saveFileDialog1.DefaultExt = "dxf";
            saveFileDialog1.Filter = "AutoCAD数据交换文件(*.dxf)|*.dxf";
            saveFileDialog1.Title = "存成 dxf 格式图形文件";
            saveFileDialog1.FileName = m_cMapName;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                m_DXFR14Form = new Settlement10x.TDXFR14Form();
                m_iCanvasType = 3;
                m_iDx = 0; m_iDy = 0;
                m_DXFR14Form.AdjustScale = 1.0;
                m_DXFR14Form.fOffsetX = 0;
                m_DXFR14Form.fOffsetY = 0;
                pictureBox1.Refresh();
                m_iCanvasType = 0;
                m_iDx = i; m_iDy = j;
                pictureBox1.Refresh();
                m_DXFR14Form.SaveToDxfFile(saveFileDialog1.FileName);
                m_DXFR14Form.Dispose();
                m_DXFR14Form = null;
            }
        }

        /// <summary>
        /// The components container is disposed only on explicit disposal (disposing true), before
        /// the base form releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
