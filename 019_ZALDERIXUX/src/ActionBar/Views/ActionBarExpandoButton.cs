/*
 * Defines a toolbar button that opens its ContextMenu directly below itself when the inner
 * template button is clicked. Unlike ActionBarButton, it requires the PART_Button template part
 * and throws if that part is absent. The constructor also closes an open menu whenever the
 * control's enabled state changes, so the menu can never stay open over a button that has just
 * been disabled.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;

namespace ZALDERIX.UX.ActionBar.Views
{
    [ContentProperty("Caption")]
    [TemplatePart(Name = ButtonPartName, Type = typeof(Button))]
    public sealed class ActionBarExpandoButton : ActionBarItem
    {
        #region Constructors

        static ActionBarExpandoButton()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ActionBarExpandoButton), new FrameworkPropertyMetadata(typeof(ActionBarExpandoButton)));
        }

        public ActionBarExpandoButton()
        {
            // The handler runs on every change, both enable and disable, and simply closes the
            // menu if one is attached.
            IsEnabledChanged += (sender, args) =>
            {
                if (ContextMenu != null)
                {
                    ContextMenu.IsOpen = false;
                }
            };
        }

        #endregion

        #region Definitions

        private const string ButtonPartName = "PART_Button";

        #endregion

        #region Public Members

        public static DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(UIElement), typeof(ActionBarExpandoButton));

        public UIElement Icon
        {
            get { return (UIElement)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        public static DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof(string), typeof(ActionBarExpandoButton), new PropertyMetadata());

        public string Caption
        {
            get { return (string)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        #endregion

        #region Overrides

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The Click handler is attached on each template application to whichever PART_Button
            // that template provides.
            if (GetTemplateChild(ButtonPartName) is Button buttonPartName)
            {
                buttonPartName.Click += (sender, args) => OpenContextMenu();
            }
            else
            {
                throw new Exception($"Missing template part '{ButtonPartName}'.");
            }
        }

        /// <summary>
        /// Nothing happens when no ContextMenu has been assigned.
        /// </summary>
        private void OpenContextMenu()
        {
            if (ContextMenu != null)
            {
                // Placement target and mode are set on every open, so the menu is always
                // positioned under this control rather than wherever it was last shown.
                ContextMenu.PlacementTarget = this;
                ContextMenu.Placement = PlacementMode.Bottom;
                ContextMenu.IsOpen = true;
            }
        }

        #endregion
    }
}
