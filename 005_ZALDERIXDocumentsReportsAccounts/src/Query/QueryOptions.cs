/*
 * The accounts receivable ledger is taken as of today, so its only option is which invoices it
 * lists.
 */
using ZALDERIX.Documents.Reports.AccountsReceivable.Revision201804.Domain;

namespace ZALDERIX.Documents.Reports.AccountsReceivable.Revision201804.Query;

public sealed record QueryOptions(OfficialOrPrivate OfficialOrPrivate);
