/*
 * Code-behind for a WPF user control whose content is declared entirely in its paired XAML markup.
 */
#region References

using ZALDERIX.Documents.Reports.AccountsReceivable.Revision201804.Domain ;

using System.Windows;
using System.Windows.Controls;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
#endregion
namespace ZALDERIX.ReportGen.Templates.Invoice.AO44
{
    /// <summary>
    /// Interaction logic for AO44Invoice.xaml
    /// </summary>
    public partial class AO44Invoice : UserControl
    {
        public AO44Invoice()
        {
            // Builds the XAML-declared element tree, so named elements are only assigned after
            // this call.
            InitializeComponent();
        }
    }
}
