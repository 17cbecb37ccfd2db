/*
 * Immutable input bundle for preparing an SF1034 voucher, set once through an object initializer.
 */
using ZALDERIX.Data;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.Domain.Models.Settings;
using ZALDERIX.Domain.Models.Settings.Invoices;
namespace ZALDERIX.UX.Print.Invoices.SF1034.ViewModels;
/// <summary>
/// Every member is required and init-only, so leaving one out fails to compile and none can change
/// afterward.
/// </summary>
public sealed record PrepareSF1034VoucherOptions
{
    public required SF1034Voucher Voucher { get; init; }
    public required SF1034VoucherOptions Options { get; init; }
    public required TaxIdentifiers TaxIdentifiers { get; init; }
    public required FederalDistrictInformation FederalDistrictInformation { get; init; }
    public required DataContextBuilder DataContextBuilder { get; init; }
}
