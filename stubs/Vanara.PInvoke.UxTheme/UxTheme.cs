/*
 * Stand-in for Vanara.PInvoke.UxTheme: SetWindowThemeAttribute and its types, which UXWindow
 * (Controls.cs) calls to hide caption, icon or system menu, as P/Invoke to uxtheme.dll. Returns the
 * HRESULT.
 */
using System;
using System.Runtime.InteropServices;

namespace Vanara.PInvoke
{
    public static class UxTheme
    {
        public enum WINDOWTHEMEATTRIBUTETYPE
        {
            WTA_NONCLIENT = 1
        }

        [Flags]
        public enum WTNCA : uint
        {
            NODRAWCAPTION = 0x1,
            NODRAWICON = 0x2,
            NOSYSMENU = 0x4,
            NOMIRRORHELP = 0x8
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct WTA_OPTIONS
        {
            public WTNCA Flags;
            public uint Mask;
        }

        [DllImport("uxtheme.dll")]
        public static extern int SetWindowThemeAttribute(IntPtr hwnd, WINDOWTHEMEATTRIBUTETYPE eAttribute, ref WTA_OPTIONS pvAttribute, uint cbAttribute);
    }
}
