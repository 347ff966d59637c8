/*
 * Covers start-up and project loading. A project is serialized with BinaryFormatter in the
 * loader's order and opened through MainForm. The tree's nodes and the TCommonMessage selection
 * are checked before and after a node is selected. The licence path is also tried with no dongle
 * present. Tests that reach a modal message box run CloseDialogs around the call, so the box is
 * dismissed and the call returns.
 */
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Settlement10x;
using Xunit;

// The start: the licence check, the main window with its project tree, and opening a project file.
public class StartTests
{
    // Writes data as a .pjs10 file in the order TFunctions.LoadProjectDataVer10x reads it.
    static string SavePjs10(TSettlementData data, string name)
    {
        // The file goes in the temp folder under a fixed name, and FileMode.Create overwrites one
        // left there by an earlier run.
        string file = Path.Combine(Path.GetTempPath(), name);
        BinaryFormatter fmt = new BinaryFormatter();
        using (FileStream fs = new FileStream(file, FileMode.Create))
        {
            fmt.Serialize(fs, data.ThisData);
            // Each project is followed by its configuration and then its buildings; each building
            // is followed by its points, and each point by its readings, which is the order the
            // loader reads back.
            for (TSTProject pj = data.PNext; pj != null; pj = pj.PNext)
            {
                fmt.Serialize(fs, pj.ThisPJ);
                TestData.Fun.SaveProjectsCFG(pj, fmt, fs);
                for (Building b = pj.BNext; b != null; b = b.BNext)
                {
                    fmt.Serialize(fs, b.ThisData);
                    for (SettlementPoints sp = b.SNext; sp != null; sp = sp.Next)
                    {
                        fmt.Serialize(fs, sp.ThisData);
                        for (PointsData pd = sp.PNext; pd != null; pd = pd.Next) fmt.Serialize(fs, pd.ThisData);
                    }
                }
            }
        }
        return file;
    }

