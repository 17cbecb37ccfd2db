/*
 * Presents one hearing as a row beneath a day. Its constructor creates a read-only facade for each
 * shown value. Load then binds those facades to the hearing's observables: city, judge initials,
 * ordinary and realtime page counts, judge, magistrate and other appearance hours, their total,
 * case number, case caption and notes. Load returns the same instance, so callers can build and
 * load a row in a single expression.
 */
using ZALDERIX.Domain.Models.Attendance;
using ZALDERIX.UX.FacadeConverters;
using ReactiveUI;
using System;

namespace ZALDERIX.UX.Browse.TimeAttendance.ViewModels
{
	public sealed class HearingItemViewModel : UXViewModel
	{

		readonly ReadOnlyPropertyFacade<string> _city;
		readonly ReadOnlyPropertyFacade<string> _judge;
		readonly ReadOnlyPropertyFacade<int> _ordinaryPages;
		readonly ReadOnlyPropertyFacade<int> _realtimePages;
		readonly ReadOnlyPropertyFacade<decimal> _hoursJudge;
		readonly ReadOnlyPropertyFacade<decimal> _hoursMagistrate;
		readonly ReadOnlyPropertyFacade<decimal> _hoursOther;
		readonly ReadOnlyPropertyFacade<decimal> _total;
		readonly ReadOnlyPropertyFacade<string> _caseNo;
		readonly ReadOnlyPropertyFacade<string> _caseStyle;
		readonly ReadOnlyPropertyFacade<string> _notes;


		public string City => _city.Value;
		public string Judge => _judge.Value;

		public int OrdinaryPages => _ordinaryPages.Value;
		public int RealtimePages => _realtimePages.Value;

		public decimal HoursJudge => _hoursJudge.Value;
		public decimal HoursMagistrate => _hoursMagistrate.Value;
		public decimal HoursOther => _hoursOther.Value;
		public decimal Total => _total.Value;

		public string CaseNo => _caseNo.Value;
		public string CaseStyle => _caseStyle.Value;

		public string Notes => _notes.Value;

		public HearingItemViewModel()
		{
			// Unlike DayItemViewModel, these facades are created without SuppressDebugOutput.
			_city = this.ReadOnlyPropFacade(vm => vm.City);
			_judge = this.ReadOnlyPropFacade(vm => vm.Judge);

			_ordinaryPages = this.ReadOnlyPropFacade(vm => vm.OrdinaryPages);
			_realtimePages = this.ReadOnlyPropFacade(vm => vm.RealtimePages);

			_hoursJudge = this.ReadOnlyPropFacade(vm => vm.HoursJudge);
			_hoursMagistrate = this.ReadOnlyPropFacade(vm => vm.HoursMagistrate);
			_hoursOther = this.ReadOnlyPropFacade(vm => vm.HoursOther);
			_total = this.ReadOnlyPropFacade(vm => vm.Total);

			_caseNo = this.ReadOnlyPropFacade(vm => vm.CaseNo);
			_caseStyle = this.ReadOnlyPropFacade(vm => vm.CaseStyle);
			_notes = this.ReadOnlyPropFacade(vm => vm.Notes);

		}



		/// <summary>
		/// Throws ArgumentNullException for a null hearing before any facade is rebound. Because it
		/// binds to observables rather than copying values, later changes to the hearing update
		/// this row.
		/// </summary>
		public HearingItemViewModel Load(Hearing hearing)
		{
			if (hearing is null) { throw new ArgumentNullException(nameof(hearing)); }

			hearing.City.ToProperty(this, _city);
			// Judge shows the judge's initials taken from JudgeInfo, not a full name.
			hearing.JudgeInfo.Initials.ToProperty(this, _judge);

			hearing.Pages.Ordinary.ToProperty(this, _ordinaryPages);
			hearing.Pages.Realtime.ToProperty(this, _realtimePages);

			// Each appearance category emits an object and is projected to its Total; Total below
			// comes straight from the hearing's own appearance total and is not the sum of these
			// three.
			hearing.AppearanceAttendance.Judge
				.ConvertOneWay(j => j.Total).ToProperty(this, _hoursJudge);
			hearing.AppearanceAttendance.Magistrate
				.ConvertOneWay(j => j.Total).ToProperty(this, _hoursMagistrate);
			hearing.AppearanceAttendance.Other
				.ConvertOneWay(j => j.Total).ToProperty(this, _hoursOther);
			hearing.AppearanceAttendance.Total.ToProperty(this, _total);


			hearing.CaseNumber.ToProperty(this, _caseNo);
			// CaseStyle is fed from the hearing's CaseCaption.
			hearing.CaseCaption.ToProperty(this, _caseStyle);
			hearing.Notes.ToProperty(this, _notes);

			return this;
		}


	}
}
