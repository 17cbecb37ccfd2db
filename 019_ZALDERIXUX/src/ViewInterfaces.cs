/*
 * Declares the small contracts that views and view models share: closing a view through an
 * assignable callback, setting and removing a dialog handler, building a handler from a WPF
 * element, suspending a Windows Forms child, async initialization, and change tracking. Only
 * signatures live here, so each implementing type decides the behaviour.
 */
using System;
using System.Reactive;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;

namespace ZALDERIX.UX
{
    public interface ICloseView
    {
        /// <summary>
        /// Both get and set are public, so one side can assign the close action and the other side
        /// can invoke it without knowing the view type.
        /// </summary>
        Action CloseView { get; set; }
    }

    public interface IUserInteraction
    {
        void UITrySetShowDialogHandler(object handler);

        void UITryRemoveShowDialogHandler(object oldHandlerReference);
    }

    public interface IWpfUserInteractionHandler
    {

        object CreateHandlerFunc(DependencyObject dependencyObject);

    }

    public enum SuspendResult { DoNotSuspend, Suspend, Close }

    public interface IMainFrameChild
    {
        Form GetForm();
        SuspendResult Suspend( );
    }

    public interface IRequiresInitialization
    {
        Task InitializeAsync();
        bool IsInitialized { get; }
    }

    public interface ITracksChanges
    {
        ChangeTracker ChangeTracker { get; }
    }


    public interface IHasChanges
    {
        IReadOnlyValueObservable<bool> HasChanges { get; }
        void ResetValue();
        void UpdateOriginalValue();
    }

    public interface IHasCloseViewBehavior
    {
        CloseViewBehavior CloseViewBehavior { get; }
    }
}
