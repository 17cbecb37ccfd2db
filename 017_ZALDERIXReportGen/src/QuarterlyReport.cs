/*
 * Report with one QuarterlyReport template page bound to its view model, named with the quarter's
 * start and end dates as MM-dd-yyyy. It reports a fixed article id for documentation lookup.
 */
using System.Threading;
using System.Threading.Tasks;
using ZALDERIX.Documentation;
using ZALDERIX.ReportGen.Templates.QuarterlyReport.ViewModels;

namespace ZALDERIX.ReportGen;

public sealed class QuarterlyReport : Report, IGetDocumentation
{
   /// <summary>
   /// A null view model makes both dates format as empty text.
   /// </summary>
   public QuarterlyReport(ReportServices services, MasterViewModel viewModel)
      : base(services, $"Quarterly Report {viewModel?.InfoViewModel.StartOfQuarter:MM-dd-yyyy} to {viewModel?.InfoViewModel.EndOfQuarter:MM-dd-yyyy}", viewModel)
   {
   }

   protected override async Task RenderInternal(CancellationToken ct)
   {
      await AddPage<Templates.QuarterlyReport.QuarterlyReport>(ViewModel, ct).ConfigureAwait(false);
   }

   string IGetDocumentation.GetArticleId()
   {
      return KnownArticles.ArticleReportsAO40A;
   }
}
