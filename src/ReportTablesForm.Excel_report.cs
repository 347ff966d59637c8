using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using System.Reflection;
using MySql.Data.MySqlClient;


namespace Settlement10x
{
    public partial class ReportTablesForm : Form
    {

        void AddTabelDataUnit_SPWY_ZB_5(Excel.Worksheet Sheet)
        {
            /////////////////////填加表1的单元表数据
            Excel.Range range = Sheet.get_Range(m_pFun.IntToExcelStr(2) + "9", m_pFun.m_objOpt);
            // Each header is read first and then written back with the suffix, so running this
            // twice on one sheet adds the unit twice: a header H becomes H(u), then H(u)(u).
            Sheet.Cells[9, 2] = range.get_Value(Missing.Value) + "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";

            range = Sheet.get_Range(m_pFun.IntToExcelStr(3) + "9", m_pFun.m_objOpt);
            Sheet.Cells[9, 3] = range.get_Value(Missing.Value) + "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
             
 

            range = Sheet.get_Range(m_pFun.IntToExcelStr(4) + "9", m_pFun.m_objOpt);
            Sheet.Cells[9, 4] = range.get_Value(Missing.Value) + "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";

            

            range = Sheet.get_Range(m_pFun.IntToExcelStr(5) + "9", m_pFun.m_objOpt);
            // Column E uses the form's stored speed unit text, not an index into charUnit.
            Sheet.Cells[9, 5] = range.get_Value(Missing.Value) + "(" + m_cSpeedUnit + ")";





            SysCfgRP hz1= m_pFun.GetRpSysConfig(m_cfg, 13, 0);
            double[] dlen = new double[1];
            // This speed unit string comes from this config's speed and settlement units, and it
            // labels column I.
            String strSpeedUnit = m_pFun.GetSpeedUnit(hz1.ThisCfg.m_iRpSpeedUnit, hz1.ThisCfg.m_iRpSettleUnit, dlen);
 
            range = Sheet.get_Range(m_pFun.IntToExcelStr(6) + "9", m_pFun.m_objOpt);
            // Column F is the only column labelled with a height unit.
            Sheet.Cells[9, 6] = range.get_Value(Missing.Value) + "(" + m_pFun.charUnit[hz1.ThisCfg.m_iRpHeightUnit] + ")";
           

            range = Sheet.get_Range(m_pFun.IntToExcelStr(7) + "9", m_pFun.m_objOpt);
            Sheet.Cells[9, 7] = range.get_Value(Missing.Value) + "(" + m_pFun.charUnit[hz1.ThisCfg.m_iRpSettleUnit] + ")";
            

            range = Sheet.get_Range(m_pFun.IntToExcelStr(8) + "9", m_pFun.m_objOpt);
            Sheet.Cells[9, 8] = range.get_Value(Missing.Value) + "(" + m_pFun.charUnit[(hz1.ThisCfg.m_iRpSettleUnit)] + ")";

            range = Sheet.get_Range(m_pFun.IntToExcelStr(9) + "9", m_pFun.m_objOpt);
            Sheet.Cells[9, 9] = range.get_Value(Missing.Value) + "(" + strSpeedUnit + ")";

        }
    }
}
