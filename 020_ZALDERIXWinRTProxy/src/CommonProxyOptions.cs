/*
 * Framing settings shared by both ends of the proxy pipes.
 */
using System.Text;

namespace ZALDERIX.WinRTProxy;
public static class CommonProxyOptions
{
    /// <summary>
    /// The largest payload either end sends or accepts in one datagram.
    /// </summary>
    public static readonly int MaximumPayloadSize = 16 * 1024 * 1024;
    public static readonly Encoding DefaultEncoding = new UTF8Encoding(false);
}
