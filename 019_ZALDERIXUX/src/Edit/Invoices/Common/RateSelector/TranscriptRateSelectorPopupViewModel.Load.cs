/*
 * Loads the rate schedules the popup offers: a blank rate, then the schedules of the active rate
 * groups that are in effect on the invoice's order date (those of the default group, when one is
 * set), or every schedule of the active groups when ShowAllRates is on. The selection stays on the
 * same schedule when it is still offered, and otherwise moves to the first schedule offered.
 */
using System;
using DynamicData.Kernel;
using System.Linq;
using System.Reactive.Linq;
using Microsoft.EntityFrameworkCore;
using ReactiveUI;
using ZALDERIX.Data.PersistenceStores;
using ZALDERIX.Data.Tables.TranscriptRate;
using ZALDERIX.Domain;

namespace ZALDERIX.UX.Edit.Invoices.Common.RateSelector;

public sealed partial class TranscriptRateSelectorPopupViewModel
{
    public void Load()
    {
        if (_orderDateConnection is null)
        {
            _orderDateConnection = _orderDateConnectable.Connect();
            this.WhenAnyValue(vm => vm.ShowAllRates).Skip(1).Subscribe(_ => Load()).DisposeWith(this);
        }

        using var dataContext = _dataContextBuilder.GetInstance();

        var defaultGroup = dataContext.RoamingContext.RoamingStore
            .Get(RoamingOptions.TranscriptRates.Federal.Default)
            .ConvertOr(g => (TranscriptRateGroupId?)g, () => default(TranscriptRateGroupId?));

        var groups = dataContext.DbContext.TranscriptRateGroups
            .AsNoTracking()
            .Include(g => g.TranscriptRates)
            .Where(g => g.IsActive)
            .OrderBy(g => g.Name)
            .ToList();

        bool InEffect(TranscriptRate rate) =>
            (rate.StartDateUtc is null || rate.StartDateUtc.Value.LocalDateTime.Date <= _currentOrderDate.Date)
            && (rate.EndDateUtc is null || _currentOrderDate.Date <= rate.EndDateUtc.Value.LocalDateTime.Date);

        var offered = groups
            .Where(g => ShowAllRates || defaultGroup is null || g.Id == defaultGroup)
            .SelectMany(g => g.TranscriptRates
                .Where(r => ShowAllRates || InEffect(r))
                .OrderBy(r => r.StartDateUtc)
                .Select(r => new TranscriptRateSelectorItem
                {
                    Id = r.Id,
                    RateName = r.Name,
                    GroupName = g.Name,
                    DbTranscriptRate = r,
                }))
            .ToList();

        var previous = SelectedRate?.Id;

        _rates.Clear();
        _rates.Add(TranscriptRateSelectorItem.Blank);
        foreach (var item in offered)
        {
            _rates.Add(item);
        }

        SelectedRate = offered.FirstOrDefault(i => previous is not null && i.Id == previous)
            ?? offered.FirstOrDefault(InEffectItem)
            ?? TranscriptRateSelectorItem.Blank;

        bool InEffectItem(TranscriptRateSelectorItem item) => InEffect(item.DbTranscriptRate!);
    }
}
