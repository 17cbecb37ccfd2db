/*
 * Chooses the StateComboBoxCollapsed resource for the presenter in the combo box's own selection
 * area, whose templated parent is the ComboBox. It chooses StateComboBoxExpanded for items in the
 * drop-down list. The cast and FindResource both throw if the container or resource is missing.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZALDERIX.UX.Controls
{
    public class StateComboBoxTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            ContentPresenter presenter = (ContentPresenter)container;
            if (presenter.TemplatedParent is ComboBox)
            {
                return (DataTemplate)presenter.FindResource("StateComboBoxCollapsed");
            }
            else
            {
                return (DataTemplate)presenter.FindResource("StateComboBoxExpanded");
            }
        }
    }
}
