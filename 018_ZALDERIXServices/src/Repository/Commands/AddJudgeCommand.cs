/*
 * Carries the initials and kind for a new judge and, after the push, the generated key through an
 * internal setter. The initials are validated and then normalised by
 * JudgeCommandExtensions.SanitizeInitials, so the stored value is never longer than three
 * characters.
 */
using System;

using ZALDERIX.Domain.Models.Attendance;

namespace ZALDERIX.Services.Repository.Commands
{
    /// <summary>
    /// Upon execution, writes a new judge with the given <see cref="Initials" />.
    /// The new identifier will be written to <see cref="Id" />.
    /// </summary>
    public sealed class AddJudgeCommand : IRepositoryCommand
    {
        /// <summary>
        /// The initials passed to the constructor.
        /// </summary>
        public string Initials { get; }

        /// <summary>
        /// The kind passed to the constructor.
        /// </summary>
        public JudgeKind Kind { get; }

        /// <summary>
        /// Post-<see cref="IRepositoryMessenger.Push{T}"/>,
        /// this contains the key to the newly-written judge.
        /// </summary>
        public int Id { get; internal set; }

        /// <summary>
        /// Creates a new instance of the <see cref="AddJudgeCommand"/> class.
        /// </summary>
        /// <param name="initials">
        /// The initials for the new judge;
        /// must not be <c>null</c> or whitespace.
        /// The value is trimmed and truncated to <c>3</c> characters.
        /// </param>
        /// <param name="kind">The kind for the new judge.</param>
        /// <exception cref="ArgumentException">
        /// <paramref name="initials"/> is <c>null</c> or whitespace.
        /// </exception>
        public AddJudgeCommand(string initials, JudgeKind kind)
        {
            // The blank check runs on the raw input before sanitizing, so sanitizing never
            // receives null and never produces an empty string.
            if (string.IsNullOrWhiteSpace(initials)) { throw new ArgumentException($"'{nameof(initials)}' cannot be null or whitespace.", nameof(initials)); }

            // Example: "  jdoe " trims to "jdoe" and is cut to "jdo"; letter case is not changed.
            Initials = JudgeCommandExtensions.SanitizeInitials(initials);
            // The kind is stored as passed, without a range check.
            Kind = kind;
        }
    }
}
