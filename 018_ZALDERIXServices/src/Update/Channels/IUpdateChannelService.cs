/*
 * Declares the update-channel queries. Announcements come back as a possibly null array and the
 * channel comes back as a string. Both calls take an optional cancellation token that defaults to
 * none, while ExpireCachedInfo is synchronous.
 */
using System.Threading;
using System.Threading.Tasks;

namespace ZALDERIX.Services.Update.Channels
{
    /// <summary>
    /// Provides a method that will return an update comparison for the
    /// client build.
    /// </summary>
    public interface IUpdateChannelService
    {
        /// <summary>
        /// Gets the update comparison for the client build.
        /// </summary>
        /// <param name="ct">
        /// Cancellation token that will interrupt the asynchronous operation.
        /// </param>
        /// <returns>The update comparison.</returns>
        Task<Announcement[]?> GetAnnouncements(CancellationToken ct = default);

        Task<string> GetUpdateChannel(CancellationToken ct = default);

        void ExpireCachedInfo();
    }
}
