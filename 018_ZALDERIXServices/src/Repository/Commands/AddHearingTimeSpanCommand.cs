/*
 * Wraps a HearingTimeSpan model to be inserted; the model is required and read-only once set, and
 * it has the same shape as UpdateHearingTimeSpanCommand, so only the command type separates an
 * insert from an update.
 */
using System;
using ZALDERIX.Domain.Models.Attendance;

namespace ZALDERIX.Services.Repository.Commands
{
    /// <summary>
    /// Upon execution, creates the given <see cref="Domain.Models.Attendance.HearingTimeSpan"/> within
    /// the repository.
    /// </summary>
    public sealed class AddHearingTimeSpanCommand : IRepositoryCommand
    {
        /// <summary>
        /// The hearing time span instance set in the constructor.
        /// </summary>
        public HearingTimeSpan HearingTimeSpan { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AddHearingTimeSpanCommand" /> class.
        /// </summary>
        /// <param name="hearingTimeSpan"><see cref="HearingTimeSpan"/> instance to insert.</param>
        /// <exception cref="ArgumentNullException"><paramref name="hearingTimeSpan"/> is <c>null</c>.</exception>
        public AddHearingTimeSpanCommand(HearingTimeSpan hearingTimeSpan)
        {
            // Null throws ArgumentNullException; the time span's own values are not validated
            // here.
            HearingTimeSpan = hearingTimeSpan ?? throw new ArgumentNullException(nameof(hearingTimeSpan));
        }
    }
}
