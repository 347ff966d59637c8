using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Settlement10x;
using Xunit;

// The main window holding data's project tree, its current node as TestData.Select leaves it
// (every point checked), and the window that one of its menu handlers opens.
static class Jobs
{
    public static Form Open(TSettlementData data, string handler, out MainForm main)
    {
        main = new MainForm();
        Timer t = new Timer { Interval = 300 };     // MessageBox blocks under Mono: "没有找到加密锁" -> Cancel
        t.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) if (f.Modal) f.Close(); };
        t.Start();
        main.Show();
        t.Stop();
        main.m_PJSForm.m_cSTPjsData = data;
        main.m_PJSForm.SetCurrentNode(TestData.Select(data, main.m_PJSForm.ProjectTreeView).CurrentNode);
        typeof(MainForm).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, new object[] { null, EventArgs.Empty });
        Form w = main.MdiChildren.Single(f => !(f is ST_PJSForm));
        Application.DoEvents();
        return w;
    }

    public static T Field<T>(object o, string name)
    {
        for (Type t = o.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            if (f != null) return (T)f.GetValue(o);
        }
        throw new ArgumentException(name);
    }

    // A rectangular outline x0-1 .. x0+w, -1 .. h (settlement buildings and pits are drawn inside it).
    public static void Outline(Building b, double x0, double w, double h)
    {
        double[,] o = { { x0 - 1, -1 }, { x0 + w, -1 }, { x0 + w, h }, { x0 - 1, h } };
        TOutLines last = null;
        for (int i = 0; i < 4; i++)
        {
            TOutLines ol = new TOutLines();
            ol.ThisData.x = o[i, 0]; ol.ThisData.y = o[i, 1];
            if (last == null) b.ONext = ol; else last.Next = ol;
            last = ol;
        }
    }
}

public class ZktTests
{
    // A building of kind id (0 settlement, or a layer kind 11..16 of a pit) with points P1..P4 along
    // y = 5 at x = 0, 10, 20, 30, read twice: 10.0 and then the given values.
    static TSettlementData Points(int id, params double[] second)
    {
        var pts = new (string, double[])[second.Length];
        for (int i = 0; i < second.Length; i++)
            pts[i] = ("P" + (i + 1), new[] { 10.0, second[i] });
        TSettlementData data = TestData.Project(id, pts);
        Building b = data.PNext.BNext;
        Jobs.Outline(b, -4, 35, 15);
        int k = 0;
        for (SettlementPoints p = (b.NextLayers ?? b).SNext; p != null; p = p.Next, k++) { p.ThisData.x = 10 * k; p.ThisData.y = 5; }
        return data;
    }

    static ByteStrings512 Order(string s)
    {
        ByteStrings512 b = new ByteStrings512();
        b.Bytes.Bytes512 = TestData.Fun.GetNewBytes(512);
        TestData.Fun.CopyStringToBytes(s, b.Bytes.Bytes512);
        return b;
    }

    [Fact]
    public void SequencesKeptInTheBuildingAreListedAndReadBackAsPoints()
    {
        TSettlementData data = Points(0, 9.999, 9.997, 9.996, 9.992);
        TCommonMessage cm = TestData.Select(data, new TreeView());
        Building b = data.PNext.BNext;
        b.ZKTNext = Order("P1,P2");
        b.ThisData.ZKTNum = 1;

        // A window's edited copy adds P4,P3,P1 and deletes P1,P2 (TFunctions.SaveZKTOrders).
        Building copy = b.Clone();
        copy.ZKTNext = Order("P4,P3,P1");
        ByteStrings512 deleted = new ByteStrings512();
        deleted.Next = Order("P1,P2");
        TestData.Fun.SaveZKTOrders(copy, b, deleted);
        Assert.Equal(1, b.ThisData.ZKTNum);

        ComboBox combo = new ComboBox();
        TestData.Fun.InsertZKTStrings("P1,P2,P3,P4", b, combo);
        Assert.Equal(new[] { "1:P4,P3,P1", "默认:P1,P2,P3,P4" }, combo.Items.Cast<object>().Select(i => i.ToString()));

        // Unchecked points drop out; the rest come back in order with their place and readings.
        b.SNext.Next.Next.ThisData.Checked = 5;
        TLineMapCfg cfg = TestData.Fun.GetALineMapCfg(cm.CurrentProject.Cfg, 13, 7);
        SettlementPoints sp = TestData.Fun.GetPointsOrderFromString(true, combo.Items[0].ToString(), false, b, cfg);
        Assert.Equal("P4,P1", TestData.Fun.GetPointsOrderString(sp));
        Assert.Equal(30, sp.Next.ThisData.x);
        Assert.Same(b.SNext.Next.Next.Next.PNext, sp.Next.PNext);
    }

