/*
 * Menu handlers pass a kind code and a map type to one of two openers. Each opener looks up the
 * matching entry in the current project's configuration, picks the dialog for that combination and
 * hands it to ShowMapCfgForm. Nothing opens when there is no current project or when the lookup
 * returns null. ShowMapCfgForm runs the dialog modally, clears the project's saved flag on OK so
 * the edit counts as unsaved, and disposes the dialog in either case.
 */
using System;
using System.Windows.Forms;

namespace Settlement10x
{
    // 系统配置 menu: the drawing-config dialogs of the graph windows, opened on the current
    // project's configuration. Kinds: 11 水平位移, 12 支撑轴力, 13 沉降, 14 深层位移, 15 水位, 16 裂缝.
    // Line-chart map types: 0 过程线, 1 差过程线, 2 平均过程线, 3 过程线组合, 4 速度线组合,
    // 5 速度线, 6 平均速度线 (深层位移: 0 深度-位移, 1 时间-位移, 4 时间-位移速度); 7 展开图(1),
    // 8 展开图(2). The dialog's title is the menu item's text.
    public partial class MainForm : Form
    {
        /// <summary>
        /// sender must be a ToolStripItem, because it is cast to one to take the dialog title from
        /// its text.
        /// </summary>
        private void OpenLineMapCfg(object sender, int PointsID, int iMapType)
        {
            if (m_PJSForm.m_cCurrentProject == null) return;
            SysConfig cfg = m_PJSForm.m_cCurrentProject.Cfg;
            // The lookup result is passed only to the line-map dialogs; the two gradient dialogs
            // receive the whole configuration and the kind, but a null lookup still stops them.
            TLineMapCfg pLineMapCfg = m_cFun.GetALineMapCfg(cfg, PointsID, iMapType);
            if (pLineMapCfg == null) return;
            TLineMapCfgFrom f;
            // Map type is tested before kind, so types 7 and 8 use the gradient dialogs for every
            // kind. For example, (16, 7) gives TGradientMapCfg1Form, (16, 5) gives
            // TLFLineMapCfgFrom, and kind 13 falls through to the base TLineMapCfgFrom.
            if (iMapType == 7) f = new TGradientMapCfg1Form(cfg, PointsID);
            else if (iMapType == 8) f = new TGradientMapCfg2Form(cfg, PointsID);
            else if (PointsID == 11) f = new TSPWYLineMapCfgFrom(pLineMapCfg, iMapType);
            else if (PointsID == 12) f = new TZCZLLineMapCfgFrom(pLineMapCfg, iMapType);
            else if (PointsID == 14) f = new TSCWYLineMapCfgFrom(pLineMapCfg, iMapType);
            else if (PointsID == 15) f = new TSWLineMapCfgFrom(pLineMapCfg, iMapType);
            else if (PointsID == 16) f = new TLFLineMapCfgFrom(pLineMapCfg, iMapType);
            else f = new TLineMapCfgFrom(pLineMapCfg, iMapType);
            ShowMapCfgForm(f, ((ToolStripItem)sender).Text);
        }

        // Plan and contour maps of settlement (TCurveMapCfg rows: 0 工程总平面图, 1 监测点布设图,
        // 2/3 建筑物等沉降(速度)曲线图, 4/5 工程区域等沉降(速度)曲线图).
        private void OpenEqSettlementCFG(string cName, int iMapType)
        {
            // Kind 13 is fixed here, and only the map type varies between the four callers.
            if (m_PJSForm.m_cCurrentProject == null) return;
            // The lookup only decides whether the dialog opens; its result is not passed on.
            if (m_cFun.GetCurveMapCfg(m_PJSForm.m_cCurrentProject.Cfg, 13, iMapType) == null) return;
            TCommonMessage CommonMessage = m_PJSForm.m_pCommonMessage;
            // The dialog gets the current building or layer from the common message and the whole
            // project; its title is cName plus "绘图配置", for example "工程总平面图绘图配置".
            ShowMapCfgForm(new TCurveMapCfgForm(iMapType, 13, m_cFun.GetTCB(CommonMessage.CurrentBuilding, CommonMessage.CurrentBuildingLayer),
                m_PJSForm.m_cCurrentProject), cName + "绘图配置");
        }

