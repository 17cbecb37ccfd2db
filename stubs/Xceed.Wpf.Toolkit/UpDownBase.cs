/*
 * Stand-in for the Extended WPF Toolkit's up-down base (Xceed.Wpf.Toolkit), built on WPF's TextBox.
 * It holds a typed, nullable Value: edited text is parsed into Value when Enter is pressed or focus
 * leaves, Value is shown as text whenever it changes, and Up/Down (or the mouse wheel while
 * focused) step it. Empty text means null; text that doesn't parse restores the current Value.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    public abstract class UpDownBase<T> : TextBox where T : struct
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            nameof(Value), typeof(T?), typeof(UpDownBase<T>),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((UpDownBase<T>)d).OnValueChanged((T?)e.OldValue, (T?)e.NewValue)));

        public T? Value
        {
            get => (T?)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        /// <summary>Shows the new value as text; overrides call this to keep the text in step.</summary>
        protected virtual void OnValueChanged(T? oldValue, T? newValue) => ShowValue();

        private void ShowValue()
        {
            var text = ConvertValueToText();
            if (Text != text)
            {
                Text = text;
            }
        }

        protected virtual string ConvertValueToText() => Value?.ToString() ?? string.Empty;

        /// <summary>Parses the text; null for empty text, the current Value for text that doesn't parse.</summary>
        protected abstract T? ConvertTextToValue(string text);

        /// <summary>Returns the value one step up (+1) or down (-1) from the current one.</summary>
        protected abstract T? Step(int direction);

        private void CommitText()
        {
            // Only edited text is parsed, so leaving the box never rounds Value to what the text shows.
            if (Text != ConvertValueToText())
            {
                Value = ConvertTextToValue(Text ?? string.Empty);
            }
            ShowValue();
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            if (e.Handled || IsReadOnly)
            {
                return;
            }

            switch (e.Key)
            {
                case Key.Enter:
                    CommitText();
                    break;
                case Key.Up:
                case Key.Down:
                    CommitText();
                    Value = Step(e.Key == Key.Up ? 1 : -1);
                    e.Handled = true;
                    break;
            }
        }

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            base.OnMouseWheel(e);
            if (!e.Handled && IsKeyboardFocusWithin && !IsReadOnly)
            {
                CommitText();
                Value = Step(e.Delta > 0 ? 1 : -1);
                e.Handled = true;
            }
        }

        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus(e);
            CommitText();
        }
    }
}
