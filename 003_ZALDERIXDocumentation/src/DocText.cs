namespace ZALDERIX.Documentation
{
    using System.Xml.Serialization;

    /// <summary>
    /// Represents an inline element that holds plain text, which may name template values as <c>{name}</c>.
    /// </summary>
    public abstract class DocText : IInline
    {
        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        [XmlText]
        public string Text { get; set; }

        /// <summary>
        /// Gets the text with its template values filled in.
        /// </summary>
        /// <param name="resolver">The template values.</param>
        public string GetTextForTemplate(TemplateResolver resolver) => resolver.Resolve(Text);
    }
}
