using System.Collections.Generic;
using DynamicData;

namespace ZALDERIX.Domain
{
    /// <summary>Read-only observable lists whose items are fixed when they are made.</summary>
    public static class ObservableList
    {
        public static IObservableList<T> Empty<T>() => new SourceList<T>().AsObservableList();

        public static IObservableList<T> AsFixedObservableList<T>(this IEnumerable<T> items) => new SourceList<T>().With(items).AsObservableList();
    }
}