        private void ShowMapCfgForm(Form f, string cText)
        {
            f.Text = cText;
            // Only DialogResult.OK marks the project data unsaved; Cancel or closing the window
            // leaves the flag unchanged.
            if (f.ShowDialog() == DialogResult.OK) m_PJSForm.m_cSTPjsData.bSTDataSaved = false;
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here
            // after the result is read.
            f.Dispose();
        }

        /// <summary>
        /// These four handlers cover rows 0 to 3, and their cName, not the menu text, names the
        /// dialog.
        /// </summary>
        private void ProjectMapCfg_Click(object sender, EventArgs e) { OpenEqSettlementCFG("工程总平面图", 0); }
        private void BuildingMapCfg_Click(object sender, EventArgs e) { OpenEqSettlementCFG("建筑物轮廓图", 1); }
        private void EqSettlement_Click(object sender, EventArgs e) { OpenEqSettlementCFG("建筑物等沉降曲线图", 2); }
        private void EqSettlementVelocity_Click(object sender, EventArgs e) { OpenEqSettlementCFG("建筑物等沉降速度曲线图", 3); }

        /// <summary>
        /// Nine settlement handlers, one for each map type from 0 to 8.
        /// </summary>
        private void PointSettlementCfg_Click(object sender, EventArgs e) { OpenLineMapCfg(sender, 13, 0); }
        private void PointSettlementErrorCfg_Click(object sender, EventArgs e) { OpenLineMapCfg(sender, 13, 1); }
        private void BuildingMeanCfg_Click(object sender, EventArgs e) { OpenLineMapCfg(sender, 13, 2); }
        private void SettlementMass_Click(object sender, EventArgs e) { OpenLineMapCfg(sender, 13, 3); }
        private void SettlementMassSpeedCFG_Click(object sender, EventArgs e) { OpenLineMapCfg(sender, 13, 4); }
        private void PointSettlementSpeedCfg_Click(object sender, EventArgs e) { OpenLineMapCfg(sender, 13, 5); }
        private void BuildingMeanSpeedCfg_Click(object sender, EventArgs e) { OpenLineMapCfg(sender, 13, 6); }
        private void GradientMapCfg1_Click(object sender, EventArgs e) { OpenLineMapCfg(sender, 13, 7); }
        private void GradientMapCfg2_Click(object sender, EventArgs e) { OpenLineMapCfg(sender, 13, 8); }

        /// <summary>
        /// Horizontal displacement has no type-1 handler; its types are 0 and then 2 through 8.
        /// </summary>
        private void SPWYLineCFG_Click(object sender, EventArgs e) { OpenLineMapCfg(sender, 11, 0); }
        private void MeanSPWYCfg_Click(object sender, EventArgs e) { OpenLineMapCfg(sender, 11, 2); }
        private void SPWYMassCFG_Click(object sender, EventArgs e) { OpenLineMapCfg(sender, 11, 3); }
        private void SPWY_MassSpeedCFG_Click(object sender, EventArgs e) { OpenLineMapCfg(sender, 11, 4); }
        private void SPWY_PointSpeedCFG_Click(object sender, EventArgs e) { OpenLineMapCfg(sender, 11, 5); }
        private void SPWY_MeanSpeedCFG_Click(object sender, EventArgs e) { OpenLineMapCfg(sender, 11, 6); }
        private void SPWYGradientMapCfg1_Click(object sender, EventArgs e) { OpenLineMapCfg(sender, 11, 7); }
        private void SPWYGradientMapCfg2_Click(object sender, EventArgs e) { OpenLineMapCfg(sender, 11, 8); }

