/*
 * Base type for system spec rules picked from JSON by their discriminator; an unknown
 * discriminator loads as this base type, whose AppliesTo returns false.
 */
using System.Text.Json.Serialization;

namespace ZALDERIX.Services.Update.Channels;

[JsonPolymorphic(IgnoreUnrecognizedTypeDiscriminators = true)]
[JsonDerivedType(typeof(ApplicableSystemSpecPolicyV1), "as-1")]
public record ApplicableSystemSpecPolicy
{
    protected ApplicableSystemSpecPolicy(ApplicableSystemSpecPolicy original)
    {
    }

    public virtual bool AppliesTo(SystemSpecInfo spec, ChannelMappingInfoContext context) =>
        false;
}
