/*
 * Turns main-menu clicks into MDI child windows for curves, unfolded charts, contour maps and a
 * query window, opens two modal dialogs, and asks about saving when the main window closes. Most
 * openers follow one pattern. They ask TestIfTheWindowIsOpened for a child by name. On a negative
 * result they build a new form parented to this container, hand it the shared
 * m_PJSForm.m_pCommonMessage, the project name and m_cSTPjsData, title it from project, building
 * and layer names, and show it. Otherwise they restore and activate the child at the returned
 * index. The current project, building, layer, point and their tree nodes are read straight from
 * the shared TCommonMessage, so they must be set before these menu items are used, and the dialogs
 * and close handler coordinate through the bSTDataSaved flag on m_cSTPjsData.
 */
using System;
using System.Windows.Forms;
using MySql.Data.MySqlClient;

namespace Settlement10x
{
    public partial class MainForm : Form
    {
        #region 主菜单 支撑轴力 点击事件
        /// <summary>
        /// Opens one curve window per point: either the current point, when one is selected, or
        /// each child of the current layer's tree node that carries the mark. Each title has the
        /// form "prefix:project/building/layer/point", built from the tree node texts, and
        /// TestSettlementLine decides per title whether a window is created.
        /// </summary>
        private void ZCZL_Line_Click(object sender, EventArgs e)
        {
            TreeNode nodTemp;
            string cName;
            Building Bd;
            int Number = 0;
            // CommonMessage is the object CreateZCZLLineMapForm later reads through
            // m_PJSForm.m_pCommonMessage, so the PointName1 written here is what that method
            // copies into the new window.
            TCommonMessage CommonMessage = m_PJSForm.m_pCommonMessage;

            Bd = m_cFun.GetTCB(CommonMessage.CurrentBuilding, CommonMessage.CurrentBuildingLayer);

            // The node for the current building and layer is fetched up front, but only the
            // multi-point branch below walks its children.
            nodTemp = m_cFun.GetTCBNode(CommonMessage.CurrentBuildingNode, CommonMessage.CurrentBuildingLayerNode);

            if (CommonMessage.CurrentPoint != null)
            {
                
                // The selected point is charted only when its Checked value is 7, the same value
                // the loop below requires of StateImageIndex; for any other value the click does
                // nothing.
                if (CommonMessage.CurrentPoint.ThisData.Checked == 7)
                {
                    cName = "支撑轴力变化过程线:" + CommonMessage.CurrentProjectNode.Text 
                        + "/" + CommonMessage.CurrentBuildingNode.Text 
                        + "/" + CommonMessage.CurrentBuildingLayerNode.Text 
                        + "/" + CommonMessage.CurrentPointNode.Text;
                    if (TestSettlementLine(cName))
                    {
                        // PointName1 has to be written before CreateZCZLLineMapForm runs, because
                        // for map type 0 that method copies PointName1 into the window as its
                        // point name.
                        CommonMessage.PointName1 = CommonMessage.CurrentPointNode.Text;
                        CreateZCZLLineMapForm(cName, 0, 332);
                    }
                }
            }
            else
            {
                Number = 0;
                // Children are visited in tree order, from FirstNode through NextNode. If the
                // layer node has no children, nodTemp is null at once and the loop body never
                // runs.
                nodTemp = nodTemp.FirstNode;
                while (nodTemp != null)
                {
                    cName = "支撑轴力变化过程线:" + CommonMessage.CurrentProjectNode.Text 
                        + "/" + CommonMessage.CurrentBuildingNode.Text 
                        + "/" + CommonMessage.CurrentBuildingLayerNode.Text 
                        + "/" + nodTemp.Text;
                    // The title is built for every child, but only children whose StateImageIndex
                    // is 7 go on to TestSettlementLine.
                    if (nodTemp.StateImageIndex == 7)
                    {
                        if (TestSettlementLine(cName))
                        {
                            CommonMessage.PointName1 = nodTemp.Text;
                            CreateZCZLLineMapForm(cName, 0, 332);
                            // The count rises only after a window has been created, so titles
                            // rejected by TestSettlementLine do not count toward the limit.
                            Number++;
                            // The test runs after the increment, so the 21st window is already
                            // open when Number reaches 21 and the message shows. The break then
                            // skips every remaining child.
                            if (Number > 20)
                            {
                                MessageBox.Show("  选择的点太多(>20),请分批处理. ");
                                break;
                            }
                        }
                    }
                    nodTemp = nodTemp.NextNode;
                }
            }
        }
        #endregion

        #region 主菜单 创建支撑轴力变化过程线 方法CreateZCZLLineMapForm
        /// <summary>
        /// Builds and shows one non-modal MDI child for a curve. MapType decides which names are
        /// copied from the shared message. Types 0 and 2 copy PointName1 as the point name. Type 1
        /// copies PointName1 and PointName2 as the two error point names. Any other type sets
        /// neither a point name nor the project name.
        /// </summary>
        private void CreateZCZLLineMapForm(string Name, int MapType, int iHelpContext)
        {
            ZCZL_LineMapForm ZCZL_LineMap = new ZCZL_LineMapForm();
            ZCZL_LineMap.MdiParent = this;
            ZCZL_LineMap.Text = Name;
            ZCZL_LineMap.m_iMapType = MapType;
            ZCZL_LineMap.m_cSTPjsData = m_PJSForm.m_cSTPjsData;
            ZCZL_LineMap.m_pCommonMessage = m_PJSForm.m_pCommonMessage;
            ZCZL_LineMap.m_bLoadFile = true;

            // Both name branches also set m_cProjectName from m_cCurrentPjsName, so a type outside
            // 0, 1 and 2 leaves the project name unset on the new form.
            if (MapType == 0 || MapType == 2)
            {
                ZCZL_LineMap.m_cPointName = m_PJSForm.m_pCommonMessage.PointName1;
                ZCZL_LineMap.m_cProjectName = m_PJSForm.m_cCurrentPjsName;
            }

            if (MapType == 1)
            {
                ZCZL_LineMap.m_cErrorPointName1 = m_PJSForm.m_pCommonMessage.PointName1;
                ZCZL_LineMap.m_cErrorPointName2 = m_PJSForm.m_pCommonMessage.PointName2;
                ZCZL_LineMap.m_cProjectName = m_PJSForm.m_cCurrentPjsName;
            }
            // Show is non-modal and returns at once, so the calling loop in ZCZL_Line_Click goes
            // on and can open more windows in the same click.
            ZCZL_LineMap.Show();
        }
        #endregion

