/*
 * View helpers: start-up of the WPF side inside the Windows Forms program, attaching code-behind
 * to a view model, owning WPF windows by WPF or Windows Forms windows, finding elements in the
 * visual and logical trees, and showing a file in Explorer.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;

namespace ZALDERIX.UX
{
    public static class UXViewExtensions
    {
        /// <summary>
        /// Makes the WPF application object that the views' resources live in, merges the shared
        /// resources, and makes the crash report (GlobalExceptionHandler, with the program's version
        /// and start time) ReactiveUI's handler of unhandled errors.
        /// </summary>
        public static void InitializeApplicationInstance(Version programVersion, DateTimeOffset startTime)
        {
            var application = Application.Current ?? new Application { ShutdownMode = ShutdownMode.OnExplicitShutdown };

            application.Resources.MergedDictionaries.Add(new ResourceDictionary
            {
                Source = new Uri("pack://application:,,,/ZALDERIX.UX;component/Themes/Resources.xaml", UriKind.Absolute)
            });

            ReactiveUI.RxApp.DefaultExceptionHandler = new GlobalExceptionHandler(programVersion, startTime);
        }

        /// <summary>
        /// Calls onAttach with each view model of type TViewModel that becomes the element's data
        /// context (the current one included), and onDetach with the one it replaces.
        /// </summary>
        public static void AttachViewModel<TViewModel>(this FrameworkElement element, Action<TViewModel> onAttach, Action<TViewModel> onDetach = null)
            where TViewModel : class
        {
            if (element is null) throw new ArgumentNullException(nameof(element));
            if (onAttach is null) throw new ArgumentNullException(nameof(onAttach));

            element.DataContextChanged += (s, a) =>
            {
                if (a.OldValue is TViewModel oldViewModel)
                {
                    onDetach?.Invoke(oldViewModel);
                }

                if (a.NewValue is TViewModel newViewModel)
                {
                    onAttach(newViewModel);
                }
            };

            if (element.DataContext is TViewModel viewModel)
            {
                onAttach(viewModel);
            }
        }

        /// <summary>
        /// Shows the window modally, owned by the window that holds the element, or by the Windows
        /// Forms window when the element is hosted in one.
        /// </summary>
        public static bool? ShowDialog(this Window window, DependencyObject owner)
        {
            window.SetOwner(owner);
            return window.ShowDialog();
        }

        /// <summary>
        /// A UXWindow is both a WPF element and a Windows Forms owner; it owns as a WPF window.
        /// </summary>
        public static bool? ShowDialog(this Window window, Controls.UXWindow owner)
        {
            return window.ShowDialog((DependencyObject)owner);
        }

        public static bool? ShowDialog(this Window window, System.Windows.Forms.IWin32Window owner)
        {
            window.SetOwner(owner);
            return window.ShowDialog();
        }

        public static void Show(this Window window, System.Windows.Forms.IWin32Window owner)
        {
            window.SetOwner(owner);
            window.Show();
        }

        public static void SetOwner(this Window window, DependencyObject owner)
        {
            var ownerWindow = owner is null ? null : Window.GetWindow(owner);
            if (ownerWindow is not null)
            {
                window.Owner = ownerWindow;
            }
            else
            {
                window.SetOwner(owner?.GetWinformsIWin32Window());
            }
        }

        public static void SetOwner(this Window window, System.Windows.Forms.IWin32Window owner)
        {
            if (owner is not null)
            {
                new WindowInteropHelper(window).Owner = owner.Handle;
            }
        }

        /// <summary>
        /// The native window that shows the element (its WPF window or the Windows Forms host), for
        /// Windows Forms dialogs; null when the element is not shown.
        /// </summary>
        public static System.Windows.Forms.IWin32Window GetWinformsIWin32Window(this DependencyObject element)
        {
            return PresentationSource.FromDependencyObject(element) is HwndSource source
                ? new Win32Window(source.Handle)
                : null;
        }

        public static Window FindWpfWindow(this DependencyObject element)
        {
            return Window.GetWindow(element);
        }

        public static Controls.UXWindow FindUXWindow(this DependencyObject element)
        {
            return Window.GetWindow(element) as Controls.UXWindow;
        }

        public static T FindVisualParent<T>(this DependencyObject element)
            where T : DependencyObject
        {
            for (var parent = GetParent(element); parent is not null; parent = GetParent(parent))
            {
                if (parent is T match)
                {
                    return match;
                }
            }

            return null;
        }

        public static bool HasVisualParent(this DependencyObject element, DependencyObject parent)
        {
            for (var current = GetParent(element); current is not null; current = GetParent(current))
            {
                if (current == parent)
                {
                    return true;
                }
            }

            return false;
        }

        public static T FindLogicalParent<T>(this DependencyObject element)
            where T : DependencyObject
        {
            for (var parent = LogicalTreeHelper.GetParent(element); parent is not null; parent = LogicalTreeHelper.GetParent(parent))
            {
                if (parent is T match)
                {
                    return match;
                }
            }

            return null;
        }

        /// <summary>
        /// The first element below the given one, in visual-tree order, that can take keyboard
        /// focus; null when there is none.
        /// </summary>
        public static UIElement FindFirstFocusableChild(this DependencyObject element)
        {
            if (element is not Visual)
            {
                return null;
            }

            var count = VisualTreeHelper.GetChildrenCount(element);
            for (var i = 0; i < count; i++)
            {
                var child = VisualTreeHelper.GetChild(element, i);
                if (child is UIElement uiElement && uiElement.IsKeyboardFocusable())
                {
                    return uiElement;
                }

                var found = child.FindFirstFocusableChild();
                if (found is not null)
                {
                    return found;
                }
            }

            return null;
        }

        public static bool IsKeyboardFocusable(this UIElement element)
        {
            return element.Focusable
                && element.IsEnabled
                && element.IsVisible
                && (element is not Control control || control.IsTabStop);
        }

        /// <summary>
        /// Opens Explorer on the file's folder with the file selected.
        /// </summary>
        public static void OpenFolderAndSelectItem(this string path)
        {
            if (path is null) throw new ArgumentNullException(nameof(path));

            Process.Start(new ProcessStartInfo("explorer.exe", "/select,\"" + path + "\"") { UseShellExecute = true })?.Dispose();
        }

        private static DependencyObject GetParent(DependencyObject element)
        {
            return element is Visual || element is System.Windows.Media.Media3D.Visual3D
                ? VisualTreeHelper.GetParent(element)
                : LogicalTreeHelper.GetParent(element);
        }

        private sealed class Win32Window : System.Windows.Forms.IWin32Window
        {
            public Win32Window(IntPtr handle)
            {
                Handle = handle;
            }

            public IntPtr Handle { get; }
        }
    }
}
