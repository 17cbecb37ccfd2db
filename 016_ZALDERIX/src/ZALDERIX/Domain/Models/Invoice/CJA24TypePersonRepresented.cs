/*
 * Lists the kinds of person represented for CJA24.
 */
namespace ZALDERIX.Domain.Models.Invoice
{
    public enum CJA24TypePersonRepresented
    {
        AdultDefendant,
        JuvenileDefendant,
        Appellant,
        Appellee,
        Other
    }
}
