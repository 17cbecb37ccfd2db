namespace ZALDERIX.Documentation
{
    /// <summary>
    /// Represents a bulleted list.
    /// </summary>
    public sealed class DocUnorderedList : DocList
    {
    }
}
