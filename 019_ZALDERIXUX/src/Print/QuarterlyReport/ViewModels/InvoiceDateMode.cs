/*
 * Whether the quarterly report dates invoices by delivery or by order.
 */
namespace ZALDERIX.UX.Print.QuarterlyReport.ViewModels
{
    public enum InvoiceDateMode { Deliveries, Orders }
}
