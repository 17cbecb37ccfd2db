/*
 * Adapts WPF handlers to user interactions by binding a DependencyObject into a closure, so the
 * resulting Func needs only the request. The confirm-discard handler shows a modal Yes/No warning
 * box owned by that object's window.
 */
using System;
using Microsoft.Win32;
using System.Reactive;
using System.Windows;

namespace ZALDERIX.UX
{
    public abstract class WpfUserInteractionHandler<TRequest, TResponse> : IWpfUserInteractionHandler
    {
        public abstract TResponse Handle(DependencyObject dependencyObject, TRequest request);

        public Func<TRequest, TResponse> CreateHandlerFunc(DependencyObject dependencyObject)
        {
            return request => Handle(dependencyObject, request);
        }
        object IWpfUserInteractionHandler.CreateHandlerFunc(DependencyObject dependencyObject)
        {
            // Returns the same Func, typed as object, for callers that work through
            // IWpfUserInteractionHandler.
            return CreateHandlerFunc(dependencyObject);
        }
    }

    public sealed class QueryConfirmDiscardChangesUserInteractionHandler : WpfUserInteractionHandler<Unit, bool>
    {
        public override bool Handle(DependencyObject dependencyObject, Unit request)
        {
            // Button2 makes No the default, so pressing Enter keeps the edits. Only Yes returns
            // true.
            return System.Windows.Forms.MessageBox.Show(
                dependencyObject.GetWinformsIWin32Window(),
                "You have unsaved changes. Cancel anyway?",
                "Save Changes",
                System.Windows.Forms.MessageBoxButtons.YesNo,
                System.Windows.Forms.MessageBoxIcon.Warning,
                System.Windows.Forms.MessageBoxDefaultButton.Button2
            ) == System.Windows.Forms.DialogResult.Yes;
        }
    }
}
