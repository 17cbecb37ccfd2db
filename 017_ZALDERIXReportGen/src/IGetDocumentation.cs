namespace ZALDERIX.ReportGen
{
    /// <summary>
    /// Defines an interface which can provide a documentation article.
    /// </summary>
    public interface IGetDocumentation
    {
        /// <summary>
        /// Gets the documentation article identifier.
        /// </summary>
        /// <returns>The identifier used to generate a link to the article.</returns>
        string GetArticleId();
    }
}
