using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Settlement10x
{
    /// <summary>
    /// 表头信息 of a report table: one line per header string the table writes (TabStrings
    /// String0..String9), with its caption. OK writes the lines back into the caller's
    /// TabHeaderStrings, which the report then saves to its .hed file and puts in the header cells.
    /// </summary>
    public partial class TabHeaderForm : Form
    {
        private TabHeaderStrings m_pTabHeader;
        private TextBox[] m_cTextBoxes;
        private int[] m_iStrings;

        protected TabHeaderForm(TabHeaderStrings TabHeader, string sTitle, int[] iStrings, string[] sNames)
        {
            InitializeComponent();
            m_pTabHeader = TabHeader;
            m_iStrings = iStrings;
            m_cTextBoxes = new TextBox[iStrings.Length];
            Text = sTitle;
            object strs = m_pTabHeader.Strs;
            for (int i = 0; i < iStrings.Length; i++)
            {
                Label label = new Label { AutoSize = true, Location = new Point(12, 15 + i * 27), Text = sNames[i] };
                m_cTextBoxes[i] = new TextBox { Location = new Point(130, 12 + i * 27), Size = new Size(232, 21), TabIndex = i };
                m_cTextBoxes[i].Text = (string)StringField(i).GetValue(strs);
                panel1.Controls.Add(label);
                panel1.Controls.Add(m_cTextBoxes[i]);
            }
            panel1.Height = 12 + iStrings.Length * 27;
            ClientSize = new Size(ClientSize.Width, panel1.Height + 47);
        }

        private FieldInfo StringField(int i)
        {
            return typeof(TabStrings).GetField("String" + m_iStrings[i]);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            object strs = m_pTabHeader.Strs;
            for (int i = 0; i < m_iStrings.Length; i++) StringField(i).SetValue(strs, m_cTextBoxes[i].Text.Trim());
            m_pTabHeader.Strs = (TabStrings)strs;
            DialogResult = DialogResult.OK;
        }
    }

    // 9_沉降观测记录C4-4: the header cells G3..H7.
    public class C4_4HeaderForm : TabHeaderForm
    {
        public C4_4HeaderForm(TabHeaderStrings TabHeader)
            : base(TabHeader, "沉降观测记录C4-4 表头", new[] { 0, 1, 2, 3, 4, 5, 6, 7 },
                new[] { "编号:", "观测日期:", "工程名称:", "水准点所在位置:", "水准点编号:", "水准点高程:", "测量仪器:", "仪器检定日期:" }) { }
    }

    // 10_建筑物沉降观测记录TJ37: the header lines 3 to 5.
    public class TJ37HeaderForm : TabHeaderForm
    {
        public TJ37HeaderForm(TabHeaderStrings TabHeader)
            : base(TabHeader, "建筑物沉降观测记录TJ37 表头", new[] { 2, 3, 5, 7, 4 },
                new[] { "工程名称:", "结构类型:", "层数:", "观测仪器:", "水准点编号及高程:" }) { }
    }

    // 12_沉降观测记录表 and 20_沉降观测记录表2 (恩施): the header block of rows 4 to 9.
    public class EnShiHeaderForm : TabHeaderForm
    {
        public EnShiHeaderForm(TabHeaderStrings TabHeader)
            : base(TabHeader, "沉降观测记录表 表头", new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8 },
                new[] { "工程名称:", "工程项目:", "结构类型:", "建设单位:", "仪器型号:", "检定日期:", "施工单位:", "监理单位:", "水准点高程:" }) { }
    }

    // 2_水平位移观测记录 (distance and coordinate points): D4 and D6.
    public class SPWY_2HeaderForm : TabHeaderForm
    {
        public SPWY_2HeaderForm(TabHeaderStrings TabHeader)
            : base(TabHeader, "水平位移观测记录 表头", new[] { 1, 4 }, new[] { "工点名称:", "观测次数:" }) { }
    }

    // 4_水平位移坐标观测记录: E4 and B5.
    public class SPWY_4HeaderForm : TabHeaderForm
    {
        public SPWY_4HeaderForm(TabHeaderStrings TabHeader)
            : base(TabHeader, "水平位移坐标观测记录 表头", new[] { 1, 4 }, new[] { "编制:", "技术负责:" }) { }
    }
}