    [Fact]
    public void UnfoldedGraph1GivesTheDifferencesAndGradientsAlongTheSequence()
    {
        // Settlements 1, 3, 4 and 8 mm, 10 m apart.
        MainForm main;
        Form f = Jobs.Open(Points(0, 9.999, 9.997, 9.996, 9.992), "ST_ZKT1_Click", out main);
        try
        {
            Assert.IsType<ST_ZhanKai1Form>(f);
            Assert.Equal(8, Jobs.Field<double>(f, "m_fMaxH"), 6);
            // Steepest between P3 and P4: 4 mm over 10 m; the largest difference closes back to P1.
            Assert.Equal(0.4, Jobs.Field<double>(f, "m_fZhMaxGradient"), 6);
            Assert.Equal("P3P4", Jobs.Field<string>(f, "m_cZhMaxGradient1") + Jobs.Field<string>(f, "m_cZhMaxGradient2"));
            Assert.Equal(7, Jobs.Field<double>(f, "m_fZhMaxErrors"), 6);
        }
        finally { main.Dispose(); }
    }

    [Fact]
    public void UnfoldedGraph2GivesEachPointsSettlementAndTheSameGradientOnEveryRepaint()
    {
        MainForm main;
        Form f = Jobs.Open(Points(0, 9.999, 9.997, 9.996, 9.992), "ST_ZKT2_Click", out main);
        try
        {
            Assert.IsType<ST_DisForm>(f);
            Assert.Equal(8, Jobs.Field<double>(f, "m_fMaxH"), 6);
            Assert.Equal(1, Jobs.Field<double>(f, "m_fMinH"), 6);
            Assert.Equal(0.4, Jobs.Field<double>(f, "m_fZhMaxGradient"), 6);
            // A repaint (pan or zoom) draws from the cached values and keeps the gradient in ‰.
            f.Refresh();
            Assert.False(Jobs.Field<bool>(f, "m_bReset"));
            Assert.Equal(0.4, Jobs.Field<double>(f, "m_fZhMaxGradient"), 6);
            Assert.Equal(7, Jobs.Field<double>(f, "m_fZhMaxErrors"), 6);
        }
        finally { main.Dispose(); }
    }

    [Fact]
    public void UnfoldedGraph2OfWaterLevelsShowsTheReadingsAsTheirUnfoldedGraph1Does()
    {
        MainForm main;
        Form f = Jobs.Open(Points(15, 9.5, 9.0, 8.5, 8.0), "SW_ZKT2_Click", out main);
        try
        {
            Assert.IsType<SW_DisForm>(f);
            Assert.Equal(9.5, Jobs.Field<double>(f, "m_fMaxH"), 6);
            Assert.Equal(8.0, Jobs.Field<double>(f, "m_fMinH"), 6);
        }
        finally { main.Dispose(); }
    }

    [Fact]
    public void LandslideViewDrawsTheCoordinateDisplacementOfEachPoint()
    {
        // Coordinate points moved by (k, -2) mm, with a settlement layer of the same names beside them.
        TSettlementData data = Points(11, 0, 0, 0, 0);
        Building pit = data.PNext.BNext, layer = pit.NextLayers;
        int k = 0;
        for (SettlementPoints p = layer.SNext; p != null; p = p.Next, k++)
        {
            p.ThisData.PointsType = 1;
            p.PNext.ThisData.x = p.PNext.ThisData.y = 0;
            p.PNext.Next.ThisData.x = 0.001 * k;
            p.PNext.Next.ThisData.y = -0.002;
        }
        layer.BNext = Points(0, 9.999, 9.997, 9.996, 9.992).PNext.BNext;
        layer.BNext.ThisData.BuildingID = 13;
        pit.ThisData.NextLayersNum = 2;
        MainForm main;
        Form f = Jobs.Open(data, "SPWY_ZKT3_Click", out main);
        try
        {
            Assert.IsType<ZBWY_DisFormHP>(f);
            Assert.StartsWith("滑坡监测:工程1/楼1/", f.Text);
            Assert.Equal(Math.Sqrt(13), Jobs.Field<double>(f, "m_fMaxH"), 6);
            // The segment P3-P4 labels its gradient in ‰: (√13 − √8) mm over 10 m.
            object seg = Jobs.Field<object>(f, "m_pGandLine");
            do seg = Jobs.Field<object>(seg, "Next"); while (Jobs.Field<string>(seg, "sp1") != "P4");
            Assert.Equal("P3", Jobs.Field<string>(seg, "sp2"));
            Assert.Equal((Math.Sqrt(13) - Math.Sqrt(8)) / 10, Jobs.Field<double>(seg, "g"), 6);
        }
        finally { main.Dispose(); }
    }

