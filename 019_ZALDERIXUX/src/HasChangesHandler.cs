/*
 * Implements IHasChanges from three caller-supplied parts: a reset callback, a callback that
 * records the current value as the original, and a ready HasChanges observable. Each method only
 * invokes its callback. Any null argument throws ArgumentNullException at construction.
 */
using System;
using System.Reactive;

namespace ZALDERIX.UX
{
    public sealed class HasChangesHandler : IHasChanges
    {
        private readonly Action _resetValueFunc;
        private readonly Action _updateOriginalValueFunc;

        public IReadOnlyValueObservable<bool> HasChanges { get; }

        public HasChangesHandler(Action onResetValue, Action onUpdateOriginalValue, IReadOnlyValueObservable<bool> hasChanges)
        {
            _resetValueFunc = onResetValue ?? throw new ArgumentNullException(nameof(onResetValue));
            _updateOriginalValueFunc = onUpdateOriginalValue ?? throw new ArgumentNullException(nameof(onUpdateOriginalValue));

            HasChanges = hasChanges ?? throw new ArgumentNullException(nameof(hasChanges));
        }

        public void ResetValue()
        {
            _resetValueFunc();
        }

        public void UpdateOriginalValue()
        {
            _updateOriginalValueFunc();
        }
    }
}
