/*
 * Builds a plain-text project summary in richTextBox1, appending one line at a time through
 * m_pFun.AppendText. It prints the project's header fields and point counts, then one block for
 * each monitoring category in a fixed order: settlement, horizontal displacement, water level,
 * crack, deep displacement and strut axial force. Each block is gated by the count GetMaxTataTimes
 * returns for that category. Each block loads that category's config into m_IqCfg and calls
 * SetUnitAndEcof, then calls helpers whose results sit in shared form fields (FirstDate, LastDate,
 * AverageH, MaxV, MinV, MaxVName, MinVName, MaxS, MinS, Avs, MaxError, MinError). Each helper must
 * therefore run before the lines that format its fields. The caller's m_IqCfg is saved on entry
 * and restored as the last step.
 */
using System;
using System.Windows.Forms;
using MySql.Data.MySqlClient;

namespace Settlement10x
{
  public partial class IqForm : System.Windows.Forms.Form
  {
    /// <summary>
    /// Writes the whole summary for PJ into richTextBox1 and returns nothing. It reads PJ.ThisPJ
    /// for the header and passes PJ to every count, date and extreme helper. Several form fields
    /// (InquireString, DateString1, DateString2, m_aPub, m_IqCfg and the result fields) are
    /// overwritten along the way.
    /// </summary>
    private void DisplayProjectInformation(TSTProject PJ)
    {
      // Holds the formatted number for the line being built. It is reassigned before each use, so
      // no value carries from one printed line to the next.
      string StringXX = "";

      // Loop index for the three point-count lines printed further down.
      int j;
      // Count buffer filled by GetTotalNumsOfProject. Only slots 0 to 3 are read here: slot 3 for
      // working base points and slots 0 to 2 in the loop.
      int[] n = new int[20];
      // Period count for the category being printed. A value of 0 skips the whole block, 1 prints
      // only the date range (plus the average line where a block has one), and more than 1 adds
      // the extreme-value lines.
      int Time01;

      // Title line, then ThisTateString, then an empty line that acts as a blank separator in the
      // text box.
      m_pFun.AppendText(richTextBox1, "工程概况查询结果:");
      m_pFun.AppendText(richTextBox1, ThisTateString);
      m_pFun.AppendText(richTextBox1, "");

      // ---------------------------------------------------------------------

      InquireString = "工程名:" + m_pFun.FromBytesToString(PJ.ThisPJ.ProjectName);
      // Each header field is stored as bytes in PJ.ThisPJ and converted with FromBytesToString
      // before being prefixed with its label.
      m_pFun.AppendText(richTextBox1, InquireString);
      InquireString = "工程地点:" + m_pFun.FromBytesToString(PJ.ThisPJ.SetName);
      m_pFun.AppendText(richTextBox1, InquireString);
      InquireString = "建设单位:" + m_pFun.FromBytesToString(PJ.ThisPJ.BuildUnit);
      m_pFun.AppendText(richTextBox1, InquireString);
      InquireString = "设计单位:" + m_pFun.FromBytesToString(PJ.ThisPJ.DesignUnit);
      m_pFun.AppendText(richTextBox1, InquireString);
      InquireString = "项目负责人:"+ m_pFun.FromBytesToString(PJ.ThisPJ.Workers);
      m_pFun.AppendText(richTextBox1, InquireString);
      InquireString = "项目编号:" + m_pFun.FromBytesToString(PJ.ThisPJ.ProjectID);
      m_pFun.AppendText(richTextBox1, InquireString);
      InquireString = "监测日期:" + m_pFun.FromBytesToString(PJ.ThisPJ.MeasureDate);
      m_pFun.AppendText(richTextBox1, InquireString);
      // The status line is built from PJ.ThisPJ.Status through GetABuildingStatus instead of a
      // byte-string conversion, and it is appended directly without InquireString.
      m_pFun.AppendText(richTextBox1, "项目监测状态: " + m_pFun.GetABuildingStatus(PJ.ThisPJ.Status));

      // -------------------------------------------------------------------- 

      m_pFun.GetTotalNumsOfProject(PJ, 3, n);
      // The base-point line appears only when n[3] is positive, and it reports one fewer than
      // n[3]. For example, n[3] = 4 prints 3 working base points, and n[3] = 1 prints 0. The
      // stability-check period count comes from GetBaseMaxTataTimes, not from n.
      if (n[3] > 0)
      {
         InquireString="沉降监测过程中使用" + (n[3] - 1).ToString() + "个工作基点,"
                        + "并进行了 " + m_pFun.GetBaseMaxTataTimes(PJ).ToString() + "期稳定性检测.";
         m_pFun.AppendText(richTextBox1, InquireString);
      }
      // This blank separator is appended whether or not the base-point line was printed.
      m_pFun.AppendText(richTextBox1, "");

      // -------------------------------------------------------------------

      for (j=0; j<3; j++)
      {
        // GetTotalNumsOfProject is called again for each j with the same buffer, and only slot
        // n[j] is tested afterwards. Each category line depends only on the call made for its own
        // index.
        m_pFun.GetTotalNumsOfProject(PJ, j, n);
        if (n[j] > 0)
        {
           // GetTotalNumsString receives the index and the whole buffer, and its text is kept in
           // m_aPub before being appended. Categories with a zero count produce no line at all.
           m_aPub=m_pFun.GetTotalNumsString(j, n);
           m_pFun.AppendText(richTextBox1, m_aPub);
        }
      }

      // ---------------------------------------------------------------------

      m_pFun.AppendText(richTextBox1, "");
      // This design-date line reads the same PJ.ThisPJ.MeasureDate field as the monitoring-date
      // line in the header, so both lines show identical text.
      InquireString = "设计监测日期:" + m_pFun.FromBytesToString(PJ.ThisPJ.MeasureDate);
      m_pFun.AppendText(richTextBox1, InquireString);
      m_pFun.AppendText(richTextBox1, "");

      // =====================================================================

      SysCfgIQ p = m_IqCfg;

      // 沉降
      m_IqCfg = m_pFun.GetIqSysConfig(m_pSysconfig, 13, 0);
      // The caller's m_IqCfg, saved in p just above, is replaced here by the settlement config and
      // put back only after the last block. SetUnitAndEcof runs on the fresh config ahead of every
      // formatting call in this block, which reads fHeightEcof, fSpeedEcof, cSpeedUnit and the
      // m_IqCfg.ThisCfg digit and unit indices.
      SetUnitAndEcof(m_IqCfg);
      Time01 = m_pFun.GetMaxTataTimes(PJ, 13);
      if (Time01 > 0)
      {
         // GetProjectsFirstAndLastDate leaves its results in FirstDate and LastDate, so it must
         // run before the two GetDateString2 calls that read them.
         GetProjectsFirstAndLastDate(PJ, 13);
         DateString1 = m_pFun.GetDateString2(0, FirstDate, 0);
         DateString2 = m_pFun.GetDateString2(0, LastDate, 0);

         InquireString = "沉降监测工作从" + DateString1 + "开始,至"
                          + DateString2 + ",监测次数最多的建筑物已监测" + Time01.ToString() + "期";
         m_pFun.AppendText(richTextBox1, InquireString);
         m_pFun.AppendText(richTextBox1, "");

         // The average line uses the height digit count and the height unit index. The extreme
         // lines below switch to the settle digit count and unit, so one block can show different
         // precisions.
         GetProjectsMaxAndMinVolume(PJ,13);
         StringXX = m_pFun.MyFloatToStr00(AverageH, fHeightEcof, m_IqCfg.ThisCfg.iIqHeightDot);
         InquireString = "沉降点平均高程约:" + StringXX + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqHeightUnit] + ")";
         m_pFun.AppendText(richTextBox1, InquireString);

         // Extremes are only printed when some building has at least two periods. With one period
         // the block ends after the average line.
         if (Time01 > 1)
         {
          InquireString = "至各个沉降点的最后一期:";
          m_pFun.AppendText(richTextBox1, InquireString);

          // MaxV, MinV, MaxVName and MinVName here are the values left by
          // GetProjectsMaxAndMinVolume above.
          StringXX = m_pFun.MyFloatToStr00(MaxV, fHeightEcof, m_IqCfg.ThisCfg.iIqSettleDot);
          InquireString = "累计沉降量最大的沉降点:" + MaxVName + ", 累计沉降量:" + StringXX
                          + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ").";
          m_pFun.AppendText(richTextBox1, InquireString);

          StringXX = m_pFun.MyFloatToStr00(MinV, fHeightEcof, m_IqCfg.ThisCfg.iIqSettleDot);
          InquireString = "累计沉降量最小的沉降点:" + MinVName + ", 累计沉降量:" + StringXX
                         + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ").";
          m_pFun.AppendText(richTextBox1, InquireString);

          // After this call, MaxS, MinS and Avs hold the last-period speeds. The point names
          // printed beside them are read from MaxVName and MinVName as they stand after this call.
          GetProjectsLastTimesMaxAndMinSpeed(PJ,13);
          // Speeds are formatted with the product of the two factors as the scale argument. For
          // example, factors 1000 and 0.5 pass 500. The unit comes from cSpeedUnit rather than
          // from charUnit.
          StringXX = m_pFun.MyFloatToStr00(MaxS, fSpeedEcof * fHeightEcof, m_IqCfg.ThisCfg.iIqSpeedDot);
          InquireString = "最后一期本期最大沉降速度:" + StringXX + cSpeedUnit + ", 点名:"
                           + MaxVName + ".";
          m_pFun.AppendText(richTextBox1, InquireString);

          StringXX = m_pFun.MyFloatToStr00(MinS, fSpeedEcof * fHeightEcof, m_IqCfg.ThisCfg.iIqSpeedDot);
          InquireString = "最后一期本期最小沉降速度:" + StringXX + cSpeedUnit + ", 点名:"
                           + MinVName;
          m_pFun.AppendText(richTextBox1, InquireString);

          StringXX = m_pFun.MyFloatToStr00(Avs, fSpeedEcof * fHeightEcof, m_IqCfg.ThisCfg.iIqSpeedDot);
          InquireString = "该地区最后一期本期平均沉降变化速率:" + StringXX + cSpeedUnit;
          m_pFun.AppendText(richTextBox1, InquireString);
          m_pFun.AppendText(richTextBox1, "");

          // For settlement, the pair differences are printed as magnitudes through Math.Abs, so a
          // MaxError of -3.2 shows as 3.2. The point-pair label is again read from MaxVName and
          // MinVName.
          GetProjectsLastTimesMaxAndMinError(PJ,13);
          StringXX = m_pFun.MyFloatToStr00(Math.Abs(MaxError), fHeightEcof, m_IqCfg.ThisCfg.iIqSettleDot);
          InquireString = "工程最大累计沉降差点对:" + MaxVName + ", 累计沉降差:" + StringXX
                         + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ").";
          m_pFun.AppendText(richTextBox1, InquireString);

          StringXX = m_pFun.MyFloatToStr00(Math.Abs(MinError), fHeightEcof, m_IqCfg.ThisCfg.iIqSettleDot);
          InquireString = "工程最小累计沉降差点对:" + MinVName + ", 累计沉降差:" + StringXX
                         + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ").";
          m_pFun.AppendText(richTextBox1, InquireString);

          m_pFun.AppendText(richTextBox1, "");
        }
      }

