/*
 * Stand-in for Vanara.PInvoke.DwmApi: DwmIsCompositionEnabled, which UXWindow (Controls.cs) calls,
 * as P/Invoke to dwmapi.dll. Returns the HRESULT.
 */
using System.Runtime.InteropServices;

namespace Vanara.PInvoke
{
    public static class DwmApi
    {
        [DllImport("dwmapi.dll")]
        public static extern int DwmIsCompositionEnabled([MarshalAs(UnmanagedType.Bool)] out bool pfEnabled);
    }
}
