/*
 * Bundles the edit, quarter-navigation, go-to and display-option members that an action bar binds
 * to. It builds none of them and only exposes what its constructor receives. The two quarter
 * commands produce a nullable DateOnly, and the other commands produce Unit.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using ReactiveUI;
using ZALDERIX.Domain.Extensions;

namespace ZALDERIX.UX.Browse.TimeAttendance.ViewModels
{
    public sealed class ActionBarViewModel : UXViewModel
    {
        #region Properties
        public ReactiveCommand<Unit, Unit> EditCommand { get; }
        public ReactiveCommand<Unit, DateOnly?> PreviousQuarterCommand { get; }
        public ReactiveCommand<Unit, DateOnly?> NextQuarterCommand { get; }
        public ReactiveCommand<Unit, Unit> GoToTodayCommand { get; }
        public ReactiveCommand<Unit, Unit> GoToMostRecentCommand { get; }
        public DisplayOptionsViewModel DisplayOptionsViewModel { get; }
        #endregion Properties

        #region Initialize/Dispose
        /// <summary>
        /// Every argument is required, and a null one throws ArgumentNullException naming that
        /// parameter. As a result, none of the get-only properties can be null once an instance
        /// exists.
        /// </summary>
        public ActionBarViewModel
        (
            ReactiveCommand<Unit, Unit> editCommand,
            ReactiveCommand<Unit, DateOnly?> previousQuarterCommand,
            ReactiveCommand<Unit, DateOnly?> nextQuarterCommand,
            ReactiveCommand<Unit, Unit> goToTodayCommand,
            ReactiveCommand<Unit, Unit> goToMostRecentCommand,
            DisplayOptionsViewModel displayOptionsViewModel
        )
        {
            this.EditCommand = editCommand ?? throw new ArgumentNullException(nameof(editCommand));
            this.PreviousQuarterCommand = previousQuarterCommand ?? throw new ArgumentNullException(nameof(previousQuarterCommand));
            this.NextQuarterCommand = nextQuarterCommand ?? throw new ArgumentNullException(nameof(nextQuarterCommand));
            this.GoToTodayCommand = goToTodayCommand ?? throw new ArgumentNullException(nameof(goToTodayCommand));
            this.GoToMostRecentCommand = goToMostRecentCommand ?? throw new ArgumentNullException(nameof(goToMostRecentCommand));
            this.DisplayOptionsViewModel = displayOptionsViewModel ?? throw new ArgumentNullException(nameof(displayOptionsViewModel));
        }
        #endregion Initialize/Dispose
    }
}
