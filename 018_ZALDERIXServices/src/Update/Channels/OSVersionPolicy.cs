/*
 * Base type for OS version rules that are read from JSON and picked by their type discriminator.
 * Because unknown discriminators are ignored, such a rule loads as this base type, and its own
 * Matches logs a failure and returns false.
 */
using System;
using System.Text.Json.Serialization;
using Microsoft.Extensions.Logging;

namespace ZALDERIX.Services.Update.Channels;

[JsonPolymorphic(IgnoreUnrecognizedTypeDiscriminators = true)]
[JsonDerivedType(typeof(OSVersionExactlyPolicy), "osvs-1")]
[JsonDerivedType(typeof(OSVersionRangePolicy), "osvr-1")]
public record OSVersionPolicy
{
    protected OSVersionPolicy(OSVersionPolicy original)
    {
    }

    public virtual bool Matches(Version version, ChannelMappingInfoContext context)
    {
        context.Logger.LogDebug("OSVersionPolicy policy failed for version {value}.", version);
        return false;
    }

    public virtual bool ContinueProcessingIfMatchFailed() => false;
}
