/*
 * Edits one judge's initials and kind, which are bound two-way to a `JudgeInfo` domain model, and
 * offers an autocomplete list whose selection fills both fields. `Load` raises `_isLoadCalled`
 * before writing the snapshot into the domain model. The selection filter reads that flag and then
 * clears it, so an entry that only repeats the loaded initials does not overwrite them.
 * `Initialize` must supply the edit callback before `EditJudgesCommand` runs, because the command
 * calls `OnEditJudges` directly.
 */
using ReactiveUI;
using System;
using System.Collections.ObjectModel;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using ZALDERIX.Domain;
using ZALDERIX.Domain.Models.Attendance;
using ZALDERIX.UX.FacadeConverters;

namespace ZALDERIX.UX.Edit.TimeAttendance.ViewModels {
    public class JudgeInfoViewModel : UXViewModel, ITracksChanges, IDisposable {
        private readonly PropertyFacade<JudgeAutocompleteEntry> _selectedAutocompleteEntry;
        private CompositeDisposable Disposables {
            get;
        } = new CompositeDisposable();

        public JudgeInfoViewModel(
            JudgeInfo domainModel,
            ReadOnlyObservableCollection<JudgeAutocompleteEntry> judgeInitialsAutocomplete) {
            
            DomainModel = domainModel ?? throw new ArgumentNullException(nameof(domainModel));
            JudgeInitialsAutocomplete = judgeInitialsAutocomplete ??
                                        throw new ArgumentNullException(nameof(judgeInitialsAutocomplete));

            _initials = PropFacade<string, JudgeInfoViewModel>(vm => vm.Initials).TrackChanges(this);
            _type = PropFacade<JudgeTypeEnumImpl, JudgeInfoViewModel>(vm => vm.Type).TrackChanges(this);

            // The selection facade is not registered with change tracking; only the `Initials` and
            // `Type` writes it triggers are.
            _selectedAutocompleteEntry = PropFacade<JudgeAutocompleteEntry, JudgeInfoViewModel>(
                vm => vm.SelectedAutocompleteEntry);
            var selectedAutocompleteEntryProp = new ValueObservable<JudgeAutocompleteEntry>();
            selectedAutocompleteEntryProp.ToProperty(this, _selectedAutocompleteEntry);
            selectedAutocompleteEntryProp
                .Where(e => {
                    // A null entry never passes. Right after `Load`, an entry passes only if its
                    // initials differ from the current `Initials` (invariant-culture comparison);
                    // otherwise any non-null entry passes.
                    var ret = e != null && (!_isLoadCalled.Value || !e.Initials.Equals(Initials, StringComparison.InvariantCulture));
                    // The flag is cleared on every evaluation, including for null entries, so only
                    // the first selection after `Load` is filtered by it.
                    _isLoadCalled.OnNext(false);
                    return ret;
                })
                .Subscribe(e => {
                    Initials = e.Initials;
                    Type = e.Kind.ToImpl();
                });

            // `OnEditJudges` is read when the command runs, not when it is created, so calling
            // `Initialize` later still takes effect.
            EditJudgesCommand = ReactiveCommand.Create(() => OnEditJudges());

            DomainModel.Initials.ToProperty(this, _initials);
            // Converts between the domain `JudgeKind` and `JudgeTypeEnumImpl` with the mapping
            // extensions, in both directions.
            DomainModel.Kind
                .ConvertTwoWay(domain => domain.ToImpl(), impl => impl.ToDomain())
                .ToProperty(this, _type);

            // True for null, empty or whitespace-only initials; the kind is ignored.
            IsEmpty = DomainModel.Initials.Select(i => string.IsNullOrWhiteSpace(i))
                .DistinctUntilChanged()
                .ToCached();
        }

        public ReadOnlyObservableCollection<JudgeAutocompleteEntry> JudgeInitialsAutocomplete { get; }

        public void Dispose() {
            Disposables.Dispose();
        }

        public ChangeTracker ChangeTracker { get; } = new ChangeTracker();

        public JudgeInfo DomainModel { get; }

        public JudgeAutocompleteEntry SelectedAutocompleteEntry {
            get { return _selectedAutocompleteEntry.Value; }
            set { _selectedAutocompleteEntry.Value = value; }
        }

        private readonly PropertyFacade<string> _initials;
        public string Initials {
            get { return _initials.Value; }
            set { _initials.Value = value; }
        }

        private readonly PropertyFacade<JudgeTypeEnumImpl> _type;
        public JudgeTypeEnumImpl Type {
            get { return _type.Value; }
            set { _type.Value = value; }
        }

        public IReadOnlyValueObservable<bool> IsEmpty { get; }

        public ReactiveCommand<Unit, Unit> EditJudgesCommand { get; }
        private Action OnEditJudges { get; set; }

        private readonly IValueObservable<bool> _isLoadCalled = new ValueObservable<bool>();

        public void Initialize(Action onEditJudges) {
            OnEditJudges = onEditJudges ?? throw new ArgumentNullException(nameof(onEditJudges));
        }

        public void Load(JudgeInfoSnapshot model) {
            if (model == null) throw new ArgumentNullException(nameof(model));
            // Raised before the domain writes so that the autocomplete filter sees a load in
            // progress.
            _isLoadCalled.OnNext(true);
            DomainModel.Initials.Value = model.Initials;
            DomainModel.Kind.Value = model.Kind;
        }
    }
}
