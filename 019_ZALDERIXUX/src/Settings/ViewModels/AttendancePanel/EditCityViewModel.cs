/*
 * Backs a dialog for adding or renaming a city. Name is bound two-way to a trimmed name
 * observable, which feeds a non-blank check and a live duplicate search over the existing items.
 * Both checks gate the Save command. Save passes the loaded item and a newly built one to the
 * OnSave callback, then closes the view. Load picks edit or add mode. The view must assign
 * CloseView before Save or Cancel runs, because both call it.
 */
using System;
using ZALDERIX.Domain.Reactive;
using ZALDERIX.UX.FacadeConverters;

namespace ZALDERIX.UX.Settings.ViewModels.AttendancePanel
{
    using DynamicData;
    using ReactiveUI;
    using System.Reactive;
    using System.Reactive.Linq;

    public sealed class EditCityViewModel : UXViewModel, ICloseView
    {
        private PropertyFacade<string> _name;

        private bool _alreadyExists;
        public bool AlreadyExists
        {
            get => _alreadyExists;
            private set => this.RaiseAndSetIfChanged(ref _alreadyExists, value);
        }

        private string _originalName;

        private string OriginalName
        {
            get => _originalName;
            set => this.RaiseAndSetIfChanged(ref _originalName, value);
        }

        private bool _isEditingExisting;
        public bool IsEditingExisting
        {
            get => _isEditingExisting;
            private set => this.RaiseAndSetIfChanged(ref _isEditingExisting, value);
        }

        public ReactiveCommand<Unit, Unit> SaveCommand { get; }

        public ReactiveCommand<Unit, Unit> CancelCommand { get; }
        
        public delegate void OnSave(CityItemViewModel old, CityItemViewModel next);

        public EditCityViewModel(IObservableCache<CityItemViewModel, string> existingItems, OnSave onSave)
        {
            if (existingItems == null)
            {
                throw new ArgumentNullException(nameof(existingItems));
            }
            if (onSave == null)
            {
                throw new ArgumentNullException(nameof(onSave));
            }

            _name = this.PropFacade<string, EditCityViewModel>(vm => vm.Name);
            var modelName = new ValueObservable<string>(null, Coercers.TrimString);
            modelName
                .ConvertTwoWay(PreserveWhitespaceFacadeConverter.CreateDefault())
                .ToProperty(this, _name);

            // We can't save nulls
            var hasName = modelName.Select(n => !string.IsNullOrWhiteSpace(n));

            // Counts existing cities whose name equals the typed name, leaving out the loaded
            // city's own name, and yields true when none match, so this stream means there is no
            // conflict. Example: with Boston and Denver stored and Boston loaded, typing Boston
            // matches none, while typing Denver matches one and disables Save. The match is
            // case-sensitive.
            var alreadyExists = existingItems.Connect()
                .Filter(modelName.Select(n => new Func<CityItemViewModel, bool>(item =>n == item.Name && n != OriginalName)))
                .AsObservableCache()
                .CountChanged
                .Select(count => count == 0);

            alreadyExists.Subscribe(c => AlreadyExists = !c);

            this.WhenAnyValue(vm => vm.OriginalName, selector: n => n != null)
                .Subscribe(e => IsEditingExisting = e);

            var valid = hasName.CombineLatest(alreadyExists, (a, b) => a && b);
            
            SaveCommand = ReactiveCommand.Create(() =>
            {
                // A new city goes out with Id 0 and a null old item; an edited one keeps its Id.
                onSave.Invoke(LoadedFromItem, new CityItemViewModel(LoadedFromItem?.Id ?? 0, modelName.Value));
                ((ICloseView)this).CloseView();
            }, valid);
            CancelCommand = ReactiveCommand.Create(() => ((ICloseView) this).CloseView());
        }

        public string Name
        {
            get => _name.Value;
            set => _name.Value = value;
        }
        
        private CityItemViewModel LoadedFromItem { get; set; }

        System.Action ICloseView.CloseView { get; set; }

        public void Load(CityItemViewModel item)
        {
            LoadedFromItem = item;
            if (item == null)
            {
                OriginalName = null;
                return;
            }

            // Set before Name so that the duplicate filter, which reads OriginalName whenever it
            // runs, already skips this city's own name when that name arrives.
            OriginalName = item.Name;
            Name = item.Name;
        }
    }
}