      // ---------------------------------------------------------------------

      // 水平位移
      m_IqCfg = m_pFun.GetIqSysConfig(m_pSysconfig, 11, 0);
      // Same sequence as the settlement block, but with the horizontal displacement config.
      // fHeightEcof and the digit counts now come from this config, not from the previous block.
      SetUnitAndEcof(m_IqCfg);
      Time01 = m_pFun.GetMaxTataTimes(PJ, 11);
      if (Time01 > 0)
      {
         GetProjectsFirstAndLastDate(PJ, 11);
         DateString1 = m_pFun.GetDateString2(0, FirstDate, 0);
         DateString2 = m_pFun.GetDateString2(0, LastDate, 0);

         // The date range and period count must be produced before the average line, which depends
         // on GetProjectsMaxAndMinVolume being called next.
         InquireString = "水平位移监测工作从" + DateString1 + "开始,至" + DateString2 + ",监测次数最多的建筑物已监测" + Time01.ToString() + "期";
         m_pFun.AppendText(richTextBox1, InquireString);
         m_pFun.AppendText(richTextBox1, "");

         GetProjectsMaxAndMinVolume(PJ,11);
         StringXX = m_pFun.MyFloatToStr00(AverageH, fHeightEcof, m_IqCfg.ThisCfg.iIqHeightDot);
         InquireString="水平位移点平均位移变化量:" + StringXX + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqHeightUnit] + ")";
         m_pFun.AppendText(richTextBox1, InquireString);

