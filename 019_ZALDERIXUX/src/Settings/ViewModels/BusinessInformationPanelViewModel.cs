/*
 * Edits the business contact's name, title and address together with the business EIN. These come
 * from two persistence stores: business contact and tax identifiers. `Load` reads both stores,
 * binds the values to the panel and also loads the contact preview with the business record.
 * `Save` reads fresh copies from both stores, overwrites the edited fields and writes each copy
 * back.
 */
using System;

using ReactiveUI;

using ZALDERIX.Domain.Models.Settings;
using ZALDERIX.Data.PersistenceStores;
using ZALDERIX.UX.Edit.Address.ViewModels;

namespace ZALDERIX.UX.Settings.ViewModels
{
    public class BusinessInformationPanelViewModel
        : SettingsPanelViewModel
    {
        #region Properties

        /// <summary>
        /// Read-only facade. Nothing in this class changes `DisplayName`, so `Save` writes back the
        /// name that `Load` bound.
        /// </summary>
        private readonly ReadOnlyPropertyFacade<string> _displayName;
        public string DisplayName => _displayName.Value;

        private readonly PropertyFacade<string> _title;
        public string Title
        {
            get => _title.Value;
            set => _title.Value = value;
        }

        public AddressViewModel AddressViewModel { get; }
        
        private readonly PropertyFacade<string> _ein;
        public string EIN
        {
            get => _ein.Value;
            set => _ein.Value = value;
        }
        #endregion Properties

        private readonly IPersistenceStore<BusinessContact> _businessContactPersistenceStore;
        private readonly IPersistenceStore<TaxIdentifiers> _taxIdentifiersPersistenceStore;
        /// <summary>
        /// Preview filled from the business record during `Load`. `Save` does not refresh it.
        /// </summary>
        private readonly ContactPreviewViewModel _addressPreviewViewModel;
        
        #region Constructors and Destructor
        public BusinessInformationPanelViewModel(IPersistenceStore<BusinessContact> businessContactPersistenceStore,
                                                 IPersistenceStore<TaxIdentifiers> taxIdentifiersPersistenceStore,
                                                 ContactPreviewViewModel addressPreviewViewModel)
            : base(null, "Business Information")
        {
            _businessContactPersistenceStore = businessContactPersistenceStore ?? throw new ArgumentNullException(nameof(businessContactPersistenceStore));
            _taxIdentifiersPersistenceStore = taxIdentifiersPersistenceStore ?? throw new ArgumentNullException(nameof(taxIdentifiersPersistenceStore));
            _addressPreviewViewModel = addressPreviewViewModel ?? throw new ArgumentNullException(nameof(addressPreviewViewModel));

            // The address editor is created empty here and gets its data only from `Load`.
            AddressViewModel = new();

            _displayName = this.ReadOnlyPropFacade(vm => vm.DisplayName);
            _title = this.PropFacade(vm => vm.Title);
            _ein = this.PropFacade(vm => vm.EIN);
        }
        #endregion Constructors and Destructor

        private BusinessContact BusinessContactModel { get; set; } = default!;

        public override void Load()
        {
            // load model
            BusinessContact business = _businessContactPersistenceStore.Read();
            TaxIdentifiers tax = _taxIdentifiersPersistenceStore.Read();

            business.Display.Name.ToProperty(this, _displayName);
            business.Display.Title.ToProperty(this, _title);
            AddressViewModel.Load(business.Address);
            tax.EIN.ToProperty(this, _ein);

            // The preview receives the same business object that was just bound, not a separate
            // read.
            _addressPreviewViewModel.Load(business);
        }

        /// <summary>
        /// Works on new reads rather than cached models, so fields the panel doesn't edit keep
        /// their stored values. The business record is written before the tax record. If the second
        /// write throws, the first one has already been persisted.
        /// </summary>
        public override void Save()
        {
            BusinessContact business = _businessContactPersistenceStore.Read();
            TaxIdentifiers tax = _taxIdentifiersPersistenceStore.Read();

            business.Display.Name.Value = DisplayName;
            business.Display.Title.Value = Title;
            // The whole address is replaced by the editor's current value, not merged field by
            // field.
            business.Address = AddressViewModel.GetValue();

            tax.EIN.Value = EIN;

            _businessContactPersistenceStore.Write(business);
            _taxIdentifiersPersistenceStore.Write(tax);
        }
    }
}
