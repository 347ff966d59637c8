/*
 * Builds three water-conservancy settlement report tables and writes them into the Excel workbook
 * named in saveFileDialog1. Each method first rebuilds the shared DataTable ST_Tab_1 in
 * RP_dataSet, with row 0 kept for headers. It then walks the point nodes under m_RpTCBNode, has
 * m_pFun.GetPointsDataDetailOfATime load m_pDetailRES for each selected point, and formats
 * heights, settlements and rates as strings, writing "/" where a value is missing or belongs to
 * another period. Next it pages the table: each page copies the template m_XLTTabsSheet, fills
 * headers, units, notes and sign-off areas, and copies one block of rows, after which the book is
 * saved. The methods rely on form fields that must be set beforehand: the period pointers
 * m_pTimesSStartTD, m_pTimesToTD (and m_pTimesFromTD for the first table), the unit and decimal
 * settings in m_RpCfg, and m_fSpeedEcof.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Data.Common;
using MySql.Data;
using MySql.Data.MySqlClient;

namespace Settlement10x
{
    public partial class ReportTablesForm : Form
    {
        #region 生成水利行业普通沉降观测表

        /// <summary>
        /// 设置水利行业普通沉降观测表
        /// </summary>
        private void SetST_Tab_19()
        {
            // Produces a period-by-point grid: one row per period in the chosen range, and four
            // columns per selected point, after three leading columns for mean load, period number
            // and date.
            int i;      // 循环变量
            int Page = 0;     // 页数
            int iDateTime, iTimesUnit;
            SettlementPoints thisP;       // 沉降点属性
            TreeNode pointNode;         // 观测点节点属性
            DataRow row;       // ST_Tab_1数据集行
            string sVal = "";  // 表格对应值
            string sRepair = "";
            // Both rows and column definitions are dropped, because each table type builds its own
            // column layout; the three columns added next are mean load (0), period number (1) and
            // observation date (2).
            RP_dataSet.Tables["ST_Tab_1"].Clear();   // 先清空
            RP_dataSet.Tables["ST_Tab_1"].Columns.Clear();  // 先清空
            ST_Tab_1.Columns.Add();
            ST_Tab_1.Columns.Add();
            ST_Tab_1.Columns.Add();
            // Row 0 stays empty for now and later receives one point-name label per four-column
            // point block, so period rows start at index 1.
            row = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(row);    // 增加第一行
            // iDateTime selects the date format and is passed to every GetTablesDateTime call
            // below.
            iDateTime=m_pFun.GetDateTimeType(m_RpCfg,m_RpTCB.BuildingTimesDate);
            iTimesUnit=m_pFun.GetTimesUnitType(m_RpCfg,m_RpTCB.BuildingTimesDate);
            // Walks the period linked list from m_pTimesFromTD and stops after m_pTimesToTD, or at
            // the list end if that node is never met; the per-point loop below walks the same
            // range, so its rows line up with these.
            for (TTimesDate pT = m_pTimesFromTD; pT != null; pT = pT.Next)
            {
                row = RP_dataSet.Tables["ST_Tab_1"].NewRow();
                RP_dataSet.Tables["ST_Tab_1"].Rows.Add(row);    // 增加一行
                row[1] = pT.ThisTD.TimesN.ToString();
                row[2] = m_pFun.GetTablesDateTime(pT, iDateTime);
                // Mean load of this period with one decimal ("f1"), e.g. 12.345 gives "12.3"; the
                // all-points checkbox is passed through as well.
                row[0] = m_pFun.GetATimeMeanLoads(m_RpTCB, pT, checkBoxAllPoint.Checked).ToString("f1");// 获取此期平均荷载
                if (pT == m_pTimesToTD)
                    break;
            }
            int iCol;     // 第几列
            bool bOld;              // 文件中是否存在此点

            // iCol starts at -1 and grows by 4 per selected point, so the first point uses columns
            // 3 to 6, the second 7 to 10, and so on; iCol always points at the height column of
            // the current block.
            iCol = -1;
            pointNode = m_RpTCBNode.FirstNode;
            while (pointNode != null)
            {
                thisP = (SettlementPoints)pointNode.Tag;
                // A point is included when the all-points box is ticked or its Checked value is 7;
                // a skipped point adds no columns and no header label.
                if (checkBoxAllPoint.Checked || thisP.ThisData.Checked == 7)
                {
                    // The label shows the point being processed, and Refresh repaints it at once,
                    // because this loop runs on the UI thread without yielding.
                    label11.Text = pointNode.Text;
                    label11.Refresh();
                    // Four columns per point: height, this settlement, average rate and total
                    // settlement.
                    ST_Tab_1.Columns.Add();
                    ST_Tab_1.Columns.Add();
                    ST_Tab_1.Columns.Add();
                    ST_Tab_1.Columns.Add();
                    // i restarts at 1 so this point's values land in the same period rows created
                    // above.
                    i = 1;
                    iCol = iCol + 4;
                    // sRepair gathers a marker for each period whose settlement used the bThisS
                    // value; bOld records whether a shown height belongs to a point whose first
                    // record is not the selected start period.
                    sRepair = "";
                    bOld=false;
                    for (TTimesDate pT = m_pTimesFromTD; pT != null; pT = pT.Next)
                    {
                        row = RP_dataSet.Tables["ST_Tab_1"].Rows[i];
                        i++;
                        // 获取从选定首期时间到本期的扩展特征数据
                        m_iRepaired = m_pFun.GetPointsDataDetailOfATime(m_pDetailRES, m_pTimesSStartTD.ThisTD.ymdhm, pT.ThisTD.ymdhm, thisP.PNext, m_RpTCB.BuildingTimesDate);
                        // Each cell defaults to "/". It is replaced only when the latest record
                        // belongs to this exact period and the value's magnitude is below
                        // IFunctions.Clngs.f9999_e07; at or above that limit the value is treated
                        // as unusable.
                        sVal = "/";
                        if (m_pDetailRES[1].ThisData.TimesN == pT.ThisTD.TimesN)   // 读出的数据期号也是当前期号
                            if (Math.Abs(m_pDetailRES[1].ThisData.fHeight) < IFunctions.Clngs.f9999_e07)
                            {
                                sVal = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fHeight, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot);
                                // If the first record is not the selected start period, the
                                // point's data begins later, and the header label gets a
                                // first-period note.
                                if (m_pDetailRES[0].ThisData.TimesN != m_pTimesSStartTD.ThisTD.TimesN)
                                    bOld = true;
                            }
                        row[iCol] = sVal;                    // 本次高程

                        sVal = "/";
                        if (m_pDetailRES[1].ThisData.TimesN == pT.ThisTD.TimesN)   // 读出的数据期号也是当前期号
                            if (m_pDetailRES[1].ThisData.bThisS)  // 有本次沉降
                            {
                                // When bThisS is set, the settlement comes from fThisS divided by
                                // 1000 instead of fThisSubS and is tagged with m_sRepairKH; the
                                // period number is added to sRepair, e.g. "*" + m_sRepair + "(5)"
                                // for period 5.
                                sVal = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisS / 1000, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                                sVal += m_sRepairKH;
                                sRepair = sRepair + "*" + m_sRepair + "(" + m_pDetailRES[1].ThisData.TimesN.ToString() + ")";
                            }
                            else
                                if (Math.Abs(m_pDetailRES[1].ThisData.fThisSubS) < IFunctions.Clngs.f9999_e07)
                                    sVal = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisSubS, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                        row[iCol + 1] = sVal;            //本次沉降

                        // Rate = m_fSpeedEcof[0] × fThisSubS / ThisDays, shown only when ThisDays
                        // > 0 to avoid dividing by zero; e.g. coefficient 1, 2.0 over 10 days
                        // gives 0.2 before unit conversion, rounded to m_iRpSpeedDot decimals.
                        sVal = "/";
                        if (m_pDetailRES[1].ThisData.TimesN == pT.ThisTD.TimesN)   // 读出的数据期号也是当前期号
                            if (Math.Abs(m_pDetailRES[1].ThisData.fThisSubS) < IFunctions.Clngs.f9999_e07 && m_pDetailRES[1].ThisData.ThisDays > 0)
                            {
                                sVal = m_pFun.MyFloatToStr00(m_fSpeedEcof[0] * m_pDetailRES[1].ThisData.fThisSubS / m_pDetailRES[1].ThisData.ThisDays, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSpeedDot);
                            }
                        row[iCol + 2] = sVal;              // 平均速率

                        // Total settlement also needs the record to be from this period, so
                        // periods the point missed stay "/".
                        sVal = "/";
                        if (m_pDetailRES[1].ThisData.TimesN == pT.ThisTD.TimesN)   // 读出的数据期号也是当前期号
                            if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < IFunctions.Clngs.f9999_e07)
                            {
                                sVal = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fTotalS, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                            }
                        row[iCol + 3] = sVal;                // 累计沉降

                        // Same stop rule as the header loop, which keeps the row counts identical.
                        if (pT == m_pTimesToTD)
                            break;
                    }
                    // The header label is built as building and point name, then an optional
                    // first-period note, then the collected repair markers.
                    sVal = SetBuildingPointName(pointNode);         // 设定栋号+观测点名称
                    // bOld is tested after the loop, so m_pDetailRES[0] here is the record loaded
                    // for the last period in the range.
                    if (bOld)
                    {
                        // A first record whose ymdhm is -1 puts m_cAdded before the first-period
                        // date and number.
                        if (m_pDetailRES[0].ThisData.ymdhm == -1)           // 首期因加点修改
                            sVal = sVal + "*" + m_cAdded + "*首期" + m_pFun.GetTablesDateTime(m_pDetailRES[0], iDateTime) + "(" + m_pDetailRES[0].ThisData.TimesN.ToString() + ")";
                        else                                                   // 当期因加点修改
                            sVal = sVal + "*首期" + m_pFun.GetTablesDateTime(m_pDetailRES[0], iDateTime) + "(" + m_pDetailRES[0].ThisData.TimesN.ToString() + ")";
                    }
                    sVal = (sVal + sRepair);
                    // The label is stored in row 0 above the block's first column; the page loop
                    // reads it back from there.
                    RP_dataSet.Tables["ST_Tab_1"].Rows[0][iCol] = sVal;           // 观测点名称

                }
                pointNode = pointNode.NextNode;  // 获取下一个节点
            }
            m_ExcelBook = m_pFun.GetBooks(m_Excel, this.saveFileDialog1.FileName);     // 获取工作簿
            // The page count uses the table's column and row counts together with the 12-column
            // and 20-row page sizes that the loops below also use.
            m_iTotalPages = GetTotalPages(3, RP_dataSet.Tables["ST_Tab_1"].Columns.Count,12,1, RP_dataSet.Tables["ST_Tab_1"].Rows.Count, 20);

            // 生成各页表
            iCol = 3;    // 测点名称所在列数-1
            // The outer loop takes twelve data columns (three points) per band and the inner loop
            // twenty period rows per page. For example, 5 points and 45 periods give 23 columns
            // and 46 rows, so 2 bands × 3 row blocks = 6 pages, ordered band by band.
            while (iCol < RP_dataSet.Tables["ST_Tab_1"].Columns.Count)
            {
                i = 1;
                while (i < RP_dataSet.Tables["ST_Tab_1"].Rows.Count)
                {
                    // The current last sheet is fetched first and passed to GetTabsSheetCopy along
                    // with the template, so each page starts from a fresh copy of the template
                    // layout.
                    m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);          // 获取最最后一页
                    m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);// 从模板拷贝表周边装饰
                    Page++;
                    // Sheets are named by the running page number, e.g. "第3页" for the third page.
                    m_TabsSheet.Name = "第" + Page.ToString() + "页";
                    AddTabelPages(m_TabsSheet, Page.ToString(), m_iTotalPages.ToString(),
                        "B1", "M1");   // 添加表头页数
                    AddTabelTitle(m_TabsSheet,
                        "B2", "Q2");   // 添加表头数据
                    m_pFun.AddTabelString(m_TabsSheet,
                        m_RpCurrentProjectNode.Text, "E3", "L3", 0, false);  // 添加工程名称
                    AddTabelMeasureUnit(m_TabsSheet,
                        "M3", "Q3", true);   // 添加测量单位，用表模板中的数据
                    AddTabelDataUnit_ST19(m_TabsSheet);// 添加数据单位，用表模板中的数据
                    AddTabelNote(m_TabsSheet,
                        "B30", "Q30", true);   // 添加说明
                    AddTabelLeft(m_TabsSheet,
                        "C31", "E31", true);   //  添加左下下画线，用表模板中的数据
                    AddTabelMiddle(m_TabsSheet,
                        "I31", "L31", true);   //  添加中下下画线，用表模板中的数据
                    AddTabelRight(m_TabsSheet,
                        "M31", "P31", true);   //  添加右下下画线，用表模板中的数据
                    // 转载标头数据
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 0, iCol, "E4", "H4");
                    // Together with the call above, the point labels in row 0 at iCol, iCol+4 and
                    // iCol+8 fill the three header ranges E4:H4, I4:L4 and M4:P4, one per
                    // four-column block.
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 0, 4 + iCol, "I4", "L4");
                    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 0, 8 + iCol, "M4", "P4");
                    // Rows i to i+20 are copied three times: the period number and date, the mean
                    // load, and the twelve point columns; the mean load is table column 0 but is
                    // written to its own target position.
                    m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"],
                        1, 3, i, i + 20, m_TabsSheet, 2, 10);// 转载第二列起数据到页中
                    m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"],
                        0, 1, i, i + 20, m_TabsSheet, 17, 10);// 转载第一列数据：点号+日期
                    m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"],
                        iCol, iCol + 12, i, i + 20, m_TabsSheet, 5, 10);// 转载标头列数据
                    // Next block of twenty period rows within the same column band.
                    i = i + 20;
                }
                iCol = iCol + 12;
            }
            // The workbook is saved once, after every page exists.
            m_pFun.BookSaveAs(this.saveFileDialog1.FileName, m_ExcelBook);
        }
        #endregion

        #region 生成水利行业砖砌体观测表

        /// <summary>
        /// 设置水利行业扩展沉降观测表1－则框起
        /// </summary>
        /// <returns>是否生成报表</returns>
        private bool SetST_Tab_20()
        {
            // Produces one row per selected point for the last period only, preceded by a header
            // dialog; it returns false when the dialog is cancelled.
            int i;     // 循环变量
            int Page = 0;     // 页数
            int iMax = 0;    // 本期间隔时间
            int iTotalMax = 0;    // 累计间隔时间
            int iDateTime, iTimesUnit;
            SettlementPoints thisP;       // 沉降点属性
            TreeNode pointNode;         // 观测点节点属性
            DataRow row;           // ST_Tab_1数据集行
            string sVal = "";      // 表格对应值
            // The header file sits beside the executable and is named after the full
            // project/building/group name plus "-报表EnS.hed", so each group keeps its own header
            // entries between runs.
            string sFile = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\" +
                m_pFun.GetFullName(m_RpCurrentProjectNode, m_RpCurrentBuildingNode, m_RpTCBNode, false) + "-报表EnS.hed";
            String sString, sLastDate;
            // Header strings are loaded from that file; strings 0, 1, 4 and 5 are then overwritten
            // from the current project, instrument and date data, and the others keep what the
            // file and dialog supply.
            TabHeaderStrings pH = GetTabHeader(sFile);
            pH.Strs.String0 = m_RpCurrentProjectNode.Text;     // 工程名称
            TSTProject pPJ = (TSTProject)(m_RpCurrentProjectNode.Tag);
            pH.Strs.String1 = m_pFun.FromBytesToString(pPJ.ThisPJ.SetName);          // 工程项目
            pH.Strs.String4 = m_pFun.FromBytesToString(m_RpTCB.ThisData.Instrument);  // 仪器型号
            pH.Strs.String5 = m_pFun.SetJDDate(m_RpTCB.ThisData.JDDate);     // 监测日期
            // 创建表头数据窗口
            EnShiHeaderForm m_fEnShiHeade = new EnShiHeaderForm(pH);
            // On cancel the method returns before the table is touched, so no workbook is written.
            if (m_fEnShiHeade.ShowDialog() != DialogResult.OK)
                return false;
            // 存储表头数据
            SaveTabHeader(sFile, pH);
            // The header values are written to sFile only after the dialog is accepted.
            m_fEnShiHeade.Dispose();
            // 设置数据集
            RP_dataSet.Tables["ST_Tab_1"].Clear();   // 先清空
            RP_dataSet.Tables["ST_Tab_1"].Columns.Clear();  // 先清空
            // Eight columns: name, date, height, this settlement, period rate, total settlement,
            // cumulative rate and remarks.
            for (i = 0; i < 8; i++)             // 设置表格列数
                ST_Tab_1.Columns.Add();
            // Row 0 stays empty; each selected point adds one data row from index 1.
            row = RP_dataSet.Tables["ST_Tab_1"].NewRow();   // 增加一行
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(row);
            iDateTime = m_pFun.GetDateTimeType(m_RpCfg, m_RpTCB.BuildingTimesDate);
            iTimesUnit = m_pFun.GetTimesUnitType(m_RpCfg, m_RpTCB.BuildingTimesDate);
            pointNode = m_RpTCBNode.FirstNode;
            while (pointNode != null)
            {
                thisP = (SettlementPoints)pointNode.Tag;
                if (checkBoxAllPoint.Checked || thisP.ThisData.Checked == 7)
                {
                    label11.Text = pointNode.Text;
                    label11.Refresh();
                    row = RP_dataSet.Tables["ST_Tab_1"].NewRow();   // 增加一行
                    RP_dataSet.Tables["ST_Tab_1"].Rows.Add(row);

                    // One load per point, covering the selected start period through the last
                    // period.
                    m_iRepaired = m_pFun.GetPointsDataDetailOfATime(m_pDetailRES, m_pTimesSStartTD.ThisTD.ymdhm,
                        m_pTimesToTD.ThisTD.ymdhm, thisP.PNext, m_RpTCB.BuildingTimesDate);
                    m_bAddedPoint = false;
                    sString = SetBuildingPointName(pointNode);         // 设定栋号+观测点名称
                    row[0] = sString;
                    // Date of the last period followed by its number in parentheses, e.g. "(12)".
                    row[1] = m_pFun.GetTablesDateTime(m_pTimesToTD, iDateTime) + "(" + m_pTimesToTD.ThisTD.TimesN.ToString() + ")";

                    sVal = "/";
                    if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)   // 读出的数据期号也是当前期号
                        if (Math.Abs(m_pDetailRES[1].ThisData.fHeight) < IFunctions.Clngs.f9999_e07)
                            sVal = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fHeight, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot);
                    row[2] = sVal;                    // 本次高程

                    sVal = "/";
                    if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)   // 读出的数据期号也是当前期号
                        if (m_pDetailRES[1].ThisData.bThisS)  // 有本次沉降
                        {
                            sVal = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisS / 1000, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                            sVal += m_sRepairKH;
                            // iMax takes ThisDays from each point that has a this-period
                            // settlement, so after the loop it holds the last such point's value;
                            // it supplies the interval in the summary line.
                            iMax = m_pDetailRES[1].ThisData.ThisDays;
                        }
                        else
                            if (Math.Abs(m_pDetailRES[1].ThisData.fThisSubS) < IFunctions.Clngs.f9999_e07)
                            {
                                sVal = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisSubS, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                                iMax = m_pDetailRES[1].ThisData.ThisDays;
                            }
                    row[3] = sVal;            //本次沉降

                    sVal = "/";
                    if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)   // 读出的数据期号也是当前期号
                        if (Math.Abs(m_pDetailRES[1].ThisData.fThisSubS) < IFunctions.Clngs.f9999_e07 && m_pDetailRES[1].ThisData.ThisDays > 0)
                        {
                            sVal = m_pFun.MyFloatToStr00(m_fSpeedEcof[0] * m_pDetailRES[1].ThisData.fThisSubS / m_pDetailRES[1].ThisData.ThisDays, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSpeedDot);
                        }
                    row[4] = sVal;            //平均速率

                    sVal = "/";
                    // Total settlement does not require the record to be from the last period;
                    // when it comes from an earlier one, that record's date is appended in
                    // parentheses.
                    if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < IFunctions.Clngs.f9999_e07)
                    {
                        sVal = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fTotalS, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                        if (m_pDetailRES[1].ThisData.TimesN != m_pTimesToTD.ThisTD.TimesN)
                            sVal = sVal + "(" + m_pFun.GetTablesDateTime(m_pDetailRES[1], iDateTime) + ")";
                    }
                    row[5] = sVal;                // 累计沉降

                    sVal = "/";           // 累计平均沉降速率
                    // The cumulative rate divides fTotalS by TotalDays and needs TotalDays > 0;
                    // here m_fSpeedEcof[0] is applied through the unit factor rather than the
                    // numerator.
                    if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < IFunctions.Clngs.f9999_e07 && m_pDetailRES[1].ThisData.TotalDays > 0)
                        sVal = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fTotalS / m_pDetailRES[1].ThisData.TotalDays,
                            m_fSpeedEcof[0] * m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSpeedDot);
                    row[6] = sVal;

                    // Remarks start empty, not "/". When the total is valid they show the first
                    // record's date and number, and the m_cAdded form replaces this only when that
                    // record is not the selected start period and its ymdhm is -1.
                    sVal = "";
                    if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < IFunctions.Clngs.f9999_e07)
                    {
                        sVal = "首期" + m_pFun.GetTablesDateTime(m_pDetailRES[0], iDateTime) + "(" + m_pDetailRES[0].ThisData.TimesN.ToString() + ")";
                        if (m_pDetailRES[0].ThisData.TimesN != m_pTimesSStartTD.ThisTD.TimesN)
                            if (m_pDetailRES[0].ThisData.ymdhm == -1)           // 首期因加点修改
                                sVal = m_cAdded + "*首期" + m_pFun.GetTablesDateTime(m_pDetailRES[0], iDateTime) + "(" + m_pDetailRES[0].ThisData.TimesN.ToString() + ")";
                    }
                    // The repair count is appended, e.g. m_iRepaired of 2 adds "*" + m_sRepair +
                    // "(2)".
                    if (m_iRepaired > 0)
                        sVal = (sVal + "*" + m_sRepair + "(" + m_iRepaired.ToString() + ")");
                    row[7] = sVal;                // 备注

                    // iTotalMax takes TotalDays only from points observed in the last period whose
                    // first record is the selected start period, so the total span comes from a
                    // point covering the whole window; the last qualifying point wins.
                    if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < IFunctions.Clngs.f9999_e07)
                        if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)
                            if (m_pDetailRES[0].ThisData.TimesN == m_pTimesSStartTD.ThisTD.TimesN)
                                iTotalMax = m_pDetailRES[1].ThisData.TotalDays;
                }
                pointNode = pointNode.NextNode;  // 获取下一个节点
            }

            sLastDate = "0(天)";
            // Summary line with period numbers padded by "d2", e.g. 5 becomes "05"; charTimesUnit
            // is indexed with iTimesUnit-1, so the unit code counts from 1.
            sString = "本期为第" + m_pTimesToTD.ThisTD.TimesN.ToString("d2") +
                "期,";
            sString = sString + m_pFun.GetTablesTimes(iMax, m_RpCfg, iTimesUnit) +
                m_pFun.charTimesUnit[iTimesUnit-1] + ";从第" + m_pTimesSStartTD.ThisTD.TimesN.ToString("d2") +
                "期到第" + m_pTimesToTD.ThisTD.TimesN.ToString("d2") + "期,";
            sString = sString + m_pFun.GetTablesTimes(iTotalMax, m_RpCfg,iTimesUnit)+
                m_pFun.charTimesUnit[iTimesUnit - 1] + ".";
            sLastDate = sString;
            // sVal is reused for the last period's mean load, which every page prints at J10:J11.
            sVal = m_pFun.GetATimeMeanLoads(m_RpTCB, m_pTimesToTD, checkBoxAllPoint.Checked).ToString("f1");// 获取此期平均荷载

            // The outline is drawn on the template sheet before the page loop copies it.
            DrawABuildingsOutline(comboBoxTableType.SelectedIndex, m_XLTTabsSheet, "A12", "J12");// 画示意图

            m_ExcelBook = m_pFun.GetBooks(m_Excel, this.saveFileDialog1.FileName);    // 获取工作簿
            // Pages hold 15 point rows each.
            m_iTotalPages = GetTotalPages(1, RP_dataSet.Tables["ST_Tab_1"].Rows.Count,
                15, 1, 2, 12);

            i = 1;
            while (i < RP_dataSet.Tables["ST_Tab_1"].Rows.Count)
            {
                m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);          // 获取最最后一页
                m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);// 从模板拷贝表周边装饰
                Page++;
                m_TabsSheet.Name = "第" + Page.ToString() + "页";
                AddTabelPages(m_TabsSheet, Page.ToString(), m_iTotalPages.ToString(),
                    "A1", "H1");   // 添加表头页数
                // Header strings go to fixed ranges from B4 to J9, and the summary and load go to
                // rows 10–11.
                m_pFun.AddTabelString(m_TabsSheet, pH.Strs.String0, "B4", "C5", 0, false);
                m_pFun.AddTabelString(m_TabsSheet, pH.Strs.String1, "F4", "H5", 0, false);
                m_pFun.AddTabelString(m_TabsSheet, pH.Strs.String2, "J4", "J5", 0, false);
                m_pFun.AddTabelString(m_TabsSheet, pH.Strs.String3, "B6", "C7", 0, false);
                m_pFun.AddTabelString(m_TabsSheet, pH.Strs.String4, "F6", "H7", 0, false);
                m_pFun.AddTabelString(m_TabsSheet, pH.Strs.String5, "J6", "J7", 0, false);
                m_pFun.AddTabelString(m_TabsSheet, pH.Strs.String6, "B8", "C9", 0, false);
                m_pFun.AddTabelString(m_TabsSheet, pH.Strs.String7, "F8", "H9", 0, false);
                m_pFun.AddTabelString(m_TabsSheet, pH.Strs.String8, "J8", "J9", 0, false);
                m_pFun.AddTabelString(m_TabsSheet, sLastDate, "B10", "H11", 0, false);
                m_pFun.AddTabelString(m_TabsSheet, sVal, "J10", "J11", 0, false);
                AddTabelTitle(m_TabsSheet, 
                    "A2", "J2");   // 添加表头数据
                AddTabelDate(m_TabsSheet,
                    "A3", "E3", true);      //把设展日期添加到工作表
                // The measurement unit is printed only when ChBoxTabUnit is ticked.
                if (ChBoxTabUnit.Checked)          //如果要打印测量单位就打印
                {
                    m_pFun.AddTabelString(m_TabsSheet,
                        textBoxUnit.Text, "A30", "B30", 0, false);
                    m_pFun.AddTabelString(m_TabsSheet,
                        CmBoxUnit.Text, "C30", "J30", 0, false);
                }
                AddTabelDataUnit_ST20(m_TabsSheet);// 添加数据单位，用表模板中的数据
                AddTabelLeft2(m_TabsSheet,
                    "A31", "B31", "A32");   //  添加左下下画线，用表模板中的数据
                AddTabelMiddle2(m_TabsSheet,
                    "C31", "F31", "C32");   //  添加中下下画线，用表模板中的数据
                AddTabelRight2(m_TabsSheet,
                    "G31", "I31", "G32");   //  添加右下下画线，用表模板中的数据
                AddTabelNote(m_TabsSheet,
                    "A33", "J33", true);  // 添加说明

                // 转载数据
                m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"],
                    0, 3, i, i + 15, m_TabsSheet, 1, 15);    // 点号、日期、本次高程
                // The row block is split into three copies because the target positions 1, 5 and 7
                // do not follow each other column for column.
                m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"],
                    3, 4, i, i + 15, m_TabsSheet, 5, 15);    // 本次沉降
                m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"],
                    4, 8, i, i + 15, m_TabsSheet, 7, 15);    // 其余沉降参数

                // The outline is inserted into each page only when m_bCanInsertMap is set.
                if(m_bCanInsertMap)
                    InsertABuildingsOutline(m_TabsSheet);   // 插入示意图


                i = i + 15;
            }
            m_pFun.BookSaveAs(this.saveFileDialog1.FileName, m_ExcelBook);
            // After saving, the drawn map is removed when m_bProgramMap is set.
            if (m_bProgramMap)
                DeleteMap();
            return true;
        }
        #endregion

        #region 生成水利行业砖砌体观测表

        /// <summary>
        /// 设置水利行业扩展沉降观测表2－则框起
        /// </summary>
        /// <returns>是否生成报表</returns>
        private bool SetST_Tab_21()
        {
            // Produces one row per selected point for the last period, with first, previous and
            // current heights side by side.
            int i;     // 循环变量
            int Page = 0;     // 页数
            int iDateTime;
            SettlementPoints thisP;       // 沉降点属性
            TreeNode pointNode;         // 栋号及观测点节点属性
            DataRow row;           // ST_Tab_1数据集行
            string sVal = "";      // 表格对应值

            // 设置数据集
            RP_dataSet.Tables["ST_Tab_1"].Clear();   // 先清空
            RP_dataSet.Tables["ST_Tab_1"].Columns.Clear();  // 先清空
            // Nine columns: name, first height, previous height, this height, this settlement,
            // total, period rate, cumulative rate and remarks.
            for (i = 0; i < 9; i++)             // 设置表格列数
                ST_Tab_1.Columns.Add();
            row = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(row);
            iDateTime = m_pFun.GetDateTimeType(m_RpCfg, m_RpTCB.BuildingTimesDate);
            pointNode = m_RpTCBNode.FirstNode;

            string sString;        // 设置表格用
            while (pointNode != null)
            {
                thisP = (SettlementPoints)pointNode.Tag;
                if (checkBoxAllPoint.Checked || thisP.ThisData.Checked == 7)
                {
                    label11.Text = pointNode.Text;
                    label11.Refresh();
                    row = RP_dataSet.Tables["ST_Tab_1"].NewRow();   // 增加一行
                    RP_dataSet.Tables["ST_Tab_1"].Rows.Add(row);

                    m_iRepaired = m_pFun.GetPointsDataDetailOfATime(m_pDetailRES, m_pTimesSStartTD.ThisTD.ymdhm,
                        m_pTimesToTD.ThisTD.ymdhm, thisP.PNext, m_RpTCB.BuildingTimesDate);
                    m_bAddedPoint = false;
                    sString = SetBuildingPointName(pointNode);         // 设定栋号+观测点名称
                    row[0] = sString;

                    sVal = "/";
                    // The previous height is not checked against the last period's number, only
                    // against the validity limit.
                    if (Math.Abs(m_pDetailRES[1].ThisData.fHeightLast) < IFunctions.Clngs.f9999_e07)
                        sVal = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fHeightLast, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot);
                    row[2] = sVal;                    // 上期高程

                    sVal = "/";
                    if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)   // 读出的数据期号也是当前期号
                        if (Math.Abs(m_pDetailRES[1].ThisData.fHeight) < IFunctions.Clngs.f9999_e07)
                            sVal = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fHeight, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot);
                    row[3] = sVal;                    // 本次高程

                    sVal = "/";
                    if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)   // 读出的数据期号也是当前期号
                        if (m_pDetailRES[1].ThisData.bThisS)  // 有本次沉降
                        {
                            sVal = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisS / 1000, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                            sVal += m_sRepairKH;
                        }
                        else
                            if (Math.Abs(m_pDetailRES[1].ThisData.fThisSubS) < IFunctions.Clngs.f9999_e07)
                                sVal = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fThisSubS, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                    row[4] = sVal;            //本次沉降

                    sVal = "/";
                    if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < IFunctions.Clngs.f9999_e07)
                    {
                        sVal = m_pFun.MyFloatToStr00(m_pDetailRES[1].ThisData.fTotalS, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                        if (m_pDetailRES[1].ThisData.TimesN != m_pTimesToTD.ThisTD.TimesN)
                            sVal = sVal + "(" + m_pFun.GetTablesDateTime(m_pDetailRES[1], iDateTime) + ")";
                    }
                    row[5] = sVal;                // 累计沉降

                    sVal = "/";           // 本期平均沉降速率
                    if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)   // 读出的数据期号也是当前期号
                        if (Math.Abs(m_pDetailRES[1].ThisData.fThisSubS) < IFunctions.Clngs.f9999_e07 && m_pDetailRES[1].ThisData.ThisDays > 0)
                            sVal = m_pFun.MyFloatToStr00(m_fSpeedEcof[0] * m_pDetailRES[1].ThisData.fThisSubS / m_pDetailRES[1].ThisData.ThisDays,
                                m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSpeedDot);
                    row[6] = sVal;

                    sVal = "/";           // 累计平均沉降速率
                    // Here m_fSpeedEcof[0] multiplies the numerator; e.g. coefficient 1, fTotalS 6
                    // and TotalDays 30 give 0.2 before unit conversion.
                    if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < IFunctions.Clngs.f9999_e07 && m_pDetailRES[1].ThisData.TotalDays > 0)
                        sVal = m_pFun.MyFloatToStr00(m_fSpeedEcof[0] * m_pDetailRES[1].ThisData.fTotalS / m_pDetailRES[1].ThisData.TotalDays,
                               m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSpeedDot);
                    row[7] = sVal;

                    sVal = "";
                    // A remark is written only when the first record is not the selected start
                    // period; repair markers are appended either way.
                    if (m_pDetailRES[0].ThisData.TimesN != m_pTimesSStartTD.ThisTD.TimesN)
                        if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < IFunctions.Clngs.f9999_e07)
                        {
                            sVal = "首期" + m_pFun.GetTablesDateTime(m_pDetailRES[0], iDateTime) + "(" + m_pDetailRES[0].ThisData.TimesN.ToString() + ")";
                            if (m_pDetailRES[0].ThisData.ymdhm == -1)           // 首期因加点修改
                                sVal =  m_cAdded + "*首期" + m_pFun.GetTablesDateTime(m_pDetailRES[0], iDateTime) + "(" + m_pDetailRES[0].ThisData.TimesN.ToString() + ")";
                        }
                    if (m_iRepaired > 0)
                        sVal = (sVal + "*" + m_sRepair + "(" + m_iRepaired.ToString() + ")");
                    row[8] = sVal;                // 备注

                    sVal = "/";
                    // The first-period height is filled last but goes into column 1.
                    if (Math.Abs(m_pDetailRES[0].ThisData.fHeight) < IFunctions.Clngs.f9999_e07)   // 第一期高程
                    {
                        sVal = m_pFun.MyFloatToStr00(m_pDetailRES[0].ThisData.fHeight, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot);
                    }
                    row[1] = sVal;    // 首期高程
                }
                pointNode = pointNode.NextNode;  // 获取下一个节点
            }
            m_ExcelBook = m_pFun.GetBooks(m_Excel, this.saveFileDialog1.FileName);    // 获取工作簿
            m_iTotalPages = GetTotalPages(1, RP_dataSet.Tables["ST_Tab_1"].Rows.Count,
                20, 1, 2, 12);

            // 生成各页表
            i = 1;
            while (i < RP_dataSet.Tables["ST_Tab_1"].Rows.Count)
            {
                m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);          // 获取最最后一页
                m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);// 从模板拷贝表周边装饰
                Page++;
                m_TabsSheet.Name = "第" + Page.ToString() + "页";
                AddTabelPages(m_TabsSheet, Page.ToString(), m_iTotalPages.ToString(),
                    "A2", "H2");   // 添加表头页数
                m_pFun.AddTabelString(m_TabsSheet, m_RpCurrentProjectNode.Text, "A3", "D3", 1, false);  // 添加工程名称
                // A level-1 group node prints its own text; deeper nodes are prefixed with the
                // building node text and "-".
                if (m_RpTCBNode.Level == 1)
                    m_pFun.AddTabelString(m_TabsSheet, m_RpTCBNode.Text, "E3", "F3", 1, false);  //  添加记录栋号
                else
                    m_pFun.AddTabelString(m_TabsSheet, m_RpCurrentBuildingNode.Text + "-" + m_RpTCBNode.Text, "E3", "F3", 1, false);  //  添加记录栋号
                // The "n" in cell E2 is replaced with the last period's number.
                m_pFun.ReplaceCellString(m_TabsSheet, "E2", "E2", "n", m_pTimesToTD.ThisTD.TimesN.ToString());
                m_pFun.AddTabelString(m_TabsSheet, m_pFun.GetTablesDateTime(m_pTimesToTD, iDateTime), "H4", "I4", 1, false);  // 添加观测日期
                AddTabelTitle(m_TabsSheet,
                    "A1", "I1");   // 添加表头数据
                AddTabelMeasureUnit(m_TabsSheet,
                    "G28", "I28", true);   // 添加测量单位，用表模板中的数据
                AddTabelDataUnit_ST21(m_TabsSheet);// 添加数据单位，用表模板中的数据
                AddTabelNote(m_TabsSheet,
                    "B27", "D27", false);  // 添加说明
                // Left, middle and right sign-off texts are placed at A4:B4, E4:F4 and E28:F28 on
                // this layout.
                AddTabelLeft(m_TabsSheet,
                    "A4", "B4", true);    // 添加工作表下画线，以前的版本用
                AddTabelMiddle(m_TabsSheet,
                    "E4", "F4", true);    // 添加工作表下画线，以前的版本用
                AddTabelRight(m_TabsSheet,
                    "E28", "F28", true);        // 添加工作表下画线，以前的版本用

                // 转载数据
                m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"],
                    0, 9, i, i + 20, m_TabsSheet, 1, 7);    // 全部列数据

                
                // Each page copies twenty rows of all nine columns, then i moves to the next
                // block.
                i = i + 20;
            }
            // Unlike the previous table, no map is drawn or deleted here, and the method always
            // returns true.
            m_pFun.BookSaveAs(this.saveFileDialog1.FileName, m_ExcelBook);
            return true;
        }
        #endregion
    }
}
