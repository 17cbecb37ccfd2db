/*
 * Presents one calendar day of a time-attendance view, either as a blank placeholder for a date or
 * bound to a domain day's observable values. Every displayed value sits behind a read-only
 * property facade that is created once in the constructor. Each Load overload then points those
 * facades at new sources, so one instance can be reused for different days. Hearings flow from the
 * day's own list into a private SourceList. That list is bound on the main thread to the read-only
 * HearingItems collection, and each hearing is wrapped in a HearingItemViewModel.
 */
using System;
using System.Collections.ObjectModel;
using ZALDERIX.Domain.Models;
using ZALDERIX.UX.FacadeConverters;
using DynamicData;
using DynamicData.Binding;
using ReactiveUI;
using System.Reactive.Linq;

namespace ZALDERIX.UX.Browse.TimeAttendance.ViewModels
{
	[System.Diagnostics.DebuggerDisplay("Date = {" + nameof(Date) + "}")]
	public sealed class DayItemViewModel : UXViewModel
	{
		#region Private Fields

		/// <summary>
		/// Each facade is created once in the constructor and only retargeted by Load, so these
		/// fields can stay readonly while the values they expose change.
		/// </summary>
		readonly ReadOnlyPropertyFacade<bool> _isBlank;
		readonly ReadOnlyPropertyFacade<bool> _isWeekend;
		readonly ReadOnlyPropertyFacade<bool> _isHoliday;
		readonly ReadOnlyPropertyFacade<Domain.Models.DateOnly> _date;
		readonly ReadOnlyPropertyFacade<int> _ordinaryPages;
		readonly ReadOnlyPropertyFacade<int> _realtimePages;
		readonly ReadOnlyPropertyFacade<decimal> _hoursAdminA;
		readonly ReadOnlyPropertyFacade<decimal> _hoursAdminB;
		readonly ReadOnlyPropertyFacade<decimal> _hoursNonSalary;
		readonly ReadOnlyPropertyFacade<decimal> _hoursSalary;
		readonly ReadOnlyPropertyFacade<decimal> _hoursTravel;
		readonly ReadOnlyPropertyFacade<decimal> _hoursLeave;
		readonly ReadOnlyPropertyFacade<decimal> _hoursJudge;
		readonly ReadOnlyPropertyFacade<decimal> _hoursMagistrate;
		readonly ReadOnlyPropertyFacade<decimal> _hoursOther;
		readonly ReadOnlyPropertyFacade<decimal> _total;
		readonly ReadOnlyPropertyFacade<string> _notes;
		/// <summary>
		/// The bound view of _hearingItemsSource that the UI reads; it is filled only through the
		/// source list, never directly.
		/// </summary>
		readonly ReadOnlyObservableCollection<HearingItemViewModel> _hearingItems;

		/// <summary>
		/// Holds the hearing view models for the current day; the constructor binds it to
		/// _hearingItems for the lifetime of this instance.
		/// </summary>
		readonly SourceList<HearingItemViewModel> _hearingItemsSource;
		/// <summary>
		/// Feed from the currently loaded day's hearings into the source list; each Load disposes
		/// it before replacing it so two days never write into the same list.
		/// </summary>
		IDisposable _hearingItemsSubscription;
		#endregion

		#region Properties

		public bool IsBlank => _isBlank.Value;
		public bool IsWeekend => _isWeekend.Value;
		public bool IsHoliday => _isHoliday.Value;
		public Domain.Models.DateOnly Date => _date.Value;
		public int OrdinaryPages => _ordinaryPages.Value;
		public int RealtimePages => _realtimePages.Value;
		public decimal HoursAdminA => _hoursAdminA.Value;
		public decimal HoursAdminB => _hoursAdminB.Value;
		public decimal HoursNonSalary => _hoursNonSalary.Value;
		public decimal HoursSalary => _hoursSalary.Value;
		public decimal HoursTravel => _hoursTravel.Value;
		public decimal HoursLeave => _hoursLeave.Value;
		public decimal HoursJudge => _hoursJudge.Value;
		public decimal HoursMagistrate => _hoursMagistrate.Value;
		public decimal HoursOther => _hoursOther.Value;
		public decimal Total => _total.Value;
		public string Notes => _notes.Value;
		public ReadOnlyObservableCollection<HearingItemViewModel> HearingItems => _hearingItems;

		#endregion

		#region Constructor

