using System.Threading;
using System.Threading.Tasks;
using ZALDERIX.ReportGen.Templates.Invoice;
using ZALDERIX.ReportGen.Templates.Invoice.ViewModels;

namespace ZALDERIX.ReportGen
{
    /// <summary>
    /// Renders the clerk receipt. Doesn't support exporting to anything.
    /// </summary>
    public sealed class ClerkReceiptReport : Report
    {
        #region Constructors

        /// <summary>
        /// Initializes a new <see cref="ClerkReceiptReport"/>.
        /// </summary>
        /// <param name="services"><see cref="ReportServices"/>.</param>
        /// <param name="viewModel"><see cref="ReceiptViewModel"/>.</param>
        public ClerkReceiptReport(ReportServices services, ReceiptViewModel viewModel) : base(services, string.Format("Clerk Receipt {0}", viewModel?.InvoiceDataModel?.InvoiceNo), viewModel)
        {
        }

        #endregion

        #region Base class overrides

        /// <summary>
        /// Renders the report pages.
        /// </summary>
        /// <param name="ct"><see cref="CancellationToken"/>.</param>
        protected override async Task RenderInternal(CancellationToken ct)
        {
            await AddPage<ClerkReceipt>(ViewModel, ct).ConfigureAwait(true);
        }

        #endregion
    }
}
