/*
 * Distinguishes plain browsing of a list from picking one item out of it.
 */
namespace ZALDERIX.UX.Browse
{
    public enum BrowserMode { Browse, Select }
}
