/*
 * Editable appeal details: whether the invoice is an appeal and its due date, both as observable
 * properties that can be set. Values can be copied in from any IAppealInfo, and equality compares
 * the current values.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using ZALDERIX.Domain.Reactive;

namespace ZALDERIX.Domain.Models.Invoice {

    public sealed class AppealInfo : ReactiveDomainModel, IAppealInfo, IEquatable<AppealInfo> {

        public IValueObservable<bool> IsAnAppeal { get; }

        public IValueObservable<DateTime?> DueDate { get; }

        IReadOnlyValueObservable<bool> IAppealInfo.IsAnAppeal => IsAnAppeal;

        IReadOnlyValueObservable<DateTime?> IAppealInfo.DueDate => DueDate;

        public AppealInfo() : this(false, null) { }

        public AppealInfo(bool isAnAppeal, DateTime? dueDate) {
            IsAnAppeal = ObservableProperty(isAnAppeal);
            // The due date is run through Coercers.DatePartNullable, both at construction and when
            // it is assigned.
            DueDate = ObservableProperty(dueDate, Coercers.DatePartNullable);
        }

        /// <summary>
        /// Reads the current values of any IAppealInfo, including read-only kinds. IsAnAppeal is
        /// set before DueDate, so subscribers can briefly see the new flag with the old date.
        /// Throws on null.
        /// </summary>
        public void CopyFrom(IAppealInfo other) {
            if (other == null) throw new ArgumentNullException("other");
            IsAnAppeal.Value = other.IsAnAppeal.Value;
            DueDate.Value = other.DueDate.Value;
        }

        /// <summary>
        /// Equality means both IsAnAppeal booleans are equal and DueDate DateTimes are equal.
        /// </summary>
        public bool Equals(AppealInfo other) {
            if (other == null) return false;
            return IsAnAppeal.Value == other.IsAnAppeal.Value && DueDate.Value == other.DueDate.Value;
        }

        public override bool Equals(object obj) { return Equals(obj as AppealInfo); }

        /// <summary>
        /// The hash is a constant because equality rests on mutable values. A changing hash would
        /// strand instances that are already stored in hashed collections.
        /// </summary>
        public override int GetHashCode() { return 0; }

        /// <summary>
        /// EqualityComparer handles nulls first, so two nulls are equal and a single null is
        /// unequal.
        /// </summary>
        public static bool operator ==(AppealInfo left, AppealInfo right) { return EqualityComparer<AppealInfo>.Default.Equals(left, right); }

        public static bool operator !=(AppealInfo left, AppealInfo right) { return !(left == right); }

    }

}
