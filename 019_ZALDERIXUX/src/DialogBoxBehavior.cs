/*
 * Turns a view managed by CloseViewBehavior into a dialog that yields one optional response.
 * CommitResponseAndClose stores the response and asks the view to close. Whenever the view reports
 * that it closed, the current Response is pushed to ResponseCommitted.
 */
using System;
using System.Reactive.Subjects;

namespace ZALDERIX.UX
{
    public sealed class DialogBoxBehavior<TResponse>
    {
        private readonly CloseViewBehavior _closeViewBehavior;
        private readonly Subject<DynamicData.Kernel.Optional<TResponse>> _responseCommittedSubject = new();

        public IObservable<DynamicData.Kernel.Optional<TResponse>> ResponseCommitted => _responseCommittedSubject;
        public DynamicData.Kernel.Optional<TResponse> Response { get; set; }

        public DialogBoxBehavior(CloseViewBehavior closeViewBehavior, Func<DynamicData.Kernel.Optional<TResponse>> onClosedRudely = null)
        {
            _closeViewBehavior = closeViewBehavior;
            _closeViewBehavior.ViewClosed += closeResponse =>
            {
                if (closeResponse.ClosedRudely is true)
                {
                    // A rude close replaces any stored response with the result of onClosedRudely,
                    // or with a default Optional when no callback was given.
                    Response = onClosedRudely is not null ? onClosedRudely() : default;
                }
                if (closeResponse.ViewClosed is true)
                {
                    _responseCommittedSubject.OnNext(Response);
                }
            };
        }

        public void CommitResponseAndClose(TResponse response)
        {
            Response = response;
            _closeViewBehavior.ViewModelTryPerformClose();
        }
    }
}