		public DayItemViewModel()
		{
			_isBlank = this.ReadOnlyPropFacade(vm => vm.IsBlank)
				.SuppressDebugOutput();
			_isHoliday = this.ReadOnlyPropFacade(vm => vm.IsHoliday)
				.SuppressDebugOutput();
			_isWeekend = this.ReadOnlyPropFacade(vm => vm.IsWeekend)
				.SuppressDebugOutput();

			_date = this.ReadOnlyPropFacade(vm => vm.Date)
				.SuppressDebugOutput();

			_ordinaryPages = this.ReadOnlyPropFacade(vm => vm.OrdinaryPages)
				.SuppressDebugOutput();

			_realtimePages = this.ReadOnlyPropFacade(vm => vm.RealtimePages)
				.SuppressDebugOutput();

			_hoursAdminA = this.ReadOnlyPropFacade(vm => vm.HoursAdminA)
				.SuppressDebugOutput();

			_hoursAdminB = this.ReadOnlyPropFacade(vm => vm.HoursAdminB)
				.SuppressDebugOutput();

			_hoursNonSalary = this.ReadOnlyPropFacade(vm => vm.HoursNonSalary)
				.SuppressDebugOutput();

			_hoursSalary = this.ReadOnlyPropFacade(vm => vm.HoursSalary)
				.SuppressDebugOutput();

			_hoursTravel = this.ReadOnlyPropFacade(vm => vm.HoursTravel)
				.SuppressDebugOutput();

			_hoursLeave = this.ReadOnlyPropFacade(vm => vm.HoursLeave)
				.SuppressDebugOutput();

			_hoursJudge = this.ReadOnlyPropFacade(vm => vm.HoursJudge)
				.SuppressDebugOutput();

			_hoursMagistrate = this.ReadOnlyPropFacade(vm => vm.HoursMagistrate)
				.SuppressDebugOutput();

			_hoursOther = this.ReadOnlyPropFacade(vm => vm.HoursOther)
				.SuppressDebugOutput();

			_total = this.ReadOnlyPropFacade(vm => vm.Total)
				.SuppressDebugOutput();

			_notes = this.ReadOnlyPropFacade(vm => vm.Notes)
				.SuppressDebugOutput();

			// The pipeline is connected once here and stays connected, so Load only has to change
			// what is inside the source list; changes are marshalled to the main thread before
			// they reach the bound collection.
			_hearingItemsSource = new SourceList<HearingItemViewModel>();
			_hearingItemsSource.Connect()
				.ObserveOnMainThread()
				.Bind(out _hearingItems)
				.Subscribe();

		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Shows a date with no attendance record: IsBlank is true, IsHoliday is forced false,
		/// IsWeekend comes from the date itself, every count and hour is zero and Notes is null.
		/// </summary>
		public void Load(Domain.Models.DateOnly date)
		{
			Observable.Return(true).ToProperty(this, _isBlank);
			Observable.Return(false).ToProperty(this, _isHoliday);
			Observable.Return(date.IsWeekend).ToProperty(this, _isWeekend);
			Observable.Return(date).ToProperty(this, _date);

			// One shared single-value observable feeds both page counts, and the decimal one below
			// feeds all ten hour fields, including Total.
			var zeroInt = Observable.Return(0);
			zeroInt.ToProperty(this, _ordinaryPages);
			zeroInt.ToProperty(this, _realtimePages);

			var zeroDec = Observable.Return(decimal.Zero);
			zeroDec.ToProperty(this, _hoursAdminA);
			zeroDec.ToProperty(this, _hoursAdminB);
			zeroDec.ToProperty(this, _hoursNonSalary);
			zeroDec.ToProperty(this, _hoursSalary);
			zeroDec.ToProperty(this, _hoursTravel);
			zeroDec.ToProperty(this, _hoursLeave);
			zeroDec.ToProperty(this, _hoursJudge);
			zeroDec.ToProperty(this, _hoursMagistrate);
			zeroDec.ToProperty(this, _hoursOther);
			zeroDec.ToProperty(this, _total);

			Observable.Return<string>(null).ToProperty(this, _notes);

			// The old feed is disposed first so that it cannot push items back in after the clear;
			// it is not replaced, which leaves the hearing list empty for a blank day.
			_hearingItemsSubscription?.Dispose();
			_hearingItemsSource.Clear();

		}

		/// <summary>
		/// Binds every facade to the day's own observables, so later changes in the domain day show
		/// up here without another Load; a null day throws ArgumentNullException before anything is
		/// rebound.
		/// </summary>
		public void Load(Domain.Models.Attendance.Day day)
		{
			if (day is null) { throw new ArgumentNullException(nameof(day)); }

			Observable.Return(false).ToProperty(this, _isBlank);
			day.IsHoliday.ToProperty(this, _isHoliday);
			day.IsWeekend.ToProperty(this, _isWeekend);
			day.Date.ToProperty(this, _date);

			day.TotalOrdinaryPages.ToProperty(this, _ordinaryPages);
			day.TotalRealtimePages.ToProperty(this, _realtimePages);

			day.WorkingAttendance.AdminA.ToProperty(this, _hoursAdminA);
			day.WorkingAttendance.AdminB.ToProperty(this, _hoursAdminB);
			day.WorkingAttendance.NonSalary.ToProperty(this, _hoursNonSalary);
			day.WorkingAttendance.Salary.ToProperty(this, _hoursSalary);
			day.WorkingAttendance.TravelAttendance.Hours.ToProperty(this, _hoursTravel);
			day.WorkingAttendance.LeaveAttendance.Hours.ToProperty(this, _hoursLeave);
			// The judge, magistrate and other appearance sources emit objects, so each is
			// projected to its Total before being exposed as a decimal.
			day.TotalAppearanceAttendance.Judge
				.ConvertOneWay(j => j.Total).ToProperty(this, _hoursJudge);
			day.TotalAppearanceAttendance.Magistrate
				.ConvertOneWay(j => j.Total).ToProperty(this, _hoursMagistrate);
			day.TotalAppearanceAttendance.Other
				.ConvertOneWay(j => j.Total).ToProperty(this, _hoursOther);
			// Total comes from the day's own total attendance hours and is not computed from the
			// hour fields above.
			day.TotalAttendanceHours.Total.ToProperty(this, _total);
			day.Notes.ToProperty(this, _notes);


			_hearingItemsSubscription?.Dispose();
			_hearingItemsSource.Clear();
			// Each hearing is wrapped in a new HearingItemViewModel whose Load returns itself,
			// which lets the constructor call and the binding fit in one Transform lambda.
			_hearingItemsSubscription = day.Hearings
				.Connect()
				.Transform(h => new HearingItemViewModel().Load(h))
				.PopulateInto(_hearingItemsSource);

		}

		#endregion

	}


}
