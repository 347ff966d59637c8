/*
 * Builds two survey report workbooks. Each method fills the shared ST_Tab_1 table in RP_dataSet
 * with formatted strings, one pair of rows per selected point under the tree node m_RpTCBNode. It
 * then copies the template sheet m_XLTTabsSheet once per page, pastes slices of the table into
 * fixed cell ranges, and saves the book under saveFileDialog1.FileName. SetSPWY_Tab_3 lays every
 * period from m_pTimesFromTD to m_pTimesToTD side by side, four columns each. SetSPWY_Tab_4 first
 * shows a header dialog, then reports only the span from m_pTimesSStartTD to m_pTimesToTD. Both
 * read per-point data from m_pDetailRES after GetPointsDataDetailOfATime16 fills it, and print "/"
 * wherever a value is missing or its magnitude reaches 99999990.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Windows.Forms;
using MySql.Data.MySqlClient;


namespace Settlement10x
{
    public partial class ReportTablesForm : Form
    {
        #region SPWY_Tab_3 成果报告用表三:水平位移-水准测量观测成果表三行三列页数表格 LibreOffice已检查

        //成果报告用表三:水平位移-水准测量观测成果表三行三列页数表格
        private bool SetSPWY_Tab_3()
        {
            // i1 is the first table row of the current row page, j1 the first table column of the
            // current column page, and j2 the header column of the period being written for the
            // current point.
            int i1, j1, j2;
            int iTablePage = 0;             //表格页号:XXX
            int iDateTimeType;
            SettlementPoints TCPTag;
            TTimesDate TD1;
            TreeNode tn;
            DataRow pRow, pRowDY;
            DataColumn pColumn;

            string sTemp = "";
            // Rows and columns are both cleared because the column layout depends on how many
            // periods are reported, so each call rebuilds it from scratch.
            RP_dataSet.Tables["ST_Tab_1"].Clear();
            RP_dataSet.Tables["ST_Tab_1"].Columns.Clear();
            ST_Tab_1.Columns.Add();//第0列,首列是近列标题,含点名和高程、累计沉降

            // Rows 0 and 1 are header rows holding each period's date and times number. Point rows
            // therefore begin at row 2, which is why paging starts at i1 = 2.
            pRow = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(pRow);
            pRow = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(pRow);

            // Adds four columns per period after column 0, so three periods give 1 + 3*4 = 13
            // columns. The break makes m_pTimesToTD inclusive; if the chain never reaches it, the
            // loop stops at null.
            TD1 = m_pTimesFromTD;//共有几期数据?
            while (TD1 != null)
            {
                pColumn = ST_Tab_1.Columns.Add();
                pColumn = ST_Tab_1.Columns.Add();
                pColumn = ST_Tab_1.Columns.Add();
                pColumn = ST_Tab_1.Columns.Add();
                if (TD1 == m_pTimesToTD) break;
                else TD1 = TD1.Next;
            }//End of While

            // Chosen once and reused for every date string in this table.
            iDateTimeType = m_pFun.GetDateTimeType(m_RpCfg, m_RpTCB.BuildingTimesDate);
            tn = m_RpTCBNode.FirstNode;
            while (tn != null)
            {//游览每个观测点
                TCPTag = (SettlementPoints)tn.Tag;
                // A point is reported when the all-points box is ticked, or when its own Checked
                // value equals PointUsed.TimeUsed.
                if (checkBoxAllPoint.Checked ||
                    TCPTag.ThisData.Checked == (int)PointUsed.TimeUsed)
                {//检查上后选择哪些点
                    // Shows the point being processed; Refresh repaints the label at once, since
                    // the loop keeps the UI thread busy.
                    label11.Text = tn.Text;
                    label11.Refresh();
                    // Each point takes two rows: pRow for measured values and pRowDY for the
                    // audited ones. Point p, counting from 0, sits at rows 2+2p and 3+2p, so every
                    // page block of 20 rows holds 10 points.
                    pRow = RP_dataSet.Tables["ST_Tab_1"].NewRow();
                    RP_dataSet.Tables["ST_Tab_1"].Rows.Add(pRow);
                    pRowDY = RP_dataSet.Tables["ST_Tab_1"].NewRow();
                    RP_dataSet.Tables["ST_Tab_1"].Rows.Add(pRowDY);

                    // For the k-th period (from 0), j2 = 1 + 4k. For example, k = 2 gives j2 = 9:
                    // the date and times number go to column 9, and height, change and total go to
                    // columns 10, 11 and 12.
                    TD1 = m_pTimesFromTD;//每个观测点的第1列开始
                    j2 = 1;
                    while (TD1 != null)
                    {//游览每个期次,1、第2列开始是数据区
                        // Header rows 0 and 1 are rewritten for every point with the same values.
                        // Column j2 itself stays empty in the point rows.
                        RP_dataSet.Tables["ST_Tab_1"].Rows[0][j2] = //第1行数据区
                            m_pFun.GetTablesDateTime(TD1, iDateTimeType);
                        RP_dataSet.Tables["ST_Tab_1"].Rows[1][j2] =
                            (TD1.ThisTD.TimesN).ToString();//第2行数据区

                        //提取该观测点本期之前的最近期数据
                        m_iRepaired = m_pFun.GetPointsDataDetailOfATime16(
                            m_pDetailRES, m_pTimesSStartTD.ThisTD.ymdhm, TD1.ThisTD.ymdhm,
                            TCPTag, m_RpTCB.BuildingTimesDate);

                        // A value is filled in only when the record m_pDetailRES[1] belongs to
                        // this very period and its magnitude is below 99999990. Otherwise the
                        // period had no observation for the point, or held that out-of-range
                        // value, and the cell keeps "/".
                        sTemp = "/";
                        if (m_pDetailRES[1].ThisData.TimesN == TD1.ThisTD.TimesN)
                            if (Math.Abs(m_pDetailRES[1].ThisData.fHeight) < 99999990d)
                                sTemp = m_pFun.MyFloatToStr00(
                                    m_pDetailRES[1].ThisData.fHeight,
                                    m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit],
                                    m_RpCfg.ThisCfg.m_iRpHeightDot);
                        // Measured height goes to the first data column of the period, after
                        // conversion by the configured height unit factor and decimals.
                        pRow[j2 + 1] = sTemp;//高程区

                        sTemp = "/";
                        if (m_pDetailRES[1].ThisData.TimesN == TD1.ThisTD.TimesN)
                            if (Math.Abs(m_pDetailRES[1].ThisData.fHeightLast) < 99999990d)
                                sTemp = m_pFun.MyFloatToStr00(
                                    m_pDetailRES[1].ThisData.fHeightLast,
                                    m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit],
                                    m_RpCfg.ThisCfg.m_iRpHeightDot);
                        // The audited row uses fHeightLast in the same column position.
                        pRowDY[j2 + 1] = sTemp;//审核高程区

                        //本次
                        sTemp = "/";
                        // The change cell is always "/" for the starting period m_pTimesSStartTD.
                        // When bThisS is set, fThisS is divided by 1000 before unit conversion and
                        // tagged with m_sRepairKH, and no magnitude check applies. Otherwise
                        // fThisSubS is used, subject to the 99999990 limit.
                        if (TD1 != m_pTimesSStartTD)
                            if (m_pDetailRES[1].ThisData.TimesN == TD1.ThisTD.TimesN)
                                if (m_pDetailRES[1].ThisData.bThisS)
                                {//计算中误差
                                    sTemp = m_pFun.MyFloatToStr00(
                                        m_pDetailRES[1].ThisData.fThisS / 1000d,
                                        m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit],
                                        m_RpCfg.ThisCfg.m_iRpSettleDot);
                                    sTemp += m_sRepairKH;
                                }
                                else
                                { //原始
                                    if (Math.Abs(m_pDetailRES[1].ThisData.fThisSubS) < 99999990d)
                                        sTemp = m_pFun.MyFloatToStr00(
                                            m_pDetailRES[1].ThisData.fThisSubS,
                                            m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit],
                                            m_RpCfg.ThisCfg.m_iRpSettleDot);
                                }
                        pRow[j2 + 2] = sTemp;//本次区

                        //上次
                        sTemp = "/";
                        // Same rules as the change cell above, but the audited row reads fThisDy
                        // in the bThisS case and fThisLoad otherwise.
                        if (TD1 != m_pTimesSStartTD)
                            if (m_pDetailRES[1].ThisData.TimesN == TD1.ThisTD.TimesN)
                                if (m_pDetailRES[1].ThisData.bThisS)
                                {//计算中误差
                                    sTemp = m_pFun.MyFloatToStr00(
                                        m_pDetailRES[1].ThisData.fThisDy / 1000d,
                                        m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit],
                                        m_RpCfg.ThisCfg.m_iRpSettleDot);
                                    sTemp += m_sRepairKH;
                                }
                                else
                                { //原始
                                    if (Math.Abs(m_pDetailRES[1].ThisData.fThisLoad) < 99999990d)
                                        sTemp = m_pFun.MyFloatToStr00(
                                            m_pDetailRES[1].ThisData.fThisLoad,
                                            m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit],
                                            m_RpCfg.ThisCfg.m_iRpSettleDot);
                                }
                        pRowDY[j2 + 2] = sTemp;//审核上次区

                        //累计
                        sTemp = "/";
                        // Unlike the change cell, the cumulative value is not blanked for the
                        // starting period.
                        if (m_pDetailRES[1].ThisData.TimesN == TD1.ThisTD.TimesN)
                            if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 99999990d)
                                sTemp = m_pFun.MyFloatToStr00(
                                    m_pDetailRES[1].ThisData.fTotalS,
                                    m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit],
                                    m_RpCfg.ThisCfg.m_iRpSettleDot);
                        pRow[j2 + 3] = sTemp;

                        //审核累计
                        sTemp = "/";
                        // The audited cumulative value comes from fTotalLoad, with the same period
                        // and range checks.
                        if (m_pDetailRES[1].ThisData.TimesN == TD1.ThisTD.TimesN)
                            if (Math.Abs(m_pDetailRES[1].ThisData.fTotalLoad) < 99999990d)
                                sTemp = m_pFun.MyFloatToStr00(
                                    m_pDetailRES[1].ThisData.fTotalLoad,
                                    m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit],
                                    m_RpCfg.ThisCfg.m_iRpSettleDot);
                        pRowDY[j2 + 3] = sTemp;

                        // Moves to the next period's four-column block.
                        j2 += 4;

                        if (TD1 == m_pTimesToTD) break;
                        else TD1 = TD1.Next;
                    }//End While TD1
                    // After the period loop, m_pDetailRES and m_iRepaired hold the lookup for the
                    // last period written. The name marks below therefore describe that last
                    // lookup.
                    sTemp = SetBuildingPointName(tn);
                    // When m_pDetailRES[0] is not the starting period and its ymdhm is -1, the
                    // name gets "*", m_cAdded and that record's times number in brackets.
                    if (m_pDetailRES[0].ThisData.TimesN != m_pTimesSStartTD.ThisTD.TimesN)
                        if (m_pDetailRES[0].ThisData.ymdhm == -1d)//上次布设时间是-1（原数据或追加数据）
                            sTemp = sTemp + "*" + m_cAdded + "(" + m_pDetailRES[0].ThisData.TimesN + ")";
                    // A positive repaired count from the last lookup is appended as "*", m_sRepair
                    // and the count in brackets.
                    if (m_iRepaired > 0) sTemp = sTemp + "*" + m_sRepair + "(" + m_iRepaired + ")";
                    // Only the measured row carries the name; column 0 of the audited row stays
                    // empty.
                    pRow[0] = sTemp;//第0列是下列标题区
                }
                tn = tn.NextNode;
            }//End of 每个观测点Wile(tn)

            //===至此，此项目、或不含首行首列的行列数据，已填写完毕。
            m_ExcelBook = m_pFun.GetBooks(m_Excel, saveFileDialog1.FileName);

            // Given the same row start and step (2, 20) and column start and step (1, 16) that the
            // paging loops below use.
            m_iTotalPages = GetTotalPages( //成果报告用表三:水平位移-水准测量观测成果表
                2,
                RP_dataSet.Tables["ST_Tab_1"].Rows.Count, 20,//含20行数据
                1,
                RP_dataSet.Tables["ST_Tab_1"].Columns.Count, 16);
            //修改模板的页号区
            i1 = 2; //成果报告用表三:水平位移-水准测量观测成果表
            // Row pages step 20 table rows (10 points) and column pages step 16 columns (4
            // periods). For example, 25 points give 52 rows, so i1 = 2, 22, 42. Six periods give
            // 25 columns, so j1 = 1, 17. That makes 3 × 2 = 6 sheets, numbered row page by row
            // page.
            while (i1 < RP_dataSet.Tables["ST_Tab_1"].Rows.Count)
            {//共行页
                j1 = 1;
                while (j1 < RP_dataSet.Tables["ST_Tab_1"].Columns.Count)
                {//共列页
                    // Takes the book's last sheet and passes it with the template to
                    // GetTabsSheetCopy; the sheet it returns becomes the page filled below.
                    m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);
                    m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);

                    iTablePage++;
                    // Page names run 第1页, 第2页 and so on, in creation order.
                    m_TabsSheet.Name = "第" + iTablePage + "页";

                    // The cell addresses here and below are fixed positions in the template
                    // layout. A template change needs matching edits here.
                    AddTabelPages(m_TabsSheet, iTablePage.ToString(), m_iTotalPages.ToString(), "A1", "L1");//页次区
                    m_pFun.AddTabelString(m_TabsSheet, m_RpCurrentProjectNode.Text, "B3", "K3", 1, false);//项目名称区
                    AddTabelTitle(m_TabsSheet, "A2", "Q2");//标题区
                    AddTabelMeasureUnit(m_TabsSheet, "L3", "Q3", true);//测量单位区
                    AddTabelDataUnit_SPWY3(m_TabsSheet);//数据区表头

                    AddTabelLeft(m_TabsSheet, "A30", "E30", true);//左签名区
                    AddTabelMiddle(m_TabsSheet, "F30", "K30", true);//中签名区
                    AddTabelRight(m_TabsSheet, "L30", "Q30", true);//右签名区

                    //====数据库数据清晰区 B4到Q25
                    m_pFun.AddDataSetCellToTabel(//标题
                        m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"],
                        0, j1,//数据集源表左上角单元格坐标
                        "B4", "E4");//选定区，指表格的左上和右下单元格坐标
                    // Together with the call above, these copy row 0 at columns j1, 4+j1, 8+j1 and
                    // 12+j1, the date column of each period on this column page. For j1 = 17 that
                    // reads columns 17, 21, 25 and 29.
                    m_pFun.AddDataSetCellToTabel(//标题
                        m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"],
                        0, 4 + j1,//数据集源表左上角单元格坐标
                        "F4", "I4");//选定区，指表格的左上和右下单元格坐标
                    m_pFun.AddDataSetCellToTabel(//标题
                        m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"],
                        0, 8 + j1,//数据集源表左上角单元格坐标
                        "J4", "M4");//选定区，指表格的左上和右下单元格坐标
                    m_pFun.AddDataSetCellToTabel(//标题
                        m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"],
                        0, 12 + j1,//数据集源表左上角单元格坐标
                        "N4", "Q4");//选定区，指表格的左上和右下单元格坐标

                    // Row 1 holds the times numbers, copied with the "n" argument into the
                    // two-cell ranges under each date.
                    m_pFun.AddDataSetCellToTabel(//成果报告用表三:水平位移-水准测量观测成果表三行三列页数表格
                        m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"],
                        1, j1,//数据集源表左上角单元格坐标
                        "B6", "C6", "n");//选定区，指表格的左上和右下单元格坐标
                    m_pFun.AddDataSetCellToTabel(
                        m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"],
                        1, 4 + j1,//数据集源表左上角单元格坐标
                        "F6", "G6", "n");//选定区，指表格的左上和右下单元格坐标
                    m_pFun.AddDataSetCellToTabel(
                        m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"],
                        1, 8 + j1,//数据集源表左上角单元格坐标
                        "J6", "K6", "n");//选定区，指表格的左上和右下单元格坐标
                    m_pFun.AddDataSetCellToTabel(
                        m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"],
                        1, 12 + j1,//数据集源表左上角单元格坐标
                        "N6", "O6", "n");//选定区，指表格的左上和右下单元格坐标

                    // Copies column 0 (point names) two table rows at a time, placing point n of
                    // the page at sheet row 10+2n, column 1.
                    for (int i = 0; i < 20; i += 2)
                        m_pFun.SetDataSetTableToSheetCells(
                            RP_dataSet.Tables["ST_Tab_1"], 0, 1,
                            i1 + i, i1 + i + 1, m_TabsSheet, 1, 10 + i);//成果报告用表三:水平位移-水准测量观测成果表

                    // Each period's block starts at source column j1+i+1, skipping the date column
                    // j1+i. It lands at sheet column 3+i, row 10. For j1 = 1 and i = 4 the source
                    // starts at column 6, the second period's height, and the target at sheet
                    // column 7.
                    for (int i = 0; i < 16; i += 4)
                        m_pFun.SetDataSetTableToSheetCells(
                            RP_dataSet.Tables["ST_Tab_1"],
                            j1 + i + 1, j1 + i + 4,//源表左上角单元格列坐标:从1开始
                            i1, i1 + 20,//源表左上角单元格行坐标:从2开始
                            m_TabsSheet, 3 + i, 10);//源表左上角单元格在目标表的列、行坐标
                    // Next column page of four periods.
                    j1 += 16;
                }//End of While j1
                // Next row page of ten points.
                i1 += 20;
            }//End of While i1		
            // The book is saved once, after all pages are built.
            m_pFun.BookSaveAs(saveFileDialog1.FileName, m_ExcelBook);    
            return true;
        }
        #endregion
        #region SPWY_Tab_4 成果报告用表四:水平位移-水准测量观测成果 LibreOffice已检查

        //成果报告用表四:水平位移-水准测量观测成果表
        private bool SetSPWY_Tab_4()
        {
            // i1 is the first table row of the current page; this table has a single column page.
            int i1;
            int iTablePage = 0;             //表格页号:XXX
            int iDateTimeType;
            SettlementPoints TCPTag;
            DataRow pRow;
            TreeNode tn;
            string sTemp = "";

            // The header strings file sits in the executable's directory. It is named after the
            // full project/building/node name plus "-报表SPWY4.hed", so each node keeps its own
            // header values.
            string sTabHeaderFileName = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) +
                "\\" + m_pFun.GetFullName(m_RpCurrentProjectNode, m_RpCurrentBuildingNode, m_RpTCBNode, false) + "-报表SPWY4.hed";

            //跳表格单位负责人等可修改数据
            TabHeaderStrings pStrs = GetTabHeader(sTabHeaderFileName);

            // Strings 0, 2 and 5 are overwritten from current project and instrument data before
            // the dialog opens. Saved values for these three never carry over.
            pStrs.Strs.String0 = m_RpCurrentProjectNode.Text;
            pStrs.Strs.String2 = m_pFun.FromBytesToString(m_RpTCB.ThisData.Instrument);
            pStrs.Strs.String5 = m_pFun.SetJDDate(m_RpTCB.ThisData.JDDate);

            SPWY_4HeaderForm pSPWY_4HeaderForm = new SPWY_4HeaderForm(pStrs);
            // Cancelling the dialog returns false before the header is saved or any table or
            // workbook is touched.
            if (pSPWY_4HeaderForm.ShowDialog() != DialogResult.OK) return false;
            
            // Persists whatever the user edited in the dialog, for the next run on the same node.
            SaveTabHeader(sTabHeaderFileName, pStrs);
            pSPWY_4HeaderForm.Dispose();
            
            RP_dataSet.Tables["ST_Tab_1"].Clear();
            RP_dataSet.Tables["ST_Tab_1"].Columns.Clear();
            // Columns: 0 point name, 1 height, 2 change, 3 cumulative, 4 remark.
            for (i1 = 0; i1 < 5; i1++) ST_Tab_1.Columns.Add();//Clm=0~4共5列数据区,首列是近列标题,含点名和高程、累计沉降

            //生成前两行
            pRow = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(pRow);
            pRow = RP_dataSet.Tables["ST_Tab_1"].NewRow();
            RP_dataSet.Tables["ST_Tab_1"].Rows.Add(pRow);

            iDateTimeType = m_pFun.GetDateTimeType(m_RpCfg, m_RpTCB.BuildingTimesDate);
            // Row 0 holds the span "自" start date(times number) and the end date. Row 1 holds the
            // end date, the previous date and the span from the start, each with its times number.
            RP_dataSet.Tables["ST_Tab_1"].Rows[0][1] = "自" +
                m_pFun.GetTablesDateTime(m_pTimesSStartTD, iDateTimeType) + "(" + m_pTimesSStartTD.ThisTD.TimesN + ")";
            RP_dataSet.Tables["ST_Tab_1"].Rows[0][2] =
                m_pFun.GetTablesDateTime(m_pTimesToTD, iDateTimeType) + "(" + m_pTimesToTD.ThisTD.TimesN + ")";
            RP_dataSet.Tables["ST_Tab_1"].Rows[1][1] =
                m_pFun.GetTablesDateTime(m_pTimesToTD, iDateTimeType) + "(" + m_pTimesToTD.ThisTD.TimesN + ")";

            // Without previous-period data, the "since previous" header shows "/".
            if (m_pLastTimesData != null)
                RP_dataSet.Tables["ST_Tab_1"].Rows[1][2] = 
                    "自" + m_pFun.GetTablesDateTime(m_pLastTimesData, iDateTimeType) + "(" + m_pLastTimesData.ThisTD.TimesN + ")";
            else RP_dataSet.Tables["ST_Tab_1"].Rows[1][2] = "/";
            RP_dataSet.Tables["ST_Tab_1"].Rows[1][3] =
                "自" + m_pFun.GetTablesDateTime(m_pTimesSStartTD, iDateTimeType) + "(" + m_pTimesSStartTD.ThisTD.TimesN + ")";
            
            // Walks every child of the point node in tree order; only the selection test below
            // decides which points appear.
            tn = m_RpTCBNode.FirstNode;
            while (tn != null)
            {//游览每个观测点
                TCPTag = (SettlementPoints)tn.Tag;
                if (checkBoxAllPoint.Checked ||
                    TCPTag.ThisData.Checked == (int)PointUsed.TimeUsed)
                {//检查上后选择哪些点
                    label11.Text = tn.Text;
                    label11.Refresh();
                    pRow = RP_dataSet.Tables["ST_Tab_1"].NewRow();
                    RP_dataSet.Tables["ST_Tab_1"].Rows.Add(pRow);

                    m_bAddedPoint = false;
                    // One lookup per point covers the whole span from the start period to the end
                    // period. Its index 1 record is then checked against m_pTimesToTD.
                    m_iRepaired = m_pFun.GetPointsDataDetailOfATime16(
                        m_pDetailRES, m_pTimesSStartTD.ThisTD.ymdhm, m_pTimesToTD.ThisTD.ymdhm,
                        TCPTag, m_RpTCB.BuildingTimesDate);

                    //第0列是点名
                    sTemp = SetBuildingPointName(tn);
                    pRow[0] = sTemp;

                    //第1列是高程
                    sTemp = "/";
                    // Height is shown only when the record found is from the end period and within
                    // the 99999990 limit.
                    if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)
                        if (Math.Abs(m_pDetailRES[1].ThisData.fHeight) < 99999990d)
                            sTemp = m_pFun.MyFloatToStr00(
                                m_pDetailRES[1].ThisData.fHeight,
                                m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit],
                                m_RpCfg.ThisCfg.m_iRpHeightDot);
                    pRow[1] = sTemp;//高程区

                    //第2列是本次沉降、第3列是累计沉降
                    sTemp = "/";
                    // When the start and end periods are the same, there is no change to report
                    // and the cell stays "/".
                    if ( m_pTimesSStartTD != m_pTimesToTD)
                        if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)
                            if (m_pDetailRES[1].ThisData.bThisS)
                            {//计算中误差
                                sTemp = m_pFun.MyFloatToStr00(
                                    m_pDetailRES[1].ThisData.fThisS / 1000d,
                                    m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit],
                                    m_RpCfg.ThisCfg.m_iRpSettleDot);
                                sTemp += m_sRepairKH;//后缀注明中误差K
                            }
                            else
                            { //原始
                                if (Math.Abs(m_pDetailRES[1].ThisData.fThisSubS) < 99999990d)
                                    sTemp = m_pFun.MyFloatToStr00(
                                        m_pDetailRES[1].ThisData.fThisSubS,
                                        m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit],
                                        m_RpCfg.ThisCfg.m_iRpSettleDot);
                            }
                    pRow[2] = sTemp;//本次沉降区

                    sTemp = "/";
                    if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)
                        if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 99999990d)
                            sTemp = m_pFun.MyFloatToStr00(
                                m_pDetailRES[1].ThisData.fTotalS,
                                m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit],
                                m_RpCfg.ThisCfg.m_iRpSettleDot);
                    pRow[3] = sTemp;//累计沉降区

                    sTemp = "";

                    // The remark marks a point whose first record, m_pDetailRES[0], is not from
                    // the starting period. It appends that record's date and times number, but
                    // only when fTotalS is within range. The repaired count follows if positive.
                    // Either part may be absent, leaving an empty string.
                    if(Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 99999990d)
                        if (m_pDetailRES[0].ThisData.TimesN != m_pTimesSStartTD.ThisTD.TimesN)
                        {
                            sTemp = sTemp + "*" + m_cAdded + "*首期" +
                                m_pFun.GetTablesDateTime(m_pDetailRES[0], iDateTimeType) +
                                "(" + m_pDetailRES[0].ThisData.TimesN + ")";
                        }

                    if (m_iRepaired > 0) sTemp = sTemp + "*" + m_sRepair + "(" + m_iRepaired + ")";
                    pRow[4] = sTemp;//第4列是是否观测值被修改

                    //第二行是审核高程、审核本次沉降和审核累计沉降
                    pRow = RP_dataSet.Tables["ST_Tab_1"].NewRow();
                    // The second row per point holds audited height, change and cumulative values
                    // in columns 1–3. Its columns 0 and 4 stay empty.
                    RP_dataSet.Tables["ST_Tab_1"].Rows.Add(pRow);
                    sTemp = "/";
                    if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)
                        if (Math.Abs(m_pDetailRES[1].ThisData.fHeightLast) < 99999990d)
                            sTemp = m_pFun.MyFloatToStr00(
                                m_pDetailRES[1].ThisData.fHeightLast,
                                m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpHeightUnit],
                                m_RpCfg.ThisCfg.m_iRpHeightDot);
                    pRow[1] = sTemp;//审核高程区

                    sTemp = "/";
                    if (m_pTimesSStartTD != m_pTimesToTD) 
                        if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)
                            if (m_pDetailRES[1].ThisData.bThisS)
                            {//计算中误差
                                sTemp = m_pFun.MyFloatToStr00(
                                    m_pDetailRES[1].ThisData.fThisDy / 1000d,
                                    m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit],
                                    m_RpCfg.ThisCfg.m_iRpSettleDot);
                                sTemp += m_sRepairKH;
                            }
                            else
                            { 
                                if (Math.Abs(m_pDetailRES[1].ThisData.fThisLoad) < 99999990d)
                                    sTemp = m_pFun.MyFloatToStr00(
                                        m_pDetailRES[1].ThisData.fThisLoad,
                                        m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit],
                                        m_RpCfg.ThisCfg.m_iRpSettleDot);
                            }
                    pRow[2] = sTemp;//审核沉降区

                    sTemp = "/";
                    if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)
                        if (Math.Abs(m_pDetailRES[1].ThisData.fTotalLoad) < 99999990d)
                            sTemp = m_pFun.MyFloatToStr00(
                                m_pDetailRES[1].ThisData.fTotalLoad,
                                m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit],
                                m_RpCfg.ThisCfg.m_iRpSettleDot);
                    pRow[3] = sTemp;//审核累计沉降区
                }
                tn = tn.NextNode;
            }//End of 每个观测点Wile(tn)
            
            //===至此，此项目、或不含首行首列的行列数据，已填写完毕。
            DrawABuildingsOutline(comboBoxTableType.SelectedIndex, m_XLTTabsSheet, "A8", "G8");//画项目布置图			
            // The workbook is opened after the project outline has been drawn on the template
            // m_XLTTabsSheet, so the page copies made below are taken after that drawing.
            m_ExcelBook = m_pFun.GetBooks(m_Excel, saveFileDialog1.FileName);

            // The column extent passed is the fixed 2, not the table's column count, matching the
            // single column page. Rows still page by 20.
            m_iTotalPages = GetTotalPages(2, RP_dataSet.Tables["ST_Tab_1"].Rows.Count, 20, 1, 2, 16);
            //修改模板的页号区
            i1 = 2;//水平位移-水准测量观测成果表
            // Each sheet takes 20 table rows, which is 10 points. For example, 15 points give 32
            // rows, so i1 = 2, 22 and two sheets.
            while (i1 < RP_dataSet.Tables["ST_Tab_1"].Rows.Count)
            {//共页
                m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);
                m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);

                iTablePage++;
                m_TabsSheet.Name = "第" + iTablePage + "页";

                // Page number and total go in A1:E1. The other fixed addresses below follow the
                // SPWY4 template layout.
                AddTabelPages(m_TabsSheet, iTablePage.ToString(), m_iTotalPages.ToString(), "A1", "E1");//页次区
                
                AddTabelTitle(m_TabsSheet, "A2", "G2");//标题区
                AddTabelDate(m_TabsSheet, "E3", "G3", true);//编辑日期区
                AddTabelMeasureUnit(m_TabsSheet, "A32", "E32", true);//测量单位区
                AddTabelDataUnit_SPWY4(m_TabsSheet);//数据区
                AddTabelLeft2(m_TabsSheet, "A33", "C33", "A34");//上左签名区A33到C34
                AddTabelRight2(m_TabsSheet, "D33", "E33", "D34");//上右签名区D33到E34

                m_pFun.AddTabelString(m_TabsSheet, m_RpCurrentProjectNode.Text, "B4", "C4", 0, false);//项目名称区
                // Preparer and technical lead (String1, String4) come from the dialog. Instrument
                // and the last check date are read from m_RpTCB again, not from the dialog's
                // strings.
                m_pFun.AddTabelString(m_TabsSheet, pStrs.Strs.String1, "E4", "E4", 0, false);//编制
                m_pFun.AddTabelString(m_TabsSheet, m_pFun.FromBytesToString(m_RpTCB.ThisData.Instrument), "G4", "G4", 0, false);//仪器型号及检验日期
                m_pFun.AddTabelString(m_TabsSheet, pStrs.Strs.String4, "B5", "E5", 0, false);//技术负责
                m_pFun.AddTabelString(m_TabsSheet, m_pFun.SetJDDate(m_RpTCB.ThisData.JDDate), "G5", "G5", 0, false);//最近校平与测试时间

                // The header rows 0 and 1 are copied onto every page, since each page starts from
                // a fresh template copy.
                m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 1, 2, 0, 1, m_TabsSheet, 2, 6);//时间		
                m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 2, 3, 0, 1, m_TabsSheet, 6, 6);//最后一次与上一次			
                m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 1, 2, 1, 2, m_TabsSheet, 2, 11);//测次
                m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 2, 4, 1, 2, m_TabsSheet, 4, 11);//最后一次与首期

                // Point names from column 0 go to sheet column 1, two sheet rows per point,
                // starting at row 12.
                for (int i = 0; i < 20; i += 2)//水平位移-水准测量观测成果表每个观测点的数据区
                    m_pFun.SetDataSetTableToSheetCells(
                        RP_dataSet.Tables["ST_Tab_1"], 0, 1,//列0,每两行一个观测点
                        i1 + i, i1 + i + 1, m_TabsSheet, 1, 12 + i);//点名是：列1,行12起

                // Height, change and cumulative columns 1–3 for this page's 20 rows are pasted as
                // one block at sheet column 3, row 12.
                m_pFun.SetDataSetTableToSheetCells(//高程、本次沉降和累计沉降
                    RP_dataSet.Tables["ST_Tab_1"], 1, 4,
                    i1, i1 + 20,
                    m_TabsSheet, 3, 12);//目标是：第3列，第12行

                // Remarks from column 4 are placed per point at sheet column 6, aligned with each
                // point's first row.
                for (int i = 0; i < 20; i += 2)//备注
                    m_pFun.SetDataSetTableToSheetCells(
                        RP_dataSet.Tables["ST_Tab_1"], 4, 5,
                        i1 + i, i1 + i + 1,
                        m_TabsSheet, 6, 12 + i);//备注是：列6,行12起
                // The outline image is inserted on each page only when m_bCanInsertMap is set.
                if (m_bCanInsertMap)
                    InsertABuildingsOutline(m_TabsSheet);//插入工程位置示意图				
                i1 += 20;
            }//End of While i1

            m_pFun.BookSaveAs(saveFileDialog1.FileName, m_ExcelBook);
            // The generated map is removed after saving, only when m_bProgramMap is set.
            if (m_bProgramMap) DeleteMap();
            return true;
        }
        #endregion
    }
}
