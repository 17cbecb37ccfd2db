/*
 * Loads the expenses in the requested date range together with their payees, keeps only official
 * or only private ones if asked, and sorts them by date or by payee name. Each row becomes a
 * ledger Item whose amount lands only in the column of its payee's category. The data context is
 * either supplied by the caller, who keeps ownership, or taken from the builder on each call and
 * disposed once the report is built. The header combines the stored contact's formatted name with
 * the period and the filter.
 */
using Microsoft.EntityFrameworkCore;

using System;
using System.Collections.Immutable;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using ZALDERIX.Data;
using ZALDERIX.Data.Tables;
using ZALDERIX.Documents.Reports.Expenses.Revision198711.Domain;
using ZALDERIX.Domain.Models;

namespace ZALDERIX.Documents.Reports.Expenses.Revision198711.Query;

public sealed class ExpenseLedgerReportQueryService
{
	private readonly DataContextBuilder _dataContextBuilder;
	/// <summary>
	/// Set only by the second constructor; when it is null, GenerateReport takes an instance from
	/// _dataContextBuilder instead.
	/// </summary>
	private readonly DataContext _dataContext;
	
	public ExpenseLedgerReportQueryService(DataContextBuilder dataContextBuilder)
	{
		_dataContextBuilder = dataContextBuilder;
	}

	public ExpenseLedgerReportQueryService(DataContext dataContext)
	{
		_dataContext = dataContext;
	}
	
	public async Task<ExpenseLedgerReport> GenerateReport(QueryOptions options, CancellationToken ct)
	{
		// A supplied context takes precedence over the builder.
		var inst = _dataContext ?? _dataContextBuilder.GetInstance();
		// Only an instance taken from the builder is disposed here, also when the query fails or is
		// cancelled; a context passed in by the caller stays open.
		using var ownedInstance = _dataContextBuilder is not null ? inst : null;
		
		var personalInfo = inst.RoamingContext.PersonalContact.Read();
		
		var expenseQuery = inst.DbContext
							.Expenses
							.Include(e => e.Payee)
							.Where(e => e.ExpenseDate.Date >= options.Start && e.ExpenseDate.Date <= options.End);

		var ofOrPrivate = options.OfficialOrPrivate switch
		{
			ReportOfficialOrPrivate.Official => expenseQuery.Where(e => e.ExpenseType == ExpenseTypeEnum.Official),
			ReportOfficialOrPrivate.Private => expenseQuery.Where(e => e.ExpenseType == ExpenseTypeEnum.Private),
			_ => expenseQuery
		};

		var sortedQuery = options.SortBy switch
		{
			SortBy.Date => ofOrPrivate.OrderBy(e => e.ExpenseDate),
			_ => ofOrPrivate.OrderBy(e => e.Payee.Name)
		};

		// The query runs on the database here; the Select that follows runs in memory on the
		// loaded rows.
		var items = (await sortedQuery
					.ToArrayAsync(ct))
					.Select(e =>
					{
						var amount = new Money(e.Amount);
						
						return new Item(e.ExpenseDate, e.Payee.Name ?? string.Empty,
							e.InvoiceNumber ?? string.Empty, e.CheckNumber ?? string.Empty,
							e.ExpenseType == ExpenseTypeEnum.Official ? ItemOfficialOrPrivate.Official : ItemOfficialOrPrivate.Private,
							GetExpenseByCategory(ExpenseCategoryEnum.Expense10a),
							GetExpenseByCategory(ExpenseCategoryEnum.Expense10b),
							GetExpenseByCategory(ExpenseCategoryEnum.Expense10c),
							GetExpenseByCategory(ExpenseCategoryEnum.Expense10d),
							GetExpenseByCategory(ExpenseCategoryEnum.Expense10e),
							GetExpenseByCategory(ExpenseCategoryEnum.Expense10f),
							GetExpenseByCategory(ExpenseCategoryEnum.Expense10g),
							GetExpenseByCategory(ExpenseCategoryEnum.Expense11),
							GetExpenseByCategory(ExpenseCategoryEnum.Expense12a),
							GetExpenseByCategory(ExpenseCategoryEnum.Expense12b),
							GetExpenseByCategory(ExpenseCategoryEnum.Expense13a),
							GetExpenseByCategory(ExpenseCategoryEnum.Expense13b),
							GetExpenseByCategory(ExpenseCategoryEnum.Expense13c),
							GetExpenseByCategory(ExpenseCategoryEnum.Expense13d),
							GetExpenseByCategory(ExpenseCategoryEnum.Expense14),
							GetExpenseByCategory(ExpenseCategoryEnum.Expense15a),
							GetExpenseByCategory(ExpenseCategoryEnum.Expense15b),
							GetExpenseByCategory(ExpenseCategoryEnum.Expense15c),
							GetExpenseByCategory(ExpenseCategoryEnum.Expense16),
							GetExpenseByCategory(ExpenseCategoryEnum.Expense17));
							
							// Example: a 12.50 expense whose payee is in Postage puts 12.50 in the
							// Postage column and default(Money) in every other column.
							Money GetExpenseByCategory(ExpenseCategoryEnum category) => e.Payee.ExpenseCategory == category ? amount : default(Money);
					});

		
		return new ExpenseLedgerReport(
			new Header(
				personalInfo.Display.Name.Value.FormattedName, 
				options.Start, 
				options.End,
				options.OfficialOrPrivate
				),
			items.ToImmutableList());
	}
}
