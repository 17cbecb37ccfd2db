using System;
using System.Reactive;
using ReactiveUI;
using ZALDERIX.Data.PersistenceStores;
using ZALDERIX.Services.Repository;

namespace ZALDERIX.UX.RestoreSession.ViewModels
{
    public class SettingsViewModel : UXViewModel, IDisposable, ICloseView
    {
        private Data.ILocalOnlyDataContext DataContext { get; }

        public SettingsViewModel(
            Data.ILocalOnlyDataContextBuilder dataContextBuilder,
            IRepositoryMessenger messenger)
        {
            if (dataContextBuilder is null)
            {
                throw new ArgumentNullException(nameof(dataContextBuilder));
            }
            if (messenger is null)
            {
                throw new ArgumentNullException(nameof(messenger));
            }

            DataContext = dataContextBuilder.GetLocalOnlyInstance();
            DataContext.EnsureLocalContextMigrated();

            Panel = new Settings.ViewModels.BackupRestorePanelViewModel(DataContext.LocalContext.BackupRestore, messenger);

            SaveCommand = ReactiveUI.ReactiveCommand.Create(() =>
            {
                Panel.Save();

                // ICloseView.CloseView OR WindowBase.Dispose() will take care of properly shutting down 
                // the BackupController during program shutdown
                CloseView.Invoke();
            });

            CancelCommand = ReactiveUI.ReactiveCommand.Create(() =>
            {
                CloseView.Invoke();
            });
        }

        /// <summary>
        /// Loads the content of the view.  This may take a while if a backup and restore
        /// operation is currently going on.
        /// </summary>
        public void Load()
        {
            Panel.Load();
        }

        public void Dispose()
        {
            DataContext.Dispose();
        }

        // Backup Settings
        public Settings.ViewModels.BackupRestorePanelViewModel Panel { get; }

        public ReactiveCommand<Unit, Unit> SaveCommand { get; }
        public ReactiveCommand<Unit, Unit> CancelCommand { get; }

        public Action CloseView { get; set; }
    }
}
