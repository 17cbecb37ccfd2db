/*
 * Declares the Win32 entry points that ReportGen calls directly. From user32 come the
 * active-window lookup and the native message box; the nested Printing class holds the comdlg32
 * PrintDlgEx property sheet and the kernel32 global-memory functions for the handles that dialog
 * works with. MessageBox takes its owner as a HandleRef, which keeps the owning object alive until
 * the call returns, and records the last Win32 error for Marshal.GetLastWin32Error.
 * SuppressUnmanagedCodeSecurity skips the per-call permission stack walk on every import. The
 * class is static and has default internal access, so only this assembly can call it.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace ZALDERIX.ReportGen
{
    /// <summary>
    /// The unsafe native methods utility class for ReportGen and its Client.
    /// </summary>
    static class UnsafeNativeMethods
    {
        /// <summary>
        /// Returns the active window.
        /// </summary>
        /// <returns>The active window.</returns>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        [SuppressUnmanagedCodeSecurity]
        [SecurityCritical]
        public static extern IntPtr GetActiveWindow();

        /// <summary>
        /// Creates, displays, and operates a message box. The message box contains an application-defined message and title, plus any combination of predefined icons and push buttons.
        /// </summary>
        /// <param name="hWnd">Handle to the owner window of the message box to be created.</param>
        /// <param name="text">Pointer to a null-terminated string containing the message to be displayed.</param>
        /// <param name="caption">Pointer to a null-terminated string used for the dialog box title. If this parameter is NULL, the default title MessageBox is used.</param>
        /// <param name="type">Specifies a set of bit flags that determine the contents and behavior of the dialog box.</param>
        /// <returns>If the function succeeds, the return value identifies the button that was selected; otherwise zero.</returns>
        [DllImport("user32", CharSet = CharSet.Auto, SetLastError = true, BestFitMapping = false)]
        [SuppressUnmanagedCodeSecurity]
        [SecurityCritical]
        public static extern int MessageBox(HandleRef hWnd, string text, string caption, int type);

        /// <summary>
        /// Groups the print-dialog imports. PrintDlgEx receives its PRINTDLGEX block as a raw
        /// IntPtr, so the caller must allocate that block with the layout and size field matching
        /// the character set chosen by CharSet.Auto. The caller must also keep the block in place
        /// for the whole call. Results come back as an HRESULT int rather than as an exception.
        /// Global handles found in the block have to be locked with GlobalLock before their
        /// contents are read, unlocked afterwards and released with GlobalFree when no longer
        /// needed.
        /// </summary>
        internal static class Printing
        {
            /// <summary>
            /// Displays the Print property sheet. The second version of the function allows a hook or an Active Accessibility object for the property sheet to be provided.
            /// </summary>
            /// <param name="pdex">Pointer to a <c>PRINTDLGEX</c> structure that contains information used to initialize the property sheet and receives the user's selections.</param>
            /// <returns>This method can return <c>E_FAIL</c>, <c>E_INVALIDARG</c>, or <c>E_POINTER</c>.</returns>
            [DllImport("comdlg32.dll", CharSet = CharSet.Auto)]
            [SuppressUnmanagedCodeSecurity]
            [SecurityCritical]
            internal static extern int PrintDlgEx(IntPtr pdex);

            /// <summary>
            /// Frees the specified global memory object and invalidates its handle.
            /// </summary>
            /// <param name="hMem">A handle to the global memory object to be freed. This handle is returned by either the GlobalAlloc or GlobalReAlloc function.</param>
            /// <returns>If the function succeeds, the return value is <c>NULL</c>.</returns>
            [DllImport("kernel32.dll")]
            [SuppressUnmanagedCodeSecurity]
            [SecurityCritical]
            internal static extern IntPtr GlobalFree(IntPtr hMem);
            
            /// <summary>
            /// Locks a global memory object and returns a pointer to the first byte of the object's memory block.
            /// </summary>
            /// <param name="hMem">Handle to the global memory object. This handle is returned by either the <c>GlobalAlloc</c> or <c>GlobalReAlloc</c> function.</param>
            /// <returns>If the function succeeds, the return value is a pointer to the first byte of the memory block.</returns>
            [DllImport("kernel32.dll")]
            [SuppressUnmanagedCodeSecurity]
            [SecurityCritical]
            internal static extern IntPtr GlobalLock(IntPtr hMem);

            /// <summary>
            /// Decrements the lock count associated with a memory object that was allocated with GMEM_MOVEABLE. This function has no effect on memory objects allocated with GMEM_FIXED.
            /// </summary>
            /// <param name="hMem">Handle to the global memory object. This handle is returned by either the <c>GlobalAlloc</c> or <c>GlobalReAlloc</c> function.</param>
            /// <returns>If the memory object is still locked after decrementing the lock count, the return value is <c>TRUE</c>.</returns>
            [DllImport("kernel32.dll")]
            [SuppressUnmanagedCodeSecurity]
            [SecurityCritical]
            internal static extern bool GlobalUnlock(IntPtr hMem);
        }
    }
}
