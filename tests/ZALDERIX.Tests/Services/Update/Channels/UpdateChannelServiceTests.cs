/*
 * Exercises the update channel service against one fixed mapping document served by a fake HTTP
 * handler, with the build and system description supplied by a fake IGetChannelInfo. Channel
 * mappings are tried in order, and the first whose policies match the build wins. Unknown entry
 * types are skipped, but an unknown OS version rule inside a policy stops the search. The document
 * is fetched once and cached until ExpireCachedInfo, and a failed fetch yields no channel and an
 * empty announcement list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using ZALDERIX.Services.Update.Channels;

namespace ZALDERIX.Tests.Services.Update.Channels;

public class UpdateChannelServiceTests
{
    // Policy "v1": Windows 10+, app 1.x. "v2": Windows 10+, app exactly 2.0.
    // "legacy": an OS version rule of an unknown type before a 6.0-6.3 range.
    const string Document = """
    {
      "MappingPolicies": [
        { "Id": "v1",
          "SystemSpec": { "$type": "as-1", "OS": ["win"], "Arch": [], "Discriminators": {},
            "Versions": [ { "$type": "osvr-1", "NotLessThan": "10.0", "NotGreaterThan": null } ] },
          "Build": { "$type": "ab-1", "Discriminators": {},
            "AppVersions": [ { "$type": "appvr-1", "NotLessThan": "1.0", "NotGreaterThan": "1.9" } ] } },
        { "Id": "v2",
          "SystemSpec": { "$type": "as-1", "OS": ["WIN"], "Arch": ["x64"], "Discriminators": {},
            "Versions": [ { "$type": "osvr-1", "NotLessThan": "10.0", "NotGreaterThan": null } ] },
          "Build": { "$type": "ab-1", "Discriminators": {},
            "AppVersions": [ { "$type": "appvs-1", "Value": "2.0" } ] } },
        { "Id": "legacy",
          "SystemSpec": { "$type": "as-1", "OS": ["win"], "Arch": [], "Discriminators": {},
            "Versions": [ { "$type": "osv-future" }, { "$type": "osvr-1", "NotLessThan": "6.0", "NotGreaterThan": "6.3" } ] },
          "Build": { "$type": "ab-1", "Discriminators": {}, "AppVersions": [] } }
      ],
      "ChannelMappings": [
        { "$type": "channel-future", "ChannelName": "never" },
        { "$type": "channel-velopack-1", "ChannelName": "stable", "ApplicableMappingPolicies": ["v1"] },
        { "$type": "channel-velopack-1", "ChannelName": "beta", "ApplicableMappingPolicies": ["missing", "v2"] },
        { "$type": "channel-velopack-1", "ChannelName": "legacy", "ApplicableMappingPolicies": ["legacy"] }
      ],
      "Announcements": [
        { "$type": "announcement-helpdoc-1", "Id": "current", "ApplicableMappingPolicies": ["v1"],
          "Enablement": { "$type": "en-1", "NotBefore": "2020-01-01T00:00:00Z" },
          "PostedOn": "2020-01-01T00:00:00Z", "Title": "Current", "Message": "PGE+PC9hPg==" },
        { "$type": "announcement-helpdoc-1", "Id": "expired", "ApplicableMappingPolicies": ["v1"],
          "Enablement": { "$type": "en-1", "NotAfter": "2021-01-01T00:00:00Z" },
          "PostedOn": "2020-01-01T00:00:00Z", "Title": "Expired", "Message": "" },
        { "$type": "announcement-helpdoc-1", "Id": "unknown-enablement", "ApplicableMappingPolicies": ["v1"],
          "Enablement": { "$type": "en-future" },
          "PostedOn": "2020-01-01T00:00:00Z", "Title": "Unknown", "Message": "" },
        { "$type": "announcement-helpdoc-1", "Id": "other-build", "ApplicableMappingPolicies": ["v2"],
          "Enablement": { "$type": "en-1" },
          "PostedOn": "2020-01-01T00:00:00Z", "Title": "Other", "Message": "" },
        { "$type": "announcement-video-9", "Id": "video" }
      ]
    }
    """;

    /// <summary>
    /// Answers every request with the same document and the given status, and records each
    /// requested URI so the tests can count fetches. With an error status the body is still the
    /// full document, so a fetch must be judged by its status, not its content.
    /// </summary>
    sealed class ServeDocument(HttpStatusCode status) : HttpMessageHandler
    {
        public List<Uri> Requests { get; } = new();

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken ct)
        {
            Requests.Add(request.RequestUri!);
            return Task.FromResult(new HttpResponseMessage(status) { Content = new StringContent(Document, Encoding.UTF8, "application/json") });
        }
    }

    /// <summary>
    /// Reports OS win on x64 with no discriminators; only the OS and app versions vary between test
    /// rows.
    /// </summary>
    sealed class ChannelInfo(string osVersion, string appVersion) : IGetChannelInfo
    {
        public BuildInfo GetBuildInfo() => new() { AppVersion = Version.Parse(appVersion), Discriminators = new Dictionary<string, string>() };
        public SystemSpecInfo GetSystemSpec() => new() { OS = "win", Arch = "x64", Version = Version.Parse(osVersion), Discriminators = new Dictionary<string, string>() };
    }

    /// <summary>
    /// Builds the service as the program wires it, with the fake as the primary handler of the HTTP
    /// client named after UpdateChannelService, so the service reaches the fake only through that
    /// named client. The defaults match policy v1: OS 10 or later, and app 1.5 within 1.0 to 1.9.
    /// </summary>
    static IUpdateChannelService Create(ServeDocument handler, string osVersion = "10.0.19045", string appVersion = "1.5")
    {
        var services = new ServiceCollection().AddLogging();
        services.AddUpdateChannelService(new UpdateChannelServiceOptions { BaseInfoUri = "http://localhost/updates/" });
        services.AddHttpClient(nameof(UpdateChannelService)).ConfigurePrimaryHttpMessageHandler(() => handler);
        services.AddSingleton<IGetChannelInfo>(new ChannelInfo(osVersion, appVersion));
        return services.BuildServiceProvider().GetRequiredService<IUpdateChannelService>();
    }

    /// <summary>
    /// Traced: app 1.5 matches v1, so the channel is stable. App 2.0 fails v1's 1.9 ceiling. Beta
    /// then skips its undefined policy id and matches v2, whose capitalised OS entry still matches
    /// win and whose app rule is exactly 2.0. App 2.1 matches nothing. OS 6.1 fails v1 and v2 and
    /// would fit legacy's 6.0 to 6.3 range, but the unknown rule listed first comes before that
    /// range.
    /// </summary>
    [Theory]
    [InlineData("10.0.19045", "1.5", "stable")]
    [InlineData("10.0.19045", "2.0", "beta")]
    [InlineData("10.0.19045", "2.1", null)]
    [InlineData("6.1", "1.5", null)] // the unknown OS version rule ends the search
    public async Task GetUpdateChannel_PicksFirstApplyingMapping(string osVersion, string appVersion, string? expected)
    {
        var service = Create(new ServeDocument(HttpStatusCode.OK), osVersion, appVersion);
        Assert.Equal(expected, await service.GetUpdateChannel());
    }

    [Fact]
    public async Task GetUpdateChannel_CachesUntilExpired()
    {
        var handler = new ServeDocument(HttpStatusCode.OK);
        var service = Create(handler);
        await service.GetUpdateChannel();
        await service.GetUpdateChannel();
        // Two calls, one request: the second call is served from cache, and the URI is the base
        // address plus channelmappinginfo.json.
        Assert.Equal([new Uri("http://localhost/updates/channelmappinginfo.json")], handler.Requests);

        // After expiry the next call fetches again and still resolves the same channel.
        service.ExpireCachedInfo();
        Assert.Equal("stable", await service.GetUpdateChannel());
        Assert.Equal(2, handler.Requests.Count);
    }

    [Fact]
    public async Task GetAnnouncements_KeepsEnabledOnesForThisBuild()
    {
        // Of the five announcements only current survives. Expired has a NotAfter in the past, and
        // unknown-enablement has an enablement type the service does not know. Other-build targets
        // v2, which this build does not match, and the video entry has an unknown announcement
        // type.
        var announcements = await Create(new ServeDocument(HttpStatusCode.OK)).GetAnnouncements();

        var current = Assert.IsType<HelpdocAnnouncementV1>(Assert.Single(announcements!));
        Assert.Equal("current", current.Id.Value);
        // The message is compared as UTF-8 bytes against the expected markup.
        Assert.Equal("<a></a>", Encoding.UTF8.GetString(current.Message.Span));
    }

    [Fact]
    public async Task FailedFetch_GivesNoChannelAndNoAnnouncements()
    {
        // A server error gives a null channel, but the announcements come back as an empty list,
        // not null, because Assert.Empty would throw on null.
        var service = Create(new ServeDocument(HttpStatusCode.InternalServerError));
        Assert.Null(await service.GetUpdateChannel());
        Assert.Empty((await service.GetAnnouncements())!);
    }
}
