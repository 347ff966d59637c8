/*
 * Shows how the settlement difference between the two points of each selected point pair changes
 * over a chosen range of observation periods, and exports the tables to Excel. The constructor
 * turns the pairs ticked in a checklist into a linked list. The first paint turns each pair into
 * its own tab, whose grid Tag holds that pair's period list, and tab 0 is a summary. Every refresh
 * goes through tabControl1_SelectedIndexChanged. A pair tab is refilled by ShowST_PointDataDetail,
 * and the summary by ShowAll_PointDataDetail, which uses SetAllPointDataDetail and
 * GetST_PointDataDetail to pick each pair's extreme period under a key column. All pair grids
 * share one DataTable, and m_cGridView, m_CurrentPointDataDetail and the range fields are shared
 * state that these calls overwrite.
 */
using Excel = Microsoft.Office.Interop.Excel;
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
///////////////////////////////////////
namespace Settlement10x
{
    /// <summary>
    /// The form is built in the constructor but loads its tabs and data only on its first paint,
    /// because m_bLoadFile starts true.
    /// </summary>
    public class ST_PointsDetailErrorForm : System.Windows.Forms.Form
    {
        public SysConfig m_pSysconfig;
        public int m_iMapType;
        ///////////////////////////////////////////////////////
        private Excel.Application m_Excel = null;
        private Excel.Workbook m_ExcelBook = null;
        /// <summary>
        /// Taken from the Tag of the node that GetTCBNode returns; its BuildingTimesDate supplies
        /// the periods for the range combo boxes and the date and time formats.
        /// </summary>
        private Building m_cTCB;                                  // 被操作的当前建筑物
        private System.Windows.Forms.TreeNode m_cTCBNode;         // 被操作的当前建筑物节点

        public TSettlementData m_cSTPjsData = null;           // 输入共享数据
        /// <summary>
        /// Starts true so the first paint builds the tabs; the paint handler clears it, and
        /// SelectPairs_Click sets it again to force a rebuild.
        /// </summary>
        public bool m_bLoadFile = true;                         // 是否需要重载数据
        /// <summary>
        /// Report settings fetched in the constructor with arguments 13 and 0; their unit and
        /// decimal fields drive every header and number format here, and SetDisplay_Click edits
        /// them.
        /// </summary>
        private SysCfgRP m_cRpCfg = null;                    // 报表公共参数
        /////////////////
        private TCommonMessage m_pCommonMessage;
        /// <summary>
        /// Scratch values for one period in GetST_PointDataDetail, indexed like the summary grid
        /// columns so a clicked column index selects the comparison value directly: 2 and 3 are day
        /// counts, 4 is height, 5 and 6 are differences, 7 and 8 are speeds, and 10 and 11 are
        /// slopes; slots 0, 1 and 9 only ever hold 99999999.
        /// </summary>
        private double[] m_pData = new double[12];      // 数据缓存
        /// <summary>
        /// Head node of the pair being shown or computed; its Next chain holds the pair's periods,
        /// and its own fSD holds the distance between the two points, which the slope values divide
        /// by.
        /// </summary>
        private PointsDataDetail m_CurrentPointDataDetail;      // 一个沉降差点对缓存
        ///////////////////////////////////////
        private System.Windows.Forms.TabPage m_cTabPage = null;        // 当前的对象对应表页
        private System.Windows.Forms.DataGridView m_cGridView = null;  // 当前的对象对应表格
        ///////////////////////////////////
        private PointsDataDetail m_AllPointDataDetail = null;
        /// <summary>
        /// Single result object reused by every GetST_PointDataDetail call, so callers must copy
        /// its fields before the next call overwrites them.
        /// </summary>
        private PointsDataDetail m_CommonPointDataDetail = new PointsDataDetail();
        /// <summary>
        /// Summary key column, 6 (cumulative difference) at start; header clicks and double-clicks
        /// change it only to a column above 3 other than 9.
        /// </summary>
        private int m_iCurrentOrder = 6;
        /// <summary>
        /// 1-based first and last period numbers, recomputed on each refresh as the two combo box
        /// indices plus one, and reused in the export file names.
        /// </summary>
        private int m_iStart;
        private int m_iTo;
        private TFunctions m_cFun = new TFunctions();

        ////////////////////////////
        private System.ComponentModel.IContainer components = null;
        private System.Data.DataSet ST_PointErrordataSet;
        private System.Data.DataTable dataTable1;
        private System.Data.DataColumn dataColumn1;
        private System.Data.DataColumn dataColumn2;
        private System.Data.DataColumn dataColumn3;
        private System.Data.DataColumn dataColumn4;
        private System.Data.DataColumn dataColumn5;
        private System.Data.DataColumn dataColumn6;
        private System.Data.DataColumn dataColumn7;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem SaveData;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.ToolStripMenuItem SetDisplay;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox comboBox6;
        private System.Windows.Forms.ComboBox comboBox4;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.DataGridView dataGridView_ST;
        private System.Windows.Forms.Label label5;
        private System.Data.DataColumn dataColumn8;
        private System.Data.DataTable dataTable2;
        private System.Data.DataColumn dataColumn9;
        private System.Data.DataColumn dataColumn10;
        private System.Data.DataColumn dataColumn11;
        private System.Data.DataColumn dataColumn12;
        private System.Data.DataColumn dataColumn13;
        private System.Data.DataColumn dataColumn14;
        private System.Data.DataColumn dataColumn15;
        private System.Data.DataColumn dataColumn16;
        private System.Data.DataColumn dataColumn17;
        private System.Data.DataColumn dataColumn21;
        private System.Data.DataColumn dataColumn22;
        private System.Data.DataColumn dataColumn18;
        private System.Data.DataColumn dataColumn19;
        private System.Data.DataColumn dataColumn20;
        private System.Windows.Forms.ToolStripMenuItem SelectPairs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.DataGridViewTextBoxColumn 点对名DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 日期DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 间隔时间DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 累计时间DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 平均高程DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 本期沉降差DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 累计沉降差DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 本期沉降差速度DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 累计沉降差速度DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 距离DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 本期斜率DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 累计斜率DataGridViewTextBoxColumn;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.ToolStripMenuItem SaveDataPage;

        /// <summary>
        /// The pair checklist runs before InitializeComponent, so the pair list exists before the
        /// controls and their handlers; the pair tabs themselves are built only on the first paint.
        /// </summary>
        public ST_PointsDetailErrorForm(TSettlementData cSTPjsData, TCommonMessage cCommsg, SysConfig pSysconfig)
        {
            m_cSTPjsData = cSTPjsData;
            m_pSysconfig = pSysconfig;
            m_pCommonMessage = cCommsg;

            // The cast below requires this node's Tag to be a Building.
            m_cTCBNode = m_cFun.GetTCBNode(m_pCommonMessage.CurrentBuildingNode, m_pCommonMessage.CurrentBuildingLayerNode);
            m_cTCB = (Building)m_cTCBNode.Tag;
            m_cRpCfg = m_cFun.GetRpSysConfig(m_pSysconfig, 13, 0);
            m_AllPointDataDetail = new PointsDataDetail();
            // pLast always points at the tail, so pairs keep the checklist order, which becomes
            // both the tab order and the summary row order.
            PointsDataDetail pLast = m_AllPointDataDetail;
            //////////////
            CheckListItemForm cCheckListItemForm = new CheckListItemForm(m_cTCBNode);
            // The dialog is modal, so ticked items are read only after it closes; ticking nothing
            // leaves only the head node, and later only the summary tab.
            cCheckListItemForm.ShowDialog();
            for (int i = 0; i < cCheckListItemForm.ItemListBox.Items.Count; i++)
                if (cCheckListItemForm.ItemListBox.GetItemChecked(i))
                {
                    pLast.Next = new PointsDataDetail();
                    pLast = pLast.Next;
                    pLast.ThisData.cState = cCheckListItemForm.ItemListBox.Items[i].ToString();
                }
            cCheckListItemForm.Dispose();
            //////////////
            InitializeComponent();
            // Mono paints no form covered by its controls, so the top panel's paint runs the form's.
            panel1.Paint += ST_PointsDetailForm_Paint;
            // Runs after InitializeComponent because it repositions panel controls that
            // InitializeComponent creates.
            AdjustNoteBoxDis();
        }

