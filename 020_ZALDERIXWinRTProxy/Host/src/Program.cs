/*
 * The WinRT proxy process that Proxy starts. It reads each request from the pipe whose handle is
 * its first argument, asks the Windows package manager or the Microsoft Store, and writes the
 * result to the pipe whose handle is its second argument. A failure while asking Windows goes back
 * in the result. It ends on Shutdown or when the program closes its pipe.
 */
using System.IO.Pipes;
using Microsoft.Extensions.Logging.Abstractions;
using Windows.ApplicationModel.Store.Preview.InstallControl;
using Windows.Management.Deployment;
using AppModel = Windows.ApplicationModel;

namespace ZALDERIX.WinRTProxy.Host;
internal static class Program
{
    /// <summary>
    /// The Store's own package identity, used to find its installed package and to ask whether
    /// policy blocks it.
    /// </summary>
    private const string StorePackageFamilyName = "Microsoft.WindowsStore_8wekyb3d8bbwe";
    private const string StoreName = "Microsoft.WindowsStore";
    private const string StorePublisher = "CN=Microsoft Corporation, O=Microsoft Corporation, L=Redmond, S=Washington, C=US";

    private static async Task<int> Main(string[] args)
    {
        // args[0] is the client handle of the program's outgoing pipe and args[1] that of its
        // incoming one, so the order must match how the program passes them.
        using var input = new AnonymousPipeClientStream(PipeDirection.In, args[0]);
        using var output = new AnonymousPipeClientStream(PipeDirection.Out, args[1]);
        var reader = new ProxyPipeReader(input, NullLoggerFactory.Instance);
        var writer = new ProxyPipeWriter(output, NullLoggerFactory.Instance);
        // One request is read and exactly one answer is written before the next read, which keeps
        // each answer paired with its request.
        while (true)
        {
            Datagram request;
            try
            {
                request = reader.ReadDatagram();
            }
            catch (EndOfStreamException)
            {
                // End of stream means the program closed its end of the pipe, so the process ends
                // normally.
                return 0;
            }
            if (request.MessageKind == MessageKinds.Shutdown)
            {
                // The acknowledgement is written before returning, so the program receives
                // ShutdownResult and can then wait for this process to exit.
                writer.WriteMessage(new ShutdownResult());
                return 0;
            }
            // An unknown kind makes Answer throw InvalidDataException, which is not caught here
            // and ends the process; the program then sees its pipe close.
            writer.WriteMessage(await Answer(request));
        }
    }

    /// <summary>
    /// Chooses the handler by MessageKind; the payload is assumed present for each kind.
    /// </summary>
    private static async Task<Message> Answer(Datagram request)
    {
        if (request.MessageKind == MessageKinds.GetCurrentPackageInfo) { return GetCurrentPackageInfo(); }
        if (request.MessageKind == MessageKinds.FindPackagesForUserWithPackageTypes) { return FindPackages(request.PayloadAs<FindPackagesForUserWithPackageTypes>()!); }
        if (request.MessageKind == MessageKinds.LaunchApp) { return await LaunchApp(request.PayloadAs<LaunchApp>()!); }
        if (request.MessageKind == MessageKinds.GetMicrosoftStoreStatistics) { return await GetMicrosoftStoreStatistics(request.PayloadAs<GetMicrosoftStoreStatistics>()!); }
        throw new InvalidDataException($"Unknown message kind {request.MessageKind}.");
    }

    private static GetCurrentPackageInfoResult GetCurrentPackageInfo()
    {
        try
        {
            // Package.Current throws when this process has no package identity; that failure goes
            // back in Exception rather than being thrown.
            return new() { Package = ToPackage(AppModel.Package.Current), Exception = null };
        }
        catch (Exception ex)
        {
            return new() { Package = null, Exception = ToExceptionInfo(ex) };
        }
    }

    private static FindPackagesForUserWithPackageTypesResult FindPackages(FindPackagesForUserWithPackageTypes request)
    {
        try
        {
            // The cast through uint works because PackageTypes mirrors the WinRT flag values, so
            // the bits pass over unchanged.
            var packages = new PackageManager().FindPackagesForUserWithPackageTypes(
                request.UserSecurityId, request.PackageFamilyName, (Windows.Management.Deployment.PackageTypes)(uint)request.PackageTypes);
            return new() { Packages = packages.Select(ToPackage).ToArray(), Exception = null };
        }
        catch (Exception ex)
        {
            return new() { Packages = null, Exception = ToExceptionInfo(ex) };
        }
    }

