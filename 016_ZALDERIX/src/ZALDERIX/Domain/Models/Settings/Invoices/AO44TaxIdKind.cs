namespace ZALDERIX.Domain.Models.Settings.Invoices
{
    /// <summary>Which tax identifier an AO44 invoice shows.</summary>
    public enum AO44TaxIdKind
    {
        None,
        SSN,
        EIN
    }
}
