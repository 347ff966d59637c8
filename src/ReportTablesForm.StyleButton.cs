/*
 * Builds an Excel report from a template workbook when the button is clicked. It obtains the Excel
 * application, saves the dialog settings, picks a template workbook by the building type and a
 * template sheet by the chosen table type, copies that sheet into a new workbook and fills its
 * header, data and footer cells. A nested switch drives the work: m_RpTCB.ThisData.BuildingID
 * chooses the template file that sits beside the executable, and comboBoxTableType.SelectedIndex +
 * 1 chooses the sheet and its cell layout. The form fields m_Excel, m_XLTTabsBook, m_XLTTabsSheet,
 * m_ExcelBook and m_TabsSheet are set in that order, and every AddTabel helper writes into
 * m_TabsSheet. Only a run that reaches the end hides label11, passes the template workbook to
 * CloseTabsBook and makes Excel visible.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.IO;

using Microsoft.Win32;
using Excel = Microsoft.Office.Interop.Excel;

namespace Settlement10x
{
    public partial class ReportTablesForm : Form
    {
         #region 按钮响应

        /// <summary>
        /// Click handler that builds the whole report in one pass. Every branch follows the same
        /// order: open the template workbook, find the template sheet, add a new workbook, copy the
        /// sheet into it, then fill cells through the AddTabel helpers. The cell addresses given to
        /// those helpers are fixed per layout and must match the rows and columns of the named
        /// template sheet. If a row moves in a template .xls file, the matching addresses here must
        /// be edited too.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // GetExcel receives the current m_Excel and its result replaces it, so an instance
            // held from an earlier click is passed back in. A null result ends the handler before
            // GetAndSaveCFG runs, so nothing is saved and no workbook is touched.
            m_Excel = m_pFun.GetExcel(m_Excel);           //查找关联EXCEL的主程序
            if (m_Excel == null)
            {
                // m_Excel is left null here, so the next click hands null to GetExcel and the
                // lookup starts over.
                return;
            }
            // Called once per click, only after an Excel instance is in hand and before any
            // template is opened. Whatever it does therefore happens even when a later template
            // lookup fails and the handler returns early.
            GetAndSaveCFG();
            // label11 is shown while the report is built and hidden again near the end of the
            // handler. Any early return below skips that reset, so the label stays visible after a
            // missing template workbook or sheet.
            label11.Visible = true;
            // Computed once before the branches, although only the layouts that write a "(…数)"
            // times-unit cell read it. Those layouts index m_pFun.charTimesUnit with
            // nThisDataBuilding - 1. The value must therefore be at least 1 and no larger than the
            // array length: 1 reads element 0, 2 reads element 1, and 0 would index -1 and throw
            // an IndexOutOfRangeException.
            int nThisDataBuilding = m_pFun.GetTimesUnitType(m_RpCfg, m_RpTCB.BuildingTimesDate);

            // The building type selects the template workbook. IDs 0, 3, 4 and 13 share the
            // settlement workbook, and 11, 12, 14, 15 and 16 each have their own. Any other ID
            // matches no case, so no workbook is created. Control then goes straight to the
            // closing steps, which hide label11, pass the current m_XLTTabsBook to CloseTabsBook
            // and show Excel.
            switch (m_RpTCB.ThisData.BuildingID)
            {
                case 0:                   //沉降报表
                case 3:
                case 4:
                case 13:

                    // The template path is the executable's directory joined with a fixed file
                    // name, so the .xls file must sit beside the program. The returned workbook is
                    // kept in m_XLTTabsBook until CloseTabsBook runs at the end of the handler.
                    m_XLTTabsBook = m_pFun.GetExcelXLTTabsBook(m_Excel, Path.GetDirectoryName(Application.ExecutablePath) + "\\沉降报表样式.xls");
                    // Returning here happens after GetAndSaveCFG has run and label11 was shown.
                    // The closing steps are never reached, so the label stays visible and Excel's
                    // visibility is not changed.
                    if (m_XLTTabsBook == null)
                    {
                        return;
                    }

                    // SelectedIndex is zero-based while the case labels start at 1: index 0 gives
                    // case 1 and index 20 gives case 21. With no selection SelectedIndex is -1,
                    // which gives 0 and matches no case. The switch then does nothing and the
                    // closing steps still run.
                    switch (comboBoxTableType.SelectedIndex + 1)
                    {
                        case 1://沉降点高程成果表
                            // The template sheet is looked up by its exact name, including the
                            // numeric prefix, so renaming a sheet inside the template file makes
                            // this lookup come back null.
                            m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("1_高程成果表", m_XLTTabsBook);//获得Excel模版的工作表模版    
                            // The sheet is checked before Workbooks.Add runs, so a missing
                            // template sheet returns without leaving a new, empty workbook open in
                            // Excel.
                            if (m_XLTTabsSheet == null)
                            {
                                return;
                            }

                            // Adds a fresh workbook to the running Excel application and keeps it
                            // in m_ExcelBook. The template workbook stays separate and is closed
                            // later, while this one is left open for the user.
                            m_ExcelBook = m_Excel.Application.Workbooks.Add(true);                     //新建一个Excel文件，创建一个工作簿
                            // GetTheLastSheet supplies the sheet that the copy is placed against.
                            // Its result is stored here only so it can be handed to
                            // GetTabsSheetCopy on the next line.
                            m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);                      //为当前表指针赋值
                            // The copy's result replaces m_TabsSheet. From here on every AddTabel
                            // call writes into the copied template sheet, not into the sheet found
                            // on the previous line.
                            m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);    //表复制

                            // The fill calls follow. Each takes the target sheet plus a start and
                            // an end cell that bound the range it writes into. The two
                            // single-space strings are passed unchanged in every AddTabelPages
                            // call in this handler; only the range differs between layouts.
                            AddTabelPages(m_TabsSheet, " ", " ", "B1", "H1");
                            // AddTabelTitle is given only a range, not the title text. Whatever
                            // text lands in B2–J2 comes from inside the helper, not from this
                            // call.
                            AddTabelTitle(m_TabsSheet, "B2", "J2");
                            AddTabelDate(m_TabsSheet, "B4", "E4", true);
                            AddTabelMeasureUnit(m_TabsSheet, "F4", "J4", true);
                            // The data-unit helper is chosen per layout and is the only call here
                            // that fills the body of the sheet. The header and footer calls around
                            // it only touch the listed ranges.
                            AddTabelDataUnit_ST1(m_TabsSheet);
                            // AddTabelDate, AddTabelMeasureUnit, AddTabelNote, AddTabelLeft,
                            // AddTabelMiddle and AddTabelRight all take a final flag. It is true
                            // in every call in this handler except the note in layout 21.
                            AddTabelNote(m_TabsSheet, "B27", "J27", true);
                            AddTabelLeft(m_TabsSheet, "B28", "C28", true);
                            AddTabelMiddle(m_TabsSheet, "E28", "F28", true);
                            AddTabelRight(m_TabsSheet, "H28", "J28", true);
                            break;
                        // Layout 2 moves the date and the measuring unit up to row 3 and narrows
                        // the sheet to column H. Its body uses AddTabelDataUnit_ST2, the same
                        // helper that layout 6 calls on a different template sheet.
                        case 2://沉降监测成果表(无略图)
                            m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("2_沉降监测成果表(无略图)", m_XLTTabsBook);//获得Excel模版的工作表模版    
                            if (m_XLTTabsSheet == null)
                            {
                                return;
                            }

                            m_ExcelBook = m_Excel.Application.Workbooks.Add(true);                     //新建一个Excel文件，创建一个工作簿
                            m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);                      //为当前表指针赋值
                            m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);    //表复制

                            // The page line here ends at F1, two columns before the title's end at
                            // H2. Layout 6 instead ends both on column I.
                            AddTabelPages(m_TabsSheet, " ", " ", "B1", "F1");
                            AddTabelTitle(m_TabsSheet, "B2", "H2");
                            AddTabelDate(m_TabsSheet, "B3", "C3", true);
                            AddTabelMeasureUnit(m_TabsSheet, "G3", "H3", true);
                            AddTabelDataUnit_ST2(m_TabsSheet);
                            AddTabelNote(m_TabsSheet, "B27", "H27", true);
                            AddTabelLeft(m_TabsSheet, "B28", "C28", true);
                            AddTabelMiddle(m_TabsSheet, "E28", "F28", true);
                            AddTabelRight(m_TabsSheet, "G28", "H28", true);
                            break;
                        // Layout 3 uses the same header rows as layout 1 but a different template
                        // sheet and data helper. Its right-hand signature block ends at I28
                        // instead of J28.
                        case 3://沉降点高程成果表
                            m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("3_沉降点高程成果表", m_XLTTabsBook);//获得Excel模版的工作表模版    
                            if (m_XLTTabsSheet == null)
                            {
                                return;
                            }

                            m_ExcelBook = m_Excel.Application.Workbooks.Add(true);                     //新建一个Excel文件，创建一个工作簿
                            m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);                      //为当前表指针赋值
                            m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);    //表复制

                            AddTabelPages(m_TabsSheet, " ", " ", "B1", "H1");
                            AddTabelTitle(m_TabsSheet, "B2", "J2");
                            AddTabelDate(m_TabsSheet, "B4", "E4", true);
                            AddTabelMeasureUnit(m_TabsSheet, "F4", "J4", true);
                            AddTabelDataUnit_ST3(m_TabsSheet);
                            AddTabelNote(m_TabsSheet, "B27", "J27", true);
                            AddTabelLeft(m_TabsSheet, "B28", "C28", true);
                            AddTabelMiddle(m_TabsSheet, "E28", "F28", true);
                            AddTabelRight(m_TabsSheet, "H28", "I28", true);
                            break;
                        // Layout 4 repeats layout 1's cell positions exactly, differing only in
                        // the template sheet name and the call to AddTabelDataUnit_ST4.
                        case 4://沉降数据汇总表
                            m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("4_沉降数据汇总表", m_XLTTabsBook);//获得Excel模版的工作表模版    
                            if (m_XLTTabsSheet == null)
                            {
                                return;
                            }

                            m_ExcelBook = m_Excel.Application.Workbooks.Add(true);                     //新建一个Excel文件，创建一个工作簿
                            m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);                      //为当前表指针赋值
                            m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);    //表复制

                            AddTabelPages(m_TabsSheet, " ", " ", "B1", "H1");
                            AddTabelTitle(m_TabsSheet, "B2", "J2");
                            AddTabelDate(m_TabsSheet, "B4", "E4", true);
                            AddTabelMeasureUnit(m_TabsSheet, "F4", "J4", true);
                            AddTabelDataUnit_ST4(m_TabsSheet);
                            AddTabelNote(m_TabsSheet, "B27", "J27", true);
                            AddTabelLeft(m_TabsSheet, "B28", "C28", true);
                            AddTabelMiddle(m_TabsSheet, "E28", "F28", true);
                            AddTabelRight(m_TabsSheet, "H28", "J28", true);
                            break;
                        // Layout 5 has no body: no template sheet is read and no workbook is
                        // created. The handler goes straight to the closing steps and shows Excel
                        // without a new report.
                        case 5://沉降点位布置成果图
                            break;
                        // Layout 6 reuses AddTabelDataUnit_ST2 from layout 2 on its own template
                        // sheet, with columns running to I.
                        case 6://沉降监测成果表(含略图)
                            m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("6_沉降监测成果表(含略图)", m_XLTTabsBook);//获得Excel模版的工作表模版    
                            if (m_XLTTabsSheet == null)
                            {
                                return;
                            }

                            m_ExcelBook = m_Excel.Application.Workbooks.Add(true);                     //新建一个Excel文件，创建一个工作簿
                            m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);                      //为当前表指针赋值
                            m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);    //表复制

                            AddTabelPages(m_TabsSheet, " ", " ", "B1", "I1");
                            AddTabelTitle(m_TabsSheet, "B2", "I2");
                            AddTabelDate(m_TabsSheet, "B3", "C3", true);
                            // The measuring unit goes into the single cell I3, passed as both
                            // start and end of the range.
                            AddTabelMeasureUnit(m_TabsSheet, "I3", "I3", true);
                            AddTabelDataUnit_ST2(m_TabsSheet);
                            AddTabelNote(m_TabsSheet, "B27", "I27", true);
                            AddTabelLeft(m_TabsSheet, "B28", "C28", true);
                            AddTabelMiddle(m_TabsSheet, "E28", "F28", true);
                            AddTabelRight(m_TabsSheet, "H28", "I28", true);
                            break;
                        // Layout 7 is the only settlement layout that calls AddTabelDataUnit_ST7.
                        // Its ranges reach column J, and the left and middle blocks on row 28 are
                        // each three columns wide.
                        case 7://沉降监测成果表(含略图-附沉降量)
                            m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("7_沉降监测成果表(含略图-附沉降量)", m_XLTTabsBook);//获得Excel模版的工作表模版    
                            if (m_XLTTabsSheet == null)
                            {
                                return;
                            }

                            m_ExcelBook = m_Excel.Application.Workbooks.Add(true);                     //新建一个Excel文件，创建一个工作簿
                            m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);                      //为当前表指针赋值
                            m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);    //表复制

                            AddTabelPages(m_TabsSheet, " ", " ", "B1", "J1");
                            AddTabelTitle(m_TabsSheet, "B2", "J2");
                            AddTabelDate(m_TabsSheet, "B3", "D3", true);
                            AddTabelMeasureUnit(m_TabsSheet, "J3", "J3", true);
                            AddTabelDataUnit_ST7(m_TabsSheet);
                            AddTabelNote(m_TabsSheet, "B27", "J27", true);
                            AddTabelLeft(m_TabsSheet, "B28", "D28", true);
                            AddTabelMiddle(m_TabsSheet, "E28", "G28", true);
                            AddTabelRight(m_TabsSheet, "I28", "J28", true);
                            break;
                        // Layout 8 makes no AddTabelDate call. Row 3 carries the project node's
                        // text in E3–L3 and the unit in M3–Q3, and the note and signature rows sit
                        // lower, at rows 30 and 31.
                        case 8://沉降观测表
                            m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("8_沉降观测表", m_XLTTabsBook);                         //获得Excel模版的工作表模版    
                            if (m_XLTTabsSheet == null)
                            {
                                return;
                            }

                            m_ExcelBook = m_Excel.Application.Workbooks.Add(true);                     //新建一个Excel文件，创建一个工作簿
                            m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);                      //为当前表指针赋值
                            m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);    //表复制

                            AddTabelPages(m_TabsSheet, " ", " ", "B1", "N1");
                            AddTabelTitle(m_TabsSheet, "B2", "Q2");
                            // The last two arguments, 0 and false, are the pair used throughout
                            // this handler for plain text such as project name, unit and left-hand
                            // text. The times-unit cells pass 1 and false, and the optional note
                            // cells pass 1 and true.
                            m_pFun.AddTabelString(m_TabsSheet, m_RpCurrentProjectNode.Text, "E3", "L3", 0, false);

                            AddTabelMeasureUnit(m_TabsSheet, "M3", "Q3", true);
                            AddTabelDataUnit_ST8(m_TabsSheet);
                            AddTabelNote(m_TabsSheet, "B30", "Q30", true);
                            AddTabelLeft(m_TabsSheet, "C31", "E31", true);
                            AddTabelMiddle(m_TabsSheet, "H31", "J31", true);
                            AddTabelRight(m_TabsSheet, "L31", "N31", true);

                            break;
                        // Layout 9 puts the page line on row 1, the date on row 2 and a two-row
                        // title range B3–E4. The unit label and unit name are written on row 23
                        // without any checkbox test.
                        case 9://沉降观测记录C4-4
                            m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("9_沉降观测记录C4-4", m_XLTTabsBook);                         //获得Excel模版的工作表模版    
                            if (m_XLTTabsSheet == null)
                            {
                                return;
                            }

                            m_ExcelBook = m_Excel.Application.Workbooks.Add(true);                     //新建一个Excel文件，创建一个工作簿
                            m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);                      //为当前表指针赋值
                            m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);    //表复制

                            // The title range starts on row 3, which leaves row 2 for the date
                            // written two calls later. The order of these calls does not matter,
                            // because each writes a separate range.
                            AddTabelPages(m_TabsSheet, " ", " ", "B1", "F1");
                            AddTabelTitle(m_TabsSheet, "B3", "E4");
                            m_pFun.AddTabelString(m_TabsSheet, m_RpCurrentProjectNode.Text, "C5", "D5", 0, false);
                            AddTabelDate(m_TabsSheet, "B2", "D2", true);
                            m_pFun.AddTabelString(m_TabsSheet, textBoxUnit.Text, "B23", "C23", 0, false);
                            m_pFun.AddTabelString(m_TabsSheet, CmBoxUnit.Text, "D23", "G23", 0, false);
                            // The body is filled before the footer helpers run. Only the note on
                            // row 26 sits below the three-cell footer blocks on rows 24–25.
                            AddTabelDataUnit_ST9(m_TabsSheet);
                            AddTabelNote(m_TabsSheet, "B26", "H26", true);
                            // Left2, Middle2 and Right2 take two cells on one row and a third cell
                            // directly below the first. Here the pairs are B24–C24 with B25,
                            // D24–E24 with D25, and F24–G24 with F25.
                            AddTabelLeft2(m_TabsSheet, "B24", "C24", "B25");
                            AddTabelMiddle2(m_TabsSheet, "D24", "E24", "D25");
                            AddTabelRight2(m_TabsSheet, "F24", "G24", "F25");
                            break;
                        // Layout 10 makes no date or left-signature call. The left-hand text comes
                        // from textBoxLeft.Text, written into the single cell B22, and the
                        // measuring unit moves to footer row 25 beside the middle and right
                        // blocks.
                        case 10://建筑物沉降观测记录TJ37
                            m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("10_建筑物沉降观测记录TJ37", m_XLTTabsBook);                         //获得Excel模版的工作表模版    
                            if (m_XLTTabsSheet == null)
                            {
                                return;
                            }

                            m_ExcelBook = m_Excel.Application.Workbooks.Add(true);                     //新建一个Excel文件，创建一个工作簿
                            m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);                      //为当前表指针赋值
                            m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);    //表复制


                            // Row 22 gets the left text and row 24 the note. Both sit above the
                            // unit and the middle and right blocks on row 25, so these rows must
                            // agree with the template sheet's footer.
                            AddTabelPages(m_TabsSheet, " ", " ", "B1", "I1");
                            AddTabelTitle(m_TabsSheet, "B2", "N2");
                            AddTabelMeasureUnit(m_TabsSheet, "B25", "F25", true);
                            AddTabelDataUnit_ST10(m_TabsSheet);
                            m_pFun.AddTabelString(m_TabsSheet, textBoxLeft.Text, "B22", "B22", 0, false);
                            AddTabelNote(m_TabsSheet, "B24", "N24", true);
                            AddTabelMiddle(m_TabsSheet, "G25", "J25", true);
                            AddTabelRight(m_TabsSheet, "K25", "N25", true);
                            break;
                        // Layout 11 spans B to O, with its note on row 21 and the three signature
                        // blocks on row 22. These rows are higher than in the other settlement
                        // layouts whose footer is on row 28 or below.
                        case 11://综合分析表
                            m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("11_综合分析表", m_XLTTabsBook);                         //获得Excel模版的工作表模版    
                            if (m_XLTTabsSheet == null)
                            {
                                return;
                            }

                            m_ExcelBook = m_Excel.Application.Workbooks.Add(true);                     //新建一个Excel文件，创建一个工作簿
                            m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);                      //为当前表指针赋值
                            m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);    //表复制

                            AddTabelPages(m_TabsSheet, " ", " ", "B1", "M1");
                            AddTabelTitle(m_TabsSheet, "B2", "O2");
                            AddTabelDate(m_TabsSheet, "B3", "D3", true);
                            AddTabelMeasureUnit(m_TabsSheet, "I3", "O3", true);
                            AddTabelDataUnit_ST11(m_TabsSheet);
                            AddTabelNote(m_TabsSheet, "B21", "O21", true);
                            AddTabelLeft(m_TabsSheet, "B22", "F22", true);
                            AddTabelMiddle(m_TabsSheet, "G22", "K22", true);
                            AddTabelRight(m_TabsSheet, "L22", "O22", true);
                            break;
                        // Layout 12 writes the project name into C4–D5, a range spanning two rows.
                        // The note is written last, on row 33, below the Left2/Middle2/Right2
                        // footer on rows 31–32.
                        case 12://沉降观测记录表
                            m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("12_沉降观测记录表", m_XLTTabsBook);                         //获得Excel模版的工作表模版    
                            if (m_XLTTabsSheet == null)
                            {
                                return;
                            }

                            m_ExcelBook = m_Excel.Application.Workbooks.Add(true);                     //新建一个Excel文件，创建一个工作簿
                            m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);                      //为当前表指针赋值
                            m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);    //表复制

                            AddTabelPages(m_TabsSheet, " ", " ", "B1", "H1");
                            AddTabelTitle(m_TabsSheet, "B2", "K2");
                            AddTabelDate(m_TabsSheet, "B3", "F3", true);
                            m_pFun.AddTabelString(m_TabsSheet, m_RpCurrentProjectNode.Text, "C4", "D5", 0, false);
                            // With ChBoxTabUnit unchecked, row 30 keeps whatever the template
                            // sheet holds there. Layouts 9 and 18 write their unit cells without
                            // this check.
                            if (ChBoxTabUnit.Checked)
                            {
                                m_pFun.AddTabelString(m_TabsSheet, textBoxUnit.Text, "B30", "C30", 0, false);
                                m_pFun.AddTabelString(m_TabsSheet, CmBoxUnit.Text, "D30", "K30", 0, false);
                            }
                            AddTabelDataUnit_ST12(m_TabsSheet);
                            AddTabelLeft2(m_TabsSheet, "B31", "C31", "B32");
                            AddTabelMiddle2(m_TabsSheet, "D31", "G31", "D32");
                            AddTabelRight2(m_TabsSheet, "H31", "J31", "H32");
                            AddTabelNote(m_TabsSheet, "B33", "K33", true);
                            break;
                        // Layouts 13 and 14 both call AddTabelDataUnit_ST13 and span B to N, but
                        // they use different template sheets. Layout 13 puts textBoxLeft at B21,
                        // the note on row 23 ending at K23, and the footer on row 24.
                        case 13://建筑物沉降观测记录NJ
                            m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("13_建筑物沉降观测记录NJ", m_XLTTabsBook);                         //获得Excel模版的工作表模版    
                            if (m_XLTTabsSheet == null)
                            {
                                return;
                            }

                            m_ExcelBook = m_Excel.Application.Workbooks.Add(true);                     //新建一个Excel文件，创建一个工作簿
                            m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);                      //为当前表指针赋值
                            m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);    //表复制


                            AddTabelPages(m_TabsSheet, " ", " ", "B1", "I1");
                            AddTabelTitle(m_TabsSheet, "B2", "N2");
                            AddTabelMeasureUnit(m_TabsSheet, "B24", "F24", true);
                            AddTabelDataUnit_ST13(m_TabsSheet);
                            m_pFun.AddTabelString(m_TabsSheet, textBoxLeft.Text, "B21", "B21", 0, false);
                            AddTabelNote(m_TabsSheet, "B23", "K23", true);
                            AddTabelMiddle(m_TabsSheet, "G24", "J24", true);
                            AddTabelRight(m_TabsSheet, "K24", "N24", true);
                            break;
                        // Layout 14 shares the data helper with layout 13, but its template is
                        // taller. textBoxLeft goes to B34, the note to B35–N35 (reaching column N,
                        // unlike layout 13's K) and the footer to row 36.
                        case 14://建筑物沉降观测记录NJ(无略图)
                            m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("14_建筑物沉降观测记录NJ(无略图)", m_XLTTabsBook);                         //获得Excel模版的工作表模版    
                            if (m_XLTTabsSheet == null)
                            {
                                return;
                            }

                            m_ExcelBook = m_Excel.Application.Workbooks.Add(true);                     //新建一个Excel文件，创建一个工作簿
                            m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);                      //为当前表指针赋值
                            m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);    //表复制


                            AddTabelPages(m_TabsSheet, " ", " ", "B1", "I1");
                            AddTabelTitle(m_TabsSheet, "B2", "N2");
                            AddTabelMeasureUnit(m_TabsSheet, "B36", "F36", true);
                            AddTabelDataUnit_ST13(m_TabsSheet);
                            m_pFun.AddTabelString(m_TabsSheet, textBoxLeft.Text, "B34", "B34", 0, false);
                            AddTabelNote(m_TabsSheet, "B35", "N35", true);
                            AddTabelMiddle(m_TabsSheet, "G36", "J36", true);
                            AddTabelRight(m_TabsSheet, "K36", "N36", true);
                            break;
                        // Layout 15 spans A to R with a two-row title A2–R3. Row 29 gets the
                        // times-unit label, row 30 the left text, row 31 the optional note, and
                        // row 32 the unit with the middle and right blocks.
                        case 15://沉降观测成果表NF
                            m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("15_沉降观测成果表NF", m_XLTTabsBook);                         //获得Excel模版的工作表模版    
                            if (m_XLTTabsSheet == null)
                            {
                                return;
                            }

                            m_ExcelBook = m_Excel.Application.Workbooks.Add(true);                     //新建一个Excel文件，创建一个工作簿
                            m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);                      //为当前表指针赋值
                            m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);    //表复制


                            // Addresses here start at column A, whereas layouts 1 to 14 and 19
                            // start at column B. A helper call copied between the two groups needs
                            // its columns shifted.
                            AddTabelPages(m_TabsSheet, " ", " ", "A1", "N1");
                            AddTabelTitle(m_TabsSheet, "A2", "R3");
                            AddTabelMeasureUnit(m_TabsSheet, "A32", "J32", true);
                            AddTabelDataUnit_ST15(m_TabsSheet);
                            // Builds the label as "(" + charTimesUnit[nThisDataBuilding - 1] +
                            // "数)". With nThisDataBuilding equal to 1, cell A29–B29 receives
                            // element 0 inside that wrapper. The same expression appears in every
                            // layout that has a row-29 times-unit cell.
                            m_pFun.AddTabelString(m_TabsSheet, "(" + m_pFun.charTimesUnit[nThisDataBuilding - 1] + "数)", "A29", "B29", 1, false);
                            m_pFun.AddTabelString(m_TabsSheet, textBoxLeft.Text, "A30", "A30", 0, false);
                            AddTabelMiddle(m_TabsSheet, "K32", "N32", true);
                            AddTabelRight(m_TabsSheet, "O32", "R32", true);

                            // The note row is written only when bRpNote is checked. Its text is
                            // comboBoxDataType.Text rather than anything passed to AddTabelNote,
                            // and this pair of calls is the only one that passes true as the last
                            // argument to AddTabelString.
                            if (bRpNote.Checked)
                            {
                                m_pFun.AddTabelString(m_TabsSheet, comboBoxDataType.Text, "A31", "R31", 1, true);         //批注
                            }

                            break;
                        // Layouts 16 and 17 make identical calls with identical addresses and both
                        // use AddTabelDataUnit_ST16; only the template sheet differs. The
                        // signature blocks sit near the top on row 6, while the note and unit are
                        // at the bottom, on rows 36 and 37.
                        case 16:  //竖向位移监测日报表
                            m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("16_竖向位移监测日报表", m_XLTTabsBook);                         //获得Excel模版的工作表模版    
                            if (m_XLTTabsSheet == null)
                            {
                                return;
                            }

                            m_ExcelBook = m_Excel.Application.Workbooks.Add(true);                     //新建一个Excel文件，创建一个工作簿
                            m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);                      //为当前表指针赋值
                            m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);    //表复制

                            AddTabelPages(m_TabsSheet, " ", " ", "A1", "G1");
                            AddTabelTitle(m_TabsSheet, "A2", "I2");
                            AddTabelMeasureUnit(m_TabsSheet, "E37", "I37", true);
                            AddTabelDataUnit_ST16(m_TabsSheet);
                            AddTabelNote(m_TabsSheet, "A36", "I36", true);
                            AddTabelLeft(m_TabsSheet, "A6", "D6", true);
                            AddTabelMiddle(m_TabsSheet, "E6", "G6", true);
                            AddTabelRight(m_TabsSheet, "H6", "I6", true);
                            break;
                        case 17:  //竖向位移监测日报表(图)
                            m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("17_竖向位移监测日报表(图)", m_XLTTabsBook);                         //获得Excel模版的工作表模版    
                            if (m_XLTTabsSheet == null)
                            {
                                return;
                            }

                            m_ExcelBook = m_Excel.Application.Workbooks.Add(true);                     //新建一个Excel文件，创建一个工作簿
                            m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);                      //为当前表指针赋值
                            m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);    //表复制

                            AddTabelPages(m_TabsSheet, " ", " ", "A1", "G1");
                            AddTabelTitle(m_TabsSheet, "A2", "I2");
                            AddTabelMeasureUnit(m_TabsSheet, "E37", "I37", true);
                            AddTabelDataUnit_ST16(m_TabsSheet);
                            AddTabelNote(m_TabsSheet, "A36", "I36", true);
                            AddTabelLeft(m_TabsSheet, "A6", "D6", true);
                            AddTabelMiddle(m_TabsSheet, "E6", "G6", true);
                            AddTabelRight(m_TabsSheet, "H6", "I6", true);
                            break;
                        // Layout 18 puts the title on row 1 and the page line on row 2, the
                        // reverse of the earlier settlement layouts, and runs to column V. The
                        // unit label and unit name on row 3 are written without a ChBoxTabUnit
                        // check.
                        case 18://建筑物沉降观测成果表JS
                            m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("18_建筑物沉降观测成果表JS", m_XLTTabsBook);                         //获得Excel模版的工作表模版    
                            if (m_XLTTabsSheet == null)
                            {
                                return;
                            }

                            m_ExcelBook = m_Excel.Application.Workbooks.Add(true);                     //新建一个Excel文件，创建一个工作簿
                            m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);                      //为当前表指针赋值
                            m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);    //表复制
                            AddTabelPages(m_TabsSheet, " ", " ", "A2", "R2");
                            AddTabelTitle(m_TabsSheet, "A1", "V1");
                            m_pFun.AddTabelString(m_TabsSheet, textBoxUnit.Text, "N3", "O3", 0, false);
                            m_pFun.AddTabelString(m_TabsSheet, CmBoxUnit.Text, "P3", "V3", 0, false);

                            AddTabelDataUnit_ST18(m_TabsSheet);
                            m_pFun.AddTabelString(m_TabsSheet, "(" + m_pFun.charTimesUnit[nThisDataBuilding - 1] + "数)", "A29", "B29", 1, false);
                            m_pFun.AddTabelString(m_TabsSheet, textBoxLeft.Text, "A30", "A30", 0, false);

                            // The optional note spans A31–V31 here, matching this layout's width
                            // to column V, instead of A31–R31 as in the other times-unit layouts.
                            if (bRpNote.Checked)
                            {
                                m_pFun.AddTabelString(m_TabsSheet, comboBoxDataType.Text, "A31", "V31", 1, true);         //批注
                            }
                            break;
                        // Layout 19 mirrors layout 8's header, with the project name in E3–L3, the
                        // unit in M3–Q3 and the note on row 30. It calls AddTabelDataUnit_ST19 and
                        // places the middle and right blocks at I31–L31 and M31–P31.
                        case 19://沉降监测数据表
                            m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("19_沉降监测数据表", m_XLTTabsBook);                         //获得Excel模版的工作表模版    
                            if (m_XLTTabsSheet == null)
                            {
                                return;
                            }

                            m_ExcelBook = m_Excel.Application.Workbooks.Add(true);                     //新建一个Excel文件，创建一个工作簿
                            m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);                      //为当前表指针赋值
                            m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);    //表复制
                            AddTabelPages(m_TabsSheet, " ", " ", "B1", "M1");
                            AddTabelTitle(m_TabsSheet, "B2", "Q2");
                            m_pFun.AddTabelString(m_TabsSheet, m_RpCurrentProjectNode.Text, "E3", "L3", 0, false);

                            AddTabelMeasureUnit(m_TabsSheet, "M3", "Q3", true);
                            AddTabelDataUnit_ST19(m_TabsSheet);
                            AddTabelNote(m_TabsSheet, "B30", "Q30", true);
                            AddTabelLeft(m_TabsSheet, "C31", "E31", true);
                            AddTabelMiddle(m_TabsSheet, "I31", "L31", true);
                            AddTabelRight(m_TabsSheet, "M31", "P31", true);
                            break;
                        // Layout 20 is layout 12 shifted one column left, running from A to J,
                        // with AddTabelDataUnit_ST20. Unit row 30 is again gated by ChBoxTabUnit,
                        // and the note is written last, on row 33.
                        case 20://沉降观测记录表2
                            m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("20_沉降观测记录表2", m_XLTTabsBook);                         //获得Excel模版的工作表模版    
                            if (m_XLTTabsSheet == null)
                            {
                                return;
                            }

                            m_ExcelBook = m_Excel.Application.Workbooks.Add(true);                     //新建一个Excel文件，创建一个工作簿
                            m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);                      //为当前表指针赋值
                            m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);    //表复制
                            AddTabelPages(m_TabsSheet, " ", " ", "A1", "H1");
                            AddTabelTitle(m_TabsSheet, "A2", "J2");
                            AddTabelDate(m_TabsSheet, "A3", "E3", true);
                            m_pFun.AddTabelString(m_TabsSheet, m_RpCurrentProjectNode.Text, "B4", "C5", 0, false);
                            if (ChBoxTabUnit.Checked)
                            {
                                m_pFun.AddTabelString(m_TabsSheet, textBoxUnit.Text, "A30", "B30", 0, false);
                                m_pFun.AddTabelString(m_TabsSheet, CmBoxUnit.Text, "C30", "J30", 0, false);
                            }
                            AddTabelDataUnit_ST20(m_TabsSheet);
                            AddTabelLeft2(m_TabsSheet, "A31", "B31", "A32");
                            AddTabelMiddle2(m_TabsSheet, "C31", "F31", "C32");
                            AddTabelRight2(m_TabsSheet, "G31", "I31", "G32");
                            AddTabelNote(m_TabsSheet, "A33", "J33", true);
                            break;
                        // Layout 21 puts the title on row 1 and the page line on row 2. The left
                        // and middle blocks go on row 4, but the right block is on row 28 next to
                        // the unit at G28–I28.
                        case 21://沉降观测成果表
                            m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("21_沉降观测成果表", m_XLTTabsBook);                         //获得Excel模版的工作表模版    
                            if (m_XLTTabsSheet == null)
                            {
                                return;
                            }

                            m_ExcelBook = m_Excel.Application.Workbooks.Add(true);                     //新建一个Excel文件，创建一个工作簿
                            m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);                      //为当前表指针赋值
                            m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);    //表复制

                            AddTabelPages(m_TabsSheet, " ", " ", "A2", "H2");
                            AddTabelTitle(m_TabsSheet, "A1", "I1");
                            AddTabelMeasureUnit(m_TabsSheet, "G28", "I28", true);
                            AddTabelDataUnit_ST21(m_TabsSheet);
                            // The only AddTabelNote call with false as its last argument, and it
                            // covers the narrow range B27–D27 instead of the sheet's full width.
                            AddTabelNote(m_TabsSheet, "B27", "D27", false);
                            AddTabelLeft(m_TabsSheet, "A4", "B4", true);
                            AddTabelMiddle(m_TabsSheet, "E4", "F4", true);
                            AddTabelRight(m_TabsSheet, "E28", "F28", true);
                            break;
                    }
                    // Leaves the building-type switch; control continues to the closing steps
                    // after it.
                    break;
                // Horizontal displacement building type. The meaning of the table type depends on
                // GetBuildingsPointType: a result of 0 offers five layouts and any other result
                // offers seven, so the same combo index can name different sheets in the two
                // lists.
                case 11:                    //水平位移报表

                    m_XLTTabsBook = m_pFun.GetExcelXLTTabsBook(m_Excel, Path.GetDirectoryName(Application.ExecutablePath) + "\\水平位移报表样式.xls");
                    if (m_XLTTabsBook == null)
                    {
                        return;
                    }
                    // The two branches map the combo index differently. With point type 0, index 2
                    // (case 3) opens sheet "5_…", index 3 opens "6_…" and index 4 opens "7_…", so
                    // sheets 3 and 4 are skipped. In the other branch each case number matches the
                    // sheet's numeric prefix, and the data helpers differ between the branches
                    // even for the same sheet.
                    if (m_pFun.GetBuildingsPointType(m_RpTCB) == 0)
                    {
                        switch (comboBoxTableType.SelectedIndex + 1)
                        {
                            // This layout writes textBoxLeft into A22 and has no left or middle
                            // signature block. Only the right block, at I26–M26, sits beside the
                            // unit on row 26.
                            case 1://水平位移观测成果表
                                m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("1_水平位移观测成果表", m_XLTTabsBook);//获得Excel模版的工作表模版    
                                if (m_XLTTabsSheet == null)
                                {
                                    return;
                                }

                                m_ExcelBook = m_Excel.Application.Workbooks.Add(true);                     //新建一个Excel文件，创建一个工作簿
                                m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);                      //为当前表指针赋值
                                m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);    //表复制

                                // The page line ends at K1 here, while the same sheet in the other
                                // point-type branch ends it at H1.
                                AddTabelPages(m_TabsSheet, " ", " ", "A1", "K1");
                                AddTabelTitle(m_TabsSheet, "A2", "M2");
                                AddTabelDate(m_TabsSheet, "H3", "M3", true);
                                AddTabelMeasureUnit(m_TabsSheet, "A26", "H26", true);
                                AddTabelDataUnit_SPWY1(m_TabsSheet);
                                AddTabelNote(m_TabsSheet, "A25", "M25", true);
                                m_pFun.AddTabelString(m_TabsSheet, textBoxLeft.Text, "A22", "A22", 0, false);
                                AddTabelRight(m_TabsSheet, "I26", "M26", true);
                                break;
                            // Footer uses only Left2 and Right2, on rows 29–30, with the note
                            // below them on row 31. The page line ends at F1, against E1 for the
                            // same sheet in the other branch.
                            case 2://水平位移观测记录
                                m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("2_水平位移观测记录", m_XLTTabsBook);//获得Excel模版的工作表模版    
                                if (m_XLTTabsSheet == null)
                                {
                                    return;
                                }

                                m_ExcelBook = m_Excel.Application.Workbooks.Add(true);                     //新建一个Excel文件，创建一个工作簿
                                m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);                      //为当前表指针赋值
                                m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);    //表复制

                                AddTabelPages(m_TabsSheet, " ", " ", "A1", "F1");
                                AddTabelTitle(m_TabsSheet, "A2", "G2");
                                AddTabelDate(m_TabsSheet, "D3", "G3", true);
                                AddTabelMeasureUnit(m_TabsSheet, "A28", "E28", true);
                                AddTabelDataUnit_SPWY2(m_TabsSheet);
                                AddTabelNote(m_TabsSheet, "A31", "G31", true);
                                AddTabelLeft2(m_TabsSheet, "A29", "C29", "A30");
                                AddTabelRight2(m_TabsSheet, "D29", "E29", "D30");
                                break;
                            // Combo case 3 with point type 0 opens the sheet numbered 5 and fills
                            // it with AddTabelDataUnit_SPWY_JL_5. The other branch reaches the
                            // same sheet through case 5, with a different data helper and no note
                            // call.
                            case 3://水平位移和竖向位移监测日报表
                                m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("5_水平位移和竖向位移监测日报表", m_XLTTabsBook);//获得Excel模版的工作表模版    
                                if (m_XLTTabsSheet == null)
                                {
                                    return;
                                }

                                m_ExcelBook = m_Excel.Application.Workbooks.Add(true);                     //新建一个Excel文件，创建一个工作簿
                                m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);                      //为当前表指针赋值
                                m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);    //表复制

                                AddTabelPages(m_TabsSheet, " ", " ", "A1", "G1");
                                AddTabelTitle(m_TabsSheet, "A2", "J2");
                                AddTabelMeasureUnit(m_TabsSheet, "E37", "J37", true);
                                AddTabelDataUnit_SPWY_JL_5(m_TabsSheet);
                                AddTabelNote(m_TabsSheet, "A36", "J36", true);
                                AddTabelLeft(m_TabsSheet, "A6", "D6", true);
                                AddTabelMiddle(m_TabsSheet, "E6", "G6", true);
                                AddTabelRight(m_TabsSheet, "H6", "J6", true);
                                break;
                            // This is the same sheet as the other branch's case 6, but here the
                            // note is written on row 24 and the unit on row 25.
                            case 4:////水平位移和竖向位移监测日报表(图)
                                m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("6_水平位移和竖向位移监测日报表(图)", m_XLTTabsBook);//获得Excel模版的工作表模版    
                                if (m_XLTTabsSheet == null)
                                {
                                    return;
                                }

                                m_ExcelBook = m_Excel.Application.Workbooks.Add(true);                     //新建一个Excel文件，创建一个工作簿
                                m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);                      //为当前表指针赋值
                                m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);    //表复制

                                AddTabelPages(m_TabsSheet, " ", " ", "A1", "G1");
                                AddTabelTitle(m_TabsSheet, "A2", "J2");
                                AddTabelMeasureUnit(m_TabsSheet, "E25", "J25", true);
                                AddTabelDataUnit_SPWY_JL_5(m_TabsSheet);
                                AddTabelNote(m_TabsSheet, "A24", "J24", true);
                                AddTabelLeft(m_TabsSheet, "A6", "D6", true);
                                AddTabelMiddle(m_TabsSheet, "E6", "G6", true);
                                AddTabelRight(m_TabsSheet, "H6", "J6", true);
                                break;
                            // Uses the row-29 to row-32 footer with the times-unit label.
                            // nThisDataBuilding - 1 must be a valid index into charTimesUnit, as
                            // in the other layouts that write this cell.
                            case 5://水平位移观测成果表2
                                m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("7_水平位移观测成果表2", m_XLTTabsBook);//获得Excel模版的工作表模版    
                                if (m_XLTTabsSheet == null)
                                {
                                    return;
                                }

                                m_ExcelBook = m_Excel.Application.Workbooks.Add(true);                     //新建一个Excel文件，创建一个工作簿
                                m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);                      //为当前表指针赋值
                                m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);    //表复制

                                AddTabelPages(m_TabsSheet, " ", " ", "A1", "N1");
                                AddTabelTitle(m_TabsSheet, "A2", "R3");
                                AddTabelMeasureUnit(m_TabsSheet, "A32", "J32", true);
                                AddTabelDataUnit_SPWY7(m_TabsSheet);
                                m_pFun.AddTabelString(m_TabsSheet, "(" + m_pFun.charTimesUnit[nThisDataBuilding - 1] + "数)", "A29", "B29", 1, false);
                                m_pFun.AddTabelString(m_TabsSheet, textBoxLeft.Text, "A30", "A30", 0, false);
                                AddTabelMiddle(m_TabsSheet, "K32", "N32", true);
                                AddTabelRight(m_TabsSheet, "O32", "R32", true);

                                if (bRpNote.Checked)
                                {
                                    m_pFun.AddTabelString(m_TabsSheet, comboBoxDataType.Text, "A31", "R31", 1, true);         //批注
                                }
                                break;
                        }
                    }
                    else
                    {
                        // Any point type other than 0 uses this list of seven layouts, where each
                        // case number equals the numeric prefix of the template sheet it opens.
                        switch (comboBoxTableType.SelectedIndex + 1)
                        {
                            case 1://水平位移观测成果表
                                m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("1_水平位移观测成果表", m_XLTTabsBook);//获得Excel模版的工作表模版    
                                if (m_XLTTabsSheet == null)
                                {
                                    return;
                                }

                                m_ExcelBook = m_Excel.Application.Workbooks.Add(true);                     //新建一个Excel文件，创建一个工作簿
                                m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);                      //为当前表指针赋值
                                m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);    //表复制

                                AddTabelPages(m_TabsSheet, " ", " ", "A1", "H1");
                                AddTabelTitle(m_TabsSheet, "A2", "M2");
                                AddTabelDate(m_TabsSheet, "H3", "M3", true);
                                AddTabelMeasureUnit(m_TabsSheet, "A26", "H26", true);
                                // The _ZB_ data helper is used here in place of
                                // AddTabelDataUnit_SPWY1 from the point-type-0 branch, although
                                // both branches open the same sheet "1_水平位移观测成果表".
                                AddTabelDataUnit_SPWY_ZB_1(m_TabsSheet);
                                AddTabelNote(m_TabsSheet, "A25", "M25", true);
                                m_pFun.AddTabelString(m_TabsSheet, textBoxLeft.Text, "A22", "A22", 0, false);
                                AddTabelRight(m_TabsSheet, "I26", "M26", true);
                                break;
                            case 2://水平位移观测记录
                                m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("2_水平位移观测记录", m_XLTTabsBook);//获得Excel模版的工作表模版    
                                if (m_XLTTabsSheet == null)
                                {
                                    return;
                                }

                                m_ExcelBook = m_Excel.Application.Workbooks.Add(true);                     //新建一个Excel文件，创建一个工作簿
                                m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);                      //为当前表指针赋值
                                m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);    //表复制

                                AddTabelPages(m_TabsSheet, " ", " ", "A1", "E1");
                                AddTabelTitle(m_TabsSheet, "A2", "G2");
                                AddTabelDate(m_TabsSheet, "D3", "G3", true);
                                AddTabelMeasureUnit(m_TabsSheet, "A28", "E28", true);
                                AddTabelDataUnit_SPWY_ZB_2(m_TabsSheet);
                                AddTabelNote(m_TabsSheet, "A31", "G31", true);
                                AddTabelLeft2(m_TabsSheet, "A29", "C29", "A30");
                                AddTabelRight2(m_TabsSheet, "D29", "E29", "D30");
                                break;
                            // Coordinate layout with no date. The unit goes to L3–Q3 in the
                            // header, the three signature blocks are on row 30, and no note call
                            // is made.
                            case 3://水平位移坐标观测成果表
                                m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("3_水平位移坐标观测成果表", m_XLTTabsBook);//获得Excel模版的工作表模版    
                                if (m_XLTTabsSheet == null)
                                {
                                    return;
                                }

                                m_ExcelBook = m_Excel.Application.Workbooks.Add(true);                     //新建一个Excel文件，创建一个工作簿
                                m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);                      //为当前表指针赋值
                                m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);    //表复制

                                AddTabelPages(m_TabsSheet, " ", " ", "A1", "L1");
                                AddTabelTitle(m_TabsSheet, "A2", "Q2");
                                AddTabelMeasureUnit(m_TabsSheet, "L3", "Q3", true);
                                AddTabelDataUnit_SPWY3(m_TabsSheet);
                                AddTabelLeft(m_TabsSheet, "A30", "E30", true);
                                AddTabelMiddle(m_TabsSheet, "F30", "K30", true);
                                AddTabelRight(m_TabsSheet, "L30", "Q30", true);
                                break;
                            // Coordinate record layout: the date is in E3–G3, the unit on row 32,
                            // and the Left2/Right2 footer on rows 33–34. No note call is made.
                            case 4://水平位移坐标观测记录
                                m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("4_水平位移坐标观测记录", m_XLTTabsBook);//获得Excel模版的工作表模版    
                                if (m_XLTTabsSheet == null)
                                {
                                    return;
                                }

                                m_ExcelBook = m_Excel.Application.Workbooks.Add(true);                     //新建一个Excel文件，创建一个工作簿
                                m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);                      //为当前表指针赋值
                                m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);    //表复制

                                AddTabelPages(m_TabsSheet, " ", " ", "A1", "E1");
                                AddTabelTitle(m_TabsSheet, "A2", "G2");
                                AddTabelDate(m_TabsSheet, "E3", "G3", true);
                                AddTabelMeasureUnit(m_TabsSheet, "A32", "E32", true);
                                AddTabelDataUnit_SPWY4(m_TabsSheet);
                                AddTabelLeft2(m_TabsSheet, "A33", "C33", "A34");
                                AddTabelRight2(m_TabsSheet, "D33", "E33", "D34");
                                break;
                            // Unlike the point-type-0 version of this sheet, no AddTabelNote call
                            // is made here, so row 36 keeps the template's content.
                            case 5://水平位移和竖向位移监测日报表
                                m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("5_水平位移和竖向位移监测日报表", m_XLTTabsBook);//获得Excel模版的工作表模版    
                                if (m_XLTTabsSheet == null)
                                {
                                    return;
                                }

                                m_ExcelBook = m_Excel.Application.Workbooks.Add(true);                     //新建一个Excel文件，创建一个工作簿
                                m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);                      //为当前表指针赋值
                                m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);    //表复制

                                AddTabelPages(m_TabsSheet, " ", " ", "A1", "G1");
                                AddTabelTitle(m_TabsSheet, "A2", "J2");
                                AddTabelMeasureUnit(m_TabsSheet, "E37", "J37", true);
                                AddTabelDataUnit_SPWY_ZB_5(m_TabsSheet);
                                AddTabelLeft(m_TabsSheet, "A6", "D6", true);
                                AddTabelMiddle(m_TabsSheet, "E6", "G6", true);
                                AddTabelRight(m_TabsSheet, "H6", "J6", true);
                                break;
                            // Uses the same unit range E25–J25 as its point-type-0 counterpart but
                            // makes no note call. The left, middle and right blocks stay on row 6.
                            case 6://水平位移和竖向位移监测日报表(图)
                                m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("6_水平位移和竖向位移监测日报表(图)", m_XLTTabsBook);//获得Excel模版的工作表模版    
                                if (m_XLTTabsSheet == null)
                                {
                                    return;
                                }

                                m_ExcelBook = m_Excel.Application.Workbooks.Add(true);                     //新建一个Excel文件，创建一个工作簿
                                m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);                      //为当前表指针赋值
                                m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);    //表复制

                                AddTabelPages(m_TabsSheet, " ", " ", "A1", "G1");
                                AddTabelTitle(m_TabsSheet, "A2", "J2");
                                AddTabelMeasureUnit(m_TabsSheet, "E25", "J25", true);
                                AddTabelDataUnit_SPWY_ZB_5(m_TabsSheet);
                                AddTabelLeft(m_TabsSheet, "A6", "D6", true);
                                AddTabelMiddle(m_TabsSheet, "E6", "G6", true);
                                AddTabelRight(m_TabsSheet, "H6", "J6", true);
                                break;
                            // Same footer and optional note handling as case 5 of the point-type-0
                            // branch, but the body is filled by AddTabelDataUnit_SPWY_ZB_7.
                            case 7://水平位移观测成果表2
                                m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("7_水平位移观测成果表2", m_XLTTabsBook);//获得Excel模版的工作表模版    
                                if (m_XLTTabsSheet == null)
                                {
                                    return;
                                }

                                m_ExcelBook = m_Excel.Application.Workbooks.Add(true);                     //新建一个Excel文件，创建一个工作簿
                                m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);                      //为当前表指针赋值
                                m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);    //表复制

                                AddTabelPages(m_TabsSheet, " ", " ", "A1", "N1");
                                AddTabelTitle(m_TabsSheet, "A2", "R3");
                                AddTabelMeasureUnit(m_TabsSheet, "A32", "J32", true);
                                AddTabelDataUnit_SPWY_ZB_7(m_TabsSheet);
                                m_pFun.AddTabelString(m_TabsSheet, "(" + m_pFun.charTimesUnit[nThisDataBuilding - 1] + "数)", "A29", "B29", 1, false);
                                m_pFun.AddTabelString(m_TabsSheet, textBoxLeft.Text, "A30", "A30", 0, false);
                                AddTabelMiddle(m_TabsSheet, "K32", "N32", true);
                                AddTabelRight(m_TabsSheet, "O32", "R32", true);

                                if (bRpNote.Checked)
                                {
                                    m_pFun.AddTabelString(m_TabsSheet, comboBoxDataType.Text, "A31", "R31", 1, true);         //批注
                                }
                                break;
                        }
                    }
                    break;
                // Support axial force building type. None of its four layouts calls an
                // AddTabelDataUnit helper: only header and footer cells are filled, and the body
                // is whatever the copied template sheet contains.
                case 12:        //支撑轴力报表

                    m_XLTTabsBook = m_pFun.GetExcelXLTTabsBook(m_Excel, Path.GetDirectoryName(Application.ExecutablePath) + "\\支撑轴力报表样式.xls");
                    if (m_XLTTabsBook == null)
                    {
                        return;
                    }

                    switch (comboBoxTableType.SelectedIndex + 1)
                    {
                        case 1://支撑轴力监测成果表
                            m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("1_支撑轴力监测成果表", m_XLTTabsBook);//获得Excel模版的工作表模版    
                            if (m_XLTTabsSheet == null)
                            {
                                return;
                            }

                            m_ExcelBook = m_Excel.Application.Workbooks.Add(true);                     //新建一个Excel文件，创建一个工作簿
                            m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);                      //为当前表指针赋值
                            m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);    //表复制

                            // Layout 1 is four columns wide (A–D). The date and the right block
                            // each occupy a single cell (D3 and D31), given as equal start and
                            // end.
                            AddTabelPages(m_TabsSheet, " ", " ", "A1", "C1");
                            AddTabelTitle(m_TabsSheet, "A2", "D2");
                            AddTabelDate(m_TabsSheet, "D3", "D3", true);
                            AddTabelMeasureUnit(m_TabsSheet, "A3", "C3", true);
                            AddTabelNote(m_TabsSheet, "A30", "D30", true);
                            AddTabelLeft(m_TabsSheet, "A31", "B31", true);
                            AddTabelMiddle(m_TabsSheet, "C31", "C31", true);
                            AddTabelRight(m_TabsSheet, "D31", "D31", true);
                            break;
                        // Layouts 2 and 3 make identical calls on different template sheets. The
                        // note is on row 35, ending at D35, the unit at C36–E36, and the signature
                        // blocks on row 6.
                        case 2://支撑轴力监测日报表
                            m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("2_支撑轴力监测日报表", m_XLTTabsBook);//获得Excel模版的工作表模版    
                            if (m_XLTTabsSheet == null)
                            {
                                return;
                            }

                            m_ExcelBook = m_Excel.Application.Workbooks.Add(true);                     //新建一个Excel文件，创建一个工作簿
                            m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);                      //为当前表指针赋值
                            m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);    //表复制

                            AddTabelPages(m_TabsSheet, " ", " ", "A1", "D1");
                            AddTabelTitle(m_TabsSheet, "A2", "E2");
                            AddTabelMeasureUnit(m_TabsSheet, "C36", "E36", true);
                            AddTabelNote(m_TabsSheet, "A35", "D35", true);
                            AddTabelLeft(m_TabsSheet, "A6", "B6", true);
                            AddTabelMiddle(m_TabsSheet, "C6", "D6", true);
                            AddTabelRight(m_TabsSheet, "E6", "E6", true);
                            break;
                        case 3://支撑轴力监测日报表(图)
                            m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("3_支撑轴力监测日报表(图)", m_XLTTabsBook);//获得Excel模版的工作表模版    
                            if (m_XLTTabsSheet == null)
                            {
                                return;
                            }

                            m_ExcelBook = m_Excel.Application.Workbooks.Add(true);                     //新建一个Excel文件，创建一个工作簿
                            m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);                      //为当前表指针赋值
                            m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);    //表复制

                            AddTabelPages(m_TabsSheet, " ", " ", "A1", "D1");
                            AddTabelTitle(m_TabsSheet, "A2", "E2");
                            AddTabelMeasureUnit(m_TabsSheet, "C36", "E36", true);
                            AddTabelNote(m_TabsSheet, "A35", "D35", true);
                            AddTabelLeft(m_TabsSheet, "A6", "B6", true);
                            AddTabelMiddle(m_TabsSheet, "C6", "D6", true);
                            AddTabelRight(m_TabsSheet, "E6", "E6", true);
                            break;
                        // Layout 4 uses the wide A–R footer with the times-unit label on row 29
                        // and the optional note on row 31, again without a data helper.
                        case 4://支撑轴力监测成果表2
                            m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("4_支撑轴力监测成果表2", m_XLTTabsBook);//获得Excel模版的工作表模版    
                            if (m_XLTTabsSheet == null)
                            {
                                return;
                            }

                            m_ExcelBook = m_Excel.Application.Workbooks.Add(true);                     //新建一个Excel文件，创建一个工作簿
                            m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);                      //为当前表指针赋值
                            m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);    //表复制

                            AddTabelPages(m_TabsSheet, " ", " ", "A1", "N1");
                            AddTabelTitle(m_TabsSheet, "A2", "R3");
                            AddTabelMeasureUnit(m_TabsSheet, "A32", "J32", true);
                            m_pFun.AddTabelString(m_TabsSheet, "(" + m_pFun.charTimesUnit[nThisDataBuilding - 1] + "数)", "A29", "B29", 1, false);
                            m_pFun.AddTabelString(m_TabsSheet, textBoxLeft.Text, "A30", "A30", 0, false);
                            AddTabelMiddle(m_TabsSheet, "K32", "N32", true);
                            AddTabelRight(m_TabsSheet, "O32", "R32", true);

                            if (bRpNote.Checked)
                            {
                                m_pFun.AddTabelString(m_TabsSheet, comboBoxDataType.Text, "A31", "R31", 1, true);         //批注
                            }
                            break;
                    }
                    break;
                // Deep displacement building type: three layouts, each with its own SCWY data
                // helper.
                case 14:      //深层位移报表

                    m_XLTTabsBook = m_pFun.GetExcelXLTTabsBook(m_Excel, Path.GetDirectoryName(Application.ExecutablePath) + "\\深层位移报表样式.xls");
                    if (m_XLTTabsBook == null)
                    {
                        return;
                    }

                    switch (comboBoxTableType.SelectedIndex + 1)
                    {
                        // Layout 1 places its note and signature blocks on rows 57 and 58, the
                        // lowest footer in this handler.
                        case 1://倾斜观测成果表
                            m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("1_倾斜观测成果表", m_XLTTabsBook);//获得Excel模版的工作表模版    
                            if (m_XLTTabsSheet == null)
                            {
                                return;
                            }

                            m_ExcelBook = m_Excel.Application.Workbooks.Add(true);                     //新建一个Excel文件，创建一个工作簿
                            m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);                      //为当前表指针赋值
                            m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);    //表复制

                            AddTabelPages(m_TabsSheet, " ", " ", "A1", "E1");
                            AddTabelTitle(m_TabsSheet, "A2", "F2");
                            AddTabelDate(m_TabsSheet, "E3", "F3", true);
                            AddTabelMeasureUnit(m_TabsSheet, "A3", "D3", true);
                            AddTabelDataUnit_SCWY1(m_TabsSheet);
                            AddTabelNote(m_TabsSheet, "A57", "F57", true);
                            AddTabelLeft(m_TabsSheet, "A58", "B58", true);
                            AddTabelMiddle(m_TabsSheet, "C58", "D58", true);
                            AddTabelRight(m_TabsSheet, "E58", "F58", true);
                            break;
                        // Layout 2 uses the Left2/Right2 pair on rows 37–38 with no middle block,
                        // and puts the note below them on row 39.
                        case 2://倾斜观测记录表
                            m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("2_倾斜观测记录表", m_XLTTabsBook);//获得Excel模版的工作表模版    
                            if (m_XLTTabsSheet == null)
                            {
                                return;
                            }

                            m_ExcelBook = m_Excel.Application.Workbooks.Add(true);                     //新建一个Excel文件，创建一个工作簿
                            m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);                      //为当前表指针赋值
                            m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);    //表复制

                            AddTabelPages(m_TabsSheet, " ", " ", "A1", "D1");
                            AddTabelTitle(m_TabsSheet, "A2", "G2");
                            AddTabelDate(m_TabsSheet, "D3", "G3", true);
                            AddTabelMeasureUnit(m_TabsSheet, "A36", "E36", true);
                            AddTabelDataUnit_SCWY2(m_TabsSheet);
                            AddTabelNote(m_TabsSheet, "A39", "G39", true);
                            AddTabelLeft2(m_TabsSheet, "A37", "C37", "A38");
                            AddTabelRight2(m_TabsSheet, "D37", "E37", "D38");
                            break;
                        // Layout 3 puts the left, middle and right blocks on row 5 and the note
                        // and unit on rows 43–44.
                        case 3://深层水平位移监测日报表
                            m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("3_深层水平位移监测日报表", m_XLTTabsBook);//获得Excel模版的工作表模版    
                            if (m_XLTTabsSheet == null)
                            {
                                return;
                            }

                            m_ExcelBook = m_Excel.Application.Workbooks.Add(true);                     //新建一个Excel文件，创建一个工作簿
                            m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);                      //为当前表指针赋值
                            m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);    //表复制

                            AddTabelPages(m_TabsSheet, " ", " ", "A1", "F1");
                            AddTabelTitle(m_TabsSheet, "A2", "H2");
                            AddTabelMeasureUnit(m_TabsSheet, "D44", "H44", true);
                            AddTabelDataUnit_SCWY3(m_TabsSheet);
                            AddTabelNote(m_TabsSheet, "A43", "H43", true);
                            AddTabelLeft(m_TabsSheet, "A5", "C5", true);
                            AddTabelMiddle(m_TabsSheet, "D5", "E5", true);
                            AddTabelRight(m_TabsSheet, "F5", "H5", true);
                            break;
                    }
                    break;
                // Water level building type with five layouts. Layouts 3 and 4 are identical apart
                // from the template sheet, and both use AddTabelDataUnit_SW3.
                case 15:            //水位报表

                    m_XLTTabsBook = m_pFun.GetExcelXLTTabsBook(m_Excel, Path.GetDirectoryName(Application.ExecutablePath) + "\\水位报表样式.xls");
                    if (m_XLTTabsBook == null)
                    {
                        return;
                    }

                    switch (comboBoxTableType.SelectedIndex + 1)
                    {
                        // Writes textBoxLeft into A22 and only a right block. This follows the
                        // same row 22/25/26 pattern as the first horizontal displacement layout.
                        case 1://变形监测水位观测记录
                            m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("1_变形监测水位观测记录", m_XLTTabsBook);//获得Excel模版的工作表模版    
                            if (m_XLTTabsSheet == null)
                            {
                                return;
                            }

                            m_ExcelBook = m_Excel.Application.Workbooks.Add(true);                     //新建一个Excel文件，创建一个工作簿
                            m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);                      //为当前表指针赋值
                            m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);    //表复制

                            AddTabelPages(m_TabsSheet, " ", " ", "A1", "H1");
                            AddTabelTitle(m_TabsSheet, "A2", "M2");
                            AddTabelDate(m_TabsSheet, "H3", "M3", true);
                            AddTabelMeasureUnit(m_TabsSheet, "A26", "H26", true);
                            AddTabelDataUnit_SW1(m_TabsSheet);
                            AddTabelNote(m_TabsSheet, "A25", "M25", true);
                            m_pFun.AddTabelString(m_TabsSheet, textBoxLeft.Text, "A22", "A22", 0, false);
                            AddTabelRight(m_TabsSheet, "I26", "M26", true);
                            break;
                        // Left2 and Right2 split the footer at column C here: A27–B27 with A28,
                        // and C27–E27 with C28.
                        case 2://水位观测记录
                            m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("2_水位观测记录", m_XLTTabsBook);//获得Excel模版的工作表模版    
                            if (m_XLTTabsSheet == null)
                            {
                                return;
                            }

                            m_ExcelBook = m_Excel.Application.Workbooks.Add(true);                     //新建一个Excel文件，创建一个工作簿
                            m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);                      //为当前表指针赋值
                            m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);    //表复制

                            AddTabelPages(m_TabsSheet, " ", " ", "A1", "D1");
                            AddTabelTitle(m_TabsSheet, "A2", "F2");
                            AddTabelDate(m_TabsSheet, "D3", "F3", true);
                            AddTabelMeasureUnit(m_TabsSheet, "A26", "E26", true);
                            AddTabelDataUnit_SW2(m_TabsSheet);
                            AddTabelNote(m_TabsSheet, "A29", "F29", true);
                            AddTabelLeft2(m_TabsSheet, "A27", "B27", "A28");
                            AddTabelRight2(m_TabsSheet, "C27", "E27", "C28");
                            break;
                        case 3://地下水位监测日报表
                            m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("3_地下水位监测日报表", m_XLTTabsBook);//获得Excel模版的工作表模版    
                            if (m_XLTTabsSheet == null)
                            {
                                return;
                            }

                            m_ExcelBook = m_Excel.Application.Workbooks.Add(true);                     //新建一个Excel文件，创建一个工作簿
                            m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);                      //为当前表指针赋值
                            m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);    //表复制

                            AddTabelPages(m_TabsSheet, " ", " ", "A1", "G1");
                            AddTabelTitle(m_TabsSheet, "A2", "I2");
                            AddTabelMeasureUnit(m_TabsSheet, "E37", "I37", true);
                            AddTabelDataUnit_SW3(m_TabsSheet);
                            AddTabelNote(m_TabsSheet, "A36", "I36", true);
                            AddTabelLeft(m_TabsSheet, "A6", "D6", true);
                            AddTabelMiddle(m_TabsSheet, "E6", "G6", true);
                            AddTabelRight(m_TabsSheet, "H6", "I6", true);
                            break;
                        case 4://地下水位监测日报表(图)
                            m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("4_地下水位监测日报表(图)", m_XLTTabsBook);//获得Excel模版的工作表模版    
                            if (m_XLTTabsSheet == null)
                            {
                                return;
                            }

                            m_ExcelBook = m_Excel.Application.Workbooks.Add(true);                     //新建一个Excel文件，创建一个工作簿
                            m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);                      //为当前表指针赋值
                            m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);    //表复制

                            AddTabelPages(m_TabsSheet, " ", " ", "A1", "G1");
                            AddTabelTitle(m_TabsSheet, "A2", "I2");
                            AddTabelMeasureUnit(m_TabsSheet, "E37", "I37", true);
                            AddTabelDataUnit_SW3(m_TabsSheet);
                            AddTabelNote(m_TabsSheet, "A36", "I36", true);
                            AddTabelLeft(m_TabsSheet, "A6", "D6", true);
                            AddTabelMiddle(m_TabsSheet, "E6", "G6", true);
                            AddTabelRight(m_TabsSheet, "H6", "I6", true);
                            break;
                        // Shares the A29–A32 footer with the times-unit label and uses
                        // AddTabelDataUnit_SW5 for the body.
                        case 5://水位观测成果表
                            m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("5_水位观测成果表", m_XLTTabsBook);//获得Excel模版的工作表模版    
                            if (m_XLTTabsSheet == null)
                            {
                                return;
                            }

                            m_ExcelBook = m_Excel.Application.Workbooks.Add(true);                     //新建一个Excel文件，创建一个工作簿
                            m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);                      //为当前表指针赋值
                            m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);    //表复制

                            AddTabelPages(m_TabsSheet, " ", " ", "A1", "N1");
                            AddTabelTitle(m_TabsSheet, "A2", "R3");
                            AddTabelMeasureUnit(m_TabsSheet, "A32", "J32", true);
                            AddTabelDataUnit_SW5(m_TabsSheet);
                            m_pFun.AddTabelString(m_TabsSheet, "(" + m_pFun.charTimesUnit[nThisDataBuilding - 1] + "数)", "A29", "B29", 1, false);
                            m_pFun.AddTabelString(m_TabsSheet, textBoxLeft.Text, "A30", "A30", 0, false);
                            AddTabelMiddle(m_TabsSheet, "K32", "N32", true);
                            AddTabelRight(m_TabsSheet, "O32", "R32", true);

                            if (bRpNote.Checked)
                            {
                                m_pFun.AddTabelString(m_TabsSheet, comboBoxDataType.Text, "A31", "R31", 1, true);         //批注
                            }
                            break;
                    }
                    break;
                // Crack building type with five layouts; the last one follows the same times-unit
                // footer as the other building types.
                case 16:            //裂缝报表

                    m_XLTTabsBook = m_pFun.GetExcelXLTTabsBook(m_Excel, Path.GetDirectoryName(Application.ExecutablePath) + "\\裂缝报表样式.xls");
                    if (m_XLTTabsBook == null)
                    {
                        return;
                    }

                    switch (comboBoxTableType.SelectedIndex + 1)
                    {
                        // Like the first water-level layout, except that textBoxLeft goes to A23
                        // rather than A22.
                        case 1://变形监测裂缝观测
                            m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("1_变形监测裂缝观测", m_XLTTabsBook);//获得Excel模版的工作表模版    
                            if (m_XLTTabsSheet == null)
                            {
                                return;
                            }

                            m_ExcelBook = m_Excel.Application.Workbooks.Add(true);                     //新建一个Excel文件，创建一个工作簿
                            m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);                      //为当前表指针赋值
                            m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);    //表复制

                            AddTabelPages(m_TabsSheet, " ", " ", "A1", "H1");
                            AddTabelTitle(m_TabsSheet, "A2", "M2");
                            AddTabelDate(m_TabsSheet, "H3", "M3", true);
                            AddTabelMeasureUnit(m_TabsSheet, "A26", "H26", true);
                            AddTabelDataUnit_LF1(m_TabsSheet);
                            AddTabelNote(m_TabsSheet, "A25", "M25", true);
                            m_pFun.AddTabelString(m_TabsSheet, textBoxLeft.Text, "A23", "A23", 0, false);
                            AddTabelRight(m_TabsSheet, "I26", "M26", true);
                            break;
                        // Layouts 2 and 3 use identical addresses and differ only in template
                        // sheet and data helper (LF2 against LF3).
                        case 2://裂缝观测记录BJ
                            m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("2_裂缝观测记录BJ", m_XLTTabsBook);//获得Excel模版的工作表模版    
                            if (m_XLTTabsSheet == null)
                            {
                                return;
                            }

                            m_ExcelBook = m_Excel.Application.Workbooks.Add(true);                     //新建一个Excel文件，创建一个工作簿
                            m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);                      //为当前表指针赋值
                            m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);    //表复制

                            AddTabelPages(m_TabsSheet, " ", " ", "A1", "D1");
                            AddTabelTitle(m_TabsSheet, "A2", "F2");
                            AddTabelDate(m_TabsSheet, "D3", "F3", true);
                            AddTabelMeasureUnit(m_TabsSheet, "A26", "E26", true);
                            AddTabelDataUnit_LF2(m_TabsSheet);
                            AddTabelNote(m_TabsSheet, "A29", "F29", true);
                            AddTabelLeft2(m_TabsSheet, "A27", "B27", "A28");
                            AddTabelRight2(m_TabsSheet, "C27", "E27", "C28");
                            break;
                        case 3://裂缝观测记录SH
                            m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("3_裂缝观测记录SH", m_XLTTabsBook);//获得Excel模版的工作表模版    
                            if (m_XLTTabsSheet == null)
                            {
                                return;
                            }

                            m_ExcelBook = m_Excel.Application.Workbooks.Add(true);                     //新建一个Excel文件，创建一个工作簿
                            m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);                      //为当前表指针赋值
                            m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);    //表复制

                            AddTabelPages(m_TabsSheet, " ", " ", "A1", "D1");
                            AddTabelTitle(m_TabsSheet, "A2", "F2");
                            AddTabelDate(m_TabsSheet, "D3", "F3", true);
                            AddTabelMeasureUnit(m_TabsSheet, "A26", "E26", true);
                            AddTabelDataUnit_LF3(m_TabsSheet);
                            AddTabelNote(m_TabsSheet, "A29", "F29", true);
                            AddTabelLeft2(m_TabsSheet, "A27", "B27", "A28");
                            AddTabelRight2(m_TabsSheet, "C27", "E27", "C28");
                            break;
                        // Layout 4 runs to column O, with the signature blocks on row 5 and the
                        // note and unit on rows 29–30.
                        case 4://裂缝监测日报表
                            m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("4_裂缝监测日报表", m_XLTTabsBook);//获得Excel模版的工作表模版    
                            if (m_XLTTabsSheet == null)
                            {
                                return;
                            }

                            m_ExcelBook = m_Excel.Application.Workbooks.Add(true);                     //新建一个Excel文件，创建一个工作簿
                            m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);                      //为当前表指针赋值
                            m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);    //表复制

                            AddTabelPages(m_TabsSheet, " ", " ", "A1", "M1");
                            AddTabelTitle(m_TabsSheet, "A2", "O2");
                            AddTabelMeasureUnit(m_TabsSheet, "H30", "O30", true);
                            AddTabelDataUnit_LF4(m_TabsSheet);
                            AddTabelNote(m_TabsSheet, "A29", "O29", true);
                            AddTabelLeft(m_TabsSheet, "A5", "D5", true);
                            AddTabelMiddle(m_TabsSheet, "E5", "H5", true);
                            AddTabelRight(m_TabsSheet, "I5", "O5", true);
                            break;
                        // Uses the row-29 to row-32 footer with the times-unit label and the
                        // optional bRpNote row, and fills the body with AddTabelDataUnit_LF5.
                        case 5://裂缝观测成果表
                            m_XLTTabsSheet = m_pFun.GetExcelTabsSheet("5_裂缝观测成果表", m_XLTTabsBook);//获得Excel模版的工作表模版    
                            if (m_XLTTabsSheet == null)
                            {
                                return;
                            }

                            m_ExcelBook = m_Excel.Application.Workbooks.Add(true);                     //新建一个Excel文件，创建一个工作簿
                            m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);                      //为当前表指针赋值
                            m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);    //表复制

                            AddTabelPages(m_TabsSheet, " ", " ", "A1", "N1");
                            AddTabelTitle(m_TabsSheet, "A2", "R3");
                            AddTabelMeasureUnit(m_TabsSheet, "A32", "J32", true);
                            AddTabelDataUnit_LF5(m_TabsSheet);
                            m_pFun.AddTabelString(m_TabsSheet, "(" + m_pFun.charTimesUnit[nThisDataBuilding - 1] + "数)", "A29", "B29", 1, false);
                            m_pFun.AddTabelString(m_TabsSheet, textBoxLeft.Text, "A30", "A30", 0, false);
                            AddTabelMiddle(m_TabsSheet, "K32", "N32", true);
                            AddTabelRight(m_TabsSheet, "O32", "R32", true);

                            if (bRpNote.Checked)
                            {
                                m_pFun.AddTabelString(m_TabsSheet, comboBoxDataType.Text, "A31", "R31", 1, true);         //批注
                            }
                            break;
                    }
                    break;
            }

            // Reached after any case that ends with break, including table types with no matching
            // case and settlement layout 5. It is not reached after any early return.
            label11.Visible = false;
            // CloseTabsBook's result replaces the field, so m_XLTTabsBook afterwards holds
            // whatever that call returns. When no building-type case matched, the value passed in
            // is the one left from an earlier click or the field's initial value.
            m_XLTTabsBook = m_pFun.CloseTabsBook(m_XLTTabsBook);
            // Excel is shown only now, after the new workbook has been filled. The new workbook is
            // not saved or closed here and stays open for the user.
            m_Excel.Visible = true;                                 //设置EXCEL的可视属性
        }


        
        #endregion
    }
}
