/*
 * A combo box that looks up its own default style and exposes extra values for that style to bind.
 * HeaderItemsSource and FooterItemsSource hold items listed apart from the main items, and the two
 * TextBox properties carry the casing and length limit meant for the editable text box. The class
 * only stores these values; the template uses them.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace ZALDERIX.UX.Controls
{
    public class FooterComboBox : ComboBox
    {
        public static readonly DependencyProperty HeaderItemsSourceProperty = DependencyProperty.Register(nameof(HeaderItemsSource), typeof(IEnumerable), typeof(FooterComboBox));

        public static readonly DependencyProperty FooterItemsSourceProperty = DependencyProperty.Register(nameof(FooterItemsSource), typeof(IEnumerable), typeof(FooterComboBox));

        public static readonly DependencyProperty TextBoxCharacterCasingProperty = DependencyProperty.Register(nameof(TextBoxCharacterCasing), typeof(CharacterCasing), typeof(FooterComboBox));

        public static readonly DependencyProperty TextBoxMaxLengthProperty = DependencyProperty.Register(nameof(TextBoxMaxLength), typeof(int), typeof(FooterComboBox));

        /// <summary>
        /// Overriding the style key makes WPF apply the theme style keyed to FooterComboBox rather
        /// than the stock ComboBox style, whose template reads none of these properties.
        /// </summary>
        static FooterComboBox() => DefaultStyleKeyProperty.OverrideMetadata(typeof(FooterComboBox), new FrameworkPropertyMetadata(typeof(FooterComboBox)));

        public IEnumerable HeaderItemsSource
        {
            get => (IEnumerable)GetValue(HeaderItemsSourceProperty);
            set => SetValue(HeaderItemsSourceProperty, value);
        }

        public IEnumerable FooterItemsSource
        {
            get => (IEnumerable)GetValue(FooterItemsSourceProperty);
            set => SetValue(FooterItemsSourceProperty, value);
        }

        public CharacterCasing TextBoxCharacterCasing
        {
            get => (CharacterCasing)GetValue(TextBoxCharacterCasingProperty);
            set => SetValue(TextBoxCharacterCasingProperty, value);
        }

        public int TextBoxMaxLength
        {
            get => (int)GetValue(TextBoxMaxLengthProperty);
            set => SetValue(TextBoxMaxLengthProperty, value);
        }

    }
}
