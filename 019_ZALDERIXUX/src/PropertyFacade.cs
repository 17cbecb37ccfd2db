/*
 * Writable view-model property facade that adds a setter and a reset to the read-only base.
 */
using System;
using System.Reactive;
using System.Reactive.Subjects;
using System.Windows;

namespace ZALDERIX.UX
{
    public class PropertyFacade<T> : ReadOnlyPropertyFacade<T>, IHasChanges
    {
        #region Construct

        public PropertyFacade(UXViewModel viewModel, string propertyName) : base(viewModel, propertyName)
        {
        }
        public PropertyFacade(UXViewModel viewModel, IValueObservable<T> observable, string propertyName) : base(viewModel, observable, propertyName)
        {
        }

        #endregion

        public new T Value
        {
            get => base.Value;
            // Hides the base read-only Value. A write throws InvalidOperationException after
            // disposal or before an observable is attached; otherwise it goes to
            // _valueCache.SetValue.
            set
            {
                if (IsDisposed)
                    throw new InvalidOperationException("The subscription for this observable has been disposed. Attach a new subscription by calling Observe.");
                if (_valueCache is null)
                    throw new InvalidOperationException("The observable has not been set yet. Attach a new subscription by calling Observe.");
                _valueCache.SetValue(value);
            }
        }

        #region IHasChanges

        public void ResetValue()
        {
            // Goes through the Value setter, so a reset obeys the same disposal and attachment
            // checks.
            Value = OriginalValue;
        }

        #endregion
    }
}
