namespace ZALDERIX.ReportGen.Export
{
    /// <summary>
    /// Defines an interface which can export to pdf.
    /// </summary>
    public interface IExportPdf
    {
        /// <summary>
        /// Exports the contents of the report to a pdf document.
        /// </summary>
        /// <returns><c>true</c> if an export has successfully completed and did not encounter an exception; <c>false</c> otherwise.</returns>
        bool ExportPdf(PdfExportOptions options);
    }
}
