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

    protected override async Task RenderInternal(CancellationToken ct)
    {

      Domain.Models.Settings.Invoices.SF1034PayeeInfo payeeInfo;
      if (Options.Voucher.Info.ProvidedToOfficeKind.Value == ProvidedToOfficeKind.Attorney)
      {
        payeeInfo = Options.Options.AttorneyPayeeInfo;
      }
      else
      {
        payeeInfo = Options.Options.DefenderPayeeInfo;
      }

      SF1034VoucherViewModel viewModel;
      using (var lease = Options.DataContextBuilder.GetInstance())
      {
        viewModel = new SF1034VoucherViewModel(Options.Voucher, Common.GetContactFromAddressKind(lease.RoamingContext, AddressKind), Options.TaxIdentifiers.EIN.Value, payeeInfo, Options.FederalDistrictInformation);
      }

      Report = new SF1034VoucherReport(Services, viewModel);
      await Report.Render(ct);
    }
  }
}
