using System.Reactive;

namespace ZALDERIX.Domain.Models.Settings
{
    /// <summary>Local backup options: the automatic backup on close, its folder, and the offer to restore at start.</summary>
    public sealed class BackupRestore : ReactiveDomainModel
    {
        public IValueObservable<bool> EnableAutoSave { get; }

        public IValueObservable<string> AutoSavePath { get; }

        public IValueObservable<bool> EnableAutoRestorePrompt { get; }

        public BackupRestore()
            : this(false, string.Empty, true) { }

        public BackupRestore(bool enableAutoSave, string autoSavePath, bool enableAutoRestorePrompt)
        {
            EnableAutoSave = ObservableProperty(enableAutoSave);
            AutoSavePath = ObservableProperty(autoSavePath);
            EnableAutoRestorePrompt = ObservableProperty(enableAutoRestorePrompt);
        }
    }
}
