/*
 * Edits one hearing. Its domain model fields are exposed as two-way, change-tracked properties,
 * and display strings and an emptiness flag are derived from them. Its time spans are held in a
 * cache keyed by view model, with deleted spans filtered out of what the domain model sees. Load
 * fills the fields and the spans and then sets the change baseline, and LoadDefaults sets the city
 * and its baseline on its own. GetSaveCommand chooses add, update or nothing from the id, the
 * emptiness and the change state. CompareTo orders hearings by the start of their first span, then
 * by id, then by creation order.
 */
using DynamicData;
using DynamicData.Binding;
using DynamicData.Kernel;
using ReactiveUI;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using ZALDERIX.Documentation;
using ZALDERIX.Domain.Models.Attendance;
using ZALDERIX.Domain.Models.Attendance.Immutable;
using ZALDERIX.Services.Repository;
using ZALDERIX.Services.Repository.Commands;
using ZALDERIX.UX.FacadeConverters;
using ZALDERIX.UX.Permissions;

namespace ZALDERIX.UX.Edit.TimeAttendance.ViewModels
{
    public sealed class HearingViewModel : UXViewModel, IComparable<HearingViewModel>, IComparable, ITracksChanges, IDisposable
    {
        private readonly PropertyFacade<string> _city;
        private readonly ReadOnlyObservableCollection<string> _cityAutocomplete;
        private readonly PropertyFacade<string> _hearingType;
        private readonly ReadOnlyObservableCollection<string> _hearingTypeAutocomplete;
        private readonly PropertyFacade<bool> _coveredBySubstitute;
        private readonly PropertyFacade<string> _caseNumber;
        private readonly PropertyFacade<string> _caseCaption;
        private readonly ReadOnlyPropertyFacade<string> _caseShortName;
        private readonly SourceCache<HearingTimeSpanEntry, HearingTimeSpanViewModel> _hearingTimeSpansSource;
        private readonly ReadOnlyPropertyFacade<string> _startEndTimeDisplay;
        private readonly PropertyFacade<decimal> _hours;
        private readonly PropertyFacade<string> _notes;
        /// <summary>
        /// Set by LoadDefaults. The IsEmpty lambda reads it each time the city changes, so a city
        /// equal to it counts as blank.
        /// </summary>
        private string _defaultCity;
        /// <summary>
        /// Shared by all instances. Interlocked.Increment gives each instance its own next number,
        /// which CompareTo uses as the last tie-breaker.
        /// </summary>
        private static int _lastCreationOrder;
        private readonly int _creationOrder = System.Threading.Interlocked.Increment(ref _lastCreationOrder);

        /// <summary>
        /// Gets the time-span handler added in the constructor. Load and LoadDefaults move its
        /// baseline.
        /// </summary>
        public ChangeTracker ChangeTracker { get; } = new ChangeTracker();

        /// <summary>
        /// The constructor adds only the judge info view model to it, and Dispose releases it.
        /// </summary>
        private CompositeDisposable Disposables { get; } = new CompositeDisposable();

