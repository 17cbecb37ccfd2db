/*
 * Client details for CJA-24 invoices: an invoice client that is fixed at construction, paired with
 * an observable client status that can be changed. Equality covers both.
 */
using System;
using System.Collections.Generic;
using System.Reactive;

namespace ZALDERIX.Domain.Models.Invoice {

    public sealed class CJA24ClientInfo : ReactiveDomainModel, IEquatable<CJA24ClientInfo> {

        public InvoiceClient Client { get; }

        public IValueObservable<CJA24ClientStatus> ClientStatus { get; }

        /// <summary>
        /// By default the client is a new InvoiceClient and the status is PanelAttorney.
        /// </summary>
        public CJA24ClientInfo() : this(new InvoiceClient(), CJA24ClientStatus.PanelAttorney) { }

        public CJA24ClientInfo(InvoiceClient client, CJA24ClientStatus clientStatus) {
            // A null client is rejected because Equals compares Client without a null check on
            // this side.
            if (client == null) throw new ArgumentNullException("client");

            Client = client;
            ClientStatus = ObservableProperty(clientStatus);
        }

        public bool Equals(CJA24ClientInfo other) {
            if (other == null) return false;
            // Client is compared with the InvoiceClient == operator, and status with enum
            // equality.
            return Client == other.Client && ClientStatus.Value == other.ClientStatus.Value;
        }

        public override bool Equals(object obj) { return Equals(obj as CJA24ClientInfo); }

        /// <summary>
        /// The hash is constant because ClientStatus can change after hashing.
        /// </summary>
        public override int GetHashCode() { return 0; }

        public static bool operator ==(CJA24ClientInfo left, CJA24ClientInfo right) { return EqualityComparer<CJA24ClientInfo>.Default.Equals(left, right); }

        public static bool operator !=(CJA24ClientInfo left, CJA24ClientInfo right) { return !(left == right); }

    }

}
