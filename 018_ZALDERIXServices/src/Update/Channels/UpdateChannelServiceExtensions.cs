using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System;

namespace ZALDERIX.Services.Update.Channels;

public static class UpdateChannelServiceExtensions
{
    public static IServiceCollection AddUpdateChannelService(this IServiceCollection serviceDescriptors, UpdateChannelServiceOptions options)
    {
        serviceDescriptors.AddSingleton<IOptions<UpdateChannelServiceOptions>>(Options.Create(options));
        serviceDescriptors.AddHttpClient(nameof(UpdateChannelService), static (sp, client) =>
        {
            var options = sp.GetRequiredService<IOptions<UpdateChannelServiceOptions>>();
            // This runs when the named client is created, so an invalid BaseInfoUri throws then
            // rather than at registration.
            client.BaseAddress = new Uri(options.Value.BaseInfoUri);
        });
        serviceDescriptors.AddSingleton<ChannelMappingInfoContext>((sp) =>
        {
            return new ChannelMappingInfoContext(sp.GetRequiredService<ILogger<ChannelMappingInfoContext>>(), () => DateTimeOffset.UtcNow);
        });
        // AddSingleton appends rather than replaces, so if both variants are registered, the later
        // one is the one resolved.
        serviceDescriptors.AddSingleton<IUpdateChannelService, UpdateChannelService>();

        return serviceDescriptors;
    }

    public static IServiceCollection AddNullUpdateChannelService(this IServiceCollection serviceDescriptors)
    {
        serviceDescriptors.AddSingleton<IUpdateChannelService, NullUpdateChannelService>();
        return serviceDescriptors;
    }
}
