/*
 * Builds three variants of a settlement report from the same point data. Each method clears the
 * shared ST_Tab_1 table in RP_dataSet and fills one row for each qualifying child node of
 * m_RpTCBNode. It then copies the template sheet m_XLTTabsSheet into the workbook once per page,
 * writes a slice of rows into that copy and saves the book. Values come from m_pFun lookups of the
 * "平均" entry for the current period (m_pTimesToTD), the last period (m_pLastTimesData) and, in the
 * second and third variants, the start period (m_pTimesSStartTD). The methods share m_ExcelBook,
 * m_TabsSheet and m_iTotalPages, and each call overwrites them.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;


namespace Settlement10x
{
    /// <summary>
    /// 报表窗体
    /// </summary>
    public partial class ReportTablesForm : Form
    {

/// <summary>
/// Fills four columns per point: name, the earlier comparison value, the current value and their
/// difference. Row 0 is a header that holds the period dates.
/// </summary>
private void SetZCZL_Tab_1()
{
    int i;
    int m = 0;
    int iDT;
    // Both rows and columns are cleared so the column layout fits this report; the other two
    // variants build five columns in the same table.
    RP_dataSet.Tables["ST_Tab_1"].Clear();
    RP_dataSet.Tables["ST_Tab_1"].Columns.Clear();
    for (i = 0; i < 4; i++)
        ST_Tab_1.Columns.Add();
    // This empty row becomes the date header at index 0, so point rows start at index 1 and the
    // page loop below starts at 1.
    DataRow newRow = RP_dataSet.Tables["ST_Tab_1"].NewRow();
    RP_dataSet.Tables["ST_Tab_1"].Rows.Add(newRow);
    iDT = m_pFun.GetDateTimeType(m_RpCfg, m_RpTCB.BuildingTimesDate);
    // A period date followed by its number, for example "date(8)" when TimesN is 8.
    RP_dataSet.Tables["ST_Tab_1"].Rows[0][2] = m_pFun.GetTablesDateTime(m_pTimesToTD, iDT)+"("+m_pTimesToTD.ThisTD.TimesN.ToString()+")";
    // With no previous period, the last-period header cell shows "/".
    if (m_pLastTimesData != null)
        RP_dataSet.Tables["ST_Tab_1"].Rows[0][1] = m_pFun.GetTablesDateTime(m_pLastTimesData, iDT) + "(" + m_pLastTimesData.ThisTD.TimesN.ToString() + ")";
    else
        RP_dataSet.Tables["ST_Tab_1"].Rows[0][1] = "/";


    TreeNode pTN;
    SettlementPoints pSP;
    PointsData FPD, LPD, PPD;
    TCXData pD, FD, LD;
    String sData = "";

    pTN = m_RpTCBNode.FirstNode;
    // Walks only the direct children of m_RpTCBNode through FirstNode/NextNode; deeper nodes are
    // not visited.
    while (pTN != null)
    {
        pSP = (SettlementPoints)pTN.Tag;
        // A point is included when checkBoxAllPoint is ticked or its Checked value equals 7.
        if (checkBoxAllPoint.Checked || pSP.ThisData.Checked == 7)
        {
            // Refresh repaints the label at once, so the point name shows while this loop keeps
            // the UI thread busy.
            label11.Text = pTN.Text;
            label11.Refresh();
            newRow = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(newRow);

            //设置ST_Tab1
            FPD = m_pFun.GetATimesZCZLData(pSP, m_pTimesToTD);
            pD = m_pFun.GetAZCZLData("平均", FPD);

            LPD = m_pFun.GetATimesZCZLData(pSP, m_pLastTimesData);
            LD = m_pFun.GetAZCZLData("平均", LPD);

            // FD comes from GetALastTimesZCZLData and can differ from LD, the last period's own
            // value; the comparison below uses this difference.
            PPD = m_pFun.GetALastTimesZCZLData(pSP, "平均", m_pLastTimesData);
            FD = m_pFun.GetAZCZLData("平均", PPD);

            newRow[0] = SetBuildingPointName(pTN) + UnitNumsString(FD, pD);

            sData = "/";
            // A null value, or one whose magnitude reaches 99999990, leaves the cell as "/".
            if (FD != null)
                if (Math.Abs(FD.ThisData.WY) < 99999990)
                {
                    sData = m_pFun.MyFloatToStr00(FD.ThisData.WY, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot);
                    // When FD is not the last period's own value, the cell is suffixed with PPD's
                    // date and period number, e.g. "12.345(date(6))".
                    if (LD != FD)
                        sData = sData + "(" + m_pFun.GetTablesDateTime(PPD, iDT) + "(" + m_pFun.GetTimesN(PPD, m_RpTCB.BuildingTimesDate).ToString() + "))";
                }
            newRow[1] = sData;

            sData = "/";
            if (pD != null)
                if (Math.Abs(pD.ThisData.WY) < 99999990)
                    sData = m_pFun.MyFloatToStr00(pD.ThisData.WY, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot);
            newRow[2] = sData;

            sData = "/";
            // The difference is written only when both values exist and are below the 99999990
            // bound. It is formatted with the settle unit and decimals rather than the height
            // ones.
            if (FD != null && pD != null)
                if (Math.Abs(FD.ThisData.WY) < 99999990 && Math.Abs(pD.ThisData.WY) < 99999990)
                    sData = m_pFun.MyFloatToStr00(pD.ThisData.WY - FD.ThisData.WY, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
            newRow[3] = sData;
        }
        pTN = pTN.NextNode;
    }

    m_ExcelBook = m_pFun.GetBooks(m_Excel, saveFileDialog1.FileName);
    m_iTotalPages = GetTotalPages(1, RP_dataSet.Tables["ST_Tab_1"].Rows.Count, 22, 1, 2, 12);
    // Pages hold 22 point rows, starting after the header row. With 45 points (46 rows), i takes
    // 1, 23 and 45, giving three sheets named 第1页 to 第3页.
    for (i = 1; i < RP_dataSet.Tables["ST_Tab_1"].Rows.Count; i = i + 22)
    {
        m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);//获取最后一个表格
        m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);//复制模板表格到该文档
        // m counts the pages for the sheet name and the page label.
        m++;
        m_TabsSheet.Name = "第" + m.ToString() + "页";//修改名称
        AddTabelPages(m_TabsSheet, m.ToString(), m_iTotalPages.ToString(), "A1", "C1");
        AddTabelTitle(m_TabsSheet, "A2", "D2");
        AddTabelDate(m_TabsSheet, "D3", "D3", true);
        AddTabelMeasureUnit(m_TabsSheet, "A3", "C3", true);
        
        AddTabelNote(m_TabsSheet, "A30", "D30", true);
        AddTabelLeft(m_TabsSheet, "A31", "B31", true);
        AddTabelMiddle(m_TabsSheet, "C31", "C31", true);
        AddTabelRight(m_TabsSheet, "D31", "D31", true);

        m_pFun.AddTabelString(m_TabsSheet, m_RpCurrentProjectNode.Text, "A4", "C4", 1, false);
        m_pFun.AddTabelString(m_TabsSheet, m_pFun.FromBytesToString(m_RpTCB.ThisData.Instrument), "D4", "D4", 1, false);

        // Row range 0 to 1 is the date header, so every page repeats the period dates above its
        // own slice of point rows.
        m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 1, 3, 0, 1, m_TabsSheet, 2, 6);
        m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 0, 4, i, i + 22, m_TabsSheet, 1, 7);
    }
    // The book is saved once, after all pages are added.
    m_pFun.BookSaveAs(saveFileDialog1.FileName, m_ExcelBook);
}
/// <summary>
/// Fills five columns per point: name, current value, change since the last period, change since
/// the first period, and a remark. No header row is added, so data starts at index 0.
/// </summary>
private void SetZCZL_Tab_2()
{
    int i;
    int m = 0;
    int iDT;
    //显示前5列数据开始循环
    RP_dataSet.Tables["ST_Tab_1"].Clear();
    RP_dataSet.Tables["ST_Tab_1"].Columns.Clear();
    for (i = 0; i < 5; i++)
        ST_Tab_1.Columns.Add();


    TreeNode pTN;
    SettlementPoints pSP;
    PointsData FPD, LPD, PPD, APD, SPD;
    TCXData pD, FD, LD1, AD, LD;
    String sData = "";

    iDT = m_pFun.GetDateTimeType(m_RpCfg, m_RpTCB.BuildingTimesDate);
    pTN = m_RpTCBNode.FirstNode;
    while (pTN != null)
    {
        pSP = (SettlementPoints)pTN.Tag;
        if (checkBoxAllPoint.Checked || pSP.ThisData.Checked == 7)
        {
            label11.Text = pTN.Text;
            label11.Refresh();
            DataRow newRow = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(newRow);

            //设置ST_Tab1
            //设置首期情况
            SPD = m_pFun.GetATimesZCZLData(pSP, m_pTimesSStartTD);
            LD = m_pFun.GetAZCZLData("平均", SPD);
            // FD is the value used as the first period, and LD is the start period's own value;
            // when they differ, a remark names the period FD came from.
            APD = m_pFun.GetAFirstTimesZCZLData(pSP, "平均", m_pTimesSStartTD);
            FD = m_pFun.GetAZCZLData("平均", APD);

            //设置本期和设置情况----------
            FPD = m_pFun.GetATimesZCZLData(pSP, m_pTimesToTD);
            pD = m_pFun.GetAZCZLData("平均", FPD);
            LPD = m_pFun.GetATimesZCZLData(pSP, m_pLastTimesData);
            LD1 = m_pFun.GetAZCZLData("平均", LPD);

            PPD = m_pFun.GetALastTimesZCZLData(pSP, "平均", m_pLastTimesData);
            AD = m_pFun.GetAZCZLData("平均", PPD);

            // Unlike the first variant, the unit string is built from AD, the last-period
            // comparison value.
            newRow[0] = SetBuildingPointName(pTN) + UnitNumsString(AD, pD);

            sData = "/";
            if (pD != null)
                if (Math.Abs(pD.ThisData.WY) < 99999990)
                    sData = m_pFun.MyFloatToStr00(pD.ThisData.WY, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot);
            newRow[1] = sData;

            sData = "/";
            if (AD != null && pD != null)
                if (Math.Abs(AD.ThisData.WY) < 99999990 && Math.Abs(pD.ThisData.WY) < 99999990)
                {
                    sData = m_pFun.MyFloatToStr00(pD.ThisData.WY - AD.ThisData.WY, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                    // Same suffix rule as the first variant: PPD's date and period are appended
                    // when AD is not the last period's own value.
                    if (LD1 != AD)
                        sData = sData + "(" + m_pFun.GetTablesDateTime(PPD, iDT) + "(" + m_pFun.GetTimesN(PPD, m_RpTCB.BuildingTimesDate).ToString() + "))";
                }
            newRow[2] = sData;

            sData = "/";
            if (FD != null && pD != null)
                if (Math.Abs(FD.ThisData.WY) < 99999990 && Math.Abs(pD.ThisData.WY) < 99999990)
                {
                    sData = m_pFun.MyFloatToStr00(pD.ThisData.WY - FD.ThisData.WY, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                    // The remark marks the row with m_sRepair and the date and period of APD, the
                    // period actually used as the first.
                    if (LD != FD)
                        newRow[4] = "*" + m_sRepair + "*首期" + m_pFun.GetTablesDateTime(APD, iDT) + "(" + m_pFun.GetTimesN(APD, m_RpTCB.BuildingTimesDate).ToString() + ")";
                }
            newRow[3] = sData;


            // With no current value, the blocks above are skipped, so column 4 holds only this
            // text.
            if (pD == null)
            {
                newRow[4] = "无本期数据";
            }
        }
        pTN = pTN.NextNode;
    }


    m_ExcelBook = m_pFun.GetBooks(m_Excel, saveFileDialog1.FileName);
    m_iTotalPages = GetTotalPages(0, RP_dataSet.Tables["ST_Tab_1"].Rows.Count, 25, 1, 2, 12);
    // Pages hold 25 rows from index 0; with 60 rows, i takes 0, 25 and 50.
    for (i = 0; i < RP_dataSet.Tables["ST_Tab_1"].Rows.Count; i = i + 25)
    {
        m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);//获取最后一个表格
        m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);//复制模板表格到该文档
        m++;
        m_TabsSheet.Name = "第" + m.ToString() + "页";//修改名称
        AddTabelPages(m_TabsSheet, m.ToString(), m_iTotalPages.ToString(), "A1", "D1");

        m_pFun.AddTabelString(m_TabsSheet, m_RpCurrentProjectNode.Text, "A4", "D4", 1, false);
        //n 代表测量期数
        m_pFun.ReplaceCellString(m_TabsSheet, "A3", "E3", "n", m_pTimesToTD.ThisTD.TimesN.ToString());
        //nn 代表日期
        m_pFun.AddTabelString(m_TabsSheet, m_pFun.GetTablesDateTime(m_pTimesToTD, iDT), "A7", "E7", 1, false);

        AddTabelTitle(m_TabsSheet, "A2", "E2");
        AddTabelMeasureUnit(m_TabsSheet, "C36", "E36", true);

        AddTabelNote(m_TabsSheet, "A35", "D35", true);
        AddTabelLeft(m_TabsSheet, "A6", "B6", true);
        AddTabelMiddle(m_TabsSheet, "C6", "D6", true);
        AddTabelRight(m_TabsSheet, "E6", "E6", true);


        // Writes columns 0 to 5 of rows i to i+25 into the copied sheet.
        m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 0, 5, i, i + 25, m_TabsSheet, 1, 9);
    }
    m_pFun.BookSaveAs(saveFileDialog1.FileName, m_ExcelBook);
}
/// <summary>
/// Builds the same rows as SetZCZL_Tab_2 but puts 12 rows on each page and adds a building outline.
/// </summary>
private void SetZCZL_Tab_3()
{
    int i;
    int m = 0;
    int iDT;
    //显示前5列数据开始循环
    RP_dataSet.Tables["ST_Tab_1"].Clear();
    RP_dataSet.Tables["ST_Tab_1"].Columns.Clear();
    for (i = 0; i < 5; i++)
        ST_Tab_1.Columns.Add();

    TreeNode pTN;
    SettlementPoints pSP;
    PointsData FPD, LPD, PPD, APD, SPD;
    TCXData pD, FD, LD1, AD, LD;
    string sData = "";

    iDT = m_pFun.GetDateTimeType(m_RpCfg, m_RpTCB.BuildingTimesDate);
    pTN = m_RpTCBNode.FirstNode;
    while (pTN != null)
    {
        pSP = (SettlementPoints)pTN.Tag;
        if (checkBoxAllPoint.Checked || pSP.ThisData.Checked == 7)
        {
            label11.Text = pTN.Text;
            label11.Refresh();
            DataRow newRow = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(newRow);

            //设置ST_Tab1
            //设置首期情况
            SPD = m_pFun.GetATimesZCZLData(pSP, m_pTimesSStartTD);
            LD = m_pFun.GetAZCZLData("平均", SPD);
            APD = m_pFun.GetAFirstTimesZCZLData(pSP, "平均", m_pTimesSStartTD);
            FD = m_pFun.GetAZCZLData("平均", APD);

            //设置本期和设置情况----------
            FPD = m_pFun.GetATimesZCZLData(pSP, m_pTimesToTD);
            pD = m_pFun.GetAZCZLData("平均", FPD);
            LPD = m_pFun.GetATimesZCZLData(pSP, m_pLastTimesData);
            LD1 = m_pFun.GetAZCZLData("平均", LPD);

            PPD = m_pFun.GetALastTimesZCZLData(pSP, "平均", m_pLastTimesData);
            AD = m_pFun.GetAZCZLData("平均", PPD);

            newRow[0] = SetBuildingPointName(pTN) + UnitNumsString(AD, pD);

            sData = "/";
            if (pD != null)
                if (Math.Abs(pD.ThisData.WY) < 99999990)
                    sData = m_pFun.MyFloatToStr00(pD.ThisData.WY, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit], m_RpCfg.ThisCfg.m_iRpHeightDot);
            newRow[1] = sData;

            sData = "/";
            if (AD != null && pD != null)
                if (Math.Abs(AD.ThisData.WY) < 99999990 && Math.Abs(pD.ThisData.WY) < 99999990)
                {
                    sData = m_pFun.MyFloatToStr00(pD.ThisData.WY - AD.ThisData.WY, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                    if (LD1 != AD)
                        sData = sData + "(" + m_pFun.GetTablesDateTime(PPD, iDT) + "(" + m_pFun.GetTimesN(PPD, m_RpTCB.BuildingTimesDate).ToString() + "))";
                }
            newRow[2] = sData;

            sData = "/";
            if (FD != null && pD != null)
                if (Math.Abs(FD.ThisData.WY) < 99999990 && Math.Abs(pD.ThisData.WY) < 99999990)
                {
                    sData = m_pFun.MyFloatToStr00(pD.ThisData.WY - FD.ThisData.WY, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
                    if (LD != FD)
                        newRow[4] = "*" + m_sRepair + "*首期" + m_pFun.GetTablesDateTime(APD, iDT) + "(" + m_pFun.GetTimesN(APD, m_RpTCB.BuildingTimesDate).ToString() + ")";
                }
            newRow[3] = sData;


            // With no current value, this text replaces any remark in column 4.
            if (pD == null)
            {
                newRow[4] = "无本期数据";
            }
        }
        pTN = pTN.NextNode;
    }


    // The outline is drawn on the template before any copy is made, so every copied page carries
    // it.
    DrawABuildingsOutline(comboBoxTableType.SelectedIndex, m_XLTTabsSheet, "A21", "E33");

    m_ExcelBook = m_pFun.GetBooks(m_Excel, saveFileDialog1.FileName);
    // Pages hold 12 rows; with 30 rows, i takes 0, 12 and 24.
    m_iTotalPages = GetTotalPages(0, RP_dataSet.Tables["ST_Tab_1"].Rows.Count, 12, 1, 2, 16);
    for (i = 0; i < RP_dataSet.Tables["ST_Tab_1"].Rows.Count; i = i + 12)
    {
        m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);//获取最后一个表格
        m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);//复制模板表格到该文档
        m++;
        m_TabsSheet.Name = "第" + m.ToString() + "页";//修改名称
        AddTabelPages(m_TabsSheet, m.ToString(), m_iTotalPages.ToString(), "A1", "D1");

        m_pFun.AddTabelString(m_TabsSheet, m_RpCurrentProjectNode.Text, "A4", "D4", 1, false);
        //n 代表测量期数
        m_pFun.ReplaceCellString(m_TabsSheet, "A3", "E3", "n", m_pTimesToTD.ThisTD.TimesN.ToString());
        //nn 代表日期
        m_pFun.AddTabelString(m_TabsSheet, m_pFun.GetTablesDateTime(m_pTimesToTD, iDT), "A7", "E7", 1, false);

        AddTabelTitle(m_TabsSheet, "A2", "E2");
        AddTabelMeasureUnit(m_TabsSheet, "C36", "E36", true);

        AddTabelNote(m_TabsSheet, "A35", "D35", true);
        AddTabelLeft(m_TabsSheet, "A6", "B6", true);
        AddTabelMiddle(m_TabsSheet, "C6", "D6", true);
        AddTabelRight(m_TabsSheet, "E6", "E6", true);


        m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 0, 5, i, i + 12, m_TabsSheet, 1, 9);
        // The outline is inserted into each page only while m_bCanInsertMap is set.
        if (m_bCanInsertMap) InsertABuildingsOutline(m_TabsSheet);
    }
    m_pFun.BookSaveAs(saveFileDialog1.FileName, m_ExcelBook);

    // DeleteMap runs only after the book is saved, and only when m_bProgramMap is set.
    if (m_bProgramMap) DeleteMap();
}

}
}
