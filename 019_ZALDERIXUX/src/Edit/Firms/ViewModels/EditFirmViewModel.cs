/*
 * Edits a firm's name and address against a loaded Firm snapshot and reports whether anything
 * differs. Load stores the snapshot, which drives SetProperties to fill Name and a fresh Address
 * for the nested AddressViewModel. HasChanges combines the name comparison with the address view
 * model's own HasChanges. The save and cancel commands ask the parent to close this editor, and
 * EditorResult records the outcome. The view must call Initialize before PostValidationError is
 * used.
 */
using System;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;

using ReactiveUI;

using ZALDERIX.Domain.Models;
using ZALDERIX.UX.Edit.Address.ViewModels;

namespace ZALDERIX.UX.Edit.Firms.ViewModels {
    public class EditFirmViewModel : UXViewModel {
        private string _name;
        private readonly ObservableAsPropertyHelper<bool> _hasChanges;
        private Firm _originalDomainModel;

        public EditorMode EditorMode { get; }

        private int Id { get; set; }

        public string Name {
            get => _name;
            set => this.RaiseAndSetIfChanged(ref _name, value);
        }

        public AddressViewModel AddressViewModel { get; }

        public bool HasChanges => _hasChanges.Value;

        private Firm OriginalDomainModel {
            get => _originalDomainModel;
            set => this.RaiseAndSetIfChanged(ref _originalDomainModel, value);
        }

        public EditorResult EditorResult { get; private set; }

        public bool IsInitialized { get; private set; }

        public ActionBarViewModel ActionBarViewModel { get; }

        private Action<string> PostValidationErrorCallback { get; set; }

        public EditFirmViewModel(UXViewModel parent, EditorMode editorMode) : base(parent) {
            this.EditorMode = editorMode;
            this.AddressViewModel = new AddressViewModel();

            CreateNew();

            // Both sources are mapped to Unit so Merge can combine streams of different types; a
            // change in either re-evaluates the whole expression.
            Observable.Merge(
                    this.WhenAnyValue(vm => vm.Name).Select(x => Unit.Default),
                    this.WhenAnyValue(vm => vm.AddressViewModel.HasChanges).Select(x => Unit.Default))
                .Where(x => OriginalDomainModel != null)
                .Select(x => (Name != OriginalDomainModel.Name) || this.AddressViewModel.HasChanges)
                .ToProperty(this, vm => vm.HasChanges, out _hasChanges, scheduler: ImmediateScheduler.Instance);

            this.WhenAnyValue(vm => vm.OriginalDomainModel)
                .Do(original => SetProperties(original))
                .Subscribe();

            // EditorResult is already Save while RequestCloseAsync runs; if the parent refuses to
            // close, it falls back to Cancel.
            var saveCommand = ReactiveCommand.CreateFromTask(async () => {
                this.EditorResult = EditorResult.Save;

                if (!(await this.Parent.RequestCloseAsync(this))) {
                    this.EditorResult = EditorResult.Cancel;
                }
            });

            // Cancel leaves EditorResult untouched, so it keeps its previous value.
            var cancelCommand = ReactiveCommand.CreateFromTask(async () => {
                await this.Parent.RequestCloseAsync(this);
            });

            this.ActionBarViewModel = new ActionBarViewModel(this, saveCommand, cancelCommand);
        }

        public void Initialize(Action<string> postValidationErrorCallback) {
            this.PostValidationErrorCallback = postValidationErrorCallback ?? throw new ArgumentNullException(nameof(postValidationErrorCallback));

            IsInitialized = true;
        }

        public void CreateNew() {
            Load(new Firm());
        }

        public void Load(Firm firm) {
            this.OriginalDomainModel = firm ?? throw new ArgumentNullException(nameof(firm));
            this.Id = firm.Id;
        }

        private void SetProperties(Firm firm) {
            // A null snapshot falls back to a new Firm, though Load itself rejects null.
            var f = firm ?? new Firm();

            Id = f.Id;
            Name = f.Name;
            // A new Address is filled with CopyFrom instead of passing f.Address itself, so
            // AddressViewModel is not handed the snapshot's own object.
            var address = new ZALDERIX.Domain.Models.Address();
            address.CopyFrom(f.Address);
            AddressViewModel.Load(address);
        }

        public Firm GetValue() {
            // With no changes, the loaded snapshot instance itself is returned, not a new Firm.
            if (HasChanges) {
                return new Firm(Id, Name, AddressViewModel.GetValue());
            }

            return OriginalDomainModel;
        }

        public void PostValidationError(string message) {
            // If Initialize has not run, the callback is null and Invoke throws
            // NullReferenceException.
            PostValidationErrorCallback.Invoke(message);
        }
    }
}
