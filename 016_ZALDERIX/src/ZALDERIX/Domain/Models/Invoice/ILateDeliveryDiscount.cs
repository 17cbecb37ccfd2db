namespace ZALDERIX.Domain.Models.Invoice
{
    /// <summary>Marks a pricing scheme that carries a late delivery discount.</summary>
    public interface ILateDeliveryDiscount
    {
    }
}
