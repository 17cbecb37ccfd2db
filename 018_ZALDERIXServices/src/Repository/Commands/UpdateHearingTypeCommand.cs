/*
 * Carries the key of an existing hearing type and its replacement name; both are fixed at
 * construction.
 */
namespace ZALDERIX.Services.Repository.Commands
{
    /// <summary>
    /// Upon execution, updates the hearing type indicated
    /// by <see cref="Id" /> to have the new name.
    /// </summary>
    public sealed class UpdateHearingTypeCommand : IRepositoryCommand
    {
        /// <summary>
        /// The identifier passed to the constructor.
        /// </summary>
        public int Id { get; }

        /// <summary>
        /// The name passed to the constructor.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Creates a new instance of the <see cref="UpdateHearingTypeCommand" /> class.
        /// </summary>
        /// <param name="id">The identifier of the row to update.</param>
        /// <param name="name">
        /// The name for the updated instance.
        /// </param>
        public UpdateHearingTypeCommand(int id, string name)
        {
            // Neither value is checked: any integer key is accepted, and the name may be null or
            // blank, unlike EditCityCommand, which rejects blank names.
            Id = id;
            Name = name;
        }
    }
}
