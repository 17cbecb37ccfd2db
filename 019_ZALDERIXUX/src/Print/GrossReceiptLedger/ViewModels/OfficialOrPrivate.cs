/*
 * Receipt ledger scope; this type is separate from the receivable ledger's enum of the same name.
 */
namespace ZALDERIX.UX.Print.GrossReceiptLedger.ViewModels
{
    public enum OfficialOrPrivate { Official, Private, OfficialAndPrivate }
}
