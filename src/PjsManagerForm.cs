using System;
using System.Windows.Forms;

namespace Settlement10x
{
    /// <summary>
    /// 工程监测管理: the project header that the rest of the program reads and nothing else sets —
    /// name (the tree node, renamed through TFunctions.SetNewName), place, units, leader, number,
    /// date and monitoring status (IqForm's project summary, the report headers), the login and
    /// edit passwords (the tree opens a project with a password locked: CanLogin/CanEdit, shown by
    /// SetProjectsImage), and the DXF background map with its two colours (loaded with the project
    /// by LoadADxfFile, drawn by DrawingTheBackGround). A locked project shows its header only after
    /// its login password, and takes changes only after its edit password. m_bSTDataSaved is false
    /// when 确定 took a change.
    /// </summary>
    public partial class PjsManagerForm : Form
    {
        public bool m_bSTDataSaved = true;
        private TFunctions m_pFun = new TFunctions();
        private TreeView m_ProjectTreeView;
        private TSTProject m_cProject;
        private TreeNode m_cProjectNode;
        private string m_sFields;

        public PjsManagerForm(TreeView ProjectTreeView, TSTProject cProject, string cPjsName)
        {
            InitializeComponent();
            m_ProjectTreeView = ProjectTreeView;
            m_cProject = cProject;
            Text = "工程监测管理:" + cPjsName;
            foreach (TreeNode n in m_ProjectTreeView.Nodes)
                if (n.Tag == m_cProject) m_cProjectNode = n;
            SetFields();
        }

        // Fills the boxes when the project can be logged into, and lets them be changed only when it
        // can be edited; the password box and 解锁 stay on while either right is missing.
        private void SetFields()
        {
            ProjectData pj = m_cProject.ThisPJ;
            if (pj.CanLogin)
            {
                textBoxName.Text = m_pFun.FromBytesToString(pj.ProjectName);
                textBoxSetName.Text = m_pFun.FromBytesToString(pj.SetName);
                textBoxBuildUnit.Text = m_pFun.FromBytesToString(pj.BuildUnit);
                textBoxDesignUnit.Text = m_pFun.FromBytesToString(pj.DesignUnit);
                textBoxWorkers.Text = m_pFun.FromBytesToString(pj.Workers);
                textBoxProjectID.Text = m_pFun.FromBytesToString(pj.ProjectID);
                textBoxMeasureDate.Text = m_pFun.FromBytesToString(pj.MeasureDate);
                comboBoxStatus.SelectedIndex = pj.Status >= 0 && pj.Status < 3 ? pj.Status : -1;
                checkBoxLogin.Checked = pj.HaveLoginPassword;
                textBoxLoginPassword.Text = m_pFun.FromBytesToString(pj.LoginPassword);
                checkBoxEdit.Checked = pj.HaveEditPassword;
                textBoxEditPassword.Text = m_pFun.FromBytesToString(pj.EditPassword);
                textBoxDxf.Text = m_pFun.FromBytesToString(pj.DxfBackGroundMapName);
                checkBoxDrawBackGround.Checked = pj.DrawingPrjBackGroundMap;
                buttonColor.BackColor = pj.DxfBackGroundColor;
                buttonColorOfBuilding.BackColor = pj.DxfBackGroundColorOfBuilding;
            }
            groupBoxHeader.Enabled = groupBoxPassword.Enabled = groupBoxBackGround.Enabled = button1.Enabled = pj.CanEdit && pj.CanLogin;
            textBoxPassword.Enabled = buttonUnlock.Enabled = !(pj.CanEdit && pj.CanLogin);
            m_sFields = GetFields();
        }

        // What the boxes hold, so that 确定 can tell a change.
        private string GetFields()
        {
            return string.Join("\n", textBoxName.Text, textBoxSetName.Text, textBoxBuildUnit.Text, textBoxDesignUnit.Text, textBoxWorkers.Text,
                textBoxProjectID.Text, textBoxMeasureDate.Text, comboBoxStatus.SelectedIndex, checkBoxLogin.Checked, textBoxLoginPassword.Text,
                checkBoxEdit.Checked, textBoxEditPassword.Text, textBoxDxf.Text, checkBoxDrawBackGround.Checked, buttonColor.BackColor, buttonColorOfBuilding.BackColor);
        }

