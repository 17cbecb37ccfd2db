/*
 * Mirrors the WinRT Windows.Management.Deployment.PackageTypes flags, so the proxy process can hand
 * the value on unchanged.
 */
namespace ZALDERIX.WinRTProxy;
[Flags]
public enum PackageTypes : uint
{
    None = 0,
    Main = 1,
    Framework = 2,
    Resource = 4,
    Bundle = 8,
    Xap = 16,
    Optional = 32,
    All = uint.MaxValue,
}
