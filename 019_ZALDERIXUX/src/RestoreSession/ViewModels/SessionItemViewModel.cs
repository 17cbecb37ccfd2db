/*
 * Represents one backup file in the restore list. From a path it derives the name, the extension
 * and a timestamp parsed from the file name. It keeps a relative "time ago" text for display,
 * recomputed at construction, whenever Date changes and on every refresh emission; that
 * subscription lasts until Dispose. UpdateNameAndDate can point an existing item at a new path
 * while its Guid stays the same.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reactive;
using System.Reactive.Linq;
using System.Text.RegularExpressions;
using Humanizer;
using ReactiveUI;

namespace ZALDERIX.UX.RestoreSession.ViewModels
{
    /// <summary>
    /// Individual item within the <see cref="RestoreSessionViewModel"/> associated with restoring a session.
    /// </summary>
    public sealed class SessionItemViewModel : UXViewModel, IDisposable
    {
        /// <summary>
        /// Fixed for the instance's lifetime, so it stays the same across UpdateNameAndDate calls
        /// and differs between two items with the same path.
        /// </summary>
        readonly Guid _guid = Guid.NewGuid();

        string? _name;
        string? _extension;
        string? _fullPath;
        DateTime? _date;
        /// <summary>
        /// Holds an empty string whenever Date is null.
        /// </summary>
        string? _timeAgo;

        public Guid Guid
        {
            get
            {
                return _guid;
            }
        }

        /// <summary>
        /// Opens a directory view to the session, selecting it.
        /// </summary>
        public ReactiveCommand<Unit, Unit> ViewInExplorerCommand { get; }

        /// <summary>
        /// Session name, as it appears in the directory.
        /// </summary>
        public string? Name
        {
            get
            {
                return _name;
            }
            private set
            {
                this.RaiseAndSetIfChanged(ref _name, value);
            }
        }

        /// <summary>
        /// Session extension, included in the directory.
        /// </summary>
        public string? Extension
        {
            get
            {
                return _extension;
            }
            private set
            {
                this.RaiseAndSetIfChanged(ref _extension, value);
            }
        }

        /// <summary>
        /// Full path to the <see cref="RestoreSessionViewModel"/> item.
        /// </summary>
        public string? FullPath
        {
            get
            {
                return _fullPath;
            }
            private set
            {
                this.RaiseAndSetIfChanged(ref _fullPath, value);
            }
        }

        /// <summary>
        /// Date parsed from the <see cref="Name"/>.
        /// </summary>
        public DateTime? Date
        {
            get
            {
                return _date;
            }
            // Unlike the other properties its setter is public, and setting it refreshes TimeAgo
            // through the WhenAnyValue stream.
            set
            {
                this.RaiseAndSetIfChanged(ref _date, value);
            }
        }

        /// <summary>
        /// A <see cref="DateTime"/> text displayed to the user, based off the <see cref="Date"/> property.
        /// </summary>
        public string? TimeAgo
        {
            get
            {
                return _timeAgo;
            }
            private set
            {
                this.RaiseAndSetIfChanged(ref _timeAgo, value);
            }
        }

        /// <summary>
        /// UpdateNameAndDate runs before the pipeline is built, so the first computation already
        /// sees the parsed Date.
        /// </summary>
        public SessionItemViewModel(string fullPath, IObservable<Unit> refresh)
        {
            UpdateNameAndDate(fullPath);

            // Observable.Return forces an immediate first value. The refresh ticks matter because
            // the relative text depends on the current time even when Date does not change. Date
            // is humanized as local time (utcDate false) and then sentence-cased.
            Observable
                .Merge(
                    this.WhenAnyValue(vm => vm.Date).Select(_ => Unit.Default),
                    Observable.Return(Unit.Default),
                    refresh)
                .Select(_ => Date is { } ? Date.Humanize(false).Humanize(LetterCasing.Sentence) : string.Empty)
                .Subscribe(t => TimeAgo = t)
                .DisposeWith(this);

            // FullPath is read when the command executes, so it follows later path updates.
            ViewInExplorerCommand = ReactiveCommand.Create(() => FullPath.OpenFolderAndSelectItem());
        }

        /// <summary>
        /// FullPath is assigned before the date is parsed from it, and each setter raises a change
        /// only when its value actually differs.
        /// </summary>
        public void UpdateNameAndDate(string path)
        {
            FullPath = path;
            Name = System.IO.Path.GetFileName(path);
            Extension = System.IO.Path.GetExtension(path);
            Date = GetDateForFile(FullPath);
        }

        private static DateTime? GetDateForFile(string fullPath)
        {
            // Finds the first four-two-two-digit date followed by "-t" and six time digits
            // anywhere in the file name.
            var matches = Regex.Match(Path.GetFileName(fullPath), @"\d{4}-\d{2}-\d{2}-t\d{6}", RegexOptions.None);

            if (matches.Value is not string value)
            {
                return null;
            }

            // Digits that fit the pattern but are not a real date or time, such as month 13 or
            // hour 25, fail to parse here and give null. AssumeLocal marks the result as local
            // time.
            if (!DateTime.TryParseExact(
                value,
                "yyyy'-'MM'-'dd'-t'HHmmss",
                CultureInfo.InvariantCulture,
                DateTimeStyles.AssumeLocal,
                out var date))
            {
                return null;
            }

            return date;
        }

        public override string ToString()
        {
            // Formats Date with the same pattern the file names use; a null Date prints as empty
            // after the name.
            return string.Format("{0} {1:yyyy'-'MM'-'dd'-t'HHmmss}", Name, Date);
        }

        public void Dispose()
        {
            // Ends the TimeAgo subscription and everything else registered with DisposeWith.
            DisposableTracker.Dispose();
        }
    }
}
