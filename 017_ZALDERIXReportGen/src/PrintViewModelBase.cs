/*
 * Implements INotifyPropertyChanged with an event that discards every subscribed handler.
 */
using System.ComponentModel;

namespace ZALDERIX.ReportGen
{
   public abstract class PrintViewModelBase : INotifyPropertyChanged
   {
      event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
      {
         add { } remove { }
      }
   }
}
