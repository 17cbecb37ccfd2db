using System;
using ReactiveUI;

namespace ZALDERIX.UX.Edit.TimeAttendance.ViewModels
{
  public class ActionBarViewModel : UXViewModel<EditTimeAttendanceViewModel>
  {
    #region Constructors
    public ActionBarViewModel(
      EditTimeAttendanceViewModel parent,
      ReactiveCommand saveAndReturnCommand,
      ReactiveCommand cancelCommand,
      ReactiveCommand previousDayCommand,
      ReactiveCommand nextDayCommand,
      ReactiveCommand goToCommand,
      ReactiveCommand saveChangesCommand,
      ReactiveCommand discardChangesCommand,
      ReactiveCommand clearCommand) : base(parent)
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
    public ReactiveCommand SaveAndReturnCommand { get; }

    /// <summary>
    /// A reactive command that instructs the view model to cancel changes without saving
    /// </summary>
    public ReactiveCommand CancelCommand { get; }

    /// <summary>
    /// Reactive command for showing the previous day
    /// </summary>
    public ReactiveCommand PreviousDayCommand { get; }

    /// <summary>
    /// Reactive command for showing the next day
    /// </summary>
    public ReactiveCommand NextDayCommand { get; }

    /// <summary>
    /// Reactive command that shows the view of the specified date
    /// </summary>
    public ReactiveCommand GoToCommand { get; }

    /// <summary>
    /// Reactive command that saves changes to the current viewmodel
    /// </summary>
    public ReactiveCommand SaveChangesCommand { get; }

    /// <summary>
    /// Reactive command that discards changes to the current viewmodel.
    /// </summary>
    public ReactiveCommand DiscardChangesCommand { get; }

    /// <summary>
    /// Reactive command that removes all data associated with the current viewmodel.
    /// </summary>
    public ReactiveCommand ClearCommand { get; }
    #endregion // Public View
  }
}
