namespace ZALDERIX.ReportGen.Export
{
    /// <summary>
    /// Defines an interface which can export to Excel Workbook.
    /// </summary>
    public interface IExportXlsx
    {
        /// <summary>
        /// Exports the contents of the report in an xlsx file.
        /// </summary>
        void ExportXlsx(XlsxExportOptions options);
    }
}
