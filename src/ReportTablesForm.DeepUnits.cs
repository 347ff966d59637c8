/*
 * Appends bracketed unit labels, chosen by the report configuration's unit indices, to header
 * cells of a report worksheet.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.OleDb;

using Word = Microsoft.Office.Interop.Word;
using Excel = Microsoft.Office.Interop.Excel;

namespace Settlement10x
{
    public partial class ReportTablesForm : Form
    {

        #region AddTabelDataUnit_SCWY2
        private void AddTabelDataUnit_SCWY2(Excel.Worksheet Sheet)
        {
            // Row 10, column 1 is overwritten with the bracketed unit alone.
            Sheet.Cells[ /*行*/10, /*列*/1] = "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSDUnit] + ")";//4.4填挖高度，《5.1》

            Excel.Range xlRange;
            // Columns 2 and 3 take the height unit; each cell's current text is read and the
            // suffix appended, so a repeated call appends it again.
            for (int col = 2; col < 4; col++)
            {
                xlRange = Sheet.get_Range(m_pFun.IntToExcelStr(col) + "9", m_pFun.m_objOpt);
                Sheet.Cells[9, col] = xlRange.Value + "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpHeightUnit] + ")";
            }

            // Columns 4 and 6 take the settlement unit; column 5 is left unchanged.
            xlRange = Sheet.get_Range(m_pFun.IntToExcelStr(4) + "9", m_pFun.m_objOpt);
            Sheet.Cells[ 9,  4] = xlRange.Value + "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";

            xlRange = Sheet.get_Range(m_pFun.IntToExcelStr(6) + "9", m_pFun.m_objOpt);
            Sheet.Cells[ 9,  6] = xlRange.Value + "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
        }
        #endregion
    }
}
