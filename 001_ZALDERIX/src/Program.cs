#define VELOPACK

using CommandLine;
using Karambolo.Extensions.Logging.File;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Http;
using Microsoft.Extensions.Logging;
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reactive;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using Velopack;
using Stenaura.Licensing;
using ZALDERIX.Data;
using ZALDERIX.Data.ClientShare;
using ZALDERIX.Data.LocalBackupRestore;
using ZALDERIX.Data.PersistenceStores;
using ZALDERIX.Data.PersistenceStores.Local;
using ZALDERIX.Data.PersistenceStores.Roaming;
using ZALDERIX.Data.Settings.Roaming.V1.UserInformation;
using ZALDERIX.Data.Settings.Roaming.V2;
using ZALDERIX.Domain.Models.Settings;
using ZALDERIX.Domain.Models.UserProfile;
using AuthorizationProfile = ZALDERIX.Domain.Models.UserProfile.AuthorizationProfile;
using ZALDERIX.Forms;
using ZALDERIX.ProductActivation;
using ZALDERIX.Services.Repository;
using ZALDERIX.Services.Repository.Queries;
using ZALDERIX.Services.Update;
using ZALDERIX.Telemetry;
using ZALDERIX.Telemetry.ElberaApiProvider;
using ZALDERIX.UpdaterImpl;
using ZALDERIX.UpdaterImpl.MsixMigration;
using ZALDERIX.UX;
using ZALDERIX.UX.ProductActivation.EvaluationNag.ViewModels;
using ZALDERIX.UX.ProductActivation.EvaluationNag.Views;
using ZALDERIX.UX.ProductActivation.ExpiredKey.ViewModels;
using ZALDERIX.UX.ProductActivation.ExpiredKey.Views;
using ZALDERIX.UX.Documentation;
using ZALDERIX.UX.RestoreSession.ViewModels;
using ZALDERIX.UX.RestoreSession.Views;
using ZALDERIX.UX.Settings;
using ZALDERIX.UX.SetUpFederalProfile;
using ZALDERIX.UX.Splash.ViewModels;
using ZALDERIX.UX.Splash.Views;
using ZALDERIX.WinRTProxy;

namespace ZALDERIX
{
    internal static class Program
    {
        [DllImport("Shell32.dll")]
        private static extern void SHChangeNotify(
            long eventId,
            uint flags,
            IntPtr item1,
            IntPtr item2);

        private sealed record WaitForProcessInfo(
            int ProcessId,
            string ModuleFileName,
            DateTime? StartTime);

