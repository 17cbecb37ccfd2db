using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZALDERIX.UX;

namespace ZALDERIX.Forms
{
    /// <summary>
    /// Manages MDI children for the main frame.
    /// </summary>
    public sealed class MdiChildManager
    {
        /// <summary>
        /// Dictionary of all open MDI children, indexed by the type of their form.
        /// </summary>
        private Dictionary<Type, IMainFrameChild> Children { get; }

        /// <summary>
        /// List of MDI children sorted by most recently focused.
        /// </summary>
        private List<IMainFrameChild> ChildFocusStack { get; }

        /// <summary>
        /// Currently-focused child based on most recent focus event.
        /// </summary>
        public IMainFrameChild CurrentChild => ChildFocusStack.LastOrDefault();

        /// <summary>
        /// MDI parent form.
        /// </summary>
        private Form MdiParentForm { get; }

        /// <summary>
        /// Init.
        /// </summary>
        /// <param name="mdiParentForm">Parent form</param>
        public MdiChildManager(Form mdiParentForm)
        {
            MdiParentForm = mdiParentForm ?? throw new ArgumentNullException(nameof(mdiParentForm));
            Children = new Dictionary<Type, IMainFrameChild>();
            ChildFocusStack = new List<IMainFrameChild>();
        }

        /// <summary>
        /// Switch to or create the specified child window.
        /// </summary>
        /// <typeparam name="T">Type of child window</typeparam>
        /// <param name="childBuilder">Function that returns a new instance of this window</param>
        /// <exception cref="ArgumentNullException">If childBuilder is null</exception>
        public void Show<T> (Func<T> childBuilder) where T : IMainFrameChild
            => Show(childBuilder, () => { });

        /// <summary>
        /// Switch to or create the specified child window.
        /// </summary>
        /// <typeparam name="T">Type of child window</typeparam>
        /// <param name="childBuilder">Function that returns a new instance of this window</param>
        /// <param name="onClose">Action to execute when the child closes</param>
        /// <exception cref="ArgumentNullException">If childBuilder or onClose is null</exception>
        public void Show<T>(Func<T> childBuilder, Action onClose) where T : IMainFrameChild
        {
            if (childBuilder is null)
            {
                throw new ArgumentNullException(nameof(childBuilder));
            }
            if (onClose is null)
            {
                throw new ArgumentNullException(nameof(onClose));
            }

            if (CurrentChild is T)
            {
                return;
            }

            var suspendAction = CurrentChild?.Suspend();
            var form = CurrentChild?.GetForm();
            switch (suspendAction)
            {
                case SuspendResult.DoNotSuspend:
                    return;
                case SuspendResult.Suspend:
                    HideForm(form); // Pause process
                    break;
                case SuspendResult.Close:
                    form.Close();   // Terminate process
                    break;
            }

            if (!(CurrentChild is null))
            {
                HideForm(CurrentChild.GetForm());
            }

            if (Children.TryGetValue(typeof(T), out var child))
            {
                // Re-open suspended process
                UnhideForm(child.GetForm());

                // Update focus stack

                // We don't want more than one reference to this focused window
                ChildFocusStack.Remove(child);

                ChildFocusStack.Add(child);
            }
            else
            {
                // Start new process
                var newForm = childBuilder();
                var newWinform = newForm.GetForm();
                // Clean up when form is closed
                newWinform.FormClosed += RemoveChildOnCloseHandler;

                // Execute onClose action in client
                newWinform.FormClosed += (sender, args) => onClose();

                newWinform.MdiParent = MdiParentForm;

                newWinform.ControlBox = false;

                // Some MDI magic
                newWinform.WindowState = FormWindowState.Minimized;
                newWinform.Show();

                newWinform.WindowState = FormWindowState.Maximized;

                Children.Add(typeof(T), newForm);

                // New forms are always the most recently focused (and obviously the only current window)
                ChildFocusStack.Add(newForm);
            }
        }

        private void RemoveChildOnCloseHandler (object sender, FormClosedEventArgs args)
        {
            Remove((IMainFrameChild)sender);
        }

        /// <summary>
        /// Close all child windows.
        /// </summary>
        public void CloseAll()
        {
            foreach (var child in Children)
            {
                child.Value.GetForm().FormClosed -= RemoveChildOnCloseHandler;
                child.Value.GetForm().Close();
            }

            Children.Clear();
            ChildFocusStack.Clear();
        }

        /// <summary>
        /// Respond when a child window has closed.
        /// </summary>
        /// <param name="child"></param>
        private void Remove(IMainFrameChild child)
        {
            if (child is null)
            {
                throw new ArgumentNullException(nameof(child));
            }
            Children.Where(kv => ReferenceEquals(kv.Value, child)).Select(kv => kv.Key).ToList().ForEach(key => Children.Remove(key));

            // Update the focus stack
            ChildFocusStack.Remove(child);

            if (!(CurrentChild is null))
            {
                UnhideForm(CurrentChild.GetForm());
            }
        }

        /// <summary>
        /// Hide a form from being shown while allowing it to continue to execute. Required because
        /// MdiParent.LayoutMdi(ArrangeIcons) throws exceptions when minimized windows are present.
        /// </summary>
        /// <param name="form"></param>
        private static void HideForm(Form form)
        {
            form.Visible = false;
            form.WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// Unhide a form that was hidden with HideForm.
        /// </summary>
        /// <param name="form"></param>
        private static void UnhideForm(Form form)
        {
            form.WindowState = FormWindowState.Maximized;
            form.Visible = true;
        }
    }
}
