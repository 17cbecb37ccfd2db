namespace ZALDERIX.Documentation
{
    /// <summary>
    /// Marks an element that flows within a line of text.
    /// </summary>
    public interface IInline
    {
    }
}
