/*
 * Menu handlers for the per-point, mean and difference line charts all end in CreateLineMapForm,
 * which builds the chart window for a kind code and shows it as an MDI child under a path-like
 * title. Each caller reads the current project, building, layer and point from the shared common
 * message and builds a title. It opens a window only when TestSettlementLine accepts that title.
 * Point names reach the new window through CommonMessage.PointName1 and PointName2, which
 * CreateLineMapForm copies into the window's fields, so callers set them just before the call.
 */
using System;
using System.Windows.Forms;

namespace Settlement10x
{
    public partial class MainForm : Form
    {
        #region 主菜单 沉降、水平位移、水位、裂缝 过程线 点击事件
        /// <summary>
        /// Each handler passes the title prefix and the kind code that CreateLineMapForm switches
        /// on; 13 has no case of its own there and falls to the default branch, which builds an
        /// ST_LineMapForm.
        /// </summary>
        private void ST_Line_Click(object sender, EventArgs e)
        {
            OpenPointLineMaps("沉降过程线", 13);
        }

        private void SPWY_Line_Click(object sender, EventArgs e)
        {
            OpenPointLineMaps("水平位移过程线", 11);
        }

        private void SW_Line_Click(object sender, EventArgs e)
        {
            // Kind 15 selects the SW_LineMapForm branch and kind 16 selects the LF_LineMapForm
            // branch.
            OpenPointLineMaps("水位变化过程线", 15);
        }

        private void LF_Line_Click(object sender, EventArgs e)
        {
            OpenPointLineMaps("裂缝变化过程线", 16);
        }
        #endregion

        #region 主菜单 平均过程线 点击事件
        /// <summary>
        /// The mean handlers reuse the same kind codes, and OpenMeamLineMap passes map type 2
        /// instead of 0.
        /// </summary>
        private void ST_Meam_Click(object sender, EventArgs e)
        {
            OpenMeamLineMap("平均沉降过程线", 13);
        }

        private void SPWY_Meam_Click(object sender, EventArgs e)
        {
            OpenMeamLineMap("平均水平位移过程线", 11);
        }
        #endregion

        #region 主菜单 过程线 方法OpenPointLineMaps
        /// <summary>
        /// Opens one line window (map type 0) per checked point of the current building or layer,
        /// as ZCZL_Line_Click does: the current point alone when one is selected, otherwise every
        /// checked child node, at most 21 windows per click.
        /// </summary>
        private void OpenPointLineMaps(string cMapName, int iID)
        {
            TCommonMessage CommonMessage = m_PJSForm.m_pCommonMessage;
            // GetTCB yields either the building itself or its current layer; its BuildingID
            // decides which title segment follows the building name.
            Building Bd = m_cFun.GetTCB(CommonMessage.CurrentBuilding, CommonMessage.CurrentBuildingLayer);
            // The matching tree node, whose direct children are walked when no single point is
            // selected.
            TreeNode nodTemp = m_cFun.GetTCBNode(CommonMessage.CurrentBuildingNode, CommonMessage.CurrentBuildingLayerNode);
            string cName;
            int Number = 0;

            // 窗口名: 工程/建筑物/沉降/点 或 工程/建筑物/层/点
            string cPath = cMapName + ":" + CommonMessage.CurrentProjectNode.Text + "/" + CommonMessage.CurrentBuildingNode.Text + "/";
            // Example: project node "P", building node "B" and BuildingID 5 give "沉降过程线:P/B/沉降/";
            // BuildingID 11 with layer node "L" gives "沉降过程线:P/B/L/".
            if (Bd.ThisData.BuildingID < 10) cPath += "沉降/";
            else cPath += CommonMessage.CurrentBuildingLayerNode.Text + "/";

            // A selected point replaces the tree walk: only that point is considered, and the
            // method returns whether or not its window opened.
            if (CommonMessage.CurrentPoint != null)
            {
                cName = cPath + CommonMessage.CurrentPointNode.Text;
                // The point opens only if its Checked value is 7 and TestSettlementLine accepts
                // the title. PointName1 is written first because CreateLineMapForm reads it while
                // building the window.
                if (CommonMessage.CurrentPoint.ThisData.Checked == 7 && TestSettlementLine(cName))
                {
                    CommonMessage.PointName1 = CommonMessage.CurrentPointNode.Text;
                    CreateLineMapForm(iID, cName, 0);
                }
                return;
            }

            // nodTemp becomes the cursor over the direct children of the building or layer node;
            // grandchildren are not visited.
            for (nodTemp = nodTemp.FirstNode; nodTemp != null; nodTemp = nodTemp.NextNode)
            {
                cName = cPath + nodTemp.Text;
                // In the walk the mark is read from the node's StateImageIndex, not from the point
                // data as in the single-point case.
                if (nodTemp.StateImageIndex == 7 && TestSettlementLine(cName))
                {
                    CommonMessage.PointName1 = nodTemp.Text;
                    CreateLineMapForm(iID, cName, 0);
                    Number++;
                    // Number is tested after the increment, so the 21st window opened triggers the
                    // message and stops the walk; the windows already opened stay open.
                    if (Number > 20)
                    {
                        MessageBox.Show("  选择的点太多(>20),请分批处理. ");
                        break;
                    }
                }
            }
        }
        #endregion

