/*
 * Holds UXHelpTarget items. As each item is inserted, the collection becomes its owner and passes
 * each element that item registers to the onAdd callback. Removing and clearing throw, so items
 * stay once added.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace ZALDERIX.UX.Controls
{
    public sealed class UXHelpTargetCollection : Collection<UXHelpTarget>
    {
        private readonly Action<UIElement> _onAdd;

        public UXHelpTargetCollection(Action<UIElement> onAdd)
        {
            _onAdd = onAdd ?? throw new ArgumentNullException(nameof(onAdd));
        }

        protected override void InsertItem(int index, UXHelpTarget item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }
            // Ownership is claimed before the base insert, so a null item or one already owned
            // elsewhere throws and is never added.
            item.SetOwner(this);
            base.InsertItem(index, item);
        }
        protected override void RemoveItem(int index)
        {
            throw new InvalidOperationException("Removing items is not supported.");
        }
        protected override void ClearItems()
        {
            throw new InvalidOperationException("Clearing items is not supported.");
        }

        public void TryRegisterTarget(UIElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }

            // Called by items once per element they register.
            _onAdd(element);
        }
    }
}
