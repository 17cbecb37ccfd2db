/*
 * Holds one hearing as reactive properties, some of them trimmed or rounded on write, plus a list
 * of time spans that each point back to their hearing. The constructor links every added span back
 * to this hearing and derives the summed span hours, the earliest start and the latest stop from
 * the spans' live values. Attendance is split into three judge-kind streams built from the
 * substitute flag, the entered hours and the judge kind. GetSnapshot and MapFromSnapshot convert
 * to and from a flat snapshot, and mapping leaves the span list untouched.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using DynamicData;
using ZALDERIX.Domain.Models.Attendance.Immutable;
using ZALDERIX.Domain.Reactive;

namespace ZALDERIX.Domain.Models.Attendance
{
	public sealed class Hearing : ReactiveDomainModel, IUnique<int>
	{
		IReadOnlyValueObservable<int> IUnique<int>.Id => Id;

		public IValueObservable<int> Id { get; }

		public IValueObservable<string> City { get; }
		public IValueObservable<bool> CoveredBySubstitute { get; }
		/// <summary>
		/// Its Kind decides which of the three attendance streams carries this hearing's hours.
		/// </summary>
		public JudgeInfo JudgeInfo { get; }
		public IValueObservable<string> CaseNumber { get; }
		public IValueObservable<string> CaseCaption { get; }
		public IValueObservable<string> HearingType { get; }
		public Pages Pages { get; }
		public IObservableList<HearingTimeSpan> HearingTimeSpans { get; } // Relationship

		public IReadOnlyValueObservable<ClockTime?> EarliestStart { get; } // Derived
		public IReadOnlyValueObservable<ClockTime?> LatestStop { get; }    // Derived
		/// <summary>
		/// Span durations summed, converted to decimal hours and rounded: spans of 1h30 and 0h45
		/// give 2.25 before rounding. Attendance is built from Hours, not from this sum.
		/// </summary>
		public IReadOnlyValueObservable<decimal> HoursFromHearingTimeSpans { get; } // Derived sum
		public IValueObservable<decimal> Hours { get; }

		public IValueObservable<string> Notes { get; }

		/// <summary>
		/// Both a non-blank City and a positive attendance total are required; it reads current
		/// values and does not notify.
		/// </summary>
		public bool CountsTowardsAttendance => !string.IsNullOrWhiteSpace(City.Value) && AppearanceAttendance.Total.Value > 0m;

		/// <summary>
		/// The three streams are District, Magistrate and Other, and each yields default unless
		/// JudgeInfo.Kind matches it. On a match, the hours go to the first component, or to the
		/// second when CoveredBySubstitute is set. For example, Magistrate with Hours 3 and a
		/// substitute gives (0, 3), and the other two streams stay default.
		/// </summary>
		public AppearanceAttendance AppearanceAttendance { get; }

		/// <summary>
		/// Starts with id 0, null text, zero hours and a fresh JudgeInfo and Pages, so only the
		/// span list must be supplied.
		/// </summary>
		public Hearing(IObservableList<HearingTimeSpan> hearingTimeSpans)
			: this(id: 0,
				   city: null,
				   coveredBySubstitute: false,
				   judgeInfo: new JudgeInfo(),
				   caseNumber: null,
				   caseCaption: null,
				   hearingType: null,
				   hearingTimeSpans: hearingTimeSpans,
				   hours: 0m,
				   pages: new Pages(),
				   notes: null)
		{ }

		public Reference<Day, DateOnly> Day { get; } = new();

		public Hearing(Day day, IObservableList<HearingTimeSpan> hearingTimeSpans)
			: this(hearingTimeSpans)
		{
			// GetSnapshot later reads the date through Day.Id, so that id must hold a value by
			// then.
			Day.Model.Value = day;
		}

		public Hearing(int id, string city, bool coveredBySubstitute, JudgeInfo judgeInfo, string caseNumber, string caseCaption, string hearingType, IObservableList<HearingTimeSpan> hearingTimeSpans, decimal hours, Pages pages, string notes)
		{
			this.Id = ObservableProperty(id);
			this.City = ObservableProperty(city, Coercers.TrimString);
			this.CoveredBySubstitute = ObservableProperty(coveredBySubstitute);
			// JudgeInfo, the span list and Pages must be non-null, whereas the text fields may
			// start as null.
			this.JudgeInfo = judgeInfo ?? throw new ArgumentNullException(nameof(judgeInfo));
			this.CaseNumber = ObservableProperty(caseNumber, Coercers.TrimString);
			this.CaseCaption = ObservableProperty(caseCaption, Coercers.TrimString);
			this.HearingType = ObservableProperty(hearingType, Coercers.TrimString);
			this.HearingTimeSpans = hearingTimeSpans ?? throw new ArgumentNullException(nameof(hearingTimeSpans));
			// RoundHours applies to this initial value and to every later write, including one
			// from MapFromSnapshot.
			this.Hours = ObservableProperty(hours, AttendanceCoercers.RoundHours);
			this.Pages = pages ?? throw new ArgumentNullException(nameof(pages));
			this.Notes = ObservableProperty(notes);

			// Reference linkage
			var timeSpanChanges = HearingTimeSpans.Connect();
			// Sets each added span's Hearing reference to this instance, which the span's own
			// snapshot reads for its hearing id.
			timeSpanChanges.OnItemAdded(x =>
			{
				x.Hearing.Model.Value = this;
			}).Subscribe();

			// Sum durations for HoursFromHearingTimeSpans
			HoursFromHearingTimeSpans = timeSpanChanges.DynamicCombineLatest(x => x.Duration,
				x => x.Aggregate(TimeSpan.Zero, (acc, next) => acc + next)).Select(x => (decimal)x.TotalHours).Select(x => x.RoundHours()).ToCached();


			// Earliest Start
			EarliestStart = timeSpanChanges.DynamicCombineLatest(
				memberSelector: x => x.Start,
				latestResultSelector: starts => starts.Min())
				.ToCached();

			// Latest Stop
			LatestStop = timeSpanChanges.DynamicCombineLatest(
				memberSelector: x => x.End,
				latestResultSelector: ends => ends.Max())
				.ToCached();

			// AppearanceAttendance initialization
			AppearanceAttendance = new AppearanceAttendance(Observable.CombineLatest(CoveredBySubstitute, Hours, this.JudgeInfo.Kind, (sub, h, kind) =>
				kind != JudgeKind.District
					? default
					: new Attendance.Immutable.JudgeAttendance(sub ? 0m : h, sub ? h : 0m)).ToCached(),
				Observable.CombineLatest(CoveredBySubstitute, Hours, this.JudgeInfo.Kind, (sub, h, kind) =>
				kind != JudgeKind.Magistrate
					? default
					: new Attendance.Immutable.JudgeAttendance(sub ? 0m : h, sub ? h : 0m)).ToCached(),
				Observable.CombineLatest(CoveredBySubstitute, Hours, this.JudgeInfo.Kind, (sub, h, kind) =>
				kind != JudgeKind.Other
					? default
					: new Attendance.Immutable.JudgeAttendance(sub ? 0m : h, sub ? h : 0m)).ToCached());
		}

		/// <summary>
		/// Each span is snapshotted from its current values, and Day.Id.Value.Value throws if no
		/// date is set.
		/// </summary>
		public HearingSnapshot GetSnapshot()
			=> new HearingSnapshot(Id.Value,
									Day.Id.Value.Value,
									City.Value,
									CoveredBySubstitute.Value,
									JudgeInfo.GetSnapshot(),
									CaseNumber.Value,
									CaseCaption.Value,
									HearingType.Value,
									Pages.GetSnapshot(),
									HearingTimeSpans.Items.Select(hts => hts.GetSnapshot()).ToList(),
									Hours.Value,
									Notes.Value);

		/// <summary>
		/// Overwrites this instance in place and returns it. The date is mapped only to Day.Id, not
		/// to a Day model, and the span list is left alone, so the derived span values keep their
		/// current inputs.
		/// </summary>
		public Hearing MapFromSnapshot(HearingSnapshot hearingSnapshot)
		{
			if (hearingSnapshot == null)
				throw new ArgumentNullException(nameof(hearingSnapshot));

			// Map primitives
			Id.Value = hearingSnapshot.Id;
			// Map reference
			Day.Id.Value = hearingSnapshot.Date;
			City.Value = hearingSnapshot.City;
			CoveredBySubstitute.Value = hearingSnapshot.CoveredBySubstitute;
			JudgeInfo.MapFromSnapshot(hearingSnapshot.JudgeInfo);
			CaseNumber.Value = hearingSnapshot.CaseNumber;
			CaseCaption.Value = hearingSnapshot.CaseCaption;
			HearingType.Value = hearingSnapshot.HearingType;
			Pages.MapFromSnapshot(hearingSnapshot.Pages);
			Hours.Value = hearingSnapshot.Hours;
			Notes.Value = hearingSnapshot.Notes;

			return this;
		}
	}
}
