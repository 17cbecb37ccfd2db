/*
 * Produces the transcript collections ledger by querying three invoice tables with a shared
 * district filter and a date predicate, loading them into memory, merging and sorting them, then
 * projecting one report row per invoice. GenerateReport picks the date predicate from the
 * orders-or-deliveries mode. The row projection uses GetCopyCount and GetCopies to read page and
 * copy quantities from whichever pricing scheme the invoice type carries. CJA24 invoices record a
 * single delivery type, so their pages land in one speed column only. The database context is
 * either supplied by the caller or built per call and then disposed.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using ZALDERIX.Data;
using ZALDERIX.Data.Tables;
using ZALDERIX.Data.Tables.Invoice;
using ZALDERIX.Domain;
using ZALDERIX.Domain.Models;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.Domain.Models.Settings;
using ZALDERIX.Documents.Reports.TranscriptCollections.Revision202310.Domain;
using AO44Invoice = ZALDERIX.Data.Tables.Invoice.AO44Invoice;
using Header = ZALDERIX.Documents.Reports.TranscriptCollections.Revision202310.Domain.Header;

namespace ZALDERIX.Documents.Reports.TranscriptCollections.Revision202310.Query
{
    /// <summary>
    /// Exactly one of the two fields is set, depending on which constructor was used, and
    /// GenerateReport branches on that to decide who owns the context.
    /// </summary>
    public sealed class TranscriptCollectionsLedgerReportQueryService
    {
        /// <summary>
        /// Set only by the builder constructor; when present, each report call gets its own context
        /// and disposes it afterwards.
        /// </summary>
        private readonly DataContextBuilder _dataContextBuilder;
        /// <summary>
        /// Set only by the context constructor; the caller owns this context and it is never
        /// disposed here.
        /// </summary>
        private readonly DataContext _dataContext;

        public TranscriptCollectionsLedgerReportQueryService(DataContextBuilder dataContextBuilder)
        {
            _dataContextBuilder = dataContextBuilder;
        }

        public TranscriptCollectionsLedgerReportQueryService(DataContext dataContext)
        {
            _dataContext = dataContext;
        }

        public async Task<TranscriptCollectionsLedgerReport> GenerateReport(QueryOptions options, CancellationToken ct)
        {
            // The injected context wins; otherwise a fresh instance comes from the builder.
            var context = _dataContext ?? _dataContextBuilder.GetInstance();
            // Only a context created from the builder is disposed, also when the query fails or is
            // cancelled, because an injected one belongs to the caller.
            using var ownedContext = _dataContextBuilder != null ? context : null;

            var dbContext = context.DbContext;

            // The personal contact supplies the formatted name shown in the report header.
            var personalInfo = context.RoamingContext.PersonalContact.Read();

            IEnumerable<Item> items;
            // Orders filter on OrderDate and deliveries on DeliveryDate; any other enum value
            // throws before any query runs.
            switch (options.OrdersOrDeliveries)
            {
                case OrdersOrDeliveries.Orders:
                    items = await GetOrderedItems(options, dbContext, ct).ConfigureAwait(false);
                    break;
                case OrdersOrDeliveries.Deliveries:
                    items = await GetDeliveredItems(options, dbContext, ct).ConfigureAwait(false);
                    break;
                default:
                    throw new EnumCaseNotImplementedException(options.OrdersOrDeliveries);
            }

            // ToImmutableList runs the deferred row projection from GetItems here, while the
            // context is still open.
            return new TranscriptCollectionsLedgerReport(
                new Header(personalInfo.Display.Name.Value.FormattedName, options.Start, options.End, options.OrdersOrDeliveries),
                items.ToImmutableList());
        }

        /// <summary>
        /// Both range bounds are inclusive, so an order dated exactly at Start or End is listed.
        /// </summary>
        private static async Task<IEnumerable<Item>> GetOrderedItems(QueryOptions options, Context ctx, CancellationToken ct)
        {
            return await GetItems(options, ctx, i => i.OrderDate >= options.Start && i.OrderDate <= options.End, ct).ConfigureAwait(false);
        }

        /// <summary>
        /// Invoices with no delivery date are excluded outright, and the range is inclusive at both
        /// ends.
        /// </summary>
        private static async Task<IEnumerable<Item>> GetDeliveredItems(QueryOptions options, Context ctx, CancellationToken ct)
        {
            return await GetItems(options, ctx, i => i.DeliveryDate.HasValue && i.DeliveryDate >= options.Start && i.DeliveryDate <= options.End, ct).ConfigureAwait(false);
        }

        /// <summary>
        /// Each table is loaded separately because the three invoice types are different entity
        /// sets; the shared whereExpr and district filter are applied in the database before
        /// loading.
        /// </summary>
        private static async Task<IEnumerable<Item>> GetItems(QueryOptions options, Context ctx, Expression<Func<Invoice, bool>> whereExpr, CancellationToken ct)
        {
            // AsNoTracking is used because the rows are only read; IncludePagePrices loads the
            // page price data that the projection reads later.
            var ao44Invoices = await ctx.AO44Invoices
                .AsNoTracking()
                .Where(GetDistrictCodeFilter<AO44Invoice>(options))
                .Where(whereExpr)
                .IncludePagePrices()
                .ToListAsync(ct)
                .ConfigureAwait(false);

            var sf1034Invoices = await ctx.LA1034Invoices
                .AsNoTracking()
                .Where(GetDistrictCodeFilter<LA1034Invoice>(options))
                .Where(whereExpr)
                .IncludePagePrices()
                .ToListAsync(ct)
                .ConfigureAwait(false);

            // This query makes no IncludePagePrices call, unlike the other two; CJA24 page data is
            // read through GetPricingScheme in the projection.
            var cja24Invoices = await ctx.CJA24Invoices
                .AsNoTracking()
                .Where(GetDistrictCodeFilter<CJA24Invoice>(options))
                .Where(whereExpr)
                .ToListAsync(ct)
                .ConfigureAwait(false);

            // Sorting happens in memory after the three lists are merged, so rows of all invoice
            // types interleave by date and then by invoice number.
            var items = ao44Invoices
                .Concat(sf1034Invoices)
                .Concat(cja24Invoices)
                .OrderBy(i => options.OrdersOrDeliveries == OrdersOrDeliveries.Orders ? i.OrderDate : i.DeliveryDate)
                .ThenBy(i => i.InvoiceNo)
                .Select(i =>
                {
                    // Only one of ppAO44, psCJA24 and ppSF1034 can be non-null for a given
                    // invoice, because each comes from a type check on the invoice.
                    var ipc = i.GetIPricingPayment();
                    // For AO44 invoices, a missing PaidDate falls back to DepositDate; other types
                    // have no fallback.
                    var datePaid = i.PaidDate ?? (i as AO44Invoice)?.DepositDate;
                    // The payment is the sum of every cash event in the payment scheme, but it is
                    // reported only when a paid date exists.
                    var paymentAmount = Money.FromDecimal(ipc.PaymentScheme.GetCashEvents().Sum());
                    var caseHeader = i.GetCaseHeader();
                    var ppAO44 = ((i as AO44Invoice)?.GetPricingScheme() as AO44PricingScheme)?.PagePrices;
                    var psCJA24 = (i as CJA24Invoice)?.GetPricingScheme() as CJA24PricingScheme;
                    var ppSF1034 = ((i as LA1034Invoice)?.GetPricingScheme() as SF1034PricingScheme)?.PagePrices;

                    // Exactly one of these dictionaries is built, chosen by the criminal/civil
                    // flag; the other stays null, giving a total of 0 and a null copy kind.
                    IDictionary<CopyKind, int> criminalCopies = i?.CriminalCivil == CriminalCivilEnum.Criminal ? GetCopies(ppAO44, ppSF1034, psCJA24, i) : null;
                    IDictionary<CopyKind, int> civilCopies = i?.CriminalCivil == CriminalCivilEnum.Civil ? GetCopies(ppAO44, ppSF1034, psCJA24, i) : null;

                    var clientName = i.InvoiceClient.Name?.Trim() ?? string.Empty;
                    var caseCaption = caseHeader.Title.Value.FriendlyName.Value?.Trim() ?? string.Empty;
                    var caseNumber = caseHeader.CaseNumber.Value?.Trim() ?? string.Empty;
                    var isAppeal = i.IsAnAppeal;
                    // These two flags can only be true for AO44 invoices; every other type reports
                    // false regardless of ApplicableType.
                    var isArraignmentPleaOrSentencing = i is AO44Invoice && i.ApplicableType == ApplicableTypeEnum.Arraignment;
                    var isProvidedToJudicialOfficer = i is AO44Invoice && i.ApplicableType == ApplicableTypeEnum.Judicial;
                    var dateOrdered = i.OrderDate;
                    var dateDelivered = i.DeliveryDate;
                    var invoiceNumber = i.InvoiceNo;
                    // Each speed column is filled only on the matching criminal or civil side; the
                    // opposite side gets 0.
                    var criminal30Day = i?.CriminalCivil == CriminalCivilEnum.Criminal ? GetCopyCount(DeliveryCategory.Category30Day, ppAO44, ppSF1034, psCJA24, i) : 0;
                    var criminal14Day = i?.CriminalCivil == CriminalCivilEnum.Criminal ? GetCopyCount(DeliveryCategory.Category14Day, ppAO44, ppSF1034, psCJA24, i) : 0;
                    var criminal7Day = i?.CriminalCivil == CriminalCivilEnum.Criminal ? GetCopyCount(DeliveryCategory.Category7Day, ppAO44, ppSF1034, psCJA24, i) : 0;
                    var criminal3Day = i?.CriminalCivil == CriminalCivilEnum.Criminal ? GetCopyCount(DeliveryCategory.Category3Day, ppAO44, ppSF1034, psCJA24, i) : 0;
                    var criminalNextDay = i?.CriminalCivil == CriminalCivilEnum.Criminal ? GetCopyCount(DeliveryCategory.CategoryNextDay, ppAO44, ppSF1034, psCJA24, i) : 0;
                    var criminal2Hour = i?.CriminalCivil == CriminalCivilEnum.Criminal ? GetCopyCount(DeliveryCategory.Category2Hour, ppAO44, ppSF1034, psCJA24, i) : 0;
                    // Realtime pages go to one party column: Attorney to US attorney, Defender to
                    // CJA/public defender, None to other. A CJA24 invoice always lands in the
                    // CJA/public defender column, whatever its AttorneyDefender.
                    var criminalRealtimeUSAttorney = i?.CriminalCivil == CriminalCivilEnum.Criminal && i.AttorneyDefender == AttorneyDefenderEnum.Attorney &&
                                                          !(i is CJA24Invoice) ? GetCopyCount(DeliveryCategory.CategoryRealtime, ppAO44, ppSF1034, psCJA24, i) : 0;
                    var criminalRealtimeCJAPublicDefender = i?.CriminalCivil == CriminalCivilEnum.Criminal &&
                                                          (i.AttorneyDefender == AttorneyDefenderEnum.Defender || i is CJA24Invoice) ?
                                                              GetCopyCount(DeliveryCategory.CategoryRealtime, ppAO44, ppSF1034, psCJA24, i) : 0;
                    var criminalRealtimeOther = i?.CriminalCivil == CriminalCivilEnum.Criminal && i.AttorneyDefender == AttorneyDefenderEnum.None &&
                                                         !(i is CJA24Invoice) ? GetCopyCount(DeliveryCategory.CategoryRealtime, ppAO44, ppSF1034, psCJA24, i) : 0;
                    // This adds up the copy counts held in the dictionary. For example, {Ordinary:
                    // 2, Daily: 1} gives 3.
                    var criminalCopy = criminalCopies?.Values.Sum() ?? 0;
                    // A null dictionary or an empty one gives null, a single entry gives its kind,
                    // and more than one gives SeveralCopies.
                    CopyKind? criminalCopyKind = GetCopyKindOrNullIfNoCopiesExist(criminalCopies);
                    var civil30Day = i?.CriminalCivil == CriminalCivilEnum.Civil ? GetCopyCount(DeliveryCategory.Category30Day, ppAO44, ppSF1034, psCJA24, i) : 0;
                    var civil14Day = i?.CriminalCivil == CriminalCivilEnum.Civil ? GetCopyCount(DeliveryCategory.Category14Day, ppAO44, ppSF1034, psCJA24, i) : 0;
                    var civil7Day = i?.CriminalCivil == CriminalCivilEnum.Civil ? GetCopyCount(DeliveryCategory.Category7Day, ppAO44, ppSF1034, psCJA24, i) : 0;
                    var civil3Day = i?.CriminalCivil == CriminalCivilEnum.Civil ? GetCopyCount(DeliveryCategory.Category3Day, ppAO44, ppSF1034, psCJA24, i) : 0;
                    var civilNextDay = i?.CriminalCivil == CriminalCivilEnum.Civil ? GetCopyCount(DeliveryCategory.CategoryNextDay, ppAO44, ppSF1034, psCJA24, i) : 0;
                    var civil2Hour = i?.CriminalCivil == CriminalCivilEnum.Civil ? GetCopyCount(DeliveryCategory.Category2Hour, ppAO44, ppSF1034, psCJA24, i) : 0;
                    var civilRealtimeUSAttorney = i?.CriminalCivil == CriminalCivilEnum.Civil && i.AttorneyDefender == AttorneyDefenderEnum.Attorney &&
                                                       !(i is CJA24Invoice) ? GetCopyCount(DeliveryCategory.CategoryRealtime, ppAO44, ppSF1034, psCJA24, i) : 0;
                    var civilRealtimeCJAPublicDefender = i?.CriminalCivil == CriminalCivilEnum.Civil &&
                                                       (i.AttorneyDefender == AttorneyDefenderEnum.Defender || i is CJA24Invoice) ?
                                                           GetCopyCount(DeliveryCategory.CategoryRealtime, ppAO44, ppSF1034, psCJA24, i) : 0;
                    var civilRealtimeOther = i?.CriminalCivil == CriminalCivilEnum.Civil && i.AttorneyDefender == AttorneyDefenderEnum.None &&
                                                      !(i is CJA24Invoice) ? GetCopyCount(DeliveryCategory.CategoryRealtime, ppAO44, ppSF1034, psCJA24, i) : 0;
                    // This is the civil counterpart of criminalCopy and likewise sums copy
                    // counts from the dictionary.
                    var civilCopy = civilCopies?.Values.Sum() ?? 0;
                    CopyKind? civilCopyKind = GetCopyKindOrNullIfNoCopiesExist(civilCopies);
                    return new Item(
                        clientName,
                        caseCaption,
                        caseNumber,
                        isAppeal,
                        isArraignmentPleaOrSentencing,
                        isProvidedToJudicialOfficer,
                        dateOrdered,
                        dateDelivered,
                        invoiceNumber,
                        criminal30Day,
                        criminal14Day,
                        criminal7Day,
                        criminal3Day,
                        criminalNextDay,
                        criminal2Hour,
                        criminalRealtimeUSAttorney,
                        criminalRealtimeCJAPublicDefender,
                        criminalRealtimeOther,
                        criminalCopy,
                        criminalCopyKind,
                        civil30Day,
                        civil14Day,
                        civil7Day,
                        civil3Day,
                        civilNextDay,
                        civil2Hour,
                        civilRealtimeUSAttorney,
                        civilRealtimeCJAPublicDefender,
                        civilRealtimeOther,
                        civilCopy,
                        civilCopyKind,
                        datePaid,
                        datePaid.HasValue ? paymentAmount : (Money?)null
                    );
                });

            return items;
        }

        /// <summary>
        /// The filter is built as an expression tree so that it can be applied to any invoice table
        /// implementing IHasDistrictCode inside the database query. With no district options, every
        /// row passes.
        /// </summary>
        private static Expression<Func<TInvoice, bool>> GetDistrictCodeFilter<TInvoice>(QueryOptions options) where TInvoice : IHasDistrictCode
        {
            var opt = options.FederalDutyDistrictOptions;
            if (opt == null)
            {
                return _ => true;
            }
            var inv = Expression.Parameter(typeof(TInvoice), "inv");
            // Casting the parameter to IHasDistrictCode lets a generic TInvoice expose
            // DistrictCode to the expression.
            var distCode = Expression.Property(Expression.Convert(inv, typeof(IHasDistrictCode)), typeof(IHasDistrictCode).GetProperty(nameof(IHasDistrictCode.DistrictCode))!);
            var optExpr = Expression.Constant(opt);
            var optCode = Expression.Property(optExpr, typeof(FederalDutyDistrictOptions).GetProperty(nameof(FederalDutyDistrictOptions.Code))!);
            var nullStr = Expression.Constant(null, typeof(string));
            var equalCode = Expression.Equal(distCode, optCode);
            var nullIncl = Expression.Property(optExpr, typeof(FederalDutyDistrictOptions).GetProperty(nameof(FederalDutyDistrictOptions.IncludeNullCodes))!);
            var eqNull = Expression.Equal(distCode, nullStr);
            var nullIncAndEq = Expression.AndAlso(nullIncl, eqNull);
            // The result is DistrictCode == Code || (IncludeNullCodes && DistrictCode == null).
            // For example, with Code "X" and IncludeNullCodes true, rows coded "X" and rows with
            // no code both pass.
            var orExp = Expression.OrElse(equalCode, nullIncAndEq);
            return Expression.Lambda<Func<TInvoice, bool>>(orExp, inv);
        }

        /// <summary>
        /// This returns a page count only when the invoice is CJA24 and its single recorded
        /// DeliveryType equals the one asked for; otherwise it returns null, so each CJA24 invoice
        /// fills at most one speed column.
        /// </summary>
        private static int? GetCJA24Pages(
            DeliveryTypeEnum deliveryType,
            CJA24PricingScheme psCJA24,
            Invoice i)
        {
            if (i is CJA24Invoice cja24 && cja24.DeliveryType == deliveryType)
            {
                var pagePrices = psCJA24.PagePrices;
                // For Realtime the count comes from the page prices' Count rather than from the
                // original page quantity.
                if (deliveryType == DeliveryTypeEnum.Realtime)
                {
                    return pagePrices.Count.Value;
                }

                return pagePrices.OriginalPagePrice.Quantity.Value;
            }

            return null;
        }

        /// <summary>
        /// The coalescing chain tries AO44 page prices, then SF1034, then CJA24, and falls back to
        /// 0. Since only one source is non-null per invoice, the invoice's own type decides. For
        /// example, a CJA24 invoice with DeliveryType Expedited gives its pages for Category7Day and 0
        /// for every other speed.
        /// </summary>
        private static int GetCopyCount(DeliveryCategory deliveryCategory, StandardPagePriceGroup ppAO44, StandardPagePriceGroup ppSF1034, CJA24PricingScheme psCJA24, Invoice i)
        {
            switch (deliveryCategory)
            {
                case DeliveryCategory.Category30Day:
                    return ppAO44?.OrdinaryPagePrices?.OriginalPagePrice?.Quantity?.Value ??
                           ppSF1034?.OrdinaryPagePrices?.OriginalPagePrice?.Quantity?.Value ??
                           GetCJA24Pages(DeliveryTypeEnum.Ordinary, psCJA24, i) ?? 0;
                case DeliveryCategory.Category14Day:
                    return ppAO44?.Day14PagePrices?.OriginalPagePrice?.Quantity?.Value ??
                           ppSF1034?.Day14PagePrices?.OriginalPagePrice?.Quantity?.Value ??
                           GetCJA24Pages(DeliveryTypeEnum.Day14, psCJA24, i) ?? 0;
                case DeliveryCategory.Category7Day:
                    return ppAO44?.ExpeditedPagePrices?.OriginalPagePrice?.Quantity?.Value ??
                           ppSF1034?.ExpeditedPagePrices?.OriginalPagePrice?.Quantity?.Value ??
                           GetCJA24Pages(DeliveryTypeEnum.Expedited, psCJA24, i) ?? 0;
                case DeliveryCategory.Category3Day:
                    return ppAO44?.Day3PagePrices?.OriginalPagePrice?.Quantity?.Value ??
                           ppSF1034?.Day3PagePrices?.OriginalPagePrice?.Quantity?.Value ??
                           GetCJA24Pages(DeliveryTypeEnum.Day3, psCJA24, i) ?? 0;
                case DeliveryCategory.CategoryNextDay:
                    return ppAO44?.DailyPagePrices?.OriginalPagePrice?.Quantity?.Value ??
                           ppSF1034?.DailyPagePrices?.OriginalPagePrice?.Quantity?.Value ??
                           GetCJA24Pages(DeliveryTypeEnum.Daily, psCJA24, i) ?? 0;
                case DeliveryCategory.Category2Hour:
                    return ppAO44?.HourlyPagePrices?.OriginalPagePrice?.Quantity?.Value ??
                           ppSF1034?.HourlyPagePrices?.OriginalPagePrice?.Quantity?.Value ??
                           GetCJA24Pages(DeliveryTypeEnum.Hourly, psCJA24, i) ?? 0;
                // Realtime reads Count instead of the original page quantity, and for CJA24 it
                // maps to DeliveryTypeEnum.Realtime.
                case DeliveryCategory.CategoryRealtime:
                    return ppAO44?.RealtimePagePrices?.Count?.Value ??
                           ppSF1034?.RealtimePagePrices?.Count?.Value ??
                           GetCJA24Pages(DeliveryTypeEnum.Realtime, psCJA24, i) ?? 0;
                default:
                    throw new EnumCaseNotImplementedException(deliveryCategory);
            }
        }

        /// <summary>
        /// Builds a map from copy kind to number of copies and leaves out kinds with zero copies.
        /// Each kind is added at most once per branch, so Dictionary.Add never sees a duplicate
        /// key.
        /// </summary>
        private static IDictionary<CopyKind, int> GetCopies(
            StandardPagePriceGroup ppAO44,
            StandardPagePriceGroup ppSF1034,
            CJA24PricingScheme psCJA24,
            Invoice i)
        {
            var dict = new Dictionary<CopyKind, int>(6);

            if (ppAO44 != null)
            {
                AddCopyKindIfCopiesExist(CopyKind.Ordinary, NullIfNoCopies(ppAO44.OrdinaryPagePrices), dict);
                AddCopyKindIfCopiesExist(CopyKind.Day14, NullIfNoCopies(ppAO44.Day14PagePrices), dict);
                AddCopyKindIfCopiesExist(CopyKind.Expedited, NullIfNoCopies(ppAO44.ExpeditedPagePrices), dict);
                AddCopyKindIfCopiesExist(CopyKind.Day3, NullIfNoCopies(ppAO44.Day3PagePrices), dict);
                AddCopyKindIfCopiesExist(CopyKind.Daily, NullIfNoCopies(ppAO44.DailyPagePrices), dict);
                AddCopyKindIfCopiesExist(CopyKind.Hourly, NullIfNoCopies(ppAO44.HourlyPagePrices), dict);
            }
            else if (ppSF1034 != null)
            {
                AddCopyKindIfCopiesExist(CopyKind.Ordinary, NullIfNoCopies(ppSF1034.OrdinaryPagePrices), dict);
                AddCopyKindIfCopiesExist(CopyKind.Day14, NullIfNoCopies(ppSF1034.Day14PagePrices), dict);
                AddCopyKindIfCopiesExist(CopyKind.Expedited, NullIfNoCopies(ppSF1034.ExpeditedPagePrices), dict);
                AddCopyKindIfCopiesExist(CopyKind.Day3, NullIfNoCopies(ppSF1034.Day3PagePrices), dict);
                AddCopyKindIfCopiesExist(CopyKind.Daily, NullIfNoCopies(ppSF1034.DailyPagePrices), dict);
                AddCopyKindIfCopiesExist(CopyKind.Hourly, NullIfNoCopies(ppSF1034.HourlyPagePrices), dict);
            }
            else if (i is CJA24Invoice)
            {
                AddCopyKindIfCopiesExist(CopyKind.Ordinary, GetCJA24Copies(DeliveryTypeEnum.Ordinary, psCJA24, i), dict);
                AddCopyKindIfCopiesExist(CopyKind.Day14, GetCJA24Copies(DeliveryTypeEnum.Day14, psCJA24, i), dict);
                AddCopyKindIfCopiesExist(CopyKind.Expedited, GetCJA24Copies(DeliveryTypeEnum.Expedited, psCJA24, i), dict);
                AddCopyKindIfCopiesExist(CopyKind.Day3, GetCJA24Copies(DeliveryTypeEnum.Day3, psCJA24, i), dict);
                AddCopyKindIfCopiesExist(CopyKind.Daily, GetCJA24Copies(DeliveryTypeEnum.Daily, psCJA24, i), dict);
                AddCopyKindIfCopiesExist(CopyKind.Hourly, GetCJA24Copies(DeliveryTypeEnum.Hourly, psCJA24, i), dict);
            }
            else
            {
                // This is reached when an invoice gave neither AO44 nor SF1034 page prices and is
                // not CJA24.
                throw new NotImplementedException("Can't get copy pages for unknown invoice type.");
            }

            return dict;
        }

        /// <summary>
        /// Mapping zero to null lets AddCopyKindIfCopiesExist skip speeds with no copies.
        /// </summary>
        internal static int? NullIfNoCopies(PagePriceCategory<PluralLineItem> ppc)
        {
            var copies = ppc.NumberOfCopies.Value;
            return copies == 0 ? null : (int?)copies;
        }

        private static int? GetCJA24Copies(
            DeliveryTypeEnum deliveryType,
            CJA24PricingScheme psCJA24,
            Invoice i)
        {
            // Realtime is excluded, so realtime CJA24 orders never add a copy kind.
            if (i is CJA24Invoice cja24 && cja24.DeliveryType == deliveryType && deliveryType != DeliveryTypeEnum.Realtime)
            {
                var copies = psCJA24.PagePrices.NumberOfCopies.Value;
                return copies == 0 ? null : (int?)copies;
            }

            return null;
        }

        private static void AddCopyKindIfCopiesExist(CopyKind ck, int? copies, Dictionary<CopyKind, int> dict)
        {
            if (copies.HasValue)
            {
                dict.Add(ck, copies.Value);
            }
        }

        /// <summary>
        /// The first test also catches a null dictionary, because copies?.Count is then null. For
        /// example, {Hourly: 1} gives Hourly, while {Ordinary: 1, Day3: 2} gives SeveralCopies.
        /// </summary>
        internal static CopyKind? GetCopyKindOrNullIfNoCopiesExist(IDictionary<CopyKind, int> copies)
        {
            return copies?.Count == null || copies.Count == 0 ? (CopyKind?)null : copies.Count == 1 ? copies.Keys.First() : CopyKind.SeveralCopies;
        }

        /// <summary>
        /// Each category selects one page price group or CJA24 delivery type in GetCopyCount: 30Day
        /// is Ordinary, 14Day is Day14, 7Day is Expedited, 3Day is Day3, NextDay is Daily, 2Hour is
        /// Hourly, and Realtime is Realtime.
        /// </summary>
        private enum DeliveryCategory
        {
            Category30Day = 0,
            Category14Day = 1,
            Category7Day = 2,
            Category3Day = 3,
            CategoryNextDay = 4,
            Category2Hour = 5,
            CategoryRealtime = 6,
        }
    }
}
