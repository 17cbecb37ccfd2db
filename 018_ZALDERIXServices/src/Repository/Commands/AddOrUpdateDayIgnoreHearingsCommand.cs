/*
 * Wraps a DaySnapshot for an insert-or-update of the day record alone; the snapshot is required,
 * and the Day property is read-only once set.
 */
using System;
using ZALDERIX.Domain.Models.Attendance;

namespace ZALDERIX.Services.Repository.Commands
{
    /// <summary>
    /// Upon execution, updates or inserts the <see cref="DaySnapshot"/>
    /// without any relation to the <see cref="HearingTimeSpan"/> or
    /// <see cref="Hearing"/> tables.
    /// </summary>
    public sealed class AddOrUpdateDayIgnoreHearingsCommand : IRepositoryCommand
    {
        /// <summary>
        /// The day snapshot instance set in the constructor.
        /// </summary>
        public DaySnapshot Day { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AddOrUpdateDayIgnoreHearingsCommand" /> class.
        /// </summary>
        /// <param name="day"><see cref="Day"/> instance to insert or update.</param>
        /// <exception cref="ArgumentNullException"><paramref name="day"/> is <c>null</c>.</exception>
        public AddOrUpdateDayIgnoreHearingsCommand(DaySnapshot day)
        {
            // A null snapshot throws ArgumentNullException before the command exists, so handlers
            // can read Day without a null check.
            Day = day ?? throw new ArgumentNullException(nameof(day));
        }
    }
}
