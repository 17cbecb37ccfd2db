namespace ZALDERIX.Documentation
{
    /// <summary>
    /// Represents an entry or a folder in the table of contents.
    /// </summary>
    public abstract class DocTocEntity
    {
    }
}
