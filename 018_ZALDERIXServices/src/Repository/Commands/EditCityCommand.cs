/*
 * Carries the key of an existing city and its replacement name; both values are read-only once the
 * command is constructed.
 */
using System;

namespace ZALDERIX.Services.Repository.Commands
{
    /// <summary>
    /// Upon execution, updates the city indicated
    /// by <see cref="Id" /> to have the new name.
    /// </summary>
    public sealed class EditCityCommand : IRepositoryCommand
    {
        /// <summary>
        /// The identifier passed to the constructor.
        /// </summary>
        public int Id { get; }

        /// <summary>
        /// The city passed to the constructor.
        /// </summary>
        public string City { get; }

        /// <summary>
        /// Creates a new instance of the <see cref="EditCityCommand" /> class.
        /// </summary>
        /// <param name="id">The identifier of the row to update.</param>
        /// <param name="city">The new name of the city.</param>
        /// <exception cref="ArgumentException">
        /// <paramref name="city"/> is <c>null</c> or whitespace.
        /// </exception>
        public EditCityCommand(int id, string city)
        {
            // Only the name is validated: a blank name throws ArgumentException, while the id may
            // be any integer, including zero or a negative number, and the name is kept untrimmed.
            if (string.IsNullOrWhiteSpace(city)) { throw new ArgumentException($"'{nameof(city)}' cannot be null or whitespace.", nameof(city)); }

            Id = id;
            City = city;
        }
    }
}
