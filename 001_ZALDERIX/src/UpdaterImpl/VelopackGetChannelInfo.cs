/*
 * Describes the running system and build for update-channel selection. Both descriptions are
 * computed once in the constructor, and the same objects are returned on every call.
 */
using System;
using System.Collections.Generic;
using ZALDERIX.Services.Update.Channels;
using Velopack;

namespace ZALDERIX.UpdaterImpl
{
    internal sealed class VelopackGetChannelInfo : IGetChannelInfo
    {
        private readonly SystemSpecInfo _systemSpecInfo;
        private readonly BuildInfo _buildInfo;

        public BuildInfo GetBuildInfo() => _buildInfo;
        public SystemSpecInfo GetSystemSpec() => _systemSpecInfo;

        public VelopackGetChannelInfo()
        {
            // Architectures or operating systems outside the listed Velopack values map to an
            // empty string. The OS version comes from Environment.OSVersion, and both
            // discriminator dictionaries start empty.
            _systemSpecInfo = new SystemSpecInfo
            {
                Arch = VelopackRuntimeInfo.SystemArch switch
                {
                    RuntimeCpu.x86 => "x86",
                    RuntimeCpu.x64 => "x64",
                    RuntimeCpu.arm64 => "arm64",
                    _ => "",
                },

                OS = VelopackRuntimeInfo.SystemOs switch
                {
                    RuntimeOs.Windows => "win",
                    RuntimeOs.Linux => "linux",
                    RuntimeOs.OSX => "osx",
                    _ => ""
                },
                Version = Environment.OSVersion.Version,

                Discriminators = new Dictionary<string, string>()
            };

            // The app version is the entry assembly version that VersionInfo reads once per
            // process.
            _buildInfo = new BuildInfo
            {
                AppVersion = VersionInfo.CurrentVersion!,
                Discriminators = new Dictionary<string, string>()
            };
        }
    }
}
