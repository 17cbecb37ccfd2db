namespace System.Reactive.Linq
{
    public static class CachedObservableExtensions
    {
        /// <summary>Subscribes now and keeps the latest value of <paramref name="source"/>.</summary>
        public static ICachedObservable<T> ToCached<T>(this IObservable<T> source) => new CachedObservable<T>(source);
    }
}
