/*
 * Shows the client attached to an invoice and lets the user pick a different one from a client
 * browser. The host must call Initialize with open and close callbacks before SelectClient runs,
 * because the command and closing both throw InvalidOperationException when a callback is missing.
 * Load binds the read-only display fields and the tracked ClientId to an InvoiceClient's
 * observables. A selection writes into that same InvoiceClient through CopyFrom, and the browser
 * is closed whether a client was chosen or the choice was cancelled (a null client).
 */
using System.Reactive;
using System;
using System.Threading.Tasks;

using ReactiveUI;

using ZALDERIX.Data;
using ZALDERIX.UX.Browse.Clients.ViewModels;
using ZALDERIX.UX.FacadeConverters;

namespace ZALDERIX.UX.Edit.Invoices.Common.ViewModels
{
    public class ClientViewModel : UXViewModel, ITracksChanges
    {
        // Backing properties
        private readonly PropertyFacade<int?> _clientId;
        private readonly ReadOnlyPropertyFacade<string> _name;
        private readonly ReadOnlyPropertyFacade<string> _firmName;
        private readonly ReadOnlyPropertyFacade<string> _address1;
        private readonly ReadOnlyPropertyFacade<string> _address2;
        private readonly ReadOnlyPropertyFacade<string> _cityStateZip;
        private readonly ReadOnlyPropertyFacade<string> _phone;
        private readonly ReadOnlyPropertyFacade<string> _fax;
        private readonly ReadOnlyPropertyFacade<string> _email;

        // Callbacks
        private Action<BrowseClientsViewModel> _openClientSelector;
        private Action _closeClientSelector;

        #region Properties
        public ChangeTracker ChangeTracker { get; } = new ChangeTracker();
        /// <summary>
        /// Starts as an empty InvoiceClient so a selection made before Load still has a target;
        /// Load replaces it.
        /// </summary>
        public ZALDERIX.Domain.Models.Invoice.InvoiceClient InvoiceClient { get; private set; }
        public int? ClientId
        {
            get => _clientId.Value;
            // Private because the only way to change the linked client is through SelectClient.
            private set => _clientId.Value = value;
        }
        public string Name => _name.Value;
        public string FirmName => _firmName.Value;
        public string Address1 => _address1.Value;
        public string Address2 => _address2.Value;
        public string CityStateZip => _cityStateZip.Value;
        public string Phone => _phone.Value;
        public string Fax => _fax.Value;
        public string Email => _email.Value;

        public ReactiveCommand<Unit, Unit> SelectClient { get; }
        public ReactiveCommand<Unit, Unit> OpenEmailLink { get; }
        #endregion

        public ClientViewModel(DataContextBuilder dataContextBuilder)
        {
            if (dataContextBuilder == null)
                throw new ArgumentNullException(nameof(dataContextBuilder));

            // Only ClientId is change-tracked; the display fields are read-only and change only as
            // a result of a selection or Load.
            _clientId = this.PropFacade(vm => vm.ClientId).TrackChanges(this);
            _name = this.ReadOnlyPropFacade(vm => vm.Name);
            _firmName = this.ReadOnlyPropFacade(vm => vm.FirmName);
            _address1 = this.ReadOnlyPropFacade(vm => vm.Address1);
            _address2 = this.ReadOnlyPropFacade(vm => vm.Address2);
            _cityStateZip = this.ReadOnlyPropFacade(vm => vm.CityStateZip);
            _phone = this.ReadOnlyPropFacade(vm => vm.Phone);
            _fax = this.ReadOnlyPropFacade(vm => vm.Fax);
            _email = this.ReadOnlyPropFacade(vm => vm.Email);

            InvoiceClient = new ZALDERIX.Domain.Models.Invoice.InvoiceClient();

            // Builds a fresh browser for each execution, passing this model as its parent so the
            // browser's close request comes back to RequestCloseAsync.
            SelectClient = ReactiveCommand.Create(() =>
            {
                var vm = new BrowseClientsViewModel(this, dataContextBuilder, client =>
                {
                    // A null client means the browser ended without a selection, so the invoice
                    // client is left unchanged.
                    if (client != null)
                    {
                        // ClientId is set before the details are copied into InvoiceClient.
                        ClientId = client.Id;
                        InvoiceClient.CopyFrom(client);
                    }

                    CloseClientSelector();
                });
                // Checked after the browser is built but before it is shown, so a missing callback
                // fails before anything is displayed.
                if (_openClientSelector == null)
                    throw new InvalidOperationException("OpenClientSelector callback not set.");
                _openClientSelector(vm);
            });
            OpenEmailLink = ReactiveCommand.Create(
                () => { OpenEmail(Email); }
            );
        }

        public override Task<bool> RequestCloseAsync(UXViewModel child)
        {
            // A close request from the client browser is handled here by hiding it through the
            // host and approving the close; any other child falls back to the base behaviour.
            if (child is BrowseClientsViewModel)
            {
                CloseClientSelector();
                return Task.FromResult(true);
            }

            return base.RequestCloseAsync(child);
        }

        private void CloseClientSelector()
        {
            if (_closeClientSelector == null)
                throw new InvalidOperationException("CloseClientSelector callback not set.");
            _closeClientSelector();
        }

        /// <summary>
        /// Both callbacks are required; passing null throws ArgumentNullException rather than
        /// failing later when a selection is made.
        /// </summary>
        public void Initialize(Action<BrowseClientsViewModel> openClientSelector, Action closeClientSelector)
        {
            _openClientSelector = openClientSelector ?? throw new ArgumentNullException(nameof(openClientSelector));
            _closeClientSelector = closeClientSelector ?? throw new ArgumentNullException(nameof(closeClientSelector));
        }

        public void Load(ZALDERIX.Domain.Models.Invoice.InvoiceClient invoiceClient)
        {
            // Replaces the placeholder from the constructor, so later selections copy into the
            // loaded client.
            InvoiceClient = invoiceClient ?? throw new ArgumentNullException(nameof(invoiceClient));

            invoiceClient.LinkedClientId.ToProperty(this, _clientId);
            invoiceClient.Name.ToProperty(this, _name);
            invoiceClient.FirmName.ToProperty(this, _firmName);
            invoiceClient.Address.Address1.ToProperty(this, _address1);
            invoiceClient.Address.Address2.ToProperty(this, _address2);
            invoiceClient.Address.CityStateZip.ToProperty(this, _cityStateZip);
            // Phone and fax are PhoneNumber values in the model; the converter turns them into
            // editable strings and back.
            invoiceClient.Address.Phone.ConvertTwoWay(PhoneNumberToStringFacadeConverter.Default).ToProperty(this, _phone);
            invoiceClient.Address.Fax.ConvertTwoWay(PhoneNumberToStringFacadeConverter.Default).ToProperty(this, _fax);
            invoiceClient.Address.Email.ToProperty(this, _email);
        }
    }
}
