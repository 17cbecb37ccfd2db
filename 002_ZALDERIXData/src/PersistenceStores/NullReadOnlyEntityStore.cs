namespace ZALDERIX.Data.PersistenceStores;

/// <summary>
/// Models an entity store that always returns a default constructor instance of the provided type as its cached value.
/// </summary>
/// <typeparam name="TEntity"></typeparam>
public sealed class NullReadOnlyEntityStore<TEntity> : IReadOnlyEntityStore<TEntity> where TEntity : class, new()
{
	/// <summary>
	/// Gets the inner value, passed to the constructor or instantiated there.
	/// </summary>
	public TEntity InnerEntityValue { get; }

	/// <summary>
	/// Private constructor accessed by the static factory method.
	/// </summary>
	/// <param name="entity"></param>
	private NullReadOnlyEntityStore(TEntity entity)
	{
		InnerEntityValue = entity;
	}

	/// <summary>
	/// Builds a new instance of the store, by default, accepting a null entity
	/// to be instantiated via the TEntity default constructor.
	/// </summary>
	/// <param name="entity"></param>
	/// <returns></returns>
	public static NullReadOnlyEntityStore<TEntity> Create(TEntity entity = null)
	{
		return new NullReadOnlyEntityStore<TEntity>(entity ?? new TEntity());
	}

	public TEntity Read()
	{
		return InnerEntityValue;
	}

	public bool TryRead(out TEntity entity)
	{
		entity = InnerEntityValue;
		return true;
	}
}
