/*
 * Writes a text report about one monitored structure into richTextBox1. It prints a header for the
 * structure, then one section per monitoring child, grouped by kind in a fixed order: settlement,
 * horizontal displacement, water level, crack, deep displacement, then strut axial force. For each
 * kind it loads that kind's inquiry configuration into m_IqCfg and calls SetUnitAndEcof before
 * walking the children, so units, decimals and scale coefficients match the section. Statistics
 * come from helper calls, and the lines after each call read shared form fields such as MaxV,
 * MinVName, Avs or MaxError, so each call must stay ahead of its reads. The caller's m_IqCfg is
 * saved on entry and restored at the end.
 */
using System;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using System.Runtime.InteropServices;
using System.Drawing.Drawing2D;
using Settlement10x;
using System.Net.Sockets;

namespace Settlement10x
{
    public partial class IqForm : Form
    {
        /// <summary>
        /// pB supplies the header and is passed as the first argument to every statistics helper.
        /// When pBL is non-null, every section loop starts at pBL and breaks after one pass, so
        /// only that child is reported, and only if its BuildingID matches that loop's test. When
        /// pBL is null, each loop starts at pB.NextLayers and follows BNext. The six loop tests (0
        /// or 13, 11, 15, 16, 14, 12) do not overlap, so a child is printed at most once, and the
        /// output is grouped by kind rather than following list order.
        /// </summary>
        void DisplayOneBuildingInformation(Building pB, Building pBL)
        {
            // An empty string is appended here and throughout the method to separate sections, so
            // the report opens with a separator before the header.
            m_pFun.AppendText(richTextBox1, "");
            // nzq is shared by all six loops and is reassigned for each matching child from that
            // child's TimesN, so no value carries over between children.
            int nzq;
            // BuildingID 2 gets a short header with name, support structure and three
            // measurements. Any other ID gets the longer header with structure, foundation,
            // ground, use and layer count.
            if (pB.ThisData.BuildingID == 2)
            {
                // The heading joins the project name and the structure name with a dot, both
                // converted from byte arrays by FromBytesToString.
                InquireString = "基坑名称:" + m_pFun.FromBytesToString(IqCurrentProject.ThisPJ.ProjectName) + "." + m_pFun.FromBytesToString(pB.ThisData.BuildingName);
                m_pFun.AppendText(richTextBox1, InquireString);
                InquireString = "基坑支护结构:" + m_pFun.FromBytesToString(pB.ThisData.StructType);
                m_pFun.AppendText(richTextBox1, InquireString);
                // In this branch MaxSettlementSpeed, MaxSettlement and MaxErrorSettlement are
                // printed under the length, width and depth labels, each with two decimals and a
                // metre suffix. Changing what these fields hold changes this header.
                InquireString = "基坑长度:" + pB.ThisData.MaxSettlementSpeed.ToString("f2") + "m,宽度:" + pB.ThisData.MaxSettlement.ToString("f2") + "m,深度:" + pB.ThisData.MaxErrorSettlement.ToString("f2") + "m."; ;
                m_pFun.AppendText(richTextBox1, InquireString);
            }
            else
            {
                // This header goes through the same project-dot-name join as the ID 2 branch. Only
                // the descriptive lines after it differ.
                InquireString = "建筑物名称:" + m_pFun.FromBytesToString(IqCurrentProject.ThisPJ.ProjectName) + "." + m_pFun.FromBytesToString(pB.ThisData.BuildingName);
                m_pFun.AppendText(richTextBox1, InquireString);
                InquireString = "建筑结构形式:" + m_pFun.FromBytesToString(pB.ThisData.StructType);
                m_pFun.AppendText(richTextBox1, InquireString);
                InquireString = "基础结构形式:" + m_pFun.FromBytesToString(pB.ThisData.BaseType1);
                m_pFun.AppendText(richTextBox1, InquireString);
                InquireString = "地基类型:" + m_pFun.FromBytesToString(pB.ThisData.BaseType2);
                m_pFun.AppendText(richTextBox1, InquireString);
                InquireString = "用途:" + m_pFun.FromBytesToString(pB.ThisData.UseFor);
                m_pFun.AppendText(richTextBox1, InquireString);
                // Layers is printed with plain ToString, with no unit and no formatting.
                InquireString = "层数:" + pB.ThisData.Layers.ToString();
                m_pFun.AppendText(richTextBox1, InquireString);
            }
            m_pFun.AppendText(richTextBox1, "");
            // This status line belongs to the parent pB. Each child section later prints its own
            // status from its own BStatus.
            m_pFun.AppendText(richTextBox1, "监测状态: " + m_pFun.GetABuildingStatus(pB.ThisData.BStatus));

            // The caller's configuration is kept here because every section below overwrites
            // m_IqCfg. It is put back at the end of the method.
            SysCfgIQ OldConfig = m_IqCfg;
            // The settlement section accepts children with ID 0 as well as 13, but both are
            // formatted with configuration 13. SetUnitAndEcof must run right after the load so
            // that fHeightEcof, fSpeedEcof and cSpeedUnit follow the new m_IqCfg.
            m_IqCfg = m_pFun.GetIqSysConfig(m_pSysconfig, 13, 0);
            SetUnitAndEcof(m_IqCfg);

            // Choosing the starting node: pBL if given, else the first child of pB. Every later
            // section repeats this same pattern.
            Building pB1 = pBL;
            if (pB1 == null) pB1 = pB.NextLayers;
            for (; pB1 != null; pB1 = pB1.BNext)
            {
                // Children with any other ID are skipped here. The break test at the loop bottom
                // still runs for them.
                if (pB1.ThisData.BuildingID == 0 || pB1.ThisData.BuildingID == 13)
                {
                    m_pFun.AppendText(richTextBox1, "");

                    string unitdaystring;
                    InquireString = "沉降监测:" + m_pFun.FromBytesToString(pB1.ThisData.BuildingName);
                    m_pFun.AppendText(richTextBox1, InquireString);
                    InquireString = "观测者:" + m_pFun.FromBytesToString(pB1.ThisData.Workers);
                    m_pFun.AppendText(richTextBox1, InquireString);
                    InquireString = "检查者:" + m_pFun.FromBytesToString(pB1.ThisData.Checker);
                    m_pFun.AppendText(richTextBox1, InquireString);
                    InquireString = "使用仪器:" + m_pFun.FromBytesToString(pB1.ThisData.Instrument);
                    m_pFun.AppendText(richTextBox1, InquireString);
                    // PointsNumber is the count actually laid out and DegPointsNumber the designed
                    // count. Both are printed as raw integers with no comparison between them.
                    InquireString = "该建筑物实际布设:" + pB1.ThisData.PointsNumber.ToString() + " 个沉降点，设计要求布设:" + pB1.ThisData.DegPointsNumber.ToString() + " 个沉降点。";
                    m_pFun.AppendText(richTextBox1, InquireString);
                    // cUnitDaysOfPerTime selects the unit word for the design cycle. The same
                    // value is passed to GetDateString2 below, so the cycle and the start and end
                    // dates share one unit setting.
                    unitdaystring = m_pFun.GetTimesUnitString(pB1.ThisData.cUnitDaysOfPerTime);
                    m_pFun.AppendText(richTextBox1, "设计监测周期:" + pB1.ThisData.DaysOfPerTime.ToString() + unitdaystring + ",设计监测期数:" + pB1.ThisData.MeasureTimes.ToString());
                    m_pFun.AppendText(richTextBox1, "监测状态: " + m_pFun.GetABuildingStatus(pB1.ThisData.BStatus));

                    // nzq is one less than TimesN. For example, TimesN = 4 gives nzq = 3, which
                    // prints dates, the mean cycle, the average and all extreme values. TimesN = 2
                    // gives nzq = 1, which prints dates and the average only. TimesN of 1 or 0
                    // gives nzq of 0 or -1, so nothing beyond the status line is printed.
                    nzq = pB1.BuildingTimesDate.ThisTD.TimesN - 1;
                    if (nzq > 0)
                    {
                        // GetBuildingsFirstAndLastDate is called before FirstDate and LastDate are
                        // formatted, so the two date strings refer to this child rather than one
                        // reported earlier.
                        GetBuildingsFirstAndLastDate(pB1);
                        DateString1 = m_pFun.GetDateString2(pB1.ThisData.cUnitDaysOfPerTime, FirstDate, 0);
                        DateString2 = m_pFun.GetDateString2(pB1.ThisData.cUnitDaysOfPerTime, LastDate, 0);
                        InquireString = "沉降监测工作从" + DateString1 + "开始,至" + DateString2 + ",已监测" + nzq.ToString() + "期";
                        m_pFun.AppendText(richTextBox1, InquireString);
                        // TimesN - 2 != 0 is the same as nzq != 1. Inside the nzq > 0 block this
                        // limits the mean actual cycle to children with at least two periods. For
                        // example, TimesN = 3 prints it and TimesN = 2 does not.
                        if (pB1.BuildingTimesDate.ThisTD.TimesN - 2 != 0)
                        {
                            unitdaystring = m_pFun.GetBuildingMeanTimeDate(pB1);
                            m_pFun.AppendText(richTextBox1, "平均实际监测周期:" + unitdaystring);
                        }
                        m_pFun.AppendText(richTextBox1, "");
                        // Both the parent and the child are passed in. AverageH, MaxV, MinV,
                        // MaxVName and MinVName are read after this call, and the average line
                        // below is printed whenever nzq > 0.
                        GetBuildingsMaxAndMinVolume(pB, pB1);
                        // AverageH is formatted with fHeightEcof and iIqHeightDot, and labelled
                        // with the height unit. The extreme values below use iIqSettleDot and the
                        // settle unit instead, even though they share the same coefficient.
                        unitdaystring = m_pFun.MyFloatToStr00(AverageH, fHeightEcof, m_IqCfg.ThisCfg.iIqHeightDot);
                        InquireString = "沉降点平均高程约:" + unitdaystring + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqHeightUnit] + ")";
                        m_pFun.AppendText(richTextBox1, InquireString);

                        // Extremes, speeds and difference pairs need at least two periods. With
                        // nzq = 1 only the dates and the average are shown.
                        if (nzq > 1)
                        {
                            m_pFun.AppendText(richTextBox1, "");
                            m_pFun.AppendText(richTextBox1, "至各个沉降点的最后一期:");
                            unitdaystring = m_pFun.MyFloatToStr00(MaxV, fHeightEcof, m_IqCfg.ThisCfg.iIqSettleDot);
                            // The design value MaxSettlement is always printed with one decimal
                            // and a literal (mm). This is independent of the configured settle
                            // unit, which labels the measured value on the same line.
                            InquireString = "累计沉降量最大的沉降点:" + MaxVName + ", 累计沉降量:" + unitdaystring + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + "),设计为:" + pB1.ThisData.MaxSettlement.ToString("f1") + "(mm).";
                            m_pFun.AppendText(richTextBox1, InquireString);
                            unitdaystring = m_pFun.MyFloatToStr00(MinV, fHeightEcof, m_IqCfg.ThisCfg.iIqSettleDot);
                            InquireString = "累计沉降量最小的沉降点:" + MinVName + ", 累计沉降量:" + unitdaystring + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ").";
                            m_pFun.AppendText(richTextBox1, InquireString);

                            // The speed helper runs after the extremes have been printed, since
                            // MaxV-style fields are read again afterwards. The point names on the
                            // speed lines come from MaxVName and MinVName as they stand after this
                            // call.
                            GetBuildingsLastTimesMaxAndMinSpeed(pB, pB1);
                            m_pFun.AppendText(richTextBox1, "");
                            // Speeds are scaled by the product fSpeedEcof * fHeightEcof and use
                            // iIqSpeedDot decimals. cSpeedUnit is appended as it is, with no
                            // parentheses, unlike the charUnit labels used elsewhere.
                            unitdaystring = m_pFun.MyFloatToStr00(MaxS, fSpeedEcof * fHeightEcof, m_IqCfg.ThisCfg.iIqSpeedDot);
                            InquireString = "最后一期本期最大沉降速度:" + unitdaystring + cSpeedUnit + ", 点名:" + MaxVName + ".";
                            m_pFun.AppendText(richTextBox1, InquireString);
                            unitdaystring = m_pFun.MyFloatToStr00(MinS, fSpeedEcof * fHeightEcof, m_IqCfg.ThisCfg.iIqSpeedDot);
                            InquireString = "最后一期本期最小沉降速度:" + unitdaystring + cSpeedUnit + ", 点名:" + MinVName;
                            m_pFun.AppendText(richTextBox1, InquireString);
                            // Avs is printed as the average rate over the child's points for the
                            // last period. Here it is the last of the three speed lines.
                            unitdaystring = m_pFun.MyFloatToStr00(Avs, fSpeedEcof * fHeightEcof, m_IqCfg.ThisCfg.iIqSpeedDot);
                            InquireString = "该建筑物各点最后一期本期平均沉降变化速率:" + unitdaystring + cSpeedUnit;
                            m_pFun.AppendText(richTextBox1, InquireString);

                            m_pFun.AppendText(richTextBox1, "");
                            // The difference-pair helper runs before MaxError and MinError are
                            // read. Math.Abs drops their sign, so a MaxError of -3.2 prints the
                            // same as 3.2 once scaled. The pair names again come from MaxVName and
                            // MinVName.
                            GetBuildingsLastTimesMaxAndMinError(pB, pB1);
                            unitdaystring = m_pFun.MyFloatToStr00(Math.Abs(MaxError), fHeightEcof, m_IqCfg.ThisCfg.iIqSettleDot);
                            InquireString = "最大累计沉降差的点对:" + MaxVName + ", 累计沉降差:" + unitdaystring + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ").";
                            m_pFun.AppendText(richTextBox1, InquireString);
                            unitdaystring = m_pFun.MyFloatToStr00(Math.Abs(MinError), fHeightEcof, m_IqCfg.ThisCfg.iIqSettleDot);
                            InquireString = "最小累计沉降差的点对:" + MinVName + ", 累计沉降差:" + unitdaystring + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ").";
                            m_pFun.AppendText(richTextBox1, InquireString);
                        }
                    }
                }
                // With a specific pBL, the loop stops after examining that single node even if it
                // did not match. Without pBL, it continues along BNext to the end of the list.
                if (pBL != null) break;
            }

