/*
 * Backs the window that displays a rendered report and offers actions on it. The ActionViewModel
 * subclasses carry no behaviour of their own; each wraps one command and its type tells which
 * action it is. On construction the viewer checks which capability interfaces the report
 * implements and adds one action per match, in the order print, PDF, XLSX, documentation, next to
 * a close command. Print and export actions are enabled only when the report has at least one
 * page.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Windows.Documents;
using ReactiveUI;
using ZALDERIX.Data;
using ZALDERIX.ReportGen;
using ZALDERIX.ReportGen.Export;
using ZALDERIX.UX.Documentation;

namespace ZALDERIX.UX.Print.ReportViewer.ViewModels
{
    public abstract class ActionViewModel
    {
        public ReactiveCommand<Unit, Unit> Command { get; }

        public ActionViewModel(ReactiveCommand<Unit, Unit> command)
        {
            Command = command ?? throw new ArgumentNullException(nameof(command));
        }
    }

    public sealed class PrintActionViewModel : ActionViewModel
    {
        public PrintActionViewModel(ReactiveCommand<Unit, Unit> command) : base(command) { } 
    }

    public sealed class ExportPdfActionViewModel : ActionViewModel
    {
        public ExportPdfActionViewModel(ReactiveCommand<Unit, Unit> command) : base(command) { }
    }

    public sealed class ExportXlsxActionViewModel : ActionViewModel
    {
        public ExportXlsxActionViewModel(ReactiveCommand<Unit, Unit> command) : base(command) { }
    }

    public sealed class GetDocumentationViewModel : ActionViewModel
    {
        public GetDocumentationViewModel(ReactiveCommand<Unit, Unit> command) : base (command) { }
    }

    public sealed class ReportViewerViewModel : UXViewModel, IHasCloseViewBehavior
    {
        private Report Report { get; }

        private ILocalOnlyDataContextBuilder DataContextBuilder { get; }

        public ActionBarViewModel ActionBarViewModel { get; }

        /// <summary>
        /// Document, Name and PageCount read through to the report passed in, so they reflect its
        /// state whenever the view reads them.
        /// </summary>
        public FixedDocumentSequence Document => Report.RenderedDocument;

        public string Name => Report.Name;

        public int PageCount => Report.PageCount;

        private IObservable<bool> CanPrint { get; }

        public CloseViewBehavior CloseViewBehavior { get; } = new CloseViewBehavior();

        public ReportViewerViewModel(Report report, ILocalOnlyDataContextBuilder dataContextBuilder)
        {
            Report = report ?? throw new ArgumentNullException(nameof(report));
            DataContextBuilder = dataContextBuilder ?? throw new ArgumentNullException(nameof(dataContextBuilder));
            ActionBarViewModel =
                new ActionBarViewModel(ReactiveCommand.Create(CloseViewBehavior.ViewModelTryPerformClose));

            // Observable.Start evaluates PageCount once on a background scheduler and completes,
            // so the print and export actions keep that single value; a report with 0 pages leaves
            // them disabled.
            CanPrint = Observable.Start(() => PageCount > 0).ObserveOnMainThread();

            AppendActions();
        }

        private void AppendActions()
        {
            // A report implementing several capability interfaces gets one action for each; one
            // implementing none shows only the close command.
            if (Report is IPrint printable)
            {
                // Print's return value is ignored here, so the viewer stays open whatever it
                // returns.
                ActionBarViewModel.Add(new PrintActionViewModel(ReactiveCommand.Create(() => { printable.Print(); }, CanPrint)));
            }

            if (Report is IExportPdf exportablePdf)
            {
                ActionBarViewModel.Add(new ExportPdfActionViewModel(ReactiveCommand.Create(() =>
                {
                    // Each click opens its own local data instance to read the saved print and
                    // save settings and disposes it afterwards.
                    using var data = DataContextBuilder.GetLocalOnlyInstance();
                    exportablePdf.ExportPdf(new PdfExportOptions(data.LocalContext.PrintingSaving.Read()));
                }, CanPrint)));
            }

            if (Report is IExportXlsx exportableXlsx)
            {
                ActionBarViewModel.Add(new ExportXlsxActionViewModel(ReactiveCommand.Create(() =>
                {
                    using var data = DataContextBuilder.GetLocalOnlyInstance();
                    exportableXlsx.ExportXlsx(new XlsxExportOptions(data.LocalContext.PrintingSaving.Read()));
                }, CanPrint)));
            }

            if (Report is IGetDocumentation getDocumentation)
            {
                // Documentation has no CanPrint guard, so it is available even when the report has
                // no pages.
                ActionBarViewModel.Add(
                    new GetDocumentationViewModel(
                        ReactiveCommand.Create(() =>
                                               {
                                                   HelpService.Instance.Show(getDocumentation.GetArticleId());
                                               })));
            }
        }
    }
}
