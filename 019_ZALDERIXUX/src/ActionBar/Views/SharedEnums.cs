/*
 * Side and length choices for laying out an action bar view.
 */
namespace ZALDERIX.UX.ActionBar.Views
{
    public enum ActionBarOrientation { Left, Right }
    public enum ActionBarSize { Full, Short}
}
