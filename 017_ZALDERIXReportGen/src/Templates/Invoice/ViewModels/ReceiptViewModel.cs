using System;
using ZALDERIX.Data.Tables.Invoice;
using ZALDERIX.Domain;
using ZALDERIX.Domain.Models;
using ZALDERIX.Domain.Models.Settings;

namespace ZALDERIX.ReportGen.Templates.Invoice.ViewModels
{
    public class ReceiptViewModel
    {
        public Data.Tables.Invoice.Invoice InvoiceDataModel { get; }

        public ReceiptViewModel(ZALDERIX.Data.Tables.Invoice.Invoice invoiceDataModel, Display display, FederalDistrictInformation federalDistrictInformation)
        {
            if (display == null) throw new ArgumentNullException(nameof(display));
            if (federalDistrictInformation == null) throw new ArgumentNullException(nameof(federalDistrictInformation));

            InvoiceDataModel = invoiceDataModel ?? throw new ArgumentNullException(nameof(invoiceDataModel));
            var client = InvoiceDataModel.Client?.ToDomainModel();

            UserName = display.DisplayName.Value;
            DistrictName = federalDistrictInformation.DutyDistrict.AsNullable()?.FormalName?.ToUpperInvariant();
            ClientName = client?.Name.ToString();
            FirmName = client?.FirmName;
        }

        public bool IsCivil => InvoiceDataModel.CriminalCivil == CriminalCivilEnum.Civil;

        public bool IsCriminal => InvoiceDataModel.CriminalCivil == CriminalCivilEnum.Criminal;

        public string DistrictName { get; }
        public string UserName { get; }
        public string ClientName { get; }
        public string FirmName { get; }
    }
}
