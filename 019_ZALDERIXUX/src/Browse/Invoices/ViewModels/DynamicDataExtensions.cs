using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Collections.ObjectModel;
using System.Reactive.Linq;
using DynamicData;
using DynamicData.Binding;

namespace ZALDERIX.UX.Browse.Invoices.ViewModels
{
  public static class DynamicDataExtensions
  {
    public static IObservable<IChangeSet<TUpdate, TKey>> Bind<TObject, TKey, TUpdate>(
      this IObservable<IChangeSet<TUpdate, TKey>> source,
      out ReadOnlyObservableCollection<TObject> destination,
      UXObservableCollectionAdaptor<TObject, TKey, TUpdate> adaptor)
      where TObject : class
      where TUpdate : class, ICollectionUpdateItem<TObject, TKey>
    {
      if (source is null) throw new ArgumentNullException(nameof(source));
      if (adaptor is null) throw new ArgumentNullException(nameof(adaptor));

      var target = new ObservableCollectionExtended<TObject>();
      destination = new ReadOnlyObservableCollection<TObject>(target);

      return Observable.Create<IChangeSet<TUpdate, TKey>>(observer =>
      {
        var sync = new object();
        return source
          .Synchronize(sync)
          .Select(changes =>
          {
            adaptor.Adapt(changes, target);

            return changes;
          })
          .SubscribeSafe(observer);
      });
    }

    /// <summary>
    /// Loads the given items into the cache: each item is made into a cache entry by the factory
    /// and added or updated under its key, and the entries whose keys are not among the items are
    /// removed. Stops with <see cref="OperationCanceledException"/> when cancelled.
    /// </summary>
    public static void Load<TSource, TObject, TKey>(
      this ISourceUpdater<TObject, TKey> updater,
      IEnumerable<TSource> items,
      Func<TSource, TKey> keySelector,
      Func<TSource, TObject> factory,
      CancellationToken cancellationToken)
      where TKey : notnull
    {
      if (updater is null) throw new ArgumentNullException(nameof(updater));
      if (items is null) throw new ArgumentNullException(nameof(items));

      var keys = new HashSet<TKey>();
      foreach (var item in items)
      {
        cancellationToken.ThrowIfCancellationRequested();
        keys.Add(keySelector(item));
        updater.AddOrUpdate(factory(item));
      }

      updater.RemoveKeys(updater.Keys.Where(k => !keys.Contains(k)).ToList());
    }
  }
}
