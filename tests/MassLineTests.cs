using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Settlement10x;
using Xunit;

// The combined and speed windows (ST/SPWY/ZCZL/SW/LF_MassLineForm), given the fields MainForm's
// Open*MassLine and *_PointSpeed_Click give them and shown: their first paint loads the curves.
public class MassLineTests
{
    internal static void Pump(Func<bool> done)
    {
        for (int i = 0; i < 150 && !done(); i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
    }

    internal static T Field<T>(object o, string name) =>
        (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);

    internal static List<TMassPointsData> Curves(object form, string field = "m_pTMassPointData")
    {
        var l = new List<TMassPointsData>();
        for (var m = Field<TMassPointsData>(form, field).MNext; m != null; m = m.MNext) l.Add(m);
        return l;
    }

    internal static List<TSettlementPointData> Rows(TMassPointsData m)
    {
        var l = new List<TSettlementPointData>();
        for (var p = m.PNext.Next; p != null; p = p.Next) l.Add(p);
        return l;
    }

    static double[] H(TMassPointsData m) => Rows(m).Select(p => Math.Round(p.ThisData.H, 6)).ToArray();

    // Speeds are kept per minute; these are per day.
    static double[] PerDay(TMassPointsData m) => Rows(m).Select(p => Math.Round(p.ThisData.Speed * 1440, 6)).ToArray();

    static Form Open(Form f, TSettlementData data, TCommonMessage cm, int type, SettlementPoints point = null)
    {
        dynamic d = f;
        if (point != null) d.m_cCurrentPoint = point;
        d.m_pSysconfig = cm.CurrentProject.Cfg;
        d.m_pCommonMessage = cm;
        d.m_cSTPjsData = data;
        d.m_cProjectName = "工程1";
        d.m_bHaveLoadedDate = false;
        d.m_iMapType = type;
        f.Show();
        Pump(() => d.m_bHaveLoadedDate);
        Assert.False(f.IsDisposed);
        return f;
    }

    static void Uncheck(TreeView tree, string name)
    {
        TreeNode layer = tree.Nodes[0].Nodes[0];
        if (layer.Nodes[0].Tag is Building) layer = layer.Nodes[0];
        TreeNode n = layer.Nodes.Cast<TreeNode>().First(x => x.Text == name);
        n.StateImageIndex = 0;
        ((SettlementPoints)n.Tag).ThisData.Checked = 0;
    }

    [Fact]
    public void CombinedSettlementDrawsTheCheckedPointsInMillimetres()
    {
        TSettlementData data = TestData.Project(0, ("P1", new[] { 10.0, 10.002, 10.005, 10.006 }),
            ("P2", new[] { 5.0, 4.999, 4.996, 4.990 }), ("P3", new[] { 7.0, 7.0, 7.0, 7.0 }));
        using (TreeView tree = new TreeView())
        using (Form f = new ST_MassLineForm())
        {
            TCommonMessage cm = TestData.Select(data, tree);
            Uncheck(tree, "P3");
            Open(f, data, cm, 3);
            var c = Curves(f);
            Assert.Equal(new[] { "P1", "P2" }, c.Select(m => m.PointName));
            Assert.Equal(new[] { 0, -2, -5, -6.0 }, H(c[0]));
            Assert.Equal(new[] { 0, 1, 4, 10.0 }, H(c[1]));
        }
    }

    [Fact]
    public void HorizontalDisplacementSpeedsAreCountedFromTheStartPeriod()
    {
        TSettlementData data = TestData.Project(11, ("P1", new[] { 0, 2, 5, 6.0 }), ("P2", new[] { 0, -1, -4, -10.0 }));
        using (TreeView tree = new TreeView())
        using (Form f = new SPWY_MassLineForm())
        {
            Open(f, data, TestData.Select(data, tree), 4);
            var c = Curves(f);
            Assert.Equal(new[] { 0, 2, 2.5, 2 }, PerDay(c[0]));
            Assert.Equal(new[] { 0, -1, -2, -3.333333 }, PerDay(c[1]));
        }
    }

    [Fact]
    public void StrutForceSpeedOfOnePointComesFromItsMeanReadings()
    {
        TSettlementData data = TestData.Project(12, ("Z1", new[] { 0, 0, 0, 0.0 }));
        double[] force = { 100, 110, 130, 120 };
        int i = 0;
        for (PointsData pd = data.PNext.BNext.NextLayers.SNext.PNext; pd != null; pd = pd.Next)
        {
            pd.CXNext = new TCXData();
            TestData.Fun.CopyStringToBytes("平均", pd.CXNext.ThisData.UnitNum);
            pd.CXNext.ThisData.WY = force[i++];
        }
        using (TreeView tree = new TreeView())
        using (Form f = new ZCZL_MassLineForm())
        {
            TCommonMessage cm = TestData.Select(data, tree);
            Open(f, data, cm, 5, cm.CurrentPoint);
            var c = Curves(f).Single();
            Assert.Equal(force, H(c));
            Assert.Equal(new[] { 0, 10, 15, 6.666667 }, PerDay(c));
        }
    }

    [Fact]
    public void MeanWaterLevelSpeedIsTheLayerMeanInMillimetres()
    {
        TSettlementData data = TestData.Project(15, ("W1", new[] { 10.0, 10.002, 10.005, 10.006 }), ("W2", new[] { 5.0, 4.999, 4.996, 4.990 }));
        using (TreeView tree = new TreeView())
        using (Form f = new SW_MassLineForm())
        {
            Open(f, data, TestData.Select(data, tree), 6);
            var c = Curves(f).Single();
            Assert.Equal("层1", c.PointName);
            Assert.Equal(new[] { 7500, 7500.5, 7500.5, 7498 }, H(c));
            Assert.Equal(new[] { 0, 0.5, 0.25, -0.666667 }, PerDay(c));
        }
    }

    static TSettlementData Cracks()
    {
        TSettlementData data = TestData.Project(16, ("L1", new[] { 0.50, 0.52, 0.55, 0.56 }), ("L2", new[] { 1.0, 0.99, 0.96, 0.90 }));
        SettlementPoints sp = data.PNext.BNext.NextLayers.SNext;
        sp.ThisData.fData = 0.5;
        sp.Next.ThisData.fData = 1.0;
        return data;
    }

    [Fact]
    public void CrackWidthsAreEachPointsBaseWidthPlusItsChange()
    {
        TSettlementData data = Cracks();
        using (TreeView tree = new TreeView())
        using (Form f = new LF_MassLineForm())
        {
            Open(f, data, TestData.Select(data, tree), 3);
            var c = Curves(f);
            Assert.Equal(new[] { "L1", "L2" }, c.Select(m => m.PointName));
            Assert.Equal(new[] { 0.50, 0.52, 0.55, 0.56 }, H(c[0]));
            Assert.Equal(new[] { 1.0, 0.99, 0.96, 0.90 }, H(c[1]));
        }
    }

    [Fact]
    public void StrictStartLeavesOutAPointWithoutAReadingAtTheStartPeriod()
    {
        TSettlementData data = Cracks();
        SettlementPoints l2 = data.PNext.BNext.NextLayers.SNext.Next;
        l2.PNext = l2.PNext.Next;
        using (TreeView tree = new TreeView())
        using (Form f = new LF_MassLineForm())
        {
            Open(f, data, TestData.Select(data, tree), 4);
            CheckBox strict = Field<CheckBox>(f, "checkBox1");
            Assert.True(strict.Visible && strict.Checked);
            Assert.Equal(new[] { 0, 0, 0.0 }, PerDay(Curves(f)[1]));

            strict.Checked = false;
            Pump(() => PerDay(Curves(f)[1])[2] != 0);
            Assert.Equal(new[] { 0, -0.03, -0.045 }, PerDay(Curves(f)[1]));
        }
    }

    [Fact]
    public void CurveNamesGoToTheEndOfEachCurveAndTheColourBoxFollowsTheChosenCurve()
    {
        TSettlementData data = Cracks();
        using (TreeView tree = new TreeView())
        using (Form f = new LF_MassLineForm())
        {
            Open(f, data, TestData.Select(data, tree), 3);
            var c = Curves(f);
            int first = Array.IndexOf(TestData.Fun.m_fColors, Color(data));
            Assert.Equal(TestData.Fun.m_fColors[(first + 1) % 20], c[1].cl);

            ComboBox curve = Field<ComboBox>(f, "comboBox1");
            curve.SelectedIndex = 1;
            Assert.Equal(c[1].cl, Field<Panel>(f, "panel2").BackColor);

            f.GetType().GetMethod("DrawingNames_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { null, null });
            Pump(() => c[1].Todays != 0);
            Assert.Equal(3 * 1440, c[1].Todays);
            Assert.Equal(0.90, c[1].ToV, 6);
        }
    }

    static System.Drawing.Color Color(TSettlementData data) =>
        TestData.Fun.GetALineMapCfg(data.PNext.Cfg, 16, 3).ThisCfg.m_cSettlementLineColor;

    [Fact]
    public void RawDataOfTheCrackCurvesShowsOneTabAPoint()
    {
        TSettlementData data = Cracks();
        using (TreeView tree = new TreeView())
        using (Form f = new LF_MassLineForm())
        {
            TCommonMessage cm = TestData.Select(data, tree);
            Open(f, data, cm, 3);
            // As ViewDataFile1_Click makes it, with periods 1 to 4.
            using (var raw = new LF_MasssPointDataDetailForm(data, cm.CurrentBuildingLayer, cm.CurrentProject.Cfg,
                Field<TMassPointsData>(f, "m_pTMassPointData"), null, 3, 1, 1, 4))
            {
                raw.Show();
                TabControl tabs = Field<TabControl>(raw, "tabControl1");
                Assert.Equal(new[] { "L1", "L2" }, tabs.TabPages.Cast<TabPage>().Select(t => t.Text));
                tabs.SelectedIndex = 1;
                DataGridView grid = (DataGridView)tabs.TabPages[1].Tag;
                Assert.Equal(4, grid.RowCount);
                Assert.Equal("-0.1", grid[4, 3].Value.ToString());
            }
        }
    }
}
