/*
 * Chooses a badge template for an invoice kind value. There is one settable template property for
 * each known kind, plus one for unknown values.
 */
using System.Windows;
using System.Windows.Controls;
using ZALDERIX.UX.Browse.Invoices.ViewModels;

namespace ZALDERIX.UX.Browse.Invoices.Views
{
    /// <summary>
    /// Returns a DataTemplate given a specific invoice kind.
    /// </summary>
    public sealed class InvoiceTypeBadgeSelector : DataTemplateSelector
    {
        public DataTemplate UnknownBadgeTemplate { get; set; }

        public DataTemplate AO44BadgeTemplate { get; set; }

        public DataTemplate CJA24BadgeTemplate { get; set; }

        public DataTemplate SF1034BadgeTemplate { get; set; }

        public DataTemplate PrivateBadgeTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // A null item gets no template. Any other unmatched value, including one that is not
            // an InvoiceKind at all, gets UnknownBadgeTemplate. A template property left unset
            // yields null for its kind.
            return item switch
            {
                InvoiceKind.AO44 => AO44BadgeTemplate,
                InvoiceKind.CJA24 => CJA24BadgeTemplate,
                InvoiceKind.SF1034 => SF1034BadgeTemplate,
                InvoiceKind.Private => PrivateBadgeTemplate,
                null => null,
                _ => UnknownBadgeTemplate,
            };
        }
    }
}
