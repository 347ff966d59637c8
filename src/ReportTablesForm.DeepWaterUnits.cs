using System;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Excel = Microsoft.Office.Interop.Excel;

namespace Settlement10x
{
	public partial class ReportTablesForm : Form 
	{
        /// <summary>
        /// Appends a bracketed unit label to the existing header text in row 7, columns 1 to 4:
        /// column 1 takes the unit chosen by m_iRpSDUnit, columns 2 and 3 the settlement unit,
        /// column 4 m_cSpeedUnit. Each call appends again, so running it twice on one sheet doubles
        /// the suffix.
        /// </summary>
        private void AddTabelDataUnit_SCWY3(Excel.Worksheet Sheet)
        {
            Excel.Range rg1 = Sheet.get_Range(m_pFun.IntToExcelStr(1) + "7", m_pFun.m_objOpt);
            Sheet.Cells[7, 1] = rg1.get_Value(System.Reflection.Missing.Value) + "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSDUnit] + ")";

            rg1 = Sheet.get_Range(m_pFun.IntToExcelStr(2)+ "7", m_pFun.m_objOpt);
            Sheet.Cells[7, 2] = rg1.get_Value(System.Reflection.Missing.Value) + "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";

            rg1 = Sheet.get_Range(m_pFun.IntToExcelStr(3)+ "7", m_pFun.m_objOpt);
                Sheet.Cells[7, 3] = rg1.get_Value(System.Reflection.Missing.Value) + "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";

            rg1 = Sheet.get_Range(m_pFun.IntToExcelStr(4)+ "7", m_pFun.m_objOpt);
                Sheet.Cells[7, 4] = rg1.get_Value(System.Reflection.Missing.Value) + "(" + m_cSpeedUnit + ")";
        }
        
        private void AddTabelDataUnit_SW1(Excel.Worksheet Sheet)
        {
            // Four passes (i = 0, 3, 6, 9) fill columns 2 to 13 of row 8 in groups of three,
            // height then two settlement units; for example, i = 3 writes columns 5, 6 and 7.
            // These cells are overwritten, not appended to.
            for (int i = 0; i < 12; i = i + 3)
            {
                Sheet.Cells[8, i + 2] = "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpHeightUnit] + ")";
                Sheet.Cells[8, i + 3] = "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                Sheet.Cells[8, i + 4] = "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
            }
        }
        
        private void AddTabelDataUnit_SW2(Excel.Worksheet Sheet)
        {
            Excel.Range rg1;

            rg1 = Sheet.get_Range(m_pFun.IntToExcelStr(2)+"8", m_pFun.m_objOpt);
            Sheet.Cells[8, 2] = rg1.get_Value(System.Reflection.Missing.Value) + "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpHeightUnit] + ")";

            // Columns 3 and 4 keep their header text and gain the settlement unit, matching column
            // 2's height unit above.
            for (int i = 3; i < 5; i++)
            {
                rg1 = Sheet.get_Range(m_pFun.IntToExcelStr(i)+"8", m_pFun.m_objOpt);
                Sheet.Cells[8, i] = rg1.get_Value(System.Reflection.Missing.Value) + "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
            }
        }
	}
}
