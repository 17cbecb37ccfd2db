/*
 * Lists the firms in the database for browsing or picking, keeps a name lookup that moves the
 * selection, and runs the add, edit, delete, select and cancel commands. A view must call
 * InitializeAsync first: it hands over the confirm, open-editor and close-editor callbacks the
 * commands depend on, then loads the list. When an editor opened by add or edit asks to close,
 * RequestCloseAsync saves its value and closes it only if saving succeeded. Each database step
 * leases its own context and disposes it before returning.
 */
using DynamicData;
using Microsoft.EntityFrameworkCore;
using ReactiveUI;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using ZALDERIX.Data;
using ZALDERIX.Domain.Models;
using static ZALDERIX.Data.Tables.FirmQueryExtensions;
using ZALDERIX.UX.Edit;
using ZALDERIX.UX.Edit.Firms.ViewModels;

namespace ZALDERIX.UX.Browse.Firms.ViewModels;

/// <summary>
/// The view model for the <see cref="Views.BrowseFirms"/> class.
/// </summary>
public sealed class BrowseFirmsViewModel : UXViewModel
{
    #region Properties

    private DataContextBuilder DataContextBuilder { get; }

    public ActionBarViewModel ActionBarViewModel { get; }

    /// <summary>
    /// Select when a select callback was passed to the constructor, otherwise Browse; it cannot
    /// change later because SelectCallback is get-only.
    /// </summary>
    public BrowserMode BrowserMode { get => this.SelectCallback is null ? BrowserMode.Browse : BrowserMode.Select; }

    /// <summary>
    /// Default action for a chosen row: selects in Select mode, edits otherwise.
    /// </summary>
    public ReactiveCommand<Unit, Unit> PerformSelectionDefaultAction { get; }

    #endregion

    #region Properties: Firm-related

    private Action<Firm> SelectCallback { get; }

    public ObservableCollection<FirmItemViewModel> Firms { get; }
    /// <summary>
    /// Orders by Name with string.Compare, which is culture-sensitive and puts a null name first.
    /// The ordering is recomputed on every read, so Find also sees items that SaveNewFirm appended
    /// out of order.
    /// </summary>
    private IEnumerable<FirmItemViewModel> SortedFirms => this.Firms.OrderBy(f => f, Comparer<FirmItemViewModel>.Create((f1, f2) => string.Compare(f1.Name, f2.Name)));

    private FirmItemViewModel _selectedItem;
    public FirmItemViewModel SelectedItem { get => this._selectedItem; set => this.RaiseAndSetIfChanged(ref this._selectedItem, value); }

    private string _firmLookup;
    public string FirmLookup { get => this._firmLookup; set => this.RaiseAndSetIfChanged(ref this._firmLookup, value); }
    #endregion

    /// <summary>
    /// Becomes true only after the callbacks are stored and the first load finishes; it stays false
    /// if loading throws.
    /// </summary>
    public bool IsInitialized { get; private set; }

    #region Properties: Callbacks

    /// <summary>
    /// These three callbacks stay null until InitializeAsync assigns them, so the commands that
    /// call them rely on it having run.
    /// </summary>
    private Func<FirmItemViewModel, bool> ConfirmDeleteCallback { get; set; }

    private Action<EditFirmViewModel> OpenEditorCallback { get; set; }

