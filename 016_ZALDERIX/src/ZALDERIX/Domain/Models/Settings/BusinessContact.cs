/*
 * Pairs a business display with an address and replaces a null part with a new default, so neither
 * is null after construction; Address can still be set afterwards.
 */
namespace ZALDERIX.Domain.Models.Settings
{
    /// <summary>The reporter's business: display and address.</summary>
    public sealed class BusinessContact : IContact<BusinessDisplay>
    {
        public BusinessDisplay Display { get; }

        public Address Address { get; set; }

        public BusinessContact()
            : this(new BusinessDisplay(), new Address()) { }

        public BusinessContact(BusinessDisplay display, Address address)
        {
            Display = display ?? new BusinessDisplay();
            Address = address ?? new Address();
        }
    }
}