            // The horizontal displacement section reloads configuration 11, so its decimals, units
            // and coefficients can differ from the settlement section above.
            m_IqCfg = m_pFun.GetIqSysConfig(m_pSysconfig, 11, 0);
            SetUnitAndEcof(m_IqCfg);
            pB1 = pBL;
            if (pB1 == null) pB1 = pB.NextLayers;
            for (; pB1 != null; pB1 = pB1.BNext)
            {
                if (pB1.ThisData.BuildingID == 11)
                {
                    m_pFun.AppendText(richTextBox1, "");

                    string unitdaystring;

                    // m_cxyName is cleared for each child so that a suffix from an earlier child
                    // is not reused. A suffix is added only when GetBuildingsPointType returns 1,
                    // and it is built from the configured cIqPointType and that same return value.
                    m_cxyName = "";
                    if(m_pFun.GetBuildingsPointType(pB1)==1)m_cxyName="_"+m_pFun.GetWYType(m_IqCfg.ThisCfg.cIqPointType, m_pFun.GetBuildingsPointType(pB1));
                    // The heading is the child's name plus the optional suffix. The remaining
                    // header lines follow the same pattern as the settlement section.
                    InquireString = "水平位移监测:" + m_pFun.FromBytesToString(pB1.ThisData.BuildingName)+m_cxyName;
                    m_pFun.AppendText(richTextBox1, InquireString);
                    InquireString = "观测者:" + m_pFun.FromBytesToString(pB1.ThisData.Workers);
                    m_pFun.AppendText(richTextBox1, InquireString);
                    InquireString = "检查者:" + m_pFun.FromBytesToString(pB1.ThisData.Checker);
                    m_pFun.AppendText(richTextBox1, InquireString);
                    InquireString = "使用仪器:" + m_pFun.FromBytesToString(pB1.ThisData.Instrument);
                    m_pFun.AppendText(richTextBox1, InquireString);
                    InquireString = "该建筑物实际布设水平位移测点:" + pB1.ThisData.PointsNumber.ToString() + " 个，设计要求布设:" + pB1.ThisData.DegPointsNumber.ToString() + " 个点。";
                    m_pFun.AppendText(richTextBox1, InquireString);
                    unitdaystring = m_pFun.GetTimesUnitString(pB1.ThisData.cUnitDaysOfPerTime);
                    m_pFun.AppendText(richTextBox1, "设计监测周期:" + pB1.ThisData.DaysOfPerTime.ToString() + unitdaystring + ",设计监测期数:" + pB1.ThisData.MeasureTimes.ToString());
                    m_pFun.AppendText(richTextBox1, "监测状态: " + m_pFun.GetABuildingStatus(pB1.ThisData.BStatus));

                    // The period count and its thresholds work as in the settlement section: nzq >
                    // 0 prints dates and the average, and nzq > 1 adds extremes, speeds and
                    // difference pairs.
                    nzq = pB1.BuildingTimesDate.ThisTD.TimesN - 1;
                    if (nzq > 0)
                    {
                        GetBuildingsFirstAndLastDate(pB1);
                        DateString1 = m_pFun.GetDateString2(pB1.ThisData.cUnitDaysOfPerTime, FirstDate, 0);
                        DateString2 = m_pFun.GetDateString2(pB1.ThisData.cUnitDaysOfPerTime, LastDate, 0);
                        InquireString = "水平位移监测工作从" + DateString1 + "开始,至" + DateString2 + ",已监测" + nzq.ToString() + "期";
                        m_pFun.AppendText(richTextBox1, InquireString);
                        // As above, this condition equals nzq != 1, so the mean actual cycle
                        // appears only when at least two periods exist.
                        if (pB1.BuildingTimesDate.ThisTD.TimesN - 2 != 0)
                        {
                            unitdaystring = m_pFun.GetBuildingMeanTimeDate(pB1);
                            m_pFun.AppendText(richTextBox1, "平均实际监测周期:" + unitdaystring);
                        }
                        m_pFun.AppendText(richTextBox1, "");
                        // The same volume helper used for settlement fills the fields here. The
                        // values are labelled as displacement, but the formatting still uses the
                        // height coefficient and the height and settle unit settings from
                        // configuration 11.
                        GetBuildingsMaxAndMinVolume(pB, pB1);
                        unitdaystring = m_pFun.MyFloatToStr00(AverageH, fHeightEcof, m_IqCfg.ThisCfg.iIqHeightDot);
                        InquireString = "水平位移点平均位移:" + unitdaystring + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqHeightUnit] + ")";
                        m_pFun.AppendText(richTextBox1, InquireString);

                        if (nzq > 1)
                        {
                            m_pFun.AppendText(richTextBox1, "");
                            m_pFun.AppendText(richTextBox1, "至各个水平位移测点的最后一期:");
                            unitdaystring = m_pFun.MyFloatToStr00(MaxV, fHeightEcof, m_IqCfg.ThisCfg.iIqSettleDot);
                            // MaxSettlement serves as the design value here too, with one decimal
                            // and a fixed (mm) label.
                            InquireString = "累计水平位移最大的测点:" + MaxVName + ", 累计位移:" + unitdaystring + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + "),设计为:" + pB1.ThisData.MaxSettlement.ToString("f1") + "(mm).";
                            m_pFun.AppendText(richTextBox1, InquireString);
                            unitdaystring = m_pFun.MyFloatToStr00(MinV, fHeightEcof, m_IqCfg.ThisCfg.iIqSettleDot);
                            InquireString = "累计水平位移最小的测点:" + MinVName + ", 累计位移:" + unitdaystring + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ").";
                            m_pFun.AppendText(richTextBox1, InquireString);

                            // The speed lines in this section are scaled the same way as in the
                            // settlement section, using the coefficients loaded from configuration
                            // 11.
                            GetBuildingsLastTimesMaxAndMinSpeed(pB, pB1);
                            m_pFun.AppendText(richTextBox1, "");
                            unitdaystring = m_pFun.MyFloatToStr00(MaxS, fSpeedEcof * fHeightEcof, m_IqCfg.ThisCfg.iIqSpeedDot);
                            InquireString = "最后一期本期最大水平位移速度:" + unitdaystring + cSpeedUnit + ", 点名:" + MaxVName + ".";
                            m_pFun.AppendText(richTextBox1, InquireString);
                            unitdaystring = m_pFun.MyFloatToStr00(MinS, fSpeedEcof * fHeightEcof, m_IqCfg.ThisCfg.iIqSpeedDot);
                            InquireString = "最后一期本期最小水平位移速度:" + unitdaystring + cSpeedUnit + ", 点名:" + MinVName;
                            m_pFun.AppendText(richTextBox1, InquireString);
                            unitdaystring = m_pFun.MyFloatToStr00(Avs, fSpeedEcof * fHeightEcof, m_IqCfg.ThisCfg.iIqSpeedDot);
                            InquireString = "该建筑物各点最后一期本期平均水平位移变化速率:" + unitdaystring + cSpeedUnit;
                            m_pFun.AppendText(richTextBox1, InquireString);

                            m_pFun.AppendText(richTextBox1, "");
                            // The difference-pair block is kept for horizontal displacement. The
                            // water level and crack sections below print no difference pairs.
                            GetBuildingsLastTimesMaxAndMinError(pB, pB1);
                            unitdaystring = m_pFun.MyFloatToStr00(Math.Abs(MaxError), fHeightEcof, m_IqCfg.ThisCfg.iIqSettleDot);
                            InquireString = "最大累计水平位移差的点对:" + MaxVName + ", 累计位移差:" + unitdaystring + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ").";
                            m_pFun.AppendText(richTextBox1, InquireString);
                            unitdaystring = m_pFun.MyFloatToStr00(Math.Abs(MinError), fHeightEcof, m_IqCfg.ThisCfg.iIqSettleDot);
                            InquireString = "最小累计水平位移差的点对:" + MinVName + ", 累计位移差:" + unitdaystring + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ").";
                            m_pFun.AppendText(richTextBox1, InquireString);
                        }
                    }
                }
                // This is the same single-pass rule as the previous loops when pBL is given.
                if (pBL != null) break;
            }



