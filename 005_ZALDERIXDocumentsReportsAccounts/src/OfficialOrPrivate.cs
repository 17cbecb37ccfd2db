namespace ZALDERIX.Documents.Reports.AccountsReceivable.Revision201804.Domain;

/// <summary>
/// Which invoices the ledger lists: official (AO44, SF1034, CJA24), private, or both.
/// </summary>
public enum OfficialOrPrivate
{
    Official,
    Private,
    OfficialAndPrivate
}
