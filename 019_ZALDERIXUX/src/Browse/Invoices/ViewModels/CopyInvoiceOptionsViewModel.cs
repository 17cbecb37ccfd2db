/*
 * Backs a dialog for copying an invoice, holding five bool flags for which parts of the source
 * invoice to carry into the copy. Each flag property reads and writes a property facade, and each
 * facade observes the matching member of one shared CopyInvoiceOptions object. The load-defaults,
 * set-all and clear-all commands act directly on that options object. DuplicateCommand requests
 * the view to close, then builds an editor host for the chosen InvoiceKind and loads a new invoice
 * from the selected one with the current options.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using ReactiveUI;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.UX.Root.Invoices.ViewModels;

namespace ZALDERIX.UX.Browse.Invoices.ViewModels
{
    public sealed class CopyInvoiceOptionsViewModel : UXViewModel, IHasCloseViewBehavior
    {
        private InvoiceKind _invoiceKind;
        private readonly PropertyFacade<bool> _orderDate;
        private readonly PropertyFacade<bool> _deliveryDate;
        private readonly PropertyFacade<bool> _caseInfo;
        private readonly PropertyFacade<bool> _transcriptDescription;
        private readonly PropertyFacade<bool> _client;
        /// <summary>
        /// The one options object shared by the flag facades, the three bulk commands and
        /// DuplicateCommand.
        /// </summary>
        private readonly CopyInvoiceOptions _options;

        public InvoiceKind InvoiceKind
        {
            get => _invoiceKind;
            set => this.RaiseAndSetIfChanged(ref _invoiceKind, value);
        }

        public bool OrderDate
        {
            get => _orderDate.Value;
            set => _orderDate.Value = value;
        }

        public bool DeliveryDate
        {
            get => _deliveryDate.Value;
            set => _deliveryDate.Value = value;
        }

        public bool CaseInfo
        {
            get => _caseInfo.Value;
            set => _caseInfo.Value = value;
        }

        public bool TranscriptDescription
        {
            get => _transcriptDescription.Value;
            set => _transcriptDescription.Value = value;
        }

        public bool Client
        {
            get => _client.Value;
            set => _client.Value = value;
        }

        public ReactiveCommand<Unit, Unit> LoadDefaultsCommand { get; }

        public ReactiveCommand<Unit, Unit> SetAllCommand { get; }

        public ReactiveCommand<Unit, Unit> ClearAllCommand { get; }

        public ReactiveCommand<Unit, Unit> DuplicateCommand { get; }

        public ReactiveCommand<Unit, Unit> CancelCommand { get; }

        public CloseViewBehavior CloseViewBehavior { get; } = new CloseViewBehavior();

        public CopyInvoiceOptionsViewModel(
            IEditorHostBuilder locator,
            Func<int> getSelectedInvoiceId)
        {
            // The locator is only used later inside DuplicateCommand, so it is checked here rather
            // than failing when the user duplicates.
            if (locator == null)
            {
                throw new ArgumentNullException(nameof(locator));
            }

            // Starting at AO44 means canDuplicate is true from the outset, so DuplicateCommand is
            // enabled immediately.
            InvoiceKind = InvoiceKind.AO44;

            // The facades must exist before the Observe calls below tie them to the options
            // object.
            _orderDate = this.PropFacade(vm => vm.OrderDate).SuppressDebugOutput();
            _deliveryDate = this.PropFacade(vm => vm.DeliveryDate).SuppressDebugOutput();
            _caseInfo = this.PropFacade(vm => vm.CaseInfo).SuppressDebugOutput();
            _transcriptDescription = this.PropFacade(vm => vm.TranscriptDescription).SuppressDebugOutput();
            _client = this.PropFacade(vm => vm.Client).SuppressDebugOutput();

            _options = new CopyInvoiceOptions();

            _orderDate.Observe(_options.OrderDate);
            _deliveryDate.Observe(_options.DeliveryDate);
            _caseInfo.Observe(_options.CaseInfo);
            _transcriptDescription.Observe(_options.TranscriptDescription);
            _client.Observe(_options.Client);

            LoadDefaultsCommand = ReactiveCommand.Create(() => _options.UseDefaults());
            SetAllCommand = ReactiveCommand.Create(() => _options.SetAll());
            ClearAllCommand = ReactiveCommand.Create(() => _options.ClearAll());

            // Cancelling only asks the close behavior to close the view; the options are left as
            // they are.
            CancelCommand = ReactiveCommand.Create(CloseViewBehavior.ViewModelTryPerformClose);

            // DuplicateCommand stays disabled whenever InvoiceKind is Unknown, which also keeps
            // CreateHost from throwing for that kind.
            var canDuplicate = this
                .WhenAnyValue(vm => vm.InvoiceKind)
                .Select(k => k != InvoiceKind.Unknown);

            DuplicateCommand = ReactiveCommand.Create(() =>
            {
                // The close request comes before the host is created, so the dialog is dismissed
                // even if host creation or loading throws.
                CloseViewBehavior.ViewModelTryPerformClose();

                // getSelectedInvoiceId is called at execution time, not at construction, so the
                // copy uses whichever invoice is selected when the command runs.
                locator
                    .CreateHost(InvoiceKind)
                    .LoadNewFromExisting(getSelectedInvoiceId(), _options);
            }, canDuplicate);
        }
    }

}