        private static class ReturnResults
        {
            public static readonly int Ok = 0;
            public static readonly int BadArguments = 1;
            public static readonly int InstanceAlreadyRunning = 2;
            public static readonly int InitializationError = 3;
        }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        private static int Main(string[] args)
        {
#if VELOPACK
            VelopackApp.Build()
                .SetAutoApplyOnStartup(true)
                .OnFirstRun((v) =>
                {
                    var shortcuts = new Velopack.Windows.Shortcuts();
                    shortcuts.RemoveShortcutForThisExe(Velopack.Windows.ShortcutLocation.Desktop);
                    SetFileAssociations();
                })
                .OnAfterUpdateFastCallback(_ => SetFileAssociations())
                .OnBeforeUninstallFastCallback(_ => RemoveFileAssociations())
                .Run();
#endif

            // use a mutex to determine whether this is the first instance
            using Mutex mutex = new(
                true,
                "ZALDERIX-Single-Instance-222865a1-a3bf-40cc-9bf2-c0d44191980c",
                out bool createdNew);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            return Parser.Default
                .ParseArguments<CommandLineOptions>(args)
                .MapResult(opt =>
                {
                    HostApplicationBuilder builder = Host.CreateApplicationBuilder();
                    ConfigureServices(builder);
                    ServiceProvider sp = builder.Services.BuildServiceProvider();

                    WaitForProcessInfo? waitForProcessInfo = opt.WaitForProcessId is { } pid
                        ? new WaitForProcessInfo(
                            pid,
                            opt.WaitForProcessModuleFileName!,
                            opt.WaitForProcessStartTimeTicks is { } ticks
                                ? new DateTime(ticks)
                                : (DateTime?)null)
                        : null;

                    // A legacy installation that handed over to this MSIX package left the process to wait for.
                    if (waitForProcessInfo is null && InstallationMigrationHelper.ReadWaitForProcessExit(sp) is { } wait)
                    {
                        waitForProcessInfo = new WaitForProcessInfo(wait.ProcessId, wait.ProcessModuleFileName!, wait.ProcessStartTime);
                    }

                    if (!SingleInstanceCheck(sp, createdNew, waitForProcessInfo))
                    {
                        if (!string.IsNullOrWhiteSpace(opt.ActivationKeyPath))
                        {
                            MessageBox.Show(
                                "You may not open an activation key file outside of " + EnvironmentInfo.ProductName +
                                " while the app is already running.\n\nTo load your key, either close " + EnvironmentInfo.ProductName +
                                " first and try again, or load the key from within the app by going to Special > Load Activation Key on the main screen.",
                                EnvironmentInfo.ProductName,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                        }
                        else
                        {
                            MessageBox.Show(
                                EnvironmentInfo.ProductName + " is already open. You cannot run more than one instance at a time.",
                                EnvironmentInfo.ProductName,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                        }

                        return ReturnResults.InstanceAlreadyRunning;
                    }

                    return Startup(builder, opt.ActivationKeyPath, opt.MockHardwareRenderFailure, opt.SquirrelTestMsixMigrator);
                }, _ =>
                {
                    return ReturnResults.BadArguments;
                });
        }

        private static int Startup(
            HostApplicationBuilder builder,
            string? activationKeyPath,
            bool mockHardwareRenderFailure,
            bool squirrelTestMsixMigrator)
        {
            // Ensure roaming AppData folder exists
            Directory.CreateDirectory(EnvironmentInfo.AppDataPath);

            try
            {
                UXViewExtensions.InitializeApplicationInstance(
                    VersionInfo.CurrentVersion,
                    VersionInfo.StartTime);

                Application.ThreadException += (s, a) =>
                {
                    GlobalExceptionHandler.ShowCrashReport(a.Exception);
                };
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    "Could not initialize UI.\n\n" + ex.ToString(),
                    EnvironmentInfo.ProductName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

                return ReturnResults.InitializationError;
            }

            var splashVM = new SplashViewModel(mockHardwareRenderFailure);
            var splash = new Splash
            {
                DataContext = splashVM
            };
            splash.Show();

            // NOTE: This must be set after creating the splash window.
            RenderOptions.ProcessRenderMode = RenderMode.SoftwareOnly;

            IServiceProvider? serviceProvider = null;
            try
            {
                serviceProvider = builder.Build().Services;
                GlobalExceptionHandler.SetServiceProvider(serviceProvider);

                // Legacy installation migration.
                InstallationMigrationHelper.PerformInstallationMigration(serviceProvider, squirrelTestMsixMigrator).GetAwaiter().GetResult();

                using (var localDataContext = serviceProvider
                    .GetRequiredService<ILocalOnlyDataContextBuilder>()
                    .GetLocalOnlyInstance())
                {
                    localDataContext.EnsureLocalContextMigrated();

                    var installationPersistenceStore = (InstallationPersistenceStore)localDataContext.LocalContext.Installation;
                    var installationEntity = installationPersistenceStore.Read();
                    VersionInfo.UpdateVersionInformation(installationEntity);
                    installationPersistenceStore.EnsureLatestProgramVersion(VersionInfo.CurrentVersion);
                }

                HelpService.Instance = serviceProvider.GetRequiredService<HelpService>();
                SettingsService.Instance = serviceProvider.GetRequiredService<SettingsService>();
                SetUpFederalProfileService.SetInstance(serviceProvider.GetRequiredService<SetUpFederalProfileService>());
            }
            catch (Exception ex)
            {
                splash.Close();

                MessageBox.Show(
                    "Could not initialize service provider.\n\n" + ex.ToString(),
                    EnvironmentInfo.ProductName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

                return ReturnResults.InitializationError;
            }

            var telemetry = serviceProvider.GetRequiredService<ITelemetry>();
            telemetry.AnalyticsTouch();
            telemetry.AnalyticsMicrosoftStoreInfo();
            telemetry.AnalyticsBackupAndRestoreInfo();

            var dataContextBuilder = serviceProvider.GetRequiredService<DataContextBuilder>();

            splash.Hide();
            ShowInstallationSuccessfulDialog();

            bool continueToMainProgram = AuthenticationCheck(
                serviceProvider.GetRequiredService<IAuthorizationProfilePersistenceStore>(),
                activationKeyPath);
            
            var updater = serviceProvider.GetRequiredService<IUpdater>();
            ShowSessionRestoreDialogIfEnabled(
                dataContextBuilder,
                serviceProvider.GetRequiredService<IRepositoryMessenger>(),
                serviceProvider.GetRequiredService<BackupRestoreContext>(),
                updater);

            splash.Show();
            PumpMessages();

            // HACK: The splash window needs to be owned by the main window, but there is what appears to be a 
            // race condition on some systems. Therefore, invoke the following code such that it is called after the
            // splash has been drawn.
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                using (var dataContext = dataContextBuilder.GetExclusiveSessionLockInstance())
                {
                    dataContext.EnsureMigrated();
                }

                dataContextBuilder.ConnectRoamingSession();
            });

            var mainFrame = new MainFrame(serviceProvider, continueToMainProgram);
            mainFrame.Load += (s, a) => splash.Close();

            using (var applicationContext = new ZALDERIXApplicationContext(
                mainFrame,
                serviceProvider.GetRequiredService<ILocalOnlyDataContextBuilder>(),
                serviceProvider.GetRequiredService<BackupRestoreContext>(),
                updater,
                serviceProvider.GetRequiredService<ILogger<ZALDERIXApplicationContext>>()))
            {
                Application.Run(applicationContext);
            }

            return ReturnResults.Ok;
        }

        private static void PumpMessages()
        {
            var frame = new DispatcherFrame();
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() => { frame.Continue = false; }), System.Windows.Threading.DispatcherPriority.Background);
            System.Windows.Threading.Dispatcher.PushFrame(frame);
        }
        
