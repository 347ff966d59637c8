/*
 * Adds a unit label in parentheses to the row-9 column headers of an Excel report sheet. Columns 2
 * to 5 take their units from the form's current report configuration. Columns 6 to 9 take theirs
 * from a second configuration fetched by GetRpSysConfig.
 */
using MySql.Data.MySqlClient;
using Excel = Microsoft.Office.Interop.Excel;

namespace Settlement10x
{
    public partial class ReportTablesForm : System.Windows.Forms.Form
    {
        private void AddTabelDataUnit_SPWY_JL_5(Excel.Worksheet Sheet)
        {
            // Each header is read from its cell and written back with the suffix added, so row 9
            // must already hold header text, and a second call adds a second suffix.
            Excel.Range rgHead = Sheet.get_Range(m_pFun.IntToExcelStr(2) + "9", m_pFun.m_objOpt);
            // charUnit is indexed by the configured unit number, so that number must fall within
            // its range; columns 3 and 4 share the settle unit.
            Sheet.Cells[9, 2] = rgHead.get_Value(System.Reflection.Missing.Value) + "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpHeightUnit] + ")";
            rgHead = Sheet.get_Range(m_pFun.IntToExcelStr(3) + "9", m_pFun.m_objOpt);
            Sheet.Cells[9, 3] = rgHead.get_Value(System.Reflection.Missing.Value) + "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
            rgHead = Sheet.get_Range(m_pFun.IntToExcelStr(4) + "9", m_pFun.m_objOpt);
            Sheet.Cells[9, 4] = rgHead.get_Value(System.Reflection.Missing.Value) + "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
            rgHead = Sheet.get_Range(m_pFun.IntToExcelStr(5) + "9", m_pFun.m_objOpt);
            Sheet.Cells[9, 5] = rgHead.get_Value(System.Reflection.Missing.Value) + "(" + m_cSpeedUnit + ")";
            // Columns 6 to 9 use the configuration returned for arguments 13 and 0 instead of
            // m_RpCfg, and column 9 gets the speed unit text built from that configuration's speed
            // and settle units.
            SysCfgRP m_SpeedRpCfg = m_pFun.GetRpSysConfig(m_cfg, 13, 0);
            double[] dRatio = new double[1];
            string strSpUnit = m_pFun.GetSpeedUnit(m_SpeedRpCfg.ThisCfg.m_iRpSpeedUnit, m_SpeedRpCfg.ThisCfg.m_iRpSettleUnit, dRatio);
            rgHead = Sheet.get_Range(m_pFun.IntToExcelStr(6) + "9", m_pFun.m_objOpt);
            Sheet.Cells[9, 6] = rgHead.get_Value(System.Reflection.Missing.Value) + "(" + m_pFun.charUnit[m_SpeedRpCfg.ThisCfg.m_iRpHeightUnit] + ")";
            rgHead = Sheet.get_Range(m_pFun.IntToExcelStr(7) + "9", m_pFun.m_objOpt);
            Sheet.Cells[9, 7] = rgHead.get_Value(System.Reflection.Missing.Value) + "(" + m_pFun.charUnit[m_SpeedRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
            rgHead = Sheet.get_Range(m_pFun.IntToExcelStr(8) + "9", m_pFun.m_objOpt);
            Sheet.Cells[9, 8] = rgHead.get_Value(System.Reflection.Missing.Value) + "(" + m_pFun.charUnit[m_SpeedRpCfg.ThisCfg.m_iRpSettleUnit] + ")";
            rgHead = Sheet.get_Range(m_pFun.IntToExcelStr(9) + "9", m_pFun.m_objOpt);
            Sheet.Cells[9, 9] = rgHead.get_Value(System.Reflection.Missing.Value) + "(" + strSpUnit + ")";
        }
    }
}
