/*
 * Splits a sequence into consecutive chunks of at most the given size, in order, for paging the
 * items of a ledger; an empty sequence gives no chunks.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZALDERIX.Documents.Core
{
    public static class EnumerableExtensions
    {
        public static IEnumerable<IEnumerable<T>> ChunkEnumerable<T>(this IEnumerable<T> source, int size) =>
            source.Chunk(size);
    }
}
