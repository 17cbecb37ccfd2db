/*
 * Immutable pair of current page and total pages carried by Report's RenderUpdated event.
 */
namespace ZALDERIX.ReportGen
{
   public struct ReportProgress
   {
      public int CurrentPage { get; }
      public int TotalPages { get; }

      public ReportProgress(int currentPage, int totalPages)
      {
         CurrentPage = currentPage;
         TotalPages = totalPages;
      }
   }
}