        private static void ConfigureServices(IHostApplicationBuilder builder)
        {
            // Clear out defaults.
            builder.Configuration.Sources.Clear();

            var services = builder.Services;

            services.AddLogging(logging =>
            {
                logging.AddDebug();

                if (EnvironmentInfo.EnvironmentIsStaging)
                {
                    // Add file output on Staging environment.
                    logging.AddFile(configure =>
                    {
                        // Default: %userprofile%\Desktop
                        // Operational testing installation is run as Administrator, so path should be consistent.
                        configure.RootPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                        configure.Files = [
                            new LogFileOptions
                            {
                                Path = $"Elbera-{VersionInfo.CurrentVersion}.log"
                            }
                        ];
                    });
                }
            });

            services.AddHttpClient();

            // The STENAURA_UPDATE_URL environment variable points the update feed elsewhere.
            string updateUrl = Environment.GetEnvironmentVariable("STENAURA_UPDATE_URL") is { Length: > 0 } address
                ? address
                : EnvironmentInfo.EnvironmentIsProduction
                    ? "https://update.vendor.example/squirrel/"
                    : "https://update.vendor.example/squirrel-staging/";
            services.AddVelopackUpdater(updateUrl);

            // Shared services.
            services.AddSingleton<IAuthorizationProfilePersistenceStore>(f => new AuthorizationProfileV1PersistenceStore(EnvironmentInfo.AuthPath, new AuthorizationProfile("Evaluation User", string.Empty, string.Empty, "Example Business", null, null, true, LicenseRole.Federal)));
            services.AddSingleton(new UserInformationV1EntityStore(EnvironmentInfo.RoamingConfigV1Path));
            services.AddSingleton(new LocalConfigurationV1EntityStore(EnvironmentInfo.LocalConfigV1Path));
            services.AddSingleton(new LocalConfigurationV2EntityStore(EnvironmentInfo.LocalConfigV2Path));
            services.AddSingleton(f => new LegacyLocalEntityMigrationPlan(
                f.GetRequiredService<LocalConfigurationV1EntityStore>(),
                f.GetRequiredService<LocalConfigurationV2EntityStore>()));
            services.AddSingleton(f => new RoamingConfigurationV2EntityStore(EnvironmentInfo.RoamingConfigV2Path));
            services.AddSingleton(f => new LegacyRoamingEntityMigrationPlan(
                f.GetRequiredService<UserInformationV1EntityStore>(),
                f.GetRequiredService<RoamingConfigurationV2EntityStore>()));
            services.AddSingleton(f => new DataContextBuilder(
                new DataContextOptions(
                    EnvironmentInfo.DatabasePath,
                    EnvironmentInfo.LocalConfigPath,
                    f.GetRequiredService<IAuthorizationProfilePersistenceStore>(),
                    f.GetRequiredService<LegacyLocalEntityMigrationPlan>(),
                    f.GetRequiredService<LegacyRoamingEntityMigrationPlan>()),
                f.GetRequiredService<ILogger<DataContextBuilder>>(),
                f.GetRequiredService<ILoggerFactory>()));
            services.AddSingleton<ILocalOnlyDataContextBuilder>(f => f.GetRequiredService<DataContextBuilder>());
            services.AddSingleton<BackupRestoreContext>(f => new ImplBackupRestoreContext(
                VersionInfo.CurrentVersion,
                f.GetRequiredService<DataContextBuilder>(),
                f.GetRequiredService<ILogger<ImplBackupRestoreContext>>()));
            services.AddSingleton<ICommandHandlerLocator, DefaultCommandHandlerLocator>();
            services.AddSingleton<IRepositoryMessenger, DefaultRepositoryMessenger>();
            services.AddSingleton<IInvoiceQueryRepository, InvoiceQueryRepository>();
            services.AddSingleton<HelpService>();
            services.AddSingleton<SettingsService>();
            services.AddSingleton<SetUpFederalProfileService>();
            services.AddSingleton<WinRTProxyManager>();
            services.AddSingleton<ITelemetry, ElberaApiTelemetry>();
            services.AddSingleton<ZALDERIX.ReportGen.ReportServices>();
            services.AddClientShareService();

            // MSIX migration services.
            services.AddTransient<MsixMigrationStateManager>();
            services.AddTransient<MsixMigrator>();
        }

