/*
 * Pairs the reporter's PersonalDisplay with an Address as an IContact of PersonalDisplay.
 */
namespace ZALDERIX.Domain.Models.Settings
{
    /// <summary>The reporter as a person: display and address.</summary>
    public sealed class PersonalContact : IContact<PersonalDisplay>
    {
        public PersonalDisplay Display { get; }

        public Address Address { get; set; }

        public PersonalContact()
            : this(new PersonalDisplay(), new Address()) { }

        /// <summary>
        /// Only the constructor replaces null arguments with fresh defaults.
        /// </summary>
        public PersonalContact(PersonalDisplay display, Address address)
        {
            Display = display ?? new PersonalDisplay();
            Address = address ?? new Address();
        }
    }
}
