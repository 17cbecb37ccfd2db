using System.Xml.Serialization;

namespace ZALDERIX.Data.Settings.Local.V1;

/// <summary>
/// Defines the root model for the original implementation of the local configuration settings.
/// </summary>
[XmlRoot(ElementName = "RoamingConfiguration")]
public sealed class LocalRoot
{
	/// <summary>
	/// Gets and sets the last-used program version.
	/// </summary>
	[XmlElement]
	public string ProgramVersion { get; set; }

	/// <summary>
	/// Gets and sets whether a backup should be saved when the program exits.
	/// </summary>
	[XmlElement]
	public bool SaveBackupOnExit { get; set; }

	/// <summary>
	/// Gets and sets the automatic backup location.
	/// </summary>
	[XmlElement]
	public string AutomaticBackupLocation { get; set; }

	/// <summary>
	/// Gets local configuration settings related to time-attendance.
	/// </summary>
	[XmlElement]
	public TimeAttendanceConfiguration TimeAttendanceConfiguration { get; set; } = new TimeAttendanceConfiguration();
}
