namespace ZALDERIX.Domain.Models.Settings
{
    /// <summary>A contact (personal or business) as printed on invoices: its display and its address.</summary>
    public interface IContact<out TDisplay>
        where TDisplay : Display
    {
        TDisplay Display { get; }

        Address Address { get; }
    }
}
