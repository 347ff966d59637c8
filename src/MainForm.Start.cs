/*
 * Startup and command state for the main MDI window. On Load it reads the dongle's version,
 * offering retries while none is found, along with its serial number and, when registered, the
 * unit name. These values set the title and the study-edition label, and are copied into the
 * project tree window, which is then shown as an MDI child. From then on a timer, and mouse hover,
 * keep the menus and toolbar enabled or disabled to match the tree window's current project,
 * building and layer. Opening a project loads data, rebuilds the tree and selects a node, and two
 * lookups find open child windows by title.
 */
using System;
using System.Windows.Forms;

namespace Settlement10x
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Created in the constructor and shown in Load; menu and toolbar state is read from its
        /// current project, building and layer fields.
        /// </summary>
        internal ST_PJSForm m_PJSForm;          //工程树窗口
        internal TFunctions m_cFun;
        internal Dog m_STDog;                   //加密锁
        internal int m_iVersion = -1;           //加密锁给出的版本(Dog.TestReg): 4、5、10; 0 未注册; -1 没有加密锁
        internal int m_ProductSerialNumber = 0; //加密锁的产品序列号
        internal string m_UnitName = "";        //加密锁里的用户名(单位名称)
        internal int m_iCurrentIQID = -1;       //查询类型, -1 尚未选择

        public MainForm()
        {
            InitializeComponent();
            // SetAllToolBar 用 ImageIndex 给按钮9、10换图, 图在 MainimageList 里
            MaintoolBar.ImageList = MainimageList;
            m_cFun = new TFunctions();
            m_STDog = new Dog(1);
            m_PJSForm = new ST_PJSForm();
            // The dongle check is wired here in code, so it runs in MainForm_Load after
            // InitializeComponent has built every control it touches.
            Load += new EventHandler(MainForm_Load);
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // 加密锁检查: 版本只来自加密锁。没有加密锁(-1)或未注册(0)时不能新建、打开工程。
            m_iVersion = WaittingForDog();
            // The serial is read even when no dongle was found, so the study label and About box
            // always have a number to use.
            m_ProductSerialNumber = (int)m_STDog.GetProductSerialNumber();
            if (m_iVersion > 0)
            {
                // The unit name is read only for a positive version; otherwise it stays "" and the
                // title is left unchanged.
                m_UnitName = m_STDog.RWDog("", 0);
                this.Text = m_UnitName + "/建筑变形分析系统 ST 10x";
            }
            // 与注册(InputRegCode_Click)相同的条件: 永久注册且序列号大于 5000 才不是学习版
            label1.Visible = !((m_STDog.Reg[0] != 0) && (m_ProductSerialNumber > 5000));

            // The tree window gets its own copies of these values; later changes to m_iVersion
            // here do not reach it.
            m_PJSForm.m_iVersion = m_iVersion;
            m_PJSForm.m_ProductSerialNumber = m_ProductSerialNumber;
            m_PJSForm.MdiParent = this;
            m_PJSForm.Location = new System.Drawing.Point(0, 0);
            m_PJSForm.Show();

            // The handler is called once at once, so menus and toolbar are correct before the
            // first timer interval passes.
            Pjs_timer_Tick(null, null);
            Pjs_timer.Enabled = true;
        }

        /// <summary>
        /// 等待加密锁: 找不到时提示插入, 可以重试。返回 Dog.TestReg 的结果。
        /// </summary>
        internal int WaittingForDog()
        {
            // A negative result means no dongle; Cancel ends the loop and returns that negative
            // value, which Load then stores as the version.
            int iReg = m_STDog.TestReg(true);
            while (iReg < 0 && MessageBox.Show("没有找到加密锁, 请插入加密锁后重试.", "加密锁",
                MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning) == DialogResult.Retry)
                iReg = m_STDog.TestReg(true);
            return iReg;
        }

        /// <summary>
        /// 重新读取加密锁的版本(注册之后)。
        /// </summary>
        internal int GetDogVersion()
        {
            // There is no retry prompt here, and the result is only returned, not stored in
            // m_iVersion.
            return m_STDog.TestReg(false);
        }

        /// <summary>
        /// 读入工程文件, 建立工程树, 选中第一个工程。读入出错或文件版本比软件新时
        /// (LoadProjectData 已提示)保留原来的工程。
        /// </summary>
        internal void OpenAProject(string sFileName)
        {
            TSettlementData cData = m_cFun.LoadProjectData(sFileName, m_iVersion);
            // The check comes before any assignment, so a failed load leaves the current data,
            // file name and tree untouched.
            if (cData.PNext == null) return;
            m_PJSForm.m_cSTPjsData = cData;
            m_PJSForm.m_cCurrentPjsName = sFileName;
            m_cFun.BuildProjectsTree(m_PJSForm.ProjectTreeView, cData, (int)CurveMapType.cmt_None);
            m_PJSForm.SetCurrentNode(m_PJSForm.ProjectTreeView.SelectedNode);
        }

        private void 打开工程ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // If AskToSave returns false, the dialog is never shown.
            if (!m_PJSForm.AskToSave()) return;
            m_cFun.SetOpenFileDialog(openFileDialog1, m_iVersion);
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
                OpenAProject(openFileDialog1.FileName);
        }

        /// <summary>
        /// 按标题冒号前的部分查找已打开的子窗口, 返回它在 MdiChildren 中的序号, 没有时返回 -1。
        /// </summary>
        internal int TestIfTheWindowIsOpened(string cName)
        {
            Form[] fmz = this.MdiChildren;
            for (int i = 0; i < fmz.Length; i++)
                if (fmz[i].Text.Split(':')[0] == cName) return i;
            return -1;
        }

        /// <summary>
        /// 同一标题的窗口已经打开时恢复并激活它, 返回 false(不再新建); 否则返回 true。
        /// </summary>
        internal bool TestSettlementLine(string cName)
        {
            foreach (Form fm in this.MdiChildren)
                if (fm.Text == cName)
                {
                    fm.Show();
                    fm.WindowState = FormWindowState.Normal;
                    fm.Activate();
                    return false;
                }
            return true;
        }

        /// <summary>
        /// Buttons 5 to 21 only; buttons 2, 3 and SavePjs are set in MaintoolBar_MouseHover.
        /// </summary>
        internal void AllToolBarEnabledFalse()
        {
            toolStripButton5.Enabled = false;
            toolStripButton6.Enabled = false;
            toolStripButton7.Enabled = false;
            toolStripButton8.Enabled = false;
            toolStripButton9.Enabled = false;
            toolStripButton10.Enabled = false;
            toolStripButton11.Enabled = false;
            toolStripButton12.Enabled = false;
            toolStripButton13.Enabled = false;
            toolStripButton14.Enabled = false;
            toolStripButton15.Enabled = false;
            toolStripButton16.Enabled = false;
            toolStripButton17.Enabled = false;
            toolStripButton18.Enabled = false;
            toolStripButton19.Enabled = false;
            toolStripButton20.Enabled = false;
            toolStripButton21.Enabled = false;
        }

        /// <summary>
        /// 关于: 程序名、加密锁给出的版本、产品序列号和用户名。程序只在 帮助/关于 中调用 ShowFlash(false)。
        /// </summary>
        internal void ShowFlash(bool bStart)
        {
            // Example: m_iVersion 10 with label1 visible gives "ST10x 学习版"; -1 gives "没有找到加密锁".
            string sVersion = "没有找到加密锁";
            if (m_iVersion == 0) sVersion = "未注册";
            else if (m_iVersion > 0) sVersion = "ST" + m_iVersion.ToString() + "x";
            if (label1.Visible) sVersion += " 学习版";
            MessageBox.Show("建筑变形分析系统 ST 10x\n\n版本: " + sVersion
                + "\n产品序列号: " + m_ProductSerialNumber.ToString()
                + "\n用户: " + m_UnitName, "关于");
        }

        private void toolStripButton24_Click(object sender, EventArgs e)
        {
            LayoutMdi(MdiLayout.TileVertical);
        }

        /// <summary>
        /// 新建、打开工程要用加密锁给出的版本(4、5、10)建立工程数据; 保存、拆分和导入(工程树窗口的当前工程)要有打开的工程。
        /// </summary>
        private void ProjectFileCommand_DropDownOpening(object sender, EventArgs e)
        {
            // Only these exact values enable new and open, so any other positive version leaves
            // them off.
            bool bVersion = (m_iVersion == 4 || m_iVersion == 5 || m_iVersion == 10);
            NewProject.Enabled = bVersion;
            OpenProject.Enabled = bVersion;
            bool bData = (m_PJSForm.m_cSTPjsData != null);
            SaveProject.Enabled = bData;
            ProjectSaveAs.Enabled = bData;
            ProjectDiv.Enabled = bData;
            LoadPointsData.Enabled = bData;
            LoadLeverData.Enabled = bData;
        }

        /// <summary>
        /// 输入用户名要有注册(或试用)的加密锁, 与 InputUserName_Click 的条件相同; 注册总是可用。
        /// </summary>
        private void FileMenuRegist_DropDownOpening(object sender, EventArgs e)
        {
            InputUserName.Enabled = (m_iVersion > 0);
        }

        /// <summary>
        /// 主菜单随工程树的选择: 变形分析要有当前建筑物(层), 配置和查询/报表要有当前工程。
        /// </summary>
        private void Mainmenu_MouseHover(object sender, EventArgs e)
        {
            // A null result, meaning no current building or layer, disables the analysis menu.
            Building cTcb = m_cFun.GetTCB(m_PJSForm.m_cCurrentBuilding, m_PJSForm.m_cCurrentBuildingLayer);
            SettlementTools.Enabled = (cTcb != null);
            SysConfigCommand.Enabled = (m_PJSForm.m_cCurrentProject != null);
            IQ_RPCommand.Enabled = (m_PJSForm.m_cCurrentProject != null);
            // This refreshes the File menu items, whose Enabled values MaintoolBar_MouseHover then
            // copies to toolbar buttons.
            ProjectFileCommand_DropDownOpening(null, null);
        }

        /// <summary>
        /// 工具栏随工程树的当前建筑物(层)改变(SetAllToolBar); 新建、打开、保存按钮同工程文件菜单。
        /// </summary>
        private void MaintoolBar_MouseHover(object sender, EventArgs e)
        {
            Building cTcb = m_cFun.GetTCB(m_PJSForm.m_cCurrentBuilding, m_PJSForm.m_cCurrentBuildingLayer);
            // Without a building, every button from 5 to 21 is disabled rather than left in its
            // last state.
            if (cTcb != null) SetAllToolBar(cTcb);
            else AllToolBarEnabledFalse();
            toolStripButton2.Enabled = NewProject.Enabled;
            toolStripButton3.Enabled = OpenProject.Enabled;
            SavePjs.Enabled = SaveProject.Enabled;
        }

        /// <summary>
        /// 跟随工程窗口(Pjs)的选择, 刷新主菜单和工具栏。
        /// </summary>
        private void Pjs_timer_Tick(object sender, EventArgs e)
        {
            // The order matters: the menu is refreshed first, so the toolbar copies current menu
            // states rather than stale ones.
            Mainmenu_MouseHover(null, null);
            MaintoolBar_MouseHover(null, null);
        }
    }
}