        /// <summary>
        /// Lays the range controls out left to right, placing each just after the previous one with
        /// AdjustToRight, then puts the key label 10 pixels past the checkbox.
        /// </summary>
        private void AdjustNoteBoxDis()
        {
            m_cFun.AdjustToRight(this.label4, this.comboBox6);
            m_cFun.AdjustToRight(this.comboBox6, this.label2);
            m_cFun.AdjustToRight(this.label2, this.comboBox4);
            m_cFun.AdjustToRight(comboBox4, label3);
            m_cFun.AdjustToRight(label3, checkBox1);
            label5.Left = checkBox1.Right + 10;
        }
        /// <summary>
        /// Exports every tab into one workbook, one sheet per tab named after its text; the
        /// suggested file name carries the range, so with m_iStart 1 and m_iTo 5 it ends in (1-5期).
        /// </summary>
        private void SaveData_Click(object sender, System.EventArgs e)
        {
            Excel.Worksheet pWorksheet = null;
            int TempIndex;
            string cFileName = m_cFun.GetFullName(m_pCommonMessage.CurrentProject, m_pCommonMessage.CurrentBuilding, m_cTCB, false)
                + "-沉降差统计分析数据(" + m_iStart.ToString() + "-" + m_iTo.ToString() + "期)";

            saveFileDialog1.DefaultExt = "xls";
            saveFileDialog1.Filter = "Excel文件(*.xls)|*.xls";
            saveFileDialog1.Title = "保存" + cFileName;
            saveFileDialog1.FileName = cFileName;

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                m_Excel = m_cFun.GetExcel(m_Excel);
                // A null from GetExcel ends the export before any workbook is opened.
                if (m_Excel == null) return;
                m_ExcelBook = m_cFun.GetBooks(m_Excel, saveFileDialog1.FileName);
                // The user's tab is remembered because the loop switches tabs and finishes on tab
                // 0.
                TempIndex = tabControl1.SelectedIndex;

                for (int i = tabControl1.TabPages.Count - 1; i > -1; i--)
                {
                    // Selecting the tab raises SelectedIndexChanged, which refills the shared
                    // detail table with this pair's rows and points m_cGridView at its grid;
                    // without this step every pair sheet would receive the same rows.
                    tabControl1.SelectedIndex = i;
                    pWorksheet = m_cFun.GetSheet(m_ExcelBook, tabControl1.TabPages[i].Text);
                    // The summary refresh leaves m_cGridView on a pair grid through
                    // SetAllPointDataDetail, so the summary grid is set here explicitly.
                    if (tabControl1.TabPages[i].Text == "点对汇总") m_cGridView = dataGridView_ST;
                    m_cFun.SetSheetHeader(m_cGridView, 0, m_cGridView.ColumnCount, pWorksheet, 1, 1, false);
                    m_cFun.SetSheetCells(m_cGridView, 0, m_cGridView.ColumnCount, 0, m_cGridView.RowCount, pWorksheet, 1, 2, false, 0);
                }
                m_cFun.BookSaveAs(saveFileDialog1.FileName, m_ExcelBook);
                // Excel is shown rather than closed; the instance stays in m_Excel for later
                // exports and is quit when the form closes.
                m_Excel.Visible = true;
                tabControl1.SelectedIndex = TempIndex;
            }
        }

        /// <summary>
        /// 显示单点的监测累计值
        /// </summary>
        private void ShowST_PointDataDetail()
        {
            // Fills the shared detail table for m_CurrentPointDataDetail with periods m_iStart to
            // m_iTo. Interval columns compare each period with the one walked before it, and
            // cumulative columns compare it with the first period shown (b), so the first row has
            // zero cumulative difference and time.
            DataRow myNewRow;
            double[] fSpeedUnit = new double[1];
            double[] fTitltUnit = new double[1];
            double tempD;
            string cSpeedUnit, cTitltUnit;

            int iKeep;
            // Both values depend on the report settings and the building's periods; the time unit
            // type is 1-based, hence the -1 when indexing charTimesUnit.
            int iDateTimeType = m_cFun.GetDateTimeType(m_cRpCfg, m_cTCB.BuildingTimesDate);
            int iTimesUnitType = m_cFun.GetTimesUnitType(m_cRpCfg, m_cTCB.BuildingTimesDate);

            // Editing is allowed only while rows are written and is locked again at the end.
            m_cGridView.ReadOnly = false;
            ST_PointErrordataSet.Tables["ST_DatailTable"].Clear();
            m_cGridView.TopLeftHeaderCell.Value = "行号";
            //////////////////
            m_cGridView.Columns[0].HeaderText = "[期号] 观测日期";
            m_cGridView.Columns[1].HeaderText = "间隔时间(" + m_cFun.charTimesUnit[iTimesUnitType - 1] + ")";
            m_cGridView.Columns[2].HeaderText = "累计时间(" + m_cFun.charTimesUnit[iTimesUnitType - 1] + ")";
            m_cGridView.Columns[3].HeaderText = "平均高程(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpHeightUnit] + ")";
            m_cGridView.Columns[4].HeaderText = "本期沉降差(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
            m_cGridView.Columns[5].HeaderText = "累计沉降差(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
            // GetSpeedUnit returns the unit text and writes a scale factor into the one-element
            // array, which the speed columns multiply by.
            cSpeedUnit = m_cFun.GetSpeedUnit(m_cRpCfg.ThisCfg.m_iRpSpeedUnit, m_cRpCfg.ThisCfg.m_iRpSettleUnit, fSpeedUnit);
            m_cGridView.Columns[6].HeaderText = "本期沉降差速度(" + cSpeedUnit + ")";
            m_cGridView.Columns[7].HeaderText = "累计沉降差速度(" + cSpeedUnit + ")";
            cTitltUnit = m_cFun.GetTitlUnit(m_cRpCfg.ThisCfg.m_iRpClinUnit, fTitltUnit);
            // A slope is 1000 × the GetTitlUnit factor × difference ÷ distance; for example, a
            // factor of 1, a difference of 0.002 and a distance of 10 give 0.2.
            fTitltUnit[0] = 1000 * fTitltUnit[0];
            m_cGridView.Columns[8].HeaderText = "本期斜率(" + cTitltUnit + ")";
            m_cGridView.Columns[9].HeaderText = "累计斜率(" + cTitltUnit + ")";
            /////////////////
            int iThisDays = 0;
            // Starts at -1 and is overwritten by the start search, so the first row shown is never
            // treated as consecutive.
            int iThisTimes = -1;

            m_iStart = this.comboBox6.SelectedIndex + 1;
            m_iTo = this.comboBox4.SelectedIndex + 1;
            // Skips to the first period numbered m_iStart or more, and iThisTimes ends at that
            // period's own number. With periods 1 to 5 and m_iStart 3, b is period 3 and
            // iThisTimes is 3, so row 3 gets the 99999999 placeholder in its interval-based
            // columns. If no period reaches m_iStart, b is null and the table stays empty.
            PointsDataDetail b = m_CurrentPointDataDetail.Next;
            for (; b != null; b = b.Next)
            {
                iThisDays = b.ThisData.TotalDays;
                iThisTimes = b.ThisData.TimesN;
                if (b.ThisData.TimesN < m_iStart) continue;
                break;
            }

