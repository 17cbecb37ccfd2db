/*
 * Wraps a HearingTimeSpan model whose stored copy is to be changed; it mirrors
 * AddHearingTimeSpanCommand in shape, and the separate type is what selects the update path.
 */
using System;
using ZALDERIX.Domain.Models.Attendance;

namespace ZALDERIX.Services.Repository.Commands
{
    /// <summary>
    /// Upon execution, updates the given <see cref="HearingTimeSpan"/>
    /// in the repository.
    /// </summary>
    public sealed class UpdateHearingTimeSpanCommand : IRepositoryCommand
    {
        /// <summary>
        /// The hearing time span instance set in the constructor.
        /// </summary>
        public HearingTimeSpan HearingTimeSpan { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateHearingTimeSpanCommand" /> class.
        /// </summary>
        /// <param name="hearingTimeSpan"><see cref="HearingTimeSpan"/> instance to update.</param>
        /// <exception cref="ArgumentNullException"><paramref name="hearingTimeSpan"/> is <c>null</c>.</exception>
        public UpdateHearingTimeSpanCommand(HearingTimeSpan hearingTimeSpan)
        {
            // Null throws ArgumentNullException before construction completes; the identifiers and
            // times inside the model are not checked.
            HearingTimeSpan = hearingTimeSpan ?? throw new ArgumentNullException(nameof(hearingTimeSpan));
        }
    }
}
