using System.Threading;
using System.Threading.Tasks;
using ZALDERIX.ReportGen.Templates.Invoice.AO44;
using ZALDERIX.ReportGen.Templates.Invoice.AO44.ViewModels;

namespace ZALDERIX.ReportGen
{
    /// <summary>
    /// Renders the AO 44 Invoice. Doesn't support exporting to anything.
    /// </summary>
    public sealed class AO44InvoiceReport : Report
    {
        #region Constructors

        /// <summary>
        /// Initializes a new <see cref="AO44InvoiceReport"/>.
        /// </summary>
        /// <param name="services"><see cref="ReportServices"/>.</param>
        /// <param name="viewModel"><see cref="AO44InvoiceViewModel"/>.</param>
        public AO44InvoiceReport(ReportServices services, AO44InvoiceViewModel viewModel) : base(services, string.Format("AO44 Invoice {0}", viewModel.InvoiceNumber).Trim(), viewModel)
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
            await AddPage<AO44Invoice>(ViewModel, ct).ConfigureAwait(true);
        }

        #endregion
    }
}
