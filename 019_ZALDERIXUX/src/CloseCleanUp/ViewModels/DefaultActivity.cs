/*
 * Always-runnable step that shows indeterminate progress and simply waits 250 milliseconds.
 */
using System.Threading.Tasks;
namespace ZALDERIX.UX.CloseCleanUp.ViewModels;

public sealed class DefaultActivity : Activity
{
    public DefaultActivity()
    {
        SetIndeterminateProperty(isIndeterminate: true);
        SetZeroProgressProperty();
    }

    public override Task Run()
    {
        return Task.Delay(250);
    }

    public override bool CanRun() => true;
}
