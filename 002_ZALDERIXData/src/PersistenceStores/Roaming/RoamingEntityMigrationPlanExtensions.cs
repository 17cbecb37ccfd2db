/*
 * Converts nullable V2 invoice enum values into the matching RoamingOptions.Invoice enum types
 * during the roaming store migration. Each overload matches members by name rather than by
 * underlying number, passes null through as null, and throws EnumCaseNotImplementedException for
 * any value outside its listed members. The overload is picked from the V2 enum type of the
 * receiver, so a call site can pass a null-conditional result directly.
 */
using ZALDERIX.Data.Settings.Roaming.V2.Invoices;
using ZALDERIX.Domain;

namespace ZALDERIX.Data.PersistenceStores.Roaming
{
    public static class RoamingEntityMigrationPlanExtensions
    {
        /// <summary>
        /// For example, V2 Nearest becomes RoamingOptions Nearest. An undefined value, such as an
        /// integer cast to the enum, falls to the discard arm and throws.
        /// </summary>
        public static RoamingOptions.Invoice.TaxRoundingMethod? UpgradeFromV2(this TaxRoundingMethod? x) => x switch
        {
            null => null,
            TaxRoundingMethod.Up => RoamingOptions.Invoice.TaxRoundingMethod.Up,
            TaxRoundingMethod.Down => RoamingOptions.Invoice.TaxRoundingMethod.Down,
            TaxRoundingMethod.Nearest => RoamingOptions.Invoice.TaxRoundingMethod.Nearest,
            _ => throw new EnumCaseNotImplementedException(x)
        };

        /// <summary>
        /// Only Personal and Business are mapped; any other value reaches the discard arm and
        /// throws.
        /// </summary>
        public static RoamingOptions.Invoice.AddressKind? UpgradeFromV2(this AddressKind? x) => x switch
        {
            null => null,
            AddressKind.Personal => RoamingOptions.Invoice.AddressKind.Personal,
            AddressKind.Business => RoamingOptions.Invoice.AddressKind.Business,
            _ => throw new EnumCaseNotImplementedException(x)
        };

        public static RoamingOptions.Invoice.SignatureDateKind? UpgradeFromV2(this SignatureDateKind? x) => x switch
        {
            null => null,
            SignatureDateKind.None => RoamingOptions.Invoice.SignatureDateKind.None,
            SignatureDateKind.Today => RoamingOptions.Invoice.SignatureDateKind.Today,
            SignatureDateKind.Entry => RoamingOptions.Invoice.SignatureDateKind.Entry,
            _ => throw new EnumCaseNotImplementedException(x)
        };

        public static RoamingOptions.Invoice.CaseKind? UpgradeFromV2(this CaseKind? x) => x switch
        {
            null => null,
            CaseKind.Criminal => RoamingOptions.Invoice.CaseKind.Criminal,
            CaseKind.Civil => RoamingOptions.Invoice.CaseKind.Civil,
            _ => throw new EnumCaseNotImplementedException(x)
        };

        /// <summary>
        /// AO44 has three tax id kinds, and they map only into the AO44-specific target type.
        /// </summary>
        public static RoamingOptions.Invoice.AO44.AO44TaxIdKind? UpgradeFromV2(this AO44TaxIdKind? x) => x switch
        {
            null => null,
            AO44TaxIdKind.None => RoamingOptions.Invoice.AO44.AO44TaxIdKind.None,
            AO44TaxIdKind.SSN => RoamingOptions.Invoice.AO44.AO44TaxIdKind.SSN,
            AO44TaxIdKind.EIN => RoamingOptions.Invoice.AO44.AO44TaxIdKind.EIN,
            _ => throw new EnumCaseNotImplementedException(x)
        };

        /// <summary>
        /// CJA24 has four tax id kinds, adding AOEmployeeId, and maps into its own target type, so
        /// one form's kind cannot be stored under the other form's key.
        /// </summary>
        public static RoamingOptions.Invoice.CJA24.CJA24TaxIdKind? UpgradeFromV2(this CJA24TaxIdKind? x) => x switch
        {
            null => null,
            CJA24TaxIdKind.None => RoamingOptions.Invoice.CJA24.CJA24TaxIdKind.None,
            CJA24TaxIdKind.AOEmployeeId => RoamingOptions.Invoice.CJA24.CJA24TaxIdKind.AOEmployeeId,
            CJA24TaxIdKind.SSN => RoamingOptions.Invoice.CJA24.CJA24TaxIdKind.SSN,
            CJA24TaxIdKind.EIN => RoamingOptions.Invoice.CJA24.CJA24TaxIdKind.EIN,
            _ => throw new EnumCaseNotImplementedException(x)
        };
    }
}
