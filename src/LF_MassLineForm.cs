/*
 * Draws crack-width and crack-speed charts for one building object. TestCurrentNode decides
 * whether the chart still applies and clears m_bHaveLoadedDate when the checked points change.
 * SettlementLineMass then loads the curve list once, through LoadPointFile, LoadPointData or
 * GetOneBuildingsMean depending on m_iMapType, and redraws from it on each call. The list head
 * m_pTMassPointData and m_MapParameters are shared by every step. The loaders must run after
 * SetMapCfgs, and SwpBuffer(0) and SwpBuffer(1) bracket the drawing steps for rate charts.
 * MapCfg_Click and SetMapScale_Click change the settings and trigger a repaint.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Settlement10x
{
    /// <summary>
    /// Combined and speed curves of crack points (BuildingID 16): type 3 the widths of the checked
    /// points, 4 their speeds, 5 the speed of m_cCurrentPoint, 6 the speed of the layer mean. It is
    /// SW_MassLineForm with the crack configuration and texts; each crack curve is the point's base
    /// width fData plus its change, and the mean curve is used unscaled.
    /// </summary>
    public class LF_MassLineForm : SW_MassLineForm
    {
        /// <summary>
        /// Only the texts and Name differ from the base form; every control and field comes from
        /// SW_MassLineForm.
        /// </summary>
        public LF_MassLineForm()
        {
            label66.Text = "裂缝计算从第:";
            Name = "LF_MassLineForm";
            Text = "裂缝变化过程线";
        }

        /// <summary>
        /// Returns false, and closes the form, when the chart can no longer apply to the current
        /// selection. That happens when there is no building object, its BuildingID is not 16, it
        /// differs from the building this form first opened on, or none of its points has Checked
        /// == 7. When the count of checked points changes, the data is marked for reload.
        /// </summary>
        protected override bool TestCurrentNode()
        {
            //检验绘图测点绘图数据文件存在于否???
            m_cTCBNode = m_pFun.GetTCBNode(m_pCommonMessage.CurrentBuildingNode, m_pCommonMessage.CurrentBuildingLayerNode);
            // Both objects are fetched on every call, even when the selected node has not changed,
            // so the building checks below compare against the current selection.
            m_cTCB = m_pFun.GetTCB(m_pCommonMessage.CurrentBuilding, m_pCommonMessage.CurrentBuildingLayer);

            // Reference comparison: this block runs only when the tree selection has changed since
            // the last call.
            if (m_cCurrentNode != m_pCommonMessage.CurrentNode)
            {
                m_cCurrentNode = m_pCommonMessage.CurrentNode;
                m_cCurrentProject = m_pCommonMessage.CurrentProject;
                if (m_cTCB == null) { Close(); return false; }
                if (m_cTCB.ThisData.BuildingID != 16) { Close(); return false; }
                // The first accepted selection becomes the chart's fixed building. Setting the
                // point count to 0 and the loaded flag to false makes the count check below start
                // a load.
                if (m_cBakTCB == null)
                {
                    m_cBakTCB = m_cTCB;
                    m_cCurrentBuilding = m_cTCB;        //承载物体
                    m_cCurrentBuildingNode = m_cTCBNode;//承载节点
                    m_iMCurrentPointNum = 0;
                    m_bHaveLoadedDate = false;
                }
                else if (m_cBakTCB != m_cTCB)
                {
                    Close(); return false;
                }
            }
            // Counts through m_cCurrentBuilding's SNext chain. For example, with 3 points checked
            // and then a 4th checked, pn becomes 4, which differs from 3, so the data reloads on
            // the next draw.
            int pn = 0;
            for (SettlementPoints p = m_cCurrentBuilding.SNext; p != null; p = p.Next)
            {
                if (p.ThisData.Checked == 7) pn++;
            }
            if (pn == 0) { Close(); return false; }
            if (pn != m_iMCurrentPointNum)
            {
                m_iMCurrentPointNum = pn;
                m_bHaveLoadedDate = false;
            }
            return true;

            
        }

        /// <summary>
        /// Redraws the whole chart. The order is: load if needed, pick the canvas, derive the
        /// dates, speeds and extreme notes, set the scales, then draw the grid, axis notes, marks,
        /// curves, names, loads line, part line and title.
        /// </summary>
        protected override void SettlementLineMass(Graphics gs)
        {
            int stw, uph;
            bool VCanvas;
            double fth;
            // One-element array that GetSpeedUnit fills as an out value; its value becomes
            // fSpeedEcof.
            double[] fofset = new double[1];
            //------------------------------------------
            if (!m_bHaveLoadedDate)
            {
                // SetMapCfgs must come first, because the loaders read LineMapCfg for the line
                // color and the loads-line flag.
                SetMapCfgs();
                switch (m_iMapType)
                {
                    // Types 3 and 4 load the same width curves; they differ only in the scaling
                    // and the buffer swap further down. checkBox1 shows the inverse of
                    // m_bDrawAllTimes.
                    case 3:
                        {
                            m_bHaveLoadedDate = LoadPointFile();
                            checkBox1.Visible = true;
                            checkBox1.Checked = !m_MapParameters.LineMapCfg.ThisCfg.m_bDrawAllTimes;
                        }
                        break;
                    case 4:
                        {
                            m_bHaveLoadedDate = LoadPointFile();
                            checkBox1.Visible = true;
                            checkBox1.Checked = !m_MapParameters.LineMapCfg.ThisCfg.m_bDrawAllTimes;
                        }
                        break;
                    // Types 5 and 6 build a single curve. For any map type outside 3–6 the flag
                    // stays false and the form closes on the next line.
                    case 5: m_bHaveLoadedDate = LoadPointData(); break;
                    case 6: m_bHaveLoadedDate = GetOneBuildingsMean(); break;
                }
                if (!m_bHaveLoadedDate) { Close(); return; }
                // Setting fDrawingScaleD to -1 forces the map scale to be recomputed at the scale
                // check below after every reload.
                SetUpDowns();
                m_iTextLeft = m_iTextRight;
                m_MapParameters.fDrawingScaleD = -1;
                m_pMCurrentPoint = null;
            }
            //确定绘图目标 gs 是 Canvas ，还是 BitMap 还是 矢量图
            //如果使用 gs ， gs 直接代表屏幕输出
            //如果使用 BitMap ， gs=Graphics.FromImage(BitMap) 
            VCanvas = true; //电子图版
            // Case 0 draws to the screen at form size, and case 1 draws to m_Bitmap at bitmap
            // size. Case 3 sends the drawing to m_DXFR14Form with VCanvas false. There iHeight is
            // used to flip y, because DXF y grows upward.
            switch (m_iCanvasType)
            {
                case 0:
                    m_MapParameters.Canvas = gs;
                    stw = this.Width;
                    uph = this.Height;
                    break;
                case 1:
                    m_MapParameters.Canvas = gs;
                    stw = m_Bitmap.Width;
                    uph = m_Bitmap.Height;
                    break;
                case 2:
                    break;
                case 3:
                    {
                        m_MapParameters.Canvas = gs;
                        stw = this.Width;
                        uph = this.Height;
                        m_MapParameters.DXFR14Form = m_DXFR14Form;
                        m_MapParameters.iHeight = this.Height;
                        VCanvas = false;        //这是主要标志，指明是矢量电子图版
                    }
                    break;
            }
            // The canvas is cleared before any early return below, so a failed date check leaves a
            // blank chart.
            m_MapParameters.Canvas.Clear(Color.White);
            //测试起始与终止日期，即根据期次设定起始日期与终止日期
            if (!m_pFun.GetFromDayAndToDay(m_MapParameters)) return;
            //计算每一个时段的裂缝变化速度
            CalCulateDays();
            //计算最大裂缝变化与最大裂缝变化速度
            CalCulateSettlementNotesMassLF();
            //处理 平均 速度 或 本期速度
            if (m_MapParameters.LineMapCfg.ThisCfg.m_iSpeedType == 1) DealwithThisSpeed();
            //计算裂缝注记的间隔
            m_pFun.GetNoteHeight(m_MapParameters);
            //计算速度单位
            m_MapParameters.cSpeedUnit = m_pFun.GetSpeedUnit(
                m_MapParameters.LineMapCfg.ThisCfg.m_iSpeedUnit,
                m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteHUnit,
                fofset);
            // Multiplier that converts speeds into the unit chosen by m_iSpeedUnit, as returned
            // through fofset.
            m_MapParameters.fSpeedEcof = fofset[0];
            //GetMaxMinHandDays : 
            GetMaxMinHandDays();
            //比例尺判定
            if (m_iMapType == 3)
                m_pFun.GetHNoteUnitandDatascaleLF(0, m_MapParameters); //用 裂缝 计算比例尺系数
            else
                m_pFun.GetHNoteUnitandDatascaleLF(2, m_MapParameters);
            #region 速度情况下，根据速度计算比例尺系数
            // For rate charts the vertical axis is driven by the speed range and the speed tick
            // interval, not by the width range.
            if (m_iMapType != 3)
            {
                //重新计算
                m_MapParameters.iMaxH = m_MapParameters.iMaxS;
                m_MapParameters.iMinH = m_MapParameters.iMinS;
                //速度线注记
                m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteHIntever = m_MapParameters.LineMapCfg.ThisCfg.m_iMapSpeedIntever;
                // From here to SwpBuffer(1) at the end of this method, H holds scaled speeds
                // instead of widths. Any early return in between would leave the data swapped.
                SwpBuffer(0);
            }
            #endregion
            #region 图幅比例尺 :
            // A scale below 1e-6 counts as unset, which covers both the -1 set on reload and 0.
            // The scale is then derived from the configured sheet size and the DPI, and scrolling
            // resets to the origin. A positive scale from SetMapScale_Click skips this branch and
            // is kept.
            if (m_MapParameters.fDrawingScaleD < 0.000001)
            {
                m_pFun.GetMapScale(m_MapParameters.LineMapCfg.ThisCfg.m_iMapWidth, m_MapParameters.LineMapCfg.ThisCfg.m_iMapHeight,
                    m_pCommonMessage, m_MapParameters, m_fDpiX, m_fDpiY);

                m_iDx = 0; m_iDy = 0;
            }
            //必须有图幅比例尺:
            SetMapForm();
            #endregion
            //
            m_MapParameters.iInnerLeft = m_MapParameters.iMapInnerLeft - m_iDx;
            // The inner plot edges are shifted by the scroll offsets. For example, iMapInnerLeft
            // 120 with m_iDx 40 gives iInnerLeft 80.
            m_MapParameters.iInnerRight = m_MapParameters.iMapInnerRight - m_iDx;
            m_MapParameters.iInnerTop = m_MapParameters.iMapInnerTop - m_iDy;
            m_MapParameters.iInnerBottom = m_MapParameters.iMapInnerBottom - m_iDy;
            m_MapParameters.iHorzScrollBarPosition = m_iDx;
            m_MapParameters.iVertScrollBarPosition = m_iDy;

            m_pFun.DrawingMapLineAndGrid(VCanvas, m_pCommonMessage, m_MapParameters);

            fth = 0;
            // When part lines are enabled and the direction is 1, room for their notes is reserved
            // below the plot: 1.4 × the note font height. For example, 12 gives 16.8, which is
            // truncated to 16 pixels.
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bPartLine && m_iDrawDirection == 1) fth = m_MapParameters.iNoteFontHeight * 1.4;
            //

            m_MapParameters.iInnerBottom = m_MapParameters.iInnerBottom - (int)fth;
            // The bottom edge stays raised by fth through the notes, marks, curves, names and
            // loads line, so none of them runs into the part-line notes.
            m_pFun.DrawingMapNote(VCanvas, m_iDrawDirection, m_pCommonMessage, m_MapParameters);

            DrawingPointMarks(VCanvas);
            DrawingSettlementLine(VCanvas);
            // Point names are drawn only when the DrawingNames check box is ticked.
            if (DrawingNames.Checked) DrawingSetSettlemenPointNames(VCanvas);
            //荷载线:
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine) DrawingLoadsLineInSettlementMap(VCanvas);
            //
            m_MapParameters.iInnerBottom = m_MapParameters.iInnerBottom + (int)fth;
            // Drawn after the bottom edge is restored, so the part lines span the full plot
            // height.
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bPartLine) m_pFun.DrawingPartLineAndNote(VCanvas, m_MapParameters);
            // The title and extreme notes are drawn last, on top of the curves.
            DrawingSetSettlemenNote(VCanvas);

            // This restores the widths saved by SwpBuffer(0) above. It must stay the last step for
            // rate charts.
            if (m_iMapType != 3) SwpBuffer(1);

        }

        /// <summary>
        /// Counts the drawable curves, leaving out the loads line, for the title wording and
        /// iPointNo. m_cPointName ends as the name of the last counted curve.
        /// </summary>
        protected override void DrawingSetSettlemenNote(bool ToCanvas)
        {
            int x, y;
            int pn = 0;
            double fth;
            for (TMassPointsData mpd = m_pTMassPointData.MNext; mpd != null; mpd = mpd.MNext)
            {
                if (mpd.drawname && mpd.PointName != "荷载线")
                {
                    pn++;
                    m_cPointName = mpd.PointName;
                }

            }
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bMapName)
            {
                GetSettlementMapName(pn);
                // fth scales the measured date-label width. It is 1.5 for date type 6 with
                // interval 0, and 1 otherwise.
                fth = 1;
                if (m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteDateType == 6 &&
                    m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteDateIntever == 0) fth = 1.5;
                m_pFun.SetFont(
                    m_MapParameters.LineMapCfg.ThisCfg.m_cOtherFontName,
                    m_MapParameters.LineMapCfg.ThisCfg.m_iOtherFontSize);
                // A sample date string is measured in the "other" font to estimate how far the
                // date labels rise above the plot.
                m_pFun.m_fontSize = m_MapParameters.Canvas.MeasureString(".1999.99.99.", m_pFun.m_font);
                // Upright dates leave one name height plus 2.2 note heights above iInnerTop.
                // Rotated dates leave 1.5 name heights plus width × sin(angle). For example, angle
                // 90, width 60, fth 1, iInnerTop 100 and name height 16 give y = 100 − 24 − 60 =
                // 16.
                if (m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteDateDirection == 0)
                    y = (int)(m_MapParameters.iInnerTop - m_MapParameters.iNameFontHeight * 1.0 - m_MapParameters.iNoteFontHeight * 2.2);
                else
                    y = (int)(m_MapParameters.iInnerTop - m_MapParameters.iNameFontHeight * 1.5 -
                        fth * m_pFun.m_fontSize.Width *
                        Math.Sin(m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteDateDirection * 3.1415926 / 180));
                // When the loads line is drawn as its own band above the chart, the title moves up
                // by that band's height, (iMaxT − iMinT) × fDrawingScaleT.
                if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine && m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)
                    y = (int)(y - (m_MapParameters.iMaxT - m_MapParameters.iMinT) * m_MapParameters.fDrawingScaleT);
                m_pFun.SetFont(
                    m_MapParameters.LineMapCfg.ThisCfg.m_cNameFontName,
                    m_MapParameters.LineMapCfg.ThisCfg.m_iNameFontSize);

                m_pFun.m_fontSize = m_MapParameters.Canvas.MeasureString(m_cMapName, m_pFun.m_font);
                // Centres the title horizontally on the inner plot area.
                x = (int)((m_MapParameters.iInnerLeft + m_MapParameters.iInnerRight) / 2 - m_pFun.m_fontSize.Width / 2);
                // Screen or bitmap output uses TextOutA. DXF output flips y with iHeight and uses
                // text height 12.
                if (ToCanvas)
                    m_pFun.TextOutA(m_MapParameters.Canvas, x, y, m_cMapName);
                else
                    m_DXFR14Form.TextToDxf(x, m_MapParameters.iHeight - y, 12, m_cMapName);
            }
            m_MapParameters.iPointNo = pn;
            // The shared routine draws the extreme-value notes with the crack-specific label words
            // passed here.
            m_pFun.DrawingSetSettlemenNote(ToCanvas, m_iDrawDirection, m_MapParameters, m_iMapType, "大", "裂缝", "变化", "宽度", 1000);
        }

        /// <summary>
        /// Builds m_cMapName from the project name, building names, point name, chart kind and
        /// period range. s1 and s2 are 1-based periods, so combo indices 0 and 9 give "(1-10期)".
        /// </summary>
        protected override void GetSettlementMapName(int pn)
        {
            int s1, s2;
            String needpartcolor = "";
            String CurrentPointName;

            String whatmean = "(平均)";

            // The speed qualifier follows m_iSpeedType: 1 selects the per-period wording, and
            // every other value selects the mean wording.
            if (m_MapParameters.LineMapCfg.ThisCfg.m_iSpeedType == 1) whatmean = "(本期)";
            //---------------------------------------------------   
            s1 = comboBox3.SelectedIndex + 1;
            s2 = comboBox4.SelectedIndex + 1;
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bDegsinMap)
            {
                needpartcolor = "监测线";
            }
            else needpartcolor = "线";
            // Joins the selected building's name and the fixed chart building's name with "-".
            CurrentPointName = m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuilding.ThisData.BuildingName) + "-"
                + m_pFun.FromBytesToString(m_cCurrentBuilding.ThisData.BuildingName);
            // Types 3 and 4 add the combined suffix unless exactly one curve is counted. For
            // example, pn = 3 adds it and pn = 1 does not.
            switch (m_iMapType)
            {
                case 3:
                    needpartcolor = "裂缝变化过程" + needpartcolor;
                    if (pn != 1) needpartcolor += "组合";
                    break;
                case 4:
                    needpartcolor = "裂缝变化速度" + whatmean + needpartcolor;
                    if (pn != 1) needpartcolor += "组合";
                    break;
                case 5:
                    needpartcolor = "测点裂缝变化速度" + whatmean + needpartcolor;
                    break;
                case 6:
                    needpartcolor = "平均裂缝变化速度" + whatmean + needpartcolor;

                    break;

            }
            // Only type 5 includes the point name, and it has six name styles (0–5). The other
            // types have four (0–3). Any other style value leaves m_cMapName as it was.
            if (m_iMapType == 5)
            {
                switch (m_MapParameters.LineMapCfg.ThisCfg.m_iMapNameType)
                {
                    case 0: m_cMapName = m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "-"
                        + CurrentPointName + "-" + m_pFun.FromBytesToString(m_cCurrentPoint.ThisData.PointsName1)
                        + "-" + needpartcolor + "(" + s1.ToString() + "-" + s2.ToString() + "期)";

                        break;

                    case 1: m_cMapName = "[" + m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "]-"
                        + "[" + CurrentPointName + "]-" + "[" + m_pFun.FromBytesToString(m_cCurrentPoint.ThisData.PointsName1)
                        + "]-" + needpartcolor + "(" + s1.ToString() + "-" + s2.ToString() + "期)";

                        break;

                    case 2: m_cMapName = CurrentPointName + "-" + m_pFun.FromBytesToString(m_cCurrentPoint.ThisData.PointsName1)
                        + "-" + needpartcolor + "(" + s1.ToString() + "-" + s2.ToString() + "期)";

                        break;

                    case 3: m_cMapName = "[" + CurrentPointName + "]-[" + m_pFun.FromBytesToString(m_cCurrentPoint.ThisData.PointsName1)
                        + "]-" + needpartcolor + "(" + s1.ToString() + "-" + s2.ToString() + "期)";

                        break;

                    case 4: m_cMapName = m_pFun.FromBytesToString(m_cCurrentPoint.ThisData.PointsName1)
                        + "-" + needpartcolor + "(" + s1.ToString() + "-" + s2.ToString() + "期)";

                        break;

                    case 5: m_cMapName = "[" + m_pFun.FromBytesToString(m_cCurrentPoint.ThisData.PointsName1)
                        + "]-" + needpartcolor + "(" + s1.ToString() + "-" + s2.ToString() + "期)";

                        break;
                }

            }
            else
            {
                switch (m_MapParameters.LineMapCfg.ThisCfg.m_iMapNameType)
                {
                    case 0: m_cMapName = m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "-"
                        + CurrentPointName + "-" + needpartcolor + "(" + s1.ToString() + "-" + s2.ToString() + "期)";

                        break;

                    case 1: m_cMapName = "[" + m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "]-"
                        + "[" + CurrentPointName + "]-" + needpartcolor + "(" + s1.ToString() + "-" + s2.ToString() + "期)";

                        break;

                    case 2: m_cMapName = CurrentPointName + "-" + needpartcolor + "(" + s1.ToString() + "-" + s2.ToString() + "期)";

                        break;

                    case 3: m_cMapName = "[" + CurrentPointName + "]-" + needpartcolor + "(" + s1.ToString() + "-" + s2.ToString() + "期)";

                        break;
                }

            }
        }

        /// <summary>
        /// For each curve, the helper writes that curve's extremes into the TMap_* fields of
        /// m_MapParameters. The largest by absolute value are kept locally, so −0.8 beats 0.5. They
        /// are copied back at the end, because the fields otherwise hold only the last curve's
        /// values.
        /// </summary>
        private void CalCulateSettlementNotesMassLF()
        {
            TMassPointsData mpd;
            TMapNotes maxH, maxHt, maxHs, maxHst;
            maxH = new TMapNotes();
            maxHs = new TMapNotes();
            maxHt = new TMapNotes();
            maxHst = new TMapNotes();
            m_pFun.SetAMapNotes(maxH, 0, 0, " ", null, 0);
            m_pFun.SetAMapNotes(maxHs, 0, 0, " ", null, 0);
            m_pFun.SetAMapNotes(maxHt, 0, 0, " ", null, 0);
            m_pFun.SetAMapNotes(maxHst, 0, 0, " ", null, 0);
            // Clears the previous draw's notes, so a chart whose curves all fail the helper keeps
            // the reset values.
            m_pFun.ResetSettlementNotes(m_MapParameters);
            //获取最大裂缝变化量与最大上次裂缝变化量
            mpd = m_pTMassPointData.MNext;
            for (; mpd != null; mpd = mpd.MNext)
            {
                if (mpd.PointName != "荷载线")
                {
                    // This also sets drawname on the single curves of types 5 and 6, which were
                    // loaded with false, so DrawingSetSettlemenNote counts them.
                    mpd.drawname = true;
                    // A point's crack-width base is its fData. The mean curve has no point, and
                    // -10 there tells CalCulateSettlementNotesLF to use the start value, as in
                    // LF_LineMapForm.
                    if (m_pFun.CalCulateSettlementNotesLF(mpd.PNext, m_MapParameters, mpd.PointName,
                        mpd.pSP != null ? mpd.pSP.ThisData.fData : -10))
                    {
                        if (Math.Abs(m_MapParameters.TMap_H.fValue) > Math.Abs(maxH.fValue)) m_pFun.SetAMapNotes(maxH, m_MapParameters.TMap_H);
                        if (Math.Abs(m_MapParameters.TMap_LastTimesH.fValue) > Math.Abs(maxHt.fValue)) m_pFun.SetAMapNotes(maxHt, m_MapParameters.TMap_LastTimesH);
                        if (Math.Abs(m_MapParameters.TMap_HSpeed.fValue) > Math.Abs(maxHs.fValue)) m_pFun.SetAMapNotes(maxHs, m_MapParameters.TMap_HSpeed);
                        if (Math.Abs(m_MapParameters.TMap_LastTimesHSpeed.fValue) > Math.Abs(maxHst.fValue)) m_pFun.SetAMapNotes(maxHst, m_MapParameters.TMap_LastTimesHSpeed);
                    }
                }
            }
            //以测点为单位，检索最大值
            if (maxH.iTimes != 0) m_pFun.SetAMapNotes(m_MapParameters.TMap_H, maxH);
            //
            if (maxHt.iTimes != 0) m_pFun.SetAMapNotes(m_MapParameters.TMap_LastTimesH, maxHt);
            //
            if (maxHs.iTimes != 0) m_pFun.SetAMapNotes(m_MapParameters.TMap_HSpeed, maxHs);
            //
            if (maxHst.iTimes != 0) m_pFun.SetAMapNotes(m_MapParameters.TMap_LastTimesHSpeed, maxHst);
        }

        /// <summary>
        /// Copies the period dates, period length, measure count, maximum value and part-line notes
        /// from the fixed building, and loads the line-map settings for building type 16 and the
        /// current map type.
        /// </summary>
        protected override void SetMapCfgs()
        {
            m_MapParameters.TimesDate = m_cCurrentBuilding.BuildingTimesDate;
            m_MapParameters.LineMapCfg = m_pFun.GetALineMapCfg(m_pSysconfig, 16, m_iMapType);
            m_MapParameters.iDaysOfPerTime = m_cCurrentBuilding.ThisData.DaysOfPerTime;
            m_MapParameters.cUnitDaysOfPerTime = m_cCurrentBuilding.ThisData.cUnitDaysOfPerTime;
            m_MapParameters.iMeasureTimes = m_cCurrentBuilding.ThisData.MeasureTimes;
            m_MapParameters.fMaxSettlement = m_cCurrentBuilding.ThisData.MaxSettlement;//
            m_MapParameters.cPartLineNotes = m_pFun.FromBytesToString(m_cCurrentBuilding.ThisData.PartLineNotes);
        }

        /// <summary>
        /// Builds a sentinel-headed list with one curve for each checked child tree node. Each
        /// curve has its own sentinel TSettlementPointData whose Next holds the width records.
        /// </summary>
        protected override bool LoadPointFile()
        {
            int cmarktype = 0;
            int n, i;
            TSettlementPointData xtd;
            TMassPointsData mp, mp2;
            SettlementPoints sp;
            PointsDataDetail pdg = new PointsDataDetail();
            TreeNode tn = m_cTCBNode;
            m_pTMassPointData = new TMassPointsData();
            mp = m_pTMassPointData; mp.PNext = null; mp.MNext = null;
            cmarktype = 0;
            i = 0;
            // Finds the configured line color in the 20-color palette, using index 0 if it is
            // absent. Later curves cycle on from there; for example, a start at 18 gives 18, 19,
            // 0, 1.
            for (; i < 20; i++)
            {
                if (m_pFun.m_fColors[i] == m_MapParameters.LineMapCfg.ThisCfg.m_cSettlementLineColor) break;
            }
            if (i == 20) i = 0;
            tn = m_cTCBNode;
            tn = tn.FirstNode;
            for (; tn != null; tn = tn.NextNode)
            {
                // Every child node's Tag must be a SettlementPoints, or the cast throws. This
                // walks tree nodes, while TestCurrentNode counts through the SNext chain.
                sp = (SettlementPoints)tn.Tag;
                if (sp.ThisData.Checked == 7)
                {
                    mp.MNext = new TMassPointsData();
                    mp = mp.MNext; mp.PNext = null; mp.MNext = null;
                    mp.PointName = m_pFun.FromBytesToString(sp.ThisData.PointsName1); mp.pSP = sp;
                    mp.drawname = true;
                    // Mark styles cycle through 0–20 (mod 21), independently of the colors (mod
                    // 20).
                    mp.MarkType = cmarktype;
                    cmarktype++;
                    cmarktype %= 21;
                    mp.Fromdays = mp.Todays = 0;
                    mp.cl = m_pFun.m_fColors[i];
                    i++;
                    i %= 20;
                    mp.PNext = new TSettlementPointData();
                    xtd = mp.PNext;
                    xtd.Next = null;

                    // The detail records are read against the building's period dates and
                    // converted with the point's base width fData. The temporary detail list is
                    // then released.
                    pdg = m_pFun.GetPointsDataDetail16(sp.PNext, m_cCurrentBuilding.BuildingTimesDate);
                    xtd.Next = m_pFun.FromDataDetailToTSettlementPointDataLF(pdg.Next, 0, sp.ThisData.fData);
                    pdg.Next = m_pFun.DeleteDataDetail(pdg.Next);

                }
            }
            ViewDataFile1.Text = "查看:" + m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuilding.ThisData.BuildingName) + "-" +
                m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuildingLayer.ThisData.BuildingName) + " 裂缝变化过程线组合图原始绘图数据";
            m_cDataFileName = m_pFun.GetFullName(
                m_pCommonMessage.CurrentProject,
                m_pCommonMessage.CurrentBuilding,
                m_cTCB, false);
            m_cDataFileName += "-裂缝变化组合图-绘图数据";
            // Removes curves whose sentinel has no records. After a removal mp does not advance,
            // so the new successor is checked too; for example, in empty A, empty B, then C, both
            // A and B are dropped.
            mp = m_pTMassPointData;
            while (mp != null)
            {
                n = 0;
                if (mp.MNext != null)
                {
                    mp2 = mp.MNext;
                    xtd = mp2.PNext;
                    if (xtd == null)
                    {
                        mp.MNext = mp2.MNext;
                        n = 1;
                    }
                    else if (xtd.Next == null)
                    {
                        mp.MNext = mp2.MNext;
                        n = 1;
                    }
                }
                if (n == 0) mp = mp.MNext;
            }
            // If no curve has data, the form closes and the load reports failure.
            if (m_pTMassPointData.MNext == null) { Close(); return false; }
            //------------------------------
            comboBox1.Items.Clear();

            // Counts the remaining curves for the legend and fills comboBox1 in list order.
            m_iDrawMarkExamples = 0;
            mp = m_pTMassPointData.MNext;
            for (; mp != null; mp = mp.MNext)
            {
                m_iDrawMarkExamples++;
                comboBox1.Items.Add(mp.PointName);
            }
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine) PreLoadsPointer();

            comboBox1.SelectedIndex = 0;
            // panel2 shows the color of the first curve, which matches comboBox1's index 0.
            panel2.BackColor = m_pTMassPointData.MNext.cl;
            return true;
        }

        /// <summary>
        /// Builds a one-curve list for m_cCurrentPoint with the configured color and drawname
        /// false. It returns false without closing when there is no point, and closes when the
        /// point has no records.
        /// </summary>
        protected override bool LoadPointData()
        {
            TSettlementPointData xtd;
            PointsDataDetail pdg = null;
            comboBox1.Items.Clear();
            m_pTMassPointData = new TMassPointsData();
            TMassPointsData mp = m_pTMassPointData;
            mp.PNext = null; mp.MNext = null;
            if (m_cCurrentPoint == null) return false;
            mp.MNext = new TMassPointsData();
            mp = mp.MNext; mp.PNext = null; mp.MNext = null;
            mp.PointName = m_pFun.FromBytesToString(m_cCurrentPoint.ThisData.PointsName1); mp.pSP = m_cCurrentPoint;
            mp.drawname = false; mp.MarkType = 0; mp.Fromdays = mp.Todays = 0;
            mp.cl = m_MapParameters.LineMapCfg.ThisCfg.m_cSettlementLineColor;
            mp.PNext = new TSettlementPointData();
            xtd = mp.PNext;
            xtd.Next = null;

            pdg = m_pFun.GetPointsDataDetail16(m_cCurrentPoint.PNext, m_cCurrentBuilding.BuildingTimesDate);
            xtd.Next = m_pFun.FromDataDetailToTSettlementPointDataLF(pdg.Next, 0, m_cCurrentPoint.ThisData.fData);
            pdg.Next = m_pFun.DeleteDataDetail(pdg.Next);


            if (xtd.Next == null) { Close(); return false; }
            comboBox1.Items.Add(m_pFun.FromBytesToString(m_cCurrentPoint.ThisData.PointsName1));
            m_iDrawMarkExamples = 0;
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine) PreLoadsPointer();
            comboBox1.SelectedIndex = 0;
            ViewDataFile1.Text = "查看:裂缝测点 " + m_pFun.FromBytesToString(m_cCurrentPoint.ThisData.PointsName1) + " 裂缝变化速度线原始绘图数据";
            m_cDataFileName = m_pFun.GetFullName(
                m_pCommonMessage.CurrentProject,
                m_pCommonMessage.CurrentBuilding,
                m_cTCB, false);
            m_cDataFileName = m_cDataFileName + "-" + m_pFun.FromBytesToString(m_cCurrentPoint.ThisData.PointsName1) + "-裂缝变化速度线-绘图数据";
            return true;
        }

        /// <summary>
        /// Builds a one-curve list holding the layer mean. This writes m_iMeanType = 1 into the
        /// shared config, and recreates ShowInsertPForm so that its rich text box receives the mean
        /// report.
        /// </summary>
        protected override bool GetOneBuildingsMean()
        {
            comboBox1.Items.Clear();
            m_pTMassPointData = new TMassPointsData();
            TMassPointsData mp = m_pTMassPointData;
            mp.PNext = null; mp.MNext = null;
            mp.MNext = new TMassPointsData();
            mp = mp.MNext;
            mp.PNext = null; mp.MNext = null;
            mp.PointName = m_pFun.FromBytesToString(m_cCurrentBuilding.ThisData.BuildingName);
            mp.drawname = false; mp.MarkType = 0; mp.Fromdays = mp.Todays = 0;
            mp.cl = m_MapParameters.LineMapCfg.ThisCfg.m_cSettlementLineColor;
            mp.PNext = new TSettlementPointData();
            TSettlementPointData xtd = mp.PNext;
            xtd.Next = null;

            if (ShowInsertPForm != null) ShowInsertPForm.Dispose();
            ShowInsertPForm = new TInformationForm();
            m_MapParameters.LineMapCfg.ThisCfg.m_iMeanType = 1;
            xtd.Next = m_pFun.GetOneSectionMeanData(m_cCurrentBuilding,
                m_MapParameters.LineMapCfg.ThisCfg.m_iMeanType, m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime,
                false, 0, 0,
                ShowInsertPForm.richTextBox1, true);
            TSettlementPointData pd = xtd.Next;
            for (; pd != null; pd = pd.Next)
            {
                // The mean data holds the crack change in Buffer. Here it is moved into H, unscaled
                // as in LF_LineMapForm. Buffer and Speed are then zeroed so that a later SwpBuffer
                // starts clean.
                pd.ThisData.H = pd.ThisData.Buffer;
                pd.ThisData.Buffer = 0;
                pd.ThisData.Speed = 0;
            }
            // button1 gets the second-to-last line of the mean report as its caption, and it is
            // shown only when mean data exists.
            button1.Text = ShowInsertPForm.richTextBox1.Lines[ShowInsertPForm.richTextBox1.Lines.Length - 2];
            if (xtd.Next != null)
            {
                button1.Visible = true;
                //索引值归 0 (复原)
                xtd.Next.ThisData.Days = 0;
            }
            if (xtd.Next == null) { Close(); return false; }
            comboBox1.Items.Add(m_pFun.FromBytesToString(m_cCurrentBuilding.ThisData.BuildingName));
            m_iDrawMarkExamples = 0;
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine) PreLoadsPointer();
            comboBox1.SelectedIndex = 0;

            ViewDataFile1.Text = "查看:" + m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuilding.ThisData.BuildingName) + "-" +
                m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuildingLayer.ThisData.BuildingName) + " 平均裂缝变化速度线原始绘图数据";
            m_cDataFileName = m_pFun.GetFullName(
                m_pCommonMessage.CurrentProject,
                m_pCommonMessage.CurrentBuilding,
                m_cTCB, false);
            m_cDataFileName += "-平均裂缝变化速度线-绘图数据";
            return true;
        }

        /// <summary>
        /// Passes the current scales to the sizing dialog through m_pCommonMessage, giving H and T
        /// the same scale parameter. On OK the returned scales are stored, and because
        /// fDrawingScaleD is now positive the redraw keeps them.
        /// </summary>
        protected override void SetMapScale_Click(object sender, EventArgs e)
        {
            TAdjustMapSizeForm f = new TAdjustMapSizeForm(m_cMapName, "裂缝变化", m_iMapType, null, m_pCommonMessage, m_fDpiX, m_fDpiY);
            m_pCommonMessage.fMapScale = m_MapParameters.fDrawingScaleD;
            m_pCommonMessage.fHScale = m_MapParameters.fDrawingScaleH;
            m_pCommonMessage.fTScale = m_MapParameters.fDrawingScaleT;

            //以下两行保证两比例尺相等!
            m_pCommonMessage.fScaleParameterH = m_pFun.fScaleParameter[2];
            m_pCommonMessage.fScaleParameterT = m_pFun.fScaleParameter[2];

            m_pCommonMessage.bLoadsLine = m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine && m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly;
            f.m_pLineMapCfg = m_MapParameters.LineMapCfg;
            if (f.ShowDialog() == DialogResult.OK)
            {
                m_MapParameters.fDrawingScaleD = m_pCommonMessage.fMapScale;
                m_MapParameters.fDrawingScaleH = m_pCommonMessage.fHScale;
                m_MapParameters.fDrawingScaleT = m_pCommonMessage.fTScale;
                pictureBox1.Invalidate();
            }
            f.Dispose();
        }

        /// <summary>
        /// The dialog title is the text after the first ':' of the menu caption; "查看:X" gives "X".
        /// Each of comboBox6, comboBox3 and comboBox4 must have a selection, because their
        /// TTimesDate values supply the period numbers.
        /// </summary>
        protected override void ViewDataFile1_Click(object sender, EventArgs e)
        {
            String str = ViewDataFile1.Text;
            String[] strs;
            TTimesDate td, td1, td2;
            ComboBoxItem cbi;
            LF_MasssPointDataDetailForm f;
            char[] chh = new char[1];
            chh[0] = ':';
            strs = str.Split(chh);
            cbi = (ComboBoxItem)comboBox6.Items[comboBox6.SelectedIndex];
            td = (TTimesDate)cbi.Value;
            cbi = (ComboBoxItem)comboBox3.Items[comboBox3.SelectedIndex];
            td1 = (TTimesDate)cbi.Value;
            cbi = (ComboBoxItem)comboBox4.Items[comboBox4.SelectedIndex];
            td2 = (TTimesDate)cbi.Value;
            f = new LF_MasssPointDataDetailForm(m_cSTPjsData, m_cTCB, m_pSysconfig, m_pTMassPointData,
                m_MLoadsData, m_iMapType, td.ThisTD.TimesN, td1.ThisTD.TimesN, td2.ThisTD.TimesN);
            f.Text = strs[1];
            f.m_cDataFileName = m_cDataFileName;
            f.ShowDialog();
            f.Dispose();
        }

        /// <summary>
        /// On OK the data is marked for reload, because the settings feed the loaders. The project
        /// data is marked unsaved, and the picture is invalidated so it repaints.
        /// </summary>
        protected override void MapCfg_Click(object sender, EventArgs e)
        {
            TLFLineMapCfgFrom f = new TLFLineMapCfgFrom(m_MapParameters.LineMapCfg, m_iMapType);
            f.Text = "绘图配置";
            if (f.ShowDialog() == DialogResult.OK)
            {
                m_bHaveLoadedDate = false;
                m_cSTPjsData.bSTDataSaved = false;
                pictureBox1.Invalidate();
            }
            f.Dispose();
        }
    }
}
