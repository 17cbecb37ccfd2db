/*
 * Marks a query that a view model posts through a DialogContext; the handler is found by the
 * query's type.
 */
namespace ZALDERIX.UX.Dialog
{
    public interface IFeedbackQuery
    {
    }
}
