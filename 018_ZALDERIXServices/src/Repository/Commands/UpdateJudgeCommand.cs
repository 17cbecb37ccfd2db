/*
 * Carries the key of an existing judge with replacement initials and kind; the initials go through
 * the same check and SanitizeInitials call as AddJudgeCommand, so added and updated judges store
 * initials identically.
 */
using System;

using ZALDERIX.Domain.Models.Attendance;

namespace ZALDERIX.Services.Repository.Commands
{
    /// <summary>
    /// Upon execution, updates the judge indicated
    /// by <see cref="Id" /> to have the new initials.
    /// </summary>
    public sealed class UpdateJudgeCommand : IRepositoryCommand
    {
        /// <summary>
        /// The identifier passed to the constructor.
        /// </summary>
        public int Id { get; }

        /// <summary>
        /// The initials passed to the constructor.
        /// </summary>
        public string Initials { get; }

        /// <summary>
        /// The kind passed to the constructor.
        /// </summary>
        public JudgeKind Kind { get; }

        /// <summary>
        /// Creates a new instance of the <see cref="UpdateJudgeCommand" /> class.
        /// </summary>
        /// <param name="id">The identifier of the judge to update.</param>
        /// <param name="initials">
        /// The updated initials for the judge;
        /// must not be <c>null</c> or whitespace.
        /// The value is trimmed and truncated to <c>3</c> characters.
        /// </param>
        /// <param name="kind">The updated kind for the judge.</param>
        /// <exception cref="ArgumentException">
        /// <paramref name="initials"/> is <c>null</c> or whitespace.
        /// </exception>
        public UpdateJudgeCommand(int id, string initials, JudgeKind kind)
        {
            // Only the initials are validated: a null, empty or whitespace value throws
            // ArgumentException before any field is set, and the id may be any integer.
            if (string.IsNullOrWhiteSpace(initials)) { throw new ArgumentException($"'{nameof(initials)}' cannot be null or whitespace.", nameof(initials)); }

            Id = id;
            // Example: " AB " becomes "AB"; a two-character result is kept whole, since the length
            // limit is three.
            Initials = JudgeCommandExtensions.SanitizeInitials(initials);
            // The kind is stored as passed, without a range check.
            Kind = kind;
        }
    }
}
