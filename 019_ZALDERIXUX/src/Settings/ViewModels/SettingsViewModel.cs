/*
 * Drives the settings window. It obtains one data context tied to its own lifetime, builds every
 * settings panel over that context's stores, and groups the panels into information, invoice,
 * attendance and utility lists. Load is called from outside and has each panel read its data. The
 * Save command has each panel write, then disposes everything and asks the view to close, while
 * Cancel disposes and closes without saving. The personal and business previews are shared between
 * the information panels that fill them and the invoice panels' contact preview managers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ReactiveUI;
using ZALDERIX.Data;
using ZALDERIX.Data.PersistenceStores;

namespace ZALDERIX.UX.Settings.ViewModels
{
    public sealed class SettingsViewModel : UXViewModel, IHasCloseViewBehavior
    {
        private SettingsPanelViewModel _selectedPanel;
        private readonly ContactPreviewViewModel _personalContactPreview;
        private readonly ContactPreviewViewModel _businessContactPreview;

        public CloseViewBehavior CloseViewBehavior { get; }

		public ActionBarViewModel ActionBarViewModel { get; }

        public IEnumerable<SettingsPanelViewModel> InformationPanels { get; }
        public IEnumerable<SettingsPanelViewModel> InvoicePanels { get; }
        public IEnumerable<SettingsPanelViewModel> AttendancePanels { get; }
        public IEnumerable<SettingsPanelViewModel> UtilityPanels { get; }

		public SettingsPanelViewModel SelectedPanel
		{
			get => _selectedPanel;
			set => this.RaiseAndSetIfChanged(ref _selectedPanel, value);
		}

		public SettingsViewModel(Services.Repository.IRepositoryMessenger messenger, DataContextBuilder dataContextBuilder)
		{
			if(messenger is null)
			{
				throw new ArgumentNullException(nameof(messenger));
			}

			if(dataContextBuilder is null)
			{
				throw new ArgumentNullException(nameof(dataContextBuilder));
			}

            // The view may be closed from the UI, and ViewClosedHandler then disposes this view
            // model and its panels.
            this.CloseViewBehavior = new(prohibitCloseFromUI: false, this.ViewClosedHandler);

            // DisposeWith ties the data context to this view model's disposal, so the context is
            // released when Dispose runs.
            DataContext dataContext = dataContextBuilder.GetInstance().DisposeWith(this);

			_personalContactPreview = new ContactPreviewViewModel();
			_businessContactPreview = new ContactPreviewViewModel();

			this.ActionBarViewModel = new ActionBarViewModel()
			{
				SaveCommand = ReactiveCommand.CreateFromTask(async () => 
				{
					await this.Save();
					this.Dispose();
					InvokeRequestClose();
				}),
				CancelCommand = ReactiveCommand.Create(() => 
				{
					this.Dispose();
					InvokeRequestClose();
                })
			};

			// The personal and business panels are given the same TaxIdentifiers store.
			this.InformationPanels = new SettingsPanelViewModel[]
			{
				new PersonalInformationPanelViewModel(AsWriteable(dataContext.RoamingContext.PersonalContact), AsWriteable(dataContext.RoamingContext.TaxIdentifiers), _personalContactPreview),
				new BusinessInformationPanelViewModel(AsWriteable(dataContext.RoamingContext.BusinessContact), AsWriteable(dataContext.RoamingContext.TaxIdentifiers), _businessContactPreview),
				new CertificationsPanelViewModel(AsWriteable(dataContext.RoamingContext.CertificationCollection)),
				new FederalDistrictInformationPanelViewModel(AsWriteable(dataContext.RoamingContext.FederalDistrictInformation))
			};		
		
			// Each invoice panel gets its own ContactPreviewManager, but all four wrap the same
			// two preview instances.
			this.InvoicePanels = new SettingsPanelViewModel[] 
			{ 
				new AO44InvoicePanelViewModel(AsWriteable(dataContext.RoamingContext.AO44InvoiceOptions), new ContactPreviewManager(_personalContactPreview, _businessContactPreview)), 
				new CJA24VoucherPanelViewModel(AsWriteable(dataContext.RoamingContext.CJA24VoucherOptions), new ContactPreviewManager(_personalContactPreview, _businessContactPreview)),
				new SF1034VoucherPanelViewModel(AsWriteable(dataContext.RoamingContext.SF1034VoucherOptions), new ContactPreviewManager(_personalContactPreview, _businessContactPreview)),
				new PrivateInvoicePanelViewModel(AsWriteable(dataContext.RoamingContext.PrivateInvoiceOptions), new ContactPreviewManager(_personalContactPreview, _businessContactPreview))
			};

			// The attendance panel receives the local time attendance store as handed out, along
			// with the writable roaming store, the messenger and the database context.
			this.AttendancePanels = new AttendancePanelViewModel[] { new AttendancePanelViewModel(dataContext.LocalContext.TimeAttendance, AsWriteable(dataContext.RoamingContext.TimeAttendance), messenger, dataContext.DbContext) };

			this.UtilityPanels = new SettingsPanelViewModel[] 
			{
				new BackupRestorePanelViewModel(dataContext.LocalContext.BackupRestore, messenger),
				new PrintingSavingPanelViewModel(AsWriteable(dataContext.LocalContext.PrintingSaving)),
			};

			// The window starts on the first information panel, the personal information panel.
			this.SelectedPanel = InformationPanels.FirstOrDefault();
		}

		// The contexts hand their stores out read-only; each store is writable, and these panels write theirs.
		private static IPersistenceStore<T> AsWriteable<T>(IReadOnlyPersistenceStore<T> store) => (IPersistenceStore<T>)store;

		public void SelectBackupRestorePanel()
		{
			this.SelectedPanel = this.UtilityPanels.First(p => p is BackupRestorePanelViewModel);
		}

        /// <summary>
        /// Returns the panel it selects so the caller can work with it directly.
        /// </summary>
        public AttendancePanelViewModel SelectAttendancePanel()
        {
			AttendancePanelViewModel attendancePanelViewModel = AttendancePanels.OfType<AttendancePanelViewModel>().First();
			this.SelectedPanel = attendancePanelViewModel;
            return attendancePanelViewModel;
        }

		/// <summary>
		/// Runs each panel's Save synchronously in GetPanels order. If one throws, the later panels
		/// are not saved, and the command does not dispose or close.
		/// </summary>
		private Task Save ()
		{
			foreach (SettingsPanelViewModel panel in GetPanels())
			{
				panel.Save();
			}

			return Task.CompletedTask;
		}

		/// <summary>
		/// Must run before Save, because several panels write back the model their Load assigned.
		/// </summary>
		public void Load()
		{
			foreach (SettingsPanelViewModel panel in GetPanels())
			{
				panel.Load();
			}
        }

		private IEnumerable<SettingsPanelViewModel> GetPanels() => new IEnumerable<SettingsPanelViewModel>[] { InformationPanels, InvoicePanels, AttendancePanels, UtilityPanels }.SelectMany(p => p);	

		/// <summary>
		/// Disposes this view model's tracker, which holds the data context, before each panel's
		/// tracker.
		/// </summary>
		private void Dispose()
		{
			this.DisposableTracker.Dispose();
			foreach(SettingsPanelViewModel panel in GetPanels())
			{
				panel.DisposableTracker.Dispose();
			}
		}

		private void InvokeRequestClose()
		{
			this.CloseViewBehavior.ViewModelTryPerformClose();
		}

		private void ViewClosedHandler(CloseViewBehavior.CloseResponse response)
		{
			this.Dispose();
		}
	}
}
