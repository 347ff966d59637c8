/*
 * Writes unit suffixes into fixed header cells of an Excel report worksheet, each taken from
 * m_pFun.charUnit indexed by a unit setting in m_RpCfg.ThisCfg. Cell positions are hard-coded per
 * sheet layout, so moved template headers need matching edits.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Core;
using Excel = Microsoft.Office.Interop.Excel;
namespace Settlement10x
{
    public partial class ReportTablesForm : Form
    { 
        private void AddTabelDataUnit_SPWY2(Excel.Worksheet Sheet)
        {
            Range MyCell = (Range)((_Worksheet)Sheet).get_Range(m_pFun.IntToExcelStr(2) + "10", m_pFun.m_objOpt);
            // Column 2 takes the height unit, while column 3 and row 11 take the settle unit.
            Sheet.Cells[10, 2] = "沉降量 " + "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpHeightUnit] + ")";
            MyCell = (Range)((_Worksheet)Sheet).get_Range(m_pFun.IntToExcelStr(3) + "10", m_pFun.m_objOpt);
            Sheet.Cells[10, 3] = "变形速率" + "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
            for (int j = 5; j < 7; j++)
                Sheet.Cells[11, j] = "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
        }
        private void AddTabelDataUnit_SPWY_ZB_2(Excel.Worksheet Sheet)
        {
            Range MyCell = (Range)((_Worksheet)Sheet).get_Range(m_pFun.IntToExcelStr(2) + "10", m_pFun.m_objOpt);
            // Unlike AddTabelDataUnit_SPWY2, both row-10 labels use the settle unit.
            Sheet.Cells[10, 2] = "本次沉降量 " + "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
            MyCell = (Range)((_Worksheet)Sheet).get_Range(m_pFun.IntToExcelStr(3) + "10", m_pFun.m_objOpt);
            Sheet.Cells[10, 3] = "累计沉降量" + "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
            for (int j = 5; j < 7; j++)
                Sheet.Cells[11, j] = "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
        }
        private void AddTabelDataUnit_SPWY3(Excel.Worksheet Sheet)
        {
            // i takes 0, 4, 8, 12, labelling four four-column blocks in row 9: columns 2, 4, 5,
            // then 6, 8, 9, up to 14, 16, 17.
            for (int i = 0; i < 16; i = i + 4)
            {
                Sheet.Cells[9, 2 + i] = "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpHeightUnit] + ")";
                Sheet.Cells[9, 4 + i] = "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                Sheet.Cells[9, 5 + i] = "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
            }
 
        }
    }
}
