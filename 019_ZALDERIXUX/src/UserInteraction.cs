/*
 * Lets a view model ask the UI for a response through a handler that the view installs.
 * ViewModelShowDialog calls that handler synchronously and throws InvalidOperationException when
 * none is set.
 */
using System;

namespace ZALDERIX.UX
{
    public sealed class UserInteraction<TRequest, TResponse> : IUserInteraction
    {
        private Func<TRequest, TResponse> _showDialogFunc;

        public void UITrySetShowDialogHandler(Func<TRequest, TResponse> handler)
        {
            _showDialogFunc = handler;
        }
        public void UITryRemoveShowDialogHandler(Func<TRequest, TResponse> previousHandlerRef)
        {
            // The comparison is by reference, so a view removing its own handler cannot clear one
            // that another view installed later.
            if (_showDialogFunc == previousHandlerRef)
            {
                _showDialogFunc = null;
            }
        }
        public TResponse ViewModelShowDialog(TRequest request)
        {
            if (_showDialogFunc is null) throw new InvalidOperationException("ShowDialog handler has not been set.");
            return _showDialogFunc(request);
        }

        void IUserInteraction.UITrySetShowDialogHandler(object handler)
        {
            // A handler of any other delegate type fails this cast with InvalidCastException.
            UITrySetShowDialogHandler((Func<TRequest, TResponse>)handler);
        }
        void IUserInteraction.UITryRemoveShowDialogHandler(object oldHandlerReference)
        {
            UITryRemoveShowDialogHandler((Func<TRequest, TResponse>)oldHandlerReference);
        }
    }
}
