using System;
using System.Reflection;
using System.Windows.Forms;
using Settlement10x;
using Xunit;

public class ContourTests
{
    // A settlement building with a rectangular outline and points at (x, y) whose settlement from
    // the first to the second reading is 0.4 mm per metre of x: a sloping plane.
    static Building SlopingBuilding(string name, double x0, params (string, double, double)[] pts)
    {
        var readings = new (string, double[])[pts.Length];
        for (int i = 0; i < pts.Length; i++)
            readings[i] = (pts[i].Item1, new[] { 10.0, 10.0 - 0.0004 * pts[i].Item2 });
        Building b = TestData.Project(0, readings).PNext.BNext;
        TestData.Fun.CopyStringToBytes(name, b.ThisData.BuildingName);
        Jobs.Outline(b, x0, 16, 11);
        int k = 0;
        for (SettlementPoints p = b.SNext; p != null; p = p.Next, k++) { p.ThisData.x = pts[k].Item2; p.ThisData.y = pts[k].Item3; }
        return b;
    }

    // Every contour of every map drawn: level and the x of each of its points.
    static System.Collections.Generic.List<(double h, double x)> Contours(Form f)
    {
        var list = new System.Collections.Generic.List<(double, double)>();
        for (TMapOfBuilding m = Jobs.Field<TMapOfBuilding>(f, "m_MapOfProjects").Next; m != null; m = m.Next)
            for (TContour c = m.pContours == null ? null : m.pContours.Next; c != null; c = c.Next)
                for (THLineData l = c.pContour; l != null; l = l.Next)
                    list.Add((c.h, l.x1));
        return list;
    }

    // Two buildings on one sloping plane: 楼1 (the current one) settles 0 to 6 mm, 楼2 8 to 14 mm.
    static TSettlementData TwoBuildings()
    {
        TSettlementData data = new TSettlementData(10);
        TSTProject pj = data.PNext = new TSTProject();
        TestData.Fun.CopyStringToBytes("工程1", pj.ThisPJ.ProjectName);
        pj.BNext = SlopingBuilding("楼1", 0, ("A", 0, 0), ("B", 15, 0), ("D", 0, 10), ("E", 15, 10));
        pj.BNext.BNext = SlopingBuilding("楼2", 20, ("G", 20, 0), ("H", 35, 0), ("J", 20, 10), ("K", 35, 10));
        return data;
    }

    [Fact]
    public void BuildingContoursOfASlopingPlaneRunWhereItsSettlementEqualsTheLevel()
    {
        MainForm main;
        Form f = Jobs.Open(TwoBuildings(), "ST_Contour_Click", out main);
        try
        {
            Assert.IsType<ST_ContoursForm>(f);
            // The current building alone, at an interval of 5 mm: the 5 mm line at x = 12.5 m.
            var cs = Contours(f);
            Assert.Contains(cs, c => c.h == 5);
            Assert.DoesNotContain(cs, c => c.h == 10);
            foreach (var c in cs)
                Assert.Equal(c.h / 0.4, c.x, 6);
        }
        finally { main.Dispose(); }
    }

    [Fact]
    public void AreaContoursJoinTheChosenBuildingsAndDropAnUncheckedOne()
    {
        MainForm main;
        Form f = Jobs.Open(TwoBuildings(), "ST_AreoContour_Click", out main);
        try
        {
            Assert.IsType<ST_AreoContoursForm>(f);
            // The 10 mm line lies in the gap between the buildings, found only by the net over both.
            var cs = Contours(f);
            Assert.Contains(cs, c => c.h == 5);
            Assert.Contains(cs, c => c.h == 10);
            foreach (var c in cs)
                Assert.Equal(c.h / 0.4, c.x, 6);

            // 选择建筑物: unchecking the second building reloads the map without it.
            BuildingCheckListForm bc = Jobs.Field<BuildingCheckListForm>(f, "m_BCheckListForm");
            Assert.False(bc.bChanged);
            bc.checkedListBox1.SetItemChecked(1, false);
            Assert.True(bc.bChanged);
            typeof(ST_AreoContoursForm).GetMethod("timer1_Tick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { null, null });
            Assert.DoesNotContain(Contours(f), c => c.h == 10);
            Assert.False(bc.bChanged);
        }
        finally { main.Dispose(); }
    }

    // Opened from the menu and painted only as Mono paints it, the window lists its buildings at once.
    [Theory]
    [InlineData("ST_Contour_Click", 1)]
    [InlineData("ST_AreoContour_Click", 2)]
    public void ContourWindowIsSetUpByItsFirstPaintAlone(string handler, int buildings)
    {
        MainForm main;
        Form f = Jobs.Open(TwoBuildings(), handler, out main);
        Assert.Equal(buildings, Jobs.Field<BuildingCheckListForm>(f, "m_BCheckListForm").checkedListBox1.Items.Count);
        main.Dispose();
    }

    [Fact]
    public void TriangulationOfASquareAndItsCentreGivesFourTriangles()
    {
        TVertix head = new TVertix();
        TVertix v = head;
        foreach (var p in new[] { (0.0, 0.0), (10.0, 0.0), (10.0, 10.0), (0.0, 10.0), (5.0, 5.0) })
        {
            v.Next = new TVertix();
            v = v.Next;
            v.x = p.Item1; v.y = p.Item2; v.no = 1;
            head.no++;
        }
        TTriangle net = TestData.Fun.BuildTriangleNet(head, null);
        int n = 0;
        for (TTriangle t = net.Next; t != null; t = t.Next, n++)
        {
            double area = Math.Abs((t.m_pVertix[1].x - t.m_pVertix[0].x) * (t.m_pVertix[2].y - t.m_pVertix[0].y)
                                 - (t.m_pVertix[2].x - t.m_pVertix[0].x) * (t.m_pVertix[1].y - t.m_pVertix[0].y)) / 2;
            Assert.Equal(25, area, 6);
        }
        Assert.Equal(4, n);
    }

    // 到 ? 期: an end period chosen by hand is kept in the map's settings, as the start period is.
    [Fact]
    public void AreaContoursKeepTheEndPeriodChosenByHand()
    {
        TSettlementData data = TestData.Project(0, ("A", new[] { 10.0, 9.999, 9.998 }), ("B", new[] { 10.0, 9.998, 9.996 }),
                                                   ("D", new[] { 10.0, 9.999, 9.997 }), ("E", new[] { 10.0, 9.997, 9.995 }));
        Building b = data.PNext.BNext;
        Jobs.Outline(b, 0, 16, 11);
        int k = 0;
        double[,] xy = { { 0, 0 }, { 15, 0 }, { 0, 10 }, { 15, 10 } };
        for (SettlementPoints p = b.SNext; p != null; p = p.Next, k++) { p.ThisData.x = xy[k, 0]; p.ThisData.y = xy[k, 1]; }
        MainForm main;
        Form f = Jobs.Open(data, "ST_AreoContour_Click", out main);
        try
        {
            TMapOfBuilding map = Jobs.Field<TMapOfBuilding>(f, "m_MapOfProjects");
            ComboBox to = Jobs.Field<ComboBox>(f, "comboBox2");
            Assert.Equal(3, to.Items.Count);
            foreach (int period in new[] { 2, 3, 2 })
            {
                to.SelectedIndex = period - 1;
                Assert.Equal(period, map.CurveMapCfg.ThisCfg.m_iToTime);
            }
            Assert.False(map.CurveMapCfg.ThisCfg.m_bToTheEnd);
        }
        finally { main.Dispose(); }
    }
}
