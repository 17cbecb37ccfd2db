/*
 * Stores an apportionment amount and the party it is shared with, as observable properties.
 */
using System;
using System.Reactive;

namespace ZALDERIX.Domain.Models.Invoice {

	public sealed class CJA24ApportionmentAuthorization : ReactiveDomainModel {
		public IValueObservable<decimal> Apportionment { get; }
		public IValueObservable<string> ApportionmentRecipient { get; }
		public CJA24ApportionmentAuthorization() : this(decimal.Zero, null) { }
		public CJA24ApportionmentAuthorization(decimal apportionment, string apportionedWith) {
			Apportionment = ObservableProperty(apportionment);
			ApportionmentRecipient = ObservableProperty(apportionedWith);
		}
		/// <summary>
		/// Writes the other object's current values into this object's existing properties, so the
		/// same property objects stay in place.
		/// </summary>
		public void CopyFrom(CJA24ApportionmentAuthorization other) {
			if (other == null) throw new ArgumentNullException(nameof(other));
			Apportionment.Value = other.Apportionment.Value;
			ApportionmentRecipient.Value = other.ApportionmentRecipient.Value;
		}
	}

}
