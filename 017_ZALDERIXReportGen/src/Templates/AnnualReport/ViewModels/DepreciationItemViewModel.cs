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

        public DepreciationItemViewModel(string description, DateTime dateAcquired, decimal cost, decimal previousDepreciation, string method, decimal rate, decimal amount)
        {
            Description = description ?? throw new ArgumentNullException(nameof(description));
            DateAcquired = dateAcquired;
            Cost = cost;
            PreviousDepreciation = previousDepreciation;
            Method = method ?? throw new ArgumentNullException(nameof(method));
            Rate = rate;
            Amount = amount;
        }
    }
}
