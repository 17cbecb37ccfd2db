/*
 * Code-behind for a UserControl rather than a window, so it must be hosted inside another element
 * to appear; all its content comes from the XAML loaded in the constructor.
 */
namespace ZALDERIX.UX.Root.Views
{
    using System.Reactive.Disposables;
    using System.Reactive.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Interop;
    using System.Windows.Shell;
    using global::System.Threading.Tasks;
    using global::Microsoft.Extensions.DependencyInjection;
    using global::Microsoft.Extensions.Logging;
    using global::ZALDERIX.Services;
    using global::ZALDERIX.Services.Diagnostics;
    using global::ZALDERIX.UX.Controls;
    using global::ZALDERIX.UX.FullScreenTimer.Private;
    using global::ZALDERIX.UX.FullScreenTimer.ViewModels;
    using global::ZALDERIX.UX.Root.ViewModels;
    using global::ZALDERIX.UX.Search.ViewModels;
    using global::ZALDERIX.UX.Search.Views;
    using global::ZALDERIX.UX.ViewModel;

    /// <summary>
    /// Interaction logic for TimeAttendanceRoot.xaml
    /// </summary>
    public partial class TimeAttendanceRoot : UserControl
    {
        /// <summary>
        /// A public parameterless constructor lets the control be created directly from XAML
        /// markup.
        /// </summary>
        public TimeAttendanceRoot()
        {
            // Loads the markup; without this call the control would stay empty.
            InitializeComponent();
        }
    }
}
