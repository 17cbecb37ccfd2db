/*
 * Lets the user pick an address kind and hide the phone, email or tax ID, then renders a private
 * invoice. The address kind chooses both the contact and the tax identifier. Personal gives the
 * personal contact with the SSN, and any other kind gives the business contact with the EIN. No
 * lease is opened, because the contacts and identifiers come ready-made from the options object.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using ReactiveUI;
using ZALDERIX.Data;
using ZALDERIX.Domain.Models.Invoice.Private;
using ZALDERIX.Domain.Models.Settings;
using ZALDERIX.Domain.Models.Settings.Invoices;
using ZALDERIX.ReportGen;
using ZALDERIX.ReportGen.Templates.Invoice.Private.ViewModels;


namespace ZALDERIX.UX.Print.Invoices.Private.ViewModels
{
  public sealed class PreparePrivateInvoiceViewModel : PrepareReportViewModel<PrivateInvoiceReport>
  {

    private ReportServices Services { get; }

    private PreparePrivateInvoiceOptions Options { get; }

    private AddressKind _addressKind;
    public AddressKind AddressKind
    {
      get => _addressKind;
      set => this.RaiseAndSetIfChanged(ref _addressKind, value);
    }

    private bool _omitTaxId;
    public bool OmitTaxId
    {
      get => _omitTaxId;
      set => this.RaiseAndSetIfChanged(ref _omitTaxId, value);
    }

    private bool _omitPhone;
    public bool OmitPhone
    {
      get => _omitPhone;
      set => this.RaiseAndSetIfChanged(ref _omitPhone, value);
    }

    private bool _omitEmail;
    public bool OmitEmail
    {
      get => _omitEmail;
      set => this.RaiseAndSetIfChanged(ref _omitEmail, value);
    }

    public PreparePrivateInvoiceViewModel(ReportServices services, PreparePrivateInvoiceOptions options)
      : base((options ?? throw new ArgumentNullException(nameof(options))).DataContextBuilder)
    {
      Services = services ?? throw new ArgumentNullException(nameof(services));
      Options = options;
      // Only the address kind is seeded; the three omit flags start as false, so phone, email and
      // tax ID are shown by default.
      AddressKind = options.DefaultPrivateInvoiceOptions.AddressKind.Value;
    }

    protected override async Task RenderInternal(CancellationToken ct)
    {

      var viewModel = new PrivateInvoiceViewModel(
        Options.Invoice,
        AddressKind == AddressKind.Personal ? Options.PersonalContact : Options.BusinessContact,
        AddressKind == AddressKind.Personal ? Options.TaxIdentifiers.SSN.Value : Options.TaxIdentifiers.EIN.Value,
        OmitPhone,
        OmitEmail,
        OmitTaxId
      );

      Report = new PrivateInvoiceReport(Services, viewModel);
      await Report.Render(ct);
    }
  }
}
