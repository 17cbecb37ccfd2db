namespace ZALDERIX.Documentation
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using ZALDERIX.Documentation.Elements;

    /// <summary>
    /// Loads articles and the table of contents and builds a <see cref="DocService"/> over them.
    /// </summary>
    public sealed class DocServiceBuilder
    {
        private readonly Dictionary<string, DocArticle> _articles = new Dictionary<string, DocArticle>();

        private DocTocFolder _tableOfContents;

        /// <summary>
        /// Loads the help articles and the table of contents that ship in this assembly.
        /// </summary>
        public DocServiceBuilder LoadFromDocumentationAssembly()
        {
            var assembly = typeof(DocServiceBuilder).Assembly;
            foreach (var name in assembly.GetManifestResourceNames().Where(n => n.EndsWith(".xml")))
            {
                using var stream = assembly.GetManifestResourceStream(name);
                var loaded = DocXmlReader.Read(stream);
                if (loaded is DocTocFolder tableOfContents)
                {
                    _tableOfContents = tableOfContents;
                }
                else
                {
                    Add((DocArticle)loaded);
                }
            }
            return this;
        }

        /// <summary>
        /// Loads one article.
        /// </summary>
        /// <param name="stream">The article XML.</param>
        public DocServiceBuilder LoadArticle(Stream stream)
        {
            Add(DocXmlReader.ReadArticle(stream));
            return this;
        }

        /// <summary>
        /// Builds the <see cref="DocService"/>.
        /// </summary>
        public DocService Build() => new DocService(new Dictionary<string, DocArticle>(_articles), _tableOfContents);

        private void Add(DocArticle article) => _articles.Add(article.Id, article);
    }
}
