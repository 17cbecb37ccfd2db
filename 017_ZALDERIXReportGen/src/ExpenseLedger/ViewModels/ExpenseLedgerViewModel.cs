/*
 * Holds what one printed ledger page shows: the page header, that page's expense rows, the column
 * totals for the page and the running totals through the page. The constructor wraps each domain
 * item in ExpenseViewItem and both Accumulable totals in ExpenseViewTotal. OfficialOrPrivateString
 * turns the report-level flag into banner text.
 */
using System.Collections.Generic;
using System.Linq;
using ZALDERIX.Domain;
using ZALDERIX.Documents.Core;
using ZALDERIX.Documents.Reports.Expenses.Revision198711.Domain;
using ZALDERIX.ReportGen.Templates.ViewModels;

namespace ZALDERIX.ReportGen.ExpenseLedger.ViewModels
{
    public sealed class ExpenseLedgerViewModel : PrintViewModelBase
    {
        public LedgerHeaderViewModel Header { get; }

        /// <summary>
        /// Kept private because it is only read through OfficialOrPrivateString.
        /// </summary>
        ReportOfficialOrPrivate OfficialOrPrivate { get; }

        public IEnumerable<ExpenseViewItem> Expenses { get; }

        public ExpenseViewTotal ExpenseTotal { get; }

        public ExpenseViewTotal ExpenseRunningTotal { get; }

        public string OfficialOrPrivateString
        {
            get
            {
                switch (this.OfficialOrPrivate)
                {
                    case ReportOfficialOrPrivate.Official:
                        return "OFFICIAL";

                    case ReportOfficialOrPrivate.Private:
                        return "PRIVATE";

                    case ReportOfficialOrPrivate.Both:
                        return "OFFICIAL AND PRIVATE";

                    default:
                        // Any enum value not listed above throws when the banner text is read, not
                        // when the view model is built.
                        throw new EnumCaseNotImplementedException(this.OfficialOrPrivate);
                }
            }
        }

        public ExpenseLedgerViewModel(LedgerHeaderViewModel header, ReportOfficialOrPrivate officialOrPrivate, ILedgerPage<Item, Accumulable> page)
        {
            this.Header = header;
            this.OfficialOrPrivate = officialOrPrivate;

            // This sequence is lazy, so ExpenseViewItem objects are created again on every
            // enumeration. An item with an unknown flag throws at that point.
            this.Expenses = page.Items.Select(i => new ExpenseViewItem(i));

            this.ExpenseTotal = new ExpenseViewTotal(page.PageTotal);
            // The running total is taken from the page as given, so it covers every page up to and
            // including this one.
            this.ExpenseRunningTotal = new ExpenseViewTotal(page.RunningTotal);
        }
    }
}
