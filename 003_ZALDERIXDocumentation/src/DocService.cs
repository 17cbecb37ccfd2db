namespace ZALDERIX.Documentation
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Gives the loaded articles by identifier or path, and the table of contents.
    /// </summary>
    public sealed class DocService
    {
        private readonly IReadOnlyDictionary<string, DocArticle> _articles;

        internal DocService(IReadOnlyDictionary<string, DocArticle> articles, DocTocFolder tableOfContents)
        {
            _articles = articles;
            TableOfContents = tableOfContents;
        }

        /// <summary>
        /// Gets the table of contents, or null when none was loaded.
        /// </summary>
        public DocTocFolder TableOfContents { get; }

        /// <summary>
        /// Finds an article.
        /// </summary>
        /// <param name="id">The article identifier.</param>
        /// <returns>The article, or null when there is none with that identifier.</returns>
        public DocArticle? FindArticle(string id) =>
            id != null && _articles.TryGetValue(id, out var article) ? article : null;

        /// <summary>
        /// Finds the article and the place in it that a path names: <c>article-id</c>, or <c>article-id#section-id</c>.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>The article and the section (the article itself when the path names no section, or a section it lacks); both null when the article is not found.</returns>
        public (DocArticle?, IDocNavigable?) Find(string path)
        {
            var parts = (path ?? string.Empty).Split('#', 2);
            var article = FindArticle(parts[0].Trim());
            if (article == null)
            {
                return (null, null);
            }
            var section = parts.Length == 2 ? Sections(article).FirstOrDefault(s => s.Id == parts[1].Trim()) : null;
            return (article, (IDocNavigable)section ?? article);
        }

        private static IEnumerable<DocSection> Sections(DocObject parent)
        {
            foreach (var child in parent.Children.OfType<DocObject>())
            {
                if (child is DocSection section)
                {
                    yield return section;
                }
                foreach (var descendant in Sections(child))
                {
                    yield return descendant;
                }
            }
        }
    }
}