         // At two or more periods this block prints the cumulative extremes, the last-period
         // speeds and the point-pair differences, in the same order as settlement.
         if (Time01 > 1)
         {
          InquireString = "至各个水平位移点的最后一期:";
          m_pFun.AppendText(richTextBox1, InquireString);

          StringXX = m_pFun.MyFloatToStr00(MaxV, fHeightEcof, m_IqCfg.ThisCfg.iIqSettleDot);
          InquireString = "累计水平位移量最大的测点:" + MaxVName + ", 累计水平位移量:" + StringXX
                          + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ").";
          m_pFun.AppendText(richTextBox1, InquireString);

          StringXX = m_pFun.MyFloatToStr00(MinV, fHeightEcof, m_IqCfg.ThisCfg.iIqSettleDot);
          InquireString = "累计水平位移量最小的测点:" + MinVName + ", 累计水平位移量:" + StringXX
                         + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ").";
          m_pFun.AppendText(richTextBox1, InquireString);

          // GetProjectsLastTimesMaxAndMinSpeed overwrites the shared speed fields set for the
          // settlement block, so its values reflect only this category.
          GetProjectsLastTimesMaxAndMinSpeed(PJ,11);
          StringXX = m_pFun.MyFloatToStr00(MaxS, fSpeedEcof * fHeightEcof, m_IqCfg.ThisCfg.iIqSpeedDot);
          InquireString = "最后一期本期最大水平位移速度:" + StringXX + cSpeedUnit + ", 点名:"
                           + MaxVName + ".";
          m_pFun.AppendText(richTextBox1, InquireString);

          StringXX = m_pFun.MyFloatToStr00(MinS, fSpeedEcof * fHeightEcof, m_IqCfg.ThisCfg.iIqSpeedDot);
          InquireString = "最后一期本期最小水平位移速度:" + StringXX + cSpeedUnit + ", 点名:"
                           + MinVName;
          m_pFun.AppendText(richTextBox1, InquireString);

          StringXX = m_pFun.MyFloatToStr00(Avs, fSpeedEcof * fHeightEcof, m_IqCfg.ThisCfg.iIqSpeedDot);
          InquireString = "该工程最后一期本期平均水平位移变化速率:" + StringXX + cSpeedUnit;
          m_pFun.AppendText(richTextBox1, InquireString);
          m_pFun.AppendText(richTextBox1, "");

          GetProjectsLastTimesMaxAndMinError(PJ,11);
          // Unlike the settlement block, MaxError and MinError are formatted without Math.Abs
          // here, so negative differences keep their sign.
          StringXX = m_pFun.MyFloatToStr00(MaxError, fHeightEcof, m_IqCfg.ThisCfg.iIqSettleDot);
          InquireString = "工程最大累计水平位移差点对:" + MaxVName + ", 累计水平位移差:" + StringXX
                         + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ").";
          m_pFun.AppendText(richTextBox1, InquireString);

          StringXX = m_pFun.MyFloatToStr00(MinError, fHeightEcof, m_IqCfg.ThisCfg.iIqSettleDot);
          InquireString = "工程最小累计水平位移差点对:" + MinVName + ", 累计水平位移差:" + StringXX
                         + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ").";
          m_pFun.AppendText(richTextBox1, InquireString);

          m_pFun.AppendText(richTextBox1, "");
        }
      }