        public HearingViewModel(Action<HearingViewModel> onDelete, ReadOnlyObservableCollection<string> cityAutocomplete, ReadOnlyObservableCollection<string> hearingTypeAutocomplete, ReadOnlyObservableCollection<JudgeAutocompleteEntry> judgeInitialsAutocomplete, MessengerContext messengerContext, IReadOnlyValueObservable<DateTime> currentDate)
        {
            if (onDelete == null) { throw new ArgumentNullException(nameof(onDelete)); }
            if (currentDate == null) { throw new ArgumentNullException(nameof(currentDate)); }

            _cityAutocomplete = cityAutocomplete ?? throw new ArgumentNullException(nameof(cityAutocomplete));
            _hearingTypeAutocomplete = hearingTypeAutocomplete ?? throw new ArgumentNullException(nameof(hearingTypeAutocomplete));
            if (messengerContext == null) { throw new ArgumentNullException(nameof(messengerContext)); }

            // The facades are created first and then bound to the domain model values by the
            // ToProperty calls further down.
            _city = this.PropFacade(vm => vm.City).TrackChanges(this);
            _hearingType = this.PropFacade(vm => vm.HearingType).TrackChanges(this);
            _coveredBySubstitute = this.PropFacade(vm => vm.CoveredBySubstitute).TrackChanges(this);
            _caseNumber = this.PropFacade(vm => vm.CaseNumber).TrackChanges(this);
            _caseCaption = this.PropFacade(vm => vm.CaseCaption).TrackChanges(this);
            _notes = this.PropFacade(vm => vm.Notes).TrackChanges(this);
            _hours = this.PropFacade(vm => vm.Hours).TrackChanges(this);

            _caseShortName = this.ReadOnlyPropFacade(vm => vm.CaseShortName);

            // Entries are keyed by their view model instance, so AddOrUpdate with the same view
            // model replaces the entry instead of adding a second one.
            _hearingTimeSpansSource = new SourceCache<HearingTimeSpanEntry, HearingTimeSpanViewModel>(entry => entry.ViewModel);

            // The filter predicate is sent out again whenever any entry's Deleted value changes. A
            // span marked deleted therefore leaves this stream but stays in the cache. Top keeps
            // only the first view model in Comparer.Default order, so at most one span passes
            // through.
            var hearingTimeSpansWithoutDeleted = _hearingTimeSpansSource.Connect()
                .Filter(_hearingTimeSpansSource.Connect()
                    .DynamicCombineLatest(entry => entry.Deleted, _ => false)
                    .Select(_ => (Func<HearingTimeSpanEntry, bool>)(e => !e.Deleted.Value)))
                .Transform(e => e.ViewModel)
                .Top(Comparer<HearingTimeSpanViewModel>.Default, 1);

            // The hearing's domain model sees only the domain model of that single visible span,
            // as a keyless list.
            DomainModel = new Hearing(hearingTimeSpansWithoutDeleted.TransformToKeyless(htsvm => htsvm.DomainModel).AsObservableList());

            CopyHearingOptionsViewModel = new CopyHearingOptionsViewModel(DomainModel, messengerContext, currentDate);

            CopyCommand = ReactiveCommand.Create(() =>
            {
                CopyHearingOptionsViewModel.Activate();
            });

            // This only hands the hearing to onDelete, so the owner decides what deleting it
            // means.
            DeleteCommand = ReactiveCommand.Create(() =>
            {
                onDelete(this);
            });

            // The callbacks are read when the command runs, not when it is created, so they are
            // the ones later stored by Initialize.
            EditCitiesCommand = ReactiveCommand.Create(() =>
            {
                OnEditCities();
            });

            EditHearingTypesCommand = ReactiveCommand.Create(() =>
            {
                OnEditHearingTypes();
            });

            // True if any cached entry has changes, including entries marked deleted. The seed
            // false means an empty list reports no changes.
            var hasChanges = _hearingTimeSpansSource.Connect()
                .DynamicCombineLatest(entry => entry.HasChanges, changes => changes.Aggregate(false, (next, cur) => next || cur))
                .DistinctUntilChanged()
                .ToCached();

            // Reset and accept-original go through every cached entry, including deleted ones. A
            // reset therefore also clears their deleted flags.
            ChangeTracker.Add(new HasChangesHandler(
                onResetValue: () =>
                {
                    foreach (var hts in _hearingTimeSpansSource.Items)
                        hts.ResetValue();
                },
                onUpdateOriginalValue: () =>
                {
                    foreach (var hts in _hearingTimeSpansSource.Items)
                        hts.UpdateOriginalValue();
                },
                hasChanges: hasChanges));

            // The span that becomes visible is stored, and the change notice is raised by hand. A
            // removal does nothing, so the property keeps the span it last held.
            hearingTimeSpansWithoutDeleted
                .OnItemAdded(htsvm =>
                {
                    HearingTimeSpanViewModel = htsvm;
                    this.RaisePropertyChanged(nameof(HearingTimeSpanViewModel));
                })
                .OnItemRemoved(htsvm => { })
                .ObserveOnMainThread()
                .Subscribe();

            DomainModel.CaseNumber.CombineLatest(
                DomainModel.CaseCaption,
                DomainModel.JudgeInfo.Initials, (cn, cc, init) =>
                {
                    // Blank parts are skipped. For example, initials "X", number "12" and a blank
                    // caption give "X; 12".
                    return JoinStrings(init, JoinStrings(cn, cc, "; "), "; ");
                }).ToProperty(this, _caseShortName);

            _startEndTimeDisplay = this.ReadOnlyPropFacade(vm => vm.StartEndTimeDisplay);

            DomainModel.EarliestStart.CombineLatest(
                DomainModel.LatestStop,
                (ClockTime? start, ClockTime? stop) =>
                {
                    // A time is placed on DateTime.MinValue only so that it can use the DateTime
                    // "h:mm tt" format. For example, a start of 13:05 and a stop of 14:30 give
                    // "1:05 PM to 2:30 PM" in an AM/PM culture.
                    var startDate = start == null ? (DateTime?)null : DateTime.MinValue.Add(start.Value.ToTimeSpan());
                    var stopDate = stop == null ? (DateTime?)null : DateTime.MinValue.Add(stop.Value.ToTimeSpan());
                    // No start and no stop give null, not an empty string.
                    if (start == null && stop == null)
                    {
                        return null;
                    }
                    else if (start == null && stop != null)
                    {
                        // A missing start is shown as a placeholder, while a missing stop below
                        // shows the start time alone.
                        return String.Format($"--:-- to {stopDate:h:mm tt}");
                    }
                    else if (start != null && stop == null)
                    {
                        return String.Format($"{startDate:h:mm tt}");
                    }
                    else
                    {
                        return String.Format($"{startDate:h:mm tt} to {stopDate:h:mm tt}");
                    }
                }).ToProperty(this, _startEndTimeDisplay);

            // The judge info is added to this hearing's change tracking and disposed with it. The
            // pages view model below is only tracked.
            JudgeInfoViewModel = new JudgeInfoViewModel(DomainModel.JudgeInfo, judgeInitialsAutocomplete)
                .TrackViewModelChanges(this)
                .DisposeWith(Disposables);

            PagesViewModel = new PagesViewModel(DomainModel.Pages)
                .TrackViewModelChanges(this);

            DomainModel.City.ToProperty(this, _city);
            // Hearing type, case number and caption are the only values sent through the
            // whitespace converter. City, substitute, notes and hours are bound directly.
            DomainModel.HearingType.ConvertTwoWay(PreserveWhitespaceFacadeConverter.CreateDefault()).ToProperty(this, _hearingType);
            DomainModel.CoveredBySubstitute.ToProperty(this, _coveredBySubstitute);
            DomainModel.CaseNumber.ConvertTwoWay(PreserveWhitespaceFacadeConverter.CreateDefault()).ToProperty(this, _caseNumber);
            DomainModel.CaseCaption.ConvertTwoWay(PreserveWhitespaceFacadeConverter.CreateDefault()).ToProperty(this, _caseCaption);
            DomainModel.Notes.ToProperty(this, _notes);
            DomainModel.Hours.ToProperty(this, _hours);

            // True only when every part is at its blank value: city blank or equal to the default,
            // no type, no substitute, no case number or caption, no notes, zero hours, empty judge
            // info and pages, and every visible span empty. The seed true means no visible spans
            // counts as empty.
            IsEmpty = DomainModel.City.Select(c => string.IsNullOrWhiteSpace(c) || c == _defaultCity)
                .CombineLatest(DomainModel.HearingType.Select(x => string.IsNullOrWhiteSpace(x)),
                DomainModel.CoveredBySubstitute.Select(x => !x),
                DomainModel.CaseNumber.Select(x => string.IsNullOrWhiteSpace(x)),
                DomainModel.CaseCaption.Select(x => string.IsNullOrWhiteSpace(x)),
                DomainModel.Notes.Select(x => string.IsNullOrWhiteSpace(x)),
                DomainModel.Hours.Select(x => x == 0m),
                JudgeInfoViewModel.IsEmpty,
                hearingTimeSpansWithoutDeleted
                    .DynamicCombineLatest(hts => hts.IsEmpty, empties => empties.Aggregate(true, (a, b) => a && b)),
                PagesViewModel.IsEmpty,
                (a, b, c, d, e, f, g, h, i, j) => a && b && c && d && e && f && g && h && i && j)
                .DistinctUntilChanged()
                .ToCached();
        }

