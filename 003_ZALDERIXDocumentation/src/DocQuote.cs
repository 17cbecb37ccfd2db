namespace ZALDERIX.Documentation
{
    /// <summary>
    /// Represents a quotation.
    /// </summary>
    public sealed class DocQuote : DocObject, IStructuredText
    {
    }
}