    private Action CloseEditorCallback { get; set; }

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="BrowseFirmsViewModel"/> class.
    /// </summary>
    public BrowseFirmsViewModel(UXViewModel parent, DataContextBuilder dataContextBuilder, Action<Firm> selectCallback = null) : base(parent)
    {
        this.DataContextBuilder = dataContextBuilder ?? throw new ArgumentNullException(nameof(dataContextBuilder));
        this.SelectCallback = selectCallback;

        this.Firms = new();

        // WhenAnyValue also emits the current value on subscribing; here that value is null while
        // Firms is still empty, so nothing is selected.
        this.WhenAnyValue(vm => vm.FirmLookup)
            .Do(lookup => this.Find(lookup))
            .Subscribe();

        // Emits true or false each time SelectedItem changes; edit, delete and select are enabled
        // only while an item is selected.
        var canExecuteIfFirmIsSelected = this.ObservableForProperty(vm => vm.SelectedItem, item => item is not null);

        ReactiveCommand<Unit, Unit> addCommand = ReactiveCommand.Create(() =>
        {
            // Open the editor.
            var viewModel = new EditFirmViewModel(this, EditorMode.Add);
            this.OpenEditorCallback(viewModel);
        });

        ReactiveCommand<Unit, Unit> editCommand = ReactiveCommand.Create(() =>
        {
            // Open the editor with the current selection.
            var viewModel = new EditFirmViewModel(this, EditorMode.Edit);
            // The firm is loaded into the editor before the callback runs, since the view's
            // callback shows a modal dialog and does not return until it closes.
            viewModel.Load(this.SelectedItem.Firm);
            this.OpenEditorCallback(viewModel);
        }, canExecuteIfFirmIsSelected);

        ReactiveCommand<Unit, Unit> deleteCommand = ReactiveCommand.CreateFromTask(async () =>
        {
            // Nothing happens unless the confirm callback returns true. The row is re-read by id
            // in a fresh context, and FirstAsync throws if it is gone. The list entry is removed
            // only after SaveChangesAsync completes, so a failure leaves the list unchanged.
            if(this.ConfirmDeleteCallback(this.SelectedItem))
            {
                using var lease = dataContextBuilder.GetInstance();
                Context context = lease.DbContext;

                // Delete the firm.
                var id = this.SelectedItem.Firm.Id;
                var dbFirm = await context.Firms.FirstAsync(f => f.Id == id);
                context.Firms.Remove(dbFirm);
                await context.SaveChangesAsync();

                // Remove the firm from the firm list.
                this.Firms.Remove(this.SelectedItem);
            }
        }, canExecuteIfFirmIsSelected);

        ReactiveCommand<Unit, Unit> selectCommand = ReactiveCommand.Create(() =>
        {
            if(this.SelectCallback is null)
            {
                throw new InvalidOperationException("There is no callback action set for the Select command.");
            }
            // Hands the firm to the caller, then asks the parent to close this browser.
            this.SelectCallback(this.SelectedItem.Firm);
            this.Parent.RequestCloseAsync(this);
        }, canExecuteIfFirmIsSelected);

        ReactiveCommand<Unit, Unit> cancelCommand = ReactiveCommand.Create(() =>
        {
            this.Parent.RequestCloseAsync(this);
        });

        this.PerformSelectionDefaultAction = ReactiveCommand.Create(() =>
        {
            // Example: opened with a select callback, Enter picks the highlighted firm; opened
            // without one, Enter opens that firm in the editor.
            if(this.BrowserMode == BrowserMode.Select)
            {
                UXHelpers.Invoke(selectCommand);
            }
            else
            {
                UXHelpers.Invoke(editCommand);
            }
        });

        this.ActionBarViewModel = new ActionBarViewModel(
            new(addCommand, editCommand, deleteCommand),
            new(selectCommand, cancelCommand)
        );
    } 
    #endregion

    #region Methods

    #region Overrides

