using System;
using ZALDERIX.Domain.Models.Settings;

namespace ZALDERIX.ReportGen.Export
{
    /// <summary>
    /// Reflects <see cref="PrintingSaving"/> settings that are specific to Excel.
    /// </summary>
    public sealed class XlsxExportOptions
    {
        public FileSaveAction FileSaveAction { get; }

        public XlsxExportOptions(PrintingSaving printingSaving)
        {
            if (printingSaving == null)
                throw new ArgumentNullException(nameof(printingSaving));

            FileSaveAction = printingSaving.XlsxFileSaveAction.Value;
        }
    }
}