        [Conditional("VELOPACK")]
        private static void ShowInstallationSuccessfulDialog()
        {
            // First run of the application
            if (VersionInfo.FirstRun)
            {
                var view = new InstallSuccessful();
                view.ShowDialog();
            }
        }

        private static void ShowSessionRestoreDialogIfEnabled(
            DataContextBuilder dataContextBuilder,
            IRepositoryMessenger messenger,
            BackupRestoreContext backupRestoreContext,
            IUpdater updater)
        {
            using (var localOnlyDataContext = dataContextBuilder.GetLocalOnlyInstance())
            {
                BackupRestore settings = localOnlyDataContext.LocalContext.BackupRestore.Read();
                if (settings.EnableAutoSave.Value && settings.EnableAutoRestorePrompt.Value)
                {
                    var vm = new RestoreSessionViewModel(dataContextBuilder, messenger, backupRestoreContext, updater);
                    var view = new RestoreSession
                    {
                        DataContext = vm
                    };
                    view.ShowDialog();
                }
            }
        }

        private static bool AuthenticationCheck(
            IAuthorizationProfilePersistenceStore profileStore,
            string? activationKeyPath)
        {
            // Check for a newly loaded activation key in the startup command line.
            LoadActivationKeyResult? loadActivationKeyResult = null;
            if (File.Exists(activationKeyPath))
            {
                loadActivationKeyResult = ActivationHelper.LoadActivationKey(
                    activationKeyPath,
                    profileStore);
            }

            AuthorizationProfile? userProfile = profileStore.GetRealInstance();
            if (userProfile.IsTrial)
            {
                // Check for evaluation period as long as profile store indicates trial license.
                var vm = new EvaluationNagViewModel(profileStore, loadActivationKeyResult);

                var dlg = new EvaluationNag
                {
                    DataContext = vm
                };
                dlg.ShowDialog();
            }
            else
            {
                if (!userProfile.IsValid)
                {
                    // Check for expiring subscription.
                    var vm = new ExpiredKeyViewModel(profileStore, loadActivationKeyResult);

                    var dlg = new ExpiredKey
                    {
                        DataContext = vm
                    };
                    dlg.ShowDialog();
                }
                else
                {
                    // Activation key is valid; no need to do anything else.
                    // Any valid key load result will be available to the costing context.
                    return loadActivationKeyResult is LoadActivationKeyResult.Success;
                }
            }

            // Trial or not, the proceed status is dependent on whether the load actitvation key was done and whether
            // or not it was successful.
            return loadActivationKeyResult is LoadActivationKeyResult.Success;
        }

