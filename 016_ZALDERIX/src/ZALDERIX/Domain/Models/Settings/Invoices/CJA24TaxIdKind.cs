namespace ZALDERIX.Domain.Models.Settings.Invoices
{
    /// <summary>Which tax identifier a CJA24 voucher shows.</summary>
    public enum CJA24TaxIdKind
    {
        None,
        AOEmployeeId,
        SSN,
        EIN
    }
}
