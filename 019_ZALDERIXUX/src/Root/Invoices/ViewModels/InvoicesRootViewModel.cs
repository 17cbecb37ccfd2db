/*
 * Holds the invoice browser and acts as its editor factory. It creates one MessengerContext that
 * it shares with every editor host it builds, and it tells the browser it is ready only while
 * CurrentEditorHost is set. Each IEditorHostBuilder method builds a host with the shared
 * repository, data context builder, messenger and current invoice number options, then makes it
 * the current host. Each host also gets a callback that clears the current host again when the
 * editor closes. SetInvoiceNumberProvider has to be called before any host is created, because
 * reading the options before then throws.
 */
using System;
using System.Reactive.Linq;
using ReactiveUI;
using ZALDERIX.Data;
using ZALDERIX.Services.Repository;
using ZALDERIX.Services.Repository.Queries;
using ZALDERIX.UX.Browse.Invoices.ViewModels;
using ZALDERIX.UX.Browse.Invoices.ViewModels.PrintServices;

namespace ZALDERIX.UX.Root.Invoices.ViewModels;

// This is the root viewmodel for the Invoices root window.
// It's the viewmodel for browsing invoices, with the option to drill down to an editor.
public sealed class InvoicesRootViewModel : UXViewModel, IEditorHostBuilder, IDisposable
{
    public BrowseInvoicesViewModel BrowseInvoicesViewModel { get; }

    public InvoicesRootViewModel(DataContextBuilder dataContextBuilder, IRepositoryMessenger repositoryMessenger, IInvoiceQueryRepository invoiceQueryRepository)
    {
        // The messenger is not kept itself; it is only wrapped in the MessengerContext below.
        if (repositoryMessenger is null)
        {
            throw new ArgumentNullException(nameof(repositoryMessenger));
        }

        DataContextBuilder = dataContextBuilder ?? throw new ArgumentNullException(nameof(dataContextBuilder));
        InvoiceQueryRepository = invoiceQueryRepository ?? throw new ArgumentNullException(nameof(invoiceQueryRepository));

        MessengerContext = new MessengerContext("InvoiceRoot", repositoryMessenger);

        // True while an editor host exists, and false again after OnEditorHostClosed clears it.
        var isReady = this.WhenAnyValue(vm => vm.CurrentEditorHost).Select(h => h is not null);

        BrowseInvoicesViewModel = new BrowseInvoicesViewModel(dataContextBuilder, this, isReady, MessengerContext).DisposeWith(this);
    }

    private InvoiceRootEditorHost? _currentEditorHost;
    public InvoiceRootEditorHost? CurrentEditorHost
    {
        get => _currentEditorHost;
        set => this.RaiseAndSetIfChanged(ref _currentEditorHost, value);
    }

    private DataContextBuilder DataContextBuilder { get; }
    private MessengerContext MessengerContext { get; }
    private IInvoiceQueryRepository InvoiceQueryRepository { get; }

    /// <summary>
    /// Null until SetInvoiceNumberProvider runs; the getter turns that into an exception, so
    /// creating a host before then fails.
    /// </summary>
    private InvoiceNumberProviderOptions? _invoiceNumberProviderOptions;
    private InvoiceNumberProviderOptions InvoiceNumberProviderOptions
    {
        get => _invoiceNumberProviderOptions ?? throw new InvalidOperationException("Invoice number provider has not been set.");
        set => _invoiceNumberProviderOptions = value;
    }

    public void Initialize(Func<int, bool> confirmDelete, IAO44InvoicePrintService ao44InvoicePrintService, ICJA24VoucherPrintService cja24VoucherPrintService, ISF1034VoucherPrintService sf1034VoucherPrintService, IPrivateInvoicePrintService privateInvoicePrintService)
    {
        BrowseInvoicesViewModel.Initialize(confirmDelete, ao44InvoicePrintService, cja24VoucherPrintService, sf1034VoucherPrintService, privateInvoicePrintService);
    }

    public void SetInvoiceNumberProvider(InvoiceNumberProviderOptions invoiceNumberProviderOptions)
    {
        InvoiceNumberProviderOptions = invoiceNumberProviderOptions ?? throw new ArgumentNullException(nameof(invoiceNumberProviderOptions));
    }


    private void OnEditorHostClosed()
    {
        CurrentEditorHost = null;
    }

    private void OnEditorHostLoaded(InvoiceRootEditorHost newHost)
    {
    }

    // this/viewmodel is the inner view, host is outer.
    private THost SetHost<THost>(THost host) where THost : InvoiceRootEditorHost
    {
        // Replaces any previous host without closing it; the browser's ready signal follows this
        // property.
        CurrentEditorHost = host;
        return host;
    }

    EditAO44HostViewModel IEditorHostBuilder.CreateAO44InvoiceHost()
    {
        return SetHost(new EditAO44HostViewModel(InvoiceQueryRepository, MessengerContext, DataContextBuilder, InvoiceNumberProviderOptions, OnEditorHostLoaded, OnEditorHostClosed));
    }

    EditCJA24HostViewModel IEditorHostBuilder.CreateCJA24VoucherHost()
    {
        return SetHost(new EditCJA24HostViewModel(InvoiceQueryRepository, MessengerContext, DataContextBuilder, InvoiceNumberProviderOptions, OnEditorHostLoaded, OnEditorHostClosed));
    }

    EditSF1034HostViewModel IEditorHostBuilder.CreateSF1034VoucherHost()
    {
        return SetHost(new EditSF1034HostViewModel(InvoiceQueryRepository, MessengerContext, DataContextBuilder, InvoiceNumberProviderOptions, OnEditorHostLoaded, OnEditorHostClosed));
    }

    EditPrivateHostViewModel IEditorHostBuilder.CreatePrivateInvoiceHost()
    {
        // This constructor takes the close callback before the loaded callback, with the options
        // last, in a different order from the other three hosts.
        return SetHost(new EditPrivateHostViewModel(InvoiceQueryRepository, MessengerContext, DataContextBuilder, OnEditorHostClosed, OnEditorHostLoaded, InvoiceNumberProviderOptions));
    }

    /// <summary>
    /// Disposal goes through DisposableTracker; the browser view model was attached with
    /// DisposeWith(this) in the constructor.
    /// </summary>
    public void Dispose() => DisposableTracker.Dispose();
}
