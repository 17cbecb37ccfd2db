/*
 * Command-line switches are declared for the CommandLine parser: each property binds to one long
 * option name. The lifecycle hooks arrive as strings and are left as given. The string and numeric
 * options are nullable, so an option that was left out stays null and can be told apart from one
 * that was given. Boolean switches read false when absent.
 */
using CommandLine;

namespace ZALDERIX
{
    internal sealed class CommandLineOptions 
    {
        /// <summary>
        /// Every Squirrel and Velopack hook option is a separate nullable string, so more than one
        /// could be set on a single command line.
        /// </summary>
        [Option("squirrel-install", HelpText = "(Squirrel.Windows, Velopack) Specify the nupkg used to install the application, and install.")]
        public string? SquirrelInstallVersion { get; set; }

        [Option("squirrel-updated", HelpText = "(Squirrel.Windows, Velopack) Specify the nupkg used to update the application, and apply update.")]
        public string? SquirrelUpdateVersion { get; set; }

        [Option("squirrel-obsolete", HelpText = "(Squirrel.Windows, Velopack) Specify the newest nupkg when running an obsolete version of the application.")]
        public string? SquirrelObsoleteVersion { get; set; }

        [Option("squirrel-uninstall", HelpText = "(Squirrel.Windows, Velopack) Specify the nupkg that matches the application's version, and uninstall.")]
        public string? SquirrelUninstallVersion { get; set; }

        [Option("veloapp-install", HelpText = "(Velopack) Occurs after the program has been extracted, but before the install has finished.")]
        public string? VelopackInstallVersion { get; set; }

        [Option("veloapp-updated", HelpText = "(Velopack) Runs on the new version of the app, after an update is applied.")]
        public string? VelopackUpdateVersion { get; set; }

        [Option("veloapp-obsolete", HelpText = "(Velopack) Runs on the old version of the app before an update is applied.")]
        public string? VelopackObsoleteVersion { get; set; }

        [Option("veloapp-uninstall", HelpText = "(Velopack) Runs before an uninstall takes place.")]
        public string? VelopackUninstallVersion { get; set; }

        /// <summary>
        /// This is a plain flag that takes no value; when it is absent the property stays false.
        /// </summary>
        [Option("squirrel-test-msixmigrator", HelpText = "Target the 'Stenaura Test' MSIX package when applying an installation migration. Ignored on non-Squirrel builds.")]
        public bool SquirrelTestMsixMigrator { get; set; }

        [Option("activate", HelpText = "The path to the activation key to load.")]
        public string? ActivationKeyPath { get; set; }

        [Option("mock-hardware-render-failure", Default = false, HelpText = "Tries to trick the hardware rendering test into failing, triggering a fallback to software rendering.")]
        public bool MockHardwareRenderFailure { get; set; }

        /// <summary>
        /// The nullable int keeps a missing option distinct from a real process ID of zero.
        /// </summary>
        [Option("wait-for-process-id", HelpText = "Waits for the given process ID to exit before initializing.")]
        public int? WaitForProcessId { get; set; }

        /// <summary>
        /// This has no effect by its own binding and is meant to be read together with
        /// WaitForProcessId.
        /// </summary>
        [Option("wait-for-process-filename", HelpText = "Used with wait-for-process-id.")]
        public string? WaitForProcessModuleFileName { get; set; }

        /// <summary>
        /// The value uses the same 100-nanosecond unit as DateTime.Ticks, so it can be compared
        /// against a process start time expressed in ticks.
        /// </summary>
        [Option("wait-for-process-starttime", HelpText = "Used with wait-for-process-id. The number of ticks (100 nanoseconds) since midnight 1/1/0001 at which the process was started.")]
        public long? WaitForProcessStartTimeTicks { get; set; }
    }
}
