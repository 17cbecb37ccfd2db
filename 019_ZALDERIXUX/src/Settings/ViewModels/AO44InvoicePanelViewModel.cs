/*
 * Exposes the AO44 invoice default settings as bindable properties on a settings panel. Each
 * property is backed by a facade. The constructor creates the facades and the `Load` method
 * connects each one to a value on the `AO44InvoiceOptions` model read from the persistence store.
 * `Save` writes that same model object back to the store and copies nothing from the properties
 * itself. `Load` must therefore run before `Save`. The address kind is also forwarded to the
 * shared contact preview as it changes.
 */
using System;

using ReactiveUI;

using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.Domain.Models.Settings.Invoices;
using ZALDERIX.Data.PersistenceStores;

namespace ZALDERIX.UX.Settings.ViewModels
{
    public class AO44InvoicePanelViewModel
        : SettingsPanelViewModel
    {
        #region Properties

        private readonly PropertyFacade<AddressKind> _addressKind;
        public AddressKind AddressKind
        {
            get => _addressKind.Value;
            set => _addressKind.Value = value;
        }

        private readonly PropertyFacade<AO44TaxIdKind> _taxIdKind;
        public AO44TaxIdKind TaxIdKind
        {
            get => _taxIdKind.Value;
            set => _taxIdKind.Value = value;
        }

        private readonly PropertyFacade<bool> _showAllPageRates;
        public bool ShowAllPageRates
        {
            get => _showAllPageRates.Value;
            set => _showAllPageRates.Value = value;
        }

        private readonly PropertyFacade<CaseKind> _caseKind;
        public CaseKind CaseKind
        {
            get => _caseKind.Value;
            set => _caseKind.Value = value;
        }

        private readonly PropertyFacade<string> _signature;
        public string Signature
        {
            get => _signature.Value;
            set => _signature.Value = value;
        }

        private readonly PropertyFacade<SignatureDateKind> _signatureDateKind;
        public SignatureDateKind SignatureDateKind
        {
            get => _signatureDateKind.Value;
            set => _signatureDateKind.Value = value;
        }

        private readonly PropertyFacade<string> _transcriptDescription;
        public string TranscriptDescription
        {
            get => _transcriptDescription.Value;
            set => _transcriptDescription.Value = value;
        }

        private readonly PropertyFacade<decimal> _taxRate;
        public decimal TaxRate
        {
            get => _taxRate.Value;
            set => _taxRate.Value = value;
        }

        private readonly PropertyFacade<TaxRoundingMethod> _taxRoundingMethod;
        public TaxRoundingMethod TaxRoundingMethod
        {
            get => _taxRoundingMethod.Value;
            set => _taxRoundingMethod.Value = value;
        }

        /// <summary>
        /// Shared preview object whose `AddressKind` follows this panel's `AddressKind` through the
        /// subscription set up in the constructor.
        /// </summary>
        public ContactPreviewManager ContactPreviewManager { get; }

        #endregion Properties

        /// <summary>
        /// Both source and sink of the model. `Load` reads from it and `Save` writes to it.
        /// </summary>
        private readonly IPersistenceStore<AO44InvoiceOptions> _ao44InvoiceOptionsPersistenceStore;

        #region Constructors and Destructor
        public AO44InvoicePanelViewModel(IPersistenceStore<AO44InvoiceOptions> ao44InvoiceOptionsPersistenceStore, ContactPreviewManager contactPreviewManager)
            : base(null, "AO44 Invoice Defaults")
        {
            _ao44InvoiceOptionsPersistenceStore = ao44InvoiceOptionsPersistenceStore ?? throw new ArgumentNullException(nameof(ao44InvoiceOptionsPersistenceStore));

            ContactPreviewManager = contactPreviewManager ?? throw new ArgumentNullException(nameof(contactPreviewManager));

            // Every facade is created before the `WhenAnyValue` subscription below, because that
            // subscription reads `AddressKind` at once, and `AddressKind` reads
            // `_addressKind.Value`. If the field were still null, that read would throw.
            _addressKind = this.PropFacade(vm => vm.AddressKind);
            _caseKind = this.PropFacade(vm => vm.CaseKind);
            _taxIdKind = this.PropFacade(vm => vm.TaxIdKind);
            _showAllPageRates = this.PropFacade(vm => vm.ShowAllPageRates);
            _signature = this.PropFacade(vm => vm.Signature);
            _signatureDateKind = this.PropFacade(vm => vm.SignatureDateKind);
            _transcriptDescription = this.PropFacade(vm => vm.TranscriptDescription);
            _taxRate = this.PropFacade(vm => vm.TaxRate);
            _taxRoundingMethod = this.PropFacade(vm => vm.TaxRoundingMethod);

            // `WhenAnyValue` emits the current value on subscription and then every later change.
            // The preview therefore gets the initial address kind right away and stays in step
            // afterwards.
            this.WhenAnyValue(vm => vm.AddressKind)
                .Subscribe(kind => ContactPreviewManager.AddressKind = kind);
        }
        #endregion Constructors and Destructor

        /// <summary>
        /// Null at runtime until `Load` assigns it, despite the `default!` initializer. `Save`
        /// checks for this case.
        /// </summary>
        private AO44InvoiceOptions Model { get; set; } = default!;

        /// <summary>
        /// Replaces `Model` with a fresh read from the store on each call. It then hands every
        /// model value, including the two nested under `SignatureOptions`, to the facade of the
        /// matching property.
        /// </summary>
        public override void Load()
        {
            // load model
            Model = _ao44InvoiceOptionsPersistenceStore.Read();

            Model.AddressKind.ToProperty(this, _addressKind);
            Model.CaseKind.ToProperty(this, _caseKind);
            Model.TaxIdKind.ToProperty(this, _taxIdKind);
            Model.ShowAllPageRates.ToProperty(this, _showAllPageRates);
            Model.SignatureOptions.Signature.ToProperty(this, _signature);
            Model.SignatureOptions.SignatureDateKind.ToProperty(this, _signatureDateKind);
            Model.Description.ToProperty(this, _transcriptDescription);
            Model.TaxRate.ToProperty(this, _taxRate);
            Model.TaxRoundingMethod.ToProperty(this, _taxRoundingMethod);
        }

        /// <summary>
        /// Persists the loaded model object unchanged by this method. Calling it before any `Load`
        /// throws instead of writing null.
        /// </summary>
        public override void Save()
        {
            if (Model is null)
                throw new InvalidOperationException("Cannot save model because has not been loaded yet.");

            _ao44InvoiceOptionsPersistenceStore.Write(Model);
        }
    }
}
