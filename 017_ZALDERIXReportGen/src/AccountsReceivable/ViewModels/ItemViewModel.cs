/*
 * Converts one accounts-receivable domain item into values ready for display. It rejects null,
 * turns the phone into text and casts both amounts to decimal.
 */
using System;
using ZALDERIX.Documents.Reports.AccountsReceivable.Revision201804.Domain;

namespace ZALDERIX.ReportGen.AccountsReceivable.ViewModels
{
    public sealed class ItemViewModel
    {
        public DateTime EntryDate { get; }
        public string ClientName { get; }
        public string Phone { get; }
        public int InvoiceNo { get; }
        public string CaseNo { get; }
        public string CaseCaption { get; }
        public decimal InvTotal { get; }
        public decimal TotalDue { get; }

        public ItemViewModel(Item item)
        {
            // Checked first so that a null item fails with the parameter name rather than at the
            // first member access.
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            EntryDate = item.EntryDate;
            ClientName = item.BilledTo;
            // Phone is stored as its ToString text, so its formatting is whatever the phone type
            // produces.
            Phone = item.Phone.ToString();
            InvoiceNo = item.InvoiceNumber;
            CaseNo = item.CaseNumber;
            CaseCaption = item.CaseCaption;
            InvTotal = (decimal)item.Total;
            TotalDue = (decimal)item.Due;
        }
    }
}
