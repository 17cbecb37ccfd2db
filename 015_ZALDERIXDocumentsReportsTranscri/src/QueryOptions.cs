/*
 * Bundles the report options into an immutable record whose constructor rejects an inverted date
 * range, so every instance holds a valid range.
 */
using System;
using ZALDERIX.Documents.Reports.TranscriptCollections.Revision202310.Domain;

namespace ZALDERIX.Documents.Reports.TranscriptCollections.Revision202310.Query;

public sealed record QueryOptions
{ 
    public QueryOptions(DateTime start, DateTime end, OrdersOrDeliveries ordersOrDeliveries, FederalDutyDistrictOptions federalDutyDistrictOptions)
    {
        // Equal start and end pass, so a zero-length range is accepted.
        if (end < start)
        {
            throw new ArgumentException("End date cannot begin before the start date.");
        }
        this.Start = start;
        this.End = end;
        this.OrdersOrDeliveries = ordersOrDeliveries;
        this.FederalDutyDistrictOptions = federalDutyDistrictOptions;
    }
    public DateTime Start { get; }
    public DateTime End { get; }

    public OrdersOrDeliveries OrdersOrDeliveries { get; }

    public FederalDutyDistrictOptions FederalDutyDistrictOptions { get; }
}

/// <summary>
/// Positional record: instances with the same Code and IncludeNullCodes compare equal.
/// </summary>
public sealed record FederalDutyDistrictOptions(string? Code, bool IncludeNullCodes);
