namespace ZALDERIX.Documentation
{
    /// <summary>
    /// Represents a key or key combination.
    /// </summary>
    public sealed class DocKeyboard : DocText
    {
    }
}
