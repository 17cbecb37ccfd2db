namespace ZALDERIX.Documentation
{
    using System.Xml.Serialization;

    /// <summary>
    /// Represents an article in the table of contents.
    /// </summary>
    public sealed class DocTocEntry : DocTocEntity
    {
        /// <summary>
        /// Gets or sets the identifier of the article.
        /// </summary>
        [XmlAttribute("id")]
        public string Id { get; set; }
    }
}
