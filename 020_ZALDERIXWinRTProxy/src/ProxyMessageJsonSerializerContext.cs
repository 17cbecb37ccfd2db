using System.Text.Json.Serialization;

namespace ZALDERIX.WinRTProxy
{
    [JsonSourceGenerationOptions]
    [JsonSerializable(typeof(Shutdown))]
    [JsonSerializable(typeof(ShutdownResult))]
    [JsonSerializable(typeof(GetMicrosoftStoreStatistics))]
    [JsonSerializable(typeof(GetMicrosoftStoreStatisticsResult))]
    [JsonSerializable(typeof(GetCurrentPackageInfo))]
    [JsonSerializable(typeof(GetCurrentPackageInfoResult))]
    [JsonSerializable(typeof(FindPackagesForUserWithPackageTypes))]
    [JsonSerializable(typeof(FindPackagesForUserWithPackageTypesResult))]
    [JsonSerializable(typeof(LaunchApp))]
    [JsonSerializable(typeof(LaunchAppResult))]
    internal partial class ProxyMessageJsonSerializerContext : JsonSerializerContext
    {
    }
}
