/*
 * Stand-in for Xceed's WPF controls (Xceed.Wpf.Controls): TextBlockLite is WPF's TextBlock, and
 * WatermarkTextBox is WPF's TextBox that draws its Watermark in grey, through an adorner, while the
 * text is empty and the box doesn't have the keyboard focus.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace Xceed.Wpf.Controls
{
    public class TextBlockLite : TextBlock
    {
    }

    public class WatermarkTextBox : TextBox
    {
        public static readonly DependencyProperty WatermarkProperty = DependencyProperty.Register(
            nameof(Watermark), typeof(object), typeof(WatermarkTextBox),
            new PropertyMetadata(null, (d, e) => ((WatermarkTextBox)d).UpdateWatermark()));

        private WatermarkAdorner _adorner;

        public WatermarkTextBox()
        {
            Loaded += (sender, args) =>
            {
                if (_adorner == null && AdornerLayer.GetAdornerLayer(this) is AdornerLayer layer)
                {
                    _adorner = new WatermarkAdorner(this);
                    layer.Add(_adorner);
                }
                UpdateWatermark();
            };
        }

        public object Watermark
        {
            get => GetValue(WatermarkProperty);
            set => SetValue(WatermarkProperty, value);
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            UpdateWatermark();
        }

        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            UpdateWatermark();
        }

        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus(e);
            UpdateWatermark();
        }

        private void UpdateWatermark()
        {
            if (_adorner != null)
            {
                _adorner.Visibility = string.IsNullOrEmpty(Text) && !IsKeyboardFocused && Watermark != null ? Visibility.Visible : Visibility.Collapsed;
                _adorner.InvalidateVisual();
            }
        }

        private sealed class WatermarkAdorner : Adorner
        {
            private readonly WatermarkTextBox _box;

            public WatermarkAdorner(WatermarkTextBox box) : base(box)
            {
                _box = box;
                IsHitTestVisible = false;
            }

            protected override void OnRender(DrawingContext drawingContext)
            {
                var text = new FormattedText(_box.Watermark?.ToString() ?? string.Empty, CultureInfo.CurrentUICulture, _box.FlowDirection,
                    new Typeface(_box.FontFamily, _box.FontStyle, _box.FontWeight, _box.FontStretch), _box.FontSize, Brushes.Gray,
                    VisualTreeHelper.GetDpi(this).PixelsPerDip);
                var left = _box.BorderThickness.Left + _box.Padding.Left + 2;
                drawingContext.DrawText(text, new Point(left, (_box.ActualHeight - text.Height) / 2));
            }
        }
    }
}
