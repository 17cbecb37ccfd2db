/*
 * Lets a TreeView's selected item be bound both ways (TreeView.SelectedItem is read-only). When the
 * bound item changes, the tree finds its container, expanding the branches on the way, and selects
 * it; IsChildOf tells which item holds which, so only the branch that holds the item is opened.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ZALDERIX.UX.Behaviors
{
    /// <summary>
    /// The IsChildOf predicate is only consulted during the search, and only to decide whether the
    /// predicate is passed on to the next level; it never skips a branch. Both attached properties
    /// call Hook, so whichever is set first wires up the tree's events.
    /// </summary>
    public static class TreeViewSelectionBehavior
    {
        /// <summary>True when child is one of parent's direct children.</summary>
        public delegate bool IsChildOfPredicate(object parent, object child);

        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.RegisterAttached("SelectedItem", typeof(object), typeof(TreeViewSelectionBehavior),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, SelectedItemChanged));

        public static readonly DependencyProperty IsChildOfProperty =
            DependencyProperty.RegisterAttached("IsChildOf", typeof(IsChildOfPredicate), typeof(TreeViewSelectionBehavior),
                new PropertyMetadata(null, (d, e) => Hook(d as TreeView)));

        private static readonly DependencyProperty IsHookedProperty =
            DependencyProperty.RegisterAttached("IsHooked", typeof(bool), typeof(TreeViewSelectionBehavior));

        public static object GetSelectedItem(DependencyObject d) => d.GetValue(SelectedItemProperty);
        public static void SetSelectedItem(DependencyObject d, object value) => d.SetValue(SelectedItemProperty, value);
        public static IsChildOfPredicate GetIsChildOf(DependencyObject d) => (IsChildOfPredicate)d.GetValue(IsChildOfProperty);
        public static void SetIsChildOf(DependencyObject d, IsChildOfPredicate value) => d.SetValue(IsChildOfProperty, value);

        private static void Hook(TreeView tree)
        {
            // Hook runs from both property-changed callbacks, so the IsHooked flag keeps the
            // tree's events from being subscribed twice.
            if (tree is null || (bool)tree.GetValue(IsHookedProperty))
            {
                return;
            }

            tree.SetValue(IsHookedProperty, true);
            // SetCurrentValue writes the tree's own selection back to the attached property
            // without replacing a binding set on it.
            tree.SelectedItemChanged += (s, a) => tree.SetCurrentValue(SelectedItemProperty, a.NewValue);
            // Before the tree is loaded it has no item containers, so the bound item is selected
            // once Loaded fires.
            tree.Loaded += (s, a) => Select(tree, GetSelectedItem(tree));
        }

        private static void SelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not TreeView tree)
            {
                return;
            }

            Hook(tree);
            // Selecting writes back through SelectedItemChanged, which sets the same value again;
            // the inequality check stops that write-back from starting a second search.
            if (tree.IsLoaded && !Equals(tree.SelectedItem, e.NewValue))
            {
                Select(tree, e.NewValue);
            }
        }

        private static void Select(TreeView tree, object item)
        {
            if (item is null)
            {
                // A null bound item clears the selection by unselecting the container that the
                // tree's generator returns for the current item.
                if (tree.SelectedItem is not null && tree.ItemContainerGenerator.ContainerFromItem(tree.SelectedItem) is TreeViewItem selected)
                {
                    selected.IsSelected = false;
                }
                return;
            }

            Select(tree, item, GetIsChildOf(tree));
        }

        /// <summary>Looks for the item below the container; branches searched in vain are closed again.</summary>
        private static bool Select(ItemsControl container, object item, IsChildOfPredicate isChildOf)
        {
            // UpdateLayout makes the containers of a branch that was just expanded exist before
            // ContainerFromItem is asked for them; items without a container are skipped.
            container.UpdateLayout();
            foreach (var child in container.Items)
            {
                if (container.ItemContainerGenerator.ContainerFromItem(child) is not TreeViewItem childContainer)
                {
                    continue;
                }

                if (Equals(child, item))
                {
                    childContainer.IsSelected = true;
                    childContainer.BringIntoView();
                    return true;
                }

                if (childContainer.Items.Count == 0)
                {
                    continue;
                }

                var wasExpanded = childContainer.IsExpanded;
                childContainer.IsExpanded = true;
                // With roots A and B and the item x under B: A is expanded, IsChildOf(A, x) is
                // false, and A is searched with the predicate, finds nothing and gets its old
                // expansion back. B is expanded, IsChildOf(B, x) is true, and B is searched with
                // no predicate, so x is selected and B stays open.
                if (isChildOf?.Invoke(child, item) == true
                    ? Select(childContainer, item, null)
                    : Select(childContainer, item, isChildOf))
                {
                    return true;
                }

                // A branch that did not hold the item goes back to the expansion it had before the
                // search.
                childContainer.IsExpanded = wasExpanded;
            }

            return false;
        }
    }
}
