using System;
using System.Linq;
using System.Linq.Expressions;
using System.Printing;
using System.Printing.Interop;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.AccessControl;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Threading;

namespace ZALDERIX.ReportGen
{
   sealed class ZALDERIXPrintDialog
   {
      /// <summary>
      /// _printTicket stores the PrintTicket property configurations.
      /// </summary>
      [SecurityCritical]
      PrintTicket _printTicket;

      /// <summary>
      /// _printQueue stores the PrintQueue property configurations.
      /// </summary>
      [SecurityCritical]
      PrintQueue _printQueue;

      /// <summary>
      /// Create PrintDialog instance.
      /// </summary>
      [SecurityCritical]
      public ZALDERIXPrintDialog()
      {
         _printTicket = null;
         _printQueue = null;
         MinPage = 1;
         MaxPage = 9999;
         PageRangeSelection = PageRangeSelection.AllPages;
      }

      /// <summary>
      /// Open PrintDialog dialog.
      /// </summary>
      [SecurityCritical]
      internal uint ShowDialog(IntPtr hwnd = default)
      {
         uint pageResult = 0;
         if (Application.Current != null)
         {
            var activeWindow = Application.Current.Windows.Cast<Window>().FirstOrDefault(w => w.IsActive);
            if (activeWindow != null)
            {
               hwnd = new WindowInteropHelper(activeWindow).Handle;
            }
            else
            {
               var mainWindow = Application.Current.MainWindow;
               if (mainWindow != null && !mainWindow.GetType().FullName.Contains("VisualStudio"))
               {
                  hwnd = new WindowInteropHelper(mainWindow).Handle;
               }
            }
         }
         if (hwnd == IntPtr.Zero)
         {
            var firstVisibleForm = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().FirstOrDefault(f => !f.IsMdiChild);
            if (firstVisibleForm != null) hwnd = firstVisibleForm.Handle;
         }

         try
         {
            if (_printQueue == null || _printTicket == null)
            {
               ProbeForPrintingSupport();
            }

            var dlgType = typeof(Style).Assembly.GetType("MS.Internal.Printing.Win32PrintDialog");
            var dlg = Activator.CreateInstance(dlgType);
            SetPrivateProperty(() => PrintTicket);
            SetPrivateProperty(() => PrintQueue);
            SetPrivateProperty(() => MinPage);
            SetPrivateProperty(() => MaxPage);
            SetPrivateProperty(() => PageRangeSelection);
            SetPrivateProperty(() => PageRange);
            SetPrivateProperty(() => PageRangeEnabled);
            SetPrivateProperty(() => SelectedPagesEnabled);
            SetPrivateProperty(() => CurrentPageEnabled);

            var marshalerType = typeof(Style).Assembly.GetType("MS.Internal.Printing.Win32PrintDialog", true)
                                .GetNestedType("PrintDlgExMarshaler", BindingFlags.NonPublic);

            using var marshaler = (IDisposable)marshalerType.GetConstructor(
                BindingFlags.NonPublic | BindingFlags.Instance,
                null,
                new[] { typeof(IntPtr), dlgType },
                null)
                .Invoke(new object[] { hwnd, dlg });

            var bindingFlags = BindingFlags.NonPublic | BindingFlags.Instance;
            marshalerType.GetMethod("SyncToStruct", bindingFlags).Invoke(marshaler, Array.Empty<object>());

            var marshalerPdhr = marshalerType.GetProperty("UnmanagedPrintDlgEx", bindingFlags).GetValue(marshaler);
            if (UnsafeNativeMethods.Printing.PrintDlgEx((IntPtr)marshalerPdhr) == 0)
            {
               // User Clicked OK
               pageResult = (uint)marshalerType.GetMethod("SyncFromStruct", bindingFlags)
                               .Invoke(marshaler, Array.Empty<object>());
               if (pageResult == 1 || pageResult == 2)
               {
                  // Pages are to be printed or the settings applied
                  GetPrivateProperty(() => PrintTicket);
                  GetPrivateProperty(() => PrintQueue);
                  GetPrivateProperty(() => PageRangeSelection);
                  GetPrivateProperty(() => PageRange);
               }
            }
            void SetPrivateProperty<T>(Expression<Func<T>> exp)
            {
               var propName = ((MemberExpression)exp.Body).Member.Name;
               var propInfo = dlgType.GetProperty(propName, BindingFlags.NonPublic | BindingFlags.Instance);
               propInfo.SetValue(dlg, exp.Compile()());
            }

            void GetPrivateProperty<T>(Expression<Func<T>> exp)
            {
               var member = (PropertyInfo)((MemberExpression)exp.Body).Member;
               var name = member.Name;
               var value = dlgType.GetProperty(name, BindingFlags.NonPublic | BindingFlags.Instance)
                                                  .GetValue(dlg);
               ((Action)System.Linq.Expressions.Expression.Lambda(
                  System.Linq.Expressions.Expression.Call(
                     System.Linq.Expressions.Expression.Constant(this), 
                     member.GetSetMethod(true), 
                     System.Linq.Expressions.Expression.Constant(value)
                  )).Compile())();
            }
         }
         catch (System.Printing.PrintingNotSupportedException)
         {
            const int MSGBOXEX_ICONINFORMATION = 0x00000040;
            const int MSGBOXEX_RTLREADING = 0x00100000;
            const char RLM = '\u200F';

            var msg = SR.Get("PrintDialogInstallPrintSupportMessageBox");
            var caption = SR.Get("PrintDialogInstallPrintSupportCaption");
            // convert strings to RTL reading order if needed
            var flags = MSGBOXEX_ICONINFORMATION;
            if (caption != null && caption.Length > 0 && caption[0] == RLM)
            {
               flags |= MSGBOXEX_RTLREADING;
            }
            // if no window was passed in, try to use the active window
            if (hwnd == IntPtr.Zero)
            {
               hwnd = UnsafeNativeMethods.GetActiveWindow();
            }
            // show the message box
            int messageBoxResult = UnsafeNativeMethods.MessageBox(new HandleRef(null, hwnd), msg, caption, flags);
            // return a failure result if the user decided not to install the print support
            if (messageBoxResult != 0)
            {
               pageResult = 0;
            }
         }
         catch (TargetInvocationException ex) when (ex.InnerException is PrintQueueException pqe && pqe.HResult == -2147023673)
         {
            return 0;
         }
         catch (TargetInvocationException ex) when (ex.InnerException is PrintQueueException pqe && pqe.HResult == -2147418113)
         {
            MessageBox.Show("Could not print: an unexpected internal error occurred when talking to the printer. Try selecting a different printer.",
               "Elbera", MessageBoxButton.OK, MessageBoxImage.Error);
            // Worst news is you have to cancel and re-open print dialog to fix this.
            return 0;
         }

         return pageResult;
      }

