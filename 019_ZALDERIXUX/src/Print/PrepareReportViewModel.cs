/*
 * Base for screens that gather report options, render a report on demand and hand it to the shared
 * print actions. The constructor wires a range selector, a progress display and a
 * CommonPrintActionsViewModel whose commands call Render and then read Report. Render produces the
 * report once through the derived RenderInternal, and the result stays cached in Report until the
 * range selector or any property other than IsBusy changes, which clears it so the next action
 * renders again.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using ReactiveUI;
using ZALDERIX.Data;
using ZALDERIX.ReportGen;
using ZALDERIX.UX.Print.RangeSelector.ViewModels;
using ZALDERIX.UX.Print.ReportProgress.ViewModels;
using ZALDERIX.UX.Print.ReportViewer.ViewModels;
using ZALDERIX.UX.Print.ReportViewer.Views;

namespace ZALDERIX.UX.Print
{
    public abstract class PrepareReportViewModel<TReport> : UXViewModel, IPrepareReportViewModel, IHasCloseViewBehavior 
        where TReport : Report
    {
        public RangeSelectorViewModel RangeSelectorViewModel { get; }

        public CommonPrintActionsViewModel ActionBarViewModel { get; }

        public ReportProgressViewModel ReportProgressViewModel { get;  }

        private readonly ObservableAsPropertyHelper<bool> _isBusy;
        public CloseViewBehavior CloseViewBehavior { get; } = new CloseViewBehavior();

        public bool IsBusy => _isBusy.Value;

        protected TReport? Report { get; set; }


        public PrepareReportViewModel(ILocalOnlyDataContextBuilder dataContextBuilder)
        {
            if (dataContextBuilder == null) throw new ArgumentNullException(nameof(dataContextBuilder));

            RangeSelectorViewModel = new RangeSelectorViewModel();
            ReportProgressViewModel = new ReportProgressViewModel();
            // The getReport delegate throws while Report is null, so every action must await
            // Render before reading it.
            ActionBarViewModel =
                new CommonPrintActionsViewModel(this, CloseViewBehavior.ViewModelTryPerformClose, () => (Report ?? throw new InvalidOperationException("Report has not been rendered yet.")), dataContextBuilder, Render);
             
            // IsBusy mirrors the action bar's busy stream, starting at false and subscribing
            // immediately.
            ActionBarViewModel.IsBusyObservable.ToProperty(this, vm => vm.IsBusy, out _isBusy, false, false, null);

               
            RangeSelectorViewModel.Changed.Subscribe(_ => { Report = null; });
            // A changed option (sort, scope, district, address, signature, backlog) makes the earlier render stale.
            Changed.Where(e => e.PropertyName != nameof(IsBusy)).Subscribe(_ => { Report = null; });
        }

        protected abstract Task RenderInternal(CancellationToken ct);

        public async Task Render(CancellationToken ct)
        {
            // A cached report is reused: viewing after printing with unchanged options skips a
            // second render.
            if (Report != null)
            {
                return;
            }
            try
            {
                // Derived classes may assign Report before its pages finish rendering, so without
                // the reset below a partial report would be reused by the early return.
                await RenderInternal(ct);
            }
            catch
            {
                // A failed or cancelled render leaves nothing to print; the next action renders again.
                Report = null;
                throw;
            }
        }

        public void OpenReportViewer(ReportViewerViewModel rvvm)
        {
            var reportViewer = new ZALDERIX.UX.Print.ReportViewer.Views.ReportViewerWindow();
            // Single throws unless exactly one open form is named MainFrame.
            var mainFrame = System.Windows.Forms.Application.OpenForms
                .Cast<Form>()
                .Single(f => f.Name == "MainFrame");
            reportViewer.SetOwner(mainFrame);
            reportViewer.DataContext = rvvm;
            reportViewer.Show();           
        }
    }
}
