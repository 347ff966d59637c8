/*
 * Main-window project menu items forward to the same-named handlers on the project tree form,
 * passing null for the sender and the event arguments. The one piece of logic here is
 * PjsCommand_DropDownOpening. Each time the menu drops down, it recomputes the Enabled state of
 * the project items from the current tree selection and the version number.
 */
using System;
using System.Windows.Forms;

namespace Settlement10x
{
    // 工程文件与工程操作菜单：转给工程树窗口
    public partial class MainForm : Form
    {
        private void 新工程NToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // The forwarders drop their own sender and EventArgs, so the target handlers act only
            // on the tree form's own state.
            m_PJSForm.新工程NToolStripMenuItem1_Click(null, null);
        }

        private void 保存工程ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_PJSForm.保存工程ToolStripMenuItem_Click(null, null);
        }

        private void 工程另存为ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_PJSForm.工程另存为ToolStripMenuItem_Click(null, null);
        }

        private void LoadOtherPrjData_Click(object sender, EventArgs e)
        {
            m_PJSForm.LoadOtherPrjData_Click(null, null);
        }

        private void 导入工程沉降点数据ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_PJSForm.导入工程沉降点数据ToolStripMenuItem_Click(null, null);
        }

        /// <summary>
        /// This item forwards to a handler with a different name, MenuItemLoadDLeversData_Click.
        /// </summary>
        private void LoadLeverData_Click(object sender, EventArgs e)
        {
            m_PJSForm.MenuItemLoadDLeversData_Click(null, null);
        }

        private void ProjectDiv_Click(object sender, EventArgs e)
        {
            m_PJSForm.ProjectDiv_Click(null, null);
        }

        private void LoadConfigItem_Click(object sender, EventArgs e)
        {
            m_PJSForm.LoadConfigItem_Click(null, null);
        }

        private void DefaultCfg_Click(object sender, EventArgs e)
        {
            m_PJSForm.DefaultCfg_Click(null, null);
        }

        private void SetTheDefaultLimitOfPoint_Click(object sender, EventArgs e)
        {
            m_PJSForm.SetTheDefaultLimitOfPoint_Click(null, null);
        }

        /// <summary>
        /// The one-line forwarders below follow the same pattern for the tree's new, add, select,
        /// delete and paste commands.
        /// </summary>
        private void MenuItemNewPrj_Click(object sender, EventArgs e) { m_PJSForm.MenuItemNewPrj_Click(null, null); }
        private void MenuItemNewJK_Click(object sender, EventArgs e) { m_PJSForm.MenuItemNewJK_Click(null, null); }
        private void MenuItemNewB_Click(object sender, EventArgs e) { m_PJSForm.MenuItemNewB_Click(null, null); }
        private void MenuItemAdd_ST_Click(object sender, EventArgs e) { m_PJSForm.MenuItemAdd_ST_Click(null, null); }
        private void MenuItemAdd_SPWY_Click(object sender, EventArgs e) { m_PJSForm.MenuItemAdd_SPWY_Click(null, null); }
        private void MenuItemAdd_SCWY_Click(object sender, EventArgs e) { m_PJSForm.MenuItemAdd_SCWY_Click(null, null); }
        private void MenuItemAdd_ZCZL_Click(object sender, EventArgs e) { m_PJSForm.MenuItemAdd_ZCZL_Click(null, null); }
        private void MenuItemAdd_SW_Click(object sender, EventArgs e) { m_PJSForm.MenuItemAdd_SW_Click(null, null); }
        private void MenuItemAdd_LF_Click(object sender, EventArgs e) { m_PJSForm.MenuItemAdd_LF_Click(null, null); }
        private void MenuItemAdd_GZJD_Click(object sender, EventArgs e) { m_PJSForm.MenuItemAdd_GZJD_Click(null, null); }
        private void MenuItemAdd_JDGC_Click(object sender, EventArgs e) { m_PJSForm.MenuItemAdd_JDGC_Click(null, null); }
        private void MenuItemSelectAll_Click(object sender, EventArgs e) { m_PJSForm.MenuItemSelectAll_Click(null, null); }
        private void MenuItemUnSelect_Click(object sender, EventArgs e) { m_PJSForm.MenuItemUnSelect_Click(null, null); }
        private void MenuItemDelPrj_Click(object sender, EventArgs e) { m_PJSForm.MenuItemDelPrj_Click(null, null); }
        private void MenuItemDelB_Click(object sender, EventArgs e) { m_PJSForm.MenuItemDelB_Click(null, null); }
        private void MenuItemDelP_Click(object sender, EventArgs e) { m_PJSForm.MenuItemDelP_Click(null, null); }
        private void MenuItemPast_ST_Click(object sender, EventArgs e) { m_PJSForm.MenuItemPast_ST_Click(null, null); }
        private void MenuItemPast_ZBWY_Click(object sender, EventArgs e) { m_PJSForm.MenuItemPast_ZBWY_Click(null, null); }
        private void MenuItemPast_SPWY_Click(object sender, EventArgs e) { m_PJSForm.MenuItemPast_SPWY_Click(null, null); }
        private void MenuItemPast_SCWY_Click(object sender, EventArgs e) { m_PJSForm.MenuItemPast_SCWY_Click(null, null); }
        private void MenuItemPast_ZCZL_Click(object sender, EventArgs e) { m_PJSForm.MenuItemPast_ZCZL_Click(null, null); }

        // 与 SettlementTools_DropDownOpening 一样，每次打开时按工程树的当前选择设置菜单
        private void PjsCommand_DropDownOpening(object sender, EventArgs e)
        {
            TCommonMessage cm = m_PJSForm.m_pCommonMessage;
            // bProject needs project data, the common message and a current project, and every
            // later test builds on it.
            bool bProject = m_PJSForm.m_cSTPjsData != null && cm != null && cm.CurrentProject != null;
            // Without a project, cTcb stays null and the values -1 for iID and 100 for iType match
            // none of the paste tests below, so every paste item is disabled.
            Building cTcb = bProject ? m_cFun.GetTCB(cm.CurrentBuilding, cm.CurrentBuildingLayer) : null;
            int iID = cTcb == null ? -1 : cTcb.ThisData.BuildingID;
            int iType = cTcb == null ? 100 : m_cFun.GetBuildingsPointType(cTcb);

            // 新工程要用加密锁给出的版本建立工程数据
            MenuItemNewPrj.Enabled = (m_iVersion == 4 || m_iVersion == 5 || m_iVersion == 10);
            // New-building commands need an open project, and this one is also disabled when
            // m_iVersion is 4.
            MenuItemNewJK.Enabled = bProject && m_iVersion != 4;
            MenuItemNewB.Enabled = bProject;
            MenuItemAddP.Enabled = bProject;
            MenuItemDelPrj.Enabled = bProject;
            // cm is dereferenced only after bProject, and the && stops first when cm is null, so
            // these lines do not run into a null cm.
            MenuItemDelB.Enabled = bProject && cm.CurrentBuilding != null;
            MenuItemDelP.Enabled = bProject && cm.CurrentPoint != null;
            MenuItemSelectAll.Enabled = bProject && cm.CurrentBuilding != null;
            // Unselect copies SelectAll's state, so it must be assigned after SelectAll.
            MenuItemUnSelect.Enabled = MenuItemSelectAll.Enabled;
            MenuItemPastData.Enabled = cTcb != null;

            // Paste items follow the BuildingID of the building or layer: settlement for 0, 3, 4
            // or 13. For 11, both ZBWY and SPWY are enabled unless the point type is 0, which
            // turns off ZBWY, or 1, which turns off SPWY.
            MenuItemPast_ST.Enabled = (iID == 0 || iID == 3 || iID == 4 || iID == 13);
            MenuItemPast_ZBWY.Enabled = (iID == 11 && iType != 0);
            MenuItemPast_SPWY.Enabled = (iID == 11 && iType != 1);
            MenuItemPast_SCWY.Enabled = (iID == 14);
            MenuItemPast_ZCZL.Enabled = (iID == 12);
            MenuItemPast_SW.Enabled = (iID == 15);
            MenuItemPast_LF.Enabled = (iID == 16);

            // 版本4只有沉降
            bool bLayers = (m_iVersion != 4);
            // Only the add items for the non-settlement kinds depend on the version; ST, GZJD and
            // JDGC are not set here.
            MenuItemAdd_SPWY.Enabled = bLayers;
            MenuItemAdd_SCWY.Enabled = bLayers;
            MenuItemAdd_ZCZL.Enabled = bLayers;
            MenuItemAdd_SW.Enabled = bLayers;
            MenuItemAdd_LF.Enabled = bLayers;
        }
    }
}
