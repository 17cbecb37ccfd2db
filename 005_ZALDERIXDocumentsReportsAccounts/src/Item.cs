/*
 * One invoice line of the ledger, with case details and the billed and outstanding amounts;
 * GetAccumulable turns a line into a pair that can be summed into running totals.
 */
using System;
using ZALDERIX.Domain.Models;

namespace ZALDERIX.Documents.Reports.AccountsReceivable.Revision201804.Domain;

public sealed record Item
{
    public DateTime EntryDate { get; }
    public string BilledTo { get; }
    public PhoneNumber Phone { get; }
    public int InvoiceNumber { get; }
    public string CaseNumber { get; }
    public string CaseCaption { get; }

    public Money Total { get; }
    public Money Due { get; }

    public Item(
        DateTime entryDate, 
        string billedTo, 
        PhoneNumber phone, 
        int invoiceNumber,
        string caseNumber, 
        string caseCaption,
        decimal total,
        decimal due)
    {
        EntryDate = entryDate;
        // Unlike the header name, null text fields become empty strings instead of throwing, so an
        // item can be built without billing or case details.
        BilledTo = billedTo?.Trim() ?? string.Empty;
        Phone = phone;
        InvoiceNumber = invoiceNumber;
        CaseNumber = caseNumber?.Trim() ?? string.Empty;
        CaseCaption = caseCaption?.Trim() ?? string.Empty;
        Total = Money.FromDecimal(total);
        Due = Money.FromDecimal(due);
    }

    public Accumulable GetAccumulable() => new(Total, Due);
}
