/*
 * Converts the settings TaxRoundingMethod to and from the domain TaxRoundingMethod, pairing
 * Nearest, Up and Down by name. The domain namespace is imported, so the domain type is written in
 * full to keep the two apart.
 */
using ZALDERIX.Domain.Models.Settings.Invoices;

namespace ZALDERIX.Data.Settings.Roaming.V2.Invoices;

public static class TaxRoundingMethodExtensions
{
    public static ZALDERIX.Domain.Models.Settings.Invoices.TaxRoundingMethod ToDomain(
        this TaxRoundingMethod taxRoundingMethod)
    {
        // Any other value throws NotImplementedException; AO44InvoiceOptions.UpgradeFromV1 always
        // starts with Nearest, so upgraded files convert.
        return taxRoundingMethod switch
        {
            TaxRoundingMethod.Nearest => ZALDERIX.Domain.Models.Settings.Invoices.TaxRoundingMethod.Nearest,
            TaxRoundingMethod.Up => ZALDERIX.Domain.Models.Settings.Invoices.TaxRoundingMethod.Up,
            TaxRoundingMethod.Down => ZALDERIX.Domain.Models.Settings.Invoices.TaxRoundingMethod.Down,
            _ => throw new System.NotImplementedException()
        };
    }

    public static TaxRoundingMethod FromDomain(
        this ZALDERIX.Domain.Models.Settings.Invoices.TaxRoundingMethod taxRoundingMethod)
    {
        return taxRoundingMethod switch
        {
            ZALDERIX.Domain.Models.Settings.Invoices.TaxRoundingMethod.Nearest => TaxRoundingMethod.Nearest,
            ZALDERIX.Domain.Models.Settings.Invoices.TaxRoundingMethod.Up => TaxRoundingMethod.Up,
            ZALDERIX.Domain.Models.Settings.Invoices.TaxRoundingMethod.Down => TaxRoundingMethod.Down,
            _ => throw new System.NotImplementedException()
        };
    }
}
