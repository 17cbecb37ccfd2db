namespace ZALDERIX.Domain.Models.Expenses
{
    /// <summary>Where an expense is reported: as official, as private, or not at all.</summary>
    public enum ReportingClassification
    {
        Official,
        Private,
        NonReporting
    }
}
