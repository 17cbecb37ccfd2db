/*
 * Collects three extra income amounts from the user, runs the AO40B annual query for the selected
 * year, and turns the resulting domain report into the printable annual report. Each extra amount
 * is stored as Money in a value observable and shown to the UI as a decimal through a property
 * facade. RenderInternal reads the Money values, builds QueryOptions and awaits the query.
 * BuildMasterViewModel then copies the header, gross income, expense statement, depreciation
 * schedule and itemized expenses into report view models. Finally the report is registered with
 * the progress view model and rendered.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Reactive;
using System.Reactive.Linq;
using System.Windows;
using DynamicData;
using ZALDERIX.Data;
using ZALDERIX.Documents.Reports.AO40B.Revision201612.Domain;
using ZALDERIX.Documents.Reports.AO40B.Revision201612.Query;
using ZALDERIX.Domain;
using ZALDERIX.ReportGen;
using ZALDERIX.ReportGen.Templates.AnnualReport.ViewModels;
using ZALDERIX.UX.Print.ReportProgress.ViewModels;
using ZALDERIX.UX.FacadeConverters;
using ReactiveUI;
using ZALDERIX.Domain.Models;
using System.Reactive.Subjects;


namespace ZALDERIX.UX.Print.AnnualReport.ViewModels
{
    /// <summary>
    /// The base class supplies the range selector, the progress view model and the Report property
    /// that this class fills in during RenderInternal.
    /// </summary>
    public class PrepareAnnualReportViewModel : PrepareReportViewModel<ZALDERIX.ReportGen.AnnualReport>
    {

        #region Services

        // ReSharper disable once InconsistentNaming
        private DataContextBuilder DataContextBuilder { get; }

        // ReSharper disable once InconsistentNaming
        private ReportServices Services { get; }

        #endregion

        /// <summary>
        /// Decimal facades that back the three public properties, so UI edits travel through these
        /// facades rather than through plain fields.
        /// </summary>
        private readonly PropertyFacade<decimal> _additionalPrivateTranscript;
        private readonly PropertyFacade<decimal> _additionalAttendanceFees;
        private readonly PropertyFacade<decimal> _privateSalaryDividendsTrustFundsAndOther;

        /// <summary>
        /// Money holders for the extra amounts. They start at new Money(), and their Value, not the
        /// decimal properties, is what RenderInternal passes to the query.
        /// </summary>
        private readonly ValueObservable<Money> _additionalPrivateTranscriptValueObservable = new ValueObservable<Money>(new Money());
        private readonly ValueObservable<Money> _additionalAttendanceFeesValueObservable = new ValueObservable<Money>(new Money());
        private readonly ValueObservable<Money> _privateSalaryDividendsTrustFundsAndOtherValueObservable = new ValueObservable<Money>(new Money());

        public PrepareAnnualReportViewModel(ReportServices services, DataContextBuilder dataContextBuilder)
            : base(dataContextBuilder)
        {
            Services = services ?? throw new ArgumentNullException(nameof(services));
            DataContextBuilder = dataContextBuilder ?? throw new ArgumentNullException(nameof(dataContextBuilder));

            // The annual statement is queried by RangeSelectorViewModel.Year, so the selector
            // opens on yearly slicing.
            RangeSelectorViewModel.Selection = ZALDERIX.UX.Print.RangeSelector.ViewModels.TimeSliceMethod.Year;

            #region Observable properties

            // The facades must exist before the observables are bound to them below.
            _additionalPrivateTranscript = this.PropFacade(vm => vm.AdditionalPrivateTranscript);
            _additionalAttendanceFees = this.PropFacade(vm => vm.AdditionalAttendanceFees);
            _privateSalaryDividendsTrustFundsAndOther = this.PropFacade(vm => vm.PrivateSalaryDividendsTrustFundsAndOther);

            // Each Money observable is wrapped with ConvertTwoWay using
            // MoneyToDecimalFacadeConverter and bound to its facade, so the decimal property and
            // the stored Money are kept in step through that converter.
            _additionalPrivateTranscriptValueObservable
                .ConvertTwoWay(MoneyToDecimalFacadeConverter.Default)
                .ToProperty(this, _additionalPrivateTranscript);

            _additionalAttendanceFeesValueObservable
                .ConvertTwoWay(MoneyToDecimalFacadeConverter.Default)
                .ToProperty(this, _additionalAttendanceFees);

            _privateSalaryDividendsTrustFundsAndOtherValueObservable
                .ConvertTwoWay(MoneyToDecimalFacadeConverter.Default)
                .ToProperty(this, _privateSalaryDividendsTrustFundsAndOther);

            #endregion

        }

        #region Observable Properties

        /// <summary>
        /// Reads and writes go through the facade, and the Money value used by the query is reached
        /// only through the binding set up in the constructor.
        /// </summary>
        public decimal AdditionalPrivateTranscript
        {
            get => _additionalPrivateTranscript.Value;
            set => _additionalPrivateTranscript.Value = value;
        }

        public decimal AdditionalAttendanceFees
        {
            get => _additionalAttendanceFees.Value;
            set => _additionalAttendanceFees.Value = value;
        }

        public decimal PrivateSalaryDividendsTrustFundsAndOther
        {
            get => _privateSalaryDividendsTrustFundsAndOther.Value;
            set => _privateSalaryDividendsTrustFundsAndOther.Value = value;
        }

        #endregion

        /// <summary>
        /// Runs in a fixed order: set the query status, run the query, map the result, create the
        /// report, register it for progress, then render. The cancellation token is passed to both
        /// the query and the render.
        /// </summary>
        protected override async Task RenderInternal(CancellationToken ct)
        {

            // running queries
            ReportProgressViewModel.Status = StatusMessages.RunningQuery;

            var queryService = new AO40BReportQueryService(DataContextBuilder);

            // The three Money values are taken at this moment, so edits made after the query
            // starts do not change this run.
            var o = new QueryOptions(
                year: RangeSelectorViewModel.Year,
                additionalPrivateReceiptsForTranscripts: _additionalPrivateTranscriptValueObservable.Value,
                additionalPrivateAttendanceFees: _additionalAttendanceFeesValueObservable.Value,
                additionalPrivateSalaryDividendsTrustFundsAndOther: _privateSalaryDividendsTrustFundsAndOtherValueObservable.Value);

            // The report's pages are built on this (the UI) thread, so the continuation stays on it.
            var report = await queryService
                .GenerateReport(o, ct);

            var vm = BuildMasterViewModel(report);

            // creating report
            Report = new ZALDERIX.ReportGen.AnnualReport(Services, vm);

            // registering and rendering
            ReportProgressViewModel.RegisterReport(Report);
            await Report.Render(ct);

        }

        #region Convert Domain Objects To Report View Model

        /// <summary>
        /// Copies the domain report into report view models field by field. Each statement line
        /// keeps its official and private parts through ToStatementField, and the header values are
        /// passed through unchanged.
        /// </summary>
        private MasterViewModel BuildMasterViewModel(AO40BReport report)
        {

            var hvm = new StatementHeaderViewModel(
                nameOfReporter: report.Header.NameOfReporter,
                employeeId: report.Header.EmployeeId,
                district: report.Header.District,
                officialDutyStation: report.Header.OfficialDutyStation,
                calendarYear: report.Header.CalendarYear);

            var gvm = new GrossIncomeViewModel(
                receiptsForTranscripts: report.GrossIncomeStatement.ReceiptsForTranscripts.ToStatementField(),
                attendanceFees: report.GrossIncomeStatement.AttendanceFees.ToStatementField(),
                salaryDividendsTrustFundsAndOtherPrivate: report.GrossIncomeStatement.SalaryDividendsTrustFundsAndOtherPrivate.ToStatementField());

            var es = report.ExpenseStatement;

            var evm = new ExpensesViewModel(
                new ExpensesCompensationViewModel(
                    toSubForAbsence: es.CompensationToSubstituteForAbsence.ToStatementField(),
                    toSubForAssistance: es.CompensationToSubstituteForAssistance.ToStatementField(),
                    toNoteReaders: es.CompensationToNoteReaders.ToStatementField(),
                    toTranscribers: es.CompensationToTranscribers.ToStatementField(),
                    toTypists: es.CompensationToTypists.ToStatementField(),
                    toScopists: es.CompensationToScopists.ToStatementField(),
                    toOther: es.CompensationToOther.ToStatementField()),

                employersContributions: es.EmployerContributions.ToStatementField(),

                travel: new ExpensesTravelViewModel(
                    incidentToPrivateOrOfficial: es.TravelIncidentToPrivateReportingActivities.ToStatementField(),
                    bySubstituteAndOther: es.TravelBySubstituteAndOther.ToStatementField()),

                rent: new ExpensesRentViewModel(
                    forOfficeSpace: es.RentForOfficeSpace.ToStatementField(),
                    forCopyEquipment: es.RentForCopyEquipment.ToStatementField(),
                    forCatEquipment: es.RentForCatEquipment.ToStatementField(),
                    forOther: es.RentForOther.ToStatementField()),

                equipmentRepairsAndMaintenance: es.EquipmentRepairsAndMaintenance.ToStatementField(),

                communication: new ExpensesCommunicationViewModel(
                    postage: es.Postage.ToStatementField(),
                    telephone: es.Telephone.ToStatementField(),
                    other: es.OtherCommunications.ToStatementField()),

                suppliesAndMaterials: es.SuppliesAndMaterials.ToStatementField(),
                otherExpenses: es.OtherExpenses.ToStatementField(),
                depreciationOfEquipment: es.DepreciationOfEquipment.ToStatementField());

            var svm = new StatementViewModel(hvm, gvm, evm);

            // Depreciation amounts are converted to decimal with explicit casts, and the schedule
            // is stamped with DateTime.Now, the time of rendering, not the report year.
            var dvm = new DepreciationScheduleViewModel(
                itemViewModels: report.DepreciationSchedule.Items.Select(i => new DepreciationItemViewModel(
                    description: i.Description,
                    dateAcquired: i.DateAcquired.ToDateTime(),
                    costOrOtherBasis: (decimal)i.CostOrOtherBasis,
                    previousDepreciation: (decimal)i.PreviousDepreciation,
                    methodOfComputation: i.MethodOfComputation,
                    lifeOrRate: i.LifeOrRate,
                    depreciationForThisYear: (decimal)i.DepreciationForThisYear
                    )),
                date: DateTime.Now);

            // This Select is lazy, so the item view models are built only when MasterViewModel
            // enumerates the sequence, and built again on each further enumeration.
            var itemizedViewModels = report.ItemizedExpenseSchedule.Items.Select(i => new ExpenseItemViewModel(
                date: i.Date.ToDateTime(),
                description: i.Description,
                officialAmount: (decimal)i.OfficialAmount,
                privateAmount: (decimal)i.PrivateAmount));

            var mvm = new MasterViewModel(
                    statementViewModel: svm,
                    depreciationScheduleViewModel: dvm,
                    expenses: itemizedViewModels);

            return mvm;

        }

    }

    /// <summary>
    /// Holds the conversion from a domain statement line to a report field.
    /// </summary>
    static class AO40BReportExtensions
    {
        /// <summary>
        /// Keeps the official and private halves separate. For example, an item with Official 120
        /// and Private 30 becomes StatementField(120, 30).
        /// </summary>
        public static StatementField ToStatementField(this StatementItem item)
            => new StatementField((decimal)item.Official, (decimal)item.Private);

    }

    #endregion
}
