/*
 * Implements the channel service as a no-op that never fetches or caches, and always reports no
 * channel and no announcements.
 */
namespace ZALDERIX.Services.Update.Channels;

public sealed class NullUpdateChannelService : IUpdateChannelService
{
	public void ExpireCachedInfo()
	{
	}

	public Task<Announcement[]> GetAnnouncements(CancellationToken ct = default)
	{
		return Task.FromResult(Array.Empty<Announcement>());
	}

	public Task<string?> GetUpdateChannel(CancellationToken ct = default)
	{
		return Task.FromResult<string?>(null);
	}
}
