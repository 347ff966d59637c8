/*
 * Fills a read-only grid with one point's observation records, and can export that grid to an
 * Excel file. When the form is shown, ShowST_PointDataDetail sets the column headings for the
 * chosen map type and unit settings. It then walks the point's linked list of records, first to
 * find a base record and then to add one row per record in the requested period range. The Excel
 * export and the display-settings dialog both work from this grid and m_cRpCfg, and the dialog
 * rebuilds the grid when it closes with OK. Closing the form disposes the data set and passes the
 * Excel instance to QuitExcel.
 */
using Excel = Microsoft.Office.Interop.Excel;
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;

namespace Settlement10x
{
    public partial class ZCZL_PointDataDetailForm : Form
    {
        /// <summary>
        /// Kept across exports: passed back into GetExcel on each save and handed to QuitExcel when
        /// the form closes.
        /// </summary>
        private Excel.Application m_Excel = null;
        private Excel.Workbook m_ExcelBook = null;

        /// <summary>
        /// Set by the caller; used as the save dialog's title and default name and as the sheet
        /// title.
        /// </summary>
        public  string m_cDataFileName;            //数据文件名
        public  string m_cSheetName;            //表名

        /// <summary>
        /// Only used to clear bSTDataSaved after the display settings are changed.
        /// </summary>
        public TSettlementData m_cSTPjsData = null;
        public TSettlementPointData m_pPointData;
        public SysConfig   m_pSysconfig;
        public int m_iMapType;
        private Building m_cTCB;
        /// <summary>
        /// m_iStart is the TimesN of the base record that cumulative values and elapsed time are
        /// measured from; m_iFrom and m_iTo bound, inclusively, which TimesN values become rows.
        /// </summary>
        private int m_iStart, m_iFrom, m_iTo;

        /// <summary>
        /// Supplies the unit indices and decimal counts used for headings and formatting; also
        /// handed to the display-settings dialog.
        /// </summary>
        private SysCfgRP m_cRpCfg = null;
        private TFunctions m_cFun = new TFunctions();

        public ZCZL_PointDataDetailForm(TSettlementData cSTPjsData, Building cTCB, SysConfig pSysconfig, TSettlementPointData pPointData,
            int iMapType, int iStart, int iFrom, int iTo)
        {
            m_cSTPjsData = cSTPjsData;
            m_pSysconfig = pSysconfig;
            m_pPointData = pPointData;
            m_cTCB = cTCB;
            m_iMapType = iMapType;
            m_iStart = iStart;
            m_iFrom = iFrom;
            m_iTo = iTo;
            // Read before InitializeComponent, so the config exists before the Shown handler first
            // fills the grid.
            m_cRpCfg = m_cFun.GetRpSysConfig(m_pSysconfig, 12, 0);

            InitializeComponent();
        }

        private void SaveData_Click(object sender, EventArgs e)
        {
            saveFileDialog1.DefaultExt = "xls";
            saveFileDialog1.Filter = "Excel文件(*.xls)|*.xls";
            saveFileDialog1.Title = "保存" + m_cDataFileName;
            saveFileDialog1.FileName = m_cDataFileName;
            // Nothing happens if the dialog is cancelled or GetExcel returns null.
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                m_Excel = m_cFun.GetExcel(m_Excel);
                if (m_Excel == null)
                    return;

                m_ExcelBook = m_cFun.GetBooks(m_Excel, saveFileDialog1.FileName);
                Excel.Worksheet sheet = m_cFun.GetSheet(m_ExcelBook, m_cSheetName);
                // Title, header and cells are copied from the grid, so the sheet mirrors the
                // current headings and formatted text.
                m_cFun.SetSheetTitel(dataGridView_ZCZL, 0, dataGridView_ZCZL.ColumnCount, m_cDataFileName, sheet, 1, 1, false, Excel.XlHAlign.xlHAlignCenter);
                m_cFun.SetSheetHeader(dataGridView_ZCZL, 0, dataGridView_ZCZL.ColumnCount, sheet, 1, 2, false);
                m_cFun.SetSheetCells(dataGridView_ZCZL, 0, dataGridView_ZCZL.ColumnCount, 0, dataGridView_ZCZL.RowCount, sheet, 1, 3, false, 0);
                m_cFun.BookSaveAs(saveFileDialog1.FileName, m_ExcelBook);
                m_Excel.Visible = true;
            }
        }

