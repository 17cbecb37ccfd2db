using System;
using System.Reactive;
using ReactiveUI;

namespace ZALDERIX.UX.Edit.TimeAttendance.ViewModels
{
  public class ActionBarViewModel : UXViewModel<EditTimeAttendanceViewModel>
  {
    #region Constructors
    public ActionBarViewModel(
      EditTimeAttendanceViewModel parent,
      ReactiveCommand<Unit, Unit> saveAndReturnCommand,
      ReactiveCommand<Unit, Unit> cancelCommand,
      ReactiveCommand<Unit, Unit> previousDayCommand,
      ReactiveCommand<Unit, Unit> nextDayCommand,
      ReactiveCommand<Unit, DateTime> goToCommand,
      ReactiveCommand<Unit, Unit> saveChangesCommand,
      ReactiveCommand<Unit, Unit> discardChangesCommand,
      ReactiveCommand<Unit, Unit> clearCommand) : base(parent)
    {
      SaveAndReturnCommand = saveAndReturnCommand ?? throw new ArgumentNullException(nameof(saveAndReturnCommand));
      CancelCommand = cancelCommand ?? throw new ArgumentNullException(nameof(cancelCommand));
      PreviousDayCommand = previousDayCommand ?? throw new ArgumentNullException(nameof(previousDayCommand));
      NextDayCommand = nextDayCommand ?? throw new ArgumentNullException(nameof(nextDayCommand));
      GoToCommand = goToCommand ?? throw new ArgumentNullException(nameof(goToCommand));
      SaveChangesCommand = saveChangesCommand ?? throw new ArgumentNullException(nameof(saveChangesCommand));
      DiscardChangesCommand = discardChangesCommand ?? throw new ArgumentNullException(nameof(discardChangesCommand));
      ClearCommand = clearCommand ?? throw new ArgumentNullException(nameof(clearCommand));
    }
    #endregion // Constructors

    #region Public View
    /// <summary>
    /// A reactive command that instructs the view model to save changes, and then return
    /// </summary>
    public ReactiveCommand<Unit, Unit> SaveAndReturnCommand { get; }

    /// <summary>
    /// A reactive command that instructs the view model to cancel changes without saving
    /// </summary>
    public ReactiveCommand<Unit, Unit> CancelCommand { get; }

    /// <summary>
    /// Reactive command for showing the previous day
    /// </summary>
    public ReactiveCommand<Unit, Unit> PreviousDayCommand { get; }

    /// <summary>
    /// Reactive command for showing the next day
    /// </summary>
    public ReactiveCommand<Unit, Unit> NextDayCommand { get; }

    /// <summary>
    /// Reactive command that shows the view of the specified date
    /// </summary>
    public ReactiveCommand<Unit, DateTime> GoToCommand { get; }

    /// <summary>
    /// Reactive command that saves changes to the current viewmodel
    /// </summary>
    public ReactiveCommand<Unit, Unit> SaveChangesCommand { get; }

    /// <summary>
    /// Reactive command that discards changes to the current viewmodel.
    /// </summary>
    public ReactiveCommand<Unit, Unit> DiscardChangesCommand { get; }

    /// <summary>
    /// Reactive command that removes all data associated with the current viewmodel.
    /// </summary>
    public ReactiveCommand<Unit, Unit> ClearCommand { get; }
    #endregion // Public View
  }
}
