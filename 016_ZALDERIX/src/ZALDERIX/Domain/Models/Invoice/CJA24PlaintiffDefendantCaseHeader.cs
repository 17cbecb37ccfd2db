/*
 * Builds a case header that reads from and writes back to a CJA24Info. The title is taken once
 * from the info's case title. The case number is the first non-blank docket among district,
 * magistrate, appeals and other, and it is worked out again whenever any of the four changes.
 * CopyFrom writes another header into the info, so the two observables pick up the change.
 */
using System;
using DynamicData;
using ZALDERIX.Domain.Reactive;
using ZALDERIX.Domain.Models.Reporting.CaseAppealInfo;
using System.Reactive.Linq;
using System.Reactive;
using System.Collections.Generic;

namespace ZALDERIX.Domain.Models.Invoice
{
	internal sealed class CJA24PlaintiffDefendantCaseHeader : ICaseHeader, IEquatable<CJA24PlaintiffDefendantCaseHeader>
	{
		public IReadOnlyValueObservable<string> CaseNumber { get; }

		public IReadOnlyValueObservable<CaseTitle> Title { get; }
		public string TitleFriendlyName => Title.Value.FriendlyName.Value;

		readonly CJA24Info _info;

		public CJA24PlaintiffDefendantCaseHeader(CJA24Info info)
		{
			_info = info ?? throw new ArgumentNullException(nameof(info));
			// Observable.Return emits a single value, so Title keeps this CaseTitle object for the
			// life of the header; CopyFrom changes that object's contents instead of replacing it.
			Title = Observable.Return((CaseTitle)info.Representation.CaseInfo.CaseTitle).ToCached();

			CJA24DocketReference docketReference = info.DocketReference;

			// CombineLatest emits only after all four sources have produced a value. For example,
			// district "  " and magistrate "5:20-mj-1" give "5:20-mj-1". If all four are blank,
			// the case number is null.
			CaseNumber = Observable.CombineLatest(docketReference.District,
				docketReference.Magistrate, docketReference.Appeals, docketReference.Other,
				(d, m, a, o) => NullIfBlank(d) ?? NullIfBlank(m) ?? NullIfBlank(a) ?? NullIfBlank(o)).ToCached();
		}

		public void CopyFrom(ICaseHeader other)
		{
			if (other == null)
				throw new ArgumentNullException(nameof(other));

			// The number always goes into District. District comes first in the pick, so a
			// non-blank value becomes CaseNumber.
			_info.DocketReference.District.Value = other.CaseNumber.Value;
			// A title of any other CaseTitle type is not copied, and the current title stays as it
			// is.
			if (other.Title.Value is PlaintiffDefendantCaseTitle title)
			{
				_info.Representation.CaseInfo.CaseTitle.CopyFrom(title);
			}
		}

		public bool Equals(CJA24PlaintiffDefendantCaseHeader other)
			=> !(other is null) && CaseNumber.Value == other.CaseNumber.Value && Title.Value == other.Title.Value;

		public override bool Equals(object obj)
			=> Equals(obj as CJA24PlaintiffDefendantCaseHeader);

		public override int GetHashCode()
			=> 0;

		public static bool operator ==(CJA24PlaintiffDefendantCaseHeader left, CJA24PlaintiffDefendantCaseHeader right)
			=> EqualityComparer<CJA24PlaintiffDefendantCaseHeader>.Default.Equals(left, right);
		public static bool operator !=(CJA24PlaintiffDefendantCaseHeader left, CJA24PlaintiffDefendantCaseHeader right)
			=> !(left == right);

		public override string ToString()
		{
			return $"Case {CaseNumber.Value}, {Title.Value}";
		}

		/// <summary>
		/// Turns null, empty and whitespace-only input into null, so the ?? chain above moves on to
		/// the next docket.
		/// </summary>
		internal static string NullIfBlank(string value)
		{
			if (!string.IsNullOrWhiteSpace(value))
				return value;
			else
				return null;
		}
	}
}
