/*
 * Holds one frame as a message kind plus raw payload bytes, and deserializes that payload as JSON
 * into a requested message type through the source-generated serializer context.
 */
using System.Text.Json;

namespace ZALDERIX.WinRTProxy
{
    public sealed class Datagram
    {
        public int MessageKind { get; }
        public byte[] Payload { get; }
        public Datagram(int messageKind, byte[] payload)
        {
            if (payload is null) { throw new System.ArgumentNullException(nameof(payload)); }
            MessageKind = messageKind;
            Payload = payload;
        }

        public T? PayloadAs<T>() where T : Message
        {
            return (T?)(JsonSerializer.Deserialize(Payload, typeof(T), ProxyMessageJsonSerializerContext.Default));
        }
    }
}
