/*
 * Settings panel for private invoice defaults: address kind, tax rate and description text. Load
 * links the stored options to the panel's properties, and Save writes the same options object
 * back. Each change to the address kind is forwarded to the contact preview manager this panel was
 * given.
 */
using System;
using System.Linq.Expressions;
using ReactiveUI;
using ZALDERIX.Data.PersistenceStores;
using ZALDERIX.Domain.Models.Settings.Invoices;

namespace ZALDERIX.UX.Settings.ViewModels
{
    public sealed class PrivateInvoicePanelViewModel : SettingsPanelViewModel
    {
        private readonly PropertyFacade<AddressKind> _addressKind;
        private readonly PropertyFacade<decimal> _taxRate;
        private readonly PropertyFacade<string> _transcriptDescription;

        public AddressKind AddressKind
        {
            get => _addressKind.Value;
            set => _addressKind.Value = value;
        }

        public decimal TaxRate
        {
            get => _taxRate.Value;
            set => _taxRate.Value = value;
        }

        public string TranscriptDescription
        {
            get => _transcriptDescription.Value;
            set => _transcriptDescription.Value = value;
        }

        /// <summary>
        /// The parent builds one manager per invoice panel, each over the shared personal and
        /// business previews.
        /// </summary>
        public ContactPreviewManager ContactPreviewManager { get; }

        private IPersistenceStore<PrivateInvoiceOptions> PrivateInvoiceOptionsPersistenceStore { get; }
        private PrivateInvoiceOptions Model { get; set; }

        public PrivateInvoicePanelViewModel(IPersistenceStore<PrivateInvoiceOptions> privateInvoiceOptionsPersistenceStore, ContactPreviewManager contactPreviewManager) : base(null, "Private Invoice Defaults")
        {
            PrivateInvoiceOptionsPersistenceStore = privateInvoiceOptionsPersistenceStore ?? throw new ArgumentNullException(nameof(privateInvoiceOptionsPersistenceStore));
            ContactPreviewManager = contactPreviewManager ?? throw new ArgumentNullException(nameof(contactPreviewManager));

            _addressKind = this.PropFacade((PrivateInvoicePanelViewModel vm) => vm.AddressKind);
            _taxRate = this.PropFacade((PrivateInvoicePanelViewModel vm) => vm.TaxRate);
            _transcriptDescription = this.PropFacade((PrivateInvoicePanelViewModel vm) => vm.TranscriptDescription);

            // WhenAnyValue also emits the current value when it subscribes. The manager therefore
            // gets the initial address kind at construction and each later one, including the
            // value set by Load.
            this.WhenAnyValue((PrivateInvoicePanelViewModel vm) => vm.AddressKind).Subscribe((AddressKind kind) =>
            {
                ContactPreviewManager.AddressKind = kind;
            });
        }

        public override void Load()
        {
            Model = PrivateInvoiceOptionsPersistenceStore.Read();
            Model.AddressKind.ToProperty(this, _addressKind);
            Model.TaxRate.ToProperty(this, _taxRate);
            // The model's Description field backs TranscriptDescription.
            Model.Description.ToProperty(this, _transcriptDescription);
        }

        public override void Save()
        {
            // Writes the Model assigned by Load, so Load must come first. The property values are
            // not copied over here.
            PrivateInvoiceOptionsPersistenceStore.Write(Model);
        }
    }
}
