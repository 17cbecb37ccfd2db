/*
 * Edits one day's time-attendance record: the holiday flag, hours closed, notes, working
 * attendance, special event and a list of hearings. A selected date flows from a replay subject
 * through a published observable that starts only when Load connects it. Each date then updates
 * Date and IsInFuture and runs the load command, one date at a time, which reads the day from the
 * database and resets change tracking. Navigation and closing commands start a save before moving
 * on. Save turns the edits into repository commands pushed through the messenger, and messenger
 * commands coming back update the autocomplete lists or raise the external-change banner.
 */
using DB = ZALDERIX.Data.Tables;
using ZALDERIX.Data;
using ZALDERIX.UX.FacadeConverters;
using ZALDERIX.Services.Repository;
using OptionalString   = DynamicData.Kernel.Optional<string>;
using OptionalDateOnly = DynamicData.Kernel.Optional<ZALDERIX.Domain.Models.DateOnly>;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using DynamicData;
using DynamicData.Kernel;
using ReactiveUI;
using Microsoft.EntityFrameworkCore;
using System.Reactive.Subjects;
using System.Reactive;
using System.Threading;
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using ZALDERIX.UX.Root.TimeAttendance.ViewModels;
using System.Threading.Tasks;

namespace ZALDERIX.UX.Edit.TimeAttendance.ViewModels
{
    using Domain = ZALDERIX.Domain.Models.Attendance;
    using DateOnly = ZALDERIX.Domain.Models.DateOnly;

