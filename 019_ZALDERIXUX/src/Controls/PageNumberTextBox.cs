/*
 * An integer up-down for page counts, with a popup editor where a list such as "1-5, 8" is typed
 * and counted. The template must supply a button, a popup and a PageRangeTextBox. The button or a
 * configured key opens the popup. Enter sends the range box's count through
 * CloseRangeEditorCommand, and Escape closes it without change. The command handler alone writes
 * Value, closes the popup and returns focus.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using Xceed.Wpf.Toolkit;
using System.Windows;

namespace ZALDERIX.UX.Controls
{
    [TemplatePart(Name = PART_RangeEditorPopup, Type = typeof(Popup))]
    [TemplatePart(Name = PART_RangeTextBox, Type = typeof(PageRangeTextBox))]
    [TemplatePart(Name = PART_OpenRangeEditorButton, Type = typeof(Button))]
    public sealed class PageNumberTextBox : IntegerUpDown
    {
        private const string PART_OpenRangeEditorButton = "PART_OpenRangeEditorButton";
        private const string PART_RangeEditorPopup = "PART_RangeEditorPopup";
        private const string PART_RangeTextBox = "PART_RangeTextBox";

        public static DependencyProperty RangeEditorButtonVisibilityProperty = DependencyPropertyEx.RegisterProperty<PageNumberTextBox, Visibility>(nameof(RangeEditorButtonVisibility));
        public static DependencyProperty OpenRangeEditorKeyProperty = DependencyPropertyEx.RegisterProperty<PageNumberTextBox, Key>(nameof(OpenRangeEditorKey));
        public static DependencyProperty OpenRangeEditorToolTipProperty = DependencyPropertyEx.RegisterProperty<PageNumberTextBox, ToolTip>(nameof(OpenRangeEditorToolTip));
        public static DependencyProperty TextBoxIsTabStopProperty = DependencyPropertyEx.RegisterProperty<PageNumberTextBox, bool>(nameof(TextBoxIsTabStop));

        /// <summary>
        /// Closes the range editor; its parameter is the page count to store, or null to leave
        /// Value unchanged.
        /// </summary>
        public static readonly RoutedCommand CloseRangeEditorCommand = new RoutedCommand();

        private Popup _rangeEditorPopup;

        private PageRangeTextBox _rangeTextBox;

        static PageNumberTextBox() => DefaultStyleKeyProperty.OverrideMetadata(typeof(PageNumberTextBox), new FrameworkPropertyMetadata(typeof(PageNumberTextBox)));

        public Visibility RangeEditorButtonVisibility
        {
            get => (Visibility)this.GetValue(RangeEditorButtonVisibilityProperty);
            set => this.SetValue(RangeEditorButtonVisibilityProperty, value);
        }

        public Key OpenRangeEditorKey
        {
            get => (Key)this.GetValue(OpenRangeEditorKeyProperty);
            set => this.SetValue(OpenRangeEditorKeyProperty, value);
        }

        public ToolTip OpenRangeEditorToolTip
        {
            get => (ToolTip)this.GetValue(OpenRangeEditorToolTipProperty);
            set => this.SetValue(OpenRangeEditorToolTipProperty, value);
        }

        public bool TextBoxIsTabStop
        {
            get => (bool)this.GetValue(TextBoxIsTabStopProperty);
            set => this.SetValue(TextBoxIsTabStopProperty, value);
        }

        public PageNumberTextBox()
            : base()
        {
            // CloseRangeEditor executes the command with no target, so it routes from the focused
            // element inside the popup up to this binding.
            this.CommandBindings.Add(new CommandBinding(CloseRangeEditorCommand, CloseRangeEditorExecuted));
        }

        private void CloseRangeEditorExecuted(object sender, ExecutedRoutedEventArgs args)
        {
            var parameter = args.Parameter;

            // Escape, or Enter while the range text doesn't parse, passes null and leaves Value as
            // it was.
            if (parameter is int pages)
            {
                this.Value = pages;
            }

            // Focus returns here after the popup closes, so keyboard input goes back to the
            // up-down.
            this._rangeEditorPopup.IsOpen = false;

            this.Focus();

            args.Handled = true;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            string ExceptionMessage = $"This {this.GetType().Name} template is missing a required PART.";
            // All three parts are required, and a template missing any of them throws as soon as
            // it is applied.
            var openRangeEditorButton = this.GetTemplateChild(PART_OpenRangeEditorButton) as Button

            ?? throw new ArgumentNullException(ExceptionMessage);

            this._rangeEditorPopup = this.GetTemplateChild(PART_RangeEditorPopup) as Popup

            ?? throw new ArgumentNullException(ExceptionMessage);

            this._rangeTextBox = this.GetTemplateChild(PART_RangeTextBox) as PageRangeTextBox

            ?? throw new ArgumentNullException(ExceptionMessage);

            openRangeEditorButton.Click += (sender, args) => this.OpenRangeEditor();

            // Keys are caught on the popup, so Enter and Escape close the editor from anywhere
            // inside it. Enter passes the range box's live count.
            this._rangeEditorPopup.KeyDown += (sender, args) =>
            {
                if (args.Key == Key.Return)
                {
                    this.CloseRangeEditor(this._rangeTextBox.Pages);
                }
                else if (args.Key == Key.Escape)
                {
                    this.CloseRangeEditor(null);
                }
            };

			// Focusing the range box on open lets the user type at once and gives the close
			// command a focused element inside the popup to route from.
			this._rangeEditorPopup.Opened += (sender, args) => this._rangeTextBox.Focus();

		}

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // The shortcut works only with no modifier held and only while the editor button is
            // visible, so a hidden editor can't be opened by key. Marking the event handled stops
            // the KeyDown that would follow.
            if (e.Key == this.OpenRangeEditorKey
                && Keyboard.Modifiers == ModifierKeys.None
                && this.RangeEditorButtonVisibility == Visibility.Visible)
            {
                this.OpenRangeEditor();
                e.Handled = true;
            }

            base.OnPreviewKeyDown(e);
        }

        private void OpenRangeEditor() => this._rangeEditorPopup.IsOpen = true;

        /// <summary>
        /// Closing goes through the routed command, so Enter and Escape share the handler that sets
        /// Value and restores focus.
        /// </summary>
        private void CloseRangeEditor(int? pages)

            => CloseRangeEditorCommand.Execute(pages, null);

    }
}
