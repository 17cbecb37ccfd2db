/*
 * Wraps a Hearing model to be inserted; it is shaped exactly like UpdateHearingCommand, so only
 * the command type tells an insert from an update.
 */
using System;
using ZALDERIX.Domain.Models.Attendance;

namespace ZALDERIX.Services.Repository.Commands
{
    /// <summary>
    /// Upon execution, creates the given <see cref="Hearing"/>.
    /// </summary>
    public sealed class AddHearingCommand : IRepositoryCommand
    {
        /// <summary>
        /// The hearing instance set in the constructor.
        /// </summary>
        public Hearing Hearing { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AddHearingCommand" /> class.
        /// </summary>
        /// <param name="hearing"><see cref="Hearing"/> instance to insert.</param>
        /// <exception cref="ArgumentNullException"><paramref name="hearing"/> is <c>null</c>.</exception>
        public AddHearingCommand(Hearing hearing)
        {
            // Null throws ArgumentNullException here, so handlers never receive an empty command;
            // the hearing's own fields are not checked.
            Hearing = hearing ?? throw new ArgumentNullException(nameof(hearing));
        }
    }
}
