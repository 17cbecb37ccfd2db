/*
 * Defines one spreadsheet row for the gross receipts export, copied field by field from an
 * ItemViewModel. DisplayName gives each property a readable caption, and XlsxMoney tags the four
 * amount properties. These rows are what GrossReceiptsLedgerReport hands to
 * XlsxUtils.CreateWorksheet. InvTotal becomes Total here. A null source throws
 * ArgumentNullException.
 */
using System;
using System.ComponentModel;

namespace ZALDERIX.ReportGen.GrossReceiptsLedger.ViewModels
{
    public sealed class XlsxItemViewModel
    {
        [DisplayName("Entry")]
        public DateTime EntryDate { get; }

        [DisplayName("Paid")]
        public DateTime? PaidDate { get; }

        [DisplayName("Deposited")]
        public DateTime? DepositDate { get; }

        [DisplayName("Name")]
        public string BilledToName { get; }

        [DisplayName("Invoice Number")]
        public int InvoiceNo { get; }

        [DisplayName("Case Number")]
        public string CaseNo { get; }

        [DisplayName("Case Caption")]
        public string CaseCaption { get; }

        /// <summary>
        /// Only the four amount properties from here down carry XlsxMoney; the dates, invoice
        /// number and text properties do not.
        /// </summary>
        [DisplayName("Before Tax")]
        [XlsxMoney]
        public decimal BeforeTaxes { get; }

        [DisplayName("Tax")]
        [XlsxMoney]
        public decimal Taxes { get; }

        [DisplayName("Total")]
        [XlsxMoney]
        public decimal Total { get; }

        [DisplayName("Received")]
        [XlsxMoney]
        public decimal Received { get; }

        public XlsxItemViewModel(ItemViewModel item)
        {
            if (item == null) throw new ArgumentNullException(nameof(item));

            EntryDate = item.EntryDate;
            PaidDate = item.PaidDate;
            DepositDate = item.DepositDate;
            BilledToName = item.BilledToName;
            InvoiceNo = item.InvoiceNo;
            CaseNo = item.CaseNo;
            CaseCaption = item.CaseCaption;
            BeforeTaxes = item.BeforeTaxes;
            Taxes = item.Taxes;
            Total = item.InvTotal;
            Received = item.Received;
        }
    }
}
