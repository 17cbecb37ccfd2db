namespace ZALDERIX.Documentation
{
    /// <summary>
    /// Represents program text or a value to type.
    /// </summary>
    public sealed class DocCode : DocText
    {
    }
}
