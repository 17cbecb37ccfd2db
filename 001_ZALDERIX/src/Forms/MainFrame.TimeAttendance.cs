/*
 * MainFrame's Time & Attendance item: the attendance screen in an MDI child. Its view model is
 * made at start, so the screen keeps its state while its window is closed.
 */
using System.Windows.Forms;
using Microsoft.Extensions.DependencyInjection;
using ZALDERIX.Services.Repository;
using ZALDERIX.UX.Root.TimeAttendance.ViewModels;
using ZALDERIX.UX.Root.Views;

namespace ZALDERIX.Forms
{
    public sealed partial class MainFrame
    {
        private TimeAttendanceRootViewModel? TimeAttendanceRootViewModel { get; set; }

        partial void InitializeTimeAttendance()
        {
            TimeAttendanceRootViewModel = new TimeAttendanceRootViewModel(RootViewModel, DataContextBuilder,
                ServiceProvider.GetRequiredService<IRepositoryMessenger>());
        }

        partial void AddTimeAttendanceItems(ToolStripItemCollection items)
        {
            items.Add(new ToolStripMenuItem("Time && &Attendance", null, (s, a) => MdiChildManager.Show(() => new BrowseAttendanceChildHost(new TimeAttendanceRoot
            {
                DataContext = TimeAttendanceRootViewModel
            }))));
        }
    }
}
