/*
 * A group of disposables that stays usable after it is disposed: Dispose disposes and forgets the
 * items added so far, and items added later are kept for the next Dispose.
 */
using System;
using System.Collections.Generic;

namespace ZALDERIX.UX
{
    public sealed class RecyclingCompositeDisposable : IDisposable
    {
        private readonly List<IDisposable> _items = new List<IDisposable>();

        public void Add(IDisposable item)
        {
            if (item is null) throw new ArgumentNullException(nameof(item));
            _items.Add(item);
        }

        public void Dispose()
        {
            var items = _items.ToArray();
            _items.Clear();
            foreach (var item in items)
            {
                item.Dispose();
            }
        }
    }
}
