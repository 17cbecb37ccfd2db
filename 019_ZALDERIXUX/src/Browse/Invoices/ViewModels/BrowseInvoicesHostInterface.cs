/*
 * Declares contracts for a browser host that can be asked to close, a keyed collection owner
 * holding a selection, and update items carrying a sync context.
 */
using System.Collections.Generic;


namespace ZALDERIX.UX.Browse.Invoices.ViewModels
{
    public interface IBrowseInvoicesHost
    {
        bool Close();
    }

    public interface ICollectionOwner<TItem,TKey>
        where TItem : class
    {
        KeyValuePair<TKey, TItem> SelectedItem { get; set; }
        void CoerceSelectedItemFromView();
    }

    public interface ICollectionUpdateItem<TItem,TKey>
    {
        AdaptorSyncContext SyncContext { get; }
        TItem Item { get; }
        void ClearSyncContext();
    }
}
