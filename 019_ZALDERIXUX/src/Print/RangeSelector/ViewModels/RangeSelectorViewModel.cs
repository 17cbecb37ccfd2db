/*
 * Keeps a report date range in step with a month, quarter or year choice. A change to Month or
 * Quarter sets that period's range. A change to Year moves the range into the new year and then
 * reapplies Selection. FromDate and ToDate are cut to whole days and kept in order. WhenAnyValue
 * emits the current value when subscribed, so the constructor ends with the current quarter as the
 * range.
 */
using System;
using System.Reactive.Linq;
using ReactiveUI;
using ZALDERIX.Domain.Models;

namespace ZALDERIX.UX.Print.RangeSelector.ViewModels {
    public sealed class RangeSelectorViewModel : UXViewModel {
        private TimeSliceMethod _selection;
        private Month           _month;
        private Quarter         _quarter;
        private int             _year;
        private DateTime        _fromDate;
        private DateTime        _toDate;

		public RangeSelectorViewModel() {
			var today = DateTime.Today;

			Month   = (ZALDERIX.Domain.Models.Month)today.Month;
			Quarter = new QuarterYear(today).Quarter;
			Year    = today.Year;

			Selection = TimeSliceMethod.Quarter;

			this.WhenAnyValue(vm => vm.Month)
				.Do(x => SetMonth(x))
				.Subscribe();
			this.WhenAnyValue(vm => vm.Quarter)
				.Do(x => SetQuarter(x))
				.Subscribe();
			this.WhenAnyValue(vm => vm.Year)
				.Do(x => {
					// AddYears turns Feb 29 into Feb 28 in a non-leap year, and the catch below
					// does the same for ToDate: 2024-02-29 moved to 2023 gives 2023-03-01 minus
					// one day, which is 2023-02-28.
					var from = FromDate.AddYears(x - FromDate.Year);
					DateTime to;
					try {
						to = new DateTime(x, ToDate.Month, ToDate.Day);
					}
					catch (ArgumentOutOfRangeException) {
						to = ToDate.Month == 12 ? new DateTime(x + 1, 01, 01).AddDays(-1) : new DateTime(x, ToDate.Month + 1, 01).AddDays(-1);
					}
					// Setting the later end first keeps FromDate at or below ToDate at each step,
					// so the ordering subscriptions below do not clamp the range midway.
					if (to > ToDate) {
						ToDate   = to;
						FromDate = from;
					}
					else {
						FromDate = from;
						ToDate   = to;
					}
				})
				.Do(x => SetDateRange(Selection))
				.Subscribe();
			this.WhenAnyValue(vm => vm.Selection)
				.Do(method => SetDateRange(method))
				.Subscribe();
			// Times are cut to midnight, and moving one end past the other drags that other end
			// along, so FromDate never exceeds ToDate.
			var begin = this.WhenAnyValue(vm => vm.FromDate);
			begin.Where(from => from != from.Date)
				.Do(from => FromDate = from.Date)
				.Subscribe();
			begin.Where(from => from > ToDate)
				.Do(from => ToDate = from)
				.Subscribe();
			var end = this.WhenAnyValue(vm => vm.ToDate);
			end.Where(to => to != to.Date)
				.Do(to => ToDate = to.Date)
				.Subscribe();
			end.Where(to => to < FromDate)
				.Do(to => FromDate = to)
				.Subscribe();
		}

		public TimeSliceMethod Selection {
			get => _selection; set => this.RaiseAndSetIfChanged(ref _selection, value);
		}

		public Month Month {
			get => _month; set => this.RaiseAndSetIfChanged(ref _month, value);
		}

		public Quarter Quarter {
			get => _quarter; set => this.RaiseAndSetIfChanged(ref _quarter, value);
		}

		public int Year {
			get => _year; set => this.RaiseAndSetIfChanged(ref _year, value);
		}

		public DateTime FromDate {
			get => _fromDate; set => this.RaiseAndSetIfChanged(ref _fromDate, value);
		}

		public DateTime ToDate {
			get => _toDate; set => this.RaiseAndSetIfChanged(ref _toDate, value);
		}

		private void SetMonth(Month month) {
			FromDate = new DateTime(Year, (int) month, 1);
			ToDate   = FromDate.AddMonths(1).AddDays(-1);
		}

		private void SetQuarter(Quarter quarter) {
			FromDate = new QuarterYear(quarter, Year).StartOfQuarter;
			ToDate   = new QuarterYear(quarter, Year).EndOfQuarter;
		}

		private void SetYear(int year) {
			FromDate = new DateTime(year, 1, 1);
			ToDate   = FromDate.AddYears(1).AddDays(-1);
		}

		private void SetDateRange(TimeSliceMethod method) {
			switch (method) {
				case TimeSliceMethod.Month: {
					SetMonth(Month);
					break;
				}
				case TimeSliceMethod.Year: {
					SetYear(Year);
					break;
				}
				case TimeSliceMethod.Quarter: {
					SetQuarter(Quarter);
					break;
				}
				// Any other selection keeps the range as it stands.
				default: {
					break;
				}
			}
		}
	}
}
