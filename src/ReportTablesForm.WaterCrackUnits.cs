/*
 * Writes bracketed unit labels such as "(unit)" into the header row of Excel report sheets, with
 * one method per report layout. Each method picks a fixed row (7, 8 or 9) and a fixed set of
 * columns. The height and settle labels come from m_pFun.charUnit, indexed by the configured unit
 * choice, and speed labels come from m_cSpeedUnit. LF2 and LF3 instead append the unit to text
 * already in row 8, so that text must be written first, and calling them twice would append the
 * unit twice.
 */
using Excel = Microsoft.Office.Interop.Excel;
using System;
using System.Windows.Forms;


namespace Settlement10x
{
    public partial class ReportTablesForm : Form
    {
        private void AddTabelDataUnit_SW3(Excel.Worksheet Sheet)
        {
            // Columns 2 to 4 of row 9 get the height unit.
            for (int ii = 2; ii < 5; ii++)
                Sheet.Cells[9, ii] = "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpHeightUnit] + ")";

            // With ii = 5 and 7, columns 5 and 7 get the settle unit and columns 6 and 8 get the
            // speed unit.
            for (int ii = 5; ii < 9; ii += 2)
            {
                Sheet.Cells[9, ii] = "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                Sheet.Cells[9, ii + 1] = "(" + m_cSpeedUnit + ")";
            }
        }

