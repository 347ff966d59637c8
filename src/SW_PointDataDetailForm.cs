/*
 * Shows one point's observation series in a read-only grid and can export it to an Excel workbook.
 * The constructor stores the point's linked list, the building, the configuration and the period
 * numbers, and loads the report configuration before the designer controls exist. When the form is
 * first shown, ShowST_PointDataDetail rebuilds the bound table. The display settings dialog can
 * trigger the same rebuild. The Excel application is kept in m_Excel across saves and is quit only
 * when the form closes.
 */
using Excel = Microsoft.Office.Interop.Excel;
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Settlement10x
{
    public partial class SW_PointDataDetailForm : Form
    {
        // 文件名称（包含目录）
        public string m_cDataFileName;

        // 工作表标签名称（不含工作薄文件名称）
        public string m_cSheetName;

        /// <summary>
        /// List head for the point; reading starts at its Next node, so the head's own data is
        /// never shown.
        /// </summary>
        public TSettlementPointData m_pPointData;

        private Building m_cTCB;
        public SysConfig m_pSysconfig;

        /// <summary>
        /// Period number (TimesN) of the baseline node that cumulative time, change and speed are
        /// measured from.
        /// </summary>
        private int m_iStart;
        /// <summary>
        /// Inclusive lower bound of the TimesN range that gets rows; m_iTo is the upper bound.
        /// </summary>
        private int m_iFrom;
        private int m_iTo;

        /// <summary>
        /// Chooses the header set in ShowST_PointDataDetail: 0, 1 or 2; any other value keeps the
        /// designer headers.
        /// </summary>
        public int m_iMapType;

        public SW_PointDataDetailForm(TSettlementData cSTPjsData, Building cTCB, SysConfig pSysconfig, TSettlementPointData pPointData, int iMapType, int iStart, int iFrom, int iTo)
        {
            this.m_cSTPjsData = cSTPjsData;
            this.m_pSysconfig = pSysconfig;
            this.m_pPointData = pPointData;
            this.m_cTCB = cTCB;
            this.m_iMapType = iMapType;
            this.m_iStart = iStart;
            this.m_iFrom = iFrom;
            this.m_iTo = iTo;

            // 报表相关的系统配置
            this.m_cRpCfg = this.m_cFun.GetRpSysConfig(this.m_pSysconfig, 15, 0);

            this.InitializeComponent();
        }

        /// <summary>
        /// Writes the grid to the chosen file: the title in row 1, the column headers in row 2 and
        /// the data from row 3, all starting at column 1.
        /// </summary>
        private void SaveData_Click(object sender, EventArgs e)
        {
            this.saveFileDialog1.DefaultExt = "xls";
            this.saveFileDialog1.Filter = "Excel文件(*.xls)|*.xls";
            this.saveFileDialog1.Title = "保存" + this.m_cDataFileName;
            this.saveFileDialog1.FileName = this.m_cDataFileName;
            if (this.saveFileDialog1.ShowDialog() == DialogResult.OK)
            {

                // 启动Excel
                this.m_Excel = this.m_cFun.GetExcel(this.m_Excel);
                // Nothing is written if Excel could not be obtained.
                if (this.m_Excel == null)
                    return;

                // 打开工作簿或新建工作簿
                this.m_ExcelBook = this.m_cFun.GetBooks(this.m_Excel, this.saveFileDialog1.FileName);

                // 设置Sheet标题
                Excel.Worksheet m_Sheet = this.m_cFun.GetSheet(this.m_ExcelBook, this.m_cSheetName);

                // 将表格标题写入EXCEL表格
                this.m_cFun.SetSheetTitel(this.dataGridView_SW, 0, this.dataGridView_SW.ColumnCount, this.m_cDataFileName, m_Sheet, 1, 1, false, Excel.XlHAlign.xlHAlignCenter);

                // 将表头标题写入EXCEL表格
                this.m_cFun.SetSheetHeader(this.dataGridView_SW, 0, this.dataGridView_SW.ColumnCount, m_Sheet, 1, 2, false);

                // 将表格数据写入EXCEL表格
                this.m_cFun.SetSheetCells(this.dataGridView_SW, 0, this.dataGridView_SW.ColumnCount, 0, this.dataGridView_SW.RowCount, m_Sheet, 1, 3, false, 0);

                // 更换新文件名后保存工作簿
                this.m_cFun.BookSaveAs(this.saveFileDialog1.FileName, this.m_ExcelBook);

                // 如需要显示Excle应用程序，则将可见性设置为True
                this.m_Excel.Visible = true;
            }
        }

        private void ST_PointDataDetailForm_Shown(object sender, EventArgs e)
        {
            // Runs on Shown, so the grid is already bound to SW_dataSet when rows are added and
            // their cells are tagged.
            this.ShowST_PointDataDetail();
        }

        /// <summary>
        /// Fills SW_Table from the point's list, starting at the baseline node and keeping only
        /// periods between m_iFrom and m_iTo.
        /// </summary>
        private void ShowST_PointDataDetail()
        {
            TSettlementPointData p, p1;
            DataRow dr;
            // Passed to GetSpeedUnit; its first element then scales both speed columns.
            double[] sktmp = new double[1];
            double swTmp;
            string sp;

            // n selects the date format for column 0; n1 selects the time unit, and the header
            // indexes charTimesUnit at n1 - 1.
            int n = this.m_cFun.GetDateTimeType(m_cRpCfg, m_cTCB.BuildingTimesDate);
            int n1 = this.m_cFun.GetTimesUnitType(m_cRpCfg, m_cTCB.BuildingTimesDate);

            // Editing is enabled only while rows are filled and is switched off again at the end.
            this.dataGridView_SW.ReadOnly = false;

            // 显示到新的 Datagridview 行
            this.SW_dataSet.Tables["SW_Table"].Clear();

            this.dataGridView_SW.TopLeftHeaderCell.Value = "行号";

            this.dataGridView_SW.Columns[0].HeaderText = "[期号] 观测日期";
            this.dataGridView_SW.Columns[1].HeaderText = "累计时间(" + this.m_cFun.charTimesUnit[n1 - 1] + ")";
            switch (this.m_iMapType)
            {
                case 0: //水位
                    this.dataGridView_SW.Columns[2].HeaderText = "水 位(" + this.m_cFun.charUnit[this.m_cRpCfg.ThisCfg.m_iRpHeightUnit] + ")";
                    this.dataGridView_SW.Columns[3].HeaderText = "本期水位变化(" + this.m_cFun.charUnit[this.m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                    this.dataGridView_SW.Columns[4].HeaderText = "累计水位变化(" + this.m_cFun.charUnit[this.m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                    sp = this.m_cFun.GetSpeedUnit(this.m_cRpCfg.ThisCfg.m_iRpSpeedUnit, this.m_cRpCfg.ThisCfg.m_iRpSettleUnit, sktmp);
                    this.dataGridView_SW.Columns[5].HeaderText = "本期水位变化速度(" + sp + ")";
                    this.dataGridView_SW.Columns[6].HeaderText = "累计水位变化速度(" + sp + ")";
                    break;
                case 1: //高差
                    this.dataGridView_SW.Columns[2].HeaderText = "高  差(" + this.m_cFun.charUnit[this.m_cRpCfg.ThisCfg.m_iRpHeightUnit] + ")";
                    this.dataGridView_SW.Columns[3].HeaderText = "本期沉降差(" + this.m_cFun.charUnit[this.m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                    this.dataGridView_SW.Columns[4].HeaderText = "累计沉降差(" + this.m_cFun.charUnit[this.m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                    sp = this.m_cFun.GetSpeedUnit(this.m_cRpCfg.ThisCfg.m_iRpSpeedUnit, this.m_cRpCfg.ThisCfg.m_iRpSettleUnit, sktmp);
                    this.dataGridView_SW.Columns[5].HeaderText = "本期沉降差速度(" + sp + ")";
                    this.dataGridView_SW.Columns[6].HeaderText = "累计沉降差速度(" + sp + ")";
                    break;
                case 2: //平均水位
                    this.dataGridView_SW.Columns[2].HeaderText = "平均水位(" + this.m_cFun.charUnit[this.m_cRpCfg.ThisCfg.m_iRpHeightUnit] + ")";
                    this.dataGridView_SW.Columns[3].HeaderText = "本期平均水位变化(" + this.m_cFun.charUnit[this.m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                    this.dataGridView_SW.Columns[4].HeaderText = "平均累计水位变化(" + this.m_cFun.charUnit[this.m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                    sp = this.m_cFun.GetSpeedUnit(this.m_cRpCfg.ThisCfg.m_iRpSpeedUnit, this.m_cRpCfg.ThisCfg.m_iRpSettleUnit, sktmp);
                    this.dataGridView_SW.Columns[5].HeaderText = "本期平均水位变化速度(" + sp + ")";
                    this.dataGridView_SW.Columns[6].HeaderText = "平均累计水位变化速度(" + sp + ")";
                    break;
            }


            // Finds the baseline node. On a match, n2 and n3 hold that node's own Days and TimesN.
            // If no node matches, p1 ends null and no rows are added.
            int n2 = 0;
            int n3 = -1;
            p1 = this.m_pPointData.Next;
            while (p1 != null)
            {
                n2 = p1.ThisData.Days;
                n3 = p1.ThisData.TimesN;
                if (p1.ThisData.TimesN == this.m_iStart)
                {
                    break;
                }
                p1 = p1.Next;
            }

            // 显示到新的 Datagridview 行
            int n4 = -1;
            // n2 and n3 are updated for every node, including filtered ones, so "previous" always
            // means the preceding list node, not the preceding shown row.
            p = p1;
            while (p != null)
            {
                if (p.ThisData.TimesN >= this.m_iFrom && p.ThisData.TimesN <= this.m_iTo)
                {
                    dr = SW_dataSet.Tables["SW_Table"].NewRow();
                    this.SW_dataSet.Tables["SW_Table"].Rows.Add(dr);

                    // n4 is the index of the row just added; it stays in step with the grid
                    // because the grid is bound to this table.
                    n4++;

                    // Keeps the source node on the row's first cell.
                    this.dataGridView_SW[0, n4].Tag = p;

                    dr[0] = "[" + p.ThisData.TimesN.ToString("d2") + "] " + this.m_cFun.GetTablesDateTime(p, n);
                    // Elapsed days from the baseline; the baseline row itself gives 0.
                    dr[1] = this.m_cFun.GetTablesTimes(p.ThisData.Days - p1.ThisData.Days, this.m_cRpCfg, n1);

                    dr[2] = this.m_cFun.MyFloatToStr10(p.ThisData.Height, p.ThisData.Height / 1000, this.m_cFun.fUnitParameter[this.m_cRpCfg.ThisCfg.m_iRpHeightUnit], this.m_cRpCfg.ThisCfg.m_iRpHeightDot);

                    // 如果测次是连续测次，那么按测次差进行时间分段计算
                    if ((p.ThisData.TimesN - n3) == 1)
                        dr[3] = this.m_cFun.MyFloatToStr10(p.ThisData.ThisXY, p.ThisData.ThisXY / 1000, this.m_cFun.fUnitParameter[this.m_cRpCfg.ThisCfg.m_iRpSettleUnit], this.m_cRpCfg.ThisCfg.m_iRpSettleDot);
                    else
                        dr[3] = this.m_cFun.MyFloatToStr10(99999999, 99999999, this.m_cFun.fUnitParameter[this.m_cRpCfg.ThisCfg.m_iRpSettleUnit], this.m_cRpCfg.ThisCfg.m_iRpSettleDot);

                    // The change is taken against the baseline: H 12 with baseline H 6 passes 6 /
                    // 1000.
                    dr[4] = this.m_cFun.MyFloatToStr10(p.ThisData.H, (p.ThisData.H - p1.ThisData.H) / 1000, this.m_cFun.fUnitParameter[this.m_cRpCfg.ThisCfg.m_iRpSettleUnit], this.m_cRpCfg.ThisCfg.m_iRpSettleDot);

                    // Period speed needs a consecutive period and a nonzero day gap. Example:
                    // ThisXY 3 between day 10 and day 16, scaled by sktmp[0], gives 0.5 per day.
                    if ((p.ThisData.TimesN - n3) == 1 && (p.ThisData.Days - n2) != 0)
                    {
                        swTmp = sktmp[0] * p.ThisData.ThisXY / (p.ThisData.Days - n2);
                        dr[5] = this.m_cFun.MyFloatToStr10(swTmp, swTmp / 1000, this.m_cFun.fUnitParameter[this.m_cRpCfg.ThisCfg.m_iRpSettleUnit], this.m_cRpCfg.ThisCfg.m_iRpSpeedDot);
                    }
                    else
                        dr[5] = this.m_cFun.MyFloatToStr10(99999999, 99999999, this.m_cFun.fUnitParameter[this.m_cRpCfg.ThisCfg.m_iRpSettleUnit], this.m_cRpCfg.ThisCfg.m_iRpSpeedDot);

                    // The baseline row and any row on the same day as the baseline get the fixed
                    // value, which keeps a zero divisor out.
                    if ((p.ThisData.Days - p1.ThisData.Days) > 0)
                    {
                        swTmp = sktmp[0] * (p.ThisData.H - p1.ThisData.H) / (p.ThisData.Days - p1.ThisData.Days);
                        dr[6] = this.m_cFun.MyFloatToStr10(swTmp, swTmp / 1000, this.m_cFun.fUnitParameter[this.m_cRpCfg.ThisCfg.m_iRpSettleUnit], this.m_cRpCfg.ThisCfg.m_iRpSpeedDot);
                    }
                    else
                        dr[6] = this.m_cFun.MyFloatToStr10(99999999, 99999999, this.m_cFun.fUnitParameter[this.m_cRpCfg.ThisCfg.m_iRpSettleUnit], this.m_cRpCfg.ThisCfg.m_iRpSpeedDot);
                }

                n2 = p.ThisData.Days;
                n3 = p.ThisData.TimesN;

                p = p.Next;
            }

            this.dataGridView_SW.ReadOnly = true;
        }
        /// <summary>
        /// Releases the table and quits Excel, keeping the value returned by QuitExcel in m_Excel.
        /// </summary>
        private void ST_PointDataDetailForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.SW_dataSet.Dispose();

            // 释放Excel对象
            this.m_Excel = this.m_cFun.QuitExcel(this.m_Excel);
        }

        /// <summary>
        /// Lets the user edit the report display settings in m_cRpCfg. On OK, the project data is
        /// marked unsaved and the grid is rebuilt with the new units and decimals.
        /// </summary>
        private void SetDisplay_Click(object sender, EventArgs e)
        {

            // 生成对话框
            TCustomIQTabDisplayForm f = new TCustomIQTabDisplayForm(this.m_cRpCfg, null, 1);
            f.ShowDialog();
            if (f.DialogResult == DialogResult.OK)
            {
                this.m_cSTPjsData.bSTDataSaved = false;

                this.ShowST_PointDataDetail();
            }
            f.Dispose();

        }
        /// <summary>
        /// Draws the 1-based row number in two digits, right-aligned in the row header, 4 pixels
        /// short of its edge.
        /// </summary>
        private void dataGridView_ST_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            var headerBounds = new Rectangle(e.RowBounds.Location.X,
            e.RowBounds.Location.Y,
            this.dataGridView_SW.RowHeadersWidth - 4,
            e.RowBounds.Height);
            TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString("d2"),
            this.dataGridView_SW.RowHeadersDefaultCellStyle.Font,
            headerBounds,
            this.dataGridView_SW.RowHeadersDefaultCellStyle.ForeColor,
            TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
        }

        /// <summary>
        /// Compares the two cells as doubles and sets Handled, so the grid's default comparison is
        /// skipped.
        /// </summary>
        private void dataGridView_ST_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            double value1 = (double)e.CellValue1;
            double value2 = (double)e.CellValue2;
            e.SortResult = value1.CompareTo(value2);
            e.Handled = true;
        }

        /// <summary>
        /// Reused by later saves until FormClosing quits it.
        /// </summary>
        private Excel.Application m_Excel = null;
        private Excel.Workbook m_ExcelBook = null;

        /// <summary>
        /// Its bSTDataSaved flag is cleared after display settings change.
        /// </summary>
        public TSettlementData m_cSTPjsData = null;

        private SysCfgRP m_cRpCfg = null;

        /// <summary>
        /// Shared helper for unit tables, number formatting and Excel access.
        /// </summary>
        private TFunctions m_cFun = new TFunctions();
    }
}
