/*
 * Defines a toolbar button control that takes its look from a theme style keyed to its own type
 * and forwards the click of its inner template button as its own bubbling Click event.
 * OnApplyTemplate finds the optional PART_Button and wires it up. From then on, the read-only
 * CanClick property mirrors whether that inner button is enabled. Icon, Caption, the IsDefault and
 * IsCancel flags and the ClickCommand trio are stored as dependency properties so the template can
 * bind to them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

namespace ZALDERIX.UX.ActionBar.Views
{
    /// <summary>
    /// Text written as direct XAML content becomes the Caption, because of the ContentProperty
    /// attribute.
    /// </summary>
    [ContentProperty("Caption")]
    [TemplatePart(Name = ButtonPartName, Type = typeof(Button))]
    public sealed class ActionBarButton : ActionBarItem
    {
        #region Constructors

        static ActionBarButton()
        {
            // Without this override, the control would reuse the ActionBarItem style instead of a
            // style keyed to ActionBarButton.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ActionBarButton), new FrameworkPropertyMetadata(typeof(ActionBarButton)));
        }

        #endregion

        #region Definitions

        private const string ButtonPartName = "PART_Button";

        #endregion

        #region Routed Events

        /// <summary>
        /// The event bubbles, so a handler on any ancestor of the button receives clicks from it.
        /// </summary>
        public static readonly RoutedEvent ClickEvent = EventManager.RegisterRoutedEvent("Click", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ActionBarButton));

        public event RoutedEventHandler Click
        {
            add { AddHandler(ClickEvent, value); }
            remove { RemoveHandler(ClickEvent, value); }
        }

        #endregion

        #region Public Members

        public static DependencyProperty ClickCommandProperty = DependencyProperty.Register("ClickCommand", typeof(ICommand), typeof(ActionBarButton), new FrameworkPropertyMetadata(null));

        public ICommand ClickCommand
        {
            get { return (ICommand)GetValue(ClickCommandProperty); }
            set { SetValue(ClickCommandProperty, value); }
        }

        public static DependencyProperty ClickCommandTargetProperty = DependencyProperty.Register("ClickCommandTarget", typeof(IInputElement), typeof(ActionBarButton), new FrameworkPropertyMetadata(null));

        public IInputElement ClickCommandTarget
        {
            get { return (IInputElement)GetValue(ClickCommandTargetProperty); }
            set { SetValue(ClickCommandTargetProperty, value); }
        }

        public static DependencyProperty ClickCommandParameterProperty = DependencyProperty.Register("ClickCommandParameter", typeof(object), typeof(ActionBarButton), new FrameworkPropertyMetadata(null));

        public object ClickCommandParameter
        {
            get { return GetValue(ClickCommandParameterProperty); }
            set { SetValue(ClickCommandParameterProperty, value); }
        }

        /// <summary>
        /// The key stays private, so only this class can set CanClick. Its default of true remains
        /// in place when the template has no PART_Button.
        /// </summary>
        private static readonly DependencyPropertyKey CanClickPropertyKey = DependencyProperty.RegisterReadOnly("CanClick", typeof(bool), typeof(ActionBarButton), new PropertyMetadata(true));
        public static readonly DependencyProperty CanClickProperty = CanClickPropertyKey.DependencyProperty;

        public bool CanClick => (bool)GetValue(CanClickProperty);

        public static DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(UIElement), typeof(ActionBarButton));

        public UIElement Icon
        {
            get { return (UIElement)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        public static DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof(string), typeof(ActionBarButton), new PropertyMetadata());

        public string Caption
        {
            get { return (string)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        public static DependencyProperty IsDefaultProperty = DependencyProperty.Register("IsDefault", typeof(bool), typeof(ActionBarButton));
        public bool IsDefault
        {
            get { return (bool)GetValue(IsDefaultProperty); }
            set { SetValue(IsDefaultProperty, value); }
        }

        public static DependencyProperty IsCancelProperty = DependencyProperty.Register("IsCancel", typeof(bool), typeof(ActionBarButton));
        public bool IsCancel
        {
            get { return (bool)GetValue(IsCancelProperty); }
            set { SetValue(IsCancelProperty, value); }
        }

        #endregion

        #region Overrides

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // PART_Button is optional here. If it is missing, Click is never raised and CanClick
            // keeps its default.
            if (GetTemplateChild(ButtonPartName) is Button buttonPartName)
            {
                buttonPartName.Click += (sender, args) =>
                {
                    // The inner button is passed as the source, so handlers see it as
                    // RoutedEventArgs.Source rather than this control.
                    RaiseEvent(new RoutedEventArgs(ClickEvent, sender));
                };
                // The current enabled state is copied first, because IsEnabledChanged only fires
                // on later changes.
                SetValue(CanClickPropertyKey, buttonPartName.IsEnabled);
                buttonPartName.IsEnabledChanged += (sender, args) =>
                {
                    // NewValue is the boxed bool from the inner button, so it matches the bool
                    // type of CanClick.
                    SetValue(CanClickPropertyKey, args.NewValue);
                };
            }
        }

        #endregion
    }
}
