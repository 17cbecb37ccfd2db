/*
 * An editable combo box over StateExtensions.States whose SelectedValue is each item's Key, with
 * typed text matched by Value.Abbreviation. On losing focus, the typed text is parsed with
 * StateExtensions.SafeParse and the result becomes the selection.
 */
using System.Windows;
using System.Windows.Controls;
using ZALDERIX.Domain.Models;

namespace ZALDERIX.UX.Controls
{
    public class StateComboBox : ComboBox
    {
        public StateComboBox()
        {
            ItemsSource = StateExtensions.States;
            ItemTemplateSelector = new StateComboBoxTemplateSelector();

            SelectedValuePath = "Key";

            IsEditable = true;
            TextSearch.SetTextPath(this, "Value.Abbreviation");
            IsTextSearchEnabled = true;

            LostFocus += (sender, args) =>
            {
                SelectedValue = StateExtensions.SafeParse(Text);
            };
        }
    }
}
