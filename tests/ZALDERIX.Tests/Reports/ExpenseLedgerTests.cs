/*
 * Checks the expense ledger: it takes the period's expenses, filters them by official or private
 * and sorts them by date or payee name. Each amount goes in its payee category's column, and the
 * totals are paged.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ZALDERIX.Data.Tables;
using ZALDERIX.Documents.Reports.Expenses.Revision198711.Domain;
using ZALDERIX.Documents.Reports.Expenses.Revision198711.Query;

namespace ZALDERIX.Tests.Reports;

public class ExpenseLedgerTests
{
    /// <summary>
    /// Builds an expense; the payee's category picks its column.
    /// </summary>
    private static Expense Expense(DateTime date, Payee payee, decimal amount, ExpenseTypeEnum type) =>
        new() { ExpenseDate = date, Payee = payee, Amount = amount, ExpenseType = type };

    [Fact]
    public async Task Puts_each_expense_in_its_category_column_and_pages_the_totals()
    {
        var substitute = new Payee { Name = "Sub", ExpenseCategory = ExpenseCategoryEnum.Expense10a };
        var postOffice = new Payee { Name = "Post", ExpenseCategory = ExpenseCategoryEnum.Expense15a };
        var other = new Payee { Name = "Misc", ExpenseCategory = ExpenseCategoryEnum.Expense17 };
        using var db = new ReportsDatabase(
            Expense(new DateTime(2024, 1, 5), substitute, 100m, ExpenseTypeEnum.Official),
            Expense(new DateTime(2024, 1, 3), postOffice, 20m, ExpenseTypeEnum.Private),
            Expense(new DateTime(2024, 1, 4), other, 7m, ExpenseTypeEnum.Official),
            Expense(new DateTime(2024, 2, 1), substitute, 50m, ExpenseTypeEnum.Official));
        var service = new ExpenseLedgerReportQueryService(db.Builder);

        var both = await service.GenerateReport(new QueryOptions(new DateTime(2024, 1, 1), new DateTime(2024, 1, 31),
            SortBy.Date, ReportOfficialOrPrivate.Both), default);
        // The February expense is out of range, and sorting by date puts the postage, other and
        // substitute expenses in that order.
        Assert.Equal(new[] { "Post", "Misc", "Sub" }, both.Items.Select(i => i.PayeeName));
        // Each row fills only its own category's column, so the postage row has 20 as postage and
        // zero for substitute absence.
        Assert.Equal((20m, 0m), ((decimal)both.Items[0].Postage, (decimal)both.Items[0].SubstituteAbsence));
        Assert.Equal(7m, (decimal)both.Items[1].Other);

        var pages = both.GetPages(2).ToList();
        Assert.Equal(2, pages.Count);
        // Two rows per page put the 20 and 7 on the first page and the 100 on the second, whose
        // running total is 27 + 100 = 127.
        Assert.Equal((100m, 127m), ((decimal)pages[1].PageTotal.Total, (decimal)pages[1].RunningTotal.Total));
        Assert.Equal(100m, (decimal)pages[1].RunningTotal.SubstituteAbsence);

        var official = await service.GenerateReport(new QueryOptions(new DateTime(2024, 1, 1), new DateTime(2024, 1, 31),
            SortBy.PayeeName, ReportOfficialOrPrivate.Official), default);
        // Official only drops the private postage expense, and Misc sorts before Sub by name.
        Assert.Equal(new[] { "Misc", "Sub" }, official.Items.Select(i => i.PayeeName));

        // A cancelled report gives its lease back, so a backup can still take the exclusive lock.
        await Assert.ThrowsAnyAsync<OperationCanceledException>(() => service.GenerateReport(new QueryOptions(new DateTime(2024, 1, 1), new DateTime(2024, 1, 31),
            SortBy.Date, ReportOfficialOrPrivate.Both), new CancellationToken(true)));
        // The token is already cancelled, so GenerateReport must throw. Taking and releasing the
        // exclusive lock afterwards is the actual check.
        db.Builder.GetExclusiveSessionLockInstance().Dispose();
    }
}
