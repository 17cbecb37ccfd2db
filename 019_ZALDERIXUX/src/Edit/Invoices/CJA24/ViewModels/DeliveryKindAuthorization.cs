/*
 * Transcript delivery speeds a CJA24 authorization can name; Ordinary is the default.
 */
namespace ZALDERIX.UX.Edit.Invoices.CJA24.ViewModels
{
    public enum DeliveryKindAuthorization { Ordinary, Day14, Expedited, Day3, Daily, Hourly, RealtimeUnedited }
}
