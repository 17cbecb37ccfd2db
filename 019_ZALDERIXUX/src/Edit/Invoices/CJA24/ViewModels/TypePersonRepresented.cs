/*
 * Kinds of person represented that a CJA24 voucher can record.
 */
namespace ZALDERIX.UX.Edit.Invoices.CJA24.ViewModels
{
    public enum TypePersonRepresented { AdultDefendant, JuvenileDefendant, Appellant, Appellee, Other }
}
