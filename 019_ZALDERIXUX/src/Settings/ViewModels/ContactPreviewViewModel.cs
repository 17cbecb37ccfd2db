/*
 * Presents a contact's display name, title, address lines, city/state/zip, phone and email as
 * read-only properties for a preview. Each property reads from a read-only facade created in the
 * constructor. Load is the only member that gives those facades values, and it takes them from an
 * IContact<Display>.
 */
using System;
using ZALDERIX.Domain.Models;
using ZALDERIX.Domain.Models.Settings;


namespace ZALDERIX.UX.Settings.ViewModels;


public class ContactPreviewViewModel : UXViewModel
{
    public ContactPreviewViewModel()
    {
        _name = this.ReadOnlyPropFacade(vm => vm.Name);
        _title = this.ReadOnlyPropFacade(vm => vm.Title);
        _address1 = this.ReadOnlyPropFacade(vm => vm.Address1);
        _address2 = this.ReadOnlyPropFacade(vm => vm.Address2);
        _cityStateZip = this.ReadOnlyPropFacade(vm => vm.CityStateZip);
        _phone = this.ReadOnlyPropFacade(vm => vm.Phone);
        _email = this.ReadOnlyPropFacade(vm => vm.Email);
    }

    private readonly ReadOnlyPropertyFacade<string> _name;
    public string Name => _name.Value;

    private readonly ReadOnlyPropertyFacade<string> _title;
    public string Title => _title.Value;

    private readonly ReadOnlyPropertyFacade<string> _address1;
    public string Address1 => _address1.Value;

    private readonly ReadOnlyPropertyFacade<string> _address2;
    public string Address2 => _address2.Value;

    private readonly ReadOnlyPropertyFacade<string> _cityStateZip;
    public string CityStateZip => _cityStateZip.Value;

    private readonly ReadOnlyPropertyFacade<PhoneNumber> _phone;
    public PhoneNumber Phone => _phone.Value;

    private readonly ReadOnlyPropertyFacade<string> _email;
    public string Email => _email.Value;

    /// <summary>
    /// A null contact throws ArgumentNullException before any facade changes, so a failed call
    /// leaves the previous values in place.
    /// </summary>
    public void Load(IContact<Display> contact)
    {
        if (contact is null)
        {
            throw new ArgumentNullException(nameof(contact));
        }

        // Name and Title come from the contact's Display part; the other five values, including
        // Phone and Email, come from its Address part.
        contact.Display.DisplayName.ToProperty(this, _name);
        contact.Display.Title.ToProperty(this, _title);

        contact.Address.Address1.ToProperty(this, _address1);
        contact.Address.Address2.ToProperty(this, _address2);
        contact.Address.CityStateZip.ToProperty(this, _cityStateZip);
        contact.Address.Phone.ToProperty(this, _phone);
        contact.Address.Email.ToProperty(this, _email);
    }
}