        private void AddTabelDataUnit_SW5(Excel.Worksheet Sheet)
        {
            // Column 2 holds a single height label ahead of the repeated groups.
            Sheet.Cells[7, 2] = "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpHeightUnit] + ")";
            // Four groups of four columns (ii = 0, 4, 8, 12) cover columns 3 to 18. Each group is
            // height, settle, settle, speed, so the last group fills columns 15 to 18.
            for (int ii = 0; ii < 4 * 4; ii += 4)
            {
                Sheet.Cells[7, ii + 3] = "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpHeightUnit] + ")";
                Sheet.Cells[7, ii + 4] = "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                Sheet.Cells[7, ii + 5] = "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                Sheet.Cells[7, ii + 6] = "(" + m_cSpeedUnit + ")";
            }
        }

        private void AddTabelDataUnit_LF1(Excel.Worksheet Sheet)
        {
            // Four groups of three (ii = 0, 3, 6, 9) fill columns 2 to 13, all with the settle
            // unit.
            for (int ii = 0; ii < 4 * 3; ii += 3)
            {
                Sheet.Cells[9, ii + 2] = "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                Sheet.Cells[9, ii + 3] = "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                Sheet.Cells[9, ii + 4] = "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
            }
        }

        private void AddTabelDataUnit_LF2(Excel.Worksheet Sheet)
        {
            // Reads the current value of the cell whose address joins IntToExcelStr(2) with row
            // "8". The unit is appended to that value, not written in its place. If the cell is
            // empty, string concatenation leaves just "(unit)".
            Excel.Range rnge = Sheet.get_Range(m_pFun.IntToExcelStr(2) + "8",
                m_pFun.m_objOpt);
            Sheet.Cells[8, 2] = rnge.Value + "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpHeightUnit] + ")";
            // Columns 3 and 4 each get their existing text plus the settle unit.
            for (int ii = 3; ii < 5; ii++)
            {
                rnge = Sheet.get_Range(m_pFun.IntToExcelStr(ii) + "8", m_pFun.m_objOpt);
                Sheet.Cells[8, ii] = rnge.Value + "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
            }
        }

        private void AddTabelDataUnit_LF3(Excel.Worksheet Sheet)
        {
            Excel.Range rnge = Sheet.get_Range(m_pFun.IntToExcelStr(2) + "8",
                m_pFun.m_objOpt);
            Sheet.Cells[8, 2] = rnge.Value + "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpHeightUnit] + ")";
            // Same as LF2 but runs one column further, so columns 3 to 5 get the settle unit.
            for (int ii = 3; ii < 6; ii++)
            {
                rnge = Sheet.get_Range(m_pFun.IntToExcelStr(ii) + "8", m_pFun.m_objOpt);
                Sheet.Cells[8, ii] = rnge.Value + "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
            }
        }

        private void AddTabelDataUnit_LF4(Excel.Worksheet Sheet)
        {
            // Row 9 holds two blocks of the same pattern: height, settle, then two settle/speed
            // pairs.
            Sheet.Cells[9, 2] = "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpHeightUnit] + ")";
            Sheet.Cells[9, 3] = "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
            // ii = 4 and 6 give settle in columns 4 and 6 and speed in columns 5 and 7.
            for (int ii = 4; ii < 8; ii += 2)
            {
                Sheet.Cells[9, ii] = "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                Sheet.Cells[9, ii + 1] = "(" + m_cSpeedUnit + ")";
            }
            // The second block starts at column 9, seven columns after the first, repeating the
            // pattern through column 14.
            Sheet.Cells[9, 9] = "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpHeightUnit] + ")";
            Sheet.Cells[9, 10] = "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
            for (int ii = 11; ii < 15; ii += 2)
            {
                Sheet.Cells[9, ii] = "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                Sheet.Cells[9, ii + 1] = "(" + m_cSpeedUnit + ")";
            }
        }

        private void AddTabelDataUnit_LF5(Excel.Worksheet Sheet)
        {
            // Same layout as SW5, but column 2 and the first column of each group use the settle
            // unit instead of height.
            Sheet.Cells[7, 2] = "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
            for (int ii = 0; ii < 4 * 4; ii += 4)
            {
                Sheet.Cells[7, ii + 3] = "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                Sheet.Cells[7, ii + 4] = "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                Sheet.Cells[7, ii + 5] = "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                Sheet.Cells[7, ii + 6] = "(" + m_cSpeedUnit + ")";
            }
        }

        private void AddTabelDataUnit_SPWY7(Excel.Worksheet Sheet)
        {
            // Identical cell pattern to SW5: height at column 2, then four
            // height/settle/settle/speed groups in columns 3 to 18.
            Sheet.Cells[7, 2] = "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpHeightUnit] + ")";
            for (int ii = 0; ii < 4 * 4; ii += 4)
            {
                Sheet.Cells[7, ii + 3] = "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpHeightUnit] + ")";
                Sheet.Cells[7, ii + 4] = "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                Sheet.Cells[7, ii + 5] = "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                Sheet.Cells[7, ii + 6] = "(" + m_cSpeedUnit + ")";
            }
        }

        private void AddTabelDataUnit_SPWY1(Excel.Worksheet Sheet)
        {
            // In row 8, columns 2, 5, 8 and 11 get the height unit, and the two columns after each
            // get the settle unit.
            for (int ii = 0; ii < 4 * 3; ii += 3)
            {
                Sheet.Cells[8, ii + 2] = "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpHeightUnit] + ")";
                Sheet.Cells[8, ii + 3] = "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                Sheet.Cells[8, ii + 4] = "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
            }
        }

        private void AddTabelDataUnit_SPWY_ZB_1(Excel.Worksheet Sheet)
        {
            // Same columns as SPWY1 (2 to 13), but every label uses the settle unit.
            for (int ii = 0; ii < 4 * 3; ii += 3)
            {
                Sheet.Cells[8, ii + 2] = "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                Sheet.Cells[8, ii + 3] = "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                Sheet.Cells[8, ii + 4] = "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
            }
        }

        private void AddTabelDataUnit_SPWY_ZB_7(Excel.Worksheet Sheet)
        {
            // Same cell pattern as LF5: settle at column 2, then groups of settle, settle, settle,
            // speed through column 18.
            Sheet.Cells[7, 2] = "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
            for (int ii = 0; ii < 4 * 4; ii += 4)
            {
                Sheet.Cells[7, ii + 3] = "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                Sheet.Cells[7, ii + 4] = "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                Sheet.Cells[7, ii + 5] = "(" + m_pFun.charUnit[m_RpCfg.ThisCfg.m_iRpSettleUnit] + ")";
                Sheet.Cells[7, ii + 6] = "(" + m_cSpeedUnit + ")";
            }
        }

    }
}
