using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Settlement10x;
using Xunit;

// Project files and the project tree's editing jobs, through the tree window's handlers.
public class ProjectTests
{
    static string TempFile(string ext) => Path.Combine(Path.GetTempPath(), "st10x_" + Path.GetRandomFileName() + ext);

    static string Dump(TreeNodeCollection nodes) =>
        string.Join(",", nodes.Cast<TreeNode>().Select(n => n.Text + "(" + Dump(n.Nodes) + ")"));

    // What the tree window does when a node is chosen: the current project, building, layer and point.
    static void Choose(ST_PJSForm f, TreeNode n)
    {
        TCommonMessage cm = f.m_pCommonMessage;
        cm.CurrentNode = n;
        cm.CurrentPoint = n.Tag as SettlementPoints;
        cm.CurrentPointNode = cm.CurrentPoint == null ? null : n;
        if (cm.CurrentPoint != null) n = n.Parent;
        cm.CurrentBuildingLayerNode = n.Level == 2 ? n : null;
        cm.CurrentBuildingLayer = n.Level == 2 ? (Building)n.Tag : null;
        if (n.Level == 2) n = n.Parent;
        cm.CurrentBuildingNode = n.Level == 1 ? n : null;
        cm.CurrentBuilding = n.Level == 1 ? (Building)n.Tag : null;
        if (n.Level == 1) n = n.Parent;
        cm.CurrentProjectNode = n;
        cm.CurrentProject = (TSTProject)n.Tag;
    }

    [Fact]
    public void SavedProjectOpensWithTheSameTreeAndReadings()
    {
        TSettlementData data = TestData.Project(14, ("S1", new[] { 0.0, 0.0 }));
        Building pit = data.PNext.BNext;
        PointsData pd = pit.NextLayers.SNext.PNext.Next;
        pd.CXNext = new TCXData { Next = new TCXData() };
        pd.CXNext.ThisData.SD = 0.5; pd.CXNext.ThisData.WY = 1.25; pd.CXNext.Next.ThisData.SD = 1.0;
        pit.ENext = new TErrorPairs();
        TestData.Fun.CopyStringToBytes("S1", pit.ENext.ThisPair.Point1);
        TestData.Fun.SetTempBuildingBoeder(data.PNext, pit);
        pit.ZKTNext = new ByteStrings512();
        pit.ZKTNext.Bytes.Bytes512 = Encoding.Default.GetBytes("S1,S2");
        data.PNext.Cfg.m_Warnings[4].ThisCfg.MaxSettlement = 123;
        ST_PJSForm f = new ST_PJSForm { m_cSTPjsData = data, ProjectTreeView = new TreeView(), m_iVersion = 10 };
        data.STDataFileName = TempFile(".pjs10");
        data.bSTDataSaved = false;

        f.保存工程ToolStripMenuItem_Click(null, null);

        Assert.True(data.bSTDataSaved);
        TSettlementData back = TestData.Fun.LoadProjectData(data.STDataFileName, 10);
        TreeView t1 = new TreeView(), t2 = new TreeView();
        TestData.Fun.BuildProjectsTree(t1, data, 0);
        TestData.Fun.BuildProjectsTree(t2, back, 0);
        Assert.Equal(Dump(t1.Nodes), Dump(t2.Nodes));
        Building pit2 = back.PNext.BNext;
        PointsData pd2 = pit2.NextLayers.SNext.PNext.Next;
        Assert.Equal((2, 0.5, 1.25, 1.0), (pd2.ThisData.CXNum, pd2.CXNext.ThisData.SD, pd2.CXNext.ThisData.WY, pd2.CXNext.Next.ThisData.SD));
        Assert.Equal(("S1", 4, "S1,S2"), (TestData.Fun.FromBytesToString(pit2.ENext.ThisPair.Point1), pit2.ThisData.OutLinePointsNumber,
            TestData.Fun.FromBytesToString(pit2.ZKTNext.Bytes.Bytes512)));
        Assert.Equal(pit.ONext.Next.Next.ThisData.y, pit2.ONext.Next.Next.ThisData.y);
        Assert.Equal(123, back.PNext.Cfg.m_Warnings[4].ThisCfg.MaxSettlement);
        File.Delete(data.STDataFileName);
    }

