/*
 * Stand-in for AvalonDock's visual-tree helper (Xceed.Wpf.AvalonDock.Controls): FindVisualChildren
 * yields every descendant of the given type, depth first, in child order.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Xceed.Wpf.AvalonDock.Controls
{
    public static class VisualTreeExtensions
    {
        public static IEnumerable<T> FindVisualChildren<T>(this DependencyObject parent) where T : DependencyObject
        {
            if (parent == null) yield break;
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (child is T match) yield return match;
                foreach (var descendant in FindVisualChildren<T>(child)) yield return descendant;
            }
        }
    }
}
