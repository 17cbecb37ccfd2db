/*
 * Maintains an editable, name-sorted list of hearing types, staging changes locally until Save
 * sends them as repository commands. Load copies rows from the database into a DynamicData cache
 * that feeds the bound HearingTypes collection. Add and Edit open an editor through OnShowEditor
 * and tag the resulting item with a pending command, while Delete removes the selection and
 * records a removal in DeletedHearingTypes for stored items. Commands arriving from the messenger
 * update the cache, and Save pushes deletions followed by each item's pending command before
 * disposing DisposableTracker.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Reactive;
using DynamicData;
using DynamicData.Binding;
using Microsoft.EntityFrameworkCore;
using ReactiveUI;
using ZALDERIX.Data;
using ZALDERIX.Services.Repository;
using ZALDERIX.Services.Repository.Commands;


namespace ZALDERIX.UX.Settings.ViewModels.AttendancePanel
{
    public sealed class SavedHearingTypesViewModel : UXViewModel
    {
        private readonly MessengerContext _msgCtx;
        private readonly Context _ctx;

        /// <summary>
        /// Staged removals of stored hearing types keyed by Id; Add on this dictionary throws if
        /// the same Id is staged twice.
        /// </summary>
        private IDictionary<int, RemoveHearingTypeCommand> DeletedHearingTypes { get; } = new ConcurrentDictionary<int, RemoveHearingTypeCommand>();

        public SavedHearingTypesViewModel(IRepositoryMessenger messenger, Context ctx)
        {
            if (messenger is null)
            {
                throw new ArgumentNullException(nameof(messenger));
            }
            _msgCtx = new MessengerContext("SavedHearingTypesConfig", messenger);
            _ctx = ctx ?? throw new ArgumentNullException(nameof(ctx));

            // Keyed by Name: adding a name already in the cache replaces that entry, so names stay
            // unique.
            _hearingTypesCache = new SourceCache<HearingTypeItemViewModel, string>(item => item.Name);
            // Sorted by Name with invariant culture and bound into _hearingTypes; a change set of
            // more than 25 changes resets the bound collection as a whole.
            _hearingTypesCache.Connect()
                .Sort(Comparer<HearingTypeItemViewModel>.Create((i1, i2) => StringComparer.InvariantCulture.Compare(i1.Name, i2.Name)))
                .ObserveOnMainThread()
                .Bind(out _hearingTypes, 25)
                .Subscribe()
                .DisposeWith(this);

            // Mirrors repository commands from the messenger into the cache.
            _msgCtx.Messenger.Commands
                .Subscribe(c =>
                {
                    switch (c.Command)
                    {
                        case AddHearingTypeCommand add:
                            _hearingTypesCache.AddOrUpdate(new HearingTypeItemViewModel(add.Id, add.Name));
                            break;
                        case UpdateHearingTypeCommand upd:
                            _hearingTypesCache.Edit(e =>
                            {
                                // Single throws unless exactly one cached item has the updated Id.
                                e.Remove(e.Items.Single(i => i.Id == upd.Id));
                                e.AddOrUpdate(new HearingTypeItemViewModel(upd.Id, upd.Name));
                            });
                            break;
                        case RemoveHearingTypeCommand remove:
                            _hearingTypesCache.Edit(e =>
                            {
                                // SingleOrDefault tolerates an item already removed locally, such
                                // as one deleted before the command arrived.
                                var existing = e.Items.SingleOrDefault(i => i.Id == remove.Id);
                                if (existing != null)
                                {
                                    e.Remove(existing);
                                }
                            });
                            // Clears the staged removal so it is not pushed again.
                            DeletedHearingTypes.Remove(remove.Id);
                            break;
                    }
                })
                .DisposeWith(this);

            var itemSelected = this.WhenAnyValue(vm => vm.Selected, selector: s => s != null);

            AddCommand = ReactiveCommand.Create(() =>
                {
                    var saved = false;
                    HearingTypeItemViewModel oldItem = null;
                    HearingTypeItemViewModel newItem = null;
                    // The editor receives the cache, and its callback supplies the old and new
                    // items; they are used only if the callback ran before OpenEditor returned.
                    OpenEditor(new EditHearingTypeViewModel(_hearingTypesCache, (old, i) =>
                    {
                        oldItem = old;
                        newItem = i;
                        saved = true;
                    }), editSelection: false);
                    if (saved)
                    {
                        _hearingTypesCache.AddOrUpdate(newItem.WithAddCommand());
                        Selected = newItem;
                    }
                });
            EditCommand = ReactiveCommand.Create(() =>
                {
                    var saved = false;
                    HearingTypeItemViewModel oldItem = null;
                    HearingTypeItemViewModel newItem = null;
                    OpenEditor(new EditHearingTypeViewModel(_hearingTypesCache, (old, i) =>
                    {
                        oldItem = old;
                        newItem = i;
                        saved = true;
                    }), editSelection: true);
                    if (saved)
                    {
                        _hearingTypesCache.Edit(e =>
                        {
                            e.Remove(oldItem);
                            // Id 0 marks an item not yet stored, so editing it keeps it an add;
                            // for example a type added and then renamed before Save is pushed as
                            // one add, while a stored Id becomes an update.
                            e.AddOrUpdate(newItem.Id != 0 ? newItem.WithUpdateCommand() : newItem.WithAddCommand());
                        });
                        Selected = newItem;
                    }
                }, itemSelected);
            DeleteCommand = ReactiveCommand.Create(() =>
                {
                    // Locally added items with Id 0 just leave the cache; only stored ones need a
                    // remove command.
                    if (Selected.Id != 0)
                    {
                        DeletedHearingTypes.Add(Selected.Id, new RemoveHearingTypeCommand(Selected.Id));
                    }

                    _hearingTypesCache.Remove(Selected);
                }, itemSelected);
        }

        private readonly ReadOnlyObservableCollection<HearingTypeItemViewModel> _hearingTypes;
        private readonly SourceCache<HearingTypeItemViewModel, string> _hearingTypesCache;

        public ReadOnlyObservableCollection<HearingTypeItemViewModel> HearingTypes => _hearingTypes;

        private HearingTypeItemViewModel _selected;
        public HearingTypeItemViewModel Selected
        {
            get => _selected;
            set => this.RaiseAndSetIfChanged(ref _selected, value);
        }

        public ReactiveCommand<Unit, Unit> AddCommand { get; }
        public ReactiveCommand<Unit, Unit> EditCommand { get; }
        public ReactiveCommand<Unit, Unit> DeleteCommand { get; }

        private void OpenEditor(EditHearingTypeViewModel vm, bool editSelection)
        {
            // Null starts an empty editor for Add, Edit passes the selection; OnShowEditor is
            // invoked without a null check, so it must be set first.
            vm.Load(editSelection ? Selected : null);
            OnShowEditor.Invoke(vm);
        }

        public Action<EditHearingTypeViewModel> OnShowEditor { get; set; }

        public async Task Load()
        {
            var data = await _ctx.HearingTypes
                .AsNoTracking()
                .Select(h => new HearingTypeItemViewModel(h.Id, h.Hearing))
                .ToListAsync()
                .ConfigureAwait(false);

            // Each item goes through its own Edit call, producing one change set per row rather
            // than a single batch.
            foreach (var h in data)
            {
                _hearingTypesCache.Edit(e => e.AddOrUpdate(h));
            }
        }

        public async Task Save()
        {
            // Deletions come first, then each non-null item Command in the sorted HearingTypes
            // order, all sent in one Push.
            var commands = DeletedHearingTypes.Values
                .Concat(HearingTypes
                    .Select(i => i.Command)
                    .Where(c => c != null))
                .ToList();

            await _msgCtx
                .Push(default, commands)
                .ConfigureAwait(false);

            // Runs only after the push has completed.
            DisposableTracker.Dispose();
        }
    }
}
