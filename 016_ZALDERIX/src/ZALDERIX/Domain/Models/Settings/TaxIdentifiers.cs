/*
 * Holds the reporter's AO employee id, SSN and EIN as observable strings, each passed through
 * Coercers.TrimString. The parameterless constructor starts all three empty.
 */
using System.Reactive;
using ZALDERIX.Domain.Reactive;

namespace ZALDERIX.Domain.Models.Settings
{
    /// <summary>The reporter's tax identifiers as printed on invoices and vouchers.</summary>
    public sealed class TaxIdentifiers : ReactiveDomainModel
    {
        public IValueObservable<string> AOEmployeeId { get; }

        public IValueObservable<string> SSN { get; }

        public IValueObservable<string> EIN { get; }

        public TaxIdentifiers()
            : this(string.Empty, string.Empty, string.Empty) { }

        /// <summary>
        /// Arguments come in the order AO employee id, SSN, EIN. All three are strings, so swapped
        /// arguments still compile.
        /// </summary>
        public TaxIdentifiers(string aoEmployeeId, string ssn, string ein)
        {
            AOEmployeeId = ObservableProperty(aoEmployeeId, Coercers.TrimString);
            SSN = ObservableProperty(ssn, Coercers.TrimString);
            EIN = ObservableProperty(ein, Coercers.TrimString);
        }
    }
}
