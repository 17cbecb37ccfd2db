/*
 * Invoice report named after the view model's invoice number, rendering one PrivateInvoice page
 * bound to that view model.
 */
using System.Threading;
using System.Threading.Tasks;
using ZALDERIX.ReportGen.Templates.Invoice.Private;
using ZALDERIX.ReportGen.Templates.Invoice.Private.ViewModels;

namespace ZALDERIX.ReportGen;

public sealed class PrivateInvoiceReport : Report
{
   /// <summary>
   /// With a null view model the name is "Invoice " trimmed to "Invoice".
   /// </summary>
   public PrivateInvoiceReport(ReportServices services, PrivateInvoiceViewModel viewModel)
      : base(services, $"Invoice {viewModel?.InvoiceNumber}".Trim(), viewModel)
   {
   }

   protected override async Task RenderInternal(CancellationToken ct)
   {
      await AddPage<PrivateInvoice>(ViewModel, ct).ConfigureAwait(true);
   }
}
