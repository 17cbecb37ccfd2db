/*
 * Holds a firm's id, trimmed name and address. The address is required, and a null name stays
 * null.
 */
using System;

namespace ZALDERIX.Domain.Models
{
    /// <summary>A law firm that clients belong to.</summary>
    public sealed class Firm
    {
        public int Id { get; }

        public string Name { get; }

        public Address Address { get; }

        /// <summary>
        /// The default firm has id 0, no name and a new empty Address.
        /// </summary>
        public Firm()
            : this(0, null, new Address())
        {
        }

        public Firm(int id, string name, Address address)
        {
            Id = id;
            Name = name?.Trim();
            Address = address ?? throw new ArgumentNullException(nameof(address));
        }
    }
}
