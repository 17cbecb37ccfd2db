/*
 * Stores the magistrate, district, appeals and other docket numbers as observable strings.
 */
using System.Reactive;
using ZALDERIX.Domain.Reactive;

namespace ZALDERIX.Domain.Models.Invoice {
	public sealed class CJA24DocketReference : ReactiveDomainModel {
		public IValueObservable<string> Magistrate { get; }
		public IValueObservable<string> District { get; }
		public IValueObservable<string> Appeals { get; }
		public IValueObservable<string> Other { get; }
		public CJA24DocketReference() : this(null, null, null, null) { }
		public CJA24DocketReference(string magistrate, string district, string appeals, string other) {
			// Each of the four values passes through the TrimString coercer when stored.
			Magistrate = ObservableProperty(magistrate, Coercers.TrimString);
			District = ObservableProperty(district, Coercers.TrimString);
			Appeals = ObservableProperty(appeals, Coercers.TrimString);
			Other = ObservableProperty(other, Coercers.TrimString);
		}
	}

}
