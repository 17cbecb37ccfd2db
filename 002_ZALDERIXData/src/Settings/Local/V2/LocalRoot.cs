using System.Xml.Serialization;
using ZALDERIX.Data.Settings.Local.V1;
using ZALDERIX.Data.Settings.Local.V2.InvoiceFilter;

namespace ZALDERIX.Data.Settings.Local.V2;

/// <summary>
/// Defines the root XML type in the local configuration file.
/// </summary>
#nullable enable
[XmlRoot(ElementName = "LocalConfiguration")]
public sealed class LocalRoot
{
	/// <summary>
	/// Gets or sets the Installation values.
	/// </summary>
	[XmlElement]
	public Installation? Installation { get; set; }

	/// <summary>
	/// Gets or sets the BackupRestore values.
	/// </summary>
	[XmlElement]
	public BackupRestore? BackupRestore { get; set; }

	/// <summary>
	/// Gets or sets the PrintingSaving values.
	/// </summary>
	[XmlElement]
	public PrintingSaving? PrintingSaving { get; set; }

	/// <summary>
	/// Gets or sets the InvoiceFilterOptions values.
	/// </summary>
	[XmlElement(ElementName = "InvoiceFilterOptions")]
	public InvoiceFilterOptions? InvoiceFilterOptions { get; set; }

	/// <summary>
	/// Instantiates new values from the provided V1 configuration file.
	/// </summary>
	/// <param name="localConfiguration"></param>
	public void UpgradeFromV1(ZALDERIX.Data.Settings.Local.V1.LocalRoot localConfiguration)
	{
		Installation = ZALDERIX.Data.Settings.Local.V2.Installation.UpgradeFromV1(localConfiguration);
		BackupRestore = ZALDERIX.Data.Settings.Local.V2.BackupRestore.UpgradeFromV1(localConfiguration);
	}
}
