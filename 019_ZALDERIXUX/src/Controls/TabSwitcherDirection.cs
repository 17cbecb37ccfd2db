namespace ZALDERIX.UX.Controls
{
    /// <summary>
    /// Specifies the direction to switch tabs in when no tabs are focusable in order to gain focus.
    /// </summary>
    public enum TabSwitcherDirection
    {
        Next,
        Previous
    }
}
