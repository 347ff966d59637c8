/*
 * Draws a line map with fitted regression curves, keeps the regression-curve selector in step with
 * the drawing list, and exports the map as an image, a printout or DXF. Combo-box and menu
 * handlers change fields in m_MapParameters, set the flags m_bLoadFile, m_bReset or m_bRegressed,
 * and invalidate pictureBox1; the next pictureBox1_Paint reads those flags in SetAndDrawLines. For
 * export and print, m_iCanvasType is switched and the m_iDx/m_iDy offsets are zeroed. A
 * synchronous Refresh then makes the paint handler draw into a bitmap or DXF target. Afterwards
 * the screen state is put back and repainted.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.IO;

namespace Settlement10x {
    public partial class SPWY_LineMapForm : Form {

        //设置回归图形曲线
        private void OutputRegressEcof(RichTextBox rtb, int FunctionsN) {
            // Appends a heading and the fitted coefficients of regression function FunctionsN to
            // rtb. FunctionsN indexes RegressX0, RegressY0 and the first dimension of
            // m_fFunctionsParamaters.
            double bb;
            string temp, line;
            int k;
            // Used as s0 in most cases: the regression origin Y minus fh0. Cases 12 and 13 print
            // -fh0 instead, and case 7 folds fh0 into its coefficient a.
            double fEY0 = RegressY0[FunctionsN] - m_MapParameters.fh0;

            // Any FunctionsN outside 0–14 appends nothing, and neither does 19.
            switch (FunctionsN) {
                case 0:
                    rtb.AppendText("直线方程:\n");
                    // Example: fEY0=10, parameter [0,2]=2, slope parameter [0,1]=0.5 and
                    // RegressX0[0]=4 give b = 10 - 2 - 0.5*4 = 6, and k is shown as -0.50000.
                    bb = (fEY0 - m_fFunctionsParamaters[0, 2] - m_fFunctionsParamaters[0, 1] * RegressX0[0]);
                    // Most stored coefficients are printed with their sign reversed, here and in
                    // the cases below. Intercepts and s0 use three decimals ("f3") and the other
                    // values use five.
                    line = " k=" + (-m_fFunctionsParamaters[0, 1]).ToString("f5");
                    temp = ",  b=" + bb.ToString("f3");
                    line = line + temp;
                    rtb.AppendText(line + "\n"); 
                    break;
                case 1:
                    rtb.AppendText("幂函数:\n");
                    line = "s0=" + fEY0.ToString("f3") + ", t0=" + RegressX0[1].ToString("f5") +
                      ", a=" + (-m_fFunctionsParamaters[1, 1]).ToString("f5") + ", m=" +
                      m_fFunctionsParamaters[1, 2].ToString("f5");
                    rtb.AppendText(line + "\n"); 
                    break;
                case 2:
                    rtb.AppendText("幂函数(S):\n");
                    line = "s0=" + fEY0.ToString("f3") + ", t0=" +
                      RegressX0[2].ToString("f5") + ", a=" + (-m_fFunctionsParamaters[2, 1]).ToString("f5")
                     + ", b=" + m_fFunctionsParamaters[2, 2].ToString("f5") +
                     ", m=" + m_fFunctionsParamaters[2, 3].ToString("f5");
                    rtb.AppendText(line + "\n"); 
                    break;
                case 3:
                    rtb.AppendText("指数函数(1):\n");
                    line = "s0=" + fEY0.ToString("f3") + ", a=" +
                        (-m_fFunctionsParamaters[3, 1]).ToString("f5") + ", m=" +
                         m_fFunctionsParamaters[3, 2].ToString("f5");
                    rtb.AppendText(line + "\n"); 
                    break;
                case 4:
                    rtb.AppendText("指数函数(2):\n");
                    line = "s0=" + fEY0.ToString("f3") + ", t0=" + 
                        RegressX0[4].ToString("f5") + ", a=" +
                       (-m_fFunctionsParamaters[4, 1]).ToString("f5") + ", m=" +
                        m_fFunctionsParamaters[4, 2].ToString("f5");
                    rtb.AppendText(line + "\n"); 
                    break;
                case 5:
                    rtb.AppendText("指数函数(S1):\n");
                    line = "s0=" + fEY0.ToString("f3") +
                    ", a=" + (-m_fFunctionsParamaters[5, 1]).ToString("f5") + ", b=" +
                        m_fFunctionsParamaters[5, 2].ToString("f5") + ", m=" +
                    m_fFunctionsParamaters[5, 3].ToString("f5");
                    rtb.AppendText(line + "\n"); 
                    break;
                case 6:
                    rtb.AppendText("指数函数(S2):\n");
                    line = "s0=" + fEY0.ToString("f3") + ", t0=" +
                      RegressX0[6].ToString("f5") + ", a=" +
                     (-m_fFunctionsParamaters[6, 1]).ToString("f5") + ", b=" +
                     (-m_fFunctionsParamaters[6, 2]).ToString("f5");
                    rtb.AppendText(line + "\n"); 
                    break;
                case 7:
                    rtb.AppendText("对数函数(1):\n");
                    line = "a=" + (-m_fFunctionsParamaters[7, 1] - m_MapParameters.fh0).ToString("f5") +
                        ", b=" + (-m_fFunctionsParamaters[7, 2]).ToString("f5") +
                    ", t0=" + RegressX0[7].ToString("f5");
                    rtb.AppendText(line + "\n"); 
                    break;
                case 8:
                    rtb.AppendText("对数函数(2):\n");
                    line = "s0=" + (fEY0).ToString("f3") + ", a=" +
                           (-m_fFunctionsParamaters[8, 2]).ToString("f5") + ", t0=" +
                           RegressX0[8].ToString("f5");
                    rtb.AppendText(line + "\n"); 
                    break;
                case 9://双曲线函数(1)
                    rtb.AppendText("双曲线函数(1):\n");
                    line = "s0=" + (fEY0).ToString("f3") + ", t0=" +
                        RegressX0[9].ToString("f5") + ", a=" +
                        (-m_fFunctionsParamaters[9, 1]).ToString("f5") + ", b=" +
                         (-m_fFunctionsParamaters[9, 2]).ToString("f5");
                    rtb.AppendText(line + "\n"); 
                    break;
                case 10://双曲线函数(2)
                    rtb.AppendText("双曲线函数(2):\n");
                    line = "s0=" + (fEY0).ToString("f3") + ", t0=" +
                           RegressX0[10].ToString("f5") + ", a=" +
                         (-m_fFunctionsParamaters[10, 1]).ToString("f5") + ", b=" +
                         m_fFunctionsParamaters[10, 2].ToString("f5");
                    rtb.AppendText(line + "\n"); 
                    break;
                case 11://最大值函数
                    rtb.AppendText("最大值函数:\n");
                    line = "s0=" + (fEY0).ToString("f3") +
                      ", t0=" + RegressX0[11].ToString("f5") + ", a=" +
                        (-m_fFunctionsParamaters[11, 1]).ToString("f5") +
                        ", m=" + m_fFunctionsParamaters[11, 2].ToString("f5");
                    rtb.AppendText(line + "\n"); 
                    break;
                case 12://指数饱和函数
                    rtb.AppendText("指数饱和函数:\n");
                    line = "s0=" + ((-m_MapParameters.fh0)).ToString("f3")
                    + ", t0=" + RegressX0[12].ToString("f5") + ", a=" +
                    (-m_fFunctionsParamaters[12, 1]).ToString("f5") + ", m=" +
                    m_fFunctionsParamaters[12, 2].ToString("f5");
                    rtb.AppendText(line + "\n"); 
                    break;
                case 13://幂级数
                    // Degree m_iPolyEcof gives m_iPolyEcof+1 coefficients, so m_fPoly must hold at
                    // least that many.
                    temp = "幂级数(多项式)(" + m_iPolyEcof.ToString() + "次):";
                    rtb.AppendText(temp + "\n"); 
                    temp = "s0=" + (-m_MapParameters.fh0).ToString("f3");
                    line = temp; //开始
                    // Example: degree 2 appends a0, a1 and a2 after the s0 text.
                    for (k = 0; k < (m_iPolyEcof + 1); k++) {
                        temp = "a" + k.ToString() + "=" +
                        (-m_fPoly[k]).ToString("f5");
                        line += temp;
                    }
                    rtb.AppendText(line + "\n");
                    break;
                case 14://富立叶级数
                    temp = "富立叶级数(" + m_iFourierEcof.ToString() + "次):";
                    rtb.AppendText(temp + "\n"); 
                    line = " "; //开始
                    // An order-n Fourier series reads 2n+1 values from m_fFourier. Order 3 prints
                    // a0 through a6.
                    for (k = 0; k < (m_iFourierEcof * 2 + 1); k++) {
                        temp = " a" + k.ToString() + "=" + m_fFourier[k].ToString("f3");
                        line += temp;
                    }
                    rtb.AppendText(line + "\n"); 
                    break;
                case 19://综合函数
                    break;
            }
        }

        private void DeleteCurrentRegress_Click(object sender, EventArgs e) {
            int m, kk, j;
            // Curve id 19 is the composite function. It lives outside the packed list, so its
            // combo item is found by its text rather than by slot index.
            if (m_iCurrentRegressCurve == 19) {//删除的是综合函数
                j = comboBox1.Items.IndexOf("综合函数");
                if (j >= 0) comboBox1.Items.RemoveAt(j);
                // After removal, the current curve falls back to the first listed curve, and the
                // composite's slot and config flag are cleared.
                m_iCurrentRegressCurve = m_iRegressDrawingList[0];
                comboBox1.SelectedIndex = 0;
                m_iRegressDrawingList[19] = -1;
                m_MapParameters.LineMapCfg.ThisCfg.m_bRegressFunction[19] = false;
            } else {//删除回归曲线
                // Slots 0–18 of m_iRegressDrawingList hold curve ids in combo order, with -1 after
                // the last one. The matching slot is closed by shifting later ids left, so combo
                // item m keeps matching slot m. Example: [3,7,9,-1,…] minus 7 becomes [3,9,-1,…].
                for (m = 0; m < 19; m++) {
                    if (m_iCurrentRegressCurve == m_iRegressDrawingList[m]) {//找到
                        for (j = m; j < 18; j++)
                            m_iRegressDrawingList[j] = m_iRegressDrawingList[j + 1];
                        m_iRegressDrawingList[18] = -1;
                        comboBox1.Items.RemoveAt(m);
                        kk = comboBox1.Items.Count;
                        //有可能combobox的SelectedIndex没变，不能正确驱动当前曲线改变
                        if (kk > 0) {
                            m_iCurrentRegressCurve = m_iRegressDrawingList[0];
                            comboBox1.SelectedIndex = 0;
                        } else {
                            // Once the last curve is gone, the selector is hidden and the
                            // composite is cleared too. The current curve is set to -100 and
                            // bHaveRegressed to false, which stops hover picking in
                            // pictureBox1_MouseMove.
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
            // Repaints so the removed curve disappears from the map.
            pictureBox1.Invalidate();
        }

        private void OnlyDrawingCurrentRegress_Click(object sender, EventArgs e) {
            // The check mark is toggled here. While it is set, hovering no longer changes the
            // current curve.
            OnlyDrawingCurrentRegress.Checked = !OnlyDrawingCurrentRegress.Checked;
            pictureBox1.Invalidate();
        }

        private void ViewDataFile1_Click(object sender, EventArgs e) {
            // The text after the first ':' in the menu item becomes the dialog title, so the menu
            // text must contain a colon.
            string temps = ViewDataFile1.Text;
            string[] ss = temps.Split(':');

            // Each of the three time combos holds ComboBoxItem entries whose Value is a
            // TTimesDate. All three need a selection, or the index lookup fails.
            ComboBoxItem item = (ComboBoxItem)comboBox6.Items[comboBox6.SelectedIndex];
            TTimesDate T1 = (TTimesDate)item.Value;
            item = (ComboBoxItem)comboBox3.Items[comboBox3.SelectedIndex];
            TTimesDate T2 = (TTimesDate)item.Value;
            item = (ComboBoxItem)comboBox4.Items[comboBox4.SelectedIndex];
            TTimesDate T3 = (TTimesDate)item.Value;

            // The start, from and to TimesN values are passed along with the shared data objects.
            // The file and sheet names are set before the modal dialog opens, and the dialog is
            // disposed once it closes.
            SPWY_PointDataDetailForm ssk = new SPWY_PointDataDetailForm(m_cSTPjsData, m_cTCB, m_pSysconfig, m_cCurrentPointType, m_pPointData, m_iMapType,
                T1.ThisTD.TimesN, T2.ThisTD.TimesN, T3.ThisTD.TimesN);
            ssk.Text = ss[1];
            ssk.m_cDataFileName = m_cDataFileName;
            ssk.m_cSheetName = m_cSheetName;
            ssk.ShowDialog();
            ssk.Dispose();
        }

        private void MapCfg_Click(object sender, EventArgs e) {
            // The dialog edits m_pLineMapCfg. Only on OK is a reload forced and the project data
            // marked unsaved.
            TSPWYLineMapCfgFrom tmfr = new TSPWYLineMapCfgFrom(m_pLineMapCfg, m_iMapType);
            tmfr.Text = "绘图配置";
            if (tmfr.ShowDialog() == DialogResult.OK) {
                m_bLoadFile = true;
                m_cSTPjsData.bSTDataSaved = false;
                pictureBox1.Invalidate();
            }
            tmfr.Dispose();
        }

        private void pictureBox1_MouseMove(object sender, MouseEventArgs e) {
            if (!pictureBox1.Focused) pictureBox1.Focus();   // 获取输入焦点
            if (e.Button == MouseButtons.Left) {
                // Left-button drags shorter than 2 pixels on both axes are ignored. Storing the
                // position after each call keeps the deltas incremental. Example: last (100,50) to
                // (101,51) is skipped, but (105,50) passes dx=5, dy=0.
                if (Math.Abs(e.X - m_iMouseX) < 2 && Math.Abs(e.Y - m_iMouseY) < 2) return;
                MouseDownAndDrag(1, e.X - m_iMouseX, e.Y - m_iMouseY, e.X, e.Y);
                m_iMouseX = e.X; m_iMouseY = e.Y;
            } else {
                // Without a button held, CatchCurveLines may change m_iCurrentRegressCurve.
                // Repainting only when the id changes to a non-negative value avoids a redraw on
                // every mouse move.
                m_iMouseX = e.X; m_iMouseY = e.Y;
                if (!m_MapParameters.bHaveRegressed) return;
                if (OnlyDrawingCurrentRegress.Checked) return;
                int uu = m_iCurrentRegressCurve;
                CatchCurveLines();
                if (uu != m_iCurrentRegressCurve) {
                    if (m_iCurrentRegressCurve >= 0) {
                        pictureBox1.Refresh();
                    }
                }
            }
        }

        private void pictureBox1_Paint(object sender, PaintEventArgs e) {           
            // Mono paints no form covered by its controls, so the first picture paint runs the form's.
            if (m_pLineMapCfg == null) SPWY_LineMapForm_Paint(sender, e);
            // If the form paint still found no configuration, there is nothing to draw.
            if (m_pLineMapCfg == null) return;
            Graphics g = e.Graphics;
            // Canvas type 1 sends all drawing into m_Bitmap instead of the screen. The export and
            // print handlers use this.
            if (m_iCanvasType == 1) g = Graphics.FromImage(m_Bitmap);

            g.SmoothingMode = SmoothingMode.HighSpeed;
            // The DPI is stored for the drawing code in SetAndDrawLines.
            m_fDpiX = g.DpiX; m_fDpiY = g.DpiY;

            // A point type changed in the configuration forces the data file to be read again.
            if (m_pLineMapCfg.ThisCfg.m_cPointType != m_cCurrentPointType) {
                m_cCurrentPointType = m_pLineMapCfg.ThisCfg.m_cPointType;
                m_bLoadFile = true;
            } 
            
            // Both flags are cleared after one paint, so they affect only that single pass.
            SetAndDrawLines(g);
            m_bAdjustFormSize = false;
            m_bDxfPaint = false;
        }

        private void comboBox6_SelectedIndexChanged(object sender, EventArgs e) {
            // The start time drags the from time to the same index, and the to time moves to the
            // last item whenever it is not after the from time. Setting these SelectedIndex values
            // raises the other combos' handlers as well.
            comboBox3.SelectedIndex = comboBox6.SelectedIndex;
            if (comboBox3.SelectedIndex >= comboBox4.SelectedIndex)
                comboBox4.SelectedIndex = comboBox4.Items.Count - 1;

            // Combo indices are 0-based and the stored times are 1-based: index 0 is time 1.
            m_MapParameters.iStartHTimes = comboBox6.SelectedIndex + 1;
            m_MapParameters.iFromTimes = comboBox3.SelectedIndex + 1;
            m_MapParameters.iToTimes = comboBox4.SelectedIndex + 1;

            m_MapParameters.fDrawingScaleD = -1;
            m_bRegressed = false;

            // The configuration is written, and the data marked unsaved, only when the start time
            // really changes.
            if (m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime != (comboBox6.SelectedIndex + 1)) {
                m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime = comboBox6.SelectedIndex + 1;
                m_cSTPjsData.bSTDataSaved = false;
            }
            // A new start time rereads the file, while comboBox3 and comboBox4 only set m_bReset.
            m_bLoadFile = true; //重新读文件
            pictureBox1.Invalidate();
        }

        private void comboBox3_SelectedIndexChanged(object sender, EventArgs e) {
            if (comboBox3.SelectedIndex >= comboBox4.SelectedIndex)
                comboBox4.SelectedIndex = comboBox4.Items.Count - 1;

            m_MapParameters.iStartHTimes = comboBox6.SelectedIndex + 1;
            m_MapParameters.iFromTimes = comboBox3.SelectedIndex + 1;
            m_MapParameters.iToTimes = comboBox4.SelectedIndex + 1;
            m_MapParameters.fDrawingScaleD = -1;
            m_bReset = true;
            pictureBox1.Invalidate();
        }

        private void comboBox4_SelectedIndexChanged(object sender, EventArgs e) {
            // The to time goes back to the last item if it falls before the from time or the start
            // time. Example: start index 2, from 2, to 1 moves to the last item.
            if (comboBox3.SelectedIndex > comboBox4.SelectedIndex || comboBox4.SelectedIndex < comboBox6.SelectedIndex)
                comboBox4.SelectedIndex = comboBox4.Items.Count - 1;

            m_MapParameters.iStartHTimes = comboBox6.SelectedIndex + 1;
            m_MapParameters.iFromTimes = comboBox3.SelectedIndex + 1;
            m_MapParameters.iToTimes = comboBox4.SelectedIndex + 1;
            m_MapParameters.fDrawingScaleD = -1;
            m_bReset = true;
            pictureBox1.Invalidate();
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e) {
            // The index can be -1 while items are being removed.
            if (comboBox1.SelectedIndex < 0) return;
            // The composite item maps to id 19. Other items map through the drawing list at the
            // same index.
            if (comboBox1.Text == "综合函数") m_iCurrentRegressCurve = 19;
            else m_iCurrentRegressCurve = m_iRegressDrawingList[comboBox1.SelectedIndex];
            m_bReset = true;
            pictureBox1.Invalidate();
        }

        private void SPWY_LineMapForm_Paint(object sender, PaintEventArgs e) {
            // Resolves the current building node and TCB from the shared message object.
            m_pCommonMessage.iCurrentMapType = m_iMapType;
            m_cTCBNode = m_pFun.GetTCBNode(m_pCommonMessage.CurrentBuildingNode, m_pCommonMessage.CurrentBuildingLayerNode);
            m_cTCB = m_pFun.GetTCB(m_pCommonMessage.CurrentBuilding, m_pCommonMessage.CurrentBuildingLayer);


            // m_pLineMapCfg is loaded only when a TCB is found. While it stays null,
            // pictureBox1_Paint draws nothing.
            if (m_cTCB != null) {
                m_iTimeUnit = m_pFun.GetDateTimeUnit(m_cTCB.BuildingTimesDate);
                m_pSysconfig = m_pCommonMessage.CurrentProject.Cfg;
                m_pLineMapCfg = m_pFun.GetALineMapCfg(m_pSysconfig, 11, m_iMapType);
                
            }

            if (!TestCurrentNode()) {
            }
        }

        private void SPWY_LineMapForm_FormClosing(object sender, FormClosingEventArgs e) {
            // button1_Click reuses this form, so it is disposed only when the window closes.
            if (ShowInsertPForm != null)
                ShowInsertPForm.Dispose();
        }

        private void button1_Click(object sender, EventArgs e) {
            // The dialog title is the first line of its text box, so that box must hold at least
            // one line.
            ShowInsertPForm.Text = ShowInsertPForm.richTextBox1.Lines[0];
            ShowInsertPForm.ShowDialog();
        }

        //保存成图形文件
        private void PictureSaveToFile_Click(object sender, EventArgs e) {
            //保存偏移量
            int temp_dx = m_iDx;
            // The screen offsets are kept so the map can be drawn at the origin into the bitmap
            // and then restored.
            int temp_dy = m_iDy;

            //重新设置偏移量
            saveFileDialog1.DefaultExt = "png";
            // The chosen file's extension, not the filter index, picks the image format, and any
            // other extension is saved as PNG.
            saveFileDialog1.Filter = "BMP图形文件(*.bmp)|*.bmp|JPEG图形文件(*.jpeg)|*.jpeg|JPEG图形文件(*.jpg)|*.jpg|网络图形文件(*.png)|*.png";
            saveFileDialog1.Title = "保存图形文件";
            saveFileDialog1.FileName = m_cMapName;

            if (saveFileDialog1.ShowDialog() == DialogResult.OK) {
                // The bitmap is one pixel larger than the map in each direction. If it cannot be
                // created, the method returns before any state is changed.
                m_Bitmap = m_pFun.GetABitmap(m_pCommonMessage.iMapWidth + 1, m_pCommonMessage.iMapHeight + 1);
                if (m_Bitmap == null) return;

                try {
                m_iCanvasType = 1;
                m_iDx = 0;
                m_iDy = 0;
                // Refresh paints synchronously, so m_Bitmap is filled through canvas type 1 before
                // it is saved.
                pictureBox1.Refresh();
                string kk = Path.GetExtension(saveFileDialog1.FileName).ToLower();
                switch (kk) {
                    case ".bmp":
                        m_Bitmap.Save(saveFileDialog1.FileName, ImageFormat.Bmp);
                        break;
                    case ".jpeg":
                        m_Bitmap.Save(saveFileDialog1.FileName, ImageFormat.Jpeg);
                        break;
                    case ".jpg":
                        m_Bitmap.Save(saveFileDialog1.FileName, ImageFormat.Jpeg);
                        break;
                    case ".png":
                        m_Bitmap.Save(saveFileDialog1.FileName, ImageFormat.Png);
                        break;
                    default:
                        m_Bitmap.Save(saveFileDialog1.FileName, ImageFormat.Png);
                        break;
                }
                } finally {
                // The finally block restores the canvas type and offsets, redraws the screen and
                // disposes the bitmap even if saving throws.
                m_iCanvasType = 0;
                m_iDx = temp_dx;
                m_iDy = temp_dy;
                pictureBox1.Refresh();
                m_Bitmap.Dispose(); m_Bitmap = null;
                }
            }
         }

        private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e) {
            // m_Bitmap is drawn at its pixel size from the margin origin, so it must stay alive
            // while the preview is open.
            e.Graphics.DrawImage(m_Bitmap, 0, 0, m_Bitmap.Width, m_Bitmap.Height);
        }

        private void PrintPicture_Click(object sender, EventArgs e) {
            //保存偏移量
            int temp_dx = m_iDx;
            int temp_dy = m_iDy;

            // Same render-to-bitmap step as the image export, but the bitmap is kept for the print
            // preview and disposed only after the dialog closes.
            m_Bitmap = m_pFun.GetABitmap(m_pCommonMessage.iMapWidth + 1, m_pCommonMessage.iMapHeight + 1);
            if (m_Bitmap == null) return;

            m_iCanvasType = 1;
            m_iDx = 0;
            m_iDy = 0;
            pictureBox1.Refresh();
            m_iCanvasType = 0;

            m_iDx = temp_dx;
            m_iDy = temp_dy;
            pictureBox1.Refresh(); 

            System.Drawing.Printing.PrintDocument pr = new System.Drawing.Printing.PrintDocument();
            pr.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(printDocument1_PrintPage);
            // OriginAtMargins puts (0,0) at the margin corner, and SetPageMargins receives the
            // bitmap to size the margins from.
            pr.OriginAtMargins = true;
            pr.DocumentName = m_cMapName;

            m_pFun.SetPageMargins(pr,m_Bitmap);

            printPreviewDialog1.Document = pr;
            printPreviewDialog1.ShowDialog();

            m_Bitmap.Dispose(); m_Bitmap = null;
            pr.Dispose();
        }

        private void DXFR141_Click(object sender, EventArgs e) {
            //保存偏移量
            int temp_dx = m_iDx;
            int temp_dy = m_iDy;

            saveFileDialog1.DefaultExt = "dxf";
            saveFileDialog1.Filter = "AutoCAD数据交换文件(*.dxf)|*.dxf";
            saveFileDialog1.Title = "存成 dxf 格式图形文件";
            saveFileDialog1.FileName = m_cMapName;
            
            if (saveFileDialog1.ShowDialog() == DialogResult.OK) {
                // Canvas type 3 makes the paint pass record into this DXF form, at scale 1 with
                // zero offsets. The file is written only after the screen state is restored.
                m_DXFR14Form = new TDXFR14Form();

                m_iCanvasType = 3;      // DXF 图形
                m_DXFR14Form.AdjustScale = 1.0;
                m_DXFR14Form.fOffsetX = 0;
                m_DXFR14Form.fOffsetY = 0;

                m_iDx = 0;
                m_iDy = 0;
                pictureBox1.Refresh();
                m_iCanvasType = 0;
                m_iDx = temp_dx;
                m_iDy = temp_dy;
                pictureBox1.Refresh();
                m_DXFR14Form.SaveToDxfFile(saveFileDialog1.FileName);
                m_DXFR14Form.Dispose(); m_DXFR14Form = null;
            }
        }

        protected override void Dispose(bool disposing) {
            // Disposes designer components before the base form cleans up.
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
