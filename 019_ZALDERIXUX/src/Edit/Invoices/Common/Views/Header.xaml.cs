/*
 * Code-behind for a WPF user control whose constructor only loads the layout declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZALDERIX.UX.Edit.Invoices.Common.Views;

public partial class Header : UserControl
{
  public Header()
  {
    InitializeComponent();
  }
}
