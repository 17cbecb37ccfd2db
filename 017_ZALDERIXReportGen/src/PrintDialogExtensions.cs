/*
 * Shows ZALDERIXPrintDialog in place of a WPF PrintDialog. Settings are copied in with the page
 * bounds clamped. If the user confirms, the chosen ticket, queue, range and selection are written
 * back into the PrintDialog's private fields by reflection, so later calls on that PrintDialog use
 * them.
 */
using System;
using System.Printing;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Xps;

namespace ZALDERIX.ReportGen
{
   using ShowDialogDelegate = Func<PrintDialog, bool?>;

   public static class PrintDialogExtensions
   {
      public static bool? ShowDialogEx(this PrintDialog dialog)
      {
         if (dialog == null) throw new ArgumentNullException(nameof(dialog));

         var range = dialog.PageRange;

         // MinPage is at least 1 and never above the smaller bound; for example, MinPage 7 with
         // MaxPage 3 gives 3.
         var printDialog = new ZALDERIXPrintDialog()
         {
            PrintTicket = dialog.PrintTicket,
            PrintQueue = dialog.PrintQueue,
            MinPage = Math.Max(1, Math.Min(dialog.MinPage, dialog.MaxPage)),
            PageRangeEnabled = dialog.UserPageRangeEnabled,
            SelectedPagesEnabled = dialog.SelectedPagesEnabled,
            CurrentPageEnabled = dialog.CurrentPageEnabled,
         };

         printDialog.MaxPage = Math.Max(printDialog.MinPage, Math.Max(dialog.MinPage, dialog.MaxPage));
         // Keeps the range inside the bounds: a range of 0 to 20 with bounds 1 to 7 becomes 1 to
         // 7.
         printDialog.PageRange = new PageRange(Math.Max((int)printDialog.MinPage, range.PageFrom), Math.Min((int)printDialog.MaxPage, range.PageTo));
         printDialog.PageRangeSelection = dialog.PageRangeSelection;

         var result = printDialog.ShowDialog();
         switch (result)
         {
            case 1:
               // OK - print pages are to be printed
            case 2:
               // OK - PrintSelection is to be printed.
               SetPrivateField("_printTicket", printDialog.PrintTicket);
               SetPrivateField("_printQueue", printDialog.PrintQueue);
               SetPrivateField("_pageRange", printDialog.PageRange);
               SetPrivateField("_pageRangeSelection", printDialog.PageRangeSelection);
               break;
         }

         // Result 2 still copies the settings but returns false; result 0 copies nothing.
         return result == 1;

         void SetPrivateField<T>(string fieldName, T value)
         {
            dialog.GetType().GetField(fieldName, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dialog, value);
         }
      }
   }
}
