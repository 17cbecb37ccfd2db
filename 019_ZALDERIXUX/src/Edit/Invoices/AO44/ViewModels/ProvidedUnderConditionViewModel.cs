/*
 * Exposes an AO44 invoice's service condition, with its appeal case number and due date, as
 * editable, change-tracked properties. The constructor creates the three facades, and Load binds
 * them to the domain model. The condition goes through the enum converter so edits carry across in
 * both directions. The appeal fields bind directly because their types already match. Load throws
 * on null before binding anything.
 */
using System;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.UX.FacadeConverters;

namespace ZALDERIX.UX.Edit.Invoices.AO44.ViewModels
{
	public sealed class ProvidedUnderConditionViewModel
		: UXViewModel
		, ITracksChanges
	{
		public ProvidedUnderConditionViewModel()
		{
			_condition = this.PropFacade(vm => vm.Condition).TrackChanges(this);
			_appealCaseNumber = this.PropFacade(vm => vm.AppealCaseNumber).TrackChanges(this);
			_appealDueDate = this.PropFacade(vm => vm.AppealDueDate).TrackChanges(this);
		}

		public void Load(AO44ProvidedUnderCondition providedUnderCondition)
		{
			if (providedUnderCondition == null)
			{
				throw new ArgumentNullException(nameof(providedUnderCondition));
			}

			// A condition value with no matching converter arm throws instead of mapping to a
			// default.
			providedUnderCondition.Condition.ConvertTwoWay(AO44.FacadeConverters.ProvidedUnderConditionKindFacadeConverter.Default).ToProperty(this, _condition);
			providedUnderCondition.AppealInfo.CaseNumber.ToProperty(this, _appealCaseNumber);
			providedUnderCondition.AppealInfo.DueDate.ToProperty(this, _appealDueDate);
		}

		private readonly PropertyFacade<ProvidedUnderConditionKind> _condition;
		private readonly PropertyFacade<string> _appealCaseNumber;
		private readonly PropertyFacade<DateTime?> _appealDueDate;

		public ProvidedUnderConditionKind Condition { get => _condition.Value; set => _condition.Value = value; }
		public string? AppealCaseNumber { get => _appealCaseNumber.Value; set => _appealCaseNumber.Value = value; }
		public DateTime? AppealDueDate { get => _appealDueDate.Value; set => _appealDueDate.Value = value; }

		/// <inheritdoc />
		public ChangeTracker ChangeTracker { get; } = new ChangeTracker();
	}
}