        /// <summary>
        /// Trims both values and gives "x, separator, y" only when both have text. Otherwise it
        /// gives the one with text, or an empty string when both are blank. For example, " A " and
        /// " " give "A".
        /// </summary>
        private string JoinStrings(string x, string y, string separator)
        {
            if (!string.IsNullOrWhiteSpace(x) && !string.IsNullOrWhiteSpace(y)) return x?.Trim() + separator + y?.Trim();
            if (string.IsNullOrWhiteSpace(x)) return y?.Trim() ?? String.Empty;
            return x?.Trim() ?? String.Empty;
        }

        public string City
        {
            get => _city.Value;
            set => _city.Value = value;
        }

        public ReadOnlyObservableCollection<string> CityAutocomplete => _cityAutocomplete;

        public string HearingType
        {
            get => _hearingType.Value;
            set => _hearingType.Value = value;
        }

        public ReadOnlyObservableCollection<string> HearingTypeAutocomplete => _hearingTypeAutocomplete;

        public bool CoveredBySubstitute
        {
            get => _coveredBySubstitute.Value;
            set => _coveredBySubstitute.Value = value;
        }

        public string CaseNumber
        {
            get => _caseNumber.Value;
            set => _caseNumber.Value = value;
        }

        public string CaseCaption
        {
            get => _caseCaption.Value;
            set => _caseCaption.Value = value;
        }