        /// <summary>
        /// Strut force is wired to the same eight types as horizontal displacement.
        /// </summary>
        private void ZCZLLineCFG_Click(object sender, EventArgs e) { OpenLineMapCfg(sender, 12, 0); }
        private void MeanZCZLCfg_Click(object sender, EventArgs e) { OpenLineMapCfg(sender, 12, 2); }
        private void ZCZLMassLineCFG_Click(object sender, EventArgs e) { OpenLineMapCfg(sender, 12, 3); }
        private void ZCZL_MassSpeedCfg_Click(object sender, EventArgs e) { OpenLineMapCfg(sender, 12, 4); }
        private void ZCZL_PointSpeedCfg_Click(object sender, EventArgs e) { OpenLineMapCfg(sender, 12, 5); }
        private void ZCZL_MeanSpeedCfg_Click(object sender, EventArgs e) { OpenLineMapCfg(sender, 12, 6); }
        private void ZCZLGradientMapCfg1_Click(object sender, EventArgs e) { OpenLineMapCfg(sender, 12, 7); }
        private void ZCZLGradientMapCfg2_Click(object sender, EventArgs e) { OpenLineMapCfg(sender, 12, 8); }

        /// <summary>
        /// Only these five types are wired for kind 14, with the meanings listed in the class
        /// header.
        /// </summary>
        private void SDWYLineCFG_Click(object sender, EventArgs e) { OpenLineMapCfg(sender, 14, 0); }
        private void SJWYLineCFG_Click(object sender, EventArgs e) { OpenLineMapCfg(sender, 14, 1); }
        private void SJWY_PointSpeedCFG_Click(object sender, EventArgs e) { OpenLineMapCfg(sender, 14, 4); }
        private void SCWYGradientMapCfg1_Click(object sender, EventArgs e) { OpenLineMapCfg(sender, 14, 7); }
        private void SCWYGradientMapCfg2_Click(object sender, EventArgs e) { OpenLineMapCfg(sender, 14, 8); }

        /// <summary>
        /// Water level uses the same eight types as kinds 11 and 12.
        /// </summary>
        private void SWLineCFG_Click(object sender, EventArgs e) { OpenLineMapCfg(sender, 15, 0); }
        private void MeanSWCfg_Click(object sender, EventArgs e) { OpenLineMapCfg(sender, 15, 2); }
        private void SWMassLineCFG_Click(object sender, EventArgs e) { OpenLineMapCfg(sender, 15, 3); }
        private void SW_MassSpeedCfg_Click(object sender, EventArgs e) { OpenLineMapCfg(sender, 15, 4); }
        private void SW_PointSpeedCfg_Click(object sender, EventArgs e) { OpenLineMapCfg(sender, 15, 5); }
        private void SW_MeanSpeedCfg_Click(object sender, EventArgs e) { OpenLineMapCfg(sender, 15, 6); }
        private void SWGradientMapCfg1_Click(object sender, EventArgs e) { OpenLineMapCfg(sender, 15, 7); }
        private void SWGradientMapCfg2_Click(object sender, EventArgs e) { OpenLineMapCfg(sender, 15, 8); }

        /// <summary>
        /// Cracks use the same eight types as well, so each kind from 11 to 16 except 13 and 14
        /// lacks type 1.
        /// </summary>
        private void LFLineCFG_Click(object sender, EventArgs e) { OpenLineMapCfg(sender, 16, 0); }
        private void MeanLFCfg_Click(object sender, EventArgs e) { OpenLineMapCfg(sender, 16, 2); }
        private void LFMassLineCFG_Click(object sender, EventArgs e) { OpenLineMapCfg(sender, 16, 3); }
        private void LF_MassSpeedCfg_Click(object sender, EventArgs e) { OpenLineMapCfg(sender, 16, 4); }
        private void LF_PointSpeedCfg_Click(object sender, EventArgs e) { OpenLineMapCfg(sender, 16, 5); }
        private void LF_MeanSpeedCfg_Click(object sender, EventArgs e) { OpenLineMapCfg(sender, 16, 6); }
        private void LFGradientMapCfg1_Click(object sender, EventArgs e) { OpenLineMapCfg(sender, 16, 7); }
        private void LFGradientMapCfg2_Click(object sender, EventArgs e) { OpenLineMapCfg(sender, 16, 8); }
    }
}
