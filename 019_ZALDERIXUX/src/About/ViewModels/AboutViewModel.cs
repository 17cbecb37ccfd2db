using System;
using System.Reactive;
using System.Reflection;
using ReactiveUI;
using ZALDERIX.Domain.Models.UserProfile;
using ZALDERIX.Data.PersistenceStores;

namespace ZALDERIX.UX.About.ViewModels
{
    public sealed class AboutViewModel : UXViewModel, IHasCloseViewBehavior
    {
        public string ProductName { get; }
        public string Version { get; }
        public string Copyright { get; }
        public string Company { get; }
        public string SourceControlVersion { get; }
        public string DeliveryMethod { get; }
        public string Environment { get; }

        public ReactiveCommand<Unit, Unit> OpenSupportEmail { get; }
        public ReactiveCommand<Unit, Unit> OpenWebsite { get; }
        public ReactiveCommand<Unit, Unit> CloseCommand { get; }
        public LicenseInfoViewModel LicenseInfoViewModel { get; }

        public CloseViewBehavior CloseViewBehavior { get; } = new CloseViewBehavior(false, null);

        public AboutViewModel(
            string productName,
            IAuthorizationProfilePersistenceStore authStore,
            string environment)
        {
            // The store is checked before any other work. A null profile returned by GetInstance
            // is then rejected by LicenseInfoViewModel.
            if(authStore == null)
            {
                throw new ArgumentNullException(nameof(authStore));
            }

            LicenseInfoViewModel = new LicenseInfoViewModel(authStore.GetInstance());

            OpenSupportEmail = ReactiveCommand.Create(() => LaunchSupportEmail());
            OpenWebsite = ReactiveCommand.Create(() => LaunchWebsite());
            // Closing asks the behaviour to attempt a close instead of closing the view directly.
            CloseCommand = ReactiveCommand.Create(() => CloseViewBehavior.ViewModelTryPerformClose());

            ProductName = productName;
            Version = Assembly.GetEntryAssembly().GetName().Version.ToString();
            Copyright = GetAssemblyAttribute<AssemblyCopyrightAttribute>().Copyright;
            Company = GetAssemblyAttribute<AssemblyCompanyAttribute>().Company;
            SourceControlVersion = GetAssemblyAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion;
            DeliveryMethod = "VELOPACK";
            Environment = environment;
        }

        private T GetAssemblyAttribute<T>() where T : Attribute =>
            Assembly.GetEntryAssembly().GetCustomAttribute<T>();
    }
}
