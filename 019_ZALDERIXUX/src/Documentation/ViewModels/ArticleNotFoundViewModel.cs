namespace ZALDERIX.UX.Documentation.ViewModels
{
    /// <summary>
    /// Represents a view model for the article not found view.
    /// </summary>
    public sealed class ArticleNotFoundViewModel : UXViewModel
    {
        /// <summary>
        /// Gets the path that was not found.
        /// </summary>
        public string Path { get; }

        /// <summary>
        /// Creates a new <see cref="ArticleNotFoundViewModel"/>.
        /// </summary>
        /// <param name="path">The path that was not found.</param>
        public ArticleNotFoundViewModel(string path)
        {
            Path = path;
        }
    }
}
