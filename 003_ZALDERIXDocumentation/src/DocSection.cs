namespace ZALDERIX.Documentation
{
    using System.Xml.Serialization;

    /// <summary>
    /// Represents a section of an article, with an optional title, that can be navigated to.
    /// </summary>
    public sealed class DocSection : DocObject, IStructuredText, IDocNavigable
    {
        /// <summary>
        /// Gets or sets the section identifier, unique within its article.
        /// </summary>
        [XmlAttribute("id")]
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the title text.
        /// </summary>
        [XmlAttribute("title")]
        public string Title { get; set; }

        /// <summary>
        /// Gets the enclosing section or article.
        /// </summary>
        [XmlIgnore]
        public IDocNavigable Parent { get; internal set; }
    }
}
