/*
 * Chooses the True or False template from either a raw bool or a group view model's IsActive flag;
 * any other item, null included, gets Fallback.
 */
using System.Windows;
using System.Windows.Controls;
using ZALDERIX.UX.TranscriptRates.ViewModels;

namespace ZALDERIX.UX.TranscriptRates.Views;

public sealed class RateGroupIsActiveDataTemplateSelector : DataTemplateSelector {
      public DataTemplate True { get; set; }
      public DataTemplate False { get; set; }
      public DataTemplate Fallback { get; set; }

      public override DataTemplate SelectTemplate(object item, DependencyObject container) {
         if (item is bool activeBool) {
            return !activeBool ? this.False : this.True;
         } else if (item is TranscriptRateGroupViewModel groupViewModel) {
            return !groupViewModel.IsActive ? this.False : this.True;
         } else {
            return this.Fallback;
         }
      }
}