    /// <summary>
    /// Edits from hearings and the three editable properties are gathered in ChangeTracker, and
    /// every subscription that must end with the editor goes into LifetimeDisposables, which
    /// Dispose releases.
    /// </summary>
    public class EditTimeAttendanceViewModel: UXViewModel, ITracksChanges, IDisposable
    {
        /// <summary>
        /// The order of steps matters: DomainModel must exist before properties are bound to it,
        /// LoadCommand before the date pipeline that runs it, and saveChangesCommand before the
        /// go-to and action bar commands. Nothing is read from the database here; loading starts
        /// with the first Load call.
        /// </summary>
        public EditTimeAttendanceViewModel(IEditTimeAttendanceHost host, DataContextBuilder dataContextBuilder, MessengerContext messengerContext)
        {
            Host                     = host              ?? throw new ArgumentNullException(nameof(host));
            DataContextBuilder       = dataContextBuilder?? throw new ArgumentNullException(nameof(dataContextBuilder));
            MessengerContext         = messengerContext  ?? throw new ArgumentNullException(nameof(messengerContext));
            WorkingAttendanceViewModel = new WorkingAttendanceViewModel().TrackViewModelChanges(this);
            SpecialEventViewModel    = new SpecialEventViewModel().TrackViewModelChanges(this);

            // This editor's own pushes also come back through this stream, so the handler compares
            // each command's Source with MessengerContext to tell its own saves from outside
            // changes.
            messengerContext
                .Messenger.Commands
                .Subscribe(HandleMessengerCommands)
                .DisposeWith(LifetimeDisposables);

            // Keyed by database id, so an add or edit command with an existing id replaces that
            // entry instead of duplicating it. Names are sorted case-insensitively and bound on
            // the main thread. Under DynamicData's Bind, a changeset of more than 25 items resets
            // the bound collection instead of applying each change.
            _cityAutocompleteSource = new DynamicData.SourceCache<CityAutocompleteEntry, int>(x => x.Id);
            _cityAutocompleteSource
                .Connect()
                .Transform(e => e.City)
                .Sort(StringComparer.InvariantCultureIgnoreCase)
                .ObserveOnMainThread()
                .Bind(out _cityAutocomplete, 25)
                .Subscribe();

            // Same pipeline as the city list, projecting each entry to its hearing type name.
            _hearingTypeAutocompleteSource = new DynamicData.SourceCache<HearingTypeAutocompleteEntry, int>(x => x.Id);
            _hearingTypeAutocompleteSource
                .Connect()
                .Transform(e => e.Type)
                .Sort(StringComparer.InvariantCultureIgnoreCase)
                .ObserveOnMainThread()
                .Bind(out _hearingTypeAutocomplete, 25)
                .Subscribe();

            // Whole entries are bound here so hearings can see each judge's kind, and they are
            // sorted by initials only. Two judges with the same initials but different ids both
            // stay in the list.
            _judgeInitialsAutocompleteSource = new DynamicData.SourceCache<JudgeAutocompleteEntry, int>(x => x.Id);
            _judgeInitialsAutocompleteSource
                .Connect()
                .Sort(Comparer<JudgeAutocompleteEntry>.Create((e1, e2) => StringComparer.InvariantCultureIgnoreCase.Compare(e1.Initials, e2.Initials)))
                .ObserveOnMainThread()
                .Bind(out _judgeInitialsAutocomplete, 25)
                .Subscribe();


            // Keyed by the view model instance, so Lookup, Remove and RemoveKey take the view
            // model itself as the key.
            _hearingsSource = new DynamicData.SourceCache<HearingEntry, HearingViewModel>(entry => entry.ViewModel);

            // The predicate is emitted again each time any entry's Deleted value changes. Marking
            // an entry deleted therefore drops it from the visible list while the entry stays in
            // the source until a save or reload.
            var hearingNotDeletedFilter = _hearingsSource.Connect()
                .DynamicCombineLatest(entry => entry.Deleted, _ => false)
                .Select(_ => (Func<HearingEntry, bool>)(e => !e.Deleted.Value));

            // Non-deleted hearings as view models; this feeds the sorted list, the total hours,
            // the Day model and IsEmpty.
            var filtered = _hearingsSource
                .Connect()
                .Filter(hearingNotDeletedFilter)
                .Transform(e => e.ViewModel);

            // A re-sort runs whenever any visible hearing's EarliestStart emits a value, so
            // editing a start time moves the hearing to its new place. Each added item becomes
            // SelectedHearing, so a hearing added with AddHearingCommand is selected at once.
            filtered
                .Sort(Comparer<HearingViewModel>.Default, filtered.DynamicCombineLatest(h => h.DomainModel.EarliestStart.Where(s => s.HasValue), _ => default(Domain.Immutable.ClockTime?)).Select(_ => Unit.Default))
                .ObserveOnMainThread()
                .Bind(out _hearings, 25)
                .OnItemAdded(hvm => this.SelectedHearing = hvm )
                .Subscribe();

            // Sum of Hours over non-deleted hearings only. For example, hearings of 1.5 and 2.25
            // hours give 3.75, and marking the 2.25 one deleted brings the total down to 1.5.
            _totalHearingHours = this.ReadOnlyPropFacade(vm => vm.TotalHearingHours);
            filtered.DynamicCombineLatest(h => h.DomainModel.Hours, hh => hh.Sum()).ToProperty(this, _totalHearingHours);


            // Uses the unfiltered source, so a hearing that is only marked deleted still counts as
            // a change. The flags are OR-ed together, and DistinctUntilChanged passes only real
            // flips.
            var hearingHasChanges = _hearingsSource.Connect()
                .DynamicCombineLatest(h => h.HasChanges, hasChanges => hasChanges.Aggregate(false, (acc, next) => acc | next))
                .DistinctUntilChanged()
                .ToCached();

            // The Day model sees a live list of the visible hearings' domain models, so its
            // hearing list follows additions and deletions made here.
            DomainModel = new Domain.Day(
                filtered.TransformToKeyless(hvm => hvm.DomainModel).AsObservableList()
            );

            // Reset and UpdateOriginalValue reach every entry in the source, including those
            // marked deleted.
            var hearingsHaveChanges = new HasChangesHandler(
                onResetValue: () => { foreach (var entry in _hearingsSource.Items) { entry.ResetValue(); } },
                onUpdateOriginalValue: () => { foreach (var entry in _hearingsSource.Items) { entry.UpdateOriginalValue(); } },
                hasChanges: hearingHasChanges
            );

            ChangeTracker.Add(hearingsHaveChanges);

            // Both are read-only and are fed by the date pipeline below.
            _date      = this.ReadOnlyPropFacade(vm => vm.Date);
            _isInFuture = this.ReadOnlyPropFacade(vm => vm.IsInFuture).DisposeWith(LifetimeDisposables);

            // These three are registered for change tracking here and are bound to DomainModel at
            // the end of the constructor.
            _hoursClosed = this.PropFacade(vm => vm.HoursClosed).TrackChanges(this);
            _isHoliday = this.PropFacade(vm => vm.IsHoliday).TrackChanges(this);
            _notes = this.PropFacade(vm => vm.Notes).TrackChanges(this);


            // Holds only the latest date. Because it replays, a connection made after OnNext still
            // receives that date, which is what Load relies on.
            SelectedDateSubject = new ReplaySubject<DateOnly>(1);
            
            // A DateTime form of the selected date, passed to every hearing view model.
            SelectedDateTimeCache = SelectedDateSubject.Select(d => d.ToDateTime()).ToCached();

            // Publish shares one subscription among the pipelines below and starts it only when
            // Connect is called.
            SelectedDateConnectable = SelectedDateSubject.Publish();

            // Disposing the lifetime also disconnects the date pipeline, if a connection exists.
            Disposable
                .Create(() => SelectedDateConnection?.Dispose())
                .DisposeWith(LifetimeDisposables);

            SelectedDateConnectable
                .ConvertOneWay(source => source.ToDateTime())
                .ToProperty(this, _date);

            // DomainModel.Date is fed as an observer, so the Day model always holds the date being
            // shown.
            SelectedDateConnectable
                .Subscribe(DomainModel.Date);

            LoadCommand = ReactiveCommand.CreateFromTask<DateOnly>(date => LoadAsyncCore(date, CancellationToken.None));
    
            // For each date, IsInFuture starts as true when the date's start is later than now,
            // and a timer set to that moment switches it to false. For example, tomorrow's date
            // reads true until midnight, then false. For a past date it is false from the start.
            // Catch swallows a failed load so later dates still run.
            SelectedDateConnectable
                .Do(d => Observable
                    .Merge(
                        Observable.Return((d.ToDateTime() - DateTime.Now).Ticks > 0),
                        Observable.Timer(d.ToDateTime()).Select(_ => false)
                    )
                    .ToProperty(this, _isInFuture)
                ).Select(d => LoadCommand.Execute(d).Catch(Observable.Empty<Unit>())).Concat().Subscribe(); // each date is loaded in turn, none is skipped while another loads

            // Enabled only while ChangeTracker reports changes; Save checks again before doing
            // anything.
            var saveChangesCommand = ReactiveCommand.CreateFromTask(async () =>
            {
                await Save().ConfigureAwait(false);
            }, ChangeTracker.HasChanges);

            // Invoking the command starts a save without waiting for it, and InvokeCommand skips
            // it when there is nothing to save. The chosen date is pushed afterwards.
            GoToDayOptionsViewModel = new GoToDayOptionsViewModel(Observer.Create<DateOnly>(d =>
            {
                Observable.Return(System.Reactive.Unit.Default).InvokeCommand(saveChangesCommand);
                SelectedDateSubject.OnNext(d);
            }));

            // True only when every part is blank: not a holiday, zero hours closed, notes empty or
            // whitespace, both child view models empty, and every visible hearing empty. With no
            // visible hearings the seed true keeps the result true. Save uses this to choose
            // between removing the day and writing it.
            IsEmpty = Observable.CombineLatest(
                DomainModel.IsHoliday.Select(x => !x),
                DomainModel.HoursClosed.Select(x => x == decimal.Zero),
                DomainModel.Notes.Select(x => string.IsNullOrWhiteSpace(x)),
                WorkingAttendanceViewModel.IsEmpty,
                SpecialEventViewModel.IsEmpty,
                filtered.DynamicCombineLatest(h => h.IsEmpty, x => x.Aggregate(true, (acc, next) => acc & next)),
                (a, b, c, d, e, f) => (a & b & c & d & e & f)
            )
            .ToCached();

            ActionBarViewModel = new ActionBarViewModel(

                parent: this,

                saveAndReturnCommand: ReactiveCommand.Create(() => 
                    {
                        // Start the save, close the editor, then drop the date connection so no
                        // further dates are loaded.
                        Observable.Return(Unit.Default).InvokeCommand(saveChangesCommand);
                        Host.CloseEditor(saveAndClose: true);
                        SelectedDateConnection?.Dispose();
                    }
                ),

                cancelCommand: ReactiveCommand.Create(() => 
                    {
                        // Values are reset before the editor closes, so a closing host sees the
                        // original state.
                        DiscardChanges();
                        Host.CloseEditor(saveAndClose: false);
                        SelectedDateConnection?.Dispose();
                    }
                ),

                previousDayCommand: ReactiveCommand.Create(() => 
                    {
                        // Save, then move one day back from the date shown, for example from the
                        // 10th to the 9th.
                        Observable.Return(Unit.Default).InvokeCommand(saveChangesCommand);
                        SelectedDateSubject.OnNext(DateOnly.FromDateTime(Date.AddDays(-1)));
                    }
                ),

                nextDayCommand: ReactiveCommand.Create(() => 
                    {
                        // Save, then move one day forward from the date shown.
                        Observable.Return(Unit.Default).InvokeCommand(saveChangesCommand);
                        SelectedDateSubject.OnNext(DateOnly.FromDateTime(Date.AddDays(1)));
                    }
                ),

                goToCommand: ReactiveCommand.Create(() => GoToDayOptionsViewModel.SelectedDate = Date),

                saveChangesCommand: saveChangesCommand,

                discardChangesCommand: ReactiveCommand.Create(() => DiscardChanges(), ChangeTracker.HasChanges),
                
                clearCommand: ReactiveCommand.Create(() => Clear(), IsEmpty.Select(e => !e))
            );

            // Each new hearing starts with the default city from the roaming settings, which are
            // read from a new data context on every click.
            AddHearingCommand = ReactiveCommand.Create(() =>
            {
                var hvm = CreateHearing(Domain.HearingSnapshot.Empty);
                hvm.LoadDefaults(GetTimeAttendanceSettings().DefaultCity.Value);
                _hearingsSource.AddOrUpdate(CreateHearingEntry(hvm));
            });

            // Refresh hides the banner and loads the current date again. Clear only hides the
            // banner and keeps the local edits.
            ExternalChangeViewModel = new ExternalChangeViewModel(

                // refresh
                ReactiveCommand.Create(() =>
                {
                    ExternalChangeViewModel.HasExternalChanges = false;
                    Load(DomainModel.Date.Value);
                }),

                // clear
                ReactiveCommand.Create(() => ExternalChangeViewModel.HasExternalChanges = false)
            );

            // These bindings go to the facades created above, so the properties mirror the Day
            // model; notes pass through the converter in both directions.
            DomainModel.IsHoliday.ToProperty(this, _isHoliday);
            DomainModel.HoursClosed.ToProperty(this, _hoursClosed);
            DomainModel.Notes
                .ConvertTwoWay(PreserveWhitespaceFacadeConverter.CreateDefault())
                .ToProperty(this, _notes);

            // The child view models are loaded once, with the parts of this same Day model, and
            // keep them for every later date.
            WorkingAttendanceViewModel.Load(DomainModel.WorkingAttendance);
            SpecialEventViewModel.Load(DomainModel.FTREvent);
        }


