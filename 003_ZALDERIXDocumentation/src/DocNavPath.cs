namespace ZALDERIX.Documentation
{
    /// <summary>
    /// Represents a path through menus or screens.
    /// </summary>
    public sealed class DocNavPath : DocText
    {
    }
}
