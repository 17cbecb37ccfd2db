/*
 * Builds the printable name-and-address block from either an invoice client or a contact, with
 * optional suppression of phone/fax, email and tax ID. Both public constructors chain to a private
 * one that copies the address lines and contact numbers, then fill in Name and Title themselves.
 * Phone and fax pass through a cleaner that blanks values with no digits. The Fax and TaxId
 * getters add a label only when a value is present, so empty fields print as nothing.
 */
using System;
using System.Linq;
using ZALDERIX.Domain.Models;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.Domain.Models.Settings;

namespace ZALDERIX.ReportGen.Templates.ViewModels
{
    public sealed class AddressBoxViewModel : PrintViewModelBase
    {
        public string Name { get; }
        public string Title { get; }
        public string Address1 { get; }
        public string Address2 { get; }
        public string CityStateZip { get; }

        private string _phone;
        public string Phone
        {
            get {
                if (!string.IsNullOrWhiteSpace(_phone))
                {
                    return _phone;
                }
                return string.Empty;
            }
            // The cleaned value is what gets stored, so a placeholder such as "-" is kept as empty
            // and the getter returns empty.
            set { _phone = CleanPhoneNumber(value); }
        }
        
        private string _fax;
        public string Fax
        {
            get {
                if (!string.IsNullOrWhiteSpace(_fax))
                {
                    // The label is added only here, so a blank fax prints nothing rather than a
                    // bare "Fax: ".
                    return "Fax: " + _fax;
                }
                return string.Empty;
            }
            set { _fax = CleanPhoneNumber(value); }
        }

        private string _taxId;
        public string TaxId
        {
            get {
                if (!string.IsNullOrWhiteSpace(_taxId))
                {
                    return "Tax ID: " + _taxId;
                }
                return string.Empty;
            }
            // Unlike phone and fax, the tax ID is stored as given; a whitespace-only value still
            // prints as empty through the getter.
            set { _taxId = value; }
        }

        public string Email { get; }

        /// <summary>
        /// Sometimes, there seem to be phone or fax numbers of "-" or "." which looks funny when printed.
        /// This seems to remove those with limited effect on other phone numbers.
        /// </summary>
        private static string CleanPhoneNumber(string number)
        {
            if (string.IsNullOrWhiteSpace(number)) { return string.Empty; }
            // A value with at least one digit is kept unchanged, so "555-0100" passes while "-" or
            // "." becomes empty.
            if (!number.Any(n => char.IsDigit(n))) { return string.Empty; }
            return number;
        }

        public AddressBoxViewModel(ZALDERIX.Domain.Models.Invoice.InvoiceClient client, bool omitPhoneFax = false, bool omitEmail = false)
            : this(client.Address, omitPhoneFax, omitEmail)
        {
            var i = client ?? new InvoiceClient();
            Name = i.Name.Value ?? string.Empty;
            Title = i.FirmName.Value ?? string.Empty;
        }

        public AddressBoxViewModel(IContact<Display> contact, string taxId, bool omitPhoneFax, bool omitEmail, bool omitTaxId)
            : this(contact.Address, omitPhoneFax, omitEmail)
        {
            Name = contact.Display.DisplayName.Value;
            Title = contact.Display.Title.Value;
            TaxId = omitTaxId ? string.Empty : taxId;
        }

        /// <summary>
        /// This runs before either public constructor body, so the empty Name and Title set here
        /// are defaults that those bodies overwrite.
        /// </summary>
        private AddressBoxViewModel(Address address, bool omitPhoneFax, bool omitEmail)
        {
            if (address == null) { throw new ArgumentNullException(nameof(address)); }
            Name = string.Empty;
            Title = string.Empty;
            Address1 = address.Address1.Value;
            Address2 = address.Address2.Value;
            CityStateZip = address.CityStateZip.Value;
            // Omitted numbers go through the same setter as real ones, so they end up empty
            // exactly like numbers with no digits.
            Phone = omitPhoneFax ? string.Empty : address.Phone.Value.ToString();
            Fax = omitPhoneFax ? string.Empty : address.Fax.Value.ToString();
            Email = omitEmail ? string.Empty : address.Email.Value;
        }
    }
}
