/*
 * Backs the print-preparation screen for an AO44 invoice: the constructor seeds the editable
 * properties from the stored invoice options, and change notifications keep the signature text in
 * step with the use-signature toggle. When rendering runs, the current property values, the chosen
 * signature date and the tax identifier are combined with a contact looked up through a
 * short-lived data context into an invoice view model, which becomes the report that is then
 * rendered.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;

using ReactiveUI;

using ZALDERIX.Domain.Models.Settings.Invoices;

using ZALDERIX.ReportGen;
using ZALDERIX.ReportGen.Templates.Invoice.AO44.ViewModels;

namespace ZALDERIX.UX.Print.Invoices.AO44.ViewModels
{
    public class PrepareAO44InvoiceViewModel : PrepareReportViewModel<AO44InvoiceReport>
    {
        public bool UseSignature
        {
            get => _useSignature;
            set => this.RaiseAndSetIfChanged(ref _useSignature, value);
        }
        private bool _useSignature;
        public string Signature
        {
            get => _signature;
            set => this.RaiseAndSetIfChanged(ref _signature, value);
        }
        private string _signature;
        public InvoiceSignatureDate InvoiceSignatureDate
        {
            get => _invoiceSignatureDate;
            set => this.RaiseAndSetIfChanged(ref _invoiceSignatureDate, value);
        }
        private InvoiceSignatureDate _invoiceSignatureDate;
        public bool OmitPhone
        {
            get => _omitPhone;
            set => this.RaiseAndSetIfChanged(ref _omitPhone, value);
        }
        private bool _omitPhone;
        public bool OmitEmail
        {
            get => _omitEmail;
            set => this.RaiseAndSetIfChanged(ref _omitEmail, value);
        }
        private bool _omitEmail;
        public bool OmitTaxId
        {
            get => _omitTaxId;
            set => this.RaiseAndSetIfChanged(ref _omitTaxId, value);
        }
        private bool _omitTaxId;
        public bool ShowAllRates
        {
            get => _showAllRates;
            set => this.RaiseAndSetIfChanged(ref _showAllRates, value);
        }
        private bool _showAllRates;
        private ReportServices Services { get; }
        private PrepareAO44InvoiceOptions PrepareOptions { get; }
        private string DefaultSignature { get; }
        public AddressKind AddressKind
        {
            get => _addressKind;
            set => this.RaiseAndSetIfChanged(ref _addressKind, value);
        }
        private AddressKind _addressKind;

        /// <summary>
        /// The null check on options is done inline because the base constructor call runs before
        /// this body and already dereferences options for its DataContextBuilder.
        /// </summary>
        public PrepareAO44InvoiceViewModel(ReportServices services, PrepareAO44InvoiceOptions options)
            : base((options ?? throw new ArgumentNullException(nameof(options))).DataContextBuilder)
        {
            Services = services ?? throw new ArgumentNullException(nameof(services));
            PrepareOptions = options;

            var invoiceOptions = options.InvoiceOptions;
            DefaultSignature = invoiceOptions.SignatureOptions.Signature.Value;
            AddressKind = invoiceOptions.AddressKind.Value;
            ShowAllRates = invoiceOptions.ShowAllPageRates.Value;
            InvoiceSignatureDate = invoiceOptions.SignatureOptions.SignatureDateKind.Value.ToInvoiceSignatureDate();
            // DefaultSignature must be assigned before this line; an empty or null stored
            // signature starts with the signature switched off.
            UseSignature = !string.IsNullOrEmpty(DefaultSignature);

            // WhenAnyValue emits the current value on subscription, so Signature is set right
            // away; afterwards, turning the switch off clears it and turning it on restores the
            // stored default, replacing any edited text.
            this.WhenAnyValue(vm => vm.UseSignature)
                .Select(GetSignature)
                .Subscribe(ApplySignature);
        }

        protected override async Task RenderInternal(CancellationToken ct)
        {
            // An unrecognised setting yields no date, as does DeliveryDate when the invoice has no
            // delivery date.
            DateTime? sigDate =
                InvoiceSignatureDate switch
                {
                    InvoiceSignatureDate.Invoice => PrepareOptions.Invoice.Header.EntryDate.Value,
                    InvoiceSignatureDate.Today => DateTime.Today,
                    InvoiceSignatureDate.DeliveryDate => PrepareOptions.Invoice.Header.DeliveryDate.Value ?? default(DateTime?),
                    _ => default(DateTime?)
                };

            // None and any unrecognised kind both produce an empty string rather than null.
            var taxId =
                PrepareOptions.InvoiceOptions.TaxIdKind.Value switch
                {
                    AO44TaxIdKind.None => string.Empty,
                    AO44TaxIdKind.SSN => PrepareOptions.TaxIdentifiers.SSN.Value,
                    AO44TaxIdKind.EIN => PrepareOptions.TaxIdentifiers.EIN.Value,
                    _ => string.Empty
                };

            AO44InvoiceViewModel vm;
            // The context is disposed as soon as the view model is built, so the contact must be
            // resolved inside this block.
            using (var context = PrepareOptions.DataContextBuilder.GetInstance())
            {
                vm = new AO44InvoiceViewModel(PrepareOptions.Invoice, Common.GetContactFromAddressKind(context.RoamingContext, AddressKind),
                    PrepareOptions.FederalDistrictInformation, taxId, Signature, sigDate,
                    OmitPhone, OmitEmail, OmitTaxId, ShowAllRates);
            }

            // Report is assigned before Render is awaited, so the property already refers to the
            // new report even if rendering throws or is cancelled.
            Report = new AO44InvoiceReport(Services, vm);

            await Report.Render(ct);
        }

        /// <summary>
        /// Maps the toggle to the text that ApplySignature stores: true gives DefaultSignature and
        /// false gives an empty string.
        /// </summary>
        private string GetSignature(bool useSig)
            => ((useSig) ? (DefaultSignature) : (string.Empty));
        
        private void ApplySignature(string sig)
            => (Signature) = (sig);

    }
}
