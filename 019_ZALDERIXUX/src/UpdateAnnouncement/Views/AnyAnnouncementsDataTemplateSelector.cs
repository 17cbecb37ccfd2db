/*
 * Picks the HasAnnouncements template when the item is a viewer view model that kept at least one
 * announcement, and DoesNotHaveAnnouncements otherwise; any other item gets the base selector's
 * result.
 */
using System.Windows;
using System.Windows.Controls;
using ZALDERIX.UX.UpdateAnnouncement.ViewModels;

namespace ZALDERIX.UX.UpdateAnnouncement.Views;

public sealed class AnyAnnouncementsDataTemplateSelector : DataTemplateSelector {
   public DataTemplate HasAnnouncements { get; set; }
   public DataTemplate DoesNotHaveAnnouncements { get; set; }

   public override DataTemplate SelectTemplate(object item, DependencyObject container) {
      if (item is UpdateAnnouncementViewerViewModel vm) {
         return vm.AnyAnnouncements ? this.HasAnnouncements : this.DoesNotHaveAnnouncements;
      }

      return base.SelectTemplate(item, container);
   }
}
