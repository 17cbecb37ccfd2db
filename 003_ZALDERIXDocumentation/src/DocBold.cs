namespace ZALDERIX.Documentation
{
    /// <summary>
    /// Represents bold text.
    /// </summary>
    public sealed class DocBold : DocObject, IInline
    {
    }
}
