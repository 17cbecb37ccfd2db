/*
 * Drives WinRTProxyManager contexts end to end and tracks the proxy process through the process
 * ids it logs. One test sends several requests and expects every answer from a single process.
 * Another kills that process and expects a ProxyException, then recovery in a new process. A third
 * checks that Shutdown ends the process. PidLog is handed in as the logger factory and is how the
 * tests learn which process served them.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using ZALDERIX.WinRTProxy;

namespace ZALDERIX.Tests.WinRTProxy;

public class ProxyTests
{
    /// <summary>
    /// Every await is bounded by WaitAsync with this limit, so a proxy that never answers fails the
    /// test instead of hanging it.
    /// </summary>
    private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(30);

    [Fact]
    public async Task Each_request_is_answered_by_the_proxy_process()
    {
        var log = new PidLog();
        using var ctx = new WinRTProxyManager(log).CreateContext();

        var current = await ctx.Instance.GetCurrentPackageInfo().WaitAsync(Timeout);
        Assert.Null(current!.Package);
        // The failure comes back as data on the result and is turned into an exception here. The
        // test expects the wrapped type name and a fixed HResult rather than a throw.
        var notPackaged = current.Exception!.ToException();
        Assert.Equal("System.InvalidOperationException", notPackaged.WrappedType);
        Assert.Equal(unchecked((int)0x80073D54), notPackaged.HResult);

        // An empty user string with this family name is expected to return an empty list and no
        // exception.
        var found = await ctx.Instance.FindPackagesForUserWithPackageTypes("", "Example.App_abc", PackageTypes.Main).WaitAsync(Timeout);
        Assert.Null(found!.Exception);
        Assert.Empty(found.Packages!);

        var launch = await ctx.Instance.LaunchApp("Example.App_abc", "App").WaitAsync(Timeout);
        Assert.Null(launch!.Exception);
        Assert.False(launch.Launched);

        var store = await ctx.Instance.GetMicrosoftStoreStatistics("9ABCDEFGHIJK").WaitAsync(Timeout);
        Assert.False(store!.HasMicrosoftStore);
        Assert.False(store.IsProductAllowedToInstall);
        Assert.Null(store.IsProductApplicable);
        // The store check reports the failing step by name in ExceptionOnStep rather than through
        // the call failing.
        Assert.Equal("SCSPurchaseRightsValidation", store.ExceptionOnStep);

        // All four requests were served by one started process.
        Assert.Single(log.Pids);
    }

    [Fact]
    public async Task A_failed_proxy_process_throws_ProxyException_and_the_next_request_starts_a_new_one()
    {
        var log = new PidLog();
        using var ctx = new WinRTProxyManager(log).CreateContext();
        await ctx.Instance.GetCurrentPackageInfo().WaitAsync(Timeout);
        // Exactly one pid must have been logged by now, or Single throws. Waiting for exit makes
        // sure the next request meets a dead process.
        using (var host = Process.GetProcessById(log.Pids.Single()))
        {
            host.Kill();
            await host.WaitForExitAsync().WaitAsync(Timeout);
        }

        // The request that finds the process gone fails with ProxyException, and the next one
        // starts a fresh process, so two distinct pids are logged.
        await Assert.ThrowsAsync<ProxyException>(() => ctx.Instance.GetCurrentPackageInfo().WaitAsync(Timeout));

        Assert.NotNull(await ctx.Instance.GetCurrentPackageInfo().WaitAsync(Timeout));
        Assert.Equal(2, log.Pids.Distinct().Count());
    }

    [Fact]
    public async Task Shutdown_ends_the_proxy_process()
    {
        var log = new PidLog();
        using var ctx = new WinRTProxyManager(log).CreateContext();
        await ctx.Instance.GetCurrentPackageInfo().WaitAsync(Timeout);

        await ctx.Instance.Shutdown().WaitAsync(Timeout);

        // GetProcessById throws ArgumentException when no process with that id is running.
        Assert.Throws<ArgumentException>(() => Process.GetProcessById(log.Pids.Single()));
    }

    /// <summary>
    /// The logger the program hands in; records the process ids that Proxy logs as it starts them.
    /// </summary>
    private sealed class PidLog : ILoggerFactory, ILogger
    {
        public ConcurrentQueue<int> Pids { get; } = new();
        /// <summary>
        /// Every category gets this same instance, so logs from all loggers land in one queue.
        /// </summary>
        public ILogger CreateLogger(string categoryName) => this;
        public void AddProvider(ILoggerProvider provider) { }
        public void Dispose() { }
        public IDisposable? BeginScope<TState>(TState state) where TState : notnull => null;
        /// <summary>
        /// Enabled for every level, so no pid message is filtered out before Log.
        /// </summary>
        public bool IsEnabled(LogLevel logLevel) => true;
        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception? exception, Func<TState, Exception?, string> formatter)
        {
            // Only structured state is inspected: the first entry keyed pid is taken, and it is
            // recorded only when its value is an int.
            if (state is IEnumerable<KeyValuePair<string, object?>> values && values.FirstOrDefault(v => v.Key == "pid").Value is int pid)
            {
                Pids.Enqueue(pid);
            }
        }
    }
}
