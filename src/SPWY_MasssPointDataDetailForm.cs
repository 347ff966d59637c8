/*
 * Shows, in one tab per node of a point list, the period-by-period horizontal displacement
 * readings (or load-line values) of a monitored building, and can export every tab to an Excel
 * workbook. The Shown handler walks the list, builds a tab and grid per node, stores the grid in
 * the tab's Tag and the node's data in the grid's Tag. Every grid is bound to the same DataTable,
 * so tabControl1_SelectedIndexChanged must refill that table through ShowST_PointDataDetail or
 * ShowLoad_PointDataDetail whenever the selection changes. m_cTabPage, m_cGridView and
 * m_CurrentMassPointData hold the selected tab's objects and are read by the fill, paint and save
 * code.
 */
using Excel = Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Settlement10x
{
    public class SPWY_MasssPointDataDetailForm : Form
    {
        /// <summary>
        /// Used as the save dialog's title suffix and default file name; the constructor leaves it
        /// null.
        /// </summary>
        public string m_cDataFileName = null;

        /// <summary>
        /// Kept between saves so GetExcel receives the current instance; QuitExcel releases it when
        /// the form closes.
        /// </summary>
        private Excel.Application m_Excel = null;                          //EXCEL应用
        private Excel.Workbook m_ExcelBook = null;             //EXCEL工作簿

        /// <summary>
        /// Only its bSTDataSaved flag is touched here, cleared after new display settings are
        /// accepted.
        /// </summary>
        public TSettlementData m_cSTPjsData = null;             //沉降数据集
        /// <summary>
        /// Supplies the unit indexes, decimal counts and time settings that both fill methods read;
        /// also handed to the display-settings dialog.
        /// </summary>
        private SysCfgRP m_cRpCfg = null;     //行高设置参数集
        /// <summary>
        /// Head of the point list; the head node gets no tab, only the nodes from MNext onward do.
        /// </summary>
        public TMassPointsData m_pTMassPointData = null;
        /// <summary>
        /// Attached to the grid of the tab titled 荷载线 in place of that list node.
        /// </summary>
        public TMassPointsData m_MLoadsData = null;
        public SysConfig m_pSysconfig = null;     //系统配置文件
        public int m_iMapType;  //数据类型
        private Building m_cTCB = null;  //被测对象

        /// <summary>
        /// Selected tab, its grid and the data in the grid's Tag; reassigned by
        /// tabControl1_SelectedIndexChanged, and during the Shown handler briefly point at each
        /// newly built tab.
        /// </summary>
        private TabPage m_cTabPage = null;
        private DataGridView m_cGridView = null;
        private TMassPointsData m_CurrentMassPointData = null;
        /// <summary>
        /// Only the value 1 is tested; any other value takes the plain distance headers and formula
        /// paths.
        /// </summary>
        private int m_iBuildingPointType = 0;  //0-水平位移点绘图 1-三维点绘图
        /// <summary>
        /// Set only when the building type is 1 and the name suffix matches XY, X or Y; otherwise
        /// keeps its last value, starting at -1.
        /// </summary>
        private int m_iPointType = -1;  //0-XY坐标 1-X坐标 2-Y坐标
        /// <summary>
        /// Base period: cumulative time, displacement and speed are measured from the first list
        /// node whose period is at least this value.
        /// </summary>
        private int m_iStart = 0;  //计算时间点
        /// <summary>
        /// Rows are added only for periods from m_iFrom to m_iTo inclusive; nodes outside the range
        /// still update the previous-period values.
        /// </summary>
        private int m_iFrom = 0;  //显示开始时间点
        private int m_iTo = 0;   //显示终止时间点

        /// <summary>
        /// Helper used for configuration lookup, value formatting and the Excel export; one per
        /// form.
        /// </summary>
        private TFunctions m_cFun = new TFunctions();

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Its single table, SPWY_Table, with seven columns, is the shared data source of every
        /// grid built in the Shown handler.
        /// </summary>
        private System.Data.DataSet SPWY_MassdataSet;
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
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        /// <summary>
        /// Designer grid on tabPage1; the Shown handler clears all tab pages, so it is not among
        /// the tabs the user sees.
        /// </summary>
        private System.Windows.Forms.DataGridView dataGridView_ST;
        private System.Windows.Forms.DataGridViewTextBoxColumn 日期DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 累计时间DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 水平位移DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 本期水平位移DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 累计水平位移DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 本期水平位移速度DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 累计水平位移速度DataGridViewTextBoxColumn;

        /// <summary>
        /// Stores the caller's data and period range, then derives the building point type and from
        /// it the row/column configuration before building the controls; m_cFun already exists here
        /// through its field initializer.
        /// </summary>
        public SPWY_MasssPointDataDetailForm(TSettlementData cSTPjsData, Building cTCB, SysConfig pSysconfig,
            TMassPointsData pTMassPointData, TMassPointsData MLoadsData,
            int iMapType, int iStart, int iFrom, int iTo)

        {
            m_cSTPjsData = cSTPjsData;
            m_pSysconfig = pSysconfig;
            m_pTMassPointData = pTMassPointData;
            m_MLoadsData = MLoadsData;
            m_cTCB = cTCB;
            m_iMapType = iMapType;
            m_iStart = iStart;
            m_iFrom = iFrom;
            m_iTo = iTo;

            m_iBuildingPointType = m_cFun.GetBuildingsPointType(m_cTCB);  //获取建筑物类型

            // The configuration depends on m_iBuildingPointType, so that must be set first.
            m_cRpCfg = m_cFun.GetRpSysConfig(m_pSysconfig, 11, m_iBuildingPointType);      //行高列宽设置类

            InitializeComponent();
        }

        //保存数据到EXCEL
        private void SaveData_Click(object sender, EventArgs e)
        {
            // Asks for a file, then writes one worksheet per tab: each tab is selected in turn so
            // the shared table is refilled for it, its sheet is fetched by the tab's title, and
            // the grid's header and rows are copied. The workbook is then saved, Excel is left
            // visible and the user's original tab is reselected.
            Excel.Worksheet cSheet = null;

            this.saveFileDialog1.DefaultExt = "xls";
            this.saveFileDialog1.Filter = "Excel文件(*.xls)|*.xls";
            this.saveFileDialog1.Title = "保存" + m_cDataFileName;
            this.saveFileDialog1.FileName = m_cDataFileName;

            if (this.saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // Passes in the stored instance and keeps what comes back; a null result ends the
                // save before any workbook is touched.
                m_Excel = m_cFun.GetExcel(m_Excel);
                if (m_Excel == null)
                    return;
                m_ExcelBook = m_cFun.GetBooks(m_Excel, this.saveFileDialog1.FileName);

                
                // Remembered because the loop below changes the selection.
                int Tindex = this.tabControl1.SelectedIndex;

                for (int i = this.tabControl1.TabPages.Count - 1; i > -1; i--)
                {
                    // Selecting a tab raises SelectedIndexChanged, which refills the shared table
                    // and points m_cTabPage and m_cGridView at that tab; when i equals the current
                    // index no event fires, but the table already holds that tab's rows.
                    this.tabControl1.SelectedIndex = i;
                    cSheet = m_cFun.GetSheet(m_ExcelBook, m_cTabPage.Text);

                    // Header and cell ranges span every column and every row of the grid that is
                    // now current.
                    m_cFun.SetSheetHeader(this.m_cGridView, 0, this.m_cGridView.ColumnCount, cSheet, 1, 1,false);
                    m_cFun.SetSheetCells(this.m_cGridView, 0, this.m_cGridView.ColumnCount, 0, this.m_cGridView.RowCount, cSheet, 1, 2, false, 0);

                }
                m_cFun.BookSaveAs(this.saveFileDialog1.FileName, m_ExcelBook);

                // Leaves the workbook open to the user; the instance stays in m_Excel until the
                // form closes.
                m_Excel.Visible = true;

                // Restoring the selection refills the table for the tab the user had open.
                this.tabControl1.SelectedIndex = Tindex;
            }
        }


        /// <summary>
        /// Replaces the designer tab with one tab per list node after the head, each holding its
        /// own grid bound to the shared table, then shows the first tab's data.
        /// </summary>
        private void ST_PointDataDetailForm_Shown(object sender, EventArgs e)
        {
            // Also removes the designer's tabPage1 and its grid.
            this.tabControl1.TabPages.Clear();

            // The head node is skipped; tabs start from its successor.
            TMassPointsData cTMassPointData = m_pTMassPointData.MNext;

            while (cTMassPointData != null)
            {
                m_cTabPage = new TabPage(cTMassPointData.PointName);
                m_cGridView = new DataGridView();

                m_cTabPage.Controls.Add(m_cGridView);
                this.tabControl1.Controls.Add(m_cTabPage);

                // Every grid shares this one table, so the fill for the selected tab decides what
                // all grids hold.
                this.m_cGridView.DataSource = this.SPWY_MassdataSet.Tables["SPWY_Table"];

                m_cGridView.Dock = DockStyle.Fill;
                m_cGridView.AllowUserToAddRows = false;
                m_cGridView.AllowUserToDeleteRows = false;
                m_cGridView.AllowUserToResizeRows = false;
                m_cGridView.BackgroundColor = Color.LightCyan;
                m_cGridView.BorderStyle = BorderStyle.Fixed3D;
                m_cGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
                m_cGridView.RowHeadersWidth = 50;

                // Columns[0] to Columns[6] are read right after binding, so these lines depend on
                // the grid having generated one column per table column, in table order.
                m_cGridView.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                m_cGridView.Columns[1].Width = 70;
                m_cGridView.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;
                // Column 1 ignores header clicks; column 2 sorts only when asked from code, with
                // the SortCompare handler supplying the order.
                m_cGridView.Columns[2].SortMode = DataGridViewColumnSortMode.Programmatic;
                m_cGridView.SortCompare += new DataGridViewSortCompareEventHandler(dataGridView_ST_SortCompare);

                m_cGridView.RowPostPaint += new DataGridViewRowPostPaintEventHandler(dataGridView_ST_RowPostPaint);

                // The tab's Tag is how the selection handler finds its grid.
                this.m_cTabPage.Tag = this.m_cGridView;

                // The load-line tab gets m_MLoadsData instead of its list node and hides the two
                // speed columns, which ShowLoad_PointDataDetail never fills.
                if (cTMassPointData.PointName == "荷载线")
                {
                    this.m_cGridView.Tag = this.m_MLoadsData;

                    m_cGridView.Columns[5].Visible = false;
                    m_cGridView.Columns[6].Visible = false;

                }
                else
                    this.m_cGridView.Tag = cTMassPointData;


                cTMassPointData = cTMassPointData.MNext;

            }
            // The handler is also called directly because the selection may already be 0, and then
            // setting it raises no event.
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1_SelectedIndexChanged(null, null);

        }

        //显示点原始数据
        private void ShowST_PointDataDetail()
        {

            // Fills the shared table for a displacement point: sets column headers from the map
            // type, building type and name suffix, finds the base node from m_iStart, then walks
            // on from that node adding one row per period in the display range. Cumulative values
            // compare each node with the base node; this-period values compare it with the list
            // node just before it, tracked in iHs, iDays and iS.
            TSettlementPointData cTSPointData = null;
            TSettlementPointData cPrevTSPointData = null;

            DataRow dr;
            // v[0] multiplies every speed below; it is passed to GetSpeedUnit only for map types 3
            // to 6 and otherwise keeps its initial 0.
            double[] v=new double[1];
            double XX_H = 0;
            double iHs = 0;
            double dDy = 0;
            string speedUnit;

            int iS = 0, iDays = 0;
            // Index of the last grid row added; grid rows follow table rows because the grid is
            // bound to the table.
            int iThisZHRow = -1;
            string[] cChar;
            int iDateTimeType = m_cFun.GetDateTimeType(m_cRpCfg, m_cTCB.BuildingTimesDate);
            int iTimesType = m_cFun.GetTimesUnitType(m_cRpCfg, m_cTCB.BuildingTimesDate);
           
            // Opened for the refill and set back to read-only at the end.
            this.m_cGridView.ReadOnly = false;
            this.SPWY_MassdataSet.Tables["SPWY_Table"].Clear();
            this.m_cGridView.TopLeftHeaderCell.Value = "行号";
            this.m_cGridView.Columns[0].HeaderText = "[期号] 观测日期";
            // iTimesType is 1-based, hence the -1 when indexing charTimesUnit.
            this.m_cGridView.Columns[1].HeaderText = "累计时间(" + m_cFun.charTimesUnit[iTimesType - 1] + ")";

            // Only map types 3 to 6 rename columns 2 to 6; any other value leaves the previous
            // headers in place.
            switch (m_iMapType)
            {
                case 3: //绘制XY坐标
                case 4://绘制X轴坐标
                case 5://绘制Y轴坐标
                    if (m_iBuildingPointType == 1)
                    {
                        // Type 1 points carry a suffix after '_' that picks the variant, e.g. a
                        // name A_XY gives cChar[1] = XY and m_iPointType 0.
                        cChar = m_CurrentMassPointData.PointName.Split(new char[] { '_' });

                        // Any other suffix leaves the headers and m_iPointType unchanged.
                        switch (cChar[1])
                        {
                            case "XY":
                                m_iPointType = 0;
                                this.m_cGridView.Columns[2].HeaderText = "XY平面水平位移(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpHeightUnit] + ")";
                                this.m_cGridView.Columns[3].HeaderText = "本期XY坐标平面水平位移(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                                this.m_cGridView.Columns[4].HeaderText = "累计XY坐标平面水平位移(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";

                                speedUnit = m_cFun.GetSpeedUnit(m_cRpCfg.ThisCfg.m_iRpSpeedUnit, m_cRpCfg.ThisCfg.m_iRpSettleUnit, v);

                                this.m_cGridView.Columns[5].HeaderText = "本期XY坐标平面水平位移速度(" + speedUnit + ")";
                                this.m_cGridView.Columns[6].HeaderText = "累计XY坐标平面水平位移速度(" + speedUnit + ")";
                                break;
                            case "X":
                                m_iPointType = 1;
                                this.m_cGridView.Columns[2].HeaderText = "X坐标(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpHeightUnit] + ")";
                                this.m_cGridView.Columns[3].HeaderText = "本期X轴方向水平位移(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                                this.m_cGridView.Columns[4].HeaderText = "累计X轴方向水平位移(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";

                                speedUnit = m_cFun.GetSpeedUnit(m_cRpCfg.ThisCfg.m_iRpSpeedUnit, m_cRpCfg.ThisCfg.m_iRpSettleUnit, v);

                                this.m_cGridView.Columns[5].HeaderText = "本期X轴方向水平位移速度(" + speedUnit + ")";
                                this.m_cGridView.Columns[6].HeaderText = "累计X轴方向水平位移速度(" + speedUnit + ")";
                                break;
                            case "Y":
                                m_iPointType = 2;
                                this.m_cGridView.Columns[2].HeaderText = "Y坐标(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpHeightUnit] + ")";
                                this.m_cGridView.Columns[3].HeaderText = "本期Y轴方向水平位移(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                                this.m_cGridView.Columns[4].HeaderText = "累计Y轴方向水平位移(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                                speedUnit = m_cFun.GetSpeedUnit(m_cRpCfg.ThisCfg.m_iRpSpeedUnit, m_cRpCfg.ThisCfg.m_iRpSettleUnit, v);
                                this.m_cGridView.Columns[5].HeaderText = "本期Y轴方向水平位移速度(" + speedUnit + ")";
                                this.m_cGridView.Columns[6].HeaderText = "累计Y轴方向水平位移速度(" + speedUnit + ")";
                                break;
                        }
                    }
                    else
                    {
                        this.m_cGridView.Columns[2].HeaderText = "距 离(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpHeightUnit] + ")";
                        this.m_cGridView.Columns[3].HeaderText = "本期水平位移(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                        this.m_cGridView.Columns[4].HeaderText = "累计水平位移(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";

                        speedUnit = m_cFun.GetSpeedUnit(m_cRpCfg.ThisCfg.m_iRpSpeedUnit, m_cRpCfg.ThisCfg.m_iRpSettleUnit, v);

                        this.m_cGridView.Columns[5].HeaderText = "本期水平位移速度(" + speedUnit + ")";
                        this.m_cGridView.Columns[6].HeaderText = "累计水平位移速度(" + speedUnit + ")";
                    }
                    break;

                case 6://绘制水平位移速度图
                    if (m_iBuildingPointType == 1)
                    {
                        // Same three suffix variants as for map types 3 to 5, with averaged
                        // wording in the headers.
                        cChar = m_CurrentMassPointData.PointName.Split(new char[] { '_' });

                        switch (cChar[1])
                        {
                            case "XY":
                                m_iPointType = 0;
                                this.m_cGridView.Columns[2].HeaderText = "平均XY平面水平位移(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpHeightUnit] + ")";
                                this.m_cGridView.Columns[3].HeaderText = "本期平均XY坐标平面水平位移(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                                this.m_cGridView.Columns[4].HeaderText = "平均累计XY坐标平面水平位移(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";

                                speedUnit = m_cFun.GetSpeedUnit(m_cRpCfg.ThisCfg.m_iRpSpeedUnit, m_cRpCfg.ThisCfg.m_iRpSettleUnit, v);

                                this.m_cGridView.Columns[5].HeaderText = "本期平均XY坐标平面水平位移速度(" + speedUnit + ")";
                                this.m_cGridView.Columns[6].HeaderText = "平均累计XY坐标平面水平位移速度(" + speedUnit + ")";
                                break;
                            case "X":
                                m_iPointType = 1;
                                this.m_cGridView.Columns[2].HeaderText = "平均X坐标(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpHeightUnit] + ")";
                                this.m_cGridView.Columns[3].HeaderText = "本期平均X轴方向水平位移(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                                this.m_cGridView.Columns[4].HeaderText = "平均累计X轴方向水平位移(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";

                                speedUnit = m_cFun.GetSpeedUnit(m_cRpCfg.ThisCfg.m_iRpSpeedUnit, m_cRpCfg.ThisCfg.m_iRpSettleUnit, v);

                                this.m_cGridView.Columns[5].HeaderText = "本期平均X轴方向水平位移速度(" + speedUnit + ")";
                                this.m_cGridView.Columns[6].HeaderText = "平均累计X轴方向水平位移速度(" + speedUnit + ")";
                                break;
                            case "Y":
                                m_iPointType = 2;
                                this.m_cGridView.Columns[2].HeaderText = "平均Y坐标(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpHeightUnit] + ")";
                                this.m_cGridView.Columns[3].HeaderText = "本期平均Y轴方向水平位移(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                                this.m_cGridView.Columns[4].HeaderText = "平均累计Y轴方向水平位移(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                                speedUnit = m_cFun.GetSpeedUnit(m_cRpCfg.ThisCfg.m_iRpSpeedUnit, m_cRpCfg.ThisCfg.m_iRpSettleUnit, v);
                                this.m_cGridView.Columns[5].HeaderText = "本期平均Y轴方向水平位移速度(" + speedUnit + ")";
                                this.m_cGridView.Columns[6].HeaderText = "平均累计Y轴方向水平位移速度(" + speedUnit + ")";
                                break;
                        }

                    }
                    else
                    {
                        this.m_cGridView.Columns[2].HeaderText = "平均距离(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpHeightUnit] + ")";
                        this.m_cGridView.Columns[3].HeaderText = "本期平均水平位移(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                        this.m_cGridView.Columns[4].HeaderText = "平均累计水平位移(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";

                        speedUnit = m_cFun.GetSpeedUnit(m_cRpCfg.ThisCfg.m_iRpSpeedUnit, m_cRpCfg.ThisCfg.m_iRpSettleUnit, v);

                        this.m_cGridView.Columns[5].HeaderText = "本期平均水平位移速度(" + speedUnit + ")";
                        this.m_cGridView.Columns[6].HeaderText = "平均累计水平位移速度(" + speedUnit + ")";
                    }
                    break;
            }

            iDays = 0;
            iS = -1;
            // Starts at the second node of the point's list, as the load fill also does.
            cTSPointData = m_CurrentMassPointData.PNext.Next;
            // Stops at the first node with period at least m_iStart, leaving iDays and iS at that
            // base node's values; if none qualifies, cTSPointData ends null and no rows are added.
            while (cTSPointData != null)//计算点
            {
                iDays = cTSPointData.ThisData.Days;
                iS = cTSPointData.ThisData.TimesN;
                if (cTSPointData.ThisData.TimesN >= m_iStart)
                {
                    break;
                }
                cTSPointData = cTSPointData.Next;
            }

            // iHs starts at 0 here and is not taken from the base node; the base row never reads
            // it, because its this-period columns fall to the sentinel value.
            iHs = 0;
            iThisZHRow = -1;
            // The display walk starts at the base node itself, so the base period gets a row when
            // it lies in the display range.
            cPrevTSPointData = cTSPointData;
            while (cPrevTSPointData != null)  //显示点
            {
                if (cPrevTSPointData.ThisData.TimesN >= m_iFrom && cPrevTSPointData.ThisData.TimesN <= m_iTo)
                {
                    dr = this.SPWY_MassdataSet.Tables["SPWY_Table"].NewRow();
                    this.SPWY_MassdataSet.Tables["SPWY_Table"].Rows.Add(dr);
                    iThisZHRow++;
                    // Keeps the source node on the row's first cell.
                    this.m_cGridView[0, iThisZHRow].Tag = cPrevTSPointData;

                    // Period number padded to two digits, e.g. period 3 gives [03] followed by the
                    // formatted date.
                    dr[0] = "[" + cPrevTSPointData.ThisData.TimesN.ToString("d2") + "] " + m_cFun.GetTablesDateTime(cPrevTSPointData, iDateTimeType);
                    // Elapsed time counts days from the base node, so the base row gets 0 days.
                    dr[1] = m_cFun.GetTablesTimes(cPrevTSPointData.ThisData.Days - cTSPointData.ThisData.Days, this.m_cRpCfg, iTimesType);
                    dr[2] = m_cFun.MyFloatToStr10(cPrevTSPointData.ThisData.Height, cPrevTSPointData.ThisData.Height / (1000 * 1), m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpHeightUnit], m_cRpCfg.ThisCfg.m_iRpHeightDot);

                    //XY坐标本期水平位移，当测点本期是锁定点时以*显示X，Y 方向本次变化量，变为水平位移
                    if (cPrevTSPointData.ThisData.bThisS && cPrevTSPointData.ThisData.TimesN > iS)
                    {
                        // A flagged node later than the previous period gets a starred value; for
                        // type 1 XY points it is the length of the X and Y changes, e.g. fThisS 3
                        // and fThisDy 4 give dDy 5, reused for the speed in column 5 under the
                        // same condition.
                        if (m_iBuildingPointType == 1 && this.m_iPointType == 0)
                        {
                            dDy = Math.Sqrt(cPrevTSPointData.ThisData.fThisS * cPrevTSPointData.ThisData.fThisS + cPrevTSPointData.ThisData.fThisDy * cPrevTSPointData.ThisData.fThisDy);
                            dr[3] = "* " + m_cFun.MyFloatToStr10(dDy, dDy / (1000 * 1), m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSettleDot);
                        }
                        else
                            dr[3] = "* " + m_cFun.MyFloatToStr10(cPrevTSPointData.ThisData.H, (cPrevTSPointData.ThisData.H - iHs) / (1000 * 1), m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSettleDot);
                    }
                    else if (cPrevTSPointData.ThisData.TimesN - iS == 1)
                        dr[3] = m_cFun.MyFloatToStr10(cPrevTSPointData.ThisData.ThisXY, cPrevTSPointData.ThisData.ThisXY / (1000 * 1), m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSettleDot);
                    else
                        dr[3] = m_cFun.MyFloatToStr10(9.9999999e+07, 9.9999999e+07, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSettleDot);

                    // Cumulative change is this node's H minus the base node's H.
                    dr[4] = m_cFun.MyFloatToStr10(cPrevTSPointData.ThisData.H, (cPrevTSPointData.ThisData.H - cTSPointData.ThisData.H) / (1000 * 1), m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSettleDot);

                    //XY坐标本期水平位移速度，当测点本期是锁定点时以*显示X，Y 方向本次变化量，变为水平位移
                    if (cPrevTSPointData.ThisData.bThisS && cPrevTSPointData.ThisData.TimesN > iS)
                    {
                        if (m_iBuildingPointType == 1 && this.m_iPointType == 0)
                        {
                            // Speed is v[0] times the change divided by the days since the
                            // previous list node.
                            XX_H = v[0] * dDy / (cPrevTSPointData.ThisData.Days - iDays);
                            dr[5] = "* " + m_cFun.MyFloatToStr10(XX_H, XX_H / (1000 * 1), m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSpeedDot);
                        }
                        else
                        {
                            XX_H = v[0] * (cPrevTSPointData.ThisData.H - iHs) / (cPrevTSPointData.ThisData.Days - iDays);
                            dr[5] = "* " + m_cFun.MyFloatToStr10(XX_H, XX_H / (1000 * 1), m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSpeedDot);
                        }
                    }
                    else if (cPrevTSPointData.ThisData.TimesN - iS == 1 && (cPrevTSPointData.ThisData.Days - iDays) != 0)
                    {
                        // Unflagged nodes get a value only when their period directly follows the
                        // previous node's, as in column 3: periods 4 then 5 qualify, 4 then 6 take
                        // 9.9999999e+07 instead; here a zero day gap also takes that value.
                        XX_H = v[0] * cPrevTSPointData.ThisData.ThisXY / (cPrevTSPointData.ThisData.Days - iDays);
                        dr[5] = m_cFun.MyFloatToStr10(XX_H, XX_H / (1000 * 1), m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSpeedDot);
                    }
                    else
                        dr[5] = m_cFun.MyFloatToStr10(9.9999999e+07, 9.9999999e+07, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSpeedDot);

                    // Cumulative speed needs a positive day span from the base, e.g. H rising from
                    // 2 to 5 over 10 days with v[0] = 1 gives 0.3; the base row has span 0 and
                    // gets 9.9999999e+07.
                    if (cPrevTSPointData.ThisData.Days - cTSPointData.ThisData.Days > 0)
                    {
                        XX_H = v[0] * (cPrevTSPointData.ThisData.H - cTSPointData.ThisData.H) / (cPrevTSPointData.ThisData.Days - cTSPointData.ThisData.Days);
                        dr[6] = m_cFun.MyFloatToStr10(XX_H, XX_H / (1000 * 1), m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSpeedDot);
                    }
                    else
                        dr[6] = m_cFun.MyFloatToStr10(9.9999999e+07, 9.9999999e+07, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSpeedDot);

                }

                // Updated for every node, shown or not, so the previous values belong to the
                // previous list node, not the previous displayed row.
                iHs = cPrevTSPointData.ThisData.H;  //沉降值
                iDays = cPrevTSPointData.ThisData.Days; //日期
                iS = cPrevTSPointData.ThisData.TimesN; //期号
                cPrevTSPointData = cPrevTSPointData.Next;
            }

            this.m_cGridView.ReadOnly = true;
        }

        //显示荷载线
        private void ShowLoad_PointDataDetail()
        {
            // Fills the shared table for the load-line tab with the load value, its change since
            // the previous list node and its change since the base node; columns 5 and 6 stay
            // empty. Base and previous tracking work as in ShowST_PointDataDetail, except that iHs
            // also starts at the base node's H.
            TSettlementPointData cTSPointData = null;
            TSettlementPointData cPrevTSPointData = null;

            int iThisZHRow = -1;
            DataRow dr;
            double iHs = 0;
            int iDays = 0, iS = 0;

            int iDateTimeType = m_cFun.GetDateTimeType(m_cRpCfg, m_cTCB.BuildingTimesDate);
            int iTimesType = m_cFun.GetTimesUnitType(m_cRpCfg, m_cTCB.BuildingTimesDate);

            TLineMapCfg cLine = m_cFun.GetALineMapCfg(m_pSysconfig, 11, m_iMapType);
            // With m_bLoadsLineTypeOnly set, iType is -1 and every load value and difference is
            // shown with its sign reversed, e.g. H 12 shows as -12.
            double iType=1;

            if(cLine.ThisCfg.m_bLoadsLineTypeOnly)
                iType=-1;

            this.m_cGridView.ReadOnly = false;
            this.SPWY_MassdataSet.Tables["SPWY_Table"].Clear();
            this.m_cGridView.TopLeftHeaderCell.Value = "行号";
            this.m_cGridView.Columns[0].HeaderText = "[期号] 观测日期";
            this.m_cGridView.Columns[1].HeaderText = "累计时间(" + m_cFun.charTimesUnit[iTimesType - 1] + ")";
            this.m_cGridView.Columns[2].HeaderText = "荷载数";
            this.m_cGridView.Columns[3].HeaderText = "本期增加荷载数";
            this.m_cGridView.Columns[4].HeaderText = "累计荷载数";

            iDays = 0;
            iS = -1;
            iHs = 0;
            cTSPointData = m_CurrentMassPointData.PNext.Next;
            while (cTSPointData != null)//计算点
            {
                iDays = cTSPointData.ThisData.Days;
                iS = cTSPointData.ThisData.TimesN;
                // The base value is captured here, though the base row's column 3 still takes the
                // sentinel because its period equals iS.
                iHs = cTSPointData.ThisData.H;
                if (cTSPointData.ThisData.TimesN >= m_iStart)
                {
                    break;
                }
                cTSPointData = cTSPointData.Next;
            }

            iThisZHRow=-1;
            cPrevTSPointData = cTSPointData;
            while (cPrevTSPointData != null)  //显示点
            {
                if (cPrevTSPointData.ThisData.TimesN >= m_iFrom && cPrevTSPointData.ThisData.TimesN <= m_iTo)
                {
                    dr = this.SPWY_MassdataSet.Tables["SPWY_Table"].NewRow();
                    this.SPWY_MassdataSet.Tables["SPWY_Table"].Rows.Add(dr);
                    iThisZHRow++;
                    this.m_cGridView[0, iThisZHRow].Tag = cPrevTSPointData;

                    dr[0] = "[" + cPrevTSPointData.ThisData.TimesN.ToString("d2") + "] " + m_cFun.GetTablesDateTime(cPrevTSPointData, iDateTimeType);
                    dr[1] = m_cFun.GetTablesTimes(cPrevTSPointData.ThisData.Days - cTSPointData.ThisData.Days, this.m_cRpCfg, iTimesType);
                    // Factor 1 and 3 stand where the other calls pass the configured unit factor
                    // and decimal count.
                    dr[2] = m_cFun.MyFloatToStr10(cPrevTSPointData.ThisData.H, iType * cPrevTSPointData.ThisData.H, 1, 3);

                    // Change is filled only when this period directly follows the previous list
                    // node's, e.g. H 10 then 14 in periods 2 and 3 gives 4.
                    if (cPrevTSPointData.ThisData.TimesN - iS == 1)
                        dr[3] = m_cFun.MyFloatToStr10(cPrevTSPointData.ThisData.H, iType * (cPrevTSPointData.ThisData.H - iHs), 1, 3);
                    else
                        dr[3] = m_cFun.MyFloatToStr10(9.9999999e+07, 9.9999999e+07, 1, 3);

                    dr[4] = m_cFun.MyFloatToStr10(cPrevTSPointData.ThisData.H, iType * (cPrevTSPointData.ThisData.H - cTSPointData.ThisData.H), 1, 3);
                }

                iDays = cPrevTSPointData.ThisData.Days;
                iS = cPrevTSPointData.ThisData.TimesN;
                iHs = cPrevTSPointData.ThisData.H;
                cPrevTSPointData = cPrevTSPointData.Next;
            }

            this.m_cGridView.ReadOnly = true;
        }

        private void ST_PointDataDetailForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Releases the dataset behind every grid and the Excel instance; QuitExcel's result
            // replaces m_Excel.
            this.SPWY_MassdataSet.Dispose();
            m_Excel = m_cFun.QuitExcel(m_Excel);
        }

        private void SetDisplay_Click(object sender, EventArgs e)
        {
            // Opens the display-settings dialog on m_cRpCfg; on OK the project is marked unsaved
            // and the selected tab is refilled so headers and values follow the settings as they
            // now stand.
            TCustomIQTabDisplayForm cDis = new TCustomIQTabDisplayForm(this.m_cRpCfg,null, 1);
            cDis.ShowDialog();
            if (cDis.DialogResult == DialogResult.OK)
            {
                m_cSTPjsData.bSTDataSaved = false;
                this.tabControl1_SelectedIndexChanged(null, null);
            }
            cDis.Dispose();
        }

        #region 给行号列添加行号
        private void dataGridView_ST_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            // Draws a two-digit, 1-based row number right-aligned in the row header, e.g. row
            // index 0 shows 01; it uses m_cGridView's header style, which belongs to the selected
            // tab's grid.
            Rectangle rectangle = new Rectangle(e.RowBounds.Location.X, e.RowBounds.Location.Y, this.m_cGridView.RowHeadersWidth - 4, e.RowBounds.Height);
            TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString("d2"), this.m_cGridView.RowHeadersDefaultCellStyle.Font, rectangle, this.m_cGridView.RowHeadersDefaultCellStyle.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
        }
        #endregion

        //点切换时显示相应数据
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignores indexes outside the tab range, such as -1 when no tab is selected.
            if (this.tabControl1.SelectedIndex >= this.tabControl1.TabCount || this.tabControl1.SelectedIndex < 0)
                return;
            // Mono also raises it when Shown adds a tab, before that tab's Tag holds its grid.
            if (this.tabControl1.TabPages[this.tabControl1.SelectedIndex].Tag == null) return;

            // Tab Tag gives the grid and grid Tag gives the data, both set in the Shown handler.
            this.m_cTabPage = this.tabControl1.TabPages[this.tabControl1.SelectedIndex];

            this.m_cGridView = (DataGridView)this.m_cTabPage.Tag;
            this.m_CurrentMassPointData = (TMassPointsData)this.m_cGridView.Tag;

            // The load tab is recognised by its title, which is the list node's PointName.
            if (m_cTabPage.Text == "荷载线")
                this.ShowLoad_PointDataDetail();
            else
                this.ShowST_PointDataDetail();

        }

        //数字排先
        private void dataGridView_ST_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            // Orders the two cells by numeric value and marks the event handled so the grid uses
            // this order.
            double iValue1 = (double)e.CellValue1;
            double iValue2 = (double)e.CellValue2;
            e.SortResult = iValue1.CompareTo(iValue2);
            e.Handled = true;
        }

        /// <summary>
        /// Disposes the designer's components, including the context menu, when disposing.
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
        /// Designer layout: creates the dataset with table SPWY_Table and its seven columns, the
        /// context menu with the Excel save and display-settings items, and the tab control whose
        /// tabPage1 holds dataGridView_ST; it also wires the Shown, FormClosing, menu click and tab
        /// selection handlers, and gives both the tab control and the grid the context menu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SPWY_MasssPointDataDetailForm));
            this.SPWY_MassdataSet = new System.Data.DataSet();
            this.dataTable1 = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dataColumn3 = new System.Data.DataColumn();
            this.dataColumn4 = new System.Data.DataColumn();
            this.dataColumn5 = new System.Data.DataColumn();
            this.dataColumn6 = new System.Data.DataColumn();
            this.dataColumn7 = new System.Data.DataColumn();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SaveData = new System.Windows.Forms.ToolStripMenuItem();
            this.SetDisplay = new System.Windows.Forms.ToolStripMenuItem();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.dataGridView_ST = new System.Windows.Forms.DataGridView();
            this.日期DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.累计时间DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.水平位移DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.本期水平位移DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.累计水平位移DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.本期水平位移速度DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.累计水平位移速度DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.SPWY_MassdataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_ST)).BeginInit();
            this.SuspendLayout();
            // 
            // SPWY_MassdataSet
            // 
            this.SPWY_MassdataSet.DataSetName = "NewDataSet";
            this.SPWY_MassdataSet.Tables.AddRange(new System.Data.DataTable[] {
            this.dataTable1});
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
            this.dataColumn7});
            this.dataTable1.TableName = "SPWY_Table";
            // 
            // dataColumn1
            // 
            this.dataColumn1.ColumnName = "日期";
            // 
            // dataColumn2
            // 
            this.dataColumn2.ColumnName = "累计时间";
            // 
            // dataColumn3
            // 
            this.dataColumn3.ColumnName = "水平位移";
            // 
            // dataColumn4
            // 
            this.dataColumn4.ColumnName = "本期水平位移";
            // 
            // dataColumn5
            // 
            this.dataColumn5.ColumnName = "累计水平位移";
            // 
            // dataColumn6
            // 
            this.dataColumn6.Caption = "本期水平位移速度";
            this.dataColumn6.ColumnName = "本期水平位移速度";
            // 
            // dataColumn7
            // 
            this.dataColumn7.ColumnName = "累计水平位移速度";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SaveData,
            this.SetDisplay});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(197, 48);
            // 
            // SaveData
            // 
            this.SaveData.Name = "SaveData";
            this.SaveData.Size = new System.Drawing.Size(196, 22);
            this.SaveData.Text = "保存为Excel(*.xls)格式";
            this.SaveData.Click += new System.EventHandler(this.SaveData_Click);
            // 
            // SetDisplay
            // 
            this.SetDisplay.Name = "SetDisplay";
            this.SetDisplay.Size = new System.Drawing.Size(196, 22);
            this.SetDisplay.Text = "设置显示属性";
            this.SetDisplay.Click += new System.EventHandler(this.SetDisplay_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.ContextMenuStrip = this.contextMenuStrip1;
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(768, 420);
            this.tabControl1.TabIndex = 1;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.dataGridView_ST);
            this.tabPage1.Location = new System.Drawing.Point(4, 26);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(760, 390);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "tabPage1";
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
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView_ST.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView_ST.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_ST.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.日期DataGridViewTextBoxColumn,
            this.累计时间DataGridViewTextBoxColumn,
            this.水平位移DataGridViewTextBoxColumn,
            this.本期水平位移DataGridViewTextBoxColumn,
            this.累计水平位移DataGridViewTextBoxColumn,
            this.本期水平位移速度DataGridViewTextBoxColumn,
            this.累计水平位移速度DataGridViewTextBoxColumn});
            this.dataGridView_ST.ContextMenuStrip = this.contextMenuStrip1;
            this.dataGridView_ST.DataMember = "SPWY_Table";
            this.dataGridView_ST.DataSource = this.SPWY_MassdataSet;
            this.dataGridView_ST.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView_ST.Location = new System.Drawing.Point(3, 3);
            this.dataGridView_ST.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dataGridView_ST.Name = "dataGridView_ST";
            this.dataGridView_ST.RowHeadersWidth = 50;
            this.dataGridView_ST.RowTemplate.Height = 23;
            this.dataGridView_ST.Size = new System.Drawing.Size(754, 384);
            this.dataGridView_ST.TabIndex = 1;
            this.dataGridView_ST.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.dataGridView_ST_SortCompare);
            // 
            // 日期DataGridViewTextBoxColumn
            // 
            this.日期DataGridViewTextBoxColumn.DataPropertyName = "日期";
            this.日期DataGridViewTextBoxColumn.HeaderText = "日期";
            this.日期DataGridViewTextBoxColumn.Name = "日期DataGridViewTextBoxColumn";
            // 
            // 累计时间DataGridViewTextBoxColumn
            // 
            this.累计时间DataGridViewTextBoxColumn.DataPropertyName = "累计时间";
            this.累计时间DataGridViewTextBoxColumn.HeaderText = "累计时间";
            this.累计时间DataGridViewTextBoxColumn.Name = "累计时间DataGridViewTextBoxColumn";
            // 
            // 水平位移DataGridViewTextBoxColumn
            // 
            this.水平位移DataGridViewTextBoxColumn.DataPropertyName = "水平位移";
            this.水平位移DataGridViewTextBoxColumn.HeaderText = "水平位移";
            this.水平位移DataGridViewTextBoxColumn.Name = "水平位移DataGridViewTextBoxColumn";
            // 
            // 本期水平位移DataGridViewTextBoxColumn
            // 
            this.本期水平位移DataGridViewTextBoxColumn.DataPropertyName = "本期水平位移";
            this.本期水平位移DataGridViewTextBoxColumn.HeaderText = "本期水平位移";
            this.本期水平位移DataGridViewTextBoxColumn.Name = "本期水平位移DataGridViewTextBoxColumn";
            // 
            // 累计水平位移DataGridViewTextBoxColumn
            // 
            this.累计水平位移DataGridViewTextBoxColumn.DataPropertyName = "累计水平位移";
            this.累计水平位移DataGridViewTextBoxColumn.HeaderText = "累计水平位移";
            this.累计水平位移DataGridViewTextBoxColumn.Name = "累计水平位移DataGridViewTextBoxColumn";
            // 
            // 本期水平位移速度DataGridViewTextBoxColumn
            // 
            this.本期水平位移速度DataGridViewTextBoxColumn.DataPropertyName = "本期水平位移速度";
            this.本期水平位移速度DataGridViewTextBoxColumn.HeaderText = "本期水平位移速度";
            this.本期水平位移速度DataGridViewTextBoxColumn.Name = "本期水平位移速度DataGridViewTextBoxColumn";
            // 
            // 累计水平位移速度DataGridViewTextBoxColumn
            // 
            this.累计水平位移速度DataGridViewTextBoxColumn.DataPropertyName = "累计水平位移速度";
            this.累计水平位移速度DataGridViewTextBoxColumn.HeaderText = "累计水平位移速度";
            this.累计水平位移速度DataGridViewTextBoxColumn.Name = "累计水平位移速度DataGridViewTextBoxColumn";
            // 
            // SPWY_MasssPointDataDetailForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(768, 420);
            this.Controls.Add(this.tabControl1);
            this.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MinimizeBox = false;
            this.Name = "SPWY_MasssPointDataDetailForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "水平位移点原始绘图数据";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ST_PointDataDetailForm_FormClosing);
            this.Shown += new System.EventHandler(this.ST_PointDataDetailForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.SPWY_MassdataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_ST)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
