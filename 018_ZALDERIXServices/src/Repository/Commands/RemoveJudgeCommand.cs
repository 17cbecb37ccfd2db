/*
 * Holds the judge delete command, which carries only a key, and the shared initials sanitizer that
 * both the add and update judge commands call, so both store initials the same way.
 */
using System;

namespace ZALDERIX.Services.Repository.Commands
{
    /// <summary>
    /// Upon execution, deletes a judge with the given <see cref="Id" />.
    /// </summary>
    public sealed class RemoveJudgeCommand : IRepositoryCommand
    {
        /// <summary>
        /// The identifier passed to the constructor.
        /// </summary>
        public int Id { get; }

        /// <summary>
        /// Creates a new instance of the <see cref="RemoveJudgeCommand" /> class.
        /// </summary>
        /// <param name="id">The identifier of the judge to remove.</param>
        public RemoveJudgeCommand(int id)
        {
            // Any integer key is accepted; nothing is checked here.
            Id = id;
        }
    }

    /// <summary>
    /// Provides <see langword="static"/> methods that operate on the
    /// <see cref="AddJudgeCommand"/> and <see cref="UpdateJudgeCommand"/>
    /// types.
    /// </summary>
    public static class JudgeCommandExtensions
    {
        /// <summary>
        /// Sanitizes the <paramref name="init"/> by trimming the input,
        /// and truncating the input to length 3.
        /// </summary>
        /// <param name="init">The initials to sanitize.</param>
        /// <returns>The sanitized input.</returns>
        public static string SanitizeInitials(string init)
        {
            // Trim removes only leading and trailing whitespace, so inner spaces stay and "A B C"
            // becomes "A B"; a null argument would throw NullReferenceException here, which is why
            // both callers check for blank input first.
            var trimmed = init.Trim();
            // Math.Min keeps Substring in range for short input: "AB" has length 2, so
            // Substring(0, 2) returns it whole instead of throwing ArgumentOutOfRangeException.
            return trimmed.Substring(0, Math.Min(3, trimmed.Length));
        }
    }
}
