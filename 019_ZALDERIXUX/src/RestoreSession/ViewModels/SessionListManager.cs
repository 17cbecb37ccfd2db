/*
 * Keeps a live, sorted list of session files from one folder. Files are first read in by a
 * reactive load command, and then a file-system watcher keeps the list current. Items are stored
 * in a SourceCache keyed by Guid. A pipeline drops undated items, sorts the rest newest first,
 * keeps at most maxItems, and binds them on the main thread. Each load stops the watcher and
 * restarts it on the loaded path. State combines emptiness, loading and watcher status. The
 * constructor does not load the current folder, so callers run LoadList for the first load.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using DynamicData;
using DynamicData.Binding;
using ReactiveUI;

namespace ZALDERIX.UX.RestoreSession.ViewModels
{
    /// <summary>
    /// A class that maintains a list of session items, monitoring the directory it's in for changes.
    /// </summary>
    public sealed class SessionListManager : IDisposable
    {
        private IReadOnlyValueObservable<string> FolderPath { get; }

        private RxFileSystemWatcher Watcher { get; }

        private readonly ReadOnlyObservableCollection<SessionItemViewModel> _sessionItems;
        public ReadOnlyObservableCollection<SessionItemViewModel> SessionItems => _sessionItems;

        private readonly SourceCache<SessionItemViewModel, Guid> _sessionItemsSource;

        public IObservable<int> CountChanged { get; }

        private readonly Subject<Unit> _sessionItemsChanged = new Subject<Unit>();
        public IObservable<Unit> SessionItemsChanged => _sessionItemsChanged;

        private ReactiveCommand<string, string> LoadListCommand { get; }

        public IObservable<string> Loaded => LoadListCommand;

        public IReadOnlyValueObservable<SessionListState> State { get; }

        private string FileExtension { get; }

        private string FileExtensionFilter => "*" + FileExtension;

        private IObservable<Unit> RefreshObservable { get; }

        private System.Reactive.Disposables.CompositeDisposable Disposables { get; } = new System.Reactive.Disposables.CompositeDisposable();

        public SessionListManager(
            IObservable<string> folderPath,
            int maxItems,
            string fileExtension)
        {
            if (folderPath is null)
            {
                throw new ArgumentNullException(nameof(folderPath));
            }

            // FolderPath is cached so LoadList can take one value from it on demand.
            FolderPath = folderPath.ToCached();

            FileExtension = fileExtension;

            // A one-second tick passed to every item. Publish and RefCount make all items share
            // one timer subscription for as long as any of them is subscribed.
            RefreshObservable = Observable.Interval(TimeSpan.FromSeconds(1))
                .Select(_ => Unit.Default)
                .Publish()
                .RefCount();

            // Only file-name changes are watched, which covers create, delete and rename.
            Watcher = new RxFileSystemWatcher(new FileSystemWatcher
                {
                    NotifyFilter = NotifyFilters.FileName
                })
                .DisposeWith(Disposables);

            _sessionItemsSource = new SourceCache<SessionItemViewModel, Guid>(item => item.Guid);
            CountChanged = _sessionItemsSource.CountChanged;

            _sessionItemsSource
                .Connect()
                .DisposeMany()
                .AutoRefresh(item => item.Name)
                .Filter(item => item.Date != null) // We don't want invalid directory names in the list
                .Sort(Comparer<SessionItemViewModel>.Create((a, b) => DateTime.Compare(b.Date.Value, a.Date.Value)))
                .Top(maxItems)
                .ObserveOnMainThread()
                .Bind(out _sessionItems)
                .Do(_ => _sessionItemsChanged.OnNext(Unit.Default))
                .Subscribe()
                .DisposeWith(Disposables);

            Watcher
                .Renamed.Subscribe(args =>
                {
                    var shouldUpdateNameAndDate = false;
                    SessionItemViewModel existing = null;
                    _sessionItemsSource.Edit(updater =>
                    {
                        // The existing item is matched by its old name. If the new extension still
                        // matches (ignoring case), it is updated in place; otherwise the item is
                        // dropped. If nothing matches, the file was renamed into the watched
                        // pattern and is added as a new item.
                        existing = updater.Items.FirstOrDefault(item => item.Name == args.OldName);

                        if (existing != null)
                        {
                            if (string.Equals(Path.GetExtension(args.Name), FileExtension, StringComparison.InvariantCultureIgnoreCase))
                            {
                                shouldUpdateNameAndDate = true;
                            }
                            else
                            {
                                updater.Remove(existing);
                            }

                            return;
                        }

                        var newItem = new SessionItemViewModel(args.FullPath, RefreshObservable);
                        updater.AddOrUpdate(newItem);
                    });

                    // The update runs after Edit returns, so any Name change it raises is seen by
                    // AutoRefresh, which then re-filters and re-sorts.
                    if (shouldUpdateNameAndDate)
                    {
                        existing.UpdateNameAndDate(args.FullPath);
                    }
                });

            Watcher
                .Created.Subscribe(args =>
                {
                    var newItem = new SessionItemViewModel(args.FullPath, RefreshObservable);
                    _sessionItemsSource.AddOrUpdate(newItem);
                });

            Watcher
                .Deleted.Subscribe(args =>
                {
                    _sessionItemsSource.Edit(updater =>
                    {
                        var item = updater.Items.FirstOrDefault(i => i.Name == args.Name);
                        if (item != null)
                        {
                            updater.Remove(item);
                        }
                    });
                });

            LoadListCommand = ReactiveCommand.Create<string, string>(LoadListCommandImpl);

            // A watcher error triggers a full reload from the folder.
            Watcher.Error.Subscribe(_ => LoadList());

            // Every path the load command returns restarts the watcher on that path, and the
            // result becomes one input to State.
            var watcherState = LoadListCommand.Select(path => StartFileWatcher(path));

            // CombineLatest emits only after each input has emitted once. The state reported is
            // the largest of the three enum values, so the declared order of SessionListState
            // decides which one wins.
            State = _sessionItemsSource
                .CountChanged
                .Select(c => c == 0 ? SessionListState.Empty : SessionListState.None)
                .CombineLatest(
                    LoadListCommand.IsExecuting.Select(
                        isExec => isExec
                            ? SessionListState.Loading
                            // If a user is viewing a temporarily empty list because there are no items with DateSaved this prevents
                            // the empty state from being reported erroneously.  If it is actually empty this will be corrected with a LoadList call
                            : SessionListState.None),
                    watcherState,
                    (a, b, c) => new SessionListState[] { a, b, c }.Max()
                )
                .ToCached();

            // Skip(1) ignores the first path, so only later path changes reload automatically.
            FolderPath.Skip(1).InvokeCommand(LoadListCommand);
        }

        public void LoadList()
        {
            FolderPath.Take(1).InvokeCommand(LoadListCommand);
        }

        /// <summary>
        /// Returns BadPath when the path cannot be watched (ArgumentException or
        /// FileNotFoundException) instead of letting the exception escape.
        /// </summary>
        private SessionListState StartFileWatcher(string path)
        {
            try
            {
                Watcher.Watcher.Path = path;
                Watcher.Watcher.Filter = FileExtensionFilter;

                Watcher.Start();

                return SessionListState.None;
            }
            catch (ArgumentException)
            {
                return SessionListState.BadPath;
            }
            catch (FileNotFoundException)
            {
                return SessionListState.BadPath;
            }
        }

        private string LoadListCommandImpl(string path)
        {
            // The watcher is stopped during the reload, so events are not applied to a list that
            // is being replaced.
            Watcher.Stop();

            IEnumerable<SessionItemViewModel> items = null;

            // A blank path leaves items null, so the list is loaded empty.
            if (!string.IsNullOrWhiteSpace(path))
            {
                try
                {
                    items = Directory.GetFiles(path, FileExtensionFilter)
                        .Select(f => new SessionItemViewModel(f, RefreshObservable))
                        .Where(f => f != null);
                }
                catch (Exception)
                {
                    // If the folder cannot be read, existing items are disposed and cleared, and
                    // the empty load below follows.
                    _sessionItemsSource.Edit(e =>
                    {
                        foreach (var item in e.Items)
                        {
                            item.Dispose();
                        }

                        e.Clear();
                    });
                }
            }

            _sessionItemsSource.Edit(updater =>
            {
                // Load replaces the whole cache contents with the files found.
                updater.Load(items ?? Enumerable.Empty<SessionItemViewModel>());
            });

            return path;
        }

        public void Dispose()
        {
            // The watcher and pipeline subscriptions are disposed first, so clearing the items
            // below no longer flows into the bound list.
            Disposables.Dispose();

            _sessionItemsSource.Edit(e =>
            {
                foreach (var item in e.Items)
                {
                    item.Dispose();
                }

                e.Clear();
            });
        }
    }
}
