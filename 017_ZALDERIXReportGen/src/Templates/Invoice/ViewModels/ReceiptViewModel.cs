/*
 * Wraps an invoice data record for a receipt template. It keeps the record itself and computes
 * four display strings once in the constructor: the user's display name, the upper-cased district
 * formal name, the client name and the firm name. IsCivil and IsCriminal are read from the record
 * on each access.
 */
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

        public ReceiptViewModel(ZALDERIX.Data.Tables.Invoice.Invoice invoice, Display personalDisplayPreferences, FederalDistrictInformation federalDistrictInformation)
        {
            if (personalDisplayPreferences == null) throw new ArgumentNullException(nameof(personalDisplayPreferences));
            if (federalDistrictInformation == null) throw new ArgumentNullException(nameof(federalDistrictInformation));

            InvoiceDataModel = invoice ?? throw new ArgumentNullException(nameof(invoice));
            var client = InvoiceDataModel.InvoiceClient;

            UserName = personalDisplayPreferences.DisplayName.Value;
            // DistrictName is null when there is no duty district or it has no formal name.
            // Otherwise it is upper-cased with invariant culture rules.
            DistrictName = federalDistrictInformation.DutyDistrict.AsNullable()?.FormalName?.ToUpperInvariant();
            // When the invoice has no client, ClientName and FirmName are both null.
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
