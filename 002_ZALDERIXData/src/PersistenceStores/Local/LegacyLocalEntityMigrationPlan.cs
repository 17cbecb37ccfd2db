/*
 * Moves settings from the older V1 and V2 entity formats into the keyed LocalStore. Migrate checks
 * the stored options version and, below 3, marks the store as version 3 and then looks for a V2
 * root. GetV2 either reads that root directly or builds one by upgrading a V1 root. When a root is
 * found, UpgradeV2ToV3 copies each settings group into store keys and converts enums with the
 * UpgradeFromV2 extensions.
 */
using System;
using DynamicData.Kernel;
using ZALDERIX.Data.Settings.Local;

namespace ZALDERIX.Data.PersistenceStores.Local
{
    public sealed class LegacyLocalEntityMigrationPlan
    {
        private IReadOnlyEntityStore<Settings.Local.V1.LocalRoot> V1EntityStore { get; }
        private IReadOnlyEntityStore<Settings.Local.V2.LocalRoot> V2EntityStore { get; }

        public LegacyLocalEntityMigrationPlan(IReadOnlyEntityStore<Settings.Local.V1.LocalRoot> v1EntityStore,
            IReadOnlyEntityStore<Settings.Local.V2.LocalRoot> v2EntityStore)
        {
            V1EntityStore = v1EntityStore ?? throw new ArgumentNullException(nameof(v1EntityStore));
            V2EntityStore = v2EntityStore ?? throw new ArgumentNullException(nameof(v2EntityStore));
        }

        public void Migrate(LocalStore localStore)
        {
            if (localStore is null)
                throw new ArgumentNullException(nameof(localStore));

            Optional<int> optionsVersionGuess = localStore.Get(LocalOptions.LocalOptionsVersion);
            // Only a stored version below 3 leads to migration; a version of 3 or higher leaves
            // the store untouched.
            if (optionsVersionGuess.Value < 3)
            {
                // The version is written before the legacy roots are read. For example, a stored 2
                // becomes 3 here, so a later call sees 3 and skips. The store is marked 3 even if
                // no legacy root turns up.
                localStore.Set(LocalOptions.LocalOptionsVersion, 3);
                Optional<Settings.Local.V2.LocalRoot> two = GetV2();
                // When neither a V2 nor a V1 root can be read, the version key is the only change.
                if (two.HasValue)
                    UpgradeV2ToV3(two.Value, localStore);
            }
        }

        private Optional<Settings.Local.V1.LocalRoot> GetV1()
        {
            if (V1EntityStore.TryRead(out Settings.Local.V1.LocalRoot root))
                return root;

            return Optional<Settings.Local.V1.LocalRoot>.None;
        }

        private Optional<Settings.Local.V2.LocalRoot> GetV2()
        {
            // A readable V2 root wins, and the V1 store is consulted only when this read fails.
            if (V2EntityStore.TryRead(out Settings.Local.V2.LocalRoot root))
                return root;

            if (GetV1() is Optional<Settings.Local.V1.LocalRoot> v1 && v1.HasValue)
            {
                // The V1 data is upgraded in memory into a fresh V2 root, and nothing is written
                // back to either legacy store.
                root = new Settings.Local.V2.LocalRoot();
                root.UpgradeFromV1(v1.Value);
                return root;
            }

            return Optional<Settings.Local.V2.LocalRoot>.None;
        }

        private static void UpgradeV2ToV3(Settings.Local.V2.LocalRoot two, LocalStore store)
        {
            if (two is null)
                throw new ArgumentNullException(nameof(two));
            if (store is null)
                throw new ArgumentNullException(nameof(store));

            // Installation
            System.Version.TryParse(two.Installation?.ProgramVersion, out System.Version programVersion);
            // TryParse leaves programVersion null when the V2 string is null or unparsable, so
            // null is stored in that case.
            store.Set(LocalOptions.Installation.ProgramVersion, programVersion);

            // BackupRestore
            store.Set(LocalOptions.BackupRestore.EnableAutoSave, two.BackupRestore?.EnableAutoSave);
            // The ?. operators pass null through when a V2 group is missing, so the matching key
            // is set to null rather than skipped.
            store.Set(LocalOptions.BackupRestore.AutoSavePath, two.BackupRestore?.AutoSavePath);
            store.Set(LocalOptions.BackupRestore.EnableAutoRestorePrompt, two.BackupRestore?.EnableAutoRestorePrompt);

            // PrintingSaving
            store.Set(LocalOptions.PrintingSaving.PdfFileSaveAction, (two.PrintingSaving?.PdfFileSaveAction).UpgradeFromV2());
            // The parentheses turn the ?. chain into a nullable enum, which the matching
            // UpgradeFromV2 overload maps to the LocalOptions enum.
            store.Set(LocalOptions.PrintingSaving.XlsxFileSaveAction, (two.PrintingSaving?.XlsxFileSaveAction).UpgradeFromV2());

            // InvoiceFilter
            store.Set(LocalOptions.InvoiceFilter.FilterSubject, (two.InvoiceFilterOptions?.FilterSubject).UpgradeFromV2());
            store.Set(LocalOptions.InvoiceFilter.FilterType, (two.InvoiceFilterOptions?.FilterType).UpgradeFromV2());
            // The count is copied as a nullable int, so a missing filter group or count stores
            // null.
            store.Set(LocalOptions.InvoiceFilter.MostRecentCount, two.InvoiceFilterOptions?.MostRecentCountFilter?.Count);
        }
    }
}
