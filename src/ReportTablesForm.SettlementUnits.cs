/*
 * Appends unit labels to header cells of Excel report sheets, with one method per sheet layout,
 * each writing to fixed rows and columns of the worksheet it is given. Height and settlement
 * labels come from m_pFun.charUnit, indexed by m_iRpHeightUnit or m_iRpSettleUnit in
 * m_RpCfg.ThisCfg; speed and m_cTitlUnit labels are used as stored. Most methods overwrite cells
 * with a label in parentheses, but ST7 reads the existing header text and appends the unit to it,
 * so running it twice on the same sheet adds a second suffix.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using System.Reflection;

namespace Settlement10x
{
    public partial class ReportTablesForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Row 5: columns 4 and 5 get the height unit appended to their existing text, column 6 is
        /// replaced by the bare settlement unit, column 7 gets the settlement unit appended, and
        /// column 8 gets the speed unit appended.
        /// </summary>
        private void AddTabelDataUnit_ST7(Excel.Worksheet Sheet)
        {
            Excel.Range excelRange;
            int i = 4;
            while (i < 6)
            {
                // The address is the column text for i followed by row 5; the current value is
                // read before the cell is rewritten.
                excelRange = (Excel.Range)Sheet.get_Range(m_pFun.IntToExcelStr(i)
                    + "5", m_pFun.m_objOpt);
                // string.Concat treats a null cell value as empty, so a blank header becomes just
                // "(unit"; a header "H" with unit "u" becomes "H(u".
                string str3 = string.Concat(excelRange.get_Value(Missing.Value), "(", this.m_pFun.charUnit[this.m_RpCfg.ThisCfg.m_iRpHeightUnit]);
                Sheet.Cells[5, i] = str3 + ")";
                i++;
            }
            Sheet.Cells[5, 6] = string.Concat("(", this.m_pFun.charUnit[this.m_RpCfg.ThisCfg.m_iRpSettleUnit], ")");
            excelRange = (Excel.Range)Sheet.get_Range(m_pFun.IntToExcelStr(7) + "5", m_pFun.m_objOpt);
            string str4 = string.Concat(excelRange.get_Value(Missing.Value), "(", this.m_pFun.charUnit[this.m_RpCfg.ThisCfg.m_iRpSettleUnit]);
            Sheet.Cells[5, 7] = str4 + ")";
            excelRange = (Excel.Range)Sheet.get_Range(m_pFun.IntToExcelStr(8) + "5", m_pFun.m_objOpt);
            string str5 = string.Concat(excelRange.get_Value(Missing.Value), "(", this.m_cSpeedUnit);
            Sheet.Cells[5, 8] = str5 + ")";
            // A nonzero speed-unit setting discards the appended column-8 text and writes a fixed
            // label plus the speed unit instead.
            if ((int)this.m_RpCfg.ThisCfg.m_iRpSpeedUnit != 0)
            {
                Sheet.Cells[5, 8] = string.Concat("沉降速度(", this.m_cSpeedUnit, ")");
            }
        }

        /// <summary>
        /// i takes 0, 3, 6, 9, so row 9 columns 5–16 are filled as four triples of height,
        /// settlement, settlement; the last pass, i = 9, writes columns 14, 15 and 16.
        /// </summary>
        private void AddTabelDataUnit_ST8(Excel.Worksheet Sheet)
        {
            for (int i = 0; i < 12; i += 3)
            {
                Sheet.Cells[9, i + 5] = "(" + this.m_pFun.charUnit[this.m_RpCfg.ThisCfg.m_iRpHeightUnit] + ")";
                Sheet.Cells[9, i + 6] = "(" + this.m_pFun.charUnit[this.m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                Sheet.Cells[9, i + 7] = "(" + this.m_pFun.charUnit[this.m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
            }
        }
        /// <summary>
        /// A single height, settlement, settlement triple in row 10, columns 5–7.
        /// </summary>
        private void AddTabelDataUnit_ST9(Excel.Worksheet Sheet)
        {
            Sheet.Cells[10, 5] = "(" + this.m_pFun.charUnit[this.m_RpCfg.ThisCfg.m_iRpHeightUnit] + ")";
            Sheet.Cells[10, 6] = "(" + this.m_pFun.charUnit[this.m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
            Sheet.Cells[10, 7] = "(" + this.m_pFun.charUnit[this.m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
        }

        /// <summary>
        /// Four triples in row 8, covering columns 3–14.
        /// </summary>
        private void AddTabelDataUnit_ST10(Excel.Worksheet Sheet)
        {
            for (int i = 0; i < 12; i += 3)
            {
                Sheet.Cells[8, i + 3] = "(" + this.m_pFun.charUnit[this.m_RpCfg.ThisCfg.m_iRpHeightUnit] + ")";
                Sheet.Cells[8, i + 4] = "(" + this.m_pFun.charUnit[this.m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                Sheet.Cells[8, i + 5] = "(" + this.m_pFun.charUnit[this.m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
            }
        }
        /// <summary>
        /// Unlike the other layouts, these labels have no parentheses; column 7 takes the speed
        /// unit in row 7 and m_cTitlUnit in row 15.
        /// </summary>
        private void AddTabelDataUnit_ST11(Excel.Worksheet Sheet)
        {
            Sheet.Cells[7, 6] = this.m_pFun.charUnit[this.m_RpCfg.ThisCfg.m_iRpSettleUnit];
            Sheet.Cells[7, 7] = this.m_cSpeedUnit;
            Sheet.Cells[15, 6] = this.m_pFun.charUnit[this.m_RpCfg.ThisCfg.m_iRpSettleUnit];
            Sheet.Cells[15, 7] = this.m_cTitlUnit;
        }

        /// <summary>
        /// Row 14 columns 4, 6, 8 and 9 only; columns 5 and 7 are left as they are.
        /// </summary>
        private void AddTabelDataUnit_ST12(Excel.Worksheet Sheet)
        {
            Sheet.Cells[14, 4] = "(" + this.m_pFun.charUnit[this.m_RpCfg.ThisCfg.m_iRpHeightUnit] + ")";
            Sheet.Cells[14, 6] = "(" + this.m_pFun.charUnit[this.m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
            Sheet.Cells[14, 8] = "(" + this.m_pFun.charUnit[this.m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
            Sheet.Cells[14, 9] = "(" + this.m_cSpeedUnit + ")";
        }
        /// <summary>
        /// Four triples in row 7, covering columns 3–14.
        /// </summary>
        private void AddTabelDataUnit_ST13(Excel.Worksheet Sheet)
        {
            for (int i = 0; i < 12; i += 3)
            {
                Sheet.Cells[7, i + 3] = "(" + this.m_pFun.charUnit[this.m_RpCfg.ThisCfg.m_iRpHeightUnit] + ")";
                Sheet.Cells[7, i + 4] = "(" + this.m_pFun.charUnit[this.m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                Sheet.Cells[7, i + 5] = "(" + this.m_pFun.charUnit[this.m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
            }
        }
        /// <summary>
        /// Column 2 gets a height label, then i = 0, 4, 8, 12 fills columns 3–18 in groups of
        /// height, settlement, settlement, speed.
        /// </summary>
        private void AddTabelDataUnit_ST15(Excel.Worksheet Sheet)
        {
            Sheet.Cells[7, 2] = "(" + this.m_pFun.charUnit[this.m_RpCfg.ThisCfg.m_iRpHeightUnit] + ")";
            for (int i = 0; i < 16; i += 4)
            {
                Sheet.Cells[7, i + 3] = "(" + this.m_pFun.charUnit[this.m_RpCfg.ThisCfg.m_iRpHeightUnit] + ")";
                Sheet.Cells[7, i + 4] = "(" + this.m_pFun.charUnit[this.m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                Sheet.Cells[7, i + 5] = "(" + this.m_pFun.charUnit[this.m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                Sheet.Cells[7, i + 6] = "(" + this.m_cSpeedUnit + ")";
            }
        }


        /// <summary>
        /// Row 9: columns 2–4 get height labels, then i = 5 and 7 put settlement at 5 and 7 and
        /// speed at 6 and 8.
        /// </summary>
        private void AddTabelDataUnit_ST16(Excel.Worksheet Sheet)
        {
            int i;
            for (i = 2; i < 5; i++)
                Sheet.Cells[9, i] = "(" + this.m_pFun.charUnit[this.m_RpCfg.ThisCfg.m_iRpHeightUnit] + ")";
            for (i = 5; i < 9; i += 2)
            {
                Sheet.Cells[9, i] = "(" + this.m_pFun.charUnit[this.m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                Sheet.Cells[9, i + 1] = "(" + this.m_cSpeedUnit + ")";
            }
        }

        /// <summary>
        /// i = 0, 5, 10, 15 gives groups of five columns starting at 3. Each group writes three
        /// labels in row 9 and its speed label in row 8 at columns 6, 11, 16 and 21. Each group's
        /// fifth column, such as 7 or 12, is not written.
        /// </summary>
        private void AddTabelDataUnit_ST18(Excel.Worksheet Sheet)
        {
            Sheet.Cells[9, 2] = "(" + this.m_pFun.charUnit[this.m_RpCfg.ThisCfg.m_iRpHeightUnit] + ")";
            for (int i = 0; i < 20; i += 5)
            {
                Sheet.Cells[9, i + 3] = "(" + this.m_pFun.charUnit[this.m_RpCfg.ThisCfg.m_iRpHeightUnit] + ")";
                Sheet.Cells[9, i + 4] = "(" + this.m_pFun.charUnit[this.m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                Sheet.Cells[9, i + 5] = "(" + this.m_pFun.charUnit[this.m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                Sheet.Cells[8, i + 6] = "(" + this.m_cSpeedUnit + ")";
            }
        }
        /// <summary>
        /// i = 0, 4, 8 fills row 9 columns 5–16 in groups of height, settlement, speed, settlement.
        /// </summary>
        private void AddTabelDataUnit_ST19(Excel.Worksheet Sheet)
        {
            for (int i = 0; i < 12; i += 4)
            {
                Sheet.Cells[9, i + 5] = "(" + this.m_pFun.charUnit[this.m_RpCfg.ThisCfg.m_iRpHeightUnit] + ")";
                Sheet.Cells[9, i + 6] = "(" + this.m_pFun.charUnit[this.m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                Sheet.Cells[9, i + 7] = "(" + this.m_cSpeedUnit + ")";
                Sheet.Cells[9, i + 8] = "(" + this.m_pFun.charUnit[this.m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
            }
        }

        /// <summary>
        /// Row 14 columns 3, 5, 7, 8 and 9; columns 4 and 6 are not written.
        /// </summary>
        private void AddTabelDataUnit_ST20(Excel.Worksheet Sheet)
        {
            Sheet.Cells[14, 3] = "(" + this.m_pFun.charUnit[this.m_RpCfg.ThisCfg.m_iRpHeightUnit] + ")";
            Sheet.Cells[14, 5] = "(" + this.m_pFun.charUnit[this.m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
            Sheet.Cells[14, 7] = "(" + this.m_cSpeedUnit + ")";
            Sheet.Cells[14, 8] = "(" + this.m_pFun.charUnit[this.m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
            Sheet.Cells[14, 9] = "(" + this.m_cSpeedUnit + ")";
        }
    }
}
