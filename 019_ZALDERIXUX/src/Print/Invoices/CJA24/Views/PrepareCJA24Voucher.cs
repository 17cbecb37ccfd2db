/*
 * CJA24 voucher preparation screen; constructing it loads the XAML-declared layout, which must
 * happen before any named element is used.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.UX.Print.Invoices.CJA24.ViewModels;
namespace ZALDERIX.UX.Print.Invoices.CJA24.Views;
public partial class PrepareCJA24Voucher : UserControl
{
    public PrepareCJA24Voucher()
    {
        this.InitializeComponent();
    }
}
