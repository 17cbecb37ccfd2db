/*
 * The view model of the client browser (Views.BrowseClients), in the pattern of the firm browser:
 * the stored clients sorted by name with a type-ahead jump, add and edit through
 * EditClientViewModel (saving here when the editor asks to close with Save), and delete with
 * confirmation. In select mode (a select callback given, as the invoice editors' client picker
 * does) Select hands the chosen client to the callback, which closes the picker; Cancel asks the
 * parent to close it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using ReactiveUI;
using ZALDERIX.Data;
using ZALDERIX.Domain.Models;
using ActionBarViewModel = ZALDERIX.UX.Browse.Firms.ViewModels.ActionBarViewModel;
using ZALDERIX.UX.Edit;
using ZALDERIX.UX.Edit.Clients.ViewModels;

namespace ZALDERIX.UX.Browse.Clients.ViewModels;

public sealed class BrowseClientsViewModel : UXViewModel
{
    private DataContextBuilder DataContextBuilder { get; }

    public ActionBarViewModel ActionBarViewModel { get; }

    /// <summary>
    /// SelectCallback has no setter, so the mode is fixed when the view model is constructed.
    /// </summary>
    public BrowserMode BrowserMode => this.SelectCallback is null ? BrowserMode.Browse : BrowserMode.Select;

    public ReactiveCommand<Unit, Unit> PerformSelectionDefaultAction { get; }

    private Action<Client> SelectCallback { get; }

    /// <summary>
    /// Load fills this list ordered by last name, then first name; a client added later is appended
    /// at the end.
    /// </summary>
    public ObservableCollection<ClientItemViewModel> Clients { get; } = new();

    private ClientItemViewModel _selectedItem;
    public ClientItemViewModel SelectedItem { get => this._selectedItem; set => this.RaiseAndSetIfChanged(ref this._selectedItem, value); }

    private string _clientLookup;
    public string ClientLookup { get => this._clientLookup; set => this.RaiseAndSetIfChanged(ref this._clientLookup, value); }

    public bool IsInitialized { get; private set; }

    /// <summary>
    /// These three callbacks are set only in InitializeAsync, and the add, edit, delete and save
    /// paths call them, so InitializeAsync must run first.
    /// </summary>
    private Func<ClientItemViewModel, bool> ConfirmDeleteCallback { get; set; }

    private Action<EditClientViewModel> OpenEditorCallback { get; set; }

    private Action CloseEditorCallback { get; set; }

    public BrowseClientsViewModel(UXViewModel parent, DataContextBuilder dataContextBuilder, Action<Client> selectCallback = null) : base(parent)
    {
        this.DataContextBuilder = dataContextBuilder ?? throw new ArgumentNullException(nameof(dataContextBuilder));
        this.SelectCallback = selectCallback;

        // The subscription fires at once with a null lookup while Clients is still empty, so
        // nothing is selected until the lookup text changes.
        this.WhenAnyValue(vm => vm.ClientLookup)
            .Subscribe(lookup => this.Find(lookup));

        var canExecuteIfClientIsSelected = this.WhenAnyValue(vm => vm.SelectedItem).Select(item => item is not null);

        // The editor opens empty; nothing is stored here, since saving happens in
        // RequestCloseAsync when the editor asks to close with Save.
        var addCommand = ReactiveCommand.Create(() =>
        {
            this.OpenEditorCallback(new EditClientViewModel(this, EditorMode.Add, this.DataContextBuilder));
        });

        var editCommand = ReactiveCommand.Create(() =>
        {
            var viewModel = new EditClientViewModel(this, EditorMode.Edit, this.DataContextBuilder);
            viewModel.Load(this.SelectedItem.Client);
            this.OpenEditorCallback(viewModel);
        }, canExecuteIfClientIsSelected);

        // The rows hold domain models built from untracked queries, so the client is fetched again
        // by id in a fresh context before it is removed; FirstAsync throws if the row no longer
        // exists.
        var deleteCommand = ReactiveCommand.CreateFromTask(async () =>
        {
            if (this.ConfirmDeleteCallback(this.SelectedItem))
            {
                using var lease = this.DataContextBuilder.GetInstance();
                var context = lease.DbContext;

                var id = this.SelectedItem.Client.Id;
                var dbClient = await context.Clients.FirstAsync(c => c.Id == id);
                context.Clients.Remove(dbClient);
                await context.SaveChangesAsync();

                // The row is removed only after SaveChangesAsync has finished, so the list does
                // not drop a client whose deletion threw.
                this.Clients.Remove(this.SelectedItem);
            }
        }, canExecuteIfClientIsSelected);

        var selectCommand = ReactiveCommand.Create(() =>
        {
            if (this.SelectCallback is null)
            {
                // This throws in browse mode, where no callback was given.
                throw new InvalidOperationException("There is no callback action set for the Select command.");
            }
            this.SelectCallback(this.SelectedItem.Client);
        }, canExecuteIfClientIsSelected);

        var cancelCommand = ReactiveCommand.CreateFromTask(async () => { await this.Parent.RequestCloseAsync(this); });

        this.PerformSelectionDefaultAction = ReactiveCommand.Create(() =>
        {
            // Enter and a double click in the view both come here: they select in select mode and
            // edit otherwise.
            UXHelpers.Invoke(this.BrowserMode == BrowserMode.Select ? selectCommand : editCommand);
        });

        this.ActionBarViewModel = new ActionBarViewModel(
            new(addCommand, editCommand, deleteCommand),
            new(selectCommand, cancelCommand)
        );
    }

    public async Task InitializeAsync(Func<ClientItemViewModel, bool> confirmDeleteCallback, Action<EditClientViewModel> openEditorCallback, Action closeEditorCallback)
    {
        this.ConfirmDeleteCallback = confirmDeleteCallback ?? throw new ArgumentNullException(nameof(confirmDeleteCallback));
        this.OpenEditorCallback = openEditorCallback ?? throw new ArgumentNullException(nameof(openEditorCallback));
        this.CloseEditorCallback = closeEditorCallback ?? throw new ArgumentNullException(nameof(closeEditorCallback));
        await this.Load();
        // IsInitialized becomes true only after the clients have been loaded.
        this.IsInitialized = true;
    }

    /// <summary>
    /// The client editor asks to close: with Save, the client is stored first (the editor stays
    /// open when it can't be); otherwise it just closes.
    /// </summary>
    public override async Task<bool> RequestCloseAsync(UXViewModel child)
    {
        if (child is EditClientViewModel editClientViewModel)
        {
            // Returning false keeps the editor open, whether the client failed validation or the
            // user declined to save a duplicate name.
            if (editClientViewModel.EditorResult == EditorResult.Save && !await this.SaveClient(editClientViewModel))
            {
                return false;
            }

            this.CloseEditorCallback();
            return true;
        }

        // Any child other than the client editor, such as the browser itself on Cancel, is passed
        // on to the parent.
        return await this.Parent.RequestCloseAsync(child);
    }

    private async Task<bool> SaveClient(EditClientViewModel editClientViewModel)
    {
        var clientDomainModel = editClientViewModel.GetValue();
        if (string.IsNullOrWhiteSpace(clientDomainModel.Name.First) || string.IsNullOrWhiteSpace(clientDomainModel.Name.Last))
        {
            editClientViewModel.PostValidationError("A client needs a first and a last name.");
            return false;
        }

        using var lease = this.DataContextBuilder.GetInstance();
        var context = lease.DbContext;

        var id = clientDomainModel.Id;
        // The row with the client's own id is left out, so an edited client is not counted as its
        // own namesake.
        var hasNamesake = await context.Clients.AnyAsync(c => c.Id != id && c.FirstName == clientDomainModel.Name.First && c.LastName == clientDomainModel.Name.Last);
        if (hasNamesake && !editClientViewModel.ConfirmDuplicate())
        {
            return false;
        }

        // In edit mode the tracked row is loaded by id and passed to FromDomainModel together with
        // the domain model.
        var dbClient = editClientViewModel.EditorMode == EditorMode.Add
            ? ZALDERIX.Data.Tables.Client.FromDomainModel(clientDomainModel)
            : ZALDERIX.Data.Tables.Client.FromDomainModel(clientDomainModel, await context.Clients.FirstAsync(c => c.Id == id));

        // The firm is stored already: link it by its key, so that saving the client doesn't add it again.
        dbClient.FirmId = dbClient.Firm?.Id;
        dbClient.Firm = null;

        if (editClientViewModel.EditorMode == EditorMode.Add)
        {
            context.Clients.Add(dbClient);
        }
        else
        {
            context.Clients.Update(dbClient);
        }
        await context.SaveChangesAsync();

        // The saved client takes dbClient.Id as read after SaveChangesAsync, so a newly added
        // client carries the key its row has at that point.
        var savedClient = new Client(dbClient.Id, clientDomainModel.Name, clientDomainModel.Firm, clientDomainModel.PrivateContactInformation, clientDomainModel.AssistantContactInformation);
        if (editClientViewModel.EditorMode == EditorMode.Add)
        {
            var clientViewModel = new ClientItemViewModel(this, savedClient);
            this.Clients.Add(clientViewModel);
            // The new row is appended rather than placed in name order, and it becomes the
            // selection.
            this.SelectedItem = clientViewModel;
        }
        else
        {
            // Setting Client on the existing row makes that row re-derive its displayed fields.
            this.SelectedItem.Client = savedClient;
        }

        return true;
    }

    private async Task Load()
    {
        this.Clients.Clear();

        using var lease = this.DataContextBuilder.GetInstance();
        var clients = await lease.DbContext.Clients
            .AsNoTracking()
            .Include(c => c.Firm)
            .OrderBy(c => c.LastName).ThenBy(c => c.FirstName)
            .ToListAsync();

        foreach (var client in clients)
        {
            this.Clients.Add(new ClientItemViewModel(this, client.ToDomainModel()));
        }
    }

    private void Find(string lookup)
    {
        // The rows are sorted by display name, ignoring case, and the first prefix match wins. For
        // example, the lookup "sm" with "Smith, Ann" and "smart, Bo" selects "smart, Bo". A null
        // or empty lookup matches the first name in that order, and when nothing matches, the
        // selection is left as it is.
        var client = this.Clients
            .OrderBy(item => item.Name, StringComparer.CurrentCultureIgnoreCase)
            .FirstOrDefault(item => (item.Name ?? string.Empty).StartsWith(lookup ?? string.Empty, StringComparison.CurrentCultureIgnoreCase));

        if (client is not null)
        {
            this.SelectedItem = client;
        }
    }
}
