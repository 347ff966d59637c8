using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Settlement10x;
using Xunit;

// The process line windows (ST, ZCZL, SPWY, SW, LF), opened with the fields MainForm.CreateLineMapForm sets.
public class LineMapTests
{
    static readonly double[] P1 = { 10.0, 9.998, 9.995, 9.993, 9.992, 9.991 };
    static readonly double[] P2 = { 10.0, 9.999, 9.999, 9.998, 9.998, 9.997 };

    // The main window with the project tree of data; the current node is the building (or its layer).
    static MainForm Main(TSettlementData data)
    {
        MainForm main = new MainForm();
        // The windows are its MDI children, so it is shown; the licence message ("没有找到加密锁") is closed.
        Timer t = new Timer { Interval = 300 };
        t.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) if (f.Modal) f.Close(); };
        t.Start();
        main.Show();
        t.Stop();
        ST_PJSForm pjs = main.m_PJSForm;
        pjs.m_cSTPjsData = data;
        main.m_cFun.BuildProjectsTree(pjs.ProjectTreeView, data, (int)CurveMapType.cmt_None);
        TreeNode node = pjs.ProjectTreeView.Nodes[0].Nodes[0];
        if (node.Nodes.Count > 0 && node.Nodes[0].Tag is Building) node = node.Nodes[0];
        pjs.SetCurrentNode(node);
        foreach (TreeNode n in node.Nodes)
        {
            n.StateImageIndex = 7;
            ((SettlementPoints)n.Tag).ThisData.Checked = 7;
        }
        return main;
    }

    // Clicks a MainForm menu item and lets the windows it opens draw; returns them by title.
    static Form[] Click(MainForm main, string handler)
    {
        typeof(MainForm).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { null, null });
        Application.DoEvents();
        return main.MdiChildren.Where(f => f != main.m_PJSForm && !f.IsDisposed).OrderBy(f => f.Text).ToArray();
    }

    // The form's Paint binds the window to the tree; then the picture box draws.
    static void Repaint(Form f)
    {
        Application.DoEvents();
        f.Refresh();
        Get<PictureBox>(f, "pictureBox1").Refresh();
    }

    static T Get<T>(object o, string name) =>
        (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);

    static double Call(object o, string name, params object[] args) =>
        (double)o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);

    static TMapParameters Map(Form f) => Get<TMapParameters>(f, "m_MapParameters");

    static List<TSettlementPointData> Drawn(Form f)
    {
        var list = new List<TSettlementPointData>();
        for (TSettlementPointData p = Get<TSettlementPointData>(f, "m_pPointData").Next; p != null; p = p.Next) list.Add(p);
        return list;
    }

    static double[] Values(Form f) => Drawn(f).Select(p => Math.Round(p.ThisData.H, 6)).ToArray();

    [Fact]
    public void SettlementLinesOpenOnePerCheckedPointAndFitRegressionCurves()
    {
        Form[] w = Click(Main(TestData.Project(0, ("P1", P1), ("P2", P2))), "ST_Line_Click");
        Assert.Equal(new[] { "沉降过程线:工程1/楼1/沉降/P1", "沉降过程线:工程1/楼1/沉降/P2" }, w.Select(f => f.Text));
        Form f = w[0];
        Assert.Equal(new[] { 0, 2, 5, 7, 8, 9.0 }, Values(f));
        Assert.Equal(10, Map(f).iMaxH, 6);
        Assert.Equal(0, Map(f).iMinH, 6);
        // The default curves 8 and 9 are fitted, best first, and combined as 19.
        int[] list = Get<int[]>(f, "m_iRegressDrawingList");
        Assert.Equal(new[] { 8, 9 }, list.Take(2));
        Assert.Equal(19, list[19]);
        // Least squares: the residuals of the best curve sum to zero and give its m0 (n - 3 freedoms).
        double[] r = Drawn(f).Select(p => p.ThisData.H - Map(f).fh0 - Call(f, "GetFunctionsY", (double)p.ThisData.Days, 8)).ToArray();
        Assert.Equal(0, r.Sum(), 3);
        Assert.Equal(Get<double[,]>(f, "m_fFunctionsParamaters")[8, 6], Math.Sqrt(r.Sum(x => x * x) / (r.Length - 3)), 3);
    }

    [Fact]
    public void SettlementDifferenceLineIsPositiveWithThePointsInTheSinkingOrder()
    {
        // P2 comes first, but P1 sinks more: the pair is turned round and the difference drawn positive.
        Form[] w = Click(Main(TestData.Project(0, ("P2", P2), ("P1", P1))), "ST_ErrorLine_Click");
        Assert.Single(w);
        Assert.Equal(new[] { 0, 1, 4, 5, 6, 6.0 }, Values(w[0]));
        Assert.Equal("沉降差过程线:工程1/楼1/沉降/P1～P2", w[0].Text);
    }

    [Fact]
    public void SettlementLineMeasuresFromTheChosenStartPeriod()
    {
        Form f = Click(Main(TestData.Project(0, ("P1", P1))), "ST_Line_Click")[0];
        Get<ComboBox>(f, "comboBox6").SelectedIndex = 2;
        Repaint(f);
        Assert.Equal(3, Map(f).iStartHTimes);
        Assert.Equal(5, Map(f).fh0, 6);
        Assert.Equal(3, Get<int>(f, "m_iRegressStart"));
        Assert.Equal(6, Get<ComboBox>(f, "comboBox4").SelectedIndex + 1);
    }

    [Fact]
    public void DeletingTheCurrentRegressionLeavesTheNextCurveAlone()
    {
        Form f = Click(Main(TestData.Project(0, ("P1", P1))), "ST_Line_Click")[0];
        Get<ToolStripMenuItem>(f, "DeleteCurrentRegress").PerformClick();
        int[] list = Get<int[]>(f, "m_iRegressDrawingList");
        Assert.Equal(new[] { 9, -1 }, list.Take(2));
        Assert.Equal(-1, list[19]);
        Assert.Single(Get<ComboBox>(f, "comboBox1").Items);
        Assert.Equal(9, Get<int>(f, "m_iCurrentRegressCurve"));
    }

    [Fact]
    public void StrutForceLineDrawsTheForcesOnAKiloNewtonGrid()
    {
        TSettlementData data = TestData.Project(12, ("Z1", new double[4]));
        double[] kN = { 120, 180, 260, 310 };
        int i = 0;
        for (PointsData pd = data.PNext.BNext.NextLayers.SNext.PNext; pd != null; pd = pd.Next)
        {
            pd.CXNext = new TCXData();
            TestData.Fun.CopyStringToBytes("平均", pd.CXNext.ThisData.UnitNum);
            pd.CXNext.ThisData.WY = kN[i++];
        }
        Form f = Click(Main(data), "ZCZL_Line_Click").Single();
        Assert.Equal(kN, Values(f));
        Assert.Equal(350, Map(f).iMaxH, 6);
        Assert.Equal(100, Map(f).iMinH, 6);
        Assert.Equal("kN/d", Map(f).cSpeedUnit);
    }

    [Fact]
    public void HorizontalDisplacementLineAndItsRawData()
    {
        TSettlementData data = TestData.Project(11, ("D1", new[] { 50.0, 50.3, 50.5, 50.4 }));
        Form f = Click(Main(data), "SPWY_Line_Click").Single();
        Assert.Equal("水平位移过程线:工程1/楼1/层1/D1", f.Text);
        Assert.Equal(new[] { 0, 0.3, 0.5, 0.4 }, Values(f));
        Assert.Equal(5, Map(f).iMaxH, 6);
        // What ViewDataFile1 shows: the cumulative displacement from the start period.
        using (var d = new SPWY_PointDataDetailForm(data, Get<Building>(f, "m_cTCB"), Get<SysConfig>(f, "m_pSysconfig"), 0,
                                                     Get<TSettlementPointData>(f, "m_pPointData"), 0, 1, 1, 4))
        {
            d.Show();
            Application.DoEvents();
            var rows = Get<System.Data.DataSet>(d, "SPWY_dataSet").Tables["SPWY_Table"].Rows.Cast<System.Data.DataRow>().ToArray();
            Assert.Equal(new[] { "0.0", "0.3", "0.5", "0.4" }, rows.Select(r => (string)r[4]));
            Assert.Equal(new[] { "/", "0.300", "0.200", "-0.100" }, rows.Select(r => (string)r[5]));
            Assert.Equal("0.133", rows[3][6]);
            Assert.Equal("累计水平位移(mm)", Get<DataGridView>(d, "dataGridView_SPWY").Columns[4].HeaderText);
        }
    }

    [Fact]
    public void WaterLevelMeanLineFollowsTheCheckedPoints()
    {
        TSettlementData data = TestData.Project(15, ("S1", new[] { 3.0, 3.2, 3.1 }), ("S2", new[] { 4.0, 4.4, 4.5 }));
        MainForm main = Main(data);
        Form f = Click(main, "SW_Mean_Click").Single();
        Assert.Equal("平均水位变化过程线:工程1/楼1/层1", f.Text);
        Assert.Equal(new[] { 3500, 3800, 3800.0 }, Values(f));
        Assert.Single(Click(main, "SW_Mean_Click"));
        data.PNext.BNext.NextLayers.SNext.Next.ThisData.Checked = 0;
        Repaint(f);
        Assert.Equal(new[] { 3000, 3200, 3100.0 }, Values(f));
    }

    [Fact]
    public void CrackLineClosesWhenTheTreeLeavesItsLayer()
    {
        MainForm main = Main(TestData.Project(16, ("L1", new[] { 0.20, 0.25, 0.31, 0.30 })));
        Form f = Click(main, "LF_Line_Click").Single();
        Assert.Equal(new[] { 0, 0.05, 0.11, 0.1 }, Values(f));
        Assert.Equal(5, Map(f).iMaxH, 6);
        main.m_PJSForm.SetCurrentNode(main.m_PJSForm.ProjectTreeView.Nodes[0].Nodes[0]);
        f.Invalidate(false);
        f.Update();
        Assert.True(f.IsDisposed);
    }

    // With 40 daily readings the date grid has lines; the curve, the chosen fitted curve and
    // the title are still drawn in the one frame of the picture.
    [Fact]
    public void SettlementLineWithAChosenRegressionIsDrawnInItsFrame()
    {
        double[] h = Enumerable.Range(0, 40).Select(i => 10 - 0.01 * (1 - Math.Exp(-i / 10.0))).ToArray();
        Form f = Click(Main(TestData.Project(0, ("P1", h))), "ST_Line_Click")[0];
        Get<ComboBox>(f, "comboBox1").SelectedIndex = 1;
        Repaint(f);
        PictureBox box = Get<PictureBox>(f, "pictureBox1");
        var bmp = new System.Drawing.Bitmap(box.Width, box.Height);
        box.DrawToBitmap(bmp, box.ClientRectangle);
        TMapParameters m = Map(f);
        Func<Func<System.Drawing.Color, bool>, int[]> rows = c => Enumerable.Range(0, bmp.Height)
            .Where(y => Enumerable.Range(m.iInnerLeft + 2, m.iInnerRight - m.iInnerLeft - 4).Any(x => c(bmp.GetPixel(x, y)))).ToArray();
        int[] curve = rows(c => c.ToArgb() == m.LineMapCfg.ThisCfg.m_cSettlementLineColor.ToArgb());
        int[] fit = rows(c => c.ToArgb() == Get<SysConfig>(f, "m_pSysconfig").ThisData.iCurrentRegressColor.ToArgb());
        // The point marks stand out of the frame by their radius; the title and dates are above it.
        Assert.True(curve.Length > 50 && curve.Min() >= m.iMapInnerTop - 5 && curve.Max() <= m.iMapInnerBottom + 5, string.Join(",", curve));
        Assert.True(fit.Length > 50 && fit.Min() >= m.iMapInnerTop && fit.Max() <= m.iMapInnerBottom, string.Join(",", fit));
        Assert.Contains(rows(c => c.GetBrightness() < 0.3), y => y < m.iMapInnerTop - m.iNameFontHeight);
    }

    // The strut-force raw data (察看原始数据) gives the cumulative speed in the unit of the
    // period speed beside it.
    [Fact]
    public void StrutForceRawDataGivesTheCumulativeSpeed()
    {
        TSettlementData data = TestData.Project(12, ("Z1", new double[4]));
        double[] kN = { 120, 180, 260, 310 };
        int i = 0;
        for (PointsData pd = data.PNext.BNext.NextLayers.SNext.PNext; pd != null; pd = pd.Next, i++)
        {
            pd.CXNext = new TCXData();
            TestData.Fun.CopyStringToBytes("平均", pd.CXNext.ThisData.UnitNum);
            pd.CXNext.ThisData.WY = kN[i];
            pd.CXNext.ThisData.ThisWY = i > 0 ? kN[i] - kN[i - 1] : 0;
        }
        Form f = Click(Main(data), "ZCZL_Line_Click").Single();
        string[][] rows = null;
        Dialogs.Answer(d => { Application.DoEvents(); rows = Get<System.Data.DataSet>(d, "ZCZL_dataSet").Tables[0].Rows.Cast<System.Data.DataRow>()
            .Select(r => new[] { (string)r[5], (string)r[6] }).ToArray(); d.Close(); }, () => Get<ToolStripMenuItem>(f, "ViewDataFile1").PerformClick());
        Assert.Equal(new[] { "/", "60.000", "80.000", "50.000" }, rows.Select(r => r[0]));
        Assert.Equal(new[] { "/", "60.000", "70.000", "63.333" }, rows.Select(r => r[1]));
    }

    // Opened from the menu and painted only as Mono paints it (no form Paint while its controls
    // cover it), each line window is set up: its period boxes hold the readings.
    [Theory]
    [InlineData(0, "ST_Line_Click")]
    [InlineData(11, "SPWY_Line_Click")]
    [InlineData(12, "ZCZL_Line_Click")]
    [InlineData(15, "SW_Line_Click")]
    [InlineData(16, "LF_Line_Click")]
    public void LineWindowIsSetUpByItsFirstPaintAlone(int kind, string handler)
    {
        TSettlementData data = TestData.Project(kind, ("P1", new[] { 1.0, 2.0, 3.0 }));
        for (PointsData pd = (data.PNext.BNext.NextLayers ?? data.PNext.BNext).SNext.PNext; pd != null; pd = pd.Next)
        {
            pd.CXNext = new TCXData();      // a strut force is read as its 平均
            TestData.Fun.CopyStringToBytes("平均", pd.CXNext.ThisData.UnitNum);
        }
        Assert.Equal(3, Get<ComboBox>(Click(Main(data), handler).Single(), "comboBox6").Items.Count);
    }

    // The coefficients of the current fitted curve are written as numbers (s0 with 3 decimals,
    // the others with 5).
    [Theory]
    [InlineData(11, "SPWY_Line_Click")]
    [InlineData(16, "LF_Line_Click")]
    public void RegressionCoefficientsAreShownAsNumbers(int kind, string handler)
    {
        TSettlementData data = TestData.Project(kind, ("P1", new[] { 0.0, 2.0, 5.0, 7.0, 8.0, 9.0 }));
        TestData.Fun.GetALineMapCfg(data.PNext.Cfg, kind, 0).ThisCfg.m_bRegressSettlement = true;
        Form f = Click(Main(data), handler).Single();
        var rtb = new RichTextBox();
        f.GetType().GetMethod("OutputRegressEcof", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(f, new object[] { rtb, Get<int>(f, "m_iCurrentRegressCurve") });
        Assert.Matches(@"\ns0=-?\d+\.\d{3}, a=-?\d+\.\d{5}", rtb.Text);
    }

    // Two single curves are left once the combined one is deleted; deleting the current of them
    // makes the other one current.
    [Fact]
    public void DeletingTheLastButOneCurveMakesTheOtherCurrent()
    {
        Form f = Click(Main(TestData.Project(0, ("P1", P1))), "ST_Line_Click")[0];
        ToolStripMenuItem delete = Get<ToolStripMenuItem>(f, "DeleteCurrentRegress");
        Get<ComboBox>(f, "comboBox1").SelectedIndex = 2;
        delete.PerformClick();
        delete.PerformClick();
        Assert.Equal(9, Get<int>(f, "m_iCurrentRegressCurve"));
        Assert.Equal(0, Get<ComboBox>(f, "comboBox1").SelectedIndex);
    }

    // The Fourier curve (14) is drawn with the cos and sin terms it was fitted with, and its m0
    // takes the 2k + 1 coefficients off the freedoms.
    [Fact]
    public void FourierCurveGoesThroughItsFitAndItsM0CountsEveryCoefficient()
    {
        double[] h = Enumerable.Range(0, 12).Select(i => 10 - 0.01 * (1 - Math.Exp(-i / 4.0)) - 0.0005 * Math.Sin(i)).ToArray();
        TSettlementData data = TestData.Project(0, ("P1", h));
        foreach (TLineMapCfg c in data.PNext.Cfg.m_LineMapCfg) if (c != null) c.ThisCfg.m_bRegressFunction[14] = true;
        Form f = Click(Main(data), "ST_Line_Click")[0];
        int k = Get<int>(f, "m_iFourierEcof");
        Assert.True(k > 0);
        double[] r = Drawn(f).Select(p => p.ThisData.H - Map(f).fh0 - Call(f, "GetFunctionsY", (double)p.ThisData.Days, 14)).ToArray();
        Assert.Equal(Get<double[,]>(f, "m_fFunctionsParamaters")[14, 6], Math.Sqrt(r.Sum(x => x * x) / (r.Length - 2 * k - 1)), 4);
    }

    // The water level polynomial is fitted and listed; the coefficients are printed as numbers,
    // and its degree as it is.
    [Fact]
    public void WaterLevelRegressionCoefficientsArePrintedAsNumbers()
    {
        TSettlementData data = TestData.Project(15, ("S1", new[] { 3.0, 3.2, 3.3, 3.35, 3.38, 3.4 }));
        Form f = Click(Main(data), "SW_Line_Click").Single();
        Map(f).LineMapCfg.ThisCfg.m_bRegressSettlement = true;
        Map(f).LineMapCfg.ThisCfg.m_bRegressFunction[13] = true;
        Repaint(f);
        Assert.Contains(13, Get<int[]>(f, "m_iRegressDrawingList"));
        Func<int, string[]> text = n =>
        {
            var rtb = new RichTextBox();
            f.GetType().GetMethod("OutputRegressEcof", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { rtb, n });
            return rtb.Text.Split('\n');
        };
        Assert.Matches(@"^s0=-?\d+\.\d{3}, a=-?\d+\.\d{5}, t0=-?\d+\.\d{5}$", text(8)[1]);
        Assert.Equal("幂级数(多项式)(" + Get<int>(f, "m_iPolyEcof") + "次):", text(13)[0]);
    }
}
