/*
 * Parent view model that passes a child's close request to a supplied callback and returns its
 * answer as an already completed task.
 */
using System;
using System.Threading.Tasks;

namespace ZALDERIX.UX
{
    public class ParentShimViewModel : UXViewModel
    {
        protected Func<UXViewModel, bool> CloseAction { get; set; }

        public ParentShimViewModel(Func<UXViewModel, bool> requestCloseFunc)
        {
            CloseAction = requestCloseFunc;
        }
        public ParentShimViewModel(Action<UXViewModel> closeAction)
        {
            if (closeAction is null) throw new ArgumentNullException(nameof(closeAction));
            // Wraps the Action so that every close request reports success after the callback
            // runs.
            CloseAction = vm =>
            {
                closeAction(vm);
                return true;
            };
        }

        public override Task<bool> RequestCloseAsync(UXViewModel child)
        {
            return Task.FromResult(CloseAction(child));
        }
    }
}
