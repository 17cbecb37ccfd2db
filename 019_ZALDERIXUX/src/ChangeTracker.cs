/*
 * Gathers the change-tracked parts of an editor (property facades, child view models' trackers,
 * handlers). HasChanges is true while any part has changes; ResetValue and UpdateOriginalValue go
 * to every part.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;

namespace ZALDERIX.UX
{
    public sealed class ChangeTracker : IHasChanges
    {
        private readonly List<IHasChanges> _items = new List<IHasChanges>();
        private readonly SwitchSubject<bool> _hasChanges = new SwitchSubject<bool>(Observable.Return(false));

        public IReadOnlyValueObservable<bool> HasChanges => _hasChanges;

        public void Add(IHasChanges item)
        {
            if (item is null) throw new System.ArgumentNullException(nameof(item));

            _items.Add(item);
            _hasChanges.OnNext(_items
                .Select(i => (System.IObservable<bool>)i.HasChanges)
                .CombineLatest(values => values.Any(v => v))
                .DistinctUntilChanged());
        }

        public void ResetValue()
        {
            foreach (var item in _items.ToList())
            {
                item.ResetValue();
            }
        }

        public void UpdateOriginalValue()
        {
            foreach (var item in _items.ToList())
            {
                item.UpdateOriginalValue();
            }
        }
    }
}