        public string CaseShortName => _caseShortName.Value;

        public JudgeInfoViewModel JudgeInfoViewModel { get; }

        /// <summary>
        /// The last span to pass the visible filter. It is null until a span is added.
        /// </summary>
        public HearingTimeSpanViewModel HearingTimeSpanViewModel { get; private set; }

        public PagesViewModel PagesViewModel { get; }

        public string StartEndTimeDisplay => _startEndTimeDisplay.Value;

        public decimal Hours
        {
            get => _hours.Value;
            set => _hours.Value = value;
        }

        public string Notes
        {
            get => _notes.Value;
            set => _notes.Value = value;
        }

        public ReactiveCommand<Unit, Unit> CopyCommand { get; }

        public ReactiveCommand<Unit, Unit> DeleteCommand { get; }

        public ReactiveCommand<Unit, Unit> EditCitiesCommand { get; }

        public ReactiveCommand<Unit, Unit> EditHearingTypesCommand { get; }

        public Hearing DomainModel { get; }

        public CopyHearingOptionsViewModel CopyHearingOptionsViewModel { get; }

        public IReadOnlyValueObservable<bool> IsEmpty { get; }

        private Action OnEditCities { get; set; }

        private Action OnEditHearingTypes { get; set; }

        /// <summary>
        /// Stores the callbacks that EditCitiesCommand and EditHearingTypesCommand call. Null
        /// callbacks are rejected.
        /// </summary>
        public void Initialize(Action onEditCities, Action onEditHearingTypes)
        {
            OnEditCities = onEditCities ?? throw new ArgumentNullException(nameof(onEditCities));
            OnEditHearingTypes = onEditHearingTypes ?? throw new ArgumentNullException(nameof(onEditHearingTypes));
        }

        /// <summary>
        /// Writes straight to the domain model, and the facades follow through their bindings. The
        /// span cache is rebuilt in one Edit batch. The baseline is accepted last, so a freshly
        /// loaded hearing reports no changes.
        /// </summary>
        public void Load(HearingSnapshot model)
        {
            if (model == null) { throw new ArgumentNullException(nameof(model)); }

            DomainModel.Id.Value = model.Id;

            DomainModel.City.Value = model.City;
            DomainModel.CoveredBySubstitute.Value = model.CoveredBySubstitute;

            // The judge initials and kind are set on the domain model before the judge view model
            // loads the same snapshot.
            DomainModel.JudgeInfo.Initials.Value = model.JudgeInfo.Initials;
            DomainModel.JudgeInfo.Kind.Value = model.JudgeInfo.Kind;
            JudgeInfoViewModel.Load(model.JudgeInfo);

            DomainModel.CaseNumber.Value = model.CaseNumber;
            DomainModel.CaseCaption.Value = model.CaseCaption;
            DomainModel.HearingType.Value = model.HearingType;

            PagesViewModel.Load(model.Pages);

            _hearingTimeSpansSource.Edit(edit =>
            {
                edit.Clear();

                // Create views for lines stored.
                IEnumerable<HearingTimeSpanViewModel> hearingTimeSpanViewModels = model.HearingTimeSpans.Select(hts => CreateHearingTimeSpan(hts));

                // If there were no lines stored, create an initial line to make it easier for the user to enter in a hearing.
                if (!hearingTimeSpanViewModels.Any())
                {
                    hearingTimeSpanViewModels = new[] { CreateHearingTimeSpan(HearingTimeSpanSnapshot.Empty) };
                }

                // Populate the source cache with entries wrapping the HearingTimeSpanViewModel objects.
                foreach (var hearingTimeSpanViewModel in hearingTimeSpanViewModels)
                {
                    // Each new view model is its own key, so every span is added once.
                    edit.AddOrUpdate(CreateHearingTimeSpanEntry(hearingTimeSpanViewModel));
                }
            });
    
            DomainModel.Hours.Value = model.Hours;
            DomainModel.Notes.Value = model.Notes;

            // Also reaches every span entry through the handler, which clears their change state.
            ChangeTracker.UpdateOriginalValue();
        }
        
