namespace ZALDERIX.Domain.Models.Settings.Invoices.Filter
{
    /// <summary>The invoice date that a filter looks at.</summary>
    public enum FilterSubject
    {
        None,
        EntryDate,
        OrderDate,
        DeliveryDate
    }
}
