/*
 * View model for the expired-key screen. It reads the stored authorization profile to get the
 * user's first name and how many calendar days ago the key expired. It exposes commands to open
 * the key web page, open support email and close the view. It also loads a new key file against
 * the same profile store.
 */
using System;
using System.Reactive;
using ReactiveUI;
using ZALDERIX.Data.PersistenceStores;
using ZALDERIX.Domain.Models.UserProfile;
using ZALDERIX.ProductActivation;
using ZALDERIX.UX.Controls;

namespace ZALDERIX.UX.ProductActivation.ExpiredKey.ViewModels
{
    public sealed class ExpiredKeyViewModel : UXViewModel, IHasCloseViewBehavior
    {
        public CloseViewBehavior CloseViewBehavior { get; } = new CloseViewBehavior();

        private IAuthorizationProfilePersistenceStore AuthProfileStore { get; }

        public string FirstName { get; private set; }
        public int ExpiredDaysAgo { get; private set; }

        public ReactiveCommand<Unit, Unit> NavigateToKeyDashboard { get; }
        public ReactiveCommand<Unit, Unit> OpenSupportEmail { get; }
        public ReactiveCommand<Unit, Unit> CloseCommand { get; }

        public ReactiveCommand<Unit, Unit> LoadExpiredKeyInfo { get; }

        /// <summary>
        /// A key-load result passed in at construction, which the view reports once it has
        /// rendered.
        /// </summary>
        public LoadActivationKeyResult? OutOfBandLoadKeyResult { get; }

        public ExpiredKeyViewModel(IAuthorizationProfilePersistenceStore authProfileStore, LoadActivationKeyResult? outOfBandLoadKeyResult)
        {
            // The store is required because both the expiry calculation and loading a new key use
            // it.
            AuthProfileStore = authProfileStore ?? throw new ArgumentNullException(nameof(authProfileStore));

            NavigateToKeyDashboard = ReactiveCommand.Create(() => LaunchActivationKeyUrl());
            OpenSupportEmail = ReactiveCommand.Create(() => LaunchSupportEmail());
            LoadExpiredKeyInfo = ReactiveCommand.Create(LoadExpiredKeyInfoAction);
            // Closing goes through CloseViewBehavior, so the view can react to the request.
            CloseCommand = ReactiveCommand.Create(CloseViewBehavior.ViewModelTryPerformClose);

            OutOfBandLoadKeyResult = outOfBandLoadKeyResult;
        }

        private void LoadExpiredKeyInfoAction()
        {
            var authProfile = AuthProfileStore.GetRealInstance();

            FirstName = authProfile.FirstName;

            // With no expiry date the value falls back to DateTime.MinValue, which yields a very
            // large day count.
            var expirationDateTime = authProfile.ExpiryDate?.DateTime ?? DateTime.MinValue;

            // Only calendar dates are compared. For example, an expiry at 23:00 and a current time
            // of 01:00 two days later gives 2, not 1.
            var datesOnlyExpirationDateTime = expirationDateTime.Date;
            var datesOnlyNow = DateTimeOffset.Now.LocalDateTime.Date;

            ExpiredDaysAgo = (datesOnlyNow - datesOnlyExpirationDateTime).Days;
        }

        public LoadActivationKeyResult LoadNewKey(string filename)
        {
            return ActivationHelper.LoadActivationKey(filename, AuthProfileStore);
        }
    }
}
