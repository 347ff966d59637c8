/*
 * Checks the settlement arithmetic of TestData.Fun on one-point projects built by
 * TestData.Project. It covers three calculations: the per-period detail of a point's readings, the
 * minute count between two date-times, and the reading found inside a date window.
 */
using Settlement10x;
using Xunit;

public class CoreTests
{
    [Fact]
    public void DetailOfAPointTotalsTheSettlementSinceTheFirstReading()
    {
        TSettlementData data = TestData.Project(0, ("P1", new[] { 10.0, 9.998, 9.995 }));
        Building b = data.PNext.BNext;
        // .Next skips the list's head node, so d is period 1, whose total is zero; d.Next.Next is
        // period 3, where 10.0 − 9.995 gives the total 0.005 and 9.998 − 9.995 gives this period's
        // own change 0.003.
        PointsDataDetail d = TestData.Fun.GetPointsDataDetail(b.SNext.PNext, b.BuildingTimesDate).Next;
        Assert.Equal(0, d.ThisData.fTotalS);
        d = d.Next.Next;
        Assert.Equal(3, d.ThisData.TimesN);
        Assert.Equal(0.005, d.ThisData.fTotalS, 9);
        Assert.Equal(0.003, d.ThisData.fThisSubS, 9);
        Assert.Equal(24 * 60, d.ThisData.ThisDays);
    }

    [Fact]
    public void TwoDaysCountsMinutesAndClampsToZero()
    {
        // 2 days, 2 h and 30 min apart gives 2·1440 + 150 minutes; with the dates swapped the
        // result is clamped to 0 when the flag is true, and left at −1440 when it is false.
        Assert.Equal(2 * 1440 + 150, TestData.Fun.TwoDays(true, 2020, 1, 3, 10, 30, 2020, 1, 1, 8, 0));
        Assert.Equal(0, TestData.Fun.TwoDays(true, 2020, 1, 1, 8, 0, 2020, 1, 3, 10, 30));
        Assert.Equal(-1440, TestData.Fun.TwoDays(false, 2020, 1, 1, 0, 0, 2020, 1, 2, 0, 0));
    }

    [Fact]
    public void APeriodWithoutReadingsIsMarkedNoData()
    {
        TSettlementData data = TestData.Project(0, ("P1", new[] { 10.0, 9.998 }));
        Building b = data.PNext.BNext;
        PointsDataDetail[] res = { new PointsDataDetail(), new PointsDataDetail() };
        // A window in 2019 holds none of the readings, so the second slot gets values at or above
        // the checked threshold; a one-day window in January 2020 finds the second reading, giving
        // 10.0 − 9.998.
        TestData.Fun.GetPointsDataDetailOfATime(res, 201901010000, 201912310000, b.SNext.PNext, b.BuildingTimesDate);
        Assert.True(res[1].ThisData.fTotalS >= 99999990.0);
        Assert.True(res[1].ThisData.fHeight >= 99999990.0);
        TestData.Fun.GetPointsDataDetailOfATime(res, 202001010000, 202001020000, b.SNext.PNext, b.BuildingTimesDate);
        Assert.Equal(0.002, res[1].ThisData.fTotalS, 9);
    }
}
