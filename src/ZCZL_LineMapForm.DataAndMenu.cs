/*
 * Builds the support axial-force (支撑轴力) series, the regression range and a loads overlay for this
 * Windows Forms line map, and handles the map's context menu. LoadPointFile (one point),
 * LoadErrorPointFile (difference between two points) and GetOneBuildingsMean (building mean) each
 * rebuild the linked list headed by m_pPointData, whose data starts at Next. SetMapCfgs copies
 * building and config values into the shared m_MapParameters, and SetUpDowns fills the time combo
 * boxes and writes the chosen 1-based times back into it. GetRegressRange reads those times, turns
 * them into list nodes through GetRegressPoint and seeds the regression start values.
 * DrawingLoadsLineInSettlementMap borrows scale fields of m_MapParameters to overlay the loads
 * curve and restores them afterwards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Printing;

namespace Settlement10x
{
	public partial class ZCZL_LineMapForm : System.Windows.Forms.Form
	{
        /// <summary>
        /// Works out the times range to regress over and the matching first and last data nodes,
        /// then seeds the starting values of the regression. Returns false when the range is empty,
        /// has no usable nodes, or equals the range already stored, so false can also mean "nothing
        /// changed". It reads iStartHTimes (set by SetUpDowns) and needs at least one data node
        /// after m_pPointData.
        /// </summary>
        private bool GetRegressRange()
        {

            double aX;
            double ZDis;
            int i, j;
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bRegressAllData)
                i = m_MapParameters.iStartHTimes;
            else
                i = m_MapParameters.LineMapCfg.ThisCfg.m_iRegressFrom;

            // The start falls back to iStartHTimes when it is before that time or later than the
            // head's TimesN - 2, which leaves room for at least one later time.
            if (i < m_MapParameters.iStartHTimes || i > m_cCurrentBuilding.BuildingTimesDate.ThisTD.TimesN - 2)
                i = m_MapParameters.iStartHTimes;

            int k;
            // Default end is the head's TimesN - 1; it is replaced below by the time whose date
            // matches the last data node.
            int tn = m_cCurrentBuilding.BuildingTimesDate.ThisTD.TimesN - 1;
            // Walks to the tail node; this dereferences m_pPointData.Next, so the list must not be
            // empty.
            TSettlementPointData pl = m_pPointData.Next;
            for (; pl.Next != null; pl = pl.Next)
            { }
            // Dates count as equal when TwoDoublesCmp with tolerance 0.5 returns 0.
            for (TTimesDate ptn = m_cCurrentBuilding.BuildingTimesDate.Next; ptn != null; ptn = ptn.Next)
            {
                if (m_pFun.TwoDoublesCmp(pl.ThisData.ymdhm, ptn.ThisTD.ymdhm, 0.5) == 0)
                {
                    tn = ptn.ThisTD.TimesN;
                    break;
                }
            }
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bRegressAllData)
                k = tn;
            else
                k = m_MapParameters.LineMapCfg.ThisCfg.m_iRegressTo;
            // The end is clamped to [start + 1, tn]; e.g. start 3, configured end 2, tn 9 gives k
            // = 9.
            if (k < i + 1 || k > tn)
                k = tn;

            if (i > k - 1)
                return false;
            // An unchanged range returns false before the combo box and the regression arrays are
            // touched.
            if (i == m_iRegressStart && k == m_iRegressEnd)
                return false;
            m_iRegressStart = i;
            m_iRegressEnd = k;
            comboBox1.Items.Clear();
            i = 0;
            // Resets all 20 regression slots: no curve drawn (-1) and first function parameter 0.
            while (i < 20)
            {
                m_iRegressDrawingList[i] = -1;
                m_fFunctionsParamaters[i, 0] = 0;
                i++;
            }
            // RegressFa is called with 1 and 10 degrees of freedom and significance 0.01.
            RegressFa(1, 10, 0.01);

            //求出回归点,求出回归点的最大,最小H
            m_iRegressPointsNo = 0;
            m_pRegressStartPoint = null;
            m_pRegressEndPoint = null;

            // GetRegressPoint can move m_iRegressStart/m_iRegressEnd to the time of the node it
            // actually returns, so the stored range may differ from i and k after these calls.
            m_pRegressStartPoint = GetRegressPoint(0);
            m_pRegressEndPoint = GetRegressPoint(1);

            // A range that resolves to a single node is rejected along with missing nodes.
            if (m_pRegressStartPoint == null || m_pRegressEndPoint == null || m_pRegressEndPoint == m_pRegressStartPoint)
                return false;

            // ±99999 act as sentinels so the first visited H replaces both extremes.
            m_fMaxRegressH = -99999;
            m_fMinRegressH = 99999;
            m_iRegressPointsNo = 0;
            pl = m_pRegressStartPoint;
            // Visits start through end inclusive by stopping at the node after the end.
            while (pl != m_pRegressEndPoint.Next)
            {
                m_iRegressPointsNo++;
                if (pl.ThisData.H > m_fMaxRegressH)
                    m_fMaxRegressH = pl.ThisData.H;
                if (pl.ThisData.H < m_fMinRegressH)
                    m_fMinRegressH = pl.ThisData.H;
                pl = pl.Next;
            }
            if (m_iRegressPointsNo < 1)
                return false;


            // Initial x value is one fifth of the scaled day span; e.g. Days 0 to 50 with
            // m_fRegDays 1 gives 10. A span under 0.00001 falls back to 1.0.
            ZDis = (m_pRegressEndPoint.ThisData.Days * m_fRegDays - m_pRegressStartPoint.ThisData.Days * m_fRegDays) / 5.0;
            if (ZDis < 0.00001)
                ZDis = 1.0;

            // Initial y value is twice the larger of |max H| and |min H|, or ZDis when max H is
            // about 0; e.g. max 3, min -8 gives 6 first, then 16 because 8 > 6.
            aX = Math.Abs(m_fMaxRegressH) * 2;
            if (Math.Abs(aX) < 0.00001)
                aX = ZDis;

            if (Math.Abs(m_fMinRegressH) > aX)
                aX = Math.Abs(m_fMinRegressH) * 2;

            // Every slot gets the same start values before slot 19 is zeroed.
            i = 0;
            while (i < 20)
            {
                RegressX0[i] = ZDis;
                RegressY0[i] = aX;
                i++;
            }
            // Slot 19 is kept at zero; SetMapCfgs also switches m_bRegressFunction[19] off.
            RegressX0[19] = 0;
            RegressY0[19] = 0;
            return true;
        }
        //得到要回归的起点：支撑轴力:一定是按天数进行回归
        //得到起点和终点
        //StartOrEnd==0==起点
        private TSettlementPointData GetRegressPoint(int StartOrEnd)
        {
            // StartOrEnd 0 looks up m_iRegressStart; any other value looks up m_iRegressEnd.
            int iTimes = m_iRegressStart;
            if (StartOrEnd != 0)
                iTimes = m_iRegressEnd;
            TTimesDate pT;
            for (pT = m_cCurrentBuilding.BuildingTimesDate.Next; pT != null; pT = pT.Next)
            {
                if (iTimes == pT.ThisTD.TimesN)
                {
                    break;
                }
            }
            // An index with no entry in the times list yields null, which GetRegressRange treats
            // as failure.
            if (pT == null)
                return null;
            double ymdhm = pT.ThisTD.ymdhm;

            //从绘图数据点链表中找出起点
            TSettlementPointData pdl = m_pPointData.Next, pdll = m_pPointData.Next;
            // Scans the data list in order, keeping pdll one node behind pdl; on the first node
            // both point to it.
            while (pdl != null)
            {
                double ymdhm0 = pdl.ThisData.ymdhm;
                // A node whose date matches the time within 0.5 is returned as is, with no change
                // to the stored index.
                if (m_pFun.TwoDoublesCmp(ymdhm0, ymdhm, 0.5) == 0)
                {
                    return pdl;
                }
                else if (m_pFun.TwoDoublesCmp(ymdhm0, ymdhm, 0.5) > 0)
                {
                    // When the scan passes the target date, an end search steps back to the
                    // previous node, while a start search keeps the later node.
                    if (StartOrEnd != 0)
                        pdl = pdll;
                    // The date used to re-index is always taken from pdll, and the TimesN of the
                    // matching times entry is written into m_iRegressStart or m_iRegressEnd.
                    ymdhm0 = pdll.ThisData.ymdhm;
                    for (pT = m_cCurrentBuilding.BuildingTimesDate.Next; pT != null; pT = pT.Next)
                    {
                        ymdhm = pT.ThisTD.ymdhm;
                        if (m_pFun.TwoDoublesCmp(ymdhm0, ymdhm, 0.5) == 0)
                        {
                            break;
                        }
                    }
                    // If that date has no times entry the result is null even though a node was
                    // found.
                    if (pT != null)
                    {
                        if (StartOrEnd == 0)
                            m_iRegressStart = pT.ThisTD.TimesN;
                        else
                            m_iRegressEnd = pT.ThisTD.TimesN;
                        return pdl;
                    }
                    else
                    {
                        return null;
                    }
                }
                pdll = pdl;
                pdl = pdl.Next;
            }
            // All nodes earlier than the target: the last node is returned and the stored index is
            // left unchanged; an empty list returns null.
            return pdll;
        }
        //试算a值，以m,n作为试值
        private double RegressFa(int m, int n, double alf)                  //返回a值
        {
            double fM, fm, fn;
            double Fm = m;
            double Fn = n;
            double da = 0.0005;
            double x, y;
            double Afh;
            // R is the cumulative probability to reach, e.g. 0.99 for alf 0.01.
            double R = 1 - alf;
            // fM, fm and fn are Γ((m+n)/2), Γ(m/2) and Γ(n/2), so Afh is the normalising constant
            // of the F-distribution density with m and n degrees of freedom.
            fM = RegressFKM((Fm + Fn) / 2.0);
            fm = RegressFKM(Fm / 2.0);
            fn = RegressFKM(Fn / 2.0);
            Afh = fM * Math.Pow(Fm, Fm / 2) * Math.Pow(Fn, Fn / 2) / (fm * fn);
            x = 0.0000000001;                      //试值
            y = 0.00000001;
            // Adds rectangles of width 0.0005 under the density until the area reaches R, and
            // returns the x where that happens as the critical value.
            while (y < R)
            {
                // Unnormalised F density: x^((m-2)/2) · (n + m·x)^(-(m+n)/2).
                double fxx = Math.Pow(x, (Fm - 2) / 2) * Math.Pow(Fn + Fm * x, -(Fm + Fn) / 2);
                y += Afh * fxx * da;
                x += da;
            }
            return x;
        }
        //返回f(x)值
        private double RegressFKM(double m)
        {
            double r;
            // Returns Γ(m) for integer and half-integer m, using Γ(0.5) = √π.
            if (Math.Abs(m - 0.5) < 0.01)
            {
                r = Math.Sqrt(Math.PI);
                return r;
            }
            double km = m;
            r = 1;
            // Multiplies by km - 1 repeatedly: m = 5 gives 4·3·2·1 = 24 = Γ(5); m = 5.5 stops at
            // km = 0.5 with r = 4.5·3.5·2.5·1.5·0.5.
            while ((km - 1) > 0.4)
            {
                km--;
                r *= km;
            }
            // A half-integer ends at km ≈ 0.5, so √π finishes Γ; for m = 5.5 this gives about
            // 52.34.
            if (Math.Abs(km - 0.5) < 0.01)
            {
                r *= Math.Sqrt(Math.PI);
                return r;
            }
            return r;
        }
        private void DrawingLoadsLineInSettlementMap(bool ToCanvas)
        {
            int i;
            double HeightScale0, OldOffsetB;
            double OldH = 0;
            double mLoadMin = 0;
            int iNoteY;
            int ii;
            // ii flips the sign of the loads when only the loads curve is drawn, so larger loads
            // plot in the other direction.
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)    //只绘制轴力示意曲线,纵坐标：0轴在上方
                ii = -1;
            else
                ii = 1;            //原来：0在上方
            TSettlementPointData aL, aL01, aLls;
            // Draws on a copied list so that loads can be put into H, the field the shared drawing
            // routine plots, without touching m_pPointData.
            aL01 = new TSettlementPointData();
            aLls = aL01;
            aLls.ThisData.Year = m_pPointData.ThisData.Year;
            aLls.ThisData.Month = m_pPointData.ThisData.Month;
            aLls.ThisData.Day = m_pPointData.ThisData.Day;
            aLls.ThisData.cHour = m_pPointData.ThisData.cHour;
            aLls.ThisData.cMinute = m_pPointData.ThisData.cMinute;
            aLls.ThisData.ymdhm = m_pPointData.ThisData.ymdhm;
            aLls.ThisData.Days = m_pPointData.ThisData.Days;
            aLls.Next = null;
            aL = m_pPointData.Next;
            while (aL != null)
            {
                aLls.Next = new TSettlementPointData();
                aLls = aLls.Next;
                aLls.Next = null;
                aLls.ThisData.Year = aL.ThisData.Year;
                aLls.ThisData.Month = aL.ThisData.Month;
                aLls.ThisData.Day = aL.ThisData.Day;
                aLls.ThisData.cHour = aL.ThisData.cHour;
                aLls.ThisData.cMinute = aL.ThisData.cMinute;
                aLls.ThisData.Days = aL.ThisData.Days;
                aLls.ThisData.ymdhm = aL.ThisData.ymdhm;
                // H and Loads both get the signed load.
                aLls.ThisData.H = ii * aL.ThisData.Loads;
                aLls.ThisData.Loads = ii * aL.ThisData.Loads;
                aL = aL.Next;
            }
            // If no start value can be derived for the loads list, nothing of the overlay is
            // drawn.
            if (!m_pFun.GetTheStartH0(aL01, m_MapParameters))
                return;

            double adH = m_MapParameters.fh0;
            double DisMin = m_pFun.GetymdhmDouble(m_MapParameters.iFromDay);
            double DisMax = m_pFun.GetymdhmDouble(m_MapParameters.iToDay);
            // -100 marks "not set yet": the first load inside the day window becomes mLoadMin, and
            // OldH ends as the H of the last node in the window.
            mLoadMin = -100;
            aL = aL01.Next;
            while (aL != null)
            {
                // The day window is inclusive at both ends, within the 0.5 tolerance.
                if (m_pFun.TwoDoublesCmp(aL.ThisData.ymdhm, DisMin, 0.5) >= 0 && m_pFun.TwoDoublesCmp(aL.ThisData.ymdhm, DisMax, 0.5) <= 0)
                {
                    if (mLoadMin == -100)
                        mLoadMin = aL.ThisData.Loads;
                    OldH = aL.ThisData.H;
                }
                aL = aL.Next;
            }
            // When the T range is flat (max ≈ min) no curve or value label is drawn, and mLoadMin
            // becomes iMinT for the label below.
            if (Math.Abs(m_MapParameters.iMaxT - m_MapParameters.iMinT) < 0.001)
            {
                mLoadMin = m_MapParameters.iMinT;
            }
            else
            {
                // Scale and offset are saved because the shared drawing routine reads them from
                // m_MapParameters; they are restored before returning to the main curve.
                HeightScale0 = m_MapParameters.fDrawingScaleH;
                OldOffsetB = m_MapParameters.iMinH;
                // The offset lines the loads up with the top of the plot: loads-only mode uses
                // -iMinT, otherwise the first load in the window, both shifted by fh0.
                if (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)    //只绘制轴力示意曲线,与原x轴没有关系
                    m_MapParameters.iMinH = -m_MapParameters.iMinT - adH;
                else
                    m_MapParameters.iMinH = mLoadMin - adH;
                // Loads are drawn with the T scale in place of the H scale.
                m_MapParameters.fDrawingScaleH = m_MapParameters.fDrawingScaleT;
                m_pFun.DrawingSettlementPointDataLines(ToCanvas, 0, m_MapParameters.LineMapCfg.ThisCfg.m_iLoadsLineType,
                    m_MapParameters.LineMapCfg.ThisCfg.m_cLoadsLineColor, aL01, m_MapParameters);
                if (!m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)   //只绘制轴力示意曲线,与原x轴没有关系
                {
                    m_pFun.m_font = new System.Drawing.Font(m_pFun.FromBytesToString(m_MapParameters.LineMapCfg.ThisCfg.m_cOtherFontName), m_MapParameters.LineMapCfg.ThisCfg.m_iOtherFontSize);
                    m_pFun.m_pen.Color = Color.Black;
                    m_pFun.m_pen.Width = 1.0f;
                    String cWValue = m_pFun.MyFloatToStr00(ii * OldH, 1.0, m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteTDot);
                    // Places the last value beside the curve's end, centred on its height; DXF
                    // output flips y as iHeight - y because its axis points up.
                    i = (int)(m_MapParameters.iInnerTop + (OldH - mLoadMin) * m_MapParameters.fDrawingScaleH - m_MapParameters.iNoteFontHeight / 2);
                    if (ToCanvas)
                        m_pFun.TextOutA(m_MapParameters.Canvas, m_MapParameters.iInnerRight + 3, i, cWValue);
                    else
                        m_DXFR14Form.TextToDxf(m_MapParameters.iInnerRight + 3, m_MapParameters.iHeight - i, 8, cWValue);
                }
                // The restore order matters: GetTheStartH0 on m_pPointData runs with the original
                // scale and offset back in place, so later drawing of the main curve uses its own
                // values.
                m_MapParameters.fDrawingScaleH = HeightScale0;
                m_MapParameters.iMinH = OldOffsetB;
                m_pFun.GetTheStartH0(m_pPointData, m_MapParameters);
            }
            if (!m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly)       //只绘制轴力示意曲线,与原x轴没有关系
            {
                String cWValue = m_pFun.MyFloatToStr00(ii * mLoadMin, 1.0, m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteTDot);
                // The first load is written at the top edge, where the overlay's offset maps it.
                i = m_MapParameters.iInnerTop;
                if (ToCanvas)
                    m_pFun.TextOutA(m_MapParameters.Canvas, m_MapParameters.iInnerRight + 3, i, cWValue);
                else
                    m_DXFR14Form.TextToDxf(m_MapParameters.iInnerRight + 3, m_MapParameters.iHeight - i, 8, cWValue);
                // The unit caption sits half a font height below the inner bottom.
                iNoteY = m_MapParameters.iInnerBottom + m_MapParameters.iNoteFontHeight / 2;
                if (ToCanvas)
                    m_pFun.TextOutA(m_MapParameters.Canvas, m_MapParameters.iInnerRight + 3, iNoteY, "(荷载数)");
                else
                    m_DXFR14Form.TextToDxf(m_MapParameters.iInnerRight + 3, m_MapParameters.iHeight - iNoteY, 8, "(荷载数)");
            }
        }
        private void DrawingPointMarks(bool ToCanvas)
        {
            // Point marks are only drawn when the config enables them.
            if (!m_MapParameters.LineMapCfg.ThisCfg.m_bPointMarks)
                return;
            m_pFun.DrawingPointMarks(ToCanvas, m_iDrawDirection, 0, -1, " ", m_pPointData, m_MapParameters);
        }
        private void SetUpDowns()
        {
            TTimesDate cSpl;
            int Value = 1;
            // Finds the time number of the first data node's date, defaulting to 1; this reads
            // m_pPointData.Next, so the list must not be empty.
            for (cSpl = m_cCurrentBuilding.BuildingTimesDate.Next; cSpl != null; cSpl = cSpl.Next)
            {
                if (m_pFun.TwoDoublesCmp(m_pPointData.Next.ThisData.ymdhm, cSpl.ThisTD.ymdhm, 0.5) == 0)
                {
                    Value = cSpl.ThisTD.TimesN;
                    break;
                }
            }
            //设置最大支撑轴力时间起点，终点
            comboBox6.Items.Clear();
            comboBox3.Items.Clear();
            comboBox4.Items.Clear();
            // Combo boxes stay disabled while they are filled and re-enabled once indexes are set.
            comboBox6.Enabled = false;
            comboBox3.Enabled = false;
            comboBox4.Enabled = false;
            m_pFun.AddTimesDatesToComboBox(m_cCurrentBuilding.BuildingTimesDate, comboBox3, comboBox4);
            m_pFun.AddTimesDatesToComboBox(m_cCurrentBuilding.BuildingTimesDate, comboBox6, null);
            // A saved start time beyond the number of times is reset to 1.
            if (m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime > comboBox6.Items.Count)
                m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime = 1;
            // In m_bDegsinMap mode the start is the first data time; otherwise it is the later of
            // that and m_iFromTime, e.g. data from time 3 with m_iFromTime 5 selects index 4.
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bDegsinMap)
                comboBox6.SelectedIndex = Value - 1;
            else if (Value > m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime)
                comboBox6.SelectedIndex = Value - 1;
            else
                comboBox6.SelectedIndex = m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime - 1;
            comboBox3.SelectedIndex = comboBox6.SelectedIndex;
            // Combo box indexes map to times as index + 1, so the last item is the project's last
            // time.
            comboBox4.SelectedIndex = comboBox6.Items.Count - 1;//支撑轴力至少取至项目的最后一次
            comboBox4.Enabled = true;
            // The start combo box is locked in m_bDegsinMap mode because its value then comes from
            // the data.
            comboBox6.Enabled = !m_MapParameters.LineMapCfg.ThisCfg.m_bDegsinMap;
            comboBox3.Enabled = true;
            // Stores the selections as 1-based times; GetRegressRange reads iStartHTimes.
            m_MapParameters.iStartHTimes = comboBox6.SelectedIndex + 1;
            m_MapParameters.iFromTimes = comboBox3.SelectedIndex + 1;
            m_MapParameters.iToTimes = comboBox4.SelectedIndex + 1;
        }
        private bool GetOneBuildingsMean()
        {
            // Frees the previous series and recreates the information form whose text box collects
            // the mean-calculation log.
            m_pPointData = m_pFun.DeletePointData(m_pPointData);
            if (ShowInsertPForm != null)
                ShowInsertPForm.Dispose();
            ShowInsertPForm = new TInformationForm();
            m_pPointData = new TSettlementPointData();
            // Mean type is forced to 1 before the mean series is requested.
            m_MapParameters.LineMapCfg.ThisCfg.m_iMeanType = 1;
            m_pPointData.Next = m_pFun.GetOneSectionMeanData(m_cCurrentBuilding, m_MapParameters.LineMapCfg.ThisCfg.m_iMeanType, m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime, false, 0, 0, ShowInsertPForm.richTextBox1, true);
            TSettlementPointData pt;
            for (pt = m_pPointData.Next; pt != null; pt = pt.Next)
            {
                pt.ThisData.H = pt.ThisData.Height;
            }
            // The button shows the next-to-last line of the log written by GetOneBuildingsMean.
            button1.Text = ShowInsertPForm.richTextBox1.Lines[ShowInsertPForm.richTextBox1.Lines.Length - 2];
            if (m_pPointData.Next != null)
            {
                button1.Visible = true;
                // The first node's Days is set to 0 so it becomes the time origin.
                m_pPointData.Next.ThisData.Days = 0;//起始的初始时间
            }
            ViewDataFile1.Text = "查看平均支撑轴力: " + m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuilding.ThisData.BuildingName) + "-" + m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuildingLayer.ThisData.BuildingName) + " 的原始绘图数据";
            m_cDataFileName = m_pFun.GetFullName(m_pCommonMessage.CurrentProject, m_pCommonMessage.CurrentBuilding, m_cTCB, false);//取得完整文件名，包括楼名
            m_cDataFileName += "-平均支撑轴力变化-绘图数据";
            m_cSheetName = m_pFun.FromBytesToString(m_cTCB.ThisData.BuildingName);
            RegressInformation.Text = "平均支撑轴力变化过程分析详细资料...";
            // Labels and file name are set even when no data came back; false is returned
            // afterwards.
            if (m_pPointData.Next == null)
                return false;
            return true;
        }
        private bool LoadErrorPointFile()//根据两点名，读取点位数据
        {
            //主楼相应点号获取
            //得到x,y坐标
            m_pPointData = m_pFun.DeletePointData(m_pPointData);
            double xx1, yy1;
            double xx2, yy2;
            double dd;
            string Name;
            string cBufferID;
            TSettlementPointData pT;
            PointsDataDetail pDD, qDD;
            // Looks up both named points and their data details; their x,y coordinates give the
            // distance stored in fDistance.
            SettlementPoints db1 = m_pFun.GetASettlementPoints(m_cCurrentBuilding, m_cErrorPointName1);
            xx1 = db1.ThisData.x;
            yy1 = db1.ThisData.y;
            pDD = m_pFun.GetPointsDataDetail(db1.PNext, m_cCurrentBuilding.BuildingTimesDate);
            SettlementPoints db2 = m_pFun.GetASettlementPoints(m_cCurrentBuilding, m_cErrorPointName2);
            xx2 = db2.ThisData.x;
            yy2 = db2.ThisData.y;
            qDD = m_pFun.GetPointsDataDetail(db2.PNext, m_cCurrentBuilding.BuildingTimesDate);
            dd = Math.Sqrt((xx2 - xx1) * (xx2 - xx1) + (yy2 - yy1) * (yy2 - yy1));
            m_MapParameters.fDistance = dd;
            m_pPointData = new TSettlementPointData();
            m_pPointData.Next = null;
            // Builds the difference series from the two detail lists and then frees both details,
            // which are not needed after conversion.
            m_pPointData.Next = m_pFun.FromDataDetailToTSettlementPointDataError(pDD.Next, qDD.Next, 2);
            pDD.Next = m_pFun.DeleteDataDetail(pDD.Next);
            qDD.Next = m_pFun.DeleteDataDetail(qDD.Next);
            pT = m_pPointData.Next;
            dd = 0.0;
            // The sum of all H values decides the sign of the series.
            while (pT != null)
            {
                dd += pT.ThisData.H;
                pT = pT.Next;
            }
            // A sum below 0.0000001 swaps the two point names and negates every H, so the series
            // is turned to a positive total; e.g. H -2, -1, 0.5 (sum -2.5) becomes 2, 1, -0.5.
            if (dd < 0.0000001)
            {
                // The title is built with the names before the swap in reverse, which equals the
                // order after the swap.
                Name = "沉降差:" + m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "/" + m_pFun.FromBytesToString(m_cCurrentBuilding.ThisData.BuildingName) + ":[" + m_cErrorPointName2 + "]-[" + m_cErrorPointName1 + "]";
                this.Text = Name;
                cBufferID = m_cErrorPointName1;
                m_cErrorPointName1 = m_cErrorPointName2;
                m_cErrorPointName2 = cBufferID;
                pT = m_pPointData.Next;
                while (pT != null)
                {
                    pT.ThisData.H = -pT.ThisData.H;
                    pT = pT.Next;
                }
            }
            if (m_pPointData.Next == null)
                return false;
            return true;
        }
        private bool LoadPointFile()//根据点名，读取点位数据//一般情况下用这个
        {
            m_pPointData = m_pFun.DeletePointData(m_pPointData);
            m_pPointData = new TSettlementPointData();
            TSettlementPointData pt = m_pPointData;
            pt.Next = null;
            PointsDataDetail pDD;
            SettlementPoints db = m_pFun.GetASettlementPoints(m_cCurrentBuilding, m_cPointName);//搜索当前楼的对应的点
            // Data details are read with the arguments "平均" and 3.0 and converted with mode 3.
            pDD = m_pFun.GetPointsDataDetail1214(db, "平均", 3.0);//支撑轴力取数据
            pt.Next = m_pFun.FromDataDetailToTSettlementPointDataZCZL(pDD.Next, 3);
            pDD.Next = m_pFun.DeleteDataDetail(pDD.Next);
            ViewDataFile1.Text = "察看支撑轴力点: " + m_cPointName + " 的原始绘图数据";
            m_cDataFileName = m_pFun.GetFullName(m_pCommonMessage.CurrentProject, m_pCommonMessage.CurrentBuilding, m_cTCB, false);//取得完整文件名，包括楼名
            m_cDataFileName = m_cDataFileName + "-" + m_cPointName + "-绘图数据";
            m_cSheetName = m_cPointName;
            RegressInformation.Text = "支撑轴力变化过程分析详细资料...";
            // An empty series returns false after captions, file name and sheet name have been
            // set.
            if (m_pPointData.Next == null)
                return false;
            return true;
        }
        private void SetMapCfgs(System.Drawing.Graphics Canvas)
        {
            // Points the shared parameters at the canvas, the building's times list and the line
            // map config.
            m_MapParameters.Canvas = Canvas;
            m_MapParameters.TimesDate = m_cCurrentBuilding.BuildingTimesDate;
            m_MapParameters.bHaveRegressed = false;
            m_MapParameters.LineMapCfg = m_pLineMapCfg;
            // A start time beyond the head's TimesN - 2 is reset to 1, the same limit
            // GetRegressRange uses for its start.
            if (m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime > m_MapParameters.TimesDate.ThisTD.TimesN - 2)
                m_MapParameters.LineMapCfg.ThisCfg.m_iFromTime = 1;
            m_MapParameters.iDaysOfPerTime = m_cCurrentBuilding.ThisData.DaysOfPerTime;
            m_MapParameters.cUnitDaysOfPerTime = m_cCurrentBuilding.ThisData.cUnitDaysOfPerTime;
            m_MapParameters.iMeasureTimes = m_cCurrentBuilding.ThisData.MeasureTimes;
            // Map type 1 uses the building's maximum difference settlement as the limit, other
            // types its maximum settlement.
            if (m_iMapType == 1)
                m_MapParameters.fMaxSettlement = m_cCurrentBuilding.ThisData.MaxErrorSettlement;
            else
                m_MapParameters.fMaxSettlement = m_cCurrentBuilding.ThisData.MaxSettlement;
            m_MapParameters.cPartLineNotes = m_pFun.FromBytesToString(m_cCurrentBuilding.ThisData.PartLineNotes);
            // fDistance is reset here; LoadErrorPointFile sets it, so calling this after that
            // loader would clear it.
            m_MapParameters.fDistance = 0.0;
            m_MapParameters.LineMapCfg.ThisCfg.m_bRegressFunction[19] = false;
            // Copies the regression curve colours into the system config.
            m_pSysconfig.ThisData.iCurrentSpeedRegressColor = m_MapParameters.LineMapCfg.ThisCfg.m_cRegressSettlementSpeedCurveColor;
            m_pSysconfig.ThisData.iCurrentRegressColor = m_MapParameters.LineMapCfg.ThisCfg.m_cRegressSettlementCurveColor;
            m_iOldNoteSize = m_MapParameters.LineMapCfg.ThisCfg.m_iOtherFontSize;
        }
        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Actions on the current regression curve are enabled only when a curve index is set
            // and comboBox1 has a selection.
            if (m_iCurrentRegressCurve >= 0 && comboBox1.SelectedIndex >= 0)
            {
                OnlyDrawingCurrentRegress.Enabled = true;
                DeleteCurrentRegress.Enabled = true;
            }
            else
            {
                OnlyDrawingCurrentRegress.Enabled = false;
                DeleteCurrentRegress.Enabled = false;
            }
            // Print, save and DXF export are disabled while m_bLoadFile is set.
            PrintPicture.Enabled = !m_bLoadFile;
            PictureSaveToFile.Enabled = !m_bLoadFile;
            DXFR141.Enabled = !m_bLoadFile;
            if (m_pLineMapCfg == null)
                MapCfg.Enabled = false;
            else
                MapCfg.Enabled = true;
        }
        private void ZCZL_Refresh_Click(object sender, System.EventArgs e)
        {
            // Sets m_bLoadFile and invalidates the picture box so it repaints.
            m_bLoadFile = true;
            pictureBox1.Invalidate();
        }
        //设置本图的大小设置参数
        private void SetMapScale_Click(object sender, System.EventArgs e)
        {
            TAdjustMapSizeForm AdjustFormA = new TAdjustMapSizeForm(m_cMapName, "支撑轴力", m_iMapType, null, m_pCommonMessage, m_fDpiX, m_fDpiY);
            // The current scales go into the shared m_pCommonMessage before the dialog opens,
            // which serves as the dialog's input; both scale parameters come from
            // fScaleParameter[2].
            m_pCommonMessage.fMapScale = m_MapParameters.fDrawingScaleD;
            m_pCommonMessage.fHScale = m_MapParameters.fDrawingScaleH;
            m_pCommonMessage.fTScale = m_MapParameters.fDrawingScaleT;
            m_pCommonMessage.fScaleParameterH = m_pFun.fScaleParameter[2];
            m_pCommonMessage.fScaleParameterT = m_pFun.fScaleParameter[2];
            m_pCommonMessage.bLoadsLine = (m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLine && m_MapParameters.LineMapCfg.ThisCfg.m_bLoadsLineTypeOnly);
            AdjustFormA.m_pLineMapCfg = m_pLineMapCfg;
            // Only OK copies the three scales back and repaints; on cancel m_MapParameters keeps
            // its scales while m_pCommonMessage still holds the values written above.
            if (AdjustFormA.ShowDialog() == DialogResult.OK)
            {
                m_MapParameters.fDrawingScaleD = m_pCommonMessage.fMapScale;
                m_MapParameters.fDrawingScaleH = m_pCommonMessage.fHScale;
                m_MapParameters.fDrawingScaleT = m_pCommonMessage.fTScale;
                pictureBox1.Invalidate();
            }
            AdjustFormA.Dispose();
        }
        private void RegressInformation_Click(object sender, System.EventArgs e)
        {
            TInformationForm InfoForm = new TInformationForm();
            InfoForm.Text = "详细资料:" + m_cMapName;
            // The text box is filled before the form is shown modally.
            OutputSettlementInformation(InfoForm.richTextBox1);
            InfoForm.ShowDialog();
        }
    }
}
