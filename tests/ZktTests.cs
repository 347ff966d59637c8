using System;
using System.Reflection;
using System.Windows.Forms;
using Settlement10x;
using Xunit;

public class ZktTests
{
    // A building of kind id (0 settlement, or a layer kind 11..16 of a pit) with a rectangular
    // outline and points P1..P4 along y = 5 at x = 0, 10, 20, 30, each read twice.
    static TCommonMessage Building(int id, out TSettlementData data, params double[] second)
    {
        var pts = new (string, double[])[second.Length];
        for (int i = 0; i < second.Length; i++)
            pts[i] = ("P" + (i + 1), new[] { 10.0, second[i] });
        data = TestData.Project(id, pts);
        Building b = data.PNext.BNext;
        double[,] o = { { -5, -5 }, { 35, -5 }, { 35, 15 }, { -5, 15 } };
        TOutLines last = null;
        for (int i = 0; i < 4; i++)
        {
            TOutLines ol = new TOutLines();
            ol.ThisData.x = o[i, 0]; ol.ThisData.y = o[i, 1];
            if (last == null) b.ONext = ol; else last.Next = ol;
            last = ol;
        }
        int k = 0;
        for (SettlementPoints p = (b.NextLayers ?? b).SNext; p != null; p = p.Next, k++) { p.ThisData.x = 10 * k; p.ThisData.y = 5; }
        return TestData.Select(data, new TreeView());
    }

    static T Field<T>(object o, string name)
    {
        for (Type t = o.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            if (f != null) return (T)f.GetValue(o);
        }
        throw new ArgumentException(name);
    }

    static Form Open(Form f, TSettlementData data)
    {
        f.GetType().GetField("m_cSTPjsData").SetValue(f, data);
        f.Show();
        Application.DoEvents();
        f.Refresh();
        return f;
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
        TSettlementData data;
        TCommonMessage cm = Building(0, out data, 9.999, 9.997, 9.996, 9.992);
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
        Assert.Equal(new object[] { "1:P4,P3,P1", "默认:P1,P2,P3,P4" }, new object[] { combo.Items[0].ToString(), combo.Items[1].ToString() });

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
        TSettlementData data;
        TCommonMessage cm = Building(0, out data, 9.999, 9.997, 9.996, 9.992);
        using (Form f = Open(new ST_ZhanKai1Form(cm, "工程1"), data))
        {
            Assert.Equal(8, Field<double>(f, "m_fMaxH"), 6);
            // Steepest between P3 and P4: 4 mm over 10 m; largest difference closing back to P1.
            Assert.Equal(0.4, Field<double>(f, "m_fZhMaxGradient"), 6);
            Assert.Equal("P3P4", Field<string>(f, "m_cZhMaxGradient1") + Field<string>(f, "m_cZhMaxGradient2"));
            Assert.Equal(7, Field<double>(f, "m_fZhMaxErrors"), 6);
        }
    }

    [Fact]
    public void UnfoldedGraph2GivesEachPointsSettlementAndTheSameGradientOnEveryRepaint()
    {
        TSettlementData data;
        TCommonMessage cm = Building(0, out data, 9.999, 9.997, 9.996, 9.992);
        using (Form f = Open(new ST_DisForm(cm, "工程1"), data))
        {
            Assert.Equal(8, Field<double>(f, "m_fMaxH"), 6);
            Assert.Equal(1, Field<double>(f, "m_fMinH"), 6);
            Assert.Equal(0.4, Field<double>(f, "m_fZhMaxGradient"), 6);
            // A repaint (pan or zoom) draws from the cached values and keeps the gradient in ‰.
            f.Refresh();
            Assert.False(Field<bool>(f, "m_bReset"));
            Assert.Equal(0.4, Field<double>(f, "m_fZhMaxGradient"), 6);
            Assert.Equal(7, Field<double>(f, "m_fZhMaxErrors"), 6);
        }
    }

    [Fact]
    public void UnfoldedGraph2OfWaterLevelsShowsTheReadingsAsTheirUnfoldedGraph1Does()
    {
        TSettlementData data;
        TCommonMessage cm = Building(15, out data, 9.5, 9.0, 8.5, 8.0);
        using (Form f = Open(new SW_DisForm(cm, "工程1"), data))
        {
            Assert.Equal(9.5, Field<double>(f, "m_fMaxH"), 6);
            Assert.Equal(8.0, Field<double>(f, "m_fMinH"), 6);
        }
    }
}
