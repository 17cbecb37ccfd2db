/*
 * Maps the backup and restore settings to and from three keys in the local store. Read builds a
 * fresh BackupRestore from the stored values and falls back, field by field, to a default model.
 * Write stores each field's Value under the same keys, so a Write followed by a Read yields the
 * same three values.
 */
using System;
using DynamicData.Kernel;
using ZALDERIX.Domain.Models.Settings;

namespace ZALDERIX.Data.PersistenceStores.Local
{
    public sealed class BackupRestorePersistenceStore : IPersistenceStore<BackupRestore>
    {
        LocalStore Store { get; }

        BackupRestore DefaultModel { get; }

        public BackupRestorePersistenceStore(LocalStore store, BackupRestore defaultModel = null)
        {
            Store = store ?? throw new ArgumentNullException(nameof(store));
            // When no default is given, a BackupRestore built with its parameterless constructor
            // supplies the fallback value for each key the store lacks.
            DefaultModel = defaultModel ?? new BackupRestore();
        }

        public BackupRestore Read() =>
            new BackupRestore(
                Store.Get<bool>(LocalOptions.BackupRestore.EnableAutoSave).ValueOr(() => DefaultModel.EnableAutoSave.Value),
                Store.Get<string>(LocalOptions.BackupRestore.AutoSavePath).ValueOr(() => DefaultModel.AutoSavePath.Value),
                Store.Get<bool>(LocalOptions.BackupRestore.EnableAutoRestorePrompt).ValueOr(() => DefaultModel.EnableAutoRestorePrompt.Value)
            );

        public void Write(BackupRestore domain)
        {
            if (domain is null)
            {
                throw new ArgumentNullException(nameof(domain));
            }
            Store.Set<bool>(LocalOptions.BackupRestore.EnableAutoSave, domain.EnableAutoSave.Value);
            Store.Set<string>(LocalOptions.BackupRestore.AutoSavePath, domain.AutoSavePath.Value);
            Store.Set<bool>(LocalOptions.BackupRestore.EnableAutoRestorePrompt, domain.EnableAutoRestorePrompt.Value);
        }
    }
}
