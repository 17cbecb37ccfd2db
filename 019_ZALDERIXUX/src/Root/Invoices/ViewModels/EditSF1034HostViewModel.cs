/*
 * Hosts the SF1034 voucher editor. A caller first picks a start mode with LoadNew, LoadExisting or
 * LoadNewFromExisting, which only record the mode and its arguments. The real load runs later,
 * when UIActivate is called. That load builds the inner EditSF1034ViewModel once, then calls the
 * loaded callback on success or the close callback on failure. Close either cancels at once or
 * saves first. Save checks the invoice number against the database through the base class, then
 * pushes an add or update command through the shared MessengerContext.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ReactiveUI;
using ZALDERIX.Data;
using ZALDERIX.Domain;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.Services.Repository;
using ZALDERIX.Services.Repository.Commands;
using ZALDERIX.Services.Repository.Queries;
using ZALDERIX.UX.Edit;
using ZALDERIX.UX.Edit.Invoices.SF1034.ViewModels;
using ZALDERIX.UX.SetUpFederalProfile;

namespace ZALDERIX.UX.Root.Invoices.ViewModels;

public sealed class EditSF1034HostViewModel : InvoiceRootEditorHost
{
    private InitState _initState = InitState.None;
    private EditSF1034ViewModel? _viewModel;
    /// <summary>
    /// Returns null until a load has built the inner view model; code that needs it to exist goes
    /// through GetViewModelOrThrow instead.
    /// </summary>
    public override UXViewModel ViewModel => _viewModel!;
    private bool _uiActivated;

    /// <summary>
    /// Set by LoadExisting and LoadNewFromExisting and read by UIActivate; LoadNew leaves it
    /// untouched.
    /// </summary>
    private int? _loadExistingId;
    private CopyInvoiceOptions? _copyInvoiceOptions;

    public EditSF1034HostViewModel(
        IInvoiceQueryRepository invoiceQueryRepository
        , Services.Repository.MessengerContext messengerContext
        , DataContextBuilder dataContextBuilder
        , InvoiceNumberProviderOptions invoiceNumberProviderOptions
        , Action<EditSF1034HostViewModel> onLoadedAction
        , Action closeAction)
    {
        InvoiceQueryRepository = invoiceQueryRepository ?? throw new ArgumentNullException(nameof(invoiceQueryRepository));
        MessengerContext = messengerContext ?? throw new ArgumentNullException(nameof(messengerContext));
        DataContextBuilder = dataContextBuilder ?? throw new ArgumentNullException(nameof(dataContextBuilder));
        CloseAction = closeAction ?? throw new ArgumentNullException(nameof(closeAction));
        // Unlike the other arguments this one is not null-checked, so a null here only surfaces
        // when a load succeeds and HandleResult invokes it.
        OnLoadedAction = onLoadedAction;
        InvoiceNumberProviderOptions = invoiceNumberProviderOptions ?? throw new ArgumentNullException(nameof(invoiceNumberProviderOptions));
    }

    private EditSF1034ViewModel GetViewModelOrThrow() => _viewModel ?? throw new InvalidOperationException("Viewmodel has not been loaded yet.");

    public UserInteraction<ValidationOptions, bool> QuerySetUpFederalProfile { get; } = new();
    private DataContextBuilder DataContextBuilder { get; }
    private IInvoiceQueryRepository InvoiceQueryRepository { get; }
    private MessengerContext MessengerContext { get; }
    /// <summary>
    /// Derived from the inner view model, so it can only be read after a load: Add for new or
    /// copied vouchers, Edit for existing ones.
    /// </summary>
    private EditorMode Mode => GetViewModelOrThrow().EditorMode;
    private Action CloseAction { get; }
    private Action<EditSF1034HostViewModel> OnLoadedAction { get; }
    private InvoiceNumberProviderOptions InvoiceNumberProviderOptions { get; }

    private EditSF1034ViewModel SetViewModel()
    {
        if (_viewModel is not null)
        {
            throw new InvalidOperationException("Viewmodel has already been set.");
        }

        // Raising the change lets bindings on ViewModel pick up the editor, which was null until
        // now.
        _viewModel = new EditSF1034ViewModel(this, DataContextBuilder);
        this.RaisePropertyChanged(nameof(ViewModel));
        return _viewModel;
    }

    private void EnsureUIActivated()
    {
        if (!_uiActivated)
        {
            throw new InvalidOperationException("UIActivated has not been called yet.");
        }
    }

    private async Task HandleResult(Task<bool> task)
    {
        // An exception thrown by the load is not caught here, so it leaves UIActivate without
        // calling either callback.
        bool success = await task.ConfigureAwait(false);

        if (success)
        {
            OnLoadedAction(this);
        }
        else
        {
            // Close the window, because the load failed.
            CloseAction();
        }
    }

    public override async Task UIActivate()
    {
        if (_uiActivated)
        {
            return;
        }

        // Must be set before the switch, because each Core method checks it through
        // EnsureUIActivated.
        _uiActivated = true; // set here to short-circuit if already called

        // Example: after LoadExisting(42) the state is LoadExisting, so 42 goes to
        // LoadExistingCore; with no earlier Load call the state is None and this throws.
        var task = _initState switch
        {
            InitState.LoadNew => LoadNewCore(),
            InitState.LoadExisting => LoadExistingCore(_loadExistingId!.Value),
            InitState.LoadNewFromExisting => LoadNewFromExistingCore(_loadExistingId!.Value, _copyInvoiceOptions!),
            InitState.None => throw new InvalidOperationException("No init state."),
            _ => throw new EnumCaseNotImplementedException(_initState),
        };

        await HandleResult(task).ConfigureAwait(false);
    }

    // Returns whether it's OK to close.
    public async Task<bool> Close(EditorResult result)
    {
        switch (result)
        {
            case EditorResult.Cancel:
                CloseAction.Invoke();
                return true;
            case EditorResult.Save:
                // If Save declines because of a collision or an unconfirmed low number, the window
                // stays open and false goes back to the caller.
                bool saved = await Save().ConfigureAwait(false);
                if (saved)
                {
                    CloseAction.Invoke();
                    return true;
                }

                return false;
            default: throw new NotImplementedException();
        }
    }

    // ILoadNew methods:
    public override void LoadExisting(int id)
    {
        // Only records the request; nothing is read until UIActivate, and a call made after
        // UIActivate has run does not change what is loaded.
        _initState = InitState.LoadExisting;
        _loadExistingId = id;
    }

    private async Task<bool> LoadExistingCore(int id)
    {
        EnsureUIActivated();

        // A missing invoice throws instead of returning false, so this path does not close the
        // window through HandleResult.
        var model = await InvoiceQueryRepository.GetSF1034(id).ConfigureAwait(false) ?? throw new Exception($"Invoice ID {id} was not found.");
        SetViewModel().Load(EditorMode.Edit, model);
        return true;
    }

    public override void LoadNew()
    {
        _initState = InitState.LoadNew;
    }

    private async Task<bool> LoadNewCore()
    {
        EnsureUIActivated();

        // Without a set-up profile, the user is asked to complete it with the duty district
        // required; declining keeps the editor from opening.
        if(!SetUpFederalProfileService.Instance.ProfileIsSetUp())
        {
            var validationOptions = new ValidationOptions
            {
                RequireDutyDistrict = true,
            };

            if(!QuerySetUpFederalProfile.ViewModelShowDialog(validationOptions))
            {
                // If we're currently missing required fields and we don't fix by the end of the dialog, it's not OK to load the editor.
                return false;
            }
        }

        var newVoucher = await InvoiceQueryRepository.CreateNewSF1034(InvoiceNumberProviderOptions).ConfigureAwait(false);

        // No value from the repository counts as a failed load, which closes the window.
        if(newVoucher.HasValue)
        {
            SetViewModel().Load(EditorMode.Add, newVoucher.Value);
            return true;
        }

        return false;
    }

    public override void LoadNewFromExisting(int id, CopyInvoiceOptions options)
    {
        _initState = InitState.LoadNewFromExisting;
        _loadExistingId = id;
        _copyInvoiceOptions = options;
    }

    private async Task<bool> LoadNewFromExistingCore(int id, CopyInvoiceOptions options)
    {
        EnsureUIActivated();

        // Same profile check as LoadNewCore; the copy then opens in Add mode, so it is saved as a
        // new voucher.
        if (!SetUpFederalProfileService.Instance.ProfileIsSetUp())
        {
            var validationOptions = new ValidationOptions
            {
                RequireDutyDistrict = true,
            };

            if (!QuerySetUpFederalProfile.ViewModelShowDialog(validationOptions))
            {
                // If we're currently missing required fields and we don't fix by the end of the dialog, it's not OK to load the editor.
                return false;
            }
        }

        var invoice = await InvoiceQueryRepository.DuplicateNewSF1034(id, InvoiceNumberProviderOptions, options).ConfigureAwait(false);

        if (invoice.HasValue)
        {
            SetViewModel().Load(EditorMode.Add, invoice.Value);
            return true;
        }

        return false;
    }

    private async Task<bool> Save()
    {
        var model = GetViewModelOrThrow().Master.VoucherModel; // intentional to use master's inner model
        if (model is null)
        {
            throw new InvalidOperationException("Cannot save because inner model was never loaded.");
        }

        using (var dataContext = DataContextBuilder.GetInstance())
        {
            var ctx = dataContext.DbContext;

            // Value throws if the number or id is missing. The checks run inside a data context
            // that is disposed before the command is pushed. Example: adding number 1040 when 1050
            // exists passes the collision check but asks the user to confirm the low number.
            int invoiceNo = model.Header.InvoiceNumber!.Value;
            int invoiceId = model.Id!.Value;

            if (!await VerifyNoCollisions(ctx, invoiceNo, invoiceId, Mode).ConfigureAwait(false)) { return false; }
            if (!await VerifyMaxInvoiceNumber(ctx, invoiceNo, Mode).ConfigureAwait(false)) { return false; }
        }

        // Any mode other than Add is sent as an update.
        if (Mode is EditorMode.Add)
        {
            await MessengerContext.Push(default(CancellationToken), new AddSF1034VoucherCommand(model)).ConfigureAwait(false);
        }
        else
        {
            await MessengerContext.Push(default(CancellationToken), new UpdateSF1034VoucherCommand(model)).ConfigureAwait(false);
        }

        return true;
    }

    private enum InitState { None, LoadNew, LoadExisting, LoadNewFromExisting, }
}
