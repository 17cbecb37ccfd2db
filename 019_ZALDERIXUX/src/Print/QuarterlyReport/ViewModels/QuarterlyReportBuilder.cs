/*
 * Builds the data for a quarterly report from the database for one date range. Build loads
 * attendance days and the three invoice tables and turns each invoice into a PageItem through the
 * BuildPageItem overload for its type. It then splits those items into criminal and civil totals
 * and adds free-transcript counts. It combines these with the info, attendance and backlog
 * sections into a MasterViewModel for ReportGen.QuarterlyReport. All inputs are fixed at
 * construction, and Build reads them without changing them. The static GetBacklogFromInvoices
 * works on its own, summing undelivered invoices older than 30 days into a Backlog value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Humanizer;
using Microsoft.EntityFrameworkCore;
using ZALDERIX.Data;
using ZALDERIX.Data.Tables.Attendance;
using ZALDERIX.Data.Tables.Invoice;
using ZALDERIX.Domain;
using ZALDERIX.Domain.Models;
using ZALDERIX.Domain.Models.Attendance;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.Domain.Models.Settings;
using model = ZALDERIX.Domain.Models.Attendance;
using ZALDERIX.ReportGen;
using vm = ZALDERIX.ReportGen.Templates.QuarterlyReport.ViewModels;
using dbModel = ZALDERIX.Data.Tables.Attendance;
using AO44Invoice = ZALDERIX.Data.Tables.Invoice.AO44Invoice;
using HearingTimeSpan = ZALDERIX.Domain.Models.Attendance.HearingTimeSpan;
using ZALDERIX.ReportGen.Templates.QuarterlyReport.ViewModels;
using ZALDERIX.Domain.Models.UserProfile;
using System.Threading;
using System.Threading.Tasks;
using ZALDERIX.UX.Print.RangeSelector.ViewModels;

namespace ZALDERIX.UX.Print.QuarterlyReport.ViewModels
{
    public class QuarterlyReportBuilder
    {
        /// <summary>
        /// Captured once, when the builder is created, so every BuildPageItem call in one Build
        /// compares against the same day even if the run crosses midnight.
        /// </summary>
        DateTime Today = DateTime.Today;

        ReportServices Services { get; }
        Context Context { get; }
        AuthorizationProfile AuthorizationProfile { get; }
        FederalDistrictInformation FederalDistrictInformation { get; }
        CertificationCollection CertificationCollection { get; }
        TaxIdentifiers TaxIdentifiers { get; }
        DateTime ToDate { get; }
        DateTime FromDate  { get; }
        TimeSliceMethod Selection { get; }
        RoundingMethod RoundingMethod { get; }
        InvoiceDateMode InvoiceDateMode { get; }
        Backlog Backlog { get; }

        /// <summary>
        /// The toDate parameter comes before fromDate. Nothing checks that FromDate &lt;= ToDate;
        /// if they are swapped, every range filter in Build matches nothing. AuthorizationProfile
        /// is stored without a null check, and CreateInfoViewModel reads its FullName.
        /// </summary>
        public QuarterlyReportBuilder(
            ReportServices services,
            Context context,
            AuthorizationProfile authorizationProfile,
            TaxIdentifiers taxIdentifiers,
            FederalDistrictInformation federalDistrictInformation,
            CertificationCollection certificationCollection,
            DateTime toDate,
            DateTime fromDate,
            TimeSliceMethod selection,
            RoundingMethod roundingMethod,
            InvoiceDateMode invoiceDateMode,
            Backlog backlog)
        {
            Services = services ?? throw new ArgumentNullException(nameof(services));
            Context = context ?? throw new ArgumentNullException(nameof(context));
            AuthorizationProfile = authorizationProfile;
            TaxIdentifiers = taxIdentifiers ?? throw new ArgumentNullException(nameof(taxIdentifiers));
            FederalDistrictInformation = federalDistrictInformation ?? throw new ArgumentNullException(nameof(federalDistrictInformation));
            CertificationCollection = certificationCollection ?? throw new ArgumentNullException(nameof(certificationCollection));
            ToDate = toDate;
            FromDate = fromDate;
            Selection = selection;
            RoundingMethod = roundingMethod;
            InvoiceDateMode = invoiceDateMode;
            Backlog = backlog;
        }

        public async Task<ReportGen.QuarterlyReport> Build(CancellationToken ct)
        {
            var infoViewModel = CreateInfoViewModel();
 
            // Create Attendance section
            var attendanceQuery = this.Context.Days
                .AsNoTracking()
                .Where(att => att.EntryDate >= DateOnly.FromDateTime(this.FromDate) && att.EntryDate <= DateOnly.FromDateTime(this.ToDate))
                .Include(att => att.Hearings);

            // The range compares DateOnly values, so both ends are inclusive by calendar day and
            // any time of day on FromDate or ToDate is ignored. Include loads the hearings the
            // conversion below needs, and AsNoTracking keeps the context from tracking these
            // read-only rows.
            List<dbModel.Day> results = await attendanceQuery.ToListAsync(ct);
            // Each hearing is converted with an empty HearingTimeSpan list. attendanceDays is a
            // deferred LINQ query, so the conversion runs again each time it is enumerated: twice
            // in CreateAttendanceViewModel and once for the realtime sum in Build.
            IEnumerable<model.Day> attendanceDays = results.Select(dbAtt => dbAtt.ToDomainModel(dbAtt.Hearings.Select(h => h.ToDomainModel(ObservableList.Empty<HearingTimeSpan>())).AsFixedObservableList()));

            var attendanceViewModel = CreateAttendanceViewModel(attendanceDays);
            
            // Built as an expression tree rather than a delegate so that EF Core can translate the
            // same filter into SQL for all three invoice tables. Both modes compare the invoice's
            // date part against FromDate and ToDate inclusively.
            Expression<Func<Invoice, bool>> q;
            switch (InvoiceDateMode)
            {
                // Invoices with no delivery date never match in this mode.
                case InvoiceDateMode.Deliveries:
                    q = inv =>
                        inv.DeliveryDate.HasValue && (inv.DeliveryDate.Value.Date >= this.FromDate && inv.DeliveryDate.Value.Date <= this.ToDate);
                    break;
                case InvoiceDateMode.Orders:
                    q = inv =>
                        (inv.OrderDate.Date >= this.FromDate && inv.OrderDate.Date <= this.ToDate);
                    break;
                default:
                    // Any other mode fails before any invoice query is sent.
                    throw new NotImplementedException("Unimplemented enum case");
            }

            // AO44 and LA1034 rows need their page prices because BuildPageClassification reads
            // PagePriceGroup; the CJA24 path uses its own page methods. The queries are awaited
            // one after another because a DbContext does not allow concurrent operations.
            List<Invoice> ao44results = await this.Context.AO44Invoices.IncludePagePrices().Where(q).ToListAsync(ct);

            List<Invoice> cja24results = await this.Context.CJA24Invoices.Where(q).ToListAsync(ct);

            List<Invoice> la1034Results = await this.Context.LA1034Invoices.IncludePagePrices().Where(q).ToListAsync(ct);

            IEnumerable<Invoice> invoices = ao44results.Concat(cja24results).Concat(la1034Results);

            // Deferred: OfType chooses the BuildPageItem overload by runtime type, and the items
            // are rebuilt on every enumeration. The two filters below each enumerate pages twice,
            // and the two Sum calls enumerate it again.
            var pages =
                invoices
                    .OfType<AO44Invoice>().Select(inv => BuildPageItem(inv))
                    .Concat(invoices.OfType<CJA24Invoice>().Select(inv => BuildPageItem(inv)))
                    .Concat(invoices.OfType<LA1034Invoice>().Select(inv => BuildPageItem(inv)));

            // An item whose CrimCiv is neither value appears in neither split, but it still counts
            // toward the free-transcript sums below.
            var criminalPages = pages.Where(inv => inv.CrimCiv == CriminalCivilEnum.Criminal);
            var civilPages = pages.Where(inv => inv.CrimCiv == CriminalCivilEnum.Civil);

            // Argument order is civil regular, criminal regular, civil realtime, then criminal
            // realtime. Each Aggregate is seeded with an empty classification, so a side with no
            // invoices gives zero totals instead of throwing.
            var proceedingsViewModel = new vm.ProceedingsViewModel(
                civilPages.Select(inv => inv.Regular).Aggregate(new vm.PageClassification(), (a, b) => PageClassification.Add(a, b)),
                criminalPages.Select(inv => inv.Regular).Aggregate(new vm.PageClassification(), (a, b) => PageClassification.Add(a, b)),
                civilPages.Select(inv => inv.Realtime).Aggregate(new vm.RealtimePageClassification(), (a, b) => RealtimePageClassification.Add(a, b)),
                criminalPages.Select(inv => inv.Realtime).Aggregate(new vm.RealtimePageClassification(), (a, b) => RealtimePageClassification.Add(a, b))
            );
            // Only AO44 items can carry free arraignment or judicial-officer pages, because the
            // other overloads pass 0. The third figure comes from attendance days, not from
            // invoices.
            var transcriptsViewModel = new vm.TranscriptsWithoutChargeViewModel(
                pages.Sum(p => p.FreeArraignment),
                pages.Sum(p => p.FreeJudicialOfficer),
                attendanceDays.Sum(att => att.TotalRealtimePages.Value));

            // The backlog section uses the Backlog passed to the constructor, not the outstanding
            // pages worked out per item in BuildPageItem.
            var b = Backlog;
            var backlog = new BacklogViewModel(b.CivilPages, b.CivilDate, b.CriminalPages, b.CriminalDate);

            var master = new MasterViewModel(infoViewModel, attendanceViewModel, proceedingsViewModel, transcriptsViewModel, backlog);

            return new ReportGen.QuarterlyReport(Services, master);
        }

        /// <summary>
        /// Reads every undelivered invoice from the three tables, with no date-range filter. It
        /// keeps only those ordered at least 30 days before today and adds each one into a running
        /// Backlog on its criminal or civil side.
        /// </summary>
        public static async Task<Backlog> GetBacklogFromInvoices(Context context, CancellationToken ct = default)
        {
            var backlog = new Backlog();

            var undeliveredAO44 = await context.AO44Invoices.IncludePagePrices()
                .Where(inv => inv.DeliveryDate == null)
                .ToArrayAsync(ct).ConfigureAwait(false);

            var undeliveredCJA24 = await context.CJA24Invoices
                .Where(inv => inv.DeliveryDate == null)
                .ToArrayAsync(ct).ConfigureAwait(false);

            var undeliveredLA1034 = await context.LA1034Invoices.IncludePagePrices()
                .Where(inv => inv.DeliveryDate == null)
                .ToArrayAsync(ct).ConfigureAwait(false);

            foreach (var invoice in undeliveredAO44.Concat<Invoice>(undeliveredCJA24).Concat(undeliveredLA1034))
            {
                // Compares the full OrderDate against midnight thirty days back. An order placed
                // at 10:00 on that exact day is therefore skipped here, although BuildPageItem,
                // which uses OrderDate.Date, would count it.
                if (invoice.OrderDate <= DateTime.Today.AddDays(-30))
                {
                    // The pages ordered and not yet delivered, dated by the oldest order.
                    var pages = invoice is CJA24Invoice cja24 ? cja24.GetTotalNumberOfPages() : BuildPageClassification((PagePriceInvoice)invoice).TotalPages.All;
                    switch (invoice.CriminalCivil)
                    {
                        case CriminalCivilEnum.Criminal:
                            // Each invoice adds a Backlog that has pages on one side only. The
                            // Backlog + operator decides how the pages and dates combine.
                            backlog += new Backlog(0, null, pages, invoice.OrderDate);
                            break;
                        case CriminalCivilEnum.Civil:
                            backlog += new Backlog(pages, invoice.OrderDate, 0, null);
                            break;
                        default:
                            // A single invoice with another CriminalCivil value aborts the whole
                            // backlog computation.
                            throw new NotImplementedException("Unimplemented enum case");
                    }
                }
            }

            return backlog;
        }

        vm.AttendanceViewModel CreateAttendanceViewModel(IEnumerable<model.Day> attendanceDays)
        {
            // Counts each city once per entry returned by GetCitiesOfAttendance. For days listing
            // (A), (A, B) and (B), the result is A: 2 and B: 2.
            var cities =
                attendanceDays
                    .SelectMany(d => d.GetCitiesOfAttendance())
                    .GroupBy(c => c)
                    .Select(g => new CityAttendance(g.Key, g.Count()));

            // The sum is seeded with an empty AttendanceHours, so a range with no days gives zero
            // hours. Rounding is left to the view model through RoundingMethod.
            AttendanceHours totalHours = attendanceDays
                .Select(d => d.TotalAttendanceHours)
                .Aggregate(new AttendanceHours(), (total, next) => total + next);

            return new vm.AttendanceViewModel(cities, totalHours, RoundingMethod);
        }

        vm.InfoViewModel CreateInfoViewModel()
        {
            vm.TimeSlice method;
            // Unlike the invoice date mode, any unrecognised selection falls back to Custom
            // instead of throwing.
            switch (Selection)
            {
                case TimeSliceMethod.Month:
                    method = vm.TimeSlice.Monthly;
                    break;
                case TimeSliceMethod.Quarter:
                    method = vm.TimeSlice.Quarterly;
                    break;
                default:
                    method = vm.TimeSlice.Custom;
                    break;
            }

            // If no duty district is set, the brief name becomes an empty string.
            return new vm.InfoViewModel(
                AuthorizationProfile.FullName,
                TaxIdentifiers.AOEmployeeId.Value,
                method,
                this.FromDate,
                this.ToDate,
                FederalDistrictInformation.DutyDistrict.AsNullable()?.BriefName ?? string.Empty,
                FederalDistrictInformation.DutyStation,
                FederalDistrictInformation.TourOfDuty
            );
        }

        /// <summary>
        /// Maps the six non-realtime price categories in a fixed order: ordinary, 14-day,
        /// expedited, 3-day, daily, hourly. Callers read realtime pages from
        /// PagePriceGroup.Realtime themselves.
        /// </summary>
        static vm.PageClassification BuildPageClassification(PagePriceInvoice inv)
        {
            if (inv == null)
                throw new ArgumentNullException(nameof(inv));

            return new vm.PageClassification(
                new vm.PageCategory(
                    inv.PagePriceGroup.Ordinary.OriginalPages,
                    inv.PagePriceGroup.Ordinary.TotalNumberOfCopies),
                new vm.PageCategory(
                    inv.PagePriceGroup.Day14.OriginalPages,
                    inv.PagePriceGroup.Day14.TotalNumberOfCopies),
                new vm.PageCategory(
                    inv.PagePriceGroup.Expedited.OriginalPages,
                    inv.PagePriceGroup.Expedited.TotalNumberOfCopies),
                new vm.PageCategory(
                    inv.PagePriceGroup.Day3.OriginalPages,
                    inv.PagePriceGroup.Day3.TotalNumberOfCopies),
                new vm.PageCategory(
                    inv.PagePriceGroup.Daily.OriginalPages,
                    inv.PagePriceGroup.Daily.TotalNumberOfCopies),
                new vm.PageCategory(
                    inv.PagePriceGroup.Hourly.OriginalPages,
                    inv.PagePriceGroup.Hourly.TotalNumberOfCopies));
        }

        /// <summary>
        /// Arraignment and judicial invoices count only their original pages as free, and their
        /// regular classification stays empty, so they add nothing to the proceedings totals. For
        /// example, a judicial invoice with 40 originals and 80 copies gives freeJudicialOfficer =
        /// 40 and zero regular pages. Its realtime pages are still counted when certified.
        /// </summary>
        PageItem BuildPageItem(AO44Invoice inv)
        {
            vm.PageClassification regular = new PageClassification();

            int freeArraignment = 0;
            int freeJudicialOfficer = 0;

            vm.PageClassification aggregate = BuildPageClassification(inv);

            switch (inv.ApplicableType)
            {
                case ApplicableTypeEnum.Arraignment:
                    freeArraignment = aggregate.TotalPages.Originals;
                    break;
                case ApplicableTypeEnum.Judicial:
                    freeJudicialOfficer = aggregate.TotalPages.Originals;
                    break;
                default:
                    regular = aggregate;
                    break;
            }

            var currentAttorney = new vm.PageCategory();
            var privateCounsel = new vm.PageCategory();
            var governmentCounsel = new vm.PageCategory();

            // Realtime pages are counted only for certified reporters. Originals and copies are
            // added together as a single page count with zero copies: 10 originals and 20 copies
            // give PageCategory(30, 0).
            if (this.CertificationCollection.IsCertified)
            {
                var v = new PageCategory(
                    inv.PagePriceGroup.Realtime.OriginalPages +
                        inv.PagePriceGroup.Realtime.TotalNumberOfCopies,
                    0);


                // Attorney fills the first slot and Defender the second. Any other value falls to
                // the third slot.
                switch (inv.AttorneyDefender)
                {
                    case AttorneyDefenderEnum.Attorney:
                        currentAttorney = v;
                        break;
                    case AttorneyDefenderEnum.Defender:
                        privateCounsel = v;
                        break;
                    default:
                        governmentCounsel = v;
                        break;
                }
            }

            int outstandingPages = 0;
            DateTime? outstandingFrom = default;
            // Only consider invoices that are not delivered and older than 30 days from today
            if (inv.DeliveryDate == null &&
                inv.OrderDate.Date <= Today.AddDays(-30))
            {
                // For a free-type invoice, regular is empty here, so only its realtime pages can
                // become outstanding.
                outstandingPages = regular.TotalPages.All + currentAttorney.All + privateCounsel.All + governmentCounsel.All;
                outstandingFrom = inv.OrderDate.Date;
            }

            return new PageItem(inv.CriminalCivil, regular,
                new vm.RealtimePageClassification(currentAttorney, privateCounsel, governmentCounsel),
                freeArraignment, freeJudicialOfficer, outstandingPages, outstandingFrom);
        }

        /// <summary>
        /// A CJA24 invoice puts all its pages into the single category named by its DeliveryType.
        /// An unlisted delivery type leaves every category at zero without throwing.
        /// </summary>
        PageItem BuildPageItem(CJA24Invoice inv)
        {
            var aggregate = new vm.PageCategory(inv.GetOriginalPageRange().Pages, inv.GetTotalNumberOfCopyPages());

            var ordinary = new vm.PageCategory();
            var day14 = new vm.PageCategory();
            var expedited = new vm.PageCategory();
            var day3 = new vm.PageCategory();
            var daily = new vm.PageCategory();
            var hourly = new vm.PageCategory();
            var realtime = new vm.PageCategory();

            switch (inv.DeliveryType)
            {
                case DeliveryTypeEnum.Ordinary:
                    ordinary = aggregate;
                    break;
                case DeliveryTypeEnum.Day14:
                    day14 = aggregate;
                    break;
                case DeliveryTypeEnum.Expedited:
                    expedited = aggregate;
                    break;
                case DeliveryTypeEnum.Day3:
                    day3 = aggregate;
                    break;
                case DeliveryTypeEnum.Daily:
                    daily = aggregate;
                    break;
                case DeliveryTypeEnum.Hourly:
                    hourly = aggregate;
                    break;
                // An uncertified realtime invoice adds no pages to any category.
                case DeliveryTypeEnum.Realtime:
                    if (this.CertificationCollection.IsCertified)
                    {
                        // Realtime uses the invoice's total page count rather than the
                        // originals-and-copies pair used for the other delivery types.
                        realtime = new PageCategory(inv.GetTotalNumberOfPages(), 0);
                    }
                    break;
            }

            var classification = new vm.PageClassification(ordinary, day14, expedited, day3, daily, hourly);

            int outstandingPages = 0;
            DateTime? outstandingFrom = default;
            // Only consider invoices that are not delivered and older than 30 days from today
            if (inv.DeliveryDate == null &&
                inv.OrderDate.Date <= Today.AddDays(-30))
            {
                outstandingPages = classification.TotalPages.All + realtime.All;
                outstandingFrom = inv.OrderDate.Date;
            }

            // Realtime pages always go into the second slot, the one AO44 fills for Defender.
            // Free-transcript counts are always zero for this type.
            return new PageItem(inv.CriminalCivil, classification,
                new vm.RealtimePageClassification(new PageCategory(), realtime, new PageCategory()),
                0, 0, outstandingPages, outstandingFrom);
        }

        /// <summary>
        /// Works the same way as the AO44 overload, except that there is no arraignment or judicial
        /// split. All priced pages count as regular, and both free counts are zero.
        /// </summary>
        PageItem BuildPageItem(LA1034Invoice inv)
        {
            vm.PageClassification aggregate = BuildPageClassification(inv);

            var currentAttorney = new vm.PageCategory();
            var privateCounsel = new vm.PageCategory();
            var governmentCounsel = new vm.PageCategory();

            if (this.CertificationCollection.IsCertified)
            {
                var v = new PageCategory(
                    inv.PagePriceGroup.Realtime.OriginalPages +

                        inv.PagePriceGroup.Realtime.TotalNumberOfCopies,
                    0);

                switch (inv.AttorneyDefender)
                {
                    case AttorneyDefenderEnum.Attorney:
                        currentAttorney = v;
                        break;
                    case AttorneyDefenderEnum.Defender:
                        privateCounsel = v;
                        break;
                    default:
                        governmentCounsel = v;
                        break;
                }
            }

            int outstandingPages = 0;
            DateTime? outstandingFrom = default;
            // Only consider invoices that are not delivered and older than 30 days from today
            if (inv.DeliveryDate == null &&
                inv.OrderDate.Date <= Today.AddDays(-30))
            {
                outstandingPages = aggregate.TotalPages.All + currentAttorney.All + privateCounsel.All + governmentCounsel.All;
                outstandingFrom = inv.OrderDate.Date;
            }


            return new PageItem(inv.CriminalCivil, aggregate,
                new vm.RealtimePageClassification(currentAttorney, privateCounsel, governmentCounsel),
                0, 0, outstandingPages, outstandingFrom);
        }
    }
}
