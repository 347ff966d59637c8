using System;
using System.IO;
using System.Windows.Forms;
using Word = Microsoft.Office.Interop.Word;

namespace Settlement10x
{
    /// <summary>
    /// 变形分析报告 (the settlement observation report, table type 5 of ReportTablesForm): the
    /// settlement kinds of the open projects in a tree of their own (TFunctions.BuildAProject with
    /// key 13), whose point ticks MainForm puts back from its own tree once this closes, and a Word
    /// report started from a template through TFunctions' Word helpers: GetWord (Word shown to the
    /// user), CopyDocumentDot (the template's first section pasted into a new document, the
    /// template left unchanged) and TestDocument. The new document is left open in Word. src/
    /// names neither the template nor the marks (DocumentReplaceAll, GetDocumentTable) it carries,
    /// so the template is chosen here and nothing is filled into it.
    /// </summary>
    public partial class Report_STForm : Form
    {
        private TFunctions m_pFun = new TFunctions();
        private TSettlementData m_cSTPjsData;
        private int m_iVersion;
        private Word.Application m_Word = null;

        public Report_STForm(TSettlementData cSTPjsData, int iVersion)
        {
            InitializeComponent();
            m_cSTPjsData = cSTPjsData;
            m_iVersion = iVersion;
            ProjectTreeView.TreeViewNodeSorter = new TNodesSort();
            // Projects locked by their login password stay out of the report.
            for (TSTProject cPjs = m_cSTPjsData.PNext; cPjs != null; cPjs = cPjs.PNext)
            {
                if (!cPjs.ThisPJ.CanLogin) continue;
                TreeNode node = new TreeNode(m_pFun.FromBytesToString(cPjs.ThisPJ.ProjectName));
                node.Tag = cPjs;
                node.ImageIndex = (int)SetImageIndex.II_Project;
                ProjectTreeView.Nodes.Add(node);
                m_pFun.SetProjectsImage(node);
                m_pFun.BuildAProject(node, cPjs, 13);
            }
            ProjectTreeView.ExpandAll();
        }

        // A click on a building's, layer's or point's state image ticks it as in the project tree.
        private void ProjectTreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node.Level == 0) return;
            if (ProjectTreeView.HitTest(e.Location).Location != TreeViewHitTestLocations.StateImage) return;
            TreeNode cNodeB = e.Node;
            while (cNodeB.Level > 1) cNodeB = cNodeB.Parent;
            m_pFun.TreeNodeSelected(m_cSTPjsData, (Building)cNodeB.Tag, e.Node);
        }

        private void buttonDot_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK) textBoxDot.Text = openFileDialog1.FileName;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (!File.Exists(textBoxDot.Text))
            {
                MessageBox.Show("请选择报告模板.");
                return;
            }
            m_Word = m_pFun.GetWord(m_Word);
            if (m_Word == null) return;
            Word._Document cDoc = m_pFun.CopyDocumentDot(m_Word, textBoxDot.Text);
            if (cDoc == null) return;
            m_pFun.TestDocument(cDoc);
        }
    }
}
