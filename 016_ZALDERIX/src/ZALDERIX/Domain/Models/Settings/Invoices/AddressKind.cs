namespace ZALDERIX.Domain.Models.Settings.Invoices
{
    /// <summary>Which of the reporter's addresses an invoice shows.</summary>
    public enum AddressKind
    {
        Personal,
        Business
    }
}