        #region 主菜单 支撑轴力组合过程线 典型曲线 点击事件
        /// <summary>
        /// Map type 3 reaches the form as m_iMapType. The title prefix is also the name searched
        /// for an open window.
        /// </summary>
        private void ZCZL_Mass_Click(object sender, EventArgs e)
        {
            OpenZCZLMassLine("支撑轴力变化过程线组合", 3);
        }
        #endregion

        #region 主菜单 支撑轴力组合过程线 典型曲线 类型 Open 方法
        /// <summary>
        /// Opens the single combined window for the current project, building and layer, or brings
        /// an open one forward. A negative index from TestIfTheWindowIsOpened means no match; any
        /// other value is used as an index into MdiChildren.
        /// </summary>
        private void OpenZCZLMassLine(string cName, int iMapType)
        {
            ZCZL_MassLineForm child;
            Form[] fmz;
            int i = TestIfTheWindowIsOpened(cName);
            if (i < 0)
            {
                child = new ZCZL_MassLineForm();
                child.MdiParent = this;
                child.m_pSysconfig = m_PJSForm.m_cCurrentProject.Cfg;
                child.m_pCommonMessage = m_PJSForm.m_pCommonMessage;
                child.m_cSTPjsData = m_PJSForm.m_cSTPjsData;
                child.m_cProjectName = m_PJSForm.m_cCurrentPjsName;
                // The new form starts with m_bHaveLoadedDate set to false, and nothing here loads
                // data into it.
                child.m_bHaveLoadedDate = false;
                child.m_iMapType = iMapType;
                // Project, building and layer names are stored as byte arrays and turned into text
                // by FromBytesToString. With names "P1", "B2" and "L3" the title is
                // "prefix:P1/B2/L3".
                child.Text = cName + ":" + m_cFun.FromBytesToString(child.m_pCommonMessage.CurrentProject.ThisPJ.ProjectName) + "/" + m_cFun.FromBytesToString(child.m_pCommonMessage.CurrentBuilding.ThisData.BuildingName) + "/" + m_cFun.FromBytesToString(child.m_pCommonMessage.CurrentBuildingLayer.ThisData.BuildingName);
                child.Show();
            }
            else
            {
                // MdiChildren is read once into fmz, so each of the three calls below acts on the
                // same array.
                fmz = this.MdiChildren;

                fmz[i].Show();
                // Setting WindowState to Normal undoes a minimized or maximized state before
                // Activate brings the window to the front.
                fmz[i].WindowState = FormWindowState.Normal;
                fmz[i].Activate();
            }
        }
        #endregion

        #region 主菜单 水平位移组合过程线 Open 方法
        /// <summary>
        /// Same open-or-restore steps as OpenZCZLMassLine, but it creates SPWY_MassLineForm. It
        /// takes its title pieces, configuration and data from the same shared fields.
        /// </summary>
        private void OpenSPWYMassLine(string cName, int iMapType)
        {
            SPWY_MassLineForm child;
            Form[] fmz;
            int i = TestIfTheWindowIsOpened(cName);
            if (i < 0)
            {
                child = new SPWY_MassLineForm();
                child.MdiParent = this;
                child.m_pSysconfig = m_PJSForm.m_cCurrentProject.Cfg;
                child.m_pCommonMessage = m_PJSForm.m_pCommonMessage;
                child.m_cSTPjsData = m_PJSForm.m_cSTPjsData;
                child.m_cProjectName = m_PJSForm.m_cCurrentPjsName;
                child.m_bHaveLoadedDate = false;
                child.m_iMapType = iMapType;
                child.Text = cName + ":" + m_cFun.FromBytesToString(child.m_pCommonMessage.CurrentProject.ThisPJ.ProjectName) + "/" + m_cFun.FromBytesToString(child.m_pCommonMessage.CurrentBuilding.ThisData.BuildingName) + "/" + m_cFun.FromBytesToString(child.m_pCommonMessage.CurrentBuildingLayer.ThisData.BuildingName);
                child.Show();
            }
            else
            {
                fmz = this.MdiChildren;

                fmz[i].Show();
                fmz[i].WindowState = FormWindowState.Normal;
                fmz[i].Activate();
            }
        }
        #endregion

        #region 主菜单 水平位移组合过程线 典型曲线 点击事件
        /// <summary>
        /// Passes map type 3. The title prefix doubles as the lookup name in OpenSPWYMassLine.
        /// </summary>
        private void SPWY_MassLine_Click(object sender, EventArgs e)
        {
            OpenSPWYMassLine("水平位移过程线组合", 3);
        }
        #endregion

