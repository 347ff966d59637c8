/*
 * Appends a parenthesised unit label to row-10 header cells: the configured height unit on column
 * 2, the settlement unit on columns 4 and 5.
 */
using System;
using System.Windows.Forms;
using MySql.Data;
using MySql.Data.MySqlClient;
using System.Runtime;
using Excel = Microsoft.Office.Interop.Excel;




namespace Settlement10x
{
    public partial class ReportTablesForm : Form
    {
        private void AddTabelDataUnit_SPWY4(Excel.Worksheet Sheet)
        {
            Excel.Range range;
            range = (Excel.Range)Sheet.Range[m_pFun.IntToExcelStr(2) + "10", m_pFun.m_objOpt];
            // Each call appends another suffix to the existing text.
            Sheet.Cells[10, 2] = range.Value + "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpHeightUnit] + ")";

            // Column 3 is skipped.
            for (int i = 4; i < 6; i++)
            {
                range = (Excel.Range)Sheet.Range[m_pFun.IntToExcelStr(i) + "10", m_pFun.m_objOpt];
                Sheet.Cells[10, i] = range.Value + "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
            }
        }
    }
}
