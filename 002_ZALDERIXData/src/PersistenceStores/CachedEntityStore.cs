using System;

namespace ZALDERIX.Data.PersistenceStores;

/// <summary>
/// A base entity store type that reads from a cache before using a file-based approach.
/// </summary>
/// <typeparam name="TEntity"></typeparam>
public abstract class CachedEntityStore<TEntity> : EntityStore<TEntity> where TEntity : class, new()
{
	private TEntity _cachedInstance;

	/// <summary>
	/// Gets the Lock object.
	/// </summary>
	protected object Lock { get; } = new object();

	/// <summary>
	/// Gets and sets the cached instance.
	/// </summary>
	protected TEntity CachedInstance
	{
		get => _cachedInstance;
		set => _cachedInstance = value;
	}

	/// <summary>
	/// Occurs when the cached instance has been committed.
	/// </summary>
	public event EntityCacheUpdatedEventArgs CacheUpdated;

	protected CachedEntityStore(string filename) : base(filename) { }

	protected CachedEntityStore(System.IO.Stream stream) : base(stream) { }

	/// <summary>
	/// Reads the cached value and returns it, if it exists. If there isn't one, reads
	/// from the file. If that fails, instantiates a default instance and returns it.
	/// </summary>
	/// <returns></returns>
	public TEntity GetInstance()
	{
		if (CachedInstance == null)
		{
			lock (Lock)
			{
				if (CachedInstance == null && !TryRead(out _cachedInstance))
				{
					CachedInstance = new TEntity();
				}
			}
		}

		return CachedInstance;
	}

	/// <summary>
	/// Passes the internal cache to Write, or, if null, passes a new instance of TEntity.
	/// </summary>
	private void WriteCachedInstance()
	{
		Write(CachedInstance ?? new TEntity());
	}

	/// <summary>
	/// Writes.
	/// </summary>
	public virtual void Commit()
	{
		WriteCachedInstance();
		CacheUpdated?.Invoke(this, null);
	}

	/// <summary>
	/// Writes the current cache.
	/// </summary>
	public void Commit<TChildEntity>()
	{
		WriteCachedInstance();
		CacheUpdated?.Invoke(this, typeof(TChildEntity));
	}

	/// <summary>
	/// Invalidates the cache, lazily releasing it so that the new value is subsequently read form the store.
	/// </summary>
	public void InvalidateCache()
	{
		lock (Lock)
		{
			CachedInstance = null;
		}
	}

	public delegate void EntityCacheUpdatedEventArgs(CachedEntityStore<TEntity> sender, Type childEntityType);
}
