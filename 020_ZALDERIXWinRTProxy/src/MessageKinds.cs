/*
 * Maps each message type to the kind number its Datagram carries. Every request has a positive
 * number, and its result uses the negation, such as 16 and -16.
 */
namespace ZALDERIX.WinRTProxy;
public static class MessageKinds
{
    public static readonly int Shutdown = 2;
    public static readonly int ShutdownResult = -2;

    public static readonly int GetMicrosoftStoreStatistics = 16;
    public static readonly int GetMicrosoftStoreStatisticsResult = -16;

    public static readonly int GetCurrentPackageInfo = 17;
    public static readonly int GetCurrentPackageInfoResult = -17;

    public static readonly int FindPackagesForUserWithPackageTypes = 18;
    public static readonly int FindPackagesForUserWithPackageTypesResult = -18;

    public static readonly int LaunchApp = 19;
    public static readonly int LaunchAppResult = -19;
}