        #region 主菜单 水位变化组合过程线 典型曲线 点击事件
        /// <summary>
        /// Passes map type 3 to OpenSWMassLine. The prefix is both the window title start and the
        /// search name.
        /// </summary>
        private void SW_MassLine_Click(object sender, EventArgs e)
        {
            OpenSWMassLine("水位变化过程线组合", 3);
        }
        #endregion

        #region 主菜单 水位变化组合过程线 典型曲线 类型 Open 方法
        /// <summary>
        /// Same open-or-restore steps and field setup as OpenZCZLMassLine, creating SW_MassLineForm
        /// instead.
        /// </summary>
        private void OpenSWMassLine(string cName, int iMapType)
        {
            SW_MassLineForm child;
            Form[] fmz;
            int i = TestIfTheWindowIsOpened(cName);
            if (i < 0)
            {
                child = new SW_MassLineForm();
                child.MdiParent = this;
                child.m_pSysconfig = m_PJSForm.m_cCurrentProject.Cfg;
                child.m_pCommonMessage = m_PJSForm.m_pCommonMessage;
                child.m_cSTPjsData = m_PJSForm.m_cSTPjsData;
                child.m_cProjectName = m_PJSForm.m_cCurrentPjsName;
                child.m_bHaveLoadedDate = false;
                child.m_iMapType = iMapType;
                child.Text = cName + ":" + m_cFun.FromBytesToString(child.m_pCommonMessage.CurrentProject.ThisPJ.ProjectName) + "/" + m_cFun.FromBytesToString(child.m_pCommonMessage.CurrentBuilding.ThisData.BuildingName) + "/" + m_cFun.FromBytesToString(child.m_pCommonMessage.CurrentBuildingLayer.ThisData.BuildingName);
                child.Show();
            }
            else
            {
                fmz = this.MdiChildren;

                fmz[i].Show();
                fmz[i].WindowState = FormWindowState.Normal;
                fmz[i].Activate();
            }
        }
        #endregion

        #region 主菜单 裂缝变化组合过程线 典型曲线 点击事件
        /// <summary>
        /// Passes map type 3 to OpenLFMassLine, whose title prefix is also the lookup name.
        /// </summary>
        private void LF_Mass_Click(object sender, EventArgs e)
        {
            OpenLFMassLine("裂缝变化过程线组合", 3);
        }
        #endregion

        #region 主菜单 裂缝变化组合过程线 典型曲线 类型 Open 方法
        /// <summary>
        /// Same open-or-restore steps and field setup as OpenZCZLMassLine, creating LF_MassLineForm
        /// instead.
        /// </summary>
        private void OpenLFMassLine(string cName, int iMapType)
        {
            LF_MassLineForm child;
            Form[] fmz;
            int i = TestIfTheWindowIsOpened(cName);
            if (i < 0)
            {
                child = new LF_MassLineForm();
                child.MdiParent = this;
                child.m_pSysconfig = m_PJSForm.m_cCurrentProject.Cfg;
                child.m_pCommonMessage = m_PJSForm.m_pCommonMessage;
                child.m_cSTPjsData = m_PJSForm.m_cSTPjsData;
                child.m_cProjectName = m_PJSForm.m_cCurrentPjsName;
                child.m_bHaveLoadedDate = false;
                child.m_iMapType = iMapType;
                child.Text = cName + ":" + m_cFun.FromBytesToString(child.m_pCommonMessage.CurrentProject.ThisPJ.ProjectName) + "/" + m_cFun.FromBytesToString(child.m_pCommonMessage.CurrentBuilding.ThisData.BuildingName) + "/" + m_cFun.FromBytesToString(child.m_pCommonMessage.CurrentBuildingLayer.ThisData.BuildingName);
                child.Show();
            }
            else
            {
                fmz = this.MdiChildren;

                fmz[i].Show();
                fmz[i].WindowState = FormWindowState.Normal;
                fmz[i].Activate();
            }
        }
        #endregion

