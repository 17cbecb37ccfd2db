using System.Reactive;
using ReactiveUI;
using System;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ZALDERIX.Data;
using ZALDERIX.UX.Browse.Invoices.ViewModels.Filter;
using ZALDERIX.UX.Browse.Invoices.ViewModels.ItemActions;

namespace ZALDERIX.UX.Browse.Invoices.ViewModels
{
  /// <summary>
  /// Toolbar state for the invoice browser. The four add commands and IsEnabled follow whether a
  /// child editor is open. Item actions follow the selected invoice, and their enabled state
  /// follows the busy stream.
  /// </summary>
  public sealed class ToolbarViewModel : UXViewModel
  {
    // MVVM PROPERTIES

    private bool _isEnabled;
    public bool IsEnabled
    {
      get => _isEnabled;
      private set => this.RaiseAndSetIfChanged(ref _isEnabled, value);
    }

    // COMMANDS

    public ReactiveCommand<Unit, Unit> AddAO44InvoiceCommand { get; }
    public ReactiveCommand<Unit, Unit> AddCJA24VoucherCommand { get; }
    public ReactiveCommand<Unit, Unit> AddSF1034VoucherCommand { get; }
    public ReactiveCommand<Unit, Unit> AddPrivateInvoiceCommand { get; }

    // READ-ONLY PROPERTIES

    public FilterViewModel FilterViewModel { get; }

    /// <summary>
    /// Follows the selected invoice's action view model and becomes null when no invoice is
    /// selected.
    /// </summary>
    private ItemActionViewModel _selectedActionViewModel;
    public ItemActionViewModel SelectedActionViewModel
    {
      get => _selectedActionViewModel;
      private set => this.RaiseAndSetIfChanged(ref _selectedActionViewModel, value);
    }

    /// <summary>
    /// Inverse of the busy stream: actions are disabled while busy is true.
    /// </summary>
    private bool _itemActionIsEnabled;
    public bool ItemActionIsEnabled
    {
      get => _itemActionIsEnabled;
      private set => this.RaiseAndSetIfChanged(ref _itemActionIsEnabled, value);
    }
    
    // METHODS

    private IEditorHostBuilder EditorHostLocator { get; }

    public ToolbarViewModel(IEditorHostBuilder editorHostLocator, DataContextBuilder dataContextBuilder, IObservable<bool> childOpen, IObservable<bool> isBusy, IObservable<InvoiceItemViewModel> selectedInvoice)
    {
      if (dataContextBuilder is null) throw new ArgumentNullException(nameof(dataContextBuilder));
      if (childOpen is null) throw new ArgumentNullException(nameof(childOpen));
      if (selectedInvoice is null) throw new ArgumentNullException(nameof(selectedInvoice));

      // The filter view model is built here, but its settings load only when InitializeSettings is
      // called.
      FilterViewModel = new FilterViewModel(dataContextBuilder);
      EditorHostLocator = editorHostLocator ?? throw new ArgumentNullException(nameof(editorHostLocator));

      selectedInvoice.Select(si => si?.ItemActionViewModel)
        .Subscribe(vm => { SelectedActionViewModel = vm; });

      isBusy.Subscribe(busy => { ItemActionIsEnabled = !busy; });

      // Open and closed are inverted once and shared by IsEnabled and all four add commands.
      var childClosed = childOpen.Select(d => !d);
      childClosed.Subscribe(no => { IsEnabled = no; });

      // Each add command can run only while no child editor is open.
      AddAO44InvoiceCommand = ReactiveCommand.Create(execute: AddAO44Invoice, canExecute: childClosed);
      AddCJA24VoucherCommand = ReactiveCommand.Create(execute: AddCJA24Voucher, canExecute: childClosed);
      AddSF1034VoucherCommand = ReactiveCommand.Create(execute: AddSF1034Voucher, canExecute: childClosed);
      AddPrivateInvoiceCommand = ReactiveCommand.Create(execute: AddPrivateInvoice, canExecute: childClosed);
    }
    
    /// <summary>
    /// Returns the filter's settings task so the caller can await it.
    /// </summary>
    public Task InitializeSettings()
    {
      return FilterViewModel.InitializeSettings();
    }

    /// <summary>
    /// Each invocation creates a new editor host from the builder and loads a new, empty document
    /// into it.
    /// </summary>
    private void AddAO44Invoice() => EditorHostLocator.CreateAO44InvoiceHost().LoadNew();
    private void AddCJA24Voucher() => EditorHostLocator.CreateCJA24VoucherHost().LoadNew();
    private void AddSF1034Voucher() => EditorHostLocator.CreateSF1034VoucherHost().LoadNew();
    private void AddPrivateInvoice() => EditorHostLocator.CreatePrivateInvoiceHost().LoadNew();
  }
}
