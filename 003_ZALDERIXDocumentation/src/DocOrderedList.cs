namespace ZALDERIX.Documentation
{
    /// <summary>
    /// Represents a numbered list.
    /// </summary>
    public sealed class DocOrderedList : DocList
    {
    }
}