    private static async Task<LaunchAppResult> LaunchApp(LaunchApp request)
    {
        try
        {
            // An empty user security id means the current user; the entry must match the
            // AppUserModelId built as family name, "!", app id (family F and app A give "F!A").
            var entry = new PackageManager()
                .FindPackagesForUserWithPackageTypes(string.Empty, request.PackageFamilyName, Windows.Management.Deployment.PackageTypes.Main)
                .SelectMany(p => p.GetAppListEntries())
                .FirstOrDefault(e => e.AppUserModelId == $"{request.PackageFamilyName}!{request.AppId}");
            // Launched is false when no entry matches or LaunchAsync reports false, and null only
            // when an exception was caught.
            return new() { Launched = entry is not null && await entry.LaunchAsync(), Exception = null };
        }
        catch (Exception ex)
        {
            return new() { Launched = null, Exception = ToExceptionInfo(ex) };
        }
    }

    private static async Task<GetMicrosoftStoreStatisticsResult> GetMicrosoftStoreStatistics(GetMicrosoftStoreStatistics request)
    {
        // Only the applicability check below is guarded; a failure in this lookup, the policy
        // check or the install-allowed check leaves the method, is not caught by Answer either,
        // and ends the process.
        var store = new PackageManager()
            .FindPackagesForUserWithPackageTypes(string.Empty, StorePackageFamilyName, Windows.Management.Deployment.PackageTypes.Main)
            .FirstOrDefault();
        var installManager = new AppInstallManager();
        bool? applicable = null;
        Exception? applicabilityException = null;
        try
        {
            // An empty SKU id is passed, so only the product id is asked about.
            applicable = await installManager.GetIsApplicableAsync(request.ProductId, string.Empty);
        }
        catch (Exception ex)
        {
            applicabilityException = ex;
        }
        // The exception fields stay null when the applicability check succeeded; ExceptionOnStep
        // is the Data entry "PackagingExceptionStep" when it holds a string, otherwise null.
        return new()
        {
            HasMicrosoftStore = store is not null,
            MicrosoftStoreVersion = store is null ? null : ToVersion(store.Id.Version).ToString(),
            IsStorePackageDisabled = store?.Status.Disabled,
            IsStoreBlockedByPolicy = await installManager.IsStoreBlockedByPolicyAsync(StoreName, StorePublisher),
            AppInstallerManagerAutoUpdateSetting = installManager.AutoUpdateSetting.ToString(),
            IsProductAllowedToInstall = await installManager.GetIsAppAllowedToInstallAsync(request.ProductId),
            IsProductApplicable = applicable,
            ExceptionOnStep = applicabilityException?.Data["PackagingExceptionStep"] as string,
            ExceptionType = applicabilityException?.GetType().FullName,
            ExceptionMessage = applicabilityException?.Message,
            ExceptionHResult = applicabilityException?.HResult,
        };
    }

    /// <summary>
    /// Copies the WinRT package into the pipe's message type, with Architecture as its integer
    /// value and each app list entry's id and display text.
    /// </summary>
    private static Package ToPackage(AppModel.Package package) => new()
    {
        DisplayName = package.DisplayName,
        PublisherDisplayName = package.PublisherDisplayName,
        Description = package.Description,
        InstalledPath = package.InstalledPath,
        PackageId = new()
        {
            Architecture = (int)package.Id.Architecture,
            FamilyName = package.Id.FamilyName,
            FullName = package.Id.FullName,
            Name = package.Id.Name,
            Publisher = package.Id.Publisher,
            PublisherId = package.Id.PublisherId,
            ResourceId = package.Id.ResourceId,
            Version = ToVersion(package.Id.Version),
        },
        AppListEntries = package.GetAppListEntries().Select(e => new AppListEntry
        {
            AppUserModelId = e.AppUserModelId,
            Description = e.DisplayInfo.Description,
            DisplayName = e.DisplayInfo.DisplayName,
        }).ToArray(),
    };

    private static Version ToVersion(AppModel.PackageVersion version) => new(version.Major, version.Minor, version.Build, version.Revision);

    /// <summary>
    /// A null stack trace is sent as an empty string.
    /// </summary>
    private static ExceptionInfo ToExceptionInfo(Exception ex) => new()
    {
        Type = ex.GetType().FullName!,
        Message = ex.Message,
        StackTrace = ex.StackTrace ?? string.Empty,
        HResult = ex.HResult,
    };
}
