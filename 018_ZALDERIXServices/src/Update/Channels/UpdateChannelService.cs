/*
 * Chooses an update channel and the applicable announcements from a JSON mapping document fetched
 * over HTTP, matching each entry against the current system spec, build info, mapping policies and
 * context. GetUpdateChannel reads the document through a time-limited in-memory cache, while
 * GetAnnouncements fetches it every time. Network, status and parse failures are logged and yield
 * null or an empty result instead of throwing.
 */
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace ZALDERIX.Services.Update.Channels;

public sealed class UpdateChannelService : IUpdateChannelService
{
	private sealed record CachedMappingInfo(UpdateChannelInfo Instance, DateTime CachedOn);

	private static readonly JsonSerializerOptions _jsonSerializerOptions = new()
	{
		Converters =
		{
			new MappingPolicyIdJsonConverter(),
			new AnnouncementIdJsonConverter(),
		},
		TypeInfoResolver = new DefaultJsonTypeInfoResolver(),
	};

	private readonly ILogger _logger;
	private readonly IGetChannelInfo _getChannelInfo;
	private readonly IHttpClientFactory _httpClientFactory;
	private readonly ChannelMappingInfoContext _channelMappingInfoContext;
	private readonly UpdateChannelServiceOptions _options;

	private CachedMappingInfo? _mappingInfo;

	public static JsonSerializerOptions JsonSerializerOptions => _jsonSerializerOptions;

	static UpdateChannelService()
	{
		// The options are handed out through the public property, so freezing them stops callers
		// from changing the converters; freezing needs the TypeInfoResolver set above.
		_jsonSerializerOptions.MakeReadOnly();
	}

	public UpdateChannelService(ILogger<UpdateChannelService> logger,
		IHttpClientFactory httpClientFactory, IGetChannelInfo getChannelInfo,
		ChannelMappingInfoContext channelMappingInfoContext, IOptions<UpdateChannelServiceOptions> options)
	{
		_logger = logger;
		_httpClientFactory = httpClientFactory;
		_getChannelInfo = getChannelInfo;
		_options = options.Value;
		_channelMappingInfoContext = channelMappingInfoContext;
	}

	public void ExpireCachedInfo()
	{
		// Backdating CachedOn makes IsStale true on the next read but keeps Instance, so a failed
		// refresh can still fall back to it.
		_mappingInfo = _mappingInfo is null ? null : _mappingInfo with { CachedOn = DateTime.MinValue };
	}

	public async Task<string?> GetUpdateChannel(CancellationToken ct = default)
	{
		var channelMappingInfo = await GetOrFetchInfo(ct).ConfigureAwait(false);
		if (channelMappingInfo == null)
			return null;

		var systemSpec = _getChannelInfo.GetSystemSpec();
		var buildInfo = _getChannelInfo.GetBuildInfo();
		foreach (var channelMapping in channelMappingInfo.ChannelMappings)
		{
			if (!channelMapping.AppliesTo(channelMappingInfo.MappingPolicies, systemSpec, buildInfo,
				_channelMappingInfoContext))
			{
				continue;
			}

			// Applying mappings of any other type are skipped, so the first applying V1 mapping in
			// document order wins.
			if (channelMapping is not VelopackChannelMappingV1 channelMappingV1)
			{
				continue;
			}

			_logger.LogInformation("Found eligible channel {channel}.", channelMappingV1.ChannelName);
			return channelMappingV1.ChannelName;
		}

		_logger.LogWarning("Could not find a matching channel!");
		return null;
	}

	public async Task<Announcement[]> GetAnnouncements(CancellationToken ct = default)
	{
		// Goes straight to the network, neither reading nor updating the cache.
		var channelMappingInfo = await FetchUpdateChannelInfo(ct).ConfigureAwait(false);
		if (channelMappingInfo == null)
			return [];

		var systemSpec = _getChannelInfo.GetSystemSpec();
		var buildInfo = _getChannelInfo.GetBuildInfo();
		return channelMappingInfo.Announcements
			.Where(ann => ann.AppliesTo(channelMappingInfo.MappingPolicies, systemSpec, buildInfo,
				_channelMappingInfoContext))
			.ToArray();
	}

	public async Task<UpdateChannelInfo?> FetchUpdateChannelInfo(CancellationToken ct)
	{
		var client = _httpClientFactory.CreateClient("UpdateChannelService");

		HttpResponseMessage response;
		try
		{
			// The relative path resolves against the base address configured on the named client.
			response = await client.GetAsync("channelmappinginfo.json", ct)
				.ConfigureAwait(false);

			if (!response.IsSuccessStatusCode)
			{
				_logger.LogInformation("ChannelMappingInfo endpoint returned a non-successful status code.");
				return null;
			}
		}
		catch (Exception ex)
		{
			_logger.LogInformation(ex, "ChannelMappingInfo network call failed.");
			return null;
		}

		// Cancellation during the request above is caught and returns null, while cancellation
		// while reading the body propagates to the caller.
		try
		{
			var content =
				await response.Content.ReadFromJsonAsync<UpdateChannelInfo>(JsonSerializerOptions, ct)
					.ConfigureAwait(false);
			if (content == null)
			{
				_logger.LogError("ChannelMappingInfo endpoint returned null.");
				return null;
			}

			return content;
		}
		catch (Exception ex) when (ex is not OperationCanceledException)
		{
			_logger.LogError(ex, "Unable to parse ChannelMappingInfo JSON response.");
			return null;
		}
	}

	/// <summary>
	/// With the default 60-minute lifetime, a copy cached at 10:00 UTC is stale from exactly 11:00,
	/// because the test uses &lt;=.
	/// </summary>
	private bool IsStale => _mappingInfo == null || _mappingInfo.CachedOn + _options.CacheLifetime <= DateTime.UtcNow;

	private async Task<UpdateChannelInfo?> GetOrFetchInfo(CancellationToken ct)
	{
		if (!IsStale)
			return _mappingInfo!.Instance;

		var channelMappingInfo = await FetchUpdateChannelInfo(ct).ConfigureAwait(false);
		if (_mappingInfo != null && channelMappingInfo == null)
			_logger.LogInformation("Could not refresh channel info; using last cached instance.");

		// A failed fetch keeps the old instance and its old timestamp, so every call retries the
		// network until one succeeds.
		_mappingInfo = channelMappingInfo == null
			? _mappingInfo
			: new(channelMappingInfo, DateTime.UtcNow);

		return _mappingInfo?.Instance;
	}
}