    /// <summary>
    /// Requests the close action from objects that are deeper in the graph, 
    /// eventually and inevitably this ViewModel will be returned to this 
    /// method. At which point we retrieve the data from that object and act 
    /// accordingly.
    /// </summary>
    public override async Task<bool> RequestCloseAsync(UXViewModel child)
    {
        // Editor close requests are handled here; any other child is passed up to the parent.
        if(child is EditFirmViewModel editFirmViewModel)
        {
            // Save in Add mode inserts and any other mode updates. A failed save returns false
            // without calling CloseEditorCallback, so the editor stays open with the posted
            // validation error.
            if(editFirmViewModel.EditorResult == EditorResult.Save)
            {
                if(editFirmViewModel.EditorMode == EditorMode.Add)
                {
                    if(await this.SaveNewFirm(editFirmViewModel))
                    {
                        this.CloseEditorCallback();
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    if(await this.SaveExistingFirm(editFirmViewModel))
                    {
                        this.CloseEditorCallback();
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            else
            {
                // Any result other than Save closes the editor and discards its changes.
                this.CloseEditorCallback();
                return true;
            }
        }

        return await this.Parent.RequestCloseAsync(child);
    } 
    #endregion


    private async Task<bool> SaveExistingFirm(EditFirmViewModel editFirmViewModel)
    {
        Firm firmDomainModel;

        // Get the edited firm from the edit vm.
        using var lease = DataContextBuilder.GetInstance();
        var context = lease.DbContext;

        firmDomainModel = editFirmViewModel.GetValue();
        // An edit must carry the id of an existing row; an id of 0 is rejected before any query
        // runs.
        if(firmDomainModel.Id == 0)
        {
            throw new ApplicationException("The id for the firm should not be 0.");
        }

        // FirstAsync throws if the row has been deleted in the meantime; the stored row is passed
        // with the edited values to FromDomainModel.
        var dbFirm = await context.Firms.FirstAsync(f=>f.Id == firmDomainModel.Id);

        // Check to see if the firm already exists. This is for the case that the firm name was changed.
        ZALDERIX.Data.Tables.Firm updatedDbFirm = ZALDERIX.Data.Tables.Firm.FromDomainModel(firmDomainModel, dbFirm);
        // Any non-null result is treated as a name clash: the error is posted to the editor and
        // nothing is written.
        ZALDERIX.Data.Tables.Firm conflictingFirm = await context.Firms.GetDuplicateOrDefaultAsync(updatedDbFirm);

        if(conflictingFirm is not null)
        {
            editFirmViewModel.PostValidationError($"There is already a firm by the name '{firmDomainModel.Name}'. Names must be unique.");

            // Return false to indicate that the edit wasn't ok.
            return false;
        }

        // Save
        context.Firms.Update(updatedDbFirm);
        // After saving, the selected item's Firm is replaced, which makes FirmItemViewModel
        // refresh its displayed fields. This relies on the selection still being the item that was
        // edited.
        await context.SaveChangesAsync();

        // Display the new name.
        this.SelectedItem.Firm = firmDomainModel;

        // Return true to indicate edits completed successfully.
        return true;
    }

    private async Task<bool> SaveNewFirm(EditFirmViewModel addFirmViewModel)
    {
        // Get the edited firm from the edit vm.
        using var lease = DataContextBuilder.GetInstance();
        var firmDomainModel = addFirmViewModel.GetValue();
        ZALDERIX.Data.Tables.Firm dbFirm = ZALDERIX.Data.Tables.Firm.FromDomainModel(firmDomainModel);

        // Check to see if the firm already exists.
        var context = lease.DbContext;

        // The duplicate check runs before Add, so a clashing firm is never added to the context.
        ZALDERIX.Data.Tables.Firm conflictingFirm = await context.Firms.GetDuplicateOrDefaultAsync(dbFirm);

        // Now add it to the browse list if it doesn't exist already.
        if(conflictingFirm is not null)
        {
            addFirmViewModel.PostValidationError($"There is already a firm by the name '{firmDomainModel.Name}'. Names must be unique.");

            // Return false to indicate that the edit wasn't ok.
            return false;
        }

        // Save.
        context.Firms.Add(dbFirm);
        await context.SaveChangesAsync();

        // Add and display.
        var domainFirm = dbFirm.ToDomainModel();
        // The display model is built from the row after saving rather than from the editor's
        // value. The new item is appended instead of being placed in name order, and it becomes
        // the selection.
        var firmViewModel = new FirmItemViewModel(this, domainFirm);
        this.Firms.Add(firmViewModel);
        this.SelectedItem = firmViewModel;

        // Return true to indicate edits completed successfully.
        return true;
    }

    #region Public API

    public async Task InitializeAsync(Func<FirmItemViewModel, bool> confirmDeleteCallback, Action<EditFirmViewModel> openEditorCallback, Action closeEditorCallback)
    {
        // Each callback is required; a null throws before any loading starts.
        this.ConfirmDeleteCallback = confirmDeleteCallback ?? throw new ArgumentNullException(nameof(confirmDeleteCallback));
        this.OpenEditorCallback = openEditorCallback ?? throw new ArgumentNullException(nameof(openEditorCallback));
        this.CloseEditorCallback = closeEditorCallback ?? throw new ArgumentNullException(nameof(closeEditorCallback));
        await this.Load();
        this.IsInitialized = true;
    }

    #endregion

    #region Load
    private async Task Load()
    {
        // Clearing first keeps repeated loads from duplicating items.
        this.Firms.Clear();

        // Get the firms.
        using(var lease = DataContextBuilder.GetInstance())
        {
            var firms = await lease.DbContext
            .Firms
            .OrderBy(f => f.Name)
            .ToListAsync()
            .ConfigureAwait(true);

            // ConfigureAwait(true) resumes on the captured context, so items are added to the
            // bound collection on the thread that started the load; the query's OrderBy gives
            // alphabetical order.
            foreach(var firm in firms.Select(f => f.ToDomainModel()))
            {
                FirmItemViewModel viewModel = new FirmItemViewModel(this, firm);
                this.Firms.Add(viewModel);
            }
        }
    }
    #endregion

    /// <summary>
    /// Picks the first firm in name order whose name starts with the lookup, comparing invariant
    /// upper-case and treating a null name as empty. Example: lookup "ac" against Acme and Beta
    /// becomes "AC" and matches "ACME". An empty or null lookup matches the first firm; no match
    /// leaves the selection unchanged.
    /// </summary>
    private void Find(string lookup)
    {
        // Speed the lookup by searching a sorted list.
        FirmItemViewModel firm = this.SortedFirms
            .FirstOrDefault(item => (item.Name ?? string.Empty)
               .ToUpperInvariant()
               .StartsWith(lookup?.ToUpperInvariant() ?? string.Empty));

        if(firm is not null)
        {
            // Highlight the firm that the user is searching for.
            this.SelectedItem = firm;
        }
    } 
    #endregion
}