        #region 主菜单 展开图1 加载类型ID 参数 方法
        /// <summary>
        /// Opens one of six chart forms chosen by iID, from 11 to 16. Each form is built with the
        /// shared message and project name and then given m_cSTPjsData. Any other iID builds
        /// nothing. When TestIfTheWindowIsOpened finds sMapName, the existing child is restored
        /// instead.
        /// </summary>
        private void Open_ZKT_1(int iID, string sMapName)
        {
            SPWY_ZhanKai1Form cSPWYForm;
            ZCZL_ZhanKai1Form cZCZLForm;
            ST_ZhanKai1Form cSTForm;
            SCWY_ZhanKai1Form cSCWYForm;
            SW_ZhanKai1Form cSWForm;
            LF_ZhanKai1Form cLFForm;

            string cName;
            int i = TestIfTheWindowIsOpened(sMapName);
            // GetTCB resolves the current building and layer pair to the Building whose ID and
            // name shape the title.
            Building Bd = m_cFun.GetTCB(m_PJSForm.m_pCommonMessage.CurrentBuilding, m_PJSForm.m_pCommonMessage.CurrentBuildingLayer);
            if (i < 0)
            {
                // When Bd's ID is below 10, the title uses only Bd's own name plus the fixed
                // suffix "沉降". Otherwise it uses the current building's name followed by Bd's
                // name. With ID 12, project "P", building "B" and Bd named "L", the title is
                // "sMapName:P/B/L".
                if (Bd.ThisData.BuildingID < 10)
                    cName = sMapName + ":" + m_cFun.FromBytesToString(m_PJSForm.m_pCommonMessage.CurrentProject.ThisPJ.ProjectName) + "/" + m_cFun.FromBytesToString(Bd.ThisData.BuildingName) + "/" + "沉降";
                else
                    cName = sMapName + ":" + m_cFun.FromBytesToString(m_PJSForm.m_pCommonMessage.CurrentProject.ThisPJ.ProjectName) + "/" + m_cFun.FromBytesToString(m_PJSForm.m_pCommonMessage.CurrentBuilding.ThisData.BuildingName) + "/" + m_cFun.FromBytesToString(Bd.ThisData.BuildingName);
                // Every case sets MdiParent, Text and m_cSTPjsData before Show, so these values
                // are in place when the form first loads and displays.
                switch (iID)
                {
                    case 11:
                        cSPWYForm = new SPWY_ZhanKai1Form(m_PJSForm.m_pCommonMessage, m_PJSForm.m_cCurrentPjsName);
                        cSPWYForm.MdiParent = this;
                        cSPWYForm.Text = cName;
                        cSPWYForm.m_cSTPjsData = m_PJSForm.m_cSTPjsData;
                        cSPWYForm.Show();
                        break;
                    case 12:
                        cZCZLForm = new ZCZL_ZhanKai1Form(m_PJSForm.m_pCommonMessage, m_PJSForm.m_cCurrentPjsName);
                        cZCZLForm.MdiParent = this;
                        cZCZLForm.Text = cName;
                        cZCZLForm.m_cSTPjsData = m_PJSForm.m_cSTPjsData;
                        cZCZLForm.Show();
                        break;
                    case 13:
                        cSTForm = new ST_ZhanKai1Form(m_PJSForm.m_pCommonMessage, m_PJSForm.m_cCurrentPjsName);
                        cSTForm.MdiParent = this;
                        cSTForm.Text = cName;
                        cSTForm.m_cSTPjsData = m_PJSForm.m_cSTPjsData;
                        cSTForm.Show();
                        break;
                    case 14:
                        cSCWYForm = new SCWY_ZhanKai1Form(m_PJSForm.m_pCommonMessage, m_PJSForm.m_cCurrentPjsName);
                        cSCWYForm.MdiParent = this;
                        cSCWYForm.Text = cName;
                        cSCWYForm.m_cSTPjsData = m_PJSForm.m_cSTPjsData;
                        cSCWYForm.Show();
                        break;
                    case 15:
                        cSWForm = new SW_ZhanKai1Form(m_PJSForm.m_pCommonMessage, m_PJSForm.m_cCurrentPjsName);
                        cSWForm.MdiParent = this;
                        cSWForm.Text = cName;
                        cSWForm.m_cSTPjsData = m_PJSForm.m_cSTPjsData;
                        cSWForm.Show();
                        break;
                    case 16:
                        cLFForm = new LF_ZhanKai1Form(m_PJSForm.m_pCommonMessage, m_PJSForm.m_cCurrentPjsName);
                        cLFForm.MdiParent = this;
                        cLFForm.Text = cName;
                        cLFForm.m_cSTPjsData = m_PJSForm.m_cSTPjsData;
                        cLFForm.Show();
                        break;
                }
            }
            else
            {
                // This branch indexes MdiChildren directly on each call instead of first copying
                // it into a local array.
                MdiChildren[i].Show();
                MdiChildren[i].WindowState = FormWindowState.Normal;
                MdiChildren[i].Activate();
            }
        }
        #endregion

        #region 主菜单 沉降展开图（1）
        private void ST_ZKT1_Click(object sender, EventArgs e)
        {
            // ID 13 selects ST_ZhanKai1Form in Open_ZKT_1.
            Open_ZKT_1(13, "沉降展开图(1)");
        }
        #endregion

        #region 主菜单 水平位移展开图(1)
        private void SPWY_ZKT1_Click(object sender, EventArgs e)
        {
            // ID 11 selects SPWY_ZhanKai1Form in Open_ZKT_1.
            Open_ZKT_1(11, "水平位移展开图(1)");
        }
        #endregion

        #region 主菜单 支撑轴力展开图(1)
        private void ZCZL_ZKT1_Click(object sender, EventArgs e)
        {
            // ID 12 selects ZCZL_ZhanKai1Form in Open_ZKT_1.
            Open_ZKT_1(12, "支撑轴力展开图(1)");
        }
        #endregion

        #region 主菜单 水位变化展开图(1)
        private void SW_ZKT1_Click(object sender, EventArgs e)
        {
            // ID 15 selects SW_ZhanKai1Form in Open_ZKT_1.
            Open_ZKT_1(15, "水位变化展开图(1)");
        }
        #endregion

        #region 主菜单 裂缝变化展开图(1)
        private void LF_ZKT1_Click(object sender, EventArgs e)
        {
            // ID 16 selects LF_ZhanKai1Form in Open_ZKT_1.
            Open_ZKT_1(16, "裂缝变化展开图(1)");
        }
        #endregion

        #region 主菜单 深层位移展开图(1)
        private void SCWY_ZKT1_Click(object sender, EventArgs e)
        {
            // ID 14 selects SCWY_ZhanKai1Form in Open_ZKT_1.
            Open_ZKT_1(14, "深层位移展开图(1)");
        }
        #endregion

        #region 主菜单 沉降展开图（2）
        private void ST_ZKT2_Click(object sender, EventArgs e)
        {
            // ID 13 selects ST_DisForm in Open_ZKT_2.
            Open_ZKT_2(13, "沉降展开图(2)");
        }
        #endregion

