/*
 * Wraps a DaySnapshot for an existence-only request; the same snapshot type also feeds
 * AddOrUpdateDayIgnoreHearingsCommand, which writes the day's values as well.
 */
using System;

using ZALDERIX.Domain.Models.Attendance;

namespace ZALDERIX.Services.Repository.Commands
{
    /// <summary>
    /// Upon execution, ensures the <see cref="DaySnapshot"/>
    /// exists in the repository, but does not update the <see cref="Day"/>.
    /// </summary>
    public sealed class EnsureDayExistsCommand : IRepositoryCommand
    {
        /// <summary>
        /// The day snapshot instance set in the constructor.
        /// </summary>
        public DaySnapshot Day { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="EnsureDayExistsCommand" /> class.
        /// </summary>
        /// <param name="day"><see cref="Day"/> instance to ensure the existence of.</param>
        /// <exception cref="ArgumentNullException"><paramref name="day"/> is <c>null</c>.</exception>
        public EnsureDayExistsCommand(DaySnapshot day)
        {
            // A null snapshot throws ArgumentNullException, so a constructed command always has a
            // Day.
            Day = day ?? throw new ArgumentNullException(nameof(day));
        }
    }
}
