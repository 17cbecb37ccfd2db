/*
 * Dialog view model for choosing the starting invoice number. While UseYear is on, the number is
 * rebuilt from today's year whenever UseYear or Year_UseNineDigits changes. Save stays disabled,
 * with NumberTooBig set, while Number exceeds MaxNumber. Save passes Number to the onSave callback
 * and closes the view; Cancel only closes it.
 */
using System.Reactive;
using System;
using System.Reactive.Linq;
using ReactiveUI;
using ZALDERIX.Services.Repository.Queries;
using ZALDERIX.UX.Browse.Invoices.ViewModels;

namespace ZALDERIX.UX.Root.Invoices.ViewModels.InvoiceNumbers;

public sealed class InvoiceNumberSeedViewModel : UXViewModel, ICloseView
{
    private bool _useYear;
    private bool _year_useNineDigits;
    private int _number;
    private bool _numberTooBig;

    public InvoiceNumberSeedViewModel(Action<InvoiceNumberProviderSeedOptions> onSave)
    {
        if (onSave is null)
        {
            throw new ArgumentNullException(nameof(onSave));
        }

        this.WhenAnyValue(vm => vm.UseYear, vm => vm.Year_UseNineDigits, (useYear, useNineDigits) => (useYear, useNineDigits))
            .Where(pair => pair.useYear)
            .Subscribe(pair =>
            {
                // The year is shifted left by four or five digits and one is added, so a
                // four-digit year gives an eight-digit number ending in 0001 or a nine-digit one
                // ending in 00001. Turning UseYear off keeps whatever number is current.
                Number = DateTime.Today.Year * (int)Math.Pow(10, pair.useNineDigits ? 5 : 4) + 1;
            });

        var saveCanExecute = this.WhenAnyValue(vm => vm.Number).Select(n => n <= MaxNumber);
        // Example: Number 210000001 makes this false, which disables SaveCommand and sets
        // NumberTooBig to true; 210000000 still passes.
        saveCanExecute.Subscribe(canSave => NumberTooBig = !canSave);

        SaveCommand = ReactiveCommand.Create(() =>
        {
            onSave(new InvoiceNumberProviderSeedOptions(Number));
            ((ICloseView)this).CloseView();
        }, saveCanExecute);

        CancelCommand = ReactiveCommand.Create(() => { ((ICloseView)this).CloseView(); });
        // Set last, so the year subscription fills in Number for the opening state.
        UseYear = true;
    }

    public bool UseYear
    {
        get => _useYear;
        set => this.RaiseAndSetIfChanged(ref _useYear, value);
    }

    public bool Year_UseNineDigits
    {
        get => _year_useNineDigits;
        set => this.RaiseAndSetIfChanged(ref _year_useNineDigits, value);
    }

    public int Number
    {
        get => _number;
        set => this.RaiseAndSetIfChanged(ref _number, value);
    }

    // 21 * 10,000,000
    public int MaxNumber => 210000000;

    public bool NumberTooBig
    {
        get => _numberTooBig;
        private set => this.RaiseAndSetIfChanged(ref _numberTooBig, value); // private so that consumer doesn't corrupt the Number/NumberTooBig relationship directly
    }


    public ReactiveCommand<Unit, Unit> SaveCommand { get; }
    public ReactiveCommand<Unit, Unit> CancelCommand { get; }
    Action ICloseView.CloseView { get; set; } = default!;
}
