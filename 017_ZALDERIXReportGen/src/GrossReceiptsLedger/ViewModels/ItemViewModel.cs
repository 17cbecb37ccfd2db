/*
 * Copies one gross receipts domain item into display properties for a printed row. Some fields are
 * renamed along the way, such as PaymentDate to PaidDate and BilledTo to BilledToName. The four
 * money amounts are cast to decimal. A null item throws ArgumentNullException. The entry date is
 * always set, while the paid and deposit dates may be null.
 */
using System;

using ZALDERIX.Documents.Reports.GrossReceipts.Revision201804.Domain;

namespace ZALDERIX.ReportGen.GrossReceiptsLedger.ViewModels
{
    public sealed class ItemViewModel
    {
        public DateTime EntryDate { get; }

        public DateTime? PaidDate { get; }

        public DateTime? DepositDate { get; }

        public string BilledToName { get; }

        public int InvoiceNo { get; }

        public string CaseNo { get; }

        public string CaseCaption { get; }

        public decimal BeforeTaxes { get; }

        public decimal Taxes { get; }

        public decimal InvTotal { get; }

        public decimal Received { get; }

        public ItemViewModel(Item item)
        {
            if (item == null) throw new ArgumentNullException(nameof(item));

            EntryDate = item.EntryDate;
            PaidDate = item.PaymentDate;
            DepositDate = item.DepositDate;
            BilledToName = item.BilledTo;
            InvoiceNo = item.InvoiceNumber;
            CaseNo = item.CaseNumber;
            CaseCaption = item.CaseCaption;
            BeforeTaxes = (decimal)item.BeforeTax;
            Taxes = (decimal)item.Tax;
            InvTotal = (decimal)item.Total;
            Received = (decimal)item.Received;
        }
    }
}
