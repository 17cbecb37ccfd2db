/*
 * Maps machines and builds to an update channel. Mappings are picked from JSON by their type
 * discriminator; an unknown discriminator loads as the base record, which never applies. The
 * Velopack version applies when at least one mapping policy it names applies.
 */
using System.Text.Json.Serialization;

namespace ZALDERIX.Services.Update.Channels;

[JsonPolymorphic(IgnoreUnrecognizedTypeDiscriminators = true)]
[JsonDerivedType(typeof(VelopackChannelMappingV1), "channel-velopack-1")]
public record ChannelMapping
{
    public virtual bool AppliesTo(MappingPolicy[] policies, SystemSpecInfo spec, BuildInfo buildInfo, ChannelMappingInfoContext context)
        => false;
}

public sealed record VelopackChannelMappingV1 : ChannelMapping
{
    [JsonPropertyName("ChannelName")]
    public required string ChannelName { get; init; }

    [JsonPropertyName("ApplicableMappingPolicies")]
    public required MappingPolicyId[] ApplicableMappingPolicies { get; init; }

    /// <summary>
    /// Policy ids with no matching entry in policies are skipped, so a mapping that names only
    /// absent ids never applies.
    /// </summary>
    public override bool AppliesTo(MappingPolicy[] policies, SystemSpecInfo spec, BuildInfo buildInfo, ChannelMappingInfoContext context)
        => policies.Where(p => ApplicableMappingPolicies.Contains(p.Id)).Any(p => p.AppliesTo(spec, buildInfo, context));
}
