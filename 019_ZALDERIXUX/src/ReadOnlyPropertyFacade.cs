/*
 * A view-model property whose value comes from an observable. Observe attaches a source (and drops
 * the previous one); each value the source sends is cached and raises PropertyChanged for the
 * property on the view model. The first value after Observe is the original value; HasChanges
 * tells whether the current value differs from it, and UpdateOriginalValue takes the current
 * value as the new original. Dispose ends the attachment until Observe is called again.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reactive;
using ReactiveUI;

namespace ZALDERIX.UX
{
    public class ReadOnlyPropertyFacade<T> : IDisposable
    {
        private readonly UXViewModel _viewModel;
        private readonly ValueObservable<bool> _hasChanges = new ValueObservable<bool>(false);
        private bool _originalPending;

        protected FacadeValueCache<T> _valueCache;

        public string PropertyName { get; }
        public bool IsDisposed { get; private set; }
        public T OriginalValue { get; private set; }
        public IReadOnlyValueObservable<bool> HasChanges => _hasChanges;

        /// <summary>
        /// Set by SuppressDebugOutput: the facade then stops tracing its values to the debug
        /// output.
        /// </summary>
        public bool DebugOutputSuppressed { get; set; }

        /// <summary>
        /// The latest value of the source; default until a source has sent one.
        /// </summary>
        public T Value => _valueCache is null ? default : _valueCache.Value;

        public ReadOnlyPropertyFacade(UXViewModel viewModel, string propertyName)
        {
            _viewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
            PropertyName = propertyName ?? throw new ArgumentNullException(nameof(propertyName));
        }

        public ReadOnlyPropertyFacade(UXViewModel viewModel, IValueObservable<T> observable, string propertyName)
            : this(viewModel, propertyName)
        {
            Observe(observable);
        }

        public void Observe(IObservable<T> source)
        {
            if (source is null) throw new ArgumentNullException(nameof(source));

            _valueCache?.Dispose();
            IsDisposed = false;
            _originalPending = true;
            _valueCache = new FacadeValueCache<T>(source, OnValue);
        }

        public void UpdateOriginalValue()
        {
            OriginalValue = Value;
            _hasChanges.Value = false;
        }

        public void Dispose()
        {
            _valueCache?.Dispose();
            IsDisposed = true;
        }

        private void OnValue(T value)
        {
            if (_originalPending)
            {
                _originalPending = false;
                OriginalValue = value;
            }

            _hasChanges.Value = !EqualityComparer<T>.Default.Equals(value, OriginalValue);

            if (!DebugOutputSuppressed)
            {
                Debug.WriteLine($"{_viewModel.GetType().Name}.{PropertyName} = {value}");
            }

            _viewModel.RaisePropertyChanged(PropertyName);
        }
    }
}