    [Fact]
    public void ALayeredProjectIsNotSavedAsSt4x()
    {
        TSettlementData data = TestData.Project(15, ("W1", new[] { 1.0 }));
        ST_PJSForm f = new ST_PJSForm { m_cSTPjsData = data, ProjectTreeView = new TreeView(), m_iVersion = 10 };
        string file = TempFile(".pjs4x");
        var shown = MessageBoxes.Answer(DialogResult.OK, () => Assert.False(f.SaveProjectFile(file)));
        Assert.Single(shown);
        Assert.False(File.Exists(file));
    }

    static TreeNode Node(ST_PJSForm f, string path)
    {
        TreeNode n = null;
        foreach (string s in path.Split('/'))
            n = (n == null ? f.ProjectTreeView.Nodes : n.Nodes).Cast<TreeNode>().Single(x => x.Text == s);
        return n;
    }

    [Fact]
    public void NewAddAndDeleteThroughTheHandlers()
    {
        ST_PJSForm f = new ST_PJSForm { ProjectTreeView = new TreeView(), m_iVersion = 10, m_pCommonMessage = new TCommonMessage() };
        f.新工程NToolStripMenuItem1_Click(null, null);
        Choose(f, Node(f, "新工程"));
        f.MenuItemNewB_Click(null, null);
        f.MenuItemNewJK_Click(null, null);
        Choose(f, Node(f, "新工程/建筑物1"));
        f.MenuItemAdd_ST_Click(null, null);
        f.MenuItemAdd_ST_Click(null, null);
        f.MenuItemAdd_GZJD_Click(null, null);
        Choose(f, Node(f, "新工程/基坑1"));
        f.MenuItemAdd_SW_Click(null, null);
        Assert.Equal("新工程(基坑1(水位(P1())),工作基点(P1()),建筑物1(P1(),P2()))", Dump(f.ProjectTreeView.Nodes));
        Assert.Equal(15, ((SettlementPoints)Node(f, "新工程/基坑1/水位/P1").Tag).ThisData.PointsID);

        Choose(f, Node(f, "新工程/建筑物1/P1"));
        MessageBoxes.Answer(DialogResult.Yes, () => f.MenuItemDelP_Click(null, null));
        Choose(f, Node(f, "新工程/基坑1"));
        MessageBoxes.Answer(DialogResult.Yes, () => f.MenuItemDelB_Click(null, null));
        Assert.Equal("新工程(工作基点(P1()),建筑物1(P2()))", Dump(f.ProjectTreeView.Nodes));
        Building b = f.m_cSTPjsData.PNext.BNext;
        Assert.Equal(("P2", 1, 3), (TestData.Fun.FromBytesToString(b.SNext.ThisData.PointsName1), b.ThisData.PointsNumber, b.BNext.ThisData.BuildingID));
        Assert.Null(b.BNext.BNext);
        Assert.False(f.m_cSTPjsData.bSTDataSaved);
    }

    [Fact]
    public void AFileThatIsNotAProjectLoadsNothing()
    {
        TSettlementData data = TestData.Project(0, ("P1", new[] { 1.0 }));
        ST_PJSForm f = new ST_PJSForm { m_cSTPjsData = data, ProjectTreeView = new TreeView(), m_iVersion = 10 };
        string file = TempFile(".pjs10");
        File.WriteAllText(file, "not a project");
        var shown = MessageBoxes.Answer(DialogResult.OK, () => f.LoadOtherPrjData(file));
        Assert.StartsWith("工程文件操作错误。", shown.Single());
        Assert.Null(data.PNext.PNext);
        File.Delete(file);
    }
}
