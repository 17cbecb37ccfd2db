/*
 * Conditions under which an AO44 transcript was provided, with None as the default.
 */
namespace ZALDERIX.UX.Edit.Invoices.AO44.ViewModels
{
    public enum ProvidedUnderConditionKind { None, Appeal, NoChargeJudicialOfficer, NoChargeArraignmentPleaSentence }
}
