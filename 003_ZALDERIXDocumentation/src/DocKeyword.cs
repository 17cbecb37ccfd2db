namespace ZALDERIX.Documentation
{
    /// <summary>
    /// Represents a term of the program, such as a field or button name.
    /// </summary>
    public sealed class DocKeyword : DocText
    {
    }
}
