/*
 * Drives the project-tree window and main window handlers directly, with each modal dialog
 * answered in code through Dialogs.MessageBoxes or Dialogs.Answer. Projects come from
 * TestData.Project, are saved to temporary files and read back through
 * TestData.Fun.LoadProjectData or the window's open and load paths. Results are judged by
 * comparing Dump strings of the tree, fields of the loaded linked data, and the texts of the
 * message boxes that were shown.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Settlement10x;
using Xunit;

// Project files and the project tree's editing jobs, through the tree window's handlers.
public class ProjectTests
{
    /// <summary>
    /// Only builds a random name under the temp folder and creates nothing; with an empty extension
    /// it serves as a fresh directory name.
    /// </summary>
    static string TempFile(string ext) => Path.Combine(Path.GetTempPath(), "st10x_" + Path.GetRandomFileName() + ext);

    /// <summary>
    /// Recursive, so a leaf gives "P1()" and a project holding one building with P1 dumps as
    /// "工程1(楼1(P1()))"; equal dumps mean equal text, order and nesting.
    /// </summary>
    static string Dump(TreeNodeCollection nodes) =>
        string.Join(",", nodes.Cast<TreeNode>().Select(n => n.Text + "(" + Dump(n.Nodes) + ")"));

    [Fact]
    public void SavedProjectOpensWithTheSameTreeAndReadings()
    {
        TSettlementData data = TestData.Project(14, ("S1", new[] { 0.0, 0.0 }));
        Building pit = data.PNext.BNext;
        PointsData pd = pit.NextLayers.SNext.PNext.Next;
        // Two linked records, and the test sets no CXNum itself, yet 2 is expected after reload,
        // so the count follows the chain written here.
        pd.CXNext = new TCXData { Next = new TCXData() };
        pd.CXNext.ThisData.SD = 0.5; pd.CXNext.ThisData.WY = 1.25; pd.CXNext.Next.ThisData.SD = 1.0;
        pit.ENext = new TErrorPairs();
        TestData.Fun.CopyStringToBytes("S1", pit.ENext.ThisPair.Point1);
        // The outline this call builds is checked after reload by a point count of 4 and by the y
        // of its third node.
        TestData.Fun.SetTempBuildingBoeder(data.PNext, pit);
        pit.ZKTNext = new ByteStrings512();
        // Written with Encoding.Default and read back with FromBytesToString as the same "S1,S2".
        pit.ZKTNext.Bytes.Bytes512 = Encoding.Default.GetBytes("S1,S2");
        data.PNext.Cfg.m_Warnings[4].ThisCfg.MaxSettlement = 123;
        ST_PJSForm f = new ST_PJSForm { m_cSTPjsData = data, m_iVersion = 10 };
        data.STDataFileName = TempFile(".pjs10");
        // Cleared first so that the save handler setting it to true can be seen.
        data.bSTDataSaved = false;

        // Called with null sender and args; it writes to STDataFileName set above.
        f.保存工程ToolStripMenuItem_Click(null, null);

        Assert.True(data.bSTDataSaved);
        TSettlementData back = null;
        // MessageBoxes returns the text of every box shown while the action runs, each answered
        // OK; loading must show none.
        Assert.Empty(Dialogs.MessageBoxes(DialogResult.OK, () => back = TestData.Fun.LoadProjectData(data.STDataFileName, 10)));
        TreeView t1 = new TreeView(), t2 = new TreeView();
        // Both trees are built with the same last argument, so any difference in the dump comes
        // from the data.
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
        ST_PJSForm f = new ST_PJSForm { m_cSTPjsData = data, m_iVersion = 10 };
        string file = TempFile(".pjs4x");
        // The layered project cannot go into the 4x format: the save returns false, shows exactly
        // one box and leaves no file.
        var shown = Dialogs.MessageBoxes(DialogResult.OK, () => Assert.False(f.SaveProjectFile(file)));
        Assert.Single(shown);
        Assert.False(File.Exists(file));
    }

    /// <summary>
    /// Walks the segments split on '/' from the top-level nodes; Single throws when a segment is
    /// missing or shared by two siblings, so each path must name one node.
    /// </summary>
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
        ST_PJSForm f = new ST_PJSForm { m_iVersion = 10 };
        // Every box is answered Yes, so both delete confirmations go through.
        var shown = Dialogs.MessageBoxes(DialogResult.Yes, () =>
        {
            f.新工程NToolStripMenuItem1_Click(null, null);
            f.SetCurrentNode(Node(f, "新工程"));
            f.MenuItemNewB_Click(null, null);
            f.MenuItemNewJK_Click(null, null);
            f.SetCurrentNode(Node(f, "新工程/建筑物1"));
            f.MenuItemAdd_ST_Click(null, null);
            f.MenuItemAdd_ST_Click(null, null);
            // Added while 建筑物1 is current, yet the expected dump puts 工作基点 at project level,
            // before 建筑物1 and after 基坑1.
            f.MenuItemAdd_GZJD_Click(null, null);
            f.SetCurrentNode(Node(f, "新工程/基坑1"));
            f.MenuItemAdd_SW_Click(null, null);
            Assert.Equal("新工程(基坑1(水位(P1())),工作基点(P1()),建筑物1(P1(),P2()))", Dump(f.ProjectTreeView.Nodes));
            // The point under 水位 carries PointsID 15 in its SettlementPoints tag.
            Assert.Equal(15, ((SettlementPoints)Node(f, "新工程/基坑1/水位/P1").Tag).ThisData.PointsID);

            f.SetCurrentNode(Node(f, "新工程/建筑物1/P1"));
            f.MenuItemDelP_Click(null, null);
            f.SetCurrentNode(Node(f, "新工程/基坑1"));
            f.MenuItemDelB_Click(null, null);
        });
        // Only the two deletions ask anything; the new and add handlers show no box.
        Assert.Equal(new[] { "删除测点:P1 吗?", "删除建筑物:基坑1 吗?" }, shown);
        Assert.Equal("新工程(工作基点(P1()),建筑物1(P2()))", Dump(f.ProjectTreeView.Nodes));
        Building b = f.m_cSTPjsData.PNext.BNext;
        // In the linked data the first building is 建筑物1, now holding just P2; the one after it has
        // BuildingID 3 and ends the list, although the tree shows 工作基点 first.
        Assert.Equal(("P2", 1, 3), (TestData.Fun.FromBytesToString(b.SNext.ThisData.PointsName1), b.ThisData.PointsNumber, b.BNext.ThisData.BuildingID));
        Assert.Null(b.BNext.BNext);
        Assert.False(f.m_cSTPjsData.bSTDataSaved);
    }

    [Fact]
    public void AFileThatIsNotAProjectLoadsNothing()
    {
        TSettlementData data = TestData.Project(0, ("P1", new[] { 1.0 }));
        ST_PJSForm f = new ST_PJSForm { m_cSTPjsData = data, m_iVersion = 10 };
        string file = TempFile(".pjs10");
        File.WriteAllText(file, "not a project");
        // Text that is not a project gives one error box and appends no second project.
        var shown = Dialogs.MessageBoxes(DialogResult.OK, () => f.LoadOtherPrjData(file));
        Assert.StartsWith("工程文件操作错误。", shown.Single());
        Assert.Null(data.PNext.PNext);
        File.Delete(file);
    }

    /// <summary>
    /// Handlers act on the current node, so the tree must be filled before a path can be selected.
    /// </summary>
    static ST_PJSForm FormOn(TSettlementData data, string path)
    {
        ST_PJSForm f = new ST_PJSForm { m_cSTPjsData = data, m_iVersion = 10 };
        TestData.Fun.BuildProjectsTree(f.ProjectTreeView, data, 0);
        f.SetCurrentNode(Node(f, path));
        return f;
    }

    [Fact]
    public void LoadingAnotherProjectFileAppendsItsProjectsUnderNewNames()
    {
        string file = TempFile(".pjs10");
        Assert.True(FormOn(TestData.Project(0, ("Q1", new[] { 1.0 })), "工程1").SaveProjectFile(file));
        TSettlementData data = TestData.Project(15, ("W1", new[] { 1.0 }));
        ST_PJSForm f = FormOn(data, "工程1");
        f.LoadOtherPrjData(file);
        // The loaded project is appended after the open one and renamed 工程2, though both files
        // call their project 工程1.
        Assert.Equal("工程1(楼1(层1(W1()))),工程2(楼1(Q1()))", Dump(f.ProjectTreeView.Nodes));
        Assert.Equal(2, data.ThisData.ProjectNumber);
        // The reading 1.0 given to Q1 comes through as Height on the appended project's first
        // point.
        Assert.Equal(1.0, data.PNext.PNext.BNext.SNext.PNext.ThisData.Height);
        File.Delete(file);
    }

    [Fact]
    public void OpeningAProjectAsksToSaveTheUnsavedOneFirst()
    {
        string file = TempFile(".pjs10");
        Assert.True(FormOn(TestData.Project(0, ("P1", new[] { 1.0 })), "工程1").SaveProjectFile(file));
        MainForm main = new MainForm { m_iVersion = 10 };
        main.m_PJSForm.m_iVersion = 10;
        main.OpenAProject(file);
        ST_PJSForm f = main.m_PJSForm;
        f.SetCurrentNode(Node(f, "工程1/楼1"));
        // Adding P2 leaves the opened project unsaved, which is what makes the open handler ask.
        f.MenuItemAdd_ST_Click(null, null);
        // Message boxes get answer; the open dialog gets the file.
        List<string> Open(DialogResult answer)
        {
            List<string> shown = new List<string>();
            Dialogs.Answer(d =>
            {
                // Only message boxes have the private msgbox_text field; any other dialog reaching
                // here is the open-file dialog.
                FieldInfo text = d.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                if (text != null) { shown.Add((string)text.GetValue(d)); d.DialogResult = answer; return; }
                // The editable combo box is the file-name field; typing the path and clicking
                // accept opens it.
                d.Controls.OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                ((Button)d.AcceptButton).PerformClick();
            }, () => typeof(MainForm).GetMethod("打开工程ToolStripMenuItem_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { null, null }));
            return shown;
        }

        // Cancel shows the one save question and then leaves both tree and unsaved state
        // untouched.
        Assert.Equal(new[] { "工程文件:" + file + " 未保存,保存吗?" }, Open(DialogResult.Cancel));
        Assert.Equal(("工程1(楼1(P1(),P2()))", false), (Dump(f.ProjectTreeView.Nodes), f.m_cSTPjsData.bSTDataSaved));
        // No also asks once, then reopens the file from disk, so P2 is gone and the data counts as
        // saved.
        Assert.Single(Open(DialogResult.No));
        Assert.Equal(("工程1(楼1(P1()))", true), (Dump(f.ProjectTreeView.Nodes), f.m_cSTPjsData.bSTDataSaved));
        File.Delete(file);
    }

    [Fact]
    public void SelectAllThenInvertTheBuildingsPoints()
    {
        TSettlementData data = TestData.Project(0, ("P1", new[] { 1.0 }), ("P2", new[] { 1.0 }));
        ST_PJSForm f = FormOn(data, "工程1/楼1");
        Building b = data.PNext.BNext;
        // The chained assignment sets the data value and the node image to 5 together, so only P1
        // starts out at 5.
        b.SNext.ThisData.Checked = Node(f, "工程1/楼1/P1").StateImageIndex = 5;
        f.MenuItemSelectAll_Click(null, null);
        // Select all brings both points and the building node to 7.
        Assert.Equal((7, 7, 7), (b.SNext.ThisData.Checked, b.SNext.Next.ThisData.Checked, Node(f, "工程1/楼1").StateImageIndex));
        f.MenuItemUnSelect_Click(null, null);
        // Inverting then turns each of them, and the building's own value, to 5.
        Assert.Equal((5, 5, 5), (b.SNext.ThisData.Checked, Node(f, "工程1/楼1/P2").StateImageIndex, b.ThisData.Checked));
    }

    [Fact]
    public void DefaultLimitsSetInTheirDialogGoToNewBuildings()
    {
        TSettlementData data = TestData.Project(0);
        ST_PJSForm f = FormOn(data, "工程1");
        Dialogs.Answer(d =>
        {
            TWarningsCfgForm w = (TWarningsCfgForm)d;
            // Picks the 水位 entry, then sets its first limit box to 77 and clears its first check
            // box before accepting.
            w.comboBox1.SelectedIndex = w.comboBox1.Items.Cast<ComboBoxItem>().ToList().FindIndex(i => i.Name == "水位");
            w.m_Boxes[0].Text = "77";
            w.m_Checks[0].Checked = false;
            w.AcceptButton.PerformClick();
        }, () => f.SetTheDefaultLimitOfPoint_Click(null, null));
        Building b = new Building(data.PNext.Cfg, 15);
        // A building made for type 15 takes the new 77, while type 0 keeps 500.
        Assert.Equal((77.0, 500.0), (b.ThisData.MaxSettlement, new Building(data.PNext.Cfg, 0).ThisData.MaxSettlement));
        Assert.False(TestData.Fun.GetWarningsValueSysConfig(data.PNext.Cfg, 15).ThisCfg.bWarning);
        Assert.False(data.bSTDataSaved);
    }

    [Fact]
    public void ImportingPointDataOpensTheDxfDialogOnTheCurrentBuilding()
    {
        TSettlementData data = TestData.Project(0, ("P1", new[] { 1.0 }));
        ST_PJSForm f = FormOn(data, "工程1/楼1/P1");
        string shown = null;
        // Records the dialog title and its comboBox1 text, then cancels; cancelling leaves the
        // project saved.
        Dialogs.Answer(d =>
        {
            shown = d.Text + ":" + d.Controls.Find("comboBox1", true)[0].Text;
            d.DialogResult = DialogResult.Cancel;
        }, () => f.导入工程沉降点数据ToolStripMenuItem_Click(null, null));
        Assert.Equal("导入 AutoCAD 2000/2004 Dxf 格式建筑物轮廓图:楼1", shown);
        Assert.True(data.bSTDataSaved);
    }

    [Fact]
    public void SplittingWritesEachProjectIntoAFileOfItsOwnInTheOpenFilesFormat()
    {
        // Reaches private members of the WinForms dialog types as well as MainForm's handler.
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        TSettlementData data = TestData.Project(0, ("P1", new[] { 1.0 }));
        // Grafts the project of a second data set after the first and renames it so the two
        // differ.
        data.PNext.PNext = TestData.Project(15, ("W1", new[] { 2.0 })).PNext;
        TestData.Fun.CopyStringToBytes("工程2", data.PNext.PNext.ThisPJ.ProjectName);
        // The open file's extension decides the format of the split files.
        data.STDataFileName = "open.pjs5x";
        data.bSTDataSaved = false;
        MainForm main = new MainForm { m_iVersion = 10 };
        main.m_PJSForm.m_iVersion = 10;
        main.m_PJSForm.m_cSTPjsData = data;
        string dir = Directory.CreateDirectory(TempFile("")).FullName;
        Dialogs.Answer(d =>
        {
            // The modal form is CommonDialog's nested DialogForm, whose owner field is the
            // FolderBrowserDialog; choosing the path and clicking its private okButton answers it.
            FolderBrowserDialog dlg = (FolderBrowserDialog)typeof(CommonDialog).GetNestedType("DialogForm", Any).GetField("owner", Any).GetValue(d);
            dlg.SelectedPath = dir;
            ((Button)typeof(FolderBrowserDialog).GetField("okButton", Any).GetValue(dlg)).PerformClick();
        }, () => typeof(MainForm).GetMethod("ProjectDiv_Click", Any).Invoke(main, new object[] { null, null }));

        // Splitting leaves the open data as it was: still unsaved, same file name, second project
        // still named 工程2.
        Assert.Equal((false, "open.pjs5x", "工程2"), (data.bSTDataSaved, data.STDataFileName, TestData.Fun.FromBytesToString(data.PNext.PNext.ThisPJ.ProjectName)));
        // Sorting the file names fixes the order; each file opens as a tree of one project.
        Assert.Equal(new[] { "工程1(楼1(P1()))", "工程2(楼1(层1(W1())))" }, Directory.GetFiles(dir).OrderBy(n => n).Select(n =>
        {
            main.OpenAProject(n);
            return Dump(main.m_PJSForm.ProjectTreeView.Nodes);
        }));
        // The last file opened carries the version mark of the open file, pjs5x.
        Assert.Equal("pjs5x", TestData.Fun.FromBytesToString(main.m_PJSForm.m_cSTPjsData.ThisData.VersionMark));
        Directory.Delete(dir, true);
    }

    // A 5.0 file (Ver50) of one project and one building whose header has the rotation on: its flag
    // is the first of the four bytes after UseFor (as in the 4.2 header), the angle follows them.
    [Fact]
    public void A50ProjectKeepsItsBuildingsRotation()
    {
        string file = TempFile(".pjs5");
        // Zero-filled buffers, so only the bytes written below differ from zero.
        byte[] pj = new byte[193240], b = new byte[1032];
        System.BitConverter.GetBytes(1).CopyTo(pj, 1356);
        b[772] = 1;
        // The angle 30.0 is written as an 8-byte double right after the four bytes that start with
        // the flag.
        System.BitConverter.GetBytes(30.0).CopyTo(b, 776);
        using (BinaryWriter w = new BinaryWriter(File.Create(file)))
        {
            // An 8-byte ASCII mark, padded with NULs.
            w.Write(Encoding.ASCII.GetBytes("Ver50\0\0\0"));
            // Two ints go between the mark and the buffers, which follow in that order.
            w.Write(1); w.Write(0); w.Write(pj); w.Write(b);
        }
        Building back = TestData.Fun.LoadProjectData(file, 10).PNext.BNext;
        Assert.Equal((true, 30.0), (back.ThisData.HaveRotationAngleAndX0Y0, back.ThisData.RotationAngle));
        File.Delete(file);
    }
}
