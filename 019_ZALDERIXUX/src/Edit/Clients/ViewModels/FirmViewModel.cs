/*
 * Shows a firm read-only inside the client editor. Load copies the firm's name and address fields
 * into string properties that only this class sets, and each change raises a notification. The
 * email command passes the current Email to OpenEmail.
 */
using System;
using ReactiveUI;
using ZALDERIX.Domain.Models;

namespace ZALDERIX.UX.Edit.Clients.ViewModels
{
    public class FirmViewModel : UXViewModel<EditClientViewModel>
    {
        private string _name;
        public string Name { get => _name; private set => this.RaiseAndSetIfChanged(ref _name, value); }

        private string _address1;
        public string Address1 { get => _address1; private set => this.RaiseAndSetIfChanged(ref _address1, value); }

        private string _address2;
        public string Address2 { get => _address2; private set => this.RaiseAndSetIfChanged(ref _address2, value); }

        private string _cityStateZip;
        public string CityStateZip { get => _cityStateZip; private set => this.RaiseAndSetIfChanged(ref _cityStateZip, value); }

        private string _phone;
        public string Phone { get => _phone; private set => this.RaiseAndSetIfChanged(ref _phone, value); }

        private string _fax;
        public string Fax { get => _fax; private set => this.RaiseAndSetIfChanged(ref _fax, value); }

        private string _email;
        public string Email { get => _email; private set => this.RaiseAndSetIfChanged(ref _email, value); }

        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> OpenEmailCommand { get; }

        public FirmViewModel(EditClientViewModel parent) : base(parent)
        {
            OpenEmailCommand = ReactiveCommand.Create(execute: () => OpenEmail(Email));
        }

        /// <summary>
        /// Null throws; the client editor passes an empty Firm instead when none is selected.
        /// </summary>
        public void Load(Firm firm)
        {
            if (firm == null)
            {
                throw new ArgumentNullException(nameof(firm));
            }

            // Each address field is read through .Value, and phone and fax are formatted with
            // ToString, so the view only ever sees plain strings.
            var address = firm.Address;

            Name = firm.Name;
            Address1 = address.Address1.Value;
            Address2 = address.Address2.Value;
            CityStateZip = address.CityStateZip.Value;
            Phone = address.Phone.Value.ToString();
            Fax = address.Fax.Value.ToString();
            Email = address.Email.Value;
        }
    }
}