        private IEditTimeAttendanceHost Host { get; }

        private MessengerContext MessengerContext { get; }

        private DataContextBuilder DataContextBuilder { get; }

        public ChangeTracker ChangeTracker { get; } = new ChangeTracker();

        public ActionBarViewModel ActionBarViewModel { get; }

        public GoToDayOptionsViewModel GoToDayOptionsViewModel { get; }

        public ExternalChangeViewModel ExternalChangeViewModel { get; }

        public WorkingAttendanceViewModel WorkingAttendanceViewModel { get; } 

        public SpecialEventViewModel SpecialEventViewModel { get; }

        private readonly ReadOnlyObservableCollection<HearingViewModel> _hearings;

        public ReadOnlyObservableCollection<HearingViewModel> Hearings => _hearings;

        /// <summary>
        /// Holds every entry, including those marked deleted; Hearings holds only the visible ones,
        /// sorted.
        /// </summary>
        private readonly DynamicData.SourceCache<HearingEntry, HearingViewModel> _hearingsSource;

        private readonly ReadOnlyPropertyFacade<decimal> _totalHearingHours;

        public decimal TotalHearingHours => _totalHearingHours.Value;

        private readonly ReadOnlyObservableCollection<string> _cityAutocomplete;

        private readonly DynamicData.SourceCache<CityAutocompleteEntry, int> _cityAutocompleteSource;
    
