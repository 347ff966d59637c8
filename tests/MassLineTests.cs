/*
 * Opens the combined and speed curve windows the way the main window's menu does, then checks the
 * curves they load. MainWindow shows a MainForm, builds the project tree from the data and selects
 * a node. A timer keeps closing modal dialogs for as long as the MainWindow lives. Its Click runs
 * a private menu handler and pumps messages until every window it returns says it has loaded. The
 * tests then walk the loaded curves as linked lists, first skipping the head node of each list,
 * and compare the rounded values with worked readings. Raw-data windows are built directly with
 * the arguments the window's own handler uses. Order matters: construct, uncheck points, click,
 * then dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Settlement10x;
using Xunit;

// The main window holding a project's tree, with one node selected as a user would select it.
// Its menu handlers open the curve windows as MDI children.
sealed class MainWindow : IDisposable
{
    public readonly MainForm Main = new MainForm();
    /// <summary>
    /// Polls every 300 ms for any modal form and closes it.
    /// </summary>
    readonly Timer closer = new Timer { Interval = 300 };

    /// <summary>
    /// path gives child indexes below the tree's first root node; the data is attached to the
    /// project window before the tree is built from it.
    /// </summary>
    public MainWindow(TSettlementData data, params int[] path)
    {
        // MessageBox blocks under Mono: modal dialogs (the missing dongle at start) are closed.
        closer.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) if (f.Modal) f.Close(); };
        closer.Start();
        // The closer is already running when Show is called, because Show can raise a modal
        // message that would otherwise block here.
        Main.Show();
        Main.m_PJSForm.m_cSTPjsData = data;
        Main.m_cFun.BuildProjectsTree(Main.m_PJSForm.ProjectTreeView, data, (int)CurveMapType.cmt_None);
        // Selecting the node makes it the current node, just as a user's click would.
        Main.m_PJSForm.ProjectTreeView.SelectedNode = Node(path);
    }

    /// <summary>
    /// Follows child indexes from the first root node; an empty path returns the root itself. For
    /// example, (0, 0, 2) is the root's first child, that node's first child, and then that node's
    /// third child.
    /// </summary>
    public TreeNode Node(params int[] path)
    {
        TreeNode n = Main.m_PJSForm.ProjectTreeView.Nodes[0];
        foreach (int i in path) n = n.Nodes[i];
        return n;
    }

    /// <summary>
    /// Clears both the node's state image and the point's Checked flag, so the tree and the data
    /// agree that the point is left out.
    /// </summary>
    public void Uncheck(params int[] path)
    {
        TreeNode n = Node(path);
        n.StateImageIndex = 0;
        ((SettlementPoints)n.Tag).ThisData.Checked = 0;
    }

    // Runs a menu handler and returns the windows of type T it opened, once they have loaded.
    public List<T> Click<T>(string handler) where T : Form
    {
        // The handler gets null for both sender and event args; a misspelt name makes GetMethod
        // return null, and the Invoke call then throws.
        typeof(MainForm).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Main, new object[] { null, null });
        // Every MDI child of type T is returned, including windows that were open before this
        // click, which a repeated click needs.
        List<T> opened = Main.MdiChildren.OfType<T>().ToList();
        // m_bHaveLoadedDate is read through dynamic, so the one method serves every window type.
        MassLineTests.Pump(() => opened.All(f => ((dynamic)f).m_bHaveLoadedDate));
        // Pump gives up quietly at its limit, so the assert reports any window that never finished
        // loading.
        Assert.All(opened, f => Assert.True(((dynamic)f).m_bHaveLoadedDate));
        return opened;
    }

    public void Dispose()
    {
        // Closing the main form closes its MDI children, and only after that is the closer
        // stopped.
        Main.Close();
        closer.Stop();
        closer.Dispose();
    }
}

// The combined and speed windows (ST/SPWY/ZCZL/SW/LF_MassLineForm) as MainForm opens them: their
// first paint loads the curves of the checked points.
public class MassLineTests
{
    internal static void Pump(Func<bool> done)
    {
        // Up to 150 rounds of DoEvents with a 20 ms sleep, about 3 seconds; it returns early once
        // done is true and never fails by itself.
        for (int i = 0; i < 150 && !done(); i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
    }

    internal static T Field<T>(object o, string name) =>
        (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);

    internal static List<TMassPointsData> Curves(object form, string field = "m_pTMassPointData")
    {
        var l = new List<TMassPointsData>();
        // The field holds a head node that is not a curve; the curves start at its MNext.
        for (var m = Field<TMassPointsData>(form, field).MNext; m != null; m = m.MNext) l.Add(m);
        return l;
    }

    internal static List<TSettlementPointData> Rows(TMassPointsData m)
    {
        var l = new List<TSettlementPointData>();
        // m.PNext is a head node as well; the readings start at its Next.
        for (var p = m.PNext.Next; p != null; p = p.Next) l.Add(p);
        return l;
    }

    /// <summary>
    /// Rounding to 6 decimals lets exact literals be compared despite floating-point error.
    /// </summary>
    static double[] H(TMassPointsData m) => Rows(m).Select(p => Math.Round(p.ThisData.H, 6)).ToArray();

    // Speeds are kept per minute; these are per day.
    static double[] PerDay(TMassPointsData m) => Rows(m).Select(p => Math.Round(p.ThisData.Speed * 1440, 6)).ToArray();

    [Fact]
    public void CombinedSettlementDrawsTheCheckedPointsInMillimetres()
    {
        TSettlementData data = TestData.Project(0, ("P1", new[] { 10.0, 10.002, 10.005, 10.006 }),
            ("P2", new[] { 5.0, 4.999, 4.996, 4.990 }), ("P3", new[] { 7.0, 7.0, 7.0, 7.0 }));
        using (MainWindow w = new MainWindow(data, 0))
        {
            // Leaves P3 out, so only P1 and P2 give curves.
            w.Uncheck(0, 2);
            ST_MassLineForm f = w.Click<ST_MassLineForm>("ST_MassLine_Click").Single();
            Assert.Equal("沉降过程线组合:工程1/楼1", f.Text);
            var c = Curves(f);
            Assert.Equal(new[] { "P1", "P2" }, c.Select(m => m.PointName));
            // Heights in metres become settlement in millimetres, positive downward: P1 goes 10 →
            // 10.006 m, which gives −6 mm, and P2 goes 5 → 4.990 m, which gives +10 mm.
            Assert.Equal(new[] { 0, -2, -5, -6.0 }, H(c[0]));
            Assert.Equal(new[] { 0, 1, 4, 10.0 }, H(c[1]));
        }
    }

    [Fact]
    public void HorizontalDisplacementSpeedsAreCountedFromTheStartPeriod()
    {
        TSettlementData data = TestData.Project(11, ("P1", new[] { 0, 2, 5, 6.0 }), ("P2", new[] { 0, -1, -4, -10.0 }));
        using (MainWindow w = new MainWindow(data, 0, 0))
        {
            var c = Curves(w.Click<SPWY_MassLineForm>("SPWY_MassSpeed_Click").Single());
            // Each speed is measured from the first reading, for example (5 − 0) / 2 days = 2.5
            // and (−10 − 0) / 3 days = −3.333333.
            Assert.Equal(new[] { 0, 2, 2.5, 2 }, PerDay(c[0]));
            Assert.Equal(new[] { 0, -1, -2, -3.333333 }, PerDay(c[1]));
        }
    }

    [Fact]
    public void StrutForceSpeedOfTheSelectedPointComesFromItsMeanReadings()
    {
        TSettlementData data = TestData.Project(12, ("Z1", new[] { 0, 0, 0, 0.0 }), ("Z2", new[] { 0, 0, 0, 0.0 }));
        double[] force = { 100, 110, 130, 120 };
        int i = 0;
        // Only Z1's readings are walked here; each gets a 平均 record holding the force, which
        // replaces the zero readings.
        for (PointsData pd = data.PNext.BNext.NextLayers.SNext.PNext; pd != null; pd = pd.Next)
        {
            pd.CXNext = new TCXData();
            TestData.Fun.CopyStringToBytes("平均", pd.CXNext.ThisData.UnitNum);
            pd.CXNext.ThisData.WY = force[i++];
        }
        using (MainWindow w = new MainWindow(data, 0, 0, 0))
        {
            ZCZL_MassLineForm f = w.Click<ZCZL_MassLineForm>("ZCZL_PointSpeed_Click").Single();
            Assert.Equal("支撑轴力变化速度线:工程1/楼1/层1/Z1", f.Text);
            var c = Curves(f).Single();
            Assert.Equal(force, H(c));
            // (130 − 100) / 2 = 15 and (120 − 100) / 3 = 6.666667, both per day.
            Assert.Equal(new[] { 0, 10, 15, 6.666667 }, PerDay(c));
        }
    }

    [Fact]
    public void MeanWaterLevelSpeedIsTheLayerMeanInMillimetres()
    {
        TSettlementData data = TestData.Project(15, ("W1", new[] { 10.0, 10.002, 10.005, 10.006 }), ("W2", new[] { 5.0, 4.999, 4.996, 4.990 }));
        using (MainWindow w = new MainWindow(data, 0, 0))
        {
            var c = Curves(w.Click<SW_MassLineForm>("SW_MeanSpeed_Click").Single()).Single();
            Assert.Equal("层1", c.PointName);
            // The layer mean in millimetres: (10.002 + 4.999) / 2 m = 7500.5 mm, and (10.006 +
            // 4.990) / 2 m = 7498 mm.
            Assert.Equal(new[] { 7500, 7500.5, 7500.5, 7498 }, H(c));
            Assert.Equal(new[] { 0, 0.5, 0.25, -0.666667 }, PerDay(c));
        }
    }

    static TSettlementData Cracks()
    {
        TSettlementData data = TestData.Project(16, ("L1", new[] { 0.50, 0.52, 0.55, 0.56 }),
            ("L2", new[] { 1.0, 0.99, 0.96, 0.90 }), ("L3", new[] { 0.2, 0.2, 0.2, 0.2 }));
        SettlementPoints sp = data.PNext.BNext.NextLayers.SNext;
        // Base widths for L1 and L2 only; L3 keeps its default.
        sp.ThisData.fData = 0.5;
        sp.Next.ThisData.fData = 1.0;
        return data;
    }

    [Fact]
    public void CrackWidthsAreEachPointsBaseWidthPlusItsChange()
    {
        using (MainWindow w = new MainWindow(Cracks(), 0, 0))
        {
            w.Uncheck(0, 0, 2);
            var c = Curves(w.Click<LF_MassLineForm>("LF_Mass_Click").Single());
            Assert.Equal(new[] { "L1", "L2" }, c.Select(m => m.PointName));
            // L1 is its base 0.5 plus changes of 0 to 0.06; L2 is its base 1.0 plus changes of 0
            // to −0.10.
            Assert.Equal(new[] { 0.50, 0.52, 0.55, 0.56 }, H(c[0]));
            Assert.Equal(new[] { 1.0, 0.99, 0.96, 0.90 }, H(c[1]));
        }
    }

    [Fact]
    public void PointSpeedOpensOneWindowForEachCheckedPoint()
    {
        using (MainWindow w = new MainWindow(Cracks(), 0, 0))
        {
            // Leaves L2 out, so windows open for L1 and L3 only.
            w.Uncheck(0, 0, 1);
            var opened = w.Click<LF_MassLineForm>("LF_PointSpeed_Click");
            Assert.Equal(new[] { "裂缝变化速度线:工程1/楼1/层1/L1", "裂缝变化速度线:工程1/楼1/层1/L3" }, opened.Select(f => f.Text));
            // L1: 0.05 / 2 days = 0.025 and 0.06 / 3 days = 0.02.
            Assert.Equal(new[] { 0, 0.02, 0.025, 0.02 }, PerDay(Curves(opened[0]).Single()));

            // Asked again, the open windows are brought back instead of doubled.
            w.Click<LF_MassLineForm>("LF_PointSpeed_Click");
            // After the second click there are still two windows.
            Assert.Equal(2, w.Main.MdiChildren.OfType<LF_MassLineForm>().Count());
        }
    }

    [Fact]
    public void StrictStartLeavesOutAPointWithoutAReadingAtTheStartPeriod()
    {
        TSettlementData data = Cracks();
        SettlementPoints l2 = data.PNext.BNext.NextLayers.SNext.Next;
        // Drops L2's first reading, so L2 has no reading at the start period.
        l2.PNext = l2.PNext.Next;
        using (MainWindow w = new MainWindow(data, 0, 0))
        {
            LF_MassLineForm f = w.Click<LF_MassLineForm>("LF_MassSpeed_Click").Single();
            CheckBox strict = Field<CheckBox>(f, "checkBox1");
            Assert.True(strict.Visible && strict.Checked);
            // With strict start on, L2 gets a zero speed for each of its three remaining readings.
            Assert.Equal(new[] { 0, 0, 0.0 }, PerDay(Curves(f)[1]));

            strict.Checked = false;
            // Unchecking reloads the curves through the window's own events, so messages are
            // pumped until L2's values change.
            Pump(() => PerDay(Curves(f)[1])[2] != 0);
            // L2 is now measured from its own first reading of 0.99: (0.96 − 0.99) / 1 = −0.03 and
            // (0.90 − 0.99) / 2 = −0.045.
            Assert.Equal(new[] { 0, -0.03, -0.045 }, PerDay(Curves(f)[1]));
        }
    }

    [Fact]
    public void CurveNamesGoToTheEndOfEachCurveAndTheColourBoxFollowsTheChosenCurve()
    {
        TSettlementData data = Cracks();
        using (MainWindow w = new MainWindow(data, 0, 0))
        {
            LF_MassLineForm f = w.Click<LF_MassLineForm>("LF_Mass_Click").Single();
            var c = Curves(f);
            System.Drawing.Color line = TestData.Fun.GetALineMapCfg(data.PNext.Cfg, 16, 3).ThisCfg.m_cSettlementLineColor;
            // The first curve takes the configured line colour, and the next curve takes the
            // palette colour after it.
            int first = Array.IndexOf(TestData.Fun.m_fColors, line);
            Assert.Equal(new[] { line, TestData.Fun.m_fColors[first + 1] }, c.Take(2).Select(m => m.cl));

            Field<ComboBox>(f, "comboBox1").SelectedIndex = 1;
            // Choosing the second curve sets the colour box to that curve's colour.
            Assert.Equal(c[1].cl, Field<Panel>(f, "panel2").BackColor);

            typeof(LF_MassLineForm).GetMethod("DrawingNames_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { null, null });
            Pump(() => c[1].Todays != 0);
            // The name goes to the curve's end: day 3, kept as 3 × 1440 minutes, at L2's last
            // width of 0.90.
            Assert.Equal(3 * 1440, c[1].Todays);
            Assert.Equal(0.90, c[1].ToV, 6);
        }
    }

    [Fact]
    public void RawDataOfTheCrackCurvesShowsOneTabAPoint()
    {
        using (MainWindow w = new MainWindow(Cracks(), 0, 0))
        {
            LF_MassLineForm f = w.Click<LF_MassLineForm>("LF_Mass_Click").Single();
            // As ViewDataFile1_Click makes it, for periods 1 to 4.
            using (var raw = new LF_MasssPointDataDetailForm(f.m_cSTPjsData, Field<Building>(f, "m_cTCB"), f.m_pSysconfig,
                Field<TMassPointsData>(f, "m_pTMassPointData"), null, 3, 1, 1, 4))
            {
                raw.Show();
                TabControl tabs = Field<TabControl>(raw, "tabControl1");
                Assert.Equal(new[] { "L1", "L2", "L3" }, tabs.TabPages.Cast<TabPage>().Select(t => t.Text));
                tabs.SelectedIndex = 1;
                DataGridView grid = (DataGridView)tabs.TabPages[1].Tag;
                // One grid row per period, from 1 to 4.
                Assert.Equal(4, grid.RowCount);
                // Column 4 of the last row holds L2's total change, 0.90 − 1.0 = −0.1.
                Assert.Equal("-0.1", grid[4, 3].Value.ToString());
            }
        }
    }

    [Fact]
    public void DisplaySettingsAcceptedOnTheLoadTabKeepItsLoadTable()
    {
        TSettlementData data = TestData.Project(0, ("P1", new[] { 10.0, 10.002, 10.005 }), ("P2", new[] { 5.0, 4.999, 4.996 }));
        for (SettlementPoints p = data.PNext.BNext.SNext; p != null; p = p.Next)
        {
            int i = 0;
            // Loads of 100, 200 and 300 on each point's readings, in order.
            for (PointsData d = p.PNext; d != null; d = d.Next) d.ThisData.Loads = 100 * ++i;
        }
        TLineMapCfg cfg = TestData.Fun.GetALineMapCfg(data.PNext.Cfg, 13, 3);
        cfg.ThisCfg.m_bLoadsLine = true;
        cfg.ThisCfg.m_bMeanLoadsValue = true;
        using (MainWindow w = new MainWindow(data, 0))
        {
            ST_MassLineForm f = w.Click<ST_MassLineForm>("ST_MassLine_Click").Single();
            // As ViewDataFile1_Click makes it, for periods 1 to 3.
            using (var raw = new ST_MasssPointDataDetailForm(f.m_cSTPjsData, Field<Building>(f, "m_cTCB"), f.m_pSysconfig,
                Field<TMassPointsData>(f, "m_pTMassPointData"), Field<TMassPointsData>(f, "m_MLoadsData"), 3, 1, 1, 3))
            {
                raw.Show();
                TabControl tabs = Field<TabControl>(raw, "tabControl1");
                // The load line gets its own tab after the point tabs.
                Assert.Equal(new[] { "P1", "P2", "荷载线" }, tabs.TabPages.Cast<TabPage>().Select(t => t.Text));
                tabs.SelectedIndex = 2;
                DataGridView grid = (DataGridView)tabs.TabPages[2].Tag;
                Func<string[]> loads = () => Enumerable.Range(0, grid.RowCount).Select(r => grid[2, r].Value.ToString()).ToArray();
                string[] shown = loads();
                Assert.Equal("荷载数", grid.Columns[2].HeaderText);

                // 设置显示属性, accepted as it stands; the window's closer would cancel it.
                Timer closer = Field<Timer>(w, "closer"), ok = new Timer { Interval = 50 };
                // Clicks button1 on the settings dialog once that dialog is visible.
                ok.Tick += (s, e) =>
                {
                    TCustomIQTabDisplayForm d = Application.OpenForms.OfType<TCustomIQTabDisplayForm>().FirstOrDefault(x => x.Visible);
                    if (d == null) return;
                    ok.Stop();
                    d.button1.PerformClick();
                };
                // The closer is stopped first, or it could close the modal settings dialog before
                // button1 is clicked.
                closer.Stop();
                ok.Start();
                // The finally block starts the closer again and marks the data as saved, even if
                // the handler throws.
                try { typeof(ST_MasssPointDataDetailForm).GetMethod("SetDisplay_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(raw, new object[] { null, EventArgs.Empty }); }
                finally { ok.Dispose(); closer.Start(); data.bSTDataSaved = true; }
                Assert.Equal("荷载数", grid.Columns[2].HeaderText);
                // After the settings are accepted, the load column keeps its header and its
                // values.
                Assert.Equal(shown, loads());
            }
        }
    }
}
