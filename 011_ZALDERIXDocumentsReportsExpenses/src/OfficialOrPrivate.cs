namespace ZALDERIX.Documents.Reports.Expenses.Revision198711.Domain;

/// <summary>
/// Whether one expense is official or private.
/// </summary>
public enum ItemOfficialOrPrivate
{
    Official,
    Private
}

/// <summary>
/// Which expenses the ledger lists.
/// </summary>
public enum ReportOfficialOrPrivate
{
    Official,
    Private,
    Both
}
