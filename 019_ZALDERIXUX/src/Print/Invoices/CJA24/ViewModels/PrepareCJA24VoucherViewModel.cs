/*
 * Prepares a CJA24 invoice report from stored invoice settings. The constructor copies the address
 * kind, signature text and signature date kind into bindable properties. RenderInternal first
 * writes the signature choices back into the shared option objects. It then builds the invoice
 * view model inside a data-context lease, where the contact is resolved through
 * Common.GetContactFromAddressKind, and renders the report.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using ReactiveUI;
using ZALDERIX.Data;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.Domain.Models.Settings;
using ZALDERIX.Domain.Models.Settings.Invoices;
using ZALDERIX.ReportGen;
using ZALDERIX.ReportGen.Templates.Invoice.CJA24.ViewModels;


namespace ZALDERIX.UX.Print.Invoices.CJA24.ViewModels
{
  public class PrepareCJA24VoucherViewModel : PrepareReportViewModel<CJA24InvoiceReport>
  {

    private ReportServices Services { get; }

    private PrepareCJA24VoucherOptions Options { get; }

    private AddressKind _addressKind;
    public AddressKind AddressKind
    {
      get => _addressKind;
      set => this.RaiseAndSetIfChanged(ref _addressKind, value);
    }

    private bool _useSignature;
    public bool UseSignature
    {
      get => _useSignature;
      set => this.RaiseAndSetIfChanged(ref _useSignature, value);
    }

    private string _signature;
    public string Signature
    {
      get => _signature;
      set => this.RaiseAndSetIfChanged(ref _signature, value);
    }

    private SignatureDateKind _invoiceSignatureDate;
    public SignatureDateKind InvoiceSignatureDate
    {
      get => _invoiceSignatureDate;
      set => this.RaiseAndSetIfChanged(ref _invoiceSignatureDate, value);
    }

    public PrepareCJA24VoucherViewModel(ReportServices services, PrepareCJA24VoucherOptions options)
      : base((options ?? throw new ArgumentNullException(nameof(options))).DataContextBuilder)
    {
      Services = services ?? throw new ArgumentNullException(nameof(services));
      Options = options;

      var signatureOptions = options.InvoiceOptions.SignatureOptions;
      AddressKind = options.InvoiceOptions.AddressKind.Value;
      Signature = signatureOptions.Signature.Value;
      // The signature checkbox starts ticked only when a non-empty signature was stored, so an
      // empty stored value begins unticked.
      UseSignature = !string.IsNullOrEmpty(Signature);
      InvoiceSignatureDate = signatureOptions.SignatureDateKind.Value;
    }

    protected override async Task RenderInternal(CancellationToken ct)
    {

      // This writes into the shared options before they go to the view model below, so the report
      // sees the user's choice. With UseSignature false and Signature "Jane", the stored signature
      // becomes empty and the date kind becomes None. A ticked box with a null Signature stores an
      // empty string.
      Options.InvoiceOptions.SignatureOptions.Signature.Value = UseSignature ? Signature ?? string.Empty : string.Empty;
      Options.InvoiceOptions.SignatureOptions.SignatureDateKind.Value = UseSignature ? InvoiceSignatureDate : SignatureDateKind.None;

      CJA24InvoiceViewModel viewModel;
      // The lease only covers reading the contact and the two stores, and is disposed before
      // rendering starts.
      using (var lease = Options.DataContextBuilder.GetInstance())
      {
        viewModel = new CJA24InvoiceViewModel(
          Options.Voucher,
          Common.GetContactFromAddressKind(lease.RoamingContext, AddressKind),
          Options.InvoiceOptions,
          Options.TaxIdentifierStore.Read(),
          Options.FederalDistrictInformationStore.Read(),
          false,
          false,
          false
        );
      }

      Report = new CJA24InvoiceReport(Services, viewModel);
      await Report.Render(ct);
    }
  }
}