        #region 主菜单 平均过程线 方法OpenMeamLineMap
        /// <summary>
        /// Opens the mean line (map type 2) of the current building or layer, or brings back the one
        /// already open with the same title. The title follows Open_ZKT_1.
        /// </summary>
        private void OpenMeamLineMap(string sMapName, int iID)
        {
            TCommonMessage CommonMessage = m_PJSForm.m_pCommonMessage;
            Building Bd = m_cFun.GetTCB(CommonMessage.CurrentBuilding, CommonMessage.CurrentBuildingLayer);
            // Unlike the point titles, this title is built from the byte-array names in the data
            // rather than from tree node text.
            string cName = sMapName + ":" + m_cFun.FromBytesToString(CommonMessage.CurrentProject.ThisPJ.ProjectName) + "/";
            // For a settlement building Bd is the building itself, giving for example
            // "平均沉降过程线:P/B/沉降". Otherwise Bd is the layer, and the title becomes "平均沉降过程线:P/B/L",
            // with the building name taken from CurrentBuilding.
            if (Bd.ThisData.BuildingID < 10)
                cName += m_cFun.FromBytesToString(Bd.ThisData.BuildingName) + "/沉降";
            else
                cName += m_cFun.FromBytesToString(CommonMessage.CurrentBuilding.ThisData.BuildingName) + "/" + m_cFun.FromBytesToString(Bd.ThisData.BuildingName);

            // No point names are set before this call, so the mean window gets whatever PointName1
            // and PointName2 already hold.
            if (TestSettlementLine(cName))
                CreateLineMapForm(iID, cName, 2);
        }
        #endregion

