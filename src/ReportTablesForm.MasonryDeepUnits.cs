/*
 * Appends unit labels in parentheses to header cells of the report worksheets, reading each cell's
 * current text and writing it back with the unit added. Units come from indexing m_pFun.charUnit
 * with the report configuration's unit settings. Calling a method twice on one sheet appends the
 * units twice.
 */
using System;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Excel = Microsoft.Office.Interop.Excel;


namespace Settlement10x
{
    public partial class ReportTablesForm : Form
    {
        private void AddTabelDataUnit_ST21(Excel.Worksheet Sheet)
        {
            Excel.Range xlRange;

            xlRange = (Excel.Range)(Sheet.get_Range("B5", m_pFun.m_objOpt));
            // If B5 holds "H" and the selected charUnit entry is "m", B5 becomes "H(m)".
            Sheet.Cells[5, 2] = (xlRange.Value + "(") + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpHeightUnit] + ")";
            xlRange = (Excel.Range)(Sheet.get_Range("E5", m_pFun.m_objOpt));
            Sheet.Cells[5, 5] = (xlRange.Value + "(") + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
            // Only columns 7 and 8 get the speed unit.
            for (int n = 7; n < 9; n++)
            {
                xlRange = (Excel.Range)(Sheet.get_Range(m_pFun.IntToExcelStr(n) + "5", m_pFun.m_objOpt));
                Sheet.Cells[5, n] = (xlRange.Value + "(") + m_cSpeedUnit + ")";
            }
        }

        private void AddTabelDataUnit_SCWY1(Excel.Worksheet Sheet)
        {
            Excel.Range xlRange;

            // A7 is overwritten with the bare unit, so any earlier text there is lost.
            Sheet.Cells[7, 1] = "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSDUnit] + ")";
            // Columns 2 to 4 take the height unit.
            for (int n = 2; n < 5; n++)
            {
                xlRange = (Excel.Range)(Sheet.get_Range(m_pFun.IntToExcelStr(n) + "7", m_pFun.m_objOpt));
                Sheet.Cells[7, n] = (xlRange.Value + "(") + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpHeightUnit] + ")";
            }
            xlRange = (Excel.Range)(Sheet.get_Range(m_pFun.IntToExcelStr(5) + "7", m_pFun.m_objOpt));
            Sheet.Cells[7, 5] = (xlRange.Value + "(") + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
            xlRange = (Excel.Range)(Sheet.get_Range(m_pFun.IntToExcelStr(6) + "7", m_pFun.m_objOpt));
            Sheet.Cells[7, 6] = (xlRange.Value + "(") + m_cSpeedUnit + ")";
        }
    }
}