      // ---------------------------------------------------------------------

      // 水位
      m_IqCfg = m_pFun.GetIqSysConfig(m_pSysconfig, 15, 0);
      // The water level block reuses the same gating and helpers but has no point-pair difference
      // section. Its block ends after the average speed line.
      SetUnitAndEcof(m_IqCfg);
      Time01 = m_pFun.GetMaxTataTimes(PJ, 15);
      if (Time01 > 0)
      {
        GetProjectsFirstAndLastDate(PJ,15);
        DateString1 = m_pFun.GetDateString2(0, FirstDate, 0);
        DateString2 = m_pFun.GetDateString2(0, LastDate, 0);

        // This heading prints the period count without the building qualifier used by the
        // settlement, horizontal and crack headings.
        InquireString = "水位监测工作从" + DateString1 + "开始,至" + DateString2 + ",已监测" + Time01.ToString() + "期";
        m_pFun.AppendText(richTextBox1, InquireString);
        m_pFun.AppendText(richTextBox1, "");

        GetProjectsMaxAndMinVolume(PJ,15);
        StringXX = m_pFun.MyFloatToStr00(AverageH, fHeightEcof, m_IqCfg.ThisCfg.iIqHeightDot);
        InquireString = "水位点平均水位变化:" + StringXX + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqHeightUnit] + ")";
        m_pFun.AppendText(richTextBox1, InquireString);
        
