/*
 * Splash-screen view model carrying a flag that simulates a hardware rendering failure and a
 * support probe assigned by the view.
 */
using System;

namespace ZALDERIX.UX.Splash.ViewModels
{
    public class SplashViewModel : UXViewModel
    {
        /// <summary>
        /// Builds a parentless instance, then records the failure flag.
        /// </summary>
        public SplashViewModel(bool mockHardwareRenderFailure)
            : this(null)
        {
            MockHardwareRenderFailure = mockHardwareRenderFailure;
        }

        public SplashViewModel(UXViewModel? parent)
            : base(parent)
        {
        }

        public Func<bool>? HardwareRenderingSupported { get; internal set; }

        public bool MockHardwareRenderFailure { get; set; }
    }
}
