using System;
using System.Reactive;
using System.Reactive.Linq;

namespace ZALDERIX.Domain
{
    /// <summary>
    /// A link to another model, held both as the model itself and as its key. Setting a model
    /// that is <see cref="IUnique{TKey}"/> makes <see cref="Id"/> follow that model's id.
    /// </summary>
    public sealed class Reference<TModel, TKey> where TKey : struct, IEquatable<TKey>
    {
        private IDisposable _idSubscription;

        public IValueObservable<TModel> Model { get; } = ReactiveDomainModel.ObservableProperty<TModel>();

        public IValueObservable<TKey?> Id { get; } = ReactiveDomainModel.ObservableProperty<TKey?>();

        public Reference()
        {
            Model.Subscribe(model =>
            {
                _idSubscription?.Dispose();
                _idSubscription = (model as IUnique<TKey>)?.Id.Subscribe(id => Id.Value = id);
            });
        }
    }
}
