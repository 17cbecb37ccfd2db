using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using ZALDERIX.UX.Browse.Firms.ViewModels;
using ZALDERIX.UX.Edit.Firms.ViewModels;
using ZALDERIX.UX.Edit.Firms.Views;

namespace ZALDERIX.UX.Browse.Firms.Views;

/// <summary>
/// Interaction logic for BrowseFirms.xaml.
/// </summary>
public partial class BrowseFirms : UserControl
{
    private Window EditorWindow { get; set; }

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="BrowseFirms"/> class.
    /// </summary>
    public BrowseFirms()
    {
        InitializeComponent();

        // It is important that this happen after the call to InitializeComponent, so that the bindings are all set up.
        this.DataContextChanged += async (s, e) =>
        {
            var vm = e.NewValue as BrowseFirmsViewModel;
            if(vm is not null)
            {
                await vm.InitializeAsync(this.ConfirmDelete, this.OpenEditor, this.CloseEditor);
            }
        };
    }

    #endregion

    #region Event Handlers

    private bool ConfirmDelete(FirmItemViewModel firm)
    {
        // I don't like confirm dialogs, but the only other way this could be accomplished would be with yet another message box window
        // and I don't know how much of an improvement that would be over a pair of messages boxes.
        var result = System.Windows.Forms.MessageBox.Show
        (
            $"Are you sure you want to delete firm '{firm.Name}'?\n\nThis cannot be undone.",
            "Confirm Delete",
            System.Windows.Forms.MessageBoxButtons.YesNo,
            System.Windows.Forms.MessageBoxIcon.Exclamation,
            System.Windows.Forms.MessageBoxDefaultButton.Button2
        );
        return result == System.Windows.Forms.DialogResult.Yes;
    }

    private void OpenEditor(EditFirmViewModel editVm)
    {
        var title = editVm.EditorMode == Edit.EditorMode.Add ? "Add a New Firm" : "Edit an Existing Firm";
        var editor = new EditFirm();
        this.EditorWindow = new WindowHostBase(editor, title);
        this.EditorWindow.DataContext = editVm;
        this.EditorWindow.ShowDialog(this);
    }

    private void CloseEditor()
    {
        this.EditorWindow.Close();
    }

    private void DataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        switch(e.Key)
        {
        // These keys apply to both the text box and the data grid,
        // so we handle them here.
        case Key.Enter:
            PerformSelectionDefaultAction();
            e.Handled = true;
            break;
        case Key.Delete:
            PerformDelete();
            e.Handled = true;
            break;
        // These keys only apply to the data grid.
        case Key.PageDown:
        case Key.PageUp:
        case Key.Up:
        case Key.Down:
            break;
        default:
            System.Windows.Input.Keyboard.Focus(this.jumpTextBox);
            break;
        }
    }

    private void JumpTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        switch(e.Key)
        {
        // These keys only apply to the data grid.
        case Key.PageDown:
        case Key.PageUp:
        case Key.Up:
        case Key.Down:
            System.Windows.Input.Keyboard.Focus(this.dataGrid);
            break;
        // These keys apply to both the text box and the data grid,
        // so we handle them here.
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
        if(this.DataContext is BrowseFirmsViewModel vm)
        {
            UXHelpers.Invoke(vm.PerformSelectionDefaultAction);
        }
    }

    private void PerformDelete()
    {
        if(this.DataContext is BrowseFirmsViewModel vm)
        {
            UXHelpers.Invoke(vm.ActionBarViewModel.CrudActions.DeleteCommand);
        }
    }

    private void ContextCopyEmail_Click(object sender, RoutedEventArgs e)
    {
        var email = (sender as MenuItem).DataContext as EmailViewModel;
        System.Windows.Clipboard.SetText(email.Email);
    }

    #endregion
}
