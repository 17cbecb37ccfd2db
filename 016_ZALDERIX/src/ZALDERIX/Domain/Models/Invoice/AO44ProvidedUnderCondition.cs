/*
 * Stores the condition under which an AO44 item is provided, along with appeal details.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using ZALDERIX.Domain.Reactive;

namespace ZALDERIX.Domain.Models.Invoice {

	public sealed class AO44ProvidedUnderCondition : ReactiveDomainModel {
		public IValueObservable<AO44ProvidedUnderConditionKind> Condition { get; }
		public AO44AppealInfo AppealInfo { get; }
		public AO44ProvidedUnderCondition() : this(AO44ProvidedUnderConditionKind.None, null, null) { }
		public AO44ProvidedUnderCondition(AO44ProvidedUnderConditionKind condition, DateTime? appealDueDate, string appealCaseNumber) {
			Condition = ObservableProperty(condition);
			// The appeal flag comes from Condition and is true only for Appeal, so it follows
			// later changes to Condition.
			AppealInfo = new AO44AppealInfo(Condition.Select(c => c == AO44ProvidedUnderConditionKind.Appeal).ToCached(), appealDueDate, appealCaseNumber);
		}
	}

}
