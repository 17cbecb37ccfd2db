using System.Threading;
using System.Threading.Tasks;
using ZALDERIX.ReportGen.Templates.Invoice.CJA24;
using ZALDERIX.ReportGen.Templates.Invoice.CJA24.ViewModels;

namespace ZALDERIX.ReportGen
{
    /// <summary>
    /// Renders the CJA 24 Invoice. Doesn't support exporting to anything.
    /// </summary>
    public sealed class CJA24InvoiceReport : Report
    {
        #region Constructors

        /// <summary>
        /// Initializes a new <see cref="CJA24InvoiceReport"/>.
        /// </summary>
        /// <param name="services"><see cref="ReportServices"/>.</param>
        /// <param name="viewModel"><see cref="CJA24InvoiceViewModel"/>.</param>
        public CJA24InvoiceReport(ReportServices services, CJA24InvoiceViewModel viewModel) : base(services, string.Format("CJA24 Invoice {0}", viewModel.InvoiceNumber), viewModel)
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
            await AddPage<CJA24Invoice>(ViewModel, ct).ConfigureAwait(true);
        }

        #endregion
    }
}