        #region 主菜单 加载 展开图2 类型 id ，文件名
        /// <summary>
        /// Follows the same lookup, title rule and ID range as Open_ZKT_1, but IDs 11 to 16 map to
        /// the *_DisForm classes. An unmatched ID again creates nothing.
        /// </summary>
        private void Open_ZKT_2(int iID, string sMapName)
        {
            SPWY_DisForm cSPWYForm;
            ZCZL_DisForm cZCZLForm;
            ST_DisForm cSTForm;
            SCWY_DisForm cSCWYForm;
            SW_DisForm cSWForm;
            LF_DisForm cLFForm;

            string cName;
            int i = TestIfTheWindowIsOpened(sMapName);
            Building Bd = m_cFun.GetTCB(m_PJSForm.m_pCommonMessage.CurrentBuilding, m_PJSForm.m_pCommonMessage.CurrentBuildingLayer);
            if (i < 0)
            {
                if (Bd.ThisData.BuildingID < 10)
                    cName = sMapName + ":" + m_cFun.FromBytesToString(m_PJSForm.m_pCommonMessage.CurrentProject.ThisPJ.ProjectName) + "/" + m_cFun.FromBytesToString(Bd.ThisData.BuildingName) + "/" + "沉降";
                else
                    cName = sMapName + ":" + m_cFun.FromBytesToString(m_PJSForm.m_pCommonMessage.CurrentProject.ThisPJ.ProjectName) + "/" + m_cFun.FromBytesToString(m_PJSForm.m_pCommonMessage.CurrentBuilding.ThisData.BuildingName) + "/" + m_cFun.FromBytesToString(Bd.ThisData.BuildingName);

                switch (iID)
                {
                    case 11:
                        cSPWYForm = new SPWY_DisForm(m_PJSForm.m_pCommonMessage, m_PJSForm.m_cCurrentPjsName);
                        cSPWYForm.MdiParent = this;
                        cSPWYForm.Text = cName;
                        cSPWYForm.m_cSTPjsData = m_PJSForm.m_cSTPjsData;
                        cSPWYForm.Show();
                        break;

                    case 12:
                        cZCZLForm = new ZCZL_DisForm(m_PJSForm.m_pCommonMessage, m_PJSForm.m_cCurrentPjsName);
                        cZCZLForm.MdiParent = this;
                        cZCZLForm.Text = cName;
                        cZCZLForm.m_cSTPjsData = m_PJSForm.m_cSTPjsData;
                        cZCZLForm.Show();
                        break;
                    case 13:
                        cSTForm = new ST_DisForm(m_PJSForm.m_pCommonMessage, m_PJSForm.m_cCurrentPjsName);
                        cSTForm.MdiParent = this;
                        cSTForm.Text = cName;
                        cSTForm.m_cSTPjsData = m_PJSForm.m_cSTPjsData;
                        cSTForm.Show();
                        break;
                    case 14:
                        cSCWYForm = new SCWY_DisForm(m_PJSForm.m_pCommonMessage, m_PJSForm.m_cCurrentPjsName);
                        cSCWYForm.MdiParent = this;
                        cSCWYForm.Text = cName;
                        cSCWYForm.m_cSTPjsData = m_PJSForm.m_cSTPjsData;
                        cSCWYForm.Show();
                        break;
                    case 15:
                        cSWForm = new SW_DisForm(m_PJSForm.m_pCommonMessage, m_PJSForm.m_cCurrentPjsName);
                        cSWForm.MdiParent = this;
                        cSWForm.Text = cName;
                        cSWForm.m_cSTPjsData = m_PJSForm.m_cSTPjsData;
                        cSWForm.Show();
                        break;
                    case 16:
                        cLFForm = new LF_DisForm(m_PJSForm.m_pCommonMessage, m_PJSForm.m_cCurrentPjsName);
                        cLFForm.MdiParent = this;
                        cLFForm.Text = cName;
                        cLFForm.m_cSTPjsData = m_PJSForm.m_cSTPjsData;
                        cLFForm.Show();
                        break;
                }
            }
            else
            {
                MdiChildren[i].Show();
                MdiChildren[i].WindowState = FormWindowState.Normal;
                MdiChildren[i].Activate();
            }
        }
        #endregion

        #region 主菜单 水平位移展开图(2)
        /// <summary>
        /// Branches on the point type of the resolved building. Type 1 opens ZBWY_DisForm here; any
        /// other type falls through to Open_ZKT_2 with ID 11. Both paths search for the same name,
        /// so an open window of either kind is found.
        /// </summary>
        private void SPWY_ZKT2_Click(object sender, EventArgs e)
        {
            int i;
            string cName;

            Building Bd = m_cFun.GetTCB(m_PJSForm.m_pCommonMessage.CurrentBuilding, m_PJSForm.m_pCommonMessage.CurrentBuildingLayer);

            if (m_cFun.GetBuildingsPointType(Bd) == 1)
            {
                i = TestIfTheWindowIsOpened("水平位移展开图(2)");
                if (i < 0)
                {
                    // Unlike Open_ZKT_2, this branch always uses the current building's name
                    // followed by Bd's name and has no case for IDs below 10.
                    cName = "水平位移展开图(2):" + m_cFun.FromBytesToString(m_PJSForm.m_pCommonMessage.CurrentProject.ThisPJ.ProjectName)
                                  + "/" + m_cFun.FromBytesToString(m_PJSForm.m_pCommonMessage.CurrentBuilding.ThisData.BuildingName)
                                  + "/" + m_cFun.FromBytesToString(Bd.ThisData.BuildingName);

                    ZBWY_DisForm ZBWYForm = new ZBWY_DisForm(m_PJSForm.m_pCommonMessage, m_PJSForm.m_cCurrentPjsName);
                    ZBWYForm.MdiParent = this;
                    ZBWYForm.Text = cName;
                    ZBWYForm.m_cSTPjsData = m_PJSForm.m_cSTPjsData;
                    ZBWYForm.Show();
                }
                else
                {
                    MdiChildren[i].Show();
                    MdiChildren[i].WindowState = FormWindowState.Normal;
                    MdiChildren[i].Activate();
                }
            }
            else
                Open_ZKT_2(11, "水平位移展开图(2)");
        }
        #endregion

