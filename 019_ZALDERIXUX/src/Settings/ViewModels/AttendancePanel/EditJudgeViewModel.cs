using System;
using System.Reactive.Linq;
using System.Reactive;
using DynamicData;
using ReactiveUI;
using ZALDERIX.Domain.Models.Attendance;
using ZALDERIX.Domain.Reactive;
using ZALDERIX.Services.Repository.Commands;
using ZALDERIX.UX.Edit.TimeAttendance.ViewModels;
using ZALDERIX.UX.FacadeConverters;

namespace ZALDERIX.UX.Settings.ViewModels.AttendancePanel
{
    public sealed class EditJudgeViewModel : UXViewModel, ICloseView
    {
        private readonly PropertyFacade<string> _initials;
        private readonly PropertyFacade<JudgeTypeEnumImpl> _kind;

        private bool _alreadyExists;
        public bool AlreadyExists
        {
            get => _alreadyExists;
            private set => this.RaiseAndSetIfChanged(ref _alreadyExists, value);
        }

        private string _originalInitials;

        private string OriginalInitials
        {
            get => _originalInitials;
            set => this.RaiseAndSetIfChanged(ref _originalInitials, value);
        }

        private bool _isEditingExisting;
        public bool IsEditingExisting
        {
            get => _isEditingExisting;
            private set => this.RaiseAndSetIfChanged(ref _isEditingExisting, value);
        }

        public ReactiveCommand<Unit, Unit> SaveCommand { get; }

        public ReactiveCommand<Unit, Unit> CancelCommand { get; }

        public delegate void OnSave(JudgeItemViewModel old, JudgeItemViewModel next);

        public EditJudgeViewModel(IObservableCache<JudgeItemViewModel, string> existingItems, OnSave onSave)
        {
            if (existingItems == null)
            {
                throw new ArgumentNullException(nameof(existingItems));
            }
            if (onSave == null)
            {
                throw new ArgumentNullException(nameof(onSave));
            }

            _initials = this.PropFacade<string, EditJudgeViewModel>(vm => vm.Initials);
            _kind = this.PropFacade<JudgeTypeEnumImpl, EditJudgeViewModel>(vm => vm.Kind);

            var model = new JudgeInfo();

            model.Initials
                .ConvertTwoWay(PreserveWhitespaceFacadeConverter.CreateDefault())
                .ToProperty(this, _initials);
            model.Kind
                .ConvertTwoWay(c => c.ToImpl(), c => c.ToDomain())
                .ToProperty(this, _kind);

            // We can't save nulls
            var hasInitials = model.Initials.Select(i => !string.IsNullOrWhiteSpace(i));

            // Yields true when no other judge shares the typed initials. The loaded judge's own
            // initials are excluded and the kind is ignored, so two judges of different kinds
            // still cannot share initials. Example: when editing judge AB and typing CD while CD
            // already exists, there is one match, so the stream is false.
            var alreadyExists = existingItems.Connect()
                .Filter(model.Initials
                    .Select(mi => new Func<JudgeItemViewModel, bool>(item =>mi == item.Initials && mi != OriginalInitials))
                )
                .AsObservableCache()
                .CountChanged
                .Select(count => count == 0);

            // Inverts the no-conflict stream so that AlreadyExists is true while a clash exists.
            alreadyExists.Select(c => !c).Subscribe(c => AlreadyExists = c);

            this.WhenAnyValue(vm => vm.OriginalInitials, selector: init => init != null)
                .Subscribe(e => IsEditingExisting = e);

            var valid = hasInitials.CombineLatest(alreadyExists, (a, b) => a && b);

            SaveCommand = ReactiveCommand.Create(() =>
            {
                // Reads both values back from the model, so the kind is passed in its domain form;
                // a new judge has no loaded item and gets Id 0.
                onSave.Invoke(LoadedFromItem, new JudgeItemViewModel(LoadedFromItem?.Id ?? 0, model.Initials.Value, model.Kind.Value));
                ((ICloseView)this).CloseView();
            }, valid);
            CancelCommand = ReactiveCommand.Create(() => ((ICloseView) this).CloseView());
        }

        public string Initials
        {
            get => _initials.Value;
            set => _initials.Value = value;
        }

        public JudgeTypeEnumImpl Kind
        {
            get => _kind.Value;
            set => _kind.Value = value;
        }

        System.Action ICloseView.CloseView { get; set; }
        
        private JudgeItemViewModel LoadedFromItem { get; set; }

        public void Load(JudgeItemViewModel item)
        {
            LoadedFromItem = item;
            if (item == null)
            {
                OriginalInitials = null;
                return;
            }
            
            // OriginalInitials is set first so that the duplicate filter, which re-runs when the
            // initials change, already excludes this judge; Kind plays no part in that check.
            OriginalInitials = item.Initials;
            Initials = item.Initials;
            Kind = item.Kind;
        }
    }
}
