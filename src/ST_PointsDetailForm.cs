/*
 * Presents settlement statistics for a building's monitoring points: a summary tab lists one row
 * per point, and each point added at load gets its own tab listing its observation periods between
 * a start and an end period chosen in two combo boxes. The first Paint builds the point list, the
 * per-point tabs and their grids; after that every control change (range combos, checkbox, key
 * column, display settings) goes through tabControl1_SelectedIndexChanged, which refills only the
 * table behind the selected tab. Navigation runs TabPage.Tag → DataGridView → DataGridView.Tag →
 * head node of that point's PointsDataDetail list, whose records start at the head's Next. All
 * per-point grids are bound to the single ST_DatailTable, so refreshing one point tab rewrites
 * what every point grid shows. 99999999.0 (or -99999999 for day counts) marks a missing value, and
 * tests against 99999990.0 keep it out of the maxima; grids can be exported to Excel from the
 * context menu.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;


using Excel = Microsoft.Office.Interop.Excel;
namespace Settlement10x
{
    public partial class ST_PointsDetailForm : Form
    {
        /// <summary>
        /// Excel instance kept between exports: GetExcel receives the current one, and the form's
        /// closing handler passes it to QuitExcel.
        /// </summary>
        private Excel.Application m_Excel = null;
        private Excel.Workbook    m_ExcelBook = null;

        //修改测点表后，要重新求测点的沉降分析，修改数据存于此
        public TSettlementData        m_cSTPjsData = null;
        /// <summary>
        /// True until the first Paint has built the tabs and lists; cleared afterwards so later
        /// repaints skip the rebuild.
        /// </summary>
        public bool m_bLoadFile = true;

        // 配置项分析
        private SysCfgRP m_cRpCfg = null;
        public SysConfig m_pSysconfig;

        /// <summary>
        /// Working references to the tab and grid being handled; several methods reassign them
        /// (SetAllPointDataDetail leaves them on the last matched point tab), so code that needs a
        /// particular grid sets m_cGridView again first.
        /// </summary>
        private TabPage m_cTabPage = null;
        private DataGridView m_cGridView = null;
        /// <summary>
        /// Building whose points are analysed, taken from the Tag of the resolved tree node in the
        /// constructor.
        /// </summary>
        private Building m_cTCB;
        private TreeNode m_cTCBNode;
        private TCommonMessage m_pCommonMessage;

        // 单个测点信息与统计表示
        private PointsDataDetail m_CurrentPointDataDetail;
        /// <summary>
        /// Head node of the summary list; each following node stands for one point and, after
        /// SetAllPointDataDetail, holds the record chosen for that point.
        /// </summary>
        private PointsDataDetail m_AllPointDataDetail;
        /// <summary>
        /// Per-period values indexed like the summary grid columns: 2 interval days, 3 cumulative
        /// days, 4 height, 5 this-period settlement, 6 cumulative settlement, 7 this-period speed,
        /// 8 cumulative speed; slots 0 and 1 only ever hold the missing-value marker.
        /// </summary>
        private double[] m_pData = new double[9];
        /// <summary>
        /// Result object returned by every GetST_PointDataDetail call; it is overwritten on each
        /// call, so callers copy its fields before asking again.
        /// </summary>
        private PointsDataDetail m_CommonPointDataDetail = new PointsDataDetail();

        public int m_iMapType = 0;
        /// <summary>
        /// Summary column whose value picks each point's record; 6 selects cumulative settlement by
        /// default, and clicks only ever set columns 4 to 8.
        /// </summary>
        private int m_iCurrentOrder = 6;
        /// <summary>
        /// Period numbers are 1-based: combo index 0 means period 1; both are also written into
        /// export file names.
        /// </summary>
        private int m_iStart;
        private int m_iTo;
        private TFunctions m_cFun = new TFunctions();
        /// <summary>
        /// 沉降分析报表
        /// </summary>
        public ST_PointsDetailForm(TSettlementData cSTPjsData, TCommonMessage cCommsg, SysConfig pSysconfig)
        {
            m_cSTPjsData = cSTPjsData;
            m_pSysconfig = pSysconfig;
            m_pCommonMessage = cCommsg;
            // The building node is resolved from the current building and layer nodes, and the
            // building object itself is that node's Tag.
            m_cTCBNode = m_cFun.GetTCBNode(m_pCommonMessage.CurrentBuildingNode, m_pCommonMessage.CurrentBuildingLayerNode);
            m_cTCB = (Building)m_cTCBNode.Tag;
            // The report configuration supplies the units and decimal places used for every header
            // and formatted value below.
            m_cRpCfg = m_cFun.GetRpSysConfig(m_pSysconfig, 13, 0);
            InitializeComponent();
            // Mono paints no form covered by its controls, so the top panel's paint runs the form's.
            panel1.Paint += ST_PointsDetailForm_Paint;

            // Runs after InitializeComponent so the labels and combo boxes already exist when the
            // top row is arranged.
            AdjustNoteBoxDis();
        }
        /// <summary>
        /// 调整提示位置
        /// </summary>
        private void AdjustNoteBoxDis()
        {
            // The chain runs left to right, each call taking the control placed by the previous
            // one as reference, so the order matters; label5 is then put 10 pixels past the
            // checkbox's right edge.
            m_cFun.AdjustToRight(label4, comboBox6);
            m_cFun.AdjustToRight(comboBox6, label2);
            m_cFun.AdjustToRight(label2, comboBox4);
            m_cFun.AdjustToRight(comboBox4, label3);
            m_cFun.AdjustToRight(label3, checkBox1);
            label5.Left = checkBox1.Right + 10;
        }
        /// <summary>
        /// 保存数据到EXCEL
        /// </summary>
        private void SaveData_Click(object sender, EventArgs e)
        {
            Excel.Worksheet cWorkSheet = null;
            int iPage;
            // The file name is the building's full name plus the current range, e.g. start 1 and
            // end 12 give a suffix ending in "(1-12期)".
            string filename = m_cFun.GetFullName(m_pCommonMessage.CurrentProject, m_pCommonMessage.CurrentBuilding, m_cTCB, false);
            filename += "-沉降量统计分析数据(" + m_iStart.ToString() + "-" + m_iTo.ToString() + "期)";

            saveFileDialog1.DefaultExt = "xls";
            saveFileDialog1.Filter = "Excel文件(*.xls)|*.xls";
            saveFileDialog1.Title = "保存" + filename;
            saveFileDialog1.FileName = filename;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // A null result means no Excel instance could be obtained, and the export is
                // abandoned before any workbook is touched.
                m_Excel = m_cFun.GetExcel(m_Excel);
                if (m_Excel == null) return;

                m_ExcelBook = m_cFun.GetBooks(m_Excel, saveFileDialog1.FileName);
                // Selected tab is remembered so it can be restored after the loop below has
                // switched through every tab.
                iPage = tabControl1.SelectedIndex;
                // Selecting each tab raises SelectedIndexChanged, which refills the shared detail
                // table with that point's rows and points m_cGridView at its grid, so each sheet
                // gets that page's data; walking downward makes the summary tab the last one
                // written.
                for (int i = tabControl1.TabPages.Count-1; i > -1; i--)
                {
                    tabControl1.SelectedIndex = i;
                    cWorkSheet = m_cFun.GetSheet(m_ExcelBook, tabControl1.TabPages[i].Text);
                    
                    // Refreshing the summary calls SetAllPointDataDetail, which leaves m_cGridView
                    // on a point grid, so it is pointed back at the summary grid before writing.
                    if (tabControl1.TabPages[i].Text == "测点汇总")  m_cGridView = dataGridView_ST;

                    // Header row is written first, then every row and column of the grid beneath
                    // it.
                    m_cFun.SetSheetHeader(m_cGridView, 0, m_cGridView.ColumnCount, cWorkSheet, 1, 1, false);
                    m_cFun.SetSheetCells(m_cGridView, 0, m_cGridView.ColumnCount, 0, m_cGridView.RowCount,
                                          cWorkSheet, 1, 2, false, 0);
                }
                m_cFun.BookSaveAs(saveFileDialog1.FileName, m_ExcelBook);
                m_Excel.Visible = true;
                tabControl1.SelectedIndex = iPage;
            }
        }
        /// <summary>
        /// 显示点名为测点名的沉降数据
        /// </summary>
        private void ShowST_PointDataDetail()
        {
            double[] fValues = new double[1];
            double fSubTimes;
            double fPointsS;
            string sUnit;
            int iSubDays;
            int iTotalDays;
            // Date format and time unit come from the configuration and the building's periods;
            // iTimesUnit is 1-based, hence the -1 when indexing charTimesUnit.
            int iDateTime = m_cFun.GetDateTimeType(m_cRpCfg,m_cTCB.BuildingTimesDate);
            int iTimesUnit = m_cFun.GetTimesUnitType(m_cRpCfg,m_cTCB.BuildingTimesDate);

            // The grid is writable only while being refilled and is set read-only again at the
            // end.
            m_cGridView.ReadOnly = false;
            // Clearing the shared table empties every point grid until this method refills it for
            // the selected point.
            ST_PointdataSet.Tables["ST_DatailTable"].Clear();

            m_cGridView.TopLeftHeaderCell.Value = "行号";

            // Columns 0 to 7 match the eight columns of ST_DatailTable.
            m_cGridView.Columns[0].HeaderText = "[期号] 观测日期";
            m_cGridView.Columns[1].HeaderText = "间隔时间(" + m_cFun.charTimesUnit[iTimesUnit - 1] + ")";
            m_cGridView.Columns[2].HeaderText = "累计时间(" + m_cFun.charTimesUnit[iTimesUnit - 1] + ")";
            m_cGridView.Columns[3].HeaderText = "高  程(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpHeightUnit] + ")";
            m_cGridView.Columns[4].HeaderText = "本期沉降量(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
            m_cGridView.Columns[5].HeaderText = "累计沉降量(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
            // Besides returning the unit label, GetSpeedUnit writes into fValues[0] the factor
            // applied to every settlement-per-day ratio below.
            sUnit = m_cFun.GetSpeedUnit(m_cRpCfg.ThisCfg.m_iRpSpeedUnit, m_cRpCfg.ThisCfg.m_iRpSettleUnit, fValues);
            m_cGridView.Columns[6].HeaderText = "本期沉降速度(" + sUnit + ")";
            m_cGridView.Columns[7].HeaderText = "累计沉降速度(" + sUnit + ")";
            iTotalDays = 0;
            // iTotalDays and iSubDays hold the cumulative days and period number of the previously
            // shown row.
            iSubDays = -1;

            m_iStart = comboBox6.SelectedIndex + 1;
            m_iTo = comboBox4.SelectedIndex + 1;

            // Finds the first record at or after the start period; on break iTotalDays and
            // iSubDays equal that record's own values, so the first row's interval is 0 and it
            // never counts as consecutive. If no record reaches the start period, cStartDetail is
            // null and the table stays empty.
            PointsDataDetail cStartDetail = m_CurrentPointDataDetail.Next;
            for ( ; cStartDetail != null; cStartDetail = cStartDetail.Next)
            {
                iTotalDays = cStartDetail.ThisData.TotalDays;
                iSubDays = cStartDetail.ThisData.TimesN;
                if (cStartDetail.ThisData.TimesN >= m_iStart) break;
            }
            // fPointsS is the cumulative settlement of the previously shown row.
            fPointsS = 0;

            int iRow= -1;
            for (PointsDataDetail p = cStartDetail; p != null; p = p.Next)
            {
                if (p.ThisData.TimesN > m_iTo) break;
                DataRow dr = ST_PointdataSet.Tables["ST_DatailTable"].NewRow();
                ST_PointdataSet.Tables["ST_DatailTable"].Rows.Add(dr);
                iRow++;
                // Adding the row to the bound table gives the grid a row at index iRow, whose
                // first cell keeps the record in its Tag.
                m_cGridView[0, iRow].Tag = p;

                // d2 pads the period number, e.g. period 3 becomes "[03] " followed by the
                // formatted date.
                dr[0] = "[" + p.ThisData.TimesN.ToString("d2") + "] " 
                        + m_cFun.GetTablesDateTime(p, iDateTime);
                // Interval counts days since the previous shown row; cumulative time counts days
                // since the start record.
                dr[1] = m_cFun.GetTablesTimes(p.ThisData.TotalDays - iTotalDays, m_cRpCfg, iTimesUnit);
                dr[2] = m_cFun.GetTablesTimes((p.ThisData.TotalDays - cStartDetail.ThisData.TotalDays), m_cRpCfg, iTimesUnit);

                dr[3] = m_cFun.MyFloatToStr10(p.ThisData.fHeight,
                                             p.ThisData.fHeight,
                                              m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpHeightUnit],
                                              m_cRpCfg.ThisCfg.m_iRpHeightDot);
                
                // Records flagged bThisS (other than the start row) show "* " and the change in
                // cumulative settlement since the previous shown row; otherwise a period directly
                // after the previous row uses its stored fThisSubS, and any gap gets the marker,
                // e.g. previous period 4, this period 6, not flagged.
                if (p.ThisData.bThisS && p.ThisData.TimesN != cStartDetail.ThisData.TimesN)
                    dr[4] = "* " + m_cFun.MyFloatToStr10(p.ThisData.fTotalS,
                                      p.ThisData.fTotalS - fPointsS,
                                      m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit],
                                      m_cRpCfg.ThisCfg.m_iRpSettleDot);
                else if ((p.ThisData.TimesN - iSubDays) == 1)
                    dr[4] = m_cFun.MyFloatToStr10(p.ThisData.fThisSubS,
                                      p.ThisData.fThisSubS,
                                      m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit],
                                      m_cRpCfg.ThisCfg.m_iRpSettleDot);
                else
                    dr[4] = m_cFun.MyFloatToStr10(99999999.0,
                                      99999999.0,
                                      m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit],
                                      m_cRpCfg.ThisCfg.m_iRpSettleDot);
                                       

                // Cumulative settlement is taken relative to the start record, so the start row
                // shows 0.
                dr[5] = m_cFun.MyFloatToStr10(p.ThisData.fTotalS,
                                    p.ThisData.fTotalS - cStartDetail.ThisData.fTotalS,
                                    m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit],
                                    m_cRpCfg.ThisCfg.m_iRpSettleDot);

                // Same three-way choice for this-period speed: flagged records divide the
                // settlement since the previous row by the days since it (only when that is above
                // 0), consecutive periods use fThisSubS / ThisDays, others get the marker; e.g.
                // 2.0 over 10 days with factor 1 gives 0.2.
                if (p.ThisData.bThisS && (p.ThisData.TotalDays - iTotalDays) > 0)
                {
                    fSubTimes = fValues[0] * (p.ThisData.fTotalS - fPointsS) / (p.ThisData.TotalDays - iTotalDays);
                    dr[6] = "* "+m_cFun.MyFloatToStr10(fSubTimes, fSubTimes,
                                        m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit],
                                        m_cRpCfg.ThisCfg.m_iRpSpeedDot);
                }
                else if ((p.ThisData.TimesN - iSubDays) == 1)
                {
                    fSubTimes = fValues[0] * p.ThisData.fThisSubS / p.ThisData.ThisDays;
                    dr[6] = m_cFun.MyFloatToStr10(fSubTimes, fSubTimes,
                                        m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit],
                                        m_cRpCfg.ThisCfg.m_iRpSpeedDot);
                }
                else
                    dr[6] = m_cFun.MyFloatToStr10(99999999.0,
                                        99999999.0,
                                        m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit],
                                        m_cRpCfg.ThisCfg.m_iRpSpeedDot);


                // Cumulative speed divides by days since the start record; the start row has 0
                // days and gets the marker instead of dividing by zero.
                if ((p.ThisData.TotalDays - cStartDetail.ThisData.TotalDays) > 0)
                {
                    fSubTimes = fValues[0] * (p.ThisData.fTotalS - cStartDetail.ThisData.fTotalS) / (p.ThisData.TotalDays - cStartDetail.ThisData.TotalDays);
                    dr[7] = m_cFun.MyFloatToStr10(fSubTimes, fSubTimes,
                                        m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit],
                                        m_cRpCfg.ThisCfg.m_iRpSpeedDot);
                }
                else
                    dr[7] = m_cFun.MyFloatToStr10(99999999.0,
                                        99999999.0,
                                        m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit],
                                        m_cRpCfg.ThisCfg.m_iRpSpeedDot);
                

                // Becomes the "previous row" for the next record.
                fPointsS = p.ThisData.fTotalS;
                iTotalDays = p.ThisData.TotalDays;
                iSubDays = p.ThisData.TimesN;
            }

            m_cGridView.ReadOnly = true;
        }
        /// <summary>
        /// 计算单个沉降点最大值
        /// </summary>
        private void SetAllPointDataDetail(int iKey)
        {
            PointsDataDetail cSTDetail = null;

            // For each summary node, the point's tab is found by text equal to cState (index 0,
            // the summary, is skipped), its list is loaded into m_CurrentPointDataDetail, and the
            // chosen record is copied field by field because the returned object is shared. Year
            // is reset first, so a point without a matching tab ends with Year 0 and its other
            // fields unchanged.
            for (PointsDataDetail p = m_AllPointDataDetail.Next; p != null; p = p.Next)
            {
                p.ThisData.Year = 0;
                cSTDetail = null;
                for (int i = 1; i < tabControl1.TabCount; i++)
                    if (tabControl1.TabPages[i].Text == p.ThisData.cState)
                    {
                        m_cTabPage = tabControl1.TabPages[i];
                        m_cGridView = (DataGridView)m_cTabPage.Tag;
                        m_CurrentPointDataDetail = (PointsDataDetail)m_cGridView.Tag;
                        cSTDetail = GetST_PointDataDetail(iKey);
                        break;
                    }
                if (cSTDetail != null)
                {
                    p.ThisData.TimesN = cSTDetail.ThisData.TimesN;
                    p.ThisData.Year = cSTDetail.ThisData.Year;
                    p.ThisData.Month = cSTDetail.ThisData.Month;
                    p.ThisData.Day = cSTDetail.ThisData.Day;
                    p.ThisData.cHour = cSTDetail.ThisData.cHour;
                    p.ThisData.cMinute = cSTDetail.ThisData.cMinute;
                    p.ThisData.fHeight = cSTDetail.ThisData.fHeight;
                    p.ThisData.ThisDays = cSTDetail.ThisData.ThisDays;
                    p.ThisData.fThisSubS = cSTDetail.ThisData.fThisSubS;
                    p.ThisData.fThisLoad = cSTDetail.ThisData.fThisLoad;
                    p.ThisData.TotalDays = cSTDetail.ThisData.TotalDays;
                    p.ThisData.fTotalS = cSTDetail.ThisData.fTotalS;
                    p.ThisData.fLoads = cSTDetail.ThisData.fLoads;
                }
            }
        }
        /// <summary>
        /// 计算指定测量点指定时间段计算数据
        /// </summary>
        private PointsDataDetail GetST_PointDataDetail(int iKey)
        {
            double[] fValues = new double[1];
            double fValue = 0.0;
            string sUnit;
            int iCurrentColumn;
            int iDateTime = m_cFun.GetDateTimeType(m_cRpCfg,m_cTCB.BuildingTimesDate);
            int iTimesUnit = m_cFun.GetTimesUnitType(m_cRpCfg,m_cTCB.BuildingTimesDate);
            
            sUnit = m_cFun.GetSpeedUnit(m_cRpCfg.ThisCfg.m_iRpSpeedUnit, m_cRpCfg.ThisCfg.m_iRpSettleUnit, fValues);

            // iCurrentColumn holds the period number of the previously examined record, used to
            // tell whether a record directly follows it.
            iCurrentColumn = -1;

            m_iStart = comboBox6.SelectedIndex + 1;
            m_iTo = comboBox4.SelectedIndex + 1;
            // On break iCurrentColumn equals the start record's own period, so the start record
            // never counts as consecutive.
            PointsDataDetail cStartDetail = m_CurrentPointDataDetail.Next;
            for ( ; cStartDetail != null; cStartDetail = cStartDetail.Next)
            {
                iCurrentColumn = cStartDetail.ThisData.TimesN;
                if (cStartDetail.ThisData.TimesN >= m_iStart) break;
            }

            // Year 0 marks "nothing chosen yet", so the first record examined is always taken.
            m_CommonPointDataDetail.ThisData.Year = 0;
            m_CommonPointDataDetail.ThisData.fHeight = 99999999.0;
            m_CommonPointDataDetail.ThisData.ThisDays = -99999999;
            m_CommonPointDataDetail.ThisData.fThisSubS = 99999999.0;
            m_CommonPointDataDetail.ThisData.fThisLoad = 99999999.0;
            m_CommonPointDataDetail.ThisData.TotalDays = -99999999;
            m_CommonPointDataDetail.ThisData.fTotalS = 99999999.0;
            m_CommonPointDataDetail.ThisData.fLoads = 99999999.0;
            // Every slot starts at the marker; the day slots 2 and 3 use the negative one.
            for (int j = 0; j < 9; j++) m_pData[j] = 99999999.0;
            m_pData[2] = -99999999.0;
            m_pData[3] = -99999999.0;

            PointsDataDetail p = cStartDetail;

            // When checkBox1 is checked, only the end period is examined: p advances to the first
            // record with period at or past m_iTo while previous and iCurrentColumn trail one
            // record behind, so the consecutive test compares with the record before it. If that
            // record lies past m_iTo, the main loop stops at once and nothing is chosen.
            if (checkBox1.Checked)
            {
                PointsDataDetail previous = p;
                for (; p != null; p = p.Next)
                {
                    if (p.ThisData.TimesN >= m_iTo) break;
                    iCurrentColumn = p.ThisData.TimesN;
                    previous = p;
                }
                // A point with no record at or past the end period falls back to its last record:
                // the walk stops on previous with iCurrentColumn at the period before it. Example:
                // records 1, 2, 3 and end 5 give record 3 examined against 2, so it counts as
                // consecutive.
                if (p == null)
                {
                    p = cStartDetail;
                    while (p != previous)
                    {
                        iCurrentColumn = p.ThisData.TimesN;
                        p = p.Next;
                    }
                }
            }
            for (; p != null; p = p.Next)
            {
                if (p.ThisData.TimesN > m_iTo) break;

                // This-period values (slots 2, 5 and 7) exist only when the record directly
                // follows the previously examined period; otherwise they get the marker.
                if ((p.ThisData.TimesN - iCurrentColumn) == 1)
                    m_pData[2] = p.ThisData.ThisDays;
                else
                    m_pData[2] = -99999999.0;

                // Cumulative slots are relative to the start record, matching the detail table.
                m_pData[3] = p.ThisData.TotalDays - cStartDetail.ThisData.TotalDays;
                m_pData[4] = p.ThisData.fHeight;

                if ((p.ThisData.TimesN - iCurrentColumn) == 1)
                    m_pData[5] = p.ThisData.fThisSubS;
                else
                    m_pData[5] = 99999999.0;


                m_pData[6] = p.ThisData.fTotalS - cStartDetail.ThisData.fTotalS;
                if ((p.ThisData.TimesN - iCurrentColumn) == 1)
                {
                    m_pData[7] = fValues[0] * p.ThisData.fThisSubS / p.ThisData.ThisDays;
                }
                else
                    m_pData[7] = 99999999.0;


                // Zero elapsed days since the start record gets the marker instead of a division.
                if ((p.ThisData.TotalDays - cStartDetail.ThisData.TotalDays) > 0)
                {
                    m_pData[8] = fValues[0] * (p.ThisData.fTotalS - cStartDetail.ThisData.fTotalS) / (p.ThisData.TotalDays - cStartDetail.ThisData.TotalDays);
                }
                else
                    m_pData[8] = 99999999.0;

                // The choice is replaced when nothing is chosen yet or the key value is larger in
                // magnitude than the best so far and is not the marker. Example: cumulative
                // settlements -3.0, 5.0, -7.5 end with -7.5 chosen. fValue only takes real values,
                // so a first record with a marker is replaced by the next real one.
                if (m_CommonPointDataDetail.ThisData.Year == 0 || 
                    ((Math.Abs(m_pData[iKey]) > Math.Abs(fValue)) && (m_pData[iKey] < 99999990.0)))
                {
                    m_CommonPointDataDetail.ThisData.TimesN = p.ThisData.TimesN;
                    m_CommonPointDataDetail.ThisData.Year = p.ThisData.Year;
                    m_CommonPointDataDetail.ThisData.Month = p.ThisData.Month;
                    m_CommonPointDataDetail.ThisData.Day = p.ThisData.Day;
                    m_CommonPointDataDetail.ThisData.cHour = p.ThisData.cHour;
                    m_CommonPointDataDetail.ThisData.cMinute = p.ThisData.cMinute;
                    m_CommonPointDataDetail.ThisData.fHeight = m_pData[4];
                    m_CommonPointDataDetail.ThisData.ThisDays = (int)m_pData[2];
                    m_CommonPointDataDetail.ThisData.fThisSubS = m_pData[5];
                    // fThisLoad and fLoads carry this-period and cumulative speed, which summary
                    // columns 7 and 8 read.
                    m_CommonPointDataDetail.ThisData.fThisLoad = m_pData[7];
                    m_CommonPointDataDetail.ThisData.TotalDays = (int)m_pData[3];
                    m_CommonPointDataDetail.ThisData.fTotalS = m_pData[6];
                    m_CommonPointDataDetail.ThisData.fLoads = m_pData[8];
                    if (m_pData[iKey] < 99999990.0) fValue = m_pData[iKey];
                }

                // Remembered for the next record's consecutive test.
                iCurrentColumn = p.ThisData.TimesN;
            }
            return m_CommonPointDataDetail;
        }
        /// <summary>
        /// 计算所有沉降统计值
        /// </summary>
        private void ShowAll_PointDataDetail()
        {
            double[] fValues = new double[1];
            string sUnit;

            int iDateTime = m_cFun.GetDateTimeType(m_cRpCfg,m_cTCB.BuildingTimesDate);
            int iTimesUnit = m_cFun.GetTimesUnitType(m_cRpCfg,m_cTCB.BuildingTimesDate);
            
            dataGridView_ST.ReadOnly = false;
            ST_PointdataSet.Tables["ST_AllTable"].Clear();

            dataGridView_ST.TopLeftHeaderCell.Value = "行号";

            // The summary grid has nine columns: point name first, then the same eight as the
            // detail table.
            dataGridView_ST.Columns[0].HeaderText = " 点 号 ";
            dataGridView_ST.Columns[1].HeaderText = "[期号] 观测日期";
            dataGridView_ST.Columns[2].HeaderText = "间隔时间(" + m_cFun.charTimesUnit[iTimesUnit - 1] + ")";
            dataGridView_ST.Columns[3].HeaderText = "累计时间(" + m_cFun.charTimesUnit[iTimesUnit - 1] + ")";
            dataGridView_ST.Columns[4].HeaderText = "高  程(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpHeightUnit] + ")";
            dataGridView_ST.Columns[5].HeaderText = "本期沉降量(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
            dataGridView_ST.Columns[6].HeaderText = "累计沉降量(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
            sUnit = m_cFun.GetSpeedUnit(m_cRpCfg.ThisCfg.m_iRpSpeedUnit, m_cRpCfg.ThisCfg.m_iRpSettleUnit, fValues);
            dataGridView_ST.Columns[7].HeaderText = "本期沉降速度(" + sUnit + ")";
            dataGridView_ST.Columns[8].HeaderText = "累计沉降速度(" + sUnit + ")";
            // Every point's chosen record is recomputed with the current key before rows are
            // written.
            SetAllPointDataDetail(m_iCurrentOrder);
            // label5 names the current key column; keys 1 and 2 leave it as it was.
            switch (m_iCurrentOrder)
            {
                case 1:
                    break;
                case 2:
                    break;
                case 4:
                    label5.Text = "按高程排列";
                    break;
                case 5:
                    label5.Text = "按各个沉降点最大本期沉降量排列";
                    break;
                case 6:
                    label5.Text = "按各个沉降点最大累计沉降量排列";
                    break;
                case 7:
                    label5.Text = "按各个沉降点最大本期沉降速度排列";
                    break;
                case 8:
                    label5.Text = "按各个沉降点最大累计沉降速度排列";
                    break;
            }
            // One row per point in list order; values were already made relative to the start
            // record, or set to the marker, by GetST_PointDataDetail, so they are written as
            // stored.
            for (PointsDataDetail p = m_AllPointDataDetail.Next; p != null; p = p.Next)
            {
                DataRow dr = ST_PointdataSet.Tables["ST_AllTable"].NewRow();
                ST_PointdataSet.Tables["ST_AllTable"].Rows.Add(dr);

                dr[0] = p.ThisData.cState;

                dr[1] = "[" + p.ThisData.TimesN.ToString("d2") + "] "
                        + m_cFun.GetTablesDateTime(p, iDateTime);
                dr[2] = m_cFun.GetTablesTimes(p.ThisData.ThisDays, m_cRpCfg, iTimesUnit);
                dr[3] = m_cFun.GetTablesTimes(p.ThisData.TotalDays, m_cRpCfg, iTimesUnit);

                dr[4] = m_cFun.MyFloatToStr10(p.ThisData.fHeight,
                                             p.ThisData.fHeight,
                                              m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpHeightUnit],
                                              m_cRpCfg.ThisCfg.m_iRpHeightDot);

                dr[5] = m_cFun.MyFloatToStr10(p.ThisData.fThisSubS,
                                      p.ThisData.fThisSubS,
                                      m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit],
                                      m_cRpCfg.ThisCfg.m_iRpSettleDot);

                dr[6] = m_cFun.MyFloatToStr10(p.ThisData.fTotalS,
                                    p.ThisData.fTotalS,
                                    m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit],
                                    m_cRpCfg.ThisCfg.m_iRpSettleDot);

                // Speed columns read fThisLoad and fLoads and use the speed decimal places.
                dr[7] = m_cFun.MyFloatToStr10(p.ThisData.fThisLoad,
                                        p.ThisData.fThisLoad,
                                        m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit],
                                        m_cRpCfg.ThisCfg.m_iRpSpeedDot);


                dr[8] = m_cFun.MyFloatToStr10(p.ThisData.fLoads,
                                       p.ThisData.fLoads,
                                       m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit],
                                       m_cRpCfg.ThisCfg.m_iRpSpeedDot);
            }
            dataGridView_ST.ReadOnly = true;
        }
        /// <summary>
        /// 关闭结束Excel对象
        /// </summary>
        private void ST_PointDataDetailForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Releases the dataset and hands the Excel instance to QuitExcel, keeping whatever it
            // returns.
            ST_PointdataSet.Dispose();
            m_Excel = m_cFun.QuitExcel(m_Excel);
        }
        private void SetDisplay_Click(object sender, EventArgs e)
        {
            // The dialog edits m_cRpCfg; on OK the data is marked unsaved and the current tab is
            // redrawn so new units and decimals appear.
            TCustomIQTabDisplayForm DlgCTD = new TCustomIQTabDisplayForm(m_cRpCfg, null, 1);

            DlgCTD.ShowDialog();
            if (DlgCTD.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                m_cSTPjsData.bSTDataSaved = false;
                tabControl1_SelectedIndexChanged(null, null);
            }
            DlgCTD.Dispose();
        }
        private void dataGridView_ST_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            // Draws a 1-based two-digit row number right-aligned in the row header, 4 pixels short
            // of its edge, e.g. row index 0 gives "01"; font and color come from m_cGridView for
            // every grid.
            Rectangle rect = new Rectangle(e.RowBounds.Location.X, e.RowBounds.Location.Y,
                m_cGridView.RowHeadersWidth - 4, e.RowBounds.Height);

            TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString("d2"),
               m_cGridView.RowHeadersDefaultCellStyle.Font,
                    rect, m_cGridView.RowHeadersDefaultCellStyle.ForeColor,
                       TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
        }
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Central refresh; sender and e are never read, so other handlers call it with nulls.
            // A null Tag, as when combo indices change during loading before Tags are set, ends it
            // early.
            m_cTabPage = tabControl1.TabPages[tabControl1.SelectedIndex];
            m_cGridView = (DataGridView)m_cTabPage.Tag;
            if (m_cGridView == null) return;

            // The summary tab is recognised by its text; the checkbox and key label show only
            // there.
            if (m_cTabPage.Text == "测点汇总")
            {
                checkBox1.Visible = true;
                label5.Visible = true;
                ShowAll_PointDataDetail();
            }
            else
            {
                // Each point grid's Tag holds the head of that point's record list.
                m_CurrentPointDataDetail = (PointsDataDetail)m_cGridView.Tag;
                checkBox1.Visible = false;
                label5.Visible = false;
                ShowST_PointDataDetail();
            }
        }
        private void dataGridView_ST_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            double d1 = (Double)e.CellValue1;
            double d2 = (Double)e.CellValue2;
            e.SortResult = d1.CompareTo(d2);
            e.Handled = true;
        }
        /// <summary>
        /// An end before the start jumps to the last period; that assignment raises this handler
        /// again, which also refreshes.
        /// </summary>
        private void comboBox4_SelectedIndexChanged(object sender, EventArgs e)
        {
            /*增加最大期数和最小期数关系判断*/
            if (comboBox4.SelectedIndex < comboBox6.SelectedIndex)  comboBox4.SelectedIndex = comboBox4.Items.Count - 1;
            tabControl1_SelectedIndexChanged(null, null);
        }
        /// <summary>
        /// Same rule when the start moves past the end; setting comboBox4 raises its handler, which
        /// refreshes before this one does.
        /// </summary>
        private void comboBox6_SelectedIndexChanged(object sender, EventArgs e)
        {
            /*增加最大期数和最小期数关系判断*/
            if (comboBox6.SelectedIndex > comboBox4.SelectedIndex)  comboBox4.SelectedIndex = comboBox4.Items.Count - 1;
            tabControl1_SelectedIndexChanged(null, null);
        }
        /// <summary>
        /// Null arguments (from a double-click) just refresh; a click on columns 4 to 8 other than
        /// the current key changes the key and refreshes; other clicks do nothing.
        /// </summary>
        private void dataGridView_ST_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e == null)
                tabControl1_SelectedIndexChanged(null, null);
            else if (e.ColumnIndex > 3 && e.ColumnIndex != m_iCurrentOrder)
            {
                m_iCurrentOrder = e.ColumnIndex;
                tabControl1_SelectedIndexChanged(null, null);
            }
        }
        /// <summary>
        /// TestCurrentNode runs on every paint, while the build below runs only once.
        /// </summary>
        private void ST_PointsDetailForm_Paint(object sender, PaintEventArgs e)
        {
            /* 是否符合软件计算条件 */
            if (!TestCurrentNode()) return;
            /* 计算所有期数沉降 */
            if (m_bLoadFile)
            {
                // Children of the building node are the points; the new list head is an empty
                // node, with points appended after it.
                TreeNode cChild = m_cTCBNode.FirstNode;
                m_AllPointDataDetail = new PointsDataDetail();
                SettlementPoints p;
                PointsDataDetail q = m_AllPointDataDetail;

                comboBox4.Items.Clear();
                comboBox6.Items.Clear();
                // Combos get the building's periods, end defaulting to the last and start to the
                // first; the refresh these assignments trigger returns early because tab 0's Tag
                // is set only afterwards.
                m_cFun.AddTimesDatesToComboBox(m_cTCB.BuildingTimesDate,comboBox6, comboBox4);
                comboBox4.SelectedIndex = comboBox4.Items.Count - 1;
                comboBox6.SelectedIndex = 0;
                tabControl1.TabPages[0].Tag = dataGridView_ST;

                for (; cChild != null; cChild = cChild.NextNode)
                {
                    p = (SettlementPoints)cChild.Tag;
                    // Only points whose Checked equals 7 get a summary node and a tab.
                    if (p.ThisData.Checked == 7)
                    {
                        q.Next = new PointsDataDetail();
                        q = q.Next;
                        // cState keeps the point name, later matched against tab text to find the
                        // point's tab.
                        q.ThisData.cState = m_cFun.FromBytesToString(p.ThisData.PointsName1);
                        m_cTabPage = new TabPage(cChild.Text);
                        m_cGridView = new DataGridView();
                        m_cTabPage.Controls.Add(m_cGridView);
                        tabControl1.Controls.Add(m_cTabPage);

                        // Every point grid is bound to the same ST_DatailTable, whose eight
                        // columns give the grid the columns set up by index below.
                        m_cGridView.DataSource = ST_PointdataSet.Tables["ST_DatailTable"];
                        m_cGridView.Dock = DockStyle.Fill;

                        m_cGridView.AllowUserToAddRows = false;
                        m_cGridView.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                        m_cGridView.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                        m_cGridView.AllowUserToDeleteRows = false;
                        m_cGridView.AllowUserToResizeRows = false;
                        m_cGridView.BackgroundColor = System.Drawing.Color.LightCyan;
                        m_cGridView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
                        m_cGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
                        m_cGridView.RowHeadersWidth = 50;

                        m_cGridView.Columns[0].AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
                        m_cGridView.Columns[0].Frozen = true;
                        m_cGridView.Columns[1].Width = 60;
                        m_cGridView.Columns[1].SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
                        m_cGridView.Columns[2].Width = 60;
                        m_cGridView.Columns[2].SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
                        m_cGridView.Columns[3].Width = 70;
                        m_cGridView.Columns[4].Width = 80;
                        m_cGridView.Columns[5].Width = 80;
                        m_cGridView.Columns[6].Width = 90;
                        m_cGridView.Columns[7].Width = 90;
                        m_cGridView.SortCompare += new DataGridViewSortCompareEventHandler(dataGridView_ST_SortCompare);
                        m_cGridView.RowPostPaint += new DataGridViewRowPostPaintEventHandler(dataGridView_ST_RowPostPaint);

                        // Tag chain the refresh relies on: tab → grid → point's record list from
                        // GetPointsDataDetail.
                        m_cTabPage.Tag = m_cGridView;
                        m_cGridView.Tag = m_cFun.GetPointsDataDetail(p.PNext, m_cTCB.BuildingTimesDate);
                    }
                }
                // Refresh is called directly because setting SelectedIndex to a value it already
                // has raises no event.
                tabControl1.SelectedIndex = 0;
                tabControl1_SelectedIndexChanged(null, null);
                m_bLoadFile = false;
            }
        }
        private bool TestCurrentNode()
        {
            // A building with at most one period closes the form, and false stops Paint from
            // building anything.
            if (m_cTCB.BuildingTimesDate.ThisTD.TimesN <= 1)
            {
                this.Close();
                return false;
            }
            else
                return true;
        }
        private void dataGridView_ST_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Columns 4 to 8 become the key, and the header handler is called with nulls so it
            // refreshes even when the key is unchanged; a point-name cell opens the tab with that
            // name, searching from index 1 to skip the summary.
            if (e.ColumnIndex > 3)
            {
                m_iCurrentOrder = e.ColumnIndex;
                dataGridView_ST_ColumnHeaderMouseClick(null, null);
            }
            else if (e.ColumnIndex == 0 && e.RowIndex >= 0)
            {
                string sTabName = dataGridView_ST[e.ColumnIndex, e.RowIndex].Value.ToString();
                for (int i = 1; i < tabControl1.TabCount; i++)
                    if (tabControl1.TabPages[i].Text == sTabName)
                    {
                        tabControl1.SelectedTab = tabControl1.TabPages[i];
                        break;
                    }
            }
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            tabControl1_SelectedIndexChanged(null, null);
        }
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            // Menu text is rebuilt on each opening to name the tab that will be exported.
            SaveDataPage.Text = "保存 "+tabControl1.SelectedTab.Text+" 沉降分析数据(*.xls)";
        }

        /// <summary>
        /// Exports only the selected tab; the file name adds the tab text to the building name and
        /// range.
        /// </summary>
        private void SaveDataPage_Click(object sender, EventArgs e)
        {
            Excel.Worksheet cWorkSheet = null;
            string filename = m_cFun.GetFullName(m_pCommonMessage.CurrentProject, m_pCommonMessage.CurrentBuilding, m_cTCB, false);
            filename += "-"+tabControl1.SelectedTab.Text+"沉降量统计分析数据(" + m_iStart.ToString() + "-" + m_iTo.ToString() + "期)";

            saveFileDialog1.DefaultExt = "xls";
            saveFileDialog1.Filter = "Excel文件(*.xls)|*.xls";
            saveFileDialog1.Title = "保存" + filename;
            saveFileDialog1.FileName = filename;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                m_Excel = m_cFun.GetExcel(m_Excel);
                if (m_Excel == null) return;

                m_ExcelBook = m_cFun.GetBooks(m_Excel, saveFileDialog1.FileName);
                cWorkSheet = m_cFun.GetSheet(m_ExcelBook, tabControl1.SelectedTab.Text);

                // Same reset as in SaveData_Click, since the summary refresh leaves m_cGridView on
                // a point grid.
                if (tabControl1.SelectedTab.Text == "测点汇总") m_cGridView = dataGridView_ST;

                m_cFun.SetSheetHeader(m_cGridView, 0, m_cGridView.ColumnCount, cWorkSheet, 1, 1, false);
                m_cFun.SetSheetCells(m_cGridView, 0, m_cGridView.ColumnCount, 0, m_cGridView.RowCount,
                                      cWorkSheet, 1, 2, false, 0);
                
                m_cFun.BookSaveAs(saveFileDialog1.FileName, m_ExcelBook);
                // Excel is shown after saving so the written workbook is visible.
                m_Excel.Visible = true;
            }
        }
    }
}
