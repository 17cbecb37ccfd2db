/*
 * Holds a time attendance browser and an editor, with ShowEdit switching which one is shown. The
 * editor reports back through IEditTimeAttendanceHost: MadeEdit marks that changes happened, and
 * CloseEditor hides the editor. CloseEditor also flags the list for reload when the edits fall in
 * the quarter being browsed. A close request from the browser is passed up to the parent, while
 * one from the editor only hides the editor.
 */
using System;
using System.Threading.Tasks;
using ReactiveUI;
using ZALDERIX.Data;
using ZALDERIX.Domain.Models;
using ZALDERIX.Services.Repository;
using ZALDERIX.Services.Repository.Commands;
using ZALDERIX.UX.Browse.TimeAttendance.ViewModels;
using ZALDERIX.UX.Edit.TimeAttendance.ViewModels;

namespace ZALDERIX.UX.Root.TimeAttendance.ViewModels;

public class TimeAttendanceRootViewModel : UXViewModel, IEditTimeAttendanceHost
{
    private bool _showEdit;
    private bool _listShouldReload;
    /// <summary>
    /// Set by MadeEdit and cleared on every CloseEditor, so each editor session starts unmarked.
    /// </summary>
    private bool _editorHasMadeEdits;

    public TimeAttendanceRootViewModel(
        UXViewModel parent,
        DataContextBuilder dataContextBuilder,
        IRepositoryMessenger messenger)
        : base(parent)
    {
        if (messenger is null)
            throw new ArgumentNullException(nameof(messenger));

        // Only the editor gets this named messenger context; the browser receives the raw
        // messenger.
        var msgCtx = new MessengerContext("AttendanceRoot", messenger);

        BrowseViewModel = new(this, dataContextBuilder, messenger);
        EditViewModel = new(this, dataContextBuilder, msgCtx);
    }

    public BrowseTimeAttendanceViewModel BrowseViewModel { get; }
    public EditTimeAttendanceViewModel EditViewModel { get; }

    public bool ShowEdit { get => _showEdit; private set => this.RaiseAndSetIfChanged(ref _showEdit, value); }
    public bool ListShouldReload { get => _listShouldReload; set => this.RaiseAndSetIfChanged(ref _listShouldReload, value); }

    public void ShowEditViewModel(DateOnly date)
    {
        ShowEdit = true;
        EditViewModel.Load(date);
    }


    /// <summary>
    /// Any child other than the browser or the editor throws ArgumentException.
    /// </summary>
    public override async Task<bool> RequestCloseAsync(UXViewModel child)
    {
        if (child is BrowseTimeAttendanceViewModel)
            return await Parent.RequestCloseAsync(this);
        
        if (child is EditTimeAttendanceViewModel)
        {
            // Don't actually attempt the close at the UI level.
            ((IEditTimeAttendanceHost)this).CloseEditor(false);
            return true;
        }

        throw new ArgumentException("Unexpected viewmodel child");
    }

    void IEditTimeAttendanceHost.CloseEditor(bool saveAndClose)
    {
        // Edits to a day outside the browsed quarter leave the list alone, because it does not
        // show that day.
        if (_editorHasMadeEdits && BrowseViewModel.CurrentQuarter.ToDomainModel() == new QuarterYear(EditViewModel.Date))
            ListShouldReload = true;

        if (saveAndClose)
            BrowseViewModel.SelectedDay = EditViewModel.DomainModel!.Date!.Value;

        _editorHasMadeEdits = false;
        ShowEdit = false;
    }

    void IEditTimeAttendanceHost.MadeEdit()
    {
        _editorHasMadeEdits = true;
    }
}
