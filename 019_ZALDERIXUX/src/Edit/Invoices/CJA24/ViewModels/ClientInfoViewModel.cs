/*
 * The CJA24 voucher's billed client (picked through the client browser) and the client's status
 * (panel attorney, retained attorney, pro se, legal organization).
 */
using System;
using ZALDERIX.Data;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.UX.Edit.Invoices.CJA24.FacadeConverters;
using ZALDERIX.UX.Edit.Invoices.Common.ViewModels;
using ZALDERIX.UX.FacadeConverters;

namespace ZALDERIX.UX.Edit.Invoices.CJA24.ViewModels
{
    /// <summary>
    /// Combines a client chosen through a child view model with the client's status, which needs
    /// its own converter.
    /// </summary>
    public sealed class ClientInfoViewModel : UXViewModel, ITracksChanges
    {
        private readonly PropertyFacade<ClientStatus> _clientStatus;

        public ClientViewModel Client { get; }

        public ClientStatus ClientStatus
        {
            get => _clientStatus.Value;
            set => _clientStatus.Value = value;
        }

        public ChangeTracker ChangeTracker { get; } = new ChangeTracker();

        public ClientInfoViewModel(DataContextBuilder dataContextBuilder)
        {
            if (dataContextBuilder == null) throw new ArgumentNullException(nameof(dataContextBuilder));
            // The child's ChangeTracker is added to this one, so edits to the client count as
            // changes here; the same child is reused by every Load.
            Client = new ClientViewModel(dataContextBuilder).TrackViewModelChanges(this);
            _clientStatus = this.PropFacade(vm => vm.ClientStatus).TrackChanges(this);
        }

        public void Load(CJA24ClientInfo clientInfo)
        {
            if (clientInfo == null) throw new ArgumentNullException(nameof(clientInfo));
            Client.Load(clientInfo.Client);
            // The status is converted both ways through ClientStatusFacadeConverter, so a status
            // picked on screen is written back to the model.
            clientInfo.ClientStatus
                .ConvertTwoWay(ClientStatusFacadeConverter.Default)
                .ToProperty(this, _clientStatus);
        }
    }
}
