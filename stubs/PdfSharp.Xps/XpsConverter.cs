/*
 * Stand-in for PdfSharp.Xps's XpsConverter. Converting XPS drawings to PDF is a renderer's work;
 * this writes, with PDFsharp, a PDF with one blank page per page of the chosen fixed document, each
 * the size of its XPS page.
 */
using System;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Xps.XpsModel;

namespace PdfSharp.Xps
{
    public static class XpsConverter
    {
        /// <summary>Writes the document at docIndex of the XPS sequence to pdfFilename.</summary>
        public static void Convert(XpsDocument xpsDocument, string pdfFilename, int docIndex)
        {
            if (xpsDocument == null) throw new ArgumentNullException(nameof(xpsDocument));
            if (docIndex < 0 || docIndex >= xpsDocument.Documents.Count) throw new ArgumentOutOfRangeException(nameof(docIndex));

            using var pdf = new PdfDocument();
            foreach (var (width, height) in xpsDocument.Documents[docIndex])
            {
                var page = pdf.AddPage();
                // XPS units are 1/96 inch; PDF points are 1/72 inch.
                page.Width = XUnit.FromPoint(width * 72 / 96);
                page.Height = XUnit.FromPoint(height * 72 / 96);
            }
            pdf.Save(pdfFilename);
        }
    }
}
