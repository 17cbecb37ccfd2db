/*
 * Carries only the date whose stored day entries are to be removed; the constructor stores it
 * unchecked and the property is read-only, so the date alone identifies what the command acts on.
 */
using ZALDERIX.Domain.Models;

namespace ZALDERIX.Services.Repository.Commands
{
    /// <summary>
    /// Removes any entry associated with the given <see cref="DateOnly"/>
    /// from the database, if any exists.
    /// </summary>
    public sealed class RemoveDayCommand : IRepositoryCommand
    {
        /// <summary>
        /// The entry date passed to the constructor.
        /// </summary>
        public DateOnly EntryDate { get; }

        /// <summary>
        /// Creates a new instance of the <see cref="RemoveDayCommand" /> class.
        /// </summary>
        /// <param name="entryDate">The date of the times to remove.</param>
        public RemoveDayCommand(DateOnly entryDate)
        {
            EntryDate = entryDate;
        }
    }
}
