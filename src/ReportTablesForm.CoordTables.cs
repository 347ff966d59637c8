/*
 * Turns the selected settlement points of the current building into Excel report pages, in two
 * layouts. SetSPWY_Tab_ZB_1 gives each observation period from m_pTimesFromTD to m_pTimesToTD
 * three columns: height, this-period change and cumulative change. SetSPWY_Tab_ZB_2 compares only
 * the start period with the end period, after the user confirms a header dialog. Both methods
 * rebuild the ST_Tab_1 table in RP_dataSet and load each point's data into the shared m_pDetailRES
 * array (index 0 is the first observation, index 1 the current one). They then copy the template
 * sheet m_XLTTabsSheet once per page, fill it, and save the workbook to saveFileDialog1.FileName.
 */
using System;
using System.IO;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;
using MySql.Data.MySqlClient;



namespace Settlement10x
{
/// <summary>
/// 报表表格形式窗体
/// </summary>
public partial class ReportTablesForm : System.Windows.Forms.Form
{
 #region SPWY Tab_1-2
 /// <summary>
 /// Table rows 0-2 are headers (period label, mean load, sign) and each point gets its own row from
 /// index 3. Column 0 holds the point name, and every period adds three columns from index 1. For
 /// example, four periods give 1 + 4×3 = 13 columns. The method has a single return, which gives
 /// true.
 /// </summary>
 private bool SetSPWY_Tab_ZB_1()
 {
  int i,j,k;
  int iCount = 0;
  int iTC_Type;
  SettlementPoints pTCBP;
  TTimesDate pTC_TD;
  TreeNode pTCBPNode;
  DataRow pDataRow;
  DataColumn pDataColumn;
  string sString = "";
  double fSP = 0.0;
  PointsDataDetail pPDD_RES_T = new PointsDataDetail();
  PointsDataDetail pPDD_RES_S = new PointsDataDetail();

  // Rows and columns are both cleared because the column count depends on the chosen period range,
  // and the same table is reused by the other layout.
  RP_dataSet.Tables["ST_Tab_1"].Clear();
  RP_dataSet.Tables["ST_Tab_1"].Columns.Clear();

  // add columns 
  ST_Tab_1.Columns.Add();  //第 0 列 点名

  //第 0~2 行 ，0列
  pDataRow = RP_dataSet.Tables["ST_Tab_1"].NewRow();
  // The three header rows are added before any point row, so point rows start at index 3, where
  // the paging loop below begins.
  RP_dataSet.Tables["ST_Tab_1"].Rows.Add(pDataRow);
  pDataRow = RP_dataSet.Tables["ST_Tab_1"].NewRow();
  RP_dataSet.Tables["ST_Tab_1"].Rows.Add(pDataRow);
  pDataRow = RP_dataSet.Tables["ST_Tab_1"].NewRow();
  RP_dataSet.Tables["ST_Tab_1"].Rows.Add(pDataRow);

  // Walks the period list up to and including m_pTimesToTD. The end test comes after the columns
  // are added, so the last period also gets its three columns. If m_pTimesToTD is never met, the
  // walk runs to the end of the list.
  pTC_TD = m_pTimesFromTD;
  while (pTC_TD != null)
  {
   pDataColumn = ST_Tab_1.Columns.Add();
   pDataColumn = ST_Tab_1.Columns.Add();
   pDataColumn = ST_Tab_1.Columns.Add();
   if (pTC_TD == m_pTimesToTD) break;
   pTC_TD = pTC_TD.Next;
  }

  // The date format type chosen here is used for every period label written to header row 0.
  iTC_Type = m_pFun.GetDateTimeType(m_RpCfg, m_RpTCB.BuildingTimesDate);

  pTCBPNode = m_RpTCBNode.FirstNode;
  while (pTCBPNode != null)	//name
  {
   pTCBP = (SettlementPoints)pTCBPNode.Tag;

   // A point is reported when the all-points box is ticked or when its Checked value equals 7.
   if ((checkBoxAllPoint.Checked == true) || (pTCBP.ThisData.Checked == 7))
   {
    // Overwrite label1 by current itime path if given
    label11.Text = pTCBPNode.Text;
    label11.Refresh();

    // The row is added to the table first and then filled through pDataRow, column by column.
    pDataRow = RP_dataSet.Tables["ST_Tab_1"].NewRow();
    RP_dataSet.Tables["ST_Tab_1"].Rows.Add(pDataRow);

    pTC_TD = m_pTimesFromTD;
    // k starts at 1 because column 0 is kept for the point name. It moves 3 columns per period, in
    // the same order as the header columns built above. The header rows are rewritten for each
    // point with the same values.
    k = 1;
    while (pTC_TD != null)
    {
     // time
     RP_dataSet.Tables["ST_Tab_1"].Rows[0][k] = m_pFun.GetTablesDateTime(pTC_TD, iTC_Type) + "(" + pTC_TD.ThisTD.TimesN.ToString() + ")";
     //  load
     RP_dataSet.Tables["ST_Tab_1"].Rows[1][k] = m_pFun.GetATimeMeanLoads(m_RpTCB, pTC_TD, checkBoxAllPoint.Checked).ToString("f1");
     //  sign
     RP_dataSet.Tables["ST_Tab_1"].Rows[2][k] = GetSignName(comboBoxLeft.SelectedIndex);

     // Loads the point's first and current details for the span from the start period to this
     // period into m_pDetailRES. The repair count is overwritten for each period, so the name
     // suffix below uses the count from the last period fetched.
     m_iRepaired = m_pFun.GetPointsDataDetailOfATime16(m_pDetailRES, m_pTimesSStartTD.ThisTD.ymdhm, pTC_TD.ThisTD.ymdhm, pTCBP, m_RpTCB.BuildingTimesDate);
     pPDD_RES_S = m_pDetailRES[1].Clone();  //当次
     pPDD_RES_T = m_pDetailRES[0].Clone();  //首次
     // Cumulative settlement and load are zeroed on the first-period copy before both copies go to
     // ChangeTwoPointsDataDetail_11. The cells below read the current copy, pPDD_RES_S.
     pPDD_RES_T.ThisData.fTotalS = 0.0;
     pPDD_RES_T.ThisData.fTotalLoad = 0.0;
     m_pFun.ChangeTwoPointsDataDetail_11(pPDD_RES_T, pPDD_RES_S, 0);

     //  height
     sString = "/";
     // A value is printed only when the point's current observation belongs to this period. A
     // magnitude of 99999999 or more also leaves "/". The stored value is divided by 1000 and then
     // formatted with the configured unit factor and decimals; for example, 12345 becomes 12.345
     // before formatting.
     if (m_pDetailRES[1].ThisData.TimesN == pTC_TD.ThisTD.TimesN)
      if (Math.Abs(pPDD_RES_S.ThisData.fHeight) < 99999999.0)
       sString = m_pFun.MyFloatToStr00(pPDD_RES_S.ThisData.fHeight/1000.0, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
     pDataRow[k] = sString;
     //  thisS
     sString = "/";
     if (m_pDetailRES[1].ThisData.TimesN == pTC_TD.ThisTD.TimesN)
      if (m_pDetailRES[1].ThisData.bThisS == true)
      {
       // When bThisS is set, the this-period value is the hypotenuse of fThisS and fThisDy. For
       // example, 3 and 4 give 5, which becomes 0.005 after the division, and m_sRepairKH is
       // appended to the text. Otherwise fThisSubS from the adjusted copy is used.
       fSP = System.Math.Sqrt(m_pDetailRES[1].ThisData.fThisS * m_pDetailRES[1].ThisData.fThisS + m_pDetailRES[1].ThisData.fThisDy * m_pDetailRES[1].ThisData.fThisDy) ;
       sString = m_pFun.MyFloatToStr00(fSP/1000.0, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
					sString += m_sRepairKH;
      }
      else
       if (Math.Abs(pPDD_RES_S.ThisData.fThisSubS) < 99999999.0)
        sString = m_pFun.MyFloatToStr00(pPDD_RES_S.ThisData.fThisSubS/1000.0, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
     pDataRow[k+1] = sString;
     //  totalS
     sString = "/";
     if (m_pDetailRES[1].ThisData.TimesN == pTC_TD.ThisTD.TimesN)
      if (Math.Abs(pPDD_RES_S.ThisData.fTotalS) < 99999999.0)
       sString = m_pFun.MyFloatToStr00(pPDD_RES_S.ThisData.fTotalS/1000.0, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
     pDataRow[k+2] = sString;

     // Moves k to the first column of the next period's group of three.
     k += 3;
     if (pTC_TD == m_pTimesToTD) break;
     pTC_TD = pTC_TD.Next;
    }

    // for Pointname
    sString = SetBuildingPointName(pTCBPNode);
    // If the first observation is not in the start period and its ymdhm is -1, the name gets the
    // m_cAdded marker with that observation's period number. This uses m_pDetailRES as left by the
    // last fetch in the loop above.
    if (m_pDetailRES[0].ThisData.TimesN != m_pTimesSStartTD.ThisTD.TimesN)
     if (m_pDetailRES[0].ThisData.ymdhm == -1.0)
      sString = sString + '*'+ m_cAdded + "("+ m_pDetailRES[0].ThisData.TimesN.ToString() + ")";
    // Appends the m_sRepair marker and the count when the last fetch reported repaired values.
    if (m_iRepaired > 0)
     sString = sString + '*' + m_sRepair + "("+ m_iRepaired.ToString() + ")";
    pDataRow[0] = sString;
   }
   pTCBPNode = pTCBPNode.NextNode;
  }

  // The outline is drawn on the template sheet before any page is copied from it.
  DrawABuildingsOutline(comboBoxTableType.SelectedIndex, m_XLTTabsSheet, "B23", "M23");

  m_ExcelBook = m_pFun.GetBooks(m_Excel,saveFileDialog1.FileName);
  // Pages form a 12-by-12 grid of point rows and table columns. For example, 30 points and 4
  // periods give 33 rows and 13 columns. Then i takes the values 3, 15 and 27, and j takes only 1,
  // which makes 3 pages, each holding four periods.
  m_iTotalPages = GetTotalPages(3, RP_dataSet.Tables["ST_Tab_1"].Rows.Count, 12, 1, RP_dataSet.Tables["ST_Tab_1"].Columns.Count, 12);
  for (i = 3; i < RP_dataSet.Tables["ST_Tab_1"].Rows.Count; i += 12)  //每页12行
  {
   for (j = 1; j < RP_dataSet.Tables["ST_Tab_1"].Columns.Count; j += 12)  //每页12点
   {
    // Each page is a fresh copy of the template, placed after the workbook's current last sheet.
    // Point names (column 0) and the data block (columns j to j+12, rows i to i+12) are written
    // from sheet row 9 onward.
    m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);
    m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);
    // page number
    iCount++;
    // Sheets are named by their running page number, which counts up across both loops.
    m_TabsSheet.Name = "第" + iCount.ToString() + "页";

    AddTabelPages(m_TabsSheet, iCount.ToString(),m_iTotalPages.ToString(), "A1", "H1"); 
    m_pFun.AddTabelString(m_TabsSheet, m_RpCurrentProjectNode.Text, "A4", "M4", 1, false);
    m_pFun.AddTabelString(m_TabsSheet, m_pFun.FromBytesToString(m_RpCurrentBuilding.ThisData.StructType), "A5", "E5", 1, false); 
    m_pFun.AddTabelString(m_TabsSheet, m_pFun.FromBytesToString(m_RpTCB.ThisData.Instrument), "I5", "M5", 1, false);

    // left params
    AddTabelTitle(m_TabsSheet, "A2", "M2");
    AddTabelDate(m_TabsSheet,  "H3", "M3", true);

    AddTabelMeasureUnit(m_TabsSheet, "A26", "H26",true);
    AddTabelDataUnit_SPWY_ZB_1(m_TabsSheet);

    AddTabelNote(m_TabsSheet, "A25", "M25", true);
    m_pFun.AddTabelString(m_TabsSheet, textBoxLeft.Text, "A22", "A22", 0, false);
    AddTabelRight(m_TabsSheet, "I26", "M26", true);

    // 0 rows
    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 0, j, "B6", "D6");
    // The offsets 0, 3, 6 and 9 from j pick the first column of each of the page's four
    // three-column period groups. Each value goes into a merged header cell three sheet columns
    // wide.
    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 0, 3 + j, "E6", "G6");
    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 0, 6 + j, "H6", "J6");
    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 0, 9 + j, "K6", "M6");

    // 1 rows
    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 1, j, "B21", "D21");
    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 1, 3 + j, "E21", "G21");
    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 1, 6 + j, "H21", "J21");
    m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 1, 9 + j, "K21", "M21");

    // 2 rows
    if ((ChBoxLeft.Checked == true) && (checkBoxLeft.Checked == true))
    {
     // The sign row is written only when both the ChBoxLeft and checkBoxLeft boxes are ticked.
     m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 2, j, "B22", "D22");
     m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 2, 3 + j, "E22", "G22");
     m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 2, 6 + j, "H22", "J22");
     m_pFun.AddDataSetCellToTabel(m_TabsSheet, RP_dataSet.Tables["ST_Tab_1"], 2, 9 + j, "K22", "M22");
    }

    // Left names
    m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 0, 1, i, i+12, m_TabsSheet, 1, 9);

    // Data
    m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], j, j+12, i, i+12, m_TabsSheet, 2, 9);

    // insert the outline map
    if (m_bCanInsertMap == true) InsertABuildingsOutline(m_TabsSheet);
   }
  }

  // The workbook is saved once, after all pages are built. The map is removed afterwards when
  // m_bProgramMap is set.
  m_pFun.BookSaveAs(saveFileDialog1.FileName, m_ExcelBook);
  if (m_bProgramMap == true) DeleteMap();
  return true;
 }

 /// <summary>
 /// SPWY 报表 表格形式 2
 /// </summary>
 /// <returns>报表表格形式2正常完成返回真</returns>
 private bool SetSPWY_Tab_ZB_2()
 {
  // Builds a start-versus-end summary in which each point row holds its name, height, this-period
  // change, cumulative change and a remark. It returns false if the header dialog is not confirmed
  // with OK, before the table or workbook is touched; otherwise it returns true.
  int i;
  int iCount = 0;
  int iTC_Type;
  double fSP = 0.0;
  string sString = "";
  string path;
  SettlementPoints pTCBP;
  DataRow pDataRow;
  TreeNode pTCBPNode;
  PointsDataDetail pPDD_RES_T = new PointsDataDetail();
  PointsDataDetail pPDD_RES_S = new PointsDataDetail();

  // get consts
  // 0 工程名称，1工点名称，2 设备编号，3施测单位，4观测次数，5本次观测日期，6 观测期（yyyy.mm.dd～yyyymmdd）
  path = Path.GetDirectoryName(Application.ExecutablePath) + "\\" + m_pFun.GetFullName(m_RpCurrentProjectNode, m_RpCurrentBuildingNode, m_RpTCBNode, false) + "-报表SPWY2.hed";
  // Header strings are kept in a .hed file next to the executable, named after the project,
  // building and point-group path. Fields 0, 2 and 5 are refilled from current data on every run,
  // so edits to those three fields are replaced each time.
  TabHeaderStrings TabHeader = GetTabHeader(path);
  TabHeader.Strs.String0 = m_RpCurrentProjectNode.Text;
  TabHeader.Strs.String2 = m_pFun.FromBytesToString(m_RpTCB.ThisData.Instrument);
  TabHeader.Strs.String5 = m_pFun.SetJDDate(m_RpTCB.ThisData.JDDate);

  SPWY_2HeaderForm dlg = new SPWY_2HeaderForm(TabHeader);
  if (dlg.ShowDialog() != DialogResult.OK) return false;
  // Header edits are saved only after OK, so they carry over to the next run for the same path.
  SaveTabHeader(path, TabHeader);
  dlg.Dispose();

  RP_dataSet.Tables["ST_Tab_1"].Clear();
  RP_dataSet.Tables["ST_Tab_1"].Columns.Clear();

  // 增加数据集 纵向列
  for (i=0; i < 5; i++) ST_Tab_1.Columns.Add();  //第 0 列 点名,  1本次观测日期，2~4 本次沉降值，本次下沉值、累计沉降值

  //两行数据
  pDataRow = RP_dataSet.Tables["ST_Tab_1"].NewRow();
  // There are two header rows: row 0 holds the start-period label and row 1 holds the end-period
  // label and the "since" label. Point rows start at index 2.
  RP_dataSet.Tables["ST_Tab_1"].Rows.Add(pDataRow);
  pDataRow = RP_dataSet.Tables["ST_Tab_1"].NewRow();
  RP_dataSet.Tables["ST_Tab_1"].Rows.Add(pDataRow);

  iTC_Type = m_pFun.GetDateTimeType(m_RpCfg, m_RpTCB.BuildingTimesDate);
  // DataSet Tables
  
  RP_dataSet.Tables["ST_Tab_1"].Rows[0][1] 
       = m_pFun.GetTablesDateTime(m_pTimesSStartTD, iTC_Type)+ "(" + m_pTimesSStartTD.ThisTD.TimesN.ToString() + ")";

  RP_dataSet.Tables["ST_Tab_1"].Rows[1][1] 
       = m_pFun.GetTablesDateTime(m_pTimesToTD, iTC_Type)+ "(" + m_pTimesToTD.ThisTD.TimesN.ToString() + ")";

  // With no previous period recorded, the "since" cell shows "/".
  if (m_pLastTimesData != null)
   RP_dataSet.Tables["ST_Tab_1"].Rows[1][2] 
        = "自" + m_pFun.GetTablesDateTime(m_pLastTimesData, iTC_Type)+ "(" + m_pLastTimesData.ThisTD.TimesN.ToString() + ")";
  else
   RP_dataSet.Tables["ST_Tab_1"].Rows[1][2] = "/";

  pTCBPNode = m_RpTCBNode.FirstNode;
  while (pTCBPNode != null)	//name
  {
   pTCBP = (SettlementPoints)pTCBPNode.Tag;
   // Points are selected by the same rule as the first layout: all points, or those with Checked
   // equal to 7.
   if ((checkBoxAllPoint.Checked == true) || (pTCBP.ThisData.Checked == 7))
   {
    // Overwrite label1 by current itime path if given
    label11.Text = pTCBPNode.Text;
    label11.Refresh();

    // 新样本数据 自由采集日期不同
    pDataRow = RP_dataSet.Tables["ST_Tab_1"].NewRow();
    RP_dataSet.Tables["ST_Tab_1"].Rows.Add(pDataRow);
    m_bAddedPoint = false;
    // A single fetch covers the whole span from the start period to the end period, unlike the
    // per-period fetch in the first layout.
    m_iRepaired = m_pFun.GetPointsDataDetailOfATime16(m_pDetailRES, m_pTimesSStartTD.ThisTD.ymdhm, m_pTimesToTD.ThisTD.ymdhm, pTCBP, m_RpTCB.BuildingTimesDate);
    pPDD_RES_S = m_pDetailRES[1].Clone();  //当次
    pPDD_RES_T = m_pDetailRES[0].Clone();  //首次
    pPDD_RES_T.ThisData.fTotalS = 0.0;
    pPDD_RES_T.ThisData.fTotalLoad = 0.0;
    m_pFun.ChangeTwoPointsDataDetail_11(pPDD_RES_T, pPDD_RES_S, 0);

    // for P-Name
    sString = SetBuildingPointName(pTCBPNode);
    pDataRow[0] = sString;

    //  height
    sString = "/";
    // Height is shown only when the point's current observation is in the end period and its
    // magnitude is under 99999999.
    if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)
     if (Math.Abs(pPDD_RES_S.ThisData.fHeight) < 99999999.0)
      sString = m_pFun.MyFloatToStr00(pPDD_RES_S.ThisData.fHeight/1000.0, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
    pDataRow[1] = sString;
    //  thisS
    sString = "/";
    // When the start and end periods are the same node, this is the first measurement and the
    // this-period cell stays "/".
    if (m_pTimesSStartTD != m_pTimesToTD) //等于时是第一次测量
     if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)
      if (m_pDetailRES[1].ThisData.bThisS == true)
      {
       fSP = System.Math.Sqrt(m_pDetailRES[1].ThisData.fThisS * m_pDetailRES[1].ThisData.fThisS + m_pDetailRES[1].ThisData.fThisDy * m_pDetailRES[1].ThisData.fThisDy) ;
       sString = m_pFun.MyFloatToStr00(fSP/1000.0, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
					sString += m_sRepairKH;
      }
      else
       if (Math.Abs(pPDD_RES_S.ThisData.fThisSubS) < 99999999.0)
        sString = m_pFun.MyFloatToStr00(pPDD_RES_S.ThisData.fThisSubS/1000.0, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
    pDataRow[2] = sString;
    //  totalS
    sString = "/";
    if (m_pDetailRES[1].ThisData.TimesN == m_pTimesToTD.ThisTD.TimesN)
     if (Math.Abs(pPDD_RES_S.ThisData.fTotalS) < 99999999.0)
      sString = m_pFun.MyFloatToStr00(pPDD_RES_S.ThisData.fTotalS/1000.0, m_pFun.fUnitParameter[m_RpCfg.ThisCfg.m_iRpSettleUnit], m_RpCfg.ThisCfg.m_iRpSettleDot);
    pDataRow[3] = sString;

    // for
    sString = "";
    // The remark is filled in only when the current cumulative value is under 99999999 and the
    // point's first observation is not in the start period. In that case it names the first
    // observation's date and period number, and the repair count is appended when there is one.
    if (Math.Abs(m_pDetailRES[1].ThisData.fTotalS) < 99999999.0)
     if (m_pDetailRES[0].ThisData.TimesN != m_pTimesSStartTD.ThisTD.TimesN)
      sString = sString + '*' + m_cAdded + "*首期" + m_pFun.GetTablesDateTime(m_pDetailRES[0], iTC_Type) + "(" + m_pDetailRES[0].ThisData.TimesN.ToString() + ")";
    if (m_iRepaired > 0)
     sString = sString + '*' + m_sRepair + "("+ m_iRepaired.ToString() + ")";
    pDataRow[4] = sString;
   }
   pTCBPNode = pTCBPNode.NextNode;
  }

  // Table map
   DrawABuildingsOutline(comboBoxTableType.SelectedIndex, m_XLTTabsSheet, "A9", "G9");

  // save data
   m_ExcelBook = m_pFun.GetBooks(m_Excel,saveFileDialog1.FileName);
   // Pages hold 16 point rows each, and all columns fit on one page. For example, 20 points give
   // 22 rows, so i takes the values 2 and 18, which makes 2 pages.
   m_iTotalPages = GetTotalPages(2, RP_dataSet.Tables["ST_Tab_1"].Rows.Count, 16, 1, 2, 16);
   for (i = 2; i < RP_dataSet.Tables["ST_Tab_1"].Rows.Count; i += 16)  //每页16行
   {
    m_TabsSheet = m_pFun.GetTheLastSheet(m_ExcelBook);
    m_TabsSheet = m_pFun.GetTabsSheetCopy(m_XLTTabsSheet, m_TabsSheet, m_ExcelBook);
    // page number
    iCount++;
    m_TabsSheet.Name = "第" + iCount.ToString() + "页";

    AddTabelPages(m_TabsSheet, iCount.ToString(),m_iTotalPages.ToString(), "A1", "E1"); 
    AddTabelTitle(m_TabsSheet, "A2", "G2");
    AddTabelDate(m_TabsSheet,  "D3", "G3", true);
    AddTabelMeasureUnit(m_TabsSheet, "A28", "E28",true);
    AddTabelDataUnit_SPWY_ZB_2(m_TabsSheet);
    AddTabelNote(m_TabsSheet, "A31", "G31", true);
    AddTabelLeft2(m_TabsSheet,"A29","C29","A30");
    AddTabelRight2(m_TabsSheet,"D29","E29","D30");

    m_pFun.AddTabelString(m_TabsSheet, m_RpCurrentProjectNode.Text, "B4", "B5", 0, false);
    m_pFun.AddTabelString(m_TabsSheet, TabHeader.Strs.String1, "D4", "E5", 0, false); 
    m_pFun.AddTabelString(m_TabsSheet, m_pFun.FromBytesToString(m_RpTCB.ThisData.Instrument), "G4", "G5", 0, false);
    m_pFun.AddTabelString(m_TabsSheet,  TabHeader.Strs.String4, "D6", "E6", 0, false);
    m_pFun.AddTabelString(m_TabsSheet, m_pFun.SetJDDate(m_RpTCB.ThisData.JDDate), "G6", "G6", 0, false);

    // 先写日期行 EXCEL中
    m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 1, 2, 0, 1, m_TabsSheet, 2, 7);
    // Both dates are written on every page: the start label from header row 0, and the end and
    // "since" labels from header row 1.
    m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 1, 3, 1, 2, m_TabsSheet, 2, 11);

    // Data
    m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 0, 3, i, i+16, m_TabsSheet, 1, 12);
    // The data block is written in separate pieces (name to cumulative value, cumulative value
    // again, then the remark) around cell F12, which receives the building's MaxSettlement
    // formatted with the same unit and decimals.
    m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 3, 4, i, i+16, m_TabsSheet, 5, 12);

    // add the height loc
    m_pFun.AddTabelString(m_TabsSheet, m_pFun.MyFloatToStr00(m_RpTCB.ThisData.MaxSettlement / 1000.0,
																m_pFun.fUnitParameter[ m_RpCfg.ThisCfg.m_iRpSettleUnit],
																m_RpCfg.ThisCfg.m_iRpSettleDot), "F12", "F12", 0, false);

    // The remark column is written last, into its own sheet column.
    m_pFun.SetDataSetTableToSheetCells(RP_dataSet.Tables["ST_Tab_1"], 4, 5, i, i+16, m_TabsSheet, 7, 12);

    // insert the outline map
    if (m_bCanInsertMap == true) InsertABuildingsOutline(m_TabsSheet);
   }

   // END
   m_pFun.BookSaveAs(saveFileDialog1.FileName, m_ExcelBook);
   // The workbook is saved after the final page, and the map is deleted when m_bProgramMap is set.
   if (m_bProgramMap == true) DeleteMap();
   return true;
  }
 #endregion
}

}
