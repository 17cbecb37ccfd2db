/*
 * Passes a rule only when the app version equals the configured Value exactly. Each check logs its
 * outcome at debug level through the logger carried by the context, and ToString gives a compact
 * text form of the rule for logs.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Text.Json.Serialization;
using Microsoft.Extensions.Logging;

namespace ZALDERIX.Services.Update.Channels;

public sealed record AppVersionExactlyPolicy : AppVersionPolicy
{
    [JsonPropertyName("Value")]
    public required Version Value { get; init; }

    [SetsRequiredMembers]
    private AppVersionExactlyPolicy(AppVersionExactlyPolicy original)
        : base(original)
    {
        Value = original.Value;
    }

    public override bool Matches(Version version, ChannelMappingInfoContext context)
    {
        var result = Value == version;
        if (result)
        {
            context.Logger.LogDebug("AppVersionExactlyPolicy policy passed for version {version}.", version);
        }
        else
        {
            context.Logger.LogDebug("AppVersionExactlyPolicy policy failed for version {version}; expected {expected}.", version, Value);
        }
        return result;
    }

    public override bool ContinueProcessingIfMatchFailed() => true;

    public override string ToString()
    {
        var builder = new StringBuilder();
        builder.Append(nameof(AppVersionExactlyPolicy));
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
        // The base record has no members of its own, so its PrintMembers adds nothing and returns
        // false, and no leading comma is written before Value.
        if (base.PrintMembers(builder))
        {
            builder.Append(", ");
        }

        builder.Append("Value = ");
        builder.Append(Value);

        return true;
    }
}
