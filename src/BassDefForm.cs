using System;
using System.Windows.Forms;

namespace Settlement10x
{
    /// <summary>
    /// 工作基点稳定性分析 on the project's two buildings kept for it (工作基点, ID 3: the heights of
    /// the working base points; 基点高差, ID 4: the height differences between base points), each
    /// reading giving its levelling length in Loads (as GetBaseLineLongOfProject reads it). The
    /// analysis settings are the project's SysConfigData.m_fDefm0 (mean error of unit weight, mm),
    /// m_cDefRank (监测等级) and m_bStationOrRoad (Loads counts stations, or km of route); 确定
    /// stores them with the project, and m_bSTDataSaved is false when that changed anything.
    /// A point's change since its first period has the mean error √2·m0·√n (two periods, n
    /// stations or km, n taken as 1 when no length was given); it is stable while the change stays
    /// within twice that.
    /// </summary>
    public partial class BassDefForm : Form
    {
        public bool m_bSTDataSaved = true;
        private TFunctions m_pFun = new TFunctions();
        private TSTProject m_cProject;
        private string[] m_sRank = { "一等", "二等", "三等", "四等" };

        public BassDefForm(TSTProject cProject, string cPjsName)
        {
            InitializeComponent();
            m_cProject = cProject;
            Text = "工作基点稳定性分析:" + cPjsName;
            comboBoxRank.Items.AddRange(m_sRank);
            SysConfigData cfg = m_cProject.Cfg.ThisData;
            numericUpDownM0.Value = Math.Min(numericUpDownM0.Maximum, Math.Max(numericUpDownM0.Minimum, (decimal)cfg.m_fDefm0));
            comboBoxRank.SelectedIndex = cfg.m_cDefRank >= 1 && cfg.m_cDefRank <= 4 ? cfg.m_cDefRank - 1 : 1;
            radioButtonStation.Checked = cfg.m_bStationOrRoad;
            radioButtonRoad.Checked = !cfg.m_bStationOrRoad;
            Analyse();
        }

        private void Analyse()
        {
            double m0 = (double)numericUpDownM0.Value;
            string cN = radioButtonStation.Checked ? "测站数" : "路线长度(km)";
            richTextBox1.Clear();
            m_pFun.AppendText(richTextBox1, "单位权中误差 m0=±" + m0.ToString("f2") + "mm, " + comboBoxRank.Text + ", n 为" + cN +
                ", 限差=±2×√2×m0×√n");
            for (Building B = m_cProject.BNext; B != null; B = B.BNext)
            {
                if (B.ThisData.BuildingID != 3 && B.ThisData.BuildingID != 4) continue;
                m_pFun.AppendText(richTextBox1, "");
                m_pFun.AppendText(richTextBox1, m_pFun.FromBytesToString(B.ThisData.BuildingName) + ":");
                if (B.BuildingTimesDate == null || B.BuildingTimesDate.ThisTD.TimesN - 1 < 2)
                {
                    m_pFun.AppendText(richTextBox1, "观测不足两期, 不能分析.");
                    continue;
                }
                int iBad = 0;
                for (SettlementPoints pS = B.SNext; pS != null; pS = pS.Next)
                {
                    if (pS.PNext == null) continue;
                    string cName = m_pFun.FromBytesToString(pS.ThisData.PointsName1);
                    for (PointsDataDetail p = m_pFun.GetPointsDataDetail(pS.PNext, B.BuildingTimesDate).Next; p != null; p = p.Next)
                    {
                        if (p.ThisData.TimesN < 2) continue;
                        double d = p.ThisData.fTotalS * 1000.0;
                        double n = p.ThisData.fLoads > 0 ? p.ThisData.fLoads : 1;
                        double fLimit = 2 * Math.Sqrt(2) * m0 * Math.Sqrt(n);
                        bool bStable = Math.Abs(d) <= fLimit;
                        if (!bStable) iBad++;
                        m_pFun.AppendText(richTextBox1, cName + "  第" + p.ThisData.TimesN.ToString() + "期 " +
                            p.ThisData.Year.ToString() + "-" + p.ThisData.Month.ToString() + "-" + p.ThisData.Day.ToString() +
                            "  累计变化:" + d.ToString("f2") + "mm  限差:±" + fLimit.ToString("f2") + "mm  " + (bStable ? "稳定" : "不稳定"));
                    }
                }
                m_pFun.AppendText(richTextBox1, iBad == 0 ? "全部稳定." : "不稳定: " + iBad.ToString() + " 处.");
            }
        }

        private void buttonAnalyse_Click(object sender, EventArgs e)
        {
            Analyse();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            double m0 = (double)numericUpDownM0.Value;
            int iRank = comboBoxRank.SelectedIndex + 1;
            bool bStation = radioButtonStation.Checked;
            if (m0 != m_cProject.Cfg.ThisData.m_fDefm0 || iRank != m_cProject.Cfg.ThisData.m_cDefRank || bStation != m_cProject.Cfg.ThisData.m_bStationOrRoad)
            {
                m_cProject.Cfg.ThisData.m_fDefm0 = m0;
                m_cProject.Cfg.ThisData.m_cDefRank = iRank;
                m_cProject.Cfg.ThisData.m_bStationOrRoad = bStation;
                m_bSTDataSaved = false;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
