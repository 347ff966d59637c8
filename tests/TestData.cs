using System.Windows.Forms;
using Settlement10x;

// Builds a small project through the program's own classes, as the loader would leave it in memory,
// and the project tree and TCommonMessage that the windows read.
static class TestData
{
    public static readonly TFunctions Fun = new TFunctions();

    // One project holding one building of kind buildingId; for a layer kind (11 to 16) the building
    // is a foundation pit (ID 2) holding one layer of that kind. Each point gets one reading a day
    // from 2020-01-01 with the given values (Height, or H for a layer of water level etc.).
    public static TSettlementData Project(int buildingId, params (string name, double[] values)[] points)
    {
        TSettlementData data = new TSettlementData(10);
        TSTProject pj = new TSTProject();
        Fun.CopyStringToBytes("工程1", pj.ThisPJ.ProjectName);
        data.PNext = pj;
        data.ThisData.ProjectNumber = 1;
        pj.ThisPJ.BuildingsNumber = 1;
        Building b = new Building(pj.Cfg, buildingId >= 11 ? 2 : buildingId);
        Fun.CopyStringToBytes("楼1", b.ThisData.BuildingName);
        pj.BNext = b;
        Building target = b;
        if (buildingId >= 11)
        {
            target = new Building(pj.Cfg, buildingId);
            Fun.CopyStringToBytes("层1", target.ThisData.BuildingName);
            b.NextLayers = target;
            b.ThisData.NextLayersNum = 1;
        }
        SettlementPoints last = null;
        foreach (var p in points)
        {
            SettlementPoints sp = new SettlementPoints(target.ThisData.BuildingID == 0 ? 13 : target.ThisData.BuildingID, 0);
            Fun.CopyStringToBytes(p.name, sp.ThisData.PointsName1);
            PointsData lastPD = null;
            for (int i = 0; i < p.values.Length; i++)
            {
                PointsData pd = new PointsData();
                System.DateTime d = new System.DateTime(2020, 1, 1).AddDays(i);
                pd.ThisData.Year = d.Year; pd.ThisData.Month = d.Month; pd.ThisData.Day = d.Day;
                pd.ThisData.Height = p.values[i];
                pd.ThisData.TimesN = i + 1;
                if (lastPD == null) sp.PNext = pd; else lastPD.Next = pd;
                lastPD = pd;
            }
            sp.ThisData.MeasureNumber = p.values.Length;
            if (last == null) target.SNext = sp; else last.Next = sp;
            last = sp;
            target.ThisData.PointsNumber++;
        }
        Fun.GetBuildingsTimeDate(target);
        return data;
    }

    // The project tree of data and a TCommonMessage pointing at its first building (and layer),
    // with every point checked.
    public static TCommonMessage Select(TSettlementData data, TreeView tree)
    {
        Fun.BuildProjectsTree(tree, data, (int)CurveMapType.cmt_None);
        TCommonMessage cm = new TCommonMessage();
        TreeNode pjNode = tree.Nodes[0];
        TreeNode bNode = pjNode.Nodes[0];
        cm.CurrentProjectNode = pjNode;
        cm.CurrentProject = (TSTProject)pjNode.Tag;
        cm.m_pSysconfig = cm.CurrentProject.Cfg;
        cm.CurrentBuildingNode = bNode;
        cm.CurrentBuilding = (Building)bNode.Tag;
        cm.CurrentNode = bNode;
        if (bNode.Nodes.Count > 0 && bNode.Nodes[0].Tag is Building)
        {
            cm.CurrentBuildingLayerNode = bNode.Nodes[0];
            cm.CurrentBuildingLayer = (Building)bNode.Nodes[0].Tag;
            cm.CurrentNode = cm.CurrentBuildingLayerNode;
        }
        TreeNode pointsNode = cm.CurrentBuildingLayerNode ?? bNode;
        foreach (TreeNode n in pointsNode.Nodes)
        {
            n.StateImageIndex = 7;
            ((SettlementPoints)n.Tag).ThisData.Checked = 7;
        }
        if (pointsNode.Nodes.Count > 0)
        {
            cm.CurrentPointNode = pointsNode.Nodes[0];
            cm.CurrentPoint = (SettlementPoints)pointsNode.Nodes[0].Tag;
        }
        return cm;
    }
}
