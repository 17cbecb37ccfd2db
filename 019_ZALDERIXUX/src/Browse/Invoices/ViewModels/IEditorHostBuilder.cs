/*
 * Declares the factory that a browse view uses to obtain editor host view models. It has one
 * creation method for each form type: AO44 invoices, CJA24 and SF1034 vouchers, and private
 * invoices.
 */
using ReactiveUI;
using System.Reactive;
using System.Reactive.Linq;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.UX.Infrastructure.ViewModels;
using ZALDERIX.UX.Browse.Invoices.ViewModels.Filter;
using ZALDERIX.Data;
using ZALDERIX.UX.Browse.Invoices.ViewModels.PrintServices;
using ZALDERIX.Services;

namespace ZALDERIX.UX.Browse.Invoices.ViewModels
{
    public interface IEditorHostBuilder
    {
        Root.Invoices.ViewModels.EditAO44HostViewModel CreateAO44InvoiceHost();
        Root.Invoices.ViewModels.EditCJA24HostViewModel CreateCJA24VoucherHost();
        Root.Invoices.ViewModels.EditSF1034HostViewModel CreateSF1034VoucherHost();
        Root.Invoices.ViewModels.EditPrivateHostViewModel CreatePrivateInvoiceHost();
    }
}
