/*
 * Presents one invoice as a read-only row for browsing. Read-only facades are fed from the
 * document's observables for the invoice number, dates, case, client and money values. The
 * constructor validates the invoice, creates the facades, fixes Id and InvoiceKind, calls Load and
 * then builds the item actions. Load can be called again with a document carrying the same Id to
 * rebind every value. Plaintiff, Defendant and IsInRe are rebound whenever the case title changes,
 * depending on the title's type.
 */
using System;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Reactive.Linq;
using ReactiveUI;
using ZALDERIX.Domain;
using ZALDERIX.Domain.Avalon.DataContracts;
using ZALDERIX.Domain.Models;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.UX.Browse.Invoices.ViewModels.ItemActions;
using ZALDERIX.UX.Editors.Cases.ViewModels;
using ZALDERIX.UX.Editors.Clients.ViewModels;
using ZALDERIX.UX.Editors.Core;
using ZALDERIX.UX.Editors.Core.Models;
using ZALDERIX.UX.FacadeConverters;

namespace ZALDERIX.UX.Browse.Invoices.ViewModels
{
    /// <summary>
    /// Shows the item's Id and Number in the debugger.
    /// </summary>
    [DebuggerDisplay("InvoiceItem {Id} ({" + nameof(Number) + "})")]
    public sealed class InvoiceItemViewModel : UXViewModel
    {
        /// <summary>
        /// Each facade backs one read-only property, and Load binds all of them.
        /// </summary>
        private readonly ReadOnlyPropertyFacade<int> _number;
        private readonly ReadOnlyPropertyFacade<DateTime> _entryDate;
        private readonly ReadOnlyPropertyFacade<DateTime> _orderDate;
        private readonly ReadOnlyPropertyFacade<DateTime?> _deliveryDate;
        private readonly ReadOnlyPropertyFacade<string> _caseNumber;
        private readonly ReadOnlyPropertyFacade<int> _pages;
        private readonly ReadOnlyPropertyFacade<decimal> _amount;
        private readonly ReadOnlyPropertyFacade<decimal> _amountPaid;
        private readonly ReadOnlyPropertyFacade<decimal> _amountDue;
        private readonly ReadOnlyPropertyFacade<string> _name;
        private readonly ReadOnlyPropertyFacade<string> _firmName;
        private readonly ReadOnlyPropertyFacade<string> _cityState;
        private readonly ReadOnlyPropertyFacade<string> _plaintiff;
        private readonly ReadOnlyPropertyFacade<string> _defendant;
        private readonly ReadOnlyPropertyFacade<bool> _isInRe;

        /// <summary>
        /// Holds the current title subscription so the next Load can dispose it; otherwise the
        /// previous document's title changes would keep rewriting the title facades.
        /// </summary>
        private IDisposable _caseHeaderSubscription;

        /// <summary>
        /// Replaced on each Load; the item actions read it through a getter.
        /// </summary>
        public IInvoice Document { get; private set; }

        public int Id { get; }

        /// <summary>
        /// Set once from the first invoice's header; Load does not update it.
        /// </summary>
        public InvoiceKind InvoiceKind { get; }

        public int Number => _number.Value;

        public DateTime EntryDate => _entryDate.Value;

        public DateTime OrderDate => _orderDate.Value;

        public DateTime? DeliveryDate => _deliveryDate.Value;

        public string CaseNumber => _caseNumber.Value;

        public int Pages => _pages.Value;

        public decimal Amount => _amount.Value;

        public decimal AmountPaid => _amountPaid.Value;

        public decimal AmountDue => _amountDue.Value;

        public string Name => _name.Value;

        public string FirmName => _firmName.Value;

        public string CityState => _cityState.Value;

        public string Plaintiff => _plaintiff.Value;

        public string Defendant => _defendant.Value;

        public bool IsInRe => _isInRe.Value;

        public ItemActionViewModel ItemActionViewModel { get; }

        public InvoiceItemViewModel(
            IInvoice invoice,
            ItemActionBuilder itemActionBuilder)
        {
            if (invoice == null)
            {
                throw new ArgumentNullException(nameof(invoice));
            }

            if (itemActionBuilder == null)
            {
                throw new ArgumentNullException(nameof(itemActionBuilder));
            }

            // A zero Id is refused, and Load later requires every document to match this Id, so
            // the item's identity is fixed by the first invoice.
            if (invoice.Id == 0)
            {
                throw new ArgumentException("The invoice ID must not be zero.");
            }

            // The facades must exist before Load binds them to the document.
            _number = this.ReadOnlyPropFacade(vm => vm.Number).SuppressDebugOutput();
            _entryDate = this.ReadOnlyPropFacade(vm => vm.EntryDate).SuppressDebugOutput();
            _orderDate = this.ReadOnlyPropFacade(vm => vm.OrderDate).SuppressDebugOutput();
            _deliveryDate = this.ReadOnlyPropFacade(vm => vm.DeliveryDate).SuppressDebugOutput();
            _caseNumber = this.ReadOnlyPropFacade(vm => vm.CaseNumber).SuppressDebugOutput();
            _pages = this.ReadOnlyPropFacade(vm => vm.Pages).SuppressDebugOutput();
            _amount = this.ReadOnlyPropFacade(vm => vm.Amount).SuppressDebugOutput();
            _amountPaid = this.ReadOnlyPropFacade(vm => vm.AmountPaid).SuppressDebugOutput();
            _amountDue = this.ReadOnlyPropFacade(vm => vm.AmountDue).SuppressDebugOutput();
            _name = this.ReadOnlyPropFacade(vm => vm.Name).SuppressDebugOutput();
            _firmName = this.ReadOnlyPropFacade(vm => vm.FirmName).SuppressDebugOutput();
            _cityState = this.ReadOnlyPropFacade(vm => vm.CityState).SuppressDebugOutput();
            _plaintiff = this.ReadOnlyPropFacade(vm => vm.Plaintiff).SuppressDebugOutput();
            _defendant = this.ReadOnlyPropFacade(vm => vm.Defendant).SuppressDebugOutput();
            _isInRe = this.ReadOnlyPropFacade(vm => vm.IsInRe).SuppressDebugOutput();

            Id = invoice.Id;

            InvoiceKind = MapInvoiceKind(invoice
                .Header
                .InvoiceKind);

            Load(invoice);

            // The builder receives a getter rather than the document, so the actions always see
            // the document from the most recent Load.
            ItemActionViewModel = itemActionBuilder(() => Document);
        }

