/*
 * Lists the two case kinds; Criminal is member 0 and therefore the enum's default value.
 */
namespace ZALDERIX.ReportGen.Templates.Invoice.AO44.ViewModels
{
    public enum CaseKind
    {
        /// <summary>
        /// Defines a criminal case.
        /// </summary>
        Criminal,

        /// <summary>
        /// Defines a civil case.
        /// </summary>
        Civil
    }
}
