/*
 * Edits a quarter and a year separately and exposes the pair as QuarterYear, recomputed through an
 * ObservableAsPropertyHelper whenever either changes. SetQuarterYear replaces both at once from
 * outside.
 */
using ReactiveUI;
using ZALDERIX.Domain;
using ZALDERIX.Domain.Models;

namespace ZALDERIX.UX.Browse.Invoices.ViewModels.Filter
{
	public sealed class QuarterYearSelectorViewModel : UXViewModel
	{
		private Quarter _quarter;
		private int _year;
		private readonly ObservableAsPropertyHelper<QuarterYear> _quarterYear;

		public Quarter Quarter
		{
			get => _quarter;
			set => this.RaiseAndSetIfChanged(ref _quarter, value);
		}

		public int Year
		{
			get => _year;
			set => this.RaiseAndSetIfChanged(ref _year, value);
		}

		public QuarterYear QuarterYear => _quarterYear.Value;

		public QuarterYearSelectorViewModel(QuarterYear initialValue)
		{
			Quarter = initialValue.Quarter;
			Year = initialValue.Year;

			_quarterYear = this.WhenAnyValue(vm => vm.Quarter, vm => vm.Year, (q, y) => new QuarterYear(q, y))
				.ToProperty(this, vm => vm.QuarterYear);
		}

		public void SetQuarterYear(QuarterYear newValue)
		{
			// Returning on an equal value raises no notifications, which breaks the write-back
			// loop from QuarterFilterRange.
			if (newValue == QuarterYear)
			{
				return;
			}

			// The backing fields are written directly and the notifications raised by hand, so
			// Quarter and Year change without going through the setters' equality checks.
			this.RaisePropertyChanging(nameof(Quarter));
			this.RaisePropertyChanging(nameof(Year));
			_quarter = newValue.Quarter;
			_year = newValue.Year;
			this.RaisePropertyChanged(nameof(Quarter));
			this.RaisePropertyChanged(nameof(Year));
		}
	}
}
