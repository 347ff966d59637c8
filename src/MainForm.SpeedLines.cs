/*
 * Menu handlers open combined, mean-speed and per-point speed charts as MDI child windows. For
 * combined settlement charts, TestIfTheWindowIsOpened is asked about the chart name. A
 * non-negative answer is used as an index into MdiChildren, and that window is restored instead of
 * a new one being opened. Per-point speed windows go through OpenPointSpeedLines, which walks the
 * current point or the layer's marked points. For each one it calls a factory delegate that builds
 * and wires the window. OpenPointSpeedLines then sets the parent and title and shows the window.
 */
using System;
using System.Windows.Forms;

namespace Settlement10x
{
    public partial class MainForm : Form
    {
        #region 主菜单 沉降过程线组合 典型曲线 点击事件
        private void ST_MassLine_Click(object sender, EventArgs e)
        {
            // Type 3 is the combined settlement chart.
            OpenSettlementMassLine("沉降过程线组合", 3);
        }
        #endregion

        #region 主菜单 沉降过程线组合 典型曲线 类型 Open 方法
        /// <summary>
        /// Same open-or-activate pattern as the other combined windows, for settlement: type 3
        /// combined settlement, 4 combined speed, 6 mean speed. A settlement building (BuildingID
        /// below 10) has no layer, so, as in ST_SpeedLine_Click, its title leaves the layer out.
        /// </summary>
        private void OpenSettlementMassLine(string cName, int iMapType)
        {
            ST_MassLineForm child;
            Form[] fmz;
            // The query uses only the chart name, not the full title built below; a result of 0 or
            // more indexes MdiChildren directly.
            int i = TestIfTheWindowIsOpened(cName);
            if (i < 0)
            {
                child = new ST_MassLineForm();
                child.MdiParent = this;
                // A current project is required here, since its Cfg is read with no check.
                child.m_pSysconfig = m_PJSForm.m_cCurrentProject.Cfg;
                child.m_pCommonMessage = m_PJSForm.m_pCommonMessage;
                child.m_cSTPjsData = m_PJSForm.m_cSTPjsData;
                child.m_cProjectName = m_PJSForm.m_cCurrentPjsName;
                child.m_bHaveLoadedDate = false;
                child.m_iMapType = iMapType;
                // Example: chart "沉降过程线组合", project "P" and building "B" give "沉降过程线组合:P/B"; when
                // GetTCB yields a BuildingID of 10 or more, layer "L" is appended as "/L".
                child.Text = cName + ":" + m_cFun.FromBytesToString(child.m_pCommonMessage.CurrentProject.ThisPJ.ProjectName) + "/" + m_cFun.FromBytesToString(child.m_pCommonMessage.CurrentBuilding.ThisData.BuildingName);
                if (m_cFun.GetTCB(child.m_pCommonMessage.CurrentBuilding, child.m_pCommonMessage.CurrentBuildingLayer).ThisData.BuildingID >= 10)
                    child.Text += "/" + m_cFun.FromBytesToString(child.m_pCommonMessage.CurrentBuildingLayer.ThisData.BuildingName);
                child.Show();
            }
            else
            {
                fmz = this.MdiChildren;

                // Show, then Normal, then Activate: a hidden or minimized window comes back at
                // normal size and takes focus.
                fmz[i].Show();
                fmz[i].WindowState = FormWindowState.Normal;
                fmz[i].Activate();
            }
        }
        #endregion

        #region 主菜单 平均速度线(类型 6) 与 速度线组合(类型 4) 点击事件
        /// <summary>
        /// Mean-speed handlers pass type 6 and combined-speed handlers pass type 4 to the per-kind
        /// openers.
        /// </summary>
        private void SPWY_MeanSpeed_Click(object sender, EventArgs e)
        {
            OpenSPWYMassLine("平均水平位移速度线", 6);
        }

