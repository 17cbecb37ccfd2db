/*
 * Prepares an SF1034 voucher report. The address kind is seeded from the stored options. At render
 * time the payee info is picked from the office the voucher was provided to, the contact is read
 * inside a data-context lease, and the EIN and federal district information are passed along to
 * the voucher view model.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using ReactiveUI;
using ZALDERIX.Data;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.Domain.Models.Settings.Invoices;
using ZALDERIX.ReportGen;
using ZALDERIX.ReportGen.Templates.Invoice.SF1034.ViewModels;

using System.Reactive;
using ZALDERIX.Domain.Models.Settings;

namespace ZALDERIX.UX.Print.Invoices.SF1034.ViewModels
{
  public class PrepareSF1034VoucherViewModel : PrepareReportViewModel<SF1034VoucherReport>
  {

    private ReportServices Services { get; }

    private PrepareSF1034VoucherOptions Options { get; }

    private AddressKind _addressKind;
    public AddressKind AddressKind
    {
      get => _addressKind;
      set => this.RaiseAndSetIfChanged(ref _addressKind, value);
    }

    public PrepareSF1034VoucherViewModel(ReportServices services, PrepareSF1034VoucherOptions options)
      : base((options ?? throw new ArgumentNullException(nameof(options))).DataContextBuilder)
    {
      Services = services ?? throw new ArgumentNullException(nameof(services));
      Options = options;
      AddressKind = options.Options.AddressKind.Value;
    }

    protected override async Task RenderInternal(CancellationToken ct)
    {

      SF1034AttorneyPayeeInfo payeeInfo;
      // Attorney selects the attorney payee info, and every other office kind gets the defender
      // payee info.
      if (Options.Voucher.Info.ProvidedToOfficeKind.Value == ProvidedToOfficeKind.Attorney)
      {
        payeeInfo = Options.Options.AttorneyPayeeInfo;
      }
      else
      {
        payeeInfo = Options.Options.DefenderPayeeInfo;
      }

      SF1034VoucherViewModel viewModel;
      // The lease spans only the contact lookup and is disposed before the report renders.
      using (var lease = Options.DataContextBuilder.GetInstance())
      {
        viewModel = new SF1034VoucherViewModel(Options.Voucher, Common.GetContactFromAddressKind(lease.RoamingContext, AddressKind), Options.TaxIdentifiers.EIN.Value, payeeInfo, Options.FederalDistrictInformation);
      }

      Report = new SF1034VoucherReport(Services, viewModel);
      await Report.Render(ct);
    }
  }
}
