/*
 * Holds a stored client as fixed values: a name, an optional firm, and two sets of contact
 * details, one private and one for an assistant. The firm name and address are read through the
 * firm, so they are not stored on the client itself. With no firm, FirmName is null and Address is
 * a new empty Address.
 */
using System;

namespace ZALDERIX.Domain.Models
{
    /// <summary>
    /// A stored client: a person, the firm they work for (if any), their own contact details and
    /// those of an assistant. The client's address is the firm's.
    /// </summary>
    public sealed class Client
    {
        public int Id { get; }

        public Name Name { get; }

        public Firm Firm { get; }

        public string FirmName => Firm?.Name;

        /// <summary>
        /// When there is no firm, each read builds a fresh Address, so two reads give two separate
        /// objects.
        /// </summary>
        public Address Address => Firm?.Address ?? new Address();

        public ContactInformation PrivateContactInformation { get; }

        public ContactInformation AssistantContactInformation { get; }

        /// <summary>
        /// The default client has id 0, all name parts null, no firm and default phone numbers. Its
        /// assistant contact gets its own empty Name.
        /// </summary>
        public Client()
            : this(0, new Name(null, null, null), null, new ContactInformation(default(PhoneNumber), default(PhoneNumber), null), new ContactInformation(new Name(null), default(PhoneNumber), null))
        {
        }

        public Client(int clientId, Name name, Firm firm, ContactInformation privateContactInformation, ContactInformation assistantContactInformation)
        {
            Id = clientId;
            Name = name ?? throw new ArgumentNullException(nameof(name));
            Firm = firm;
            PrivateContactInformation = privateContactInformation ?? throw new ArgumentNullException(nameof(privateContactInformation));
            AssistantContactInformation = assistantContactInformation ?? throw new ArgumentNullException(nameof(assistantContactInformation));
        }

        /// <summary>
        /// Contact details for one person. The two shorter constructors leave out either the name
        /// or the fax.
        /// </summary>
        public sealed class ContactInformation
        {
            public Name Name { get; }

            public PhoneNumber Phone { get; }

            public PhoneNumber Fax { get; }

            public string Email { get; }

            public ContactInformation(PhoneNumber phone, PhoneNumber fax, string email)
                : this(null, phone, fax, email)
            {
            }

            public ContactInformation(Name name, PhoneNumber phone, string email)
                : this(name, phone, default(PhoneNumber), email)
            {
            }

            /// <summary>
            /// The name falls back to new Name(null), so Name is never null. The email is trimmed
            /// of surrounding white space, and a null email stays null.
            /// </summary>
            public ContactInformation(Name name, PhoneNumber phone, PhoneNumber fax, string email)
            {
                Name = name ?? new Name(null);
                Phone = phone;
                Fax = fax;
                Email = email?.Trim();
            }
        }
    }
}
