/*
 * Which receivables the ledger covers: official, private, or both combined.
 */
namespace ZALDERIX.UX.Print.AccountsReceivableLedger.ViewModels
{
    public enum OfficialOrPrivate { Official, Private, OfficialAndPrivate }
}
