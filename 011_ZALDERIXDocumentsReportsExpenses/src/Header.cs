using System;

namespace ZALDERIX.Documents.Reports.Expenses.Revision198711.Domain;

/// <summary>
/// The reporter, the period and which expenses are listed.
/// </summary>
public sealed record Header(
    string NameOfReporter,
    DateTime StartDate,
    DateTime EndDate,
    ReportOfficialOrPrivate OfficialOrPrivate);
