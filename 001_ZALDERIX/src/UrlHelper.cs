using System;
using System.Windows.Forms;

namespace ZALDERIX
{
    internal static class UrlHelper
    {
        public static void TryNavigateUrl(string url, bool silent, string caption = "Error")
        {
            var correctUrl = url;

            if (!Uri.IsWellFormedUriString(correctUrl, UriKind.Absolute))
            {
                correctUrl = "http://" + correctUrl;
                if (!Uri.IsWellFormedUriString(correctUrl, UriKind.Absolute))
                {
                    if (!silent)
                    {
                        MessageBox.Show($"The address \"{correctUrl}\" is not a valid website URL.", caption,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    return;
                }
            }

            try
            {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(correctUrl) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                if (!silent)
                {
                    MessageBox.Show($"There was a problem when opening \"{correctUrl}\":\n\n{ex.Message}", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
    }
}