        /// <summary>
        /// Maps the domain model's kind onto this item's kind. Unlisted values become Unknown
        /// instead of throwing.
        /// </summary>
        private static InvoiceKind MapInvoiceKind(ZALDERIX.Domain.Models.Invoice.InvoiceKind kind)
        {
            switch (kind)
            {
                case ZALDERIX.Domain.Models.Invoice.InvoiceKind.AO44:
                    return InvoiceKind.AO44;

                case ZALDERIX.Domain.Models.Invoice.InvoiceKind.CJA24:
                    return InvoiceKind.CJA24;

                case ZALDERIX.Domain.Models.Invoice.InvoiceKind.SF1034:
                    return InvoiceKind.SF1034;

                case ZALDERIX.Domain.Models.Invoice.InvoiceKind.Private:
                    return InvoiceKind.Private;

                default:
                    return InvoiceKind.Unknown;
            }
        }

        public void Load(IInvoice document)
        {
            // The document must be non-null and must carry the same Id as this item.
            Document = document
                ?? throw new ArgumentNullException(nameof(document));

            if (document.Id != Id)
            {
                throw new ArgumentException(
                    $"The ID of the invoice ({document.Id}) must match the ID of this item ({Id}).");
            }

            var header = document.Header;
            var client = document.Client;
            var caseHeader = document.CaseHeader;
            var pricingPayment = document.PricingPayment;

            // Each facade is fed from the matching observable of the new document's header, case,
            // client or pricing sections.
            header.InvoiceNumber.ToProperty(this, _number);
            header.EntryDate.ToProperty(this, _entryDate);
            header.OrderDate.ToProperty(this, _orderDate);
            header.DeliveryDate.ToProperty(this, _deliveryDate);
            caseHeader.CaseNumber.ToProperty(this, _caseNumber);

            // The previous title subscription is disposed before subscribing to the new document's
            // title.
            _caseHeaderSubscription?.Dispose();

            _caseHeaderSubscription = caseHeader
                .Title
                .Subscribe(title =>
                {
                    // All three title facades are disposed before each rebind, because the two
                    // title types feed them from different sources.
                    _plaintiff.Dispose();
                    _defendant.Dispose();
                    _isInRe.Dispose();

                    // For a plaintiff/defendant title, Plaintiff and Defendant come from the title
                    // and IsInRe is false. For an in-re title, Plaintiff shows the in-re
                    // description, Defendant is null and IsInRe is true. Any other title type
                    // leaves the three facades disposed and unbound.
                    if (title is PlaintiffDefendantCaseTitle pdt)
                    {
                        pdt.Plaintiff.ToProperty(this, _plaintiff);
                        pdt.Defendant.ToProperty(this, _defendant);
                        Observable.Return(false).ToProperty(this, _isInRe);
                    }
                    else if (title is InReCaseTitle irt)
                    {
                        irt.InReDescription.ToProperty(this, _plaintiff);
                        Observable.Return<string>(null).ToProperty(this, _defendant);
                        Observable.Return(true).ToProperty(this, _isInRe);
                    }
                });

            client.Name.ToProperty(this, _name);
            client.FirmName.ToProperty(this, _firmName);
            client.Address.CityStateZip.ToProperty(this, _cityState);
            // Money values are converted to decimal with the default converter. AmountDue is taken
            // from the document's own value rather than computed from Amount and AmountPaid.
            pricingPayment.PricingScheme.Total.ConvertOneWay(MoneyToDecimalFacadeConverter.Default).ToProperty(this, _amount);
            pricingPayment.PaymentScheme.TotalPaid.ConvertOneWay(MoneyToDecimalFacadeConverter.Default).ToProperty(this, _amountPaid);
            pricingPayment.AmountDue.ConvertOneWay(MoneyToDecimalFacadeConverter.Default).ToProperty(this, _amountDue);
            pricingPayment.PricingScheme.PageCount.ToProperty(this, _pages);
        }

        /// <summary>
        /// Builds the actions for a row from a getter that returns the row's current document.
        /// </summary>
        public delegate ItemActionViewModel ItemActionBuilder(Func<IInvoice> getInvoice);
    }
}
