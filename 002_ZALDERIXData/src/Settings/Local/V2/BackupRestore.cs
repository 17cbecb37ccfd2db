using System;
using System.Xml.Serialization;
using ZALDERIX.Data.Settings.Local.V1;

namespace ZALDERIX.Data.Settings.Local.V2;

/// <summary>
/// Defines settings related to backups of data.
/// </summary>
public sealed class BackupRestore
{
	/// <summary>
	/// Gets and sets immediate backups on save value.
	/// </summary>
	[XmlElement]
	public bool EnableAutoSave { get; set; }

	/// <summary>
	/// Gets and sets the automatic backup location.
	/// </summary>
	[XmlElement]
	public string AutoSavePath { get; set; }

	/// <summary>
	/// The EnableAutoRestorePrompt XML value, used for V1 Settings files, or where it was explicitly set in V2 Settings file.
	/// </summary>
	[XmlElement(ElementName = "EnableAutoRestorePrompt")]
	public bool? XmlEnableAutoRestorePrompt { get; set; }

	/// <summary>
	/// If XmlEnableAutoRestorePrompt has no value, this defaults to EnableAutoSave's value. Otherwise, returns the value from XmlEnableAutoRestorePrompt.
	/// </summary>
	[XmlIgnore]
	public bool EnableAutoRestorePrompt
	{
		// Backwards compatible, as previously this setting didn't exist. Intended to simply prevent
		// users from having to re-enable the setting when they install a new version.
		get => XmlEnableAutoRestorePrompt ?? EnableAutoSave;
		set => XmlEnableAutoRestorePrompt = value;
	}

	/// <summary>
	/// Upgrades backup-related settings from V1 to V2.
	/// </summary>
	/// <param name="localConfiguration"></param>
	/// <returns></returns>
	/// <exception cref="ArgumentNullException"></exception>
	public static BackupRestore UpgradeFromV1(ZALDERIX.Data.Settings.Local.V1.LocalRoot localConfiguration)
	{
		if (localConfiguration == null)
		{
			throw new ArgumentNullException(nameof(localConfiguration));
		}

		return new BackupRestore { EnableAutoSave = localConfiguration.SaveBackupOnExit, AutoSavePath = localConfiguration.AutomaticBackupLocation };
	}
}
