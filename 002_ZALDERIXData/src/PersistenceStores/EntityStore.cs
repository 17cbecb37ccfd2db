/*
 * Persists a single entity through a stream, which is either supplied directly or opened from a
 * file path on the first Read or Write. Subclasses do the actual serialization in ReadInternal and
 * WriteInternal, using the DefaultReader and DefaultWriter built when the stream is assigned.
 * After every operation a seekable stream is rewound to position 0 so the next call starts at the
 * beginning, while a non-seekable stream is disposed, allowing a single use. Successful writes
 * raise EntityUpdated.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Threading;

namespace ZALDERIX.Data.PersistenceStores {
    public abstract partial class EntityStore<TEntity> : IEntityStore<TEntity>, IDisposable
        where TEntity : class, new() {
        private Stream _stream;
        private StreamReader _defaultReader;
        private StreamWriter _defaultWriter;

        public event EntityUpdatedEventArgs<TEntity> EntityUpdated;

        private bool Disposed { get; set; }
        protected Stream Stream { get => _stream;
            // Assigning a non-null stream rebuilds both helpers. A direction the stream cannot do
            // leaves its helper null, so the matching getter below throws.
            private set {
                _stream = value;
                if(_stream != null) {
                    DefaultReader = _stream.CanRead ? new StreamReader(_stream) : null;
                    DefaultWriter = _stream.CanWrite ? new StreamWriter(_stream) : null;
                }
            }
        }
        
        protected StreamReader DefaultReader {
            get {
                if(Stream == null)
                    throw new InvalidOperationException($"The underlying stream is null.");
                if(_defaultReader == null)
                    throw new InvalidOperationException($"The underlying stream does not support reading.");
                return _defaultReader;
            }
            set => _defaultReader = value;
        }

        protected StreamWriter DefaultWriter {
            get {
                if(Stream == null)
                    throw new InvalidOperationException($"The underlying stream is null.");
                if(_defaultWriter == null)
                    throw new InvalidOperationException($"The underlying stream does not support writing.");
                return _defaultWriter;
            }
            set => _defaultWriter = value;
        }

        private string Filename { get; }

        protected EntityStore(Stream stream) {
            Stream = stream ?? throw new ArgumentNullException(nameof(stream));
            // A stream used for both reading and writing must be rewound between operations, so it
            // has to be seekable.
            if(Stream.CanRead && Stream.CanWrite && !Stream.CanSeek)
                throw new ArgumentException("If the stream is readable and writable, is must also be seekable.", nameof(stream));
        }

        protected EntityStore(string filename) {
            if(string.IsNullOrWhiteSpace(filename))
                throw new ArgumentException($"The filename must not be null, empty, or contain only whitespace.", nameof(filename));
            // With a filename no stream exists yet, so Read and Write open the file when they
            // first need it.
            Filename = filename;
        }

        public bool TryRead([NotNullWhen(true)] out TEntity entity) {
            AssertNotDisposed();
            try {
                entity = Read();
                return entity != null;
            } catch(Exception ex) when (ex is not UnderlyingAccessException) {
                entity = null;
                return false;
            }
        }

        public virtual TEntity Read() {
            if(Disposed && Stream?.CanSeek == false)
                throw new InvalidOperationException($"The underlying stream only supports reading once (CanSeek is false).");

            AssertNotDisposed();
            if(Stream == null) {
                try {
                    Stream = new FileStream(Filename, FileMode.Open, FileAccess.ReadWrite);
                } catch(FileNotFoundException) {
                    return null;
                } catch(Exception ex) {
                    throw new UnderlyingAccessException("The file could not be opened. See the inner exception for details.", ex);
                }
            }

            Exception lastException = null;
            // The read is tried up to five times, pausing 100 ms after each failure. After the
            // fifth failure, the last exception becomes the inner exception of the
            // ApplicationException below.
            for(int i = 5; i > 0; i--) {
                try {
                    return ReadInternal();
                } catch(Exception ex) {
                    lastException = ex;
                    Thread.Sleep(100);
                    continue;
                } finally {
                    if(Stream.CanSeek)
                        Stream.Position = 0;
                    else
                        Dispose();
                }
            }

            throw new ApplicationException("Unable to open entity store.", lastException);
        }

        public void Write(TEntity model) {
            if(Disposed && Stream?.CanSeek == false)
                throw new InvalidOperationException($"The underlying stream only supports writing once (CanSeek is false).");
            AssertNotDisposed();
            if(Stream == null) {
                // OpenOrCreate lets the first write create the file that Read would otherwise
                // report as absent.
                Stream = new FileStream(Filename, FileMode.OpenOrCreate, FileAccess.ReadWrite);
            }

            try {
                WriteInternal(model);
            } finally {
                Stream.Flush();
                if(Stream.CanSeek) {
                    // Truncating at the current position drops leftover bytes from longer earlier
                    // content. For example, writing 60 bytes over a 100-byte stream leaves a
                    // 60-byte stream.
                    Stream.SetLength(Stream.Position);
                    Stream.Position = 0;
                } else
                    Dispose();
            }
            // Raised only when WriteInternal returned without throwing.
            EntityUpdated?.Invoke(this);
        }

        [DebuggerStepThrough]
        private void AssertNotDisposed() {
            if(Disposed)
                throw new ObjectDisposedException($"The underlying stream has already been disposed.");
        }

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing) {
            // The Disposed flag makes repeated Dispose calls harmless and makes later Read, Write
            // and TryRead calls throw.
            if(disposing && !Disposed) {
                Disposed = true;
                Stream?.Dispose();
            }
        }
    }
}