        private readonly ReadOnlyObservableCollection<string> _hearingTypeAutocomplete;

        private readonly DynamicData.SourceCache<HearingTypeAutocompleteEntry, int> _hearingTypeAutocompleteSource;

        private readonly ReadOnlyObservableCollection<JudgeAutocompleteEntry> _judgeInitialsAutocomplete;

        private readonly DynamicData.SourceCache<JudgeAutocompleteEntry, int> _judgeInitialsAutocompleteSource;

        private ReactiveCommand<DateOnly, Unit> LoadCommand { get; }

        public ReactiveCommand<Unit, Unit> AddHearingCommand { get; }

        /// <summary>
        /// Set once all three lists have loaded. After that, changes to these lists arrive only
        /// through messenger commands.
        /// </summary>
        private bool AutocompleteEntriesAreLoaded { get; set; }

        public Domain.Day DomainModel { get; }

        private ReplaySubject<DateOnly> SelectedDateSubject { get; }

        private ICachedObservable<DateTime> SelectedDateTimeCache { get; }

        private IConnectableObservable<DateOnly> SelectedDateConnectable { get; }

        /// <summary>
        /// Set by Load. It is disposed by save-and-return, by cancel and when the lifetime is
        /// disposed.
        /// </summary>
        private IDisposable SelectedDateConnection { get; set; }

        private readonly ReadOnlyPropertyFacade<DateTime> _date;
        public DateTime Date => _date.Value;

        private readonly ReadOnlyPropertyFacade<bool> _isInFuture;
        public bool IsInFuture => _isInFuture.Value;

        private readonly PropertyFacade<bool> _isHoliday;
        public bool IsHoliday
        {
            get => _isHoliday.Value;
            set => _isHoliday.Value = value;
        }

        private readonly PropertyFacade<decimal> _hoursClosed;
        public decimal HoursClosed
        {
            get => _hoursClosed.Value;
            set => _hoursClosed.Value = value;
        }

        private readonly PropertyFacade<string> _notes;
        public string Notes
        {
            get => _notes.Value;
            set => _notes.Value = value;
        }

        private HearingViewModel _selectedHearing;
        /// <summary>
        /// Set automatically when a hearing is added, after a full reload, and when the selected
        /// hearing is deleted.
        /// </summary>
        public HearingViewModel SelectedHearing
        {
            get => _selectedHearing;
            set => this.RaiseAndSetIfChanged(ref _selectedHearing, value);
        }

