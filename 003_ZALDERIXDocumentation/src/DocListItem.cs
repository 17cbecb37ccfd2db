namespace ZALDERIX.Documentation
{
    /// <summary>
    /// Represents an item of a list.
    /// </summary>
    public sealed class DocListItem : DocObject, IStructuredText
    {
    }
}
