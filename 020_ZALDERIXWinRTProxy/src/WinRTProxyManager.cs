/*
 * Owns one Proxy for the whole application and hands it out through contexts. Each context is
 * recorded in a set when created and removed when disposed. A lock guards the set, since contexts
 * may be created and disposed from different threads.
 */
using Microsoft.Extensions.Logging;

namespace ZALDERIX.WinRTProxy;
/// <summary>
/// This is meant to be a singleton, which means dependency injection.
/// </summary>
public sealed class WinRTProxyManager
{
    private readonly Proxy _proxy;
    /// <summary>
    /// Keyed by reference, as WinRTProxyContext does not override equality.
    /// </summary>
    private readonly HashSet<WinRTProxyContext> _contexts = [];
    private readonly object _lock = new();

    public WinRTProxyManager(ILoggerFactory loggerFactory)
    {
        _proxy = new Proxy(loggerFactory, null);
        return;
    }
    public WinRTProxyContext CreateContext()
    {
        lock (_lock)
        {
            var context = new WinRTProxyContext(_proxy, OnContextDisposed);
            _contexts.Add(context);
            return context;
        }
    }
    private void OnContextDisposed(WinRTProxyContext context)
    {
        // Removal is guarded by the same lock as insertion, and removing a context twice is
        // harmless because HashSet.Remove just returns false.
        lock (_lock) _contexts.Remove(context);
        return;
    }
}
