/*
 * Declares an awaitable activation of a view model's user interface.
 */
using System.Threading.Tasks;

namespace ZALDERIX.UX.Root.Invoices.ViewModels
{
    public interface IUIActivate
    {
        Task UIActivate();
    }
}
