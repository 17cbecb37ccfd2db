/*
 * Drives the add or rename dialog for a hearing type. User input reaches a trimmed name observable
 * through the Name facade. From it the code derives whether the name is non-blank and whether
 * another hearing type already uses it, and SaveCommand can run only when both checks pass. Saving
 * reports the previously loaded item (null for a new one) and the replacement item to the OnSave
 * callback, then calls the CloseView action, which the view has to supply.
 */
using System;
using ZALDERIX.Domain.Reactive;
using ZALDERIX.UX.FacadeConverters;

namespace ZALDERIX.UX.Settings.ViewModels.AttendancePanel
{
    using System.Linq;
    using System.Reactive;
    using System.Reactive.Linq;
    using DynamicData;
    using ReactiveUI;

    public sealed class EditHearingTypeViewModel : UXViewModel, ICloseView
    {
        private readonly PropertyFacade<string> _name;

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

        public delegate void OnSave(HearingTypeItemViewModel old, HearingTypeItemViewModel next);

        public EditHearingTypeViewModel(IObservableCache<HearingTypeItemViewModel, string> existingItems, OnSave onSave)
        {
            if (existingItems == null)
            {
                throw new ArgumentNullException(nameof(existingItems));
            }
            if (onSave == null)
            {
                throw new ArgumentNullException(nameof(onSave));
            }

            _name = this.PropFacade<string, EditHearingTypeViewModel>(vm => vm.Name);
            var modelName = new ValueObservable<string>(null, Coercers.TrimString);
            modelName
                .ConvertTwoWay(PreserveWhitespaceFacadeConverter.CreateDefault())
                .ToProperty(this, _name);

            // We can't save nulls
            var hasName = modelName.Select(n => !string.IsNullOrWhiteSpace(n));

            // Keeps a filtered copy of the existing items whose Name equals the current name but
            // not OriginalName, and maps its count to true when it is zero. The predicate is
            // rebuilt on each name change, so renaming a loaded type back to its own name clears
            // the conflict. Example: with Trial stored and nothing loaded, typing Trial gives a
            // count of 1, AlreadyExists becomes true and Save is disabled.
            var alreadyExists = existingItems.Connect()
                .Filter(modelName.Select(n => new Func<HearingTypeItemViewModel, bool>(item => n == item.Name && n != OriginalName)))
                .AsObservableCache()
                .CountChanged
                .Select(count => count == 0);

            alreadyExists.Subscribe(c => AlreadyExists = !c);

            // OriginalName is non-null only after Load received an item, and that is what marks
            // edit mode.
            this.WhenAnyValue(vm => vm.OriginalName, selector: n => n != null)
                .Subscribe(e => IsEditingExisting = e);

            var valid = hasName.CombineLatest(alreadyExists, (a, b) => a && b);

            SaveCommand = ReactiveCommand.Create(() =>
            {
                onSave.Invoke(LoadedFromItem, new HearingTypeItemViewModel(LoadedFromItem?.Id ?? 0, modelName.Value));
                ((ICloseView)this).CloseView();
            }, valid);
            CancelCommand = ReactiveCommand.Create(() => ((ICloseView) this).CloseView());
        }

        public string Name
        {
            get => _name.Value;
            set => _name.Value = value;
        }

        System.Action ICloseView.CloseView { get; set; }
        
        private HearingTypeItemViewModel LoadedFromItem { get; set; }

        public void Load(HearingTypeItemViewModel item)
        {
            LoadedFromItem = item;
            if (item == null)
            {
                // Load(null) switches to add mode but leaves any current Name in place.
                OriginalName = null;
                return;
            }

            OriginalName = item.Name;
            Name = item.Name;
        }
    }
}
