/*
 * Groups four attendance settings pages under one panel: general options, saved cities, saved
 * judges and saved hearing types. The panel tracks which page is shown. `Load` and `Save` fan out
 * to all four pages in a fixed order. Each async page operation is blocked on until it completes,
 * so the panel's own `Load` and `Save` return only after every page has finished.
 */
using System;
using System.Collections.Generic;

using ReactiveUI;

using ZALDERIX.Domain.Models.Settings;
using ZALDERIX.Domain.Models.Attendance;
using ZALDERIX.Data;
using ZALDERIX.Data.PersistenceStores;
using ZALDERIX.Services.Repository;

namespace ZALDERIX.UX.Settings.ViewModels
{
    public class AttendancePanelViewModel
        : SettingsPanelViewModel
    {
        #region Properties

        /// <summary>
        /// Backing field for `Selected`. The constructor sets it to the general page, so it starts
        /// non-null.
        /// </summary>
        private UXViewModel? _selected;

        public AttendancePanel.GeneralViewModel GeneralViewModel { get; }

        public AttendancePanel.SavedCitiesViewModel SavedCitiesViewModel { get; }

        public AttendancePanel.SavedJudgesViewModel SavedJudgesViewModel { get; }

        public AttendancePanel.SavedHearingTypesViewModel SavedHearingTypesViewModel { get; }

        /// <summary>
        /// Yields the four page view-models in a fixed order: general, cities, judges, hearing
        /// types. Each enumeration returns the same instances created in the constructor.
        /// </summary>
        public IEnumerable<UXViewModel> Pages
        {
            get
            {
                yield return GeneralViewModel;
                yield return SavedCitiesViewModel;
                yield return SavedJudgesViewModel;
                yield return SavedHearingTypesViewModel;
            }
        }

        /// <summary>
        /// `RaiseAndSetIfChanged` raises a change notification only when the new value differs from
        /// the current one. Re-selecting the same page notifies no one.
        /// </summary>
        public UXViewModel? Selected
        {
            get => _selected;
            set { this.RaiseAndSetIfChanged(ref _selected, value); }
        }
        #endregion Properties

        #region Constructors and Destructor
        public AttendancePanelViewModel(IReadOnlyPersistenceStore<LocalTimeAttendance> localTimeAttendance,
                                        IPersistenceStore<RoamingTimeAttendance> roamingTimeAttendance,
                                        IRepositoryMessenger messenger,
                                        Context context)
            : base(null, "Time & Attendance")
        {
            if (roamingTimeAttendance is null)
                throw new ArgumentNullException(nameof(roamingTimeAttendance));

            if (messenger is null)
                throw new ArgumentNullException(nameof(messenger));

            if (context is null)
                throw new ArgumentNullException(nameof(context));

            // The pages share one messenger. Only the general page gets the local store, and only
            // the cities page gets the roaming store.
            GeneralViewModel = new(messenger, localTimeAttendance);
            SavedCitiesViewModel = new(messenger, context, roamingTimeAttendance);
            SavedJudgesViewModel = new(messenger, context);
            SavedHearingTypesViewModel = new(messenger, context);

            // Starts on the general page, the same one `ShowGeneralTab` selects.
            Selected = GeneralViewModel;
        }
        #endregion Constructors and Destructor

        public override void Load()
        {
            // The general page loads synchronously. The other three return tasks and are awaited
            // one by one in list order.
            GeneralViewModel.Load();

            /* wait for load because it will not be interactive till then and this is SavedCities cannot save when
             * it has not been loaded
             */
            SavedCitiesViewModel.Load().GetAwaiter().GetResult();
            SavedJudgesViewModel.Load().GetAwaiter().GetResult();
            SavedHearingTypesViewModel.Load().GetAwaiter().GetResult();
        }

        /// <summary>
        /// Saves in the same order as `Load`. If one page's save throws, the pages after it are not
        /// saved.
        /// </summary>
        public override void Save()
        {
            GeneralViewModel.Save();

            SavedCitiesViewModel.Save().GetAwaiter().GetResult();
            SavedJudgesViewModel.Save().GetAwaiter().GetResult();
            SavedHearingTypesViewModel.Save().GetAwaiter().GetResult();
        }

        public void ShowGeneralTab()
        {
            Selected = GeneralViewModel;
        }

        public void ShowCitiesTab()
        {
            Selected = SavedCitiesViewModel;
        }

        public void ShowJudgesTab()
        {
            Selected = SavedJudgesViewModel;
        }

        public void ShowHearingTypesTab()
        {
            Selected = SavedHearingTypesViewModel;
        }
    }
}
