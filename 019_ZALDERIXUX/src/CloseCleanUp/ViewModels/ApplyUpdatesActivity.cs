/*
 * Applies pending updates through the updater when it reports releases ready. Initialize must set
 * the error callback before Run. Any exception from applying is caught and reported through that
 * callback, so Run never faults.
 */
using System;
using System.Threading.Tasks;
using ZALDERIX.Services.Update;

namespace ZALDERIX.UX.CloseCleanUp.ViewModels;

public sealed class ApplyUpdatesActivity : Activity
{
    public ApplyUpdatesActivity(IUpdater updater)
    {
        Updater = updater ?? throw new ArgumentNullException(nameof(updater));

        SetIndeterminateProperty(isIndeterminate: true);
        SetZeroProgressProperty();
    }

    private IUpdater Updater { get; }

    private Action? UpdateErrorAction { get; set; }

    public void Initialize(Action updateErrorAction)
    {
        UpdateErrorAction = updateErrorAction ?? throw new ArgumentNullException(nameof(updateErrorAction));
    }

    public override async Task Run()
    {
        try
        {
            await Updater.ApplyReleases(null).ConfigureAwait(false);
        }
        catch (Exception)
        {
            UpdateErrorAction!();
        }
    }

    public override bool CanRun() => Updater.CanApplyReleases;
}
