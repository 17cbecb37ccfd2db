/*
 * Hosts the AO44 invoice editor. A caller first picks how to load by calling LoadNew, LoadExisting
 * or LoadNewFromExisting; these only record an InitState and an id. The load itself runs once,
 * when UIActivate is called. UIActivate dispatches to the matching Core method, which fetches or
 * creates the AO44Invoice through the query repository and builds the inner EditAO44ViewModel in
 * Add or Edit mode. A successful load hands the host to OnLoadedAction, and a failed one runs
 * CloseAction. Close either cancels or saves; a save runs the inherited checks against a leased
 * database context and then pushes an add or update command through the messenger.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using DynamicData.Kernel;
using ReactiveUI;
using ZALDERIX.Data;
using ZALDERIX.Domain;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.Services.Repository;
using ZALDERIX.Services.Repository.Commands;
using ZALDERIX.Services.Repository.Queries;
using ZALDERIX.UX.Edit;
using ZALDERIX.UX.Edit.Invoices.AO44.ViewModels;
using ZALDERIX.UX.SetUpFederalProfile;

namespace ZALDERIX.UX.Root.Invoices.ViewModels
{
    public sealed class EditAO44HostViewModel : InvoiceRootEditorHost
    {
        /// <summary>
        /// Created once by SetViewModel during loading and null until then, so Mode and Save throw
        /// before a load has finished.
        /// </summary>
        private EditAO44ViewModel _viewModel;
        /// <summary>
        /// Set by the first UIActivate call; it makes later calls no-ops and lets the Core methods
        /// confirm that they run inside activation.
        /// </summary>
        private bool _uiActivated;
        /// <summary>
        /// Starts as None, so UIActivate throws unless a Load method was called first; if several
        /// are called before activation, the last one wins.
        /// </summary>
        private InitState _initState;
        private CopyInvoiceOptions _copyInvoiceOptions;
        /// <summary>
        /// Holds the source invoice id for LoadExisting and LoadNewFromExisting; UIActivate reads
        /// it with .Value only in those two states.
        /// </summary>
        private int? _loadExistingId;

        /// <summary>
        /// Raised when the federal profile is not set up; the handler's bool answer decides whether
        /// creating the invoice goes on.
        /// </summary>
        public UserInteraction<ValidationOptions, bool> QuerySetUpFederalProfile { get; } = new UserInteraction<ValidationOptions, bool>();

        public override UXViewModel ViewModel => _viewModel;

        private DataContextBuilder DataContextBuilder { get; }
        private IInvoiceQueryRepository InvoiceQueryRepository { get; }
        private MessengerContext MessengerContext { get; }
        /// <summary>
        /// The mode the inner view model was loaded with: Add for new or copied invoices, Edit for
        /// existing ones. It throws if nothing is loaded yet.
        /// </summary>
        private EditorMode Mode => this.GetViewModelOrThrow().EditorMode;
        private Action CloseAction { get; }
        private Action<EditAO44HostViewModel> OnLoadedAction { get; }
        private InvoiceNumberProviderOptions InvoiceNumberProviderOptions { get; }


        public EditAO44HostViewModel(IInvoiceQueryRepository invoiceQueryRepository, MessengerContext messengerContext, DataContextBuilder dataContextBuilder, InvoiceNumberProviderOptions invoiceNumberProviderOptions, Action<EditAO44HostViewModel> onLoadedAction, Action closeAction)
        {
            this.InvoiceQueryRepository = invoiceQueryRepository ?? throw new ArgumentNullException(nameof(invoiceQueryRepository));
            this.MessengerContext = messengerContext ?? throw new ArgumentNullException(nameof(messengerContext));
            this.DataContextBuilder = dataContextBuilder ?? throw new ArgumentNullException(nameof(dataContextBuilder));
            this.CloseAction = closeAction ?? throw new ArgumentNullException(nameof(closeAction));
            this.OnLoadedAction = onLoadedAction;
            this.InvoiceNumberProviderOptions = invoiceNumberProviderOptions ?? throw new ArgumentNullException(nameof(invoiceNumberProviderOptions));
        }

        private EditAO44ViewModel GetViewModelOrThrow() => _viewModel ?? throw new InvalidOperationException("Viewmodel has not been loaded yet.");

        /// <summary>
        /// Allows exactly one view model per host, so a second call throws. Raising PropertyChanged
        /// for ViewModel lets bindings pick up the new editor.
        /// </summary>
        private EditAO44ViewModel SetViewModel()
        {
            if (_viewModel != null)
                throw new InvalidOperationException("Viewmodel has already been set.");

            _viewModel = new EditAO44ViewModel(this, this.DataContextBuilder);
            this.RaisePropertyChanged(nameof(this.ViewModel));
            return _viewModel;
        }

        private enum InitState
        {
            None,
            LoadNew,
            LoadExisting,
            LoadNewFromExisting,
        }

        private void EnsureUIActivated()
        {
            if (!_uiActivated)
                throw new InvalidOperationException("UIActivated has not been called yet.");
        }

        /// <summary>
        /// Turns the load outcome into the host's next step: true passes the host to OnLoadedAction
        /// and false closes it through CloseAction. If the load task faults, the exception
        /// propagates and neither action runs.
        /// </summary>
        private async Task HandleResult(Task<bool> task)
        {
            // Because of ConfigureAwait(false), the code after this await, callbacks included, may
            // run on a thread-pool thread instead of the UI thread.
            var result = await task.ConfigureAwait(false);
            if (result)
            {
                this.OnLoadedAction.Invoke(this);
            }
            else
            {
                this.CloseAction.Invoke();
            }
        }

        public override async Task UIActivate()
        {
            // Ensures the load runs only once per host, even if the view is activated again.
            if (_uiActivated)
                return;

            _uiActivated = true;

            Task<bool> task;

            switch (_initState)
            {
                case InitState.LoadNew:
                    task = LoadNewCore();
                    break;
                case InitState.LoadExisting:
                    // LoadExisting set _loadExistingId before choosing this state, so .Value has a
                    // value here.
                    task = LoadExistingCore(_loadExistingId.Value);
                    break;
                case InitState.LoadNewFromExisting:
                    task = LoadNewFromExistingCore(_loadExistingId.Value, _copyInvoiceOptions);
                    break;
                // Reached when UIActivate runs before any Load method was called.
                case InitState.None:
                    throw new InvalidOperationException("No init state.");
                default:
                    throw new EnumCaseNotImplementedException(_initState);
            }

            await HandleResult(task).ConfigureAwait(false);
        }

        /// <summary>
        /// Returns whether the editor closed. Cancel closes at once and returns true. Save closes
        /// only if Save succeeds; otherwise it returns false and leaves the editor open. Any other
        /// EditorResult throws.
        /// </summary>
        public async Task<bool> Close(EditorResult result)
        {
            switch (result)
            {
                case EditorResult.Cancel:
                    this.CloseAction.Invoke();
                    return true;

                case EditorResult.Save:
                    var saved = await Save().ConfigureAwait(false);
                    if (saved)
                    {
                        this.CloseAction.Invoke();
                        return true;
                    }
                    else
                    {
                        return false;
                    }

                default:
                    throw new EnumCaseNotImplementedException(result);
            }
        }

        /// <summary>
        /// Validates and then persists the edited invoice; it returns false without persisting when
        /// either check fails.
        /// </summary>
        private async Task<bool> Save()
        {
            AO44Invoice model = this.GetViewModelOrThrow().Master.InvoiceModel
                ?? throw new InvalidOperationException($"Cannot save because inner model was never loaded.");

            // The leased context serves only the two checks and is disposed before the command is
            // pushed.
            using (DataContext lease = this.DataContextBuilder.GetInstance())
            {
                Context context = lease.DbContext;
                int invoiceNo = model.Header.InvoiceNumber.Value;
                int id = model.Id.Value;

                // Both inherited checks also receive the editor mode. A false result from either
                // aborts the save before any command is sent.
                if (!await VerifyNoCollisions(context, invoiceNo, id, this.Mode).ConfigureAwait(false))
                    return false;

                if (!await VerifyMaxInvoiceNumber(context, invoiceNo, this.Mode).ConfigureAwait(false))
                    return false;
            }

            // New and copied invoices are added; invoices opened through LoadExisting are updated.
            if (this.Mode == EditorMode.Add)
            {
                // Passing default(CancellationToken) means this push cannot be cancelled from
                // here.
                await this.MessengerContext.Push(default(CancellationToken), new AddAO44InvoiceCommand(model)).ConfigureAwait(false);
            }
            else
            {
                await this.MessengerContext.Push(default(CancellationToken), new UpdateAO44InvoiceCommand(model)).ConfigureAwait(false);
            }

            return true;
        }

        /// <summary>
        /// Only records the request; the invoice is created when UIActivate runs.
        /// </summary>
        public override void LoadNew()
        {
            _initState = InitState.LoadNew;
        }

        private async Task<bool> LoadNewCore()
        {
            // Throws if called outside UIActivate, because _uiActivated is set before the
            // dispatch.
            this.EnsureUIActivated();

            // A new AO44 invoice needs a federal profile with a duty district. If none is set up,
            // the user is asked, and a false answer ends loading so that HandleResult closes the
            // host.
            if (!SetUpFederalProfileService.Instance.ProfileIsSetUp())
            {
                var needsSetup = this.QuerySetUpFederalProfile.ViewModelShowDialog(new ValidationOptions
                {
                    RequireDutyDistrict = true
                });

                if (!needsSetup)
                    return false;
            }

            // An empty Optional means no invoice was created; returning false then closes the
            // host.
            Optional<AO44Invoice> result = await this.InvoiceQueryRepository.CreateNewAO44(this.InvoiceNumberProviderOptions).ConfigureAwait(false);

            if (result.HasValue)
            {
                // Add mode makes a later Save push an AddAO44InvoiceCommand.
                this.SetViewModel().Load(EditorMode.Add, result.Value);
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

        /// <summary>
        /// Uses the same profile gate as LoadNewCore, but duplicates invoice id according to
        /// options. The copy is loaded in Add mode, so saving creates a separate invoice.
        /// </summary>
        private async Task<bool> LoadNewFromExistingCore(int id, CopyInvoiceOptions options)
        {
            this.EnsureUIActivated();

            if (!SetUpFederalProfileService.Instance.ProfileIsSetUp())
            {
                var needsSetup = this.QuerySetUpFederalProfile.ViewModelShowDialog(new ValidationOptions
                {
                    RequireDutyDistrict = true
                });

                if (!needsSetup)
                    return false;
            }

            Optional<AO44Invoice> result = await this.InvoiceQueryRepository.DuplicateNewAO44(id, this.InvoiceNumberProviderOptions, options).ConfigureAwait(false);

            if (result.HasValue)
            {
                this.SetViewModel().Load(EditorMode.Add, result.Value);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only records the id; the lookup happens when UIActivate runs.
        /// </summary>
        public override void LoadExisting(int existingId)
        {
            _initState = InitState.LoadExisting;
            _loadExistingId = existingId;
        }

        private async Task<bool> LoadExistingCore(int existingId)
        {
            this.EnsureUIActivated();

            // A missing invoice throws instead of returning false, so UIActivate faults and
            // neither OnLoadedAction nor CloseAction is invoked.
            AO44Invoice invoice = await this.InvoiceQueryRepository.GetAO44(existingId).ConfigureAwait(false)
                ?? throw new Exception($"Invoice ID {existingId} was not found.");

            // Edit mode makes Save push an UpdateAO44InvoiceCommand.
            this.SetViewModel().Load(EditorMode.Edit, invoice);

            return true;
        }
    }
}
