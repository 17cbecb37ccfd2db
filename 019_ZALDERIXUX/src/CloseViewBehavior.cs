/*
 * Coordinates closing a view between its view model and the UI. The view registers a close action,
 * and the view model's ViewModelTryPerformClose invokes it with RequestedByViewModel set to true.
 * Closes started by the UI build their request with UICreateCloseRequest. Once the view has
 * closed, it reports a CloseResponse through UIOnViewClosed, which raises ViewClosed.
 */
using System;

namespace ZALDERIX.UX
{
    public sealed class CloseViewBehavior
    {
        private Action<CloseRequest> _closeAction;

        public readonly record struct CloseRequest(bool RequestedByViewModel, bool ProhibitCloseFromUI);

        public readonly record struct CloseResponse(bool ViewClosed, CloseRequest Request)
        {
            /// <summary>
            /// True only when the view closed without the view model asking while UI closing was
            /// prohibited. For example, ViewClosed true with Request(false, true) gives true, but
            /// Request(true, true) gives false.
            /// </summary>
            public bool ClosedRudely => ViewClosed is true && Request.RequestedByViewModel is false && Request.ProhibitCloseFromUI is true;
        }

        public bool ProhibitCloseFromUI { get; set; }
        public event Action<CloseResponse> ViewClosed;

        public void UISetCloseAction(Action<CloseRequest> closeAction)
        {
            _closeAction = closeAction;
        }
        public void UITryRemoveCloseAction(Action<CloseRequest> closeActionReference)
        {
            if (_closeAction == closeActionReference)
            {
                _closeAction = null;
            }
        }
        public CloseRequest UICreateCloseRequest()
        {
            return new CloseRequest(RequestedByViewModel: false, ProhibitCloseFromUI);
        }
        public void ViewModelTryPerformClose()
        {
            if (_closeAction is not null)
            {
                _closeAction.Invoke(new CloseRequest(RequestedByViewModel: true, ProhibitCloseFromUI));
            }
        }
        public void UIOnViewClosed(CloseResponse response)
        {
            ViewClosed?.Invoke(response);
        }
        public CloseViewBehavior(bool prohibitCloseFromUI = false, Action<CloseResponse> viewClosedHandler = null)
        {
            ProhibitCloseFromUI = prohibitCloseFromUI;
            ViewClosed = viewClosedHandler;
        }
    }
}
