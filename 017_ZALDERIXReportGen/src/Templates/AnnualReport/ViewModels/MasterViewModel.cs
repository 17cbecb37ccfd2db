/*
 * Root model for the annual report, holding the statement, depreciation schedule and expense
 * items, and slicing the items into schedule pages whose running totals chain from page to page.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZALDERIX.ReportGen.Templates.AnnualReport.ViewModels
{
    public class MasterViewModel
    {
        /// <summary>
        /// Set once at construction, so all pages created from this model share this date.
        /// </summary>
        public DateTime GenerationDate { get; } = DateTime.Now;

        public StatementViewModel StatementViewModel { get; }

        public DepreciationScheduleViewModel DepreciationScheduleViewModel { get; }

        public IEnumerable<ExpenseItemViewModel> ExpenseItems { get; }

        public MasterViewModel(StatementViewModel statementViewModel, IEnumerable<ExpenseItemViewModel> expenses, DepreciationScheduleViewModel depreciationScheduleViewModel)
        {
            StatementViewModel = statementViewModel ?? throw new ArgumentNullException(nameof(statementViewModel));
            ExpenseItems = expenses;
            DepreciationScheduleViewModel = depreciationScheduleViewModel ?? throw new ArgumentNullException(nameof(depreciationScheduleViewModel));
        }

        /// <summary>
        /// Pass the previously returned page as previous; null starts the running totals at zero.
        /// With 25 items and count 10, index 0, 10 and 20 give pages of 10, 10 and 5 items.
        /// </summary>
        public ItemizedExpensesScheduleViewModel CreateExpenseSchedulePage(int pageNumber, int index, int count, ItemizedExpensesScheduleViewModel previous = null)
        {
            return new ItemizedExpensesScheduleViewModel(
                pageNumber, GenerationDate, ExpenseItems.Skip(index).Take(count),
                previous?.RunningTotalOfficial ?? decimal.Zero, previous?.RunningTotalPrivate ?? decimal.Zero, previous?.RunningTotalAll ?? decimal.Zero);
        }
    }
}
