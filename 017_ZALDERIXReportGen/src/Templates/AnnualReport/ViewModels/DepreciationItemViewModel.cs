/*
 * Immutable row for one depreciated asset: the constructor copies each argument into a get-only
 * property and rejects a null description or method with ArgumentNullException, while dates and
 * amounts are kept as given.
 */
using System;

namespace ZALDERIX.ReportGen.Templates.AnnualReport.ViewModels
{
    public class DepreciationItemViewModel
    {
        public string Description { get; }
        public DateTime DateAcquired { get; }
        public decimal Cost { get; }
        public decimal PreviousDepreciation { get; }
        public string Method { get; }
        public decimal Rate { get; }
        public decimal Amount { get; }

        /// <summary>
        /// Parameters map by position, not by name: costOrOtherBasis becomes Cost, lifeOrRate
        /// becomes Rate and depreciationForThisYear becomes Amount.
        /// </summary>
        public DepreciationItemViewModel(string description, DateTime dateAcquired, decimal costOrOtherBasis, decimal previousDepreciation, string methodOfComputation, decimal lifeOrRate, decimal depreciationForThisYear)
        {
            Description = description ?? throw new ArgumentNullException(nameof(description));
            DateAcquired = dateAcquired;
            Cost = costOrOtherBasis;
            PreviousDepreciation = previousDepreciation;
            Method = methodOfComputation ?? throw new ArgumentNullException(nameof(methodOfComputation));
            Rate = lifeOrRate;
            Amount = depreciationForThisYear;
        }
    }
}
