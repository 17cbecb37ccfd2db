using DynamicData;
using DynamicData.Binding;
using Microsoft.EntityFrameworkCore;
using ReactiveUI;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ZALDERIX.Data;
using ZALDERIX.Domain;
using ZALDERIX.Domain.Models;
using ZALDERIX.Domain.Models.Attendance;
using ZALDERIX.Services.Reporting;
using ZALDERIX.Services.Repository;

namespace ZALDERIX.UX.Browse.TimeAttendance.ViewModels
{
    public sealed class BrowseTimeAttendanceViewModel : UXViewModel<Root.TimeAttendance.ViewModels.TimeAttendanceRootViewModel>, IRequiresInitialization
    {
        #region Fields

        private readonly ObservableAsPropertyHelper<bool> _isLoading;
        private bool _isInitialized;
        private readonly ReadOnlyObservableCollection<DayItemViewModel> _days;
        private DayItemViewModel _selectedDayItem;
        private DateOnly? _selectedDay;

        #endregion Fields

        #region Constructors

        public BrowseTimeAttendanceViewModel(Root.TimeAttendance.ViewModels.TimeAttendanceRootViewModel parent, DataContextBuilder dataContextBuilder, IRepositoryMessenger messenger)
            : base(parent)
        {
            if (messenger == null)
            {
                throw new ArgumentNullException(nameof(messenger));
            }

            DataContextBuilder = dataContextBuilder ?? throw new ArgumentNullException(nameof(dataContextBuilder));
            CurrentQuarter = new QuarterViewModel();

            LoadDaysCommand = ReactiveCommand.CreateFromTask(() => Task.Run(LoadDays));
            LoadDaysCommand.IsExecuting.ToProperty(this, vm => vm.IsLoading, out _isLoading, initialValue: false);

            ActionBarViewModel = new ActionBarViewModel(
                editCommand: ReactiveCommand.Create(
                    execute: () => { ShowEdit(); },
                    canExecute: this.WhenAnyValue(vm => vm.SelectedDayItem).Select(x => x != null)),
                previousQuarterCommand: ReactiveCommand.Create(
                    execute: () =>
                    {
                        var date = (DateOnly?)DateOnly.FromDateTime(CurrentQuarter.Previous.EndOfQuarter);
                        SelectedDay = date;
                        return date;
                    },
                    canExecute: this.WhenAnyValue(vm => vm.IsLoading).Select(x => !x)),
                nextQuarterCommand: ReactiveCommand.Create(
                    execute: () =>
                    {
                        var date = (DateOnly?)DateOnly.FromDateTime(CurrentQuarter.Next.EndOfQuarter);
                        SelectedDay = date;
                        return date;
                    },
                    canExecute: this.WhenAnyValue(vm => vm.IsLoading).Select(x => !x)),
                goToTodayCommand: ReactiveCommand.Create(() => { GoToToday(); }),
                goToMostRecentCommand: ReactiveCommand.CreateFromTask(
                    execute: async () =>
                    {
                        using var lease = DataContextBuilder.GetInstance();

                        var date = await lease.DbContext.Days
                            .AsNoTracking()
                            .OrderByDescending(d => d.EntryDate)
                            .Select(d => d == null ? (DateOnly?)null : (DateOnly?)d.EntryDate)
                            .FirstOrDefaultAsync()
                            .ConfigureAwait(false);

                        if (date.HasValue)
                        {
                            GoToDate(date.Value);
                        }
                    }),
                new DisplayOptionsViewModel(DataContextBuilder, messenger));

            // Bind the cache which is populated with TimeAttendance days (LoadDays fills it on a pool thread)
            _daysCache.Connect()
                .Sort(SortExpressionComparer<DayItemViewModel>.Descending(d => d.Date))
                .ObserveOnMainThread()
                .Bind(out _days) // Bind to a readonly list
                .Subscribe();

            // Observe the event that a day item is selected in the left pane and update the interface.
            this.WhenAnyValue(vm => vm.SelectedDayItem)
                .Subscribe((item) =>
                {
                    if (item != null)
                    {
                        SelectedDay = item.Date;
                    }
                });

            // Observe the event that a selected date has changed (the DatePicker is bound to this property), and update the SelectedDayItem
            this.WhenAnyValue(vm => vm.SelectedDay)
                .Subscribe(date =>
                {
                    if (date.HasValue)
                    {
                        // Update the CurrentQuarter
                        if (!CurrentQuarter.Update(date.Value.ToDateTime()))
                        {
                            // If the CurrentQuarter wasn't changed, update the selection
                            SelectDayItem();
                        }
                    }
                });

            // Reload the days after any changes to the quarter year selection
            CurrentQuarter.Changed.Throttle(TimeSpan.FromMilliseconds(250)).Select(x => Unit.Default).InvokeCommand(LoadDaysCommand);

            // Reload the days when the interface becomes visible
            this.WhenAnyValue(vm => vm.Parent.ListShouldReload).Where(reload => reload).Do(x => Parent.ListShouldReload = false).Select(x => Unit.Default).InvokeCommand(LoadDaysCommand);

            // Reload the days when options change (since it effects the data)
            ActionBarViewModel.DisplayOptionsViewModel.ExpandHearingsChanged.Select(x => Unit.Default).InvokeCommand(LoadDaysCommand);
        }

        #endregion Constructors

        #region Properties

        public ILocalOnlyDataContextBuilder LocalOnlyDataContextBuilder => DataContextBuilder;

        public bool IsLoading => _isLoading.Value;

        public bool IsInitialized
        {
            get => _isInitialized;
            private set => this.RaiseAndSetIfChanged(ref _isInitialized, value);
        }

