/*
 * Decides whether an announcement is switched on at the context's current time. Policies are
 * picked from JSON by their type discriminator; an unknown discriminator loads as the base record,
 * which is never enabled. The first version is enabled from NotBefore up to NotAfter, both
 * inclusive, and a null bound leaves that side open.
 */
using System.Text.Json.Serialization;
using Microsoft.Extensions.Logging;

namespace ZALDERIX.Services.Update.Channels;

[JsonPolymorphic(IgnoreUnrecognizedTypeDiscriminators = true)]
[JsonDerivedType(typeof(EnablementPolicyV1), "en-1")]
public record EnablementPolicy
{
    public virtual bool AppliesTo(ChannelMappingInfoContext context)
    {
        context.Logger.LogDebug("EnablementPolicy is not understood; disabled.");
        return false;
    }
}

public sealed record EnablementPolicyV1 : EnablementPolicy
{
    [JsonPropertyName("NotBefore")]
    public DateTimeOffset? NotBefore { get; init; }

    [JsonPropertyName("NotAfter")]
    public DateTimeOffset? NotAfter { get; init; }

    public override bool AppliesTo(ChannelMappingInfoContext context)
    {
        var now = context.CurrentTimeProvider();
        var result = (NotBefore == null || NotBefore <= now) && (NotAfter == null || now <= NotAfter);
        context.Logger.LogDebug("EnablementPolicyV1 {result} at {now} for NotBefore {notBefore} and NotAfter {notAfter}.", result ? "enabled" : "disabled", now, NotBefore, NotAfter);
        return result;
    }
}
