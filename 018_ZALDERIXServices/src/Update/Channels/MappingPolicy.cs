/*
 * A named rule of the channel document: it applies to a machine and build when both its system
 * spec policy and its build policy apply. Channel mappings and announcements name the policies
 * they follow by Id.
 */
using System.Text.Json.Serialization;
using Microsoft.Extensions.Logging;

namespace ZALDERIX.Services.Update.Channels;

public sealed record MappingPolicy
{
    [JsonPropertyName("Id")]
    public required MappingPolicyId Id { get; init; }

    [JsonPropertyName("SystemSpec")]
    public required ApplicableSystemSpecPolicy SystemSpec { get; init; }

    [JsonPropertyName("Build")]
    public required ApplicableBuildPolicy Build { get; init; }

    public bool AppliesTo(SystemSpecInfo spec, BuildInfo buildInfo, ChannelMappingInfoContext context)
    {
        var result = SystemSpec.AppliesTo(spec, context) && Build.AppliesTo(buildInfo, context);
        context.Logger.LogDebug("MappingPolicy {id} {result} for {spec} and build {build}.", Id, result ? "applies" : "does not apply", spec, buildInfo);
        return result;
    }
}