        public IReadOnlyValueObservable<bool> IsEmpty { get; }

        public void Dispose()
        {
            LifetimeDisposables.Dispose();
        }

        private CompositeDisposable LifetimeDisposables { get; } = new CompositeDisposable();

        /// <summary>
        /// The city, hearing type and judge commands mirror repository changes into the
        /// autocomplete caches by id. The day and hearing commands either reconcile this editor's
        /// own saves or flag changes made elsewhere.
        /// </summary>
        private void HandleMessengerCommands(ContextCommand ctxCmd)
        {
            switch (ctxCmd.Command)
            {
                case ZALDERIX.Services.Repository.Commands.AddCityCommand addCmd:
                    _cityAutocompleteSource.AddOrUpdate(new CityAutocompleteEntry(addCmd.Id, addCmd.City));
                    break;

                case ZALDERIX.Services.Repository.Commands.EditCityCommand editCmd:
                    _cityAutocompleteSource.AddOrUpdate(new CityAutocompleteEntry(editCmd.Id, editCmd.City));
                    break;

                case ZALDERIX.Services.Repository.Commands.RemoveCityCommand rmCmd:
                    _cityAutocompleteSource.RemoveKey(rmCmd.Id);
                    break;

                case ZALDERIX.Services.Repository.Commands.AddHearingTypeCommand addCmd:
                    _hearingTypeAutocompleteSource.AddOrUpdate(new HearingTypeAutocompleteEntry(addCmd.Id, addCmd.Name));
                    break;

                case ZALDERIX.Services.Repository.Commands.UpdateHearingTypeCommand updateCmd:
                    _hearingTypeAutocompleteSource.AddOrUpdate(new HearingTypeAutocompleteEntry(updateCmd.Id, updateCmd.Name));
                    break;

                case ZALDERIX.Services.Repository.Commands.RemoveHearingTypeCommand rmCmd:
                    _hearingTypeAutocompleteSource.RemoveKey(rmCmd.Id);
                    break;

                case ZALDERIX.Services.Repository.Commands.AddJudgeCommand addCmd:
                    _judgeInitialsAutocompleteSource.AddOrUpdate(new JudgeAutocompleteEntry(addCmd.Id, addCmd.Initials, addCmd.Kind));
                    break;

                case ZALDERIX.Services.Repository.Commands.UpdateJudgeCommand updateCmd:
                    _judgeInitialsAutocompleteSource.AddOrUpdate(new JudgeAutocompleteEntry(updateCmd.Id, updateCmd.Initials, updateCmd.Kind));
                    break;

                case ZALDERIX.Services.Repository.Commands.RemoveJudgeCommand rmCmd:
                    _judgeInitialsAutocompleteSource.RemoveKey(rmCmd.Id);
                    break;

                // Any change at day level is reported to the host as an edit.
                case ZALDERIX.Services.Repository.Commands.EnsureDayExistsCommand _:
                    Host.MadeEdit();
                    break;

                case ZALDERIX.Services.Repository.Commands.AddOrUpdateDayIgnoreHearingsCommand addCmd:
                    // Only an update to the shown date made from another source raises the banner;
                    // this editor's own day saves are ignored here.
                    if (addCmd.Day.Date == DomainModel.Date.Value && ctxCmd.Source != MessengerContext)
                    {
                        OnExternalUpdate();
                    }
                    Host.MadeEdit();
                    break;

                case ZALDERIX.Services.Repository.Commands.RemoveDayCommand rmCmd:
                    // An own removal for this date is reloaded, which finds no row and so shows a
                    // blank day with one default hearing. A removal from elsewhere only raises the
                    // banner.
                    if (rmCmd.EntryDate == DomainModel.Date.Value)
                    {
                        if (ctxCmd.Source == MessengerContext)
                        {
                            Load(DomainModel.Date.Value);
                        }
                        else
                        {
                            OnExternalUpdate();
                        }
                    }
                    break;

                case ZALDERIX.Services.Repository.Commands.AddHearingCommand addCmd:
                    // An outside addition for the shown date raises the banner. This editor's own
                    // addition replaces its entry with a fresh view model built from the saved
                    // hearing.
                    if (ctxCmd.Source != MessengerContext && addCmd.Hearing.Day.Id.Value == DomainModel.Date.Value)
                    {
                        OnExternalUpdate();
                    }
                    else if (ctxCmd.Source == MessengerContext && addCmd.Hearing.Day.Id.Value == DomainModel.Date.Value)
                    {
                        // The saved hearing replaces the entry it was saved from.
                        var saved = _hearingsSource.Keys.SingleOrDefault(h => h.DomainModel == addCmd.Hearing);
                        // Removal and addition run in one changeset, and the new view model
                        // becomes selected when it is added.
                        _hearingsSource.Edit(edit =>
                        {
                            if (saved != null) { edit.RemoveKey(saved); }
                            edit.AddOrUpdate(CreateHearingEntry(CreateHearing(addCmd.Hearing.GetSnapshot())));
                        });
                    }
                    Host.MadeEdit();
                    break;

                case ZALDERIX.Services.Repository.Commands.UpdateHearingCommand updateCmd:
                    // Only outside updates to a hearing shown here are handled; the matching entry
                    // is marked before the banner is raised, and own updates are ignored.
                    if (ctxCmd.Source != MessengerContext && updateCmd.Hearing.Day.Id.Value == DomainModel.Date.Value)
                    {
                        var vm = _hearingsSource.Keys
                            .SingleOrDefault(h => h.DomainModel.Id.Value == updateCmd.Hearing.Id.Value);

                        if (vm != null)
                        {
                            _hearingsSource.Lookup(vm).Value.MarkAddedFromExternalSource(updateCmd.Hearing.Id.Value);
                            OnExternalUpdate();
                        }
                    }
                    break;

                case ZALDERIX.Services.Repository.Commands.RemoveHearingCommand removeCmd:
                    // An outside removal is matched by hearing id alone, whatever the date; the
                    // entry is marked and the banner raised.
                    if (ctxCmd.Source != MessengerContext)
                    {
                        var vm = _hearingsSource.Keys
                            .SingleOrDefault(h => h.DomainModel.Id.Value == removeCmd.Id);

                        if (vm != null)
                        {
                            _hearingsSource.Lookup(vm).Value.MarkDeletedFromExternalSource();
                            OnExternalUpdate();
                        }
                    }
                    break;
            }
        }

