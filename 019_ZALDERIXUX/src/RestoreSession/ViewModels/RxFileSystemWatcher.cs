using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reactive.Linq;

namespace ZALDERIX.UX.RestoreSession.ViewModels
{
    /// <summary>
    /// Exposes a <see cref="FileSystemWatcher"/> as <see cref="IObservable{T}"/> sequences to facilitate use
    /// with Rx libraries. Each observable can be subscribed to multiple times, and underlying
    /// filters are implemented efficiently.
    /// </summary>
    /// <remarks>
    /// It is the responsibility of callers to ensure that this class is disposed. A common mistake
    /// is to call <see cref="Dispose"/> immediately, preventing the underlying watcher from ever
    /// actually watching for events.
    /// </remarks>
    public sealed class RxFileSystemWatcher : IDisposable
    {
        /// <summary>
        /// When <see cref="Dispose"/> is called, invokes <see cref="Dispose"/> on the source watcher.
        /// </summary>
        [SuppressMessage("", "CA2213: Dispose non-owned fields",
            Justification = "Transfer of ownership of fields is in the constructor, complicated logic not included for brevity.")]
        public FileSystemWatcher Watcher { get; }

        /// <summary>
        /// The sequence of <see cref="FileSystemEventArgs"/> that represent file deletion events.
        /// </summary>
        public IObservable<FileSystemEventArgs> Deleted { get; }

        /// <summary>
        /// The sequence of <see cref="FileSystemEventArgs"/> that represent file creation events.
        /// </summary>
        public IObservable<FileSystemEventArgs> Created { get; }

        /// <summary>
        /// The sequence of <see cref="FileSystemEventArgs"/> that represent file modification events.
        /// </summary>
        public IObservable<FileSystemEventArgs> Changed { get; }

        /// <summary>
        /// The sequence of <see cref="FileSystemEventArgs"/> that represent file rename events.
        /// </summary>
        public IObservable<RenamedEventArgs> Renamed { get; }

        /// <summary>
        /// The sequence of <see cref="FileSystemEventArgs"/> that represent file error events.
        /// </summary>
        public IObservable<ErrorEventArgs> Error { get; }

        /// <summary>
        /// Creates a new <see cref="RxFileSystemWatcher"/> using a new <see cref="FileSystemWatcher"/>.
        /// </summary>
        public RxFileSystemWatcher() : this(new FileSystemWatcher())
        {
        }

        /// <summary>
        /// Creates a new <see cref="RxFileSystemWatcher"/> using the given watcher.
        /// </summary>
        /// <param name="watcher">The backing watcher, which the class takes ownership of and disposes.</param>
        public RxFileSystemWatcher(FileSystemWatcher watcher)
        {
            Watcher = watcher ?? throw new ArgumentNullException(nameof(watcher));

            Deleted = Observable.FromEvent<FileSystemEventHandler, FileSystemEventArgs>(
                handler => (sender, args) => handler(args),
                h => Watcher.Deleted += h,
                h => Watcher.Deleted -= h);

            Created = Observable.FromEvent<FileSystemEventHandler, FileSystemEventArgs>(
                handler => (sender, args) => handler(args),
                h => Watcher.Created += h,
                h => Watcher.Created -= h);

            Changed = Observable.FromEvent<FileSystemEventHandler, FileSystemEventArgs>(
                handler => (sender, args) => handler(args),
                h => Watcher.Changed += h,
                h => Watcher.Changed -= h);

            Renamed = Observable.FromEvent<RenamedEventHandler, RenamedEventArgs>(
                handler => (sender, args) => handler(args),
                h => Watcher.Renamed += h,
                h => Watcher.Renamed -= h);

            Error = Observable.FromEvent<ErrorEventHandler, ErrorEventArgs>(
                handler => (sender, args) => handler(args),
                h => Watcher.Error += h,
                h => Watcher.Error -= h);
        }

        /// <summary>
        /// Sets <see cref="FileSystemWatcher.EnableRaisingEvents"/> on the source watcher to <c>true</c>,
        /// beginning events.
        /// </summary>
        public void Start()
        {
            Watcher.EnableRaisingEvents = true;
        }

        /// <summary>
        /// Sets <see cref="FileSystemWatcher.EnableRaisingEvents"/> on the source watcher to <c>false</c>,
        /// stopping events.
        /// </summary>
        public void Stop()
        {
            Watcher.EnableRaisingEvents = false;
        }

        /// <summary>
        /// Disposes the <see cref="FileSystemWatcher"/> passed in the constructor.
        /// </summary>
        public void Dispose()
        {
            Watcher.Dispose();
        }
    }
}
