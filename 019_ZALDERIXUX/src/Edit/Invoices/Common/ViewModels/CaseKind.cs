/*
 * Whether an invoice's case is criminal or civil; Criminal is the default.
 */
namespace ZALDERIX.UX.Edit.Invoices.Common.ViewModels
{
    public enum CaseKind { Criminal, Civil }
}
