/*
 * Defines a WPF control that holds the header fields of a printed ledger page: form identity,
 * federal flag, page position, reporting period and user name. Each value lives in a dependency
 * property registered once in the static constructor. Each CLR property only forwards to GetValue
 * or SetValue, so templates, styles and bindings all see the same value. How the header looks
 * comes entirely from the default style keyed to this type.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ZALDERIX.ReportGen.Controls
{
    /// <summary>
    /// Represents a ledger header business control in ZALDERIX.
    /// </summary>
    /// <seealso cref="System.Windows.Controls.Control" />
    public class LedgerHeader : Control
    {
        #region Dependency Properties

        /// <summary>
        /// The form identifier dependency property
        /// </summary>
        public static readonly DependencyProperty FormIdProperty;

        /// <summary>
        /// The form name dependency property
        /// </summary>
        public static readonly DependencyProperty FormNameProperty;

        /// <summary>
        /// The dependency property for whether the ledger is dealing with federal data.
        /// </summary>
        public static readonly DependencyProperty IsFederalProperty;

        /// <summary>
        /// The dependency property describing the current page number.
        /// </summary>
        public static readonly DependencyProperty CurrentPageNumberProperty;

        /// <summary>
        /// The dependency property describing the total number of pages.
        /// </summary>
        public static readonly DependencyProperty TotalPageCountProperty;

        /// <summary>
        /// The dependency property describing the ledger period start date.
        /// </summary>
        public static readonly DependencyProperty PeriodStartProperty;

        /// <summary>
        /// The dependency property describing the ledger period end date.
        /// </summary>
        public static readonly DependencyProperty PeriodEndProperty;

        /// <summary>
        /// The dependency property describing the report user.
        /// </summary>
        public static readonly DependencyProperty UserNameProperty;

        // Static initializer for the dependency properties.

        /// <summary>
        /// Initializes static properties on the <see cref="LedgerHeader"/> class.
        /// </summary>
        static LedgerHeader()
        {
            // These are registered without metadata, so an unset property reads as its type's
            // default: null for FormId, FormName, PeriodEnd and UserName, false for IsFederal, 0
            // for both page numbers and DateTime.MinValue for PeriodStart. The nameof names must
            // keep matching the wrapper properties, because XAML and bindings find a property by
            // its registered name and then call GetValue and SetValue directly, skipping the
            // wrappers.
            FormIdProperty = DependencyProperty.Register(nameof(FormId), typeof(object), typeof(LedgerHeader));
            FormNameProperty = DependencyProperty.Register(nameof(FormName), typeof(string), typeof(LedgerHeader));
            IsFederalProperty = DependencyProperty.Register(nameof(IsFederal), typeof(bool), typeof(LedgerHeader));
            // No validation or coercion callback is given, so any int is stored as passed, and
            // CurrentPageNumber is not tied to TotalPageCount here.
            CurrentPageNumberProperty = DependencyProperty.Register(nameof(CurrentPageNumber), typeof(int), typeof(LedgerHeader));
            TotalPageCountProperty = DependencyProperty.Register(nameof(TotalPageCount), typeof(int), typeof(LedgerHeader));
            PeriodStartProperty = DependencyProperty.Register(nameof(PeriodStart), typeof(DateTime), typeof(LedgerHeader));
            // PeriodEnd is registered as DateTime? so it can hold null, while PeriodStart is a
            // plain DateTime; setting a value of any other type makes SetValue throw.
            PeriodEndProperty = DependencyProperty.Register(nameof(PeriodEnd), typeof(DateTime?), typeof(LedgerHeader));
            UserNameProperty = DependencyProperty.Register(nameof(UserName), typeof(string), typeof(LedgerHeader));

            // Makes WPF look up the style keyed to typeof(LedgerHeader) in the theme resources and
            // use it as this control's default style and template.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LedgerHeader), new FrameworkPropertyMetadata(typeof(LedgerHeader)));
        }

        #endregion

        #region Basic Properties

        /// <summary>
        /// Gets or sets the form version Id.
        /// </summary>
        public object FormId
        {
            // Stored as object, so any value can be set, boxed if it is a value type, and readers
            // must know which type they get back.
            get { return GetValue(FormIdProperty); }
            set { SetValue(FormIdProperty, value); }
        }

        /// <summary>
        /// Gets or sets the name of the form.
        /// </summary>
        public string FormName
        {
            get { return (string)GetValue(FormNameProperty); }
            set { SetValue(FormNameProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the ledger deals with federal data.
        /// </summary>
        public bool IsFederal
        {
            // The unboxing cast works even before a value is set, because an unset bool property
            // returns false, never null.
            get { return (bool)GetValue(IsFederalProperty); }
            set { SetValue(IsFederalProperty, value); }
        }

        /// <summary>
        /// Gets or sets the current page number.
        /// </summary>
        public int CurrentPageNumber
        {
            get { return (int)GetValue(CurrentPageNumberProperty); }
            set { SetValue(CurrentPageNumberProperty, value); }
        }

        /// <summary>
        /// Gets or sets the total number of pages.
        /// </summary>
        public int TotalPageCount
        {
            get { return (int)GetValue(TotalPageCountProperty); }
            set { SetValue(TotalPageCountProperty, value); }
        }

        /// <summary>
        /// Gets or sets the ledger period start date.
        /// </summary>
        public DateTime PeriodStart
        {
            // An unset start date reads back as DateTime.MinValue rather than as a missing value.
            get { return (DateTime)GetValue(PeriodStartProperty); }
            set { SetValue(PeriodStartProperty, value); }
        }

        /// <summary>
        /// Gets or sets the ledger period end date.
        /// </summary>
        public DateTime? PeriodEnd
        {
            // Cast to DateTime?, so an unset or cleared end date reads back as null.
            get { return (DateTime?)GetValue(PeriodEndProperty); }
            set { SetValue(PeriodEndProperty, value); }
        }

        /// <summary>
        /// Gets or sets the user name of the reporter.
        /// </summary>
        public string UserName
        {
            get { return (string)GetValue(UserNameProperty); }
            set { SetValue(UserNameProperty, value); }
        }
        #endregion
    }
}
