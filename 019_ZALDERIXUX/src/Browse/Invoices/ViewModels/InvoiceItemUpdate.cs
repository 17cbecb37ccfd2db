/*
 * Wraps an invoice item view model for a collection update. It records whether the update came
 * from an editor and carries an optional sync context that can be dropped later.
 */
using System;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.Services.Workspaces.Persistence;

namespace ZALDERIX.UX.Browse.Invoices.ViewModels
{
    public sealed class InvoiceItemUpdate : ICollectionUpdateItem<InvoiceItemViewModel, int>
    {
        public bool CreatedFromEditor { get; }

        public AdaptorSyncContext SyncContext { get; private set; }

        public InvoiceItemViewModel Item { get; }

        /// <summary>
        /// Only the sync context can change after construction; Item and CreatedFromEditor stay
        /// fixed.
        /// </summary>
        public void ClearSyncContext()
        {
            SyncContext = null;
        }

        public InvoiceItemUpdate(
            InvoiceItemViewModel item,
            bool createdFromEditor,
            AdaptorSyncContext syncContext = null)
        {
            Item = item
                ?? throw new ArgumentNullException(nameof(item));

            CreatedFromEditor = createdFromEditor;

            SyncContext = syncContext;
        }
    }
}
