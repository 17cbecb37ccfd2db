/*
 * Holds the names and titles printed on SF1034 vouchers as observable strings, each passed through
 * Coercers.TrimString. The attorney form carries the approver, the certifying officer and the Per
 * name, each with a title. The defender form inherits all six and adds an accounting
 * classification code and a PS name and title. Both parameterless constructors start every field
 * as an empty string.
 */
using System.Reactive;
using ZALDERIX.Domain.Reactive;

namespace ZALDERIX.Domain.Models.Settings.Invoices
{
    /// <summary>The approving and certifying officers printed on an SF1034 voucher paid to an attorney's office.</summary>
    public class SF1034AttorneyPayeeInfo : ReactiveDomainModel
    {
        public IValueObservable<string> Approver { get; }
        public IValueObservable<string> ApproverTitle { get; }
        public IValueObservable<string> CertifyingOfficer { get; }
        public IValueObservable<string> CertifyingOfficerTitle { get; }
        public IValueObservable<string> PerName { get; }
        public IValueObservable<string> PerTitle { get; }

        public SF1034AttorneyPayeeInfo()
            : this(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty) { }

        /// <summary>
        /// Arguments come in the order approver, approver title, certifying officer, its title, Per
        /// name and Per title. All six are strings, so swapped arguments still compile.
        /// </summary>
        public SF1034AttorneyPayeeInfo(string approver, string approverTitle, string certifyingOfficer, string certifyingOfficerTitle, string perName, string perTitle)
        {
            Approver = ObservableProperty(approver, Coercers.TrimString);
            ApproverTitle = ObservableProperty(approverTitle, Coercers.TrimString);
            CertifyingOfficer = ObservableProperty(certifyingOfficer, Coercers.TrimString);
            CertifyingOfficerTitle = ObservableProperty(certifyingOfficerTitle, Coercers.TrimString);
            PerName = ObservableProperty(perName, Coercers.TrimString);
            PerTitle = ObservableProperty(perTitle, Coercers.TrimString);
        }
    }

    /// <summary>As <see cref="SF1034AttorneyPayeeInfo"/>, for a voucher paid to a defender's office, with its accounting classification code, and the PS name and title.</summary>
    public sealed class SF1034DefenderPayeeInfo : SF1034AttorneyPayeeInfo
    {
        public IValueObservable<string> AccountingClassificationCode { get; }
        public IValueObservable<string> PsName { get; }
        public IValueObservable<string> PsTitle { get; }

        /// <summary>
        /// Passes seven empty strings and lets psName and psTitle take their empty defaults.
        /// </summary>
        public SF1034DefenderPayeeInfo()
            : this(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty) { }

        /// <summary>
        /// The base constructor runs first and fills the six inherited fields. Because psName and
        /// psTitle default to empty strings, a call with seven arguments leaves the PS fields
        /// blank.
        /// </summary>
        public SF1034DefenderPayeeInfo(string approver, string approverTitle, string certifyingOfficer, string certifyingOfficerTitle, string perName, string perTitle, string accountingClassificationCode, string psName = "", string psTitle = "")
            : base(approver, approverTitle, certifyingOfficer, certifyingOfficerTitle, perName, perTitle)
        {
            AccountingClassificationCode = ObservableProperty(accountingClassificationCode, Coercers.TrimString);
            PsName = ObservableProperty(psName, Coercers.TrimString);
            PsTitle = ObservableProperty(psTitle, Coercers.TrimString);
        }
    }
}
