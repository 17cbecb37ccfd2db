/*
 * Appeal details for government-paid work. The appeal flag is supplied from outside as a read-only
 * observable, while the due date and case number are editable here. Equality compares the current
 * values of all three.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Linq;
using ZALDERIX.Domain.Reactive;

namespace ZALDERIX.Domain.Models.Invoice {

    public sealed class AO44AppealInfo : ReactiveDomainModel, IAppealInfo, IEquatable<AO44AppealInfo> {

        public IReadOnlyValueObservable<bool> IsAnAppeal { get; }

        public IValueObservable<DateTime?> DueDate { get; }

        public IValueObservable<string> CaseNumber { get; }

        IReadOnlyValueObservable<bool> IAppealInfo.IsAnAppeal => IsAnAppeal;

        IReadOnlyValueObservable<DateTime?> IAppealInfo.DueDate => DueDate;

        /// <summary>
        /// With no source given, the appeal flag is a constant false stream, and the due date and
        /// case number start as null.
        /// </summary>
        public AO44AppealInfo() : this(Observable.Return(false).ToCached(), null, null) { }

        public AO44AppealInfo(IReadOnlyValueObservable<bool> isAnAppeal, DateTime? dueDate, string caseNumber) {
            // The flag is not owned here: whoever passes it in decides its value. A null flag is
            // rejected.
            IsAnAppeal = isAnAppeal ?? throw new ArgumentNullException("isAnAppeal");
            DueDate = ObservableProperty(dueDate, Coercers.DatePartNullable);
            // The case number is run through Coercers.TrimString.
            CaseNumber = ObservableProperty(caseNumber, Coercers.TrimString);
        }

        public bool Equals(AO44AppealInfo other) {
            if (other == null) return false;
            // Case numbers are compared with string ==, so the comparison is ordinal and
            // case-sensitive, and null equals only null.
            return IsAnAppeal.Value == other.IsAnAppeal.Value && DueDate.Value == other.DueDate.Value && CaseNumber.Value == other.CaseNumber.Value;
        }

        public override bool Equals(object obj) { return Equals(obj as AO44AppealInfo); }

        /// <summary>
        /// The hash is constant because the values behind Equals can change after the object is
        /// hashed.
        /// </summary>
        public override int GetHashCode() { return 0; }

        public static bool operator ==(AO44AppealInfo left, AO44AppealInfo right) { return EqualityComparer<AO44AppealInfo>.Default.Equals(left, right); }

        public static bool operator !=(AO44AppealInfo left, AO44AppealInfo right) { return !(left == right); }

    }

}
