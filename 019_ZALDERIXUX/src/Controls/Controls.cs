/*
 * Provides themed WPF controls that look up their default styles by their own types, plus a window
 * and a popup that close on request from a view model. When the data context of the popup's
 * presenter or of the window changes, the old object loses its close hooks and the new one is
 * handed a close delegate and a close action. A view-model close request is stored, the view is
 * closed on the UI thread, and the close handler reads the stored request back and reports a
 * CloseResponse to the view model. The popup button opens and closes its template popup through
 * IsDropDownOpen, keeps click and close flags so a click that dismissed the popup does not reopen
 * it, and returns focus when the popup closes; its automation peer exposes it as an invokable
 * button. The ZIP code box inserts a hyphen after the fifth digit as the user types.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;

namespace ZALDERIX.UX.Controls
{
    /// <summary>
    /// Content control with an extra Icon value for its style's template; it has no logic beyond
    /// its default style key.
    /// </summary>
    public sealed class UXMessageBanner
        : ContentControl
    {
        /// <summary>
        /// Registered without metadata, so the default is null and a change does not by itself
        /// trigger measure or arrange.
        /// </summary>
        public static readonly DependencyProperty IconProperty
            = DependencyProperty.Register
              (
                nameof(Icon),
                 typeof(UIElement),
                 typeof(UXMessageBanner)
              );

        public UIElement Icon
        {
            get => (UIElement)GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }

        /// <summary>
        /// Without this override the control would pick up the ContentControl style instead of the
        /// one keyed to UXMessageBanner.
        /// </summary>
        static UXMessageBanner()
            => DefaultStyleKeyProperty.OverrideMetadata
               (
                    typeof(UXMessageBanner),
                    new FrameworkPropertyMetadata(typeof(UXMessageBanner))
               );
    }

    /// <summary>
    /// The popup holds a private content control as its Child and binds its own Content, templates
    /// and Template into it, so the popup can be styled and filled like a ContentControl. The
    /// ContentProperty attribute sends XAML child content to Content.
    /// </summary>
    [System.Windows.Markup.ContentProperty("Content")]
    [TemplatePart(Name = PresenterPartName, Type = typeof(ContentPresenter))]
    public sealed class UXPopup
        : Popup
    {
        /// <summary>
        /// The applied template must contain a ContentPresenter with this name: OnApplyTemplate
        /// casts the part and subscribes to it without a null check.
        /// </summary>
        private const string             PresenterPartName = "PART_Presenter";
        /// <summary>
        /// Set by CloseViewBehavior_Close just before closing and taken and cleared in OnClosed;
        /// null at close time means the popup was closed some other way than by the view model.
        /// </summary>
        private       CloseViewBehavior.CloseRequest? _closeRequest;

        /// <summary>
        /// Content, ContentTemplate and ContentTemplateSelector only act as binding sources; the
        /// constructor's bindings carry their values to the inner control.
        /// </summary>
        public static readonly DependencyProperty ContentProperty
            = DependencyProperty.Register
              (
                 nameof(Content),
                 typeof(object),
                 typeof(UXPopup),
                 new FrameworkPropertyMetadata()
              );

        public static readonly DependencyProperty ContentTemplateProperty
            = DependencyProperty.Register
              (
                 nameof(ContentTemplate),
                 typeof(DataTemplate),
                 typeof(UXPopup),
                 new FrameworkPropertyMetadata()
              );

        public static readonly DependencyProperty ContentTemplateSelectorProperty
            = DependencyProperty.Register
              (
                 nameof(ContentTemplateSelector),
                 typeof(DataTemplateSelector),
                 typeof(UXPopup),
                 new FrameworkPropertyMetadata()
              );

        /// <summary>
        /// Popup has no Template of its own, so this property is declared here and bound to the
        /// inner control's Control.TemplateProperty.
        /// </summary>
        public static readonly DependencyProperty TemplateProperty
            = DependencyProperty.Register
              (
                 nameof(Template),
                 typeof(ControlTemplate),
                 typeof(UXPopup),
                 new FrameworkPropertyMetadata()
              );

        /// <summary>
        /// Element to focus after a close that the view model requested; null leaves focus wherever
        /// the close put it.
        /// </summary>
        public static readonly DependencyProperty CloseViewBehaviorFocusTargetProperty
            = DependencyProperty.Register
              (
                 nameof(CloseViewBehaviorFocusTarget),
                 typeof(UIElement),
                 typeof(UXPopup),
                 new FrameworkPropertyMetadata(null)
              );

        /// <summary>
        /// Created once in the constructor and never replaced, so OnClosed can always reach the
        /// presenter's data context through it.
        /// </summary>
        private UXPopupContentControl InnerContentControl { get; }

        public UXPopup()
        {
            // Not focusable itself, so OnOpened's search for a focusable child lands on an element
            // inside the content.
            InnerContentControl = new UXPopupContentControl(this) { Focusable = false };
            Child               = InnerContentControl;
            // Each binding uses the popup itself as source, so setting a value on the popup
            // reaches the inner control without any code.
            InnerContentControl.SetBinding(Control.TemplateProperty, new Binding(nameof(Template)) { Source         = this });
            InnerContentControl.SetBinding(ContentControl.ContentProperty,  new Binding(nameof(Content))  { Source         = this });
            InnerContentControl.SetBinding(ContentControl.ContentTemplateProperty, new Binding(nameof(ContentTemplate)) { Source         = this });
            InnerContentControl.SetBinding(ContentControl.ContentTemplateSelectorProperty, new Binding(nameof(ContentTemplateSelector)) { Source         = this });
        }

        /// <summary>
        /// Inner child of the popup that watches the DataContext of its PART_Presenter and ties
        /// whatever object arrives there to the owning popup's close methods.
        /// </summary>
        private sealed class UXPopupContentControl : ContentControl
        {
            private readonly UXPopup _popup;

            /// <summary>
            /// Read by OnClosed to find the view model that must be told about the close.
            /// </summary>
            public object PresenterDataContext => _presenter.DataContext;

            public UXPopupContentControl(UXPopup popup)
            {
                _popup = popup;
            }

            private ContentPresenter _presenter;

            public override void OnApplyTemplate()
            {
                base.OnApplyTemplate();

                _presenter = (ContentPresenter)GetTemplateChild(PresenterPartName);

                // The handler reacts to the presenter's DataContext changes, so the content's view
                // model gets connected once it reaches the presenter.
                _presenter.DataContextChanged += Presenter_DataContextChanged;
            }

            /// <summary>
            /// Detaches the old object before attaching the new one, so only the current data
            /// context can close the popup.
            /// </summary>
            private void Presenter_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
            {
                // Delegate equality compares target and method, so a fresh _popup.Close delegate
                // matches the one assigned earlier; a CloseView pointing at something else is left
                // untouched.
                if (e.OldValue is ICloseView oldCloseView
                 && oldCloseView.CloseView == _popup.Close)
                {
                    oldCloseView.CloseView = null;
                }

                if (e.OldValue is IHasCloseViewBehavior oldViewModel)
                {
                    // Passes the same method group that UISetCloseAction received, so the matching
                    // action can be found and removed.
                    oldViewModel.CloseViewBehavior.UITryRemoveCloseAction(_popup.CloseViewBehavior_Close);
                }

                if (e.NewValue is ICloseView newCloseView)
                {
                    newCloseView.CloseView = _popup.Close;
                }

                if (e.NewValue is IHasCloseViewBehavior newViewModel)
                {
                    newViewModel.CloseViewBehavior.UISetCloseAction(_popup.CloseViewBehavior_Close);
                }
            }
        }

        /// <summary>
        /// Setting IsOpen to false makes Popup raise Closed, which runs OnClosed below.
        /// </summary>
        private void Close()
        {
            IsOpen = false;
        }

        /// <summary>
        /// The request is stored before closing so OnClosed can tell a view-model close from a user
        /// close; the close must run on the dispatcher thread, so other threads marshal it with a
        /// blocking Invoke.
        /// </summary>
        private void CloseViewBehavior_Close(CloseViewBehavior.CloseRequest request)
        {
            _closeRequest = request;
            if (Dispatcher.CheckAccess())
            {
                Close();
            }
            else
            {
                Dispatcher.Invoke(Close);
            }
        }

        /// <summary>
        /// Focus is moved after the next layout pass, when the opened content has been built and
        /// laid out; the handler removes itself first so it runs only once per opening.
        /// </summary>
        protected override void OnOpened(EventArgs e)
        {
            base.OnOpened(e);

            void OnLayoutUpdated(object s2, EventArgs a2)
            {
                Child.LayoutUpdated -= OnLayoutUpdated;

                // When no focusable child is found, nothing receives focus.
                Child.FindFirstFocusableChild()?.Focus();
            }

            Child.LayoutUpdated += OnLayoutUpdated;
        }

        /// <summary>
        /// A popup close cannot be cancelled, so the response always reports success. Example: the
        /// view model requests a close, _closeRequest holds it, IsOpen becomes false, this method
        /// finds RequestedByViewModel set, focuses CloseViewBehaviorFocusTarget and reports the
        /// response.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            var closeRequest = _closeRequest;
            // Cleared before use so the next opening starts without a stale request, even when
            // there is no view model.
            _closeRequest = null;

            if (InnerContentControl.PresenterDataContext is IHasCloseViewBehavior viewModel)
            {
                if (!closeRequest.HasValue)
                {
                    // No stored request means the user closed the popup, for example by clicking
                    // away, so the behaviour supplies one.
                    closeRequest = viewModel.CloseViewBehavior.UICreateCloseRequest();
                }

                if (closeRequest.Value.RequestedByViewModel)
                {
                    CloseViewBehaviorFocusTarget?.Focus();
                }

                viewModel.CloseViewBehavior.UIOnViewClosed(new CloseViewBehavior.CloseResponse(true, closeRequest.Value));
            }
        }

        public object Content
        {
            get => GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }

        public DataTemplate ContentTemplate
        {
            get => (DataTemplate)GetValue(ContentTemplateProperty);
            set => SetValue(ContentTemplateProperty, value);
        }

        public DataTemplateSelector ContentTemplateSelector
        {
            get => (DataTemplateSelector)GetValue(ContentTemplateSelectorProperty);
            set => SetValue(ContentTemplateSelectorProperty, value);
        }

        public ControlTemplate Template
        {
            get => (ControlTemplate)GetValue(TemplateProperty);
            set => SetValue(TemplateProperty, value);
        }

        public UIElement CloseViewBehaviorFocusTarget
        {
            get => (UIElement)GetValue(CloseViewBehaviorFocusTargetProperty);
            set => SetValue(CloseViewBehaviorFocusTargetProperty, value);
        }

        /// <summary>
        /// Points the default style key at UXPopup so the theme style for this type applies.
        /// </summary>
        static UXPopup()
            => DefaultStyleKeyProperty.OverrideMetadata
               (
                    typeof(UXPopup),
                    new FrameworkPropertyMetadata(typeof(UXPopup))
               );
    }

    /// <summary>
    /// Button-like control whose template holds a UXPopup named PART_Popup. Open and Close only set
    /// IsDropDownOpen; the popup's Opened and Closed events come back through the handlers hooked
    /// in OnApplyTemplate.
    /// </summary>
    [TemplatePart(Name = PopupPartName, Type = typeof(UXPopup))]
    public sealed class UXPopupButton
        : ContentControl
    {
        private const string PopupPartName = "PART_Popup";

        private UXPopup _popup;
        /// <summary>
        /// Set by BeginClick only when the drop-down was closed at press time, and cleared on
        /// release or by EndClick; OnPreviewMouseLeftButtonUp uses it.
        /// </summary>
        private bool    _clickInProgress;
        /// <summary>
        /// True from the popup's Opened event until its Closed event. While true, BeginClick closes
        /// instead of opening, so a press that arrives while IsDropDownOpen is already false but
        /// the popup has not finished closing does not reopen it.
        /// </summary>
        private bool    _popupCloseMaybeInProgress;

        /// <summary>
        /// Element RestoreFocus returns focus to; clicks set it to this control, and RestoreFocus
        /// always clears it.
        /// </summary>
        private UIElement _previousFocus;

        public static readonly DependencyProperty SelectedValueProperty
            = DependencyProperty.Register
              (
                 nameof(SelectedValue),
                 typeof(object),
                 typeof(UXPopupButton)
              );

        public static readonly DependencyProperty SelectedValueTemplateProperty
            = DependencyProperty.Register
              (
                 nameof(SelectedValueTemplate),
                 typeof(DataTemplate),
                 typeof(UXPopupButton)
              );

        public static readonly DependencyProperty SelectedValueTemplateSelectorProperty
            = DependencyProperty.Register
              (
                 nameof(SelectedValueTemplateSelector),
                 typeof(DataTemplateSelector),
                 typeof(UXPopupButton)
              );

        /// <summary>
        /// Registered without metadata, so the default is a zero CornerRadius.
        /// </summary>
        public static DependencyProperty CornerRadiusProperty
            = DependencyProperty.Register
              (
                 nameof(CornerRadius),
                 typeof(CornerRadius),
                 typeof(UXPopupButton)
              );

        /// <summary>
        /// Registered without metadata, so the default is false and it does not bind two-way by
        /// default.
        /// </summary>
        public static DependencyProperty IsDropDownOpenProperty
            = DependencyProperty.Register
              (
                 nameof(IsDropDownOpen),
                 typeof(bool),
                 typeof(UXPopupButton)
              );

        public object SelectedValue
        {
            get => GetValue(SelectedValueProperty);
            set => SetValue(SelectedValueProperty, value);
        }

        public DataTemplate SelectedValueTemplate
        {
            get => (DataTemplate)GetValue(SelectedValueTemplateProperty);
            set => SetValue(SelectedValueTemplateProperty, value);
        }

        public DataTemplateSelector SelectedValueTemplateSelector
        {
            get => (DataTemplateSelector)GetValue(SelectedValueTemplateSelectorProperty);
            set => SetValue(SelectedValueTemplateSelectorProperty, value);
        }

        public CornerRadius CornerRadius
        {
            get => (CornerRadius)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }

        public bool IsDropDownOpen
        {
            get => (bool)GetValue(IsDropDownOpenProperty);
            set => SetValue(IsDropDownOpenProperty, value);
        }

        /// <summary>
        /// The template must contain PART_Popup: the part is cast and hooked without a null check.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _popup        =  (UXPopup)GetTemplateChild(PopupPartName);
            _popup.Closed += Popup_Closed;
            _popup.Opened += Popup_Opened;

            _popup.KeyDown       += Popup_OnKeyDown;
            // Presses inside the popup are marked handled, so they do not bubble on to this
            // control and toggle it through OnMouseLeftButtonDown.
            _popup.MouseDown     += Popup_OnMouseDown;
        }

        /// <summary>
        /// Space toggles the drop-down and marks focus to come back here; every other key leaves
        /// Handled set to false, and the base handler is not called.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            var handled = false;

            if (e.Key == Key.Space)
            {
                handled = true;

                _previousFocus = this;
                PerformClick();
            }

            e.Handled = handled;
        }

        /// <summary>
        /// Called after Escape in the popup and whenever the popup raises Closed. Example: Space
        /// sets _previousFocus to this control, the popup closes, and focus comes back to the
        /// button unless focus has already moved to an element outside it.
        /// </summary>
        private void RestoreFocus()
        {
            // Try to return focus to something that isn't ourselves

            // If not currently focused, then our control was in the template somewhere
            if (Keyboard.FocusedElement != null && !this.IsKeyboardFocusWithin)
            {
                _previousFocus = null;
                return;
            }

            // If the field wasn't empty, restore it
            if (_previousFocus != null)
            {
                _previousFocus.Focus();
                _previousFocus = null; // Clear the stored object (since it is most likely unnecessary, or could cause a memory leak)
            }
            else
            {
                Focus();
                _previousFocus = null;
            }
        }

        /// <summary>
        /// Keyboard, access-key and automation clicks have no mouse release, so EndClick follows at
        /// once to keep _clickInProgress from staying set.
        /// </summary>
        public void PerformClick()
        {
            BeginClick();
            EndClick();
        }

        /// <summary>
        /// The same press toggles: it opens only when the drop-down is closed and no popup close is
        /// pending, and otherwise closes.
        /// </summary>
        private void BeginClick()
        {
            if (!IsDropDownOpen)
            {
                _clickInProgress = true;
            }

            if (!IsDropDownOpen && !_popupCloseMaybeInProgress)
            {
                Open();
            }
            else
            {
                Close();
            }

            // Accessibility support - expose the click event to accessibility client apps
            if (AutomationPeer.ListenerExists(AutomationEvents.InvokePatternOnInvoked))
            {
                UIElementAutomationPeer.CreatePeerForElement(this)?.RaiseAutomationEvent(AutomationEvents.InvokePatternOnInvoked);
            }
        }

        private void EndClick()
        {
            _clickInProgress = false;
        }

        /// <summary>
        /// The drop-down toggles on press, not on release, and focus is set to return to this
        /// control afterwards.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            _previousFocus = this;
            BeginClick();
            base.OnMouseLeftButtonDown(e);
        }

        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            if (IsDropDownOpen
             && _clickInProgress)
            {
                // If the mouse was clicked when the drop down was opened, our closing was done
                // due to click-away. We need to cancel mouse button up to avoid our control
                // fire button press.
                e.Handled = true;
            }

            // Cleared on every left-button release, whether or not the release was handled.
            _clickInProgress = false;
            base.OnPreviewMouseLeftButtonUp(e);
        }

        private void Popup_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Escape closes the popup and sends focus back; arrow keys are marked handled so they stop
        /// at the popup instead of reaching this control or outer containers.
        /// </summary>
        private void Popup_OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Close();
                RestoreFocus();
                e.Handled = true;
                return;
            }

            switch (e.Key)
            {
                case Key.Left:
                case Key.Up:
                case Key.Right:
                case Key.Down:
                    e.Handled = true;
                    break;
            }
        }

        /// <summary>
        /// A close may follow at any time while the popup is shown; BeginClick reads this flag.
        /// </summary>
        private void Popup_Opened(object sender, EventArgs e)
        {
            _popupCloseMaybeInProgress = true;
        }

        /// <summary>
        /// Runs however the popup closed (Escape, a click away or a button press), so focus is
        /// always put back here.
        /// </summary>
        private void Popup_Closed(object sender, EventArgs e)
        {
            _popupCloseMaybeInProgress = false;
            RestoreFocus();
        }

        private void Open()
        {
            IsDropDownOpen = true;
        }

        private void Close()
        {
            IsDropDownOpen = false;
        }

        /// <summary>
        /// Supplies the peer that presents this control to UI Automation as an invokable button.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new UXPopupButtonAutomationPeer(this);
        }

        /// <summary>
        /// A unique access key clicks the control; when several elements share the key, the base
        /// implementation handles it.
        /// </summary>
        protected override void OnAccessKey(AccessKeyEventArgs e)
        {
            if (e.IsMultiple)
            {
                base.OnAccessKey(e);
            }
            else
            {
                PerformClick();
            }
        }

        /// <summary>
        /// Points the default style key at UXPopupButton so the theme style for this type applies.
        /// </summary>
        static UXPopupButton()
            => DefaultStyleKeyProperty.OverrideMetadata
               (
                    typeof(UXPopupButton),
                    new FrameworkPropertyMetadata(typeof(UXPopupButton))
               );
    }

    /// <summary>
    /// Reports the popup button as a Button with its own class name and supports the Invoke pattern
    /// by clicking the owner.
    /// </summary>
    public sealed class UXPopupButtonAutomationPeer
        : FrameworkElementAutomationPeer
        , IInvokeProvider
    {
        public UXPopupButtonAutomationPeer(UXPopupButton owner)
            : base(owner)
        {
        }

        protected override string GetClassNameCore()
        {
            return nameof(UXPopupButton);
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Button;
        }

        /// <summary>
        /// Only Invoke is answered by this peer; every other pattern falls back to the base peer.
        /// </summary>
        public override object GetPattern(PatternInterface patternInterface)
        {
            switch (patternInterface)
            {
                case PatternInterface.Invoke:
                    return this;

                default:
                    return base.GetPattern(patternInterface);
            }
        }

        /// <summary>
        /// A disabled element throws ElementNotEnabledException as UI Automation expects; otherwise
        /// the click is queued at Input priority, so Invoke returns without waiting for the popup
        /// to open.
        /// </summary>
        void IInvokeProvider.Invoke()
        {
            if (!IsEnabled())
            {
                throw new ElementNotEnabledException();
            }

            Dispatcher.BeginInvoke
            (
               new Action(() =>
               {
                   ((UXPopupButton)Owner).PerformClick();
               }),
               System.Windows.Threading.DispatcherPriority.Input
            );
        }
    }

    /// <summary>
    /// Xceed watermark text box whose only change is a default style key of its own type.
    /// </summary>
    public class UXWatermarkTextBox : Xceed.Wpf.Controls.WatermarkTextBox
    {
        static UXWatermarkTextBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(UXWatermarkTextBox), new FrameworkPropertyMetadata(typeof(UXWatermarkTextBox)));
        }
    }

    /// <summary>
    /// Window that can serve as a Windows Forms IWin32Window owner, hides caption parts through
    /// native theme attributes, enables or greys the system Close command, and lets a view model
    /// close it or veto a user close.
    /// </summary>
    public class UXWindow : Window, System.Windows.Forms.IWin32Window
    {
        /// <summary>
        /// Win32 system-command identifier for Close, used with MF_BYCOMMAND on the system menu.
        /// </summary>
        private const uint SC_CLOSE = 0xF060;

        /// <summary>
        /// Before load any value is only stored and applied in Loaded. After load only false is
        /// accepted: SetWindowThemeAttributes puts only hidden parts into the mask, so it could not
        /// show the caption again, and true throws InvalidOperationException.
        /// </summary>
        public static DependencyProperty ShowTitleProperty = DependencyProperty.Register("ShowTitle", typeof(bool), typeof(UXWindow)
                                                                                       , new PropertyMetadata(true,
                                                                                                              (s, a) =>
                                                                                                              {
                                                                                                                  var window = (UXWindow)s;
                                                                                                                  if (window.IsLoaded)
                                                                                                                  {
                                                                                                                      if ((bool)a.NewValue)
                                                                                                                      {
                                                                                                                          throw Exception_SetAttribute("ShowTitle");
                                                                                                                      }

                                                                                                                      window.SetWindowThemeAttributes();
                                                                                                                  }
                                                                                                              }));

        /// <summary>
        /// Same rule as ShowTitle, for the caption icon.
        /// </summary>
        public static DependencyProperty ShowIconProperty = DependencyProperty.Register("ShowIcon", typeof(bool), typeof(UXWindow)
                                                                                      , new PropertyMetadata(true,
                                                                                                             (s, a) =>
                                                                                                             {
                                                                                                                 var window = (UXWindow)s;
                                                                                                                 if (window.IsLoaded)
                                                                                                                 {
                                                                                                                     if ((bool)a.NewValue)
                                                                                                                     {
                                                                                                                         throw Exception_SetAttribute("ShowIcon");
                                                                                                                     }

                                                                                                                     window.SetWindowThemeAttributes();
                                                                                                                 }
                                                                                                             }));

        /// <summary>
        /// Same rule as ShowTitle, for the system menu.
        /// </summary>
        public static DependencyProperty ShowSystemMenuProperty = DependencyProperty.Register("ShowSystemMenu", typeof(bool), typeof(UXWindow)
                                                                                            , new PropertyMetadata(true,
                                                                                                                   (s, a) =>
                                                                                                                   {
                                                                                                                       var window = (UXWindow)s;
                                                                                                                       if (window.IsLoaded)
                                                                                                                       {
                                                                                                                           if ((bool)a.NewValue)
                                                                                                                           {
                                                                                                                               throw Exception_SetAttribute("ShowSystemMenu");
                                                                                                                           }

                                                                                                                           window.SetWindowThemeAttributes();
                                                                                                                       }
                                                                                                                   }));

        /// <summary>
        /// Read only in Loaded by SetSystemMenuAttributes; without a change callback, later changes
        /// do not update the system menu.
        /// </summary>
        public static DependencyProperty EnableSystemCloseProperty = DependencyProperty.Register("EnableSystemClose", typeof(bool), typeof(UXWindow)
                                                                                               , new PropertyMetadata(true));

        public bool ShowTitle
        {
            get => (bool)GetValue(ShowTitleProperty);
            set => SetValue(ShowTitleProperty, value);
        }

        public bool ShowIcon
        {
            get => (bool)GetValue(ShowIconProperty);
            set => SetValue(ShowIconProperty, value);
        }

        public bool ShowSystemMenu
        {
            get => (bool)GetValue(ShowSystemMenuProperty);
            set => SetValue(ShowSystemMenuProperty, value);
        }

        public bool EnableSystemClose
        {
            get => (bool)GetValue(EnableSystemCloseProperty);
            set => SetValue(EnableSystemCloseProperty, value);
        }

        #region IWin32Window Implementation

        /// <summary>
        /// Created on first use of the IWin32Window handle and reused afterwards.
        /// </summary>
        private System.Windows.Interop.WindowInteropHelper _windowInteropHelper;

        IntPtr System.Windows.Forms.IWin32Window.Handle
        {
            get
            {
                if (_windowInteropHelper == null)
                {
                    _windowInteropHelper = new System.Windows.Interop.WindowInteropHelper(this);
                }

                // WindowInteropHelper.Handle is zero until the native window has been created.
                return _windowInteropHelper.Handle;
            }
        }

        #endregion IWin32Window Implementation

        public UXWindow()
        {
            // Loaded comes after the native window exists, so the theme and system-menu calls have
            // a valid handle.
            Loaded += (sender, args) =>
                      {
                          // makes mouse click placement of focus work correctly
                          MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));

                          SetWindowThemeAttributes();
                          SetSystemMenuAttributes();
                      };

            // Same wiring as the popup's presenter: the old data context loses its close hooks and
            // the new one gets Window.Close and CloseViewBehavior_Close.
            DataContextChanged += (s, a) =>
                                  {
                                      if (a.OldValue is ICloseView oldCloseView && oldCloseView.CloseView == Close)
                                      {
                                          oldCloseView.CloseView = null;
                                      }

                                      if (a.OldValue is IHasCloseViewBehavior oldViewModel)
                                      {
                                          oldViewModel.CloseViewBehavior.UITryRemoveCloseAction(CloseViewBehavior_Close);
                                      }

                                      if (a.NewValue is ICloseView newCloseView)
                                      {
                                          newCloseView.CloseView = Close;
                                      }

                                      if (a.NewValue is IHasCloseViewBehavior newViewModel)
                                      {
                                          newViewModel.CloseViewBehavior.UISetCloseAction(CloseViewBehavior_Close);
                                      }
                                  };

            SnapsToDevicePixels   = true;
            UseLayoutRounding     = true;
        }

        /// <summary>
        /// Holds a view-model close request from CloseViewBehavior_Close until OnClosing takes and
        /// clears it.
        /// </summary>
        private CloseViewBehavior.CloseRequest? CloseViewBehavior_CloseRequest { get; set; }

        /// <summary>
        /// The request is stored before Close so OnClosing knows the view model asked; other
        /// threads marshal Close to the UI thread with a blocking Invoke.
        /// </summary>
        private void CloseViewBehavior_Close(CloseViewBehavior.CloseRequest request)
        {
            CloseViewBehavior_CloseRequest = request;
            if (Dispatcher.CheckAccess())
            {
                Close();
            }
            else
            {
                Dispatcher.Invoke(Close);
            }
        }

        /// <summary>
        /// Skipped when DWM composition is off. Flags and mask are both the set of hidden parts, so
        /// only those attributes change. Example: ShowTitle false, ShowIcon true, ShowSystemMenu
        /// false gives NODRAWCAPTION and NOSYSMENU as both flags and mask.
        /// </summary>
        private void SetWindowThemeAttributes()
        {
            Vanara.PInvoke.DwmApi.DwmIsCompositionEnabled(out var dwmEnabled);

            if (!dwmEnabled)
            {
                return;
            }

            var handle = new System.Windows.Interop.WindowInteropHelper(this).Handle;
            var attributeValue = (Vanara.PInvoke.UxTheme.WTNCA)(
                (ShowTitle ? 0 : Vanara.PInvoke.UxTheme.WTNCA.NODRAWCAPTION)
                | (ShowIcon ? 0 : Vanara.PInvoke.UxTheme.WTNCA.NODRAWICON)
                | (ShowSystemMenu ? 0 : Vanara.PInvoke.UxTheme.WTNCA.NOSYSMENU));

            var attributes = new Vanara.PInvoke.UxTheme.WTA_OPTIONS
            {
                Flags = attributeValue,
                Mask = (uint)attributeValue
            };

            Vanara.PInvoke.UxTheme.SetWindowThemeAttribute(handle, Vanara.PInvoke.UxTheme.WINDOWTHEMEATTRIBUTETYPE.WTA_NONCLIENT, ref attributes, (uint)System.Runtime.InteropServices.Marshal.SizeOf<Vanara.PInvoke.UxTheme.WTA_OPTIONS>());
        }

        /// <summary>
        /// Passing false to GetSystemMenu returns the window's current menu; a zero handle means no
        /// system menu, and nothing is changed.
        /// </summary>
        private void SetSystemMenuAttributes()
        {
            var handle = new System.Windows.Interop.WindowInteropHelper(this).Handle;
            var hMenu  = Vanara.PInvoke.User32.GetSystemMenu(handle, false);

            if (hMenu != IntPtr.Zero)
            {
                if (EnableSystemClose)
                {
                    Vanara.PInvoke.User32.EnableMenuItem(hMenu, SC_CLOSE, Vanara.PInvoke.User32.MenuFlags.MF_BYCOMMAND | Vanara.PInvoke.User32.MenuFlags.MF_ENABLED);
                }
                else
                {
                    Vanara.PInvoke.User32.EnableMenuItem(hMenu, SC_CLOSE, Vanara.PInvoke.User32.MenuFlags.MF_BYCOMMAND | Vanara.PInvoke.User32.MenuFlags.MF_GRAYED);
                }
            }
        }

        /// <summary>
        /// Example: the user clicks the close button while the behaviour prohibits closing from the
        /// UI; no request is stored, so one is built, cancelled becomes true, the close is
        /// cancelled and the view model later gets a response with false. A request from the view
        /// model is never cancelled here.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            var request   = CloseViewBehavior_CloseRequest;
            // Cleared first so a later close from the UI does not reuse an old view-model request.
            CloseViewBehavior_CloseRequest = null;
            var dataContext = DataContext;
            if (dataContext is IHasCloseViewBehavior vm)
            {
                if (!request.HasValue)
                {
                    // No stored request means the close came from the UI; the request is built
                    // from false and the behaviour's current ProhibitCloseFromUI value.
                    request = new CloseViewBehavior.CloseRequest(false, vm.CloseViewBehavior.ProhibitCloseFromUI);
                }

                var cancelled = request != null && request.Value.ProhibitCloseFromUI && !request.Value.RequestedByViewModel;

                if (cancelled)
                {
                    e.Cancel = true;
                }

                // Posted instead of called directly, so the view model hears the result only after
                // this closing handler has returned.
                Dispatcher.BeginInvoke
                (
                   new Action(() =>
                   {
                       vm.CloseViewBehavior.UIOnViewClosed(new CloseViewBehavior.CloseResponse(!cancelled, request.Value));
                   })
                );
            }

            base.OnClosing(e);
        }

        /// <summary>
        /// Builds the error thrown when a Show property is set back to true after load.
        /// </summary>
        private static Exception Exception_SetAttribute(string propName)
        {
            return new InvalidOperationException("Cannot set " + propName + " to 'true' after the window has been loaded.");
        }
    }

    /// <summary>
    /// Text box that formats a ZIP code as five digits, a hyphen and the rest; MaxLength 10 fits
    /// five digits, a hyphen and four more.
    /// </summary>
    public class ZipCodeTextBox:TextBox
    {
        public ZipCodeTextBox()
        {
            MaxLength = 10;
        }

        /// <summary>
        /// Setting Text inside this handler raises TextChanged again. The second pass stops at once
        /// because the new text either starts with five digits and a hyphen or holds only digits.
        /// Once the text starts with five digits and a hyphen it is left as it is, including
        /// whatever follows the hyphen.
        /// </summary>
        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);

            if (Regex.IsMatch(Text, @"^\d{5}-"))
            {
                return;
            }

            // Every character that char.IsNumber rejects is dropped, so "12a3" becomes "123".
            var digits = (from c in Text where char.IsNumber(c) select c).ToArray();
            var caretPosition = CaretIndex;

            // Example: pasting "123456789" gives "12345-6789".
            if (digits.Length > 5)
            {
                var text = Text;

                Text = new string((from c in digits.Take(5) select c).ToArray()) + "-" +
                       new string((from c in digits.Skip(5) select c).ToArray());

                // Typing a sixth digit at the end: old text "123456" with caret 6 becomes
                // "12345-6", and the caret moves to 7 to stay after the new digit.
                if (text.Length == 6 && caretPosition == 6)
                {
                    CaretIndex = 7;
                    return;
                }

                // In every other case the caret goes back to its old index, which does not count
                // the inserted hyphen.
                CaretIndex = caretPosition;
                return;
            }

            Text       = new string(digits);
            CaretIndex = caretPosition;
        }
    }
}
