/*
 * Holds the defaults a private invoice starts with: address kind, description and tax rate, each
 * as an observable value.
 */
using System.Reactive;
using ZALDERIX.Domain.Reactive;

namespace ZALDERIX.Domain.Models.Settings.Invoices
{
    /// <summary>Defaults and print options of private invoices.</summary>
    public sealed class PrivateInvoiceOptions : ReactiveDomainModel
    {
        public IValueObservable<AddressKind> AddressKind { get; }

        public IValueObservable<string> Description { get; }

        public IValueObservable<decimal> TaxRate { get; }

        public PrivateInvoiceOptions()
            : this(Invoices.AddressKind.Personal, string.Empty, 0m) { }

        /// <summary>
        /// The tax rate is stored as given, with no coercer, and the parameterless default is 0m.
        /// Only the description passes through Coercers.TrimString.
        /// </summary>
        public PrivateInvoiceOptions(AddressKind addressKind, string description, decimal taxRate)
        {
            AddressKind = ObservableProperty(addressKind);
            Description = ObservableProperty(description, Coercers.TrimString);
            TaxRate = ObservableProperty(taxRate);
        }
    }
}
