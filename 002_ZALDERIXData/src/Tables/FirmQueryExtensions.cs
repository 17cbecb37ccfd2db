/*
 * Looks up another firm with the same name, excluding the given firm by Id, so callers can detect
 * a name clash.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;

namespace ZALDERIX.Data.Tables
{
    public static class FirmQueryExtensions
    {
        public static Task<Firm> GetDuplicateOrDefaultAsync(
            this IQueryable<Firm> firms,
            Firm firm,
            CancellationToken cancellationToken = default
        )
        {
            // Returns null when no other firm shares the name. An unsaved firm's Id is compared
            // like any other value.
            return firms.FirstOrDefaultAsync(f => f.Name == firm.Name && f.Id != firm.Id, cancellationToken);
        }
    }
}
