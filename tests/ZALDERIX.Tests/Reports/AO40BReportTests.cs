/*
 * Checks that the yearly AO40B statement sums only the chosen year's invoice receipts and expenses
 * into their official and private lines, with each expense category on its own line.
 */
using System;
using System.Threading.Tasks;
using ZALDERIX.Data.Tables;
using ZALDERIX.Documents.Reports.AO40B.Revision201612.Query;
using ZALDERIX.Domain.Models;

namespace ZALDERIX.Tests.Reports;

public class AO40BReportTests
{
    [Fact]
    public async Task Sums_the_years_receipts_and_expenses_into_the_statement_lines()
    {
        // Builds an expense whose payee is named after its category. The category picks the
        // statement line, and the expense type picks the official or private column.
        Expense Expense(DateTime date, ExpenseCategoryEnum category, decimal amount, ExpenseTypeEnum type) =>
            new() { ExpenseDate = date, Payee = new Payee { Name = category.ToString(), ExpenseCategory = category }, Amount = amount, ExpenseType = type, Itemize = "Item" };
        using var db = new ReportsDatabase(
            Seed.AO44(1, new DateTime(2024, 3, 1), 300m, paid: 300m),
            Seed.AO44(2, new DateTime(2023, 3, 1), 80m, paid: 80m),
            Seed.Private(3, new DateTime(2024, 4, 1), 100m, paid: 100m),
            Expense(new DateTime(2024, 5, 1), ExpenseCategoryEnum.Expense10a, 100m, ExpenseTypeEnum.Official),
            Expense(new DateTime(2024, 5, 2), ExpenseCategoryEnum.Expense15a, 20m, ExpenseTypeEnum.Private),
            Expense(new DateTime(2024, 5, 3), ExpenseCategoryEnum.Expense17, 5m, ExpenseTypeEnum.Official),
            Expense(new DateTime(2023, 5, 3), ExpenseCategoryEnum.Expense15a, 9m, ExpenseTypeEnum.Private));

        var report = await new AO40BReportQueryService(db.Builder)
            .GenerateReport(new QueryOptions(2024, new Money(50m), Money.Zero, Money.Zero), default);

        var receipts = report.GrossIncomeStatement.ReceiptsForTranscripts;
        // The invoice and expense from the earlier year are left out. Private receipts of 150 are
        // the 100 private invoice plus the 50 passed in the query options.
        Assert.Equal((300m, 150m), ((decimal)receipts.Official, (decimal)receipts.Private));
        var expenses = report.ExpenseStatement;
        Assert.Equal(100m, (decimal)expenses.CompensationToSubstituteForAbsence.Official);
        Assert.Equal(20m, (decimal)expenses.Postage.Private);
        Assert.Equal(5m, (decimal)expenses.OtherExpenses.Official);
        // The total is 100 + 20 + 5 = 125, the three expenses of the chosen year.
        Assert.Equal(125m, (decimal)expenses.Total.Total);
    }
}