        private void OnExternalUpdate()
        {
            ExternalChangeViewModel.HasExternalChanges = true;
        }

        /// <summary>
        /// Every hearing shares the same autocomplete collections, messenger and selected-date
        /// cache. Its delete callback comes back to DeleteHearing.
        /// </summary>
        private HearingViewModel CreateHearing(Domain.HearingSnapshot hearing)
        {
            var svm = new HearingViewModel(onDelete: hvm => DeleteHearing(hvm), 
                _cityAutocomplete, _hearingTypeAutocomplete, _judgeInitialsAutocomplete, MessengerContext,
                SelectedDateTimeCache);

            svm.Load(hearing);

            return svm;
        }

        private void DiscardChanges()
        {
            // Resets every tracker registered with ChangeTracker, the hearings' tracker included.
            ChangeTracker.ResetValue();
        }

        private ZALDERIX.Domain.Models.Settings.RoamingTimeAttendance GetTimeAttendanceSettings()
        {
            // A new data context is opened for each call and disposed once the settings have been
            // read.
            using (var ctx = DataContextBuilder.GetInstance())
            {
                return ctx.RoamingContext.TimeAttendance.Read();
            }
        }

        /// <summary>
        /// Clear, as the user sees it: saved hearings are only marked deleted, so the next save can
        /// send their removal, while unsaved ones are disposed and dropped. Unsaved entries are
        /// collected first and removed after the loop, so the items being iterated are not changed.
        /// For example, two saved hearings and one new one leave two marked entries plus one new
        /// blank hearing.
        /// </summary>
        private void Clear()
        {
            DomainModel.Clear();
            _hearingsSource.Edit(edit =>
            {
                List<HearingEntry> newEntriesMarkedForDeletion = null;
                foreach (var entry in edit.Items)
                {
                    if(entry.IsPersisted)
                    {
                        if(!entry.Deleted.Value)
                            entry.MarkDeleted();
                    }
                    else
                    {
                        if (newEntriesMarkedForDeletion == null)
                            newEntriesMarkedForDeletion = new List<HearingEntry>();
                        newEntriesMarkedForDeletion.Add(entry);
                    }
                }

                if(newEntriesMarkedForDeletion != null)
                {
                    foreach (var entry in newEntriesMarkedForDeletion)
                    {
                        entry.Dispose();
                    }
                    edit.Remove(newEntriesMarkedForDeletion);
                }

                var hvm = CreateHearing(Domain.HearingSnapshot.Empty);
                hvm.LoadDefaults(GetTimeAttendanceSettings().DefaultCity.Value);
                edit.AddOrUpdate(CreateHearingEntry(hvm));
            });
        }

        /// <summary>
        /// Used when loading a date with no stored row. Every entry is dropped without marking
        /// deletions, and one default hearing is added.
        /// </summary>
        private void ClearCore()
        {
            DomainModel.Clear();
            _hearingsSource.Edit(edit =>
            {
                edit.Clear();
                var hvm = CreateHearing(Domain.HearingSnapshot.Empty);
                hvm.LoadDefaults(GetTimeAttendanceSettings().DefaultCity.Value);
                edit.AddOrUpdate(CreateHearingEntry(hvm));
            });
        }
        
