/*
 * Drives the analysis menus and toolbar of the main window. Many handlers look up the current
 * building through m_cFun.GetTCB and branch on its ThisData.BuildingID to call the matching
 * per-type handler defined elsewhere in MainForm. SettlementTools_DropDownOpening and
 * SetAllToolBar follow the same steps: recount points with m_PJSForm.CalculatNumbersOfABuilding,
 * read PointsNumber, then enable only the group for the current BuildingID, where some items also
 * need more than one or more than two points. Toolbar buttons 9 to 21 serve every building type,
 * so SetAllToolBar rewrites their tooltips and images each time, and the click handlers keep the
 * same BuildingID grouping, with 0, 3 and 13 handled together. Window-opening handlers first look
 * for an existing MDI child and reuse it, and otherwise build a new form from the data held by
 * m_PJSForm. The remaining handlers wrap the registration dialogs, print setup, the report dialog
 * and MDI layout.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using MySql.Data.MySqlClient;

namespace Settlement10x
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Forwards to the same-named handler on m_PJSForm. Null sender and args are passed, so the
        /// target must not depend on them.
        /// </summary>
        private void MenuItemPast_SW_Click(object sender, EventArgs e)
        {
            m_PJSForm.MenuItemPast_SW_Click(null, null);            
        }

        /// <summary>
        /// Forwards to m_PJSForm with null arguments, like the handler above.
        /// </summary>
        private void MenuItemPast_LF_Click(object sender, EventArgs e)
        {
            m_PJSForm.MenuItemPast_LF_Click(null, null);
        }

        /// <summary>
        /// Forwards to the point-data import handler on m_PJSForm with null arguments.
        /// </summary>
        private void MenuItemLoadData_Click(object sender, EventArgs e)
        {
            m_PJSForm.导入工程沉降点数据ToolStripMenuItem_Click(null, null);
        }

        /// <summary>
        /// Forwards to m_PJSForm with null arguments.
        /// </summary>
        private void MenuItemLoadDLeversData_Click(object sender, EventArgs e)
        {
            m_PJSForm.MenuItemLoadDLeversData_Click(null, null);
        }

        /// <summary>
        /// Runs each time the settlement tools menu opens, so the enabled state always reflects the
        /// building and layer selected at that moment.
        /// </summary>
        private void SettlementTools_DropDownOpening(object sender, EventArgs e)
        {
            // Resolves the building record to test from the current building and layer held by
            // m_PJSForm.
            Building cTcb = m_cFun.GetTCB(
                    m_PJSForm.m_cCurrentBuilding, m_PJSForm.m_cCurrentBuildingLayer);
            
            // The count must be recalculated before PointsNumber is read, so that the value used
            // below comes from this calculation and not from earlier state.
            m_PJSForm.CalculatNumbersOfABuilding(cTcb);
            int xxxx = cTcb.ThisData.PointsNumber;
            // With no points, only the six top-level menus are switched off and the method
            // returns. Their sub-items keep whatever state they had, but they cannot be reached.
            // The version override below is skipped, so every group stays disabled in that case.
            if (xxxx <= 0)
            {
                MenuItem_SPWY.Enabled = false;
                MenuItem_SCWY.Enabled = false;
                MenuItem_ST.Enabled = false;
                MenuItem_SW.Enabled = false;

                MenuItem_ZCZL.Enabled = false;
                MenuItem_LF.Enabled = false;
                return;
            }

            // Each group below is enabled only when BuildingID equals its own value, so at most
            // one group ends up on. An ID matching none of the groups leaves all six off.
            bool bEnabled = (cTcb.ThisData.BuildingID == 11);
            MenuItem_SPWY.Enabled = bEnabled;
            SPWY_Meam.Enabled = bEnabled;
            SPWY_Line.Enabled = bEnabled;
            SPWY_MassLine.Enabled = bEnabled;
            SPWY_MeanSpeed.Enabled = bEnabled;
            SPWY_PointSpeed.Enabled = bEnabled;
            SPWY_MassSpeed.Enabled = bEnabled;
            // These items also need at least two points. For example, with BuildingID 11 and
            // PointsNumber 1, the group is enabled but these three items stay disabled.
            SPWY_ZKT1.Enabled = (bEnabled && (xxxx > 1));
            SPWY_ZKT2.Enabled = (bEnabled && (xxxx > 1));
            SPWY_ZKT3.Enabled = (bEnabled && (xxxx > 1));

            bEnabled = (cTcb.ThisData.BuildingID == 14);
            MenuItem_SCWY.Enabled = bEnabled;
            SCWY_SDWY.Enabled = bEnabled;
            SCWY_SJWY.Enabled = bEnabled;
            SCWY_SJWYSpeed.Enabled = bEnabled;
            SCWY_ZKT1.Enabled = (bEnabled && (xxxx > 1));
            SCWY_ZKT2.Enabled = (bEnabled && (xxxx > 1));

            // Three IDs share the settlement group. The same 0/3/13 grouping appears in
            // SetAllToolBar and in every toolbar dispatch switch, so they must be changed
            // together.
            bEnabled = ((cTcb.ThisData.BuildingID == 13) || 
                (cTcb.ThisData.BuildingID == 0) || 
                (cTcb.ThisData.BuildingID == 3));
            MenuItem_ST.Enabled = bEnabled;
            ST_Value.Enabled = bEnabled;
            ST_Error.Enabled = bEnabled;
            ST_Meam.Enabled = bEnabled;
            ST_Line.Enabled = bEnabled;
            ST_MassLine.Enabled = bEnabled;
            ST_ErrorLine.Enabled = bEnabled;
            ST_MeanSpeed.Enabled = bEnabled;
            ST_SpeedLine.Enabled = bEnabled;
            ST_MassSpeed.Enabled = bEnabled;
            // The two contour items need at least three points. With BuildingID 13 and 2 points,
            // ST_ZKT1/ST_ZKT2 are enabled (2 > 1) but ST_Contour and ST_SpeedContour are not (2 is
            // not > 2).
            ST_Contour.Enabled = (bEnabled && (xxxx > 2));
            ST_SpeedContour.Enabled = (bEnabled && (xxxx > 2));
            // The area contour items have no point-count limit beyond the non-zero check above.
            ST_AreoContour.Enabled = bEnabled;
            ST_AreoSpeedContour.Enabled = bEnabled;
            ST_ZKT1.Enabled = (bEnabled && (xxxx > 1));
            ST_ZKT2.Enabled = (bEnabled && (xxxx > 1));

            bEnabled = (cTcb.ThisData.BuildingID == 15);
            MenuItem_SW.Enabled = bEnabled;
            SW_Mean.Enabled = bEnabled;
            SW_MassLine.Enabled = bEnabled;
            SW_Line.Enabled = bEnabled;
            SW_MeanSpeed.Enabled = bEnabled;
            SW_PointSpeed.Enabled = bEnabled;
            SW_MassSpeed.Enabled = bEnabled;
            SW_ZKT1.Enabled = (bEnabled && (xxxx > 1));
            SW_ZKT2.Enabled = (bEnabled && (xxxx > 1));

            bEnabled = (cTcb.ThisData.BuildingID == 12);
            MenuItem_ZCZL.Enabled = bEnabled;
            ZCZL_Line.Enabled = bEnabled;
            ZCZL_Mass.Enabled = bEnabled;
            ZCZL_Mean.Enabled = bEnabled;
            ZCZL_MeanSpeed.Enabled = bEnabled;
            ZCZL_PointSpeed.Enabled = bEnabled;
            ZCZL_MassSpeed.Enabled = bEnabled;
            ZCZL_ZKT1.Enabled = (bEnabled && (xxxx > 1));
            ZCZL_ZKT2.Enabled = (bEnabled && (xxxx > 1));

            bEnabled = (cTcb.ThisData.BuildingID == 16);
            MenuItem_LF.Enabled = bEnabled;
            LF_Line.Enabled = bEnabled;
            LF_Mass.Enabled = bEnabled;
            LF_Mean.Enabled = bEnabled;
            LF_MeanSpeed.Enabled = bEnabled;
            LF_PointSpeed.Enabled = bEnabled;
            LF_MassSpeed.Enabled = bEnabled;
            LF_ZKT1.Enabled = (bEnabled && (xxxx > 1));
            LF_ZKT2.Enabled = (bEnabled && (xxxx > 1));

            // Runs after the per-ID settings and overrides only the six top-level items. When
            // m_iVersion is 4, the settlement menu is shown even for other building IDs, and the
            // sub-items keep the state set above.
            if (m_iVersion == 4)
            {
                MenuItem_SPWY.Enabled = false;
                MenuItem_SCWY.Enabled = false;
                MenuItem_ST.Enabled = true;
                MenuItem_SW.Enabled = false;
                MenuItem_ZCZL.Enabled = false;
                MenuItem_LF.Enabled = false;
            }
        }

        /// <summary>
        /// Configures the shared toolbar for the given building: it resets everything, then
        /// enables, retitles and re-images buttons for that building's BuildingID.
        /// </summary>
        private void SetAllToolBar(Building cTcb)
        {
            // Recalculates the point count first so PointsNumber is current, as in the drop-down
            // handler.
            m_PJSForm.CalculatNumbersOfABuilding(cTcb);
            int xxxx = cTcb.ThisData.PointsNumber;

            // The reset runs before the point check, so a building with no points leaves the
            // toolbar in whatever state AllToolBarEnabledFalse produces.
            AllToolBarEnabledFalse();
            if (xxxx <= 0)
                return;
            // Buttons 5 and 6 open the query and the report window and are enabled for every
            // building type, as long as it has at least one point.
            this.toolStripButton5.Enabled = true;
            toolStripButton6.Enabled = true;

            // An ID outside the listed cases matches nothing, so only buttons 5 and 6 are enabled
            // and the tooltips from the previous building remain.
            switch (cTcb.ThisData.BuildingID)
            {
                case 11: // 水平位移
                    this.toolStripButton9.ToolTipText = "平均位移过程线";
                    this.toolStripButton10.ToolTipText = "位移过程线";
                    this.toolStripButton11.ToolTipText = "位移过程线组合";
                    // An empty tooltip is written for buttons this type leaves disabled, so a
                    // label left over from a previously selected building type does not remain.
                    this.toolStripButton12.ToolTipText = "";
                    this.toolStripButton13.ToolTipText = "平均位移速度线";
                    this.toolStripButton14.ToolTipText = "位移速度线";
                    this.toolStripButton15.ToolTipText = "位移速度线组合";
                    this.toolStripButton16.ToolTipText = "";
                    this.toolStripButton17.ToolTipText = "";
                    this.toolStripButton18.ToolTipText = "";
                    this.toolStripButton19.ToolTipText = "";
                    this.toolStripButton20.ToolTipText = "位移展开图1";
                    this.toolStripButton21.ToolTipText = "位移展开图2";
                    // Both image indexes are set in every case because case 14 changes them to 3
                    // and 4. Without resetting them here, a later switch back would keep those
                    // images.
                    this.toolStripButton9.ImageIndex = 1;
                    this.toolStripButton9.Enabled = true;
                    this.toolStripButton10.ImageIndex = 2;
                    this.toolStripButton10.Enabled = true;
                    this.toolStripButton11.Enabled = true;
                    this.toolStripButton13.Enabled = true;
                    this.toolStripButton14.Enabled = true;
                    this.toolStripButton15.Enabled = true;
                    // The two unfolded-chart buttons need at least two points, matching the ZKT
                    // menu items.
                    this.toolStripButton20.Enabled = (xxxx > 1);
                    this.toolStripButton21.Enabled = (xxxx > 1);

                    break;
                case 12: // 轴力
                    this.toolStripButton9.ToolTipText = "平均变化过程线";
                    this.toolStripButton10.ToolTipText = "变化过程线";
                    this.toolStripButton11.ToolTipText = "变化过程线组合";
                    this.toolStripButton12.ToolTipText = "";
                    this.toolStripButton13.ToolTipText = "平均变化速度线";
                    this.toolStripButton14.ToolTipText = "变化速度线";
                    this.toolStripButton15.ToolTipText = "变化速度线组合";
                    this.toolStripButton16.ToolTipText = "";
                    this.toolStripButton17.ToolTipText = "";
                    this.toolStripButton18.ToolTipText = "";
                    this.toolStripButton19.ToolTipText = "";
                    this.toolStripButton20.ToolTipText = "变化展开图1";
                    this.toolStripButton21.ToolTipText = "变化展开图2";
                    this.toolStripButton9.ImageIndex = 1;
                    this.toolStripButton9.Enabled = true;
                    this.toolStripButton10.ImageIndex = 2;
                    this.toolStripButton10.Enabled = true;
                    this.toolStripButton11.Enabled = true;
                    this.toolStripButton13.Enabled = true;
                    this.toolStripButton14.Enabled = true;
                    this.toolStripButton15.Enabled = true;
                    this.toolStripButton20.Enabled = (xxxx > 1);
                    this.toolStripButton21.Enabled = (xxxx > 1);

                    break;
                // Only the settlement IDs enable buttons 7, 8, 12 and 16 to 19. Every other case
                // leaves them as reset above.
                case 0: // 沉降
                case 3:
                case 13:
                    this.toolStripButton9.ToolTipText = "平均沉降过程线";
                    this.toolStripButton10.ToolTipText = "沉降过程线";
                    this.toolStripButton11.ToolTipText = "沉降过程线组合";
                    this.toolStripButton12.ToolTipText = "沉降差过程线";
                    this.toolStripButton13.ToolTipText = "平均沉降速度线";
                    this.toolStripButton14.ToolTipText = "沉降速度线";
                    this.toolStripButton15.ToolTipText = "沉降速度线组合";
                    this.toolStripButton16.ToolTipText = "等沉降曲线图";
                    this.toolStripButton17.ToolTipText = "等沉降速度曲线图";
                    this.toolStripButton18.ToolTipText = "区域等沉降曲线图";
                    this.toolStripButton19.ToolTipText = "区域等沉降速度曲线图";
                    this.toolStripButton20.ToolTipText = "沉降展开图1";
                    this.toolStripButton21.ToolTipText = "沉降展开图2";
                    this.toolStripButton7.Enabled = true;
                    this.toolStripButton8.Enabled = true;
                    this.toolStripButton9.ImageIndex = 1;
                    this.toolStripButton9.Enabled = true;
                    this.toolStripButton10.ImageIndex = 2;
                    this.toolStripButton10.Enabled = true;
                    this.toolStripButton11.Enabled = true;
                    this.toolStripButton12.Enabled = true;
                    this.toolStripButton13.Enabled = true;
                    this.toolStripButton14.Enabled = true;
                    this.toolStripButton15.Enabled = true;
                    // As in the menu, the two point-based contour buttons need three or more
                    // points, while the area ones (18, 19) do not.
                    this.toolStripButton16.Enabled = (xxxx > 2);
                    this.toolStripButton17.Enabled = (xxxx > 2);
                    this.toolStripButton18.Enabled = true;
                    this.toolStripButton19.Enabled = true;
                    this.toolStripButton20.Enabled = (xxxx > 1);
                    this.toolStripButton21.Enabled = (xxxx > 1);

                    break;
                // This type enables only buttons 9, 10, 15, 20 and 21. The dispatch switches for
                // buttons 11, 13 and 14 do nothing for ID 14, which matches these buttons staying
                // disabled.
                case 14: // 深层位移
                    this.toolStripButton9.ToolTipText = "深度-位移线";
                    this.toolStripButton10.ToolTipText = "时间-位移线";
                    this.toolStripButton11.ToolTipText = "";
                    this.toolStripButton12.ToolTipText = "";
                    this.toolStripButton13.ToolTipText = "";
                    this.toolStripButton14.ToolTipText = "";
                    this.toolStripButton15.ToolTipText = "时间-位移速度线";
                    this.toolStripButton16.ToolTipText = "";
                    this.toolStripButton17.ToolTipText = "";
                    this.toolStripButton18.ToolTipText = "";
                    this.toolStripButton19.ToolTipText = "";
                    this.toolStripButton20.ToolTipText = "位移展开图1";
                    this.toolStripButton21.ToolTipText = "位移展开图2";
                    // Image indexes 3 and 4 replace the 1 and 2 used by the other cases.
                    this.toolStripButton9.ImageIndex = 3;
                    this.toolStripButton9.Enabled = true;
                    this.toolStripButton10.ImageIndex = 4;
                    this.toolStripButton10.Enabled = true;
                    this.toolStripButton15.Enabled = true;
                    this.toolStripButton20.Enabled = (xxxx > 1);
                    this.toolStripButton21.Enabled = (xxxx > 1);

                    break;
                // Same button set and images as cases 11, 12 and 16; only the tooltips differ.
                case 15: // 水位
                    this.toolStripButton9.ToolTipText = "平均变化过程线";
                    this.toolStripButton10.ToolTipText = "变化过程线";
                    this.toolStripButton11.ToolTipText = "变化过程线组合";
                    this.toolStripButton12.ToolTipText = "";
                    this.toolStripButton13.ToolTipText = "平均变化速度线";
                    this.toolStripButton14.ToolTipText = "变化速度线";
                    this.toolStripButton15.ToolTipText = "变化速度线组合";
                    this.toolStripButton16.ToolTipText = "";
                    this.toolStripButton17.ToolTipText = "";
                    this.toolStripButton18.ToolTipText = "";
                    this.toolStripButton19.ToolTipText = "";
                    this.toolStripButton20.ToolTipText = "变化展开图1";
                    this.toolStripButton21.ToolTipText = "变化展开图2";
                    this.toolStripButton9.ImageIndex = 1;
                    this.toolStripButton9.Enabled = true;
                    this.toolStripButton10.ImageIndex = 2;
                    this.toolStripButton10.Enabled = true;
                    this.toolStripButton11.Enabled = true;
                    this.toolStripButton13.Enabled = true;
                    this.toolStripButton14.Enabled = true;
                    this.toolStripButton15.Enabled = true;
                    this.toolStripButton20.Enabled = (xxxx > 1);
                    this.toolStripButton21.Enabled = (xxxx > 1);

                    break;
                // Same layout as case 15.
                case 16:
                    this.toolStripButton9.ToolTipText = "平均变化过程线";
                    this.toolStripButton10.ToolTipText = "变化过程线";
                    this.toolStripButton11.ToolTipText = "变化过程线组合";
                    this.toolStripButton12.ToolTipText = "";
                    this.toolStripButton13.ToolTipText = "平均变化速度线";
                    this.toolStripButton14.ToolTipText = "变化速度线";
                    this.toolStripButton15.ToolTipText = "变化速度线组合";
                    this.toolStripButton16.ToolTipText = "";
                    this.toolStripButton17.ToolTipText = "";
                    this.toolStripButton18.ToolTipText = "";
                    this.toolStripButton19.ToolTipText = "";
                    this.toolStripButton20.ToolTipText = "变化展开图1";
                    this.toolStripButton21.ToolTipText = "变化展开图2";
                    this.toolStripButton9.ImageIndex = 1;
                    this.toolStripButton9.Enabled = true;
                    this.toolStripButton10.ImageIndex = 2;
                    this.toolStripButton10.Enabled = true;
                    this.toolStripButton11.Enabled = true;
                    this.toolStripButton13.Enabled = true;
                    this.toolStripButton14.Enabled = true;
                    this.toolStripButton15.Enabled = true;
                    this.toolStripButton20.Enabled = (xxxx > 1);
                    this.toolStripButton21.Enabled = (xxxx > 1);

                    break;
            }
        }

        /// <summary>
        /// Opens the settlement statistics window, or brings an already open one to the front.
        /// </summary>
        private void ST_Value_Click(object sender, EventArgs e)
        {
            // A negative result means no matching window was found. Otherwise x is used directly
            // as an index into MdiChildren.
            int x = TestIfTheWindowIsOpened("沉降量统计分析");
            if (x < 0)
            {
                // The form is built from the shared project data, the common message object and
                // the current project's Cfg held by m_PJSForm.
                ST_PointsDetailForm MapForm = new ST_PointsDetailForm(
                    m_PJSForm.m_cSTPjsData, m_PJSForm.m_pCommonMessage, m_PJSForm.m_cCurrentProject.Cfg);
                MapForm.MdiParent = this;

                // The lookup uses the building and layer stored on m_pCommonMessage, not the
                // m_PJSForm fields used by the toolbar switches.
                Building tcb = m_cFun.GetTCB(m_PJSForm.m_pCommonMessage.CurrentBuilding, m_PJSForm.m_pCommonMessage.CurrentBuildingLayer);
                // Title format depends on the ID. Below 10, it is project/record name/沉降.
                // Otherwise it is project/current building name/record name. For example,
                // BuildingID 3 gives the first form and BuildingID 13 the second.
                if (tcb.ThisData.BuildingID < 10)
                    MapForm.Text = "沉降量统计分析:" + m_cFun.FromBytesToString(m_PJSForm.m_pCommonMessage.CurrentProject.ThisPJ.ProjectName)
                        + "/" + m_cFun.FromBytesToString(tcb.ThisData.BuildingName) + "/沉降";
                else
                    MapForm.Text = "沉降量统计分析:" + m_cFun.FromBytesToString(m_PJSForm.m_pCommonMessage.CurrentProject.ThisPJ.ProjectName)
                        + "/" + m_cFun.FromBytesToString(m_PJSForm.m_pCommonMessage.CurrentBuilding.ThisData.BuildingName)
                        + "/" + m_cFun.FromBytesToString(tcb.ThisData.BuildingName);
                // Shown without a modal loop, so the handler returns at once and the window lives
                // as an MDI child.
                MapForm.Show();
            }
            else
            {
                // Show is called before WindowState and Activate so that a hidden child becomes
                // visible and a minimised one is restored before it takes focus.
                MdiChildren[x].Show();
                MdiChildren[x].WindowState = FormWindowState.Normal;
                MdiChildren[x].Activate();
            }
        }

        /// <summary>
        /// Same open-or-reuse pattern as ST_Value_Click, for the settlement-difference statistics
        /// form with its own title prefix.
        /// </summary>
        private void ST_Error_Click(object sender, EventArgs e)
        {
            int x = TestIfTheWindowIsOpened("沉降差统计分析");
            if (x < 0)
            {
                ST_PointsDetailErrorForm MapForm = new ST_PointsDetailErrorForm(
                    m_PJSForm.m_cSTPjsData, m_PJSForm.m_pCommonMessage, m_PJSForm.m_cCurrentProject.Cfg);
                MapForm.MdiParent = this;

                Building tcb = m_cFun.GetTCB(m_PJSForm.m_pCommonMessage.CurrentBuilding, m_PJSForm.m_pCommonMessage.CurrentBuildingLayer);
                if (tcb.ThisData.BuildingID < 10)
                    MapForm.Text = "沉降差统计分析:" + m_cFun.FromBytesToString(m_PJSForm.m_pCommonMessage.CurrentProject.ThisPJ.ProjectName)
                        + "/" + m_cFun.FromBytesToString(tcb.ThisData.BuildingName) + "/沉降";
                else
                    MapForm.Text = "沉降差统计分析:" + m_cFun.FromBytesToString(m_PJSForm.m_pCommonMessage.CurrentProject.ThisPJ.ProjectName)
                        + "/" + m_cFun.FromBytesToString(m_PJSForm.m_pCommonMessage.CurrentBuilding.ThisData.BuildingName)
                        + "/" + m_cFun.FromBytesToString(tcb.ThisData.BuildingName);
                MapForm.Show();
            }
            else
            {
                MdiChildren[x].Show();
                MdiChildren[x].WindowState = FormWindowState.Normal;
                MdiChildren[x].Activate();
            }
        }

        /// <summary>
        /// Acts only for the settlement IDs. Every other case is an empty branch, so a click with
        /// another building selected does nothing.
        /// </summary>
        private void toolStripButton7_Click(object sender, EventArgs e)
        {
            Building cTcb = m_cFun.GetTCB(
                    m_PJSForm.m_cCurrentBuilding, m_PJSForm.m_cCurrentBuildingLayer);
            switch (cTcb.ThisData.BuildingID)
            {
                case 11: // 水平位移
                    break;
                case 12: // 轴力
                    break;
                case 0: // 沉降
                case 3:
                case 13:
                    ST_Value_Click(null, null);
                    break;
                case 14: // 深层位移
                    break;
                case 15: // 水位
                    break;
                case 16:
                    break;
            }
        }

        /// <summary>
        /// Same dispatch as button 7, opening the difference statistics window instead.
        /// </summary>
        private void toolStripButton8_Click(object sender, EventArgs e)
        {
            Building cTcb = m_cFun.GetTCB(
                    m_PJSForm.m_cCurrentBuilding, m_PJSForm.m_cCurrentBuildingLayer);
            switch (cTcb.ThisData.BuildingID)
            {
                case 11: // 水平位移
                    break;
                case 12: // 轴力
                    break;
                case 0: // 沉降
                case 3:
                case 13:
                    ST_Error_Click(null, null);
                    break;
                case 14: // 深层位移
                    break;
                case 15: // 水位
                    break;
                case 16:
                    break;
            }
        }

        /// <summary>
        /// Calls the settlement difference line handler directly, without checking BuildingID.
        /// SetAllToolBar enables this button only for the settlement IDs.
        /// </summary>
        private void toolStripButton12_Click(object sender, EventArgs e)
        {
            ST_ErrorLine_Click(null, null);
        }

        /// <summary>
        /// Map-type argument 6 is passed through unchanged to OpenSettlementMassLine.
        /// </summary>
        private void ST_MeanSpeed_Click(object sender, EventArgs e)
        {
            OpenSettlementMassLine("平均沉降速度线", 6);
        }

        /// <summary>
        /// Opens one speed-line window for the selected point or, when no point is selected, one
        /// for each marked point under the current building/layer tree node.
        /// </summary>
        private void ST_SpeedLine_Click(object sender, EventArgs e)
        {
            // All the selection state (project, building, layer, point and their tree nodes) is
            // read from the shared common message object.
            TCommonMessage pCM = m_PJSForm.m_pCommonMessage;
            
            Building pTCB = m_cFun.GetTCB(pCM.CurrentBuilding, pCM.CurrentBuildingLayer);
            // tn is used only in the no-point branch, where it must be non-null because its
            // FirstNode is read without a check.
            TreeNode tn = m_cFun.GetTCBNode(pCM.CurrentBuildingNode, pCM.CurrentBuildingLayerNode);

            // A selected point takes priority over the whole-node loop, so only one window can
            // open on this path.
            if (pCM.CurrentPoint != null)
            {
                string tc;
                if (pTCB.ThisData.BuildingID < 10)
                    tc = "沉降点沉降速度线:" + pCM.CurrentProjectNode.Text + "/" + pCM.CurrentBuildingNode.Text
                        + "/沉降/" + pCM.CurrentPointNode.Text;
                else
                    tc = "沉降点沉降速度线:" + pCM.CurrentProjectNode.Text + "/" + pCM.CurrentBuildingNode.Text
                        + "/" + pCM.CurrentPointNode.Text;

                // A window opens only when the point's Checked value is 7 and TestSettlementLine
                // accepts the title. The check value 7 is the same one the loop compares against
                // StateImageIndex.
                if ((pCM.CurrentPoint.ThisData.Checked == 7) && (TestSettlementLine(tc)))
                {
                    // Every field below is set before Show so the form has its point, config,
                    // common message, data and project name when it first displays.
                    ST_MassLineForm Map = new ST_MassLineForm();
                    Map.MdiParent = this;
                    Map.Text = tc;
                    Map.m_cCurrentPoint = pCM.CurrentPoint;
                    Map.m_pSysconfig = m_PJSForm.m_cCurrentProject.Cfg;
                    Map.m_pCommonMessage = m_PJSForm.m_pCommonMessage;
                    Map.m_cSTPjsData = m_PJSForm.m_cSTPjsData;
                    Map.m_cProjectName = m_PJSForm.m_cCurrentPjsName;
                    // m_bHaveLoadedDate starts false and m_iMapType is 5 on both paths, so the
                    // single-point and multi-point windows are set up the same way.
                    Map.m_bHaveLoadedDate = false;
                    Map.m_iMapType = 5;
                    Map.Show();
                }
            }
            else
            {
                // xxx counts windows opened on this path. Nodes that are skipped do not count.
                int xxx = 0;
                // Only direct children of the node are visited, walking FirstNode then NextNode
                // until null.
                tn = tn.FirstNode;
                while (tn != null)
                {
                    string tc;
                    if (pTCB.ThisData.BuildingID < 10)
                        tc = "沉降点沉降速度线:" + pCM.CurrentProjectNode.Text + "/" + pCM.CurrentBuildingNode.Text
                            + "/沉降/" + tn.Text;
                    else
                        tc = "沉降点沉降速度线:" + pCM.CurrentProjectNode.Text + "/" + pCM.CurrentBuildingNode.Text
                            + "/" + tn.Text;

                    // The tree node's StateImageIndex plays the role that ThisData.Checked plays
                    // for a selected point.
                    if ((tn.StateImageIndex == 7) && (TestSettlementLine(tc)))
                    {
                        ST_MassLineForm Map = new ST_MassLineForm();
                        Map.MdiParent = this;
                        Map.Text = tc;
                        // The node's Tag must hold a SettlementPoints, or this cast throws.
                        Map.m_cCurrentPoint = (SettlementPoints)tn.Tag;
                        Map.m_pSysconfig = m_PJSForm.m_cCurrentProject.Cfg;
                        Map.m_pCommonMessage = m_PJSForm.m_pCommonMessage;
                        Map.m_cSTPjsData = m_PJSForm.m_cSTPjsData;
                        Map.m_cProjectName = m_PJSForm.m_cCurrentPjsName;
                        Map.m_bHaveLoadedDate = false;
                        Map.m_iMapType = 5;
                        Map.Show();

                        xxx++;
                        // The count is tested after the window is shown. The 21st window therefore
                        // still opens, and then the message appears and the method returns without
                        // visiting the remaining nodes.
                        if (xxx > 20)
                        {
                            MessageBox.Show("  选择的点太多(>20),请分批处理. ");
                            return;
                        }
                    }

                    // Advances in every iteration, including skipped nodes, so the loop always
                    // ends after the last sibling.
                    tn = tn.NextNode;
                }
            }
        }

        /// <summary>
        /// Map-type argument 4 is passed through to OpenSettlementMassLine.
        /// </summary>
        private void ST_MassSpeed_Click(object sender, EventArgs e)
        {
            OpenSettlementMassLine("沉降速度线组合", 4);
        }

        /// <summary>
        /// Dispatches the mean-speed button to the handler for the current building type. Case 14
        /// does nothing, matching the button being left disabled for that type.
        /// </summary>
        private void toolStripButton13_Click(object sender, EventArgs e)
        {
            Building cTcb = m_cFun.GetTCB(
                    m_PJSForm.m_cCurrentBuilding, m_PJSForm.m_cCurrentBuildingLayer);
            switch (cTcb.ThisData.BuildingID)
            {
                case 11: // 水平位移
                    SPWY_MeanSpeed_Click(null, null);
                    break;
                case 12: // 轴力
                    ZCZL_MeanSpeed_Click(null, null);
                    break;
                case 0: // 沉降
                case 3:
                case 13:
                    ST_MeanSpeed_Click(null, null);
                    break;
                case 14: // 深层位移
                    break;
                case 15: // 水位
                    SW_MeanSpeed_Click(null, null);
                    break;
                case 16:
                    LF_MeanSpeed_Click(null, null);
                    break;
            }
        }

        /// <summary>
        /// Per-point speed button. The settlement IDs go to ST_SpeedLine_Click above, and ID 14
        /// does nothing.
        /// </summary>
        private void toolStripButton14_Click(object sender, EventArgs e)
        {
            Building cTcb = m_cFun.GetTCB(
                    m_PJSForm.m_cCurrentBuilding, m_PJSForm.m_cCurrentBuildingLayer);
            switch (cTcb.ThisData.BuildingID)
            {
                case 11: // 水平位移
                    SPWY_PointSpeed_Click(null, null);
                    break;
                case 12: // 轴力
                    ZCZL_PointSpeed_Click(null, null);
                    break;
                case 0: // 沉降
                case 3:
                case 13:
                    ST_SpeedLine_Click(null, null);
                    break;
                case 14: // 深层位移
                    break;
                case 15: // 水位
                    SW_PointSpeed_Click(null, null);
                    break;
                case 16:
                    LF_PointSpeed_Click(null, null);
                    break;
            }
        }

        /// <summary>
        /// Speed-combination button. It is the only speed button with a handler for ID 14, which
        /// matches SetAllToolBar enabling button 15 for that type.
        /// </summary>
        private void toolStripButton15_Click(object sender, EventArgs e)
        {
            Building cTcb = m_cFun.GetTCB(
                    m_PJSForm.m_cCurrentBuilding, m_PJSForm.m_cCurrentBuildingLayer);
            switch (cTcb.ThisData.BuildingID)
            {
                case 11: // 水平位移
                    SPWY_MassSpeed_Click(null, null);
                    break;
                case 12: // 轴力
                    ZCZL_MassSpeed_Click(null, null);
                    break;
                case 0: // 沉降
                case 3:
                case 13:
                    ST_MassSpeed_Click(null, null);
                    break;
                // ID 14 uses the time-displacement speed handler instead of a combination chart.
                case 14: // 深层位移
                    SCWY_SJWYSpeed_Click(null, null);
                    break;
                case 15: // 水位
                    SW_MassSpeed_Click(null, null);
                    break;
                case 16:
                    LF_MassSpeed_Click(null, null);
                    break;
            }
        }

        /// <summary>
        /// Buttons 16 to 19 call the settlement contour handlers without checking BuildingID. They
        /// rely on SetAllToolBar enabling them only for IDs 0, 3 and 13.
        /// </summary>
        private void toolStripButton16_Click(object sender, EventArgs e)
        {
            ST_Contour_Click(null, null);
        }

        private void toolStripButton17_Click(object sender, EventArgs e)
        {
            ST_SpeedContour_Click(null, null);
        }

        private void toolStripButton18_Click(object sender, EventArgs e)
        {
            ST_AreoContour_Click(null, null);
        }

        private void toolStripButton19_Click(object sender, EventArgs e)
        {
            ST_AreoSpeedContour_Click(null, null);
        }

        /// <summary>
        /// First chart button. Every listed ID has a handler here, ID 14 included, unlike the speed
        /// buttons.
        /// </summary>
        private void toolStripButton9_Click(object sender, EventArgs e)
        {
            Building cTcb = m_cFun.GetTCB(
                    m_PJSForm.m_cCurrentBuilding, m_PJSForm.m_cCurrentBuildingLayer);
            switch (cTcb.ThisData.BuildingID)
            {
                case 11: // 水平位移
                    SPWY_Meam_Click(null, null);
                    break;
                case 12: // 轴力
                    ZCZL_Mean_Click(null, null);
                    break;
                case 0: // 沉降
                case 3:
                case 13:
                    ST_Meam_Click(null, null);
                    break;
                case 14: // 深层位移
                    SCWY_SDWY_Click(null, null);
                    break;
                case 15: // 水位
                    SW_Mean_Click(null, null);
                    break;
                case 16:
                    LF_Mean_Click(null, null);
                    break;
            }
        }

        /// <summary>
        /// The second argument equals the BuildingID of the type this handler serves (12), the same
        /// value used in the dispatch switches.
        /// </summary>
        private void ZCZL_Mean_Click(object sender, EventArgs e)
        {
            OpenMeamLineMap("平均支撑轴力变化过程线", 12);
        }

        /// <summary>
        /// Passes 15, matching the water-level case ID.
        /// </summary>
        private void SW_Mean_Click(object sender, EventArgs e)
        {
            OpenMeamLineMap("平均水位变化过程线", 15);
        }

        /// <summary>
        /// Passes 16, matching the last case ID in the switches.
        /// </summary>
        private void LF_Mean_Click(object sender, EventArgs e)
        {
            OpenMeamLineMap("平均裂缝变化过程线", 16);
        }

        /// <summary>
        /// Second chart button, dispatched over the same ID groups as button 9.
        /// </summary>
        private void toolStripButton10_Click(object sender, EventArgs e)
        {
            Building cTcb = m_cFun.GetTCB(
                    m_PJSForm.m_cCurrentBuilding, m_PJSForm.m_cCurrentBuildingLayer);
            switch (cTcb.ThisData.BuildingID)
            {
                case 11: // 水平位移
                    SPWY_Line_Click(null, null);
                    break;
                case 12: // 轴力
                    ZCZL_Line_Click(null, null);
                    break;
                case 0: // 沉降
                case 3:
                case 13:
                    ST_Line_Click(null, null);
                    break;
                case 14: // 深层位移
                    SCWY_SJWY_Click(null, null);
                    break;
                case 15: // 水位
                    SW_Line_Click(null, null);
                    break;
                case 16:
                    LF_Line_Click(null, null);
                    break;
            }
        }

        /// <summary>
        /// Combination-chart button. ID 14 has no handler, consistent with button 11 staying
        /// disabled for that type.
        /// </summary>
        private void toolStripButton11_Click(object sender, EventArgs e)
        {
            Building cTcb = m_cFun.GetTCB(
                     m_PJSForm.m_cCurrentBuilding, m_PJSForm.m_cCurrentBuildingLayer);
            switch (cTcb.ThisData.BuildingID)
            {
                case 11: // 水平位移
                    SPWY_MassLine_Click(null, null);
                    break;
                case 12: // 轴力
                    ZCZL_Mass_Click(null, null);
                    break;
                case 0: // 沉降
                case 3:
                case 13:
                    ST_MassLine_Click(null, null);
                    break;
                case 14: // 深层位移
                    break;
                case 15: // 水位
                    SW_MassLine_Click(null, null);
                    break;
                case 16:
                    LF_Mass_Click(null, null);
                    break;
            }
        }

        /// <summary>
        /// First unfolded-chart button. SetAllToolBar enables it for every listed type, but only
        /// when there are at least two points.
        /// </summary>
        private void toolStripButton20_Click(object sender, EventArgs e)
        {
            Building cTcb = m_cFun.GetTCB(
                     m_PJSForm.m_cCurrentBuilding, m_PJSForm.m_cCurrentBuildingLayer);
            switch (cTcb.ThisData.BuildingID)
            {
                case 11: // 水平位移
                    SPWY_ZKT1_Click(null, null);
                    break;
                case 12: // 轴力
                    ZCZL_ZKT1_Click(null, null);
                    break;
                case 0: // 沉降
                case 3:
                case 13:
                    ST_ZKT1_Click(null, null);
                    break;
                case 14: // 深层位移
                    SCWY_ZKT1_Click(null, null);
                    break;
                case 15: // 水位
                    SW_ZKT1_Click(null, null);
                    break;
                case 16:
                    LF_ZKT1_Click(null, null);
                    break;
            }
        }

        /// <summary>
        /// Second unfolded-chart button, dispatched like button 20.
        /// </summary>
        private void toolStripButton21_Click(object sender, EventArgs e)
        {
            Building cTcb = m_cFun.GetTCB(
                    m_PJSForm.m_cCurrentBuilding, m_PJSForm.m_cCurrentBuildingLayer);
            switch (cTcb.ThisData.BuildingID)
            {
                case 11: // 水平位移
                    SPWY_ZKT2_Click(null, null);
                    break;
                case 12: // 轴力
                    ZCZL_ZKT2_Click(null, null);
                    break;
                case 0: // 沉降
                case 3:
                case 13:
                    ST_ZKT2_Click(null, null);
                    break;
                case 14: // 深层位移
                    SCWY_ZKT2_Click(null, null);
                    break;
                case 15: // 水位
                    SW_ZKT2_Click(null, null);
                    break;
                case 16:
                    // The ID 16 case calls the handler by its name, LF_ZKY2_Click.
                    LF_ZKY2_Click(null, null);
                    break;
            }
        }

        /// <summary>
        /// The 4 and 5 passed here are forwarded to OpenEqSettlementCFG unchanged and differ only
        /// between these two handlers.
        /// </summary>
        private void AreaEqSettlement_Click(object sender, EventArgs e)
        {
            OpenEqSettlementCFG("工程区域等沉降曲线图", 4);
        }

        private void AreaEqSettlementVelocity_Click(object sender, EventArgs e)
        {
            OpenEqSettlementCFG("工程区域等沉降速度曲线图", 5);
        }

        /// <summary>
        /// Runs the query handler. SetAllToolBar enables this button for any building with points.
        /// </summary>
        private void toolStripButton5_Click(object sender, EventArgs e)
        {
            IqItem_Click(null, null);
        }

        /// <summary>
        /// Opens the report-table window, or restores, refreshes and activates an existing one.
        /// </summary>
        private void RP_Tab_Click(object sender, EventArgs e)
        {
            int x = TestIfTheWindowIsOpened("报表");
            if (x < 0)
            {
                // Built from the common message, the project's Cfg and the shared data, in that
                // argument order.
                ReportTablesForm MapForm = new ReportTablesForm(
                    m_PJSForm.m_pCommonMessage, m_PJSForm.m_cCurrentProject.Cfg, m_PJSForm.m_cSTPjsData);
                MapForm.MdiParent = this;
                MapForm.Show();
                // WindowState is set after Show for a new window, so it always opens restored.
                MapForm.WindowState = FormWindowState.Normal;
            }
            else
            {
                // Unlike the statistics handlers, an existing window is refreshed rather than
                // shown again before activation.
                MdiChildren[x].WindowState = FormWindowState.Normal;
                MdiChildren[x].Refresh();
                MdiChildren[x].Activate();
            }
        }

        /// <summary>
        /// The report button reuses the menu handler, so both entry points share one window.
        /// </summary>
        private void toolStripButton6_Click(object sender, EventArgs e)
        {
            RP_Tab_Click(null, null);
        }

        /// <summary>
        /// Opens the printer dialog only for the user. Its result and settings are not read
        /// afterwards.
        /// </summary>
        private void PrinterSet_Click(object sender, EventArgs e)
        {
            PrintDialog Pd = new PrintDialog();
            // UseEXDialog selects the extended dialog style of the standard PrintDialog.
            Pd.UseEXDialog = true;
            Pd.Document = null;
            Pd.ShowDialog();
        }

        /// <summary>
        /// Opens the report dialog modally, then restores the tree's state images once it closes.
        /// </summary>
        private void ST_Report_Click(object sender, EventArgs e)
        {
            // The method returns before any form is created when no project is open.
            if (m_PJSForm.m_cCurrentProject == null) return;

            Report_STForm MapForm = new Report_STForm(m_PJSForm.m_cSTPjsData, m_PJSForm.m_iVersion);
            // ShowDialog blocks until the dialog closes, so the Dispose and tree restore below run
            // only afterwards.
            MapForm.ShowDialog();
            MapForm.Dispose();

            // Runs after the dialog, so the project tree's state images are restored from whatever
            // the report dialog left.
            m_cFun.RestoreStateImageIndex(m_PJSForm.ProjectTreeView);
        }

        /// <summary>
        /// A negative WaittingForDog result stops here. A zero result continues, unlike
        /// InputUserName_Click, which also stops on zero.
        /// </summary>
        private void InputRegCode_Click(object sender, EventArgs e)
        {
            // 输入注册码
            if (WaittingForDog() < 0) return;

            // The dialog is created in serial-number input mode against m_STDog.
            RegisterForm regForm;
            regForm = new RegisterForm(m_STDog, iRegisterMode.InputDogSN);
            regForm.ShowDialog();
            if (regForm.DialogResult == DialogResult.OK)
            {
                // The version is read from the device again only after the dialog returns OK. A
                // result of zero or less leaves every field unchanged.
                int nVersion = GetDogVersion();
                if (nVersion > 0)
                {
                    // Convert.ToInt32 throws if label2 holds text that is not an integer or does
                    // not fit in an int.
                    m_ProductSerialNumber = Convert.ToInt32(regForm.label2.Text);

                    // A null sender, as from an internal call, updates m_iVersion below but skips
                    // the project reload and the m_PJSForm update. A real click also needs the
                    // version to have changed.
                    if (sender != null)
                        if (m_iVersion != nVersion)
                        {
                            // label1 is hidden only when Reg[0] is non-zero and the serial exceeds
                            // 5000. Otherwise its visibility is left as it was.
                            if ((m_STDog.Reg[0] != 0) && (m_ProductSerialNumber > 5000))
                                label1.Visible = false;
                            // The new version and serial are copied to m_PJSForm before the
                            // project is reopened, so the reload sees the new values.
                            m_PJSForm.m_iVersion = nVersion;
                            m_PJSForm.m_ProductSerialNumber = m_ProductSerialNumber;
                            // Reopens the current data file by name, so the project is reloaded
                            // under the new version.
                            OpenAProject(m_PJSForm.m_cSTPjsData.STDataFileName);
                        }
                    // Assigned after the comparison above, which needs the old value to detect a
                    // change.
                    m_iVersion = nVersion;
                }
            }
            // The dialog's result and label text are read before it is disposed. ShowDialog does
            // not dispose the form on close.
            regForm.Dispose();
        }

        /// <summary>
        /// Sets the user or unit name. It proceeds only when WaittingForDog returns a positive
        /// value.
        /// </summary>
        private void InputUserName_Click(object sender, EventArgs e)
        {
            // 输入用户名
            if (WaittingForDog() <= 0) return;

            RegisterForm regForm;
            regForm = new RegisterForm(m_STDog, iRegisterMode.InputUserName);
            regForm.ShowDialog();
            if (regForm.DialogResult == DialogResult.OK)
            {
                // The name is read back from the device after the dialog accepts, rather than
                // taken from the dialog's controls.
                m_UnitName = m_STDog.RWDog("", 0);
                // The window caption is rebuilt from the name just read.
                this.Text = m_UnitName + "/建筑变形分析系统 ST 10x";
            }
            regForm.Dispose();
        }

        /// <summary>
        /// Calls ShowFlash with false.
        /// </summary>
        private void AboutThis_Click(object sender, EventArgs e)
        {
            ShowFlash(false);
        }

        /// <summary>
        /// Cascades the MDI child windows.
        /// </summary>
        private void toolStripButton22_Click(object sender, EventArgs e)
        {
            LayoutMdi(MdiLayout.Cascade);
        }

        /// <summary>
        /// Tiles the MDI child windows horizontally.
        /// </summary>
        private void toolStripButton23_Click(object sender, EventArgs e)
        {
            LayoutMdi(MdiLayout.TileHorizontal);
        }
    }
}
