/*
 * Decides whether a system spec fits one rule by checking the OS name, architecture, OS version
 * and key-value markers, in that order. The OS and architecture lists match without regard to
 * case, and the version list passes when any one of its rules matches. Markers are left to
 * KeyValueDiscriminatorPolicy.Allows. Every step logs its outcome at debug level through the
 * context's logger.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Text.Json.Serialization;
using Microsoft.Extensions.Logging;

namespace ZALDERIX.Services.Update.Channels;

public sealed record ApplicableSystemSpecPolicyV1 : ApplicableSystemSpecPolicy
{
    [JsonPropertyName("OS")]
    public required string[] OS { get; init; }

    [JsonPropertyName("Arch")]
    public required string[] Arch { get; init; }

    [JsonPropertyName("Versions")]
    public required OSVersionPolicy[] Versions
    { get; init; }

    [JsonPropertyName("Discriminators")]
    public required IDictionary<string, KeyValueDiscriminatorPolicy> Discriminators
    { get; init; }

    [SetsRequiredMembers]
    private ApplicableSystemSpecPolicyV1(ApplicableSystemSpecPolicyV1 original)
        : base(original)
    {
        // The copy holds the same arrays and dictionary objects as the original, so changing an
        // element through one record shows in the other.
        OS = original.OS;
        Arch = original.Arch;
        Versions = original.Versions;
        Discriminators = original.Discriminators;
    }

    private bool AppliesToOS(string os, ChannelMappingInfoContext context)
    {
        // A null or empty OS list matches any name: when OS is null, OS?.Contains yields null, and
        // null != false is true. Otherwise the name must be in the list, ignoring case, so OS
        // ["Windows"] matches "windows".
        var result = OS?.Length == 0
            || OS?.Contains(os, StringComparer.OrdinalIgnoreCase) != false;
        if (result)
        {
            context.Logger.LogDebug("ApplicableSystemSpecPolicyV1 matched OS name {os}.", os);
        }
        else
        {
            context.Logger.LogDebug("ApplicableSystemSpecPolicyV1 failed to match OS name {os}.", os);
        }
        return result;
    }

    private bool AppliesToArch(string arch, ChannelMappingInfoContext context)
    {
        // Same rule as for OS: a null or empty list allows any architecture, and otherwise the
        // match ignores case.
        var result = Arch?.Length == 0
            || Arch?.Contains(arch, StringComparer.OrdinalIgnoreCase) != false;
        if (result)
        {
            context.Logger.LogDebug("ApplicableSystemSpecPolicyV1 matched architecture {arch}.", arch);
        }
        else
        {
            context.Logger.LogDebug("ApplicableSystemSpecPolicyV1 failed to match architecture {arch}.", arch);
        }
        return result;
    }

    private bool AppliesToVersions(Version version, ChannelMappingInfoContext context)
    {
        // An empty list sets no version constraint, so every OS version passes.
        if (Versions.Length == 0)
        {
            context.Logger.LogDebug("ApplicableSystemSpecPolicyV1 has no version policies; skipping version check.");
            return true;
        }
        // Rules are tried in order and the first match wins: with an exact 10.0 rule and a 6.1 to
        // 6.3 range, version 6.2 fails the first rule and passes the second. A failed rule that
        // does not ask to continue, such as one of an unknown type, ends the search.
        foreach (var versionPolicy in Versions)
        {
            if (versionPolicy.Matches(version, context))
            {
                context.Logger.LogDebug("ApplicableSystemSpecPolicyV1 matched at least one version policy for version {version}.", version);
                return true;
            }
            if (!versionPolicy.ContinueProcessingIfMatchFailed())
                break;
        }
        context.Logger.LogDebug("ApplicableSystemSpecPolicyV1 failed to match any policy for version {version}.", version);
        return false;
    }

    /// <summary>
    /// The &amp;&amp; chain runs left to right, so a failed OS check skips the later checks and
    /// their log lines.
    /// </summary>
    public override bool AppliesTo(SystemSpecInfo spec, ChannelMappingInfoContext context) =>
        AppliesToOS(spec.OS, context)
        && AppliesToArch(spec.Arch, context)
        && AppliesToVersions(spec.Version, context)
        && KeyValueDiscriminatorPolicy.Allows(Discriminators, spec.Discriminators, context);

    public override string ToString()
    {
        var builder = new StringBuilder();
        builder.Append(nameof(ApplicableSystemSpecPolicyV1));
        builder.Append(" { ");
        if (PrintMembers(builder))
        {
            builder.Append(' ');
        }
        builder.Append('}');

        return builder.ToString();
    }

    protected override bool PrintMembers(StringBuilder builder)
    {
        if (base.PrintMembers(builder))
        {
            builder.Append(", ");
        }

        builder.Append("OS = ");
        builder.Append(OS);
        builder.Append(", Arch = ");
        builder.Append(Arch);
        builder.Append(", Versions = ");
        builder.Append(Versions);
        builder.Append(", Discriminators = ");
        builder.Append(Discriminators);

        return true;
    }
}
