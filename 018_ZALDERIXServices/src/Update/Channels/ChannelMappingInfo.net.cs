/*
 * Holds the three top-level arrays of the fetched channel data under their JSON names. All three
 * are required, so a payload missing any of them fails deserialization.
 */
using System.Text.Json.Serialization;

namespace ZALDERIX.Services.Update.Channels
{
    /// <summary>
    /// チャンネルマッピング情報
    /// </summary>
    public sealed record UpdateChannelInfo
    {
        [JsonPropertyName("MappingPolicies")]
        public required MappingPolicy[] MappingPolicies { get; init; }

        [JsonPropertyName("ChannelMappings")]
        public required ChannelMapping[] ChannelMappings { get; init; }

        [JsonPropertyName("Announcements")]
        public required Announcement[] Announcements { get; init; }
    }
}
