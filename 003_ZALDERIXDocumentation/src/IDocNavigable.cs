namespace ZALDERIX.Documentation
{
    /// <summary>
    /// Represents a place in an article that can be navigated to: the article itself or one of its sections.
    /// </summary>
    public interface IDocNavigable
    {
        /// <summary>
        /// Gets the title text.
        /// </summary>
        string Title { get; }

        /// <summary>
        /// Gets the enclosing navigable, or null for the article.
        /// </summary>
        IDocNavigable Parent { get; }
    }
}
