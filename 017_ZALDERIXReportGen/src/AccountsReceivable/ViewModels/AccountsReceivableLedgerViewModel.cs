/*
 * Builds the view model for one printed accounts-receivable page. It checks its arguments, turns
 * the official/private choice into banner text, wraps each invoice in an ItemViewModel and exposes
 * the page and running totals and amounts due as decimals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZALDERIX.Domain;
using ZALDERIX.Documents.Reports.AccountsReceivable.Revision201804.Domain;
using ZALDERIX.ReportGen.Templates.ViewModels;

namespace ZALDERIX.ReportGen.AccountsReceivable.ViewModels
{
    public sealed class AccountsReceivableLedgerViewModel
    {
        public LedgerHeaderViewModel Header { get; }
        public IEnumerable<ItemViewModel> Invoices { get; }
        public string OfficialOrPrivateText { get; }

        public AccountsReceivableLedgerViewModel(LedgerHeaderViewModel header, OfficialOrPrivate officialOrPrivate, Page page)
        {
            if (page == null)
            {
                throw new ArgumentNullException(nameof(page));
            }

            Header = header ?? throw new ArgumentNullException(nameof(header));

            // Maps each member to upper-case text. Any value outside the three named members, such
            // as an integer cast to the enum, throws EnumCaseNotImplementedException.
            OfficialOrPrivateText = officialOrPrivate switch
            {
                OfficialOrPrivate.OfficialAndPrivate => "OFFICIAL AND PRIVATE",
                OfficialOrPrivate.Official => "OFFICIAL",
                OfficialOrPrivate.Private => "PRIVATE",
                _ => throw new EnumCaseNotImplementedException(officialOrPrivate)
            };

            // The projection is lazy: each ItemViewModel is built, and a null item throws, only
            // when Invoices is enumerated, and again on every enumeration.
            Invoices = page.Items.Select(i => new ItemViewModel(i));
            InvoiceTotal = (decimal)page.PageTotal.Total;
            InvoiceDue = (decimal)page.PageTotal.Due;
            InvoiceRunningTotal = (decimal)page.RunningTotal.Total;
            InvoiceRunningDue = (decimal)page.RunningTotal.Due;
        }

        public decimal InvoiceTotal { get; }
        public decimal InvoiceDue { get; }
        public decimal InvoiceRunningTotal { get; }
        public decimal InvoiceRunningDue { get; }
    }
}