            iKeep = -1;
            PointsDataDetail a = b;
            // The walk does not stop at m_iTo: later periods add no row but still update
            // iThisTimes.
            for (; a != null; a = a.Next)
            {
                if (a.ThisData.TimesN <= m_iTo)
                {
                    myNewRow = ST_PointErrordataSet.Tables["ST_DatailTable"].NewRow();
                    ST_PointErrordataSet.Tables["ST_DatailTable"].Rows.Add(myNewRow);
                    iKeep++;
                    // The first cell of each row keeps its period node; iKeep matches the grid row
                    // index because the table was cleared above and the grid is bound to it.
                    m_cGridView[0, iKeep].Tag = a;
                    /////////
                    myNewRow[0] = "[" + a.ThisData.TimesN.ToString("d2") + "] " + m_cFun.GetTablesDateTime(a, iDateTimeType);   // 测站观测日期
                    // A period counts as consecutive only when its number is exactly one above the
                    // previous period walked. After a gap such as period 4 then 6, period 6 shows
                    // the placeholder for interval time, this-period difference, its speed and
                    // this-period slope.
                    if ((a.ThisData.TimesN - iThisTimes == 1)) myNewRow[1] = m_cFun.GetTablesTimes(a.ThisData.ThisDays, m_cRpCfg, iTimesUnitType);
                    else myNewRow[1] = m_cFun.MyFloatToStr10(99999999.0, 99999999.0, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSettleDot);
                    // Cumulative time is measured from the first period shown, b, not from the
                    // start of monitoring.
                    myNewRow[2] = m_cFun.GetTablesTimes(a.ThisData.TotalDays - b.ThisData.TotalDays, m_cRpCfg, iTimesUnitType);
                    //////////
                    myNewRow[3] = m_cFun.MyFloatToStr10(a.ThisData.fHeight, a.ThisData.fHeight, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpHeightUnit], m_cRpCfg.ThisCfg.m_iRpHeightDot);
                    if ((a.ThisData.TimesN - iThisTimes == 1)) myNewRow[4] = m_cFun.MyFloatToStr10(a.ThisData.fThisSubS, a.ThisData.fThisSubS, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSettleDot);
                    else myNewRow[4] = m_cFun.MyFloatToStr10(99999999.0, 99999999.0, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSettleDot);
                    myNewRow[5] = m_cFun.MyFloatToStr10(a.ThisData.fTotalS, a.ThisData.fTotalS - b.ThisData.fTotalS, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSettleDot);
                    // This-period speed is factor × this-period difference ÷ interval days; a
                    // factor of 1 and 3 over 6 days give 0.5.
                    if ((a.ThisData.TimesN - iThisTimes == 1)) { tempD = fSpeedUnit[0] * a.ThisData.fThisSubS / a.ThisData.ThisDays; myNewRow[6] = m_cFun.MyFloatToStr10(tempD, tempD, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSpeedDot); }
                    else myNewRow[6] = m_cFun.MyFloatToStr10(99999999.0, 99999999.0, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSpeedDot);

                    // Cumulative speed is computed only once days have passed since b, so the
                    // first row, at 0 days, gets the placeholder.
                    if ((a.ThisData.TotalDays - b.ThisData.TotalDays > 0)) { tempD = fSpeedUnit[0] * (a.ThisData.fTotalS - b.ThisData.fTotalS) / (a.ThisData.TotalDays - b.ThisData.TotalDays); myNewRow[7] = m_cFun.MyFloatToStr10(tempD, tempD, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSpeedDot); }
                    else myNewRow[7] = m_cFun.MyFloatToStr10(99999999.0, 99999999.0, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSpeedDot);

                    // Both slopes need the pair distance on the list head above 0.0001; at or
                    // below that, the placeholder is shown.
                    if ((a.ThisData.TimesN - iThisTimes == 1) && (m_CurrentPointDataDetail.ThisData.fSD > 0.0001)) { tempD = fTitltUnit[0] * a.ThisData.fThisSubS / m_CurrentPointDataDetail.ThisData.fSD; myNewRow[8] = m_cFun.MyFloatToStr10(tempD, tempD, 1, m_cRpCfg.ThisCfg.m_iRpClinDot); }
                    else myNewRow[8] = m_cFun.MyFloatToStr10(99999999.0, 99999999.0, 1, m_cRpCfg.ThisCfg.m_iRpClinDot);

                    if ((m_CurrentPointDataDetail.ThisData.fSD > 0.0001)) { tempD = fTitltUnit[0] * (a.ThisData.fTotalS - b.ThisData.fTotalS) / m_CurrentPointDataDetail.ThisData.fSD; myNewRow[9] = m_cFun.MyFloatToStr10(tempD, tempD, 1, m_cRpCfg.ThisCfg.m_iRpClinDot); }
                    else myNewRow[9] = m_cFun.MyFloatToStr10(99999999.0, 99999999.0, 1, m_cRpCfg.ThisCfg.m_iRpClinDot);
                }
                iThisTimes = a.ThisData.TimesN;
            }
            m_cGridView.ReadOnly = true;
        }

        /// <summary>
        /// For each summary node, finds the pair tab with the same name (from index 1, skipping the
        /// summary), makes it current, and copies in the period that GetST_PointDataDetail picks
        /// under key iKey; the copy is needed because the result object is shared. Year is cleared
        /// first, so a node with no matching tab keeps Year 0. With duplicate names the first tab
        /// wins, and the current tab, grid and pair stay on the last tab matched.
        /// </summary>
        private void SetAllPointDataDetail(int iKey)
        {
            PointsDataDetail pthis;
            ////////////////////
            pthis = null;
            for (PointsDataDetail pTemp = m_AllPointDataDetail.Next; pTemp != null; pTemp = pTemp.Next)
            {
                pTemp.ThisData.Year = 0;
                pthis = null;
                for (int i = 1; i < tabControl1.TabCount; i++)
                    if (tabControl1.TabPages[i].Text == pTemp.ThisData.cState)
                    {
                        m_cTabPage = tabControl1.TabPages[i];
                        m_cGridView = (DataGridView)m_cTabPage.Tag;
                        m_CurrentPointDataDetail = (PointsDataDetail)m_cGridView.Tag;
                        pthis = GetST_PointDataDetail(iKey);
                        break;
                    }
                if (pthis != null)
                {
                    pTemp.ThisData.TimesN = pthis.ThisData.TimesN;
                    pTemp.ThisData.Year = pthis.ThisData.Year;
                    pTemp.ThisData.Month = pthis.ThisData.Month;
                    pTemp.ThisData.Day = pthis.ThisData.Day;
                    pTemp.ThisData.cHour = pthis.ThisData.cHour;
                    pTemp.ThisData.cMinute = pthis.ThisData.cMinute;
                    pTemp.ThisData.fHeight = pthis.ThisData.fHeight;
                    pTemp.ThisData.ThisDays = pthis.ThisData.ThisDays;
                    pTemp.ThisData.fThisSubS = pthis.ThisData.fThisSubS;
                    pTemp.ThisData.fThisLoad = pthis.ThisData.fThisLoad;
                    pTemp.ThisData.TotalDays = pthis.ThisData.TotalDays;
                    pTemp.ThisData.fTotalS = pthis.ThisData.fTotalS;
                    pTemp.ThisData.fLoads = pthis.ThisData.fLoads;
                    pTemp.ThisData.fHeightLast = pthis.ThisData.fHeightLast;
                    pTemp.ThisData.fTotalLoad = pthis.ThisData.fTotalLoad;
                }
            }
        }

        /// <summary>
        /// Scans the current pair's periods from m_iStart to m_iTo, computing the same values as
        /// the detail table into m_pData. It returns the shared m_CommonPointDataDetail filled with
        /// the period whose m_pData[iKey] has the largest absolute value. If no period is in range,
        /// the result has Year 0 and placeholders.
        /// </summary>
        private PointsDataDetail GetST_PointDataDetail(int iKey)
        {
            double[] fSpeedUnit = new double[1];
            double[] fTitltUnit = new double[1];
            double fMaxValue = 0;

            int iLastTimes;
            int iDateTimeType = m_cFun.GetDateTimeType(m_cRpCfg, m_cTCB.BuildingTimesDate);
            int iTimesUnitType = m_cFun.GetTimesUnitType(m_cRpCfg, m_cTCB.BuildingTimesDate);
            /////////////////
            m_cFun.GetSpeedUnit(m_cRpCfg.ThisCfg.m_iRpSpeedUnit, m_cRpCfg.ThisCfg.m_iRpSettleUnit, fSpeedUnit);
            m_cFun.GetTitlUnit(m_cRpCfg.ThisCfg.m_iRpClinUnit, fTitltUnit);
            //////////
            fTitltUnit[0] = 1000 * fTitltUnit[0];
            iLastTimes = -1;
            m_iStart = this.comboBox6.SelectedIndex + 1;
            m_iTo = this.comboBox4.SelectedIndex + 1;
            // Same start search as in ShowST_PointDataDetail: b becomes the first period numbered
            // m_iStart or more, and iLastTimes becomes its own number.
            PointsDataDetail b = m_CurrentPointDataDetail.Next;
            for (; b != null; b = b.Next)
            {
                iLastTimes = b.ThisData.TimesN;
                if (b.ThisData.TimesN < m_iStart) continue;
                break;
            }
            // Reset to placeholders, with Year 0 marking that nothing has been picked yet; day
            // counts use the negative placeholder -99999999.
            m_CommonPointDataDetail.ThisData.Year = 0;
            m_CommonPointDataDetail.ThisData.fHeight = 99999999.0;
            m_CommonPointDataDetail.ThisData.ThisDays = -99999999;
            m_CommonPointDataDetail.ThisData.fThisSubS = 99999999.0;
            m_CommonPointDataDetail.ThisData.fThisLoad = 99999999.0;
            m_CommonPointDataDetail.ThisData.TotalDays = -99999999;
            m_CommonPointDataDetail.ThisData.fTotalS = 99999999.0;
            m_CommonPointDataDetail.ThisData.fLoads = 99999999.0;
            m_CommonPointDataDetail.ThisData.fHeightLast = 99999999.0;
            m_CommonPointDataDetail.ThisData.fTotalLoad = 99999999.0;
            // Every slot starts at 99999999, except the day-count slots 2 and 3, which start at
            // -99999999.
            for (int i = 0; i < 12; i++) m_pData[i] = 99999999.0;
            m_pData[2] = -99999999.0;
            m_pData[3] = -99999999.0;

            PointsDataDetail a = b;
            // When checked, only the period numbered m_iTo is used instead of the extreme over the
            // range. The loop stops a at the first period numbered m_iTo or more, with iLastTimes
            // on the period before it. For periods 1 to 5 and range 1 to 3, a stops at 3 with
            // iLastTimes 2; if period 3 is absent, a stops at 4, which is above m_iTo, so nothing
            // is picked.
            if (checkBox1.Checked)
            {
                PointsDataDetail cLast = b;
                for (; a != null; a = a.Next)
                {
                    if (a.ThisData.TimesN >= m_iTo) break;
                    iLastTimes = a.ThisData.TimesN;
                    cLast = a;
                }
                // No period reached m_iTo, so cLast is the last period in the list; a is rewound
                // to it and iLastTimes set to the period before it, so only that final period is
                // evaluated.
                if (a == null)
                {
                    a = b;
                    for (; a != cLast; a = a.Next)
                    {
                        iLastTimes = a.ThisData.TimesN;
                    }

                }
            }
            for (; a != null; a = a.Next)
            {
                if (a.ThisData.TimesN <= m_iTo)
                {
                    // Slot 2 gets the interval days only for a consecutive period, otherwise the
                    // negative placeholder; slot 3 gets the days since b.
                    if (a.ThisData.TimesN - iLastTimes == 1) m_pData[2] = a.ThisData.ThisDays;
                    else m_pData[2] = -99999999.0;
                    m_pData[3] = a.ThisData.TotalDays - b.ThisData.TotalDays;
                    //////////
                    m_pData[4] = a.ThisData.fHeight;
                    if ((a.ThisData.TimesN - iLastTimes == 1)) m_pData[5] = a.ThisData.fThisSubS;
                    else m_pData[5] = 99999999.0;
                    m_pData[6] = a.ThisData.fTotalS - b.ThisData.fTotalS;

                    if ((a.ThisData.TimesN - iLastTimes == 1)) { m_pData[7] = fSpeedUnit[0] * a.ThisData.fThisSubS / a.ThisData.ThisDays; }
                    else m_pData[7] = 99999999.0;

                    if ((a.ThisData.TotalDays - b.ThisData.TotalDays > 0)) { m_pData[8] = fSpeedUnit[0] * (a.ThisData.fTotalS - b.ThisData.fTotalS) / (a.ThisData.TotalDays - b.ThisData.TotalDays); }
                    else m_pData[8] = 99999999.0;

                    if ((a.ThisData.TimesN - iLastTimes == 1) && (m_CurrentPointDataDetail.ThisData.fSD > 0.0001)) { m_pData[10] = fTitltUnit[0] * a.ThisData.fThisSubS / m_CurrentPointDataDetail.ThisData.fSD; }
                    else m_pData[10] = 99999999.0;

                    if ((m_CurrentPointDataDetail.ThisData.fSD > 0.0001)) { m_pData[11] = fTitltUnit[0] * (a.ThisData.fTotalS - b.ThisData.fTotalS) / m_CurrentPointDataDetail.ThisData.fSD; }
                    else m_pData[11] = 99999999.0;
                    /////////
                    if (m_CommonPointDataDetail.ThisData.Year == 0 || (Math.Abs(m_pData[iKey]) > Math.Abs(fMaxValue) && m_pData[iKey] < 99999990.0))
                    {
                        m_CommonPointDataDetail.ThisData.TimesN = a.ThisData.TimesN;              // 监测期号
                        m_CommonPointDataDetail.ThisData.Year = a.ThisData.Year;                     // 测站观测日期（年份，2或4位）
                        m_CommonPointDataDetail.ThisData.Month = a.ThisData.Month;                  // 测站观测日期（月份）
                        m_CommonPointDataDetail.ThisData.Day = a.ThisData.Day;                      // 测站观测日期（日）
                        m_CommonPointDataDetail.ThisData.cHour = a.ThisData.cHour;                     // 测站观测日期（时）
                        m_CommonPointDataDetail.ThisData.cMinute = a.ThisData.cMinute;                   // 测站观测日期（分）
                        m_CommonPointDataDetail.ThisData.fHeight = m_pData[4];
                        // Stored values are range-relative values from m_pData, not raw node
                        // fields; fThisLoad, fLoads, fHeightLast and fTotalLoad carry the two
                        // speeds and two slopes that ShowAll_PointDataDetail reads back into
                        // columns 7, 8, 10 and 11.
                        m_CommonPointDataDetail.ThisData.ThisDays = (int)m_pData[2];
                        m_CommonPointDataDetail.ThisData.fThisSubS = m_pData[5];                    // 本期沉降变化值
                        m_CommonPointDataDetail.ThisData.fThisLoad = m_pData[7];
                        m_CommonPointDataDetail.ThisData.TotalDays = (int)m_pData[3];
                        m_CommonPointDataDetail.ThisData.fTotalS = m_pData[6];                    // 累计沉降变化值
                        m_CommonPointDataDetail.ThisData.fLoads = m_pData[8];
                        m_CommonPointDataDetail.ThisData.fHeightLast = m_pData[10];
                        m_CommonPointDataDetail.ThisData.fTotalLoad = m_pData[11];
                        // fMaxValue keeps its sign; only absolute values are compared.
                        if (m_pData[iKey] < 99999990.0) fMaxValue = m_pData[iKey];
                    }
                }
                iLastTimes = a.ThisData.TimesN;
            }
            return m_CommonPointDataDetail;
        }

        /// <summary>
        /// Fills the summary table with one row per selected pair in list order, from the period
        /// stored on each node under key m_iCurrentOrder. The key decides which period each row
        /// reports, not the row order, and label5 names the key.
        /// </summary>
        private void ShowAll_PointDataDetail()
        {
            PointsDataDetail b;
            DataRow myNewRow;
            double[] fSpeedUnit = new double[1];
            double[] fTitltUnit = new double[1];
            string cSpeedUnit, cTitltUnit;
            int iDateTimeType = m_cFun.GetDateTimeType(m_cRpCfg, m_cTCB.BuildingTimesDate);
            int iTimesUnitType = m_cFun.GetTimesUnitType(m_cRpCfg, m_cTCB.BuildingTimesDate);

            dataGridView_ST.ReadOnly = false;
            ST_PointErrordataSet.Tables["ST_AllTable"].Clear();
            dataGridView_ST.TopLeftHeaderCell.Value = "行号";
            //////////////////
            dataGridView_ST.Columns[0].HeaderText = " 点 号 ";
            dataGridView_ST.Columns[1].HeaderText = "[期号] 观测日期";
            dataGridView_ST.Columns[2].HeaderText = "间隔时间(" + m_cFun.charTimesUnit[iTimesUnitType - 1] + ")";
            dataGridView_ST.Columns[3].HeaderText = "累计时间(" + m_cFun.charTimesUnit[iTimesUnitType - 1] + ")";
            dataGridView_ST.Columns[4].HeaderText = "平均高程(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpHeightUnit] + ")";
            dataGridView_ST.Columns[5].HeaderText = "本期沉降差(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
            dataGridView_ST.Columns[6].HeaderText = "累计沉降差(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
            cSpeedUnit = m_cFun.GetSpeedUnit(m_cRpCfg.ThisCfg.m_iRpSpeedUnit, m_cRpCfg.ThisCfg.m_iRpSettleUnit, fSpeedUnit);
            dataGridView_ST.Columns[7].HeaderText = "本期沉降差速度(" + cSpeedUnit + ")";
            dataGridView_ST.Columns[8].HeaderText = "累计沉降差速度(" + cSpeedUnit + ")";
            dataGridView_ST.Columns[9].HeaderText = "距离(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSDUnit] + ")";
            cTitltUnit = m_cFun.GetTitlUnit(m_cRpCfg.ThisCfg.m_iRpClinUnit, fTitltUnit);
            dataGridView_ST.Columns[10].HeaderText = "本期斜率(" + cTitltUnit + ")";
            dataGridView_ST.Columns[11].HeaderText = "累计斜率(" + cTitltUnit + ")";
            /////////////////
            SetAllPointDataDetail(m_iCurrentOrder);
            // Keys 4 to 8, 10 and 11 set the label text; any other value leaves the previous text.
            switch (m_iCurrentOrder)
            {
                case 1:
                    break;
                case 2:
                    break;
                case 4:
                    label5.Text = "按平均高程排列";
                    break;
                case 5:
                    label5.Text = "按各个沉降差点对最大本期沉降差排列";
                    break;
                case 6:
                    label5.Text = "按各个沉降差点对最大累计沉降差排列";
                    break;
                case 7:
                    label5.Text = "按各个沉降差点对最大本期沉降差速度排列";
                    break;
                case 8:
                    label5.Text = "按各个沉降差点对最大累计沉降差速度排列";
                    break;
                case 9:
                    break;
                case 10:
                    label5.Text = "按各个沉降差点对最大本期斜率排列";
                    break;
                case 11:
                    label5.Text = "按各个沉降差点对最大累计斜率排列";
                    break;
            }
            b = m_AllPointDataDetail.Next;
            for (; b != null; b = b.Next)
            {
                myNewRow = ST_PointErrordataSet.Tables["ST_AllTable"].NewRow();
                ST_PointErrordataSet.Tables["ST_AllTable"].Rows.Add(myNewRow);
                // The pair name in column 0 is what a double-click on this column uses to find the
                // pair's tab.
                myNewRow[0] = b.ThisData.cState;
                myNewRow[1] = "[" + b.ThisData.TimesN.ToString("d2") + "] " + m_cFun.GetTablesDateTime(b, iDateTimeType);   // 测站观测日期
                // A node that matched no tab keeps its earlier fields, with only Year cleared.
                myNewRow[2] = m_cFun.GetTablesTimes(b.ThisData.ThisDays, m_cRpCfg, iTimesUnitType);
                myNewRow[3] = m_cFun.GetTablesTimes(b.ThisData.TotalDays, m_cRpCfg, iTimesUnitType);
                //////////
                myNewRow[4] = m_cFun.MyFloatToStr10(b.ThisData.fHeight, b.ThisData.fHeight, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpHeightUnit], m_cRpCfg.ThisCfg.m_iRpHeightDot);
                myNewRow[5] = m_cFun.MyFloatToStr10(b.ThisData.fThisSubS, b.ThisData.fThisSubS, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSettleDot);
                myNewRow[6] = m_cFun.MyFloatToStr10(b.ThisData.fTotalS, b.ThisData.fTotalS, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSettleDot);

                myNewRow[7] = m_cFun.MyFloatToStr10(b.ThisData.fThisLoad, b.ThisData.fThisLoad, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSpeedDot);

                myNewRow[8] = m_cFun.MyFloatToStr10(b.ThisData.fLoads, b.ThisData.fLoads, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSpeedDot);

                // The distance uses the report's distance unit and decimals; each node's fSD was
                // set during the first paint.
                myNewRow[9] = m_cFun.MyFloatToStr10(m_AllPointDataDetail.ThisData.fSD, b.ThisData.fSD, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSDUnit], m_cRpCfg.ThisCfg.m_iRpSDDot);

                // Slopes already include their unit factor from GetST_PointDataDetail, so the
                // formatter gets a factor of 1.
                myNewRow[10] = m_cFun.MyFloatToStr10(b.ThisData.fHeightLast, b.ThisData.fHeightLast, 1, m_cRpCfg.ThisCfg.m_iRpClinDot);

                myNewRow[11] = m_cFun.MyFloatToStr10(b.ThisData.fTotalLoad, b.ThisData.fTotalLoad, 1, m_cRpCfg.ThisCfg.m_iRpClinDot);
            }
            dataGridView_ST.ReadOnly = true;
        }

        /// <summary>
        /// Disposes the data set and quits Excel; QuitExcel's return value replaces m_Excel.
        /// </summary>
        private void ST_PointDataDetailForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            ST_PointErrordataSet.Dispose();
            m_Excel = m_cFun.QuitExcel(m_Excel);
        }

        /// <summary>
        /// Edits the report settings in place; on OK the project data are flagged unsaved and the
        /// current tab is redrawn with the new units and decimals.
        /// </summary>
        private void SetDisplay_Click(object sender, System.EventArgs e)
        {
            TCustomIQTabDisplayForm cDisForm = new TCustomIQTabDisplayForm(m_cRpCfg, null, 1);
            cDisForm.ShowDialog();
            if (cDisForm.DialogResult == DialogResult.OK)
            {
                m_cSTPjsData.bSTDataSaved = false;
                tabControl1_SelectedIndexChanged(null, null);
            }
            cDisForm.Dispose();
        }

        /// <summary>
        /// Draws each row's 1-based number with at least two digits (index 0 shows 01, index 99
        /// shows 100), right-aligned in the row header less 4 pixels. Font, colour and width come
        /// from m_cGridView, the current grid, not from the grid being painted.
        /// </summary>
        private void dataGridView_ST_RowPostPaint(object sender, System.Windows.Forms.DataGridViewRowPostPaintEventArgs e)
        {
            Rectangle rowNumberRect = new Rectangle(e.RowBounds.Location.X, e.RowBounds.Location.Y, m_cGridView.RowHeadersWidth - 4, e.RowBounds.Height);
            TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString("d2"), m_cGridView.RowHeadersDefaultCellStyle.Font, rowNumberRect, m_cGridView.RowHeadersDefaultCellStyle.ForeColor, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
        }

        /// <summary>
        /// Central refresh, which most handlers call with null arguments. A tab's Tag is its grid,
        /// so until the first paint sets tab 0's Tag this returns early; the summary tab is
        /// recognised by its text, and a pair grid's Tag is that pair's list head.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Guards against an index of -1, which occurs when no tab is selected.
            if (tabControl1.SelectedIndex >= tabControl1.TabCount || tabControl1.SelectedIndex < 0) return;
            m_cTabPage = tabControl1.TabPages[tabControl1.SelectedIndex];
            m_cGridView = (DataGridView)m_cTabPage.Tag;
            if (m_cGridView == null) return;
            // checkBox1 and label5 only affect the summary, so they are shown only there.
            if (m_cTabPage.Text == "点对汇总")
            {
                checkBox1.Visible = true;
                label5.Visible = true;
                ShowAll_PointDataDetail();
            }
            else
            {
                m_CurrentPointDataDetail = (PointsDataDetail)m_cGridView.Tag;
                checkBox1.Visible = false;
                label5.Visible = false;
                ShowST_PointDataDetail();
            }
        }

        /// <summary>
        /// Orders rows by casting both cell values to double and comparing them, replacing the
        /// grid's own comparison; it is attached to the pair grids in the paint handler.
        /// </summary>
        private void dataGridView_ST_SortCompare(object sender, System.Windows.Forms.DataGridViewSortCompareEventArgs e)
        {
            double s1 = (double)e.CellValue1;
            double s2 = (double)e.CellValue2;
            e.SortResult = s1.CompareTo(s2);
            e.Handled = true;
        }

        /// <summary>
        /// Keeps the end from preceding the start: an end before the start jumps to the last
        /// period. That assignment re-enters this handler, where the check passes, so the refresh
        /// can run twice.
        /// </summary>
        private void comboBox4_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (comboBox4.SelectedIndex < comboBox6.SelectedIndex) comboBox4.SelectedIndex = comboBox4.Items.Count - 1;
            tabControl1_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// A start after the end also moves the end to the last period; that assignment runs
        /// comboBox4's handler, which refreshes as well.
        /// </summary>
        private void comboBox6_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (comboBox6.SelectedIndex > comboBox4.SelectedIndex) comboBox4.SelectedIndex = comboBox4.Items.Count - 1;
            tabControl1_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// A null argument means a forced refresh from the double-click handler. A header click
        /// changes the key only for columns above 3 other than 9, and only when it differs from the
        /// current key; clicking column 8 makes each row show its pair's period with the largest
        /// absolute cumulative speed.
        /// </summary>
        private void dataGridView_ST_ColumnHeaderMouseClick(object sender, System.Windows.Forms.DataGridViewCellMouseEventArgs e)
        {
            if (e == null) tabControl1_SelectedIndexChanged(null, null);
            else
            {
                if (e.ColumnIndex > 3 && e.ColumnIndex != m_iCurrentOrder && e.ColumnIndex != 9)
                {
                    m_iCurrentOrder = e.ColumnIndex;
                    tabControl1_SelectedIndexChanged(null, null);
                }
            }
        }
        ///////////////////////////////
        private void ST_PointsDetailForm_Paint(object sender, PaintEventArgs e)
        {
            // The period check runs on every paint; loading happens once, while m_bLoadFile is
            // true.
            if (!TestCurrentNode()) { this.Close(); return; }
            if (m_bLoadFile)
            {
                comboBox4.Items.Clear();
                comboBox6.Items.Clear();
                m_cFun.AddTimesDatesToComboBox(m_cTCB.BuildingTimesDate, comboBox6, comboBox4);
                // The end is set before the start, so a start of 0 cannot exceed it and trigger
                // the reset in comboBox6's handler; each assignment still triggers a refresh.
                comboBox4.SelectedIndex = comboBox4.Items.Count - 1;
                comboBox6.SelectedIndex = 0;
                /////////////////////
                while (tabControl1.TabPages.Count != 1) tabControl1.TabPages[tabControl1.TabPages.Count - 1].Dispose();
                // The summary tab's Tag must point at its grid, because the refresh finds grids
                // only through Tags.
                tabControl1.TabPages[0].Tag = this.dataGridView_ST;
                for (PointsDataDetail pTemp = m_AllPointDataDetail.Next; pTemp != null; pTemp = pTemp.Next)
                {
                    m_cTabPage = new TabPage(pTemp.ThisData.cState);
                    m_cGridView = new DataGridView();
                    m_cTabPage.Controls.Add(m_cGridView);
                    tabControl1.Controls.Add(m_cTabPage);
                    // Every pair grid is bound to the same detail table, so switching tabs must
                    // refill it; the column indices below assume the grid generated one column per
                    // table column, ten in all.
                    m_cGridView.DataSource = ST_PointErrordataSet.Tables["ST_DatailTable"];
                    m_cGridView.Dock = System.Windows.Forms.DockStyle.Fill;
                    m_cGridView.AllowUserToAddRows = false;
                    m_cGridView.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    m_cGridView.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    m_cGridView.AllowUserToDeleteRows = false;
                    m_cGridView.AllowUserToResizeRows = false;
                    m_cGridView.BackgroundColor = Color.LightCyan;
                    m_cGridView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
                    m_cGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
                    m_cGridView.RowHeadersWidth = 50;
                    m_cGridView.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                    m_cGridView.Columns[0].Frozen = true;
                    m_cGridView.Columns[1].Width = 60;
                    m_cGridView.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;
                    m_cGridView.Columns[2].Width = 60;
                    m_cGridView.Columns[2].SortMode = DataGridViewColumnSortMode.NotSortable;
                    m_cGridView.Columns[3].Width = 80;
                    m_cGridView.Columns[4].Width = 90;
                    m_cGridView.Columns[5].Width = 90;
                    m_cGridView.Columns[6].Width = 90;
                    m_cGridView.Columns[7].Width = 90;
                    m_cGridView.Columns[8].Width = 80;
                    m_cGridView.Columns[9].Width = 80;
                    //////
                    m_cGridView.SortCompare += new DataGridViewSortCompareEventHandler(dataGridView_ST_SortCompare);
                    m_cGridView.RowPostPaint += new DataGridViewRowPostPaintEventHandler(dataGridView_ST_RowPostPaint);
                    m_cTabPage.Tag = m_cGridView;
                    PointsDataDetail currentpdd;
                    PointsDataDetail nextpdd;
                    string thisPointName = pTemp.ThisData.cState;
                    // A pair name holds two point names joined by '～'; the part before it is
                    // looked up as the first point and the part after it as the second.
                    string[] strPoints = thisPointName.Split('～');
                    SettlementPoints spScStart = m_cFun.GetASettlementPoints(m_cTCB, strPoints[0]);
                    currentpdd = m_cFun.GetPointsDataDetail(spScStart.PNext, m_cTCB.BuildingTimesDate);
                    SettlementPoints spScEnd = m_cFun.GetASettlementPoints(m_cTCB, strPoints[1]);
                    nextpdd = m_cFun.GetPointsDataDetail(spScEnd.PNext, m_cTCB.BuildingTimesDate);
                    // The two points' period lists, each taken from its Next, are combined into
                    // the pair's own list, which the grid Tag keeps for the detail and summary
                    // calculations.
                    PointsDataDetail mypds = m_cFun.FromDataDetailToDataError(currentpdd.Next, nextpdd.Next, 0);
                    m_cGridView.Tag = mypds; //指针指向一个沉降差点对（相隔两个点）
                    // The distance is stored both on the summary node and on the pair list head,
                    // where the slope values test it against 0.0001.
                    pTemp.ThisData.fSD = m_cFun.SDistance(spScStart, spScEnd);
                    if (mypds != null) mypds.ThisData.fSD = pTemp.ThisData.fSD;
                }
                // Tab 0 may already be selected, in which case no change event fires, so the
                // refresh is called directly.
                tabControl1.SelectedIndex = 0;
                tabControl1_SelectedIndexChanged(null, null);

                m_bLoadFile = false;    // 禁止再次装载
            }
        }
        /// <summary>
        /// Closes the form and returns false when BuildingTimesDate.ThisTD.TimesN is 1 or less, so
        /// the paint handler stops before loading anything.
        /// </summary>
        private bool TestCurrentNode()
        {
            if (m_cTCB.BuildingTimesDate.ThisTD.TimesN <= 1)
            {
                this.Close();
                return false;
            }
            return true;
        }

        /// <summary>
        /// On the summary grid, double-clicking a key column sets the key and refreshes even if it
        /// is already current. Double-clicking a pair name in column 0 below the header opens that
        /// pair's tab, and the selection change then refreshes it.
        /// </summary>
        private void dataGridView_ST_CellContentDoubleClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex > 3 && e.ColumnIndex != 9)
            {
                m_iCurrentOrder = e.ColumnIndex;
                dataGridView_ST_ColumnHeaderMouseClick(null, null);
            }
            else if (e.ColumnIndex == 0 && e.RowIndex >= 0)
            {
                string cstr = dataGridView_ST[e.ColumnIndex, e.RowIndex].Value.ToString();
                for (int i = 1; i < tabControl1.TabCount; i++)
                    if (tabControl1.TabPages[i].Text == cstr)
                    {
                        tabControl1.SelectedTab = tabControl1.TabPages[i];
                        break;
                    }
            }
        }

        /// <summary>
        /// Replaces the pair list with a new checklist selection in checklist order. It rebuilds
        /// all tabs by setting m_bLoadFile and calling the paint handler directly, which also
        /// resets the range combos to the full range.
        /// </summary>
        private void SelectPairs_Click(object sender, EventArgs e)
        {
            m_AllPointDataDetail = new PointsDataDetail();
            PointsDataDetail pLast = m_AllPointDataDetail;
            ////////////////
            CheckListItemForm cCheckListItemForm = new CheckListItemForm(m_cTCBNode);
            cCheckListItemForm.ShowDialog();
            for (int i = 0; i < cCheckListItemForm.ItemListBox.Items.Count; i++)
                if (cCheckListItemForm.ItemListBox.GetItemChecked(i))
                {
                    pLast.Next = new PointsDataDetail();
                    pLast = pLast.Next;
                    pLast.ThisData.cState = cCheckListItemForm.ItemListBox.Items[i].ToString();
                }
            cCheckListItemForm.Dispose();
            //////////////
            m_bLoadFile = true;
            ST_PointsDetailForm_Paint(null, null);
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            tabControl1_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// Puts the selected tab's name into the single-page save item each time the menu opens.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            SaveDataPage.Text = "保存 " + tabControl1.SelectedTab.Text + " 沉降差分析数据为Excel(*.xls)格式";
        }

        /// <summary>
        /// Exports only the selected tab to a sheet named after it. For a pair tab, m_cGridView
        /// already holds that tab's grid from the last refresh; the summary tab needs the
        /// reassignment below.
        /// </summary>
        private void SaveDataPage_Click(object sender, System.EventArgs e)
        {
            Excel.Worksheet pWorksheet = null;
            string cFileName = m_cFun.GetFullName(m_pCommonMessage.CurrentProject, m_pCommonMessage.CurrentBuilding, m_cTCB, false) +
                "-" + tabControl1.SelectedTab.Text + "沉降差统计分析数据(" + m_iStart.ToString() + "-" + m_iTo.ToString() + "期)";

            saveFileDialog1.DefaultExt = "xls";
            saveFileDialog1.Filter = "Excel文件(*.xls)|*.xls";
            saveFileDialog1.Title = "保存" + cFileName;
            saveFileDialog1.FileName = cFileName;

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                m_Excel = m_cFun.GetExcel(m_Excel);
                if (m_Excel == null) return;
                m_ExcelBook = m_cFun.GetBooks(m_Excel, saveFileDialog1.FileName);
                pWorksheet = m_cFun.GetSheet(m_ExcelBook, tabControl1.SelectedTab.Text);
                if (tabControl1.SelectedTab.Text == "点对汇总") m_cGridView = dataGridView_ST;
                m_cFun.SetSheetHeader(m_cGridView, 0, m_cGridView.ColumnCount, pWorksheet, 1, 1, false);
                m_cFun.SetSheetCells(m_cGridView, 0, m_cGridView.ColumnCount, 0, m_cGridView.RowCount, pWorksheet, 1, 2, false, 0);
                m_cFun.BookSaveAs(saveFileDialog1.FileName, m_ExcelBook);
                m_Excel.Visible = true;
            }
        }

        /// <summary>
        /// Frees the designer components before the base form disposes itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer setup: ST_DatailTable has ten columns for the pair grids, and ST_AllTable has
        /// twelve for the summary grid, which binds them by DataPropertyName with
        /// AutoGenerateColumns off. The context menu is shared by the tab control and the summary
        /// grid, and the form's Paint and FormClosing handlers are attached here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ST_PointsDetailErrorForm));
            this.ST_PointErrordataSet = new System.Data.DataSet();
            this.dataTable1 = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dataColumn3 = new System.Data.DataColumn();
            this.dataColumn4 = new System.Data.DataColumn();
            this.dataColumn5 = new System.Data.DataColumn();
            this.dataColumn6 = new System.Data.DataColumn();
            this.dataColumn7 = new System.Data.DataColumn();
            this.dataColumn8 = new System.Data.DataColumn();
            this.dataColumn21 = new System.Data.DataColumn();
            this.dataColumn22 = new System.Data.DataColumn();
            this.dataTable2 = new System.Data.DataTable();
            this.dataColumn9 = new System.Data.DataColumn();
            this.dataColumn10 = new System.Data.DataColumn();
            this.dataColumn11 = new System.Data.DataColumn();
            this.dataColumn12 = new System.Data.DataColumn();
            this.dataColumn13 = new System.Data.DataColumn();
            this.dataColumn14 = new System.Data.DataColumn();
            this.dataColumn15 = new System.Data.DataColumn();
            this.dataColumn16 = new System.Data.DataColumn();
            this.dataColumn17 = new System.Data.DataColumn();
            this.dataColumn18 = new System.Data.DataColumn();
            this.dataColumn19 = new System.Data.DataColumn();
            this.dataColumn20 = new System.Data.DataColumn();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SaveDataPage = new System.Windows.Forms.ToolStripMenuItem();
            this.SaveData = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.SetDisplay = new System.Windows.Forms.ToolStripMenuItem();
            this.SelectPairs = new System.Windows.Forms.ToolStripMenuItem();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.panel1 = new System.Windows.Forms.Panel();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBox6 = new System.Windows.Forms.ComboBox();
            this.comboBox4 = new System.Windows.Forms.ComboBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.dataGridView_ST = new System.Windows.Forms.DataGridView();
            this.点对名DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.日期DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.间隔时间DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.累计时间DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.平均高程DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.本期沉降差DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.累计沉降差DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.本期沉降差速度DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.累计沉降差速度DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.距离DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.本期斜率DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.累计斜率DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.ST_PointErrordataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable2)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_ST)).BeginInit();
            this.SuspendLayout();
            // 
            // ST_PointErrordataSet
            // 
            this.ST_PointErrordataSet.DataSetName = "NewDataSet";
            this.ST_PointErrordataSet.Tables.AddRange(new System.Data.DataTable[] {
            this.dataTable1,
            this.dataTable2});
            // 
            // dataTable1
            // 
            this.dataTable1.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2,
            this.dataColumn3,
            this.dataColumn4,
            this.dataColumn5,
            this.dataColumn6,
            this.dataColumn7,
            this.dataColumn8,
            this.dataColumn21,
            this.dataColumn22});
            this.dataTable1.TableName = "ST_DatailTable";
            // 
            // dataColumn1
            // 
            this.dataColumn1.ColumnName = "日期";
            // 
            // dataColumn2
            // 
            this.dataColumn2.ColumnName = "间隔时间";
            // 
            // dataColumn3
            // 
            this.dataColumn3.ColumnName = "累计时间";
            // 
            // dataColumn4
            // 
            this.dataColumn4.ColumnName = "平均高程";
            // 
            // dataColumn5
            // 
            this.dataColumn5.ColumnName = "本期沉降差";
            // 
            // dataColumn6
            // 
            this.dataColumn6.Caption = "累计沉降差";
            this.dataColumn6.ColumnName = "累计沉降差";
            // 
            // dataColumn7
            // 
            this.dataColumn7.ColumnName = "本期沉降差速度";
            // 
            // dataColumn8
            // 
            this.dataColumn8.ColumnName = "累计沉降差速度";
            // 
            // dataColumn21
            // 
            this.dataColumn21.ColumnName = "本期斜率";
            // 
            // dataColumn22
            // 
            this.dataColumn22.ColumnName = "累计斜率";
            // 
            // dataTable2
            // 
            this.dataTable2.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn9,
            this.dataColumn10,
            this.dataColumn11,
            this.dataColumn12,
            this.dataColumn13,
            this.dataColumn14,
            this.dataColumn15,
            this.dataColumn16,
            this.dataColumn17,
            this.dataColumn18,
            this.dataColumn19,
            this.dataColumn20});
            this.dataTable2.TableName = "ST_AllTable";
            // 
            // dataColumn9
            // 
            this.dataColumn9.ColumnName = "点对名";
            // 
            // dataColumn10
            // 
            this.dataColumn10.ColumnName = "日期";
            // 
            // dataColumn11
            // 
            this.dataColumn11.ColumnName = "间隔时间";
            // 
            // dataColumn12
            // 
            this.dataColumn12.ColumnName = "累计时间";
            // 
            // dataColumn13
            // 
            this.dataColumn13.ColumnName = "平均高程";
            // 
            // dataColumn14
            // 
            this.dataColumn14.ColumnName = "本期沉降差";
            // 
            // dataColumn15
            // 
            this.dataColumn15.ColumnName = "累计沉降差";
            // 
            // dataColumn16
            // 
            this.dataColumn16.ColumnName = "本期沉降差速度";
            // 
            // dataColumn17
            // 
            this.dataColumn17.ColumnName = "累计沉降差速度";
            // 
            // dataColumn18
            // 
            this.dataColumn18.ColumnName = "距离";
            // 
            // dataColumn19
            // 
            this.dataColumn19.ColumnName = "本期斜率";
            // 
            // dataColumn20
            // 
            this.dataColumn20.ColumnName = "累计斜率";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SaveDataPage,
            this.SaveData,
            this.toolStripSeparator1,
            this.SetDisplay,
            this.SelectPairs});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(269, 98);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // SaveDataPage
            // 
            this.SaveDataPage.Name = "SaveDataPage";
            this.SaveDataPage.Size = new System.Drawing.Size(268, 22);
            this.SaveDataPage.Text = "保存当前表页数据为Excel(*.xls)格式";
            this.SaveDataPage.Click += new System.EventHandler(this.SaveDataPage_Click);
            // 
            // SaveData
            // 
            this.SaveData.Name = "SaveData";
            this.SaveData.Size = new System.Drawing.Size(268, 22);
            this.SaveData.Text = "保存所有沉降差分析数据";
            this.SaveData.Click += new System.EventHandler(this.SaveData_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(265, 6);
            // 
            // SetDisplay
            // 
            this.SetDisplay.Name = "SetDisplay";
            this.SetDisplay.Size = new System.Drawing.Size(268, 22);
            this.SetDisplay.Text = "设置显示属性";
            this.SetDisplay.Click += new System.EventHandler(this.SetDisplay_Click);
            // 
            // SelectPairs
            // 
            this.SelectPairs.Name = "SelectPairs";
            this.SelectPairs.Size = new System.Drawing.Size(268, 22);
            this.SelectPairs.Text = "选择沉降差点对";
            this.SelectPairs.Click += new System.EventHandler(this.SelectPairs_Click);
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.BackColor = System.Drawing.Color.LightCyan;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.checkBox1);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.comboBox6);
            this.panel1.Controls.Add(this.comboBox4);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(815, 29);
            this.panel1.TabIndex = 2;
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Checked = true;
            this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox1.Location = new System.Drawing.Point(479, 5);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(72, 16);
            this.checkBox1.TabIndex = 18;
            this.checkBox1.Text = "最后一期";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Gold;
            this.label5.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label5.Location = new System.Drawing.Point(563, 7);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(41, 12);
            this.label5.TabIndex = 17;
            this.label5.Text = "label5";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label3.Location = new System.Drawing.Point(454, 7);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(23, 12);
            this.label3.TabIndex = 16;
            this.label3.Text = "期.";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new System.Drawing.Point(252, 7);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(47, 12);
            this.label2.TabIndex = 15;
            this.label2.Text = "期,到第";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.Location = new System.Drawing.Point(14, 7);
            this.label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(83, 12);
            this.label4.TabIndex = 12;
            this.label4.Text = "沉降计算从第:";
            // 
            // comboBox6
            // 
            this.comboBox6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox6.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.comboBox6.FormattingEnabled = true;
            this.comboBox6.IntegralHeight = false;
            this.comboBox6.ItemHeight = 12;
            this.comboBox6.Location = new System.Drawing.Point(97, 3);
            this.comboBox6.Margin = new System.Windows.Forms.Padding(2);
            this.comboBox6.MaxDropDownItems = 12;
            this.comboBox6.Name = "comboBox6";
            this.comboBox6.Size = new System.Drawing.Size(155, 20);
            this.comboBox6.TabIndex = 11;
            this.comboBox6.SelectedIndexChanged += new System.EventHandler(this.comboBox6_SelectedIndexChanged);
            // 
            // comboBox4
            // 
            this.comboBox4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox4.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.comboBox4.FormattingEnabled = true;
            this.comboBox4.IntegralHeight = false;
            this.comboBox4.ItemHeight = 12;
            this.comboBox4.Location = new System.Drawing.Point(299, 3);
            this.comboBox4.Margin = new System.Windows.Forms.Padding(2);
            this.comboBox4.MaxDropDownItems = 12;
            this.comboBox4.Name = "comboBox4";
            this.comboBox4.Size = new System.Drawing.Size(155, 20);
            this.comboBox4.TabIndex = 10;
            this.comboBox4.SelectedIndexChanged += new System.EventHandler(this.comboBox4_SelectedIndexChanged);
            // 
            // tabControl1
            // 
            this.tabControl1.ContextMenuStrip = this.contextMenuStrip1;
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 29);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(815, 398);
            this.tabControl1.TabIndex = 3;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.dataGridView_ST);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(807, 372);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "点对汇总";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // dataGridView_ST
            // 
            this.dataGridView_ST.AllowUserToAddRows = false;
            this.dataGridView_ST.AllowUserToDeleteRows = false;
            this.dataGridView_ST.AllowUserToResizeRows = false;
            this.dataGridView_ST.AutoGenerateColumns = false;
            this.dataGridView_ST.BackgroundColor = System.Drawing.Color.LightCyan;
            this.dataGridView_ST.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView_ST.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView_ST.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_ST.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.点对名DataGridViewTextBoxColumn,
            this.日期DataGridViewTextBoxColumn,
            this.间隔时间DataGridViewTextBoxColumn,
            this.累计时间DataGridViewTextBoxColumn,
            this.平均高程DataGridViewTextBoxColumn,
            this.本期沉降差DataGridViewTextBoxColumn,
            this.累计沉降差DataGridViewTextBoxColumn,
            this.本期沉降差速度DataGridViewTextBoxColumn,
            this.累计沉降差速度DataGridViewTextBoxColumn,
            this.距离DataGridViewTextBoxColumn,
            this.本期斜率DataGridViewTextBoxColumn,
            this.累计斜率DataGridViewTextBoxColumn});
            this.dataGridView_ST.ContextMenuStrip = this.contextMenuStrip1;
            this.dataGridView_ST.DataMember = "ST_AllTable";
            this.dataGridView_ST.DataSource = this.ST_PointErrordataSet;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView_ST.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView_ST.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView_ST.Location = new System.Drawing.Point(3, 3);
            this.dataGridView_ST.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dataGridView_ST.Name = "dataGridView_ST";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView_ST.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView_ST.RowHeadersWidth = 50;
            this.dataGridView_ST.RowTemplate.Height = 23;
            this.dataGridView_ST.Size = new System.Drawing.Size(801, 366);
            this.dataGridView_ST.TabIndex = 1;
            this.dataGridView_ST.CellContentDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_ST_CellContentDoubleClick);
            this.dataGridView_ST.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView_ST_ColumnHeaderMouseClick);
            this.dataGridView_ST.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.dataGridView_ST_RowPostPaint);
            // 
            // 点对名DataGridViewTextBoxColumn
            // 
            this.点对名DataGridViewTextBoxColumn.DataPropertyName = "点对名";
            this.点对名DataGridViewTextBoxColumn.FillWeight = 80F;
            this.点对名DataGridViewTextBoxColumn.Frozen = true;
            this.点对名DataGridViewTextBoxColumn.HeaderText = "点对名";
            this.点对名DataGridViewTextBoxColumn.Name = "点对名DataGridViewTextBoxColumn";
            this.点对名DataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.点对名DataGridViewTextBoxColumn.Width = 80;
            // 
            // 日期DataGridViewTextBoxColumn
            // 
            this.日期DataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.日期DataGridViewTextBoxColumn.DataPropertyName = "日期";
            this.日期DataGridViewTextBoxColumn.Frozen = true;
            this.日期DataGridViewTextBoxColumn.HeaderText = "日期";
            this.日期DataGridViewTextBoxColumn.Name = "日期DataGridViewTextBoxColumn";
            this.日期DataGridViewTextBoxColumn.Width = 51;
            // 
            // 间隔时间DataGridViewTextBoxColumn
            // 
            this.间隔时间DataGridViewTextBoxColumn.DataPropertyName = "间隔时间";
            this.间隔时间DataGridViewTextBoxColumn.FillWeight = 60F;
            this.间隔时间DataGridViewTextBoxColumn.HeaderText = "间隔时间";
            this.间隔时间DataGridViewTextBoxColumn.Name = "间隔时间DataGridViewTextBoxColumn";
            this.间隔时间DataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.间隔时间DataGridViewTextBoxColumn.Width = 60;
            // 
            // 累计时间DataGridViewTextBoxColumn
            // 
            this.累计时间DataGridViewTextBoxColumn.DataPropertyName = "累计时间";
            this.累计时间DataGridViewTextBoxColumn.FillWeight = 60F;
            this.累计时间DataGridViewTextBoxColumn.HeaderText = "累计时间";
            this.累计时间DataGridViewTextBoxColumn.Name = "累计时间DataGridViewTextBoxColumn";
            this.累计时间DataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.累计时间DataGridViewTextBoxColumn.Width = 60;
            // 
            // 平均高程DataGridViewTextBoxColumn
            // 
            this.平均高程DataGridViewTextBoxColumn.DataPropertyName = "平均高程";
            this.平均高程DataGridViewTextBoxColumn.FillWeight = 80F;
            this.平均高程DataGridViewTextBoxColumn.HeaderText = "平均高程";
            this.平均高程DataGridViewTextBoxColumn.Name = "平均高程DataGridViewTextBoxColumn";
            this.平均高程DataGridViewTextBoxColumn.Width = 80;
            // 
            // 本期沉降差DataGridViewTextBoxColumn
            // 
            this.本期沉降差DataGridViewTextBoxColumn.DataPropertyName = "本期沉降差";
            this.本期沉降差DataGridViewTextBoxColumn.FillWeight = 90F;
            this.本期沉降差DataGridViewTextBoxColumn.HeaderText = "本期沉降差";
            this.本期沉降差DataGridViewTextBoxColumn.Name = "本期沉降差DataGridViewTextBoxColumn";
            this.本期沉降差DataGridViewTextBoxColumn.Width = 90;
            // 
            // 累计沉降差DataGridViewTextBoxColumn
            // 
            this.累计沉降差DataGridViewTextBoxColumn.DataPropertyName = "累计沉降差";
            this.累计沉降差DataGridViewTextBoxColumn.FillWeight = 90F;
            this.累计沉降差DataGridViewTextBoxColumn.HeaderText = "累计沉降差";
            this.累计沉降差DataGridViewTextBoxColumn.Name = "累计沉降差DataGridViewTextBoxColumn";
            this.累计沉降差DataGridViewTextBoxColumn.Width = 90;
            // 
            // 本期沉降差速度DataGridViewTextBoxColumn
            // 
            this.本期沉降差速度DataGridViewTextBoxColumn.DataPropertyName = "本期沉降差速度";
            this.本期沉降差速度DataGridViewTextBoxColumn.FillWeight = 90F;
            this.本期沉降差速度DataGridViewTextBoxColumn.HeaderText = "本期沉降差速度";
            this.本期沉降差速度DataGridViewTextBoxColumn.Name = "本期沉降差速度DataGridViewTextBoxColumn";
            this.本期沉降差速度DataGridViewTextBoxColumn.Width = 90;
            // 
            // 累计沉降差速度DataGridViewTextBoxColumn
            // 
            this.累计沉降差速度DataGridViewTextBoxColumn.DataPropertyName = "累计沉降差速度";
            this.累计沉降差速度DataGridViewTextBoxColumn.FillWeight = 90F;
            this.累计沉降差速度DataGridViewTextBoxColumn.HeaderText = "累计沉降差速度";
            this.累计沉降差速度DataGridViewTextBoxColumn.Name = "累计沉降差速度DataGridViewTextBoxColumn";
            this.累计沉降差速度DataGridViewTextBoxColumn.Width = 90;
            // 
            // 距离DataGridViewTextBoxColumn
            // 
            this.距离DataGridViewTextBoxColumn.DataPropertyName = "距离";
            this.距离DataGridViewTextBoxColumn.FillWeight = 70F;
            this.距离DataGridViewTextBoxColumn.HeaderText = "距离";
            this.距离DataGridViewTextBoxColumn.Name = "距离DataGridViewTextBoxColumn";
            this.距离DataGridViewTextBoxColumn.Width = 70;
            // 
            // 本期斜率DataGridViewTextBoxColumn
            // 
            this.本期斜率DataGridViewTextBoxColumn.DataPropertyName = "本期斜率";
            this.本期斜率DataGridViewTextBoxColumn.FillWeight = 80F;
            this.本期斜率DataGridViewTextBoxColumn.HeaderText = "本期斜率";
            this.本期斜率DataGridViewTextBoxColumn.Name = "本期斜率DataGridViewTextBoxColumn";
            this.本期斜率DataGridViewTextBoxColumn.Width = 80;
            // 
            // 累计斜率DataGridViewTextBoxColumn
            // 
            this.累计斜率DataGridViewTextBoxColumn.DataPropertyName = "累计斜率";
            this.累计斜率DataGridViewTextBoxColumn.FillWeight = 80F;
            this.累计斜率DataGridViewTextBoxColumn.HeaderText = "累计斜率";
            this.累计斜率DataGridViewTextBoxColumn.Name = "累计斜率DataGridViewTextBoxColumn";
            this.累计斜率DataGridViewTextBoxColumn.Width = 80;
            // 
            // ST_PointsDetailErrorForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(815, 427);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MinimizeBox = false;
            this.Name = "ST_PointsDetailErrorForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "沉降差统计分析";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ST_PointDataDetailForm_FormClosing);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ST_PointsDetailForm_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.ST_PointErrordataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable2)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_ST)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
