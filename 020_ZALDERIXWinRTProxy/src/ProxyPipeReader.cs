/*
 * Reads framed datagrams from a readable pipe stream. Each frame is an 8-byte header of two 32-bit
 * integers, the message kind then the payload length, followed by that many payload bytes.
 * ReadDatagram reads synchronously through a BinaryReader. ReadDatagramAsync reads the stream
 * through ReadWaitAsync, which stops when the requested count arrives, when the stream ends, or
 * when no progress is seen within an inactivity window. Both paths check the length with
 * AssertPayloadLengthWithinBounds before reading the payload.
 */
using Microsoft.Extensions.Logging;
using System;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using System.Threading.Tasks;

namespace ZALDERIX.WinRTProxy
{
    public sealed class ProxyPipeReader
    {
        private Stream Stream { get; }

        private BinaryReader Reader { get; }

        /// <summary>
        /// Scratch space for the async header, reused on every ReadDatagramAsync call; its size
        /// matches the kind-plus-length header.
        /// </summary>
        private byte[] ReadBuffer { get; } = new byte[8];

        private ILogger Logger { get; }

        public ProxyPipeReader(PipeStream pipeStream, ILoggerFactory loggerFactory)
        {
            if (loggerFactory is null) { throw new System.ArgumentNullException(nameof(loggerFactory)); }
            Logger = loggerFactory.CreateLogger<ProxyPipeReader>();
            Stream = pipeStream ?? throw new System.ArgumentNullException(nameof(pipeStream));
            if (!Stream.CanRead)
                throw new ArgumentException("Stream is not readable.", nameof(pipeStream));

            Reader = new BinaryReader(Stream, CommonProxyOptions.DefaultEncoding, true);
        }

        /// <summary>
        /// Rejects lengths above CommonProxyOptions.MaximumPayloadSize or below zero, logging
        /// before it throws; zero is accepted and yields an empty payload.
        /// </summary>
        private void AssertPayloadLengthWithinBounds(int payloadLength)
        {
            if (payloadLength > CommonProxyOptions.MaximumPayloadSize)
            {
                Exception ex = new("Payload size is too large.");
                Logger.LogError(ex, "Unusually large payload size {payloadLength} exceeds maximum of {maximumLength}", payloadLength, CommonProxyOptions.MaximumPayloadSize);
                throw ex;
            }

            if (payloadLength < 0)
            {
                Exception ex = new("Payload size cannot be negative.");
                Logger.LogError(ex, "Received a negative payload size {payloadLength}.", payloadLength);
                throw ex;
            }
        }

        public Datagram ReadDatagram()
        {
            Logger.LogInformation("ReadDatagram...");

            // read message type and payload length header (8 bytes)
            int messageKind = Reader.ReadInt32();
            int payloadLength = Reader.ReadInt32();

            Logger.LogInformation("ReadDatagram Kind {kind}, Payload {payloadLength}", messageKind, payloadLength);

            // Checked before ReadBytes so an out-of-range length from the header never sizes a
            // read.
            AssertPayloadLengthWithinBounds(payloadLength);

            byte[] payloadBytes = Reader.ReadBytes(payloadLength);

            return new Datagram(messageKind, payloadBytes);
        }

        /// <summary>
        /// Fills destination from offset until length bytes have arrived, the stream returns 0, or
        /// a full activityTimeout period passes with no new bytes. Returns the count actually read,
        /// which callers compare against what they asked for.
        /// </summary>
        private async Task<int> ReadWaitAsync(byte[] destination, int offset, int length, TimeSpan activityTimeout)
        {
            if (destination is null) { throw new ArgumentNullException(nameof(destination)); }
            if (offset < 0 || offset > destination.Length) { throw new ArgumentOutOfRangeException(nameof(offset)); }
            if (length < 0 || length > destination.Length) { throw new ArgumentOutOfRangeException(nameof(length)); }
            if (activityTimeout < TimeSpan.Zero) { throw new ArgumentException("Timeout must be positive.", nameof(activityTimeout)); }


            TimeSpan delayBetweenReads = TimeSpan.FromMilliseconds(50);

            CancellationTokenSource cts = new();
            CancellationToken ct = cts.Token;

            int totalBytesRead = 0;
            int destPosition = offset;
            int bytesToRead = length;

            int timerPreviousTotalBytesRead = 0;
            object lockObject = new();

            using Timer timer = new(_ =>
            {
                bool timedOut;
                lock (lockObject)
                {
                    timedOut = totalBytesRead == timerPreviousTotalBytesRead;
                    timerPreviousTotalBytesRead = totalBytesRead;
                }

                if (timedOut)
                {
                    cts.Cancel();
                }
            }, null, activityTimeout, activityTimeout);

            do
            {
                int bytesRead = await Stream.ReadAsync(destination, destPosition, bytesToRead).ConfigureAwait(false);
                lock (lockObject)
                {
                    totalBytesRead += bytesRead;
                }

                // Example: with length 8, a first read returning 5 moves the position to 5 and
                // leaves 3; a second read of 3 brings the total to 8 and ends the loop.
                if (totalBytesRead == length || bytesRead == 0)
                {
                    break;
                }
                else
                {
                    destPosition += bytesRead;
                    bytesToRead -= bytesRead;
                }

                await Task.Delay(delayBetweenReads).ConfigureAwait(false);
            } while (!ct.IsCancellationRequested);

            return totalBytesRead;
        }

        public async Task<Datagram> ReadDatagramAsync()
        {
            Logger.LogInformation("ReadDatagramAsync...");

            // read message type and payload length header (8 bytes)
            int bytesToRead = 8;
            // Up to three minutes without any bytes is tolerated while waiting for the next
            // message's header.
            int bytesRead = await ReadWaitAsync(ReadBuffer, 0, bytesToRead, TimeSpan.FromMinutes(3)).ConfigureAwait(false);

            if (bytesRead < bytesToRead)
            {
                Exception ex = new("Read less bytes than expected from message header.");
                Logger.LogError(ex, "Expected {expected} bytes but got {bytesRead} when reading message header.", bytesToRead, bytesRead);
                throw ex;

            }

            // Same layout WriteDatagramCore produces with BitConverter.GetBytes: kind in bytes
            // 0-3, length in bytes 4-7.
            int messageKind = BitConverter.ToInt32(ReadBuffer, 0);
            int payloadLength = BitConverter.ToInt32(ReadBuffer, 4);

            Logger.LogInformation("ReadDatagramAsync Kind {kind}, Payload {payloadLength}", messageKind, payloadLength);

            AssertPayloadLengthWithinBounds(payloadLength);

            byte[] payloadBytes = new byte[payloadLength];

            // Once the header is in, the payload must keep flowing: one second with no new bytes
            // ends the read, and a short count throws below.
            bytesRead = await ReadWaitAsync(payloadBytes, 0, payloadLength, TimeSpan.FromSeconds(1)).ConfigureAwait(false);

            if (bytesRead != payloadLength)
            {
                throw new Exception($"Tried to read {payloadLength} bytes from payload but got {bytesRead}.");
            }

            return new Datagram(messageKind, payloadBytes);
        }
    }
}
