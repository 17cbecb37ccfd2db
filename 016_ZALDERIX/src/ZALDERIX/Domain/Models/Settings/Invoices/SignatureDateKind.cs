namespace ZALDERIX.Domain.Models.Settings.Invoices
{
    /// <summary>Which date is printed beside the signature.</summary>
    public enum SignatureDateKind
    {
        None,
        Today,
        Entry,
        Delivery
    }
}
