using System.Reactive;

namespace ZALDERIX.Domain.Models.Invoice
{
    /// <summary>What every kind of invoice offers, whatever its form.</summary>
    public interface IInvoice
    {
        int Id { get; }
        Header Header { get; }
        ICaseHeader CaseHeader { get; }
        InvoiceClient Client { get; }
        IPricingPayment PricingPayment { get; }
        IAppealInfo AppealInfo { get; }
        IReadOnlyValueObservable<string> Description { get; }
    }
}