        #region 主菜单 支撑轴力展开图(2)
        private void ZCZL_ZKT2_Click(object sender, EventArgs e)
        {
            // ID 12 selects ZCZL_DisForm in Open_ZKT_2.
            Open_ZKT_2(12, "支撑轴力展开图(2)");
        }
        #endregion

        #region 主菜单 深层位移展开图(2)
        private void SCWY_ZKT2_Click(object sender, EventArgs e)
        {
            // ID 14 selects SCWY_DisForm in Open_ZKT_2.
            Open_ZKT_2(14, "深层位移展开图(2)");
        }
        #endregion

        #region 主菜单 水位变化展开图(2)
        private void SW_ZKT2_Click(object sender, EventArgs e)
        {
            // ID 15 selects SW_DisForm in Open_ZKT_2.
            Open_ZKT_2(15, "水位变化展开图(2)");
        }
        #endregion

        #region 主菜单 裂缝变化展开图(2)
        private void LF_ZKY2_Click(object sender, EventArgs e)
        {
            // ID 16 selects LF_DisForm in Open_ZKT_2.
            Open_ZKT_2(16, "裂缝变化展开图(2)");
        }
        #endregion

        #region 主菜单 沉降曲线图
        private void ST_Contour_Click(object sender, EventArgs e)
        {
            // ID 2 is passed on to the ST_ContoursForm constructor.
            ST_OpenContoursFrom(2, "等沉降曲线图");
        }
        #endregion

        #region 主菜单 等沉降速度曲线图
        private void ST_SpeedContour_Click(object sender, EventArgs e)
        {
            // ID 3 is passed on to the ST_ContoursForm constructor. This gives a window separate
            // from the ID 2 one because the lookup names differ.
            ST_OpenContoursFrom(3, "等沉降速度曲线图");
        }
        #endregion

        #region 沉降 打开 沉降等值线图 or 等沉降速度线图
        /// <summary>
        /// Opens ST_ContoursForm with the iID it receives. The title follows the same ID-below-10
        /// rule as Open_ZKT_1.
        /// </summary>
        private void ST_OpenContoursFrom(int iID, string sMapName)
        {
            ST_ContoursForm cSTForm;
            int i = TestIfTheWindowIsOpened(sMapName);
            string cName;
            Building Bd = m_cFun.GetTCB(m_PJSForm.m_pCommonMessage.CurrentBuilding, m_PJSForm.m_pCommonMessage.CurrentBuildingLayer);

            if (i < 0)
            {
                if (Bd.ThisData.BuildingID < 10)
                    cName = sMapName + ":" + m_cFun.FromBytesToString(m_PJSForm.m_pCommonMessage.CurrentProject.ThisPJ.ProjectName) + "/" + m_cFun.FromBytesToString(Bd.ThisData.BuildingName) + "/" + "沉降";
                else
                    cName = sMapName + ":" + m_cFun.FromBytesToString(m_PJSForm.m_pCommonMessage.CurrentProject.ThisPJ.ProjectName) + "/" + m_cFun.FromBytesToString(m_PJSForm.m_pCommonMessage.CurrentBuilding.ThisData.BuildingName) + "/" + m_cFun.FromBytesToString(Bd.ThisData.BuildingName);

                cSTForm = new ST_ContoursForm(m_PJSForm.m_pCommonMessage, m_PJSForm.m_cCurrentPjsName, iID);
                cSTForm.MdiParent = this;
                cSTForm.Text = cName;
                cSTForm.m_cSTPjsData = m_PJSForm.m_cSTPjsData;
                cSTForm.Show();
            }
            else
            {
                MdiChildren[i].Show();
                MdiChildren[i].WindowState = FormWindowState.Normal;
                MdiChildren[i].Activate();
            }
        }
        #endregion

        #region 沉降 打开 区域等沉降曲线图、区域等沉降速度曲线图
        /// <summary>
        /// Project-wide variant. The title carries only the project name, with no building or
        /// layer, and iID (4 or 5 from the handlers below) goes to ST_AreoContoursForm's
        /// constructor.
        /// </summary>
        private void ST_OpenAreoContoursFrom(int iID, string sMapName)
        {
            ST_AreoContoursForm cSTForm;
            int i = TestIfTheWindowIsOpened(sMapName);
            if (i < 0)
            {
                cSTForm = new ST_AreoContoursForm(m_PJSForm.m_pCommonMessage, m_PJSForm.m_cCurrentPjsName, iID);
                cSTForm.MdiParent = this;
                cSTForm.Text = sMapName + ":" + m_cFun.FromBytesToString(m_PJSForm.m_pCommonMessage.CurrentProject.ThisPJ.ProjectName);
                cSTForm.m_cSTPjsData = m_PJSForm.m_cSTPjsData;
                cSTForm.Show();
            }
            else
            {
                MdiChildren[i].Show();
                MdiChildren[i].WindowState = FormWindowState.Normal;
                MdiChildren[i].Activate();
            }
        }
        #endregion

