/*
 * Settings panel for the default action taken when PDF and XLSX files are saved. Load reads the
 * options from a store and links the two actions to this panel's properties, and Save writes the
 * same options object back.
 */
using System;
using System.Linq.Expressions;
using ZALDERIX.Data.PersistenceStores;
using ZALDERIX.Domain.Models.Settings;

namespace ZALDERIX.UX.Settings.ViewModels
{
    public class PrintingSavingPanelViewModel : SettingsPanelViewModel
    {
        private readonly PropertyFacade<FileSaveAction> _pdfFileSaveAction;
        private readonly PropertyFacade<FileSaveAction> _xlsxFileSaveAction;

		public FileSaveAction PdfFileSaveAction
		{
			get => _pdfFileSaveAction.Value;
			set => _pdfFileSaveAction.Value = value;
		}

		public FileSaveAction XlsxFileSaveAction
		{
			get => _xlsxFileSaveAction.Value;
			set => _xlsxFileSaveAction.Value = value;
		}

		private IPersistenceStore<PrintingSaving> PrintingSavingPersistenceStore { get; }
		private PrintingSaving Model { get; set; }

		public PrintingSavingPanelViewModel(IPersistenceStore<PrintingSaving> printingSavingPersistenceStore) : base(null, "Printing & Saving")
		{
			PrintingSavingPersistenceStore = printingSavingPersistenceStore ?? throw new ArgumentNullException(nameof(printingSavingPersistenceStore));
			_pdfFileSaveAction = this.PropFacade((PrintingSavingPanelViewModel vm) => vm.PdfFileSaveAction);
			_xlsxFileSaveAction = this.PropFacade((PrintingSavingPanelViewModel vm) => vm.XlsxFileSaveAction);
		}

		/// <summary>
		/// Load must run before Save, because it assigns the Model that Save writes.
		/// </summary>
		public override void Load()
		{
			Model = PrintingSavingPersistenceStore.Read();
			Model.PdfFileSaveAction.ToProperty(this, _pdfFileSaveAction);
			Model.XlsxFileSaveAction.ToProperty(this, _xlsxFileSaveAction);
		}

		/// <summary>
		/// The panel's properties are not copied into Model here, so only changes that reach Model
		/// through the links set up in Load are persisted.
		/// </summary>
		public override void Save()
		{
			PrintingSavingPersistenceStore.Write(Model);
		}
	}
}
