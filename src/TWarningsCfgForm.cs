/*
 * Dialog for editing the default warning settings of each point type. It copies the 15 WarningsCfg
 * entries of SysConfig.m_Warnings into a local array, lists the entries whose ItemID is nonzero,
 * and loads the selected one into five text boxes and three check boxes. Changing the selection
 * first stores the shown values into the entry being left; OK stores the current one and then
 * writes all 15 entries back into the config.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Settlement10x
{
    // 设置默认的变形限差及报警参数：工程配置中各类测点的 WarningsCfg，新建的建筑物(层)由此取得限差和报警参数
    public class TWarningsCfgForm : Form
    {
        private SysConfig m_pSysconfig;
        private TFunctions m_cFun = new TFunctions();
        private WarningsCfg[] m_Cfgs = new WarningsCfg[15];
        /// <summary>
        /// Staying at -1 until the first selection makes the first SaveTheInput call, fired when
        /// the constructor sets SelectedIndex, return at once instead of writing the still empty
        /// boxes over entry 0.
        /// </summary>
        private int m_iCurrent = -1;
        internal ComboBox comboBox1 = new ComboBox();
        internal TextBox[] m_Boxes = new TextBox[5];
        internal CheckBox[] m_Checks = new CheckBox[3];

        public TWarningsCfgForm(SysConfig cfg)
        {
            string[] sBoxes = { "累计变形预警值:", "变形差异预警值:", "变形速度预警值:", "基础倾斜预警值:", "预警起算期:" };
            string[] sChecks = { "预警", "自动更新预警标志", "预警全部指定关联点对" };
            m_pSysconfig = cfg;
            Text = "设置默认的变形限差及报警参数";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(330, 330);
            AddALabel("测点类型:", 15);
            comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox1.SetBounds(140, 12, 170, 21);
            Controls.Add(comboBox1);
            // Labels sit 3 px below their boxes to line up the text: for i = 4 the box is at y 167
            // and its label at y 170.
            for (int i = 0; i < 5; i++)
            {
                AddALabel(sBoxes[i], 50 + i * 30);
                m_Boxes[i] = new TextBox();
                m_Boxes[i].SetBounds(140, 47 + i * 30, 170, 21);
                Controls.Add(m_Boxes[i]);
            }
            for (int i = 0; i < 3; i++)
            {
                m_Checks[i] = new CheckBox();
                m_Checks[i].Text = sChecks[i];
                m_Checks[i].SetBounds(20, 200 + i * 25, 290, 22);
                Controls.Add(m_Checks[i]);
            }
            Button button1 = new Button(), button2 = new Button();
            button1.Text = "确定";
            button1.SetBounds(140, 290, 75, 25);
            button1.Click += new EventHandler(button1_Click);
            button2.Text = "取消";
            button2.DialogResult = DialogResult.Cancel;
            button2.SetBounds(235, 290, 75, 25);
            Controls.Add(button1);
            Controls.Add(button2);
            AcceptButton = button1;
            CancelButton = button2;

            for (int i = 0; i < 15; i++)
            {
                // Reads indices 0 to 14, so cfg.m_Warnings needs at least 15 entries.
                m_Cfgs[i] = cfg.m_Warnings[i].ThisCfg;
                // Each item carries the array index i rather than its list position, so skipped
                // entries do not shift the mapping: with only entries 0 and 2 in use, list item 1
                // edits m_Cfgs[2].
                if (m_Cfgs[i].ItemID != 0) comboBox1.Items.Add(new ComboBoxItem(m_cFun.GetABuildingIDName(m_Cfgs[i].ItemID), i));
            }
            comboBox1.SelectedIndexChanged += new EventHandler(comboBox1_SelectedIndexChanged);
            // Selecting index 0 runs the handler, which loads the first listed type into the
            // controls.
            comboBox1.SelectedIndex = 0;
        }

        private void AddALabel(string sText, int y)
        {
            Label label = new Label();
            label.Text = sText;
            label.SetBounds(20, y, 120, 20);
            Controls.Add(label);
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Saving before m_iCurrent changes sends the edits to the type being left, not to the
            // newly chosen one.
            SaveTheInput();
            m_iCurrent = (int)((ComboBoxItem)comboBox1.SelectedItem).Value;
            WarningsCfg w = m_Cfgs[m_iCurrent];
            m_Boxes[0].Text = w.MaxSettlement.ToString();
            m_Boxes[1].Text = w.MaxErrorSettlement.ToString();
            m_Boxes[2].Text = w.MaxSettlementSpeed.ToString();
            m_Boxes[3].Text = w.MaxErrorTitle.ToString();
            m_Boxes[4].Text = w.WarningFrom.ToString();
            m_Checks[0].Checked = w.bWarning;
            m_Checks[1].Checked = w.AutoWarning;
            m_Checks[2].Checked = w.WarningAllErrorPairs;
        }

        // 把显示的值记入当前类型；输入错误时(已提示)保留原值
        private void SaveTheInput()
        {
            if (m_iCurrent < 0) return;
            WarningsCfg w = m_Cfgs[m_iCurrent];
            w.MaxSettlement = m_cFun.TextToDouble(m_Boxes[0].Text, w.MaxSettlement, true);
            w.MaxErrorSettlement = m_cFun.TextToDouble(m_Boxes[1].Text, w.MaxErrorSettlement, true);
            w.MaxSettlementSpeed = m_cFun.TextToDouble(m_Boxes[2].Text, w.MaxSettlementSpeed, true);
            w.MaxErrorTitle = m_cFun.TextToDouble(m_Boxes[3].Text, w.MaxErrorTitle, true);
            w.WarningFrom = m_cFun.iToInt(m_Boxes[4].Text, 1, w.WarningFrom, true);
            w.bWarning = m_Checks[0].Checked;
            w.AutoWarning = m_Checks[1].Checked;
            w.WarningAllErrorPairs = m_Checks[2].Checked;
            m_Cfgs[m_iCurrent] = w;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // The shown type is otherwise stored only on a selection change, so its latest edits
            // would be lost without this call.
            SaveTheInput();
            // Entries with ItemID 0, never listed, are written back as they were read.
            for (int i = 0; i < 15; i++) m_pSysconfig.m_Warnings[i].ThisCfg = m_Cfgs[i];
            DialogResult = DialogResult.OK;
        }
    }
}
