/*
 * Private invoice preparation screen; its constructor only loads the layout declared in the
 * control's XAML.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;
using ZALDERIX.UX.Print.Invoices.Private.ViewModels;
namespace ZALDERIX.UX.Print.Invoices.Private.Views;
public partial class PreparePrivateInvoice : UserControl
{
    public PreparePrivateInvoice()
    {
        this.InitializeComponent();
    }
}
