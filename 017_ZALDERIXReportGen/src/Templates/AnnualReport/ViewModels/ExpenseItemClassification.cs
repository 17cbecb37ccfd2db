/*
 * Classifies an annual-report expense item; default(ExpenseItemClassification) is Official, its
 * first member.
 */
namespace ZALDERIX.ReportGen.Templates.AnnualReport.ViewModels
{
    /// <summary>
    /// Defines the type of <see cref="ExpenseItemViewModel"/> is represented.
    /// </summary>
    public enum ExpenseItemClassification
    {
        Official,
        Private
    }
}
