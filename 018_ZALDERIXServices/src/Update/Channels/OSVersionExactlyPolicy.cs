/*
 * Passes a rule only when the OS version equals the configured Value exactly. Each check logs its
 * outcome at debug level through the context's logger, and ToString gives a compact text form of
 * the rule for logs.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Text.Json.Serialization;
using Microsoft.Extensions.Logging;

namespace ZALDERIX.Services.Update.Channels;

public sealed record OSVersionExactlyPolicy : OSVersionPolicy
{
    [JsonPropertyName("Value")]
    public required Version Value { get; init; }

    [SetsRequiredMembers]
    private OSVersionExactlyPolicy(OSVersionExactlyPolicy original)
        : base(original)
    {
        Value = original.Value;
    }

    public override bool Matches(Version version, ChannelMappingInfoContext context)
    {
        // All four parts must agree, so a Value of 10.0 does not equal 10.0.0, because the missing
        // build part counts as -1 rather than 0.
        var result = Value == version;
        if (result)
        {
            context.Logger.LogDebug("OSVersionExactlyPolicy policy passed for version {version}.", version);
        }
        else
        {
            context.Logger.LogDebug("OSVersionExactlyPolicy policy failed for version {version}; expected {expected}.", version, Value);
        }
        return result;
    }

    public override bool ContinueProcessingIfMatchFailed() => true;

    public override string ToString()
    {
        var builder = new StringBuilder();
        builder.Append(nameof(OSVersionExactlyPolicy));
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
        // The base record adds nothing here and returns false, so no comma is written before
        // Value.
        if (base.PrintMembers(builder))
        {
            builder.Append(", ");
        }

        builder.Append("Value = ");
        builder.Append(Value);

        return true;
    }
}
