/*
 * Backs a dialog where the user picks a date and then either navigates to it or cancels. The
 * chosen date is emitted to the caller's observer as a DateOnly, and both commands ask the
 * attached close behavior to close the view. SelectedDate reads and writes through a property
 * facade wired to an internal value observable, so bindings see its changes.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using ReactiveUI;
using ZALDERIX.Domain.Models;

namespace ZALDERIX.UX.Edit.TimeAttendance.ViewModels
{
    public sealed class GoToDayOptionsViewModel : UXViewModel, IHasCloseViewBehavior
    {
        public CloseViewBehavior CloseViewBehavior { get; } = new CloseViewBehavior();

        private readonly PropertyFacade<DateTime> _selectedDate;
        private readonly IValueObservable<DateTime> _selectedDateObservable;

        public GoToDayOptionsViewModel(IObserver<DateOnly> onNavigate)
        {
            _selectedDateObservable = new ValueObservable<DateTime>();

            // The facade is created from the SelectedDate expression so it can raise change
            // notifications for that property.
            _selectedDate = this.PropFacade((GoToDayOptionsViewModel vm) => vm.SelectedDate);

            // Connects the observable to the facade, which is the storage the SelectedDate
            // accessors use.
            _selectedDateObservable.ToProperty(this, _selectedDate);

            GoToDayCommand = ReactiveCommand.Create(
                () => 
                {
                    // Only the date part of SelectedDate is kept, so any time of day is dropped
                    // before the observer receives it.
                    onNavigate.OnNext(DateOnly.FromDateTime(SelectedDate));
                    // The close request comes after OnNext, so the observer handles the navigation
                    // before the view is asked to close.
                    CloseViewBehavior.ViewModelTryPerformClose();
                }
                );

            // Cancel only requests the close and emits nothing, so the observer sees no
            // navigation.
            CancelCommand = ReactiveCommand.Create(
                () => CloseViewBehavior.ViewModelTryPerformClose()
                );
        }

        public ReactiveCommand<Unit, Unit> GoToDayCommand { get; }
        public ReactiveCommand<Unit, Unit> CancelCommand { get; }
        public DateTime SelectedDate
        {
            get => _selectedDate.Value;
            set => _selectedDate.Value = value;
        }
    }
}
