/*
 * Combines a statement's header, gross income and expenses sections, and throws
 * ArgumentNullException if any of them is null. Net income is worked out on every read by passing
 * the gross income total and the expenses total to StatementField.Subtract. Because NetIncome is
 * computed rather than stored, it reflects the sections' Total values at the moment it is read.
 */
using System;

namespace ZALDERIX.ReportGen.Templates.AnnualReport.ViewModels
{
    public class StatementViewModel
    {
        public StatementHeaderViewModel StatementHeaderViewModel { get; }

        public GrossIncomeViewModel GrossIncomeViewModel { get; }

        public ExpensesViewModel ExpensesViewModel { get; }

        /// <summary>
        /// The argument order matters: gross income comes first and expenses second, so expenses
        /// are taken away from income.
        /// </summary>
        public StatementField NetIncome => StatementField.Subtract(GrossIncomeViewModel.Total, ExpensesViewModel.Total);

        public StatementViewModel(StatementHeaderViewModel statementHeaderViewModel,
                                  GrossIncomeViewModel grossIncomeViewModel,
                                  ExpensesViewModel expensesViewModel)
        {
            StatementHeaderViewModel = statementHeaderViewModel ?? throw new System.ArgumentNullException(nameof(statementHeaderViewModel));
            GrossIncomeViewModel     = grossIncomeViewModel ?? throw new System.ArgumentNullException(nameof(grossIncomeViewModel));
            ExpensesViewModel        = expensesViewModel ?? throw new System.ArgumentNullException(nameof(expensesViewModel));
        }
    }
}
