/*
 * Base type for build rules picked from JSON by their discriminator; an unknown discriminator
 * loads as this base type, whose AppliesTo returns false.
 */
using System.Text.Json.Serialization;

namespace ZALDERIX.Services.Update.Channels;

[JsonPolymorphic(IgnoreUnrecognizedTypeDiscriminators = true)]
[JsonDerivedType(typeof(ApplicableBuildPolicyV1), "ab-1")]
public record ApplicableBuildPolicy
{
    protected ApplicableBuildPolicy(ApplicableBuildPolicy original)
    {
    }

    public virtual bool AppliesTo(BuildInfo info, ChannelMappingInfoContext context) =>
        false;
}
