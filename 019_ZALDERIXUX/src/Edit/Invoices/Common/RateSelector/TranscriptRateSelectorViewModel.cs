/*
 * Holds the invoice's current rate choice as a RateInfo record and owns the popup view model that
 * offers other choices. Every change goes through _rateInfoObservable. ToProperty feeds that into
 * the RateInfo property, and OnRateInfoApplied exposes it to listeners. Each update copies the
 * current record with `with` and changes only some fields. A rate picked in the popup or set to
 * blank is marked as not saved on the invoice. The saved flag follows whether an existing invoice
 * is being edited.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using ZALDERIX.Data;

namespace ZALDERIX.UX.Edit.Invoices.Common.RateSelector;

public sealed class TranscriptRateSelectorViewModel : UXViewModel
{
    private readonly ReadOnlyPropertyFacade<RateInfo> _rateInfo;
    private readonly ValueObservable<RateInfo> _rateInfoObservable =
        new(new RateInfo(false, null));

    public RateInfo RateInfo => _rateInfo.Value;

    public IReadOnlyValueObservable<RateInfo> OnRateInfoApplied => _rateInfoObservable;

    public TranscriptRateSelectorPopupViewModel TranscriptRateSelectorPopupViewModel { get; }

    public TranscriptRateSelectorViewModel(
        DataContextBuilder dataContextBuilder,
        IConnectableObservable<DateTime> orderDate,
        IReadOnlyValueObservable<bool> isEditingExistingInvoice)
    {
        // The facade must exist before ToProperty can bind the observable into it.
        _rateInfo = this.ReadOnlyPropFacade(vm => vm.RateInfo);
        _rateInfoObservable.ToProperty(this, _rateInfo);

        // OnApplyRate is the popup's callback, so Apply in the popup lands back here.
        TranscriptRateSelectorPopupViewModel = new TranscriptRateSelectorPopupViewModel(
            dataContextBuilder,
            orderDate,
            onApplyRate: OnApplyRate);

        isEditingExistingInvoice.Subscribe(OnIsEditingExistingInvoiceChanged);
    }

    public void Load()
    {
        TranscriptRateSelectorPopupViewModel.Load();
        // Only Item changes here, so the saved flag is kept after the popup reloads.
        _rateInfoObservable.OnNext(RateInfo with
        {
            Item = TranscriptRateSelectorPopupViewModel.SelectedRate
        });
    }

    public void ApplyBlankRate()
    {
        // Sets the popup's selection too, so the popup and this record agree on Blank.
        var rate = TranscriptRateSelectorPopupViewModel.SelectedRate = TranscriptRateSelectorItem.Blank;
        _rateInfoObservable.OnNext(RateInfo with
        {
            Item = rate,
            IsRateSavedOnInvoice = false,
        });
    }

    private void OnApplyRate(TranscriptRateSelectorItem item)
    {
        _rateInfoObservable.OnNext(RateInfo with
        {
            Item = item,
            IsRateSavedOnInvoice = false,
        });
    }

    private void OnIsEditingExistingInvoiceChanged(bool existing)
    {
        // A null RateInfo is replaced by a new record rather than copied, which would throw.
        _rateInfoObservable.OnNext(RateInfo is null
            ? new RateInfo(existing, null)
            : RateInfo with
            {
                IsRateSavedOnInvoice = existing,
            });
    }
}