        #region 主菜单 工程区域等沉降曲线图
        private void ST_AreoContour_Click(object sender, EventArgs e)
        {
            ST_OpenAreoContoursFrom(4, "工程区域等沉降曲线图");
        }
        #endregion

        #region 主菜单 工程区域等沉降速度曲线图
        private void ST_AreoSpeedContour_Click(object sender, EventArgs e)
        {
            ST_OpenAreoContoursFrom(5, "工程区域等沉降速度曲线图");
        }
        #endregion

        #region 主菜单 深层位移 深度-位移曲线图
        private void SCWY_SDWY_Click(object sender, EventArgs e)
        {
            // Map type 0 goes to SCWY_LineMapForm through OpenSCWYLines and CreateSCWYLines.
            OpenSCWYLines("深度-位移曲线图", 0, 2024);
        }
        #endregion

        #region 主菜单 深层位移 时间-位移曲线图
        private void SCWY_SJWY_Click(object sender, EventArgs e)
        {
            // Map type 1 goes to SCWY_LineMapForm through the same path as the handler above.
            OpenSCWYLines("时间-位移曲线图", 1, 2024);
        }
        #endregion

        #region 主菜单 深层位移 生成 深度-位移 or 时间-位移 曲线图
        /// <summary>
        /// Follows the same selection rules as ZCZL_Line_Click, with a Checked or StateImageIndex
        /// value of 7, a TestSettlementLine gate per title and a stop after the 21st window. It
        /// passes each point's SettlementPoints object to the new form directly instead of going
        /// through shared state.
        /// </summary>
        private void OpenSCWYLines(string cName, int MapType, int iHelpContext)
        {
            int Number;
            TreeNode nodTemp;
            string s;
            Building Bd;
            TCommonMessage CommonMessage = m_PJSForm.m_pCommonMessage;

            Bd = m_cFun.GetTCB(CommonMessage.CurrentBuilding, CommonMessage.CurrentBuildingLayer);

            nodTemp = m_cFun.GetTCBNode(CommonMessage.CurrentBuildingNode, CommonMessage.CurrentBuildingLayerNode);

            // Returns before any window is made unless the resolved building's ID is 14.
            if (Bd.ThisData.BuildingID != 14) return;

            if (CommonMessage.CurrentPoint != null)
            {
                if (CommonMessage.CurrentPoint.ThisData.Checked == 7)
                {
                    s = cName + ":" + CommonMessage.CurrentProjectNode.Text
                        + "/" + CommonMessage.CurrentBuildingNode.Text
                        + "/" + CommonMessage.CurrentBuildingLayerNode.Text
                        + "/" + CommonMessage.CurrentPointNode.Text;
                    if (TestSettlementLine(s))
                    {
                        // The current point object goes straight into the constructor, so no field
                        // of the shared message has to be set first.
                        CreateSCWYLines(s, MapType, CommonMessage.CurrentPoint, iHelpContext);
                    }
                }
            }
            else
            {
                Number = 0;
                nodTemp = nodTemp.FirstNode;
                while (nodTemp != null)
                {
                    s = cName + ":" + CommonMessage.CurrentProjectNode.Text
                        + "/" + CommonMessage.CurrentBuildingNode.Text
                        + "/" + CommonMessage.CurrentBuildingLayerNode.Text
                        + "/" + nodTemp.Text;
                    if (nodTemp.StateImageIndex == 7)
                    {
                        if (TestSettlementLine(s))
                        {
                            // The node's Tag is cast to SettlementPoints. A Tag of another type
                            // throws InvalidCastException, and a null Tag passes null to the form.
                            CreateSCWYLines(s, MapType, (SettlementPoints)nodTemp.Tag, iHelpContext);
                            Number++;
                            // As in ZCZL_Line_Click, the window is created and counted before the
                            // check, so the message follows the 21st window.
                            if (Number > 20)
                            {
                                MessageBox.Show("  选择的点太多(>20),请分批处理. ");
                                break;
                            }
                        }
                    }
                    nodTemp = nodTemp.NextNode;
                }
            }
        }
        #endregion

        #region 主菜单 深层位移 创建 深度-位移 or 时间-位移 曲线图
        /// <summary>
        /// Map type and point go in through the constructor; only the title and m_cSTPjsData are
        /// set afterwards.
        /// </summary>
        private void CreateSCWYLines(string Name, int MapType, SettlementPoints sp, int iHelpContext)
        {
            SCWY_LineMapForm SCWY_LineMap = new SCWY_LineMapForm(m_PJSForm.m_pCommonMessage, m_PJSForm.m_cCurrentPjsName, MapType, sp);
            SCWY_LineMap.MdiParent = this;
            SCWY_LineMap.Text = Name;
            SCWY_LineMap.m_cSTPjsData = m_PJSForm.m_cSTPjsData;
            SCWY_LineMap.Show();
        }
        #endregion

        #region 主菜单 查询点击事件
        private void IqItem_Click(object sender, EventArgs e)
        {
            // Needs a current project, then works out the query ID before opening or updating the
            // query window.
            if (m_PJSForm.m_cCurrentProject == null) return;
            GetCurrentIQID();
            IqItemsLoad(m_iCurrentIQID);
        }
        #endregion