        private void SPWY_MassSpeed_Click(object sender, EventArgs e)
        {
            OpenSPWYMassLine("水平位移速度线组合", 4);
        }

        private void ZCZL_MeanSpeed_Click(object sender, EventArgs e)
        {
            OpenZCZLMassLine("平均支撑轴力变化速度线", 6);
        }

        private void ZCZL_MassSpeed_Click(object sender, EventArgs e)
        {
            OpenZCZLMassLine("支撑轴力变化速度线组合", 4);
        }

        private void SW_MeanSpeed_Click(object sender, EventArgs e)
        {
            OpenSWMassLine("平均水位变化速度线", 6);
        }

        private void SW_MassSpeed_Click(object sender, EventArgs e)
        {
            OpenSWMassLine("水位变化速度线组合", 4);
        }

        private void LF_MeanSpeed_Click(object sender, EventArgs e)
        {
            OpenLFMassLine("平均裂缝变化速度线", 6);
        }

        private void LF_MassSpeed_Click(object sender, EventArgs e)
        {
            OpenLFMassLine("裂缝变化速度线组合", 4);
        }
        #endregion

        #region 主菜单 测点速度线(类型 5) 点击事件
        private void SPWY_PointSpeed_Click(object sender, EventArgs e)
        {
            // Each delegate builds a new window for the point it receives and sets map type 5; the
            // parent, title and Show are left to OpenPointSpeedLines.
            OpenPointSpeedLines("水平位移速度线", delegate (SettlementPoints sp)
            {
                SPWY_MassLineForm Map = new SPWY_MassLineForm();
                Map.m_cCurrentPoint = sp;
                Map.m_pSysconfig = m_PJSForm.m_cCurrentProject.Cfg;
                Map.m_pCommonMessage = m_PJSForm.m_pCommonMessage;
                Map.m_cSTPjsData = m_PJSForm.m_cSTPjsData;
                Map.m_cProjectName = m_PJSForm.m_cCurrentPjsName;
                Map.m_bHaveLoadedDate = false;
                Map.m_iMapType = 5;
                return Map;
            });
        }

        private void ZCZL_PointSpeed_Click(object sender, EventArgs e)
        {
            OpenPointSpeedLines("支撑轴力变化速度线", delegate (SettlementPoints sp)
            {
                ZCZL_MassLineForm Map = new ZCZL_MassLineForm();
                Map.m_cCurrentPoint = sp;
                Map.m_pSysconfig = m_PJSForm.m_cCurrentProject.Cfg;
                Map.m_pCommonMessage = m_PJSForm.m_pCommonMessage;
                Map.m_cSTPjsData = m_PJSForm.m_cSTPjsData;
                Map.m_cProjectName = m_PJSForm.m_cCurrentPjsName;
                Map.m_bHaveLoadedDate = false;
                Map.m_iMapType = 5;
                return Map;
            });
        }

        private void SW_PointSpeed_Click(object sender, EventArgs e)
        {
            OpenPointSpeedLines("水位变化速度线", delegate (SettlementPoints sp)
            {
                SW_MassLineForm Map = new SW_MassLineForm();
                Map.m_cCurrentPoint = sp;
                Map.m_pSysconfig = m_PJSForm.m_cCurrentProject.Cfg;
                Map.m_pCommonMessage = m_PJSForm.m_pCommonMessage;
                Map.m_cSTPjsData = m_PJSForm.m_cSTPjsData;
                Map.m_cProjectName = m_PJSForm.m_cCurrentPjsName;
                Map.m_bHaveLoadedDate = false;
                Map.m_iMapType = 5;
                return Map;
            });
        }

