/*
 * Edits the user's personal contact details and tax identifiers as one settings panel. Load reads
 * both models from their stores, links the display fields and the identifiers to this panel's
 * property facades, fills the embedded address editor and pushes the contact into the contact
 * preview it was given. Save rereads both models, copies the editable values and the address
 * editor's result onto them, and writes each model back to its own store.
 */
using System;
using System.Linq.Expressions;
using ZALDERIX.Data.PersistenceStores;
using ZALDERIX.Domain.Models.Settings;
using ZALDERIX.UX.Edit.Address.ViewModels;

namespace ZALDERIX.UX.Settings.ViewModels
{
    public class PersonalInformationPanelViewModel : SettingsPanelViewModel
    {
        /// <summary>
        /// Read-only: Load links it to the stored display name, and Save never writes it back.
        /// </summary>
        private readonly ReadOnlyPropertyFacade<string> _displayName;
		private readonly PropertyFacade<bool> _allCaps;
		private readonly PropertyFacade<string> _suffix;
		private readonly PropertyFacade<string> _title;
		private readonly PropertyFacade<string> _aoEmployeeId;
		private readonly PropertyFacade<string> _ssn;
		private readonly IPersistenceStore<PersonalContact> _personalContactPersistenceStore;
		private readonly IPersistenceStore<TaxIdentifiers> _taxIdentifiersPersistenceStore;
		/// <summary>
		/// Supplied by the parent, which passes the same instance to the invoice panels' contact
		/// preview managers; Load feeds it the loaded contact.
		/// </summary>
		private readonly ContactPreviewViewModel _addressPreviewViewModel;

		private PersonalContact PersonalContactModel { get; set; }

		public string DisplayName => _displayName.Value;

		public bool AllCaps
		{
			get => _allCaps.Value;
			set => _allCaps.Value = value;
		}

		public string Suffix
		{
			get => _suffix.Value;
			set => _suffix.Value = value;
		}

		public string Title
		{
			get => _title.Value;
			set => _title.Value = value;
		}

		public AddressViewModel AddressViewModel { get; }

		public string AOEmployeeId
		{
			get => _aoEmployeeId.Value;
			set => _aoEmployeeId.Value = value;
		}

		public string SSN
		{
			get => _ssn.Value;
			set => _ssn.Value = value;
		}

		/// <summary>
		/// The parent is passed as null. A null store or preview throws before any facade is built.
		/// </summary>
		public PersonalInformationPanelViewModel(IPersistenceStore<PersonalContact> personalContactPersistenceStore, IPersistenceStore<TaxIdentifiers> taxIdentifiersPersistenceStore, ContactPreviewViewModel addressPreviewViewModel) : base(null, "Personal Information")
		{
			_personalContactPersistenceStore = personalContactPersistenceStore ?? throw new ArgumentNullException(nameof(personalContactPersistenceStore));
			_taxIdentifiersPersistenceStore = taxIdentifiersPersistenceStore ?? throw new ArgumentNullException(nameof(taxIdentifiersPersistenceStore));
			_addressPreviewViewModel = addressPreviewViewModel ?? throw new ArgumentNullException(nameof(addressPreviewViewModel));

			_displayName = this.ReadOnlyPropFacade((PersonalInformationPanelViewModel vm) => vm.DisplayName);
			_allCaps = this.PropFacade((PersonalInformationPanelViewModel vm) => vm.AllCaps);
			_suffix = this.PropFacade((PersonalInformationPanelViewModel vm) => vm.Suffix);
			_title = this.PropFacade((PersonalInformationPanelViewModel vm) => vm.Title);
			_aoEmployeeId = this.PropFacade((PersonalInformationPanelViewModel vm) => vm.AOEmployeeId);
			_ssn = this.PropFacade((PersonalInformationPanelViewModel vm) => vm.SSN);
			AddressViewModel = new AddressViewModel();
		}

		public override void Load()
		{
			PersonalContactModel = _personalContactPersistenceStore.Read();
			TaxIdentifiers taxIdentifiersModel = _taxIdentifiersPersistenceStore.Read();

			PersonalContactModel.Display.DisplayName.ToProperty(this, _displayName);
			PersonalContactModel.Display.AllCaps.ToProperty(this, _allCaps);
			PersonalContactModel.Display.Suffix.ToProperty(this, _suffix);
			PersonalContactModel.Display.Title.ToProperty(this, _title);

			// The address editor loads the contact's Address object. Save then replaces Address
			// with the editor's result rather than relying on that object.
			AddressViewModel.Load(PersonalContactModel.Address);

			taxIdentifiersModel.AOEmployeeId.ToProperty(this, _aoEmployeeId);
			taxIdentifiersModel.SSN.ToProperty(this, _ssn);
			_addressPreviewViewModel.Load(PersonalContactModel);
		}

		public override void Save()
		{
			// Fresh copies are read instead of reusing PersonalContactModel, so only the fields
			// assigned below change. The display name stays as stored.
			PersonalContact contact = _personalContactPersistenceStore.Read();
			TaxIdentifiers taxIdentifiers = _taxIdentifiersPersistenceStore.Read();

			contact.Display.AllCaps.Value = AllCaps;
			contact.Display.Suffix.Value = Suffix;
			contact.Display.Title.Value = Title;
			contact.Address = AddressViewModel.GetValue();

			taxIdentifiers.AOEmployeeId.Value = AOEmployeeId;
			taxIdentifiers.SSN.Value = SSN;

			// The contact is written before the tax identifiers. If the first write throws, the
			// second store is not written.
			_personalContactPersistenceStore.Write(contact);
			_taxIdentifiersPersistenceStore.Write(taxIdentifiers);
		}
	}
}