        #region 主菜单 查询方法GetCurrentIQID
        /// <summary>
        /// Sets m_iCurrentIQID from the current building and layer. A value of -1 first becomes 13.
        /// A null building then leaves 13 on first use, or the previous value later. Building IDs
        /// 0, 3 and 4 give 13. Otherwise the layer's BuildingID is used, replaced by 10 when the
        /// layer's point type is 1: a layer with ID 12 gives 10 with point type 1 and 12 with any
        /// other type.
        /// </summary>
        private void GetCurrentIQID()
        {
            if (m_iCurrentIQID == -1) m_iCurrentIQID = 13;
            if (m_PJSForm.m_pCommonMessage.CurrentBuilding != null)
            {
                if (m_PJSForm.m_pCommonMessage.CurrentBuilding.ThisData.BuildingID == 0
                    || m_PJSForm.m_pCommonMessage.CurrentBuilding.ThisData.BuildingID == 3
                    || m_PJSForm.m_pCommonMessage.CurrentBuilding.ThisData.BuildingID == 4)
                    m_iCurrentIQID = 13;
                else
                {

                    // A null layer skips the update and keeps whatever ID was there before.
                    if (m_PJSForm.m_pCommonMessage.CurrentBuildingLayer != null)
                    {
                        m_iCurrentIQID = m_PJSForm.m_pCommonMessage.CurrentBuildingLayer.ThisData.BuildingID;
                        if (m_cFun.GetBuildingsPointType(m_PJSForm.m_pCommonMessage.CurrentBuildingLayer) == 1) m_iCurrentIQID = 10;
                    }
                }
            }
        }
        #endregion

        #region 主菜单 查询方法IqItemsLoad
        /// <summary>
        /// Keeps one query window, found under "查询". A new window gets the ID through its
        /// constructor. An existing one has m_iIqID overwritten and is then refreshed, so any use
        /// of the new ID has to come from IqForm itself.
        /// </summary>
        private void IqItemsLoad(int iIqID)
        {
            int i = TestIfTheWindowIsOpened("查询");

            IqForm childform;

            if (i < 0)
            {

                childform = new IqForm(m_PJSForm.m_pCommonMessage, m_PJSForm.m_cCurrentProject.Cfg, m_PJSForm.m_cSTPjsData, iIqID);
                childform.MdiParent = this;
                // WindowState is set after Show, so the window ends up restored regardless of the
                // state it was shown in.
                childform.Show();
                //------------------将查询窗口正常化(缩小)------------------------------
                childform.WindowState = FormWindowState.Normal;
                
            }
            else
            {
                // The cast assumes the child matched by "查询" is an IqForm; a child of another type
                // throws InvalidCastException.
                childform = (IqForm)MdiChildren[i];
                childform.m_iIqID = iIqID;
                MdiChildren[i].WindowState = FormWindowState.Normal;
                MdiChildren[i].Refresh();
                MdiChildren[i].Activate();

            }

        }
        #endregion

        #region 主菜单 PJS管理点击事件
        private void PJSManager_Click(object sender, EventArgs e)
        {
            if (m_PJSForm.m_cCurrentProject == null) return;
            // The dialog gets the project tree, the current project and its name. Its result is
            // read back through m_bSTDataSaved once it closes.
            PjsManagerForm PjsManager = new PjsManagerForm(m_PJSForm.ProjectTreeView, m_PJSForm.m_cCurrentProject, m_PJSForm.m_cCurrentPjsName);
            PjsManager.ShowDialog();
            // Only a false result changes anything: it clears bSTDataSaved so the close handler
            // later asks about saving. A true result never sets the flag back.
            if (!PjsManager.m_bSTDataSaved) m_PJSForm.m_cSTPjsData.bSTDataSaved = false;
            // A form shown with ShowDialog is not disposed when it closes, so Dispose runs here,
            // after its result field has been read.
            PjsManager.Dispose();
        }
        #endregion

        #region 主菜单 工作基点稳定性分析
        private void 工作基点稳定性分析ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Warns instead of returning silently when no project is current, unlike the handlers
            // above.
            if (m_PJSForm.m_cCurrentProject == null)
            {
                MessageBox.Show(" 请选择当前工程. ");
                return;
            }
            BassDefForm cBassDef = new BassDefForm(m_PJSForm.m_cCurrentProject, m_PJSForm.m_cCurrentPjsName);
            cBassDef.ShowDialog();
            // As with the project manager dialog, an unsaved result only clears bSTDataSaved and
            // never sets it.
            if(!(cBassDef.m_bSTDataSaved)) m_PJSForm.m_cSTPjsData.bSTDataSaved = false;
            cBassDef.Dispose();
        }
        #endregion

        /// <summary>
        /// Prompts only when project data exists and bSTDataSaved is false. With null data it
        /// returns and leaves e.Cancel as it came in, so closing goes ahead.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_PJSForm.m_cSTPjsData == null) return;
            if (!(m_PJSForm.m_cSTPjsData.bSTDataSaved))
            {
                switch (MessageBox.Show("工程文件:" + m_PJSForm.m_cCurrentPjsName + " 未保存,保存吗?", "保存信息",
                MessageBoxButtons.YesNoCancel, 
                MessageBoxIcon.Asterisk,
                MessageBoxDefaultButton.Button1))
                {
                    case DialogResult.Yes:
                        // The save menu handler is called directly with null sender and arguments,
                        // and closing is allowed right after, whatever that handler did.
                        保存工程ToolStripMenuItem_Click(null, null);
                        e.Cancel = false;
                        break;
                    case DialogResult.Cancel:
                        // Cancel keeps the main window open with its data unsaved; No closes
                        // without saving.
                        e.Cancel = true;
                        break;
                    case DialogResult.No:
                        e.Cancel = false;
                        break;
                        
                }
            }
            else
                e.Cancel = false;
        }

        private void 退出系统xToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, so leaving through this menu item goes through the same
            // unsaved-data prompt.
            Close();
        }
    }
}
