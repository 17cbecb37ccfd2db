/*
 * Offense categories under which a CJA24 voucher can be paid.
 */
namespace ZALDERIX.UX.Edit.Invoices.CJA24.ViewModels
{
    public enum PaymentCategory { Felony, Misdemeanor, Appeal, PettyOffense, Other }
}
