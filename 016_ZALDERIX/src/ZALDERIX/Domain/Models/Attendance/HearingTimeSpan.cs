using System;
using System.Reactive;
using System.Reactive.Linq;
using ZALDERIX.Domain.Models.Attendance.Immutable;
using ZALDERIX.Domain.Reactive;

namespace ZALDERIX.Domain.Models.Attendance
{
	public sealed class HearingTimeSpan : ReactiveDomainModel, IUnique<int>
	{
		IReadOnlyValueObservable<int> IUnique<int>.Id => Id;

		public IValueObservable<int> Id { get; }

		/// <summary>
		/// Kept less than or equal to End when both have a value.
		/// </summary>
		public IValueObservable<ClockTime?> Start { get; }

		/// <summary>
		/// Kept greater than or equal to Start when both have a value.
		/// </summary>
		public IValueObservable<ClockTime?> End { get; }

		public IReadOnlyValueObservable<TimeSpan> Duration { get; }
		
		public HearingTimeSpan() : this(0, null, null) { }

		public Reference<Hearing, int> Hearing { get; } = new();

		public HearingTimeSpan(int id, ClockTime? start, ClockTime? end)
		{
			Id = ObservableProperty(id);

			// Make sure Start stays less than or equal to End
			Start = ObservableProperty(start, (prev, next) =>
			{
				if (next > End.Value)
					End.Value = next;
				return next;
			}, out var endCrossover);

			// Make sure End stays greater than or equal to Start
			End = ObservableProperty(end, (prev, next) =>
			{
				if (next < Start.Value)
					Start.Value = next;
				return next;
			}, out var startCrossover);

			Duration = Start.CombineLatest(End, (s, e) =>
			{
				if (s is null || e is null)
					return TimeSpan.Zero;

				return e.Value.Difference(s.Value);
			}).ToCached();

			endCrossover.Dispose();
			startCrossover.Dispose();
		}

		public HearingTimeSpanSnapshot GetSnapshot()
			=> new HearingTimeSpanSnapshot(Id.Value, Hearing.Id.Value.Value, Start.Value, End.Value);
	}
}
