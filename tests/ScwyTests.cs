/*
 * Checks the deep-displacement windows that MainWindow opens from three menu handlers on one
 * point, and the dialog that chooses which period curves are drawn. The depth view gives one curve
 * per period, the time view one curve per depth, and the speed view plots speeds. Project builds
 * the readings in memory. Each test reads the window's curves and rows back through MassLineTests
 * and compares them with values worked out from WY.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Settlement10x;
using Xunit;

// Deep displacement: one inclinometer point read at depths 1, 2 and 3 m on four days, its layer
// selected in the main window and SCWY_LineMapForm opened from the menu.
public class ScwyTests
{
    /// <summary>
    /// Rows are the four days in order and columns the three depths; each expected value is a row's
    /// entry less row 0's entry in the same column, e.g. row 2, column 1: 4.0 − 2.0 = 2.0.
    /// </summary>
    static readonly double[][] WY = { new[] { 1.0, 2.0, 3.0 }, new[] { 1.5, 2.5, 3.0 }, new[] { 2.0, 4.0, 3.5 }, new[] { 2.5, 4.5, 3.5 } };

    static TSettlementData Project()
    {
        // Kind 14 gives a pit holding one layer with point CX1; its four readings carry zero
        // heights, because only the chains added below hold the values.
        TSettlementData data = TestData.Project(14, ("CX1", new double[WY.Length]));
        int k = 0;
        // Walks CX1's readings in date order, with k picking the matching WY row.
        for (PointsData pd = data.PNext.BNext.NextLayers.SNext.PNext; pd != null; pd = pd.Next, k++)
            for (int j = WY[k].Length - 1; j >= 0; j--)
            {
                // Each node is pushed onto the head of the reading's chain, so running j from the
                // last column down leaves the chain with SD in order 1, 2, 3.
                TCXData c = new TCXData();
                c.ThisData.SD = j + 1;
                c.ThisData.WY = WY[k][j];
                c.Next = pd.CXNext;
                pd.CXNext = c;
            }
        return data;
    }

    // Displacement since the start period, from the speed over the days since it (days in minutes).
    static double[] Moved(TMassPointsData m, int days) =>
        MassLineTests.Rows(m).Select(p => Math.Round(p.ThisData.Speed * days, 6)).ToArray();

    [Fact]
    public void DepthDisplacementIsEachPeriodLessTheStartPeriodAtTheSameDepth()
    {
        using (MainWindow w = new MainWindow(Project(), 0, 0))
        {
            SCWY_LineMapForm f = w.Click<SCWY_LineMapForm>("SCWY_SDWY_Click").Single();
            var periods = MassLineTests.Curves(f);
            Assert.Equal(4, periods.Count);
            Assert.Equal(new[] { 1.0, 2, 3 }, MassLineTests.Rows(periods[2]).Select(p => p.ThisData.Loads));
            // Row 2 less row 0 is 2.0−1.0, 4.0−2.0 and 3.5−3.0, two days after the start, passed
            // as 2 × 1440 minutes.
            Assert.Equal(new[] { 1.0, 2.0, 0.5 }, Moved(periods[2], 2 * 1440));
            Assert.Equal(new[] { 1.5, 2.5, 0.5 }, Moved(periods[3], 3 * 1440));
            TMapParameters mp = MassLineTests.Field<TMapParameters>(f, "m_MapParameters");
            // The largest displacement of any period and depth is 4.5 − 2.0 = 2.5, in the fourth
            // period at 2.0 m, and the name records both.
            Assert.Equal(2.5, mp.TMap_MaxH.fValue, 6);
            Assert.Equal("4,2.0m", mp.TMap_MaxH.cName);
        }
    }

    [Fact]
    public void TimeDisplacementFollowsEachDepthFromTheStartPeriod()
    {
        using (MainWindow w = new MainWindow(Project(), 0, 0))
        {
            SCWY_LineMapForm f = w.Click<SCWY_LineMapForm>("SCWY_SJWY_Click").Single();
            var depths = MassLineTests.Curves(f);
            Assert.Equal(new[] { "1.0m", "2.0m", "3.0m" }, depths.Select(m => m.PointName));
            // These are the raw readings of the 1.0 m column, one per day, not differences.
            Assert.Equal(new[] { 1.0, 1.5, 2.0, 2.5 }, MassLineTests.Rows(depths[0]).Select(p => p.ThisData.H));
            var d2 = MassLineTests.Rows(depths[1]);
            // Speed times Days gives back each later day's displacement at 2.0 m: 2.5−2, 4−2 and
            // 4.5−2.
            Assert.Equal(new[] { 0.5, 2.0, 2.5 }, d2.Skip(1).Select(p => Math.Round(p.ThisData.Speed * p.ThisData.Days, 6)));
        }
    }

    [Fact]
    public void TimeSpeedWindowPlotsSpeedsAndKeepsTheDisplacements()
    {
        using (MainWindow w = new MainWindow(Project(), 0, 0))
        {
            SCWY_LineMapForm f = w.Click<SCWY_LineMapForm>("SCWY_SJWYSpeed_Click").Single();
            var d2 = MassLineTests.Rows(MassLineTests.Curves(f)[1]);
            // Each speed is the displacement since the start over the days since it, not day to
            // day: 0.5/1, 2.0/2 and 2.5/3 ≈ 0.833333 per day.
            Assert.Equal(new[] { 0.5, 1.0, 0.833333 }, d2.Skip(1).Select(p => Math.Round(p.ThisData.Speed * 1440, 6)));
            Assert.Equal(new[] { 2.0, 2.5, 4.0, 4.5 }, d2.Select(p => p.ThisData.H));
        }
    }

    [Fact]
    public void SelectingPeriodsSetsWhichCurvesAreDrawnAndTheLastThreeAreTheDefault()
    {
        using (MainWindow w = new MainWindow(Project(), 0, 0))
        {
            SCWY_LineMapForm f = w.Click<SCWY_LineMapForm>("SCWY_SDWY_Click").Single();
            var periods = MassLineTests.Curves(f);
            // By default only the first period is switched off.
            Assert.Equal(new[] { false, true, true, true }, periods.Select(m => m.drawLine));
            using (SCWY_SelectForm s = new SCWY_SelectForm(MassLineTests.Field<TMassPointsData>(f, "m_pTMassPointData"), 0))
            {
                s.Show();
                CheckedListBox list = MassLineTests.Field<CheckedListBox>(s, "checkedListBox1");
                Assert.Equal(periods.Select(m => m.PointName), list.Items.Cast<string>());
                // The dialog opens with its boxes matching drawLine.
                Assert.Equal(new[] { false, true, true, true }, Enumerable.Range(0, 4).Select(list.GetItemChecked));
                list.SetItemChecked(0, true);
                list.SetItemChecked(2, false);
                MassLineTests.Field<Button>(s, "button1").PerformClick();
                Assert.Equal(DialogResult.OK, s.DialogResult);
            }
            // OK writes the boxes back to drawLine, so period 1 is switched on and period 3 off.
            Assert.Equal(new[] { true, true, false, true }, periods.Select(m => m.drawLine));
        }
    }
}
