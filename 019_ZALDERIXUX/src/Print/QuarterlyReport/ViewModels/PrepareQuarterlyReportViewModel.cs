/*
 * Gathers the options for a quarterly report, stores them, and builds and renders the report.
 * Backlog holds civil and criminal page counts with their oldest order dates, and two Backlog
 * values can be merged. The view model merges the pages the user types in with a backlog read from
 * stored invoices, but only when IncludeSavedInvoices is set. LoadDefaults restores the rounding
 * and invoice-date choices from the roaming store. RenderInternal writes those choices back, then
 * passes everything, with the range from RangeSelectorViewModel, to QuarterlyReportBuilder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using DynamicData.Kernel;
using Microsoft.EntityFrameworkCore;
using ReactiveUI;
using ZALDERIX.Data;
using ZALDERIX.Data.Tables.Invoice;
using ZALDERIX.Domain.Models;
using ZALDERIX.Domain.Models.UserProfile;
using ZALDERIX.ReportGen;
using ZALDERIX.ReportGen.Templates.QuarterlyReport.ViewModels;
using ZALDERIX.UX.Print.ReportProgress.ViewModels;
using static ZALDERIX.Data.PersistenceStores.RoamingOptions.Reports.QuarterlyReport;

namespace ZALDERIX.UX.Print.QuarterlyReport.ViewModels {
    /// <summary>
    /// Immutable civil and criminal page counts, each with an optional order date.
    /// </summary>
    public struct Backlog {
        public Backlog(int civilPages, DateTime? civilDate, int criminalPages, DateTime? criminalDate) {
	        CivilPages = civilPages;
	        CivilDate = civilDate;
	        CriminalPages = criminalPages;
	        CriminalDate = criminalDate;
        }

        public int CivilPages { get; }

        public DateTime? CivilDate { get; }

        public int CriminalPages { get; }

        public DateTime? CriminalDate { get; }

        public Backlog Add(Backlog x) {
            // Picks the earlier of two dates by calendar day, and a DateTime of zero ticks
            // (DateTime.MinValue) counts as absent. If only one date is present, that one wins.
            // For 2024-03-05 and 2024-01-10 the second is returned, and for two times on the same
            // day the second argument comes back with its own time.
            DateTime? GetOldestDate(DateTime? xd, DateTime? yd) {
                xd = xd == new DateTime(0) ? null : xd;
                yd = yd == new DateTime(0) ? null : yd;
                
                if (xd.HasValue && !yd.HasValue) return xd;
                if (!xd.HasValue && yd.HasValue) return yd;
                
                DateTime? xDateOnly = xd?.Date;
                DateTime? yDateOnly = yd?.Date;
                
                // Reaching here with a null means both are null, so the lifted comparison is false
                // and yd, which is null, is returned.
                return xDateOnly < yDateOnly ? xd : yd;
            }

            // Pages add up while dates keep the oldest: 10 pages from 2024-02-01 plus 5 from
            // 2024-01-15 give 15 pages from 2024-01-15.
            var civPages = CivilPages + x.CivilPages;
            var crimPages = CriminalPages + x.CriminalPages;

            var civDate = GetOldestDate(CivilDate, x.CivilDate);
            var crimDate = GetOldestDate(CriminalDate, x.CriminalDate);

            return new Backlog(civPages, civDate, crimPages, crimDate);
        }

        /// <summary>
        /// The left operand is the receiver, so when both dates fall on the same day the right
        /// operand's date is kept.
        /// </summary>
        public static Backlog operator +(Backlog x, Backlog y) => x.Add(y);
    }

    /// <summary>
    /// Immutable bundle of classifications, free page counts and an undelivered count with its
    /// order date, compared by value.
    /// </summary>
    internal class PageItem {

        public CriminalCivilEnum        CrimCiv             { get; }
        public PageClassification       Regular             { get; }
        public RealtimePageClassification Realtime            { get; }
        public int                      FreeArraignment     { get; }
        public int                      FreeJudicialOfficer { get; }
        public int                      UndeliveredPages    { get; }
        public DateTime?                UndeliveredOrderDate { get; }

        public PageItem(
             CriminalCivilEnum        crimCiv
            ,PageClassification       regular
            ,RealtimePageClassification       realtime
            ,int                      freeArraignment
            ,int                      freeJudicialOfficer
            ,int                      undeliveredPages
            ,DateTime?                undeliveredOrderDate) {

            CrimCiv             = crimCiv;
            Regular             = regular;
            Realtime            = realtime;
            FreeArraignment     = freeArraignment;
            FreeJudicialOfficer = freeJudicialOfficer;
            UndeliveredPages    = undeliveredPages;
            UndeliveredOrderDate = undeliveredOrderDate;
        }

        /// <summary>
        /// Equal only when all seven properties match, and the classifications compare through
        /// their default equality comparers.
        /// </summary>
        public override bool Equals(object obj) => obj is PageItem x                          &&
                                                   CrimCiv == x.CrimCiv                       &&
                                                   EqualityComparer<PageClassification>.Default.Equals(Regular, x.Regular)                     &&
                                                   EqualityComparer<RealtimePageClassification>.Default.Equals(Realtime, x.Realtime)                   &&
                                                   FreeArraignment == x.FreeArraignment       &&
                                                   FreeJudicialOfficer == x.FreeJudicialOfficer &&
                                                   UndeliveredPages == x.UndeliveredPages      &&
                                                   UndeliveredOrderDate == x.UndeliveredOrderDate;
        /// <summary>
        /// Hashes the same seven properties in the same order as Equals, so equal items hash alike,
        /// and unchecked lets the arithmetic wrap instead of throwing.
        /// </summary>
        public override int GetHashCode() => unchecked(((((((1973382038 * -1521134295 + CrimCiv.GetHashCode()) * -1521134295 + EqualityComparer<PageClassification>.Default.GetHashCode(Regular)) * -1521134295 + EqualityComparer<RealtimePageClassification>.Default.GetHashCode(Realtime)) * -1521134295 + FreeArraignment.GetHashCode()) * -1521134295 + FreeJudicialOfficer.GetHashCode()) * -1521134295 + UndeliveredPages.GetHashCode()) * -1521134295 + UndeliveredOrderDate.GetHashCode());
    }

    public class PrepareQuarterlyReportViewModel : PrepareReportViewModel<ZALDERIX.ReportGen.QuarterlyReport> {
        private RoundingMethod  _roundingMethod;
        private InvoiceDateMode _invoiceDateMode;
        private int             _civilPages;
        private int             _criminalPages;
        private DateTime?       _civilOrderDate;
        private DateTime?       _criminalOrderDate;
        private bool            _includeSavedInvoices;
        /// <summary>
        /// The Saved* fields are filled only by the load command, and RenderInternal reads them
        /// only while IncludeSavedInvoices is set.
        /// </summary>
        private int             _savedCivilPages;
        private int             _savedCriminalPages;
        private DateTime?       _savedCivilOrderDate;
        private DateTime?       _savedCriminalOrderDate;
        private bool            _fetchingSavedInvoices;

        private ReportServices                  Services             { get; }
        private DataContextBuilder              DataContextBuilder   { get; }
        private AuthorizationProfile            AuthorizationProfile { get; }
        public RoundingMethod RoundingMethod {
	        get => _roundingMethod; set => this.RaiseAndSetIfChanged(ref _roundingMethod, value);
        }
        public InvoiceDateMode InvoiceDateMode {
	        get => _invoiceDateMode; set => this.RaiseAndSetIfChanged(ref _invoiceDateMode, value);
        }
        public int CivilPages {
	        get => _civilPages; set => this.RaiseAndSetIfChanged(ref _civilPages, value);
        }
        public int CriminalPages {
	        get => _criminalPages; set => this.RaiseAndSetIfChanged(ref _criminalPages, value);
        }
        public DateTime? CivilOrderDate {
	        get => _civilOrderDate; set => this.RaiseAndSetIfChanged(ref _civilOrderDate, value);
        }
        public DateTime? CriminalOrderDate {
	        get => _criminalOrderDate; set => this.RaiseAndSetIfChanged(ref _criminalOrderDate, value);
        }
        public bool IncludeSavedInvoices {
	        get => _includeSavedInvoices; set => this.RaiseAndSetIfChanged(ref _includeSavedInvoices, value);
        }
        public int SavedCivilPages {
	        get => _savedCivilPages; set => this.RaiseAndSetIfChanged(ref _savedCivilPages, value);
        }
        public int SavedCriminalPages {
	        get => _savedCriminalPages; set => this.RaiseAndSetIfChanged(ref _savedCriminalPages, value);
        }
        public DateTime? SavedCivilOrderDate {
	        get => _savedCivilOrderDate; set => this.RaiseAndSetIfChanged(ref _savedCivilOrderDate, value);
        }
        public DateTime? SavedCriminalOrderDate {
	        get => _savedCriminalOrderDate; set => this.RaiseAndSetIfChanged(ref _savedCriminalOrderDate, value);
        }
        public bool FetchingSavedInvoices {
	        get => _fetchingSavedInvoices; private set => this.RaiseAndSetIfChanged(ref _fetchingSavedInvoices, value);
        }

        public PrepareQuarterlyReportViewModel(
             ReportServices                services
            ,DataContextBuilder            dataContextBuilder
            ,AuthorizationProfile            authorizationProfile)
	        : base(dataContextBuilder) {

	        Services             = services             ?? throw new ArgumentNullException(nameof(services));
	        DataContextBuilder   = dataContextBuilder   ?? throw new ArgumentNullException(nameof(dataContextBuilder));
	        AuthorizationProfile = authorizationProfile ?? throw new ArgumentNullException(nameof(authorizationProfile));

	        // Opens its own lease, reads the backlog from invoices and copies it into the four
	        // Saved* properties; the lease is disposed when the task ends.
	        var loadBacklogCommand = ReactiveCommand.CreateFromTask(async () => {
		        using var dataContextLease = DataContextBuilder.GetInstance();

		        var bl = await QuarterlyReportBuilder.GetBacklogFromInvoices(dataContextLease.DbContext);

		        SavedCivilPages      = bl.CivilPages;
		        SavedCivilOrderDate  = bl.CivilDate;
		        SavedCriminalPages   = bl.CriminalPages;
		        SavedCriminalOrderDate = bl.CriminalDate;
	        });

	        // False values, including the initial one, are filtered out. Each switch to true
	        // raises FetchingSavedInvoices, waits two seconds and then starts the load with
	        // Execute().Subscribe() without waiting for it. The next step clears the flag. Turning
	        // the option off leaves the Saved* values as they are.
	        this.WhenAnyValue(vm => vm.IncludeSavedInvoices)
		        .Where(x => x)
		        .Do(x => FetchingSavedInvoices = true)
		        .Delay(TimeSpan.FromSeconds(2))
		        .Do(x => loadBacklogCommand.Execute().Subscribe())
		        .Do(x => FetchingSavedInvoices = false)
		        .Subscribe();
        }

        /// <summary>
        /// ValueOrDefault turns a missing setting into the enum's default value, which passes
        /// through the same switch, and any value matching no arm falls back to Ceiling or
        /// Deliveries.
        /// </summary>
        public void LoadDefaults() {
	        using var dataContextLease = DataContextBuilder.GetInstance();

	        var qr = dataContextLease.RoamingContext.RoamingStore;

	        RoundingMethod = qr.Get(TimeRoundingMethod).ValueOrDefault() switch {
		        QuarterlyReportTimeRoundingMethod.Ceiling      => RoundingMethod.Ceiling,
		        QuarterlyReportTimeRoundingMethod.Floor   => RoundingMethod.Floor,
		        QuarterlyReportTimeRoundingMethod.Nearest => RoundingMethod.Nearest,
		        _                                => RoundingMethod.Ceiling
	        };

	        InvoiceDateMode = qr.Get(InvoiceDateSelection).ValueOrDefault() switch {
		        QuarterlyReportInvoiceDateSelection.DeliveryDate => InvoiceDateMode.Deliveries,
		        QuarterlyReportInvoiceDateSelection.OrderDate     => InvoiceDateMode.Orders,
		        _                         => InvoiceDateMode.Deliveries
	        };
        }

        protected override async Task RenderInternal(CancellationToken ct) {

	        ReportProgressViewModel.Status = StatusMessages.RunningQuery;

	        // This lease only writes settings and is disposed before the builder runs, and the
	        // values it sets are what LoadDefaults reads from the same keys.
	        using (var dataContextLease = DataContextBuilder.GetInstance()) {
		        var qr = dataContextLease.RoamingContext.RoamingStore;

		        // Reverses the mappings in LoadDefaults, with the same Ceiling and DeliveryDate
		        // fallbacks.
		        qr.Set(TimeRoundingMethod, RoundingMethod switch {
			        RoundingMethod.Ceiling       => QuarterlyReportTimeRoundingMethod.Ceiling,
			        RoundingMethod.Floor    => QuarterlyReportTimeRoundingMethod.Floor,
			        RoundingMethod.Nearest  => QuarterlyReportTimeRoundingMethod.Nearest,
			        _                => QuarterlyReportTimeRoundingMethod.Ceiling
		        });

		        qr.Set(InvoiceDateSelection, InvoiceDateMode switch {
			        InvoiceDateMode.Deliveries => QuarterlyReportInvoiceDateSelection.DeliveryDate,
			        InvoiceDateMode.Orders     => QuarterlyReportInvoiceDateSelection.OrderDate,
			        _                            => QuarterlyReportInvoiceDateSelection.DeliveryDate
		        });
	        }

	        // For example, 3 civil pages dated 2024-02-01 plus 7 saved civil pages dated
	        // 2024-01-20 give 10 pages dated 2024-01-20.
	        var bl = new Backlog(CivilPages, CivilOrderDate, CriminalPages, CriminalOrderDate);
	        if (IncludeSavedInvoices) {
		        bl += new Backlog(SavedCivilPages, SavedCivilOrderDate, SavedCriminalPages, SavedCriminalOrderDate);
	        }

	        using (var dataContextLease = DataContextBuilder.GetInstance()) {
		        // The builder receives the lease's DbContext, roaming data read at this moment,
		        // ToDate before FromDate, the slice selection, both options and the merged
		        // backlog.
		        Report = await new QuarterlyReportBuilder(Services, dataContextLease.DbContext,
				        AuthorizationProfile, dataContextLease.RoamingContext.TaxIdentifiers.Read(),
				        dataContextLease.RoamingContext.FederalDistrictInformation.Read(),
				        dataContextLease.RoamingContext.CertificationCollection.Read(),
				        RangeSelectorViewModel.ToDate, RangeSelectorViewModel.FromDate, RangeSelectorViewModel.Selection,
				        RoundingMethod, InvoiceDateMode, bl)
			        .Build(ct);
		        // Rendering stays inside the using block, so the lease is held through both Build
		        // and Render.
		        await Report.Render(ct);
	        }
        }
    }
}
