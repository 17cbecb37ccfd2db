/*
 * Extends an observable collection of toolbar items with a per-item event raised just before the
 * usual change notification. This lets a listener prepare each new item before any
 * CollectionChanged subscriber reacts to the addition.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace ZALDERIX.UX.ActionBar.Views
{
    /// <summary>
    /// Itemscollection offering an event that is raised for added items before the collection change is announced.
    /// </summary>
    public class ActionBarItemCollection : ObservableCollection<ActionBarItem>
    {
        /// <summary>
        /// Raised for each new <see cref="ActionBarItem"/>
        /// before the collection change notification is raised.
        /// </summary>
        public event System.Action<ActionBarItem> PreviewItemAdded;

        /// <summary>
        /// Raises the <see cref="PreviewItemAdded"/> event.
        /// </summary>
        /// <param name="item"></param>
        private void OnPreviewItemAdded(ActionBarItem item)
        {
            PreviewItemAdded?.Invoke(item);
        }

        /// <summary>
        /// Overrides the default implementation
        /// to raise the <see cref="PreviewItemAdded"/> event.
        /// </summary>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // Only Add notifications raise the preview event. Replace, Move, Remove and Reset pass
            // straight through to the base.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (ActionBarItem item in e.NewItems)
                {
                    OnPreviewItemAdded(item);
                }
            }
            // The base call comes last, so PreviewItemAdded handlers always run before
            // CollectionChanged subscribers see the same items.
            base.OnCollectionChanged(e);
        }
    }
}
