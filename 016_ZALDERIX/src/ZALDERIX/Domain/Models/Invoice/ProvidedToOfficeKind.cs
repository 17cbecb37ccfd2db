/*
 * Names the two office kinds an SF1034 invoice records; Attorney is the default there.
 */
namespace ZALDERIX.Domain.Models.Invoice
{
    public enum ProvidedToOfficeKind
    {
        Attorney,
        Defender
    }
}
