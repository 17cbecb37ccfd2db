/*
 * Edits a postal address with phone, fax and email by wrapping a domain Address in change-tracked
 * property facades. The constructor builds one facade per field and registers each with a shared
 * ChangeTracker, whose HasChanges stream drives the HasChanges property. Load points the facades
 * at the fields of a domain address. GetValue hands back that same domain object, not a new one
 * built from the view-model values.
 */
using System;
using ReactiveUI;
using System.Linq;
using ZALDERIX.Domain.Models;

namespace ZALDERIX.UX.Edit.Address.ViewModels
{
    public class AddressViewModel : UXViewModel
    {
        private readonly PropertyFacade<string> _address1;
        public string Address1 { get => _address1.Value; set => _address1.Value = value; }

        private readonly PropertyFacade<string> _address2;
        public string Address2 { get => _address2.Value; set => _address2.Value = value; }

        private readonly PropertyFacade<string> _city;
        public string City { get => _city.Value; set => _city.Value = value; }

        private readonly PropertyFacade<State> _state;
        public State State { get => _state.Value; set => _state.Value = value; }

        private readonly PropertyFacade<string> _zip;
        public string Zip { get => _zip.Value; set => _zip.Value = value; }

        private readonly PropertyFacade<PhoneNumber> _phone;
        /// <summary>
        /// Phone is exposed as a string but stored as a PhoneNumber. Reading formats the number
        /// with ToString, and writing wraps the text in a new PhoneNumber.
        /// </summary>
        public string Phone { get => _phone.Value.ToString(); set => _phone.Value = new PhoneNumber(value); }

        private readonly PropertyFacade<PhoneNumber> _fax;
        public string Fax { get => _fax.Value.ToString(); set => _fax.Value = new PhoneNumber(value); }

        private readonly PropertyFacade<string> _email;
        public string Email { get => _email.Value; set => _email.Value = value; }

        private readonly ObservableAsPropertyHelper<bool> _hasChanges;
        public bool HasChanges => _hasChanges.Value;

        private ZALDERIX.Domain.Models.Address DomainModel { get; set; }

        private ChangeTracker ChangeTracker { get; } = new ChangeTracker();

        public AddressViewModel() : base(parent: null)
        {
            _address1 = this.PropFacade(vm => vm.Address1).TrackChanges(ChangeTracker);
            _address2 = this.PropFacade(vm => vm.Address2).TrackChanges(ChangeTracker);

            _city = this.PropFacade(vm => vm.City).TrackChanges(ChangeTracker);
            _state = this.PropFacade(vm => vm.State).TrackChanges(ChangeTracker);
            _zip = this.PropFacade(vm => vm.Zip).TrackChanges(ChangeTracker);

            // Phone and Fax are built by name, not from a property expression, because their
            // view-model properties are strings while the facades hold PhoneNumber values.
            _phone = new PropertyFacade<PhoneNumber>(this, nameof(Phone)).TrackChanges(ChangeTracker);
            _fax = new PropertyFacade<PhoneNumber>(this, nameof(Fax)).TrackChanges(ChangeTracker);
            _email = this.PropFacade(vm => vm.Email).TrackChanges(ChangeTracker);

            // CreateNew must run after every facade exists, since Load binds each one; the
            // HasChanges property is wired only after that.
            CreateNew();

            ChangeTracker.HasChanges
                .ToProperty(this, vm => vm.HasChanges, out _hasChanges);
        }

        public void CreateNew()
        {
            Load(new ZALDERIX.Domain.Models.Address());
        }

        /// <summary>
        /// Replaces the current domain model and connects each of its fields to the matching
        /// facade. A null address throws before the assignment, so the previous model stays in
        /// place.
        /// </summary>
        public void Load(ZALDERIX.Domain.Models.Address address)
        {
            DomainModel = address ?? throw new ArgumentNullException(nameof(address));

            address.Address1.ToProperty(this, _address1);
            address.Address2.ToProperty(this, _address2);
            address.City.ToProperty(this, _city);
            address.State.ToProperty(this, _state);
            address.Zip.ToProperty(this, _zip);
            address.Phone.ToProperty(this, _phone);
            address.Fax.ToProperty(this, _fax);
            address.Email.ToProperty(this, _email);
        }

        /// <summary>
        /// Returns the domain address last passed to Load, which is a fresh empty one after
        /// CreateNew.
        /// </summary>
        public ZALDERIX.Domain.Models.Address GetValue()
        {
            return DomainModel;
        }
    }
}
