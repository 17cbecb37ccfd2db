namespace ZALDERIX.Documentation
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// Represents an element that holds mixed content: text and child elements in document order.
    /// </summary>
    public abstract class DocObject
    {
        /// <summary>
        /// Gets the children: <see cref="string"/> text and documentation elements.
        /// </summary>
        [XmlText(typeof(string))]
        [XmlElement("p", typeof(DocParagraph))]
        [XmlElement("section", typeof(DocSection))]
        [XmlElement("alert", typeof(DocAlert))]
        [XmlElement("quote", typeof(DocQuote))]
        [XmlElement("ul", typeof(DocUnorderedList))]
        [XmlElement("ol", typeof(DocOrderedList))]
        [XmlElement("b", typeof(DocBold))]
        [XmlElement("em", typeof(DocEmphasis))]
        [XmlElement("code", typeof(DocCode))]
        [XmlElement("kbd", typeof(DocKeyboard))]
        [XmlElement("keyword", typeof(DocKeyword))]
        [XmlElement("navpath", typeof(DocNavPath))]
        [XmlElement("a", typeof(DocLink))]
        [XmlElement("xref", typeof(DocXRef))]
        public List<object> Children { get; } = new List<object>();
    }
}
