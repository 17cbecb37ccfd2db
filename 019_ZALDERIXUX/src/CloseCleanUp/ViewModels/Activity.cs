/*
 * Base for clean-up steps, each reporting progress and indeterminate state and saying whether it
 * should run. Subclass constructors must call both Set helpers, since the property helpers are
 * assigned only there and each value then stays constant.
 */
using System.Threading.Tasks;
using System.Reactive.Linq;
using ReactiveUI;

namespace ZALDERIX.UX.CloseCleanUp.ViewModels;

public abstract class Activity : UXViewModel
{
    protected ObservableAsPropertyHelper<int> _progress;
    protected ObservableAsPropertyHelper<bool> _indeterminate;

    public int Progress => _progress.Value;
    public bool Indeterminate => _indeterminate.Value;

    protected void SetIndeterminateProperty(bool isIndeterminate)
        => Observable.Return(isIndeterminate)
                     .ToProperty(this, vm => vm.Indeterminate, out _indeterminate);

    protected void SetZeroProgressProperty()
        => Observable.Return(0)
                     .ToProperty(this, vm => vm.Progress, out _progress);

    public abstract bool CanRun();
    public abstract Task Run();
}
