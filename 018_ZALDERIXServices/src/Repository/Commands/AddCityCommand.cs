/*
 * Carries the name of a city to insert and, after the push, its generated key; Id starts at zero
 * and has an internal setter, so only code in this assembly can fill it in.
 */
using System;

namespace ZALDERIX.Services.Repository.Commands
{
    /// <summary>
    /// Upon execution, writes a new city to the database.
    /// The new identifier will be written to <see cref="Id" />.
    /// </summary>
    public sealed class AddCityCommand : IRepositoryCommand
    {
        /// <summary>
        /// Instance passed to the constructor.
        /// </summary>
        public string City { get; }

        /// <summary>
        /// Post-<see cref="IRepositoryMessenger.Push{T}"/>,
        /// this contains the key to the newly-written city.
        /// </summary>
        public int Id { get; internal set; }

        /// <summary>
        /// Creates a new instance of the <see cref="AddCityCommand"/> class.
        /// </summary>
        /// <param name="city">
        /// The city for the new instance;
        /// must not be <c>null</c> or whitespace.
        /// </param>
        /// <exception cref="ArgumentException">
        /// <paramref name="city"/> is <c>null</c> or whitespace.
        /// </exception>
        public AddCityCommand(string city)
        {
            // A name that is null, empty or only whitespace, such as "   ", throws
            // ArgumentException; any other name is stored exactly as given, without trimming.
            if (string.IsNullOrWhiteSpace(city)) { throw new ArgumentException($"'{nameof(city)}' cannot be null or whitespace.", nameof(city)); }

            City = city;
        }
    }
}