        private HearingTimeSpanViewModel CreateHearingTimeSpan(HearingTimeSpanSnapshot model)
        {
            // The span's delete action calls back into DeleteHearingTimeSpan with that span.
            var viewModel = new HearingTimeSpanViewModel(vm =>
            {
                DeleteHearingTimeSpan(vm);
            });

            viewModel.Load(model);

            return viewModel;
        }

        private HearingTimeSpanEntry CreateHearingTimeSpanEntry(HearingTimeSpanViewModel vm)
        {
            return new HearingTimeSpanEntry(vm);
        }

        private void DeleteHearingTimeSpan(HearingTimeSpanViewModel hts)
        {
            // Throws if the view model is not in the cache.
            var hearingTimeSpanModelToRemove = _hearingTimeSpansSource.Items.FirstOrDefault(e => e.ViewModel == hts)
                ?? throw new InvalidOperationException("Could not find corresponding entry for HearingTimeSpanViewModel.");

            // If the span's Id object is null, the entry is taken out of the cache. Otherwise it
            // is only flagged deleted: it leaves the visible list but stays cached, and its change
            // still counts toward HasChanges.
            if (hearingTimeSpanModelToRemove.ViewModel.DomainModel.Id is null)
            {
                _hearingTimeSpansSource.Remove(hearingTimeSpanModelToRemove);
            }
            else
            {
                hearingTimeSpanModelToRemove.MarkDeleted();
            }
        }

        public void LoadDefaults(string defaultCity)
        {
            // Remember the value of the default so that it can be ignored in the city's
            // is-empty tracking but shown when "copying" a Hearing that was just auto-created.
            _defaultCity = defaultCity;

            _city.Value = defaultCity;
            // Accepting the default as the original value keeps it from showing up as an unsaved
            // change.
            _city.UpdateOriginalValue();
        }

        /// <summary>
        /// Id 0 means the hearing is not stored yet. It is added only when not empty, so a blank
        /// new hearing gives None. A stored hearing gives an update only when the tracker reports
        /// changes. For example, Id 5 with no edits gives None.
        /// </summary>
        public Optional<IRepositoryCommand> GetSaveCommand()
        {
            if (DomainModel.Id.Value == 0 && !IsEmpty.Value)
            {
                return Optional.Some<IRepositoryCommand>(new AddHearingCommand(DomainModel));
            }
            else if (DomainModel.Id.Value != 0 && ChangeTracker.HasChanges.Value)
            {
                return Optional.Some<IRepositoryCommand>(new UpdateHearingCommand(DomainModel));
            }
            else
            {
                return Optional.None<IRepositoryCommand>();
            }
        }

        public int CompareTo(HearingViewModel other)
        {
            // A null hearing sorts before any hearing.
            if (other is null)
            {
                return 1;
            }

            // A missing start counts as midnight, so a span with no start sorts first. This reads
            // HearingTimeSpanViewModel on both hearings.
            var thisStart = HearingTimeSpanViewModel.DomainModel.Start.Value?.ToTimeSpan() ?? TimeSpan.Zero;
            var otherStart = other.HearingTimeSpanViewModel.DomainModel.Start.Value?.ToTimeSpan() ?? TimeSpan.Zero;
            var compare = TimeSpan.Compare(thisStart, otherStart);

            if (compare != 0)
            {
                return compare;
            }
            else
            {
                // Ties on start fall back to id, then to creation order. Two different instances
                // therefore never compare equal.
                compare = Comparer<int>.Default.Compare(DomainModel.Id.Value, other.DomainModel.Id.Value);
                // New hearings all have Id 0: the order they were made in keeps distinct hearings apart.
                return compare != 0 ? compare : _creationOrder.CompareTo(other._creationOrder);
            }
        }

        public int CompareTo(object obj)
        {
            // Any object that is not a hearing becomes null, so this hearing sorts after it.
            return CompareTo(obj as HearingViewModel);
        }

        public void Dispose()
        {
            // Releases only what was added to Disposables, which is the judge info view model.
            Disposables.Dispose();
        }
    }
}
