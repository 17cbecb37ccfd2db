namespace ZALDERIX.Documentation
{
    using System.Xml.Serialization;

    /// <summary>
    /// Represents a highlighted notice.
    /// </summary>
    public sealed class DocAlert : DocObject, IStructuredText
    {
        /// <summary>
        /// Gets or sets how the notice is highlighted.
        /// </summary>
        [XmlAttribute("style")]
        public DocAlertStyle Style { get; set; }
    }
}
