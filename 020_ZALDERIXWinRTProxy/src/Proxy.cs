/*
 * Talks to the proxy process, which asks Windows what this process may not ask itself. The process
 * is started on the first request and owned here with its two pipes; each request goes out as a
 * Datagram through a ProxyPipeWriter and its answer comes back through a ProxyPipeReader, one
 * request at a time. A failure to start or talk to the process is thrown as a ProxyException and
 * the process is dropped, so the next request starts a new one. A failure inside the process comes
 * back in the result's ExceptionInfo.
 */
using System.Diagnostics;
using System.IO.Pipes;
using Microsoft.Extensions.Logging;

namespace ZALDERIX.WinRTProxy;
public sealed class Proxy
{
    /// <summary>
    /// AppContext setting (runtimeconfig.json "configProperties") that names the proxy executable;
    /// without it the executable is looked for beside this program.
    /// </summary>
    public const string HostPathSetting = "ZALDERIX.WinRTProxy.HostPath";
    private const string HostName = "ZALDERIX.WinRTProxy.Host";
    /// <summary>
    /// A child inherits every inheritable pipe handle open when it starts, so proxies start one at a time.
    /// </summary>
    private static readonly object StartLock = new();

    private readonly ILoggerFactory _loggerFactory;
    private readonly ILogger _logger;
    private readonly string _hostPath;
    private readonly SemaphoreSlim _gate = new(1, 1);
    private Process? _process;
    private AnonymousPipeServerStream? _toHost;
    private AnonymousPipeServerStream? _fromHost;
    private ProxyPipeWriter? _writer;
    private ProxyPipeReader? _reader;

    public Proxy(ILoggerFactory loggerFactory, string? hostPath = null)
    {
        _loggerFactory = loggerFactory ?? throw new ArgumentNullException(nameof(loggerFactory));
        _logger = loggerFactory.CreateLogger<Proxy>();
        _hostPath = hostPath ?? AppContext.GetData(HostPathSetting) as string
            ?? Path.Combine(AppContext.BaseDirectory, OperatingSystem.IsWindows() ? HostName + ".exe" : HostName);
    }

    public async Task<GetMicrosoftStoreStatisticsResult?> GetMicrosoftStoreStatistics(string productId) =>
        (await Send(new GetMicrosoftStoreStatistics { ProductId = productId }, MessageKinds.GetMicrosoftStoreStatisticsResult).ConfigureAwait(false))
            .PayloadAs<GetMicrosoftStoreStatisticsResult>();

    public async Task<GetCurrentPackageInfoResult?> GetCurrentPackageInfo() =>
        (await Send(new GetCurrentPackageInfo(), MessageKinds.GetCurrentPackageInfoResult).ConfigureAwait(false))
            .PayloadAs<GetCurrentPackageInfoResult>();

    public async Task<FindPackagesForUserWithPackageTypesResult?> FindPackagesForUserWithPackageTypes(string userSecurityId, string packageFamilyName, PackageTypes packageTypes) =>
        (await Send(new FindPackagesForUserWithPackageTypes { UserSecurityId = userSecurityId, PackageFamilyName = packageFamilyName, PackageTypes = packageTypes },
            MessageKinds.FindPackagesForUserWithPackageTypesResult).ConfigureAwait(false))
            .PayloadAs<FindPackagesForUserWithPackageTypesResult>();

    public async Task<LaunchAppResult?> LaunchApp(string packageFamilyName, string appId) =>
        (await Send(new LaunchApp { PackageFamilyName = packageFamilyName, AppId = appId }, MessageKinds.LaunchAppResult).ConfigureAwait(false))
            .PayloadAs<LaunchAppResult>();

    /// <summary>
    /// Asks the proxy process to end and waits until it has; a later request starts a new one.
    /// </summary>
    public async Task Shutdown()
    {
        if (_process is not null)
        {
            await Send(new Shutdown(), MessageKinds.ShutdownResult).ConfigureAwait(false);
        }
    }

    private async Task<Datagram> Send(Message request, int resultKind)
    {
        Datagram datagram = request.ToDatagram();
        await _gate.WaitAsync().ConfigureAwait(false);
        try
        {
            if (_process is null) { Start(); }
            await _writer!.WriteDatagramAsync(datagram).ConfigureAwait(false);
            Datagram answer = await _reader!.ReadDatagramAsync().ConfigureAwait(false);
            if (answer.MessageKind != resultKind)
            {
                throw new InvalidDataException($"Expected message kind {resultKind} but got {answer.MessageKind}.");
            }
            if (request is Shutdown)
            {
                await _process!.WaitForExitAsync().ConfigureAwait(false);
                Stop();
            }
            return answer;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "The WinRT proxy failed on message kind {kind}.", datagram.MessageKind);
            Stop();
            throw new ProxyException($"The WinRT proxy failed on message kind {datagram.MessageKind}.", ex);
        }
        finally
        {
            _gate.Release();
        }
    }

    private void Start()
    {
        lock (StartLock)
        {
            _toHost = new AnonymousPipeServerStream(PipeDirection.Out, HandleInheritability.Inheritable);
            _fromHost = new AnonymousPipeServerStream(PipeDirection.In, HandleInheritability.Inheritable);
            ProcessStartInfo startInfo = new(_hostPath) { UseShellExecute = false, CreateNoWindow = true };
            startInfo.ArgumentList.Add(_toHost.GetClientHandleAsString());
            startInfo.ArgumentList.Add(_fromHost.GetClientHandleAsString());
            try
            {
                _process = Process.Start(startInfo)!;
            }
            finally
            {
                // The child holds its own copies now; closing ours lets a dead child be seen as a closed pipe.
                _toHost.DisposeLocalCopyOfClientHandle();
                _fromHost.DisposeLocalCopyOfClientHandle();
            }
        }
        _logger.LogInformation("Started the WinRT proxy process {pid} from {path}.", _process.Id, _hostPath);
        _writer = new ProxyPipeWriter(_toHost, _loggerFactory);
        _reader = new ProxyPipeReader(_fromHost, _loggerFactory);
    }

    private void Stop()
    {
        if (_process is { HasExited: false }) { _process.Kill(); }
        _process?.Dispose();
        _toHost?.Dispose();
        _fromHost?.Dispose();
        _process = null;
        _toHost = _fromHost = null;
        _writer = null;
        _reader = null;
    }
}
