/*
 * Carries a message with the inner exception behind a proxy failure.
 */
namespace ZALDERIX.WinRTProxy;
public sealed class ProxyException : Exception
{
    public ProxyException(string message, Exception innerException) : base(message, innerException) { }
}
