using System.Threading;
using System.Threading.Tasks;
using ZALDERIX.Documentation;

namespace ZALDERIX.ReportGen;

public sealed class QuarterlyReport : Report, IGetDocumentation
{
   protected override async Task RenderInternal(CancellationToken ct)
   {
      await AddPage<Templates.QuarterlyReport.QuarterlyReport>(ViewModel, ct).ConfigureAwait(false);
   }

   string IGetDocumentation.GetArticleId()
   {
      return KnownArticles.ArticleReportsAO40A;
   }
}
