/*
 * MainFrame's Firms and Clients items: the firm list and the client list in MDI children; and the
 * Tools items that export the client list to a file, or import one, through ClientShareService.
 */
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Extensions.DependencyInjection;
using ZALDERIX.Data.ClientShare;
using ZALDERIX.UX.Browse.Clients.ViewModels;
using ZALDERIX.UX.Browse.Clients.Views;
using ZALDERIX.UX.Browse.Firms.ViewModels;
using ZALDERIX.UX.Browse.Firms.Views;

namespace ZALDERIX.Forms
{
    public sealed partial class MainFrame
    {
        /// <summary>
        /// Opens the firm and client lists, and moves the client list to and from a file. Firms and
        /// Clients each pass MdiChildManager.Show a factory that wraps a new browse view in its
        /// child host, bound to a fresh view model over RootViewModel and DataContextBuilder.
        /// Export and import ask for a file through a dialog that uses this filter, whose first
        /// entry, *.json, is selected when the dialog opens. They then stream the file through a
        /// ClientShareService taken from ServiceProvider and report the counts.
        /// </summary>
        private const string ClientListFileFilter = "Client lists (*.json)|*.json|All files (*.*)|*.*";

        partial void AddFirmsItems(ToolStripItemCollection items)
        {
            // The factory is a lambda, so nothing is built until Show invokes it, and each run
            // makes its own view model.
            items.Add(new ToolStripMenuItem("&Firms", null, (s, a) => MdiChildManager.Show(() => new BrowseFirmsChildHost(new BrowseFirms
            {
                DataContext = new BrowseFirmsViewModel(RootViewModel, DataContextBuilder)
            }))));
            items.Add(new ToolStripMenuItem("&Clients", null, (s, a) => MdiChildManager.Show(() => new BrowseClientsChildHost(new BrowseClients
            {
                DataContext = new BrowseClientsViewModel(RootViewModel, DataContextBuilder)
            }))));
        }

        partial void AddClientShareItems(ToolStripItemCollection items)
        {
            items.Add(new ToolStripSeparator());
            items.Add(new ToolStripMenuItem("E&xport Clients...", null, async (s, a) => await ExportClients()));
            items.Add(new ToolStripMenuItem("I&mport Clients...", null, async (s, a) => await ImportClients()));
        }

        /// <summary>Writes the stored clients and their firms to a file the user chooses.</summary>
        private async Task ExportClients()
        {
            using var dialog = new SaveFileDialog { Filter = ClientListFileFilter, FileName = "Clients.json" };
            // Cancelling the dialog ends the export with nothing written.
            if (dialog.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            WriteResult result;
            // File.Create replaces any existing file of that name. The stream is disposed once the
            // write has finished, so the file is closed before the counts are shown.
            using (var stream = File.Create(dialog.FileName))
            {
                result = await ServiceProvider.GetRequiredService<ClientShareService>().WriteClientDatabaseToStream(stream);
            }
            MessageBox.Show(this, $"Exported {result.ClientsWritten} client(s) and {result.FirmsWritten} firm(s).", "Export Clients");
        }

        /// <summary>Adds the clients of a file the user chooses, with those of their firms not stored yet.</summary>
        private async Task ImportClients()
        {
            using var dialog = new OpenFileDialog { Filter = ClientListFileFilter };
            if (dialog.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            ReadResult result;
            using (var stream = File.OpenRead(dialog.FileName))
            {
                result = await ServiceProvider.GetRequiredService<ClientShareService>().ReadClientExchangeFromStreamIntoDatabase(stream);
            }
            // FailedResult is null on success, so the discard arm reports the loaded counts from
            // SuccessfulResult.
            var message = result.FailedResult switch
            {
                FailedReadResult.WrongVersion => "The file was written by a version of the program that this one can't read.",
                FailedReadResult.CorruptFile => "The file is not a client list, or it is damaged.",
                FailedReadResult.IOError => "The file could not be read.",
                _ => $"Added {result.SuccessfulResult.ClientsLoaded} client(s) and {result.SuccessfulResult.FirmsLoaded} new firm(s).",
            };
            // The icon follows the outcome: Information on success, Error for any reported
            // failure.
            MessageBox.Show(this, message, "Import Clients", MessageBoxButtons.OK,
                result.FailedResult is null ? MessageBoxIcon.Information : MessageBoxIcon.Error);
        }
    }
}
