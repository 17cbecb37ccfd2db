/*
 * A help button that runs OpenHelpCommand with ArticlePath and then puts keyboard focus back into
 * Target. Help opens on a click, or when Key (F1 by default) is pressed while focus is within
 * Target or any element registered through AltTargets. That key handler raises Click, and the
 * Click handler calls OpenHelp only when Target and OpenHelpCommand are both set. The default
 * command instance is shared by every UXHelpButton and shows the article via HelpService.Instance.
 */
using ReactiveUI;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using ZALDERIX.UX.Documentation;

namespace ZALDERIX.UX.Controls
{
    public class UXHelpButton : ButtonBase
    {
        public static readonly DependencyProperty ArticlePathProperty =
            DependencyProperty.Register(
                nameof(ArticlePath), typeof(string), typeof(UXHelpButton));

        public static readonly DependencyProperty KeyProperty =
            DependencyProperty.Register(
                "Key", typeof(Key), typeof(UXHelpButton), new PropertyMetadata(Key.F1));

        public static readonly DependencyProperty TargetProperty =
            DependencyProperty.Register(
                nameof(Target), typeof(UIElement), typeof(UXHelpButton),
                new PropertyMetadata(TargetPropertyChanged));

        /// <summary>
        /// This default value object is one ReactiveCommand used by all instances that don't set
        /// their own command.
        /// </summary>
        public static readonly DependencyProperty OpenHelpCommandProperty =
            DependencyProperty.Register(nameof(OpenHelpCommand), typeof(ICommand), typeof(UXHelpButton),
                new PropertyMetadata(ReactiveCommand.Create((string articlePath) => HelpService.Instance.Show(articlePath))));

        public string ArticlePath
        {
            get => (string)GetValue(ArticlePathProperty);
            set => SetValue(ArticlePathProperty, value);
        }

        private Key Key
        {
            get => (Key)GetValue(KeyProperty);
            set => SetValue(KeyProperty, value);
        }

        /// <summary>
        /// Moves the key handler from the old target to the new one, so only the current Target
        /// triggers help through this button.
        /// </summary>
        private static void TargetPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var helpButton = (UXHelpButton)d;

            if (e.OldValue is UIElement oldTarget)
            {
                oldTarget.PreviewKeyDown -= helpButton.OpenHelpOnKey;
            }

            if (e.NewValue is UIElement newTarget)
            {
                newTarget.PreviewKeyDown += helpButton.OpenHelpOnKey;
            }
        }

        /// <summary>
        /// Shared by Target and every alternate target, because the key tunnels through them to the
        /// focused element.
        /// </summary>
        private void OpenHelpOnKey(object sender, KeyEventArgs args)
        {
            if (args.Key == Key)
            {
                // Raises Click, which goes through the same checks as a mouse click; marking the
                // key handled keeps the focused control from also acting on it.
                OnClick();
                args.Handled = true;
            }
        }

        public UIElement Target
        {
            get => (UIElement)GetValue(TargetProperty);
            set => SetValue(TargetProperty, value);
        }

        public UXHelpTargetCollection AltTargets { get; }

        public ICommand OpenHelpCommand
        {
            get => (ICommand)GetValue(OpenHelpCommandProperty);
            set => SetValue(OpenHelpCommandProperty, value);
        }

        static UXHelpButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(UXHelpButton), new FrameworkPropertyMetadata(typeof(UXHelpButton)));
        }

        public UXHelpButton()
            : base()
        {
            Click += (s, a) =>
            {
                if (Target != null && OpenHelpCommand != null)
                {
                    OpenHelp();
                }
            };

            // The collection calls back once for each element its items register, subscribing that
            // element to the same key handler.
            AltTargets = new UXHelpTargetCollection((UIElement t) => { t.PreviewKeyDown += OpenHelpOnKey; });
        }

        public void OpenHelp()
        {
            if (Target == null)
            {
                throw new InvalidOperationException($"{nameof(Target)} must be set.");
            }
            if (OpenHelpCommand == null)
            {
                throw new InvalidOperationException($"{nameof(OpenHelpCommand)} must be set.");
            }
            // When the command refuses the article path, nothing is shown and focus is left alone.
            if (OpenHelpCommand.CanExecute(ArticlePath))
            {
                OpenHelpCommand.Execute(ArticlePath);

                // Focus goes to Target itself if it is a keyboard-focusable Control; otherwise it
                // goes to Target's first focusable descendant.
                if (Target is Control control && control.IsKeyboardFocusable())
                {
                    Keyboard.Focus(control);
                }
                else
                {
                    var first = Target.FindFirstFocusableChild();
                    Keyboard.Focus(first);
                }
            }
        }
    }
}