        /// <summary>
        /// Crack speed windows are wired the same way, using LF_MassLineForm.
        /// </summary>
        private void LF_PointSpeed_Click(object sender, EventArgs e)
        {
            OpenPointSpeedLines("裂缝变化速度线", delegate (SettlementPoints sp)
            {
                LF_MassLineForm Map = new LF_MassLineForm();
                Map.m_cCurrentPoint = sp;
                Map.m_pSysconfig = m_PJSForm.m_cCurrentProject.Cfg;
                Map.m_pCommonMessage = m_PJSForm.m_pCommonMessage;
                Map.m_cSTPjsData = m_PJSForm.m_cSTPjsData;
                Map.m_cProjectName = m_PJSForm.m_cCurrentPjsName;
                Map.m_bHaveLoadedDate = false;
                Map.m_iMapType = 5;
                return Map;
            });
        }
        #endregion

        #region 主菜单 测点速度线 生成方法
        /// <summary>
        /// The point walk of ST_SpeedLine_Click for the layer kinds: the current point alone when
        /// one is selected, otherwise every child of the layer node marked 7, at most 21 windows.
        /// CreateMap makes the kind's window for a point; the title holds the project, building,
        /// layer and point names, as in ZCZL_Line_Click, and TestSettlementLine must accept it.
        /// </summary>
        private void OpenPointSpeedLines(string cName, Func<SettlementPoints, Form> CreateMap)
        {
            TCommonMessage pCM = m_PJSForm.m_pCommonMessage;
            TreeNode tn = m_cFun.GetTCBNode(pCM.CurrentBuildingNode, pCM.CurrentBuildingLayerNode);
            string tc;
            Form Map;

            // The selected point's title always includes the layer node's text, whereas
            // OpenPointLineMaps uses 沉降 for settlement buildings.
            if (pCM.CurrentPoint != null)
            {
                tc = cName + ":" + pCM.CurrentProjectNode.Text + "/" + pCM.CurrentBuildingNode.Text
                    + "/" + pCM.CurrentBuildingLayerNode.Text + "/" + pCM.CurrentPointNode.Text;
                // Checked must equal 7 and TestSettlementLine must accept the title; otherwise
                // nothing opens and the method ends.
                if ((pCM.CurrentPoint.ThisData.Checked == 7) && (TestSettlementLine(tc)))
                {
                    Map = CreateMap(pCM.CurrentPoint);
                    Map.MdiParent = this;
                    Map.Text = tc;
                    Map.Show();
                }
            }
            else
            {
                int xxx = 0;
                // Only the direct children of the building or layer node are walked.
                tn = tn.FirstNode;
                while (tn != null)
                {
                    tc = cName + ":" + pCM.CurrentProjectNode.Text + "/" + pCM.CurrentBuildingNode.Text
                        + "/" + pCM.CurrentBuildingLayerNode.Text + "/" + tn.Text;
                    if ((tn.StateImageIndex == 7) && (TestSettlementLine(tc)))
                    {
                        // The node's Tag is cast to SettlementPoints, so each child node with
                        // state image 7 must carry one; any other object in Tag throws.
                        Map = CreateMap((SettlementPoints)tn.Tag);
                        Map.MdiParent = this;
                        Map.Text = tc;
                        Map.Show();

                        xxx++;
                        // The count is checked after the window opens, so the 21st window shows
                        // the message and ends the method.
                        if (xxx > 20)
                        {
                            MessageBox.Show("  选择的点太多(>20),请分批处理. ");
                            return;
                        }
                    }

                    // The cursor moves on at the end of every pass, so unmarked or rejected nodes
                    // are passed over rather than ending the walk.
                    tn = tn.NextNode;
                }
            }
        }
        #endregion

        #region 主菜单 深层位移 时间-位移速度线
        /// <summary>
        /// SCWY_LineMapForm draws time versus speed under map type 4 (its loader, notes, units,
        /// configuration and raw-data view all test 4); type 2 there would load nothing.
        /// </summary>
        private void SCWY_SJWYSpeed_Click(object sender, EventArgs e)
        {
            OpenSCWYLines("时间-位移速度线", 4, 2024);
        }
        #endregion
    }
}