        #region 主菜单 沉降差过程线 点击事件
        /// <summary>
        /// Opens one settlement difference window (map type 1) per pair of checked points: the
        /// stored error pairs of the building when it has any, otherwise every two checked points.
        /// A pair whose window is open under either order of its names is skipped.
        /// </summary>
        private void ST_ErrorLine_Click(object sender, EventArgs e)
        {
            TCommonMessage CommonMessage = m_PJSForm.m_pCommonMessage;
            Building Bd = m_cFun.GetTCB(CommonMessage.CurrentBuilding, CommonMessage.CurrentBuildingLayer);
            int Number = 0;

            // Bd.SNext heads a singly linked list of points, and sp2 always starts after sp1, so
            // each unordered pair is visited once; points A, B, C give AB, AC, BC.
            for (SettlementPoints sp1 = Bd.SNext; sp1 != null; sp1 = sp1.Next)
            {
                for (SettlementPoints sp2 = sp1.Next; sp2 != null; sp2 = sp2.Next)
                {
                    // Both points must have Checked equal to 7. Otherwise the pair is skipped
                    // before any name is written to the common message.
                    if (sp1.ThisData.Checked != 7 || sp2.ThisData.Checked != 7) continue;
                    CommonMessage.PointName1 = m_cFun.FromBytesToString(sp1.ThisData.PointsName1);
                    CommonMessage.PointName2 = m_cFun.FromBytesToString(sp2.ThisData.PointsName1);
                    // When the building has stored error pairs (ENext not null), a pair passes
                    // only if IsAnErrorPair finds it there; with no stored pairs, every checked
                    // pair passes.
                    if (Bd.ENext != null && !IsAnErrorPair(Bd, CommonMessage.PointName1, CommonMessage.PointName2)) continue;

                    // GetErrorPairFormText is called with 0 and with 1 for the two name orders.
                    // The window opens only if TestSettlementLine accepts both titles, and it
                    // always takes the order-0 title.
                    string cName = m_cFun.GetErrorPairFormText(CommonMessage, 0);
                    if (TestSettlementLine(cName) && TestSettlementLine(m_cFun.GetErrorPairFormText(CommonMessage, 1)))
                    {
                        // Kind 13 with map type 1; the names just stored in PointName1 and
                        // PointName2 are copied into the new window.
                        CreateLineMapForm(13, cName, 1);
                        Number++;
                        // The 21st window returns from the whole double loop, so later pairs are
                        // not visited at all.
                        if (Number > 20)
                        {
                            MessageBox.Show("  选择的点对太多(>20),请分批处理. ");
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A linear scan of the ENext list that compares decoded names in both orders; it returns
        /// false for an empty list or when nothing matches.
        /// </summary>
        private bool IsAnErrorPair(Building Bd, string cName1, string cName2)
        {
            for (TErrorPairs ep = Bd.ENext; ep != null; ep = ep.Next)
            {
                string p1 = m_cFun.FromBytesToString(ep.ThisPair.Point1);
                string p2 = m_cFun.FromBytesToString(ep.ThisPair.Point2);
                if ((p1 == cName1 && p2 == cName2) || (p1 == cName2 && p2 == cName1))
                    return true;
            }
            return false;
        }
        #endregion

        #region 主菜单 创建过程线窗口 方法CreateLineMapForm
        /// <summary>
        /// Builds and shows one line window of the kind iID (11 horizontal displacement, 12 strut
        /// force, 13 settlement, 15 water level, 16 cracks) as an MDI child, with the point names
        /// taken from the common message.
        /// </summary>
        private void CreateLineMapForm(int iID, string Name, int MapType)
        {
            TCommonMessage CommonMessage = m_PJSForm.m_pCommonMessage;
            Form child;
            // Kinds 11, 15 and 16, and any other code including 13, each get their own window
            // class with the same fields set. Kind 12 is handed to CreateZCZLLineMapForm and
            // returns early, so it skips the MDI setup below.
            switch (iID)
            {
                case 11:
                    SPWY_LineMapForm SPWY = new SPWY_LineMapForm();
                    SPWY.m_iMapType = MapType;
                    SPWY.m_cSTPjsData = m_PJSForm.m_cSTPjsData;
                    SPWY.m_pCommonMessage = CommonMessage;
                    // m_bLoadFile is set true on every window built here, and m_cPointName and
                    // m_cErrorPointName1 both receive PointName1.
                    SPWY.m_bLoadFile = true;
                    SPWY.m_cPointName = CommonMessage.PointName1;
                    SPWY.m_cErrorPointName1 = CommonMessage.PointName1;
                    SPWY.m_cErrorPointName2 = CommonMessage.PointName2;
                    child = SPWY;
                    break;
                case 12:
                    CreateZCZLLineMapForm(Name, MapType, 0);
                    return;
                case 15:
                    SW_LineMapForm SW = new SW_LineMapForm();
                    SW.m_iMapType = MapType;
                    SW.m_cSTPjsData = m_PJSForm.m_cSTPjsData;
                    SW.m_pCommonMessage = CommonMessage;
                    SW.m_bLoadFile = true;
                    SW.m_cPointName = CommonMessage.PointName1;
                    SW.m_cErrorPointName1 = CommonMessage.PointName1;
                    SW.m_cErrorPointName2 = CommonMessage.PointName2;
                    child = SW;
                    break;
                case 16:
                    LF_LineMapForm LF = new LF_LineMapForm();
                    LF.m_iMapType = MapType;
                    LF.m_cSTPjsData = m_PJSForm.m_cSTPjsData;
                    LF.m_pCommonMessage = CommonMessage;
                    LF.m_bLoadFile = true;
                    LF.m_cPointName = CommonMessage.PointName1;
                    LF.m_cErrorPointName1 = CommonMessage.PointName1;
                    LF.m_cErrorPointName2 = CommonMessage.PointName2;
                    child = LF;
                    break;
                default:
                    ST_LineMapForm ST = new ST_LineMapForm();
                    ST.m_iMapType = MapType;
                    ST.m_cSTPjsData = m_PJSForm.m_cSTPjsData;
                    ST.m_pCommonMessage = CommonMessage;
                    ST.m_bLoadFile = true;
                    ST.m_cPointName = CommonMessage.PointName1;
                    ST.m_cErrorPointName1 = CommonMessage.PointName1;
                    ST.m_cErrorPointName2 = CommonMessage.PointName2;
                    child = ST;
                    break;
            }
            // The child is given its parent and title before Show, so it first appears inside this
            // form under the caller's Name.
            child.MdiParent = this;
            child.Text = Name;
            child.Show();
        }
        #endregion
    }
}
