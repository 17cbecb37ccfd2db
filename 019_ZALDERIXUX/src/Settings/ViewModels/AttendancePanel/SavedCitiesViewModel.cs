/*
 * Maintains an editable, name-sorted list of saved cities plus a default city, staging changes
 * locally until Save sends them as repository commands. Load fills a DynamicData cache from the
 * database and reads the default city from a persistence store, and the cache feeds the bound
 * Cities collection. Add and Edit open an editor through OnShowEditor and tag the resulting item
 * with a pending command, while Delete drops the selection and records removals of stored cities
 * in DeletedCities. Commands arriving from the messenger are applied back to the cache, and Save
 * pushes deletions followed by each item's pending command, writes the store and then disposes
 * DisposableTracker.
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
using ZALDERIX.Data.PersistenceStores;
using ZALDERIX.Domain.Models.Settings;
using ZALDERIX.Services.Repository;
using ZALDERIX.Services.Repository.Commands;
using ZALDERIX.UX.FacadeConverters;


namespace ZALDERIX.UX.Settings.ViewModels.AttendancePanel
{
    public sealed class SavedCitiesViewModel : UXViewModel
    {
        private readonly MessengerContext _msgCtx;
        private readonly Context _ctx;
        private readonly IPersistenceStore<RoamingTimeAttendance> _timeAttendanceStore;
        private readonly PropertyFacade<string> _defaultCity;
        /// <summary>
        /// Staged removals of stored cities, keyed by Id; Add on this dictionary throws if the same
        /// Id is staged twice.
        /// </summary>
        private IDictionary<int, RemoveCityCommand> DeletedCities { get; } = new ConcurrentDictionary<int, RemoveCityCommand>();

        public SavedCitiesViewModel(IRepositoryMessenger messenger, Context ctx, IPersistenceStore<RoamingTimeAttendance> timeAttendanceStore)
        {
            if (messenger is null)
            {
                throw new ArgumentNullException(nameof(messenger));
            }
            _timeAttendanceStore = timeAttendanceStore ?? throw new ArgumentNullException(nameof(timeAttendanceStore));
            _msgCtx = new MessengerContext("SavedCitiesConfig", messenger);
            _ctx = ctx ?? throw new ArgumentNullException(nameof(ctx));
            _defaultCity = this.PropFacade(vm => vm.DefaultCity);

            // Keyed by Name, so AddOrUpdate with a name already present replaces that entry
            // instead of adding a second one, and two cities with the same name cannot coexist.
            _citiesCache = new SourceCache<CityItemViewModel, string>(c => c.Name);
            // Sorted by Name with invariant-culture comparison and bound into _cities; with a
            // threshold of 25, a change set larger than that resets the bound collection instead
            // of applying changes one by one.
            _citiesCache.Connect()
                .Sort(Comparer<CityItemViewModel>.Create((i1, i2) => StringComparer.InvariantCulture.Compare(i1.Name, i2.Name)))
                .ObserveOnMainThread()
                .Bind(out _cities, 25)
                .Subscribe()
                .DisposeWith(this);

            // Applies commands seen on the messenger to the cache so the list follows what the
            // repository reports.
            _msgCtx.Messenger.Commands
                .Subscribe(c =>
                {
                    switch (c.Command)
                    {
                        case AddCityCommand add:
                            _citiesCache.AddOrUpdate(new CityItemViewModel(add.Id, add.City));
                            break;
                        case EditCityCommand edit:
                            _citiesCache.Edit(e =>
                            {
                                // Single expects exactly one cached item with the command's Id and
                                // throws otherwise; the replacement is rebuilt from the command's
                                // Id and City only.
                                e.Remove(e.Items.Single(i => i.Id == edit.Id));
                                e.AddOrUpdate(new CityItemViewModel(edit.Id, edit.City));
                            });
                            break;
                        case RemoveCityCommand remove:
                            _citiesCache.Edit(e =>
                            {
                                // SingleOrDefault tolerates an item that is already gone, such as
                                // one the user deleted before the command arrived.
                                var existing = e.Items.SingleOrDefault(i => i.Id == remove.Id);
                                if (existing != null)
                                {
                                    e.Remove(existing);
                                }
                            });
                            // Drops any staged removal for that Id so Save will not send it again.
                            DeletedCities.Remove(remove.Id);
                            break;
                    }
                })
                .DisposeWith(this);

            var itemSelected = this.WhenAnyValue(vm => vm.Selected, selector: s => s != null);

            AddCommand = ReactiveCommand.Create(() =>
                {
                    var saved = false;
                    CityItemViewModel oldItem = null;
                    CityItemViewModel newItem = null;
                    // The flag and items are read right after OpenEditor returns, so only a save
                    // callback that runs before OnShowEditor returns is applied.
                    OpenEditor(new EditCityViewModel(_citiesCache, (old, i) =>
                    {
                        oldItem = old;
                        newItem = i;
                        saved = true;
                    }), editSelection: false);
                    if (saved)
                    {
                        _citiesCache.AddOrUpdate(newItem.WithAddCommand());
                        Selected = newItem;
                    }
                });
            EditCommand = ReactiveCommand.Create(() =>
                {
                    var saved = false;
                    CityItemViewModel oldItem = null;
                    CityItemViewModel newItem = null;
                    OpenEditor(new EditCityViewModel(_citiesCache, (old, i) =>
                    {
                        oldItem = old;
                        newItem = i;
                        saved = true;
                    }), editSelection: true);
                    if (saved)
                    {
                        _citiesCache.Edit(e =>
                        {
                            e.Remove(oldItem);
                            // Id 0 marks a city not stored yet, so after editing it is still
                            // staged as an add; for example a city added and then renamed before
                            // Save goes out as a single add, while a stored Id becomes an update.
                            e.AddOrUpdate(newItem.Id != 0 ? newItem.WithUpdateCommand() : newItem.WithAddCommand());
                        });
                        Selected = newItem;
                    }
                }, itemSelected);
            DeleteCommand = ReactiveCommand.Create(() =>
                {
                    // Id 0 means the city exists only locally, so removing it from the cache is
                    // enough and no remove command is staged.
                    if (Selected.Id != 0)
                    {
                        DeletedCities.Add(Selected.Id, new RemoveCityCommand(Selected.Id));
                    }

                    _citiesCache.Remove(Selected);
                }, itemSelected);
        }

        private readonly ReadOnlyObservableCollection<CityItemViewModel> _cities;
        private readonly SourceCache<CityItemViewModel, string> _citiesCache;

        public string DefaultCity
        {
            get => _defaultCity.Value;
            set => _defaultCity.Value = value;
        }

        public ReadOnlyObservableCollection<CityItemViewModel> Cities => _cities;

        private CityItemViewModel _selected;
        public CityItemViewModel Selected
        {
            get => _selected;
            set => this.RaiseAndSetIfChanged(ref _selected, value);
        }

        public ReactiveCommand<Unit, Unit> AddCommand { get; }
        public ReactiveCommand<Unit, Unit> EditCommand { get; }
        public ReactiveCommand<Unit, Unit> DeleteCommand { get; }

        private void OpenEditor(EditCityViewModel vm, bool editSelection)
        {
            // Add passes null so the editor starts empty, Edit passes the current selection;
            // OnShowEditor is invoked without a null check, so it must be set before either
            // command runs.
            vm.Load(editSelection ? Selected : null);
            OnShowEditor.Invoke(vm);
        }

        public Action<EditCityViewModel> OnShowEditor { get; set; }

        private RoamingTimeAttendance RoamingTimeAttendance { get; set; }

        public async Task Load()
        {
            // ConfigureAwait(false) lets the rest of Load continue off the calling thread; the
            // cache pipeline observes on the main thread before it binds.
            var data = await _ctx.Cities.AsNoTracking()
                .Select(c => new CityItemViewModel(c.Id, c.CityName))
                .ToListAsync()
                .ConfigureAwait(false);

            // One Edit call adds all rows as a single change set.
            _citiesCache.Edit(e =>
            {
                foreach (var item in data)
                {
                    e.AddOrUpdate(item);
                }
            });

            // Save writes this same object back, so Load has to run before Save.
            RoamingTimeAttendance = _timeAttendanceStore.Read();
            RoamingTimeAttendance.DefaultCity
                .ConvertTwoWay(PreserveWhitespaceFacadeConverter.CreateDefault())
                .ToProperty(this, _defaultCity);
        }

        public async Task Save()
        {
            // Staged deletions come first, then each non-null item Command in the sorted order of
            // Cities.
            var commands = DeletedCities.Values
                .Concat(Cities
                    .Select(i => i.Command)
                    .Where(c => c != null))
                .ToList();

            await _msgCtx
                .Push(default, commands)
                .ConfigureAwait(false);

            // Written only after the push has completed.
            _timeAttendanceStore.Write(RoamingTimeAttendance);

            // Runs last, after both the push and the store write.
            DisposableTracker.Dispose();
        }
    }
}