        // 解锁: the password given opens each right whose password it matches.
        private void buttonUnlock_Click(object sender, EventArgs e)
        {
            string st = textBoxPassword.Text;
            bool bOK = false;
            if (m_cProject.ThisPJ.HaveLoginPassword && st == m_pFun.FromBytesToString(m_cProject.ThisPJ.LoginPassword))
                bOK = m_cProject.ThisPJ.CanLogin = true;
            if (m_cProject.ThisPJ.HaveEditPassword && st == m_pFun.FromBytesToString(m_cProject.ThisPJ.EditPassword))
                bOK = m_cProject.ThisPJ.CanEdit = true;
            textBoxPassword.Text = "";
            if (!bOK)
            {
                MessageBox.Show(" 口令错误! ");
                return;
            }
            if (m_cProjectNode != null) m_pFun.SetProjectsImage(m_cProjectNode);
            SetFields();
        }

        private void buttonDxf_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK) textBoxDxf.Text = openFileDialog1.FileName;
        }

        private void buttonColor_Click(object sender, EventArgs e)
        {
            Button bt = (Button)sender;
            colorDialog1.Color = bt.BackColor;
            if (colorDialog1.ShowDialog() == DialogResult.OK) bt.BackColor = colorDialog1.Color;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if ((checkBoxLogin.Checked && textBoxLoginPassword.Text == "") || (checkBoxEdit.Checked && textBoxEditPassword.Text == ""))
            {
                MessageBox.Show("口令不能为空.");
                return;
            }
            string cOldName = m_pFun.FromBytesToString(m_cProject.ThisPJ.ProjectName);
            if (m_cProjectNode != null)
            {
                // A duplicate or empty name is refused there (with its message) and the box is reset.
                if (textBoxName.Text.Trim() != cOldName && !m_pFun.SetNewName(m_ProjectTreeView.Nodes[0], m_cProjectNode, textBoxName, false, cOldName))
                    return;
            }
            else m_pFun.CopyStringToBytes(textBoxName.Text.Trim(), m_cProject.ThisPJ.ProjectName);
            m_pFun.CopyStringToBytes(textBoxSetName.Text, m_cProject.ThisPJ.SetName);
            m_pFun.CopyStringToBytes(textBoxBuildUnit.Text, m_cProject.ThisPJ.BuildUnit);
            m_pFun.CopyStringToBytes(textBoxDesignUnit.Text, m_cProject.ThisPJ.DesignUnit);
            m_pFun.CopyStringToBytes(textBoxWorkers.Text, m_cProject.ThisPJ.Workers);
            m_pFun.CopyStringToBytes(textBoxProjectID.Text, m_cProject.ThisPJ.ProjectID);
            m_pFun.CopyStringToBytes(textBoxMeasureDate.Text, m_cProject.ThisPJ.MeasureDate);
            if (comboBoxStatus.SelectedIndex >= 0) m_cProject.ThisPJ.Status = comboBoxStatus.SelectedIndex;
            m_cProject.ThisPJ.HaveLoginPassword = checkBoxLogin.Checked;
            m_pFun.CopyStringToBytes(checkBoxLogin.Checked ? textBoxLoginPassword.Text : "", m_cProject.ThisPJ.LoginPassword);
            m_cProject.ThisPJ.HaveEditPassword = checkBoxEdit.Checked;
            m_pFun.CopyStringToBytes(checkBoxEdit.Checked ? textBoxEditPassword.Text : "", m_cProject.ThisPJ.EditPassword);
            // The map is read again at once, as opening the project would read it.
            if (textBoxDxf.Text != m_pFun.FromBytesToString(m_cProject.ThisPJ.DxfBackGroundMapName))
            {
                m_pFun.CopyStringToBytes(textBoxDxf.Text, m_cProject.ThisPJ.DxfBackGroundMapName);
                m_cProject.pDxfMap = m_pFun.LoadADxfFile(textBoxDxf.Text);
            }
            m_cProject.ThisPJ.DrawingPrjBackGroundMap = checkBoxDrawBackGround.Checked;
            m_cProject.ThisPJ.DxfBackGroundColor = buttonColor.BackColor;
            m_cProject.ThisPJ.DxfBackGroundColorOfBuilding = buttonColorOfBuilding.BackColor;
            if (GetFields() != m_sFields) m_bSTDataSaved = false;
            DialogResult = DialogResult.OK;
        }
    }
}
