using System.Threading;
using System.Threading.Tasks;
using ZALDERIX.ReportGen.Templates.Invoice;
using ZALDERIX.ReportGen.Templates.Invoice.ViewModels;

namespace ZALDERIX.ReportGen
{
    /// <summary>
    /// Renders the attorney receipt. Doesn't support exporting to anything.
    /// </summary>
    public sealed class AttorneyReceiptReport : Report
    {
        #region Constructors

        /// <summary>
        /// Initializes a new <see cref="AttorneyReceiptReport"/>.
        /// </summary>
        /// <param name="services"><see cref="ReportServices"/>.</param>
        /// <param name="viewModel"><see cref="ReceiptViewModel"/>.</param>
        public AttorneyReceiptReport(ReportServices services, ReceiptViewModel viewModel) : base(services, string.Format("Attorney Receipt {0}", viewModel?.InvoiceDataModel?.InvoiceNo), viewModel)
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
            await AddPage<AttorneyReceipt>(ViewModel, ct).ConfigureAwait(true);
        }

        #endregion
    }
}
