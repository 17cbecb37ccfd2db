namespace ZALDERIX.Domain.Models.Settings.Invoices.Filter
{
    /// <summary>How the invoice list is narrowed: the most recent few, or a period.</summary>
    public enum FilterType
    {
        MostRecent,
        MonthToDate,
        QuarterToDate,
        YearToDate,
        Month,
        Quarter,
        Year,
        CustomDate
    }
}
