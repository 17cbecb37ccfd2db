/*
 * Checks that DynamicCombineLatest recomputes a sum over each item's Hours observable as items are
 * added, replaced, refreshed or changed. It does this both on a keyed SourceCache and on a
 * hand-built list change stream.
 */
using System;
using System.Linq;
using System.Reactive.Subjects;
using DynamicData;
using ZALDERIX.Domain.Models.Attendance;
using ZALDERIX.Domain.Models.Attendance.Immutable;

namespace ZALDERIX.Tests.DynamicData;

// The day editor totals its hearings' hours with DynamicCombineLatest, keyed and as a list.
public class DynamicCombineLatestTests
{
    /// <summary>
    /// Builds a hearing with an empty time span list, given only a city and hours.
    /// </summary>
    private static Hearing NewHearing(string city, decimal hours)
    {
        var hearing = new Hearing(new SourceList<HearingTimeSpan>());
        hearing.City.Value = city;
        hearing.Hours.Value = hours;
        return hearing;
    }

    [Fact]
    public void Total_follows_hearings_that_are_updated_refreshed_or_replaced()
    {
        var (first, second, replacement) = (NewHearing("Atlanta", 1m), NewHearing("Rome", 2m), NewHearing("Rome", 4m));

        var cache = new SourceCache<Hearing, string>(h => h.City.Value);
        decimal keyedTotal = 0;
        cache.Connect().DynamicCombineLatest(h => h.Hours, hh => hh.Sum()).Subscribe(t => keyedTotal = t);
        cache.AddOrUpdate(new[] { first, second });
        cache.AddOrUpdate(replacement);
        second.Hours.Value = 10m;
        // The cache is keyed by city, so the Rome replacement evicts the second hearing. The
        // second hearing's later change to 10 is then ignored, leaving 1 + 4 = 5.
        Assert.Equal(5m, keyedTotal);

        var changes = new Subject<IChangeSet<Hearing>>();
        decimal listTotal = 0;
        changes.DynamicCombineLatest(h => h.Hours, hh => hh.Sum()).Subscribe(t => listTotal = t);
        changes.OnNext(new ChangeSet<Hearing> { new Change<Hearing>(ListChangeReason.AddRange, new[] { first, second }) });
        changes.OnNext(new ChangeSet<Hearing> { new Change<Hearing>(ListChangeReason.Refresh, first, 0) });
        first.Hours.Value = 3m;
        // The list still holds the second hearing, now at 10, so the first hearing's change to 3
        // gives 13.
        Assert.Equal(13m, listTotal);
        changes.OnNext(new ChangeSet<Hearing> { new Change<Hearing>(ListChangeReason.Replace, replacement, second, 1, 1) });
        // Replacing the second hearing at index 1 with the 4-hour one gives 3 + 4 = 7.
        Assert.Equal(7m, listTotal);
    }
}
