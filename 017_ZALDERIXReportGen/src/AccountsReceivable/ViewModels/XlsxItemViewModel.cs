/*
 * Defines one worksheet row of the accounts-receivable export. It is copied field by field from an
 * ItemViewModel, so the workbook holds the same converted values as the printed ledger.
 */
using System;
using System.ComponentModel;

namespace ZALDERIX.ReportGen.AccountsReceivable.ViewModels
{
    public sealed class XlsxItemViewModel
    {
        [DisplayName("Entry")]
        public DateTime EntryDate { get; }

        [DisplayName("Name")]
        public string ClientName { get; }

        [DisplayName("Phone")]
        public string Phone { get; }

        [DisplayName("Invoice Number")]
        public int InvoiceNo { get; }

        [DisplayName("Case Number")]
        public string CaseNo { get; }

        [DisplayName("Case Caption")]
        public string CaseCaption { get; }

        /// <summary>
        /// Only the two amount columns carry XlsxMoney; the other columns have no format attribute.
        /// </summary>
        [DisplayName("Total")]
        [XlsxMoney]
        public decimal InvTotal { get; }

        [DisplayName("Due")]
        [XlsxMoney]
        public decimal TotalDue { get; }

        public XlsxItemViewModel(ItemViewModel vm)
        {
            EntryDate = vm.EntryDate;
            ClientName = vm.ClientName;
            Phone = vm.Phone;
            InvoiceNo = vm.InvoiceNo;
            CaseNo = vm.CaseNo;
            CaseCaption = vm.CaseCaption;
            InvTotal = vm.InvTotal;
            TotalDue = vm.TotalDue;
        }
    }
}
