/*
 * Stand-in for PdfSharp.Xps's XPS reader (PdfSharp.Xps.XpsModel.XpsDocument). An XPS document is
 * a zip package: Open reads the FixedDocumentSequence (*.fdseq) for its documents in order (or,
 * without one, every *.fdoc by name) and, for each document, the size of each page from its
 * PageContent entries, else from the FixedPage part itself. Sizes are in XPS units (1/96 inch).
 * Page contents are not read: drawing them is a renderer's work.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;

namespace PdfSharp.Xps.XpsModel
{
    public sealed class XpsDocument
    {
        private XpsDocument(IReadOnlyList<IReadOnlyList<(double Width, double Height)>> documents)
        {
            Documents = documents;
        }

        /// <summary>The fixed documents of the sequence, each a list of page sizes.</summary>
        public IReadOnlyList<IReadOnlyList<(double Width, double Height)>> Documents { get; }

        public static XpsDocument Open(Stream stream)
        {
            using var zip = new ZipArchive(stream, ZipArchiveMode.Read, leaveOpen: true);
            var entries = zip.Entries.ToDictionary(e => "/" + e.FullName.TrimStart('/'), StringComparer.OrdinalIgnoreCase);

            var sequence = entries.Keys.FirstOrDefault(k => k.EndsWith(".fdseq", StringComparison.OrdinalIgnoreCase));
            var documentParts = sequence != null
                ? Load(entries[sequence]).Descendants().Where(e => e.Name.LocalName == "DocumentReference")
                    .Select(e => Resolve(sequence, (string)e.Attribute("Source"))).ToList()
                : entries.Keys.Where(k => k.EndsWith(".fdoc", StringComparison.OrdinalIgnoreCase)).OrderBy(k => k, StringComparer.Ordinal).ToList();

            var documents = new List<IReadOnlyList<(double, double)>>();
            foreach (var documentPart in documentParts)
            {
                if (!entries.TryGetValue(documentPart, out var documentEntry))
                {
                    throw new InvalidDataException($"The XPS package has no part '{documentPart}'.");
                }

                var pages = new List<(double, double)>();
                foreach (var pageContent in Load(documentEntry).Descendants().Where(e => e.Name.LocalName == "PageContent"))
                {
                    double? width = Length(pageContent.Attribute("Width")), height = Length(pageContent.Attribute("Height"));
                    if ((width == null || height == null)
                        && entries.TryGetValue(Resolve(documentPart, (string)pageContent.Attribute("Source")), out var pageEntry))
                    {
                        var page = Load(pageEntry);
                        width ??= Length(page.Attribute("Width"));
                        height ??= Length(page.Attribute("Height"));
                    }
                    pages.Add((width ?? 816, height ?? 1056));
                }
                documents.Add(pages);
            }

            return new XpsDocument(documents);
        }

        private static XElement Load(ZipArchiveEntry entry)
        {
            using var partStream = entry.Open();
            return XDocument.Load(partStream).Root;
        }

        private static double? Length(XAttribute attribute) =>
            attribute != null && double.TryParse(attribute.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : null;

        /// <summary>Resolves a part reference against the part that holds it.</summary>
        private static string Resolve(string fromPart, string source)
        {
            source = Uri.UnescapeDataString(source ?? string.Empty);
            var uri = new Uri(new Uri("http://xps" + fromPart), source);
            return Uri.UnescapeDataString(uri.AbsolutePath);
        }
    }
}
