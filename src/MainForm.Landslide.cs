/*
 * Opens the 滑坡监测 window as a single MDI child: an existing one found by TestIfTheWindowIsOpened is
 * brought back, otherwise a new ZBWY_DisFormHP is built from the project form's shared state.
 */
using System;
using System.Windows.Forms;

namespace Settlement10x
{
    public partial class MainForm : Form
    {
        #region 主菜单 滑坡监测
        /// <summary>
        /// 滑坡监测 (hidden item): the coordinate-type horizontal displacement of the layer with the
        /// settlement of the same points, in ZBWY_DisFormHP; titled as SPWY_ZKT2_Click titles ZBWY_DisForm.
        /// </summary>
        private void SPWY_ZKT3_Click(object sender, EventArgs e)
        {
            // A negative index means no matching child, so a new form is created; otherwise the
            // index addresses MdiChildren.
            int i = TestIfTheWindowIsOpened("滑坡监测");
            if (i < 0)
            {
                // Bd supplies only the third part of the window title.
                Building Bd = m_cFun.GetTCB(m_PJSForm.m_pCommonMessage.CurrentBuilding, m_PJSForm.m_pCommonMessage.CurrentBuildingLayer);
                ZBWY_DisFormHP HPForm = new ZBWY_DisFormHP(m_PJSForm.m_pCommonMessage, m_PJSForm.m_cCurrentPjsName);
                HPForm.MdiParent = this;
                HPForm.Text = "滑坡监测:" + m_cFun.FromBytesToString(m_PJSForm.m_pCommonMessage.CurrentProject.ThisPJ.ProjectName)
                              + "/" + m_cFun.FromBytesToString(m_PJSForm.m_pCommonMessage.CurrentBuilding.ThisData.BuildingName)
                              + "/" + m_cFun.FromBytesToString(Bd.ThisData.BuildingName);
                // The data is set after construction but before Show.
                HPForm.m_cSTPjsData = m_PJSForm.m_cSTPjsData;
                HPForm.Show();
            }
            else
            {
                MdiChildren[i].Show();
                // Restores a minimized or maximized window before activating it.
                MdiChildren[i].WindowState = FormWindowState.Normal;
                MdiChildren[i].Activate();
            }
        }
        #endregion
    }
}