        // With only one period the block prints the date range and average change, then stops.
        if (Time01 > 1)
        {
          InquireString = "至各个水位点的最后一期:";
          m_pFun.AppendText(richTextBox1, InquireString);
          
          StringXX = m_pFun.MyFloatToStr00(MaxV, fHeightEcof, m_IqCfg.ThisCfg.iIqSettleDot);
          InquireString = "累计水位变化量最大的水位点:" + MaxVName + ", 累计变化量:" + StringXX 
                           + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ").";
          m_pFun.AppendText(richTextBox1, InquireString);
          
          StringXX = m_pFun.MyFloatToStr00(MinV, fHeightEcof, m_IqCfg.ThisCfg.iIqSettleDot);
          InquireString = "累计水位变化量最小的水位点:" + MinVName + ", 累计变化量:" + StringXX
                          + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ").";
          m_pFun.AppendText(richTextBox1, InquireString);
          
          // Speed extremes and the average speed come from this call. They are formatted with the
          // combined factor and cSpeedUnit, as in the earlier blocks.
          GetProjectsLastTimesMaxAndMinSpeed(PJ,15);
          StringXX = m_pFun.MyFloatToStr00(MaxS, fSpeedEcof * fHeightEcof, m_IqCfg.ThisCfg.iIqSpeedDot);
          InquireString = "最后一期本期最大水位变化速度:" + StringXX + cSpeedUnit + ", 点名:"
                           + MaxVName + ".";
          m_pFun.AppendText(richTextBox1, InquireString);
          
          StringXX = m_pFun.MyFloatToStr00(MinS, fSpeedEcof * fHeightEcof, m_IqCfg.ThisCfg.iIqSpeedDot);
          InquireString = "最后一期本期最小水位变化速度:" + StringXX + cSpeedUnit + ", 点名:"
                         + MinVName;
          m_pFun.AppendText(richTextBox1, InquireString);

          StringXX = m_pFun.MyFloatToStr00(Avs, fSpeedEcof * fHeightEcof, m_IqCfg.ThisCfg.iIqSpeedDot);
          InquireString = "该工程最后一期本期平均水位变化速率:" + StringXX + cSpeedUnit;
          m_pFun.AppendText(richTextBox1, InquireString);
          m_pFun.AppendText(richTextBox1, "");
        }
      }

      // ----------------------------------------------------------------
      
      // 裂缝
      m_IqCfg = m_pFun.GetIqSysConfig(m_pSysconfig, 16, 0);
      // The crack block mirrors the water level block: dates, an average width line, and at two or
      // more periods the cumulative extremes and the last-period speeds, with no difference
      // section.
      SetUnitAndEcof(m_IqCfg);
      Time01 = m_pFun.GetMaxTataTimes(PJ, 16);
      if (Time01 > 0)
      {
        GetProjectsFirstAndLastDate(PJ,16);
        DateString1 = m_pFun.GetDateString2(0, FirstDate, 0);
        DateString2 = m_pFun.GetDateString2(0, LastDate, 0);

        InquireString = "裂缝监测工作从" + DateString1 + "开始,至" + DateString2 + ",监测次数最多的建筑物已监测" + Time01.ToString() + "期";
        m_pFun.AppendText(richTextBox1, InquireString);
        m_pFun.AppendText(richTextBox1, "");

        // The average width is taken from AverageH as set by this call for the crack category.
        GetProjectsMaxAndMinVolume(PJ,16);
        StringXX = m_pFun.MyFloatToStr00(AverageH, fHeightEcof, m_IqCfg.ThisCfg.iIqHeightDot);
        InquireString = "裂缝平均宽度:" + StringXX + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqHeightUnit] + ")";
        m_pFun.AppendText(richTextBox1, InquireString);
        
        if (Time01 > 1)
        {
          InquireString = "至各个测点的最后一期:";
          m_pFun.AppendText(richTextBox1, InquireString);
          
          StringXX = m_pFun.MyFloatToStr00(MaxV, fHeightEcof, m_IqCfg.ThisCfg.iIqSettleDot);
          InquireString = "裂缝宽度最大的测点:" + MaxVName + ", 累计开裂:" + StringXX 
                           + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ").";
          m_pFun.AppendText(richTextBox1, InquireString);
          
          StringXX = m_pFun.MyFloatToStr00(MinV, fHeightEcof, m_IqCfg.ThisCfg.iIqSettleDot);
          InquireString = "裂缝宽度最小的测点:" + MinVName + ", 累计开裂:" + StringXX
                          + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ").";
          m_pFun.AppendText(richTextBox1, InquireString);
          
          // The speed lines here read values produced for the crack category, because this call
          // runs after the config switch above.
          GetProjectsLastTimesMaxAndMinSpeed(PJ,16);
          StringXX = m_pFun.MyFloatToStr00(MaxS, fSpeedEcof * fHeightEcof, m_IqCfg.ThisCfg.iIqSpeedDot);
          InquireString = "最后一期本期最大开裂速度:" + StringXX + cSpeedUnit + ", 点名:"
                           + MaxVName + ".";
          m_pFun.AppendText(richTextBox1, InquireString);
          
          StringXX = m_pFun.MyFloatToStr00(MinS, fSpeedEcof * fHeightEcof, m_IqCfg.ThisCfg.iIqSpeedDot);
          InquireString = "最后一期本期最小开裂速度:" + StringXX + cSpeedUnit + ", 点名:"
                         + MinVName;
          m_pFun.AppendText(richTextBox1, InquireString);

          StringXX = m_pFun.MyFloatToStr00(Avs, fSpeedEcof * fHeightEcof, m_IqCfg.ThisCfg.iIqSpeedDot);
          InquireString = "该工程最后一期本期平均裂缝变化速率:" + StringXX + cSpeedUnit;
          m_pFun.AppendText(richTextBox1, InquireString);
          m_pFun.AppendText(richTextBox1, "");
        }
      }

      // ------------------------------------------------------------------------

      // 深层位移
      m_IqCfg = m_pFun.GetIqSysConfig(m_pSysconfig, 14, 0);
      // The deep displacement block has no average line. Its extremes come from
      // GetProjectsSCWYMaxAndMinVolume and GetProjectsSCWYLastTimesMaxAndMinSpeed, which take only
      // PJ and no category code.
      SetUnitAndEcof(m_IqCfg);
      Time01 = m_pFun.GetMaxTataTimes(PJ, 14);
      if (Time01 > 0)
      {
        GetProjectsFirstAndLastDate(PJ,14);
        DateString1 = m_pFun.GetDateString2(0, FirstDate, 0);
        DateString2 = m_pFun.GetDateString2(0, LastDate, 0);

        InquireString = "深层位移监测工作从" + DateString1 + "开始,至" + DateString2 + ",已监测" + Time01.ToString() + "期";
        m_pFun.AppendText(richTextBox1, InquireString);
        m_pFun.AppendText(richTextBox1, "");
        
        if (Time01 > 1)
        {
          // The extreme helper is called only inside the two-period branch. With one period no
          // extremes are computed, and the block prints just its date range.
          GetProjectsSCWYMaxAndMinVolume(PJ);
          InquireString = "至各个测点的最后一期:";
          m_pFun.AppendText(richTextBox1, InquireString);
          
          StringXX = m_pFun.MyFloatToStr00(MaxV, fHeightEcof, m_IqCfg.ThisCfg.iIqSettleDot);
          InquireString = "深层位移最大的测点:" + MaxVName + ", 累计位移:" + StringXX
                          + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ")."; 
          m_pFun.AppendText(richTextBox1, InquireString);
          
          StringXX = m_pFun.MyFloatToStr00(MinV, fHeightEcof, m_IqCfg.ThisCfg.iIqSettleDot);
          InquireString = "深层位移最小的测点:" + MinVName + ", 累计位移:" + StringXX
                          + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ").";
          m_pFun.AppendText(richTextBox1, InquireString);
          
          // Only maximum and minimum speeds are printed for this category. Avs is not read here.
          GetProjectsSCWYLastTimesMaxAndMinSpeed(PJ);
          StringXX = m_pFun.MyFloatToStr00(MaxS, fSpeedEcof * fHeightEcof, m_IqCfg.ThisCfg.iIqSpeedDot);
          InquireString = "最后一期本期最大深层位移速度:" + StringXX + cSpeedUnit + ", 点名:"
                           + MaxVName + ".";
          m_pFun.AppendText(richTextBox1, InquireString);
          
          StringXX = m_pFun.MyFloatToStr00(MinS, fSpeedEcof * fHeightEcof, m_IqCfg.ThisCfg.iIqSpeedDot);
          InquireString = "最后一期本期最小深层位移速度:" + StringXX + cSpeedUnit + ", 点名:"
                           + MinVName;
          m_pFun.AppendText(richTextBox1, InquireString);
          m_pFun.AppendText(richTextBox1, "");
        }
      }

      // ---------------------------------------------------------------------

      // 支撑轴力
      m_IqCfg = m_pFun.GetIqSysConfig(m_pSysconfig, 12, 0);
      // The strut axial force block also has no average line. It reads MaxV and MinV three times,
      // refilled by GetProjectsZCZLMaxAndMinVolume with modes 0, 2 and 1 in turn.
      SetUnitAndEcof(m_IqCfg);
      Time01 = m_pFun.GetMaxTataTimes(PJ, 12);
      if (Time01 > 0)
      {
        GetProjectsFirstAndLastDate(PJ,12);
        DateString1 = m_pFun.GetDateString2(0, FirstDate, 0);
        DateString2 = m_pFun.GetDateString2(0, LastDate, 0);

        InquireString = "支撑轴力监测工作从" + DateString1 + "开始,至" + DateString2 + ",监测次数最多的建筑物已监测" + Time01.ToString() + "期";
        m_pFun.AppendText(richTextBox1, InquireString);
        m_pFun.AppendText(richTextBox1, "");
        
        if (Time01 > 1)
        {
          // Mode 0 fills the values behind the first pair of lines. Each later call overwrites
          // MaxV, MinV and the names, so every pair of lines must stay directly after the call
          // that fills it.
          GetProjectsZCZLMaxAndMinVolume(PJ,0);
          InquireString = "至各个测点的最后一期:";
          m_pFun.AppendText(richTextBox1, InquireString);
          
          StringXX = m_pFun.MyFloatToStr00(MaxV, fHeightEcof, m_IqCfg.ThisCfg.iIqSettleDot);
          InquireString = "支撑轴力最大的测点:" + MaxVName + ", 支撑轴力:" + StringXX 
                           + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ").";
          m_pFun.AppendText(richTextBox1, InquireString);
          
          StringXX = m_pFun.MyFloatToStr00(MinV, fHeightEcof, m_IqCfg.ThisCfg.iIqSettleDot);
          InquireString = "支撑轴力最小的测点:" + MinVName + ", 支撑轴力:" + StringXX
                          + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ").";
          m_pFun.AppendText(richTextBox1, InquireString);
          
          // Mode 2 refills the shared fields for the cumulative-change lines. These lines put the
          // unit before the point name, unlike the first pair.
          GetProjectsZCZLMaxAndMinVolume(PJ,2);
          StringXX = m_pFun.MyFloatToStr00(MaxV, fHeightEcof, m_IqCfg.ThisCfg.iIqSettleDot);
          InquireString = "最大累计支撑轴力变化:" + StringXX + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ")"
                           + ", 点名:" + MaxVName + ".";
          m_pFun.AppendText(richTextBox1, InquireString);
          
          StringXX = m_pFun.MyFloatToStr00(MinV, fHeightEcof, m_IqCfg.ThisCfg.iIqSettleDot);
          InquireString = "最小累计支撑轴力变化:" + StringXX + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ")"
                         + ", 点名:" + MinVName;
          m_pFun.AppendText(richTextBox1, InquireString);
          
          // Mode 1 refills them again for the last-period change lines. These values are formatted
          // with the settle factor and digits, not with the speed factor used in other blocks.
          GetProjectsZCZLMaxAndMinVolume(PJ,1);
          StringXX = m_pFun.MyFloatToStr00(MaxV, fHeightEcof, m_IqCfg.ThisCfg.iIqSettleDot);
          InquireString = "最后一期本期最大支撑轴力变化:" + StringXX + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ")"
                           + ", 点名:" + MaxVName + ".";
          m_pFun.AppendText(richTextBox1, InquireString);
          
          StringXX = m_pFun.MyFloatToStr00(MinV, fHeightEcof, m_IqCfg.ThisCfg.iIqSettleDot);
          InquireString = "最后一期本期最小支撑轴力变化:" + StringXX + "(" + m_pFun.charUnit[m_IqCfg.ThisCfg.iIqSettleUnit] + ")"
                          + ", 点名:" + MinVName + ".";
          m_pFun.AppendText(richTextBox1, InquireString);
          // This final separator is the block's last output. Right after it, m_IqCfg is restored
          // from p, so callers see their original config once the method returns.
          m_pFun.AppendText(richTextBox1, "");
        }
      }

      // ========================================================================

      m_IqCfg = p;
    }
  }
}