        /// <summary>
        /// One data context serves the whole load. Autocomplete lists are filled first, then the
        /// day is read without tracking, together with its hearings and their time spans. In both
        /// branches the loaded state becomes the new original, so HasChanges starts out false.
        /// </summary>
        private async Task LoadAsyncCore(ZALDERIX.Domain.Models.DateOnly date, CancellationToken ct)
        {
            using (var ctx = DataContextBuilder.GetInstance())
            {
                await EnsureAutocompleteEntriesLoaded(ctx.DbContext, ct).ConfigureAwait(false);

                var data = await ctx.DbContext.Days
                    .AsNoTracking()
                    .Include(d => d.Hearings)
                        .ThenInclude(h => h.HearingTimeSpans)
                    .FirstOrDefaultAsync(d => d.EntryDate == date, ct)
                    .ConfigureAwait(false);

                if (data == null)
                {
                    ClearCore();
                }
                else
                {
                    var snap = data.ToSnapshot();
                    DomainModel.MapFromSnapshot(snap);
                    LoadHearings(snap.Hearings);
                }

                ChangeTracker.UpdateOriginalValue();
            }
        }

        public void Load(DateOnly date)
        {
            // OnNext comes before Connect; the replay subject hands this date to the new
            // connection, which then loads it.
            SelectedDateSubject.OnNext(date);
            SelectedDateConnection = SelectedDateConnectable.Connect();
        }

        /// <summary>
        /// The flag is set only after all three queries have finished, so a failed or cancelled
        /// load leaves it false and the next load tries again. Entries are added by id, so running
        /// this again cannot duplicate them.
        /// </summary>
        private async Task EnsureAutocompleteEntriesLoaded(Context ctx, CancellationToken ct)
        {
            if (AutocompleteEntriesAreLoaded)
                return;

            {
                var cities = await ctx.Cities
                    .AsNoTracking()
                    .Select(c => new CityAutocompleteEntry(c.Id, c.CityName))
                    .ToListAsync(ct).ConfigureAwait(false);

                _cityAutocompleteSource.AddOrUpdate(cities);
            }
            {
                var hearingTypes = await ctx.HearingTypes
                    .AsNoTracking()
                    .Select(h => new HearingTypeAutocompleteEntry(h.Id, h.Hearing))
                    .ToListAsync(ct).ConfigureAwait(false);

                _hearingTypeAutocompleteSource.AddOrUpdate(hearingTypes);
            }
            {
                // Only id, initials and kind are queried; the kind is converted to its domain form
                // after the list has been read.
                var judges = ctx.Judges
                    .AsNoTracking()
                    .Select(j => new {
                        id = j.Id,
                        init = j.Initials,
                        dbKind = j.JudgeKind,
                    });

                var judgeList = await judges
                    .ToListAsync(ct).ConfigureAwait(false);

                _judgeInitialsAutocompleteSource.AddOrUpdate(judgeList.Select(j => new JudgeAutocompleteEntry(j.id, j.init, DB.JudgeExtensions.ToDomain(j.dbKind))));
            }
            AutocompleteEntriesAreLoaded = true;
        }

        /// <summary>
        /// All entries are replaced in one changeset, and selection then moves to the first hearing
        /// in sorted order, or null when there are none.
        /// </summary>
        private void LoadHearings(IEnumerable<Domain.HearingSnapshot> hearings)
        {
            _hearingsSource.Edit(edit =>
            {
                edit.Clear();
                var vms = hearings.Select(h => CreateHearing(h));

                foreach (var vm in vms)
                {
                    edit.AddOrUpdate(CreateHearingEntry(vm));
                }
            });

            // no longer have a selection after replacing all hearings
            SelectedHearing = Hearings.FirstOrDefault();
        }

        /// <summary>
        /// An unknown view model throws. A hearing with id 0 has never been saved and is removed
        /// outright; any other is only marked deleted, so Save sends its RemoveHearingCommand. If
        /// it was selected, selection moves to the first other visible hearing, or null.
        /// </summary>
        private void DeleteHearing(HearingViewModel hearingViewModel)
        {
            var found = _hearingsSource.Lookup(hearingViewModel);
            if (!found.HasValue)
                throw new InvalidOperationException("Could not find the given hearing.");

            if (found.Value.ViewModel.DomainModel.Id.Value == 0)
            {
                _hearingsSource.Remove(hearingViewModel);
            }
            else
            {
                found.Value.MarkDeleted();
            }

            if (SelectedHearing == hearingViewModel)
            {
                SelectedHearing = Hearings.FirstOrDefault(h => h != hearingViewModel);
            }
        }

