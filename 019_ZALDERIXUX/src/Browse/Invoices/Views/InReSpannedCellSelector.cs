/*
 * Merges invoice-grid cells into one span for rows whose item is marked In Re. The span shows a
 * bold "In Re: " label followed by the first fragment's content.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ZALDERIX.UX.Browse.Invoices.ViewModels;
using Xceed.Wpf.Controls;
using Xceed.Wpf.DataGrid;

namespace ZALDERIX.UX.Browse.Invoices.Views
{
    public sealed class InReSpannedCellSelector : SpannedCellSelector
    {
        public override bool CanMerge(SpannedCellFragment x, SpannedCellFragment y)
        {
            // Only x's row decides the merge. The cast throws if a row's item is not an
            // InvoiceItemViewModel.
            return ((InvoiceItemViewModel)x.DataItem).IsInRe;
        }

        public override object SelectContent(IEnumerable<SpannedCellFragment> fragments)
        {
            // An empty fragment sequence leaves the presenter's content null.
            return new StackPanel
            {
                Orientation = Orientation.Horizontal,
                Children =
                {
                    new TextBlockLite { Text = "In Re: ", FontWeight = FontWeights.Bold },
                    new ContentPresenter { Content = fragments.FirstOrDefault()?.Content }
                }
            };
        }
    }
}
