/*
 * Registers the Velopack-based updater, its options, the update-channel service and channel info,
 * all pointed at the same update URI.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using ZALDERIX.Services.Update;
using ZALDERIX.Services.Update.Channels;

namespace ZALDERIX.UpdaterImpl
{
    public static class VelopackUpdaterExtensions
    {
        public static IServiceCollection AddVelopackUpdater(this IServiceCollection services, string updateUri)
        {
            services.AddSingleton(Options.Create(new VelopackUpdaterOptions { UpdateUrl = updateUri }));

            services.AddUpdateChannelService(new UpdateChannelServiceOptions { BaseInfoUri = updateUri });
            services.AddSingleton<IGetChannelInfo, VelopackGetChannelInfo>();

            // One VelopackUpdater per scope backs both IUpdater and IRestartProcess. A
            // CanApplyReleases value set by a check is therefore seen by a restart requested
            // through either interface in that scope.
            services.AddScoped<VelopackUpdater>();
            services.AddScoped<IUpdater>(sp => sp.GetRequiredService<VelopackUpdater>());
            services.AddScoped<IRestartProcess>(sp => sp.GetRequiredService<VelopackUpdater>());
            return services;
        }
    }
}
