using System;
using System.Windows.Forms;

namespace Settlement10x
{
    /// <summary>
    /// 选择深度/选择期次 of SCWY_LineMapForm: lists the curves of pMassPointData (one per period for
    /// map type 0, one per depth for the time maps) with the drawn ones ticked. OK writes the ticks
    /// back into drawLine, which the window's drawing, notes and names all test.
    /// </summary>
    public partial class SCWY_SelectForm : Form
    {
        private TMassPointsData m_pTMassPointData;
        private int m_iMapType;

        public SCWY_SelectForm(TMassPointsData pMassPointData, int iMapType)
        {
            InitializeComponent();
            m_pTMassPointData = pMassPointData;
            m_iMapType = iMapType;
            if (m_iMapType == 0) label1.Text = "选择要绘制的期次:";
            else label1.Text = "选择要绘制的深度:";
            // The list head holds no curve; the curves start at MNext.
            for (TMassPointsData mp = m_pTMassPointData.MNext; mp != null; mp = mp.MNext)
                checkedListBox1.Items.Add(mp.PointName, mp.drawLine);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            int i = 0;
            for (TMassPointsData mp = m_pTMassPointData.MNext; mp != null; mp = mp.MNext, i++)
                mp.drawLine = checkedListBox1.GetItemChecked(i);
            DialogResult = DialogResult.OK;
        }
    }
}