    // MessageBox blocks under Mono: a timer on the test's thread closes modal dialogs (as Cancel).
    static Timer CloseDialogs()
    {
        // Ticks every 300 ms on the message loop of the test's thread, so it still fires while a
        // modal dialog is pumping messages.
        Timer t = new Timer { Interval = 300 };
        // ToArray copies OpenForms first, because closing a form removes it from that collection
        // while it is being enumerated.
        t.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) if (f.Modal) f.Close(); };
        t.Start();
        return t;
    }

    [Fact]
    public void OpeningAProjectFileBuildsTheTreeAndTheCurrentSelection()
    {
        // A kind 0 building with two points of two readings each, where P2 is added after P10.
        TSettlementData data = TestData.Project(0, ("P10", new[] { 10.0, 9.99 }), ("P2", new[] { 10.0, 9.98 }));
        string file = SavePjs10(data, "start.pjs10");
        MainForm main = new MainForm();
        main.m_iVersion = 10;       // as the dongle check leaves it for a registered ST10x
        main.OpenAProject(file);

        ST_PJSForm pjs = main.m_PJSForm;
        TreeNode pjNode = pjs.ProjectTreeView.Nodes[0];
        TreeNode bNode = pjNode.Nodes[0];
        Assert.Equal("工程1", pjNode.Text);
        Assert.Equal("楼1", bNode.Text);
        // P2 is listed before P10 even though it was added after it.
        Assert.Equal(new[] { "P2", "P10" }, bNode.Nodes.Cast<TreeNode>().Select(n => n.Text));
        Assert.Equal(file, pjs.m_cCurrentPjsName);
        Assert.Same(pjNode, pjs.m_pCommonMessage.CurrentProjectNode);
        Assert.Same(pjs.m_cSTPjsData.PNext, pjs.m_pCommonMessage.CurrentProject);
        // Opening sets the current project and its node, but no building is current until a node
        // is selected.
        Assert.Null(pjs.m_cCurrentBuilding);

        pjs.Show();
        // Index 1 is P10 because of the order above, and selecting it makes its building current
        // as well.
        pjs.ProjectTreeView.SelectedNode = bNode.Nodes[1];
        TCommonMessage cm = pjs.m_pCommonMessage;
        Assert.Equal("P10", main.m_cFun.FromBytesToString(cm.CurrentPoint.ThisData.PointsName1));
        Assert.Same(bNode, cm.CurrentBuildingNode);
        Assert.Same(bNode.Tag, pjs.m_cCurrentBuilding);
        Assert.Null(cm.CurrentBuildingLayer);
        // The point has two readings, one per value given.
        Assert.Equal(2, cm.CurrentPoint.ThisData.MeasureNumber);
        pjs.Hide();
    }

    [Fact]
    public void SelectingALayerOfAPitMakesItTheCurrentLayer()
    {
        // Kind 15 gives a pit whose only child node is a layer holding W1, so
        // Nodes[0].Nodes[0].Nodes[0] goes project, pit, layer.
        TSettlementData data = TestData.Project(15, ("W1", new[] { 1.0, 1.2 }));
        MainForm main = new MainForm();
        main.m_PJSForm.m_cSTPjsData = data;
        // The tree is built straight from memory with no file, so no version check or dialog is
        // involved.
        main.m_cFun.BuildProjectsTree(main.m_PJSForm.ProjectTreeView, data, (int)CurveMapType.cmt_None);
        main.m_PJSForm.Show();
        TreeNode layer = main.m_PJSForm.ProjectTreeView.Nodes[0].Nodes[0].Nodes[0];
        main.m_PJSForm.ProjectTreeView.SelectedNode = layer;

        Assert.Same(layer.Tag, main.m_PJSForm.m_cCurrentBuildingLayer);
        Assert.Same(layer, main.m_PJSForm.m_pCommonMessage.CurrentBuildingLayerNode);
        // Selecting a layer sets no current point.
        Assert.Null(main.m_PJSForm.m_pCommonMessage.CurrentPoint);
        // Given the pit and the layer, GetTCB resolves to that same layer object.
        Assert.Same(layer.Tag, main.m_cFun.GetTCB(main.m_PJSForm.m_cCurrentBuilding, main.m_PJSForm.m_cCurrentBuildingLayer));
        main.m_PJSForm.Hide();
    }

    [Fact]
    public void WithoutTheDongleTheLicenceRefusesAndRegistrationWritesNothing()
    {
        // With no dongle every call below fails quietly, and the test reads -1, 0 and an empty
        // string instead of an exception.
        Dog dog = new Dog(1);
        Assert.Equal(-1, dog.TestReg(false));
        Assert.Equal(-1, dog.Reg[0]);
        dog.Regist("ST10x:" + Dog.x10);
        Assert.Equal(0, dog.Reg[10]);
        Assert.Equal("", dog.RWDog("", 9));
    }

    [Fact]
    public void AnUnlicensedStartOpensTheMainWindowButNoProject()
    {
        MainForm main = new MainForm();
        Timer t = CloseDialogs();           // "没有找到加密锁" -> Cancel
        main.Show();
        t.Stop();

        // The refusal leaves version -1 in both forms, yet the project window still opens inside
        // the main one; only the file commands are disabled.
        Assert.Equal(-1, main.m_iVersion);
        Assert.Equal(-1, main.m_PJSForm.m_iVersion);
        Assert.Same(main, main.m_PJSForm.MdiParent);
        Assert.True(main.m_PJSForm.Visible);
        ToolStripMenuItem file = (ToolStripMenuItem)main.MainMenuStrip.Items[0];
        Assert.False(file.DropDownItems["OpenProject"].Enabled);
        Assert.False(file.DropDownItems["NewProject"].Enabled);
        main.Close();
    }

    [Fact]
    public void TheLoaderRefusesAFileNewerThanTheProgram()
    {
        // TestData.Project makes a version-10 TSettlementData, which a loader called with 5
        // refuses after showing its message.
        string file = SavePjs10(TestData.Project(0, ("P1", new[] { 10.0 })), "newer.pjs10");
        Timer t = CloseDialogs();           // "软件版本太低，无法读取数据。"
        TSettlementData d = TestData.Fun.LoadProjectData(file, 5);
        t.Stop();

        // Nothing past the header is read, and the returned data carries the loader's own version
        // mark.
        Assert.Null(d.PNext);
        Assert.Equal("pjs5x", TestData.Fun.FromBytesToString(d.ThisData.VersionMark));
    }
}
