/*
 * Builds the settings window and opens it on a chosen page. A single shared instance is assigned
 * once at startup and read through Instance. Each public method builds a new view model and
 * window, loads the view model before the window gets it, and then picks the backup panel or an
 * attendance tab on that view model. The returned window is not shown yet, so the caller decides
 * how to show it.
 */
using System;
using ZALDERIX.Data;
using ZALDERIX.Services.Repository;
using ZALDERIX.UX.Settings.ViewModels;
using ZALDERIX.UX.Settings.Views;

#nullable enable

namespace ZALDERIX.UX.Settings
{
    public sealed class SettingsService
    {
        #region Singleton

        /// <summary>
        /// Stays null until Instance is first assigned, and it cannot be replaced after that.
        /// </summary>
        private static SettingsService? _instance;

        public static SettingsService Instance
        {
            // Reading the instance before it has been assigned fails at once rather than handing
            // back a null service.
            get => _instance ?? throw new InvalidOperationException("Instance has not been created yet.");
            set
            {
                if (value is null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                // Only the first assignment succeeds, so a second assignment throws instead of
                // replacing the service that callers already hold.
                if (_instance is null)
                {
                    _instance = value;
                }
                else
                {
                    throw new InvalidOperationException("Instance has already been set.");
                }
            }
        }

        #endregion

        #region Properties

        private IRepositoryMessenger Messenger { get; }

        private DataContextBuilder DataContextBuilder { get; }

        #endregion

        #region Constructors

        public SettingsService(IRepositoryMessenger messenger, DataContextBuilder dataContextBuilder)
        {
            Messenger = messenger ?? throw new ArgumentNullException(nameof(messenger));
            DataContextBuilder = dataContextBuilder ?? throw new ArgumentNullException(nameof(dataContextBuilder));
        }

        #endregion

        #region Methods

        /// <summary>
        /// Each call creates a new view model and window, so windows never share state. The view
        /// model is loaded before it is set as the DataContext, so its data is ready when the
        /// window binds to it.
        /// </summary>
        private (SettingsViewModel, SettingsWindow) CreateWindow()
        {
            var viewModel = new SettingsViewModel(Messenger, DataContextBuilder);
            viewModel.Load();

            var window = new SettingsWindow
            {
                DataContext = viewModel,
            };

            return (viewModel, window);
        }

        public SettingsWindow GetView()
        {
            // Opens on the view model's default selection, because nothing is selected here.
            var (_, window) = CreateWindow();

            return window;
        }

        public SettingsWindow GetBackupRestoreView()
        {
            var (viewModel, window) = CreateWindow();
            
            viewModel.SelectBackupRestorePanel();

            return window;
        }

        public SettingsWindow GetSavedCitiesView()
        {
            var (viewModel, window) = CreateWindow();

            // The tab call is chained on the object that SelectAttendancePanel returns, so the
            // panel is selected before its Cities tab is shown.
            viewModel.SelectAttendancePanel().ShowCitiesTab();

            return window;
        }

        public SettingsWindow GetSavedJudgesView()
        {
            var (viewModel, window) = CreateWindow();

            viewModel.SelectAttendancePanel().ShowJudgesTab();

            return window;
        }

        public SettingsWindow GetSavedHearingTypesView()
        {
            var (viewModel, window) = CreateWindow();

            viewModel.SelectAttendancePanel().ShowHearingTypesTab();

            return window;
        }

        #endregion
    }
}
