/*
 * Turns a domain line item into the fixed values one printed voucher line shows. It has two
 * shapes: a full row with unit price, quantity and amount, or a short row with only a description
 * and an amount. Each shape copies its values once in its constructor and rejects a null item.
 */
using System;
using ZALDERIX.Domain.Models.Invoice;

namespace ZALDERIX.ReportGen.Templates.Invoice.SF1034.ViewModels
{
    /// <summary>
    /// One printed line of the voucher's articles: what it is and what it costs.
    /// </summary>
    public interface ILineItemViewModel
    {
        string Description { get; }
        decimal Amount { get; }
    }

    public sealed class PageLineItemViewModel : ILineItemViewModel
    {
        public string Description { get; }
        public decimal UnitPrice { get; }
        public int Quantity { get; }
        public decimal Amount { get; }

        public PageLineItemViewModel(ILineItem item)
        {
            if (item == null) throw new ArgumentNullException(nameof(item));

            Description = item.Description.Value;
            // UnitPrice and Total are cast to decimal. Amount is the item's own Total and is not
            // recomputed as UnitPrice times Quantity, so the printed amount matches the domain
            // total even where the two would differ.
            UnitPrice = (decimal)item.UnitPrice.Value;
            Quantity = item.Quantity.Value;
            Amount = (decimal)item.Total.Value;
        }
    }

    public sealed class SingularLineItemViewModel : ILineItemViewModel
    {
        public string Description { get; }
        public decimal Amount { get; }

        public SingularLineItemViewModel(ILineItem item)
        {
            if (item == null) throw new ArgumentNullException(nameof(item));

            Description = item.Description.Value;
            Amount = (decimal)item.Total.Value;

        }
    }
}
