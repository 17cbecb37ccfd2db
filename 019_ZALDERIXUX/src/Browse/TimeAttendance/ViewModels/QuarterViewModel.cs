/*
 * Holds an editable year and quarter and mirrors them into a QuarterYear domain value. Every
 * property change rebuilds that value, and it backs the start, end, previous and next quarter
 * members. Update methods set both parts and report whether either one differed.
 */
using ZALDERIX.Domain.Models;
using ReactiveUI;
using System;
using System.Reactive.Linq;

namespace ZALDERIX.UX.Browse.TimeAttendance.ViewModels
{
	public sealed class QuarterViewModel : UXViewModel
	{
		#region Private Members

		int _year;
		Domain.Models.Quarter _quarter;

		#endregion

		#region Constructor

		public QuarterViewModel()
		{

			// Any raised property change rebuilds DomainModel, so it is assigned only once Year or
			// Quarter has been set to a new value; before that, Start, End, Previous and Next have
			// no model to read.
			this.Changed.Do(o =>
			{
				this.DomainModel = new QuarterYear(this.Quarter, this.Year);
			}).Subscribe();
		}


		#endregion

		#region Properties

		public int Year
		{
			get => _year;
			set => this.RaiseAndSetIfChanged(ref _year, value);
		}

		public Quarter Quarter
		{
			get => _quarter;
			set => this.RaiseAndSetIfChanged(ref _quarter, value);
		}


		private QuarterYear DomainModel { get; set; }


		#endregion


		#region Public Methods

		public DateTime Start => ToDomainModel().StartOfQuarter;
		public DateTime End => ToDomainModel().EndOfQuarter;
		public QuarterYear ToDomainModel()
		{
			return DomainModel;
		}

		public QuarterYear Previous => DomainModel.AddQuarters(-1);

		public QuarterYear Next => DomainModel.AddQuarters(1);

		/// <summary>
		/// The change flag is computed before assigning. When both parts differ, Year is set first,
		/// so DomainModel briefly pairs the new year with the old quarter until Quarter is
		/// assigned.
		/// </summary>
		public bool Update(QuarterYear quarterYear)
		{
			var hasChanged = false;
			if (this.Year != quarterYear.Year || this.Quarter != quarterYear.Quarter)
			{
				hasChanged = true;
			}

			this.Year = quarterYear.Year;
			this.Quarter = quarterYear.Quarter;

			return hasChanged;
		}

		/// <summary>
		/// Converts the date to the quarter containing it and applies that through the QuarterYear
		/// overload.
		/// </summary>
		public bool Update(DateTime date)
		{
			return this.Update(new QuarterYear(date));
		}


		#endregion


	}
}
