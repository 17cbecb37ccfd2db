/*
 * Builds a leave report for the range selected in the range selector. It queries Days whose entry
 * date falls within that range, orders them by date and converts each to a domain model with an
 * empty hearing list. The report is registered with the progress view model and then rendered.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Microsoft.EntityFrameworkCore;

using ReactiveUI;

using ZALDERIX.Data;
using ZALDERIX.Domain;
using ZALDERIX.Domain.Models.Attendance;
using ZALDERIX.ReportGen;

using static ZALDERIX.Domain.Models.DateOnly;

namespace ZALDERIX.UX.Print.LeaveReport.ViewModels
{
  public class PrepareLeaveReportViewModel : PrepareReportViewModel<LeaveReportReport>
  {

    private DataContextBuilder DataContextBuilder { get; }

    private ReportServices Services { get; }

    public PrepareLeaveReportViewModel(DataContextBuilder dataContextBuilder, ReportServices services)
      : base(dataContextBuilder)
    {
      DataContextBuilder = dataContextBuilder ?? throw new ArgumentNullException(nameof(dataContextBuilder));
      Services = services ?? throw new ArgumentNullException(nameof(services));
    }

    protected override async Task RenderInternal(CancellationToken ct)
    {

      // The using declaration keeps the lease, and its database context, open until rendering
      // finishes.
      using var lease = DataContextBuilder.GetInstance();

      ReportProgressViewModel.Status = ReportProgress.ViewModels.StatusMessages.RunningQuery;

      // Both bounds are inclusive. The conversion to domain models runs in memory after
      // ToListAsync and is deferred until the report enumerates the days, which still happens
      // inside the lease.
      var days = (await lease.DbContext.Days
        .Where(d => d.EntryDate >= DateOnly.FromDateTime(RangeSelectorViewModel.FromDate) && d.EntryDate <= DateOnly.FromDateTime(RangeSelectorViewModel.ToDate))
        .OrderBy(d => d.EntryDate)
        .ToListAsync(ct))
        .Select(d => d.ToDomainModel(ObservableList.Empty<Hearing>()));

      Report = new LeaveReportReport(Services, days, RangeSelectorViewModel.FromDate, RangeSelectorViewModel.ToDate);

      // Registered before Render so the progress view can follow rendering from the start.
      ReportProgressViewModel.RegisterReport(Report);

      await Report.Render(ct);
    }
  }
}
