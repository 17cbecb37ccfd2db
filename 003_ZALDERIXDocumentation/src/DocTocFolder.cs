namespace ZALDERIX.Documentation
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// Represents a folder in the table of contents.
    /// </summary>
    public sealed class DocTocFolder : DocTocEntity
    {
        /// <summary>
        /// Gets or sets the title text.
        /// </summary>
        [XmlAttribute("title")]
        public string Title { get; set; }

        /// <summary>
        /// Gets the children entities of this folder entity.
        /// </summary>
        [XmlElement("entry", typeof(DocTocEntry))]
        [XmlElement("folder", typeof(DocTocFolder))]
        public List<DocTocEntity> Children { get; } = new List<DocTocEntity>();
    }
}
