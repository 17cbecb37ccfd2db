/*
 * Dialog view model for choosing how invoice numbering changes at a new year. The selection starts
 * at PlusOne. SaveCommand maps it to the domain enum with Map, hands the result to the onSave
 * callback and then closes the view, while CancelCommand only closes it. CloseView is assigned by
 * whoever shows the dialog and must be set before either command runs.
 */
using System.Reactive;
using System;
using ReactiveUI;
using ZALDERIX.Domain;
using ZALDERIX.Services.Repository.Queries;
using ZALDERIX.UX.Browse.Invoices.ViewModels;

namespace ZALDERIX.UX.Root.Invoices.ViewModels.InvoiceNumbers;

public sealed class InvoiceNumberNewYearViewModel : UXViewModel, ICloseView
{
    private NewYearIncrementOptionsImpl _incrementOptions;

    public InvoiceNumberNewYearViewModel(Action<InvoiceNumberProviderNewYearOptions> onSave)
    {
        if (onSave is null)
        {
            throw new ArgumentNullException(nameof(onSave));
        }

        IncrementOptions = NewYearIncrementOptionsImpl.PlusOne;

        SaveCommand = ReactiveCommand.Create(() =>
        {
            onSave(new InvoiceNumberProviderNewYearOptions(IncrementOptions.Map()));
            ((ICloseView)this).CloseView();
        });

        CancelCommand = ReactiveCommand.Create(() => { ((ICloseView)this).CloseView(); });
    }

    public NewYearIncrementOptionsImpl IncrementOptions
    {
        get => _incrementOptions;
        set => this.RaiseAndSetIfChanged(ref _incrementOptions, value);
    }

    public ReactiveCommand<Unit, Unit> SaveCommand { get; }
    public ReactiveCommand<Unit, Unit> CancelCommand { get; }
    Action ICloseView.CloseView { get; set; } = default!;
}

public static class NewYearIncrementOptionsImplExtensions
{
    /// <summary>
    /// Translates each UI choice to the matching domain value, one to one; a value outside the
    /// three known cases throws.
    /// </summary>
    public static InvoiceNumberProviderNewYearOptions.IncrementOptions Map(this NewYearIncrementOptionsImpl impl)
    {
        return impl switch
        {
            NewYearIncrementOptionsImpl.DoNothing => InvoiceNumberProviderNewYearOptions.IncrementOptions.DoNothing,
            NewYearIncrementOptionsImpl.PlusOne => InvoiceNumberProviderNewYearOptions.IncrementOptions.PlusOne,
            NewYearIncrementOptionsImpl.ResetToOne => InvoiceNumberProviderNewYearOptions.IncrementOptions.ResetToOne,
            _ => throw new EnumCaseNotImplementedException(impl),
        };
    }
}