        private void ST_PointDataDetailForm_Shown(object sender, EventArgs e)
        {
            ShowST_PointDataDetail();
        }
        /// <summary>
        /// Rebuilds the whole table; called on Shown and again after display settings change.
        /// </summary>
        private void ShowST_PointDataDetail()
        {
            TSettlementPointData pData0 = null, pData;
            DataRow ZCZL_row;
            double[] fUnit = new double[1];
            double speed;
            string unit;
            int i, j, iSDAYS = 0;
            int iDateTimesType = m_cFun.GetDateTimeType(m_cRpCfg,m_cTCB.BuildingTimesDate);
            // iTimesUnitType is used 1-based, as charTimesUnit is indexed with iTimesUnitType - 1.
            int iTimesUnitType = m_cFun.GetTimesUnitType(m_cRpCfg, m_cTCB.BuildingTimesDate);

            dataGridView_ZCZL.ReadOnly = false;
            // Clearing first keeps a rebuild from appending a second copy of the rows.
            ZCZL_dataSet.Tables[0].Clear();
            dataGridView_ZCZL.TopLeftHeaderCell.Value = "行号";
            dataGridView_ZCZL.Columns[0].HeaderText = "[期号] 观测日期";
            dataGridView_ZCZL.Columns[1].HeaderText = "累计时间(" + m_cFun.charTimesUnit[iTimesUnitType - 1] + ")";
            switch (m_iMapType)
            {
                case 0:  //点列图
                    dataGridView_ZCZL.Columns[2].HeaderText = "支撑轴力(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpHeightUnit] + ")";
                    dataGridView_ZCZL.Columns[3].HeaderText = "本期支撑轴力变化(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                    dataGridView_ZCZL.Columns[4].HeaderText = "累计支撑轴力变化(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                    // GetSpeedUnit returns the speed label and is handed fUnit, whose first
                    // element later scales every speed.
                    unit = m_cFun.GetSpeedUnit(m_cRpCfg.ThisCfg.m_iRpSpeedUnit, m_cRpCfg.ThisCfg.m_iRpSettleUnit, fUnit);
                    dataGridView_ZCZL.Columns[5].HeaderText = "本期支撑轴力变化速度(" + unit + ")";
                    dataGridView_ZCZL.Columns[6].HeaderText = "累计支撑轴力变化速度(" + unit + ")";
                    break;
                case 1: //相对图
                    dataGridView_ZCZL.Columns[2].HeaderText = "支撑轴力(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpHeightUnit] + ")";
                    dataGridView_ZCZL.Columns[3].HeaderText = "本期支撑轴力差(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                    dataGridView_ZCZL.Columns[4].HeaderText = "累计支撑轴力差(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                    unit = m_cFun.GetSpeedUnit(m_cRpCfg.ThisCfg.m_iRpSpeedUnit, m_cRpCfg.ThisCfg.m_iRpSettleUnit, fUnit);
                    dataGridView_ZCZL.Columns[5].HeaderText = "本期支撑轴力差速度(" + unit + ")";
                    dataGridView_ZCZL.Columns[6].HeaderText = "累计支撑轴力差速度(" + unit + ")";
                    break;
                case 2: //平均图
                    dataGridView_ZCZL.Columns[2].HeaderText = "平均支撑轴力(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpHeightUnit] + ")";
                    dataGridView_ZCZL.Columns[3].HeaderText = "本期平均支撑轴力变化(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                    dataGridView_ZCZL.Columns[4].HeaderText = "平均累计支撑轴力变化(" + m_cFun.charUnit[m_cRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                    unit = m_cFun.GetSpeedUnit(m_cRpCfg.ThisCfg.m_iRpSpeedUnit, m_cRpCfg.ThisCfg.m_iRpSettleUnit, fUnit);
                    dataGridView_ZCZL.Columns[5].HeaderText = "本期平均支撑轴力变化速度(" + unit + ")";
                    dataGridView_ZCZL.Columns[6].HeaderText = "平均累计支撑轴力变化速度(" + unit + ")";
                    break;
            }
            // Finds the base record, skipping the list's head node. If no record has TimesN equal
            // to m_iStart, pData0 ends null and no rows are added.
            iSDAYS = 0;
            j = -1;
            pData0 = m_pPointData.Next;
            while (true)
            {
                if (pData0 == null)
                    break;
                iSDAYS = pData0.ThisData.Days;
                j = pData0.ThisData.TimesN;
                if (pData0.ThisData.TimesN == m_iStart)
                    break;
                pData0 = pData0.Next;
            }

            // The second walk starts at the base record itself, so the base appears as a row when
            // its TimesN is inside [m_iFrom, m_iTo].
            i = -1;
            pData = pData0;
            while (true)
            {
                if (pData == null)
                    break;
                if (pData.ThisData.TimesN >= m_iFrom && pData.ThisData.TimesN <= m_iTo)
                {
                    ZCZL_row = ZCZL_dataSet.Tables[0].NewRow();
                    ZCZL_dataSet.Tables[0].Rows.Add(ZCZL_row);
                    i++;
                    // Relies on the bound grid gaining a row as each table row is added, so grid
                    // row i matches table row i.
                    dataGridView_ZCZL.Rows[i].Cells[0].Tag = pData;
                    // For example, TimesN 5 gives the prefix "[05] ".
                    ZCZL_row[0] = "[" + pData.ThisData.TimesN.ToString("d2") + "] " + m_cFun.GetTablesDateTime(pData,iDateTimesType);
                    // Elapsed time is measured from the base record, not from the previous row.
                    ZCZL_row[1] = m_cFun.GetTablesTimes(pData.ThisData.Days - pData0.ThisData.Days, m_cRpCfg, iTimesUnitType);
                    ZCZL_row[2] = m_cFun.MyFloatToStr10(pData.ThisData.Height, pData.ThisData.Height, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpHeightUnit], m_cRpCfg.ThisCfg.m_iRpHeightDot);
                    // Per-period change is shown only if the previous record in the list has
                    // TimesN exactly one less. For the base row j equals its own TimesN, so the
                    // difference is 0 and 99999999.0 is passed instead.
                    if (pData.ThisData.TimesN - j == 1)
                        ZCZL_row[3] = m_cFun.MyFloatToStr10(pData.ThisData.ThisXY, pData.ThisData.ThisXY, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSettleDot);
                    else
                        ZCZL_row[3] = m_cFun.MyFloatToStr10(99999999.0, 99999999.0, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSettleDot);
                    // The cumulative column is passed H and H minus the base record's H.
                    ZCZL_row[4] = m_cFun.MyFloatToStr10(pData.ThisData.H, pData.ThisData.H - pData0.ThisData.H, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSettleDot);
                    // Period speed is fUnit[0] * ThisXY / day gap. For example, ThisXY 2 over 4
                    // days with fUnit[0] = 1 gives 0.5. A zero or negative day gap falls to the
                    // 99999999.0 branch instead of dividing.
                    if (pData.ThisData.TimesN - j == 1 && pData.ThisData.Days - iSDAYS > 0)
                    {
                        speed = fUnit[0] * pData.ThisData.ThisXY / (pData.ThisData.Days - iSDAYS);
                        ZCZL_row[5] = m_cFun.MyFloatToStr10(speed, speed, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSpeedDot);
                    }
                    else
                        ZCZL_row[5] = m_cFun.MyFloatToStr10(99999999.0, 99999999.0, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSpeedDot);
                    // Cumulative speed is the change since base over the days since base; the base
                    // row has 0 days and takes the 99999999.0 branch.
                    if (pData.ThisData.Days - pData0.ThisData.Days > 0)
                    {
                        speed = fUnit[0] * (pData.ThisData.H - pData0.ThisData.H) / (pData.ThisData.Days - pData0.ThisData.Days);
                        ZCZL_row[6] = m_cFun.MyFloatToStr10(speed, speed, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSpeedDot);
                    }
                    else
                        ZCZL_row[6] = m_cFun.MyFloatToStr10(99999999.0, 99999999.0, m_cFun.fUnitParameter[m_cRpCfg.ThisCfg.m_iRpSettleUnit], m_cRpCfg.ThisCfg.m_iRpSpeedDot);
                }
                // Updated for every record, in range or not, so "previous" always means the
                // previous record in the list, not the previous row shown.
                iSDAYS = pData.ThisData.Days;
                j = pData.ThisData.TimesN;
                pData = pData.Next;
            }
            dataGridView_ZCZL.ReadOnly = true;
        }

        private void ST_PointDataDetailForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            ZCZL_dataSet.Dispose();
            m_Excel = m_cFun.QuitExcel(m_Excel);
        }

        private void SetDisplay_Click(object sender, EventArgs e)
        {
            // The dialog receives m_cRpCfg. On OK, the project is marked unsaved and the grid is
            // rebuilt with the current settings.
            TCustomIQTabDisplayForm DlgST_DisplayForm = new TCustomIQTabDisplayForm(m_cRpCfg, null, 1);
            DlgST_DisplayForm.ShowDialog();
            if (DlgST_DisplayForm.DialogResult == DialogResult.OK)
            {
                m_cSTPjsData.bSTDataSaved = false;
                ShowST_PointDataDetail();
            }
            DlgST_DisplayForm.Dispose();
        }

        /// <summary>
        /// Draws a 1-based, two-digit row number ("01", "02", …) right-aligned in the row header,
        /// inset 4 pixels from its right edge.
        /// </summary>
        private void dataGridView_ST_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            Rectangle rectangle = new Rectangle(e.RowBounds.Location.X, e.RowBounds.Location.Y, dataGridView_ZCZL.RowHeadersWidth - 4, e.RowBounds.Height);
            TextRenderer.DrawText(e.Graphics, (e.RowIndex +1).ToString("d2"), dataGridView_ZCZL.RowHeadersDefaultCellStyle.Font, rectangle, dataGridView_ZCZL.RowHeadersDefaultCellStyle.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
        }

        /// <summary>
        /// Compares both cells as doubles and sets Handled so the grid's default comparison is
        /// skipped.
        /// </summary>
        private void dataGridView_ST_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            double temp1 = (double)e.CellValue1;
            double temp2 = (double)e.CellValue2;
            e.SortResult = temp1.CompareTo(temp2);
            e.Handled = true;
        }
    }
}
