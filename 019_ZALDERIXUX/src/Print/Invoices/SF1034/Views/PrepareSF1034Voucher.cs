/*
 * SF1034 voucher preparation screen; constructing it loads the layout declared in XAML, and no
 * other logic runs here.
 */
using System.Windows.Controls;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.UX.Print.Invoices.SF1034.ViewModels;
namespace ZALDERIX.UX.Print.Invoices.SF1034.Views;
public partial class PrepareSF1034Voucher : UserControl
{
    public PrepareSF1034Voucher()
    {
        this.InitializeComponent();
    }
}
