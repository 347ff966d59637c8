/*
 * Writes captions, signs and unit labels into an Excel report sheet. Three helpers fill a left,
 * middle or right caption range from the form's text boxes and can also put a sign name in a
 * separate cell. Four routines add unit text to the header cells of different sheet layouts. Units
 * come from m_pFun.charUnit, indexed by the report config's height and settle unit settings. Most
 * header cells are read and then re-written with the unit appended, so each call adds one more
 * suffix.
 */
using System;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

using MySql.Data.MySqlClient;

namespace Settlement10x
{
    public partial class ReportTablesForm : Form
    {
        /// <summary>
        /// The range is fetched whether or not the box is checked, but nothing is written unless
        /// ChBoxLeft is ticked. The sign cell sSign is filled only when both checkboxes are ticked.
        /// </summary>
        private void AddTabelLeft2(Excel.Worksheet Sheet, String range1, String range2, String sSign)
        {
            Excel.Range oSheetRg = (Excel.Range)Sheet.get_Range(range1, range2);
            if (ChBoxLeft.Checked)
            {
            	
                oSheetRg.set_Value(Type.Missing, textBoxLeft.Text);
                if (checkBoxLeft.Checked)
                {
                    oSheetRg = (Excel.Range)Sheet.get_Range(sSign, m_pFun.m_objOpt);
                    oSheetRg.set_Value(Type.Missing, GetSignName(comboBoxLeft.SelectedIndex));
                }
            }
        }
        private void AddTabelMiddle2(Excel.Worksheet Sheet, String range1, String range2, String sSign)
        {
            Excel.Range oSheetRg = (Excel.Range)Sheet.get_Range(range1, range2);
            if (ChBoxMiddle.Checked)
            {
                oSheetRg.set_Value(Type.Missing, textBoxMiddle.Text);
                if (checkBoxMiddle.Checked)
                {
                    oSheetRg = (Excel.Range)Sheet.get_Range(sSign, m_pFun.m_objOpt);
                    oSheetRg.set_Value(Type.Missing, GetSignName(comboBoxMiddle.SelectedIndex));
                }
            }
        }
        private void AddTabelRight2(Excel.Worksheet Sheet, String range1, String range2, String sSign)
        {
            Excel.Range oSheetRg = (Excel.Range)Sheet.get_Range(range1, range2);
            if (ChBoxRight.Checked)
            {
                oSheetRg.set_Value(Type.Missing, textBoxRight.Text);
                if (checkBoxRight.Checked)
                {
                    oSheetRg = (Excel.Range)Sheet.get_Range(sSign, m_pFun.m_objOpt);
                    oSheetRg.set_Value(Type.Missing, GetSignName(comboBoxRight.SelectedIndex));
                }
            }
        }
        void AddTabelDataUnit_ST1(Excel.Worksheet Sheet)
        {
            // Covers columns 3 to 10 of row 6, the same pattern as rows 5 and 6 in the other
            // layouts.
            for (int i = 3; i < 11; i++)
            {
                Excel.Range oSheetRg = (Excel.Range)Sheet.get_Range(m_pFun.IntToExcelStr(i) + "6", m_pFun.m_objOpt);
                // If the cell is empty, get_Value returns null, which concatenates as an empty
                // string, so the cell becomes just "(unit)".
                Sheet.Cells[6, i] = oSheetRg.get_Value(Type.Missing) + "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpHeightUnit] + ")";
            }
        }
        void AddTabelDataUnit_ST2(Excel.Worksheet Sheet)
        {
            Excel.Range oSheetRg;
            for (int i = 4; i < 6; i++)
            {
                oSheetRg = (Excel.Range)Sheet.get_Range(m_pFun.IntToExcelStr(i) + "5", m_pFun.m_objOpt);
                Sheet.Cells[5, i] = oSheetRg.get_Value(Type.Missing) + "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpHeightUnit] + ")";
            }
            // Column 6 is overwritten with the settle unit alone rather than appended to.
            Sheet.Cells[5, 6] = "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
            oSheetRg = (Excel.Range)Sheet.get_Range(m_pFun.IntToExcelStr(7) + "5", m_pFun.m_objOpt);
            Sheet.Cells[5, 7] = oSheetRg.get_Value(Type.Missing) + "(" + m_cSpeedUnit + ")";
            // When any speed unit other than 0 is set, the row 4 header above the speed column is
            // replaced with a fixed caption.
            if (m_RpCfg.ThisCfg.m_iRpSpeedUnit != 0)
                Sheet.Cells[4, 7] = "沉降速度";
        }
        void AddTabelDataUnit_ST3(Excel.Worksheet Sheet)
        {
            for (int i = 4; i < 14; i++)
            {
                Excel.Range oSheetRg = (Excel.Range)Sheet.get_Range(m_pFun.IntToExcelStr(i) + "6", m_pFun.m_objOpt);
                Sheet.Cells[6, i] = oSheetRg.get_Value(Type.Missing) + "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpHeightUnit] + ")";
            }
        }
        void AddTabelDataUnit_ST4(Excel.Worksheet Sheet)
        {
            // The result is treated as 1-based: a value of 1 selects the first entry of
            // charTimesUnit.
            int iTimesUnit = m_pFun.GetTimesUnitType(m_RpCfg, m_RpTCB.BuildingTimesDate);
            Sheet.Cells[6, 6] = "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpHeightUnit] + ")";
            // Columns 7 and 8 get identical labels, and all four cells here are overwritten, not
            // appended.
            Sheet.Cells[6, 7] = "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")(" + m_pFun.charTimesUnit[iTimesUnit - 1] + "数)";
            Sheet.Cells[6, 8] = "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")(" + m_pFun.charTimesUnit[iTimesUnit - 1] + "数)";
            Sheet.Cells[6, 9] = "(" + m_cSpeedUnit + ")";
        }
    }
}
