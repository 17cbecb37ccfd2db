namespace ZALDERIX.Domain.Models.Settings.Invoices
{
    /// <summary>How the tax on an AO44 invoice is rounded to the cent.</summary>
    public enum TaxRoundingMethod
    {
        Nearest,
        Down,
        Up
    }
}
