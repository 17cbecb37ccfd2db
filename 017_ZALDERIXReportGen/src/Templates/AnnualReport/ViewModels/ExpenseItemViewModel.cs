/*
 * One dated expense line split into official and private amounts; the description must not be
 * null, and TotalAmount is their sum, so 40 official plus 10 private reads as 50.
 */
using System;

namespace ZALDERIX.ReportGen.Templates.AnnualReport.ViewModels
{
    public class ExpenseItemViewModel
    {
        public DateTime Date { get; }
        public string Description { get; }
        public decimal OfficialAmount { get; }
        public decimal PrivateAmount { get; }

        public decimal TotalAmount => OfficialAmount + PrivateAmount;

        public ExpenseItemViewModel(DateTime date, string description, decimal officialAmount, decimal privateAmount)
        {
            Date = date;
            Description = description ?? throw new ArgumentNullException(nameof(description));
            OfficialAmount = officialAmount;
            PrivateAmount = privateAmount;
        }
    }
}
