/*
 * Builds one label and one control per configuration field at run time, stacks them down the
 * dialog and keeps each control under its field name. The OK handler reads every control back,
 * writes the values into the boxed copy by reflection and stores that copy on the report or query
 * configuration; Cancel writes nothing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Settlement10x
{
    /// <summary>
    /// 设置显示属性 / 定制报表内容显示方式: edits the units and decimals with which the grid windows,
    /// the report tables (iType 1, on a SysCfgRP) and the query window (iType 0, on a SysCfgIQ)
    /// write their values. Each row is {SysCfgRP field, SysCfgIQ field, caption, choices}; a row
    /// with no field of the edited kind is left out, and choices "a|b" give a list, none a number
    /// of decimals. OK writes every control back into the configuration.
    /// </summary>
    public partial class TCustomIQTabDisplayForm : Form
    {
        /// <summary>
        /// Length units shared by the unit rows; a stored 2 selects mm.
        /// </summary>
        private const string UNITS = "m|cm|mm|kN";
        /// <summary>
        /// Column 0 names the field for report tables and column 1 the field for the query window.
        /// The last three rows have no query field, so the query dialog shows ten rows and the
        /// report dialog thirteen.
        /// </summary>
        private static readonly string[][] m_aItems = {
            new string[] {"m_iRpHeightUnit", "iIqHeightUnit", "观测值单位", UNITS},
            new string[] {"m_iRpHeightDot", "iIqHeightDot", "观测值小数位数", ""},
            new string[] {"m_iRpSettleUnit", "iIqSettleUnit", "变化量单位", UNITS},
            new string[] {"m_iRpSettleDot", "iIqSettleDot", "变化量小数位数", ""},
            new string[] {"m_iRpSpeedUnit", "iIqSpeedUnit", "速度单位", "/d|/30d|/60d|/100d|/180d|/年|/730d|/时|/分"},
            new string[] {"m_iRpSpeedDot", "iIqSpeedDot", "速度小数位数", ""},
            new string[] {"m_iRpClinUnit", "iIqClinUnit", "斜率单位", "‰|%"},
            new string[] {"m_iRpClinDot", "iIqClinDot", "斜率小数位数", ""},
            new string[] {"m_iRpSDUnit", "iIqSDUnit", "深度(距离)单位", UNITS},
            new string[] {"m_iRpSDDot", "iIqSDDot", "深度(距离)小数位数", ""},
            new string[] {"m_cDateTimeType", null, "日期格式", "自动|日时分|月日时|月日时分|年月日|年月日时|年月日时分|日_时:分|月.日_时|月.日_时:分|年.月.日|年.月.日_时|年.月.日_时:分|月-日_时|月-日_时:分|年-月-日|年-月-日_时|年-月-日_时:分"},
            new string[] {"m_iRpTimesUnitType", null, "时间单位", "自动|天|小时|分钟"},
            new string[] {"m_iRpTimesUnitDot", null, "时间小数位数", ""},
        };

        private SysCfgRP m_pRpCfg;
        private SysCfgIQ m_pIqCfg;
        private int m_iType;
        private object m_oCfgData;                  //boxed copy of the edited struct, written back on OK
        internal Dictionary<string, Control> m_cItemControls = new Dictionary<string, Control>();

        public TCustomIQTabDisplayForm(SysCfgRP pRpCfg, SysCfgIQ pIqCfg, int iType)
        {
            InitializeComponent();
            m_pRpCfg = pRpCfg;
            m_pIqCfg = pIqCfg;
            m_iType = iType;
            // Any iType other than 1 edits the query configuration.
            if (m_iType == 1) m_oCfgData = m_pRpCfg.ThisCfg;
            else m_oCfgData = m_pIqCfg.ThisCfg;

            // Rows sit 27 px apart starting at y = 12, and each label is placed 4 px lower so it
            // lines up with the control text.
            int y = 12;
            foreach (string[] item in m_aItems)
            {
                string sField = item[m_iType == 1 ? 0 : 1];
                if (sField == null) continue;
                // Every shown field is read as an int, including the date-format field, so each
                // listed field must be an int.
                int iValue = (int)m_oCfgData.GetType().GetField(sField).GetValue(m_oCfgData);
                Label label = new Label();
                label.Text = item[2] + ":";
                label.SetBounds(12, y + 4, 120, 16);
                Control c;
                if (item[3] != "")
                {
                    ComboBox box = new ComboBox();
                    box.DropDownStyle = ComboBoxStyle.DropDownList;
                    box.Items.AddRange(item[3].Split('|'));
                    // A stored index outside the choices leaves nothing selected; OK then skips
                    // the field, so the old value stays.
                    if (iValue >= 0 && iValue < box.Items.Count) box.SelectedIndex = iValue;
                    c = box;
                }
                else
                {
                    // Decimal places run from 0 to 8: a stored 12 shows as 8, and OK then writes
                    // 8.
                    NumericUpDown num = new NumericUpDown();
                    num.Maximum = 8;
                    num.Value = Math.Max(0, Math.Min(8, iValue));
                    c = num;
                }
                c.SetBounds(136, y, 150, 20);
                Controls.Add(label);
                Controls.Add(c);
                m_cItemControls[sField] = c;
                y += 27;
            }
            // The buttons move below the last row and the dialog resizes to fit. Thirteen report
            // rows end at y = 363, so the buttons sit at 371 and the client height becomes 406;
            // ten query rows give 290 and 325.
            button1.Top = button2.Top = y + 8;
            ClientSize = new System.Drawing.Size(ClientSize.Width, button1.Bottom + 12);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            foreach (KeyValuePair<string, Control> item in m_cItemControls)
            {
                int iValue;
                // SelectedIndex is -1 when nothing is selected, and the check below skips that
                // case.
                if (item.Value is ComboBox) iValue = ((ComboBox)item.Value).SelectedIndex;
                else iValue = (int)((NumericUpDown)item.Value).Value;
                // SetValue changes the boxed copy in place, so the cast below carries every edit.
                if (iValue >= 0) m_oCfgData.GetType().GetField(item.Key).SetValue(m_oCfgData, iValue);
            }
            if (m_iType == 1) m_pRpCfg.ThisCfg = (RpSysConfig)m_oCfgData;
            else m_pIqCfg.ThisCfg = (IqSysConfig)m_oCfgData;
            // button1 has no DialogResult of its own, so setting it here is what closes the modal
            // dialog with OK.
            DialogResult = DialogResult.OK;
        }
    }
}
