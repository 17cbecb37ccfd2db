/*
 * Code-behind for a WPF user control that declares four boolean dependency properties, each
 * registered on this control type with a default of true. The CLR properties only forward to
 * GetValue and SetValue on their static fields, so values from XAML, styles and bindings share one
 * property store. The constructor loads the markup.
 */
using System.Windows;
using System.Windows.Controls;
using CheckBox = System.Windows.Controls.CheckBox;
using DependencyProperty = System.Windows.DependencyProperty;
using RadioButton = System.Windows.Controls.RadioButton;

namespace ZALDERIX.UX.Print.RangeSelector.Views;

/// <summary>
/// Interaction logic for RangeSelector.xaml
/// </summary>
public partial class RangeSelector : UserControl
{
    /// <summary>
    /// WPF bindings write through SetValue directly and skip this wrapper, so setter logic added
    /// here would not run for them.
    /// </summary>
    public bool CanSelectQuarter
    {
        get => (bool)GetValue(CanSelectQuarterProperty);
        set => SetValue(CanSelectQuarterProperty, value);
    }

    /// <summary>
    /// Until a local, style or binding value is set, GetValue returns this true default.
    /// </summary>
    public static readonly DependencyProperty CanSelectQuarterProperty = 
        DependencyProperty.Register(nameof(CanSelectQuarter), typeof(bool), typeof(RangeSelector), new PropertyMetadata(true));

    public bool CanSelectMonth
    {
        get => (bool)GetValue(CanSelectMonthProperty);
        set => SetValue(CanSelectMonthProperty, value);
    }

    public static readonly DependencyProperty CanSelectMonthProperty =
        DependencyProperty.Register(nameof(CanSelectMonth), typeof(bool), typeof(RangeSelector), new PropertyMetadata(true));

    public bool CanSelectYear
    {
        get => (bool)GetValue(CanSelectYearProperty);
        set => SetValue(CanSelectYearProperty, value);
    }

    public static readonly DependencyProperty CanSelectYearProperty =
        DependencyProperty.Register(nameof(CanSelectYear), typeof(bool), typeof(RangeSelector), new PropertyMetadata(true));

    public bool CanSelectCustom
    {
        get => (bool)GetValue(CanSelectCustomProperty);
        set => SetValue(CanSelectCustomProperty, value);
    }

    public static readonly DependencyProperty CanSelectCustomProperty =
        DependencyProperty.Register(nameof(CanSelectCustom), typeof(bool), typeof(RangeSelector), new PropertyMetadata(true));

    public RangeSelector()
    {
        InitializeComponent();
    }
}