        private static bool SingleInstanceCheck(
            IServiceProvider serviceProvider,
            bool createdNew,
            WaitForProcessInfo? waitForProcessInfo)
        {
            const int WAIT_FOR_PROCESS_EXIT_MS = 5 * 60 * 1000; // 5 minutes

            if (waitForProcessInfo is not null)
            {
                Process process;
                try
                {
                    process = Process.GetProcessById(waitForProcessInfo.ProcessId);
                }
                catch (ArgumentException)
                {
                    // Process is not running.
                    return true;
                }

                if (waitForProcessInfo.StartTime is { } startTime &&
                    process.StartTime != startTime)
                {
                    return true;
                }

                if (waitForProcessInfo.ModuleFileName is not null &&
                    process.MainModule!.FileName != waitForProcessInfo.ModuleFileName)
                {
                    return true;
                }

                return process.WaitForExit(WAIT_FOR_PROCESS_EXIT_MS);
            }

            return createdNew;
        }

        private static void SetFileAssociations()
        {
            var exePath = Path.Combine(
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Elbera", "current"),
                "Elbera.exe");
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Classes\Elbera.ActivationKey"))
            {
                key.SetValue("", "Elbera Activation Key");
                key.SetValue("EditFlags", 0x100000);

                key.CreateSubKey(@"shell\open\command").SetValue("", $"\"{exePath}\" --activate \"%1\"");
                key.CreateSubKey("DefaultIcon").SetValue("", $"\"{exePath}\", -40001");
            }

            // Point to activation key.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Classes\.stactivationkey"))
            {
                key.SetValue("", "Elbera.ActivationKey");
            }

            NotifyFileAssociationChanges();
        }

        private static void RemoveFileAssociations()
        {
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\Classes\Elbera.ActivationKey");

            NotifyFileAssociationChanges();
        }

        private static void NotifyFileAssociationChanges()
        {
            // Tell the shell to refresh its list of icons/associations.
            const long SHCNE_ASSOCCHANGED = 0x08000000L;
            const uint SHCNF_IDLIST = 0;
            SHChangeNotify(SHCNE_ASSOCCHANGED, SHCNF_IDLIST, IntPtr.Zero, IntPtr.Zero);
        }
    }
}