            // The water level section loads configuration 15 before any of its values are
            // formatted.
            m_IqCfg = m_pFun.GetIqSysConfig(m_pSysconfig, 15, 0);
            SetUnitAndEcof(m_IqCfg);
            pB1 = pBL;
            if (pB1 == null) pB1 = pB.NextLayers;
            for (; pB1 != null; pB1 = pB1.BNext)
            {
                // Only children with ID 15 are reported in this section.
                if (pB1.ThisData.BuildingID == 15)
                {
                    m_pFun.AppendText(richTextBox1, "");

                    string unitdaystring;


                    InquireString = "水位监测:" + m_pFun.FromBytesToString(pB1.ThisData.BuildingName);
                    m_pFun.AppendText(richTextBox1, InquireString);
                    InquireString = "观测者:" + m_pFun.FromBytesToString(pB1.ThisData.Workers);
                    m_pFun.AppendText(richTextBox1, InquireString);
                    InquireString = "检查者:" + m_pFun.FromBytesToString(pB1.ThisData.Checker);
                    m_pFun.AppendText(richTextBox1, InquireString);
                    InquireString = "使用仪器:" + m_pFun.FromBytesToString(pB1.ThisData.Instrument);
                    m_pFun.AppendText(richTextBox1, InquireString);
                    InquireString = "该建筑物实际布设水位测点:" + pB1.ThisData.PointsNumber.ToString() + " 个，设计要求布设:" + pB1.ThisData.DegPointsNumber.ToString() + " 个点。";
                    m_pFun.AppendText(richTextBox1, InquireString);
                    unitdaystring = m_pFun.GetTimesUnitString(pB1.ThisData.cUnitDaysOfPerTime);
                    m_pFun.AppendText(richTextBox1, "设计监测周期:" + pB1.ThisData.DaysOfPerTime.ToString() + unitdaystring + ",设计监测期数:" + pB1.ThisData.MeasureTimes.ToString());
                    m_pFun.AppendText(richTextBox1, "监测状态: " + m_pFun.GetABuildingStatus(pB1.ThisData.BStatus));

                    // The water level section uses the same nzq thresholds as the sections above.
                    nzq = pB1.BuildingTimesDate.ThisTD.TimesN - 1;
                    if (nzq > 0)
                    {
                        GetBuildingsFirstAndLastDate(pB1);
                        DateString1 = m_pFun.GetDateString2(pB1.ThisData.cUnitDaysOfPerTime, FirstDate, 0);
                        DateString2 = m_pFun.GetDateString2(pB1.ThisData.cUnitDaysOfPerTime, LastDate, 0);
                        InquireString = "水位监测工作从" + DateString1 + "开始,至" + DateString2 + ",已监测" + nzq.ToString() + "期";
                        m_pFun.AppendText(richTextBox1, InquireString);
                        if (pB1.BuildingTimesDate.ThisTD.TimesN - 2 != 0)
                        {
                            unitdaystring = m_pFun.GetBuildingMeanTimeDate(pB1);
                            m_pFun.AppendText(richTextBox1, "平均实际监测周期:" + unitdaystring);
                        }
                        m_pFun.AppendText(richTextBox1, "");
                        // The common volume helper fills AverageH and the extremes, and they are
                        // reported as water level changes.
                        GetBuildingsMaxAndMinVolume(pB, pB1);
                        unitdaystring = m_pFun.MyFloatToStr00(AverageH, fHeightEcof, m_IqCfg.ThisCfg.iIqHeightDot);
                        InquireString = "水位点平均水位变化:" + unitdaystring + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqHeightUnit] + ")";
                        m_pFun.AppendText(richTextBox1, InquireString);

                        // With two or more periods, this section prints extremes and speeds but
                        // not the MaxError/MinError difference pairs.
                        if (nzq > 1)
                        {
                            m_pFun.AppendText(richTextBox1, "");
                            m_pFun.AppendText(richTextBox1, "至各个水位测点的最后一期:");
                            unitdaystring = m_pFun.MyFloatToStr00(MaxV, fHeightEcof, m_IqCfg.ThisCfg.iIqSettleDot);
                            InquireString = "累计水位变化最大的测点:" + MaxVName + ", 累计变化量:" + unitdaystring + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + "),设计为:" + pB1.ThisData.MaxSettlement.ToString("f1") + "(mm).";
                            m_pFun.AppendText(richTextBox1, InquireString);
                            unitdaystring = m_pFun.MyFloatToStr00(MinV, fHeightEcof, m_IqCfg.ThisCfg.iIqSettleDot);
                            InquireString = "累计水位变化最小的测点:" + MinVName + ", 累计变化量:" + unitdaystring + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ").";
                            m_pFun.AppendText(richTextBox1, InquireString);

                            // The three speed lines read MaxS, MinS and Avs after this call,
                            // scaled by fSpeedEcof * fHeightEcof.
                            GetBuildingsLastTimesMaxAndMinSpeed(pB, pB1);
                            m_pFun.AppendText(richTextBox1, "");
                            unitdaystring = m_pFun.MyFloatToStr00(MaxS, fSpeedEcof * fHeightEcof, m_IqCfg.ThisCfg.iIqSpeedDot);
                            InquireString = "最后一期本期最大水位变化速度:" + unitdaystring + cSpeedUnit + ", 点名:" + MaxVName + ".";
                            m_pFun.AppendText(richTextBox1, InquireString);
                            unitdaystring = m_pFun.MyFloatToStr00(MinS, fSpeedEcof * fHeightEcof, m_IqCfg.ThisCfg.iIqSpeedDot);
                            InquireString = "最后一期本期最小水位变化速度:" + unitdaystring + cSpeedUnit + ", 点名:" + MinVName;
                            m_pFun.AppendText(richTextBox1, InquireString);
                            unitdaystring = m_pFun.MyFloatToStr00(Avs, fSpeedEcof * fHeightEcof, m_IqCfg.ThisCfg.iIqSpeedDot);
                            InquireString = "该建筑物各点最后一期本期平均水位变化速率:" + unitdaystring + cSpeedUnit;
                            m_pFun.AppendText(richTextBox1, InquireString);

                            m_pFun.AppendText(richTextBox1, "");
                        }
                    }
                }
                // Once one matching or non-matching pBL has been examined, this loop ends.
                if (pBL != null) break;
            }

            // The crack section loads configuration 16 and resets the units and coefficients
            // before its loop.
            m_IqCfg = m_pFun.GetIqSysConfig(m_pSysconfig, 16, 0);
            SetUnitAndEcof(m_IqCfg);
            pB1 = pBL;
            if (pB1 == null) pB1 = pB.NextLayers;
            for (; pB1 != null; pB1 = pB1.BNext)
            {
                if (pB1.ThisData.BuildingID == 16)
                {
                    m_pFun.AppendText(richTextBox1, "");

                    string unitdaystring;


                    InquireString = "裂缝监测:" + m_pFun.FromBytesToString(pB1.ThisData.BuildingName);
                    m_pFun.AppendText(richTextBox1, InquireString);
                    InquireString = "观测者:" + m_pFun.FromBytesToString(pB1.ThisData.Workers);
                    m_pFun.AppendText(richTextBox1, InquireString);
                    InquireString = "检查者:" + m_pFun.FromBytesToString(pB1.ThisData.Checker);
                    m_pFun.AppendText(richTextBox1, InquireString);
                    InquireString = "使用仪器:" + m_pFun.FromBytesToString(pB1.ThisData.Instrument);
                    m_pFun.AppendText(richTextBox1, InquireString);
                    InquireString = "该建筑物实际布设裂缝测点:" + pB1.ThisData.PointsNumber.ToString() + " 个，设计要求布设:" + pB1.ThisData.DegPointsNumber.ToString() + " 个点。";
                    m_pFun.AppendText(richTextBox1, InquireString);
                    unitdaystring = m_pFun.GetTimesUnitString(pB1.ThisData.cUnitDaysOfPerTime);
                    m_pFun.AppendText(richTextBox1, "设计监测周期:" + pB1.ThisData.DaysOfPerTime.ToString() + unitdaystring + ",设计监测期数:" + pB1.ThisData.MeasureTimes.ToString());
                    m_pFun.AppendText(richTextBox1, "监测状态: " + m_pFun.GetABuildingStatus(pB1.ThisData.BStatus));

                    // The crack section uses the same period count and thresholds.
                    nzq = pB1.BuildingTimesDate.ThisTD.TimesN - 1;
                    if (nzq > 0)
                    {
                        GetBuildingsFirstAndLastDate(pB1);
                        DateString1 = m_pFun.GetDateString2(pB1.ThisData.cUnitDaysOfPerTime, FirstDate, 0);
                        DateString2 = m_pFun.GetDateString2(pB1.ThisData.cUnitDaysOfPerTime, LastDate, 0);
                        InquireString = "裂缝监测工作从" + DateString1 + "开始,至" + DateString2 + ",已监测" + nzq.ToString() + "期";
                        m_pFun.AppendText(richTextBox1, InquireString);
                        if (pB1.BuildingTimesDate.ThisTD.TimesN - 2 != 0)
                        {
                            unitdaystring = m_pFun.GetBuildingMeanTimeDate(pB1);
                            m_pFun.AppendText(richTextBox1, "平均实际监测周期:" + unitdaystring);
                        }
                        m_pFun.AppendText(richTextBox1, "");
                        // AverageH is labelled as the average crack width and still uses
                        // iIqHeightDot and the height unit.
                        GetBuildingsMaxAndMinVolume(pB, pB1);
                        unitdaystring = m_pFun.MyFloatToStr00(AverageH, fHeightEcof, m_IqCfg.ThisCfg.iIqHeightDot);
                        InquireString = "裂缝测点平均宽度:" + unitdaystring + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqHeightUnit] + ")";
                        m_pFun.AppendText(richTextBox1, InquireString);

                        if (nzq > 1)
                        {
                            m_pFun.AppendText(richTextBox1, "");
                            m_pFun.AppendText(richTextBox1, "至各个裂缝测点的最后一期:");
                            unitdaystring = m_pFun.MyFloatToStr00(MaxV, fHeightEcof, m_IqCfg.ThisCfg.iIqSettleDot);
                            InquireString = "累计裂缝变化最大的测点:" + MaxVName + ", 累计开裂:" + unitdaystring + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + "),设计为:" + pB1.ThisData.MaxSettlement.ToString("f1") + "(mm).";
                            m_pFun.AppendText(richTextBox1, InquireString);
                            unitdaystring = m_pFun.MyFloatToStr00(MinV, fHeightEcof, m_IqCfg.ThisCfg.iIqSettleDot);
                            InquireString = "累计裂缝变化最小的测点:" + MinVName + ", 累计开裂:" + unitdaystring + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ").";
                            m_pFun.AppendText(richTextBox1, InquireString);

                            // This section prints three speed lines and a trailing separator, with
                            // no difference-pair block.
                            GetBuildingsLastTimesMaxAndMinSpeed(pB, pB1);
                            m_pFun.AppendText(richTextBox1, "");
                            unitdaystring = m_pFun.MyFloatToStr00(MaxS, fSpeedEcof * fHeightEcof, m_IqCfg.ThisCfg.iIqSpeedDot);
                            InquireString = "最后一期最大本期裂缝开裂速度:" + unitdaystring + cSpeedUnit + ", 点名:" + MaxVName + ".";
                            m_pFun.AppendText(richTextBox1, InquireString);
                            unitdaystring = m_pFun.MyFloatToStr00(MinS, fSpeedEcof * fHeightEcof, m_IqCfg.ThisCfg.iIqSpeedDot);
                            InquireString = "最后一期最小本期裂缝开裂速度:" + unitdaystring + cSpeedUnit + ", 点名:" + MinVName;
                            m_pFun.AppendText(richTextBox1, InquireString);
                            unitdaystring = m_pFun.MyFloatToStr00(Avs, fSpeedEcof * fHeightEcof, m_IqCfg.ThisCfg.iIqSpeedDot);
                            InquireString = "该建筑物各点最后一期平均本期裂缝变化速率:" + unitdaystring + cSpeedUnit;
                            m_pFun.AppendText(richTextBox1, InquireString);

                            m_pFun.AppendText(richTextBox1, "");
                        }
                    }
                }
                if (pBL != null) break;
            }

            // The deep displacement section loads configuration 14 before any of its values are
            // formatted.
            m_IqCfg = m_pFun.GetIqSysConfig(m_pSysconfig, 14, 0);
            SetUnitAndEcof(m_IqCfg);
            pB1 = pBL;
            if (pB1 == null) pB1 = pB.NextLayers;
            for (; pB1 != null; pB1 = pB1.BNext)
            {
                if (pB1.ThisData.BuildingID == 14)
                {
                    m_pFun.AppendText(richTextBox1, "");

                    string unitdaystring;


                    InquireString = "深层位移监测:" + m_pFun.FromBytesToString(pB1.ThisData.BuildingName);
                    m_pFun.AppendText(richTextBox1, InquireString);
                    InquireString = "观测者:" + m_pFun.FromBytesToString(pB1.ThisData.Workers);
                    m_pFun.AppendText(richTextBox1, InquireString);
                    InquireString = "检查者:" + m_pFun.FromBytesToString(pB1.ThisData.Checker);
                    m_pFun.AppendText(richTextBox1, InquireString);
                    InquireString = "使用仪器:" + m_pFun.FromBytesToString(pB1.ThisData.Instrument);
                    m_pFun.AppendText(richTextBox1, InquireString);
                    InquireString = "该建筑物实际布设深层位移测点:" + pB1.ThisData.PointsNumber.ToString() + " 个，设计要求布设:" + pB1.ThisData.DegPointsNumber.ToString() + " 个点。";
                    m_pFun.AppendText(richTextBox1, InquireString);
                    unitdaystring = m_pFun.GetTimesUnitString(pB1.ThisData.cUnitDaysOfPerTime);
                    m_pFun.AppendText(richTextBox1, "设计监测周期:" + pB1.ThisData.DaysOfPerTime.ToString() + unitdaystring + ",设计监测期数:" + pB1.ThisData.MeasureTimes.ToString());
                    m_pFun.AppendText(richTextBox1, "监测状态: " + m_pFun.GetABuildingStatus(pB1.ThisData.BStatus));

                    // The dates and the mean cycle follow the same nzq rules as the other
                    // sections.
                    nzq = pB1.BuildingTimesDate.ThisTD.TimesN - 1;
                    if (nzq > 0)
                    {
                        GetBuildingsFirstAndLastDate(pB1);
                        DateString1 = m_pFun.GetDateString2(pB1.ThisData.cUnitDaysOfPerTime, FirstDate, 0);
                        DateString2 = m_pFun.GetDateString2(pB1.ThisData.cUnitDaysOfPerTime, LastDate, 0);
                        InquireString = "深层位移监测工作从" + DateString1 + "开始,至" + DateString2 + ",已监测" + nzq.ToString() + "期";
                        m_pFun.AppendText(richTextBox1, InquireString);
                        if (pB1.BuildingTimesDate.ThisTD.TimesN - 2 != 0)
                        {
                            unitdaystring = m_pFun.GetBuildingMeanTimeDate(pB1);
                            m_pFun.AppendText(richTextBox1, "平均实际监测周期:" + unitdaystring);
                        }
                        m_pFun.AppendText(richTextBox1, "");
                        // Deep displacement uses its own volume helper,
                        // GetBuildingsSCWYMaxAndMinVolume, and prints no average line. Only MaxV,
                        // MinV and their names are read after it, and only when nzq > 1.
                        GetBuildingsSCWYMaxAndMinVolume(pB, pB1);
                        if (nzq > 1)
                        {
                            m_pFun.AppendText(richTextBox1, "");
                            m_pFun.AppendText(richTextBox1, "至各个深层位移测点的最后一期:");
                            unitdaystring = m_pFun.MyFloatToStr00(MaxV, fHeightEcof, m_IqCfg.ThisCfg.iIqSettleDot);
                            // Unlike the other sections, MaxSettlement is printed here with plain
                            // ToString rather than "f1", so its decimals depend on the stored
                            // value.
                            InquireString = "累计深层位移最大的测点:" + MaxVName + ", 累计位移:" + unitdaystring + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + "),设计为:" + pB1.ThisData.MaxSettlement .ToString()+ "(mm).";
                            m_pFun.AppendText(richTextBox1, InquireString);
                            unitdaystring = m_pFun.MyFloatToStr00(MinV, fHeightEcof, m_IqCfg.ThisCfg.iIqSettleDot);
                            InquireString = "累计深层位移最小的测点:" + MinVName + ", 累计位移:" + unitdaystring + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ").";
                            m_pFun.AppendText(richTextBox1, InquireString);

                            // The deep displacement speed helper is followed by only two speed
                            // lines. Avs is not printed here, and there is no difference-pair
                            // block.
                            GetBuildingsSCWYLastTimesMaxAndMinSpeed(pB, pB1);
                            m_pFun.AppendText(richTextBox1, "");
                            unitdaystring = m_pFun.MyFloatToStr00(MaxS, fSpeedEcof * fHeightEcof, m_IqCfg.ThisCfg.iIqSpeedDot);
                            InquireString = "最后一期最大本期深层位移速度:" + unitdaystring + cSpeedUnit + ", 点名:" + MaxVName + ".";
                            m_pFun.AppendText(richTextBox1, InquireString);
                            unitdaystring = m_pFun.MyFloatToStr00(MinS, fSpeedEcof * fHeightEcof, m_IqCfg.ThisCfg.iIqSpeedDot);
                            InquireString = "最后一期最小本期深层位移速度:" + unitdaystring + cSpeedUnit + ", 点名:" + MinVName ;
                            m_pFun.AppendText(richTextBox1, InquireString);
                            m_pFun.AppendText(richTextBox1, "");
                        }
                    }
                }
                if (pBL != null) break;
            }

            // The strut axial force section is the last one and loads configuration 12.
            m_IqCfg = m_pFun.GetIqSysConfig(m_pSysconfig, 12, 0);
            SetUnitAndEcof(m_IqCfg);
            pB1 = pBL;
            if (pB1 == null) pB1 = pB.NextLayers;
            for (; pB1 != null; pB1 = pB1.BNext)
            {
                if (pB1.ThisData.BuildingID == 12)
                {
                    m_pFun.AppendText(richTextBox1, "");

                    string unitdaystring;


                    InquireString = "支撑轴力监测:" + m_pFun.FromBytesToString(pB1.ThisData.BuildingName);
                    m_pFun.AppendText(richTextBox1, InquireString);
                    InquireString = "观测者:" + m_pFun.FromBytesToString(pB1.ThisData.Workers);
                    m_pFun.AppendText(richTextBox1, InquireString);
                    InquireString = "检查者:" + m_pFun.FromBytesToString(pB1.ThisData.Checker);
                    m_pFun.AppendText(richTextBox1, InquireString);
                    InquireString = "使用仪器:" + m_pFun.FromBytesToString(pB1.ThisData.Instrument);
                    m_pFun.AppendText(richTextBox1, InquireString);
                    InquireString = "该建筑物实际布设支撑轴力测点:" + pB1.ThisData.PointsNumber.ToString() + " 个，设计要求布设:" + pB1.ThisData.DegPointsNumber.ToString() + " 个点。";
                    m_pFun.AppendText(richTextBox1, InquireString);
                    unitdaystring = m_pFun.GetTimesUnitString(pB1.ThisData.cUnitDaysOfPerTime);
                    m_pFun.AppendText(richTextBox1, "设计监测周期:" + pB1.ThisData.DaysOfPerTime.ToString() + unitdaystring + ",设计监测期数:" + pB1.ThisData.MeasureTimes.ToString());
                    m_pFun.AppendText(richTextBox1, "监测状态: " + m_pFun.GetABuildingStatus(pB1.ThisData.BStatus));

                    // Here nzq still controls the dates and the mean cycle. However, the first
                    // extremes block below depends only on nzq > 0.
                    nzq = pB1.BuildingTimesDate.ThisTD.TimesN - 1;
                    if (nzq > 0)
                    {
                        GetBuildingsFirstAndLastDate(pB1);
                        DateString1 = m_pFun.GetDateString2(pB1.ThisData.cUnitDaysOfPerTime, FirstDate, 0);
                        DateString2 = m_pFun.GetDateString2(pB1.ThisData.cUnitDaysOfPerTime, LastDate, 0);
                        InquireString = "支撑轴力监测工作从" + DateString1 + "开始,至" + DateString2 + ",已监测" + nzq.ToString() + "期";
                        m_pFun.AppendText(richTextBox1, InquireString);
                        if (pB1.BuildingTimesDate.ThisTD.TimesN - 2 != 0)
                        {
                            unitdaystring = m_pFun.GetBuildingMeanTimeDate(pB1);
                            m_pFun.AppendText(richTextBox1, "平均实际监测周期:" + unitdaystring);
                        }
                        m_pFun.AppendText(richTextBox1, "");
                        // Mode 0 of GetBuildingsZCZLMaxAndMinVolume fills MaxV, MinV and their
                        // names for the lines printed right after it. Unlike the other sections,
                        // these extremes appear as soon as one period exists, so nzq = 1 still
                        // prints them.
                        GetBuildingsZCZLMaxAndMinVolume(pB, pB1,0);
                        m_pFun.AppendText(richTextBox1, "");
                        m_pFun.AppendText(richTextBox1, "至各个支撑轴力测点的最后一期:");
                        unitdaystring = m_pFun.MyFloatToStr00(MaxV, fHeightEcof, m_IqCfg.ThisCfg.iIqSettleDot);
                        // The measured values reuse the settle decimals and settle unit from
                        // configuration 12, and the design value is printed with one decimal and a
                        // fixed (mm) label.
                        InquireString = "累计支撑轴力最大的测点:" + MaxVName + ", 累计位移:" + unitdaystring + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + "),设计为:" + pB1.ThisData.MaxSettlement.ToString("f1") + "(mm).";
                        m_pFun.AppendText(richTextBox1, InquireString);
                        unitdaystring = m_pFun.MyFloatToStr00(MinV, fHeightEcof, m_IqCfg.ThisCfg.iIqSettleDot);
                        InquireString = "累计支撑轴力最小的测点:" + MinVName + ", 累计位移:" + unitdaystring + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ").";
                        m_pFun.AppendText(richTextBox1, InquireString);

                        m_pFun.AppendText(richTextBox1, "");
                        if (nzq > 1)
                        {
                            // The call with 2 overwrites the MaxV and MinV fields used by the
                            // previous two lines. Each pair of lines must therefore stay right
                            // after its own call, or they would print values from another mode.
                            GetBuildingsZCZLMaxAndMinVolume(pB, pB1,2);
                            unitdaystring = m_pFun.MyFloatToStr00(MaxV, fHeightEcof, m_IqCfg.ThisCfg.iIqSettleDot);
                            InquireString = "最大累计支撑轴力变化:" + unitdaystring + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + "), 点名:" + MaxVName + ".";
                            m_pFun.AppendText(richTextBox1, InquireString);
                            unitdaystring = m_pFun.MyFloatToStr00(MinV, fHeightEcof, m_IqCfg.ThisCfg.iIqSettleDot);
                            InquireString = "最小累计支撑轴力变化:" + unitdaystring + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + "), 点名:" + MinVName;
                            m_pFun.AppendText(richTextBox1, InquireString);
                            // The call with 1 overwrites the same fields again, for the
                            // last-period lines that follow. The section ends without a trailing
                            // separator.
                            GetBuildingsZCZLMaxAndMinVolume(pB, pB1, 1);
                            unitdaystring = m_pFun.MyFloatToStr00(MaxV, fHeightEcof, m_IqCfg.ThisCfg.iIqSettleDot);
                            InquireString = "最后一期最大本期支撑轴力变化:" + unitdaystring + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + "), 点名:" + MaxVName + ".";
                            m_pFun.AppendText(richTextBox1, InquireString);
                            unitdaystring = m_pFun.MyFloatToStr00(MinV, fHeightEcof, m_IqCfg.ThisCfg.iIqSettleDot);
                            InquireString = "最后一期最小本期支撑轴力变化:" + unitdaystring + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + "), 点名:" + MinVName;
                            m_pFun.AppendText(richTextBox1, InquireString);
                        }
                    }
                }
                // With pBL set, this final loop also examines only one node, and then the method
                // moves on to restore the configuration.
                if (pBL != null) break;
            }
            // The configuration saved on entry is restored so that callers see the same m_IqCfg
            // they had before. Note that SetUnitAndEcof is not called again, so the unit and
            // coefficient fields still reflect configuration 12.
            m_IqCfg = OldConfig;
        }
    }
}
