/*
 * Describes the running system and build, and the deserialized rules a channel uses to accept
 * them. The static KeyValueDiscriminatorPolicy.Allows checks key/value tags by finding each key's
 * policy and testing the value against its Allow and Deny discriminator lists. App versions have
 * their own policy hierarchy. For a type tag it does not recognize, System.Text.Json produces the
 * polymorphic base record, and the base methods refuse or report unknown, so unrecognized rules
 * reject instead of passing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using Microsoft.Extensions.Logging;

namespace ZALDERIX.Services.Update.Channels;

public sealed record SystemSpecInfo
{
    public required string OS { get; init; }

    public required string Arch { get; init; }

    public required Version Version { get; init; }

    public required IDictionary<string, string> Discriminators { get; init; }

    public override string ToString()
    {
        // Formats as OS, architecture and version, then the tags in brackets, for example a single
        // tag gpu=none ends the text with "[gpu: none]".
        return $"{OS} {Arch} {Version} [{string.Join(", ", Discriminators.Select(d => d.Key + ": " + d.Value))}]";
    }
}

public sealed record BuildInfo
{
    public required Version AppVersion { get; init; }

    public required IDictionary<string, string> Discriminators { get; init; }

    public override string ToString()
    {
        return $"{AppVersion} [{string.Join(", ", Discriminators.Select(d => d.Key + ": " + d.Value))}]";
    }
}

/// <summary>
/// An unrecognized type tag deserializes to this base record, whose own Matches always refuses and
/// whose IsKnown reports false.
/// </summary>
[JsonDerivedType(typeof(AnyValueDiscriminator), typeDiscriminator: "disc-any")]
[JsonDerivedType(typeof(StringValueDiscriminator), typeDiscriminator: "disc-stringvalue")]
[JsonPolymorphic(IgnoreUnrecognizedTypeDiscriminators = true)]
public record Discriminator
{
    public virtual bool Matches(string value, ChannelMappingInfoContext context)
    {
        context.Logger.LogDebug("Discriminator denies {value}.", value);
        return false;
    }

    public virtual bool IsKnown() => false;
}

/// <summary>
/// Simple discriminator that matches any value.
/// </summary>
public sealed record AnyValueDiscriminator : Discriminator
{
    public override bool Matches(string value, ChannelMappingInfoContext context)
    {
        context.Logger.LogDebug("AnyValueDiscriminator allows {value}.", value);
        return true;
    }

    public override bool IsKnown() => true;
}

/// <summary>
/// Test equality against a string value.
/// </summary>
public sealed record StringValueDiscriminator : Discriminator
{
    public required string Value { get; init; }

    public override bool Matches(string value, ChannelMappingInfoContext context)
    {
        // Ordinal comparison is case-sensitive, so an expected x64 does not match X64.
        var result = String.Equals(Value, value, StringComparison.Ordinal);
        if (result)
        {
            context.Logger.LogDebug("StringValueDiscriminator allows {value}.", value);
        }
        else
        {
            context.Logger.LogDebug("StringValueDiscriminator denies {value}; expected {value}.", value, Value);
        }

        return result;
    }

    public override bool IsKnown() => true;
}

/// <summary>
/// Unrecognized policy versions deserialize to this base record, whose instance Allows always
/// refuses.
/// </summary>
[JsonDerivedType(typeof(KeyValueDiscriminatorPolicyV1), typeDiscriminator: "kvd-1")]
[JsonPolymorphic(IgnoreUnrecognizedTypeDiscriminators = true)] // drop keys that are in newer versions, but don't understand yet
public record KeyValueDiscriminatorPolicy
{
    [JsonPropertyName("Allow")]
    public required Discriminator[] Allow { get; init; }

    [JsonPropertyName("Deny")]
    public required Discriminator[] Deny { get; init; }

    public virtual bool Allows(string value, ChannelMappingInfoContext context) => false;

    /// <summary>
    /// Every policy must be V1, and every supplied tag must have a policy that allows its value.
    /// Policies whose key has no tag are never consulted, and an empty tag set passes. Example: if
    /// policy os allows only win, then {os: win} passes, {os: linux} fails, and {os: win, gpu: x}
    /// fails because gpu has no policy.
    /// </summary>
    public static bool Allows(IDictionary<string, KeyValueDiscriminatorPolicy> policies, IDictionary<string, string> keyValuePairs, ChannelMappingInfoContext context)
    {
        // if any of the policies not understood
        var unknown = policies.Values.FirstOrDefault(policy => policy is not KeyValueDiscriminatorPolicyV1);
        // One unrecognized policy rejects the whole set, even when its key is absent from the
        // tags.
        if (unknown is not null)
        {
            context.Logger.LogDebug("KeyValueDiscriminatorPolicy KeyValuePair policy failed. Unknown policy found.");
            return false;
        }

        // if any of the discriminators in the KeyValuePair don't match their corresponding policy, then the whole disc gets rejected
        foreach (var keyValue in keyValuePairs)
        {
            // doesn't have a policy for it
            if (!policies.TryGetValue(keyValue.Key, out var policy))
            {
                context.Logger.LogDebug("KeyValueDiscriminatorPolicy KeyValuePair policy failed. Discriminator policy not found for key {key}.", keyValue.Key);
                return false;
            }

            // the policy doesn't allow it
            if (!policy.Allows(keyValue.Value, context))
            {
                context.Logger.LogDebug("KeyValueDiscriminatorPolicy KeyValuePair policy failed.");
                return false;
            }
        }

        context.Logger.LogDebug("KeyValueDiscriminatorPolicy KeyValuePair policy passed.");
        return true;
    }
};

/// <summary>
/// A policy that defines what discriminators processing will be allowed.
/// This policy will accept anything that matches "one of Allow" and "nothing of Deny".
/// </summary>
public sealed record KeyValueDiscriminatorPolicyV1 : KeyValueDiscriminatorPolicy
{
    public override bool Allows(string value, ChannelMappingInfoContext context)
    {
        // The known-checks run before the matches. An unrecognized Allow entry rejects even if
        // another entry would match, and an unrecognized Deny entry rejects because it might have
        // denied. An empty Allow never passes. Example: Allow [any] with Deny [string win] passes
        // linux and fails win. Because of short-circuiting, Deny entries log only after Allow has
        // passed.
        var result = Allow.All(d => d.IsKnown())     // all of the discriminators defined in Allow are understood
            && Allow.Any(d => d.Matches(value, context)) // ANY of the discriminator defined in Allow MATCH
            && Deny.All(d => d.IsKnown())            // all of the discriminators defined in Deny are understood
            && !Deny.Any(d => d.Matches(value, context)); // NONE of the discriminators defined in the Deny list MATCH

        if (result)
        {
            context.Logger.LogDebug("KeyValueDiscriminatorPolicyV1 policy passed for value {value}.", value);
        }
        else
        {
            context.Logger.LogDebug("KeyValueDiscriminatorPolicyV1 policy failed for value {value}.", value);
        }
        return result;
    }
};

/// <summary>
/// An unrecognized version policy tag deserializes to this base record, whose Matches always
/// refuses and which does not ask to continue after a failed match.
/// </summary>
[JsonDerivedType(typeof(AppVersionExactlyPolicy), typeDiscriminator: "appvs-1")]
[JsonDerivedType(typeof(AppVersionRangePolicy), typeDiscriminator: "appvr-1")]
[JsonPolymorphic(IgnoreUnrecognizedTypeDiscriminators = true)] // drop keys that are in future versions of the spec, but don't understand yet
public record AppVersionPolicy
{
    public virtual bool Matches(Version version, ChannelMappingInfoContext context)
    {
        context.Logger.LogDebug("AppVersionPolicy policy failed for version {value}.", version);
        return false;
    }

    /// <summary>
    /// Determine whether the processing should stop, if the <see cref="Matches"/> is false.
    /// </summary>
    /// <returns><c>False</c>, if the <see cref="Matches"/> is false, and the result should be returned.
    /// Otherwise, <c>true</c> to continue iterating through the <see cref="AppVersionPolicy"/> collection to find another match.</returns>
    public virtual bool ContinueProcessingIfMatchFailed() => false;
};
