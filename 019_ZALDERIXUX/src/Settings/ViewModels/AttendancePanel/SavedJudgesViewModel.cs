/*
 * A settings view model for saved judges that stages changes in memory and sends them as
 * repository commands only on Save. Load fills a SourceCache keyed by initials from the database,
 * and the cache is sorted and bound to Judges on the main thread. Items carry a pending add or
 * update command, and deletions of stored judges are queued in DeletedJudges. Commands arriving on
 * the messenger patch the cache. Save pushes everything and then disposes the instance, ending its
 * messenger subscription.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Reactive;
using DynamicData;
using Microsoft.EntityFrameworkCore;
using ReactiveUI;
using ZALDERIX.Data;
using ZALDERIX.Services.Repository;
using ZALDERIX.Services.Repository.Commands;
using static ZALDERIX.Data.Tables.JudgeExtensions;

namespace ZALDERIX.UX.Settings.ViewModels.AttendancePanel;

public sealed class SavedJudgesViewModel : UXViewModel
{
    private readonly Context _ctx;
    private readonly MessengerContext _msgCtx;
    private readonly ReadOnlyObservableCollection<JudgeItemViewModel> _judges;
    /// <summary>
    /// Keyed by Initials, so AddOrUpdate with initials already present replaces that entry instead
    /// of adding a second one.
    /// </summary>
    private readonly SourceCache<JudgeItemViewModel, string> _judgesCache;
    private JudgeItemViewModel? _selected;

    /// <summary>
    /// Keyed by judge Id. Only judges with a nonzero Id are ever added here.
    /// </summary>
    private IDictionary<int, RemoveJudgeCommand> DeletedJudges { get; } = new ConcurrentDictionary<int, RemoveJudgeCommand>();

    public SavedJudgesViewModel(IRepositoryMessenger messenger, Context ctx)
    {
        if (messenger is null)
            throw new ArgumentNullException(nameof(messenger));

        _msgCtx = new MessengerContext("SavedJudgesConfig", messenger);
        _ctx = ctx ?? throw new ArgumentNullException(nameof(ctx));

        _judgesCache = new SourceCache<JudgeItemViewModel, string>(item => item.Initials);

        _judgesCache
            .Connect()
            .Sort(Comparer<JudgeItemViewModel>.Create((i1, i2) => StringComparer.InvariantCulture.Compare(i1.Initials, i2.Initials)))
            .ObserveOnMainThread()
            .Bind(out _judges)
            .Subscribe()
            .DisposeWith(this);

        // commands
        _msgCtx.Messenger
            .Commands
            .Subscribe(c =>
            {
                // Keeps the cache in step with commands pushed on the messenger.
                switch (c.Command)
                {
                    case AddJudgeCommand addCommand:
                        _judgesCache.AddOrUpdate(new JudgeItemViewModel(addCommand.Id, addCommand.Initials, addCommand.Kind));
                        break;

                    case UpdateJudgeCommand updateCommand:
                        _judgesCache.Edit(e =>
                        {
                            // Removes by Id rather than by key, because an update may change the
                            // initials and AddOrUpdate alone would leave the entry under the old
                            // initials. Exactly one cached item with this Id is expected.
                            e.Remove(e.Items.Single(i => i.Id == updateCommand.Id));
                            e.AddOrUpdate(new JudgeItemViewModel(updateCommand.Id, updateCommand.Initials, updateCommand.Kind));
                        });
                        break;

                    case RemoveJudgeCommand removeCommand:
                        _judgesCache.Edit(e =>
                        {
                            var existing = e.Items.SingleOrDefault(i => i.Id == removeCommand.Id);
                            if (existing is not null)
                                e.Remove(existing);
                        });
                        // Drops any queued deletion for this Id once its remove command has
                        // arrived.
                        DeletedJudges.Remove(removeCommand.Id);
                        break;
                }
            })
            .DisposeWith(this);


        // True while Selected is non-null. It gates the Edit and Delete commands.
        var itemSelected = this
            .WhenAnyValue(vm => vm.Selected, selector: s => s is not null);

        AddCommand = ReactiveCommand.Create(() =>
        {
            var saved = false;
            JudgeItemViewModel? oldItem = null;
            JudgeItemViewModel? newItem = null;
            // saved is only set if the editor invokes this callback. OnShowEditor must therefore
            // not return until the editor is finished, since saved is read straight afterwards.
            OpenEditor(new EditJudgeViewModel(_judgesCache, (old, i) =>
            {
                oldItem = old;
                newItem = i;
                saved = true;
            }), editSelection: false);

            if (saved)
            {
                // Attaches a pending add command so that Save will persist the new judge.
                _judgesCache.AddOrUpdate(newItem.WithAddCommand());
                Selected = newItem;
            }
        });

        EditCommand = ReactiveCommand.Create(() =>
        {
            var saved = false;
            JudgeItemViewModel? oldItem = null;
            JudgeItemViewModel? newItem = null;
            OpenEditor(new EditJudgeViewModel(_judgesCache, (old, i) =>
            {
                oldItem = old;
                newItem = i;
                saved = true;
            }), editSelection: true);

            if (saved)
            {
                _judgesCache.Edit(e =>
                {
                    // The old item is removed first because the initials, which are the key, may
                    // have changed. A judge with Id 0 has not been stored yet, so it keeps an add
                    // command rather than an update.
                    e.Remove(oldItem);
                    e.AddOrUpdate(newItem.Id == 0 ? newItem.WithAddCommand() : newItem.WithUpdateCommand());
                });
                Selected = newItem;
            }
        }, itemSelected);


        DeleteCommand = ReactiveCommand.Create(() =>
        {
            // An unsaved judge (Id 0) needs no remove command; dropping it from the cache discards
            // its pending add.
            if (Selected.Id != 0)
                DeletedJudges.Add(Selected.Id, new RemoveJudgeCommand(Selected.Id));

            _judgesCache.Remove(Selected);
        }, itemSelected);
    }

    public ReadOnlyObservableCollection<JudgeItemViewModel> Judges => _judges;
    public JudgeItemViewModel Selected { get => _selected!; set => this.RaiseAndSetIfChanged(ref _selected, value); }

    public ReactiveCommand<Unit, Unit> AddCommand { get; }
    public ReactiveCommand<Unit, Unit> EditCommand { get; }
    public ReactiveCommand<Unit, Unit> DeleteCommand { get; }
    private void OpenEditor(EditJudgeViewModel vm, bool editSelection)
    {
        // Editing passes the selected judge to the editor, while adding passes null.
        vm.Load(editSelection ? Selected : null);
        OnShowEditor(vm);
    }

    /// <summary>
    /// The view must assign this before any Add or Edit command runs.
    /// </summary>
    public Action<EditJudgeViewModel> OnShowEditor { get; set; } = null!;

    public async Task Load()
    {
        // Merges into the cache by initials without clearing entries it already holds.
        var judges = await _ctx
            .Judges
            .AsNoTracking()
            .Select(j => new JudgeItemViewModel(j.Id, j.Initials, j.JudgeKind.ToDomain()))
            .ToListAsync()
            .ConfigureAwait(false);

        _judgesCache.Edit(e =>
        {
            foreach (var judge in judges)
                e.AddOrUpdate(judge);
        });
    }

    public async Task Save()
    {
        // Queued deletions come before the item commands, and items with no pending command are
        // skipped.
        var commands = DeletedJudges
            .Values
            .Concat(Judges
                .Select(i => i.Command)
                .Where(c => c is not null))
            .ToList();

        await _msgCtx.Push(default(CancellationToken), commands).ConfigureAwait(false);

        // Disposing now unsubscribes the messenger so this instance doesn't get the commands it did.
        DisposableTracker.Dispose();
    }
}
