using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace ZALDERIX.UX.Extensions
{
  /// <summary>
  /// Extensions that give extended behavior to the tree view control
  /// </summary>
  public class TreeViewExtensions
  {
    #region Attached Properties
    //Dictionary to store behavior instance for each TreeView instance
    private static Dictionary<DependencyObject, TreeViewSelectedItemBehavior> Behaviors { get; } = new Dictionary<DependencyObject, TreeViewSelectedItemBehavior>();

    // Using a DependencyProperty as the backing store for SelectedItem.  This enables animation, styling, binding, etc...
    public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.RegisterAttached("SelectedItem", typeof(object), typeof(TreeViewExtensions),
          new UIPropertyMetadata(null, SelectedItemChanged));

    public static object GetSelectedItem(DependencyObject obj) => obj.GetValue(SelectedItemProperty);

    public static void SetSelectedItem(DependencyObject obj, object value)
    {
      obj.SetValue(SelectedItemProperty, value);
    }

    //If we can find an instance of TreeViewSelectedItemBehavior already associated with
    //current TreeView, use that (we don't want to add multiple event handlers to a 
    //single instance).  Otherwise, create a new behavior and associate it with the current
    //TreeView instance.  Either way, call the ChangeSelectedItem method.
    private static void SelectedItemChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
    {
      if (obj is TreeView tree)
      {
        if (!Behaviors.ContainsKey(obj))
        {
          Behaviors.Add(obj, new TreeViewSelectedItemBehavior(tree));
        }

        TreeViewSelectedItemBehavior view = Behaviors[obj];
        view.ChangeSelectedItem(args.NewValue);
      }
    }
    #endregion // Attached Properties

    /// <summary>
    /// Inner class representing the behavior to be associated with the TreeView.
    /// </summary>
    private class TreeViewSelectedItemBehavior
    {
      #region Constructor & Attach
      /// <summary>
      /// Constructor to create a new behavior object, and associate it with
      /// the specified TreeView instance.
      /// </summary>
      public TreeViewSelectedItemBehavior(TreeView view)
      {
        View = view ?? throw new ArgumentNullException(nameof(view));
        View.SelectedItemChanged += (s, e) => SetSelectedItem(view, e.NewValue);
      }
      #endregion // Constructor & Attach

      #region Private Properties
      private TreeView View { get; }
      #endregion // Private Properties

      #region Private Members
      /// <summary>
      /// Looks up the TreeView's container for the given item
      /// </summary>
      internal void ChangeSelectedItem(object p) => View.ItemContainerGenerator.ContainerFromItem(p);
      #endregion // Private Methods
    } // End of inner class TreeViewSelectedItemBehavior
  }
}
