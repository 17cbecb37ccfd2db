/*
 * Settings for the channel service; by default, cached mappings expire after one hour.
 */
namespace ZALDERIX.Services.Update.Channels;

public sealed record UpdateChannelServiceOptions
{
	public required string BaseInfoUri { get; set; }
	public TimeSpan CacheLifetime { get; set; } = TimeSpan.FromMinutes(60);
}
