/*
 * Defines a toolbar button that opens a Popup, whose content is PopupContent, directly under the
 * inner button. Both PART_Button and PART_Popup are required and are captured in OnApplyTemplate.
 * Whenever PopupContent changes, the button unhooks the old content and hooks the new one. Content
 * implementing ICloseView gets a delegate that closes the popup. Content implementing
 * IHasCloseViewBehavior gets a close action, and is also told through UIOnViewClosed each time the
 * popup closes. Once the popup has opened and laid out, focus moves to the first focusable element
 * inside it.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;

namespace ZALDERIX.UX.ActionBar.Views
{
    [ContentProperty("Caption")]
    [TemplatePart(Name = ButtonPartName, Type = typeof(Button))]
    [TemplatePart(Name = PopupPartName, Type = typeof(Popup))]
    public sealed class ActionBarPopupButton : ActionBarItem
    {
        #region Constructors

        static ActionBarPopupButton()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ActionBarPopupButton), new FrameworkPropertyMetadata(typeof(ActionBarPopupButton)));
        }

        #endregion Constructors

        #region Definitions

        private const string ButtonPartName = "PART_Button";
        private const string PopupPartName = "PART_Popup";

        /// <summary>
        /// This holds the PopupClosed subscription for the current content. It is disposed on every
        /// PopupContent change and then given the new content's subscription.
        /// </summary>
        private RecyclingCompositeDisposable ContentChangeDisposable { get; } = new RecyclingCompositeDisposable();

        #endregion Definitions

        #region Properties

        public static DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(UIElement), typeof(ActionBarPopupButton));

        public UIElement Icon
        {
            get { return (UIElement)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        public static DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof(string), typeof(ActionBarPopupButton), new PropertyMetadata());

        public string Caption
        {
            get { return (string)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        public static DependencyProperty PopupContentProperty = DependencyProperty.Register("PopupContent", typeof(object), typeof(ActionBarPopupButton), new PropertyMetadata(null, PopupContentPropertyChanged));

        private static void PopupContentPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var self = (ActionBarPopupButton)d;

            // Disposing first stops the previous content from being notified of later popup
            // closes.
            self.ContentChangeDisposable.Dispose();

            // CloseView is cleared only if it still points at this button's ClosePopup. Delegate
            // equality compares target and method, so a newly created Action over the same method
            // matches.
            if (e.OldValue is ICloseView closeView && closeView.CloseView == new Action(self.ClosePopup))
            {
                closeView.CloseView = null;
            }

            if (e.OldValue is IHasCloseViewBehavior hasCloseView)
            {
                hasCloseView.CloseViewBehavior.UITryRemoveCloseAction(self.CloseViewBehavior_ClosePopup);
            }

            if (e.NewValue is ICloseView newCloseView)
            {
                newCloseView.CloseView = self.ClosePopup;
            }

            if (e.NewValue is IHasCloseViewBehavior vm)
            {
                // This close action lets the view model request a close from any thread; see
                // CloseViewBehavior_ClosePopup.
                vm.CloseViewBehavior.UISetCloseAction(self.CloseViewBehavior_ClosePopup);
                // Each Closed event of the popup becomes one UIOnViewClosed call. This includes
                // closes caused by the popup losing focus.
                self.PopupClosed?.Subscribe(_ =>
                {
                    self.Dispatcher.Invoke(() =>
                    {
                        // The view model is told that the close succeeded, with a request marked
                        // as not coming from the UI and its own ProhibitCloseFromUI value passed
                        // back.
                        vm.CloseViewBehavior.UIOnViewClosed(new CloseViewBehavior.CloseResponse(
                            true,
                            new CloseViewBehavior.CloseRequest(
                                RequestedByViewModel: true,
                                vm.CloseViewBehavior.ProhibitCloseFromUI)));
                    });
                }).DisposeWith(self.ContentChangeDisposable);
            }
        }

        private void CloseViewBehavior_ClosePopup(CloseViewBehavior.CloseRequest _)
        {
            // CheckAccess avoids a needless Invoke when the caller is already on the UI thread.
            // Otherwise Invoke blocks until ClosePopup has run there.
            if (Dispatcher.CheckAccess())
            {
                ClosePopup();
            }
            else
            {
                Dispatcher.Invoke(ClosePopup);
            }
        }

        public object PopupContent
        {
            get { return GetValue(PopupContentProperty); }
            set { SetValue(PopupContentProperty, value); }
        }

        public static DependencyProperty PopupContentTemplateProperty = DependencyProperty.Register("PopupContentTemplate", typeof(object), typeof(ActionBarPopupButton));

        public DataTemplate PopupContentTemplate
        {
            get { return (DataTemplate)GetValue(PopupContentTemplateProperty); }
            set { SetValue(PopupContentTemplateProperty, value); }
        }

        public static DependencyProperty PopupContentTemplateSelectorProperty = DependencyProperty.Register("PopupContentTemplateSelector", typeof(object), typeof(ActionBarPopupButton));

        public DataTemplateSelector PopupContentTemplateSelector
        {
            get { return (DataTemplateSelector)GetValue(PopupContentTemplateSelectorProperty); }
            set { SetValue(PopupContentTemplateSelectorProperty, value); }
        }

        /// <summary>
        /// The command is forwarded to the inner button, so enabling and executing are handled by
        /// that Button.
        /// </summary>
        public static DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(ActionBarPopupButton), new PropertyMetadata((s, a) =>
        {
            var self = (ActionBarPopupButton)s;
            if (self._button != null)
            {
                self._button.Command = (ICommand)a.NewValue;
            }
        }));

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        #endregion Properties

        #region Overrides

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Both parts are mandatory; if either is missing, the template is rejected with an
            // exception.
            _button = GetTemplateChild(ButtonPartName) as Button ?? throw new Exception($"Missing template part {ButtonPartName}.");
            _popup = GetTemplateChild(PopupPartName) as Popup ?? throw new Exception($"Missing template part {PopupPartName}.");
            _button.Command = Command;

            _button.Click += (s, a) =>
            {
                OpenPopup();
            };

            // Marking the press as handled stops mouse-down inside the popup from bubbling further
            // to the popup's ancestors.
            _popup.MouseDown += (s, a) => a.Handled = true;

            _popup.Opened += (s, a) =>
            {
                // Focus waits for the first layout pass after opening, so the child's elements
                // exist and are measured before one of them is focused.
                _popup.Child.LayoutUpdated += PopupPanelElement_LayoutUpdated;
            };

            // This observable is cold: each Subscribe attaches its own Closed handler, and
            // disposing the subscription detaches it. Each close is reduced to Unit.
            PopupClosed = Observable.FromEventPattern(handler => _popup.Closed += handler, handler => _popup.Closed -= handler).Select(_ => Unit.Default);
            PopupContentPropertyChanged(this, new DependencyPropertyChangedEventArgs(PopupContentProperty, PopupContent, PopupContent));
        }

        private void OpenPopup()
        {
            _popup.PlacementTarget = _button;          // Leave this here, otherwise the popup will not appear in the correct position
            _popup.Placement = PlacementMode.Bottom;
            _popup.IsOpen = true;
        }

        private void ClosePopup()
        {
            _popup.IsOpen = false;
        }

        /// <summary>
        /// The handler removes itself first, so focus is set once per opening and not on every
        /// later layout pass.
        /// </summary>
        private void PopupPanelElement_LayoutUpdated(object sender, EventArgs e)
        {
            _popup.Child.LayoutUpdated -= PopupPanelElement_LayoutUpdated;
            // When no focusable child is found, focus is left where it was.
            UXViewExtensions.FindFirstFocusableChild(_popup.Child)?.Focus();
        }

        private Button _button;
        private Popup _popup;
        private IObservable<Unit> PopupClosed { get; set; }

        #endregion
    }
}
