using System;
using System.Linq;

namespace ZALDERIX.Domain.Models
{
    /// <summary>
    /// A person's name: first, middle initial and last, or one free-form name kept as given.
    /// </summary>
    public sealed class Name
    {
        public string First { get; }

        public char? MiddleInitial { get; }

        public string Last { get; }

        /// <summary>"First M. Last", leaving out the parts that are blank.</summary>
        public string FormattedName { get; }

        public Name(string first, char? middleInitial, string last)
        {
            First = first?.Trim();
            MiddleInitial = middleInitial is char c && c != default(char) && !char.IsWhiteSpace(c) ? c : (char?)null;
            Last = last?.Trim();
            FormattedName = string.Join(" ", new[] { First, MiddleInitial == null ? null : MiddleInitial + ".", Last }.Where(p => !string.IsNullOrEmpty(p)));
        }

        public Name(string name)
            : this(name, null, null)
        {
        }

        public override string ToString() => FormattedName;

        public static implicit operator Name(string name) => new Name(name);
    }
}
