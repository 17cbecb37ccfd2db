/*
 * The announcement window: the list of an UpdateAnnouncementViewerViewModel's announcements and
 * the selected one's article, or a line saying that there are none.
 */
using ZALDERIX.UX.Controls;

namespace ZALDERIX.UX.UpdateAnnouncement.Views;

public partial class UpdateAnnouncementViewerWindow : UXWindow
{
    public UpdateAnnouncementViewerWindow()
    {
        InitializeComponent();
    }
}
