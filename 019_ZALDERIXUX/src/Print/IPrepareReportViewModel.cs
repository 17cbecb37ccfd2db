/*
 * Declares the step where report preparation hands a prepared viewer model over to be opened.
 */
using System.Windows.Forms;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.UX.Print.ReportViewer.ViewModels;

namespace ZALDERIX.UX.Print
{
    public interface IPrepareReportViewModel
    {
        void OpenReportViewer(ReportViewerViewModel rvvm);
    }
}
