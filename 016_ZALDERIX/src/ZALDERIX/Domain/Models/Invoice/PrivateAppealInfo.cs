/*
 * A single shared appeal record for private work. It always reports not an appeal and has no due
 * date, and both values are read-only.
 */
using System;
using System.Collections.Generic;
using System.Reactive;

namespace ZALDERIX.Domain.Models.Invoice {

    public sealed class PrivateAppealInfo : ReactiveDomainModel, IAppealInfo, IEquatable<PrivateAppealInfo> {

        public static PrivateAppealInfo Instance { get; } = new PrivateAppealInfo();

        public IReadOnlyValueObservable<bool> IsAnAppeal { get; } = ReadOnlyFacade(false);

        public IReadOnlyValueObservable<DateTime?> DueDate { get; } = ReadOnlyFacade<DateTime?>(null);

        /// <summary>
        /// The private constructor means Instance is the only object of this type.
        /// </summary>
        private PrivateAppealInfo() { }

        /// <summary>
        /// The class holds no varying state, so any non-null instance counts as equal.
        /// </summary>
        public bool Equals(PrivateAppealInfo other) { return other != null; }

        public override bool Equals(object obj) { return Equals(obj as PrivateAppealInfo); }

        public override int GetHashCode() { return 0; }

        public static bool operator ==(PrivateAppealInfo left, PrivateAppealInfo right) { return EqualityComparer<PrivateAppealInfo>.Default.Equals(left, right); }

        public static bool operator !=(PrivateAppealInfo left, PrivateAppealInfo right) { return !(left == right); }

    }

}
