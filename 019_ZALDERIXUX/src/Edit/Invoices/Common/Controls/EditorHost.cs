/*
 * A headered content control with one extra Toolbar slot that can hold any object, registered
 * through DependencyPropertyEx.
 */
using System.Windows;
using System.Windows.Controls;
using ToolUtil;

namespace ZALDERIX.UX.Edit.Invoices.Common.Controls;

public sealed class EditorHost : HeaderedContentControl
{
    public static DependencyProperty ToolbarProperty = DependencyPropertyEx.RegisterProperty<EditorHost, object>(nameof(Toolbar));

    public object Toolbar
    {
        get => GetValue(ToolbarProperty);
        set => SetValue(ToolbarProperty, value);
    }
}
