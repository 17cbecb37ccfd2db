/*
 * Lookless WPF control that exposes a description, an integer progress and an indeterminate flag
 * as dependency properties, so a template or style can bind them to display one clean-up step.
 */
using System.Windows;
using System.Windows.Controls;


namespace ZALDERIX.UX.CloseCleanUp.Views;

public sealed class Activity : Control
{
    public static readonly DependencyProperty DescriptionProperty =
        DependencyProperty.Register("Description", typeof(string), typeof(Activity));

    public static readonly DependencyProperty ProgressProperty =
        DependencyProperty.Register("Progress", typeof(int), typeof(Activity));

    public static readonly DependencyProperty IsIndeterminateProperty =
        DependencyProperty.Register("IsIndeterminate", typeof(bool), typeof(Activity));

    public Activity()
    {
        // Kept out of keyboard focus because it only displays status.
        Focusable = false;
    }

    public string Description
    {
        get => (string)GetValue(DescriptionProperty);
        set => SetValue(DescriptionProperty, value);
    }

    public int Progress
    {
        get => (int)GetValue(ProgressProperty);
        set => SetValue(ProgressProperty, value);
    }

    public bool IsIndeterminate
    {
        get => (bool)GetValue(IsIndeterminateProperty);
        set => SetValue(IsIndeterminateProperty, value);
    }
}
