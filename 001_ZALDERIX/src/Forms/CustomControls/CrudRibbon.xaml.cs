/*
 * Presents four action buttons as a ribbon and relays each click as a plain .NET event raised with
 * the ribbon as sender. Two boolean dependency properties, HasSelection and HasDuplicateButton,
 * let a host set or bind state on the ribbon.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ZALDERIX.UX.Controls;

namespace ZALDERIX.Forms.CustomControls {
    /// <summary>
    /// Interaction logic for CrudRibbon.xaml
    /// </summary>
    public partial class CrudRibbon : UserControl {
        public CrudRibbon() {
            InitializeComponent();
        }

        /// <summary>
        /// Registered without metadata, so the value stays false until a host sets or binds it.
        /// </summary>
        public static DependencyProperty HasSelectionProperty = DependencyProperty.Register("HasSelection", typeof(bool), typeof(CrudRibbon));
        public bool HasSelection {
            get { return (bool)this.GetValue(HasSelectionProperty); }
            set { this.SetValue(HasSelectionProperty, value); }
        }

        public static DependencyProperty HasDuplicateButtonProperty = DependencyProperty.Register("HasDuplicateButton", typeof(bool), typeof(CrudRibbon));
        public bool HasDuplicateButton {
            get { return (bool)this.GetValue(HasDuplicateButtonProperty); }
            set { this.SetValue(HasDuplicateButtonProperty, value); }
        }

        public event EventHandler OnAddClick;
        /// <summary>
        /// Wired as a click handler, it re-raises the click as OnAddClick with empty arguments, so
        /// subscribers never see the inner button or its routed arguments. The null-conditional
        /// call skips raising when nothing is subscribed.
        /// </summary>
        private void AddClick(object sender, RoutedEventArgs e) {
            OnAddClick?.Invoke(this, new EventArgs());
        }

        public event EventHandler OnDuplicateClick;
        private void DuplicateClick(object sender, RoutedEventArgs e) {
            OnDuplicateClick?.Invoke(this, new EventArgs());
        }

        public event EventHandler OnEditClick;
        private void EditClick(object sender, RoutedEventArgs e) {
            OnEditClick?.Invoke(this, new EventArgs());
        }

        public event EventHandler OnDeleteClick;
        /// <summary>
        /// Follows the same relay pattern as the other three handlers.
        /// </summary>
        private void DeleteClick(object sender, RoutedEventArgs e) {
            OnDeleteClick?.Invoke(this, new EventArgs());
        }
    }
}
