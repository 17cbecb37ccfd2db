/*
 * Holds the defender payee details for the SF1034 voucher panel: approver, certifying officer, per
 * and ps names with their titles, and the accounting classification code. Like the attorney view
 * model it has no Save. Load links its nine properties to the fields of the payee info object, and
 * the parent panel persists them through the voucher options model it writes.
 */
using System;
using ZALDERIX.Domain.Models.Settings.Invoices;

namespace ZALDERIX.UX.Settings.ViewModels.SF1034VoucherPanel
{
    public class DefenderInfoViewModel : UXViewModel
    {
		/// <summary>
		/// Nine string facades. The first six mirror the attorney view model, and the last three
		/// are specific to the defender payee.
		/// </summary>
		private readonly PropertyFacade<string> _approver;
		private readonly PropertyFacade<string> _approverTitle;
		private readonly PropertyFacade<string> _certifyingOfficer;
		private readonly PropertyFacade<string> _certifyingOfficerTitle;
		private readonly PropertyFacade<string> _perName;
		private readonly PropertyFacade<string> _perTitle;
		private readonly PropertyFacade<string> _psName;
		private readonly PropertyFacade<string> _psTitle;
		private readonly PropertyFacade<string> _accountingClassificationCode;

		public string Approver
		{
			get => _approver.Value;
			set => _approver.Value = value;
		}

		public string ApproverTitle
		{
			get => _approverTitle.Value;
			set => _approverTitle.Value = value;
		}

		public string CertifyingOfficer
		{
			get => _certifyingOfficer.Value;
			set => _certifyingOfficer.Value = value;
		}

		public string CertifyingOfficerTitle
		{
			get => _certifyingOfficerTitle.Value;
			set => _certifyingOfficerTitle.Value = value;
		}

		public string PerName
		{
			get => _perName.Value;
			set => _perName.Value = value;
		}

		public string PerTitle
		{
			get => _perTitle.Value;
			set => _perTitle.Value = value;
		}

		public string PsName
		{
			get => _psName.Value;
			set => _psName.Value = value;
		}

		public string PsTitle
		{
			get => _psTitle.Value;
			set => _psTitle.Value = value;
		}

		public string AccountingClassificationCode
		{
			get => _accountingClassificationCode.Value;
			set => _accountingClassificationCode.Value = value;
		}

		/// <summary>
		/// The parent is null. Each facade is created from an expression naming the property it
		/// backs, and it is linked to a stored value only in Load.
		/// </summary>
		public DefenderInfoViewModel() : base(null)
		{
			_approver = this.PropFacade((DefenderInfoViewModel vm) => vm.Approver);
			_approverTitle = this.PropFacade((DefenderInfoViewModel vm) => vm.ApproverTitle);
			_certifyingOfficer = this.PropFacade((DefenderInfoViewModel vm) => vm.CertifyingOfficer);
			_certifyingOfficerTitle = this.PropFacade((DefenderInfoViewModel vm) => vm.CertifyingOfficerTitle);
			_perName = this.PropFacade((DefenderInfoViewModel vm) => vm.PerName);
			_perTitle = this.PropFacade((DefenderInfoViewModel vm) => vm.PerTitle);
			_psName = this.PropFacade((DefenderInfoViewModel vm) => vm.PsName);
			_psTitle = this.PropFacade((DefenderInfoViewModel vm) => vm.PsTitle);
			_accountingClassificationCode = this.PropFacade((DefenderInfoViewModel vm) => vm.AccountingClassificationCode);
		}

		public void Load(SF1034DefenderPayeeInfo payeeInfo)
		{
			// The null check runs before any linking, so a null payee info leaves all nine
			// properties unchanged.
			if(payeeInfo is null)
			{
				throw new ArgumentNullException(nameof(payeeInfo));
			}

			// Linking follows field declaration order, and each model field goes to the facade of
			// the same name.
			payeeInfo.Approver.ToProperty(this, _approver);
			payeeInfo.ApproverTitle.ToProperty(this, _approverTitle);
			payeeInfo.CertifyingOfficer.ToProperty(this, _certifyingOfficer);
			payeeInfo.CertifyingOfficerTitle.ToProperty(this, _certifyingOfficerTitle);
			payeeInfo.PerName.ToProperty(this, _perName);
			payeeInfo.PerTitle.ToProperty(this, _perTitle);
			// These three fields have no counterpart in the attorney view model.
			payeeInfo.PsName.ToProperty(this, _psName);
			payeeInfo.PsTitle.ToProperty(this, _psTitle);
			payeeInfo.AccountingClassificationCode.ToProperty(this, _accountingClassificationCode);
		}
	}
}