    [Fact]
    public void UnfoldedGraphsClosedByChoosingAnotherBuildingLeaveThatBuildingsSequenceAlone()
    {
        foreach (string handler in new[] { "ST_ZKT1_Click", "ST_ZKT2_Click" })
        {
            TSettlementData data = Points(0, 9.999, 9.997, 9.996, 9.992);
            Building other = Points(0, 9.999, 9.997, 9.996, 9.992).PNext.BNext;
            data.PNext.BNext.BNext = other;
            data.PNext.ThisPJ.BuildingsNumber = 2;
            other.ZKTNext = Order("P1,P2");
            other.ZKTNext.Next = Order("P2,P3");
            other.ThisData.ZKTNum = 2;
            other.ThisData.CurrentZKT = 1;
            MainForm main;
            Form f = Jobs.Open(data, handler, out main);
            try
            {
                // The window closes at its next paint once another building is current.
                main.m_PJSForm.SetCurrentNode(main.m_PJSForm.ProjectTreeView.Nodes[0].Nodes[1]);
                f.Refresh();
                Assert.True(f.IsDisposed);
                Assert.Equal(1, other.ThisData.CurrentZKT);
            }
            finally { main.Dispose(); }
        }
    }

    [Fact]
    public void UnfoldedGraph1WithNoPointCheckedOpensWithAnEmptySequence()
    {
        TSettlementData data = Points(0, 9.999, 9.997, 9.996, 9.992);
        MainForm main;
        Jobs.Open(data, "ST_ZKT1_Click", out main).Close();
        try
        {
            // Every point unchecked, the window is opened again.
            for (SettlementPoints p = data.PNext.BNext.SNext; p != null; p = p.Next) p.ThisData.Checked = 5;
            typeof(MainForm).GetMethod("ST_ZKT1_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, new object[] { null, EventArgs.Empty });
            ST_ZhanKai1Form f = main.MdiChildren.OfType<ST_ZhanKai1Form>().Single();
            Assert.Null(Jobs.Field<SettlementPoints>(f, "OrderedSP").Next);
        }
        finally { main.Dispose(); }
    }

    // 刷新 lays the picture out on the building again; P2's tip, far below it, widens the map for the
    // next paint only: the tips of P1, P3 and P4, moved alike, are drawn at one height.
    [Fact]
    public void CoordinateGraphsDrawATipBelowTheMapInTheFrameOfTheOthers()
    {
        foreach (string handler in new[] { "SPWY_ZKT2_Click", "SPWY_ZKT3_Click" })
        {
            TSettlementData data = Points(11, 0, 0, 0, 0);
            int k = 0;
            for (SettlementPoints p = data.PNext.BNext.NextLayers.SNext; p != null; p = p.Next, k++)
            {
                p.ThisData.PointsType = 1;
                p.PNext.ThisData.x = p.PNext.ThisData.y = 0;
                p.PNext.Next.ThisData.y = k == 1 ? -0.2 : -0.002;
            }
            MainForm main;
            Form f = Jobs.Open(data, handler, out main);
            try
            {
                Jobs.Field<ToolStripMenuItem>(f, "MapRefresh").PerformClick();
                var heights = new System.Collections.Generic.List<int>();
                for (object seg = Jobs.Field<object>(f, "m_pGandLine"); (seg = Jobs.Field<object>(seg, "Next")) != null; )
                {
                    if (Jobs.Field<string>(seg, "sp1") != "P2") heights.Add(Jobs.Field<int>(seg, "j1"));
                    if (Jobs.Field<string>(seg, "sp2") != "P2") heights.Add(Jobs.Field<int>(seg, "j2"));
                }
                Assert.Equal(6, heights.Count);
                Assert.Single(heights.Distinct());
            }
            finally { main.Dispose(); }
        }
    }

    // With no point checked the coordinate graphs open on an empty sequence, and no handler throws:
    // under Mono, Shown disabling the picture paints it at once.
    [Fact]
    public void CoordinateGraphsWithNoPointCheckedOpenWithAnEmptySequence()
    {
        foreach (string handler in new[] { "SPWY_ZKT2_Click", "SPWY_ZKT3_Click" })
        {
            TSettlementData data = Points(11, 0, 0, 0, 0);
            for (SettlementPoints p = data.PNext.BNext.NextLayers.SNext; p != null; p = p.Next) p.ThisData.PointsType = 1;
            MainForm main;
            Jobs.Open(data, handler, out main).Close();
            var thrown = new System.Collections.Generic.List<Exception>();
            System.Threading.ThreadExceptionEventHandler caught = (s, e) => thrown.Add(e.Exception);
            Application.ThreadException += caught;
            try
            {
                for (SettlementPoints p = data.PNext.BNext.NextLayers.SNext; p != null; p = p.Next) p.ThisData.Checked = 5;
                typeof(MainForm).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, new object[] { null, EventArgs.Empty });
                Application.DoEvents();
                Assert.Empty(thrown);
                Assert.Null(Jobs.Field<SettlementPoints>(main.MdiChildren.Single(f => !(f is ST_PJSForm)), "OrderedSP").Next);
            }
            finally { Application.ThreadException -= caught; main.Dispose(); }
        }
    }
}
