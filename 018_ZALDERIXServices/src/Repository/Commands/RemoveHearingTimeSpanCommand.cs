/*
 * Carries only the integer key of a hearing time span to remove; the key is stored unchecked, and
 * the using directive exists for the documentation references.
 */
using ZALDERIX.Domain.Models.Attendance;

namespace ZALDERIX.Services.Repository.Commands
{
    /// <summary>
    /// Upon execution, removes the identified <see cref="HearingTimeSpan"/>.
    /// </summary>
    public sealed class RemoveHearingTimeSpanCommand : IRepositoryCommand
    {
        /// <summary>
        /// The hearing time span identifier passed to the constructor.
        /// </summary>
        public int Id { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="RemoveHearingTimeSpanCommand" /> class.
        /// </summary>
        /// <param name="id">The <see cref="HearingTimeSpan"/> id to remove.</param>
        public RemoveHearingTimeSpanCommand(int id)
        {
            // Any integer, including zero, is accepted.
            Id = id;
        }
    }
}
