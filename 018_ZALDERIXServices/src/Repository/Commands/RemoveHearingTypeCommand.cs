/*
 * Carries only the key of a hearing type to delete; the constructor stores any integer as given,
 * with no range check, and the property is read-only afterwards.
 */
namespace ZALDERIX.Services.Repository.Commands
{
    /// <summary>
    /// Upon execution, deletes a hearing type with the given <see cref="Id" />.
    /// </summary>
    public sealed class RemoveHearingTypeCommand : IRepositoryCommand
    {
        /// <summary>
        /// The identifier passed to the constructor.
        /// </summary>
        public int Id { get; }

        /// <summary>
        /// Creates a new instance of the <see cref="RemoveHearingTypeCommand" /> class.
        /// </summary>
        /// <param name="id">The identifier of the hearing type to remove.</param>
        public RemoveHearingTypeCommand(int id)
        {
            Id = id;
        }
    }
}
