/*
 * Direction for moving between tabs: forward to the next tab or back to the previous one.
 */
namespace ZALDERIX.UX.Controls
{
    public enum TabSwitcherDirection { Next, Previous }
}
