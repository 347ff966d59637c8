/*
 * Draws a profile chart for an ordered run of monitoring points and lets the user annotate,
 * reorder and export it. The horizontal axis is the cumulative plan distance between consecutive
 * points; the vertical axis is the value GetHOfTwoDay returns as fHeight for the two periods
 * picked in comboBox1 and comboBox2. TestCurrentNode checks the tree selection before every paint.
 * pictureBox1_Paint then reloads dates and point order when m_bHaveLoadedDate is false, lays out
 * the frame from font heights and value extents, and draws the grid, profile, user labels and
 * summary text, in that order. The same drawing methods write to the screen, to m_Bitmap or to a
 * DXF form, depending on m_iCanvasType. Mouse handlers pan, zoom, capture segments for labels and
 * reorder points, and m_bReset says whether cached distances, values and statistics must be
 * recomputed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Drawing.Printing;

namespace Settlement10x
{
    /// <summary>
    /// WinForms window holding all chart state as fields. Most methods read the combo selections,
    /// OrderedSP and the scale fields directly rather than taking parameters.
    /// </summary>
    public class SW_ZhanKai1Form : System.Windows.Forms.Form
    {
        #region 窗体名
       
        //窗体只能通过 TCommonmessage 建立
        public SW_ZhanKai1Form(TCommonMessage comg, string name)
        {
            InitializeComponent();
            // The wheel handler is wired here rather than in InitializeComponent; each wheel event
            // is passed to MouseDownAndDrag as a zoom request with the wheel delta.
            pictureBox1.MouseWheel += new MouseEventHandler(pictureBox1_MouseWheel);
            m_pCommonMessage = comg;
            m_cProjectName = name;
            // m_pLineMapCfg stays null until SW_ZhanKai1Form_Shown fetches it from this
            // configuration.
            m_pSysconfig = m_pCommonMessage.CurrentProject.Cfg;
            m_cDelectedZKTString = new ByteStrings512();
            // Loads the cursor from a resource named CursorHand.cur stored alongside this type in
            // its assembly.
            Cursor = new Cursor(GetType(), "CursorHand.cur");
            // Lays out the toolbar labels and combo boxes, which needs the controls that
            // InitializeComponent has just created.
            AdjustNoteBoxDis();
        }
        /// <summary>
        /// Node of a singly linked list of user-placed labels. The list heads m_pGradient and
        /// m_pErrors are empty dummy nodes whose Next is the first real label.
        /// </summary>
        public class GandE
        {
            /// <summary>
            /// d is a position along the distance axis and h a value on the vertical axis, both in
            /// chart units, so labels follow zoom and pan; gh is the finished label text.
            /// </summary>
            public double d;
            public double h;
            public string gh;
            public GandE Next;
        };

        //调整控件距离
        private void AdjustNoteBoxDis()
        {
            // Each call places one control using the control placed by the previous call as its
            // anchor, so the chain only works in this left-to-right order.
            m_pFun.AdjustToRight(label5, comboBox1);
            m_pFun.AdjustToRight(comboBox1, label2);
            m_pFun.AdjustToRight(label2, comboBox2);
            m_pFun.AdjustToRight(comboBox2, label3);
            m_pFun.AdjustToRight(label3, label1);
            m_pFun.AdjustToRight(label1, comboBox3);
        }

        private void SW_ZhanKai1Form_Paint(object sender, PaintEventArgs e)
        {
            if (!TestCurrentNode()) return;
            // Marks map type 7 in the shared TCommonMessage; pictureBox1_Paint and SetMapForm
            // write the same value.
            m_pCommonMessage.iCurrentMapType = 7;
        }
      
        /// <summary>
        /// Returns true only when the current tree selection still resolves to the building this
        /// window opened on and at least two of its points have Checked == 7. Otherwise it either
        /// closes the window or disables pictureBox1. It also decides when pictureBox1_Paint must
        /// reload, by clearing m_bHaveLoadedDate.
        /// </summary>
        private bool TestCurrentNode()
        {
            // m_cTCB is looked up again on every call, even when the tree node has not changed.
            m_cTCB = m_pFun.GetTCB(m_pCommonMessage.CurrentBuilding, m_pCommonMessage.CurrentBuildingLayer);
            if (m_cCurrentNode != m_pCommonMessage.CurrentNode)
            {
                m_cCurrentNode = m_pCommonMessage.CurrentNode;
                m_cCurrentProject = m_pCommonMessage.CurrentProject;
                if (m_cTCB == null) { Close(); return false; }//当前节点错,即当前节点的祖先节点不是监测网建筑物
                // Only a TCB whose BuildingID is 15 is charted; any other kind closes the window.
                if (m_cTCB.ThisData.BuildingID != 15) { Close(); return false; }

                // The first accepted TCB is remembered in m_cBakTCB. A later node that resolves to
                // a different TCB closes the window (the else branch below), so one window never
                // switches buildings.
                if (m_cBakTCB == null)
                {
                    m_cBakTCB = m_cTCB;

                    // All later edits, such as CurrentZKT and point order, go to this clone;
                    // FormClosing copies CurrentZKT back to m_cBakTCB.
                    m_aCurrentBuilding = m_cTCB.Clone();
                    // With no second entry in the period list there is no pair of periods to
                    // compare, so the window closes.
                    if (m_cTCB.BuildingTimesDate.Next == null)//只有原始日期时关闭窗体
                    {
                        Close(); return false;
                    }
                    // A layer is charted as if it were a building: its ID is zeroed and it borrows
                    // the ONext list of the current building.
                    if (m_cTCB.ThisData.BuildingID > 10)//如果是建筑物层，则用将层临时当成一个建筑物处理
                    {
                        m_aCurrentBuilding.ThisData.BuildingID = 0;
                        m_aCurrentBuilding.ONext = m_pCommonMessage.CurrentBuilding.ONext;
                    }
                    m_iMCurrentPointNum = 0;
                    m_bHaveLoadedDate = false;
                }
                else if (m_cBakTCB != m_cTCB) { Close(); return false; }
            }

            // Counts the points selected for charting (Checked == 7) in the cloned building.
            int n = 0;
            SettlementPoints p = m_aCurrentBuilding.SNext;
            for (; p != null; p = p.Next)
            {
                if (p.ThisData.Checked == 7) n++;
            }
            if (n < 2)
            {
                // Warns only when the count drops from two or more to below two. For example, a
                // previous count of 3 and a new count of 1 shows the message once; the next paint
                // sees a previous count of 1 and stays silent.
                if (m_iMCurrentPointNum >= 2)
                    MessageBox.Show("选择的测点太少(小于2)。");

                m_iMCurrentPointNum = n;
                pictureBox1.Enabled = false;
                return false;
            }
            else
            {
                // A change in the number of checked points forces pictureBox1_Paint to rebuild the
                // date lists and the point order.
                if (n != m_iMCurrentPointNum)
                {
                    m_iMCurrentPointNum = n;
                    m_bHaveLoadedDate = false;
                }
                pictureBox1.Enabled = true;
                return true;
            }
        }
        #endregion
        #region //1.地址绘制
  
        /// <summary>
        /// Main render pass. It validates the selection, lazily loads periods and point order,
        /// computes fonts, units, extents, scale and frame, then draws the layers. The same pass is
        /// reused for bitmap and DXF export by switching m_iCanvasType first.
        /// </summary>
        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            if (!TestCurrentNode()) return;

            // For bitmap export (type 1) drawing goes into m_Bitmap instead of the control. For
            // DXF export the control's Graphics stays as m_pCanvas but is used only for clearing
            // and measuring text.
            Graphics g = e.Graphics;
            if (m_iCanvasType == 1)
                g = Graphics.FromImage(m_Bitmap);
            g.SmoothingMode = SmoothingMode.HighQuality;

            m_pCommonMessage.iCurrentMapType = 7;
            // Every drawing helper and every text measurement goes through this shared m_pCanvas,
            // so it must be set before anything below runs.
            m_pCanvas = g;

            // The DPI converts configured paper sizes in millimetres to pixels in GetMapScale and
            // is used in the printed scale ratios.
            m_fDpiX = g.DpiX;
            m_fDpiY = g.DpiY;

            // Runs on the first paint and after anything clears m_bHaveLoadedDate: refills both
            // period combos, restores the selections, rebuilds OrderedSP from comboBox3 and clears
            // all interactive marks.
            if (!m_bHaveLoadedDate)
            {
                // The end-period index is saved before the combo is cleared. -1 on the first load
                // selects the last period.
                m_iToTimes = comboBox2.SelectedIndex;
                comboBox1.Items.Clear();
                comboBox2.Items.Clear();
                m_pFun.AddTimesDatesToComboBox(m_aCurrentBuilding.BuildingTimesDate, comboBox1, comboBox2);
                if (m_iToTimes >= 0 && m_iToTimes < comboBox2.Items.Count)
                    comboBox2.SelectedIndex = m_iToTimes;
                else
                    comboBox2.SelectedIndex = comboBox2.Items.Count - 1;
                // m_iFromTime is 1-based. An out-of-range value falls back to the first period;
                // for example, with 5 items a stored value of 7 becomes 1, which is index 0.
                if (m_pLineMapCfg.ThisCfg.m_iFromTime < 1 || m_pLineMapCfg.ThisCfg.m_iFromTime > comboBox1.Items.Count)
                    m_pLineMapCfg.ThisCfg.m_iFromTime = 1;
                comboBox1.SelectedIndex = m_pLineMapCfg.ThisCfg.m_iFromTime - 1;

                // With an empty point order nothing is drawn and m_bHaveLoadedDate stays false, so
                // the next paint tries again.
                if (!GetSelectedPointsOrder())
                {
                    return;
                }
                m_bHaveLoadedDate = true;

                // User labels refer to the old dates and order, so they are discarded along with
                // the modes that create them.
                SetPointsOrder.Checked = false;
                MarkGradient.Checked = false;
                MarkPointsError.Checked = false;
                MarkDistance.Checked = m_pLineMapCfg.ThisCfg.m_bPartLine;
                m_pErrors = null;
                m_pGradient = null;
                DisplayMap.Checked = false;

                // A negative scale makes GetMapScale recompute from the configured paper size, and
                // m_bReset makes GetMaxMinHD and the cached point data refresh.
                m_fDrawingScaleD = -1;
                m_bReset = true;
            }

            // b is passed to every drawing helper as ToCanvas: true draws on m_pCanvas, false
            // writes DXF entities through m_DXFR14Form.
            bool b = true;//如果是编辑图，则画文本到g,否则，只画文本到dxf文件格式
            int iWidth, iHeight;
            // Case 3 is set only by DXFR141_Click; case 1 by the bitmap save and print handlers;
            // case 0 is normal on-screen drawing.
            switch (m_iCanvasType)
            {
                case 0:
                    m_pCanvas = g;
                    iWidth = pictureBox1.Width;
                    iHeight = pictureBox1.Height;
                    break;
                case 1:
                    iWidth = m_Bitmap.Width;
                    iHeight = m_Bitmap.Height;
                    break;
                case 2:
                    break;
                case 3:
                    iWidth = Width;
                    iHeight = Height;
                    b = false;
                    break;
            }

            m_pCanvas.Clear(Color.White);

            // Font heights feed the margins in SetMapParameters, so they are measured before the
            // scale and frame are computed.
            GetNoteHeight();

            GetNoteUnit();

            //绘图布局
            if (m_bReset)
                GetMaxMinHD();
            // The scale is recomputed only while unset, so a zoom or a scale chosen in the size
            // dialog survives later repaints.
            if (m_fDrawingScaleD < 0.00001)
                GetMapScale();
            // The frame is recomputed on every paint because margins depend on fonts and the
            // summary-line count, and its size depends on the current scales.
            SetMapForm();

            // Pan offsets are subtracted from the map-space frame to get screen positions. For
            // example, a map-space left edge of 120 with m_iDx = 40 gives an inner left of 80.
            m_iInnerLeft = m_iMapInnerLeft - m_iDx;
            m_iInnerRight = m_iMapInnerRight - m_iDx;
            m_iInnerTop = m_iMapInnerTop - m_iDy;
            m_iInnerBottom = m_iMapInnerBottom - m_iDy;

            // Layer order: grid and frame first, then the profile, then user labels, then the
            // automatic summary text on top.
            DrawingMapLineAndGrid(b);

            DrawingGradientLine(b);

            //标字符
            DrawingGradientNote(b);

            DrawingErrorNote(b);
            
            //标字符
            DrawingAutoNote(b);

            // After a full pass the distances and values cached in each point node are current, so
            // later paints reuse them until something sets m_bReset again.
            m_bReset = false;
        }

        /// <summary>
        /// Writes the chart title centred above the frame and a stack of summary lines below it,
        /// one line per enabled option group. A line is printed only when its text is longer than 8
        /// characters, which skips groups whose flags are all off.
        /// </summary>
        private void DrawingAutoNote(bool ToCanvas)
        {
            ComboBoxItem r;

            // The period nodes are read back from the Value of the selected ComboBoxItem in each
            // combo.
            r = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
            TTimesDate ltd1 = (TTimesDate)(r.Value);
            r = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
            TTimesDate ltd2 = (TTimesDate)(r.Value);

            // Pair statistics are recomputed only on a reset pass; zoom and pan repaints reuse the
            // cached m_fZh* fields.
            if (m_bReset)
                GetAutoNoteItems();

            double x, d1;
            string s, s1, s2, sfh;
            //////////////绘图名:

            if (m_pLineMapCfg.ThisCfg.m_bMapName)
            {
                GetGradientMapName();//形成图名s
                m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cNameFontName, m_pLineMapCfg.ThisCfg.m_iNameFontSize);
                m_pFun.m_fontSize = m_pCanvas.MeasureString(m_cMapName, m_pFun.m_font);
                // Centres the title across the full map width, minus pan. For example, iMapWidth
                // 1000 and a title 200 wide give x = 400 - m_iDx.
                x = (m_pCommonMessage.iMapWidth / 2) - m_pFun.m_fontSize.Width / 2.0 - m_iDx;
                // The title sits at 0.7 of the name font height from the top, inside the 2 ×
                // name-height top margin reserved in SetMapParameters.
                d1 = (m_iNameFontHeight * 0.7) - m_iDy;

                // DXF positions are passed as Height minus the screen y, flipping the vertical
                // axis; this pattern recurs in every DXF call below.
                if (ToCanvas)
                    m_pFun.TextOutA(m_pCanvas, x, d1, m_cMapName);
                else
                    m_DXFR14Form.TextToDxf(x, Height - d1, 12, m_cMapName);
            }
            m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cOtherFontName, m_pLineMapCfg.ThisCfg.m_iOtherFontSize);
            x = m_iInnerLeft;
            // With m_bMeanLoadsValue, DrawingMapLineAndGrid puts the distance labels and distance
            // unit under the frame, so the summary starts one note height lower.
            if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                d1 = (m_iInnerBottom + m_iNoteFontHeight * 2.8);
            else
                d1 = (m_iInnerBottom + m_iNoteFontHeight * 1.8);

            // Line spacing is 1.2 note heights, matching the 0.2-per-line allowance in
            // fBottomMargin.
            double ref_dis = 1.2;
            double ref_height = (double)m_iNoteFontHeight * ref_dis;
            s = "";
            // Scale ratios are written only to the screen or bitmap, never to DXF. The distance
            // ratio is 1000 × (DPI / 25.4) / m_fDrawingScaleD; for example, at 96 DPI and 3.78
            // pixels per unit it rounds to 1:1000.
            if (ToCanvas)
            {
                if (m_pLineMapCfg.ThisCfg.m_bOutPutTimeScale && m_pLineMapCfg.ThisCfg.m_bOutPutHScale)
                    s = @"距离比例 1:" + ((int)(1000 * m_fDpiX / 25.4 / m_fDrawingScaleD + 0.5)).ToString() + ";   水位比例 1:" + (m_fDpiY / 25.4 * m_pFun.fScaleParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] / m_fDrawingScaleH).ToString("f1");
                else if (m_pLineMapCfg.ThisCfg.m_bOutPutTimeScale)
                    s = @"距离比例 1:" + ((int)(1000 * m_fDpiX / 25.4 / m_fDrawingScaleD + 0.5)).ToString();
                else if (m_pLineMapCfg.ThisCfg.m_bOutPutHScale)
                    s = @"水位比例 1:" + (m_fDpiY / 25.4 * m_pFun.fScaleParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] / m_fDrawingScaleH).ToString("f1");
            }
            // The length test skips the line when its flags left s empty.
            if (s.Length > 8)
            {
                if (ToCanvas) m_pFun.TextOutA(m_pCanvas, x, d1, s);
                // d1 moves down only after a line is written, so disabled lines leave no gaps.
                d1 += ref_height;
            }
            s       = "";

            // m_iZhTimesDays comes from GetAutoNoteItems, which runs above on reset passes.
            sfh = m_pFun.GetDaysString(m_iZhTimesDays);
            // Both dates include hour and minute when either period has a time of day, so the two
            // dates are always formatted alike.
            s1 = m_pFun.GetDateString(m_pFun.ShowHourAndMin(ltd1.ThisTD.cHour, ltd1.ThisTD.cMinute) || m_pFun.ShowHourAndMin(ltd2.ThisTD.cHour, ltd2.ThisTD.cMinute), ltd1);
            s2 = m_pFun.GetDateString(m_pFun.ShowHourAndMin(ltd1.ThisTD.cHour, ltd1.ThisTD.cMinute) || m_pFun.ShowHourAndMin(ltd2.ThisTD.cHour, ltd2.ThisTD.cMinute), ltd2);
            if (m_pLineMapCfg.ThisCfg.m_bWriteTimesOnMap && m_pLineMapCfg.ThisCfg.m_bH)
            {
                // The period count shown is the TimesN of the head of the period list minus one.
                s = "水位监测从" + s1 + "(第" + ltd1.ThisTD.TimesN + "期)到" + s2 + "(第" + ltd2.ThisTD.TimesN + "期),累计" + (m_aCurrentBuilding.BuildingTimesDate.ThisTD.TimesN - 1) + "期,历时" + sfh + ".";
            }
            else if (m_pLineMapCfg.ThisCfg.m_bWriteTimesOnMap)
            {
                s = "水位监测从" + s1 + "(第" + ltd1.ThisTD.TimesN + "期)到" + s2 + "(第" + ltd2.ThisTD.TimesN + "期),累计" + (m_aCurrentBuilding.BuildingTimesDate.ThisTD.TimesN - 1) + "期.";
            }
            else if (m_pLineMapCfg.ThisCfg.m_bH)
            {
                s = "水位监测历时" + sfh + ".";
            }
            if (s.Length > 8)
            {
                if (ToCanvas) m_pFun.TextOutA(m_pCanvas, x, d1, s);
                else m_DXFR14Form.TextToDxf(x, Height - d1, 8, s);
                d1 += ref_height;
            }

            s = "";
            // Gradient extremes are formatted with the factor and decimal count that GetNoteUnit
            // derived from m_iClinUnit.
            s1 = m_pFun.MyFloatToStr00(m_fZhMaxGradient, m_fTitlEcof, m_pLineMapCfg.ThisCfg.m_iClinDot);
            s2 = m_pFun.MyFloatToStr00(m_fZhMinGradient, m_fTitlEcof, m_pLineMapCfg.ThisCfg.m_iClinDot);
            if (m_pLineMapCfg.ThisCfg.m_bMaxTimeH && m_pLineMapCfg.ThisCfg.m_bLastTimesH)
            {
                s = "累计斜率:最大" + s1 + m_fTitlUnit + "(" + m_cZhMaxGradient1 + "," + m_cZhMaxGradient2 + "),最小" + s2 + m_fTitlUnit + "(" + m_cZhMinGradient1 + "," + m_cZhMinGradient2 + ").";
            }
            else if (m_pLineMapCfg.ThisCfg.m_bMaxTimeH)
            {
                s = "最大累计斜率" + s1 + m_fTitlUnit + "(" + m_cZhMaxGradient1 + "," + m_cZhMaxGradient2 + ").";
            }
            else if (m_pLineMapCfg.ThisCfg.m_bLastTimesH)
            {
                s = "最小累计斜率" + s2 + m_fTitlUnit + "(" + m_cZhMinGradient1 + "," + m_cZhMinGradient2 + ").";
            }
            if (s.Length > 8)
            {
                if (ToCanvas)
                    m_pFun.TextOutA(m_pCanvas, x, d1, s);
                else m_DXFR14Form.TextToDxf(x, Height - d1, 8, s);
                d1 += ref_height;
            }

            /////////////累计水位差
            s = "";
            // Difference extremes are already in the note unit, so they use factor 1 and the
            // note's decimal count.
            s1 = m_pFun.MyFloatToStr00(m_fZhMaxErrors, 1, m_pLineMapCfg.ThisCfg.m_iMapNoteTDot);
            s2 = m_pFun.MyFloatToStr00(m_fZhMinErrors, 1, m_pLineMapCfg.ThisCfg.m_iMapNoteTDot);
            if (m_pLineMapCfg.ThisCfg.m_bHSpeed && m_pLineMapCfg.ThisCfg.m_bMaxHSpeed)
            {
                s = "累计水位差:最大" + s1 + m_pFun.charUnit[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] + "(" + m_cZhMaxErrors1 + "," + m_cZhMaxErrors2 + "),最小" + s2 + m_pFun.charUnit[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] + "(" + m_cZhMinErrors1 + "," + m_cZhMinErrors2 + ").";
            }
            else if (m_pLineMapCfg.ThisCfg.m_bHSpeed)
            {
                s = "最大累计水位差:" + s1 + m_pFun.charUnit[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] + "(" + m_cZhMaxErrors1 + "," + m_cZhMaxErrors2 + ").";
            }
            else if (m_pLineMapCfg.ThisCfg.m_bMaxHSpeed)
            {
                s = "最小累计水位差:" + s2 + m_pFun.charUnit[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] + "(" + m_cZhMinErrors1 + "," + m_cZhMinErrors2 + ").";
            }
            if (s.Length > 8)
            {
                if (ToCanvas)
                    m_pFun.TextOutA(m_pCanvas, x, d1, s);
                else m_DXFR14Form.TextToDxf(x, Height - d1, 8, s);
                d1 += ref_height;
            }

            s = "";
            // Speed extremes use the factor and unit text GetNoteUnit obtained from GetSpeedUnit.
            s1 = m_pFun.MyFloatToStr00(m_fZhMaxSpeed, m_fSpeedEcof, m_pLineMapCfg.ThisCfg.m_iSpeedDot);
            s2 = m_pFun.MyFloatToStr00(m_fZhMinSpeed, m_fSpeedEcof, m_pLineMapCfg.ThisCfg.m_iSpeedDot);
            if (m_pLineMapCfg.ThisCfg.m_bMaxTimeHSpeed && m_pLineMapCfg.ThisCfg.m_bLastTimesHSpeed)
            {
                s = "累计水位差变化速度:最大" + s1 + m_fSpeedUnit + "(" + m_cZhMaxSpeed1 + "," + m_cZhMaxSpeed2 + "),最小" + s2 + m_fSpeedUnit + "(" + m_cZhMinSpeed1 + "," + m_cZhMinSpeed2 + ").";
            }
            else if (m_pLineMapCfg.ThisCfg.m_bMaxTimeHSpeed)
            {
                s = "最大累计水位差变化速度:" + s1 + m_fSpeedUnit + "(" + m_cZhMaxSpeed1 + "," + m_cZhMaxSpeed2 + ").";
            }
            else if (m_pLineMapCfg.ThisCfg.m_bLastTimesHSpeed)
            {
                s = "最小累计水位差变化速度:" + s2 + m_fSpeedUnit + "(" + m_cZhMinSpeed1 + "," + m_cZhMinSpeed2 + ").";
            }
            if (s.Length > 8)
            {
                if (ToCanvas) m_pFun.TextOutA(m_pCanvas, x, d1, s);
                else m_DXFR14Form.TextToDxf(x, Height - d1, 8, s);
                d1 += ref_height;
            }
        }
        /// <summary>
        /// Builds m_cMapName from the project name, the building or building-plus-layer name and
        /// the configured title, arranged according to m_iMapNameType. Only values 0 to 5 assign a
        /// name. The period range is always appended.
        /// </summary>
        private void GetGradientMapName()
        {
            string s = "";
            // Buildings with an ID below 10 get a fixed suffix; layers get the layer's own name
            // after the building name.
            if (m_cTCB.ThisData.BuildingID < 10)
                s = m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuilding.ThisData.BuildingName) + "-" + "沉降";
            else
                s = m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuilding.ThisData.BuildingName) + "-" + m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuildingLayer.ThisData.BuildingName);
            switch (m_pLineMapCfg.ThisCfg.m_iMapNameType)
            {
                case 0: m_cMapName = m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "-" + s + "-" + m_pFun.FromBytesToString(m_pLineMapCfg.ThisCfg.m_cMapName); break;
                case 1: m_cMapName = "[" + m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "]-[" + s + "]-" + m_pFun.FromBytesToString(m_pLineMapCfg.ThisCfg.m_cMapName); break;
                case 2: m_cMapName = s + "-" + m_pFun.FromBytesToString(m_pLineMapCfg.ThisCfg.m_cMapName); break;
                case 3: m_cMapName = "[" + s + "]-" + m_pFun.FromBytesToString(m_pLineMapCfg.ThisCfg.m_cMapName); break;
                case 4: m_cMapName = m_pFun.FromBytesToString(m_pLineMapCfg.ThisCfg.m_cMapName); break;
                case 5: m_cMapName = "[" + m_pFun.FromBytesToString(m_pLineMapCfg.ThisCfg.m_cMapName) + "]"; break;
            }
            ComboBoxItem r;
            r = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
            TTimesDate d1 = (TTimesDate)(r.Value);
            r = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
            TTimesDate d2 = (TTimesDate)(r.Value);
            // For example, periods 3 and 8 append "(3-8期)".
            m_cMapName += "(" + d1.ThisTD.TimesN + "-" + d2.ThisTD.TimesN + "期)";
        }

        /// <summary>
        /// Walks consecutive pairs of OrderedSP and, for each pair where both points have a value,
        /// computes the gradient, the absolute difference and the difference per day. It keeps the
        /// largest and smallest of each, with the names of the two points that produced it.
        /// </summary>
        private void GetAutoNoteItems()
        {
            SettlementPoints q1, q;

            ComboBoxItem r;
            r = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
            TTimesDate ltd1 = (TTimesDate)(r.Value);
            r = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
            TTimesDate ltd2 = (TTimesDate)(r.Value);
            m_LastTD = ltd2;

            // Days between the two selected periods; this is the divisor for the speed statistic.
            m_iZhTimesDays = m_pFun.TwoDays(true, ltd2.ThisTD.Year, ltd2.ThisTD.Month, ltd2.ThisTD.Day, ltd2.ThisTD.cHour, ltd2.ThisTD.cMinute, ltd1.ThisTD.Year, ltd1.ThisTD.Month, ltd1.ThisTD.Day, ltd1.ThisTD.cHour, ltd1.ThisTD.cMinute);
            double dx;
            int sw = 0, sw1 = 0;
            double h;

            double fh = 0, restfh = 0;
            double d;

            PointsDataDetail tdata = new PointsDataDetail();


            // Sentinel starting values. With fewer than two consecutive points that have values,
            // they are never replaced and reach the summary text unchanged.
            m_fZhMaxGradient = -99999999;
            m_fZhMinGradient = +99999999;
            m_fZhMaxErrors = -99999999;
            m_fZhMinErrors = +99999999;
            m_fZhMaxSpeed = -99999999;
            m_fZhMinSpeed = +99999999;
            dx = 0;
            restfh = 0;
            // q starts equal to q1, so the first point adds zero distance.
            q1 = OrderedSP.Next;
            q = q1;
            for (; q1 != null; q1 = q1.Next)
            {
                // h is the squared plan distance between the previous point and the current one.
                h = (q1.ThisData.x - q.ThisData.x) * (q1.ThisData.x - q.ThisData.x)
                  + (q1.ThisData.y - q.ThisData.y) * (q1.ThisData.y - q.ThisData.y);
                dx += Math.Sqrt(h);
                m_pFun.GetHOfTwoDay(q1, tdata, m_aCurrentBuilding.BuildingTimesDate, ltd1, ltd2, 0, 0, false, 0, 0, false, m_pLineMapCfg.ThisCfg.m_cPointType);
                // The code treats a magnitude of 99999999 or more as "no value in this period
                // range" for the point.
                if (Math.Abs(tdata.ThisData.fTotalS) < 99999999)
                {
                    // The charted quantity is fHeight; it is copied into fTotalS and then scaled
                    // into the note unit by fUnitParameter.
                    tdata.ThisData.fTotalS = tdata.ThisData.fHeight;
                    fh = m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] * tdata.ThisData.fTotalS;
                    // sw1 marks the current point as valid and sw the previous one, so a point
                    // without a value breaks the pair chain.
                    sw1 = 1;
                    if (sw != 0)
                    {
                        ////////////////////////////////1.斜率,
                        d = 0;
                        // Gradient = 1000 × |Δ| / unit factor / distance. For example, with a
                        // factor of 1000, Δ = 50 note units and a distance of 10, the result is 5.
                        // Pairs closer than √0.001 get 0.
                        if (h > 0.001)
                            d = 1000 * Math.Abs(restfh - fh) / m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] / Math.Sqrt(h);
                        if (d > m_fZhMaxGradient)
                        {
                            m_cZhMaxGradient1 = m_pFun.FromBytesToString(q.ThisData.PointsName1);
                            m_cZhMaxGradient2 = m_pFun.FromBytesToString(q1.ThisData.PointsName1);
                            m_fZhMaxGradient = d;
                        }
                        if (d < m_fZhMinGradient)
                        {
                            m_cZhMinGradient1 = m_pFun.FromBytesToString(q.ThisData.PointsName1);
                            m_cZhMinGradient2 = m_pFun.FromBytesToString(q1.ThisData.PointsName1);
                            m_fZhMinGradient = d;
                        }

                        ////////////////////////////////2.  水位差
                        d = Math.Abs(restfh - fh);
                        // The difference is absolute, in note units, so only its size is ranked.
                        if (d > m_fZhMaxErrors)
                        {
                            m_cZhMaxErrors1 = m_pFun.FromBytesToString(q.ThisData.PointsName1);
                            m_cZhMaxErrors2 = m_pFun.FromBytesToString(q1.ThisData.PointsName1);
                            m_fZhMaxErrors = d;
                        }
                        if (d < m_fZhMinErrors)
                        {
                            m_cZhMinErrors1 = m_pFun.FromBytesToString(q.ThisData.PointsName1);
                            m_cZhMinErrors2 = m_pFun.FromBytesToString(q1.ThisData.PointsName1);
                            m_fZhMinErrors = d;
                        }

                        ////////////////////////////////3.速度 
                        if (m_iZhTimesDays <= 0)
                        {
                            // The message appears once for every valid pair while the day count is
                            // zero or negative, and -99.99 then becomes the smallest speed.
                            MessageBox.Show("累计天数太小!");
                            d = -99.99;
                        }
                        else
                            d = Math.Abs(restfh - fh) / m_iZhTimesDays;

                        if (d > m_fZhMaxSpeed)
                        {
                            m_cZhMaxSpeed1 = m_pFun.FromBytesToString(q.ThisData.PointsName1);
                            m_cZhMaxSpeed2 = m_pFun.FromBytesToString(q1.ThisData.PointsName1);
                            m_fZhMaxSpeed = d;
                        }
                        if (d < m_fZhMinSpeed)
                        {
                            m_cZhMinSpeed1 = m_pFun.FromBytesToString(q.ThisData.PointsName1);
                            m_cZhMinSpeed2 = m_pFun.FromBytesToString(q1.ThisData.PointsName1);
                            m_fZhMinSpeed = d;
                        }
                    }
                }
                else
                {
                    sw1 = 0;
                }
                // restfh keeps the last valid value, but sw is cleared for an invalid point, so
                // that stale value is never paired.
                restfh = fh;
                sw = sw1;
                q = q1;
            }
        }
        /// <summary>
        /// Draws the profile, one point per loop: the name label, an optional arrowed distance
        /// annotation between consecutive names, a vertical line from the base line to the value, a
        /// dot, and a connecting line back to the previous point that has a value. On reset passes
        /// it also caches each point's segment distance (Dis) and value (H) in the node.
        /// </summary>
        private void DrawingGradientLine(bool ToCanvas)
        {
            SettlementPoints q1, q;

            ComboBoxItem r;
            r = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
            TTimesDate ltd1 = (TTimesDate)(r.Value);
            r = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
            TTimesDate ltd2 = (TTimesDate)(r.Value);

            double fh1, fh, dx;

            m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cOtherFontName, m_pLineMapCfg.ThisCfg.m_iOtherFontSize);
            m_pFun.m_pen = new Pen(Color.Black, 1.0f);
            int lh = 0, x1 = 0, tx = 0, tempy = 0;
            int fw, fw2, wx, wy;
            string temp;

            int tempx;
            int psex, psey, hline = 0;
            PointsDataDetail tdata = new PointsDataDetail();

            dx = 0;
            q1 = OrderedSP.Next;
            q = q1;
            for (; q1 != null; q1 = q1.Next)
            {
                //1.测点间距离
                if (m_bReset==true)
                {
                    // The first node's distance is 0 because q equals q1 on the first pass.
                    fh1 = Math.Sqrt((q1.ThisData.x - q.ThisData.x) * (q1.ThisData.x - q.ThisData.x)
                          + (q1.ThisData.y - q.ThisData.y) * (q1.ThisData.y - q.ThisData.y));
                    // Later paints read ThisData.Dis instead of recomputing, so any change to
                    // OrderedSP must be followed by m_bReset = true.
                    q1.ThisData.Dis = fh1;
                }
                else
                {
                    fh1 = q1.ThisData.Dis;
                }
                dx += fh1;
                m_pFun.m_fontSize = m_pCanvas.MeasureString(m_pFun.FromBytesToString(q1.ThisData.PointsName1), m_pFun.m_font);

                // Pixel x = cumulative distance × m_fDrawingScaleD + inner left. For example, 25 ×
                // 4 + 80 = 180.
                tempx = (int)(dx * m_fDrawingScaleD + m_iInnerLeft); //x 坐标用长度
                fw = (int)m_pFun.m_fontSize.Width;
                // Names sit above the frame on the flipped axis (m_bMeanLoadsValue) and below it
                // otherwise.
                if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                    wx = (int)(m_iInnerTop - 1.5 * m_iNoteFontHeight);
                else
                    wx = (int)(m_iInnerBottom + m_iNoteFontHeight / 2);
                if (ToCanvas)
                    m_pFun.TextOutA(m_pCanvas, tempx - fw / 2, wx, q1.ThisData.PointsName1);
                else
                    m_DXFR14Form.TextToDxf(tempx - fw / 2, Height - wx, 8, q1.ThisData.PointsName1);
                // The padded width becomes tx after the loop, giving the previous label's width
                // for the next arrow.
                fw = fw + 4;


                //2. 水平分割线
                if ((lh != 0) && (x1 != 0))
                {
                    if (m_pLineMapCfg.ThisCfg.m_bPartLine)
                    {
                        m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cSettlementLineColor;
                        int colorcolor = m_pFun.GetDXFColor(m_pLineMapCfg.ThisCfg.m_cSettlementLineColor);
                        // The distance arrow runs half a note height below the name row.
                        wx = (int)(wx + m_iNoteFontHeight / 2.0);
                        temp = m_pFun.MyFloatToStr00(fh1, 1, m_pLineMapCfg.ThisCfg.m_iMapNoteHDot);
                        m_pFun.m_fontSize = m_pCanvas.MeasureString(temp, m_pFun.m_font);

                        fw2 = (int)m_pFun.m_fontSize.Width;

                        if (ToCanvas)
                        {
                            // Draws an arrowhead at the current label, a shaft back to the
                            // previous label and an arrowhead there; the distance text is painted
                            // over the middle with the background colour.
                            m_pFun.MoveTo(tempx - fw / 2 - 4, wx - 4);
                            m_pFun.LineTo(m_pCanvas, tempx - fw / 2, wx);
                            m_pFun.LineTo(m_pCanvas, tempx - fw / 2 - 4, wx + 4);

                            m_pFun.MoveTo(tempx - fw / 2, wx);
                            m_pFun.LineTo(m_pCanvas, lh + tx / 2, wx);

                            m_pFun.MoveTo(lh + tx / 2 + 4, wx - 4);
                            m_pFun.LineTo(m_pCanvas, lh + tx / 2, wx);
                            m_pFun.LineTo(m_pCanvas, lh + tx / 2 + 4, wx + 4);

                            m_pFun.TextOutA(m_pCanvas, pictureBox1.BackColor, Color.Black, (tempx + lh - fw2) / 2, wx - m_iNoteFontHeight / 2, temp);
                        }
                        else
                        {
                            // DXF text has no background fill, so the shaft is drawn as two pieces
                            // leaving a gap of width fw2 for the distance text.
                            m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, colorcolor, tempx - fw / 2 - 4, wx - 4, tempx - fw / 2, wx);
                            m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, colorcolor, tempx - fw / 2, wx, tempx - fw / 2 - 4, wx + 4);

                            m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, colorcolor, lh + tx / 2, wx, (tempx + lh - fw2) / 2, wx);
                            m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, colorcolor, (tempx + lh + fw2) / 2, wx, tempx - fw / 2, wx);

                            m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, colorcolor, lh + tx / 2 + 4, wx - 4, lh + tx / 2, wx);
                            m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, colorcolor, lh + tx / 2, wx, lh + tx / 2 + 4, wx + 4);
                            
                            m_DXFR14Form.TextToDxf((tempx + lh - fw2) / 2, Height - wx + m_iNoteFontHeight / 2, 8, temp);
                        }
                    }
                }

                // Only reset passes query GetHOfTwoDay. Otherwise the cached H goes into both
                // fields so the validity test and scaling below work unchanged.
                if (m_bReset)
                {
                    m_pFun.GetHOfTwoDay(q1, tdata, m_aCurrentBuilding.BuildingTimesDate, ltd1, ltd2, 0, 0, false, 0, 0, false, m_pLineMapCfg.ThisCfg.m_cPointType);
                    q1.ThisData.H = tdata.ThisData.fHeight;
                }
                else
                {
                    tdata.ThisData.fTotalS = q1.ThisData.H;
                    tdata.ThisData.fHeight = q1.ThisData.H;
                }

                //3.高程竖线
                if (Math.Abs(tdata.ThisData.fTotalS) < 99999999)
                {
                    tdata.ThisData.fTotalS = tdata.ThisData.fHeight;
                    fh = m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] * tdata.ThisData.fTotalS;

                    // Same x as computed for the name label above.
                    tempx = (int)(dx * m_fDrawingScaleD + m_iInnerLeft); //x 坐标用长度
                    tempy = FromHGetPixelJ(fh);

                    m_pFun.m_pen.Color = Color.Black;
                    temp = m_pFun.MyFloatToStr00(fh, 1, m_pLineMapCfg.ThisCfg.m_iMapNoteTDot);
                    m_pFun.m_fontSize = m_pCanvas.MeasureString(temp, m_pFun.m_font);
                    fw2 = (int)m_pFun.m_fontSize.Width;
                    // The value label goes on the side of the dot away from the base line. For
                    // example, on the normal axis a value of 3.2 gives psey = -(mark size + font
                    // height), placing it above the dot.
                    psey = m_pLineMapCfg.ThisCfg.m_iPointMarksSize;
                    if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue && fh < 0.00001 || (!m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue) && fh >= 0.00001)
                        psey = -m_pLineMapCfg.ThisCfg.m_iPointMarksSize - m_iNoteFontHeight;

                    // The first label starts just right of its point and the last ends at its
                    // point, keeping end labels inside the frame; the others are centred.
                    if (q1 == q)
                        wy = tempx + 2;	//标高数字
                    else if (q1.Next == null)
                        wy = tempx - fw2;	//标高数字
                    else
                        wy = tempx - fw2 / 2;	//标高数字
                    if (ToCanvas)
                        m_pFun.TextOutA(m_pCanvas, pictureBox1.BackColor, Color.Black, wy, tempy + psey, temp);
                    else
                        m_DXFR14Form.TextToDxf(wy, Height - tempy - psey, 8, temp);

                    // psex is the base line: the y of value 0 when m_fMinH < 0.05, otherwise the
                    // frame edge. For example, minH -2, scale 10 and bottom 400 give 380, the same
                    // y as FromHGetPixelJ(0).
                    if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                    {
                        if (m_fMinH < 0.05)
                            psex = (int)(m_iInnerTop - m_fMinH * m_fDrawingScaleH);
                        else
                            psex = m_iInnerTop;
                    }
                    else
                    {
                        if (m_fMinH < 0.05)
                            psex = (int)(m_iInnerBottom + m_fMinH * m_fDrawingScaleH);
                        else
                            psex = m_iInnerBottom;

                    }

                    m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cLoadsLineColor;
                    int colorcolor = m_pFun.GetDXFColor(m_pLineMapCfg.ThisCfg.m_cLoadsLineColor);
                    if (ToCanvas)
                    {
                        m_pFun.MoveTo(tempx, tempy);
                        m_pFun.LineTo(m_pCanvas, tempx, psex);
                    }
                    else
                        m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, colorcolor, tempx, tempy, tempx, psex);

                    //3.高程点子
                    m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cPointMarksColor;
                    colorcolor = m_pFun.GetDXFColor(m_pLineMapCfg.ThisCfg.m_cPointMarksColor);
                    if (ToCanvas)
                    {
                        m_pFun.m_brush.Color = m_pLineMapCfg.ThisCfg.m_cPointMarksColor;
                        // The dot is a filled circle of diameter size+1 centred on the point.
                        m_pFun.FillEllipse(m_pCanvas, tempx - (m_pLineMapCfg.ThisCfg.m_iPointMarksSize / 2), tempy - (m_pLineMapCfg.ThisCfg.m_iPointMarksSize / 2), m_pLineMapCfg.ThisCfg.m_iPointMarksSize + 1, m_pLineMapCfg.ThisCfg.m_iPointMarksSize + 1);
                        m_pFun.m_brush.Color = Color.Black;
                    }
                    else
                        m_DXFR14Form.CircleToDxf(tempx, Height - tempy, m_pLineMapCfg.ThisCfg.m_iPointMarksSize / 2, colorcolor);
                    // hline is set only after a point with a value, so the connecting line breaks
                    // across points without data.
                    if (hline != 0)		//连线
                    {
                        m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cSettlementLineColor;
                        colorcolor = m_pFun.GetDXFColor(m_pLineMapCfg.ThisCfg.m_cSettlementLineColor);
                        if (ToCanvas)
                        {
                            m_pFun.MoveTo(lh, x1);
                            m_pFun.LineTo(m_pCanvas, tempx, tempy);
                        }
                        else
                            m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, colorcolor, lh, x1, tempx, tempy);
                    }
                    hline = 1;
                }
                else
                {   //未观测点
                    hline = 0;
                }

                // Remembers this point for the next pass. x1 keeps the last valid y because tempy
                // is updated only for valid points.
                lh = tempx;
                x1 = tempy;
                q = q1;
                tx = fw;
            }
        }
        /// <summary>
        /// Converts a value to a pixel row. The flipped axis grows down from the top; the normal
        /// one grows up from the bottom. For example, H 5, minH -5, scale 10: flipped with top 50
        /// gives 150, normal with bottom 400 gives 300.
        /// </summary>
        private int FromHGetPixelJ(double H)
        {
            int jj;
            ////标高转为象素点
            if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                jj = (int)(m_iInnerTop + (H - m_fMinH) * m_fDrawingScaleH);
            else
                jj = (int)(m_iInnerBottom - (H - m_fMinH) * m_fDrawingScaleH);
            return jj;
        }
        /// <summary>
        /// Inverse of FromHGetPixelJ; for example, pixel 300 on the normal axis with bottom 400
        /// gives (400 - 300) / 10 - 5 = 5.
        /// </summary>
        private double FromPixelJGetH(int J)
        {
            double H;
            ////象素点转为标高
            if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                H = (J - m_iInnerTop) / m_fDrawingScaleH + m_fMinH;
            else
                H = (m_iInnerBottom - J) / m_fDrawingScaleH + m_fMinH;
            return H;
        }
        /// <summary>
        /// Redraws every stored difference label from chart units on each paint, 2 pixels right of
        /// its spot and vertically centred on it.
        /// </summary>
        private void DrawingErrorNote(bool ToCanvas)
        {
            if (m_pErrors == null) return;
            double x, y;
            GandE r = m_pErrors.Next;
            for (; r != null; r = r.Next)
            {
                x = r.d * m_fDrawingScaleD + m_iInnerLeft;
                y = FromHGetPixelJ(r.h);
                x = x + 2;
                m_pFun.m_fontSize = m_pCanvas.MeasureString(r.gh, m_pFun.m_font);
                y = y - m_pFun.m_fontSize.Height / 2;
                if (ToCanvas)
                    m_pFun.TextOutA(m_pCanvas, pictureBox1.BackColor, Color.Black, x, y, r.gh);
                else
                    m_DXFR14Form.TextToDxf(x, Height - y, 8, r.gh);
            }
        }
        /// <summary>
        /// Same as DrawingErrorNote but for the gradient labels in m_pGradient.
        /// </summary>
        private void DrawingGradientNote(bool ToCanvas)
        {
            if (m_pGradient == null) return;
            double x, y;
            GandE r = m_pGradient.Next;
            for (; r != null; r = r.Next)
            {
                x = r.d * m_fDrawingScaleD + m_iInnerLeft;
                y = FromHGetPixelJ(r.h);
                x = x + 2;
                m_pFun.m_fontSize = m_pCanvas.MeasureString(r.gh, m_pFun.m_font);
                y = y - m_pFun.m_fontSize.Height / 2;
                if (ToCanvas)
                    m_pFun.TextOutA(m_pCanvas, pictureBox1.BackColor, Color.Black, x, y, r.gh);
                else m_DXFR14Form.TextToDxf(x, Height - y, 8, r.gh);
            }
        }
        /// <summary>
        /// Draws the optional outer border, horizontal value grid lines or ticks with labels on
        /// both sides, the rotated value-unit captions, vertical distance grid lines or ticks with
        /// labels, the total distance and distance unit, the frame, and the base line.
        /// </summary>
        private void DrawingMapLineAndGrid(bool ToCanvas)
        {
            int sper, temph, jj;
            int ilong;
            int per;
            string temp;

            m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cOtherFontName, m_pLineMapCfg.ThisCfg.m_iOtherFontSize);
            m_pFun.m_pen.Color = Color.Black;

            //图幅外框边线
            if (m_pLineMapCfg.ThisCfg.m_bOutLine)
                m_pFun.DrawingMapBorder(ToCanvas, m_pCommonMessage.iMapWidth, m_pCommonMessage.iMapHeight, m_iDx, m_iDy, m_pLineMapCfg.ThisCfg.m_iOutLineWidth, m_DXFR14Form, m_pCanvas, this.Height, 7);

            int k;
            m_pFun.m_pen.Width = 1.0f;

            // Labels start at m_fMinH, which GetMaxMinHD rounded down to a multiple of the
            // interval, and run one interval past the range. For example, min -10, max 23,
            // interval 10 give labels -10, 0, 10, 20, 30.
            per = (int)m_fMinH;
            ilong = (int)(m_fMaxH - m_fMinH + m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever);

            for (k = 0; k <= ilong; k += m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever)
            {
                temph = k;
                // Row offset from the frame edge uses k × scale, the same mapping as
                // FromHGetPixelJ because k is measured from m_fMinH.
                if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                    jj = (int)(m_iInnerTop + temph * m_fDrawingScaleH);
                else
                    jj = (int)(m_iInnerBottom - temph * m_fDrawingScaleH);

                m_pFun.m_fontSize = m_pCanvas.MeasureString(per.ToString(), m_pFun.m_font);
                sper = (int)(m_pFun.m_fontSize.Width);

                if (ToCanvas)
                {
                    m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cHGridLineColor;
                    // Either a full grid line in the configured style, or 4-pixel ticks on the
                    // left and right edges.
                    if (m_pLineMapCfg.ThisCfg.m_bHGrid)
                        DrawingHLine(m_pLineMapCfg.ThisCfg.m_iHGridLineType, jj);
                    else
                    {
                        m_pFun.MoveTo(m_iInnerLeft, jj);
                        m_pFun.LineTo(m_pCanvas, m_iInnerLeft + 4, jj);

                        m_pFun.MoveTo(m_iInnerRight - 4, jj);
                        m_pFun.LineTo(m_pCanvas, m_iInnerRight, jj);
                    }
                    m_pFun.TextOutA(m_pCanvas, m_iInnerLeft - sper - 5, jj - m_iNoteFontHeight / 2, per.ToString());
                    m_pFun.TextOutA(m_pCanvas, m_iInnerRight + 5, jj - m_iNoteFontHeight / 2, per.ToString());
                }
                else
                {
                    int colorcolor = m_pFun.GetDXFColor(m_pLineMapCfg.ThisCfg.m_cHGridLineColor);
                    if (m_pLineMapCfg.ThisCfg.m_bHGrid)
                        m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, colorcolor, m_iInnerLeft, jj, m_iInnerRight, jj);
                    else
                    {
                        m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, colorcolor, m_iInnerLeft, jj, m_iInnerLeft + 4, jj);
                        m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, colorcolor, m_iInnerRight - 4, jj, m_iInnerRight, jj);
                    }
                    m_DXFR14Form.TextToDxf(m_iInnerLeft - sper - 5, Height - jj + m_iNoteFontHeight / 2, 8, per.ToString());
                    m_DXFR14Form.TextToDxf(m_iInnerRight + 5, Height - jj + m_iNoteFontHeight / 2, 8, per.ToString());
                }
                per += m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever;
            }
            m_pFun.m_fontSize = m_pCanvas.MeasureString(m_cHUnit, m_pFun.m_font);
            sper = (int)(m_pFun.m_fontSize.Width);
            // The width of ten times the last label estimates the widest label, so the rotated
            // caption clears the numbers.
            m_pFun.m_fontSize = m_pCanvas.MeasureString((10 * per).ToString(), m_pFun.m_font);
            jj = (int)(m_pFun.m_fontSize.Width + 2);

            // Vertical centre of the frame, shifted by half the caption width because rotated text
            // runs upward from its start point. For example, top 50, bottom 450 and width 60 give
            // 280.
            temph = (m_iInnerBottom + m_iInnerTop + sper) / 2;
            if (ToCanvas)
            {
                // -90 degrees on screen and +90 in DXF both give text reading bottom-to-top, since
                // the DXF y axis is flipped.
                m_pFun.TextOutA(m_pCanvas, -90, m_iInnerLeft - jj - 1.5 * m_iNoteFontHeight, temph, m_cHUnit);
                m_pFun.TextOutA(m_pCanvas, -90, m_iInnerRight + jj + m_iNoteFontHeight / 2, temph, m_cHUnit);
            }
            else
            {
                m_DXFR14Form.TextWithRotationToDxf(m_iInnerLeft - jj - 1.5 * m_iNoteFontHeight, Height - temph, 8, m_cHUnit, 90);
                m_DXFR14Form.TextWithRotationToDxf(m_iInnerRight + jj + m_iNoteFontHeight / 2, Height - temph, 8, m_cHUnit, 90);
            }

            m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cOtherFontName, m_pLineMapCfg.ThisCfg.m_iOtherFontSize);
            per = 0;
            // Distance labels are the plain k values from 0 up to below maxD + 1. For example,
            // maxD 47.3 with step 10 gives 0, 10, 20, 30, 40.
            ilong = (int)m_fMaxD + 1;

            for (k = 0; k < ilong; k += m_pLineMapCfg.ThisCfg.m_iMapNoteHIntever)
            {
                jj = (int)(k * m_fDrawingScaleD + m_iInnerLeft); //x 坐标用长度

                m_pFun.m_fontSize = m_pCanvas.MeasureString(per.ToString(), m_pFun.m_font);
                sper = (int)(m_pFun.m_fontSize.Width);

                if (ToCanvas)
                {
                    m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cVGridLineColor;
                    if (m_pLineMapCfg.ThisCfg.m_bVGrid)
                        DrawingVLine(m_pLineMapCfg.ThisCfg.m_iVGridLineType, jj);
                    else
                    {
                        if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                        {
                            m_pFun.MoveTo(jj, m_iInnerBottom - 4);
                            m_pFun.LineTo(m_pCanvas, jj, m_iInnerBottom);
                        }
                        else
                        {
                            m_pFun.MoveTo(jj, m_iInnerTop);
                            m_pFun.LineTo(m_pCanvas, jj, m_iInnerTop + 4);
                        }
                    }
                    if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                        m_pFun.TextOutA(m_pCanvas, jj - sper / 2, m_iInnerBottom + 3, per.ToString());
                    else
                        m_pFun.TextOutA(m_pCanvas, jj - sper / 2, m_iInnerTop - m_iNoteFontHeight * 1.2, per.ToString());
                }
                else
                {
                    int colorcolor = m_pFun.GetDXFColor(m_pLineMapCfg.ThisCfg.m_cVGridLineColor);
                    if (m_pLineMapCfg.ThisCfg.m_bVGrid)
                        m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, colorcolor, jj, m_iInnerTop, jj, m_iInnerBottom);
                    else
                    {
                        if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                            m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, colorcolor, jj, m_iInnerBottom - 4, jj, m_iInnerBottom);
                        else
                            m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, colorcolor, jj, m_iInnerTop, jj, m_iInnerTop + 4);
                    }
                    if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                        m_DXFR14Form.TextToDxf(jj - sper / 2, Height - m_iInnerBottom - 3, 8, per.ToString());
                    else
                        m_DXFR14Form.TextToDxf(jj - sper / 2, Height - m_iInnerTop + m_iNoteFontHeight * 1.2, 8, per.ToString());
                }
                per += m_pLineMapCfg.ThisCfg.m_iMapNoteHIntever;
            }
            // The exact total distance is printed at the right edge, next to the last tick.
            temp = m_pFun.MyFloatToStr00(m_fMaxD, 1, m_pLineMapCfg.ThisCfg.m_iMapNoteHDot);
            if (ToCanvas)
            {
                if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                {
                    m_pFun.TextOutA(m_pCanvas, m_iInnerRight, m_iInnerBottom + 3, temp);
                    m_pFun.m_fontSize = m_pCanvas.MeasureString(m_cDUnit, m_pFun.m_font);
                    sper = (int)(m_pFun.m_fontSize.Width);
                    m_pFun.TextOutA(m_pCanvas, m_iInnerRight - sper / 2, m_iInnerBottom + m_iNoteFontHeight + 3, m_cDUnit);
                    m_pFun.TextOutA(m_pCanvas, m_iInnerLeft - sper / 2, m_iInnerBottom + m_iNoteFontHeight + 3, m_cDUnit);
                }
                else
                {
                    m_pFun.TextOutA(m_pCanvas, m_iInnerRight, m_iInnerTop - m_iNoteFontHeight * 1.2, temp);
                    m_pFun.m_fontSize = m_pCanvas.MeasureString(m_cDUnit, m_pFun.m_font);
                    sper = (int)(m_pFun.m_fontSize.Width);
                    m_pFun.TextOutA(m_pCanvas, m_iInnerRight - sper / 2, m_iInnerTop - m_iNoteFontHeight * 2.2, m_cDUnit);
                    m_pFun.TextOutA(m_pCanvas, m_iInnerLeft - sper / 2, m_iInnerTop - m_iNoteFontHeight * 2.2, m_cDUnit);
                }

            }
            else
            {
                if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                {
                    m_DXFR14Form.TextToDxf(m_iInnerRight, Height - m_iInnerBottom - 3, 8, temp);
                    m_pFun.m_fontSize = m_pCanvas.MeasureString(m_cDUnit, m_pFun.m_font);
                    sper = (int)(m_pFun.m_fontSize.Width);
                    m_DXFR14Form.TextToDxf(m_iInnerRight - sper / 2, Height - m_iInnerBottom - m_iNoteFontHeight - 3, 8, m_cDUnit);
                    m_DXFR14Form.TextToDxf(m_iInnerLeft - sper / 2, Height - m_iInnerBottom - m_iNoteFontHeight - 3, 8, m_cDUnit);
                }
                else
                {
                    m_DXFR14Form.TextToDxf(m_iInnerRight, Height - m_iInnerTop + m_iNoteFontHeight * 1.2, 8, temp);
                    m_pFun.m_fontSize = m_pCanvas.MeasureString(m_cDUnit, m_pFun.m_font);
                    sper = (int)(m_pFun.m_fontSize.Width);
                    m_DXFR14Form.TextToDxf(m_iInnerRight - sper / 2, Height - m_iInnerTop + m_iNoteFontHeight * 2.2, 8, m_cDUnit);
                    m_DXFR14Form.TextToDxf(m_iInnerLeft - sper / 2, Height - m_iInnerTop + m_iNoteFontHeight * 2.2, 8, m_cDUnit);
                }
            }

            m_pFun.m_pen.Color = Color.Black;
            if (ToCanvas)
            {
                m_pFun.MoveTo(m_iInnerLeft, m_iInnerTop);
                m_pFun.LineTo(m_pCanvas, m_iInnerRight, m_iInnerTop);
                m_pFun.LineTo(m_pCanvas, m_iInnerRight, m_iInnerBottom);
                m_pFun.LineTo(m_pCanvas, m_iInnerLeft, m_iInnerBottom);
                m_pFun.LineTo(m_pCanvas, m_iInnerLeft, m_iInnerTop);
            }
            else
                m_pFun.DrawingADxfRect(m_DXFR14Form, this.Height, 8, m_iInnerLeft, m_iInnerTop, m_iInnerRight, m_iInnerTop, m_iInnerRight, m_iInnerBottom, m_iInnerLeft, m_iInnerBottom);

            // Same base-line rule as in DrawingGradientLine: the zero row when the minimum is
            // below 0.05, otherwise the frame edge.
            if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
            {
                if (m_fMinH < 0.05)
                    temph = (int)(m_iInnerTop - m_fMinH * m_fDrawingScaleH);
                else
                    temph = m_iInnerTop;
            }
            else
            {
                if (m_fMinH < 0.05)
                    temph = (int)(m_iInnerBottom + m_fMinH * m_fDrawingScaleH);
                else
                    temph = m_iInnerBottom;

            }
            m_pFun.m_pen.Color = m_pLineMapCfg.ThisCfg.m_cSettlementLineColor;
            if (ToCanvas)
            {
                m_pFun.MoveTo(m_iInnerLeft, temph);
                m_pFun.LineTo(m_pCanvas, m_iInnerRight, temph);
            }
            else
                m_pFun.DrawingALineToDxf(m_DXFR14Form, this.Height, m_pFun.GetDXFColor(m_pLineMapCfg.ThisCfg.m_cSettlementLineColor), m_iInnerLeft, temph, m_iInnerRight, temph);
        }
        /// <summary>
        /// Line type 0 is solid and 1 is dotted; any other type draws nothing. Screen only; DXF
        /// export draws solid lines directly.
        /// </summary>
        private void DrawingVLine(int TypeAndColor, int X)
        {
            switch (TypeAndColor)
            {
                case 0:
                    m_pFun.MoveTo(X, m_iInnerTop);
                    m_pFun.LineTo(m_pCanvas, X, m_iInnerBottom); break;
                case 1:
                    DrawingVDotLine(X); break;
            }
        }
        /// <summary>
        /// Alternates 5-pixel dashes and gaps down the frame. For example, from top 50 it draws
        /// 50–55, skips to 60, draws 60–65, and so on, then finishes at the bottom edge.
        /// </summary>
        private void DrawingVDotLine(int X)
        {
            int i;
            bool sw = true;

            m_pFun.MoveTo(X, m_iInnerTop);
            for (i = m_iInnerTop + 5; i < m_iInnerBottom + 1; i += 5)
            {
                if (sw)
                {
                    m_pFun.LineTo(m_pCanvas, X, i);
                    sw = false;
                }
                else
                {
                    m_pFun.MoveTo(X, i);
                    sw = true;
                }
            }
            m_pFun.LineTo(m_pCanvas, X, m_iInnerBottom);
        }
        /// <summary>
        /// Horizontal counterpart of DrawingVLine.
        /// </summary>
        private void DrawingHLine(int TypeAndColor, int Y)
        {
            switch (TypeAndColor)
            {
                case 0:
                    m_pFun.MoveTo(m_iInnerLeft, Y);
                    m_pFun.LineTo(m_pCanvas, m_iInnerRight, Y); break;
                case 1:
                    DrawingHDotLine(Y); break;
            }
        }
        /// <summary>
        /// Horizontal counterpart of DrawingVDotLine, stepping 5 pixels from the left edge to the
        /// right.
        /// </summary>
        private void DrawingHDotLine(int Y)
        {
            int i;
            bool sw = true;

            m_pFun.MoveTo(m_iInnerLeft, Y);
            for (i = m_iInnerLeft + 5; i < m_iInnerRight + 1; i += 5)
            {
                if (sw)
                {
                    m_pFun.LineTo(m_pCanvas, i, Y);
                    sw = false;
                }
                else
                {
                    m_pFun.MoveTo(i, Y);
                    sw = true;
                }
            }
            m_pFun.LineTo(m_pCanvas, m_iInnerRight, Y);
        }

        /// <summary>
        /// Computes margins, then the map-space frame: its height is the value range plus one
        /// interval times the vertical scale, its width the total distance times the horizontal
        /// scale. The scales are published to TCommonMessage and FromScaleSetSize derives the map
        /// size from them. For example, top 61, scale 5 and a range of 30 + 10 give bottom 261.
        /// </summary>
        private void SetMapForm()
        {
            m_pCommonMessage.iCurrentMapType = 7;
            SetMapParameters();

            m_iMapInnerTop = (int)(m_pCommonMessage.fTopMargin + m_pLineMapCfg.ThisCfg.m_iOutLineWidth);
            m_iMapInnerBottom = (int)(m_iMapInnerTop + m_fDrawingScaleH * (m_fMaxH - m_fMinH + m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever));
            m_iMapInnerLeft = (int)(m_pCommonMessage.fLeftMargin + m_pLineMapCfg.ThisCfg.m_iOutLineWidth);
            m_iMapInnerRight = (int)(m_iMapInnerLeft + m_fDrawingScaleD * m_fMaxD);
            m_pCommonMessage.fMapScale = m_fDrawingScaleD;
            m_pCommonMessage.fHScale = m_fDrawingScaleH;

            m_pFun.FromScaleSetSize(m_pCommonMessage);
        }
        /// <summary>
        /// Reserves page margins. i counts the summary lines that will print; the bottom margin
        /// grows by 1.2 note heights per line. The left margin fits the widest value label and its
        /// rotated caption.
        /// </summary>
        private void SetMapParameters()
        {

            int i = 1;
            if (m_pLineMapCfg.ThisCfg.m_bOutPutTimeScale || m_pLineMapCfg.ThisCfg.m_bOutPutHScale) i++;
            if (m_pLineMapCfg.ThisCfg.m_bWriteTimesOnMap) i++;
            if (m_pLineMapCfg.ThisCfg.m_bH) i++;
            if (m_pLineMapCfg.ThisCfg.m_bMaxTimeH || m_pLineMapCfg.ThisCfg.m_bLastTimesH) i++;
            if (m_pLineMapCfg.ThisCfg.m_bMaxHSpeed || m_pLineMapCfg.ThisCfg.m_bHSpeed) i++;
            if (m_pLineMapCfg.ThisCfg.m_bMaxTimeHSpeed || m_pLineMapCfg.ThisCfg.m_bLastTimesHSpeed) i++;

            m_pCommonMessage.fTopMargin = 2 * m_iNameFontHeight + 1.2 * m_iNoteFontHeight + +m_pLineMapCfg.ThisCfg.m_iOutLineWidth;
            m_pCommonMessage.fBottomMargin = m_iNoteFontHeight * (i + 1) + m_iNoteFontHeight * 0.2 * i + m_pLineMapCfg.ThisCfg.m_iOutLineWidth;
            m_pCommonMessage.fLeftMargin = m_iNoteFontHeight * 3.5 + m_pFun.TextSize(m_pCanvas, ((int)m_fMaxH).ToString(), 0) + m_pLineMapCfg.ThisCfg.m_iOutLineWidth;
            m_pCommonMessage.fRightMargin = m_pCommonMessage.fLeftMargin;

            m_pCommonMessage.fMaxMapWidth = m_fMaxD;
            m_pCommonMessage.fMaxMapHeight = m_fMaxD;
            m_pCommonMessage.fMaxH = m_fMaxH + m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever * 1.5;
            m_pCommonMessage.fMinH = m_fMinH;
        }
        /// <summary>
        /// Converts the configured paper size in millimetres to pixels (for example, 297 mm at 96
        /// DPI is 1122), then lets FromSizeSetScale fill fMapScale and fHScale, which are read back
        /// as the drawing scales.
        /// </summary>
        private void GetMapScale()
        {
            m_pCommonMessage.iMapWidth = (int)(m_fDpiX * m_pLineMapCfg.ThisCfg.m_iMapWidth / 25.4);
            m_pCommonMessage.iMapHeight = (int)(m_fDpiY * m_pLineMapCfg.ThisCfg.m_iMapHeight / 25.4);
            SetMapParameters();
            m_pFun.FromSizeSetScale(m_pCommonMessage, 0);
            m_pFun.FromSizeSetScale(m_pCommonMessage, 1);
            m_fDrawingScaleD = m_pCommonMessage.fMapScale;
            m_fDrawingScaleH = m_pCommonMessage.fHScale;
        }

        /// <summary>
        /// Finds the smallest and largest charted value in note units and the total path distance,
        /// then rounds the minimum down to a multiple of the grid interval so the labels land on
        /// round numbers.
        /// </summary>
        private void GetMaxMinHD()
        {
            SettlementPoints q1, q;
            ComboBoxItem r;

            r = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
            TTimesDate ltd1 = (TTimesDate)(r.Value);
            r = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
            TTimesDate ltd2 = (TTimesDate)(r.Value);

            double fh;

            PointsDataDetail tdata = new PointsDataDetail();
            /////////////////求最大值和最小值
            m_fMinH = +99999999;
            m_fMaxH = -99999999;
            m_fMaxD = 0;
            q1 = OrderedSP.Next;
            q = q1;
            for (; q1 != null; q1 = q1.Next)
            {
                // Values are re-queried here, not read from the node cache, because this runs on
                // reset passes before DrawingGradientLine refreshes the cache.
                m_pFun.GetHOfTwoDay(q1, tdata, m_aCurrentBuilding.BuildingTimesDate, ltd1, ltd2, 0, 0, false, 0, 0, false, m_pLineMapCfg.ThisCfg.m_cPointType);
                if (Math.Abs(tdata.ThisData.fTotalS) < 99999999)
                {
                    tdata.ThisData.fTotalS = tdata.ThisData.fHeight;
                    tdata.ThisData.fTotalS = m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] * tdata.ThisData.fTotalS;
                    if (tdata.ThisData.fTotalS > m_fMaxH)
                        m_fMaxH = tdata.ThisData.fTotalS;
                    if (tdata.ThisData.fTotalS < m_fMinH)
                        m_fMinH = tdata.ThisData.fTotalS;
                }

                fh = (q1.ThisData.x - q.ThisData.x) * (q1.ThisData.x - q.ThisData.x)
                     + (q1.ThisData.y - q.ThisData.y) * (q1.ThisData.y - q.ThisData.y);
                m_fMaxD += Math.Sqrt(fh);

                q = q1;
            }

            // With no valid values the range defaults to 0 .. one interval.
            if (Math.Abs(m_fMaxH) > 99999998) m_fMaxH = m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever;
            if (Math.Abs(m_fMinH) > 99999998) m_fMinH = 0;

            // A zero-length path becomes 1 so the frame keeps a width.
            if (m_fMaxD < 0.001) m_fMaxD = 1;

            int temph = 0;
            // A positive minimum is rounded down and then lowered by one more interval unless it
            // is already below one interval: min 23 with interval 10 gives 10; min 5 gives 0.
            if (m_fMinH > 0)
            {
                temph = (int)(m_fMinH / m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever);
                if (temph != 0) temph--;
                m_fMinH = temph * m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever;
            }
            else
            {
                // A zero or negative minimum is pushed below its magnitude by at least one
                // interval: -3 gives -10, and 0 also gives -10.
                temph = (int)(Math.Abs(m_fMinH) / m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever + 1);
                m_fMinH = -temph * m_pLineMapCfg.ThisCfg.m_iMapNoteTIntever;
            }
        }

        private void GetNoteUnit()
        {
            // GetSpeedUnit and GetTitlUnit return the unit text and write their factor into
            // ecof[0]; the array is reused, so each factor is read straight after its call.
            double[] ecof = new double[1];
            m_cHUnit = "水位(" + m_pFun.charUnit[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] + ")";
            m_cDUnit = "距离(" + m_pFun.charUnit[m_pLineMapCfg.ThisCfg.m_iMapNoteHUnit] + ")";
            m_fSpeedUnit = m_pFun.GetSpeedUnit(m_pLineMapCfg.ThisCfg.m_iSpeedUnit, m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit, ecof);
            m_fSpeedEcof = ecof[0];
            m_fTitlUnit = m_pFun.GetTitlUnit(m_pLineMapCfg.ThisCfg.m_iClinUnit, ecof);
            m_fTitlEcof = ecof[0];
        }

        //得到字符高度
        private void GetNoteHeight()
        {
            int temp;

            m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cNameFontName, m_pLineMapCfg.ThisCfg.m_iNameFontSize);
            // Measures "H" with the name font, then with the other font. SetFont changes the
            // shared m_pFun.m_font, so drawing code sets its font again before writing text.
            temp = (int)Math.Abs(m_pFun.TextSize(m_pCanvas, "H", 1));
            m_iNameFontHeight = temp;

            m_pFun.SetFont(m_pLineMapCfg.ThisCfg.m_cOtherFontName, m_pLineMapCfg.ThisCfg.m_iOtherFontSize);
            temp = (int)Math.Abs(m_pFun.TextSize(m_pCanvas, "H", 1));
            m_iNoteFontHeight = temp;
        }
        /// <summary>
        /// Parses the order text in comboBox3 into OrderedSP and numbers the nodes; returns false
        /// when the resulting list is empty.
        /// </summary>
        private bool GetSelectedPointsOrder()
        {
            string l = comboBox3.Text.Trim();
            OrderedSP = m_pFun.GetPointsOrderFromString(true, l, true, m_aCurrentBuilding, m_pLineMapCfg);
            m_iPointNums = m_pFun.SetPointsOrderID(OrderedSP, 15, m_pFun.GetBuildingsPointType(m_aCurrentBuilding));
            if (OrderedSP.Next == null) return false; else return true;
        }
        /// <summary>
        /// Builds the default point order into OrderedSP. With automatic ordering a temporary draft
        /// map form computes it; otherwise, or when that yields nothing, the order follows the
        /// tree: every child with Checked == 7 is copied, rotated when the building has a rotation,
        /// and a copy of the first point is appended. Finally a last node whose name equals the
        /// first node's is dropped.
        /// </summary>
        private bool GetPointsOrder()
        {
            // This local hides the m_cDraftMapForm field, so the temporary form never reaches
            // timer1_Tick or the mouse handlers.
            TDraftMapForm m_cDraftMapForm;
            m_cDraftMapForm = null;
            if (m_pLineMapCfg.ThisCfg.m_bLoadsLine)
            {
                m_cDraftMapForm = new TDraftMapForm(m_pLineMapCfg);
                m_cDraftMapForm.OrderedSP = null;
                m_cDraftMapForm.CurrentProject = m_cCurrentProject;
                m_cDraftMapForm.CurrentBuilding = m_aCurrentBuilding;//沉降观测建筑物
                // The form is shown and its picture refreshed before MapOfBHeader is read, which
                // suggests that list is filled while it paints.
                m_cDraftMapForm.Show();
                m_cDraftMapForm.pictureBox1.Refresh();
                OrderedSP = m_pFun.GetPointsOrder(true, 0, 0, true, m_cDraftMapForm.MapOfBHeader.Next, m_pLineMapCfg.ThisCfg.PointsID);
                m_pFun.SetPointsOrderID(OrderedSP, 15, 0);
                m_cDraftMapForm.Dispose();
            }
            else
            {
                OrderedSP = new SettlementPoints(15, 0);
                OrderedSP.Next = null;
            }

            if (OrderedSP.Next == null)
            {
                double[] x = new double[1];
                double[] y = new double[1];
                SettlementPoints q1, q;
                q = OrderedSP;
                TreeNode l1 = m_pFun.GetTCBNode(m_pCommonMessage.CurrentBuildingNode, m_pCommonMessage.CurrentBuildingLayerNode);
                l1 = l1.FirstNode;
                for (; l1 != null; l1 = l1.NextNode)
                {
                    q1 = (SettlementPoints)l1.Tag;
                    if (q1.ThisData.Checked == 7)
                    {
                        q.Next = new SettlementPoints(15, 0);
                        q = q.Next;
                        m_pFun.CopyBytesToBytes(q1.ThisData.PointsName1, q.ThisData.PointsName1);
                        m_pFun.CopyBytesToBytes(q1.ThisData.PointsName2, q.ThisData.PointsName2);
                        q.ThisData.x = q1.ThisData.x;
                        q.ThisData.y = q1.ThisData.y;
                        if (m_aCurrentBuilding.ThisData.HaveRotationAngleAndX0Y0)
                        {
                            x[0] = q.ThisData.x;
                            y[0] = q.ThisData.y;
                            m_pFun.RotationTheCoords(x, y, 1, m_aCurrentBuilding);
                            q.ThisData.x = x[0];
                            q.ThisData.y = y[0];
                        }
                        q.ThisData.MeasureNumber = q1.ThisData.MeasureNumber;
                        q.PNext = q1.PNext;
                        q.ThisData.PointsID = q1.ThisData.PointsID;
                        q.ThisData.PointsType = q1.ThisData.PointsType;
                        q.Next = null;
                    }
                }

                q1 = OrderedSP.Next;
                // No checked points: the list stays empty and the method still returns true.
                if (q1 == null) return true;
                q.Next = new SettlementPoints(15, 0);
                q = q.Next;
                m_pFun.CopyBytesToBytes(q1.ThisData.PointsName1, q.ThisData.PointsName1);
                m_pFun.CopyBytesToBytes(q1.ThisData.PointsName2, q.ThisData.PointsName2);
                q.ThisData.x = q1.ThisData.x;
                q.ThisData.y = q1.ThisData.y;

                q.ThisData.MeasureNumber = q1.ThisData.MeasureNumber;
                q.PNext = q1.PNext;
                q.ThisData.PointsID = q1.ThisData.PointsID;
                q.ThisData.PointsType = q1.ThisData.PointsType;
                q.Next = null;
            }

            SettlementPoints q1b = null, q1bb = null;
            q1bb = OrderedSP;
            for (; q1bb.Next != null; q1bb = q1bb.Next)
            {
                q1b = q1bb;
            }
            if (q1b != null)
                if (m_pFun.CompareBytes(q1bb.ThisData.PointsName1, OrderedSP.Next.ThisData.PointsName1) == 0)
                {
                    q1b.Next = null;
                }
            return true;
        }
        /// <summary>
        /// Start-period change. It ignores too few periods or points, forces the start before the
        /// end (otherwise back to the first period), stores the 1-based choice in the configuration
        /// and flags the data unsaved, then requests a full recompute. For example, with the end at
        /// index 3, picking index 4 resets the start to 0.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_aCurrentBuilding.BuildingTimesDate.ThisTD.TimesN <= 2) return;
            if (m_iPointNums < 2) return;
            if (comboBox1.SelectedIndex > comboBox2.SelectedIndex - 1)
                comboBox1.SelectedIndex = 0;
            if (m_pLineMapCfg.ThisCfg.m_iFromTime != comboBox1.SelectedIndex + 1)
            {
                m_pLineMapCfg.ThisCfg.m_iFromTime = comboBox1.SelectedIndex + 1;
                m_cSTPjsData.bSTDataSaved = false;
            }
            m_pErrors = null;
            m_pGradient = null;
            m_bReset = true;
            pictureBox1.Invalidate();
        }

        /// <summary>
        /// End-period change: an end not after the start jumps to the last period.
        /// </summary>
        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_aCurrentBuilding.BuildingTimesDate.ThisTD.TimesN <= 2) return;
            if (m_iPointNums < 2) return;
            if (comboBox2.SelectedIndex < comboBox1.SelectedIndex + 1)
                comboBox2.SelectedIndex = comboBox2.Items.Count - 1;
            m_pErrors = null;
            m_pGradient = null;
            m_bReset = true;
            pictureBox1.Invalidate();
        }
        #endregion
        #region//2.鼠标操作
        /// <summary>
        /// Records the press position for dragging. A left click then adds a label when MouseMove
        /// has already captured a segment for the active marking mode.
        /// </summary>
        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            m_bMouseHaveDown = true;
            m_iMouseX = e.X;
            m_iMouseY = e.Y;
            if (!m_bHaveLoadedDate) return;

            if (e.Button != MouseButtons.Left) return;

            //如果加斜率
            if (m_bHaveGradientPoints && MarkGradient.Checked)
                AddaGradient();
            //如果加水位差
            if (m_bHaveErrorPoints && MarkPointsError.Checked)
                AddaError();
        }

        /// <summary>
        /// Stores the captured position and difference, formatted in the note unit, as a new first
        /// entry after the dummy head, creating the head on first use. Refresh redraws it through
        /// DrawingErrorNote.
        /// </summary>
        private void AddaError()
        {
            GandE q = new GandE();
            q.d = m_fCatchedD;
            q.h = m_fCatchedH;
            q.gh = m_pFun.MyFloatToStr00(m_fCatchedGH, 1, m_pLineMapCfg.ThisCfg.m_iMapNoteTDot);
            q.Next = null;
            if (m_pErrors == null)
            {
                m_pErrors = new GandE();
                m_pErrors.Next = null;
            }
            q.Next = m_pErrors.Next;
            m_pErrors.Next = q;
            pictureBox1.Refresh();
        }
        //显示标记
        private void AddaGradient()
        {
            // Like AddaError, but the value is a gradient formatted with m_fTitlEcof and followed
            // by the gradient unit.
            GandE q = new GandE();
            q.d = m_fCatchedD;
            q.h = m_fCatchedH;

            q.gh = m_pFun.MyFloatToStr00(m_fCatchedGH, m_fTitlEcof, m_pLineMapCfg.ThisCfg.m_iClinDot);
            q.gh = q.gh + m_fTitlUnit;
            q.Next = null;
            if (m_pGradient == null)
            {
                m_pGradient = new GandE();
                m_pGradient.Next = null;
            }
            q.Next = m_pGradient.Next;
            m_pGradient.Next = q;
            pictureBox1.Refresh();
        }
        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            // Taking focus on every move lets the picture box receive mouse wheel events, which go
            // to the focused control.
            pictureBox1.Focus();
            if (e.Button == MouseButtons.Left && m_bHaveCatchedSecondPoints == false && m_bHaveCatchedFirstPoints == false)
            {	//移动显示平面图
                // Moves under 2 pixels are ignored, so the pan waits for a real drag.
                if (Math.Abs(e.X - m_iMouseX) < 2 && Math.Abs(e.Y - m_iMouseY) < 2)
                    return;
                MouseDownAndDrag(1, e.X - m_iMouseX, e.Y - m_iMouseY, e.X, e.Y);
                m_iMouseX = e.X;
                m_iMouseY = e.Y;
            }
            else
            {
                m_iMouseX = e.X;
                m_iMouseY = e.Y;
                // Hover tests run only for the mode currently checked; the menu handlers keep at
                // most one of them checked.
                if (SetPointsOrder.Checked)
                    CatchPointsByName(e.X, e.Y); //找可移动的测点
                if (MarkGradient.Checked)
                    CatchLineOfGradient(e.X, e.Y); 	//最大,小,加点
                if (MarkPointsError.Checked)
                    CatchLineOfErrors(e.X, e.Y);        //加点
                // While the draft map is open, the segment under the cursor is highlighted there
                // by name.
                if (m_cDraftMapForm != null)
                    GetCurrentForDraftMap(e.X, e.Y);
            }
        }

        /// <summary>
        /// Finds the chart segment under the cursor and tells the draft map the names of its two
        /// end points, or clears them when none is hit. It uses the same hit test as the catch
        /// methods but with a tighter ±2 pixel vertical band.
        /// </summary>
        private void GetCurrentForDraftMap(int x, int y)
        {
            SettlementPoints q1, q;
            ComboBoxItem r;
            r = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
            TTimesDate ltd1 = (TTimesDate)(r.Value);
            r = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
            TTimesDate ltd2 = (TTimesDate)(r.Value);
            double h, dx;
            int sw, psex, psey;

            double fh = 0, k, r1, r2, l;

            PointsDataDetail tdata = new PointsDataDetail();

            bool bFound = false;


            sw = 0;
            psey = psex = sw = 0;
            dx = 0;
            r1 = 0;
            q1 = OrderedSP.Next;
            q = q1;
            for (; q1 != null; q1 = q1.Next)
            {
                //取可变高程	
                h = m_pFun.SDistance(q1, q);


                dx += h;

                m_pFun.GetHOfTwoDay(q1, tdata, m_aCurrentBuilding.BuildingTimesDate, ltd1, ltd2, 0, 0, false, 0, 0, false, m_pLineMapCfg.ThisCfg.m_cPointType);
                if (Math.Abs(tdata.ThisData.fTotalS) < 99999999)
                {
                    tdata.ThisData.fTotalS = tdata.ThisData.fHeight;
                    fh = m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] * tdata.ThisData.fTotalS;

                    psey = (int)(dx * m_fDrawingScaleD + m_iInnerLeft); //x 坐标用长度
                    psex = FromHGetPixelJ(fh);

                    // The cursor must lie within the segment's bounding box widened by 2 pixels.
                    // Vertical segments then need x within 5 pixels and horizontal ones y within
                    // 25.
                    if (((x > sw - 2) && (x < psey + 2)) || ((x < sw + 2) && (x > psey - 2)))
                        if (((y > r1 - 2) && (y < psex + 2)) || ((y < r1 + 2) && (y > psex - 2)))
                            if (sw == psey)
                            {
                                if (Math.Abs(x - sw) < 5) bFound = true;
                            }
                            else if (psex == r1)
                            {
                                if (Math.Abs(y - r1) < 25) bFound = true;
                            }
                            else
                            {
                                // k is minus the segment's slope in pixels, so y + r2 equals the
                                // cursor's vertical distance from the line through both ends.
                                k = (double)(r1 - psex) / (psey - sw);
                                l = -r1 - k * sw;
                                r2 = k * x + l;
                                if (Math.Abs(y + r2) < 25) bFound = true;
                            }
                }
                else
                {
                    psey = 0;
                    psex = 0;
                }
                // On a hit the loop stops with q and q1 on the segment's two ends.
                if (bFound) break;
                sw = psey;
                r1 = psex;
                q = q1;
            }

            if (bFound)
            {
                m_cDraftMapForm.cpName1 = m_pFun.FromBytesToString(q.ThisData.PointsName1);
                m_cDraftMapForm.cpName2 = m_pFun.FromBytesToString(q1.ThisData.PointsName1);
            }
            else
            {
                m_cDraftMapForm.cpName1 = "";
                m_cDraftMapForm.cpName2 = "";
            }
            m_cDraftMapForm.pictureBox1.Refresh();
        }

        /// <summary>
        /// Releasing after two distinct names were captured moves the first name's point after the
        /// second. ChangePointsOrder only invalidates, so the later paint still sees m_bReset set
        /// just after it.
        /// </summary>
        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            m_bMouseHaveDown = false;
            if (m_bHaveCatchedSecondPoints && m_bHaveCatchedFirstPoints)
            {
                m_bHaveCatchedFirstPoints = false;
                m_bHaveCatchedSecondPoints = false;
                ChangePointsOrder();
                m_bReset = true;
            }
        }
        private void pictureBox1_MouseWheel(object sender, MouseEventArgs e)
        {
            MouseDownAndDrag(2, 0, e.Delta, e.X, e.Y);
        }
        /// <summary>
        /// Mode 1 pans by the mouse delta. Mode 2 zooms both scales by the factor 1 - delta/500
        /// while keeping the chart point under the cursor still. At the map size limits the zoom
        /// direction is forced: above the maximum it can only shrink, below the minimum only grow.
        /// Cached point data stays valid, so m_bReset is cleared.
        /// </summary>
        private void MouseDownAndDrag(int ZoomOrMove, int dx, int dy, int mousex, int mousey)
        {
            double temp;
            double x;
            double y;
            int ax;
            int ty;
            switch (ZoomOrMove)
            {
                case 1:
                    m_iDx -= dx;		//向下为正
                    m_iDy -= dy;
                    break;
                case 2:
                    // For example, cursor 280, left 80 and scale 4 give x = 50. A delta of 120
                    // gives scale 3.04, so ax = 232 and m_iDx falls by 48; the next paint moves
                    // the left edge to 128, and 128 + 50 × 3.04 is 280 again.
                    x = (mousex - m_iInnerLeft) / m_fDrawingScaleD;
                    y = (mousey - m_iInnerTop) / m_fDrawingScaleH;

                    if (m_pCommonMessage.iMapWidth > m_pFun.m_iMaxMapSize || m_pCommonMessage.iMapHeight > m_pFun.m_iMaxMapSize)
                        dy = Math.Abs(dy);
                    else if (m_pCommonMessage.iMapWidth < m_pFun.m_iMinMapSize || m_pCommonMessage.iMapHeight < m_pFun.m_iMinMapSize)
                        dy = -Math.Abs(dy);

                    temp = m_fDrawingScaleD;
                    m_fDrawingScaleD -= (dy / 500.0) * m_fDrawingScaleD;
                    if (m_fDrawingScaleD < m_pFun.m_fMinMapScale)
                        m_fDrawingScaleD = m_pFun.m_fMinMapScale;

                    temp = m_fDrawingScaleD / temp;
                    // The vertical scale changes by the same ratio, keeping the chart's aspect.
                    m_fDrawingScaleH = m_fDrawingScaleH * temp;

                    ax = (int)(m_iInnerLeft + x * m_fDrawingScaleD);
                    ty = (int)(m_iInnerTop + y * m_fDrawingScaleH);
                    m_iDx += ax - mousex;
                    m_iDy += ty - mousey;
                    break;
            }
            m_bReset = false;
            pictureBox1.Invalidate();
        }
        /// <summary>
        /// Hit-tests the profile segments between consecutive points that both have values, using a
        /// ±60 pixel band and the line-distance test of GetCurrentForDraftMap. On a hit it stores
        /// the cursor position in chart units and the absolute difference of the two values, and
        /// moves a 30×10 reversible box to mark the spot.
        /// </summary>
        private void CatchLineOfErrors(int x, int y)
        {
            SettlementPoints q1, q;
            ComboBoxItem r;
            r = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
            TTimesDate ltd1 = (TTimesDate)(r.Value);
            r = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
            TTimesDate ltd2 = (TTimesDate)(r.Value);
            double h, dx;
            int sw, psex, psey;

            double fh1 = 0, fh = 0, k, r1, r2, l;

            PointsDataDetail tdata = new PointsDataDetail();

            string stemp;

            m_bHaveErrorPoints = false;


            sw = 0;
            psey = psex = sw = 0;
            dx = 0;
            r1 = 0;
            q1 = OrderedSP.Next;
            q = q1;
            for (; q1 != null; q1 = q1.Next)
            {
                h = (q1.ThisData.x - q.ThisData.x) * (q1.ThisData.x - q.ThisData.x)
                  + (q1.ThisData.y - q.ThisData.y) * (q1.ThisData.y - q.ThisData.y);
                dx += Math.Sqrt(h);
                m_pFun.GetHOfTwoDay(q1, tdata, m_aCurrentBuilding.BuildingTimesDate, ltd1, ltd2, 0, 0, false, 0, 0, false, m_pLineMapCfg.ThisCfg.m_cPointType);
                if (Math.Abs(tdata.ThisData.fTotalS) < 99999999)
                {
                    tdata.ThisData.fTotalS = tdata.ThisData.fHeight;
                    fh = m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] * tdata.ThisData.fTotalS;

                    psey = (int)(dx * m_fDrawingScaleD + m_iInnerLeft); //x 坐标用长度
                    psex = FromHGetPixelJ(fh);
                    // Pixel coordinates of 0 mark "no previous valid point", so the first point
                    // and points after a gap are never paired.
                    if (sw != 0 && r1 != 0)
                    {
                        //画线上时变成点的状态  在竖线上 0-60个象素
                        if (((x > sw - 2) && (x < psey + 2)) || ((x < sw + 2) && (x > psey - 2)))
                            if (((y > r1 - 60) && (y < psex + 60)) || ((y < r1 + 60) && (y > psex - 60)))
                                if (sw == psey)
                                {
                                    if (Math.Abs(x - sw) < 5)
                                    {
                                        m_bHaveErrorPoints = true;
                                        m_fCatchedD = (x - m_iInnerLeft) / m_fDrawingScaleD;
                                        m_fCatchedH = FromPixelJGetH(y);
                                        m_fCatchedGH = Math.Abs(fh1 - fh);
                                    }
                                }
                                else if (psex == r1)
                                {
                                    if (Math.Abs(y - r1) < 25)
                                    {
                                        m_bHaveErrorPoints = true;
                                        m_fCatchedD = (x - m_iInnerLeft) / m_fDrawingScaleD;
                                        m_fCatchedH = FromPixelJGetH(y);
                                        m_fCatchedGH = Math.Abs(fh1 - fh);
                                    }
                                }
                                else
                                {
                                    k = (double)(r1 - psex) / (psey - sw);
                                    l = -r1 - k * sw;
                                    r2 = k * x + l;
                                    if (Math.Abs(y + r2) < 25)
                                    {
                                        m_bHaveErrorPoints = true;
                                        m_fCatchedD = (x - m_iInnerLeft) / m_fDrawingScaleD;
                                        m_fCatchedH = FromPixelJGetH(y);
                                        m_fCatchedGH = Math.Abs(fh1 - fh);
                                    }
                                }
                    }
                }
                else
                {
                    psey = 0;
                    psex = 0;
                }
                // Stops at the first hit so the captured values belong to one segment.
                if (m_bHaveErrorPoints) break;
                fh1 = fh;
                sw = psey;
                r1 = psex;
                q = q1;
            }

            if (m_bHaveErrorPoints)
            {
                // Reversible lines invert the screen, so redrawing the old box erases it. A
                // coordinate sum of 0 means no box is on screen.
                if ((m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2) != 0)
                {
                    RV_MoveTo(m_iPerX1, m_iPerY1);
                    RV_LineTo(m_iPerX2, m_iPerY1);
                    RV_LineTo(m_iPerX2, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY1);
                }

                psey = (int)(m_fCatchedD * m_fDrawingScaleD + m_iInnerLeft);
                psex = FromHGetPixelJ(m_fCatchedH);
                stemp = m_pFun.MyFloatToStr00(m_fCatchedGH, 1, m_pLineMapCfg.ThisCfg.m_iMapNoteTDot);
                m_iPerX1 = psey + 2;
                m_iPerX2 = m_iPerX1 + 30;
                m_iPerY1 = psex - 5;
                m_iPerY2 = m_iPerY1 + 10;
                if ((m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2) != 0)
                {
                    RV_MoveTo(m_iPerX1, m_iPerY1);
                    RV_LineTo(m_iPerX2, m_iPerY1);
                    RV_LineTo(m_iPerX2, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY1);
                }
            }
            else
            {
                if ((m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2) != 0)
                {
                    RV_MoveTo(m_iPerX1, m_iPerY1);
                    RV_LineTo(m_iPerX2, m_iPerY1);
                    RV_LineTo(m_iPerX2, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY1);
                }
                m_iPerX1 = 0; m_iPerX2 = 0; m_iPerY1 = 0; m_iPerY2 = 0;
            }
        }
        //获得可能移动的侧面图测点
        private void CatchPointsByName(int x, int y)
        {
            // Hit-tests the name labels: each is a box 30 pixels wide centred on its point and one
            // note height tall on the name row. With the button up, the hovered name becomes the
            // drag source (m_cSp1). While dragging, a different name becomes the target (m_cSp2)
            // and gets a green frame. The small box that marks the spot follows the cursor along
            // the name row.
            SettlementPoints q1, q;
            double dx1, dy;
            int ax1, s, ax2, ty1, ty2;

            bool cou = false;
            // Only one flag is cleared per move, so a source captured before the press survives
            // the whole drag.
            if (m_bMouseHaveDown)
                m_bHaveCatchedSecondPoints = false;
            else
                m_bHaveCatchedFirstPoints = false;

            int sw = 0;
            ty2 = sw;
            ty1 = sw;
            ax2 = sw;
            ax1 = sw;
            dy = 0;
            q1 = OrderedSP.Next;
            q = q1;
            for (; q1 != null; q1 = q1.Next)
            {
                dx1 = (q1.ThisData.x - q.ThisData.x) * (q1.ThisData.x - q.ThisData.x)
                  + (q1.ThisData.y - q.ThisData.y) * (q1.ThisData.y - q.ThisData.y);
                dy += Math.Sqrt(dx1);

                ax2 = (int)(dy * m_fDrawingScaleD + m_iInnerLeft); //x 坐标用长
                s = 30;
                ax1 = ax2 - s / 2;
                if (m_pLineMapCfg.ThisCfg.m_bMeanLoadsValue)
                    ty1 = (int)(m_iInnerTop - 1.5 * m_iNoteFontHeight);
                else
                    ty1 = m_iInnerBottom + m_iNoteFontHeight / 2;
                ax2 = ax1 + s;
                ty2 = ty1 + m_iNoteFontHeight;

                if ((x > ax1) && (x < ax2) && (y > ty1) && (y < ty2))
                {
                    cou = true;
                    if (m_bMouseHaveDown)
                    {
                        m_cSp2 = m_pFun.FromBytesToString(q1.ThisData.PointsName1);
                        // Dropping a name onto itself does not count as a target.
                        if (m_cSp1 == m_cSp2)
                            cou = false;
                        else
                        {
                            m_bHaveCatchedSecondPoints = true;
                            RV_MoveTo(ax1, ty1);
                            Rectangle r3 = new Rectangle(m_p1.X, m_p1.Y, 30, m_iNoteFontHeight);
                            ControlPaint.DrawReversibleFrame(r3, Color.Green, FrameStyle.Thick);
                        }
                    }
                    else
                    {
                        m_cSp1 = m_pFun.FromBytesToString(q1.ThisData.PointsName1);
                        m_bHaveCatchedFirstPoints = true;
                    }
                    break;
                }
                q = q1;
            }
            // While dragging, the box is moved only after the cursor leaves its corner by more
            // than 5 pixels.
            if (m_bMouseHaveDown && (Math.Abs(m_iPerX1 - x) > 5 || Math.Abs(m_iPerY1 - y) > 5))
            {
                if ((m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2) != 0)
                {
                    RV_MoveTo(m_iPerX1, m_iPerY1);
                    RV_LineTo(m_iPerX2, m_iPerY1);
                    RV_LineTo(m_iPerX2, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY1);
                }
                m_iPerX1 = x - 8;
                m_iPerX2 = x + 16;
                m_iPerY1 = ty1;
                m_iPerY2 = ty2;

                if ((m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2) != 0)
                {
                    RV_MoveTo(m_iPerX1, m_iPerY1);
                    RV_LineTo(m_iPerX2, m_iPerY1);
                    RV_LineTo(m_iPerX2, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY1);
                }
            }
            else
            {

                if (cou)
                {
                    if ((m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2) != 0)
                    {
                        RV_MoveTo(m_iPerX1, m_iPerY1);
                        RV_LineTo(m_iPerX2, m_iPerY1);
                        RV_LineTo(m_iPerX2, m_iPerY2);
                        RV_LineTo(m_iPerX1, m_iPerY2);
                        RV_LineTo(m_iPerX1, m_iPerY1);
                    }
                    m_iPerX1 = ax1;
                    m_iPerX2 = ax2;
                    m_iPerY1 = ty1;
                    m_iPerY2 = ty2;
                    if ((m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2) != 0)
                    {
                        RV_MoveTo(m_iPerX1, m_iPerY1);
                        RV_LineTo(m_iPerX2, m_iPerY1);
                        RV_LineTo(m_iPerX2, m_iPerY2);
                        RV_LineTo(m_iPerX1, m_iPerY2);
                        RV_LineTo(m_iPerX1, m_iPerY1);
                    }
                }
                else
                {
                    if ((m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2) != 0)
                    {
                        RV_MoveTo(m_iPerX1, m_iPerY1);
                        RV_LineTo(m_iPerX2, m_iPerY1);
                        RV_LineTo(m_iPerX2, m_iPerY2);
                        RV_LineTo(m_iPerX1, m_iPerY2);
                        RV_LineTo(m_iPerX1, m_iPerY1);
                    }
                    m_iPerX1 = 0; m_iPerX2 = 0; m_iPerY1 = 0; m_iPerY2 = 0;
                }
            }
        }
        /// <summary>
        /// Same hit test as CatchLineOfErrors, but the captured value is a gradient: the difference
        /// of the raw values times 1000 divided by the segment length. For example, raw values 0.10
        /// and 0.12 one distance of 4 apart give |100 - 120| / 4 = 5.
        /// </summary>
        private void CatchLineOfGradient(int x, int y)
        {
            SettlementPoints q1, q;
            ComboBoxItem r;
            r = (ComboBoxItem)comboBox1.Items[comboBox1.SelectedIndex];
            TTimesDate ltd1 = (TTimesDate)(r.Value);
            r = (ComboBoxItem)comboBox2.Items[comboBox2.SelectedIndex];
            TTimesDate ltd2 = (TTimesDate)(r.Value);
            double h, dx;
            int sw, psex, psey;

            double fh1 = 0, fh = 0, k, r1, r2, l;
            PointsDataDetail tdata = new PointsDataDetail();

            string stemp;
            double ffh;

            m_bHaveGradientPoints = false;


            sw = 0;
            psey = psex = sw = 0;
            dx = 0;
            r1 = 0;
            ffh = 0;
            q1 = OrderedSP.Next;
            q = q1;
            for (; q1 != null; q1 = q1.Next)
            {
                //1.计算长度
                h = (q1.ThisData.x - q.ThisData.x) * (q1.ThisData.x - q.ThisData.x)
                  + (q1.ThisData.y - q.ThisData.y) * (q1.ThisData.y - q.ThisData.y);
                dx += Math.Sqrt(h);

                //2.计算竖坐标
                m_pFun.GetHOfTwoDay(q1, tdata, m_aCurrentBuilding.BuildingTimesDate, ltd1, ltd2, 0, 0, false, 0, 0, false, m_pLineMapCfg.ThisCfg.m_cPointType);
                if (Math.Abs(tdata.ThisData.fTotalS) < 99999999)
                {
                    tdata.ThisData.fTotalS = tdata.ThisData.fHeight;
                    fh1 = m_pFun.fUnitParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit] * tdata.ThisData.fTotalS;
                    // ffh is the unscaled value ×1000, used for the gradient, while fh1 in note
                    // units gives the pixel row.
                    ffh = 1000 * tdata.ThisData.fTotalS;

                    psey = (int)(dx * m_fDrawingScaleD + m_iInnerLeft); //x 坐标用长度
                    psex = FromHGetPixelJ(fh1);
                    if (sw != 0 && r1 != 0)
                    {
                        //画线上时变成点的状态  在竖线上 0-60个象素
                        if (((x > sw - 2) && (x < psey + 2)) || ((x < sw + 2) && (x > psey - 2)))
                            if (((y > r1 - 60) && (y < psex + 60)) || ((y < r1 + 60) && (y > psex - 60)))
                                if (sw == psey)
                                {
                                    if (Math.Abs(x - sw) < 5)
                                    {
                                        m_bHaveGradientPoints = true;
                                        m_fCatchedD = (x - m_iInnerLeft) / m_fDrawingScaleD;
                                        m_fCatchedH = FromPixelJGetH(y);
                                        m_fCatchedGH = 0;
                                        if (h > 0.001)

                                            m_fCatchedGH = Math.Abs(fh - ffh) / Math.Sqrt(h);
                                    }
                                }
                                else if (psex == r1)
                                {
                                    if (Math.Abs(y - r1) < 25)
                                    {
                                        m_bHaveGradientPoints = true;
                                        m_fCatchedD = (x - m_iInnerLeft) / m_fDrawingScaleD;
                                        m_fCatchedH = FromPixelJGetH(y);
                                        m_fCatchedGH = 0;
                                        if (h > 0.001)
                                            m_fCatchedGH = Math.Abs(fh - ffh) / Math.Sqrt(h);
                                    }
                                }
                                else
                                {
                                    k = (double)(r1 - psex) / (psey - sw);
                                    l = -r1 - k * sw;
                                    r2 = k * x + l;
                                    if (Math.Abs(y + r2) < 25)
                                    {
                                        m_bHaveGradientPoints = true;
                                        m_fCatchedD = (x - m_iInnerLeft) / m_fDrawingScaleD;
                                        m_fCatchedH = FromPixelJGetH(y);
                                        m_fCatchedGH = 0;
                                        if (h > 0.001)
                                            m_fCatchedGH = Math.Abs(fh - ffh) / Math.Sqrt(h);
                                    }
                                }
                    }
                }
                else
                {
                    psey = 0;
                    psex = 0;
                }
                if (m_bHaveGradientPoints) break;
                // fh carries the previous point's ffh into the next pair.
                fh = ffh;
                sw = psey;
                r1 = psex;
                q = q1;
            }

            if (m_bHaveGradientPoints)
            {
                if ((m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2) != 0)
                {
                    RV_MoveTo(m_iPerX1, m_iPerY1);
                    RV_LineTo(m_iPerX2, m_iPerY1);
                    RV_LineTo(m_iPerX2, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY1);
                }

                psey = (int)(m_fCatchedD * m_fDrawingScaleD + m_iInnerLeft);
                psex = FromHGetPixelJ(m_fCatchedH);
                stemp = m_pFun.MyFloatToStr00(m_fCatchedGH, m_fTitlEcof, m_pLineMapCfg.ThisCfg.m_iClinDot);
                stemp = stemp + m_fTitlUnit;
                m_iPerX1 = psey + 2;
                m_iPerX2 = m_iPerX1 + 30;
                m_iPerY1 = psex - 5;
                m_iPerY2 = m_iPerY1 + 10;
                if ((m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2) != 0)
                {
                    RV_MoveTo(m_iPerX1, m_iPerY1);
                    RV_LineTo(m_iPerX2, m_iPerY1);
                    RV_LineTo(m_iPerX2, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY1);
                }
            }
            else
            {
                if ((m_iPerX1 + m_iPerX2 + m_iPerY1 + m_iPerY2) != 0)
                {
                    RV_MoveTo(m_iPerX1, m_iPerY1);
                    RV_LineTo(m_iPerX2, m_iPerY1);
                    RV_LineTo(m_iPerX2, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY2);
                    RV_LineTo(m_iPerX1, m_iPerY1);
                }
                m_iPerX1 = 0; m_iPerX2 = 0; m_iPerY1 = 0; m_iPerY2 = 0;
            }
        }
        //明确测点顺序
        private void ChangePointsOrder()
        {
            // Moves the node named m_cSp1 to just after the node named m_cSp2. For example,
            // A,B,C,D with A dropped on C becomes B,C,A,D. With m_bLoadsLineTypeOnly the last node
            // is detached first and afterwards refilled from the new first node and appended
            // again, so the closing copy follows the new start.
            SettlementPoints q;
            SettlementPoints q1 = null;
            SettlementPoints q2 = null;
            if (m_cSp1 == m_cSp2) return;

            int n = 0;
            q = OrderedSP.Next;
            for (; q != null; q = q.Next)
            {
                // Both names must be found before anything is unlinked; if either is missing the
                // list is left untouched.
                if (m_pFun.CompareBytes(q.ThisData.PointsName1, m_cSp2) == 0)
                    n++;
                if (m_pFun.CompareBytes(q.ThisData.PointsName1, m_cSp1) == 0)
                    n++;
                if (n == 2)
                {
                    break;//只修改q1,q
                }
            }
            if (q == null) return;

            if (m_pLineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
            {
                q1 = OrderedSP;
                q = OrderedSP.Next;
                for (; q.Next != null; q = q.Next)
                {
                    q1 = q;
                }
                q2 = q1.Next;


                q1.Next = null;
            }


            // The unlink loop can look one node ahead safely because both names were found above.
            q = OrderedSP;
            for (; q != null; q = q.Next)
            {
                if (m_pFun.CompareBytes(q.Next.ThisData.PointsName1, m_cSp1) == 0)
                {
                    q1 = q.Next;
                    q.Next = q1.Next;
                    break;
                }
            }
            q = OrderedSP.Next;
            for (; q != null; q = q.Next)
            {
                if (m_pFun.CompareBytes(q.ThisData.PointsName1, m_cSp2) == 0)
                {
                    q1.Next = q.Next;
                    q.Next = q1;
                    break;
                }
            }
            //对线型
            if (m_pLineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
            {
                q = OrderedSP.Next;
                // The detached last node is reused as the copy of the new first point, including
                // its fData.
                m_pFun.CopyBytesToBytes(q.ThisData.PointsName1, q2.ThisData.PointsName1);
                q2.ThisData.x = q.ThisData.x;
                q2.ThisData.y = q.ThisData.y;
                q2.PNext = q.PNext;
                q2.ThisData.MeasureNumber = q.ThisData.MeasureNumber;
                q2.ThisData.PointsID = q.ThisData.PointsID;
                q2.ThisData.PointsType = q.ThisData.PointsType;
                q2.ThisData.fData = q.ThisData.fData;
                q2.Next = null;

                q = OrderedSP.Next;
                for (; q.Next != null; q = q.Next) ;
                //在最后加上				
                q.Next = q2;
            }
            // The draft map gets its own copy so its later edits do not touch this list.
            if (m_cDraftMapForm != null)
                m_cDraftMapForm.OrderedSP = m_pFun.CopyOrderedSP(OrderedSP);
            m_pErrors = null;
            m_pGradient = null;
            pictureBox1.Invalidate();
        }
        //RV_MoveTo,RV_LineTo是鼠标拉动画线，视窗左上角为0
        private void RV_MoveTo(double x, double y)
        {
            // ControlPaint draws reversible lines in screen coordinates, so client points are
            // converted after RV_Point.
            m_p1 = m_pFun.RV_Point(x, y, pictureBox1.ClientRectangle);
            m_p1 = pictureBox1.PointToScreen(m_p1);
        }
        private void RV_LineTo(double x, double y)
        {
            m_p2 = m_pFun.RV_Point(x, y, pictureBox1.ClientRectangle);
            m_p2 = pictureBox1.PointToScreen(m_p2);
            // The line is inverted onto the screen, so drawing the same line again removes it;
            // m_p1 advances so calls chain into a polyline.
            ControlPaint.DrawReversibleLine(m_p1, m_p2, Color.Red);
            m_p1 = m_p2;
        }

        #endregion

        #region//3.菜单事件
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            // Keeps the check mark in step with the configuration, and disables manual reordering
            // while automatic ordering is on.
            MarkDistance.Checked = m_pLineMapCfg.ThisCfg.m_bPartLine;
            SetPointsOrder.Enabled = !m_pLineMapCfg.ThisCfg.m_bLoadsLine;
        }
        private void MapRefresh_Click(object sender, EventArgs e)
        {
            // Full reload of dates and order on the next paint, with pan reset to zero.
            m_bHaveLoadedDate = false;
            m_iDx = 0;
            m_iDy = 0;
            pictureBox1.Refresh();
        }
        private void SetMapScale_Click(object sender, EventArgs e)
        {
            // The dialog edits the scales through TCommonMessage, and they are copied back only
            // when it closes with OK.
            m_pCommonMessage.fMapScale = m_fDrawingScaleD;
            m_pCommonMessage.fHScale = m_fDrawingScaleH;
            m_pCommonMessage.fScaleParameterH = m_pFun.fScaleParameter[m_pLineMapCfg.ThisCfg.m_iMapNoteTUnit];
            m_pCommonMessage.bLoadsLine = false;


            TAdjustMapSizeForm fff = new TAdjustMapSizeForm(m_cMapName, "水位", 7, null, m_pCommonMessage, m_fDpiX, m_fDpiY);
            fff.m_pLineMapCfg = m_pLineMapCfg;
            if (fff.ShowDialog() == DialogResult.OK)
            {
                m_fDrawingScaleD = m_pCommonMessage.fMapScale;
                m_fDrawingScaleH = m_pCommonMessage.fHScale;
                pictureBox1.Refresh();
            }
            fff.Dispose();
        }

        private void DisplayMap_Click(object sender, EventArgs e)
        {

            // The draft map is created once and reused; timer1 then polls it every 200 ms for a
            // chosen order or a close request.
            if (m_cDraftMapForm == null)
            {
                m_cDraftMapForm = new TDraftMapForm(m_pLineMapCfg);
                m_cDraftMapForm.Text = "参考略图/选择水位点序列:" + this.Text;
                m_cDraftMapForm.OrderedSP = m_pFun.CopyOrderedSP(OrderedSP);
                m_cDraftMapForm.CurrentProject = m_cCurrentProject;
                m_cDraftMapForm.CurrentBuilding = m_aCurrentBuilding;
            }
            m_cDraftMapForm.Show();
            timer1.Enabled = true;
        }

        private void SetPointsOrder_Click(object sender, EventArgs e)
        {
            // The three marking modes are exclusive: each handler toggles its own item and clears
            // the other two.
            SetPointsOrder.Checked = !SetPointsOrder.Checked;
            MarkGradient.Checked = false;
            MarkPointsError.Checked = false;
        }
        private void MarkDistance_Click(object sender, EventArgs e)
        {
            m_pLineMapCfg.ThisCfg.m_bPartLine = !m_pLineMapCfg.ThisCfg.m_bPartLine;
            MarkDistance.Checked = m_pLineMapCfg.ThisCfg.m_bPartLine;
            pictureBox1.Refresh();
        }
        private void MarkGradient_Click(object sender, EventArgs e)
        {
            SetPointsOrder.Checked = false;
            MarkGradient.Checked = !MarkGradient.Checked;
            MarkPointsError.Checked = false;
        }
        private void MarkPointsError_Click(object sender, EventArgs e)
        {
            SetPointsOrder.Checked = false;
            MarkGradient.Checked = false;
            MarkPointsError.Checked = !MarkPointsError.Checked;
        }
        //绘图配置
        private void MapCfg_Click(object sender, EventArgs e)
        {
            // After the configuration dialog closes with OK, the default order is rebuilt and the
            // last "默认:" entry of comboBox3 is replaced. m_bCanSelect is cleared meanwhile so the
            // resulting SelectedIndexChanged does not trigger a reload.
            TGradientMapCfg1Form m_cLoadMapCfgForm = new TGradientMapCfg1Form(m_pSysconfig, 15);
            m_cLoadMapCfgForm.Text = "绘图配置";
            if (m_cLoadMapCfgForm.ShowDialog() == DialogResult.OK)
            {
                //绘图配置完成后重做点序
                GetPointsOrder();
                string pp = m_pFun.GetPointsOrderString(OrderedSP);

                //重新形成combobox默认内容
                if (comboBox3.Items[comboBox3.Items.Count - 1].ToString().Contains("默认:"))
                {
                    m_bCanSelect = false;
                    comboBox3.Items.RemoveAt(comboBox3.Items.Count - 1);
                    ComboBoxItem t = new ComboBoxItem("默认:" + pp, null);
                    comboBox3.Items.Add(t);
                    comboBox3.SelectedIndex = m_aCurrentBuilding.ThisData.CurrentZKT;
                    m_bCanSelect = true;
                }

                m_cSTPjsData.bSTDataSaved = false;
                m_bHaveLoadedDate = false;
                pictureBox1.Refresh();
            }
            m_cLoadMapCfgForm.Dispose();
        }

        #endregion

        /// <summary>
        /// Polls the draft map form. A chosen order replaces OrderedSP only when automatic ordering
        /// is enabled; a close request stops the timer and disposes the form.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (m_cDraftMapForm == null) return;
            if (m_cDraftMapForm.HaveSelectedAnOrder)
            {
                if (!m_pLineMapCfg.ThisCfg.m_bLoadsLine)
                {
                    m_cDraftMapForm.HaveSelectedAnOrder = false;
                    MessageBox.Show("自动排序:请在水位变化展开图(1)绘图配置中选择[自动排列测点序列].");
                    return;
                }
                OrderedSP = m_cDraftMapForm.SelectedOrderedSP;
                m_cDraftMapForm.SelectedOrderedSP = null;
                // The new list has no cached distances or values, so a reset pass is forced.
                m_bReset = true;
                pictureBox1.Refresh();
                m_cDraftMapForm.HaveSelectedAnOrder = false;
            }
            if (m_cDraftMapForm.cCloseDraftMapForm == true)
            {
                timer1.Enabled = false;
                m_cDraftMapForm.Dispose();
                m_cDraftMapForm = null;
            }
        }

        #region //4.槽记录
        /// <summary>
        /// Disposes the draft map, saves the order lists when InputOrder was used, and copies the
        /// selected order index back to the original building.
        /// </summary>
        private void SW_ZhanKai1Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_cDraftMapForm != null)
            {
                timer1.Enabled = false;
                m_cDraftMapForm.Dispose();
                m_cDraftMapForm = null;
            }

            if (m_bZKTCganged)
            {
                m_pFun.SaveZKTOrders(m_aCurrentBuilding, m_cBakTCB, m_cDelectedZKTString);
                m_cSTPjsData.bSTDataSaved = false;
            }
            if (m_cBakTCB != null) m_cBakTCB.ThisData.CurrentZKT = m_aCurrentBuilding.ThisData.CurrentZKT;
        }
        #endregion
        #region　//打印工具

        /// <summary>
        /// Renders the chart into a bitmap the size of the full map with pan removed: canvas type 1
        /// plus a synchronous Refresh runs pictureBox1_Paint into m_Bitmap. It then saves the
        /// bitmap in the format matching the extension, PNG for anything else. The finally block
        /// restores screen drawing and pan even if saving fails.
        /// </summary>
        private void PictureSaveToFile_Click(object sender, EventArgs e)
        {
            int lx = m_iDx, ly = m_iDy;
            saveFileDialog1.DefaultExt = "png";
            saveFileDialog1.Filter = "BMP图形文件(*.bmp)|*.bmp|JPEG图形文件(*.jpeg)|*.jpeg|JPEG图形文件(*.jpg)|*.jpg|网络图形文件(*.png)|*.png";
            saveFileDialog1.Title = "保存图形文件";
            saveFileDialog1.FileName = m_cMapName + "_1";
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // One extra pixel each way keeps the right and bottom edges inside the image.
                m_Bitmap = m_pFun.GetABitmap(m_pCommonMessage.iMapWidth + 1, m_pCommonMessage.iMapHeight + 1);
                if (m_Bitmap == null) return;
                try
                {
                //生成地图
                m_iCanvasType = 1;
                m_iDx = 0;
                m_iDy = 0;
                pictureBox1.Refresh();
                string ss = Path.GetExtension(saveFileDialog1.FileName).ToLower();
                switch (ss)
                {
                    case ".bmp": m_Bitmap.Save(saveFileDialog1.FileName, ImageFormat.Bmp); break;
                    case ".jpeg":
                    case ".jpg": m_Bitmap.Save(saveFileDialog1.FileName, ImageFormat.Jpeg); break;
                    case ".png": m_Bitmap.Save(saveFileDialog1.FileName, ImageFormat.Png); break;
                    default: m_Bitmap.Save(saveFileDialog1.FileName, ImageFormat.Png); break;
                }

                }
                finally
                {
                m_iCanvasType = 0;
                m_iDx = lx;
                m_iDy = ly;
                pictureBox1.Refresh();
                m_Bitmap.Dispose();
                m_Bitmap = null;
                }
            }
        }
        private void printDocument1_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Prints the bitmap rendered by PrintPicture_Click at its own pixel size from the
            // margin origin.
            e.Graphics.DrawImage(m_Bitmap, 0, 0, m_Bitmap.Width, m_Bitmap.Height);
        }
        /// <summary>
        /// Renders the bitmap the same way as the file save, restores the screen view, then opens
        /// print preview. The bitmap is disposed only after the modal preview closes, because
        /// printDocument1_PrintPage reads it.
        /// </summary>
        private void PrintPicture_Click(object sender, EventArgs e)
        {
            int lx = m_iDx, ly = m_iDy;
            m_Bitmap = m_pFun.GetABitmap(m_pCommonMessage.iMapWidth + 1, m_pCommonMessage.iMapHeight + 1);
            if (m_Bitmap == null) return;
            //生成地图
            m_iCanvasType = 1;
            m_iDx = 0;
            m_iDy = 0;
            pictureBox1.Refresh();
            m_iCanvasType = 0;
            m_iDx = lx;
            m_iDy = ly;
            pictureBox1.Refresh();

            PrintDocument pt = new PrintDocument();
            pt.PrintPage += new PrintPageEventHandler(printDocument1_PrintPage);
            pt.OriginAtMargins = true;
            pt.DocumentName = m_cMapName;
            m_pFun.SetPageMargins(pt, m_Bitmap);
            printPreviewDialog1.Document = pt;
            printPreviewDialog1.ShowDialog();
            m_Bitmap.Dispose();
            m_Bitmap = null;
            pt.Dispose();
        }
        /// <summary>
        /// DXF export: canvas type 3 makes the paint pass write text and lines through a new
        /// TDXFR14Form instead of drawing. The pan is zeroed during that pass, the view is
        /// restored, and then the collected entities are saved.
        /// </summary>
        private void DXFR141_Click(object sender, EventArgs e)
        {
            int lx = m_iDx, ly = m_iDy;

            saveFileDialog1.DefaultExt = "dxf";
            saveFileDialog1.Filter = "AutoCAD数据交换文件(*.dxf)|*.dxf";
            saveFileDialog1.Title = "存成 dxf 格式图形文件";
            saveFileDialog1.FileName = m_cMapName + "_1";
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                m_DXFR14Form = new TDXFR14Form();

                //生成地图
                m_iCanvasType = 3;
                m_iDx = 0;
                m_iDy = 0;
                m_DXFR14Form.AdjustScale = 1.0;
                m_DXFR14Form.fOffsetX = 0;
                m_DXFR14Form.fOffsetY = 0;
                pictureBox1.Refresh();
                m_iCanvasType = 0;
                m_iDx = lx;
                m_iDy = ly;
                pictureBox1.Refresh();

                //存图形文件
                m_DXFR14Form.SaveToDxfFile(saveFileDialog1.FileName);

                m_DXFR14Form.Dispose();
                m_DXFR14Form = null;
            }
        }
        #endregion

        private void SW_ZhanKai1Form_Shown(object sender, EventArgs e)
        {
            // The early return needs both a failed TestCurrentNode and a missing building or
            // disposed window, so the configuration still loads when the building exists but has
            // too few checked points.
            if (!TestCurrentNode() && (m_aCurrentBuilding == null || this.IsDisposed)) return;
            // The chart configuration for building type 15 and map type 7 is loaded here; drawing
            // code depends on it.
            m_pLineMapCfg = m_pFun.GetALineMapCfg(m_pSysconfig, 15, 7);
            SetZKTCombox();
        }
        /// <summary>
        /// Computes the default order string and lets InsertZKTStrings fill comboBox3; with nothing
        /// selected the chart stays disabled.
        /// </summary>
        private void SetZKTCombox()
        {

            GetPointsOrder();
            string s = m_pFun.GetPointsOrderString(OrderedSP);

            m_pFun.InsertZKTStrings(s, m_aCurrentBuilding, comboBox3);
            if (comboBox3.SelectedIndex < 0) pictureBox1.Enabled = false;
        }
        /// <summary>
        /// Temporarily turns off automatic ordering so GetPointsOrder returns every checked point
        /// for the dialog, then restores both the flag and the previous OrderedSP. m_bZKTCganged is
        /// set however the dialog closes, so the order lists are saved on close.
        /// </summary>
        private void InputOrder_Click(object sender, EventArgs e)
        {
            TInputPointsOrderForm m_cInputPointsOrderForm = new TInputPointsOrderForm(m_pLineMapCfg);
            m_cInputPointsOrderForm.Text = InputOrder.Text + ":" + this.Text;
            SettlementPoints p1 = OrderedSP;
            bool bLoadsLine = m_pLineMapCfg.ThisCfg.m_bLoadsLine;
            m_pLineMapCfg.ThisCfg.m_bLoadsLine = false;
            GetPointsOrder();
            m_cInputPointsOrderForm.TotalOrderedSP = OrderedSP;
            m_pLineMapCfg.ThisCfg.m_bLoadsLine = bLoadsLine;
            OrderedSP = p1;
            m_cInputPointsOrderForm.CurrentProject = m_cCurrentProject;
            m_cInputPointsOrderForm.CurrentBuilding = m_aCurrentBuilding;
            m_cInputPointsOrderForm.m_cDelectedZKTString = m_cDelectedZKTString;
            for (int i = 0; i < comboBox3.Items.Count; i++)
                m_cInputPointsOrderForm.comboBox1.Items.Add(comboBox3.Items[i].ToString());
            m_cInputPointsOrderForm.ShowDialog();
            m_bZKTCganged = true;

            SetZKTCombox();
            m_cInputPointsOrderForm.Dispose();
        }

        /// <summary>
        /// Picking an order stores its index in the working building and forces a reload, since
        /// GetSelectedPointsOrder parses comboBox3.Text.
        /// </summary>
        private void comboBox3_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!m_bCanSelect) return;
            pictureBox1.Enabled = true;
            m_cSTPjsData.bSTDataSaved = false;
            m_bHaveLoadedDate = false;
            m_aCurrentBuilding.ThisData.CurrentZKT = comboBox3.SelectedIndex;
            pictureBox1.Refresh();
        }

        #region 成员
        private int m_iNameFontHeight;
        private int m_iNoteFontHeight;
        private string m_cHUnit, m_cDUnit, m_fSpeedUnit; private double m_fSpeedEcof;
        private string m_fTitlUnit; private double m_fTitlEcof;
        /// <summary>
        /// Value extents are in the note unit, with the minimum rounded to the grid interval;
        /// m_fMaxD is the total path distance.
        /// </summary>
        private double m_fMaxH, m_fMaxD, m_fMinH;
        /// <summary>
        /// Screen frame after pan, recomputed on every paint.
        /// </summary>
        private int m_iFormWidth, m_iInnerTop, m_iInnerBottom, m_iInnerRight, m_iInnerLeft;
        /// <summary>
        /// Pixels per distance unit and per value unit; a negative distance scale means "recompute
        /// from paper size".
        /// </summary>
        private double m_fDrawingScaleH,
                       m_fDrawingScaleD = -1;
        /// <summary>
        /// Frame in map space before pan; m_iMouseX and m_iMouseY hold the last mouse position for
        /// drag deltas.
        /// </summary>
        private int m_iMapInnerLeft, m_iMapInnerTop, m_iMapInnerRight, m_iMapInnerBottom, m_iMouseX, m_iMouseY;
        /// <summary>
        /// Pan offsets subtracted from map-space positions; zeroed for export and by MapRefresh.
        /// </summary>
        private int m_iDx = 0, m_iDy = 0;
        /// <summary>
        /// True means point distances, values and statistics must be recomputed on the next paint.
        /// </summary>
        private bool m_bReset = true;

        /// <summary>
        /// Names of the drag source and target used by ChangePointsOrder.
        /// </summary>
        private string m_cSp1, m_cSp2;
        private bool m_bHaveCatchedFirstPoints = false;
        private bool m_bHaveCatchedSecondPoints = false;
        /// <summary>
        /// Corners of the reversible box now on screen; all zero means none is drawn.
        /// </summary>
        private int m_iPerX1 = 0, m_iPerX2 = 0, m_iPerY1 = 0, m_iPerY2 = 0;

        private bool m_bHaveGradientPoints = false;
        private int m_iToTimes = -1;
        /// <summary>
        /// Position in chart units and value of the segment captured by the last hover test, used
        /// when a click adds a label.
        /// </summary>
        private double m_fCatchedD, m_fCatchedH, m_fCatchedGH;

        /// <summary>
        /// Dummy-headed list of gradient labels; null means none.
        /// </summary>
        GandE m_pGradient = null;

        private bool m_bHaveErrorPoints = false;
        GandE m_pErrors = null;

        //累计统计,在最后一期里显示
        private TTimesDate m_LastTD;
        /// <summary>
        /// Whole days between the selected periods, set in GetAutoNoteItems.
        /// </summary>
        private int m_iZhTimesDays;
        private double m_fZhMaxGradient, m_fZhMinGradient, m_fZhMaxErrors, m_fZhMinErrors, m_fZhMaxSpeed, m_fZhMinSpeed;
        private string m_cZhMaxGradient1, m_cZhMaxGradient2, m_cZhMinGradient1, m_cZhMinGradient2,
                       m_cZhMaxErrors1, m_cZhMaxErrors2, m_cZhMinErrors1, m_cZhMinErrors2,
                       m_cZhMaxSpeed1, m_cZhMaxSpeed2, m_cZhMinSpeed1, m_cZhMinSpeed2;

        private int m_iCanvasType = 0;//0为窗体，1为位图，3为dxf文件
        /// <summary>
        /// False makes the next paint reload periods and point order.
        /// </summary>
        public bool m_bHaveLoadedDate = false;

        /// <summary>
        /// Only its bSTDataSaved flag is touched here, marking the project data as changed.
        /// </summary>
        public TSettlementData m_cSTPjsData = null;//引用的数据
        /// <summary>
        /// Dummy-headed list of points in drawing order; its nodes also cache each point's distance
        /// and value.
        /// </summary>
        private SettlementPoints OrderedSP = null;
        private string m_cMapName;

        /// <summary>
        /// Checked-point count at the last check, used to detect selection changes.
        /// </summary>
        private int m_iMCurrentPointNum = 0;

        private TreeNode m_cCurrentNode = null;
        private string m_cProjectName;

        private TSTProject m_cCurrentProject = null;
        /// <summary>
        /// Working clone that edits go to, so the tree data is not changed while the window is
        /// open.
        /// </summary>
        private Building m_aCurrentBuilding = null;//当前建筑物层或刚度矩阵.其中含最老和最新观测计算成果
        private ComboBoxItem m_comboBoxItem;
        
        private double m_fDpiX, m_fDpiY;
        private ByteStrings512 m_cDelectedZKTString;

        SysConfig m_pSysconfig = null;
        TLineMapCfg m_pLineMapCfg = null;
        TCommonMessage m_pCommonMessage = null;
        TFunctions m_pFun = new TFunctions();
        Graphics m_pCanvas = null;
        Building m_cTCB = null;   //原始建筑物层,不可修改
        /// <summary>
        /// The TCB this window first accepted; a different one later closes the window.
        /// </summary>
        Building m_cBakTCB = null;
        TDraftMapForm m_cDraftMapForm = null;
        /// <summary>
        /// Screen-coordinate pen position for the reversible line helpers.
        /// </summary>
        Point m_p1 = Point.Empty, m_p2 = Point.Empty;
        bool m_bMouseHaveDown = false;

        TDXFR14Form m_DXFR14Form = null;

        Bitmap m_Bitmap = null;
        private ContextMenuStrip contextMenuStrip1;
        private IContainer components = null;
        private ToolStripMenuItem MapRefresh;
        private ToolStripMenuItem SetMapScale;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem DisplayMap;
        private ToolStripMenuItem SetPointsOrder;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem MarkDistance;
        private ToolStripMenuItem MarkGradient;
        private ToolStripMenuItem MarkPointsError;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem PictureSaveToFile;
        private ToolStripMenuItem DXFR141;
        private ToolStripMenuItem PrintPicture;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem MapCfg;
        private Panel panel1;
        private PictureBox pictureBox1;
        private Label label3;
        private Label label2;
        private Label label5;
        private ComboBox comboBox1;
        private ComboBox comboBox2;
        private Timer timer1;
        private SaveFileDialog saveFileDialog1;
        private PrintPreviewDialog printPreviewDialog1;
        private ComboBox comboBox3;
        private Label label1;
        private ToolStripMenuItem InputOrder;
        /// <summary>
        /// Cleared while comboBox3 is changed by code, so its handler does nothing.
        /// </summary>
        private bool m_bCanSelect = true;
        /// <summary>
        /// Set after the order dialog, so FormClosing saves the order lists.
        /// </summary>
        private bool m_bZKTCganged = false;
        /// <summary>
        /// Number of points in the parsed order; the period handlers ignore changes while it is
        /// below 2.
        /// </summary>
        private int m_iPointNums = 0;

        #endregion

        #region//泛窗体
        /// <summary>
        /// Disposes the designer container, which owns the context menu and the timer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a toolbar panel docked on top with the period and order combos, the
        /// chart picture box filling the rest with the context menu attached, and a 200 ms timer
        /// for polling the draft map.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SW_ZhanKai1Form));
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MapRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.SetMapScale = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.InputOrder = new System.Windows.Forms.ToolStripMenuItem();
            this.DisplayMap = new System.Windows.Forms.ToolStripMenuItem();
            this.SetPointsOrder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.MarkDistance = new System.Windows.Forms.ToolStripMenuItem();
            this.MarkGradient = new System.Windows.Forms.ToolStripMenuItem();
            this.MarkPointsError = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.PictureSaveToFile = new System.Windows.Forms.ToolStripMenuItem();
            this.DXFR141 = new System.Windows.Forms.ToolStripMenuItem();
            this.PrintPicture = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.MapCfg = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.comboBox3 = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
            this.contextMenuStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MapRefresh,
            this.SetMapScale,
            this.toolStripSeparator2,
            this.InputOrder,
            this.DisplayMap,
            this.SetPointsOrder,
            this.toolStripSeparator3,
            this.MarkDistance,
            this.MarkGradient,
            this.MarkPointsError,
            this.toolStripSeparator4,
            this.PictureSaveToFile,
            this.DXFR141,
            this.PrintPicture,
            this.toolStripSeparator5,
            this.MapCfg});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(248, 292);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // MapRefresh
            // 
            this.MapRefresh.Name = "MapRefresh";
            this.MapRefresh.Size = new System.Drawing.Size(247, 22);
            this.MapRefresh.Text = "刷新";
            this.MapRefresh.Click += new System.EventHandler(this.MapRefresh_Click);
            // 
            // SetMapScale
            // 
            this.SetMapScale.Name = "SetMapScale";
            this.SetMapScale.Size = new System.Drawing.Size(247, 22);
            this.SetMapScale.Text = "设定图幅尺寸和比例尺";
            this.SetMapScale.Click += new System.EventHandler(this.SetMapScale_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(244, 6);
            // 
            // InputOrder
            // 
            this.InputOrder.Name = "InputOrder";
            this.InputOrder.Size = new System.Drawing.Size(247, 22);
            this.InputOrder.Text = "输入/编辑测点序列";
            this.InputOrder.Click += new System.EventHandler(this.InputOrder_Click);
            // 
            // DisplayMap
            // 
            this.DisplayMap.Name = "DisplayMap";
            this.DisplayMap.Size = new System.Drawing.Size(247, 22);
            this.DisplayMap.Text = "显示参考略图/选择测点序列";
            this.DisplayMap.Click += new System.EventHandler(this.DisplayMap_Click);
            // 
            // SetPointsOrder
            // 
            this.SetPointsOrder.Name = "SetPointsOrder";
            this.SetPointsOrder.Size = new System.Drawing.Size(247, 22);
            this.SetPointsOrder.Text = "点序编排";
            this.SetPointsOrder.Click += new System.EventHandler(this.SetPointsOrder_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(244, 6);
            // 
            // MarkDistance
            // 
            this.MarkDistance.Name = "MarkDistance";
            this.MarkDistance.Size = new System.Drawing.Size(247, 22);
            this.MarkDistance.Text = "标注测点间距离";
            this.MarkDistance.Click += new System.EventHandler(this.MarkDistance_Click);
            // 
            // MarkGradient
            // 
            this.MarkGradient.Name = "MarkGradient";
            this.MarkGradient.Size = new System.Drawing.Size(247, 22);
            this.MarkGradient.Text = "标注斜率";
            this.MarkGradient.Click += new System.EventHandler(this.MarkGradient_Click);
            // 
            // MarkPointsError
            // 
            this.MarkPointsError.Name = "MarkPointsError";
            this.MarkPointsError.Size = new System.Drawing.Size(247, 22);
            this.MarkPointsError.Text = "标注水位差";
            this.MarkPointsError.Click += new System.EventHandler(this.MarkPointsError_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(244, 6);
            // 
            // PictureSaveToFile
            // 
            this.PictureSaveToFile.Name = "PictureSaveToFile";
            this.PictureSaveToFile.Size = new System.Drawing.Size(247, 22);
            this.PictureSaveToFile.Text = "保存图形(Bmp,Jpg...格式)";
            this.PictureSaveToFile.Click += new System.EventHandler(this.PictureSaveToFile_Click);
            // 
            // DXFR141
            // 
            this.DXFR141.Name = "DXFR141";
            this.DXFR141.Size = new System.Drawing.Size(247, 22);
            this.DXFR141.Text = "保存图形(AutoCAD DXF 格式）";
            this.DXFR141.Click += new System.EventHandler(this.DXFR141_Click);
            // 
            // PrintPicture
            // 
            this.PrintPicture.Name = "PrintPicture";
            this.PrintPicture.Size = new System.Drawing.Size(247, 22);
            this.PrintPicture.Text = "打印图形";
            this.PrintPicture.Click += new System.EventHandler(this.PrintPicture_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(244, 6);
            // 
            // MapCfg
            // 
            this.MapCfg.Name = "MapCfg";
            this.MapCfg.Size = new System.Drawing.Size(247, 22);
            this.MapCfg.Text = "绘图配置";
            this.MapCfg.Click += new System.EventHandler(this.MapCfg_Click);
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.comboBox3);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.comboBox1);
            this.panel1.Controls.Add(this.comboBox2);
            this.panel1.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(868, 30);
            this.panel1.TabIndex = 8;
            // 
            // comboBox3
            // 
            this.comboBox3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox3.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.comboBox3.FormattingEnabled = true;
            this.comboBox3.IntegralHeight = false;
            this.comboBox3.Location = new System.Drawing.Point(608, 3);
            this.comboBox3.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.comboBox3.MaxDropDownItems = 12;
            this.comboBox3.Name = "comboBox3";
            this.comboBox3.Size = new System.Drawing.Size(247, 20);
            this.comboBox3.TabIndex = 12;
            this.comboBox3.SelectedIndexChanged += new System.EventHandler(this.comboBox3_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(549, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 17);
            this.label1.TabIndex = 11;
            this.label1.Text = "测点序列:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(513, 5);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(23, 17);
            this.label3.TabIndex = 8;
            this.label3.Text = "期.";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(311, 5);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(47, 17);
            this.label2.TabIndex = 7;
            this.label2.Text = "期,到第";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(49, 5);
            this.label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(107, 17);
            this.label5.TabIndex = 4;
            this.label5.Text = "水位变化计算从第:";
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.IntegralHeight = false;
            this.comboBox1.Location = new System.Drawing.Point(156, 3);
            this.comboBox1.Margin = new System.Windows.Forms.Padding(2);
            this.comboBox1.MaxDropDownItems = 12;
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(155, 20);
            this.comboBox1.TabIndex = 3;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // comboBox2
            // 
            this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox2.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.comboBox2.FormattingEnabled = true;
            this.comboBox2.IntegralHeight = false;
            this.comboBox2.Location = new System.Drawing.Point(358, 3);
            this.comboBox2.Margin = new System.Windows.Forms.Padding(2);
            this.comboBox2.MaxDropDownItems = 12;
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(155, 20);
            this.comboBox2.TabIndex = 2;
            this.comboBox2.SelectedIndexChanged += new System.EventHandler(this.comboBox2_SelectedIndexChanged);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.White;
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBox1.ContextMenuStrip = this.contextMenuStrip1;
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(0, 30);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(868, 357);
            this.pictureBox1.TabIndex = 9;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
            this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // timer1
            // 
            this.timer1.Interval = 200;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // printPreviewDialog1
            // 
            this.printPreviewDialog1.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.ClientSize = new System.Drawing.Size(400, 300);
            this.printPreviewDialog1.Enabled = true;
            this.printPreviewDialog1.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDialog1.Icon")));
            this.printPreviewDialog1.Name = "printPreviewDialog1";
            this.printPreviewDialog1.ShowIcon = false;
            this.printPreviewDialog1.UseAntiAlias = true;
            this.printPreviewDialog1.Visible = false;
            // 
            // SW_ZhanKai1Form
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(868, 387);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SW_ZhanKai1Form";
            this.Text = "水位";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SW_ZhanKai1Form_FormClosing);
            this.Shown += new System.EventHandler(this.SW_ZhanKai1Form_Shown);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.SW_ZhanKai1Form_Paint);
            this.contextMenuStrip1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }

}
