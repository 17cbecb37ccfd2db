/*
 * Prepares one printed gross receipts page. It holds the header, an uppercase label for official
 * work, private work or both, the invoice rows, and the page and running totals. Those totals
 * cover the before-tax, tax, total and received amounts, each cast to decimal. The page and header
 * are required. An enum value with no label throws an exception instead of printing a blank.
 */
using System;
using System.Linq;

using ZALDERIX.Documents.Core;
using ZALDERIX.Documents.Reports.GrossReceipts.Revision201804.Domain;
using ZALDERIX.Domain;
using ZALDERIX.ReportGen.Templates.ViewModels;

namespace ZALDERIX.ReportGen.GrossReceiptsLedger.ViewModels
{
    public sealed class GrossReceiptsLedgerViewModel
    {
        public LedgerHeaderViewModel Header { get; }

        public System.Collections.Generic.IEnumerable<ItemViewModel> Invoices { get; }

        public string OfficialOrPrivateText { get; }

        public GrossReceiptsLedgerViewModel(LedgerHeaderViewModel header,
                                            OfficialOrPrivate officialOrPrivate,
                                            ILedgerPage<Item, Accumulable> page)
        {
            // The page is checked first, so a null page fails before any property is set.
            if (page == null) throw new ArgumentNullException(nameof(page));

            Header = header ?? throw new ArgumentNullException(nameof(header));

            // Any value not listed here falls to the discard arm and throws
            // EnumCaseNotImplementedException. This includes an integer cast to the enum that
            // matches no defined member.
            OfficialOrPrivateText = officialOrPrivate switch
            {
                OfficialOrPrivate.Private  => "PRIVATE",
                OfficialOrPrivate.Official => "OFFICIAL",
                OfficialOrPrivate.OfficialAndPrivate => "OFFICIAL AND PRIVATE",
                _                          => throw new EnumCaseNotImplementedException(officialOrPrivate)
            };

            // This is a lazy projection, so new row objects are created each time Invoices is
            // enumerated.
            Invoices = page.Items.Select(i => new ItemViewModel(i));

            // Page totals come from page.PageTotal and running totals from page.RunningTotal. Both
            // groups use the same four fields in the same order, so the view can print them as
            // parallel rows.
            InvoiceBeforeTax = (decimal)page.PageTotal.BeforeTax;
            InvoiceTax = (decimal)page.PageTotal.Tax;
            InvoiceTotal = (decimal)page.PageTotal.Total;
            InvoiceReceived = (decimal)page.PageTotal.Received;

            InvoiceRunningBeforeTax = (decimal)page.RunningTotal.BeforeTax;
            InvoiceRunningTax = (decimal)page.RunningTotal.Tax;
            InvoiceRunningTotal = (decimal)page.RunningTotal.Total;
            InvoiceRunningReceived = (decimal)page.RunningTotal.Received;
        }

        public decimal InvoiceBeforeTax { get; }

        public decimal InvoiceTax { get; }

        public decimal InvoiceTotal { get; }

        public decimal InvoiceReceived { get; }

        public decimal InvoiceRunningBeforeTax { get; }

        public decimal InvoiceRunningTax { get; }

        public decimal InvoiceRunningTotal { get; }

        public decimal InvoiceRunningReceived { get; }
    }
}
