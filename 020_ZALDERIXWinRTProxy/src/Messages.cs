/*
 * Declares the request and result messages exchanged with the helper process, plus the data shapes
 * they carry. Every message turns itself into a Datagram tagged with its kind number from
 * MessageKinds. The two shutdown messages each reuse one cached Datagram with an empty payload,
 * while the rest serialize their public properties to UTF-8 JSON through Message.ToMessage. Each
 * request has a matching result type. The package and launch results pair their data with a
 * nullable ExceptionInfo describing a failure on the helper side, which ToException turns into a
 * WrappedProxyException that can be thrown locally.
 */
using System.Text.Json;

namespace ZALDERIX.WinRTProxy;
public sealed class Shutdown : Message
{
    /// <summary>
    /// Shutdown has no properties, so a single static Datagram is built once and returned on every
    /// call instead of serializing anew.
    /// </summary>
    private static readonly Datagram MessageInstance = new(MessageKinds.Shutdown, []);
    public override Datagram ToDatagram() => MessageInstance;
}
public sealed class ShutdownResult : Message
{
    /// <summary>
    /// Same caching as Shutdown, but tagged with the negated kind so the reply can be told apart
    /// from the request.
    /// </summary>
    private static readonly Datagram MessageInstance = new(MessageKinds.ShutdownResult, []);
    public override Datagram ToDatagram() => MessageInstance;
}

public sealed class GetMicrosoftStoreStatistics : Message
{
    /// <summary>
    /// This automatically appears in the app window but regardless of if it does or does not, most products do not have an xbox minimum
    /// version requirement so this likely won't matter.
    /// </summary>
    /// <remarks>
    /// Another interesting thing to note here is that we're using a productid as appid in the pkgxml, and we need to.
    /// The format of a productid is "xyz..." while the appid of an app is a PackageFamilyName appended with a "!App".
    /// </remarks>
    public required string ProductId { get; init; }
    /// <summary>
    /// Only ProductId is serialized, under the kind GetMicrosoftStoreStatistics.
    /// </summary>
    public override Datagram ToDatagram() => ToMessage(MessageKinds.GetMicrosoftStoreStatistics);
}
/// <remarks>
/// So there's no real definitive value as to what these values so we assume nullability where
/// they are not definitive and that people will historically not create themselves, highly
/// interesting to note here is that the documentation has changed and some of the previously
/// non-nullable are now nullable.
/// </remarks>
public sealed class GetMicrosoftStoreStatisticsResult : Message
{
    public required bool? HasMicrosoftStore { get; init; }
    public required string MicrosoftStoreVersion { get; init; }
    public required bool? IsStorePackageDisabled { get; init; }
    public required bool? IsStoreBlockedByPolicy { get; init; }
    /// <summary>
    /// In other words, this is a status that directly affects automatic updating for AppInstaller itself. Because
    /// the Store is actually installed as an AppInstaller-based managed application (despite it being finalized
    /// as an MSIX package), it will be affected by this.
    /// </summary>
    public required string AppInstallerManagerAutoUpdateSetting { get; init; }
    public required bool? IsProductAllowedToInstall { get; init; }
    public required bool? IsProductApplicable { get; init; }
    /// <summary>
    /// Represents the step taken to determine if the product is applicable at which an error stopped it.
    /// </summary>
    /// <remarks>
    /// This is not actually from the type but describes PackagingExceptionStep (Enum). At time of writing, known values are: <c>"SCSInternetConnectivityValidation"</c>, <c>"SCSPackageValidation"</c>, <c>"SCSAgeValidation"</c>, <c>"SCSRegionValidation"</c>, <c>"SCSPurchaseRightsValidation"</c>, <c>"SCSSmartCardTrust"</c>, <c>"SCSMultiCurrencyValidation"</c>, <c>"SCSConsentTextValidation"</c>, <c>"None"</c>, <c>"HttpRequestFailed"</c>, <c>"ProductIdInvalidFormat"</c>, <c>"ServiceTokenFailed"</c>. Since we only ever consider None or having not none value, we use a string (it's much closer to a text dump than we care to converse with the dump beyond showing it).
    /// This is nullable to account for the mutual exclusivity of this and IsProductApplicable but will not have a known reason to be null
    /// legitimately but is inevitable to occur when sending a message that didn't expect it.
    /// </remarks>
    public required string ExceptionOnStep { get; init; }
    /// <summary>
    /// Represents the "type" of exception abstractly.
    /// <para/>
    /// The value of this is actually the raw full name of the hresult from WinRT
    /// </summary>
    /// <remarks>
    /// No known possible values defined but this will effectively always be a string explainer of the HResult per
    /// the usual Hungarian Notation definition.
    /// This is nullable to account for the mutual exclusivity of this and IsProductApplicable but will not have a known reason to be null
    /// legitimately but is inevitable to occur when sending a message that didn't expect it.
    /// </remarks>
    public required string ExceptionType { get; init; }
    /// <summary>
    /// Represents the human-readable text of the human-readable error code.
    /// </summary>
    /// <remarks>
    /// No known possible values defined.
    /// This is nullable to account for the mutual exclusivity of this and IsProductApplicable but will not have a known reason to be null
    /// legitimately but is inevitable to occur when sending a message that didn't expect it.
    /// </remarks>
    public required string ExceptionMessage { get; init; }
    /// <summary>
    /// Represents the raw win32 hresult code.
    /// </summary>
    /// <remarks>
    /// Not sure what values are defined.
    /// This is nullable to account for the mutual exclusivity of this and IsProductApplicable but will not have a known reason to be null
    /// legitimately but is inevitable to occur when sending a message that didn't expect it.
    /// </remarks>
    public required int? ExceptionHResult { get; init; }
    /// <summary>
    /// All the status and exception fields are serialized together under the negated kind, whatever
    /// combination of them is set.
    /// </summary>
    public override Datagram ToDatagram() => ToMessage(MessageKinds.GetMicrosoftStoreStatisticsResult);
}

