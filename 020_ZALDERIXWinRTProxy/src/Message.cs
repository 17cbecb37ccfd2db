/*
 * Base of all proxy messages, which serialize themselves to JSON tagged with a kind.
 */
using System.Text.Json;
namespace ZALDERIX.WinRTProxy;
public abstract class Message
{
    public abstract Datagram ToDatagram();
    /// <summary>
    /// Passing GetType() serializes the derived type's properties, not just the base class's.
    /// </summary>
    protected Datagram ToMessage(int messageKind) => new(messageKind, JsonSerializer.SerializeToUtf8Bytes(this, GetType(), ProxyMessageJsonSerializerContext.Default));
}
