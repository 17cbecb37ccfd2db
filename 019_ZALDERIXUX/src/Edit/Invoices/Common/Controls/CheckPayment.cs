/*
 * A content control that holds five settings for a check-payment editor: whether quick insert is
 * shown, the quick-insert value, its tooltip and key, and whether a check number is present. None
 * of the registrations pass metadata, so each property starts at its type's default: false, null,
 * null, Key.None and false. The class only stores these values and has no change callbacks, so
 * anything that reacts to them must bind to them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ZALDERIX.UX.Edit.Invoices.Common.Controls;

public sealed class CheckPayment : ContentControl
{
    public static readonly DependencyProperty ShowQuickInsertProperty =
        DependencyProperty.Register(nameof(ShowQuickInsert), typeof(bool), typeof(CheckPayment));

    /// <summary>
    /// Nullable, so "no quick-insert amount" is null and is distinct from zero.
    /// </summary>
    public static readonly DependencyProperty QuickInsertValueProperty =
        DependencyProperty.Register(nameof(QuickInsertValue), typeof(decimal?), typeof(CheckPayment));

    public static readonly DependencyProperty QuickInsertTooltipProperty =
        DependencyProperty.Register(nameof(QuickInsertTooltip), typeof(object), typeof(CheckPayment));

    /// <summary>
    /// Not set, this is Key.None, the enum's zero member.
    /// </summary>
    public static readonly DependencyProperty QuickInsertKeyProperty =
        DependencyProperty.Register(nameof(QuickInsertKey), typeof(Key), typeof(CheckPayment));

    public static readonly DependencyProperty HasCheckNumberProperty =
        DependencyProperty.Register(nameof(HasCheckNumber), typeof(bool), typeof(CheckPayment));

    public bool ShowQuickInsert
    {
        get => (bool)GetValue(ShowQuickInsertProperty);
        set => SetValue(ShowQuickInsertProperty, value);
    }

    public decimal? QuickInsertValue
    {
        get => (decimal?)GetValue(QuickInsertValueProperty);
        set => SetValue(QuickInsertValueProperty, value);
    }

    public object QuickInsertTooltip
    {
        get => GetValue(QuickInsertTooltipProperty);
        set => SetValue(QuickInsertTooltipProperty, value);
    }

    public Key QuickInsertKey
    {
        get => (Key)GetValue(QuickInsertKeyProperty);
        set => SetValue(QuickInsertKeyProperty, value);
    }

    public bool HasCheckNumber
    {
        get => (bool)GetValue(HasCheckNumberProperty);
        set => SetValue(HasCheckNumberProperty, value);
    }
}
