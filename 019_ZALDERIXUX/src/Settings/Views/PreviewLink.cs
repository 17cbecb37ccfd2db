/*
 * Shows a popup preview at the mouse pointer. It opens when the pointer moves over the control or
 * the control is clicked, and it closes when the pointer leaves. The popup holds a content control
 * that takes its template from PopupTemplate and its content from PreviewContent. Both are one-way
 * bindings, so changing either property updates a popup that is already open.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;

namespace ZALDERIX.UX.Settings.Views
{
    public class PreviewLink : ButtonBase
    {
        public static DependencyProperty PreviewContentProperty =
            DependencyProperty.Register("PreviewContent", typeof(object), typeof(PreviewLink));

        public object PreviewContent
        {
            get { return GetValue(PreviewContentProperty); }
            set { SetValue(PreviewContentProperty, value); }
        }

        public static DependencyProperty PopupTemplateProperty =
            DependencyProperty.Register("PopupTemplate", typeof(ControlTemplate), typeof(PreviewLink));

        public ControlTemplate PopupTemplate
        {
            get { return (ControlTemplate)GetValue(PopupTemplateProperty); }
            set { SetValue(PopupTemplateProperty, value); }
        }

        public PreviewLink()
        {
            // Because this control is not focusable, the popup does not take keyboard focus from
            // the window.
            var contentControl = new ContentControl
            {
                Focusable = false
            };

            // The popup is created in code and is never added as a child of this control. That is
            // why the bindings below set this control as their Source explicitly.
            var popup = new Popup
            {
                Child = contentControl,
                PlacementTarget = this,
                Placement = PlacementMode.Mouse
            };

            // Clicking only opens the popup. The popup closes when the pointer leaves the control.
            Click += (sender, args) => popup.IsOpen = true;
            MouseEnter += (sender, args) => popup.IsOpen = true;
            MouseLeave += (sender, args) => popup.IsOpen = false;

            BindingOperations.SetBinding(contentControl, Control.TemplateProperty, new Binding
            {
                Path = new PropertyPath("PopupTemplate"),
                Mode = BindingMode.OneWay,
                Source = this
            });

            BindingOperations.SetBinding(contentControl, ContentControl.ContentProperty, new Binding
            {
                Path = new PropertyPath("PreviewContent"),
                Mode = BindingMode.OneWay,
                Source = this
            });
        }
    }
}
