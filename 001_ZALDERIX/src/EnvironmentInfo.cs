/*
 * Works out where user data files live and which deployment environment is active. Every file path
 * is built by RoamingPath under a "Stenaura" folder inside the roaming ApplicationData folder.
 * This includes the LocalConfig paths. The paths are recomputed on each read, while ProductName is
 * read once and cached.
 */
using System;
using System.IO;
using System.Reflection;

namespace ZALDERIX
{
    public static class EnvironmentInfo
    {
        private static string _productName;
        /// <summary>
        /// The title comes from the AssemblyTitleAttribute on the assembly that contains Program.
        /// It is cached after the first read.
        /// </summary>
        public static string ProductName => _productName ?? (_productName = typeof(Program).Assembly.GetCustomAttribute<AssemblyTitleAttribute>().Title);

        public static string AppDataPath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Stenaura");

        private static string RoamingPath(string filename) => Path.Combine(AppDataPath, filename);

        public static string AuthPath => RoamingPath("auth.stauth");

        public static string DatabasePath => RoamingPath("datafile.stdb");

        public static string RoamingConfigV2Path => RoamingPath("roamingconfig.stdat2");

        public static string RoamingConfigV1Path => RoamingPath("userconfig.dat");

        public static string LocalConfigPath => RoamingPath("localconfig.stdb");

        public static string LocalConfigV1Path => RoamingPath("roamingconfig.dat");

        public static string LocalConfigV2Path => RoamingPath("localconfig.stdat2");

        /// <summary>
        /// nameof makes the variable name equal to the constant's own identifier.
        /// </summary>
        private const string STENAURA_ENVIRONMENT = nameof(STENAURA_ENVIRONMENT);

        /// <summary>
        /// An unset variable yields null, which never equals "staging", so production is the
        /// default. Values such as "Staging" also count as staging.
        /// </summary>
        public static Boolean EnvironmentIsStaging => string.Equals(Environment.GetEnvironmentVariable(STENAURA_ENVIRONMENT), "staging", StringComparison.InvariantCultureIgnoreCase);

        public static Boolean EnvironmentIsProduction => !EnvironmentIsStaging;
    }
}
