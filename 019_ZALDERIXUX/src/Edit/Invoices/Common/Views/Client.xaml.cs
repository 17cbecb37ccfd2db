/*
 * Code-behind for a client picker control that waits until its ClientViewModel is attached, then
 * hands it two callbacks: one opens a dialog hosting a BrowseClients view, the other closes that
 * dialog.
 */
using System;
using System.Windows.Controls;
using ZALDERIX.UX.Browse.Clients.ViewModels;
using ZALDERIX.UX.Browse.Clients.Views;
using ZALDERIX.UX.Edit.Invoices.Common.ViewModels;

namespace ZALDERIX.UX.Edit.Invoices.Common.Views {
    /// <summary>
    /// Interaction logic for Client.xaml
    /// </summary>
    public partial class Client : UserControl {
        /// <summary>
        /// Holds the most recently opened selector window; CloseClientSelector depends on an
        /// earlier OpenClientSelector having set it.
        /// </summary>
        WindowHostBase BrowseClientsWindow { get; set; }

        public Client() {
            InitializeComponent();

            this.AttachViewModel<ClientViewModel>(vm => {
                vm.Initialize(
                    bcvm => OpenClientSelector(bcvm),
                    () => CloseClientSelector()
                );
            });
        }

        void OpenClientSelector(BrowseClientsViewModel vm) {
            if(vm is null) throw new ArgumentNullException(nameof(vm));

            var view = new BrowseClients { DataContext = vm };
            // Each open replaces the stored window with a new one titled "Select Client".
            BrowseClientsWindow = new WindowHostBase(view, "Select Client");
            BrowseClientsWindow.ShowDialog(this);
        }

        void CloseClientSelector() {
            BrowseClientsWindow.Close();
        }
    }
}
