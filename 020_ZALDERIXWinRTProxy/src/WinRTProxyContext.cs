/*
 * Marks one user's borrowing of the shared proxy: Instance exposes it, and Dispose hands the
 * context back to the callback supplied by its creator.
 */
namespace ZALDERIX.WinRTProxy;
/// <summary>
/// This represents a usage scope of the WinRT proxy.
/// </summary>
public sealed class WinRTProxyContext : IDisposable
{
    private readonly Action<WinRTProxyContext> _onDispose;
    public Proxy Instance { get; }

    public WinRTProxyContext(Proxy instance, Action<WinRTProxyContext> onDispose)
    {
        Instance = instance;
        _onDispose = onDispose;
    }

    /// <summary>
    /// Disposal does nothing to the Proxy itself; it only runs the callback, so the shared instance
    /// outlives every context.
    /// </summary>
    public void Dispose() => _onDispose(this);
}
