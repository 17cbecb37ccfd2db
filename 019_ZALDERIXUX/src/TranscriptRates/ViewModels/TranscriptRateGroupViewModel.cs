/*
 * Presents one transcript rate group and its rate schedules for editing, and writes each change
 * straight to the database through short-lived contexts from the data context builder. The
 * constructor loads the group's rates into a cache keyed by rate Id, which feeds a sorted, bound
 * Rates collection, and it wires every command. Activating, disabling and making the group primary
 * also update the roaming store entry for the default federal rate group and report the new
 * primary through the onMakePrimary callback. Dialogs are handed back through the On… and
 * ConfirmDeleteItem delegates, which the host must set before the matching command runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Linq;
using System.Windows.Input;
using DynamicData;
using DynamicData.Binding;
using Microsoft.EntityFrameworkCore;
using ReactiveUI;
using ZALDERIX.Data;
using ZALDERIX.Data.PersistenceStores;
using ZALDERIX.Data.Tables.TranscriptRate;
using ZALDERIX.Domain;

namespace ZALDERIX.UX.TranscriptRates.ViewModels
{
    public sealed class TranscriptRateGroupViewModel : UXViewModel
    {
        public TranscriptRateGroupId Id => _innerDbEntity.Id;

        /// <summary>
        /// Receives the rename dialog view model; it is called with the null-forgiving operator, so
        /// it must be set before RenameCommand executes.
        /// </summary>
        public Action<RenameTranscriptRateGroupViewModel>? OnRenameTranscriptRateGroup { get; set; }

        /// <summary>
        /// Receives the create or edit dialog view model for both AddItemCommand and
        /// EditItemCommand, and must be set before either runs.
        /// </summary>
        public Action<CreateOrEditTranscriptRateScheduleViewModel>? OnCreateOrEditTranscriptRateSchedule { get; set; }

        /// <summary>
        /// Raised after every changeset reaches the bound Rates collection, including the first
        /// load done in the constructor.
        /// </summary>
        public Action? OnRateScheduleListUpdated { get; set; }

        /// <summary>
        /// Given the selected rate's name; returning true lets DeleteItemCommand remove the rate
        /// from the database and the list.
        /// </summary>
        public Func<string, bool>? ConfirmDeleteItem { get; set; }

        private readonly ReadOnlyObservableCollection<TranscriptRateItem> _rates;
        /// <summary>
        /// Source of truth for the displayed rates, keyed by TranscriptRateId, so AddOrUpdate with
        /// an existing Id replaces that entry.
        /// </summary>
        private readonly SourceCache<TranscriptRateItem, TranscriptRateId> _rateCache =
            new SourceCache<TranscriptRateItem, TranscriptRateId>(item => item.Id);

        public ReadOnlyObservableCollection<TranscriptRateItem> Rates => _rates;

        private TranscriptRateItem? _selectedRateItem;

        public TranscriptRateItem? SelectedRateItem
        {
            get => _selectedRateItem;
            set => this.RaiseAndSetIfChanged(ref _selectedRateItem, value);
        }

        private string _name = string.Empty;

        public string Name
        {
            get => _name;
            private set => this.RaiseAndSetIfChanged(ref _name, value);
        }

        private bool _isReadOnly;

        public bool IsReadOnly
        {
            get => _isReadOnly;
            private set => this.RaiseAndSetIfChanged(ref _isReadOnly, value);
        }

        private bool _isActive;

        public bool IsActive
        {
            get => _isActive;
            private set => this.RaiseAndSetIfChanged(ref _isActive, value);
        }

        public ICommand RenameCommand { get; }

        public ICommand ActivateCommand { get; }

        public ICommand DisableCommand { get; }

        private readonly TranscriptRateGroup _innerDbEntity;

        /// <summary>
        /// Set from outside through the internal setter; each change recomputes IsPrimary and the
        /// enabled state of MakePrimaryCommand.
        /// </summary>
        public TranscriptRateGroupId? CurrentPrimary
        {
            get => _currentPrimary;
            internal set => this.RaiseAndSetIfChanged(ref _currentPrimary, value);
        }
        private TranscriptRateGroupId? _currentPrimary;

        private bool _isPrimary;

        public bool IsPrimary
        {
            get => _isPrimary;
            private set => this.RaiseAndSetIfChanged(ref _isPrimary, value);
        }

        public ICommand MakePrimaryCommand { get; }

        public ICommand AddItemCommand { get; }

        public ICommand EditItemCommand { get; }

        public ICommand DeleteItemCommand { get; }

        private readonly DataContextBuilder _dataContextBuilder;

        public TranscriptRateGroupViewModel(
            DataContextBuilder dataContextBuilder,
            TranscriptRateGroup dbGroup,
            TranscriptRateGroupId? currentPrimary,
            Action<TranscriptRateGroupId?> onMakePrimary)
        {
            _innerDbEntity = dbGroup;

            _dataContextBuilder = dataContextBuilder;

            var rateItems = dbGroup.TranscriptRates.Select(r => new TranscriptRateItem(r));
            
            _rateCache.With(rateItems)
                .Connect()
                .Sort(Comparer<TranscriptRateItem>.Create((x, y) =>
                {
                    var byEnds = DateTime.Compare(x.Ends ?? DateTime.MaxValue, y.Ends ?? DateTime.MaxValue);
                    if (byEnds != 0)
                    {
                        return byEnds;
                    }

                    var byStarts = DateTime.Compare(x.Starts ?? DateTime.MaxValue, y.Starts ?? DateTime.MaxValue);
                    if (byStarts != 0)
                    {
                        return byStarts;
                    }

                    return StringComparer.InvariantCultureIgnoreCase.Compare(x.Name, y.Name);
                }))
                .Bind(out _rates)
                .Do(changeset => OnRateScheduleListUpdated?.Invoke())
                .Subscribe();

            Name = dbGroup.Name;
            // Groups marked IsKnown are read-only, which disables adding, editing and deleting
            // their rates.
            IsReadOnly = dbGroup.IsKnown;
            IsActive = dbGroup.IsActive;
            
            CurrentPrimary = currentPrimary;
            
            RenameCommand = ReactiveCommand.Create(
                () =>
                {
                    var vm = new RenameTranscriptRateGroupViewModel(_dataContextBuilder,
                        newName =>
                        {
                            // The dialog calls this back with the new name, so the displayed Name
                            // follows the rename without reloading the group.
                            Name = newName;
                        });
                    vm.Load(Id, Name);
                    OnRenameTranscriptRateGroup!(vm);
                });

            ActivateCommand = ReactiveCommand.Create(() => ActivateTranscriptRateGroup());

            DisableCommand = ReactiveCommand.Create(() =>
            {
                // Set before the write because IsActive is the value handed to Modify below.
                IsActive = false;

                using var dbContext = _dataContextBuilder.GetInstance();
                // A new TranscriptRateGroup carrying only Id stands in for the row, so the group
                // is not loaded before its IsActive column is written.
                _ = dbContext.DbContext.Entry(new TranscriptRateGroup
                    {
                        Id = Id
                    })
                    .Property(g => g.IsActive)
                    .Modify(IsActive);
                _ = dbContext.DbContext.SaveChanges();
                // A disabled group cannot stay primary, so the default entry in the roaming store
                // is cleared and the owner is told there is no primary.
                if (IsPrimary)
                {
                    dbContext.RoamingContext.RoamingStore
                        .Set<TranscriptRateGroupId>(RoamingOptions.TranscriptRates.Federal.Default, null);
                    onMakePrimary(null);
                }
            });

            // True exactly when CurrentPrimary equals this group's Id; it drives IsPrimary and,
            // negated, the can-execute of MakePrimaryCommand.
            var makePrimaryCommandCanExecute = this
                .WhenAnyValue(vm => vm.CurrentPrimary)
                .Select(p => p == Id);

            makePrimaryCommandCanExecute
                .Subscribe(p => IsPrimary = p);

            MakePrimaryCommand = ReactiveCommand.Create(
                () =>
                {
                    using (var dbContext = _dataContextBuilder.GetInstance())
                    {
                        dbContext.RoamingContext.RoamingStore
                            .Set<TranscriptRateGroupId>(RoamingOptions.TranscriptRates.Federal.Default, Id);

                        // If the transcript rate is inactive already, make sure it is
                        // set to active if primary.

                        if (!IsActive)
                        {
                            ActivateTranscriptRateGroupInternal(dbContext.DbContext);
                        }

                        // Notifies the owner only after the store write and any activation have
                        // finished.
                        onMakePrimary(Id);
                    }
                },
                makePrimaryCommandCanExecute.Select(p => !p));

            var createItemCommandCanExecute = this
                .WhenAnyValue(vm => vm.IsReadOnly)
                .Select(ro => !ro);

            // Edit and delete need both a group that is not read-only and a selected rate.
            var editCommandCanExecute = this
                .WhenAnyValue(vm => vm.IsReadOnly, vm => vm.SelectedRateItem)
                .Select(o => !o.Item1 && o.Item2 is not null);

            AddItemCommand = ReactiveCommand.Create(() =>
            {
                OnCreateOrEditTranscriptRateSchedule!(new CreateOrEditTranscriptRateScheduleViewModel(
                    dataContextBuilder,
                    Id,
                    null,
                    dbRate =>
                    {
                        // Within AddOrUpdate the bound Rates collection is updated, so the lookup
                        // that follows finds the new item; First throws if it is missing.
                        _rateCache.AddOrUpdate(new TranscriptRateItem(dbRate));
                        SelectedRateItem = _rates.First(r => r.Id == dbRate.Id);
                    }));
            }, createItemCommandCanExecute);

            EditItemCommand = ReactiveCommand.Create(() =>
            {
                TranscriptRate dbRate;
                using (var dbContext = dataContextBuilder.GetInstance())
                {
                    // Reloads the selected rate untracked, with its group included, so the dialog
                    // edits a fresh copy and not the list item; First throws if the row has been
                    // deleted.
                    dbRate = dbContext.DbContext
                        .TranscriptRates
                        .AsNoTracking()
                        .Include(r => r.TranscriptRateGroup)
                        .First(r => r.Id == SelectedRateItem!.Id);
                }

                OnCreateOrEditTranscriptRateSchedule!(new CreateOrEditTranscriptRateScheduleViewModel(
                    dataContextBuilder,
                    Id,
                    dbRate,
                    dbRate =>
                    {
                        _rateCache.AddOrUpdate(new TranscriptRateItem(dbRate));
                        SelectedRateItem = _rates.First(r => r.Id == dbRate.Id);
                    }));
            }, editCommandCanExecute);

            DeleteItemCommand = ReactiveCommand.Create(() =>
            {
                if (ConfirmDeleteItem!(SelectedRateItem!.Name))
                {
                    using (var dbContext = _dataContextBuilder.GetInstance())
                    {
                        // Removes a stub holding only the selected Id, so the rate is deleted
                        // without loading it first.
                        dbContext.DbContext.TranscriptRates.Remove(new TranscriptRate
                        {
                            Id = SelectedRateItem!.Id
                        });
                        dbContext.DbContext.SaveChanges();
                    }
                    // The cache is updated only after SaveChanges returns, so a failed delete
                    // leaves the list unchanged.
                    _rateCache.Remove(SelectedRateItem!);
                }
            }, editCommandCanExecute);
        }

        private void ActivateTranscriptRateGroup()
        {
            using var dbContext = _dataContextBuilder.GetInstance();
            ActivateTranscriptRateGroupInternal(dbContext.DbContext);
        }

        /// <summary>
        /// Takes the caller's context so MakePrimaryCommand can activate inside its own context,
        /// while ActivateTranscriptRateGroup opens a new one.
        /// </summary>
        private void ActivateTranscriptRateGroupInternal(Context dbContext)
        {
            IsActive = true;

            _ = dbContext.Entry(new TranscriptRateGroup
                {
                    Id = Id
                })
                .Property(g => g.IsActive)
                .Modify(IsActive);
            _ = dbContext.SaveChanges();
        }
    }
}
