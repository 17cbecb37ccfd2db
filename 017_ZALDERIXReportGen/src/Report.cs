/*
 * Collects WPF user controls as pages of a FixedDocument, writes them into an in-memory XPS
 * package, then prints the result or exports that XPS data to PDF. A subclass adds pages in
 * RenderInternal through AddPage; Render runs it, packages the pages into _xpsStream, sets
 * RenderedDocument and raises RenderFinish. Print throws without RenderedDocument and ExportPdf
 * converts _xpsStream, so both need Render first. Both stop with a warning box when no page was
 * added. In evaluation mode every page carries a watermark.
 */
using PdfSharp.Xps;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Printing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using ZALDERIX.Domain.Models.Settings;
using ZALDERIX.ReportGen.Export;
using Application = System.Windows.Application;
using MessageBox = System.Windows.Forms.MessageBox;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;
using DialogResult = System.Windows.Forms.DialogResult;

namespace ZALDERIX.ReportGen;

public abstract class Report : IPrint, IExportPdf
{
   /// <summary>
   /// Accumulates pages in the order AddPage is called; Render packages it, and PageCount and
   /// AssertHasPages read it.
   /// </summary>
   private readonly FixedDocument _workingDocument;
   /// <summary>
   /// Receives the XPS package written by Render; ExportPdf later reads it back for conversion.
   /// </summary>
   private readonly Stream _xpsStream;

   public string Name { get; protected set; }
   protected ReportServices Services { get; }
   protected object ViewModel { get; set; }
   public FixedDocumentSequence RenderedDocument { get; private set; }

   public int PageCount => _workingDocument.Pages.Count;

   public event EventHandler<ReportProgress> RenderUpdated;
   public event EventHandler RenderFinish;

   protected abstract Task RenderInternal(CancellationToken ct);

   public Report(ReportServices services, string name, object viewModel = null)
   {
      Services = services ?? throw new ArgumentNullException(nameof(services));
      Name = name;
      ViewModel = viewModel;

      _workingDocument = new FixedDocument();
      _xpsStream = new MemoryStream();
   }

