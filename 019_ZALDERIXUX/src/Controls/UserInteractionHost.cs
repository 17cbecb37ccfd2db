/*
 * Connects an IUserInteraction to a show-dialog handler built from HandlerType. Whenever
 * UserInteraction is an IUserInteraction and HandlerType is set, SetHandlerRegistration creates
 * the handler object, builds a func bound to this host, stores it in the read-only HandlerFunc,
 * and sets it on the interaction. HandlerFunc is the value later passed to
 * UITryRemoveShowDialogHandler. Unloading removes the func and clears HandlerFunc, and loading
 * again rebuilds it from the current properties.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ZALDERIX.UX.Controls
{
    /// <summary>
    /// A host that attaches a show-dialog handler of the given <see cref="HandlerType"/> to an
    /// <see cref="IUserInteraction"/>, to be used from xaml.
    /// </summary>
    public sealed class UserInteractionHost : Control
    {
        public static DependencyProperty UserInteractionProperty = DependencyProperty.Register(nameof(UserInteraction),
            typeof(object), typeof(UserInteractionHost), new FrameworkPropertyMetadata(UserInteractionChangedCallback));

        private static void UserInteractionChangedCallback(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            // The old value is removed using whatever func HandlerFunc still holds. The cast
            // requires any non-null old value to be an IUserInteraction.
            if (e.OldValue != null)
            {
                ((IUserInteraction)e.OldValue).UITryRemoveShowDialogHandler(d.GetValue(HandlerFuncProperty));
            }

            if (e.NewValue is IUserInteraction ui)
            {
                var type = d.GetValue(HandlerTypeProperty) as Type;
                if (type != null)
                {
                    SetHandlerRegistration(d, ui, type);
                    return;
                }
            }

            // Reached when the new value is null, not an IUserInteraction, or HandlerType is
            // unset, so no stale func is kept.
            d.SetValue(HandlerFuncPropertyKey, null);
        }

        public object UserInteraction
        {
            get => GetValue(UserInteractionProperty);
            set => SetValue(UserInteractionProperty, value);
        }

        private static void HandlerTypeChangedCallback(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            // Without an interaction this callback does nothing; registration then happens when
            // UserInteraction is set, or on Loaded.
            if (d.GetValue(UserInteractionProperty) is IUserInteraction ui)
            {
                // Setting HandlerType to null removes the current func from the interaction and
                // clears it.
                if (e.NewValue == null)
                {
                    ui.UITryRemoveShowDialogHandler(d.GetValue(HandlerFuncProperty));
                    d.SetValue(HandlerFuncPropertyKey, null);
                    return;
                }

                if (e.NewValue is Type type)
                {
                    SetHandlerRegistration(d, ui, type);
                    return;
                }
            }
        }

        public static readonly DependencyProperty HandlerTypeProperty = DependencyProperty.Register(nameof(HandlerType),
            typeof(Type), typeof(UserInteractionHost),
            new FrameworkPropertyMetadata(HandlerTypeChangedCallback));

        public Type HandlerType
        {
            get => (Type)GetValue(HandlerTypeProperty);
            set => SetValue(HandlerTypeProperty, value);
        }

        private static readonly DependencyPropertyKey HandlerFuncPropertyKey =
            DependencyProperty.RegisterReadOnly(nameof(HandlerFunc), typeof(object), typeof(UserInteractionHost),
                new FrameworkPropertyMetadata());

        /// <summary>
        /// The public read-only identifier; only this class holds the key that can write the value.
        /// </summary>
        public static readonly DependencyProperty HandlerFuncProperty = HandlerFuncPropertyKey.DependencyProperty;

        public object HandlerFunc
        {
            get => GetValue(HandlerFuncProperty);
            private set => SetValue(HandlerFuncPropertyKey, value);
        }

        private static void SetHandlerRegistration(DependencyObject d, IUserInteraction ui, Type handlerType)
        {
            // The type needs a public parameterless constructor and must implement
            // IWpfUserInteractionHandler, or this line throws.
            var handler = (IWpfUserInteractionHandler)Activator.CreateInstance(handlerType);
            var func = handler.CreateHandlerFunc(d);
            // Stored before it is handed to the interaction, so a later remove can find it.
            d.SetValue(HandlerFuncPropertyKey, func);
            ui.UITrySetShowDialogHandler(func);
        }

        public UserInteractionHost()
        {
            Focusable = false;
            IsTabStop = false;
            Unloaded += UnloadedHandler;
            Loaded += LoadedHandler;
        }

        private void UnloadedHandler(object sender, RoutedEventArgs e)
        {
            var host = (UserInteractionHost)sender;
            if (host.UserInteraction is IUserInteraction ui)
            {
                ui.UITryRemoveShowDialogHandler(host.HandlerFunc);
            }
            host.HandlerFunc = null;
        }

        private void LoadedHandler(object sender, RoutedEventArgs e)
        {
            var host = (UserInteractionHost)sender;
            // The null check prevents a second registration when the property callbacks have
            // already registered before Loaded fires.
            if (host.HandlerFunc == null && host.HandlerType != null && host.UserInteraction is IUserInteraction ui)
            {
                SetHandlerRegistration(host, ui, host.HandlerType);
            }
        }
    }
}
