using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using ZALDERIX.ReportGen.Templates.Invoice.SF1034;
using ZALDERIX.ReportGen.Templates.Invoice.SF1034.ViewModels;

namespace ZALDERIX.ReportGen
{
    /// <summary>
    /// For generating an SF-1034 Voucher.
    /// </summary>
    /// <seealso href="https://www.gsa.gov/cdnstatic/SF1034.pdf" />
    /// <seealso cref="ZALDERIX.ReportGen.Report" />
    public sealed class SF1034VoucherReport : Report
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SF1034VoucherReport"/> class.
        /// </summary>
        /// <param name="services">The report services.</param>
        /// <param name="viewModel">The view model.</param>
        public SF1034VoucherReport(ReportServices services, SF1034VoucherViewModel viewModel)
            : base(services, string.Format("SF1034 Voucher {0}", viewModel?.VoucherNumber).Trim(), viewModel)
        {
        }

        /// <summary>
        /// Generates the contents of the report; it is the derived-type's responsibility
        /// to implement this method to render the report.
        /// </summary>
        /// <param name="ct">A cancellation token.</param>
        /// <returns></returns>
        protected override async Task RenderInternal(CancellationToken ct)
        {
            await AddPage<SF1034Voucher>(ViewModel, ct).ConfigureAwait(continueOnCapturedContext: true);
        }
    }
}
