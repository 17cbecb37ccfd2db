using System.Xml.Serialization;

namespace ZALDERIX.Data.Settings.Local.V2;

/// <summary>
/// Defines settings regarding the file save behavior in the program, e.g. automatically opening saved .pdf/.xlsx files.
/// </summary>
public sealed class PrintingSaving
{
	/// <summary>
	/// Gets or sets the value for the PDF-save action.
	/// </summary>
	[XmlElement]
	public FileSaveAction PdfFileSaveAction { get; set; }

	/// <summary>
	/// Gets or sets the value for the XLSX-save action.
	/// </summary>
	[XmlElement]
	public FileSaveAction XlsxFileSaveAction { get; set; }
}
