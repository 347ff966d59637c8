/*
 * Drives the project tree window's paste and import handlers and reads back the linked lists they
 * build: points under a building or its first layer, readings under each point, and depth or force
 * units under a reading. Each paste puts text on the clipboard first, because the handlers read it
 * from there. Each import writes a GSI record to a temporary file and answers the dialogs that
 * follow. Private handlers are reached by reflection. Dialogs keeps a modal window from blocking
 * the test: a timer polls for each one and answers it, which also collects message box texts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Settlement10x;
using Xunit;

// Pasting readings through the project tree window's handlers (the clipboard works under Xvfb).
public class DataEntryTests
{
    /// <summary>
    /// Builds the tree window alone, with no main window; TestData.Select fills ProjectTreeView
    /// from data and returns the object that the handlers read the current nodes from.
    /// </summary>
    static ST_PJSForm Form(TSettlementData data)
    {
        ST_PJSForm f = new ST_PJSForm { m_cSTPjsData = data, m_iVersion = 10 };
        f.m_pCommonMessage = TestData.Select(data, f.ProjectTreeView);
        return f;
    }

    // Pastes text through a handler; a message box would be an error.
    static void Paste(string text, Action handler)
    {
        // Any modal window that appears is read as a message box and answered OK, so an empty list
        // means the paste raised no message.
        Clipboard.SetText(text);
        Assert.Empty(Dialogs.MessageBoxes(DialogResult.OK, handler));
    }

    /// <summary>
    /// Readings go to the building's first layer when it has one, and otherwise to the building
    /// itself.
    /// </summary>
    static Building Tcb(TSettlementData data) { Building b = data.PNext.BNext; return b.NextLayers ?? b; }

    /// <summary>
    /// Walks from PNext, so index 0 is the point's first reading and any pasted reading follows it.
    /// </summary>
    static List<PointsData> Readings(SettlementPoints sp)
    {
        List<PointsData> l = new List<PointsData>();
        for (PointsData pd = sp.PNext; pd != null; pd = pd.Next) l.Add(pd);
        return l;
    }

    [Fact]
    public void PasteSettlementAddsReadingsAndNewPoints()
    {
        TSettlementData data = TestData.Project(0, ("P1", new[] { 10.0 }));
        ST_PJSForm f = Form(data);
        // The first line is tab-separated with a load of 5; the second uses spaces, adds a time of
        // 8:30, and names a point the building lacks, which the paste creates.
        Paste("P1\t2020-1-2\t9.998\t5\r\nP2 2020-1-2 8:30 7.5\r\n", () => f.MenuItemPast_ST_Click(null, null));
        Building b = Tcb(data);
        // Index 1 is the reading pasted after the initial one, numbered as period 2.
        PointsData pd = Readings(b.SNext)[1];
        Assert.Equal((9.998, 5.0, 2), (pd.ThisData.Height, pd.ThisData.Loads, pd.ThisData.TimesN));
        SettlementPoints p2 = TestData.Fun.GetASettlementPoints(b, "P2");
        pd = p2.PNext;
        Assert.Equal((7.5, 8, 30, 3), (pd.ThisData.Height, pd.ThisData.cHour, pd.ThisData.cMinute, pd.ThisData.TimesN));
        Assert.Equal((2, 1, 13), (b.ThisData.PointsNumber, p2.ThisData.MeasureNumber, p2.ThisData.PointsID));
        // The new point also shows up under the building's node in the tree.
        Assert.Contains(f.ProjectTreeView.Nodes[0].Nodes[0].Nodes.Cast<TreeNode>(), n => n.Text == "P2");
        // The paste clears the saved flag, so the data counts as changed.
        Assert.False(data.bSTDataSaved);
    }

    [Fact]
    public void PasteIntoTheSelectedPointTakesDateAndValue()
    {
        // Two points of kind 15, with the node of the second, W2, selected; a line without a point
        // name goes to the selected point.
        TSettlementData data = TestData.Project(15, ("W1", new[] { 3.0 }), ("W2", new[] { 4.0 }));
        ST_PJSForm f = Form(data);
        f.SetCurrentNode(f.m_pCommonMessage.CurrentBuildingLayerNode.Nodes[1]);
        Paste("2020-1-3 3.5", () => f.MenuItemPast_SW_Click(null, null));
        // W2 gains 3.5 after its 4.0, while W1 keeps its single reading.
        Assert.Equal(new[] { 4.0, 3.5 }, Readings(Tcb(data).SNext.Next).Select(p => p.ThisData.Height));
        Assert.Single(Readings(Tcb(data).SNext));
    }

    [Theory]
    [InlineData(11, "MenuItemPast_SPWY_Click")]
    [InlineData(15, "MenuItemPast_SW_Click")]
    [InlineData(16, "MenuItemPast_LF_Click")]
    public void PasteOneValueKinds(int id, string handler)
    {
        // In each of these kinds the handler takes a name, a date and one value, and stores that
        // value as the new reading's Height.
        TSettlementData data = TestData.Project(id, ("A1", new[] { 1.0 }));
        ST_PJSForm f = Form(data);
        Paste("A1 2020-1-5 1.25", () => typeof(ST_PJSForm).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { null, null }));
        Assert.Equal(new[] { 1.0, 1.25 }, Readings(Tcb(data).SNext).Select(p => p.ThisData.Height));
    }

    [Fact]
    public void PasteCoordinatesMakesCoordinatePoints()
    {
        TSettlementData data = TestData.Project(11);
        ST_PJSForm f = Form(data);
        // Kind 11 with no points: the paste creates Z1 with PointsType 1 and puts the two numbers
        // into x and y of its first reading.
        Paste("Z1 2020-1-1 100.5 200.25", () => f.MenuItemPast_ZBWY_Click(null, null));
        SettlementPoints sp = Tcb(data).SNext;
        Assert.Equal((1, 11, 100.5, 200.25), (sp.ThisData.PointsType, sp.ThisData.PointsID, sp.PNext.ThisData.x, sp.PNext.ThisData.y));
    }

    [Fact]
    public void PasteDeepDisplacementGathersTheDepthsOfADate()
    {
        TSettlementData data = TestData.Project(14);
        ST_PJSForm f = Form(data);
        // Two lines for S1 on the same date build one reading that holds two depth units, in the
        // order pasted; the next date starts a second reading, period 2, 1440 minutes later.
        Paste("S1 2020-1-1 0.5 1.2\nS1 2020-1-1 1.0 0.8\nS1 2020-1-2 0.5 1.5", () => f.MenuItemPast_SCWY_Click(null, null));
        List<PointsData> r = Readings(Tcb(data).SNext);
        Assert.Equal(2, r.Count);
        Assert.Equal((2, 0.5, 1.2, 1.0, 0.8), (r[0].ThisData.CXNum, r[0].CXNext.ThisData.SD, r[0].CXNext.ThisData.WY, r[0].CXNext.Next.ThisData.SD, r[0].CXNext.Next.ThisData.WY));
        Assert.Equal((2, 1440), (r[1].ThisData.TimesN, r[1].ThisData.iTotalDays));
    }

    // 测点查询 shows the change of the last period at the depth (4.0 − 1.5 mm).
    [Fact]
    public void QueryOfPastedDeepDisplacementShowsTheChangeOfThePeriod()
    {
        TSettlementData data = TestData.Project(14);
        Paste("S1 2020-1-1 0.5 1.0\nS1 2020-1-2 0.5 1.5\nS1 2020-1-3 0.5 4.0", () => Form(data).MenuItemPast_SCWY_Click(null, null));
        Form q = Jobs.Open(data, "IqItem_Click", out MainForm main);
        Jobs.Field<ComboBox>(q, "comboBox5").SelectedIndex = 1;
        // The query button's handler is private, so it is invoked by reflection after the combo
        // box choice has been set.
        typeof(IqForm).GetMethod("button1_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(q, new object[] { null, EventArgs.Empty });
        Assert.Equal(new[] { "2.5(1)" }, Jobs.Field<DataGridView>(q, "IQ_GridView").Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[2].Value)));
        main.Dispose();
    }

    // 深层位移展开图(1) offers the depths down to the deepest one pasted.
    [Fact]
    public void PastedDeepDisplacementPointsKeepTheirHoleDepthForUnfoldedGraph1()
    {
        TSettlementData data = TestData.Project(14);
        // S1 goes down to 1.5 m and S2 to 1.0 m; each point's fData keeps its own deepest depth,
        // and the depth list runs in 0.5 m steps from 0.0 m to the deepest depth of all.
        Paste("S1 2020-1-1 0.5 1\nS1 2020-1-1 1.5 2\nS2 2020-1-1 1.0 1\nS1 2020-1-2 0.5 2\nS1 2020-1-2 1.5 3\nS2 2020-1-2 1.0 3",
            () => Form(data).MenuItemPast_SCWY_Click(null, null));
        Form z = Jobs.Open(data, "SCWY_ZKT1_Click", out MainForm main);
        Assert.Equal((1.5, 1.0), (Tcb(data).SNext.ThisData.fData, Tcb(data).SNext.Next.ThisData.fData));
        Assert.Equal(new[] { "0.0m", "0.5m", "1.0m", "1.5m" }, Jobs.Field<ComboBox>(z, "comboBox3").Items.Cast<object>().Select(i => i.ToString()));
        main.Dispose();
    }

    [Fact]
    public void PasteStrutForceFillsTheUnitsAndTheirChange()
    {
        TSettlementData data = TestData.Project(12);
        ST_PJSForm f = Form(data);
        // The first Z1 line has two values, which become units Z1 and Z2 behind a 平均 unit holding
        // their mean, 150. The second line has one value, so Z1 reads 110, a change of 10 from
        // 100, and Z2, given nothing, holds 99999999.0.
        Paste("Z1 2020-1-1 100 200\nZ1 2020-1-2 110", () => f.MenuItemPast_ZCZL_Click(null, null));
        List<PointsData> r = Readings(Tcb(data).SNext);
        TCXData avg = r[0].CXNext;
        Assert.Equal(("平均", 150.0, "Z1", 100.0, "Z2", 200.0), (TestData.Fun.FromBytesToString(avg.ThisData.UnitNum), avg.ThisData.WY,
            TestData.Fun.FromBytesToString(avg.Next.ThisData.UnitNum), avg.Next.ThisData.WY,
            TestData.Fun.FromBytesToString(avg.Next.Next.ThisData.UnitNum), avg.Next.Next.ThisData.WY));
        TCXData z1 = r[1].CXNext.Next;
        Assert.Equal((110.0, 10.0, 99999999.0), (z1.ThisData.WY, z1.ThisData.ThisWY, z1.Next.ThisData.WY));
    }

    [Fact]
    public void TheProjectMenuOffersThePasteOfTheCurrentKindAndNoNewProjectWithoutALicence()
    {
        TSettlementData data = TestData.Project(15, ("W1", new[] { 1.0 }));
        MainForm main = new MainForm { m_iVersion = 10 };
        main.m_PJSForm.m_cSTPjsData = data;
        main.m_PJSForm.m_pCommonMessage = TestData.Select(data, main.m_PJSForm.ProjectTreeView);
        // The opening handler is run again before every read, so a change to m_iVersion shows up
        // in the next result.
        Func<string, bool> enabled = name =>
        {
            typeof(MainForm).GetMethod("PjsCommand_DropDownOpening", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { null, null });
            return ((ToolStripMenuItem)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main)).Enabled;
        };
        // With kind 15 current, only that kind's paste item is enabled, not the settlement or
        // strut-force ones; with m_iVersion 10 the new-project item is enabled.
        Assert.Equal((true, false, false, true), (enabled("MenuItemPast_SW"), enabled("MenuItemPast_ST"), enabled("MenuItemPast_ZCZL"), enabled("MenuItemNewPrj")));
        main.m_iVersion = -1;
        Assert.False(enabled("MenuItemNewPrj"));
    }

    [Fact]
    public void AMalformedLineStopsThePasteWithAMessage()
    {
        TSettlementData data = TestData.Project(0, ("P1", new[] { 10.0 }));
        ST_PJSForm f = Form(data);
        // Month 13 on the first line raises a month box and a line box; the valid second line is
        // not pasted either, so P1 keeps only its first reading.
        Clipboard.SetText("P1 2020-13-1 9.9\nP1 2020-1-3 9.8");
        List<string> shown = Dialogs.MessageBoxes(DialogResult.OK, () => f.MenuItemPast_ST_Click(null, null));
        Assert.Contains("月份输入错误.13", shown);
        Assert.Contains(shown, s => s.StartsWith("第1行数据错误"));
        Assert.Single(Readings(Tcb(data).SNext));
    }

    // TestData's project with the 工作基点 BM1 (readings from 2020-1-1) beside its building.
    static TSettlementData WithBase(TSettlementData data, params double[] bm)
    {
        // The base point is built as a kind-3 building with BM1's readings and linked after the
        // data's building, and the project's building count is raised to 2 to match.
        Building g = TestData.Project(3, ("BM1", bm)).PNext.BNext;
        TestData.Fun.CopyStringToBytes("工作基点", g.ThisData.BuildingName);
        data.PNext.BNext.BNext = g;
        data.PNext.ThisPJ.BuildingsNumber = 2;
        return data;
    }

    // A Leica GSI-8 (GSI-16) record of stations (back, fore, height difference in m): two faces, 20 m sights, units 1e-5 m.
    static string Gsi(bool b16, params (string b, string f, double dh)[] st)
    {
        // Each word is a head, a plus sign and the value, zero-padded to 8 digits, or to 16 for
        // GSI-16, whose lines also start with an asterisk.
        Func<string, string, string> w = (head, v) => head + "+" + v.PadLeft(b16 ? 16 : 8, '0');
        List<string> lines = new List<string>();
        // Each station gives a back line (33) and a fore line (34). The fore reading is 150000
        // minus dh in 1e-5 m, so dh = −0.6 gives 210000, and each second face reads 3000 higher.
        foreach (var s in st)
            foreach (var (name, wi, r) in new[] { (s.b, "33", 150000L), (s.f, "34", 150000 - (long)Math.Round(s.dh * 1e5)) })
                lines.Add((b16 ? "*" : "") + string.Join(" ", w("11" + (lines.Count + 1).ToString("D4"), name), w("32...8", "2000000"),
                    w((wi == "33" ? "331" : "332") + ".08", r.ToString()), w((wi == "33" ? "335" : "336") + ".08", (r + 3000).ToString())) + " ");
        return string.Join("\r\n", lines);
    }

    // Runs the import, answering its open dialog with a file holding gsi and its date window with date; returns the messages.
    static List<string> Import(string gsi, string date, Action handler)
    {
        // The record goes to a temporary file, whose path is typed into the open dialog's editable
        // combo box.
        string file = System.IO.Path.GetTempFileName();
        System.IO.File.WriteAllText(file, gsi);
        List<string> shown = new List<string>();
        Dialogs.Answer(d =>
        {
            // A window that has msgbox_text is a message box: its text is kept and it is answered
            // OK. Otherwise a DialogForm is the open dialog and gets the path, and any other
            // window is the date window with a single text box; both are confirmed through their
            // AcceptButton.
            FieldInfo text = d.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            if (text != null) { shown.Add((string)text.GetValue(d)); d.DialogResult = DialogResult.OK; return; }
            bool bOpen = d.GetType().Name == "DialogForm";
            (bOpen ? d.Controls.OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown) : (Control)d.Controls.OfType<TextBox>().Single()).Text = bOpen ? file : date;
            ((Button)d.AcceptButton).PerformClick();
        }, handler);
        System.IO.File.Delete(file);
        return shown;
    }

    [Fact]
    public void ImportingADigitalLevelRecordAddsAdjustedReadings()
    {
        // P1 and P2 start at 10.0, and base point BM1 reads 11.0 and then 11.002.
        TSettlementData data = WithBase(TestData.Project(0, ("P1", new[] { 10.0 }), ("P2", new[] { 10.0 })), 11.0, 11.002);
        MainForm main = new MainForm { m_iVersion = 10 };
        main.m_PJSForm.m_cSTPjsData = data;
        main.m_PJSForm.m_pCommonMessage = TestData.Select(data, main.m_PJSForm.ProjectTreeView);
        Action import = () => typeof(MainForm).GetMethod("MenuItemLoadDLeversData_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { null, null });
        // 101 is a turning point: P1-P2, cut off from BM1, has no known height
        Assert.StartsWith("水准路线没有连到", Import(Gsi(true, ("BM1", "101", -0.6), ("P1", "P2", 0.001)), "2020-1-5", import).Single());
        // The failed import leaves the data marked as saved.
        Assert.True(data.bSTDataSaved);
        Assert.Empty(Import(Gsi(true, ("BM1", "101", -0.6), ("101", "P1", -0.405), ("P1", "P2", 0.001)), "2020-1-5", import));
        Building b = data.PNext.BNext;
        // From BM1's latest height 11.002: turning point 101 = 11.002 − 0.6 = 10.402, P1 = 10.402
        // − 0.405 = 9.997, P2 = 9.997 + 0.001 = 9.998.
        Assert.Equal(new[] { 10.0, 9.997, 10.0, 9.998 }, new[] { b.SNext, b.SNext.Next }.SelectMany(sp => Readings(sp)).Select(p => Math.Round(p.ThisData.Height, 6)));
        PointsData pd = b.SNext.PNext.Next;
        // The new readings carry the date typed into the date window and become period 2 of each
        // point.
        Assert.Equal((2020, 1, 5, 2, 2), (pd.ThisData.Year, pd.ThisData.Month, pd.ThisData.Day, pd.ThisData.TimesN, b.SNext.ThisData.MeasureNumber));
        Assert.False(data.bSTDataSaved);
    }

    // A closed GSI-8 route BM1 (20 m) - A - 7 - B - BM1 misses by -4 mm over 4 stations: weighted by stations it is shared out 1 mm a
    // station. With 发现新点 the name B becomes a point of the building; the number 7 stays a turning point.
    [Fact]
    public void TheAdjustmentSharesOutTheMisclosureOfAClosedRoute()
    {
        TSettlementData data = WithBase(TestData.Project(0, ("A", new[] { 21.0 })), 20.0);
        // bNewPoints lets the import add named points that the building does not yet have.
        data.PNext.Cfg.m_DLevers.bNewPoints = true;
        ST_PJSForm f = Form(data);
        Assert.Empty(Import(Gsi(false, ("BM1", "A", 1.0), ("A", "7", 0.3), ("7", "B", 0.2), ("B", "BM1", -1.504)), "2020-1-5", () => f.MenuItemLoadDLeversData_Click(null, null)));
        Building b = data.PNext.BNext;
        // The misclosure is 1.0 + 0.3 + 0.2 − 1.504 = −0.004, so each station gets +0.001. That
        // gives A = 20 + 1.001 = 21.001, then 7 = 21.302, then B = 21.503, and the last station
        // returns to 20.0.
        Assert.Equal(new[] { 21.0, 21.001 }, Readings(b.SNext).Select(p => Math.Round(p.ThisData.Height, 6)));
        SettlementPoints sb = b.SNext.Next;
        Assert.Equal(("B", 21.503, 2, 2), (TestData.Fun.FromBytesToString(sb.ThisData.PointsName1), Math.Round(sb.PNext.ThisData.Height, 6), sb.PNext.ThisData.TimesN, b.ThisData.PointsNumber));
        // B is the last point, so turning point 7 added none.
        Assert.Null(sb.Next);
    }

    [Fact]
    public void PasteTakesADateWrittenWithChineseUnits()
    {
        TSettlementData data = TestData.Project(0, ("P1", new[] { 10.0 }));
        ST_PJSForm f = Form(data);
        // The date is written with Chinese year, month and day units instead of dashes.
        Paste("P1 2020年1月3日 9.998", () => f.MenuItemPast_ST_Click(null, null));
        PointsData pd = Readings(Tcb(data).SNext)[1];
        Assert.Equal((2020, 1, 3, 9.998), (pd.ThisData.Year, pd.ThisData.Month, pd.ThisData.Day, pd.ThisData.Height));
    }
}

// Modal windows block under Mono: while an action runs, a timer on the test's thread hands each modal
// window it opens (message boxes included) to answer, which closes it.
static class Dialogs
{
    /// <summary>
    /// Each modal form is answered once, tracked by the set, because it stays in OpenForms until
    /// its own modal loop sees the result.
    /// </summary>
    public static void Answer(Action<Form> answer, Action action)
    {
        HashSet<Form> seen = new HashSet<Form>();
        Timer t = new Timer { Interval = 50 };
        t.Tick += (s, e) =>
        {
            // The list is copied before looping, since answering can close forms and change
            // OpenForms.
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x.Modal).ToArray())
                if (seen.Add(f)) answer(f);
        };
        t.Start();
        // The timer is stopped and disposed even if the action throws, so it cannot answer windows
        // of a later test.
        try { action(); }
        finally { t.Stop(); t.Dispose(); }
    }

    // Answers the message boxes and returns their texts.
    public static List<string> MessageBoxes(DialogResult answer, Action action)
    {
        List<string> texts = new List<string>();
        Answer(box =>
        {
            // Every modal window is read through the private msgbox_text field, so a window of any
            // other type makes the reflection throw.
            texts.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
            box.DialogResult = answer;
        }, action);
        return texts;
    }
}
