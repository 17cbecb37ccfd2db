namespace ZALDERIX.Documents.Reports.TranscriptCollections.Revision202310.Domain;

/// <summary>
/// Whether the ledger lists invoices by order date or by delivery date.
/// </summary>
public enum OrdersOrDeliveries
{
    Orders,
    Deliveries
}

/// <summary>
/// The delivery speed of the copies on one side of an invoice, or SeveralCopies when it has copies
/// at more than one speed.
/// </summary>
public enum CopyKind
{
    Ordinary,
    Day14,
    Expedited,
    Day3,
    Daily,
    Hourly,
    Realtime,
    SeveralCopies
}
