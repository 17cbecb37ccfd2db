/*
 * Lists the CJA24 payment categories, with Other as the fallback.
 */
namespace ZALDERIX.Domain.Models.Invoice
{
    public enum CJA24PaymentCategory
    {
        Felony,
        Misdemeanor,
        Appeal,
        PettyOffense,
        Other
    }
}
