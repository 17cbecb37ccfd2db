/*
 * Builds the print, save-to-PDF, view and cancel commands shared by report-preparation screens.
 * Each of the three output commands awaits the supplied render function, then fetches the report
 * through the getReport delegate and acts on it, closing through onClose on success. A private
 * event feeds the commands' merged IsExecuting streams back into their own can-execute input, so
 * while any one runs all three are disabled. Cancel closes the view and, through TakeUntil, also
 * ends whichever output command is running.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using ReactiveUI;
using ZALDERIX.Data;
using ZALDERIX.ReportGen;


namespace ZALDERIX.UX.Print
{
    public sealed class CommonPrintActionsViewModel : UXViewModel
    {
        private ILocalOnlyDataContextBuilder DataContextBuilder { get; }

        public ReactiveCommand<Unit, Unit> PrintCommand { get; }

        public ReactiveCommand<Unit, Unit> SavePdfCommand { get; }

        public ReactiveCommand<Unit, Unit> ViewCommand { get; }

        public ReactiveCommand<Unit, Unit> CancelCommand { get; }

        public IObservable<bool> IsBusyObservable { get;private set; }

        private event Action<bool> IsBusyChanged;

        private IObservable<bool> IsNotBusyObservable { get; }


        public CommonPrintActionsViewModel(IPrepareReportViewModel parent, Action onClose, Func<Report> getReport, ILocalOnlyDataContextBuilder dataContextBuilder, Func<CancellationToken, Task> renderFunc)
        {

            DataContextBuilder = dataContextBuilder ?? throw new ArgumentNullException(nameof(dataContextBuilder));

            // The event breaks a cycle: each command needs this can-execute stream when it is
            // created, but the busy flags behind it come from the commands' own IsExecuting, which
            // exist only afterwards.
            IsNotBusyObservable = Observable.FromEvent<bool>(
                    handler =>
                    {
                        IsBusyChanged += handler;
                    },
                    handler =>
                    {
                        IsBusyChanged -= handler;
                    })
                .Select(isBusy => !isBusy);


            CancelCommand = ReactiveCommand.Create(onClose);

            // TakeUntil unsubscribes from StartAsync when CancelCommand fires, which signals ct
            // and so cancels a render still in progress.
            PrintCommand = ReactiveCommand.CreateFromObservable(
                () => Observable
                    .StartAsync(async ct =>
                    {
                        await renderFunc(ct).ConfigureAwait(true);
                        // If Print returns false the view stays open.
                        if (getReport().Print())
                        {
                            onClose();
                        }
                    })
                    .TakeUntil(CancelCommand),
                IsNotBusyObservable);

            ViewCommand = ReactiveCommand.CreateFromObservable(
                () => Observable
                    .StartAsync(async ct =>
                    {
                        // Unlike print and PDF, the viewer opens and the view closes whenever
                        // rendering succeeds.
                        await renderFunc(ct);

                        parent.OpenReportViewer(
                            new UX.Print.ReportViewer.ViewModels.ReportViewerViewModel(getReport(), DataContextBuilder));

                        onClose();
                    })
                    .TakeUntil(CancelCommand), IsNotBusyObservable);

            SavePdfCommand = ReactiveCommand.CreateFromObservable(
                () => Observable
                    .StartAsync(async ct =>
                    {
                        await renderFunc(ct);
                        // A fresh local data instance supplies the stored print and save settings
                        // for the export and is disposed when the lambda ends.
                        using var data = DataContextBuilder.GetLocalOnlyInstance();
                        if (getReport().ExportPdf(new ReportGen.Export.PdfExportOptions(data.LocalContext.PrintingSaving.Read())))
                        {
                            onClose();
                        }
                    })
                    .TakeUntil(CancelCommand), IsNotBusyObservable);

            IsBusyObservable = Observable.Merge(PrintCommand.IsExecuting, ViewCommand.IsExecuting,
                SavePdfCommand.IsExecuting);

            // Relays each command's busy state to IsBusyChanged, closing the loop set up above.
            IsBusyObservable.Subscribe(isBusy =>
            {
                IsBusyChanged?.Invoke(isBusy);
            });
                
        }
    }
}
