/*
 * Stand-in for the Windows SDK projection's Windows.ApplicationModel package types. This machine
 * runs no program with package identity, so Package.Current fails as Windows does for an
 * unpackaged process ("not packaged").
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Windows.ApplicationModel.Core;
using Windows.System;

namespace Windows.ApplicationModel
{
    public sealed class Package
    {
        /// <summary>APPMODEL_ERROR_NO_PACKAGE: the process has no package identity.</summary>
        private const int NoPackage = unchecked((int)0x80073D54);

        public static Package Current => throw new InvalidOperationException("The process has no package identity.") { HResult = NoPackage };

        /// <summary>
        /// In Windows these properties are read-only and filled from the installed package's
        /// manifest; in this stub they are empty strings or default objects unless an object
        /// initializer sets them, and GetAppListEntries returns only the list set that way.
        /// </summary>
        public string DisplayName { get; init; } = "";
        public string PublisherDisplayName { get; init; } = "";
        public string Description { get; init; } = "";
        public string InstalledPath { get; init; } = "";
        public PackageId Id { get; init; } = new();
        public PackageStatus Status { get; init; } = new();
        public IReadOnlyList<AppListEntry> AppListEntries { get; init; } = [];

        public IReadOnlyList<AppListEntry> GetAppListEntries() => AppListEntries;
    }

    public sealed class PackageId
    {
        public ProcessorArchitecture Architecture { get; init; }
        public string FamilyName { get; init; } = "";
        public string FullName { get; init; } = "";
        public string Name { get; init; } = "";
        public string Publisher { get; init; } = "";
        public string PublisherId { get; init; } = "";
        public string ResourceId { get; init; } = "";
        public PackageVersion Version { get; init; }
    }

    public struct PackageVersion
    {
        public ushort Major;
        public ushort Minor;
        public ushort Build;
        public ushort Revision;
    }

    public sealed class PackageStatus
    {
        public bool Disabled { get; init; }
    }

    public sealed class AppDisplayInfo
    {
        public string DisplayName { get; init; } = "";
        public string Description { get; init; } = "";
    }
}

namespace Windows.ApplicationModel.Core
{
    public sealed class AppListEntry
    {
        public string AppUserModelId { get; init; } = "";
        public AppDisplayInfo DisplayInfo { get; init; } = new();

        /// <summary>No app can be started here, so every launch fails.</summary>
        public Task<bool> LaunchAsync() => Task.FromResult(false);
    }
}

namespace Windows.System
{
    public enum ProcessorArchitecture
    {
        X86 = 0,
        Arm = 5,
        X64 = 9,
        Neutral = 11,
        Arm64 = 12,
        Unknown = 65535,
    }
}
