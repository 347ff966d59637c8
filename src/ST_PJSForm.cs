/*
 * Keeps the project tree and publishes the selected node's project, building, layer and point into
 * m_pCommonMessage, which other windows read. A tree selection and a click on a state image both
 * go through SetCurrentNode. SetCurrentNode clears every current field, then walks from the node
 * up to the root and sorts each ancestor by its level and Tag type. State-image clicks then pass
 * the open data, the current building and the node to m_cFun.TreeNodeSelected.
 */
using System;
using System.Windows.Forms;

namespace Settlement10x
{
    /// <summary>
    /// 工程树窗口(主窗口的 MDI 子窗口): 工程、建筑物(基坑)、层和测点。选中的节点就是当前的工程、
    /// 建筑物、层和测点, 记在 m_pCommonMessage 里, 各分析窗口从那里读取。测点的选择记在状态图上:
    /// 7 选中, 5 未选, 6 部分选中(建筑物、层); 工程节点的状态图 1-4 是登录/编辑权限。
    /// </summary>
    public partial class ST_PJSForm : Form
    {
        // 沉降过程线组合窗口(ST_MassLineForm)的图形类型 m_iMapType
        public enum MapLineKind
        {
            MEA = 3,                            //沉降过程线组合
            JPE = 4,                            //沉降速度线组合
            MonitorSettlementVelocitity = 5,    //测点沉降速度线
            AverageSettlementVelocitity = 6     //平均沉降速度线
        }

        // 绘图方向: 沉降向下为正
        public enum LandSlideKind
        {
            settlement = 0
        }

        internal TFunctions m_cFun;
        internal TCommonMessage m_pCommonMessage;       //当前工程、建筑物、层、测点及其节点
        internal TSettlementData m_cSTPjsData;          //打开的工程数据, 没有打开时为 null
        internal string m_cCurrentPjsName = "";         //工程文件名
        internal TSTProject m_cCurrentProject;
        internal Building m_cCurrentBuilding;
        internal Building m_cCurrentBuildingLayer;
        internal int m_iVersion = -1;                   //加密锁给出的版本
        internal int m_ProductSerialNumber = 0;

        public ST_PJSForm()
        {
            InitializeComponent();
            m_cFun = new TFunctions();
            m_pCommonMessage = new TCommonMessage();
            // 节点按名称长短再按名称排序: P2 在 P10 之前
            ProjectTreeView.TreeViewNodeSorter = new TNodesSort();
        }

        /// <summary>
        /// 重新计算建筑物(或层)的测点数。
        /// </summary>
        internal void CalculatNumbersOfABuilding(Building cB)
        {
            int n = 0;
            // Walks the linked list from SNext to the end, so an empty building gets 0, and a
            // chain of three points gets 3.
            for (SettlementPoints cSP = cB.SNext; cSP != null; cSP = cSP.Next) n++;
            cB.ThisData.PointsNumber = n;
        }

        private void ProjectTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            SetCurrentNode(e.Node);
        }

        /// <summary>
        /// 由节点的层次定出当前的工程(第0层)、建筑物(第1层)、层(建筑物下的 Building)和测点。
        /// </summary>
        internal void SetCurrentNode(TreeNode cNode)
        {
            TCommonMessage cm = m_pCommonMessage;
            cm.CurrentNode = cNode;
            // Clears the earlier selection first, so that picking a project node leaves the
            // building, layer and point null instead of stale.
            cm.CurrentProjectNode = cm.CurrentBuildingNode = cm.CurrentBuildingLayerNode = cm.CurrentPointNode = null;
            cm.CurrentProject = null;
            cm.CurrentBuilding = cm.CurrentBuildingLayer = null;
            cm.CurrentPoint = null;
            // For a point at level 3 under a layer, the point is set first, then the layer (level
            // 2), the building (level 1) and the project (level 0). Any node at level 2 or deeper
            // whose Tag is not a point is cast to Building.
            for (TreeNode n = cNode; n != null; n = n.Parent)
            {
                if (n.Level == 0)
                {
                    cm.CurrentProjectNode = n;
                    cm.CurrentProject = (TSTProject)n.Tag;
                }
                else if (n.Level == 1)
                {
                    cm.CurrentBuildingNode = n;
                    cm.CurrentBuilding = (Building)n.Tag;
                }
                else if (n.Tag is SettlementPoints)
                {
                    cm.CurrentPointNode = n;
                    cm.CurrentPoint = (SettlementPoints)n.Tag;
                }
                else
                {
                    cm.CurrentBuildingLayerNode = n;
                    cm.CurrentBuildingLayer = (Building)n.Tag;
                }
            }
            // With no project found, m_pSysconfig keeps its earlier value.
            if (cm.CurrentProject != null) cm.m_pSysconfig = cm.CurrentProject.Cfg;
            m_cCurrentProject = cm.CurrentProject;
            m_cCurrentBuilding = cm.CurrentBuilding;
            m_cCurrentBuildingLayer = cm.CurrentBuildingLayer;
            // Keeps the icon the same when the node becomes selected.
            if (cNode != null) cNode.SelectedImageIndex = cNode.ImageIndex;
        }

        /// <summary>
        /// 点击建筑物、层或测点的状态图: 选中该节点, 再切换选择(7 和 5), 上层的状态随之改为 7、5 或 6。
        /// </summary>
        private void ProjectTreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node.Level == 0) return;
            if (ProjectTreeView.HitTest(e.Location).Location != TreeViewHitTestLocations.StateImage) return;
            // Setting SelectedNode raises AfterSelect only when the selection changes, so
            // SetCurrentNode is called directly. This makes sure m_cCurrentBuilding is current
            // before TreeNodeSelected reads it.
            ProjectTreeView.SelectedNode = e.Node;
            SetCurrentNode(e.Node);
            m_cFun.TreeNodeSelected(m_cSTPjsData, m_cCurrentBuilding, e.Node);
        }
    }
}
