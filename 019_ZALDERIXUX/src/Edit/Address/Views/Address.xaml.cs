/*
 * A WPF user control that loads its markup in the constructor and exposes one string dependency
 * property that styles, bindings or XAML can set.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;

namespace ZALDERIX.UX.Edit.Address.Views;

public partial class Address : UserControl
{
    /// <summary>
    /// Registered without metadata, so the value stays null until set.
    /// </summary>
    public static readonly DependencyProperty PromptSizeGroupProperty = DependencyProperty.Register(nameof(PromptSizeGroup), typeof(string), typeof(Address));
    
    public string PromptSizeGroup
    {
        get { return (string)GetValue(PromptSizeGroupProperty); }
        set { SetValue(PromptSizeGroupProperty, value); }
    }

    public Address() => InitializeComponent();
}
