/*
 * Keeps the browse cache in step with repository commands arriving through the messenger. An add
 * builds a new item and clears the no-entries flag. An invoice update or payment update changes
 * the cached item in place and then refreshes its key. A remove drops the entry by Id.
 */
using System;
using DynamicData;
using ZALDERIX.Data.Tables.Invoice;
using ZALDERIX.Services.Repository;
using ZALDERIX.Services.Repository.Commands;

namespace ZALDERIX.UX.Browse.Invoices.ViewModels
{
    public sealed partial class BrowseInvoicesViewModel
    {
        #region Query Invokation and Manipulation

        /// <summary>
        /// The constructor's subscription runs this on the main thread. A command of any other type
        /// matches no case and is ignored.
        /// </summary>
        private void HandleRepositoryMessages(ContextCommand c)
        {
            switch (c.Command)
            {
                case IAddInvoiceCommand<ZALDERIX.Domain.Models.Invoice.IInvoice> addCommand:
                    InvoiceItemViewModel itemViewModel = this.BuildInvoiceItem(addCommand.Invoice);
                    // createdFromEditor is true only when the command came from this view model's
                    // own messenger context, and the pipeline then selects the new item.
                    // AddOrUpdate replaces any entry that already has the same Id.
                    _invoiceCache.AddOrUpdate(new InvoiceItemUpdate(itemViewModel, createdFromEditor: ReferenceEquals(c.Source, this.MessengerContext)));
                    _noEntriesSubject.OnNext(false);
                    break;
                case IUpdateInvoiceCommand<ZALDERIX.Domain.Models.Invoice.IInvoice> updateCommand:
                    _invoiceCache.Edit(u =>
                    {
                        ZALDERIX.Domain.Models.Invoice.IInvoice updatedInvoice = updateCommand.Invoice;
                        // An invoice that is not in the cache, for example one outside the current
                        // filter, is ignored here rather than added.
                        if (u.Lookup(updatedInvoice.Id) is DynamicData.Kernel.Optional<InvoiceItemUpdate> optional && optional.HasValue)
                        {
                            optional.Value.Item.Load(updatedInvoice);
                            // Refresh re-runs the filter and sort for this key on the same object,
                            // because the item was changed in place and not replaced.
                            u.Refresh(updatedInvoice.Id);
                        }
                    });
                    break;
                case IRemoveInvoiceCommand removeCommand:
                    _invoiceCache.Remove(removeCommand.Id);
                    break;
                case IUpdateInvoicePaymentCommand updatePaymentCommand:
                    _invoiceCache.Edit(u =>
                    {
                        Int32 id = updatePaymentCommand.InvoiceId;
                        if (u.Lookup(id) is DynamicData.Kernel.Optional<InvoiceItemUpdate> optional && optional.HasValue)
                        {
                            updatePaymentCommand.WriteToInvoice(optional.Value.Item.Document);
                            u.Refresh(id);
                        }
                    });
                    break;
            }
        }

        #endregion
    }
}
