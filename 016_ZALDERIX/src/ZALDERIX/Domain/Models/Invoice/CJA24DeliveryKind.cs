/*
 * Lists the CJA24 delivery kinds, from Day14 through Realtime.
 */
namespace ZALDERIX.Domain.Models.Invoice
{
    public enum CJA24DeliveryKind
    {
        Day14,
        Expedited,
        Day3,
        Daily,
        Hourly,
        Realtime
    }
}
