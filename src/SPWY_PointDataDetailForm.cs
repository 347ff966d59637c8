/*
 * Shows the readings behind one point's horizontal displacement chart in a read-only grid, and can
 * export them to an Excel workbook. The constructor stores the project data, building, point
 * readings and round range, then looks up report settings from them. The Shown event builds the
 * table, and the display-settings menu rebuilds it after its dialog is confirmed. Rows come from
 * walking the point's linked readings: the first reading at or after the start round is the
 * baseline for cumulative values, and the previous reading is the baseline for per-round values.
 * Closing the form disposes the data set and hands the Excel instance to QuitExcel.
 */
using Excel = Microsoft.Office.Interop.Excel;
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Settlement10x
{
    /// <summary>
    /// 水平位移过程线的原始绘图数据(单点、两点差或平均), 同 SW_PointDataDetailForm.
    /// </summary>
    public partial class SPWY_PointDataDetailForm : Form
    {
        // 文件名称（包含目录）
        public string m_cDataFileName;

        // 工作表标签名称（不含工作薄文件名称）
        public string m_cSheetName;

        /// <summary>
        /// Head of the point's reading list; its first node is never read, because the walk starts
        /// at its Next.
        /// </summary>
        public TSettlementPointData m_pPointData;
        public SysConfig m_pSysconfig;
        /// <summary>
        /// Its bSTDataSaved flag is cleared when display settings change.
        /// </summary>
        public TSettlementData m_cSTPjsData = null;
        public int m_iMapType;

        private Building m_cTCB;
        private int m_iBuildingPointType;   // 1: 坐标水平位移点, 其他: 距离
        private int m_iPointType;           // 坐标点时: 0-XY坐标 1-X坐标 2-Y坐标
        /// <summary>
        /// Round number of the baseline reading for cumulative time, displacement and speed.
        /// </summary>
        private int m_iStart;
        /// <summary>
        /// m_iFrom and m_iTo bound, inclusive, the rounds that get a row; readings outside them
        /// still move the previous-reading baseline.
        /// </summary>
        private int m_iFrom;
        private int m_iTo;

        /// <summary>
        /// Kept between exports so GetExcel receives the instance from the earlier export, and
        /// released when the form closes.
        /// </summary>
        private Excel.Application m_Excel = null;
        private Excel.Workbook m_ExcelBook = null;
        private SysCfgRP m_cRpCfg = null;
        private TFunctions m_cFun = new TFunctions();

        public SPWY_PointDataDetailForm(TSettlementData cSTPjsData, Building cTCB, SysConfig pSysconfig, int iPointType, TSettlementPointData pPointData, int iMapType, int iStart, int iFrom, int iTo)
        {
            m_cSTPjsData = cSTPjsData;
            m_pSysconfig = pSysconfig;
            m_pPointData = pPointData;
            m_cTCB = cTCB;
            m_iPointType = iPointType;
            m_iMapType = iMapType;
            m_iStart = iStart;
            m_iFrom = iFrom;
            m_iTo = iTo;

            // The point type must be known first, because GetRpSysConfig takes it along with the
            // settings index 11.
            m_iBuildingPointType = m_cFun.GetBuildingsPointType(m_cTCB);
            m_cRpCfg = m_cFun.GetRpSysConfig(m_pSysconfig, 11, m_iBuildingPointType);

            InitializeComponent();
        }

        private void SaveData_Click(object sender, EventArgs e)
        {
            saveFileDialog1.DefaultExt = "xls";
            saveFileDialog1.Filter = "Excel文件(*.xls)|*.xls";
            saveFileDialog1.Title = "保存" + m_cDataFileName;
            saveFileDialog1.FileName = m_cDataFileName;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // Returns without writing anything when GetExcel gives back null.
                m_Excel = m_cFun.GetExcel(m_Excel);
                if (m_Excel == null)
                    return;
                m_ExcelBook = m_cFun.GetBooks(m_Excel, saveFileDialog1.FileName);
                Excel.Worksheet m_Sheet = m_cFun.GetSheet(m_ExcelBook, m_cSheetName);
                // Layout in the sheet: the title goes to row 1, the grid headers to row 2 and the
                // data rows from row 3, all starting at column 1.
                m_cFun.SetSheetTitel(dataGridView_SPWY, 0, dataGridView_SPWY.ColumnCount, m_cDataFileName, m_Sheet, 1, 1, false, Excel.XlHAlign.xlHAlignCenter);
                m_cFun.SetSheetHeader(dataGridView_SPWY, 0, dataGridView_SPWY.ColumnCount, m_Sheet, 1, 2, false);
                m_cFun.SetSheetCells(dataGridView_SPWY, 0, dataGridView_SPWY.ColumnCount, 0, dataGridView_SPWY.RowCount, m_Sheet, 1, 3, false, 0);
                m_cFun.BookSaveAs(saveFileDialog1.FileName, m_ExcelBook);
                // The workbook is saved first, then Excel is made visible so the user sees the
                // result.
                m_Excel.Visible = true;
            }
        }

        private void ST_PointDataDetailForm_Shown(object sender, EventArgs e)
        {
            ShowSPWY_PointDataDetail();
        }

        /// <summary>
        /// Fills the table from the drawn readings, from round m_iFrom to m_iTo, with the change
        /// and speed measured from round m_iStart. A locked reading (bThisS) of a coordinate point
        /// is marked with "*", its XY change taken from the X and Y changes.
        /// </summary>
        private void ShowSPWY_PointDataDetail()
        {
            TSettlementPointData p, p1;
            DataRow dr;
            double[] v = new double[1];
            double fTmp, dDy = 0;
            string sp, cValue, cWY;

            int n = m_cFun.GetDateTimeType(m_cRpCfg, m_cTCB.BuildingTimesDate);
            int n1 = m_cFun.GetTimesUnitType(m_cRpCfg, m_cTCB.BuildingTimesDate);

            dataGridView_SPWY.ReadOnly = false;
            // Clearing first keeps a rebuild from SetDisplay_Click from appending a second copy of
            // the rows.
            SPWY_dataSet.Tables["SPWY_Table"].Clear();
            dataGridView_SPWY.TopLeftHeaderCell.Value = "行号";
            dataGridView_SPWY.Columns[0].HeaderText = "[期号] 观测日期";
            // n1 is used as a one-based index into charTimesUnit, hence the minus one.
            dataGridView_SPWY.Columns[1].HeaderText = "累计时间(" + m_cFun.charTimesUnit[n1 - 1] + ")";

            // 坐标点按XY平面、X、Y方向, 其他按距离
            cWY = m_cFun.GetWYType(m_iPointType, m_iBuildingPointType) + "水平位移";
            // For a point that is not a coordinate point, the text from GetWYType is replaced by
            // plain "水平位移".
            if (m_iBuildingPointType != 1) { cValue = "距 离"; cWY = "水平位移"; }
            else if (m_iPointType == 1) cValue = "X坐标";
            else if (m_iPointType == 2) cValue = "Y坐标";
            else cValue = "XY平面水平位移";
            // GetSpeedUnit receives the one-element array v, and v[0] is used below as the
            // multiplier for every speed value.
            sp = m_cFun.GetSpeedUnit(m_cRpCfg.ThisCfg.m_iRpSpeedUnit, m_cRpCfg.ThisCfg.m_iRpSettleUnit, v);
            string cHUnit = "(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpHeightUnit] + ")";
            string cSUnit = "(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
            switch (m_iMapType)
            {
                case 1: //两点差
                    dataGridView_SPWY.Columns[2].HeaderText = "水平位移差" + cHUnit;
                    dataGridView_SPWY.Columns[3].HeaderText = "本期" + cWY + "差" + cSUnit;
                    dataGridView_SPWY.Columns[4].HeaderText = "累计" + cWY + "差" + cSUnit;
                    dataGridView_SPWY.Columns[5].HeaderText = "本期" + cWY + "差速度(" + sp + ")";
                    dataGridView_SPWY.Columns[6].HeaderText = "累计" + cWY + "差速度(" + sp + ")";
                    break;
                case 2: //平均
                    dataGridView_SPWY.Columns[2].HeaderText = "平均" + cValue.Replace(" ", "") + cHUnit;
                    dataGridView_SPWY.Columns[3].HeaderText = "本期平均" + cWY + cSUnit;
                    dataGridView_SPWY.Columns[4].HeaderText = "平均累计" + cWY + cSUnit;
                    dataGridView_SPWY.Columns[5].HeaderText = "本期平均" + cWY + "速度(" + sp + ")";
                    dataGridView_SPWY.Columns[6].HeaderText = "平均累计" + cWY + "速度(" + sp + ")";
                    break;
                default:
                    dataGridView_SPWY.Columns[2].HeaderText = cValue + cHUnit;
                    dataGridView_SPWY.Columns[3].HeaderText = "本期" + cWY + cSUnit;
                    dataGridView_SPWY.Columns[4].HeaderText = "累计" + cWY + cSUnit;
                    dataGridView_SPWY.Columns[5].HeaderText = "本期" + cWY + "速度(" + sp + ")";
                    dataGridView_SPWY.Columns[6].HeaderText = "累计" + cWY + "速度(" + sp + ")";
                    break;
            }

            // 计算起点: 期号为 m_iStart 的读数
            int iDays = 0, iS = -1;
            // Stops at the first reading whose round is at least m_iStart and leaves iDays and iS
            // set to that reading; if none qualifies, p1 ends as null and the loop below adds no
            // rows.
            for (p1 = m_pPointData.Next; p1 != null; p1 = p1.Next)
            {
                iDays = p1.ThisData.Days;
                iS = p1.ThisData.TimesN;
                if (p1.ThisData.TimesN >= m_iStart) break;
            }

            double fUS = m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit];
            int iRow = -1;
            // iHs, iDays and iS always hold the previous reading, so the first row's per-round
            // cells compare the baseline with itself.
            double iHs = 0;
            for (p = p1; p != null; p = p.Next)
            {
                if (p.ThisData.TimesN >= m_iFrom && p.ThisData.TimesN <= m_iTo)
                {
                    dr = SPWY_dataSet.Tables["SPWY_Table"].NewRow();
                    SPWY_dataSet.Tables["SPWY_Table"].Rows.Add(dr);
                    iRow++;
                    // The table row is added first so that grid row iRow exists before its first
                    // cell is tagged with the reading.
                    dataGridView_SPWY[0, iRow].Tag = p;

                    // Round number padded to two digits, e.g. round 5 gives "[05] " followed by
                    // the date text.
                    dr[0] = "[" + p.ThisData.TimesN.ToString("d2") + "] " + m_cFun.GetTablesDateTime(p, n);
                    dr[1] = m_cFun.GetTablesTimes(p.ThisData.Days - p1.ThisData.Days, m_cRpCfg, n1);
                    dr[2] = m_cFun.MyFloatToStr10(p.ThisData.Height, p.ThisData.Height / 1000, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpHeightUnit], m_cRpCfg.ThisCfg.m_iRpHeightDot);

                    //本期水平位移, 本期是锁定点时以*显示
                    if (p.ThisData.bThisS && p.ThisData.TimesN > iS)
                    {
                        // Coordinate point on the XY plane: change is sqrt(fThisS² + fThisDy²),
                        // e.g. 3 and 4 give 5; otherwise it is this H minus the previous H.
                        if (m_iBuildingPointType == 1 && m_iPointType == 0)
                            dDy = Math.Sqrt(p.ThisData.fThisS * p.ThisData.fThisS + p.ThisData.fThisDy * p.ThisData.fThisDy);
                        else
                            dDy = p.ThisData.H - iHs;
                        dr[3] = "* " + m_cFun.MyFloatToStr10(dDy, dDy / 1000, fUS, m_cRpCfg.ThisCfg.m_iRpSettleDot);
                        fTmp = v[0] * dDy / (p.ThisData.Days - iDays);
                        dr[5] = "* " + m_cFun.MyFloatToStr10(fTmp, fTmp / 1000, fUS, m_cRpCfg.ThisCfg.m_iRpSpeedDot);
                    }
                    else if (p.ThisData.TimesN - iS == 1)
                    {
                        dr[3] = m_cFun.MyFloatToStr10(p.ThisData.ThisXY, p.ThisData.ThisXY / 1000, fUS, m_cRpCfg.ThisCfg.m_iRpSettleDot);
                        fTmp = v[0] * p.ThisData.ThisXY / (p.ThisData.Days - iDays);
                        // Two readings on the same day would divide by zero, so the speed is set
                        // to 99999999 instead.
                        if (p.ThisData.Days == iDays) fTmp = 99999999;
                        dr[5] = m_cFun.MyFloatToStr10(fTmp, fTmp / 1000, fUS, m_cRpCfg.ThisCfg.m_iRpSpeedDot);
                    }
                    else
                    {
                        dr[3] = m_cFun.MyFloatToStr10(99999999, 99999999, fUS, m_cRpCfg.ThisCfg.m_iRpSettleDot);
                        dr[5] = m_cFun.MyFloatToStr10(99999999, 99999999, fUS, m_cRpCfg.ThisCfg.m_iRpSpeedDot);
                    }

                    // Cumulative displacement passes H as the first value and the change since the
                    // baseline reading, divided by 1000, as the second.
                    dr[4] = m_cFun.MyFloatToStr10(p.ThisData.H, (p.ThisData.H - p1.ThisData.H) / 1000, fUS, m_cRpCfg.ThisCfg.m_iRpSettleDot);
                    // Cumulative speed needs time elapsed since the baseline; rows on the
                    // baseline's day get 99999999.
                    if (p.ThisData.Days - p1.ThisData.Days > 0)
                    {
                        fTmp = v[0] * (p.ThisData.H - p1.ThisData.H) / (p.ThisData.Days - p1.ThisData.Days);
                        dr[6] = m_cFun.MyFloatToStr10(fTmp, fTmp / 1000, fUS, m_cRpCfg.ThisCfg.m_iRpSpeedDot);
                    }
                    else
                        dr[6] = m_cFun.MyFloatToStr10(99999999, 99999999, fUS, m_cRpCfg.ThisCfg.m_iRpSpeedDot);
                }
                // Updated for every reading, shown or not, so per-round values always compare with
                // the reading just before.
                iHs = p.ThisData.H;
                iDays = p.ThisData.Days;
                iS = p.ThisData.TimesN;
            }
            dataGridView_SPWY.ReadOnly = true;
        }

        private void ST_PointDataDetailForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            SPWY_dataSet.Dispose();
            // The reference returned by QuitExcel is stored back into m_Excel.
            m_Excel = m_cFun.QuitExcel(m_Excel);
        }

        private void SetDisplay_Click(object sender, EventArgs e)
        {
            TCustomIQTabDisplayForm f = new TCustomIQTabDisplayForm(m_cRpCfg, null, 1);
            f.ShowDialog();
            if (f.DialogResult == DialogResult.OK)
            {
                // Display settings live in the shared report settings, so the project is flagged
                // as unsaved before the table is rebuilt with them.
                m_cSTPjsData.bSTDataSaved = false;
                ShowSPWY_PointDataDetail();
            }
            f.Dispose();
        }

        private void dataGridView_ST_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            // The text box is 4 pixels narrower than the row header, so the right-aligned number
            // keeps a small margin.
            Rectangle headerBounds = new Rectangle(e.RowBounds.Location.X, e.RowBounds.Location.Y, dataGridView_SPWY.RowHeadersWidth - 4, e.RowBounds.Height);
            // Row numbers are one-based and two digits, e.g. row index 0 draws "01".
            TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString("d2"), dataGridView_SPWY.RowHeadersDefaultCellStyle.Font,
                headerBounds, dataGridView_SPWY.RowHeadersDefaultCellStyle.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
        }

        private void dataGridView_ST_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            // Both cell values are unboxed as double and compared as numbers; setting Handled
            // makes the grid use this result instead of its own comparison.
            double value1 = (double)e.CellValue1;
            double value2 = (double)e.CellValue2;
            e.SortResult = value1.CompareTo(value2);
            e.Handled = true;
        }
    }
}
