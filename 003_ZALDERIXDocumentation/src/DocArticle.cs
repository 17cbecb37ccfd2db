namespace ZALDERIX.Documentation
{
    using System.Xml.Serialization;

    /// <summary>
    /// Represents a help article.
    /// </summary>
    [XmlRoot("article")]
    public sealed class DocArticle : DocObject, IDocNavigable
    {
        /// <summary>
        /// Gets or sets the article identifier.
        /// </summary>
        [XmlAttribute("id")]
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the title text.
        /// </summary>
        [XmlAttribute("title")]
        public string Title { get; set; }

        /// <summary>
        /// Gets null: an article has no enclosing navigable.
        /// </summary>
        IDocNavigable IDocNavigable.Parent => null;
    }
}
