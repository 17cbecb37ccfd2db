/*
 * What an invoice number does at a new year: stays, adds one, or restarts at one.
 */
using System.ComponentModel.DataAnnotations;

namespace ZALDERIX.UX.Root.Invoices.ViewModels.InvoiceNumbers
{
    public enum NewYearIncrementOptionsImpl { DoNothing, PlusOne, ResetToOne }
}
