/*
 * Holds the details of a private invoice: the client, the case header and a description observable
 * coerced by Coercers.TrimString.
 */
using System;
using System.Reactive;
using ZALDERIX.Domain.Reactive;

namespace ZALDERIX.Domain.Models.Invoice.Private {
    public sealed class PrivateInfo : ReactiveDomainModel {

        public InvoiceClient Client { get; }

        public InReCaseHeader CaseHeader { get; }

        public IValueObservable<string> Description { get; }

        /// <summary>
        /// Default details start with a new client, a new case header and an empty description.
        /// </summary>
        public PrivateInfo()
            : this(new InvoiceClient(),
                    new InReCaseHeader(),
                    string.Empty) { }

        public PrivateInfo (
            InvoiceClient client,
            InReCaseHeader caseHeader,
            string description) {

            // A null client or case header throws, so both parts are always present once
            // constructed.
            Client = client ?? throw new ArgumentNullException("client");
            CaseHeader = caseHeader ?? throw new ArgumentNullException(nameof(caseHeader));
            Description = ObservableProperty(description, Coercers.TrimString);
        }
    }
}