        public ActionBarViewModel ActionBarViewModel { get; }

        public QuarterViewModel CurrentQuarter { get; }

        public ReadOnlyObservableCollection<DayItemViewModel> Days => _days;

        public DayItemViewModel SelectedDayItem
        {
            get => _selectedDayItem;
            set => this.RaiseAndSetIfChanged(ref _selectedDayItem, value);
        }

        public DateOnly? SelectedDay
        {
            get => _selectedDay;
            set => this.RaiseAndSetIfChanged(ref _selectedDay, value);
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Initializes the Time and Attendance view model.
        /// </summary>
        /// <returns></returns>
        public async Task InitializeAsync()
        {
            if (!IsInitialized)
            {
                // Initialize the display options view model
                await ActionBarViewModel.DisplayOptionsViewModel.InitializeAsync();

                // After the display options have been initialized, go to Today to load the Time & Attendance
                // data using the configured display options.
                GoToToday();

                IsInitialized = true;
            }
        }

        private void SelectDayItem()
        {
            // Try the currently selected day (if any)
            // If the selected day is null or not found, select the last date in the list

            DayItemViewModel newSelection = null;

            _daysCache.Edit((updater) =>
            {
                if (SelectedDay.HasValue)
                {
                    // Find the selected day
                    var item = updater.Lookup(SelectedDay.Value);
                    if (item.HasValue)
                    {
                        newSelection = item.Value;
                        return;
                    }
                }

                // Otherwise, select the last day in the quarter.
                newSelection = updater.Items.OrderByDescending(d => d.Date).First();
            });

            // This needs to be invoked on the Main thread.  We are using the ReactiveUI.RxApp.MainThreadScheduler which references
            // the dispatcher, which will be unable to find the main thread if we are in a thread context originating from a View Model system call.

            ReactiveUI.RxApp.MainThreadScheduler.Schedule(() =>
            {
                SelectedDayItem = null;
                SelectedDayItem = newSelection; // This will also set the SelectedDay property
            });
        }

        private void GoToToday()
        {
            GoToDate(DateOnly.Today);
        }

        private void GoToDate(DateOnly date)
        {
            SelectedDay = null;
            SelectedDay = date;
        }

        #endregion Methods

        #region Load Data

        // This cache stores the days and is the source of the binding collection
        private readonly SourceCache<DayItemViewModel, DateOnly> _daysCache = new SourceCache<DayItemViewModel, DateOnly>(d => d.Date);
        private DataContextBuilder DataContextBuilder { get; }

        public ReactiveCommand<Unit, Unit> LoadDaysCommand { get; }

        /// <summary>
        /// Gets the days in the quarter and places them for display in the interface.
        /// </summary>
        /// <returns></returns>
        private async Task LoadDays()
        {
            // By requesting a DataContext, our operation here can block while waiting for work to be available (if the pool is full)
            using (var lease = DataContextBuilder.GetInstance())
            {
                // Ensure a day is selected for every day in the quarter.
                var quarterModel = CurrentQuarter.ToDomainModel();

                // Load all the days with data in the quarter.  Note that if Quarter.StartOfQuarter has any time component (hours, minutes, or seconds),
                // those will be dropped with the conversion to just a date for comparison.

                var daysWithData = await lease.DbContext.Days
                    .AsNoTracking()
                    .OrderByDescending(d => d.EntryDate)
                    .Where(d => d.EntryDate >= DateOnly.FromDateTime(quarterModel.StartOfQuarter) && d.EntryDate <= DateOnly.FromDateTime(quarterModel.EndOfQuarter)) // Date being used is 'What date does the Attendance apply to'
                    .Include(d => d.Hearings)
                    .ToListAsync()
                    .ConfigureAwait(false);

                // Always process days with data in the quarter.
                var daysWithDataItems = daysWithData
                    .Select(d =>
                    {
                        var item = new DayItemViewModel();
                        item.Load(d.ToDomainModel(d.Hearings.Select(h => h.ToDomainModel(ObservableList.Empty<HearingTimeSpan>())).AsFixedObservableList()));
                        return item;
                    });
                var daysWithoutDataItems = Enumerable.Range(0, (int)(quarterModel.EndOfQuarter - quarterModel.StartOfQuarter).TotalDays + 1)
                        .Select(i => (DateOnly)quarterModel.StartOfQuarter.AddDays(i)) // Start at the first day in the quarter
                        .Except(daysWithDataItems.Select(d => d.Date)) // Except the days we already loaded
                        .Select(date =>
                        {
                            var item = new DayItemViewModel();
                            item.Load(date);
                            return item;
                        }); // And make items for the rest

                var sortedDays = daysWithDataItems.Concat(daysWithoutDataItems).OrderByDescending(d => d.Date);

                _daysCache.Edit((updater) =>
                {
                    updater.Clear();
                    updater.Load(sortedDays);
                });
            }

            SelectDayItem();
        }

        #endregion Load Data

        #region Process Requests from Other View Models

        // Since this view model should persist always (it is initialized at startup)
        // We override RequestCloseAsync to pass non-close requests up to the parent view model.
        public override async Task<bool> RequestCloseAsync(UXViewModel child)
        {
            return await Parent.RequestCloseAsync(child);
        }

        public void ShowEdit()
        {
            // The Add/Edit view model will request a time and attendance from the HomeActiveViewModel
            if (SelectedDay.HasValue)
            {
                Parent.ShowEditViewModel(SelectedDay.Value);
            }
        }
        #endregion Process Requests from Other View Models
    }
}
