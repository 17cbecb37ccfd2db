/*
 * Wraps a Hearing model whose stored counterpart is to be updated; it has the same shape as
 * AddHearingCommand and differs only in type, which is what tells the two operations apart.
 */
using System;
using ZALDERIX.Domain.Models.Attendance;

namespace ZALDERIX.Services.Repository.Commands
{
    /// <summary>
    /// Upon execution, updates the given <see cref="Hearing"/>.
    /// </summary>
    public sealed class UpdateHearingCommand : IRepositoryCommand
    {
        /// <summary>
        /// The hearing instance set in the constructor.
        /// </summary>
        public Hearing Hearing { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateHearingCommand" /> class.
        /// </summary>
        /// <param name="hearing"><see cref="Hearing"/> instance to update.</param>
        /// <exception cref="ArgumentNullException"><paramref name="hearing"/> is <c>null</c>.</exception>
        public UpdateHearingCommand(Hearing hearing)
        {
            // Null throws ArgumentNullException; no field of the hearing, including any
            // identifier, is checked here.
            Hearing = hearing ?? throw new ArgumentNullException(nameof(hearing));
        }
    }
}
