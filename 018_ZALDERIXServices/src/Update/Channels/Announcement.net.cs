/*
 * Reads announcements by their type discriminator and decides whether each one applies. The base
 * record never applies. The help-document version applies only when its enablement policy holds
 * and at least one mapping policy it names matches this machine and build.
 */
using System;
using System.Linq;
using System.Text.Json.Serialization;
using ZALDERIX.Domain.Announcers;

namespace ZALDERIX.Services.Update.Channels
{
    /// <summary>
    /// An unknown discriminator does not fail deserialization; that entry becomes a plain
    /// Announcement, whose AppliesTo always returns false.
    /// </summary>
    [JsonPolymorphic(IgnoreUnrecognizedTypeDiscriminators = true)]
    [JsonDerivedType(typeof(HelpdocAnnouncementV1), "announcement-helpdoc-1")]
    public record Announcement
    {
        /// <summary>
        /// 公開したものいずれかにつけられたID
        /// </summary>
        [JsonPropertyName("Id")]
        public required AnnouncementId Id { get; init; }

        public virtual bool AppliesTo(MappingPolicy[] policies, SystemSpecInfo spec, BuildInfo buildInfo, ChannelMappingInfoContext context)
            => false;
    }

    public sealed record HelpdocAnnouncementV1 : Announcement
    {
        [JsonPropertyName("Enablement")]
        public required EnablementPolicy Enablement { get; init; }

        [JsonPropertyName("ApplicableMappingPolicies")]
        public required MappingPolicyId[] ApplicableMappingPolicies { get; init; }

        [JsonPropertyName("PostedOn")]
        public required DateTimeOffset PostedOn { get; init; }

        [JsonPropertyName("Title")]
        public required string Title { get; init; }

        [JsonPropertyName("Message")]
        public required ReadOnlyMemory<byte> Message { get; init; }

        /// <summary>
        /// Enablement is checked first and short-circuits. Policy ids with no matching entry in
        /// policies are skipped, so an empty ApplicableMappingPolicies, or one naming only absent
        /// ids, gives false.
        /// </summary>
        public override bool AppliesTo(MappingPolicy[] policies, SystemSpecInfo spec, BuildInfo buildInfo, ChannelMappingInfoContext context)
            => Enablement.AppliesTo(context) && policies.Where(p => ApplicableMappingPolicies.Contains(p.Id)).Any(p => p.AppliesTo(spec, buildInfo, context));
    }
}