        private async Task Save()
        {
            // With no changes, nothing is pushed and the host is not told of an edit.
            if (!ChangeTracker.HasChanges.Value)
            {
                return;
            }

            // An empty day becomes a RemoveDayCommand. In that case the hearing save and delete
            // commands are filtered out, since the whole day goes.
            ZALDERIX.Services.Repository.Commands.IRepositoryCommand dayCommand = !IsEmpty.Value
                ? (ZALDERIX.Services.Repository.Commands.IRepositoryCommand)new ZALDERIX.Services.Repository.Commands.AddOrUpdateDayIgnoreHearingsCommand(DomainModel.GetSnapshotIgnoreHearings())
                : new ZALDERIX.Services.Repository.Commands.RemoveDayCommand(DomainModel.Date.Value);

            // The autocomplete and hearing sequences are lazy, so they read the hearings as they
            // stand when the messenger enumerates them.
            var cmds = AddAutocompleteCities().Merge(
                AddAutocompleteJudges(),
                AddAutocompleteHearingTypes(),
                  new[] { dayCommand },
                    AddOrUpdateHearings().Where(a => !(dayCommand is ZALDERIX.Services.Repository.Commands.RemoveDayCommand)),
                    DeleteMarkedHearings().Where(a => !(dayCommand is ZALDERIX.Services.Repository.Commands.RemoveDayCommand))
            );

            await MessengerContext.Push(CancellationToken.None, cmds).ConfigureAwait(false);
            // Only after the push has finished do the current values become the original ones and
            // the host is told of an edit.
            ChangeTracker.UpdateOriginalValue();
            Host.MadeEdit();
        }

        /// <summary>
        /// Trimmed, distinct, non-blank hearing types from visible hearings that the list does not
        /// already contain. The check is exact and case-sensitive, so "trial" is added even when
        /// "Trial" exists.
        /// </summary>
        private IEnumerable<ZALDERIX.Services.Repository.Commands.IRepositoryCommand> AddAutocompleteHearingTypes()
        {
            var types = _hearingTypeAutocomplete;

            var fromHearings = Hearings
                .Select(hvm => hvm.HearingType?.Trim())
                .Where(type => !string.IsNullOrWhiteSpace(type))
                .Distinct();

            foreach (var type in fromHearings)
            {
                if (!types.Contains(type))
                {
                    yield return new ZALDERIX.Services.Repository.Commands.AddHearingTypeCommand(type);
                }
            }
        }

        /// <summary>
        /// Pairs of initials and kind are made distinct, but only the initials are checked against
        /// the list. Existing initials are skipped whatever their kind, and the same new initials
        /// with two kinds give two commands.
        /// </summary>
        private IEnumerable<ZALDERIX.Services.Repository.Commands.IRepositoryCommand> AddAutocompleteJudges()
        {
            var judges = _judgeInitialsAutocomplete.Select(j => j.Initials);

            var fromHearings = Hearings
                .Select(hvm => (initials: hvm.JudgeInfoViewModel.Initials?.Trim(), type: hvm.JudgeInfoViewModel.Type))
                .Where(j => !string.IsNullOrWhiteSpace(j.initials))
                .Distinct();

            foreach (var j in fromHearings)
            {
                var (initials, kind) = j;

                if (!judges.Contains(initials))
                {
                    yield return new ZALDERIX.Services.Repository.Commands.AddJudgeCommand(initials, kind.ToDomain());
                }
            }
        }

        /// <summary>
        /// Same rule as for hearing types: trimmed, distinct, non-blank cities not already in the
        /// list, matched exactly.
        /// </summary>
        private IEnumerable<ZALDERIX.Services.Repository.Commands.IRepositoryCommand> AddAutocompleteCities()
        {
            var cities = _cityAutocomplete;

            var fromHearings = Hearings
                .Select(hvm => hvm.City?.Trim())
                .Where(c => !string.IsNullOrWhiteSpace(c))
                .Distinct();

            foreach (var city in fromHearings)
            {
                if (!cities.Contains(city))
                {
                    yield return new ZALDERIX.Services.Repository.Commands.AddCityCommand(city);
                }
            }
        }

        /// <summary>
        /// Visible hearings only; a hearing whose save command is empty adds nothing.
        /// </summary>
        private IEnumerable<ZALDERIX.Services.Repository.Commands.IRepositoryCommand> AddOrUpdateHearings()
        {
            return Hearings.Select(h => h.GetSaveCommand()).Where(opt => opt.HasValue).Select(opt => opt.Value);
        }

        /// <summary>
        /// Only entries that are both marked deleted and already saved produce a removal by
        /// database id.
        /// </summary>
        private IEnumerable<ZALDERIX.Services.Repository.Commands.IRepositoryCommand> DeleteMarkedHearings()
        {
            return _hearingsSource.Items
                .Where(entry => entry.Deleted.Value && entry.IsPersisted)
                .Select(entry => new ZALDERIX.Services.Repository.Commands.RemoveHearingCommand(entry.ViewModel.DomainModel.Id.Value));
        }

        private HearingEntry CreateHearingEntry(HearingViewModel hvm)
        {
            return new HearingEntry(hvm);
        }
    }
}
