/*
 * Lists the conditions for AO44, with None for no condition.
 */
namespace ZALDERIX.Domain.Models.Invoice
{
    public enum AO44ProvidedUnderConditionKind
    {
        None,
        NoChargeArraignmentPleaSentence,
        NoChargeJudicialOfficer,
        Appeal
    }
}
