/*
 * Manages transcript rate groups. Load reads the default group id from roaming settings and loads
 * every group with its rates from the database. It then replaces the contents of a keyed cache,
 * whose sorted and bound view is exposed as Groups. Initialize must supply the create and
 * confirm-delete callbacks before Add or Delete run, because both commands invoke them with
 * null-forgiving calls. Add reloads the groups and selects the new one. Delete removes the row
 * from both the database and the cache. Save only asks the view to close.
 */
using DynamicData;
using DynamicData.Binding;
using DynamicData.Kernel;
using Microsoft.EntityFrameworkCore;
using ReactiveUI;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Windows.Input;
using ZALDERIX.Data;
using ZALDERIX.Data.PersistenceStores;
using ZALDERIX.Data.Tables.TranscriptRate;
using ZALDERIX.Domain;

namespace ZALDERIX.UX.TranscriptRates.ViewModels
{
    public sealed class TranscriptRatesViewModel
        : UXViewModel
        , ICloseView
    {
        private readonly DataContextBuilder _dataContextBuilder;
        private readonly ReadOnlyObservableCollection<TranscriptRateGroupViewModel> _groups;
        private Func<CreateTranscriptRateGroupViewModel, TranscriptRateGroupId?>? _onCreateTranscriptRateGroup;
        private Func<string, bool>? _onConfirmDeleteTranscriptRateGroup;
        private TranscriptRateGroupViewModel? _selectedGroupItem;

        /// <summary>
        /// Keyed by group Id, so AddOrUpdate with an existing id replaces that entry instead of
        /// adding a duplicate.
        /// </summary>
        private readonly SourceCache<TranscriptRateGroupViewModel, TranscriptRateGroupId> _groupCache
            = new SourceCache<TranscriptRateGroupViewModel, TranscriptRateGroupId>(item => item.Id);

        public TranscriptRatesViewModel(DataContextBuilder dataContextBuilder)
        {
            _dataContextBuilder = dataContextBuilder;

            // Sorts by name, case-insensitively in the invariant culture, so "alpha" comes before
            // "Beta". The result is bound into _groups, which backs Groups.
            _groupCache.Connect()
                .Sort(Comparer<TranscriptRateGroupViewModel>.Create((x, y) => StringComparer.InvariantCultureIgnoreCase.Compare(x.Name, y.Name)))
                .Bind(out _groups)
                .Subscribe();

            // Delete is enabled only while a group is selected and that group is not read-only.
            var canObserveSelectedGroup = this
                .WhenAnyValue(vm => vm.SelectedGroupItem, i => i is not null && !i.IsReadOnly);

            AddGroupCommand = ReactiveCommand.Create(() =>
            {
                // The callback returns the new group's id, or null when nothing was created; on
                // null nothing is reloaded or selected.
                var groupId = _onCreateTranscriptRateGroup!(new CreateTranscriptRateGroupViewModel(_dataContextBuilder));
                if (groupId is not null)
                {
                    // Reloading first puts the new group into the bound list, so the lookup by id
                    // below can find it.
                    Load();
                    SelectedGroupItem = _groups.FirstOrDefault(g => g.Id == groupId);
                }
            });

            DeleteGroupCommand = ReactiveCommand.Create(() =>
            {
                if (_onConfirmDeleteTranscriptRateGroup!(SelectedGroupItem!.Name))
                {
                    using var dataContext = _dataContextBuilder.GetInstance();
                    // Removes a stub entity that carries only the key. Entity Framework Core
                    // attaches it as deleted, and SaveChanges issues the delete by Id without
                    // loading the row.
                    dataContext.DbContext.TranscriptRateGroups.Remove(new TranscriptRateGroup { Id = SelectedGroupItem!.Id });
                    dataContext.DbContext.SaveChanges();
                    _groupCache.Remove(SelectedGroupItem!);
                }
            }, canObserveSelectedGroup);

            // Writes nothing itself, because adding and deleting groups have already persisted
            // their changes.
            SaveCommand = ReactiveCommand.Create(() =>
            {
                CloseView?.Invoke();
            });
        }

        public ReadOnlyObservableCollection<TranscriptRateGroupViewModel> Groups => _groups;

        public TranscriptRateGroupViewModel? SelectedGroupItem
        {
            get => _selectedGroupItem;
            set
            {
                this.RaiseAndSetIfChanged<TranscriptRatesViewModel, TranscriptRateGroupViewModel?>(ref _selectedGroupItem, value);
            }
        }

        public ICommand AddGroupCommand { get; }

        public ICommand DeleteGroupCommand { get; }

        public ICommand SaveCommand { get; }

        public Action? CloseView { get; set; }

        public void Initialize(
            Func<CreateTranscriptRateGroupViewModel, TranscriptRateGroupId?> onCreateTranscriptRateGroup,
            Func<string, bool> onConfirmDeleteTranscriptRateGroup)
        {
            _onCreateTranscriptRateGroup = onCreateTranscriptRateGroup;
            _onConfirmDeleteTranscriptRateGroup = onConfirmDeleteTranscriptRateGroup;
        }

        public void Load()
        {
            using var dataContext = _dataContextBuilder.GetInstance();

            // The default group id setting becomes a nullable id, null when the setting is absent.
            var currentPrimary = dataContext
                .RoamingContext
                .RoamingStore
                .Get(RoamingOptions.TranscriptRates.Federal.Default)
                .ConvertOr(g => (TranscriptRateGroupId?)g, () => default(TranscriptRateGroupId?));

            // A no-tracking snapshot with the rates eagerly loaded. Each group receives the
            // current default id and a callback that broadcasts a new one.
            var items = dataContext
                .DbContext
                .TranscriptRateGroups
                .AsNoTracking()
                .Include(g => g.TranscriptRates)
                .OrderBy(r => r.Name)
                .ToList()
                .Select(g => new TranscriptRateGroupViewModel(_dataContextBuilder, g, currentPrimary, newPrimary =>
                {
                    // We need to tell every group the current primary has changed so that we show the '(Primary)' suffix correctly.
                    foreach (var group in _groups)
                    {
                        // Iterates the bound list as it stands when the callback runs, including
                        // the group that raised it.
                        group.CurrentPrimary = newPrimary;
                    }
                }));

            // Clear and add run in one edit, so the bound list receives a single change set.
            // Groups no longer in the database disappear from it.
            _groupCache.Edit(updater =>
            {
                updater.Clear();
                updater.AddOrUpdate(items);
            });
        }
    }
}
