/*
 * Keeps an observable collection in step with a DynamicData change stream while preserving the
 * owner's selected item. Adapt first applies each change set to a private cache. It then either
 * reloads the whole collection or applies adds, updates and removes one by one. The nested sync
 * context captures the owner's selection before the edits and restores or coerces it afterwards.
 * The context comes from the first change's item when it carries one; otherwise a fresh local
 * context is made for that call.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using DynamicData;
using DynamicData.Binding;

namespace ZALDERIX.UX.Browse.Invoices.ViewModels
{
  public sealed class UXObservableCollectionAdaptor<TObject, TKey, TUpdate>
    where TObject : class
    where TUpdate : class, ICollectionUpdateItem<TObject, TKey>
  {
    /// <summary>
    /// The cache class is internal to DynamicData, so it is found by name through reflection once
    /// per closed generic type; the lookup throws at type initialisation if the name is not found.
    /// </summary>
    private static readonly Type GenericCacheType = typeof(ICache<,>).Assembly.GetType("DynamicData.Cache.Internal.Cache`2", true);
    private static ICache<TCObject, TCKey> CreateCacheInstance<TCObject, TCKey>()
    {
      return (ICache<TCObject, TCKey>)Activator.CreateInstance(GenericCacheType.MakeGenericType(typeof(TCObject), typeof(TCKey)), new object[] { -1 });
    }

    private readonly int _refreshThreshold;
    /// <summary>
    /// Mirrors the full keyed state of the source. A full reload reads its items rather than the
    /// incoming change set.
    /// </summary>
    private readonly ICache<TUpdate, TKey> _cache = CreateCacheInstance<TUpdate, TKey>();
    /// <summary>
    /// False until the first Adapt call, which therefore always does a full reload.
    /// </summary>
    private bool _loaded;
    private readonly ICollectionOwner<TObject, TKey> _collectionOwner;

    public UXObservableCollectionAdaptor(ICollectionOwner<TObject, TKey> collectionOwner, int refreshThreshold = 25)
    {
      _refreshThreshold = refreshThreshold;
      _collectionOwner = collectionOwner ?? throw new ArgumentNullException(nameof(collectionOwner));
    }

    /// <summary>
    /// Public contexts are created non-local. They can be attached to update items, so one context
    /// can be shared across Adapt calls.
    /// </summary>
    public AdaptorSyncContext CreateSyncContext(string name)
    {
      return new UXAdaptorSyncContext<TKey, TObject, TUpdate>(name, false, _collectionOwner);
    }

    private UXAdaptorSyncContext<TKey, TObject, TUpdate> CreateSyncContextLocal(string name)
    {
      return new UXAdaptorSyncContext<TKey, TObject, TUpdate>(name, true, _collectionOwner);
    }

    public void Adapt(IChangeSet<TUpdate, TKey> changes, IObservableCollection<TObject> collection)
    {
      if (changes is null) throw new ArgumentNullException(nameof(changes));
      if (collection is null) throw new ArgumentNullException(nameof(collection));

      // Applies the change set to the cache first, so the cache reflects the new state before
      // either branch reads or looks up keys.
      _cache.Clone(changes);

      // An empty change set has no first item, so Current is null and a local context is made
      // instead.
      var syncContext = (UXAdaptorSyncContext<TKey, TObject, TUpdate>)changes.FirstOrDefault().Current?.SyncContext;
      if (syncContext is null) syncContext = CreateSyncContextLocal("UXObservableCollectionAdaptor");

      // Reloads on the first call or when non-refresh changes exceed the threshold. With the
      // default 25, 30 changes including 10 refreshes count as 20 and are applied one by one,
      // while 40 changes including 5 refreshes count as 35 and trigger a reload.
      if (!_loaded || changes.Count - changes.Refreshes > _refreshThreshold)
      {
        _loaded = true;
        
        // Captures the owner's selection before the collection changes, since reloading may clear
        // it.
        syncContext.InitSelection();
        using (collection.SuspendNotifications())
        {
          collection.Load(_cache.Items.Select(u =>
          {
            u.ClearSyncContext();
            return u.Item;
          }));
        }

        // If the selection was lost during the reload, the remembered key is looked up in the
        // cache to decide whether it still exists.
        var selection = _collectionOwner.SelectedItem;
        if (selection.Value is null)
        {
          if (_cache.Lookup(syncContext.Selection.Key).HasValue) syncContext.SelectionAdded();
          else syncContext.SelectionRemoved();
        }
      }
      else
      {
        // Only the count notification is held back here. Item notifications still fire for each
        // change.
        using (collection.SuspendCount())
        {
          syncContext.InitSelection();
          // The selection is cleared before edits so that PerformSelection can assign it again
          // afterwards.
          _collectionOwner.SelectedItem = default;

          foreach (var change in changes)
          {
            change.Current.ClearSyncContext();

            switch (change.Reason)
            {
              case ChangeReason.Add:
                collection.Add(change.Current.Item);
                // The selection is matched by reference against the added object. A selected item
                // that is removed and later re-added within the same set ends up marked present.
                if (syncContext.Selection.Value == change.Current.Item) syncContext.SelectionAdded();
                break;
              // An update swaps the previous object for the new one in place and leaves the
              // selection flags untouched. Refresh changes match no case and are ignored.
              case ChangeReason.Update:
                collection.Replace(change.Previous.Value.Item, change.Current.Item);
                break;
              case ChangeReason.Remove:
                collection.Remove(change.Current.Item);
                if (syncContext.Selection.Value == change.Current.Item) syncContext.SelectionRemoved();
                break;
            }
          }
        }
      }

      // Always runs, on both paths, so the owner ends each call with either the remembered
      // selection or one coerced from the view.
      syncContext.PerformSelection();
    }

    /// <summary>
    /// Remembers one selection and whether it has disappeared during a change set.
    /// </summary>
    private sealed class UXAdaptorSyncContext<TCKey, TCObject, TCUpdate> : AdaptorSyncContext
      where TCObject : class
    {
      private System.Collections.Generic.KeyValuePair<TCKey, TCObject> _oldSelection;

      public bool IsLocal { get; }
      /// <summary>
      /// Yields default when nothing was captured, so callers never see a half-set pair.
      /// </summary>
      public System.Collections.Generic.KeyValuePair<TCKey, TCObject> Selection => HasSelection ? _oldSelection : default;
      public bool HasSelection => _oldSelection.Value is not null;
      public bool IsSelectionRemoved { get; private set; }
      private ICollectionOwner<TCObject, TCKey> CollectionOwner { get; }

      public UXAdaptorSyncContext(string name, bool isLocal, ICollectionOwner<TCObject, TCKey> collectionOwner) : base(name)
      {
        IsLocal = isLocal;
        CollectionOwner = collectionOwner ?? throw new ArgumentNullException(nameof(collectionOwner));
      }

      public void InitSelection()
      {
        // Captures only when nothing is held. Nothing here ever resets _oldSelection, so a shared
        // context keeps its first capture across later calls.
        if (HasSelection == false)
        {
          _oldSelection = CollectionOwner.SelectedItem;
        }
      }

      public void SelectionRemoved()
      {
        IsSelectionRemoved = true;
      }

      public void SelectionAdded()
      {
        IsSelectionRemoved = false;
      }

      public void PerformSelection()
      {
        if (HasSelection && IsSelectionRemoved == false)
        {
          // Assigning default first makes the following assignment register as a change even when
          // the same pair is restored.
          CollectionOwner.SelectedItem = default;
          CollectionOwner.SelectedItem = Selection;
        }
        else
        {
          // Taken when nothing was remembered or the remembered item was removed.
          CollectionOwner.CoerceSelectedItemFromView();
        }
      }
    }
  }

  /// <summary>
  /// Named base for sync contexts. The name must contain non-whitespace text.
  /// </summary>
  public abstract class AdaptorSyncContext
  {
    public string Name { get; }
    public AdaptorSyncContext(string name)
    {
      if (string.IsNullOrWhiteSpace(name)) throw new ArgumentException($"'{nameof(name)}' cannot be null or whitespace.", nameof(name));
      Name = name;
    }
    public override string ToString()
    {
      // Prints the hash code as eight hex digits so separate instances with the same name can be
      // told apart in logs.
      return $"{nameof(AdaptorSyncContext)} {GetHashCode():x8} {Name}";
    }
  }
}
