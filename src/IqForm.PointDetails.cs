/*
 * Part of IqForm that writes text reports into richTextBox1 and fills the IQ_Table grid with
 * per-point statistics. The building and base-point reports read B.ThisData and the building's
 * period count. They call the Get... helpers and then read form fields such as FirstDate,
 * AverageH, MaxV, MinV, MaxVName, MaxS, Avs and MaxError, formatting them through m_pFun. For one
 * point, DisplayPointsDetailIformation runs a one-period or period-range calculation that fills
 * the Pointsstatis list, writes the headings and range, then ShowPointsDetailIformation lists that
 * list in the grid. Rows are ordered by GetMaxData when ShowState is zero or more. InquireString
 * is a shared scratch field that is overwritten for every line, so each value must be used before
 * the next step sets it again.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Settlement10x;
//============问卷调查form
namespace Settlement10x
{
    public partial class IqForm : Form

    {
        /// <summary>
        /// Writes the working base point report for B. Counts, structure text and design cycle are
        /// always written. Dates, average height, extremes, speeds and pair differences follow only
        /// while enough measured periods exist. The period count is TimesN - 1, so TimesN 4 prints
        /// "已监测3期".
        /// </summary>
        private void DisplayBasePointsInformation(Building B)
        {
            m_pFun.AppendText(richTextBox1, "");
            m_pFun.AppendText(richTextBox1, "工作基点");

            InquireString = "该工程实际布设:" + B.ThisData.PointsNumber.ToString() +
                                 "个工作基点，设计要求布设:" +
                                   B.ThisData.DegPointsNumber.ToString() +
                                    " 个工作基点。";
            m_pFun.AppendText(richTextBox1, InquireString);


            InquireString = "工作基点结构形式:" + m_pFun.FromBytesToString(B.ThisData.StructType);
            m_pFun.AppendText(richTextBox1, InquireString);

            InquireString = "工作基点基础结构形式:" + m_pFun.FromBytesToString(B.ThisData.BaseType1);
            m_pFun.AppendText(richTextBox1, InquireString);

            InquireString = "工作基点地基类型:" + m_pFun.FromBytesToString(B.ThisData.BaseType2);
            m_pFun.AppendText(richTextBox1, InquireString);

            InquireString = "工作基点用于:" + m_pFun.FromBytesToString(B.ThisData.UseFor);
            m_pFun.AppendText(richTextBox1, InquireString);

            m_pFun.AppendText(richTextBox1, "");
            string unitString = m_pFun.GetTimesUnitString(B.ThisData.cUnitDaysOfPerTime);
            m_pFun.AppendText(richTextBox1, "设计监测周期:" + B.ThisData.DaysOfPerTime.ToString() + unitString +
                         ",设计监测期数:" + B.ThisData.MeasureTimes.ToString());

            // With no recorded points the report stops after the design lines, so none of the
            // statistics helpers run on an empty building.
            if (B.ThisData.PointsNumber <= 0) return;
            // TimesN - 1 is the measured period count. TimesN 1 gives 0 < 1, and the report ends
            // before any dates are shown.
            if ((B.BuildingTimesDate.ThisTD.TimesN - 1) < 1) return;

            // Must run before the two date strings below, which read FirstDate and LastDate after
            // this call.
            GetBuildingsFirstAndLastDate(B);

            DateString1 = m_pFun.GetDateString2(B.ThisData.cUnitDaysOfPerTime, FirstDate, 0);
            DateString2 = m_pFun.GetDateString2(B.ThisData.cUnitDaysOfPerTime, LastDate, 0);


            InquireString = "工作基点监测工作从" + DateString1 + "开始,至" + DateString2;
            InquireString += ",已监测" + (B.BuildingTimesDate.ThisTD.TimesN - 1).ToString() + "期";
            m_pFun.AppendText(richTextBox1, InquireString);

            // A mean cycle needs at least two measured periods. At this point TimesN is at least
            // 2, and TimesN 2 (one period) gives 0 here, so the line is skipped.
            if ((B.BuildingTimesDate.ThisTD.TimesN - 2) != 0)
            {
                unitString = m_pFun.GetBuildingMeanTimeDate(B);
                m_pFun.AppendText(richTextBox1, "平均实际监测周期:" + unitString);
            }
            m_pFun.AppendText(richTextBox1, "");

            // Average height and the cumulative maxima, minima and their point names are read from
            // form fields after this call.
            GetBuildingsMaxAndMinVolume(B, B);

            // Heights use factor 1 with the configured decimals. The unit label comes from
            // charUnit, indexed by the configured height unit.
            unitString = m_pFun.MyFloatToStr00(AverageH, 1, m_IqCfg.ThisCfg.iIqHeightDot);
            InquireString = "工作基点平均高程约:" + unitString + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqHeightUnit] + ")";
            m_pFun.AppendText(richTextBox1, InquireString);

            // With exactly one measured period (TimesN 2) only the average height is reported.
            // Cumulative extremes, speeds and pair differences are skipped.
            if ((B.BuildingTimesDate.ThisTD.TimesN - 1) == 1) return;

            m_pFun.AppendText(richTextBox1, "");
            m_pFun.AppendText(richTextBox1, "至各个工作基点的最后一期:");
            m_pFun.AppendText(richTextBox1, "");

            unitString = m_pFun.MyFloatToStr00(MaxV, 1, m_IqCfg.ThisCfg.iIqSettleDot);
            InquireString = "累计沉降量最大的工作基点:" + MaxVName + ", " + unitString + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ").";
            m_pFun.AppendText(richTextBox1, InquireString);

            unitString = m_pFun.MyFloatToStr00(MinV, 1, m_IqCfg.ThisCfg.iIqSettleDot);
            InquireString = "累计沉降量最小的工作基点:" + MinVName + ", " + unitString + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ").";
            m_pFun.AppendText(richTextBox1, InquireString);

            // Speed lines use fSpeedEcof and cSpeedUnit instead of factor 1 and charUnit. The
            // point names printed beside them are whatever MaxVName and MinVName hold after this
            // call.
            GetBuildingsLastTimesMaxAndMinSpeed(B, B);
            m_pFun.AppendText(richTextBox1, "");

            unitString = m_pFun.MyFloatToStr00(MaxS, fSpeedEcof, m_IqCfg.ThisCfg.iIqSpeedDot);
            InquireString = "最后一期最大沉降速度:" + unitString + cSpeedUnit + ", 点名:" + MaxVName + ".";
            m_pFun.AppendText(richTextBox1, InquireString);

            unitString = m_pFun.MyFloatToStr00(MinS, fSpeedEcof, m_IqCfg.ThisCfg.iIqSpeedDot);
            InquireString = "最后一期最小沉降速度:" + unitString + cSpeedUnit + ", 点名:" + MinVName;
            m_pFun.AppendText(richTextBox1, InquireString);

            unitString = m_pFun.MyFloatToStr00(Avs, fSpeedEcof, m_IqCfg.ThisCfg.iIqSpeedDot);
            InquireString = "各工作基点最后一期平均沉降速度:" + unitString + cSpeedUnit;
            m_pFun.AppendText(richTextBox1, InquireString);

            m_pFun.AppendText(richTextBox1, "");

            // Pair differences are printed as absolute values, so the sign of the difference does
            // not appear. MaxVName and MinVName are read again here to name the pairs.
            GetBuildingsLastTimesMaxAndMinError(B, B);
            unitString = m_pFun.MyFloatToStr00(Math.Abs(MaxError), 1, m_IqCfg.ThisCfg.iIqSettleDot);
            InquireString = "最大累计沉降差的工作基点对:" + MaxVName + ", 累计沉降差:" + unitString + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ").";
            m_pFun.AppendText(richTextBox1, InquireString);

            unitString = m_pFun.MyFloatToStr00(Math.Abs(MinError), 1, m_IqCfg.ThisCfg.iIqSettleDot);
            InquireString = "最小累计沉降差的工作基点对:" + MinVName + ", 累计沉降差:" + unitString + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ").";
            m_pFun.AppendText(richTextBox1, InquireString);

            m_pFun.AppendText(richTextBox1, "");
        }

        /// <summary>
        /// Same flow and guards as the base point report, worded for height-difference segments.
        /// PointsNumber counts segments here. Maximum and minimum speeds are shown as absolute
        /// values, while the average speed keeps its sign.
        /// </summary>
        private void DisplayBasePointsErrorInformation(Building B)
        {
            m_pFun.AppendText(richTextBox1, "");
            InquireString = "基点高差用于:" + m_pFun.FromBytesToString(B.ThisData.UseFor);
            m_pFun.AppendText(richTextBox1, InquireString);

            InquireString = "该工程实际监测:" + B.ThisData.PointsNumber.ToString() +
                                 " 段基点高差，设计要求检测:" +
                                   B.ThisData.DegPointsNumber.ToString() +
                                    " 段基点高差。";
            m_pFun.AppendText(richTextBox1, InquireString);

            m_pFun.AppendText(richTextBox1, "");
            string unitString = m_pFun.GetTimesUnitString(B.ThisData.cUnitDaysOfPerTime);
            m_pFun.AppendText(richTextBox1, "设计监测周期:" + B.ThisData.DaysOfPerTime.ToString() + unitString +
                         ",设计监测期数:" + B.ThisData.MeasureTimes.ToString());

            // No segments means only the purpose, count and design lines are written.
            if (B.ThisData.PointsNumber <= 0) return;
            if ((B.BuildingTimesDate.ThisTD.TimesN - 1) < 1) return;

            GetBuildingsFirstAndLastDate(B);

            DateString1 = m_pFun.GetDateString2(B.ThisData.cUnitDaysOfPerTime, FirstDate, 0);
            DateString2 = m_pFun.GetDateString2(B.ThisData.cUnitDaysOfPerTime, LastDate, 0);

            InquireString = "基点高差监测工作从" + DateString1 + "开始,至" + DateString2;
            InquireString += ",已监测" + (B.BuildingTimesDate.ThisTD.TimesN - 1).ToString() + "期";
            m_pFun.AppendText(richTextBox1, InquireString);

            if ((B.BuildingTimesDate.ThisTD.TimesN - 2) != 0)
            {
                unitString = m_pFun.GetBuildingMeanTimeDate(B);
                m_pFun.AppendText(richTextBox1, "平均实际监测周期:" + unitString);
            }
            m_pFun.AppendText(richTextBox1, "");

            GetBuildingsMaxAndMinVolume(B, B);

            unitString = m_pFun.MyFloatToStr00(AverageH, 1, m_IqCfg.ThisCfg.iIqHeightDot);
            InquireString = "平均基点高差约:" + unitString + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqHeightUnit] + ")";
            m_pFun.AppendText(richTextBox1, InquireString);

            // One measured period stops the report after the average height difference.
            if ((B.BuildingTimesDate.ThisTD.TimesN - 1) == 1) return;

            m_pFun.AppendText(richTextBox1, "");
            m_pFun.AppendText(richTextBox1, "至各个基点高差的最后一期:");
            m_pFun.AppendText(richTextBox1, "");

            unitString = m_pFun.MyFloatToStr00(MaxV, 1, m_IqCfg.ThisCfg.iIqSettleDot);
            InquireString = "累计基点高差变化量最大的高差:" + MaxVName + ", " + unitString + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ").";
            m_pFun.AppendText(richTextBox1, InquireString);

            unitString = m_pFun.MyFloatToStr00(MinV, 1, m_IqCfg.ThisCfg.iIqSettleDot);
            InquireString = "累计基点高差变化量最小的高差:" + MinVName + ", " + unitString + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ").";
            m_pFun.AppendText(richTextBox1, InquireString);

            m_pFun.AppendText(richTextBox1, "");
            GetBuildingsLastTimesMaxAndMinSpeed(B, B);

            // Unlike the base point report, the sign of the extreme speeds is dropped here.
            unitString = m_pFun.MyFloatToStr00(Math.Abs(MaxS), fSpeedEcof, m_IqCfg.ThisCfg.iIqSpeedDot);
            InquireString = "最后一期最大高差变化速度:" + unitString + cSpeedUnit + ", 点名:" + MaxVName + ".";
            m_pFun.AppendText(richTextBox1, InquireString);

            unitString = m_pFun.MyFloatToStr00(Math.Abs(MinS), fSpeedEcof, m_IqCfg.ThisCfg.iIqSpeedDot);
            InquireString = "最后一期最小高差变化速度:" + unitString + cSpeedUnit + ", 点名:" + MinVName;
            m_pFun.AppendText(richTextBox1, InquireString);

            // Avs is printed with its sign, unlike the two extremes above.
            unitString = m_pFun.MyFloatToStr00(Avs, fSpeedEcof, m_IqCfg.ThisCfg.iIqSpeedDot);
            InquireString = "各点最后一期平均高差变化速度:" + unitString + cSpeedUnit;
            m_pFun.AppendText(richTextBox1, InquireString);

            m_pFun.AppendText(richTextBox1, "");

            GetBuildingsLastTimesMaxAndMinError(B, B);
            unitString = m_pFun.MyFloatToStr00(Math.Abs(MaxError), 1, m_IqCfg.ThisCfg.iIqSettleDot);
            InquireString = "最大累计高差变化差的点对:" + MaxVName + ", 累计差:" + unitString + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ").";
            m_pFun.AppendText(richTextBox1, InquireString);

            unitString = m_pFun.MyFloatToStr00(Math.Abs(MinError), 1, m_IqCfg.ThisCfg.iIqSettleDot);
            InquireString = "最小累计高差变化差的点对:" + MinVName + ", 累计差:" + unitString + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ").";
            m_pFun.AppendText(richTextBox1, InquireString);

            m_pFun.AppendText(richTextBox1, "");
        }

        /// <summary>
        /// Chooses a report by the current selection. With a current building, BuildingID selects:
        /// 0 pairs the building with itself, 1 and 2 pass IqCurrentBuildingLayer as the second
        /// argument, 3 gives the base point report and 4 the height-difference report. Any other ID
        /// adds only the two blank lines.
        /// </summary>
        private void DisplayBuildingsInformation(TSTProject PJ)
        {
            m_pFun.AppendText(richTextBox1, "");
            m_pFun.AppendText(richTextBox1, "");

            Building B;

            if (IqCurrentBuilding != null)
            {
                B = IqCurrentBuilding;
                switch (B.ThisData.BuildingID)
                {
                    case 0:
                        m_pFun.AppendText(richTextBox1, "工程建筑物概况查询结果:");
                        m_pFun.AppendText(richTextBox1, ThisTateString);
                        DisplayOneBuildingInformation((Building)IqCurrentBuilding, (Building)IqCurrentBuilding);
                        break;

                    case 1:
                    case 2:
                        m_pFun.AppendText(richTextBox1, "工程建筑物概况查询结果:");
                        m_pFun.AppendText(richTextBox1, ThisTateString);
                        DisplayOneBuildingInformation((Building)IqCurrentBuilding, (Building)IqCurrentBuildingLayer);
                        break;

                    case 3:
                        m_pFun.AppendText(richTextBox1, "工程工作基点概况查询结果:");
                        m_pFun.AppendText(richTextBox1, ThisTateString);
                        DisplayBasePointsInformation(B);
                        break;

                    case 4:
                        m_pFun.AppendText(richTextBox1, "工程工作基点高差概况查询结果:");
                        m_pFun.AppendText(richTextBox1, ThisTateString);
                        DisplayBasePointsErrorInformation(B);
                        break;
                }
            }
            else
            {
                // No building selected: each building under the current project node is reported
                // in turn.
                m_pFun.AppendText(richTextBox1, "工程建筑物概况查询结果:");
                m_pFun.AppendText(richTextBox1, ThisTateString);
                // PubNode is a shared form field. After the loop it is left null.
                PubNode = IqCurrentProjectNode;
                PubNode = PubNode.FirstNode;
                while (PubNode != null)
                {
                    // Each child node's Tag is cast to Building. Entries named 工作基点 or 基点高差 are
                    // skipped here, because they have their own reports (cases 3 and 4 above).
                    B = (Building)PubNode.Tag;
                    if ((m_pFun.FromBytesToString(B.ThisData.BuildingName) != "工作基点") &&
                        (m_pFun.FromBytesToString(B.ThisData.BuildingName) != "基点高差"))
                        DisplayOneBuildingInformation((Building)B, null);

                    PubNode = PubNode.NextNode;
                }
            }
        }

        /// <summary>
        /// Detail query for one point SP of building B. It calculates statistics into Pointsstatis,
        /// then writes the title, full point name, period counts and query range, and finally fills
        /// the grid.
        /// </summary>
        private void DisplayPointsDetailIformation(SettlementPoints SP, Building B, string cB, string cBL)
        {
            TimesDate = B.BuildingTimesDate;

            this.SetMenuItemForSettlementPointIQ(" ");  //将对话框菜单清空

            //=======是否查询单期
            WhichShow = 0;

            // Equal TimesN at both ends means a single-period query. Points with PointsID 14 take
            // the SCWY one-period calculation, and all others the general one. Differing ends use
            // the range calculation.
            if (pTimesFromTD.ThisTD.TimesN == pTimesToTD.ThisTD.TimesN)
            {
                if (SP.ThisData.PointsID == 14)
                    CalculateSCWYSettlementPointsOneTime(SP, B, cB, cBL);
                else
                    CalculateSettlementPointsOneTime(SP, B, cB, cBL);
            }
            else
                CalculateSettlementPointsFromTo(SP, B, cB, cBL);

            //用来输出问卷调查的下端的"标题"
            m_pFun.AppendText(richTextBox1, "");

            // The base point and height-difference buildings use their own name as the title.
            // Other buildings use the type name from m_iIqID.
            if (m_pFun.FromBytesToString(this.IqCurrentBuilding.ThisData.BuildingName) == "工作基点" ||
                m_pFun.FromBytesToString(this.IqCurrentBuilding.ThisData.BuildingName) == "基点高差")
                m_pFun.AppendText(richTextBox1, m_pFun.FromBytesToString(this.IqCurrentBuilding.ThisData.BuildingName) + "查询结果:");
            else
                m_pFun.AppendText(richTextBox1, m_pFun.GetABuildingIDName(m_iIqID) + "点查询结果:");


            m_pFun.AppendText(richTextBox1, ThisTateString);

            // When IqTCB is the current building, the name is project.building.沉降.point. Otherwise
            // IqTCB's name is inserted as an extra level between building and point.
            if (IqTCB == IqCurrentBuilding)
            {
                InquireString = "点名:" + m_pFun.FromBytesToString(this.IqCurrentProject.ThisPJ.ProjectName) + "."
                                              + m_pFun.FromBytesToString(this.IqCurrentBuilding.ThisData.BuildingName) + ".沉降." +
                                              m_pFun.FromBytesToString(this.IqCurrentPoint.ThisData.PointsName1);
            }
            else
            {
                InquireString = "点名:" + m_pFun.FromBytesToString(this.IqCurrentProject.ThisPJ.ProjectName) + "."
                                               + m_pFun.FromBytesToString(this.IqCurrentBuilding.ThisData.BuildingName) + "."
                                               + m_pFun.FromBytesToString(IqTCB.ThisData.BuildingName) + "."
                                               + m_pFun.FromBytesToString(IqCurrentPoint.ThisData.PointsName1);
                // For PointsID 11 with PointsType 1, the chosen coordinate displacement direction
                // is printed before the point name line.
                if ((this.IqCurrentPoint.ThisData.PointsID == 11) && (this.IqCurrentPoint.ThisData.PointsType == 1))
                {
                    m_cxyName = "坐标位移方向选择: " + m_pFun.GetWYType(this.m_IqCfg.ThisCfg.cIqPointType, 1);
                    m_pFun.AppendText(richTextBox1, m_cxyName);
                }

            }
            m_pFun.AppendText(richTextBox1, InquireString);
            m_pFun.AppendText(richTextBox1, "观测期数:" + this.IqCurrentPoint.ThisData.MeasureNumber.ToString());

            // The period count again is IqTCB's TimesN - 1, so TimesN 6 prints "共观测5期".
            if (IqTCB == IqCurrentBuilding)
            {
                InquireString = m_pFun.FromBytesToString(this.IqCurrentProject.ThisPJ.ProjectName) + "."
                                               + m_pFun.FromBytesToString(this.IqCurrentBuilding.ThisData.BuildingName)
                                               + ".沉降共观测" + (IqTCB.BuildingTimesDate.ThisTD.TimesN - 1).ToString() + "期.";
            }
            else
            {
                InquireString = m_pFun.FromBytesToString(this.IqCurrentProject.ThisPJ.ProjectName) + "."
                                               + m_pFun.FromBytesToString(this.IqCurrentBuilding.ThisData.BuildingName) + "."
                                               + m_pFun.FromBytesToString(IqTCB.ThisData.BuildingName)
                                               + "共观测" + (IqTCB.BuildingTimesDate.ThisTD.TimesN - 1).ToString() + "期.";
            }
            m_pFun.AppendText(richTextBox1, InquireString);

            // WriteIqRange overwrites InquireString. The grid header is rebuilt inside
            // ShowPointsDetailIformation by SetStringGrid1Cells00(null).
            this.WriteIqRange();

            // Must come after the calculation above, because it reads the Pointsstatis list that
            // the calculation leaves.
            this.ShowPointsDetailIformation();
        }

        /// <summary>
        /// Lists Pointsstatis in the grid. Entries start at Pointsstatis.Next, so the head node
        /// itself is never shown. Column 0 holds the point name, and columns 1–5 hold the five
        /// values built by SetShowItem1. A null list leaves the grid untouched.
        /// </summary>
        private void ShowPointsDetailIformation()
        {
            if (Pointsstatis == null) return;

            IQDataSet.Tables["IQ_Table"].Clear();
            SetStringGrid1Cells00(null);
            // InquireString was just set to the column heading by SetStringGrid1Cells00(null).
            IQ_GridView.Columns[0].HeaderText = InquireString;

            for (int j = 1; j < 6; j++)
            {
                IQ_GridView.Columns[j].HeaderText = IqItem[j - 1];
                IQ_GridView.Columns[j].Visible = ShowItemKey[j - 1];
                IQ_GridView.Columns[j].DefaultCellStyle.BackColor = Color.White;
            }
            IQ_GridView.Columns[0].DefaultCellStyle.BackColor = Color.White;
            // ShowState 0..4 highlights value columns 1..5. ShowState -1 would highlight the name
            // column.
            IQ_GridView.Columns[this.ShowState + 1].DefaultCellStyle.BackColor = Color.Goldenrod;
            // Every entry is marked unused (Order -1) so GetMaxData can pick each one exactly
            // once.
            for (statisData SD = Pointsstatis.Next; SD != null; SD = SD.Next)
            {
                SD.Order = -1;
            }

            int dataGrid1Row = 1;
            // The loop runs once per entry, so SD only counts rows. With ShowState at zero or
            // more, GetMaxData replaces CommonSD with the largest unused entry, giving descending
            // order; otherwise rows follow list order.
            for (statisData SD = Pointsstatis.Next; SD != null; SD = SD.Next)
            {
                CommonSD = SD;
                if (this.ShowState >= 0)
                    this.GetMaxData();
                // GetMaxData sets CommonSD to null once no unused entry remains, which ends the
                // listing.
                if (CommonSD == null) return;
                DataRow ZZZZ = IQDataSet.Tables["IQ_Table"].NewRow();

                // The row is added before its cells are filled. The values assigned afterwards
                // still land in the table because the row object is shared.
                IQDataSet.Tables["IQ_Table"].Rows.Add(ZZZZ);



                SetStringGrid1Cells00(CommonSD);
                ZZZZ[0] = InquireString;
                SetShowItem1(CommonSD, m_SpeedOrClin);
                for (int j = 1; j < 6; j++)
                {
                    ZZZZ[j] = ShowItem[j - 1];
                    IQ_GridView.Columns[j].Visible = ShowItemKey[j - 1];
                }
                dataGrid1Row = dataGrid1Row + 1;
            }

        }

        /// <summary>
        /// Selection step for sorting. Among entries with Order &lt; 0 it picks the largest value
        /// in the column chosen by ShowState: signed Height for 0, and the absolute TimesV, TimesS,
        /// Volue or Speed for 1–4. Values whose magnitude is 99999990 or more are skipped. The pick
        /// is marked Order 1 and stored in CommonSD.
        /// </summary>
        private void GetMaxData()
        {
            double MV, V1 = 0;

            // Height is compared with its sign, so it starts far below any real value. The
            // absolute-value cases start at 0, so a row of zeros never wins.
            if (ShowState == 0)
                V1 = -99999999.0; ;    //高程
            // K counts unused entries seen, whether or not their value qualified.
            int K = 0;
            statisData SD;
            statisData BSD = null;
            for (SD = Pointsstatis.Next; SD != null; SD = SD.Next)
            {
                if (SD.Order < 0)
                    switch (ShowState)
                    {
                        case 0:
                            K++;
                            if (Math.Abs(SD.Height) < 99999990.0)
                                if (SD.Height > V1)
                                    {
                                        BSD = SD;
                                        V1 = SD.Height;
                                    }                                 
                            break;
                        case 1:
                            K++;
                            MV = Math.Abs(SD.TimesV);
                            if (Math.Abs(SD.TimesV) < 99999990.0)
                                if (MV > V1)
                                {
                                    BSD = SD;
                                    V1 = MV;
                                }
                            break;
                        case 2:
                            K++;
                            MV = Math.Abs(SD.TimesS);
                            if (Math.Abs(SD.TimesS) < 99999990.0)
                                if (MV > V1)
                                {
                                    BSD = SD;
                                    V1 = MV;
                                }
                            break;
                        case 3:
                            K++;
                            MV = Math.Abs(SD.Volue);
                            if (Math.Abs(SD.Volue) < 99999990.0)
                                if (MV > V1)
                                {
                                    BSD = SD;
                                    V1 = MV;
                                }
                            break;
                        case 4:
                            K++;
                            MV = Math.Abs(SD.Speed);
                            if (Math.Abs(SD.Speed) < 99999990.0)
                                if (MV > V1)
                                {
                                    BSD = SD;
                                    V1 = MV;
                                }
                            break;                    
                    }

            }
            // Example with heights 5.2, -3.0 and 99999999: calls pick 5.2, then -3.0. The third
            // call finds no qualifying value but K is 1, so the fallback below returns the
            // remaining entry.
            if (BSD != null)
            {
                BSD.Order = 1;
                CommonSD = BSD;
                return;
            }
            else if (K != 0)
            {
                for (SD = Pointsstatis.Next; SD != null; SD = SD.Next)
                {
                    if (SD.Order < 0)
                    {
                        SD.Order = 1;
                        CommonSD = SD;
                        return;
                    }
                }
            }
            // No unused entries remain.
            CommonSD = null;
        }

        /// <summary>
        /// Fills ShowItem[0..4] for one entry. Height and settlement values are scaled by
        /// fHeightEcof. Speeds use fSpeedEcof × fHeightEcof with speed decimals when SpeedOrClin is
        /// 0, otherwise fTitlEcof × fHeightEcof with inclination decimals.
        /// </summary>
        private void SetShowItem1(statisData SD, int SpeedOrClin)
        {

            //==============================value[0];//高程
            ShowItem[0] = m_pFun.MyFloatToStr00(SD.Height, fHeightEcof, m_IqCfg.ThisCfg.iIqHeightDot);

            //==============================value[1];//沉降
            string unitString = m_pFun.MyFloatToStr00(SD.TimesV, fHeightEcof, m_IqCfg.ThisCfg.iIqSettleDot);
            // The period value is followed by SD.Days / iTimesEcof in parentheses.
            ShowItem[1] = unitString + "(" + (SD.Days / iTimesEcof).ToString() + ")";

            //==============================value[2];//沉降速度
            if (SpeedOrClin == 0)
                unitString = m_pFun.MyFloatToStr00(SD.TimesS, fSpeedEcof * fHeightEcof, m_IqCfg.ThisCfg.iIqSpeedDot);
            else
                unitString = m_pFun.MyFloatToStr00(SD.TimesS, fTitlEcof * fHeightEcof, m_IqCfg.ThisCfg.iIqClinDot);

            ShowItem[2] = unitString + "(" + (SD.Days / iTimesEcof).ToString() + ")";

            //==============================value[3];//累计沉降
            unitString = m_pFun.MyFloatToStr00(SD.Volue, fHeightEcof, m_IqCfg.ThisCfg.iIqSettleDot);
            // Cumulative values carry the SD.SVFromTo text instead of the day count.
            ShowItem[3] = unitString + SD.SVFromTo;

            //==============================value[4];//累计速度
            if (SpeedOrClin == 0)
                unitString = m_pFun.MyFloatToStr00(SD.Speed, fSpeedEcof * fHeightEcof, m_IqCfg.ThisCfg.iIqSpeedDot);
            else
                unitString = m_pFun.MyFloatToStr00(SD.Speed, fTitlEcof * fHeightEcof, m_IqCfg.ThisCfg.iIqClinDot);
            ShowItem[4] = unitString + SD.SVFromTo;
        }

        /// <summary>
        /// Sets InquireString to the name-column text. A null SD gives the column heading, and an
        /// entry gives its point name with period number. For m_iIqID 14, the depth fSD is added,
        /// converted by fUnitParameter for the configured unit and shown with the configured
        /// decimals.
        /// </summary>
        private void SetStringGrid1Cells00(statisData SD)
        {
            if (SD == null)
            {
                if (m_iIqID == 14)
                    InquireString = "点名(期号,深度" + "" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSDUnit] + ")";
                else
                    InquireString = "点名(期号)";
            }
            else
            {
                if (m_iIqID == 14)
                    InquireString = SD.PointsName + "(" + SD.TimesN.ToString() + "," + m_pFun.MyFloatToStr00(SD.fSD, m_pFun.fUnitParameter[m_IqCfg.ThisCfg.iIqSDUnit], m_IqCfg.ThisCfg.iIqSDDot) + ")";
                else
                    InquireString = SD.PointsName + "(" + SD.TimesN.ToString() + ")";
            }
        }

        /// <summary>
        /// Writes the query range: the start period pTimesSStartTD, then either the single queried
        /// period or the from–to pair. It uses the same equal-TimesN test as
        /// DisplayPointsDetailIformation.
        /// </summary>
        private void WriteIqRange()
        {
            m_pFun.AppendText(richTextBox1, " ");

            InquireString = m_pFun.GetABuildingIDName(m_iIqID) + "计算从" + m_pFun.GetDateString(false, pTimesSStartTD) +
                 "(第" + pTimesSStartTD.ThisTD.TimesN.ToString() + "期)开始期. ";
            m_pFun.AppendText(richTextBox1, InquireString);

            if (pTimesFromTD.ThisTD.TimesN == pTimesToTD.ThisTD.TimesN)
                InquireString = "查询" + m_pFun.GetDateString(false, pTimesToTD) +
                         "(第" + pTimesToTD.ThisTD.TimesN.ToString() + "期)" +
                         m_pFun.GetABuildingIDName(m_iIqID) + "数据. ";
            else
                InquireString = "查询" + m_pFun.GetDateString(false, pTimesFromTD) +
                   "(第" + pTimesFromTD.ThisTD.TimesN.ToString() + "期)到" +
                    m_pFun.GetDateString(false, pTimesToTD) +
                   "(第" + pTimesToTD.ThisTD.TimesN.ToString() + "期)" +
                   m_pFun.GetABuildingIDName(m_iIqID) + "数据. ";

            m_pFun.AppendText(richTextBox1, InquireString);
            m_pFun.AppendText(richTextBox1, " ");

        }

        /// <summary>
        /// Range query built from one-period results. A new head node keeps the combined list. For
        /// each period from pTimesFromTD along Next, pTimesToTD is pointed at that period and the
        /// one-period calculation runs, which replaces Pointsstatis. The entries after the returned
        /// head are then attached to pstatis1.
        /// </summary>
        private void CalculateSettlementPointsFromTo(SettlementPoints P, Building B, string cB, string cBL)
        {
            //目的是计算从期到期
            statisData pstatis1, pstatis2;
            TTimesDate T1, T2 = pTimesToTD;
            // pstatis2 keeps this head, because Pointsstatis is replaced on each pass.
            Pointsstatis = new statisData();

            pstatis1 = Pointsstatis;
            pstatis2 = Pointsstatis;
            for (T1 = pTimesFromTD; T1 != null; T1 = T1.Next)
            {
                // The saved target T2 is restored after the loop, so callers see the original
                // range end.
                pTimesToTD = T1;
                CalculateSettlementPointsOneTime(P, B, cB, cBL);
                pstatis1.Next = Pointsstatis.Next;
                // pstatis1 moves forward by one node after each attachment.
                pstatis1 = pstatis1.Next;
                // T2 is processed before the break, so the range includes both ends. If T2 never
                // appears after pTimesFromTD, the walk goes to the end of the period list.
                if (T1 == T2) break;
            }
            // Puts back the head that holds the combined entries.
            Pointsstatis = pstatis2;
            pTimesToTD = T2;
        }
    }
}
