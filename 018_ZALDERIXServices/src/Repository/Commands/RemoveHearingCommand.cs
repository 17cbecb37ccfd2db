/*
 * Carries only the integer key of a hearing to remove; any value is stored unchecked, and the
 * Hearing import serves the documentation reference only.
 */
using ZALDERIX.Domain.Models.Attendance;

namespace ZALDERIX.Services.Repository.Commands
{
    /// <summary>
    /// Upon execution, removes the identified <see cref="Hearing"/>.
    /// </summary>
    public sealed class RemoveHearingCommand : IRepositoryCommand
    {
        /// <summary>
        /// The hearing identifier passed to the constructor.
        /// </summary>
        public int Id { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="RemoveHearingCommand" /> class.
        /// </summary>
        /// <param name="id">The <see cref="Hearing"/> id to remove.</param>
        public RemoveHearingCommand(int id)
        {
            // There is no range check, so zero and negative keys are accepted.
            Id = id;
        }
    }
}
