/*
 * The client browser's view, in the pattern of the firm browser's: Enter or a double click edits
 * (or selects, in select mode), Delete deletes after a confirmation, typing jumps to a client, and
 * the client editor opens in a dialog of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ZALDERIX.UX.Browse.Clients.ViewModels;
using ZALDERIX.UX.Browse.Firms.ViewModels;
using ZALDERIX.UX.Edit.Clients.ViewModels;
using ZALDERIX.UX.Edit.Clients.Views;

namespace ZALDERIX.UX.Browse.Clients.Views;

public partial class BrowseClients : UserControl
{
    /// <summary>
    /// The open editor dialog is kept here so that CloseEditor, called by the view model while the
    /// dialog is showing, can close it.
    /// </summary>
    private Window EditorWindow { get; set; }

    public BrowseClients()
    {
        InitializeComponent();

        // Each new BrowseClientsViewModel set as the data context gets this view's callbacks and
        // loads its clients.
        this.DataContextChanged += async (s, e) =>
        {
            if (e.NewValue is BrowseClientsViewModel vm)
            {
                await vm.InitializeAsync(this.ConfirmDelete, this.OpenEditor, this.CloseEditor);
            }
        };
    }

    private bool ConfirmDelete(ClientItemViewModel client)
    {
        // Button2 makes No the default button, so pressing Enter in the box declines the deletion.
        var result = System.Windows.Forms.MessageBox.Show
        (
            $"Are you sure you want to delete client '{client.Name}'?\n\nThis cannot be undone.",
            "Confirm Delete",
            System.Windows.Forms.MessageBoxButtons.YesNo,
            System.Windows.Forms.MessageBoxIcon.Exclamation,
            System.Windows.Forms.MessageBoxDefaultButton.Button2
        );
        return result == System.Windows.Forms.DialogResult.Yes;
    }

    private void OpenEditor(EditClientViewModel editVm)
    {
        var title = editVm.EditorMode == Edit.EditorMode.Add ? "Add a New Client" : "Edit an Existing Client";
        this.EditorWindow = new WindowHostBase(new EditClient(), title);
        this.EditorWindow.DataContext = editVm;
        // ShowDialog blocks until the editor window is closed, which CloseEditor does once the
        // view model accepts the close request.
        this.EditorWindow.ShowDialog(this);
    }

    private void CloseEditor()
    {
        this.EditorWindow.Close();
    }

    private void DataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        switch (e.Key)
        {
        case Key.Enter:
            PerformSelectionDefaultAction();
            e.Handled = true;
            break;
        case Key.Delete:
            PerformDelete();
            e.Handled = true;
            break;
        case Key.PageDown:
        case Key.PageUp:
        case Key.Up:
        case Key.Down:
            break;
        // Any key that is not Enter, Delete or a navigation key moves focus to the jump box, where
        // typing drives the type-ahead lookup.
        default:
            Keyboard.Focus(this.jumpTextBox);
            break;
        }
    }

    private void JumpTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        switch (e.Key)
        {
        // The navigation keys move focus back to the grid but are left unhandled.
        case Key.PageDown:
        case Key.PageUp:
        case Key.Up:
        case Key.Down:
            Keyboard.Focus(this.dataGrid);
            break;
        case Key.Enter:
            PerformSelectionDefaultAction();
            e.Handled = true;
            break;
        case Key.Delete:
            PerformDelete();
            e.Handled = true;
            break;
        }
    }

    private void DataRow_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
        PerformSelectionDefaultAction();
    }

    private void PerformSelectionDefaultAction()
    {
        if (this.DataContext is BrowseClientsViewModel vm)
        {
            UXHelpers.Invoke(vm.PerformSelectionDefaultAction);
        }
    }

    private void PerformDelete()
    {
        if (this.DataContext is BrowseClientsViewModel vm)
        {
            UXHelpers.Invoke(vm.ActionBarViewModel.CrudActions.DeleteCommand);
        }
    }

    private void ContextCopyEmail_Click(object sender, RoutedEventArgs e)
    {
        // The context menu item's data context is the row's EmailViewModel.
        var email = (sender as MenuItem).DataContext as EmailViewModel;
        Clipboard.SetText(email.Email);
    }
}
