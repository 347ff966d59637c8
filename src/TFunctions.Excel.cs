/*
 * Helpers for a settlement-monitoring project fill Windows Forms combo boxes from linked lists,
 * save and load the project configuration, place provisional points and outlines, and pick which
 * series to draw. Most of the code drives Excel through COM interop to build report sheets from
 * grids and data tables. The Excel calls follow a fixed sequence: GetExcel starts or reuses the
 * application, GetBooks or GetExcelXLTTabsBook supplies workbooks, GetSheet, GetExcelTabsSheet and
 * GetTabsSheetCopy supply sheets, the SetSheet and Add helpers write cells, and BookSaveAs,
 * CloseTabsBook and QuitExcel finish. CloseTabsBook and QuitExcel return null so callers can clear
 * their references in the same statement.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using System.IO;
using System.Runtime.Serialization;

namespace Settlement10x
{
  internal partial class TFunctions
    {
//======================================================



        public void SetErrorPairComboBox(Building cB, ComboBox cCmb)
        {
            // Walks the building's error-pair list from its head; an empty list leaves the combo
            // box cleared with nothing selected.
            TErrorPairs ENetxPoint = cB.ENext;

            cCmb.Text = ""; cCmb.Items.Clear();

            while (ENetxPoint != null)
            {
                ComboBoxItem item;
                // The two point names are byte arrays, so FromBytesToString turns each into
                // display text, joined as "name1 , name2".
                string s = FromBytesToString(ENetxPoint.ThisPair.Point1) + " , " + FromBytesToString(ENetxPoint.ThisPair.Point2);
                // The item keeps the list node as well as its text, so a selection leads straight
                // back to the pair.
                item = new ComboBoxItem(s, ENetxPoint);
                cCmb.Items.Add(item);
                ENetxPoint = ENetxPoint.Next;
            }
            if (cCmb.Items.Count > 0) cCmb.SelectedIndex = 0;
        }

        public void SetBorderComboBox(Building cB, ComboBox cCmb)
        {
            // Lists the building's outline vertices in list order, one combo item per vertex.
            TOutLines LNetxPoint;
            int i = 1;
            string s;

            LNetxPoint = cB.ONext;

            cCmb.Text = ""; cCmb.Items.Clear(); 

           while (LNetxPoint != null)
            {
                // The index is 1-based and zero-padded to three digits, and coordinates use two
                // decimals, so vertex 1 at (12.5, 3) shows as "001 : 12.50 , 3.00".
                s = i.ToString("d3") + " : " + (LNetxPoint.ThisData.x).ToString("f2") + " , " + (LNetxPoint.ThisData.y).ToString("f2");
                cCmb.Items.Add(s);
                LNetxPoint = LNetxPoint.Next;
                i++;
            }
            if (cCmb.Items.Count > 0) cCmb.SelectedIndex = 0;
        }


        /// <summary>
        /// Writes the configuration as a fixed sequence of serialized objects whose counts (12x15
        /// line maps, 10x15 curve maps, 15 report configs with 30 tables each, 15 Iq configs, 15
        /// warning configs) LoadProjectsCFG reads back in exactly this order; changing either side
        /// alone misaligns every later object.
        /// </summary>
        public void SaveProjectsCFG(TSTProject cTP, IFormatter fmt, Stream strm)
        {
            fmt.Serialize(strm, cTP.Cfg.ThisData);
            for (int i = 0; i < 12; i++) for (int j = 0; j < 15; j++) fmt.Serialize(strm, cTP.Cfg.m_LineMapCfg[i, j].ThisCfg);
            for (int i = 0; i < 10; i++) for (int j = 0; j < 15; j++) fmt.Serialize(strm, cTP.Cfg.m_CurveMapCfg[i, j].ThisCfg);
            for (int i = 0; i < 15; i++)
            {
                fmt.Serialize(strm, cTP.Cfg.m_RpCfg[i].ThisCfg);
                // The 30 report tables go to the stream one by one after their owning config, and
                // the loader reads them the same way.
                for (int j = 0; j < 30; j++) fmt.Serialize(strm, cTP.Cfg.m_RpCfg[i].ThisCfg.m_RpTables[j]);
            }
            for (int i = 0; i < 15; i++) fmt.Serialize(strm, cTP.Cfg.m_IqCfg[i].ThisCfg);
            for (int i = 0; i < 15; i++) fmt.Serialize(strm, cTP.Cfg.m_Warnings[i].ThisCfg);
            fmt.Serialize(strm, cTP.Cfg.m_DLevers);
        }

        /// <summary>
        /// Reads objects in the same order SaveProjectsCFG writes them and casts each to the
        /// expected type, so a stream in another layout fails with a cast or serialization
        /// exception partway through, leaving earlier fields already replaced.
        /// </summary>
        public void LoadProjectsCFG(TSTProject cProject, IFormatter fmt, Stream strm)
        {
                RpTables[] m_RpTables;
                cProject.Cfg.ThisData = (SysConfigData)fmt.Deserialize(strm);
                for (int i = 0; i < 12; i++) for (int j = 0; j < 15; j++) cProject.Cfg.m_LineMapCfg[i, j].ThisCfg = (TLineMapCfgData)fmt.Deserialize(strm);
                for (int i = 0; i < 10; i++) for (int j = 0; j < 15; j++) 
                    {
                        cProject.Cfg.m_CurveMapCfg[i, j].ThisCfg = (TCurveMapCfgData)fmt.Deserialize(strm);
                        // Outline widths read from the stream outside 1 to 20 are reset to 2, so a
                        // stored 0 or 25 loads as 2 while 7 stays 7.
                        if (cProject.Cfg.m_CurveMapCfg[i, j].ThisCfg.m_iBuildingOutLineWidth < 1 
                            || cProject.Cfg.m_CurveMapCfg[i, j].ThisCfg.m_iBuildingOutLineWidth >20)                            
                            cProject.Cfg.m_CurveMapCfg[i, j].ThisCfg.m_iBuildingOutLineWidth = 2;
                    }
                for (int j = 0; j < 15; j++)
                {
                    // The existing table array is kept before ThisCfg is replaced and put back
                    // afterwards, so the 30 tables read next fill the array that was already in
                    // memory and not the one carried by the deserialized config.
                    m_RpTables = cProject.Cfg.m_RpCfg[j].ThisCfg.m_RpTables;
                    cProject.Cfg.m_RpCfg[j].ThisCfg = (RpSysConfig)fmt.Deserialize(strm);
                    cProject.Cfg.m_RpCfg[j].ThisCfg.m_RpTables = m_RpTables;
                    for (int i = 0; i < 30; i++) cProject.Cfg.m_RpCfg[j].ThisCfg.m_RpTables[i] = (RpTables)fmt.Deserialize(strm);
                }
                for (int j = 0; j < 15; j++) cProject.Cfg.m_IqCfg[j].ThisCfg = (IqSysConfig)fmt.Deserialize(strm);
                for (int j = 0; j < 15; j++) cProject.Cfg.m_Warnings[j].ThisCfg = (WarningsCfg)fmt.Deserialize(strm);

                // The version mark decides whether the digital-lever object is read: a "Ver100"
                // mark reads nothing more, clears StrABC and upgrades the mark to "Ver101"; a
                // "Ver101" mark reads one more object; any other mark reads nothing further and
                // leaves m_DLevers as it was.
                if (CompareBytes(cProject.Cfg.ThisData.m_cVerMark, "Ver100") == 0)
                {
                    CopyStringToBytes("", cProject.Cfg.m_DLevers.StrABC); 
                    CopyStringToBytes("Ver101", cProject.Cfg.ThisData.m_cVerMark);
                }
                else if (CompareBytes(cProject.Cfg.ThisData.m_cVerMark, "Ver101") == 0)
                   cProject.Cfg.m_DLevers = (TDigitalLevers)fmt.Deserialize(strm);
        }


        /// <summary>
        /// A level-2 tree node sits under its building, so its parent's Tag holds the Building; at
        /// any other level the node's own Tag is cast, and a Tag of another type throws
        /// InvalidCastException.
        /// </summary>
        public void SetTempPointCoords(SettlementPoints cS, TreeNode cNodeIn, TSTProject cCurrentProject)
        {
            TVertix newPoint;
            Building cB;

            cS.ThisData.x = 0.0; cS.ThisData.y = 0.0;
            if (cNodeIn.Level == 2) cB = (Building)cNodeIn.Parent.Tag; else cB = (Building)cNodeIn.Tag;
            // The provisional point is placed at the coordinates GetMinXMaxY returns for the
            // chosen building.
            newPoint = GetMinXMaxY(cCurrentProject, cB);

                    cS.ThisData.x = newPoint.x;
                    cS.ThisData.y = newPoint.y;

        }

        /// <summary>
        /// Buildings with an ID below 5 are used directly; otherwise the building is looked up as a
        /// layer nested under one of the project's top-level buildings, and that parent is used.
        /// </summary>
        public void SetTempPointCoords(SettlementPoints cS, Building cBuildingIn, TSTProject cCurrentProject)
        {
            TVertix newPoint;
            Building cB = null;
            cS.ThisData.x = 0.0; cS.ThisData.y = 0.0;

            if (cBuildingIn.ThisData.BuildingID < 5) cB = cBuildingIn;
            else
            {
                cB = cCurrentProject.BNext;
                // Scans each top-level building's NextLayers list for cBuildingIn by reference; if
                // no parent holds it, the outer loop runs to the end and cB is null when passed
                // on.
                while (cB != null)
                {
                    Building GrandsonBnext = cB.NextLayers;
                    while (GrandsonBnext != null)
                    {
                        if (GrandsonBnext == cBuildingIn)
                        {
                            break;
                        }
                        GrandsonBnext = GrandsonBnext.BNext;
                    }
                    // Leaves the outer loop as soon as the inner search has stopped on a match, so
                    // cB stays on the building that owns the layer.
                    if (GrandsonBnext != null) { break; }
                    cB = cB.BNext;
                }
            }
            newPoint = GetMinXMaxY(cCurrentProject, cB);
            cS.ThisData.x = newPoint.x;
            cS.ThisData.y = newPoint.y;

        }

        /// <summary>
        /// Gives a building a placeholder outline: a 100 by 50 rectangle of four vertices whose
        /// first corner sits 10 units above the y returned by GetMinXMaxY for the project as a
        /// whole (null building).
        /// </summary>
        public void SetTempBuildingBoeder(TSTProject cProject, Building cB)
        {
            double Px = 0.0;
            double Py = 0.0;
            TOutLines OutLine;
            TVertix newPoint;

            newPoint = GetMinXMaxY(cProject, null);
            Px = newPoint.x;
            // For example, a returned point of (5, 20) gives corners (5, 30), (105, 30), (105, 80)
            // and (5, 80), in that order.
            Py = newPoint.y + 10.0;
            OutLine = new TOutLines();
            OutLine.ThisData.x = Px; OutLine.ThisData.y = Py;
            // Assigning ONext replaces the head of the building's outline list, so any outline it
            // had is detached from the building.
            cB.ONext = OutLine;

            OutLine.Next = new TOutLines();
            OutLine = OutLine.Next;
            OutLine.ThisData.x = Px + 100.0; OutLine.ThisData.y = Py;

            OutLine.Next = new TOutLines();
            OutLine = OutLine.Next;
            OutLine.ThisData.x = Px + 100.0; OutLine.ThisData.y = Py + 50.0;

            OutLine.Next = new TOutLines();
            OutLine = OutLine.Next;
            OutLine.ThisData.x = Px; OutLine.ThisData.y = Py + 50.0;
        }
//======================================================

        public string GetErrorPairFormText(TCommonMessage ComMsag, int iOrder)
        {
            // Builds the window caption for a settlement-difference chart; iOrder 0 lists
            // PointName1 before PointName2 and any other value swaps them.
            string s="";
            if (iOrder == 0)
            {
                // Buildings with an ID below 10 get a fixed settlement segment in the path, while
                // higher IDs insert the text of the current layer node instead.
                if (ComMsag.CurrentBuilding.ThisData.BuildingID < 10)
                    s = "沉降差过程线:" + ComMsag.CurrentProjectNode.Text + "/" + ComMsag.CurrentBuildingNode.Text + "/沉降/" + ComMsag.PointName1 + "～" + ComMsag.PointName2;
                else s = "沉降差过程线:" + ComMsag.CurrentProjectNode.Text + "/" + ComMsag.CurrentBuildingNode.Text + "/" + ComMsag.CurrentBuildingLayerNode.Text + "/" + ComMsag.PointName1 + "～" + ComMsag.PointName2;
            }
            else
            {
                if (ComMsag.CurrentBuilding.ThisData.BuildingID < 10)
                    s = "沉降差过程线:" + ComMsag.CurrentProjectNode.Text + "/" + ComMsag.CurrentBuildingNode.Text + "/沉降/" + ComMsag.PointName2 + "～"  + ComMsag.PointName1;
                else s = "沉降差过程线:" + ComMsag.CurrentProjectNode.Text + "/" + ComMsag.CurrentBuildingNode.Text + "/" + ComMsag.CurrentBuildingLayerNode.Text + "/"  + ComMsag.PointName2 + "～" +  ComMsag.PointName1;
            }

            return s;
        }

        /// <summary>
        /// Marks for drawing the TimesNum series whose first record has the highest TimesN, taken
        /// one at a time from those still unmarked; each node's PNext must be non-null.
        /// </summary>
        public void SelectTheLastTimes(TMassPointsData cMPointData, int TimesNum)
        {
            TMassPointsData MPNetxPoint, ShowPoint;
            int iNum = 0;
            bool bStart = true;

            MPNetxPoint = cMPointData.MNext;
            MPNetxPoint = cMPointData.MNext;
            // Clears every flag first so the selection below starts from nothing drawn.
            while (MPNetxPoint != null)
            {
                MPNetxPoint.drawLine = false; MPNetxPoint.drawLine = false;
                MPNetxPoint = MPNetxPoint.MNext;
            }
            while (bStart)
            {
                ShowPoint=null;
                MPNetxPoint = cMPointData.MNext;
                // Takes the first unmarked node as the starting candidate; none left ends the
                // selection.
                while (MPNetxPoint != null)
                {
                    if (!MPNetxPoint.drawLine)
                    {
                            ShowPoint = MPNetxPoint;
                            break;
                    }
                    MPNetxPoint = MPNetxPoint.MNext;
                }
                if (ShowPoint == null) bStart = false;
                else
                {
                    MPNetxPoint = cMPointData.MNext;
                    while (MPNetxPoint != null)
                    {
                        if (!MPNetxPoint.drawLine)
                        {
                            // A strict comparison keeps the earliest node on ties, so with TimesN
                            // 3, 7, 5 and TimesNum 2 the nodes holding 7 and then 5 are marked.
                            if (MPNetxPoint.PNext.ThisData.TimesN > ShowPoint.PNext.ThisData.TimesN) ShowPoint = MPNetxPoint;
                        }
                        MPNetxPoint = MPNetxPoint.MNext;
                    }
                    ShowPoint.drawLine = true; ShowPoint.drawLine = true;
                    iNum++;
                    // The count is only checked for equality, so a TimesNum of zero or less never
                    // stops early and every node ends up marked.
                    if (iNum == TimesNum) bStart = false;
                }
            }
        }

                /// <summary>
                /// Marks for drawing the TimesNum series holding the largest H values, choosing
                /// each round the unmarked series with the single highest H among its records after
                /// the first one.
                /// </summary>
                public void SelectTheMaxWY(TMassPointsData cMPointData, int TimesNum)
        {
            TMassPointsData MPNetxPoint, ShowPoint;
            TSettlementPointData SPNetxPoint, Pointer;
            int iNum = 0;
            bool bStart = true;

            MPNetxPoint = cMPointData.MNext;
            MPNetxPoint = cMPointData.MNext;
            while (MPNetxPoint != null)
            {
                MPNetxPoint.drawLine = false; MPNetxPoint.drawLine = false;
                MPNetxPoint = MPNetxPoint.MNext;
            }
            while (bStart)
            {
                ShowPoint=null;Pointer=null;
                MPNetxPoint = cMPointData.MNext;
                while (MPNetxPoint != null)
                {
                    if (!MPNetxPoint.drawLine)
                    {
                        ShowPoint = MPNetxPoint;
                        // The comparison base starts at the candidate's second record; if that is
                        // null, the first record seen anywhere replaces it.
                        Pointer = ShowPoint.PNext.Next;
                        break;
                    }
                    MPNetxPoint = MPNetxPoint.MNext;
                }
                // No unmarked series left means every series is already marked, so the loop exits
                // even when TimesNum is not reached.
                if (ShowPoint == null) { bStart = false; break; }
                MPNetxPoint = cMPointData.MNext;
                while (MPNetxPoint != null)
                {
                    if (!MPNetxPoint.drawLine)
                    {
                        SPNetxPoint = MPNetxPoint.PNext.Next;
                        while(SPNetxPoint !=null)
                        {
                            // Only records from PNext.Next onward are compared, so the first
                            // record of each series never influences the choice; a series with no
                            // later records stays chosen only if no other has any.
                            if (Pointer == null || SPNetxPoint.ThisData.H > Pointer.ThisData.H)
                            {
                                ShowPoint = MPNetxPoint;
                                Pointer = SPNetxPoint;
                            }
                            SPNetxPoint = SPNetxPoint.Next;
                        }
                     }
                    MPNetxPoint = MPNetxPoint.MNext;
                }

                ShowPoint.drawLine = true; ShowPoint.drawLine = true;
                iNum++;
                if (iNum == TimesNum) bStart = false;
            }
        }
//======================================================
        public string IntToExcelStr(int iCol)
        {
            string s="";
            while(iCol>0)
            {
                // Builds the column name from right to left using ExcelStr26, where index 0 stands
                // for the last letter of a cycle because a zero remainder borrows one from the
                // quotient: 28 gives ExcelStr26[1]+ExcelStr26[2], 26 gives ExcelStr26[0] alone,
                // and 52 gives ExcelStr26[1]+ExcelStr26[0]; 0 or less returns "".
                s=ExcelStr26[iCol%26]+s;
                if (iCol%26==0) iCol=(iCol/26)-1;
                else iCol/=26;
            }
            return s;
        }
//======================================================
        public Excel.Application GetExcel(Excel.Application excel)
        {
            // A null reference starts a new Excel instance; if that fails, the user sees a message
            // and null comes back, so callers must check for null.
            if (excel == null)
            {
                try
                {
                    excel = new Excel.Application();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("启动 Excel 出错。(请安装 Excel)" + ex.Message);
                    return null;
                }
            }
            try
            {
                // Setting DisplayAlerts also tests whether an existing instance is still
                // reachable; if the call throws, that instance is quit and released and a fresh
                // one is started.
                excel.DisplayAlerts = false;
            }
            catch (Exception)
            {                
                QuitExcel(excel);
                excel = new Excel.Application();
                excel.DisplayAlerts = false;
            }
            return excel;
        }

        public Excel.Workbook GetBooks(Excel.Application excel, string sBookName)
        {
            Excel.Workbook ExcelBook = null;

            // An existing file is matched against open workbooks by file name only, so a
            // same-named book from another folder counts as a match; otherwise a new workbook is
            // added.
            if (File.Exists(sBookName))
            {
                foreach (Excel.Workbook ExcelBooks in excel.Workbooks)
                    if (ExcelBooks.Name == Path.GetFileName(sBookName))
                    {
                        ExcelBook = ExcelBooks; break;
                    }
            }

            if (ExcelBook == null) ExcelBook = excel.Application.Workbooks.Add(true);
            // Every sheet but the active one is deleted and the survivor renamed "Sheet1", which
            // GetSheet then reuses as the first sheet it hands out; with DisplayAlerts off the
            // deletions raise no prompt.
            foreach (Excel.Worksheet ExcelSheet in ExcelBook.Worksheets) if (ExcelSheet != ExcelBook.ActiveSheet) ExcelSheet.Delete();
            else ExcelSheet.Name = "Sheet1";
            return ExcelBook;
        }
        public Excel.Worksheet GetSheet(Excel.Workbook book, string sheetName)
        {
            Excel.Worksheet sheet = null;
            // Reuses the first sheet named either sheetName or "Sheet1", otherwise appends one,
            // then clears and renames it.
            foreach (Excel.Worksheet ExcelSheet in book.Worksheets) if (ExcelSheet.Name == sheetName || ExcelSheet.Name == "Sheet1") { sheet = ExcelSheet; break; }
            if (sheet == null) sheet = (Excel.Worksheet)book.Sheets.Add(m_objOpt, m_objOpt, m_objOpt, m_objOpt);
            sheet.Cells.Clear();
            sheet.Name = sheetName;
            // The "@" text format stores everything written later as text, so values such as " 3"
            // or leading zeros keep their exact form.
            sheet.Cells.NumberFormatLocal ="@";
            return sheet;
        }
        public Excel.Worksheet GetTheLastSheet(Excel.Workbook book)
        {
            // Sheets are indexed from 1 in Excel, so Count addresses the last sheet.
            return book.Sheets[book.Sheets.Count];
        }
        public Excel.Workbook GetExcelXLTTabsBook(Excel.Application excel, string sFileName)
        {
            Excel.Workbook ExcelBook=null;
            if (System.IO.File.Exists(sFileName))
            {
                try
                {
                    // The template is opened read-only (third argument), so it cannot be
                    // overwritten by mistake; on failure the user is told and null is returned.
                    ExcelBook = excel.Workbooks.Open(sFileName, m_objOpt, true, m_objOpt, m_objOpt, m_objOpt, m_objOpt, m_objOpt, m_objOpt, m_objOpt, m_objOpt, m_objOpt, m_objOpt, m_objOpt, m_objOpt);
                }
                catch (Exception er)
                {
                    MessageBox.Show("报表样式文件:" + sFileName + "\n打开错误。" + er.Message);
                }
            }
            else MessageBox.Show("无报表样式文件:" + sFileName);
            return ExcelBook;
        }
        public Excel.Worksheet GetExcelTabsSheet(string TabSheetName, Excel.Workbook ExcelBook)
        {
            Excel.Worksheet TabSheet = null;
                foreach (Excel.Worksheet ExcelSheet in ExcelBook.Worksheets)
                    if (ExcelSheet.Name == TabSheetName)
                    {
                        TabSheet = ExcelSheet; break;
                    }
                // A missing sheet returns null; the message is shown unless the name asked for is
                // "Sheet1", which callers look up just to delete it when present.
                if (TabSheet == null) if ("Sheet1" != TabSheetName) MessageBox.Show("未发现工作表:" + TabSheetName);
                return TabSheet;
        }
        public Excel.Worksheet GetTabsSheetCopy(Excel.Worksheet FromSheet, Excel.Worksheet ToSheet, Excel.Workbook ExcelBook)
        {
            // Copying with only the After argument puts the template sheet right after ToSheet,
            // then the placeholder "Sheet1" left by GetBooks is removed.
            FromSheet.Copy(m_objOpt, ToSheet);
            Excel.Worksheet TheLastSheet = GetExcelTabsSheet("Sheet1", ExcelBook);
            if (TheLastSheet != null) TheLastSheet.Delete();
            // The copy is found again by its source name, so a name clash in the target book makes
            // the lookup return whichever sheet first bears that name, or null with a message.
            return GetExcelTabsSheet(FromSheet.Name, ExcelBook);
        }

        public void BookSaveAs(string sFileName, Excel.Workbook ExcelBook)
        {
            try
            {
                // Save failures, such as the file being open elsewhere, only show a message; the
                // caller gets no signal and continues.
                ExcelBook.SaveAs(sFileName, m_objOpt, m_objOpt, m_objOpt, m_objOpt, m_objOpt, Excel.XlSaveAsAccessMode.xlNoChange, m_objOpt, m_objOpt, m_objOpt, m_objOpt, System.Reflection.Missing.Value);
            }
            catch (Exception ex)
            {
                MessageBox.Show("文件:"+sFileName+"\n正在被另一应用程序使用或处于编辑状态，请换名保存。" + ex.Message);
            }
        }

        public Excel.Application QuitExcel(Excel.Application excel)
        {
            if (excel != null)
            {
                try
                {
                    // Alerts are turned back on before quitting; any COM error while quitting is
                    // swallowed so cleanup never throws.
                    excel.DisplayAlerts = true;
                    excel.Quit();
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(excel);
                }
                catch (Exception) { }                
                // Collecting after ReleaseComObject lets remaining runtime wrappers be finalized
                // so the Excel process can exit.
                System.GC.Collect();
            }
            return null;
        }
        public Excel.Workbook CloseTabsBook(Excel.Workbook cTabsBook)
        {
            // Closing with all optional arguments applies Excel's default save choice, then the
            // COM wrapper is released.
            cTabsBook.Close(m_objOpt, m_objOpt, m_objOpt);
            if (System.Runtime.InteropServices.Marshal.IsComObject(cTabsBook)) System.Runtime.InteropServices.Marshal.ReleaseComObject(cTabsBook);
            return null;
        }

        /// <summary>
        /// Merges one row across as many cells as there are visible grid columns in [ifromCol,
        /// iToCol) plus one for the period column when bAddTimes is set, writes the bold title
        /// there and returns that width; with three visible columns and bAddTimes the title spans
        /// four columns starting at ifromExcelCol.
        /// </summary>
        public int SetSheetTitel(DataGridView cGridView, int ifromCol, int iToCol, string sTitel, Excel.Worksheet cExcelSheet, int ifromExcelCol, int ifromExcelRow, bool bAddTimes, Excel.XlHAlign exa)
        {
            Excel.Range range;
            int icol = 0;
            int iNum = 0;
            if (bAddTimes) iNum++;
            for (icol = ifromCol; icol < iToCol; icol++) if (cGridView.Columns[icol].Visible) iNum++;
            // No columns to span returns 0 without touching the sheet.
            if (iNum < 1) return 0;
            range = cExcelSheet.get_Range(IntToExcelStr(ifromExcelCol) + ifromExcelRow.ToString(), IntToExcelStr(ifromExcelCol + iNum - 1) + ifromExcelRow.ToString());
            range.MergeCells = true;
            range.set_Value(System.Reflection.Missing.Value, sTitel);
            range.Font.Bold = true;
            range.HorizontalAlignment = exa;
            range.VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
            return iNum;
        }
        /// <summary>
        /// Writes the header texts of visible columns into consecutive cells, skipping hidden ones,
        /// so its returned width matches SetSheetTitel for the same arguments.
        /// </summary>
        public int SetSheetHeader(DataGridView cGridView, int ifromCol, int iToCol, Excel.Worksheet cExcelSheet, int ifromExcelCol, int ifromExcelRow, bool bAddTimes)
        {
            Excel.Range range;
            int icol = 0;
            int iNum = 0;
            if (bAddTimes)
            {
                cExcelSheet.Cells[ifromExcelRow, ifromExcelCol] = "期号";
                iNum++;
            }
            for (icol = ifromCol; icol < iToCol; icol++) if (cGridView.Columns[icol].Visible)
                {
                    cExcelSheet.Cells[ifromExcelRow, iNum + ifromExcelCol] = cGridView.Columns[icol].HeaderText;
                    iNum++;
                }
            if (iNum < 1) return 0;
            range = cExcelSheet.get_Range(IntToExcelStr(ifromExcelCol) + ifromExcelRow.ToString(), IntToExcelStr(ifromExcelCol + iNum - 1) + ifromExcelRow.ToString());
            range.Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
            range.WrapText = true;
            range.Font.Bold = true;
            range.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
            range.VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
            return iNum;
        }
        /// <summary>
        /// Copies grid rows [ifromRow, iToRow) into the sheet starting at (ifromExcelRow,
        /// ifromExcelCol), optionally adding a period column first, and returns the number of sheet
        /// columns used.
        /// </summary>
        public int SetSheetCells(DataGridView cGridView, int ifromCol, int iToCol, int ifromRow, int iToRow, Excel.Worksheet cExcelSheet, int ifromExcelCol, int ifromExcelRow, bool bAddTimes,int iTag)
        {
            Excel.Range range;
            int irow = 1;
            int icol = 0;
            int iNum = 0;
            // An empty or reversed row range returns 0 before anything is written.
            if (iToRow - ifromRow < 1) return 0;
            if (bAddTimes)
            {
                for (irow = ifromRow; irow < iToRow; irow++)
                {
                    // iTag chooses where the period number comes from: column 1's Tag as
                    // PointsDataDetail when 0, otherwise column 0's Tag as PointsData; rows whose
                    // Tag is null leave the cell blank.
                    if (iTag == 0)
                    {
                        PointsDataDetail cPDD = (PointsDataDetail)cGridView[1, irow].Tag;
                        if (cPDD != null) cExcelSheet.Cells[irow - ifromRow + ifromExcelRow, ifromExcelCol] = cPDD.ThisData.TimesN.ToString().PadLeft(2, ' ');
                    }
                    else
                    {
                        PointsData cPD = (PointsData)cGridView[0, irow].Tag;
                        if (cPD != null) cExcelSheet.Cells[irow - ifromRow + ifromExcelRow, ifromExcelCol] = cPD.ThisData.TimesN.ToString().PadLeft(2, ' ');
                    }
                }
                // The period column counts toward the width once the flag is set, even if every
                // Tag was null.
                iNum++;
            }
            for (icol = ifromCol; icol < iToCol; icol++) if (cGridView.Columns[icol].Visible)
                {
                    for (irow = ifromRow; irow < iToRow; irow++) cExcelSheet.Cells[irow - ifromRow + ifromExcelRow, iNum + ifromExcelCol] = Convert.ToString(cGridView[icol, irow].Value);
                    range = cExcelSheet.get_Range(IntToExcelStr(ifromExcelCol + iNum) + "1", System.Reflection.Missing.Value);
                    // Grid pixel widths are divided by 7 to get Excel character widths, so a
                    // 70-pixel column becomes width 10.
                    range.ColumnWidth = cGridView.Columns[icol].Width / 7.0;
                    iNum++;
                }
            if (iNum < 1) return 0;
            // The border covers every written row: with rows 5 to 9 of the grid starting at sheet
            // row 3, it runs from row 3 to row 7.
            range = cExcelSheet.get_Range(IntToExcelStr(ifromExcelCol) + ifromExcelRow.ToString(), IntToExcelStr(ifromExcelCol + iNum - 1) + ((ifromExcelRow + iToRow - ifromRow) - 1).ToString());
            range.Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
            return iNum;
        }
        public void SetDataSetTableToSheetCells(DataTable cDataTable, int ifromCol, int iToCol, int ifromRow, int iToRow, Excel.Worksheet cExcelSheet, int ifromExcelCol, int ifromExcelRow)
        {
            DataRow cDataRow;
            int irow = 1;
            // Both ranges are clipped to the table's actual row and column counts, so an iToRow
            // past the end simply stops at the last row.
            int iToR = cDataTable.Rows.Count < iToRow ? cDataTable.Rows.Count : iToRow;
            int icol = 0;
            int iToC = cDataTable.Columns.Count < iToCol ? cDataTable.Columns.Count : iToCol;
            for (irow = ifromRow; irow < iToR; irow++)
            {
                cDataRow = cDataTable.Rows[irow];
                for (icol = ifromCol; icol < iToC; icol++) cExcelSheet.Cells[irow - ifromRow + ifromExcelRow, icol - ifromCol + ifromExcelCol] = cDataRow[icol].ToString();
            }
        }
        public void AddTabelString(Excel.Worksheet Sheet, string sText, string range1, string range2, int iAdd, bool bFront)
        {
            Excel.Range range = Sheet.get_Range(range1, range2);
            Excel.Range range2C = Sheet.get_Range(range1, m_objOpt);
            // An iAdd of 0 overwrites the range; otherwise the text is put before (bFront) or
            // after the current value of the range's top-left cell and the result written to the
            // whole range.
            if (iAdd == 0) range.set_Value(System.Reflection.Missing.Value, sText);
            else if (bFront) range.set_Value(System.Reflection.Missing.Value, sText + range2C.get_Value(System.Reflection.Missing.Value));
            else range.set_Value(System.Reflection.Missing.Value, range2C.get_Value(System.Reflection.Missing.Value) + sText);
        }

        public void AddDataSetCellToTabel(Excel.Worksheet cExcelSheet, DataTable cDataTable, int iRow, int iCol, string range1, string range2)
        {
            // Indices outside the table leave the sheet untouched without any error.
            if (iRow < cDataTable.Rows.Count && iCol < cDataTable.Columns.Count)
            {
                DataRow cDataRow = cDataTable.Rows[iRow];
                AddTabelString(cExcelSheet, cDataRow[iCol].ToString(), range1, range2, 0, false);
            }
        }

        public void AddDataSetCellToTabel(Excel.Worksheet cExcelSheet, DataTable cDataTable, int iRow, int iCol, string range1, string range2, string sR)
        {
            if (iRow < cDataTable.Rows.Count && iCol < cDataTable.Columns.Count)
            {
                DataRow cDataRow = cDataTable.Rows[iRow];
                Excel.Range range = cExcelSheet.get_Range(range1, range2);
                Excel.Range range2C = cExcelSheet.get_Range(range1, m_objOpt);
                string s = Convert.ToString((object)range2C.get_Value(System.Reflection.Missing.Value));
                // A template cell containing the marker sR has only that marker replaced, for
                // example "Total: {0}" with sR "{0}" and value 12 becomes "Total: 12"; without the
                // marker the value overwrites the cell text.
                if (s.Contains(sR)) range.set_Value(System.Reflection.Missing.Value, s.Replace(sR, cDataRow[iCol].ToString()));
                else range.set_Value(System.Reflection.Missing.Value, cDataRow[iCol].ToString());
            }
        }

        public void ReplaceCellString(Excel.Worksheet cExcelSheet, string range1, string range2, string sR, string sValve)
        {
            Excel.Range range2C = cExcelSheet.get_Range(range1, m_objOpt);
            // Convert.ToString turns an empty cell's null value into "", so an empty cell receives
            // sValve as its whole content.
            string s = Convert.ToString((object)range2C.get_Value(System.Reflection.Missing.Value));
            if (s.Contains(sR)) range2C.set_Value(System.Reflection.Missing.Value, s.Replace(sR, sValve));
            else range2C.set_Value(System.Reflection.Missing.Value, sValve);//替换和替换加
        }
  //======================================================
    }
}
