using System;
using System.Windows.Forms;

namespace Settlement10x
{
    /// <summary>
    /// 选择沉降差点对 of ST_PointsDetailErrorForm: lists the pairs of the building or layer node
    /// cTCBNode as "点1～点2", the rule of the 沉降差过程线 menu: every two checked points, and only
    /// the stored error pairs among them when the building has any. The caller reads the ticked
    /// items of ItemListBox.
    /// </summary>
    public partial class CheckListItemForm : Form
    {
        private TFunctions m_pFun = new TFunctions();

        public CheckListItemForm(TreeNode cTCBNode)
        {
            InitializeComponent();
            Building cTCB = (Building)cTCBNode.Tag;
            for (TreeNode n1 = cTCBNode.FirstNode; n1 != null; n1 = n1.NextNode)
                for (TreeNode n2 = n1.NextNode; n2 != null; n2 = n2.NextNode)
                {
                    SettlementPoints sp1 = (SettlementPoints)n1.Tag, sp2 = (SettlementPoints)n2.Tag;
                    if (sp1.ThisData.Checked != 7 || sp2.ThisData.Checked != 7) continue;
                    string p1 = m_pFun.FromBytesToString(sp1.ThisData.PointsName1);
                    string p2 = m_pFun.FromBytesToString(sp2.ThisData.PointsName1);
                    if (cTCB.ENext != null && !IsAnErrorPair(cTCB, p1, p2)) continue;
                    ItemListBox.Items.Add(p1 + "～" + p2);
                }
        }

        private bool IsAnErrorPair(Building cTCB, string p1, string p2)
        {
            for (TErrorPairs ep = cTCB.ENext; ep != null; ep = ep.Next)
            {
                string e1 = m_pFun.FromBytesToString(ep.ThisPair.Point1);
                string e2 = m_pFun.FromBytesToString(ep.ThisPair.Point2);
                if ((e1 == p1 && e2 == p2) || (e1 == p2 && e2 == p1)) return true;
            }
            return false;
        }
    }
}
