/*
 * Decides whether a build fits one rule by checking the app version, then the build's key-value
 * markers. The version list passes when any one of its rules matches, and an empty list passes
 * every version. Markers are left to KeyValueDiscriminatorPolicy.Allows. Every step logs its
 * outcome at debug level through the context's logger.
 */
using System.Text.Json.Serialization;
using Microsoft.Extensions.Logging;

namespace ZALDERIX.Services.Update.Channels;

public sealed record ApplicableBuildPolicyV1 : ApplicableBuildPolicy
{
    [JsonPropertyName("AppVersions")]
    public required AppVersionPolicy[] AppVersions { get; init; }

    [JsonPropertyName("Discriminators")]
    public required IDictionary<string, KeyValueDiscriminatorPolicy> Discriminators { get; init; }

    private bool AppliesToVersions(Version version, ChannelMappingInfoContext context)
    {
        if (AppVersions.Length == 0)
        {
            context.Logger.LogDebug("ApplicableBuildPolicyV1 has no app version policies; skipping version check.");
            return true;
        }
        // Rules are tried in order and the first match wins; a failed rule that does not ask to
        // continue, such as one of an unknown type, ends the search.
        foreach (var versionPolicy in AppVersions)
        {
            if (versionPolicy.Matches(version, context))
            {
                context.Logger.LogDebug("ApplicableBuildPolicyV1 matched an app version policy for version {version}.", version);
                return true;
            }
            if (!versionPolicy.ContinueProcessingIfMatchFailed())
                break;
        }
        context.Logger.LogDebug("ApplicableBuildPolicyV1 failed to match any policy for version {version}.", version);
        return false;
    }

    public override bool AppliesTo(BuildInfo info, ChannelMappingInfoContext context) =>
        AppliesToVersions(info.AppVersion, context)
        && KeyValueDiscriminatorPolicy.Allows(Discriminators, info.Discriminators, context);
}
