/*
 * Builds the yearly AO40B report from the database: a gross income statement, an expense statement
 * with itemized and depreciation schedules, and a header. GenerateReport opens one DataContext,
 * runs each query for options.Year against its DbContext, and builds the AO40BReport before the
 * context is disposed. Private invoice cash for the year is split between transcripts and
 * attendance fees using weights taken from each invoice's priced totals. Expenses are loaded once
 * and reused for every category line. Each expense's payee category picks its line, and its
 * expense type picks the official or private column.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using ZALDERIX.Data;
using ZALDERIX.Data.Tables;
using ZALDERIX.Data.Tables.Invoice;
using ZALDERIX.Documents.Reports.AO40B.Revision201612.Domain;
using ZALDERIX.Domain;
using ZALDERIX.Domain.Models;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.Domain.Models.Settings;
using Private = ZALDERIX.Domain.Models.Invoice.Private;
using Header = ZALDERIX.Documents.Reports.AO40B.Revision201612.Domain.Header;

namespace ZALDERIX.Documents.Reports.AO40B.Revision201612.Query
{
    public sealed partial class AO40BReportQueryService
    {
        /// <summary>
        /// Supplies a new DataContext for each report, and GenerateReport disposes the instance it
        /// gets, so no context is kept between calls.
        /// </summary>
        private readonly DataContextBuilder _dataContextBuilder;

        public AO40BReportQueryService(DataContextBuilder dataContextBuilder)
        {
            // A null builder is rejected here, so GenerateReport can use the field without
            // checking it.
            _dataContextBuilder = dataContextBuilder ?? throw new ArgumentNullException(nameof(dataContextBuilder));
        }

        public async Task<AO40BReport> GenerateReport(QueryOptions options, CancellationToken ct)
        {
            if (options == null) throw new ArgumentNullException(nameof(options));

            // Every query below shares this one context, and each result is materialized before
            // the context is disposed at the end of the using block.
            using (DataContext dataContext = _dataContextBuilder.GetInstance())
            {
                Context dbContext = dataContext.DbContext;

                (decimal allPrivateTranscriptRequestReceipts, decimal allPrivateAttendanceFeesReceipts) =
                    await GetAllPrivateReceipts(options, dbContext, ct).ConfigureAwait(false);

                decimal allFederalReceipts = await GetAllFederalReceipts(options, dbContext, ct).ConfigureAwait(false);

                // The three lines are transcripts, attendance fees, and salary, dividends, trust
                // funds and other. Only transcripts carries federal receipts in the official
                // column. Each private column adds the amount entered in options to the database
                // total.
                GrossIncomeStatement grossIncomeStatement =
                    new GrossIncomeStatement(
                        new StatementItem(allFederalReceipts,
                            allPrivateTranscriptRequestReceipts + (decimal) options.AdditionalPrivateReceiptsForTranscripts),
                        new StatementItem((decimal) Money.Zero,
                            allPrivateAttendanceFeesReceipts + (decimal) options.AdditionalPrivateAttendanceFees),
                        new StatementItem(Money.Zero, options.AdditionalPrivateSalaryDividendsTrustFundsAndOther));


                IEnumerable<DepreciationScheduleItem> depreciationScheduleItems =
                    await GetDepreciationScheduleItems(options, dbContext, ct).ConfigureAwait(false);
                DepreciationSchedule depreciationSchedule = new DepreciationSchedule(depreciationScheduleItems);

                // Include loads each expense's Payee because every category lookup below reads
                // Payee.ExpenseCategory.
                List<Expense> dbExpenses = await dbContext.Expenses.Where(e => e.ExpenseDate.Year == options.Year)
                    .Include(e => e.Payee)
                    .ToListAsync(ct).ConfigureAwait(false);

                // The same in-memory list is scanned once for each category call, so building the
                // statement runs no further database queries.
                ReadOnlyCollection<Expense> dbExpensesReadOnly = dbExpenses.AsReadOnly();

                ItemizedExpenseSchedule itemizedExpenseSchedule =
                    new ItemizedExpenseSchedule(GetItemizedExpenseScheduleItems(dbExpensesReadOnly));

                // Categories 10a and 10b keep only their official column, and 12a and 13a keep
                // only their private column. Every other category keeps both columns as summed.
                ExpenseStatement expenseStatement =
                    new ExpenseStatement(
                        new StatementItem((decimal) CreateStatementItem(dbExpensesReadOnly, ExpenseCategoryEnum.Expense10a).Official,
                            decimal.Zero),
                        new StatementItem((decimal) CreateStatementItem(dbExpensesReadOnly,
                            ExpenseCategoryEnum.Expense10b).Official, decimal.Zero),
                        CreateStatementItem(dbExpensesReadOnly, ExpenseCategoryEnum.Expense10c),
                        CreateStatementItem(dbExpensesReadOnly, ExpenseCategoryEnum.Expense10d),
                        CreateStatementItem(dbExpensesReadOnly, ExpenseCategoryEnum.Expense10e),
                        CreateStatementItem(dbExpensesReadOnly, ExpenseCategoryEnum.Expense10f),
                        CreateStatementItem(dbExpensesReadOnly, ExpenseCategoryEnum.Expense10g),
                        CreateStatementItem(dbExpensesReadOnly, ExpenseCategoryEnum.Expense11),
                        new StatementItem(decimal.Zero,
                            (decimal) CreateStatementItem(dbExpensesReadOnly, ExpenseCategoryEnum.Expense12a).Private),
                        CreateStatementItem(dbExpensesReadOnly, ExpenseCategoryEnum.Expense12b),
                        new StatementItem(decimal.Zero,
                            (decimal) CreateStatementItem(dbExpensesReadOnly, ExpenseCategoryEnum.Expense13a).Private),
                        CreateStatementItem(dbExpensesReadOnly, ExpenseCategoryEnum.Expense13b),
                        CreateStatementItem(dbExpensesReadOnly, ExpenseCategoryEnum.Expense13c),
                        CreateStatementItem(dbExpensesReadOnly, ExpenseCategoryEnum.Expense13d),
                        CreateStatementItem(dbExpensesReadOnly, ExpenseCategoryEnum.Expense14),
                        CreateStatementItem(dbExpensesReadOnly, ExpenseCategoryEnum.Expense15a),
                        CreateStatementItem(dbExpensesReadOnly, ExpenseCategoryEnum.Expense15b),
                        CreateStatementItem(dbExpensesReadOnly, ExpenseCategoryEnum.Expense15c),
                        CreateStatementItem(dbExpensesReadOnly, ExpenseCategoryEnum.Expense16),
                        itemizedExpenseSchedule,
                        depreciationSchedule);

                // Header identity details are read from the roaming context, not from the database
                // context.
                IContact<PersonalDisplay> personalContact = dataContext.RoamingContext.PersonalContact.Read();
                FederalDistrictInformation dutyInfo = dataContext.RoamingContext.FederalDistrictInformation.Read();
                TaxIdentifiers taxIdentifiers = dataContext.RoamingContext.TaxIdentifiers.Read();

                // Each text field except the formatted name becomes "[Unset]" when it is null,
                // empty or whitespace. The name is used as read, with no fallback.
                Header header = new Header(personalContact.Display.Name.Value.FormattedName,
                    ValueOrDefault(taxIdentifiers.AOEmployeeId.Value, "[Unset]"),
                    ValueOrDefault(dutyInfo.DutyDistrict.AsNullable()?.BriefName, "[Unset]"),
                    ValueOrDefault(dutyInfo.DutyStation, "[Unset]"),
                    options.Year);

                return new AO40BReport(header, grossIncomeStatement, expenseStatement);
            }
        }

        // The year check uses the PaymentScheme's GetCashEvents() method so that only the payment activity
        // dated in the report year is counted.
        private async Task<(decimal Transcripts, decimal AttendanceFees)> GetAllPrivateReceipts(QueryOptions options, Context context, CancellationToken ct)
        {
            (Money transcripts, Money fees) allPrivateReceipts = (await context.PrivateInvoices.Where(i =>
                    i.PaidDate.HasValue && i.PaidDate.Value.Year == options.Year ||
                    i.DepositDate.HasValue && i.DepositDate.Value.Year == options.Year ||
                    i.RefundDate.HasValue && i.RefundDate.Value.Year == options.Year)
                .ToListAsync(ct)
                .ConfigureAwait(false))
                .Select(i =>
                {
                    // The cast expects every private invoice to return this exact pricing and
                    // payment type; any other type throws InvalidCastException.
                    PricingPayment<Private.PrivatePricingScheme, Private.PrivatePaymentScheme> pricingPayment =
                        (PricingPayment<Private.PrivatePricingScheme, Private.PrivatePaymentScheme>) i.GetIPricingPayment();
                    Money simplifiedYearPaymentValue = Money.FromDecimal(pricingPayment.PaymentScheme.GetCashEvents().Where(e => e.Date.HasValue && e.Date.Value.Year == options.Year).Sum());

                    // Now I have to split the amount based on the effective total charge breakdown.
                    Money grossTranscript = pricingPayment.PricingScheme.TranscriptAmountItem.Total.Value;
                    Money grossFees = pricingPayment.PricingScheme.AttendanceFeesItem.Total.Value;
                    Money grossTotal = grossTranscript + grossFees;

                    // A zero gross total gives both weights 1, an even split. Otherwise the
                    // weights are the two totals in denomination units, so a transcript total of
                    // 30 and fees of 70 split the year's cash in the ratio 30:70.
                    SplitWeight transcriptSplit = new SplitWeight((ulong) ((decimal) grossTotal == decimal.Zero ? 1L : Money.ToDenomination(grossTranscript)));
                    SplitWeight feesSplit = new SplitWeight((ulong) ((decimal) grossTotal == decimal.Zero ? 1L : Money.ToDenomination(grossFees)));

                    // If both weights still come out zero, equal weights are used instead, so
                    // Split is never handed two zero weights.
                    if (transcriptSplit.Weight == 0 && feesSplit.Weight == 0)
                    {
                        transcriptSplit = new SplitWeight(1);
                        feesSplit = new SplitWeight(1);
                    }

                    // Index 0 is the transcript share and index 1 the fees share, matching the
                    // order in which the weights are passed.
                    Money[] splitCashAmount = Money.Split(simplifiedYearPaymentValue, transcriptSplit, feesSplit).ToArray();

                    Money forTranscripts = splitCashAmount[0];
                    Money forFees = splitCashAmount[1];

                    return (forTranscripts, forFees);
                })
                .Aggregate((Money.Zero, Money.Zero), (acc, next) => (acc.Item1 + next.Item1, acc.Item2 + next.Item2));


            // The Aggregate above is seeded with two zeros, so a year with no matching invoices
            // returns (0, 0) instead of throwing.
            return ((decimal) allPrivateReceipts.transcripts, (decimal) allPrivateReceipts.fees);
        }

        private async Task<IEnumerable<DepreciationScheduleItem>> GetDepreciationScheduleItems(QueryOptions options,
            Context context, CancellationToken ct)
        {
            // The list is materialized before the projection, so the Select runs in memory and
            // does not need the context. Null descriptions and methods become empty strings, and
            // other values are trimmed.
            return (await context.DepreciationItems
                    .Where(d => d.DepreciationYear == options.Year)
                    .ToListAsync(ct)
                    .ConfigureAwait(false))
                .Select(d => new DepreciationScheduleItem(
                    d.PropertyDescription?.Trim() ?? string.Empty,
                    (DateOnly) d.AcquiredDate,
                    d.Cost,
                    d.PreviousDepreciation,
                    d.Method?.Trim() ?? string.Empty,
                    d.Rate,
                    d.Amount));
        }

        private IEnumerable<ItemizedExpenseScheduleItem> GetItemizedExpenseScheduleItems(IEnumerable<Expense> dbExpenses)
        {
            // Only category 17 expenses are itemized. The amount goes to the official or private
            // column by ExpenseType, and a type that is neither puts zero in both.
            return dbExpenses.Where(e => e.Payee.ExpenseCategory == ExpenseCategoryEnum.Expense17)
                .Select(e => new ItemizedExpenseScheduleItem(
                    (DateOnly) e.ExpenseDate,
                    e.Itemize?.Trim() ?? string.Empty,
                    e.ExpenseType == ExpenseTypeEnum.Official ? e.Amount : decimal.Zero,
                    e.ExpenseType == ExpenseTypeEnum.Private ? e.Amount : decimal.Zero));
        }

        private StatementItem CreateStatementItem(IEnumerable<Expense> dbExpenses, ExpenseCategoryEnum category)
        {
            // Sums one category's expenses with StatementItem.Add, seeded with a zero item, so a
            // category with no expenses yields zero in both columns.
            return dbExpenses.Where(e => e.Payee.ExpenseCategory == category)
                .Select(e => new StatementItem(
                    e.ExpenseType == ExpenseTypeEnum.Official ? e.Amount : decimal.Zero,
                    e.ExpenseType == ExpenseTypeEnum.Private ? e.Amount : decimal.Zero))
                .Aggregate(new StatementItem(decimal.Zero, decimal.Zero), StatementItem.Add);
        }

        internal static string ValueOrDefault(string value, string fallback)
        {
            // A value that is not blank is returned untrimmed; null, empty or whitespace-only
            // input returns the fallback.
            if (!string.IsNullOrWhiteSpace(value))
            {
                return value;
            }

            return fallback;
        }
    }
}
