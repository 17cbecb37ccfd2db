/*
 * Holds the FileSaveAction chosen for saved PDF files and the one chosen for saved XLSX files,
 * each as an observable value.
 */
using System.Reactive;

namespace ZALDERIX.Domain.Models.Settings
{
    /// <summary>Local options for saved PDF and XLSX files.</summary>
    public sealed class PrintingSaving : ReactiveDomainModel
    {
        public IValueObservable<FileSaveAction> PdfFileSaveAction { get; }

        public IValueObservable<FileSaveAction> XlsxFileSaveAction { get; }

        /// <summary>
        /// Both formats default to FileSaveAction.OpenFile.
        /// </summary>
        public PrintingSaving()
            : this(FileSaveAction.OpenFile, FileSaveAction.OpenFile) { }

        public PrintingSaving(FileSaveAction pdfFileSaveAction, FileSaveAction xlsxFileSaveAction)
        {
            PdfFileSaveAction = ObservableProperty(pdfFileSaveAction);
            XlsxFileSaveAction = ObservableProperty(xlsxFileSaveAction);
        }
    }
}
