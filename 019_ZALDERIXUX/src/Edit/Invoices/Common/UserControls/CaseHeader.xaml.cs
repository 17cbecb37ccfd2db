/*
 * A user control for a case caption: a case number and either plaintiff and defendant names or an
 * "in re" text. It also has two flags, one that allows in-re mode and one that turns it on. All
 * six properties bind two-way by default, so a plain binding writes edits back without
 * Mode=TwoWay. ToggleInReCommand is one static routed command shared by every instance. Each
 * instance handles it through its own CommandBinding, so a gesture raised inside a control toggles
 * only that control. The handler does nothing while EnableInRe is false. Otherwise it flips IsInRe
 * and moves focus, so typing does not stay in a box that the mode switch just made irrelevant.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ZALDERIX.UX.Edit.Invoices.Common.UserControls;

public partial class CaseHeader : UserControl
{
    /// <summary>
    /// Static so XAML and key bindings can refer to it without an instance.
    /// </summary>
    public static readonly RoutedCommand ToggleInReCommand = new();

    public static DependencyProperty CaseNumberProperty = DependencyProperty.Register(
        nameof(CaseNumber), typeof(string), typeof(CaseHeader),
        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

    public static DependencyProperty EnableInReProperty = DependencyProperty.Register(
        nameof(EnableInRe), typeof(bool), typeof(CaseHeader),
        new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

    public static DependencyProperty IsInReProperty = DependencyProperty.Register(
        nameof(IsInRe), typeof(bool), typeof(CaseHeader),
        new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

    public static DependencyProperty PlaintiffProperty = DependencyProperty.Register(nameof(Plaintiff),
        typeof(string), typeof(CaseHeader),
        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

    public static DependencyProperty DefendantProperty = DependencyProperty.Register(nameof(Defendant),
        typeof(string), typeof(CaseHeader),
        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

    public static DependencyProperty InReTextProperty = DependencyProperty.Register(nameof(InReText),
        typeof(string), typeof(CaseHeader),
        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

    public string CaseNumber
    {
        get => (string)GetValue(CaseNumberProperty);
        set => SetValue(CaseNumberProperty, value);
    }

    public bool EnableInRe
    {
        get => (bool)GetValue(EnableInReProperty);
        set => SetValue(EnableInReProperty, value);
    }

    public bool IsInRe
    {
        get => (bool)GetValue(IsInReProperty);
        set => SetValue(IsInReProperty, value);
    }

    public string Plaintiff
    {
        get => (string)GetValue(PlaintiffProperty);
        set => SetValue(PlaintiffProperty, value);
    }

    public string Defendant
    {
        get => (string)GetValue(DefendantProperty);
        set => SetValue(DefendantProperty, value);
    }

    public string InReText
    {
        get => (string)GetValue(InReTextProperty);
        set => SetValue(InReTextProperty, value);
    }

    public CaseHeader()
    {
        InitializeComponent();

        // Binding on the control itself means the command is handled when it is routed from any
        // element inside it.
        CommandBindings.Add(new CommandBinding(ToggleInReCommand, ExecutedToggleInReCommand));
    }

    private void ExecutedToggleInReCommand(object sender, ExecutedRoutedEventArgs args)
    {
        // While in-re is disabled, both the flag and the focus stay as they are.
        if (!EnableInRe)
            return;

        // IsInRe is set before focus moves, so the branch below sees the new mode.
        IsInRe = !IsInRe;

        if (IsInRe)
        {
            // Move focus to the in re text box when a party name is being edited.
            if (plaintiffTextBox.IsFocused || defendantTextBox.IsFocused)
            {
                inReTextBox.Focus();
            }
        }
        else
        {
            // Focus plaintiff.
            if (inReTextBox.IsFocused)
                plaintiffTextBox.Focus();
        }
    }
}
