/*
 * Wraps one element for a UXHelpTargetCollection. The element gets registered with the owner
 * whenever both are present: in SetOwner if Element was already set, or in the change callback if
 * Element is set after the owner. An owner can be assigned only once.
 */
using System;
using System.Windows;

namespace ZALDERIX.UX.Controls
{
    public sealed class UXHelpTarget : DependencyObject
    {
        public static readonly DependencyProperty ElementProperty = DependencyProperty.Register(nameof(Element),
            typeof(UIElement), typeof(UXHelpTarget), new PropertyMetadata(ElementPropertyChanged));

        private UXHelpTargetCollection _owner;

        private static void ElementPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var target = (UXHelpTarget)d;
            // Before an owner exists, _owner is null and TryRegisterTarget returns without doing
            // anything; SetOwner registers the element later.
            TryRegisterTarget(target._owner, e.NewValue as UIElement);
        }

        public UIElement Element
        {
            get => (UIElement)GetValue(ElementProperty);
            set => SetValue(ElementProperty, value);
        }

        public void SetOwner(UXHelpTargetCollection owner)
        {
            if (_owner != null)
            {
                throw new InvalidOperationException("Target already has an owner.");
            }
            // A second owner or a null owner throws, so an item can belong to at most one
            // collection.
            _owner = owner ?? throw new ArgumentNullException(nameof(owner));

            TryRegisterTarget(_owner, Element);
        }

        private static void TryRegisterTarget(UXHelpTargetCollection owner, UIElement element)
        {
            if (owner == null || element == null)
            {
                return;
            }

            owner.TryRegisterTarget(element);
        }
    }
}
