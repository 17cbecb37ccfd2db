/*
 * Builds new, unsaved domain models for four invoice and voucher kinds, loads existing ones by id,
 * and makes numbered copies of stored invoices. Each public method opens its own context from
 * ContextBuilder and disposes it when the method ends. The create and duplicate methods run in a
 * fixed order: start from a blank data entity mapped to its domain model, apply defaults from the
 * roaming options, optionally copy from a source invoice, and assign the next number last. Numbers
 * come from GenerateNextNumber, which reads the highest InvoiceNo in the Invoices set, so every
 * create and duplicate method draws from one sequence. When the number options decline to supply a
 * value, the method returns None instead of an unnumbered invoice.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using DynamicData.Kernel;
using Microsoft.EntityFrameworkCore;

using ZALDERIX.Data;
using ZALDERIX.Data.PersistenceStores;
using ZALDERIX.Data.Tables.Invoice;
using ZALDERIX.Domain;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.Domain.Models.Invoice.Private;
using ZALDERIX.Domain.Models.Settings.Invoices;
using ZALDERIX.Services.Repository.Queries;
// Both the data and the domain namespaces name these two; this repository hands out the domain models.
using AO44Invoice = ZALDERIX.Domain.Models.Invoice.AO44Invoice;
using PrivateInvoice = ZALDERIX.Domain.Models.Invoice.Private.PrivateInvoice;

namespace ZALDERIX.Services.Repository.Queries
{
    public sealed class InvoiceQueryRepository
        : IInvoiceQueryRepository
    {
        /// <summary>
        /// Source of a fresh context for each call; the owning method disposes it through its using
        /// declaration.
        /// </summary>
        private DataContextBuilder ContextBuilder { get; }
        /// <summary>
        /// Clock used only to find the current year in GenerateNextNumber; callers may pass a fixed
        /// clock, otherwise local DateTime.Now is used.
        /// </summary>
        private Func<DateTime> CurrentDateTimeProvider { get; }

        public InvoiceQueryRepository(DataContextBuilder contextBuilder, Func<DateTime>? currentDateTimeProvider = null)
        {
            ContextBuilder = contextBuilder ?? throw new ArgumentNullException(nameof(contextBuilder));

            CurrentDateTimeProvider = currentDateTimeProvider ?? (() => DateTime.Now);
        }

        /// <summary>
        /// Returns a new AO44 invoice that is defaulted and numbered; the shown code only reads
        /// from the database and never saves the invoice.
        /// </summary>
        public async Task<Optional<AO44Invoice>> CreateNewAO44(
            InvoiceNumberProviderOptions numberOptions)
        {
            if (numberOptions is null)
                throw new ArgumentNullException(nameof(numberOptions));

            using var ctx = ContextBuilder.GetInstance();

            // Mapping a blank data entity makes the domain model start from the same initial
            // values a freshly stored row would have.
            var invoice = new ZALDERIX.Data.Tables.Invoice.AO44Invoice().ToDomainModel();

            SetDefaults(
                invoice,
                ctx.RoamingContext.AO44InvoiceOptions.Read(),
                ctx.RoamingContext.RoamingStore);

            // A false result means the number options supplied no number, so the half-built
            // invoice is discarded.
            if (await SetNumber(ctx.DbContext, invoice, numberOptions).ConfigureAwait(false) == false)
                return Optional<AO44Invoice>.None;

            return invoice;
        }

        public async Task<Optional<CJA24Voucher>> CreateNewCJA24(
            InvoiceNumberProviderOptions numberOptions)
        {
            if (numberOptions is null)
                throw new ArgumentNullException(nameof(numberOptions));

            using var ctx = ContextBuilder.GetInstance();

            var invoice = new ZALDERIX.Data.Tables.Invoice.CJA24Invoice().GetDomainModel();

            SetDefaults(
                invoice,
                ctx.RoamingContext.CJA24VoucherOptions.Read(),
                ctx.RoamingContext.RoamingStore);

            if (await SetNumber(ctx.DbContext, invoice, numberOptions).ConfigureAwait(false) == false)
                return Optional<CJA24Voucher>.None;

            return invoice;
        }

        public async Task<Optional<SF1034Voucher>> CreateNewSF1034(
            InvoiceNumberProviderOptions numberOptions)
        {
            if (numberOptions is null)
                throw new ArgumentNullException(nameof(numberOptions));

            using var ctx = ContextBuilder.GetInstance();

            // The SF1034 domain voucher is produced from the LA1034Invoice data entity.
            var invoice = new ZALDERIX.Data.Tables.Invoice.LA1034Invoice().ToDomainModel();

            SetDefaults(
                invoice,
                ctx.RoamingContext.SF1034VoucherOptions.Read(),
                ctx.RoamingContext.RoamingStore);

            if (await SetNumber(ctx.DbContext, invoice, numberOptions).ConfigureAwait(false) == false)
                return Optional<SF1034Voucher>.None;

            return invoice;
        }

        public async Task<Optional<PrivateInvoice>> CreateNewPrivate(
            InvoiceNumberProviderOptions numberOptions)
        {
            if (numberOptions is null)
                throw new ArgumentNullException(nameof(numberOptions));

            using var ctx = ContextBuilder.GetInstance();

            var invoice = new ZALDERIX.Data.Tables.Invoice.PrivateInvoice().ToDomainModel();

            // Private invoices take only a tax rate as a default, so no roaming store is passed
            // and no duty district is set.
            SetDefaults(
                invoice,
                ctx.RoamingContext.PrivateInvoiceOptions.Read());

            if (await SetNumber(ctx.DbContext, invoice, numberOptions) == false)
                return Optional<PrivateInvoice>.None;

            return invoice;
        }

        /// <summary>
        /// Copies the case kind and tax rate from the saved options, and the duty district code
        /// from the roaming store; if the store holds no district, the code becomes null.
        /// </summary>
        private void SetDefaults(
            AO44Invoice invoice,
            AO44InvoiceOptions options,
            RoamingStore roamingStore)
        {
            invoice.Info.CaseKind.Value = options.CaseKind.Value;
            invoice.PricingPayment.PricingScheme.SalesTaxRate.Value = options.TaxRate.Value;
            invoice.Info.DutyDistrictCode.Value = roamingStore.Get<FederalDistrict>(RoamingOptions.FederalDistrictInformation.DutyDistrict).AsNullable()?.Code;
        }

        /// <summary>
        /// Same as the AO44 defaults, but without a tax rate.
        /// </summary>
        private void SetDefaults(
            CJA24Voucher voucher,
            CJA24VoucherOptions options,
            RoamingStore roamingStore)
        {
            voucher.Info.CaseKind.Value = options.CaseKind.Value;
            voucher.Info.DutyDistrictCode.Value = roamingStore.Get<FederalDistrict>(RoamingOptions.FederalDistrictInformation.DutyDistrict).AsNullable()?.Code;
        }

        private void SetDefaults(
            SF1034Voucher voucher,
            SF1034VoucherOptions options,
            RoamingStore roamingStore)
        {
            voucher.Info.CaseKind.Value = options.CaseKind.Value;
            voucher.Info.DutyDistrictCode.Value = roamingStore.Get<FederalDistrict>(RoamingOptions.FederalDistrictInformation.DutyDistrict).AsNullable()?.Code;
        }

        private void SetDefaults(
            PrivateInvoice invoice,
            PrivateInvoiceOptions options)
        {
            invoice.PricingPayment.PricingScheme.SalesTaxRate.Value = options.TaxRate.Value;
        }

        /// <summary>
        /// Returns the highest stored number plus one, a year-based number when a new year has
        /// started, a seed value when the table is empty, or None when the options give no answer.
        /// Example: latest 202300057 stored with a 2023 order date, and the current year is 2024.
        /// PlusOne gives 202400058, ResetToOne gives 202400001, and DoNothing gives 202300058.
        /// </summary>
        private async Task<Optional<int>> GenerateNextNumber(Context context, InvoiceNumberProviderOptions numberOptions)
        {
            // Reads only the number and order date of the row with the highest InvoiceNo, without
            // tracking it; the result is null when there are no rows.
            var latestInvoice = await context.Invoices.AsNoTracking().OrderByDescending(i => i.InvoiceNo).Select(i => new { number = i.InvoiceNo, orderDate = i.OrderDate }).FirstOrDefaultAsync().ConfigureAwait(false);

            if (latestInvoice != null)
            {
                var yearFromLatestInvoice = TryGetYearFromNumber(latestInvoice.number);
                var currentYear = CurrentDateTimeProvider().Year;

                // Both conditions must hold: the year encoded in the number and the year of the
                // order date are each before the current year. Numbers that carry no year skip
                // straight to the plain increment.
                if ((yearFromLatestInvoice is { Year: var y} && y < currentYear) && (latestInvoice.orderDate.Year < currentYear))
                {
                    // The options receive the latest number; a None answer ends numbering with
                    // None.
                    var newYearOptions = await numberOptions.GetNewYearOptions(latestInvoice.number).ConfigureAwait(false);

                    if (!newYearOptions.HasValue)
                        return Optional<int>.None;
                    
                    var incrementalPartFromPreviousInvoice = yearFromLatestInvoice.Value.IncrementalPart;

                    switch (newYearOptions.Value.IncrementOption)
                    {
                        case InvoiceNumberProviderNewYearOptions.IncrementOptions.PlusOne:
                            // Keeps the incremental part at the same width and wraps around at its
                            // limit. Example: "99999" becomes 100000 % 100000 = 0, padded to
                            // "00000", so 2024 gives 202400000.
                            var incrementedNumberFromPreviousInvoice = ((
                                int.Parse(incrementalPartFromPreviousInvoice) + 1) % 
                                    (int)Math.Pow(10, incrementalPartFromPreviousInvoice.Length))
                                    .ToString().PadLeft(incrementalPartFromPreviousInvoice.Length, '0');

                            return int.Parse($"{ currentYear }{ incrementedNumberFromPreviousInvoice }");

                        case InvoiceNumberProviderNewYearOptions.IncrementOptions.ResetToOne:
                            // Example with a four-digit part: 2024 * 10^4 + 1 = 20240001.
                            return currentYear * (int)Math.Pow(10, incrementalPartFromPreviousInvoice.Length) + 1;

                        // Leaves the switch, so the old-year number is simply incremented below.
                        case InvoiceNumberProviderNewYearOptions.IncrementOptions.DoNothing:
                            break;

                        default:
                            // Any increment option not handled above throws instead of producing a
                            // number.
                            throw new EnumCaseNotImplementedException(newYearOptions.Value.IncrementOption);
                    }
                }

                // Ordinary case: one more than the highest stored number.
                return latestInvoice.number + 1;
            }
            else
            {
                // No invoice exists yet, so the first number comes from the seed options, or None
                // if they give none.
                var seedOptions = await numberOptions.GetSeedOptions().ConfigureAwait(false);

                if (!seedOptions.HasValue)
                    return Optional<int>.None;

                return seedOptions.Value.Initial;
            }
        }

        /// <summary>
        /// Only 8- or 9-digit numbers whose first four digits fall in 1900–2099 count as
        /// year-prefixed. The remaining 4 or 5 characters are kept as a string so leading zeros
        /// survive. Example: 20230012 gives year 2023 and part "0012", while 12345678 has century
        /// 12 and gives null.
        /// </summary>
        private YearFromNumberResult? TryGetYearFromNumber(int number)
        {
            var numberString = number.ToString(System.Globalization.CultureInfo.InvariantCulture);

            if (numberString.Length == 8 || numberString.Length == 9)
            {
                var yearString = new string(numberString.Take(4).ToArray());
                var year = int.Parse(yearString);

                var century = year / 100;

                if (century == 19 || century == 20)
                {
                    return new(year, new(numberString.Skip(4).ToArray()));
                }
            }

            return null;
        }

        /// <summary>
        /// Nullable result of TryGetYearFromNumber; the property pattern in GenerateNextNumber
        /// matches only when it has a value.
        /// </summary>
        private record struct YearFromNumberResult(int Year, string IncrementalPart);

        /// <summary>
        /// Returns null when no row has this id; SingleOrDefaultAsync throws if more than one does.
        /// IncludePagePrices is applied before mapping, as in GetSF1034, but not in the CJA24 and
        /// private lookups.
        /// </summary>
        public async Task<AO44Invoice?> GetAO44(int id)
        {
            using var ctx = ContextBuilder.GetInstance();

            return (await ctx.DbContext.AO44Invoices.IncludePagePrices().SingleOrDefaultAsync(i => i.Id == id).ConfigureAwait(false))?.ToDomainModel();
        }

        public async Task<CJA24Voucher?> GetCJA24(int id)
        {
            using var ctx = ContextBuilder.GetInstance();

            return (await ctx.DbContext.CJA24Invoices.SingleOrDefaultAsync(i => i.Id == id).ConfigureAwait(false))?.GetDomainModel();
        }

        public async Task<SF1034Voucher?> GetSF1034(int id)
        {
            using var ctx = ContextBuilder.GetInstance();

            return (await ctx.DbContext.LA1034Invoices.IncludePagePrices().SingleOrDefaultAsync(i => i.Id == id).ConfigureAwait(false))?.ToDomainModel();
        }

        public async Task<PrivateInvoice?> GetPrivate(int id)
        {
            using var ctx = ContextBuilder.GetInstance();

            return (await ctx.DbContext.PrivateInvoices.SingleOrDefaultAsync(i => i.Id == id).ConfigureAwait(false))?.ToDomainModel();
        }

        /// <summary>
        /// The source is looked up in the shared Invoices set by id, so it may be of any kind, and
        /// is converted with AsDomainInvoice. Defaults are applied first so that CopyFrom can
        /// overwrite them. The number is set last, so the copy always carries a newly generated
        /// number.
        /// </summary>
        public async Task<Optional<AO44Invoice>> DuplicateNewAO44(int fromId, InvoiceNumberProviderOptions numberOptions, CopyInvoiceOptions options)
        {
            if (numberOptions is null)
                throw new ArgumentNullException(nameof(numberOptions));

            if (options is null)
                throw new ArgumentNullException(nameof(options));

            using var ctx = ContextBuilder.GetInstance();

            // Throws if fromId matches no invoice, because GetDbInvoice uses SingleAsync.
            var dbInvoice = await GetDbInvoice(ctx.DbContext, fromId).ConfigureAwait(false);

            var invoice = new ZALDERIX.Data.Tables.Invoice.AO44Invoice().ToDomainModel();

            var other = dbInvoice.AsDomainInvoice();

            SetDefaults(
                invoice,
                ctx.RoamingContext.AO44InvoiceOptions.Read(),
                ctx.RoamingContext.RoamingStore);

            invoice.CopyFrom(other, options);

            if (await SetNumber(ctx.DbContext, invoice, numberOptions).ConfigureAwait(false) == false)
                return Optional<AO44Invoice>.None;
            
            return invoice;
        }

        public async Task<Optional<CJA24Voucher>> DuplicateNewCJA24(int fromId, InvoiceNumberProviderOptions numberOptions, CopyInvoiceOptions options)
        {
            if (numberOptions is null)
                throw new ArgumentNullException(nameof(numberOptions));

            if (options is null)
                throw new ArgumentNullException(nameof(options));

            using var ctx = ContextBuilder.GetInstance();

            var dbInvoice = await GetDbInvoice(ctx.DbContext, fromId).ConfigureAwait(false);

            var voucher = new ZALDERIX.Data.Tables.Invoice.CJA24Invoice().GetDomainModel();

            var other = dbInvoice.AsDomainInvoice();

            SetDefaults(
                voucher,
                ctx.RoamingContext.CJA24VoucherOptions.Read(),
                ctx.RoamingContext.RoamingStore);

            voucher.CopyFrom(other, options);

            if (await SetNumber(ctx.DbContext, voucher, numberOptions).ConfigureAwait(false) == false)
                return Optional<CJA24Voucher>.None;
            
            return voucher;
        }

        public async Task<Optional<SF1034Voucher>> DuplicateNewSF1034(int fromId, InvoiceNumberProviderOptions numberOptions, CopyInvoiceOptions options)
        {
            if (numberOptions is null)
                throw new ArgumentNullException(nameof(numberOptions));

            if (options is null)
                throw new ArgumentNullException(nameof(options));

            using var ctx = ContextBuilder.GetInstance();

            var dbInvoice = await GetDbInvoice(ctx.DbContext, fromId).ConfigureAwait(false);

            var voucher = new ZALDERIX.Data.Tables.Invoice.LA1034Invoice().ToDomainModel();

            var other = dbInvoice.AsDomainInvoice();

            SetDefaults(
                voucher,
                ctx.RoamingContext.SF1034VoucherOptions.Read(),
                ctx.RoamingContext.RoamingStore);

            voucher.CopyFrom(other, options);

            if (await SetNumber(ctx.DbContext, voucher, numberOptions).ConfigureAwait(false) == false)
                return Optional<SF1034Voucher>.None;
            
            return voucher;
        }

        public async Task<Optional<PrivateInvoice>> DuplicateNewPrivate(int fromId, InvoiceNumberProviderOptions numberOptions, CopyInvoiceOptions options)
        {
            if (numberOptions is null)
                throw new ArgumentNullException(nameof(numberOptions));

            if (options is null)
                throw new ArgumentNullException(nameof(options));

            using var ctx = ContextBuilder.GetInstance();

            var dbInvoice = await GetDbInvoice(ctx.DbContext, fromId).ConfigureAwait(false);

            var invoice = new ZALDERIX.Data.Tables.Invoice.PrivateInvoice().ToDomainModel();

            var other = dbInvoice.AsDomainInvoice();

            SetDefaults(
                invoice,
                ctx.RoamingContext.PrivateInvoiceOptions.Read());

            // Private copies receive only the tax-rate default before copying, matching
            // CreateNewPrivate.
            invoice.CopyFrom(other, options);

            if (await SetNumber(ctx.DbContext, invoice, numberOptions).ConfigureAwait(false) == false)
                return Optional<PrivateInvoice>.None;
            
            return invoice;
        }

        /// <summary>
        /// SingleAsync throws when no row, or more than one row, has the id, so a duplicate never
        /// starts from a missing source.
        /// </summary>
        private async Task<ZALDERIX.Data.Tables.Invoice.Invoice> GetDbInvoice(Context context, int id) => await context.Invoices.SingleAsync(i => i.Id == id).ConfigureAwait(false);

        /// <summary>
        /// Writes the generated number into the invoice header and returns true; on None it leaves
        /// the header untouched and returns false for the caller to turn into None.
        /// </summary>
        private async Task<bool> SetNumber(Context context, IInvoice invoice, InvoiceNumberProviderOptions numberOptions)
        {
            var number = await GenerateNextNumber(context, numberOptions).ConfigureAwait(false);

            if (number.HasValue)
            {
                invoice.Header.InvoiceNumber.Value = number.Value;
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
