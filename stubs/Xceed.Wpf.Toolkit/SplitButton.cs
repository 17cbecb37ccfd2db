/*
 * Stand-in for the Extended WPF Toolkit's SplitButton (Xceed.Wpf.Toolkit), on WPF's Button: a
 * click runs the button, and IsOpen (toggled by Alt+Down or F4, or set in code) raises Opened and
 * Closed so the owner can show and hide its drop-down.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Xceed.Wpf.Toolkit
{
    public class SplitButton : Button
    {
        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register(
            nameof(IsOpen), typeof(bool), typeof(SplitButton),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((SplitButton)d).RaiseEvent(new RoutedEventArgs((bool)e.NewValue ? OpenedEvent : ClosedEvent))));

        public static readonly RoutedEvent OpenedEvent = EventManager.RegisterRoutedEvent(
            nameof(Opened), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SplitButton));

        public static readonly RoutedEvent ClosedEvent = EventManager.RegisterRoutedEvent(
            nameof(Closed), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SplitButton));

        public bool IsOpen
        {
            get => (bool)GetValue(IsOpenProperty);
            set => SetValue(IsOpenProperty, value);
        }

        public event RoutedEventHandler Opened
        {
            add => AddHandler(OpenedEvent, value);
            remove => RemoveHandler(OpenedEvent, value);
        }

        public event RoutedEventHandler Closed
        {
            add => AddHandler(ClosedEvent, value);
            remove => RemoveHandler(ClosedEvent, value);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            var key = e.Key == Key.System ? e.SystemKey : e.Key;
            if (key == Key.F4 || (key == Key.Down && Keyboard.Modifiers == ModifierKeys.Alt))
            {
                IsOpen = !IsOpen;
                e.Handled = true;
                return;
            }
            base.OnKeyDown(e);
        }
    }
}
