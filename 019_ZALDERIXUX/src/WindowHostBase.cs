/*
 * A window that shows a view as its content, with a title, sized to the content (or to a given
 * width). Its data context flows to the view, and as a UXWindow it closes on the view model's
 * request.
 */
using System.Windows;

namespace ZALDERIX.UX
{
    public class WindowHostBase : Controls.UXWindow
    {
        public WindowHostBase(FrameworkElement content, string title)
        {
            Content = content;
            Title = title;
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            ShowInTaskbar = false;
        }

        public WindowHostBase(FrameworkElement content, string title, double width)
            : this(content, title)
        {
            Width = width;
            SizeToContent = SizeToContent.Height;
        }
    }
}
