/*
 * Picks a display template by matching an item's exact runtime type against each template's
 * DataType. A template set as DataType for a base class does not match a derived class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

#nullable enable

namespace ZALDERIX.UX.Settings.Views
{
    [ContentProperty(nameof(ItemTemplates))]
    public class MultiTemplateSelector : DataTemplateSelector
    {
        public List<DataTemplate> ItemTemplates { get; set; }

        public DataTemplate? FallbackTemplate { get; set; }

        public MultiTemplateSelector() =>
            ItemTemplates = new List<DataTemplate>();

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Content controls are passed to the base selector and are not matched against the
            // list.
            if (item is ContentControl _)
            {
                return base.SelectTemplate(item, container);
            }

            // The first template with a matching type wins. When none matches, FallbackTemplate is
            // returned, which is null if it was never set.
            return ItemTemplates
                .FirstOrDefault(t => (Type)t.DataType == item.GetType())
                ?? FallbackTemplate!;
        }
    }
}
