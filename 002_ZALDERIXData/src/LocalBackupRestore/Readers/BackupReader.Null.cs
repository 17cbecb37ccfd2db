/*
 * An entity store that never has an entity: TryRead always yields false and null, and Read throws,
 * so migration plans receive an empty source.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using ZALDERIX.Data.PersistenceStores;

namespace ZALDERIX.Data.LocalBackupRestore.Readers
{
	internal sealed class NullEntityStore<TEntity> : IReadOnlyEntityStore<TEntity> where TEntity : class, new()
	{
		public TEntity Read()
		{
			throw new NotImplementedException("NullEntityStore does not return any entity.");
		}

		public bool TryRead([NotNullWhen(true)] out TEntity entity)
		{
			entity = null;
			return false;
		}
	}
}
