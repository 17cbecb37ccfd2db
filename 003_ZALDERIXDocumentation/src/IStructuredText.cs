namespace ZALDERIX.Documentation
{
    /// <summary>
    /// Marks an element whose children are text, inline elements, lists and blocks.
    /// </summary>
    public interface IStructuredText
    {
    }
}
