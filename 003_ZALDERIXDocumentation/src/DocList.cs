namespace ZALDERIX.Documentation
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// Represents a list of text items. The actual representation of the list is controlled by implementations.
    /// </summary>
    public abstract class DocList
    {
        /// <summary>
        /// Gets the list items.
        /// </summary>
        [XmlElement("li")]
        public List<DocListItem> Items { get; } = new List<DocListItem>();
    }
}
