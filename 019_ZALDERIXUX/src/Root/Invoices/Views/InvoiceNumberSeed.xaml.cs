/*
 * Code-behind for another XAML-defined UXWindow; constructing it just loads its markup.
 */
namespace ZALDERIX.UX.Root.Invoices.Views
{
    using System.Windows;
    using System.Windows.Controls;
    using global::ZALDERIX.UX.Controls;
    using global::ZALDERIX.UX.Root.Invoices.ViewModels;

    /// <summary>
    /// Interaction logic for InvoiceNumberSeed.xaml
    /// </summary>
    public partial class InvoiceNumberSeed : UXWindow
    {
        public InvoiceNumberSeed()
        {
            // Named XAML elements stay null until this generated call runs.
            InitializeComponent();
        }
    }
}
