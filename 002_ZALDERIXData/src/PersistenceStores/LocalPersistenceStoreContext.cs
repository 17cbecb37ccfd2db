/*
 * Groups the read-only persistence stores for local settings around a single LocalStore. The
 * constructor rejects a null store, then builds one store per settings section, each handed the
 * same LocalStore instance. BeginTransaction starts a transaction on that store's Connection.
 */
using System.Data.Common;
using ZALDERIX.Data.PersistenceStores.Local;
using ZALDERIX.Domain.Models.Settings;
using ZALDERIX.Domain.Models.Settings.Invoices.Filter;
using ZALDERIX.Domain.Persistence.PersistenceStores;

namespace ZALDERIX.Data.PersistenceStores;

/// <summary>
/// Defines the context for local settings persistence stores, which can serve related data.
/// </summary>
public sealed class LocalPersistenceStoreContext
{
	/// <summary>
	/// The shared store passed to every section store below; it is never null after construction.
	/// </summary>
	public LocalStore LocalStore { get; }

	public IReadOnlyPersistenceStore<Installation> Installation { get; }

	public IReadOnlyPersistenceStore<ZALDERIX.Domain.Models.Settings.BackupRestore> BackupRestore { get; }

	public IReadOnlyPersistenceStore<PrintingSaving> PrintingSaving { get; }

	public IReadOnlyPersistenceStore<InvoiceFilterOptions> InvoiceFilterOptions { get; }

	public IReadOnlyPersistenceStore<LocalTimeAttendance> TimeAttendance { get; }

	public LocalPersistenceStoreContext(LocalStore localStore)
	{
		LocalStore = localStore ?? throw new System.ArgumentNullException(nameof(localStore));

		Installation = new InstallationPersistenceStore(localStore);
		BackupRestore = new BackupRestorePersistenceStore(localStore);
		PrintingSaving = new PrintingSavingPersistenceStore(localStore);
		InvoiceFilterOptions = new InvoiceFilterOptionsPersistenceStore(localStore);
		TimeAttendance = new TimeAttendancePersistenceStore(localStore);
	}

	/// <summary>
	/// Gets a DbTransaction from the LocalStore.
	/// </summary>
	public DbTransaction BeginTransaction() => LocalStore.Connection.BeginTransaction();
}
