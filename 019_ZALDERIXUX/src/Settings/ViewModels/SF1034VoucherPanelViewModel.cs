/*
 * Groups the SF1034 voucher defaults into a general section plus attorney and defender payee
 * sections, all fed from one options model. Load reads the model once and hands it, or its payee
 * sub-objects, to the three child view models. Save writes that same model back.
 */
using System;
using ZALDERIX.Data.PersistenceStores;
using ZALDERIX.Domain.Models.Settings.Invoices;

namespace ZALDERIX.UX.Settings.ViewModels
{
    public class SF1034VoucherPanelViewModel : SettingsPanelViewModel
    {
        private readonly IPersistenceStore<SF1034VoucherOptions> _sf1034VoucherOptionsPersistenceStore;

        public SF1034VoucherPanel.GeneralViewModel GeneralViewModel { get; }
        public SF1034VoucherPanel.AttorneyInfoViewModel AttorneyInfoViewModel { get; }
        public SF1034VoucherPanel.DefenderInfoViewModel DefenderInfoViewModel { get; }

        private SF1034VoucherOptions Model { get; set; }

        public SF1034VoucherPanelViewModel
            (IPersistenceStore<SF1034VoucherOptions> sf1034VoucherOptionsPersistenceStore, ContactPreviewManager contactPreviewManager)
            : base(null, "SF1034 Voucher Defaults")
        {
            _sf1034VoucherOptionsPersistenceStore = sf1034VoucherOptionsPersistenceStore ?? throw new ArgumentNullException(nameof(sf1034VoucherOptionsPersistenceStore));

            // The contact preview manager goes only to the general section. The payee sections
            // take their data only from Load.
            this.GeneralViewModel = new SF1034VoucherPanel.GeneralViewModel(contactPreviewManager);
            this.AttorneyInfoViewModel = new SF1034VoucherPanel.AttorneyInfoViewModel();
            this.DefenderInfoViewModel = new SF1034VoucherPanel.DefenderInfoViewModel();
        }

        public override void Load()
		{
			Model = _sf1034VoucherOptionsPersistenceStore.Read();
			this.GeneralViewModel.Load(Model);
			// Model must be assigned before the children load. A null payee sub-object makes that
			// child throw ArgumentNullException.
			this.AttorneyInfoViewModel.Load(Model.AttorneyPayeeInfo);
            this.DefenderInfoViewModel.Load(Model.DefenderPayeeInfo);
		}

		public override void Save()
		{
			_sf1034VoucherOptionsPersistenceStore.Write(Model);
		}
	}
}