   private UIElement GetWatermark()
   {
      // The watermark ships in this assembly; the application's resources take it in on first use.
      if (Application.Current.TryFindResource("reportWatermark") == null)
      {
         Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary
         {
            Source = new Uri("/ZALDERIX.ReportGen;component/src/Themes/ReportWatermark.xaml", UriKind.Relative)
         });
      }
      var grid = (UIElement)Application.Current.FindResource("reportWatermark");
      grid.Opacity = 0.25;
      return grid;
   }

   /// <summary>
   /// Adds a user control to the current document compilation.
   /// </summary>
   /// <typeparam name="TPage">User control that represents a printable page.</typeparam>
   /// <param name="viewModel">The object that backs the document template.</param>
   /// <returns>A <see cref="Task"/> for async API.</returns>
   protected async Task AddPage<TPage>(object viewModel, CancellationToken ct = default) where TPage : UserControl, new()
   {
      // Builds the page on the current thread's dispatcher at SystemIdle priority, so construction
      // and layout wait until higher-priority dispatcher work is done; ct cancels the queued
      // operation if it has not started.
      await Dispatcher.CurrentDispatcher
         .InvokeAsync(() => AddPage(new TPage(), viewModel, ct), DispatcherPriority.SystemIdle, ct);
   }
      
   /// <summary>
   /// Wraps the control in a FixedPage of the control's own Width and Height, binds it to the view
   /// model, forces layout and appends it to _workingDocument; all of it runs synchronously, so the
   /// returned task is already complete.
   /// </summary>
   private Task AddPage(UserControl page, object viewModel, CancellationToken ct)
   {
      // Runs for every page, limiting WPF trace sources to errors with the default listener
      // attached.
      SetTracing(SourceLevels.Error);

      var fixedPage = new FixedPage
      {
         Width = page.Width,
         Height = page.Height
      };
      SetPagePrintOrientation(fixedPage);

      // Page and watermark share the grid's single cell, so the watermark draws over the page.
      if (Services.IsEvaluationMode())
      {
         var grid = new Grid();
         grid.Children.Add(page);
         grid.Children.Add(GetWatermark());
         fixedPage.Children.Add(grid);
      }
      else
      {
         fixedPage.Children.Add(page);
      }

      // Link binding
      fixedPage.DataContext = viewModel;

      // Causes data bindings to resolve
      Dispatcher.CurrentDispatcher.Invoke(() =>
      {
         // Measuring against infinite space gives the page its desired size, and arranging at that
         // size lays it out so bindings are resolved before the page goes into the document.
         fixedPage.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
         fixedPage.Arrange(new Rect(fixedPage.DesiredSize));
         fixedPage.UpdateLayout();
      }, DispatcherPriority.SystemIdle, ct);

      var pageContent = new PageContent { Child = fixedPage };
      _workingDocument.Pages.Add(pageContent);

      return Task.CompletedTask;
   }

   /// <summary>
   /// Begins rendering the current document compilation to print and screen.
   /// </summary>
   public async Task Render(CancellationToken ct = default)
   {
      // RenderInternal adds the subclass's pages before the packaging below reads them.
      await RenderInternal(ct);

      if (_workingDocument.Pages.Any())
      {
         var xpsPackage = Package.Open(_xpsStream, FileMode.CreateNew);
         var xpsLocation = new Uri($"memorystream://{Guid.NewGuid()}.xps");
         // The package is registered under a fresh memorystream URI so XpsDocument can resolve it
         // by that URI; it is removed once writing is done.
         PackageStore.AddPackage(xpsLocation, xpsPackage);
         var xpsDoc = new XpsDocument(xpsPackage, CompressionOption.NotCompressed, xpsLocation.ToString());
         var writer = XpsDocument.CreateXpsDocumentWriter(xpsDoc);

         var doc = new FixedDocumentSequence();
         var docRef = new DocumentReference();
         docRef.SetDocument(_workingDocument);
         doc.References.Add(docRef);

         // Serializes the sequence into _xpsStream, while RenderedDocument keeps the same
         // in-memory pages for printing.
         writer.Write(doc);
         RenderedDocument = doc;
         xpsDoc.Close();
         xpsPackage.Close();
         PackageStore.RemovePackage(xpsLocation);
      }
      else
      {
         // With no pages, RenderedDocument still wraps an empty FixedDocument and _xpsStream stays
         // unwritten; Print and ExportPdf stop at AssertHasPages before using either.
         var doc = new FixedDocumentSequence();
         var docRef = new DocumentReference();
         docRef.SetDocument(new FixedDocument());
         doc.References.Add(docRef);
         RenderedDocument = doc;
      }

      OnRenderFinish();
   }

   private void OnRenderFinish() => RenderFinish?.Invoke(this, new EventArgs());
   protected void OnRenderUpdated(int currentPage, int totalPages)
      => RenderUpdated?.Invoke(this, new ReportProgress(currentPage, totalPages));
   protected void OnRenderUpdated(int currentPage, int totalItems, int itemsPerPage)
      => OnRenderUpdated(currentPage, GetTotalPages(totalItems, itemsPerPage));
   /// <summary>
   /// Rounds up: 45 items at 20 per page gives ceil(2.25) = 3, while 40 items gives 2.
   /// </summary>
   protected static int GetTotalPages(int totalItems, int itemsPerPage)
        => (int)Math.Ceiling(totalItems / (double)itemsPerPage);

   /// <summary>
   /// Checks whether pages were added, not whether Render ran; it warns and returns false when
   /// there are none.
   /// </summary>
   private bool AssertHasPages()
   {
      if (_workingDocument.Pages.Count == 0)
      {
         MessageBox.Show(
            "This document is empty! There were no records within the selected range.",
            Name,
            MessageBoxButtons.OK,
            MessageBoxIcon.Warning);
         return false;
      }
      else
      {
         return true;
      }
   }

   /// <summary>
   /// Begins printing the current document.
   /// </summary>
   /// <returns><see langword="true"/> if the document was printed; <see langword="false"/> if the user cancels the action.</returns>
   public bool Print()
   {
      if (!AssertHasPages())
      {
         return false;
      }
      // Runs after the empty check, so a report with pages that was never rendered throws here.
      if (RenderedDocument == null)
      {
         throw new InvalidOperationException("Document has not been rendered yet.");
      }

      var printDialog = new PrintDialog();

      // Proceeds only on a plain page print; a cancel or a selection choice returns false.
      if (PrintDialogExtensions.ShowDialogEx(printDialog) != true)
      {
         return false;
      }

      SetDocumentOrientation(printDialog);

      try
      {
         // Any exception while printing becomes an error box and a false result.
         printDialog.PrintDocument(RenderedDocument.DocumentPaginator, Name);
         return true;
      }
      catch (Exception)
      {
         MessageBox.Show(
            "The file could not be printed.  If you are using a PDF printer and are overwriting an existing file, make sure it is not open in another program and try again.",
            Name,
            MessageBoxButtons.OK,
            MessageBoxIcon.Error);
         return false;
      }
   }

   private void SetDocumentOrientation(PrintDialog printDialog)
   {
      var firstPage = _workingDocument.Pages.First().Child;

      if (firstPage.PrintTicket != null)
      {
         return;
      }

      var orientation = new PrintTicket();
      if (firstPage.Width > firstPage.Height)
      {
         orientation.PageOrientation = PageOrientation.Landscape;
      }
      else
      {
         orientation.PageOrientation = PageOrientation.Portrait;
      }

      System.Printing.ValidationResult result = printDialog.PrintQueue.MergeAndValidatePrintTicket(printDialog.PrintTicket, orientation, PrintTicketScope.DocumentScope);
      printDialog.PrintTicket = result.ValidatedPrintTicket;
   }

   /// <summary>
   /// Orientation follows the page's shape: 1056 wide by 816 tall gives landscape, 816 by 1056
   /// gives portrait, and a square page is portrait.
   /// </summary>
   private void SetPagePrintOrientation(FixedPage page)
   {
      var orientation = new PrintTicket();
      if (page.Width > page.Height)
      {
         orientation.PageOrientation = PageOrientation.Landscape;
      }
      else
      {
         orientation.PageOrientation = PageOrientation.Portrait;
      }

      page.PrintTicket = orientation;
   }

   /// <summary>
   /// With no listener given, a new DefaultTraceListener is used. Trace sources are refreshed, then
   /// each public static TraceSource property gets that listener at the given level, replacing any
   /// listener of the same name so repeated calls do not stack them.
   /// </summary>
   private void SetTracing(SourceLevels levels, TraceListener listener = null)
   {
      if (listener == null)
      {
         listener = new DefaultTraceListener();
      }

      PresentationTraceSources.Refresh();
      foreach (var item in typeof(PresentationTraceSources)
         .GetProperties(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public))
      {
         if (typeof(TraceSource).IsAssignableFrom(item.PropertyType))
         {
            var tracer = (TraceSource)item.GetValue(null, null);
            tracer.Listeners.Remove(listener.Name);
            tracer.Listeners.Add(listener);
            tracer.Switch.Level = levels;
         }
      }
   }

   /// <summary>
   /// Throws on null options. Returns false for an empty document or a cancelled file dialog,
   /// otherwise the outcome of saving, with the file action run only after a successful save.
   /// </summary>
   public bool ExportPdf(PdfExportOptions options)
   {
      if (options == null) throw new ArgumentNullException(nameof(options));

      if (!AssertHasPages())
      {
         return false;
      }

      var fileDialog = CreateSaveFileDialog("PDF|*.pdf");
      if (fileDialog.ShowDialog() == true)
      {
         // Converts the XPS package Render left in _xpsStream into the chosen file.
         var saved = TrySaveFile(() => XpsConverter.Convert(PdfSharp.Xps.XpsModel.XpsDocument.Open(_xpsStream), fileDialog.FileName, 0));

         if (saved)
         {
            PerformFileAction(options.FileSaveAction, fileDialog);
         }

         return saved;
      }

      return false;
   }

   /// <summary>
   /// Runs saveAction until it completes. An IOException shows an error and returns false at once,
   /// an UnauthorizedAccessException offers Retry or Cancel, and any other exception reaches the
   /// caller.
   /// </summary>
   protected bool TrySaveFile(Action saveAction)
   {
      if (saveAction == null) throw new ArgumentNullException(nameof(saveAction));

      // Note: may want to consider sophistication for handling permanent locked files
      bool isIORetry = false;
      do
      {
         // Cleared on each pass so a retry that succeeds leaves the loop.
         isIORetry = false;
         try
         {
            saveAction();
         }
         catch (IOException)
         {
            MessageBox.Show(
               "The file could not be saved.  If you are overwriting an existing file, make sure it is not open in another program and try again.",
               Name,
               MessageBoxButtons.OK,
               MessageBoxIcon.Error);
            return false;
         }
         catch (UnauthorizedAccessException)
         {
            var result = MessageBox.Show(
               "The file could not be saved.  Access was denied.  If your antivirus software blocked this action, consider adding an exception for Elbera.",
               Name,
               MessageBoxButtons.RetryCancel,
               MessageBoxIcon.Error);

            if (result == DialogResult.Retry)
            {
               isIORetry = true;
            }
            else
            {
               return false;
            }
         }
      }
      while (isIORetry);

      return true;
   }

   protected Microsoft.Win32.SaveFileDialog CreateSaveFileDialog(string filter)
   {
      return new Microsoft.Win32.SaveFileDialog
      {
         Filter = filter,
         FileName = Name
      };
   }

   protected static void PerformFileAction(FileSaveAction fileSaveAction, Microsoft.Win32.SaveFileDialog dialog)
   {
      switch (fileSaveAction)
      {
         case FileSaveAction.OpenFile:
            OpenFile(dialog);
            break;
         case FileSaveAction.OpenFolder:
            OpenFolder(dialog);
            break;
         default:
            break;
      }
   }

   /// <summary>
   /// OpenOrCreate does not truncate, so once action has written, the length is cut at the stream
   /// position; overwriting a 10 KB file with 4 KB leaves 4 KB and no leftover bytes.
   /// </summary>
   protected void CreateOrOverwriteFileStream(string fileName, Action<FileStream> action)
   {
      using var stream = new FileStream(fileName, FileMode.OpenOrCreate);
      action(stream);
      stream.SetLength(stream.Position);
   }

   private static void OpenFile(Microsoft.Win32.SaveFileDialog dialog)
   {
      // Shell execution opens the file with its associated application, and ErrorDialog lets the
      // shell show its own error window.
      var startInfo = new ProcessStartInfo
      {
         FileName = dialog.FileName,
         UseShellExecute = true,
         ErrorDialog = true,
      };

      try
      {
         // Only the Win32Exception with the HResult below is swallowed; other failures propagate.
         Process.Start(startInfo);
      }
      catch (Win32Exception ex) when (ex.HResult == -2147467259) // No default application configured
      {
      }
   }

   private static void OpenFolder(Microsoft.Win32.SaveFileDialog dialog)
   {
      // Opens Explorer with the saved file selected; the path is quoted so spaces survive.
      Process.Start("explorer.exe", "/select,\"" + dialog.FileName + "\"");
   }
}
