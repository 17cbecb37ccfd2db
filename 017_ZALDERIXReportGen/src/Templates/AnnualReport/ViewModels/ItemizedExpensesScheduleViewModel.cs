/*
 * One page of the itemized expense schedule: it stores the page's expense lines, adds up their
 * official and private amounts once at construction, and carries running totals forward by adding
 * this page to the totals passed in from the pages before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZALDERIX.ReportGen.Templates.AnnualReport.ViewModels
{
    public class ItemizedExpensesScheduleViewModel
    {
        public int PageNumber { get; }

        public DateTime Date { get; }

        public IEnumerable<ExpenseItemViewModel> Expenses { get; }

        public decimal PageTotalOfficial { get; }

        public decimal PageTotalPrivate { get; }

        public decimal PageTotalAll => PageTotalOfficial + PageTotalPrivate;

        public decimal RunningTotalOfficial { get; }

        public decimal RunningTotalPrivate { get; }

        public decimal RunningTotalAll { get; }

        public ItemizedExpensesScheduleViewModel(int pageNumber, DateTime date, IEnumerable<ExpenseItemViewModel> expenses, decimal runningTotalOfficial, decimal runningTotalPrivate, decimal runningTotalAll)
        {
            PageNumber = pageNumber;
            Date = date;
            Expenses = expenses ?? throw new ArgumentNullException(nameof(expenses));
            // Sums both columns in one pass starting from (0, 0); an empty page gives (0, 0), and
            // lines (30, 5) and (20, 0) give (50, 5). Expenses is enumerated here and again by any
            // later reader.
            var totals = Expenses.Select(e => (OfficialAmount: e.OfficialAmount, PrivateAmount: e.PrivateAmount)).Aggregate((OfficialAmount: decimal.Zero, PrivateAmount: decimal.Zero), (acc, next) => (acc.OfficialAmount + next.OfficialAmount, acc.PrivateAmount + next.PrivateAmount));
            (PageTotalOfficial, PageTotalPrivate) = totals;
            RunningTotalOfficial = runningTotalOfficial + PageTotalOfficial;
            RunningTotalPrivate = runningTotalPrivate + PageTotalPrivate;
            RunningTotalAll = runningTotalAll + PageTotalAll;
        }
    }
}
