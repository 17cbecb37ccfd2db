/*
 * Whether a browse form manages its list (ribbon with Add, Edit, Duplicate, Delete) or is opened to
 * pick one record (Select and Cancel buttons).
 */
namespace ZALDERIX.Forms.Browse
{
    public enum BrowseMode
    {
        Browse,
        Select
    }
}
