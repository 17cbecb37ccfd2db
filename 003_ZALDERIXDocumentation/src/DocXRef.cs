namespace ZALDERIX.Documentation
{
    using System.Xml.Serialization;

    /// <summary>
    /// Represents a cross-reference to an article, or to a section of one, by its path (<c>article-id</c> or <c>article-id#section-id</c>).
    /// When it has no text, the viewer shows the title of the target.
    /// </summary>
    public sealed class DocXRef : DocText
    {
        /// <summary>
        /// Gets or sets the path of the target.
        /// </summary>
        [XmlAttribute("path")]
        public string Path { get; set; }
    }
}
