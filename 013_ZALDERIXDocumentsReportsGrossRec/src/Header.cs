using System;

namespace ZALDERIX.Documents.Reports.GrossReceipts.Revision201804.Domain
{
    /// <summary>
    /// The reporter, the period, which invoices are listed and the duty district filtered by
    /// (null when none).
    /// </summary>
    public sealed record Header(
        string NameOfReporter,
        DateTime StartDate,
        DateTime EndDate,
        OfficialOrPrivate OfficialOrPrivate,
        string? DistrictCode);
}
