/*
 * Code-behind for a UXWindow whose content is declared in XAML; it adds no logic of its own.
 */
namespace ZALDERIX.UX.Root.Invoices.Views
{
    using System.Windows;
    using Microsoft.Extensions.DependencyInjection;
    using global::ZALDERIX.UX.Controls;
    using global::ZALDERIX.UX.Root.Invoices.ViewModels;

    /// <summary>
    /// Interaction logic for InvoiceNumberNewYear.xaml
    /// </summary>
    public partial class InvoiceNumberNewYear : UXWindow
    {
        public InvoiceNumberNewYear()
        {
            // Builds the elements declared in XAML before the window is used.
            this.InitializeComponent();
        }
    }
}
