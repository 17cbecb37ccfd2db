/*
 * Moves keyboard focus between the search box and the district list so the user can filter and
 * pick without the mouse, and toggles the instructions expander with F1. Two dependency properties
 * expose the instruction content and the header text, which defaults to "Duty District", to
 * bindings. Once loaded, the list scrolls to its current selection. Arrow and page keys in the
 * search box move focus into the list. Letters, editing keys and modified Home or End pressed in
 * the list send focus back to the search box.
 */
using System.Windows;
using System.Windows.Input;

namespace ZALDERIX.UX.Components.FederalDutyDistrictSelector
{
    public sealed partial class DutyDistrictSelector
    {
        public object InstructionContent
        {
            get => GetValue(InstructionContentProperty);
            set => SetValue(InstructionContentProperty, value);
        }
        public string HeaderText
        {
            get => (string)GetValue(HeaderTextProperty);
            set => SetValue(HeaderTextProperty, value);
        }
        public static DependencyProperty InstructionContentProperty =
            DependencyProperty.Register(nameof(InstructionContent), typeof(object),
                typeof(DutyDistrictSelector));
        public static DependencyProperty HeaderTextProperty =
            DependencyProperty.Register(nameof(HeaderText), typeof(string),
                typeof(DutyDistrictSelector), new PropertyMetadata("Duty District"));

        public DutyDistrictSelector()
        {
            InitializeComponent();
            Loaded += DutyDistrictSelector_Loaded;
        }

        private void DutyDistrictSelector_Loaded(object sender, RoutedEventArgs e)
        {
            listbox.ScrollIntoView(listbox.SelectedValue);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Only a bare F1 toggles the pane, so Shift+F1 and other modified presses pass through
            // untouched; the base handler still runs either way.
            if (e.Key == Key.F1 && e.KeyboardDevice.Modifiers == ModifierKeys.None)
            {
                instructionExpander.IsExpanded = !instructionExpander.IsExpanded;
                e.Handled = true;
            }

            base.OnKeyDown(e);
        }

        private void Searchbox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.PageUp:
                case Key.PageDown:
                case Key.Up:
                case Key.Down:
                    var selectedIndex = listbox.SelectedIndex;
                    var setSelectedIndex = false;
                    // With no selection, item 0 is selected first so there is a container to
                    // focus.
                    if (selectedIndex < 0)
                    {
                        setSelectedIndex = true;
                        listbox.SelectedIndex = 0;
                    }

                    (listbox.ItemContainerGenerator.ContainerFromIndex(listbox.SelectedIndex) as UIElement)?.Focus();
                    // The key is marked handled only when item 0 was just selected, so that press
                    // goes no further after picking it.
                    if (setSelectedIndex)
                    {
                        e.Handled = true;
                    }

                    break;
            }
        }

        private void Listbox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            var modifiers = e.KeyboardDevice.Modifiers;

            bool focusSearchbox;
            {
                var isLetter = e.Key >= Key.A && e.Key <= Key.Z;
                var isControlChar = e.Key == Key.Back || e.Key == Key.Left || e.Key == Key.Right || e.Key == Key.Delete;
                // Shift and Control are allowed while any other modifier blocks the move, so
                // Shift+A returns focus but Alt+A does not.
                var noModifiers = (modifiers & ~(ModifierKeys.Shift | ModifierKeys.Control)) == 0;
                focusSearchbox = (isLetter || isControlChar) && noModifiers;
            }
            if (focusSearchbox)
            {
                searchbox.Focus();
                // e.Handled stays false, so the key is left unhandled after focus moves.
                return;
            }
            {
                var isHomeOrEnd = e.Key == Key.End || e.Key == Key.Home;
                // Home or End needs Shift, Control or both and nothing else, as in Ctrl+End; bare
                // Home or End stays in the list.
                var focusSearchboxAndRetain = isHomeOrEnd && modifiers != ModifierKeys.None &&
                    (modifiers & ~(ModifierKeys.Shift | ModifierKeys.Control)) == 0;
                if (focusSearchboxAndRetain)
                {
                    searchbox.Focus();
                }
            }
        }
    }
}
