/*
 * Carries a hearing type name to insert and, after the push, the generated key, which only code in
 * this assembly can set through the internal setter.
 */
namespace ZALDERIX.Services.Repository.Commands
{
    /// <summary>
    /// Upon execution, writes a new hearing type to the database.
    /// The new identifier will be written to <see cref="Id" />.
    /// </summary>
    public sealed class AddHearingTypeCommand : IRepositoryCommand
    {
        /// <summary>
        /// The name passed to the constructor.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Post-<see cref="IRepositoryMessenger.Push{T}"/>,
        /// this contains the key to the newly-written hearing type.
        /// </summary>
        public int Id { get; internal set; }

        /// <summary>
        /// Creates a new instance of the <see cref="AddHearingTypeCommand" /> class.
        /// </summary>
        /// <param name="name">
        /// The name for the new instance.
        /// </param>
        public AddHearingTypeCommand(string name)
        {
            // Unlike AddCityCommand, no null or whitespace check is made, so the name is stored
            // exactly as passed.
            Name = name;
        }
    }
}
