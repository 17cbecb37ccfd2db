using System;
using ZALDERIX.Domain.Models.Settings;

namespace ZALDERIX.ReportGen.Export
{
    /// <summary>
    /// Reflects <see cref="PrintingSaving"/> settings that are specific to PDF.
    /// </summary>
    public sealed class PdfExportOptions
    {
        public FileSaveAction FileSaveAction { get; }

        public PdfExportOptions(PrintingSaving printingSaving)
        {
            if (printingSaving == null)
                throw new ArgumentNullException(nameof(printingSaving));

            FileSaveAction = printingSaving.PdfFileSaveAction.Value;
        }
    }
}
