/*
 * Code-behind for the invoices view. On construction it attaches its view model and gives it an
 * invoice number provider whose two callbacks each show a modal dialog and return the options the
 * user confirmed. When the grid loads, it activates whatever view model is the grid's DataContext.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using DynamicData.Kernel;
using ZALDERIX.Services.Repository.Queries;
using ZALDERIX.UX.Root.Invoices.ViewModels;
using ZALDERIX.UX.Root.Invoices.ViewModels.InvoiceNumbers;

namespace ZALDERIX.UX.Root.Invoices.Views;

public partial class InvoicesRoot : UserControl
{
    public InvoicesRoot()
    {
        InitializeComponent();

        this.AttachViewModel<InvoicesRootViewModel>(vm =>
        {
            vm.SetInvoiceNumberProvider(new InvoiceNumberProviderOptions(
                getNewYearOptions: previous =>
                {
                    // opt stays null unless the dialog's view model calls the delegate it was
                    // given before the window closes. A null opt becomes Optional.None, which lets
                    // the provider tell a cancelled dialog apart from a confirmed one.
                    InvoiceNumberProviderNewYearOptions? opt = null;

                    var window = new InvoiceNumberNewYear { DataContext = new InvoiceNumberNewYearViewModel(o => opt = o) };
                    window.ShowDialog(this);

                    // ShowDialog has already returned by this point, so the result is wrapped in
                    // an already completed Task.
                    return Task.FromResult(opt is null ? Optional.None<InvoiceNumberProviderNewYearOptions>() : Optional.Some(opt));
                },
                getSeedOptions: () =>
                {
                    InvoiceNumberProviderSeedOptions? opt = null;

                    var window = new InvoiceNumberSeed { DataContext = new InvoiceNumberSeedViewModel(o => opt = o) };
                    window.ShowDialog(this);

                    // Uses the same null-to-None mapping as the new-year options.
                    return Task.FromResult(opt is null ? Optional.None<InvoiceNumberProviderSeedOptions>() : Optional.Some(opt));
                }));
        });
    }

    /// <summary>
    /// An async void event handler. A DataContext that does not implement IUIActivate throws, and
    /// the message names its type, or nothing when it is null.
    /// </summary>
    private async void Grid_Loaded(object sender, RoutedEventArgs e)
    {
        var vm = ((FrameworkElement)sender).DataContext;
        if (vm is IUIActivate act)
            await act.UIActivate();
        else
            throw new InvalidOperationException($"Unexpected viewmodel type '{vm?.GetType()}'.");
    }
}
