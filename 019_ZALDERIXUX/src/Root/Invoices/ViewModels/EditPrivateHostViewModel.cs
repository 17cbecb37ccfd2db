/*
 * Hosts the private-invoice editor through the same deferred-load pattern as the other invoice
 * hosts. LoadNew, LoadExisting and LoadNewFromExisting only store the request, and UIActivate
 * performs it once by loading or creating a PrivateInvoice through the query repository. It then
 * builds one EditPrivateViewModel in Add or Edit mode. Unlike the AO44 and CJA24 hosts, it asks
 * nothing about a federal profile. Close cancels or saves, and saving runs the inherited number
 * checks on a leased context before pushing an add or update command.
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
using ZALDERIX.Domain.Models.Invoice.Private;
using ZALDERIX.Services.Repository;
using ZALDERIX.Services.Repository.Commands;
using ZALDERIX.Services.Repository.Queries;
using ZALDERIX.UX.Edit;
using ZALDERIX.UX.Edit.Invoices.Private.ViewModels;

namespace ZALDERIX.UX.Root.Invoices.ViewModels
{
    public sealed class EditPrivateHostViewModel : InvoiceRootEditorHost
    {
        /// <summary>
        /// Null until SetViewModel runs during loading; Mode and Save throw while it is null.
        /// </summary>
        private EditPrivateViewModel _viewModel;
        /// <summary>
        /// Becomes true on the first UIActivate, after which activation returns immediately.
        /// </summary>
        private bool _uiActivated;
        /// <summary>
        /// Left at None if no Load method is called, which makes UIActivate throw.
        /// </summary>
        private InitState _initState;
        private CopyInvoiceOptions _copyInvoiceOptions;
        /// <summary>
        /// The id used by LoadExisting and LoadNewFromExisting; UIActivate reads .Value only in
        /// those states.
        /// </summary>
        private int? _loadExistingId;

        public override UXViewModel ViewModel => _viewModel;

        private DataContextBuilder DataContextBuilder { get; }
        private IInvoiceQueryRepository InvoiceQueryRepository { get; }
        private MessengerContext MessengerContext { get; }
        /// <summary>
        /// Add for new or copied invoices, Edit for loaded ones; it decides which command Save
        /// pushes.
        /// </summary>
        private EditorMode Mode => this.GetViewModelOrThrow().EditorMode;
        private Action CloseAction { get; }
        private Action<EditPrivateHostViewModel> OnLoadedAction { get; }
        private InvoiceNumberProviderOptions InvoiceNumberProviderOptions { get; }


        /// <summary>
        /// Here closeAction comes before onLoadedAction, the reverse of the AO44 and CJA24 host
        /// constructors, so callers must pass them in this order.
        /// </summary>
        public EditPrivateHostViewModel(
            IInvoiceQueryRepository invoiceQueryRepository, 
            MessengerContext messengerContext, 
            DataContextBuilder dataContextBuilder, 
            Action closeAction, 
            Action<EditPrivateHostViewModel> onLoadedAction, 
            InvoiceNumberProviderOptions invoiceNumberProviderOptions)
        {
            this.DataContextBuilder = dataContextBuilder ?? throw new ArgumentNullException(nameof(dataContextBuilder));
            this.InvoiceQueryRepository = invoiceQueryRepository ?? throw new ArgumentNullException(nameof(invoiceQueryRepository));
            this.MessengerContext = messengerContext ?? throw new ArgumentNullException(nameof(messengerContext));
            this.CloseAction = closeAction ?? throw new ArgumentNullException(nameof(closeAction));
            this.OnLoadedAction = onLoadedAction;
            this.InvoiceNumberProviderOptions = invoiceNumberProviderOptions ?? throw new ArgumentNullException(nameof(invoiceNumberProviderOptions));
        }

        private EditPrivateViewModel GetViewModelOrThrow() => _viewModel ?? throw new InvalidOperationException("Viewmodel has not been loaded yet.");

        /// <summary>
        /// Only one inner view model may exist; a second call throws. The property-changed
        /// notification lets bindings show the editor.
        /// </summary>
        private EditPrivateViewModel SetViewModel()
        {
            if (_viewModel != null)
                throw new InvalidOperationException("Viewmodel has already been set.");

            _viewModel = new EditPrivateViewModel(this, this.DataContextBuilder);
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
        /// A true load result passes the host to OnLoadedAction and false closes it; if the load
        /// throws, neither runs.
        /// </summary>
        private async Task HandleResult(Task<bool> task)
        {
            // ConfigureAwait(false) lets the remaining code and callbacks run on a thread-pool
            // thread.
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
            // Guards against a second load, which would also fail in SetViewModel.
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
                    task = LoadExistingCore(_loadExistingId.Value);
                    break;
                case InitState.LoadNewFromExisting:
                    task = LoadNewFromExistingCore(_loadExistingId.Value, _copyInvoiceOptions);
                    break;
                // Activation without a prior Load call.
                case InitState.None:
                    throw new InvalidOperationException("No init state.");
                default:
                    throw new EnumCaseNotImplementedException(_initState);
            }

            await HandleResult(task).ConfigureAwait(false);
        }

        /// <summary>
        /// Returns true when the editor closed. A Save whose checks fail returns false and keeps
        /// the editor open; unhandled results throw.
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

        public override void LoadExisting(int id)
        {
            _initState = InitState.LoadExisting;
            _loadExistingId = id;
        }

        private async Task<bool> LoadExistingCore(int id)
        {
            // Throws unless called from within UIActivate.
            this.EnsureUIActivated();

            // A missing invoice throws with its id, so UIActivate faults instead of closing the
            // host.
            var item = await this.InvoiceQueryRepository.GetPrivate(id).ConfigureAwait(false)
                ?? throw new Exception($"Invoice ID {id} was not found.");

            // Edit mode makes Save push UpdatePrivateInvoiceCommand.
            this.SetViewModel().Load(EditorMode.Edit, item);

            return true;
        }

        public override void LoadNew()
        {
            _initState = InitState.LoadNew;
        }

        private async Task<bool> LoadNewCore()
        {
            this.EnsureUIActivated();

            // No profile prompt here: creation goes straight to the repository, and an empty
            // Optional returns false so the host closes.
            Optional<PrivateInvoice> result = await this.InvoiceQueryRepository.CreateNewPrivate(this.InvoiceNumberProviderOptions).ConfigureAwait(false);

            if (result.HasValue)
            {
                // Add mode makes Save push AddPrivateInvoiceCommand.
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

        private async Task<bool> LoadNewFromExistingCore(int id, CopyInvoiceOptions options)
        {
            this.EnsureUIActivated();
            
            // Duplicates invoice id according to options; the copy is loaded in Add mode, so
            // saving creates a new invoice.
            Optional<PrivateInvoice> result = await this.InvoiceQueryRepository.DuplicateNewPrivate(id, this.InvoiceNumberProviderOptions, options).ConfigureAwait(false);

            if (result.HasValue)
            {
                this.SetViewModel().Load(EditorMode.Add, result.Value);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Persists the edited invoice only if both inherited checks pass, and returns whether a
        /// command was pushed.
        /// </summary>
        private async Task<bool> Save()
        {
            // A null Master.InvoiceModel means loading never produced a model to save.
            PrivateInvoice model = this.GetViewModelOrThrow().Master.InvoiceModel
                ?? throw new InvalidOperationException($"Cannot save because inner model was never loaded.");

            // The lease lives only for the checks and is released before the command is sent.
            using (DataContext lease = this.DataContextBuilder.GetInstance())
            {
                Context context = lease.DbContext;
                int invoiceNo = model.Header.InvoiceNumber.Value;
                int id = model.Id.Value;

                // Both checks take the invoice number, id and mode; a false result from either
                // ends the save.
                if (!await VerifyNoCollisions(context, invoiceNo, id, this.Mode).ConfigureAwait(false))
                    return false;

                if (!await VerifyMaxInvoiceNumber(context, invoiceNo, this.Mode).ConfigureAwait(false))
                    return false;
            }

            if (this.Mode == EditorMode.Add)
            {
                // Pushed with the default CancellationToken, so it cannot be cancelled from here.
                await this.MessengerContext.Push(default(CancellationToken), new AddPrivateInvoiceCommand(model)).ConfigureAwait(false);
            }
            else
            {
                await this.MessengerContext.Push(default(CancellationToken), new UpdatePrivateInvoiceCommand(model)).ConfigureAwait(false);
            }

            return true;
        }
    }
}