/// <summary>
/// A serializable snapshot of an exception raised in the helper process, carried inside result
/// messages because a live Exception object cannot cross the process boundary as JSON.
/// </summary>
public sealed class ExceptionInfo
{
    public required string Type { get; init; }
    public required string Message { get; init; }
    public required string StackTrace { get; init; }
    public required int HResult { get; init; }
    /// <summary>
    /// Builds a new WrappedProxyException on every call, so each throw gets its own instance.
    /// </summary>
    public WrappedProxyException ToException() => new(this);
}

/// <summary>
/// Rebuilds a helper-side failure as a local exception, keeping the helper's type name, stack trace
/// and HResult rather than those of the place where it is rethrown.
/// </summary>
public sealed class WrappedProxyException : Exception
{
    public override string Message { get; }
    public string WrappedType { get; }
    /// <summary>
    /// Overriding StackTrace with a stored value means the helper's trace is reported even after
    /// this exception is thrown locally.
    /// </summary>
    public override string StackTrace { get; }

    public WrappedProxyException(ExceptionInfo exceptionInfo)
    {
        WrappedType = exceptionInfo.Type;
        StackTrace = exceptionInfo.StackTrace;
        // HResult is a protected settable property of Exception, so it must be assigned before
        // Message is built from it.
        HResult = exceptionInfo.HResult;
        // For example, Type "System.IO.IOException", HResult -2147467259 and message "denied"
        // give: Wrapped exception type: 'System.IO.IOException'; HResult: 0x80004005; Wrapped
        // message: 'denied'. The X format prints a negative int in its two's-complement hex form.
        Message = $"Wrapped exception type: '{WrappedType}'; " +
            string.Format("HResult: 0x{0:X}; ", HResult) + 
            $"Wrapped message: '{exceptionInfo.Message}'";
    }
}
public sealed class GetCurrentPackageInfo : Message
{
    /// <summary>
    /// Has no properties, so its payload serializes to an empty JSON object.
    /// </summary>
    public override Datagram ToDatagram() => ToMessage(MessageKinds.GetCurrentPackageInfo);
}
public sealed class GetCurrentPackageInfoResult : Message
{
    /// <summary>
    /// Package and Exception are both nullable, so a reader must check each for null before use; a
    /// non-null Exception can be rethrown through ToException.
    /// </summary>
    public required Package? Package { get; init; }
    public required ExceptionInfo? Exception { get; init; }
    public override Datagram ToDatagram() => ToMessage(MessageKinds.GetCurrentPackageInfoResult);
}

public sealed class FindPackagesForUserWithPackageTypes : Message
{
    public required string UserSecurityId { get; init; }
    public required string PackageFamilyName { get; init; }
    public required PackageTypes PackageTypes { get; init; }
    public override Datagram ToDatagram() => ToMessage(MessageKinds.FindPackagesForUserWithPackageTypes);
}
public sealed class FindPackagesForUserWithPackageTypesResult : Message
{
    /// <summary>
    /// The array itself may be null, which is distinct from an empty array of matches.
    /// </summary>
    public required Package[]? Packages { get; init; }
    public required ExceptionInfo? Exception { get; init; }

    public override Datagram ToDatagram() => ToMessage(MessageKinds.FindPackagesForUserWithPackageTypesResult);
}

public sealed class LaunchApp : Message
{
    /// <summary>
    /// PackageFamilyName and AppId are sent as separate strings, not joined into one identifier.
    /// </summary>
    public required string PackageFamilyName { get; init; }
    public required string AppId { get; init; }
    public override Datagram ToDatagram() => ToMessage(MessageKinds.LaunchApp);
}
public sealed class LaunchAppResult : Message
{
    /// <summary>
    /// The nullable bool gives three states: launched, not launched, or not reported, the last
    /// being possible alongside a set Exception.
    /// </summary>
    public required bool? Launched { get; init; }
    public required ExceptionInfo? Exception { get; init; }
    public override Datagram ToDatagram() => ToMessage(MessageKinds.LaunchAppResult);
}

/// <summary>
/// Plain data carrier nested inside result messages; its AppListEntries array and PackageId object
/// are required and serialize as nested JSON.
/// </summary>
public sealed class Package
{
    public required string DisplayName { get; init; }
    public required string PublisherDisplayName { get; init; }
    public required string Description { get; init; }
    public required string InstalledPath { get; init; }
    public required PackageId PackageId { get; init; }
    public required AppListEntry[] AppListEntries { get; init; }
}
public sealed class PackageId
{
    /// <summary>
    /// Architecture travels as a raw int, not as a named value.
    /// </summary>
    public required int Architecture { get; init; }
    public required string FamilyName { get; init; }
    public required string FullName { get; init; }
    public required string Name { get; init; }
    public required string Publisher { get; init; }
    public required string PublisherId { get; init; }
    public required string ResourceId { get; init; }
    public required Version Version { get; init; }
}
public sealed class AppListEntry
{
    public required string AppUserModelId { get; init; }
    public required string Description { get; init; }
    public required string DisplayName { get; init; }
}
