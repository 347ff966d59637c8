/*
 * Loads one of three data series into m_pPointData, sets up the period combo boxes, copies
 * building and config values into m_MapParameters, and writes the text report for the line map
 * form. The series is either a building mean (GetOneBuildingsMean), the difference between two
 * named points (LoadErrorPointFile) or a single point (LoadPointFile). Each loader frees the old
 * list and builds a new one behind an empty head node, so readers start at m_pPointData.Next.
 * SetUpDowns reads that first data node, so a loader must run before it. The context menu, scale
 * dialog and report handlers work on the state these methods leave in m_MapParameters.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Imaging;


namespace Settlement10x
{
	public partial class LF_LineMapForm : System.Windows.Forms.Form
	{
        /// <summary>
        /// Finds the period number of the first data point by walking the building's period list
        /// and matching dates within 0.5. If no period matches, i stays 1. m_pPointData.Next must
        /// be non-null here, since its date is read on every pass of the loop.
        /// </summary>
        private void SetUpDowns()
        {
            TTimesDate p;
            int i;
            i = 1;
            // The walk starts after the head node of BuildingTimesDate, the same head-node layout
            // used by the point-data lists.
            p = m_cCurrentBuilding.BuildingTimesDate.Next;
            for (; p != null; p = p.Next)
            {
                // A result of 0 from TwoDoublesCmp is taken as a match. The loop stops at the
                // first match, so any later duplicate date is ignored.
                if (m_pFun.TwoDoublesCmp(m_pPointData.Next.ThisData.ymdhm, p.ThisTD.ymdhm, 0.5) == 0)
                {
                    i = p.ThisTD.TimesN;
                    break;
                }
            }
            // All three boxes are emptied and kept disabled while they are refilled and given an
            // index. Each one is set enabled or disabled again below.
            comboBox6.Items.Clear();
            comboBox3.Items.Clear();
            comboBox4.Items.Clear();
            comboBox6.Enabled = false;
            comboBox3.Enabled = false;
            comboBox4.Enabled = false;

            // One call fills comboBox3 and comboBox4 together. The next call fills comboBox6 alone
            // with the same period list.
            m_pFun.AddTimesDatesToComboBox(m_cCurrentBuilding.BuildingTimesDate, comboBox3, comboBox4);
            m_pFun.AddTimesDatesToComboBox(m_cCurrentBuilding.BuildingTimesDate, comboBox6, null);

            // A stored start period beyond the number of listed periods falls back to 1. For
            // example, m_iFromTime 12 with 10 items becomes 1.
            if (m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime>comboBox6.Items.Count)
                m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime=1;

            // With m_bDegsinMap set, the start is the first data point's period. Otherwise it is
            // the later of that period and m_iFromTime. For example, i=3 and m_iFromTime=5 select
            // index 4, while i=6 selects index 5.
            if(m_MapParameters.LineMapCfg.ThisCfg.m_bDegsinMap == true)
                comboBox6.SelectedIndex=i-1;
            else if (i >m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime)
                comboBox6.SelectedIndex=i-1;
            else
                comboBox6.SelectedIndex=m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime-1;

            // The drawing range defaults to running from the start period through the last period
            // in the list.
            comboBox3.SelectedIndex = comboBox6.SelectedIndex;
            comboBox4.SelectedIndex = comboBox6.Items.Count - 1;
            comboBox4.Enabled = true;
            // The start box can be changed by the user only when m_bDegsinMap is false, matching
            // the forced choice above.
            comboBox6.Enabled = (m_MapParameters.LineMapCfg.ThisCfg.m_bDegsinMap == false);
            comboBox3.Enabled = true;
            // Combo indexes are 0-based and stored period numbers are 1-based, hence the +1 on
            // each.
            m_MapParameters.iStartHTimes = comboBox6.SelectedIndex + 1;
            m_MapParameters.iFromTimes = comboBox3.SelectedIndex + 1;
            m_MapParameters.iToTimes = comboBox4.SelectedIndex + 1;
        }
        /// <summary>
        /// Builds the building-wide mean series and its labels. It returns true only if at least
        /// one data node was produced.
        /// </summary>
        private bool GetOneBuildingsMean()
        {
            m_pPointData = m_pFun.DeletePointData(m_pPointData);
            // -10 is the value used for m_fLF on this path. LoadPointFile sets m_fLF from the
            // chosen point instead.
            m_fLF = -10;
            // The previous information form is disposed before a new one takes over as the log
            // target for the mean calculation.
            if (ShowInsertPForm != null)
                ShowInsertPForm.Dispose();
            ShowInsertPForm = new TInformationForm();
            m_pPointData = new TSettlementPointData();
            // Mean type 1 is written back into the shared config, so it stays set after this call.
            m_MapParameters.LineMapCfg.ThisCfg.m_iMeanType = 1;
            m_pPointData.Next = m_pFun.GetOneSectionMeanData(m_cCurrentBuilding, m_MapParameters.LineMapCfg.ThisCfg.m_iMeanType,
                m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime, false, 0, 0, ShowInsertPForm.richTextBox1,
                true);
            // The mean comes back in Buffer. It is moved into H, and Buffer and Speed are zeroed,
            // so later code sees the mean as the plotted value.
            TSettlementPointData p = m_pPointData.Next;
            for (; p != null; p = p.Next)
            {
                p.ThisData.H = p.ThisData.Buffer;
                p.ThisData.Buffer = 0;
                p.ThisData.Speed = 0;
            }
            // The button caption is the second-to-last entry of the log's Lines. When the log ends
            // with a newline, the last entry is empty, so this is the final written line.
            button1.Text = ShowInsertPForm.richTextBox1.Lines[ShowInsertPForm.richTextBox1.Lines.Length - 2];
            if (m_pPointData.Next != null)
            {
                button1.Visible = true;
                // The first node's Days is zeroed only when the list is non-empty, which the null
                // check above guarantees.
                m_pPointData.Next.ThisData.Days = 0;
            }
            ViewDataFile1.Text = "查看平均裂缝变化: " + m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuilding.ThisData.BuildingName)
                + "-" + m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuildingLayer.ThisData.BuildingName) + " 的原始绘图数据";
            // The base name from GetFullName gets a suffix. m_cDataFileName and m_cSheetName name
            // the exported plotting data.
            m_cDataFileName = m_pFun.GetFullName(m_pCommonMessage.CurrentProject, m_pCommonMessage.CurrentBuilding, m_cTCB, false);
            m_cDataFileName += "-平均裂缝变化-绘图数据";
            m_cSheetName = m_pFun.FromBytesToString(m_cTCB.ThisData.BuildingName);
            RegressInformation.Text = "平均裂缝变化过程分析详细资料...";
            if (m_pPointData.Next == null) return (false); else return (true);
        }
        /// <summary>
        /// Builds the difference series between points m_cErrorPointName1 and m_cErrorPointName2
        /// and stores their plan distance. If the summed difference is not positive, it swaps the
        /// point names and flips the sign so the series reads positive.
        /// </summary>
        private bool LoadErrorPointFile()
        {
            TSettlementPointData p;
            m_pPointData = m_pFun.DeletePointData(m_pPointData);
            double x0, y0, x1, y1, fDistance;
            PointsDataDetail pLocalDataDetail;
            PointsDataDetail pLocalDataDetail1;
            string cLocalStr;
            SettlementPoints p1 = m_pFun.GetASettlementPoints(m_cCurrentBuilding, m_cErrorPointName1);
            x0 = p1.ThisData.x;
            y0 = p1.ThisData.y;
            pLocalDataDetail = m_pFun.GetPointsDataDetail(p1.PNext, m_cCurrentBuilding.BuildingTimesDate);
            SettlementPoints p2 = m_pFun.GetASettlementPoints(m_cCurrentBuilding, m_cErrorPointName2);
            x1 = p2.ThisData.x;
            y1 = p2.ThisData.y;
            pLocalDataDetail1 = m_pFun.GetPointsDataDetail(p2.PNext, m_cCurrentBuilding.BuildingTimesDate);

            // The straight-line distance in x/y is stored in m_MapParameters.fDistance. For
            // example, points at (0,0) and (3,4) give 5.
            fDistance = Math.Sqrt((x1 - x0) * (x1 - x0) + (y1 - y0) * (y1 - y0));
            m_MapParameters.fDistance = fDistance;

            m_pPointData = new TSettlementPointData();
            m_pPointData.Next = null;
            // The two detail lists are converted into one point list with mode argument 2. The
            // detail lists are freed right after, because only the converted list is kept.
            m_pPointData.Next = m_pFun.FromDataDetailToTSettlementPointDataError(pLocalDataDetail.Next, pLocalDataDetail1.Next,2);
            pLocalDataDetail.Next = m_pFun.DeleteDataDetail(pLocalDataDetail.Next);
            pLocalDataDetail1.Next = m_pFun.DeleteDataDetail(pLocalDataDetail1.Next);
            p = m_pPointData.Next;
            // fDistance is reused here as a running sum of H. Its stored value in m_MapParameters
            // is already set and is not affected.
            fDistance = 0;
            for (; p != null; p = p.Next)
            {
                fDistance += p.ThisData.H;
            }
            // Any sum below 1e-7, including every negative sum, triggers the swap. For example, H
            // values -1 and -2 sum to -3, so the names swap and H becomes 1 and 2. A sum of
            // exactly 0 also swaps.
            if (fDistance < 0.0000001)
            {
                // The title is built from the old names in reverse order, so it already shows the
                // names as they stand after the swap below.
                cLocalStr = "沉降差:" + m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "/" + m_pFun.FromBytesToString(m_cCurrentBuilding.ThisData.BuildingName) +
                    ":[" + m_cErrorPointName2 + "]-[" + m_cErrorPointName1 + "]";
                this.Text = cLocalStr;
                cLocalStr = m_cErrorPointName1;
                m_cErrorPointName1 = m_cErrorPointName2;
                m_cErrorPointName2 = cLocalStr;

                p = m_pPointData.Next;
                for (; p != null; p = p.Next)
                {
                    p.ThisData.H = -p.ThisData.H;
                }
            }
            if (m_pPointData.Next == null) return (false); else
            {
                return (true);
            }

        }
        /// <summary>
        /// Loads a single named point into a new list. m_fLF takes that point's fData, which is
        /// also passed to the conversion. It returns true only if the list is non-empty.
        /// </summary>
        private bool LoadPointFile()
        {
            m_pPointData = m_pFun.DeletePointData(m_pPointData);
            m_pPointData = new TSettlementPointData();
            TSettlementPointData p = m_pPointData;
            p.Next = null;//取得剖面点数据
            SettlementPoints p1 = m_pFun.GetASettlementPoints(m_cCurrentBuilding, m_cPointName);
            m_fLF = p1.ThisData.fData;
            PointsDataDetail pLocalDataDetail;
            // This path uses GetPointsDataDetail16, while LoadErrorPointFile uses
            // GetPointsDataDetail. The detail list is freed once it has been converted.
            pLocalDataDetail = m_pFun.GetPointsDataDetail16(p1.PNext, m_cCurrentBuilding.BuildingTimesDate);
            p.Next = m_pFun.FromDataDetailToTSettlementPointDataLF(pLocalDataDetail.Next, 0,p1.ThisData.fData);
            pLocalDataDetail.Next = m_pFun.DeleteDataDetail(pLocalDataDetail.Next);
            ViewDataFile1.Text = "查看裂缝点: " + m_cPointName + " 的原始绘图数据";
            m_cDataFileName = m_pFun.GetFullName(m_pCommonMessage.CurrentProject, m_pCommonMessage.CurrentBuilding, m_cTCB, false);
            m_cDataFileName = m_cDataFileName + "-" + m_cPointName + "-绘图数据";
            m_cSheetName = m_cPointName;
            RegressInformation.Text = "裂缝变化过程分析详细资料...";
            if (m_pPointData.Next == null) return (false); else return (true);

        }
        /// <summary>
        /// Copies the canvas, period list, config and building limits into m_MapParameters before
        /// drawing.
        /// </summary>
        private void SetMapCfgs(System.Drawing.Graphics Canvas)
        {
            m_MapParameters.Canvas = Canvas;
            m_MapParameters.TimesDate = m_cCurrentBuilding.BuildingTimesDate;
            m_MapParameters.bHaveRegressed = false;
            m_MapParameters.LineMapCfg = m_pLineMapCfg;
            // A start period greater than the head node's TimesN minus 2 is reset to 1. For
            // example, with TimesN 10, a start of 9 becomes 1 and a start of 8 is kept.
            if (m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime > m_MapParameters.TimesDate.ThisTD.TimesN-2)
                m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime = 1;
            m_MapParameters.iDaysOfPerTime = m_cCurrentBuilding.ThisData.DaysOfPerTime;
            m_MapParameters.cUnitDaysOfPerTime = m_cCurrentBuilding.ThisData.cUnitDaysOfPerTime;
            m_MapParameters.iMeasureTimes = m_cCurrentBuilding.ThisData.MeasureTimes;

            // Map type 1, the two-point difference map, takes its axis maximum from
            // MaxErrorSettlement. Other types use MaxSettlement.
            if (m_iMapType == 1)
                m_MapParameters.fMaxSettlement = m_cCurrentBuilding.ThisData.MaxErrorSettlement;
            else
                m_MapParameters.fMaxSettlement = m_cCurrentBuilding.ThisData.MaxSettlement;
            
            m_MapParameters.cPartLineNotes = m_pFun.FromBytesToString(m_cCurrentBuilding.ThisData.PartLineNotes);
            // fDistance is cleared here, while LoadErrorPointFile sets it. A call to this method
            // after that loader would therefore zero the stored distance.
            m_MapParameters.fDistance = 0;
            // Slot 19 of m_bRegressFunction is switched off. Index 19 is the combined-function
            // case in OutputSettlementInformation.
            m_MapParameters.LineMapCfg.ThisCfg.m_bRegressFunction[19] = false;
            // The current regression curve colours are pushed into the shared system config from
            // this map's config.
            m_pSysconfig.ThisData.iCurrentSpeedRegressColor = m_MapParameters.LineMapCfg.ThisCfg.m_cRegressSettlementSpeedCurveColor;
            m_pSysconfig.ThisData.iCurrentRegressColor = m_MapParameters.LineMapCfg.ThisCfg.m_cRegressSettlementCurveColor;
            m_iOldNoteSize = m_MapParameters.LineMapCfg.ThisCfg.m_iOtherFontSize;
        }

        /// <summary>
        /// Sets the context menu items each time the menu opens.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            //有当前回归曲线且comboBox1有选中内容时，启用删除曲线和只绘当前曲线的菜单
            if (m_iCurrentRegressCurve >= 0 && comboBox1.SelectedIndex >= 0)
            {
                OnlyDrawingCurrentRegress.Enabled = true;
                DeleteCurrentRegress.Enabled = true;
                DeleteCurrentRegress.Text = "删除当前回归分析线: " + comboBox1.Text;
                OnlyDrawingCurrentRegress.Text = "只绘当前回归分析线: " + comboBox1.Text;
            }
            else
            {
                OnlyDrawingCurrentRegress.Enabled = false;
                DeleteCurrentRegress.Enabled = false;
            }

            // Print, picture save and DXF are unavailable while m_bLoadFile is true.
            PrintPicture.Enabled = !m_bLoadFile;
            PictureSaveToFile.Enabled = !m_bLoadFile;
            DXFR141.Enabled = !m_bLoadFile;
            // Map settings need a loaded line map config, so the item is disabled when
            // m_pLineMapCfg is null.
            if (m_pLineMapCfg == null)
                MapCfg.Enabled = false;
            else
                MapCfg.Enabled = true;
        }
        private void LF_Refresh_Click(object sender, EventArgs e)
        {
            // Sets the reload flag, clears the m_iDx/m_iDy offsets and requests a repaint. While
            // m_bLoadFile stays true, the print, save and DXF menu items stay disabled.
            m_bLoadFile = true; m_iDx = 0; m_iDy = 0;
            pictureBox1.Invalidate();
        }

        /// <summary>
        /// The scale dialog exchanges values through the shared m_pCommonMessage. The current
        /// scales are written there before the dialog opens and are read back only when it closes
        /// with OK.
        /// </summary>
        private void SetMapScale_Click(object sender, EventArgs e)
        {
            TAdjustMapSizeForm p;
            p = new TAdjustMapSizeForm(m_cMapName, "裂缝", m_iMapType, null, m_pCommonMessage, m_fDpiX, m_fDpiY);
            m_pCommonMessage.fMapScale = m_MapParameters.fDrawingScaleD;
            m_pCommonMessage.fHScale = m_MapParameters.fDrawingScaleH;
            m_pCommonMessage.fTScale = m_MapParameters.fDrawingScaleT;
            // Both the H and T scale parameters take element 2 of fScaleParameter.
            m_pCommonMessage.fScaleParameterH = m_pFun.fScaleParameter[2];
            m_pCommonMessage.fScaleParameterT = m_pFun.fScaleParameter[2];
            // bLoadsLine is true only when both the loads-line flag and the type-only flag are
            // set.
            m_pCommonMessage.bLoadsLine = m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine 
                && m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly;
            p.m_pLineMapCfg = m_pLineMapCfg;
            if (p.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                m_MapParameters.fDrawingScaleD = m_pCommonMessage.fMapScale;
                m_MapParameters.fDrawingScaleH = m_pCommonMessage.fHScale;
                m_MapParameters.fDrawingScaleT = m_pCommonMessage.fTScale;
                pictureBox1.Invalidate();
            }
            p.Dispose();
        }

        private void RegressInformation_Click(object sender, EventArgs e)
        {
            TInformationForm p;
            p = new TInformationForm();
            p.Text = "详细资料:" + m_cMapName;
            OutputSettlementInformation(p.richTextBox1);
            p.ShowDialog();
        }
        /// <summary>
        /// Writes the map statistics into rtb, one line each. Every statistic with iTimes 0 prints
        /// "----". Otherwise it prints its value divided by 1000, scaled by the unit factor and
        /// formatted, followed by iTimes in parentheses.
        /// </summary>
        private void OutputSettlementInformation(System.Windows.Forms.RichTextBox rtb)
        {
            int i, j;
            string cLocalStr, cLocalStr1;
            TMapParameters p = m_MapParameters;
            rtb.Clear();
            // GetSettlementMapName runs first so that the header line uses the current m_cMapName.
            GetSettlementMapName();
            rtb.AppendText(m_cMapName + "\n");
            cLocalStr1 = m_pFun.GetDateString1(p.LineMapCfg.ThisCfg.m_iMapNoteDateType, p.iStartHDay, 0);
            cLocalStr = "裂缝变化计算从" + cLocalStr1 + "(第" + p.iStartHTimes.ToString() + "期)开始.绘图从第" + p.iFromTimes.ToString() + "期到第" + p.iToTimes.ToString() + "期.";
            rtb.AppendText(cLocalStr + "\n");
            // The time scale is DpiX / 25.4 / fDrawingScaleD / the date-type factor. For example,
            // 96 dpi, scale 0.5 and factor 1 give 96/25.4/0.5 ≈ 7.56, shown as "1:7.56".
            cLocalStr = "时间比例 1:" + (m_fDpiX / 25.4 / p.fDrawingScaleD / m_pFun.GetMapNoteDateInteverCof(p.LineMapCfg.ThisCfg.m_iMapNoteDateType)).ToString("f2");
            rtb.AppendText(cLocalStr + "\n");
            // The vertical scale uses the Y resolution and fDrawingScaleH the same way, shown with
            // one decimal place.
            cLocalStr = "裂缝比例 1:" + (m_fDpiY / 25.4 / p.fDrawingScaleH).ToString("f1");
            rtb.AppendText(cLocalStr + "\n");
            if (p.TMap_H.iTimes == 0)
                cLocalStr = "累计" + p.cHUnit + "变化----";
            else
            {
                cLocalStr1 = m_pFun.MyFloatToStr00(p.TMap_H.fValue / 1000, m_pFun.fUnitParameter[p.LineMapCfg.ThisCfg.m_iMapNoteHUnit], p.LineMapCfg.ThisCfg.m_iMapNoteHDot);
                cLocalStr = "累计" + p.cHUnit + "变化:" + cLocalStr1 + "(" + p.TMap_H.iTimes.ToString() + ")";
            }
            rtb.AppendText(cLocalStr + "\n");
            if (p.TMap_HSpeed.iTimes == 0)
                cLocalStr = "累计" + p.cHUnit + "变化速度:----";
            else
            {
                // Speed values are also multiplied by fSpeedEcof, take m_iSpeedDot for their
                // decimals and get cSpeedUnit appended.
                cLocalStr1 = m_pFun.MyFloatToStr00(p.TMap_HSpeed.fValue * p.fSpeedEcof / 1000, m_pFun.fUnitParameter[p.LineMapCfg.ThisCfg.m_iMapNoteHUnit], p.LineMapCfg.ThisCfg.m_iSpeedDot);
                cLocalStr = "累计" + p.cHUnit + "变化速度:" + cLocalStr1 + p.cSpeedUnit + "(" + p.TMap_HSpeed.iTimes.ToString() + ")";
            }
            rtb.AppendText(cLocalStr + "\n");
            if (p.TMap_MaxH.iTimes == 0)
                cLocalStr = "最大" + p.cHUnit + "宽度:----";
            else
            {
                cLocalStr1 = m_pFun.MyFloatToStr00(p.TMap_MaxH.fValue / 1000, m_pFun.fUnitParameter[p.LineMapCfg.ThisCfg.m_iMapNoteHUnit], p.LineMapCfg.ThisCfg.m_iMapNoteHDot);
                cLocalStr = "最大" + p.cHUnit + "宽度:" + cLocalStr1 + "(" + p.TMap_MaxH.iTimes.ToString() + ")";
            }
            rtb.AppendText(cLocalStr + "\n");
            if (p.TMap_MaxHSpeed.iTimes == 0)
                cLocalStr = "最大" + p.cHUnit + "变化速度:----";
            else
            {
                cLocalStr1 = m_pFun.MyFloatToStr00(p.TMap_MaxHSpeed.fValue * p.fSpeedEcof / 1000, m_pFun.fUnitParameter[p.LineMapCfg.ThisCfg.m_iMapNoteHUnit], p.LineMapCfg.ThisCfg.m_iSpeedDot);
                cLocalStr = "最大" + p.cHUnit + "变化速度:" + cLocalStr1 + p.cSpeedUnit + "(" + p.TMap_MaxHSpeed.iTimes.ToString() + ")";
            }
            rtb.AppendText(cLocalStr + "\n");
            if (p.TMap_MaxTimeH.iTimes == 0)
                cLocalStr = "最大本期" + p.cHUnit + "变化:----";
            else
            {
                cLocalStr1 = m_pFun.MyFloatToStr00(p.TMap_MaxTimeH.fValue / 1000, m_pFun.fUnitParameter[p.LineMapCfg.ThisCfg.m_iMapNoteHUnit], p.LineMapCfg.ThisCfg.m_iMapNoteHDot);
                cLocalStr = "最大本期" + p.cHUnit + "变化:" + cLocalStr1 + "(" + p.TMap_MaxTimeH.iTimes.ToString() + ")";
            }
            rtb.AppendText(cLocalStr + "\n");
            if (p.TMap_MaxTimeHSpeed.iTimes == 0)
                cLocalStr = "最大本期" + p.cHUnit + "变化速度:----";
            else
            {
                cLocalStr1 = m_pFun.MyFloatToStr00(p.TMap_MaxTimeHSpeed.fValue * p.fSpeedEcof / 1000, m_pFun.fUnitParameter[p.LineMapCfg.ThisCfg.m_iMapNoteHUnit], p.LineMapCfg.ThisCfg.m_iSpeedDot);
                cLocalStr = "最大本期" + p.cHUnit + "变化速度:" + cLocalStr1 + p.cSpeedUnit + "(" + p.TMap_MaxTimeHSpeed.iTimes.ToString() + ")";
            }
            rtb.AppendText(cLocalStr + "\n");
            if (p.TMap_LastTimesH.iTimes == 0)
                cLocalStr = "最后一期" + p.cHUnit + "宽度:----";
            else
            {
                cLocalStr1 = m_pFun.MyFloatToStr00(p.TMap_LastTimesH.fValue / 1000, m_pFun.fUnitParameter[p.LineMapCfg.ThisCfg.m_iMapNoteHUnit], p.LineMapCfg.ThisCfg.m_iMapNoteHDot);
                cLocalStr = "最后一期" + p.cHUnit + "宽度:" + cLocalStr1 + "(" + p.TMap_LastTimesH.iTimes.ToString() + ")";
            }
            rtb.AppendText(cLocalStr + "\n");
            if (p.TMap_LastTimesHSpeed.iTimes == 0)
                cLocalStr = "最后一期" + p.cHUnit + "变化速度:----";
            else
            {
                cLocalStr1 = m_pFun.MyFloatToStr00(p.TMap_LastTimesHSpeed.fValue * p.fSpeedEcof / 1000, m_pFun.fUnitParameter[p.LineMapCfg.ThisCfg.m_iMapNoteHUnit], p.LineMapCfg.ThisCfg.m_iSpeedDot);
                cLocalStr = "最后一期" + p.cHUnit + "变化速度:" + cLocalStr1 + p.cSpeedUnit + "(" + p.TMap_LastTimesHSpeed.iTimes.ToString() + ")";
            }
            rtb.AppendText(cLocalStr + "\n");
            // Slope lines appear only for map type 1. They use fTitlEcof with a unit factor of 1
            // instead of the unit table.
            if (m_iMapType == 1)
            {
                if (p.TMap_HTitl.iTimes == 0)
                    cLocalStr = "累计斜率:----";
                else
                {
                    cLocalStr1 = m_pFun.MyFloatToStr00(p.TMap_HTitl.fValue * p.fTitlEcof, 1, p.LineMapCfg.ThisCfg.m_iClinDot);
                    cLocalStr = "累计斜率:" + cLocalStr1 + p.cTitlUnit + "(" + p.TMap_HTitl.iTimes.ToString() + ")";
                }
                rtb.AppendText(cLocalStr + "\n");
                if (p.TMap_MaxHTitl.iTimes == 0)
                    cLocalStr = "最大斜率:----";
                else
                {
                    cLocalStr1 = m_pFun.MyFloatToStr00(p.TMap_MaxHTitl.fValue * p.fTitlEcof, 1, p.LineMapCfg.ThisCfg.m_iClinDot);
                    cLocalStr = "最大斜率:" + cLocalStr1 + p.cTitlUnit + "(" + p.TMap_MaxHTitl.iTimes.ToString() + ")";
                }
                rtb.AppendText(cLocalStr + "\n");
                if (p.TMap_LastTimesHTitl.iTimes == 0)
                    cLocalStr = "最后一期斜率:----";
                else
                {
                    cLocalStr1 = m_pFun.MyFloatToStr00(p.TMap_LastTimesHTitl.fValue * p.fTitlEcof, 1, p.LineMapCfg.ThisCfg.m_iClinDot);
                    cLocalStr = "最后一期斜率:" + cLocalStr1 + p.cTitlUnit + "(" + p.TMap_LastTimesHTitl.iTimes.ToString() + ")";
                }
                rtb.AppendText(cLocalStr + "\n");
                if (p.TMap_MaxTimeHTitl.iTimes == 0)
                    cLocalStr = "最大期斜率:----";
                else
                {
                    cLocalStr1 = m_pFun.MyFloatToStr00(p.TMap_MaxTimeHTitl.fValue * p.fTitlEcof, 1, p.LineMapCfg.ThisCfg.m_iClinDot);
                    cLocalStr = "最大期斜率:" + cLocalStr1 + p.cTitlUnit + "(" + p.TMap_MaxTimeHTitl.iTimes.ToString() + ")";
                }
                rtb.AppendText(cLocalStr + "\n");

            }

            // The regression summary is written only when bCanNoteRegress is set. The forecasts
            // and coefficients follow only when bPrefictSpeedDateOk is also set.
            if (p.bCanNoteRegress)
            {
                cLocalStr = "回归分析:" + p.cRegressFunctionName + "(" + p.iRegressStartTimes.ToString() + "-" + p.iRegressEndTimes.ToString() + "期)";
                rtb.AppendText(cLocalStr + "\n");
                cLocalStr1 = m_pFun.MyFloatToStr00(p.fRegressM0 / 1000, m_pFun.fUnitParameter[p.LineMapCfg.ThisCfg.m_iMapNoteHUnit], p.LineMapCfg.ThisCfg.m_iMapNoteHDot);
                cLocalStr = "回归标准差:m0=±" + cLocalStr1 + p.cOnlyHUnit;
                rtb.AppendText(cLocalStr + "\n");
                cLocalStr = "相关系数:r=" + p.fRegressR.ToString("f3");
                rtb.AppendText(cLocalStr + "\n");
                cLocalStr = "显著性检验:F=" + p.fRegressF.ToString("f3");
                rtb.AppendText(cLocalStr + "\n");
                if (p.bPrefictSpeedDateOk)
                {
                    cLocalStr = m_pFun.GetPrefictSpeedDateString(p);
                    rtb.AppendText(cLocalStr + "\n");
                    cLocalStr = m_pFun.GetPrefictHString(p);
                    rtb.AppendText(cLocalStr + "\n");
                    // AppendText("") adds nothing to the box.
                    rtb.AppendText("");
                    cLocalStr = "回归方程系数(沉降量单位为mm):";
                    rtb.AppendText(cLocalStr + "\n");
                    rtb.AppendText("");
                    // Curve 19 is the combined function. It reports every slot 0–18 of
                    // m_iRegressDrawingList that holds a non-negative function index. Otherwise
                    // only the current curve's coefficients are written.
                    if (m_iCurrentRegressCurve == 19)
                    {
                        cLocalStr = "综合函数:";
                        rtb.AppendText(cLocalStr + "\n");
                        for (i = 0; i < 19; i++)
                        {
                            if (m_iRegressDrawingList[i] < 0) continue;
                            j = m_iRegressDrawingList[i];
                            OutputRegressEcof(rtb, j);
                            // For function j, columns 6, 12 and 13 of m_fFunctionsParamaters hold
                            // the standard deviation, the correlation coefficient and the F value
                            // printed here.
                            cLocalStr1 = m_fFunctionsParamaters[j, 6].ToString("f5");
                            cLocalStr = "回归标准差:m0=±" + cLocalStr1 + p.cOnlyHUnit;
                            rtb.AppendText(cLocalStr + "\n");
                            cLocalStr = "相关系数:r=" + m_fFunctionsParamaters[j, 12].ToString("f3");
                            rtb.AppendText(cLocalStr + "\n");
                            cLocalStr = "显著性检验:F=" + m_fFunctionsParamaters[j, 13].ToString("f5");
                            rtb.AppendText(cLocalStr + "\n");
                            rtb.AppendText("\n");
                        };
                    }
                    else
                        OutputRegressEcof(rtb, m_iCurrentRegressCurve);
                }
            }
        }

    }
}
