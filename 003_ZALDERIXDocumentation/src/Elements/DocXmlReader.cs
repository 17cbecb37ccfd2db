namespace ZALDERIX.Documentation.Elements
{
    using System.IO;
    using System.Text.RegularExpressions;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// Reads the XML of an article (root <c>article</c>) or of the table of contents (root <c>toc</c>).
    /// </summary>
    public static class DocXmlReader
    {
        private static readonly XmlSerializer ArticleSerializer = new XmlSerializer(typeof(DocArticle));

        private static readonly XmlSerializer TocSerializer = new XmlSerializer(typeof(DocTocFolder), new XmlRootAttribute("toc"));

        private static readonly XmlReaderSettings Settings = new XmlReaderSettings { IgnoreWhitespace = true };

        private static readonly Regex Spaces = new Regex(@"\s+");

        /// <summary>
        /// Reads an article or the table of contents, by its root element.
        /// </summary>
        /// <param name="stream">The XML.</param>
        /// <returns>A <see cref="DocArticle"/> or a <see cref="DocTocFolder"/>.</returns>
        public static object Read(Stream stream)
        {
            using var reader = XmlReader.Create(stream, Settings);
            reader.MoveToContent();
            if (reader.LocalName == "toc")
            {
                return TocSerializer.Deserialize(reader);
            }
            return Link((DocArticle)ArticleSerializer.Deserialize(reader), null);
        }

        /// <summary>
        /// Reads an article.
        /// </summary>
        /// <param name="stream">The XML.</param>
        public static DocArticle ReadArticle(Stream stream)
        {
            using var reader = XmlReader.Create(stream, Settings);
            return Link((DocArticle)ArticleSerializer.Deserialize(reader), null);
        }

        /// <summary>
        /// Gives each section below <paramref name="element"/> its enclosing section or article,
        /// and folds the line breaks and indenting of the XML in its text to single spaces.
        /// </summary>
        private static T Link<T>(T element, IDocNavigable parent)
        {
            if (element is DocSection section)
            {
                section.Parent = parent;
            }
            if (element is IDocNavigable navigable)
            {
                parent = navigable;
            }
            if (element is DocObject docObject)
            {
                for (var c = 0; c < docObject.Children.Count; c++)
                {
                    if (docObject.Children[c] is string text)
                    {
                        docObject.Children[c] = Spaces.Replace(text, " ");
                    }
                    Link(docObject.Children[c], parent);
                }
            }
            else if (element is DocList list)
            {
                foreach (var item in list.Items)
                {
                    Link(item, parent);
                }
            }
            return element;
        }
    }
}
