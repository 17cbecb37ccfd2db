/*
 * Carries only the key of a city to delete; the constructor stores any integer as given, with no
 * range or existence check, so constructing the command cannot fail.
 */
namespace ZALDERIX.Services.Repository.Commands
{
    /// <summary>
    /// Upon execution, deletes a city with the given <see cref="Id" />.
    /// </summary>
    public sealed class RemoveCityCommand : IRepositoryCommand
    {
        /// <summary>
        /// The identifier passed to the constructor.
        /// </summary>
        public int Id { get; }

        /// <summary>
        /// Creates a new instance of the <see cref="RemoveCityCommand" /> class.
        /// </summary>
        /// <param name="id">The identifier of the city to remove.</param>
        public RemoveCityCommand(int id)
        {
            Id = id;
        }
    }
}
