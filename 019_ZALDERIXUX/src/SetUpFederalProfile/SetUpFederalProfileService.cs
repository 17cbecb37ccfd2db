/*
 * Keeps one process-wide instance of the profile service, which must be registered once through
 * SetInstance before Instance is read. It reports whether a duty district has been saved in the
 * roaming settings. It also builds the profile window together with its loaded view model. Each
 * call opens its own data context and disposes it before returning.
 */
using System;
using ZALDERIX.Data;
using ZALDERIX.Data.PersistenceStores;
using ZALDERIX.UX.SetUpFederalProfile.ViewModels;
using ZALDERIX.UX.SetUpFederalProfile.Views;

namespace ZALDERIX.UX.SetUpFederalProfile
{
    public sealed class SetUpFederalProfileService
    {
        private static SetUpFederalProfileService? _instance;

        public static SetUpFederalProfileService Instance
        {
            get
            {
                // Reading Instance before SetInstance has run throws rather than returning null.
                return _instance ?? throw new InvalidOperationException("Instance has not been created yet.");
            }
        }

        /// <summary>
        /// A second registration throws, so the first registered instance stays in place for the
        /// life of the process.
        /// </summary>
        public static void SetInstance(SetUpFederalProfileService instance)
        {
            if (_instance is not null)
            {
                throw new InvalidOperationException("Instance has already been set.");
            }
            _instance = instance;
        }

        private DataContextBuilder DataContextBuilder { get; }

        public SetUpFederalProfileService(DataContextBuilder dataContextBuilder)
        {
            DataContextBuilder = dataContextBuilder;
        }

        public bool ProfileIsSetUp()
        {
            using var dataContext = DataContextBuilder.GetInstance();
            // Only the duty district counts toward being set up; the duty station and tour of duty
            // settings are not checked.
            var dd = dataContext.RoamingContext.RoamingStore.Get(RoamingOptions.FederalDistrictInformation.DutyDistrict);
            return dd.HasValue;
        }

        public (SetUpFederalProfileViewModel, Views.SetUpFederalProfile) UICreateWindow(ValidationOptions? options = null)
        {
            var vm = new SetUpFederalProfileViewModel(DataContextBuilder);
            // A null argument becomes default ValidationOptions. The view model is loaded before
            // it becomes the window's DataContext, so bindings see the stored values from the
            // start.
            vm.Load(options ?? new ValidationOptions());
            var v = new Views.SetUpFederalProfile() { DataContext = vm };
            return (vm, v);
        }
    }
}
