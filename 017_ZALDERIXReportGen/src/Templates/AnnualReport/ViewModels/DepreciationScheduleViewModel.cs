/*
 * Holds the asset rows of a depreciation schedule with its date and sums their Cost,
 * PreviousDepreciation and Amount columns; a null item sequence throws ArgumentNullException.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZALDERIX.ReportGen.Templates.AnnualReport.ViewModels
{
    public class DepreciationScheduleViewModel
    {
        public IEnumerable<DepreciationItemViewModel> Depreciations { get; }

        public DateTime Date { get; }
        /// <summary>
        /// Each total re-enumerates Depreciations on every read, starting from zero, so an empty
        /// list gives 0 and costs of 100 and 250 give 350.
        /// </summary>
        public decimal TotalCost => Depreciations.Aggregate(decimal.Zero, (x, y) => x + y.Cost);
        public decimal TotalPreviousDepreciation => Depreciations.Aggregate(decimal.Zero, (x, y) => x + y.PreviousDepreciation);
        public decimal TotalAmount => Depreciations.Aggregate(decimal.Zero, (x, y) => x + y.Amount);

        public DepreciationScheduleViewModel(IEnumerable<DepreciationItemViewModel> itemViewModels, DateTime date)
        {
            Depreciations = itemViewModels ?? throw new ArgumentNullException(nameof(itemViewModels));
            Date = date;
        }
    }
}
