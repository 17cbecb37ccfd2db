namespace ZALDERIX.Documentation
{
    /// <summary>
    /// Represents a paragraph of text.
    /// </summary>
    public sealed class DocParagraph : DocObject, IStructuredText
    {
    }
}
