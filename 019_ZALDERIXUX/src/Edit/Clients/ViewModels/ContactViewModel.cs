/*
 * Edits a client's name, phone, fax and email against a loaded ContactInformation snapshot. Load
 * replaces the snapshot, and the subscription on OriginalDomainModel pushes its values into the
 * editable string properties. Every later edit is compared with the snapshot to compute
 * HasChanges. GetValue builds a new ContactInformation from the edited fields only when something
 * differs; otherwise it returns the snapshot itself.
 */
using System;
using System.Reactive.Concurrency;
using System.Reactive.Linq;

using ReactiveUI;

using ZALDERIX.Domain.Models;
using static ZALDERIX.Domain.Models.Client;
using ZALDERIX.UX.Edit.Address.ViewModels;

namespace ZALDERIX.UX.Edit.Clients.ViewModels {
    public class ContactViewModel : UXViewModel<EditClientViewModel> {
        private string _name;
        private string _phone;
        private string _fax;
        private string _email;

        private bool _isNameEnabled;
        private bool _isFaxEnabled;

        private ContactInformation _originalDomainModel;
        private readonly ObservableAsPropertyHelper<bool> _hasChanges;

        public string Name {
            get => _name;
            set => this.RaiseAndSetIfChanged(ref _name, value);
        }
        public string Phone {
            get => _phone;
            set => this.RaiseAndSetIfChanged(ref _phone, value);
        }
        public string Fax {
            get => _fax;
            set => this.RaiseAndSetIfChanged(ref _fax, value);
        }
        public string Email {
            get => _email;
            set => this.RaiseAndSetIfChanged(ref _email, value);
        }

        public bool IsNameEnabled {
            get => _isNameEnabled;
            private set => this.RaiseAndSetIfChanged(ref _isNameEnabled, value);
        }

        public bool IsFaxEnabled {
            get => _isFaxEnabled;
            private set => this.RaiseAndSetIfChanged(ref _isFaxEnabled, value);
        }

        private ContactInformation OriginalDomainModel {
            get => _originalDomainModel;
            set => this.RaiseAndSetIfChanged(ref _originalDomainModel, value);
        }

        public bool HasChanges => _hasChanges.Value;

        public ContactViewModel(EditClientViewModel parent, bool usesName, bool usesFax) : base(parent) {
            IsNameEnabled = usesName;
            IsFaxEnabled = usesFax;

            // The empty snapshot is set before the subscriptions below exist, but WhenAnyValue
            // emits the current value when subscribed, so it still reaches SetProperties.
            CreateNew();

            this.WhenAnyValue(vm => vm.OriginalDomainModel)
                .Do(original => SetProperties(original))
                .Subscribe();

            // Phone and Fax are cast to PhoneNumber so the comparison uses PhoneNumber's
            // inequality operator, while Name is compared with the snapshot name's string form.
            // The Where skips evaluation while no snapshot is set, and ImmediateScheduler makes
            // HasChanges update synchronously on each edit.
            this.WhenAnyValue(vm => vm.Name, vm => vm.Phone, vm => vm.Fax, vm => vm.Email)
                .Where(x => OriginalDomainModel != null)
                .Select(x => Name != OriginalDomainModel.Name.ToString()
                    || (PhoneNumber)Phone != OriginalDomainModel.Phone || (PhoneNumber)Fax != OriginalDomainModel.Fax
                    || Email != OriginalDomainModel.Email)
                .ToProperty(this, vm => vm.HasChanges, out _hasChanges, scheduler: ImmediateScheduler.Instance);
        }

        public void CreateNew() {
            // Uses the three-argument constructor with default phone and fax values and null as
            // the last argument.
            Load(new ContactInformation(default(PhoneNumber), default(PhoneNumber), null));
        }

        /// <summary>
        /// Phone and Fax arrive as PhoneNumber and are assigned to string properties, so a
        /// conversion from PhoneNumber to string is applied here.
        /// </summary>
        private void SetProperties(ContactInformation contact) {
            Name = contact.Name.ToString();
            Phone = contact.Phone;
            Fax = contact.Fax;
            Email = contact.Email;
        }

        public void Load(ContactInformation contactInformation) {
            this.OriginalDomainModel = contactInformation ?? throw new ArgumentNullException(nameof(contactInformation));
        }

        /// <summary>
        /// With no changes, the loaded snapshot instance itself is returned, not a new object.
        /// </summary>
        public ContactInformation GetValue() {
            if (HasChanges) {
                return new ContactInformation(new Name(Name), Phone, Fax, Email);
            }
            return OriginalDomainModel;
        }
    }
}
