/*
 * Passes a rule when the OS version falls inside an inclusive range, and either bound may be null
 * to leave that side open. Each check is logged at debug level with the version and both bounds,
 * and ToString lists both bounds for logs.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Text.Json.Serialization;
using Microsoft.Extensions.Logging;

namespace ZALDERIX.Services.Update.Channels;

public sealed record OSVersionRangePolicy : OSVersionPolicy
{
    [JsonPropertyName("NotLessThan")]
    public required Version NotLessThan
    { get; init; }

    [JsonPropertyName("NotGreaterThan")]
    public required Version NotGreaterThan
    { get; init; }

    /// <summary>
    /// Runs when a copy is made with a with expression; SetsRequiredMembers lets it assign the
    /// required bounds itself without an object initializer.
    /// </summary>
    [SetsRequiredMembers]
    private OSVersionRangePolicy(OSVersionRangePolicy original)
        : base(original)
    {
        NotLessThan = original.NotLessThan;
        NotGreaterThan = original.NotGreaterThan;
    }

    public override bool Matches(Version version, ChannelMappingInfoContext context)
    {
        // Both bounds are inclusive: with NotLessThan 6.1 and NotGreaterThan 6.3, version 6.3
        // passes but 6.3.1 fails, because the missing build part of 6.3 counts as -1 and sorts
        // below 1. Both bounds null lets any version through, and one null bound leaves only the
        // other side checked.
        var result = NotLessThan == null && NotGreaterThan == null
            || NotLessThan != null && NotGreaterThan != null && NotLessThan <= version && version <= NotGreaterThan
            || NotLessThan == null && version <= NotGreaterThan
            || NotGreaterThan == null && version >= NotLessThan;
        if (result)
        {
            context.Logger.LogDebug("OSVersionRangePolicy policy passed for version {version} and constraints Min {min} and Max {max}.", version, NotLessThan, NotGreaterThan);
        }
        else
        {
            context.Logger.LogDebug("OSVersionRangePolicy policy failed for version {version} and constraints Min {min} and Max {max}.", version, NotLessThan, NotGreaterThan);
        }
        return result;
    }

    public override bool ContinueProcessingIfMatchFailed() => true;

    public override string ToString()
    {
        var builder = new StringBuilder();
        builder.Append(nameof(OSVersionRangePolicy));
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
        if (base.PrintMembers(builder))
        {
            builder.Append(", ");
        }

        builder.Append("NotLessThan = ");
        builder.Append(NotLessThan);
        builder.Append(", NotGreaterThan = ");
        builder.Append(NotGreaterThan);

        return true;
    }
}
