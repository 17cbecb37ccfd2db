namespace ZALDERIX.Documentation
{
    /// <summary>
    /// Represents emphasized text.
    /// </summary>
    public sealed class DocEmphasis : DocObject, IInline
    {
    }
}
