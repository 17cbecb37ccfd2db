/*
 * Serves as the common base of all toolbar items: a content control with its own default style and
 * a Size that templates and selectors read to choose a tall or short layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZALDERIX.UX.ActionBar.Views
{
    public class ActionBarItem : ContentControl
    {
        #region Constructors

        static ActionBarItem()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ActionBarItem), new FrameworkPropertyMetadata(typeof(ActionBarItem)));
        }

        public ActionBarItem()
        {
            // The item is not a focus stop itself, so keyboard focus goes to focusable parts
            // inside its template.
            Focusable = false;
        }

        #endregion

        #region Properties

        /// <summary>
        /// No default metadata is given, so Size starts as the default value of ActionBarSize.
        /// </summary>
        public static readonly DependencyProperty SizeProperty = DependencyProperty.Register("Size", typeof(ActionBarSize), typeof(ActionBarItem));

        public ActionBarSize Size
        {
            get { return (ActionBarSize)GetValue(SizeProperty); }
            set { SetValue(SizeProperty, value); }
        }

        #endregion Properties
    }
}