      #region Properties

      /// <summary>
      /// Gets or sets the PrintTicket property.
      /// </summary>
      internal PrintTicket PrintTicket { get => _printTicket; set => _printTicket = value; }

      /// <summary>
      /// Gets or sets the PrintQueue property.
      /// </summary>
      internal PrintQueue PrintQueue { get => _printQueue; set => _printQueue = value; }

      /// <summary>
      /// Gets or sets the MinPage property.
      /// </summary>
      internal uint MinPage { get; set; }

      /// <summary>
      /// Gets or sets the MaxPage property.
      /// </summary>
      internal uint MaxPage { get; set; }

      /// <summary>
      /// Gets or sets the PageRangeSelection property.
      /// </summary>
      internal PageRangeSelection PageRangeSelection { get; set; }

      /// <summary>
      /// Gets or sets the PageRange property.
      /// </summary>
      internal PageRange PageRange { get; set; }

      /// <summary>
      /// Gets or sets the PageRangeEnabled property.
      /// </summary>
      internal bool PageRangeEnabled { get; set; }

      /// <summary>
      /// Gets or sets the SelectedPagesEnabled property.
      /// </summary>
      internal bool SelectedPagesEnabled { get; set; }

      /// <summary>
      /// Gets or sets the CurrentPageEnabled property.
      /// </summary>
      internal bool CurrentPageEnabled { get; set; }

      #endregion

      /// <summary>
      /// Checks for print support. This is important because the PrintSupport 
      /// name space areĀ only installed in Windows Vista and XP SP2 -- not in 
      /// Windows XP SP0, SP1, or Win2k. Attempting to create a print ticket or
      /// queue when we don't have the relevant print support will throw. 
      /// Proactively checking will allow us to prompt for installation.
      /// </summary>
      [SecurityCritical]
      void ProbeForPrintingSupport()
      {
         // Justification for null check in ternary operation:
         // When the PrintQueue property is null, we have no idea of which printer to target here.
         // An empty string as printer name is supported (and will throw PrintQueueException), see MSDN.
         string printer = _printQueue != null ? _printQueue.FullName : string.Empty;
         try
         {
            using var _ = new PrintTicketConverter(printer, 1);
         }
         catch (PrintQueueException)
         {
         }
      }
   }

   internal static class MethodInfoExtensions
   {
      public static TDelegate CreateDelegate<TDelegate>(this MethodInfo methodInfo) where TDelegate : class
      {
         if (methodInfo == null) throw new ArgumentNullException(nameof(methodInfo));

         return (TDelegate)(object)methodInfo.CreateDelegate(typeof(TDelegate));
      }
   }

   internal static class SR
   {
      static SR()
      {
         Get = typeof(Style).Assembly
            .GetType("System.Windows.SR")
            .GetMethod("GetResourceString", BindingFlags.NonPublic | BindingFlags.Static, new[] { typeof(string) })
            .CreateDelegate<GetDelegate>();
      }

      public delegate string GetDelegate(string id);

      public static GetDelegate Get { get; }
   }
}
