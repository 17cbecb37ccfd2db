/*
 * Moves keyboard focus into new content. The host itself cannot take focus. When its
 * PART_ContentPresenter receives a non-null DataContext, it queues a search at Loaded priority for
 * the first focusable tab-stop control inside the presenter and focuses it. Loaded priority lets
 * pending binding and render work run first.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Xceed.Wpf.AvalonDock.Controls;

namespace ZALDERIX.UX.Root.Invoices.Views
{
    [TemplatePart(Name = RootChildHost.PartContentPresenter, Type = typeof(ContentPresenter))]
    public sealed class RootChildHost : ContentControl
    {
        public const string PartContentPresenter = "PART_ContentPresenter";

        public RootChildHost()
        {
            this.Focusable = false;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // If the template lacks this part, no handler is attached and focus is never moved.
            if (this.GetTemplateChild(PartContentPresenter) is ContentPresenter presenter)
            {
                presenter.DataContextChanged += (sender, args) =>
                {
                    // Only a non-null DataContext triggers the search; clearing the content leaves
                    // focus alone.
                    if (args.NewValue != null)
                    {
                        this.Dispatcher.InvokeAsync(() =>
                        {
                            // Takes the first control that FindVisualChildren returns with both
                            // IsTabStop and Focusable set; if none matches, focus stays where it
                            // was.
                            var target = presenter.FindVisualChildren<Control>().FirstOrDefault(e => e.IsTabStop && e.Focusable);
                            if (target != null)
                            {
                                Keyboard.Focus(target);
                            }
                        }, DispatcherPriority.Loaded);
                    }
                };
            }
        }
    }
}
