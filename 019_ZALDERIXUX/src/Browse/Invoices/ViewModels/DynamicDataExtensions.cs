using System;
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
  }
}
