/*
 * Writes framed datagrams to a writable pipe stream in the layout ProxyPipeReader expects: a
 * 4-byte message kind, a 4-byte payload length, then the payload bytes. The Message overloads
 * convert through ToDatagram and hand off to the datagram methods. Every public write flushes the
 * stream, so each frame is pushed out before the call returns.
 */
using Microsoft.Extensions.Logging;
using System;
using System.IO;
using System.IO.Pipes;
using System.Threading.Tasks;

namespace ZALDERIX.WinRTProxy
{
    public sealed class ProxyPipeWriter
    {
        private Stream Stream { get; }

        private BinaryWriter Writer { get; }

        private ILogger Logger { get; }

        public ProxyPipeWriter(PipeStream pipeStream, ILoggerFactory loggerFactory)
        {
            if (loggerFactory is null) { throw new System.ArgumentNullException(nameof(loggerFactory)); }
            Logger = loggerFactory.CreateLogger<ProxyPipeWriter>();
            Stream = pipeStream ?? throw new System.ArgumentNullException(nameof(pipeStream));
            if (!Stream.CanWrite)
                throw new ArgumentException("Stream is not writeable.", nameof(pipeStream));

            // Passing true leaves the pipe stream open when this writer is disposed.
            Writer = new BinaryWriter(Stream, CommonProxyOptions.DefaultEncoding, true);
        }

        /// <summary>
        /// The size check comes before any write, so an oversize payload throws without leaving a
        /// partial header on the pipe. Both callers reject null before reaching here.
        /// </summary>
        private void WriteDatagramCore(Datagram message)
        {
            if (message.Payload.Length > CommonProxyOptions.MaximumPayloadSize)
            {
                throw new Exception($"Cannot send message with payload size of {message.Payload.Length} because it exceeds the maximum of {CommonProxyOptions.MaximumPayloadSize}.");
            }

            Writer.Write(BitConverter.GetBytes(message.MessageKind));
            Writer.Write(BitConverter.GetBytes(message.Payload.Length));
            // BinaryWriter.Write(byte[]) writes the raw bytes with no length prefix, so the
            // explicit length above is the only framing.
            Writer.Write(message.Payload);
        }

        public async Task WriteDatagramAsync(Datagram message)
        {
            if (message is null) { throw new ArgumentNullException(nameof(message)); }

            Logger.LogInformation("WriteDatagramAsync Kind {kind} Payload {payloadLength}", message.MessageKind, message.Payload.Length);
            WriteDatagramCore(message);
            await Stream.FlushAsync().ConfigureAwait(false);
        }

        public void WriteDatagram(Datagram datagram)
        {
            if (datagram is null) { throw new ArgumentNullException(nameof(datagram)); }

            Logger.LogInformation("WriteDatagram Kind {kind} Payload {payloadLength}", datagram.MessageKind, datagram.Payload.Length);
            WriteDatagramCore(datagram);
            Stream.Flush();
        }

        public async Task WriteMessageAsync(Message message)
        {
            if (message is null) { throw new ArgumentNullException(nameof(message)); }
            await WriteDatagramAsync(message.ToDatagram()).ConfigureAwait(false);
        }

        public void WriteMessage(Message message)
        {
            if (message is null) { throw new ArgumentNullException(nameof(message)); }
            WriteDatagram(message.ToDatagram());
        }
    }
}
