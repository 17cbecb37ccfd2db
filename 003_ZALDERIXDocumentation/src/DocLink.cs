namespace ZALDERIX.Documentation
{
    using System.Xml.Serialization;

    /// <summary>
    /// Represents a link to a web page or e-mail address.
    /// </summary>
    public sealed class DocLink : DocText
    {
        /// <summary>
        /// Gets or sets the address, which may name template values.
        /// </summary>
        [XmlAttribute("href")]
        public string Url { get; set; }

        /// <summary>
        /// Gets the address with its template values filled in.
        /// </summary>
        /// <param name="resolver">The template values.</param>
        public string GetUrlForTemplate(TemplateResolver resolver) => resolver.Resolve(Url);
    }
}
